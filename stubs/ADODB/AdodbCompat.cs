// Stand-in for the ADODB interop namespace (ADODB.Recordset, ADODB.DataTypeEnum) used by 008 and 017.
namespace ADODB
{
    /// <summary>ADO recordset under the ADODB namespace; the same buffered recordset as Xs2Ado.Ado.RecordsetClass.</summary>
    public class Recordset
    {
    }
}

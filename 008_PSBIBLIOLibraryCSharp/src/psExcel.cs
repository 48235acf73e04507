using ADODB;
using ClosedXML.Excel;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace PS_BIBLIO_Library_C_Sharp
{
    public class psExcel
    {
        public void ExportToExcelWithFilters(Recordset recordset)
        {
            // Erstelle ein neues Excel-Workbook mit ClosedXML
            using (var workbook = new XLWorkbook())
            {
                // Konvertiere Recordset zu DataTable
                DataTable dataTable = ConvertRecordsetToDataTable(recordset);

                // Füge die Daten zu einem Worksheet hinzu
                var worksheet = workbook.Worksheets.Add("Exported Data");
                worksheet.Cell(1, 1).InsertTable(dataTable);

                // Speichere das Workbook
                workbook.SaveAs("c:\\temp\\YourDataWithFilters.xlsx");
            }
        }

        public static DataTable ConvertRecordsetToDataTable(Recordset recordset)
        {
            DataTable dataTable = new DataTable();

            if (recordset != null)
            {
                // The ADO stand-in's recordset is no COM object, which OleDbDataAdapter.Fill needs: copy its columns and remaining rows as Fill does.
                foreach (Xs2Ado.Ado.Field f in recordset.Fields) dataTable.Columns.Add(f.Name, typeof(object));
                for (; !recordset.EOF; recordset.MoveNext()) dataTable.Rows.Add(recordset.Fields.Cast<Xs2Ado.Ado.Field>().Select(f => f.Value).ToArray());
            }

            return dataTable;
        }
    }

}

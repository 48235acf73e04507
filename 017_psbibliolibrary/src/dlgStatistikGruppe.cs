/*
 * After the base OK handling, resultString is written into field GRUPPE1 of the owner's server.
 */
using XSharp;
using static XSharp.RT.Functions;

/// <summary>
/// The dlgStatistikGruppe class.
/// </summary>
public partial class dlgStatistikGruppe : dlgListView
{
	public override __Usual pshOK(params __Usual[] args)
	{
		base.pshOK();
		__InternalSend(IVarGet(__Usual.ToObject(this.Owner), "Server"), "FIELDPUT", new __Usual[] { new __Symbol("GRUPPE1"), resultString });
		return __Usual._NIL;
	}
}

/*
 * Adds keyboard handling to the dialog base class. Pressing space in the LIVSERVER2 list view
 * flips the AKTIV flag of the selected source in the Z3950 table through ToggleServer, which finds
 * the record by the RECID stored as the row's lvcanbieter value.
 */
using XSharp;
using VO;

public partial class dlgErweitert_vo
{
    public override __Usual ListViewKeyDown(params __Usual[] args)
    {
        __Usual oListViewKeyEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

        base.ListViewKeyDown(oListViewKeyEvent);
        // The base handler always runs first; only key code 32 (space) in the control named
        // LIVSERVER2 triggers the toggle, and other keys or list views pass through unchanged.
        if ((__Symbol)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oListViewKeyEvent), "Control")), "NameSym") == new __Symbol("LIVSERVER2")
            && XSharp.RT.Functions.IVarGet(__Usual.ToObject(oListViewKeyEvent), "keycode") == (__Usual)32)
        {
            this.ToggleServer();
        }

        return __Usual._NIL;
    }

    public virtual __Usual pshHoch(params __Usual[] args)
    {
        return __Usual._NIL;
    }

    public virtual __Usual ToggleServer(params __Usual[] args)
    {
        int intItem = (int)XSharp.RT.Functions.Send(((ListView)this.oDClivServer2).GetSelectedItem(), "GetValue", new __Symbol("lvcanbieter"));

        // The CASE flips the flag in one statement: 1 becomes 0, and any other value, NULL
        // included, becomes 1.
        c.Functions.adoExec("Update Z3950 SET AKTIV = CASE WHEN AKTIV = 1 THEN 0 ELSE 1 END WHERE RECID=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(intItem)));

        return __Usual._NIL;
    }

    public virtual __Usual pshDelete1(params __Usual[] args)
    {
        return __Usual._NIL;
    }
}

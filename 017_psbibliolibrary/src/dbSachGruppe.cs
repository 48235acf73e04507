/*
 * Builds a pick-list of subject groups from the server's records. The list opens with a blank
 * choice, followed by one entry per record that pairs a display label with its group code.
 * getNewID returns an empty string.
 */
using System;
using System.Windows.Forms;
using XSharp;
using VO;
using Functions = XSharp.Core.Functions;
using XSharp.Internal;
using ps_biblio_library;
using brirevex;

public partial class dbSachGruppe : psAdoServer
{
    #region VOMethods
    [ClipperCallingConvention(new string[] { "symField" })]
    public override __Usual getNewID(params __Usual[] a)
    {
        var symField = a.Length > 0 ? a[0] : __Usual._NIL;
        return "";
    }
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual getSachgruppenListe(params __Usual[] a)
    {
        __Array aList = new __Array();
        // The first entry has the label " - " and an empty code, so the list offers an empty
        // choice before any real group.
        XSharp.RT.Functions.AAdd(aList, new __Array { " - ", "" });
        // Moves to the first record before iterating, so the list covers every record from the
        // start, whatever the previous position was.
        GoTop();
        XSharp.RT.Functions.ErrorBlock(brirevex.Functions.GetGlobal(new __Symbol("ERRORBLOCK")));
        try
        {
            while (!EoF)
            {
                // The label is the trimmed code, " - " and the trimmed text, and the value is the
                // trimmed code; e.g. GRUPPE " 12 " and GRUPPETEXT "Roman " give {"12 - Roman",
                // "12"}.
                XSharp.RT.Functions.AAdd(aList, new __Array { (Functions.AllTrim((string)FIELDGET(new __Symbol("GRUPPE")))) + " - " + (Functions.AllTrim((string)FIELDGET(new __Symbol("GRUPPETEXT")))), (Functions.AllTrim((string)FIELDGET(new __Symbol("GRUPPE")))) });
                Skip();
            }
        }
        catch (Exception e)
        {
            // After the message box the method still returns the entries gathered up to the
            // failing record.
            c.Functions.FehlerBox("Fehler in getSachgruppenListe");
        }
        return (__Usual)aList;
    }

    #endregion

}

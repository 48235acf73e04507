/*
 * Dialog showing one user's fee log in a list view. The operator can open the comment of a single
 * entry or wipe the whole log, and deletion clears the database rows first and then the list.
 */
using solreTor;
using System;
using System.Linq;
using System.Runtime.Versioning;
using System.Windows.Forms;
using VO;
using XSharp;
using static c.Functions;
using static brirevex.Functions;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public partial class dlgGebuehrenProtokoll :  dlgGebuehrenProtokoll_vo
{
    protected dbGebuehren oGebuehrenServer;
    protected string cBNummer;

    [XSharp.Internal.ClipperCallingConvention( new string[]{} )]
    public virtual __Usual pshDelete(params __Usual[] a)
    {
        if (!c.Functions.FabMessageYesNo("Gebührenprotokoll löschen?","Löschen?", 1))
        {
            // Declining the confirmation returns false and leaves both the table and the list
            // untouched.
            return false;
        }
        // Removes every GEBUEHREN row for cBNummer, trimmed and with single quotes doubled so the
        // value stays inside the SQL literal.
        adoExec("DELETE FROM GEBUEHREN WHERE BNUMMER='"+AllTrim(cBNummer)?.Replace("'", "''")+"'");
        oDClivGebuehren.DeleteAll();
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention( new string[]{} )]
    public virtual __Usual pshDetails(params __Usual[] a)
    {
        string cKommentar = "";
        string cRecId = "";
        VO.ListViewItem oItem;

        oItem = (VO.ListViewItem)__Usual.ToObject(oDClivGebuehren.GetSelectedItem());
        if (oItem == null)
        {
            FehlerBox("Nichts ausgewählt.");
            return __Usual._NIL;
        }
        // The selected row's m._bnummer value is formatted with Str, trimmed and matched against
        // RECID to fetch that entry's KOMMENTAR.
        cRecId = AllTrim(Str(oItem.GetValue(m._bnummer)));
        cKommentar = (string)((psAdoRecordSet)__Usual.ToObject(getRecordset("SELECT KOMMENTAR from gebuehren where RECID='" + cRecId + "'"))).FieldGet(m._kommentar);
        new dlgMemoField( this, cKommentar, "Details zum Vorgang:", "Gebührendetails").Show(3);
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention( new string[]{} )]
    public virtual __Usual pshOK(params __Usual[] a)
    {
        this.EndDialog();
        return __Usual._NIL;
    }
}

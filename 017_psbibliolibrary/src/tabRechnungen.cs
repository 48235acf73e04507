/*
 * Backs a tab that lists invoice-like records in a browser, with New, Edit and Delete buttons. The
 * handlers pick the table and the dialog at runtime by checking which named subclass this instance
 * is: tabAboRechnungen, tabMedienRechnungen or tabMedienErgaenzungen. PostInit starts the buttons
 * disabled, and only SetReadOnly and SetReadWrite toggle them. Edit and Delete both work on the
 * RECID field of the browser's current row.
 */
using XSharp;
using XSharp.Internal;
using Functions = c.Functions;

public partial class tabRechnungen : tabWindow
{

    /// <summary>
    /// Browser whose server supplies the current row's RECID and record position to the button
    /// handlers.
    /// </summary>
    public psBBrowser_Rechnungen oDCbrwRechnungen;

    public VO.PushButton oCCpshNeu;

    public VO.PushButton oCCpshLoeschen;

    public VO.PushButton oCCpshBearbeiten;

    [ClipperCallingConvention(new string[] { })]
    public override __Usual PostInit(params __Usual[] a)
    {
        // Starts the tab read-only, so all three buttons stay disabled until SetReadWrite is
        // called.
        SetReadOnly();
        return __Usual._NIL;
    }


    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual PostInit2(params __Usual[] a)
    {
        // Shows the ETATNR column as text. Each ETAT row maps to JAHR, KSTELLE and ABT joined by '
        // - ', and the extra union row maps 0 to '-', so records with no budget number still
        // display something. The list is ordered by that text.
        XSharp.RT.Functions.IVarPut(oDCbrwRechnungen.GetColumn(new __Symbol("ETATNR")), "ValueTransformlist", new dbQuery("SELECT CONCAT(JAHR,  ' - ', KSTELLE, ' - ', ABT) AS ETATTEXT, ETATNR FROM ETAT union all select '-' AS ETATTEXT,0 ORDER BY ETATTEXT;").getValueTransformList(new __Symbol("ETATNR"), new __Symbol("ETATTEXT")));
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshBearbeiten(params __Usual[] a)
    {
        VO.DataDialog oDlg;

        if (XSharp.RT.Functions.IsInstanceOf(this, "tabAboRechnungen"))
        {
            // Str pads the number with leading spaces, so AllTrim must strip them before the
            // number goes inside the quoted RECID comparison.
            oDlg = new dlgRechnung(XSharp.RT.Functions.IVarGet(Owner, "Owner"), __Usual._NIL, new dbQuery("SELECT * FROM ABORECHNUNG WHERE RECID='" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Send(oDCbrwRechnungen.Server, "Fieldget", new __Symbol("RECID")))) + "'"));
            ((dlgRechnung)oDlg).oDCfixBeschreibung.CurrentText = "Ändern Sie hier die Daten der Rechnung.";
            ((dlgRechnung)oDlg).oDCfixCaption.CurrentText = "Rechnung bearbeiten";
        }
        else if (XSharp.RT.Functions.IsInstanceOf(this, "tabMedienRechnungen"))
        {
            oDlg = new dlgRechnung(XSharp.RT.Functions.IVarGet(Owner, "Owner"), __Usual._NIL, new dbQuery("SELECT * FROM MEDIENRECHNUNG WHERE RECID='" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Send(oDCbrwRechnungen.Server, "Fieldget", new __Symbol("RECID")))) + "'"));
            ((dlgRechnung)oDlg).oDCfixBeschreibung.CurrentText = "Ändern Sie hier die Daten der Rechnung.";
            ((dlgRechnung)oDlg).oDCfixCaption.CurrentText = "Rechnung bearbeiten";
        }
        else if (XSharp.RT.Functions.IsInstanceOf(this, "tabMedienErgaenzungen"))
        {
            oDlg = new dlgMedienErgaenzung(XSharp.RT.Functions.IVarGet(Owner, "Owner"), __Usual._NIL, new dbQuery("SELECT * FROM MEDIENERGAENZUNG WHERE RECID='" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Send(oDCbrwRechnungen.Server, "Fieldget", new __Symbol("RECID")))) + "'"));
            ((dlgMedienErgaenzung)oDlg).oDCfixBeschreibung.CurrentText = "Geben Sie hier die Daten zu Ihrer Ergänzungslieferung ein.";
            ((dlgMedienErgaenzung)oDlg).oDCfixCaption.CurrentText = "Ergänzungslieferung erfassen";
        }
        else
        {
            // Reached when this instance is none of the three known tab classes; no dialog is
            // opened.
            Functions.FehlerBox("Kann nicht sein.");
            return __Usual._NIL;
        }
        // Only reached after one of the branches above has built oDlg.
        oDlg.Show(3);
        return __Usual._NIL;
    }


    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshLoeschen(params __Usual[] a)
    {
        // Both values are read before the delete, because the Requery below replaces the rows they
        // came from.
        int nId = (int)XSharp.RT.Functions.Send(oDCbrwRechnungen.Server, "FIELDGET", new __Symbol("RECID"));
        int nRecno = (int)XSharp.RT.Functions.IVarGet(oDCbrwRechnungen.Server, "Recno");
        if (XSharp.RT.Functions.IsInstanceOf(this, "tabAboRechnungen"))
        {
            Functions.adoExec("DELETE FROM ABORECHNUNG where RECID=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nId)));
        }
        else if (XSharp.RT.Functions.IsInstanceOf(this, "tabMedienErgaenzungen"))
        {
            // This branch passes nId as a separate argument for the ? placeholder instead of
            // building it into the statement text.
            dbAusleih.Ausfuehren("DELETE FROM MEDIENERGAENZUNG where RECID=?", nId);
        }
        else
        {
            // Any class other than the two above, including tabMedienRechnungen, deletes from
            // MEDIENRECHNUNG.
            Functions.adoExec("DELETE FROM MEDIENRECHNUNG where RECID=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nId)));
        }

        XSharp.RT.Functions.Send(oDCbrwRechnungen.Server, "Requery");
        // if last rec in db has been deleted, set cursor to prior row (will also work if no more row exists):
        if (nRecno > XSharp.RT.Functions.IVarGet(oDCbrwRechnungen.Server, "RECCOUNT"))
        {
            // Example: with 5 rows and row 5 deleted, RECCOUNT becomes 4, so 5 > 4 and the cursor
            // moves to row 4. Deleting the only row leads to GoTo(0).
            nRecno -= 1;
            XSharp.RT.Functions.Send(oDCbrwRechnungen.Server, "resetnotification");
            XSharp.RT.Functions.Send(oDCbrwRechnungen.Server, "GoTo", nRecno);
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oServer" })]
    public virtual __Usual pshNeu(params __Usual[] a)
    {
        __Usual oServer = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
        VO.DataDialog oDlg;
        if (XSharp.RT.Functions.IsInstanceOf(this, "tabAboRechnungen") || XSharp.RT.Functions.IsInstanceOf(this, "tabMedienRechnungen"))
        {
            // Abo and media invoices share dlgRechnung. The optional server argument is passed on
            // unchanged and the last argument is true, while the edit path passes a query for the
            // selected RECID instead.
            oDlg = new dlgRechnung(XSharp.RT.Functions.IVarGet(Owner, "Owner"), __Usual._NIL, oServer, true);
            ((dlgRechnung)oDlg).oDCfixBeschreibung.CurrentText = "Erfassen Sie hier Ihre Rechnungsdaten.";
            ((dlgRechnung)oDlg).oDCfixCaption.CurrentText = "Neue Rechnung";
        }
        else if (XSharp.RT.Functions.IsInstanceOf(this, "tabMedienErgaenzungen"))
        {
            oDlg = new dlgMedienErgaenzung(XSharp.RT.Functions.IVarGet(Owner, "Owner"), __Usual._NIL, oServer, true);
            ((dlgMedienErgaenzung)oDlg).oDCfixBeschreibung.CurrentText = "Erfassen Sie hier die Daten zu Ihrer Ergänzungslieferung.";
            ((dlgMedienErgaenzung)oDlg).oDCfixCaption.CurrentText = "Neue Ergänzungslieferung";
        }
        else
        {
            Functions.FehlerBox("Kann nicht sein.");
            return __Usual._NIL;
        }
        oDlg.Show(3);
        return __Usual._NIL;
    }


    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual QueryClose(params __Usual[] a)
    {
        __Usual oEvent = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
        // The base result is ignored. This method always returns true after saving the browser
        // layout, so it never blocks closing.
        base.QueryClose(oEvent);
        // Browserpositionen in Registry schreiben:
        oDCbrwRechnungen.SaveBrowserToRegistry();
        return true;
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual SetReadOnly(params __Usual[] a)
    {
        // The base class is handled first, then the three buttons; SetReadWrite follows the same
        // order.
        base.SetReadOnly();
        oCCpshLoeschen.Disable();
        oCCpshNeu.Disable();
        oCCpshBearbeiten.Disable();
        return __Usual._NIL;
    }


    [ClipperCallingConvention(new string[] { })]
    public override __Usual SetReadWrite(params __Usual[] a)
    {
        base.SetReadWrite();
        oCCpshLoeschen.Enable();
        oCCpshNeu.Enable();
        oCCpshBearbeiten.Enable();
        return __Usual._NIL;
    }
}

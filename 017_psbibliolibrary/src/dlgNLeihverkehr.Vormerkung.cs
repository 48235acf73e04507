/*
 * Handles reservations in the loan dialog: deleting the selected reservation or reservation
 * notice, confirming an entry, and showing a warning with sound and animation. VormerkungLoeschen
 * branches on the selected row's state image index. Index 5 deletes a reservation through the loan
 * server, and index 6 deletes a reservation notice. In both cases the matching list row is then
 * removed with entferneItem. The read-only properties at the end forward to getter methods, and
 * VormerkungLoeschen reads the current borrower number through one of them.
 */
using System.Windows.Forms;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using static c.Functions;

public partial class dlgNLeihverkehr : VO.SplitWindow
{
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual VormerkungLoeschen(params __Usual[] args)
    {
        VO.ListViewItem oLVI;
        oLVI = (VO.ListViewItem)__Usual.ToObject(((VO.ListView)_oListPane).GetSelectedItem());
        // Without a selected row there is nothing to delete and nothing is asked.
        if (oLVI == null)
        {
            return __Usual._NIL;
        }
        // For state image 5 the list row is removed only after loescheVormerkung reports success;
        // otherwise the server's lastError is shown and the row stays.
        if (oLVI.StateImageIndex == 5)
        {
            if (FabMessageYesNo("Möchten Sie die Vormerkung wirklich löschen?", "Vormerkung löschen?", 2))
            {
                if (!(bool)_oAusleihServer.loescheVormerkung(cAktuellerAusleiherNummer, oLVI.GetText(LeihverkehrSymbols.LvcMNummer)))
                {
                    FehlerBox((string)_oAusleihServer.lastError);
                }
                else
                {
                    // entferneItem deletes the first row whose medium number matches and whose
                    // state index is 5, so a row for the same medium with state 6 stays in the
                    // list.
                    _oListPane.entferneItem(LeihverkehrSymbols.LvcMNummer, oLVI.GetText(LeihverkehrSymbols.LvcMNummer), 5);
                }
            }
        }
        else if (oLVI.StateImageIndex == 6)
        {
            // For state 6 the row is removed right after loescheVormerkungsNachricht, and the
            // result of that call is not read.
            if (FabMessageYesNo("Möchte der Leser die Abholung nicht vollziehen - und soll damit die Vormerkung gelöscht werden? Ein möglicher nächster Leser in der Schlange wird dann benachrichtigt.", "Vormerkungsbenachrichtigung löschen?", 2))
            {
                _oAusleihServer.loescheVormerkungsNachricht(cAktuellerAusleiherNummer, oLVI.GetText(LeihverkehrSymbols.LvcMNummer));
                _oListPane.entferneItem(LeihverkehrSymbols.LvcMNummer, oLVI.GetText(LeihverkehrSymbols.LvcMNummer), 6);
            }
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual VormerkungMedium(params __Usual[] args)
    {
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual VormerkungOK(params __Usual[] args)
    {
        // Mode 1 calls VerbucheAusweis and every other value calls AusleiheMedium; either way the
        // number field is then emptied and refocused for the next entry.
        if (_nEingabeModus == 1)
        {
            VerbucheAusweis();
        }
        else
        {
            AusleiheMedium();
        }
        ((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = "";
        ((VO.Control)_oControlPane.oDCsleBNummer).SetFocus();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "cText", "nSound" })]
    public virtual __Usual ZeigeWarnung(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual cText = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual nSound = nArgs >= 2 ? args[1] : __Usual._NIL;
        // When the owner is not a WINSHELL instance, the text goes to an error box and no message,
        // sound or animation is shown.
        if (!IsInstanceOf(__Usual.ToObject(Owner), (string)LeihverkehrSymbols.WinShell))
        {
            FehlerBox((string)cText);
            return __Usual._NIL;
        }
        ((VO.TextControl)_oDetailPane.oDCfixMessage).CurrentText = cText;
        ((VO.Control)_oDetailPane.oDCfixMessage).Show();
        // nSound is optional, and NIL plays nothing.
        if (!IsNil(nSound))
        {
            PlayEreignisSound((int)nSound);
        }
        ((VO.Control)_oDetailPane.oAVIControlGruen).Hide();
        ((VO.Control)_oDetailPane.oAVIControl).Show();
        _oDetailPane.oAVIControl.Play();
        RegisterTimer(5);

        return __Usual._NIL;
    }

    public virtual __Usual cAktuelleMedienNummer
    {
        get { return GetAktuelleMedienNummer(); }
    }

    public virtual __Usual cAktuellerAusleiherNummer
    {
        get { return GetAktuellerAusleiherNummer(); }
    }

    public virtual __Usual oAusleihServer
    {
        get { return GetAusleihServer(); }
    }

    public virtual __Usual oBenutzerServer
    {
        get { return GetBenutzerServer(); }
    }

    public virtual __Usual oMedienServer
    {
        get { return GetMedienServer(); }
    }
}

/*
 * Switches the lending window between its input modes and fills its panes from the records on
 * which _oBenutzerServer and _oMedienServer stand. setzeAufVerlaengerung and setzeAufVormerkung
 * set _nLeihModus to 4 or 3 and update the caption, receipt checkbox and mode image. Both then
 * reset the servers and focus the number field. ShowBData and ShowMData copy fields of the current
 * borrower or medium into _oDetailPane, and ShowBData also reloads the list pane from a query on
 * ausleih and medien. SucheBNummer positions _oBenutzerServer on a borrower, found by number or by
 * text match, and leaves that number in _cAktuellerAusleiherNummer. sondercodeAuswerten instead
 * checks whether an input is one of three special codes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using XSharp;
using XSharp.Internal;
using VO;
using System.Drawing.Imaging;
using solreTor.bServer;
using Functions = c.Functions;


public partial class dlgNLeihverkehr : SplitWindow
{
    /// <summary>
    /// Puts the window into mode 4. With _nEingabeModus 1 the borrower and medium data are cleared
    /// and only the medium-side button stays enabled. With 2 the shown borrower is kept and only
    /// the borrower-side button stays enabled. Any other input mode leaves both buttons as
    /// EnableAll set them.
    /// </summary>
    [ClipperCallingConvention(new string[] { })] public virtual __Usual setzeAufVerlaengerung(params __Usual[] a)
    {
        Functions.ladeMCODEs();

        clearWarnung();

        _oDetailPane.oDCccImage.Show();
        _oDetailPane.oDCccImage.FileName = brirevex.Functions.GetGlobal(m._dir_media_prg) + (__Usual)"pics\\VERLAENGERUNG.BMP";

        // SaveBelegOptions runs before the checkbox is overwritten with lBelegVerlaengerung, so it
        // still sees the checkbox state of the previous mode.
        SaveBelegOptions();
        _oDetailPane.oDCchkBeleg.Checked = lBelegVerlaengerung;

        _oControlPane.EnableAll();
        if (_nEingabeModus == 1) {
            _oControlPane.oCCpshVerlaengerungBenutzer.Disable();
            _oControlPane.oCCpshVerlaengerungMedium.Enable();
            this.Caption = "Verlängerung Benutzer";
            ClearBData();
            ClearMData();
        }
        else if (_nEingabeModus == 2)
        {
            _oControlPane.oCCpshVerlaengerungBenutzer.Enable();
            _oControlPane.oCCpshVerlaengerungMedium.Disable();
            this.Caption = "Verlängerung Medium";
        }

        // The mode is set after the buttons and caption, and before the input field is cleared and
        // focused for the next scan.
        _nLeihModus = 4;
        _oControlPane.oDCsleBNummer.CurrentText="";
        _oControlPane.oDCsleBNummer.SetFocus();

        _oDetailPane.RePaint();

        _oDetailPane.oDCchkBeleg.CurrentText="Velängerungsquittung";

        resetServers();

        // With the global at m._userfid set and the licence global equal to "7", the reader's
        // nOnStack is set to -1 through late binding. setzeAufVormerkung ends with the same step.
        if ((bool) brirevex.Functions.GetGlobal(m._userfid) && (brirevex.Functions.GetGlobal(m._lizenzart) == (__Usual)("7"))) {
            XSharp.RT.Functions.IVarPut(__Usual.ToObject(oRFIDInfoPane.oReader), "nOnStack", (__Usual)(-1));
        }

        return __Usual._NIL;
    }

    /// <summary>
    /// Puts the window into mode 3. If a lending mode (1 or 2) was active in input mode 2, it stays
    /// in input mode 2 and redisplays the borrower. Otherwise it returns to input mode 1. Unlike
    /// setzeAufVerlaengerung, the warning is cleared after the image is set.
    /// </summary>
    [ClipperCallingConvention(new string[] { })] public virtual __Usual setzeAufVormerkung(params __Usual[] a)
    {
        Functions.ladeMCODEs();

        _oDetailPane.oDCccImage.Show();
        _oDetailPane.oDCccImage.FileName = brirevex.Functions.GetGlobal(m._dir_media_prg) + (__Usual)"pics\\VORMERKUNG.BMP";

        clearWarnung();
        SaveBelegOptions();
        _oDetailPane.oDCchkBeleg.Checked = lBelegVormerkung;

        Caption="Vormerkung";
        _oControlPane.EnableAll();
        _oControlPane.oCCpshVormerkung.Disable();
        if ((_nLeihModus == 1 || _nLeihModus == 2) && _nEingabeModus == 2) {
            SetEingabeModus(2);
            _nLeihModus = 3;
            // ShowBData returns at once when the shown number already equals the server's number,
            // so this only redraws when the panel was cleared or shows another borrower.
            ShowBData();
        }
        else {
            SetEingabeModus(1);
            _nLeihModus = 3;
        }

        _oControlPane.oDCsleBNummer.CurrentText="";
        _oControlPane.oDCsleBNummer.SetFocus();

        _oDetailPane.RePaint();

        _oDetailPane.oDCchkBeleg.CurrentText="Vormerkungsquittung";

        resetServers();

        if ((bool) brirevex.Functions.GetGlobal(m._userfid) && (brirevex.Functions.GetGlobal(m._lizenzart) == (__Usual)("7"))) {
            XSharp.RT.Functions.IVarPut(__Usual.ToObject(oRFIDInfoPane.oReader), "nOnStack", (__Usual)(-1));
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Hides pane 2 and recalculates the pane sizes before the base Show, so the window opens with
    /// its final layout. kMode is passed on unchanged and is NIL when no argument is given.
    /// </summary>
    [ClipperCallingConvention(new string[] { "kMode" })] public override __Usual Show(params __Usual[] a)
    {
        __Usual kMode;
        __Usual _defaultValue = __Usual._NIL;
        if ((a!=null?a.Length:0)>=1)
        {
            kMode = a[0];
        }
        else
        {
            kMode = _defaultValue;
        }
        HidePane((__Usual)2);
        recalculatePaneSizes();
        base.Show(kMode);

        _oControlPane.oDCsleBNummer.SetFocus();
        return __Usual._NIL;
    }

    /// <summary>
    /// Displays the borrower on which _oBenutzerServer is positioned: address, class, account,
    /// photo and the full list of that borrower's ausleih rows.
    /// </summary>
    [ClipperCallingConvention(new string[] { })] public virtual __Usual ShowBData(params __Usual[] a)
    {
        string cBNummer="";
        __Float nKonto;
        string cBemerkung="";
        string cFoto="";

        clearWarnung();
        // Abbruch wanne der bNummer == bNummer im Server ist?
        if (_oDetailPane.oDCfixBenNummer.CurrentText == (__Usual)XSharp.Core.Functions.AllTrim((string)((DataServer)_oBenutzerServer).FIELDGET(m._bnummer)))
        {
            return __Usual._NIL;
        }

        // Alle Daten zurücksetzen
        cAktuellerAusleiherName = (string)_oBenutzerServer.getName();
        // Resets the per-borrower state: name, trimmed number and an empty aZurueckgegebeneMedien
        // array.
        _cAktuellerAusleiherNummer = XSharp.Core.Functions.AllTrim((string)((DataServer)_oBenutzerServer).FIELDGET(m._bnummer));
        aZurueckgegebeneMedien = new __Array(Array.Empty<__Usual>());

        // da nun neuer Benutzer aktuell, Nummer und Name holen
        cBNummer = XSharp.Core.Functions.AllTrim((string)((DataServer)_oBenutzerServer).FIELDGET(m._bnummer));
        // The field cBNummer is set as well as the local. AusleiheMedium reads this.cBNummer for
        // its balance check and its age query.
        this.cBNummer = cBNummer;
        nKonto = (__Float) getKontostand((__Usual)(cBNummer));
        _oDetailPane.oDCfixBenName.CurrentText=_oBenutzerServer.getName();
        cBemerkung = XSharp.Core.Functions.AllTrim((string)((DataServer)_oBenutzerServer).FIELDGET(m._bemerkung));
        if (!XSharp.RT.Functions.Empty(cBemerkung)) {
            _oDetailPane.oDCfixBemerkung.CurrentText=(__Usual)cBemerkung;
        }
        else {
            _oDetailPane.oDCfixBemerkung.CurrentText="";
        }

        _oDetailPane.oDCfixBenStrasse.CurrentText=((DataServer)_oBenutzerServer).FIELDGET(m._strasse);
        // The city line is the postcode, one space and the trimmed town. The street is shown
        // untrimmed.
        _oDetailPane.oDCfixBenStadt.CurrentText=((DataServer)_oBenutzerServer).FIELDGET(m._plz)+(__Usual)" "+(__Usual)XSharp.Core.Functions.AllTrim((string)((DataServer)_oBenutzerServer).FIELDGET(m._ort));
        _oDetailPane.oDCfixBenGebDat.CurrentText=XSharp.RT.Functions.DToC((__Date) ((DataServer)_oBenutzerServer).FIELDGET(m._gebdat));

        _oDetailPane.oDCfixBenNummer.CurrentText=cBNummer;
        _oDetailPane.oDCchkBeleg.Show();

        _oDetailPane.oDCfixAusgeliehen.CurrentText="";
        _oDetailPane.oDCfixAbgelaufen.CurrentText="";
        _oDetailPane.oDCfixKontoTxt.Show();
        _oDetailPane.oDCfixAbgelaufenTxt.Show();
        _oDetailPane.oDCfixAusgeliehenTxt.Show();
        // The two counters are blanked and then set to "0", so every newly shown borrower starts
        // at zero.
        _oDetailPane.oDCfixAusgeliehen.CurrentText="0";
        _oDetailPane.oDCfixAbgelaufen.CurrentText="0";

        // cKlasse is a field, so it keeps the class after this call. An empty class clears the
        // label.
        cKlasse = XSharp.Core.Functions.AllTrim((string)((DataServer)_oBenutzerServer).FIELDGET(m._klasse));
        if (!XSharp.RT.Functions.Empty(cKlasse)) {
            _oDetailPane.oDCfixKlasse.CurrentText=(__Usual)("Klasse "+cKlasse);
        }
        else {
            _oDetailPane.oDCfixKlasse.CurrentText="";
        }

        if ((bool)brirevex.Functions.GetGlobal(m._alteranzeigen))
        {
            // The age is appended to whatever the class label holds. It follows "Klasse 5a" as in
            // "Klasse 5a (Alter: 12)", or stands alone when there is no class.
            _oDetailPane.oDCfixKlasse.CurrentText=_oDetailPane.oDCfixKlasse.CurrentText+(__Usual)(" (Alter: "+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(_oBenutzerServer.getAlter()))+")");
        }

        _oDetailPane.setNeuerKontoStand((__Usual)(nKonto));
        _oDetailPane.oDCchkBeleg.Show();

        if ((bool)brirevex.Functions.GetGlobal(m._usebfotoinausleihe))
        {
            // The path is the corrected photo directory, a backslash and the trimmed number plus
            // .jpg; number 1234 gives ...\1234.jpg. If that file is missing, genus "W" in any case
            // selects keinFoto_w.jpg and any other value selects keinFoto_m.jpg.
            cFoto=(string)Functions.PathCorrect(brirevex.Functions.GetGlobal(m._dir_benutzerfotos))+"\\"+XSharp.Core.Functions.AllTrim((string)((DataServer)_oBenutzerServer).FIELDGET(m._bnummer))+".jpg";
            if (!XSharp.Core.Functions.File(cFoto))
            {
                
                if (XSharp.Core.Functions.Upper((string)((DataServer)_oBenutzerServer).FIELDGET(m._genus)) == "W")
                {
                    cFoto=(string)(brirevex.Functions.GetGlobal(m._dir_media_prg)+(__Usual)"pics\\keinFoto_w.jpg");
                }
                else
                {
                    cFoto=(string)(brirevex.Functions.GetGlobal(m._dir_media_prg)+(__Usual)"pics\\keinFoto_m.jpg");
                }
            }

            // If even the placeholder file is missing, the picture control is left as it was.
            if (XSharp.Core.Functions.File(cFoto))
            {
                _oDetailPane.oDCbmpBenutzer.FileName=(__Usual)cFoto;
                _oDetailPane.oDCbmpBenutzer.ImageFit=false;
                // Zoom fits the image to the control width only. A 120-wide control and a 480-wide
                // image give 0.25.
                _oDetailPane.oDCbmpBenutzer.Zoom=(__Usual)((__Float)XSharp.RT.Functions.IVarGet(__Usual.ToObject(_oDetailPane.oDCbmpBenutzer.Size), "Width") / (__Float)((FabPaintLib.FabPaintLibBase)_oDetailPane.oDCbmpBenutzer.Image).Width);
                _oDetailPane.oDCbmpBenutzer.Show();
            }
        }
        else
        {
            _oDetailPane.oDCbmpBenutzer.Hide();
        }

        _oListPane.DeleteAll();
        // Rows are ordered by astatus%2, so even statuses come before odd ones, and then by return
        // date, title and author. Single quotes in the number are doubled for the literal.
        oAusleihRecordSet = (psAdoRecordSet)__Usual.ToObject(Functions.getRecordset((__Usual) (@"SELECT a.*, m.* from medien m join ausleih a on m.mnummer=a.mnum where a.bnum='"+(cBNummer ?? "").Replace("'", "''")+@"' order by (a.astatus%2) asc, a.rdatum asc, m.titel asc, m.autor asc")));
        while (!oAusleihRecordSet.EOF)
        {
            // Odd statuses are added with all flags false, status 2 with the second flag and
            // status 4 with the third. Other even statuses, such as 0 or 6, are skipped but still
            // moved past.
            if (oAusleihRecordSet.FieldGet((__Usual)m._astatus) % (__Usual)2 == (__Usual)1)
            {
                AddMediumToListView((__Usual)false, (__Usual)false, (__Usual)false);
            }
            else if (oAusleihRecordSet.FieldGet((__Usual)m._astatus) == (__Usual)2)
            {
                AddMediumToListView((__Usual)false, (__Usual)true, (__Usual)false);
            }
            else if (oAusleihRecordSet.FieldGet((__Usual)m._astatus) == (__Usual)4)
            {
                AddMediumToListView((__Usual)false, (__Usual)false, (__Usual)true);
            }
            oAusleihRecordSet.MoveNext();
        }

        // This is checked after the list is filled, so the notice appears over the complete
        // display.
        if ((bool) _oBenutzerServer.istVormerkungDa())
        {
            Functions.FehlerBox("Es liegen vorgemerkte Medien für den Benutzer zur Abholung bereit!");
        }

        return __Usual._NIL;
    }

    /// <summary>
    /// Shows title, author and number of the current medium and sets the field cMNummer. It also
    /// stores the number and record id through m._lastmnummer and m._lastmrecno. The borrower
    /// picture control is reused for the medium photo.
    /// </summary>
    [ClipperCallingConvention(new string[] { })] public virtual __Usual ShowMData(params __Usual[] a)
    {
        string cFoto="";

        clearWarnung();

        _oDetailPane.oDCfixMedTitel.CurrentText=XSharp.Core.Functions.AllTrim((string)((DataServer)_oMedienServer).FIELDGET(m._titel));
        _oDetailPane.oDCfixMedAutor.CurrentText=XSharp.Core.Functions.AllTrim((string)((DataServer)_oMedienServer).FIELDGET(m._autor));
        _oDetailPane.oDCfixMedNummer.CurrentText=XSharp.Core.Functions.AllTrim((string)((DataServer)_oMedienServer).FIELDGET(m._mnummer));
        brirevex.Functions.AddGlobal(m._lastmnummer, (__Usual) XSharp.Core.Functions.AllTrim((string)((DataServer)_oMedienServer).FIELDGET(m._mnummer)));
        brirevex.Functions.AddGlobal(m._lastmrecno, ((DataServer) _oMedienServer).FIELDGET(m._recid));
        cMNummer=XSharp.Core.Functions.AllTrim((string)((DataServer)_oMedienServer).FIELDGET(m._mnummer));
        if ((bool) brirevex.Functions.GetGlobal(m._usemfotoinausleihe)) {
            // The medium photo is the photo directory plus the trimmed number and .jpg. If that
            // file is missing, the cBildDateiGross of the medium code's object is used instead.
            cFoto=(string)(brirevex.Functions.GetGlobal(m._dir_medienfotos)+(__Usual)XSharp.Core.Functions.AllTrim((string)((DataServer)_oMedienServer).FIELDGET(m._mnummer))+(__Usual)".jpg");
            if (!XSharp.Core.Functions.File(cFoto)) {
                cFoto=(string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(Functions.getMCode((int) ((DataServer) _oMedienServer).FIELDGET(m._mcode))), "cBildDateiGross");
            }

            if (XSharp.Core.Functions.File(cFoto)) {
                _oDetailPane.oDCbmpBenutzer.FileName=(__Usual)cFoto;
                _oDetailPane.oDCbmpBenutzer.ImageFit=false;
                _oDetailPane.oDCbmpBenutzer.Zoom=(__Usual)((__Float)XSharp.RT.Functions.IVarGet(__Usual.ToObject(_oDetailPane.oDCbmpBenutzer.Size), "Width") / (__Float)((FabPaintLib.FabPaintLibBase)_oDetailPane.oDCbmpBenutzer.Image).Width);
                _oDetailPane.oDCbmpBenutzer.Show();
            }
        }
        else if ((bool) brirevex.Functions.GetGlobal(m._usebfotoinausleihe)) {
            // When only borrower photos are enabled, the control stays visible and keeps whatever
            // image it last had.
            _oDetailPane.oDCbmpBenutzer.Show();	// Ankler auf leer!
        }
        else {
            _oDetailPane.oDCbmpBenutzer.Hide();
        }

        // The due date is cleared here. AusleiheMedium fills it after a booking.
        _oDetailPane.oDCfixFaelligAm.CurrentText="";

        return __Usual._NIL;
    }
    
    /// <summary>
    /// Each code is cut to the shorter length of the medium and borrower number formats. With
    /// lengths 8 and 10, maxlen is 8, so the codes become %SPERREN, %ENTSPER and %KAPUTT%. The
    /// input is cut to 8 as well and then compared in upper case. Returns true when a code matched
    /// and its action ran, and false otherwise.
    /// </summary>
    [ClipperCallingConvention(new string[] { "cBNummer" })] public virtual __Usual sondercodeAuswerten(params __Usual[] a)
    {
        __Usual cBNummer;
        __Usual _defaultValue = __Usual._NIL;
        if ((a!=null?a.Length:0)>=1)
        {
            cBNummer = a[0];
        }
        else
        {
            cBNummer = _defaultValue;
        }
        string cCode1;
        string cCode2;
        string cCode3;

        int maxlen = (int) XSharp.RT.Functions.Min((__Usual)XSharp.RT.Functions.Len(brirevex.Functions.GetGlobal(m._mnummerformat)),(__Usual)XSharp.RT.Functions.Len(brirevex.Functions.GetGlobal(m._bnummerformat)));
        cCode1 = XSharp.RT.Functions.SubStr( (__Usual)("%SPERREN%"), (__Usual)(1), (__Usual)(maxlen));     
        cCode2 = XSharp.RT.Functions.SubStr( (__Usual)("%ENTSPERREN%"), (__Usual)(1), (__Usual)(maxlen));
        cCode3 = XSharp.RT.Functions.SubStr( (__Usual)("%KAPUTT%"), (__Usual)(1), (__Usual)(maxlen));

        cBNummer = (__Usual)XSharp.RT.Functions.SubStr( cBNummer, (__Usual)(1), (__Usual)(maxlen));

        // The damage code is tested first. It marks the medium on which _oMedienServer stands,
        // shows a red message and plays event sound 5.
        if (XSharp.Core.Functions.Upper((string)cBNummer) == cCode3)
        {
            _oMedienServer.setzeAufBeschaedigt();
            zeigeRoteMessage((__Usual) ("Medium wurde als 'beschädigt' markiert!"));
            Functions.PlayEreignisSound(5);
        }
        else if (XSharp.Core.Functions.Upper((string)cBNummer) == cCode1)
        {
            benutzerSofortSperren();
        }
        else if (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper((string)cBNummer), cCode2))
        {
            benutzerSofortEntsperren();
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Looks up a borrower from an input. An input without any digit is sent to MultiMatchBenutzer
    /// as text. An input with a digit must pass bpruef and is then looked up exactly. On success
    /// the server is positioned on _cAktuellerAusleiherNummer and true is returned. A failed lookup
    /// shows a red message and returns false, and a cancelled choice returns false.
    /// </summary>
    [ClipperCallingConvention(new string[] { "cBNummer" })] public virtual __Usual SucheBNummer(params __Usual[] a)
    {
        __Usual cBNummer;
        __Usual _defaultValue = __Usual._NIL;
        if ((a!=null?a.Length:0)>=1)
        {
            cBNummer = a[0];
        }
        else
        {
            cBNummer = _defaultValue;
        }
        bool lb = true;
        int ii;
        __Array aBenDat;
        dlgMultiMatch oMulti;
        int nRecipe = 0;

        // Sofern BNummer eine Nummer ist muss die PZ geprüft werden
        for (ii=1; ii<=XSharp.RT.Functions.Len(cBNummer); ii = checked(ii + 1)) {
            if (XSharp.Core.Functions.IsDigit(XSharp.RT.Functions.SubStr(cBNummer, (__Usual)ii, (__Usual)1)))
            {
                lb=false;
                break;
            }
        }

        if (lb)	// als Groß- Kleinschreibung oder Wortfragment
        {
            aBenDat=(__Array)MultiMatchBenutzer((__Usual) (cBNummer));
            if (XSharp.RT.Functions.Len((__Usual)aBenDat) == 0)
            {
                zeigeRoteMessage((__Usual) ("Benutzer nicht gefunden!"), (__Usual)(int)(2));
                return false;
            }
            else if (XSharp.RT.Functions.Len((__Usual)aBenDat) == 1)
            {
                // With exactly one match, element [1] of its row is taken as the borrower number.
                _cAktuellerAusleiherNummer=(string)((IIndexer)__Usual.ToObject(aBenDat[0]))[1];
            }
            else
            {
                // With several matches the choice dialog opens with Show(3), and nErgebnis is read
                // afterwards. A value of 0 or less means cancel. A value n selects aBenDat[n - 1],
                // so 2 picks aBenDat[1].
                oMulti=new dlgMultiMatch(new __Usual((object)this), (__Usual)aBenDat);
                ((Window) (oMulti) ).Show((__Usual)3);
                nRecipe=(int) oMulti.nErgebnis;
                if (nRecipe <= 0)
                {
                    return false;
                }
                _cAktuellerAusleiherNummer=(string)((IIndexer)__Usual.ToObject(aBenDat[nRecipe - 1]))[1];
            }
        }
        else
        {
            if (!(bool)Functions.bpruef((__Usual) (XSharp.Core.Functions.AllTrim((string)cBNummer))))
            {
                zeigeRoteMessage((__Usual) ("Prüfzifferfehler!"), (__Usual)(int)(5));
                return false;
            }
            else
            {
                _oBenutzerServer.SetOrder("BNummer");
                _oBenutzerServer.Seek( (__Usual) (XSharp.Core.Functions.AllTrim((string)cBNummer)) );

                if ((bool) _oBenutzerServer.Found)
                {
                    // A found record is accepted only when the trimmed stored number and the
                    // trimmed input are the same length. Input 123 against a stored 12345 is
                    // refused.
                    if (XSharp.RT.Functions.Len((__Usual)XSharp.Core.Functions.AllTrim((string)((DataServer) _oBenutzerServer).FIELDGET(m._bnummer))) != XSharp.RT.Functions.Len((__Usual)XSharp.Core.Functions.AllTrim((string)cBNummer)))
                    {
                        zeigeRoteMessage((__Usual) ("Bitte bei numerischer Eingabe vollständige Nummer angeben."), (__Usual)(int)(3));
                        return false;
                    }
                    else
                    {
                        _cAktuellerAusleiherNummer=XSharp.Core.Functions.AllTrim((string)((DataServer) _oBenutzerServer).FIELDGET(m._bnummer));
                    }
                }
                else
                {
                    zeigeRoteMessage((__Usual) ("Benutzer nicht gefunden!"), (__Usual)(int)(2));
                    return false;
                }
            }
        }
        // This final seek positions the server for every successful path, including the text-match
        // paths, which do not seek before this point.
        _oBenutzerServer.SetOrder("BNUMMER");
        _oBenutzerServer.Seek( (__Usual) (XSharp.Core.Functions.AllTrim(_cAktuellerAusleiherNummer)) );

        return true;
    }
}

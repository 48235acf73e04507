public partial class dlgNLeihverkehr : VO.SplitWindow
{
/// <summary>
/// Books one medium back in. The medium number comes from the first argument, or from the input
/// field when no argument is given. The method looks up the medium and its current borrower and
/// asks about any control code. It then updates the medium's status, records the history row,
/// deletes the loan row and removes the medium's row from the list pane. Early exits return an
/// empty value. The full path returns nModus.
/// </summary>
[XSharp.Internal.ClipperCallingConvention(new string[] { "cMNummerDirekt" })]
public virtual XSharp.__Usual RueckgabeMedium(params XSharp.__Usual[] args)
{
    // nModus is never changed after being set to 0, so a completed return always yields 0.
    int                 nModus;
    bool                isAlterRueckgeber;
    bool                isVorgemerkt;
    int                 nKontrollcode;
    string              cKontrollCodeText;
    string              NUMMER;
    string              cAusleiher;
    string              s;
    string              cNummer = "";
    XSharp.__Usual      medium;
    int                 i;
    VO.ListViewItem     oLvItem;
    string              cVormerker;
    psAdoRecordSet      oRecordset;
    psAdoRecordSet      rs;

    nModus            = 0;
    isAlterRueckgeber = false;
    isVorgemerkt      = false;
    c.Functions.logWrite("Funktion: Rückgabe Medium");

    // A missing or empty args array is treated like an explicit NIL, so RueckgabeOK's
    // argument-less call falls through to reading the input field.
    medium = (args == null || args.Length < 1) ? XSharp.__Usual._NIL : args[0];
    if (XSharp.RT.Functions.IsNil(medium))
    {
     // Input is trimmed and upper-cased, so " ab12 " is searched as "AB12".
     cNummer = XSharp.Core.Functions.Upper(XSharp.Core.Functions.AllTrim((string)((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText));
     if (XSharp.RT.Functions.Empty(cNummer))
     { 
        // An empty input field ends the return session: a receipt is printed if the checkbox is
        // ticked, then the window is closed.
        if ((bool)_oDetailPane.oDCchkBeleg.Checked)
        { 
            DruckeQuittung();
        }
    
        EndWindow();
        return default(XSharp.__Usual);
     }
     else
     {
        // Input starting with "%" is handed to sondercodeAuswerten and never treated as a medium
        // number.
        if (XSharp.Core.Functions.Left(cNummer, 1) == "%")
        { 
   
            sondercodeAuswerten(cNummer);
            return default(XSharp.__Usual);
        }
    
    }
    }
    else
    {
        cNummer = (string)medium;
    }
    // When the lookup fails, the field is cleared and refocused so the next scan starts fresh.
    // Nothing has been written yet.
    if (!(bool)SucheMNummer(cNummer))
    {
        ((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = "";
        ((VO.Control)_oControlPane.oDCsleBNummer).SetFocus();
        c.Functions.logWrite("NICHT GEFUNDEN!");
        return default(XSharp.__Usual);
    }

    // From here on, every query and list match uses the trimmed number read from the medium
    // server's current record, not the typed input.
    NUMMER = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)_oMedienServer).FIELDGET((XSharp.__Usual)m._mnummer));
    cMNummer = NUMMER;
    c.Functions.logWrite("Mediennummer: "+NUMMER);
    
    cAusleiher = (string)_oAusleihServer.getAktuellerAusleiher(NUMMER);
    c.Functions.logWrite("Aktueller Ausleiher: "+cAusleiher);
    
    ShowMData();
    // An empty borrower means no loan row exists, so the method stops before touching the
    // database.
    if (XSharp.RT.Functions.Empty(cAusleiher))
    {
        zeigeRoteMessage(new XSharp.__Usual[] {"Medium ist nicht ausgeliehen!", 5});
        ((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = "";
        ((VO.Control)_oControlPane.oDCsleBNummer).SetFocus();
        c.Functions.logWrite("Medium nicht ausgeliehen");
        return default(XSharp.__Usual);
    }

    // When the borrower is the same as the one already shown, the user lookup and balance check
    // below are skipped. Only a different borrower updates cLetzterRueckgeber.
    if (_cAktuellerAusleiherNummer == cAusleiher)
    {
        isAlterRueckgeber = true;
        c.Functions.logWrite("lAlterRueckgeber");
    }
    else
    {
        cLetzterRueckgeber = cAusleiher;
        c.Functions.logWrite("Neuer Rückgeber");
    }

    if (!isAlterRueckgeber)
    {
        _oBenutzerServer.SetOrder(new XSharp.__Usual[] {"BNUMMER"});
        // The seek key is upper-cased to match the BNUMMER order set on the line above.
        if (!(bool)((VO.DataServer)_oBenutzerServer).Seek(XSharp.Core.Functions.Upper(cAusleiher)))
        {
            c.Functions.FehlerBox("Medium ist ausgeliehen an "+cAusleiher+", dieser ist aber nicht in der Benutzerdatenbank vorhanden!");
            ((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = "";
            ((VO.Control)_oControlPane.oDCsleBNummer).SetFocus();
            c.Functions.logWrite("Darf nicht vorkommen. Benutzer nicht vorhanden.");
            return default(XSharp.__Usual);
        }

        ShowBData();
        // Only a negative balance combined with the global set to exactly 2 sends
        // AusleiheGebuehren to the owner window.
        if ((XSharp.__Float)getKontostand(cAusleiher) < (XSharp.__Float)0)
        {
            if (brirevex.Functions.GetGlobal(m._nkontoautomatik) == (XSharp.__Usual)2)
            {
                XSharp.RT.Functions.__InternalSend(this.Owner, "AusleiheGebuehren", new XSharp.__Usual[0]);
            }
        }

    }

    nKontrollcode = (int)((VO.DataServer)_oMedienServer).FIELDGET((XSharp.__Usual)m._kcode);
    // The control-code prompt runs before any write. Answering No therefore leaves the medium, the
    // loan row and the list unchanged.
    if (nKontrollcode > 0 && (bool)brirevex.Functions.GetGlobal(m._usekcode))
    { 
   
     c.Functions.PlayEreignisSound(5);
     
        cKontrollCodeText = (string)c.Functions.kcod(nKontrollcode);
        if (!c.Functions.FabMessageYesNo(cKontrollCodeText+"\r\n\r\nRückgabe durchführen?", "Kontrollcode", 1))
        { 
        
            ((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = "";
            ((VO.Control)_oControlPane.oDCsleBNummer).SetFocus();
            zeigeRoteMessage(new XSharp.__Usual[] {("Rückgabe nicht erfolgt!"), (5)});
            ((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = "";
            ((VO.Control)_oControlPane.oDCsleBNummer).SetFocus();
            return default(XSharp.__Usual);
        }
    
    }

    // The status written next depends on whether any reservation exists: 2 when one does, 0
    // otherwise.
    cVormerker = (string)_oAusleihServer.getAeltestenVormerker(NUMMER, true);
    c.Functions.logWrite("cVormerker (der älteste): "+cVormerker);
    
    if (!XSharp.RT.Functions.Empty(cVormerker))
    {
        ((VO.DataServer)_oBenutzerServer).Seek(cAusleiher);
        isVorgemerkt = true;
        
        c.Functions.adoExec("UPDATE medien set lstat=2 where mnummer='"+sqlText(NUMMER)+"'");
        c.Functions.logWrite("Setze MEDIEN.LSTAT=2");
    }
    else { 
   
        c.Functions.adoExec("UPDATE medien set lstat=0 where mnummer='"+sqlText(NUMMER)+"'");
        c.Functions.logWrite("Setze MEDIEN.LSTAT=0");
    }

    if (isVorgemerkt)
    { 
    
        // The reserver's number is replaced by a "surname, first name (number)" display string. If
        // no user row matches, the raw number from getAeltestenVormerker is shown instead.
        oRecordset = (psAdoRecordSet)XSharp.__Usual.ToObject(c.Functions.getRecordset("SELECT CONCAT(LTRIM(RTRIM(NACHNAME)), ', ', LTRIM(RTRIM(VORNAME)), ' (',LTRIM(RTRIM(BNUMMER)),')') vormerker from benutzer where BNUMMER='"+sqlText(cVormerker)+"'"));
        if (oRecordset != null && oRecordset.RecordCount > 0)
        {
            cVormerker = (string)oRecordset.FieldGet((XSharp.__Usual)m._vormerker);
        }

        zeigeRoteMessage(new XSharp.__Usual[] {("Titel ist vorgemerkt für "+cVormerker+". Bitte zurücklegen.")});
        c.Functions.FehlerBox("Titel ist vorgemerkt für "+cVormerker+".\r\n\r\nBitte zurücklegen.");
    }

    // The loan row must be read before the DELETE further down. Its rdatum feeds the due-date
    // label and its adatum feeds the history insert.
    rs = (psAdoRecordSet)XSharp.__Usual.ToObject(c.Functions.getRecordset("SELECT recid, adatum, rdatum from ausleih where mnum='"+sqlText(NUMMER)+"' AND bnum='"+sqlText(cAusleiher)+"'"));
    ((VO.TextControl)_oDetailPane.oDCfixFaelligAm).CurrentText = "Fällig am: "+XSharp.RT.Functions.DToC((XSharp.__Date)rs.FieldGet((XSharp.__Usual)m._rdatum));
    berechneVerzugsgebuehren();
    if ((bool)_oBenutzerServer.historySpeichern)
    {
        // DToC's text is parsed by SQL Server with style 104 (dd.mm.yyyy), so the application's
        // date format must produce that layout or the INSERT fails.
        s = XSharp.RT.Functions.DToC((XSharp.__Date)rs.FieldGet((XSharp.__Usual)m._adatum));
        c.Functions.adoExec("INSERT INTO history (bnummer, mnummer, adatum, rdatum) values ('"+sqlText(cAusleiher)+"', '"+sqlText(NUMMER)+"', convert(date, '"+sqlText(s)+"',104), CURRENT_TIMESTAMP)");
    }

    if ((bool)brirevex.Functions.GetGlobal(m._savelastuser))
    {
        c.Functions.adoExec("UPDATE medien SET zuletzt='"+sqlText(cAusleiher)+"' where MNUMMER='"+sqlText(NUMMER)+"'");
    }

    // Deletes only the row for this medium and this borrower. Other loans of the same borrower
    // stay in place.
    c.Functions.adoExec("DELETE FROM ausleih where mnum='"+sqlText(NUMMER)+"' and bnum='"+sqlText(cAusleiher)+"'");
    c.Functions.logWrite("DELETE FROM ausleih where mnum='"+sqlText(NUMMER)+"' and bnum='"+sqlText(cAusleiher)+"'");
    
    // Stores the returning borrower as the last user number for later lookups.
    brirevex.Functions.AddGlobal(m._lastbnummer, (XSharp.__Usual)cAusleiher);
    ((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = "";
    ((VO.Control)_oControlPane.oDCsleBNummer).SetFocus();
    // ItemCount is 1-based in this loop while GetNextItem takes a 0-based index, hence i - 1.
    for (i = 1; (XSharp.__Usual)i <= ((VO.ListView)_oListPane).ItemCount; i++)
    {
        oLvItem = (VO.ListViewItem)XSharp.__Usual.ToObject(((VO.ListView)_oListPane).GetNextItem(0, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, i - 1));
        if (NUMMER == XSharp.Core.Functions.AllTrim((string)oLvItem.GetText((XSharp.__Usual)m._lvcmnummer)))
        { 
            // Number, author and title are copied into aZurueckgegebeneMedien before the row is
            // deleted, because the item's text is no longer available afterwards.
            XSharp.RT.Functions.AAdd(aZurueckgegebeneMedien, (XSharp.__Usual)new XSharp.__Array(new XSharp.__Usual[] {oLvItem.GetText((XSharp.__Usual)m._lvcmnummer), oLvItem.GetText((XSharp.__Usual)m._lvcautor), oLvItem.GetText((XSharp.__Usual)m._lvctitel)}));
            // State image 3 marks an overdue row, so the overdue counter is lowered as well as the
            // borrowed counter.
            if (oLvItem.StateImageIndex == (XSharp.__Usual)3)
            { 
          
                _oDetailPane.setAbgelaufeneMedien(-1);
            }
    
            ((VO.ListView)_oListPane).DeleteItem(oLvItem.ItemIndex);
            _oDetailPane.setAusgelieheneMedien(-1);
            // The loop stops at the first match. Deleting a row shifts the indexes, so continuing
            // would skip or misread items.
            break;
        }
    
    }

    // The RFID check-in runs only with the RFID global on, licence type "7", and a numeric count
    // above 0 in the RFID pane.
    if ((bool)brirevex.Functions.GetGlobal(m._userfid) && brirevex.Functions.GetGlobal(m._lizenzart) == (XSharp.__Usual)"7" && XSharp.RT.Functions.Val((string)((VO.TextControl)oRFIDInfoPane.oDCfixAnzahl).CurrentText) > (XSharp.__Usual)0)
    {
        // The medium number is converted to a transponder number first. A result of 0 or more
        // counts as success.
        if (XSharp.RT.Functions.__InternalSend(oRFIDInfoPane.oReader, "CheckInItem", new XSharp.__Usual[] {XSharp.RT.Functions.__InternalSend(oRFIDInfoPane.oReader, "getTrpNrFromMNummer", new XSharp.__Usual[] {NUMMER})}) >= (XSharp.__Usual)0)
        {
            c.Functions.logWrite("RFID Medium Checkedin:"+NUMMER);
        }
        else
        { 
        
            // On failure the loan has already been deleted, so only a warning and a log entry are
            // produced.
            c.Functions.FehlerBox("RFID-Sicherung fehlgeschlagen. Medium ist möglicherweise nicht 'gesichert'.");
            c.Functions.logWrite("RFID Medium Sicherung fehlgeschlagen:"+NUMMER);
        }
    
    }

    c.Functions.PlayEreignisSound(1);

    return nModus;
}

/// <summary>
/// Doubles each single quote so the text can sit inside a quoted SQL literal, e.g. "A'B" becomes
/// "A''B". Null is returned unchanged.
/// </summary>
private static string sqlText(string cText)
{
    return cText == null ? cText : cText.Replace("'", "''");
}

    
/// <summary>
/// Runs a return using the input field's content, then clears and refocuses the field again. Paths
/// such as the "%" special code do not clear it themselves.
/// </summary>
[XSharp.Internal.ClipperCallingConvention(new string[] { })]
public virtual XSharp.__Usual RueckgabeOK(params XSharp.__Usual[] args)
{
    RueckgabeMedium();
    ((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = "";
    ((VO.Control)_oControlPane.oDCsleBNummer).SetFocus();
    return default(XSharp.__Usual);
}

    
/// <summary>
/// Copies the receipt checkbox into the flag of the current mode (1, 2, 4 or 3), then writes all
/// four flags under HKEY_LOCAL_MACHINE as "JA" or "NEIN". With any other mode value, only the
/// stored flags are rewritten. Callers invoke it before changing _nLeihModus, so the checkbox is
/// saved for the mode being left.
/// </summary>
[XSharp.Internal.ClipperCallingConvention(new string[] { })]
public virtual unsafe XSharp.__Usual SaveBelegOptions(params XSharp.__Usual[] args)
{
    if (_nLeihModus == 1)
    { 
   
        lBelegAusleihe = (bool)_oDetailPane.oDCchkBeleg.Checked;
    }
    else
        if (_nLeihModus == 2)
    { 
   
        lBelegRueckgabe = (bool)_oDetailPane.oDCchkBeleg.Checked;
    }
    else
        if (_nLeihModus == 4)
    { 
   
        lBelegVerlaengerung = (bool)_oDetailPane.oDCchkBeleg.Checked;
    }
    else
        if (_nLeihModus == 3)
    { 
   
        lBelegVormerkung = (bool)_oDetailPane.oDCchkBeleg.Checked;
    }

    c.Functions.psSetRTRegString("BELEG_AUSLEIHE", lBelegAusleihe ? "JA" : "NEIN", (XSharp.__Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
    c.Functions.psSetRTRegString("BELEG_RUECKGABE", lBelegRueckgabe ? "JA" : "NEIN", (XSharp.__Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
    c.Functions.psSetRTRegString("BELEG_VERLAENGERUNG", lBelegVerlaengerung ? "JA" : "NEIN", (XSharp.__Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
    c.Functions.psSetRTRegString("BELEG_VORMERKUNG", lBelegVormerkung ? "JA" : "NEIN", (XSharp.__Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
    return default(XSharp.__Usual);
}

    
/// <summary>
/// Saves the list columns in their displayed order, not their creation order.
/// </summary>
[XSharp.Internal.ClipperCallingConvention(new string[] { })]
public virtual unsafe XSharp.__Usual saveBrowserToRegistry(params XSharp.__Usual[] args)
{
    VO.ListViewColumn oColumn;
    string cWidthList;
    string cNameList;

    int i;
    // Both lists start and end with "|". Two columns of width 80 and 120 give "|80|120|", and the
    // names appear at the same positions.
    cWidthList = "|";
    cNameList = "|";
    
    for (i = 1; (XSharp.__Usual)i <= ((VO.ListView)_oListPane).ColumnCount; i++)
    {
        oColumn = (VO.ListViewColumn)XSharp.__Usual.ToObject(((VO.ListView)_oListPane).GetColumn(((XSharp.IIndexer)((VO.ListView)_oListPane).ColumnOrderArray)[i - 1]));
        cNameList = cNameList+XSharp.RT.Functions.Symbol2String((XSharp.__Symbol)oColumn.NameSym)+"|";
        cWidthList = cWidthList+XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oColumn.Width))+"|";
    }

    c.Functions.psSetRTRegString("BROWSER_WIDTH_LEIHVERKEHR", cWidthList, (XSharp.__Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
    c.Functions.psSetRTRegString("BROWSER_ORDER_LEIHVERKEHR", cNameList, (XSharp.__Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
    return default(XSharp.__Usual);
}

        /// <summary>
        /// Stores the input mode. Mode 1 switches the input field to the user-number picture, label
        /// and icon. Any other value switches it to the medium-number ones. A sound is played in
        /// every case.
        /// </summary>
        public virtual XSharp.__Usual SetEingabeModus(int nModus)
{
    _nEingabeModus = nModus;
    if (nModus == 1)
    { 
   
        _oControlPane.oDCsleBNummer.Picture = brirevex.Functions.GetGlobal(m._bnummerformat);
        ((VO.TextControl)_oControlPane.oDCfixBNummerText).CurrentText = "B.-Nr./Nachname";
        ((VO.Button)_oControlPane.oCCpshBenutzerMedium).Image = new XSharp.__Usual((object)new icoBenutzer24());
    }
    else
    { 
    
        _oControlPane.oDCsleBNummer.Picture = brirevex.Functions.GetGlobal(m._mnummerformat);
        ((VO.TextControl)_oControlPane.oDCfixBNummerText).CurrentText = "M.-Nr./Autor";
        ((VO.Button)_oControlPane.oCCpshBenutzerMedium).Image = new XSharp.__Usual((object)new ICOMEDIUM24());
    }

    
    c.Functions.PlayEreignisSound(6);
    return default(XSharp.__Usual);
}

    
/// <summary>
/// Switches the dialog into lending mode. It loads the codes, shows the lending image, saves the
/// previous mode's receipt setting, restores the lending checkbox, and resets the input field and
/// servers.
/// </summary>
[XSharp.Internal.ClipperCallingConvention(new string[] { })]
public virtual XSharp.__Usual setzeAufAusleihe(params XSharp.__Usual[] args)
{
    c.Functions.ladeMCODEs();
    ((VO.Control)_oDetailPane.oDCccImage).Show();
    _oDetailPane.oDCccImage.FileName = brirevex.Functions.GetGlobal(m._dir_media_prg)+(XSharp.__Usual)"pics\\AUSLEIHE.BMP";
    // Must come before _nLeihModus is set to 1, so the checkbox state is stored for the mode being
    // left.
    SaveBelegOptions();
    _oDetailPane.oDCchkBeleg.Checked = lBelegAusleihe;
    this.Caption = "Ausleihe";
    _oControlPane.EnableAll();
    ((VO.Control)_oControlPane.oCCpshAusleihe).Disable();
    ClearMData();
    clearWarnung();
    _nLeihModus = 1;
    ((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = "";
    ((VO.Control)_oControlPane.oDCsleBNummer).SetFocus();
    SetEingabeModus(1);
    ((VO.TextControl)_oDetailPane.oDCchkBeleg).CurrentText = "Quittung";
    ((VO.Window)_oDetailPane).RePaint();
    resetServers();
    if ((bool)brirevex.Functions.GetGlobal(m._userfid) && brirevex.Functions.GetGlobal(m._lizenzart) == (XSharp.__Usual)"7")
    { 
            // Under the same RFID conditions as in RueckgabeMedium, the reader's nOnStack is set
            // to -1 on each mode switch.
            XSharp.RT.Functions.IVarPut((object)XSharp.__Usual.ToObject(oRFIDInfoPane.oReader), "nOnStack", -1);
    
    }

    return default(XSharp.__Usual);
}

    
/// <summary>
/// Switches the dialog into return mode. The steps mirror setzeAufAusleihe, but the input mode is
/// set to medium numbers.
/// </summary>
[XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public virtual XSharp.__Usual setzeAufRueckgabe(params XSharp.__Usual[] args)
{
    string cImage;
    c.Functions.ladeMCODEs();
    cImage = (string)(brirevex.Functions.GetGlobal(m._dir_media_prg)+(XSharp.__Usual)"pics\\RUECKGABE.BMP");
    ((VO.Control)_oDetailPane.oDCccImage).Show();
    _oDetailPane.oDCccImage.FileName = cImage;
    SaveBelegOptions();
    _oDetailPane.oDCchkBeleg.Checked = lBelegRueckgabe;
    this.Caption = "Rückgabe";
    _oControlPane.EnableAll();
    ((VO.Control)_oControlPane.oCCpshRueckgabe).Disable();
    // The check reads the input mode that was active before SetEingabeModus(2) below. User data is
    // cleared only when the previous input was a user number.
    if (_nEingabeModus == 1)
    { 
   
        ClearBData();
    }

    ClearMData();
    clearWarnung();
    _nLeihModus = 2;
    SetEingabeModus(2);
    ((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = "";
    ((VO.Control)_oControlPane.oDCsleBNummer).SetFocus();
    ((VO.Window)_oDetailPane).RePaint();
    resetServers();
    ((VO.TextControl)_oDetailPane.oDCchkBeleg).CurrentText = "Rückgabequittung";
    if ((bool)brirevex.Functions.GetGlobal(m._userfid) && brirevex.Functions.GetGlobal(m._lizenzart) == (XSharp.__Usual)"7")
    { 
            XSharp.RT.Functions.IVarPut((object)XSharp.__Usual.ToObject(oRFIDInfoPane.oReader), "nOnStack", -1);
    
    }

    return default(XSharp.__Usual);
}
}

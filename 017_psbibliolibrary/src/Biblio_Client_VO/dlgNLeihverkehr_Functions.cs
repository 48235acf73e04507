/*
 * Renews loans for the borrower whose record is current on the borrower server, either handing a
 * single renewal to the list pane or renewing every eligible loan in one pass. In the pass, the
 * loan server is sought by borrower number under the BNUM order and walked row by row. Each
 * eligible medium gets SQL updates to the media, loan, borrower and statistics tables, an optional
 * fee charge and a refreshed list row. The dialog's servers, input and loan modes, and list pane
 * are shared with the rest of the class. SqlText escapes every value that is spliced into those
 * SQL strings.
 */
using System;
using System.Linq;
using XSharp;
using VO;

using Functions = c.Functions;
	partial  class dlgNLeihverkehr
    {

        /// <summary>
        /// With a true first argument every eligible loan is renewed and the method returns true.
        /// Otherwise the card is booked, focus moves to the first list item, and false is returned.
        /// The early exits for an empty number field or a borrower with no loans return true.
        /// </summary>
        public virtual __Usual VerlaengerungBenutzer(params __Usual[] a)
        {
            // A null or empty argument array selects single mode instead of failing on the index.
            bool lAlleVerlaengern = a != null && a.Length >= 1 && (bool)a[0];
            string cBNummer = "" ; 
            string cNummer = "" ; 
            string cOutMessage = "";
            __Date dMahndat = new __Date();
            int n;
            VO.ListViewItem lvImedien;
            double nKonto, nTarif;
            bool lVerlaengert = false;
            string cErrrMessage = "";

            if (!lAlleVerlaengern)
            {
                // Single mode books the scanned card first and stops when the number field is
                // still empty afterwards.
                VerbucheAusweis();
                if (XSharp.RT.Functions.Empty(((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText))
                {
                	return true;
                }
            }
            // The trimmed number is both the seek key and the value that ends the loop once rows
            // of another borrower are reached.
            cBNummer = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)_oBenutzerServer).FIELDGET("bnummer"));

            ((dbAusleih)_oAusleihServer).SetOrder("BNUM");

            ((VO.DataServer)_oAusleihServer).Seek(cBNummer);
            // With no loan rows, a red message is shown for 5, input mode goes back to 1, and the
            // number field is cleared and focused for a new scan.
            if (!(bool)((dbAusleih)_oAusleihServer).Found)
            {
                zeigeRoteMessage("Benutzer hat nichts ausgeliehen!", 5);
                SetEingabeModus(1);
                ((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = "";
                ((VO.Control)_oControlPane.oDCsleBNummer).SetFocus();
                return true;
            }

            if (lAlleVerlaengern)
            {
                // Hier alle Medien vom Benutzer verlaengern wenn es moeglich ist

                while ((XSharp.Core.Functions.AllTrim((string)((VO.DataServer)_oAusleihServer).FIELDGET("bnum")) == cBNummer) && !(bool)((VO.DataServer)_oAusleihServer).EoF)
                   { 
                    // The loop assumes the BNUM order keeps one borrower's rows together. Every
                    // branch must reach a Skip, or the same row would be read forever.
                    cNummer = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)_oAusleihServer).FIELDGET("mnum"));
                    // The current medium and borrower numbers are also put into instance fields,
                    // beside the locals of the same name.
                    cMNummer = cNummer;
                    this.cBNummer = XSharp.Core.Functions.AllTrim(cBNummer);
                    ((dbMedien)_oMedienServer).SetOrder("MNUMMER");
                    // A loan whose medium cannot be found under MNUMMER is passed over without any
                    // change.
                    if (!(bool)((VO.DataServer)_oMedienServer).Seek(cNummer))
                    {
                        ((VO.DataServer)_oAusleihServer).Skip();
                        continue;
                    }
                    // The new due date comes from the dVerlDatum member of the object that
                    // getMCode returns for the medium's code.
                    dMahndat = (__Date)XSharp.RT.Functions.IVarGet(__Usual.ToObject(Functions.getMCode((int)((VO.DataServer)_oMedienServer).FIELDGET("mcode"))), "dVerlDatum");
                    // A row is passed over when its astatus is even, when it was lent today, or
                    // when its return date already equals the new date. Odd statuses such as 1 and
                    // 3 go on, matching the astatus filter in the SQL updates below.
                    if (((int)((VO.DataServer)_oAusleihServer).FIELDGET("astatus")) % 2 == 0 || (__Date)((VO.DataServer)_oAusleihServer).FIELDGET("adatum") == XSharp.RT.Functions.Today() || (__Date)((VO.DataServer)_oAusleihServer).FIELDGET("rdatum") == dMahndat)
                    {
                    	((VO.DataServer)_oAusleihServer).Skip();
                        continue; // nur nicht verlaengerte Medien zurueckgeben
                    }
                    // A pending reservation blocks renewal, and the user may return the medium
                    // instead.
                    if (!XSharp.RT.Functions.Empty((string)_oAusleihServer.getAeltestenVormerker(cNummer, false)))
                    {
                        Functions.PlayEreignisSound(5);
                        if ((bool)Functions.FabMessageYesNo("Verlängerung von \r\n" + XSharp.Core.Functions.AllTrim((string)((VO.DataServer)_oMedienServer).FIELDGET("titel")) + "\r\n" + XSharp.Core.Functions.AllTrim((string)((VO.DataServer)_oMedienServer).FIELDGET("utitel")) + "\r\n" + XSharp.Core.Functions.AllTrim((string)((VO.DataServer)_oMedienServer).FIELDGET("autor")) + "\r\n\r\nnicht möglich, da der Titel vorgemerkt ist!\r\n\r\nRückgabe?", "Rückgabe?", 2))
                        {
                            // The return goes through the dialog's normal OK-button handling. The
                            // medium number is placed in the number field while the modes are
                            // switched, and the modes are set to 4 and 1 afterwards.
                            _nLeihModus = 2;
                            _nEingabeModus = 2; // sonst wird beim Rueckgabescan wieder gefragt ob neu eintragen....
                            ((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = cNummer;
                            _oControlPane.pshBok();
                            _nLeihModus = 4;
                            _nEingabeModus = 1; // sonst wird beim Rueckgabescan wieder genullt
                            // After the return, the medium's lstat is set to 2.
                            Functions.adoExec("UPDATE medien set lstat=2 where mnummer='" + SqlText(cNummer) + "'");
                        }
                    }
                
                    else if(!(bool)((dbMedien)_oMedienServer).istVerlaengerbar())
                        {
                        	// A medium that may not be renewed only gets an error box and no
                        	// database change.
                        	Functions.FehlerBox(XSharp.Core.Functions.AllTrim((string)((VO.DataServer)_oMedienServer).FIELDGET("titel"))+"\r\n\r\nnicht verlängerbar!");
                        }
                    else if (!XSharp.RT.Functions.Empty(cErrrMessage=(string)((dbMedien)_oMedienServer).maximaleVerlaengerungErreicht()))
                    {
                        // A non-empty text from maximaleVerlaengerungErreicht means the renewal
                        // limit is reached, and that text is shown to the user.
                        Functions.FehlerBox(XSharp.Core.Functions.AllTrim((string)((VO.DataServer)_oMedienServer).FIELDGET("titel"))+": \r\n\r\n" + cErrrMessage );
                        // kein weiteres
                    }
                    else 
                    { 
                       // Late fees are computed first, before any counter or date is changed.
                       berechneVerzugsgebuehren();
                        Functions.adoExec("UPDATE medien set lfreq=lfreq+1, lfreq2=lfreq2+1, ldatum=convert(date, GETDATE()) " +
                                 " where mnummer='" + SqlText(cNummer) + "'");
                   // The next update writes the new return date and the four planned reminder
                   // dates. They are text from DToC that SQL Server parses with style 104
                   // (dd.mm.yyyy), so DToC must produce that layout.
                   Functions.adoExec("UPDATE ausleih set ANZ_VERL=ANZ_VERL+1 WHERE mnum='" + SqlText(cNummer) + "' AND bnum='" + SqlText(cBNummer) + "' AND (astatus=1 or astatus=3)");
                        // GEPL_  vor dem Gebhren addieren, da die Tage ab nach dem Ausleihen anfangen 
                        // eigentlich myGlobal.dmahndat1, aber es kann sein dass heute kein Oeffnungstag ist, deshalb berechnen
                        oAusleihtage.BerechneMahndaten(dMahndat);
                        //  rdatum vorher noch wieder auf ein date zurueckrechnen, ist noch char
                        Functions.adoExec("UPDATE ausleih set rdatum=convert(date, '" + XSharp.RT.Functions.DToC(dMahndat) 
                                          + "', 104),"
                                          + " GEPL_MAHNDAT1=convert(date, '" + XSharp.RT.Functions.DToC(oAusleihtage.dMahndat1)
                                          + "',104), GEPL_MAHNDAT2=convert(date, '" + XSharp.RT.Functions.DToC(oAusleihtage.dMahndat2)
                                          + "',104), "
                                          + " GEPL_MAHNDAT3=convert(date, '" + XSharp.RT.Functions.DToC(oAusleihtage.dMahndat3)
                                          + "',104)," 
                                           +" GEPL_SPERRDAT=convert(date, '"+XSharp.RT.Functions.DToC(oAusleihtage.dMahndat4)
                                          + "',104)"
                                          + " where mnum='" + SqlText(cNummer) + "' and bnum='" + SqlText(cBNummer)+ "' and (astatus=1 or astatus=3)");
                        // The borrower's loan counters grow by one for each renewal, just like the
                        // medium's counters.
                        Functions.adoExec("UPDATE benutzer set aus_freq=aus_freq+1, aus_freq2=aus_freq2+1" +
                                 " where bnummer='" + SqlText(cBNummer) + "'");
                        // If there is no statistics row for today, this update changes nothing.
                        Functions.adoExec("UPDATE statist set maus=maus+1 where atag=convert(date, GETDATE())");

                        
                        // A fee is charged only to borrowers who pay loan fees and only for a
                        // positive tariff. For example, a balance of 5.00 with a tariff of 1.50
                        // writes 3.50 and records the fee with the current loan mode.
                        int nMcode = (int)((VO.DataServer)_oMedienServer).FIELDGET("mcode");
                        nKonto = (double)getKontostand(cBNummer);
                        nTarif = (double)XSharp.RT.Functions.IVarGet(__Usual.ToObject(Functions.getMCode(nMcode)), "nTarif");
                        if ((bool)_oBenutzerServer.zahltLeihgeb() && nTarif > 0)
                        {
                            nKonto = nKonto - nTarif;
                            Functions.adoExec("UPDATE benutzer set konto=" + (string)Functions.toSQLDecimalString(nKonto) + " where bnummer='" + SqlText(cBNummer) + "'");

                            oGebuehrenServer.AddGebuehrRecord(cBNummer, cNummer, _nLeihModus, nTarif, nKonto);
                            ((panLeihverkehrTop)_oDetailPane).setNeuerKontoStand(nKonto);

                        }
                        ////// Anzeige auf ver aendern
                        for (n = 1; n <= (int)((VO.ListView)_oListPane).ItemCount; n++)
                        {
                            // The loop counter is 1-based, while GetNextItem takes a 0-based
                            // index, hence n - 1.
                            lvImedien = (VO.ListViewItem)__Usual.ToObject(((VO.ListView)_oListPane).GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, n - 1));
                            if ((bool)lvImedien.Selected)
                            {
                                lvImedien.Selected = false;
                                _oListPane.SetItemAttributes(lvImedien);
                            }
                            if (cNummer == XSharp.Core.Functions.AllTrim((string)lvImedien.GetText(new __Symbol("LVCMNUMMER"))))
                            {
                                // A row that showed state image 3 lowers the expired-media count
                                // by one before it is marked with image 4.
                                if ((int)lvImedien.StateImageIndex == 3)
                                {
                                    ((panLeihverkehrTop)_oDetailPane).setAbgelaufeneMedien(-1);
                                }
                                lvImedien.StateImageIndex = 4; // IMG_VERLAENGERT;
                                // The row's due-date column takes the same date that was written
                                // to rdatum.
                                lvImedien.SetText(XSharp.RT.Functions.DToC(dMahndat), new __Symbol("LVCFRIST"));
                                lvImedien.Selected = true;
                                _oListPane.SetItemAttributes(lvImedien);
                            }
                        }
                        // One successful renewal is enough for the success sound at the end.
                        lVerlaengert = true;

                    } /// endif  schon aelter als max verlaengerung
                    ((VO.DataServer)_oAusleihServer).Skip();
                }

                // alle Selektierungen aufheben
                for (n = 1; n <= (int)((VO.ListView)_oListPane).ItemCount; n++)
                {
                    // This clears the selection marks the pass left on renewed rows.
                    lvImedien = (VO.ListViewItem)__Usual.ToObject(((VO.ListView)_oListPane).GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, n - 1));
                    if ((bool)lvImedien.Selected)
                    {
                        lvImedien.Selected = false;
                        _oListPane.SetItemAttributes(lvImedien);
                    }
                }
            }

            else ////// nur ein Medium verlaengern
                {
                ((VO.Control)_oControlPane.oDCsleBNummer).Background = brirevex.Functions.GetGlobal(new __Symbol("BRUSHNOTFOCUS"));
                ((VO.ListView)_oListPane).SelectItem(1);
                ((VO.Control)_oListPane).SetFocus();

            } // ende else einzelnes Medium

            // In all-mode, sound 1 signals at least one renewal, and a red message reports that
            // nothing was renewed.
            if (lAlleVerlaengern && lVerlaengert)
            {
            	Functions.PlayEreignisSound(1);
            }
            else
                if (lAlleVerlaengern && !lVerlaengert)
                {
                    zeigeRoteMessage("Nichts zu verlängern!", 5);
                }

           ((VO.DataServer)_oAusleihServer).Commit();
            ((VO.DataServer)_oMedienServer).Commit();
            ((VO.DataServer)oGebuehrenServer).Commit();
            if (!XSharp.RT.Functions.Empty(cOutMessage))
            {
                dlgNLeihverkehrMessage_vo oMessage = new dlgNLeihverkehrMessage_vo(this);
                XSharp.RT.Functions.IVarPut(__Usual.ToObject(oMessage.oDCmleText), "CurrentText", cOutMessage);
                ((VO.Window)oMessage).Show(3);
            }
            // Single mode returns false, so that path can be told apart from all-mode.
            if (!lAlleVerlaengern)
                return false;
            return true;

        }

        /// <summary>
        /// Doubles each apostrophe so the text can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. A null input is returned unchanged as null.
        /// </summary>
        private static string SqlText(string cText)
        {
            return cText == null ? cText : cText.Replace("'", "''");
        }

    }

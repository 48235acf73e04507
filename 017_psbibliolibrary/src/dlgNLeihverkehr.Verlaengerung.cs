/*
 * Renews the loan of one library item, either interactively from the dialog's entry field or
 * silently in a batch, where each message goes to the report and to an output text control.
 * VerlaengerungMedium finds the item, takes its current borrower and runs a fixed series of
 * checks: renewable, maximum renewals, borrower blocked, already renewed today, reserved. It then
 * writes the new due and dunning dates, counters, statistics and any fee through SQL and updates
 * the list view. VerlaengerungOK is the OK handler that either renews all items of a borrower or a
 * single item, and the dialog fields cMNummer, cBNummer and _nLeihModus carry state between these
 * steps.
 */
using System;
using XSharp;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static brirevex.Functions;
using static c.Functions;

public partial class dlgNLeihverkehr : SplitWindow
{
	/// <summary>
	/// Takes up to four arguments: item code, target date, silent flag and output control. It
	/// returns NIL when the window is closed, false on any rejected or failed renewal and true on
	/// success; silent callers must pass the output control, because every silent branch appends to
	/// it.
	/// </summary>
	public virtual __Usual VerlaengerungMedium(params __Usual[] args)
	{
		int nArgs = args == null ? 0 : args.Length;
		__Usual cMedium = nArgs >= 1 ? args[0] : __Usual._NIL;
		__Usual dBis = nArgs >= 2 ? args[1] : __Usual._NIL;
		__Usual lSilent = nArgs >= 3 ? args[2] : __Usual._NIL;
		// Declared dynamic so the silent branches can append to CurrentText without a static
		// control type.
		dynamic mleOutput = nArgs >= 4 ? __Usual.ToObject(args[3]) : null;

		string cMNummer = "";
		string cBNummer = "";
		string cEingabe = "";
		string cBNummer_vormerker = "";
		string cStr = "";
		bool lAlterRueckgeber = false;

		logWrite("Funktion: VerlaengerungMedium");

		Default(ref cMedium, "");

		Default(ref lSilent, false);

		// With no item argument the entry field is read instead; an empty field means the user is
		// done, so the receipt is printed if its checkbox is ticked and the window closes.
		if (Empty(cMedium))
		{
			cEingabe = Upper(AllTrim((string)_oControlPane.oDCsleBNummer.CurrentText));
			if (Empty(cEingabe))
			{
				if ((bool)_oDetailPane.oDCchkBeleg.Checked)
				{
					DruckeQuittung();
				}
				this.EndWindow();
				return __Usual._NIL;
			}
			// sleBNummer enthaelt CurRent-Wert
		}
		else
		{
			// sleBNummer enthaelt gescannten BCode (einer dr Felder mcode, mnummer, mvproc)!
			cEingabe = (string)cMedium;
		}

		// Medium in lokaler DB suchen:
		if (!(bool)SucheMNummer(AllTrim(cEingabe)))
		{
			// Later steps read MNUMMER and MCODE from the media server's current record, so they
			// depend on this lookup having succeeded.
			_oControlPane.oDCsleBNummer.CurrentText = "";
			_oControlPane.oDCsleBNummer.SetFocus();

			if ((bool)lSilent)
			{
				cStr = "Medium " + cEingabe + " nicht gefunden in der lokalen Datenbank von ps-biblio.";
				biblinoReportWrite(cStr);
				mleOutput.CurrentText += "\r\n" + cStr;
			}
			return false;
		}

		// ggfls. Medium auch grafisch anzeigen:
		if (!(bool)lSilent)
		{
			this.ShowMData();
		}

		cMNummer = AllTrim((string)_oMedienServer.FIELDGET(new __Symbol("MNUMMER")));
		// Stored on the dialog as well, so other methods of the dialog see the item being
		// processed.
		this.cMNummer = cMNummer;
		logWrite("self:cMNummer: " + cMNummer);

		cBNummer = AllTrim((string)_oAusleihServer.getAktuellerAusleiher(cMNummer));
		this.cBNummer = cBNummer;
		logWrite("self:cBNummer (aktueller Ausleiher): " + cBNummer);

		if ((bool)lSilent)
		{
			cStr = "Verlängere " + cMNummer + " von Benutzer " + cBNummer + ".";
			biblinoReportWrite(cStr);
			mleOutput.CurrentText += "\r\n" + cStr;
		}

		// An empty borrower number means the item is not on loan, so there is nothing to renew.
		if (Empty(cBNummer))
		{
			cStr = "Medium ist nicht ausgeliehen!";
			if ((bool)lSilent)
			{
				cStr = "--> " + cStr + ": " + cMNummer;
				biblinoReportWrite(cStr);
				mleOutput.CurrentText += "\r\n" + cStr;
			}
			else
			{
				this.zeigeRoteMessage("Medium ist nicht ausgeliehen!", 5);

				_oControlPane.oDCsleBNummer.CurrentText = "";
				_oControlPane.oDCsleBNummer.SetFocus();
			}
			return false;
		}
		else
		{
			// If the borrower is the one already loaded in the dialog, their data is already
			// shown, and the user lookup, display and new-reader statistics below are skipped.
			if (_cAktuellerAusleiherNummer == cBNummer)
			{
				lAlterRueckgeber = true;
				logWrite("lAlterRueckgeber:=true");
			}
			else
			{
				cLetzterRueckgeber = cBNummer;
				logWrite("cLetzerRueckgeber:=cBNummer ('" + cBNummer + "')");
			}
		}

		// Single quotes are doubled so the numbers can sit inside SQL string literals, for example
		// AB'1 becomes AB''1.
		string cMNummerSql = (cMNummer ?? "").Replace("'", "''");
		string cBNummerSql = (cBNummer ?? "").Replace("'", "''");

		// weitere Infos (aktueller Ausleiher) aus der Benutzerdatenbank sammeln, sofern dieser nicht bereits in bData ist:
		if (!lAlterRueckgeber)
		{
			_oBenutzerServer.SetOrder("BNUMMER");
			// Uses the BNUMMER order with an uppercased key; this failure shows an error box even
			// in silent mode.
			if (!(bool)_oBenutzerServer.Seek(Upper(cBNummer)))
			{
				FehlerBox("Medium ist ausgeliehen an " + cBNummer + "; wurde aber in der Benutzerdatenbank nicht gefunden!");
				_oControlPane.oDCsleBNummer.CurrentText = "";
				_oControlPane.oDCsleBNummer.SetFocus();
				logWrite("Medium ist ausgeliehen an BEnutzer, der wurde aber nicht in der Benutzerdb gefunden!");
				return false;
			}

			if (!(bool)lSilent)
			{
				// ggfls. Benutzer auch grafisch anzeigen:
				this.ShowBData();
			}
		}

		// Each check below follows the same pattern on failure: interactively a red message and a
		// cleared, focused entry field, silently a line prefixed with "--> ", and in both cases a
		// return of false.
		if (!(bool)_oMedienServer.istVerlaengerbar())
		{
			if (!(bool)lSilent)
			{
				this.zeigeRoteMessage("Medium ist nicht verlängerbar!", 5);

				_oControlPane.oDCsleBNummer.CurrentText = "";
				_oControlPane.oDCsleBNummer.SetFocus();
			}
			else
			{
				cStr = "--> " + "Medium ist nicht verlängerbar!";
				biblinoReportWrite(cStr);
				mleOutput.CurrentText += "\r\n" + cStr;
			}

			logWrite("Nicht verlängerbar (qua Setup)");

			return false;
		}

		// ***** Pruefungen: ****
		// zulaessig wenn bereits ueberfaellig; nur Hin- oder Ruecknahmedatum muss heute sein.
		cStr = (string)_oMedienServer.maximaleVerlaengerungErreicht();
		// The method returns the text to show; an empty string means the limit has not been
		// reached.
		if (!Empty(cStr))
		{
			if (!(bool)lSilent)
			{
				this.zeigeRoteMessage(cStr, 5);
				_oControlPane.oDCsleBNummer.CurrentText = "";
				_oControlPane.oDCsleBNummer.SetFocus();
			}
			else
			{
				cStr = "--> " + cStr;
				biblinoReportWrite(cStr);
				mleOutput.CurrentText += "\r\n" + cStr;
			}

			return false;
		}

		// zulaessig wenn Benutzer nicht gesperrt, ausser wenn bereits ueberfaellig
		if ((bool)this.BenutzerGesperrt())
		{
			if (!(bool)lSilent)
			{
				this.zeigeRoteMessage("Benutzer ist gesperrt!", 5);
				_oControlPane.oDCsleBNummer.CurrentText = "";
				_oControlPane.oDCsleBNummer.SetFocus();
			}
			else
			{
				cStr = "--> " + "Benutzer ist gesperrt!";
				biblinoReportWrite(cStr);
				mleOutput.CurrentText += "\r\n" + cStr;
			}
			return false;
		}

		// zulaessig wenn Benutzer noch NICHT heute AUSGELIEHEN oder verlaengert hat
		if (IsNil(dBis)) // => dass dies nur BEI Wechsel von ausgeh.A. in eingeh.A. HER erfolgt, ist geschickt.
		{
			if ((bool)_oAusleihServer.heuteSchonVerlaengert(cMNummer, cBNummer))
			{
				if (!(bool)lSilent)
				{
					this.zeigeRoteMessage("Medium ist heute ausgeliehen bzw. heute bereits verlängert worden!", 5);
					_oControlPane.oDCsleBNummer.CurrentText = "";
					_oControlPane.oDCsleBNummer.SetFocus();
				}
				else
				{
					cStr = "--> " + "Medium ist heute ausgeliehen bzw. heute bereits verlängert worden!";
					biblinoReportWrite(cStr);
					mleOutput.CurrentText += "\r\n" + cStr;
				}

				return false;
			}
		}

		// zulaessig wenn Medium NICHT vorgemerkt ist
		cBNummer_vormerker = (string)_oAusleihServer.getAeltestenVormerker(cMNummer, false);
		logWrite("Aeltester Vormerker: " + cBNummer_vormerker);
		// A reservation blocks renewal. Silently it is only reported; interactively the user may
		// choose to return the item instead, and the method still returns false because nothing
		// was renewed.
		if (!Empty(cBNummer_vormerker))
		{
			cStr = "Vormerkung! Medium nicht verlängert und nicht zurückgegeben!";
			if ((bool)lSilent)
			{
				string cReport = "--> " + cStr;
				biblinoReportWrite(cReport);
				mleOutput.CurrentText += "\r\n" + cReport;
				return false;
			}
			PlayEreignisSound(5);
			logWrite("Medium vorgemerkt, daher Medium nicht verlängerbar");
			if (!FabMessageYesNo("Verlängerung nicht möglich!" + "\r\n" + "Medium vorgemerkt für " + cBNummer_vormerker + "!" + "\r\n" + "Rückgabe?", "Verlängerung nicht möglich!", 1))
			{
				this.zeigeRoteMessage(cStr, 5);
				_oControlPane.oDCsleBNummer.CurrentText = "";
				_oControlPane.oDCsleBNummer.SetFocus();
				logWrite("Keine Rückgabe erfolgt");
				return false;
			}
			logWrite("Keine Rückgabe erfolgt");

			// Rueckgabe eines Mediums wird ausgeloest, wenn das Medium vorgemerkt ist. Beim Druck der Quittung muss
			// im Quittungstext der korrekte Ausleiher angegeben werden!!!
			_oControlPane.oDCsleBNummer.CurrentText = cMNummer;
			// The return runs through the control pane's OK handler, which acts on the item number
			// in the entry field and on _nLeihModus, so the mode is set to 2 just for that call
			// and then set to 4.
			_nLeihModus = 2; // => "Rueckname"
			_oControlPane.pshBok();
			_nLeihModus = 4; // => zurueckstellen
			logWrite("wieder zurück in Vormerkungsfunktion.");

			// After the return, the item's lstat is set to 2.
			adoExec("UPDATE medien set lstat=2 where mnummer='" + cMNummerSql + "'");
			logWrite("LSTAT auf 2 gesetzt in " + cMNummer);

			_oControlPane.oDCsleBNummer.CurrentText = "";
			_oControlPane.oDCsleBNummer.SetFocus();
			return false;
		}

		// Fees are worked out while the loan still carries its old due date, before the updates
		// below change it.
		this.berechneVerzugsgebuehren(lSilent);

		if (IsNil(dBis))
		{
			// Without an explicit date, the renewal date comes from the dVerlDatum of the item's
			// media code.
			dBis = IVarGet(__Usual.ToObject(getMCode((int)_oMedienServer.FIELDGET(new __Symbol("MCODE")))), "dVerlDatum");
		}

		// Fills dMahndat1 to dMahndat4 of oAusleihtage from the new due date; the UPDATE below
		// writes them out.
		this.oAusleihtage.BerechneMahndaten(dBis); // klappt auch, im Fall von "nicht ausleihbaren" online-Angeboten.

		// Dates are passed as DToC text and parsed with SQL Server style 104 (dd.mm.yyyy), so DToC
		// must produce that format. Only loans with astatus 1 or 3 are changed.
		adoExec("UPDATE ausleih set rdatum=convert(date, '" + DToC((__Date)dBis) + "', 104), GEPL_MAHNDAT1=convert(date, '" + DToC(this.oAusleihtage.dMahndat1) + "',104), GEPL_MAHNDAT2=convert(date, '" + DToC(this.oAusleihtage.dMahndat2) + "',104),  GEPL_MAHNDAT3=convert(date, '" + DToC(this.oAusleihtage.dMahndat3) + "',104), GEPL_SPERRDAT=convert(date, '" + DToC(this.oAusleihtage.dMahndat4) + "',104)    where mnum='" + cMNummerSql + "' and bnum='" + cBNummerSql + "' and (astatus=1 or astatus=3)");

		// Counts renewals on the loan row, under the same filter as the date update.
		adoExec("UPDATE ausleih set ANZ_VERL=ANZ_VERL+1 WHERE mnum='" + cMNummerSql + "' AND bnum='" + cBNummerSql + "' AND (astatus=1 or astatus=3)");

		adoExec("UPDATE medien set lfreq=lfreq+1, lfreq2=lfreq2+1, ldatum=convert(date, GETDATE()) where mnummer='" + cMNummerSql + "'");

		adoExec("UPDATE benutzer set aus_freq=aus_freq+1, aus_freq2=aus_freq2+1  where bnummer='" + cBNummerSql + "'");

		// Reader statistics and the last-borrower globals are updated only when the borrower was
		// not already loaded in the dialog.
		if (!lAlterRueckgeber)
		{
			// Statistik in Statist-Tabelle (Eintrag Neu): 2 Leseraus/Neuleser:
			adoExec("UPDATE statist set baus=baus+1 where atag=convert(date, GETDATE())");
			AddGlobal(new __Symbol("LASTBNUMMER"), cBNummer);
			AddGlobal(new __Symbol("LASTBRECID"), _oBenutzerServer.FIELDGET(new __Symbol("RECID")));
		}

		// AUCH bei Rückname eine Verlängerung (des Rückname-Buches nach Innen) als Ausleihe!
		adoExec("UPDATE statist set maus=maus+1 where atag=convert(date, GETDATE())");

		// Pruefen, ob das Medium kostenpflichtig ist (Kontostand!)
		__Float nTarif = (__Float)IVarGet(__Usual.ToObject(getMCode((int)_oMedienServer.FIELDGET(new __Symbol("MCODE")))), "nTarif");
		// A fee is charged only if the borrower pays loan fees and the media code's tariff is
		// positive. For example, a balance of 10.00 and a tariff of 1.50 leave 8.50, which is
		// written to the account and to a fee record tagged with the current _nLeihModus.
		if ((bool)_oBenutzerServer.zahltLeihgeb() && nTarif > 0)
		{
			__Float nOldkonto = (__Float)this.getKontostand(cBNummer);
			// ggfls. Konto des Benutzers aktualisieren = belasten:
			__Float nNeuKontoStand = nOldkonto - nTarif;
			adoExec("UPDATE benutzer set konto=" + toSQLDecimalString(nNeuKontoStand) + " where bnummer='" + cBNummerSql + "'");

			oGebuehrenServer.AddGebuehrRecord(cBNummer, cMNummer, _nLeihModus, nTarif, nNeuKontoStand);

			if ((bool)lSilent)
			{
				cStr = "Neuer Kontostand: " + AllTrim(Str(nNeuKontoStand));
				biblinoReportWrite("--> " + cStr);
				mleOutput.CurrentText += "\r\n" + "--> " + cStr;
			}
			else
			{
				this._oDetailPane.setNeuerKontoStand(nNeuKontoStand);
			}

			oGebuehrenServer.Commit();
		}

		if (!(bool)lSilent)
		{
			// Anzeige in der Liste anpassen
			for (int nX = 1; nX <= (int)_oListPane.ItemCount; nX++)
			{
				ListViewItem oLviItem = (ListViewItem)__Usual.ToObject(_oListPane.GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, nX - 1));

				if ((bool)oLviItem.Selected)
				{
					oLviItem.Selected = false;
					_oListPane.SetItemAttributes(oLviItem);
				}

				if (cMNummer == AllTrim((string)oLviItem.GetText(new __Symbol("LVCMNUMMER"))))
				{
					// State image 3 marks an overdue item, so the count of expired items drops by
					// one before the row switches to state 4 and shows the new due date.
					if ((int)oLviItem.StateImageIndex == 3)
					{
						_oDetailPane.setAbgelaufeneMedien(-1);
					}
					oLviItem.StateImageIndex = 4;

					oLviItem.SetText(DToC((__Date)dBis), new __Symbol("LVCFRIST"));

					oLviItem.Selected = true;
					_oListPane.SetItemAttributes(oLviItem);
				}
			}
		}
		_oMedienServer.Commit();

		if ((bool)lSilent)
		{
			cStr = "--> Erfolgreich verlängert.";
			biblinoReportWrite(cStr);
			mleOutput.CurrentText += "\r\n" + cStr;
		}
		else
		{
			PlayEreignisSound(1);
			_oControlPane.oDCsleBNummer.CurrentText = "";
			_oControlPane.oDCsleBNummer.SetFocus();
		}

		return true;
	}

	/// <summary>
	/// OK handler. In input mode 1 it renews every item of the borrower, and that call's result
	/// decides whether the entry field is cleared; in any other mode it renews one item, lSilent
	/// stays true and the field is always cleared.
	/// </summary>
	public virtual __Usual VerlaengerungOK(params __Usual[] args)
	{
		bool lSilent = true;

		if (_nEingabeModus == 1)
		{
			_oDetailPane.oDCfixMessage.CurrentText = "F9=Alles verlängern";

			lSilent = (bool)this.VerlaengerungBenutzer(false); // == Alle Bücher eines Benutzers verlängert
		}
		else
		{
			this.VerlaengerungMedium();
		}

		if (lSilent)
		{
			_oControlPane.oDCsleBNummer.CurrentText = "";
			_oControlPane.oDCsleBNummer.SetFocus();
		}

		return __Usual._NIL;
	}
}

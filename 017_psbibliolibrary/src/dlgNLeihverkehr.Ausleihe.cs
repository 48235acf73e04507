/*
 * Books one medium for a borrower, either as a loan in mode 1 or as a reservation in mode 3, taken
 * from _nLeihModus. AusleiheMedium locates the medium and runs the checks of that mode. It updates
 * the medien and benutzer rows through adoExec, charges fees, inserts one Ausleih row, counts the
 * booking in statist and refreshes the panes. A silent call skips the confirmations that test
 * lSilent, and its messages go to the report writer and to the CurrentText of the control passed
 * as mleOutput instead of red messages. The finally block writes the final values of the first
 * three arguments back into the caller's array.
 */
using System;
using AppFunctions = c.Functions;

public partial class dlgNLeihverkehr
{
	/// <summary>
	/// The medium number defaults to the input field and the borrower number to the current record
	/// of _oBenutzerServer. The silent flag defaults to false, and the output control is used only
	/// when silent. Returns nGesamt, which is 1 after a booking. Returns false when a check
	/// refuses, and NIL when an empty interactive entry closes the borrower.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "cMNummer", "cBNummer", "lSilent", "mleOutput" })]
	public virtual XSharp.__Usual AusleiheMedium(params XSharp.__Usual[] aArgs)
	{
		// Missing trailing arguments become NIL. nArgs also limits the write-back in the finally
		// block.
		int nArgs = aArgs == null ? 0 : aArgs.Length;
		XSharp.__Usual cMNummer = nArgs < 1 ? XSharp.__Usual._NIL : aArgs[0];
		XSharp.__Usual uBNummer = nArgs < 2 ? XSharp.__Usual._NIL : aArgs[1];
		XSharp.__Usual lSilent = nArgs < 3 ? XSharp.__Usual._NIL : aArgs[2];
		XSharp.__Usual mleOutput = nArgs < 4 ? XSharp.__Usual._NIL : aArgs[3];

		XSharp.__Date dRueckDatum = XSharp.__Date.NullDate();
		XSharp.__Date dVormerkDatum = XSharp.__Date.NullDate();
		XSharp.__Date dSchonAusgeliehen = XSharp.__Date.NullDate();
		int nGesamt = 0;
		int nRefCode = 0;
		int nLstat;
		int nMCode;
		int nAnzahl;
		int nTrpNr;
		int nRetVal = 0;
		XSharp.__Float nKonto;
		XSharp.__Float nGeb = (XSharp.__Float)0;
		string cVormerker = "";
		string cLeiheBis = "";
		string cQuery = "";
		string cFehler = "";
		string cVormerkDatum = "";
		string cInsert = "";
		string cFeedbackMsg = "";
		bool lUseVormerkDatum = false;
		bool lDirekt = false;
		psAdoRecordSet oCheck;
		psAdoRecordSet oRueckgabe;
		dlgVormerkung_vo oVormerkDialog;

		// Empties and refocuses the number field for the next scan. Most interactive exits call
		// it.
		void ClearBNummerInput()
		{
			((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText = "";
			((VO.Control)_oControlPane.oDCsleBNummer).SetFocus();
		}

		// Writes to the report and appends a CRLF plus the text to mleOutput through late binding.
		// Whenever silent output occurs, mleOutput must be an object with a CurrentText property.
		void AppendToOutput(string cText)
		{
			AppFunctions.biblinoReportWrite(cText);
			object oTarget = XSharp.__Usual.ToObject(mleOutput);
			XSharp.RT.Functions.IVarPut(oTarget, "CurrentText", XSharp.RT.Functions.IVarGet(oTarget, "CurrentText") + (XSharp.__Usual)string.Concat("\r\n", cText));
		}

		// Silent calls collect the text. Interactive calls show it in red with code 5 and clear
		// the input.
		void MeldeFehler(string cText)
		{
			if ((bool)lSilent)
			{
				AppendToOutput(cText);
			}
			else
			{
				zeigeRoteMessage(cText, 5);
				ClearBNummerInput();
			}
		}

		// Reads a named property, such as nMaxAnzahl or nTarif, from the object getMCode returns
		// for a medium code.
		XSharp.__Usual MCodeWert(int nCode, string cName)
		{
			return XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(AppFunctions.getMCode(nCode)), cName);
		}

		// Doubles single quotes for SQL string literals and treats null as empty, so O'Neil
		// becomes O''Neil.
		string Sql(string cWert)
		{
			return (cWert ?? "").Replace("'", "''");
		}

		try
		{
			// Default replaces only NIL, so an explicit true or false passed by the caller is
			// kept.
			XSharp.RT.Functions.Default(ref lSilent, false);
			XSharp.RT.Functions.Default(ref cMNummer, XSharp.__Usual._NIL);
			XSharp.RT.Functions.Default(ref uBNummer, XSharp.__Usual._NIL);

			if (XSharp.RT.Functions.IsNil(cMNummer))
			{
				cMNummer = XSharp.Core.Functions.AllTrim((string)((VO.TextControl)_oControlPane.oDCsleBNummer).CurrentText);
			}

			if (!(bool)lSilent)
			{
				clearWarnung();
				AppFunctions.logWrite((XSharp.__Usual)"cMNummer: " + cMNummer);
				// An empty interactive entry ends the current borrower. The receipt is printed if
				// its box is checked. AusleiheGebuehren is sent to the owner when the balance is
				// below zero and NKONTOAUTOMATIK equals 3. Then both data areas are cleared and
				// input mode 1 is restored.
				if (XSharp.RT.Functions.Empty(cMNummer))
				{
					AppFunctions.logWrite("Nummer tatsächlich leer.");
					if ((bool)_oDetailPane.oDCchkBeleg.Checked)
					{
						AppFunctions.logWrite("Hier wird die DruckeQuittung-Funktion aufgerufen");
						DruckeQuittung();
					}
					if ((XSharp.__Float)getKontostand(this.cBNummer) < (XSharp.__Float)0 && brirevex.Functions.GetGlobal(new XSharp.__Symbol("NKONTOAUTOMATIK")) == (XSharp.__Usual)3)
					{
						XSharp.RT.Functions.Send(this.Owner, "AusleiheGebuehren");
					}
					ClearBData();
					ClearMData();
					SetEingabeModus(1);
					ClearBNummerInput();
					return XSharp.__Usual._NIL;
				}
			}

			// SucheMNummer positions _oMedienServer. On failure, silent callers record the number
			// that was not found.
			if (!(bool)SucheMNummer(cMNummer))
			{
				if ((bool)lSilent)
				{
					cFehler = (string)((XSharp.__Usual)"Automatische Vormerkung: Mediennummer nicht gefunden: " + cMNummer);
					AppendToOutput(cFehler);
				}
				else
				{
					ClearBNummerInput();
				}
				return false;
			}

			if (!(bool)lSilent)
			{
				ShowMData();
			}

			// This check applies in both modes, before any mode-specific test.
			if (!(bool)_oMedienServer.istAusleihbar())
			{
				cFehler = "Präsenzbestand: Medium nicht ausleih- oder vormerkbar!";
				MeldeFehler(cFehler);
				return false;
			}

			nMCode = (int)((VO.DataServer)_oMedienServer).FIELDGET(new XSharp.__Symbol("MCODE"));

			if (_nLeihModus == 1)
			{
				// Maximale Ausleihzahl überschritten?
				nAnzahl = (int)CountCode(nMCode);
				// CountCode gives the borrower's current count for this medium code. At or above
				// nMaxAnzahl, as with 3 items and a maximum of 3, the librarian must confirm.
				// lSilent is not consulted in this step or in the age check.
				if ((XSharp.__Usual)nAnzahl >= MCodeWert(nMCode, "nMaxAnzahl"))
				{
					AppFunctions.PlayEreignisSound(5);
					if (!AppFunctions.FabMessageYesNo(
						"Es dürfen nur " + XSharp.Core.Functions.Trim(XSharp.RT.Functions.Str(MCodeWert(nMCode, "nMaxAnzahl"))) + " Stück vom Typ '" +
						XSharp.Core.Functions.Trim((string)MCodeWert(nMCode, "cMText")) +
						"' ausgeliehen werden.\r\nDer Benutzer hat bereits " + XSharp.Core.Functions.LTrim(XSharp.RT.Functions.Str(nAnzahl)) + " Stück ausgeliehen.\r\nTrotzdem ausleihen?",
						"Leihgrenze erreicht!", 1))
					{
						ClearBNummerInput();
						return false;
					}
				}

				// alter+fsk check
				cQuery = "select mnummer, bnummer, fsk, f.minalter, FLOOR(DATEDIFF(DAY, GEBDAT , GETDATE()) / 365.25) as aktalter, f.beschreib as fsk_beschreib, nachname, vorname, gebdat from medien m join benutzer b on 1=1 left join fsk f on m.fsk=f.id where mnummer='" +
					Sql(_cAktuelleMedienNummer) + "' and bnummer='" + Sql(this.cBNummer) + "'";
				// Age is the floor of the days since birth divided by 365.25, so 5843 days gives
				// 15. A confirmation is asked only when exactly one row comes back and its
				// MINALTER exceeds that age.
				oCheck = (psAdoRecordSet)XSharp.__Usual.ToObject(AppFunctions.getRecordset(cQuery));
				if (oCheck.RecordCount == 1 && oCheck.FieldGet(new XSharp.__Symbol("MINALTER")) > oCheck.FieldGet(new XSharp.__Symbol("AKTALTER")))
				{
					AppFunctions.PlayEreignisSound(5);
					if (!AppFunctions.FabMessageYesNo(
						"Achtung Altersbeschränkung!\r\n\r\nDas Medium ist als " + XSharp.Core.Functions.AllTrim((string)oCheck.FieldGet(new XSharp.__Symbol("FSK_BESCHREIB"))) +
						" markiert.\r\nDer Ausleiher ist aber erst " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Round(oCheck.FieldGet(new XSharp.__Symbol("AKTALTER")), 0))) +
						" Jahre alt.\r\n\r\nTrotzdem ausleihen?",
						"FSK-Verletzung!", 2))
					{
						ClearBNummerInput();
						return false;
					}
				}
			}

			// nLstat is read before any update, so every later branch acts on the status the
			// medium had on entry. cMNummer becomes the trimmed stored number, which is also
			// passed back to the caller.
			nLstat = (int)_oMedienServer.getLStat();
			cMNummer = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)_oMedienServer).FIELDGET(new XSharp.__Symbol("MNUMMER")));
			if (XSharp.RT.Functions.IsNil(uBNummer))
			{
				uBNummer = XSharp.Core.Functions.AllTrim((string)((VO.DataServer)_oBenutzerServer).FIELDGET(new XSharp.__Symbol("BNUMMER")));
			}

			// nKonto is the balance before this booking. Fees are subtracted from it, and it is
			// written back to benutzer near the end.
			nKonto = (XSharp.__Float)getKontostand(uBNummer);

			// Wurde das Medium von diesem Benutzer bereits einmal ausgeliehen?
			if ((bool)brirevex.Functions.GetGlobal(new XSharp.__Symbol("PRUEFE_OB_MEDIUM_SCHON_AUSGELIEHEN_WAR")))
			{
				// With the global set, a non-null history date means an earlier loan. Only
				// interactive calls ask about it; silent calls go on.
				dSchonAusgeliehen = (XSharp.__Date)oHistoryServer.hatBenutzerMediumSchonEinmalAusgeliehenGehabt(cMNummer, uBNummer);
				if (dSchonAusgeliehen != XSharp.__Date.NullDate() && !(bool)lSilent)
				{
					AppFunctions.PlayEreignisSound(5);
					if (!AppFunctions.FabMessageYesNo(
						"Der Leser hat das Medium schon einmal am " + XSharp.RT.Functions.DToC(dSchonAusgeliehen) + " ausgeliehen gehabt!\r\nTrotzdem ausleihen/vormerken?",
						"Medium war schon einmal ausgeliehen!", 1))
					{
						ClearBNummerInput();
						return false;
					}
				}
			}

			if (_nLeihModus == 1)
			{
				// For a present medium the usage counters and loan dates of the medium and the
				// borrower are raised, lstat becomes 1, and the new row will get status 1.
				if (nLstat == 0)	// Medium vorhanden?
				{
					AppFunctions.adoExec("UPDATE medien set lfreq=lfreq+1, lfreq2=lfreq2+1, ldatum=convert(date, GETDATE()) where mnummer='" + Sql((string)cMNummer) + "'");
					AppFunctions.adoExec("UPDATE benutzer set aus_freq=aus_freq+1, aus_freq2=aus_freq2+1 where bnummer='" + Sql((string)uBNummer) + "'");
					AppFunctions.adoExec("UPDATE benutzer set ldatum=convert(date, GETDATE()) where bnummer='" + Sql((string)uBNummer) + "'");
					AppFunctions.adoExec("UPDATE medien set lstat=1 where mnummer='" + Sql((string)cMNummer) + "'");
					nRefCode = 1;

					if ((bool)brirevex.Functions.GetGlobal(new XSharp.__Symbol("SAVELASTUSER")))
					{
						// zuletzt receives the global LASTBNUMMER, not uBNummer.
						AppFunctions.adoExec("UPDATE medien set zuletzt='" + Sql((string)brirevex.Functions.GetGlobal(new XSharp.__Symbol("LASTBNUMMER"))) + "' where mnummer='" + Sql((string)cMNummer) + "'");
					}

					// rfid schreiben starten
					if ((bool)brirevex.Functions.GetGlobal(new XSharp.__Symbol("USERFID")) &&
						brirevex.Functions.GetGlobal(new XSharp.__Symbol("LIZENZART")) == (XSharp.__Usual)"7" &&
						XSharp.RT.Functions.Val((string)((VO.TextControl)oRFIDInfoPane.oDCfixAnzahl).CurrentText) > (XSharp.__Usual)0)
					{
						// A transponder number of -1 only shows an error box. A negative checkout
						// result makes the reader write the number again in mode 2 and try one
						// more checkout, whose result is only logged. The booking continues in
						// every case.
						nTrpNr = (int)XSharp.RT.Functions.Send(oRFIDInfoPane.oReader, "getTrpNrFromMNummer", cMNummer);
						if (nTrpNr == -1)
						{
							AppFunctions.FehlerBox("Transpondernummer nicht lesbar.");
						}
						else
						{
							nRetVal = (int)XSharp.RT.Functions.Send(oRFIDInfoPane.oReader, "CheckoutItem", nTrpNr);
							if (nRetVal >= 0)
							{
								AppFunctions.logWrite((XSharp.__Usual)"RFID Chip CheckedOut:" + cMNummer);
							}
							else
							{
								cFeedbackMsg = (string)XSharp.RT.Functions.Send(oRFIDInfoPane.oReader, "GetErrorMessage", nRetVal);
								cFehler = string.Concat("RFID-Entsicherung fehlgeschlagen. Medium ist möglicherweise nicht 'entsichert'. Fehler lautet: \r\n\r\n", cFeedbackMsg, "\r\n\r\n");
								AppFunctions.logWrite(cFehler);
								XSharp.RT.Functions.Send(oRFIDInfoPane.oReader, "schreibeNummer", XSharp.Core.Functions.AllTrim((string)cMNummer), 2);
								AppFunctions.logWrite((XSharp.__Usual)"Nummer " + cMNummer + (XSharp.__Usual)" erneut geschrieben");
								// und versuch erneut zu entsichern
								nRetVal = (int)XSharp.RT.Functions.Send(oRFIDInfoPane.oReader, "CheckoutItem", nTrpNr);
								if (nRetVal >= 0)
								{
									AppFunctions.logWrite("Medium entsichert");
								}
								else
								{
									AppFunctions.logWrite("Medium entsicherung fehlgeschlagen");
								}
							}
						}
					}
				}
				else if (nLstat == 1)	// Medium ausgeliehen?
				{
					zeigeRoteMessage(XSharp.Core.Functions.Trim((string)MCodeWert(nMCode, "cMText")) + " ist zur Zeit ausgeliehen!", 5);
					ClearBNummerInput();
					return false;
				}
				else if (nLstat == 2)	// Medium vorgemerkt?
				{
					// For a reserved medium the oldest reserver is looked up. A medium that is
					// still out is refused, and otherwise only that reserver may collect it.
					cVormerker = (string)_oAusleihServer.getAeltestenVormerker((string)cMNummer, false);

					if ((bool)_oMedienServer.istAusgeliehen())
					{
						zeigeRoteMessage("Medium ist noch bei anderem Leser und bereits vorgemerkt.", 5);
						ClearBNummerInput();
						return false;
					}

					if ((XSharp.__Usual)cVormerker == uBNummer)
					{
						// On collection the notification and the list row matched by number in
						// column 6 are removed. lstat becomes 1 only if no ausleih row with
						// astatus 2 remains for the medium at that moment.
						_oAusleihServer.loescheVormerkungsNachricht(XSharp.Core.Functions.AllTrim((string)uBNummer), XSharp.Core.Functions.AllTrim((string)cMNummer));
						_oListPane.entferneItem(new XSharp.__Symbol("LVCMNUMMER"), cMNummer, 6);

						AppFunctions.adoExec("if not exists (select 1 from ausleih where mnum='" + Sql((string)cMNummer) + "' and astatus=2) begin UPDATE medien set lstat=1 where mnummer='" + Sql((string)cMNummer) + "' end;");

						nRefCode = 1;

						// medien statistik dazu
						AppFunctions.adoExec("UPDATE medien set lfreq=lfreq+1, lfreq2=lfreq2+1, ldatum=convert(date, GETDATE()) where mnummer='" + Sql((string)cMNummer) + "'");
						// benutzer statistik dazu
						AppFunctions.adoExec("UPDATE benutzer set aus_freq=aus_freq+1, aus_freq2=aus_freq2+1 where bnummer='" + Sql((string)uBNummer) + "'");

						if ((bool)brirevex.Functions.GetGlobal(new XSharp.__Symbol("SAVELASTUSER")))
						{
							AppFunctions.adoExec("UPDATE medien set zuletzt='" + Sql((string)brirevex.Functions.GetGlobal(new XSharp.__Symbol("LASTBNUMMER"))) + "' where mnummer='" + Sql((string)cMNummer) + "'");
						}
					}
					else
					{
						zeigeRoteMessage(XSharp.Core.Functions.Trim((string)MCodeWert(nMCode, "cMText")) + " ist noch reserviert für " + cVormerker + "!", 5);
						ClearBNummerInput();
						return false;
					}
				}
			}
			else if (_nLeihModus == 3)
			{
				// Reservations are refused for permanent loans, for media already lent to this
				// borrower and for a second reservation by the same borrower.
				if ((bool)_oAusleihServer.istDauerausleihe(cMNummer))
				{
					cFehler = XSharp.Core.Functions.Trim((string)MCodeWert(nMCode, "cMText")) + " ist dauerhaft verliehen und kann nicht vorgemerkt werden!";
					MeldeFehler(cFehler);
					return false;
				}

				// Kein Medium vormerken wenn schon an den gleichen User ausgeliehen
				cQuery = "SELECT 1 from ausleih where MNUM='" + Sql(XSharp.Core.Functions.AllTrim((string)cMNummer)) + "' and BNUM='" + Sql(XSharp.Core.Functions.AllTrim((string)uBNummer)) + "' and astatus=1";
				if (!(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(AppFunctions.getRecordset(cQuery)), "RecordCount") == (XSharp.__Usual)0))
				{
					cFehler = XSharp.Core.Functions.Trim((string)MCodeWert(nMCode, "cMText")) + " ist auf diese Person ausgeliehen! Vormerkung nicht möglich!";
					MeldeFehler(cFehler);
					return false;
				}

				// Fehlermeldung, wenn der Benutzer das Medium bereits vorgemerkt hat. Sonst kann es
				// zum Einleseproblemen kommen, wenn es mehrere Ausleihs mit dem gleichen Benutzer
				// und der gleichen Mediennummer gibt.
				if ((bool)_oAusleihServer.hatVormerkerMediumBereitsVorgemerkt((string)uBNummer, (string)cMNummer))
				{
					cFehler = "Dieser Benutzer hat dieses Medium bereits vorgemerkt! Es ist nur eine Vormerkung pro Benutzer und Medium möglich.";
					MeldeFehler(cFehler);
					return false;
				}

				// Without future reservations, or when silent, a present medium (lstat 0) cannot
				// be reserved.
				if (!(bool)brirevex.Functions.GetGlobal(new XSharp.__Symbol("VERWENDE_VORMERKUNG_ZUKUNFT")) || (bool)lSilent)
				{
					if (nLstat == 0)
					{
						cFehler = "Exemplar ist nicht ausgeliehen! Vormerkung daher unnötig. Bitte direkt ausleihen.";
						MeldeFehler(cFehler);
						return false;
					}
				}

				nRefCode = 2;

				if ((bool)lSilent)
				{
					// Silent reservations always count as direct.
					lDirekt = true;
				}

				if ((bool)brirevex.Functions.GetGlobal(new XSharp.__Symbol("VERWENDE_VORMERKUNG_ZUKUNFT")) && !(bool)lSilent)
				{
					// Benutzer kann wählen ob er es direkt, oder fuer einen Stichtag vormerken will
					if (nLstat == 0 || nLstat == 1)
					{
						if (nLstat == 1)
						{
							oRueckgabe = (psAdoRecordSet)XSharp.__Usual.ToObject(AppFunctions.getRecordset(
								"SELECT rdatum from ausleih where MNUM='" + Sql(XSharp.Core.Functions.AllTrim((string)cMNummer)) + "' and (astatus=1 or astatus=3)"));
							if (oRueckgabe.RecordCount > 0 && XSharp.__Usual.__InexactNotEquals(oRueckgabe.FieldGet(new XSharp.__Symbol("RDATUM")), (XSharp.__Usual)XSharp.__Date.NullDate()))
							{
								dVormerkDatum = (XSharp.__Date)oRueckgabe.FieldGet(new XSharp.__Symbol("RDATUM"));
							}
							lDirekt = AppFunctions.FabMessageYesNo(
								"Das Medium ist derzeit verliehen (Rückgabefrist: " + XSharp.RT.Functions.DToC(dVormerkDatum) + ")." +
								"\r\n\r\n\r\n" +
								"- Möchte der Benutzer das Medium sobald wie möglich erhalten (direkt nach der Rückgabe), und somit die Vormerkung direkt im Anschluss erfolgen, wählen Sie *Ja*.\r\n\r\n" +
								"- Soll die Vormerkung für einen späteren Zeitpunkt erfolgen, wählen Sie bitte 'Nein' und wählen im Anschluss Ihr gewünschtes Datum nach dem " +
								XSharp.RT.Functions.DToC((XSharp.__Date)XSharp.RT.Functions.Max(dVormerkDatum, XSharp.RT.Functions.Today())) + " aus",
								"Vormerkung sofort oder für späteren Zeitpunkt?", 1);
						}
						if (!lDirekt)
						{
							oVormerkDialog = new dlgVormerkung_vo(new XSharp.__Usual((object)this), dVormerkDatum);
							((VO.Window)oVormerkDialog).Show(3);
							// Result 0 with a parseable date is an accepted date, and that date
							// becomes the RDATUM of the new row. Any other result cancels the
							// reservation.
							if (((VO.DialogWindow)oVormerkDialog).Result == (XSharp.__Usual)0 &&
								XSharp.RT.Functions.IsDate(XSharp.RT.Functions.CToD((string)((VO.TextControl)oVormerkDialog.oDCsleDatum).CurrentText)))
							{
								lUseVormerkDatum = true;
								cVormerkDatum = XSharp.RT.Functions.DToC(oVormerkDialog.dVormerkDatum);
							}
							else
							{
								zeigeRoteMessage("Vormerkung abgebrochen.", 5);
								ClearBNummerInput();
								return false;
							}
						}
					}
				}

				// A direct reservation of a lent medium turns active rows (astatus 1) into 3, sets
				// lstat to 2 and takes today as dRueckDatum.
				if ((!(bool)brirevex.Functions.GetGlobal(new XSharp.__Symbol("VERWENDE_VORMERKUNG_ZUKUNFT")) | lDirekt) && nLstat == 1)
				{
					dRueckDatum = XSharp.RT.Functions.Today();
					AppFunctions.adoExec("UPDATE ausleih set astatus=3 where mnum='" + Sql(XSharp.Core.Functions.AllTrim((string)cMNummer)) + "' and astatus=1");
					AppFunctions.adoExec("UPDATE medien set lstat=2 where mnummer='" + Sql((string)cMNummer) + "'");
				}

				if (!(bool)brirevex.Functions.GetGlobal(new XSharp.__Symbol("VERWENDE_VORMERKUNG_ZUKUNFT")) && nLstat == 2)
				{
					AppFunctions.adoExec("UPDATE medien set lstat=2 where mnummer='" + Sql((string)cMNummer) + "'");
				}
			}

			// nGesamt goes from 0 to 1 and is the value returned on success.
			nGesamt++;

			// Zahlt der Bennutzer für Leihen?
			if ((bool)_oBenutzerServer.zahltLeihgeb())
			{
				// Mode 1 charges nTarif and mode 3 charges nVormerkgeb. Any other mode, such as 4,
				// throws here when the borrower pays fees. A positive fee lowers nKonto and is
				// recorded with the new balance, so 5.00 minus 0.50 leaves 4.50.
				if (_nLeihModus == 1)
				{
					nGeb = (XSharp.__Float)MCodeWert(nMCode, "nTarif");
				}
				else if (_nLeihModus == 3)
				{
					nGeb = (XSharp.__Float)MCodeWert(nMCode, "nVormerkgeb");
				}
				else
				{
					throw new XSharp.Internal.WrappedException(XSharp.__Usual.ToObject(XSharp.__Usual._NIL));
				}
				if (nGeb > (XSharp.__Float)0)
				{
					nKonto = nKonto - nGeb;
					oGebuehrenServer.AddGebuehrRecord(uBNummer, cMNummer, _nLeihModus, nGeb, nKonto);
				}
			}

			if (_nLeihModus == 1)
			{
				// The loan starts from the code's dRDatum. A future reservation (astatus 2) that
				// begins before that date moves the due date to the day before the earliest one. A
				// reservation from day 20 against a standard day 25 gives day 19, and the warning
				// then names day 20.
				dRueckDatum = (XSharp.__Date)MCodeWert(nMCode, "dRDatum");
				// ASC, damit wir den ersten Datumseintrag bekommen
				oRueckgabe = (psAdoRecordSet)XSharp.__Usual.ToObject(AppFunctions.getRecordset(
					"SELECT RDATUM-1 AS RDATUM from ausleih where MNUM='" + Sql(XSharp.Core.Functions.AllTrim((string)cMNummer)) +
					"' and astatus=2 and RDATUM>CURRENT_TIMESTAMP AND RDATUM<convert(date, '" + XSharp.RT.Functions.DToC(dRueckDatum) + "', 104) ORDER BY RDATUM ASC"));
				if (oRueckgabe.RecordCount > 0)
				{
					// Stichtag zur Rückgabe einsetzen
					dRueckDatum = (XSharp.__Date)oRueckgabe.FieldGet(new XSharp.__Symbol("RDATUM"));
					zeigeRoteMessage("Achtung! Rückgabe vorzeitig fällig. Medium ist ab " + XSharp.RT.Functions.DToC(dRueckDatum + 1) + " vorgemerkt!", 5);
				}
				// Fills dMahndat1 to dMahndat4, which only the mode 1 insert uses.
				oAusleihtage.BerechneMahndaten(dRueckDatum);
			}

			// v--- Auch ein Benutzer kann gesperrt sein, dann gelten die GESPERRT-Tage
			if (((VO.DataServer)_oBenutzerServer).FIELDGET(new XSharp.__Symbol("SPERRUNG")) == (XSharp.__Usual)9)
			{
				// A borrower with SPERRUNG 9 whose SPRDATUM falls before the default code's
				// dRDatum gets SPRDATUM as the return date. This runs after BerechneMahndaten, so
				// the reminder dates stay based on the earlier due date.
				if (((VO.DataServer)_oBenutzerServer).FIELDGET(new XSharp.__Symbol("SPRDATUM")) < MCodeWert((int)AppFunctions.defcod(nMCode), "dRDatum"))
				{
					dRueckDatum = (XSharp.__Date)((VO.DataServer)_oBenutzerServer).FIELDGET(new XSharp.__Symbol("SPRDATUM"));
				}
			}

			// A reservation without a chosen date, lent state or block keeps a null date here, so
			// its RDATUM is written as NULL.
			if (dRueckDatum == XSharp.__Date.NullDate())
			{
				cLeiheBis = "NULL";
			}
			else
			{
				cLeiheBis = "'" + XSharp.RT.Functions.DToC(dRueckDatum) + "'";
			}

			// Reminder columns and values appear only in mode 1, so both lists stay aligned.
			// RDATUM is the picked reservation date if there is one, otherwise cLeiheBis. ASTATUS
			// is nRefCode and ANZ_VERL starts at 0. MEDCODE is Str with width 2, so code 5 becomes
			// " 5". Style 104 expects dd.mm.yyyy text from DToC.
			cInsert = "INSERT INTO Ausleih (BNUM, MNUM, MEDCODE, ADATUM, RDATUM, ASTATUS, " +
				(_nLeihModus == 1 ? "GEPL_MAHNDAT1, GEPL_MAHNDAT2, GEPL_MAHNDAT3, GEPL_SPERRDAT, " : "") +		// Bei einer Vormerkung nicht
				"ANZ_VERL) values ('" + Sql((string)uBNummer) + "', '" + Sql((string)cMNummer) + "'," +
				XSharp.RT.Functions.Str(nMCode, 2, 0) + ",CURRENT_TIMESTAMP," +
				(lUseVormerkDatum ? "convert(date, '" + cVormerkDatum + "',104), " : "convert(date, " + cLeiheBis + ",104),") +
				XSharp.RT.Functions.Str(nRefCode, 2, 0) + "," +
				(_nLeihModus == 1
					? "convert(date, '" + XSharp.RT.Functions.DToC(oAusleihtage.dMahndat1) + "',104), convert(date, '" + XSharp.RT.Functions.DToC(oAusleihtage.dMahndat2) +
					  "',104), convert(date, '" + XSharp.RT.Functions.DToC(oAusleihtage.dMahndat3) + "',104),convert(date, '" + XSharp.RT.Functions.DToC(oAusleihtage.dMahndat4) + "',104), "
					: "") +
				"0)";
			AppFunctions.adoExec(cInsert);

			// The balance is written even when no fee was charged.
			AppFunctions.adoExec("UPDATE benutzer set konto='" + (string)AppFunctions.toSQLDecimalString(nKonto) + "' where bnummer='" + Sql((string)uBNummer) + "'");

			if (!(bool)lSilent)
			{
				_oDetailPane.setNeuerKontoStand(nKonto);
			}

			if (!(bool)lSilent)
			{
				((VO.TextControl)_oDetailPane.oDCfixFaelligAm).CurrentText = "Fällig am: " + XSharp.RT.Functions.DToC(dRueckDatum);
			}

			// Aktuelle Ausleihstatistik - Bin ich zuerst da, kreiere ich den Rekord
			if (XSharp.RT.Functions.Send(AppFunctions.getRecordset("SELECT count(*) as anzahl from statist where convert(date, atag)=convert(date, GETDATE());"), "FIELDGET", new XSharp.__Symbol("ANZAHL")) == (XSharp.__Usual)0)
			{
				// Today's statist row is created only when missing, then MAUS is raised by one.
				AppFunctions.adoExec("INSERT INTO statist (ATAG) values(convert(date, getdate()));");
			}
			AppFunctions.adoExec("UPDATE statist set MAUS=MAUS+1 where convert(date, atag)=convert(date, GETDATE())");

			brirevex.Functions.AddGlobal(new XSharp.__Symbol("LASTMRECNO"), ((VO.DataServer)_oMedienServer).FIELDGET(new XSharp.__Symbol("RECID")));

			if (!(bool)lSilent)
			{
				AppFunctions.PlayEreignisSound(1);
			}

			if (((VO.DataServer)_oBenutzerServer).FIELDGET(new XSharp.__Symbol("SPERRUNG")) == (XSharp.__Usual)9)
			{
				// This repeats the block test from above, here only to report the early due date.
				if (((VO.DataServer)_oBenutzerServer).FIELDGET(new XSharp.__Symbol("SPRDATUM")) < MCodeWert((int)AppFunctions.defcod(nMCode), "dRDatum"))
				{
					cFehler = "Gebucht, aber Rückgabe vorzeitig fällig am " + XSharp.RT.Functions.DToC(dRueckDatum) + " (Sperrung)";
					if ((bool)lSilent)
					{
						AppendToOutput(cFehler);
					}
					else
					{
						zeigeRoteMessage(cFehler, 5);
					}
				}
			}

			cQuery = "SELECT a.*, m.* from ausleih a join medien m on a.mnum=m.mnummer where mnummer='" + Sql((string)cMNummer) + "'  AND bnum='" + Sql((string)uBNummer) + "'";
			// The rows are kept in oAusleihRecordSet, the field ShowBData also fills, before
			// AddMediumToListView runs. An empty result shows an error box but still returns 1.
			oAusleihRecordSet = (psAdoRecordSet)XSharp.__Usual.ToObject(AppFunctions.getRecordset(cQuery));
			if (oAusleihRecordSet.RecordCount == 0)
			{
				AppFunctions.FehlerBox("Kein Ausleihdatensatz gefunden. Bitte kontaktieren Sie belbevel mit einer Datensicherung. Abfrage war: " + cQuery);
			}

			if (!(bool)lSilent)
			{
				// The first flag marks loans and the second marks reservations, as in ShowBData.
				// The new last item is scrolled into view.
				AddMediumToListView(_nLeihModus == 1, _nLeihModus == 3, false);
				((VO.ListView)_oListPane).EnsureVisible(((VO.ListView)_oListPane).ItemCount, false);
				ClearBNummerInput();
			}

			return nGesamt;
		}
		finally
		{
			// Runs on every return and on exceptions. It writes the possibly changed medium
			// number, borrower number and silent flag back, nested so only the slots the caller
			// supplied are touched. mleOutput is not written back.
			if (nArgs >= 1)
			{
				aArgs[0] = cMNummer;
				if (nArgs >= 2)
				{
					aArgs[1] = uBNummer;
					if (nArgs >= 3)
					{
						aArgs[2] = lSilent;
					}
				}
			}
		}
	}
}

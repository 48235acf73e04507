/*
 * A dialog for blocking and unblocking a library user record. pshBOk looks a user up through a
 * temporary dlgNLeihverkehr, takes over that window's server positioned on the record, shows the
 * user's details and switches the dialog from search mode to block mode. pshSperren or pshAufheben
 * then write the block state to the benutzer table with adoExec and return the dialog to search
 * mode. sperreBenutzer and entsperreBenutzer run the same steps from code, and rely on pshBOk
 * leaving cBNum empty whenever the lookup fails.
 */
#pragma warning disable 1591

using XSharp;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Functions = c.Functions;

namespace ps_biblio_library
{
	public partial class dlgSperren : dlgSperren_vo
	{
		/// <summary>
		/// Set by pshBOk from the lookup window; MultiMatchArray and SucheBNummer move its record
		/// pointer.
		/// </summary>
		protected psAdoServer oBenutzerServer;
		/// <summary>
		/// Number of the user now shown. It is empty when no lookup has succeeded, and it is the
		/// key for both UPDATE statements.
		/// </summary>
		protected string cBNum;

		private static readonly __Symbol symBnummer = new __Symbol("bnummer");
		private static readonly __Symbol symNachname = new __Symbol("nachname");
		private static readonly __Symbol symVorname = new __Symbol("vorname");
		private static readonly __Symbol symGebdat = new __Symbol("gebdat");
		private static readonly __Symbol symSperrung = new __Symbol("sperrung");
		private static readonly __Symbol symSprdatum = new __Symbol("sprdatum");

		/// <summary>
		/// Block mode: locks the search field and OK button and enables the detail area. The action
		/// buttons are enabled afterwards by pshBOk, depending on the current block state.
		/// </summary>
		public virtual __Usual EnableSperrung(params __Usual[] args)
		{
			oDCfrm1.Enable();
			oDCtxtBnummer.Enable();
			oDCtxtGebdat.Enable();
			oDCfixBNummer.Enable();
			oDCfixGebDat.Enable();

			oDCsleBNummer.Disable();
			oDCtxt1.Disable();
			oCCpshBOk.Disable();
			return default(__Usual);
		}

		/// <summary>
		/// Search mode: disables every block control, clears the shown user details and the date,
		/// and puts focus in the empty search field for the next entry.
		/// </summary>
		public virtual __Usual EnableSuche(params __Usual[] args)
		{
			oDCsleBNummer.Enable();
			oDCtxt1.Enable();
			oCCpshBOk.Enable();

			oDCfrm1.Disable();
			oDCtxtBnummer.Disable();
			oDCtxtGebdat.Disable();
			oDCfixBNummer.Disable();
			oDCfixGebDat.Disable();
			oCCpshAufheben.Disable();
			oCCpshAendern.Disable();
			oCCpshAufheben.Disable();
			oDCsleSperrdatum.Disable();
			oDCcmbAbBis.Disable();

			oCCpshSperren.Disable();
			oDCfixName.CurrentText = "";
			oDCfixBNummer.CurrentText = "";
			oDCfixGebDat.CurrentText = "";
			oDCsleSperrdatum.CurrentText = "";

			oDCsleBNummer.CurrentText = "";
			oDCsleBNummer.SetFocus();

			return default(__Usual);
		}

		/// <summary>
		/// Unblocks a user by number without user input. If pshBOk cannot find the user, cBNum
		/// stays empty and nothing is written.
		/// </summary>
		public virtual __Usual entsperreBenutzer(string cBNummer)
		{
			cBNum = "";
			oDCsleBNummer.CurrentText = Core.AllTrim(cBNummer);
			pshBOk();
			if (string.IsNullOrEmpty(cBNum))
			{
				return default(__Usual);
			}
			oCCpshAufheben.SetFocus();
			pshAufheben();
			return default(__Usual);
		}

		/// <summary>
		/// The first record the Seek finds is always added. After that, records are added only
		/// while their trimmed surname equals the fragment exactly, ignoring case. Each entry is a
		/// two-element array: display text and record number.
		/// </summary>
		public virtual __Usual MultiMatchArray(params __Usual[] args)
		{
			// ARRAY MultiMatch(cBruchstueck)
			// ERGEBNIS: array:
			// [1] String zur Anzeige fuer Multimatch
			// [2] Satznummer des Datensatzes

			// Parameter:
			// cBruchstueck: gesuchter Wert im Index
			__Usual cBruchstueck = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;

			oBenutzerServer.SetOrder("NACHNAME");
			oBenutzerServer.GoTop();
			__Array aInitArray = new __Array(new __Usual[0]);
			oBenutzerServer.Seek(Core.Upper(Core.AllTrim((string)cBruchstueck)));
			if (!(bool)oBenutzerServer.Found)
			{
				return aInitArray;
			}
			string cString;
			string cString2;
			string cString3;
			cString = Core.AllTrim((string)oBenutzerServer.FIELDGET(symBnummer)) + ": " +
				Core.Trim((string)oBenutzerServer.FIELDGET(symNachname)) + ", " +
				Core.Trim((string)oBenutzerServer.FIELDGET(symVorname));
			cString = Core.AllTrim(cString);
			// Pads the text so the birth date starts after column 66. For example, "123: Meier,
			// Anna" has 16 characters, so 50 spaces follow it. Max(0, …) keeps the count from
			// going negative for longer texts.
			cString2 = Core.Space(checked((uint)System.Math.Max(0, 66 - cString.Length))) + RT.DToC((__Date)oBenutzerServer.FIELDGET(symGebdat));
			cString3 = cString + cString2;
			RT.AAdd(aInitArray, new __Array(new __Usual[] { cString3, oBenutzerServer.RecNo }));
			oBenutzerServer.Skip();
			while (Core.Upper(Core.AllTrim((string)oBenutzerServer.FIELDGET(symNachname))) == Core.Upper(Core.AllTrim((string)cBruchstueck)))
			{
				cString = Core.AllTrim((string)oBenutzerServer.FIELDGET(symBnummer)) + ": " +
					Core.Trim((string)oBenutzerServer.FIELDGET(symNachname)) + ", " +
					Core.Trim((string)oBenutzerServer.FIELDGET(symVorname));
				cString = Core.AllTrim(cString);
				cString2 = Core.Space(checked((uint)System.Math.Max(0, 66 - cString.Length))) + RT.DToC((__Date)oBenutzerServer.FIELDGET(symGebdat));
				cString3 = cString + cString2;
				RT.AAdd(aInitArray, new __Array(new __Usual[] { cString3, oBenutzerServer.RecNo }));
				oBenutzerServer.Skip();
				// Stops at end of file, so the loop cannot keep reading past the last record.
				if ((bool)oBenutzerServer.EoF)
				{
					break;
				}
			}

			return aInitArray;
		}

		public virtual __Usual pshAbbrechen(params __Usual[] args)
		{
			this.EndDialog();
			return default(__Usual);
		}

		/// <summary>
		/// Lets an existing block be edited: the date and mode become editable, and saving goes
		/// through pshSperren.
		/// </summary>
		public virtual __Usual pshAendern(params __Usual[] args)
		{
			oDCsleSperrdatum.Enable();
			oDCcmbAbBis.Enable();
			oCCpshAendern.Disable();
			oCCpshAufheben.Disable();
			oCCpshSperren.Enable();
			return default(__Usual);
		}

		public virtual __Usual pshAufheben(params __Usual[] args)
		{
			// Single quotes in the number are doubled, so the value stays inside the quoted SQL
			// literal.
			Functions.adoExec("UPDATE benutzer set sperrung=0, sprdatum=NULL where bnummer='" + (cBNum ?? "").Replace("'", "''") + "'");
			Functions.FehlerBox("Sperrung aufgehoben!");
			EnableSuche();

			return default(__Usual);
		}

		/// <summary>
		/// Looks up the number or name typed into the search field. On success it fills the detail
		/// fields and enables the buttons that fit the current block state: unblock and change if
		/// sperrung is non-zero, otherwise date and mode entry with the block button. In every
		/// outcome the search field ends up empty.
		/// </summary>
		public virtual __Usual pshBOk(params __Usual[] args)
		{
			if (RT.Empty(oDCsleBNummer.CurrentText))
			{
				oDCsleBNummer.CurrentText = "";
				oDCsleBNummer.Value = "";
				oDCsleBNummer.TextValue = "";
				oDCsleBNummer.SetFocus();
				return default(__Usual);
			}

			cBNum = Core.AllTrim((string)oDCsleBNummer.CurrentText);

			// The lookup window is used only for its search and its server. That server is kept in
			// oBenutzerServer before the window is closed.
			dlgNLeihverkehr oSperrenWin = new dlgNLeihverkehr(this);
			oBenutzerServer = (psAdoServer)__Usual.ToObject(oSperrenWin.oBenutzerServer);
			bool igefunden = (bool)oSperrenWin.SucheBNummer(cBNum);
			oSperrenWin.EndWindow();

			if (!igefunden)
			{
				// Clearing cBNum here is what tells sperreBenutzer and entsperreBenutzer that the
				// lookup failed.
				cBNum = "";
				oDCsleBNummer.CurrentText = "";
				oDCsleBNummer.Value = "";
				oDCsleBNummer.TextValue = "";
				oDCsleBNummer.SetFocus();
				return default(__Usual);
			}

			cBNum = Core.AllTrim((string)oBenutzerServer.FIELDGET(symBnummer));

			oDCfixBNummer.CurrentText = Core.AllTrim((string)oBenutzerServer.FIELDGET(symBnummer));
			oDCfixName.CurrentText = Core.AllTrim((string)oBenutzerServer.FIELDGET(symNachname)) + ", " + Core.AllTrim((string)oBenutzerServer.FIELDGET(symVorname));
			oDCfixGebDat.CurrentText = RT.DToC((__Date)oBenutzerServer.FIELDGET(symGebdat));
			oDCcmbAbBis.Value = oBenutzerServer.FIELDGET(symSperrung);
			// A record with no block date gives an empty string, so the date field keeps its
			// previous text.
			if (Core.AllTrim(RT.DToC((__Date)oBenutzerServer.FIELDGET(symSprdatum))) != "")
			{
				oDCsleSperrdatum.CurrentText = Core.AllTrim(RT.DToC((__Date)oBenutzerServer.FIELDGET(symSprdatum)));
			}
			EnableSperrung();

			if (__Usual.__InexactNotEquals(oBenutzerServer.FIELDGET(symSperrung), 0))
			{
				oCCpshAufheben.Enable();
				oCCpshAendern.Enable();
				oCCpshAufheben.SetFocus();
			}
			else
			{
				oDCsleSperrdatum.Enable();
				oDCcmbAbBis.Enable();
				oDCcmbAbBis.SetFocus();
				oCCpshSperren.Enable();
			}

			oDCsleBNummer.Value = "";
			oDCsleBNummer.TextValue = "";
			oDCsleBNummer.CurrentText = "";
			return default(__Usual);
		}

		/// <summary>
		/// Checks the date before writing. A text that does not convert to a date is rejected, and
		/// so is a date earlier than today; today itself is accepted.
		/// </summary>
		public virtual __Usual pshSperren(params __Usual[] args)
		{
			string cSperrDatum = "";
			cSperrDatum = (string)oDCsleSperrdatum.CurrentText;
			if (RT.CToD(cSperrDatum).IsEmpty)
			{
				Functions.FehlerBox("Das Sperrdatum ist ungültig!");
				oDCsleSperrdatum.SetFocus();
				return default(__Usual);
			}
			if (RT.CToD(cSperrDatum) < RT.Today())
			{
				Functions.FehlerBox("Das Sperrdatum liegt in der Vergangenheit!");
				oDCsleSperrdatum.SetFocus();
				return default(__Usual);
			}
			int nSperrung;
			// Combo item 1 stores sperrung 1 and reports "bis". Any other item stores 9 and
			// reports "ab".
			if (oDCcmbAbBis.CurrentItemNo == 1)
			{
				nSperrung = 1;
				Functions.FehlerBox("Benutzer gesperrt bis " + cSperrDatum + ".");
			}
			else
			{
				nSperrung = 9;
				Functions.FehlerBox("Benutzer gesperrt ab " + cSperrDatum + ".");
			}
			// The date is written exactly as typed, and SQL Server converts it with style 104.
			// Quotes in the date and in the number are doubled the same way as in pshAufheben.
			Functions.adoExec("UPDATE benutzer set sperrung=" + Core.AllTrim(RT.Str(nSperrung, 1, 0)) + ", sprdatum=convert(date,'" + ((string)oDCsleSperrdatum.CurrentText ?? "").Replace("'", "''") + "',104) where bnummer='" + (cBNum ?? "").Replace("'", "''") + "'");
			EnableSuche();
			return default(__Usual);
		}

		public override __Usual QueryClose(params __Usual[] args)
		{
			__Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
			// The base result is ignored and the dialog always agrees to close.
			base.QueryClose(oEvent);
			return true;
		}

		/// <summary>
		/// Blocks a user from today without user input. Today passes both date checks in
		/// pshSperren, and item 2 selects sperrung 9.
		/// </summary>
		public virtual __Usual sperreBenutzer(string cBNummer)
		{
			cBNum = "";
			oDCsleBNummer.CurrentText = Core.AllTrim(cBNummer);
			pshBOk();
			if (string.IsNullOrEmpty(cBNum))
			{
				return default(__Usual);
			}
			oDCsleSperrdatum.CurrentText = RT.DToC(RT.Today());
			oDCcmbAbBis.CurrentItemNo = 2;
			oCCpshSperren.SetFocus();
			pshSperren();
			return default(__Usual);
		}

		/// <summary>
		/// Returns the found record number, or -1 when nothing is selected, the check fails or no
		/// record is found. Input without any digit is treated as a name, for example "Meier".
		/// Input with a digit anywhere goes to the number search, for example "Meier2".
		/// </summary>
		public virtual __Usual SucheBNummer(params __Usual[] args)
		{
			// Suchroutine nach Barcode
			__Usual cBNummer = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
			bool lEingabeFehler;
			int nErgebnis = 0;
			__Array aNamen;

			lEingabeFehler = true; // erstmal annehmen, dass ein Fehler vorliegt
			for (int i = 1; i <= RT.Len(cBNummer); i++)
			{
				if (Core.IsDigit((string)RT.SubStr(cBNummer, i, 1)))
				{
					lEingabeFehler = false; // wenn einmal eine Zahl in der Eingabe steht, dann gehe ich von keinem Fehler aus
					break;
				}
			}
			if (lEingabeFehler) // Namen wurden eingegeben, dann MultiMatch Listbox öffnen
			{
				aNamen = (__Array)MultiMatchArray(cBNummer);
				if (RT.Len(aNamen) == 0) // nichts gefunden
				{
					Functions.PlayEreignisSound(2);
					return -1;
				}
				else if (RT.Len(aNamen) == 1) // nur ein Treffer, dann hinsetzen
				{
					// With one hit, element 1 of the only entry is its record number.
					oBenutzerServer.GoTo(((__Array)aNamen[0])[1]);
				}
				else
				{
					dlgMultiMatch oMultiMatch = new dlgMultiMatch(this, aNamen);
					oMultiMatch.Show(3);
					nErgebnis = (int)oMultiMatch.nErgebnis;
					if (nErgebnis <= 0) // nix gewählt, dann raus
					{
						return -1;
					}
					else // Auswahl treffen
					{
						// The dialog's choice is shifted down by one to index aNamen. A result of
						// zero or less means no selection and has already returned -1.
						oBenutzerServer.GoTo(((__Array)aNamen[nErgebnis - 1])[1]);
					}
				}
			}
			else // eine Bnummer wurde eingegeben
			{
				// bpruef must accept the trimmed number before any seek is made.
				if (!(bool)Functions.bpruef(Core.AllTrim((string)cBNummer)))
				{
					Functions.FehlerBox("Prüfzifferfehler!");
					return -1;
				}
				oBenutzerServer.SetOrder("BNummer");
				oBenutzerServer.Seek(Core.AllTrim((string)cBNummer));
				if (!(bool)oBenutzerServer.Found)
				{
					Functions.FehlerBox("Medium nicht gefunden!");
					return -1;
				}
			}
			return oBenutzerServer.RecNo;
		}
	}
}

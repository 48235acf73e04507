/*
 * Provides the data server for library media records in the medien table, built on psAdoServer. It
 * validates media numbers, finds the next free number, reads loan and reminder state from ausleih,
 * and duplicates or renumbers a medium together with its rows in swort, mediendbt and hyperlinks.
 * Most methods read the current record with FIELDGET and then either build SQL text or open a
 * helper server (dbAusleih, dbMedienDBT, dbSWort or a second dbMedien), which they close before
 * returning. The check methods share lastError: when a check fails, it stores a German message
 * there for the caller to show. GetNewMNUM relies on istMNummerGueltig and ExistsMNummer,
 * DeleteSQL on istAusgeliehen and deleteMedienFoto, and setNeueMNummer on istDuplikatVorhanden.
 */
using System;
using VO;
using XSharp.Internal;
using usual = XSharp.__Usual;
using array = XSharp.__Array;
using date = XSharp.__Date;
using Core = XSharp.Core.Functions;
using RT = XSharp.RT.Functions;

namespace ps_biblio_library
{

	public partial class dbMedien : psAdoServer
	{
		/// <summary>
		/// Passed to orderInfo in GetMedienListe to read the name of the active order, so that
		/// order can be restored after the method switches to MNUMMER.
		/// </summary>
		private const int DBOI_NAME = 5;
		/// <summary>
		/// Show state for the wait dialog that both GetNewMNUM variants open after a long search.
		/// </summary>
		private const int DIALOG_SHOWSTATE = 3;

		protected string cFilter;

		public virtual usual NeuesRDatum
		{
			get
			{
				// Looks up the media-code object for this record's mcode with getMCode and reads
				// its dRDatum instance variable by name.
				return RT.IVarGet(usual.ToObject(c.Functions.getMCode((int)((VO.DataServer)this).FIELDGET(m._mcode))), "dRDatum");
			}
		}

		private static usual getParam(usual[] args, int index)
		{
			// The Clipper-convention methods receive their arguments as a params array, and this
			// helper turns a missing trailing argument into NIL. For example, DeleteSQL() with no
			// arguments gets NIL here, and RT.Default then replaces it with true.
			return args != null && args.Length > index ? args[index] : usual._NIL;
		}

		private static string sqlQuote(string cText)
		{
			// Doubles each single quote so the value can sit inside a '...' SQL literal, for
			// example O'Brien becomes O''Brien; null becomes an empty string.
			return cText == null ? "" : cText.Replace("'", "''");
		}

		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { "cMNummer_source", "cMNummer_dest" })]
		public virtual usual copySWoerter(params usual[] args)
		{
			// Hands both numbers to a fresh dbSWort server and closes it afterwards; this method
			// returns NIL whatever the copy did.
			usual cMNummer_source = getParam(args, 0);
			usual cMNummer_dest = getParam(args, 1);
			dbSWort oSW = new dbSWort(System.Array.Empty<usual>());
			oSW.copySWoerter(cMNummer_source, cMNummer_dest);
			((VO.DataServer)oSW).Close();
			return usual._NIL;
		}

		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { "cMNummer" })]
		public virtual usual deleteMedienFoto(params usual[] args)
		{
			usual cMNummer = getParam(args, 0);
			// The photo path is the global photo directory followed directly by the trimmed media
			// number and ".jpg", so the directory value must already end with a separator. The
			// method returns false whenever the erase fails.
			if (!Core.FErase((string)(brirevex.Functions.GetGlobal(m._dir_medienfotos) + Core.AllTrim((string)cMNummer) + ".jpg")))
			{
				return false;
			}
			return true;
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { "lBackupRecord" })]
		public override usual DeleteSQL(params usual[] args)
		{
			usual lBackupRecord = getParam(args, 0);
			string cMedienNr = "";

			// With no argument, the base delete is asked to back up the record.
			RT.Default(ref lBackupRecord, true);

			// The number is read before the base delete, so the photo name still comes from this
			// record.
			cMedienNr = Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._mnummer));
			// A medium that is currently lent out is not deleted; lastError names its number and
			// title.
			if ((bool)istAusgeliehen())
			{
				lastError = cMedienNr + ": " + Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._titel)) + " ist ausgeliehen." + "\r\n" + "Es kann erst nach der Rückgabe gelöscht werden.";
				return false;
			}

			// The photo is removed only after the base delete has succeeded.
			if ((bool)base.DeleteSQL(lBackupRecord))
			{
				// The photo result is ignored, so the delete counts as a success even when there
				// was no photo to erase.
				deleteMedienFoto(cMedienNr);
				return true;
			}
			lastError = "Löschen fehlgeschlagen!";
			return false;
		}

		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { "cMNummer", "cNeueMNummer", "lSwort", "lKurzbeschr", "lHyperlinks" })]
		public virtual usual dupliziereMedium(params usual[] args)
		{
			usual cMNummer = getParam(args, 0);
			usual cNeueMNummer = getParam(args, 1);
			usual lSwort = getParam(args, 2);
			usual lKurzbeschr = getParam(args, 3);
			usual lHyperlinks = getParam(args, 4);

			// The old and new numbers are trimmed and quoted once here, because they are embedded
			// many times in the batch below.
			cMNummer = sqlQuote(Core.AllTrim((string)cMNummer));
			cNeueMNummer = sqlQuote(Core.AllTrim((string)cNeueMNummer));

			// Sends one batch of SQL. It copies the source rows into temp tables, rewrites the
			// number and resets the loan fields on the medien copy (lfreq, lfreq2, lstat to 0,
			// zuletzt and bemerkung empty, ldatum NULL, zudatum now). It then drops recid from
			// each copy so that the insert ... select * does not carry the source's recid, inserts
			// the copies and drops the temp tables. swort, mediendbt and hyperlinks take part only
			// when their flag is true. The result is adoExec's value cast to bool.
			return (bool)c.Functions.adoExec("select * into #medien from medien where mnummer = '" + cMNummer + "';" + ((bool)lSwort ? "select * into #swort from swort where invnum = '" + cMNummer + "';" : "") + ((bool)lKurzbeschr ? "select * into #mediendbt from mediendbt where mnummer='" + cMNummer + "';" : "") + ((bool)lHyperlinks ? "select * into #hyperlinks from hyperlinks where mnummer = '" + cMNummer + "';" : "") +
					"update #medien set mnummer='" + cNeueMNummer + "', lfreq=0, lfreq2=0,zuletzt='', ldatum=NULL, zudatum=CURRENT_TIMESTAMP, bemerkung='', lstat=0 where mnummer='" + cMNummer + "';" +
					((bool)lSwort ? "update #swort set invnum='" + cNeueMNummer + "' where invnum='" + cMNummer + "';" : "") +
					((bool)lKurzbeschr ? "update #mediendbt set mnummer='" + cNeueMNummer + "' where mnummer='" + cMNummer + "';" : "") + ((bool)lHyperlinks ? "update #hyperlinks set mnummer='" + cNeueMNummer + "' where mnummer='" + cMNummer + "';" : "") +
					"alter table #medien drop column recid;" + ((bool)lSwort ? "alter table #swort drop column recid;" : "") + ((bool)lKurzbeschr ? "alter table #mediendbt drop column recid;" : "") + ((bool)lHyperlinks ? "alter table #hyperlinks drop column recid;" : "") +
					"insert into medien select * from #medien;" + ((bool)lSwort ? "insert into swort select * from #swort;" : "") + ((bool)lKurzbeschr ? "insert into mediendbt select * from #mediendbt;" : "") + ((bool)lHyperlinks ? "insert into hyperlinks select * from #hyperlinks;" : "") +
					"drop table #medien;" + ((bool)lSwort ? "drop table #swort;" : "") + ((bool)lHyperlinks ? "drop table #hyperlinks;" : "") + ((bool)lKurzbeschr ? "drop table #mediendbt;" : ""));
		}

		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { "cSignatur" })]
		public virtual usual existiertSignatur(params usual[] args)
		{
			// Reports true when another, undeleted medium already uses this signature. An empty
			// signature always gives false.
			usual cSignatur = getParam(args, 0);
			bool lRet;
			dbMedien oMD;
			string cMNummer;

			cSignatur = Core.AllTrim((string)cSignatur);
			cMNummer = Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._mnummer));
			if (RT.Empty(cSignatur))
			{
				return false;
			}
			// A second server is used so that seeking and skipping do not move this server's
			// current record.
			oMD = new dbMedien(System.Array.Empty<usual>());

			oMD.SetOrder("SIG");
			((VO.DataServer)oMD).GoTop();
			((VO.DataServer)oMD).Seek(cSignatur);

			// If the seek finds nothing, no other medium can hold the signature.
			if (!(bool)oMD.Found)
			{
				((VO.DataServer)oMD).Close();
				return false;
			}

			lRet = false;

			// Walks every row in SIG order whose trimmed signature still equals the searched one.
			// For example, if rows with signature "A 1" belong to this record's own number and to
			// one other number, the own row is skipped and the other row returns true.
			while ((usual)Core.AllTrim((string)((VO.DataServer)oMD).FIELDGET(m._sig)) == cSignatur && !(bool)((VO.DataServer)oMD).EoF)
			{
				// Rows of the current media number and rows marked deleted do not count as
				// conflicts.
				if (usual.__InexactNotEquals(((VO.DataServer)oMD).FIELDGET(m._mnummer), cMNummer) && !(bool)oMD.Deleted)
				{
					lRet = true;
					lastError = "Die eingegebene Signatur existiert bereits. " + "\r" + "Geben Sie bitte eine andere Signatur ein.";
					break;
				}
				((VO.DataServer)oMD).Skip();
			}
			((VO.DataServer)oMD).Close();
			return lRet;
		}

		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { "cMNummer" })]
		public virtual usual ExistsMNummer(params usual[] args)
		{
			// An empty number never exists. Otherwise a row in cTableName with exactly the trimmed
			// number gives true.
			usual cMNummer = getParam(args, 0);
			if (RT.Empty(cMNummer))
			{
				return false;
			}
			if (((psAdoRecordSet)usual.ToObject(c.Functions.getRecordset("select mnummer from " + cTableName + " where mnummer='" + sqlQuote(Core.AllTrim((string)cMNummer)) + "'"))).RecordCount >= 1)
			{
				return true;
			}
			return false;
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual getAutorTitel(params usual[] args)
		{
			// Builds "Autor: Titel" from the trimmed fields; with both fields empty the result is
			// just ": ".
			string cAutor = "";
			string cTitel = "";
			cAutor = Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._autor));
			cTitel = Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._titel));
			return cAutor + ": " + cTitel;
		}



		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual getInhalt(params usual[] args)
		{
			dbMedienDBT oDBT;
			string cRet = "";

			// If opening the text server left an error in its lastError, that error text is
			// returned in place of the content, so the caller always receives a string.
			oDBT = new dbMedienDBT(usual._NIL);
			if (oDBT.lastError == "")
			{
				cRet = (string)oDBT.GetMedienInhalt(Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._mnummer)));
			}
			else
			{
				cRet = (string)oDBT.lastError;
			}
			((VO.DataServer)oDBT).Close();
			return cRet;
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual getKurzbeschreibung(params usual[] args)
		{
			dbMedienDBT oDBT;
			string cRet = "";

			// Same pattern as getInhalt, but reads the short description of the current medium.
			oDBT = new dbMedienDBT(usual._NIL);
			if (oDBT.lastError == "")
			{
				cRet = (string)oDBT.GetMedienKurzbeschreibung(Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._mnummer)));
			}
			else
			{
				cRet = (string)oDBT.lastError;
			}
			((VO.DataServer)oDBT).Close();
			return cRet;
		}

		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual getLStat(params usual[] args)
		{
			psAdoRecordSet oADO;
			int nStatus = 0;
			string cMNummer = "";

			cMNummer = Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._mnummer));

			// Loan rows with astatus 2 or 4 whose RDATUM still lies in the future are left out.
			// Ordering by astatus descending puts the highest remaining status first, and only
			// that first row is looked at.
			oADO = (psAdoRecordSet)usual.ToObject(c.Functions.getRecordset("select * from ausleih where mnum='" + sqlQuote(cMNummer) + "' AND NOT ((ASTATUS=2 OR ASTATUS=4) AND (RDATUM IS NOT NULL AND RDATUM>CURRENT_TIMESTAMP)) order by astatus desc ;"));
			if (oADO.RecordCount >= 1)
			{
				// Example: the remaining rows have status 1 and 4 (the 4 with a past RDATUM). The
				// 4 comes first, so the result is 2. With only status 1 rows the result is 1, and
				// with no rows it is 0.
				nStatus = (int)oADO.FieldGet(m._astatus);
				if (nStatus > 1)
				{
					return 2; // vormerkung, welche ausgeliehen werden kann
				}
				if (nStatus == 1)
				{
					return 1;
				}
			}
			return 0;
		}

		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { "aMNummern" })]
		public virtual usual GetMedienListe(params usual[] args)
		{
			usual aMNummern = getParam(args, 0);
			int i, j;
			string oldOrder = "";
			array aNeu = new array(new usual[0]);
			array aFiel;
			int MyRecno;

			// The order name and record number are saved before switching to MNUMMER order, and
			// both are restored at the end, so the caller's position is unchanged.
			oldOrder = (string)orderInfo(DBOI_NAME);
			MyRecno = (int)((VO.DataServer)this).RecNo;
			SetOrder("MNUMMER");
			((VO.DataServer)this).GoTop();
			// Numbers that cannot be found are skipped without a placeholder, so the result can be
			// shorter than the input array.
			for (i = 1; i <= RT.ALen((array)aMNummern); i++)
			{
				((VO.DataServer)this).Seek(((array)aMNummern)[i - 1]);
				if ((bool)Found)
				{
					// Each found medium becomes one row with the same column order as fieldArray.
					aFiel = RT.ArrayNew(RT.ALen((array)fieldArray));
					for (j = 1; j <= RT.ALen((array)fieldArray); j++)
					{
						// Element 0 of each fieldArray entry holds the field name as a string,
						// which is turned into a symbol for FIELDGET.
						aFiel[j - 1] = ((VO.DataServer)this).FIELDGET(RT.String2Symbol((string)((array)((array)fieldArray)[j - 1])[0]));
					}
					RT.AAdd(aNeu, aFiel);
				}
			}

			((VO.DataServer)this).RecNo = MyRecno;
			SetOrder(oldOrder);
			return aNeu;
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual getMedientyp(params usual[] args)
		{
			// Reads the cMText instance variable of the media-code object for this record's mcode.
			return RT.IVarGet(usual.ToObject(c.Functions.getMCode((int)((VO.DataServer)this).FIELDGET(m._mcode))), "cMText");
		}


		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { "CLAStMnum" })]
		public virtual usual GetNewMNUM(params usual[] args)
		{
			usual CLAStMnum = getParam(args, 0);
			int n;
			string cMPre = "";	// Mnummer Prefix
			string cMPost = "";	// Mnummer Postfix
			string cChr = "";
			string i = "";
			double nZahl;
			int nCount = 0;
			dlgNoButtonDialog oDlg = null;
			bool lDialog = false;
			c.Functions.logWrite("-------- GetNewMNUM() -----------------");
			// The start value is logged as "NIL" when no argument was given.
			c.Functions.logWrite(RT.IsNil(CLAStMnum) ? (usual)"NIL" : CLAStMnum);

			// A missing, empty or invalid start number is replaced by LastMNUM from the Schalter
			// section of the global ini file.
			if (RT.IsNil(CLAStMnum) || RT.Empty(CLAStMnum) || !(bool)istMNummerGueltig((string)CLAStMnum))
			{
				CLAStMnum = new IniFile(brirevex.Functions.GetGlobal(m._psbiblio_global_ini)).GetString("Schalter", "LastMNUM");
				c.Functions.logWrite("Geladene MNUM: " + CLAStMnum);
			}

			// If the ini also has no value, the seed is the last two digits of the current year
			// right-padded with zeros to the length of the mnummerformat global; with a format
			// length of 8 that is YY000000.
			if (RT.Empty(CLAStMnum))				// Wenn weder eine LastMNUM wurde gesetzt
			{										// noch eine MNUMMER über das
													// CALL'ing'script übergeben wurde
				n = (int)RT.Len(brirevex.Functions.GetGlobal(m._mnummerformat));

				// Setzen, daß die Länge zweistelliges Jahr+Nummer beträgt.
				CLAStMnum = RT.PadR(Core.Right(Core.AllTrim(RT.Str(RT.Year(RT.Today()))), 2), n, "0");
				c.Functions.logWrite("Empty MNUM: " + CLAStMnum);
			}

			// Bestimmung des nächsten zu verwendenden Barcodes
			while (true)			// Schleife ueber MNUMMERn
			{
				// With the check-digit global set, only the first 7 characters count. Example:
				// "12345675" gives 1234567, plus 1 gives "1234568", which mgen turns into the next
				// candidate.
				if ((bool)brirevex.Functions.GetGlobal(m._pruefziffer))
				{
					nZahl = (double)RT.Val(Core.Left((string)CLAStMnum, 7)) + 1;
					CLAStMnum = RT.StrZero(nZahl, 7);
					i = (string)c.Functions.mgen(CLAStMnum); // bessere Berechnungsmöglichkeit der MNummer mit mGen()
				}
				else
				{
					cMPre = "";
					cMPost = "";
					// Splits every character into non-digits (cMPre) and digits (cMPost), wherever
					// they stand. A mixed value such as A1B2 is therefore rebuilt with all letters
					// in front.
					for (n = 1; n <= RT.Len(CLAStMnum); n++)	// Untersuchung der Barcodestruktur
					{
						cChr = RT.SubStr(CLAStMnum, n, 1);
						if (!Core.IsDigit(cChr))
						{
							cMPre += cChr;
						}
						else
						{
							cMPost += cChr;
						}
					}
					// cMPost in eine Zahl wandeln, um diese inkremetieren zu können
					nZahl = (double)RT.Val(cMPost);										// in nZahl kann man rechnen!

					// A start value with no digits cannot be incremented. The loop ends at once,
					// and the unchanged value is stored and returned.
					if (cMPost == "")
					{
						// Abbruchkriterium
						break;
					}

					// Mnummerstruktur wieder zusammen bauen
					CLAStMnum = cMPre + RT.StrZero(nZahl + 1, (int)RT.Len(brirevex.Functions.GetGlobal(m._mnummerformat)) - cMPre.Length);
					i = (string)CLAStMnum;
				}
				// i holds the candidate from whichever branch ran, and the next pass increments
				// from it.
				CLAStMnum = i;

				// An invalid candidate is only logged and not counted, and the loop goes on from
				// it. The loop ends only on a valid, unused number, or in the digit branch when no
				// digits are left.
				if (!(bool)istMNummerGueltig((string)CLAStMnum)) 		// Wenn Prüfzifferkonforme MNUmmer gewünscht
				{
					c.Functions.logWrite("Ungültig: " + CLAStMnum);
				}
				else if (!(bool)ExistsMNummer(CLAStMnum))			// wird geprüft ob die MNUMMER nicht schon vergeben ist
				{
					// A valid number that ExistsMNummer does not find is the result.
					c.Functions.logWrite("Abbruchkriterium: " + CLAStMnum);
					break;									// sonst wird die Schleife verlassen
				}
				else
				{
					// das ist damit dass Hinweisfenster nicht gleich erscheint...
					nCount++;
					// => zu lange Suche nach der Nummer, sprich, das Theater ist sehr gross!
					if (nCount == 50)
					{
						// The dialog opens once, on exactly the 50th candidate that was valid but
						// already taken.
						oDlg = new dlgNoButtonDialog(usual._NIL, "Neue Nummer wird gesucht. Bitte etwas " +
							"Geduld, es gibt wenige Lücken.", false);
						((VO.Window)oDlg).Show(DIALOG_SHOWSTATE);
						lDialog = true;
					}
				}
			}
			// The dialog is closed only if it was actually opened.
			if (lDialog)
			{
				((VO.DialogWindow)oDlg).EndDialog();
			}

			// SetNewMNUM also gets the start value unchanged when the loop ended because no digits
			// were left.
			c.Functions.SetNewMNUM(CLAStMnum);
			return CLAStMnum;
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { "CLAStMnum" })]
		public virtual usual GetNewMNUM_ALT(params usual[] args)
		{
			// Same search as GetNewMNUM, without logging and with "00000000" as the last fallback.
			// When the check digit is off and every mnummer is numeric, candidates from a gap
			// query are tried first.
			usual CLAStMnum = getParam(args, 0);
			int n;
			string cMPre = "";	// Mnummer Prefix
			string cMPost = "";	// Mnummer Postfix
			string cChr = "";
			string i = "";
			string cNummer = "";
			int nZahl;
			int nCount = 0;
			dlgNoButtonDialog oDlg = null;
			psAdoRecordSet oADO = null;
			bool lDialog = false;
			bool lCheckForLueckenViaSQL = false;




			if (RT.IsNil(CLAStMnum) || RT.Empty(CLAStMnum) || !(bool)istMNummerGueltig((string)CLAStMnum))
			{
				CLAStMnum = new IniFile(brirevex.Functions.GetGlobal(m._psbiblio_global_ini)).GetString("Schalter", "LastMNUM");
			}

			if (RT.Empty(Core.AllTrim((string)CLAStMnum)))			// Wenn weder eine LastMNUM wurde gesetzt
			{
				CLAStMnum = "00000000";
			}

			// Prüfung
			// Wenn die Prüfziffer über die Steuerparameter nicht aktiv gesetzt wurde,
			// kann hier nach Lücken gesucht werden
			if (!(bool)brirevex.Functions.GetGlobal(m._pruefziffer))
			{
				//sind denn auch alle Nummern der medien wirklich numerisch?
				oADO = (psAdoRecordSet)usual.ToObject(c.Functions.getRecordset("SELECT COUNT(*) nonnumeric FROM medien" +
					" WHERE RTRIM(LTRIM(mnummer)) LIKE '%[^0-9]%'"));
				// COUNT returns one row, so this test passes only when the count of non-numeric
				// numbers is zero.
				if (oADO.RecordCount > 0 && oADO.FieldGet(m._nonnumeric) == (usual)0)
				{
					// Returns each existing number plus 1 whose successor is missing, from the
					// start number upward, in ascending order. Example: with 100, 101 and 103
					// present and start 100, the candidates are 102 and then 104.
					oADO = (psAdoRecordSet)usual.ToObject(c.Functions.getRecordset("SELECT mnummer + 1 as mnummer FROM medien mo" +
					" WHERE NOT EXISTS (SELECT NULL FROM medien mi WHERE mi.mnummer = mo.mnummer+ 1) and MNUMMER>(" +
					Core.AllTrim(RT.Str(RT.Val((string)CLAStMnum))) + "-1) ORDER BY mnummer"));
					if (oADO.RecordCount > 0)
					{
						lCheckForLueckenViaSQL = true;
					}
				}
			}

			// Bestimmung des nächsten zu verwendenden Barcodes
			while (true)			// Schleife ueber MNUMMERn
			{

				// Gap candidates are used one per pass. When the recordset reaches EOF, the flag
				// clears and later passes increment from the last gap candidate, because CLAStMnum
				// was set to it.
				if (lCheckForLueckenViaSQL)
				{
					cNummer = Core.AllTrim(RT.Str(oADO.FieldGet(m._mnummer)));
					oADO.MoveNext();
					if (oADO.EOF)
					{
						//keine weitere Lücke mehr vorhanden im Bestand des Mediendateibestands
						lCheckForLueckenViaSQL = false;
					}
					i = cNummer;
				}
				else if ((bool)brirevex.Functions.GetGlobal(m._pruefziffer))
				{
					// Like GetNewMNUM, but nZahl is an int here.
					nZahl = (int)RT.Val(Core.Left((string)CLAStMnum, 7));
					CLAStMnum = RT.StrZero(++nZahl, 7);
					i = (string)c.Functions.mgen(CLAStMnum); // bessere Berechnungsmöglichkeit der MNummer mit mGen()
				}
				else
				{
					cMPre = "";
					cMPost = "";
					for (n = 1; n <= RT.Len(CLAStMnum); n++)	// Untersuchung der Barcodestruktur
					{
						cChr = RT.SubStr(CLAStMnum, n, 1);
						if (!Core.IsDigit(cChr))
						{
							cMPre += cChr;
						}
						else
						{
							cMPost += cChr;
						}
					}
					// cMPost in eine Zahl wandeln, um diese inkremetieren zu können
					nZahl = (int)RT.Val(cMPost);										// in nZahl kann man rechnen!

					// No digits means the start value is returned and stored unchanged.
					if (cMPost == "")
					{
						break;
					}

					// Mnummerstruktur wieder zusammen bauen
					CLAStMnum = cMPre + RT.StrZero(++nZahl, (int)RT.Len(brirevex.Functions.GetGlobal(m._mnummerformat)) - cMPre.Length);
					i = (string)CLAStMnum;
				}

				CLAStMnum = i;
				// An invalid candidate skips to the next one without counting toward the dialog;
				// in gap mode this moves to the next gap row.
				if (!(bool)istMNummerGueltig((string)CLAStMnum)) 		// Wenn Prüfzifferkonforme MNUmmer gewünscht
				{
					continue;								// wird weitergesucht
				}
				else if (!(bool)ExistsMNummer(CLAStMnum))			// wird geprüft ob die MNUMMER nicht schon vergeben ist
				{
					break;									// sonst wird die Schleife verlassen
				}

				// das ist damit dass Hinweisfenster nicht gleich erscheint...
				nCount++;
				// => zu lange Suche nach der Nummer, sprich, das Theater ist sehr gross!
				if (nCount == 50)
				{
					oDlg = new dlgNoButtonDialog(usual._NIL, "Neue Nummer wird gesucht. Bitte etwas " +
						"Geduld, es gibt wenige Lücken.", false);
					((VO.Window)oDlg).Show(DIALOG_SHOWSTATE);
					lDialog = true;
				}
			}
			if (lDialog)
			{
				((VO.DialogWindow)oDlg).EndDialog();
			}

			c.Functions.SetNewMNUM(CLAStMnum);
			return CLAStMnum;
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual getRDatum(params usual[] args)
		{
			// Returns the RDATUM of this medium's loan row with astatus 1, or a null date when the
			// seek fails or no such row exists.
			dbAusleih oAusleih = new dbAusleih(System.Array.Empty<usual>());
			string cMNummer = "";
			date dRDatum = date.NullDate();
			oAusleih.SetOrder("MNUM");
			cMNummer = Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._mnummer));
			if ((bool)((VO.DataServer)oAusleih).Seek(cMNummer))
			{
				// Starting at the first row for the number in MNUM order, skips rows until a row
				// with astatus 1 appears, the number changes, or EOF is reached.
				while (((VO.DataServer)oAusleih).FIELDGET(m._mnum) == (usual)cMNummer && usual.__InexactNotEquals(((VO.DataServer)oAusleih).FIELDGET(m._astatus), 1) && !(bool)((VO.DataServer)oAusleih).EoF)
				{
					((VO.DataServer)oAusleih).Skip();
				}
				// The test is repeated because the loop can also stop on another medium's row or
				// at the end.
				if (((VO.DataServer)oAusleih).FIELDGET(m._mnum) == (usual)cMNummer && ((VO.DataServer)oAusleih).FIELDGET(m._astatus) == (usual)1)
				{
					dRDatum = (date)((VO.DataServer)oAusleih).FIELDGET(m._rdatum);
				}
				else
				{
					dRDatum = date.NullDate();
				}
			}
			((VO.DataServer)oAusleih).Close();
			return dRDatum;
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { "cMNummer", "lFuerMahnungen", "cBNummer" })]
		public virtual usual getRecordSetWithAllInformation(params usual[] args)
		{
			usual cMNummer = getParam(args, 0);
			usual lFuerMahnungen = getParam(args, 1);
			usual cBNummer = getParam(args, 2);
			string cSQL = "";
			string cWhere = "";
			string cOrder = "";

			// Without lFuerMahnungen, cWhere goes into the ON clause of the left join to ausleih.
			// Media without a loan of astatus 1 still appear, with empty loan columns.
			if (!(bool)lFuerMahnungen)
			{
				cWhere = "and a.astatus=1";
			}
			else
			{
				cWhere = "";
			}

			// SCHLAGWOERTER joins the distinct swort words, each followed by ", " (STUFF with
			// length 0 removes nothing, so the trailing ", " stays). MAHNHAERTE_MEDIUM is 4 when
			// the planned block date has passed and the third reminder exists. It is 3, 2 or 1
			// when that planned reminder date has passed but the reminder is still missing, and 0
			// otherwise.
			cSQL = "select m.MNUMMER,m.SIG,m.AUTOR,m.TITEL,m.UTITEL,m.BAND,m.VERLAG,m.EJAHR,m.SZAHL,m.ISBN,m.ZWST,m.STANDORT,m.ZUDATUM," +
				"m.PREIS,m.LDATUM,m.GRUPPE1,m.GRUPPE2,m.ZULETZT,m.MCODE,m.KCODE,m.LSTAT,m.LFREQ,m.SWORT,m.ETATNR,m.LFREQ2,m.AUFLAGE,m.EXEMPLAR," +
				"m.BEMERKUNG,m.BANDNR,z.ZWSTNAME, sag.gruppetext as SACHGRUPPE, stg.gruppetext as STATISTIKGRUPPE, l.BESCHREIB as LESEALTER, " +
				"mc.mtext as MEDIENART, kc.mtext as KONTROLLHINWEIS,zst.zustand as ZUSTAND,spr.sprache as SPRACHE,mdbt.KURZBESCHR,mdbt.INHALT," +
				"STUFF((SELECT distinct s.wort + ', '         " +
				"from swort s         where m.mnummer = s.invnum            FOR XML PATH(''), TYPE            " +
				").value('.', 'NVARCHAR(MAX)')         ,1,0,'') SCHLAGWOERTER, a.BNUM as AKT_AUSLEIHER,a.RDATUM,a.ADATUM,a.ASTATUS,a.MAHNSTUFE," +
				"CASE WHEN a.gepl_sperrdat<=getdate() AND a.mahndat3 is not null THEN 4 WHEN a.gepl_mahndat3<=getdate() AND a.mahndat3 is null THEN " +
				"3 WHEN a.gepl_mahndat2<=getdate() AND a.mahndat2 is null THEN 2 WHEN a.gepl_mahndat1<=getdate() AND a.mahndat1 is null THEN 1 else 0 " +
				"end MAHNHAERTE_MEDIUM " +
				",a.MAHNDAT1,a.MAHNDAT2,a.MAHNDAT3,a.GEPL_MAHNDAT1,a.GEPL_MAHNDAT2," +
				"a.GEPL_MAHNDAT3,a.GEPL_SPERRDAT from medien m left join ausleih a on m.mnummer=a.mnum " + cWhere + " left join zweigstellen z on " +
				"m.zwst=z.id left join sachgru sag on m.gruppe1=sag.gruppe  left join statgru stg on m.gruppe2=stg.gruppe left join lesealter l " +
				"on m.lalter=l.lalter left join mcode mc on m.mcode=mc.mcode and mc.art='mc' left join mcode kc on m.mcode=kc.mcode and kc.art='kc' left join " +
				"zustand zst on m.zustand=zst.id  left join sprachen spr on m.sprache=spr.id left join mediendbt mdbt on m.mnummer=mdbt.MNUMMER ";
			// For reminders with a borrower number, the query is wrapped, limited to that borrower
			// and to rows with MAHNHAERTE_MEDIUM of at least 1, and sorted by title.
			if (!RT.IsNil(lFuerMahnungen) && lFuerMahnungen == (usual)true && !RT.IsNil(cBNummer))
			{
				cBNummer = Core.AllTrim((string)cBNummer);
				cSQL = "select * from (" + cSQL + " WHERE a.BNUM='" + sqlQuote((string)cBNummer) + "') hilfstabelle where MAHNHAERTE_MEDIUM>=1";
				cOrder = " order by titel";
			}

			// A media number wraps the query (reminder form included) once more. The title order
			// is still appended after this WHERE.
			if (!RT.IsNil(cMNummer))
			{
				cMNummer = Core.AllTrim((string)cMNummer);
				cSQL = "select * from (" + cSQL + ") hilfstabelle";
				cSQL = cSQL + " WHERE MNUMMER='" + sqlQuote((string)cMNummer) + "'";
			}

			return c.Functions.getRecordset(cSQL + cOrder);
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual istAusgeliehen(params usual[] args)
		{
			dbAusleih oAusleih = new dbAusleih(System.Array.Empty<usual>());
			bool lRet;

			// The medium counts as lent when getAktuellerAusleiher returns a non-empty trimmed
			// value for its number.
			if (RT.Empty(Core.AllTrim((string)oAusleih.getAktuellerAusleiher(((VO.DataServer)this).FIELDGET(m._mnummer)))))
			{
				lRet = false;
			}
			else
			{
				lRet = true;
			}
			((VO.DataServer)oAusleih).Close();

			return lRet;
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual istAusleihbar(params usual[] args)
		{
			// A set praesenz flag makes the medium not lendable.
			if ((bool)((VO.DataServer)this).FIELDGET(m._praesenz))
			{
				return false;
			}
			return true;
		}

		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual istDatensatzLeer(params usual[] args)
		{
			// True only when number, author, title and subtitle are all empty after trimming.
			if (RT.Empty(Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._mnummer))))
			{
				if (RT.Empty(Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._autor))))
				{
					if (RT.Empty(Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._titel))))
					{
						if (RT.Empty(Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._utitel))))
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { "cMNummer" })]
		public virtual usual istDuplikatVorhanden(params usual[] args)
		{
			// True means the number cannot be used. This covers empty input and a failed check
			// digit as well as a real duplicate, and lastError is set in every one of those cases.
			usual cMNummer = getParam(args, 0);
			int nRecID;

			cMNummer = Core.AllTrim((string)cMNummer);
			if (RT.Empty(cMNummer))
			{
				lastError = "Bitte geben Sie eine Mediennummer ein!";
				return true;
			}

			if ((bool)brirevex.Functions.GetGlobal(m._pruefziffer) && !(bool)c.Functions.mpruef(cMNummer))
			{
				lastError = "Die Mediennummer ist nicht Prüfzifferkonform. Mit <F9> im Eingabfeld erhalten " +
				"Sie einen Vorschlag.";
				return true;
			}

			// Rows with this record's own recid are excluded, so keeping the current number is not
			// a duplicate.
			nRecID = (int)((VO.DataServer)this).FIELDGET(m._recid);
			if ((int)((psAdoRecordSet)usual.ToObject(c.Functions.getRecordset("SELECT COUNT(*) as anzahl FROM MEDIEN WHERE MNUMMER='" +
				sqlQuote(Core.AllTrim((string)cMNummer)) + "' AND RECID!=" + Core.AllTrim(RT.Str(nRecID))))).FieldGet(m._anzahl) == 0)
			{
				return false;
			}

			lastError = "Die eingegebene Mediennummer existiert bereits. " +
				"\r\n" + "Bitte wählen Sie eine andere. Mit <F9> " +
				"erhalten Sie einen Vorschlag.";
			return true;
		}
		//---------------------------------------------------------------------------------
		public virtual usual istMNummerGueltig(string cMNummer)
		{
			// lastError is written only when the result is false. The checks are exclusive in the
			// order shown, so a number that fails the length test is never given to mpruef.
			bool lGueltig = true;
			cMNummer = Core.AllTrim(cMNummer);
			if (RT.Empty(cMNummer))
			{
				lGueltig = false;
				lastError = "Die Mediennummer ist leer!";
			}
			else if (brirevex.Functions.GetGlobal(m._mnummerwenigeralsacht) == (usual)false && RT.Len(cMNummer) != 8)
			{
				lastError = "Die Mediennummer hat weniger als 8 Zeichen";
				lGueltig = false;
			}
			else if ((bool)brirevex.Functions.GetGlobal(m._pruefziffer))
			{
				// Mit oder Ohne Prüfziffer
				lGueltig = (bool)c.Functions.mpruef(cMNummer);
				if (!lGueltig)
				{
					lastError = "Prüfzifferfehler bei Überprüfung der Mediennummer!" + "\r\n" + "\r\n" +
						"Weisen Sie eine prüfzifferkonforme Mediennummer zu oder deaktivieren Sie die Prüfziffer bei " + "\r\n" +
						"<System><Einstellungen>. Drücken Sie <F9> im Eingabefeld und Sie erhalten einen Vorschlag.";
				}
			}
			return lGueltig;
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual istVerlaengerbar(params usual[] args)
		{
			array aMCListe;
			int nMCode;
			// If the global amc list has fewer entries than the mcode value, no lookup happens and
			// the medium is treated as renewable. Example: 5 entries and mcode 7 gives true.
			aMCListe = (array)brirevex.Functions.GetGlobal(m._amc);
			nMCode = (int)((VO.DataServer)this).FIELDGET(m._mcode);
			if (RT.ALen(aMCListe) >= nMCode)
			{
				return RT.IVarGet(usual.ToObject(c.Functions.getMCode(nMCode)), "lVerlaengerbar");
			}
			return true;
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public override usual LockCurrentRecord(params usual[] args)
		{
			// No locking
			return true;
		}

		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual maximaleVerlaengerungErreicht(params usual[] args)
		{
			psAdoRecordSet oSql;
			string cMNum = "";

			cMNum = Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._mnummer));
			// Joins medien, ausleih and media codes of art 'MC' for this number; only the first
			// row's counts are compared.
			oSql = (psAdoRecordSet)usual.ToObject(c.Functions.getRecordset("SELECT m.mnummer, m.MCODE, MAXVERL, ANZ_VERL from medien m join ausleih a on m.mnummer=a.mnum join mcode c on m.mcode=c.mcode where c.art='MC' and m.mnummer='" + sqlQuote(cMNum) + "'"));
			// An empty string means a renewal is allowed; that includes the case with no loan row.
			if (oSql.RecordCount > 0)
			{
				if (oSql.FieldGet(m._anz_verl) < oSql.FieldGet(m._maxverl))
				{
					return "";
				}
				else
				{
					// Example: ANZ_VERL 2 and MAXVERL 2 yield "Medium ist bereits 2 Mal von
					// maximal 2 Mal verlängert worden..."
					return "Medium ist bereits " + Core.AllTrim(RT.Str(oSql.FieldGet(m._anz_verl))) + " Mal von maximal " + Core.AllTrim(RT.Str(oSql.FieldGet(m._maxverl))) + " Mal verlängert worden. Verlängerung daher nicht möglich.";
				}
			}
			return "";
		}
		//---------------------------------------------------------------------------------
		public virtual usual setNeueMNummer(string cNeueMNummer)
		{
			string cMNummer = "";

			cNeueMNummer = Core.AllTrim(cNeueMNummer);
			cMNummer = Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._mnummer));
			// The duplicate test also enforces the empty and check-digit rules; on false,
			// lastError holds the reason.
			if ((bool)istDuplikatVorhanden(cNeueMNummer))
			{
				return false;
			}
			// The statements run one after another with their results ignored, so the method
			// returns true even if a later update does not apply.
			c.Functions.adoExec("UPDATE medien set MNUMMER='" + sqlQuote(cNeueMNummer) + "' where MNUMMER='" + sqlQuote(cMNummer) + "'");
			c.Functions.adoExec("UPDATE ausleih set MNUM='" + sqlQuote(cNeueMNummer) + "' where MNUM='" + sqlQuote(cMNummer) + "'");
			c.Functions.adoExec("UPDATE swort set INVNUM='" + sqlQuote(cNeueMNummer) + "' where INVNUM='" + sqlQuote(cMNummer) + "'");
			c.Functions.adoExec("UPDATE mediendbt set MNUMMER='" + sqlQuote(cNeueMNummer) + "' where MNUMMER='" + sqlQuote(cMNummer) + "'");
			// hyperlinks is updated through dbAusleih.Ausfuehren with ? placeholders in place of
			// quoted literals.
			dbAusleih.Ausfuehren("UPDATE hyperlinks set MNUMMER=? where MNUMMER=?", cNeueMNummer, cMNummer);
			return true;
		}
		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual setzeAufBeschaedigt(params usual[] args)
		{
			((VO.DataServer)this).FIELDPUT(m._kcode, 2);
			return usual._NIL;
		}

		//---------------------------------------------------------------------------------
		[ClipperCallingConvention(new string[] { })]
		public virtual usual updateLetzteAenderung(params usual[] args)
		{
			string cMNummer = "";
			cMNummer = Core.AllTrim((string)((VO.DataServer)this).FIELDGET(m._mnummer));
			// Writes the server time and the global user name straight to the table by media
			// number, not through this server's record buffer.
			c.Functions.adoExec("update medien set geae_am=getdate(), geae_durch='" + sqlQuote((string)brirevex.Functions.GetGlobal(m._username)) + "' where mnummer='" + sqlQuote(cMNummer) + "'");
			return usual._NIL;
		}

	}
}

/*
 * Shared helpers of the library's global function class. They open an ADO table, run ADO commands
 * with an error log, test a mod-11 check digit, look up media codes and borrower names, build the
 * media photo path, and list the DBF servers. FuncBlock wraps C# lambdas as runtime codeblocks so
 * they can serve as an error block and as an AScan condition. Most helpers read their settings
 * through brirevex.Functions.GetGlobal, so those globals must be set before the helpers are
 * called.
 */
using System;

namespace c
{
	public static partial class Functions
	{
		/// <summary>
		/// base(1) declares a one-parameter block. Eval passes only the first argument to the
		/// lambda, or NIL when there is none, and ignores any further arguments.
		/// </summary>
		private sealed class FuncBlock : XSharp.Codeblock
		{
			private readonly Func<XSharp.__Usual, XSharp.__Usual> body;

			public FuncBlock(Func<XSharp.__Usual, XSharp.__Usual> body) : base(1)
			{
				this.body = body;
			}

			public override XSharp.__Usual Eval(params XSharp.__Usual[] args)
			{
				XSharp.__Usual first = (args != null && args.Length > 0) ? args[0] : XSharp.__Usual._NIL;
				return body(first);
			}
		}

		private static XSharp.__Symbol ToSymbol(string name)
		{
			return new XSharp.__Symbol(name);
		}

		/// <summary>
		/// Builds one nine-element row. The class, alias and field-class names become symbols, a
		/// null driver becomes NIL, and the ninth element is always 0.
		/// </summary>
		private static XSharp.__Usual ServerEntry(string serverClass, string alias, string fileName, int openMode, string fieldClass, string driver, bool lFlag1, bool lFlag2)
		{
			return new XSharp.__Array(new XSharp.__Usual[]
			{
				ToSymbol(serverClass),
				ToSymbol(alias),
				fileName,
				openMode,
				ToSymbol(fieldClass),
				driver == null ? XSharp.__Usual._NIL : (XSharp.__Usual)driver,
				lFlag1,
				lFlag2,
				0
			});
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "tableName" })]
		public static XSharp.__Usual openAdoTable(params XSharp.__Usual[] args)
		{
			// A call without arguments passes NIL on as the table name.
			XSharp.__Usual tableName = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;

			// An existing runtime connection is reused. Only when none is registered is a new one
			// opened and stored with AdoSetConnection, so later calls share it.
			Xs2Ado.AdoConnection oAdo = Xs2Ado_Runtime.Functions.AdoGetConnection();
			FehlerBox("Diese Funktion muss noch angepasst werden!");
			if (oAdo == null)
			{
				oAdo = new Xs2Ado.AdoConnection();
				oAdo.ConnectionString = "Provider=sqloledb.1;Trusted_Connection=yes;Persist SecurityInfo=False;Initial Catalog=PSBIB5;Data Source=dbserver.example\\SQLEXPRESS;";
				// OLE DB's Prompt property set to 2 lets the provider ask only for login details
				// the connection string does not supply.
				oAdo.Properties["Prompt"].Value = 2;
				oAdo.Open(XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL, XSharp.__Usual._NIL);
				oAdo.CursorLocation = 3; // adUseClient
				Xs2Ado_Runtime.Functions.AdoSetConnection(oAdo);
			}

			// The table name goes on as given, NIL included. The connection is boxed in a Usual
			// for psAdoServer.
			psAdoServer oTable = new psAdoServer(tableName, new XSharp.__Usual((object)oAdo), 1, 3, 2);
			return new XSharp.__Usual((object)oTable);
		}

		public static XSharp.__Usual getMedienFoto(string cMNummer)
		{
			// The global photo folder is joined directly with the trimmed number and ".jpg", so "
			// 123 " becomes the folder followed by "123.jpg".
			return brirevex.Functions.GetGlobal(m._dir_medienfotos) + XSharp.Core.Functions.AllTrim(cMNummer) + ".jpg";
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "cCommand", "lDisplayErrors" })]
		public static XSharp.__Usual adoExec(params XSharp.__Usual[] args)
		{
			int nArgs = args == null ? 0 : args.Length;
			XSharp.__Usual cCommand = nArgs >= 1 ? args[0] : XSharp.__Usual._NIL;
			XSharp.__Usual lDisplayErrors = nArgs >= 2 ? args[1] : XSharp.__Usual._NIL;

			Xs2Ado.AdoConnection oAdo;
			Xs2Ado.AdoCommand oCom;
			XSharp.__Usual lRet = true;
			string cErrorlog = "", sError = "";
			XSharp.__Usual oError;
			IntPtr fHandle;

			// Errors are shown unless the caller explicitly passes a value for lDisplayErrors.
			if (XSharp.RT.Functions.IsNil(lDisplayErrors))
			{
				lDisplayErrors = true;
			}

			// Swaps in an error block that breaks out, so a runtime error during the command
			// becomes an exception that the catch below logs. The application's own block, held in
			// the global errorblock, is put back afterwards.
			XSharp.RT.Functions.ErrorBlock(new FuncBlock(oErr => XSharp.RT.Functions._Break(oErr)));
			try
			{
				try
				{
					XSharp.Internal.CompilerServices.EnterBeginSequence();

					oAdo = (Xs2Ado.AdoConnection)XSharp.__Usual.ToObject(getAdoConnection());
					oCom = new Xs2Ado.AdoCommand();
					oCom.ActiveConnection = oAdo;
					oCom.CommandText = (string)cCommand;
					logWrite("AdoExec(): " + cCommand);
					// Execute writes into lRet by reference, but the next line sets it to TRUE
					// anyway. TRUE therefore means only that no error was raised.
					oCom.Execute(ref lRet, XSharp.__Usual._NIL, 0);
					lRet = true;
				}
				finally
				{
					XSharp.Internal.CompilerServices.ExitBeginSequence();
				}
			}
			catch (Exception ex)
			{
				// Whatever was thrown, oError ends up holding an Error object. A BREAK value is
				// unwrapped, an Error is taken as it is, and anything else is wrapped.
				if (ex is XSharp.Internal.WrappedException)
				{
					oError = new XSharp.__Usual((object)((XSharp.Internal.WrappedException)ex).Value);
				}
				else if (ex is XSharp.Error)
				{
					oError = new XSharp.__Usual((object)ex);
				}
				else
				{
					oError = new XSharp.__Usual((object)XSharp.Error.WrapRawException(ex));
				}

				lRet = false;
				// Fehlerprotokoll schreiben
				cErrorlog = (string)brirevex.Functions.GetGlobal(ToSymbol("adoerrorlogfile"));
				// A missing log file is created empty so FOpen2 can open it for writing. Seeking
				// to the end then appends each failure after the earlier ones.
				if (!XSharp.Core.Functions.File(cErrorlog))
				{
					XSharp.Core.Functions.FClose(XSharp.Core.Functions.FCreate(cErrorlog));
				}
				fHandle = XSharp.Core.Functions.FOpen2(cErrorlog, 1u);
				XSharp.RT.Functions.FSeek(fHandle, 0, 2); // FS_END
				object oErrorObject = XSharp.__Usual.ToObject(oError);
				// Each entry holds the command text, the error description, and the osCode and
				// SubCode values formatted with Str.
				sError = (string)("Befehl: " + "\r\n" + "\r\n" + cCommand + "\r\n" +
					"\r\n" + "\r\n" +
					"Fehler:" + "\r\n" +
					"\r\n" +
					XSharp.RT.Functions.IVarGet(oErrorObject, "description") + "\r\n" +
					"\r\n" +
					"-------------------" + "\r\n" +
					"Fehlernummer: " + XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(oErrorObject, "osCode")) + "\r\n" +
					"Sub-Fehler: " + XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(oErrorObject, "SubCode")));
				XSharp.Core.Functions.FWrite(fHandle, sError);
				XSharp.Core.Functions.FClose(fHandle);

				// zeige Fehler nur an, falls man es möchte
				if ((bool)lDisplayErrors)
				{
					// The same text written to the log is shown in a memo dialog, but only when
					// display is wanted.
					new dlgMemoField(XSharp.__Usual._NIL, sError).Show(3);
				}
			}
			// Reached on both the success path and the logged-failure path.
			XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)brirevex.Functions.GetGlobal(ToSymbol("errorblock")));
			return lRet;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "bsuch" })]
		public static XSharp.__Usual bpruef(params XSharp.__Usual[] args)
		{
			XSharp.__Usual bsuch = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;

			int nChkSum, nDigit, nVorMul, nSoll;
			string cBTest = "";

			// Returns TRUE without testing when the pruefziffer global is off, or when the
			// number's Val is empty, that is zero or not numeric.
			if (!(bool)brirevex.Functions.GetGlobal(ToSymbol("pruefziffer")) || XSharp.RT.Functions.Empty(XSharp.RT.Functions.Val((string)bsuch)))
			{
				return true;
			}

			/**********Vorbereitungen*************/

			nVorMul = (int)XSharp.RT.Functions.Len(brirevex.Functions.GetGlobal(ToSymbol("bnummerformat"))) - 1;
			nChkSum = 0;

			/**********testnummer sezen***********/

			cBTest = XSharp.Core.Functions.Left((string)bsuch, (uint)nVorMul);
			// nVorMul is one less than the length of the bnummerformat global and counts the
			// leading characters that are weighted. The character after them is the expected check
			// digit.
			nSoll = (int)XSharp.RT.Functions.Val(XSharp.RT.Functions.SubStr(bsuch, nVorMul + 1, 1));

			// Weights run from nVorMul down to 1. With a format length of 5 and input "12342", the
			// sum is 1·4 + 2·3 + 3·2 + 4·1 = 20.
			for (nDigit = 1; nDigit <= nVorMul; nDigit++)
			{
				nChkSum = nChkSum + (int)(XSharp.RT.Functions.Val(XSharp.RT.Functions.SubStr(cBTest, nDigit, 1)) * (nVorMul + 1 - nDigit));
			}

			// Continuing the example, 20 mod 11 is 9 and 11 − 9 = 2, which equals the fifth
			// character, so the result is TRUE. A remainder of 0 requires the digit 0. A remainder
			// of 1 would require 10, which one digit cannot give, so such numbers always fail.
			if (nSoll == (nChkSum % 11 == 0 ? 0 : 11 - (nChkSum % 11)))
			{
				return true;
			}

			return false;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static XSharp.__Usual dbServer_getIniGlobals(params XSharp.__Usual[] args)
		{
			GetIniGlobals();
			return XSharp.__Usual._NIL;
		}

		public static XSharp.__Usual defcod(int nCode)
		{
			/* Parameter prüfen */
			XSharp.__Array aMC = (XSharp.__Array)brirevex.Functions.GetGlobal(ToSymbol("amc"));
			// Any code outside 1 to the length of the amc global falls back to 1. With five
			// entries, 7 gives 1 and 3 stays 3.
			return (nCode < 1 || nCode > XSharp.RT.Functions.Len(aMC)) ? 1 : nCode;
		}

		public static string getAusleiherName(string cBNummer)
		{
			dbBenutzer oBnumber;
			string cName = "";

			oBnumber = new dbBenutzer();
			oBnumber.SetOrder("BNUMMER");
			// The name is taken only when the found record's trimmed BNUMMER equals the trimmed
			// input. A seek that lands on a different key therefore yields an empty string.
			if ((bool)oBnumber.Seek(XSharp.Core.Functions.AllTrim(cBNummer ?? "")) && XSharp.Core.Functions.AllTrim((string)oBnumber.FIELDGET("BNUMMER")) == XSharp.Core.Functions.AllTrim(cBNummer ?? ""))
			{
				cName = (string)oBnumber.getName();
			}
			// The table is opened just for this lookup and closed again before returning.
			oBnumber.Close();
			return cName;
		}

		public static XSharp.__Usual getMCode(int nMCode)
		{
			int nPos;
			XSharp.__Array aMC = (XSharp.__Array)brirevex.Functions.GetGlobal(ToSymbol("amc"));
			// AScan returns a 1-based position of the first entry whose nMCode equals the
			// requested code, or 0 if none does.
			nPos = (int)XSharp.RT.Functions.AScan(aMC, new XSharp.__Usual((object)new FuncBlock(x => XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(x), "nMCode") == nMCode)));
			if (nPos == 0)
			{
				// An unknown code gets a new "unbekannt" Mediencode with zeros and null dates
				// instead of NIL.
				return new XSharp.__Usual((object)new Mediencode("unbekannt", 0, 0, 0, XSharp.__Date.NullDate(), XSharp.__Date.NullDate(), 0, 0, 0, 0, false, 0));
			}
			else
			{
				// The array indexer counts from 0, which is why the 1-based position is reduced by
				// one.
				return aMC[nPos - 1];
			}
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public static XSharp.__Usual getServerList(params XSharp.__Usual[] args)
		{
			// A new array is built on every call, with 31 rows. The first 16 use driver DBFCDX and
			// the remaining 15 get NIL. Some file names differ from their alias, such as m_ablage,
			// statist, sachgru and statgru.
			return new XSharp.__Array(new XSharp.__Usual[]
			{
				ServerEntry("dbmedien", "medien", "medien", 2, "dbmedien", "DBFCDX", true, true),
				ServerEntry("dbbenutzer", "benutzer", "benutzer", 2, "dbbenutzer", "DBFCDX", true, true),
				ServerEntry("dbausleih", "ausleih", "ausleih", 1, "dbausleih", "DBFCDX", true, true),
				ServerEntry("dbgazetten", "gazetten", "gazetten", 2, "dbgazetten", "DBFCDX", true, true),
				ServerEntry("dbverlag", "verlag", "verlag", 3, "dbverlag", "DBFCDX", true, false),
				ServerEntry("dbemails", "email", "emails", 2, "dbemails", "DBFCDX", true, false),
				ServerEntry("dbswort", "swort", "swort", 3, "dbswort", "DBFCDX", true, true),
				ServerEntry("dbclient", "client", "client", 4, "dbclient", "DBFCDX", true, true),
				ServerEntry("dblizenz", "lizenz", "lizenz", 4, "dblizenz", "DBFCDX", true, true),
				ServerEntry("dbgebuehren", "gebuehren", "gebuehren", 4, "dbgebuehren", "DBFCDX", true, true),
				ServerEntry("dbhistory", "history", "history", 3, "dbhistory", "DBFCDX", true, false),
				ServerEntry("dbbestell", "bestell", "bestell", 3, "dbbestell", "DBFCDX", true, true),
				ServerEntry("dbmablage", "mablage", "m_ablage", 4, "dbmablage", "DBFCDX", true, false),
				ServerEntry("dbbablage", "bablage", "b_ablage", 4, "dbbablage", "DBFCDX", true, false),
				ServerEntry("dbantolin", "antolin", "antolin", 4, "dbantolin", "DBFCDX", false, false),
				ServerEntry("dbmediendbt", "mediendbt", "mediendbt", 2, "dbmediendbt", "DBFCDX", true, true),
				ServerEntry("dbnulltag", "nulltag", "nulltag", 3, "dbnulltag", null, true, true),
				ServerEntry("dbmcode", "mcode", "mcode", 4, "dbmcode", null, true, true),
				ServerEntry("dbsysdata", "sysdata", "sysdata", 4, "dbsysdata", null, true, true),
				ServerEntry("dbstatistik", "statistik", "statist", 3, "dbstatistik", null, true, true),
				ServerEntry("dbmab", "mab", "mab", 4, "dbmab", null, true, false),
				ServerEntry("dblesealter", "lesealter", "lesealter", 1, "dblesealter", null, true, false),
				ServerEntry("dbhyperlinks", "hyperlinks", "hyperlinks", 1, "dbhyperlinks", null, true, false),
				ServerEntry("dbsachgruppe", "sachgruppe", "sachgru", 4, "dbsachgru", null, true, true),
				ServerEntry("dbstatistikgruppe", "statistikgruppe", "statgru", 4, "dbstatgru", null, true, true),
				ServerEntry("dbliefer", "liefer", "liefer", 4, "dbliefer", null, true, true),
				ServerEntry("dbzustand", "zustand", "zustand", 4, "dbzustand", null, false, false),
				ServerEntry("dbsprache", "sprachen", "sprachen", 4, "dbsprache", null, false, false),
				ServerEntry("dbwortstop", "wortstop", "wortstop", 4, "dbwortstop", null, false, false),
				ServerEntry("dbzweigstellen", "zweigstellen", "zweigstellen", 4, "dbzweigstellen", null, false, false),
				ServerEntry("dbsynonyme", "synonyme", "synonyme", 4, "dbsynonyme", null, false, false)
			});
		}
	}
}

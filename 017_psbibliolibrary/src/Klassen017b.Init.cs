using System;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using Usual = XSharp.__Usual;

// Missing constructors and pieces of 017's catalogue-record import (MabTyp), cover download, pictures and servers.

/// <summary>
/// A downloaded catalogue record (file of Pool/Z3950Pool/InternetPool: first line "### MARC-Datensatz" or "### MAB-Datensatz",
/// then one field a line: MARC "245 10 $a Titel $b Untertitel", MAB "331  Titel"), read into the fields the media form takes over.
/// </summary>
public class MabTyp : VObject
{
	public Usual cAutor = "", cTitel = "", cUTitel = "", cVerlag = "", cEJahr = "", cSeiten = "", cBand = "",
		cSignatur = "", cInhalt = "", cKurzbeschreibung = "", cISBN = "";
	public Usual aSWort = new __Array();
	public Usual aMabRecord = new __Array();
	public Usual nImportTyp = 0;
	protected string cFile = "";

	// (cFile, lZack, nImportTyp, NULL, NULL, NULL) as getMabObjectFromInternet calls it: nImportTyp 3 = MARC; the file's
	// first line decides when it names its format
	public MabTyp(string cDatei, bool lZack, int nTyp, object o4 = null, object o5 = null, object o6 = null)
	{
		cFile = cDatei ?? "";
		nImportTyp = nTyp;
		string[] aZeilen = System.IO.File.Exists(cFile) ? System.IO.File.ReadAllLines(cFile) : new string[0];
		string cKopf = aZeilen.Length > 0 ? aZeilen[0] : "";
		if (cKopf.StartsWith("### MARC"))
		{
			nImportTyp = 3;
		}
		else if (cKopf.StartsWith("### MAB"))
		{
			nImportTyp = 1;
		}
	}

	private __Array Zeilen()
	{
		__Array a = new __Array();
		if (System.IO.File.Exists(cFile))
		{
			foreach (string cZeile in System.IO.File.ReadAllLines(cFile))
			{
				if (cZeile.Length >= 3 && char.IsDigit(cZeile[0]) && char.IsDigit(cZeile[1]) && char.IsDigit(cZeile[2]))
				{
					a.Add(cZeile.TrimEnd());
				}
			}
		}
		return a;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual Usual mabLoad_usmarc(params Usual[] args)
	{
		aMabRecord = Zeilen();
		return true;
	}

	[ClipperCallingConvention(new string[] { "lZack" })]
	public virtual Usual mabLoad_zack(params Usual[] args)
	{
		aMabRecord = Zeilen();
		return true;
	}

	private static string Tag(string cZeile) => cZeile.Substring(0, 3);

	// MARC 21: 100/700 $a Autor, 245 $a/$b Titel/Untertitel, 260/264 $b/$c Verlag/Jahr, 300 $a Seiten, 490 $v Band,
	// 020 $a ISBN, 505 $a Inhalt, 520 $a Kurzbeschreibung, 650/689 $a Schlagwörter, 082/084 $a Signatur
	[ClipperCallingConvention(new string[] { "aRecord" })]
	public virtual Usual fillUSMarcObject(params Usual[] args)
	{
		__Array aRec = args != null && args.Length > 0 && IsArray(args[0]) ? (__Array)args[0] : (__Array)aMabRecord;
		__Array aWorte = new __Array();
		foreach (Usual u in aRec)
		{
			string z = (string)u;
			string t = Tag(z);
			string a = c.Functions.getMarcToken("a", z);
			switch (t)
			{
				case "100": if (Empty(cAutor)) cAutor = a; break;
				case "700": if (Empty(cAutor)) cAutor = a; break;
				case "245": cTitel = a; cUTitel = c.Functions.getMarcToken("b", z); break;
				case "260": case "264": if (Empty(cVerlag)) { cVerlag = c.Functions.getMarcToken("b", z); cEJahr = c.Functions.getMarcToken("c", z); } break;
				case "300": cSeiten = a; break;
				case "490": cBand = c.Functions.getMarcToken("v", z); break;
				case "020": if (Empty(cISBN)) cISBN = a; break;
				case "505": cInhalt = a; break;
				case "520": cKurzbeschreibung = a; break;
				case "082": case "084": if (Empty(cSignatur)) cSignatur = a; break;
				case "650": case "689": if (a != "" && AScan(aWorte, a) == 0) aWorte.Add(a); break;
			}
		}
		aSWort = aWorte;
		return true;
	}

	// MAB2: 100 Autor, 331 Titel, 335 Untertitel, 412 Verlag, 425 Jahr, 433 Seiten, 089 Band, 540 ISBN,
	// 517 Inhalt, 750 Kurzbeschreibung, 902/907 Schlagwörter, 700 Signatur; the text follows tag and indicator
	[ClipperCallingConvention(new string[] { "aRecord" })]
	public virtual Usual fillMabObject(params Usual[] args)
	{
		__Array aRec = args != null && args.Length > 0 && IsArray(args[0]) ? (__Array)args[0] : (__Array)aMabRecord;
		__Array aWorte = new __Array();
		foreach (Usual u in aRec)
		{
			string z = (string)u;
			string t = Tag(z);
			string w = z.Length > 5 ? z.Substring(5).Trim() : "";
			switch (t)
			{
				case "100": if (Empty(cAutor)) cAutor = w; break;
				case "331": cTitel = w; break;
				case "335": cUTitel = w; break;
				case "412": cVerlag = w; break;
				case "425": cEJahr = w; break;
				case "433": cSeiten = w; break;
				case "089": cBand = w; break;
				case "540": if (Empty(cISBN)) cISBN = w; break;
				case "517": cInhalt = w; break;
				case "750": cKurzbeschreibung = w; break;
				case "700": if (Empty(cSignatur)) cSignatur = w; break;
				case "902": case "907": if (w != "" && AScan(aWorte, w) == 0) aWorte.Add(w); break;
			}
		}
		aSWort = aWorte;
		return true;
	}
}

namespace Snapshot_Maker
{
	/// <summary>Stand-in for the webcam snapshot tool (a device): there is no camera here, so it takes no picture and answers Cancel.</summary>
	public class WebcamForm
	{
		public string cZielDatei;
		public string Text;

		public WebcamForm(Usual cFile, Usual cCaption)
		{
			cZielDatei = IsString(cFile) ? (string)cFile : "";
			Text = IsString(cCaption) ? (string)cCaption : "";
		}

		public System.Windows.Forms.DialogResult ShowDialog() => System.Windows.Forms.DialogResult.Cancel;
	}
}

namespace c
{
	public static partial class Functions
	{
		/// <summary>
		/// Loads the cover of an ISBN from the address in setting BUCHCOVER_URL ("{ISBN}" stands for the ISBN without hyphens)
		/// into the media photo of cMNummer; TRUE when a picture came. Without an address nothing is looked up.
		/// </summary>
		public static unsafe Usual completeBookCover(Usual cISBN, Usual cMNummer, Usual lSilent)
		{
			string cNummer = AllTrim(AsString(cISBN)).Replace("-", "");
			string cURL = AllTrim(AsString(psQueryRTRegString("BUCHCOVER_URL", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE)));
			if (cNummer == "" || cURL == "" || Empty(cMNummer))
			{
				return false;
			}
			try
			{
				byte[] aDaten;
				using (var oClient = new System.Net.WebClient())
				{
					aDaten = oClient.DownloadData(cURL.Replace("{ISBN}", cNummer));
				}
				// nur Bilder: JPEG, PNG, GIF (kleine Platzhalter-Antworten zählen nicht)
				bool lBild = aDaten.Length > 100 && ((aDaten[0] == 0xFF && aDaten[1] == 0xD8) || (aDaten[0] == 0x89 && aDaten[1] == 0x50) || (aDaten[0] == 0x47 && aDaten[1] == 0x49));
				if (!lBild)
				{
					return false;
				}
				string cZiel = AsString(getMedienFoto(AllTrim(AsString(cMNummer))));
				string cOrdner = System.IO.Path.GetDirectoryName(cZiel);
				if (!string.IsNullOrEmpty(cOrdner))
				{
					System.IO.Directory.CreateDirectory(cOrdner);
				}
				System.IO.File.WriteAllBytes(cZiel, aDaten);
				return true;
			}
			catch (Exception e)
			{
				logWrite("completeBookCover " + cNummer + ": " + e.Message);
				if (!(IsLogic(lSilent) && (bool)lSilent))
				{
					FehlerBox("Das Buchcover konnte nicht geladen werden: " + e.Message);
				}
				return false;
			}
		}

		/// <summary>A bitmap handle from a DIB held in a string (bBrowser's picture helper); 0 without a screen to draw on.</summary>
		public static IntPtr bimgCreateBitmapFromDibString(Usual hDC, Usual cDib) => IntPtr.Zero;
	}
}

public unsafe partial class bBitmap
{
	protected void* hBitmap;

	[ClipperCallingConvention(new string[] { "hBitmap" })]
	public bBitmap(params Usual[] args) : base("BBITMAP")
	{
		if (args != null && args.Length > 0)
		{
			SetHandle(args[0]);
		}
	}
}

public partial class myCHttp
{
	[ClipperCallingConvention(new string[] { "cCaption", "nPort", "lNoOpen" })]
	public myCHttp(params Usual[] args) : base(args) { }
}

public partial class Z3950Pool
{
	// (cTargetFile, oOwner): the servers of table z3950 and the yaz paths
	[ClipperCallingConvention(new string[] { "cTargetFile", "oOwner" })]
	public Z3950Pool(params Usual[] args) : base(args != null && args.Length > 0 ? args[0] : Usual._NIL)
	{
		if (args != null && args.Length > 1)
		{
			oOwner = args[1];
		}
		loadZ3950Server();
	}
}

public partial class InternetPool
{
	// (cTargetFile, oOwner): the catalogue service of setting ONLINE_KAT_URL over HTTP (through the proxy settings)
	[ClipperCallingConvention(new string[] { "cTargetFile", "oOwner" })]
	public unsafe InternetPool(params Usual[] args) : base(args != null && args.Length > 0 ? args[0] : Usual._NIL)
	{
		if (args != null && args.Length > 1)
		{
			oOwner = args[1];
		}
		cSelnovioServerURL = AllTrim(AsString(c.Functions.psQueryRTRegString("ONLINE_KAT_URL", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE)));
		cServerURL = cSelnovioServerURL;
		oHTTP = new myCHttp2("netOPAC", nPort);
	}
}

public partial class dbZ3950
{
	[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
	public dbZ3950(params Usual[] args) : base(args) { }
}

public partial class dbMedienDBT
{
	// (NIL): the whole table MEDIENDBT
	[ClipperCallingConvention(new string[] { "lShare" })]
	public dbMedienDBT(params Usual[] args) : base(args) { }
}

public partial class dbAusleih
{
	// geplante Mahntermine der aktuellen Ausleihe, von ihrem Rückgabedatum aus
	private Ausleihtage MahnTage()
	{
		var o = new Ausleihtage();
		o.BerechneMahndaten(FIELDGET(m._rdatum));
		return o;
	}

	public virtual Usual Mahndat1 => MahnTage().dMahndat1;
	public virtual Usual Mahndat2 => MahnTage().dMahndat2;
	public virtual Usual Mahndat3 => MahnTage().dMahndat3;
}

public partial class sleSelnovio
{
	// VO's protected members of a SingleLineEdit: no picture editing here (oEditString NULL), the focus selection from FocusSelect
	protected bool lAllowSelection;
	protected VO.__FormattedString oEditString => null;
	protected ushort wFocusSel => IsNumeric(this.FocusSelect) ? (ushort)(int)this.FocusSelect : (ushort)0;

	// Edit-Hinweis (EM_SHOWBALLOONTIP): hier als Tooltip des Eingabefelds
	public virtual Usual ShowEditBalloonTip(Usual cTitel, Usual cText, Usual nIcon)
	{
		this.ToolTipText = AsString(cTitel) + ": " + AsString(cText);
		return true;
	}
}

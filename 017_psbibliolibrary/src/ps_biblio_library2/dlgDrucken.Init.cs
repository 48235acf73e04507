/*
 * Builds the print dialog and, in dlgDrucken's constructor, binds it to the rows to print. The
 * server comes from args[1], the template folder from Vorlagenordner plus an optional subfolder,
 * and the marked rows from the server's aSelection when it offers one. The filter text states how
 * many rows will print, and AktualisiereAnzeige is called only after cUnterPfad and aSelection are
 * set.
 */
using System;
using System.IO;
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;

/// <summary>Controls of the print dialog: the templates (list box), lists or labels, preview, the template buttons.</summary>
public partial class dlgDrucken_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgDrucken_vo(params __Usual[] args) : base(args)
	{
		// Full-width texts start at x 8 and are 600 wide; below them, the template list (8 to 308)
		// and the preview (320 to 608) share that width.
		oDCfixHeadline = Dialoghilfe.Benannt(new FixedText(this, 100, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(600, 22), "Drucken"), "fixHeadline", "Drucken");
		oDCfixBeschreibung = Dialoghilfe.Benannt(new FixedText(this, 101, Dialoghilfe.Punkt(8, 32), Dialoghilfe.Groesse(600, 36), "Wählen Sie eine Listen- oder Etikettenvorlage und klicken Sie auf \"Drucken\"."), "fixBeschreibung", "Wählen Sie eine Listen- oder Etikettenvorlage und klicken Sie auf \"Drucken\".");
		oDCfrm1 = new GroupBox(this, 102, new Point(8, 76), new Dimension(600, 52), "Art der Vorlage");
		oDCfrm1.HyperLabel = new HyperLabel(new __Symbol("frm1"), "Art der Vorlage", "", "");
		// Both radio buttons sit inside the group box, which spans y 76 to 128.
		oCCrdbListen = new RadioButton(this, 103, new Point(20, 96), new Dimension(120, 22), "&Listen");
		oCCrdbListen.HyperLabel = new HyperLabel(new __Symbol("rdbListen"), "&Listen", "", "");
		oCCrdbEtiketten = new RadioButton(this, 104, new Point(160, 96), new Dimension(120, 22), "&Etiketten");
		oCCrdbEtiketten.HyperLabel = new HyperLabel(new __Symbol("rdbEtiketten"), "&Etiketten", "", "");
		oDCtxt1 = Dialoghilfe.Benannt(new FixedText(this, 105, Dialoghilfe.Punkt(8, 136), Dialoghilfe.Groesse(300, 20), "Vorlagen:"), "txt1", "Vorlagen:");
		oDClstVorlagen = new ListBox(this, 106, new Point(8, 158), new Dimension(300, 260));
		oDClstVorlagen.HyperLabel = new HyperLabel(new __Symbol("lstVorlagen"), "", "", "");
		oDCcusPreview = new ccImage(this, 107, new Point(320, 136), new Dimension(288, 282));
		oDCcusPreview.HyperLabel = new HyperLabel(new __Symbol("cusPreview"), "", "", "");
		oDCfixFilter = Dialoghilfe.Benannt(new FixedText(this, 108, Dialoghilfe.Punkt(8, 426), Dialoghilfe.Groesse(600, 20), ""), "fixFilter", "");
		// Neu, Bearbeiten and Löschen step by 104 (96 wide plus 8); Drucken and Abbrechen close
		// the row at 608, the right edge of the texts.
		oCCpshNeu = Dialoghilfe.Knopf(this, 109, 8, 454, "pshNeu", "&Neu", 96, 26);
		oCCpshBearbeiten = Dialoghilfe.Knopf(this, 110, 112, 454, "pshBearbeiten", "&Bearbeiten", 96, 26);
		oCCpshLoeschen = Dialoghilfe.Knopf(this, 111, 216, 454, "pshLoeschen", "&Löschen", 96, 26);
		oCCpshDrucken = Dialoghilfe.Knopf(this, 112, 408, 454, "pshDrucken", "&Drucken", 96, 26);
		oCCpshAbbrechen = Dialoghilfe.Knopf(this, 113, 512, 454, "pshAbbrechen", "&Abbrechen", 96, 26);
		this.Caption = "Listen und Etiketten drucken";
		this.Size = new Dimension(624, 520);
	}
}

namespace ps_biblio_library2
{
	/// <summary>
	/// dlgDrucken{oOwner, oServer, cUnterPfad, lModal}: prints the rows of oServer (its aSelection when rows are marked)
	/// with a template from the template folder (setting DIR_DRUCKVORLAGEN) plus cUnterPfad, e.g. "netOPAC\".
	/// </summary>
	public partial class dlgDrucken
	{
		private static readonly __Symbol DIR_DRUCKVORLAGEN = new __Symbol("DIR_DRUCKVORLAGEN");

		/// <summary>
		/// The dialog is modal unless args[3] is a logic false; NIL or any non-logic value means
		/// modal.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oOwner", "oServer", "cUnterPfad", "lModal" })]
		public dlgDrucken(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgDrucken", IsLogic(Dialoghilfe.Argument(args, 3)) ? Dialoghilfe.Argument(args, 3) : (__Usual)true)
		{
			__Usual cUnter = Dialoghilfe.Argument(args, 2);
			oServer = __Usual.ToObject(Dialoghilfe.Argument(args, 1)) as DataServer;
			// The subfolder's backslashes become the system separator, and a missing trailing
			// separator is added below. For example, a folder ending in "Druckvorlagen/" and
			// "netOPAC\" give "Druckvorlagen/netOPAC/" where the separator is "/".
			cUnterPfad = Vorlagenordner() + (IsString(cUnter) ? Pfad((string)cUnter) : "");
			if (cUnterPfad.Length > 0 && !cUnterPfad.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				cUnterPfad += Path.DirectorySeparatorChar;
			}
			// aSelection stays null when there is no server, when the server has no aSelection
			// access, or when its value is no __Array.
			aSelection = oServer != null && IsAccess(oServer, "aSelection") ? __Usual.ToObject(IVarGet(oServer, "aSelection")) as __Array : null;

			if (oServer != null)
			{
				// A non-empty selection counts its entries; otherwise RecCount counts all rows.
				// With 3 of 120 rows marked this reads "die 3 markierten", with none marked "alle
				// 120". Without a server the filter text stays empty.
				int nAnzahl = aSelection != null && aSelection.Length > 0 ? (int)aSelection.Length : (int)oServer.RecCount;
				oDCfixFilter.Caption = aSelection != null && aSelection.Length > 0
					? "Es werden die " + NTrim(nAnzahl) + " markierten Datensätze gedruckt."
					: "Es werden alle " + NTrim(nAnzahl) + " Datensätze gedruckt.";
			}
			AktualisiereAnzeige();
		}

		// Ordner der Druckvorlagen: globale Einstellung DIR_DRUCKVORLAGEN (bzw. gleichnamiger INI-Eintrag), sonst
		// "Druckvorlagen" neben dem Programm
		private static string Vorlagenordner()
		{
			// A value that is not a string, or is blank after trimming, falls through to the next
			// source.
			__Usual uDir = brirevex.Functions.GetGlobal(DIR_DRUCKVORLAGEN);
			string cDir = IsString(uDir) ? AllTrim((string)uDir) : "";
			if (cDir.Length == 0)
			{
				__Usual uIni = c.Functions.psQueryRTRegString("DIR_DRUCKVORLAGEN");
				cDir = IsString(uIni) ? AllTrim((string)uIni) : "";
			}
			if (cDir.Length == 0)
			{
				cDir = Path.Combine(WorkDir(), "Druckvorlagen");
			}
			// Separators are normalised before the trailing one is added, so the result always
			// ends with the system separator.
			cDir = Pfad(cDir);
			return cDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? cDir : cDir + Path.DirectorySeparatorChar;
		}

		// Pfadtrenner des Systems statt "\"
		private static string Pfad(string cPfad)
		{
			// Only backslashes are replaced; where the separator is already "\" the path comes
			// back as given.
			return cPfad.Replace('\\', Path.DirectorySeparatorChar);
		}

	}
}

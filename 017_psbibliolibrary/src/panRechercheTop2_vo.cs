/*
 * Builds the search window's top pane and its three tab pages in code. The pane holds the tab
 * control, the search, examples and close buttons, and the hit, status and hint texts; each page
 * adds its own input controls. panRechercheTop works with the page symbols, control names and
 * combo lists set here: it selects tabs by these symbols, restores combo positions into these
 * lists and focuses these fields. Page 2 fills its keyword field from a picker dialog fed by a
 * query over SWORT. Page 3 builds its rows of combos through one helper.
 */
#pragma warning disable 1591

using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

/// <summary>
/// The panRechercheTop2_vo pane of the search window: a tab control with the pages full text (TAB1),
/// keywords (TAB2) and expert search (TAB3), the search/examples/close buttons and the hit, status and hint texts.
/// </summary>
public class panRechercheTop2_vo : dlgWindow
{
	public VO.TabControl oDCtabSuche;
	public PANRECHERCHETOP_TAB1 oTPPANRECHERCHETOP_TAB1;
	public PANRECHERCHETOP_TAB2 oTPPANRECHERCHETOP_TAB2;
	public PANRECHERCHETOP_TAB3 oTPPANRECHERCHETOP_TAB3;
	public VO.PushButton oCCpshSuchen;
	public VO.PushButton oCCpshBeispiele;
	public VO.PushButton oCCpshSchliessen;
	public VO.FixedText oDCfixTreffer;
	public VO.FixedText oDCfixSuchstatus;
	public VO.FixedText oDCfixHinweis;

	[ClipperCallingConvention(new string[] { "oOwner" })]
	public panRechercheTop2_vo(params __Usual[] args) : base((args != null && args.Length > 0) ? args[0] : __Usual._NIL, "panRechercheTop", false)
	{
		this.Caption = "Recherche";

		// This pane's controls use ids 1000–1006, and the pages use the 1100s, 1200s and 1300s.
		oDCtabSuche = new VO.TabControl(this, 1000, new VO.Point(8, 8), new VO.Dimension(620, 150));
		oDCtabSuche.HyperLabel = new VO.HyperLabel(new __Symbol("tabSuche"), "", "", "");

		oTPPANRECHERCHETOP_TAB1 = new PANRECHERCHETOP_TAB1(this);
		// The three page symbols must match the names resetSuche compares with SelectedTab and the
		// names ladeVoreinstellungen passes to SelectTab.
		oDCtabSuche.AppendTab(new __Symbol("PANRECHERCHETOP_TAB1"), "Volltextsuche", oTPPANRECHERCHETOP_TAB1, 0);
		oTPPANRECHERCHETOP_TAB2 = new PANRECHERCHETOP_TAB2(this);
		oDCtabSuche.AppendTab(new __Symbol("PANRECHERCHETOP_TAB2"), "Schlagwortsuche", oTPPANRECHERCHETOP_TAB2, 0);
		oTPPANRECHERCHETOP_TAB3 = new PANRECHERCHETOP_TAB3(this);
		oDCtabSuche.AppendTab(new __Symbol("PANRECHERCHETOP_TAB3"), "Profisuche", oTPPANRECHERCHETOP_TAB3, 0);
		// TAB1 is the start page; ladeVoreinstellungen may then bring the tab stored from the last
		// session to the front.
		oDCtabSuche.SelectTab(new __Symbol("PANRECHERCHETOP_TAB1"));

		// The buttons stack at x 640 in steps of 32 (16, 48, 80) and are 26 high, leaving 6 px
		// between them; the hit and status texts follow at 114 and 138.
		oCCpshSuchen = new VO.PushButton(this, 1001, new VO.Point(640, 16), new VO.Dimension(110, 26), "&Suchen");
		oCCpshSuchen.HyperLabel = new VO.HyperLabel(new __Symbol("pshSuchen"), "&Suchen", "Suche starten (Enter)", "");
		oCCpshBeispiele = new VO.PushButton(this, 1002, new VO.Point(640, 48), new VO.Dimension(110, 26), "&Beispiele");
		oCCpshBeispiele.HyperLabel = new VO.HyperLabel(new __Symbol("pshBeispiele"), "&Beispiele", "Beispiele zur Recherche", "");
		oCCpshSchliessen = new VO.PushButton(this, 1003, new VO.Point(640, 80), new VO.Dimension(110, 26), "S&chließen");
		oCCpshSchliessen.HyperLabel = new VO.HyperLabel(new __Symbol("pshSchliessen"), "S&chließen", "Recherche schließen", "");

		oDCfixTreffer = new VO.FixedText(this, 1004, new VO.Point(640, 114), new VO.Dimension(200, 20), "");
		oDCfixTreffer.HyperLabel = new VO.HyperLabel(new __Symbol("fixTreffer"), "", "", "");
		oDCfixSuchstatus = new VO.FixedText(this, 1005, new VO.Point(640, 138), new VO.Dimension(200, 20), "");
		oDCfixSuchstatus.HyperLabel = new VO.HyperLabel(new __Symbol("fixSuchstatus"), "", "", "");
		// The hint spans the tab control's width (8 to 628) just below it: the tab ends at 8 + 150
		// = 158, and the hint starts at 164.
		oDCfixHinweis = new VO.FixedText(this, 1006, new VO.Point(8, 164), new VO.Dimension(620, 34), "");
		oDCfixHinweis.HyperLabel = new VO.HyperLabel(new __Symbol("fixHinweis"), "", "", "");
	}
}

/// <summary>Page 1: full text search over author, title, subtitle, keywords, contents and summary.</summary>
public class PANRECHERCHETOP_TAB1 : dlgWindow
{
	/// <summary>
	/// resetSuche sets lEscapeAkzeptieren on this field and gives it the focus whenever TAB1 or an
	/// unknown tab is in front.
	/// </summary>
	public sleRecherche oDCsleVolltext;
	public VO.RadioButton oCCrdbAlle;
	public VO.RadioButton oCCrdbEines;
	public VO.FixedText oDCfixVolltext;

	[ClipperCallingConvention(new string[] { "oOwner" })]
	public PANRECHERCHETOP_TAB1(params __Usual[] args) : base((args != null && args.Length > 0) ? args[0] : __Usual._NIL, "PANRECHERCHETOP_TAB1", false)
	{
		oDCfixVolltext = new VO.FixedText(this, 1100, new VO.Point(8, 12), new VO.Dimension(120, 20), "Suchbegriffe:");
		oDCsleVolltext = new sleRecherche(this, 1101, new VO.Point(130, 10), new VO.Dimension(460, 22));
		oDCsleVolltext.HyperLabel = new VO.HyperLabel(new __Symbol("sleVolltext"), "Suchbegriffe", "Wörter aus Autor, Titel, Untertitel, Schlagwörtern, Inhalt oder Kurzbeschreibung", "");
		oCCrdbAlle = new VO.RadioButton(this, 1102, new VO.Point(130, 44), new VO.Dimension(220, 20), "alle Wörter müssen vorkommen");
		oCCrdbAlle.HyperLabel = new VO.HyperLabel(new __Symbol("rdbAlle"), "alle Wörter müssen vorkommen", "", "");
		oCCrdbEines = new VO.RadioButton(this, 1103, new VO.Point(360, 44), new VO.Dimension(220, 20), "eines der Wörter genügt");
		oCCrdbEines.HyperLabel = new VO.HyperLabel(new __Symbol("rdbEines"), "eines der Wörter genügt", "", "");
		// Preselects the "all words" mode; the other radio button starts unpressed.
		oCCrdbAlle.Pressed = true;
	}
}

/// <summary>Page 2: keyword search (table SWORT), all or any of the keywords, keyword picker.</summary>
public class PANRECHERCHETOP_TAB2 : dlgWindow
{
	public sleRecherche oDCsleSchlagwort;
	public VO.RadioButton oCCrdbAlle;
	public VO.RadioButton oCCrdbEines;
	public VO.PushButton oCCpshSchlagwoerter;
	public VO.FixedText oDCfixSchlagwort;

	[ClipperCallingConvention(new string[] { "oOwner" })]
	public PANRECHERCHETOP_TAB2(params __Usual[] args) : base((args != null && args.Length > 0) ? args[0] : __Usual._NIL, "PANRECHERCHETOP_TAB2", false)
	{
		oDCfixSchlagwort = new VO.FixedText(this, 1200, new VO.Point(8, 12), new VO.Dimension(120, 20), "Schlagwörter:");
		oDCsleSchlagwort = new sleRecherche(this, 1201, new VO.Point(130, 10), new VO.Dimension(400, 22));
		oDCsleSchlagwort.HyperLabel = new VO.HyperLabel(new __Symbol("sleSchlagwort"), "Schlagwörter", "Schlagwörter, durch Komma getrennt", "");
		// The button's name pshSchlagwoerter matches the method of this page below, which is the
		// method VO calls when the button is clicked.
		oCCpshSchlagwoerter = new VO.PushButton(this, 1202, new VO.Point(540, 9), new VO.Dimension(50, 24), "...");
		oCCpshSchlagwoerter.HyperLabel = new VO.HyperLabel(new __Symbol("pshSchlagwoerter"), "...", "Schlagwort aus der Liste wählen", "");
		oCCrdbAlle = new VO.RadioButton(this, 1203, new VO.Point(130, 44), new VO.Dimension(220, 20), "alle Schlagwörter");
		oCCrdbAlle.HyperLabel = new VO.HyperLabel(new __Symbol("rdbAlle"), "alle Schlagwörter", "", "");
		oCCrdbEines = new VO.RadioButton(this, 1204, new VO.Point(360, 44), new VO.Dimension(220, 20), "eines der Schlagwörter");
		oCCrdbEines.HyperLabel = new VO.HyperLabel(new __Symbol("rdbEines"), "eines der Schlagwörter", "", "");
		oCCrdbAlle.Pressed = true;
	}

	/// <summary>Picks a keyword from the SWORT list and appends it to the keywords typed so far.</summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshSchlagwoerter(params __Usual[] args)
	{
		// DISTINCT and ORDER BY give the picker each keyword once, in alphabetical order.
		psAdoServer oServer = new psAdoServer("SELECT DISTINCT WORT FROM SWORT ORDER BY WORT");
		// The dialog class is created by its name, with this page as owner and the server as its
		// data.
		__Usual oDlg = CreateInstance(new __Symbol("dlgSwortRechercheAuswahl"), new __Usual(this), new __Usual(oServer));
		Send(oDlg, "Show");
		// Only a string result counts; NIL or any other type leaves cWort empty, and the field
		// stays unchanged.
		string cWort = IsString(IVarGet(__Usual.ToObject(oDlg), "resultString")) ? XSharp.Core.Functions.AllTrim((string)IVarGet(__Usual.ToObject(oDlg), "resultString")) : "";
		if (cWort != "")
		{
			string cBisher = XSharp.Core.Functions.AllTrim((string)oDCsleSchlagwort.CurrentText);
			// Keywords are joined by a bare comma, as the field's hint asks: "Krimi" plus "Reise"
			// gives "Krimi,Reise", and an empty field gives just "Reise".
			oDCsleSchlagwort.CurrentText = cBisher == "" ? cWort : cBisher + "," + cWort;
		}
		// The server is closed only after the result has been read, since the dialog was given
		// this server.
		oServer.Close();
		// Focus returns to the keyword field whether or not a keyword was chosen.
		oDCsleSchlagwort.SetFocus();
		return __Usual._NIL;
	}
}

/// <summary>Page 3: expert search, up to three rows of field, operator and value joined by AND/OR.</summary>
public class PANRECHERCHETOP_TAB3 : dlgWindow
{
	/// <summary>
	/// Row n is the field combo, the operator combo, the value combo (…_Suche) and, for rows 1 and
	/// 2 only, the AND/OR combo joining it to the next row.
	/// </summary>
	public cmbSelnovio oDCcmbFeld1;
	public cmbSelnovio oDCcmbOp1;
	public cmbSelnovio oDCcmbFeld1_Suche;
	public cmbSelnovio oDCcmbBool1;
	public cmbSelnovio oDCcmbFeld2;
	public cmbSelnovio oDCcmbOp2;
	public cmbSelnovio oDCcmbFeld2_Suche;
	public cmbSelnovio oDCcmbBool2;
	public cmbSelnovio oDCcmbFeld3;
	public cmbSelnovio oDCcmbOp3;
	public cmbSelnovio oDCcmbFeld3_Suche;

	/// <summary>The searchable columns of medien_meta: {caption, {expression, type C/N/D}}.</summary>
	public static __Array SuchFelder()
	{
		// Each entry is {caption, {expression, xBase type letter C/N/D}}. The list position is
		// what ladeVoreinstellungen restores, so reordering entries changes the meaning of stored
		// settings. A new array is built on each call, so each field combo gets its own copy.
		return new __Array(new __Usual[] {
			new __Array(new __Usual[] { "Titel", new __Array(new __Usual[] { "TITEL", "C" }) }),
			new __Array(new __Usual[] { "Autor", new __Array(new __Usual[] { "AUTOR", "C" }) }),
			new __Array(new __Usual[] { "Untertitel", new __Array(new __Usual[] { "UTITEL", "C" }) }),
			new __Array(new __Usual[] { "Schlagwörter", new __Array(new __Usual[] { "SWOERTER", "C" }) }),
			new __Array(new __Usual[] { "Verlag", new __Array(new __Usual[] { "VERLAG", "C" }) }),
			new __Array(new __Usual[] { "ISBN", new __Array(new __Usual[] { "ISBN", "C" }) }),
			new __Array(new __Usual[] { "Signatur", new __Array(new __Usual[] { "SIG", "C" }) }),
			new __Array(new __Usual[] { "Medien-Nr.", new __Array(new __Usual[] { "MNUMMER", "C" }) }),
			new __Array(new __Usual[] { "Erscheinungsjahr", new __Array(new __Usual[] { "EJAHR", "N" }) }),
			new __Array(new __Usual[] { "Zugangsdatum", new __Array(new __Usual[] { "ZUDATUM", "D" }) }),
			new __Array(new __Usual[] { "letzte Ausleihe", new __Array(new __Usual[] { "LDATUM", "D" }) }),
			new __Array(new __Usual[] { "Sachgruppe", new __Array(new __Usual[] { "SACHGRUPPE", "C" }) }),
			new __Array(new __Usual[] { "Statistikgruppe", new __Array(new __Usual[] { "STATGRUPPE", "C" }) }),
			new __Array(new __Usual[] { "Medienart", new __Array(new __Usual[] { "MEDIENART", "C" }) }),
			new __Array(new __Usual[] { "Lesealter", new __Array(new __Usual[] { "LESEALTER", "C" }) }),
			new __Array(new __Usual[] { "Zweigstelle", new __Array(new __Usual[] { "ZWSTNAME", "C" }) }),
			new __Array(new __Usual[] { "Standort", new __Array(new __Usual[] { "STANDORT", "C" }) }),
			new __Array(new __Usual[] { "Sprache", new __Array(new __Usual[] { "SPRBESCHR", "C" }) }),
			new __Array(new __Usual[] { "Auflage", new __Array(new __Usual[] { "AUFLAGE", "C" }) }),
			new __Array(new __Usual[] { "Seitenzahl", new __Array(new __Usual[] { "SZAHL", "N" }) }),
			new __Array(new __Usual[] { "Preis", new __Array(new __Usual[] { "PREIS", "N" }) }),
			new __Array(new __Usual[] { "Kurzbeschreibung", new __Array(new __Usual[] { "KURZBESCHR", "C" }) }),
			new __Array(new __Usual[] { "Inhaltsangabe", new __Array(new __Usual[] { "INHALT", "C" }) })
		});
	}

	/// <summary>The operators as AssembleSearchString reads them.</summary>
	public static __Array Operatoren()
	{
		// Pairs of {caption, operator}. As with the fields, stored positions index into this
		// order, and position 1 ("enthält", $) is the default.
		return new __Array(new __Usual[] {
			new __Array(new __Usual[] { "enthält", "$" }),
			new __Array(new __Usual[] { "beginnt mit", "=" }),
			new __Array(new __Usual[] { "ist gleich", "==" }),
			new __Array(new __Usual[] { "kleiner als", "<" }),
			new __Array(new __Usual[] { "größer als", ">" }),
			new __Array(new __Usual[] { "kleiner/gleich", "<=" }),
			new __Array(new __Usual[] { "größer/gleich", ">=" }),
			new __Array(new __Usual[] { "ungleich", "<>" })
		});
	}

	public static __Array Verknuepfungen()
	{
		// Each value has a blank on both sides, so it can stand between two conditions as it is.
		return new __Array(new __Usual[] {
			new __Array(new __Usual[] { "UND", " AND " }),
			new __Array(new __Usual[] { "ODER", " OR " })
		});
	}

	[ClipperCallingConvention(new string[] { "oOwner" })]
	public PANRECHERCHETOP_TAB3(params __Usual[] args) : base((args != null && args.Length > 0) ? args[0] : __Usual._NIL, "PANRECHERCHETOP_TAB3", false)
	{
		// Columns start at 8, 172, 286 and 530, each 4 px after the one before ends (8 + 160 + 4 =
		// 172, 172 + 110 + 4 = 286, 286 + 240 + 4 = 530); the rows lie at y 8, 40 and 72.
		oDCcmbFeld1 = Combo(1300, "cmbFeld1", 8, 8, 160, SuchFelder());
		oDCcmbOp1 = Combo(1301, "cmbOp1", 172, 8, 110, Operatoren());
		// Value combos get null, so Combo fills no list for them and uses the other style value.
		oDCcmbFeld1_Suche = Combo(1302, "cmbFeld1_Suche", 286, 8, 240, null);
		oDCcmbBool1 = Combo(1303, "cmbBool1", 530, 8, 70, Verknuepfungen());
		oDCcmbFeld2 = Combo(1310, "cmbFeld2", 8, 40, 160, SuchFelder());
		oDCcmbOp2 = Combo(1311, "cmbOp2", 172, 40, 110, Operatoren());
		oDCcmbFeld2_Suche = Combo(1312, "cmbFeld2_Suche", 286, 40, 240, null);
		oDCcmbBool2 = Combo(1313, "cmbBool2", 530, 40, 70, Verknuepfungen());
		oDCcmbFeld3 = Combo(1320, "cmbFeld3", 8, 72, 160, SuchFelder());
		oDCcmbOp3 = Combo(1321, "cmbOp3", 172, 72, 110, Operatoren());
		oDCcmbFeld3_Suche = Combo(1322, "cmbFeld3_Suche", 286, 72, 240, null);

		// Voreinstellung: drei verschiedene Felder, "enthält", UND
		oDCcmbFeld1.CurrentItemNo = 1;
		// Items 1–3 of SuchFelder are Titel, Autor and Untertitel; ladeVoreinstellungen overwrites
		// these defaults wherever a valid stored position exists.
		oDCcmbFeld2.CurrentItemNo = 2;
		oDCcmbFeld3.CurrentItemNo = 3;
		oDCcmbOp1.CurrentItemNo = 1;
		oDCcmbOp2.CurrentItemNo = 1;
		oDCcmbOp3.CurrentItemNo = 1;
		oDCcmbBool1.CurrentItemNo = 1;
		oDCcmbBool2.CurrentItemNo = 1;
	}

	/// <summary>
	/// Builds all eleven combos of the page with the same 200 height and the name as HyperLabel.
	/// </summary>
	private cmbSelnovio Combo(int nId, string cName, int x, int y, int nWidth, __Array aInhalt)
	{
		cmbSelnovio oCombo = new cmbSelnovio(this, nId, new VO.Point(x, y), new VO.Dimension(nWidth, 200), aInhalt == null ? 0x42 : 0x43);
		oCombo.HyperLabel = new VO.HyperLabel(new __Symbol(cName), "", "", "");
		if (aInhalt != null)
		{
			// FillUsing is skipped for null, so the value combos stay empty here.
			oCombo.FillUsing(aInhalt);
		}
		return oCombo;
	}
}

#pragma warning restore 1591

/*
 * Creates the reader window's controls at construction time. dtaBenutzer_vo builds the tab
 * control, one page object per tab, and the button row, and its overridden getters hand these to
 * the dtaGeneral base. dtaBenutzer supplies a BENUTZER server when the caller passes none. The
 * loans page and the history page both use livBenutzerHistorie, whose lNurAktuelle flag picks the
 * query. Its UpdateListView clears the list and reloads the rows of one reader number. The
 * reader's internal-remarks page is a subclass of the general remarks page.
 */
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using Usual = XSharp.__Usual;

// The reader window's designer class (dtaBenutzer_vo) with its tab pages: basic data (number, names, address, e-mail, photo),
// contact way (letter / e-mail), the reader's loans, the loan history and the internal remarks; and dtaBenutzer's constructor.
public class dtaBenutzer_vo : ps_biblio_library.dtaGeneral
{
	public VO.TabControl oDCtabControl;
	public tabBenutzerBasis oTPTABCONTROL1_PAGE1;
	public tabBenutzerKontakt oTPTABCONTROL1_PAGE3;
	public tabBenutzerAusleihen oTPTABCONTROL1_PAGE4;
	public tabBenutzerHistorie oTPTABCONTROL1_PAGE5;
	public TABINTERNEBEMERKUNGENBENUTZER_VO oTPTABINTERNEBEMERKUNGENBENUTZER_VO;
	public VO.PushButton oCCpshBearbeiten;
	public VO.PushButton oCCpshAbbrechen;
	public VO.PushButton oCCpshNeu;
	public VO.PushButton oCCpshLoeschen;
	public VO.PushButton oCCpshSchliessen;

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public dtaBenutzer_vo(params Usual[] args) : base(args)
	{
		// The tab control starts at y 40 and is 480 high, so it ends at 520. The button row at y
		// 528 sits just below it.
		oDCtabControl = Dialoghilfe.Benannt(new VO.TabControl(this, 2000, Dialoghilfe.Punkt(8, 40), Dialoghilfe.Groesse(760, 480)), "tabControl");
		// Each page is a child of this window with its own ID, 2010 to 2014, and no server or
		// extra argument. It becomes a tab only through the AppendTab calls below.
		oTPTABCONTROL1_PAGE1 = new tabBenutzerBasis(this, 2010, __Usual._NIL, __Usual._NIL);
		oTPTABCONTROL1_PAGE3 = new tabBenutzerKontakt(this, 2011, __Usual._NIL, __Usual._NIL);
		oTPTABCONTROL1_PAGE4 = new tabBenutzerAusleihen(this, 2012, __Usual._NIL, __Usual._NIL);
		oTPTABCONTROL1_PAGE5 = new tabBenutzerHistorie(this, 2013, __Usual._NIL, __Usual._NIL);
		oTPTABINTERNEBEMERKUNGENBENUTZER_VO = new TABINTERNEBEMERKUNGENBENUTZER_VO(this, 2014, __Usual._NIL, __Usual._NIL);
		// Tabs appear in the order of these calls. The symbol names the tab and the string is its
		// caption.
		oDCtabControl.AppendTab(new __Symbol("TABCONTROL1_PAGE1"), "Basisangaben", new Usual((object)oTPTABCONTROL1_PAGE1), 0);
		oDCtabControl.AppendTab(new __Symbol("TABCONTROL1_PAGE3"), "Benachrichtigung", new Usual((object)oTPTABCONTROL1_PAGE3), 0);
		oDCtabControl.AppendTab(new __Symbol("TABCONTROL1_PAGE4"), "Ausleihen", new Usual((object)oTPTABCONTROL1_PAGE4), 0);
		oDCtabControl.AppendTab(new __Symbol("TABCONTROL1_PAGE5"), "Historie", new Usual((object)oTPTABCONTROL1_PAGE5), 0);
		oDCtabControl.AppendTab(new __Symbol("TABINTERNEBEMERKUNGENBENUTZER_VO"), "Interne Bemerkungen", new Usual((object)oTPTABINTERNEBEMERKUNGENBENUTZER_VO), 0);
		// The first four buttons are 100 wide and step by 108: x 8, 116, 224, 332. Schließen
		// stands apart at 668, so its right edge, 768, lines up with the tab control's (8 + 760).
		oCCpshBearbeiten = Dialoghilfe.Knopf(this, 2001, 8, 528, "pshBearbeiten", "&Bearbeiten", 100, 26);
		oCCpshAbbrechen = Dialoghilfe.Knopf(this, 2002, 116, 528, "pshAbbrechen", "&Abbrechen", 100, 26);
		oCCpshNeu = Dialoghilfe.Knopf(this, 2003, 224, 528, "pshNeu", "&Neu", 100, 26);
		oCCpshLoeschen = Dialoghilfe.Knopf(this, 2004, 332, 528, "pshLoeschen", "&Löschen", 100, 26);
		oCCpshSchliessen = Dialoghilfe.Knopf(this, 2005, 668, 528, "pshSchliessen", "S&chließen", 100, 26);
	}

	/// <summary>
	/// These overrides are how the dtaGeneral base reaches this layout's buttons and tab control. A
	/// renamed or replaced control must still be returned here.
	/// </summary>
	public override VO.PushButton getPshBearbeiten => oCCpshBearbeiten;
	public override VO.PushButton getPshAbbrechen => oCCpshAbbrechen;
	public override VO.PushButton getPshLoeschen => oCCpshLoeschen;
	public override VO.PushButton getPshSchliessen => oCCpshSchliessen;
	public override VO.PushButton getPshNeu => oCCpshNeu;
	public override VO.TabControl getTabControl => oDCtabControl;
}

public partial class dtaBenutzer
{
	// ohne Server öffnet das Benutzerfenster alle Leser (Tabelle BENUTZER)
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public dtaBenutzer(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1),
		IsNil(Dialoghilfe.Argument(args, 2)) ? new Usual((object)new dbBenutzer()) : Dialoghilfe.Argument(args, 2), Dialoghilfe.Argument(args, 3))
	{
		// The caption is set after the base has run with the chosen server. A server passed by the
		// caller is used as it is, and the other three arguments pass through unchanged.
		this.Caption = "Benutzerkartei";
	}
}

/// <summary>Basic data of a reader; the edits are bound to the BENUTZER fields of the same names.</summary>
public class tabBenutzerBasis : tabWindow
{
	public sleSelnovio oDCBNUMMER, oDCNACHNAME, oDCVORNAME, oDCKLASSE, oDCSTRASSE, oDCPLZ, oDCORT, oDCTELEFON, oDCEMAIL;
	public ccImageDeluxe oDCimgFoto;
	public VO.PushButton oCCpshInventurZurueckSetzen;

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabBenutzerBasis(params Usual[] args) : base(args)
	{
		// The fields stack at x 140, one every 28 pixels from y 8 to 232, each 240 wide. The photo
		// stands to their right at x 420.
		oDCBNUMMER = Dialoghilfe.Benannt(new sleSelnovio(this, 100, Dialoghilfe.Punkt(140, 8), Dialoghilfe.Groesse(240, 22)), "BNUMMER", "Benutzernummer");
		oDCNACHNAME = Dialoghilfe.Benannt(new sleSelnovio(this, 101, Dialoghilfe.Punkt(140, 36), Dialoghilfe.Groesse(240, 22)), "NACHNAME", "Nachname");
		oDCVORNAME = Dialoghilfe.Benannt(new sleSelnovio(this, 102, Dialoghilfe.Punkt(140, 64), Dialoghilfe.Groesse(240, 22)), "VORNAME", "Vorname");
		oDCKLASSE = Dialoghilfe.Benannt(new sleSelnovio(this, 103, Dialoghilfe.Punkt(140, 92), Dialoghilfe.Groesse(240, 22)), "KLASSE", "Klasse");
		oDCSTRASSE = Dialoghilfe.Benannt(new sleSelnovio(this, 104, Dialoghilfe.Punkt(140, 120), Dialoghilfe.Groesse(240, 22)), "STRASSE", "Straße");
		oDCPLZ = Dialoghilfe.Benannt(new sleSelnovio(this, 105, Dialoghilfe.Punkt(140, 148), Dialoghilfe.Groesse(240, 22)), "PLZ", "PLZ");
		oDCORT = Dialoghilfe.Benannt(new sleSelnovio(this, 106, Dialoghilfe.Punkt(140, 176), Dialoghilfe.Groesse(240, 22)), "ORT", "Ort");
		oDCTELEFON = Dialoghilfe.Benannt(new sleSelnovio(this, 107, Dialoghilfe.Punkt(140, 204), Dialoghilfe.Groesse(240, 22)), "TELEFON", "Telefon");
		oDCEMAIL = Dialoghilfe.Benannt(new sleSelnovio(this, 108, Dialoghilfe.Punkt(140, 232), Dialoghilfe.Groesse(240, 22)), "EMAIL", "E-Mail");
		oDCimgFoto = Dialoghilfe.Benannt(new ccImageDeluxe(this, 109, Dialoghilfe.Punkt(420, 8), Dialoghilfe.Groesse(150, 200)), "imgFoto");
		oDCimgFoto.ContextMenu = new Usual((object)new menBild(new Usual((object)this)));	// Bild* der Kartei (dtaGeneral)
		// The button sits under the photo: the photo ends at y 208 (8 + 200) and the button starts
		// at 216.
		oCCpshInventurZurueckSetzen = Dialoghilfe.Knopf(this, 110, 420, 216, "pshInventurZurueckSetzen", "Inventur zurücksetzen", 150, 24);
	}
}

/// <summary>How the reader is notified: by letter or by e-mail.</summary>
public class tabBenutzerKontakt : tabWindow
{
	public VO.RadioButton oCCrdbBrief, oCCrdbEMail;

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabBenutzerKontakt(params Usual[] args) : base(args)
	{
		// Both radio buttons lie on the page itself, with no group box. Neither is checked by this
		// constructor.
		oCCrdbBrief = Dialoghilfe.Benannt(new VO.RadioButton(this, 100, Dialoghilfe.Punkt(16, 16), Dialoghilfe.Groesse(200, 22), "per Brief"), "rdbBrief", "per Brief");
		oCCrdbEMail = Dialoghilfe.Benannt(new VO.RadioButton(this, 101, Dialoghilfe.Punkt(16, 44), Dialoghilfe.Groesse(200, 22), "per E-Mail"), "rdbEMail", "per E-Mail");
	}
}

/// <summary>The media the reader has borrowed now.</summary>
public class tabBenutzerAusleihen : tabWindow
{
	public livBenutzerHistorie oDClivAusgeliehen;

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabBenutzerAusleihen(params Usual[] args) : base(args)
	{
		oDClivAusgeliehen = Dialoghilfe.Benannt(new livBenutzerHistorie(this, 100, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(700, 400)), "livAusgeliehen");
		// The flag is set right after creation, so the first UpdateListView on this page already
		// lists current loans. Left at its default false, the same class lists the history
		// instead.
		oDClivAusgeliehen.lNurAktuelle = true;
	}
}

/// <summary>The reader's loan history (hidden for a deactivated history).</summary>
public class tabBenutzerHistorie : tabWindow
{
	public livBenutzerHistorie oDC_livBenutzerHistory;
	public VO.FixedText oDCfixDeaktiviert;

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabBenutzerHistorie(params Usual[] args) : base(args)
	{
		oDC_livBenutzerHistory = Dialoghilfe.Benannt(new livBenutzerHistorie(this, 100, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(700, 400)), "livBenutzerHistory");
		// The notice shares the list's top-left corner (8, 8) and starts hidden, so at first only
		// the list is seen.
		oDCfixDeaktiviert = Dialoghilfe.Benannt(new VO.FixedText(this, 101, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(500, 22), "Die Ausleihhistorie ist deaktiviert."), "fixDeaktiviert");
		oDCfixDeaktiviert.Hide();
	}
}

/// <summary>A reader's loans as a list: current loans (table AUSLEIH) or the history (table HISTORY), newest first.</summary>
public class livBenutzerHistorie : VO.ListView
{
	/// <summary>
	/// The default is false, which makes UpdateListView run the history query.
	/// </summary>
	public bool lNurAktuelle;

	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public livBenutzerHistorie(params Usual[] args) : base(args)
	{
		// These column names are also the symbols UpdateListView passes to SetText. Renaming one
		// here stops that column from being filled.
		this.AddColumn(new VO.ListViewColumn(12, "Mediennummer"));
		this.AddColumn(new VO.ListViewColumn(30, "Titel"));
		this.AddColumn(new VO.ListViewColumn(12, "Datum"));
	}

	[ClipperCallingConvention(new string[] { "cBNummer" })]
	public virtual Usual UpdateListView(params Usual[] args)
	{
		// The number is trimmed before it is bound as the query parameter, so "0042  " is sent as
		// "0042".
		string cBNummer = XSharp.Core.Functions.AllTrim(AsString(Dialoghilfe.Argument(args, 0)));
		// Old rows are removed first, so each call shows a single reader. When nothing matches,
		// the list stays empty.
		this.DeleteAll();
		// Current loans are AUSLEIH rows with ASTATUS 1 or 3, newest RDATUM first. The history is
		// HISTORY rows, newest ADATUM first. Both queries LEFT JOIN MEDIEN only for the title, so
		// a loan whose medium number has no MEDIEN row is still listed.
		__Array aZeilen = lNurAktuelle
			? Dialoghilfe.Zeilen("SELECT a.MNUM, m.TITEL, a.RDATUM FROM ausleih a LEFT JOIN medien m ON m.MNUMMER = a.MNUM WHERE a.BNUM=? AND (a.ASTATUS=1 OR a.ASTATUS=3) ORDER BY a.RDATUM DESC", 3, cBNummer)
			: Dialoghilfe.Zeilen("SELECT h.MNUMMER, m.TITEL, h.ADATUM FROM history h LEFT JOIN medien m ON m.MNUMMER = h.MNUMMER WHERE h.BNUMMER=? ORDER BY h.ADATUM DESC", 3, cBNummer);
		// The loop counts from 1 but reads index i - 1. With two rows it reads [0] and then [1].
		for (int i = 1; i <= aZeilen.Length; i++)
		{
			__Array aZeile = (__Array)aZeilen[i - 1];
			VO.ListViewItem oItem = new VO.ListViewItem();
			// Row values follow the select's column order: number, title, date.
			oItem.SetText(AsString(aZeile[0]), new __Symbol("Mediennummer"));
			oItem.SetText(AsString(aZeile[1]), new __Symbol("Titel"));
			oItem.SetText(AsString(aZeile[2]), new __Symbol("Datum"));
			this.AddItem(oItem);
		}
		return Usual._NIL;
	}
}

/// <summary>Internal remarks of a reader (as those of a medium), with the templates list.</summary>
public class TABINTERNEBEMERKUNGENBENUTZER_VO : TABINTERNEBEMERKUNGEN_VO
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public TABINTERNEBEMERKUNGENBENUTZER_VO(params Usual[] args) : base(args) { }

	// RefreshDropDown ist (ohne Unterschied der Groß-/Kleinschreibung) refreshdropdown der Basisklasse: die Vorlagen neu in die Auswahl
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual RefreshDropDown(params Usual[] args)
	{
		return this.refreshdropdown();
	}
}

public partial class TABINTERNEBEMERKUNGEN_VO
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public TABINTERNEBEMERKUNGEN_VO(params Usual[] args) : base(args)
	{
		// The combo, Neu button and hint text share the top row (y 8 to 10). The remark edit fills
		// the page below, from y 40.
		oDCcmbVorlage = Dialoghilfe.Benannt(new cmbStandard(this, 100, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(300, 22)), "cmbVorlage", "Vorlage");
		oCCpshNeu = Dialoghilfe.Knopf(this, 101, 316, 8, "pshNeu", "Neu");
		oDCFixedText1 = Dialoghilfe.Benannt(new VO.FixedText(this, 103, Dialoghilfe.Punkt(414, 10), Dialoghilfe.Groesse(294, 20), "Vorlage wählen oder mit 'Neu' beginnen"), "FixedText1");
		// This edit is named BEMINTERN, unlike the control-style names of its neighbours.
		oDCrtfBemerkung = Dialoghilfe.Benannt(new VO.MultiLineEdit(this, 102, Dialoghilfe.Punkt(8, 40), Dialoghilfe.Groesse(700, 360)), "BEMINTERN", "Bemerkung");
	}
}

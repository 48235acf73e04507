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
		oDCtabControl = K017.Ctl(new VO.TabControl(this, 2000, K017.P(8, 40), K017.D(760, 480)), "tabControl");
		oTPTABCONTROL1_PAGE1 = new tabBenutzerBasis(this, 2010, __Usual._NIL, __Usual._NIL);
		oTPTABCONTROL1_PAGE3 = new tabBenutzerKontakt(this, 2011, __Usual._NIL, __Usual._NIL);
		oTPTABCONTROL1_PAGE4 = new tabBenutzerAusleihen(this, 2012, __Usual._NIL, __Usual._NIL);
		oTPTABCONTROL1_PAGE5 = new tabBenutzerHistorie(this, 2013, __Usual._NIL, __Usual._NIL);
		oTPTABINTERNEBEMERKUNGENBENUTZER_VO = new TABINTERNEBEMERKUNGENBENUTZER_VO(this, 2014, __Usual._NIL, __Usual._NIL);
		oDCtabControl.AppendTab(new __Symbol("TABCONTROL1_PAGE1"), "Basisangaben", new Usual((object)oTPTABCONTROL1_PAGE1), 0);
		oDCtabControl.AppendTab(new __Symbol("TABCONTROL1_PAGE3"), "Benachrichtigung", new Usual((object)oTPTABCONTROL1_PAGE3), 0);
		oDCtabControl.AppendTab(new __Symbol("TABCONTROL1_PAGE4"), "Ausleihen", new Usual((object)oTPTABCONTROL1_PAGE4), 0);
		oDCtabControl.AppendTab(new __Symbol("TABCONTROL1_PAGE5"), "Historie", new Usual((object)oTPTABCONTROL1_PAGE5), 0);
		oDCtabControl.AppendTab(new __Symbol("TABINTERNEBEMERKUNGENBENUTZER_VO"), "Interne Bemerkungen", new Usual((object)oTPTABINTERNEBEMERKUNGENBENUTZER_VO), 0);
		oCCpshBearbeiten = K017.Ctl(new VO.PushButton(this, 2001, K017.P(8, 528), K017.D(100, 26), "&Bearbeiten"), "pshBearbeiten", "&Bearbeiten");
		oCCpshAbbrechen = K017.Ctl(new VO.PushButton(this, 2002, K017.P(116, 528), K017.D(100, 26), "&Abbrechen"), "pshAbbrechen", "&Abbrechen");
		oCCpshNeu = K017.Ctl(new VO.PushButton(this, 2003, K017.P(224, 528), K017.D(100, 26), "&Neu"), "pshNeu", "&Neu");
		oCCpshLoeschen = K017.Ctl(new VO.PushButton(this, 2004, K017.P(332, 528), K017.D(100, 26), "&Löschen"), "pshLoeschen", "&Löschen");
		oCCpshSchliessen = K017.Ctl(new VO.PushButton(this, 2005, K017.P(668, 528), K017.D(100, 26), "S&chließen"), "pshSchliessen", "S&chließen");
	}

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
	public dtaBenutzer(params Usual[] args) : base(K017.A(args, 0), K017.A(args, 1),
		IsNil(K017.A(args, 2)) ? new Usual((object)new dbBenutzer()) : K017.A(args, 2), K017.A(args, 3))
	{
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
		int y = 8, id = 100;
		sleSelnovio Feld(string cName, string cText)
		{
			sleSelnovio o = K017.Ctl(new sleSelnovio(this, id++, K017.P(140, y), K017.D(240, 22)), cName, cText);
			y += 28;
			return o;
		}
		oDCBNUMMER = Feld("BNUMMER", "Benutzernummer");
		oDCNACHNAME = Feld("NACHNAME", "Nachname");
		oDCVORNAME = Feld("VORNAME", "Vorname");
		oDCKLASSE = Feld("KLASSE", "Klasse");
		oDCSTRASSE = Feld("STRASSE", "Straße");
		oDCPLZ = Feld("PLZ", "PLZ");
		oDCORT = Feld("ORT", "Ort");
		oDCTELEFON = Feld("TELEFON", "Telefon");
		oDCEMAIL = Feld("EMAIL", "E-Mail");
		oDCimgFoto = K017.Ctl(new ccImageDeluxe(this, id++, K017.P(420, 8), K017.D(150, 200)), "imgFoto");
		oCCpshInventurZurueckSetzen = K017.Ctl(new VO.PushButton(this, id++, K017.P(420, 216), K017.D(150, 24), "Inventur zurücksetzen"), "pshInventurZurueckSetzen", "Inventur zurücksetzen");
	}
}

/// <summary>How the reader is notified: by letter or by e-mail.</summary>
public class tabBenutzerKontakt : tabWindow
{
	public VO.RadioButton oCCrdbBrief, oCCrdbEMail;

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabBenutzerKontakt(params Usual[] args) : base(args)
	{
		oCCrdbBrief = K017.Ctl(new VO.RadioButton(this, 100, K017.P(16, 16), K017.D(200, 22), "per Brief"), "rdbBrief", "per Brief");
		oCCrdbEMail = K017.Ctl(new VO.RadioButton(this, 101, K017.P(16, 44), K017.D(200, 22), "per E-Mail"), "rdbEMail", "per E-Mail");
	}
}

/// <summary>The media the reader has borrowed now.</summary>
public class tabBenutzerAusleihen : tabWindow
{
	public livBenutzerHistorie oDClivAusgeliehen;

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabBenutzerAusleihen(params Usual[] args) : base(args)
	{
		oDClivAusgeliehen = K017.Ctl(new livBenutzerHistorie(this, 100, K017.P(8, 8), K017.D(700, 400)), "livAusgeliehen");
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
		oDC_livBenutzerHistory = K017.Ctl(new livBenutzerHistorie(this, 100, K017.P(8, 8), K017.D(700, 400)), "livBenutzerHistory");
		oDCfixDeaktiviert = K017.Ctl(new VO.FixedText(this, 101, K017.P(8, 8), K017.D(500, 22), "Die Ausleihhistorie ist deaktiviert."), "fixDeaktiviert");
		oDCfixDeaktiviert.Hide();
	}
}

/// <summary>A reader's loans as a list: current loans (table AUSLEIH) or the history (table HISTORY), newest first.</summary>
public class livBenutzerHistorie : VO.ListView
{
	public bool lNurAktuelle;

	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public livBenutzerHistorie(params Usual[] args) : base(args)
	{
		this.AddColumn(new VO.ListViewColumn(12, "Mediennummer"));
		this.AddColumn(new VO.ListViewColumn(30, "Titel"));
		this.AddColumn(new VO.ListViewColumn(12, "Datum"));
	}

	[ClipperCallingConvention(new string[] { "cBNummer" })]
	public virtual Usual UpdateListView(params Usual[] args)
	{
		string cBNummer = XSharp.Core.Functions.AllTrim(AsString(K017.A(args, 0)));
		this.DeleteAll();
		__Array aZeilen = lNurAktuelle
			? K017.Zeilen("SELECT a.MNUM, m.TITEL, a.RDATUM FROM ausleih a LEFT JOIN medien m ON m.MNUMMER = a.MNUM WHERE a.BNUM=? AND (a.ASTATUS=1 OR a.ASTATUS=3) ORDER BY a.RDATUM DESC", 3, cBNummer)
			: K017.Zeilen("SELECT h.MNUMMER, m.TITEL, h.ADATUM FROM history h LEFT JOIN medien m ON m.MNUMMER = h.MNUMMER WHERE h.BNUMMER=? ORDER BY h.ADATUM DESC", 3, cBNummer);
		for (int i = 1; i <= aZeilen.Length; i++)
		{
			__Array aZeile = (__Array)aZeilen[i - 1];
			VO.ListViewItem oItem = new VO.ListViewItem();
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
		oDCcmbVorlage = K017.Ctl(new cmbStandard(this, 100, K017.P(8, 8), K017.D(300, 22)), "cmbVorlage", "Vorlage");
		oCCpshNeu = K017.Ctl(new VO.PushButton(this, 101, K017.P(316, 8), K017.D(90, 24), "Neu"), "pshNeu", "Neu");
		oDCrtfBemerkung = K017.Ctl(new VO.MultiLineEdit(this, 102, K017.P(8, 40), K017.D(700, 360)), "BEMINTERN", "Bemerkung");
	}
}

/*
 * Registers the tool bar's menu commands and keeps the menu's image lists. Each Item call gives
 * its command a HyperLabel named "M" plus the id, so 24095 answers to M24095. Items rebuilds an
 * array of the registered ids on every read. SetImageList stores lists by upper-cased type, and
 * AddToolBarImages hands the whole menu to the tool bar configuration. SETBImgList only records
 * its two flags, and the two popup menus bind their items to named methods.
 */
using System.Linq;
using XSharp;
using VO;
using static XSharp.RT.Functions;

// The menus of the ps-biblio main window's tool bar (menShellToolbar), written from their callers: menShell_vo holds one item per
// tool bar command (id, caption, description as the buttons name them) and "Text anzeigen" (24215, checked when the buttons show
// their text); the tool bar's context menu (menPopup_ToolbarConfig) and the drop-down of the media card button
// (menPopUp_MedienkarteiButton) use the resource ids in c/Functions.cs.
public class menShell_vo : SEMenuXP
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner" })]
	public menShell_vo(params __Usual[] args) : base()
	{
		Item(24095, "Anmelden", "Anmelden");
		Item(24097, "Kalender", "Kalender öffnen");
		Item(24098, "Personal", "Personaldialog öffnen");
		Item(24099, "Einstellungen", "Systemeinstellungen");
		Item(24103, "Freischalten", "Freischalten");
		Item(24105, "Programm beenden", "Programm beenden");
		Item(24107, "Rückgängig", "Textbearbeitung rückgängig");
		Item(24108, "Ausschneiden", "Text ausschneiden");
		Item(24109, "Kopieren", "Text kopieren");
		Item(24110, "Einfügen", "Text einfügen");
		Item(24115, "Voriger Datensatz", "Voriger Datensatz");
		Item(24116, "Nächster Datensatz", "Nächster Datensatz");
		Item(24117, "Erster Datensatz", "Erster Datensatz");
		Item(24118, "Letzer Datensatz", "Letzer Datensatz");
		Item(24122, "Daten filtern", "Daten filtern");
		Item(24127, "Ausleihe", "Ausleihe");
		Item(24128, "Rückgabe", "Rückgabe");
		Item(24130, "Medien verlängern", "Medien verlängern");
		Item(24131, "Benutzer verlängern", "Benutzer komplett verlängern");
		Item(24132, "Vormerkung", "Medien vormerken");
		Item(24134, "Gebühren", "Gebührendialog");
		Item(24135, "Mahnassistent", "Mahnassistent");
		Item(24148, "Sortierung Leihliste", "Leihlistensortierung einstellen");
		Item(24151, "Benutzerkartei", "Benutzerkartei öffnen");
		Item(24152, "Benutzer suchen", "Benutzer suchen");
		Item(24154, "Benutzer anlegen", "Neuen Benutzer anlegen");
		Item(24155, "Benutzer bearbeiten", "Benutzer bearbeiten");
		// 18825 and 18835 lie outside the 24xxx run, but Item treats them the same way, giving
		// M18825 and M18835.
		Item(18825, "Benutzer löschen", "Benutzer löschen");
		Item(24158, "Benutzer sperren", "Benutzer sperren");
		Item(24161, "Medienkartei", "Medienkartei öffnen");
		Item(24162, "Medium suchen", "Medium suchen");
		Item(24164, "Medium anlegen", "Neues Medium aufnehmen");
		Item(24165, "Medium bearbeiten", "Medium bearbeiten");
		Item(18835, "Medium löschen", "Medium löschen");
		Item(24169, "Recherche", "Recherchedialog öffnen");
		Item(24171, "Wer hat…?", "Wer hat... was ausgeliehen?");
		Item(24173, "Zeitschriftenkartei", "Zeitschriftenkartei öffnen");
		Item(24174, "Abonnements", "Abonnements öffnen");
		Item(24176, "Datensicherung", "Datensicherung");
		Item(24177, "Datenwiederherstellung", "Datenwiederherstellung");
		Item(24179, "Importassistent", "Importassistent");
		Item(24184, "Jahreswechsel", "Jahreswechsel");
		Item(24185, "Nummerngenerator", "Nummerngenerator");
		Item(24181, "Statistik", "Statistikdialog öffnen");
		Item(24190, "E-Mail-Explorer", "E-Mail-Explorer öffnen");
		// This is the only command registered with an empty description.
		Item(24182, "Inventur", "");
		Item(24187, "Eigene Abfragen und Reports", "Eigene Abfragen und Reports");
		Item(24192, "RFID", "RFID");
		Item(24194, "Bestellkartei", "Bestellkartei öffnen");
		Item(24199, "Bestellung generieren", "Bestellung generieren");
		Item(24204, "Etat verwalten", "Etat verwalten");
		Item(24205, "Lieferanten", "Lieferanten verwalten");
		Item(24210, "Formularansicht", "Ansicht der Kartei als Formular");
		Item(24211, "Tabellenansicht", "Ansicht der Karte als Tabelle");
		Item(24227, "Kontexthilfe", "Zeigt die kontextsensitive Hilfe an");
		Item(24232, "Updates", "Nach Updates suchen");
		Item(24233, "Support", "Supportdialog");
		Item(24235, "Über…", "Über das Programm...");
		// Text anzeigen is registered last, after all the commands.
		Item(24215, "Text anzeigen", "Beschriftung der Symbolleiste anzeigen");
	}

	// the ids of the menu's items
	protected __Array aItem => new __Array(__Items.Select(i => (__Usual)i.ID).ToArray());

	/// <summary>
	/// Each read builds a new __Array, so changing the returned array does not change the menu.
	/// </summary>
	public virtual __Usual Items => aItem;

	// image lists of the menu (#ImageList, #DisabledImageList), as the tool bar sets them
	protected readonly System.Collections.Generic.Dictionary<string, __Usual> aImageLists = new System.Collections.Generic.Dictionary<string, __Usual>();

	/// <summary>The menu commands get the images of the tool bar's buttons with the same ids.</summary>
	public virtual __Usual AddToolBarImages(SEToolBarConfig oConfig)
	{
		// This passes the menu itself to the configuration and returns NIL.
		oConfig.__SetMenuImages(this);
		return __Usual._NIL;
	}

	public virtual __Usual SetImageList(__Usual oImageList, __Usual symType)
	{
		// Upper-casing the key makes types that differ only in case share one entry. A later call
		// for the same type replaces the stored list.
		aImageLists[symType.ToString().ToUpperInvariant()] = oImageList;
		return __Usual._NIL;
	}

	protected void Item(int nID, string cCaption, string cDescription)
	{
		// The empty last argument leaves the HyperLabel without help context. For example,
		// Item(24215, …) registers the symbol M24215.
		this.RegisterItem(nID, new HyperLabel(new __Symbol("M" + nID.ToString()), cCaption, cDescription, ""));
	}
}

/// <summary>The images of the tool bar's buttons: grey (disabled) or coloured, 32 or 16 pixels.</summary>
public class SETBImgList : ImageList
{
	public bool lGrau;
	public bool lGross;

	/// <summary>
	/// The image size is 32×32 when lLarge is set and 16×16 otherwise. The flags are kept unchanged
	/// in lGrau and lGross.
	/// </summary>
	public SETBImgList(bool lDisabled, bool lLarge) : base(0, lLarge ? new Dimension(32, 32) : new Dimension(16, 16))
	{
		lGrau = lDisabled;
		lGross = lLarge;
	}
}

/// <summary>
/// This menu passes its arguments on to Menu, unlike menShell_vo, which calls base() without them.
/// It registers one item that calls Anpassen.
/// </summary>
public class menPopup_ToolbarConfig : Menu
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner" })]
	public menPopup_ToolbarConfig(params __Usual[] args) : base(args)
	{
		this.RegisterItem(c.Functions.IDM_menPopup_ToolbarConfig_Popup_Anpassen_ID, new HyperLabel(new __Symbol("Anpassen"), "&Anpassen...", "Symbolleiste anpassen", ""));
	}
}

/// <summary>
/// Each of the four items calls the owner's method named in its HyperLabel.
/// </summary>
public class menPopUp_MedienkarteiButton : Menu
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner" })]
	public menPopUp_MedienkarteiButton(params __Usual[] args) : base(args)
	{
		this.RegisterItem(c.Functions.IDM_menPopUp_MedienkarteiButton_Popup_Medium_anlegen_ID, new HyperLabel(new __Symbol("MediumAnlegen"), "Medium &anlegen", "Neues Medium aufnehmen", ""));
		this.RegisterItem(c.Functions.IDM_menPopUp_MedienkarteiButton_Popup_Medium_bearbeiten_ID, new HyperLabel(new __Symbol("MediumBearbeiten"), "Medium &bearbeiten", "Medium bearbeiten", ""));
		this.RegisterItem(c.Functions.IDM_menPopUp_MedienkarteiButton_Popup_Medium_loeschen_ID, new HyperLabel(new __Symbol("MediumLoeschen"), "Medium &löschen", "Medium löschen", ""));
		this.RegisterItem(c.Functions.IDM_menPopUp_MedienkarteiButton_Popup_Medien_suchen_ID, new HyperLabel(new __Symbol("MedienSuchen"), "Medien &suchen", "Medium suchen", ""));
	}
}

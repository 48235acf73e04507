/*
 * Builds a toolbar that holds a menu bar and a configurable button band, both filled in
 * PostCreate. PostCreate creates the menu and installs it as the menu bar, then adds the
 * sub-toolbar band and describes its buttons in an SEToolBarConfig: image lists, about sixty
 * buttons, a default layout and an optional stored layout. The same config object is passed to the
 * band and then to the menu, so the menu takes its item images from the toolbar's button list.
 * PreCreate only enables bands, and both hooks return the instance.
 */
using brirevex;
using VO;
using VOWin32APILibrary;
using XSharp;
using MELVENOR;
using XSharp.RT;

public unsafe class menShellToolbar : MyToolbar
{
	/// <summary>
	/// Created in PostCreate; it serves as the menu bar, carries the check state for item 24215 and
	/// later receives the toolbar images.
	/// </summary>
	public menShell _oMenu;

	/// <summary>
	/// Built once in PostCreate, then handed both to SetConfiguration and to the menu's
	/// AddToolBarImages.
	/// </summary>
	protected SEToolBarConfig _oConfig;

	protected menPopup_ToolbarConfig _oContext;

	protected SEMenuList _oFileList;

	protected SEMenu _oFileMenu;

	/// <summary>
	/// The steps run in a fixed order. The menu exists before it is installed or checked. Every
	/// button, Default and Definition are set before the config is applied. The menu receives
	/// images only after every button has been added.
	/// </summary>
	public virtual __Usual PostCreate(params __Usual[] args)
	{
		SetBandHeader(__Usual._NIL, "Header", 2);
		base.Flat = true;
		_oMenu = new menShell();
		AddMenuBar(true);
		SetMenuBar(_oMenu);
		AddSubToolBarBand(m._maintoolbar, __Usual._NIL, 0);
		SetBandBackground(m._maintoolbar, new TBBackground());
		SetPadding(6, 6);
		// num ends up 2 when the HKEY_CURRENT_USER value for DISPLAY_TOOLBAR_TEXT is 1, and 1 for
		// any other value. It is the first SEToolBarConfig argument, and the menu check on 24215
		// is kept in step with it.
		int num;
		if (c.Functions.psQueryRTRegInt("DISPLAY_TOOLBAR_TEXT", VOWin32APILibrary.Functions.HKEY_CURRENT_USER) == 1)
		{
			_oMenu.CheckItem(24215);
			num = 2;
		}
		else
		{
			_oMenu.UncheckItem(24215);
			num = 1;
		}
		RePaint();
		_oConfig = new SEToolBarConfig(num, 32);
		_oConfig.LargeIcons = true;
		_oConfig.SetImageList(new SETBImgList(false, true), m._imagelist, true);
		_oConfig.SetImageList(new SETBImgList(false, true), m._hotimagelist, true);
		_oConfig.SetImageList(new SETBImgList(true, true), m._disabledimagelist, true);
		// The first argument is an identifier, not a position. The calls run 10, 7, 8, 9 and 65,
		// 64, 62, 63, and Default below refers to these identifiers. The record-navigation and
		// filter buttons pass an empty third string and carry only the fourth.
		_oConfig.AddButton(1, 24095, "Anmelden", "Anmelden");
		_oConfig.AddButton(2, 24097, "Kalender", "Kalender öffnen");
		_oConfig.AddButton(3, 24098, "Personal", "Personaldialog öffnen");
		_oConfig.AddButton(4, 24099, "Einstellungen", "Systemeinstellungen");
		_oConfig.AddButton(5, 24103, "Freischalten", "Freischalten");
		_oConfig.AddButton(6, 24105, "Programm beenden", "Programm beenden");
		_oConfig.AddButton(10, 24107, "Rückgängig", "Textbearbeitung rückgängig");
		_oConfig.AddButton(7, 24108, "Ausschneiden", "Text ausschneiden");
		_oConfig.AddButton(8, 24109, "Kopieren", "Text kopieren");
		_oConfig.AddButton(9, 24110, "Einfügen", "Text einfügen");
		_oConfig.AddButton(65, 24115, "", "Voriger Datensatz");
		_oConfig.AddButton(64, 24116, "", "Nächster Datensatz");
		_oConfig.AddButton(62, 24117, "", "Erster Datensatz");
		_oConfig.AddButton(63, 24118, "", "Letzer Datensatz");
		_oConfig.AddButton(61, 24122, "", "Daten filtern");
		_oConfig.AddButton(11, 24127, "Ausleihe", "Ausleihe");
		_oConfig.AddButton(12, 24128, "Rückgabe", "Rückgabe");
		_oConfig.AddButton(13, 24130, "Medien verlängern", "Medien verlängern");
		_oConfig.AddButton(14, 24131, "Benutzer verlängern", "Benutzer komplett verlängern");
		_oConfig.AddButton(15, 24132, "Vormerkung", "Medien vormerken");
		_oConfig.AddButton(16, 24134, "Gebühren", "Gebührendialog");
		_oConfig.AddButton(17, 24135, "Mahnassistent", "Mahnassistent");
		_oConfig.AddButton(18, 24148, "Sortierung Leihliste", "Leihlistensortierung einstellen");
		_oConfig.AddButton(19, 24151, "Benutzerkartei", "Benutzerkartei öffnen");
		_oConfig.AddButton(23, 24152, "Benutzer suchen", "Benutzer suchen");
		_oConfig.AddButton(20, 24154, "Benutzer anlegen", "Neuen Benutzer anlegen");
		_oConfig.AddButton(21, 24155, "Benutzer bearbeiten", "Benutzer bearbeiten");
		_oConfig.AddButton(22, 18825, "Benutzer löschen", "Benutzer löschen");
		_oConfig.AddButton(24, 24158, "Benutzer sperren", "Benutzer sperren");
		_oConfig.AddButton(25, 24161, "Medienkartei", "Medienkartei öffnen");
		_oConfig.AddButton(29, 24162, "Medium suchen", "Medium suchen");
		_oConfig.AddButton(56, 24164, "Medium anlegen", "Neues Medium aufnehmen");
		_oConfig.AddButton(27, 24165, "Medium bearbeiten", "Medium bearbeiten");
		_oConfig.AddButton(28, 18835, "Medium löschen", "Medium löschen");
		_oConfig.AddButton(31, 24169, "Recherche", "Recherchedialog öffnen");
		_oConfig.AddButton(32, 24171, "Wer hat…?", "Wer hat... was ausgeliehen?");
		_oConfig.AddButton(33, 24173, "Zeitschriftenkartei", "Zeitschriftenkartei öffnen");
		_oConfig.AddButton(71, 24174, "Abonnements", "Abonnements öffnen");
		_oConfig.AddButton(34, 24176, "Datensicherung", "Datensicherung");
		_oConfig.AddButton(35, 24177, "Datenwiederherstellung", "Datenwiederherstellung");
		_oConfig.AddButton(36, 24179, "Importassistent", "Importassistent");
		_oConfig.AddButton(38, 24184, "Jahreswechsel", "Jahreswechsel");
		_oConfig.AddButton(39, 24185, "Nummerngenerator", "Nummerngenerator");
		_oConfig.AddButton(40, 24181, "Statistik", "Statistikdialog öffnen");
		_oConfig.AddButton(41, 24190, "E-Mail-Explorer", "E-Mail-Explorer öffnen");
		_oConfig.AddButton(68, 24182, "Inventur", "");
		_oConfig.AddButton(60, 24187, "Eigene Abfragen und Reports", "Eigene Abfragen und Reports");
		_oConfig.AddButton(69, 24192, "RFID", "RFID");
		_oConfig.AddButton(43, 24194, "Bestellkartei", "Bestellkartei öffnen");
		_oConfig.AddButton(42, 24199, "Bestellung generieren", "Bestellung generieren");
		_oConfig.AddButton(45, 24204, "Etat verwalten", "Etat verwalten");
		_oConfig.AddButton(44, 24205, "Lieferanten", "Lieferanten verwalten");
		_oConfig.AddButton(46, 24210, "Formularansicht", "Ansicht der Kartei als Formular");
		_oConfig.AddButton(47, 24211, "Tabellenansicht", "Ansicht der Karte als Tabelle");
		_oConfig.AddButton(48, 24227, "Kontexthilfe", "Zeigt die kontextsensitive Hilfe an");
		_oConfig.AddButton(49, 24232, "Updates", "Nach Updates suchen");
		_oConfig.AddButton(50, 24233, "Support", "Supportdialog");
		_oConfig.AddButton(51, 24235, "Über…", "Über das Programm...");
		// Each non-zero entry matches a first AddButton argument: 25 Medienkartei, 19
		// Benutzerkartei, 11 to 15 lending actions, 16 Gebühren, 40 Statistik, 17 Mahnassistent.
		_oConfig.Default = new __Array(new __Usual[] { 25, 19, 0, 11, 12, 13, 14, 15, 0, 16, 40, 17 });
		_oConfig.ButtonWidth = 64;
		// The read uses an empty default. For an empty result Definition is left untouched;
		// otherwise the text is split on commas through GenericString2Array and assigned.
		string text = (string)c.Functions.psQueryRTRegString("TOOLBAR_DEFINITION", "", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
		if (!XSharp.RT.Functions.Empty(text))
		{
			__Array definition = c.Functions.GenericString2Array(text, ",");
			_oConfig.Definition = definition;
		}
		// The config is applied only here, so Default, ButtonWidth and any Definition are already
		// set when the band receives it.
		SetConfiguration(m._maintoolbar, new __Usual((object)_oConfig));
		EnableChevron();
		_oContext = new menPopup_ToolbarConfig();
		SetDropDown(new menPopUp_MedienkarteiButton(), 0);
		// The menu gets the normal and disabled lists with false as the second SETBImgList flag,
		// while the toolbar used true and also had a hot list.
		_oMenu.AddToolBarImages(_oConfig);
		_oMenu.SetImageList(new SETBImgList(false, false), m._imagelist);
		_oMenu.SetImageList(new SETBImgList(true, false), m._disabledimagelist);
		// The toolbar registers itself with AddGlobal under m._toolbarobject.
		brirevex.Functions.AddGlobal(m._toolbarobject, this);
		return this;
	}

	/// <summary>
	/// Only turns bands on. PostCreate then works on bands through SetBandHeader, AddSubToolBarBand
	/// and SetBandBackground.
	/// </summary>
	public virtual __Usual PreCreate(params __Usual[] args)
	{
		EnableBands(true);
		return this;
	}

	/// <summary>
	/// Passes the arguments to the base constructor unchanged.
	/// </summary>
	public menShellToolbar(params __Usual[] args)
		: base(args)
	{
	}
}

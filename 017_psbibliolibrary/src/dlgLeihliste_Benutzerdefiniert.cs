/*
 * Lets the user print a lending list from a custom .lst template in the Leihlisten folder under
 * the print-template directory, choosing a list type as well. PostInit fills both combo boxes and
 * restores the last template and type from registry values under HKEY_LOCAL_MACHINE. pshDrucken
 * checks that the template exists and asks for a user or class when the type needs one. It then
 * passes the path and type code to llLeihliste.DruckeLeihliste and saves both selections back, so
 * the next opening restores them.
 */
using System.Windows.Forms;
using XSharp;
using VO;
using XSharp.Vulcan;
using VOWin32APILibrary;
using static XSharp.Vulcan.Functions;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;
using static brirevex.Functions;
using static m;
using static c.Functions;
using ps_biblio_library;
/// <summary>
/// The dlgLeihliste_Benutzerdefiniert class.
/// </summary>
public unsafe class dlgLeihliste_Benutzerdefiniert : dlgWindow
{
	protected VO.PushButton oCCpshAbbrechen;
	protected VO.PushButton oCCpshDrucken;
	protected VO.FixedText oDCFixedText1;
	protected VO.FixedText oDCfixCaption;
	protected VO.FixedText oDCfixBeschreibung;
	protected VO.ComboBox oDCcmbListen;
	protected VO.ComboBox oDCcmbListentyp;
	protected VO.FixedText oDCFixedText3;
	protected VO.FixedText oDCFixedText4;
	/// <summary>
	/// Called after all controls are initialized.
	/// </summary>
	[CallingConvention(CallingConvention.Clipper)]
	public override __Usual PostInit(params __Usual[] a)
	{
		var vaListe = default(__Array);
		var cPath = "";
		
		// The pattern matches every .lst file in that folder, so only such files are offered as
		// templates.
		cPath = (string)(GetGlobal(_dir_druckvorlagen) + "\\Leihlisten\\*.lst");
		
		// Elemente im Listenbereich sammeln
		vaListe = ArrayCreate(ADir(cPath));
		// ADir is called twice: the first call counts matches to size the array, and this second
		// call fills it with the matching file names.
		ADir(cPath, vaListe);

		oDCcmbListen.FillUsing(vaListe);
		
		// Each pair holds display text and a numeric type code; Value later returns the code, so
		// choosing "Ausleihliste Klasse einzeln" gives 8, which pshDrucken branches on.
		oDCcmbListentyp.FillUsing(new __Array(
		new __Array("Säumnisliste Benutzer", 1),
		new __Array("Säumnisliste Medien", 2),
		new __Array("Ausleihliste Benutzer", 3),
		new __Array("Ausleihliste Medien", 4),
		new __Array("Ausleihliste Benutzer einzeln", 5),
		new __Array("Ausleihliste Klasse einzeln", 8)));
		
		// Both selections are restored through TextValue, matching the display text that
		// pshDrucken saved.
		oDCcmbListen.TextValue = psQueryRTRegString("USER_DEFINED_LIST",HKEY_LOCAL_MACHINE);
		oDCcmbListentyp.TextValue = psQueryRTRegString("USER_DEFINED_LIST_TYPE",HKEY_LOCAL_MACHINE);
		
		
		
		oDCfixBeschreibung.CurrentText = "Hier haben Sie die Möglichkeit, Leihlisten basierend auf weiteren eigenen Druckvorlagen zu erzeugen. Wählen Sie dazu einfach eine Leihliste aus und geben Sie den Typ der Leihliste an. Betätigen Sie anschließend <Drucken> und Ihre individuelle Leihliste wird erzeugt.";
		
		return nil;
	}
	/// <summary>
	/// Method pshAbbrechen
	/// </summary>
	[CallingConvention(CallingConvention.Clipper)]
	public virtual object pshAbbrechen(params object[] a)
	{
		EndDialog();
		return nil;
	}
	/// <summary>
	/// Method pshDrucken
	/// </summary>
	[CallingConvention(CallingConvention.Clipper)]
	public virtual object pshDrucken(params object[] a)
	{
		object aStudent;
		object aKlasse;
		string cBenutzer = "";
		string cListe = "";
		string cKlasse = "";
		
		// The full template path is rebuilt from the displayed file name, with surrounding blanks
		// trimmed.
		cListe = AllTrim((string)(GetGlobal(_dir_druckvorlagen) + "\\Leihlisten\\" + oDCcmbListen.CurrentText));
		
		// A missing template stops here, before any dialog opens or any selection is saved.
		if (File(cListe) == false)
		{
			FehlerBox("Listenvorlage " + cListe + " konnte nicht gefunden werden!");
			return nil;
		}
		

		// Type 5 prints one user's list; the search dialog's Result is read after Show returns,
		// and an empty Result prints nothing.
		if (oDCcmbListentyp.Value == 5)
		{
			aStudent = new dlgBenutzerSuchen(this);
			((dlgBenutzerSuchen)aStudent).Caption = "Leihliste drucken";
			((dlgBenutzerSuchen)aStudent).Beschreibung("Leihliste drucken", "Bitte geben Sie die Benutzernummer oder den Nachnamen des Benutzers ein.");
			((dlgBenutzerSuchen)aStudent).Show(3);
			if (!Empty(((dlgBenutzerSuchen)aStudent).Result))
			{
				cBenutzer = (string)((dlgBenutzerSuchen)aStudent).Result;
				new llLeihliste(this).DruckeLeihliste(false,5,cListe,cBenutzer,nil,nil);
			}
		}
		else if (oDCcmbListentyp.Value == 8) //Klasse sollen einzeln gedruckt werden
		{
			aKlasse = new dlgKlasseSuchen(this);
			((dlgKlasseSuchen)aKlasse).Show(3);
			
			// An empty class result skips printing; otherwise the class goes in the last argument
			// and the user argument stays empty.
			cKlasse = (string)((dlgKlasseSuchen)aKlasse).result;
			if (cKlasse != "")
			{
			new llLeihliste(this).DruckeLeihliste(false,8,cListe,"",nil,cKlasse);
			}
		}
		else
		new llLeihliste(this).DruckeLeihliste(false,(int)oDCcmbListentyp.Value,cListe,cBenutzer,nil,nil);
		
		// Selections are saved after every branch that got past the file check, including when no
		// user or class was picked.
		psSetRTRegString("USER_DEFINED_LIST",oDCcmbListen.TextValue,HKEY_LOCAL_MACHINE);
		psSetRTRegString("USER_DEFINED_LIST_TYPE",oDCcmbListentyp.TextValue,HKEY_LOCAL_MACHINE);
		return nil;
	}
}

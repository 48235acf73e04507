/*
 * Lets the user choose two sort levels, each with a field and a direction, for user lists and for
 * media lists. The choices are stored as registry string values under HKEY_LOCAL_MACHINE. PostInit
 * fills the eight combo boxes from fixed pairs of display text and column name, then sets each
 * box's Value from the stored strings. pshOK refuses to save while both levels of one group name
 * the same column; otherwise it writes all eight values and closes. pshAbbrechen closes without
 * writing anything.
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
using static m;
using static c.Functions;
using ps_biblio_library;
using solreTor.bServer;
/// <summary>
/// The dlgLeihliste_Sortierung class.
/// </summary>
public unsafe class dlgLeihliste_Sortierung : dlgWindow
{
	protected VO.ComboBox oDCcmbBenutzer1;
	protected VO.ComboBox oDCcmbBenutzerASC1;
	protected VO.ComboBox oDCcmbBenutzer2;
	protected VO.ComboBox oDCcmbBenutzerASC2;
	protected VO.ComboBox oDCcmbMedien1;
	protected VO.ComboBox oDCcmbMedienASC1;
	protected VO.ComboBox oDCcmbMedien2;
	protected VO.ComboBox oDCcmbMedienASC2;
	protected VO.PushButton oCCpshOK;
	protected VO.PushButton oCCpshAbbrechen;
	protected VO.FixedText oDCFixedText1;
	protected VO.FixedText oDCfixCaption;
	protected VO.FixedText oDCfixBeschreibung;
	protected VO.GroupBox oDCGroupBox1;
	protected VO.GroupBox oDCGroupBox2;
	protected VO.FixedText oDCFixedText3;
	protected VO.FixedText oDCFixedText4;
	protected VO.FixedText oDCFixedText5;
	protected VO.FixedText oDCFixedText6;
	protected VO.FixedBitmap oDCfixBitmap;
	/// <summary>
	/// Called after all controls are initialized.
	/// </summary>
	[CallingConvention(CallingConvention.Clipper)]
	public override __Usual PostInit(params __Usual[] a)
	{
		// The null-conditional length checks leave both variables null when fewer arguments
		// arrive.
		var oParent = a ?.Length >= 1 ? a[0] : (object)null;         
		var uExtra = a ?.Length >= 2 ? a[1] : (object)null;
		
		oDCfixBeschreibung.CurrentText = "Wenn Sie für die Sortierung der Listen eine bestimmt Reihenfolge wünschen, können Sie hier eine auswählen. Diese Sortierung betrifft nur die Listen 'Leihliste Benutzer' und 'Säumnisliste Benutzer'. Klassen werden aus technischen Gründen folgendermaßen sortiert: 10a, 10b, 11a, 11b, 12a, 12b, 1a, 1b...";
		// In each pair the second element is the column name that Value returns and that gets
		// stored, e.g. "Signatur" maps to "SIG".
		__Array cMediumFelder	= new __Array(new __Array("Mediennummer","MNUMMER"),		new __Array("Signatur","SIG"),	new __Array("Autor","AUTOR"),	new __Array("Titel","TITEL"),	new __Array("Mahnhärte","MAHNHAERTE_MEDIUM"),	new __Array("Rückgabedatum","RDATUM"));
		__Array cBenutzerFelder	= new __Array(new __Array("Benutzernummer","BNUMMER"),		new __Array("Nachname","NACHNAME"),		new __Array("Mahnhärte","MAHNHAERTE_BENUTZER"),		new __Array("Klasse","KLASSE"));
		// The directions store the keywords "ASC" and "DESC" rather than their German labels.
		__Array cASC			= new __Array(new __Array("aufsteigend","ASC"),		new __Array("absteigend",	"DESC"));
		
		
		// Both levels share one field list, so either level may pick any column; pshOK is what
		// keeps the two levels apart.
		oDCcmbBenutzer1.FillUsing(cBenutzerFelder);
		oDCcmbBenutzerASC1.FillUsing(cASC);

		oDCcmbBenutzer2.FillUsing(cBenutzerFelder);
		oDCcmbBenutzerASC2.FillUsing(cASC);
		
		oDCcmbMedien1.FillUsing(cMediumFelder);
		oDCcmbMedienASC1.FillUsing(cASC);
		
		oDCcmbMedien2.FillUsing(cMediumFelder);
		oDCcmbMedienASC2.FillUsing(cASC);
		
		// Value selects the entry whose stored value equals the string, so a saved "DESC" shows
		// "absteigend".
		oDCcmbMedienASC1.Value		=	psQueryRTRegString("LEIHLISTE_SORTIERUNG_MEDIEN_REIHENFOLGE",HKEY_LOCAL_MACHINE);
		oDCcmbBenutzerASC1.Value	=	psQueryRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_REIHENFOLGE",HKEY_LOCAL_MACHINE);
		
		oDCcmbMedienASC2.Value		=	psQueryRTRegString("LEIHLISTE_SORTIERUNG_MEDIEN_REIHENFOLGE2",HKEY_LOCAL_MACHINE);
		oDCcmbBenutzerASC2.Value	=	psQueryRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_REIHENFOLGE2",HKEY_LOCAL_MACHINE);
		
		// Fields are restored the same way, by their stored column names such as "NACHNAME".
		oDCcmbBenutzer1.Value		=	psQueryRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_FELD",HKEY_LOCAL_MACHINE);
		oDCcmbMedien1.Value			=	psQueryRTRegString("LEIHLISTE_SORTIERUNG_MEDIEN_FELD",HKEY_LOCAL_MACHINE);
		oDCcmbBenutzer2.Value		=	psQueryRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_FELD2",HKEY_LOCAL_MACHINE);
		oDCcmbMedien2.Value			=	psQueryRTRegString("LEIHLISTE_SORTIERUNG_MEDIEN_FELD2",HKEY_LOCAL_MACHINE);
		
		return nil;
	}
	/// <summary>
	/// Method pshAbbrechen
	/// </summary>
	[CallingConvention(CallingConvention.Clipper)]
	public virtual object pshAbbrechen(params object[] a)
	{
		// Nothing is written here, so the stored sort settings keep their previous values.
		EndDialog();
		return nil;
	}
	/// <summary>
	/// Method pshOK
	/// </summary>
	[CallingConvention(CallingConvention.Clipper)]
	public virtual object pshOK(params object[] a)
	{
		// The column values are compared before any write. For example, if both levels choose
		// "TITEL", the error names 'Medien.TITEL', the dialog stays open and none of the eight
		// values change.
		if (oDCcmbMedien1.Value == oDCcmbMedien2.Value)
		{
			FehlerBox((string)("Das Datenbankfeld 'Medien."+oDCcmbMedien1.Value+"' darf nur einmal in der Sortierung verwendet werden. Bitte verwenden Sie ein anderes Feld in Ihrer Auswahl."));
			return nil;
		}
		
		// The same rule applies to the user fields; for example, "KLASSE" on both levels is
		// rejected.
		if (oDCcmbBenutzer1.Value == oDCcmbBenutzer2.Value)
		{
			FehlerBox((string)("Das Datenbankfeld 'Benutzer."+oDCcmbBenutzer1.Value+"' darf nur einmal in der Sortierung verwendet werden. Bitte verwenden Sie ein anderes Feld in Ihrer Auswahl."));
			return nil;
		}

		// Level one stores its direction and field under keys without a suffix.
		psSetRTRegString("LEIHLISTE_SORTIERUNG_MEDIEN_REIHENFOLGE",		oDCcmbMedienASC1.Value,		HKEY_LOCAL_MACHINE);
		psSetRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_REIHENFOLGE",	oDCcmbBenutzerASC1.Value,	HKEY_LOCAL_MACHINE);

		psSetRTRegString("LEIHLISTE_SORTIERUNG_MEDIEN_FELD",			oDCcmbMedien1.Value,	HKEY_LOCAL_MACHINE);
		psSetRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_FELD",			oDCcmbBenutzer1.Value,	HKEY_LOCAL_MACHINE);
		
		
		// Level two uses the same key names with a trailing 2.
		psSetRTRegString("LEIHLISTE_SORTIERUNG_MEDIEN_REIHENFOLGE2",		oDCcmbMedienASC2.Value,		HKEY_LOCAL_MACHINE);
		psSetRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_REIHENFOLGE2",	oDCcmbBenutzerASC2.Value,	HKEY_LOCAL_MACHINE);

		psSetRTRegString("LEIHLISTE_SORTIERUNG_MEDIEN_FELD2",			oDCcmbMedien2.Value,	HKEY_LOCAL_MACHINE);
		psSetRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_FELD2",			oDCcmbBenutzer2.Value,	HKEY_LOCAL_MACHINE);
		
		// The dialog closes only after all eight values are written.
		EndDialog();
		return nil;
	}
}

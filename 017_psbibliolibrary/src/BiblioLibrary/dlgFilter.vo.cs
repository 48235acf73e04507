/*
 * Defines named integer constants from 100 to 120 for use as identifiers, so other code can refer
 * to each value by name instead of a bare number.
 */
namespace BiblioLibrary
{
	/// <summary>
	/// Being static and internal, the class cannot be instantiated and is visible only inside this
	/// assembly; each const value is compiled into the code that uses it.
	/// </summary>
	internal static class DlgFilterIds
	{
		/// <summary>
		/// Entries are sorted by name, not by value, so scan the whole list before choosing a new
		/// number.
		/// </summary>
		internal const int DLGFILTER_VO_CMBFELD1 = 100;
		internal const int DLGFILTER_VO_CMBFELD1_SUCHE = 103;
		internal const int DLGFILTER_VO_CMBOP1 = 102;
		internal const int DLGFILTER_VO_CMBOPERATOREN = 101;
		internal const int DLGFILTER_VO_CMBUNDODER = 104;
		internal const int DLGFILTER_VO_FIXEDBITMAP1 = 120;
		internal const int DLGFILTER_VO_FRM1 = 115;
		internal const int DLGFILTER_VO_FRM2 = 116;
		internal const int DLGFILTER_VO_ICOPIC = 119;
		internal const int DLGFILTER_VO_MLEFILTER = 106;
		internal const int DLGFILTER_VO_PSHCLOSE = 110;
		internal const int DLGFILTER_VO_PSHFILTER = 105;
		internal const int DLGFILTER_VO_PSHLEEREN = 107;
		internal const int DLGFILTER_VO_PSHNURSELEKTIERTE = 108;
		internal const int DLGFILTER_VO_PSHSETZEN = 109;
		internal const int DLGFILTER_VO_TXT5 = 117;
		internal const int DLGFILTER_VO_TXT6 = 118;
		internal const int DLGFILTER_VO_TXT7 = 119;
		internal const int DLGFILTER_VO_TXTFELDER = 111;
		internal const int DLGFILTER_VO_TXTFILTER = 114;
		internal const int DLGFILTER_VO_TXTOPERATOREN = 101;
		internal const int DLGFILTER_VO_TXTUNDODER = 113;
		internal const int DLGFILTER_VO_TXTWERT = 112;
	}
}

/*
 * A data browser that remembers its column layout in an INI file section. Moving or resizing a
 * column marks the layout as changed. On Destroy the user is asked whether to save it, and
 * SaveSettings then rewrites the section's Spalte entries with each column's current width,
 * ordered by on-screen position. IniFile and IniSection should be set before Destroy so that the
 * prompt and the save use the intended file and section.
 */
using XSharp;
using XSharp.Internal;
using VO;
using CoreFunctions = XSharp.Core.Functions;
using RTFunctions = XSharp.RT.Functions;
using AppFunctions = brirevex.Functions;

public class brwInifile : brwStandard
{
	/// <summary>
	/// SaveSettings clears this flag again after a save.
	/// </summary>
	protected bool _lSaveSetting;	// soll die Konfiguration beim Schließen evtl. gesichert werden
	protected string _cIniFile = "";
	protected string _cIniSection = "";

	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension" })]
	public brwInifile(params __Usual[] args) : base(args)
	{
	}

	public virtual __Usual IniFile
	{
		get { return _cIniFile; }
		set { _cIniFile = (string)value; }
	}

	public virtual __Usual IniSection
	{
		get { return _cIniSection; }
		set { _cIniSection = (string)value; }
	}

	public virtual __Usual SaveSetting
	{
		get { return _lSaveSetting; }
		set { _lSaveSetting = (bool)value; }
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ColumnMoved(params __Usual[] args)
	{
		__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		base.ColumnMoved(oEvent);
		_lSaveSetting = true;
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ColumnReSize(params __Usual[] args)
	{
		__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		base.ColumnReSize(oEvent);
		_lSaveSetting = true;
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public override __Usual Destroy(params __Usual[] args)
	{
		// The prompt appears only when something changed, and the save happens only when Show
		// returns 6; base.Destroy runs afterwards in every case.
		if (_lSaveSetting &&
			new TextBox(__Usual._NIL, "Browser in " + CoreFunctions.Upper(_cIniFile),
				"Browser-Konfiguration in Sektion [" + CoreFunctions.Upper(_cIniSection) + "] sichern?", 36).Show() == 6)
		{
			SaveSettings(_cIniFile, _cIniSection);
		}
		base.Destroy();
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cIni", "cSektion" })]
	public virtual __Usual SaveSettings(params __Usual[] args)
	{
		int count = args != null ? args.Length : 0;
		__Usual cIni = count >= 1 ? args[0] : __Usual._NIL;
		__Usual cSektion = count >= 2 ? args[1] : __Usual._NIL;
		IniFile oIni;
		string cColName;
		uint i, nColumns;
		colStandard oCol;
		__Array aWerte;

		cColName = "";
		nColumns = (uint)ColumnCount;
		oIni = new IniFile(cIni);
		aWerte = RTFunctions.ArrayNew(nColumns);

		for (i = 1; i <= nColumns; i++)
		{
			oCol = (colStandard)__Usual.ToObject(GetColumn(i));
			// The stored entry is looked up by column index but filed below under the column's
			// visual position, so the saved entries follow the order the user sees. For example,
			// if column 2 was dragged to the front, its Spalte2 text is written back as Spalte1.
			cColName = (string)oIni.GetString(cSektion, "Spalte" + RTFunctions.NTrim(i));
			// The array grows whenever a visual position exceeds its length, so an out-of-range
			// position does not throw.
			if (oCol.VisualPos > (__Usual)RTFunctions.ALen(aWerte))
			{
				RTFunctions.ASize(aWerte, (uint)oCol.VisualPos);
			}
			// ChangeToken receives the stored text, token position 3 and the width less 2; a
			// 102-pixel column passes "100".
			aWerte[(int)oCol.VisualPos - 1] =
				(__Usual)AppFunctions.ChangeToken(cColName, 3, RTFunctions.NTrim(oCol.Width - 2));
		}
		// The length is read again because ASize may have grown the array in the loop above.
		nColumns = RTFunctions.ALen(aWerte);
		for (i = 1; i <= nColumns; i++)
		{
			oIni.WriteString(
				cSektion, "Spalte" + RTFunctions.NTrim(i),
				aWerte[(int)i - 1]);
		}

		_lSaveSetting = false;
		return __Usual._NIL;
	}
}

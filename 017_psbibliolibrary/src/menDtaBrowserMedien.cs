using XSharp;
using XSharp.Internal;

// Context menus of the grids of the data windows: a menu item calls the method of the window its HyperLabel names.

/// <summary>Context menu of the media grid (catalogue and search results).</summary>
public class menDtaBrowserMedien : VO.Menu
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public menDtaBrowserMedien(params __Usual[] args) : base()
	{
		this.RegisterItem(24170, new VO.HyperLabel(new __Symbol("ShowDetails"), "&Detailansicht", "Angaben zum Medium anzeigen", ""));
		this.RegisterItem(24171, new VO.HyperLabel(new __Symbol("pshMarkierteDrucken"), "Markierte &drucken", "Markierte Medien drucken", ""));
		this.RegisterItem(24172, new VO.HyperLabel(new __Symbol("pshMarkierteExportieren"), "Markierte &exportieren", "Markierte Medien exportieren", ""));
		this.RegisterItem(24173, new VO.HyperLabel(new __Symbol("deselectEverything"), "Markierung &aufheben", "Alle Markierungen aufheben", ""));
	}
}

/// <summary>Context menu of the data area of a grid.</summary>
public class menDtaBBrowser : VO.Menu
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public menDtaBBrowser(params __Usual[] args) : base()
	{
		this.RegisterItem(24180, new VO.HyperLabel(new __Symbol("AnsichtFormular"), "&Formularansicht", "Umschalten auf Eingabemaske", ""));
		this.RegisterItem(24181, new VO.HyperLabel(new __Symbol("pshMarkierteDrucken"), "Markierte &drucken", "Markierte Datensätze drucken", ""));
		this.RegisterItem(24182, new VO.HyperLabel(new __Symbol("pshMarkierteExportieren"), "Markierte &exportieren", "Markierte Datensätze exportieren", ""));
		this.RegisterItem(24183, new VO.HyperLabel(new __Symbol("deselectEverything"), "Markierung &aufheben", "Alle Markierungen aufheben", ""));
	}
}

/// <summary>Context menu of the captions of a grid.</summary>
public class menDtaBBrowserCaption : VO.Menu
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public menDtaBBrowserCaption(params __Usual[] args) : base()
	{
		this.RegisterItem(24190, new VO.HyperLabel(new __Symbol("AnsichtTabelle"), "&Tabellenansicht", "Umschalten auf Tabellenansicht", ""));
		this.RegisterItem(24191, new VO.HyperLabel(new __Symbol("AnsichtFormular"), "&Formularansicht", "Umschalten auf Eingabemaske", ""));
	}
}

/// <summary>Loans (table AUSLEIH: MNUM, BNUM, ADATUM, RDATUM, ASTATUS).</summary>
public partial class dbAusleih : psAdoServer
{
	[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
	public dbAusleih(params __Usual[] args) : base(args) { }

	// Benutzernummer des aktuellen Ausleihers eines Mediums (ASTATUS 1 oder 3), "" wenn es nicht ausgeliehen ist
	[ClipperCallingConvention(new string[] { "cMNummer" })]
	public virtual __Usual getAktuellerAusleiher(params __Usual[] args)
	{
		string cMNummer = args != null && args.Length > 0 && args[0].IsString ? XSharp.Core.Functions.AllTrim((string)args[0]) : "";
		var oCmd = new Xs2Ado.AdoCommand();
		oCmd.ActiveConnection = (Xs2Ado.AdoConnection)__Usual.ToObject(c.Functions.getAdoConnection());
		oCmd.CommandText = "SELECT BNUM FROM AUSLEIH WHERE MNUM=? AND (ASTATUS=1 OR ASTATUS=3)";
		oCmd.Parameters.Append(oCmd.CreateParameter("MNUM", 200, 1, 20, cMNummer));	// adVarChar, adParamInput
		int nRecords;
		Xs2Ado.AdoRecordSet oRS = oCmd.Execute(out nRecords);
		string cBNum = oRS.EOF ? "" : XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.AsString(oRS.FieldGet("BNUM")));
		oRS.Close();
		return cBNum;
	}
}

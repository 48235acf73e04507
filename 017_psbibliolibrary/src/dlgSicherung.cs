using System;
using XSharp;
using VO;
using static XSharp.RT.Functions;

// Backup and restore (L40): the constructors (VO Init) of dlgBackup_vo and dlgRestore_vo, written from their methods, and
// their owner's page with the list of databases to save (dlgBackup_vo.Show reads Owner:oTPdlgSicherungTab1_vo:odcLivSaveDatenbanken,
// one row per database, its folder name in column LVCDATENBANK).

public partial class dlgBackup_vo
{
	/// <summary>dlgBackup_vo{oParent, uExtra}: the progress of zipping (FabZip control) and of copying to the target drive.</summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public dlgBackup_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgBackup_vo", true)
	{
		oDCWork = new FixedText(this, 100, new Point(8, 8), new Dimension(320, 20), "");
		oDCWork.HyperLabel = new HyperLabel(new __Symbol("Work"), "", "", "");
		oDCFileText = new FixedText(this, 101, new Point(8, 32), new Dimension(320, 20), "");
		oDCFileText.HyperLabel = new HyperLabel(new __Symbol("FileText"), "", "", "");
		oDCProgressBar1 = new ProgressBar(this, 102, new Point(8, 56), new Dimension(320, 16));
		oDCProgressBar1.HyperLabel = new HyperLabel(new __Symbol("ProgressBar1"), "", "", "");
		oCCpshAbbrechen = new PushButton(this, 103, new Point(232, 80), new Dimension(96, 24), "Abbrechen");
		oCCpshAbbrechen.HyperLabel = new HyperLabel(new __Symbol("pshAbbrechen"), "Abbrechen", "", "");
		oDCfabZipCtrl = new FabZip.FabZipFileCtrl(this, 104, new Point(8, 80), new Dimension(200, 20), "");
		oDCfabZipCtrl.HyperLabel = new HyperLabel(new __Symbol("fabZipCtrl"), "", "", "");
		this.Caption = "Datensicherung";
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
	}

}

public partial class dlgRestore_vo
{
	/// <summary>dlgRestore_vo{oParent, cWildCard}: extracts an archive matching Drive+cWildCard into Target (PostInit: DIR_TEMP).</summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public dlgRestore_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgRestore_vo", true)
	{
		oDCWork = new FixedText(this, 100, new Point(8, 8), new Dimension(320, 20), "");
		oDCWork.HyperLabel = new HyperLabel(new __Symbol("Work"), "", "", "");
		oDCFileText = new FixedText(this, 101, new Point(8, 32), new Dimension(320, 20), "");
		oDCFileText.HyperLabel = new HyperLabel(new __Symbol("FileText"), "", "", "");
		oDCProgressBar1 = new ProgressBar(this, 102, new Point(8, 56), new Dimension(320, 16));
		oDCProgressBar1.HyperLabel = new HyperLabel(new __Symbol("ProgressBar1"), "", "", "");
		oCCpshCancel = new PushButton(this, 103, new Point(232, 80), new Dimension(96, 24), "Abbrechen");
		oCCpshCancel.HyperLabel = new HyperLabel(new __Symbol("pshCancel"), "Abbrechen", "", "");
		oDCFabZIPCtrl = new FabZip.FabZipFileCtrl(this, 104, new Point(8, 80), new Dimension(200, 20), "");
		oDCFabZIPCtrl.HyperLabel = new HyperLabel(new __Symbol("FabZIPCtrl"), "", "", "");
		this.Caption = "Datenwiederherstellung";
		this.PostInit(Dialoghilfe.Argument(args, 0), IsString(Dialoghilfe.Argument(args, 1)) ? Dialoghilfe.Argument(args, 1) : (__Usual)"SHERLOCK*.zip");
	}

}

/// <summary>The backup page: the databases (folders in DATADIR\datenbanken) to save, column LVCDATENBANK.</summary>
public class dlgSicherungTab1_vo : DialogWindow
{
	public ListView odcLivSaveDatenbanken;

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner" })]
	public dlgSicherungTab1_vo(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL, "dlgSicherungTab1_vo", false)
	{
		odcLivSaveDatenbanken = new ListView(this, 100, new Point(8, 8), new Dimension(320, 160));
		odcLivSaveDatenbanken.HyperLabel = new HyperLabel(new __Symbol("LivSaveDatenbanken"), "", "", "");
		odcLivSaveDatenbanken.AddColumn(new ListViewColumn(30, new HyperLabel(new __Symbol("LVCDATENBANK"), "Datenbank", "", "")));
		string cDir = c.Functions.PathCorrect(brirevex.Functions.GetGlobal(new __Symbol("DATADIR"))) + "\\datenbanken\\";
		foreach (__Usual aEintrag in Directory(cDir + "*", "D"))
		{
			string cName = (string)((__Array)aEintrag)[0];
			cName = cName.Substring(cName.LastIndexOf('\\') + 1);	// under Mono the pattern's "\" parts stay in the name
			if (cName == "." || cName == ".." || !((string)((__Array)aEintrag)[4]).Contains("D"))
			{
				continue;
			}
			ListViewItem oItem = new ListViewItem();
			oItem.SetText(cName, new __Symbol("LVCDATENBANK"));
			odcLivSaveDatenbanken.AddItem(oItem);
		}
	}
}

/// <summary>The backup dialog's owner: holds the page with the database list (oTPdlgSicherungTab1_vo).</summary>
public class dlgSicherung : DialogWindow
{
	public dlgSicherungTab1_vo oTPdlgSicherungTab1_vo;

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner" })]
	public dlgSicherung(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL, "dlgSicherung", true)
	{
		oTPdlgSicherungTab1_vo = new dlgSicherungTab1_vo(this);
		this.Caption = "Datensicherung/-wiederherstellung";
	}
}

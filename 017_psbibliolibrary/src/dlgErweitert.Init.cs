/*
 * Builds the Z39.50 source list and its edit dialog in code, and handles editing one source.
 * dlgErweitert fills its list through FillZ3950List when it is constructed, and again after each
 * edit, so the list shows the table as it is once dtaZ3950_Edit_vo has closed. The edit dialog
 * receives its data server as the third argument and binds to it with Use before PostInit.
 */
using XSharp;
using static XSharp.RT.Functions;

// Constructors (VO "Init") of the Z39.50 source list (dlgErweitert) and its edit dialog (dtaZ3950_Edit_vo); dlgErweitert.ChangeItem.

public partial class dlgErweitert_vo
{
	/// <summary>
	/// Only the owner window, argument 0, is used by this constructor; the other three arguments
	/// are accepted but not read.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public dlgErweitert_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgErweitert_vo")
	{
		this.Caption = "Z39.50-Quellen";
		oDClivServer2 = new livStandard(this, 100, new VO.Point(8, 8), new VO.Dimension(480, 200));
		oDClivServer2.HyperLabel = new VO.HyperLabel(new __Symbol("livServer2"), "livServer2", "", "");
		oDClivServer2.AddColumn(new VO.ListViewColumn(30, new VO.HyperLabel(new __Symbol("lvcanbieter"), "Anbieter")));
		oDClivServer2.AddColumn(new VO.ListViewColumn(8, new VO.HyperLabel(new __Symbol("lvcpriority"), "Priorität")));
		oDClivServer2.AddColumn(new VO.ListViewColumn(10, new VO.HyperLabel(new __Symbol("lvccountrycode"), "Ländercode")));
		// The buttons are 96 wide and sit on one row at y 216, their x positions 100 apart.
		oCCpshAdd = Dialoghilfe.Knopf(this, 101, 8, 216, "pshAdd", "Hinzufügen", 96);
		oCCpshChange = Dialoghilfe.Knopf(this, 102, 108, 216, "pshChange", "Ändern", 96);
		oCCpshDelete = Dialoghilfe.Knopf(this, 103, 208, 216, "pshDelete", "Löschen", 96);
		oCCpshWerkseinstellung = Dialoghilfe.Knopf(this, 104, 308, 216, "pshWerkseinstellung", "Werkseinstellung", 96);
		oCCpshOK = Dialoghilfe.Knopf(this, 105, 408, 216, "pshOK", "OK", 96);
		oCCpshAbbrechen = Dialoghilfe.Knopf(this, 106, 508, 216, "pshAbbrechen", "Abbrechen", 96);
	}

}

public partial class dlgErweitert
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public dlgErweitert(params __Usual[] args) : base(args)
	{
		// The list is filled once the base constructor has created the list view.
		this.FillZ3950List();
	}

	/// <summary>Edits the selected source (its RECID is the value of column lvcanbieter) in dtaZ3950_Edit_vo, then shows the list anew.</summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "nItem" })]
	public override __Usual ChangeItem(params __Usual[] args)
	{
		// With nothing selected, the method returns false without opening a server.
		__Usual oItem = ((VO.ListView)this.oDClivServer2).GetSelectedItem();
		if (IsNil(oItem)) return false;
		// The server is closed in finally even if the edit dialog throws; the list is refilled
		// only after a normal return.
		var oServer = new dbZ3950(true, false);
		try
		{
			// The selected row's value in column lvcanbieter becomes the dialog's uExtra argument.
			new dtaZ3950_Edit_vo(this, 0, oServer, Send(oItem, "GetValue", new __Symbol("lvcanbieter"))).Show();
		}
		finally
		{
			oServer.Close();
		}
		this.FillZ3950List();
		return true;
	}
}

public partial class dtaZ3950_Edit_vo
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public dtaZ3950_Edit_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dtaZ3950_Edit_vo")
	{
		this.Caption = "Z39.50-Quelle";
		string[] aFelder = { "Provider", "Address", "Username", "Passwort", "ISBNPrefix", "ORDER" };
		var aEdit = new sleSelnovio[aFelder.Length];
		for (int i = 0; i < aFelder.Length; i++)
		{
			// Six edits are stacked 28 pixels apart from y 8, which puts the last one (ORDER) at y
			// 148; the check box follows at y 176, and the control IDs run on from 100 to 109.
			aEdit[i] = new sleSelnovio(this, 100 + i, new VO.Point(120, 8 + 28 * i), new VO.Dimension(300, 24));
			aEdit[i].HyperLabel = new VO.HyperLabel(new __Symbol(aFelder[i]), aFelder[i], "", "");
		}
		// The fields are assigned by position, so this order must match aFelder.
		oDCProvider = aEdit[0]; oDCAddress = aEdit[1]; oDCUsername = aEdit[2]; oDCPasswort = aEdit[3]; oDCISBNPrefix = aEdit[4]; oDCORDER = aEdit[5];
		oDChypher = new VO.CheckBox(this, 106, new VO.Point(120, 176), new VO.Dimension(300, 24), "Bindestriche");
		oDChypher.HyperLabel = new VO.HyperLabel(new __Symbol("hypher"), "Bindestriche", "", "");
		oCCpshOK = new VO.PushButton(this, 107, new VO.Point(120, 208), new VO.Dimension(96, 24), "OK");
		oCCpshOK.HyperLabel = new VO.HyperLabel(new __Symbol("pshOK"), "OK", "", "");
		oCCpshAbbrechen = new VO.PushButton(this, 108, new VO.Point(224, 208), new VO.Dimension(96, 24), "Abbrechen");
		oCCpshAbbrechen.HyperLabel = new VO.HyperLabel(new __Symbol("pshAbbrechen"), "Abbrechen", "", "");
		oDCfixBeschreibung = new VO.FixedText(this, 109, new VO.Point(8, 240), new VO.Dimension(420, 60), "");
		oDCfixBeschreibung.HyperLabel = new VO.HyperLabel(new __Symbol("fixBeschreibung"), "", "", "");
		// Use binds the form only when a server is given; PostInit then receives the full argument
		// list.
		if (!IsNil(Dialoghilfe.Argument(args, 2))) this.Use(Dialoghilfe.Argument(args, 2));
		this.PostInit(args);
	}
}

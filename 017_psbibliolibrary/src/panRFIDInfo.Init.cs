using VO;
using XSharp;
using XSharp.Internal;

// Init of the RFID pane of the loan desk: it opens the reader, shows how many media lie on it and polls it every second
// (Timer), handing a changed stack to the loan desk (DisplayStack).
public partial class panRFIDInfo
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public panRFIDInfo(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL, "panRFIDInfo", false)
	{
		oDCfixAnzahl = new fixStandard(this, 400, new Point(8, 8), new Dimension(40, 20), "0");
		oDCfixAnzahl.HyperLabel = new HyperLabel(new __Symbol("fixAnzahl"), "0", "Medien auf dem Leser", "");
		oDCfixStatus = new FixedText(this, 401, new Point(52, 8), new Dimension(100, 20), "");
		oDCfixStatus.HyperLabel = new HyperLabel(new __Symbol("fixStatus"), "", "", "");
		oCCpshVerbuchen = new PushButton(this, 402, new Point(8, 34), new Dimension(140, 24), "Stapel verbuchen");
		oCCpshVerbuchen.HyperLabel = new HyperLabel(new __Symbol("pshVerbuchen"), "Stapel verbuchen", "", "");
		oCCpshVerbuchen.Disable();
		this.Size = new Dimension(155, 110);

		_oReader = new rfidReader();
		brirevex.Functions.AddGlobal(m._rfidreaderobject, new __Usual((object)_oReader));
		brirevex.Functions.AddGlobal(m._semaphor, false);
		timerFuncFinished = true;
		if ((bool)_oReader.oeffneLeser())
		{
			oDCfixStatus.CurrentText = "Leser bereit";
			_oReader.aktualisiereStack();
			oDCfixAnzahl.CurrentText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(_oReader.nMNummern));
		}
		else
		{
			oDCfixStatus.CurrentText = "Kein Leser";
		}
		oTimer = new FabTimer();
		oTimer.Start();
		this.RegisterTimer(1, false);
		this.PostInit(args != null && args.Length > 0 ? args[0] : __Usual._NIL);
	}
}

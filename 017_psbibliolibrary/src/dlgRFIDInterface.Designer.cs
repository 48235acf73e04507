using XSharp;
using XSharp.Internal;
using VO;

public partial class dlgRFIDInterface : VO.DialogWindow
{
	public PushButton oCCpshWasLiegt;
	public PushButton oCCpshWievielLiegt;
	public PushButton oCCpshAuto;
	public sleStandard oDCsleNummer;
	public RadioButton oCCrdbMedien;
	public RadioButton oCCrdbBenutzer;
	public PushButton oCCpshSchreiben;
	public PushButton oCCpshWelcheNummerLiegt;
	public MultiLineEdit oDCmleCommands;
	public PushButton oCCpshSchliessen;
	public GroupBox oDCGroupBox1;
	public FixedText oDCfixNummer;
	public GroupBox oDCGroupBox2;
	public FixedText oDCfixStatus;
	public FixedText oDCFixedText5;
	public FixedText oDCfixBeschreibung;
	public FixedText oDCFixedText6;
	public FixedBitmap oDCbmpRFID;
	public PushButton oCCpshClear;
	public CheckBox oDCchkDebugModus;
	public PushButton oCCpshCheckout;
	public PushButton oCCpshCheckin;

	protected rfidReader oReader;
	protected bool lAutoMode;

	[ClipperCallingConvention(new string[] { "oControlEvent" })]
	public override __Usual ButtonClick(params __Usual[] a)
	{
		__Usual oControlEvent = a != null && a.Length >= 1 ? a[0] : __Usual._NIL;
		__Symbol symSelectedControl;

		base.ButtonClick(oControlEvent);
		symSelectedControl = (__Symbol)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlEvent), "NameSym");

		if (symSelectedControl == new __Symbol("RDBMEDIEN"))
		{
			oDCsleNummer.Picture = brirevex.Functions.GetGlobal(new __Symbol("MNUMMERFORMAT"));
			oDCfixNummer.CurrentText = "Mediennummer";
		}
		else if (symSelectedControl == new __Symbol("RDBBENUTZER"))
		{
			oDCsleNummer.Picture = brirevex.Functions.GetGlobal(new __Symbol("BNUMMERFORMAT"));
			oDCfixNummer.CurrentText = "Benutzernummer";
		}

		return base.ButtonClick(oControlEvent);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshAuto(params __Usual[] a)
	{
		if (!lAutoMode) // Timer einschalten
		{
			this.RegisterTimer(1, false);
			lAutoMode = true;
		}
		else
		{
			lAutoMode = false;
			this.RegisterTimer(0, true);
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshClear(params __Usual[] a)
	{
		oDCmleCommands.CurrentText = "";
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshSchliessen(params __Usual[] a)
	{
		this.EndDialog();
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshSchreiben(params __Usual[] a)
	{
		if (lAutoMode)
		{
			c.Functions.FehlerBox("Bitte zunächst Automatik-Lesemodus ausschalten!");
			return __Usual._NIL;
		}

		if ((bool)oCCrdbMedien.Pressed)
		{
			oReader.schreibeNummer(oDCsleNummer.CurrentText, 2);
		}
		else
		{
			oReader.schreibeNummer(oDCsleNummer.CurrentText, 1);
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshWasLiegt(params __Usual[] a)
	{
		oReader.aktualisiereStack();
		oDCmleCommands.CurrentText = "";
		oDCmleCommands.CurrentText += "Benutzernummern:" + "\r\n";
		for (int n = 1; n <= XSharp.RT.Functions.ALen(oReader.aBNummern); n++)
		{
			oDCmleCommands.CurrentText += oReader.aBNummern[n - 1] + "\r\n";
		}
		oDCmleCommands.CurrentText += "\r\n" + "Mediennummern:" + "\r\n";
		for (int n = 1; n <= XSharp.RT.Functions.ALen(oReader.aMNummern); n++)
		{
			oDCmleCommands.CurrentText += oReader.aMNummern[n - 1] + "\r\n";
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshWelcheNummerLiegt(params __Usual[] a)
	{
		oDCmleCommands.CurrentText = "Folgende Nummern liegen auf dem Leser: " + "\r\n\r\n";
		__Array aNummern = (__Array)oReader.gibLiegendeMNummern();
		for (int n = 1; n <= XSharp.RT.Functions.ALen(aNummern); n++)
		{
			oDCmleCommands.CurrentText += aNummern[n - 1] + "\r\n" + " - " + "\r\n";
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshWievielLiegt(params __Usual[] a)
	{
		// Anzahl der aktuell anliegenden Medien und Ausweise
		oReader.aktualisiereStack();
		oDCmleCommands.CurrentText = "Es liegen " + XSharp.RT.Functions.Str(oReader.nMNummern) + " Medien";
		oDCmleCommands.CurrentText += "\r\nEs liegen " + XSharp.RT.Functions.Str(oReader.nBNummern) + " Ausweise";
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual QueryClose(params __Usual[] a)
	{
		if (!(bool)oReader.schliesseLeser())
		{
			c.Functions.FehlerBox("Leser lässt sich nicht schließen.");
		}
		return true;
	}

	[ClipperCallingConvention(new string[] { })]
	public override __Usual Timer(params __Usual[] a)
	{
		this.pshWasLiegt();
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cString" })]
	public virtual __Usual writeInMLE(params __Usual[] a)
	{
		__Usual cString = a != null && a.Length >= 1 ? a[0] : __Usual._NIL;
		if ((bool)oDCchkDebugModus.Checked)
		{
			oDCmleCommands.CurrentText += cString + "\r\n";
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshCheckout(params __Usual[] a)
	{
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshCheckin(params __Usual[] a)
	{
		return __Usual._NIL;
	}
}

/*
 * Shows the state of an RFID reader's stack in a dialog panel and passes actions to the owner
 * window. Dispatch sends timer messages to Timer. When the count the reader remembers differs from
 * the count it reports now, Timer refreshes the reader's stack, clears the owner's lEbenVerbucht
 * flag, shows nMNummern and hands the stack to the owner's DisplayStack. Timer_fuer_ThreadVariante
 * does the same refresh for a reader taken from a global, guarded by a shared semaphore global.
 */
#pragma warning disable 1591

using brirevex;
using VO;
using XSharp;
using XSharp.Internal;

public partial class panRFIDInfo : dlgStandard
{
	/// <summary>
	/// 275 is the Win32 WM_TIMER message code (0x0113), which Dispatch compares with each event's
	/// message.
	/// </summary>
	private const int WM_TIMER = 275;

	// Instance Vars

	public fixStandard oDCfixAnzahl;
	public FixedText oDCfixStatus;
	public PushButton oCCpshVerbuchen;
	protected rfidReader _oReader;
	public int nOnStack;
	/// <summary>
	/// Reentrancy guard for Timer_fuer_ThreadVariante: while it is false, further calls return at
	/// once.
	/// </summary>
	protected bool timerFuncFinished;
	protected FabTimer oTimer;

	private __Usual GetReaderValue()
	{
		return new __Usual((object)_oReader);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual closeIt(params __Usual[] args)
	{
		_oReader.schliesseLeser();
		if (oTimer != null)
		{
			oTimer.Stop();
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Dispatch(params __Usual[] args)
	{
		__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		// Timer events run Timer first, and every event still reaches the base Dispatch
		// afterwards.
		if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "message") == (__Usual)WM_TIMER)
		{
			Timer();
		}
		return base.Dispatch(new __Usual[] { oEvent });
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshVerbuchen(params __Usual[] args)
	{
		XSharp.RT.Functions.__InternalSend(this.Owner, "verbucheRFIDStack", new __Usual[0]);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual QueryClose(params __Usual[] args)
	{
		this._oReader.schliesseLeser();
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public override __Usual Timer(params __Usual[] args)
	{
		int nInit = _oReader.nOnStack;
		int kaputt = (int)_oReader.wievielLiegt();
		// Equal counts, for example 3 and 3, mean the stack is unchanged, so the display is left
		// as it is.
		if (nInit == kaputt)
		{
			return __Usual._NIL;
		}
		_oReader.aktualisiereStack();
		XSharp.RT.Functions.IVarPut(__Usual.ToObject(this.Owner), "lEbenVerbucht", false);
		oDCfixAnzahl.CurrentText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(new __Usual[] { _oReader.nMNummern }));
		XSharp.RT.Functions.__InternalSend(this.Owner, "DisplayStack", new __Usual[] { this._oReader.aStack });
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual Timer_fuer_ThreadVariante(params __Usual[] args)
	{
		int i = 0;
		if (!timerFuncFinished)
		{
			return __Usual._NIL;
		}
		timerFuncFinished = false;
		// The reader is read again from the global on each call and replaces the current _oReader.
		_oReader = (rfidReader)__Usual.ToObject(brirevex.Functions.GetGlobal(m._rfidreaderobject));

		// Waits at most five rounds of 200 ms, about one second, while the semaphore is set, then
		// sets it either way.
		while (brirevex.Functions.GetGlobal(m._semaphor) == (__Usual)true && i < 5)
		{
			i++;
			VOWin32APILibrary.Functions.Sleep(200u);
		}
		brirevex.Functions.AddGlobal(m._semaphor, true); // belegen. Sobald belegt: andere Methoden kommen bei der While Schleife nicht weiter.

		// Both exits after this point set timerFuncFinished back to true and release the
		// semaphore, so later calls can run.
		if (!(bool)this._oReader.istStapelVeraendert())
		{
			timerFuncFinished = true;
			brirevex.Functions.AddGlobal(m._semaphor, false);
			return __Usual._NIL;
		}

		XSharp.RT.Functions.IVarPut(__Usual.ToObject(this.Owner), "lEbenVerbucht", false);
		oDCfixAnzahl.CurrentText = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(new __Usual[] { _oReader.nMNummern }));
		XSharp.RT.Functions.__InternalSend(this.Owner, "DisplayStack", new __Usual[] { this._oReader.aStack });
		timerFuncFinished = true;
		brirevex.Functions.AddGlobal(m._semaphor, false);
		return __Usual._NIL;
	}

	public virtual __Usual oReader
	{
		get { return GetReaderValue(); }
	}
}

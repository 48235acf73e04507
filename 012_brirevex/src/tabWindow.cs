/*
 * Keeps a form and its owner agreeing on Valid, and shows the focused control's help text in the
 * shell's status bar. It also binds a data server to the form and to each sub-form in aSubForms,
 * or unbinds them. Every method takes its arguments as an optional array and returns NIL.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;

public class tabWindow : dtaAbstract
{
	public override __Usual Valid
	{
		set
		{
			__Usual v = value;
			base.Valid = v;
			// The value is stored on this form first and then copied to the Owner's Valid, so both
			// objects see the same setting.
			IVarPut(__Usual.ToObject(Owner), "Valid", v);
		}
	}

	protected uint _nRecno;

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual EditFocusChange(params __Usual[] a)
	{
		__Usual oEvent = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
		base.EditFocusChange(oEvent);
		// The status bar is updated only when a control gains focus, the shell has a status bar
		// and the event carries a hyperlabel; otherwise the base handling is all that runs.
		if ((bool)IVarGet(__Usual.ToObject(oEvent), "gotFocus") && !IsNil(IVarGet(brirevex.Functions.GetShell(__Usual.ToObject(Owner)), "StatusBar")) && !IsNil(IVarGet(__Usual.ToObject(oEvent), "hyperLabel")))
		{
			IVarPut(__Usual.ToObject(IVarGet(brirevex.Functions.GetShell(__Usual.ToObject(Owner)), "statusBar")), "controlText", IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oEvent), "hyperLabel")), "description"));
		}
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oServer" })]
	public virtual __Usual LinkServer(params __Usual[] a)
	{
		__Usual oServer = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
		Use(oServer);
		// The form uses the server first, then each sub-form is sent use with the same server, so
		// the whole set shares one data source.
		AEval(aSubForms, (ICodeblock)new CodeBlock(new ValueTransform<__Usual, __Usual>(oSub => Send(oSub, "use", oServer)), " { | oSub | oSub:use (oServer) }"));
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual UnlinkServer(params __Usual[] a)
	{
		__Unlink();
		// The unlink mirrors LinkServer: the form unlinks itself first, then every sub-form is
		// sent __unlink.
		AEval(aSubForms, (ICodeblock)new CodeBlock(new ValueTransform<__Usual, __Usual>(oSub => Send(oSub, "__unlink")), " { | oSub | oSub:__unlink () }"));
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oOwner", "nCtrlID", "oServer" })]
	public tabWindow(params __Usual[] a) : base(a)
	{
	}
}

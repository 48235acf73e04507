using VO;
using XSharp;
using Internal = XSharp.Internal;
using static c.Functions;
using static XSharp.RT.Functions;

// enables double click on Calendar and pass to owner of dialog
public class dlgVormerkungMonthCalendarControl : VO.MonthCalendar
{
	[Internal.ClipperCallingConvention( new string[]{"oEvent"} )]
	public override __Usual MouseButtonDoubleClick(params __Usual[] a)
	{
		__Usual oEvent = a != null && a.Length >= 1 ? a[0] : __Usual._NIL;
		// call pshOK of owner dialog
		Send(this.Owner, "pshOK");
		return base.MouseButtonDoubleClick(oEvent);
	}

	[Internal.ClipperCallingConvention( new string[]{"oOwner", "xID", "oPoint", "oDimension", "dwStyle", "lDataAware"} )]
	public dlgVormerkungMonthCalendarControl(params __Usual[] a) : base(a)
	{
	}
}

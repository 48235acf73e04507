/*
 * Adds search-result behaviour to the dtaMedien browse window. Key-down events with the Key_Down
 * or Key_Up codes move the record pointer before normal dispatch. EscapeFromWindow asks the
 * owner's top pane to reset its search, and closing is tied to the owner. ShowDetails opens a
 * detail dialog on the browser's server, and ShowKatalog opens a catalogue window positioned on
 * the selected media number.
 */
#pragma warning disable 1591, 219, 162

using XSharp;
using VO;
using Functions = c.Functions;

namespace ps_biblio_library
{
public partial class dtaMedien_Recherche : dtaMedien
{
  private const int Key_Down = 34;
  private const int Key_Up = 33;
  private const int WM_KEYDOWN = 0x0100;
  private const int SHOW_MODELESS = 3;
  private const int ARRANGE_HORIZ = 2;

  [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
  public override __Usual Dispatch(params __Usual[] a)
  {
	__Usual oEvent = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
	// After the skip, the event still goes to the base Dispatch, so default key handling runs as
	// well.
	if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "Message") == WM_KEYDOWN && XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "wParam") == Key_Down)
	{
		this.SkipNext();
	}
	else if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "Message") == WM_KEYDOWN && XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "wParam") == Key_Up)
	{
		this.SkipPrevious();
	}
	return base.Dispatch(oEvent);
  }


  [XSharp.Internal.ClipperCallingConvention(new string[] { })]
  public virtual __Usual EscapeFromWindow(params __Usual[] a)
  {
	XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "oTopPane"), "resetSuche");
	return default(__Usual);
  }


  [XSharp.Internal.ClipperCallingConvention(new string[] { "kEvent", "uDescription" })]
  public override __Usual Notify(params __Usual[] a)
  {
	// Every notification is answered with true and never reaches the base Notify.
	return true;
  }

  [XSharp.Internal.ClipperCallingConvention(new string[] { })]
  public override __Usual QueryClose(params __Usual[] a)
  {
	// The owner is told to close first. This window then closes only when the owner's
	// lViaRotesKreuz is true, and otherwise vetoes its own close.
	XSharp.RT.Functions.Send(this.Owner, "close");
	if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "lViaRotesKreuz"))
	{
		return true;
	}
	return false;
  }


  [XSharp.Internal.ClipperCallingConvention(new string[] { })]
  public virtual __Usual ShowDetails(params __Usual[] a)
  {
	__Usual oMainWin = brirevex.Functions.GetGlobal(new __Symbol("WINSHELL"));

	// If the main shell already has a dtaMedien child, no detail dialog opens. Otherwise focus
	// returns to the browser after it opens.
	if ((dtaMedien)__Usual.ToObject(XSharp.RT.Functions.Send(oMainWin, "FirstChild", new __Symbol("DTAMEDIEN"))) != null)
	{
		return default(__Usual);
	}

	dlgRecherche_Detailansicht_vo oDetail = new dlgRecherche_Detailansicht_vo(new __Usual(this), XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Browser), "Server"));
	oDetail.Show(SHOW_MODELESS);
	XSharp.RT.Functions.Send(this.Browser, "SetFocus");
	return 0;
  }


  [XSharp.Internal.ClipperCallingConvention(new string[] { })]
  public virtual __Usual ShowKatalog(params __Usual[] a)
  {
	dtaMedien oKatalog;
	string cMNUMMER = "";

	// Returns at once unless istAnwenderAuthorisiert(2) is true.
	if (!(bool)Functions.istAnwenderAuthorisiert(2))
	{
		return default(__Usual);
	}
	oKatalog = new dtaMedien(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "Owner"));
	// The order is set before Seek, so the seek looks up the selected record's number by MNUMMER.
	XSharp.RT.Functions.Send(oKatalog.Server, "SetOrder", "MNUMMER");
	cMNUMMER = (string)XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Browser), "Server"), "FIELDGET", new __Symbol("MNUMMER"));

	XSharp.RT.Functions.Send(oKatalog.Server, "Seek", cMNUMMER);
	oKatalog.Show();
	XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "Owner"), "Arrange", ARRANGE_HORIZ);

	return default(__Usual);
  }
}
}

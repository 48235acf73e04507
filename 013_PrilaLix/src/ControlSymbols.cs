/// <summary>
/// Holds one shared symbol per upper-case name, each created once when the class is first used, so
/// other code can compare against these fields instead of building a new symbol every time.
/// FabBitmapButton compares a caption position against the five position symbols, both when
/// CaptionPos is set and when _CalcImageRect lays out the image. The remaining fields hold further
/// control, property and event names of the same kind.
/// </summary>
internal static class ControlSymbols
{
    internal static readonly XSharp.__Symbol _bottom = new XSharp.__Symbol("BOTTOM");
    internal static readonly XSharp.__Symbol _top = new XSharp.__Symbol("TOP");
    internal static readonly XSharp.__Symbol _right = new XSharp.__Symbol("RIGHT");
    internal static readonly XSharp.__Symbol _left = new XSharp.__Symbol("LEFT");
    internal static readonly XSharp.__Symbol _center = new XSharp.__Symbol("CENTER");
    internal static readonly XSharp.__Symbol _edit = new XSharp.__Symbol("EDIT");
    internal static readonly XSharp.__Symbol _listbox = new XSharp.__Symbol("LISTBOX");
    internal static readonly XSharp.__Symbol ___settext = new XSharp.__Symbol("__SETTEXT");
    internal static readonly XSharp.__Symbol _fabcustomtextcntrl = new XSharp.__Symbol("FABCUSTOMTEXTCNTRL");
    internal static readonly XSharp.__Symbol _caption = new XSharp.__Symbol("CAPTION");
    internal static readonly XSharp.__Symbol _font = new XSharp.__Symbol("FONT");
    internal static readonly XSharp.__Symbol _color = new XSharp.__Symbol("COLOR");
    internal static readonly XSharp.__Symbol _textcolor = new XSharp.__Symbol("TEXTCOLOR");
    internal static readonly XSharp.__Symbol _onfabjoybuttondown = new XSharp.__Symbol("ONFABJOYBUTTONDOWN");
    internal static readonly XSharp.__Symbol _onfabjoybuttonup = new XSharp.__Symbol("ONFABJOYBUTTONUP");
    internal static readonly XSharp.__Symbol _onfabjoymove = new XSharp.__Symbol("ONFABJOYMOVE");
    internal static readonly XSharp.__Symbol _onfabjoyzmove = new XSharp.__Symbol("ONFABJOYZMOVE");
    internal static readonly XSharp.__Symbol _onfabtimer = new XSharp.__Symbol("ONFABTIMER");
    internal static readonly XSharp.__Symbol _last = new XSharp.__Symbol("LAST");
}

/*
 * Implements a main shell window that keeps its own registry of child windows, toolbar controls
 * and statusbar controls in dynamic arrays, and a derived shell that also keeps named data
 * servers. Children and controls are added by the Register methods and removed by the Unregister
 * methods, which find an entry by AScan and then compact the array. The query, broadcast and
 * enable/disable methods all walk these same arrays. Close tears the registry down: the server
 * shell closes its servers first, then the base shell frees its bitmap, asks its owner to quit and
 * closes the window. The two static classes hold cached symbols and PSZ strings used as constants.
 */
using XSharp;
using XSharp.Internal;
using MELVENOR;
using static XSharp.RT.Functions;

#region ウィンドウシェルを定義する一般的なタスク

public partial class winShellAbstract : SETopAppWindow
{
    /// <summary>
    /// Registered child windows in registration order. RegisterChild does not check for duplicates,
    /// and UnregisterChild removes only the first match.
    /// </summary>
    protected __Array _aChildWindows;
    /// <summary>
    /// Set by SetChild and returned through CurrentChild. Only SetChild and Close change it, so
    /// unregistering that child does not clear it.
    /// </summary>
    protected VO.Window _oCurrentChild;
    /// <summary>
    /// Controls that EnableToolbarControls and DisableToolbarControls switch as a group.
    /// </summary>
    protected __Array _aToolbarControls;
    protected __Array _aStatusbarControls;
    /// <summary>
    /// Raw GDI handle that Close passes to DeleteObject when it is non-null.
    /// </summary>
    protected unsafe void* hBkGndBitMap;

    /// <summary>
    /// Wraps the current child in a USUAL; the wrapped object is null when no child is set.
    /// </summary>
    public virtual __Usual CurrentChild
    {
        get { return new __Usual((object)_oCurrentChild); }
    }

    /// <summary>
    /// Frees the background bitmap, drops all four registry references, sends Quit to the owner and
    /// only then lets the base class close with the original event. After this the registry arrays
    /// are null.
    /// </summary>
    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override unsafe __Usual Close(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        if (hBkGndBitMap != null)
        {
            VOWin32APILibrary.Functions.DeleteObject(hBkGndBitMap);
        }
        _oCurrentChild      = null;
        _aChildWindows      = null;
        _aToolbarControls   = null;
        _aStatusbarControls = null;
        Send(this.Owner, "Quit");
        base.Close(oEvent);
        return __Usual._NIL;
    }

    /// <summary>
    /// Asks each child to end itself with EndWindow(true) and returns true only if the child array
    /// ends up empty. The index advances only past a child that refuses. After a successful close
    /// it stays put, expecting the closed child to have left _aChildWindows so the next child now
    /// sits in that slot. Example: for children A, B, C where B refuses, A closes and B shifts to
    /// slot 1. B refuses, so the index moves to 2. C closes, the loop ends with one child left, and
    /// the result is false.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual CloseChildren(params __Usual[] args)
    {
        uint nIndex = 1u;
        while (ALen(_aChildWindows) >= nIndex)
        {
            if (!(bool)Send(_aChildWindows[(int)nIndex - 1], "EndWindow", true))
            {
                nIndex++;
            }
            // Calls ApplicationExec after each attempt, before the array length is checked again.
            VOGUIClasses.Functions.ApplicationExec(1);
        }
        return ALen(_aChildWindows) == 0u;
    }

    /// <summary>
    /// With no argument, returns the total number of children. With a class symbol, counts only
    /// children whose ClassName equals it exactly, so subclasses of that class are not counted.
    /// Example: children of classes X, Y, X with symChild X gives 2.
    /// </summary>
    [ClipperCallingConvention(new string[] { "symChild" })]
    public virtual __Usual CountChild(params __Usual[] args)
    {
        __Usual symChild = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        uint nCount;
        if (symChild == __Usual._NIL)
        {
            nCount = ALen(_aChildWindows);
        }
        else
        {
            nCount = 0u;
            // The closure adds 1 to the captured nCount for each match, so the count builds up
            // outside AEval.
            AEval(_aChildWindows,
                new CodeBlock(new ValueTransform<__Usual, __Usual>(oWin =>
                    nCount = nCount + ((__Usual)ClassName(__Usual.ToObject(oWin)) == symChild ? 1u : 0u)),
                    " \t      { | oWin | nCount += IIF (ClassName (oWin) == symChild, 1, 0) }"));
        }
        return nCount;
    }

    /// <summary>
    /// Sends disable to every registered statusbar control. The three methods below do the same
    /// with enable, or with the toolbar array.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual DisableStatusbarControls(params __Usual[] args)
    {
        AEval(_aStatusbarControls, new CodeBlock(new ValueTransform<__Usual, __Usual>(oControl => Send(oControl, "disable")), " { | oControl | oControl:disable () }"));
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual DisableToolbarControls(params __Usual[] args)
    {
        AEval(_aToolbarControls, new CodeBlock(new ValueTransform<__Usual, __Usual>(oControl => Send(oControl, "disable")), " { | oControl | oControl:disable () }"));
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual EnableStatusbarControls(params __Usual[] args)
    {
        AEval(_aStatusbarControls, new CodeBlock(new ValueTransform<__Usual, __Usual>(oControl => Send(oControl, "enable")), " { | oControl | oControl:enable () }"));
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual EnableToolbarControls(params __Usual[] args)
    {
        AEval(_aToolbarControls, new CodeBlock(new ValueTransform<__Usual, __Usual>(oControl => Send(oControl, "enable")), " { | oControl | oControl:enable () }"));
        return __Usual._NIL;
    }

    /// <summary>
    /// Returns the first registered child whose ClassName equals symChild, or the first child of
    /// all when symChild is NIL. Returns null when nothing matches or no child is registered.
    /// </summary>
    [ClipperCallingConvention(new string[] { "symChild" })]
    public virtual __Usual FirstChild(params __Usual[] args)
    {
        __Usual symChild = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        VO.Window oWin;
        // AScan gives a 1-based position, with 0 meaning no match, hence nPos - 1 when indexing
        // the zero-based __Array.
        uint nPos = AScan(_aChildWindows, new __Usual((object)new CodeBlock(
            new ValueTransform<__Usual, __Usual>(oChild => symChild == __Usual._NIL || (__Usual)ClassName(__Usual.ToObject(oChild)) == symChild),
            "       { | oWin | ClassName (oWin) == symChild }")));
        if (nPos > 0u)
        {
            oWin = (VO.Window)__Usual.ToObject(_aChildWindows[(int)nPos - 1]);
        }
        else
        {
            oWin = null;
        }
        return new __Usual((object)oWin);
    }

    /// <summary>
    /// Works like FirstChild but searches from the end, so among children of one class the most
    /// recently registered one wins.
    /// </summary>
    [ClipperCallingConvention(new string[] { "symChild" })]
    public virtual __Usual LastChild(params __Usual[] args)
    {
        __Usual symChild = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        uint nPos = 0u;
        VO.Window oWin;

        if (symChild != __Usual._NIL)
        {
            // Counts down from ALen to 1. When the array is empty the body never runs and nPos
            // stays 0, which yields null below.
            for (uint nCount = ALen(_aChildWindows); nCount >= 1u; nCount--)
            {
                if ((__Usual)ClassName(__Usual.ToObject(_aChildWindows[(int)nCount - 1])) == symChild)
                {
                    nPos = nCount;
                    break;
                }
            }
        }
        else
        {
            // Without a class filter the answer is the last element, or position 0 when the array
            // is empty.
            nPos = ALen(_aChildWindows);
        }

        if (nPos > 0u)
        {
            oWin = (VO.Window)__Usual.ToObject(_aChildWindows[(int)nPos - 1]);
        }
        else
        {
            oWin = null;
        }
        return new __Usual((object)oWin);
    }

    /// <summary>
    /// Appends oChild as given, with no type or duplicate check. The VO.Window casts in FirstChild
    /// and LastChild therefore expect callers to pass only windows.
    /// </summary>
    [ClipperCallingConvention(new string[] { "oChild" })]
    public virtual __Usual RegisterChild(params __Usual[] args)
    {
        __Usual oChild = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        AAdd(_aChildWindows, oChild);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oControl" })]
    public virtual __Usual RegisterStatusbarControl(params __Usual[] args)
    {
        __Usual oControl = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        AAdd(_aStatusbarControls, oControl);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oControl" })]
    public virtual __Usual RegisterToolbarControl(params __Usual[] args)
    {
        __Usual oControl = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        AAdd(_aToolbarControls, oControl);
        return __Usual._NIL;
    }

    /// <summary>
    /// Sends the message named by symName to each child that has such a method and skips the other
    /// children. Return values are discarded.
    /// </summary>
    [ClipperCallingConvention(new string[] { "symName" })]
    public virtual __Usual SendToChildren(params __Usual[] args)
    {
        __Usual symName = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        AEval(_aChildWindows, new CodeBlock(new ValueTransform<__Usual, __Usual>(oChild =>
                IsMethod(__Usual.ToObject(oChild), (string)symName)
                    ? Send(oChild, symName)
                    : __Usual._NIL),
            " { | oChild | \t   IIF ( IsMethod (oChild, symName) \t\t\t , Send     (oChild, symName)           , NIL           ) }"));
        return __Usual._NIL;
    }

    /// <summary>
    /// Empty treats NIL or a null object as no child, which clears the current child. Any other
    /// value is cast to VO.Window, so a non-window argument throws InvalidCastException.
    /// </summary>
    [ClipperCallingConvention(new string[] { "oChild" })]
    public virtual __Usual SetChild(params __Usual[] args)
    {
        __Usual oChild = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        if (Empty(oChild))
        {
            _oCurrentChild = null;
        }
        else
        {
            _oCurrentChild = (VO.Window)__Usual.ToObject(oChild);
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Removes the first element equal to oChild and leaves the array untouched when none matches.
    /// </summary>
    [ClipperCallingConvention(new string[] { "oChild" })]
    public virtual __Usual UnregisterChild(params __Usual[] args)
    {
        __Usual oChild = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        uint nPos = AScan(_aChildWindows, oChild);
        if (nPos > 0u)
        {
            // ADel shifts the later elements left and puts NIL in the last slot without shortening
            // the array. ASize then cuts that slot off, so ALen drops by one. Example: removing B
            // from {A, B, C} gives {A, C, NIL} and then {A, C}.
            ADel(_aChildWindows, nPos);
            ASize(_aChildWindows, ALen(_aChildWindows) - 1u);
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Uses the same removal pattern for statusbar controls; the next method applies it to
    /// _aToolbarControls.
    /// </summary>
    [ClipperCallingConvention(new string[] { "oControl" })]
    public virtual __Usual UnregisterStatusbarControl(params __Usual[] args)
    {
        __Usual oControl = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        uint nPos = AScan(_aStatusbarControls, oControl);
        if (nPos > 0u)
        {
            ADel(_aStatusbarControls, nPos);
            ASize(_aStatusbarControls, ALen(_aStatusbarControls) - 1u);
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oControl" })]
    public virtual __Usual UnregisterToolbarControl(params __Usual[] args)
    {
        __Usual oControl = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        uint nPos = AScan(_aToolbarControls, oControl);
        if (nPos > 0u)
        {
            ADel(_aToolbarControls, nPos);
            ASize(_aToolbarControls, ALen(_aToolbarControls) - 1u);
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Asks oSource to commit first. Only when commit returns true does it send Refresh, with
    /// oSource as the argument, to every other child that is a DataWindow instance and has a
    /// Refresh method. The source itself and children that are not data windows are skipped, and if
    /// commit fails no child is refreshed.
    /// </summary>
    [ClipperCallingConvention(new string[] { "oSource" })]
    public virtual __Usual UpdateChildren(params __Usual[] args)
    {
        __Usual oSource = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        uint mx;
        // The child count is read once, before the loop runs.
        uint mi = ALen(_aChildWindows);
        if ((bool)Send(oSource, "commit"))
        {
            for (mx = 1u; mx <= mi; mx++)
            {
                if (_aChildWindows[(int)mx - 1] != oSource &&
                    IsInstanceOf(__Usual.ToObject(_aChildWindows[(int)mx - 1]), (string)SymbolNames._datawindow) &&
                    IsMethod(__Usual.ToObject(_aChildWindows[(int)mx - 1]), (string)SymbolNames._refresh))
                {
                    Send(_aChildWindows[(int)mx - 1], (__Usual)SymbolNames._refresh, oSource);
                }
            }
        }
        return __Usual._NIL;
    }
}

#endregion
#region サーバーインターフェイスを定義する一般的なタスク

public partial class winShellServer : winShellAbstract
{
    /// <summary>
    /// Registered servers, stored as two-element pairs {name symbol, server object} and looked up
    /// by the name in the first element.
    /// </summary>
    protected __Array _aShellServer;
    protected __Array _aSymServer;

    public virtual __Usual Server
    {
        // Returns the whole pair array, not a single server.
        get { return _aShellServer; }
        set { _aSymServer = (__Array)value; }
    }

    /// <summary>
    /// Closes every registered server before clearing both arrays and calling
    /// winShellAbstract.Close. The servers are therefore closed before the owner is sent Quit and
    /// the window closes.
    /// </summary>
    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Close(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        CloseAllServer();
        _aShellServer = null;
        _aSymServer   = null;
        base.Close(oEvent);
        return __Usual._NIL;
    }

    /// <summary>
    /// Sends close to the server in each pair. IIndexer index 1 is zero-based and so picks the
    /// second element. The results of close are ignored, and the pairs stay in the array until
    /// Close nulls it.
    /// </summary>
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual CloseAllServer(params __Usual[] args)
    {
        AEval(_aShellServer, new CodeBlock(new ValueTransform<__Usual, __Usual>(aServer => Send(((IIndexer)aServer)[1], "close")), " { | aServer | aServer [2]:close () }"));
        return __Usual._NIL;
    }

    /// <summary>
    /// Delegates to UnregisterServer, so the entry is removed only if the server agrees to close.
    /// </summary>
    [ClipperCallingConvention(new string[] { "symName" })]
    public virtual __Usual CloseServer(params __Usual[] args)
    {
        __Usual symName = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        UnregisterServer(symName);
        return __Usual._NIL;
    }

    /// <summary>
    /// Adds a {symName, oServer} pair when the name is new. Otherwise it replaces only the server
    /// in the existing pair, so each name appears at most once when added through here. The
    /// replaced server is not closed. Example: registering #A, then #A again with another server,
    /// leaves one pair holding the second server.
    /// </summary>
    [ClipperCallingConvention(new string[] { "symName", "oServer" })]
    public virtual __Usual RegisterServer(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual symName = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual oServer = nArgs >= 2 ? args[1] : __Usual._NIL;
        uint nPos;
        nPos = AScan(_aShellServer, new __Usual((object)new CodeBlock(
            new ValueTransform<__Usual, __Usual>(aServer => ((IIndexer)aServer)[0] == symName),
            " { | aServer | aServer [1] == symName }")));
        if (nPos == 0u)
        {
            AAdd(_aShellServer, new __Array(new __Usual[] { symName, oServer }));
        }
        else
        {
            // Two-dimensional index: row nPos - 1, because AScan is 1-based, and column 1, the
            // zero-based server slot.
            _aShellServer[(int)nPos - 1, 1] = oServer;
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Finds the pair by name and sends close to its server. The pair is removed only when close
    /// returns true. A server that refuses stays registered, and an unknown name does nothing.
    /// </summary>
    [ClipperCallingConvention(new string[] { "symName" })]
    public virtual __Usual UnregisterServer(params __Usual[] args)
    {
        __Usual symName = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        uint nPos;
        nPos = AScan(_aShellServer, new __Usual((object)new CodeBlock(
            new ValueTransform<__Usual, __Usual>(aServer => ((IIndexer)aServer)[0] == symName),
            " { | aServer | aServer [1] == symName }")));
        if (nPos > 0u)
        {
            if ((bool)Send(_aShellServer[(int)nPos - 1, 1], "close"))
            {
                ADel(_aShellServer, nPos);
                ASize(_aShellServer, ALen(_aShellServer) - 1u);
            }
        }
        return __Usual._NIL;
    }
}

#endregion

/// <summary>
/// Symbols created once and reused for late-bound sends and type checks. UpdateChildren uses
/// _datawindow and _refresh.
/// </summary>
internal static class SymbolNames
{
    internal static readonly __Symbol _arrayserver = new __Symbol("ARRAYSERVER");
    internal static readonly __Symbol _lstprinter = new __Symbol("LSTPRINTER");
    internal static readonly __Symbol _txtprinter = new __Symbol("TXTPRINTER");
    internal static readonly __Symbol _pshprinter = new __Symbol("PSHPRINTER");
    internal static readonly __Symbol _pshcancel = new __Symbol("PSHCANCEL");
    internal static readonly __Symbol _pshoptions = new __Symbol("PSHOPTIONS");
    internal static readonly __Symbol _dlgprinter_vo = new __Symbol("DLGPRINTER_VO");
    internal static readonly __Symbol _txtavi = new __Symbol("TXTAVI");
    internal static readonly __Symbol _txtfeedback = new __Symbol("TXTFEEDBACK");
    internal static readonly __Symbol _txtpercent = new __Symbol("TXTPERCENT");
    internal static readonly __Symbol _barfeedback = new __Symbol("BARFEEDBACK");
    internal static readonly __Symbol _dlgprogress_vo = new __Symbol("DLGPROGRESS_VO");
    internal static readonly __Symbol _winshell = new __Symbol("WINSHELL");
    internal static readonly __Symbol _add = new __Symbol("ADD");
    internal static readonly __Symbol _axit = new __Symbol("AXIT");
    internal static readonly __Symbol _font = new __Symbol("FONT");
    internal static readonly __Symbol _brush = new __Symbol("BRUSH");
    internal static readonly __Symbol _drawobject = new __Symbol("DRAWOBJECT");
    internal static readonly __Symbol _helpdisplay = new __Symbol("HELPDISPLAY");
    internal static readonly __Symbol _set = new __Symbol("SET");
    internal static readonly __Symbol _kill = new __Symbol("KILL");
    internal static readonly __Symbol _get = new __Symbol("GET");
    internal static readonly __Symbol _toolbarobject = new __Symbol("TOOLBAROBJECT");
    internal static readonly __Symbol _maintoolbar = new __Symbol("MAINTOOLBAR");
    internal static readonly __Symbol _readonly = new __Symbol("READONLY");
    internal static readonly __Symbol _brushfocus = new __Symbol("BRUSHFOCUS");
    internal static readonly __Symbol _brushnotfocus = new __Symbol("BRUSHNOTFOCUS");
    internal static readonly __Symbol _valid = new __Symbol("VALID");
    internal static readonly __Symbol _datawindow = new __Symbol("DATAWINDOW");
    internal static readonly __Symbol _onreturnkey = new __Symbol("ONRETURNKEY");
    internal static readonly __Symbol _overwrite = new __Symbol("OVERWRITE");
    internal static readonly __Symbol _size = new __Symbol("SIZE");
    internal static readonly __Symbol _brushwindow = new __Symbol("BRUSHWINDOW");
    internal static readonly __Symbol _formview = new __Symbol("FORMVIEW");
    internal static readonly __Symbol _fieldspecs = new __Symbol("FIELDSPECS");
    internal static readonly __Symbol _tabcontrol = new __Symbol("TABCONTROL");
    internal static readonly __Symbol _subforms = new __Symbol("SUBFORMS");
    internal static readonly __Symbol _browseview = new __Symbol("BROWSEVIEW");
    internal static readonly __Symbol _setchild = new __Symbol("SETCHILD");
    internal static readonly __Symbol _window = new __Symbol("WINDOW");
    internal static readonly __Symbol _unregisterchild = new __Symbol("UNREGISTERCHILD");
    internal static readonly __Symbol _registerchild = new __Symbol("REGISTERCHILD");
    internal static readonly __Symbol _shellwindow = new __Symbol("SHELLWINDOW");
    internal static readonly __Symbol _onlistviewreturnkey = new __Symbol("ONLISTVIEWRETURNKEY");
    internal static readonly __Symbol _sortingup = new __Symbol("SORTINGUP");
    internal static readonly __Symbol _sortingdown = new __Symbol("SORTINGDOWN");
    internal static readonly __Symbol _lvcdatenbank = new __Symbol("LVCDATENBANK");
    internal static readonly __Symbol _show = new __Symbol("SHOW");
    internal static readonly __Symbol _editfont = new __Symbol("EDITFONT");
    internal static readonly __Symbol _dataserver = new __Symbol("DATASERVER");
    internal static readonly __Symbol _fieldspec = new __Symbol("FIELDSPEC");
    internal static readonly __Symbol _point = new __Symbol("POINT");
    internal static readonly __Symbol _edit = new __Symbol("EDIT");
    internal static readonly __Symbol _fixswort = new __Symbol("FIXSWORT");
    internal static readonly __Symbol _slepaido = new __Symbol("SLEPAIDO");
    internal static readonly __Symbol _ontreeviewreturnkey = new __Symbol("ONTREEVIEWRETURNKEY");
    internal static readonly __Symbol _refresh = new __Symbol("REFRESH");
}

/// <summary>
/// PSZ string constants held in static readonly fields, so each is created once and shared.
/// </summary>
internal static class TextConstants
{
    internal static readonly __Psz PrefixText = new __Psz("iw");
    internal static readonly __Psz EmptyText = new __Psz("\t");
    internal static readonly __Psz SpaceText = new __Psz(" ");
    internal static readonly __Psz DefaultFontName = new __Psz("Arial");
}

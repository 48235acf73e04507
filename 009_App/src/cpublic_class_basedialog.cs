/*
 * Sizeable dialogs built around a tab control. dlgSizeableTab shows itself without the
 * sizing-border style. dlgSizeableTabMain holds one tabStandard and forwards tab appends and
 * selections to it. It grows or shrinks the current page by the same amount the window changes. It
 * maps menu items named TAB1…TAB10 to tab pages and rewrites their captions as numbered ALT
 * shortcuts. The tab control must be set through TabControl before MenuCommand or
 * SetTabFunctionkeys run, because those two use it without a null check.
 */
using System;
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

public class dlgSizeableTab : dlgSizeable
{
    /// <summary>
    /// Win32 window style bit for a resizable border.
    /// </summary>
    private const int WS_SIZEBOX = 0x00040000;

    [ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
    public dlgSizeableTab(params __Usual[] args) : base(args)
    {
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual Show(params __Usual[] args)
    {
        // Passing false takes the sizing-border style off before the base class shows the window.
        this.SetStyle(WS_SIZEBOX, false);
        base.Show();
        return __Usual._NIL;
    }
}

public class dlgSizeableTabMain : dlgSizeable
{
    private const int WM_GETMINMAXINFO = 0x0024;
    private const uint SWP_NOMOVE = 0x0002;
    private const uint SWP_NOZORDER = 0x0004;
    private const uint SWP_NOACTIVATE = 0x0010;
    private const uint SWP_NOOWNERZORDER = 0x0200;
    private const uint MF_BYCOMMAND = 0x0000;

    /// <summary>
    /// AppendTab, SelectTab, Dispatch and Resize do nothing with the tab while this is null.
    /// </summary>
    protected tabStandard _oTabControl;

    [ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
    public dlgSizeableTabMain(params __Usual[] args) : base(args)
    {
    }

    public virtual __Usual TabControl
    {
        get
        {
            return new __Usual((object)_oTabControl);
        }
        set
        {
            // The setter casts the value, so anything that is not a tabStandard fails here.
            _oTabControl = (tabStandard)__Usual.ToObject(value);
        }
    }

    [ClipperCallingConvention(new string[] { "symTab", "cCaption", "nImage" })]
    public virtual __Usual AppendTab(params __Usual[] args)
    {
        int nArgs = args != null ? args.Length : 0;
        __Usual symTab = nArgs >= 1 ? args[0] : __Usual._NIL;
        __Usual cCaption = nArgs >= 2 ? args[1] : __Usual._NIL;
        __Usual nImage = nArgs >= 3 ? args[2] : __Usual._NIL;

        // A missing image number becomes 0. NIL is passed as the tab control's third AppendTab
        // argument.
        RT.Default(ref nImage, 0);
        if (_oTabControl != null)
        {
            _oTabControl.AppendTab(symTab, cCaption, __Usual._NIL, nImage);
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override unsafe __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        // On every WM_GETMINMAXINFO, the tab control selects its current tab again, unless the
        // window is minimized. The event always reaches the base dispatcher afterwards.
        if (RT.IVarGet(__Usual.ToObject(oEvent), "message") == WM_GETMINMAXINFO && !VOWin32APILibrary.Functions.IsIconic(this.Handle()) && _oTabControl != null)
        {
            _oTabControl.SelectTab(_oTabControl.SelectedTab);
        }
        return base.Dispatch(oEvent);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual MenuCommand(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        string cName;
        uint nTabPage;
        __Symbol oSymTab;
        // Menu item names are split after the third character. "TAB3" gives page 3. A name with no
        // number after it gives 0, which the nTabPage > 0 test rejects.
        cName = (string)RT.IVarGet(__Usual.ToObject(oEvent), "name");
        nTabPage = (uint)RT.Val(Core.SubStr2(cName, 4));
        if (Core.Left(cName, 3) == "TAB" && (nTabPage > 0) &&
            ((__Usual)nTabPage <= _oTabControl.TabCount))
        {
            // The page number counts from 1, but the tab control's index starts at 0.
            oSymTab = _oTabControl.__GetSymbolFromIndex((int)(nTabPage - 1));
            // Switching happens only for a known tab that is not already selected and is enabled.
            // Repeated or disabled choices are ignored.
            if (_oTabControl.__GetIndexFromSymbol(oSymTab) != -1 &&
                _oTabControl.SelectedTab != (__Usual)oSymTab && (bool)_oTabControl.IsEnabled(oSymTab))
            {
                _oTabControl.SelectTab(oSymTab);
            }
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override unsafe __Usual Resize(params __Usual[] args)
    {
        __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        int nDiffCX;
        int nDiffCY;


        if (_oTabControl != null && __Usual.ToObject(_oTabControl.CurrentPage) != null
            && !VOWin32APILibrary.Functions.IsIconic(this.Handle()))
        {
            // The width and height change is taken against _oCurSize before base.Resize is called.
            // Example: the window goes from 800 to 850 wide, so a 700-wide page is set to 750.
            nDiffCX = (int)(RT.IVarGet(__Usual.ToObject(oEvent), "width") - _oCurSize.Width);
            nDiffCY = (int)(RT.IVarGet(__Usual.ToObject(oEvent), "height") - _oCurSize.Height);
            // The NOMOVE and NOZORDER flags make SetWindowPos change only the size. The 0,0
            // position is ignored. Only the current page is resized.
            VOWin32APILibrary.Functions.SetWindowPos((void*)RT.Send(_oTabControl.CurrentPage, "handle"),
                (void*)IntPtr.Zero, 0, 0,
                (int)(RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(_oTabControl.CurrentPage), "size")), "width") + nDiffCX),
                (int)(RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(_oTabControl.CurrentPage), "size")), "height") + nDiffCY),
                SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE | SWP_NOOWNERZORDER);
        }

        base.Resize(oEvent);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "symTab" })]
    public virtual __Usual SelectTab(params __Usual[] args)
    {
        __Usual symTab = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        if (_oTabControl != null)
        {
            _oTabControl.SelectTab(symTab);
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual unsafe __Usual SetTabFunctionkeys(params __Usual[] args)
    {
        uint nStartLine;
        uint nLine;
        __Symbol oSymTab;
        string cCaptionTemp = "";
        uint dwID;
        VO.HyperLabel oHyperLabel;      // locals of the method (not the window's caption and HyperLabel)
        string cCaption;


        // The number of existing tabs decides which menu items are kept.
        nStartLine = (uint)_oTabControl.TabCount;
        // Walks the menu items tab1 to tab10 and stops at the first one the menu lacks, where
        // MenuGetID returns 0.
        for (nLine = 1; nLine <= 10; nLine++)
        {
            dwID = brirevex.Functions.MenuGetID(this.Menu, RT.String2Symbol("tab" + RT.NTrim(nLine)));
            if (dwID == 0)   // tab with this number not available
            {
                break;
            }

            // A menu item whose number is higher than the tab count is deleted from the menu.
            if (nLine > nStartLine)     // but this functionkey not assigned
            {
                VOWin32APILibrary.Functions.DeleteMenu((void*)RT.Send(this.Menu, "handle"), dwID, MF_BYCOMMAND);
            }
            else
            {
                oSymTab = _oTabControl.__GetSymbolFromIndex((int)(nLine - 1));
                cCaptionTemp = (string)_oTabControl.GetTabText(oSymTab);

                // The old HyperLabel is read before the item is unregistered, so its name symbol
                // can be reused for the new label.
                oHyperLabel = (VO.HyperLabel)__Usual.ToObject(RT.Send(this.Menu, "hyperLabel", dwID));
                RT.Send(this.Menu, "unregisterItem", dwID);
                // Tab 10 is shown with the ALT+0 shortcut text.
                if (nLine == 10)
                {
                    cCaption = "\tALT+0";
                }
                else if (nLine < 10)
                {
                    cCaption = "\tALT+" + RT.NTrim(nLine);
                }
                else
                {
                    cCaption = "";
                }
                // The caption keeps only the tab text after its first colon, trimmed. Example: tab
                // 3 with text "3: Kunden" becomes "Lasche &3: Kunden\tALT+3". If the text has no
                // colon, At gives 0 and the whole text is used. The tab's tip text becomes the
                // label's description.
                RT.Send(this.Menu, "registerItem", dwID, new __Usual((object)new VO.HyperLabel(oHyperLabel.NameSym, "Lasche &" + RT.NTrim(nLine) + ": " +
                    Core.AllTrim(Core.SubStr2(cCaptionTemp, Core.At(":", cCaptionTemp) + 1)) + cCaption,
                    _oTabControl.GetTipText(oSymTab))));
            }
        }
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual TabSelect(params __Usual[] args)
    {
        __Usual oTabPage = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;

        base.TabSelect(oTabPage);

        // After the base handling, a page that is not a tabStandard but has a control access may
        // hold a nested tab control. If that nested control has no current page, or only a plain
        // Window, it re-selects its own selected tab.
        if (!RT.IsInstanceOf(__Usual.ToObject(oTabPage), (string)ResourceSymbols._tabstandard) && RT.IsAccess(__Usual.ToObject(oTabPage), (string)ResourceSymbols._control))
        {
            if (__Usual.ToObject(RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oTabPage), "control")), "currentPage")) == null ||
                RT.ClassName(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oTabPage), "control")), "currentPage"))) == ResourceSymbols._window)
            {
                RT.Send(RT.IVarGet(__Usual.ToObject(oTabPage), "control"), "selectTab",
                    RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oTabPage), "control")), "selectedTab"));
            }
        }
        return __Usual._NIL;
    }
}

/*
 * Adds to DataWindow a read-only mode, optional modality, a right-click popup menu, a list of
 * key/action pairs and server-driven field specs and labels for its controls. A right-button click
 * opens one submenu of _oPopUp at the cursor, and the chosen item's symbol is then run on this
 * window or its owner by MenuCommand. SetModal and Close share _lModal, so windows disabled when
 * the window goes modal are enabled again on close. _lValid decides closing: QueryClose and
 * EndWindow return it, and the Valid setter also changes a system menu item to match.
 */
using System;
using System.Runtime.CompilerServices;
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;

public partial class dtaAbstract : DataWindow
{
    /// <summary>
    /// Set only by SetModal; Close reads it to undo modality before the base close runs.
    /// </summary>
    protected bool _lModal;
    /// <summary>
    /// Only a flag; ReadOnly and Edit change it without touching controls, while SetReadOnly and
    /// SetReadWrite also update every control.
    /// </summary>
    protected bool _lReadOnly;
    /// <summary>
    /// Returned by QueryClose and EndWindow in place of any base result.
    /// </summary>
    protected bool _lValid;
    /// <summary>
    /// Position of the submenu inside _oPopUp that ShowPopUp opens.
    /// </summary>
    protected uint _nPopUp;
    protected VO.Menu _oPopUp;
    /// <summary>
    /// Each element is a two-item array {key, action} appended by SetKey.
    /// </summary>
    protected __Array _aSetKey;
    protected object _oControl;
    protected bool _lLocked;

    public override __Usual Controls => aControls;

    /// <summary>
    /// Wraps the inherited oDCCurrentControl; SetReadOnly reads it to restore focus after visiting
    /// every control.
    /// </summary>
    public override __Usual CurrentControl
    {
        get
        {
            return new __Usual(oDCCurrentControl);
        }
            set
        {
            oDCCurrentControl = __Usual.ToObject(value);
        }
    }

    /// <summary>
    /// Inverse view of _lReadOnly: setting Edit to true clears the read-only flag, and the reverse.
    /// </summary>
    public virtual __Usual Edit
    {
        get
        {
            return !_lReadOnly;
        }
            set
        {
            _lReadOnly = !(bool)value;
        }
    }

    public virtual __Usual Formframe
    {
        get
        {
            return oFormFrame;
        }
    }

    public virtual __Usual getSetKey => _aSetKey;

    public virtual __Usual PopupMenu
    {
        get
        {
            return _oPopUp;
        }
            set
        {
            _oPopUp = (VO.Menu)__Usual.ToObject(value);
        }
    }

    public virtual __Usual PopupMenuNo
    {
        get
        {
            return _nPopUp;
        }
            set
        {
            _nPopUp = (uint)value;
        }
    }

    public virtual __Usual ReadOnly
    {
        get
        {
            return _lReadOnly;
        }
            set
        {
            _lReadOnly = (bool)value;
        }
    }

    public override __Usual Subforms => aSubForms;

    public override __Usual Surface => oSurface;

    /// <summary>
    /// The setter updates the system menu entry before storing the flag, so the menu matches the
    /// new value even if the store is never read.
    /// </summary>
    public virtual unsafe __Usual Valid
    {
        get
        {
            return _lValid;
        }
            set
        {
            // Enables or greys the item at position 6 of the system menu; the flag passed is 1024
            // for true and 1025 for false.
            _ = EnableMenuItem(GetSystemMenu(Handle(0), false), 6u, (uint)(1024 + ((bool)value ? 0 : 1)));
            _lValid = (bool)value;
        }
    }

    // METHODS

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual ChangedControl([CompilerGenerated] params __Usual[] a)
    {
        // Returns the 1-based position of the first control whose valueChanged is truthy, or 0
        // when none has changed.
        return AScan(aControls, new CodeBlock(new ValueTransform<__Usual, __Usual>(o => IVarGet(__Usual.ToObject(o), "valueChanged")), " { | o | o:valueChanged }"));
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual CheckStatus([CompilerGenerated] params __Usual[] a)
    {
        // Always reports success, so status checks never block this window.
        return true;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Close([CompilerGenerated] params __Usual[] a)
    {
        #pragma warning disable 219
        __Usual oEvent = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
        #pragma warning restore 219
        // Modality is switched off first so the windows disabled by SetModal are usable again once
        // this window is gone.
        if (_lModal)
        {
            SetModal(false);
        }
        _ = base.Close(oEvent);
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "lSendMessage" })]
    public override __Usual EndWindow([CompilerGenerated] params __Usual[] a)
    {
        #pragma warning disable 219
        __Usual lSendMessage = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
        #pragma warning restore 219
        _ = base.EndWindow(lSendMessage);
        // The base result is discarded; callers get the window's validity flag.
        return _lValid;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual HelpRequest([CompilerGenerated] params __Usual[] a)
    {
        #pragma warning disable 219
        __Usual oEvent = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
        #pragma warning restore 219
        _ = base.HelpRequest(oEvent);
        // Falls back to the window's own help context only when the event carries none and the
        // window has one; otherwise only the base handling applies.
        if (Empty(IVarGet(__Usual.ToObject(oEvent), "helpContext")) && !Empty(IVarGet(__Usual.ToObject(this.HyperLabel), "helpContext")))
        {
            __InternalSend(IVarGet(brirevex.Functions.GetShell(this), "helpDisplay"), "show", IVarGet(__Usual.ToObject(this.HyperLabel), "helpContext"));
        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual MenuCommand([CompilerGenerated] params __Usual[] a)
    {
        #pragma warning disable 219
        __Usual oEvent = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
        #pragma warning restore 219
        __Symbol oPopUpItemSym;
        // Item IDs are looked up only in the popup menu; with no popup set, the command is ignored
        // here.
        if (_oPopUp != null)
        {
            oPopUpItemSym = (__Symbol)_oPopUp.NameSym(IVarGet(__Usual.ToObject(oEvent), "itemID"));
            // This window is tried before the owner; if neither has a method of that name, nothing
            // runs.
            if (IsMethod(this, (string)oPopUpItemSym))
            {
                Send(this, oPopUpItemSym);
            }
            else if (IsMethod(__Usual.ToObject(this.Owner), (string)oPopUpItemSym))
            {
                Send(this.Owner, oPopUpItemSym);
            }
        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual MouseButtonDown([CompilerGenerated] params __Usual[] a)
    {
        #pragma warning disable 219
        __Usual oEvent = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
        #pragma warning restore 219
        _ = base.MouseButtonDown(oEvent);
        // The base handler runs first; the popup opens only for the right button when a popup menu
        // is set.
        if ((bool)IVarGet(__Usual.ToObject(oEvent), "isRightButton") && _oPopUp != null)
        {
            this.ShowPopUp();
        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual QueryClose([CompilerGenerated] params __Usual[] a)
    {
        #pragma warning disable 219
        __Usual oEvent = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
        #pragma warning restore 219
        // Answers the close query with _lValid alone, without asking the base class.
        return _lValid;
    }

    [ClipperCallingConvention(new string[] { "oSource" })]
    public virtual __Usual Refresh([CompilerGenerated] params __Usual[] a)
    {
        #pragma warning disable 219
        __Usual oSource = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
        #pragma warning restore 219
        uint i;
        DataWindow oForm;
        // Does nothing unless the source has a server; files are matched by the fullPath of each
        // server's fileSpec.
        if (__Usual.__InexactNotEquals(IVarGet(__Usual.ToObject(oSource), "server"), __Usual._NIL))
        {
            if (IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oSource), "server")), "fileSpec")), "fullPath") == IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Server), "fileSpec")), "fullPath"))
            {
                // In form view the server is refreshed, otherwise the browser, so only the visible
                // view is redrawn.
                if ((__Symbol)CurrentView == SymbolNames._formview)
                {
                    __InternalSend(Server, "refresh");
                }
                else
                {
                    __InternalSend(Browser, "refresh");
                }

            }

            // Every subform is checked the same way, so one source refresh reaches all forms
            // showing the same file.
            for (i = 1; i <= ALen(aSubForms); i += 1)
            {
                oForm = (DataWindow)__Usual.ToObject(aSubForms[(int)i - 1]);
                if (IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oSource), "server")), "fileSpec")), "fullPath") == IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oForm.Server), "fileSpec")), "fullPath"))
                {
                    if ((__Symbol)oForm.CurrentView == SymbolNames._formview)
                    {
                        __InternalSend(oForm.Server, "refresh");
                    }
                    else
                    {
                        __InternalSend(oForm.Browser, "refresh");
                    }

                }

            }

        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "nKey", "bAktion" })]
    public virtual __Usual SetKey([CompilerGenerated] params __Usual[] a)
    {
        #pragma warning disable 219
        __Usual nKey = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
        __Usual bAktion = (a != null ? a.Length : 0) >= 2 ? a[1] : __Usual._NIL;
        #pragma warning restore 219
        // Pairs are appended, never replaced, so calling twice with the same key stores two
        // entries.
        AAdd(_aSetKey, new __Array(new __Usual[] { nKey, bAktion }));
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "lModal" })]
    public virtual unsafe __Usual SetModal([CompilerGenerated] params __Usual[] a)
    {
        #pragma warning disable 219
        __Usual lModal = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
        #pragma warning restore 219
        try
        {
            // A missing argument counts as true, so SetModal() makes the window modal.
            Default(ref lModal, true);
            void* hWnd;
            // Enables or disables every window reached through GetWindow starting from this
            // window's handle, which can include this window itself.
            for (hWnd = GetWindow(Handle(), 0); hWnd != null; hWnd = GetWindow(hWnd, 2))
            {
                _ = EnableWindow(hWnd, !(bool)lModal);
            }

            // Re-enables this window after the loop, which may have disabled it along with the
            // others.
            _ = EnableWindow(Handle(), true);
            _lModal = (bool)lModal;
        }

        finally
        {
            // Writes the defaulted value back into the argument array so a by-reference caller
            // sees it.
            if ((a != null ? a.Length : 0) >= 1)
            {
                a[0] = lModal;
            }
        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual SetReadOnly([CompilerGenerated] params __Usual[] a)
    {
        _lReadOnly = true;
        Control oControl;
        {
            uint i, Max_;
            Max_ = ALen(aControls);
            // The current control is saved before the loop so focus can return to it after every
            // control is visited.
            oControl = (Control)__Usual.ToObject(CurrentControl);
            for (i = 1; i <= Max_; i += 1)
            {
                // Controls with a readOnly assign keep focus and show their values; others are
                // disabled instead.
                if (IsAssign(__Usual.ToObject(aControls[(int)i - 1]), (string)SymbolNames._readonly))
                {
                    IVarPut(__Usual.ToObject(aControls[(int)i - 1]), "readOnly", true);
                }
                else
                {
                    __InternalSend(aControls[(int)i - 1], "disable");
                }

                // Focus moves through each control in turn; the saved control gets it back
                // afterward.
                __InternalSend(aControls[(int)i - 1], "setFocus");
            }

        }

        if (oControl != null)
        {
            oControl.SetFocus();
        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual SetReadWrite([CompilerGenerated] params __Usual[] a)
    {
        _lReadOnly = false;
        {
            uint i, Max_;
            Max_ = ALen(aControls);
            for (i = 1; i <= Max_; i += 1)
            {
                // Mirrors SetReadOnly: clears readOnly where supported and enables the rest, but
                // leaves focus alone.
                if (IsAssign(__Usual.ToObject(aControls[(int)i - 1]), (string)SymbolNames._readonly))
                {
                    IVarPut(__Usual.ToObject(aControls[(int)i - 1]), "readOnly", false);
                }
                else
                {
                    __InternalSend(aControls[(int)i - 1], "enable");
                }

            }

        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "nMode" })]
    public override unsafe __Usual Show([CompilerGenerated] params __Usual[] a)
    {
        #pragma warning disable 219
        __Usual nMode = (a != null ? a.Length : 0) >= 1 ? a[0] : __Usual._NIL;
        #pragma warning restore 219
        uint i, max_, pos_;
        __Symbol symField;
        string cCaption = "";
        string cHelpContext = "";
        // Labels are set up only when the server exists and exposes a non-NIL FieldSpecs array;
        // otherwise the window is just shown.
        if (__Usual.__InexactNotEquals(Server, __Usual._NIL))
        {
            if (IsAccess(__Usual.ToObject(Server), (string)SymbolNames._fieldspecs) && __Usual.__InexactNotEquals(IVarGet(__Usual.ToObject(Server), "FieldSpecs"), (__Usual)(__Array)null))
            {
                max_ = ALen(aControls);
                for (i = 1; i <= max_; i += 1)
                {
                    symField = (__Symbol)IVarGet(__Usual.ToObject(aControls[(int)i - 1]), "nameSym");
                    // Finds the spec whose first element equals the control's nameSym; pos_ is
                    // 1-based, or 0 when no spec matches.
                    pos_ = AScan((__Array)IVarGet(__Usual.ToObject(Server), "FieldSpecs"), new CodeBlock(new ValueTransform<__Usual, __Usual>(spec => (__Symbol)((IIndexer)__Usual.ToObject(spec))[0] == symField), "             { | a | a [1] == symField }"));
                    if (pos_ > 0)
                    {
                        // The matched spec's second element becomes the control's fieldSpec, and
                        // its hyperLabel supplies fallback text below.
                        IVarPut(__Usual.ToObject(aControls[(int)i - 1]), "fieldSpec", ((IIndexer)__Usual.ToObject(IVarGet(__Usual.ToObject(Server), "FieldSpecs")))[(int)pos_ - 1, 1]);
                        // The control's own description wins; for example, an empty control
                        // description with spec description "Name" gives cCaption "Name".
                        if (!Empty(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(aControls[(int)i - 1]), "hyperLabel")), "description")))
                        {
                            cCaption = (string)IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(aControls[(int)i - 1]), "hyperLabel")), "description");
                        }
                        else
                        {
                            cCaption = (string)IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(((IIndexer)__Usual.ToObject(IVarGet(__Usual.ToObject(Server), "FieldSpecs")))[(int)pos_ - 1, 1]), "hyperLabel")), "description");
                        }

                        if (!Empty(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(aControls[(int)i - 1]), "hyperLabel")), "helpContext")))
                        {
                            cHelpContext = (string)IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(aControls[(int)i - 1]), "hyperLabel")), "helpContext");
                        }
                        else
                        {
                            cHelpContext = (string)IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(((IIndexer)__Usual.ToObject(IVarGet(__Usual.ToObject(Server), "FieldSpecs")))[(int)pos_ - 1, 1]), "hyperLabel")), "helpContext");
                        }

                        // A new HyperLabel is built only when caption or help text is non-empty;
                        // its name and caption always come from the spec's label.
                        if (!Empty(cCaption + cHelpContext))
                        {
                            IVarPut(__Usual.ToObject(aControls[(int)i - 1]), "hyperLabel", new HyperLabel(
                                IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(((IIndexer)__Usual.ToObject(IVarGet(__Usual.ToObject(Server), "FieldSpecs")))[(int)pos_ - 1, 1]), "hyperLabel")), "nameSym"),
                                IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(((IIndexer)__Usual.ToObject(IVarGet(__Usual.ToObject(Server), "FieldSpecs")))[(int)pos_ - 1, 1]), "hyperLabel")), "caption"),
                                cCaption,
                                cHelpContext));
                        }

                    }

                }

                // Runs once after all controls are mapped, not for each control.
                this.Notify(5);
            }

        }

        base.Show(nMode);
        // After showing, message 177 is posted to the first control's handle; a window without
        // controls skips this.
        if (ALen(aControls) > 0)
        {
            _ = PostMessage((void*)__InternalSend(aControls[0], "handle"), 177u, 0u, 0);
        }

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual unsafe __Usual ShowPopUp([CompilerGenerated] params __Usual[] a)
    {
        _winPOINT Point;
        // The popup opens at the current cursor position rather than at the click point in the
        // event.
        GetCursorPos(&Point);
        // Uses submenu _nPopUp of _oPopUp with this window as owner; menu picks then arrive
        // through MenuCommand.
        TrackPopupMenu(GetSubMenu(_oPopUp.Handle(0), (int)_nPopUp), 2u, Point.x, Point.y, 0, Handle(0), (_winRECT*)System.IntPtr.Zero);
        return __Usual._NIL;
    }
}

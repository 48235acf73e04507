/*
 * A clickable text label built on ZalvozoCustomTextCntrl that shows its own cursor over its client
 * area and acts on left-button release. Dispatch intercepts background erase, cursor setting and
 * button-up messages and passes the rest to the base class. On click, a non-empty Action string is
 * opened with ShellExecute. Otherwise a method of the owner named after the HyperLabel's name
 * symbol is sent, and failing that, the caption text itself is opened.
 */
using System.Collections.Generic;
using XSharp;
using VO;
using VOWin32APILibrary;
using XSharp.RDD;
using XSharp.RT;
using XSharp.RDD.Enums;
using System;
#pragma warning disable 649
#pragma warning disable 169
#pragma warning disable 1591
#pragma warning disable 1998
using XSharp.Internal;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static VOWin32APILibrary.Functions;
using Functions = VOWin32APILibrary.Functions;

namespace PrilaLix
{
    public class ZalvozoHyperLink : ZalvozoCustomTextCntrl
    {
        /// <summary>
        /// The cursor object is created once per control and reused for every WM_SETCURSOR.
        /// </summary>
        public ZalvozoHyperLink(params __Usual[] args) : base(args) { oPointer = new VO.Pointer(32649); }
        #region Attributes

        protected string cAction;
        protected VO.Pointer oPointer;
        protected bool lTransparent, lAutoSize;

        #endregion




        #region Access/Assign

        virtual public string Action {
            get {
                return cAction;
            }
            set {
                string x_cValue = value;
                cAction = x_cValue;
            }
        }


        virtual public bool AutoSize {
            get {
                return lAutoSize;
            }
            set {
                bool x_lValue = value;
                lAutoSize = x_lValue;
            }
        }


        virtual public bool Transparent {
            get {
                return lTransparent;
            }

            set {
                bool x_lValue = value;

                lTransparent = x_lValue;
                // Repaint so the change shows; AutoSize, by contrast, is only stored.
                Update();
            }
        }
        #endregion


        #region Methods

        override public unsafe __Usual Dispatch(params __Usual[] args) {
            const int nArgOEvent = 1;
            __Usual oEvent = args != null && args.Length >= nArgOEvent ? args[nArgOEvent - 1] : __Usual._NIL;

            List<IntPtr> aPsz = new List<IntPtr>();


            VO.HyperLabel hlDlgItem = null;
            __Symbol sTmp = default(__Symbol);

            try {
                // Returning true for WM_ERASEBKGND keeps the base from erasing the background.
                if (IVarGet(__Usual.ToObject(oEvent), "Message") == WM_ERASEBKGND) {
                    return (__Usual) true;
                } else if (IVarGet(__Usual.ToObject(oEvent), "Message") == WM_SETCURSOR) {
                    // The cursor is replaced only when the low word of lParam, the hit-test code,
                    // is 1 and wParam is this control's own handle; EventReturnValue 1 marks the
                    // message as handled. Every other WM_SETCURSOR returns false without reaching
                    // base.Dispatch.
                    if (LoWord((uint) IVarGet(__Usual.ToObject(oEvent), "lParam")) == 1u && IVarGet(__Usual.ToObject(oEvent), "wParam") == Handle()) {
                        VOWin32APILibrary.Functions.SetCursor(oPointer.Handle());
                        EventReturnValue = 1;

                        return (__Usual) true;
                    }
                    return (__Usual) false;
                } else if (IVarGet(__Usual.ToObject(oEvent), "Message") == WM_LBUTTONUP) {
                    hlDlgItem = (VO.HyperLabel) __Usual.ToObject(HyperLabel);
                    if (hlDlgItem != null) sTmp = (__Symbol) hlDlgItem.NameSym;

                    // Action takes precedence over an owner method, which takes precedence over
                    // the caption. The Action and caption branches fall through to base.Dispatch,
                    // while the owner-method branch returns at once.
                    if (!Empty(Action)) {

                        // execute ActionString
                        VOWin32APILibrary.Functions.ShellExecute((void * ) __InternalSend(Owner, "Handle", new __Usual[0]), default(__Psz), new __Psz(CompilerServices.String2Psz(cAction, aPsz)), default(__Psz), default(__Psz), 4);

                    } else if (IsMethod(__Usual.ToObject(Owner), (string) sTmp)) {

                        // execute Method of Owner
                        Send(Owner, sTmp);
                        return (__Usual) true;
                    } else {

                        // execute Caption of Ctrl
                        if (!IsString(cCaption)) cCaption = (string) __GetText();

                        VOWin32APILibrary.Functions.ShellExecute((void * ) __InternalSend(Owner, "Handle", new __Usual[0]), default(__Psz), new __Psz(CompilerServices.String2Psz(cCaption, aPsz)), default(__Psz), default(__Psz), 4);
                    }

                }

                return base.Dispatch(args);
            }
            finally {
                // Native strings made for ShellExecute stay alive until here, after the call has
                // returned.
                CompilerServices.String2PszRelease(aPsz);
            }
        }
        #endregion
    }
}

/*
 * Top-level data window that adds a toolbar-based menu bar to the DataWindow. Menu, ToolBar and
 * Placement go through shared MELVENOR functions. The toolbar assigned is also kept in _oMenuBar,
 * and Dispatch offers each event to it before the base class sees it.
 */
using XSharp;
using VO;

namespace MELVENOR
{
    public partial class SETopDataWindow : DataWindow
    {
        /// <summary>
        /// Set only through __MenuBar, which passes the value through _SEWindow__MenuBar.
        /// </summary>
        protected SEToolBar _oMenuBar;

        public virtual __Usual __MenuBar
        {
            set { _oMenuBar = MELVENOR.Functions._SEWindow__MenuBar(value); }
        }

        public override __Usual Menu
        {
            set { base.Menu = MELVENOR.Functions._SEWindowInitMenu((VO.Menu)__Usual.ToObject(value)); }
        }

        public virtual __Usual Placement
        {
            get { return MELVENOR.Functions.SEGetPlacement(this); }
            set { MELVENOR.Functions.SEShowPlacement(this, (string)value); }
        }

        public override __Usual ToolBar
        {
            // The chained assignment stores the value through __MenuBar first, then gives the same
            // value to the base ToolBar.
            set { base.ToolBar = __MenuBar = value; }
        }

        public override __Usual Dispatch(params __Usual[] args)
        {
            // A missing first argument becomes NIL. When the menu-bar helper reports the event
            // handled, EventReturnValue and the result are 0 and the base Dispatch is skipped.
            __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            if (MELVENOR.Functions._SEWindowMenuBarDispatch(_oMenuBar, (VO.Event)__Usual.ToObject(oEvent)))
            {
                EventReturnValue = 0;
                return 0;
            }
            return base.Dispatch(oEvent);
        }

        public override __Usual MenuInit(params __Usual[] args)
        {
            __Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            // The helper sees the event before the base MenuInit runs.
            MELVENOR.Functions._SEWindowMenuInit((VO.MenuInitEvent)__Usual.ToObject(oEvent));
            return base.MenuInit(oEvent);
        }

        public virtual __Usual PreMenuCommand(params __Usual[] args)
        {
            __Usual oMenuCommandEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            // The result comes from the helper alone; no base method is called.
            return MELVENOR.Functions._SEWindowPreMenuCommand(this, (VO.MenuCommandEvent)__Usual.ToObject(oMenuCommandEvent));
        }
    }
}

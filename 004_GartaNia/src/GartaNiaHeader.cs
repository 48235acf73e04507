/*
 * Owns one group of an Outlook-style bar: an ordered array of items, a 1-based window of visible
 * positions, optional up and down scroll arrows, some colours, and a link to the bar that supplies
 * style, spacing and background settings. Items enter through AddItem, which ties each one back to
 * this header. Drawing goes through Draw, which picks a routine by the bar's style, while
 * DrawItems paints items from FirstVisibleItem until the inside rectangle is full. ScrollUp and
 * ScrollDown only move FirstVisibleItem, and Press and Update repaint or refresh through the bar's
 * window.
 */
using XSharp;
using System;
using VO;


namespace GartaNia
{
    /// <summary>
    /// The OutlookBarHeader class.
    /// </summary>
    public partial class OutlookBarHeader : OutlookBarBase
    {

        /// <summary>
        /// Each element is a two-element array {name symbol, item} kept in AddItem order; positions
        /// are 1-based in GetItem.
        /// </summary>
        protected __Array _aItems;
        /// <summary>
        /// 1-based positions into _aItems: DrawItems starts at the first one, and ScrollDown
        /// compares the last one with ItemCount.
        /// </summary>
        protected Int32 _iFirstVisibleItem;
        protected Int32 _iLastVisibleItem;
        protected OutlookBar _oOutlookBar;
        /// <summary>
        /// Flags that decide whether DrawArrows paints the matching arrow object.
        /// </summary>
        protected bool _lUpArrow;
        protected bool _lDownArrow;
        protected OutlookBarArrow _oUpArrow;
        protected OutlookBarArrow _oDownArrow;
        protected VO.Color _oTextColor;
        protected VO.Color _oHiLiteColor;
        protected VO.Color _oGradientColor;
        protected Int32 _iImage;

        public virtual OutlookBar __OutlookBar
        {
	    set
	    {
                var _oOutlookBarPar = value;
                _oOutlookBar = _oOutlookBarPar;
	    }
        }

        public virtual VO.Color BackgroundColor
        {
	    get
	    {
                // Several colours and settings are read straight from the bar, so __OutlookBar
                // must be assigned before these getters are used.
                return _oOutlookBar.BackgroundColor;
	    }
        }

        public override OutlookBar Control
        {
	    get
	    {
                return _oOutlookBar;
	    }
        }

        public virtual OutlookBarArrow DownArrow
        {
	    get
	    {
                return _oDownArrow;
	    }
        }

        public virtual Int32 FirstVisibleItem
        {
	    get
	    {
                return _iFirstVisibleItem;
	    }
	    set
	    {
                var _iFirstVisibleItemPar = value;
                _iFirstVisibleItem = _iFirstVisibleItemPar;
	    }
        }

        public virtual VO.Color GradientColor
        {
	    get
	    {
                return _oGradientColor;
	    }
	    set
	    {
                var _oGradientColorPar = value;
                _oGradientColor = _oGradientColorPar;
	    }
        }

        public virtual VO.Color HiliteBackgroundColor
        {
	    get
	    {
                return _oOutlookBar.HiliteBackgroundColor;
	    }
        }

        public virtual VO.Color HiLiteColor
        {
	    get
	    {
                return _oHiLiteColor;
	    }
	    set
	    {
                var _oHiLiteColorPar = value;
                _oHiLiteColor = _oHiLiteColorPar;
	    }
        }

        public virtual Int32 ImageIndex
        {
	    get
	    {
                return _iImage;
	    }
        }

        public virtual bool IsDownArrow
        {
	    get
	    {
                return _lDownArrow;
	    }
	    set
	    {
                var _lDownArrowPar = value;
                _lDownArrow = _lDownArrowPar;
	    }
        }

        public virtual bool IsItemsBoxed
        {
	    get
	    {
                return _oOutlookBar.IsItemsBoxed;
	    }
        }

        public virtual bool IsUpArrow
        {
	    get
	    {
                return _lUpArrow;
	    }
	    set
	    {
                var _lUpArrowPar = value;
                _lUpArrow = _lUpArrowPar;
	    }
        }

        public virtual UInt32 ItemCount
        {
	    get
	    {
                return XSharp.RT.Functions.ALen(_aItems);
	    }
        }

        public virtual VO.Color ItemsBackgroundColor
        {
	    get
	    {
                return _oOutlookBar.ItemsBackgroundColor;
	    }
        }

        public virtual Int32 LastVisibleItem
        {
	    get
	    {
                return _iLastVisibleItem;
	    }
	    set
	    {
                var _iLastVisibleItemPar = value;
                _iLastVisibleItem = _iLastVisibleItemPar;
	    }
        }

        public virtual __Symbol BarStyle
        {
	    get
	    {
                return _oOutlookBar.BarStyle;
	    }
        }

        public virtual VO.Color TextColor
        {
	    get
	    {
                return _oTextColor;
	    }
	    set
	    {
                var _oTextColorPar = value;
                _oTextColor = _oTextColorPar;
	    }
        }

        public virtual OutlookBarArrow UpArrow
        {
	    get
	    {
                return _oUpArrow;
	    }
        }

        public virtual void __ItemsGradientColor( VO.Color oColor )
        {
            OutlookBarItem oOLItem = null;
            UInt32 x = 0;
            UInt32 y = 0;
            y = ItemCount;

            // Walks positions 1..ItemCount and sets the colour on each stored item; with no items
            // the loop does not run.
            for (x = 1; x <= y; x++)
            {
                oOLItem = (OutlookBarItem)__Usual.ToObject(_aItems[(int)x - 1, 1]);
                oOLItem.GradientColor = oColor;
            }

        }

        public virtual unsafe void _DrawFabBack( void* hDC )
        { }

        public virtual OutlookBarItem AddItem( OutlookBarItem oOLItem )
        {
            OutlookBarItem oResult = null;
            // Linking the item first lets its Control and Update reach the bar through this
            // header.
            oOLItem.__ParentHeader = this;

            XSharp.RT.Functions.AAdd(_aItems, new __Array(new __Usual[] { oOLItem.NameSym, oOLItem }));
            // Only a negative first-visible position is reset to 1; any other value is kept.
            if (_iFirstVisibleItem < 0)
            {
                _iFirstVisibleItem = 1;
            }
            oResult = oOLItem;

            return oResult;

        }

        public virtual unsafe void Draw( void* hDC )
        {
            // The fab and new styles have their own routines; any other symbol falls through to
            // DrawStd.
            if (BarStyle == SymbolNames._fabstyle)
            {
                DrawFab(hDC);
            }
            else if (BarStyle == SymbolNames._newstyle)
            {
                DrawNew(hDC);
            }
            else
            {
                DrawStd(hDC);
            }
        }

        public virtual unsafe bool DrawArrows( void* hDC )
        {
            if (_lUpArrow)
            {
                _oUpArrow.Draw(hDC);
            }
            if (_lDownArrow)
            {
                _oDownArrow.Draw(hDC);
            }
            return true;

        }

        public virtual unsafe bool DrawItems( void* hDC, _winRECT* rcInside )
        {
            OutlookBarItem oOLItem = null;
            Int32 y = 0;
            UInt32 x = 0;
            UInt32 z = 0;
            Int32 aa = 0;
            aa = (Int32)FirstVisibleItem;
            z = ItemCount;
            // y tracks the running bottom of the laid-out items, starting ItemTopSpace below the
            // inside top. It only decides when to stop, since each item paints at its own Area.
            y = rcInside->top + _oOutlookBar.ItemTopSpace;

            for (x = (UInt32)aa; x <= z; x++)
            {
                // The item is drawn before the check, so the one that crosses the bottom is still
                // painted. Example: top 0, ItemTopSpace 4, heights 40, spacing 6 and bottom 100
                // give y = 50, 96, 142, so three items are drawn.
                oOLItem = GetItem(x);
                oOLItem.Draw(hDC);
                y = (Int32)(y + oOLItem.TotalHeight + _oOutlookBar.ItemSpacing);
                if (y > rcInside->bottom)
                {
                    break;
                }
            }
            return true;

        }

        public virtual OutlookBarItem GetItem( UInt32 nPos )
        {
            OutlookBarItem oResult = null;
            // Returns null for an empty array or for any position outside 1..ItemCount; Between is
            // inclusive at both ends.
            if (XSharp.RT.Functions.ALen(_aItems) >= 1)
            {
                if (XSharp.RT.Functions.Between(nPos, 1, XSharp.RT.Functions.ALen(_aItems)))
                {
                    oResult = (OutlookBarItem)__Usual.ToObject(_aItems[(int)nPos - 1, 1]);
                }
            }
            return oResult;

        }

        public virtual OutlookBarItem GetItemFromSymbol( __Symbol symItem )
        {
            SymbolMatcher matcher = new SymbolMatcher();
            matcher.symItem = symItem;
            UInt32 aScanReturn = 0;
            OutlookBarItem oOLItem = null;

            // AScan returns the 1-based position of the first pair whose symbol matches, or 0 when
            // none does, in which case null is returned.
            aScanReturn = XSharp.RT.Functions.AScan(_aItems, new CodeBlock(new UsualMapper<__Usual, __Usual>(matcher.Matches), "{|aX| aX[1] = symItem}"));
            if (aScanReturn != 0)
            {
                oOLItem = (OutlookBarItem)__Usual.ToObject(_aItems[(int)aScanReturn - 1, 1]);
            }
            return oOLItem;

        }

        public virtual unsafe void Press( bool lOnOff )
        {
            void* hDC = null;
            if (lOnOff)
            {
                // Repaints only when the pressed state actually changes. The DC comes from the
                // bar's window and is released after the whole header is redrawn.
                if (! _lPressed)
                {
                    _lPressed = true;
                    hDC = VOWin32APILibrary.Functions.GetDC(((VO.Control)_oOutlookBar).Handle());
                    Draw(hDC);
                    VOWin32APILibrary.Functions.ReleaseDC(((VO.Control)_oOutlookBar).Handle(), hDC);
                }
            }
            else
            {
                if (_lPressed)
                {
                    _lPressed = false;
                    hDC = VOWin32APILibrary.Functions.GetDC(((VO.Control)_oOutlookBar).Handle());
                    Draw(hDC);
                    VOWin32APILibrary.Functions.ReleaseDC(((VO.Control)_oOutlookBar).Handle(), hDC);
                }
            }
            return;

        }

        public virtual unsafe __Usual ScrollDown( params __Usual[] args )
        {
            OutlookBarItem oOLItem = null;
            _winRECT rcInside = new _winRECT();
            // When items remain after the last visible one, scrolling is always allowed, and only
            // the first visible position moves by one.
            if (_iLastVisibleItem < ItemCount)
            {
                _iFirstVisibleItem ++;
                return true;
            }
            else
            {
                // With the last item already visible, scrolling is allowed only if that item is
                // cut off. For example, inside bottom 300, item top 280 and total height 40 give
                // 320 > 300, so the list shifts by one.
                if (_iLastVisibleItem == ItemCount)
                {
                    oOLItem = GetItem(ItemCount);
                    Control.GetInsideRect(&rcInside);
                    if (oOLItem.Area.Top + oOLItem.TotalHeight > rcInside.bottom)
                    {
                        _iFirstVisibleItem ++;
                        return true;
                    }
                }
                return false;
            }

        }

        /// <summary>
        /// Stops once the first visible position reaches 1. LastVisibleItem is not changed here.
        /// </summary>
        public virtual bool ScrollUp( params __Usual[] args )
        {
            if (_iFirstVisibleItem > 1)
            {
                _iFirstVisibleItem --;
                return true;
            }
            return false;

        }

        public virtual unsafe bool SetDownArrowPos( _winRECT* rect )
        {
            // Copies the Win32 rectangle into the arrow's area, which HitTest and Draw then use;
            // the arrow object must already exist.
            _oDownArrow.Area.SetRectWin(rect);
            return true;

        }

        public virtual unsafe bool SetUpArrowPos( _winRECT* rect )
        {
            _oUpArrow.Area.SetRectWin(rect);
            return true;

        }

        public override void Update( params __Usual[] args )
        {
            // Forwards to the bar, so the Update calls of items and arrows, which reach here,
            // refresh the bar; without a bar nothing happens.
            if (_oOutlookBar != null)
            {
                _oOutlookBar.Update();
            }
        }

        /// <summary>
        /// Holds the symbol being searched for, so Matches can be wrapped as a code block for
        /// AScan.
        /// </summary>
        private sealed class SymbolMatcher
        {
            public __Symbol symItem;

            internal __Usual Matches( __Usual aX )
            {
                // Index 0 of the zero-based indexer is the pair's name symbol; the comparison uses
                // the runtime's inexact equality.
                return __Usual.__InexactEquals(((IIndexer)aX)[0], symItem);
            }
        }

    }

}

/// <summary>
/// One-argument generic delegate used to turn SymbolMatcher.Matches into a code block.
/// </summary>
internal delegate TResult UsualMapper<T1, TResult>(T1 arg);

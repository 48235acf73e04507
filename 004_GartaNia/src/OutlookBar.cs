/*
 * Implements a vertical bar of headers stacked above and below the item area of the current
 * header. All property setters except HiliteBackgroundColor's call Update, as do AddHeader,
 * SelectItem and a changing SelectHeader. Update runs Layout to recompute the header, item and
 * arrow rectangles, builds the cText summary and invalidates the window; Expose then calls Draw on
 * a window DC. HitTest reads the rectangles Layout stored, so its answers match the last layout. A
 * click is the pair MouseButtonDown and MouseButtonUp sharing _oPressed. The owner is notified
 * through Send only when it has the method.
 */
using XSharp;
using System;
using System.Collections.Generic;
using VO;


namespace GartaNia
{
    /// <summary>
    /// The OutlookBar control: a column of headers, each holding a list of items (image with a
    /// caption below). The headers up to the current one sit at the top, the others at the bottom;
    /// the items of the current header fill the space between them and scroll with two arrows.
    /// A click on a header makes it current and calls the owner's OlbHeaderChanged(oHeader); a click
    /// on an item calls the owner's OlbItemClicked(oItem), and OlbItemChanged(oItem, oOldItem) when
    /// another item than before was clicked.
    /// </summary>
    public class OutlookBar : VO.CustomControl
    {
        /// <summary>
        /// Width and height of the up and down arrow squares, which Layout places in the inside
        /// area's right corners, inset by 4 pixels.
        /// </summary>
        private const Int32 ARROW_SIZE = 16;

        /// <summary>
        /// Each entry is a two-element array {symbol, header}, like the items of a header.
        /// </summary>
        protected __Array _aHeaders;
        /// <summary>
        /// One-based position of the current header in _aHeaders. It is 0 while there is none,
        /// which makes CurrentHeader null and leaves GetInsideRect with no headers above.
        /// </summary>
        protected Int32 _iCurrentHeader;
        protected __Symbol _symBarStyle;
        protected VO.Color _oBackgroundColor;
        protected VO.Color _oHiliteBackgroundColor;
        protected VO.Color _oItemsBackgroundColor;
        protected VO.ImageList _oImageList;
        protected bool _lItemsBoxed;
        protected Int32 _iItemSpacing;
        protected Int32 _iItemTopSpace;
        protected Int32 _iLabelSpacing;
        protected Int32 _iLabelHeight;
        protected Int32 _iHeaderHeight;
        /// <summary>
        /// The element the left button went down on, held until the button rises; null otherwise,
        /// or when the element hit was disabled.
        /// </summary>
        protected OutlookBarElement _oPressed;
        /// <summary>
        /// The item last passed to SelectItem; it drives the brackets in cText and the old item
        /// passed with OlbItemChanged.
        /// </summary>
        protected OutlookBarItem _oSelectedItem;

        /// <summary>
        /// Same arguments as a CustomControl: oOwner, xID, oPoint, oDimension, kStyle.
        /// </summary>
        public OutlookBar( params __Usual[] args ) : base(args)
        {
            _aHeaders = new __Array();
            _iCurrentHeader = 0;
            _symBarStyle = SymbolNames.StdStyle;
            _oBackgroundColor = new VO.Color(new __Usual[] { 128, 128, 128 });
            _oHiliteBackgroundColor = new VO.Color(new __Usual[] { 160, 160, 160 });
            // Shares the same Color object as the background; assigning BackgroundColor later
            // replaces only _oBackgroundColor and leaves this one at the gray set here.
            _oItemsBackgroundColor = _oBackgroundColor;
            _lItemsBoxed = false;
            _iItemSpacing = 8;
            _iItemTopSpace = 4;
            _iLabelSpacing = 4;
            _iLabelHeight = 26;
            _iHeaderHeight = 22;
        }

        public virtual VO.Color BackgroundColor
        {
            get { return _oBackgroundColor; }
            set { _oBackgroundColor = value; Update(); }
        }

        /// <summary>
        /// #STDSTYLE, #FABSTYLE or #NEWSTYLE; any other symbol draws in the standard style.
        /// </summary>
        public virtual __Symbol BarStyle
        {
            get { return _symBarStyle; }
            set { _symBarStyle = value; Update(); }
        }

        public virtual OutlookBarHeader CurrentHeader
        {
            // Null while no header exists, since position 0 is outside GetHeader's range.
            get { return GetHeader((UInt32)_iCurrentHeader); }
        }

        public virtual UInt32 HeaderCount
        {
            get { return XSharp.RT.Functions.ALen(_aHeaders); }
        }

        public virtual Int32 HeaderHeight
        {
            get { return _iHeaderHeight; }
            set { _iHeaderHeight = value; Update(); }
        }

        public virtual VO.Color HiliteBackgroundColor
        {
            get { return _oHiliteBackgroundColor; }
            // Unlike the other setters, this one does not call Update.
            set { _oHiliteBackgroundColor = value; }
        }

        public virtual VO.ImageList ImageList
        {
            get { return _oImageList; }
            set { _oImageList = value; Update(); }
        }

        public virtual bool IsItemsBoxed
        {
            get { return _lItemsBoxed; }
            set { _lItemsBoxed = value; Update(); }
        }

        public virtual VO.Color ItemsBackgroundColor
        {
            get { return _oItemsBackgroundColor; }
            set { _oItemsBackgroundColor = value; Update(); }
        }

        public virtual Int32 ItemSpacing
        {
            get { return _iItemSpacing; }
            set { _iItemSpacing = value; Update(); }
        }

        public virtual Int32 ItemTopSpace
        {
            get { return _iItemTopSpace; }
            set { _iItemTopSpace = value; Update(); }
        }

        public virtual Int32 LabelHeight
        {
            get { return _iLabelHeight; }
            set { _iLabelHeight = value; Update(); }
        }

        public virtual Int32 LabelSpacing
        {
            get { return _iLabelSpacing; }
            set { _iLabelSpacing = value; Update(); }
        }

        /// <summary>
        /// The item clicked last, or null.
        /// </summary>
        public virtual OutlookBarItem SelectedItem
        {
            get { return _oSelectedItem; }
        }

        /// <summary>
        /// Adds a header at the end; the first header becomes the current one.
        /// </summary>
        public virtual OutlookBarHeader AddHeader( OutlookBarHeader oHeader )
        {
            // Gives the header a reference back to this bar before it is stored.
            oHeader.__OutlookBar = this;
            // Each entry is stored as {symbol, header} with the symbol taken now;
            // GetHeaderFromSymbol and SelectHeader compare the header's NameSym instead.
            XSharp.RT.Functions.AAdd(_aHeaders, new __Array(new __Usual[] { oHeader.NameSym, oHeader }));
            // Only the first header added becomes current; later ones leave the current position
            // as it is.
            if (_iCurrentHeader < 1)
            {
                _iCurrentHeader = 1;
            }
            Update();
            return oHeader;
        }

        /// <summary>
        /// One-based; null outside 1..HeaderCount.
        /// </summary>
        public virtual OutlookBarHeader GetHeader( UInt32 nPos )
        {
            if (nPos >= 1 && nPos <= HeaderCount)
            {
                // Row nPos-1, column 1: the __Array indexes are zero-based here, so column 1 is
                // the header of the {symbol, header} pair.
                return (OutlookBarHeader)__Usual.ToObject(_aHeaders[(int)nPos - 1, 1]);
            }
            return null;
        }

        public virtual OutlookBarHeader GetHeaderFromSymbol( __Symbol symHeader )
        {
            UInt32 x = 0;
            // Linear search from position 1; when symbols are duplicated, the first match wins.
            for (x = 1; x <= HeaderCount; x++)
            {
                if (GetHeader(x).NameSym == symHeader)
                {
                    return GetHeader(x);
                }
            }
            return null;
        }

        /// <summary>
        /// The area between the headers above and below the current one, inside the control.
        /// </summary>
        public virtual unsafe bool GetInsideRect( _winRECT* rc )
        {
            UInt32 nCount = HeaderCount;
            // Headers 1 up to the current one sit above the area, the rest below it. Example:
            // height 300, four headers of 22, current header 2 gives top 44 and bottom 300 - 2*22
            // = 256.
            Int32 nAbove = Math.Max(_iCurrentHeader, 0);
            VOWin32APILibrary.Functions.SetRect(rc, 0, 0, (Int32)((VO.Dimension)__Usual.ToObject(Size)).Width, (Int32)((VO.Dimension)__Usual.ToObject(Size)).Height);
            rc->top = rc->top + nAbove * _iHeaderHeight;
            rc->bottom = rc->bottom - ((Int32)nCount - nAbove) * _iHeaderHeight;
            // When the headers need more than the control's height, the area collapses to zero
            // height at its top, so later code never sees a negative height.
            if (rc->bottom < rc->top)
            {
                rc->bottom = rc->top;
            }
            return true;
        }

        /// <summary>
        /// Places the headers, the visible items of the current header and its arrows.
        /// </summary>
        public virtual unsafe void Layout()
        {
            _winRECT rcInside = new _winRECT();
            _winRECT rcArrow = new _winRECT();
            OutlookBarHeader oHeader = null;
            OutlookBarItem oItem = null;
            UInt32 x = 0;
            Int32 y = 0;
            Int32 nWidth = 0;
            Int32 nImgW = 32;
            Int32 nImgH = 32;
            VO.Dimension oImgSize = null;

            GetInsideRect(&rcInside);
            nWidth = rcInside.right - rcInside.left;
            // Header x up to the current one stacks from the top at (x-1)*height, and the others
            // stack downward from the inside bottom. With the numbers above, header 3 gets
            // 256..278 and header 4 gets 278..300.
            for (x = 1; x <= HeaderCount; x++)
            {
                oHeader = GetHeader(x);
                if (x <= (UInt32)_iCurrentHeader)
                {
                    oHeader.Area.SetRect(0, (Int32)(x - 1) * _iHeaderHeight, nWidth, (Int32)x * _iHeaderHeight);
                }
                else
                {
                    y = rcInside.bottom + (Int32)(x - (UInt32)_iCurrentHeader - 1) * _iHeaderHeight;
                    oHeader.Area.SetRect(0, y, nWidth, y + _iHeaderHeight);
                }
            }

            // Without a current header, only the headers are placed; no items or arrows are laid
            // out.
            oHeader = CurrentHeader;
            if (oHeader == null)
            {
                return;
            }
            // Items are laid out at the image list's image size, or at 32 by 32 when there is no
            // list or its ImageSize is not a Dimension.
            if (_oImageList != null)
            {
                oImgSize = __Usual.ToObject(_oImageList.ImageSize) as VO.Dimension;
                if (oImgSize != null)
                {
                    nImgW = (Int32)oImgSize.Width;
                    nImgH = (Int32)oImgSize.Height;
                }
            }
            // A header starts at -1 (see its constructor); once it has items, its first item
            // becomes the first visible one.
            if (oHeader.FirstVisibleItem < 1 && oHeader.ItemCount > 0)
            {
                oHeader.FirstVisibleItem = 1;
            }

            // Same walk as OutlookBarHeader.DrawItems: the item that crosses the bottom is the
            // last visible one.
            oHeader.LastVisibleItem = 0;
            // Items before FirstVisibleItem, and those whose top lies below the area, get empty
            // rectangles so that HitTest and drawing pass over them. An item whose top is still
            // inside is placed even if it crosses the bottom.
            y = rcInside.top + _iItemTopSpace;
            for (x = 1; x <= oHeader.ItemCount; x++)
            {
                oItem = oHeader.GetItem(x);
                if (x < (UInt32)oHeader.FirstVisibleItem || y > rcInside.bottom)
                {
                    oItem.Area.SetEmpty();
                    oItem._oLabelAreaRect.SetEmpty();
                    continue;
                }
                // The image is centred: a width of 120 and an image of 32 give a left edge of 44.
                // The label spans the area width less 2 on each side and starts LabelSpacing below
                // the image.
                oItem.Area.SetRect(rcInside.left + (nWidth - nImgW) / 2, y, rcInside.left + (nWidth - nImgW) / 2 + nImgW, y + nImgH);
                oItem._oLabelAreaRect.SetRect(rcInside.left + 2, y + nImgH + _iLabelSpacing, rcInside.right - 2, y + nImgH + _iLabelSpacing + _iLabelHeight);
                oHeader.LastVisibleItem = (Int32)x;
                // The next item's top is this item's top plus its TotalHeight plus ItemSpacing.
                y = y + oItem.TotalHeight + _iItemSpacing;
            }

            // The up arrow shows whenever items have been scrolled past. The down arrow shows when
            // items follow the last visible one, or when that one runs past the area's bottom.
            oHeader.IsUpArrow = oHeader.FirstVisibleItem > 1;
            oHeader.IsDownArrow = false;
            if (oHeader.ItemCount > 0 && oHeader.LastVisibleItem >= 1)
            {
                oItem = oHeader.GetItem((UInt32)oHeader.LastVisibleItem);
                oHeader.IsDownArrow = oHeader.LastVisibleItem < oHeader.ItemCount || oItem.Area.Top + oItem.TotalHeight > rcInside.bottom;
            }
            // Both arrows are positioned on every layout, even when hidden; HitTest checks
            // IsUpArrow and IsDownArrow before using them.
            VOWin32APILibrary.Functions.SetRect(&rcArrow, rcInside.right - ARROW_SIZE - 4, rcInside.top + 4, rcInside.right - 4, rcInside.top + 4 + ARROW_SIZE);
            oHeader.SetUpArrowPos(&rcArrow);
            VOWin32APILibrary.Functions.SetRect(&rcArrow, rcInside.right - ARROW_SIZE - 4, rcInside.bottom - 4 - ARROW_SIZE, rcInside.right - 4, rcInside.bottom - 4);
            oHeader.SetDownArrowPos(&rcArrow);
        }

        /// <summary>
        /// The element under the point (client coordinates, y downwards): arrow, item or header.
        /// </summary>
        public virtual OutlookBarElement HitTest( VO.Point oPoint )
        {
            OutlookBarHeader oHeader = CurrentHeader;
            UInt32 x = 0;
            // Arrows are tested before items because their squares lie over the item area; headers
            // are tested last.
            if (oHeader != null)
            {
                if (oHeader.IsUpArrow && oHeader.UpArrow.HitTest(oPoint))
                {
                    return oHeader.UpArrow;
                }
                if (oHeader.IsDownArrow && oHeader.DownArrow.HitTest(oPoint))
                {
                    return oHeader.DownArrow;
                }
                // Only the visible range is tested; Math.Max guards against the -1 that a header
                // without items keeps. With LastVisibleItem 0, the loop is skipped.
                for (x = (UInt32)Math.Max(oHeader.FirstVisibleItem, 1); x <= (UInt32)oHeader.LastVisibleItem; x++)
                {
                    if (oHeader.GetItem(x).HitTest(oPoint))
                    {
                        return oHeader.GetItem(x);
                    }
                }
            }
            for (x = 1; x <= HeaderCount; x++)
            {
                if (GetHeader(x).HitTest(oPoint))
                {
                    return GetHeader(x);
                }
            }
            return null;
        }

        /// <summary>
        /// Makes a header current (by position, symbol or object) and tells the owner.
        /// </summary>
        public virtual bool SelectHeader( __Usual uHeader )
        {
            OutlookBarHeader oHeader = null;
            UInt32 x = 0;
            // uHeader may be a position (Long), a header symbol or the header object; the first
            // position matching any of these is taken.
            object o = __Usual.ToObject(uHeader);
            for (x = 1; x <= HeaderCount; x++)
            {
                if ((uHeader.IsLong && x == (UInt32)uHeader) || (uHeader.IsSymbol && GetHeader(x).NameSym == (__Symbol)uHeader) || ReferenceEquals(o, GetHeader(x)))
                {
                    oHeader = GetHeader(x);
                    break;
                }
            }
            // No match, including a position outside 1..HeaderCount, leaves the current header
            // unchanged.
            if (oHeader == null)
            {
                return false;
            }
            // Choosing the current header again only returns true: there is no layout and no
            // OlbHeaderChanged.
            if ((Int32)x != _iCurrentHeader)
            {
                _iCurrentHeader = (Int32)x;
                // Layout runs before the owner is told, so the owner sees the new header already
                // placed.
                Update();
                if (XSharp.RT.Functions.IsMethodUsual(Owner, SymbolNames.OlbHeaderChanged))
                {
                    XSharp.RT.Functions.Send(Owner, SymbolNames.OlbHeaderChanged, oHeader);
                }
            }
            return true;
        }

        /// <summary>
        /// Selects an item of the current header and tells the owner, as a click does.
        /// </summary>
        public virtual bool SelectItem( OutlookBarItem oItem )
        {
            OutlookBarItem oOldItem = _oSelectedItem;
            // Disabled items can't be selected, neither by a click nor through code.
            if (oItem == null || !oItem.IsEnabled)
            {
                return false;
            }
            _oSelectedItem = oItem;
            Update();
            // OlbItemClicked goes out on every selection. OlbItemChanged goes out only when the
            // item differs from the previous one, with NIL as the old item on the first selection.
            if (XSharp.RT.Functions.IsMethodUsual(Owner, SymbolNames.OlbItemClicked))
            {
                XSharp.RT.Functions.Send(Owner, SymbolNames.OlbItemClicked, oItem);
            }
            if (!ReferenceEquals(oOldItem, oItem) && XSharp.RT.Functions.IsMethodUsual(Owner, SymbolNames.OlbItemChanged))
            {
                XSharp.RT.Functions.Send(Owner, SymbolNames.OlbItemChanged, oItem, oOldItem == null ? __Usual._NIL : (__Usual)oOldItem);
            }
            return true;
        }

        private static VO.Point __PointOf( __Usual uEvent )
        {
            VO.Event oEvent = (VO.Event)__Usual.ToObject(uEvent);
            // The mouse position is packed in lParam: x in the low 16 bits and y in the high 16
            // bits, each masked to 0..65535.
            return new VO.Point(new __Usual[] { (Int32)(oEvent.lParam & 0xFFFF), (Int32)((oEvent.lParam >> 16) & 0xFFFF) });
        }

        public override __Usual MouseButtonDown( params __Usual[] args )
        {
            OutlookBarElement oElement = HitTest(__PointOf(args[0]));
            // Cleared first, so a press from an earlier, unfinished click never carries over.
            _oPressed = null;
            if (oElement != null && oElement.IsEnabled)
            {
                _oPressed = oElement;
                __Press(oElement, true);
            }
            return base.MouseButtonDown(args);
        }

        /// <summary>
        /// The click counts only when the button goes up over the element it went down on.
        /// </summary>
        public override __Usual MouseButtonUp( params __Usual[] args )
        {
            OutlookBarElement oElement = HitTest(__PointOf(args[0]));
            OutlookBarElement oPressed = _oPressed;
            OutlookBarHeader oHeader = CurrentHeader;
            // The press ends on every button-up, whatever lies under the pointer.
            _oPressed = null;
            if (oPressed != null)
            {
                __Press(oPressed, false);
                // Example: with the button down on item 2 and up on item 3, item 2 is released and
                // nothing is selected.
                if (ReferenceEquals(oElement, oPressed))
                {
                    if (oElement is OutlookBarHeader)
                    {
                        SelectHeader(oElement);
                    }
                    else if (oElement is OutlookBarItem)
                    {
                        SelectItem((OutlookBarItem)oElement);
                    }
                    else if (oElement is OutlookBarArrow && oHeader != null)
                    {
                        // The arrow's symbol chooses the direction; the bar is laid out again only
                        // when the scroll reports a change.
                        if (oElement.NameSym == SymbolNames.UpSymbol ? oHeader.ScrollUp() : (bool)oHeader.ScrollDown())
                        {
                            Update();
                        }
                    }
                }
            }
            return base.MouseButtonUp(args);
        }

        /// <summary>
        /// Press is called through the concrete type; an element of any other class is left as it
        /// is.
        /// </summary>
        private static void __Press( OutlookBarElement oElement, bool lOnOff )
        {
            if (oElement is OutlookBarItem)
            {
                ((OutlookBarItem)oElement).Press(lOnOff);
            }
            else if (oElement is OutlookBarHeader)
            {
                ((OutlookBarHeader)oElement).Press(lOnOff);
            }
            else if (oElement is OutlookBarArrow)
            {
                ((OutlookBarArrow)oElement).Press(lOnOff);
            }
        }

        /// <summary>
        /// Paints the background, the headers, the visible items and the arrows.
        /// </summary>
        public virtual unsafe void Draw( void* hDC )
        {
            _winRECT rcInside = new _winRECT();
            void* hBrush = null;
            UInt32 x = 0;
            OutlookBarHeader oHeader = CurrentHeader;
            GetInsideRect(&rcInside);
            // The item area is filled with a brush created and deleted within this paint; the
            // header areas are painted by the headers themselves.
            hBrush = VOWin32APILibrary.Functions.CreateSolidBrush((UInt32)_oItemsBackgroundColor.ColorRef);
            VOWin32APILibrary.Functions.FillRect(hDC, &rcInside, hBrush);
            VOWin32APILibrary.Functions.DeleteObject(hBrush);
            for (x = 1; x <= HeaderCount; x++)
            {
                GetHeader(x).Draw(hDC);
            }
            // Items and arrows are drawn only when the current header has items and a first
            // visible one.
            if (oHeader != null && oHeader.FirstVisibleItem >= 1 && oHeader.ItemCount > 0)
            {
                oHeader.DrawItems(hDC, &rcInside);
                oHeader.DrawArrows(hDC);
            }
        }

        public override unsafe __Usual Expose( params __Usual[] args )
        {
            // Paints on a DC obtained and released here, then lets the base class handle the
            // expose event.
            void* hDC = VOWin32APILibrary.Functions.GetDC(Handle());
            Draw(hDC);
            VOWin32APILibrary.Functions.ReleaseDC(Handle(), hDC);
            return base.Expose(args);
        }

        /// <summary>
        /// Lays the bar out again and asks for a repaint. The console shows the headers and the
        /// visible items of the current one (the selected item in brackets).
        /// </summary>
        public override __Usual Update( params __Usual[] args )
        {
            List<string> aText = new List<string>();
            OutlookBarHeader oHeader = CurrentHeader;
            UInt32 x = 0;
            // Layout runs first, so the visible range read below is current.
            Layout();
            for (x = 1; x <= HeaderCount; x++)
            {
                // cText lists the header captions with * before the current one. For example,
                // headers Mail and Files with Mail current, and items A and B with B selected,
                // give "*Mail | Files: A, [B]".
                aText.Add((x == (UInt32)_iCurrentHeader ? "*" : "") + GetHeader(x).Caption);
            }
            cText = string.Join(" | ", aText);
            if (oHeader != null && oHeader.LastVisibleItem >= 1)
            {
                aText.Clear();
                for (x = (UInt32)oHeader.FirstVisibleItem; x <= (UInt32)oHeader.LastVisibleItem; x++)
                {
                    aText.Add(ReferenceEquals(oHeader.GetItem(x), _oSelectedItem) ? "[" + oHeader.GetItem(x).Caption + "]" : oHeader.GetItem(x).Caption);
                }
                cText = cText + ": " + string.Join(", ", aText);
            }
            unsafe
            {
                // A null rectangle with erase set to true marks the whole client area for
                // repainting.
                VOWin32APILibrary.Functions.InvalidateRect(Handle(), null, true);
            }
            return base.Update(args);
        }

    }

}

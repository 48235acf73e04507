/*
 * Draws and drives a month calendar with Win32 GDI. Expose paints the frame, the header arrows and
 * the day grid, then stores the first and last day of the shown month in dFirst and dLast. Keys,
 * mouse clicks and the CurrentDate property move the selected date only within dminDate..dmaxdate.
 * A move inside the shown month swaps the highlight on a DC from GetDC; a move out of it
 * invalidates the window so Expose redraws the new month. The shared hDC field must hold a live DC
 * while any drawing helper runs.
 */
using System;
using XSharp;
using VO;
using Functions = c.Functions;

#pragma warning disable 1591
#pragma warning disable RS0016

public unsafe partial class CalendarControl : CustomControl
{
    /// <summary>
    /// Bounds of the day grid. DrawOutLine frames them and splits them into 7 by 7 cells, and r
    /// also places the right arrow and its click zone.
    /// </summary>
    protected int t;
    protected int l;
    protected int b;
    protected int r;
    /// <summary>
    /// Used by DrawOutLine for the outer and header boxes; Draw3DBox has parameters with the same
    /// names that hide these fields.
    /// </summary>
    protected int x1;
    protected int x2;
    protected int y1;
    protected int y2;
    /// <summary>
    /// Divided by 7.0 to get the cell size, both for drawing grid lines and for turning mouse
    /// positions into rows and columns.
    /// </summary>
    protected int nHeight;
    protected int nWidth;

    protected __Date dCurrent;
    /// <summary>
    /// Span of the month last painted by Expose. The setter and MoveDays compare a new date against
    /// it to choose between an in-place highlight swap and a full repaint.
    /// </summary>
    protected __Date dFirst;
    protected __Date dLast;
    protected int nMonth;
    protected int nYear;
    protected int nStartDay;
    protected int nNumberDays;
    /// <summary>
    /// Height of the header band: clicks at or above it go to the arrow test, and day rows are
    /// measured from it.
    /// </summary>
    protected int nHead;
    /// <summary>
    /// Device context for the drawing helpers; set around BeginPaint/EndPaint or GetDC/ReleaseDC
    /// and reset to null after a highlight swap.
    /// </summary>
    protected void* hDC; // PTR
    /// <summary>
    /// When true, date moves send datechanged to Owner.
    /// </summary>
    protected bool lMoveDayMethod;

    public Brush brush;
    /// <summary>
    /// Inclusive limits that every date move is checked against.
    /// </summary>
    public __Date dminDate;
    public __Date dmaxdate;

    /// <summary>
    /// Pens selected for the light and dark edges of the 3D lines; Close deletes pGrey.
    /// </summary>
    public void* pWhite; // PTR
    public void* pGrey; // PTR

    protected __Array lSchliesstag;
    protected __Array aNulltage;
    public virtual __Usual CurrentDate
    {
        get
        {
            return dCurrent;
        }

        set
        {
            __Usual aVal;
            aVal = value;
            // Dates outside the limits, and the date already selected, are ignored, so neither
            // repaints nor notifies.
            if ((__Date)aVal >= dminDate && (__Date)aVal <= dmaxdate && __Usual.__InexactNotEquals(aVal, dCurrent))
            {
                // Outside the shown month: a full repaint lets Expose draw the new month and
                // recompute dFirst and dLast.
                if ((__Date)aVal > dLast || (__Date)aVal < dFirst)
                {
                    dCurrent = (__Date)aVal;
                    VOWin32APILibrary.Functions.InvalidateRect(Handle(), null, true);
                }
                else
                {
                    // UnHighlightDay must run while dCurrent still holds the old day, then
                    // HighlightDay marks the new one on the same DC.
                    hDC = VOWin32APILibrary.Functions.GetDC(Handle());
                    UnHighlightDay();
                    dCurrent = (__Date)aVal;
                    HighlightDay();
                    VOWin32APILibrary.Functions.ReleaseDC(Handle(), hDC);
                    hDC = null;
                }

                // Reached from both branches, so the owner is told of every accepted change.
                if (lMoveDayMethod)
                {
                    XSharp.RT.Functions.Send(Owner, "datechanged", dCurrent);
                }
            }
        }
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual Close(params __Usual[] aParams)
    {
        VOWin32APILibrary.Functions.DeleteObject(pGrey);
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] aParams)
    {
        __Usual oEvent = (aParams != null ? aParams.Length : 0) >= 1 ? aParams[0] : __Usual._NIL;
        // Answering with DLGC_WANTARROWS keeps dialog navigation from taking the arrow keys, so
        // they reach KeyDown; all other messages go to the base class.
        if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "uMsg") == 135) // WM_GETDLGCODE
        {
            EventReturnValue = 4; // = DLGC_WANTARROWS
            return true;
        }
        return base.Dispatch(oEvent);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "x1", "y1", "x2", "y2" })]
    public virtual __Usual Draw3DBox(params __Usual[] aParams)
    {
        int count = aParams != null ? aParams.Length : 0;
        __Usual x1 = count >= 1 ? aParams[0] : __Usual._NIL;
        __Usual y1 = count >= 2 ? aParams[1] : __Usual._NIL;
        __Usual x2 = count >= 3 ? aParams[2] : __Usual._NIL;
        __Usual y2 = count >= 4 ? aParams[3] : __Usual._NIL;
        // Light pen up the left edge and along the top, grey pen down the right and back along the
        // bottom, giving a raised look.
        VOWin32APILibrary.Functions.SelectObject(hDC, pWhite);
        Functions.MoveTo(hDC, (int)x1, (int)y2);
        VOWin32APILibrary.Functions.LineTo(hDC, (int)x1, (int)y1);
        VOWin32APILibrary.Functions.LineTo(hDC, (int)x2, (int)y1);
        VOWin32APILibrary.Functions.SelectObject(hDC, pGrey);
        VOWin32APILibrary.Functions.LineTo(hDC, (int)x2, (int)y2);
        VOWin32APILibrary.Functions.LineTo(hDC, (int)x1, (int)y2);
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual DrawArrows(params __Usual[] aParams)
    {
        unsafe
        {
            _winPOINT[] aPolys = new _winPOINT[3];
            _winRECT aRect;
            fixed (_winPOINT* __AppPtr_aPolys = &aPolys[0])
            {
                // Each arrow sits in a 19 by 19 square framed in grey, then in white one pixel
                // down and right for an etched edge. The squares match the MouseX < 20 and MouseX
                // > r - 20 zones in MouseButtonDown.
                VOWin32APILibrary.Functions.SetRect(&aRect, 2, 3, 21, 22);
                VOWin32APILibrary.Functions.FrameRect(hDC, &aRect, VOWin32APILibrary.Functions.GetStockObject(2 /*GrayBrush*/));
                Functions.ShiftRect(&aRect, 1, 1);
                VOWin32APILibrary.Functions.FrameRect(hDC, &aRect, VOWin32APILibrary.Functions.GetStockObject(0 /*WhiteBrush*/));
                VOWin32APILibrary.Functions.SetRect(&aRect, checked(r - 23), 3, checked(r - 4), 22);
                VOWin32APILibrary.Functions.FrameRect(hDC, &aRect, VOWin32APILibrary.Functions.GetStockObject(2 /*GrayBrush*/));
                Functions.ShiftRect(&aRect, 1, 1);
                VOWin32APILibrary.Functions.FrameRect(hDC, &aRect, VOWin32APILibrary.Functions.GetStockObject(0 /*WhiteBrush*/));
                // Left triangle: tip at x 10, base at x 14 spanning y 9 to 17, so it points left;
                // the second set mirrors it from r.
                aPolys[0].x = 10;
                aPolys[0].y = 13;
                aPolys[1].x = 14;
                aPolys[1].y = 9;
                aPolys[2].x = 14;
                aPolys[2].y = 17;
                VOWin32APILibrary.Functions.SelectObject(hDC, VOWin32APILibrary.Functions.GetStockObject(7/*White Pen*/));
                VOWin32APILibrary.Functions.SelectObject(hDC, VOWin32APILibrary.Functions.GetStockObject(4 /*Black Brush*/));
                VOWin32APILibrary.Functions.SetPolyFillMode(hDC, 2);
                VOWin32APILibrary.Functions.Polygon(hDC, __AppPtr_aPolys, 3);
                checked
                {
                    aPolys[0].x = r - 10;
                    aPolys[0].y = 13;
                    aPolys[1].x = r - 14;
                    aPolys[1].y = 9;
                    aPolys[2].x = r - 14;
                    aPolys[2].y = 17;
                }
                VOWin32APILibrary.Functions.Polygon(hDC, __AppPtr_aPolys, 3);
                return __Usual._NIL;
            }
        }
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "top", "left", "bottom", "right", "oPen" })]
    public virtual __Usual DrawBox(params __Usual[] aParams)
    {
        int count = aParams != null ? aParams.Length : 0;
        __Usual top = count >= 1 ? aParams[0] : __Usual._NIL;
        __Usual left = count >= 2 ? aParams[1] : __Usual._NIL;
        __Usual bottom = count >= 3 ? aParams[2] : __Usual._NIL;
        __Usual right = count >= 4 ? aParams[3] : __Usual._NIL;
        // Rectangle takes left, top, right, bottom, so the arguments are reordered; the outline
        // uses pWhite and oPen plays no part.
        VOWin32APILibrary.Functions.SelectObject(hDC, pWhite);
        VOWin32APILibrary.Functions.Rectangle(hDC, (int)left, (int)top, (int)right, (int)bottom);
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual DrawOutLine(params __Usual[] aParams)
    {
        checked
        {
            // Outer box first, then the header box ending one pixel above the grid top, then the
            // grid box, so the later edges are drawn over the earlier ones.
            DrawBox(x1, y1, b + 2, r + 2, __Usual._NIL, true);
            Draw3DBox(y1, x1, r, t - 1);
            Draw3DBox(l, t, r, b);
            // Six lines split the grid into seven rows. With nHeight 140 they fall at t+20 through
            // t+120; with nHeight 100 the first lands at t+14, because Convert.ToInt32 rounds
            // 14.29 to the nearest integer.
            for (int i = 1; i <= 6; i++)
            {
                VOWin32APILibrary.Functions.SelectObject(hDC, VOWin32APILibrary.Functions.GetStockObject(6/*Black Pen*/));
                Functions.MoveTo(hDC, l, Convert.ToInt32((double)(t + i * (nHeight / 7.0))));
                VOWin32APILibrary.Functions.LineTo(hDC, r, Convert.ToInt32((double)(t + i * (nHeight / 7.0))));
                VOWin32APILibrary.Functions.SelectObject(hDC, pGrey);
                // The grey line one pixel above the dark one gives each row boundary a 3D groove.
                Functions.MoveTo(hDC, l, Convert.ToInt32((double)(t + i * (nHeight / 7.0) - 1)));
                VOWin32APILibrary.Functions.LineTo(hDC, r, Convert.ToInt32((double)(t + i * (nHeight / 7.0) - 1)));
            }

            // Same split into seven columns, with grey on the boundary and the dark line one pixel
            // to its right.
            for (int i = 1; i <= 6; i++)
            {
                VOWin32APILibrary.Functions.SelectObject(hDC, pGrey);
                Functions.MoveTo(hDC, Convert.ToInt32((double)(l + i * (nWidth / 7.0))), t);
                VOWin32APILibrary.Functions.LineTo(hDC, Convert.ToInt32((double)(l + i * (nWidth / 7.0))), b);
                VOWin32APILibrary.Functions.SelectObject(hDC, VOWin32APILibrary.Functions.GetStockObject(6/*Black Pen*/));
                Functions.MoveTo(hDC, Convert.ToInt32((double)(l + i * (nWidth / 7.0) + 1)), t);
                VOWin32APILibrary.Functions.LineTo(hDC, Convert.ToInt32((double)(l + i * (nWidth / 7.0) + 1)), b);
            }
        }
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEE" })]
    public override __Usual Expose(params __Usual[] aParams)
    {
        _winPAINTSTRUCT pInfo;
        pInfo = new _winPAINTSTRUCT();
        unsafe
        {
            // The DC from BeginPaint is stored in hDC because every drawing helper reads the field
            // rather than taking a parameter.
            hDC = VOWin32APILibrary.Functions.BeginPaint(Handle(), &pInfo);
            DrawOutLine();
            DrawArrows();
            DrawDays();

            // dFirst and dLast are set only after the grid is drawn and before HighlightDay, from
            // the current date's month.
            dFirst = XSharp.RT.Functions.ConDate(XSharp.RT.Functions.Year(dCurrent), XSharp.RT.Functions.Month(dCurrent), 1);

            dLast = (__Date)LastDayofMonth(dCurrent);
            HighlightDay();

            VOWin32APILibrary.Functions.EndPaint(Handle(), &pInfo);
        }
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "ddate" })]
    public virtual __Usual fdow(params __Usual[] aParams)
    {
        __Usual dDate = (aParams != null ? aParams.Length : 0) >= 1 ? aParams[0] : __Usual._NIL;
        // DoW numbers days 1 for Sunday to 7 for Saturday; the result is the weekday of the 1st,
        // which MouseButtonDown uses as a column offset.
        return XSharp.RT.Functions.DoW(XSharp.RT.Functions.ConDate(XSharp.RT.Functions.Year((__Date)dDate), XSharp.RT.Functions.Month((__Date)dDate), 1));
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oE" })]
    public override __Usual KeyDown(params __Usual[] aParams)
    {
        __Usual oE = (aParams != null ? aParams.Length : 0) >= 1 ? aParams[0] : __Usual._NIL;
        uint uKey;
        // wParam holds the virtual-key code; keys not listed below are ignored.
        uKey = (uint)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oE), "wParam");
        if (uKey == 39) // && pfeil rechts
        {
            MoveDays(1);
        }
        else if (uKey == 37) //  && pfeil links
        {
            MoveDays(-1);
        }
        else if (uKey == 38) // && pfeil hoch
        {
            MoveDays(-7);
        }
        else if (uKey == 40) //  && pfeil tief
        {
            MoveDays(7);
        }
        else if (uKey == 33) //  && pg up
        {
            MoveMonths(-1);
        }
        else if (uKey == 34) //  && pg down
        {
            MoveMonths(1);
        }
        else if (uKey == 36) //  && pos1
        {
            // Goes through the setter, so nothing happens if the date already equals the limit.
            CurrentDate = dminDate;
        }
        else if (uKey == 35) //  && ende
        {
            CurrentDate = dmaxdate;
        }
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "dDate" })]
    public virtual __Usual LastDayofMonth(params __Usual[] aParams)
    {
        __Usual dDate = (aParams != null ? aParams.Length : 0) >= 1 ? aParams[0] : __Usual._NIL;
        int i;
        int c;
        i = checked((int)XSharp.RT.Functions.Month((__Date)dDate));
        c = checked((int)XSharp.RT.Functions.Year((__Date)dDate));
        // Example: for December, 12 becomes 13, wraps to month 1 of the next year, and the day
        // before that 1st is the 31st; for April, the day before May 1 is April 30.
        i = checked(i + 1);
        if (i > 12)
        {
            c = checked(c + 1);
            i = 1;
        }

        return XSharp.RT.Functions.ConDate((uint)c, (uint)i, 1) - 1;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oME" })]
    public override __Usual MouseButtonDown(params __Usual[] aParams)
    {
        __Usual oME = (aParams != null ? aParams.Length : 0) >= 1 ? aParams[0] : __Usual._NIL;
        unsafe
        {
            __Date ddate;
            __Date clickedDate;
            if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oME), "IsLeftButton"))
            {
                VOWin32APILibrary.Functions.SetFocus(Handle());
                int Column;
                int Row;
                int dow;
                int MouseY;
                int MouseX;
                MouseX = (int)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oME), "Position")), "x");
                // Position.y is flipped against the window height so that MouseY grows downward
                // like the grid coordinates.
                MouseY = (int)(XSharp.RT.Functions.IVarGet(__Usual.ToObject(Size), "height") - XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oME), "Position")), "y"));
                ddate = (__Date)CurrentDate;
                // The cast truncates, so Row 0 is the band just below the header and is never read
                // as a day row.
                Row = (int)((MouseY - nHead) / (nHeight / 7.0));
                // Arrays are 1..n
                Column = checked((int)(MouseX / (nWidth / 7.0)) + 1);
                if (MouseY <= nHead)
                {
                    if (MouseX < 20)
                    {
                        MoveMonths(-1);
                    }
                    else if (MouseX > checked(r - 20))
                    {
                        MoveMonths(1);
                    }
                }
                else if (Row > 0 && Column > 0)
                {
                    // Is the result between begin of month and end of month
                    dow = (int)fdow(ddate);
                    // Example: if the 1st is a Tuesday (dow 3), Row 1 Column 3 gives the 1st, Row
                    // 1 Column 1 gives two days before it, and Row 2 Column 1 gives the 6th.
                    clickedDate = XSharp.RT.Functions.ConDate(XSharp.RT.Functions.Year(ddate), XSharp.RT.Functions.Month(ddate), 1) + checked(7 * (Row - 1)) + checked(Column - dow);
                    // Cells before the 1st, after the last day, or outside the limits are ignored.
                    if (clickedDate <= (__Date)LastDayofMonth(ddate) && clickedDate >= XSharp.RT.Functions.ConDate(XSharp.RT.Functions.Year(ddate), XSharp.RT.Functions.Month(ddate), 1) && clickedDate >= dminDate && clickedDate <= dmaxdate)
                    {
                        // The setter is bypassed here, so the notification below is sent only when
                        // a different day was clicked.
                        hDC = VOWin32APILibrary.Functions.GetDC(Handle());
                        UnHighlightDay();
                        dCurrent = clickedDate;
                        HighlightDay();
                        VOWin32APILibrary.Functions.ReleaseDC(Handle(), hDC);
                        hDC = null;
                        if (lMoveDayMethod && clickedDate != ddate)
                        {
                            XSharp.RT.Functions.Send(Owner, "datechanged", dCurrent);
                        }
                    }
                }
            }
            else if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oME), "IsRightButton"))
            {
                // A right click opens the popup menu, owned by the owner of this control's Owner.
                new menKalenderPopUp_vo().ShowAsPopup(XSharp.RT.Functions.IVarGet(__Usual.ToObject(Owner), "owner"));
            }
        }
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "n" })]
    public virtual __Usual MoveDays(params __Usual[] aParams)
    {
        __Usual n = (aParams != null ? aParams.Length : 0) >= 1 ? aParams[0] : __Usual._NIL;
        unsafe
        {
            __Date newdate;
            // Adding a number to a date moves it by that many days, so 7 or -7 moves one grid row.
            newdate = (__Date)((__Usual)dCurrent + n);
            if (newdate >= dminDate && newdate <= dmaxdate)
            {
                // Leaving the shown month goes through the setter, which notifies and invalidates,
                // and then the window is invalidated again.
                if (newdate > dLast || newdate < dFirst)
                {
                    CurrentDate = newdate;
                    VOWin32APILibrary.Functions.InvalidateRect(Handle(), null, true);
                }
                else
                {
                    hDC = VOWin32APILibrary.Functions.GetDC(Handle());
                    UnHighlightDay();
                    dCurrent = newdate;
                    HighlightDay();
                    VOWin32APILibrary.Functions.ReleaseDC(Handle(), hDC);
                    hDC = null;
                    // This in-month branch notifies on its own because it does not use the setter.
                    if (lMoveDayMethod)
                    {
                        XSharp.RT.Functions.Send(Owner, "datechanged", dCurrent);
                    }
                }
            }
        }
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "n" })]
    public virtual __Usual MoveMonths(params __Usual[] aParams)
    {
        __Usual n = (aParams != null ? aParams.Length : 0) >= 1 ? aParams[0] : __Usual._NIL;
        unsafe
        {
            __Date newdate;
            // The wrap branches set month 12 of the previous year or month 1 of the next, which
            // matches the one-month steps KeyDown and MouseButtonDown pass.
            if ((__Usual)XSharp.RT.Functions.Month(dCurrent) + n < 1)
            {
                newdate = XSharp.RT.Functions.ConDate(checked(XSharp.RT.Functions.Year(dCurrent) - 1u), 12u, XSharp.RT.Functions.Day(dCurrent));
                if (newdate == __Date.NullDate())
                {
                    newdate = XSharp.RT.Functions.ConDate(checked(XSharp.RT.Functions.Year(dCurrent) - 1u), 12u, 31u);
                }
            }
            else if ((__Usual)XSharp.RT.Functions.Month(dCurrent) + n > 12)
            {
                newdate = XSharp.RT.Functions.ConDate(checked(XSharp.RT.Functions.Year(dCurrent) + 1u), 1u, XSharp.RT.Functions.Day(dCurrent));
                if (newdate == __Date.NullDate())
                {
                    newdate = XSharp.RT.Functions.ConDate(checked(XSharp.RT.Functions.Year(dCurrent) + 1u), 1u, 31u);
                }
            }
            else
            {
                // ConDate gives a null date when the target month lacks the day; the fallback then
                // takes the day before the 1st of the following month.
                newdate = XSharp.RT.Functions.ConDate(XSharp.RT.Functions.Year(dCurrent), (uint)((__Usual)XSharp.RT.Functions.Month(dCurrent) + n), XSharp.RT.Functions.Day(dCurrent));
                if (newdate == __Date.NullDate())
                {
                    // Example: moving the 31st of March forward one month asks for April 31, which
                    // is invalid, so May 1 minus one day gives April 30.
                    newdate = XSharp.RT.Functions.ConDate(XSharp.RT.Functions.Year(dCurrent), (uint)((__Usual)XSharp.RT.Functions.Month(dCurrent) + n + 1), 1u) - 1;
                }
            }
            // The setter still enforces dminDate and dmaxdate, but the window is invalidated even
            // if the date was rejected.
            CurrentDate = newdate;
            VOWin32APILibrary.Functions.InvalidateRect(Handle(), null, true);
        }
        return __Usual._NIL;
    }
}

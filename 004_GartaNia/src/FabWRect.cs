/*
 * Holds an integer rectangle as four public edges and converts it to and from VO points, VO
 * bounding boxes and the Win32 RECT structure, so the Outlook-bar elements can keep their areas
 * here and pass them to GDI calls. Width and Height are plain edge differences, and PointInside
 * tests a point against all four edges. Three Win32 gradient structures are declared alongside for
 * native drawing.
 */
using XSharp;
using System;

using VO;


namespace GartaNia
{
    /// <summary>
    /// The WRect class.
    /// </summary>
    public class WRect : VObject
    {

        /// <summary>
        /// Edges in pixels. Nothing keeps Left &lt;= Right or Top &lt;= Bottom, so every setter
        /// stores values exactly as given.
        /// </summary>
        public Int32 Left;
        public Int32 Top;
        public Int32 Right;
        public Int32 Bottom;

        public virtual VO.BoundingBox BoundingBox
        {
	    get
	    {
                // Built from Origin (Left, Top) and the point (Right, Bottom); for example, edges
                // 10,20,110,60 give origin 10,20 and extent 110,60.
                return new VO.BoundingBox(new __Usual[] { Origin, new VO.Point(new __Usual[] { Right, Bottom }) });
	    }
	    set
	    {
                var oBB = value;
                // Reads x and y late-bound from the box's Origin and Extent and passes them
                // through SetRect, so Extent's x and y become Right and Bottom, the same pair the
                // getter produces.
                SetRect((Int32)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oBB.Origin), "x"), (Int32)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oBB.Origin), "y"), (Int32)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oBB.Extent), "x"), (Int32)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oBB.Extent), "y"));
	    }
        }

        public virtual Int32 Height
        {
	    get
	    {
                Int32 iResult = 0;
                 // No clamping: Top 50 and Bottom 20 give -30.
                 iResult = Bottom - Top;
                return iResult;
	    }
        }

        public virtual VO.Point Origin
        {
	    get
	    {
                return new VO.Point(new __Usual[] { Left, Top });
	    }
	    set
	    {
                var oPoint = value;
                // Only Left and Top move while Right and Bottom stay, so width and height change
                // along with the origin.
                Left = (Int32)oPoint.X;
                Top = (Int32)oPoint.Y;
	    }
        }

        public virtual Int32 Width
        {
	    get
	    {
                Int32 iResult = 0;
                 iResult = Right - Left;
                return iResult;
	    }
        }

        public virtual WRect Clone( params __Usual[] args )
        {
            // New instance with the same four edges; later changes to either rectangle do not
            // affect the other.
            WRect oResult = new WRect();
            oResult.SetRect(Left, Top, Right, Bottom);
            return oResult;

        }

        /// <summary>
        /// rc must point to a writable RECT; all four members are written and the result is always
        /// true.
        /// </summary>
        public virtual unsafe bool GetRectWin( _winRECT* rc )
        {
            rc->left = Left;
            rc->top = Top;
            rc->right = Right;
            rc->bottom = Bottom;
            return true;

        }

        public WRect( params __Usual[] args )
        {

            Left = 0;
            Top = 0;
            Right = 0;
            Bottom = 0;

            Left = 0; Top = 0; Right = 0; Bottom = 0;

            return;

        }

        /// <summary>
        /// Every edge is inclusive: for edges 0,0,10,10 the point 10,5 is inside and 11,5 is not.
        /// The first failing comparison decides the result.
        /// </summary>
        public virtual bool PointInside( VO.Point oTarget )
        {
            bool lResult = false;
            if (oTarget.X < Left)
            {
                lResult = false;
            }
            else
            {
                if (oTarget.Y < Top)
                {
                    lResult = false;
                }
                else
                {
                    if (oTarget.X > Right)
                    {
                        lResult = false;
                    }
                    else
                    {
                        if (oTarget.Y > Bottom)
                        {
                            lResult = false;
                        }
                        else
                        {
                            lResult = true;
                        }
                    }
                }
            }
            return lResult;

        }

        public virtual bool SetEmpty( params __Usual[] args )
        {
            Left = 0;
            Top = 0;
            Right = 0;
            Bottom = 0;
            return true;

        }

        public virtual bool SetRect( Int32 liLeft, Int32 liTop, Int32 liRight, Int32 liBottom )
        {
            Left = liLeft;
            Top = liTop;
            Right = liRight;
            Bottom = liBottom;
            return true;

        }

        public virtual unsafe bool SetRectWin( _winRECT* lprc )
        {
            Left = lprc->left;
            Top = lprc->top;
            Right = lprc->right;
            Bottom = lprc->bottom;
            return true;

        }

    }


    /// <summary>
    /// Layouts for the Win32 gradient API: a gradient rectangle or triangle names its vertices by
    /// index into a TRIVERTEX array, and each vertex carries a position and 16-bit colour channels.
    /// </summary>
    public struct _winGRADIENT_RECT
    {
        public uint UpperLeft;
        public uint LowerRight;
    }

    public struct _winGRADIENT_TRIANGLE
    {
        public uint Vertex1;
        public uint Vertex2;
        public uint Vertex3;
    }

    public struct _winTRIVERTEX
    {
        public int x;
        public int y;
        public ushort Red;
        public ushort Green;
        public ushort Blue;
        public ushort Alpha;
    }
}

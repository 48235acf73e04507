/*
 * Base state shared by headers, items and arrows: a name symbol, an area rectangle, and pressed
 * and enabled flags. Enable and Disable change the flag and then call Update, which does nothing
 * here and is overridden to pass the refresh up toward the bar.
 */
using XSharp;
using System;
using VO;


namespace GartaNia
{
    /// <summary>
    /// The OutlookBarElement class.
    /// </summary>
    public class OutlookBarElement : VObject
    {

        protected __Symbol _symName;
        protected WRect _oArea;
        protected bool _lPressed;
        protected bool _lIsEnabled;

        public virtual WRect Area
        {
	    get
	    {
                return _oArea;
	    }
	    set
	    {
                var _oAreaPar = value;
                _oArea = _oAreaPar;
	    }
        }

        public virtual OutlookBar Control
        {
	    get
	    {
                // Returns null in this class; subclasses override it to reach the owning bar.
                return null;
	    }
        }

        public virtual bool IsEnabled
        {
	    get
	    {
                return _lIsEnabled;
	    }
        }

        public virtual __Symbol NameSym
        {
	    get
	    {
                return _symName;
	    }
	    set
	    {
                var _symNamePar = value;
                _symName = _symNamePar;
	    }
        }

        public virtual void Disable(params __Usual[] args )
        {
            _lIsEnabled = false;
            Update();

        }

        public virtual void Enable(params __Usual[] args )
        {
            _lIsEnabled = true;
            Update();

        }

        public virtual bool HitTest( VO.Point oPoint )
        {
            // Hit testing is inclusive on every edge, as WRect.PointInside defines it.
            bool lResult = false;
            lResult = Area.PointInside(oPoint);
            return lResult;

        }

        public OutlookBarElement( params __Usual[] args )
        {
            _symName = default(__Symbol);
            _oArea = null;
            _lPressed = false;
            _lIsEnabled = false;

            Int32 argCount = args != null ? args.Length : 0;
            __Usual symName = argCount >= 1 ? args[0] : __Usual._NIL;


            _symName = (__Symbol)symName;

            // Every element starts enabled and with an empty 0,0,0,0 area, whatever arguments are
            // passed.
            _oArea = new WRect();
            _lIsEnabled = true;
            return;

        }

        public virtual void Update(params __Usual[] args )
        { }

    }

}

/*
 * Adds a caption string and a free-form value to the common element state, for headers and items
 * to share.
 */
using XSharp;
using System;
using VO;

namespace GartaNia
{
    /// <summary>
    /// The OutlookBarBase class.
    /// </summary>
    public class OutlookBarBase : OutlookBarElement
    {

        protected String _cCaption;
        /// <summary>
        /// Untyped runtime value; nothing in this class reads or checks it.
        /// </summary>
        protected __Usual _uValue;

        public virtual String Caption
        {
            get
            {
            return _cCaption;
            }
            set
            {
	    var _cCaptionPar = value;
	    _cCaption = _cCaptionPar;
            }
        }

        public virtual __Usual Value
        {
            get
            {
            return _uValue;
            }
            set
            {
	    var _uValuePar = value;
	    _uValue = _uValuePar;
            }
        }

    }

}

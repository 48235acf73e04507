/*
 * Holds, as public fields, the colors, margins, padding and fonts that toolbar drawing reads. The
 * constructor fills in defaults: a fixed color set on displays with at least 16 color bits, system
 * colors otherwise, and an optional flag for defaults with no left margin and no colored band.
 * Colors can be read and written by field name through GetColorValue and SetColorValue, which
 * resolve the name with __GetColorVar and then use IVarGet or IVarPut. Fonts are given as Font
 * objects, whose handles go into FontNormal and FontBold.
 */
using XSharp;
using VO;
using static VOWin32APILibrary.Functions;

namespace MELVENOR
{
    public unsafe class SEViewScheme : VObject
    {
        /// <summary>
        /// Default sizes for margins and padding, copied into the public fields by the constructor.
        /// </summary>
        private const uint TB_DIST_FORBAR = 7u;
        private const uint TB_TEXT_DISTANCE = 7u;
        private const uint TB_RIGHTMARGIN = 18u;
        private const uint TB_ITEMPADDING_Y = 6u;
        private const uint TB_ITEMPADDING_X = 8u;
        private const uint TB_SEPARATOR_HEIGHT = 3u;
        private const uint TB_HOTBUTTON_SHADOW_WIDTH = 2u;

        /// <summary>
        /// GetSysColor indices of the system colors used as defaults.
        /// </summary>
        private const int COLOR_MENUTEXT = 7;
        private const int COLOR_HIGHLIGHT = 13;
        private const int COLOR_HIGHLIGHTTEXT = 14;
        private const int COLOR_BTNFACE = 15;
        private const int COLOR_BTNSHADOW = 16;
        private const int COLOR_3DDKSHADOW = 21;

        public uint BarMargin, LeftMargin, RightMargin, SeparatorHeight, BarButtonShadowWidth;
        public uint ItemPaddingX, ItemPaddingY;
        public uint ColorButtonSelect, ColorButtonHot, ColorButtonFrame, ColorImageShadow, ColorSeparator;
        public uint ColorBackground, ColorBandLeft, ColorBandRight;
        public uint ColorBarBackground, ColorBarButtonSelect, ColorBarButtonFrame, ColorBarButtonShadow;
        public uint ColorText;
        public uint ColorTextSelect;
        public uint ColorBarText;
        public uint ColorBarTextSelect;
        /// <summary>
        /// Raw handles of the Font objects held in _oFont and _oFontBold; SEToolbarXP uses
        /// FontNormal and falls back to the icon-title font while it is null.
        /// </summary>
        public void* FontNormal;
        public void* FontBold;
        /// <summary>
        /// When true, hot toolbar icons get a drop shadow in ColorImageShadow; the constructor sets
        /// it to false.
        /// </summary>
        public bool Shadow;

        private Font _oFont, _oFontBold;

        public virtual bool HasBand
        {
            // True when either band color differs from the background; the Office97 defaults on a
            // high-color display make both equal, so there is no band.
            get { return ColorBackground != ColorBandLeft || ColorBackground != ColorBandRight; }
        }

        public virtual bool IsLowColor
        {
            // Below 16 color bits the constructor switches to the system-color defaults.
            get { return MELVENOR.Functions.SEGetMaxColorBits() < 16u; }
        }

        public virtual __Symbol __GetColorVar(__Usual xName)
        {
            string cName;
            __Symbol symName;
            // Strings are uppercased before they become a symbol; symbols are taken as given.
            if (XSharp.RT.Functions.IsString(xName))
            {
                cName = XSharp.Core.Functions.Upper((string)xName);
                symName = XSharp.RT.Functions.String2Symbol(cName);
            }
            else if (XSharp.RT.Functions.IsSymbol(xName))
            {
                symName = (__Symbol)xName;
                cName = XSharp.RT.Functions.Symbol2String(symName);
            }
            else
            {
                // Any other type yields the default symbol, which callers treat as no match.
                return default(__Symbol);
            }
            // The symbol is returned only when __StringEquals matches the name against COLOR.
            if (XSharp.RT.Functions.__StringEquals(cName, "COLOR"))
            {
                return symName;
            }
            return default(__Symbol);
        }

        public virtual Color GetColorValue(params __Usual[] args)
        {
            __Usual xName = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            __Symbol symName = __GetColorVar(xName);
            if (symName != default(__Symbol))
            {
                // The field named by the symbol is read with IVarGet and wrapped in a Color; a
                // rejected name gives null.
                return new Color(XSharp.RT.Functions.IVarGet(this, (string)symName), -1);
            }
            return null;
        }

        public virtual Font GetFont(params __Usual[] args)
        {
            __Usual lBold = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            // Only a logical true selects the bold font; anything else, including no argument,
            // returns the normal one. Either can be null before SetFont.
            if (XSharp.RT.Functions.IsLogic(lBold) && (bool)lBold)
            {
                return _oFontBold;
            }
            return _oFont;
        }

        public SEViewScheme(params __Usual[] args)
        {
            __Usual uOffice97 = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
            // Office97 mode is on only for a logical true.
            bool lOffice97 = XSharp.RT.Functions.IsLogic(uOffice97) && (bool)uOffice97;

            // Default values
            BarMargin = TB_DIST_FORBAR;
            // Office97 mode drops the left margin to 0.
            LeftMargin = lOffice97 ? 0u : TB_TEXT_DISTANCE;
            RightMargin = TB_RIGHTMARGIN;
            ItemPaddingY = TB_ITEMPADDING_Y;
            ItemPaddingX = TB_ITEMPADDING_X;
            SeparatorHeight = TB_SEPARATOR_HEIGHT;
            BarButtonShadowWidth = TB_HOTBUTTON_SHADOW_WIDTH;
            Shadow = false;

            // On a low-color display the Office97 flag affects only LeftMargin, because
            // SetLowColorValues sets both bands to the button face color.
            if (IsLowColor)
            {
                SetLowColorValues();
            }
            else
            {
                ColorSeparator = ColorImageShadow = GetSysColor(COLOR_BTNSHADOW);
                ColorBackground = XSharp.Core.Functions.RGB(255, 255, 255);
                if (lOffice97)
                {
                    ColorBandLeft = ColorBandRight = ColorBackground;
                }
                else
                {
                    ColorBandLeft = XSharp.Core.Functions.RGB(215, 215, 226);
                    ColorBandRight = XSharp.Core.Functions.RGB(128, 126, 158);
                }
                ColorButtonSelect = XSharp.Core.Functions.RGB(152, 181, 226);
                ColorButtonHot = XSharp.Core.Functions.RGB(193, 210, 238);
                ColorButtonFrame = XSharp.Core.Functions.RGB(49, 106, 197);
                ColorBarButtonSelect = ColorBarButtonFrame = GetSysColor(COLOR_BTNSHADOW);
                ColorText = ColorBarText = GetSysColor(COLOR_MENUTEXT);
                // In this palette selected text keeps the normal menu text color.
                ColorTextSelect = ColorBarTextSelect = ColorText;
                ColorBarButtonShadow = GetSysColor(COLOR_3DDKSHADOW);
                ColorBarBackground = GetSysColor(COLOR_BTNFACE);
            }
        }

        /// <summary>
        /// The color comes first and the name second. A Color or a number is accepted; any other
        /// color value returns at once, and a name that does not resolve is ignored. Returns this
        /// in every case.
        /// </summary>
        public virtual __Usual SetColorValue(params __Usual[] args)
        {
            int nArgs = args != null ? args.Length : 0;
            __Usual xColor = nArgs >= 1 ? args[0] : __Usual._NIL;
            __Usual xName = nArgs >= 2 ? args[1] : __Usual._NIL;
            __Symbol symName;
            uint dwValue;
            Color oColor = __Usual.ToObject(xColor) as Color;
            if ((object)oColor != null)
            {
                dwValue = (uint)oColor.ColorRef;
            }
            else if (XSharp.RT.Functions.IsNumeric(xColor))
            {
                dwValue = (uint)xColor;
            }
            else
            {
                return this;
            }
            if ((symName = __GetColorVar(xName)) != default(__Symbol))
            {
                XSharp.RT.Functions.IVarPut(this, (string)symName, dwValue);
            }
            return this;
        }

        public virtual void SetFont(params __Usual[] args)
        {
            int nArgs = args != null ? args.Length : 0;
            __Usual oFontNormal = nArgs >= 1 ? args[0] : __Usual._NIL;
            __Usual oFontBold = nArgs >= 2 ? args[1] : __Usual._NIL;
            void* hFont = null;

            // Each slot changes only when its argument is an object; NIL leaves the current font
            // in place.
            if (XSharp.RT.Functions.IsObject(oFontNormal))
            {
                Font oFontClass = __Usual.ToObject(oFontNormal) as Font;
                if ((object)oFontClass != null)
                {
                    hFont = oFontClass.Handle();
                }
                _oFont = oFontClass;
                FontNormal = hFont;
            }

            if (XSharp.RT.Functions.IsObject(oFontBold))
            {
                Font oFontClass = __Usual.ToObject(oFontBold) as Font;
                if ((object)oFontClass != null)
                {
                    hFont = oFontClass.Handle();
                }
                _oFontBold = oFontClass;
                FontBold = hFont;
            }
        }

        /// <summary>
        /// Every color except the white background comes from system colors.
        /// </summary>
        public virtual __Usual SetLowColorValues()
        {
            ColorImageShadow = ColorSeparator = GetSysColor(COLOR_BTNSHADOW);
            ColorBackground = XSharp.Core.Functions.RGB(255, 255, 255);
            ColorText = ColorBarText = GetSysColor(COLOR_MENUTEXT);
            ColorBandLeft = ColorBandRight = GetSysColor(COLOR_BTNFACE);
            ColorButtonSelect = GetSysColor(COLOR_BTNSHADOW);
            ColorButtonHot = GetSysColor(COLOR_HIGHLIGHT);
            ColorButtonFrame = GetSysColor(COLOR_3DDKSHADOW);
            ColorBarButtonSelect = ColorBarButtonFrame = GetSysColor(COLOR_HIGHLIGHT);
            ColorTextSelect = ColorBarTextSelect = GetSysColor(COLOR_HIGHLIGHTTEXT);
            ColorBarButtonShadow = GetSysColor(COLOR_3DDKSHADOW);
            ColorBarBackground = GetSysColor(COLOR_BTNFACE);
            return this;
        }

        /// <summary>
        /// Returns this unchanged; SEToolbarXP.__InitDrawing calls it before each drawing setup,
        /// and a subclass can override it to refresh the values.
        /// </summary>
        public virtual __Usual Update()
        {
            return this;
        }
    }
}

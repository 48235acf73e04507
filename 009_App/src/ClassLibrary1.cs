/*
 * Lets Ctrl plus the mouse wheel enlarge or shrink the font of rich-edit, tree-view and list-view
 * controls, and adds dynamic move and resize helpers to a control base. ZoomFont holds a size and
 * a name and rebuilds its Font object at each size change. Each zoom control gets a ZoomFont
 * through its ZoomFont property, which must be set before any wheel event is handled, since the
 * handlers call Zoom on it. The tree and list controls catch the wheel message in Dispatch and
 * still pass every event on to the base class.
 */
using XSharp;
using XSharp.Internal;
using VO;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;

public class ZoomFont
{
	/// <summary>
	/// Current font built from _nFont and _cFont; Zoom destroys and replaces it whenever the size
	/// changes.
	/// </summary>
	protected Font _oFont;
	protected uint _nFont;
	protected string _cFont;

	public virtual Font Font
	{
		get { return _oFont; }
	}

	public virtual uint Height
	{
		get { return _nFont; }
	}

	public virtual string IniValue
	{
		get
		{
			// Joins name and size with a comma, e.g. name "Mono" with size 12 yields "Mono, 12".
			return _cFont + ", " + NTrim(_nFont);
		}
	}

	public virtual string Name
	{
		get { return _cFont; }
	}

	[ClipperCallingConvention(new string[] { "nFont", "cFont" })]
	public ZoomFont(params __Usual[] args)
	{
		__Usual nFont = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		__Usual cFont = args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
		// NIL is passed as the first Font argument, followed by the given size and name; Zoom
		// rebuilds the font the same way.
		_oFont = new Font(__Usual._NIL, nFont, cFont);
		_nFont = (uint) nFont;
		_cFont = (string) cFont;
		// Auto Axit Registration
		RegisterAxit( this );
	}

	/// <summary>
	/// Adds nDiff to the size and rebuilds the font. A positive step is always applied, but a
	/// negative one only if the result stays above zero: size 3 with -5 gives -2 and is ignored,
	/// while size 8 with -5 gives 3. The uint plus int sum is a long, so it cannot wrap around.
	/// Zero changes nothing, and the current font is returned in every case.
	/// </summary>
	public virtual Font Zoom(int nDiff)
	{
		if (nDiff > 0 || (nDiff < 0 &&
				((_nFont + nDiff) > 0)))
		{
			_nFont = (uint)(_nFont + nDiff);
			// The old font is destroyed before the field is overwritten, because afterwards this
			// object no longer holds it.
			_oFont.Destroy();
			_oFont = new Font(__Usual._NIL, _nFont, _cFont);
		}
		return _oFont;
	}
}

public class rtfZoom : rtfStandard
{
	protected ZoomFont _oZoomFont;

	public virtual ZoomFont ZoomFont
	{
		get { return _oZoomFont; }
		set
		{
			// The font is applied to the control before the object is stored; value must not be
			// null, since its Font is read first.
			this.Font(value.Font);
			_oZoomFont = value;
		}
	}

	/// <summary>
	/// With Ctrl down, turning the wheel away from the user (positive delta) shrinks the font by 1,
	/// or by 5 with Shift, and turning it toward the user grows it by the same steps. Without Ctrl
	/// nothing changes, and false is always returned.
	/// </summary>
	protected virtual bool HandleMouseWheel(VO.Event oEvent)
	{
		bool lShift = GetKeyState( VK_SHIFT ) < 0;
		bool lCtrl  = GetKeyState( VK_CONTROL ) < 0;
		bool lAlt   = GetKeyState( VK_MENU ) < 0;
		// The high word of wParam carries the signed wheel delta, so it is cast to short before it
		// is compared with zero.
		bool lUp = (short)HiWord(oEvent.wParam) > 0;

		if (lCtrl)
		{
			if (lUp && lShift)
				this.Font(_oZoomFont.Zoom(-5), false);
			else if (lUp)
				this.Font(_oZoomFont.Zoom(-1), false);
			else if (lShift)
				this.Font(_oZoomFont.Zoom(5), false);
			else
				this.Font(_oZoomFont.Zoom(1), false);
			// Repaint is sent only if this object has that method.
			if (IsMethod( this, (string)ResourceSymbols._repaint ))
				Send( this, ResourceSymbols._repaint );
			// Keeps the inherited height field in step with the new font size.
			_nHeight = _oZoomFont.Height;
		}
		return false;
	}

	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public rtfZoom(params __Usual[] args) : base(args)
	{
	}
}

public class trvZoom : trvStandard
{
	protected ZoomFont _oZoomFont;

	public virtual ZoomFont ZoomFont
	{
		get { return _oZoomFont; }
		set
		{
			this.Font(value.Font);
			_oZoomFont = value;
		}
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Dispatch(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		if (IVarGet(__Usual.ToObject(oEvent), "message") == WM_MOUSEWHEEL)
			this.HandleMouseWheel((VO.Event)__Usual.ToObject(oEvent));
		return base.Dispatch(oEvent);
	}

	/// <summary>
	/// Follows the same key and wheel rules as rtfZoom, without the repaint or the height update.
	/// </summary>
	protected virtual void HandleMouseWheel(VO.Event oEvent)
	{
		bool lShift = GetKeyState( VK_SHIFT ) < 0;
		bool lCtrl  = GetKeyState( VK_CONTROL ) < 0;
		bool lAlt   = GetKeyState( VK_MENU ) < 0;
		bool lUp = (short)HiWord(oEvent.wParam) > 0;

		if (lCtrl)
		{
			if (lUp && lShift)
				this.Font(_oZoomFont.Zoom(-5), false);
			else if (lUp)
				this.Font(_oZoomFont.Zoom(-1), false);
			else if (lShift)
				this.Font(_oZoomFont.Zoom(5), false);
			else
				this.Font(_oZoomFont.Zoom(1), false);
		}
	}

	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public trvZoom(params __Usual[] args) : base(args)
	{
	}
}

public class livZoom : livStandard
{
	protected ZoomFont _oZoomFont;

	public virtual ZoomFont ZoomFont
	{
		get { return _oZoomFont; }
		set
		{
			this.Font(value.Font);
			_oZoomFont = value;
		}
	}

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Dispatch(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		if (IVarGet(__Usual.ToObject(oEvent), "message") == WM_MOUSEWHEEL)
			this.HandleMouseWheel((VO.Event)__Usual.ToObject(oEvent));
		return base.Dispatch(oEvent);
	}

	protected virtual void HandleMouseWheel(VO.Event oEvent)
	{
		bool lShift = GetKeyState( VK_SHIFT ) < 0;
		bool lCtrl  = GetKeyState( VK_CONTROL ) < 0;
		bool lAlt   = GetKeyState( VK_MENU ) < 0;
		bool lUp = (short)HiWord(oEvent.wParam) > 0;

		if (lCtrl)
		{
			if (lUp && lShift)
				this.Font(_oZoomFont.Zoom(-5), false);
			else if (lUp)
				this.Font(_oZoomFont.Zoom(-1), false);
			else if (lShift)
				this.Font(_oZoomFont.Zoom(5), false);
			else
				this.Font(_oZoomFont.Zoom(1), false);
			// Calls AutoSize after each zoom so the list can adjust to the new font.
			this.AutoSize();
		}
	}

	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public livZoom(params __Usual[] args) : base(args)
	{
	}
}

public class Control_external_class : Control
{
	/// <summary>
	/// Registers this control with its owner for the axes the symbol names. Single symbols register
	/// one axis, and combined ones such as x-and-y register two, in the order shown. Nothing
	/// happens if the owner has no RegisterDynControl method or the symbol matches none of the
	/// cases.
	/// </summary>
	public virtual __Usual DynAlignment
	{
		set
		{
			__Usual vvalue = value;
			if (IsMethod(__Usual.ToObject(this.Owner), (string)ResourceSymbols._registerdyncontrol))
			{
				if ((__Symbol)vvalue == ResourceSymbols._x)
				{
					Send(Owner, "RegisterDynControl", this, ResourceSymbols._x);
				}
				else if ((__Symbol)vvalue == ResourceSymbols._y)
				{
					Send(Owner, "RegisterDynControl", this, ResourceSymbols._y);
				}
				else if ((__Symbol)vvalue == ResourceSymbols._x_and_y)
				{
					Send(Owner, "RegisterDynControl", this, ResourceSymbols._x);
					Send(Owner, "RegisterDynControl", this, ResourceSymbols._y);
				}
				else if ((__Symbol)vvalue == ResourceSymbols._x_and_height)
				{
					Send(Owner, "RegisterDynControl", this, ResourceSymbols._x);
					Send(Owner, "RegisterDynControl", this, ResourceSymbols._height);
				}
				else if ((__Symbol)vvalue == ResourceSymbols._y_and_width)
				{
					Send(Owner, "RegisterDynControl", this, ResourceSymbols._y);
					Send(Owner, "RegisterDynControl", this, ResourceSymbols._width);
				}
				else if ((__Symbol)vvalue == ResourceSymbols._width)
				{
					Send(Owner, "RegisterDynControl", this, ResourceSymbols._width);
				}
				else if ((__Symbol)vvalue == ResourceSymbols._height)
				{
					Send(Owner, "RegisterDynControl", this, ResourceSymbols._height);
				}
				else if ((__Symbol)vvalue == ResourceSymbols._width_and_height)
				{
					Send(Owner, "RegisterDynControl", this, ResourceSymbols._width);
					Send(Owner, "RegisterDynControl", this, ResourceSymbols._height);
				}
			}
		}
	}

	public virtual __Usual Windows_XP_Look
	{
		set
		{
			__Usual vvalue = value;
			// The background takes the brush from the application object only when the value is
			// true and IVarGetInfo reports 2 for BrushWindowsXP; otherwise it is left unchanged.
			if ((bool)vvalue && IVarGetInfo(__Usual.ToObject(global::App.Mail.Functions.GetMyAppObject()), (string)ResourceSymbols._brushwindowsxp) == 2)
			{
				this.Background = IVarGet(__Usual.ToObject(global::App.Mail.Functions.GetMyAppObject()), "BrushWindowsXP");
			}
		}
	}

	[ClipperCallingConvention(new string[] { "nHeightDiff" })]
	public virtual unsafe __Usual SetDynHeight(params __Usual[] args)
	{
		__Usual nHeightDiff = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		SetWindowPos(this.Handle(), null, 0, 0, (int)IVarGet(__Usual.ToObject(this.Size), "width"), (int)(IVarGet(__Usual.ToObject(this.Size), "height") + nHeightDiff), 534u);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "nWidthDiff" })]
	public virtual unsafe __Usual SetDynWidth(params __Usual[] args)
	{
		__Usual nWidthDiff = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		SetWindowPos(this.Handle(), null, 0, 0, (int)(IVarGet(__Usual.ToObject(this.Size), "width") + nWidthDiff), (int)IVarGet(__Usual.ToObject(this.Size), "height"), 534u);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "nXDiff" })]
	public virtual unsafe __Usual SetDynXPos(params __Usual[] args)
	{
		__Usual nXDiff = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		// The window y counts from the top, so it is the owner's canvas height minus Origin.y
		// minus the control height, e.g. 400 - 50 - 30 = 320.
		SetWindowPos(this.Handle(), null, (int)(IVarGet(__Usual.ToObject(this.Origin), "x") + nXDiff), (int)(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(this.Owner), "canvasArea")), "height") - IVarGet(__Usual.ToObject(this.Origin), "y") - IVarGet(__Usual.ToObject(this.Size), "height")), 0, 0, 533u);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "nYDiff" })]
	public virtual unsafe __Usual SetDynYPos(params __Usual[] args)
	{
		__Usual nYDiff = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		// The same top-based y with nYDiff added: canvas 400, Origin.y 50, nYDiff 10 and height 30
		// give 330, so a positive nYDiff moves the control down.
		SetWindowPos(this.Handle(), null, (int)IVarGet(__Usual.ToObject(this.Origin), "x"), (int)(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(this.Owner), "canvasArea")), "height") - IVarGet(__Usual.ToObject(this.Origin), "y") + nYDiff - IVarGet(__Usual.ToObject(this.Size), "height")), 0, 0, 533u);
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cRegClass", "kStyle", "lDataAware" })]
	public Control_external_class(params __Usual[] args) : base(args)
	{
	}
}

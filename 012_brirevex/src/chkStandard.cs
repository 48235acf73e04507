/*
 * Gives a checkbox a read-only mode that disables it and lays a separate text control over it
 * showing the caption. It also keeps that text's caption in step with the checkbox.
 */
using XSharp;
using VO;
using RTFunctions = XSharp.RT.Functions;
using AppFunctions = brirevex.Functions;

public partial class chkStandard : CheckBox
{
	protected bool _lReadOnly;
	protected FixedText _oFixedText;

	public override __Usual Caption
	{
		set
		{
			base.Caption = value;
			// The overlay exists only once ReadOnly has first been set true, so it may still be
			// null here.
			if (_oFixedText != null)
			{
				_oFixedText.Caption = value;
			}
		}
	}

	public override __Usual ReadOnly
	{
		get
		{
			return _lReadOnly;
		}
		set
		{
			uint x;
			_lReadOnly = (bool)value;
			if ((bool)value)
			{
				Disable();
				// The overlay is built once and is then only shown or hidden on later toggles.
				if (_oFixedText == null)
				{
					// Style bit 32 picks an x offset of 2 instead of 18 past the checkbox origin.
					// The text is placed 2 pixels higher and made 15 pixels narrower than the
					// checkbox.
					x = (uint)(!AppFunctions.HasStyle(this, 32u)
						? RTFunctions.IVarGet(__Usual.ToObject(Origin), "x") + 18
						: RTFunctions.IVarGet(__Usual.ToObject(Origin), "x") + 2);
					_oFixedText = new txtStandard(Owner,
						-1,
						new Point(x, RTFunctions.IVarGet(__Usual.ToObject(Origin), "y") - 2),
						new Dimension(RTFunctions.IVarGet(__Usual.ToObject(Size), "width") - 15, RTFunctions.IVarGet(__Usual.ToObject(Size), "height")),
						((Control)this).Caption);
				}
				_oFixedText.Show();
			}
			else
			{
				Enable();
				if (_oFixedText != null)
				{
					_oFixedText.Hide();
				}
			}
		}
	}
}

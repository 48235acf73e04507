/*
 * Makes a radio button read-only by disabling it and showing a fixed-text label with the same
 * caption over it. The label is created once, on first use, from the button's origin and size, and
 * later Caption changes are copied to it. Clearing ReadOnly enables the button again and hides the
 * label.
 */
using XSharp;
using VO;
using static XSharp.RT.Functions;
using static VOWin32APILibrary.Functions;

public partial class rdbStandard : RadioButton {
	protected bool _lReadOnly;
	protected FixedText _oFixedText;

	public override __Usual Caption {
		set {
			base.Caption = value;
			if (_oFixedText != null) {
				((VO.Control)_oFixedText).Caption = value;
			}
		}
	}

	public override __Usual ReadOnly {
		get {
			return _lReadOnly;
		}
		set {
			_lReadOnly = (bool)value;
			if ((bool)value) {
				this.Disable();
				if (_oFixedText == null) {
					uint nX;
					if (!brirevex.Functions.HasStyle(this, BS_LEFTTEXT)) {
						// Without BS_LEFTTEXT the label starts 18 units right of the origin; with
						// it the label starts 2 units in.
						nX = (uint)(IVarGet(__Usual.ToObject(this.Origin), "x") + 18);
					} else {
						nX = (uint)(IVarGet(__Usual.ToObject(this.Origin), "x") + 2);
					}

					_oFixedText = new txtStandard(this.Owner, -1,
						new Point(nX, IVarGet(__Usual.ToObject(this.Origin), "y") - 2),
						new Dimension(IVarGet(__Usual.ToObject(this.Size), "width") - 15, IVarGet(__Usual.ToObject(this.Size), "height")),
						((VO.Control)this).Caption);
				}
				((VO.Control)_oFixedText).Show();
			} else {
				this.Enable();
				if (_oFixedText != null) {
					((VO.Control)_oFixedText).Hide();
				}
			}
		}
	}
}

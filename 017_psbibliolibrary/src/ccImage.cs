/*
 * Image control that loads a picture straight from the given path on a SlateBlue background, or
 * shows a blank 1x1 image for an empty name. Reading FileName returns the loaded image object, not
 * the path.
 */
using XSharp;
using Functions = c.Functions;

public partial class ccImage : FabPaintLib.Control.FabPaintLibCtrl
{
	protected bool lEnableBigView;

	public virtual __Usual EnableBigView
	{
		set
		{
			lEnableBigView = (bool)value;
		}
	}

	public virtual __Usual FileName
	{
		get
		{
			return new __Usual((object)Image);
		}
		set
		{
			FabPaintLib.FabPaintLib oFPL;
			if (value == "")
			{
				oFPL = new FabPaintLib.FabPaintLib();
				((FabPaintLib.FabPaintLibBase)oFPL).Create(1, 1, (ushort)8, true);
				Image = oFPL;
				return;
			}
			oFPL = new FabPaintLib.FabPaintLib((string)value, (object)this);
			((FabPaintLib.FabPaintLibBase)oFPL).SetBackgroundColor(System.Drawing.Color.FromName("SlateBlue"));
			Image = oFPL;
		}
	}

	public virtual __Usual EinfuegenAusZwischenablage(params __Usual[] args)
	{
		Functions.FehlerBox("Eingefügt");
		return __Usual._NIL;
	}

	public override __Usual MouseButtonDown(params __Usual[] args)
	{
		// Passes on only the first argument, or NIL when none is given.
		__Usual oEvent = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		return base.MouseButtonDown(oEvent);
	}
}

/*
 * Image control whose FileName setter loads a picture from the global DIR_MEDIA folder joined to
 * the given name, or shows a blank 1x1 image when the name is empty.
 */
using XSharp;
using System.Windows.Forms;

public class ccIconImage : FabPaintLib.Control.FabPaintLibCtrl
{
	public ccIconImage(params __Usual[] args) : base(args)
	{
	}

	public virtual __Usual FileName
	{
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
			//Laufwerke und Dateinamen
			value = brirevex.Functions.GetGlobal(new __Symbol("DIR_MEDIA")) + value;
			oFPL = new FabPaintLib.FabPaintLib((string)value, (object)this);
			Image = oFPL;
		}
	}
}

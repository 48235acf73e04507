/*
 * Window built on dtaLiefer_vo: pshNeu only runs the base handler, and pshSchliessen closes the
 * window through EndWindow instead.
 */
using System.Windows.Forms;
using XSharp;
using XSharp.RT;
using XSharp.Internal;
using VO;
using VOWin32APILibrary;
using FabTools;



public class dtaLiefer : dtaLiefer_vo
{
	[ClipperCallingConvention(new string[] { })]
public override __Usual pshNeu(params __Usual[] args)
	{
		base.pshNeu();
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public override __Usual pshSchliessen(params __Usual[] args)
	{
		this.EndWindow();
		return __Usual._NIL;
	}

}

// Stand-in for the VO GUI classes: WCError and Control:__SetColors, as 013 (PrilaLix) calls them.
using XSharp;
using VOWin32APILibrary;

namespace VO
{
	/// <summary>The error a GUI class throws for a wrong argument: WCError{symMethod, symClass, cDescription, uValue, nArgNum}.</summary>
	public class WCError : Error
	{
		public WCError(__Symbol symMethod, __Symbol symClass, string cDescription, __Usual uValue, int nArgNum) : base(cDescription)
		{
			FuncSym = symClass.ToString() + ":" + symMethod.ToString();
			SubSystem = "VOGUI";
			Gencode = 33; // EG_ARG
			Arg = uValue;
			ArgNum = (uint)nArgNum;
		}
	}

	public static unsafe class ControlFor013
	{
		/// <summary>Selects the control's text colour and a transparent background into the device context; returns the old text colour.</summary>
		public static uint __SetColors(this Control oControl, void* hDC)
		{
			Functions.SetBkMode(hDC, 1); // TRANSPARENT
			uint dwColor = __Usual.ToObject(oControl.TextColor) is Color c ? (uint)c.ColorRef : Functions.GetSysColor(18); // COLOR_BTNTEXT
			return Functions.SetTextColor(hDC, dwColor);
		}
	}
}

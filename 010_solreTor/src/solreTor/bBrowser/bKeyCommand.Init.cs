using XSharp;
using XSharp.Internal;

namespace solreTor.bBrowser
{
	// Init of a key command: the key with its modifiers, and the owner method (with arguments) that Eval calls.
	public partial class bKeyCommand
	{
		[ClipperCallingConvention(new string[] { "nKey", "lAlt", "lCtrl", "lShift", "lExtended", "oOwner", "symCommand", "uArgument" })]
		public bKeyCommand(params __Usual[] args) : base()
		{
			__Usual A(int i) => args != null && args.Length > i ? args[i] : __Usual._NIL;
			Key = A(0).IsNumeric ? A(0) : (__Usual)0;
			AltKey = A(1).IsLogic && (bool)A(1);
			CtrlKey = A(2).IsLogic && (bool)A(2);
			ShiftKey = A(3).IsLogic && (bool)A(3);
			oOwner = __Usual.ToObject(A(5));
			symCommand = A(6).IsSymbol ? (__Symbol)A(6) : A(6).IsString ? new __Symbol((string)A(6)) : default(__Symbol);
			auArgument = new __Array();
			for (int i = 7; args != null && i < args.Length; i++)
			{
				auArgument.Add(args[i]);
			}
		}
	}
}

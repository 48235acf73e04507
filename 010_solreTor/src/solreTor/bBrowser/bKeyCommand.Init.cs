/*
 * Builds a key command from positional arguments: the key code, the Alt, Ctrl and Shift flags, the
 * owner and the command symbol, plus any further values kept for the command.
 */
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
			// A non-numeric key becomes 0, and each modifier is set only by an explicit logical
			// true.
			Key = bArguments.Argument(args, 0).IsNumeric ? bArguments.Argument(args, 0) : (__Usual)0;
			AltKey = bArguments.Argument(args, 1).IsLogic && (bool)bArguments.Argument(args, 1);
			CtrlKey = bArguments.Argument(args, 2).IsLogic && (bool)bArguments.Argument(args, 2);
			ShiftKey = bArguments.Argument(args, 3).IsLogic && (bool)bArguments.Argument(args, 3);
			oOwner = __Usual.ToObject(bArguments.Argument(args, 5));
			// Accepts the command as a symbol or as a string converted to one; anything else
			// leaves the default symbol.
			symCommand = bArguments.Argument(args, 6).IsSymbol ? (__Symbol)bArguments.Argument(args, 6) : bArguments.Argument(args, 6).IsString ? new __Symbol((string)bArguments.Argument(args, 6)) : default(__Symbol);
			auArgument = new __Array();
			// Every argument from position 7 on is appended in order, so any number of command
			// arguments can follow.
			for (int i = 7; args != null && i < args.Length; i++)
			{
				auArgument.Add(args[i]);
			}
		}
	}
}

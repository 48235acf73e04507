// Stand-in for PrintQuick, the receipt printer on a port (LPT/COM): the lines go to a text file named after the port.
using System.IO;
using System.Text;
using XSharp;
using XSharp.Internal;

/// <summary>
/// Collects the receipt's lines (QOut) and "prints" them with PrintIt(cPort): appended to the file cPort (when it is a path)
/// or to &lt;temp folder&gt;\&lt;cPort&gt;.txt (e.g. LPT1.txt), each line indented by Margin blanks.
/// </summary>
public class PrintQuick
{
	protected readonly StringBuilder oZeilen = new StringBuilder();

	public virtual __Usual Margin { get; set; } = 0;

	public virtual string LastFile { get; protected set; } = "";

	[ClipperCallingConvention(new string[] { "uLine" })]
	public virtual __Usual QOut(params __Usual[] args)
	{
		string cZeile = args != null && args.Length > 0 && !args[0].IsNil ? XSharp.RT.Functions.AsString(args[0]) : "";
		int nRand = XSharp.RT.Functions.IsNumeric(Margin) ? (int)Margin : 0;
		oZeilen.Append(new string(' ', nRand)).Append(cZeile).Append("\r\n");
		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { "cPort" })]
	public virtual __Usual PrintIt(params __Usual[] args)
	{
		string cPort = args != null && args.Length > 0 && args[0].IsString ? ((string)args[0]).Trim() : "";
		if (cPort == "")
		{
			return false;
		}
		LastFile = Path.IsPathRooted(cPort) ? cPort : Path.Combine(Path.GetTempPath(), cPort.TrimEnd(':') + ".txt");
		File.AppendAllText(LastFile, oZeilen.ToString(), new UTF8Encoding(false));
		return true;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual ResetPrinter(params __Usual[] args)
	{
		oZeilen.Clear();
		Margin = 0;
		return __Usual._NIL;
	}
}

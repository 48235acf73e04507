using XSharp;
using static XSharp.RT.Functions;

namespace solreTor.bBrowser
{
	// The grid on the VO console: "pick GRID N" clicks row N of what "show" prints, "check GRID N" Ctrl+clicks it.
	public partial class bBrowser
	{
		/// <summary>A click on row N: the grid and its server move there (and, as moving does, select it).</summary>
		internal override bool __UserPick(string c)
		{
			__Usual uRecNo = ConsoleRecNo(c);
			return !IsNil(uRecNo) && (bool)GoTo(uRecNo);
		}

		/// <summary>A Ctrl+click on row N: the grid and its server move there and the row's selection toggles.</summary>
		internal override bool __UserCheck(string c, bool on)
		{
			__Usual uRecNo = ConsoleRecNo(c);
			if (IsNil(uRecNo))
			{
				return false;
			}
			Send(oServer, "SuspendNotification");
			try
			{
				Send(oServer, "Goto", uRecNo);
			}
			finally
			{
				Send(oServer, "ResetNotification");
			}
			return SelectionChange(0x10u, iCurrentColumn, GetRowNo(), uRecNo);
		}

		// the record number of row N (1 = first record) as ScreenRows prints them; NIL when there is no such row
		private __Usual ConsoleRecNo(string c)
		{
			if (!int.TryParse((c ?? "").Trim(), out int n) || n < 1 || oServer == null)
			{
				return __Usual._NIL;
			}
			__Usual uRecNo = IVarGet(oServer, "RecNo");
			__Usual uResult = __Usual._NIL;
			Send(oServer, "SuspendNotification");
			try
			{
				Send(oServer, "GoTop");
				if (n > 1)
				{
					Send(oServer, "Skip", n - 1);
				}
				if (!(bool)IVarGet(oServer, "EoF"))
				{
					uResult = IVarGet(oServer, "RecNo");
				}
				Send(oServer, "Goto", uRecNo);
			}
			finally
			{
				Send(oServer, "ResetNotification");
			}
			return uResult;
		}
	}
}

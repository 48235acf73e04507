/*
 * Holds progress details for a record-reading operation (record position, record count, display
 * timeout and a progress switch) and fills the %RecPos% and %RecCount% placeholders of a message
 * string from the current position and count.
 */
using static welveDor.Functions;

namespace solreTor.bBrowser
{
	public class bInfoInReadProcess : XSharp.VObject
	{
		protected uint iTimeoutInfoShow;
		protected bool lProgressEnabled;

		protected XSharp.__Usual uRecPos = XSharp.__Usual._NIL;
		protected XSharp.__Usual uRecCount = XSharp.__Usual._NIL;

		#region properties
		public virtual bool ProgressEnabled
		{
			set
			{
				lProgressEnabled = value;
			}

			get
			{
				return lProgressEnabled;
			}
		}

		public virtual XSharp.__Usual RecCount
		{
			set
			{
				uRecCount = value;
			}

			get
			{
				return uRecCount;
			}
		}

		public virtual XSharp.__Usual RecPos
		{
			set
			{
				uRecPos = value;
			}

			get
			{
				return uRecPos;
			}
		}

		public virtual uint TimeoutInfoShow
		{
			set
			{
				iTimeoutInfoShow = value;
			}

			get
			{
				return iTimeoutInfoShow;
			}
		}
		#endregion

		#region public methods
		[XSharp.Internal.ClipperCallingConvention(new string[] { "iTimeoutInfoShow", "lProgressEnabled" })]
		public bInfoInReadProcess(params XSharp.__Usual[] args)
		{
			int nArgCount;

			XSharp.__Usual uParam1, uParam2;

			nArgCount = args == null ? 0 : args.Length;

			uParam1 = nArgCount >= 1 ? args[0] : XSharp.__Usual._NIL;
			uParam2 = nArgCount >= 2 ? args[1] : XSharp.__Usual._NIL;

			// A non-numeric timeout becomes 0 and a non-logical second argument turns progress on,
			// so a parameterless instance has timeout 0 and progress enabled.
			if (XSharp.RT.Functions.IsNumeric(uParam1))
			{
				TimeoutInfoShow = (uint)uParam1;
			}
			else
			{
				TimeoutInfoShow = 0;
			}

			if (XSharp.RT.Functions.IsLogic(uParam2))
			{
				ProgressEnabled = (bool)uParam2;
			}
			else
			{
				ProgressEnabled = true;
			}
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "uValue" })]
		public virtual XSharp.__Usual Transform(params XSharp.__Usual[] args)
		{
			int nArgCount;

			XSharp.__Usual uValue;

			nArgCount = args == null ? 0 : args.Length;

			uValue = nArgCount < 1 ? XSharp.__Usual._NIL : args[0];

			try
			{
				// Non-string values are returned unchanged. For example, with RecPos 5 and
				// RecCount 120, "Record %RecPos% of %RecCount%" becomes "Record 5 of 120"; the
				// result is also written back into args for callers passing by reference.
				if (XSharp.RT.Functions.IsString(uValue))
				{
					uValue = bStrTran((string)uValue, "%RecPos%", XSharp.RT.Functions.NTrim(this.RecPos), false);
					uValue = bStrTran((string)uValue, "%RecCount%", XSharp.RT.Functions.NTrim(this.RecCount), false);
				}
			}
			finally
			{
				if (nArgCount >= 1)
				{
					args[0] = uValue;
				}
			}

			return uValue;
		}
		#endregion
	}
}

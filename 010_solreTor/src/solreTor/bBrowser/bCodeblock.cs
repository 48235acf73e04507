/*
 * Compiles an expression string into a runtime codeblock whose parameters come from a
 * comma-separated argument list, then evaluates it and records failures as negative error numbers
 * instead of throwing. The error numbers are -1 for an empty expression, -2 for a compile failure
 * and -3 for an evaluation failure. Changing the expression, argument list or argument values
 * clears the compiled flag and the error, so IsCompiled reports false until Compile runs again.
 * Evaluation passes either the attached server or the ArgumentValues array to the block. When the
 * server is an instance of the class named by Globals._dbserver, compiling and evaluating both
 * switch to the server's work area and then restore the previous one.
 */
using System;

namespace solreTor.bBrowser
{
	public class bCodeblock
	{
		protected string cExpression;
		protected XSharp._Codeblock ocbExpression;
		protected string cArgumentList;
		protected XSharp.__Array auArgumentValue;
		protected bool lCompiled;
		protected int iError;
		/// <summary>
		/// Passed as the block's only argument when no argument values are set; lDBServer records
		/// whether it is an instance of the class named by Globals._dbserver, which turns on
		/// work-area switching.
		/// </summary>
		protected object oServer;
		protected bool lDBServer;

		#region properties
		public virtual XSharp.__Usual ArgumentList
		{
			set
			{
				// A string is stored as is and a NIL array gives an empty list. An array has its
				// elements joined with commas, e.g. {"a","b","c"} gives "a,b,c", and a one-element
				// array skips the loop and gives just that element. An empty non-NIL value matches
				// no branch and leaves the old list in place.
				if (XSharp.RT.Functions.IsString(value))
				{
					cArgumentList = (string)value;
				}
				else if (value == (XSharp.__Usual)(XSharp.__Array)null)
				{
					cArgumentList = "";
				}
				else if (!XSharp.RT.Functions.Empty(value))
				{
					uint uiCount;
					uint i;

					cArgumentList = "";

					uiCount = XSharp.RT.Functions.ALen((XSharp.__Array)value);

					if (uiCount > 1)
					{
						i = 1;
						while (i <= uiCount - 1)
						{
							cArgumentList = (string)((XSharp.__Usual)cArgumentList + ((XSharp.__Array)value)[(int)i - 1] + (XSharp.__Usual)",");

							i = i + 1;
						}
					}

					cArgumentList = (string)((XSharp.__Usual)cArgumentList + ((XSharp.__Array)value)[(int)uiCount - 1]);
				}

				// Only the flags are reset; the old block in ocbExpression stays reachable through
				// Block until Compile replaces it.
				lCompiled = false;
				iError = 0;
			}

			get
			{
				return cArgumentList;
			}
		}

		public virtual XSharp.__Array ArgumentValues
		{
			set
			{
				auArgumentValue = value;
				lCompiled = false;
				iError = 0;
			}

			get
			{
				return auArgumentValue;
			}
		}

		public virtual XSharp._Codeblock Block
		{
			get
			{
				return ocbExpression;
			}
		}

		public virtual int ErrorNo
		{
			get
			{
				return iError;
			}
		}

		public virtual string Expression
		{
			set
			{
				cExpression = value;
				lCompiled = false;
				iError = 0;
			}

			get
			{
				return cExpression;
			}
		}

		public virtual object Server
		{
			get
			{
				return oServer;
			}
		}
		#endregion

		#region public methods
		[XSharp.Internal.ClipperCallingConvention(new string[] { "cExpression", "oServer" })]
		public bCodeblock(params XSharp.__Usual[] args)
		{
			int nArgCount;
			XSharp.__Usual uParam1, uParam2;

			cExpression = "";
			cArgumentList = "";

			nArgCount = args == null ? 0 : args.Length;

			uParam1 = nArgCount >= 1 ? args[0] : XSharp.__Usual._NIL;
			uParam2 = nArgCount >= 2 ? args[1] : XSharp.__Usual._NIL;

			// cArgumentList was just set empty, so every new instance starts with the single
			// parameter name "Server", matching __Eval's default of passing oServer as the only
			// argument.
			if (XSharp.RT.Functions.Empty(cArgumentList))
			{
				cArgumentList = "Server";
			}

			if (XSharp.RT.Functions.IsString(uParam1))
			{
				cExpression = (string)uParam1;
			}

			if (XSharp.RT.Functions.IsObject(uParam2))
			{
				oServer = XSharp.__Usual.ToObject(uParam2);
				lDBServer = XSharp.RT.Functions.IsInstanceOf(oServer, (string)Globals._dbserver);
			}
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual XSharp.__Usual __Eval(params XSharp.__Usual[] args)
		{
			XSharp.__Usual uReturn;

			// Without argument values, the block gets oServer as its sole argument; with them, the
			// array's elements become the block's arguments through a late-bound eval call.
			if (auArgumentValue == null)
			{
				uReturn = ((XSharp.Codeblock)ocbExpression).Eval(new XSharp.__Usual(oServer));
			}
			else
			{
				uReturn = XSharp.RT.Functions._SendClassParams(ocbExpression, (string)Globals._eval, auArgumentValue);
			}

			return uReturn;
		}

		public virtual bool Compile()
		{
			XSharp.__Usual hOldError;
			uint uOldArea = 0;

			iError = 0;

			// The temporary error block turns a runtime error raised while the codeblock is built
			// into a break, which reaches the catch below as an exception; the previous handler is
			// restored before returning.
			hOldError = XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)new BreakCodeblock(new ErrorHandler<XSharp.__Usual, XSharp.__Usual>(oError => XSharp.RT.Functions._Break(oError)), "{|oError| _Break(oError)}"));

			// Set even when compiling fails, so IsCompiled only says that Compile has run; ErrorNo
			// tells whether it succeeded.
			lCompiled = true;

			if (XSharp.RT.Functions.Empty(cExpression))
			{
				iError = -1;
			}
			else
			{
				if (lDBServer == true)
				{
					// uOldArea keeps the area to return to; it is reset to 0 when the server
					// already owns the current area, which tells the restore step below to skip.
					uOldArea = XSharp.RT.Functions.VoDbGetSelect();

					if (XSharp.RT.Functions.IVarGet(oServer, "WorkArea") != uOldArea)
					{
						XSharp.RT.Functions.VoDbSetSelect((int)XSharp.RT.Functions.IVarGet(oServer, "WorkArea"));
					}
					else
					{
						uOldArea = 0;
					}
				}

				try
				{
					if (iError == 0)
					{
						ocbExpression = CreateCodeblock(cExpression);
					}
				}
				catch (Exception)
				{
					// A failed compile leaves no block, so Block returns null afterwards.
					iError = -2;

					ocbExpression = null;
				}

				if (lDBServer == true && uOldArea != 0)
				{
					XSharp.RT.Functions.VoDbSetSelect((int)uOldArea);
				}
			}

			XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)XSharp.__Usual.ToObject(hOldError));
			return iError == 0;
		}

		public virtual XSharp._Codeblock CreateCodeblock(string cExpression)
		{
			// Builds codeblock source text and evaluates it at runtime, e.g. argument list
			// "Server" and expression "Server:Name" give "{|Server| Server:Name}". The parameter
			// hides the cExpression field.
			return (XSharp._Codeblock)XSharp.__Usual.ToObject(XSharp.RT.Functions.Evaluate("{|" + cArgumentList + "| " + cExpression + "}"));
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { })]
		public virtual XSharp.__Usual Eval(params XSharp.__Usual[] args)
		{
			XSharp.__Usual hOldError;

			XSharp.__Usual uReturn = XSharp.__Usual._NIL;

			uint uOldArea;

			// This uses the same break-raising error block as Compile, so a failing evaluation
			// lands in the catch, sets ErrorNo to -3 and returns NIL.
			hOldError = XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)new BreakCodeblock(new ErrorHandler<XSharp.__Usual, XSharp.__Usual>(oError => XSharp.RT.Functions._Break(oError)), "{|oError| _Break(oError)}"));

			try
			{
				if (lDBServer == true)
				{
					uOldArea = XSharp.RT.Functions.VoDbGetSelect();

					if (XSharp.RT.Functions.IVarGet(oServer, "WorkArea") == uOldArea)
					{
						uReturn = __Eval();
					}
					else
					{
						// The finally returns to the caller's work area even when the block fails,
						// before the outer catch records the error.
						XSharp.RT.Functions.VoDbSetSelect((int)XSharp.RT.Functions.IVarGet(oServer, "WorkArea"));
						try
						{
							uReturn = __Eval();
						}
						finally
						{
							XSharp.RT.Functions.VoDbSetSelect((int)uOldArea);
						}
					}
				}
				else
				{
					uReturn = __Eval();
				}
			}
			catch (Exception)
			{
				iError = -3;
			}

			XSharp.RT.Functions.ErrorBlock((XSharp.Codeblock)XSharp.__Usual.ToObject(hOldError));
			return uReturn;
		}

		public virtual uint GetArgumentPos(string cArgument)
		{
			uint uiPos = 0;
			uint uiArgument = 0;
			string cCurrent = "";
			uint dwLength;
			uint dwI = 1;
			uint dwJ = 1;

			// Compares case-insensitively by upper-casing both sides and walks the list segment by
			// segment between commas, counting from 1; it returns 0 when nothing matches or the
			// list is empty. Segments are not trimmed, so in "a, b" the second name is " B". For
			// example, list "a,B,c" and argument "b" fail on "A", match "B" and return 2.
			cArgument = XSharp.Core.Functions.Upper(cArgument);

			dwLength = (uint)(cArgumentList == null ? 0 : cArgumentList.Length);

			dwI = 1;
			dwJ = XSharp.Core.Functions.At2(",", cArgumentList);

			while (dwI > 0 && dwI <= dwLength)
			{
				uiArgument = uiArgument + 1;

				if (dwJ == 0)
				{
					cCurrent = XSharp.Core.Functions.Upper(XSharp.Core.Functions.SubStr2(cArgumentList, dwI));
				}
				else
				{
					cCurrent = XSharp.Core.Functions.Upper(XSharp.Core.Functions.SubStr3(cArgumentList, dwI, dwJ - dwI));
				}

				if (cCurrent == cArgument)
				{
					uiPos = uiArgument;

					break;
				}

				// No comma after the current segment means it was the last one.
				if (dwJ == 0)
				{
					break;
				}

				dwI = dwJ + 1;
				dwJ = XSharp.Core.Functions.At3(",", cArgumentList, dwI);
			}
			return uiPos;
		}

		public virtual bool IsCompiled()
		{
			return lCompiled;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "lNilCheck" })]
		public virtual XSharp.__Usual IsValid(params XSharp.__Usual[] args)
		{
			int nArgCount;

			XSharp.__Usual lNilCheck;
			XSharp.__Usual uReturn;

			nArgCount = args == null ? 0 : args.Length;

			lNilCheck = nArgCount < 1 ? XSharp.__Usual._NIL : args[0];

			try
			{
				// NIL defaults to false, so by default only the compiled state and error number
				// are checked.
				XSharp.RT.Functions.Default(ref lNilCheck, false);

				// With the NIL check on, the block is actually run; a failing evaluation yields
				// NIL, so it also gives false and leaves ErrorNo at -3.
				if (lCompiled == false || iError != 0)
				{
					uReturn = false;
				}
				else if ((bool)lNilCheck == true && XSharp.RT.Functions.IsNil(Eval()))
				{
					uReturn = false;
				}
				else
				{
					uReturn = true;
				}
			}
			finally
			{
				// Writes the defaulted value back into the argument array, so a caller passing the
				// argument by reference sees it.
				if (nArgCount >= 1)
				{
					args[0] = lNilCheck;
				}
			}

			return uReturn;
		}

		[XSharp.Internal.ClipperCallingConvention(new string[] { "oServer" })]
		public virtual XSharp.__Usual Use(params XSharp.__Usual[] args)
		{
			XSharp.__Usual uParam;

			uParam = args == null || args.Length < 1 ? XSharp.__Usual._NIL : args[0];

			// A non-object argument leaves the current server unchanged; the result is true in
			// every case and the compiled block is not rebuilt.
			if (XSharp.RT.Functions.IsObject(uParam))
			{
				oServer = XSharp.__Usual.ToObject(uParam);
				lDBServer = XSharp.RT.Functions.IsInstanceOf(oServer, (string)Globals._dbserver);
			}

			return true;
		}
		#endregion
	}
}

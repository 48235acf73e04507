using System;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using static c.Functions;
using static VOWin32APILibrary.Functions;

// Init of the project's grid, and its Use: the columns of a psAdoServer come in the order saved under
// BROWSER_ORDER_<server> (else the columns the server marks as shown), with the captions and widths of
// AssignBrowserColumnCaptions (BROWSER_WIDTH_<server>).
public unsafe partial class psBBrowser
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public psBBrowser(params __Usual[] args) : base(args)
	{
		cSeek = "";
		cIndex = "";
		lDescend = false;
	}

	[ClipperCallingConvention(new string[] { "oServer", "auField", "auOpen", "auFormat" })]
	public override __Usual Use(params __Usual[] args)
	{
		object oNeu = args != null && args.Length > 0 ? __Usual.ToObject(args[0]) : null;
		if (!(oNeu is psAdoServer) || args.Length > 1 || !IsArray(IVarGet(oNeu, "FieldArray")))
		{
			return base.Use(args);
		}
		oServerToUse = (psAdoServer)oNeu;
		__Array aFelder = SpaltenFolge(oServerToUse);
		__Usual lOk = ALen(aFelder) > 0 ? base.Use(new __Usual(oNeu), aFelder) : base.Use(new __Usual(oNeu));
		if ((bool)lOk)
		{
			this.AssignBrowserColumnCaptions();
		}
		return lOk;
	}

	// gespeicherte Spaltenfolge (nur Felder, die es im Server gibt), sonst die als sichtbar markierten Felder
	private static __Array SpaltenFolge(psAdoServer oServer)
	{
		__Array aFieldArray = (__Array)oServer.fieldArray;
		string cName = XSharp.Core.Functions.AllTrim((string)oServer.Name);
		if (IsAccess(oServer, "cAlternateServerName") && !Empty(IVarGet(oServer, "cAlternateServerName")))
		{
			cName = (string)IVarGet(oServer, "cAlternateServerName");
		}
		__Array aFelder = new __Array();
		string cOrder = (string)psQueryRTRegString("BROWSER_ORDER_" + cName, (__Usual)HKEY_LOCAL_MACHINE);
		if (!Empty(cOrder))
		{
			__Array aOrder = TrennString2Array(cOrder);
			for (int i = 1; i <= ALen(aOrder); i++)
			{
				for (int n = 1; n <= ALen(aFieldArray); n++)
				{
					if (string.Equals(((string)((__Array)aFieldArray[n - 1])[0]).Trim(), ((string)aOrder[i - 1]).Trim(), StringComparison.OrdinalIgnoreCase))
					{
						AAdd(aFelder, String2Symbol((string)((__Array)aFieldArray[n - 1])[0]));
						break;
					}
				}
			}
		}
		if (ALen(aFelder) == 0)
		{
			for (int n = 1; n <= ALen(aFieldArray); n++)
			{
				__Array aFeld = (__Array)aFieldArray[n - 1];
				if (ALen(aFeld) > 5 && aFeld[5] == true)
				{
					AAdd(aFelder, String2Symbol((string)aFeld[0]));
				}
			}
		}
		return aFelder;
	}
}

public partial class bDataBrowser_Recherche
{
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public bDataBrowser_Recherche(params __Usual[] args) : base(args)
	{
	}
}

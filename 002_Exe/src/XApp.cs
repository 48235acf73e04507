/*
 * Starts the application. XApp.Start sets the runtime defaults and stores startup globals. It then
 * loops until a database connection and a database name exist, exiting if the connection dialog
 * does not return zero. Next it picks the caption text from the licence check, builds the
 * screen-sized shell window and a search dialog, and runs the event loop. winShell.Timer shows a
 * licence notice box on each call, and dlgMenu.pshRecherche opens a further search dialog with its
 * toolbar hidden.
 */
using brirevex;
using ReferencedPrgs = c;

/// <summary>
/// Die Anwendung.
/// </summary>
public unsafe class XApp : VO.App
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner" })]
	public XApp(params XSharp.__Usual[] args) : base(args)
	{
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual XSharp.__Usual Start(params XSharp.__Usual[] args)
	{
		// Either branch of the licence check below overwrites this value, so the empty start value
		// never reaches the caption.
		string lizenznehmer = "";

		XSharp.Core.Functions.SetAnsi(true);
		XSharp.Core.Functions.SetInternational((string)GlobalSymbols._windows);
		XSharp.Core.Functions.SetCollation((string)GlobalSymbols._windows);

		XSharp.Core.Functions.SetDateCountry(5);    // DIN
		// Together with SetCentury(true), dates use two-digit day and month and a four-digit year,
		// separated by dots.
		XSharp.Core.Functions.SetDateFormat("DD.MM.YYYY");
		XSharp.Core.Functions.SetCentury(true);
		XSharp.Core.Functions.SetExclusive(false);
		XSharp.Core.Functions.SetDeleted(true);
		// Asc(",") yields the comma's character code, 44, which becomes the decimal separator.
		XSharp.Core.Functions.SetDecimalSep(XSharp.Core.Functions.Asc(","));
		brirevex.Functions.AddGlobal(GlobalSymbols._errorblock, XSharp.RT.Functions.ErrorBlock());
		brirevex.Functions.AddGlobal(GlobalSymbols._istopac, true);

		ReferencedPrgs.Functions.GetIniGlobals();

		// Storing this text in LASTERROR means the first error box in the loop below states why
		// the connection failed.
		if (XSharp.RT.Functions.Empty(ReferencedPrgs.Functions.psQueryRTRegString("SQL_DATENBANKNAME", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE)))
		{
			brirevex.Functions.AddGlobal(GlobalSymbols._lasterror, "Datenbankname ist nicht angegeben. Bitte eingeben.");
		}

		// The condition is checked again after each dialog, so the loop ends only once
		// getAdoConnection returns something other than NIL and the registry database name is
		// non-empty.
		while (ReferencedPrgs.Functions.getAdoConnection() == XSharp.__Usual._NIL
			|| XSharp.RT.Functions.Empty(ReferencedPrgs.Functions.psQueryRTRegString("SQL_DATENBANKNAME", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE)))
		{
			brirevex.Functions.FehlerBox((string)("Die Verbindung zur Datenbank konnte nicht hergestellt werden: \r\n\r\n" + brirevex.Functions.GetGlobal(GlobalSymbols._lasterror) + "\r\n\r\nBitte geben Sie im nachfolgenden Dialog die Verbindungsdaten ein."));
			dlgEnterConnectionString_vo oDlg = new dlgEnterConnectionString_vo(this);
			// A result other than zero aborts startup: it shows a message, calls AxitGlobal and
			// returns before any window is created.
			if (!(oDlg.Show(3) == 0))
			{
				brirevex.Functions.FehlerBox("Die Datenbankverbindung kann nicht hergestellt werden.");
				brirevex.Functions.AxitGlobal();
				return XSharp.__Usual._NIL;
			}
		}

		ReferencedPrgs.Functions.getLizDat(true);
		bool liziert = ReferencedPrgs.Functions.istOpacLizensiert();
		// Unlicensed, the caption becomes "netOPAC 1.0h - ps-biblio 5.0 lite"; licensed, the text
		// after the dash comes from the LIZENZNEHMER global.
		if (liziert)
		{
			lizenznehmer = (string)brirevex.Functions.GetGlobal(GlobalSymbols._lizenznehmer);
		}
		else
		{
			lizenznehmer = "ps-biblio 5.0 lite";
		}

		ReferencedPrgs.Functions.ladeMCODEs();
		winShell winShel = new winShell(this, liziert);

		winShel.Icon = new AO_APPICON();
		winShel.Caption = "netOPAC 1.0h - " + lizenznehmer;
		// Width and height of the primary screen, from SM_CXSCREEN and SM_CYSCREEN.
		winShel.Size = new VO.Dimension(VOWin32APILibrary.Functions.GetSystemMetrics(VOWin32APILibrary.Functions.SM_CXSCREEN), VOWin32APILibrary.Functions.GetSystemMetrics(VOWin32APILibrary.Functions.SM_CYSCREEN));
		dlgRecherche oRecherche = new dlgRecherche(winShel, 1);

		// Any registry value other than 1 switches off column resizing in the search dialog's
		// browser; the call is late-bound through IVarGet and Send.
		if (XSharp.__Usual.__InexactNotEquals(ReferencedPrgs.Functions.psQueryRTRegInt("OPAC_DATENSPALTEN_GROESSE", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE), 1))
		{
			XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oRecherche.oDisplayPane), "Browser"), "EnableColumnResize", false);
		}
		if (XSharp.__Usual.__InexactNotEquals(ReferencedPrgs.Functions.psQueryRTRegInt("OPAC_DATENSPALTEN_POS", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE), 1))
		{
			XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oRecherche.oDisplayPane), "Browser"), "EnableColumnMove", false);
		}
		// Anwendungsfenster soll vor Dialog erscheinen
		winShel.Show(1);

		oRecherche.Show(1);
		// Exec blocks until the event loop ends; only afterwards does AxitGlobal run.
		Exec();
		brirevex.Functions.AxitGlobal();
		return XSharp.__Usual._NIL;
	}
}


public partial class winShell : winShellAbstract
{
	protected int nTimer;

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override XSharp.__Usual Timer(params XSharp.__Usual[] args)
	{
		brirevex.Functions.FehlerBox("Sie arbeiten mit einer unlizenzierten Version des netOPAC.\r\n\r\nWenn Sie netOPAC nützlich finden und gerne in Ihrer Bibliothek einsetzen würden, \r\nlassen Sie sich bitte registrieren.\r\n\r\nDanke für Ihre Fairness.\r\n\r\nWeitere Informationen finden Sie unter www.bibliothekssoftware.example");
		return XSharp.__Usual._NIL;
	}
}

public class dlgMenu : VO.DialogWindow
{
	protected VO.PushButton oCCpshRecherche;

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual XSharp.__Usual pshRecherche(params XSharp.__Usual[] args)
	{
		// The new dialog is owned by this dialog's Owner, not by the menu dialog itself, and its
		// toolbar is hidden before it is shown.
		dlgRecherche oRecherche = new dlgRecherche(Owner, 1);
		XSharp.RT.Functions.Send(oRecherche.ToolBar, "Hide");
		oRecherche.Show(1);
		return XSharp.__Usual._NIL;
	}
}

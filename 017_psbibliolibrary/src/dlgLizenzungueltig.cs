/*
 * Shows a dialog with fixed notice text and a bitmap, and tracks whether it is open in the global
 * _lizenzdialog_sichtbar. PostInit fills the text and image and sets the flag true; pshOK sets it
 * false and then ends the dialog. Dispatch drops WM_COMMAND events whose wParam is IDCANCEL, so a
 * cancel command never reaches the base handler.
 */
using XSharp;
using XSharp.Internal;
using VO;
using Functions = c.Functions;

public class dlgLizenzungueltig : dlgWindow
{
	/// <summary>
	/// Win32 message id, matched against the event's message field in Dispatch.
	/// </summary>
	private const int WM_COMMAND = 273;
	private const int IDCANCEL = 2;

	protected PushButton oCCpshOK;
	protected FixedText oDCfixText;
	protected ccImageDeluxe oDCccImage;

	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Dispatch(params __Usual[] args)
	//********************************************************************
	{
		// Takes the first argument as the event, or NIL when none is passed.
		__Usual oEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;
		if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "message") == (__Usual)WM_COMMAND)
		{
			if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oEvent), "wParam") == (__Usual)IDCANCEL)
			{
				// Returning false keeps the cancel command from base.Dispatch, so the dialog stays
				// open.
				return (__Usual)false;
			}
		}
		return base.Dispatch(new __Usual[] { oEvent });
	}

	[ClipperCallingConvention(new string[] { "oParent", "uExtra" })]
	public override __Usual PostInit(params __Usual[] args)
	//********************************************************************
	{
		string szDir, szPfad;

		oDCfixText.CurrentText = "Lieber Nutzer," + "\r" + "\r" +
			"Sie haben mit Ihrer Lite-Version nun die maximale Anzahl an Medien und/oder Benutzer überschritten. " + "\r" +
			"Diese beträgt 1.000 Medien und 100 Benutzer." + "\r" +
			"Öffnen Sie bitte die Medien-/Benutzerkartei und löschen Sie entsprechend Einträge, um wieder unter die Grenze zu kommen." + "\r" + "\r" +
			"Wenn Sie mehr Medien oder Benutzer verwalten möchten, erwerben Sie bitte die Vollversion. Vielen Dank. " + "\r" + "\r" +
			"Ihr Jonas und Lukas Berger.";

		// The image path is the PathCorrect-normalised global media program directory plus a
		// relative pics file name.
		szDir = Functions.PathCorrect(new __Usual[] { brirevex.Functions.GetGlobal(new __Symbol("_dir_media_prg")) });
		szPfad = szDir + "\\pics\\ps-biblio.bmp";
		oDCccImage.FileName = szPfad;

		// Stays true until pshOK resets it.
		brirevex.Functions.AddGlobal(new __Symbol("_lizenzdialog_sichtbar"), (__Usual)true);

		return __Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshOK(params __Usual[] args)
	//****************************************************
	{
		// Cleared before EndDialog so the flag is false once the dialog closes.
		brirevex.Functions.AddGlobal(new __Symbol("_lizenzdialog_sichtbar"), (__Usual)false);

		this.EndDialog();
		return default(__Usual);
	}
}

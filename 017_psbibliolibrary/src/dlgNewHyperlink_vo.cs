/*
 * A dialog that adds a hyperlink to the current media record, or edits one. PostInit reads the
 * second argument as an edit-mode flag and sets the matching instruction text. pshOK depends on
 * that flag. In edit mode it closes with result 1 and writes nothing. Otherwise it reads MNUMMER
 * from the server of the owner's owner, inserts a row into HYPERLINKS and then closes.
 * pshSelectFile fills the hyperlink field from a file-open dialog.
 */
using System;
using XSharp;
using static XSharp.RT.Functions;
using Functions = c.Functions;

public unsafe partial class dlgNewHyperlink_vo : dlgWindow
{
	public sleSelnovio oDCsleHyperlink;
	public VO.PushButton oCCpshSelectFile;
	public sleSelnovio oDCsleBeschreibung;
	public VO.PushButton oCCpshOK;
	public VO.PushButton oCCpshAbbrechen;
	public VO.FixedText oDCfixCaption;
	public VO.FixedText oDCfixBeschreibung;
	public VO.FixedText oDCFixedText3;
	public VO.FixedText oDCFixedText4;
	public VO.FixedText oDCFixedText5;

	protected bool lBearbeitenModus;

	/// <exclude />
	public override __Usual PostInit(params __Usual[] args)
	{
		// Only args[1] is used. A missing argument becomes NIL, and Default then turns NIL into
		// false.
		__Usual uExtra = (args != null && args.Length >= 2) ? args[1] : __Usual._NIL;
		try
		{
			Default(ref uExtra, false);
			// Only a logical true selects edit mode, so false, NIL or any other value gives
			// new-link mode.
			if (uExtra == (__Usual)true)
			{
				lBearbeitenModus = true;
				oDCfixBeschreibung.CurrentText = "Bearbeiten Sie hier Ihren Hyperlink und betätigen Sie anschließend 'OK'.";
			}
			else
			{
				lBearbeitenModus = false;
				oDCfixBeschreibung.CurrentText = "Geben Sie hier den Pfad zu einem Dokument oder einer Web-Adresse an, für das Sie einen Hyperlink erstellen möchten. Der Button '...' öffnet den Dateiauswahldialog. Im Beschreibungsfeld können Sie weitere Angaben zum Hyperlink machen.";
			}
			return __Usual._NIL;
		}
		finally
		{
			// Writing uExtra back into the array lets the caller see the value Default filled in.
			if (args != null && args.Length >= 2)
			{
				args[1] = uExtra;
			}
		}
	}

	public virtual __Usual pshAbbrechen(params __Usual[] args)
	{
		this.EndDialog();
		return __Usual._NIL;
	}

	public virtual __Usual pshOK(params __Usual[] args)
	{
		string cMNummer = "";
		dbHyperlinks oHLServer = (dbHyperlinks)__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(this.Owner), "Owner")), "oHyperLinkServer"));

		if (lBearbeitenModus)
		{
			// Edit mode stores nothing here, and the caller has to act on result 1.
			this.EndDialog(1);
		}
		else
		{
			cMNummer = XSharp.Core.Functions.AllTrim((string)__InternalSend(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(this.Owner), "Owner")), "server"), "FIELDGET", new __Usual[] { new __Symbol("MNUMMER") }));
			// Doubling single quotes keeps each value inside its SQL literal, so O'Neil is sent as
			// 'O''Neil'.
			Functions.adoExec("INSERT INTO HYPERLINKS (MNUMMER, HYPERLINK, BESCHREIB) " +
					"VALUES ('" + cMNummer.Replace("'", "''") + "', '" +
							XSharp.Core.Functions.AllTrim((string)oDCsleHyperlink.CurrentText).Replace("'", "''") + "', '" +
							XSharp.Core.Functions.AllTrim((string)oDCsleBeschreibung.CurrentText).Replace("'", "''") + "')");
			this.EndDialog();
		}
		return __Usual._NIL;
	}

	public virtual __Usual pshSelectFile(params __Usual[] args)
	{
		VO.StandardFileDialog oFileDialog;

		oFileDialog = new VO.OpenDialog(this, "*.*");
		oFileDialog.SetStyle(4, true);
		oFileDialog.SetStyle(512, false);
		// The dialog starts in the folder stored in the HYPERLINKS_PATH registry value under
		// HKEY_LOCAL_MACHINE.
		oFileDialog.InitialDirectory = Functions.psQueryRTRegString("HYPERLINKS_PATH", (__Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);

		oFileDialog.Caption = "Wählen Sie eine Datei aus oder schließen Sie diesen Dialog und geben Sie manuell eine Web-Adresse ein.";
		oFileDialog.Show();

		// An empty FileName after Show leaves any address typed by hand unchanged.
		if (!Empty(oFileDialog.FileName))
		{
			oDCsleHyperlink.CurrentText = oFileDialog.FileName;
		}
		return __Usual._NIL;
	}
}

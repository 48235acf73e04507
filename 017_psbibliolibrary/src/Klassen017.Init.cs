/*
 * Gives constructors, and some complete classes, to list and lookup dialogs, record dialogs, a
 * download progress dialog, a tool-bar search field, a keyword dialog and the tab pages of the
 * media and subscription windows. Most constructors read Clipper-style positional args through
 * Dialoghilfe.Argument, so absent ones become NIL. They build controls with Dialoghilfe.Benannt
 * and Knopf, bind a psBBrowser or the window to a server when an object is passed, and call
 * PostInit last where they call it at all. Other classes only forward args to their base. Data
 * comes from servers handed in by the caller or from SQL with ? parameters run through dbAusleih
 * and Dialoghilfe.Zeilen. Buttons reach their window's methods by HyperLabel name, so names such
 * as pshOK and pshLoeschen must match methods of the window.
 */
using System;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using Usual = XSharp.__Usual;

// Missing classes and constructors of 017 that its callers need (list dialogs, the reader window's designer class, tab pages,
// progress and download dialogs, small controls and pictures), written from what the callers use.

// ---------------------------------------------------------------------------------------------------------------------
// List dialogs: (oOwner, cCaption, oServer, aColumns {{cCaption, nWidth}, ...}); the grid shows the server, OK takes field 1.
public partial class dlgListView_vo
{
	/// <summary>
	/// The base gets the owner, the resource name dlgListView and true. The caption, server and
	/// column list are read further down.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner", "cCaption", "oServer", "aColumns" })]
	public dlgListView_vo(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgListView", true)
	{
		oDCfixCaption = Dialoghilfe.Benannt(new VO.FixedText(this, 100, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(480, 20), ""), "fixCaption");
		oDCfixBeschreibung = Dialoghilfe.Benannt(new VO.FixedText(this, 101, Dialoghilfe.Punkt(8, 30), Dialoghilfe.Groesse(480, 20), ""), "fixBeschreibung");
		// FixedText1 is only 2 pixels high and spans the full 480 width, between the description
		// at y 30 and the grid at y 60.
		oDCFixedText1 = Dialoghilfe.Benannt(new VO.FixedText(this, 102, Dialoghilfe.Punkt(8, 52), Dialoghilfe.Groesse(480, 2), ""), "FixedText1");
		// The grid runs from y 60 to 360 and from x 8 to 488. The buttons sit 10 pixels below it
		// at y 370.
		oDCbBrowser = Dialoghilfe.Benannt(new psBBrowser(this, 103, Dialoghilfe.Punkt(8, 60), Dialoghilfe.Groesse(480, 300)), "bBrowser");
		// With Knopf's default width of 90, OK covers x 300 to 390 and Abbrechen covers x 398 to
		// 488. Abbrechen's right edge lines up with the grid's right edge at 488.
		oCCpshOK = Dialoghilfe.Knopf(this, 104, 300, 370, "pshOK", "OK");
		oCCpshAbbrechen = Dialoghilfe.Knopf(this, 105, 398, 370, "pshAbbrechen", "Abbrechen");
		// A string caption goes to both the heading text and the window title. Any other value
		// leaves the heading empty and the title as the base set it.
		Usual cCaption = Dialoghilfe.Argument(args, 1);
		if (IsString(cCaption))
		{
			oDCfixCaption.CurrentText = (string)cCaption;
			this.Caption = (string)cCaption;
		}
		Usual oServer = Dialoghilfe.Argument(args, 2);
		// Without an object server the grid stays unbound and the column list is not read at all.
		if (IsObject(oServer))
		{
			oDCbBrowser.Use(oServer);
			Usual aColumns = Dialoghilfe.Argument(args, 3);
			if (IsArray(aColumns))
			{
				__Array aCol = (__Array)aColumns;
				// Browser columns are numbered from 1 and the __Array from 0, hence GetColumn(i)
				// against aCol[i - 1]. For example, {{"Verlag", 40}} gives column 1 the caption
				// Verlag. An entry is skipped when it is not an array or when GetColumn(i) answers
				// no object.
				for (int i = 1; i <= aCol.Length; i++)
				{
					Usual oColumn = oDCbBrowser.GetColumn(i);
					if (IsObject(oColumn) && IsArray(aCol[i - 1]))
					{
						// The caption is set late-bound through IVarPut on the column object,
						// using element 0 of the pair.
						IVarPut(Usual.ToObject(oColumn), "Caption", ((__Array)aCol[i - 1])[0]);
					}
				}
			}
		}
		// PostInit gets the owner and the caption argument, whatever type it has.
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
	}
}

public partial class dlgListView
{
	[ClipperCallingConvention(new string[] { "oOwner", "cCaption", "oServer", "aColumns" })]
	public dlgListView(params Usual[] args) : base(args) { }
}

// List dialog with a filter line above the grid: (oOwner, oServer); OK takes field 1 (dlgSwortRechercheAuswahl: WORT).
public partial class dlgListView_Filterbar_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "oServer" })]
	public dlgListView_Filterbar_vo(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgListView_Filterbar", true)
	{
		this.Caption = "Bitte auswählen";
		// The heading and the window title both start as "Bitte auswählen", because this dialog
		// takes no caption argument.
		oDCfixCaption = Dialoghilfe.Benannt(new VO.FixedText(this, 100, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(480, 20), "Bitte auswählen"), "fixCaption");
		oDCfixBeschreibung = Dialoghilfe.Benannt(new VO.FixedText(this, 101, Dialoghilfe.Punkt(8, 30), Dialoghilfe.Groesse(480, 20), ""), "fixBeschreibung");
		oDCsleFilterausdruck = Dialoghilfe.Benannt(new sleLookup(this, 102, Dialoghilfe.Punkt(8, 52), Dialoghilfe.Groesse(480, 22)), "sleFilterausdruck");
		oDCFixedText1 = Dialoghilfe.Benannt(new VO.FixedText(this, 103, Dialoghilfe.Punkt(8, 78), Dialoghilfe.Groesse(480, 2), ""), "FixedText1");
		// The grid runs from y 84 to 364 and the buttons sit 8 below it at y 372. They use the
		// same right-aligned x positions, 300 and 398, as dlgListView_vo.
		oDCbBrowser = Dialoghilfe.Benannt(new psBBrowser(this, 104, Dialoghilfe.Punkt(8, 84), Dialoghilfe.Groesse(480, 280)), "bBrowser");
		oCCpshOK = Dialoghilfe.Knopf(this, 105, 300, 372, "pshOK", "OK");
		oCCpshAbbrechen = Dialoghilfe.Knopf(this, 106, 398, 372, "pshAbbrechen", "Abbrechen");
		// Only an object is bound to the grid. PostInit still receives argument 1 as its second
		// value.
		if (IsObject(Dialoghilfe.Argument(args, 1)))
		{
			oDCbBrowser.Use(Dialoghilfe.Argument(args, 1));
		}
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
	}

	// called by the filter line (sleLookup) on each key: goes to the first row whose first column starts with the text
	[ClipperCallingConvention(new string[] { "oSle" })]
	public virtual Usual Lookup(params Usual[] args)
	{
		// The text is trimmed first, so blanks at either end never reach Seek. An empty line does
		// nothing and leaves the current row where it was.
		string cText = AllTrim((string)oDCsleFilterausdruck.CurrentText);
		Usual oServer = oDCbBrowser.Server;
		if (cText != "" && IsObject(oServer))
		{
			// On every call the order is switched to the name of the server's field 1 before
			// seeking, so the seek always runs on that field. For example, typing Gar where field
			// 1 is WORT sets order WORT and seeks Gar.
			Send(oServer, "SetOrder", AllTrim(AsString(Send(oServer, "FieldName", 1))));
			Send(oServer, "Seek", cText);
		}
		// The method always answers NIL. The result of Seek is not passed back.
		return Usual._NIL;
	}
}

// the filter line: a sleSelnovio that calls its owner's Lookup on each key
public partial class sleLookup
{
	/// <summary>
	/// The five positional args go unchanged to the base.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
	public sleLookup(params Usual[] args) : base(args) { }
}

public partial class dlgListView_Filterbar
{
	/// <summary>
	/// The owner and server go on unchanged.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner", "oServer" })]
	public dlgListView_Filterbar(params Usual[] args) : base(args) { }
}

public partial class dlgSachgruppe
{
	/// <summary>
	/// The four list-dialog arguments go on unchanged, in the same positions.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner", "cCaption", "oServer", "aColumns" })]
	public dlgSachgruppe(params Usual[] args) : base(args) { }
}

public partial class dlgStatistikGruppe
{
	[ClipperCallingConvention(new string[] { "oOwner", "cCaption", "oServer", "aColumns" })]
	public dlgStatistikGruppe(params Usual[] args) : base(args) { }
}

namespace ps_biblio_library
{
	public partial class dlgVerlag
	{
		// die Verlage des Medienbestands
		[ClipperCallingConvention(new string[] { "oOwner" })]
		public dlgVerlag(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), "Bitte Verlag auswählen",
			new Usual((object)new psAdoServer("SELECT DISTINCT VERLAG FROM medien WHERE VERLAG <> '' ORDER BY VERLAG", c.Functions.getAdoConnection())),
			new __Array(new Usual[] { new __Array(new Usual[] { "Verlag", 40 }) }))
		{
		}
	}

	public partial class dlgSwortRechercheAuswahl
	{
		/// <summary>
		/// The owner and the server go to the base unchanged.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oOwner", "oServer" })]
		public dlgSwortRechercheAuswahl(params Usual[] args) : base(args) { }
	}

	public partial class dlgRechnung
	{
		// (oWindow, iCtlID, oServer, lNeu): eine Rechnung des Servers bearbeiten
		[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
		public dlgRechnung(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), Usual._NIL, "dlgRechnung")
		{
			// Each field advances y with y += 28 inside its own call. That gives caption 8, RENR
			// 36, REDATUM 64, REEINGANG 92, ETATNR 120, REBETRAG 148, RETEILBETRAG 176 and
			// BEMERKUNG 204. Inserting or moving a line shifts every control below it.
			int y = 8;
			oDCfixCaption = Dialoghilfe.Benannt(new VO.FixedText(this, 100, Dialoghilfe.Punkt(8, y), Dialoghilfe.Groesse(400, 20), "Rechnung"), "fixCaption");
			// Every field starts at x 160 and is 22 high. The HyperLabel names are upper-case and
			// can differ from the field names, for example oDCRedatum carries REDATUM.
			oDCRENR = Dialoghilfe.Benannt(new sleSelnovio(this, 101, Dialoghilfe.Punkt(160, y += 28), Dialoghilfe.Groesse(200, 22)), "RENR", "Rechnungsnummer");
			oDCRedatum = Dialoghilfe.Benannt(new sleSelnovio(this, 102, Dialoghilfe.Punkt(160, y += 28), Dialoghilfe.Groesse(200, 22)), "REDATUM", "Rechnungsdatum");
			oDCREEINGANG = Dialoghilfe.Benannt(new sleSelnovio(this, 103, Dialoghilfe.Punkt(160, y += 28), Dialoghilfe.Groesse(200, 22)), "REEINGANG", "Eingang");
			// ETATNR is a cmbSelnovio combo box. It is the only field here that is not an
			// sleSelnovio edit.
			oDCETATNR = Dialoghilfe.Benannt(new cmbSelnovio(this, 104, Dialoghilfe.Punkt(160, y += 28), Dialoghilfe.Groesse(200, 22)), "ETATNR", "Etat");
			oDCReBetrag = Dialoghilfe.Benannt(new sleSelnovio(this, 105, Dialoghilfe.Punkt(160, y += 28), Dialoghilfe.Groesse(200, 22)), "REBETRAG", "Betrag");
			oDCReTeilbetrag = Dialoghilfe.Benannt(new sleSelnovio(this, 106, Dialoghilfe.Punkt(160, y += 28), Dialoghilfe.Groesse(200, 22)), "RETEILBETRAG", "Teilbetrag");
			oDCBemerkung = Dialoghilfe.Benannt(new sleSelnovio(this, 107, Dialoghilfe.Punkt(160, y += 28), Dialoghilfe.Groesse(300, 22)), "BEMERKUNG", "Bemerkung");
			// The buttons step 36 instead of 28, so y becomes 240. Abbrechen reuses that y without
			// advancing it and sits 100 pixels right of OK.
			oCCpshOK = Dialoghilfe.Knopf(this, 108, 270, y += 36, "pshOK", "OK");
			oCCpshAbbrechen = Dialoghilfe.Knopf(this, 109, 370, y, "pshAbbrechen", "Abbrechen");
			// The server is argument 2. Use runs before PostInit, so the window is already bound
			// when PostInit runs.
			if (IsObject(Dialoghilfe.Argument(args, 2)))
			{
				this.Use(Dialoghilfe.Argument(args, 2));
			}
			// PostInit gets all four arguments, with NIL for any the caller left out.
			this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1), Dialoghilfe.Argument(args, 2), Dialoghilfe.Argument(args, 3));
		}
	}
}

public partial class dlgMedienErgaenzung
{
	// (oWindow, iCtlID, oServer, lNeu): eine Ergänzung (Datum, Umfang, Bemerkung) des Servers bearbeiten
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public dlgMedienErgaenzung(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), Usual._NIL, "dlgMedienErgaenzung")
	{
		// The positions here are fixed rather than stepped: fields at y 36, 64 and 92, 28 apart,
		// and buttons at y 128, 36 below the last field.
		oDCfixCaption = Dialoghilfe.Benannt(new VO.FixedText(this, 100, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(400, 20), "Ergänzung"), "fixCaption");
		oDCDatum = Dialoghilfe.Benannt(new sleSelnovio(this, 101, Dialoghilfe.Punkt(160, 36), Dialoghilfe.Groesse(200, 22)), "DATUM", "Datum");
		oDCUmfang = Dialoghilfe.Benannt(new sleSelnovio(this, 102, Dialoghilfe.Punkt(160, 64), Dialoghilfe.Groesse(200, 22)), "UMFANG", "Umfang");
		oDCBemerkung = Dialoghilfe.Benannt(new sleSelnovio(this, 103, Dialoghilfe.Punkt(160, 92), Dialoghilfe.Groesse(300, 22)), "BEMERKUNG", "Bemerkung");
		oCCpshOK = Dialoghilfe.Knopf(this, 104, 270, 128, "pshOK", "OK");
		oCCpshAbbrechen = Dialoghilfe.Knopf(this, 105, 370, 128, "pshAbbrechen", "Abbrechen");
		// As in dlgRechnung, only an object in argument 2 is bound, and binding happens before
		// PostInit.
		if (IsObject(Dialoghilfe.Argument(args, 2)))
		{
			this.Use(Dialoghilfe.Argument(args, 2));
		}
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1), Dialoghilfe.Argument(args, 2), Dialoghilfe.Argument(args, 3));
	}
}

// ---------------------------------------------------------------------------------------------------------------------
// Progress dialog of 017: 012's dlgProgress (Caption, Cancel, Count, Show, Update(n, cText) -> logic, EndDialog).
public class dlgPSProgress : dlgProgress
{
	/// <summary>
	/// Only the owner is named, and all args go unchanged to dlgProgress.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public dlgPSProgress(params Usual[] args) : base(args) { }
}

// Download progress (myCHttp): DownloadSize in bytes, advance() moves on one block and answers FALSE after Abbrechen.
public class dlgUpDownload : dlgWindow
{
	public VO.ProgressBar oDCprgDownload;
	public VO.FixedText oDCfixStatus;
	public VO.PushButton oCCpshAbbrechen;
	/// <summary>
	/// This holds the byte total announced by the caller. It is 0 when the value set was not
	/// numeric.
	/// </summary>
	protected uint nDownloadSize;
	/// <summary>
	/// This counts the blocks reported through advance. It is not reset when DownloadSize is set
	/// again.
	/// </summary>
	protected uint nBlocks;
	/// <summary>
	/// pshAbbrechen sets this and advance reads it. Nothing in this class clears it again.
	/// </summary>
	protected bool lAbbruch;

	[ClipperCallingConvention(new string[] { "oOwner" })]
	public dlgUpDownload(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgUpDownload", false)
	{
		// Unlike the dialogs above, this constructor calls no PostInit. It creates its three
		// controls and sets the caption.
		oDCfixStatus = Dialoghilfe.Benannt(new VO.FixedText(this, 100, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(300, 20), "Download..."), "fixStatus");
		oDCprgDownload = Dialoghilfe.Benannt(new VO.ProgressBar(this, 101, Dialoghilfe.Punkt(8, 32), Dialoghilfe.Groesse(300, 18)), "prgDownload");
		// With the default width of 90, the button covers x 218 to 308, flush with the right end
		// of the 300-wide bar that starts at x 8.
		oCCpshAbbrechen = Dialoghilfe.Knopf(this, 102, 218, 58, "pshAbbrechen", "Abbrechen");
		this.Caption = "Download";
	}

	public virtual Usual DownloadSize
	{
		get => nDownloadSize;
		set
		{
			// A non-numeric value, NIL included, counts as 0 bytes.
			nDownloadSize = IsNumeric(value) ? (uint)value : 0;
			// The bar gets one step per 2500-byte block plus one. For example, 10000 bytes gives
			// 10000 / 2500 + 1 = 5, so the range is 0 to 5, and 0 bytes gives 0 to 1. The division
			// is on uint, so a partial block is dropped before the +1 is added.
			oDCprgDownload.Range = new VO.Range(0, (int)Math.Max(1, nDownloadSize / 2500 + 1));
		}
	}

	// ein Block (2500 Bytes) weiter; FALSE, wenn der Benutzer abgebrochen hat
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual advance(params Usual[] args)
	{
		// Each call counts exactly one block, however many bytes arrived. Calls beyond the range
		// still increase nBlocks and the position.
		nBlocks++;
		oDCprgDownload.Position = (int)nBlocks;
		// The kilobytes are worked out from blocks in integer arithmetic. For example, 3 blocks
		// give 7500 / 1024 = 7, shown as "7 KB".
		oDCfixStatus.CurrentText = NTrim(nBlocks * 2500 / 1024) + " KB";
		// Once Abbrechen has been pressed, every later call answers FALSE. Nothing here closes the
		// dialog or stops the transfer; that is left to the code calling advance.
		return !lAbbruch;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual Usual pshAbbrechen(params Usual[] args)
	{
		// Pressing the button only sets the flag. The next advance call reports it.
		lAbbruch = true;
		return Usual._NIL;
	}
}

// ---------------------------------------------------------------------------------------------------------------------
// Small controls and pictures
/// <summary>Picture control with a tool tip (reader photo, licence dialog).</summary>
public class ccImageDeluxe : ccImage
{
	/// <summary>
	/// The six positional args go unchanged to ccImage.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
	public ccImageDeluxe(params Usual[] args) : base(args) { }
}

/// <summary>The Antolin button of the media form (reading promotion); shown only for media with an Antolin entry.</summary>
public class pushAntolin : VO.PushButton
{
	/// <summary>
	/// The six positional args go unchanged to VO.PushButton.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "cText", "kStyle" })]
	public pushAntolin(params Usual[] args) : base(args) { }
}

/// <summary>The tool bar's pictures of the data windows (RIBTOOLBAR2 resource) and the background of its bands.</summary>
public class RIBTOOLBAR2 : VO.Bitmap
{
	/// <summary>
	/// Any arguments are ignored, and the bitmap always loads the resource RIBTOOLBAR2.
	/// </summary>
	public RIBTOOLBAR2(params Usual[] args) : base("RIBTOOLBAR2") { }
}

public class TBBackground : VO.Bitmap
{
	/// <summary>
	/// Any arguments are ignored, and the bitmap always loads the resource TBBACKGROUND.
	/// </summary>
	public TBBackground(params Usual[] args) : base("TBBACKGROUND") { }
}

namespace ps_biblio_library
{
	/// <summary>The search field in a data window's tool bar: RETURN looks the text up in the window's server under its current order.</summary>
	public class sleSuche : VO.SingleLineEdit
	{
		/// <summary>
		/// The five positional args go unchanged to VO.SingleLineEdit.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle" })]
		public sleSuche(params Usual[] args) : base(args) { }

		[ClipperCallingConvention(new string[] { "oEvent" })]
		public override Usual Dispatch(params Usual[] args)
		{
			// The event is argument 0. It is unwrapped from the usual so its type can be tested.
			object oEvent = Usual.ToObject(Dialoghilfe.Argument(args, 0));
			// Searching on key release means that holding RETURN down triggers one search, not one
			// per auto-repeat.
			if (oEvent is VO.KeyEvent oKey && (uint)oKey.uMsg == 0x0101 && (int)oKey.KeyCode == 13) // WM_KEYUP, RETURN
			{
				this.Suchen();
			}
			// Every event, RETURN included, still goes to the base Dispatch, so the edit keeps its
			// normal key handling.
			return base.Dispatch(args);
		}

		// Seek des Textes im Server des Datenfensters (der Besitzer der Werkzeugleiste)
		public virtual Usual Suchen()
		{
			// When the field sits on a ToolBar, the bar's owner is used as the data window. Any
			// other owner is used directly.
			object oWindow = Usual.ToObject(this.Owner);
			if (oWindow is VO.ToolBar)
			{
				oWindow = Usual.ToObject(((VO.ToolBar)oWindow).Owner);
			}
			string cText = AllTrim((string)this.CurrentText);
			// It answers false without seeking when there is no window, when the trimmed text is
			// empty, or when the window offers no Server access.
			if (oWindow == null || cText == "" || !IsAccess(oWindow, "Server"))
			{
				return false;
			}
			Usual oServer = IVarGet(oWindow, "Server");
			// The second Seek argument is true. Suchen returns whatever Seek returns.
			Usual lGefunden = Send(oServer, "Seek", cText, true);
			// Notify with 3 is sent to the server after every seek, found or not.
			Send(oServer, "Notify", 3);
			return lGefunden;
		}
	}
}

/// <summary>Context menu of the calendar: a plain popup menu of the owner's commands.</summary>
public class menKalenderPopUp_vo : VO.Menu
{
	public menKalenderPopUp_vo(params Usual[] args) : base(args)
	{
		// Both item ids come from constants in c.Functions. The & in each text marks the item's
		// mnemonic letter.
		this.AppendItem(c.Functions.IDM_menKalenderPopUp_vo_PopUp_Uebernehmen_ID, "&Übernehmen");
		this.AppendItem(c.Functions.IDM_menKalenderPopUp_vo_PopUp_Als_Schliesstag_uebernehmen_ID, "Als &Schließtag übernehmen");
	}
}

// ---------------------------------------------------------------------------------------------------------------------
// Keyword dialogs
/// <summary>The keywords of a medium (table SWORT): list, add the word in sleSWort, delete the marked one.</summary>
public class dlgSWort : ps_biblio_library.dlgSWort_vo
{
	/// <summary>
	/// This holds the medium number from the owner's server, trimmed. It stays empty when the owner
	/// has no server, and pshHinzufuegen then adds nothing.
	/// </summary>
	protected string cMNummer = "";
	protected psAdoServer oSWortServer;

	/// <summary>
	/// The base gets the owner, the resource dlgSWort and true, in the positions its attribute
	/// names oOwner, xResourceID and lModal.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public dlgSWort(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgSWort", true)
	{
		oDCfixCaption = Dialoghilfe.Benannt(new VO.FixedText(this, 100, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(400, 20), "Schlagwörter"), "fixCaption");
		oDCfixBeschreibung = Dialoghilfe.Benannt(new VO.FixedText(this, 101, Dialoghilfe.Punkt(8, 30), Dialoghilfe.Groesse(400, 20), "Schlagwörter des Mediums"), "fixBeschreibung");
		oDC_sleSWort = Dialoghilfe.Benannt(new ps_biblio_library.sleSWort(this, 102, Dialoghilfe.Punkt(8, 58), Dialoghilfe.Groesse(300, 22)), "sleSWort", "Schlagwort");
		oCCpshHinzufuegen = Dialoghilfe.Knopf(this, 103, 316, 58, "pshHinzufuegen", "Hinzufügen");
		oDCbrwSWort = Dialoghilfe.Benannt(new ps_biblio_library.psBBrowser_SWORT(this, 104, Dialoghilfe.Punkt(8, 90), Dialoghilfe.Groesse(300, 200)), "brwSWort");
		oCCpshLoeschen = Dialoghilfe.Knopf(this, 105, 316, 90, "pshLoeschen", "Löschen");
		oCCpshSchliessen = Dialoghilfe.Knopf(this, 106, 316, 266, "pshSchliessen", "Schließen");
		object oOwner = Usual.ToObject(Dialoghilfe.Argument(args, 0));
		// Server is read late-bound only when the owner exposes a Server access. An owner without
		// one gives NIL instead of an error.
		Usual oServer = oOwner != null && IsAccess(oOwner, "Server") ? IVarGet(oOwner, "Server") : Usual._NIL;
		if (IsObject(oServer))
		{
			// The medium's MNUMMER field is the value matched against INVNUM in the keyword table.
			cMNummer = AllTrim(AsString(Send(oServer, "FIELDGET", new __Symbol("MNUMMER"))));
		}
		// The number goes in as a ? parameter through dbAusleih.Befehl, not pasted into the SQL
		// text. Rows come back sorted by WORT.
		oSWortServer = new psAdoServer(c.Functions.getRecordset(new Usual((object)dbAusleih.Befehl("SELECT * FROM swort WHERE INVNUM=? ORDER BY WORT", new object[] { cMNummer }))));
		oDCbrwSWort.Use(new Usual((object)oSWortServer));
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual Usual pshHinzufuegen(params Usual[] args)
	{
		string cWort = AllTrim((string)oDC_sleSWort.CurrentText);
		// Both the word and the medium number must be non-empty. Otherwise the click does nothing
		// and shows no message.
		if (cWort != "" && cMNummer != "")
		{
			dbAusleih.Ausfuehren("INSERT INTO swort (INVNUM, WORT) VALUES (?, ?)", cMNummer, cWort);
			oDC_sleSWort.CurrentText = "";
			// Requery runs before Refresh so the server has reloaded the rows, including the new
			// word, before the grid redraws.
			oSWortServer.Requery();
			oDCbrwSWort.Refresh();
		}
		return Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual Usual pshLoeschen(params Usual[] args)
	{
		// EoF means there is no current row, for example when the list is empty. In that case
		// nothing is deleted.
		if (!(bool)oSWortServer.EoF)
		{
			// The delete matches this medium's number and the trimmed word of the current row.
			// Every row with that word for the medium is removed, duplicates included.
			dbAusleih.Ausfuehren("DELETE FROM swort WHERE INVNUM=? AND WORT=?", cMNummer, AllTrim(AsString(oSWortServer.FIELDGET(new __Symbol("WORT")))));
			oSWortServer.Requery();
			oDCbrwSWort.Refresh();
		}
		return Usual._NIL;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual Usual pshSchliessen(params Usual[] args)
	{
		// Only the dialog is ended. The server and the grid are left as they are.
		this.EndDialog();
		return Usual._NIL;
	}
}

namespace ps_biblio_library
{
	public partial class dlgSWort_vo
	{
		[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
		public dlgSWort_vo(params Usual[] args) : base(args) { }
	}

	/// <summary>The drop-down list of the keyword field (sleSWort): the keywords that begin with the typed text.</summary>
	public class dlgSWort_Choice : dlgWindow
	{
		/// <summary>
		/// This is the only control: a grid that fills the window from its origin, 300x160.
		/// </summary>
		public psBBrowser oDCdbbCity;

		[ClipperCallingConvention(new string[] { "oOwner" })]
		public dlgSWort_Choice(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgSWort_Choice", false)
		{
			oDCdbbCity = Dialoghilfe.Benannt(new psBBrowser(this, 100, Dialoghilfe.Punkt(0, 0), Dialoghilfe.Groesse(300, 160)), "dbbCity");
		}
	}
}

/// <summary>The series of the media (table SERIE): a list to look them up.</summary>
public class dlgSerie : dlgListView
{
	/// <summary>
	/// The list dialog is opened with a new dbSerie server and a single column captioned Serie.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public dlgSerie(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), "Serien", new Usual((object)new dbSerie()),
		new __Array(new Usual[] { new __Array(new Usual[] { "Serie", 40 }) }))
	{
	}
}

// ---------------------------------------------------------------------------------------------------------------------
// Tab pages of the media and subscription windows
public partial class tabRechnungen
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabRechnungen(params Usual[] args) : base(args)
	{
		// The grid covers x 8 to 608 and y 8 to 268. The buttons sit 8 pixels below it at y 276.
		oDCbrwRechnungen = Dialoghilfe.Benannt(new ps_biblio_library.psBBrowser_Rechnungen(this, 100, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(600, 260)), "brwRechnungen");
		// The buttons stand at x 8, 106 and 204, which are 98 apart. With the default width of 90
		// that leaves an 8-pixel gap between them. Clicking a button calls the window method named
		// pshNeu, pshBearbeiten or pshLoeschen.
		oCCpshNeu = Dialoghilfe.Knopf(this, 101, 8, 276, "pshNeu", "Neu");
		oCCpshBearbeiten = Dialoghilfe.Knopf(this, 102, 106, 276, "pshBearbeiten", "Bearbeiten");
		oCCpshLoeschen = Dialoghilfe.Knopf(this, 103, 204, 276, "pshLoeschen", "Löschen");
	}
}

/// <summary>
/// This class adds nothing and gets the same invoice grid and three buttons as tabRechnungen.
/// </summary>
public class TABMEDIENRECHNUNGEN : tabRechnungen
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public TABMEDIENRECHNUNGEN(params Usual[] args) : base(args) { }
}

/// <summary>
/// This page also gets the psBBrowser_Rechnungen grid and the Neu, Bearbeiten and Löschen buttons
/// of tabRechnungen.
/// </summary>
public class TABMEDIENERGAENZUNGEN : tabRechnungen
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public TABMEDIENERGAENZUNGEN(params Usual[] args) : base(args) { }
}

/// <summary>
/// This class adds nothing to tabRechnungen.
/// </summary>
public class tabAboRechnungen : tabRechnungen
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public tabAboRechnungen(params Usual[] args) : base(args) { }
}

/// <summary>Basic data of a subscription: valid from/to and the supplier.</summary>
public class TABABOBASISDATEN : tabWindow
{
	public sleSelnovio oDCGUELTIGVON;
	public sleSelnovio oDCGUELTIGBIS;
	public cmbSelnovio oDCLIEFERANT;

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public TABABOBASISDATEN(params Usual[] args) : base(args)
	{
		// Both dates are entered in plain edits. GUELTIGVON and GUELTIGBIS below turn the edits'
		// values into dates.
		oDCGUELTIGVON = Dialoghilfe.Benannt(new sleSelnovio(this, 100, Dialoghilfe.Punkt(160, 8), Dialoghilfe.Groesse(120, 22)), "GUELTIGVON", "Gültig von");
		oDCGUELTIGBIS = Dialoghilfe.Benannt(new sleSelnovio(this, 101, Dialoghilfe.Punkt(160, 36), Dialoghilfe.Groesse(120, 22)), "GUELTIGBIS", "Gültig bis");
		oDCLIEFERANT = Dialoghilfe.Benannt(new cmbSelnovio(this, 102, Dialoghilfe.Punkt(160, 64), Dialoghilfe.Groesse(240, 22)), "LIEFERANT", "Lieferant");
	}

	/// <summary>
	/// These are read-only, and each read converts the control's current value again.
	/// </summary>
	public virtual __Date GUELTIGVON => Datum(oDCGUELTIGVON);
	public virtual __Date GUELTIGBIS => Datum(oDCGUELTIGBIS);

	private static __Date Datum(VO.Control o)
	{
		Usual u = o.Value;
		// A date value is taken as it is, and a string goes through CToD using the current date
		// format. Anything else, NIL included, gives the null date.
		return IsDate(u) ? (__Date)u : IsString(u) ? CToD((string)u) : __Date.NullDate();
	}

	// die Lieferantenliste neu aus Tabelle LIEFER
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual refreshLieferant(params Usual[] args)
	{
		// Each row holds two fields, LIEFNAME then LIEFNUM. The suppliers come sorted by name.
		oDCLIEFERANT.FillUsing(Dialoghilfe.Zeilen("SELECT LIEFNAME, LIEFNUM FROM liefer ORDER BY LIEFNAME", 2));
		return Usual._NIL;
	}
}

/// <summary>The circulation list of a subscription (readers it goes to).</summary>
public class TABABOUMLAUF : tabWindow
{
	public VO.ListBox oDClbUmlauf;

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public TABABOUMLAUF(params Usual[] args) : base(args)
	{
		oDClbUmlauf = Dialoghilfe.Benannt(new VO.ListBox(this, 100, Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(400, 200)), "lbUmlauf");
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual Usual listBoxRefresh(params Usual[] args)
	{
		// The list is cleared first, so calling again never doubles entries. It also stays empty
		// when no numeric subscription id is found.
		oDClbUmlauf.Clear();
		// ABOID is read only when a server object is bound. Otherwise uAboID is NIL.
		Usual uAboID = IsObject(this.Server) ? Send(this.Server, "FIELDGET", new __Symbol("ABOID")) : Usual._NIL;
		// Only a numeric id runs the query. It is passed as an int through the ? parameter.
		if (IsNumeric(uAboID))
		{
			// Each row holds one field, BNUMMER, and the rows come ordered by ORDERID, so the list
			// keeps the circulation order.
			__Array aZeilen = Dialoghilfe.Zeilen("SELECT BNUMMER FROM zeitschriftenumlauf WHERE ABOID=? ORDER BY ORDERID", 1, (int)uAboID);
			for (int i = 1; i <= aZeilen.Length; i++)
			{
				// Each BNUMMER is turned into text with AsString before it is added to the list
				// box.
				oDClbUmlauf.AddItem(AsString(((__Array)aZeilen[i - 1])[0]));
			}
		}
		return Usual._NIL;
	}
}

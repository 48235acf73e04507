/*
 * Shows a red status message with an optional sound and animation, links the window to its owner
 * when activated, and adds one list-view row built from the current record of the loan record set.
 * zeigeRoteMessage swaps the error block for one that calls MyErrorHandler while it starts the
 * animation and a timer, then puts the old block back. AddMediumToListView reads the current
 * record's fields, picks a state icon from the flags and dates, updates the detail-pane counters
 * and appends the item. Controls and methods on the detail pane and owner are looked up by name at
 * runtime.
 */
using System;
using XSharp;
using VO;
using static XSharp.RT.Functions;
using static c.Functions;

public partial class dlgNLeihverkehr : VO.SplitWindow
{
	/// <summary>
	/// A one-parameter codeblock that passes its first argument, or NIL, to MyErrorHandler;
	/// ToString gives the matching codeblock source text.
	/// </summary>
	private sealed class MyErrorHandlerBlock : Codeblock
	{
		public MyErrorHandlerBlock() : base(1)
		{
		}

		public override __Usual Eval(params __Usual[] args)
		{
			return MyErrorHandler(args != null && args.Length > 0 ? args[0] : __Usual._NIL);
		}

		public override string ToString()
		{
			return "{|oError|MyErrorHandler(oError)}";
		}
	}

	public virtual __Usual zeigeRoteMessage(params __Usual[] args)
	{
		__Usual cText = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
		__Usual nSound = args != null && args.Length > 1 ? args[1] : __Usual._NIL;
		__Usual oOldErrorBlock;

		// If the owner is not a winshell, the text only goes to an error box, and no colour,
		// animation or timer is touched.
		if (!IsInstanceOf(__Usual.ToObject(Owner), "winshell"))
		{
			FehlerBox((string)cText);
			return __Usual._NIL;
		}

		// The label gets its colour before its text, and the green animation is hidden before the
		// label is shown.
		IVarPut(__Usual.ToObject(IVarGet(__Usual.ToObject(oDetailPane), "odcFixMessage")), "Textcolor", new __Usual(new Color(4)));
		IVarPut(__Usual.ToObject(IVarGet(__Usual.ToObject(oDetailPane), "oDCfixMessage")), "CurrentText", cText);
		Send(IVarGet(__Usual.ToObject(oDetailPane), "oAviControlGruen"), "hide");
		Send(IVarGet(__Usual.ToObject(oDetailPane), "oDCfixMessage"), "Show");
		// A sound plays only when a second argument was passed; that argument is cast to int.
		if (!IsNil(nSound))
		{
			PlayEreignisSound((int)nSound);
		}

		// The previous block is kept so it can be restored after the try, whether or not showing,
		// playing or registering the timer throws; any exception there is swallowed.
		oOldErrorBlock = ErrorBlock(new MyErrorHandlerBlock());
		try
		{
			Send(IVarGet(__Usual.ToObject(oDetailPane), "oAVIControl"), "show");
			Send(IVarGet(__Usual.ToObject(oDetailPane), "oAviControl"), "Play");

			RegisterTimer(5);
		}
		catch (Exception)
		{
		}
		ErrorBlock((Codeblock)oOldErrorBlock);

		return __Usual._NIL;
	}

	public override __Usual Activate(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
		__Usual oRetEvent;

		// The base result is not returned; callers always get NIL.
		oRetEvent = base.Activate(oEvent);

		// Only owners that have a SetChild method are handed this window.
		if (IsMethod(__Usual.ToObject(Owner), "SetChild"))
		{
			Send(Owner, "SetChild", new __Usual(this));
		}

		return __Usual._NIL;
	}

	public virtual __Usual AddMediumToListView(params __Usual[] args)
	{
		__Usual lNeueAusleihe = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
		__Usual lVormerkung = args != null && args.Length > 1 ? args[1] : __Usual._NIL;
		__Usual lAbholung = args != null && args.Length > 2 ? args[2] : __Usual._NIL;

		ListViewItem oLVI;

		string cLVCAusLeihdatum;
		string cLVCTitel;
		string cLVCBand;
		string cLVCUTitel;
		string cLVCAutor;
		string cLVCMNummer;
		string cLVCFrist;
		string cLVCSignatur;
		string cLVCStandort;
		__Usual cLVCMedienTyp;

		oLVI = (ListViewItem)__Usual.ToObject(_oListPane.GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, true));

		// With an empty record set, an error box is shown and no row is added.
		if (oAusleihRecordSet.RecordCount == 0)
		{
			FehlerBox("Keine Ausleihdatensätze gefunden! Bitte lassen Sie Ihre Datebanken überprüfen.");
			return __Usual._NIL;
		}

		oLVI = new ListViewItem();
		// Icon precedence: a reservation gets 5, then a pickup gets 6. Any other row counts as a
		// loan, and among loans a permanent loan gets 7, an overdue one gets 3 and is counted as
		// expired, a new loan or one lent today gets 1, and all others get 2. For example, a
		// non-permanent loan due yesterday gets 3 even when lNeueAusleihe is true.
		if ((bool)lVormerkung)
		{
			oLVI.StateImageIndex = 5;
		}
		else if ((bool)lAbholung)
		{
			oLVI.StateImageIndex = 6;
		}
		else
		{
			_oDetailPane.setAusgelieheneMedien(1);
			if ((bool)oAusleihRecordSet.FieldGet(new __Symbol("iStDauer")))
			{
				oLVI.StateImageIndex = 7;
			}
			else if ((__Date)oAusleihRecordSet.FieldGet(new __Symbol("RDatum")) < Today())
			{
				oLVI.StateImageIndex = 3;
				_oDetailPane.setAbgelaufeneMedien(1);
			}
			else if ((bool)lNeueAusleihe || (__Date)oAusleihRecordSet.FieldGet(new __Symbol("ADatum")) == Today())
			{
				oLVI.StateImageIndex = 1;
			}
			else if (!(bool)lNeueAusleihe)
			{
				oLVI.StateImageIndex = 2;
			}
		}

		cLVCMNummer      = XSharp.Core.Functions.AllTrim((string)oAusleihRecordSet.FieldGet(new __Symbol("mNummer")));
		cLVCTitel        = XSharp.Core.Functions.AllTrim((string)oAusleihRecordSet.FieldGet(new __Symbol("Titel")));
		cLVCUTitel       = XSharp.Core.Functions.AllTrim((string)oAusleihRecordSet.FieldGet(new __Symbol("UTitel")));
		cLVCAutor        = XSharp.Core.Functions.AllTrim((string)oAusleihRecordSet.FieldGet(new __Symbol("Autor")));
		cLVCSignatur     = XSharp.Core.Functions.AllTrim((string)oAusleihRecordSet.FieldGet(new __Symbol("Sig")));
		cLVCStandort     = XSharp.Core.Functions.AllTrim((string)oAusleihRecordSet.FieldGet(new __Symbol("Standort")));
		// The media type text is the cMText of the object that getMCode returns for the record's
		// mCode.
		cLVCMedienTyp    = IVarGet(__Usual.ToObject(getMCode((int)oAusleihRecordSet.FieldGet(new __Symbol("mCode")))), "cMText");
		cLVCBand         = XSharp.Core.Functions.AllTrim((string)oAusleihRecordSet.FieldGet(new __Symbol("band")));
		// Permanent loans show the word Dauerausleihe instead of a due date.
		if ((bool)oAusleihRecordSet.FieldGet(new __Symbol("iStDauer")))
		{
			cLVCFrist        = "Dauerausleihe";
		}
		else
		{
			cLVCFrist        = DToC((__Date)oAusleihRecordSet.FieldGet(new __Symbol("RDatum")));
		}

		cLVCAusLeihdatum = DToC((__Date)oAusleihRecordSet.FieldGet(new __Symbol("ADatum")));

		// Each text is set under a column symbol, so these symbols must match the list pane's
		// column names.
		oLVI.SetText(cLVCMNummer, new __Symbol("LVCMNummer"));
		oLVI.SetText(cLVCTitel, new __Symbol("LVCTitel"));
		oLVI.SetText(cLVCUTitel, new __Symbol("LVCUTitel"));
		oLVI.SetText(cLVCAutor, new __Symbol("LVCAutor"));
		oLVI.SetText(cLVCSignatur, new __Symbol("LVCSignatur"));
		oLVI.SetText(cLVCStandort, new __Symbol("LVCStandort"));
		oLVI.SetText(cLVCMedienTyp, new __Symbol("LVCMedientyp"));
		oLVI.SetText(cLVCBand, new __Symbol("LVCBand"));
		oLVI.SetText(cLVCFrist, new __Symbol("LVCFrist"));
		oLVI.SetText(cLVCAusLeihdatum, new __Symbol("LVCAusleihDatum"));
		_oListPane.AddItem(new __Usual(oLVI));

		return __Usual._NIL;
	}
}

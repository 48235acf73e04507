/*
 * Keeps an RFID list view in step with the tagged items a reader reports, and books the listed
 * items. DisplayStack compares each new stack with aPreviousStack, looks up only the new item
 * numbers in the media or patron tables, and adds a row for each one. It removes rows whose items
 * have gone, then works out from the rows' state images whether the stack can be booked.
 * verbucheRFIDStack books the eligible rows one by one through the control pane's number field and
 * its pshBok handler, then calls leereStack. The fields lVerbuchbar, lAusweisLiegt,
 * cLiegenderAusweis and lEbenVerbucht carry state between these calls.
 */
#pragma warning disable 1591
using System;
using XSharp;
using Functions = c.Functions;

public partial class dlgNLeihverkehr : VO.SplitWindow
{
	[XSharp.Internal.ClipperCallingConvention(new string[] { "aNeuerStack", "lForce" })]
	public virtual __Usual DisplayStack(params __Usual[] args)
	{
		// Clipper calling convention: arguments arrive by position, and any argument not passed is
		// taken as NIL.
		__Array aNeuerStack = (__Array)((args != null && args.Length >= 1) ? args[0] : __Usual._NIL);
		__Usual lForce = (args != null && args.Length >= 2) ? args[1] : __Usual._NIL;

		int nCounter;
		string cCurrentNummer;
		__Usual nStateImage;

		cCurrentNummer = "";

		// A NIL lForce counts as false.
		XSharp.RT.Functions.Default(ref lForce, false);

		// A forced redisplay clears the rows and aPreviousStack, so every item in the new stack
		// counts as new and is looked up again.
		if ((bool)lForce)
		{
			leereStack();
		}
		// lAusweisZuBeginn marks that something changed (a forced call or at least one new item);
		// it later gates the patron reset and every prompt.
		bool lAusweisZuBeginn;
		lAusweisZuBeginn = false;
		if ((bool)lForce)
		{
			lAusweisZuBeginn = true;
		}

		// The loop counter is 1-based, so the zero-based __Array indexer is read at nCounter - 1.
		for (nCounter = 1; nCounter <= XSharp.RT.Functions.ALen(aNeuerStack); nCounter++)
		{
			object oStackItem = __Usual.ToObject(aNeuerStack[nCounter - 1]);
			cCurrentNummer = XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.IVarGet(oStackItem, "cItemID"));
			// Items already in the previous stack keep their existing row and are not queried
			// again.
			if (!StackContains(aPreviousStack, XSharp.Core.Functions.AllTrim(cCurrentNummer)))
			{
				lAusweisZuBeginn = true;
				nStateImage = XSharp.RT.Functions.IVarGet(oStackItem, "nAfi");
				if ((bool)!XSharp.RT.Functions.IVarGet(oStackItem, "lIsUserCard"))
				{
					// Media are joined to their loans and sorted by ASTATUS ascending; single
					// quotes are doubled to keep the literal intact.
					oMedienStackRecordSet = (psAdoRecordSet)__Usual.ToObject(Functions.getRecordset("SELECT * FROM MEDIEN m left outer join ausleih a on m.mnummer=a.mnum WHERE MNUMMER='" + cCurrentNummer.Replace("'", "''") + "' ORDER BY ASTATUS ASC"));
					if (oMedienStackRecordSet.RecordCount >= 1)
					{
						// AddItemToRFIDListView runs before the && so the row is always added; the
						// flag built up here is recomputed from all rows after the loop anyway.
						lVerbuchbar = ((bool)AddItemToRFIDListView(1, cCurrentNummer, new __Usual((object)oMedienStackRecordSet)) && lVerbuchbar);
					}
					else
					{
						lVerbuchbar = ((bool)AddItemToRFIDListView(3, cCurrentNummer) && lVerbuchbar);
					}
				}
				else if ((bool)XSharp.RT.Functions.IVarGet(oStackItem, "lIsUserCard"))
				{
					// A patron card is accepted only if exactly one BENUTZER row matches.
					oBenutzerStackRecordSet = (psAdoRecordSet)__Usual.ToObject(Functions.getRecordset("SELECT * FROM BENUTZER WHERE BNUMMER='" + cCurrentNummer.Replace("'", "''") + "'"));
					if (oBenutzerStackRecordSet.RecordCount == 1)
					{
						lVerbuchbar = ((bool)AddItemToRFIDListView(2, cCurrentNummer, new __Usual((object)oBenutzerStackRecordSet)) && lVerbuchbar);

						lAusweisLiegt = true;

						// A different card has replaced one that was lying on the reader: the
						// receipt is printed if its checkbox is set, and fees are passed to the
						// owner when the getKontostand(cBNummer) balance is negative and
						// NKONTOAUTOMATIK is 3. An empty cLiegenderAusweis means no earlier card,
						// so nothing happens for the first card.
						if ((cLiegenderAusweis != cCurrentNummer) && (cLiegenderAusweis != ""))
						{
							if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oDetailPane), "oDCchkBeleg")), "Checked"))
							{
								Functions.logWrite("Hier wird die DruckeQuittung-Funktion aufgerufen");
								DruckeQuittung();
							}
							if (((__Float)getKontostand(cBNummer) < (__Float)0) && (brirevex.Functions.GetGlobal(new __Symbol("NKONTOAUTOMATIK")) == (__Usual)3))
							{
								XSharp.RT.Functions.Send(this.Owner, "AusleiheGebuehren");
							}
						}

						// Stored before the patron is loaded so that the next card change is
						// compared against this number.
						this.cLiegenderAusweis = cCurrentNummer;

						// Moves the patron server to the matched record through its RECID.
						XSharp.RT.Functions.Send(oBenutzerServer, "gotoRecID", oBenutzerStackRecordSet.FieldGet(new __Symbol("RECID")));

						// VerbucheAusweis reads the patron number from the entry field, so the
						// number is put in before the call and cleared after it.
						XSharp.RT.Functions.IVarPut(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlPane), "oDCsleBNummer")), "CurrentText", cCurrentNummer);
						this.VerbucheAusweis();
						XSharp.RT.Functions.IVarPut(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlPane), "oDCsleBNummer")), "CurrentText", "");

						XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlPane), "oDCsleBNummer"), "setFocus");
					}
					else
					{
						// An unknown card, or one with more than one match, is shown as row type
						// 4.
						lVerbuchbar = ((bool)AddItemToRFIDListView(4, XSharp.RT.Functions.IVarGet(oStackItem, "cItemID")) && lVerbuchbar);
					}
				}
				else
				{
					lVerbuchbar = ((bool)AddItemToRFIDListView(3, XSharp.RT.Functions.IVarGet(oStackItem, "cItemID")) && lVerbuchbar);
				}
			}
		}

		// Removal pass: each earlier item missing from the new stack has its row deleted, found by
		// matching the LVCMNUMMER column.
		if (!XSharp.RT.Functions.IsNil((__Usual)aPreviousStack))
		{
			for (nCounter = 1; nCounter <= XSharp.RT.Functions.ALen(aPreviousStack); nCounter++)
			{
				cCurrentNummer = (string)XSharp.RT.Functions.IVarGet(__Usual.ToObject(aPreviousStack[nCounter - 1]), "cItemID");
				if (!StackContains(aNeuerStack, cCurrentNummer))
				{
					oRFIDListPane.entferneItem(new __Symbol("LVCMNUMMER"), cCurrentNummer, 1);
				}
			}
		}

		// Both flags are rebuilt from every row. State image 7 means a card is present, and the
		// stack is bookable only if every row shows 1 or 7. Example: rows with 1, 7 and 3 give
		// lAusweisLiegt true and lVerbuchbar false.
		lVerbuchbar = true;
		lAusweisLiegt = false;
		for (nCounter = 1; (__Usual)nCounter <= oRFIDListPane.ItemCount; nCounter++)
		{
			VO.ListViewItem oNewListViewItem;
			oNewListViewItem = (VO.ListViewItem)__Usual.ToObject(oRFIDListPane.GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, nCounter - 1));
			if (oNewListViewItem.StateImageIndex == (__Usual)7)
			{
				lAusweisLiegt = true;
			}
			if (!(oNewListViewItem.StateImageIndex == (__Usual)1) && !(oNewListViewItem.StateImageIndex == (__Usual)7))
			{
				lVerbuchbar = false;
			}
		}

		// Saved before the empty-reader reset below, which replaces only the local array.
		aPreviousStack = aNeuerStack;

		// The reader reports nothing on it, so the list is cleared and booking is blocked.
		if (oRFIDInfoPane.nOnStack == 0)
		{
			leereStack();
			aNeuerStack = new __Array(new __Usual[0]);
			lVerbuchbar = false;
		}

		// In input mode 1 a card is required; if the stack changed and no card row exists, the
		// shown patron data is cleared.
		if ((!lAusweisLiegt) && (this.nEingabeModus == (__Usual)1) && (lAusweisZuBeginn))
		{
			lVerbuchbar = false;
			ClearBData();
		}

		// After a booking run, lEbenVerbucht suppresses every prompt below; within this code it is
		// set only by verbucheRFIDStack.
		if (!lEbenVerbucht)
		{
			// If no media numbers were read, the user is asked for a new stack and evaluation
			// stops.
			if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(oRFIDInfoPane.oReader), "nMNummern") == (__Usual)0)
			{
				ZeigeGrueneMessage("Neuer Stapel bitte!");
				return __Usual._NIL;
			}

			if (lAusweisZuBeginn)
			{
				if (lVerbuchbar)
				{
					((VO.Control)oRFIDInfoPane.oCCpshVerbuchen).Enable();
					ZeigeGrueneMessage("Stapel verbuchbar!");
					// The user confirms, with the count of media read; a yes books the whole stack
					// at once.
					if (Functions.FabMessageYesNo(XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oRFIDInfoPane.oReader), "nMNummern"))) + " Medien erkannt." + "\r\n\r\n" + "Jetzt alles verbuchen?", "Verbuchen?", 1))
					{
						this.verbucheRFIDStack();
					}
					return __Usual._NIL;
				}
				else
				{
					((VO.Control)oRFIDInfoPane.oCCpshVerbuchen).Disable();
					// In mode 1 a missing card takes priority over the general "not bookable"
					// message, which appears only for a non-empty stack.
					if (!lAusweisLiegt && (this.nEingabeModus == (__Usual)1))
					{
						this.zeigeRoteMessage("Ausweis auflegen oder scannen!");
					}
					else if (XSharp.RT.Functions.ALen(aNeuerStack) > 0)
					{
						this.zeigeRoteMessage("Stapel nicht verbuchbar!");
					}
				}
			}
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Linear search comparing each element's cItemID with the given number, without trimming, so
	/// the match is exact; returns false for an empty array.
	/// </summary>
	private static bool StackContains(__Array aStack, string cItemID)
	{
		int nPos;
		for (nPos = 1; nPos <= XSharp.RT.Functions.ALen(aStack); nPos++)
		{
			if (XSharp.RT.Functions.IVarGet(__Usual.ToObject(aStack[nPos - 1]), "cItemID") == (__Usual)cItemID)
			{
				return true;
			}
		}
		return false;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual leereStack(params __Usual[] args)
	{
		// Resets both the visible rows and the comparison baseline, so the next DisplayStack
		// treats every item as new.
		oRFIDListPane.DeleteAll();
		aPreviousStack = new __Array(new __Usual[0]);
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual ListViewInitRFID(params __Usual[] args)
	{
		// Control id 103, with rows sorted by state image so rows of the same state sit together.
		oRFIDListPane = new livRFID(new __Usual((object)this), 103, new __Usual((object)new VO.Point()), new __Usual((object)new VO.Dimension()), 1082163721);
		oRFIDListPane.EnableSort(new __Symbol("LISTVIEWSORTBYSTATE"));

		// These column symbols are the keys that later code uses with GetText, entferneItem and
		// SetValue.
		oRFIDListPane.AddColumn(new __Usual((object)new VO.ListViewColumn(8, new __Usual((object)new VO.HyperLabel(new __Symbol("LVCMEDIENTYP"), "Medientyp")))));
		oRFIDListPane.AddColumn(new __Usual((object)new VO.ListViewColumn(7, new __Usual((object)new VO.HyperLabel(new __Symbol("LVCMNUMMER"), "M-Nr.")))));
		oRFIDListPane.AddColumn(new __Usual((object)new VO.ListViewColumn(25, new __Usual((object)new VO.HyperLabel(new __Symbol("LVCTITEL"), "Titel")))));
		oRFIDListPane.AddColumn(new __Usual((object)new VO.ListViewColumn(20, new __Usual((object)new VO.HyperLabel(new __Symbol("LVCUTITEL"), "Untertitel")))));
		oRFIDListPane.AddColumn(new __Usual((object)new VO.ListViewColumn(17, new __Usual((object)new VO.HyperLabel(new __Symbol("LVCAUTOR"), "Autor")))));
		oRFIDListPane.AddColumn(new __Usual((object)new VO.ListViewColumn(20, new __Usual((object)new VO.HyperLabel(new __Symbol("LVCSTATUS"), "Status")))));
		oRFIDListPane.AddColumn(new __Usual((object)new VO.ListViewColumn(8, new __Usual((object)new VO.HyperLabel(new __Symbol("LVCFRIST"), "Frist")))));
		oRFIDListPane.AddColumn(new __Usual((object)new VO.ListViewColumn(12, new __Usual((object)new VO.HyperLabel(new __Symbol("LVCAUSLEIHDATUM"), "Ausgeliehen am")))));

		oRFIDListPane.GridLines = true;
		oRFIDListPane.FullRowSelect = true;

		oRFIDListPane.ContextMenu = new __Usual((object)new menLeihverkehr(new __Usual((object)this)));

		// The order of adds fixes the state image numbers that DisplayStack and verbucheRFIDStack
		// test.
		VO.ImageList il = new VO.ImageList(6, new __Usual((object)new VO.Dimension(16, 16)), __Usual._NIL, 33);
		il.Add(new __Usual((object)new ICOGREENBALL()));
		il.Add(new __Usual((object)new ICOYELLOWBALL()));
		il.Add(new __Usual((object)new ICOREDBALL()));
		il.Add(new __Usual((object)new ICOBLUEBALL()));
		il.Add(new __Usual((object)new ICOVBALL()));
		il.Add(new __Usual((object)new ICOHAND()));
		il.Add(new __Usual((object)new ICOBENUTZER()));

		oRFIDListPane.StateImageList = new __Usual((object)il);

		return new __Usual((object)oRFIDListPane);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual verbucheRFIDStack(params __Usual[] args)
	{
		int nItem;
		VO.ListViewItem oCurrentItem;
		string cCurrentNummer;
		bool lAlleVerbucht;
		__Usual lResult;

		lAlleVerbucht = true;

		cCurrentNummer = "";
		// In input mode 1 the lying card is booked first through the entry field; with no card the
		// run stops with a warning before any media are touched.
		if (this.nEingabeModus == (__Usual)1)
		{
			if (lAusweisLiegt)
			{
				XSharp.RT.Functions.IVarPut(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlPane), "oDCsleBNummer")), "CurrentText", cLiegenderAusweis);
				this.VerbucheAusweis();
			}
			else
			{
				this.ZeigeWarnung("Bitte zuerst Ausweis einscannen oder RFID-Ausweis auflegen!", 1);
				XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlPane), "oDCsleBNummer"), "SetFocus");
				return __Usual._NIL;
			}
		}

		// Only rows with state image 1 or 3 are booked, each by putting its number into the entry
		// field and calling pshBok.
		for (nItem = 1; (__Usual)nItem <= oRFIDListPane.ItemCount; nItem++)
		{
			oCurrentItem = (VO.ListViewItem)__Usual.ToObject(oRFIDListPane.GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, nItem - 1));
			if ((oCurrentItem.StateImageIndex == (__Usual)1) || (oCurrentItem.StateImageIndex == (__Usual)3))
			{
				cCurrentNummer = (string)oCurrentItem.GetText(new __Symbol("LVCMNUMMER"));
				// Automatic focus change is switched off during the booking done by code and
				// switched back on after each item.
				XSharp.RT.Functions.IVarPut(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlPane), "odcsleBnummer")), "autofocuschange", false);
				XSharp.RT.Functions.IVarPut(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlPane), "oDCsleBNummer")), "CurrentText", cCurrentNummer);
				lResult = XSharp.RT.Functions.Send(oControlPane, "pshBok");
				// Anything but a logic true from pshBok counts as a failure; the user may go on
				// with the next row or stop the loop.
				if (!XSharp.RT.Functions.IsLogic(lResult) || XSharp.RT.Functions.IsNil(lResult) || lResult == (__Usual)false)
				{
					bool lResumeProc;
					lResumeProc = Functions.FabMessageYesNo("Es trat ein Fehler bei der Verbuchung auf. Fortfahren?", "Verbuchungsfehler", 1);
					lAlleVerbucht = false;
					if (!lResumeProc)
					{
						break;
					}
				}
				else
				{
					// A row that booked well has its LVCAUTOR value set to true and the list is
					// repainted.
					oCurrentItem.SetValue(true, new __Symbol("LVCAUTOR"));
					oRFIDListPane.RePaint();
				}
				XSharp.RT.Functions.IVarPut(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlPane), "odcsleBnummer")), "autofocuschange", true);
			}
			else if (oCurrentItem.StateImageIndex == (__Usual)5)
			{
				cCurrentNummer = (string)oCurrentItem.GetText(new __Symbol("LVCMNUMMER"));
			}
		}

		// Set even when the run was stopped or had failures, so the next DisplayStack shows no
		// prompts.
		lEbenVerbucht = true;

		if (lAlleVerbucht)
		{
			this.ZeigeGrueneMessage("Alles verbucht! Bitte Stapel entfernen!");
		}
		else
		{
			this.ZeigeWarnung("Nicht alle Medien wurden verbucht! Bitte einzeln prüfen!", 1);
		}

		// Clears the list, the baseline stack and both the text and the value of the number field,
		// ready for the next stack.
		leereStack();
		XSharp.RT.Functions.IVarPut(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlPane), "oDCsleBNummer")), "CurrentText", "");
		XSharp.RT.Functions.IVarPut(__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlPane), "oDCsleBNummer")), "Value", "");

		return __Usual._NIL;
	}
}
#pragma warning restore 1591

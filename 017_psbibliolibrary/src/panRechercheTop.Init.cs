/*
 * Sets up the search pane: the constructor takes the synonym and media servers from its owner and
 * restores the last session's expert-search combo positions and front tab. Each value is read from
 * a RECHERCHE_* global, with the stored entry as fallback. TabSelect writes the chosen tab to the
 * same global and calls resetSuche. resetSuche clears the hit, status and hint texts, hides the
 * owner's result browser and focuses the input field of the tab in front.
 */
using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

// Init of the search pane: the owner's servers, the presets of the last session, and the reset of a search.
public unsafe partial class panRechercheTop
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public panRechercheTop(params __Usual[] args) : base(args)
	{
		lFirstShow = true;
		oSynonymServer = (dbSynonyme)__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "oSynonymServer"));
		oMedienServer = (dbMedien)__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "oMedienServer"));
		// Runs after base(args), since it works on the tab control and the combos of page 3; the
		// owner must offer oSynonymServer and oMedienServer for the two lines above.
		ladeVoreinstellungen();
	}

	// Liest Reiter und Profi-Voreinstellungen (RECHERCHE_* Globale, sonst die Einstellungsdatei) der letzten Sitzung
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual ladeVoreinstellungen(params __Usual[] args)
	{
		VoreinstellungSetzen(oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1, "RECHERCHE_COMBOFELD1", "Recherche_VoreinstellungFeld1");
		VoreinstellungSetzen(oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2, "RECHERCHE_COMBOFELD2", "Recherche_VoreinstellungFeld2");
		VoreinstellungSetzen(oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3, "RECHERCHE_COMBOFELD3", "Recherche_VoreinstellungFeld3");
		VoreinstellungSetzen(oTPPANRECHERCHETOP_TAB3.oDCcmbOp1, "RECHERCHE_COMBOOP1", "Recherche_VoreinstellungOp1");
		VoreinstellungSetzen(oTPPANRECHERCHETOP_TAB3.oDCcmbOp2, "RECHERCHE_COMBOOP2", "Recherche_VoreinstellungOp2");
		VoreinstellungSetzen(oTPPANRECHERCHETOP_TAB3.oDCcmbOp3, "RECHERCHE_COMBOOP3", "Recherche_VoreinstellungOp3");
		VoreinstellungSetzen(oTPPANRECHERCHETOP_TAB3.oDCcmbBool1, "RECHERCHE_COMBOBOOL1", "Recherche_VoreinstellungBool1");
		VoreinstellungSetzen(oTPPANRECHERCHETOP_TAB3.oDCcmbBool2, "RECHERCHE_COMBOBOOL2", "Recherche_VoreinstellungBool2");

		__Usual cTab = brirevex.Functions.GetGlobal(new __Symbol("RECHERCHE_TABIMVORDERGRUND"));
		if (!IsString(cTab) || Empty(cTab))
		{
			cTab = c.Functions.psQueryRTRegString("Recherche_TabImVordergrund", (__Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
		}
		// A name is selected only if the tab control knows it, so a stale or unknown name leaves
		// the current tab in front.
		if (IsString(cTab) && !Empty(cTab) && oDCtabSuche.__GetIndexFromSymbol(new __Symbol(AllTrim((string)cTab))) >= 0)
		{
			oDCtabSuche.SelectTab(new __Symbol(AllTrim((string)cTab)));
		}
		// Written back in every case, so after init the global names the tab really in front, even
		// when nothing was stored.
		brirevex.Functions.AddGlobal(new __Symbol("RECHERCHE_TABIMVORDERGRUND"), Symbol2String((__Symbol)oDCtabSuche.SelectedTab));
		return __Usual._NIL;
	}

	private static void VoreinstellungSetzen(VO.ComboBox oCombo, string cGlobal, string cEintrag)
	{
		__Usual nItem = brirevex.Functions.GetGlobal(new __Symbol(cGlobal));
		// Zero counts as unset, like a non-number, so a global of 0 never overrides the stored
		// entry.
		if (!IsNumeric(nItem) || nItem == 0)
		{
			nItem = c.Functions.psQueryRTRegInt(cEintrag, (__Usual)VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
		}
		// Positions are 1-based: in a combo of 8 operators a stored 4 is taken, while 9 or 0 is
		// ignored and the combo keeps the item its constructor chose.
		if (IsNumeric(nItem) && nItem > 0 && nItem <= oCombo.ItemCount)
		{
			oCombo.CurrentItemNo = nItem;
		}
	}

	// merkt sich den Reiter im Vordergrund; QueryClose des Recherchefensters speichert ihn
	[ClipperCallingConvention(new string[] { "oControlEvent" })]
	public override __Usual TabSelect(params __Usual[] args)
	{
		brirevex.Functions.AddGlobal(new __Symbol("RECHERCHE_TABIMVORDERGRUND"), Symbol2String((__Symbol)oDCtabSuche.SelectedTab));
		// Switching tabs discards the running or finished search together with its texts.
		resetSuche();
		return base.TabSelect(args);
	}

	// Suche zurücksetzen: Trefferliste verbergen, Anzeigen leeren, Eingabefeld des Reiters in den Fokus
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual resetSuche(params __Usual[] args)
	{
		__Usual oDisplayPane = IVarGet(__Usual.ToObject(Owner), "oDisplayPane");
		if (!IsNil(oDisplayPane) && !IsNil(IVarGet(__Usual.ToObject(oDisplayPane), "Browser")))
		{
			Send(IVarGet(__Usual.ToObject(oDisplayPane), "Browser"), "Hide");
		}
		lSucheLaeuft = false;
		lAbort = false;
		oDCfixTreffer.CurrentText = "";
		oDCfixSuchstatus.CurrentText = "";
		oDCfixHinweis.CurrentText = "";
		oTPPANRECHERCHETOP_TAB1.oDCsleVolltext.lEscapeAkzeptieren = true;

		// Any tab other than TAB2 and TAB3, including TAB1, focuses the full-text field.
		if ((__Symbol)oDCtabSuche.SelectedTab == new __Symbol("PANRECHERCHETOP_TAB2"))
		{
			oTPPANRECHERCHETOP_TAB2.oDCsleSchlagwort.SetFocus();
		}
		else if ((__Symbol)oDCtabSuche.SelectedTab == new __Symbol("PANRECHERCHETOP_TAB3"))
		{
			oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1_Suche.SetFocus();
		}
		else
		{
			oTPPANRECHERCHETOP_TAB1.oDCsleVolltext.SetFocus();
		}
		return __Usual._NIL;
	}
}

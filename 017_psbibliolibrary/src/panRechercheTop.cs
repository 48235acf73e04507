/*
 * Builds SQL conditions against medien_meta from one of three search tabs (full text, keyword,
 * expert), runs them through dbQuery and shows the result in the owner's display pane. pshSuchen
 * is the entry point: it empties the browser, sets lSucheLaeuft, and calls SucheVolltext,
 * SucheSchlagwort or SucheProfi depending on the selected tab. Each of these stores its query in
 * oErgebnisServer and returns whether any rows came back, and pshSuchen then binds that server to
 * the browser or resets the panel. Search words are expanded through a synonym server and have
 * quotes doubled before they go into SQL literals. lSucheLaeuft and lAbort are shared with
 * QueryClose and pshSchliessen, so a close request during a search is turned into an abort flag.
 * Many owner members are reached by name at run time through IVar and Send, so renaming them on
 * the owner only fails when the code runs.
 */
using XSharp;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public partial class panRechercheTop : panRechercheTop2_vo
{
	protected dbMedien oMedienServer;
	protected dtaMedien oMedienDlg;
	protected VO.AnimationControl oDCAnimate;
	/// <summary>
	/// Set by EditFocusChange to the NameSym of the hyperlabel of the control that last gained
	/// focus.
	/// </summary>
	protected __Symbol CurrentControl;
	/// <summary>
	/// True from just before the tab's search method runs until it returns; while it is set,
	/// pshSuchen and QueryClose only set lAbort, and pshSchliessen does nothing.
	/// </summary>
	protected bool lSucheLaeuft;
	/// <summary>
	/// Cleared at the start of each search; pshSuchen checks it after the tab's search method
	/// returns to report the abort.
	/// </summary>
	protected bool lAbort;
	protected object _oCurrentControl;
	/// <summary>
	/// Expose acts only while this is true and clears it on every call.
	/// </summary>
	protected bool lFirstShow;
	/// <summary>
	/// Result of the most recent search; each Suche method replaces it, and pshSuchen reads
	/// RecCount from it and hands it to the browser.
	/// </summary>
	protected dbQuery oErgebnisServer;
	protected Xs2Ado.AdoRecordSet oRecordSet;
	/// <summary>
	/// Used by SucheSchlagwort and SucheVolltext; assembleSearchStringWithSynonyms asks the owner's
	/// oSynonymServer instead.
	/// </summary>
	protected dbSynonyme oSynonymServer;

	public virtual __Usual oCurrentControl
	{
		// Wraps the control stored by EditFocusChange; it is NIL until a control has gained focus.
		get { return new __Usual(_oCurrentControl); }
	}

	public virtual __Usual oDCcmbFeld1_Suche
	{
		get { return new __Usual((object)oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1_Suche); }
	}

	public virtual __Usual oDCsleVolltext
	{
		get { return new __Usual((object)oTPPANRECHERCHETOP_TAB1.oDCsleVolltext); }
	}

	/// <summary>
	/// Returns NIL for any position the caller left out, so the Clipper-convention methods below
	/// can be called with fewer arguments.
	/// </summary>
	private static __Usual Arg(__Usual[] args, int n)
	{
		return args != null && args.Length > n ? args[n] : __Usual._NIL;
	}

	/// <summary>
	/// Reads an instance variable by name at run time.
	/// </summary>
	private static __Usual IVar(__Usual oObjekt, string cName)
	{
		return IVarGet(__Usual.ToObject(oObjekt), cName);
	}

	private static void IVarSet(__Usual oObjekt, string cName, __Usual uWert)
	{
		IVarPut(__Usual.ToObject(oObjekt), cName, uWert);
	}

	/// <summary>
	/// Doubles quotes in place in every string of every group, where the input is an array of
	/// synonym groups, each an array of strings. For example, {{"O'BRIEN","OBRIEN"}} becomes
	/// {{"O''BRIEN","OBRIEN"}}. The loops count from 1 like ALen, while indexing is zero-based,
	/// hence the minus one.
	/// </summary>
	private static void EscapeSynonymGruppen(__Array aGruppen)
	{
		for (int i = 1; i <= ALen(aGruppen); i++)
		{
			__Array aGruppe = (__Array)aGruppen[i - 1];
			for (int j = 1; j <= ALen(aGruppe); j++)
			{
				aGruppe[j - 1] = (string)c.Functions.sqlEscape((string)aGruppe[j - 1]);
			}
		}
	}

	/// <summary>
	/// Builds one SQL condition from a column expression, an operator, a field type and a value.
	/// "$" gives a contains match and "=" gives a starts-with match, both through LIKE. Any other
	/// operator gives a direct comparison. For example, ("TITEL","$","C","Rose's") yields TITEL
	/// LIKE '%Rose''s%'.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "cFeldAusdruck", "cOperator", "cFeldTyp", "cInhalt" })]
	public virtual __Usual AssembleSearchString(params __Usual[] args)
	{
		__Usual cFeldAusdruck = Arg(args, 0);
		__Usual cOperator = Arg(args, 1);
		__Usual cFeldTyp = Arg(args, 2);
		__Usual cInhalt = Arg(args, 3);
		string cSchlussString = "";
		string cStringMitBindestrich = "";
		string cStringOhneBindestrich = "";

		// Trimming and quote doubling happen before any branch, so every literal built below,
		// including the date text given to CToD, uses the escaped value.
		cInhalt = AllTrim((string)cInhalt);
		cInhalt = StrTran((string)cInhalt, "'", "''");
		if (cOperator == "$")
		{
			cSchlussString = (string)(cFeldAusdruck + " LIKE " +
				"'%" + cInhalt + "%'");
		}
		else if (cOperator == "=")
		{
			cSchlussString = (string)(cFeldAusdruck + " LIKE " +
				"'" + cInhalt + "%'");
		}
		else
		{
			// "==" becomes the SQL "=", and other operator strings such as "<" or ">=" are
			// inserted as they are.
			if (cOperator == "==")
			{
				cOperator = "=";
			}
			// An ISBN matches in either spelling, for example with the hyphens returned by
			// getValidISBN10 and with those hyphens removed, as two comparisons joined by OR.
			if (cFeldAusdruck == "ISBN")
			{
				cStringMitBindestrich = new ISBN().getValidISBN10((string)cInhalt);
				cStringOhneBindestrich = StrTran(cStringMitBindestrich, "-", "");
				cSchlussString = (string)(cFeldAusdruck + cOperator + "'" + cStringMitBindestrich + "'" + " OR " +
					cFeldAusdruck + cOperator + "'" + cStringOhneBindestrich + "'");
			}
			else
			{
				// Type C compares against an upper-cased quoted literal. Type N swaps a decimal
				// comma for a dot and keeps the quotes, so "3,5" becomes '3.5'. Any other type is
				// inserted unquoted.
				if (cFeldTyp == "C")
				{
					cInhalt = "'" + Upper((string)cInhalt) + "'";
				}
				else if (cFeldTyp == "N")
				{
					cInhalt = "'" + StrTran((string)cInhalt, ",", ".") + "'";
				}
				else if (cFeldTyp == "D")
				{
					// A date that CToD accepts is passed to SQL Server convert with style 104,
					// which reads dd.mm.yyyy. A rejected date shows a message and is replaced by
					// '', so the condition is still complete.
					if (CToD((string)cInhalt) != __Date.NullDate())
					{
						cInhalt = "convert(date, '" + AllTrim((string)cInhalt) + "', 104)";
					}
					else
					{
						c.Functions.FehlerBox((string)("Datumswert '" + cInhalt + "' ungültig. Bitte geben Sie das Datum im Format TT.MM.JJJJ ein, z.B. 31.12.2019"));
						cInhalt = "''";
					}
				}
				cSchlussString = (string)(cFeldAusdruck + cOperator + cInhalt);
			}
		}
		return cSchlussString;
	}

	/// <summary>
	/// For character fields, asks the owner's synonym server for the list of terms and builds one
	/// AssembleSearchString condition per term, joined by "or". The group is wrapped in parentheses
	/// only when there is more than one term. For example, {"AUTO","WAGEN"} on TITEL with "$" gives
	/// (TITEL LIKE '%AUTO%' or TITEL LIKE '%WAGEN%'). An empty list gives an empty string, and
	/// other field types skip synonyms.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "cFeldAusdruck", "cOperator", "cFeldTyp", "cInhalt" })]
	public virtual __Usual assembleSearchStringWithSynonyms(params __Usual[] args)
	{
		__Usual cFeldAusdruck = Arg(args, 0);
		__Usual cOperator = Arg(args, 1);
		__Usual cFeldTyp = Arg(args, 2);
		__Usual cInhalt = Arg(args, 3);
		__Array aSynonyme;
		string cSchlussString = "";
		string cStringMitBindestrich = "";

		if (cFeldTyp == "C")
		{
			aSynonyme = (__Array)Send(IVar(Owner, "oSynonymServer"), "GetSynonyme", cInhalt);
			for (int i = 1; i <= ALen(aSynonyme); i++)
			{
				// cStringMitBindestrich only holds the current synonym here.
				cStringMitBindestrich = (string)aSynonyme[i - 1];
				if (i == 1 && ALen(aSynonyme) > 1)
				{
					cSchlussString = "(";
				}
				cSchlussString += (string)AssembleSearchString(cFeldAusdruck,
					cOperator,
					cFeldTyp,
					cStringMitBindestrich);
				if (i != ALen(aSynonyme))
				{
					cSchlussString += " or ";
				}
				else
				{
					if (ALen(aSynonyme) > 1)
					{
						cSchlussString += ")";
					}
				}
			}
		}
		else
		{
			cSchlussString = (string)AssembleSearchString(cFeldAusdruck,
				cOperator,
				cFeldTyp,
				cInhalt);
		}
		return cSchlussString;
	}

	/// <summary>
	/// Compares the three field combo selections pair by pair. On the first duplicate it shows a
	/// message, moves focus to the later combo and stops. It returns NIL on every path, so its
	/// effect is the message and the focus move.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual CheckCombination(params __Usual[] args)
	{
		string cFeld1 = "";
		string cFeld2 = "";

		cFeld1 = AllTrim((string)oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1.CurrentText);
		cFeld2 = AllTrim((string)oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2.CurrentText);

		if (oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1.CurrentItemNo == oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2.CurrentItemNo)
		{
			c.Functions.FehlerBox("Das Feld " + cFeld1 + " darf nicht zweimal vorkommen!");
			oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2.SetFocus();
			return __Usual._NIL;
		}

		if (oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1.CurrentItemNo == oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3.CurrentItemNo)
		{
			c.Functions.FehlerBox("Das Feld " + cFeld1 + " darf nicht zweimal vorkommen!");
			oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3.SetFocus();
			return __Usual._NIL;
		}

		if (oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2.CurrentItemNo == oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3.CurrentItemNo)
		{
			c.Functions.FehlerBox("Das Feld " + cFeld2 + " darf nicht zweimal vorkommen!");
			oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3.SetFocus();
			return __Usual._NIL;
		}

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { "uEvent" })]
	public override __Usual Dispatch(params __Usual[] args)
	{
		// Unwraps the event object and passes it on to the base class unchanged.
		VO.Event oEventArgs = (VO.Event)__Usual.ToObject(Arg(args, 0));

		return base.Dispatch(new __Usual((object)oEventArgs));
	}

	/// <summary>
	/// When a control gains focus, records it and its hyperlabel name. Single-line edits also get
	/// the selection range 0 to -1, which selects the whole text, so new typing replaces the
	/// previous entry.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oChangeEvent" })]
	public override __Usual EditFocusChange(params __Usual[] args)
	{
		__Usual oChangeEvent = Arg(args, 0);

		if ((bool)IVar(oChangeEvent, "GotFocus"))
		{
			CurrentControl = (__Symbol)IVar(IVar(oChangeEvent, "Hyperlabel"), "NameSym");
			_oCurrentControl = __Usual.ToObject(IVar(oChangeEvent, "Control"));
			if (IsInstanceOf(__Usual.ToObject(IVar(oChangeEvent, "Control")), "SINGLELINEEDIT"))
			{
				IVarSet(IVar(oChangeEvent, "Control"), "Selection", new __Usual((object)new VO.Selection(0, -1)));
			}
		}

		return base.EditFocusChange(oChangeEvent);
	}

	/// <summary>
	/// On the first expose only, focuses the full-text field and selects the first page. The event
	/// argument is not read.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Expose(params __Usual[] args)
	{
		if (lFirstShow)
		{
			oTPPANRECHERCHETOP_TAB1.oDCsleVolltext.SetFocus();
			oDCtabSuche.SelectTab(new __Symbol("PANRECHERCHETOP_PAGE1"));
		}
		lFirstShow = false;

		return __Usual._NIL;
	}

	/// <summary>
	/// Removes stop words from a search text and returns it upper-cased. The text is wrapped in the
	/// markers "^§" and "^$" so a stop word at the start or end can be matched with a single space
	/// on one side. For example, with stop words DER and UND, "der Hund und Katze" becomes "^§DER
	/// HUND UND KATZE^$". Removing " UND " gives "^§DER HUND KATZE^$", removing "^§DER " gives
	/// "HUND KATZE^$", and stripping the markers gives "HUND KATZE".
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "cString" })]
	public virtual __Usual loescheStopWoerter(params __Usual[] args)
	{
		__Usual cString = Arg(args, 0);
		__Array aStopWoerter;
		string cEinStopWort = "";
		string cStopWortMitLeerzeichen = "";
		string cStopWortMitLeerzeichenAmAnfang = "";
		string cStopWortMitLeerzeichenAmEnde = "";
		aStopWoerter = (__Array)IVar(Owner, "aStopWoerter");
		cString = "^§" + cString + "^$";
		cString = Upper((string)cString);
		// Commas become spaces before matching, so stop words separated by commas are found the
		// same way as words separated by spaces.
		cString = StrTran((string)cString, ",", " ");
		cString = StrTran((string)cString, "  ", " ");
		for (int i = 1; i <= ALen(aStopWoerter); i++)
		{
			cEinStopWort = AllTrim(Upper((string)aStopWoerter[i - 1]));
			// Blank entries in the stop word list are skipped, since they would otherwise replace
			// plain spaces.
			if (cEinStopWort != "")
			{
				cStopWortMitLeerzeichen = " " + cEinStopWort + " ";
				cStopWortMitLeerzeichenAmAnfang = "^§" + cEinStopWort + " ";
				cStopWortMitLeerzeichenAmEnde = " " + cEinStopWort + "^$";

				cString = StrTran((string)cString, cStopWortMitLeerzeichen, " ");
				cString = StrTran((string)cString, cStopWortMitLeerzeichenAmAnfang, "");
				cString = StrTran((string)cString, cStopWortMitLeerzeichenAmEnde, "");
			}
		}
		cString = StrTran((string)cString, "^$", "");
		cString = StrTran((string)cString, "^§", "");
		return cString;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshBeispiele(params __Usual[] args)
	{
		// Opens the help topic "Recherche" through the HelpDisplay of the owner's owner.
		Send(IVar(IVar(Owner, "owner"), "HelpDisplay"), "Show", "Recherche");

		return __Usual._NIL;
	}

	/// <summary>
	/// Closes the dialog only when no search is running; otherwise the click is ignored.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshSchliessen(params __Usual[] args)
	{
		if (!lSucheLaeuft)
		{
			EndDialog();
		}

		return __Usual._NIL;
	}

	/// <summary>
	/// Runs the search for the selected tab and shows its outcome. A second press while a search
	/// runs only requests an abort.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshSuchen(params __Usual[] args)
	{
		__Float i;
		int nGefunden;
		bool mRueck;
		string mInhalt = "";

		// The hint in the top pane is cleared first and rewritten below only when the search finds
		// rows.
		IVarSet(IVar(IVar(Owner, "oTopPane"), "oDCfixHinweis"), "CurrentText", "");

		if (lSucheLaeuft)
		{
			lAbort = true;
			return __Usual._NIL;
		}
		// Installs the code block held under the global name ERRORBLOCK as the error handler for
		// this run.
		ErrorBlock((Codeblock)brirevex.Functions.GetGlobal(new __Symbol("ERRORBLOCK")));
		// The start tick count; the elapsed time is calculated from it after a successful search.
		i = (__Float)GetTickCountLow();

		// Without a browser in the display pane no results can be shown, so the owner window is
		// closed instead.
		if (IsNil(IVar(IVar(Owner, "oDisplayPane"), "Browser")))
		{
			c.Functions.FehlerBox("Bitte starten Sie die Recherche neu, die Tabellenansicht muss erneut erzeugt werden.");
			Send(Owner, "EndWindow");
			return __Usual._NIL;
		}
		else
		{
			// Binds the browser to an empty one-column array server so earlier results disappear
			// while the search runs.
			Send(IVar(IVar(Owner, "oDisplayPane"), "Browser"), "Use",
				new __Usual((object)new solreTor.bServer.bArrayServer(
					new __Array(new __Usual[] { new __Array(new __Usual[] { "", "C", 0, 0 }) }))));
		}

		oDCfixTreffer.CurrentText = "";
		Send(IVar(Owner, "oDisplayPane"), "Show");

		oDCfixSuchstatus.TextColor = new __Usual((object)new VO.Color(255, 0, 0));
		oDCfixSuchstatus.CurrentText = "Suche läuft...";
		oDCfixSuchstatus.Show();
		// Processes pending window events so that the red status text is painted before the search
		// blocks the panel.
		VOGUIClasses.Functions.ApplicationExec(1);
		lAbort = false;
		lSucheLaeuft = true;
		Send(IVar(IVar(Owner, "oDisplayPane"), "Browser"), "Show");

		// Any tab other than TAB1 and TAB2 is treated as the expert search.
		if ((__Symbol)oDCtabSuche.SelectedTab == new __Symbol("PANRECHERCHETOP_TAB1"))
		{
			// Volltext
			mRueck = (bool)SucheVolltext();
		}
		else if ((__Symbol)oDCtabSuche.SelectedTab == new __Symbol("PANRECHERCHETOP_TAB2"))
		{
			// Schlagwort
			mRueck = (bool)SucheSchlagwort();
		}
		else
		{
			// Profi
			mRueck = (bool)SucheProfi();
		}

		if (lAbort)
		{
			c.Functions.FehlerBox("Die Suche wurde abgebrochen!");
		}

		lSucheLaeuft = false;
		oDCfixSuchstatus.TextColor = new __Usual((object)new VO.Color(0, 150, 0));
		oDCfixSuchstatus.CurrentText = "Suche beendet";

		VOGUIClasses.Functions.ApplicationExec(1);
		if (mRueck)
		{
			// Ticks are milliseconds, so for example 1500 ticks is shown as 1.500 seconds, with
			// three decimals from Str.
			i = ((__Float)GetTickCountLow() - i) / (__Float)1000;
			mInhalt = AllTrim(Str(i, 10, 3));
			nGefunden = (int)oErgebnisServer.RecCount;
			oDCfixTreffer.CurrentText = "Treffer: " + AllTrim(Str(nGefunden)) + " (" + mInhalt + " Sekunden)";

			// The browse view and the SQL server type are set before Use binds oErgebnisServer.
			// Use rebuilds the columns, so the pictures and createBrowser come after it.
			Send(IVar(Owner, "oDisplayPane"), "viewas", new __Symbol("BROWSEVIEW"));
			IVarSet(IVar(IVar(Owner, "oDisplayPane"), "Browser"), "ServerType", new __Symbol("SQL"));

			Send(IVar(IVar(Owner, "oDisplayPane"), "Browser"), "Use", new __Usual((object)oErgebnisServer));
			Send(IVar(Owner, "oDisplayPane"), "AddPicsToBrowser");
			Send(IVar(Owner, "oDisplayPane"), "createBrowser");		// Use legt die Spalten neu an: ihre Nachschlagelisten (LIEFERANT) wieder setzen
			Send(IVar(IVar(Owner, "oDisplayPane"), "Browser"), "Refresh");
			// nMode 0 shows the toolbar. nMode 1 hides it and gives a shorter hint that leaves out
			// the Shift-Enter catalog shortcut.
			if (IVar(Owner, "nMode") == 0)
			{
				Send(IVar(IVar(Owner, "oDisplayPane"), "Toolbar"), "Show");
			}
			Send(IVar(IVar(Owner, "oDisplayPane"), "Browser"), "SetFocus");
			if (IVar(Owner, "nMode") == 1)
			{
				Send(IVar(IVar(Owner, "oDisplayPane"), "Toolbar"), "Hide");
				IVarSet(IVar(IVar(Owner, "oTopPane"), "oDCfixHinweis"), "CurrentText", "Mit <ESC> zurück zur Sucheingabe" + "\r\n" + "Detailansischt mit <Enter>");
			}
			else
			{
				IVarSet(IVar(IVar(Owner, "oTopPane"), "oDCfixHinweis"), "CurrentText", "Mit <ESC> zurück zur Sucheingabe" + "\r\n" + "Detailansischt mit <Enter> - Katalog mit <Shift>-<Enter>.");
			}
		}
		else
		{
			// With no hits, the toolbar is hidden except in mode 1, the browser and status are
			// hidden, and resetSuche is called after the message.
			if (IVar(Owner, "nMode") != 1)
			{
				Send(IVar(IVar(Owner, "oDisplayPane"), "Toolbar"), "Hide");
			}
			Send(IVar(IVar(Owner, "oDisplayPane"), "Browser"), "Hide");
			c.Functions.FehlerBox("Es wurde keine Übereinstimmung gefunden!");

			oDCfixSuchstatus.Hide();
			resetSuche();
		}

		VOGUIClasses.Functions.ApplicationExec(1);

		// Cleared after every search, whatever the outcome.
		oTPPANRECHERCHETOP_TAB1.oDCsleVolltext.lEscapeAkzeptieren = false;

		return __Usual._NIL;
	}

	/// <summary>
	/// Same action as pshSuchen, for a second button.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshSuchen1(params __Usual[] args)
	{
		pshSuchen();
		return __Usual._NIL;
	}

	/// <summary>
	/// Same action as pshSuchen, for a third button.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual pshSuchen2(params __Usual[] args)
	{
		pshSuchen();
		return __Usual._NIL;
	}

	/// <summary>
	/// During a search, sets the abort flag, shows a message, ends the window of the owner's owner
	/// and refuses to close. In mode 1 it moves focus and refuses. Otherwise it hides the panel,
	/// calls the base handler and ends the owner window.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual QueryClose(params __Usual[] args)
	{
		__Usual oEvent = Arg(args, 0);

		if (lSucheLaeuft)
		{
			lAbort = true;
			c.Functions.FehlerBox("Bitte nicht ESC betätigen beim Suchvorgang! Dabei wird ein bislang unvermeidbarer Fehler provoziert.");

			Send(IVar(Owner, "owner"), "Endwindow");
			return false; // do not close window yet
		}

		if (IVar(Owner, "nMode") == 1)
		{
			Send(IVar(Owner, "Owner"), "SetFocus");
			c.Functions.FehlerBox("Wenn Sie den netOPAC beenden möchten, klicken Sie bitte auf das Kreuz oben rechts!");

			Send(IVar(IVar(IVar(Owner, "Owner"), "owner"), "owner"), "SetFocus");
			return false; // do not close window yet
		}

		base.Hide();
		base.QueryClose(oEvent);

		Send(Owner, "endWindow");
		return true;
	}

	/// <summary>
	/// Builds the expert query from three rows, each with a field, an operator, a value and a
	/// boolean combo. A value combo with no items is read as free text. Otherwise the entered text
	/// is looked up in column 1 of ArrayValues, and the stored value from column 2 is used instead.
	/// Non-empty text that is not in the list is rejected with a message.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual SucheProfi(params __Usual[] args)
	{
		__Usual uInhalt;
		string uInhalt1 = "";
		string uInhalt2 = "";
		string uInhalt3 = "";
		string sLast = "";
		__Array aSac;
		__Array aWerte;
		int nPos;
		string cSqlMedienMeta = "";

		Send(IVar(Owner, "Owner"), "SetFocus");

		if (oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1_Suche.ItemCount == 0)
		{
			uInhalt1 = AllTrim((string)oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1_Suche.CurrentText);
		}
		else
		{
			uInhalt = oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1_Suche.CurrentText;
			aWerte = (__Array)oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1_Suche.ArrayValues;
			nPos = 0;
			for (int i = 1; i <= ALen(aWerte); i++)
			{
				if (((__Array)aWerte[i - 1])[0] == uInhalt)
				{
					nPos = i;
					break;
				}
			}
			if (nPos != 0)
			{
				uInhalt = ((__Array)aWerte[nPos - 1])[1];
			}
			if (IsString(uInhalt))
			{
				uInhalt1 = AllTrim((string)uInhalt);
			}
			else if (IsNumeric(uInhalt))
			{
				// Str pads numbers with leading spaces, and AssembleSearchString trims them again.
				uInhalt1 = Str(uInhalt);
			}
			if (nPos == 0 && !Empty(uInhalt1))
			{
				c.Functions.FehlerBox("Wert unzulässig: " + uInhalt1);
				oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1_Suche.SetFocus();
				return false;
			}
		}

		if (oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2_Suche.ItemCount == 0)
		{
			uInhalt2 = AllTrim((string)oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2_Suche.CurrentText);
		}
		else
		{
			uInhalt = oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2_Suche.CurrentText;
			aWerte = (__Array)oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2_Suche.ArrayValues;
			nPos = 0;
			for (int i = 1; i <= ALen(aWerte); i++)
			{
				if (((__Array)aWerte[i - 1])[0] == uInhalt)
				{
					nPos = i;
					break;
				}
			}
			if (nPos != 0)
			{
				uInhalt = ((__Array)aWerte[nPos - 1])[1];
			}
			if (IsString(uInhalt))
			{
				uInhalt2 = AllTrim((string)uInhalt);
			}
			else if (IsNumeric(uInhalt))
			{
				uInhalt2 = Str(uInhalt);
			}
			if (nPos == 0 && !Empty(uInhalt2))
			{
				c.Functions.FehlerBox("Wert unzulässig: " + uInhalt2);
				oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2_Suche.SetFocus();
				return false;
			}
		}

		if (oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3_Suche.ItemCount == 0)
		{
			uInhalt3 = AllTrim((string)oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3_Suche.CurrentText);
		}
		else
		{
			uInhalt = oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3_Suche.CurrentText;
			aWerte = (__Array)oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3_Suche.ArrayValues;
			nPos = 0;
			for (int i = 1; i <= ALen(aWerte); i++)
			{
				if (((__Array)aWerte[i - 1])[0] == uInhalt)
				{
					nPos = i;
					break;
				}
			}
			if (nPos != 0)
			{
				uInhalt = ((__Array)aWerte[nPos - 1])[1];
			}
			if (IsString(uInhalt))
			{
				uInhalt3 = AllTrim((string)uInhalt);
			}
			else if (IsNumeric(uInhalt))
			{
				uInhalt3 = Str(uInhalt);
			}
			if (nPos == 0 && !Empty(uInhalt3))
			{
				c.Functions.FehlerBox("Wert unzulässig: " + uInhalt3);
				oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3_Suche.SetFocus();
				return false;
			}
		}

		// At least one row must have a value; empty rows are left out of the query.
		if (Empty(uInhalt1 + uInhalt2 + uInhalt3))
		{
			c.Functions.FehlerBox("Ohne Eingaben kann nicht gesucht werden!");
			oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1_Suche.SetFocus();
			return false;
		}

		sLast = "";

		// aSac holds the column expression and the field type of the selected field. Parts are
		// joined with nothing in between, so spacing must come from the boolean combo values. A
		// boolean is added only when a later row has a value. For example, if rows 1 and 3 are
		// filled, the result is row 1, then Bool1, then row 3, and Bool2 is never read.
		if (!Empty(uInhalt1))
		{
			aSac = (__Array)oTPPANRECHERCHETOP_TAB3.oDCcmbFeld1.GetItemValue(0);
			sLast += (string)assembleSearchStringWithSynonyms(
				aSac[0],
				oTPPANRECHERCHETOP_TAB3.oDCcmbOp1.GetItemValue(0),
				aSac[1],
				uInhalt1);

			if (!Empty(uInhalt2 + uInhalt3))
			{
				sLast = (string)(sLast + oTPPANRECHERCHETOP_TAB3.oDCcmbBool1.GetItemValue(0));
			}
		}

		if (!Empty(uInhalt2))
		{
			aSac = (__Array)oTPPANRECHERCHETOP_TAB3.oDCcmbFeld2.GetItemValue(0);
			sLast += (string)assembleSearchStringWithSynonyms(
				aSac[0],
				oTPPANRECHERCHETOP_TAB3.oDCcmbOp2.GetItemValue(0),
				aSac[1],
				uInhalt2);

			if (!Empty(uInhalt3))
			{
				sLast = (string)(sLast + oTPPANRECHERCHETOP_TAB3.oDCcmbBool2.GetItemValue(0));
			}
		}

		if (!Empty(uInhalt3))
		{
			aSac = (__Array)oTPPANRECHERCHETOP_TAB3.oDCcmbFeld3.GetItemValue(0);
			sLast += (string)assembleSearchStringWithSynonyms(
				aSac[0],
				oTPPANRECHERCHETOP_TAB3.oDCcmbOp3.GetItemValue(0),
				aSac[1],
				uInhalt3);
		}

		cSqlMedienMeta = "SELECT m.* from medien_meta m where ";

		cSqlMedienMeta = cSqlMedienMeta + sLast;

		c.Functions.logWrite(cSqlMedienMeta);

		// The bare condition is passed to dbQuery as its third argument, in addition to the full
		// statement.
		oErgebnisServer = new dbQuery(cSqlMedienMeta, __Usual._NIL, sLast);

		if (oErgebnisServer.RecCount == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Splits the keyword text at commas, expands each word into its synonym group and escapes it.
	/// Only the first entry of each group goes into the query. Words are combined with INTERSECT
	/// when the "all" radio button is pressed, and with UNION otherwise. For example, "ROSE,GARTEN"
	/// with "all" gives mnummer in (select invnum from swort where upper(wort)=UPPER('ROSE')
	/// INTERSECT select invnum from swort where upper(wort)=UPPER('GARTEN')).
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual SucheSchlagwort(params __Usual[] args)
	{
		string cSchlagworte = "";
		__Array aSworte;
		string cSwortKommaGetrennt = "";
		string cSql = "";
		string cSqlMedienMeta = "";

		cSchlagworte = Upper(AllTrim((string)oTPPANRECHERCHETOP_TAB2.oDCsleSchlagwort.CurrentText));
		if (Empty(cSchlagworte))
		{
			c.Functions.FehlerBox("Bitte geben Sie ein Schlagwort ein!");
			oTPPANRECHERCHETOP_TAB2.oDCsleSchlagwort.SetFocus();
			return false;
		}

		cSwortKommaGetrennt = cSchlagworte;
		// Collapses doubled commas in one pass before splitting.
		cSwortKommaGetrennt = StrTran(cSwortKommaGetrennt, ",,", ",");

		aSworte = FabTools.Functions.FabString2Array(cSwortKommaGetrennt, ",");

		aSworte = (__Array)oSynonymServer.getSynonymeAlsArray(aSworte);
		EscapeSynonymGruppen(aSworte);

		cSql = (string)("mnummer in (select invnum from swort where upper(wort)=UPPER('" + ((__Array)aSworte[0])[0] + "') ");
		for (int i = 2; i <= ALen(aSworte); i++)
		{
			if ((bool)oTPPANRECHERCHETOP_TAB2.oCCrdbAlle.Pressed)
			{
				cSql = (string)(cSql + (" INTERSECT select invnum from swort where upper(wort)=UPPER('" + ((__Array)aSworte[i - 1])[0] + "')"));
			}
			else
			{
				cSql = (string)(cSql + (" UNION select invnum from swort where upper(wort)=UPPER('" + ((__Array)aSworte[i - 1])[0] + "')"));
			}
		}

		cSql = cSql + ")";

		cSqlMedienMeta = "SELECT m.* from medien_meta m where " + cSql;

		oErgebnisServer = new dbQuery(cSqlMedienMeta, __Usual._NIL, cSql);

		if (oErgebnisServer.RecCount == 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Searches six text columns for every search word and its synonyms. The text is upper-cased,
	/// stop words are removed, and it is split on spaces. Each word becomes a block that ORs one
	/// group per column, and each group ORs LIKE matches for every synonym. Blocks are joined by
	/// AND when the "all" radio button is pressed, and by OR otherwise. For example, ROSE with no
	/// synonyms gives ((autor LIKE '%ROSE%') OR (titel LIKE '%ROSE%') ... OR (kurzbeschr LIKE
	/// '%ROSE%') ) ).
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual SucheVolltext(params __Usual[] args)
	{
		string cSuchString = "";
		string cSqlMedienMeta = "";
		string cVolltext = "";
		__Array aSuchWorte;
		__Array aSynonymGruppe;
		__Array aSpalten;
		string cSuchStringVolltext = "";

		cVolltext = Upper(AllTrim((string)oTPPANRECHERCHETOP_TAB1.oDCsleVolltext.CurrentText));

		if (Empty(cVolltext))
		{
			c.Functions.FehlerBox("Bitte geben Sie ein Stichwort für die Volltextsuche ein!");
			oTPPANRECHERCHETOP_TAB1.oDCsleVolltext.SetFocus();
			return false;
		}

		// incl hier die Stopwoerter rauswerfen
		cVolltext = (string)loescheStopWoerter(cVolltext);

		cSuchString = cVolltext;
		// Spaces become commas so the same comma splitter as the keyword search can be used, and
		// doubled commas from doubled spaces are collapsed once.
		cSuchString = StrTran(cSuchString, " ", ",");
		cSuchString = StrTran(cSuchString, ",,", ",");

		aSuchWorte = FabTools.Functions.FabString2Array(cSuchString, ",");

		aSuchWorte = (__Array)oSynonymServer.getSynonymeAlsArray(aSuchWorte);
		EscapeSynonymGruppen(aSuchWorte);

		aSpalten = new __Array(new __Usual[] { "autor", "titel", "utitel", "swoerter", "inhalt", "kurzbeschr" });

		cSuchStringVolltext = "(";

		// suchschleife worte
		for (int iWortZaehler = 1; iWortZaehler <= ALen(aSuchWorte); iWortZaehler++)
		{
			aSynonymGruppe = (__Array)aSuchWorte[iWortZaehler - 1];
			cSuchStringVolltext += "(";
			// suchschleife rubriken
			for (int x = 1; x <= ALen(aSpalten); x++)
			{
				cSuchStringVolltext += "(";
				for (int iSynonymGruppe = 1; iSynonymGruppe <= ALen(aSynonymGruppe); iSynonymGruppe++)
				{
					cSuchStringVolltext = (string)(cSuchStringVolltext + (aSpalten[x - 1] + " LIKE '%" + aSynonymGruppe[iSynonymGruppe - 1] + "%'"));
					// Closes the synonym group after its last synonym.
					if (iSynonymGruppe != ALen(aSynonymGruppe))
					{
						cSuchStringVolltext += " OR ";
					}
					else
					{
						cSuchStringVolltext += ") ";
					}
				}
				if (x != ALen(aSpalten))
				{
					cSuchStringVolltext += " OR ";
				}
				else
				{
					cSuchStringVolltext += ") ";
				}
			}
			// The outer parenthesis opened before the loop is closed after the last word's block.
			if (iWortZaehler != ALen(aSuchWorte))
			{
				if ((bool)oTPPANRECHERCHETOP_TAB1.oCCrdbAlle.Pressed)
				{
					cSuchStringVolltext += " AND ";
				}
				else
				{
					cSuchStringVolltext += " OR ";
				}
			}
			else
			{
				cSuchStringVolltext += ") ";
			}
		}

		cSqlMedienMeta = "SELECT m.* from medien_meta m where " + cSuchStringVolltext;

		c.Functions.logWrite(cSqlMedienMeta);

		// Unlike the other two searches, only the statement is passed to dbQuery here.
		oErgebnisServer = new dbQuery(cSqlMedienMeta);

		if (oErgebnisServer.RecCount == 0)
		{
			return false;
		}

		return true;
	}
}

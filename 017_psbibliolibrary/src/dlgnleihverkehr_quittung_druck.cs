/*
 * Builds loan-desk receipts in two ways: DruckeQuittung_DirektUeberPort writes plain text lines to
 * a receipt port set in the registry, while DruckeQuittung_ListLabel collects media numbers and
 * passes them, with a template path, to llLeihliste. Both use _nLeihModus (1 loan, 2 return, 3
 * reservation, 4 extension) to pick the heading or template and the media to include. For modes
 * other than 2 they read rows from _oListPane and filter them by StateImageIndex; mode 2 reads
 * aZurueckgegebeneMedien instead. The DruckeQuittung_get* methods supply the values for [%X%]
 * placeholders, which DruckeQuittung_Replace substitutes using oListViewItem_Quittung.
 */
using System;
using XSharp;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using BiblioFunctions = c.Functions;
using BiblioDefines = m;

partial class dlgNLeihverkehr
{
	// druckt die Quittung direkt über den eingestellten Quittungsport
	public virtual unsafe __Usual DruckeQuittung_DirektUeberPort(params __Usual[] args)
	{
		PrintQuick oPrintDemo;
		__Array aQuittung;
		int i;
		string cFrist;
		int o = 0;
		VO.ListViewItem oTitel;
		__Array aMedium;

		string cBon;
		int nWidth;
		string cPort;

		cBon = "";

		// Width and port are read from HKEY_LOCAL_MACHINE; a port of "deaktiviert" or a width of
		// zero or less turns direct printing off before any receipt is built.
		nWidth = (int)BiblioFunctions.psQueryRTRegInt("QUITTUNG_WIDTH", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
		cPort = (string)BiblioFunctions.psQueryRTRegString("QUITTUNG_PORT", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);
		if (cPort == "deaktiviert" || nWidth <= 0)
		{
			return __Usual._NIL;
		}
		oPrintDemo = new PrintQuick();

		aQuittung = new __Array();
		// Header line: the licensee surrounded by spaces, centred and filled with "+" to nWidth,
		// e.g. " Stadtbücherei " becomes "++++ Stadtbücherei ++++" at a width of 24.
		RT.AAdd(aQuittung, RT.PadC(" " + brirevex.Functions.GetGlobal(BiblioDefines._lizenznehmer) + " ", nWidth, "+"));
		RT.AAdd(aQuittung, "");

		// A mode outside 1 to 4 gets no heading, but the blank lines around it are still added.
		if (_nLeihModus == 1)											// Ausleihbeleg
		{
			RT.AAdd(aQuittung, RT.PadC(" -- Ausleihbeleg --", nWidth, " "));
		}
		else if (_nLeihModus == 2)										// Rückgabebeleg
		{
			RT.AAdd(aQuittung, RT.PadC(" -- Rückgabebeleg --", nWidth, " "));
		}
		else if (_nLeihModus == 3)										// Vormerkung
		{
			RT.AAdd(aQuittung, RT.PadC(" -- Vormerkung --", nWidth, " "));
		}
		else if (_nLeihModus == 4)										// Verlängerung
		{
			RT.AAdd(aQuittung, RT.PadC(" -- Verlängerungsbeleg --", nWidth, " "));
		}
		RT.AAdd(aQuittung, "");
		RT.AAdd(aQuittung, RT.Pad(_cAktuellerAusleiherNummer + ": " + cAktuellerAusleiherName, nWidth, " "));
		// Left(Time(), 5) keeps only hh:mm of "hh:mm:ss", e.g. "14:05:33" becomes "14:05 Uhr".
		RT.AAdd(aQuittung, RT.DToC(RT.Today()) + ", " + Core.Left(Core.Time(), 5) + " Uhr");
		RT.AAdd(aQuittung, "");
		if (_nLeihModus == 1)											// Ausleihbeleg
		{
			RT.AAdd(aQuittung, "Ausgeliehene Medien:");
		}
		else if (_nLeihModus == 2)										// Rückgabebeleg
		{
			RT.AAdd(aQuittung, "Zurückgegebene Medien:");
		}
		else if (_nLeihModus == 3)										// Vormerkung
		{
			RT.AAdd(aQuittung, "Vorgemerkte Medien:");
		}
		else if (_nLeihModus == 4)										// Verlängerung
		{
			RT.AAdd(aQuittung, "Verlängerte Medien:");
		}
		RT.AAdd(aQuittung, "");

		// alle angezeigten Medien loopen:
		if (_nLeihModus != 2)
		{
			// Items are fetched by zero-based index i - 1, so i runs from 1 up to ItemCount
			// inclusive.
			for (i = 1; i <= _oListPane.ItemCount; i++)
			{
				oTitel = (VO.ListViewItem)__Usual.ToObject(_oListPane.GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, i - 1));
				if (_nLeihModus == 3)								// Vormerkung
				{
					// Only rows marked with state image 5 count as reserved, and only those are
					// printed.
					if (oTitel.StateImageIndex == 5)
					{
						// " / " is inserted only when the author is not empty, so "Müller" and
						// "Titel" give "Müller / Titel", while an empty author gives just "Titel";
						// the line is padded to nWidth.
						RT.AAdd(aQuittung, RT.PadR(Core.Trim((string)oTitel.GetText(BiblioDefines._lvcautor)) + (RT.Empty(oTitel.GetText(BiblioDefines._lvcautor)) ? "" : " / ") + Core.AllTrim((string)oTitel.GetText(BiblioDefines._lvctitel)), nWidth, " "));
						RT.AAdd(aQuittung, RT.Pad("M-Nr.:" + oTitel.GetText(BiblioDefines._lvcmnummer), nWidth, " "));
						RT.AAdd(aQuittung, "");
						// o counts the printed titles for the "Titel insgesamt" line.
						o++;
					}
				}
				else if (_nLeihModus == 1)							// Ausleihbeleg
				{
					// For a loan receipt every row without state image 5 is printed, so reserved
					// rows are left out.
					if (oTitel.StateImageIndex != 5)
					{
						cFrist = (string)oTitel.GetText(BiblioDefines._lvcfrist);
						RT.AAdd(aQuittung, RT.PadR(Core.Trim((string)oTitel.GetText(BiblioDefines._lvcautor)) + (RT.Empty(oTitel.GetText(BiblioDefines._lvcautor)) ? "" : " / ") + Core.AllTrim((string)oTitel.GetText(BiblioDefines._lvctitel)), nWidth, " "));
						RT.AAdd(aQuittung, RT.Pad("Frist: " + cFrist + "  M-Nr.:" + oTitel.GetText(BiblioDefines._lvcmnummer), nWidth, " "));
						RT.AAdd(aQuittung, "");
						o++;
					}
				}
				else if (_nLeihModus == 4)							// Verlängerung
				{
					// For an extension only rows with state image 4 are printed.
					if (oTitel.StateImageIndex == 4)
					{
						cFrist = (string)oTitel.GetText(BiblioDefines._lvcfrist);
						RT.AAdd(aQuittung, RT.PadR(Core.Trim((string)oTitel.GetText(BiblioDefines._lvcautor)) + (RT.Empty(oTitel.GetText(BiblioDefines._lvcautor)) ? "" : " / ") + Core.AllTrim((string)oTitel.GetText(BiblioDefines._lvctitel)), nWidth, " "));
						RT.AAdd(aQuittung, RT.Pad("Frist: " + cFrist + "  M-Nr.:" + oTitel.GetText(BiblioDefines._lvcmnummer), nWidth, " "));
						RT.AAdd(aQuittung, "");
						o++;
					}
				}
			} // i
		}
		else if (_nLeihModus == 2)										//  zurückgegeben
		{
			// A return receipt with no returned media prints nothing at all and leaves before
			// anything is sent to the port.
			if (RT.ALen(aZurueckgegebeneMedien) == 0)
			{
				return __Usual._NIL;
			}
			for (i = 1; i <= RT.ALen(aZurueckgegebeneMedien); i++)
			{
				// Each returned medium is an array holding the media number at [0], the author at
				// [1] and the title at [2].
				aMedium = (__Array)aZurueckgegebeneMedien[i - 1];
				RT.AAdd(aQuittung, RT.PadR(Core.Trim((string)aMedium[1]) + (RT.Empty(aMedium[1]) ? "" : " / ") + Core.AllTrim((string)aMedium[2]), nWidth, " "));
				RT.AAdd(aQuittung, RT.Pad("M-Nr.:" + aMedium[0], nWidth, " "));
				RT.AAdd(aQuittung, "");
				o++;
			}
		}
		RT.AAdd(aQuittung, "");


		// Zusammenfassung: Titel insgesamt
		RT.AAdd(aQuittung, "Titel insgesamt: " + Core.AllTrim(RT.Str(o)));

		// Ergänzungstext
		RT.AAdd(aQuittung, "");
		// A free closing text is read from Quittungstext.txt in the data directory and added as a
		// single entry.
		RT.AAdd(aQuittung, Core.MemoRead((string)(brirevex.Functions.GetGlobal(BiblioDefines._datadir) + "\\Quittungstext.txt")));
		// A trailing CRLF entry makes sure the last real line is ended before printing.
		RT.AAdd(aQuittung, "\r\n");		// Zeilenumbruch für die letzte Zeile


		oPrintDemo.Margin = 0;
		// Daten an Drucker übergeben:
		foreach (__Usual aLine in aQuittung)
		{
			// Every collected line is queued on the printer object before PrintIt is called.
			oPrintDemo.QOut(aLine);
		}

		BiblioFunctions.logWrite("PrintIt wird ausgelöst");

		cBon = "";

		// The same lines are joined with CRLF only so the whole receipt can be logged; the printer
		// does not use this string.
		foreach (__Usual aLine in aQuittung)
		{
			cBon += (string)aLine + "\r\n";
		}

		BiblioFunctions.logWrite(cBon);

		// Output goes to the registry port, and the printer state is reset afterwards.
		oPrintDemo.PrintIt(cPort);
		oPrintDemo.ResetPrinter();
		return __Usual._NIL;
	}


	// Quittung: Ersatzwertmethoden für die Platzhalter in der Form [%X%]
	public virtual __Usual DruckeQuittung_getAnzahlTitel(VO.ListViewItem oItem)
	{
		// Str(n, 2, 0) gives a two-character, right-aligned count, e.g. 7 becomes " 7".
		return RT.Str(nQuittungAnzahlTitel, 2, 0);
	}

	public virtual __Usual DruckeQuittung_getAutor(VO.ListViewItem oItem)
	{
		// Each per-item getter returns the column text of oItem only while oListViewItem_Quittung
		// is set; otherwise it returns an empty string.
		if (oListViewItem_Quittung != null)
		{
			return oItem.GetText(BiblioDefines._lvcautor);
		}

		return "";
	}

	public virtual __Usual DruckeQuittung_getBName(VO.ListViewItem oItem)
	{
		return cAktuellerAusleiherName;
	}

	public virtual __Usual DruckeQuittung_getBNummer(VO.ListViewItem oItem)
	{
		return _cAktuellerAusleiherNummer;
	}

	public virtual __Usual DruckeQuittung_getDatum(VO.ListViewItem oItem)
	{
		return RT.DToC(RT.Today());
	}

	public virtual __Usual DruckeQuittung_getFrist(VO.ListViewItem oItem)
	{
		if (oListViewItem_Quittung != null)
		{
			return oItem.GetText(BiblioDefines._lvcfrist);
		}

		return "";
	}

	// Klasse des Ausleihers, ein Leerstring falls keine gesetzt ist
	public virtual __Usual DruckeQuittung_getKlasse(params __Usual[] args)
	{
		// An empty class value is normalised to "" so that no NIL or blank value reaches the
		// placeholder text.
		return RT.Empty(cKlasse) ? "" : cKlasse;
	}

	public virtual __Usual DruckeQuittung_getMedienTyp(VO.ListViewItem oItem)
	{
		if (oListViewItem_Quittung != null)
		{
			return oItem.GetText(BiblioDefines._lvcmedientyp);
		}

		return "";
	}

	public virtual __Usual DruckeQuittung_getMNummer(VO.ListViewItem oItem)
	{
		if (oListViewItem_Quittung != null)
		{
			return oItem.GetText(BiblioDefines._lvcmnummer);
		}

		return "";
	}

	public virtual __Usual DruckeQuittung_getSignatur(VO.ListViewItem oItem)
	{
		if (oListViewItem_Quittung != null)
		{
			return oItem.GetText(BiblioDefines._lvcsignatur);
		}

		return "";
	}

	public virtual __Usual DruckeQuittung_getTitel(VO.ListViewItem oItem)
	{
		if (oListViewItem_Quittung != null)
		{
			return oItem.GetText(BiblioDefines._lvctitel);
		}

		return "";
	}

	public virtual __Usual DruckeQuittung_getUhrzeit(VO.ListViewItem oItem)
	{
		return Core.Left(Core.Time(), 5) + " Uhr";
	}

	public virtual __Usual DruckeQuittung_getUntertitel(VO.ListViewItem oItem)
	{
		if (oListViewItem_Quittung != null)
		{
			return oItem.GetText(BiblioDefines._lvcuntertitel);
		}

		return "";
	}

	// Quittung über eine Druckvorlage der Leihliste
	public virtual __Usual DruckeQuittung_ListLabel(params __Usual[] args)
	{
		// The optional first argument chooses the receipt type; without it, or with NIL, the
		// current _nLeihModus is used.
		__Usual nQuittungstyp = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		__Array aMnummern;
		int i;
		string cTemplateName;
		int nBreite;
		VO.ListViewItem oItem;


		// es gibt grundsätzlich vier Fälle
		//		1. Ausleihe
		//		2. Rückgabe
		//		3. Vormerken
		//		4. Verlängern
		// So kann aufgrund der Parameter bestimmt werden, welche Vorlage verwendet werden muss

		if (RT.IsNil(nQuittungstyp))
		{
			nQuittungstyp = _nLeihModus;
		}
		aMnummern = new __Array();
		cTemplateName = "";
		// nBreite is passed to DruckeLeihliste: 6 by default, and raised to 7 for return receipts
		// below.
		nBreite = 6;	// Standardbreite

		// Auswahl der Vorlage
		cTemplateName = (string)(brirevex.Functions.GetGlobal(BiblioDefines._dir_druckvorlagen) + "\\Quittungen\\");

		// The template file name comes from a global setting for each type; for any other type
		// cTemplateName stays just the Quittungen directory.
		if (nQuittungstyp == 1)
		{
			cTemplateName = (string)(cTemplateName + brirevex.Functions.GetGlobal(BiblioDefines._quittungsvorlageausleihe));
		}
		else if (nQuittungstyp == 2)
		{
			cTemplateName = (string)(cTemplateName + brirevex.Functions.GetGlobal(BiblioDefines._quittungsvorlagerueckgabe));
		}
		else if (nQuittungstyp == 4)
		{
			cTemplateName = (string)(cTemplateName + brirevex.Functions.GetGlobal(BiblioDefines._quittungsvorlageverlaengerung));
		}
		else if (nQuittungstyp == 3)
		{
			cTemplateName = (string)(cTemplateName + brirevex.Functions.GetGlobal(BiblioDefines._quittungsvorlagevormerkung));
		}

		// alle angezeigten Medien loopen:
		if (nQuittungstyp != 2)								// NICHT Rückgabe
		{
			// The rows are selected with the same StateImageIndex rules as the direct port
			// receipt, but only their media numbers are collected.
			for (i = 1; i <= _oListPane.ItemCount; i++)
			{
				oItem = (VO.ListViewItem)__Usual.ToObject(_oListPane.GetNextItem(0, __Usual._NIL, __Usual._NIL, __Usual._NIL, __Usual._NIL, i - 1));
				if (nQuittungstyp == 3)						// Vormerkungen
				{
					if (oItem.StateImageIndex == 5)
					{
						RT.AAdd(aMnummern, oItem.GetText(BiblioDefines._lvcmnummer));
					}
				}
				else if (nQuittungstyp == 1)					// Ausleihen
				{
					if (oItem.StateImageIndex != 5)
					{
						RT.AAdd(aMnummern, oItem.GetText(BiblioDefines._lvcmnummer));
					}
				}
				else if (nQuittungstyp == 4)					// Verlängerung
				{
					if (oItem.StateImageIndex == 4)
					{
						RT.AAdd(aMnummern, oItem.GetText(BiblioDefines._lvcmnummer));
					}
				}
			} // i
		}
		else if (nQuittungstyp == 2)									//  zurückgegeben
		{
			nBreite = 7;
			// As with direct printing, an empty return list ends the method without printing.
			if (RT.ALen(aZurueckgegebeneMedien) == 0)
			{
				return __Usual._NIL;
			}
			for (i = 1; i <= RT.ALen(aZurueckgegebeneMedien); i++)
			{
				// Only the media number at element [0] of each returned medium is passed on.
				RT.AAdd(aMnummern, ((__Array)aZurueckgegebeneMedien[i - 1])[0]);
			}
		}

		// The borrower number is taken from the bnummer field of _oBenutzerServer, not from
		// _cAktuellerAusleiherNummer.
		new llLeihliste(new __Usual((object)this)).DruckeLeihliste(false, nBreite,
			cTemplateName,
			(string)_oBenutzerServer.FIELDGET(BiblioDefines._bnummer),
			aMnummern, __Usual._NIL);

		return __Usual._NIL;
	}


	public virtual __Usual DruckeQuittung_Replace(string cBereich)
	{
		int i;

		string cEins;
		string cDrei;

		// Ersatzwert-Array: Platzhalter und zugehörige Ersatzwertmethode
		__Array aFind = new __Array(new __Usual[] {
			new __Array(new __Usual[] { "[%AUTOR%]", BiblioDefines._druckequittung_getautor }),
			new __Array(new __Usual[] { "[%MNUMMER%]", BiblioDefines._druckequittung_getmnummer }),
			new __Array(new __Usual[] { "[%TITEL%]", BiblioDefines._druckequittung_gettitel }),
			new __Array(new __Usual[] { "[%UNTERTITEL%]", BiblioDefines._druckequittung_getuntertitel }),
			new __Array(new __Usual[] { "[%SIGNATUR%]", BiblioDefines._druckequittung_getsignatur }),
			new __Array(new __Usual[] { "[%RDATUM%]", BiblioDefines._druckequittung_getfrist }),
			new __Array(new __Usual[] { "[%DATUM%]", BiblioDefines._druckequittung_getdatum }),
			new __Array(new __Usual[] { "[%UHRZEIT%]", BiblioDefines._druckequittung_getuhrzeit }),
			new __Array(new __Usual[] { "[%BNUMMER%]", BiblioDefines._druckequittung_getbnummer }),
			new __Array(new __Usual[] { "[%KLASSE%]", BiblioDefines._druckequittung_getklasse }),
			new __Array(new __Usual[] { "[%BNAME%]", BiblioDefines._druckequittung_getbname }),
			new __Array(new __Usual[] { "[%ANZAHL_TITEL%]", BiblioDefines._druckequittung_getanzahltitel }) });

		// Each entry of aFind pairs a placeholder with the symbol of the getter that supplies its
		// value.
		for (i = 1; i <= RT.ALen(aFind); i++)
		{
			cEins = (string)((__Array)aFind[i - 1])[0];
			// der Rückgabewert der Ersatzwertmethode wird anstelle des Platzhalters eingesetzt
			cDrei = (string)RT.Send(new __Usual((object)this), ((__Array)aFind[i - 1])[1], new __Usual((object)oListViewItem_Quittung));
			// StrTran replaces every occurrence, so a placeholder used several times in cBereich
			// gets the same value each time.
			cBereich = RT.StrTran(cBereich, cEins, cDrei);
		}
		return cBereich;
	}
}

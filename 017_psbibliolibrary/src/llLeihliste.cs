/*
 * Prints, or opens the designer for, loan lists built from benutzer_mahnstufen and medien_meta
 * views, and a circulation list for one abonnement, through the Ll report calls. Each print method
 * opens a job and defines variables from one outer recordset and fields from one inner recordset
 * so the layout knows the column names. In design mode it then opens the designer and returns.
 * Otherwise it starts printing and hands two SQL strings to feedLL, which walks the outer rows,
 * runs the inner query for each one and prints every inner row. The job handle and the print
 * helper are fields shared by all three methods, so a print method must set them before feedLL
 * runs.
 */
using System;
using System.Linq;
using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static brirevex.Functions;
using static VOWin32APILibrary.Functions;
using static c.Functions;
using static m;

public class llLeihliste
{
	/// <summary>
	/// Owner set by the constructor; its handle property is passed as parent window to the
	/// designer, the options dialog and the preview.
	/// </summary>
	protected object oOwner;
	protected dbBenutzer oBenutzerServer;
	protected dbMedien oMedienServer;
	protected dbAusleih oAusleihServer;
	/// <summary>
	/// Job handle opened by each print method and used by feedLL, which closes it itself when
	/// LlPrintFields returns -99.
	/// </summary>
	protected int hJob;
	/// <summary>
	/// Helper created anew on each print call; it maps recordset columns to report variables or
	/// fields and turns error codes into text.
	/// </summary>
	protected llDrucken oLL;

	protected __Array aBField;
	protected __Array aBType;
	protected __Array aBLen;
	protected __Array aBDec;

	protected __Array aBVField;
	protected __Array aBVType;
	protected __Array aBVLen;
	protected __Array aBVDec;

	protected __Array aMField;
	protected __Array aMType;
	protected __Array aMLen;
	protected __Array aMDec;

	protected __Array aAField;
	protected __Array aAType;
	protected __Array aALen;
	protected __Array aADec;

	protected dlgPSProgress oProgressDlg;

	/// <summary>
	/// nListe picks the template and the query pair: 1 and 2 keep only rows with mahnhaerte above
	/// zero and istdauer=0, 3 prints every user, 8 only users of cKlasse, 4 and 2 print one flat
	/// media query, and 5 to 7 are limited to cBNummer. With lDesign true it only opens the
	/// designer on cCustomList. Every path returns NIL.
	/// </summary>
	public virtual unsafe __Usual DruckeLeihliste(bool lDesign, int nListe, string cCustomList, string cBNummer, __Usual aMedienListe, __Usual cKlasse = default)
	{
		string i = "";
		int jobResult;

		string cMedienListe = "";

		string cMediumOrder = "";
		string nMediumOrder = "";
		string cMediumOrderField = "";

		string cBenutzerOrder = "";
		string nBenutzerOrder = "";
		string cBenutzerOrderField = "";

		string nMediumOrder2 = "";
		string cMediumOrderField2 = "";

		string nBenutzerOrder2 = "";
		string cBenutzerOrderField2 = "";

		psAdoRecordSet ps;
		psAdoRecordSet ps2;

		bool aufLeihliste = true;

		// Each sort key is read from the registry as a field and direction pair, and a pair is
		// used only when both parts are non-empty.
		nMediumOrder = (string)psQueryRTRegString("LEIHLISTE_SORTIERUNG_MEDIEN_REIHENFOLGE", HKEY_LOCAL_MACHINE);
		cMediumOrderField = (string)psQueryRTRegString("LEIHLISTE_SORTIERUNG_MEDIEN_FELD", HKEY_LOCAL_MACHINE);
		nBenutzerOrder = (string)psQueryRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_REIHENFOLGE", HKEY_LOCAL_MACHINE);
		cBenutzerOrderField = (string)psQueryRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_FELD", HKEY_LOCAL_MACHINE);
		nMediumOrder2 = (string)psQueryRTRegString("LEIHLISTE_SORTIERUNG_MEDIEN_REIHENFOLGE2", HKEY_LOCAL_MACHINE);
		cMediumOrderField2 = (string)psQueryRTRegString("LEIHLISTE_SORTIERUNG_MEDIEN_FELD2", HKEY_LOCAL_MACHINE);
		nBenutzerOrder2 = (string)psQueryRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_REIHENFOLGE2", HKEY_LOCAL_MACHINE);
		cBenutzerOrderField2 = (string)psQueryRTRegString("LEIHLISTE_SORTIERUNG_BENUTZER_FELD2", HKEY_LOCAL_MACHINE);

		cBNummer = AllTrim(cBNummer);
		if (IsNil(cKlasse))
		{
			cKlasse = "";
		}

		// Media fall back to ordering by MAHNHAERTE_MEDIUM, while users get no ORDER BY unless one
		// is configured. Example: field TITEL with ASC plus a second pair AUTOR DESC gives " ORDER
		// BY TITEL ASC, AUTOR DESC".
		if (Empty(nMediumOrder) || Empty(cMediumOrderField))
		{
			cMediumOrder = " ORDER BY MAHNHAERTE_MEDIUM";
		}
		else
		{
			cMediumOrder = " ORDER BY " + cMediumOrderField + " " + nMediumOrder;
		}
		if (!Empty(nBenutzerOrder) && !Empty(cBenutzerOrderField))
		{
			cBenutzerOrder = " ORDER BY " + cBenutzerOrderField + " " + nBenutzerOrder;
		}
		if (!Empty(nMediumOrder2) && !Empty(cMediumOrderField2))
		{
			cMediumOrder = cMediumOrder + ", " + cMediumOrderField2 + " " + nMediumOrder2;
		}
		if (!Empty(nBenutzerOrder2) && !Empty(cBenutzerOrderField2))
		{
			// If only the second user pair is set, it opens the clause itself instead of being
			// appended after a comma.
			cBenutzerOrder = (Empty(cBenutzerOrder) ? " ORDER BY " : cBenutzerOrder + ", ") + cBenutzerOrderField2 + " " + nBenutzerOrder2;
		}

		this.oLL = new llDrucken(new __Usual(oOwner));

		hJob = (int)ps_LlJobOpen(0);

		LlSetOption(hJob, 135, 1);
		LlSetOption(hJob, 20, 1);
		LlDefineVariableStart(hJob);

		// In design mode, or without a user number, variables are defined from a single sample
		// row, so the layout still gets the column names.
		if (lDesign || Empty(cBNummer))
		{
			ps = (psAdoRecordSet)__Usual.ToObject(getRecordset("select top(1) * from benutzer_mahnstufen"));
		}
		else
		{
			ps = (psAdoRecordSet)__Usual.ToObject(getRecordset("select * from benutzer_mahnstufen where bnummer='" + EscapeSql(AllTrim(cBNummer)) + "'"));
		}

		// Fields are always defined from one sample row of medien_meta_ausleih, even for lists 2,
		// 4 and 7, which later print rows from other views.
		ps2 = (psAdoRecordSet)__Usual.ToObject(getRecordset("SELECT top(1) * from medien_meta_ausleih"));

		oLL.LlDefineDataADO(hJob, ps, false, false);
		this.oLL.LlDefineAdditionalVariables(hJob);

		// Variables are defined before LlDefineFieldStart; the inner recordset is then passed with
		// the true flag, the same pattern feedLL follows.
		LlDefineFieldStart(hJob);
		this.oLL.LlDefineDataADO(hJob, ps2, true, false);

		/* Einstellungen, damit mehrere Datensätze (im Fall leihliste/"medien") angezeigt werden */
		switch (nListe)
		{
			case 5:
			case 6:
			case 7:
				break;
			// Lists 5, 6 and 7 skip this option, and all other lists set it.
			default:
				LlSetOption(hJob, 30, 1);
				break;
		}

		if (nListe == 8)
		{
			// Only list 8 gets the class as a variable for printing; the design path defines it
			// with a sample value instead.
			LlDefineVariableExt(hJob, "KLASSE_FUER_KLASSENLISTE", (string)cKlasse, 268435456, null);
		}

		if (!lDesign)
		{
			// A non-empty cCustomList overrides the built-in template. Lists 6 and 7 have no
			// built-in template, so without cCustomList i stays empty.
			if (!IsNil(cCustomList) && !Empty(cCustomList))
			{
				i = cCustomList;
			}
			else
			{
				if (nListe == 1)
				{
					i = (string)(GetGlobal(_dir_druckvorlagen) + @"\Leihlisten\Saeumnisliste_Benutzer.lst");
				}
				else if (nListe == 2)
				{
					i = (string)(GetGlobal(_dir_druckvorlagen) + @"\Leihlisten\Saeumnisliste_Medien.lst");
				}
				else if (nListe == 3)
				{
					i = (string)(GetGlobal(_dir_druckvorlagen) + @"\Leihlisten\Leihliste_Benutzer.lst");
				}
				else if (nListe == 4)
				{
					i = (string)(GetGlobal(_dir_druckvorlagen) + @"\Leihlisten\Leihliste_Medien.lst");
				}
				else if (nListe == 5)
				{
					i = (string)(GetGlobal(_dir_druckvorlagen) + @"\Leihlisten\Leihliste_BenutzerEinzeln.lst");
				}
				else if (nListe == 8)
				{
					i = (string)(GetGlobal(_dir_druckvorlagen) + @"\Leihlisten\Leihliste_KlasseEinzeln.lst");
				}
			}
		}

		if (lDesign)
		{
			LlDefineVariableExt(hJob, "KLASSE_FUER_KLASSENLISTE", "1a", 268435456, null);
			i = cCustomList;
			// The designer edits the file named in cCustomList, and the job is then closed without
			// printing.
			LlDefineLayout(hJob, (void*)Send(this.oOwner, "handle"), "ps-biblio 5.0 - Mahnvorlage bearbeiten", 2, i);

			LlJobClose(hJob);
			return __Usual._NIL;
		}

		// Lists 6 and 7, list 5 and all other lists each start printing with a different flag.
		// Only list 5 then shows the options dialog, and only if the start succeeded.
		if (nListe == 6 || nListe == 7)
		{
			jobResult = LlPrintStart(hJob, 2, i, 256, 0);
		}
		else if (nListe != 5)
		{
			jobResult = LlPrintStart(hJob, 2, i, 512, 0);
		}
		else
		{
			jobResult = LlPrintStart(hJob, 2, i, 2048, 0);
			if (jobResult == 0)
			{
				jobResult = LlPrintOptionsDialog(hJob, (void*)Send(this.oOwner, "handle"), "Wählen Sie ein Ziel aus...");
			}
		}

		// Any nonzero code from the start or the options dialog is shown as text and ends the job.
		if (jobResult != 0)
		{
			new dlgMemoField(new __Usual(this.oOwner), this.oLL.getFehlerText(jobResult)).Show(3);
			LlJobClose(hJob);
			return __Usual._NIL;
		}

		// XXX in the inner query is a placeholder that feedLL replaces with each outer row's
		// quoted bnummer. Lists 1, 3 and 8 use it; in the other lists the inner query is the same
		// for every outer row.
		if (nListe == 1)
		{
			jobResult = LlPrint(hJob);
			aufLeihliste = (bool)this.feedLL("select * from benutzer_mahnstufen where mahnhaerte_benutzer>0" + cBenutzerOrder, "SELECT * from medien_meta_ausleih where bnum=XXX and mahnhaerte_medium>0 AND istdauer=0" + cMediumOrder);
		}
		else if (nListe == 2)
		{
			jobResult = LlPrint(hJob);
			aufLeihliste = (bool)this.feedLL("select top(1) * from benutzer_mahnstufen " + cBenutzerOrder, "SELECT * from medien_meta_ausleih_benutzer_basics where mahnhaerte_medium>0 AND istdauer=0" + cMediumOrder);
		}
		else if (nListe == 3)
		{
			jobResult = LlPrint(hJob);
			aufLeihliste = (bool)this.feedLL("select * from benutzer_mahnstufen " + cBenutzerOrder, "SELECT * from medien_meta_ausleih where bnum=XXX" + cMediumOrder);
		}
		else if (nListe == 8)
		{
			jobResult = LlPrint(hJob);
			aufLeihliste = (bool)this.feedLL("select * from benutzer_mahnstufen WHERE KLASSE='" + EscapeSql((string)cKlasse) + "' " + cBenutzerOrder, "SELECT * from medien_meta_ausleih where bnum=XXX" + cMediumOrder);
		}
		else if (nListe == 4)
		{
			jobResult = LlPrint(hJob);
			// The outer query returns one sample user row, so the loop in feedLL runs once and
			// each media row is printed once.
			aufLeihliste = (bool)this.feedLL("select top(1) * from benutzer_mahnstufen", "select * from medien_meta_ausleih_benutzer_basics " + cMediumOrder);
		}
		else if (nListe == 5 || nListe == 6 || nListe == 7)
		{
			jobResult = LlPrint(hJob);

			// The chosen media numbers become an IN list that ends in an empty literal, so the
			// trailing comma stays valid; for example A1 and B2 give " and mnummer in
			// ('A1','B2','') ". List 5 does not use this clause.
			if (!IsNil(aMedienListe))
			{
				cMedienListe = " and mnummer in (";
				foreach (__Usual el in (__Array)aMedienListe)
				{
					cMedienListe += "'" + EscapeSql(AllTrim((string)el)) + "',";
				}

				cMedienListe += "'') ";
			}

			if (nListe == 7)
			{
				aufLeihliste = (bool)this.feedLL("select * from benutzer_mahnstufen where bnummer='" + EscapeSql(cBNummer) + "'" + cBenutzerOrder, "SELECT * from medien_meta where 1=1 " + cMedienListe + " ORDER BY TITEL ASC");
			}
			else if (nListe == 6)
			{
				aufLeihliste = (bool)this.feedLL("select * from benutzer_mahnstufen where bnummer='" + EscapeSql(cBNummer) + "'" + cBenutzerOrder, "SELECT * from medien_meta_ausleih where 1=1 AND bnum='" + EscapeSql(cBNummer) + "' " + cMedienListe + cMediumOrder);
			}
			else if (nListe == 5)
			{
				aufLeihliste = (bool)this.feedLL("select * from benutzer_mahnstufen where bnummer='" + EscapeSql(cBNummer) + "'" + cBenutzerOrder, "SELECT * from medien_meta_ausleih where bnum='" + EscapeSql(cBNummer) + "' " + cMediumOrder);
			}
		}

		// When feedLL returns false, because no rows were found or printing stopped, the job is
		// ended and its preview files are deleted without being shown.
		if (!aufLeihliste)
		{
			jobResult = LlPrintFieldsEnd(hJob);

			LlPrintEnd(hJob, 0);
			LlPreviewDeleteFiles(hJob, i, "");
			LlJobClose(hJob);

			return __Usual._NIL;
		}

		// LlPrintFieldsEnd is called again for as long as it returns -998, and only then is the
		// job ended.
		jobResult = LlPrintFieldsEnd(hJob);
		while (jobResult == -998)
		{
			jobResult = LlPrintFieldsEnd(hJob);
		}
		LlPrintEnd(hJob, 0);
		// On success the preview is shown in the owner window and its files are removed
		// afterwards; otherwise the error text is shown and the job is closed.
		if (jobResult == 0)
		{
			LlPreviewDisplay(hJob, i, "", (void*)Send(this.oOwner, "handle"));
			LlPreviewDeleteFiles(hJob, i, "");
		}
		else if (jobResult != 0)
		{
			new dlgMemoField(__Usual._NIL, this.oLL.getFehlerText(jobResult)).Show(3);
			LlJobClose(hJob);
			return __Usual._NIL;
		}
		LlJobClose(hJob);

		return __Usual._NIL;
	}

	/// <summary>
	/// Follows the same flow as DruckeLeihliste for one subscription. The abonnement row supplies
	/// the variables, and the zeitschriftenumlauf rows joined to benutzer, in orderid order, supply
	/// the fields. Design mode reads one sample subscription but still defines the fields from the
	/// circulation rows of nAboID.
	/// </summary>
	public virtual unsafe __Usual DruckeUmlaufliste(bool lDesign, __Usual nAboID)
	{
		int jobResult;

		this.oLL = new llDrucken(new __Usual(oOwner));
		hJob = (int)ps_LlJobOpen(0);

		LlSetOption(hJob, 135, 1);
		LlSetOption(hJob, 20, 1);
		LlDefineVariableStart(hJob);

		psAdoRecordSet ps;
		if (lDesign)
		{
			ps = (psAdoRecordSet)__Usual.ToObject(getRecordset("select top(1) * from abonnement a"));
		}
		else
		{
			ps = (psAdoRecordSet)__Usual.ToObject(getRecordset("select * from abonnement a where a.aboid='" + AllTrim(Str(nAboID)) + "'"));
		}

		psAdoRecordSet ps2;
		ps2 = (psAdoRecordSet)__Usual.ToObject(getRecordset("select * from zeitschriftenumlauf z join benutzer b on z.bnummer=b.bnummer where z.aboid='" + AllTrim(Str(nAboID)) + "' order by orderid asc"));

		oLL.LlDefineDataADO(hJob, ps, false, false);
		this.oLL.LlDefineAdditionalVariables(hJob);

		LlDefineFieldStart(hJob);
		this.oLL.LlDefineDataADO(hJob, ps2, true, false);

		string i;

		// Unlike DruckeLeihliste, design mode and printing both use this fixed template path.
		i = (string)(GetGlobal(_dir_druckvorlagen) + @"\Umlauflisten\Umlaufliste.lst");

		if (lDesign)
		{
			LlDefineLayout(hJob, (void*)Send(this.oOwner, "handle"), "ps-biblio 5.0 - Umlaufliste bearbeiten", 2, i);
			LlJobClose(hJob);
			return __Usual._NIL;
		}

		jobResult = LlPrintStart(hJob, 2, i, 512, 0);

		if (jobResult != 0)
		{
			new dlgMemoField(new __Usual(this.oOwner), this.oLL.getFehlerText(jobResult)).Show(3);
			LlJobClose(hJob);
			return __Usual._NIL;
		}

		jobResult = LlPrint(hJob);

		// The inner query has no XXX, so the same circulation rows are printed for each
		// subscription row returned. On false the job is ended and closed without a preview.
		if (!(bool)this.feedLL("select * from abonnement a where a.aboid='" + AllTrim(Str(nAboID)) + "'", "select * from zeitschriftenumlauf z join benutzer b on z.bnummer=b.bnummer where z.aboid='" + AllTrim(Str(nAboID)) + "' order by z.orderid asc"))
		{
			LlPrintEnd(hJob, 0);
			LlJobClose(hJob);
			return __Usual._NIL;
		}

		jobResult = LlPrintFieldsEnd(hJob);
		while (jobResult == -998)
		{
			jobResult = LlPrintFieldsEnd(hJob);
		}
		LlPrintEnd(hJob, 0);
		if (jobResult == 0)
		{
			LlPreviewDisplay(hJob, i, "", (void*)Send(this.oOwner, "handle"));
			LlPreviewDeleteFiles(hJob, i, "");
		}
		else if (jobResult != 0)
		{
			new dlgMemoField(__Usual._NIL, this.oLL.getFehlerText(jobResult)).Show(3);
			LlJobClose(hJob);
			return __Usual._NIL;
		}
		LlJobClose(hJob);

		return __Usual._NIL;
	}

	//	FeedLl
	[ClipperCallingConvention(new string[] { "cOuterQuery", "cInnerQuery" })]
	public virtual __Usual feedLL(params __Usual[] args)
	{
		// Arguments arrive by position through the Clipper calling convention, and a missing one
		// stays NIL.
		__Usual cOuterQuery = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		__Usual cInnerQuery = (args != null && args.Length >= 2) ? args[1] : __Usual._NIL;
		int llResult = 0;
		psAdoRecordSet i;
		int iResult;
		string cBNummer = "";
		psAdoRecordSet ps2 = null;
		int nDatensaetze;

		i = (psAdoRecordSet)__Usual.ToObject(getRecordset(cOuterQuery));

		nDatensaetze = i.RecordCount;

		// An empty outer result shows a message and returns false, so the caller ends the job
		// without a preview.
		if (nDatensaetze == 0)
		{
			FehlerBox("Keine Datensätze für die Anfrage gefunden, die gedruckt werden könnten.");
			return false;
		}

		i.MoveFirst();

		iResult = 1;

		logWrite("OUTER: " + cOuterQuery);

		bool lDone = false;

		while (!i.EOF && !lDone)
		{
			// Each outer row is defined again as variables before its inner rows print, so the
			// layout shows the values of the current row.
			this.oLL.LlDefineDataADO(hJob, i, false, false);

			// Without a bnummer column the placeholder becomes '' and the inner query matches an
			// empty user number.
			if (i.existsField(_bnummer))
			{
				cBNummer = AllTrim((string)i.FieldGet(_bnummer));
				logWrite("CBNUMMER fieldget: " + cBNummer);
			}
			else
			{
				cBNummer = "";
				logWrite("CBNUMMER leer: " + cBNummer);
			}

			logWrite("INNER: " + cInnerQuery);

			ps2 = (psAdoRecordSet)__Usual.ToObject(getRecordset(StrTran(cInnerQuery, "XXX", "'" + EscapeSql(cBNummer) + "'")));

			// An outer row with no inner rows is skipped. If it is the only outer row, a message
			// is shown and false is returned instead.
			if (ps2.RecordCount == 0)
			{
				if (nDatensaetze == 1)
				{
					FehlerBox("Benutzer hat keine Medien ausgeliehen.");
					return false;
				}
				i.MoveNext();
				continue;
			}

			ps2.MoveFirst();
			while (!ps2.EOF)
			{
				// For each inner row the method forces a collection, defines the row as fields and
				// prints it.
				CollectForced();
				this.oLL.LlDefineDataADO(hJob, ps2, true, false);
				llResult = LlPrintFields(hJob);

				// On -99 the job is closed here and false is returned, which sends the caller into
				// its no-preview path.
				if (llResult == -99)
				{
					LlJobClose(hJob);
					return false;
				}
				// While LlPrintFields returns -998, LlPrint is called and the same row is printed
				// again until another code comes back.
				while (llResult == -998)
				{
					llResult = LlPrint(hJob);
					llResult = LlPrintFields(hJob);
				}
				ps2.MoveNext();
			}

			iResult = iResult + 1;
			// llResult holds the code of the last inner row. Any nonzero value stops the outer
			// loop after this row and makes the method return false.
			if (llResult != 0)
			{
				lDone = true;
				logWrite("Druckvorgang abgebrochen: " + Str(llResult));
				FehlerBox("Druckvorgang abgebrochen. Fehler: " + Str(llResult));
			}
			i.MoveNext();
		}
		if (lDone)
		{
			return false;
		}

		return true;
	}

	[ClipperCallingConvention(new string[] { "oOwner" })]
	public llLeihliste(params __Usual[] args)
	{
		__Usual owner = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		this.oOwner = __Usual.ToObject(owner);
	}

	/// <summary>
	/// Doubles each single quote so the value can sit inside a quoted SQL literal; for example a'b
	/// becomes a''b. A null is returned unchanged.
	/// </summary>
	private static string EscapeSql(string cValue)
	{
		return cValue == null ? cValue : cValue.Replace("'", "''");
	}
}

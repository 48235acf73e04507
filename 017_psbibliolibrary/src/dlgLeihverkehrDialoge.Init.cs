/*
 * Constructs the smaller dialogs of the loan desk in code and adds a multi-select helper to the
 * loan list. Most dialogs take the owner as the first argument through Dialoghilfe.Argument,
 * create their controls with fixed IDs and positions, set their size, and then call PostInit with
 * the owner and, where present, the second argument. dlgKonto and dlgGebuehrenProtokoll read their
 * data in the constructor with parameterised commands built through dbAusleih, keyed by the
 * trimmed user number, and each keeps a dbGebuehren server. dlgVormerkung_vo reads dEarliestDate
 * only after PostInit has run.
 */
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static c.Functions;
using Usual = XSharp.__Usual;

// Init of the dialogs around the loan desk: multi-match list, message, reservation date, reader account and fee log,
// and the list view's selected items.

public partial class livLeihverkehr
{
	/// <summary>Alle markierten Einträge der Liste (ListViewItem) in ihrer Reihenfolge.</summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual Usual GetAllSelectedItems(params Usual[] args)
	{
		// The array is filled in list order and stays empty when ItemCount is 0 or no item is
		// selected.
		var aItems = new __Array();
		for (int i = 1; i <= (int)ItemCount; i++)
		{
			// The last argument is a zero-based index, so the one-based loop counter is shifted
			// down by one.
			Usual oItem = GetNextItem(0, Usual._NIL, Usual._NIL, Usual._NIL, Usual._NIL, i - 1);
			// Selected is read late-bound from each item.
			if ((bool)IVarGet(__Usual.ToObject(oItem), "Selected"))
			{
				AAdd(aItems, oItem);
			}
		}
		return aItems;
	}
}

public partial class dlgMultiMatch
{
	/// <summary>Auswahl aus mehreren Treffern: aFunde ist {{Anzeigetext, Schlüssel}, ...}; nErgebnis ist die gewählte Zeile (-1: keine).</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "aFunde" })]
	public dlgMultiMatch(params Usual[] args) : base()
	{
		// The base constructor gets no owner, so the owner is kept in oParent here.
		this.oParent = __Usual.ToObject(Dialoghilfe.Argument(args, 0));
		this.Caption = "Mehrere Treffer";
		oDClstFoundMedien = new ListBox(this, 500, new Point(8, 8), new Dimension(520, 220));
		oDClstFoundMedien.HyperLabel = new HyperLabel(new __Symbol("lstFoundMedien"), "", "", "");
		oCCpshOK = Dialoghilfe.Knopf(this, 501, 340, 236, "pshOK", "OK");
		oCCpshAbbrechen = Dialoghilfe.Knopf(this, 502, 440, 236, "pshAbbrechen", "Abbrechen");
		// A second argument that is not an array is treated as an empty hit list.
		__Array aFunde = Dialoghilfe.Argument(args, 1).IsArray ? (__Array)Dialoghilfe.Argument(args, 1) : new __Array();
		foreach (Usual aZeile in aFunde)
		{
			// Only element 0 of each row, the display text, goes into the list box, so every row
			// must itself be an array; the keys stay in aFunde.
			oDClstFoundMedien.AddItem(((__Array)aZeile)[0]);
		}
		if (ALen(aFunde) > 0)
		{
			// The first hit is preselected whenever there is one; CurrentItemNo counts from 1.
			oDClstFoundMedien.CurrentItemNo = 1;
		}
		// Stays -1 until a handler stores a choice.
		_nErgebnis = -1;
		this.Size = new Dimension(540, 270);
		// PostInit receives only the owner; the hit list has already been consumed above.
		this.PostInit(Dialoghilfe.Argument(args, 0));
	}
}

public partial class dlgNLeihverkehrMessage_vo
{
	[ClipperCallingConvention(new string[] { "oOwner" })]
	public dlgNLeihverkehrMessage_vo(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgNLeihverkehrMessage", true)
	{
		this.Caption = "Meldungen";
		oDCFixedText1 = new FixedText(this, 510, new Point(8, 8), new Dimension(400, 16), "Meldungen der Verbuchung:");
		// The multi-line field that takes the booking messages.
		_oDCmleText = new MultiLineEdit(this, 511, new Point(8, 28), new Dimension(400, 200));
		_oDCmleText.HyperLabel = new HyperLabel(new __Symbol("mleText"), "", "", "");
		oCCpshOK = Dialoghilfe.Knopf(this, 512, 320, 236, "pshOK", "OK");
		this.Size = new Dimension(420, 270);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual Usual pshOK(params Usual[] args)
	{
		// OK closes the dialog with result 0.
		this.EndDialog(0);
		return Usual._NIL;
	}
}

public partial class dlgVormerkung_vo
{
	/// <summary>Datum einer Vormerkung für einen späteren Zeitpunkt; uExtra ist das früheste Datum (Rückgabefrist).</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgVormerkung_vo(params Usual[] args) : base(Dialoghilfe.Argument(args, 0), "dlgVormerkung", true)
	{
		this.Caption = "Vormerkung";
		oDCfixWhiteSpace = new FixedText(this, 520, new Point(0, 0), new Dimension(400, 40), "");
		oDCfixCaption = new FixedText(this, 521, new Point(8, 4), new Dimension(380, 16), "Vormerkung für einen späteren Zeitpunkt");
		oDCfixBeschreibung = new FixedText(this, 522, new Point(8, 22), new Dimension(380, 16), "");
		oDCfrm1 = new GroupBox(this, 523, new Point(8, 44), new Dimension(380, 200), "Datum");
		oDCcalCalendar = new dlgVormerkungMonthCalendarControl(this, 524, new Point(16, 64), new Dimension(200, 160));
		oDCcalCalendar.HyperLabel = new HyperLabel(new __Symbol("calCalendar"), "", "", "");
		oDCfixEinzahlung = new FixedText(this, 525, new Point(230, 64), new Dimension(150, 16), "Vormerken ab:");
		oDCsleDatum = new DateTimePicker(this, 526, new Point(230, 84), new Dimension(120, 22));
		oDCsleDatum.HyperLabel = new HyperLabel(new __Symbol("sleDatum"), "", "", "");
		oDCtxtKonto = new FixedText(this, 527, new Point(230, 110), new Dimension(150, 16), "");
		oCCpshOK = Dialoghilfe.Knopf(this, 528, 200, 252, "pshOK", "OK");
		oCCpshAbbrechen = Dialoghilfe.Knopf(this, 529, 300, 252, "pshAbbrechen", "Abbrechen");
		// The date picker and dVormerkDatum both start at tomorrow, since Today() + 1 adds one
		// day.
		oDCsleDatum.SelectedDate = Today() + 1;
		dVormerkDatum = Today() + 1;
		this.Size = new Dimension(400, 290);
		// PostInit receives uExtra, the earliest allowed date.
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
		// Only a non-empty date later than today replaces dVormerkDatum. Example: a return
		// deadline ten days ahead becomes dVormerkDatum, while this constructor leaves the picker
		// showing tomorrow.
		if (!dEarliestDate.IsEmpty && dEarliestDate > Today())
		{
			dVormerkDatum = dEarliestDate;
		}
	}
}

public partial class dlgKonto
{
	/// <summary>Konto des Benutzers cBNummer: Einzahlung, Belastung oder Jahresgebühr; das Protokoll seiner Gebühren.</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "cBNummer" })]
	public dlgKonto(params Usual[] args) : base()
	{
		this.oParent = __Usual.ToObject(Dialoghilfe.Argument(args, 0));
		// Stored trimmed, so the query below and the caption of the name line both use the bare
		// number.
		cBNummer = AllTrim(AsString(Dialoghilfe.Argument(args, 1)));
		// The number is bound as a ?-parameter by dbAusleih.Befehl rather than pasted into the
		// SQL, and getRecordset opens the command.
		oRecordset = (psAdoRecordSet)__Usual.ToObject(getRecordset(new Usual((object)dbAusleih.Befehl("SELECT * FROM benutzer WHERE BNUMMER=?", new object[] { cBNummer }))));
		oGebuehrenServer = new dbGebuehren();

		this.Caption = "Konto";
		oDCfixWhiteSpace = new FixedText(this, 530, new Point(0, 0), new Dimension(380, 40), "");
		oDCfixCaption = new FixedText(this, 531, new Point(8, 4), new Dimension(360, 16), "Benutzerkonto");
		oDCfixBeschreibung = new FixedText(this, 532, new Point(8, 22), new Dimension(360, 16), "Einzahlung (positiv) oder Belastung (negativ) buchen.");
		oDCfrm1 = new GroupBox(this, 533, new Point(8, 44), new Dimension(360, 130), "");
		oDCtxtBenutzer = new FixedText(this, 534, new Point(16, 60), new Dimension(100, 16), "Benutzer:");
		oDCfixBenutzer = new FixedText(this, 535, new Point(120, 60), new Dimension(240, 16), "");
		oDCtxtKonto = new FixedText(this, 536, new Point(16, 80), new Dimension(100, 16), "Kontostand:");
		oDCfixKontostand = new FixedText(this, 537, new Point(120, 80), new Dimension(100, 16), "");
		// Both currency labels show the same global currency text, converted with AsString.
		oDCtxtWaehrung1 = new FixedText(this, 538, new Point(224, 80), new Dimension(40, 16), AsString(brirevex.Functions.GetGlobal(m._waehrung)));
		oDCfixEinzahlung = new FixedText(this, 539, new Point(16, 104), new Dimension(100, 16), "Betrag:");
		oDCsleEinzahlung = new sleSelnovio(this, 540, new Point(120, 102), new Dimension(100, 20));
		oDCsleEinzahlung.HyperLabel = new HyperLabel(new __Symbol("sleEinzahlung"), "", "", "");
		oDCtxtWaehrung2 = new FixedText(this, 541, new Point(224, 104), new Dimension(40, 16), AsString(brirevex.Functions.GetGlobal(m._waehrung)));
		oDCchkJahresgebuehr = new CheckBox(this, 542, new Point(16, 134), new Dimension(240, 18), "Jahresgebühr");
		oDCchkJahresgebuehr.HyperLabel = new HyperLabel(new __Symbol("chkJahresgebuehr"), "Jahresgebühr", "", "");
		oCCpshProtokoll = Dialoghilfe.Knopf(this, 543, 8, 184, "pshProtokoll", "Protokoll");
		oCCpshOK = Dialoghilfe.Knopf(this, 544, 180, 184, "pshOK", "OK");
		oCCpshAbbrechen = Dialoghilfe.Knopf(this, 545, 280, 184, "pshAbbrechen", "Abbrechen");
		// Name and balance are filled only when the number matches a user; otherwise both labels
		// stay empty. The name reads first name, last name and the number in brackets.
		if (oRecordset.RecordCount > 0)
		{
			oDCfixBenutzer.CurrentText = AllTrim(AsString(oRecordset.FieldGet(m._vorname))) + " " + AllTrim(AsString(oRecordset.FieldGet(m._nachname))) + " (" + cBNummer + ")";
			// The balance is formatted by toSQLDecimalString.
			oDCfixKontostand.CurrentText = toSQLDecimalString(oRecordset.FieldGet(m._konto));
		}
		this.Size = new Dimension(380, 220);
		// PostInit receives the owner and the user number.
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
	}
}

public partial class dlgGebuehrenProtokoll
{
	/// <summary>Die Gebühren des Benutzers cBNummer (Tabelle GEBUEHREN), neueste zuerst.</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "cBNummer" })]
	public dlgGebuehrenProtokoll(params Usual[] args) : base()
	{
		this.oParent = __Usual.ToObject(Dialoghilfe.Argument(args, 0));
		cBNummer = AllTrim(AsString(Dialoghilfe.Argument(args, 1)));
		this.Caption = "Gebührenprotokoll " + cBNummer;
		oDCFixedText1 = new FixedText(this, 550, new Point(8, 8), new Dimension(500, 16), "Gebühren und Zahlungen:");
		oDClivGebuehren = new ListView(this, 551, new Point(8, 28), new Dimension(560, 260));
		oDClivGebuehren.HyperLabel = new HyperLabel(new __Symbol("livGebuehren"), "", "", "");
		// Each pair is a column symbol and its heading; the first column is keyed BNUMMER but
		// shows the date.
		string[,] aSpalten = { { "BNUMMER", "Datum" }, { "VORGANG", "Vorgang" }, { "GEBUEHR", "Betrag" }, { "KONTONEU", "Kontostand" }, { "MNUMMER", "M-Nr." }, { "KOMMENTAR", "Kommentar" } };
		for (int i = 0; i < aSpalten.GetLength(0); i++)
		{
			// Each column is created 12 wide.
			oDClivGebuehren.AddColumn(new Usual((object)new ListViewColumn(12, new Usual((object)new HyperLabel(new __Symbol(aSpalten[i, 0]), aSpalten[i, 1])))));
		}
		oCCpshDelete = Dialoghilfe.Knopf(this, 552, 8, 296, "pshDelete", "Löschen");
		oCCpshDetails = Dialoghilfe.Knopf(this, 553, 108, 296, "pshDetails", "Details");
		oCCpshOK = Dialoghilfe.Knopf(this, 554, 468, 296, "pshOK", "OK");
		oGebuehrenServer = new dbGebuehren();
		// Ordered newest first; entries on the same day show the higher RECID first.
		Xs2Ado.AdoRecordSet oRS = dbAusleih.Abfrage("SELECT RECID, DATUM, VORGANG, GEBUEHR, KONTONEU, MNUMMER, KOMMENTAR FROM gebuehren WHERE BNUMMER=? ORDER BY DATUM DESC, RECID DESC", cBNummer);
		while (!oRS.EOF)
		{
			var oItem = new ListViewItem();
			// The BNUMMER column carries the date as text and the fee row's RECID as its value,
			// which is what ties a list item back to its GEBUEHREN row.
			oItem.SetText(DToC(dbAusleih.AlsDatum(oRS.FieldGet("DATUM"))), m._bnummer);
			oItem.SetValue(oRS.FieldGet("RECID"), m._bnummer);
			// A VORGANG that is not numeric counts as 0 and is shown as "Vorgang 0".
			oItem.SetText(VorgangText(IsNumeric(oRS.FieldGet("VORGANG")) ? (int)oRS.FieldGet("VORGANG") : 0), new __Symbol("VORGANG"));
			oItem.SetText(toSQLDecimalString(oRS.FieldGet("GEBUEHR")), new __Symbol("GEBUEHR"));
			oItem.SetText(toSQLDecimalString(oRS.FieldGet("KONTONEU")), new __Symbol("KONTONEU"));
			oItem.SetText(AllTrim(AsString(oRS.FieldGet("MNUMMER"))), new __Symbol("MNUMMER"));
			oItem.SetText(AllTrim(AsString(oRS.FieldGet("KOMMENTAR"))), new __Symbol("KOMMENTAR"));
			oDClivGebuehren.AddItem(new Usual((object)oItem));
			oRS.MoveNext();
		}
		// The recordset is closed only after every row has been copied into the list view.
		oRS.Close();
		this.Size = new Dimension(580, 330);
		this.PostInit(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1));
	}

	// Vorgang der GEBUEHREN: 1 Leihgebühr, 3 Vormerkgebühr, 4 Verlängerung, 5 Einzahlung, 6 Belastung, 7 Verzugsgebühr, 11 Jahresgebühr
	public static string VorgangText(int nVorgang)
	{
		// Codes without a case, such as 2, 8, 9 or 10, fall to the default; for example, 9 gives
		// "Vorgang 9".
		switch (nVorgang)
		{
			case 1: return "Leihgebühr";
			case 3: return "Vormerkgebühr";
			case 4: return "Verlängerung";
			case 5: return "Einzahlung";
			case 6: return "Belastung";
			case 7: return "Verzugsgebühr";
			case 11: return "Jahresgebühr";
			default: return "Vorgang " + nVorgang.ToString();
		}
	}
}

namespace galmeto.biblio
{
	public partial class dlgKalender
	{
		[ClipperCallingConvention(new string[] { "oOwner" })]
		public dlgKalender(params Usual[] args) : base()
		{
			this.oParent = __Usual.ToObject(Dialoghilfe.Argument(args, 0));
			this.Caption = "Kalender";
			oDCfixHeadline = new FixedText(this, 560, new Point(8, 4), new Dimension(300, 16), "");
			oDCfixBeschreibung = new FixedText(this, 561, new Point(8, 22), new Dimension(300, 32), "");
			oDCtxt1 = new FixedText(this, 562, new Point(8, 60), new Dimension(80, 16), "Datum:");
			oDCSingleLineEdit1 = new SingleLineEdit(this, 563, new Point(90, 58), new Dimension(100, 20));
			oDCSingleLineEdit1.HyperLabel = new HyperLabel(new __Symbol("SingleLineEdit1"), "", "", "");
			// The date field starts with today's date, formatted by DToC.
			oDCSingleLineEdit1.CurrentText = DToC(Today());
			oDCCalendarControl = new CalendarControl(this, 567, new Point(8, 130), new Dimension(210, 180));
			oCCpshUebernehmen = Dialoghilfe.Knopf(this, 564, 200, 58, "pshUebernehmen", "Übernehmen");
			oCCpshSchliessen = Dialoghilfe.Knopf(this, 565, 120, 90, "pshSchliessen", "OK");
			oCCpshAbbrechen = Dialoghilfe.Knopf(this, 566, 220, 90, "pshAbbrechen", "Abbrechen");
			this.Size = new Dimension(320, 130);
			this.PostInit(Dialoghilfe.Argument(args, 0));
		}
	}

	public partial class dlgBenutzerInaktiv
	{
		[ClipperCallingConvention(new string[] { "oOwner" })]
		public dlgBenutzerInaktiv(params Usual[] args) : base(args)
		{
			this.Caption = "Inaktive Benutzer";
			oDCfixHeadline.CurrentText = "Inaktive Benutzer";
			oDCfixBeschreibung.CurrentText = "Benutzer, die seit diesem Datum nichts ausgeliehen haben und vorher angemeldet wurden.";
		}
	}

	public partial class dlgBenutzerSuchen
	{
		[ClipperCallingConvention(new string[] { "oOwner" })]
		public dlgBenutzerSuchen(params Usual[] args) : base()
		{
			this.oParent = __Usual.ToObject(Dialoghilfe.Argument(args, 0));
			this.Caption = "Benutzer suchen";
			oDCfixCaption = new FixedText(this, 570, new Point(8, 4), new Dimension(320, 16), "Benutzer suchen");
			oDCfixBeschreibung = new FixedText(this, 571, new Point(8, 22), new Dimension(320, 16), "Ausweisnummer scannen oder Nachnamen eingeben.");
			oDCtxt1 = new FixedText(this, 572, new Point(8, 50), new Dimension(120, 16), "B.-Nr./Nachname:");
			oDCsleBNummer = new sleEndeNachPictureVoll(this, 573, new Point(130, 48), new Dimension(120, 20));
			oDCsleBNummer.HyperLabel = new HyperLabel(new __Symbol("sleBNummer"), "", "", "");
			oDCtxt2 = new FixedText(this, 574, new Point(8, 74), new Dimension(320, 16), "");
			oCCpshOK = Dialoghilfe.Knopf(this, 575, 130, 100, "pshOK", "OK");
			oCCpshAbbrechen = Dialoghilfe.Knopf(this, 576, 230, 100, "pshAbbrechen", "Abbrechen");
			oBenutzerServer = new dbBenutzer();
			// The result stays empty until a user has been chosen.
			_result = "";
			this.Size = new Dimension(340, 140);
			this.PostInit(Dialoghilfe.Argument(args, 0));
		}
	}
}

namespace ps_biblio_library
{
	public partial class dlgSperren
	{
		/// <summary>Sperren und Entsperren: Sperrart 1 "gesperrt bis" bzw. 2 "gesperrt ab" (SPERRUNG 1 bzw. 9) und das Datum.</summary>
		[ClipperCallingConvention(new string[] { "oOwner" })]
		public dlgSperren(params Usual[] args) : base()
		{
			this.oParent = __Usual.ToObject(Dialoghilfe.Argument(args, 0));
			this.Caption = "Benutzer sperren";
			oDCfixBeschreibung = new FixedText(this, 580, new Point(8, 4), new Dimension(360, 16), "Ausweisnummer scannen oder Nachnamen eingeben.");
			oDCtxt1 = new FixedText(this, 581, new Point(8, 30), new Dimension(120, 16), "B.-Nr./Nachname:");
			oDCsleBNummer = new SLEBNUMMER(this, 582, new Point(130, 28), new Dimension(120, 20));
			oDCsleBNummer.HyperLabel = new HyperLabel(new __Symbol("sleBNummer"), "", "", "");
			oCCpshBOk = Dialoghilfe.Knopf(this, 583, 260, 28, "pshBOk", "OK");
			oDCfrm1 = new GroupBox(this, 584, new Point(8, 56), new Dimension(360, 130), "Benutzer");
			oDCtxtBnummer = new FixedText(this, 585, new Point(16, 74), new Dimension(80, 16), "B.-Nr.:");
			oDCfixBNummer = new FixedText(this, 586, new Point(100, 74), new Dimension(200, 16), "");
			oDCfixName = new FixedText(this, 587, new Point(100, 92), new Dimension(260, 16), "");
			oDCtxtGebdat = new FixedText(this, 588, new Point(16, 110), new Dimension(80, 16), "Geb.-Datum:");
			oDCfixGebDat = new FixedText(this, 589, new Point(100, 110), new Dimension(120, 16), "");
			oDCtxt4 = new FixedText(this, 590, new Point(16, 134), new Dimension(80, 16), "Gesperrt");
			oDCcmbAbBis = new ComboBox(this, 591, new Point(100, 132), new Dimension(60, 60));
			oDCcmbAbBis.HyperLabel = new HyperLabel(new __Symbol("cmbAbBis"), "", "", "");
			// The third AddItem argument is the value stored with each entry: "bis" carries 1 and
			// "ab" carries 9.
			oDCcmbAbBis.AddItem("bis", 0, 1);
			oDCcmbAbBis.AddItem("ab", 0, 9);
			oDCtxt13 = new FixedText(this, 592, new Point(164, 134), new Dimension(20, 16), "");
			oDCsleSperrdatum = new sleSelnovio(this, 593, new Point(190, 132), new Dimension(100, 20));
			oDCsleSperrdatum.HyperLabel = new HyperLabel(new __Symbol("sleSperrdatum"), "", "", "");
			oCCpshSperren = Dialoghilfe.Knopf(this, 594, 8, 196, "pshSperren", "Sperren");
			oCCpshAufheben = Dialoghilfe.Knopf(this, 595, 98, 196, "pshAufheben", "Aufheben");
			oCCpshAendern = Dialoghilfe.Knopf(this, 596, 188, 196, "pshAendern", "Ändern");
			oCCpshAbbrechen = Dialoghilfe.Knopf(this, 597, 278, 196, "pshAbbrechen", "Schließen");
			this.Size = new Dimension(380, 230);
			this.PostInit(Dialoghilfe.Argument(args, 0));
			// The search state is set only after PostInit has run.
			EnableSuche();
		}
	}
}

public partial class ccImage
{
	/// <summary>Bild in den Rahmen einpassen (TRUE) oder mit Zoom zeigen; der Leihverkehr zeigt das Benutzerfoto mit Zoom.</summary>
	public virtual Usual ImageFit { get; set; } = true;

	/// <summary>Vergrößerung des Bildes (1 = Originalgröße).</summary>
	public virtual Usual Zoom { get; set; } = 1;
}

/*
 * Shows one medium's details in a dialog and answers its four buttons. The two text buttons open a
 * modeless viewer holding cInhalt or cKurzbeschreibung. OK closes the dialog. The loan button
 * queries AUSLEIH and BENUTZER for cMNUMMER and reports the borrower, the return date and the
 * count of status-2 rows in one message box.
 */
#pragma warning disable 1591, 219, 162

using System;
using XSharp;
using VO;
using Functions = c.Functions;

namespace ps_biblio_library
{

public partial class dlgRecherche_Detailansicht_vo : dlgWindow
{
  private const int SHOW_MODELESS = 3;

  protected PushButton oCCpshOK;
  protected PushButton oCCpshWerHat;
  protected PushButton oCCpshKurzbeschreibung;
  protected PushButton oCCpshInhaltsangabe;
  protected FixedText oDCfixWhiteSpace;
  protected FixedText oDCfixBlueSpace;
  protected FixedText oDCtext0;
  protected FixedText oDCfixAutor1;
  protected FixedText oDCfixAutor2;
  protected FixedText oDCfixAutor3;
  protected FixedText oDCfixAutor4;
  protected FixedText oDCfixAutor5;
  protected FixedText oDCfixAutor6;
  protected FixedText oDCfixFixBis;
  protected FixedText oDCfixAutor8;
  protected FixedText oDCfixAutor9;
  protected FixedText oDCfixTitel;
  protected FixedText oDCfixAutor;
  protected FixedText oDCfixVerlag;
  protected FixedText oDCfixUmfang;
  protected FixedText oDCfixISBN;
  protected FixedText oDCfixSignatur;
  protected FixedText oDCfixSachgruppe;
  protected FixedText oDCfixStatus;
  protected FixedText oDCfixBis;
  protected FixedText oDCfixZweigstelle;
  protected FixedText oDCfixStandort;
  protected FixedText oDCfixStatistikGruppe;
  protected FixedText oDCfixAutor7;
  protected FixedText oDCfixAutor10;
  protected FixedText oDCfixMedientyp;
  protected FixedText oDCfixAutor11;
  protected FixedText oDCfixEJahr;
  protected ccImage oDCccImage;
  protected FixedText oDCfixZusatz;
  protected FixedText oDCfixAutor12;
  protected psAdoServer oServer;
  /// <summary>
  /// Read by the button handlers: the two texts fill the viewer dialogs, and the media number
  /// drives the loan query.
  /// </summary>
  protected string cKurzbeschreibung;
  protected string cInhalt;
  protected string cMNUMMER;


  [XSharp.Internal.ClipperCallingConvention(new string[] { })]
  public virtual __Usual pshInhaltsangabe(params __Usual[] a)
  {
	// Reuses dlgUmstellung_Duplikate_vo, owned by this window, as a text viewer: its multi-line
	// edit gets the text, and the caption names what is shown.
	dlgUmstellung_Duplikate_vo oInh;
	oInh = new dlgUmstellung_Duplikate_vo(new __Usual(this));

	oInh.oDCmleText.CurrentText = cInhalt;
	oInh.Caption = "Inhaltsangabe";
	oInh.Show(SHOW_MODELESS);


	return default(__Usual);
  }


  [XSharp.Internal.ClipperCallingConvention(new string[] { })]
  public virtual __Usual pshKurzbeschreibung(params __Usual[] a)
  {
	dlgUmstellung_Duplikate_vo oKbsc;
	oKbsc = new dlgUmstellung_Duplikate_vo(new __Usual(this));
	// Same viewer as pshInhaltsangabe, filled with cKurzbeschreibung instead.
	oKbsc.oDCmleText.CurrentText = cKurzbeschreibung;
	oKbsc.Caption = "Kurzbeschreibung";
	oKbsc.Show(SHOW_MODELESS);
	return default(__Usual);
  }


  [XSharp.Internal.ClipperCallingConvention(new string[] { })]
  public virtual __Usual pshOK(params __Usual[] a)
  {
	this.EndDialog();
	return default(__Usual);
  }


  [XSharp.Internal.ClipperCallingConvention(new string[] { })]
  public virtual __Usual pshWerHat(params __Usual[] a)
  {
	psAdoRecordSet oAusleih;
	psAdoRecordSet oVormerkung;
	// Doubles single quotes so the number stays inside the quoted SQL literals below, e.g. A'1
	// becomes A''1. A null number becomes an empty string.
	string cMnr = (cMNUMMER ?? "").Replace("'", "''");

	// Loans are rows with ASTATUS 1 or 3, joined to the borrower. The second query counts rows
	// with ASTATUS 2, which the message reports as reservations.
	oAusleih = (psAdoRecordSet)__Usual.ToObject(Functions.getRecordset((__Usual)("SELECT VORNAME, NACHNAME, KLASSE, BNUMMER, RDATUM, ASTATUS FROM BENUTZER B JOIN AUSLEIH A ON B.BNUMMER=A.BNUM WHERE (A.ASTATUS=1 OR A.ASTATUS=3) AND A.MNUM='" + cMnr + "'")));
	oVormerkung = (psAdoRecordSet)__Usual.ToObject(Functions.getRecordset((__Usual)("SELECT COUNT(*) as anzahl FROM AUSLEIH WHERE MNUM='" + cMnr + "' AND ASTATUS=2")));

	// With no loan row, the handler shows an info message and returns before any field is read.
	if (oAusleih.RecordCount == 0)
	{
		FabTools.Functions.FabMessageInfo("Medium ist derzeit nicht verliehen.", "Wer hat?");
		return default(__Usual);
	}

	// Fields come from the recordset's current row, so if several rows match, only one borrower is
	// reported. A class that trims to empty drops the Klasse line; otherwise the untrimmed value
	// is printed.
	string cKlasse = XSharp.Core.Functions.AllTrim((string)oAusleih.FieldGet(new __Symbol("KLASSE")));

	// COUNT(*) gives one row, so the count part appears only when ANZAHL is above 0. Str pads the
	// number and AllTrim strips the padding, e.g. 2 gives "Es liegen 2 Vormerkungen vor."
	FabTools.Functions.FabMessageInfo("Das Medium ist ausgeliehen an:\r\n\r\n" + XSharp.Core.Functions.AllTrim((string)oAusleih.FieldGet(new __Symbol("NACHNAME"))) + ", " + XSharp.Core.Functions.AllTrim((string)oAusleih.FieldGet(new __Symbol("VORNAME"))) + "\r\n"
					 + (!XSharp.RT.Functions.Empty(cKlasse) ? "\r\nKlasse: " + (string)oAusleih.FieldGet(new __Symbol("KLASSE")) + "\r\n" : "") + "\r\n"
					 + "Voraussichtliche Rückgabe am: " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.DToC((__Date)oAusleih.FieldGet(new __Symbol("RDATUM"))))
					 + (oVormerkung.RecordCount > 0 && oVormerkung.FieldGet(new __Symbol("ANZAHL")) > 0 ? "\r\n\r\nAchtung! Es liegen " + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(oVormerkung.FieldGet(new __Symbol("ANZAHL")))) + " Vormerkungen vor." : ""), "Wer hat?");

	return default(__Usual);
  }
}
}

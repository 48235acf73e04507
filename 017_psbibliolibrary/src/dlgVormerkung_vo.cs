/*
 * Reservation-date dialog in which a date picker and a month calendar mirror each other and both
 * update dVormerkDatum. PostInit can set an earliest allowed date. pshOK closes with result 0 only
 * for a date that is valid, not before that earliest date and strictly after today; cancel closes
 * with -1.
 */
using VO;
using XSharp;
using static c.Functions;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public partial class dlgVormerkung_vo : dlgStandard
{
	public VO.PushButton oCCpshOK;
	public VO.PushButton oCCpshAbbrechen;
	public VO.FixedText oDCfixEinzahlung;
	public VO.FixedText oDCtxtKonto;
	public VO.GroupBox oDCfrm1;
	public VO.FixedText oDCfixWhiteSpace;
	public VO.FixedText oDCfixCaption;
	public VO.FixedText oDCfixBeschreibung;
	public dlgVormerkungMonthCalendarControl oDCcalCalendar;
	public VO.DateTimePicker oDCsleDatum;
	public __Date dVormerkDatum;
	public __Date dEarliestDate;

	[XSharp.Internal.ClipperCallingConvention( new string[]{} )]
	public override __Usual DateTimeSelectionChanged(params __Usual[] a)
	{
		// Each selection handler copies the new value to the other control, so the two never show
		// different dates.
		this.oDCcalCalendar.Value = this.oDCsleDatum.SelectedDate;
		dVormerkDatum = (__Date)this.oDCsleDatum.SelectedDate;

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention( new string[]{} )]
	public override __Usual MonthCalSelectionChanged(params __Usual[] a)
	{
		this.oDCsleDatum.SelectedDate = this.oDCcalCalendar.Value;
		dVormerkDatum = (__Date)this.oDCcalCalendar.Value;

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention( new string[]{"oParent", "uExtra"} )]
	public override __Usual PostInit(params __Usual[] a)
	{
		int nParCount = a != null ? a.Length : 0;
		__Usual uExtra = nParCount >= 2 ? a[1] : __Usual._NIL;

		this.oDCfixBeschreibung.CurrentText = "Ab wann soll dieses Medium vorgemerkt werden? Bitte geben Sie ein Datum ein.";
		// Uses uExtra to restrict the calendar to a min value
		if (!Empty(uExtra))
		{
			// An empty uExtra leaves dEarliestDate unset, so pshOK skips the earliest-date check.
			dEarliestDate = (__Date)uExtra;
			this.oDCsleDatum.SelectedDate = uExtra;
		}

		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention( new string[]{} )]
	public virtual __Usual pshAbbrechen(params __Usual[] a)
	{
		this.EndDialog(-1);
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention( new string[]{} )]
	public virtual __Usual pshOK(params __Usual[] a)
	{
		__Date dateNow = Today();
		__Date dlgDate = (__Date)this.oDCsleDatum.SelectedDate;

		if (dlgDate == __Date.NullDate())
		{
			FehlerBox("Ungültiges Datum. Bitte ein korrektes Datum im Format TT.MM.YYYY angeben.");
			return __Usual._NIL;
		}

		// If the medium is out until five days from now, a date three days from now is refused
		// here, while six days from now passes this check and the future check.
		if (!IsNil(dEarliestDate) && dlgDate < dEarliestDate)
		{
			FehlerBox("Das Medium ist noch bis mind. " + DToC(dEarliestDate) + " ausgeliehen. Bitte wählen Sie ein späteres Datum.");
			return __Usual._NIL;
		}

		// Today itself is rejected, so the earliest accepted date is tomorrow.
		if (dlgDate <= dateNow)
		{
			FehlerBox("Das gewählte Datum für eine Vormerkung muss in der Zukunft liegen.");
			return __Usual._NIL;
		}

		this.EndDialog(0);
		return __Usual._NIL;
	}
}

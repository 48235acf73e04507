using System;
using XSharp;
using VO;
using static XSharp.RT.Functions;

// The calendar's constructor (VO Init) and the painting of its days, written from the methods in CalendarControl.cs:
// a title row with the month (arrows at both ends, nHead pixels), a row of weekday names and six week rows, Sunday first
// (MouseButtonDown: column 1 holds DoW 1). Closing days (lSchliesstag: seven logics, Sunday first) and zero days
// (aNulltage: the dates of table nulltag) are drawn grey; the current day is framed (HighlightDay) and unframed again.
public unsafe partial class CalendarControl
{
	private static readonly string[] aMonate = { "Januar", "Februar", "März", "April", "Mai", "Juni", "Juli", "August", "September", "Oktober", "November", "Dezember" };
	private static readonly string[] aWochentage = { "So", "Mo", "Di", "Mi", "Do", "Fr", "Sa" };

	[XSharp.Internal.ClipperCallingConvention(new string[] { "oOwner", "xID", "oPoint", "oDimension", "kStyle", "lDataAware" })]
	public CalendarControl(params __Usual[] args) : base(args)
	{
		dCurrent = Today();
		dminDate = ConDate(1900, 1, 1);
		dmaxdate = ConDate(2099, 12, 31);
		dFirst = ConDate(Year(dCurrent), Month(dCurrent), 1);
		dLast = (__Date)LastDayofMonth(dCurrent);
		pWhite = VOWin32APILibrary.Functions.CreatePen(0, 1, 0x00FFFFFF);
		pGrey = VOWin32APILibrary.Functions.CreatePen(0, 1, 0x00808080);
		lSchliesstag = new __Array(new __Usual[] { false, false, false, false, false, false, false });
		aNulltage = Nulltage();
		lMoveDayMethod = !IsNil(Owner) && IsMethod(Owner, "DateChanged");
		Ausmessen();
	}

	/// <summary>The grid's corners from the control's size: title row nHead pixels high, 7 columns, 7 rows.</summary>
	private void Ausmessen()
	{
		Dimension oSize = __Usual.ToObject(Size) as Dimension;
		int nW = oSize != null ? (int)oSize.Width : 0;
		int nH = oSize != null ? (int)oSize.Height : 0;
		nW = nW > 0 ? nW : 210;
		nH = nH > 0 ? nH : 180;
		x1 = 0; y1 = 0; x2 = nW - 1; y2 = nH - 1;
		nHead = 26;
		l = 2; t = nHead; r = nW - 3; b = nH - 3;
		nWidth = r - l;
		nHeight = b - t;
	}

	/// <summary>The dates of table nulltag (days the library is closed), read over the open global connection; none without one.</summary>
	private static __Array Nulltage()
	{
		__Array a = new __Array();
		if (!(__Usual.ToObject(brirevex.Functions.GetGlobal(new __Symbol("ADOCONNECTION"))) is Xs2Ado.AdoConnection oConn && oConn.State == 1))
		{
			return a;		// not connected (yet): no zero days
		}
		try
		{
			galmeto.biblio.psAdoRecordSet rs = (galmeto.biblio.psAdoRecordSet)__Usual.ToObject(c.Functions.getRecordset("SELECT datum FROM nulltag ORDER BY datum"));
			while (!(bool)rs.EOF)
			{
				__Usual d = rs.FieldGet("datum");
				if (IsDate(d)) a.Add(d);
				rs.MoveNext();
			}
			rs.Close();
		}
		catch (Exception)
		{
			// no table nulltag: no zero days
		}
		return a;
	}

	/// <summary>TRUE for a closing weekday or a zero day.</summary>
	public virtual bool IstSchliesstag(__Date dDate)
	{
		return (bool)lSchliesstag[(int)DoW(dDate) - 1] || AScan(aNulltage, dDate) > 0;
	}

	/// <summary>The cell of a day of the shown month (row 1..6 below the weekday row, column 1..7, Sunday first).</summary>
	private _winRECT Zelle(__Date dDate)
	{
		int nIdx = (int)Day(dDate) - 1 + (int)DoW(ConDate(Year(dDate), Month(dDate), 1)) - 1;
		return Zelle(nIdx / 7 + 1, nIdx % 7 + 1);
	}

	private _winRECT Zelle(int nRow, int nColumn)
	{
		_winRECT aRect;
		aRect.left = l + Convert.ToInt32((nColumn - 1) * (nWidth / 7.0)) + 2;
		aRect.right = l + Convert.ToInt32(nColumn * (nWidth / 7.0)) - 1;
		aRect.top = t + Convert.ToInt32(nRow * (nHeight / 7.0)) + 1;
		aRect.bottom = t + Convert.ToInt32((nRow + 1) * (nHeight / 7.0)) - 1;
		return aRect;
	}

	private void Schreibe(string cText, _winRECT aRect, uint nColor)
	{
		VOWin32APILibrary.Functions.SetTextColor(hDC, nColor);
		VOWin32APILibrary.Functions.DrawText(hDC, new __Psz(cText), cText.Length, &aRect, 0x25 /*DT_CENTER|DT_VCENTER|DT_SINGLELINE*/);
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual DrawDays(params __Usual[] aParams)
	{
		nMonth = (int)Month(dCurrent);
		nYear = (int)Year(dCurrent);
		nStartDay = (int)DoW(ConDate((uint)nYear, (uint)nMonth, 1));
		nNumberDays = (int)Day((__Date)LastDayofMonth(dCurrent));
		VOWin32APILibrary.Functions.SetBkMode(hDC, 1 /*TRANSPARENT*/);
		_winRECT aTitel;
		aTitel.left = 24; aTitel.top = 3; aTitel.right = r - 24; aTitel.bottom = nHead - 3;
		Schreibe(aMonate[nMonth - 1] + " " + nYear.ToString(), aTitel, 0);
		for (int i = 1; i <= 7; i++)
		{
			Schreibe(aWochentage[i - 1], Zelle(0, i), (bool)lSchliesstag[i - 1] ? 0x00808080u : 0u);
		}
		for (int nTag = 1; nTag <= nNumberDays; nTag++)
		{
			__Date dTag = ConDate((uint)nYear, (uint)nMonth, (uint)nTag);
			bool lGrau = IstSchliesstag(dTag) || dTag < dminDate || dTag > dmaxdate;
			Schreibe(nTag.ToString(), Zelle(dTag), lGrau ? 0x00808080u : 0u);
		}
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual HighlightDay(params __Usual[] aParams)
	{
		_winRECT aRect = Zelle(dCurrent);
		VOWin32APILibrary.Functions.FrameRect(hDC, &aRect, VOWin32APILibrary.Functions.GetStockObject(4 /*BLACK_BRUSH*/));
		return __Usual._NIL;
	}

	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual UnHighlightDay(params __Usual[] aParams)
	{
		_winRECT aRect = Zelle(dCurrent);
		VOWin32APILibrary.Functions.FrameRect(hDC, &aRect, VOWin32APILibrary.Functions.GetStockObject(0 /*WHITE_BRUSH*/));
		return __Usual._NIL;
	}
}

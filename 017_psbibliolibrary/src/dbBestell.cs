/*
 * Supplies order (Bestell) queries over the current psAdoServer. One method totals the ordered
 * quantity for a supplier by seeking in the LIEFERANT order and then restores the previous order
 * and record. The other lists the rows matching a filter, with the supplier name and record id
 * looked up through a dbLiefer server.
 */
using XSharp;
using XSharp.Internal;
using RT = XSharp.RT.Functions;
using Lib = c.Functions;

public class dbBestell : psAdoServer
{
	private const int DBOI_NAME = 5;

	[ClipperCallingConvention(new string[] { "nLieferant" })]
	public virtual __Usual getAnzahlBestellungen(params __Usual[] args)
	{
		__Usual nLieferant = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		string cOrd;
		int nAnz = 0;
		// Saves the active order name and record so the caller's position is unchanged after the
		// seek and scan.
		cOrd = (string)orderInfo(DBOI_NAME);
		int nRec = (int)this.RecNo;
		SetOrder("LIEFERANT");
		this.GoTop();
		this.Seek(nLieferant);
		if ((bool)Found)
		{
			// The scan stops at the first row of another supplier, because the LIEFERANT order
			// keeps one supplier's rows adjacent.
			while (nLieferant == this.FIELDGET(new __Symbol("LIEFERANT")) && !(bool)this.EoF)
			{
				nAnz = (int)(nAnz + this.FIELDGET(new __Symbol("ANZAHL")));
				this.Skip();
			}
		}
		SetOrder(cOrd);
		this.RecNo = nRec;
		return nAnz;
	}

	/// <summary>
	/// Each entry holds 12 values, with RECID both first and last and the MCODE text taken from the
	/// cMText of Lib.getMCode. The filter is cleared and dbLiefer is closed afterwards.
	/// </summary>
	[ClipperCallingConvention(new string[] { "cCondition" })]
	public virtual __Usual getBestellungen(params __Usual[] args)
	{
		__Usual cCondition = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
		__Array aValues = new __Array(new __Usual[0]);
		dbLiefer dbLiefer = new dbLiefer();
		SetFilter(cCondition);
		this.GoTop();
		while (!(bool)this.EoF)
		{
			RT.AAdd(aValues, new __Array(new __Usual[] {
				this.FIELDGET(new __Symbol("RECID")),
				this.FIELDGET(new __Symbol("ANZAHL")),
				this.FIELDGET(new __Symbol("AUTOR")),
				this.FIELDGET(new __Symbol("TITEL")),
				this.FIELDGET(new __Symbol("UTITEL")),
				this.FIELDGET(new __Symbol("BAND")),
				this.FIELDGET(new __Symbol("BESTDAT")),
				RT.IVarGet(__Usual.ToObject(Lib.getMCode((int)this.FIELDGET(new __Symbol("MCODE")))), "cMText"),
				dbLiefer.getNameByNummer(this.FIELDGET(new __Symbol("LIEFERANT"))),
				dbLiefer.getRecIDByNummer(this.FIELDGET(new __Symbol("LIEFERANT"))),
				this.FIELDGET(new __Symbol("BESTELLT")),
				this.FIELDGET(new __Symbol("RECID")) }));
			this.Skip();
		}
		clearFilter();
		dbLiefer.Close();
		return aValues;
	}
}

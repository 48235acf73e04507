/*
 * Adds and edits rows that hold a date and a trimmed description, refusing any date that
 * checkForDuplicates reports as present.
 */
using XSharp;
using Core = XSharp.Core;
using Microsoft.Win32;
using Xs2Ado;



public partial class dbNulltag : psAdoServer
{
	public virtual __Usual aendernSchliesstag(int nRecID, __Date dDatum, string cBezeichnung)
	{

		if ((bool)checkForDuplicates(m._datum, dDatum))
			return false;

		// The current row's record id is kept, so the cursor returns to that row after the target
		// row is edited.
		int nRecPos = (int)FIELDGET(m._recid);

		gotoRecID(nRecID);

		FIELDPUT(m._anlass, Core.Functions.AllTrim(cBezeichnung));
		FIELDPUT(m._datum, dDatum);

		gotoRecID(nRecPos);

		return true;
	}
	public virtual __Usual neuerSchliesstag(__Date dDatum, string cBezeichnung)
	{
		if ((bool)checkForDuplicates(m._datum, dDatum))
			return false;



		if ((bool)Append())
		{
			FIELDPUT(m._anlass, Core.Functions.AllTrim(cBezeichnung));
			FIELDPUT(m._datum, dDatum);
			Commit();
		}
		else
			return false;

		return true;

	}
}

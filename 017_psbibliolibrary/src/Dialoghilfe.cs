using XSharp;
using Usual = XSharp.__Usual;

// Helfer der ergänzten Konstruktoren (VO "Init") von 017: Argument nIndex oder NIL, Punkt und Größe, ein Control mit seinem
// HyperLabel (Name und Beschriftung, über die das Fenster es findet), ein benannter Knopf, die Zeilen einer Abfrage.
internal static class Dialoghilfe
{
	internal static Usual Argument(Usual[] args, int nIndex) => args != null && args.Length > nIndex ? args[nIndex] : Usual._NIL;

	internal static VO.Point Punkt(int x, int y) => new VO.Point(x, y);

	internal static VO.Dimension Groesse(int nBreite, int nHoehe) => new VO.Dimension(nBreite, nHoehe);

	internal static T Benannt<T>(T oControl, string cName, string cBeschriftung = "") where T : VO.Control
	{
		oControl.HyperLabel = new VO.HyperLabel(new __Symbol(cName), cBeschriftung, "", "");
		return oControl;
	}

	// ein Knopf, der die Methode cName seines Fensters aufruft
	internal static VO.PushButton Knopf(VO.Window oOwner, int nId, int x, int y, string cName, string cText, int nBreite = 90, int nHoehe = 24)
	{
		return Benannt(new VO.PushButton(oOwner, nId, Punkt(x, y), Groesse(nBreite, nHoehe), cText), cName, cText);
	}

	// die Zeilen einer Abfrage (Werte der ?-Parameter in aWerte) als Array von Arrays (Felder 1..nFelder)
	internal static __Array Zeilen(string cSQL, int nFelder, params object[] aWerte)
	{
		__Array aRet = new __Array();
		Xs2Ado.AdoRecordSet oRs = Usual.ToObject(c.Functions.getRecordset(aWerte.Length > 0 ? new Usual((object)dbAusleih.Befehl(cSQL, aWerte)) : (Usual)cSQL)) as Xs2Ado.AdoRecordSet;
		while (oRs != null && !oRs.EOF)
		{
			__Array aZeile = new __Array();
			for (int i = 0; i < nFelder; i++)
			{
				aZeile.Add(oRs.FieldGet(i + 1));
			}
			aRet.Add(aZeile);
			oRs.MoveNext();
		}
		return aRet;
	}
}

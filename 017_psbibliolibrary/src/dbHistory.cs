/*
 * Reads the history records for one borrower number (BNUMMER) and returns them as {medium number,
 * date} pairs, then looks up a medium number in that list. The lookup keeps the last list and its
 * borrower number in fields, so repeated calls for the same borrower reuse the list instead of
 * scanning again.
 */
using System; using System.Collections.Generic; using System.Runtime.CompilerServices; using System.Linq; using System.Diagnostics;

using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public class dbHistory : psAdoServer {

	//	Feld-Array für die Historyanzeige
	//	mit {{Mittelnr, Datum}}
	protected __Array aHistoryListe;
	/// <summary>
	/// Borrower number that aHistoryListe was built for; both fields stay NIL until the first
	/// lookup.
	/// </summary>
	protected string cLetzterBenutzer;
	[ClipperCallingConvention(new string[] {"cBNummer"})]
	public virtual __Usual GetHistoryListe(params __Usual[] args){
		__Usual cBNummer =  args != null && args.Length>= 1? args[0]:__Usual._NIL;
		string cAktIndex="";
		int nAktRec;
		__Array aRetArray;
		string cMNummer="";
		__Date cDatum;
		aRetArray=new __Array();
		// Saves the current order and record so that both exit paths can restore them.
		cAktIndex=(string)orderInfo(5);
		nAktRec=(int)RecNo;
		SetOrder("BNUMMER");
		GoTop();
		Seek(cBNummer);
		// An empty borrower number, or one that is not found, returns an empty array.
		if(!Found ||Empty(cBNummer)){
			RecNo=nAktRec;
			SetOrder(cAktIndex);
			return new __Array();
		}

		cBNummer=Upper(AllTrim((string)cBNummer));
		// This relies on the BNUMMER order keeping records with the same number together: the loop
		// stops at the first record whose trimmed, uppercased number differs.
		while(Upper(AllTrim((string)FIELDGET(m._bnummer))) == cBNummer && !EoF){
			cMNummer=(string)FIELDGET(m._mnummer);
			cDatum=(__Date)FIELDGET(m._adatum);
			AAdd(aRetArray, new __Array(new __Usual[] {Trim(cMNummer), cDatum}));
			Skip();
		}

		RecNo=nAktRec;
		SetOrder(cAktIndex);
		return aRetArray;
	}
	[ClipperCallingConvention(new string[] {"cMNummer","cBNummer"})]
	public virtual __Usual hatBenutzerMediumSchonEinmalAusgeliehenGehabt(params __Usual[] args){
		__Usual cMNummer =  args != null && args.Length>= 1? args[0]:__Usual._NIL;
		__Usual cBNummer =  args != null && args.Length>= 2? args[1]:__Usual._NIL;

		__Usual dRetValue;
		__Array aListe;
		int nPos;
		cBNummer=AllTrim((string)cBNummer);
		// Uses an inexact compare, so the list is rebuilt only when the borrower number changes.
		if(__Usual.__InexactNotEquals(cLetzterBenutzer, cBNummer)){
			aHistoryListe=(__Array)this.GetHistoryListe(new __Usual[] {cBNummer});
			cLetzterBenutzer=(string)cBNummer;
		}

		aListe=aHistoryListe;
		nPos=0;
		for(int i=1; i<=(int)ALen(aListe); i++){
			// The first matching entry wins, and its date is returned.
			if(((IIndexer)aListe[i-1])[0]==cMNummer){
				nPos=i;
				break;
			}
		}
		if(nPos>0){
			dRetValue=((IIndexer)aListe[nPos-1])[1];
		}else{
			// Returns a null date when the medium number is not in the list.
			dRetValue=__Date.NullDate();
		}

		return dRetValue;
	}
}

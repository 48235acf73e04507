/*
 * Looks up LIEFER records by their LIEFNUM number. Two of the methods scan every record from the
 * top and then restore the caller's record pointer. The third sends a SQL query through a
 * recordset, and getNeueLiefNum hands off to getNewID.
 */
using System.Runtime.CompilerServices;

using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using Functions = c.Functions;



public partial class dbLiefer : psAdoServer {
	[ClipperCallingConvention(new string[] {"nNummer"})]
	public virtual __Usual getNameByNummer(params __Usual[] args){
		__Usual nNummer = args != null && args.Length >= 1? args[0] : __Usual._NIL;

		int nRecNo;
		string cRetValue = "";
		nRecNo = (int)this.RecNo;
		GoTop();
		while(!EoF){
			// The first matching record wins. If nothing matches, the method returns an empty
			// string.
			if(FIELDGET(m._liefnum) == nNummer){
				cRetValue = (string)FIELDGET(m._liefname);
				break;
			}
			Skip();
		}
		RecNo = (__Usual)nRecNo;
		return AllTrim(cRetValue);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual getNeueLiefNum(params __Usual[] args){
		return getNewID(m._liefnum);
	}

	[ClipperCallingConvention(new string[] {"nNummer"})]
	public virtual __Usual getRecNoByNummer(params __Usual[] args){
		__Usual nNummer = args != null && args.Length >= 1? args[0] : __Usual._NIL;

		int nRecNo, nRetValue = 0;
		nRecNo = (int)RecNo;
		GoTop();
		while(!EoF){
			if(FIELDGET(m._liefnum) == nNummer){
				// Returns 0 when no record matches.
				nRetValue = (int)RecNo;
				break;
			}
			Skip();
		}
		RecNo = nRecNo;
		return nRetValue;
	}

	[ClipperCallingConvention(new string[] {"nNummer"})]
	public virtual __Usual getRecIDByNummer(params __Usual[] args){
		__Usual nNummer = args != null && args.Length >= 1? args[0] : __Usual._NIL;

		psAdoRecordSet oRs;

		// SQL-Statement bauen
		oRs = (psAdoRecordSet)__Usual.ToObject(Functions.getRecordset("SELECT RECID FROM LIEFER WHERE LIEFNUM='" + AllTrim(Str(nNummer)) + "'"));
		if(oRs.RecordCount > 0){
			return oRs.FieldGet(m._recid);
		}else{
			// Returns 0 when the query finds no rows.
			return 0;
		}
	}
}

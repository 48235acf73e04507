/*
 * Maps the file ending of the current record's hyperlink field to a number from 1 to 6, or NIL.
 */
using System; using System.Collections.Generic; using System.Runtime.CompilerServices; using System.Linq; using System.Diagnostics;

using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public class dbHyperlinks : psAdoServer {
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual getType2(params __Usual[] args){
		string cLink="";
		cLink=Upper((string)AllTrim((string)FIELDGET(m._hyperlink)));
		// Links ending in .RTF, and links that match no rule, return NIL. For example, "x.pdf" is
		// uppercased to "X.PDF" and returns 2.
		if(!(Right(cLink, 4)==".RTF")){
		if(Right(cLink, 4)==".DOC"){
		return 1;
		}
		if(Right(cLink, 4)==".PDF"){
		return 2;
		}
		if(Right(cLink, 4)==".PPT"){
		return 3;
		}
		if(Right(cLink, 4)==".TXT"){
		return 4;
		}

		if(Instr("WWW.", cLink) || Instr("HTTP://", cLink)){
		if(Instr("HTTP://", cLink)){
		return 5;
		}
		return 6;
		}
		}
		return __Usual._NIL;
	}
}

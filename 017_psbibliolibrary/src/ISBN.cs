/*
 * Validates ISBN-10 and ISBN-13 codes, computes their check digits, converts between the two forms
 * and inserts hyphens. The constructor strips dashes and spaces from one input, validates it by
 * length, then fills the plain and hyphenated 10- and 13-digit fields through the conversion and
 * hyphenation methods; the getters and properties only read those fields. Every method that fails
 * writes a German message into _cLastError instead of throwing, and most return an empty string.
 * Because they share that one error field, any later call can overwrite the message left by an
 * earlier one.
 */
using System;
using XSharp;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static brirevex.Functions;
using static c.Functions;

public class ISBN {
	protected string _cLastError;
	/// <summary>
	/// The cISBN fields hold digits only, and the cHISBN fields hold the same codes with hyphens.
	/// </summary>
	protected string cISBN10,cISBN13,cHISBN10,cHISBN13;

public virtual string cLastError {
	get {
		return _cLastError;
	}
}

public virtual string getISBN13_Hyphernated {
	get {
		return cHISBN13;
	}
}

public virtual __Usual HISBN10 {
	get {
		return cHISBN10;
	}
}

public virtual __Usual HISBN13 {
	get {
		return cHISBN13;
	}
}

public virtual __Usual ISBN10 {
	get {
		return cISBN10;
	}
}

public virtual __Usual ISBN13 {
	get {
		return cISBN13;
	}
}

public virtual string getLastError() {
	return _cLastError;
}

public virtual string getISBN10_Hyphernated() {
	return cHISBN10;
}

public virtual string getISBN10() {
	return cISBN10;
}

/// <summary>
/// Weights the 12 digits alternately by 1 (odd positions) and 3 (even positions), then returns the
/// distance of the sum to the next multiple of 10. For example, 978316148410 sums to 28 + 24*3 =
/// 100, leaving remainder 0, so the result is "0".
/// </summary>
public virtual string GETISBN13PRUEFZIFFER(string cISBN13OhnePruefziffer) {
	string cRueckgabe = "";
	if (Len(cISBN13OhnePruefziffer) != 12) {
		_cLastError = "ISBN13 hat nicht die geforderte Länge!";
		return "";
	}
	int i2;
	int n2 = 0;
	int nRest; 
	int nPruefZiffer;
	for(i2 = 1; (i2) <= (12); i2++) {
		int nZiff;
		// Val turns a non-digit character into 0, so such a character adds nothing to the sum.
		nZiff = (int)(Val(SubStr(cISBN13OhnePruefziffer,i2,1)));
		if(((i2)%2)==(1)) {
			n2 = n2 + nZiff;
		} else if(((i2)%2)==(0)) {
			n2 = n2 + (nZiff * 3);
		}
	}
	// Prüfziffer bestimmen
	nRest = ((n2)%(10));
	if (nRest == 0) {
		cRueckgabe = "0";
	} else {
		nPruefZiffer = (int)((10 - nRest));
		cRueckgabe = Str(nPruefZiffer,1,0);
	}
	return cRueckgabe;
}

/// <summary>
/// Weights the 9 digits by 10 down to 2 and returns 11 minus the sum mod 11, with "X" standing for
/// 10. For example, 316148410 sums to 177, and 177 mod 11 is 1, so 11 - 1 = 10 gives "X".
/// </summary>
public virtual string getISBNPruefziffer(string cISBNOhnePruefziffer) {
	string cRueckgabe = "";
	if (Len(cISBNOhnePruefziffer) != 9) {
		_cLastError = "ISBN hat nicht die geforderte Länge!";
		return "";
	}
	int i1;
	int n2 = 0;
	int nPruefZiffer;
	for(i1 = 1; (i1) <= (9); i1++) {
		int nZiff;
		nZiff = (int)(Val(SubStr(cISBNOhnePruefziffer,i1,1)));
		n2 = n2 + (nZiff * (11 - i1));
	}
	// A sum divisible by 11 would otherwise give 11, which has no digit, so it maps to "0".
	if (((n2)%(11)) == 0) {
		cRueckgabe = "0";
	} else {
		int nRest = ((n2)%(11));
		nPruefZiffer = (int)((11 - nRest));
		if (nPruefZiffer == 10) {
			cRueckgabe = "X";
		} else {
			cRueckgabe = Str(nPruefZiffer,1,0);
		}
	}
	return cRueckgabe;
}

/// <summary>
/// A code starting with 978 is converted to a hyphenated ISBN-10, a leading value below 6 is
/// hyphenated, and anything else is returned unchanged.
/// </summary>
public virtual string getValidISBN10(string cString) {
	if (SubStr(cString,1,3) == "978") {
		return ISBN13toISBN10(cString);
	}
	if (Val(Left(cString,1)) < 6) {
		cString = StrReplace(cString,"-","",true);
		return hyphernateISBN10(cString);
	}
	return cString;
}

public virtual string hyphernateISBN10(string cISBN) {
	cISBN = StrTran(cISBN,"-","");
	cISBN = AllTrim(cISBN);
	if (Len(cISBN) != 10) {
		_cLastError = "Die ISBN ist ungültig!";
		return "";
	}
	int nBereichsziffern,nBuchnr,nPruefziffer;
 	// Each branch fixes the lengths of the group, publisher and title parts; the last digit is
 	// always the check digit. For example, 316148410X starts with 3, giving lengths 1, 2 and 6, so
 	// the result is "3-16-148410-X".
 	if ((SubStr(cISBN,1,1)=="0")||(SubStr(cISBN,1,1)=="1")) {
		nBereichsziffern = 1;
		nBuchnr=3;
		nPruefziffer=5;
	} else if (SubStr(cISBN,1,2)=="80") {
		nBereichsziffern = 2;
		nBuchnr=3;
		nPruefziffer=4;
	} else if (SubStr(cISBN,1,1)=="3") {
		nBereichsziffern = 1;
		nBuchnr=2;
		nPruefziffer=6;
	} else {
		nBereichsziffern = 1;
		nBuchnr=4;
		nPruefziffer=4;
	}
	string cH;
	cH = SubStr(cISBN,1,nBereichsziffern)+"-"+
		SubStr(cISBN,(nBereichsziffern+1),nBuchnr)+"-"+
		SubStr(cISBN,nBereichsziffern+nBuchnr+1,nPruefziffer)+"-"+
		Right(cISBN,1);
	return cH;
}

/// <summary>
/// Keeps only digits and "X", then looks up the part lengths in a table instead of using the fixed
/// rules in hyphernateISBN10.
/// </summary>
public virtual string hyphernateISBN10_DEPRECATED(string cISBN) {
	// ISBN-Länderinformationen zur Ermittlung der Abschnitte innerhalb einer ISBN
	string cHISBN = "";
	string brsz="";
	string ersz="";
	string pzsz="";
	string laenderkz="";
	int i;
	// Each row holds a leading digit, an inclusive range for digits 2 to 5, a publisher-part
	// length and a title-part length.
	__Array aISBNLaenderInfo = new __Array(new __Usual[] {
	   new __Array(new __Usual[] {0, 0    , 1999,2,6}),
	   new __Array(new __Usual[] {1, 0    , 1999,2,6}),
	   new __Array(new __Usual[] {2, 0    , 1999,2,6}),
	   new __Array(new __Usual[] {3, 0    , 1999,2,6}),
	   new __Array(new __Usual[] {4, 0    , 1999,2,6}),
	   new __Array(new __Usual[] {5, 0    , 1999,2,6}),
	   new __Array(new __Usual[] {6, 0    , 1999,2,6}),
	   new __Array(new __Usual[] {0, 2000 , 6999,3,5}),
	   new __Array(new __Usual[] {2, 2000 , 6999,3,5}),
	   new __Array(new __Usual[] {3, 2000 , 6999,3,5}),
	   new __Array(new __Usual[] {4, 2000 , 6999,3,5}),
	   new __Array(new __Usual[] {5, 2000 , 6999,3,5}),
	   new __Array(new __Usual[] {6, 2000 , 6999,3,5}),
	   new __Array(new __Usual[] {0, 7000 , 8499,4,4}),
	   new __Array(new __Usual[] {2, 7000 , 8499,4,4}),
	   new __Array(new __Usual[] {3, 7000 , 8499,4,4}),
	   new __Array(new __Usual[] {4, 7000 , 8499,4,4}),
	   new __Array(new __Usual[] {5, 7000 , 8499,4,4}),
	   new __Array(new __Usual[] {6, 7000 , 8499,4,4}),
	   new __Array(new __Usual[] {0, 8500 , 8999,5,3}),
	   new __Array(new __Usual[] {2, 8500 , 8999,5,3}),
	   new __Array(new __Usual[] {3, 8500 , 8999,5,3}),
	   new __Array(new __Usual[] {4, 8500 , 8999,5,3}),
	   new __Array(new __Usual[] {5, 8500 , 8999,5,3}),
	   new __Array(new __Usual[] {6, 8500 , 8999,5,3}),
	   new __Array(new __Usual[] {0, 9000 , 9499,6,2}),
	   new __Array(new __Usual[] {2, 9000 , 9499,6,2}),
	   new __Array(new __Usual[] {3, 9000 , 9499,6,2}),
	   new __Array(new __Usual[] {4, 9000 , 9499,6,2}),
	   new __Array(new __Usual[] {5, 9000 , 9499,6,2}),
	   new __Array(new __Usual[] {6, 9000 , 9499,6,2}),
	   new __Array(new __Usual[] {0, 9500 , 9999,7,1}),
	   new __Array(new __Usual[] {2, 9500 , 9999,7,1}),
	   new __Array(new __Usual[] {3, 9500 , 9999,7,1}),
	   new __Array(new __Usual[] {4, 9500 , 9999,7,1}),
	   new __Array(new __Usual[] {5, 9500 , 9999,7,1}),
	   new __Array(new __Usual[] {6, 9500 , 9999,7,1}),
	   new __Array(new __Usual[] {1, 2000 , 5499,3,5}),
	   new __Array(new __Usual[] {1, 5500 , 8697,5,3}),
	   new __Array(new __Usual[] {1, 8698 , 9989,6,2}),
	   new __Array(new __Usual[] {1, 9990 , 9999,7,1})});
	string cISBN2;
  // Da der ISBN-Code von einigen eingepflegt wurde, aber bounds differnet reihenfolge sind, wird ALLEs entfernt was nicht zu dern ISBN gehört
 	cISBN = AllTrim(cISBN);
 	string cMyISBN;
 
 	cMyISBN = "";
 	for(i = 1; (i) <= ((int)(Len(cISBN)+1)); i++) {
 		cISBN2 = SubStr(cISBN,i,1);
 		if (IsDigit(cISBN2)||(cISBN2=="X")) {
 			cMyISBN = cMyISBN+cISBN2;
 		}
 	}
 	cISBN = cMyISBN;
	
	if (Len(cISBN) != 10) {
		_cLastError = "Die ISBN ist ungültig!";
		return "";
	}
	laenderkz = SubStr(cISBN,1,1);
	int nLaenderCode = (int)(Val(laenderkz));
	int nZiffern2bis5 = (int)(Val(SubStr(cISBN,2,4)));
	// AScan returns a 1-based index, or 0 when no row matches, which explains the i - 1 below. For
	// example, 316148410X gives group 3 and value 1614, which matches the first row for 3 with
	// lengths 2 and 6.
	i = (int)(AScan(aISBNLaenderInfo, (Func<__Usual, bool>)(x => ((__Array)x)[0] == nLaenderCode && ((__Array)x)[1] <= nZiffern2bis5 && nZiffern2bis5 <= ((__Array)x)[2])));
	if (i == 0) {
		_cLastError = "Für die ISBN liegen keine Länderinformationen vor.";
		return "";
	}
	__Array aInfos = (__Array)aISBNLaenderInfo[i - 1];
	int nBuchnr,nPruefziffer;
     
	nBuchnr = (int)(aInfos[3]);
	nPruefziffer = (int)(aInfos[4]);
	// Both parts are counted backwards from the check digit at position 10, so the group is
	// assumed to be one digit long.
	ersz = SubStr(cISBN,10 - nPruefziffer,nPruefziffer);
	brsz = SubStr(cISBN,10 - nPruefziffer-nBuchnr,nBuchnr);
	pzsz = SubStr(cISBN,10,1);
	cHISBN = laenderkz+"-"+brsz+"-"+ersz+"-"+pzsz;
	return cHISBN;
}
	
[XSharp.Internal.ClipperCallingConvention(new string[] { "cAnyISBN" })]
public ISBN(params __Usual[] args) {
	// On a failed or missing input the fields stay empty and only _cLastError says why.
	__Usual cAnyISBN = __Usual._NIL;
	_cLastError = "";
	cISBN10 = cISBN10 ?? "";
	cISBN13 = cISBN13 ?? "";
	cHISBN10 = cHISBN10 ?? "";
	cHISBN13 = cHISBN13 ?? "";
	if (args != null && args.Length >= 1) {
		cAnyISBN = args[0];
	}
	string cInput = "";
	if (!IsNil(cAnyISBN)) {
		cInput = StrReplace((string)cAnyISBN,"-","",true);
		cInput = StrReplace(cInput," ","",true);
		// In the 13-digit path, the ISBN-10 is derived first and the hyphenated ISBN-13 is then
		// rebuilt from it, so both come out of the same hyphenation rules.
		if (Len(cInput) == 13) {
			if (isISBN13Valid(cInput)) {
				cISBN13 = cInput;
				cISBN10 = StrTran(ISBN13toISBN10(cISBN13),"-","");
				cHISBN13 = ISBN10toISBN13(cISBN10); // hier alte ISBN 10 von isbn13  nehmen
				cHISBN10 = hyphernateISBN10(cISBN10);
				return;
			}
		} else if (Len(cInput) == 10) {
			if (isISBNValid(cInput)) {
				cISBN10 = cInput;
				cHISBN13 = ISBN10toISBN13(cInput);
				cISBN13 = StrTran(ISBN10toISBN13(cInput),"-","");
				cHISBN10 = hyphernateISBN10(cISBN10);
				return;
			}
		} else {
			// Only wrong lengths set an error here; for a wrong 10- or 13-digit code, the failed
			// validator has already set it.
			_cLastError = "ISBN hat nicht die geforderte Länge von 10 Stellen!";
		}
	}
}

/// <summary>
/// Reuses the 10-digit hyphenation by putting the ISBN-13 check digit in place of the ISBN-10 one
/// and then adding "978-". For example, 316148410X becomes "3161484100", then "3-16-148410-0", and
/// finally "978-3-16-148410-0".
/// </summary>
public virtual string ISBN10toISBN13(__Usual cISBN) {
	string cIsbnohnepruefziffer; 
	string cPruefziffer; 
	string cHisbn; 
	cISBN = AllTrim((string)cISBN);
	cISBN = StrReplace((string)cISBN,"-","");
	if (Len(cISBN) != 10) {
		_cLastError = "Keine gültige ISBN10";
		return "";
	}
	cIsbnohnepruefziffer = SubStr(cISBN,1,9);
	cPruefziffer = GETISBN13PRUEFZIFFER("978"+cIsbnohnepruefziffer);
	cHisbn = hyphernateISBN10(cIsbnohnepruefziffer+cPruefziffer);
	if (Empty(cHisbn)) {
		_cLastError = "Hyphernation fehlgeschlagen";
		return "";
	}
	// On success the error is cleared, which also wipes any message left by an earlier call.
	_cLastError = "";
	return "978-"+cHisbn;
}


/// <summary>
/// Unlike the other converters, a failure returns the stripped input rather than an empty string.
/// On success, digits 4 to 12 get a freshly computed ISBN-10 check digit and are then hyphenated.
/// </summary>
public virtual string ISBN13toISBN10(string cISBN13) {
	string cISBN10; 
	string cPruefziffer; 
	cISBN13 = AllTrim(cISBN13);
	cISBN13 = StrTran(cISBN13,"-","");
	if (Len(cISBN13) != 13||SubStr(cISBN13,1,3) != "978") {
		_cLastError = "Kein gültiger ISBN13-Code";
		return cISBN13;
	}
	cISBN10 = SubStr(cISBN13,4,9);
	cPruefziffer = getISBNPruefziffer(cISBN10);
	return hyphernateISBN10(cISBN10+cPruefziffer);
}

/*
	Prüfung ob es ein gültiger ISBN13 ist
*/
public virtual bool isISBN13Valid(string cISBN13) {
	if (Len(cISBN13) != 13) {
		_cLastError = "ISBN13 hat nicht die geforderte Länge von 13 Stellen!";
		return false;
	}
	if (SubStr(cISBN13,1,3) != "978") {
		_cLastError = "ISBN13 beginnt nicht mit 978.";
		return false;
	}
	if (Val(cISBN13) == 0) {
		_cLastError = "ISBN13 enthält ungültige Zeichen.";
		return false;
	}
	// Compares the 13th character with the check digit computed from the first 12 characters.
	if (SubStr(cISBN13,13,1) != GETISBN13PRUEFZIFFER(SubStr(cISBN13,1,12))) {
		_cLastError = "Prüfzifferfehler! Die Prüfziffer des ISBN13-Stimmt nicht. Bitte überprüfen Sie die Eingabe.";
		return false;
	}
	return true;
}


/*
	Prüfung ob es ein gültiger ISBN ist
*/
public virtual bool isISBNValid(string cISBN) {
	cISBN = StrReplace(cISBN,"-","",true);
	if (Len(cISBN) != 10) {
		_cLastError = "ISBN hat nicht die geforderte Länge von 10 Stellen!";
		return false;
	}
	// A zero value for the first nine characters rejects all-zero codes and codes whose leading
	// characters are not numeric.
	if (Val(SubStr(cISBN,1,9)) == 0) {
		_cLastError = "ISBN enthält ungültige Zeichen.";
		return false;
	}
	// An uppercase "X" is the only letter that can match, since the computed check digit is a
	// digit or "X".
	if (SubStr(cISBN,10,1) != getISBNPruefziffer(SubStr(cISBN,1,9))) {
		_cLastError = "Prüfzifferfehler! Die Prüfziffer der ISBN stimmt nicht. Bitte überprüfen Sie die Eingabe.";
		return false;
	}
	return true;
}

/*
	Prüfung ob es eine gültige Ausgabenummer ist
 */
[XSharp.Internal.ClipperCallingConvention(new string[] { "cISBN" })]
public virtual __Usual isISSN(params __Usual[] args) {
	__Usual cISBN = __Usual._NIL;
	if (args != null && args.Length >= 1) {
		cISBN = args[0];
	}
	bool lOK = true;
	cISBN = AllTrim((string)cISBN);
	if (Len(cISBN) == 9) {
		for (int i = 1; i <= 9; ++i) {
			if (i == 5) {
				if (Left((string)cISBN, 1) != "-") {
					lOK = false;
				}
			} else if (!IsDigit((string)cISBN) && !(i == 9 && Left((string)cISBN, 1) == "X")) {
				lOK = false;
			}
			// Every pass drops the first character, so each Left and IsDigit test above looks at
			// the character belonging to position i.
			cISBN = Right((string)cISBN, Len(cISBN) - 1);
		}
	} else {
		lOK = false;
	}
	return lOK;
}
} // End of ISBN

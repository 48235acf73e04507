/*
 * Wraps an EasyCheck RFID reader for a library program, separating tags lying on the reader into
 * user cards and media and writing item numbers onto single tags. Most methods go through the
 * easyCheckAPI object created in the constructor; oeffneLeser must succeed before counting,
 * reading or writing makes sense. aktualisiereStack is the central refresh: it pulls all items
 * from the reader into aStack and rebuilds the card and media number lists, and the gibLiegende…
 * methods call it before reading aStack. The count methods and istStapelVeraendert share nOnStack
 * and lStackChanged to notice when the number of tags changes. schreibeNummer checks that exactly
 * one tag is present, builds or adjusts an rfidTag, fills missing country and library IDs from
 * EasyCheck.ini and writes it back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using VO;
using XSharp;
using XSharp.RDD.Enums;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static c.Functions;
using XSharp.RT;
using Console = XSharp.RT.Functions;

public class rfidReader
{
  /// <summary>
  /// Holds the rfidTag objects from the last aktualisiereStack call, cast as such in
  /// getTrpNrFromMNummer and read late-bound elsewhere.
  /// </summary>
  public __Array aStack = new __Array(new __Usual[0]);
  protected __Array aLetzterStack = new __Array(new __Usual[0]);
  /// <summary>
  /// cItemID values of the tags flagged as user cards, rebuilt from scratch on each
  /// aktualisiereStack; aMNummern holds the remaining tags.
  /// </summary>
  public __Array aBNummern = new __Array(new __Usual[0]);
  public __Array aMNummern = new __Array(new __Usual[0]);
  /// <summary>
  /// Last tag count seen, written by aktualisiereStack, wievielLiegt and wievielTransponderLiegen.
  /// </summary>
  public int nOnStack;
  /// <summary>
  /// Set to true by the count methods and aktualisiereStack; only istStapelVeraendert sets it back
  /// to false.
  /// </summary>
  public bool lStackChanged;
  public easyCheckAPI oEasyCheck;
  public int nBNummern;
  public int nMNummern;

  /// <summary>
  /// Reports whether the tag count differs from the last known one. C# evaluates the left operand
  /// first, so the old nOnStack is read before wievielLiegt overwrites it with the new count; a
  /// second call without further change therefore returns false.
  /// </summary>
  [XSharp.Internal.ClipperCallingConvention(new string[] { })]
  public virtual __Usual istStapelVeraendert(params __Usual[] args)
  {
	// Kontrolle, ob sich der Stapel auf dem Leser seit der aktuellen Anzahl der Objekte geändert hat
	if (this.nOnStack != (int)this.wievielLiegt())
	{
	  this.lStackChanged = true;
	}
	else
	{
	  this.lStackChanged = false;
	}
	return  this.lStackChanged;
  }

  /// <summary>
  /// Queries the reader and replaces aStack and both number lists, so any array previously taken
  /// from these fields no longer matches the reader. Each element is split by its lIsUserCard flag:
  /// with three tags of which one is a card, aBNummern gets one ID, aMNummern two, and the counters
  /// end at 1 and 2.
  /// </summary>
  [XSharp.Internal.ClipperCallingConvention(new string[] { })]
  public virtual __Usual aktualisiereStack(params __Usual[] args)
  {
	// Stack (alle Objekte auf dem Leser nach UID, CID, LID) in die Klassenvariable aStack schreiben
	this.aStack = (__Array)this.oEasyCheck.getItems();
	this.nOnStack = (int)ALen(this.aStack);
	this.lStackChanged = true;
	this.aBNummern = new __Array(new __Usual[0]);
	this.aMNummern = new __Array(new __Usual[0]);
	this.nBNummern = 0;
	this.nMNummern = 0;
	for (var i = 1; i <= ALen(this.aStack); i++)
	{
	  if ((bool)IVarGet(__Usual.ToObject(this.aStack[i - 1]), "lIsUserCard"))
	  {
		AAdd(this.aBNummern, IVarGet(__Usual.ToObject(this.aStack[i - 1]), "cItemID"));
		this.nBNummern++;
	  }
	  else
	  {
		AAdd(this.aMNummern, IVarGet(__Usual.ToObject(this.aStack[i - 1]), "cItemID"));
		this.nMNummern++;
	  }
	}
	return default(__Usual);
  }

  /// <summary>
  /// Looks only in the current aStack, with no reader query, so aktualisiereStack should run first.
  /// User cards are skipped and both numbers are trimmed before comparison, so " 123 " matches
  /// "123".
  /// </summary>
  public virtual __Usual getTrpNrFromMNummer(string cMNummer)
  {
	for (var i = 1; i <= ALen(this.aStack); i++)
	{
	  rfidTag oRFIDTag = (rfidTag)__Usual.ToObject(this.aStack[i - 1]);
	  if ((!oRFIDTag.lIsUserCard) && (AllTrim(cMNummer) == AllTrim(oRFIDTag.cItemID)))
	  {
		// VO-Array-Index-Problem: aktueller Transpondernummer zurückgeben

		return (__Usual)(i - 1);
	  }
	}
	// -1 means no medium with this number lies in the current stack.
	return (__Usual)(-1);
  }

  /// <summary>
  /// Splits a reader response into parts and returns all but the first; a response giving fewer
  /// than two parts yields an empty array.
  /// </summary>
  [XSharp.Internal.ClipperCallingConvention(new string[] { @"cResponse" })]
  public virtual __Usual getTagsFromReaderResponse(params __Usual[] args)
  {
	var cResponse = args.Length >= 1 ? args[0] : __Usual._NIL;

	try
	{
	  __Array aAll;
	  __Array aGood;
	  aAll = new __Array(new __Usual[0]);
	  aGood = new __Array(new __Usual[0]);
	  // entfernt die Carriage Returns
	  cResponse = (string)StrTran(cResponse, @"[13][10]", "|");
	  // entfernt die Null-Zeichen
	  cResponse = (string)StrTran(cResponse, @"[ 0]", "");
	  aAll = (__Array)c.Functions.TrennString2Array((string)cResponse);
	  aGood = ArrayNew(ALen(aAll) - 1);
	  if (ALen(aAll) < 2)
	  {
		// lief in einen Fehler
		return ArrayNew(0);
	  }
	  // Copies elements 2 through ALen of aAll into aGood, so a split of four parts returns the
	  // last three.
	  ACopy(aAll, aGood, 2, ALen(aAll));
	  return aGood;
	}
	finally
	{
	  // Writes the modified response back into the argument slot so a caller passing it by
	  // reference sees the replaced text.
	  if (args.Length >= 1) args[0] = cResponse;
	}
  }

  /// <summary>
  /// Returns a fresh array of user-card IDs; as a side effect it also refreshes aStack, aBNummern
  /// and the counters through aktualisiereStack.
  /// </summary>
  [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
  public virtual __Usual gibLiegendeBNummern(params __Usual[] args)
  {
	var aBNummern = new __Array(new __Usual[0]);

	// aktualisiert den Stack und alle weiteren Eigenschaften der Klasse
	this.aktualisiereStack();
	// durchläuft den Stack
	for (var i = 1; i <= ALen(this.aStack); i++)
	{
	  if ((bool)IVarGet(__Usual.ToObject(this.aStack[i - 1]), "lIsUserCard"))
	  {
		AAdd(aBNummern, IVarGet(__Usual.ToObject(this.aStack[i - 1]), "cItemID"));
	  }
	}
	return aBNummern;
  }

  /// <summary>
  /// Same as gibLiegendeBNummern but collects the IDs of tags not flagged as user cards.
  /// </summary>
  [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
  public virtual __Usual gibLiegendeMNummern(params __Usual[] args)
  {
	var aMNummern = new __Array(new __Usual[0]);

	// aktualisiert den Stack und alle weiteren Eigenschaften der Klasse
	this.aktualisiereStack();
	// durchläuft den Stack
	for (var i = 1; i <= ALen(this.aStack); i++)
	{
	  if (!((bool)IVarGet(__Usual.ToObject(this.aStack[i - 1]), "lIsUserCard")))
	  {
		AAdd(aMNummern, IVarGet(__Usual.ToObject(this.aStack[i - 1]), "cItemID"));
	  }
	}
	return aMNummern;
  }

  [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
  public virtual __Usual gibLiegendenStack(params __Usual[] args)
  {
	// ruft aktualisiereStack auf und gibt den aktuellen Stack zurück
	this.aktualisiereStack();
	return this.aStack;
  }

  /// <summary>
  /// Collects the cUID of every tag on the reader after a refresh, cards and media alike.
  /// </summary>
  [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
  public virtual __Usual gibLiegendeTags(params __Usual[] args)
  {
	var aUIDs = new __Array(new __Usual[0]);

	// aktualisiert den Stack und alle weiteren Eigenschaften der Klasse
	this.aktualisiereStack();
	// durchläuft den Stack
	for (var i = 1; i <= ALen(this.aStack); i++)
	{
	  AAdd(aUIDs, IVarGet(__Usual.ToObject(this.aStack[i - 1]), "cUID"));
	}
	return aUIDs;
  }

  /// <summary>
  /// Only creates the API object; the reader itself is opened later by oeffneLeser.
  /// </summary>
  [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
  public rfidReader(params __Usual[] args)
  {
	this.oEasyCheck = new easyCheckAPI();
  }

  /// <summary>
  /// Cuts cNummer into blocks of four characters and builds one command string per block, ending in
  /// "00 00". Example: "ABCDEF" has length 6, giving 1 full block plus a remainder, so BLOECKE is
  /// 2; block 0 holds A, B, C, D and block 1 holds E, F and two empty cells.
  /// </summary>
  [XSharp.Internal.ClipperCallingConvention(new string[] { @"cNummer" })]
  public virtual __Usual KonvertiereNummerinRFIDKommandos(params __Usual[] args)
  {
	var cNummer = args.Length >= 1 ? args[0] : __Usual._NIL;
	var aBlock = new __Array(new __Usual[0]);
	int BLOECKE;
	int LAENGE;
	__Array aNummer;
	int i;
	int k;
	__Array aCommands;
	__Usual cBlockAdresse;

	LAENGE = 4; // 4 length of blocks for transponder
	// Len returns an unsigned integer, so the division already truncates; the remainder check
	// below adds the partial block.
	BLOECKE = Convert.ToInt32(Convert.ToDouble(Len(cNummer) / 4));
	if ((Len(cNummer) % 4) != 0)
	{
	  BLOECKE+=1;
	}
	aBlock = ArrayNew((int)BLOECKE, (int)LAENGE);
	aNummer = (__Array)ArrayNew((int)BLOECKE, (int)LAENGE);
	for (i = 0; i <= (BLOECKE - 1); i++)
	{
	  for (k = 1; k <= LAENGE; k++)
	  {
		((IIndexer)aBlock[i + 1 - 1])[(int)(k - 1)] = SubStr(cNummer, checked((i * LAENGE + k)), 1);
	  }
	}
	aCommands = ArrayCreate((UInt32)BLOECKE);
	for (i = 1; i <= BLOECKE; i++)
	{
	  cBlockAdresse = "";
	  aCommands[i-1] = "01 0F 00 03 04 18 02 21 ";
	  // The block number is appended as two hex digits, so the second block gets "01 ".
	  cBlockAdresse = (i - 1).ToString("X2") + " ";
	  aCommands[i-1] += cBlockAdresse;
	  for (k = 1; k <= LAENGE; k++)
	  {
		// Empty cells from a short last block are padded with "00 " so every command carries four
		// data bytes.
		if ((!Empty(((IIndexer)aBlock[i - 1])[(int)(k - 1)])))
		{
		  aCommands[i-1] += AsHexString(((IIndexer)aBlock[i-1])[(int)(k - 1)]);
		}
		else
		{
		  aCommands[i-1] += "00 ";
		}
	  }
	  aCommands[i-1] += "00 00";
	}
	return aCommands;
  }

  /// <summary>
  /// Returns true only if OpenReader reports success; both a false result and an exception are
  /// logged, shown to the user in a dialog and turned into false.
  /// </summary>
  [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
  public virtual __Usual oeffneLeser(params __Usual[] args)
  {
	logWrite(@"rfidReader:oeffneLeser() - Aufruf");
	try
	{
	  if ((!this.oEasyCheck.OpenReader()))
	  {
		logWrite(@"rfidReader:oeffneLeser() - OpenReader() lieferte FALSE: " + this.oEasyCheck.getLastErrorString());
		new ErrorBox(__Usual._NIL,
  "Keine Verbindung zum RFID-Leser möglich.\r\n" +
  "\r\n" +
  "Bitte überprüfen Sie, ob der Leser angeschlossen ist und ob weitere offene Programme den Zugriff blockieren.").Show();
		return false;
	  }
	}
	catch (Exception ex)
	{
	  logWrite(@"rfidReader:oeffneLeser() - Exception: " + ex.Message);
	  c.Functions.FehlerBox("Fehler beim Ansteuern des RFID-Lesers: " + ex.Message);
	  return false;
	}
	logWrite(@"rfidReader:oeffneLeser() - Erfolg");
	return true;
  }

  [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
  public virtual __Usual schliesseLeser(params __Usual[] args)
  {
	logWrite(@"rfidReader:schliesseLeser() - Aufruf");
	return this.oEasyCheck.CloseReader();
  }

  /// <summary>
  /// nTyp 2 turns the tag into a medium and nTyp 1 into a user card; other values leave an existing
  /// tag's flags unchanged. Returns true only after a successful WriteMediaPackage, otherwise false
  /// after a dialog or a declined confirmation.
  /// </summary>
  [XSharp.Internal.ClipperCallingConvention(new string[] { @"cNummer", @"nTyp" })]
  public virtual __Usual schreibeNummer(params __Usual[] args)
  {
	var __UsualArgsCount = args == null ? 0 : args.Length;
	var cNummer = __UsualArgsCount < 1 ? __Usual._NIL : args[0];
	var nTyp = __UsualArgsCount < 2 ? __Usual._NIL : args[1];
	int nAnz;
	string cAdr;
	rfidTag oTrp;
	bool lUser;
	bool lNeuerTransponder;

	logWrite(@"rfidReader:schreibeNummer() - cNummer='" + (!IsNil(cNummer) ? AsString(cNummer) : "<NIL>") + @"', nTyp=" + (!IsNil(nTyp) ? AsString(nTyp) : "<NIL>"));
	if (AllTrim((string)cNummer) == "")
	{
	  logWrite(@"rfidReader:schreibeNummer() - Abbruch: leere Nummer");
	  c.Functions.FehlerBox("Bitte eine Nummer angeben!");
	  return false;
	}
	// wievielLiegt counts recognised items; a blank or unreadable tag is not counted there, which
	// is why a count of 0 falls through to the raw transponder count.
	nAnz =  (int)this.wievielLiegt();
	logWrite(@"rfidReader:schreibeNummer() - wievielLiegt()=" + Str(nAnz));
	if (nAnz > 1)
	{
	  logWrite(@"rfidReader:schreibeNummer() - Abbruch: mehr als ein Tag liegt");
	  c.Functions.FehlerBox("Bitte nur ein RFID-Tag auf den Leser legen!");
	  return false;
	}
	lNeuerTransponder = false;
	// With no recognised item but one raw transponder, a new rfidTag is built instead of reading
	// the existing one.
	if (nAnz == 0)
	{
	  nAnz =  (int)this.wievielTransponderLiegen();
	  lNeuerTransponder = true;
	  logWrite(@"rfidReader:schreibeNummer() - kein gueltiges Item, wievielTransponderLiegen()=" + Str(nAnz) + @" -> lNeuerTransponder=TRUE");
	  if (nAnz == 0)
	  {
		logWrite(@"rfidReader:schreibeNummer() - Abbruch: kein Transponder im Feld");
		c.Functions.FehlerBox("Bitte ein RFID-Tag auf den Leser legen!");
		return false;
	  }
	  if (nAnz > 1)
	  {
		c.Functions.FehlerBox("Bitte nur ein RFID-Tag auf den Leser legen!");
		return false;
	  }
	}
	if (nAnz == 1)
	{
	  if (!lNeuerTransponder)
	  {
		// getItem(0) is safe to use only because exactly one item lies on the reader at this
		// point.
		oTrp = (rfidTag)__Usual.ToObject(this.oEasyCheck.getItem(0));
		if (IsNil(oTrp))
		{
		  logWrite(@"rfidReader:schreibeNummer() - getItem(0) lieferte NIL");
		  c.Functions.FehlerBox("Fehler beim Auslesen des RFID-Tags.");
		  return false;
		}
		logWrite(@"rfidReader:schreibeNummer() - bestehender Tag: cItemID='" + oTrp.cItemID + @"', cCountryID='" + oTrp.cCountryID + @"', cLibraryID='" + oTrp.cLibraryID + @"', lIsUserCard=" + (!oTrp.lIsUserCard ? "FALSE" : "TRUE"));
		cAdr = oTrp.cItemID;
		lUser = oTrp.lIsUserCard;
		if (nTyp == 2)
		{
		  if (lUser)
		  {
			// Turning a user card into a medium needs an explicit yes; declining aborts before
			// anything is written.
			if (!c.Functions.FabMessageYesNo(
				"Achtung! Das RFID-Tag, das sich derzeit auf dem Leser befindet ist als 'Leserausweis' markiert.\r\n\r\n" +
				"Möchten Sie daraus wirklich ein 'Medium' machen?", 2))
			{
			  return false;
			}
		  }
		  // A tag turned into a medium is reset to not checked out and allowed for checkout.
		  oTrp.lIsUserCard = false;
		  oTrp.LCheckedOut = false;
		  oTrp.lCheckoutAllowed = true;
		}
		else if (nTyp == 1)
		{
		  oTrp.lIsUserCard = true;
		}
		// Asks before replacing a different, non-empty number; writing the same number again or
		// filling an empty one needs no confirmation.
		if ((__Usual)cAdr != cNummer && cAdr != "")
		{
		  if (!c.Functions.FabMessageYesNo("Nummer überschreiben?\r\n\r\n" +
			"Alte Nummer: \t" + cAdr + "\r\n" +
			"Neue Nummer: \t" + cNummer, "überschreiben?", 1))
		  {
			return false;
		  }
		}
	  }
	  else
	  {
		logWrite(@"rfidReader:schreibeNummer() - neuer Transponder, lege rfidTag{} an");
		oTrp = new rfidTag();
		if (nTyp == 2)
		{
		  oTrp.lIsUserCard = false;
		  oTrp.LCheckedOut = false;
		  oTrp.lCheckoutAllowed = true;
		}
		else if (nTyp == 1)
		{
		  // A new user card is marked as not checked out and not allowed for checkout.
		  oTrp.lIsUserCard = true;
		  oTrp.LCheckedOut = false;
		  oTrp.lCheckoutAllowed = false;
		}
	  }
	  oTrp.cItemID = (string)cNummer;
	  // EasyCheck.ini is read from the work directory, section Reader; the values are used only
	  // where the tag has no country or library ID yet, so existing IDs on a tag are kept.
	  var oIniFile = new IniFile(WorkDir() + "EasyCheck.ini");
	  if (Empty(oTrp.cCountryID))
	  {
		oTrp.cCountryID = AllTrim((string)oIniFile.GetString("Reader", "CountryId"));
		logWrite(@"rfidReader:schreibeNummer() - cCountryID aus EasyCheck.ini gesetzt: '" + oTrp.cCountryID + @"'");
	  }
	  if (Empty(oTrp.cLibraryID))
	  {
		oTrp.cLibraryID = AllTrim((string)oIniFile.GetString("Reader", "LibraryId"));
		logWrite(@"rfidReader:schreibeNummer() - cLibraryID aus EasyCheck.ini gesetzt: '" + oTrp.cLibraryID + @"'");
	  }
	  logWrite(@"rfidReader:schreibeNummer() - vor WriteMediaPackage: cItemID='" + oTrp.cItemID + @"', cCountryID='" + oTrp.cCountryID + @"', cLibraryID='" + oTrp.cLibraryID + @"', lIsUserCard=" + (!oTrp.lIsUserCard ? "FALSE" : "TRUE"));
	  if (!(bool)this.oEasyCheck.WriteMediaPackage(oTrp))
	  {
		logWrite(@"rfidReader:schreibeNummer() - WriteMediaPackage fehlgeschlagen: " + this.oEasyCheck.getLastErrorString());
		c.Functions.FehlerBox("Fehler beim Schreiben des RFID-Tags");
		return false;
	  }
	  logWrite(@"rfidReader:schreibeNummer() - Erfolg");
	  return true;
	}
	logWrite(@"rfidReader:schreibeNummer() - Methode verlassen ohne RETURN-Pfad: nAnz=" + Str(nAnz));
	return default(__Usual);
  }

  /// <summary>
  /// Fills a native trpInfo structure by hand: fixed-size buffers are allocated, GetItem(0) reads
  /// the first tag into them, and then the text fields are replaced with fixed strings before
  /// WriteMediaPackage. Buffers from MemAlloc are freed one by one with MemFree, while the strings
  /// from String2Psz are tracked in aMem and released together in the finally block.
  /// </summary>
  [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
  public virtual __Usual schreibeNummer2(params __Usual[] args)
  {
	var aMem = new List<IntPtr>();

	try
	{
	  unsafe
	  {
		trpInfo* trp = (trpInfo*)(void*)MemAlloc(sizeof(trpInfo));
		trp->isUserCard = 0;
		trp->checkoutAllowed = 0;
		trp->checkedOut = 0;
		trp->deleted = 0;
		trp->number = 0;
		trp->numberOfParts = 0;
		trp->partNumber = 0;
		trp->mediaFormat = 0;
		trp->afi = 0;
		trp->dsfid = 0;
		trp->errorCode = 0;
		trp->uID = (void*)MemAlloc(17);
		trp->itemID = (void*)MemAlloc(255);
		trp->countryID = (void*)MemAlloc(16);
		trp->libraryID = (void*)MemAlloc(32);
		trp->branchID = (void*)MemAlloc(32);
		trp->departmentID = (void*)MemAlloc(32);
		trp->signature = (void*)MemAlloc(255);
		trp->location = (void*)MemAlloc(255);
		trp->title = (void*)MemAlloc(255);
		trp->isbn = (void*)MemAlloc(14);
		EasyCheck.GetItem(0, trp);
		MemFree((IntPtr)trp->itemID);
		trp->itemID = (void*)XSharp.Internal.CompilerServices.String2Psz("DASISTES", aMem);
		MemFree((IntPtr)trp->countryID);
		trp->countryID = (void*)XSharp.Internal.CompilerServices.String2Psz("DE", aMem);
		MemFree((IntPtr)trp->libraryID);
		trp->libraryID = (void*)XSharp.Internal.CompilerServices.String2Psz("EI", aMem);
		MemFree((IntPtr)trp->branchID);
		trp->branchID = (void*)XSharp.Internal.CompilerServices.String2Psz("branchID", aMem);
		MemFree((IntPtr)trp->departmentID);
		trp->departmentID = (void*)XSharp.Internal.CompilerServices.String2Psz("DepID", aMem);
		MemFree((IntPtr)trp->signature);
		trp->signature = (void*)XSharp.Internal.CompilerServices.String2Psz("Signature", aMem);
		MemFree((IntPtr)trp->location);
		trp->location = (void*)XSharp.Internal.CompilerServices.String2Psz("LOC", aMem);
		MemFree((IntPtr)trp->title);
		trp->title = (void*)XSharp.Internal.CompilerServices.String2Psz("TITLE", aMem);
		MemFree((IntPtr)trp->isbn);
		trp->isbn = (void*)XSharp.Internal.CompilerServices.String2Psz("ISBN", aMem);
		c.Functions.FehlerBox("Schreiben...");
		EasyCheck.WriteMediaPackage(trp);
		c.Functions.FehlerBox("OK");
		MemFree((IntPtr)trp->uID);
		MemFree((IntPtr)trp);
	  }
	}
	finally
	{
	  XSharp.Internal.CompilerServices.String2PszRelease(aMem);
	}
	return default(__Usual);
  }

  /// <summary>
  /// Passes the given transponder number to the API unchanged; a missing argument is passed as NIL.
  /// </summary>
  [XSharp.Internal.ClipperCallingConvention(new string[] { @"nTrpNr" })]
  public virtual __Usual checkOutItem(params __Usual[] args)
  {
	var nTrpNr = args.Length >= 1 ? args[0] : __Usual._NIL;
	return this.oEasyCheck.checkOutItem(nTrpNr);
  }

  [XSharp.Internal.ClipperCallingConvention(new string[] { @"nTrpNr" })]
  public virtual __Usual checkInItem(params __Usual[] args)
  {
	var nTrpNr = args.Length >= 1 ? args[0] : __Usual._NIL;
	return this.oEasyCheck.checkInItem(nTrpNr);
  }

  [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
  public virtual __Usual wasLiegt(params __Usual[] args)
  {
	return "Keine|Ahung|was|wir|brauchen";
  }

  /// <summary>
  /// Asks the reader for the item count and stores it in nOnStack. The flag is set by comparing the
  /// raw value, so a negative return differs from a stored 0 and sets lStackChanged even though
  /// nOnStack stays 0 afterwards.
  /// </summary>
  [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
  public virtual __Usual wievielLiegt(params __Usual[] args)
  {
	int nAnz;
	nAnz = (int)this.oEasyCheck.GetNumberOfItems();
	if (this.nOnStack != nAnz)
	{
	  this.lStackChanged = true;
	}
	// Any count of zero or below is stored and returned as 0.
	if (nAnz > 0)
	{
	  this.nOnStack = (int)nAnz;
	  return nAnz;
	}
	else
	{
	  this.nOnStack = 0;
	  return 0;
	}
  }

  /// <summary>
  /// Same as wievielLiegt but counts every transponder in the field, including ones without a
  /// recognised item, and shares the same nOnStack and lStackChanged.
  /// </summary>
  [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { })]
  public virtual __Usual wievielTransponderLiegen(params __Usual[] args)
  {
	int nAnz;
	nAnz = (int)this.oEasyCheck.GetNumberOfTransponders();
	if (this.nOnStack != nAnz)
	{
	  this.lStackChanged = true;
	}
	if (nAnz > 0)
	{
	  this.nOnStack = (int)nAnz;
	  return nAnz;
	}
	else
	{
	  this.nOnStack = 0;
	  return 0;
	}
  }

  /// <summary>
  /// Maps EasyCheck error codes -1001 through -1019 to German messages for the user; any other
  /// code, including 0 or positive values, gives the unknown-code text.
  /// </summary>
  public  virtual string GetErrorMessage(int errorCode)
  {
	string result;
	result = "";
	switch (errorCode)
	{
	  case -1001:
		{
		  result =
			"Fehler beim Öffnen des Readers: Der Reader ist möglicherweise nicht angeschlossen, oder am falschen COM-Port angeschlossen. Es ist auch möglich, dass ein anderes Programm gerade auf den USB- oder COM-Port zugreift.";
		  break;
		}
	  case -1002:
		{
		  result = "Fehler beim Schließen des Readers.";
		  break;
		}
	  case -1003:
		{
		  result = "Reader nicht geöffnet: OpenReader wurde nicht aufgerufen.";
		  break;
		}
	  case -1004:
		{
		  result = "Kein Transponder im Feld: Es befindet sich kein Transponder im Feld.";
		  break;
		}
	  case -1005:
		{
		  result = "Medienpaket unvollständig: Eines der Medienpakete im Feld ist unvollständig.";
		  break;
		}
	  case -1006:
		{
		  result =
			"Array Index außerhalb des gültigen Bereichs: Es wurde auf eine Transpondernummer verwiesen, die größer oder gleich der Gesamtzahl der Transponder im Feld ist.";
		  break;
		}
	  case -1007:
		{
		  result = "Fehler beim Checkout: Der Transponder konnte nicht entsichert werden.";
		  break;
		}
	  case -1008:
		{
		  result = "Fehler beim Checkin: Der Transponder konnte nicht gesichert werden.";
		  break;
		}
	  case -1009:
		{
		  result = "Fehler beim Beschreiben des Transponders: Der Transponder konnte nicht beschrieben werden.";
		  break;
		}
	  case -1010:
		{
		  result = "Fehler beim Beschreiben des Medienpakets: Das Medienpaket konnte nicht beschrieben werden.";
		  break;
		}
	  case -1011:
		{
		  result = "Mehrere Transponder im Feld: Diese Fehlermeldung tritt auf, wenn sich mehr als ein Transponder im Feld befindet.";
		  break;
		}
	  case -1012:
		{
		  result =
			"Falscher CountryID: Der CountryID auf dem Transponder stimmt nicht mit dem Ländercode in der EasyCheck.ini überein.";
		  break;
		}
	  case -1013:
		{
		  result =
			"Falsche LibraryID: Die LibraryID auf dem Transponder stimmt nicht mit der LibraryID in der EasyCheck.ini überein.";
		  break;
		}
	  case -1014:
		{
		  result =
			"CRC Prüfsumme ist falsch: Die berechnete CRC Prüfsumme der Daten stimmt nicht mit der CRC Prüfsumme auf dem Transponder überein.";
		  break;
		}
	  case -1015:
		{
		  result =
			"Nicht unterstütztes Datenmodell: Das Datenmodell auf dem Chip wird nicht erkannt oder der Transponder ist leer.";
		  break;
		}
	  case -1016:
		{
		  result =
			"Falscher ItemStatus: Der ItemStatus auf dem Transponder ist nicht 0x01, das Medium kann nicht ausgeliehen werden.";
		  break;
		}
	  case -1017:
		{
		  result =
			"Passwortschutz: Der Transponder konnte nicht entsichert oder gesichert werden, da ein Passwortschutz aktiviert ist.";
		  break;
		}
	  case -1018:
		{
		  result = "Fehler beim Anlegen des Passwortschutzes: Der Passwortschutz konnte nicht gesetzt werden.";
		  break;
		}
	  case -1019:
		{
		  result = "Fehler beim Schreibschützen des Transponders: Der Schreibschutz konnte nicht gesetzt werden.";
		  break;
		}
	  default:
		{
		  result = "Unbekannter Fehlercode.";
		  break;
		}
	}
	return result;
  }

}

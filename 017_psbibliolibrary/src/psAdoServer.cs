/*
 * Extends Xs2Ado.AdoServer with record operations that mostly build T-SQL text, run it through
 * psFunctions.adoExec or psFunctions.getRecordset, and then requery and reposition the cursor.
 * Append and AppendCopy choose their SQL by the runtime class of the instance (dbBenutzer,
 * dbMedien, dbAbonnement and others). For any other table they fall back to schema queries or to
 * the first entry of _fieldArray. After inserting, they sort by RECID, take the last row, restore
 * the previous order and jump back to that bookmark. cCurrentOrder is the shared state that
 * OrderBy and SetOrder write and Seek and orderInfo read. Several methods mimic by-reference
 * parameters by writing adjusted values back into the params array in a finally block.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Windows.Forms;



using XSharp;
using XSharp.Internal;
using psFunctions = c.Functions;

public partial class psAdoServer : Xs2Ado.AdoServer
{
	/// <summary>
	/// Column name used as the current sort key. Seek builds its WHERE-style search expression from
	/// it, and orderInfo returns it. OrderBy stores only the first word of its argument, while
	/// SetOrder stores the whole string it was given.
	/// </summary>
	protected string cCurrentOrder = "";
	/// <summary>
	/// Per the accesses in AppendCopy and getBufferedFieldValue, each entry is an array whose
	/// element 0 is a field name and element 1 is a type letter such as "C" or "N". Its order
	/// matches the columns of aOriginalBuffer.
	/// </summary>
	protected XSharp.__Array _fieldArray { get; set; } = null;
	/// <summary>
	/// Exposes _aSelection as a usual. The setter casts the incoming usual to an array, so
	/// assigning a non-array value fails at the cast.
	/// </summary>
	public virtual XSharp.__Usual aSelection
	{
		get
		{
			return new XSharp.__Usual(_aSelection);
		}
		set
		{
			XSharp.__Usual itmp = value;_aSelection = (XSharp.__Array) itmp;
		}
	}

	public virtual XSharp.__Usual fieldArray
	{
		get
		{
			return new XSharp.__Usual(_fieldArray);
		}
		set
		{
			XSharp.__Usual itmp = value;_fieldArray = (XSharp.__Array) itmp;
		}
	}

	protected string _lastError { get; set; } = "";
	public virtual XSharp.__Usual  lastError
	{
		get
		{
			return new XSharp.__Usual(_lastError);
		}
		set
		{
			XSharp.__Usual itmp = value;_lastError = (string) itmp;
		}
	}

	protected XSharp.__Array _aSelection { get; set; } = null;
	protected XSharp.__Array _aIndex { get; set; } = null;
	protected XSharp.__Array _aField { get; set; } = null;
	protected bool _lIndexChecked { get; set; } = false;
	protected bool _lIndexOpened { get; set; } = false;
	protected bool _lIndexCDX { get; set; } = false;
	protected uint _nIndexItems { get; set; } = 0;
	protected uint _nIndex { get; set; } = 0;
	protected string _cPath { get; set; } = "";
	protected XSharp.__Array _aFieldCargo { get; set; } = null;
	protected bool _lAutoClose { get; set; } = false;
	protected XSharp.__Array _aFieldSpec { get; set; } = null;
	/// <summary>
	/// Table name used in the hand-written SQL of Append, AppendCopy, DeleteSQL,
	/// getDuplicateFreeArray and Zap. The schema-driven Append branch and getNewID use this.Name
	/// instead.
	/// </summary>
	public string cTableName= "";
	public string cFilter = "";
	public string cWhereClause = "";
	public string cStandardWhereClause = "";
	/// <summary>
	/// Only the first argument is passed to base.GetData. A System.DateTime result becomes an
	/// XSharp date only when AdoDateTime.DateTimeAsDate is set; every other value passes through
	/// unchanged.
	/// </summary>
	public override XSharp.__Usual GetData(params XSharp.__Usual[] uFieldID)
	{
		XSharp.__Usual uFieldID_SPLPARAM = (uFieldID!=null && uFieldID.Length >=1) ? uFieldID[0] : XSharp.__Usual._NIL;
		XSharp.__Usual result;
		XSharp.__Usual result_SPLPARAM=base.GetData(uFieldID_SPLPARAM);
		System.DateTime dTmp;
		object oTmp_3 = XSharp.__Usual.ToObject(result_SPLPARAM);
		if (oTmp_3 is System.DateTime) 
		{
			dTmp = (System.DateTime) oTmp_3;
			if (Xs2Ado.AdoDateTime.DateTimeAsDate)
			{
				result_SPLPARAM=new XSharp.__Usual(new XSharp.__Date(dTmp));
			}
		}
		result = result_SPLPARAM;
		return result;
	}


	/// <summary>
	/// Inserts a mostly empty row whose key columns are prefilled, then moves the cursor onto the
	/// row with the highest RECID. Returns true when the insert's adoExec result is true, otherwise
	/// false.
	/// </summary>
	public override XSharp.__Usual Append(params XSharp.__Usual[] arguments)
	{
		string cBNUM = "";
		string cMNUM = "";
		string sQ = "";
		Xs2Ado.AdoRecordSet rsTabInfo;
		XSharp.__Usual nLastRecNo;
		string cOrder = "";
		string cSQL = "";
		bool lRC;
		int nNewID;
		string cPK = "";
		string cIDContent = "";
		string cType = "";
		// Notifications stay suspended while the row is inserted and the cursor is moved. Every
		// exit path that ends the method must call ResetNotification to balance this call.
		SuspendNotification();
		// The first matching class decides the SQL. Each branch fills only the columns that class
		// needs, and the remaining columns are left to the table's defaults.
		if (XSharp.RT.Functions.IsInstanceOf(this,"dbBenutzer"))
		{
			cBNUM = (string) ((dbBenutzer) this).GetNewBNUM();
			// With a new number of, say, B100, this produces INSERT INTO <cTableName> (BNUMMER,
			// ANMDATUM) values ('B100', CURRENT_TIMESTAMP).
			cSQL="INSERT INTO " + cTableName + " (BNUMMER, ANMDATUM) values ('" + cBNUM + "', CURRENT_TIMESTAMP);";
			lRC = (bool) psFunctions.adoExec(cSQL);
		}
		else if (XSharp.RT.Functions.IsInstanceOf(this,"dbMedien"))
		{
			cMNUM = (string) ((dbMedien) this).GetNewMNUM();
			cSQL="INSERT INTO " + cTableName + " (MNUMMER, ZUDATUM, MCODE) values ('" + cMNUM + "', CURRENT_TIMESTAMP,1);";
			lRC = (bool) psFunctions.adoExec(cSQL);
		}
		else if (XSharp.RT.Functions.IsInstanceOf(this,"dbZ3950"))
		{
			cSQL="INSERT INTO " + cTableName + " (PROVIDER) values ('Neuer Anbieter');";
			lRC = (bool) psFunctions.adoExec(cSQL);
		}
		else if (XSharp.RT.Functions.IsInstanceOf(this,"dbAbonnement"))
		{
			// getNewID returns MAX(ABOID)+1, or 1 on an empty table. The number goes into the
			// statement as trimmed Str text, e.g. 18 becomes "18".
			nNewID = (int) getNewID(XSharp.RT.Functions.String2Symbol("ABOID"));
			cSQL="INSERT INTO " + cTableName + " (ABOID, MCODE, ABONAME, ERSCHWID, LIEFERID) VALUES (" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nNewID))+ ", 1, '', 1, 1)";
			lRC = (bool) psFunctions.adoExec(cSQL);
		}
		else if (XSharp.RT.Functions.IsInstanceOf(this,"dbLiefer"))
		{
			nNewID = (int) getNewID(XSharp.RT.Functions.String2Symbol("LIEFNUM"));
			cSQL="INSERT INTO " + cTableName + " (LIEFNUM) VALUES (" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nNewID))+ ")";
			lRC = (bool) psFunctions.adoExec(cSQL);
		}
		else if (XSharp.RT.Functions.IsInstanceOf(this,"dbBestell"))
		{
			// This branch names the BESTELL table literally and does not use cTableName.
			cSQL="INSERT INTO BESTELL (ANZAHL) values (1);";
			lRC = (bool) psFunctions.adoExec(cSQL);
		}
		else
		{
			// The sp_pkeys call returns one row per primary-key column of this.Name. The
			// INFORMATION_SCHEMA query returns every column of the table.
			rsTabInfo = (Xs2Ado.AdoRecordSet) XSharp.__Usual.ToObject(psFunctions.getRecordset("sp_pkeys '" + this.Name + "'"));
			Xs2Ado.AdoRecordSet rsColInfo = (Xs2Ado.AdoRecordSet) XSharp.__Usual.ToObject(psFunctions.getRecordset("select * from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME='" + this.Name + "'"));
			// cPK and cType come from whichever column row the recordset is positioned on first,
			// which is not necessarily a key column.
			cPK=XSharp.Core.Functions.AllTrim((string) rsColInfo.FieldGet(XSharp.RT.Functions.String2Symbol("COLUMN_NAME")));
			cType=XSharp.Core.Functions.AllTrim((string) rsColInfo.FieldGet(XSharp.RT.Functions.String2Symbol("DATA_TYPE")));
			// A single-column key gets a generated value. The column rows are scanned until the
			// key's name matches, so cType is that key's type.
			if (rsTabInfo.RecordCount==1)
			{
				cIDContent = (string) rsTabInfo.FieldGet(XSharp.RT.Functions.String2Symbol("COLUMN_NAME"));
				while (!rsColInfo.EOF && XSharp.Core.Functions.AllTrim((string) rsColInfo.FieldGet(XSharp.RT.Functions.String2Symbol("COLUMN_NAME"))) != XSharp.Core.Functions.AllTrim(cIDContent)) rsColInfo.MoveNext();
				cType=XSharp.Core.Functions.AllTrim((string) rsColInfo.FieldGet(XSharp.RT.Functions.String2Symbol("DATA_TYPE")));
				if (cType == "int") 
				{
					// The next integer key is computed on the server. For example, with MAX(id)=41
					// it inserts 42, and on an empty table MAX is null so it inserts 1.
					cSQL=(string) ("declare @newID int; SELECT @newID=MAX(" + cIDContent + ")+1 from "  + this.Name + "; if @newID is null set @newID=1; "  + "INSERT INTO "  + this.Name + " ("  + cIDContent + ") VALUES (@newID);");
				}
				else if (cType == "varchar" || cType=="char" )
				{
					// Character keys get a short slice of a NEWID() string produced by
					// SUBSTRING(..., 0, 7).
					cSQL=(string) ("INSERT INTO "  + this.Name + " ("  + cIDContent + ") VALUES (SUBSTRING(CONVERT(varchar(255), NEWID()), 0, 7));");
				}
			}
			else
			{
				var rsColumnTypes = (Xs2Ado.AdoRecordSet) XSharp.__Usual.ToObject(psFunctions.getRecordset("select * from INFORMATION_SCHEMA.COLUMNS where TABLE_NAME='" + this.Name + "'"));
				// For tables without exactly one key column, the first column row is filled with
				// '' or 0 depending on its type. Any other type shows an error box and aborts.
				if (cType == "varchar" || cType == "char" || cType=="text")
				{
					cSQL=(string) ("INSERT INTO " + this.Name + " (" + cPK + ") VALUES ('');");
				}
				else if (cType == "int")
				{
					cSQL=(string) ("INSERT INTO " + this.Name + " (" + cPK + ") VALUES (0);");
				}
				else
				{
					psFunctions.FehlerBox((string) ("Datensatz kann nicht angehängt werden. Funktion noch nicht implementiert für Tabelle "+this.Name));
					// ResetNotification must run here because SuspendNotification was called at
					// entry and this path returns early.
					ResetNotification();
					// cSQL stays empty for a single-column key whose type is neither int nor
					// char/varchar, and adoExec is then called with an empty statement.
					return false;
				}
			}
			lRC = (bool) psFunctions.adoExec(cSQL);
		}
		if (lRC)
		{
			cOrder = (string) orderInfo();
			// Under RECID order, GoBottom lands on the row with the highest RECID, which is where
			// the freshly inserted row is expected to be.
			SetOrder("RECID");
			Requery();
			if (RecCount > 0)
			{
				GoBottom();
				nLastRecNo = BookMark;
				// The user's order is restored before its bookmark is reapplied. Notifications are
				// reset first, so the final bookmark move and Notify(7) reach any listeners.
				SetOrder(cOrder);
				ResetNotification();
				BookMark = nLastRecNo;
				Notify(7);
			}
			return true;
		}
		else
		{
			ResetNotification();
		}
		return false;
	}


	/// <summary>
	/// Duplicates the current row, identified by its RECID, giving it a new key that depends on the
	/// subclass. On success the cursor moves to the newest row by RECID.
	/// </summary>
	public virtual XSharp.__Usual AppendCopy(params XSharp.__Usual[] arguments)
	{
		// The RECID is read before any branch runs. Every SQL statement below filters on this
		// value.
		int nRecID = (int) this.FIELDGET(XSharp.RT.Functions.String2Symbol("RECID"));
		string cRecID = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRecID));
		string cMNummer = "";
		string cMNummerNew = "";
		XSharp.__Usual nLastRecNo;
		string cBnummerNew = "";
		string cOrder = "";
		string cSQL = "";
		bool lRC = false;
		int nNewId = 0;
		string cContent = "";
		string cParentIDField = "";
		string cParentIDNewVal = "";
		if (XSharp.RT.Functions.IsInstanceOf(this,"dbBenutzer"))			
		{
			cBnummerNew = (string) ((dbBenutzer) this).GetNewBNUM();
			// The row is copied into a physical table TempTable_benutzer, renumbered, and its
			// counters and dates are cleared. The recid column is dropped so that SELECT * lines
			// up with the remaining columns of BENUTZER; the work table is then dropped.
			cSQL = "SELECT * INTO TempTable_benutzer FROM " + cTableName + " WHERE recid = " + cRecID + "; "
			+ "UPDATE TempTable_benutzer SET BNUMMER='" + cBnummerNew + "', anmdatum=CONVERT (date, GETDATE()), konto=0, bemintern='', aus_freq=0,ldatum=null, geae_am=null "
			+ "WHERE RECID=" + cRecID + ";"
			+ "ALTER TABLE TempTable_benutzer DROP COLUMN recid;"
			+ "INSERT INTO BENUTZER SELECT * FROM TempTable_benutzer;DROP TABLE TempTable_benutzer;";
			lRC = (bool) psFunctions.adoExec(cSQL);			
		}
		
		else if (XSharp.RT.Functions.IsInstanceOf(this,"dbMedien"))
		{
			cMNummer = (string) this.FIELDGET(XSharp.RT.Functions.String2Symbol("MNUMMER"));
			cMNummerNew = (string) ((dbMedien) this).GetNewMNUM();
			// Media rows are duplicated by dbMedien.dupliziereMedium under a freshly generated
			// MNUMMER. No SQL is built here.
			lRC = (bool) ((dbMedien) this).dupliziereMedium(cMNummer, cMNummerNew,true,true,true);	
			
		}
		
		else if (XSharp.RT.Functions.IsInstanceOf(this,"dbGazetten"))			
		{			
			// The row is copied unchanged except for RECID through the session temp table #temp.
			// Requery and Notify(3) run whether or not the copy succeeded.
			cSQL = "SELECT * INTO #temp FROM " + cTableName + " WHERE recid = " + cRecID + "; "
			+ "ALTER TABLE #temp DROP COLUMN recid;"
			+ "INSERT INTO " + cTableName + "  SELECT * FROM #temp;"
			+ "DROP TABLE #temp;";
			lRC = (bool) psFunctions.adoExec(cSQL);			
			Requery();
			Notify(3);
		}
		
		else if (XSharp.RT.Functions.IsInstanceOf(this,"dbAbonnement"))			
		{			
			// The new AboID is computed on the server as MAX(aboid)+1, or 1 on an empty table. The
			// subscription row and all of its zeitschriftenumlauf rows are copied under that new
			// ID in a single batch.
			cSQL = "declare @newAboID int; "
			+ "declare @oldAboID int; "
			+ "set @newAboID = (select COALESCE(max(aboid),0)+1 as newid from abonnement); "
			+ "set @oldAboID = (select aboID from abonnement where RECID=" + cRecID + ");"
			+ "insert into abonnement (AboID, AboName, MCODE, ErschwID, LieferID, Vertragsnr, Verlag, GueltigVon, GueltigBis, Bemerkung) "
			+ "SELECT @newAboID, AboName, MCODE, ErschwID, LieferID, Vertragsnr, Verlag, GueltigVon, GueltigBis, Bemerkung from abonnement where RECID=" + cRecID + "; "
			+ "insert into zeitschriftenumlauf (AboID, BNUMMER, OrderID) "
			+ "SELECT @newAboID, BNUMMER, OrderID from zeitschriftenumlauf where aboID=@oldAboID; ";
			lRC = (bool) psFunctions.adoExec(cSQL);			
			Requery();
			Notify(3);
		}
		
		else
		{			
			if (XSharp.RT.Functions.IsAccess(this,"fieldArray"))
			{
				// The first _fieldArray entry is treated as the parent key. A "C" key is set to
				// the literal '-'. An "N" key gets getNewID's next value, e.g. 7 when the current
				// maximum is 6.
				string cFieldType = (string) ((XSharp.IIndexer) _fieldArray[0])[1];
				cParentIDField = XSharp.Core.Functions.Upper((string) ((XSharp.IIndexer) _fieldArray[0])[0]);
				if (cFieldType=="C")
				{
					cParentIDNewVal = "'-'";
				}
				else if (cFieldType == "N")
				{
					nNewId = (int) getNewID(XSharp.RT.Functions.String2Symbol((string) ((XSharp.IIndexer) _fieldArray[0])[0]));
					cParentIDNewVal = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nNewId));
				
				}
				else
				{
					psFunctions.FehlerBox("Unbekannter Feldtyp. Bitte Funktion überprüfen.");
					return false;
				}
			}
			else
			{
				psFunctions.FehlerBox("Funktion AppendCopy() nicht implementiert für diese Tabelle.");
				return false;
			}
			
			// This is the same temp-table copy as the dbGazetten branch, plus an UPDATE that swaps
			// the parent key for cParentIDNewVal before inserting.
			cSQL = "SELECT * INTO #temp FROM " + cTableName + " WHERE recid = " + cRecID + "; "
				+ "UPDATE #temp SET " + cParentIDField + "=" + cParentIDNewVal + " WHERE recid = " + cRecID + ";"
				+ "ALTER TABLE #temp DROP COLUMN recid;"
				+ "INSERT INTO " + cTableName + "  SELECT * FROM #temp;"
				+ "DROP TABLE #temp;";
				
			lRC = (bool) psFunctions.adoExec(cSQL);			
			Requery();
			Notify(3);
		}
		
		// Unlike Append, the bookmark is restored without a RecCount check and without a final
		// notify.
		if (lRC)
		{
			SuspendNotification();
			cOrder = (string) orderInfo();
			SetOrder("RECID");
			Requery();
			GoBottom();
			nLastRecNo = BookMark;
			SetOrder(cOrder);
			ResetNotification();
			BookMark = nLastRecNo;
			return true;
		}
		return false;
	}		


	/// <summary>
	/// Copies field by field through the server interface: it snapshots all values, appends via
	/// Append, then writes back fields 2..FCount. It returns the new RecNo, or -1 when Append
	/// fails.
	/// </summary>
	public virtual XSharp.__Usual AppendCopy_DEPRECATED(params XSharp.__Usual[] arguments)
	{
		XSharp.__Array aFields;
		uint i;
		int fCount = (int) this.FCount;
		aFields = XSharp.RT.Functions.ArrayNew(fCount);
		for (i=1;((uint) i<=fCount);i++)
		{
			aFields[(int) i-1]=this.FIELDGET(i);
		}
		this.GoBottom();
		if ((bool) this.Append())
		{
			// Field 1 is skipped outright. A RECID column found at any later position is not
			// written, and an error box reports it.
			for (i=2;((uint) i<=fCount);i++)
			{
				if (!(XSharp.Core.Functions.Upper((string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0]) == "RECID"))
				{
					this.FIELDPUT(i,aFields[(int) i-1]);
				}
				else
				{
					psFunctions.FehlerBox("RecID Spalte gefunden!");
				}
			}
			return this.RecNo;
		}
		return -1;
	}


	/// <summary>
	/// Copies one row from another server into this table with a single INSERT ... SELECT. Columns
	/// come from this.DBStruct without RECID, and the key columns MNUMMER and BNUMMER take
	/// cPrimaryKey.
	/// </summary>
	public virtual XSharp.__Usual AppendCopyFrom(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual oServer = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		XSharp.__Usual cPrimaryKey = (arguments!=null && arguments.Length >=2) ? arguments[1] : XSharp.__Usual._NIL;
		uint i;
		int cnt;
		string cTableNameSourceTemp = "";
		string cTableNameDestTemp = "";
		string cSQL = "";
		string cQttFields = "";
		string cToFields = "";
		// The loop bound is the source server's FCount, but the column names are read from this
		// server's DBStruct. Both servers are therefore assumed to share the same column layout.
		cnt=(int) XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer),"FCount");
		XSharp.RT.Functions.ArrayNew(cnt);
		cTableNameSourceTemp=XSharp.RT.Functions.Symbol2String((XSharp.__Symbol) XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer),"namesym"));
		cTableNameDestTemp = XSharp.RT.Functions.Symbol2String((XSharp.__Symbol) NameSym);
		// The source row is identified by its current RECID, read through a late-bound Fieldget
		// call.
		uint nRecID = (uint) XSharp.RT.Functions.__InternalSend(oServer,"Fieldget",XSharp.RT.Functions.String2Symbol("RECID"));
		for (i=1;((uint) i<=cnt);i++)
		{
			if (XSharp.Core.Functions.Upper((string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0]) != "RECID")
			{
				cToFields = cToFields + (string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0];
				if (XSharp.Core.Functions.Upper((string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0]) == "MNUMMER" || XSharp.Core.Functions.Upper((string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0]) == "BNUMMER")
				{
					// The key is trimmed and embedded as a quoted literal with single quotes
					// doubled. For example, O'1 becomes 'O''1'.
					cQttFields = cQttFields + "'" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim((string) cPrimaryKey),"'","''") + "'";
				}
				else
				{
					cQttFields = cQttFields + (string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0];
				}
				cQttFields = cQttFields + ",";
				cToFields = cToFields + ",";
			}
		}
		// Each column appended a trailing comma, so one character is cut from each list. For
		// example, "A,B," becomes "A,B".
		cQttFields=XSharp.RT.Functions.SubStr(cQttFields,1,XSharp.RT.Functions.Len(cQttFields) - 1);
		cToFields=XSharp.RT.Functions.SubStr(cToFields,1,XSharp.RT.Functions.Len(cToFields) - 1);
		// The result is, e.g., INSERT INTO MEDIEN (A,B) SELECT A,'M1' FROM MEDIEN_ALT s where
		// s.recid=5.
		cSQL = "INSERT INTO " + cTableNameDestTemp + " (" + cToFields + ") " + "SELECT " + cQttFields + " FROM " + cTableNameSourceTemp + " s where s.recid=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRecID));
		if ((bool) psFunctions.adoExec(cSQL,true))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Builds the same INSERT ... SELECT as AppendCopyFrom, but adds separators inline instead of
	/// trimming afterwards.
	/// </summary>
	public virtual XSharp.__Usual AppendCopyFrom_OLD_3(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual oServer = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		XSharp.__Usual cPrimaryKey = (arguments!=null && arguments.Length >=2) ? arguments[1] : XSharp.__Usual._NIL;
		uint i;
		int cnt;
		string cTableNameSourceTemp = "";
		string cTableNameDestTemp = "";
		string cSQL = "";
		string cQttFields = "";
		string cToFields = "";
		cnt=(int) XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer),"FCount");
		XSharp.RT.Functions.ArrayNew(cnt);
		cTableNameSourceTemp=XSharp.RT.Functions.Symbol2String((XSharp.__Symbol) XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer),"namesym"));
		cTableNameDestTemp = XSharp.RT.Functions.Symbol2String((XSharp.__Symbol) NameSym);
		uint nRecID = (uint) XSharp.RT.Functions.__InternalSend(oServer,"Fieldget",XSharp.RT.Functions.String2Symbol("RECID"));
		for (i=1;((uint) i<=cnt);i++)
		{
			if (XSharp.Core.Functions.Upper((string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0]) != "RECID")
			{
				cToFields = cToFields + (string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0];
				if (XSharp.Core.Functions.Upper((string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0]) == "MNUMMER" || XSharp.Core.Functions.Upper((string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0]) == "BNUMMER")
				{
					cQttFields = cQttFields + "'" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim((string) cPrimaryKey),"'","''") + "'";
				}
				else
				{
					cQttFields = cQttFields + (string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0];
				}
				// ", " is added after every non-RECID column except at position cnt. The lists
				// come out clean only when the RECID column is not the last one.
				if (i != cnt)
				{
					cQttFields = cQttFields + ", ";
					cToFields = cToFields + ", ";
				}
			}
		}
		cSQL = "INSERT INTO " + cTableNameDestTemp + " (" + cToFields + ") " + "SELECT " + cQttFields + " FROM " + cTableNameSourceTemp + " s where s.recid=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRecID));
		if ((bool) psFunctions.adoExec(cSQL,true))
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Copies through the record interface instead of SQL: source values are read by position, a
	/// row is appended, and then the values are put back. BNUMMER and MNUMMER get cPrimaryKey and
	/// RECID is left untouched.
	/// </summary>
	public virtual XSharp.__Usual AppendCopyFrom_OLDSQL(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual oServer = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		XSharp.__Usual cPrimaryKey = (arguments!=null && arguments.Length >=2) ? arguments[1] : XSharp.__Usual._NIL;
		XSharp.__Array aFields;
		uint i;
		int fCount = (int) XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer),"FCount");
		aFields = XSharp.RT.Functions.ArrayNew(fCount);
		for (i=1;((uint) i<=fCount);i++)
		{
			aFields[(int) i-1]=XSharp.RT.Functions.__InternalSend(oServer,"FIELDGET",i);
		}
		this.GoBottom();
		if ((bool) this.Append())
		{
			SuspendNotification();
			for (i=1;((uint) i<=fCount);i++)
			{
				if ((XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper((string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0]),"BNUMMER")) || (XSharp.RT.Functions.__StringEquals(XSharp.Core.Functions.Upper((string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0]),"MNUMMER")))
				{
					this.FIELDPUT(i,cPrimaryKey);
				}
				else
				{
					if (XSharp.Core.Functions.Upper((string) ((XSharp.IIndexer) ((XSharp.IIndexer) this.DBStruct)[(int) i-1])[0]) != "RECID")
					{
						this.FIELDPUT(i,aFields[(int) i-1]);
					}
				}
			}
			ResetNotification();
			// Commit stores the FIELDPUT changes after notifications have been reset.
			Commit();
			return true;
		}
		return false;
	}


	/// <summary>
	/// Scans all rows from the top for another row whose symField equals uValue. String values are
	/// compared case-insensitively, and the current row is excluded by comparing RecNo. The
	/// original record is restored before returning.
	/// </summary>
	public virtual XSharp.__Usual checkForDuplicates(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual symField = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		XSharp.__Usual uValue = (arguments!=null && arguments.Length >=2) ? arguments[1] : XSharp.__Usual._NIL;
		int nOldRecNo;
		bool lDouble = false;
		this.FIELDGET(symField);
		nOldRecNo= (int) this.RecNo;
		this.GoTop();
		while (!this.EoF)
		{
			// Because && binds tighter than ||, this reads as (case-insensitive string match and
			// other row) or (exact match and other row).
			if (XSharp.RT.Functions.IsString(uValue) && XSharp.Core.Functions.Upper((string) this.FIELDGET(symField)) == XSharp.Core.Functions.Upper((string) uValue) && this.RecNo != nOldRecNo || this.FIELDGET(symField) == uValue && this.RecNo != nOldRecNo)
			{
				lDouble = true;
				break;
			}
			this.Skip();
		}
		this.RecNo = nOldRecNo;
		return lDouble;
	}


	public virtual XSharp.__Usual clearFilter(params XSharp.__Usual[] arguments)
	{
		this.SetFilter("");
		return XSharp.__Usual._NIL;
	}


	/// <summary>
	/// Deletes the current row by its RECID, requeries, and keeps the cursor near its old position.
	/// Returns adoExec's result.
	/// </summary>
	public virtual XSharp.__Usual DeleteSQL(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual lBackupRecord = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		try
		{
			string cSQL = "";
			bool lSuccess;
			uint nRecID;
			string cRecID = "";
			// A missing argument becomes false. The finally block writes it back into
			// arguments[0].
			XSharp.RT.Functions.Default(ref lBackupRecord,false);
			nRecID = (uint) this.FIELDGET(XSharp.RT.Functions.String2Symbol("RECID"));
			cRecID = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRecID));
			this.Notify(2);
			int nOldRecNo = (int) this.RecNo;
			cSQL = cSQL+"DELETE FROM " + cTableName + " WHERE RECID=" + cRecID + ";";
			lSuccess = (bool) psFunctions.adoExec(cSQL);
			Requery();
			// With 10 rows and the 10th deleted, 9 rows remain; old RecNo 10 is greater than 9, so
			// the cursor goes to the last row. Otherwise it returns to the same row number.
			if ((XSharp.__Usual) nOldRecNo > this.RecCount )
			{
				this.GoBottom();
			}
			else
			{
				this.RecNo = nOldRecNo;
			}
			this.Notify(3);
			this.Notify(6);
			return lSuccess;
		}
		finally
		{
			if (arguments!=null && arguments.Length >=1)
			{
				arguments[0] = lBackupRecord;
			}
		}
	}


	/// <summary>
	/// Returns true when DBStruct contains a column whose trimmed, upper-cased name equals cFeld.
	/// The loop checks every entry and does not stop at a match.
	/// </summary>
	public virtual XSharp.__Usual existiertFeld(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual cFeld = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		XSharp.__Array aStruct;
		int i;
		bool lFeldExist = false;
		aStruct=(XSharp.__Array) this.DBStruct;
		for (i=1;((uint) i<=XSharp.RT.Functions.ALen(aStruct));i++)
		{
			if (XSharp.Core.Functions.AllTrim(XSharp.Core.Functions.Upper((string) ((XSharp.IIndexer) aStruct[(int) i-1])[0])) == XSharp.Core.Functions.AllTrim(XSharp.Core.Functions.Upper((string) cFeld)))
			{
				lFeldExist = true;
			}
		}
		return lFeldExist;
	}


	/// <summary>
	/// Reads a field's value from the first row of aOriginalBuffer instead of from the live record.
	/// The column is found through the field's 1-based position in _fieldArray.
	/// </summary>
	public virtual XSharp.__Usual getBufferedFieldValue(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual sField = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		int fZelle = 0;
		XSharp.__Usual uResult;
		for (int i = 1; i <= (int) XSharp.RT.Functions.ALen(_fieldArray); i++)
		{
			if (XSharp.RT.Functions.String2Symbol((string) ((XSharp.IIndexer) _fieldArray[i-1])[0]) == (XSharp.__Symbol) sField)
			{
				fZelle = i;
				break;
			}
		}
		// fZelle stays 0 when sField is not in _fieldArray, which makes the index -1.
		uResult = ((XSharp.IIndexer) ((XSharp.IIndexer) XSharp.RT.Functions.IVarGet(this,"aOriginalBuffer"))[0])[fZelle-1];
		// Key numbers are returned as trimmed strings. A numeric 123 passes through Str(…,16,0)
		// and becomes "123".
		if ((XSharp.__Symbol) sField == XSharp.RT.Functions.String2Symbol("BNUMMER") || (XSharp.__Symbol) sField == XSharp.RT.Functions.String2Symbol("MNUMMER"))
		{
			if (!XSharp.RT.Functions.IsString(uResult))
			{
				uResult=XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(uResult,16,0));
			}
			else
			{
				uResult=XSharp.Core.Functions.AllTrim((string) uResult);
			}
		}
		return uResult;
	}


	/// <summary>
	/// Returns a new array holding each distinct value of symField in cTableName, in the order the
	/// server delivers them. An empty result gives an empty array.
	/// </summary>
	public virtual XSharp.__Usual getDuplicateFreeArray(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual symField = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		Xs2Ado.AdoRecordSet rsOrderList;
		XSharp.__Array aList = new XSharp.__Array(new XSharp.__Usual[0]);
		rsOrderList = (Xs2Ado.AdoRecordSet) XSharp.__Usual.ToObject(psFunctions.getRecordset("SELECT DISTINCT " + XSharp.RT.Functions.Symbol2String((XSharp.__Symbol) symField) + " FROM " + cTableName));
		if (rsOrderList.RecordCount > 0)
		{
			rsOrderList.MoveFirst();
			while (!rsOrderList.EOF)
			{
				XSharp.__Usual cEntry = rsOrderList.FieldGet(symField);
				XSharp.RT.Functions.AAdd(aList,cEntry);
				rsOrderList.MoveNext();
			}
		}
		rsOrderList.Close();
		return aList;
	}


	/// <summary>
	/// Returns the trimmed inhalt of the mediendbt row for the trimmed MNummer, with quotes doubled
	/// in the query. If several rows match, the last one wins, and if none match the result is "".
	/// </summary>
	public virtual XSharp.__Usual GetMedienInhalt(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual MNummer = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		string cInhalt;
		cInhalt = "";
		Xs2Ado.AdoRecordSet rsSTichwort;
		rsSTichwort = (Xs2Ado.AdoRecordSet) XSharp.__Usual.ToObject(psFunctions.getRecordset("SELECT inhalt FROM mediendbt where mnummer='" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim((string) MNummer),"'","''") + "';"));
		while (!rsSTichwort.EOF)
		{
			cInhalt = XSharp.Core.Functions.AllTrim((string) rsSTichwort.FieldGet(XSharp.RT.Functions.String2Symbol("INHALT")));
			rsSTichwort.MoveNext();
		}
		rsSTichwort.Close();
		return cInhalt;
	}


	/// <summary>
	/// Same lookup as GetMedienInhalt, but reads the kurzbeschr column.
	/// </summary>
	public virtual XSharp.__Usual GetMedienKurzbeschreibung(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual MNummer = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		string cKurzbeschr;
		cKurzbeschr = "";
		Xs2Ado.AdoRecordSet rsSTichwort;
		rsSTichwort = (Xs2Ado.AdoRecordSet) XSharp.__Usual.ToObject(psFunctions.getRecordset("SELECT kurzbeschr FROM mediendbt where mnummer='" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim((string) MNummer),"'","''") + "';"));
		while (!rsSTichwort.EOF)
		{
			cKurzbeschr = XSharp.Core.Functions.AllTrim((string) rsSTichwort.FieldGet(XSharp.RT.Functions.String2Symbol("KURZBESCHR")));
			rsSTichwort.MoveNext();
		}
		rsSTichwort.Close();
		return cKurzbeschr;
	}


	/// <summary>
	/// Computes the next integer for symField as COALESCE(MAX(field),0)+1 over this.Name. For
	/// example, a maximum of 17 gives 18 and an empty table gives 1. Two callers running it at the
	/// same moment can get the same number.
	/// </summary>
	public virtual XSharp.__Usual getNewID(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual symField = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		string cTable;
		string cField;
		cTable=(string) this.Name;
		cField=XSharp.RT.Functions.Symbol2String((XSharp.__Symbol) symField);
		return (int) XSharp.RT.Functions.__InternalSend(psFunctions.getRecordset("select COALESCE(max(" + cField + "), 0)+1 as newid from " + cTable),"FIELDGET",XSharp.RT.Functions.String2Symbol("NEWID"));
	}


	/// <summary>
	/// Joins every SWORT.wort for the given INVNUM into one comma-separated string.
	/// </summary>
	public virtual XSharp.__Usual getSWoerter(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual MNummer = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		string cKurzbeschr;
		cKurzbeschr = "";
		Xs2Ado.AdoRecordSet rsSTichwort;
		rsSTichwort = (Xs2Ado.AdoRecordSet) XSharp.__Usual.ToObject(psFunctions.getRecordset("SELECT s.wort FROM SWORT S where S.INVNUM='" + XSharp.RT.Functions.StrTran(XSharp.Core.Functions.AllTrim((string) MNummer),"'","''") + "';"));
		while (!rsSTichwort.EOF)
		{
			cKurzbeschr = cKurzbeschr + XSharp.Core.Functions.AllTrim((string) rsSTichwort.FieldGet(XSharp.RT.Functions.String2Symbol("WORT"))) + ", ";
			rsSTichwort.MoveNext();
		}
		rsSTichwort.Close();
		if (!XSharp.RT.Functions.Empty(cKurzbeschr))
		{
			// The last ", " is removed by cutting before the last comma. For example, "A, B, " has
			// its last comma at position 5, so SubStr(1,4) returns "A, B".
			return XSharp.RT.Functions.SubStr(cKurzbeschr,1,XSharp.Core.Functions.RAt(",",cKurzbeschr) - 1);
		}
		return cKurzbeschr;
	}


	/// <summary>
	/// Builds {trimmed text, id} pairs for every row from the top. The cursor is left at EOF
	/// afterwards.
	/// </summary>
	public virtual XSharp.__Usual getValueTransformList(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual IDfield = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		XSharp.__Usual TextField = (arguments!=null && arguments.Length >=2) ? arguments[1] : XSharp.__Usual._NIL;
		XSharp.__Array aList = new XSharp.__Array(new XSharp.__Usual[0]);
		string cEntry="";
		GoTop();
		while (!this.EoF)
		{
			cEntry=XSharp.Core.Functions.AllTrim((string) FIELDGET(TextField));
			XSharp.RT.Functions.AAdd(aList,new XSharp.__Array(new XSharp.__Usual[]{cEntry,this.FIELDGET(IDfield)}));
			Skip();
		}
		return aList;
	}


	/// <summary>
	/// Positions on the row whose RECID equals nRecID by searching from the top with
	/// Find("RECID=n"). On failure the previous RecNo is restored and false is returned.
	/// </summary>
	public virtual XSharp.__Usual gotoRecID(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual nRecID = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		int nOldRecNo;
		string cQ="";
		if (XSharp.RT.Functions.IsNil(nRecID) || !XSharp.RT.Functions.IsNumeric(nRecID))
		{
			return false;
		}
		nOldRecNo = (int) this.RecNo;
		SuspendNotification();
		this.GoTop();
		cQ = "RECID=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(nRecID));
		if (!(bool) this.Find(cQ,0,1))
		{
			this.RecNo=nOldRecNo;
			ResetNotification();
			return false;
		}
		ResetNotification();
		return true;
	}


	/// <summary>
	/// A filter counts as not set when it is NIL, an empty string or the number 0. Any other value
	/// counts as set.
	/// </summary>
	public virtual XSharp.__Usual istFilterGesetzt(params XSharp.__Usual[] arguments)
	{
		if (XSharp.RT.Functions.IsNil(this.Filter))
		{
			return false;
		}
		if (XSharp.RT.Functions.IsString(this.Filter) && this.Filter =="")
		{
			return false;
		}
		if (XSharp.RT.Functions.IsNumeric(this.Filter) && this.Filter==0)
		{
			return false;
		}
		return true;
	}


	/// <summary>
	/// Only shows an error box and reports success.
	/// </summary>
	public virtual XSharp.__Usual LockCurrentRecord(params XSharp.__Usual[] arguments)
	{
		psFunctions.FehlerBox("Methode LockCurrentRecord aufgerufen. Existiert nicht in psAdoServer. Bitte Aufruf entfernen!");
		return true;
	}


	/// <summary>
	/// Sorts by cValue and remembers the bare column name for Seek. For example, "NAME DESC" stores
	/// "NAME". BEMERKUNG is wrapped as cast(BEMERKUNG as varchar(100)) before sorting, so
	/// "BEMERKUNG DESC" becomes "cast(BEMERKUNG as varchar(100)) DESC".
	/// </summary>
	public override XSharp.__Usual OrderBy(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual cValue = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		try
		{
			string cCleanOrder = "";
			cValue = XSharp.Core.Functions.AllTrim((string) cValue);
			if (XSharp.Core.Functions.At(" ",(string) cValue) != 0)
			{
				cCleanOrder = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.SubStr(cValue,1,XSharp.Core.Functions.At(" ",(string) cValue)));
			}
			else
			{
				cCleanOrder = (string) cValue;
			}
			this.cCurrentOrder = cCleanOrder;
			if (XSharp.Core.Functions.AllTrim(XSharp.Core.Functions.Upper(cCleanOrder)) == "BEMERKUNG")
			{
				cValue=XSharp.RT.Functions.StrTran(cValue,cCleanOrder,"cast(" + cCleanOrder + " as varchar(100))");
			}
			base.OrderBy(cValue);
		}
		finally
		{
			if (arguments!=null && arguments.Length >=1)
			{
				// The trimmed and possibly rewritten cValue is written back into arguments[0].
				arguments[0] = cValue;
			}
		}
		return XSharp.__Usual._NIL;
	}


	/// <summary>
	/// An argument of 6 returns 0. Anything else, including no argument, returns the stored
	/// cCurrentOrder.
	/// </summary>
	public virtual XSharp.__Usual orderInfo(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual uValue = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		if (uValue == 6)
		{
			return 0;
		}
		return cCurrentOrder;
	}


	/// <summary>
	/// Only shows an error box and returns 0. OrderKeyNo below behaves the same way.
	/// </summary>
	public virtual XSharp.__Usual OrderKeyCount(params XSharp.__Usual[] arguments)
	{
		psFunctions.FehlerBox("Methode OrderKeyCount aufgerufen. Existiert nicht in psAdoServer. Bitte Aufruf entfernen!");
		return 0;
	}


	public virtual XSharp.__Usual OrderKeyNo(params XSharp.__Usual[] arguments)
	{
		psFunctions.FehlerBox("Methode OrderKeyNo aufgerufen. Existiert nicht in psAdoServer. Bitte Aufruf entfernen!");
		return 0;
	}


	/// <summary>
	/// Finds the first row, from the top, that matches uValue in the current order column. Numbers
	/// match exactly: column NAME and 42 give "NAME=42". Strings match as a prefix with quotes
	/// doubled: O'B gives "NAME like 'O''B%'". An empty value or an empty order returns false
	/// without moving.
	/// </summary>
	public override XSharp.__Usual Seek(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual uValue = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		string cSeek="";
		bool lFound = false;
		if (!this.Used)
		{
			return false;
		}
		if ((cCurrentOrder != "") && !XSharp.RT.Functions.Empty(uValue))
		{
			this.GoTop();
			if (XSharp.RT.Functions.IsNumeric(uValue))
			{
				cSeek = cCurrentOrder + "=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(uValue));
			}
			else
			{
				cSeek = (string) (cCurrentOrder + " like '" + XSharp.RT.Functions.StrTran(uValue,"'","''") + "%'");
			}
			lFound=(bool) Find(cSeek,0,1);
		}
		return lFound;
	}


	/// <summary>
	/// Inserts or updates the mediendbt texts for one MNUMMER in a single IF NOT EXISTS … else …
	/// batch. All three values have their quotes doubled. Returns true whatever adoExec reports.
	/// </summary>
	public virtual XSharp.__Usual setMedienTexte(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual cMNummer = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		XSharp.__Usual cInhalt = (arguments!=null && arguments.Length >=2) ? arguments[1] : XSharp.__Usual._NIL;
		XSharp.__Usual cKurzbeschreibung = (arguments!=null && arguments.Length >=3) ? arguments[2] : XSharp.__Usual._NIL;
		try
		{
			cMNummer = XSharp.Core.Functions.AllTrim((string) cMNummer);
			cInhalt = XSharp.RT.Functions.StrTran(cInhalt,"'","''");
			cKurzbeschreibung = XSharp.RT.Functions.StrTran(cKurzbeschreibung,"'","''");
			string cMNummerSql = XSharp.RT.Functions.StrTran(cMNummer,"'","''");
			psFunctions.adoExec("IF NOT EXISTS ( SELECT 1 FROM mediendbt WHERE mnummer='" + cMNummerSql + "')" + "insert into mediendbt (mnummer,inhalt, kurzbeschr) values ('" + cMNummerSql + "','" + cInhalt + "', '" + cKurzbeschreibung + "')" + " else " + " update mediendbt SET kurzbeschr='" + cKurzbeschreibung + "', inhalt='" + cInhalt + "' where mnummer='" + cMNummerSql + "'");
			return true;
		}
		finally
		{
			// The caller's array receives the trimmed MNUMMER and the quote-doubled text values,
			// not the originals.
			if (arguments!=null && arguments.Length >=1)
			{
				arguments[0] = cMNummer;
				if (arguments.Length >=2)
				{
					arguments[1] = cInhalt;
					if (arguments.Length >=3)
					{
						arguments[2] = cKurzbeschreibung;
					}
				}
			}
		}
	}


	/// <summary>
	/// Changes the sort order while staying on the current row. The order goes straight to
	/// base.OrderBy, so the BEMERKUNG cast and the first-word trimming of OrderBy do not apply
	/// here, and cCurrentOrder keeps the full string.
	/// </summary>
	public override XSharp.__Usual SetOrder(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual uValue = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		if (!this.Used)
		{
			psFunctions.logWrite("SetOrder() in psAdoServer ohne aktives Recordset");
			return XSharp.__Usual._NIL;
		}
		if (XSharp.RT.Functions.IsString(uValue))
		{
			this.cCurrentOrder = (string) uValue;
			SuspendNotification();
			// cCurrentOrder is already updated at this point. A row without a RECID, such as on an
			// empty result, returns here without reordering.
			if (XSharp.RT.Functions.IsNil(this.FIELDGET(XSharp.RT.Functions.String2Symbol("RECID"))))
			{
				ResetNotification();
				return XSharp.__Usual._NIL;
			}
			int nRecDauer = (int) this.FIELDGET(XSharp.RT.Functions.String2Symbol("RECID"));
			base.OrderBy(uValue);
			// After sorting, the cursor is moved back to the row that had the saved RECID.
			this.gotoRecID(nRecDauer);
			ResetNotification();
		}
		else
		{
			psFunctions.FehlerBox("Diese Sortierreihenfolge kann leider nicht gesetzt werden. Bitte wählen Sie eine andere.");
		}
		return XSharp.__Usual._NIL;
	}



	/// <summary>
	/// Empties cTableName with TRUNCATE TABLE when it holds a string. uSource is not read.
	/// </summary>
	public virtual XSharp.__Usual Zap(params XSharp.__Usual[] arguments)
	{
		XSharp.__Usual uSource = (arguments!=null && arguments.Length >=1) ? arguments[0] : XSharp.__Usual._NIL;
		if (!XSharp.RT.Functions.IsNil(cTableName))
		{
			if (XSharp.RT.Functions.IsString(cTableName))
			{
				XSharp.__Usual lSuccess= psFunctions.adoExec("TRUNCATE TABLE " + cTableName + ";");
			}
		}
		else
		{
			XSharp.__Usual nFehler=psFunctions.FehlerBox("ZAP NICHT MÖGLICH! Tabelle als String angeben");
		}
		return XSharp.__Usual._NIL;
	}
}

/*
 * Runs SQL command text over a shared ADO connection and records failures instead of letting them
 * propagate. The constructor clears the error state and binds one reusable command object to the
 * connection from getAdoConnection. Each exec swaps in a break-style error block, executes, then
 * restores the global error block. A failure goes either to the log file or to the in-memory error
 * and command arrays, depending on the logging flag. The callback classes build a connection
 * string from global settings and give fixed answers to table queries.
 */
#pragma warning disable 1591

using System;
using XSharp;
using VO;
using static brirevex.Functions;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;
using Functions = c.Functions;
using GlobalNames = m;

public class Ado
{
	#region Members
	protected string cLastError;
	protected string cLastCommand;
	/// <summary>
	/// Grows by one entry for each failed exec while file logging is off, and only clearErrors
	/// empties it, so it keeps failures from earlier calls.
	/// </summary>
	protected __Array aLastErrors;
	protected __Array aLastCommands;
	protected bool lError;
	protected Xs2Ado.AdoConnection oConn;
	protected Xs2Ado.AdoCommand oCmd;
	/// <summary>
	/// Handle from FCreate in SetErrorLog; exec writes to it only when lLogToFile is set, so
	/// SetErrorLog should run before logging is enabled.
	/// </summary>
	protected unsafe void* ptrLogFile;
	protected bool lLogToFile;
	#endregion

	#region "ACCESS"
	public virtual __Usual isError
	{
		get { return lError; }
	}

	public virtual __Usual LastError
	{
		get { return cLastError; }
	}

	public virtual __Usual LastErrors
	{
		get { return aLastErrors; }
	}

	/// <summary>
	/// Puts CRLF after each message, e.g. errors "a" and "b" give "a\r\nb\r\n"; an empty array
	/// gives "".
	/// </summary>
	public virtual __Usual LastErrorsAsString
	{
		get
		{
			string cErrors = "";
			foreach (__Usual x in aLastErrors)
			{
				cErrors = (string)(cErrors + (x + "\r\n"));
			}
			return cErrors;
		}
	}
	#endregion

	#region "METHOD"
	public virtual __Usual clearErrors(params __Usual[] args)
	{
		lError = false;
		cLastError = "";
		aLastErrors = new __Array(new __Usual[0]);
		cLastCommand = "";
		aLastCommands = new __Array(new __Usual[0]);
		return default(__Usual);
	}

	public virtual unsafe __Usual closeErrorLog(params __Usual[] args)
	{
		Core.FClose((IntPtr)ptrLogFile);
		return default(__Usual);
	}

	public virtual __Usual disableFileLogging(params __Usual[] args)
	{
		lLogToFile = false;
		return default(__Usual);
	}

	public virtual __Usual enableFileLogging(params __Usual[] args)
	{
		lLogToFile = true;
		return default(__Usual);
	}

	public virtual unsafe __Usual exec(params __Usual[] args)
	{
		__Usual cCommand = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		bool lRet = false;
		// BreakBlock turns runtime errors raised during execution into a break that the catch
		// below receives; the global error block is put back after the try on both the success and
		// the failure path.
		RT.ErrorBlock(new BreakBlock());
		try
		{
			try
			{
				XSharp.Internal.CompilerServices.EnterBeginSequence();
				// Reset on each call, so isError reflects only the latest exec while the arrays
				// keep the history.
				lError = false;
				oCmd.CommandText = (string)cCommand;
				Functions.logWrite("Ado:exec() " + cCommand);
				__Usual recordsAffected = default(__Usual);
				oCmd.Execute(ref recordsAffected, __Usual._NIL, 0);
				lRet = true;
			}
			finally
			{
				XSharp.Internal.CompilerServices.ExitBeginSequence();
			}
		}
		catch (Exception e)
		{
			object oErr;
			// Reduce the exception to an object with a readable description, whether it wraps a
			// break value, is already an XSharp error, or is a plain .NET exception.
			if (e is XSharp.Internal.WrappedException wrapped)
			{
				oErr = wrapped.Value;
			}
			else if (e is XSharp.Error)
			{
				oErr = e;
			}
			else
			{
				oErr = XSharp.Error.WrapRawException(e);
			}
			lError = true;
			cLastError = (string)RT.IVarGet(oErr, "description");
			cLastCommand = (string)cCommand;
			// Each failure goes to one place only: a log file line, or the two arrays, which stay
			// index-aligned.
			if (lLogToFile)
			{
				Core.FWriteLine((IntPtr)ptrLogFile, (string)(cCommand + " --> " + cLastError));
			}
			else
			{
				RT.AAdd(aLastErrors, cLastError);
				RT.AAdd(aLastCommands, cCommand);
			}
			lRet = false;
		}
		RT.ErrorBlock((Codeblock)GetGlobal(GlobalNames._errorblock));
		return lRet;
	}

	public Ado(params __Usual[] oParameters)
	{
		cLastError = cLastError ?? "";
		cLastCommand = cLastCommand ?? "";
		// Creates the arrays that exec appends to on failure, so it must run before any exec.
		clearErrors();
		Functions.logWrite("oAdo:init()");
		oConn = (Xs2Ado.AdoConnection)__Usual.ToObject(Functions.getAdoConnection());
		oCmd = new Xs2Ado.AdoCommand();
		oCmd.ActiveConnection = oConn;
	}

	public virtual unsafe __Usual SetErrorLog(params __Usual[] args)
	{
		__Usual cFile = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		if (Core.File((string)cFile))
		{
			Core.FErase((string)cFile);
		}
		ptrLogFile = (void*)Core.FCreate((string)cFile, 0);
		return default(__Usual);
	}
	#endregion

	/// <summary>
	/// Error block in force only while exec runs; Eval passes its first argument, the error object,
	/// to _Break.
	/// </summary>
	private sealed class BreakBlock : Codeblock
	{
		public BreakBlock() : base(1)
		{
		}

		public override __Usual Eval(params __Usual[] args)
		{
			__Usual oErr = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
			return RT._Break(oErr);
		}
	}
}



public class cCCallBack
{
	public virtual __Usual ConnectionString(params __Usual[] args)
	{
		string cRet = "";

		// A non-empty alternative string wins outright; otherwise the SQL Server flag selects the
		// OLE DB form, and the last case uses the Server/SSPI form. Example: server " SRV ",
		// database "Lib", auth mode 1 gives "Provider=sqloledb.1;Data Source=SRV;Initial
		// Catalog=Lib;Trusted_Connection=yes;Persist SecurityInfo=False;Connect Timeout=7".
		if (!RT.Empty(GetGlobal(GlobalNames._sql_alternativerconnectionstring)))
		{
			cRet = (string)GetGlobal(GlobalNames._sql_alternativerconnectionstring);
		}
		else if ((bool)GetGlobal(GlobalNames._sql_verwendesqlserver))
		{
			cRet = "Provider=sqloledb.1;Data Source=" + Core.AllTrim((string)GetGlobal(GlobalNames._sql_servername));
			if (!RT.Empty(GetGlobal(GlobalNames._sql_datenbankname)))
			{
				cRet += ";Initial Catalog=" + Core.AllTrim((string)GetGlobal(GlobalNames._sql_datenbankname));
			}
			if (GetGlobal(GlobalNames._sql_auth_modus) == 1)
			{
				cRet += ";Trusted_Connection=yes;Persist SecurityInfo=False";
			}
			else
			{
				cRet = (string)(cRet + (";Trusted_Connection=false;Encrypt=true;User ID=" + GetGlobal(GlobalNames._sql_benutzername) + ";Password=" + GetGlobal(GlobalNames._sql_passwort) + ";"));
			}
			cRet += ";Connect Timeout=7";
		}
		else
		{
			cRet = "Server=" + Core.AllTrim((string)GetGlobal(GlobalNames._sql_servername)) + ";Integrated Security=SSPI;";
			if (!RT.Empty(GetGlobal(GlobalNames._sql_datenbankname)))
			{
				cRet += ";Connect Timeout=10;Initial Catalog=" + Core.AllTrim((string)GetGlobal(GlobalNames._sql_datenbankname));
			}
		}

		// Only the logged copy has the password text replaced by PASSWORT; the returned string
		// keeps the real value.
		Functions.logWrite("Ado-Connectionstring: " + RT.StrTran(cRet, GetGlobal(GlobalNames._sql_passwort), "PASSWORT"));

		return cRet;
	}

	public virtual __Usual LongFieldNames(params __Usual[] args)
	{
		__Usual sTable = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		Functions.logWrite("LONGFIELDNAMES " + sTable);
		return true;
	}
}

public class cmbDBName : ComboBox
{
	public cmbDBName(params __Usual[] args) : base(args)
	{
	}
}

public class cTCallBack
{
	public virtual __Usual MaxRecords(params __Usual[] args)
	{
		return 2147483647;
	}

	/// <summary>
	/// Returns the second argument unchanged, or NIL when fewer than two were passed;
	/// WarningMessage does the same.
	/// </summary>
	public virtual __Usual PreExecute(params __Usual[] args)
	{
		return args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
	}

	public virtual __Usual RecnoColumn(params __Usual[] args)
	{
		return "recid";
	}

	public virtual __Usual WarningMessage(params __Usual[] args)
	{
		return args != null && args.Length >= 2 ? args[1] : __Usual._NIL;
	}
}

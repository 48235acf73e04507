// Init of dbEmails (table emails): the mail queue of the e-mail explorer (009). The explorer runs on its own, so the server
// opens the library's database itself when no connection is there yet (settings psbiblio_lokal.ini, schema brought up to date).
using XSharp;
using XSharp.Internal;
using psFunctions = c.Functions;

public partial class dbEmails
{
	[ClipperCallingConvention(new string[] { "lShare", "lReadOnly" })]
	public dbEmails(params __Usual[] args) : base(Verbinden(args))
	{
	}

	private static __Usual[] Verbinden(__Usual[] args)
	{
		if (Xs2Ado_Runtime.Functions.AdoGetConnection() == null)
		{
			c.Functions.GetIniGlobals();
			if (!c.Functions.getAdoConnection().IsNil)
			{
				c.Functions.checkForDatabaseUpdates();
			}
		}
		return args;
	}

	/// <summary>A new empty mail (MODUS 0, outbox) as the current record: the same as psAdoServer.Append, with the insert
	/// written for this table (the generic one asks SQL Server's sp_pkeys for the key).</summary>
	[ClipperCallingConvention(new string[] { })]
	public override __Usual Append(params __Usual[] args)
	{
		if (!(bool)psFunctions.adoExec("INSERT INTO emails (MODUS) VALUES ('0')"))
		{
			ResetNotification();
			return false;
		}
		string cOrder = (string)orderInfo();
		SetOrder("RECID");
		Requery();
		if (RecCount > 0)
		{
			GoBottom();
			__Usual nLastRecNo = BookMark;
			SetOrder(cOrder);
			ResetNotification();
			BookMark = nLastRecNo;
			Notify(7);
		}
		return true;
	}
}

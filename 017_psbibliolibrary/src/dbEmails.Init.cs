// Init of dbEmails (table emails): the mail queue of the e-mail explorer (009). The explorer runs on its own, so the server
// opens the library's database itself when no connection is there yet (settings psbiblio_lokal.ini, schema brought up to date).
using XSharp;
using XSharp.Internal;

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
}

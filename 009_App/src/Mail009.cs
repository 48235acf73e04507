// The constructors of 009's SMTP classes (CSMTPAuthentication, CSmtpStandard) and CSMTPAuthentication's ConnectRemote: POP before
// SMTP when the credentials name a POP3 server, AUTH LOGIN when a method is set and a user is given, else the plain greeting.
using XSharp;
using XSharp.Internal;
using Core = XSharp.Core.Functions;

public partial class CSMTPAuthentication
{
	/// <summary>
	/// Arguments are read by position: oEMail goes to the base constructor, and cAppname sets the
	/// domain name. nMethod becomes 0 unless numeric. oCredentials becomes null unless it is an
	/// SMTPCredentials, because the cast uses "as". With null credentials, ConnectRemote skips both
	/// POP and AUTH.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEMail", "cAppname", "nMethod", "oCredentials" })]
	public CSMTPAuthentication(params __Usual[] args) : base(args != null && args.Length > 0 ? args[0] : __Usual._NIL)
	{
		// F_ERROR is the value the runtime's FOpen returns on failure, so the object starts with
		// no usable file handle.
		_hFile = Core.F_ERROR;
		_nMethod = args != null && args.Length > 2 && args[2].IsNumeric ? (int)args[2] : 0;
		_oCredentials = __Usual.ToObject(args != null && args.Length > 3 ? args[3] : __Usual._NIL) as SMTPCredentials;
		// A missing, non-string or empty cAppname leaves cDomainName as the base constructor set
		// it.
		if (args != null && args.Length > 1 && args[1].IsString && !XSharp.RT.Functions.Empty(args[1]))
		{
			cDomainName = (string)args[1];
		}
	}

	[ClipperCallingConvention(new string[] { "cIP", "nPort" })]
	public override __Usual ConnectRemote(params __Usual[] args)
	{
		__Usual cIP = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
		__Usual nPort = args != null && args.Length > 1 ? args[1] : __Usual._NIL;
		// POP runs before any SMTP connection. Any POPConnect result other than 1 ends the call
		// with nError 1 and false, and no SMTP connect is attempted.
		if (_oCredentials != null && !XSharp.RT.Functions.Empty(_oCredentials.cPOPServer) && (int)POPConnect() != 1)
		{
			Logging.Functions.logWrite("POP-Anmeldung vor SMTP fehlgeschlagen");
			nError = 1;
			return false;
		}
		// AUTH is used only when both a method and a user ID are set; otherwise the base class's
		// plain connect runs.
		if (_nMethod != 0 && _oCredentials != null && !XSharp.RT.Functions.Empty(_oCredentials.cUserID))
		{
			return AuthConnect(cIP, nPort);
		}
		return base.ConnectRemote(cIP, nPort);
	}
}

public partial class CSmtpStandard
{
	[ClipperCallingConvention(new string[] { "oDlg", "oEMail", "cAppname", "nMethod", "oCredentials" })]
	public CSmtpStandard(params __Usual[] args) : base(Rest(args))
	{
		_oDlg = __Usual.ToObject(args != null && args.Length > 0 ? args[0] : __Usual._NIL) as dlgEMail;
	}

	/// <summary>
	/// Rest drops oDlg so the base receives oEMail, cAppname, nMethod and oCredentials in its own
	/// order. For example, 5 arguments give a 4-element copy of args[1..4], and fewer than 2
	/// arguments give an empty array.
	/// </summary>
	private static __Usual[] Rest(__Usual[] args)
	{
		if (args == null || args.Length < 2) return new __Usual[0];
		var a = new __Usual[args.Length - 1];
		System.Array.Copy(args, 1, a, 0, a.Length);
		return a;
	}
}

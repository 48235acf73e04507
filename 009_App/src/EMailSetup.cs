/*
 * Holds the e-mail settings and moves them to and from an INI file whose path is looked up with
 * GetGlobal. The constructor takes the owning dialog and sets defaults. ReadIni then fills the
 * fields from the Setup, User, Server and Authentication sections. WriteIni stores the edited
 * values back into the same file. The password is kept in the INI in encrypted form and is plain
 * text only in memory.
 */
using System;
using XSharp;
using brirevex;

public class EMailSetup
{
    protected dlgEMail _oClient;
    public bool Html;
    public bool Zip;
    public string ZipPath = "";
    public string UserLogin = "";
    public string UserName = "";
    public string UserAddress = "";
    public string ServerName = "";
    public XSharp.__Array DfueNames;
    public uint Dfue;
    public bool DfueUse;
    public uint MaxCount;

    public bool UseMAPI;

    public bool LogSmtp;
    public uint AuthMode;
    public string AuthPop3 = "";
    public string AuthUser = "";
    public string AuthPassword = "";
    public int Port;

    [XSharp.Internal.ClipperCallingConventionAttribute(new string[] { "oClient" })]
    public EMailSetup([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        // When no argument is passed, oClient stays NIL before it is cast to the dialog type.
        XSharp.__Usual oClient = (args != null ? args.Length : 0) >= 1 ? args[0] : XSharp.__Usual._NIL;
        _oClient = (dlgEMail)XSharp.__Usual.ToObject(oClient);
        // 500 is the value in effect until ReadIni replaces it with the stored one.
        MaxCount = 500;
        AuthMode = 0;
    }

    public virtual void ReadIni()
    {
        IniFile oIni;
        oIni = new IniFile(brirevex.Functions.GetGlobal(ResourceSymbols._psbiblio_e_mail_global_ini));

        Html = (bool)oIni.GetLogic("Setup", "Html");
        Zip = (bool)oIni.GetLogic("Setup", "Zip");
        ZipPath = (string)oIni.GetPath("Setup", "ZipPath");
        UserLogin = App.Mail.Functions.BenutzerName();
        UserName = (string)oIni.GetString("User", "Name");
        UserAddress = (string)oIni.GetString("User", "Address");
        // With no stored display name, the trimmed login name is used instead, so UserName is only
        // empty if the login is blank too.
        if (XSharp.RT.Functions.Empty(UserName))
        {
            UserName = XSharp.Core.Functions.Trim(UserLogin);
        }
        ServerName = (string)oIni.GetString("Server", "ServerName");
        // The list is reset to a single placeholder entry with index 0 and use switched off; these
        // fields are not read from the INI.
        DfueNames = new XSharp.__Array(new XSharp.__Usual[]{"<unbekannt>"});
        Dfue = 0;
        DfueUse = false;
        MaxCount = (uint)oIni.GetInt("Setup", "MaxCount");
        // Raises small limits to 10: a stored 3 becomes 10, while 500 stays 500.
        MaxCount = (uint)XSharp.RT.Functions.Max(MaxCount, 10);
        LogSmtp = (bool)oIni.GetLogic("Authentication", "LogSmtp");
        AuthMode = (uint)oIni.GetInt("Authentication", "Mode");
        AuthPop3 = (string)oIni.GetString("Authentication", "Pop3");
        AuthUser = (string)oIni.GetString("Authentication", "User");
        Port = (int)oIni.GetInt("Authentication", "Port");
        // The INI holds the password encrypted, so PSDeCrypt here must stay paired with PSCrypt in
        // WriteIni or the stored value will not round-trip.
        AuthPassword = Logging.Functions.PSDeCrypt((string)oIni.GetString("Authentication", "Password"));
        UseMAPI = (bool)oIni.GetLogic("Setup", "UseMAPI");
    }

    public virtual void WriteIni()
    {
        IniFile oIni;

        oIni = new IniFile(brirevex.Functions.GetGlobal(ResourceSymbols._psbiblio_e_mail_global_ini));
        // Flags are written as the integers 1 or 0, and ReadIni reads them back with GetLogic.
        oIni.WriteInt("Setup", "Html", Html ? 1 : 0);
        oIni.WriteInt("Setup", "Zip", Zip ? 1 : 0);
        oIni.WriteInt("Setup", "UseMAPI", UseMAPI ? 1 : 0);
        oIni.WriteString("User", "Name", UserName);
        oIni.WriteString("User", "Address", UserAddress);
        oIni.WriteString("Server", "ServerName", ServerName);
        oIni.WriteInt("Authentication", "LogSmtp", LogSmtp ? 1 : 0);
        oIni.WriteInt("Authentication", "Mode", AuthMode);
        oIni.WriteInt("Authentication", "Port", Port);
        oIni.WriteString("Authentication", "Pop3", AuthPop3);
        oIni.WriteString("Authentication", "User", AuthUser);
        oIni.WriteString("Authentication", "Password", Logging.Functions.PSCrypt(AuthPassword));
    }
}

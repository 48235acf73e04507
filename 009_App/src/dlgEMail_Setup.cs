/*
 * Edits the mail settings of the EMailSetup object that the owner exposes as Setup. Setup copies
 * that object into the controls and then calls DisableAuthControls. SaveSetup reads the controls
 * back and writes them with WriteIni. Clicking the MAPI or direct radio button reruns
 * DisableAuthControls, so the SMTP fields are enabled only for direct sending.
 */
using System.Windows.Forms;
using XSharp;
using VO;

public partial class dlgEMail_Setup : dlgEMail_Setup_vo
{
    #region Access

    /// <summary>
    /// The base handler runs first. The enable state is refreshed only for the two transport radio
    /// buttons.
    /// </summary>
    public override __Usual ButtonClick(params __Usual[] args)
    {
        __Usual oControlEvent = (args != null ? args.Length : 0) >= 1 ? args[0] : __Usual._NIL;

        base.ButtonClick(oControlEvent);
        if (XSharp.RT.Functions.InList(XSharp.RT.Functions.IVarGet(__Usual.ToObject(oControlEvent), "nameSym"), (__Usual)ResourceSymbols._rdbmapi, (__Usual)ResourceSymbols._rdbdirekt))
        {
            this.DisableAuthControls();
        }
        return __Usual._NIL;
    }

    /// <summary>
    /// Despite its name, this enables all SMTP server, account, encryption and logging controls
    /// when direct sending is pressed. It disables them otherwise, including when neither transport
    /// button is pressed.
    /// </summary>
    public virtual void DisableAuthControls()
    {
        if ((bool)oCCrdbDirekt.Pressed)
        {
            ((VO.Control)oDCsleName).Enable();
            ((VO.Control)oDCsleEmail).Enable();
            ((VO.Control)oDCsleServer).Enable();
            ((VO.Control)oDCsleMailBenutzer).Enable();
            ((VO.Control)oDCsleMailPasswort).Enable();
            ((VO.Control)oCCrdbNone).Enable();
            ((VO.Control)oCCrdbSSL).Enable();
            ((VO.Control)oDCslePort).Enable();
            ((VO.Control)oCCrdbStartTLS).Enable();
            ((VO.Control)oDCchkLogSMTP).Enable();
            ((VO.Control)oDCtxtName).Enable();
            ((VO.Control)oDCtxtEmail).Enable();
            ((VO.Control)oDCtxtServer).Enable();
            ((VO.Control)oDCtxtMailBenutzer).Enable();
            ((VO.Control)oDCtxtMailPasswort).Enable();
            ((VO.Control)oDCFixedText9).Enable();
            ((VO.Control)oDCFixedText10).Enable();
            ((VO.Control)oDCFixedText11).Enable();
            ((VO.Control)oDCGroupBox1).Enable();
        }
        else
        {
            ((VO.Control)oDCsleName).Disable();
            ((VO.Control)oDCsleEmail).Disable();
            ((VO.Control)oDCsleServer).Disable();
            ((VO.Control)oDCsleMailBenutzer).Disable();
            ((VO.Control)oDCsleMailPasswort).Disable();
            ((VO.Control)oCCrdbNone).Disable();
            ((VO.Control)oCCrdbSSL).Disable();
            ((VO.Control)oCCrdbStartTLS).Disable();
            ((VO.Control)oDCslePort).Disable();
            ((VO.Control)oDCchkLogSMTP).Disable();
            ((VO.Control)oDCtxtName).Disable();
            ((VO.Control)oDCtxtEmail).Disable();
            ((VO.Control)oDCtxtServer).Disable();
            ((VO.Control)oDCtxtMailBenutzer).Disable();
            ((VO.Control)oDCtxtMailPasswort).Disable();
            ((VO.Control)oDCFixedText9).Disable();
            ((VO.Control)oDCFixedText10).Disable();
            ((VO.Control)oDCFixedText11).Disable();
            ((VO.Control)oDCGroupBox1).Disable();
        }

        return;
    }

    public virtual string GetPath(string cPfad)
    {
        return "";
    }
    #endregion

    /// <summary>
    /// Each setting is written back into the shared setup object, and WriteIni is called last so
    /// that every field is saved.
    /// </summary>
    public virtual void SaveSetup()
    {
        EMailSetup oEMail;

        oEMail = (EMailSetup)__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "Setup"));

        oEMail.UserName = (string)((VO.Control)oDCsleName).TextValue;
        oEMail.UserAddress = (string)((VO.Control)oDCsleEmail).TextValue;
        oEMail.ServerName = (string)((VO.Control)oDCsleServer).TextValue;

        oEMail.LogSmtp = (bool)((VO.CheckBox)oDCchkLogSMTP).Checked;

        // Auth radio buttons map to codes: None gives 0, SSL gives 2, and anything else (StartTLS
        // or nothing pressed) gives 3. Setup reverses this, so a stored 1 would show as StartTLS
        // and be saved back as 3.
        if ((bool)oCCrdbNone.Pressed)
        {
            oEMail.AuthMode = 0u;
        }
        else if ((bool)oCCrdbSSL.Pressed)
        {
            oEMail.AuthMode = 2u;
        }
        else
        {
            oEMail.AuthMode = 3u;
        }

        oEMail.AuthUser = (string)((VO.Control)oDCsleMailBenutzer).TextValue;
        oEMail.AuthPassword = (string)((VO.Control)oDCsleMailPasswort).TextValue;

        // Val turns the port text into a number. Text with no leading digits gives 0, and "25x"
        // gives 25.
        oEMail.Port = (int)XSharp.RT.Functions.Val((string)((VO.Control)oDCslePort).TextValue);

        // If neither transport button is pressed, UseMAPI keeps its previous value.
        if ((bool)oCCrdbDirekt.Pressed)
        {
            oEMail.UseMAPI = false;
        }
        else if ((bool)oCCrdbMapi.Pressed)
        {
            oEMail.UseMAPI = true;
        }

        oEMail.WriteIni();

        return;
    }

    /// <summary>
    /// Reloads the controls from the setup object, which replaces any unsaved edits.
    /// </summary>
    public virtual void ReloadSetup()
    {
        this.Setup();
        return;
    }

    public virtual void pshLoeschen()
    {
        return;
    }

    public virtual void pshNeu()
    {
        return;
    }

    public virtual void pshZip()
    {
        return;
    }

    /// <summary>
    /// Copies the setup object into the controls. Both transport buttons are set explicitly in each
    /// branch, and only the auth button matching AuthMode is pressed.
    /// </summary>
    public virtual void Setup()
    {
        EMailSetup oEMail;

        oEMail = (EMailSetup)__Usual.ToObject(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "Setup"));

        ((VO.Control)oDCsleName).TextValue = (__Usual)oEMail.UserName;
        ((VO.Control)oDCsleEmail).TextValue = (__Usual)oEMail.UserAddress;
        ((VO.Control)oDCslePort).TextValue = (__Usual)XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str((__Usual)oEMail.Port));

        ((VO.CheckBox)oDCchkLogSMTP).Checked = (__Usual)oEMail.LogSmtp;

        if (oEMail.UseMAPI)
        {
            Logging.Functions.logWrite((__Usual)"Mapi verwenden");
            oCCrdbMapi.Pressed = (__Usual)true;
            oCCrdbDirekt.Pressed = (__Usual)false;
        }
        else
        {
            Logging.Functions.logWrite((__Usual)"Mapi nicht verwenden");
            oCCrdbDirekt.Pressed = (__Usual)true;
            oCCrdbMapi.Pressed = (__Usual)false;
        }

        if (oEMail.AuthMode == 0u)
        {
            oCCrdbNone.Pressed = (__Usual)true;
        }
        else if (oEMail.AuthMode == 2u)
        {
            oCCrdbSSL.Pressed = (__Usual)true;
        }
        else
        {
            oCCrdbStartTLS.Pressed = (__Usual)true;
        }

        ((VO.Control)oDCsleMailBenutzer).TextValue = (__Usual)oEMail.AuthUser;
        ((VO.Control)oDCsleMailPasswort).TextValue = (__Usual)oEMail.AuthPassword;

        ((VO.Control)oDCsleServer).TextValue = (__Usual)oEMail.ServerName;

        // Runs after the transport buttons are set so the enabled state matches the loaded mode.
        this.DisableAuthControls();

        return;
    }
}

/*
 * Declares the controls of a mail setup dialog: the MAPI or direct method choice, sender, server,
 * port, user and password fields, an encryption group and an SMTP log check box. Three
 * radio-button handlers fill the port field to match the chosen encryption.
 */
using XSharp;
using VO;

public partial class dlgEMail_Setup_vo : dlgSizeableTab
{
    protected VO.RadioButton oCCrdbMapi;
    protected VO.RadioButton oCCrdbDirekt;
    protected sleStandard oDCsleName;
    protected sleStandard oDCsleEmail;
    protected sleStandard oDCsleServer;
    protected sleStandard oDCslePort;
    protected sleStandard oDCsleMailBenutzer;
    protected sleStandard oDCsleMailPasswort;
    protected VO.RadioButton oCCrdbNone;
    protected VO.RadioButton oCCrdbSSL;
    protected VO.RadioButton oCCrdbStartTLS;
    protected chkStandard oDCchkLogSMTP;
    protected VO.GroupBox oDCGroupBox1;
    protected VO.RadioButtonGroup oDCgrpAuthentication;
    protected VO.FixedText oDCFixedText12;
    protected VO.FixedText oDCFixedText9;
    protected VO.FixedText oDCFixedText10;
    protected VO.FixedText oDCFixedText11;
    protected txtStandard oDCtxtName;
    protected txtStandard oDCtxtEmail;
    protected txtStandard oDCtxtServer;
    protected txtStandard oDCtxtMailBenutzer;
    protected txtStandard oDCtxtMailPasswort;
    protected txtStandard oDCtxtServer1;
    protected VO.RadioButtonGroup oDCgrpMailMethod;

    /// <summary>
    /// Choosing SSL overwrites whatever port the user typed with 465; the value goes in as text
    /// because the field holds a string.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual rdbSSL(params XSharp.__Usual[] args)
    {
        ((VO.Control)oDCslePort).TextValue = (XSharp.__Usual)"465";
        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// STARTTLS sets the port text to 587.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual rdbStartTLS(params XSharp.__Usual[] args)
    {
        ((VO.Control)oDCslePort).TextValue = (XSharp.__Usual)"587";
        return XSharp.__Usual._NIL;
    }

    /// <summary>
    /// No encryption also writes 587, the same as STARTTLS, so switching between these two leaves
    /// the port field as it was.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual XSharp.__Usual rdbNone(params XSharp.__Usual[] args)
    {
        ((VO.Control)oDCslePort).TextValue = (XSharp.__Usual)"587";
        return XSharp.__Usual._NIL;
    }
}

/*
 * Holds one mail recipient's name, address and bookmark, plus the mails recorded for it in Emails.
 */
using System.Windows.Forms;
using XSharp;
using VO;

public class Email_Empfaenger
{
    public __Usual Bookmark;
    public string EMail;
    public string Name;
    public uint Position;
    public __Array Variables;

    /// <summary>
    /// Appends a {timestamp, body} pair to Emails and returns NIL.
    /// </summary>
    public virtual __Usual AddMail(string cTimeStamp, string cBody)
    {
        XSharp.RT.Functions.AAdd(this.Emails, (__Usual)new __Array(new __Usual[] { (__Usual)cTimeStamp, (__Usual)cBody }));

        return __Usual._NIL;
    }

    public __Array Emails;

    public Email_Empfaenger(params __Usual[] args)
    {
        this.Bookmark = __Usual._NIL;
        this.EMail = "";
        this.Name = "";
        this.Emails = new __Array(new __Usual[0]);
        return;
    }
}

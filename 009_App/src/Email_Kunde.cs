/*
 * Recipient type that adds nothing to Email_Empfaenger except its class.
 */
using System.Windows.Forms;
using XSharp;
using VO;

public class Email_Kunde : Email_Empfaenger
{
    public Email_Kunde(params __Usual[] args) : base(args)
    {
        return;
    }
}

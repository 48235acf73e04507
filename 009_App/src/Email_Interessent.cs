/*
 * Recipient type that adds nothing to Email_Empfaenger except its class.
 */
using System.Windows.Forms;
using XSharp;
using VO;

public class Email_Interessent : Email_Empfaenger
{
    public Email_Interessent(params __Usual[] args) : base(args)
    {
        return;
    }
}

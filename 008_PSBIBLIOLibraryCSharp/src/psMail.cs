/*
 * Sends mail in three ways: directly over SMTP with MailKit, through an installed Outlook via COM
 * interop, or by handing a prepared message file to Thunderbird. SendMail lets any failure throw.
 * The Outlook and Thunderbird helpers catch exceptions and return an error text, or an empty
 * string when nothing failed. MailSendType chooses whether Outlook sends at once or only shows the
 * message.
 */
using MailKit.Net.Smtp;
using MimeKit;
using System;
using System.Diagnostics;
using System.IO;

namespace PS_BIBLIO_Library_C_Sharp
{
    public class psMail
    {
        public static void SendMail(string smtpServer, int nPort, int authMode,
                                    string username, string password,
                                    string fromEmail, string fromName,
                                    string[] toEmail, string[] ccEmail, string[] bccEmail,
                                    string subject, string body, string[] attachments = null)
        {
            // see https://stackoverflow.com/questions/21998598/sending-email-using-mailkit
            var message = new MimeMessage();
            message.From.Add(new MailboxAddress(fromName, fromEmail));
            // toEmail, ccEmail and bccEmail must not be null, since each is looped over; pass
            // empty arrays when there are no such recipients.
            foreach (var recipient in toEmail)
                message.To.Add(new MailboxAddress("", recipient));
            foreach (var recipient in ccEmail)
                message.Cc.Add(new MailboxAddress("", recipient));
            foreach (var recipient in bccEmail)
                message.Bcc.Add(new MailboxAddress("", recipient));
            message.Subject = subject;

            message.Body = new TextPart("plain") { Text = body };
            // With attachments, the plain body set above is replaced by a multipart body built
            // from the same text. Each entry is a file path that BodyBuilder reads from disk, so a
            // missing file throws here before any connection is made.
            if (attachments != null && attachments.Length > 0) // the files go along as MIME attachments
            {
                var builder = new BodyBuilder { TextBody = body };
                foreach (var file in attachments)
                    builder.Attachments.Add(file);
                message.Body = builder.ToMessageBody();
            }

            using (var client = new SmtpClient())
            {
                // authMode 2 opens TLS at once, 3 connects in plain text and upgrades with
                // STARTTLS, and any other value uses no encryption.
                if (authMode == 2) // SSL Port 465 / SSL/TLS Port 587
                {
                    client.Connect(smtpServer, nPort, MailKit.Security.SecureSocketOptions.SslOnConnect);
                }
                else if (authMode == 3) // StartTLS Port 465 / SSL/TLS Port 587 / StartTLS
                {
                    client.Connect(smtpServer, nPort, MailKit.Security.SecureSocketOptions.StartTls);
                }
                else // none
                {
                    client.Connect(smtpServer, nPort, MailKit.Security.SecureSocketOptions.None);
                }
                // Login is attempted in every mode, so a username and password are needed even
                // without encryption.
                client.Authenticate(username, password);
                client.Send(message);
                // Passing true sends QUIT so the server ends the session before the client is
                // disposed.
                client.Disconnect(true);
            }
        }

        public enum MailSendType
        {
            SendDirect,
            ShowModal,
            ShowModeless
        }

        public static string SendMailWithOutlook(string subject, string body, string recipients, string cc, string bcc)
        {
            // This is fixed to SendDirect, so the switch below sends at once and the Display
            // branches are not reached.
            psMail.MailSendType ms = psMail.MailSendType.SendDirect;

            try
            {
                Microsoft.Office.Interop.Outlook.Application outlookObj = new Microsoft.Office.Interop.Outlook.ApplicationClass();

                if (outlookObj == null)
                    return "Konnte die Microsoft Outlook-Instanz nicht erzeugen.Bitte prüfen Sie, ob Outlook installiert ist oder verwenden Sie stattdessen den E-Mail Versand über ps-biblio direkt (siehe Einstellungen).";

                // recipients, cc and bcc are single strings handed to Outlook as they are, so
                // several addresses must already be joined into one string.
                Microsoft.Office.Interop.Outlook.MailItem oMsg = (Microsoft.Office.Interop.Outlook.MailItem)outlookObj.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem);
                oMsg.Body = body;
                oMsg.Subject = subject;
                oMsg.To = recipients;
                oMsg.CC = cc;
                oMsg.BCC = bcc;

                switch (ms)
                {
                    case psMail.MailSendType.SendDirect:
                        oMsg.Send();
                        break;
                    case psMail.MailSendType.ShowModal:
                        oMsg.Display(true);
                        break;
                    case psMail.MailSendType.ShowModeless:
                        oMsg.Display(false);
                        break;
                }

                //release object references
                oMsg = null;
                outlookObj = null;

                return "";
            }
            catch (Exception e)
            {
                return "Fehler beim Erzeugen des Outlook-Objekts: \r\n\r\n" + e.ToString() + "\r\n\r\nEine Mögliche Ursache könnte sein, dass Sie ps-biblio ODER Outlook als Administrator ausführen.\r\n\r\nLösung: Schließen Sie Outlook während Sie Mails aus ps-biblio verschicken oder stellen Sie sicher, dass beide Programme *mit* oder beide Programme *ohne* Administratorrechte ausgeführt werden.\r\n\r\nEine weitere Ursache könnte sein, dass Sie eine 'Schnellreparatur' von Microsoft Office ausführen müssen.";
            }
        }

        public static string SendMailWithThunderbird(string subject, string body, string recipient, string cc, string bcc)
        {
            // GetTempFileName creates an empty temp file. Appending .eml gives a second, distinct
            // path, which is the one written and passed on.
            string tempFilePath = Path.GetTempFileName() + ".eml";

            try
            {
                // Erstelle eine temporäre E-Mail-Datei
                using (StreamWriter writer = new StreamWriter(tempFilePath))
                {
                    // Headers are written as plain lines, with a blank line before the body, in
                    // the layout of a standard message file.
                    writer.WriteLine("To: " + recipient);
                    writer.WriteLine("CC: " + cc);
                    writer.WriteLine("BCC: " + bcc);
                    writer.WriteLine("Subject: " + subject);
                    writer.WriteLine();
                    writer.WriteLine(body);
                }

                // Übergebe die temporäre E-Mail-Datei an Thunderbird zum Verfassen
                Process.Start("thunderbird.exe", "-compose \"attachment='" + tempFilePath + "'\"");
            }
            catch (Exception e)
            {
                return "Fehler beim Erzeugen des Outlook-Objekts: \r\n\r\n" + e.ToString() + "\r\n\r\nEine Mögliche Ursache könnte sein, dass Sie ps-biblio ODER Outlook als Administrator ausführen.\r\n\r\nLösung: Schließen Sie Outlook während Sie Mails aus ps-biblio verschicken oder stellen Sie sicher, dass beide Programme *mit* oder beide Programme *ohne* Administratorrechte ausgeführt werden.";
            }

            // This is reached once Thunderbird has been started; the method neither waits for the
            // compose window nor learns whether the mail is sent.
            return "";
        }
    }
}

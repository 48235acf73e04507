using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MailKit.Net.Pop3;
using MimeKit;
using PS_BIBLIO_Library_C_Sharp;
using Xunit;

namespace Tests
{
	// Issue 11, the mail jobs of 008 (L13 psMail.SendMail, L14 Outlook/Thunderbird hand-off) against the local mail servers
	// of stubs/mail/start.sh (SMTP and POP3 on 127.0.0.1); what was sent is read back over POP3.
	public class MailTests
	{
		internal static readonly string Root = FindRoot();
		internal static int SmtpPort => Port("SMTP_PORT", 2525);
		internal static int Pop3Port => Port("POP3_PORT", 1110);
		internal const string User = "netopac", Password = "netopac";

		static int Port(string name, int def) => int.TryParse(Environment.GetEnvironmentVariable(name), out int p) ? p : def;

		static string FindRoot()
		{
			for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "stubs", "mail", "start.sh"))) return d.FullName;
			throw new InvalidOperationException("stubs/mail/start.sh not found");
		}

		static readonly Lazy<bool> started = new Lazy<bool>(() =>
		{
			var p = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(Root, "stubs", "mail", "start.sh") + "\"") { UseShellExecute = false });
			p.WaitForExit();
			Assert.Equal(0, p.ExitCode);
			return true;
		});

		/// <summary>Starts the local mail servers once (when not running yet).</summary>
		internal static void Servers() => Assert.True(started.Value);

		/// <summary>Fetches and deletes the mail with this subject from the POP3 mailbox (null when it is not there).</summary>
		internal static MimeMessage Fetch(string subject)
		{
			using (var pop = new Pop3Client())
			{
				pop.Connect("127.0.0.1", Pop3Port, MailKit.Security.SecureSocketOptions.None);
				pop.Authenticate(User, Password);
				for (int i = 0; i < pop.Count; i++)
				{
					MimeMessage m = pop.GetMessage(i);
					if (m.Subject == subject)
					{
						pop.DeleteMessage(i);
						pop.Disconnect(true);
						return m;
					}
				}
				pop.Disconnect(true);
				return null;
			}
		}

		static string Subject(string what) => what + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

		[Fact]
		public void L13_SendMail_WithLoginArrivesWithAllRecipients()
		{
			Servers();
			string subject = Subject("Mahnung Ärger");
			psMail.SendMail("127.0.0.1", SmtpPort, 0, User, Password, "bibliothek@example.org", "Stadtbücherei",
				new[] { "leser1@example.org", "leser2@example.org" }, new[] { "kopie@example.org" }, new[] { "blind@example.org" },
				subject, "Bitte geben Sie das Buch zurück.");

			MimeMessage m = Fetch(subject);
			Assert.NotNull(m);
			Assert.Equal(new[] { "leser1@example.org", "leser2@example.org" }, m.To.Mailboxes.Select(x => x.Address));
			Assert.Equal("kopie@example.org", m.Cc.Mailboxes.Single().Address);
			Assert.Empty(m.Bcc);
			Assert.Equal("Stadtbücherei", m.From.Mailboxes.Single().Name);
			Assert.Contains("Bitte geben Sie das Buch zurück.", m.TextBody);
		}

		[Fact]
		public void L13_SendMail_WithoutLoginAndEmptyCcBcc_AsTheExplorerPassesThem()
		{
			Servers();
			string subject = Subject("Ohne Anmeldung");
			psMail.SendMail("127.0.0.1", SmtpPort, 0, "", "", "bibliothek@example.org", "", new[] { "leser@example.org" }, new string[0], new string[0], subject, "Text");
			MimeMessage m = Fetch(subject);
			Assert.NotNull(m);
			Assert.Empty(m.Cc);
		}

		[Fact]
		public void L13_SendMail_WrongPasswordThrowsAndSendsNothing()
		{
			Servers();
			string subject = Subject("Falsches Kennwort");
			Assert.ThrowsAny<Exception>(() => psMail.SendMail("127.0.0.1", SmtpPort, 0, User, "falsch", "b@example.org", "", new[] { "l@example.org" }, new string[0], new string[0], subject, "x"));
			Assert.Null(Fetch(subject));
		}

		[Fact]
		public void L14_SendMailWithOutlook_HandsTheMailToOutlook()
		{
			string outbox = Path.Combine(Path.GetTempPath(), "outlook-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("OUTLOOK_OUTBOX", outbox);
			try
			{
				Assert.Equal("", psMail.SendMailWithOutlook("Erinnerung", "Ihr Buch ist da.", "leser@example.org", "kopie@example.org", ""));
				string eml = File.ReadAllText(Directory.GetFiles(outbox, "*.eml").Single());
				Assert.Contains("To: leser@example.org", eml);
				Assert.Contains("CC: kopie@example.org", eml);
				Assert.Contains("Subject: Erinnerung", eml);
				Assert.EndsWith("Ihr Buch ist da.", eml);
			}
			finally
			{
				Environment.SetEnvironmentVariable("OUTLOOK_OUTBOX", null);
			}
		}

		[Fact]
		public void L14_SendMailWithThunderbird_HandsAnEmlFileToCompose()
		{
			string outbox = Path.Combine(Path.GetTempPath(), "thunderbird-" + Guid.NewGuid().ToString("N"));
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("THUNDERBIRD_OUTBOX", outbox);
			Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs", "mail") + Path.PathSeparator + path);
			try
			{
				Assert.Equal("", psMail.SendMailWithThunderbird("Vormerkung", "Abholbereit.", "leser@example.org", "", ""));
				for (int i = 0; i < 50 && !(Directory.Exists(outbox) && Directory.GetFiles(outbox, "*.eml").Length > 0); i++) System.Threading.Thread.Sleep(100);
				Assert.Contains("-compose", File.ReadAllText(Path.Combine(outbox, "compose.log")));
				string eml = File.ReadAllText(Directory.GetFiles(outbox, "*.eml").Single());
				Assert.Contains("To: leser@example.org", eml);
				Assert.Contains("Subject: Vormerkung", eml);
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
				Environment.SetEnvironmentVariable("THUNDERBIRD_OUTBOX", null);
			}
		}
	}
}

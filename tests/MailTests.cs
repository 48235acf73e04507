/*
 * Sends mail through the library's helpers and through the e-mail explorer, then checks what
 * reached the local SMTP/POP3 servers or the files that stub mail clients write. MailTests holds
 * the shared pieces. Root is found by walking up from the test binaries, and started runs the mail
 * server script at most once. Fetch reads back one message by subject from the POP3 box and
 * removes it. MailExplorerTests gives each test its own working folder and console and points the
 * program's globals at them. Its Setup creates one database per process on first use and rewrites
 * the local and mail INI files before each use. Hand-offs to mail clients are sent to outbox
 * folders through environment variables and a PATH entry, and these are reset in finally blocks.
 */
extern alias app009;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MailKit.Net.Pop3;
using MimeKit;
using PS_BIBLIO_Library_C_Sharp;
using Xunit;
using dlgEMail = app009::dlgEMail;
using Email_Kunde = app009::Email_Kunde;
using rtfEmail = app009::rtfEmail;
using winRichEdit = app009::winRichEdit;
using htmlFile = app009::htmlFile;
using AppMail = app009::App.Mail.Functions;

namespace Tests
{
	// the mail jobs of 008 (L13 psMail.SendMail, L14 Outlook/Thunderbird hand-off) against the local mail servers
	// of stubs/mail/start.sh (SMTP and POP3 on 127.0.0.1); what was sent is read back over POP3.
	public class MailTests
	{
		/// <summary>
		/// Filled at type initialization. When the marker file is not found, the exception surfaces
		/// as a TypeInitializationException in every test that touches MailTests, the lookup tests
		/// included.
		/// </summary>
		internal static readonly string Root = FindRoot();
		internal static int SmtpPort => Port("SMTP_PORT", 2525);
		internal static int Pop3Port => Port("POP3_PORT", 1110);
		/// <summary>
		/// The same account logs in to SMTP and reads the POP3 box.
		/// </summary>
		internal const string User = "netopac", Password = "netopac";

		static int Port(string name, int def) => int.TryParse(Environment.GetEnvironmentVariable(name), out int p) ? p : def;

		static string FindRoot()
		{
			// Walks up from the output folder, such as bin/Debug/<framework>/, until a folder
			// containing stubs/mail/start.sh is found.
			for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "stubs", "mail", "start.sh"))) return d.FullName;
			throw new InvalidOperationException("stubs/mail/start.sh not found");
		}

		static readonly Lazy<bool> started = new Lazy<bool>(() =>
		{
			// Run with bash and quoted like the servers' script. WaitForExit requires the script
			// to return once the servers are listening.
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
				// Scans messages by index and returns the first one whose decoded subject matches
				// exactly. Subjects carry a GUID suffix, so one match is expected.
				for (int i = 0; i < pop.Count; i++)
				{
					MimeMessage m = pop.GetMessage(i);
					if (m.Subject == subject)
					{
						// POP3 only marks the message here. Disconnect(true) sends QUIT, which
						// commits the deletion, so a later Fetch for the same subject returns
						// null.
						pop.DeleteMessage(i);
						pop.Disconnect(true);
						return m;
					}
				}
				pop.Disconnect(true);
				return null;
			}
		}

		/// <summary>
		/// A space and eight hex characters make each subject unique across tests and runs.
		/// </summary>
		static string Subject(string what) => what + " " + Guid.NewGuid().ToString("N").Substring(0, 8);

		[Fact]
		public void L13_SendMail_WithLoginArrivesWithAllRecipients()
		{
			Servers();
			// The umlaut checks that a non-ASCII subject survives encoding and is still found by
			// Fetch.
			string subject = Subject("Mahnung Ärger");
			psMail.SendMail("127.0.0.1", SmtpPort, 0, User, Password, "bibliothek@example.org", "Stadtbücherei",
				new[] { "leser1@example.org", "leser2@example.org" }, new[] { "kopie@example.org" }, new[] { "blind@example.org" },
				subject, "Bitte geben Sie das Buch zurück.");

			MimeMessage m = Fetch(subject);
			Assert.NotNull(m);
			Assert.Equal(new[] { "leser1@example.org", "leser2@example.org" }, m.To.Mailboxes.Select(x => x.Address));
			Assert.Equal("kopie@example.org", m.Cc.Mailboxes.Single().Address);
			// The blind-copy recipient must not show up in any header of the delivered mail.
			Assert.Empty(m.Bcc);
			Assert.Equal("Stadtbücherei", m.From.Mailboxes.Single().Name);
			Assert.Contains("Bitte geben Sie das Buch zurück.", m.TextBody);
		}

		[Fact]
		public void L13_SendMail_WrongPasswordThrowsAndSendsNothing()
		{
			Servers();
			string subject = Subject("Falsches Kennwort");
			// A rejected login must throw. The empty Fetch below shows nothing was queued before
			// the failure.
			Assert.ThrowsAny<Exception>(() => psMail.SendMail("127.0.0.1", SmtpPort, 0, User, "falsch", "b@example.org", "", new[] { "l@example.org" }, new string[0], new string[0], subject, "x"));
			Assert.Null(Fetch(subject));
		}

		[Fact]
		public void L14_SendMailWithOutlook_HandsTheMailToOutlook()
		{
			string outbox = Path.Combine(Path.GetTempPath(), "outlook-" + Guid.NewGuid().ToString("N"));
			// OUTLOOK_OUTBOX sends the hand-off into a temp folder as an .eml file. An empty
			// return means success.
			Environment.SetEnvironmentVariable("OUTLOOK_OUTBOX", outbox);
			try
			{
				Assert.Equal("", psMail.SendMailWithOutlook("Erinnerung", "Ihr Buch ist da.", "leser@example.org", "kopie@example.org", ""));
				string eml = File.ReadAllText(Directory.GetFiles(outbox, "*.eml").Single());
				Assert.Contains("To: leser@example.org", eml);
				Assert.Contains("CC: kopie@example.org", eml);
				Assert.Contains("Subject: Erinnerung", eml);
				// The body comes last in the file, after the headers.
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
			// The stub folder goes in front of PATH, so the compose program found is the stub,
			// which writes compose.log and the .eml.
			Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs", "mail") + Path.PathSeparator + path);
			try
			{
				Assert.Equal("", psMail.SendMailWithThunderbird("Vormerkung", "Abholbereit.", "leser@example.org", "", ""));
				// The stub runs as a separate process, so this waits up to 5 s for an .eml to
				// appear.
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

	// the e-mail explorer (009_App): L18 compose/queue/send through each transport that runs here, group mail with
	// placeholders, the setup; L19 the editor's toolbar (text blocks from belvevik.ini, font); L20 HTML report; L21 helpers, MAPI test.
	// Working folder and database are the test's own; the mail setup INI points at the local servers.
	public class MailExplorerTests : IDisposable
	{
		/// <summary>
		/// One database per test process. dbMade is a plain flag because xUnit runs the tests of
		/// one class one after another.
		/// </summary>
		static readonly string Db = "mail_t" + Guid.NewGuid().ToString("N").Substring(0, 8);
		static bool dbMade;
		readonly string dir = Path.Combine(Path.GetTempPath(), "mail-explorer-" + Guid.NewGuid().ToString("N").Substring(0, 8));
		readonly string oldDir = Environment.CurrentDirectory;

		public MailExplorerTests()
		{
			Directory.CreateDirectory(Path.Combine(dir, "ZIP\\"));	// the setup's ZipPath "ZIP" (GetPath adds a backslash)
			Environment.CurrentDirectory = dir;
			VO.Screen.Reset();
			VO.Screen.Input = new StringReader("");
			VO.Screen.Output = new StringWriter();
			// The program builds file paths by appending to DBDIR, hence the trailing slash.
			brirevex.Functions.AddGlobal(new XSharp.__Symbol("DBDIR"), dir + "/");
			// Makes the explorer read and write mail.ini in the test folder.
			brirevex.Functions.AddGlobal(new XSharp.__Symbol("PSBIBLIO_E_MAIL_GLOBAL_INI"), Path.Combine(dir, "mail.ini"));
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = oldDir;
			VO.Screen.Input = null;
			VO.Screen.Output = null;
		}

		// database (created once) and mail setup; server "127.0.0.1[:port]", Mode, Pop3 as the INI holds them
		void Setup(string server, int mode = 0, string pop3 = "", bool mapi = false)
		{
			// Ends with the name key, so the database name can be appended or left empty.
			string lokal = "[LOCAL_MACHINE]\r\nSQL_DATENBANKSERVER=127.0.0.1\r\nSQL_AUTH_MODUS=1\r\nSQL_VerwendeServer=1\r\nSQL_DATENBANKNAME=";
			// The first call loads the INI with no database name, so createDatabase runs without
			// one selected, and then creates Db.
			if (!dbMade)
			{
				File.WriteAllText("psbiblio_lokal.ini", lokal + "\r\n");
				c.Functions.GetIniGlobals();
				Assert.True(c.Functions.createDatabase(Db));
				dbMade = true;
			}
			// Later calls only point the INI at the existing database and reload the globals.
			File.WriteAllText("psbiblio_lokal.ini", lokal + Db + "\r\n");
			c.Functions.GetIniGlobals();
			Assert.False(c.Functions.getAdoConnection().IsNil);
			// The mail setup the explorer reads. Mode, Port and Pop3 come from the caller and
			// MailTests. LogSmtp=1 makes the program write SMTPTransaction.log, which the
			// group-mail test reads. The password is stored as PSCrypt output.
			File.WriteAllText("mail.ini", "[Setup]\r\nZipPath=ZIP\r\nUseMAPI=" + (mapi ? 1 : 0) + "\r\n[User]\r\nName=Stadtbuecherei\r\nAddress=bibliothek@example.org\r\n"
				+ "[Server]\r\nServerName=" + server + "\r\n[Authentication]\r\nLogSmtp=1\r\nMode=" + mode + "\r\nPort=" + MailTests.SmtpPort + "\r\nPop3=" + pop3
				+ "\r\nUser=" + MailTests.User + "\r\nPassword=" + c.Functions.PSCrypt(MailTests.Password) + "\r\n");
		}

		/// <summary>
		/// Moves the queue to the bookmark and returns MODUS trimmed. Per these tests, a created
		/// mail reads "0" and a sent one "1".
		/// </summary>
		static string Modus(dlgEMail d, XSharp.__Usual rec) { d.DbEmails.BookMark = rec; return ((string)d.DbEmails.FIELDGET(new XSharp.__Symbol("MODUS"))).Trim(); }

		[Fact]
		public void L18_ComposeQueueSend_MailKitWithZippedAttachment_MovesToSent()
		{
			MailTests.Servers();
			Setup("127.0.0.1");
			File.WriteAllText("Mahnliste.txt", "Meier, 3 Bücher");
			var d = new dlgEMail();
			string subject = "Mahnliste " + Guid.NewGuid().ToString("N").Substring(0, 8);
			// The comma-separated To list becomes two recipients. With the last argument true, the
			// attachment arrives as a .ZIP.
			Assert.True((bool)d.CreateEmail("leser1@example.org, leser2@example.org", "", "", subject, "Anbei die Liste.", "Mahnliste.txt", true));
			XSharp.__Usual rec = d.DbEmails.BookMark;
			Assert.Equal("0", Modus(d, rec));

			// Send takes an array of bookmarks and sends those mails.
			Assert.True((bool)d.Send(new XSharp.__Array(new XSharp.__Usual[] { rec })));
			MimeMessage m = MailTests.Fetch(subject);
			Assert.NotNull(m);
			Assert.Equal(2, m.To.Count);
			Assert.Contains("Anbei die Liste.", m.TextBody);
			Assert.EndsWith(".ZIP", m.Attachments.OfType<MimePart>().Single().FileName);
			Assert.Equal("1", Modus(d, rec));

			// the editor's "Senden" sends the mail it just saved (by its recno, after Append requeried the queue), no other
			string subject2 = "Neu " + Guid.NewGuid().ToString("N").Substring(0, 8);
			// Fills To, Subject and Body, then clicks PSH3 ("Senden").
			VO.Screen.Input = new StringReader("set AN leser3@example.org\nset BETREFF " + subject2 + "\nset BODY Hallo\nclick PSH3\n");
			d.Show();
			// Runs the event loop until the scripted input is used up.
			new VO.App().Exec();
			Assert.NotNull(MailTests.Fetch(subject2));
			// The first subject was already fetched and deleted, so null here means it was not
			// sent a second time.
			Assert.Null(MailTests.Fetch(subject));
		}

		[Fact]
		public void L18_GroupMail_VoSmtpWithAuthLoginAfterPop_FillsPlaceholders()
		{
			MailTests.Servers();
			// The server includes the port. Mode 1 with a POP3 server gives the login sequence
			// checked in the transaction log.
			Setup("127.0.0.1:" + MailTests.SmtpPort, 1, "127.0.0.1:" + MailTests.Pop3Port);
			var d = new dlgEMail();
			string subject = "Rundschreiben " + Guid.NewGuid().ToString("N").Substring(0, 8);
			// A template with placeholders. It only goes out once SendMailToGroup fills it for one
			// recipient.
			d.CreateEmail("", "", "", subject, "&Kopf\r\n&SGAnrede &Name,\r\nIhre Bücherei in &Ort. (&NurAnrede)", "", false);
			// Per the asserts, &SGAnrede takes the second value, &NurAnrede the fourth, &Ort the
			// fifth and &Name the sixth. So "&SGAnrede &Name," becomes "Sehr geehrte Frau Meier,".
			var kunde = new Email_Kunde { EMail = "meier@example.org",
				Variables = new XSharp.__Array(new XSharp.__Usual[] { "Stadtbücherei Musterstadt", "Sehr geehrte Frau", "Sehr geehrte", "Frau", "Musterstadt", "Meier" }) };

			Assert.True(d.SendMailToGroup(kunde));
			MimeMessage m = MailTests.Fetch(subject);
			Assert.NotNull(m);
			Assert.Equal("meier@example.org", m.To.Mailboxes.Single().Address);
			Assert.Contains("Sehr geehrte Frau Meier,", m.TextBody);
			Assert.Contains("Ihre Bücherei in Musterstadt. (Frau)", m.TextBody);
			string log = File.ReadAllText(Path.Combine(dir, "SMTPTransaction.log"));
			Assert.Contains("[tx] AUTH LOGIN", log);
			Assert.Contains("[rx] 235", log);
			// The recipient's Emails array holds one entry, for the mail just sent.
			Assert.Single((XSharp.__Array)kunde.Emails);
		}

		[Fact]
		public void L18_SendThroughOutlook_WhenTheSetupSaysMapi()
		{
			// UseMAPI=1 routes Send to the mail-client hand-off instead of SMTP.
			Setup("127.0.0.1", mapi: true);
			string outbox = Path.Combine(dir, "outlook");
			Environment.SetEnvironmentVariable("OUTLOOK_OUTBOX", outbox);
			try
			{
				var d = new dlgEMail();
				d.CreateEmail("leser@example.org", "kopie@example.org", "", "Über Outlook", "Text", "", false);
				XSharp.__Usual rec = d.DbEmails.BookMark;
				Assert.True((bool)d.Send(new XSharp.__Array(new XSharp.__Usual[] { rec })));
				string eml = File.ReadAllText(Directory.GetFiles(outbox, "*.eml").Single());
				Assert.Contains("To: leser@example.org", eml);
				Assert.Contains("CC: kopie@example.org", eml);
				// A mail handed off this way is still marked as sent.
				Assert.Equal("1", Modus(d, rec));
			}
			finally
			{
				Environment.SetEnvironmentVariable("OUTLOOK_OUTBOX", null);
			}
		}

		// the explorer from the console: a tab picked or chosen from the "Fenster" menu brings that tab's buttons; the body
		// (NewRTF) takes and gives up the focus
		[Fact]
		public void L18_ExplorerTabsBringTheirButtonsAndTheBodyTakesTheFocus()
		{
			Setup("127.0.0.1");
			var screen = new StringWriter();
			VO.Screen.Output = screen;
			// Picks the second tab, then the third through the menu, printing the screen after
			// each. The last four steps move the focus into and out of the body.
			VO.Screen.Input = new StringReader("pick tabControl 2\nshow\nmenu TAB3\nshow\nfocus BODY\npick tabControl 1\nfocus BODY\nfocus AN\n");
			new dlgEMail().Show();
			(VOGUIClasses.Functions.GetAppObject() ?? new VO.App()).Exec();
			// Each "show" prints one header, so two shows split the output into three parts. The
			// first part is whatever came before the first header.
			string[] shown = screen.ToString().Replace("\r", "").Split(new[] { "=== E-Mail-Explorer [dlgEMail]\n" }, StringSplitOptions.None);
			Assert.Equal(3, shown.Length);
			Assert.Contains("PSH3 PushButton: [&Alle senden]", shown[1]);			// Postausgang
			Assert.Contains("PSH2 PushButton: [-> &Postausgang]", shown[2]);		// Gesendet
			Assert.Contains("?? BODY is hidden", shown[2]);							// the E-Mail page is not in front
			// No line of the console output carries the "!! " mark.
			Assert.DoesNotContain("!! ", screen.ToString());
		}

		[Fact]
		public void L18_Setup_OpensWithItsMethodAndEncryptionPressedAndSavesTheChosenMethod()
		{
			Setup("127.0.0.1");
			var d = new dlgEMail(XSharp.__Usual._NIL, new XSharp.__Symbol("DLGEMAIL_SETUP"));
			d.Show();
			// Prints the setup page. With Mode=0 from Setup, the direct and no-encryption choices
			// come up selected.
			VO.Screen.Execute("show");
			string screen = VO.Screen.Output.ToString();
			Assert.Contains("RDBDIREKT RadioButton: (o) &Direkt (SMTP)" + Environment.NewLine, screen);
			Assert.Contains("RDBNONE RadioButton: (o) &Keine" + Environment.NewLine, screen);
			Assert.Contains("SLESERVER sleStandard: 127.0.0.1" + Environment.NewLine, screen);
			VO.Screen.Execute("check rdbSSL");	// its method sets the SSL port
			VO.Screen.Execute("show");
			Assert.Contains("SLEPORT sleStandard: 465" + Environment.NewLine, VO.Screen.Output.ToString());
			// Switches to MAPI and saves. The file must then hold both the MAPI choice and the
			// encryption choice made before.
			VO.Screen.Execute("check rdbMapi");
			VO.Screen.Execute("click psh1");	// Speichern
			string ini = File.ReadAllText("mail.ini");
			Assert.Contains("UseMAPI=1", ini);
			Assert.Contains("Mode=2", ini);
		}

		[Fact]
		public void L18_SetFocusWithoutAServer_SelectsTheSetup()
		{
			// An empty server name.
			Setup("");
			var d = new dlgEMail();
			d.Show();
			VO.Screen.Execute("pick tabControl 1");
			// Asking for the e-mail page without a server brings up the setup instead, showing the
			// empty server field.
			d.SetFocus(new XSharp.__Symbol("DLGEMAIL_EMAIL"));
			VO.Screen.Execute("show");
			Assert.Contains("SLESERVER sleStandard: " + Environment.NewLine, VO.Screen.Output.ToString());
		}

		// a mail deleted for good in "Gelöscht": the other mails keep their bookmarks (the list items' values) while
		// their record numbers close up, as ADO's client cursor on SQL Server does; MoveItem's RecNo := bookmark then hits the next mail there too
		[Fact]
		public void L18_DeletedForGood_BookmarksStayWithTheirMailsAndRecordNumbersCloseUp()
		{
			Setup("127.0.0.1");
			var conn = (Xs2Ado.AdoConnection)XSharp.__Usual.ToObject(c.Functions.getAdoConnection());
			// The database is shared by all tests of the class, so the table is emptied first.
			conn.Execute("DELETE FROM emails", out int _);
			// One mail with MODUS 2 for the deleted tab, plus two queued mails, A and B.
			foreach (string m in new[] { "'Alt','2'", "'A','0'", "'B','0'" })
				conn.Execute("INSERT INTO emails (AN, BETREFF, MODUS, BODY, CREATED_AM, CREATED_UM, CHANGED_AM, CHANGED_UM) VALUES ('x@example.org'," + m + ",'Text',CURDATE(),'10:00',CURDATE(),'10:00')", out int _);
			var d = new dlgEMail();
			d.Show();
			// The "yes" answers the confirmation that the delete for good asks for.
			VO.Screen.Input = new StringReader("yes\n");
			foreach (string line in new[] { "pick tabControl 4", "pick livEmails 1", "click PSH2", "pick tabControl 2", "show" })
				VO.Screen.Execute(line);
			// After the delete, B is listed as the second row.
			Assert.Contains("2 | x@example.org | B |", VO.Screen.Output.ToString());
			d.DbEmails.BookMark = 3;
			Assert.Equal("B", ((string)d.DbEmails.FIELDGET(new XSharp.__Symbol("BETREFF"))).Trim());
			// Bookmark 3 still finds B, while its record number has closed up to 2.
			Assert.Equal(2, (int)d.DbEmails.RecNo);
		}

		// an HTML mail, zipped, opened with "Bearbeiten" and saved again keeps FORMAT and ZIPPED
		[Fact]
		public void L18_EditedHtmlMail_KeepsItsFormatWhenSavedAgain()
		{
			Setup("127.0.0.1");
			var conn = (Xs2Ado.AdoConnection)XSharp.__Usual.ToObject(c.Functions.getAdoConnection());
			conn.Execute("DELETE FROM emails", out int _);
			// One queued mail, flagged both as HTML and as zipped.
			conn.Execute("INSERT INTO emails (AN, BETREFF, MODUS, FORMAT, ZIPPED, BODY, CREATED_AM, CREATED_UM, CHANGED_AM, CHANGED_UM) VALUES ('x@example.org','Html','0','1','1','Text',CURDATE(),'10:00',CURDATE(),'10:00')", out int _);
			var d = new dlgEMail();
			d.Show();
			foreach (string line in new[] { "pick tabControl 2", "pick livEmails 1", "click PSH1", "click PSH1" })	// Bearbeiten, Speichern
				VO.Screen.Execute(line);
			// The table holds one mail, so GoTop reaches the one just saved again.
			d.DbEmails.GoTop();
			Assert.Equal("1", ((string)d.DbEmails.FIELDGET(new XSharp.__Symbol("FORMAT"))).Trim());
			Assert.Equal("1", ((string)d.DbEmails.FIELDGET(new XSharp.__Symbol("ZIPPED"))).Trim());
		}

		[Fact]
		public void L19_Editor_ToolbarOnFocusWithTextBlocksAndFont()
		{
			var owner = new VO.DialogWindow(XSharp.__Usual._NIL, "dlgTest", false);
			var rtf = new rtfEmail(owner, new VO.HyperLabel(new XSharp.__Symbol("BODY")), new VO.Point(0, 0), new VO.Dimension(200, 100));
			rtf.Html = true;
			owner.Show();
			VO.Screen.Input = new StringReader("Arial 12 bold\n");	// the font dialog's answer
			VO.Screen.Execute("focus BODY");	// the toolbar (winRichEdit) opens
			Assert.True(File.Exists(Path.Combine(VOWin32APILibrary.Functions.WindowsDirectory, "belvevik.ini")));	// defaults, written on first use
			// Brings the toolbar window to the front so its tree and menu take the next commands.
			VO.Screen.Execute("activate Textbausteine");
			Assert.IsType<winRichEdit>(VO.Screen.Active);
			VO.Screen.Execute("pick _oTV_Variables FLOSKELN1");
			// Double-clicking the picked block inserts its text into the editor.
			VO.Screen.Execute("dblclick _oTV_Variables");
			Assert.Contains("Mit freundlichen Grüßen", (string)rtf.TextValue);
			// The font dialog reads its answer from the console line set above.
			VO.Screen.Execute("menu SetFont");
			var font = (VO.Font)XSharp.__Usual.ToObject(rtf.Font());
			Assert.Equal("Arial", (string)font.__FontFaceName);
			Assert.Equal(12, (int)font.PointSize);
			Assert.True((bool)font.Bold);
		}

		// the toolbar window's menu commands reach their methods (a bold word, then normal again), the variables
		// folder is filled, an abbreviation typed before a blank is replaced by its correction
		[Fact]
		public void L19_Editor_FormatCommandsVariablesAndAutocorrection()
		{
			VO.Screen.Reset();										// no window or dialog of an earlier test
			var owner = new VO.DialogWindow(XSharp.__Usual._NIL, "dlgTest", false) { Caption = "Testbrief" };
			var rtf = new rtfEmail(owner, new VO.HyperLabel(new XSharp.__Symbol("BODY")), new VO.Point(0, 0), new VO.Dimension(200, 100));
			rtf.Html = true;
			owner.Show();
			VO.Screen.Execute("focus BODY");
			VO.Screen.Execute("activate Textbausteine");
			rtf.TextValue = "Hallo Welt";
			Func<int, int, bool> bold = (s, e) => { rtf.Selection = new VO.Selection(s, e); return (bool)((VO.Font)XSharp.__Usual.ToObject(rtf.Font())).Bold; };
			// Characters 6 to 10 of "Hallo Welt" are "Welt".
			rtf.Selection = new VO.Selection(6, 10);
			VO.Screen.Execute("menu BOLD");
			Assert.True(bold(6, 10));
			Assert.False(bold(0, 5));
			// The helper left the selection on 0 to 5, so "Welt" is selected again before NORMAL
			// is applied.
			bold(6, 10);
			VO.Screen.Execute("menu NORMAL");
			Assert.False(bold(6, 10));
			// The caret at the end makes the inserted variable go after "Welt".
			rtf.Selection = new VO.Selection(10, 10);
			VO.Screen.Execute("pick _oTV_Variables VARIABLEN1");
			VO.Screen.Execute("dblclick _oTV_Variables");
			Assert.Equal("Hallo Welt&Kopf", (string)rtf.TextValue);

			rtf.TextValue = "Gruß ";
			rtf.Selection = new VO.Selection(5, 5);
			VO.Screen.Execute("activate Testbrief");
			// The typed abbreviation followed by a blank is replaced by its full phrase.
			foreach (string key in new[] { "Shift+M", "F", "Shift+G", "SPACE" }) VO.Screen.Execute("key BODY " + key);	// MfG blank, typed
			Assert.Equal("Gruß Mit freundlichen Grüßen ", (string)rtf.TextValue);
			// The caret ends after the inserted text: "Gruß " has 5 characters and "Mit
			// freundlichen Grüßen " has 24, so it is at 29.
			Assert.Equal(29, (int)((VO.Selection)XSharp.__Usual.ToObject(rtf.Selection)).Start);
			VO.Screen.Execute("key BODY Shift+A");
			VO.Screen.Execute("activate Textbausteine");
			// Takes back only the typed "A".
			VO.Screen.Execute("menu UNDOACTION");										// takes back the typing, not the autocorrection before it
			Assert.Equal("Gruß Mit freundlichen Grüßen ", (string)rtf.TextValue);
			VO.Screen.Output = new StringWriter();
			foreach (string line in new[] { "menu MINIMIZE", "show" }) VO.Screen.Execute(line);	// the panes go, Maximize's button (13535) replaces Minimize's
			string shown = VO.Screen.Output.ToString();
			Assert.DoesNotContain("_OTV_VARIABLES", shown);
			Assert.Contains("[13535]", shown);
			Assert.DoesNotContain("[13536]", shown);
			VO.Screen.Reset();										// no open toolbar window for the next test
		}

		[Fact]
		public void L20_HtmlReport_IsWrittenToItsFile()
		{
			var h = new htmlFile(Path.Combine(dir, "bericht.htm"));
			h.WriteHeader("Ausleihen");
			h.WriteTitle("Heute");
			h.WriteTableHeader();
			// One row holding one cell array of text and width. The width is written into the td
			// tag.
			h.WriteTableRow(new XSharp.__Array(new XSharp.__Usual[] { new XSharp.__Array(new XSharp.__Usual[] { "Meier", 100 }) }), false);
			h.WriteTableFooter();
			h.WriteFooter();
			Assert.True(h.Close());
			string html = File.ReadAllText(Path.Combine(dir, "bericht.htm"));
			Assert.StartsWith("<html>", html);
			Assert.Contains("<td width=100><p>Meier</p>", html);
			Assert.EndsWith("</html>\r\n", html);
		}

		[Fact]
		public void L21_MapiTest_HandsItsMessageToMapi()
		{
			string outbox = Path.Combine(dir, "mapi");
			// MAPI_OUTBOX makes the MAPI call write its message as a numbered file in this folder.
			Environment.SetEnvironmentVariable("MAPI_OUTBOX", outbox);
			try
			{
				Assert.True(AppMail.SendMailMapi());
				Assert.Equal("To: SMTP:test.user@mail.example\nSubject: This a an email test for VO and Mapi\n\nTesting automatic creation of email",
					File.ReadAllText(Path.Combine(outbox, "message-1.txt")));
				// The function also reports success on the console.
				Assert.Contains("Email IS send", VO.Screen.Output.ToString());
			}
			finally
			{
				Environment.SetEnvironmentVariable("MAPI_OUTBOX", null);
			}
		}

		[Fact]
		public void L21_Helpers_DbfTableAndValidFileName()
		{
			// The table name is written to disk in lower case, as prio.dbf, with four fields.
			Assert.True(AppMail.CreateDatei(dir + "/", "PRIO"));
			var db = new VO.DbServer(Path.Combine(dir, "prio.dbf"));
			Assert.Equal(4, (int)db.FCount);
			db.Close();
			// Colon, slash and question mark each become an underscore: "Liste:2024/01?.txt" gives
			// "Liste_2024_01_.txt".
			Assert.Equal("Liste_2024_01_.txt", AppMail.CreateValidFilename("Liste:2024/01?.txt"));
		}
	}
}

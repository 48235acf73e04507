// Plain stand-in for Microsoft.Office.Interop.Outlook: a sent mail item is written as an .eml file to the
// folder named by the setting OUTLOOK_OUTBOX (default: <temp>/outlook-outbox); Display prints it.
using System;
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlItemType
	{
		olMailItem = 0
	}

	public interface MailItem
	{
		string To { get; set; }
		string CC { get; set; }
		string BCC { get; set; }
		string Subject { get; set; }
		string Body { get; set; }
		void Send();
		void Display(object modal);
	}

	public interface Application
	{
		object CreateItem(OlItemType itemType);
	}

	public class ApplicationClass : Application
	{
		public object CreateItem(OlItemType itemType) => new MailItemClass();
	}

	public class MailItemClass : MailItem
	{
		public string To { get; set; }
		public string CC { get; set; }
		public string BCC { get; set; }
		public string Subject { get; set; }
		public string Body { get; set; }

		private string Text() => "To: " + To + "\r\nCC: " + CC + "\r\nBCC: " + BCC + "\r\nSubject: " + Subject + "\r\n\r\n" + Body;

		public void Send()
		{
			var dir = Environment.GetEnvironmentVariable("OUTLOOK_OUTBOX") ?? Path.Combine(Path.GetTempPath(), "outlook-outbox");
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, Guid.NewGuid().ToString("N") + ".eml"), Text());
		}

		public void Display(object modal) => Console.WriteLine(Text());
	}
}

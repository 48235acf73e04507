// Missing pieces of App.Mail.Functions: the program's start and the user's login name.
using System;

namespace App.Mail
{
	public static partial class Functions
	{
		public static void Main() => Start();

		/// <summary>The login name of the user (the mail's "username" and his folder under Ablage\).</summary>
		public static string BenutzerName() => Environment.UserName;
	}
}

#pragma warning disable 1591

/// <summary>
/// The Globals class.
/// </summary>
public static class Globals
{
	/// <summary>
	/// The gl decimal as float
	/// </summary>
	static public bool glDecimalAsFloat;

	// Error handling
	/// <summary>
	/// The gl call error handler
	/// </summary>
	static public bool glCallErrorHandler;
	/// <summary>
	/// The gl call client error handler
	/// </summary>
	static public bool glCallClientErrorHandler;

	// Connection
	/// <summary>
	/// The go conn
	/// </summary>
	static public global::Xs2Ado.AdoConnection goConn;

	// Error Object
	/// <summary>
	/// The o last error
	/// </summary>
	static public global::Xs2Ado.AdoError oLastError;

	/// <summary>
	/// Initializes static members of the <see cref="Globals"/> class.
	/// </summary>
	static Globals()
	{
		glDecimalAsFloat = true;
		glCallErrorHandler = true;
		glCallClientErrorHandler = true;

		goConn = null;

		oLastError = null;
	}

} // end of global static class

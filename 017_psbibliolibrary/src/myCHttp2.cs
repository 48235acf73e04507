/*
 * Passes GetDocumentByURL on to a MyCHttp2_CS instance created in the constructor, logs each call
 * with its outcome, and keeps the error text for getLastError.
 */
using XSharp;
using VO;
using PS_BIBLIO_Library_C_Sharp;


// Wrapper-Klasse für den bessere Kopplung von XSharp mit C# 
// Erflogt ein Aufruf mit GetDocumentByURL(), so wird das C#-Modul
// MyCHttp2.cs benutzt

public class myCHttp2 : CHttp
{
    protected MyCHttp2_CS cMyHTTP_CS;
    protected string cError;

    public myCHttp2(params __Usual[] args) : base(args)
    {
        this.cMyHTTP_CS = new MyCHttp2_CS();
    }

    public override __Usual GetDocumentByURL(params __Usual[] args)
    {
        __Usual cURL = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
        string cReturn = "";

        // Cleared on every call, so getLastError only reports on the most recent fetch.
        this.cError = "";

        c.Functions.logWrite("getDocumentByURL in cMyHTTP2: " + (string)cURL);

        cReturn = this.cMyHTTP_CS.GetDocumentByURL((string)cURL);

        // An empty result is treated as a failure, and the error text is taken from the C# object.
        if (XSharp.RT.Functions.Empty(cReturn))
        {
            this.cError = this.cMyHTTP_CS.GetLastError();

            c.Functions.logWrite("Fehler beim Abrufen der URL: " + (string)cURL + "\r\n" + this.cError);
        }
        else
        {
            c.Functions.logWrite("Erfolg beim Abrufen: " + (string)cURL + "\r\n" + this.cError);
        }
        return cReturn;
    }

    public virtual __Usual getLastError(params __Usual[] args)
    {
        return this.cError;
    }
}

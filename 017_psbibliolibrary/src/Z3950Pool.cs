/*
 * Looks up a book by ISBN over Z39.50 by driving the external YAZ command-line tools through files
 * in a temp directory. loadZ3950Server must run first: it loads the configured server list into a
 * z3950Server cursor and sets the temp and tool directories. getDataByIsbn then steps through the
 * servers that match the ISBN's country code; for each one, useServer writes two batch files, a
 * YAZ search script is written, both batches run and the converted dump is read back. The first
 * non-empty record is saved with a header line to the target file and author and title are taken
 * from it; if no server returns data, the result is false.
 */
using System.Text;
using XSharp;
using XSharp.Internal;
using VO;

using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static brirevex.Functions;
using static c.Functions;
using static m;

public partial class Z3950Pool : Pool
{
    /// <summary>
    /// Never assigned or read here; useServer writes its command into a local of the same name.
    /// </summary>
    protected string cYazClient;
    protected string cTempYazPath;
    protected string cYazPath;
    protected string cTempYazPathLimited;
    protected string cLastError;
    protected string cServer;

    protected z3950Server oServer;
    protected __Array aZ3950Server;

    [ClipperCallingConvention(new string[] { })]
    public override __Usual CloseConnection(params __Usual[] args)
    {
        return __Usual._NIL;
    }

    /// <summary>
    /// Returns true as soon as one server yields a non-empty record, and false for a blank ISBN or
    /// once the matching servers run out.
    /// </summary>
    public override bool getDataByIsbn(string cISBN)
    {
        string cScriptByte = "";
        string cDaten = "";
        string cEntry = "";
        int nVarPos;
        bool lOk = false;
        string cIsbnHyph = "";
        string cISBN13 = "";
        string cIsbn13Hyph = "";
        string cIsbnCountry = "";
        // Moves the cursor to position 0, so the nextServer call below starts at the first
        // configured server.
        oServer.reset();
        if (cISBN == "" || Empty(AllTrim(cISBN)))
        {
            return false;
        }
        cIsbnCountry = GetCountryCodeFromIsbn(cISBN);
        oServer.nextServer(cIsbnCountry);

        while (!lOk)
        {
            // Old output is removed first so a failed run on this server cannot leave the previous
            // server's record to be read back.
            FErase(cTempYazPath + "yaz-script.txt");
            FErase(cTempYazPath + "yaz-daten.raw");
            FErase(cTempYazPath + "yaz-daten.marc");
            this.useServer(oServer);
            this.giveFeedback("Suche bei Anbieter " + oServer.cServerName);
            cScriptByte = "marccharset auto" + "\r\n";
            cScriptByte += "format usmarc" + "\r\n";
            cScriptByte += "set_marcdump " + cTempYazPath + "yaz-daten.raw" + "\r\n";

            // The ISBN is converted to its 13-digit form and both forms are searched, so a record
            // indexed under either can match.
            cISBN13 = (string)new ISBN(cISBN).HISBN13;

            // When the server's flag is set, hyphens are removed from both forms before they go
            // into the query.
            if (oServer.lISBN_hyphernated)
            {
                cIsbnHyph = StrTran(cISBN, "-", "");
                cIsbn13Hyph = StrTran(cISBN13, "-", "");
            }
            else
            {
                cIsbnHyph = cISBN;
                cIsbn13Hyph = cISBN13;
            }
            cIsbnHyph = ScriptTerm(cIsbnHyph);
            cIsbn13Hyph = ScriptTerm(cIsbn13Hyph);

            if (cIsbn13Hyph != "")
            {
                // Bib-1 use attribute 1=7 searches the ISBN index and 5=100 asks for no
                // truncation; @or combines the two ISBN terms into one query.
                cScriptByte += "find @or @attr 5=100 @attr 1=7 \"" + cIsbnHyph + "\" @attr 5=100 @attr 1=7 \"" + cIsbn13Hyph + "\"" + "\r\n";
            }
            else    // only ISBN, no isbn13 exists
            {
                cScriptByte += "find @attr 1=7 \"" + cIsbnHyph + "\"" + "\r\n";
            }

            // Fetches only the first hit.
            cScriptByte += "show 1" + "\r\n";

            MemoWrit(cTempYazPath + "yaz-script.txt", cScriptByte);

            // The search batch must finish before the convert batch runs, because yaz-marcdump
            // reads the raw file that the search writes.
            WaitForProcess(cTempYazPath + "yaz-batch.bat", "", 15);
            logWrite("WaitForProcess: " + cTempYazPath + "yaz-batch.bat");

            WaitForProcess(cTempYazPath + "yaz-convert.bat", "", 15);

            logWrite("Datenabruf mit yaz: " + oServer.cServerName);

            cDaten = AllTrim(System.IO.File.ReadAllText(cTempYazPath + "yaz-daten.marc", Encoding.UTF8).Replace("\r\n", "\n").Replace("\n", "\r\n"));	// yaz-marcdump ends lines with LF off Windows
            if (!Empty(cDaten))
            {
                // A format value of 3 takes the MARC path; any other value is treated as MAB.
                if (mabtyp_getFormat(cDaten) == 3)
                {
                    cDaten = "### MARC-Datensatz" + "\r\n" + cDaten;
                    System.IO.File.WriteAllText(_cTargetFile, cDaten + "\r\n", Encoding.UTF8);
                    // Author comes from tag 100, with tag 700 as the fallback when 100 is missing.
                    nVarPos = (int)At("\n" + "100", cDaten);
                    if (nVarPos == 0)
                    {
                        nVarPos = (int)At("\n" + "700", cDaten);
                    }
                    if (nVarPos != 0)
                    {
                        // The line runs from the newline before the tag up to the next line break,
                        // with the appended CRLF ending a last line. Example: in "AB\r\n100 x\r\n"
                        // the tag's newline is at 4 and the next is at 11, so the length is
                        // 11-1-4=6 and the entry is "\n100 x" without the CR.
                        cEntry = SubStr(cDaten, nVarPos, checked((uint)(At3("\n", cDaten + "\r\n", (uint)(nVarPos + 1)) - 1u - nVarPos)));
                        this.cAutor = getMarcToken("a", cEntry);
                    }
                    else
                    {
                        cAutor = "";
                    }
                    nVarPos = (int)At("\n" + "245", cDaten);
                    if (nVarPos != 0)
                    {
                        cEntry = SubStr(cDaten, nVarPos, checked((uint)(At3("\n", cDaten + "\r\n", (uint)(nVarPos + 1)) - 1u - nVarPos)));
                        this.cTitel = getMarcToken("a", cEntry);
                    }
                    else
                    {
                        cTitel = "";
                    }
                }
                else   // MAB Datensatz
                {
                    // MAB fields are stored as whole lines: tag 100 as author and tag 331 as
                    // title, with no subfield extraction.
                    cDaten = "### MAB-Datensatz h" + "\r\n" + cDaten;
                    System.IO.File.WriteAllText(_cTargetFile, cDaten + "\r\n", Encoding.UTF8);
                    nVarPos = (int)At("\n" + "100", cDaten);
                    if (nVarPos != 0)
                    {
                        cEntry = SubStr(cDaten, nVarPos, checked((uint)(At3("\n", cDaten + "\r\n", (uint)(nVarPos + 1)) - 1u - nVarPos)));
                        this.cAutor = cEntry;
                    }
                    else
                    {
                        cAutor = "";
                    }
                    nVarPos = (int)At("\n" + "331", cDaten);
                    if (nVarPos != 0)
                    {
                        cEntry = SubStr(cDaten, nVarPos, checked((uint)(At3("\n", cDaten + "\r\n", (uint)(nVarPos + 1)) - 1u - nVarPos)));
                        this.cTitel = cEntry;
                    }
                    else
                    {
                        cTitel = "";
                    }
                }
                lOk = true;
                logWrite("gefunden bei " + oServer.cServerName);

                return true;
            }
            else if (!(bool)oServer.nextServer(cIsbnCountry))
            {
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Removes CR, LF and double quotes so the term cannot close its quoted string in the find line
    /// or start a new script line. Null is returned unchanged.
    /// </summary>
    private static string ScriptTerm(string cTerm)
    {
        if (cTerm == null)
        {
            return cTerm;
        }
        return cTerm.Replace("\r", "").Replace("\n", "").Replace("\"", "");
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual loadZ3950Server(params __Usual[] args)
    {
        dbZ3950 o;
        o = new dbZ3950(true, true);
        new IniFile(GetGlobal(_psbiblio_global_ini));
        aZ3950Server = (__Array)o.getUsedServerArray();
        o.Close();

        // The temp path is logged in its long form and then shortened, and the short form is what
        // the script and batch files use.
        cTempYazPath = PathCorrect(GetGlobal(_dir_temp)) + "\\";
        cYazPath = PathCorrect(GetProgramPath()) + "\\";
        // If yaz-client is not found next to the program, the directory is left empty and the
        // batch files call the YAZ tools without a path.
        cYazPath = System.IO.File.Exists(cYazPath + "yaz-client.exe") || System.IO.File.Exists(cYazPath + "yaz-client") ? cYazPath : "";
        // The server cursor is created here, so this method must run before getDataByIsbn.
        oServer = new z3950Server(aZ3950Server);
        logWrite("cTempYazPath: " + cTempYazPath);
        logWrite("cYazPath: " + cYazPath);

        cTempYazPath = (string)GetShortPathNameVO(cTempYazPath);

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oServer" })]
    public virtual __Usual useServer(params __Usual[] args)
    {
        __Usual oServer = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        string cYazClient;

        cYazClient = "";
        // The command is built as follows: quoted yaz-client, then -u "user/password" when a
        // username is set, then -p "proxy" with ":port" when a proxy and a non-zero port are set,
        // then the quoted server address, with the script fed on standard input. With proxy "px"
        // and port 8080, this gives -p "px":8080 followed by the address.
        cYazClient = (string)("\"" + cYazPath + "yaz-client" + "\" "
            + (!Empty(IVarGet(__Usual.ToObject(oServer), "cUsername"))
                ? "-u \"" + IVarGet(__Usual.ToObject(oServer), "cUsername") + "/" + IVarGet(__Usual.ToObject(oServer), "cPasswort") + "\" "
                : (__Usual)"")
            + (!Empty(cProxy) ? "-p \"" + cProxy + "\"" : "")
            + (!Empty(cProxy) && nPort != 0 ? ":" + AllTrim(Str(nPort)) + " " : " ")
            + "\"" + IVarGet(__Usual.ToObject(oServer), "cServerAddress") + "\""
            + " < " + "\"" + cTempYazPath + "yaz-script.txt" + "\"");

        MemoWrit(cTempYazPath + "yaz-batch.bat", cYazClient);
        // Converts the raw dump to line format in yaz-daten.marc, which is the file getDataByIsbn
        // reads.
        MemoWrit(cTempYazPath + "yaz-convert.bat", "\"" + cYazPath + "yaz-marcdump\" -o line \"" + cTempYazPath + "yaz-daten.raw\" > \"" + cTempYazPath + "yaz-daten.marc\"");
        cServer = cServer;
        return __Usual._NIL;
    }
}

/// <summary>
/// A cursor over rows of server settings: name, address, country code, hyphen flag, username,
/// password. nAktServer holds the 1-based row that is currently loaded.
/// </summary>
public class z3950Server : XSharp.VObject
{
    protected __Array aArray;
    public bool lISBN_hyphernated;
    public string cServerName;
    public string cServerAddress;
    public string cPasswort;
    public string cUsername;
    public string cCountryCode;
    public int nAktServer;

    [ClipperCallingConvention(new string[] { "aArray" })]
    public z3950Server(params __Usual[] args)
    {
        this.cServerName = "";
        this.cServerAddress = "";
        this.cPasswort = "";
        this.cUsername = "";
        this.cCountryCode = "";
        __Usual parAep = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        aArray = (__Array)parAep;
    }

    [ClipperCallingConvention(new string[] { "cCountryCode" })]
    public virtual __Usual nextServer(params __Usual[] args)
    {
        __Usual cCountryCode = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;
        bool lOk = false;
        while (nAktServer <= ALen(aArray) || !lOk)
        {
            if ((bool)this.setServer(nAktServer + 1))
            {
                if (this.cCountryCode == cCountryCode || Empty(this.cCountryCode) || Empty(cCountryCode))
                {
                    lOk = true;
                    return true;
                }
            }
            else
            {
                lOk = true;
            }
        }
        return false;
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual reset(params __Usual[] args)
    {
        this.setServer(0);

        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "nServer" })]
    public virtual __Usual setServer(params __Usual[] args)
    {
        __Usual nServer = (args != null && args.Length >= 1) ? args[0] : __Usual._NIL;

        // Position 0 or any position past the end only records the position and returns false.
        // This is how reset rewinds the cursor and how nextServer detects the end of the list.
        if (nServer == 0 || nServer > ALen(aArray))
        {
            this.nAktServer = (int)nServer;
            return false;
        }

        __Array aServer = (__Array)aArray[(int)nServer - 1];
        this.cServerName = (string)aServer[0];
        this.cServerAddress = (string)aServer[1];
        this.cCountryCode = (string)aServer[2];
        this.lISBN_hyphernated = (bool)aServer[3];
        this.cUsername = (string)aServer[4];
        this.cPasswort = (string)aServer[5];
        this.nAktServer = (int)nServer;

        return true;
    }
}

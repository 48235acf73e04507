/*
 * Collects helper routines used across the library. psErrorHandler turns a late-bound error object
 * into a multi-line German report. If no error was shown in the last 60 seconds, it sends that
 * report to a log entry, a fixed message box or the dlgSchutzengel dialog.
 * getMabObjectFromInternet shows a download dialog and uses a pool, chosen by a registry value, to
 * fetch a record by ISBN and load it into a MabTyp. WaitForProcess starts a hidden process and
 * polls it for a bounded time. The ISBN routines match a 13-digit ISBN against one shared list of
 * group prefixes, and checkCode compares an unlock code with one it recomputes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VO;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;

/// <summary>
/// The c namespace.
/// </summary>
namespace c
{
    /// <summary>
    /// Class Functions.
    /// Implements the <see cref="System.Object" />
    /// </summary>
    /// <seealso cref="System.Object" />
    public static unsafe partial class Functions
    {
        /// <summary>
        /// Psnew error handler.
        /// </summary>
        /// <param name="a">An array of __Usual items.</param>
        [ClipperCallingConvention(new string[] { "oError" })]
        public static __Usual psErrorHandler(params __Usual[] a)
        {
            // The report starts from this empty prefix, and every block below appends to it.
            string cPrll = "";
            // With Clipper calling convention a missing or null argument array yields NIL here.
            // Every later field is read late-bound by name through IVarGet.
            object oError = __Usual.ToObject(a != null && a.Length >= 1 ? a[0] : __Usual._NIL);
            string cWarning;
            // cTail is only used to add extra line breaks inside the duplicate-key message box.
            string cTail = "\r\n";

            string cError = cPrll;
            // Arg is read once because it is needed later for the Argument line, which is cut to
            // 40 characters.
            string cArg = (string)IVarGet(oError, "Arg");

            // Each block below adds its line only when the field is set, so the order of the
            // blocks is the order of lines in the report. The generic code text is followed by a
            // blank line.
            if (IVarGet(oError, "GenCode") != 0)
            {
                cError = cError + XSharp.Core.Functions.ErrString((uint)IVarGet(oError, "GenCode")) + "\r\n\r\n";
            }

            if ((string)IVarGet(oError, "Description") != "")
            {
                cError = cError + (string)IVarGet(oError, "Description") + "\r\n" + "\r\n";
            }
            // A required argument type of 18 raises Severity to 3 before the Severity check below
            // runs, so this error never also gets the Warnung line.
            if (IVarGet(oError, "ArgTypeReq") == 18)
            {
                cError = cError + "Schwerer Fehler" + "\r\n";
                IVarPut(oError, "Severity", 3);
            }
            if (IVarGet(oError, "Severity") == 1)
            {
                cError = cError + "Warnung" + "\r\n";
            }
            // Comparing with the default symbol skips the line when no function symbol was
            // recorded.
            if (IVarGet(oError, "FuncSym") != (__Usual)default(__Symbol))
            {
                cError = cError + "In Funktion: " + Symbol2String((__Symbol)IVarGet(oError, "FuncSym")) + "\r\n";
            }
            if (!Empty(IVarGet(oError, "subsystem")))
            {
                cError = cError + "Subsystem: " + AllTrim((string)IVarGet(oError, "subsystem")) + "\r\n";
            }
            if (!Empty(IVarGet(oError, "stack")))
            {
                cError = cError + "Aufgerufen in: " + AllTrim((string)IVarGet(oError, "stack")) + "\r\n";
            }
            if (!Empty(cArg))
            {
                cError = cError + "Argument: " + Left(cArg, 40U) + "\r\n";
            }
            if (IVarGet(oError, "ArgNum") != 0)
            {
                cError = cError + "Parameter-Nr.: " + NTrim(IVarGet(oError, "ArgNum")) + "\r\n";
            }


            // The Argument-Art line is always written, even when ArgType is zero.
            uint nArgTyp = (uint)IVarGet(oError, "ArgType");
            cError = cError + "Argument-Art: " + TypeString(nArgTyp) + "\r\n";
            // The expected type is listed only when one is required and it differs from the actual
            // type.
            if (IVarGet(oError, "ArgTypeReq") != 0 && IVarGet(oError, "ArgTypeReq") != IVarGet(oError, "ArgType"))
            {
                cError = cError + "Erwarteter Parameter-Typ: " + TypeString((uint)IVarGet(oError, "ArgTypeReq")) + "\r\n";
            }
            // The caller is listed only when it differs from FuncSym, so the same function name
            // never appears twice.
            if (IVarGet(oError, "CallFuncSym") != (__Usual)default(__Symbol) && IVarGet(oError, "CallFuncSym") != IVarGet(oError, "FuncSym"))
            {
                cError = cError + "Aufgerufen durch: " + Symbol2String((__Symbol)IVarGet(oError, "CallFuncSym")) + "\r\n";
            }
            // MaxSize is printed when it is non-zero, and also for GenCode 2 even when it is zero.
            if (IVarGet(oError, "MaxSize") != 0 || IVarGet(oError, "GenCode") == 2)
            {
                cError = cError + "Erlaubter Maximalwert: " + NTrim(IVarGet(oError, "MaxSize")) + "\r\n";
            }
            if (IVarGet(oError, "MethodSelf") != __Usual._NIL)
            {
                cError = cError + "Self-Methode: " + AsString(IVarGet(oError, "MethodSelf")) + "\r\n";
            }
            if (!Empty(IVarGet(oError, "Operation")))
            {
                cError = cError + "Operation: " + (string)IVarGet(oError, "Operation") + "\r\n";
            }
            if (IVarGet(oError, "OsCode") != 0)
            {
                cError = cError + "DOS-Fehler Nr." + NTrim(IVarGet(oError, "OsCode")) + "(" + DosErrString((uint)IVarGet(oError, "OsCode")) + ")\r\n";
            }
            // The Subcode line ends without a line break. SubCodeText then appends "(text)" and
            // the break, so the code and its text share one line.
            if (IVarGet(oError, "SubCode") != 0)
            {
                cError = cError + "Subcode: " + NTrim(IVarGet(oError, "SubCode"));
            }
            if (!Empty(IVarGet(oError, "SubCodeText")))
            {
                cError = cError + " (" + (string)IVarGet(oError, "SubCodeText") + ")" + "\r\n";
            }
            if ((bool)IVarGet(oError, "CanSubstitute"))
            {
                cError = cError + "Ersetzbar durch: " + TypeString((uint)IVarGet(oError, "SubstituteType")) + "\r\n";
            }
            if ((bool)IVarGet(oError, "CanRetry"))
            {
                cError = cError + "Anzahl Versuche: " + NTrim(IVarGet(oError, "Tries")) + "\r\n";
            }

            // The global holds a Seconds() value taken when errors were last shown, read here as
            // an int.
            int gLOC_nLastModal = (int)brirevex.Functions.GetGlobal(m._asked_to_supress_errors);

            // The error is shown only when the timestamp is NIL or more than 60 seconds old.
            // Otherwise the report is built but neither shown nor logged, and control falls
            // through to the NetErr check.
            if (IsNil(gLOC_nLastModal) || (Seconds() - (double)gLOC_nLastModal) > Convert.ToDouble(60))
            {
                // cWarning joins the generic code text and the description. When both are empty,
                // nothing is shown or logged.
                cWarning = AllTrim(XSharp.Core.Functions.ErrString((uint)IVarGet(oError, "GenCode")) + (string)IVarGet(oError, "Description"));
                if (!Empty(cWarning))
                {
                    // Subcode 3704 is only written to the log, and no dialog opens.
                    if (IVarGet(oError, "Subcode") == 3704)
                    {
                        logWrite("Fehler 3704 im Schutzengel abgeblockt.\r\n" + cWarning);
                    }



                    else if (Instr("CONNECTIONWRITE", Upper(cError)) || Instr("CONNECTIONREAD", Upper(cError)))
                    {
                        // A match on CONNECTIONWRITE or CONNECTIONREAD anywhere in the upper-cased
                        // report, description included, replaces the details with a fixed
                        // database-connection message.
                        FehlerBox("Die Verbindung zur Datenbank scheint nicht möglich zu sein. Bitte überprüfen Sie, ob Ihr Datenbankserver noch verfügbar ist.");
                    }
                    else
                    {
                        // A PRIMARY KEY match anywhere in the upper-cased report shows a
                        // duplicate-key explanation, followed by the raw warning text.
                        if (Instr("PRIMARY KEY", Upper(cError)))
                        {
                            FehlerBox("Doppelter Schlüsseleintrag\r\n" + cTail + "Es wurde versucht, einen Schlüsseleintrag in die Datenbank einzufügen, " +
                                          "der bereits existiert. Bitte wählen Sie einen anderen Wert.\r\n" + cTail + "Die Datenbank meldet: " + cTail + cWarning);
                        }
                        else
                        {
                            // For every other error the dialog takes cWarning as its second
                            // constructor argument and the full report through setDetails. The
                            // report is logged before the dialog is shown.
                            dlgSchutzengel ds = new dlgSchutzengel(new __Usual[] { __Usual._NIL, cWarning })
                            {
                                setDetails = cError
                            };

                            logWrite("Schutzengel: " + cError);
                            ds.Show(3);
                        }
                    }
                }

            }


            // This check runs whether or not anything was shown. Setting NetErr(true) lets callers
            // that test NetErr() see the failure, and 0 is returned instead of NIL.
            if (IVarGet(oError, "GenCode") == 40 /* EG_RDDINVALID / EDB_NOI */ && (bool)IVarGet(oError, "CanDefault"))
            {
                XSharp.Core.Functions.NetErr(true);
                return 0;
            }
            return __Usual._NIL;
        }


        /// <summary>
        /// Extracts the line.
        /// </summary>
        /// <param name="sChaine">The s chaine.</param>
        /// <param name="wPos">The w position.</param>
        /// <returns>System.String.</returns>
        public static string extractLine(string sChaine, ushort wPos)
        {
            ushort wKette;
            ushort wStart;
            ushort wEnd;
            string sRet = "";

            // wKette counts lines from 1, and wStart is one past the start of the current line,
            // because SubStr is given wStart - 1. For example, in "ab\ncd\nef" with wPos 2, the
            // "\n" at 3 sets wStart 5 and wKette 2. The next search from offset 4 finds "\n" at 6,
            // so SubStr(s, 4, 2) returns "cd".
            sRet = "";
            wStart = 1;
            wKette = 1;
            do
            {
                wEnd = (ushort)At3("\n", sChaine, (uint)(wStart - 1));
                // The loop stops at the requested line or when no further "\n" exists. wPos 0
                // never matches, because wKette starts at 1.
                if (wEnd == 0 || wKette == wPos)
                {
                    break;
                }

                wStart = (ushort)checked(wEnd + 2U);
                ++wKette;
            }
            while (true);

            // With no "\n" after the current line, the rest of the string is returned, but only if
            // the count reached wPos. A wPos beyond the last line, or an empty string, gives "".
            if (wEnd == 0)
            {
                if (SLen(sChaine) > 0U && wKette == wPos)
                {
                    sRet = (string)SubStr(sChaine, wStart - 1);
                }
            }
            else
            {
                sRet = (string)SubStr(sChaine, wStart - 1, checked((ushort)(wEnd - wStart)) + 1);
            }

            return sRet;
        }


        /// <summary>
        /// Gets the MAB object from the internet.
        /// </summary>
        /// <param name="a">An array of __Usual items.</param>
        [ClipperCallingConvention(new string[] { "cISBN", "oOwner" })]
        public static __Usual getMabObjectFromInternet(params __Usual[] a)
        {
            // Clipper-convention arguments: missing ones become NIL.
            int total = (a != null) ? a.Length : 0;
            __Usual cISBN = (total >= 1) ? a[0] : __Usual._NIL;
            __Usual oOwner = (total >= 2) ? a[1] : __Usual._NIL;
            dlgMedienDownload_vo oMedienDownload;
            Pool oData;
            MabTyp cSurrObj;
            try
            {
                /// aus dem alten CD-Versionsprogramm busitems.prg herauskopiert

                oMedienDownload = new dlgMedienDownload_vo(new __Usual[] { oOwner });
                // The dialog is shown before the query. EndDialog is called before each of the
                // three returns below.
                oMedienDownload.Show(3);

                VOGUIClasses.Functions.GetAppObject().Exec(new __Usual[] { 1 });

                cISBN = AllTrim((string)cISBN);

                // A registry value of 1 selects InternetPool and any other value selects
                // Z3950Pool. Both get the dialog as their second argument, and the dialog also
                // keeps the pool through oPool.
                if (!(psQueryRTRegInt(new __Usual[] { (__Usual)"Z3950_UseZACK", VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE }) == 1))
                {
                    oData = new Z3950Pool(new __Usual[] { __Usual._NIL, oMedienDownload });
                }
                else
                {
                    oData = new InternetPool(new __Usual[] { __Usual._NIL, oMedienDownload });
                }

                oMedienDownload.oPool = oData;

                // A pool that failed during construction reports this through lError and cError,
                // and the method ends with NIL.
                if ((bool)oData.lError)
                {
                    FehlerBox("Fehler: " + (string)oData.cError);
                    oMedienDownload.EndDialog();
                    return __Usual._NIL;
                }
                else
                {
                    // On success the temporary file is closed first, and then MabTyp is built from
                    // cTargetFile.
                    if (oData.getDataByIsbn((string)cISBN))
                    {
                        oData.closeTempFile();
                        cSurrObj = new MabTyp((string)oData.cTargetFile, false, 3, null, null, null);
                        // Import type 3 is loaded and filled as USMARC. Any other type goes
                        // through the ZACK loader and fillMabObject.
                        if (cSurrObj.nImportTyp == 3)
                        {
                            cSurrObj.mabLoad_usmarc();
                            cSurrObj.fillUSMarcObject(cSurrObj.aMabRecord);
                        }
                        else
                        {
                            cSurrObj.mabLoad_zack(true);
                            cSurrObj.fillMabObject((__Array)cSurrObj.aMabRecord);
                        }

                        oMedienDownload.EndDialog();

                        return cSurrObj;
                    }
                    else
                    {
                        // When no record is found, the temporary file is closed and NIL is
                        // returned after the dialog ends.
                        oData.closeTempFile();
                    }
                }

                oMedienDownload.EndDialog();
                return __Usual._NIL;
            }
            finally
            {
                // The trimmed ISBN is written back into the argument array, so a caller that
                // passed it by reference sees the trimmed value.
                if (total >= 1)
                {
                    a[0] = cISBN;
                }
            }
        }


        /// <summary>
        /// waits for process.
        /// </summary>
        /// <param name="cFullExePath">The complete path to the executable.</param>
        /// <param name="cParams">The parameters.</param>
        /// <param name="nSeconds">The seconds.</param>
        /// <returns>uint.</returns>
        public static unsafe uint WaitForProcess(string cFullExePath, string cParams, int nSeconds)
        {
            // pszList gathers the native strings made by String2Psz. The finally block releases
            // them on every exit path.
            var pszList = new List<IntPtr>();
            _WINPROCESS_INFORMATION proc;
            _WINSTARTUPINFO startInfo = default;
            bool bExit;
            int n = 0;
            int nMax;
            string cExePath;
            uint nRet = 0U;


            try
            {
                bExit = false;
                cExePath = "";
                // dwFlags 1 (STARTF_USESHOWWINDOW) with wShowWindow 0 (SW_HIDE) starts the process
                // without a visible window.
                startInfo.wShowWindow = 0;
                startInfo.dwFlags = 1U;

                // This takes the file name after the last backslash; it is used only in the
                // failure message.
                cExePath = (string)SubStr(cFullExePath, (uint)checked(RAt("\\", cFullExePath) + (uint)Convert.ToInt64(1)));
                // The command line is BatchAufruf(cFullExePath), a space and cParams, with no
                // separate application name.
                if (VOWin32APILibrary.Functions.CreateProcess(new __Psz(IntPtr.Zero),
                    new __Psz(XSharp.Internal.CompilerServices.String2Psz(BatchAufruf(cFullExePath) + " " + cParams, pszList)),
                    null, null, false, 0U, null, new __Psz(IntPtr.Zero), &startInfo, &proc))
                {
                    // Polling runs in 500 ms steps with nMax = 2 * nSeconds. For nSeconds 10, nMax
                    // is 20, and the loop ends when the process is signalled or after the 21st
                    // timeout, about 10.5 seconds.
                    nMax = checked(2 * nSeconds);
                    while (!bExit)
                    {
                        uint x = VOWin32APILibrary.Functions.WaitForSingleObject(proc.hProcess, 500U);
                        // Any wait result other than WAIT_TIMEOUT ends the loop.
                        if (x != 258 /*WAIT_TIMEOUT*/)
                        {
                            bExit = true;
                        }
                        else if ((n = checked(n + 1)) > nMax)
                        {
                            bExit = true;
                        }
                    }

                    // The exit code is read even after a timeout, when Windows reports
                    // STILL_ACTIVE. The handles are closed, but the process is not terminated.
                    VOWin32APILibrary.Functions.GetExitCodeProcess(proc.hProcess, &nRet);
                    VOWin32APILibrary.Functions.CloseHandle(proc.hProcess);
                    VOWin32APILibrary.Functions.CloseHandle(proc.hThread);
                }
                else
                {
                    // If CreateProcess fails, a message box is shown and nRet stays 0.
                    FehlerBox(cExePath + " konnte nicht gestartet werden!\r\n" + "Parameter: " + cParams);
                }

                return nRet;
            }
            finally
            {
                XSharp.Internal.CompilerServices.String2PszRelease(pszList);
            }
        }

        /// <summary>
        /// Gets the country code from isbn.
        /// </summary>
        /// <param name="cISBN">The isbn.</param>
        /// <returns>System.String.</returns>
        public static string GetCountryCodeFromIsbn(string cISBN)
        {
            string ret = "";
            __Array aCodes;


            // Hyphens and spaces are removed first, so "978-3-16-148410-0" becomes 13 characters.
            cISBN = cISBN.Replace("-", "").Replace(" ", "");
            if (XSharp.RT.Functions.Len(cISBN) != 13U)
            {
                return "";
            }
            // Only ISBN-13 values with prefix 978 or 979 are searched; anything else returns "".
            if ((string)Left(cISBN, 3U) == "978" || (string)Left(cISBN, 3U) == "979")
            {
                // Entries are tried in list order, and the first one matching the characters from
                // position 4 wins. For example, "9783161484100" gives "3", and "9789510000000"
                // passes the one- and two-digit entries and gives "951".
                aCodes = new __Array(new __Usual[] { "0", "1", "2", "3", "4", "5", "7", "80", "81", "82", "83", "84", "85", "86", "87", "88", "89", "90", "91", "92", "93", "94", "950", "951", "952", "953", "954", "955", "956", "957", "958", "959" });
                for (int i = 1; i <= (long)ALen(aCodes); i = checked(i + 1))
                {
                    ret = (string)aCodes[checked(i - 1)];
                    if ((string)SubStr(cISBN, 4U, XSharp.RT.Functions.Len(ret)) == ret)
                    {
                        return ret;
                    }
                }
            }

            // Reached when no entry matches. The loop variable still holds the last tried entry,
            // but "" is returned.
            return "";
        }




        /// <summary>
        /// Gets the country code from isbn.
        /// </summary>
        /// <param name="cISBN">The isbn.</param>
        /// <returns>System.String.</returns>
        public static string GetCountryCodeFromISBN_ALT(string cISBN)
        {
            string ret = "";


            cISBN = cISBN.Replace("-", "").Replace(" ", "");
            // Ten-character input passes this check but still needs the 978 or 979 prefix below.
            if (XSharp.RT.Functions.Len(cISBN) != 13U && XSharp.RT.Functions.Len(cISBN) != 10U)
            {
                return "";
            }

            if ((string)Left(cISBN, 3U) == "978" || (string)Left(cISBN, 3U) == "979")
            {
                // This takes up to four characters after the prefix. For "9783161484100" they are
                // "3161", which is cut to "316", then "31", then "3"; "3" is valid, so "3" is
                // returned.
                ret = (string)SubStr(cISBN, 4U, 4U);
                // Trimming stops at one character whether or not it is in the list, so a
                // single-character result is not guaranteed valid.
                while (XSharp.RT.Functions.Len(ret) > 1U && !IsValidCountryCode(ret))
                {
                    ret = (string)Left(ret, checked(XSharp.RT.Functions.Len(ret) - 1U));
                }
            }
            else
            {
                return "";
            }

            return ret;
        }

        /// <summary>
        /// Determines whether [is valid country code] [the specified c code].
        /// </summary>
        /// <param name="cCODE">The c code.</param>
        /// <returns><c>true</c> if [is valid country code] [the specified c code]; otherwise, <c>false</c>.</returns>
        public static bool IsValidCountryCode(string cCODE)
        {
            // This uses the same prefix list as GetCountryCodeFromIsbn. AScan returns a 1-based
            // position, so any match gives true.
            return AScan(new __Array(new __Usual[] { "0", "1", "2", "3", "4", "5", "7", "80", "81", "82", "83", "84", "85", "86", "87", "88", "89", "90", "91", "92", "93", "94", "950", "951", "952", "953", "954", "955", "956", "957", "958", "959" }), cCODE) > 0;
        }

        /// <summary>
        /// Checks the code.
        /// </summary>
        /// <param name="a">An array of __Usual items.</param>
        /// <returns><c>true</c> if the unlock code matches, <c>false</c> otherwise.</returns>
        [ClipperCallingConvention(new string[] { "cLizenznehmer", "cFreischaltCode", "cLizenzart" })]
        public static bool checkCode(params __Usual[] a)
        {
            int Arg_COUNT = a != null ? a.Length : 0;
            __Usual cLizenznehmer = Arg_COUNT >= 1 ? a[0] : __Usual._NIL;
            __Usual cFreischaltCode = Arg_COUNT >= 2 ? a[1] : __Usual._NIL;
            __Usual cLizenzart = Arg_COUNT >= 3 ? a[2] : __Usual._NIL;
            // The expected code is recomputed from licensee and licence type and compared with the
            // supplied code; any difference returns false.
            if ((__Usual)erzeugePELRENIX5Key((string)cLizenznehmer, (string)cLizenzart) == cFreischaltCode)
            {
                return true;
            }

            return false;
        }
    }
}

/*
 * Gathers conversion and helper routines for the shared Functions class: Base64 through temporary
 * files, number generation with a weighted modulo-11 check digit, pipe-delimited and type-tagged
 * string/array conversions, day-of-year counting, and thin wrappers over Windows shell, sound,
 * path and colour calls. Many routines read application globals through
 * brirevex.Functions.GetGlobal (directories, number format, check-digit switch, user name and
 * status), so those globals must be set before these routines are called. Clipper-convention
 * methods take their arguments from a params array and treat a missing argument as NIL.
 * GetNewBNUM_TO_DELETE calls bgen to build a number, and ChrStringDec splits its input with
 * TrennString2Array, so it reverses ChrStringEnc.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using VO;

namespace c
{
	///<summary>
	///The C functions class.
	///</summary>
	public static partial class Functions
	{
        /// <summary>
        /// Decodes Base64 text by letting DecodeBase64 write the raw bytes into a temporary file,
        /// then reading them back into a string. Empty input, or a file that cannot be created,
        /// gives "".
        /// </summary>
        public static unsafe string Base64Dec(string cValue = "")
        {
            string cBuff = "";
            string cResult = "";
            // Relative name, so the file lands in the current directory; Base64Enc uses the same
            // name for its output file.
            cBuff = "~Base64O.TMP";
            if (XSharp.Core.Functions.SLen(cValue) > 0)
            {
                IntPtr nHandle;
                nHandle = XSharp.Core.Functions.FCreate(cBuff, 256u);
                if (nHandle != XSharp.Core.Functions.F_ERROR)
                {
                    uint nLen;
                    // DecodeBase64 returns the number of bytes it wrote, and the result buffer is
                    // sized to exactly that count.
                    nLen = (uint)XSharp.Core.Functions.DecodeBase64(cValue, nHandle);
                    cResult = XSharp.Core.Functions.Buffer(nLen);
                    // Writing leaves the file pointer at the end, so without this rewind FRead
                    // would read nothing.
                    XSharp.RT.Functions.FSeek(nHandle, 0);
                    XSharp.Core.Functions.FRead(nHandle, ref cResult, nLen);
                    XSharp.Core.Functions.FClose(nHandle);
                    XSharp.Core.Functions.FErase(cBuff);
                }
            }
            return cResult;
        }

        /// <summary>
        /// Encodes text by writing it to one temporary file, letting EncodeBase64 copy it as Base64
        /// into a second file, and reading that file back. Empty input, a short write or a file
        /// that cannot be created gives "".
        /// </summary>
        public static unsafe string Base64Enc(string cValue = "")
        {
            string cBuff = "";
            string cBuff1 = "";
            uint nLen;
            string cResult = "";
            IntPtr nHandle;
            IntPtr nHandle1;
            cBuff = "~Base64I.TMP";
            cBuff1 = "~Base64O.TMP";
            nHandle = XSharp.Core.Functions.FCreate(cBuff, 256u);
            if (nHandle != XSharp.Core.Functions.F_ERROR)
            {
                nLen = XSharp.Core.Functions.SLen(cValue);
                // A write that stores fewer bytes than the text length skips encoding, and the
                // result stays "".
                if (nLen > 0 && XSharp.Core.Functions.FWrite(nHandle, cValue, nLen) == nLen)
                {
                    // Rewinds the input file so EncodeBase64 reads it from the first byte.
                    XSharp.RT.Functions.FSeek(nHandle, 0);
                    nHandle1 = XSharp.Core.Functions.FCreate(cBuff1, 256u);
                    if (nHandle1 != XSharp.Core.Functions.F_ERROR)
                    {
                        // The returned count sizes the read-back buffer, the same way as in
                        // Base64Dec.
                        nLen = (uint)XSharp.Core.Functions.EncodeBase64(nHandle, nHandle1);
                        cResult = XSharp.Core.Functions.Buffer(nLen);
                        XSharp.RT.Functions.FSeek(nHandle1, 0);
                        XSharp.Core.Functions.FRead(nHandle1, ref cResult, nLen);
                        XSharp.Core.Functions.FClose(nHandle1);
                        XSharp.Core.Functions.FErase(cBuff1);
                    }
                }
                // The input file is closed and erased whenever it was created, even when encoding
                // was skipped.
                XSharp.Core.Functions.FClose(nHandle);
                XSharp.Core.Functions.FErase(cBuff);
            }

            return cResult;

        }

        /// <summary>
        /// Walks every record of dbAusleih from the top and, in each one, uses FIELDPUT to copy the
        /// Mahndat1, Mahndat2 and Mahndat3 values into the fields named by the three matching
        /// symbols. Returns NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static XSharp.__Usual berechneMahndaten(params XSharp.__Usual[] a)
        {
            dbAusleih dba = new dbAusleih();
            dba.GoTop();
            while (!(bool)dba.EoF)
            {
                dba.FIELDPUT(m._gepl_md1, dba.Mahndat1);
                dba.FIELDPUT(m._gepl_md2, dba.Mahndat2);
                dba.FIELDPUT(m._gepl_md3, dba.Mahndat3);
                dba.Skip();
            }
            
            return XSharp.__Usual._NIL;
        }

        /// <summary>
        /// Builds a number of nlang digits plus a check digit, where nlang is the length of the
        /// global number format minus one. With check digits on, digit n is weighted nlang+1-n, and
        /// the check digit is 0 when the sum divides by 11, otherwise 11 minus the remainder.
        /// Example with nlang 5: "12345" gives 5+8+9+8+5 = 35, remainder 2, check 9, so the result
        /// is "123459". With check digits off, the number is only zero-padded to nlang+1 digits.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "czahl" })]
        public static XSharp.__Usual bgen(params XSharp.__Usual[] a)
        {
            int nArgs = (a != null ? a.Length : 0);
            XSharp.__Usual czahl = (nArgs >= 1 ? a[0] : XSharp.__Usual._NIL);
            try
            {
                XSharp.__Usual pz = 0;
                XSharp.__Usual cResult = "";
                int nlang = (int)(XSharp.RT.Functions.Len(brirevex.Functions.GetGlobal(m._bnummerformat)) - 1);

                // Val followed by StrZero normalizes the input to exactly nlang digits, so
                // non-numeric text becomes all zeros.
                czahl = XSharp.RT.Functions.StrZero(XSharp.RT.Functions.Val((string)czahl), nlang);

                if ((bool)brirevex.Functions.GetGlobal(m._pruefziffer))
                {
                    int n;
                    XSharp.__Usual j;

                    j = 10;

                    // The loop runs again only when the check digit comes out as 10. A check digit
                    // cannot be a single character then, so the next number is tried instead.
                    while (j == 10)
                    {
                        pz = 0;
                        for (n = 1; n <= nlang; n += 1)
                        {
                            // Weights run from nlang down to 1, so the rightmost digit counts
                            // once.
                            pz = pz + XSharp.RT.Functions.Val(XSharp.RT.Functions.SubStr(czahl, n, 1)) * (nlang + 1 - n);

                        }
                        j = pz % 11 == 0 ? (XSharp.__Usual)0 : 11 - pz % 11;


                        if (j == 10)
                        {
                            // Example: "00001" sums to 1, which gives 11-1 = 10; it becomes
                            // "00002", which sums to 2, gives check 9, and yields "000029".
                            czahl = XSharp.RT.Functions.StrZero(XSharp.RT.Functions.Val((string)czahl) + 1, nlang);
                        }
                        else
                        {
                            cResult = j == 10 ? "X" : XSharp.RT.Functions.StrZero(XSharp.RT.Functions.Val((string)czahl), nlang) + XSharp.RT.Functions.Str(j, 1);
                        }

                    }

                }
                else
                {
                    cResult = XSharp.RT.Functions.StrZero(XSharp.RT.Functions.Val((string)czahl), nlang + 1);
                }
                return cResult;
            }
            finally
            {
                // Writes the normalized, possibly incremented number without its check digit back
                // into the argument slot, so a caller that passes czahl by reference sees that
                // value.
                if (nArgs >= 1)
                {
                    a[0] = czahl;
                }
            }

        }

        /// <summary>
        /// Stores the message as a global, then appends it as a timestamped line to a monthly text
        /// file under the Berichte folder of the global directory. The file is created first when
        /// it does not exist yet. Returns NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "cString" })]
        public static unsafe XSharp.__Usual biblinoReportWrite(params XSharp.__Usual[] a)
        {
            XSharp.__Usual cString = (a != null && a.Length >= 1 ? a[0] : XSharp.__Usual._NIL);

            brirevex.Functions.AddGlobal(m._lastbiblinosyncerror, cString);

            string reportfile = "";
            reportfile = PathCorrect(brirevex.Functions.GetGlobal(m._dir_global)) + "\\Berichte\\biblino\\";
            // Year and month are not zero-padded, so the third month gives "_3_" in the file name,
            // not "_03_".
            reportfile += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Year(XSharp.RT.Functions.Today())));
            reportfile += "_";
            reportfile += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.RT.Functions.Month(XSharp.RT.Functions.Today())));
            reportfile += "_biblino_Synchronisation.txt";
            IntPtr nHandle;
            if (!XSharp.Core.Functions.File(reportfile))
            {
                nHandle = XSharp.Core.Functions.FCreate(reportfile);
                XSharp.Core.Functions.FClose(nHandle);
            }

            // The file is opened in deny-none read/write mode, which lets other processes keep it
            // open at the same time.
            nHandle = XSharp.Core.Functions.FOpen2(reportfile, (uint)(XSharp.Core.Functions.FO_DENYNONE | XSharp.Core.Functions.FO_READWRITE));
            // Origin 2 positions the pointer at the end of the file, so the new entry is appended
            // and older entries stay intact.
            XSharp.RT.Functions.FSeek(nHandle, 0, 2);

            string cBuff = "";
            // Each entry starts with a line break instead of ending with one, so the file begins
            // with an empty line and the last entry has no trailing break.
            cBuff += "\r\n";
            cBuff += XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today()) + " - " + XSharp.Core.Functions.Time() + ": ";
            cBuff = (string)((XSharp.__Usual)cBuff + cString);
            XSharp.Core.Functions.FWrite(nHandle, cBuff);
            XSharp.Core.Functions.FClose(nHandle);

            return XSharp.__Usual._NIL;
        }


        /// <summary>
        /// Reverses ChrStringEnc: TrennString2Array splits the pipe-separated codes, Val turns each
        /// part into a number, and Chr turns it into a character. Example: "|72|105|" gives "Hi".
        /// </summary>
        public static XSharp.__Usual ChrStringDec(string cString = "")
        {
            int nCount;
            string cReturn = "";

            XSharp.__Array aArray = (XSharp.__Array)TrennString2Array(cString);
            

            for (nCount = 1; nCount <= XSharp.RT.Functions.ALen(aArray); nCount += 1)
            {
                int nChr;
                nChr = (int)XSharp.RT.Functions.Val((string)aArray[nCount - 1]);

                // Codes outside 0 to 255 are dropped without an error. Non-numeric parts read as
                // 0, so each one becomes a zero character.
                if (nChr <= 255 && nChr >= 0)
                {
                    cReturn += XSharp.Core.Functions.Chr((uint)nChr);
                }
            }

            return cReturn;
        }

        /// <summary>
        /// Writes each character as its decimal Asc code, with "|" before the first code and after
        /// every code. Example: "Hi" gives "|72|105|", and "" gives "|".
        /// </summary>
        public static XSharp.__Usual ChrStringEnc(string cString = "")
        {
            int nCount;
            string cReturn = "|";

            for (nCount = 1; nCount <= XSharp.RT.Functions.Len((XSharp.__Usual)cString); nCount += 1)
            {
                cReturn += XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(XSharp.Core.Functions.Asc(XSharp.RT.Functions.SubStr(cString, nCount, 1))));
                cReturn += "|";

            }
            return cReturn;
        }

        /// <summary>
        /// Copies cSrc to cDest with the shell file operation, using oWindow's handle as owner of
        /// the progress dialog. Returns false when SHFileOperation reports a nonzero result.
        /// </summary>
        public static unsafe bool CopyDir(string cSrc, string cDest, VO.Window oWindow)
        {
            VO._winSHFILEOPSTRUCT shB;
            string cBuff = "";

            bool isOK = true;
            shB.hWnd = oWindow.Handle();
            shB.wFunc = VOWin32APILibrary.Functions.FO_COPY;
            // The appended "\0", together with the terminator of the allocated string, ends the
            // path with the double null that the shell's path lists require.
            cBuff = cSrc + "\0";
            shB.pFrom = new XSharp.__Psz(XSharp.RT.Functions.StringAlloc(cBuff));
            cBuff = cDest + "\0";
            shB.pTo = new XSharp.__Psz(XSharp.RT.Functions.StringAlloc(cBuff));
            shB.lpszProgressTitle = new XSharp.__Psz(XSharp.RT.Functions.StringAlloc("Kopiere..."));
            if (VOWin32APILibrary.Functions.SHFileOperation(&shB) != 0)
            {
                isOK = false;
            }
            // The three strings allocated for the call are freed after it, whether or not it
            // succeeded.
            XSharp.RT.Functions.MemFree((IntPtr)shB.pFrom);
            XSharp.RT.Functions.MemFree((IntPtr)shB.pTo);
            XSharp.RT.Functions.MemFree((IntPtr)shB.lpszProgressTitle);
            return isOK;

        }

        /// <summary>
        /// Copies every value of one registry section into psbiblio_lokal.ini in the work
        /// directory, under the section LOCAL_MACHINE. Each entry holds its name at index 0, its
        /// value at index 1 and its type at index 2.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static XSharp.__Usual CopyRegistryToLocal(params XSharp.__Usual[] a)
        {
            FabRegistry foBfm = new FabRegistry("SOFTWARE\\PS-BIBLIO 4.0");
            XSharp.__Array aTmp = (XSharp.__Array)foBfm.GetSection("");
            int nCount;
            IniFile oINI = new IniFile(XSharp.Core.Functions.WorkDir() + "psbiblio_lokal.ini");
            for (nCount = 1; nCount <= XSharp.RT.Functions.ALen(aTmp); nCount += 1)
            {
                int nType;
                nType = (int)((XSharp.IIndexer)aTmp[nCount - 1])[2];
                // Type 1 (REG_SZ) is written as a string and type 4 (REG_DWORD) as an integer.
                // Entries of any other type are skipped.
                switch (nType)
                {
                    case 1:

                        oINI.WriteString("LOCAL_MACHINE", XSharp.Core.Functions.AllTrim((string)((XSharp.IIndexer)aTmp[nCount - 1])[0]), XSharp.Core.Functions.AllTrim((string)((XSharp.IIndexer)aTmp[nCount - 1])[1]));

                        break;
                    case 4:
                        oINI.WriteInt("LOCAL_MACHINE", XSharp.Core.Functions.AllTrim((string)((XSharp.IIndexer)aTmp[nCount - 1])[0]), ((XSharp.IIndexer)aTmp[nCount - 1])[1]);
                        break;
                }
            }
            return XSharp.__Usual._NIL;
        }

        /// <summary>
        /// Returns the day of the year for dDate: it adds up the lengths of all months before the
        /// date's month, then adds the day of the month. Example: the 10th day of the third month
        /// in a leap year gives 31 + 29 + 10 = 70. A date in the first month returns its day
        /// unchanged.
        /// </summary>
        public static XSharp.__Usual daynum(XSharp.__Date dDate)
        {
            int nTage, iMonth;
            int nDays = 0;
            int iDay = (int)XSharp.RT.Functions.Day(dDate);

            for (nTage = 1, iMonth = (int)XSharp.RT.Functions.Month(dDate); nTage <= iMonth - 1; nTage += 1)
            {
                switch (nTage)
                {
                    case 1:
                    case 3:
                    case 5:
                    case 7:
                    case 8:
                    case 10:
                    case 12:
                        nDays = nDays + 31;
                        break;
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        nDays = nDays + 30;
                        break;
                    case 2:
                        // Gregorian leap rule: a year divisible by 4 is a leap year, unless it is
                        // divisible by 100 and not by 400.
                        if (XSharp.RT.Functions.Year(dDate) % 4 == 0 && (XSharp.RT.Functions.Year(dDate) % 100 != 0 || XSharp.RT.Functions.Year(dDate) % 400 == 0))
                        {
                            nDays = nDays + 29;
                        }
                        else
                        {
                            nDays = nDays + 28;
                        }
                        break;
                }
            }
            nDays = nDays + iDay;
            return nDays;


        }


        /// <summary>
        /// Plays gebucht.wav from the program directory asynchronously, so the caller does not wait
        /// for the sound. Without that file, nothing is played.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static unsafe XSharp.__Usual DoneBeep(params XSharp.__Usual[] a)
        {
            string cSound="";
            cSound = (string)(brirevex.Functions.GetGlobal(m._prgdir) + "gebucht.wav");
            if (XSharp.Core.Functions.File(cSound))
            {
                VOWin32APILibrary.Functions.PlaySound(new XSharp.__Psz(cSound), 0, VOWin32APILibrary.Functions.SND_ASYNC);
            }

            return XSharp.__Usual._NIL;
			
        }

        /// <summary>
        /// Plays warnung.wav from the program directory asynchronously when the file exists.
        /// Returns NIL.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "howmany" })]
        public static unsafe XSharp.__Usual ERRORBEEP(params XSharp.__Usual[] a)
        {
            XSharp.__Usual howmany = (a != null && a.Length >= 1 ? a[0] : XSharp.__Usual._NIL);
            string cSound = "";
            cSound = (string)(brirevex.Functions.GetGlobal(m._prgdir) + "warnung.wav");
            if (XSharp.Core.Functions.File(cSound))
            {
                VOWin32APILibrary.Functions.PlaySound(new XSharp.__Psz(cSound), 0, VOWin32APILibrary.Functions.SND_ASYNC);
            }

            return XSharp.__Usual._NIL;

        }

        /// <summary>
        /// Writes one debug-output line and returns false.
        /// </summary>
        public static bool ExitCAPaint()
        {
            XSharp.Core.Functions._DebOut32("Freeing up CAPAINT.DLL");
            return false;
        }

        /// <summary>
        /// Returns the file-name part after the last backslash, trimmed. Example: "dir\\sub\\a.txt"
        /// gives "a.txt". NIL gives "", and a string without a backslash is returned unchanged,
        /// untrimmed.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "cPathStr" })]
        public static XSharp.__Usual FileExtract(params XSharp.__Usual[] a)
        {
            XSharp.__Usual cPathStr = (a != null && a.Length >= 1 ? a[0] : XSharp.__Usual._NIL);


            int nPos;

            if (XSharp.RT.Functions.IsNil(cPathStr))
            {
                return  "";
            }

            nPos = (int)XSharp.Core.Functions.RAt("\\", (string)cPathStr);

            if (nPos == 0)
            {
                return cPathStr;
            }
            else
            {
                return XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.SubStr(cPathStr, nPos + 1, XSharp.RT.Functions.Len(cPathStr)));
            }
        }

        /// <summary>
        /// Serializes an array as type-tagged items joined by cSeparator: N plus the trimmed
        /// number, D plus the DToS date, C plus the text, LT or LF for logic values, and "0" for
        /// any other type. Example: {5, "ab", .T.} gives "N5,Cab,LT". An empty array gives "".
        /// </summary>
        public static string GenericArray2String(XSharp.__Array aArray, string cSeparator = ",")
        {
            uint i;
            string cResult="";
            uint nNumElements;
            XSharp.__Usual sWert;
            string cTyp = "";


            if ((nNumElements = XSharp.RT.Functions.ALen(aArray)) > 0)
            {
                for (i = 1; i <= nNumElements; i += 1)
                {
                    sWert = aArray[(int)i - 1];
                    if (XSharp.RT.Functions.IsNumeric(sWert))
                    {
                        cTyp = "N" + XSharp.RT.Functions.NTrim(sWert);
                    }
                    else if (XSharp.RT.Functions.IsDate(sWert))
                    {
                        cTyp = "D" + XSharp.RT.Functions.DToS((XSharp.__Date)sWert);
                    }
                    else if (XSharp.RT.Functions.IsString(sWert))
                    {
                        cTyp = "C" + (string)sWert;
                    }
                    else if (XSharp.RT.Functions.IsLogic(sWert))
                    {
                        if ((bool)sWert)
                        {
                            cTyp = "LT";
                        }
                        else
                        {
                            cTyp = "LF";
                        }
                    }
                    else
                    {
                        cTyp = "0";
                    }

                    // The separator follows every item except the last, so nothing trails the
                    // string.
                    if (i < nNumElements)
                    {
                        cResult += cTyp + cSeparator;
                    }
                    else
                    {
                        cResult += cTyp ;
                    }

                }

            }

            return cResult;
        }

        /// <summary>
        /// Parses the output of GenericArray2String. The array size is the separator count plus
        /// one, the first character of each piece selects the type, and the rest is the value. A
        /// "0" item or an unknown tag gives NIL, and "" gives an empty array.
        /// </summary>
        public static XSharp.__Array GenericString2Array(string cItem, string cSeparator = ",")
        {
            string cTyp = "";
            XSharp.__Array aRetval;
            uint nCurPos;
            string cTmp = "";
            uint nCount, nNumElements;
            XSharp.__Usual cVal;

            if (XSharp.Core.Functions.SLen(cItem) == 0)
            {
                return new XSharp.__Array(new XSharp.__Usual[0]);
            }

            nCurPos = 1;
            nNumElements = XSharp.Core.Functions.Occurs2(cSeparator, cItem) + 1;
            aRetval = XSharp.RT.Functions.ArrayNew(nNumElements);

            for (nCount = 1; nCount <= nNumElements; nCount += 1)
            {
                uint nNextPos;
                
                // Searches for the next separator from the start of the current piece. When none
                // is left, the result is 0 and the rest of the string is taken.
                nNextPos = XSharp.Core.Functions.At3(cSeparator, cItem, nCurPos - 1);


                if (nNextPos > 0)
                {
                    cTmp = XSharp.Core.Functions.SubStr3(cItem, nCurPos, nNextPos - nCurPos);
                }
                else
                {
                    cTmp = XSharp.Core.Functions.SubStr2(cItem, nCurPos);
                }

                cTyp = XSharp.Core.Functions.Left(cTmp, 1);
                cTmp = XSharp.Core.Functions.SubStr2(cTmp, 2);

                if (cTyp == "N")
                {
                    cVal = XSharp.RT.Functions.Val(cTmp);
                }
                else if (cTyp == "C")
                {
                    cVal = cTmp;
                }
                else if (cTyp == "D")
                {
                    cVal = XSharp.RT.Functions.SToD(cTmp);
                }
                else if (cTyp == "L")
                {
                    // Only "LT" becomes true; any other text after L becomes false.
                    cVal = cTmp == "T";
                }
                else
                {
                    cVal = XSharp.__Usual._NIL;
                }
                aRetval[(int)nCount - 1] = cVal;
                // The next piece begins one character past the separator just found.
                nCurPos = nNextPos + 1;
            }

            return aRetval;
        }

        /// <summary>
        /// Gets the shell icon for cFile, large or small. With SHGFI_USEFILEATTRIBUTES the shell
        /// chooses the icon from the name and extension, so the file does not have to exist.
        /// Returns null when SHGetFileInfo fails.
        /// </summary>
        public static unsafe VO.Icon GetAssociatedIcon(string  cFile , bool lLarge=true)
        {
            uint uFlags;
            VO._winSHFILEINFO shInfo;
            VO.Icon uReturn = null;

            uFlags = VOWin32APILibrary.Functions.SHGFI_ICON | VOWin32APILibrary.Functions.SHGFI_USEFILEATTRIBUTES;

            if (lLarge)
            {
                uFlags |= VOWin32APILibrary.Functions.SHGFI_LARGEICON;
            }
            else
            {
                uFlags |= VOWin32APILibrary.Functions.SHGFI_SMALLICON;
            }

            IntPtr pszFile = (IntPtr)XSharp.RT.Functions.StringAlloc(cFile);
            try
            {
                if (VOWin32APILibrary.Functions.SHGetFileInfo(new XSharp.__Psz(pszFile), 0, &shInfo, (uint)sizeof(VO._winSHFILEINFO), uFlags) != 0u)
                {
                    uReturn = new VO.Icon(new XSharp.__Usual[] { (IntPtr)shInfo.hIcon });
                }
            }
            finally
            {
                // The allocated path string is freed in finally, so it is released even if the
                // icon construction throws.
                XSharp.RT.Functions.MemFree(pszFile);
            }
            

            return uReturn;
        }

        /// <summary>
        /// Seeks oWert on oServer and collects {oField1 value, oField2 value, RecNo} for each
        /// record the loop visits. The loop ends at EOF or as soon as Found is false, so a failed
        /// seek returns an empty array.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "oServer", "oField1", "oField2", "oWert" })]
        public static XSharp.__Usual GetMatchingTable(params XSharp.__Usual[] a)
        {
            XSharp.__Usual oServer = (a != null && a.Length >= 1 ? a[0] : XSharp.__Usual._NIL);
            XSharp.__Usual oField1 = (a != null && a.Length >= 2 ? a[1] : XSharp.__Usual._NIL);
            XSharp.__Usual oField2 = (a != null && a.Length >= 3 ? a[2] : XSharp.__Usual._NIL);
            XSharp.__Usual oWert = (a != null && a.Length >= 4 ? a[3] : XSharp.__Usual._NIL);
            XSharp.__Array aTemp = new XSharp.__Array(new XSharp.__Usual[0]);

            XSharp.RT.Functions.Send(oServer, "GoTop");
            XSharp.RT.Functions.Send(oServer, "Seek", oWert);

            while (!(bool)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "EOF"))
            {
                if ((bool)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "Found"))
                {
                    XSharp.RT.Functions.AAdd(aTemp, new XSharp.__Array(new XSharp.__Usual[] { XSharp.RT.Functions.Send(oServer, "FIELDGET", oField1), XSharp.RT.Functions.Send(oServer, "FIELDGET", oField2), XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(oServer), "RecNo") }));
                    XSharp.RT.Functions.Send(oServer, "Skip");
                }
                else
                {
                    break;
                }
            }
            return aTemp;

        }

        /// <summary>
        /// Reads LastBNUM from the global INI under the database directory and returns the next
        /// number, or "" when no last number is stored. With check digits, the first 5 characters
        /// are increased by one and passed to bgen; with a 6-character format, "123459" becomes
        /// "12346", which sums to 36, gives check 8 and yields "123468". Without check digits, the
        /// whole value is increased by one and padded to 6 digits.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static string GetNewBNUM_TO_DELETE(params XSharp.__Usual[] a)
        {
            string cBNUM = "";
            string cLastBNUM = "";
            cLastBNUM = (string)new IniFile(brirevex.Functions.GetGlobal(m._dbdir) + "Einstellungen\\psbiblio_global.ini").GetString("Schalter", "LastBNUM");
            if (XSharp.RT.Functions.Empty(cLastBNUM) == false)
            {
                if ((bool)brirevex.Functions.GetGlobal(m._pruefziffer))
                {
                    cLastBNUM = XSharp.RT.Functions.StrZero((uint)XSharp.RT.Functions.Val(XSharp.Core.Functions.Left(cLastBNUM, 5)) + 1, 5);
                    cBNUM = (string)bgen(cLastBNUM);
                }
                else
                {
                    cLastBNUM = XSharp.RT.Functions.StrZero((uint)XSharp.RT.Functions.Val(cLastBNUM) + 1, 6);
                    cBNUM = cLastBNUM;
                }
            }
            
            return cBNUM;

        }

        /// <summary>
        /// Returns the folder of the assembly that contains this code, which is not necessarily the
        /// folder of the running executable.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static string GetProgramPath(params XSharp.__Usual[] a)
        {
            string cPath = "";

            cPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

            return cPath ;
        }

        /// <summary>
        /// Asks Windows for the file name of the module that holds this class, using a
        /// 128-character buffer, and cuts the buffer to the returned length. A zero result gives
        /// "".
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static unsafe  string GetProgramName_non_functional_in_XSHARP(params XSharp.__Usual[] a)
        {
            string cPath="";

            cPath = XSharp.Core.Functions.Space(128);
            void* module1 = (void*)Marshal.GetHINSTANCE(typeof(c.Functions).Module);
            ushort uResult = (ushort)VOWin32APILibrary.Functions.GetModuleFileName(module1, new XSharp.__Psz(cPath), 128);


            if (uResult > 0)
            {
                cPath = XSharp.Core.Functions.Left(cPath, uResult);
            }
            else
            {
                cPath = "";
            }
            return cPath ;
        }

        /// <summary>
        /// Builds nLen characters from a cryptographic random generator, one byte at a time. Bytes
        /// of 32 or less (control characters and space) are discarded and drawn again. Afterwards '
        /// becomes $ and " becomes ?, one-for-one, so the length stays nLen.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { "nLen" })]
        public static XSharp.__Usual getRandomString(params XSharp.__Usual[] a)
        {
            XSharp.__Usual nLen = (a != null && a.Length >= 1 ? a[0] : XSharp.__Usual._NIL);
            string cStr = "";
            int rnd;
            byte[] aRandom = new byte[1];
            using (System.Security.Cryptography.RandomNumberGenerator oRng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                while ((XSharp.__Usual)XSharp.RT.Functions.Len((XSharp.__Usual)cStr) < nLen)
                {
                    oRng.GetBytes(aRandom);
                    rnd = aRandom[0];
                    if (rnd > 32 && rnd < 256)
                    {
                        cStr += XSharp.Core.Functions.Chr((uint)rnd);
                    }

                }
            }
            cStr = StrReplace(cStr, "'", "$");
            cStr = StrReplace(cStr, "\"", "?");

            return cStr;

        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static XSharp.__Usual getRTFSignature(params XSharp.__Usual[] a)
        {
            // Date, " - ", the global user name, a line break, a line of dashes and another line
            // break.
            return (XSharp.__Usual)(XSharp.RT.Functions.DToC(XSharp.RT.Functions.Today()) + " - ") + brirevex.Functions.GetGlobal(m._username) + "\r\n" + "---------------------------------------------------" + "\r\n";
        }

        /// <summary>
        /// Returns the short (8.3) form of cLongPath, read from a 1024-byte buffer and trimmed.
        /// Both unmanaged buffers are freed before the method returns.
        /// </summary>
        public static unsafe XSharp.__Usual GetShortPathNameVO(string cLongPath)
        {
            IntPtr pszLongPath = (IntPtr)XSharp.RT.Functions.StringAlloc(cLongPath);
            try
            {
                IntPtr lpszPath;
                uint uLength = 1024;
                lpszPath = XSharp.RT.Functions.MemAlloc(uLength);
                VOWin32APILibrary.Functions.GetShortPathName((void*)pszLongPath, new XSharp.__Psz(lpszPath), uLength);
                string cResult;
                cResult = XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Psz2String(new XSharp.__Psz(XSharp.RT.Functions.Mem2String(lpszPath, uLength))));
                XSharp.RT.Functions.MemFree(lpszPath);
                return cResult;
            }
            finally
            {
                XSharp.RT.Functions.MemFree(pszLongPath);
            }
        }

        /// <summary>
        /// Reads the system colour for nColorIndex, splits it into red, green and blue, and returns
        /// a VO brush of that colour wrapped in a usual.
        /// </summary>
        public static XSharp.__Usual GetSystemBrush(int nColorIndex)
        {
            uint nColor;
            nColor = VOWin32APILibrary.Functions.GetSysColor(nColorIndex);
            byte nR = VOWin32APILibrary.Functions.GetRValue(nColor);
            byte nG = VOWin32APILibrary.Functions.GetGValue(nColor);
            byte nB = VOWin32APILibrary.Functions.GetBValue(nColor);
            VO.Color obColor = new VO.Color(nR, nG, nB);
            VO.Brush foSysBrush = new VO.Brush(new XSharp.__Usual((object)obColor), 0);
            return new XSharp.__Usual((object)foSysBrush);
        }

        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static unsafe XSharp.__Usual GetTempDirectory(params XSharp.__Usual[] a)
        {
            // The error box appears on every call, before the temp folder is returned.
            FehlerBox("DEPRECATED! Verwende DIR_TEMP stattdessen");
            IntPtr cAllocTemp;
            cAllocTemp = XSharp.RT.Functions.MemAlloc(500);
            VOWin32APILibrary.Functions.GetTempPath(500, new XSharp.__Psz(cAllocTemp));
            string  cTemp = XSharp.RT.Functions.Psz2String(new XSharp.__Psz(cAllocTemp));
            XSharp.RT.Functions.MemFree(cAllocTemp);
            // Appends a fixed subfolder to the Windows temp path and creates it with DirMake
            // before returning it.
            string cReturn = cTemp + "ps-biblio\\";
            XSharp.Core.Functions.DirMake(cReturn);
            return cReturn;
        }

        /// <summary>
        /// Asks the database server for its product version and converts the text before the first
        /// dot to an integer. Any exception, such as a missing connection, is swallowed and gives
        /// 0.
        /// </summary>
        [XSharp.Internal.ClipperCallingConvention(new string[] { })]
        public static XSharp.__Usual getSQLMajorVersion(params XSharp.__Usual[] a)
        {
            int nMajorVersion=0;
            try
            {
                nMajorVersion = (int)((psAdoRecordSet)XSharp.__Usual.ToObject(getRecordset("SELECT CAST(Left(CONVERT(VARCHAR(50), SERVERPROPERTY('ProductVersion')), CHARINDEX('.', CONVERT(VARCHAR(50), SERVERPROPERTY('ProductVersion'))) - 1) AS INT) AS MajorVersion"))).FieldGet(m._majorversion);
            }
            catch { }
            return nMajorVersion;
        }

		/// <summary>
		/// Opens an ImageMsg dialog owned by handle, showing fixtext, title and the named bitmap.
		/// Returns NIL.
		/// </summary>
		public static XSharp.__Usual ImageMessage(string fixtext, string title, string bmp, XSharp.__Usual handle) {
			((VO.Window)new ImageMsg(handle, XSharp.__Usual._NIL, fixtext, title, bmp)).Show(3);
			return XSharp.__Usual._NIL;
		}

		/// <summary>
		/// Returns true when the global user status is at least nStufe. Otherwise it shows an error
		/// box with the current status and returns false; for example, status 2 against level 3
		/// gives the box and false.
		/// </summary>
		public static XSharp.__Usual istAnwenderAuthorisiert(int nStufe) {
			// Überprüft Anwenderstatus gegen Vorgabe
			int nAnwStat = (int)brirevex.Functions.GetGlobal(m._anwstatus);
			if(nAnwStat >= nStufe){
				return true;
			}
			FehlerBox("Sie haben den Anwenderstatus "+XSharp.RT.Functions.Str(nAnwStat,1,0)+".\r\nDamit besitzen Sie nicht die Rechte für diese Operation.");
			return false;
		}
	}
}

using System;
using System.Collections.Generic;
using XSharp;
using static XSharp.Core.Functions;

namespace XMLParser2
{
    /// <summary>
    /// The IVFile class.
    /// </summary>
    public unsafe class IVFile
    {
        private const uint FS_SET = 0;
        private const uint FS_RELATIVE = 1;
        private const uint FS_END = 2;
        private const ushort FO_READWRITE = 2;

        /// <summary>
        /// The ptr handle.
        /// </summary>
        protected void* ptrHandle;

        /// <summary>
        /// The l file open.
        /// </summary>
        protected bool lFileOpen;

        /// <summary>
        /// The dw max bytes.
        /// </summary>
        protected uint dwMaxBytes;

        /// <summary>
        /// The str file name.
        /// </summary>
        protected string strFileName = "";

        /// <summary>
        /// The dw error code.
        /// </summary>
        protected uint dwErrorCode;

        /// <summary>
        /// The str full name.
        /// </summary>
        protected string strFullName = "";

        /// <summary>
        /// The str path.
        /// </summary>
        protected string strPath = "";

        /// <summary>
        /// Gets the attributes.
        /// </summary>
        public virtual string Attributes
        {
            get { return (string)XSharp.RT.Functions.Directory(strFullName, __Usual._NIL)[0, 4]; }
        }

        /// <summary>
        /// Gets the current pos.
        /// </summary>
        public virtual int CurrentPos
        {
            get { return checked((int)FTell((IntPtr)ptrHandle)); }
        }

        /// <summary>
        /// Gets the eof.
        /// </summary>
        public virtual bool EOF
        {
            get { return FEof((IntPtr)ptrHandle); }
        }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        public virtual uint ErrorCode
        {
            get { return dwErrorCode; }
        }

        /// <summary>
        /// Gets the file handle.
        /// </summary>
        public virtual void* FileHandle
        {
            get { return ptrHandle; }
        }

        /// <summary>
        /// Gets the file name.
        /// </summary>
        public virtual string FileName
        {
            get { return strFileName; }
        }

        /// <summary>
        /// Gets the file open.
        /// </summary>
        public virtual bool FileOpen
        {
            get { return lFileOpen; }
        }

        /// <summary>
        /// Gets the file path.
        /// </summary>
        public virtual string FilePath
        {
            get { return strPath; }
        }

        /// <summary>
        /// Gets the file size.
        /// </summary>
        public virtual uint FileSize
        {
            get
            {
                uint dwOffSet, dwSize;

                dwOffSet = checked((uint)XSharp.RT.Functions.FSeek((IntPtr)ptrHandle, 0, FS_RELATIVE));
                dwSize = checked((uint)XSharp.RT.Functions.FSeek((IntPtr)ptrHandle, 0, FS_END));
                XSharp.RT.Functions.FSeek((IntPtr)ptrHandle, dwOffSet, FS_SET);
                return dwSize;
            }
        }

        /// <summary>
        /// Gets the full file name.
        /// </summary>
        public virtual string FullFileName
        {
            get { return strFullName; }
        }

        /// <summary>
        /// Gets or sets the line size.
        /// </summary>
        /// <value>The line size.</value>
        public virtual uint LineSize
        {
            get { return dwMaxBytes; }
            set { dwMaxBytes = value; }
        }

        /// <summary>
        /// Gets the size.
        /// </summary>
        public virtual int Size
        {
            get
            {
                int iPos;
                int iRet;

                iPos = FSeek3((IntPtr)ptrHandle, 0, FS_RELATIVE);
                iRet = FSeek3((IntPtr)ptrHandle, 0, FS_END);
                FSeek3((IntPtr)ptrHandle, iPos, FS_SET);
                return iRet;
            }
        }

        /// <summary>
        /// Gets the time last modified.
        /// </summary>
        public virtual string TimeLastModified
        {
            get { return (string)XSharp.RT.Functions.Directory(strFullName, __Usual._NIL)[0, 3]; }
        }

        /// <summary>
        /// Closes the file.
        /// </summary>
        /// <returns>True if successful, False otherwise.</returns>
        public virtual bool Close()
        {
            bool lOK = FClose((IntPtr)ptrHandle);
            if (lOK)
            {
                lFileOpen = false;
            }
            return lOK;
        }

        /// <summary>
        /// Commits changes to the file.
        /// </summary>
        public virtual void Commit()
        {
            FCommit((IntPtr)ptrHandle);
        }

        /// <summary>
        /// Create a file.
        /// </summary>
        /// <param name="strFileName">The name of the file to create</param>
        /// <param name="kMode">The file reading mode</param>
        /// <returns>True if successful, False otherwise</returns>
        public virtual bool CreateFile(string strFileName, ushort kMode = FO_READWRITE)
        {
            lFileOpen = false;
            ptrHandle = (void*)FCreate2(strFileName, 0);
            dwMaxBytes = 256;
            this.strFileName = XMLParser2.Functions.SyExtractFileName(strFileName);
            strFullName      = strFileName;
            strPath          = Left(strFileName, checked(SLen(strFileName) - SLen(this.strFileName)));
            dwErrorCode      = FError();
            if (dwErrorCode == 0)
            {
                lFileOpen = true;
                this.GoTop();
            }
            return lFileOpen;
        }

        /// <summary>
        /// Gets the file time.
        /// </summary>
        /// <param name="dDate">The date.</param>
        /// <param name="fSecs">The seconds of the day.</param>
        /// <param name="dwType">1 = creation, 2 = last access, 3 = last write.</param>
        public virtual void GetFileTime(ref __Date dDate, ref __Float fSecs, uint dwType)
        {
            VO._WINFILETIME _creationTime = default, _lastAccessTime = default, _lastWriteTime = default;
            ulong qwValue = 0;	// 100-ns steps since 1601, whole: a double loses the fraction of the seconds (about 2 µs)
            uint dwDays;

            VOWin32APILibrary.Functions.GetFileTime(ptrHandle, &_creationTime, &_lastAccessTime, &_lastWriteTime);
            if (dwType == 1)
            {
                qwValue = (ulong)_creationTime.dwHighDateTime << 32 | _creationTime.dwLowDateTime;
            }
            else if (dwType == 2)
            {
                qwValue = (ulong)_lastAccessTime.dwHighDateTime << 32 | _lastAccessTime.dwLowDateTime;
            }
            else if (dwType == 3)
            {
                qwValue = (ulong)_lastWriteTime.dwHighDateTime << 32 | _lastWriteTime.dwLowDateTime;
            }
            dwDays = (uint)(qwValue / 864000000000UL);
            dDate = new __Date(1601, 1, 1) + dwDays;
            fSecs = (__Float)((qwValue - (ulong)dwDays * 864000000000UL) * 1e-7);
        }

        /// <summary>
        /// Moves the file pointer to the end of the file.
        /// </summary>
        /// <returns>The new position of the file pointer.</returns>
        public virtual int GoBottom()
        {
            return XSharp.RT.Functions.FSeek((IntPtr)ptrHandle, 0, FS_END);
        }

        /// <summary>
        /// Moves the file pointer to a position.
        /// </summary>
        /// <param name="dwPos">The position.</param>
        /// <param name="dwSeekType">Type of the seek.</param>
        /// <returns>The new position of the file pointer.</returns>
        public virtual int Goto(uint dwPos, uint dwSeekType)
        {
            return FSeek3((IntPtr)ptrHandle, checked((int)dwPos), dwSeekType);
        }

        /// <summary>
        /// Moves the file pointer to the beginning of the file.
        /// </summary>
        public virtual void GoTop()
        {
            FRewind((IntPtr)ptrHandle);
        }

        /// <summary>
        /// Opens an existing file.
        /// </summary>
        /// <param name="strFile">The name of the file to open.</param>
        /// <param name="kMode">The file reading mode.</param>
        /// <returns>True if successful, False otherwise.</returns>
        public virtual bool OpenFile(string strFile, ushort kMode = FO_READWRITE)
        {
            lFileOpen   = false;
            dwMaxBytes  = 256;
            strFileName = XMLParser2.Functions.SyExtractFileName(strFile);
            strFullName = strFile;
            strPath     = Left(strFile, checked(SLen(strFile) - SLen(strFileName)));
            ptrHandle   = (void*)FOpen2(strFile, (uint)kMode);
            dwErrorCode = FError();
            if (dwErrorCode == 0)
            {
                lFileOpen = true;
                this.GoTop();
            }
            return lFileOpen;
        }

        /// <summary>
        /// Reads raw bytes of a file.
        /// </summary>
        /// <param name="dwBytes">The byte count.</param>
        /// <returns>The bytes</returns>
        public virtual string Read(uint dwBytes)
        {
            return FReadStr((IntPtr)ptrHandle, dwBytes);
        }

        /// <summary>
        /// Reads into PTR.
        /// </summary>
        /// <param name="ptrBuffer">The ptr buffer.</param>
        /// <param name="dwBytes">The byte count.</param>
        /// <returns>System.UInt32.</returns>
        public virtual uint ReadIntoPtr(void* ptrBuffer, uint dwBytes)
        {
            return XSharp.RT.Functions.FRead4((IntPtr)ptrHandle, (IntPtr)ptrBuffer, dwBytes, true);
        }

        /// <summary>
        /// Reads a line.
        /// </summary>
        /// <returns>The line</returns>
        public virtual string ReadLine()
        {
            return FReadLine2((IntPtr)ptrHandle, dwMaxBytes);
        }

        /// <summary>
        /// Sets the file attribute.
        /// </summary>
        /// <param name="symMethod">The sym method.</param>
        /// <returns>True if successful, False otherwise.</returns>
        public virtual bool SetFileAttribute(__Symbol symMethod)
        {
            var pszList = new List<IntPtr>();
            __Array aFAttrs;
            byte bPos = 0;
            bool lOK;

            try
            {
                lOK = false;
                aFAttrs = new __Array(new __Usual[]
                {
                    new __Array(new __Usual[] { new __Symbol("NORMAL"), 128 }),
                    new __Array(new __Usual[] { new __Symbol("READONLY"), 1 }),
                    new __Array(new __Usual[] { new __Symbol("ARCHIVE"), 32 }),
                    new __Array(new __Usual[] { new __Symbol("HIDDEN"), 2 }),
                    new __Array(new __Usual[] { new __Symbol("SYSTEM"), 4 }),
                    new __Array(new __Usual[] { new __Symbol("TEMPORARY"), 256 })
                });
                int count = (int)XSharp.RT.Functions.ALen(aFAttrs);
                for (int i = 0; i < count; i++)
                {
                    if (__Usual.__InexactEquals(aFAttrs[i, 0], symMethod))
                    {
                        bPos = checked((byte)(i + 1));
                        break;
                    }
                }
                if (bPos > 0)
                {
                    VOWin32APILibrary.Functions.SetFileAttributes(new __Psz(XSharp.Internal.CompilerServices.String2Psz(strFullName, pszList)), (uint)aFAttrs[bPos - 1, 1]);
                    lOK = true;
                }
            }
            finally
            {
                XSharp.Internal.CompilerServices.String2PszRelease(pszList);
            }
            return lOK;
        }

        /// <summary>
        /// Sets the file time.
        /// </summary>
        /// <param name="dDate">The date.</param>
        /// <param name="fSeconds">The seconds of the day.</param>
        /// <param name="dwType">1 = creation, 2 = last access, 3 = last write.</param>
        /// <returns>True if successful, False otherwise.</returns>
        public virtual bool SetFileTime(__Date dDate, __Float fSeconds, uint dwType)
        {
            ulong qwValue;
            VO._WINFILETIME FTValue;
            uint dwHigh, dwLow;
            bool lOK = false;

            qwValue = (ulong)(uint)(dDate - new __Date(1601, 1, 1)) * 864000000000UL + (ulong)Math.Round((double)fSeconds * 1e7);	// whole 100-ns steps, as in GetFileTime
            dwHigh = (uint)(qwValue >> 32);
            dwLow = (uint)qwValue;
            FTValue.dwHighDateTime = dwHigh;
            FTValue.dwLowDateTime = dwLow;
            if (dwType == 1)
            {
                lOK = VOWin32APILibrary.Functions.SetFileTime(ptrHandle, &FTValue, null, null);
            }
            else if (dwType == 2)
            {
                lOK = VOWin32APILibrary.Functions.SetFileTime(ptrHandle, null, &FTValue, null);
            }
            else if (dwType == 3)
            {
                lOK = VOWin32APILibrary.Functions.SetFileTime(ptrHandle, null, null, &FTValue);
            }
            return lOK;
        }

        /// <summary>
        /// Write text to the file.
        /// </summary>
        /// <param name="strString">The text</param>
        /// <returns>The number of bytes written.</returns>
        public virtual uint Write(string strString)
        {
            return FWrite((IntPtr)ptrHandle, strString, SLen(strString));
        }

        /// <summary>
        /// Write a line to the file.
        /// </summary>
        /// <param name="cLine">The line</param>
        public virtual void WriteLine(string cLine = "")
        {
            FWriteLine3((IntPtr)ptrHandle, cLine, SLen(cLine));
        }
    }
}

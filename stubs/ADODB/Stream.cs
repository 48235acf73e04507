// Stand-in for the ADO COM interop (Xs2Ado.Ado.StreamClass, RecordClass): an in-memory text/binary stream and file-system records.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Xs2Ado.Ado
{
    public class StreamClass : Stream
    {
        private MemoryStream ms;
        private StreamTypeEnum type = StreamTypeEnum.adTypeText;
        private string charset = "Unicode";

        private void Open1() { if (ms == null) throw AdoUtil.Fail(AdoUtil.E_CLOSED, "Operation is not allowed when the object is closed."); }
        private Encoding Enc => charset.Equals("Unicode", StringComparison.OrdinalIgnoreCase) ? Encoding.Unicode : Encoding.GetEncoding(charset);
        private byte[] Bom => charset.Equals("Unicode", StringComparison.OrdinalIgnoreCase) || charset.Equals("utf-8", StringComparison.OrdinalIgnoreCase) ? Enc.GetPreamble() : new byte[0];
        private string Sep => LineSeparator == LineSeparatorEnum.adLF ? "\n" : LineSeparator == LineSeparatorEnum.adCR ? "\r" : "\r\n";

        public int Size { get { Open1(); return (int)ms.Length; } }
        public bool EOS { get { Open1(); return ms.Position >= ms.Length; } }
        public int Position { get { Open1(); return (int)ms.Position; } set { Open1(); ms.Position = value; } }
        public ObjectStateEnum State => ms == null ? ObjectStateEnum.adStateClosed : ObjectStateEnum.adStateOpen;
        public ConnectModeEnum Mode { get; set; } = ConnectModeEnum.adModeUnknown;
        public LineSeparatorEnum LineSeparator { get; set; } = LineSeparatorEnum.adCRLF;
        public StreamTypeEnum Type
        {
            get => type;
            set { if (ms != null && ms.Position != 0) throw AdoUtil.Fail(unchecked((int)0x800A0C93), "Operation is not allowed in this context."); type = value; }
        }
        public string Charset
        {
            get => charset;
            set { if (ms != null && ms.Position != 0) throw AdoUtil.Fail(unchecked((int)0x800A0C93), "Operation is not allowed in this context."); charset = value; }
        }

        /// <summary>
        /// Options, UserName and Password are ignored, and a string Source is read straight from
        /// the local file system as a plain path or file URL, whereas ADO opens a URL through a
        /// provider.
        /// </summary>
        public void Open(object Source, ConnectModeEnum Mode = ConnectModeEnum.adModeUnknown, StreamOpenOptionsEnum Options = StreamOpenOptionsEnum.adOpenStreamUnspecified, string UserName = "", string Password = "")
        {
            if (ms != null) throw AdoUtil.Fail(AdoUtil.E_OPEN, "Operation is not allowed when the object is open.");
            // Mode is only stored here: no later read or write is refused because of it, unlike
            // ADO, which enforces the access mode a stream was opened with.
            this.Mode = Mode;
            ms = new MemoryStream();
            var src = AdoUtil.Plain(Source);
            if (src is RecordClass rec && rec.Path != null && File.Exists(rec.Path)) src = rec.Path;
            if (src is string s && s.Length > 0)
            {
                string path = s.StartsWith("URL=", StringComparison.OrdinalIgnoreCase) ? s.Substring(4) : s;
                if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) path = new Uri(path).LocalPath;
                if (!File.Exists(path)) { ms = null; throw AdoUtil.Fail(unchecked((int)0x800A0BBA), "File could not be opened."); }
                var b = File.ReadAllBytes(path); ms.Write(b, 0, b.Length); ms.Position = 0;
            }
        }

        public void Close() { Open1(); ms.Dispose(); ms = null; }
        public void Cancel() { }
        public void Flush() { Open1(); }
        public void SetEOS() { Open1(); ms.SetLength(ms.Position); }

        public object Read(int NumBytes = -1)
        {
            Open1();
            if (type != StreamTypeEnum.adTypeBinary) throw AdoUtil.Fail(unchecked((int)0x800A0C93), "Operation is not allowed in this context.");
            int n = NumBytes < 0 ? (int)(ms.Length - ms.Position) : Math.Min(NumBytes, (int)(ms.Length - ms.Position));
            var b = new byte[n]; ms.Read(b, 0, n);
            return n == 0 ? (object)DBNull.Value : b;
        }

        public void Write(object Buffer)
        {
            Open1();
            if (type != StreamTypeEnum.adTypeBinary) throw AdoUtil.Fail(unchecked((int)0x800A0C93), "Operation is not allowed in this context.");
            var v = AdoUtil.Plain(Buffer);
            // Anything that is not a byte array is turned into bytes with the system default
            // encoding in this stub, whereas ADO's Write takes binary data only.
            var b = v as byte[] ?? Encoding.Default.GetBytes(AdoUtil.Str(v));
            ms.Write(b, 0, b.Length);
            if (ms.Position > ms.Length) ms.SetLength(ms.Position);
        }

        public string ReadText(int NumChars = -1)
        {
            Open1();
            if (type != StreamTypeEnum.adTypeText) throw AdoUtil.Fail(unchecked((int)0x800A0C93), "Operation is not allowed in this context.");
            SkipBom();
            var rest = new byte[ms.Length - ms.Position];
            long start = ms.Position;
            ms.Read(rest, 0, rest.Length);
            string text = Enc.GetString(rest);
            string res;
            if (NumChars == (int)StreamReadEnum.adReadLine)
            {
                int e = text.IndexOf(Sep, StringComparison.Ordinal);
                res = e < 0 ? text : text.Substring(0, e);
                ms.Position = start + Enc.GetByteCount(e < 0 ? text : text.Substring(0, e + Sep.Length));
                return res;
            }
            res = NumChars < 0 || NumChars >= text.Length ? text : text.Substring(0, NumChars);
            ms.Position = start + Enc.GetByteCount(res);
            return res;
        }

        public void WriteText(string Data, StreamWriteEnum Options = StreamWriteEnum.adWriteChar)
        {
            Open1();
            if (type != StreamTypeEnum.adTypeText) throw AdoUtil.Fail(unchecked((int)0x800A0C93), "Operation is not allowed in this context.");
            if (ms.Length == 0) { var bom = Bom; ms.Write(bom, 0, bom.Length); }
            var b = Enc.GetBytes((Data ?? "") + (Options == StreamWriteEnum.adWriteLine ? Sep : ""));
            ms.Write(b, 0, b.Length);
        }

        public void SkipLine()
        {
            Open1();
            ReadText((int)StreamReadEnum.adReadLine);
        }

        private void SkipBom()
        {
            if (ms.Position != 0) return;
            var bom = Bom;
            if (bom.Length == 0 || ms.Length < bom.Length) return;
            var head = new byte[bom.Length]; ms.Read(head, 0, head.Length);
            if (!head.SequenceEqual(bom)) ms.Position = 0;
        }

        public void SaveToFile(string FileName, SaveOptionsEnum Options = SaveOptionsEnum.adSaveCreateNotExist)
        {
            Open1();
            if (File.Exists(FileName) && Options != SaveOptionsEnum.adSaveCreateOverWrite) throw AdoUtil.Fail(AdoUtil.E_FILE, "Write to file failed.");
            File.WriteAllBytes(FileName, ms.ToArray());
        }

        public void LoadFromFile(string FileName)
        {
            Open1();
            if (!File.Exists(FileName)) throw AdoUtil.Fail(unchecked((int)0x800A0BBA), "File could not be opened.");
            var b = File.ReadAllBytes(FileName);
            ms.SetLength(0); ms.Write(b, 0, b.Length); ms.Position = 0;
        }
    }

    /// <summary>A record: a row of a recordset, or a file or folder (a folder's children are its entries).</summary>
    public class RecordClass : Record
    {
        internal string Path;
        private RecordsetClass rows;
        private readonly PropertiesClass props = new PropertiesClass();
        public Properties Properties => props;
        public object ActiveConnection { get; set; }
        public object Source { get; set; }
        public ConnectModeEnum Mode { get; set; } = ConnectModeEnum.adModeRead;
        public ObjectStateEnum State => rows == null ? ObjectStateEnum.adStateClosed : ObjectStateEnum.adStateOpen;
        /// <summary>
        /// Gives a local directory path here rather than the absolute URL that ADO returns.
        /// </summary>
        public string ParentURL => Path == null ? "" : System.IO.Path.GetDirectoryName(Path) ?? "";
        public RecordTypeEnum RecordType => Path != null && Directory.Exists(Path) ? RecordTypeEnum.adCollectionRecord : RecordTypeEnum.adSimpleRecord;
        public Fields Fields => rows?.Fields ?? throw AdoUtil.Fail(AdoUtil.E_CLOSED, "Operation is not allowed when the object is closed.");

        private static string PathOf(object src)
        {
            var s = AdoUtil.Str(src);
            if (s.StartsWith("URL=", StringComparison.OrdinalIgnoreCase)) s = s.Substring(4);
            if (s.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) s = new Uri(s).LocalPath;
            return s;
        }

        public void Open(object Source, object ActiveConnection, ConnectModeEnum Mode = ConnectModeEnum.adModeUnknown, RecordCreateOptionsEnum CreateOptions = RecordCreateOptionsEnum.adFailIfNotExists, RecordOpenOptionsEnum Options = RecordOpenOptionsEnum.adOpenRecordUnspecified, string UserName = "", string Password = "")
        {
            var src = AdoUtil.Plain(Source);
            if (AdoUtil.IsMissing(src)) src = this.Source;
            this.Source = src;
            if (Mode != ConnectModeEnum.adModeUnknown) this.Mode = Mode;
            if (src is RecordsetClass rs) { rows = rs; Path = null; return; }
            Path = PathOf(src);
            bool exists = File.Exists(Path) || Directory.Exists(Path);
            if (!exists)
            {
                if (CreateOptions == RecordCreateOptionsEnum.adFailIfNotExists) throw AdoUtil.Fail(unchecked((int)0x800A0BBA), "Object or data matching the name, range, or selection criteria was not found within the scope of this operation.");
                if (CreateOptions == RecordCreateOptionsEnum.adCreateCollection) Directory.CreateDirectory(Path); else File.WriteAllBytes(Path, new byte[0]);
            }
            rows = Describe(new[] { Path });
        }

        private static RecordsetClass Describe(IEnumerable<string> paths)
        {
            var rs = new RecordsetClass();
            rs.Fields.Append("RESOURCE_PARSENAME", DataTypeEnum.adVarWChar, 255);
            rs.Fields.Append("RESOURCE_PARENTNAME", DataTypeEnum.adVarWChar, 255);
            rs.Fields.Append("RESOURCE_ABSOLUTEPARSENAME", DataTypeEnum.adVarWChar, 255);
            rs.Fields.Append("RESOURCE_ISCOLLECTION", DataTypeEnum.adBoolean);
            rs.Fields.Append("RESOURCE_CONTENTLENGTH", DataTypeEnum.adBigInt);
            rs.Fields.Append("RESOURCE_LASTWRITETIME", DataTypeEnum.adDate);
            rs.Open(null, null);
            foreach (var p in paths)
            {
                bool dir = Directory.Exists(p);
                rs.AddNew(new object[] { 0, 1, 2, 3, 4, 5 }, new object[] { System.IO.Path.GetFileName(p), System.IO.Path.GetDirectoryName(p), p, dir,
                    dir ? 0L : new FileInfo(p).Length, dir ? Directory.GetLastWriteTime(p) : File.GetLastWriteTime(p) });
            }
            if (rs.RecordCount > 0) rs.MoveFirst();
            return rs;
        }

        public Recordset GetChildren()
        {
            if (Path == null || !Directory.Exists(Path)) throw AdoUtil.Fail(unchecked((int)0x800A0CB3), "Object or provider is not capable of performing requested operation.");
            return Describe(Directory.GetFileSystemEntries(Path).OrderBy(x => x, StringComparer.OrdinalIgnoreCase));
        }

        private string Full(string s) => string.IsNullOrEmpty(s) ? Path : (System.IO.Path.IsPathRooted(PathOf(s)) ? PathOf(s) : System.IO.Path.Combine(Path ?? "", PathOf(s)));

        /// <summary>
        /// Async is ignored, so the copy has finished when the call returns. For a folder, CopyDir
        /// overwrites existing files whatever Options says, while ADO overwrites only under
        /// adCopyOverWrite.
        /// </summary>
        public string CopyRecord(string Source = "", string Destination = "", string UserName = "", string Password = "", CopyRecordOptionsEnum Options = CopyRecordOptionsEnum.adCopyUnspecified, bool Async = false)
        {
            string from = Full(Source), to = Full(Destination);
            if (Directory.Exists(from)) CopyDir(from, to); else File.Copy(from, to, Options == CopyRecordOptionsEnum.adCopyOverWrite);
            return to;
        }

        private static void CopyDir(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var f in Directory.GetFiles(from)) File.Copy(f, System.IO.Path.Combine(to, System.IO.Path.GetFileName(f)), true);
            foreach (var d in Directory.GetDirectories(from)) CopyDir(d, System.IO.Path.Combine(to, System.IO.Path.GetFileName(d)));
        }

        /// <summary>
        /// For a folder, Options is ignored and an existing destination makes Directory.Move throw,
        /// while ADO replaces it under adMoveOverWrite. Async is ignored as in CopyRecord.
        /// </summary>
        public string MoveRecord(string Source = "", string Destination = "", string UserName = "", string Password = "", MoveRecordOptionsEnum Options = MoveRecordOptionsEnum.adMoveUnspecified, bool Async = false)
        {
            string from = Full(Source), to = Full(Destination);
            if (Directory.Exists(from)) Directory.Move(from, to);
            else { if (File.Exists(to) && Options == MoveRecordOptionsEnum.adMoveOverWrite) File.Delete(to); File.Move(from, to); }
            return to;
        }

        public void DeleteRecord(string Source = "", bool Async = false)
        {
            string p = Full(Source);
            if (Directory.Exists(p)) Directory.Delete(p, true); else File.Delete(p);
        }

        public void Close() { rows = null; }
        /// <summary>
        /// Empty here because every operation in this stub runs synchronously, so unlike ADO's
        /// Cancel there is never a pending asynchronous call to stop.
        /// </summary>
        public void Cancel() { }
    }
}

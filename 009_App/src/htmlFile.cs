using System;
using VO;
using XSharp;
public partial class htmlFile : VO.FileSpec {
    /// <summary>
    /// Raw file handle that every Write method passes to FWrite and that Close releases, so all
    /// writes must come before Close.
    /// </summary>
    protected unsafe void* _hFile;
    /// <summary>
    /// Inserted unquoted into the bgcolor attribute of rows written with lEven false.
    /// </summary>
    protected string _cBackground;

    public virtual unsafe bool Close() {
        return XSharp.Core.Functions.FClose((IntPtr)this._hFile);
    }
    public virtual unsafe void WriteFooter() {
        string cWrite = "";
        cWrite = "</body>\r\n</html>\r\n";
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, cWrite);
    }
    /// <summary>
    /// The title text is inserted as given, without escaping. WriteFooter later closes the body and
    /// html elements that this opens.
    /// </summary>
    public virtual unsafe void WriteHeader(string cWrite) {
        string cRaw = "";
        cRaw = "<html>\r\n<head>\r\n<title>" + cWrite + "</title>\r\n</head>\r\n<body bgcolor=\"white\" text=\"black\">\r\n";
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, cRaw);
    }
    public virtual unsafe void WriteRaw(string cWrite) {
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, cWrite + "\r\n");
    }
    /// <summary>
    /// Each entry of aRef becomes a link named cFile's base name plus the entry plus cExt. For
    /// example, "C:\docs\ref_a.htm" with {"a","_"} gives href "ref_a.htm" with text "a", and href
    /// "ref__.htm" with text "?".
    /// </summary>
    public virtual unsafe void WriteRef(string cFile, XSharp.__Array aRef) {
        uint i;
        uint nL;
        uint nPos;
        string cWrite = "";
        string cExt = "";
        // Keeps only the part after the last backslash.
        cFile = (XSharp.Core.Functions.Instr("\\", cFile) ? XSharp.Core.Functions.SubStr2(cFile, XSharp.Core.Functions.RAt2("\\", cFile) + 1) : cFile);
        nPos = XSharp.Core.Functions.At2(".", cFile);
        cExt = XSharp.Core.Functions.SubStr2(cFile, nPos);
        // Left(cFile, nPos - 2) also drops the character just before the first dot. For
        // "ref_a.htm", nPos is 6, so this yields "ref_".
        cFile = XSharp.Core.Functions.Left(cFile, nPos - 2);
        nL = XSharp.RT.Functions.ALen(aRef);
        cWrite = "";
        for (i = 1; i <= nL; i = i + 1) {
            cWrite = (string)(cWrite + ("<a href=\"" + cFile) + aRef[(int)(i) - 1] + cExt + "\">" + (aRef[(int)(i) - 1] == "_" ? "?" : (string)aRef[(int)(i) - 1]) + "</a>&nbsp;&nbsp;");
        }
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, "<p>" + cWrite + "</p>\r\n");
    }
    public virtual unsafe void WriteSourcecode(string cWrite) {
        // A leading CRLF is removed so that numbering starts on the first real line.
        if (XSharp.Core.Functions.Left(cWrite, 2) == "\r\n") {
            cWrite = XSharp.Core.Functions.SubStr2(cWrite, 3);
        }
        cWrite = XSharp.RT.Functions.StrTran(cWrite, "\t", XSharp.Core.Functions.Space(3));
        uint i;
        uint nL = XSharp.Core.Functions.Occurs("\r\n", cWrite);
        cWrite = "<i>" + XSharp.RT.Functions.Str2(1, 4) + ": </i>" + cWrite;
        for (i = 2; i <= nL; i = i + 1) {
            cWrite = XSharp.RT.Functions.StrTran(cWrite, "\r\n", "\r\n<i>" + XSharp.RT.Functions.Str2(i, 4) + ": </i>", i - 1, 1);
        }
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, "<pre>" + cWrite + "</pre>");
    }
    public virtual unsafe void WriteSourcecodeWithHeader(string cWrite) {
        if (XSharp.Core.Functions.Left(cWrite, 2) == "\r\n") {
            cWrite = XSharp.Core.Functions.SubStr2(cWrite, 3);
        }
        cWrite = XSharp.RT.Functions.StrTran(cWrite, "\t", XSharp.Core.Functions.Space(3));
        uint i;
        uint nL = XSharp.Core.Functions.Occurs("\r\n", cWrite);
        cWrite = "<font color=\"red\"><b><i>" + XSharp.RT.Functions.Str2(1, 4) + ": </i>" + cWrite;
        cWrite = XSharp.RT.Functions.StrTran(cWrite, "\r\n", "</b></font>\r\n", 1, 1);
        for (i = 2; i <= nL; i = i + 1) {
            cWrite = XSharp.RT.Functions.StrTran(cWrite, "\r\n", "\r\n<i>" + XSharp.RT.Functions.Str2(i, 4) + ": </i>", i - 1, 1);
        }
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, "<pre>" + cWrite + "</pre>");
    }
    public virtual unsafe void WriteSubtitle(string cWrite) {
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, "<p><h3>" + cWrite + "</h3></p>\r\n");
    }
    public virtual unsafe void WriteTableFooter() {
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, "</table>\r\n");
    }
    public virtual unsafe void WriteTableHeader() {
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, "<table cellspacing=0>\r\n");
    }
    /// <summary>
    /// Each element of aCol is a pair: index 0 is the cell content and index 1 is the width, which
    /// NTrim turns into text. Rows with lEven false get the background colour.
    /// </summary>
    public virtual unsafe void WriteTableRow(XSharp.__Array aCol, bool lEven) {
        string cWrite = "";
        uint i;
        uint nL = XSharp.RT.Functions.ALen(aCol);
        cWrite = "<tr" + (lEven ? "" : " bgcolor=" + this._cBackground) + ">\r\n";
        for (i = 1; i <= nL; i = i + 1) {
            cWrite = (string)(cWrite + ("<td width=" + XSharp.RT.Functions.NTrim(aCol[(int)(i) - 1, 1]) + "><p>") + aCol[(int)(i) - 1, 0] + "</p>" + "\r\n");
        }
        cWrite = cWrite + "</tr>\r\n";
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, cWrite);
    }
    public virtual unsafe void WriteTableRowBold(XSharp.__Array aCol, bool lEven) {
        string cWrite = "";
        uint i;
        uint nL = XSharp.RT.Functions.ALen(aCol);
        cWrite = "<tr" + (lEven ? "" : " bgcolor=" + this._cBackground) + ">\r\n";
        for (i = 1; i <= nL; i = i + 1) {
            // Same as WriteTableRow, but each cell's content is wrapped in bold.
            cWrite = (string)(cWrite + ("<td width=" + XSharp.RT.Functions.NTrim(aCol[(int)(i) - 1, 1]) + "><b><p>") + aCol[(int)(i) - 1, 0] + "</b></p>" + "\r\n");
        }
        cWrite = cWrite + "</tr>\r\n";
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, cWrite);
    }
    public virtual unsafe void WriteText(string cWrite) {
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, "<p>" + cWrite + "</p>\r\n");
    }
    public virtual unsafe void WriteTitle(string cWrite) {
        XSharp.Core.Functions.FWrite((IntPtr)this._hFile, "<p><h1>" + cWrite + "</h1></p>\r\n");
    }
}

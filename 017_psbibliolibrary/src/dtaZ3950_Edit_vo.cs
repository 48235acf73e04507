/*
 * Edits the settings of one data source (provider name, server address, user name, password, ISBN
 * prefix, order and a check box) through a dialog bound to a data server, and shows such sources
 * in a list view. PostInit moves the server to the record identified by the caller's extra
 * argument and aligns the dialog with it. pshOK sets lSave and ends the window; Close then commits
 * the edits when lSave is true and undoes them otherwise. The list view subclass caches each row's
 * column texts plus an optional status value per row, and orders rows by their priority field.
 */
using XSharp.RT;
using XSharp;

using VO;


public partial class dtaZ3950_Edit_vo   : DataDialog
{

    protected sleSelnovio oDCProvider;

    protected sleSelnovio oDCAddress;

    protected sleSelnovio oDCUsername;

    protected sleSelnovio oDCPasswort;

    protected sleSelnovio oDCISBNPrefix;

    protected VO.CheckBox oDChypher;

    protected sleSelnovio oDCORDER;

    protected VO.PushButton oCCpshOK;

    protected VO.PushButton oCCpshAbbrechen;

    protected VO.FixedText oDCFixedText1;

    protected VO.FixedText oDCFixedText2;

    protected VO.FixedText oDCFixedText3;

    protected VO.GroupBox oDCGroupBox1;

    protected VO.FixedText oDCfixWhiteSpace;

    protected VO.FixedText oDCfixCaption;

    protected VO.FixedText oDCfixBeschreibung;

    protected VO.FixedText oDCFixedText4;

    protected VO.FixedText oDCFixedText5;

    protected VO.FixedText oDCFixedText6;


    protected string cOldAddress;
    protected string cOldProvider;
    protected string cOldISBNPrefix;
    protected string cOldPasswort;
    protected string cOldUsername;
    protected bool lOldHypher;
    /// <summary>
    /// Starts false and only pshOK sets it, so closing the dialog by any other route makes Close
    /// undo the edits.
    /// </summary>
    protected bool lSave;

        /// <summary>
        /// Each field property reads and writes the current record's field through FIELDGET and
        /// FIELDPUT, using the matching symbol from m.
        /// </summary>
        public virtual __Usual Address
        {
            get
            {
                return FIELDGET(m._address);
            }
            set
            {
                __Usual a;
                a = value;
                FIELDPUT(m._address , a);
            }
        }

        public virtual __Usual hypher
        {
            get
            {
                return FIELDGET(m._hypher);
            }
            set
            {
                __Usual a;
                a = value;
                FIELDPUT(m._hypher , a);
            }
        }


        public virtual __Usual ISBNPrefix
        {
            get
            {
                return FIELDGET(m._isbnprefix);
            }
            set
            {
                __Usual a;
                a = value;
                FIELDPUT(m._isbnprefix , a);
            }
        }

        public virtual __Usual ORDER
        {
            get
            {
                return FIELDGET(m._order);
            }
            set
            {
                __Usual a;
                a = value;
                FIELDPUT(m._order , a);
            }
        }


        public virtual __Usual Passwort
        {
            get
            {
                return FIELDGET(m._passwort);
            }
            set
            {
                __Usual a;
                a = value;
                FIELDPUT(m._passwort , a);
            }
        }


        public virtual __Usual Provider
        {
            get
            {
                return FIELDGET(m._provider);
            }
            set
            {
                __Usual a;
                a = value;
                FIELDPUT(m._provider , a);
            }
        }


        public virtual __Usual Username
        {
            get
            {
                return FIELDGET(m._username);
            }
            set
            {
                __Usual a;
                a = value;
                FIELDPUT(m._username , a);
            }
        }


    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Close([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] a)
    {
        // A call without arguments passes NIL as the event to the base Close.
        __Usual oEvent = (a?.Length??0) >= 1?a[0]:__Usual._NIL;
        // Runs before base.Close, so pending edits are committed or rolled back while the dialog
        // is still open.
        if (lSave) { this.Commit(); } else { this.UndoAll(); }
        base.Close(oEvent);


        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
    public override __Usual PostInit([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] a)
    {
        int l = a?.Length??0;
        __Usual oWindow = l>= 1?a[0]:__Usual._NIL;
        __Usual iCtlID = l>= 2?a[1]:__Usual._NIL;
        __Usual oServer = l>= 3?a[2]:__Usual._NIL;
        __Usual uExtra = (a?.Length??0) >= 4?a[3]:__Usual._NIL;
        // Sets the help text that explains the input fields to the user.
        oDCfixBeschreibung.CurrentText = "Geben Sie hier die Einstellungen zu einer Datenquelle an. Der 'Anbietername' dient nur zu Darstellungszwecken. Unter 'Serveradresse' geben Sie bitte die Adresse für einen Z39.50-Server ein. Unter 'Ländercode' können Sie bestimmen, ob ein Server nur für bestimmte ISBN-Nummern eingesetzt werden soll (z.B. '3' für Deutsch, '0' für Englisch) oder ob ein Server für alle Sprachen abgefragt werden soll (Feld leer lassen). Mit 'Priorität' bestimmen Sie, in welcher Ihrer Quellen als erstes gesucht werden soll ('1'='hoch'; '9'='niedrig').";
        // Positions the server on the record given by uExtra, then reads its RecNo back so the
        // dialog can go to the same record number.
        __Usual oHL = XSharp.RT.Functions.__InternalSend(this.Server, "gotoRecID", uExtra);
        int iR = (int)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(this.Server), "RecNo");
        this.GoTo(iR);
        return default(__Usual);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshAbbrechen([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] a)
    {
        // Leaves lSave false, so the later Close discards the edits.
        EndWindow();
        return default(__Usual);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshOK([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] a)
    {
        // Must be set before EndWindow, because Close reads lSave to decide whether to commit.
        lSave = true;
        EndWindow();
        return default(__Usual);
    }


}

//Subclass to set status marker for files
public class Z3950ListView   : DataListView
{

    /// <summary>
    /// Parallel to aCache: entry n holds the status field of row n, filled only while UseCheck is
    /// true; CheckSymStatusName names that field.
    /// </summary>
    protected __Array aCacheCheck;
    protected bool UseCheck;
    protected __Symbol CheckSymStatusName;


    /// <summary>
    /// Fills cache row iIndex (1-based) with one string per column, creating the row array on first
    /// use. A column whose NameSym is not a field of the server (FieldPos 0) gets an empty string,
    /// so with three columns where only the middle one is missing the row becomes text, empty,
    /// text.
    /// </summary>
    public override void __FillCacheItem(int iIndex)
    {
        int i;
        int iCount;
        __Symbol symField;

        string temp = "";

        // checked makes an overflowing column count throw instead of wrapping.
        iCount = checked((int)XSharp.RT.Functions.ALen(aColumns));

        if (XSharp.RT.Functions.IsNil(aCache[iIndex - 1]))
        {
            aCache[iIndex - 1] = XSharp.RT.Functions.ArrayCreate(checked((uint)iCount));
        }

        for (i = 1; i <= iCount; i = checked(i + 1))
        {

            symField = (__Symbol)XSharp.RT.Functions.IVarGet(XSharp.__Usual.ToObject(aColumns[i - 1]), "NameSym");


            temp = "";
            if (oDLVServer.FieldPos(symField) != 0)
            {
                temp = XSharp.RT.Functions.Transform(FIELDGET(symField), "");
            }

            aCache[iIndex - 1, i - 1] = temp;

        }

        if (UseCheck)
        {
            // AAdd appends at the end, so the status lands at position iIndex only when the array
            // already holds iIndex minus 1 entries. With 4 entries, row 5 is appended and row 3
            // overwrites entry 3.
            if ((long)(ulong)XSharp.RT.Functions.ALen(aCacheCheck) < iIndex)
            {
                XSharp.RT.Functions.AAdd(aCacheCheck, FIELDGET(CheckSymStatusName));
            }
            else
            {
                aCacheCheck[iIndex - 1] = FIELDGET(CheckSymStatusName);
            }
        }
    }


    [XSharp.Internal.ClipperCallingConvention(new string[] { "oItem1", "oItem2" })]
    public virtual __Usual Sort([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] a)
    {
        int l = a?.Length??0;
        __Usual oItem1 = l>= 1?a[0]:__Usual._NIL;
        __Usual oItem2 = l>= 2?a[1]:__Usual._NIL;
        // Compare Priority
        if (XSharp.RT.Functions.__InternalSend(oItem1, "getValue", m._priority) < XSharp.RT.Functions.__InternalSend(oItem2, "getValue", m._priority))
        {
            return -1;
        }

        if (XSharp.RT.Functions.__InternalSend(oItem1, "getValue", m._priority) > XSharp.RT.Functions.__InternalSend(oItem2, "getValue", m._priority))
        {
            return 1;
        }

        return 0;
    }


}

/*
 * Extends the generated media form with the record-card behaviour for one media record and with
 * the list view of all records. __AutoCreateBrowser first fills the two image tables,
 * aMedienArtBilder and aAStatusBilder. It then adds codeblock image columns that look up those
 * tables through GetMedientypImage and GetAstatusImage each time a row is drawn, and it turns
 * lookup columns into comboboxes. Notify refreshes the caption, the tab pages, the texts and the
 * photo whenever the record changes, and it stores the loaded media number in cAlteMNummer.
 * pshBearbeiten compares that number against the edited one on save. Online completion (cover and
 * bibliographic data) works on the current record or on a loop over the browser's selected rows,
 * and each run ends with Notify(3) or a server notify to redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using XSharp;

using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static c.Functions;


using IIndexer = XSharp.IIndexer;
using Array = XSharp.__Array;
using PSZ = System.IntPtr;

namespace ps_biblio_library
{
public partial class dtaMedien : dtaMedien_vo
{

    protected VO.DataServer _oVerlagServer = default!;
    /// <summary>
    /// Keyword server behind the oSWortServer property. getSWoerter reads keywords from it,
    /// completeRecordWithInternetData adds new ones, and QueryClose closes it once closing is
    /// allowed.
    /// </summary>
    protected dbSWort _oSWortServer = default!;
    /// <summary>
    /// Holds the long texts (content and short description) of each medium, keyed by media number.
    /// getMedienTexte reads them, pshBearbeiten writes them, and QueryClose closes the server.
    /// </summary>
    protected dbMedienDBT oDBTServer = default!;
    public dbHyperlinks oHyperlinkServer = default!;

    protected VO.DataServer oSachgruppenServer = default!;
    protected VO.DataServer oMCodeServer = default!;
    protected VO.DataServer oKCodeServer = default!;
    protected bool changed = default!;
    protected Array aMCode = default!;
    protected Array aKCode = default!;
    /// <summary>
    /// Media number of the record as last loaded by Notify. pshBearbeiten compares it with the
    /// edited number to decide whether renumbering checks and the SQL rename must run.
    /// </summary>
    public string cAlteMNummer = default!;
    protected bool lReadOnly = default!;
    protected bool lShare = default!;

    /// <summary>
    /// List of {MCODE, bitmap} pairs built by LadeMedienArtBilder. The first pair is {-1, unknown
    /// image} when that file exists, and GetMedientypImage falls back to whatever pair is first.
    /// </summary>
    protected Array aMedienArtBilder = default!;
    /// <summary>
    /// Three {status, bitmap} pairs for the loan status values 0, 1 and 2, built by
    /// LadeAStatusBilder and searched by GetAstatusImage.
    /// </summary>
    protected Array aAStatusBilder = default!;

    /// <summary>
    /// Tab pages whose embedded browsers Notify filters to the current media number; QueryClose
    /// forwards the close request to both.
    /// </summary>
    protected TABMEDIENRECHNUNGEN oTPTABMEDIENRECHNUNGEN = default!;
    protected TABMEDIENERGAENZUNGEN oTPTABMEDIENERGAENZUNGEN = default!;


    /// <summary>
    /// Wraps the index combobox in a __Usual so that late-bound sends such as SetFocus and GetItem
    /// can be made on it.
    /// </summary>
    public override __Usual cmbIndex
    {
        get
        {
            return new __Usual(_cmbIndex);
        }
    }


    /// <summary>
    /// Returns the symbol of the menu class used for the browser view, not a menu instance.
    /// </summary>
    public virtual __Usual menDtaBrowser
    {
        get
        {
            return new __Symbol("MENDTABROWSERMEDIEN");
        }
    }


    /// <summary>
    /// Setter unwraps the __Usual and casts it to dbSWort, so assigning an object of another type
    /// throws InvalidCastException.
    /// </summary>
    public virtual __Usual oSWortServer
    {
        get
        {
            return new __Usual(this._oSWortServer);
        }
        set
        {
            __Usual a = value;

            this._oSWortServer = (dbSWort)__Usual.ToObject(a);
        }

    }


    public virtual __Usual oVerlagserver
    {
        get
        {
            return new __Usual(this._oVerlagServer);
        }
    }

    public override __Usual sleSuche
    {
        get
        {
            return new __Usual(_sleSuche);
        }
    }


    /// <summary>
    /// The base call must come first because it creates this.Browser, which every following step
    /// sends messages to. After it, image columns are added, the BEMERKUNG column is dropped,
    /// lookup columns become comboboxes, and the context menu is attached.
    /// </summary>
    public override VO.DataWindow __AutoCreateBrowser()
    {
        VO.DataWindow oBrw = base.__AutoCreateBrowser();

        this.AddPicsToBrowser();

        // getColumn returns NIL for a column that does not exist, so removeColumn is sent only
        // when BEMERKUNG is actually present.
        if (!IsNil(__InternalSend(this.Browser, "getColumn", new __Symbol("BEMERKUNG"))))
        {
            __InternalSend(this.Browser, "removeColumn", new __Symbol("BEMERKUNG"), true);
        }

        this.createBrowser();

        // The context menu receives this window, and SetContextMenu attaches it to the browser
        // with the remaining arguments left NIL.
        menDtaBrowserMedien oMenu = new menDtaBrowserMedien(new __Usual(this));

        __InternalSend(this.Browser, "SetContextMenu", __Usual._NIL, new __Usual(oMenu), __Usual._NIL, __Usual._NIL);

        return oBrw;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Activate
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        // Clipper-style argument unpacking: a missing or null argument array yields NIL instead of
        // an index error, and every method below unpacks its arguments the same way.
        __Usual oEvent	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219

        // Runs the base activation, then enables menu item 24167 in the owner's menu; DeActivate
        // disables the same id, so the two calls must stay paired.
        base.Activate(oEvent);
        __InternalSend(IVarGet(__Usual.ToObject(this.Owner), "menu"), "enableItem", 24167);
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual AddPicsToBrowser
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        // The image table must be filled before the column exists, because the column's codeblock
        // reads aMedienArtBilder every time a row is painted.
        this.LadeMedienArtBilder();

        // An EXPRESSION column calls its codeblock with (server, owner), and the owner here is
        // this window. ArgAt(cbArgs, 1) is therefore the form and ArgAt(cbArgs, 0) the server, so
        // each row asks GetMedientypImage for its own image.
        solreTor.bBrowser.bDataColumn oDCbcEx = new solreTor.bBrowser.bDataColumn(this.Browser,
            IVarGet(__Usual.ToObject(this.Browser), "Server"),
            new __Usual(new LambdaCodeblock(2,
                cbArgs => __InternalSend(ArgAt(cbArgs, 1), "GetMedientypImage", ArgAt(cbArgs, 0)),
                "{|Server, Owner| Owner:GetMedientypImage(Server)}")),
            new __Symbol("EXPRESSION"), new __Usual(this));

        oDCbcEx.Caption = "";

        oDCbcEx.HyperLabel = new VO.HyperLabel(new __Symbol("FOTO"), "Art", "Medientyp");
        // ValType "O" marks the cell value as an object (a bitmap), which DrawValue and the
        // browser render as a picture rather than as text.
        oDCbcEx.ValType = "O";
        oDCbcEx.Alignment = 768;
        oDCbcEx.Width = 30;
        oDCbcEx.Resizable = false;
        __InternalSend(this.Browser, "AddColumn", new __Usual(oDCbcEx));

        // Loaded before the status column for the same reason as the media-type images:
        // GetAstatusImage reads the table at paint time.
        this.LadeAStatusBilder();

        // Stays null unless the USEFOTOINMBROWSER global is set. The global is read again before
        // OpenColumn, and both reads must agree or OpenColumn receives a null column.
        solreTor.bBrowser.bDataColumn oDCbu = null;

        solreTor.bBrowser.bDataColumn oDCbr = new solreTor.bBrowser.bDataColumn(this.Browser,
            IVarGet(__Usual.ToObject(this.Browser), "Server"),
            new __Usual(new LambdaCodeblock(2,
                cbArgs => __InternalSend(ArgAt(cbArgs, 1), "GetAstatusImage", ArgAt(cbArgs, 0)),
                "{|Server, Owner| Owner:GetAstatusImage(Server)}")),
            new __Symbol("EXPRESSION"), new __Usual(this));

        oDCbr.Caption = "";

        oDCbr.HyperLabel	= new VO.HyperLabel(new __Symbol("COVER"), "Status", "Ausleihstatus");
        oDCbr.ValType	= "O";
        oDCbr.Alignment	= 768;
        oDCbr.Width		= 32;
        oDCbr.Resizable	= false;
        __InternalSend(this.Browser, "AddColumn", new __Usual(oDCbr));

        if ((bool)brirevex.Functions.GetGlobal(new __Symbol("USEFOTOINMBROWSER")))
        {
            // The optional cover column uses the same codeblock pattern, calling GetImage, which
            // builds a cached thumbnail of the medium's photo on disk.
            oDCbu = new solreTor.bBrowser.bDataColumn(this.Browser,
                IVarGet(__Usual.ToObject(this.Browser), "Server"),
                new __Usual(new LambdaCodeblock(2,
                    cbArgs => __InternalSend(ArgAt(cbArgs, 1), "GetImage", ArgAt(cbArgs, 0)),
                    "{|Server, Owner| Owner:GetImage(Server)}")),
                new __Symbol("EXPRESSION"), new __Usual(this));

            oDCbu.Caption = "";

            oDCbu.HyperLabel	= new VO.HyperLabel(new __Symbol("COVER"), "Buchcover", "Buchcover");
            oDCbu.ValType	= "O";
            oDCbu.Alignment	= 3;
            oDCbu.Width		= 60;
            oDCbu.Resizable	= false;
            __InternalSend(this.Browser, "AddColumn", new __Usual(oDCbu));

        }
        // Lets rows take different heights so that the 60-pixel-wide cover column can show taller
        // images; Recalculate then applies the new column set.
        __InternalSend(this.Browser, "EnableRowHeightVariable", true);

        __InternalSend(this.Browser, "Recalculate");

        // OpenColumn sets the visible order independently of the AddColumn order: loan status
        // first, media type second, and the cover third when it exists.
        __InternalSend(this.Browser, "OpenColumn", new __Usual(oDCbr), 1);

        __InternalSend(this.Browser, "OpenColumn", new __Usual(oDCbcEx), 2);

        if ((bool)brirevex.Functions.GetGlobal(new __Symbol("USEFOTOINMBROWSER")))
        {
            __InternalSend(this.Browser, "OpenColumn", new __Usual(oDCbu), 3);

        }

        return __Usual._NIL;
    }

    /// <summary>
    /// Reads ISBN-13 and media number from the form controls and calls completeBookCover with the
    /// flag false. The outcome appears only as status bar text, and Notify(3) reloads the form so
    /// that a newly found cover shows.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual BildBuchcoverOnlineSuchen
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        string cISBN = "";

        string cMNummer = "";

        cISBN = (string) this.oTPTABBASISANGABEN_VO.oDCISBN13.CurrentText;

        cMNummer = (string) this.oTPTABBASISANGABEN_VO.oDCMNUMMER.CurrentText;

        if (!(bool)completeBookCover(cISBN, cMNummer, false))
        {
            IVarPut(__Usual.ToObject(this.StatusBar), "ErrorText", "** Nichts gefunden! **");
        }
        else
        {
            IVarPut(__Usual.ToObject(this.StatusBar), "ErrorText", "** Suche erfolgreich **");
        }

        this.Notify(3);

        return __Usual._NIL;
    }

    /// <summary>
    /// Fills empty form fields from online bibliographic data and returns true on success or false
    /// on an invalid ISBN or no data. With lSuppressMessages true no error box is shown, which lets
    /// pshMarkierteOnlineErgaenzen loop without interruption. Existing non-empty field values are
    /// never overwritten.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "lSuppressMessages" })]
    public virtual __Usual completeRecordWithInternetData
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual lSuppressMessages	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219
        string cISBN = "";

        string cMNummer = "";

        MabTyp mabOut = default!;

        int nIndex = 0;

        string cISBN13 = "";

        ISBN oISBN = default!;

        string eCode = "";

        // Turns an omitted argument (NIL) into false, so a direct call without arguments shows
        // error messages.
        Default(ref lSuppressMessages, false);

        cISBN = AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCISBN13.CurrentText);

        cMNummer = AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCMNUMMER.CurrentText);

        // The ISBN object validates the trimmed input on construction; getLastError returns an
        // empty string when the number was accepted.
        oISBN = new ISBN(cISBN);

        eCode = oISBN.getLastError();

        if (eCode != "")
        {
            if (!(bool)lSuppressMessages)
            {
                FehlerBox(eCode);
            }

            // Returns before any network lookup when the ISBN is rejected, leaving the form
            // unchanged.
            return false;

        }

        // cISBN13 receives the getISBN10 form. It is used for the cover lookup and the ISSN test,
        // while the data lookup below is passed the raw form input cISBN.
        cISBN13 = oISBN.getISBN10();

        completeBookCover(cISBN13, cMNummer, false);

        // The lookup receives this form as a second argument; a null result is detected by the
        // IsNil test below.
        mabOut = (MabTyp)__Usual.ToObject(getMabObjectFromInternet(cISBN, new __Usual(this)));

        // The refresh runs after the cover fetch and before any field is filled, so the values
        // copied below are applied to the reloaded controls and are not overwritten by it.
        this.Notify(3);

        if (!IsNil(new __Usual(mabOut)))
        {
            // A value is copied only when the source is non-blank and the form field is blank
            // after trimming. For example, a fetched author "Müller" fills an empty author field,
            // but an existing " X " is kept.
            if (!Empty(AllTrim((string)mabOut.cAutor)) && Empty(AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCAUTOR.Value)))
            {
                this.oTPTABBASISANGABEN_VO.oDCAUTOR.Value = mabOut.cAutor;

            }

            if (!Empty(AllTrim((string)mabOut.cTitel)) && Empty(AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCTITEL.Value)))
            {
                this.oTPTABBASISANGABEN_VO.oDCTITEL.Value = mabOut.cTitel;

            }

            if (!Empty(AllTrim((string)mabOut.cUTitel)) && Empty(AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCUTITEL.Value)))
            {
                this.oTPTABBASISANGABEN_VO.oDCUTITEL.Value = mabOut.cUTitel;

            }

            if (!Empty(AllTrim((string)mabOut.cVerlag)) && Empty(AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCVERLAG.Value)))
            {
                this.oTPTABBASISANGABEN_VO.oDCVERLAG.Value = mabOut.cVerlag;

            }

            if (!Empty(AllTrim((string)mabOut.cEJahr)) && Empty(AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCEJAHR.Value)))
            {
                this.oTPTABBASISANGABEN_VO.oDCEJAHR.Value = mabOut.cEJahr;

            }

            if (!Empty(AllTrim((string)mabOut.cBand)) && Empty(AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCBAND.Value)))
            {
                this.oTPTABBASISANGABEN_VO.oDCBAND.Value = mabOut.cBand;

            }

            // The page count is numeric, so "empty" here means 0. Val converts the fetched text,
            // so "312" becomes 312.
            if (!Empty(AllTrim((string)mabOut.cSeiten)) && this.oTPTABBASISANGABEN_VO.oDCSZAHL.Value == 0)
            {
                this.oTPTABBASISANGABEN_VO.oDCSZAHL.Value = Val((string)mabOut.cSeiten);

            }

            if (!Empty(AllTrim((string)mabOut.cSignatur)) && Empty(AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCSIG.Value)))
            {
                this.oTPTABBASISANGABEN_VO.oDCSIG.Value = mabOut.cSignatur;

            }

            // The RTF fields are tested with Empty on their raw value, without trimming, unlike
            // the plain text fields above.
            if (!Empty(AllTrim((string)mabOut.cInhalt)) && Empty(this.oTPTABINHALT_VO.oDCrtfInhalt.Value))
            {
                this.oTPTABINHALT_VO.oDCrtfInhalt.Value = mabOut.cInhalt;

            }

            if (!Empty(AllTrim((string)mabOut.cKurzbeschreibung)) && Empty(this.oTPTABINHALT_VO.oDCrtfKurzbeschreibung.Value))
            {
                this.oTPTABINHALT_VO.oDCrtfKurzbeschreibung.Value = mabOut.cKurzbeschreibung;

            }

            // A parameterless ISBN object serves only to run the ISSN test; when the number
            // qualifies, the media code control is set to 2.
            ISBN oISSN = new ISBN();

            if ((bool)oISSN.isISSN(cISBN13))
            {
                this.oTPTABERWEITERTEANGABEN_VO.oDCMCode.Value = 2;

            }

            // X# arrays are 1-based in ALen but indexed from 0 in C#, hence nIndex - 1. Each
            // fetched keyword is attached to the media number currently in the form.
            for (nIndex = 1; nIndex <= ALen((Array)mabOut.aSWort); nIndex++)
            {
                _oSWortServer.setNewSwort(AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCMNUMMER.Value), ((Array)mabOut.aSWort)[nIndex - 1]);

            }

        }
        else
        {
            if (!(bool)lSuppressMessages)
            {
                // The error text is followed by the LASTERROR global so the user sees the reason
                // the lookup reported.
                FehlerBox((string)((__Usual)"Keine Daten gefunden. " + brirevex.Functions.GetGlobal(new __Symbol("LASTERROR"))));
            }

            return false;

        }

        return true;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual contextMenuInSortierauswahlSpringen
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        // Context-menu command that moves keyboard focus to the sort-order combobox.
        __InternalSend(this.cmbIndex, "SetFocus");

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual contextMenuInSucheSpringen
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        // Context-menu command that moves keyboard focus to the search field.
        __InternalSend(this.sleSuche, "SetFocus");
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual contextMenuInternetComplete
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        // Runs the online-completion handler only while its button is enabled, which pshBearbeiten
        // does on entering edit mode; outside edit mode the menu entry does nothing.
        if (brirevex.Functions.IsEnabled((VO.Control)this.oTPTABBASISANGABEN_VO.oCCpshInternetComplete))
        {
            this.oTPTABBASISANGABEN_VO.pshInternetComplete();

        }

        return __Usual._NIL;
    }

    /// <summary>
    /// Turns known lookup columns into comboboxes whose ValueTransformList maps stored values to
    /// display texts as {text, value} pairs. Each block runs only when that column exists, opens
    /// its lookup server, copies the list and closes the server again. A "-" entry is then appended
    /// for the column's empty value.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual createBrowser
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        solreTor.bBrowser.bDataColumn oDCcb = default!;

        psAdoRecordSet oQuery = default!;

        // Without a browser there are no columns to configure, so the whole method does nothing.
        if (!IsNil(this.Browser))
        {
            oDCcb = (solreTor.bBrowser.bDataColumn)__Usual.ToObject(__InternalSend(this.Browser, "getColumn", new __Symbol("MCODE")));

            if (!Empty(new __Usual(oDCcb)))
            {
                oDCcb.ViewValueAs = new __Symbol("COMBOBOX");

                // The media codes and the K-codes share the MCODE table and are told apart by ART
                // ('MC' and 'KC').
                oQuery = (psAdoRecordSet)__Usual.ToObject(getRecordset("SELECT * FROM MCODE WHERE ART='MC'"));

                // With no matching rows the column stays a combobox but gets no list, and the "-"
                // placeholders are not added either.
                if (oQuery.RecordCount > 0)
                {
                    oDCcb.ValueTransformList = oQuery.getValueTransformList(new __Symbol("MCODE"), new __Symbol("MTEXT"));

                    // Two placeholders map both 0 and a null MCODE to "-", so records without a
                    // media code display a dash in either storage form.
                    AAdd((Array)oDCcb.ValueTransformList, new Array(new __Usual[] { "-", 0 }));

                    AAdd((Array)oDCcb.ValueTransformList, new Array(new __Usual[] { "-", new __Usual((object)null) }));

                }

            }

            oDCcb = (solreTor.bBrowser.bDataColumn)__Usual.ToObject(__InternalSend(this.Browser, "getColumn", new __Symbol("KCODE")));

            if (!Empty(new __Usual(oDCcb)))
            {
                oDCcb.ViewValueAs = new __Symbol("COMBOBOX");

                oQuery = (psAdoRecordSet)__Usual.ToObject(getRecordset("SELECT * FROM MCODE WHERE ART='KC'"));

                if (oQuery.RecordCount > 0)
                {
                    oDCcb.ValueTransformList = oQuery.getValueTransformList(new __Symbol("MCODE"), new __Symbol("MTEXT"));

                    // The placeholder value type differs per column (0, "0", "" or null) and must
                    // match the type of the column's stored empty value; keep it in step when a
                    // column's data type changes.
                    AAdd((Array)oDCcb.ValueTransformList, new Array(new __Usual[] { "-", "0" }));

                }

            }

            oDCcb = (solreTor.bBrowser.bDataColumn)__Usual.ToObject(__InternalSend(this.Browser, "getColumn", new __Symbol("GRUPPE1")));

            if (!Empty(new __Usual(oDCcb)))
            {
                oDCcb.ViewValueAs = new __Symbol("COMBOBOX");

                dbStatistikGruppe oStatistik = new dbStatistikGruppe(true, true);

                oDCcb.ValueTransformList = oStatistik.getValueTransformList(new __Symbol("GRUPPE"), new __Symbol("GRUPPETEXT"));

                // Each lookup server is closed right after copying its list; the column keeps only
                // the array, not the server.
                oStatistik.Close();

                AAdd((Array)oDCcb.ValueTransformList, new Array(new __Usual[] { "-", "0" }));

            }

            oDCcb = (solreTor.bBrowser.bDataColumn)__Usual.ToObject(__InternalSend(this.Browser, "getColumn", new __Symbol("GRUPPE2")));

            if (!Empty(new __Usual(oDCcb)))
            {
                oDCcb.ViewValueAs = new __Symbol("COMBOBOX");

                dbSachGruppe oSachGruppe = new dbSachGruppe(true, true);

                oDCcb.ValueTransformList = oSachGruppe.getValueTransformList(new __Symbol("GRUPPE"), new __Symbol("GRUPPETEXT"));

                oSachGruppe.Close();

                AAdd((Array)oDCcb.ValueTransformList, new Array(new __Usual[] { "-", "" }));

            }

            oDCcb = (solreTor.bBrowser.bDataColumn)__Usual.ToObject(__InternalSend(this.Browser, "getColumn", new __Symbol("LALTER")));

            if (!Empty(new __Usual(oDCcb)))
            {
                oDCcb.ViewValueAs = new __Symbol("COMBOBOX");

                dbLesealter oLesealter = new dbLesealter(true, true);

                oDCcb.ValueTransformList = oLesealter.getValueTransformList(new __Symbol("LALTER"), new __Symbol("BESCHREIB"));

                oLesealter.Close();

                AAdd((Array)oDCcb.ValueTransformList, new Array(new __Usual[] { "-", 0 }));

            }

            oDCcb = (solreTor.bBrowser.bDataColumn)__Usual.ToObject(__InternalSend(this.Browser, "getColumn", new __Symbol("ZWST")));

            if (!Empty(new __Usual(oDCcb)))
            {
                oDCcb.ViewValueAs = new __Symbol("COMBOBOX");

                dbZweigstellen oZweigstellen = new dbZweigstellen(true, true);

                oDCcb.ValueTransformList = oZweigstellen.getValueTransformList(new __Symbol("ID"), new __Symbol("ZWSTNAME"));

                oZweigstellen.Close();

                AAdd((Array)oDCcb.ValueTransformList, new Array(new __Usual[] { "-", 0 }));

            }

            oDCcb = (solreTor.bBrowser.bDataColumn)__Usual.ToObject(__InternalSend(this.Browser, "getColumn", new __Symbol("SPRACHE")));

            if (!Empty(new __Usual(oDCcb)))
            {
                oDCcb.ViewValueAs = new __Symbol("COMBOBOX");

                dbSprache oSprache = new dbSprache(true, true);

                oDCcb.ValueTransformList = oSprache.getValueTransformList(new __Symbol("ID"), new __Symbol("SPRACHE"));

                oSprache.Close();

                AAdd((Array)oDCcb.ValueTransformList, new Array(new __Usual[] { "-", 0 }));

            }

            oDCcb = (solreTor.bBrowser.bDataColumn)__Usual.ToObject(__InternalSend(this.Browser, "getColumn", new __Symbol("LIEFERANT")));

            if (!Empty(new __Usual(oDCcb)))
            {
                oDCcb.ViewValueAs = new __Symbol("COMBOBOX");

                dbLiefer oLiefer = new dbLiefer();

                oDCcb.ValueTransformList = oLiefer.getValueTransformList(new __Symbol("LIEFNUM"), new __Symbol("LIEFNAME"));

                oLiefer.Close();

                AAdd((Array)oDCcb.ValueTransformList, new Array(new __Usual[] { "-", 0 }));

            }

            oDCcb = (solreTor.bBrowser.bDataColumn)__Usual.ToObject(__InternalSend(this.Browser, "getColumn", new __Symbol("LSTAT")));

            if (!Empty(new __Usual(oDCcb)))
            {
                oDCcb.ViewValueAs = new __Symbol("COMBOBOX");

                // Fixed mapping for the loan status using the same keys 0, 1 and 2 as
                // aAStatusBilder, so text and image stay consistent.
                oDCcb.ValueTransformList = new Array(new __Usual[] {
                    new Array(new __Usual[] { "verfügbar", 0 }),
                    new Array(new __Usual[] { "ausgeliehen", 1 }),
                    new Array(new __Usual[] { "vorgemerkt", 2 }) });

            }

        }

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual DeActivate
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual oEvent	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219

        // Mirrors Activate: the base runs first, then the same menu item id is disabled in the
        // owner's menu.
        base.DeActivate(oEvent);
        __InternalSend(IVarGet(__Usual.ToObject(this.Owner), "menu"), "disableItem", 24167);

        return __Usual._NIL;
    }

    /// <summary>
    /// Custom cell painting: when the cell value is a FabPaintLib image it is drawn into the
    /// event's device context at the top-left corner of the cell area. Any other value is left
    /// untouched here, and true is returned either way.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
    unsafe public override __Usual DrawValue
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual oEvent	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219
        __Usual oVal = IVarGet(__Usual.ToObject(oEvent), "Value");

        if (IsInstanceOfUsual(oVal, "FABPAINTLIB"))
        {
            FabPaintLib.FabPaintLib oDC = (FabPaintLib.FabPaintLib)__Usual.ToObject(oVal);

            // The event's Area is a raw pointer to a Win32 RECT, which is why this method is
            // unsafe; only its left and top fields are read.
            VO._winRECT* lpRect = (VO._winRECT*)(IntPtr)IVarGet(__Usual.ToObject(oEvent), "Area");

            oDC.ShowExDC((void*)(IntPtr)IVarGet(__Usual.ToObject(oEvent), "DeviceContext"), lpRect->left, lpRect->top);

        }

        return true;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oFocusChangeEvt" })]
    public override __Usual FocusChange
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual oFocusChangeEvt	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219
        bool lGotFocus = (bool) IVarGet(__Usual.ToObject(oFocusChangeEvt), "GotFocus");

        return __Usual._NIL;
    }

    /// <summary>
    /// Maps the record's LSTAT to its bitmap. AScan returns the 1-based position of the first pair
    /// whose key matches, or 0. For example, LSTAT 2 finds position 3 and returns
    /// aAStatusBilder[2][1], while an unknown value returns the status 0 image.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "oServer" })]
    public virtual __Usual GetAstatusImage
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual oServer	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219

        int nAStatus = (int) __InternalSend(oServer, "FIELDGET", new __Symbol("LSTAT"));

        // The codeblock's source text uses el[1] with 1-based X# notation, while the C# body reads
        // element [0]; both refer to the key of the pair.
        int nPos = (int) AScan(aAStatusBilder, new __Usual(new LambdaCodeblock(1,
            cbArgs => ((Array)ArgAt(cbArgs, 0))[0] == nAStatus, "{|el|el[1]==nAStatus}")));

        if (nPos != 0)
        {
            return ((Array)aAStatusBilder[nPos - 1])[1];
        }

        return ((Array)aAStatusBilder[0])[1];
    }

    /// <summary>
    /// Returns a bitmap for the cover column from a thumbnail file named after MNUMMER with the
    /// suffix "_t.jpg". When the thumbnail is missing but the full photo exists, the photo is
    /// scaled down once and saved as the thumbnail, so later paints only load the small file.
    /// Otherwise the fallback image from the program's pics folder is returned.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "oServer" })]
    public virtual __Usual GetImage
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual oServer	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219
        pdbFabPaintLib oPic = default!;

        string DatensatzFoto = "";

        string DatensatzFoto_klein = "";

        string DatensatzFoto_mittel = "";

        int nX = 0;

        int nY = 0;

        double nFactor = 0.0;

        string cFehlerCovergroß = "";

        cFehlerCovergroß = (string)(brirevex.Functions.GetGlobal(new __Symbol("DIR_MEDIA_PRG")) 
            + (__Usual)"pics\\keinCoverKlein.jpg");

        // The thumbnail path concatenates the DIR_MEDIENFOTOS global directly, so it relies on
        // that global ending in a path separator, whereas the full-size path below goes through
        // PathCorrect and adds one itself.
        DatensatzFoto_klein = (string) (brirevex.Functions.GetGlobal(new __Symbol("DIR_MEDIENFOTOS")) +
            (__Usual)AllTrim((string)__InternalSend(oServer, "FIELDGET", new __Symbol("MNUMMER"))) + (__Usual)"_t" + (__Usual)".jpg");

        DebOut("Servus");

        DatensatzFoto = (string) (brirevex.Functions.GetGlobal(new __Symbol("DIR_MEDIENFOTOS")) + 
            (__Usual)AllTrim((string)__InternalSend(oServer, "FIELDGET", new __Symbol("MNUMMER"))) + (__Usual)".jpg");

        if (!File(DatensatzFoto_klein))
        {
            DatensatzFoto_mittel = PathCorrect(brirevex.Functions.GetGlobal(new __Symbol("DIR_MEDIENFOTOS"))) + "\\" +
                AllTrim((string)__InternalSend(oServer, "FIELDGET", new __Symbol("MNUMMER"))) + ".jpg";

            if (!File(DatensatzFoto_mittel))
            {
                oPic = new pdbFabPaintLib(cFehlerCovergroß, this);

            }
            else
            {
                // Bild erzeugen (verkleinern)
                oPic = new pdbFabPaintLib(DatensatzFoto_mittel, this);
                // An unreadable image produces no thumbnail, and the later File test then falls
                // back to the default image.
                if (oPic.IsValid)
                {

                    // Aus ursprünglichen Datenerzeugen
                    nX = (int)oPic.Width;

                    nY = (int)oPic.Height;

                    // Ermitteln, wie der Faktor ist, damit das grössere Maß genau 70 wird
                    nFactor = (double)Max(nY, nX);

                    // Example: a 300x450 photo gives max 450 and a factor of 70/450 ≈ 0.1556, so
                    // 300 becomes 46.67, rounded to 47, and 450 becomes 70; the thumbnail is
                    // 47x70.
                    nFactor = (double)((__Float)70 / (__Float)nFactor);

                    // Anschliessend die 'fehlenden' / kleineren Masse neu skalieren.
                    nY = (int)(__Usual)Integer(Round((__Usual)(nY * nFactor), 0));

                    nX = (int)(__Usual)Integer(Round((__Usual)(nX * nFactor), 0));

                    oPic.ResizeBilinear(nX, nY);

                    oPic.SaveAsJPEG(DatensatzFoto_klein);

                }

            }

        }

        VO.Bitmap o = default!;

        // The thumbnail existence is re-checked here because the branch above may have just
        // created it.
        if (File(DatensatzFoto_klein))
        {
            o = getVOBitmap(DatensatzFoto_klein);

        }
        else
        {
            o = getVOBitmap(cFehlerCovergroß);

        }

        return new __Usual(o);
    }

    /// <summary>
    /// Loads an image from a fixed path, resizes it to 150x200, exports it as a BMP string and
    /// wraps it in a bBitmap built from that DIB string.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "oServer" })]
    unsafe public virtual __Usual GetImage_ALT
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual oServer	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219
        var pointers = new List<IntPtr>();

        string DatensatzFoto = "";

        string cString = "";

        string cFile = "";

        int result = 0;

        try
        {

            DatensatzFoto = "C:\\temp\\test.jpg";
            FabPaintLib.FabPaintLib oPic = new FabPaintLib.FabPaintLib(DatensatzFoto, this);
            //Bild skalieren
            oPic.ResizeBilinear(150, 200);

            oPic.AsStringFileFormat = "BMP";

            cString = (string)oPic.AsString;

            cFile = "C:\\temp\\test.bmp";

            bBitmap o = new bBitmap(bimgCreateBitmapFromDibString(0, cString));

            // String2Psz allocates unmanaged strings recorded in pointers, and the finally block
            // releases them whether or not an exception occurs.
            VOGUIClasses.Functions.DIBCreateFromFile(new __Psz(XSharp.Internal.CompilerServices.String2Psz(cFile, pointers)));

            return new __Usual(o);
        }
        finally
        {
            XSharp.Internal.CompilerServices.String2PszRelease(pointers);
        }
    }

    /// <summary>
    /// Loads both RTF text fields for the given media number; pshBearbeiten writes them back
    /// through setMedienTexte.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "MNummer" })]
    public virtual __Usual getMedienTexte
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual MNummer	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219

        this.oTPTABINHALT_VO.oDCrtfInhalt.Value = oDBTServer.GetMedienInhalt(MNummer);

        this.oTPTABINHALT_VO.oDCrtfKurzbeschreibung.Value = oDBTServer.GetMedienKurzbeschreibung(MNummer);

        return __Usual._NIL;
    }

    /// <summary>
    /// Same lookup as GetAstatusImage but keyed by MCODE. An unknown code returns the first pair,
    /// which is the unknown image when that file existed at load time, and an empty table returns
    /// NIL.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { "oServer" })]
    public virtual __Usual GetMedientypImage
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual oServer	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219
        int nMCode = (int) __InternalSend(oServer, "FIELDGET", new __Symbol("MCODE"));

        int nPos = (int) AScan(aMedienArtBilder, new __Usual(new LambdaCodeblock(1,
            cbArgs => ((Array)ArgAt(cbArgs, 0))[0] == nMCode, "{|el|el[1]==nMCode}")));

        if (nPos != 0)
        {
            return ((Array)aMedienArtBilder[nPos - 1])[1];
        }

        return ALen(aMedienArtBilder) > 0 ? ((Array)aMedienArtBilder[0])[1] : __Usual._NIL;	// ohne Bilder: leerer Platzhalter
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "MNummer" })]
    public virtual __Usual getSWoerter
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual MNummer	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219

        // Returns the keywords of the medium as produced by the keyword server; callers put the
        // result straight into the fixSWort text.
        return _oSWortServer.getSWoerter(MNummer);
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual GoBottom
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        // Moves the data server directly instead of calling the base navigation.
        __InternalSend(this.Server, "GoBottom");
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual GoTop
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        __InternalSend(this.Server, "GoTop");
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual LadeAStatusBilder
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        // The table is rebuilt from scratch on each call, so repeated calls do not accumulate
        // entries.
        aAStatusBilder = new Array();

        // Keys 0, 1 and 2 correspond to the files Leihstatus0.jpg to Leihstatus2.jpg in the pics
        // folder below DIR_MEDIA_PRG.
        AAdd(aAStatusBilder, new Array(new __Usual[] { 0, 
            new __Usual(getVOBitmap((string)(brirevex.Functions.GetGlobal(new __Symbol("DIR_MEDIA_PRG")) + 
                (__Usual)"\\pics\\Leihstatus0.jpg"))) }));

        AAdd(aAStatusBilder, new Array(new __Usual[] { 1, 
            new __Usual(getVOBitmap((string)(brirevex.Functions.GetGlobal(new __Symbol("DIR_MEDIA_PRG")) + 
                (__Usual)"\\pics\\Leihstatus1.jpg"))) }));

        AAdd(aAStatusBilder, new Array(new __Usual[] { 2, 
            new __Usual(getVOBitmap((string)(brirevex.Functions.GetGlobal(new __Symbol("DIR_MEDIA_PRG")) + 
                (__Usual)"\\pics\\Leihstatus2.jpg"))) }));

        return __Usual._NIL;
    }

    /// <summary>
    /// Builds aMedienArtBilder with one {MCODE, bitmap} pair per media code of type 'MC'. The
    /// preferred icon is a cached "&lt;text&gt;_t.jpg" file in DIR_MCODEPICS. When it is missing,
    /// the code's own picture file is scaled to 24x24 and saved under that name so the next run
    /// finds it, and when that picture is missing too the unknown image is used.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual LadeMedienArtBilder
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        pdbFabPaintLib oPic = default!;
 
        string DatensatzFoto = "";
 
        string Dateifoto = "";

        int nY = 0;
 
        int nX = 0;
 
        double nFactor = 0.0;

        VO.Bitmap o = default!;

        string cMTextNormiert = "";

        dbMCode oMCode = new dbMCode(__Usual._NIL, true, true);
        // The filter is set before GoTop so that iteration starts at the first media-code row and
        // skips K-code rows.
        oMCode.SetFilter("ART='MC'");

        oMCode.GoTop();

        aMedienArtBilder = new Array();

        string cFehlerCovergroß = (string)(brirevex.Functions.GetGlobal(new __Symbol("DIR_MCODEPICS")) + 
            (__Usual)"unbekannt_t.jpg");

        // The fallback entry with key -1 is added first only if its file exists, so position 1,
        // which the lookups fall back to, is either this image or the first real code's image.
        if (File(cFehlerCovergroß))
        {
            o = getVOBitmap(cFehlerCovergroß);

            AAdd(aMedienArtBilder, new Array(new __Usual[] { -1, new __Usual(o) }));

        }

        while (!(bool)oMCode.EoF)
        {
            // The display text of the code becomes part of a file name.
            cMTextNormiert = AllTrim((string)IVarGet(__Usual.ToObject(getMCode((int) oMCode.FIELDGET(new __Symbol("MCODE")))), 
                "cMText"));

            // Strips the characters that Windows does not allow in file names, so for example
            // "CD/DVD" becomes the file name "CDDVD_t.jpg".
            cMTextNormiert = StrTran(cMTextNormiert, "<", "");
            cMTextNormiert = StrTran(cMTextNormiert, ">", "");
            cMTextNormiert = StrTran(cMTextNormiert, ":", "");
            cMTextNormiert = StrTran(cMTextNormiert, "\"", "");
            cMTextNormiert = StrTran(cMTextNormiert, "/", "");
            cMTextNormiert = StrTran(cMTextNormiert, "\\", "");
            cMTextNormiert = StrTran(cMTextNormiert, "|", "");
            cMTextNormiert = StrTran(cMTextNormiert, "?", "");
            cMTextNormiert = StrTran(cMTextNormiert, "*", "");

            Dateifoto = (string)(brirevex.Functions.GetGlobal(new __Symbol("DIR_MCODEPICS")) + 
                (__Usual)cMTextNormiert + (__Usual)"_t.jpg");

            cFehlerCovergroß = (string)(brirevex.Functions.GetGlobal(new __Symbol("DIR_MCODEPICS")) + 
                (__Usual)"unbekannt_t.jpg");

            if (File(Dateifoto))
            {
                o = getVOBitmap(Dateifoto);

            }
            else
            {
                DatensatzFoto = (string)IVarGet(__Usual.ToObject(getMCode((int) oMCode.FIELDGET(new __Symbol("MCODE")))), "cBilddatei");

                if (!File(DatensatzFoto))
                {
                    o = getVOBitmap(cFehlerCovergroß);

                }
                else
                {
                    oPic = new pdbFabPaintLib(DatensatzFoto, this);

                    if (oPic.IsValid)
                    {
                        // Aus ursprünglichen Datenerzeugen
                        nY = (int)oPic.Height;

                        nX = (int)oPic.Width;

                        // Ermitteln, wie der Faktor ist, damit das grössere Maß genau 70 wird
                        nFactor = (double)Max(nY, nX);

                        nFactor = (double)((__Float)70 / (__Float)nFactor);

                        // Anschliessend die 'fehlenden' / kleineren Masse neu skalieren.
                        nY = (int)(__Usual)Integer(Round((__Usual)(nY * nFactor), 0));

                        nX = (int)(__Usual)Integer(Round((__Usual)(nX * nFactor), 0));

                        // The icon is stored at a fixed 24x24 size under Dateifoto, the same name
                        // the first branch checks, so the file acts as a cache for later runs.
                        oPic.ResizeBilinear(24, 24);

                        oPic.SaveAsJPEG(Dateifoto);

                    }

                    o = getVOBitmap(Dateifoto);

                }

            }

            // The key is read from the server field, so the pair matches the MCODE value that
            // GetMedientypImage later compares against.
            AAdd(aMedienArtBilder, new Array(new __Usual[] { oMCode.FIELDGET(new __Symbol("MCODE")), new __Usual(o) }));

            // Skip must stay inside the loop or EoF is never reached; the server is closed after
            // the last record.
            oMCode.Skip();

        }

        oMCode.Close();

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oControlEvent" })]
    public override __Usual ListBoxSelect
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual oControlEvent	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219
        VO.Control oControl = (VO.Control)__Usual.ToObject(IsNil(oControlEvent) 
            ? __Usual._NIL : IVarGet(__Usual.ToObject(oControlEvent), "Control"));

        base.ListBoxSelect(oControlEvent);

        AllTrim((string)__InternalSend(this.cmbIndex, "GetItem", 0));

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "kEvent", "uDescription" })]
    public override __Usual Notify
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 162,219

        int PCount__				= (args  != null)?args.Length:0;
        __Usual kEvent	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        __Usual uDescription	= (args?.Length ?? 0) >= 2 ? args[1] : __Usual._NIL; 
            #pragma warning restore 162,219
        __Usual xReturnValue = default!;

        // Base notification always runs first, and its result is returned unchanged on every path.
        xReturnValue = base.Notify(kEvent, uDescription);

        //Deine bei leerer Datenbank ist jeglicher Zugriff auf das  DataObject 'gefährlich'. Es wuerde RTE erzeugen.
        if (IVarGet(__Usual.ToObject(this.Server), "reccount") == 0)
        {
            return xReturnValue;
        }

        // Only event codes 3 to 5 trigger the record refresh below; any other code passes through
        // after the base call.
        if (kEvent >= 3 && kEvent <= 5)
        {
            string DatensatzFoto = "";
 
            string cRet = "";
 
            double nFactor = 0.0;
 
            string cString = "";

            // Window caption shows the title of the current record.
            this.Caption = "Medienkartei: " + Trim((string)__InternalSend(this.Server, "FIELDGET", new __Symbol("TITEL")));

            // Instances of the DTAMEDIEN_RECHERCHE class do not update cAlteMNummer, so the
            // renumbering check in pshBearbeiten depends on this assignment.
            if (!IsInstanceOf(this, "DTAMEDIEN_RECHERCHE") && !IsNil(this.Server))
            {
                cAlteMNummer = AllTrim((string)__InternalSend(this.Server, "FIELDGET", new __Symbol("MNUMMER")));

            }

            // Gruppe2 in den dlgStatistikGruppe sicherstellen, daß der Wert auch im DropDown vorhanden ist
            if (AScan((Array) oTPTABERWEITERTEANGABEN_VO.oDCGRUPPE2.RetValues, 
                AllTrim((string)this.FIELDGET(new __Symbol("GRUPPE2")))) == 0)
            {
                oTPTABERWEITERTEANGABEN_VO.oDCGRUPPE2.CurrentItemNo = 1;

            }

            // Any exception while reading ANTOLIN_ID or showing or hiding the button is only
            // logged, so the rest of the refresh still runs.
            try
            {
                if (!Empty(this.FIELDGET(new __Symbol("ANTOLIN_ID"))))
                {
                    this.oTPTABBASISANGABEN_VO.oCCpshAntolin.Show();

                }
                else
                {
                    this.oTPTABBASISANGABEN_VO.oCCpshAntolin.Hide();

                }

            }
            catch (Exception)
            {
                logWrite("Fehler beim Anzeigen des Antolin-Buttons");

            }

            // Only the visible tab is refreshed here; TabSelect does the same work when the user
            // switches tabs, so the two must be kept in step.
            if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABERWEITERTEANGABEN_VO"))
            {
                cString = (string)getSWoerter(__InternalSend(this.Server, "FIELDGET", new __Symbol("MNUMMER")));

                oTPTABERWEITERTEANGABEN_VO.oDCfixSWort.CurrentText = cString;

            }
            else if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABMEDIENRECHNUNGEN"))
            {
                cRet = (string)__InternalSend(this.Server, "fieldget", new __Symbol("MNUMMER"));

                // The tab's embedded browser server is filtered to rows whose MNUMMER equals the
                // trimmed number of the current record, then redrawn.
                __InternalSend(((VO.Control)this.oTPTABMEDIENRECHNUNGEN.oDCbrwRechnungen).Server, "SetFilter", 
                    "MNUMMER='" + AllTrim(cRet) + "'");

                this.oTPTABMEDIENRECHNUNGEN.oDCbrwRechnungen.Refresh();

            }
            else if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABMEDIENERGAENZUNGEN"))
            {
                cRet = (string)__InternalSend(this.Server, "fieldget", new __Symbol("MNUMMER"));

                __InternalSend(((VO.Control)this.oTPTABMEDIENERGAENZUNGEN.oDCbrwRechnungen).Server, "SetFilter", 
                    "MNUMMER='" + AllTrim(cRet) + "'");

                this.oTPTABMEDIENERGAENZUNGEN.oDCbrwRechnungen.Refresh();

            }

            // Texts and remark are reloaded on every record change, whichever tab is visible.
            getMedienTexte(__InternalSend(this.Server, "FIELDGET", new __Symbol("MNUMMER")));

            this.oTPTABINTERNEBEMERKUNGEN_VO.oDCrtfBemerkung.Value = __InternalSend(this.Server, "FIELDGET", new __Symbol("BEMERKUNG"));

            if ((bool) __InternalSend(this.Server, "fieldget", new __Symbol("PRAESENZ")))
            {
                oTPTABBASISANGABEN_VO.oDCicoIstPraesenz.Show();

            }
            else
            {
                oTPTABBASISANGABEN_VO.oDCicoIstPraesenz.Hide();

            }

            DatensatzFoto = (string)(brirevex.Functions.GetGlobal(new __Symbol("DIR_MEDIENFOTOS")) + 
                (__Usual)AllTrim((string)__InternalSend(this.Server, "FIELDGET", new __Symbol("MNUMMER"))) + (__Usual)".jpg");

            // cBilddatei receives the per-record photo path even when that file does not exist;
            // the fallback below changes only the image control.
            this.cBilddatei = DatensatzFoto;

            // The photo and the list refreshes run only in form view and only when the
            // USEFOTOINMKARTEI global is true.
            if ((__Symbol)this.CurrentView == new __Symbol("FORMVIEW") && brirevex.Functions.GetGlobal(new __Symbol("USEFOTOINMKARTEI")) == true)
            {
                if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABBASISANGABEN_VO"))
                {
                    // Without a photo of its own the record shows the large picture of its media
                    // code instead.
                    if (!File(DatensatzFoto))
                    {
                        DatensatzFoto = (string)IVarGet(__Usual.ToObject(getMCode((int) __InternalSend(this.Server, "fieldget", new __Symbol("MCODE")))), "cBilddateiGross");

                    }

                    this.oTPTABBASISANGABEN_VO.oDCimgFoto.FileName = DatensatzFoto;

                    this.oTPTABBASISANGABEN_VO.oDCimgFoto.ToolTipText = DatensatzFoto;

                    if (nFactor == 0)
                    {
                        nFactor = 1;

                    }

                    this.oTPTABBASISANGABEN_VO.oDCimgFoto.Show();

                }

                if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABLINKS_VO"))
                {
                    // Hyperlinks, loan history and reservations are loaded only while their tab is
                    // visible.
                    RefreshHyperLinkListView();

                }

                if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABLEIHHISTORIEMEDIUM"))
                {
                    this.oTPTABLEIHHISTORIEMEDIUM.oDClivMedienHistory.UpdateListView(
                        AllTrim((string)__InternalSend(this.Server, "FIELDGET", new __Symbol("MNUMMER"))));

                }

                if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABVORMERKUNGENMEDIUM"))
                {
                    this.oTPtabVormerkungenMedium.oDClivVormerkungen.UpdateListView(
                        AllTrim((string)__InternalSend(this.Server, "FIELDGET", new __Symbol("MNUMMER"))));

                }

            }

        }

        return xReturnValue;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual pshAbbrechen
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        // A new record gets the number from the form written to the server and committed before
        // the base cancel runs, so the record keeps that number.
        if (lNeuerDatensatz == true)
        {
            __InternalSend(this.Server, "FIELDPUT", new __Symbol("MNUMMER"), AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCMNUMMER.CurrentText));

            this.Commit();

        }

        // Leaving edit mode disables the buttons that pshBearbeiten enabled on entering it.
        if ((bool)this.lBearbeitenModus)
        {
            this.oTPTABBASISANGABEN_VO.oCCpshInternetComplete.Disable();

            __InternalSend(this.oTPTABBASISANGABEN_VO._pshShowVerlage, "Disable");
        }

        base.pshAbbrechen();

        return __Usual._NIL;
    }

    /// <summary>
    /// One button toggles between edit and save, chosen by its caption. With the caption
    /// "&amp;Speichern" the form is validated and saved, and the edit buttons are disabled. With
    /// any other caption the edit buttons are enabled. A failed check returns false before
    /// base.pshBearbeiten, so the form stays in edit mode with focus on the faulty field.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual pshBearbeiten
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        string MNummer = "", cMNummerAlt = "";

        // Inexact X# string comparison against the save caption, which contains an accelerator
        // ampersand.
        if (__Usual.__InexactEquals(((VO.Control)oCCpshBearbeiten).Caption, "&Speichern"))
        {
            MNummer = AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCMNUMMER.CurrentText);

            cMNummerAlt = cAlteMNummer;

            if (Empty(MNummer))
            {
                FehlerBox("Die Mediennummer darf nicht leer sein!");

                this.oTPTABBASISANGABEN_VO.oDCMNUMMER.SetFocus();

                return false;

            }

            // The duplicate-signature warning is optional and controlled by the
            // DOPPELTESIGNATURENWARNEN global.
            if ((bool)brirevex.Functions.GetGlobal(new __Symbol("DOPPELTESIGNATURENWARNEN")))
            {
                if ((bool)__InternalSend(this.Server, "existiertSignatur", AllTrim((string)this.oTPTABBASISANGABEN_VO.oDCSIG.CurrentText)))
                {
                    string cMsg = "Achtung! Signatur mit demselben Namen existiert! Betätigen Sie 'Ja' "
                        + "zum Fortsetzen oder 'Nein' zum Ändern.";

                    // Answering No (false) cancels the save and moves focus back to the signature
                    // field.
                    if (FabMessageYesNo(cMsg, "Doppelte Signatur", 2) == false)
                    {
                        this.oTPTABBASISANGABEN_VO.oDCSIG.SetFocus();

                        return false;

                    }

                }

            }

            // Validity and duplicate checks run only when the number differs from the one loaded
            // by Notify; for example, "A100" edited to "A101" is checked, while unchanged "A100"
            // is not.
            if (cMNummerAlt != MNummer)
            {
                if (!(bool)__InternalSend(this.Server, "istMNummerGueltig", MNummer))
                {
                    FehlerBox("Die Mediennummer entspricht nicht den Vorgaben. "
                        + "Entweder haben Sie eine Prüfziffer aktiviert, oder die Länge der "
                        + "Mediennummer ist nicht korrekt. Bitte korrigieren Sie.");

                    this.oTPTABBASISANGABEN_VO.oDCMNUMMER.SetFocus();

                    return false;

                }

                if (__InternalSend(this.Server, "istDuplikatVorhanden", MNummer) == true)
                {
                    FehlerBox("Die Mediennummer ist bereits schon vergeben. Bitte korrigieren Sie.");

                    this.oTPTABBASISANGABEN_VO.oDCMNUMMER.SetFocus();

                    return false;

                }

                int iRecNo = (int)__InternalSend(this.Server, "fieldget", new __Symbol("RECID"));

                // Moves off the record and back onto it before the bookmark is read.
                this.Skip(1);

                this.Skip(-1);

                __Usual  nBookMark = IVarGet(__Usual.ToObject(this.Server), "Bookmark");

                // The rename changes every medien row with the old number in one SQL statement;
                // both values are quoted with doubled single quotes by EscapeSqlText.
                adoExec("UPDATE medien set MNUMMER='" + EscapeSqlText(AllTrim(MNummer)) + "' WHERE MNUMMER='" 
                    + EscapeSqlText(AllTrim(cMNummerAlt)) + "'");

                // Requery reloads the data, the saved bookmark puts the cursor back on the same
                // record, and Notify(3) refreshes the form and stores the new number in
                // cAlteMNummer.
                __InternalSend(this.Server, "Requery");

                IVarPut(__Usual.ToObject(this.Server), "Bookmark", nBookMark);

                this.Notify(3);

            }

            string cVerlag = AllTrim((string)oTPTABBASISANGABEN_VO.oDCVERLAG.CurrentText);

            // The remark is written before the commit so it is saved together with the record.
            __InternalSend(this.Server, "fieldput", new __Symbol("BEMERKUNG"), this.oTPTABINTERNEBEMERKUNGEN_VO.oDCrtfBemerkung.Value);

            __InternalSend(this.Server, "commit");

            // Texts are stored under MNummer, which after a rename is already the new number.
            oDBTServer.setMedienTexte(MNummer, this.oTPTABINHALT_VO.oDCrtfInhalt.Value, 
                this.oTPTABINHALT_VO.oDCrtfKurzbeschreibung.Value);

            if (lNeuerDatensatz == true)
            {
                cMNummerAlt = MNummer;

                // A new record's number is written as LastMNUM in section Schalter of the ini file
                // named by the BRASAZO_GLOBAL_INI global, and the new-record flag is cleared.
                var oIni = new IniFile(brirevex.Functions.GetGlobal(new __Symbol("BRASAZO_GLOBAL_INI")));

                oIni.WriteString("Schalter", "LastMNUM", cMNummerAlt);

                lNeuerDatensatz = false;

            }

            this.oTPTABBASISANGABEN_VO.oCCpshInternetComplete.Disable();

            __InternalSend(this.oTPTABBASISANGABEN_VO._pshShowVerlage, "Disable");

            this.oTPTABINTERNEBEMERKUNGEN_VO.oCCpshNeu.Disable();

            this.oTPTABERWEITERTEANGABEN_VO.oCCpshSWortAendern.Disable();

            this.oTPTABLINKS_VO.oCCpshBearbeiteLink.Disable();

            this.oTPTABLINKS_VO.oCCpshDeleteHyperlink.Disable();

            this.oTPTABLINKS_VO.oCCpshNewHyperlink.Disable();

            this.oTPtabVormerkungenMedium.oCCpshVormerkungLoeschen.Disable();

            this.oTPTABBASISANGABEN_VO.oCCpshDruckeBarcode.Enable();

            // Asks the server to stamp the time of last change after all writes.
            __InternalSend(this.Server, "updateLetzteAenderung");

        }
        else
        {
            this.oTPTABBASISANGABEN_VO.oCCpshInternetComplete.Enable();

            __InternalSend(this.oTPTABBASISANGABEN_VO._pshShowVerlage, "Enable");

            this.oTPTABINTERNEBEMERKUNGEN_VO.oCCpshNeu.Enable();

            this.oTPTABERWEITERTEANGABEN_VO.oCCpshSWortAendern.Enable();

            this.oTPTABLINKS_VO.oCCpshBearbeiteLink.Enable();

            this.oTPTABLINKS_VO.oCCpshDeleteHyperlink.Enable();

            this.oTPTABLINKS_VO.oCCpshNewHyperlink.Enable();

            this.oTPtabVormerkungenMedium.oCCpshVormerkungLoeschen.Enable();

            this.oTPTABBASISANGABEN_VO.oCCpshDruckeBarcode.Enable();

        }

        // Runs on both paths once validation has passed; afterwards the hyperlink and history
        // lists are enabled in either mode.
        base.pshBearbeiten();

        this.oTPTABLINKS_VO.oDClivHyperlinks.Enable();

        this.oTPTABLEIHHISTORIEMEDIUM.oDClivMedienHistory.Enable();

        // While a filter is active in edit mode, the media number cannot be edited.
        if ((bool)this.lBearbeitenModus && filterGesetzt == true)
        {
            this.oTPTABBASISANGABEN_VO.oDCMNUMMER.ReadOnly = true;
        }

        return true;
    }

    /// <summary>
    /// Fetches covers for all selected browser rows. The selection is stored in the browser
    /// server's aSelection. When reading it throws, the current record's RECNO alone is used. Each
    /// row is visited with goto, passed to completeBookCover with the flag true, and counted as
    /// found or not found. A progress dialog shows the counts, and a summary box follows at the
    /// end.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    unsafe public virtual __Usual pshMarkierteBuchcoverSuchen
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        VOWin32APILibrary.Functions.SetCursor(
            VOWin32APILibrary.Functions.LoadCursor((void*)IntPtr.Zero, new __Psz((IntPtr)VOWin32APILibrary.Functions.IDC_WAIT)));

        __Usual oBrowserServer = IVarGet(__Usual.ToObject(this.Browser), "server");

        try
        {
            IVarPut(__Usual.ToObject(oBrowserServer), "aSelection", this.getSelectedRowArray());
        }
        catch (Exception)
        {
            IVarPut(__Usual.ToObject(oBrowserServer), "aSelection", new Array(new __Usual[] { IVarGet(__Usual.ToObject(this.Server), "RECNO") }));
        }
        
        dlgPSProgress dlg = new dlgPSProgress(this.Owner);

        dlg.Caption = "Buchcover werden gesucht...";

        dlg.Cancel = true;

        // The dialog is sized by the number of selected rows.
        dlg.Count = ALen((Array)IVarGet(__Usual.ToObject(oBrowserServer), "aSelection"));

        dlg.Update(1, "0 Buchcover geladen");

        dlg.Show(3);

        int iOK = 0;

        int iNotOK = 0;

        int x = 0;

        // ALen is evaluated on each pass, and the loop runs from 1 to the number of selected rows,
        // using x - 1 for the 0-based C# index.
        for (x = 1; x <= ALen((Array)IVarGet(__Usual.ToObject(oBrowserServer), "aSelection")); x++)
        {
            __InternalSend(oBrowserServer, "goto", ((Array)IVarGet(__Usual.ToObject(oBrowserServer), "aSelection"))[x - 1]);

            // ISBN and number are read from the browser server's current row, not from the form
            // controls.
            string tmpISBN = AllTrim((string)__InternalSend(oBrowserServer, "Fieldget", new __Symbol("ISBN")));

            string tmpMNummer = AllTrim((string)__InternalSend(oBrowserServer, "Fieldget", new __Symbol("MNUMMER")));

            if ((bool)completeBookCover(tmpISBN, tmpMNummer, true))
            {
                iOK ++;

            }
            else
            {
                iNotOK ++;

            }

            __InternalSend(this.Server, "notify", 3);

            // Runs the message loop between records so the progress dialog can repaint while the
            // loop is busy.
            VOGUIClasses.Functions.ApplicationExec(1);

            dlg.Update(x, NTrim(x) + " Titel verarbeitet.\r\nGefunden: " + AllTrim(Str(iOK))
                + "\r\nNicht gefunden: " + AllTrim(Str(iNotOK)));

        }
        dlg.EndDialog();

        // The selection is cleared on this.Server after the run.
        IVarPut(__Usual.ToObject(this.Server), "aSelection", new Array());

        FehlerBox(" Titel verarbeitet.\r\nGefunden: " + AllTrim(Str(iOK)) 
            + "\r\nNicht gefunden: " + AllTrim(Str(iNotOK)));

        return __Usual._NIL;
    }

    /// <summary>
    /// Same selection and progress loop as pshMarkierteBuchcoverSuchen, but each row is completed
    /// through completeRecordWithInternetData(true). That method reads ISBN and number from the
    /// form controls rather than from oBrowserServer. On success the record is committed and its
    /// RTF texts are sent to the server's SetMedientexte.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    unsafe public virtual __Usual pshMarkierteOnlineErgaenzen
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        VOWin32APILibrary.Functions.SetCursor(
            VOWin32APILibrary.Functions.LoadCursor((void*)IntPtr.Zero, new __Psz((IntPtr)VOWin32APILibrary.Functions.IDC_WAIT)));

        __Usual oBrowserServer = IVarGet(__Usual.ToObject(this.Browser), "server");

        try
        {
            IVarPut(__Usual.ToObject(oBrowserServer), "aSelection", this.getSelectedRowArray());
        }
        catch (Exception)
        {
            IVarPut(__Usual.ToObject(oBrowserServer), "aSelection", new Array(new __Usual[] { IVarGet(__Usual.ToObject(this.Server), "RECNO") }));
        }

        dlgPSProgress dlg = new dlgPSProgress(this.Owner);

        dlg.Caption = "Buchdaten und Buchcover werden ergänzt...";

        dlg.Cancel = true;

        dlg.Count = ALen((Array)IVarGet(__Usual.ToObject(oBrowserServer), "aSelection"));

        dlg.Update(1, "0 Buchdaten/Buchcover ergänzt");

        dlg.Show(3);

        int iOK = 0;

        int iNotOK = 0;

        int x = 0;
        for (x = 1; x <= ALen((Array)IVarGet(__Usual.ToObject(oBrowserServer), "aSelection")); x++)
        {
            __InternalSend(oBrowserServer, "goto", ((Array)IVarGet(__Usual.ToObject(oBrowserServer), "aSelection"))[x - 1]);
            // Messages are suppressed so that a failing record only increments the not-found
            // counter instead of stopping the loop with an error box.
            if ((bool)completeRecordWithInternetData(true))
            {
                iOK ++;

                __InternalSend(this.Server, "commit");

                __InternalSend(this.Server, "SetMedientexte", this.oTPTABBASISANGABEN_VO.oDCMNUMMER.CurrentText,
                    this.oTPTABINHALT_VO.oDCrtfInhalt.Value, this.oTPTABINHALT_VO.oDCrtfKurzbeschreibung.Value);

            }
            else
            {
                iNotOK ++;

            }

            __InternalSend(this.Server, "notify", 3);

            dlg.Update(x, NTrim(x) + " Titel verarbeitet.\r\nGefunden: " + AllTrim(Str(iOK))
                + "\r\nNicht gefunden: " + AllTrim(Str(iNotOK)));

        }
        dlg.EndDialog();

        IVarPut(__Usual.ToObject(this.Server), "aSelection", new Array());

        FehlerBox(" Titel verarbeitet.\r\nGefunden: " + AllTrim(Str(iOK)) 
            + "\r\nNicht gefunden: " + AllTrim(Str(iNotOK)));

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual QueryClose
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual oEvent	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219
        bool lRet = false;

        // The current RECID is kept in the LASTMRECNO global even when closing is refused.
        brirevex.Functions.AddGlobal(new __Symbol("LASTMRECNO"), __InternalSend(this.Server, "fieldget", new __Symbol("RECID")));

        lRet = (bool) base.QueryClose(oEvent);

        // The keyword and text servers are closed only when the base allows the window to close.
        if (lRet == true)
        {
            this._oSWortServer.Close();

            this.oDBTServer.Close();
        }

        // This runs whether or not lRet is true.
        if ((bool)brirevex.Functions.GetGlobal(new __Symbol("SHOWMEDIENKARTEIRECHNUNGENLIEFERUNGEN")))
        {
            // Statt nur zu hiden, muss auch das QueryClose für die Menüs gerufen werden
            this.oTPTABMEDIENERGAENZUNGEN.QueryClose(oEvent);

            this.oTPTABMEDIENRECHNUNGEN.QueryClose(oEvent);

        }

        return lRet;
    }

    /// <summary>
    /// Rebuilds the hyperlink list view of the current record from the HYPERLINKS table. Each item
    /// shows the description, or the link itself when the description is empty. The item also
    /// carries the link and the RECID as hidden values, and its icon is the one associated with the
    /// link.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual RefreshHyperLinkListView
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        string cItemText = "";

        string cItemFilename = "";

        VO.ListViewItem oLI = default!;

        VO.ImageList oIL = default!;

        string cMNummer = "";

        int nCount = 1;

        cMNummer = AllTrim((string)__InternalSend(this.Server, "FIELDGET", new __Symbol("MNUMMER")));

        this.oTPTABLINKS_VO.oDClivHyperlinks.DeleteAll();

        Array aItems = new Array();

        // A new image list of 32x32 icons is created on every refresh and set as both the large
        // and the small image list.
        oIL = new VO.ImageList(10, new __Usual(new VO.Dimension(32, 32)), __Usual._NIL, 33);

        this.oTPTABLINKS_VO.oDClivHyperlinks.LargeImageList = new __Usual(oIL);

        this.oTPTABLINKS_VO.oDClivHyperlinks.SmallImageList = new __Usual(oIL);

        psAdoRecordSet oQuery = default!;

        string cBeschreib = "";

        // The media number is escaped by doubling single quotes before it is placed into the SQL
        // text.
        oQuery = (psAdoRecordSet)__Usual.ToObject(getRecordset("SELECT * FROM HYPERLINKS where MNUMMER='" 
            + EscapeSqlText(cMNummer) + "'"));

        if (oQuery.RecordCount > 0)
        {
            while ( ! oQuery.EOF)
            {
                oLI = new VO.ListViewItem();

                cItemFilename = AllTrim((string)oQuery.FieldGet(new __Symbol("HYPERLINK")));

                cBeschreib = AllTrim((string)oQuery.FieldGet(new __Symbol("BESCHREIB")));

                if (Empty(cBeschreib))
                {
                    oLI.SetText(cItemFilename, new __Symbol("HYPERLINKS"));

                }
                else
                {
                    oLI.SetText(cBeschreib, new __Symbol("HYPERLINKS"));

                }

                // 'Versteckte' Informationen
                oLI.SetValue(cItemFilename, new __Symbol("LINK"));

                oLI.SetValue(oQuery.FieldGet(new __Symbol("RECID")), new __Symbol("HYPERLINKS"));

                // ImageListe mit 'den' Icon versorgen und den Index setzen
                oIL.Add(new __Usual(GetAssociatedIcon(cItemFilename, true)));

                // nCount starts at 1 and rises with each added icon, so each item points at the
                // icon added in the same pass.
                oLI.ImageIndex = nCount;

                this.oTPTABLINKS_VO.oDClivHyperlinks.AddItem(new __Usual(oLI));

                oQuery.MoveNext();

                nCount ++;
            }
        }

        return __Usual._NIL;
    }

    /// <summary>
    /// Builds a query that joins finished loans from history with open loans whose status is 1 or 3
    /// from ausleih, both with dates formatted dd.MM.yyyy and newest first, and passes it to
    /// dbQuery under the name HISTORY_MEDIEN.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual RefreshLeihhistorieListView_DEPRECATED
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        string cMNummer = "";

        string cSql = "";

        cMNummer = (string)__InternalSend(this.Server, "Fieldget", new __Symbol("MNUMMER"));

        cSql = "(select b.BNUMMER as 'BNummer', b.nachname as 'Nachname', b.vorname as 'Vorname', "
            + "FORMAT(h.adatum, 'dd.MM.yyyy') as 'ADATUM', FORMAT(h.rdatum, 'dd.MM.yyyy') as 'RDATUM' from "
            + "history h join benutzer b on h.bnummer=b.bnummer where h.MNUMMER='" + EscapeSqlText(cMNummer) 
            + "')  union all (select b.BNUMMER as 'BNummer', b.nachname as 'Nachname', b.vorname as "
            + "'Vorname', FORMAT(a.adatum, 'dd.MM.yyyy') as 'ADATUM', FORMAT(a.rdatum, 'dd.MM.yyyy') as "
            + "'RDATUM' from ausleih a join benutzer b on a.bnum=b.bnummer where a.mnum='" + EscapeSqlText(cMNummer)
            + "' AND (a.astatus=1 or a.astatus=3))  order by 'ADATUM' desc;";

        new dbQuery(cSql, "HISTORY_MEDIEN");
        return __Usual._NIL;
    }

    /// <summary>
    /// Builds a query over ausleih rows of this medium with status 2 or 4, labelled 'vorgemerkt'
    /// for status 2 and 'abholbereit' otherwise, and passes it to dbQuery under the name
    /// Vormerkungen.
    /// </summary>
    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual RefreshVormerkungenListView_DEPRECATED
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        string cMNummer = "";

        string cSql = "";

        cMNummer = (string)__InternalSend(this.Server, "Fieldget", new __Symbol("MNUMMER"));

        cSql = "select b.BNUMMER as 'BNummer', b.nachname as 'Nachname', b.vorname as 'Vorname', "
            + "FORMAT(a.adatum, 'dd.MM.yyyy') as 'Vormerkdatum', iif(astatus=2, 'vorgemerkt', "
            + "'abholbereit') AS 'Status', MNum as 'MNummer', astatus from ausleih a join  benutzer b on "
            + "a.bnum=b.bnummer where a.mnum='" + EscapeSqlText(cMNummer) 
            + "' AND (a.astatus=2 or a.astatus=4)  order by 'Vormerkdatum' desc;";

        new dbQuery(cSql, "Vormerkungen");

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "hWnd" })]
    public override __Usual SetFocus
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual hWnd	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219
        // Ignores hWnd and forwards focus to the current control of the visible tab page.
        __Usual oCurrentControl = __InternalSend(IVarGet(__Usual.ToObject(this.oDCtabControl.CurrentPage), "CurrentControl"),
            "SetFocus");

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual showVerlage
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        // Outside edit mode nothing happens; in edit mode the publisher dialog is shown, and focus
        // then returns to the publisher field.
        if ((bool)this.lBearbeitenModus)
        {
            dlgVerlag dlg = new dlgVerlag(new __Usual(this));

            dlg.Show(3);

            this.oTPTABBASISANGABEN_VO.oDCVERLAG.SetFocus();
        }

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual SkipagadPrevious
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        // Moves to the previous record through the base navigation.
        base.SkipPrevious();

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual SkipNext
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        base.SkipNext();

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual SkipPage
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        // Moves one record forward through base.SkipNext, the same step SkipNext takes.
        base.SkipNext();

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public override __Usual SkipPrevious
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        base.SkipPrevious();

        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual TabSelect
        (
        [System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args
    )
    {
        #pragma warning disable 219
        __Usual oEvent	= (args?.Length ?? 0) >= 1 ? args[0] : __Usual._NIL; 
        #pragma warning restore 219

        // Base tab switching runs first; then the newly selected page is filled with data of the
        // current record. The invoice tab is refreshed through Notify(3), which applies its
        // MNUMMER filter.
        base.TabSelect(oEvent);

        if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABERWEITERTEANGABEN_VO"))
        {
            // Setzen der "erweiterten Ansicht"
            this.oTPTABERWEITERTEANGABEN_VO.oDCfixSWort.CurrentText = getSWoerter(__InternalSend(this.Server, "FIELDGET", new __Symbol("MNUMMER")));

        }
        else if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABINHALT_VO"))
        {

        }
        else if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABLINKS_VO"))
        {
            RefreshHyperLinkListView();

        }
        else if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABLEIHHISTORIEMEDIUM"))
        {
            this.oTPTABLEIHHISTORIEMEDIUM.oDClivMedienHistory.UpdateListView(
                __InternalSend(this.Server, "fieldget", new __Symbol("MNUMMER")));

        }
        else if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABVORMERKUNGENMEDIUM"))
        {
            this.oTPtabVormerkungenMedium.oDClivVormerkungen.UpdateListView(
                __InternalSend(this.Server, "fieldget", new __Symbol("MNUMMER")));

        }
        else if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABINTERNEBEMERKUNGEN_VO"))
        {
            this.oTPTABINTERNEBEMERKUNGEN_VO.refreshdropdown();

        }
        else if ((__Symbol)oDCtabControl.SelectedTab == new __Symbol("TABMEDIENRECHNUNGEN"))
        {
            this.Notify(3);

        }

        return __Usual._NIL;
    }

    private static __Usual ArgAt(__Usual[] cbArgs, int index)
    {
        // Returns the argument at a 0-based position, or NIL when the array is null or too short,
        // so codeblocks called with fewer arguments do not throw.
        return (cbArgs != null && cbArgs.Length > index) ? cbArgs[index] : __Usual._NIL;
    }

    private static string EscapeSqlText(string value)
    {
        // Doubles single quotes for SQL string literals and turns null into ""; for example,
        // O'Brien becomes O''Brien.
        return value == null ? "" : value.Replace("'", "''");
    }

    /// <summary>
    /// Adapts a C# delegate to the X# Codeblock type so that browser columns and AScan can evaluate
    /// it. The parameter count goes to the base class, and the source text is kept only for
    /// display.
    /// </summary>
    private sealed class LambdaCodeblock : XSharp.Codeblock
    {
        private readonly Func<__Usual[], __Usual> body;
        private readonly string source;

        public LambdaCodeblock(int paramCount, Func<__Usual[], __Usual> body, string source) : base(paramCount)
        {
            this.body = body;
            this.source = source;
        }

        public override __Usual Eval(params __Usual[] cbArgs)
        {
            // A null argument list is replaced by an empty array, so the body always receives an
            // array and ArgAt supplies NIL for missing items.
            return this.body(cbArgs ?? new __Usual[0]);
        }

        public override string ToString()
        {
            // Returns the X#-style source text of the block, such as "{|el|el[1]==nMCode}",
            // instead of the type name.
            return this.source;
        }
    }

}
}

/*
 * Adds display metadata and sorting to an ADO-backed query server. AssignNiceColumnNames reads the
 * field structure, looks up each field name in a fixed alias table and rebuilds fieldArray with
 * one entry per field. Each entry holds the field's structure values plus a readable label and two
 * flags. SetOrder re-sorts the recordset by the given string and then calls Refresh.
 */
using System;
using System.Windows.Forms;
using XSharp;
using VO;
using Functions = XSharp.RT.Functions;
using XSharp.Internal;
using ps_biblio_library;
using brirevex;

public partial class dbQuery : psAdoServer
{
    #region VOPRoperties
    /// <summary>
    /// Backing value for cAlternateServerName; the property has no setter, so only this field holds
    /// the value.
    /// </summary>
    protected string? _cAlternateServerName;
    protected string? cFilter;

    public virtual __Usual cAlternateServerName
    {
        get
        {
            return _cAlternateServerName;
        }
    }
    #endregion

    #region VOMethods
    [ClipperCallingConvention(new string[] { })]

    public virtual __Usual AssignNiceColumnNames(params __Usual[] a)

    {
        var cFieldname = "";
        __Array aDBStruct;
        aDBStruct = (__Array)this.DBStruct;
        // Each row is {field name, label, show flag, group flag}. Lookups match the first column
        // case-insensitively and take the first matching row, so for LFREQ2, which appears twice,
        // "Ausleihen gesamt" wins over the later row.
        __Array fieldNamesAlias = new __Array() {
            new __Array {"MNUMMER", "M-Nr.", true, true},
            new __Array {"BNUMMER", "B-Nr.", true, true},
            new __Array {"SIG", "Signatur" , true, true},
            new __Array {"AUTOR", "Autor", true, true},
            new __Array {"TITEL", "Titel", true, true},
            new __Array {"UTITEL", "Untertitel", true, true},
            new __Array {"BAND", "Zusatz", true, true},
            new __Array {"VERLAG", "Verlag", true, true},
            new __Array {"EJAHR", "Erscheinungsjahr", true, true},
            new __Array {"SZAHL", "Seitenzahl", true, true},
            new __Array {"ISBN", "ISBN", true, true},
            new __Array {"ZWST", "Zwst.-Nr.", false, false},
            new __Array {"STANDORT", "Standort", true, true},
            new __Array {"ZUDATUM", "Zugangsdatum", true, true},
            new __Array {"PREIS", "Preis", true, true},
            new __Array {"LDATUM", "letzte Ausleihe", true, true},
            new __Array {"GRUPPE1", "Sachgru ID", false, false},
            new __Array {"GRUPPE2", "Statgru ID", false, false},
            new __Array {"LALTER", "Lesealter ID", false, false},
            new __Array {"SPRACHE", "Sprache ID", false, false},
            new __Array {"ZUSTAND", "Zst.-ID", false, false},
            new __Array {"ZULETZT", "letzte Ausleihe", true, true},
            new __Array {"MCODE", "MCode-ID", false, false},
            new __Array {"KCODE", "KCode-ID", false, false},
            new __Array {"LSTAT", "Ausleihstatus", false, false},
            new __Array {"LFREQ", "Ausleihen dieses Jahr", true, true},
            new __Array {"SWORT", "markiert", true, true},
            new __Array {"ETATNR", "Etat-Nr.", true, true},
            new __Array {"LFREQ2", "Ausleihen gesamt", true, true},
            new __Array {"AUFLAGE", "Auflage", true, true},
            new __Array {"EXEMPLAR", "Exemplar", true, true},
            new __Array {"BEMERKUNG", "Bemerkung", true, true},
            new __Array {"BANDNR", "Band-Nr.", true, true},
            new __Array {"ZWSTNAME", "Zweigstelle", true, true},
            new __Array {"SACHGRUPPE", "Sachgruppe", true, true},
            new __Array {"STATGRUPPE", "Statistikgruppe", true, true},
            new __Array {"LESEALTER", "Lesealter", true, true},
            new __Array {"MEDIENART", "Medienart", true, true},
            new __Array {"KNTRLCODE", "Kontrollcode", true, true},
            new __Array {"ZSTBESCHR", "Zustand", true, true},
            new __Array {"SPRBESCHR", "Sprache", true, true},
            new __Array {"KURZBESCHR", "Kurzbeschreibung", true, true},
            new __Array {"INHALT", "Inhaltsangabe", true, true},
            new __Array {"AUS_FREQ", "Anzahl Ausleihen", true, true},
            new __Array {"LFREQ2", "Anzahl Ausleihen (gesamt)", true, true},
            new __Array {"NACHNAME", "Nachname", true, true},
            new __Array {"VORNAME", "Vorname", true, true},
            new __Array {"USERNAME", "Benutzername", true, true},
            new __Array {"STUFE", "Anwenderstufe", false, false},
            new __Array {"RECID", "Satz-ID", false, false},
            new __Array {"RDATUM", "Rückgabedatum", true, false},
            new __Array {"ADATUM", "Ausleihdatum", true, false},
            new __Array {"PRAESENZ", "Präsenzbestand", true, true},
            new __Array {"SWOERTER", "Schlagwörter", true, true}
        };

        bool show = false;
        bool group;
        var cNewName = "";
        // fieldArray is replaced on every call, so calling the method again rebuilds the entries
        // rather than appending to old ones.
        fieldArray = new __Array();
        // The counter runs 1-based like the runtime arrays, so each access uses i - 1 against the
        // zero-based indexer.
        for (int i = 1; i <= aDBStruct.Length; i++)
        {
            cFieldname = (string)(aDBStruct[i - 1])[0];
            //get the fieldName
            var ascanVal = (int)Functions.AScan(fieldNamesAlias,
                new CodeBlock((Func<__Usual, __Usual>)(aEntry => ((string)((__Array)aEntry)[0]).ToUpper() == cFieldname.ToUpper()), "{|a| Upper(a[1]) == Upper(cFieldname)}")
                );
            if (ascanVal > 0)
            {
                // Position 4 reads row index 3, which for AUTOR gives label "Autor", show true and
                // group true.
                cNewName = (string)fieldNamesAlias[(int)ascanVal - 1][1];
                show = (bool)fieldNamesAlias[(int)ascanVal - 1][2];
                group = false;
                group = (bool)fieldNamesAlias[(int)ascanVal - 1][3];
            }
            else
            {
                // A field without an alias row keeps its raw name as the label and is marked not
                // groupable.
                cNewName = cFieldname;
                group = false;
            }
            // Each entry has seven elements: the first four values of the structure row, then
            // label, show flag and group flag.
            XSharp.RT.Functions.AAdd((__Array)fieldArray, new __Array { (aDBStruct[i - 1])[0], (aDBStruct[i - 1])[1], (aDBStruct[i - 1])[2], (aDBStruct[i - 1])[3], cNewName, show, group });
        }
        return __Usual._NIL;
    }
    [ClipperCallingConvention(new string[] { "cOrderName" })]
    public override __Usual SetOrder(params __Usual[] a)
    {
        var cOrderName = a.Length > 0 ? a[0] : __Usual._NIL;
        // The argument is passed unchanged as the recordset's sort expression, and Refresh is
        // called afterwards so the server works with the newly sorted rows.
        RecordSet.Sort = (string?)cOrderName;
        Refresh();
        return __Usual._NIL;
    }

    #endregion

}

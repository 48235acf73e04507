/*
 * Groups named integer constants into static classes, one class per family of names, with each
 * name prefix numbering its own run mostly from 100 upward. Every member is an internal const, so
 * the compiler copies its value into each use inside this assembly, and a changed number takes
 * effect only after that code is rebuilt. Values repeat both between prefixes in one class and
 * sometimes between names of a single prefix. In most classes a number alone therefore does not
 * identify one name; only DlgErrorHandlerDefines and DtaLieferDefines use each value once.
 */
namespace BiblioDialogDefines
{
    /// <summary>
    /// Nine names take 100 to 108 in order, and the two listed last reuse values: ICOKALENDER
    /// shares 105 with FIXHEADLINE, and FIXEDBITMAP1 shares 108 with CCICONIMAGE1.
    /// </summary>
    internal static class DlgKalenderDefines
    {
        internal const int DLGKALENDER_VO_TXT1                    = 100;
        internal const int DLGKALENDER_VO_SINGLELINEEDIT1         = 101;
        internal const int DLGKALENDER_VO_PSHSCHLIESSEN           = 102;
        internal const int DLGKALENDER_VO_PSHUEBERNEHMEN          = 103;
        internal const int DLGKALENDER_VO_CALENDARCONTROL         = 104;
        internal const int DLGKALENDER_VO_FIXHEADLINE             = 105;
        internal const int DLGKALENDER_VO_FIXBESCHREIBUNG         = 106;
        internal const int DLGKALENDER_VO_PSHABBRECHEN            = 107;
        internal const int DLGKALENDER_VO_CCICONIMAGE1            = 108;
        /// <summary>
        /// This equals DLGKALENDER_VO_FIXHEADLINE, so a comparison against either name gives the
        /// same result, and a switch with both as case labels does not compile because two labels
        /// would carry one value.
        /// </summary>
        internal const int DLGKALENDER_VO_ICOKALENDER             = 105;
        internal const int DLGKALENDER_VO_FIXEDBITMAP1            = 108;
    }

    /// <summary>
    /// Each of the 45 values from 100 to 144 belongs to exactly one name, so here a value maps back
    /// to a single name; keep that true when adding a name.
    /// </summary>
    internal static class DlgErrorHandlerDefines
    {
        internal const int DLGERRORHANDLER_VO_PSHVIEW             = 100;
        internal const int DLGERRORHANDLER_VO_PSHIGNORE           = 101;
        internal const int DLGERRORHANDLER_VO_PSHRETRY            = 102;
        internal const int DLGERRORHANDLER_VO_PSHCANCEL           = 103;
        internal const int DLGERRORHANDLER_VO_PSHPRINT            = 104;
        internal const int DLGERRORHANDLER_VO_PSHOSCODE           = 105;
        internal const int DLGERRORHANDLER_VO_PSHNETWORK          = 106;
        internal const int DLGERRORHANDLER_VO_TXTNETUSER          = 108;
        internal const int DLGERRORHANDLER_VO_TXTNETVERSION       = 109;
        internal const int DLGERRORHANDLER_VO_GRPERRORMAIN        = 110;
        internal const int DLGERRORHANDLER_VO_TXTMELDUNG          = 111;
        internal const int DLGERRORHANDLER_VO_ICOAPP              = 112;
        internal const int DLGERRORHANDLER_VO_TXTAPPVER           = 113;
        internal const int DLGERRORHANDLER_VO_TXTDATETXT          = 114;
        /// <summary>
        /// Source order is not numeric order: 116 is listed before 115, and 107 appears near the
        /// end. Find the next free value by scanning the numbers, not by adding one to the line
        /// above.
        /// </summary>
        internal const int DLGERRORHANDLER_VO_TXTAPPVERDATUM      = 116;
        internal const int DLGERRORHANDLER_VO_TXTDATETIME         = 115;
        internal const int DLGERRORHANDLER_VO_TXTLOGFILE          = 117;
        internal const int DLGERRORHANDLER_VO_GRPWORKSTATION      = 118;
        internal const int DLGERRORHANDLER_VO_TXTGENCODE          = 119;
        internal const int DLGERRORHANDLER_VO_TXTSEVERITY         = 120;
        internal const int DLGERRORHANDLER_VO_TXTSUBSYSTEM        = 121;
        internal const int DLGERRORHANDLER_VO_TXTARBEITSSTATION   = 122;
        internal const int DLGERRORHANDLER_VO_TXTSUBCODE          = 123;
        internal const int DLGERRORHANDLER_VO_TXTNETZWERK         = 124;
        internal const int DLGERRORHANDLER_VO_TXTFUNCSYM          = 125;
        internal const int DLGERRORHANDLER_VO_TXTDESCRIPTIONTXT   = 126;
        internal const int DLGERRORHANDLER_VO_TXTDESCRIPTION      = 127;
        internal const int DLGERRORHANDLER_VO_TXTFILENAME         = 128;
        internal const int DLGERRORHANDLER_VO_TXTCANRETRY         = 129;
        internal const int DLGERRORHANDLER_VO_TXTOPERATION        = 130;
        internal const int DLGERRORHANDLER_VO_TXTFILEHANDLE       = 131;
        internal const int DLGERRORHANDLER_VO_TXTOSCODE           = 132;
        internal const int DLGERRORHANDLER_VO_TXTARGUMENTSTXT     = 133;
        internal const int DLGERRORHANDLER_VO_TXTARGNUM           = 134;
        internal const int DLGERRORHANDLER_VO_TXTARGNUM2          = 135;
        internal const int DLGERRORHANDLER_VO_TXTARGTYPEIS        = 136;
        internal const int DLGERRORHANDLER_VO_TXTARGTYPEREQ       = 137;
        internal const int DLGERRORHANDLER_VO_TXTMAXSIZE          = 138;
        internal const int DLGERRORHANDLER_VO_TXTCANSUBSTITUTE    = 139;
        internal const int DLGERRORHANDLER_VO_TXTMETHODSELF       = 140;
        /// <summary>
        /// 107 fills the only gap left between 106 and 108 in the run above.
        /// </summary>
        internal const int DLGERRORHANDLER_VO_LSTSTACK            = 107;
        internal const int DLGERRORHANDLER_VO_FIXWHITE            = 141;
        internal const int DLGERRORHANDLER_VO_FIXCAPTION          = 142;
        internal const int DLGERRORHANDLER_VO_FIXBESCHREIBUNG     = 143;
        /// <summary>
        /// This is the highest value in the class; with 100 to 144 all taken, the next unused value
        /// is 145.
        /// </summary>
        internal const int DLGERRORHANDLER_VO_PSHDETAILS          = 144;
    }

    /// <summary>
    /// Holds two runs that both start at 100, so for example DLGBENUTZERSUCHEN_VO_TXT1 and
    /// DLGKLASSESUCHEN_TXT1 are equal; the second prefix has no _VO_ part.
    /// </summary>
    internal static class DlgSucheDefines
    {
        internal const int DLGBENUTZERSUCHEN_VO_TXT1              = 100;
        internal const int DLGBENUTZERSUCHEN_VO_SLEBNUMMER        = 101;
        internal const int DLGBENUTZERSUCHEN_VO_PSHOK             = 102;
        internal const int DLGBENUTZERSUCHEN_VO_PSHABBRECHEN      = 103;
        internal const int DLGBENUTZERSUCHEN_VO_TXT2              = 104;
        internal const int DLGBENUTZERSUCHEN_VO_FIXCAPTION        = 105;
        internal const int DLGBENUTZERSUCHEN_VO_FIXBESCHREIBUNG   = 106;
        /// <summary>
        /// This name and the next two all equal 107, while 105 and 106 each have only one name.
        /// </summary>
        internal const int DLGBENUTZERSUCHEN_VO_CCICONIMAGE1      = 107;
        internal const int DLGBENUTZERSUCHEN_VO_ICOBENUTZER       = 107;
        internal const int DLGBENUTZERSUCHEN_VO_FIXEDBITMAP1      = 107;

        /// <summary>
        /// The second run has eight names, 100 to 107, with each value used once within the run.
        /// </summary>
        internal const int DLGKLASSESUCHEN_TXT1                   = 100;
        internal const int DLGKLASSESUCHEN_PSHOK                  = 101;
        internal const int DLGKLASSESUCHEN_PSHABBRECHEN           = 102;
        internal const int DLGKLASSESUCHEN_TXT2                   = 103;
        internal const int DLGKLASSESUCHEN_FIXCAPTION             = 104;
        internal const int DLGKLASSESUCHEN_FIXBESCHREIBUNG        = 105;
        internal const int DLGKLASSESUCHEN_FIXEDBITMAP1           = 106;
        /// <summary>
        /// 107 here equals the three names that share 107 in the run above, so comparisons across
        /// the two prefixes can match.
        /// </summary>
        internal const int DLGKLASSESUCHEN_CMBKLASSE              = 107;
    }

    /// <summary>
    /// Collects many prefixes that each restart near 100, so the same number stands for dozens of
    /// names in this class. Code using these values has to know which prefix applies before a
    /// number means anything.
    /// </summary>
    internal static class MedienDefines
    {
        internal const int DLGMEDIENERGAENZUNG_DATUM              = 100;
        internal const int DLGMEDIENERGAENZUNG_UMFANG             = 101;
        internal const int DLGMEDIENERGAENZUNG_BEMERKUNG          = 102;
        internal const int DLGMEDIENERGAENZUNG_PSHOK              = 103;
        internal const int DLGMEDIENERGAENZUNG_PSHABBRECHEN       = 104;
        internal const int DLGMEDIENERGAENZUNG_FIXWHITESPACE      = 105;
        internal const int DLGMEDIENERGAENZUNG_FIXCAPTION         = 106;
        internal const int DLGMEDIENERGAENZUNG_FIXBESCHREIBUNG    = 107;
        /// <summary>
        /// The three SC_ names carry on from 108 to 110 in the same run rather than starting a new
        /// one.
        /// </summary>
        internal const int DLGMEDIENERGAENZUNG_SC_RECHNUNGSNUMMER = 108;
        internal const int DLGMEDIENERGAENZUNG_SC_RECHNUNGSDATUM  = 109;
        internal const int DLGMEDIENERGAENZUNG_SC_BEMERKUNG       = 110;

        /// <summary>
        /// Fourteen names from 100 to 113, each value once and in source order.
        /// </summary>
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_SLEANZAHL          = 100;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_SLEMNUMMER         = 101;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_PSHOK              = 102;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_PSHABBRECHEN       = 103;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_FIXEDTEXT1         = 104;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_FIXEDTEXT2         = 105;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_FIXBESCHREIBUNG    = 106;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_GROUPBOX1          = 107;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_FIXEDTEXT3         = 108;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_FIXEDTEXT4         = 109;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_ICOMEDIUMDUPLIZIEREN = 110;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_CHKSWORT           = 111;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_CHKKURZBESCHR      = 112;
        internal const int DLGMEDIEN_DUPLIZIEREN_VO_CHKHYPERLINKS      = 113;

        /// <summary>
        /// Ten names, 100 to 109, each value once.
        /// </summary>
        internal const int DLGNEWHYPERLINK_VO_SLEHYPERLINK        = 100;
        internal const int DLGNEWHYPERLINK_VO_PSHSELECTFILE       = 101;
        internal const int DLGNEWHYPERLINK_VO_SLEBESCHREIBUNG     = 102;
        internal const int DLGNEWHYPERLINK_VO_PSHOK               = 103;
        internal const int DLGNEWHYPERLINK_VO_PSHABBRECHEN        = 104;
        internal const int DLGNEWHYPERLINK_VO_FIXCAPTION          = 105;
        internal const int DLGNEWHYPERLINK_VO_FIXBESCHREIBUNG     = 106;
        internal const int DLGNEWHYPERLINK_VO_FIXEDTEXT3          = 107;
        internal const int DLGNEWHYPERLINK_VO_FIXEDTEXT4          = 108;
        internal const int DLGNEWHYPERLINK_VO_FIXEDTEXT5          = 109;

        /// <summary>
        /// Seven names, 100 to 106, each value once.
        /// </summary>
        internal const int DTAMEDIEN_VO_TABCONTROL                = 100;
        internal const int DTAMEDIEN_VO_PSHBEARBEITEN             = 101;
        internal const int DTAMEDIEN_VO_PSHABBRECHEN              = 102;
        internal const int DTAMEDIEN_VO_PSHNEU                    = 103;
        internal const int DTAMEDIEN_VO_PSHLOESCHEN               = 104;
        internal const int DTAMEDIEN_VO_PSHSCHLIESSEN             = 105;
        internal const int DTAMEDIEN_VO_FIXWARNUNG                = 106;

        /// <summary>
        /// Values here are not in source order: the first four lines take 100, 106, 102 and 101,
        /// and later lines fill 103 to 105 and 107 onward.
        /// </summary>
        internal const int TABBASISANGABEN_VO_MNUMMER             = 100;
        internal const int TABBASISANGABEN_VO_SIG                 = 106;
        internal const int TABBASISANGABEN_VO_ISBN13              = 102;
        internal const int TABBASISANGABEN_VO_PSHSCHREIBERFIDNUMMER = 101;

        /// <summary>
        /// 139 is also the value of TABBASISANGABEN_VO_PICTUREBOX1 at the end of this group.
        /// </summary>
        internal const int TABBASISANGABEN_VO_PSHANTOLIN          = 139;
        internal const int TABBASISANGABEN_VO_PSHISBNINFO         = 103;
        internal const int TABBASISANGABEN_VO_PSHINTERNETCOMPLETE = 104;
        internal const int TABBASISANGABEN_VO_PSHDRUCKEBARCODE    = 105;
        /// <summary>
        /// AUTOR and SNUMMER both equal 107, and the two lines after them share 108 the same way,
        /// so these pairs cannot be told apart by value.
        /// </summary>
        internal const int TABBASISANGABEN_VO_AUTOR               = 107;
        internal const int TABBASISANGABEN_VO_SNUMMER             = 107;
        internal const int TABBASISANGABEN_VO_TITEL               = 108;
        internal const int TABBASISANGABEN_VO_PSHSERIE            = 108;
        internal const int TABBASISANGABEN_VO_UTITEL              = 109;
        internal const int TABBASISANGABEN_VO_BAND                = 110;
        internal const int TABBASISANGABEN_VO_VERLAG              = 111;
        internal const int TABBASISANGABEN_VO_PSHSHOWVERLAGE      = 112;
        /// <summary>
        /// 138 sits just above the SC_ names that end at 137, while the non-SC names in the block
        /// below run from 113 to 121.
        /// </summary>
        internal const int TABBASISANGABEN_VO_ICOISTPRAESENZ      = 138;

        /// <summary>
        /// AUFLAGE is 114 while the following EJAHR is 113, another place where listing order and
        /// numbers differ.
        /// </summary>
        internal const int TABBASISANGABEN_VO_AUFLAGE             = 114;
        internal const int TABBASISANGABEN_VO_EJAHR               = 113;
        internal const int TABBASISANGABEN_VO_EXEMPLAR            = 115;
        internal const int TABBASISANGABEN_VO_BANDNR              = 116;
        internal const int TABBASISANGABEN_VO_SZAHL               = 117;
        internal const int TABBASISANGABEN_VO_SPRACHE             = 118;
        internal const int TABBASISANGABEN_VO_LSTAT               = 119;
        internal const int TABBASISANGABEN_VO_ISBN                = 120;
        internal const int TABBASISANGABEN_VO_IMGFOTO             = 121;
        /// <summary>
        /// The SC_ names cover 122 to 137 with each value once, though BANDNR (136) is listed
        /// before EXEMPLAR (134).
        /// </summary>
        internal const int TABBASISANGABEN_VO_SC_MNUMMER          = 122;
        internal const int TABBASISANGABEN_VO_SC_AUTOR            = 123;
        internal const int TABBASISANGABEN_VO_SC_BAND             = 124;
        internal const int TABBASISANGABEN_VO_SC_UTITEL           = 125;
        internal const int TABBASISANGABEN_VO_SC_ISBN             = 126;
        internal const int TABBASISANGABEN_VO_SC_EJAHR            = 127;
        internal const int TABBASISANGABEN_VO_SC_VERLAG           = 128;
        internal const int TABBASISANGABEN_VO_SC_TITEL            = 129;
        internal const int TABBASISANGABEN_VO_SC_SIG              = 130;
        internal const int TABBASISANGABEN_VO_SC_SZAHL            = 131;
        internal const int TABBASISANGABEN_VO_SC_LSTAT1           = 132;
        internal const int TABBASISANGABEN_VO_SC_AUFLAGE          = 133;
        internal const int TABBASISANGABEN_VO_SC_BANDNR           = 136;
        internal const int TABBASISANGABEN_VO_SC_EXEMPLAR         = 134;
        internal const int TABBASISANGABEN_VO_SC_LSTAT2           = 135;
        internal const int TABBASISANGABEN_VO_SC_AUFLAGE1         = 137;
        /// <summary>
        /// Equal to TABBASISANGABEN_VO_PSHANTOLIN above; 139 is the highest value this prefix uses.
        /// </summary>
        internal const int TABBASISANGABEN_VO_PICTUREBOX1         = 139;

        /// <summary>
        /// With this name included, the TABBESTANDSDATEN names, SC_ ones among them, use each of
        /// 100 to 129 exactly once. This line supplies 103, between ZULETZT (102) and PREIS (104).
        /// </summary>
        internal const int TABBESTANDSDATEN_VO_PSHOEFFNEBENUTZERKARTEI = 103;

        internal const int TABBESTANDSDATEN_VO_LDATUM             = 101;
        internal const int TABBESTANDSDATEN_VO_ZUDATUM            = 100;
        internal const int TABBESTANDSDATEN_VO_ZULETZT            = 102;
        internal const int TABBESTANDSDATEN_VO_PREIS              = 104;
        internal const int TABBESTANDSDATEN_VO_LIEFERANT          = 105;
        internal const int TABBESTANDSDATEN_VO_NOWEBOPAC          = 106;
        internal const int TABBESTANDSDATEN_VO_NONETOPAC          = 107;
        internal const int TABBESTANDSDATEN_VO_PRAESENZ           = 108;
        internal const int TABBESTANDSDATEN_VO_ZWST               = 109;
        internal const int TABBESTANDSDATEN_VO_STANDORT           = 110;
        internal const int TABBESTANDSDATEN_VO_ZUSTAND            = 111;
        internal const int TABBESTANDSDATEN_VO_A_GRUND            = 112;
        internal const int TABBESTANDSDATEN_VO_A_NUTZUNG          = 113;
        internal const int TABBESTANDSDATEN_VO_FIXWAEHRUNG        = 114;
        /// <summary>
        /// The FRM values 115, 121, 124, 127 and 128 are interleaved with the SC_ values below
        /// rather than forming their own run.
        /// </summary>
        internal const int TABBESTANDSDATEN_VO_FRMINTERNEDATEN    = 115;
        internal const int TABBESTANDSDATEN_VO_FRM2               = 121;
        internal const int TABBESTANDSDATEN_VO_FRMINTERNEDATEN1   = 124;
        internal const int TABBESTANDSDATEN_VO_FRMINTERNEDATEN2   = 127;
        internal const int TABBESTANDSDATEN_VO_FRMINTERNEDATEN3   = 128;

        /// <summary>
        /// SC_ values lie between 116 and 129 and are listed out of numeric order, so check the
        /// whole set before picking a new number; 130 is the next one free.
        /// </summary>
        internal const int TABBESTANDSDATEN_VO_SC_LDATUM1         = 117;
        internal const int TABBESTANDSDATEN_VO_SC_ZULETZT1        = 116;
        internal const int TABBESTANDSDATEN_VO_SC_ZUDATUM         = 120;
        internal const int TABBESTANDSDATEN_VO_SC_WEITERE_NUTZUNG = 126;
        internal const int TABBESTANDSDATEN_VO_SC_PREIS           = 122;
        internal const int TABBESTANDSDATEN_VO_SC_LIEFERANT       = 129;
        internal const int TABBESTANDSDATEN_VO_SC_STANDORT1       = 118;
        internal const int TABBESTANDSDATEN_VO_SC_ZWST1           = 119;
        internal const int TABBESTANDSDATEN_VO_SC_ABSCHREIBUNGSGRUND = 125;
        internal const int TABBESTANDSDATEN_VO_SC_ZUSTAND         = 123;

        /// <summary>
        /// Two naming styles both start at 100 here, with and without the _2_ part, and the same
        /// field gets different numbers in each. For example, VO_2_LDATUM is 101 but VO_LDATUM is
        /// 112, and VO_2_ZWST is 108 but VO_ZWST is 109.
        /// </summary>
        internal const int TABERWEITERTEANGABEN_VO_2_ZUDATUM      = 100;
        internal const int TABERWEITERTEANGABEN_VO_2_LDATUM       = 101;
        internal const int TABERWEITERTEANGABEN_VO_2_ZULETZT      = 102;
        internal const int TABERWEITERTEANGABEN_VO_2_CMBMCODE     = 103;
        internal const int TABERWEITERTEANGABEN_VO_2_CMBKCODE     = 104;
        internal const int TABERWEITERTEANGABEN_VO_2_GRUPPE1      = 105;
        /// <summary>
        /// FRM1 equals VO_2_GRUPPE1 (105), and FIXSWORT below equals VO_2_ZWST (108).
        /// </summary>
        internal const int TABERWEITERTEANGABEN_VO_FRM1           = 105;
        internal const int TABERWEITERTEANGABEN_VO_2_GRUPPE2      = 106;
        internal const int TABERWEITERTEANGABEN_VO_2_SWORT        = 107;
        internal const int TABERWEITERTEANGABEN_VO_2_ZWST         = 108;
        internal const int TABERWEITERTEANGABEN_VO_FIXSWORT       = 108;
        internal const int TABERWEITERTEANGABEN_VO_2_STANDORT     = 109;
        internal const int TABERWEITERTEANGABEN_VO_2_LSTAT        = 110;
        internal const int TABERWEITERTEANGABEN_VO_PREIS          = 111;
        internal const int TABERWEITERTEANGABEN_VO_LALTER         = 106;
        internal const int TABERWEITERTEANGABEN_VO_LDATUM         = 112;
        internal const int TABERWEITERTEANGABEN_VO_ZULETZT        = 113;
        internal const int TABERWEITERTEANGABEN_VO_FSK            = 107;
        internal const int TABERWEITERTEANGABEN_VO_PSHSWORTAENDERN = 100;
        /// <summary>
        /// VO_GRUPPE1 is 104, one less than VO_2_GRUPPE1, so switching a name between the two
        /// styles changes its value.
        /// </summary>
        internal const int TABERWEITERTEANGABEN_VO_GRUPPE1        = 104;
        internal const int TABERWEITERTEANGABEN_VO_GRUPPE2        = 103;
        internal const int TABERWEITERTEANGABEN_VO_KCODE          = 102;
        internal const int TABERWEITERTEANGABEN_VO_MCODE          = 101;

        /// <summary>
        /// VO_ZUDATUM and VO_PSHSWORTAENDERN are both 100, and VO_STANDORT shares 110 with
        /// VO_2_LSTAT.
        /// </summary>
        internal const int TABERWEITERTEANGABEN_VO_ZUDATUM        = 100;
        internal const int TABERWEITERTEANGABEN_VO_STANDORT       = 110;
        internal const int TABERWEITERTEANGABEN_VO_ZUSTAND        = 114;
        internal const int TABERWEITERTEANGABEN_VO_GROUPBOX3      = 113;
        internal const int TABERWEITERTEANGABEN_VO_FRMINTERNEDATEN = 120;
        internal const int TABERWEITERTEANGABEN_VO_PRAESENZ       = 117;
        internal const int TABERWEITERTEANGABEN_VO_FIXWAEHRUNG    = 119;
        internal const int TABERWEITERTEANGABEN_VO_NOWEBOPAC      = 115;
        internal const int TABERWEITERTEANGABEN_VO_NONETOPAC      = 116;
        internal const int TABERWEITERTEANGABEN_VO_ZWST           = 109;

        /// <summary>
        /// SC_ values spread from 109 to 134 with gaps and overlap non-SC names; for example
        /// SC_GRUPPE1 and VO_ZWST are both 109, and SC_KCODE and VO_PREIS are both 111.
        /// </summary>
        internal const int TABERWEITERTEANGABEN_VO_SC_KCODE       = 111;
        internal const int TABERWEITERTEANGABEN_VO_SC_MCODE       = 112;
        internal const int TABERWEITERTEANGABEN_VO_SC_LDATUM1     = 124;
        internal const int TABERWEITERTEANGABEN_VO_SC_ZULETZT1    = 121;
        internal const int TABERWEITERTEANGABEN_VO_SC_PREIS       = 132;
        internal const int TABERWEITERTEANGABEN_VO_SC_FSK         = 115;
        internal const int TABERWEITERTEANGABEN_VO_SC_LALTER      = 114;
        internal const int TABERWEITERTEANGABEN_VO_SC_GRUPPE1     = 109;
        internal const int TABERWEITERTEANGABEN_VO_SC_GRUPPE3     = 110;
        internal const int TABERWEITERTEANGABEN_VO_SC_ZUDATUM     = 127;
        internal const int TABERWEITERTEANGABEN_VO_SC_STANDORT1   = 125;
        internal const int TABERWEITERTEANGABEN_VO_SC_ZWST1       = 126;
        internal const int TABERWEITERTEANGABEN_VO_SC_ZUSTAND     = 134;

        /// <summary>
        /// 130 and 135 fall into gaps left by the SC_ names above.
        /// </summary>
        internal const int TABERWEITERTEANGABEN_VO_FRM2           = 130;
        internal const int TABERWEITERTEANGABEN_VO_FRMINTERNEDATEN1 = 135;

        /// <summary>
        /// TABINHALT and TABINTERNEBEMERKUNGEN each use 100 to 103, so each value here has two
        /// names, one per prefix.
        /// </summary>
        internal const int TABINHALT_VO_GROUPBOX1                 = 100;
        internal const int TABINHALT_VO_GROUPBOX2                 = 101;
        internal const int TABINHALT_VO_RTFINHALT                 = 102;
        internal const int TABINHALT_VO_RTFKURZBESCHREIBUNG       = 103;
        internal const int TABINTERNEBEMERKUNGEN_VO_CMBVORLAGE    = 100;
        internal const int TABINTERNEBEMERKUNGEN_VO_FIXEDTEXT1    = 101;
        internal const int TABINTERNEBEMERKUNGEN_VO_PSHNEU        = 102;
        internal const int TABINTERNEBEMERKUNGEN_VO_RTFBEMERKUNG  = 103;

        /// <summary>
        /// Values repeat heavily in this prefix: 100, 104 and 110 have two names each, 102 and 107
        /// have three, and 105 has four.
        /// </summary>
        internal const int TABLEIHHISTORIEMEDIUM_FIXEDTEXT1       = 100;
        internal const int TABLEIHHISTORIEMEDIUM_BRWLEIHHISTORIE  = 100;
        internal const int TABLEIHHISTORIEMEDIUM_FIXEDTEXT2       = 102;
        internal const int TABLEIHHISTORIEMEDIUM_BRWVORMERKUNGEN  = 102;
        internal const int TABLEIHHISTORIEMEDIUM_FIXEDTEXT3       = 102;
        internal const int TABLEIHHISTORIEMEDIUM_PSHVORMERKUNGLOESCHEN = 105;
        internal const int TABLEIHHISTORIEMEDIUM_BRWJAHRESZAHLEN  = 101;
        internal const int TABLEIHHISTORIEMEDIUM_FIXEDTEXT4       = 104;
        internal const int TABLEIHHISTORIEMEDIUM_FIXEDTEXT5       = 103;
        internal const int TABLEIHHISTORIEMEDIUM_AUS_FREQ         = 105;
        internal const int TABLEIHHISTORIEMEDIUM_FIXEDTEXT6       = 105;
        internal const int TABLEIHHISTORIEMEDIUM_AUS_FREQ2        = 107;
        internal const int TABLEIHHISTORIEMEDIUM_LFREQ            = 104;
        internal const int TABLEIHHISTORIEMEDIUM_LFREQ2           = 106;
        /// <summary>
        /// A name ending in an underscore is one above the matching name without it: LFREQ is 104
        /// and LFREQ_ is 105, LFREQ2 is 106 and LFREQ2_ is 107.
        /// </summary>
        internal const int TABLEIHHISTORIEMEDIUM_LFREQ_           = 105;
        internal const int TABLEIHHISTORIEMEDIUM_LFREQ2_          = 107;
        internal const int TABLEIHHISTORIEMEDIUM_GROUPBOX2        = 109;
        internal const int TABLEIHHISTORIEMEDIUM_GROUPBOX4        = 107;
        internal const int TABLEIHHISTORIEMEDIUM_GROUPBOX5        = 108;
        internal const int TABLEIHHISTORIEMEDIUM_LIVMEDIENHISTORY = 110;
        internal const int TABLEIHHISTORIEMEDIUM_LIVBENUTZERHISTORY = 110;

        /// <summary>
        /// BRWVORMERKUNGEN and LIVVORMERKUNGEN share 102.
        /// </summary>
        internal const int TABVORMERKUNGENMEDIUM_PSHVORMERKUNGLOESCHEN = 100;
        internal const int TABVORMERKUNGENMEDIUM_FIXEDTEXT2       = 101;
        internal const int TABVORMERKUNGENMEDIUM_BRWVORMERKUNGEN  = 102;
        internal const int TABVORMERKUNGENMEDIUM_LIVVORMERKUNGEN  = 102;

        /// <summary>
        /// Five names, 100 to 104, each value once.
        /// </summary>
        internal const int TABLINKS_VO_GROUPBOX1                  = 100;
        internal const int TABLINKS_VO_LIVHYPERLINKS              = 101;
        internal const int TABLINKS_VO_PSHNEWHYPERLINK            = 102;
        internal const int TABLINKS_VO_PSHDELETEHYPERLINK         = 103;
        internal const int TABLINKS_VO_PSHBEARBEITELINK           = 104;

        /// <summary>
        /// These use the same suffixes and values as the first three TABVORMERKUNGENMEDIUM names,
        /// so each one equals its counterpart.
        /// </summary>
        internal const int TABVORMERKUNGEN_PSHVORMERKUNGLOESCHEN  = 100;
        internal const int TABVORMERKUNGEN_FIXEDTEXT2             = 101;
        internal const int TABVORMERKUNGEN_BRWVORMERKUNGEN        = 102;
    }

    /// <summary>
    /// Three names equal 100, one of them with a doubled underscore, and the rest run from 101 to
    /// 108 once each.
    /// </summary>
    internal static class DlgSwortDefines
    {
        internal const int DLGSWORT_VO_SLESWORT                   = 100;
        internal const int DLGSWORT_CHOICE_DBBCITY                = 100;
        internal const int DLGSWORT_VO__SLESWORT                  = 100;
        internal const int DLGSWORT_VO_PSHHINZUFUEGEN             = 101;
        internal const int DLGSWORT_VO_PSHSCHLIESSEN              = 102;
        internal const int DLGSWORT_VO_PSHLOESCHEN                = 103;
        internal const int DLGSWORT_VO_BRWSWORT                   = 104;
        internal const int DLGSWORT_VO_FIXWHITESPACE              = 105;
        internal const int DLGSWORT_VO_FIXCAPTION                 = 106;
        internal const int DLGSWORT_VO_FIXBESCHREIBUNG            = 107;
        internal const int DLGSWORT_VO_GRPLISTE                   = 108;
    }

    /// <summary>
    /// Eighteen names take 100 to 117, each value once. The SC_ names take 111 to 116 but not in
    /// the order of the fields above, with PLZ getting 112 ahead of STRASSE at 113.
    /// </summary>
    internal static class DtaLieferDefines
    {
        internal const int DTALIEFER_VO_LIEFNAME            = 100;
        internal const int DTALIEFER_VO_ZUSATZ              = 101;
        internal const int DTALIEFER_VO_STRASSE             = 102;
        internal const int DTALIEFER_VO_PLZ                 = 103;
        internal const int DTALIEFER_VO_ORT                 = 104;
        internal const int DTALIEFER_VO_EMAIL               = 105;
        internal const int DTALIEFER_VO_PSHBEARBEITEN       = 106;
        internal const int DTALIEFER_VO_PSHABBRECHEN        = 107;
        internal const int DTALIEFER_VO_PSHNEU              = 108;
        internal const int DTALIEFER_VO_PSHLOESCHEN         = 109;
        internal const int DTALIEFER_VO_PSHSCHLIESSEN       = 110;
        internal const int DTALIEFER_VO_SC_LIEFNAME         = 111;
        internal const int DTALIEFER_VO_SC_PLZ              = 112;
        internal const int DTALIEFER_VO_SC_STRASSE          = 113;
        internal const int DTALIEFER_VO_SC_ORT              = 114;
        internal const int DTALIEFER_VO_SC_ZUSATZ           = 115;
        internal const int DTALIEFER_VO_SC_EMAIL            = 116;
        /// <summary>
        /// This is the highest value here; the next unused one is 118.
        /// </summary>
        internal const int DTALIEFER_VO_GROUPBOX1           = 117;
    }
}

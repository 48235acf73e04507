/*
 * Gathers the program's shared codes and native-function bindings into one static class, so
 * callers can refer to each value by name instead of by number. The constants fall into small
 * families, each a closed set of codes: loan and reservation states, list kinds, import formats,
 * menu command IDs, toolbar image indices, RFID command text, and report-library options and error
 * codes. Many of the report-library families are bit fields, combined with | and taken apart with
 * a matching mask constant. The extern declarations bind CryptoAPI hashing in advapi32 (called in
 * the order acquire context, create hash, hash data, read parameter, destroy hash, release
 * context), WinINet, Shell32 folder lookup and the CMLL17 library, whose job-based calls take the
 * Int32 handle that LlJobOpen, LlJobOpenLCID or LlJobOpenCopy return until LlJobClose ends it. The
 * only mutable state is four static fields that stay null until something assigns them.
 */
using System;
using XSharp;
using System.Windows.Forms;

namespace c
{
    public static partial class Functions
    {
        /// <summary>
        /// Shared static XSharp array reference with no initializer, so it holds null until
        /// assigned and any reader has to run after the code that fills it. Being a plain static
        /// field, one value is seen process-wide: a reassignment through one caller replaces it for
        /// every other caller, and nothing here gives the array a size.
        /// </summary>
        public static global::XSharp.__Array aBaud;
        /// <summary>
        /// ASTAT_ codes form a set numbered 1 to 4 with no zero member, so an Int32 that was never
        /// assigned (value 0), or any value above 4, matches none of them. The four lines are
        /// declared out of numeric order (4, 1, 3, 2), so read the values, not the line order, when
        /// deciding which state ranks where.
        /// </summary>
        public const global::System.Int32 ASTAT_ABHOLUNG = 4;
        public const global::System.Int32 ASTAT_AUSGELIEHEN = 1;
        /// <summary>
        /// Second shared array slot, declared between the ASTAT_ constants. It follows the same
        /// rule as aBaud and aPort: null until assigned, one instance for the whole process, and no
        /// length promised, so code that reads an element has to check for null and for a long
        /// enough array first.
        /// </summary>
        public static global::XSharp.__Array aParity;
        public const global::System.Int32 ASTAT_VORGEMERKT = 3;
        public const global::System.Int32 ASTAT_VORMERKUNG = 2;
        /// <summary>
        /// Public const strings are copied into each assembly that reads them when that assembly is
        /// compiled. After changing this text, every assembly that uses it has to be rebuilt, or it
        /// keeps showing the old value baked in at its own compile time.
        /// </summary>
        public const global::System.String gcAppName = "ps-biblio 5.0";
        /// <summary>
        /// Third shared array. Like the other two it starts as null because static reference fields
        /// default to null. A reader that takes it for granted will fail with a null reference
        /// until it has been filled, so the order in which start-up code and readers run matters.
        /// </summary>
        public static global::XSharp.__Array aPort;
        /// <summary>
        /// HYPERLINK_ codes run 1 through 6 without gaps, so the range check 1 &lt;= n &lt;= 6
        /// accepts exactly these six kinds and nothing else. HYPERLINK_GENERAL, at 6, is the
        /// highest, and 0 is not a member, so an Int32 left at its default matches no link kind.
        /// </summary>
        public const global::System.Int32 HYPERLINK_DOC = 1;
        public const global::System.Int32 HYPERLINK_PDF = 2;
        public const global::System.Int32 HYPERLINK_PPT = 3;
        public const global::System.Int32 HYPERLINK_TXT = 4;
        public const global::System.Int32 HYPERLINK_WEB = 5;
        public const global::System.Int32 HYPERLINK_GENERAL = 6;
        /// <summary>
        /// LSTAT_ is an item-status set separate from the ASTAT_ codes above. Here 0 is a member
        /// (LSTAT_IM_BESTAND), so a default-valued Int32 reads as that status, and LSTAT_PRAESENZ
        /// jumps to 9, leaving 4 to 8 unassigned, so a range check such as n &lt;= 3 misses the 9
        /// case. LSTAT_AUSGELIEHEN and ASTAT_AUSGELIEHEN both equal 1 but belong to different sets.
        /// </summary>
        public const global::System.Int32 LSTAT_AUSGELIEHEN = 1;
        public const global::System.Int32 LSTAT_IM_BESTAND = 0;
        public const global::System.Int32 LSTAT_VORGEMERKT = 2;
        public const global::System.Int32 LSTAT_VORMERKUNG_LOESCHEN = 3;
        public const global::System.Int32 LSTAT_PRAESENZ = 9;
        /// <summary>
        /// Menu resources are declared as an IDA_ name and an IDM_ name that hold the same string,
        /// followed by Int32 command IDs for the popup and its items. C# compares strings by
        /// content, so the IDA_ and IDM_ forms give equal results wherever the string itself is
        /// used. In this Kalender popup the popup ID 26485 and its two items 26486 and 26487 are
        /// consecutive.
        /// </summary>
        public const global::System.String IDA_menKalenderPopUp_vo = "menKalenderPopUp_vo";
        public const global::System.String IDM_menKalenderPopUp_vo = "menKalenderPopUp_vo";
        public const global::System.Int32 IDM_menKalenderPopUp_vo_PopUp_ID = 26485;
        public const global::System.Int32 IDM_menKalenderPopUp_vo_PopUp_Als_Schliesstag_uebernehmen_ID = 26486;
        public const global::System.Int32 IDM_menKalenderPopUp_vo_PopUp_Uebernehmen_ID = 26487;
        /// <summary>
        /// The last dotted segment of this string, "10", equals VER_VOPP_BUILD on the next line,
        /// but neither constant is derived from the other. For the two to stay in step, both lines
        /// have to be edited, and, as with every const here, every assembly reading them has to be
        /// rebuilt.
        /// </summary>
        public const global::System.String gdefcLibErrorVersion = "5.0.10";
        public const global::System.String VER_VOPP_BUILD = "10";
        public const global::System.String IDA_menDtaBenutzerPopUp_vo = "menDtaBenutzerPopUp_vo";
        public const global::System.String IDM_menDtaBenutzerPopUp_vo = "menDtaBenutzerPopUp_vo";
        /// <summary>
        /// The DtaBenutzer item IDs skip 19525 and 19528, so they are not a contiguous run above
        /// the popup ID 19523. A handler has to match each ID by its constant rather than by an
        /// offset: 19523 + 3 is 19526 (Formularansicht), not the third item.
        /// </summary>
        public const global::System.Int32 IDM_menDtaBenutzerPopUp_vo_PopUp_ID = 19523;
        public const global::System.Int32 IDM_menDtaBenutzerPopUp_vo_PopUp_Bearbeiten_ID = 19524;
        public const global::System.Int32 IDM_menDtaBenutzerPopUp_vo_PopUp_Formularansicht_ID = 19526;
        public const global::System.Int32 IDM_menDtaBenutzerPopUp_vo_PopUp_Tabellenansicht_ID = 19527;
        public const global::System.Int32 IDM_menDtaBenutzerPopUp_vo_PopUp_Loeschen_ID = 19529;
        public const global::System.Int32 IDM_menDtaBenutzerPopUp_vo_PopUp_Ausleihliste_anzeigen_ID = 19530;
        /// <summary>
        /// This test popup reuses 15001 and 15002, numbers that also appear in the menBild,
        /// menBild2, menLeihverkehr, menLeihverkehr3 and menDtaBBrowser groups. A command number
        /// alone therefore does not identify the menu that raised it; it is distinctive only
        /// together with the menu that was showing.
        /// </summary>
        public const global::System.String IDM_menBild2_TEST = "menBild2_TEST";
        public const global::System.Int32 IDM_menBild2_TEST_PopUp_ID = 15001;
        public const global::System.Int32 IDM_menBild2_TEST_PopUp_AnotherSubitem_ID = 15002;
        /// <summary>
        /// The BBrowserMedien popup 13800 and its single item 13801 are adjacent values, well away
        /// from the other groups' ranges, so this pair does not clash with any other ID declared
        /// here.
        /// </summary>
        public const global::System.String IDA_menDtaBBrowserMedien = "menDtaBBrowserMedien";
        public const global::System.String IDM_menDtaBBrowserMedien = "menDtaBBrowserMedien";
        public const global::System.Int32 IDM_menDtaBBrowserMedien_Popup_ID = 13800;
        public const global::System.Int32 IDM_menDtaBBrowserMedien_Popup_weiterer_Punkt_ID = 13801;
        /// <summary>
        /// Raw unmanaged pointer, so only unsafe code can read or write it. As a static field it
        /// starts as null and keeps whatever address is stored until it is overwritten. The
        /// declaration frees nothing, so the memory it points to has to stay valid for as long as
        /// the pointer is read and has to be released by whoever allocated it.
        /// </summary>
        public static unsafe void* gpLanguage;
        /// <summary>
        /// The menBild image popup has three spellings of its two insert commands, and each
        /// spelling has its own number: the ue form (11346, 11347), the umlaut form (4813, 4814)
        /// and the form with doubled underscores (15003, 15004). They are not aliases, so the
        /// constant used must be the one whose number the menu resource actually carries.
        /// </summary>
        public const global::System.String IDA_menBild = "menBild";
        public const global::System.String IDA_menDtaMedien = "menDtaMedien";
        public const global::System.String IDA_menTabLinks = "menTabLinks";
        public const global::System.String IDM_menBild = "menBild";
        /// <summary>
        /// Buchcover_online_suchen (15001) has the same number as IDM_menBild2_Popup_ID and several
        /// other popup IDs. A C# switch cannot list two constants of equal value as separate case
        /// labels (it is a compile error), so code that must tell them apart needs another clue,
        /// such as which menu object raised the command.
        /// </summary>
        public const global::System.Int32 IDM_menBild_PopUp_Buchcover_online_suchen_ID = 15001;
        public const global::System.Int32 IDM_menBild_PopUp_Dateiname_in_die_Zwischenablage_ID = 15006;
        public const global::System.Int32 IDM_menBild_PopUp_Einfuegen_aus_Datei_ID = 11347;
        public const global::System.Int32 IDM_menBild_PopUp_Einfuegen_aus_Zwischenablage_ID = 11346;
        public const global::System.Int32 IDM_menBild_PopUp_Einfügen_aus_Datei_ID = 4814;
        public const global::System.Int32 IDM_menBild_PopUp_Einfügen_aus_Zwischenablage_ID = 4813;
        /// <summary>
        /// Entfernen (15008) and Dateiname_in_die_Zwischenablage (15006) sit above the popup ID
        /// 15000, while the ue-spelled insert items (11346, 11347) sit far below it. No offset rule
        /// links this menu's items to its popup number; each has to be looked up by name.
        /// </summary>
        public const global::System.Int32 IDM_menBild_PopUp_Entfernen_ID = 15008;
        public const global::System.Int32 IDM_menBild_PopUp_ID = 15000;
        public const global::System.String IDM_menDtaMedien = "menDtaMedien";
        /// <summary>
        /// The Medien popup is 226, with items 227 to 229. These values lie far below every other
        /// command range in this class and do not clash with them. The items are declared out of
        /// numeric order, 228 before 227.
        /// </summary>
        public const global::System.Int32 IDM_menDtaMedien_Popup_ID = 226;
        public const global::System.Int32 IDM_menDtaMedien_Popup_In_Sortierauswahl_springen_ID = 228;
        public const global::System.Int32 IDM_menDtaMedien_Popup_In_Suchfeld_springen_ID = 227;
        public const global::System.Int32 IDM_menDtaMedien_Popup_Internetabruf_ID = 229;
        public const global::System.String IDM_menTabLinks = "menTabLinks";
        /// <summary>
        /// The TabLinks popup 11953 is followed by 11954 to 11956, one number each for edit, delete
        /// and insert link. Because the run is contiguous, (id - 11953) yields 1, 2 or 3 for the
        /// three items in numeric order.
        /// </summary>
        public const global::System.Int32 IDM_menTabLinks_Popup_Bearbeiten_ID = 11954;
        public const global::System.Int32 IDM_menTabLinks_Popup_ID = 11953;
        public const global::System.Int32 IDM_menTabLinks_Popup_Link_einfuegen_ID = 11956;
        public const global::System.Int32 IDM_menTabLinks_Popup_Loeschen_Entf_ID = 11955;
        /// <summary>
        /// In menBild2 the popup ID 15001 and its item 15002 equal
        /// IDM_menBild_PopUp_Buchcover_online_suchen_ID and
        /// IDM_menBild_PopUp_Webcam_Bild_aufnehmen_ID of the menBild group. The numbers of the two
        /// image menus therefore overlap, and a handler shared by both cannot tell them apart by
        /// value.
        /// </summary>
        public const global::System.String IDM_menBild2 = "menBild2";
        public const global::System.Int32 IDM_menBild2_Popup_Buchcover_online_suchen_ID = 15002;
        public const global::System.Int32 IDM_menBild2_Popup_ID = 15001;
        public const global::System.Int32 IDM_menBild_PopUp_Einfugen__aus_Datei__ID = 15004;
        public const global::System.Int32 IDM_menBild_PopUp_Einfugen__aus_Zwischenablage__ID = 15003;
        public const global::System.Int32 IDM_menBild_PopUp_Webcam_Bild_aufnehmen_ID = 15002;
        /// <summary>
        /// The Opac popup 19477 is followed by 19478 and 19479, one print command for all records
        /// and one for the marked records. The contiguous run means the two print items are popup +
        /// 1 and popup + 2.
        /// </summary>
        public const global::System.String IDA_menOpac = "menOpac";
        public const global::System.String IDM_menOpac = "menOpac";
        public const global::System.Int32 IDM_menOpac_Popup_alles_drucken_ID = 19478;
        public const global::System.Int32 IDM_menOpac_Popup_ID = 19477;
        public const global::System.Int32 IDM_menOpac_Popup_markierte_Datensaetze_drucken_ID = 19479;
        /// <summary>
        /// RM_ values split the program into two run modes, 0 and 1. Since RM_NORMAL is zero, an
        /// Int32 mode variable that was never assigned holds the value of RM_NORMAL, so only
        /// RM_OPAC has to be set explicitly.
        /// </summary>
        public const global::System.Int32 RM_NORMAL = 0;
        public const global::System.Int32 RM_OPAC = 1;
        /// <summary>
        /// IDL_ codes cover 100 through 112 with each value used once, thirteen in all, though the
        /// lines are not in numeric order. A table indexed by (code - 100) needs 13 slots; for
        /// example IDL_VONBNR gives 112 - 100 = 12, the last slot, and IDL_MEDIENNUMMER gives 0,
        /// the first.
        /// </summary>
        public const global::System.Int32 IDL_AUTOR = 101;
        public const global::System.Int32 IDL_BNR = 107;
        public const global::System.Int32 IDL_KLASSE = 108;
        public const global::System.Int32 IDL_KONTROLLCODE = 110;
        public const global::System.Int32 IDL_MEDIENCODE = 109;
        public const global::System.Int32 IDL_MEDIENNUMMER = 100;
        public const global::System.Int32 IDL_MNR = 106;
        public const global::System.Int32 IDL_SACHGRUPPE = 111;
        public const global::System.Int32 IDL_TITEL = 102;
        public const global::System.Int32 IDL_UNTERTITEL = 103;
        public const global::System.Int32 IDL_VERLAG = 105;
        public const global::System.Int32 IDL_VONBNR = 112;
        public const global::System.Int32 IDL_ZUSATZ = 104;
        /// <summary>
        /// LIV_RFID_ codes 1 to 4 classify what an RFID read turned out to be: medium, user,
        /// unknown, or unknown card. There is no zero member, so a default 0 matches none of them
        /// and can serve as "not yet classified" without clashing.
        /// </summary>
        public const global::System.Int32 LIV_RFID_BENUTZER = 2;
        public const global::System.Int32 LIV_RFID_MEDIUM = 1;
        public const global::System.Int32 LIV_RFID_UNBEKANNT = 3;
        public const global::System.Int32 LIV_RFID_UNBEKANNTER_AUSWEIS = 4;
        /// <summary>
        /// Single timer number 1. Two timers started on the same window with the same number cannot
        /// be told apart by that number, so any second timer on that window needs a different
        /// constant.
        /// </summary>
        public const global::System.Int32 MY_TIMERID = 1;
        /// <summary>
        /// The Leihverkehr popup has two numberings for its return, extend and delete-reservation
        /// items: the umlaut forms 11109, 11110 and 11113 here, and the plain forms Ruckgabe 15002,
        /// Verlangern_bis 15003 and Vormerkung_loschen 15006 declared further down. The popup ID
        /// 15001 itself is shared with other popups.
        /// </summary>
        public const global::System.String IDA_menLeihverkehr = "menLeihverkehr";
        public const global::System.String IDM_menLeihverkehr = "menLeihverkehr";
        public const global::System.Int32 IDM_menLeihverkehr_Popup_Auf_Dauerausleihe_setzen_ID = 15004;
        public const global::System.Int32 IDM_menLeihverkehr_Popup_ID = 15001;
        /// <summary>
        /// Kontrollcode_aendern, at 28920, lies far outside the 15001–15008 range of its sibling
        /// items, so a range test over that block does not catch it.
        /// </summary>
        public const global::System.Int32 IDM_menLeihverkehr_Popup_Kontrollcode_aendern_ID = 28920;
        public const global::System.Int32 IDM_menLeihverkehr_Popup_Mediennummer_in_Zwischenablage_ID = 15008;
        public const global::System.Int32 IDM_menLeihverkehr_Popup_Rückgabe_ID = 11109;
        public const global::System.Int32 IDM_menLeihverkehr_Popup_Verlängern_bis_ID = 11110;
        public const global::System.Int32 IDM_menLeihverkehr_Popup_Vormerkung_löschen_ID = 11113;
        /// <summary>
        /// LM_ loan-mode codes are 1 to 4, but the declaration order is not the numeric order:
        /// LM_VORMERKUNG is 3 and LM_VERLAENGERUNG is 4. Code that compares modes with &lt; or &gt;
        /// therefore ranks extension after reservation, and a default 0 matches no mode.
        /// </summary>
        public const global::System.Int32 LM_AUSLEIHE = 1;
        public const global::System.Int32 LM_RUECKGABE = 2;
        public const global::System.Int32 LM_VERLAENGERUNG = 4;
        public const global::System.Int32 LM_VORMERKUNG = 3;
        /// <summary>
        /// NT_ codes classify an entered number as user number (1), medium number (2) or unknown
        /// (3). There is again no zero member, so 0 is free to mean "not classified yet" without
        /// colliding with NT_UNBEKANNT.
        /// </summary>
        public const global::System.Int32 NT_BENUTZERNUMMER = 1;
        public const global::System.Int32 NT_MEDIENNUMMER = 2;
        public const global::System.Int32 NT_UNBEKANNT = 3;
        /// <summary>
        /// The ss codes start at 0 and run to 3 without gaps, so they index a four-element array
        /// directly, with ssUp (3) as the last slot, and they fit in two bits.
        /// </summary>
        public const global::System.Int32 ssDown = 0;
        public const global::System.Int32 ssToLeft = 1;
        public const global::System.Int32 ssToRight = 2;
        public const global::System.Int32 ssUp = 3;
        /// <summary>
        /// Leihverkehr2 uses 7970 and 7971. Leihverkehr3, declared next, has no IDA_ partner string
        /// and reuses 15001 and 15002, which other popups in this class also carry.
        /// </summary>
        public const global::System.String IDA_menLeihverkehr2 = "menLeihverkehr2";
        public const global::System.String IDM_menLeihverkehr2 = "menLeihverkehr2";
        public const global::System.Int32 IDM_menLeihverkehr2_Popup_Call_the_function_ID = 7971;
        public const global::System.Int32 IDM_menLeihverkehr2_Popup_ID = 7970;
        public const global::System.String IDM_menLeihverkehr3 = "menLeihverkehr3";
        public const global::System.Int32 IDM_menLeihverkehr3_Popup_ID = 15001;
        public const global::System.Int32 IDM_menLeihverkehr3_Popup_myMenuItem_ID = 15002;
        /// <summary>
        /// IDM_menLeihverkehr_Popup_myMenuItem_ID and IDM_menLeihverkehr_Popup_Ruckgabe_ID, two
        /// lines down, are both 15002 under the same menLeihverkehr prefix, and
        /// IDM_menLeihverkehr3_myMenuItem_ID equals IDM_menLeihverkehr3_Popup_ID at 15001. A switch
        /// can carry only one constant of each equal pair as a case label.
        /// </summary>
        public const global::System.Int32 IDM_menLeihverkehr_Popup_myMenuItem_ID = 15002;
        public const global::System.Int32 IDM_menLeihverkehr3_myMenuItem_ID = 15001;
        public const global::System.Int32 IDM_menLeihverkehr_Popup_Ruckgabe_ID = 15002;
        public const global::System.Int32 IDM_menLeihverkehr_Popup_Verlangern_bis_ID = 15003;
        public const global::System.Int32 IDM_menLeihverkehr_Popup_Vormerkung_loschen_ID = 15006;
        /// <summary>
        /// LST_ list kinds fill 1 through 8 with no gaps or repeats, so an array of 8 entries
        /// indexed by (kind - 1) covers them all; for example LST_LEIHLISTE_EINZELNE_KLASSE (8)
        /// maps to slot 7 and LST_SAEUMNISLISTE_BENUTZER (1) to slot 0. A 0 is not a list kind.
        /// </summary>
        public const global::System.Int32 LST_LEIHLISTE_BENUTZER = 3;
        public const global::System.Int32 LST_LEIHLISTE_EINZELNE_KLASSE = 8;
        public const global::System.Int32 LST_LEIHLISTE_EINZELNER_BENUTZER = 5;
        public const global::System.Int32 LST_LEIHLISTE_MEDIEN = 4;
        public const global::System.Int32 LST_QUITTUNGSBON = 6;
        public const global::System.Int32 LST_QUITTUNGSBON_RUECKGABE = 7;
        public const global::System.Int32 LST_SAEUMNISLISTE_BENUTZER = 1;
        public const global::System.Int32 LST_SAEUMNISLISTE_MEDIEN = 2;
        /// <summary>
        /// The MedienkarteiButton popup is 6420, with items 6421 to 6423 and then 6425; 6424 is
        /// skipped, so the search item is not at popup + 4 and has to be matched by its constant.
        /// </summary>
        public const global::System.String IDA_menPopUp_MedienkarteiButton = "menPopUp_MedienkarteiButton";
        /// <summary>
        /// The ToolbarConfig popup mixes two ranges: the popup and Anpassen use 9150 and 9151,
        /// while the three other items use 6141 to 6143, below the popup ID.
        /// </summary>
        public const global::System.String IDA_menPopup_ToolbarConfig = "menPopup_ToolbarConfig";
        public const global::System.String IDM_menPopUp_MedienkarteiButton = "menPopUp_MedienkarteiButton";
        public const global::System.Int32 IDM_menPopUp_MedienkarteiButton_Popup_ID = 6420;
        public const global::System.Int32 IDM_menPopUp_MedienkarteiButton_Popup_Medien_suchen_ID = 6425;
        public const global::System.Int32 IDM_menPopUp_MedienkarteiButton_Popup_Medium_anlegen_ID = 6421;
        public const global::System.Int32 IDM_menPopUp_MedienkarteiButton_Popup_Medium_bearbeiten_ID = 6422;
        public const global::System.Int32 IDM_menPopUp_MedienkarteiButton_Popup_Medium_loeschen_ID = 6423;
        public const global::System.String IDM_menPopup_ToolbarConfig = "menPopup_ToolbarConfig";
        public const global::System.Int32 IDM_menPopup_ToolbarConfig_Popup_Anpassen_ID = 9151;
        public const global::System.Int32 IDM_menPopup_ToolbarConfig_Popup_config_ID = 6143;
        public const global::System.Int32 IDM_menPopup_ToolbarConfig_Popup_Erster_eintrag_ID = 6141;
        public const global::System.Int32 IDM_menPopup_ToolbarConfig_Popup_ID = 9150;
        public const global::System.Int32 IDM_menPopup_ToolbarConfig_Popup_zweiter_eintrag_ID = 6142;
        /// <summary>
        /// The main shell menu has two number ranges side by side: the umlaut-spelled items and
        /// those with no umlaut sit in 24094–24235, while ue-spelled twins such as
        /// Bearbeiten_Rueckgaengig (18780) sit in 18780–18893. Each spelling is its own constant
        /// with its own number, so switching a name from one spelling to the other changes which
        /// command ID is used.
        /// </summary>
        public const global::System.String IDA_menShell_vo = "menShell_vo";
        public const global::System.String IDM_menShell_vo = "menShell_vo";
        /// <summary>
        /// Fenster_nebeneinander is 24208 and Fenster_überlappend 24207, while its ue twin
        /// Fenster_ueberlappend is 18872; the three window-arrangement constants are not
        /// interchangeable.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Fenster_nebeneinander_ID = 24208;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Fenster_ueberlappend_ID = 18872;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Fenster_überlappend_ID = 24207;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Formular_ID = 24210;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_ID = 24206;
        /// <summary>
        /// The Karteilaschen submenu is 24216 and its nine page items are consecutive, Seite_n =
        /// 24216 + n for n from 1 to 9. So (id - 24216) recovers the page number: 24222 - 24216 = 6
        /// for Seite_6, and any result outside 1..9 is not a page item.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Karteilaschen_ID = 24216;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Karteilaschen_Seite_1_ID = 24217;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Karteilaschen_Seite_2_ID = 24218;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Karteilaschen_Seite_3_ID = 24219;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Karteilaschen_Seite_4_ID = 24220;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Karteilaschen_Seite_5_ID = 24221;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Karteilaschen_Seite_6_ID = 24222;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Karteilaschen_Seite_7_ID = 24223;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Karteilaschen_Seite_8_ID = 24224;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Karteilaschen_Seite_9_ID = 24225;
        /// <summary>
        /// Tabelle 24211 pairs with Formular 24210. The Toolbar submenu 24213 is followed by
        /// Anpassen 24214 and Text_anzeigen 24215, and 24209 and 24212 are not assigned to any
        /// constant in this group.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Tabelle_ID = 24211;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Toolbar_Anpassen_ID = 24214;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Toolbar_ID = 24213;
        public const global::System.Int32 IDM_menShell_vo_Ansicht_Toolbar_Text_anzeigen_ID = 24215;
        /// <summary>
        /// Bearbeiten items lie between 24107 and 24123 under submenu 24106, while the ue twins
        /// Rueckgaengig, Einfuegen, Datensatz_einfuegen and Datensatz_loeschen use 18780–18786.
        /// Record navigation runs previous 24115, next 24116, first 24117 and last 24118, so their
        /// numeric order is not first-to-last.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Alle_auswählen_ID = 24120;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Ausschneiden_ID = 24108;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Datensatz_einfuegen_ID = 18785;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Datensatz_einfügen_ID = 24112;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Datensatz_loeschen_ID = 18786;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Einfuegen_ID = 18783;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Erster_Datensatz_ID = 24117;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Datensatz_löschen_ID = 24113;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Einfügen_ID = 24110;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_ID = 24106;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Kopieren_ID = 24109;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Letzter_Datensatz_ID = 24118;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Nächster_Datensatz_ID = 24116;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Rückgängig_ID = 24107;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Rueckgaengig_ID = 18780;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Suchfilter_aufheben_ID = 24123;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Suchfilter_setzen_ID = 24122;
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Vorheriger_Datensatz_ID = 24115;
        /// <summary>
        /// Benutzer items use 24151–24159 under submenu 24150, with ue twins 18820, 18824 and 18825
        /// for opening the card index, changing and deleting. 24153 and 24157 are not assigned in
        /// this group.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_Benutzer_aendern_ID = 18824;
        public const global::System.Int32 IDM_menShell_vo_Benutzer_Ändern_ID = 24155;
        public const global::System.Int32 IDM_menShell_vo_Benutzer_ID = 24150;
        public const global::System.Int32 IDM_menShell_vo_Benutzer_Inaktiv_ID = 24159;
        public const global::System.Int32 IDM_menShell_vo_Benutzer_Kartei_oeffnen_ID = 18820;
        public const global::System.Int32 IDM_menShell_vo_Benutzer_Kartei_öffnen_ID = 24151;
        public const global::System.Int32 IDM_menShell_vo_Benutzer_Loeschen_ID = 18825;
        public const global::System.Int32 IDM_menShell_vo_Benutzer_Löschen_ID = 24156;
        public const global::System.Int32 IDM_menShell_vo_Benutzer_Neuanlage_ID = 24154;
        public const global::System.Int32 IDM_menShell_vo_Benutzer_Sperren_ID = 24158;
        public const global::System.Int32 IDM_menShell_vo_Benutzer_Suchen_ID = 24152;
        /// <summary>
        /// These two constants use an upper-case MENSHELL_VO prefix. C# names are case-sensitive,
        /// so the mixed-case spelling used by the neighbouring constants does not name them; code
        /// must use this exact upper-case form.
        /// </summary>
        public const global::System.Int32 IDM_MENSHELL_VO_Datei_Ende_ID = 15519;
        public const global::System.Int32 IDM_MENSHELL_VO_Datei_ID = 15518;
        /// <summary>
        /// Dienste items use 24176–24192 under submenu 24175, with gaps at 24178, 24180, 24183,
        /// 24188 and 24191. Aufraeumen alone sits at 18849, in the ue-spelled range.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_Dienste_Aufraeumen_ID = 18849;
        public const global::System.Int32 IDM_menShell_vo_Dienste_Antolin_ID = 24189;
        public const global::System.Int32 IDM_menShell_vo_Dienste_Datenbankeditor_ID = 24186;
        public const global::System.Int32 IDM_menShell_vo_Dienste_Eigene_Abfragen_und_Reports_ID = 24187;
        public const global::System.Int32 IDM_menShell_vo_Dienste_EmailExplorer_ID = 24190;
        public const global::System.Int32 IDM_menShell_vo_Dienste_ID = 24175;
        public const global::System.Int32 IDM_menShell_vo_Dienste_ImportAssistent_ID = 24179;
        public const global::System.Int32 IDM_menShell_vo_Dienste_Inventur_ID = 24182;
        public const global::System.Int32 IDM_menShell_vo_Dienste_Jahreswechsel_ID = 24184;
        public const global::System.Int32 IDM_menShell_vo_Dienste_Nummerngenerator_ID = 24185;
        public const global::System.Int32 IDM_menShell_vo_Dienste_RFIDMonitor_ID = 24192;
        public const global::System.Int32 IDM_menShell_vo_Dienste_Sichern_ID = 24176;
        public const global::System.Int32 IDM_menShell_vo_Dienste_Statistik_ID = 24181;
        public const global::System.Int32 IDM_menShell_vo_Dienste_Wiederherstellen_ID = 24177;
        /// <summary>
        /// Erwerbung items use 24194–24205 under 24193, with the ue twins Informationsergaenzung
        /// 18867 and uebernahme 18866. Lieferanten (24205) is numbered after Etat_verwalten
        /// (24204), though it is declared before several lower numbers.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_Erwerbung_Bestellkartei_ID = 24194;
        public const global::System.Int32 IDM_menShell_vo_Erwerbung_bestellte_Medien_anzeigen_ID = 24196;
        public const global::System.Int32 IDM_menShell_vo_Erwerbung_Etat_verwalten_ID = 24204;
        public const global::System.Int32 IDM_menShell_vo_Erwerbung_ID = 24193;
        public const global::System.Int32 IDM_menShell_vo_Erwerbung_Informationsergaenzung_ID = 18867;
        public const global::System.Int32 IDM_menShell_vo_Erwerbung_Informationsergänzung_ID = 24202;
        public const global::System.Int32 IDM_menShell_vo_Erwerbung_Lieferanten_benachrichtigen_ID = 24199;
        public const global::System.Int32 IDM_menShell_vo_Erwerbung_Lieferanten_ID = 24205;
        public const global::System.Int32 IDM_menShell_vo_Erwerbung_nicht_bestellte_Medien_anzeigen_ID = 24197;
        public const global::System.Int32 IDM_menShell_vo_Erwerbung_Übernahme_ID = 24201;
        public const global::System.Int32 IDM_menShell_vo_Erwerbung_uebernahme_ID = 18866;
        /// <summary>
        /// Hilfe items use 24227–24235 under submenu 24226. The ue-spelled Hilfe_ueber is 18893,
        /// while Hilfe_Über is 24235, so the two about-box constants carry different numbers.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_Hilfe_Dokumentation_ID = 24228;
        public const global::System.Int32 IDM_menShell_vo_Hilfe_ID = 24226;
        public const global::System.Int32 IDM_menShell_vo_Hilfe_Kontexthilfe_ID = 24227;
        public const global::System.Int32 IDM_menShell_vo_Hilfe_Nach_Updates_suchen_ID = 24232;
        public const global::System.Int32 IDM_menShell_vo_Hilfe_Support_ID = 24233;
        public const global::System.Int32 IDM_menShell_vo_Hilfe_Tipp_des_Tages_ID = 24230;
        public const global::System.Int32 IDM_menShell_vo_Hilfe_Über_ID = 24235;
        public const global::System.Int32 IDM_menShell_vo_Hilfe_ueber_ID = 18893;
        /// <summary>
        /// Leihverkehr shell items use 24127–24149 under submenu 24126, the ue twins sit in
        /// 18797–18803, and Leihdatei_editieren alone is 7396, outside both ranges.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Ausleihe_ID = 24127;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Gebuehren_ID = 18803;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Gebühren_ID = 24134;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_ID = 24126;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Leihdatei_editieren_ID = 7396;
        /// <summary>
        /// Listendruck is submenu 24137. Its print items use 24138 to 24146 and its setup items
        /// 24148 and 24149, with 24142, 24145 and 24147 not assigned, so the list items do not
        /// follow a fixed offset from the submenu.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Listendruck_Ausleihliste_für_eine_Klasse_ID = 24144;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Listendruck_Ausleihliste_für_einzelnen_Benutzer_ID = 24143;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Listendruck_Ausleihliste_nach_Benutzer_ID = 24138;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Listendruck_Ausleihliste_nach_Medien_ID = 24139;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Listendruck_Benutzerdefinierte_Ausleihliste_ID = 24146;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Listendruck_ID = 24137;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Listendruck_Listenvorlage_bearbeiten_ID = 24149;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Listendruck_Säumnisliste_nach_Benutzer_ID = 24140;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Listendruck_Säumnisliste_nach_Medien_ID = 24141;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Listendruck_Sortierung_festlegen_ID = 24148;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Mahnassistent_ID = 24135;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Rückgabe_ID = 24128;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Rueckgabe_ID = 18797;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Verlaengerung_Benutzer_ID = 18800;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Verlaengerung_Medium_ID = 18799;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Verlängerung_Benutzer_ID = 24131;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Verlängerung_Medium_ID = 24130;
        public const global::System.Int32 IDM_menShell_vo_Leihverkehr_Vormerkung_ID = 24132;
        /// <summary>
        /// Medien items use 24161–24174 under submenu 24160, with ue twins 18830, 18834 and 18835
        /// for opening the card index, changing and deleting.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_Medien_Abonnements_ID = 24174;
        public const global::System.Int32 IDM_menShell_vo_Medien_aendern_ID = 18834;
        public const global::System.Int32 IDM_menShell_vo_Medien_Ändern_ID = 24165;
        public const global::System.Int32 IDM_menShell_vo_Medien_Duplizieren_ID = 24167;
        public const global::System.Int32 IDM_menShell_vo_Medien_ID = 24160;
        public const global::System.Int32 IDM_menShell_vo_Medien_Kartei_oeffnen_ID = 18830;
        public const global::System.Int32 IDM_menShell_vo_Medien_Kartei_öffnen_ID = 24161;
        public const global::System.Int32 IDM_menShell_vo_Medien_Loeschen_ID = 18835;
        public const global::System.Int32 IDM_menShell_vo_Medien_Löschen_ID = 24166;
        public const global::System.Int32 IDM_menShell_vo_Medien_Neuanlage_ID = 24164;
        public const global::System.Int32 IDM_menShell_vo_Medien_Recherche_ID = 24169;
        public const global::System.Int32 IDM_menShell_vo_Medien_Suchen_ID = 24162;
        public const global::System.Int32 IDM_menShell_vo_Medien_Wer_hatf3_ID = 24171;
        public const global::System.Int32 IDM_menShell_vo_Medien_Zeitschriften_ID = 24173;
        /// <summary>
        /// System items use 24095–24105 under submenu 24094; 24096, 24100 and 24104 are not
        /// assigned. System_Ende (24105) and the upper-case Datei_Ende (15519) are different
        /// numbers.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_System_Anmelden_ID = 24095;
        public const global::System.Int32 IDM_menShell_vo_System_Drucken_ID = 24101;
        public const global::System.Int32 IDM_menShell_vo_System_Einstellungen_ID = 24099;
        public const global::System.Int32 IDM_menShell_vo_System_Ende_ID = 24105;
        public const global::System.Int32 IDM_menShell_vo_System_Freischalten_ID = 24103;
        public const global::System.Int32 IDM_menShell_vo_System_ID = 24094;
        public const global::System.Int32 IDM_menShell_vo_System_Kalender_ID = 24097;
        public const global::System.Int32 IDM_menShell_vo_System_Personal_ID = 24098;
        public const global::System.Int32 IDM_menShell_vo_System_Systeminformation_ID = 24102;
        /// <summary>
        /// The 70 IDTB_ constants use every number from 1 to 71 except 70, each exactly once. An
        /// image strip or lookup array addressed by these values therefore needs index 71 to exist
        /// (72 slots when counting from 0), and position 70 is left free.
        /// </summary>
        public const global::System.Int32 IDTB_abonnements = 71;
        public const global::System.Int32 IDTB_barcode = 39;
        public const global::System.Int32 IDTB_book_blue = 54;
        public const global::System.Int32 IDTB_book_blue_delete = 28;
        public const global::System.Int32 IDTB_book_blue_edit = 27;
        public const global::System.Int32 IDTB_book_blue_find = 29;
        public const global::System.Int32 IDTB_book_blue_new = 56;
        public const global::System.Int32 IDTB_book_blue_next = 11;
        public const global::System.Int32 IDTB_book_blue_preferences = 52;
        public const global::System.Int32 IDTB_book_blue_previous = 12;
        public const global::System.Int32 IDTB_book_open = 53;
        public const global::System.Int32 IDTB_book_open2 = 58;
        public const global::System.Int32 IDTB_book_verlaengerung = 13;
        public const global::System.Int32 IDTB_book_vormerkung = 15;
        public const global::System.Int32 IDTB_books = 25;
        public const global::System.Int32 IDTB_books_view = 31;
        public const global::System.Int32 IDTB_businessmen = 3;
        public const global::System.Int32 IDTB_calendar = 2;
        public const global::System.Int32 IDTB_calendar_31 = 38;
        public const global::System.Int32 IDTB_chart = 40;
        public const global::System.Int32 IDTB_clock = 26;
        public const global::System.Int32 IDTB_copy = 8;
        public const global::System.Int32 IDTB_cut = 7;
        public const global::System.Int32 IDTB_data_into = 34;
        public const global::System.Int32 IDTB_data_previous = 35;
        public const global::System.Int32 IDTB_document_dirty = 60;
        public const global::System.Int32 IDTB_download = 49;
        public const global::System.Int32 IDTB_exit = 6;
        public const global::System.Int32 IDTB_first_aid_box = 50;
        public const global::System.Int32 IDTB_form_blue_edit = 46;
        public const global::System.Int32 IDTB_funnel_add = 61;
        public const global::System.Int32 IDTB_hand_red_card = 17;
        public const global::System.Int32 IDTB_help2 = 48;
        public const global::System.Int32 IDTB_import1 = 36;
        public const global::System.Int32 IDTB_information2 = 51;
        public const global::System.Int32 IDTB_key1 = 5;
        public const global::System.Int32 IDTB_keyboard_key = 1;
        public const global::System.Int32 IDTB_mail_earth = 41;
        public const global::System.Int32 IDTB_mail_write = 42;
        public const global::System.Int32 IDTB_MedienRecherche = 30;
        public const global::System.Int32 IDTB_minibus_orange = 44;
        public const global::System.Int32 IDTB_money = 16;
        public const global::System.Int32 IDTB_navigate_beginning = 62;
        public const global::System.Int32 IDTB_navigate_end = 63;
        public const global::System.Int32 IDTB_navigate_left = 67;
        public const global::System.Int32 IDTB_navigate_left2 = 65;
        public const global::System.Int32 IDTB_navigate_right = 66;
        public const global::System.Int32 IDTB_navigate_right2 = 64;
        public const global::System.Int32 IDTB_news = 33;
        public const global::System.Int32 IDTB_paste = 9;
        public const global::System.Int32 IDTB_preferences = 4;
        public const global::System.Int32 IDTB_printer = 57;
        public const global::System.Int32 IDTB_recycle = 37;
        public const global::System.Int32 IDTB_rfid = 69;
        public const global::System.Int32 IDTB_shelf = 68;
        public const global::System.Int32 IDTB_shoppingcart = 43;
        public const global::System.Int32 IDTB_sort_az_descending = 18;
        public const global::System.Int32 IDTB_table_sql = 47;
        public const global::System.Int32 IDTB_undo = 10;
        public const global::System.Int32 IDTB_user1_add = 20;
        public const global::System.Int32 IDTB_user1_delete = 22;
        public const global::System.Int32 IDTB_user1_edit = 21;
        public const global::System.Int32 IDTB_user1_find = 23;
        public const global::System.Int32 IDTB_user1_lock = 24;
        public const global::System.Int32 IDTB_user1_new = 59;
        public const global::System.Int32 IDTB_user1_time = 14;
        public const global::System.Int32 IDTB_user1_view = 55;
        public const global::System.Int32 IDTB_users4 = 19;
        public const global::System.Int32 IDTB_wallet_closed_edit = 45;
        public const global::System.Int32 IDTB_wer_hat = 32;
        /// <summary>
        /// Toolbar messages are WM_USER (1024) plus an offset: 1089 = 1024 + 65, 1090 = 1024 + 66
        /// and 1108 = 1024 + 84. The first two are the ANSI forms of the get and set button-info
        /// messages, so any structure sent with them must use single-byte text.
        /// </summary>
        public const global::System.Int32 TB_GETBUTTONINFO = 1089;
        public const global::System.Int32 TB_SETBUTTONINFO = 1090;
        public const global::System.Int32 TB_SETEXTENDEDSTYLE = 1108;
        /// <summary>
        /// Declared UInt32 because 0xFFFFFD3A does not fit in a positive Int32; read as a signed
        /// 32-bit value it is -710. A notification code held in an Int32 has to be cast before
        /// comparing, e.g. unchecked((uint)code) == TBN_DROPDOWN.
        /// </summary>
        public const global::System.UInt32 TBN_DROPDOWN = 0xFFFFFD3A;
        /// <summary>
        /// TBSTYLE_DROPDOWN (8) is a button style bit, while TBSTYLE_EX_DRAWDDARROWS (1) belongs to
        /// the extended style set with TB_SETEXTENDEDSTYLE. They live in different style words, so
        /// each must be applied to its own field.
        /// </summary>
        public const global::System.Int32 TBSTYLE_DROPDOWN = 8;
        public const global::System.Int32 TBSTYLE_EX_DRAWDDARROWS = 1;
        /// <summary>
        /// AFI values for tags: 0 for a medium in stock, 1 for one on loan, 9 for a user card.
        /// RFID_BNUMMER (1) and RFID_MNUMMER (2) are a separate two-member set whose values overlap
        /// these.
        /// </summary>
        public const global::System.Int32 RFID_AFI_BENUTZER = 9;
        public const global::System.Int32 RFID_AFI_MEDIUM_AUSGELIEHEN = 1;
        public const global::System.Int32 RFID_AFI_MEDIUM_IM_BESTAND = 0;
        public const global::System.Int32 RFID_BNUMMER = 1;
        /// <summary>
        /// The RFID commands are hex bytes written as two-digit groups separated by single spaces.
        /// Each _PREFIX/_SUFFIX pair is joined around a hex field as PREFIX + field + SUFFIX. Each
        /// prefix ends in a space and each suffix except RFID_WRITE_BLOCK_SUFFIX starts with one,
        /// so the inserted field itself has no outer spaces.
        /// </summary>
        public const global::System.String RFID_GET_SYSTEM_INFO_ADDRESSED_PREFIX = "01 12 00 03 04 18 22 2B ";
        public const global::System.String RFID_GET_SYSTEM_INFO_ADDRESSED_SUFFIX = " 00 00";
        /// <summary>
        /// Complete commands with no inserted field; they are sent exactly as written, and their
        /// spacing already matches the prefix-and-suffix forms.
        /// </summary>
        public const global::System.String RFID_GET_SYSTEM_INFO_NON_ADDRESSED = "01 0A 00 03 04 18 02 2B 00 00";
        public const global::System.String RFID_INVENTORY = "01 0b 00 03 04 14 06 01 00 00 00";
        public const global::System.Int32 RFID_MNUMMER = 2;
        public const global::System.String RFID_READ_SINGLE_BLOCK_ADDRESSED_PREFIX = "01 13 00 03 04 18 22 20 ";
        /// <summary>
        /// Read-block prefixes come in an addressed and a non-addressed form, and both are closed
        /// with RFID_READ_SINGLE_BLOCK_SUFFIX. The field placed between them uses the same
        /// space-separated two-digit layout.
        /// </summary>
        public const global::System.String RFID_READ_SINGLE_BLOCK_PREFIX = "01 0b 00 03 04 18 02 20 ";
        public const global::System.String RFID_READ_SINGLE_BLOCK_SUFFIX = " 00 00";
        public const global::System.String RFID_WRITE_AFI_ADDRESSED_PREFIX = "01 13 00 03 04 18 22 27 ";
        public const global::System.String RFID_WRITE_AFI_NON_ADDRESSED_PREFIX = "01 0b 00 03 04 18 02 27 ";
        public const global::System.String RFID_WRITE_AFI_SUFFIX = " 00 00";
        /// <summary>
        /// RFID_WRITE_BLOCK_SUFFIX has no leading space, unlike the other suffixes, so the data
        /// placed between RFID_WRITE_BLOCK_PREFIX and it has to end with its own space to keep the
        /// groups apart; e.g. data "AA BB " yields "... AA BB 00 00".
        /// </summary>
        public const global::System.String RFID_WRITE_BLOCK_PREFIX = "01 0F 00 03 04 18 02 21 ";
        public const global::System.String RFID_WRITE_BLOCK_SUFFIX = "00 00";
        /// <summary>
        /// Icon resource number 101; it equals IDL_AUTOR, but the two belong to unrelated sets.
        /// </summary>
        public const global::System.Int32 IDI_STANDARDICON = 101;
        /// <summary>
        /// CryptoAPI values: CALG_MD5 (0x8003) selects MD5 in CryptCreateHash, and its digest is 16
        /// bytes, so a buffer for HP_HASHVAL needs 16 bytes. HP_HASHSIZE (4) asks for that length
        /// as a 4-byte DWORD, and CRYPT_NEWKEYSET (8) makes CryptAcquireContext create the key
        /// container instead of opening an existing one.
        /// </summary>
        public const global::System.Int32 CALG_MD5 = 0x00008003;
        public const global::System.Int32 CRYPT_NEWKEYSET = 0x00000008;
        public const global::System.Int32 HP_HASHSIZE = 0x00000004;
        public const global::System.Int32 HP_HASHVAL = 0x00000002;
        /// <summary>
        /// IMPORT_DATA_ selects what is imported (1 to 5, no gaps), while IMPORT_TYP_ selects the
        /// file format. The format codes are split between this block (1, 2, 4) and a later block
        /// (3, 5 to 9); together they cover 1 through 9 once each, so a new format needs a number
        /// of 10 or more.
        /// </summary>
        public const global::System.Int32 IMPORT_DATA_AUSLEIH = 4;
        public const global::System.Int32 IMPORT_DATA_BENUTZER = 3;
        public const global::System.Int32 IMPORT_DATA_MEDIEN = 1;
        public const global::System.Int32 IMPORT_DATA_SWORT = 2;
        public const global::System.Int32 IMPORT_DATA_ZEITSCHRIFTEN = 5;
        public const global::System.Int32 IMPORT_TYP_CSV = 2;
        public const global::System.Int32 IMPORT_TYP_FELI = 4;
        public const global::System.Int32 IMPORT_TYP_MAB = 1;
        /// <summary>
        /// Provider types for the dwProvType argument of CryptAcquireContext; PROV_RSA_FULL (1) is
        /// the type that supports MD5 hashing. The numbers are not contiguous: 7 to 11, 18 and 19
        /// are absent.
        /// </summary>
        public const global::System.Int32 PROV_DSS = 0x00000003;
        public const global::System.Int32 PROV_DSS_DH = 0x0000000D;
        public const global::System.Int32 PROV_EC_ECDSA_FULL = 0x00000010;
        public const global::System.Int32 PROV_EC_ECDSA_SIG = 0x0000000E;
        public const global::System.Int32 PROV_EC_ECNRA_FULL = 0x00000011;
        public const global::System.Int32 PROV_EC_ECNRA_SIG = 0x0000000F;
        public const global::System.Int32 PROV_FORTEZZA = 0x00000004;
        public const global::System.Int32 PROV_MS_EXCHANGE = 0x00000005;
        public const global::System.Int32 PROV_RSA_FULL = 0x00000001;
        public const global::System.Int32 PROV_RSA_SCHANNEL = 0x0000000C;
        public const global::System.Int32 PROV_RSA_SIG = 0x00000002;
        public const global::System.Int32 PROV_SPYRUS_LYNKS = 0x00000014;
        public const global::System.Int32 PROV_SSL = 0x00000006;
        /// <summary>
        /// All five backup results are negative and distinct, from -1 to -5, so a test such as
        /// result &lt; 0 catches every one of them. BACKUP_NOTEMPFILE has no ERROR_ infix but sits
        /// in the same range at -1.
        /// </summary>
        public const global::System.Int32 BACKUP_ERROR_CANNOTREADSOURCE = -0x00000004;
        public const global::System.Int32 BACKUP_ERROR_CANNOTSUPPRESSTEMP = -0x00000005;
        public const global::System.Int32 BACKUP_ERROR_COMPRESS = -0x00000003;
        public const global::System.Int32 BACKUP_ERROR_OPENTEMP = -0x00000002;
        public const global::System.Int32 BACKUP_NOTEMPFILE = -0x00000001;
        /// <summary>
        /// Restore codes run -1 to -7, each used once, and their numbers do not line up with the
        /// backup codes: CANNOTREADSOURCE is -4 for backup but -3 for restore. A shared message
        /// table keyed by number alone would therefore show the wrong text for one of them.
        /// </summary>
        public const global::System.Int32 RESTORE_ERROR_CANNOTOPENFILE = -0x00000002;
        public const global::System.Int32 RESTORE_ERROR_CANNOTREADSOURCE = -0x00000003;
        public const global::System.Int32 RESTORE_ERROR_CANNOTSUPPRESSTEMP = -0x00000007;
        public const global::System.Int32 RESTORE_ERROR_CANNOTWRITEDEST = -0x00000004;
        public const global::System.Int32 RESTORE_ERROR_DECOMPRESS = -0x00000005;
        public const global::System.Int32 RESTORE_ERROR_NOTENOUGHSPACE = -0x00000001;
        public const global::System.Int32 RESTORE_NOTEMPFILE = -0x00000006;
        /// <summary>
        /// The general data popup is 19462 with Loeschen 19463, Bearbeiten 19465 and
        /// Ausleihliste_anzeigen 19466; 19464 is skipped.
        /// </summary>
        public const global::System.String IDA_dtaGeneralPopUp_vo = "dtaGeneralPopUp_vo";
        public const global::System.String IDA_menDtaBBrowser = "menDtaBBrowser";
        public const global::System.String IDA_ToolbarMenu = "ToolbarMenu";
        public const global::System.String IDM_dtaGeneralPopUp_vo = "dtaGeneralPopUp_vo";
        public const global::System.Int32 IDM_dtaGeneralPopUp_vo_PopUp_ID = 19462;
        public const global::System.Int32 IDM_dtaGeneralPopUp_vo_PopUp_Bearbeiten_ID = 19465;
        public const global::System.Int32 IDM_dtaGeneralPopUp_vo_PopUp_Loeschen_ID = 19463;
        public const global::System.Int32 IDM_dtaGeneralPopUp_vo_PopUp_Ausleihliste_anzeigen_ID = 19466;
        /// <summary>
        /// DBBrowser context IDs are 15001–15012 except the delete items: markierte_loeschen is
        /// 15495, markierte_löschen 8266, and markierte_loschen (declared further down) 15006. Each
        /// spelling maps to its own number, so the one the menu uses has to be chosen exactly.
        /// </summary>
        public const global::System.String IDM_menDtaBBrowser = "menDtaBBrowser";
        public const global::System.Int32 IDM_menDtaBBrowser_Context_ID = 15001;
        public const global::System.Int32 IDM_menDtaBBrowser_Context_markierte_drucken_ID = 15002;
        public const global::System.Int32 IDM_menDtaBBrowser_Context_markierte_exportieren_ID = 15003;
        public const global::System.Int32 IDM_menDtaBBrowser_Context_Formularansicht_ID = 15004;
        public const global::System.Int32 IDM_menDtaBBrowser_Context_Tabellenansicht_ID = 15005;
        public const global::System.Int32 IDM_menDtaBBrowser_Context_markierte_loeschen_ID = 15495;
        public const global::System.Int32 IDM_menDtaBBrowser_Context_Suchfilter_setzen_ID = 15007;
        public const global::System.Int32 IDM_menDtaBBrowser_Context_TO_DELETE_ID = 15012;
        public const global::System.Int32 IDM_menDtaBBrowser_Context_markierte_löschen_ID = 8266;
        /// <summary>
        /// This shell-menu item is declared among the DBBrowser IDs and has the low value 5002,
        /// outside both the 24xxx and the 18xxx shell ranges.
        /// </summary>
        public const global::System.Int32 IDM_menShell_vo_Bearbeiten_Gehe_Zu_RFIDElement_ID = 5002;
        public const global::System.Int32 IDM_menDtaBBrowser_Context_Suchfilter_aufheben_ID = 15008;
        /// <summary>
        /// Toolbar menu items run 4862 to 4875 under popup 4861, each number used once. Loeschen
        /// (4866) is declared after the two record items, though it is numbered before them.
        /// </summary>
        public const global::System.String IDM_ToolbarMenu = "ToolbarMenu";
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Rueckgaengig_ID = 4862;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Ausschneiden_ID = 4863;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Kopieren_ID = 4864;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Einfuegen_ID = 4865;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Datensatz_einfuegen_ID = 4867;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Datensatz_loeschen_ID = 4868;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Loeschen_ID = 4866;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Zurueck_ID = 4869;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Vor_ID = 4870;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Dateianfang_ID = 4871;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Gehe_zu_ID = 4872;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Dateiende_ID = 4873;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Suche_ID = 4874;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_Weitersuchen_ID = 4875;
        public const global::System.Int32 IDM_ToolbarMenu_Toolbar_ID = 4861;
        /// <summary>
        /// Column-caption context: popup 30424, freeze 30425 and unfreeze 30426, consecutive and
        /// far above the other ranges.
        /// </summary>
        public const global::System.Int32 IDM_menDtaBBrowserCaption_Context_ID = 30424;
        public const global::System.Int32 IDM_menDtaBBrowserCaption_Context_Spalte_einfrieren_ID = 30425;
        public const global::System.Int32 IDM_menDtaBBrowserCaption_Context_Einfrieren_aufheben_ID = 30426;
        public const global::System.Int32 IDM_menDtaBBrowser_Context_markierte_loschen_ID = 15006;
        /// <summary>
        /// Window message 0x020A, that is 522 decimal, the mouse-wheel message number.
        /// </summary>
        public const global::System.Int32 WM_MOUSEWHEEL = 0x0000020A;
        /// <summary>
        /// Compile-time switch: because it is const false, an if (lHTTPDebug) block has a constant
        /// condition and C# treats its body as unreachable. Turning the output on means changing
        /// this line and rebuilding every assembly that reads it.
        /// </summary>
        public const global::System.Boolean lHTTPDebug = false;
        /// <summary>
        /// File names with no directory part. A relative name used as it stands resolves against
        /// the process's current directory, so the same constant can point to different files if
        /// that directory changes between writing and reading.
        /// </summary>
        public const global::System.String YAZ_BATCHFILE = "yaz-batch.bat";
        public const global::System.String YAZ_CONVERTFILE = "yaz-convert.bat";
        public const global::System.String YAZ_MARCFILE = "yaz-daten.marc";
        public const global::System.String YAZ_OUTPUTFILE = "yaz-daten.raw";
        public const global::System.String YAZ_SCRIPTFILE = "yaz-script.txt";
        /// <summary>
        /// Json_Indent is 4, so n levels of indentation at that width take 4 × n spaces, e.g. 12
        /// for three levels. JsonBufAllocUnit is 0x10000 = 65,536; rounding a 70,000-byte need up
        /// to whole units gives 2 units, that is 131,072 bytes.
        /// </summary>
        public const global::System.Int32 Json_Indent = 4;
        public const global::System.Int32 JsonBufAllocUnit = 0x00010000;
        /// <summary>
        /// ASCII codes: 34 double quote, 44 comma, 47 slash, 58 colon, 91 and 93 square brackets,
        /// 92 backslash, 123 and 125 curly braces. The letters b, f, n, r, t and u (98, 102, 110,
        /// 114, 116, 117) are those that may follow a backslash in a JSON string escape.
        /// </summary>
        public const global::System.Int32 JsonChar_b = 98;
        public const global::System.Int32 JsonChar_BackSlash = 92;
        public const global::System.Int32 JsonChar_Colon = 58;
        public const global::System.Int32 JsonChar_Comma = 44;
        public const global::System.Int32 JsonChar_DblQuote = 34;
        public const global::System.Int32 JsonChar_f = 102;
        public const global::System.Int32 JsonChar_FwdSlash = 47;
        public const global::System.Int32 JsonChar_LCurlyBracket = 123;
        public const global::System.Int32 JsonChar_LSqrBracket = 91;
        public const global::System.Int32 JsonChar_n = 110;
        public const global::System.Int32 JsonChar_r = 114;
        public const global::System.Int32 JsonChar_RCurlyBracket = 125;
        public const global::System.Int32 JsonChar_RSqrBracket = 93;
        public const global::System.Int32 JsonChar_t = 116;
        public const global::System.Int32 JsonChar_u = 117;
        /// <summary>
        /// JsonType_ tags run 0 to 6, each used once. JsonType_String is 0, so a tag left at its
        /// default value reads as a string.
        /// </summary>
        public const global::System.Int32 JsonType_Array = 6;
        public const global::System.Int32 JsonType_Logic = 3;
        public const global::System.Int32 JsonType_LongInt = 1;
        public const global::System.Int32 JsonType_Null = 4;
        public const global::System.Int32 JsonType_Object = 5;
        public const global::System.Int32 JsonType_Real8 = 2;
        public const global::System.Int32 JsonType_String = 0;
        /// <summary>
        /// Licence levels are one-character strings, not numbers. C# == compares them by content,
        /// and ordinal ordering ranks "9" above "7"; a two-character value such as "10" would rank
        /// below "3" in that ordering, so comparing levels by string order only works while every
        /// code stays one digit.
        /// </summary>
        public const global::System.String LICENCE_LITE = "0";
        public const global::System.String LICENCE_OPAC = "9";
        public const global::System.String LICENCE_PROFESSIONAL_3 = "3";
        public const global::System.String LICENCE_PROFESSIONAL_5 = "5";
        public const global::System.String LICENCE_STANDARD = "1";
        public const global::System.String LICENCE_ULTIMATE = "7";
        /// <summary>
        /// Second block of import formats: 3, 5, 6, 7, 8 and 9 complete the numbering begun by
        /// IMPORT_TYP_MAB, IMPORT_TYP_CSV and IMPORT_TYP_FELI above.
        /// </summary>
        public const global::System.Int32 IMPORT_TYP_DDB = 6;
        public const global::System.Int32 IMPORT_TYP_MARC21 = 9;
        public const global::System.Int32 IMPORT_TYP_MARC21XML = 8;
        public const global::System.Int32 IMPORT_TYP_PICA = 7;
        public const global::System.Int32 IMPORT_TYP_USMARC = 3;
        public const global::System.Int32 IMPORT_TYP_ZACK = 5;
        /// <summary>
        /// Line length 2048. A buffer sized from it that also holds a terminating null needs 2049
        /// positions.
        /// </summary>
        public const global::System.Int32 MAXLINE = 2048;
        /// <summary>
        /// WinINet option numbers for the dwOption argument of InternetSetOption: 43 sets the proxy
        /// user name and 44 the proxy password, each passed as a string buffer together with its
        /// length.
        /// </summary>
        public const global::System.Int32 INTERNET_OPTION_PROXY_PASSWORD = 44;
        public const global::System.Int32 INTERNET_OPTION_PROXY_USERNAME = 43;
        /// <summary>
        /// Z39.50 server toggle popup 12703 with its single item 12704.
        /// </summary>
        public const global::System.String IDA_menPopup_Z3950ServerToggle = "menPopup_Z3950ServerToggle";
        public const global::System.String IDM_menPopup_Z3950ServerToggle = "menPopup_Z3950ServerToggle";
        public const global::System.Int32 IDM_menPopup_Z3950ServerToggle_Popup_ID = 12703;
        public const global::System.Int32 IDM_menPopup_Z3950ServerToggle_Popup_ServerQuelle_aktivierenf2deaktivieren_ID = 12704;
        /// <summary>
        /// Zero marks "no licence"; an Int32 licence kind left at its default therefore reads as
        /// unlicensed.
        /// </summary>
        public const global::System.Int32 LIZENZ_ART_UNLIZENSIERT = 0;
        /// <summary>
        /// Compile-time switch like lHTTPDebug: a const false condition makes dependent code
        /// unreachable, and a change takes effect only after every reading assembly is rebuilt.
        /// </summary>
        public const global::System.Boolean debug = false;
        /// <summary>
        /// Authentication modes 1 (Windows) and 2 (server login); there is no zero member, so a
        /// default 0 selects neither mode.
        /// </summary>
        public const global::System.Int32 SQL_AUTH_MODE_SERVER = 2;
        public const global::System.Int32 SQL_AUTH_MODE_WINDOWS = 1;
        /// <summary>
        /// Folder-browse flags combine with OR: BIF_USENEWUI is 0x40 | 0x10 = 0x50, that is
        /// BIF_NEWDIALOGSTYLE plus BIF_EDITBOX, so passing it alone already turns the edit box on.
        /// </summary>
        public const global::System.Int32 BIF_EDITBOX = 0x00000010;
        public const global::System.Int32 BIF_NEWDIALOGSTYLE = 0x00000040;
        public const global::System.Int32 BIF_USENEWUI = 0x00000050 /*BIF_NEWDIALOGSTYLE | 0x00000010*/;
        public const global::System.String CRYPT_KEY = "CRYPT_KEY_PLACEHOLDER";
        /// <summary>
        /// A bare line feed, not the Windows "\r\n" pair; text joined with it has no carriage
        /// returns.
        /// </summary>
        public const global::System.String LF = "\n";
        /// <summary>
        /// RTF fragments: rtf_start opens a group with { that only rtf_end closes, so a document is
        /// rtf_start + body + rtf_end, and leaving out rtf_end leaves the braces unbalanced. In the
        /// body, rtf_break forces a line break; the raw CR LF after \line only keeps the source
        /// readable, since RTF readers ignore bare line ends.
        /// </summary>
        public const global::System.String rtf_break = " \\line \r\n";
        /// <summary>
        /// Starts a fresh paragraph (\pard resets paragraph settings) with a single tab stop at
        /// 1988 twips; at 1440 twips per inch that is 1988 / 1440 = 1.38 inch, about 3.5 cm, so
        /// text after rtf_tab lines up at that position.
        /// </summary>
        public const global::System.String rtf_define_tabstop = "\\pard\\tx1988 ";
        public const global::System.String rtf_end = "}";
        /// <summary>
        /// \ansicpg1252 declares the Windows-1252 code page and \deflang1031 sets German (locale
        /// 1031) as the default language. Characters outside that code page have to be written as
        /// RTF escapes, not placed raw in the body.
        /// </summary>
        public const global::System.String rtf_start = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1031";
        public const global::System.String rtf_tab = " \\tab ";
        /// <summary>
        /// Sound codes run 1 to 6, but SND_LEIHVERKEHR and SND_MEDIUM_NICHT_AUSGELIEHEN are both 6.
        /// A switch over these codes can list only one of them as a case label, and both play
        /// whatever that case does.
        /// </summary>
        public const global::System.Int32 SND_BENUTZER_NICHT_GEFUNDEN = 2;
        public const global::System.Int32 SND_GEBUCHT = 1;
        public const global::System.Int32 SND_HINWEIS = 5;
        public const global::System.Int32 SND_LEIHVERKEHR = 6;
        public const global::System.Int32 SND_MEDIUM_NICHT_AUSGELIEHEN = 6;
        public const global::System.Int32 SND_MEDIUM_NICHT_GEFUNDEN = 3;
        public const global::System.Int32 SND_MEDIUM_VORGEMERKT = 4;
        /// <summary>
        /// 259 is the exit code Windows reports for a process or thread that has not ended yet.
        /// Being UInt32, it compares directly with an unsigned exit-code value without a cast.
        /// </summary>
        public const global::System.UInt32 STILL_ACTIVE = 259;
        /// <summary>
        /// Both are 32, the character length of the device-name and form-name fields of a Windows
        /// DEVMODE record; a buffer for either field needs room for 32 characters including its
        /// null.
        /// </summary>
        public const global::System.Int32 CCHDEVICENAME = 32;
        public const global::System.Int32 CCHFORMNAME = 32;
        /// <summary>
        /// Language numbers for the report library: GERMAN is 0, ENGLISH 1, the others 2 to 41 with
        /// each used once, and CMBTLANG_DEFAULT is -1. This numbering differs from Windows locale
        /// IDs (German is 1031 there, as in rtf_start), so these values suit the Int32 nLanguage of
        /// LlJobOpen, not the UInt32 nLCID of LlJobOpenLCID.
        /// </summary>
        public const global::System.Int32 CMBTLANG_AFRIKAANS = 3;
        public const global::System.Int32 CMBTLANG_ALBANIAN = 4;
        public const global::System.Int32 CMBTLANG_ARABIC = 2;
        public const global::System.Int32 CMBTLANG_BASQUE = 5;
        public const global::System.Int32 CMBTLANG_BULGARIAN = 6;
        public const global::System.Int32 CMBTLANG_BYELORUSSIAN = 7;
        public const global::System.Int32 CMBTLANG_CATALAN = 8;
        public const global::System.Int32 CMBTLANG_CHINESE = 9;
        public const global::System.Int32 CMBTLANG_CROATIAN = 10;
        public const global::System.Int32 CMBTLANG_CZECH = 11;
        public const global::System.Int32 CMBTLANG_DANISH = 12;
        public const global::System.Int32 CMBTLANG_DEFAULT = -0x00000001;
        public const global::System.Int32 CMBTLANG_DUTCH = 13;
        public const global::System.Int32 CMBTLANG_ENGLISH = 1;
        public const global::System.Int32 CMBTLANG_ESTONIAN = 14;
        public const global::System.Int32 CMBTLANG_FAEROESE = 15;
        public const global::System.Int32 CMBTLANG_FARSI = 16;
        public const global::System.Int32 CMBTLANG_FINNISH = 17;
        public const global::System.Int32 CMBTLANG_FRENCH = 18;
        public const global::System.Int32 CMBTLANG_GERMAN = 0;
        public const global::System.Int32 CMBTLANG_GREEK = 19;
        public const global::System.Int32 CMBTLANG_HEBREW = 20;
        public const global::System.Int32 CMBTLANG_HUNGARIAN = 21;
        public const global::System.Int32 CMBTLANG_ICELANDIC = 22;
        public const global::System.Int32 CMBTLANG_INDONESIAN = 23;
        public const global::System.Int32 CMBTLANG_ITALIAN = 24;
        public const global::System.Int32 CMBTLANG_JAPANESE = 25;
        public const global::System.Int32 CMBTLANG_KOREAN = 26;
        public const global::System.Int32 CMBTLANG_LATVIAN = 27;
        public const global::System.Int32 CMBTLANG_LITHUANIAN = 28;
        public const global::System.Int32 CMBTLANG_NORWEGIAN = 29;
        public const global::System.Int32 CMBTLANG_POLISH = 30;
        public const global::System.Int32 CMBTLANG_PORTUGUESE = 31;
        public const global::System.Int32 CMBTLANG_ROMANIAN = 32;
        public const global::System.Int32 CMBTLANG_RUSSIAN = 33;
        /// <summary>
        /// SERBIAN is 36, numbered after SLOVAK (34) and SLOVENIAN (35) although it is declared
        /// before them.
        /// </summary>
        public const global::System.Int32 CMBTLANG_SERBIAN = 36;
        public const global::System.Int32 CMBTLANG_SLOVAK = 34;
        public const global::System.Int32 CMBTLANG_SLOVENIAN = 35;
        public const global::System.Int32 CMBTLANG_SPANISH = 37;
        public const global::System.Int32 CMBTLANG_SWEDISH = 38;
        public const global::System.Int32 CMBTLANG_THAI = 39;
        public const global::System.Int32 CMBTLANG_TURKISH = 40;
        public const global::System.Int32 CMBTLANG_UKRAINIAN = 41;
        /// <summary>
        /// Flags for the nFlags argument of LlAssociatePreviewControl: bits 0 and 1 are options,
        /// and LL_ASSOCIATEPREVIEWCONTROLMASK_ATTACHLOCATION (0x3C) selects bits 2 to 5, where the
        /// placement value goes. PRV_REPLACE is 0 there, so it is what you get when no placement is
        /// set. Example: DELETE_ON_CLOSE | PRV_ADD_TO_CONTROL_IN_TAB = 0x09, and 0x09 &amp; 0x3C =
        /// 0x08 recovers the placement.
        /// </summary>
        public const global::System.Int32 LL_ASSOCIATEPREVIEWCONTROLFLAG_DELETE_ON_CLOSE = 0x00000001;
        public const global::System.Int32 LL_ASSOCIATEPREVIEWCONTROLFLAG_HANDLE_IS_ATTACHINFO = 0x00000002;
        public const global::System.Int32 LL_ASSOCIATEPREVIEWCONTROLFLAG_PRV_REPLACE = 0x00000000;
        public const global::System.Int32 LL_ASSOCIATEPREVIEWCONTROLFLAG_PRV_ADD_TO_CONTROL_STACK = 0x00000004;
        public const global::System.Int32 LL_ASSOCIATEPREVIEWCONTROLFLAG_PRV_ADD_TO_CONTROL_IN_TAB = 0x00000008;
        public const global::System.Int32 LL_ASSOCIATEPREVIEWCONTROLMASK_ATTACHLOCATION = 0x0000003C;
        /// <summary>
        /// Barcode type values are LL_BARCODE (0x40000000) plus a method number in the low byte,
        /// which LL_BARCODE_METHODMASK (0xFF) extracts: LL_BARCODE_CODE39 &amp; 0xFF = 0x1A.
        /// Several names share one value: EAN13 = GTIN13 = the bare LL_BARCODE (method 0), EAN8 =
        /// GTIN8, EAN14 = GTIN14, EAN128 = GS1_128, and LL_BARCODE_LLXSTART = PDF417 = 0x40000040.
        /// </summary>
        public const global::System.Int32 LL_BARCODE = 0x40000000;
        public const global::System.Int32 LL_BARCODE_LLXSTART = 0x40000040;
        public const global::System.Int32 LL_BARCODE_3OF9 = 0x40000004;
        public const global::System.Int32 LL_BARCODE_25DATALOGIC = 0x40000007;
        public const global::System.Int32 LL_BARCODE_25INDUSTRIAL = 0x40000005;
        public const global::System.Int32 LL_BARCODE_25INTERLEAVED = 0x40000006;
        public const global::System.Int32 LL_BARCODE_25MATRIX = 0x40000008;
        public const global::System.Int32 LL_BARCODE_POSTNET = 0x40000009;
        public const global::System.Int32 LL_BARCODE_AZTEC = 0x40000045;
        public const global::System.Int32 LL_BARCODE_CODABAR = 0x4000000B;
        public const global::System.Int32 LL_BARCODE_CODE11 = 0x40000013;
        public const global::System.Int32 LL_BARCODE_CODE39 = 0x4000001A;
        public const global::System.Int32 LL_BARCODE_CODE128 = 0x4000000D;
        public const global::System.Int32 LL_BARCODE_CODE39_CRC43 = 0x4000001B;
        public const global::System.Int32 LL_BARCODE_CODE39_EXT = 0x4000001D;
        public const global::System.Int32 LL_BARCODE_CODE93 = 0x40000011;
        /// <summary>
        /// The methods from 0x40 upward are PDF417 0x40, MAXICODE 0x41, MAXICODE_UPS 0x42,
        /// DATAMATRIX 0x44, AZTEC 0x45 and QRCODE 0x46; 0x43 is not assigned. The lower methods run
        /// from 0x00 to 0x29.
        /// </summary>
        public const global::System.Int32 LL_BARCODE_DATAMATRIX = 0x40000044;
        public const global::System.Int32 LL_BARCODE_DP_IDENTCODE = 0x4000000F;
        public const global::System.Int32 LL_BARCODE_DP_LEITCODE = 0x4000000E;
        public const global::System.Int32 LL_BARCODE_EAN128 = 0x4000000C;
        public const global::System.Int32 LL_BARCODE_EAN13 = 0x40000000;
        public const global::System.Int32 LL_BARCODE_EAN14 = 0x40000018;
        public const global::System.Int32 LL_BARCODE_EAN8 = 0x40000001;
        public const global::System.Int32 LL_BARCODE_FIM = 0x4000000A;
        public const global::System.Int32 LL_BARCODE_GERMAN_PARCEL = 0x40000010;
        public const global::System.Int32 LL_BARCODE_GS1 = 0x40000023;
        public const global::System.Int32 LL_BARCODE_GS1_128 = 0x4000000C;
        public const global::System.Int32 LL_BARCODE_GS1_TRUNCATED = 0x40000024;
        public const global::System.Int32 LL_BARCODE_GS1_STACKED = 0x40000025;
        public const global::System.Int32 LL_BARCODE_GS1_STACKED_OMNI = 0x40000026;
        public const global::System.Int32 LL_BARCODE_GS1_LIMITED = 0x40000027;
        public const global::System.Int32 LL_BARCODE_GS1_EXPANDED = 0x40000028;
        public const global::System.Int32 LL_BARCODE_GTIN8 = 0x40000001;
        public const global::System.Int32 LL_BARCODE_GTIN13 = 0x40000000;
        public const global::System.Int32 LL_BARCODE_GTIN14 = 0x40000018;
        public const global::System.Int32 LL_BARCODE_INTELLIGENT_MAIL = 0x40000029;
        public const global::System.Int32 LL_BARCODE_ISBN = 0x40000022;
        public const global::System.Int32 LL_BARCODE_JAPANESE_POSTAL = 0x4000001E;
        public const global::System.Int32 LL_BARCODE_MAXICODE = 0x40000041;
        public const global::System.Int32 LL_BARCODE_MAXICODE_UPS = 0x40000042;
        public const global::System.Int32 LL_BARCODE_METHODMASK = 0x000000FF;
        public const global::System.Int32 LL_BARCODE_MSI = 0x40000012;
        public const global::System.Int32 LL_BARCODE_MSI_10_10 = 0x40000015;
        public const global::System.Int32 LL_BARCODE_MSI_10_CD = 0x40000014;
        public const global::System.Int32 LL_BARCODE_MSI_11_10 = 0x40000016;
        public const global::System.Int32 LL_BARCODE_MSI_PLAIN = 0x40000017;
        public const global::System.Int32 LL_BARCODE_PDF417 = 0x40000040;
        public const global::System.Int32 LL_BARCODE_PZN = 0x4000001C;
        public const global::System.Int32 LL_BARCODE_QRCODE = 0x40000046;
        public const global::System.Int32 LL_BARCODE_RM4SCC = 0x4000001F;
        public const global::System.Int32 LL_BARCODE_RM4SCC_CRC = 0x40000020;
        public const global::System.Int32 LL_BARCODE_SSCC = 0x40000021;
        public const global::System.Int32 LL_BARCODE_TEXTDONTCARE = 0x00000000;
        public const global::System.Int32 LL_BARCODE_UCC14 = 0x40000019;
        public const global::System.Int32 LL_BARCODE_UPCA = 0x40000002;
        public const global::System.Int32 LL_BARCODE_UPCE = 0x40000003;
        /// <summary>
        /// LL_BARCODE_WITHTEXT (0x100) and WITHOUTTEXT (0x200) lie above the method byte, so OR-ing
        /// one onto a barcode type leaves its method intact: LL_BARCODE_EAN8 | LL_BARCODE_WITHTEXT
        /// = 0x40000101, and &amp; 0xFF still gives 1. TEXTDONTCARE is 0, which adds nothing.
        /// </summary>
        public const global::System.Int32 LL_BARCODE_WITHOUTTEXT = 0x00000200;
        public const global::System.Int32 LL_BARCODE_WITHTEXT = 0x00000100;
        /// <summary>
        /// Field and variable types share one layout: a family bit inside LL_TYPEMASK (0x7FF00000)
        /// plus a subtype in the low bits. LL_DATE, LL_NUMERIC, LL_TEXT, LL_DRAWING, LL_BARCODE,
        /// LL_RTF, LL_HTML and LL_LLXOBJECT each hold a different bit of that range, so (value
        /// &amp; LL_TYPEMASK) names the family: LL_DATE_DMY &amp; LL_TYPEMASK = 0x04000000 =
        /// LL_DATE.
        /// </summary>
        public const global::System.Int32 LL_BOOLEAN = 0x02000000;
        /// <summary>
        /// Progress-box types run 0 to 7, with LL_BOXTYPE_MAX equal to STDABORT (7) as the upper
        /// bound, and LL_BOXTYPE_NONE is -1. Since LlPrintWithBoxStart takes nBoxType as Int32, -1
        /// passes without a cast, and a range check 0..LL_BOXTYPE_MAX excludes it.
        /// </summary>
        public const global::System.Int32 LL_BOXTYPE_BRIDGEMETER = 0x00000001;
        public const global::System.Int32 LL_BOXTYPE_BRIDGEWAIT = 0x00000003;
        public const global::System.Int32 LL_BOXTYPE_EMPTYABORT = 0x00000005;
        public const global::System.Int32 LL_BOXTYPE_EMPTYWAIT = 0x00000004;
        public const global::System.Int32 LL_BOXTYPE_MAX = 0x00000007;
        public const global::System.Int32 LL_BOXTYPE_NONE = -0x00000001;
        public const global::System.Int32 LL_BOXTYPE_NORMALMETER = 0x00000000;
        public const global::System.Int32 LL_BOXTYPE_NORMALWAIT = 0x00000002;
        public const global::System.Int32 LL_BOXTYPE_STDABORT = 0x00000007;
        public const global::System.Int32 LL_BOXTYPE_STDWAIT = 0x00000006;
        /// <summary>
        /// Callback flags use bits 24 to 30, one bit each, but those are the same bits as the type
        /// families: LL_CB_PAGE and LL_BARCODE are both 0x40000000, LL_CB_HELP and LL_NUMERIC both
        /// 0x08000000. A value can only be read as one or the other by knowing which call produced
        /// it.
        /// </summary>
        public const global::System.Int32 LL_CB_HELP = 0x08000000;
        public const global::System.Int32 LL_CB_OBJECT = 0x10000000;
        public const global::System.Int32 LL_CB_PAGE = 0x40000000;
        public const global::System.Int32 LL_CB_PROJECT = 0x20000000;
        public const global::System.Int32 LL_CB_QUERY_IS_VARIABLE_OR_FIELD = 0x01000000;
        public const global::System.Int32 LL_CB_TABLEFIELD = 0x02000000;
        public const global::System.Int32 LL_CB_TABLELINE = 0x04000000;
        /// <summary>
        /// Special characters are single-byte codes below 256, and the same code means different
        /// things per symbology: 0xFF is CODE39NUL, CODE93NUL and EAN128NUL, and 0xFE is both
        /// CODE93EXDOLLAR and EAN128FNC1. Which meaning applies depends on the barcode the text is
        /// for. TEXTQUOTE, PHANTOMSPACE and LOCK use codes 1 to 3.
        /// </summary>
        public const global::System.Int32 LL_CHAR_CODE39NUL = 0x000000FF;
        public const global::System.Int32 LL_CHAR_CODE93EXDOLLAR = 0x000000FE;
        public const global::System.Int32 LL_CHAR_CODE93EXPERC = 0x000000FD;
        public const global::System.Int32 LL_CHAR_CODE93EXPLUS = 0x000000FB;
        public const global::System.Int32 LL_CHAR_CODE93EXSLASH = 0x000000FC;
        public const global::System.Int32 LL_CHAR_CODE93NUL = 0x000000FF;
        public const global::System.Int32 LL_CHAR_EAN128FNC1 = 0x000000FE;
        public const global::System.Int32 LL_CHAR_EAN128FNC2 = 0x000000FD;
        public const global::System.Int32 LL_CHAR_EAN128FNC3 = 0x000000FC;
        public const global::System.Int32 LL_CHAR_EAN128FNC4 = 0x000000FB;
        public const global::System.Int32 LL_CHAR_EAN128NUL = 0x000000FF;
        public const global::System.Int32 LL_CHAR_EXPRSEP = 0x000000A4;
        public const global::System.Int32 LL_CHAR_LOCK = 0x00000003;
        public const global::System.Int32 LL_CHAR_NEWLINE = 0x000000B6;
        public const global::System.Int32 LL_CHAR_PHANTOMSPACE = 0x00000002;
        public const global::System.Int32 LL_CHAR_TAB = 0x000000F7;
        public const global::System.Int32 LL_CHAR_TEXTQUOTE = 0x00000001;
        /// <summary>
        /// Callback command numbers form an enumeration compared with ==, not a bit set; the list
        /// has holes, e.g. 0x05 to 0x09 and 0x0D to 0x13 are not assigned.
        /// </summary>
        public const global::System.Int32 LL_CMND_CHANGE_DCPROPERTIES_CREATE = 0x00000034;
        public const global::System.Int32 LL_CMND_CHANGE_DCPROPERTIES_DOC = 0x00000035;
        public const global::System.Int32 LL_CMND_CHANGE_DCPROPERTIES_PAGE = 0x00000036;
        public const global::System.Int32 LL_CMND_CHANGE_DCPROPERTIES_PREPAGE = 0x00000038;
        public const global::System.Int32 LL_CMND_DELAYEDVALUE = 0x0000003B;
        public const global::System.Int32 LL_CMND_DLGEXPR_VARBTN = 0x00000027;
        public const global::System.Int32 LL_CMND_DRAW_GROUP_BEGIN = 0x00000017;
        public const global::System.Int32 LL_CMND_DRAW_GROUP_END = 0x00000018;
        public const global::System.Int32 LL_CMND_DRAW_GROUPLINE = 0x00000019;
        public const global::System.Int32 LL_CMND_DRAW_USEROBJ = 0x00000000;
        public const global::System.Int32 LL_CMND_EDIT_USEROBJ = 0x00000001;
        public const global::System.Int32 LL_CMND_ENABLEMENU = 0x0000001F;
        public const global::System.Int32 LL_CMND_EVALUATE = 0x0000000C;
        public const global::System.Int32 LL_CMND_GETSIZE_USEROBJ = 0x00000002;
        public const global::System.Int32 LL_CMND_GETSIZE_USEROBJ_PIXEL = 0x00000004;
        public const global::System.Int32 LL_CMND_GETSIZE_USEROBJ_SCM = 0x00000003;
        public const global::System.Int32 LL_CMND_GETVIEWERBUTTONSTATE = 0x00000022;
        public const global::System.Int32 LL_CMND_HELP = 0x0000001E;
        public const global::System.Int32 LL_CMND_HOSTPRINTER = 0x00000028;
        public const global::System.Int32 LL_CMND_MODIFY_METAFILE = 0x00000039;
        public const global::System.Int32 LL_CMND_MODIFYMENU = 0x00000020;
        public const global::System.Int32 LL_CMND_OBJECT = 0x00000014;
        public const global::System.Int32 LL_CMND_PAGE = 0x00000015;
        public const global::System.Int32 LL_CMND_PROJECT = 0x00000016;
        public const global::System.Int32 LL_CMND_SAVEFILENAME = 0x0000003D;
        public const global::System.Int32 LL_CMND_SELECTMENU = 0x00000021;
        public const global::System.Int32 LL_CMND_SUPPLY_USERDATA = 0x0000003C;
        public const global::System.Int32 LL_CMND_TABLEFIELD = 0x0000000B;
        public const global::System.Int32 LL_CMND_TABLELINE = 0x0000000A;
        public const global::System.Int32 LL_CMND_VARHELPTEXT = 0x00000023;
        /// <summary>
        /// Colouring choices 0 to 2; LL_COLORING_LL is 0, the value an option left at its default
        /// would carry.
        /// </summary>
        public const global::System.Int32 LL_COLORING_DONTCARE = 0x00000002;
        public const global::System.Int32 LL_COLORING_LL = 0x00000000;
        public const global::System.Int32 LL_COLORING_PROGRAM = 0x00000001;
        /// <summary>
        /// -0x8000 is -32768, the same number as LL_PAGE_HIDE further down.
        /// </summary>
        public const global::System.Int32 LL_COPIES_HIDE = -0x00008000;
        /// <summary>
        /// Bits 0x04, 0x10 and 0x10000 for control support; each is a single bit, so they combine
        /// with OR, e.g. ALSOCHILDREN | CONVERTCONTROLS = 0x10010.
        /// </summary>
        public const global::System.Int32 LL_CTL_ADDTOSYSMENU = 0x00000004;
        public const global::System.Int32 LL_CTL_ALSOCHILDREN = 0x00000010;
        public const global::System.Int32 LL_CTL_CONVERTCONTROLS = 0x00010000;
        /// <summary>
        /// Date subtypes are LL_DATE | n with n in the low byte (LL_DATE_METHODMASK 0xFF): DMY is
        /// 4, MDY 5, YMD 6, YYYYMMDD 7, LOCALIZED 8, JULIAN 9, CLARION 10 and YMD_AUTO 0x10.
        /// LL_DATE_DELPHI, LL_DATE_MS and LL_DATE_OLE are all n = 2, one value under three names.
        /// </summary>
        public const global::System.Int32 LL_DATE = 0x04000000;
        public const global::System.Int32 LL_DATE_CLARION = 0x0400000A /*LL_DATE|10*/;
        public const global::System.Int32 LL_DATE_DELPHI = 0x04000002 /*LL_DATE|2*/;
        public const global::System.Int32 LL_DATE_DELPHI_1 = 0x04000001 /*LL_DATE|1*/;
        public const global::System.Int32 LL_DATE_DMY = 0x04000004 /*LL_DATE|4*/;
        public const global::System.Int32 LL_DATE_JULIAN = 0x04000009 /*LL_DATE|9*/;
        public const global::System.Int32 LL_DATE_LOCALIZED = 0x04000008 /*LL_DATE|8*/;
        public const global::System.Int32 LL_DATE_MDY = 0x04000005 /*LL_DATE|5*/;
        public const global::System.Int32 LL_DATE_METHODMASK = 0x000000FF;
        public const global::System.Int32 LL_DATE_MS = 0x04000002 /*LL_DATE|2*/;
        public const global::System.Int32 LL_DATE_OLE = 0x04000002 /*LL_DATE|2*/;
        public const global::System.Int32 LL_DATE_VFOXPRO = 0x04000003 /*LL_DATE|3*/;
        public const global::System.Int32 LL_DATE_YMD_AUTO = 0x04000010 /*LL_DATE|0x10*/;
        public const global::System.Int32 LL_DATE_YMD = 0x04000006 /*LL_DATE|6*/;
        public const global::System.Int32 LL_DATE_YYYYMMDD = 0x04000007 /*LL_DATE|7*/;
        /// <summary>
        /// Debug flags are one bit each from 0x001 to 0x200 and combine with OR, e.g. CMBTLL |
        /// CMBTLL_LOGTOFILE = 0x41; all ten together make 0x3FF.
        /// </summary>
        public const global::System.Int32 LL_DEBUG_CMBTDWG = 0x00000002;
        public const global::System.Int32 LL_DEBUG_CMBTLL = 0x00000001;
        public const global::System.Int32 LL_DEBUG_CMBTLL_LICINFO = 0x00000200;
        public const global::System.Int32 LL_DEBUG_CMBTLL_LOGTOFILE = 0x00000040;
        public const global::System.Int32 LL_DEBUG_CMBTLL_NOCALLBACKS = 0x00000004;
        public const global::System.Int32 LL_DEBUG_CMBTLL_NOSTORAGE = 0x00000008;
        public const global::System.Int32 LL_DEBUG_CMBTLL_NOSYSINFO = 0x00000020;
        public const global::System.Int32 LL_DEBUG_CMBTLL_NOWAITDLG = 0x00000010;
        public const global::System.Int32 LL_DEBUG_CMBTLS = 0x00000080;
        public const global::System.Int32 LL_DEBUG_PRNINFO = 0x00000100;
        /// <summary>
        /// Chart-row flags 1, 2 and 4, one bit each, so declaring for all three targets is 7.
        /// </summary>
        public const global::System.Int32 LL_DECLARECHARTROW_FOR_OBJECTS = 0x00000001;
        public const global::System.Int32 LL_DECLARECHARTROW_FOR_TABLECOLUMNS = 0x00000002;
        public const global::System.Int32 LL_DECLARECHARTROW_FOR_TABLECOLUMNS_FOOTERS = 0x00000004;
        /// <summary>
        /// 0x80000000 is the sign bit, so it cannot be a positive Int32 and is declared UInt32.
        /// Combining it with Int32 values needs an unchecked cast; unchecked((int)LL_DELAYEDVALUE)
        /// equals int.MinValue.
        /// </summary>
        public const global::System.UInt32 LL_DELAYEDVALUE = 0x80000000;
        /// <summary>
        /// The open mode sits in bits 28 to 30 (OPENMASK 0x70000000) and the two suppress flags in
        /// the low bits, so they combine with OR: OPEN_ALWAYS | FLAG_SUPPRESS_SAVEDIALOG =
        /// 0x30000001, and &amp; OPENMASK gives back 0x30000000. OPEN_EXISTING is 0, what results
        /// when no mode bit is set; LL_DESFILESAVE_DEFAULT is also 0.
        /// </summary>
        public const global::System.Int32 LL_DESFILEOPEN_CREATE_ALWAYS = 0x10000000;
        public const global::System.Int32 LL_DESFILEOPEN_CREATE_NEW = 0x20000000;
        public const global::System.Int32 LL_DESFILEOPEN_OPEN_ALWAYS = 0x30000000;
        public const global::System.Int32 LL_DESFILEOPEN_OPEN_EXISTING = 0x00000000;
        public const global::System.Int32 LL_DESFILEOPEN_OPEN_IMPORT = 0x40000000;
        public const global::System.Int32 LL_DESFILEOPEN_OPENMASK = 0x70000000;
        public const global::System.Int32 LL_DESFILEOPENFLAG_SUPPRESS_SAVE = 0x00000002;
        public const global::System.Int32 LL_DESFILEOPENFLAG_SUPPRESS_SAVEDIALOG = 0x00000001;
        public const global::System.Int32 LL_DESFILESAVE_DEFAULT = 0x00000000;
        /// <summary>
        /// Designer string-option indexes 1 to 3, for LlDesignerGetOptionString and
        /// LlDesignerSetOptionString.
        /// </summary>
        public const global::System.Int32 LL_DESIGNEROPTSTR_PROJECTDESCRIPTION = 0x00000003;
        public const global::System.Int32 LL_DESIGNEROPTSTR_PROJECTFILENAME = 0x00000001;
        public const global::System.Int32 LL_DESIGNEROPTSTR_WORKSPACETITLE = 0x00000002;
        /// <summary>
        /// Preview events are 1 to 4 and export events 5 to 8, in the same order (start, abort,
        /// finalize, job-state query), so each export event equals its preview event + 4:
        /// PREVIEW_ABORT 2 and EXPORT_ABORT 6.
        /// </summary>
        public const global::System.Int32 LL_DESIGNERPRINTCALLBACK_EXPORT_ABORT = 0x00000006;
        public const global::System.Int32 LL_DESIGNERPRINTCALLBACK_EXPORT_FINALIZE = 0x00000007;
        public const global::System.Int32 LL_DESIGNERPRINTCALLBACK_EXPORT_QUEST_JOBSTATE = 0x00000008;
        public const global::System.Int32 LL_DESIGNERPRINTCALLBACK_EXPORT_START = 0x00000005;
        public const global::System.Int32 LL_DESIGNERPRINTCALLBACK_PREVIEW_ABORT = 0x00000002;
        public const global::System.Int32 LL_DESIGNERPRINTCALLBACK_PREVIEW_FINALIZE = 0x00000003;
        public const global::System.Int32 LL_DESIGNERPRINTCALLBACK_PREVIEW_QUEST_JOBSTATE = 0x00000004;
        public const global::System.Int32 LL_DESIGNERPRINTCALLBACK_PREVIEW_START = 0x00000001;
        /// <summary>
        /// Designer print thread states: stopped 0, suspended 1, running 2.
        /// </summary>
        public const global::System.Int32 LL_DESIGNERPRINTTHREAD_STATE_RUNNING = 0x00000002;
        public const global::System.Int32 LL_DESIGNERPRINTTHREAD_STATE_STOPPED = 0x00000000;
        public const global::System.Int32 LL_DESIGNERPRINTTHREAD_STATE_SUSPENDED = 0x00000001;
        /// <summary>
        /// Each destination is its own bit (1, 2, 4, 8, 16), so a set of allowed destinations is an
        /// OR, e.g. PRN | PRV = 3, and a test for one is (set &amp; LL_DESTINATION_PRV) != 0.
        /// </summary>
        public const global::System.Int32 LL_DESTINATION_EXTERN = 0x00000008;
        public const global::System.Int32 LL_DESTINATION_FILE = 0x00000004;
        public const global::System.Int32 LL_DESTINATION_MSFAX = 0x00000010;
        public const global::System.Int32 LL_DESTINATION_PRN = 0x00000001;
        public const global::System.Int32 LL_DESTINATION_PRV = 0x00000002;
        /// <summary>
        /// Dictionary entry kinds 1 to 5, an enumeration used one at a time.
        /// </summary>
        public const global::System.Int32 LL_DICTIONARY_TYPE_IDENTIFIER = 0x00000002;
        public const global::System.Int32 LL_DICTIONARY_TYPE_RELATION = 0x00000004;
        public const global::System.Int32 LL_DICTIONARY_TYPE_SORTORDER = 0x00000005;
        public const global::System.Int32 LL_DICTIONARY_TYPE_STATIC = 0x00000001;
        public const global::System.Int32 LL_DICTIONARY_TYPE_TABLE = 0x00000003;
        /// <summary>
        /// The dialog look is a number 0 to 11 in the low bits (DONTCARE 0, SAA 1, ALT1 2 up to
        /// ALT10 11), and the 3D, bitmap and tooltip options are single bits from 0x800 to 0x8000
        /// above it: ALT10 | 3DBUTTONS | 3DFRAME2 = 0xC00B. LlSetDlgboxMode takes a UInt32, to
        /// which a non-negative int constant converts implicitly; an int variable needs an explicit
        /// cast.
        /// </summary>
        public const global::System.Int32 LL_DLGBOXMODE_3DBUTTONS = 0x00008000;
        public const global::System.Int32 LL_DLGBOXMODE_3DFRAME = 0x00001000;
        public const global::System.Int32 LL_DLGBOXMODE_3DFRAME2 = 0x00004000;
        public const global::System.Int32 LL_DLGBOXMODE_ALT1 = 0x00000002;
        public const global::System.Int32 LL_DLGBOXMODE_ALT10 = 0x0000000B;
        public const global::System.Int32 LL_DLGBOXMODE_ALT2 = 0x00000003;
        public const global::System.Int32 LL_DLGBOXMODE_ALT3 = 0x00000004;
        public const global::System.Int32 LL_DLGBOXMODE_ALT4 = 0x00000005;
        public const global::System.Int32 LL_DLGBOXMODE_ALT5 = 0x00000006;
        public const global::System.Int32 LL_DLGBOXMODE_ALT6 = 0x00000007;
        public const global::System.Int32 LL_DLGBOXMODE_ALT7 = 0x00000008;
        public const global::System.Int32 LL_DLGBOXMODE_ALT8 = 0x00000009;
        public const global::System.Int32 LL_DLGBOXMODE_ALT9 = 0x0000000A;
        public const global::System.Int32 LL_DLGBOXMODE_DONTCARE = 0x00000000;
        public const global::System.Int32 LL_DLGBOXMODE_NOBITMAPS = 0x00002000;
        public const global::System.Int32 LL_DLGBOXMODE_SAA = 0x00000001;
        public const global::System.Int32 LL_DLGBOXMODE_TOOLTIPS98 = 0x00000800;
        /// <summary>
        /// Expression-dialog button flags 1 and 2; both together are 3.
        /// </summary>
        public const global::System.Int32 LL_DLGEXPR_VAREXTBTN_DOMODAL = 0x00000002;
        public const global::System.Int32 LL_DLGEXPR_VAREXTBTN_ENABLE = 0x00000001;
        /// <summary>
        /// Drawing subtypes are LL_DRAWING | n, with n from 1 to 7 read back through
        /// LL_DRAWING_METHODMASK: LL_DRAWING_HICON &amp; 0xFF = 5. A plain LL_DRAWING has method 0.
        /// </summary>
        public const global::System.Int32 LL_DRAWING = 0x20000000;
        public const global::System.Int32 LL_DRAWING_HBITMAP = 0x20000004 /*LL_DRAWING|4*/;
        public const global::System.Int32 LL_DRAWING_HDIB = 0x20000007 /*LL_DRAWING|7*/;
        public const global::System.Int32 LL_DRAWING_HEMETA = 0x20000006 /*LL_DRAWING|6*/;
        public const global::System.Int32 LL_DRAWING_HICON = 0x20000005 /*LL_DRAWING|5*/;
        public const global::System.Int32 LL_DRAWING_HMETA = 0x20000001 /*LL_DRAWING|1*/;
        public const global::System.Int32 LL_DRAWING_METHODMASK = 0x000000FF;
        public const global::System.Int32 LL_DRAWING_USEROBJ = 0x20000002 /*LL_DRAWING|2*/;
        public const global::System.Int32 LL_DRAWING_USEROBJ_DLG = 0x20000003 /*LL_DRAWING|3*/;
        /// <summary>
        /// Drilldown start 1 and finalize 2. Filter strategies 0 to 3 sit in the low nibble under
        /// LL_DRILLDOWNFILTERSTRATEGY_MASK (0x0F), and the OFFER_BASERECORD flag (0x10) sits above
        /// it, so ALLOW_ALL_TABLES | 0x10 = 0x11 masks back to 1.
        /// </summary>
        public const global::System.Int32 LL_DRILLDOWN_FINALIZE = 0x00000002;
        public const global::System.Int32 LL_DRILLDOWN_START = 0x00000001;
        public const global::System.Int32 LL_DRILLDOWNFILTERFLAG_OFFER_BASERECORD_AS_VARIABLES = 0x00000010;
        public const global::System.Int32 LL_DRILLDOWNFILTERSTRATEGY_ALLOW_ALL_TABLES = 0x00000001;
        public const global::System.Int32 LL_DRILLDOWNFILTERSTRATEGY_ALLOW_ONLY_SUBTABLES = 0x00000000;
        public const global::System.Int32 LL_DRILLDOWNFILTERSTRATEGY_ALLOW_SUBTABLES_AND_UNRELATED = 0x00000002;
        public const global::System.Int32 LL_DRILLDOWNFILTERSTRATEGY_ALLOW_SUBTABLES_AND_USERDEFINED = 0x00000003;
        public const global::System.Int32 LL_DRILLDOWNFILTERSTRATEGY_MASK = 0x0000000F;
        /// <summary>
        /// Error results are negative, and the list is not sorted by value. Because the LL_WRN_
        /// warnings further down are also negative (-995 to -998), a test such as result &lt; 0
        /// does not separate warnings from errors; compare against the named values.
        /// LL_ERR_BAD_OBJECTTYPE and LL_ERR_BAD_PROJECTTYPE are both -3, one code under two names.
        /// </summary>
        public const global::System.Int32 LL_ERR_ALREADY_PRINTING = -0x00000006;
        public const global::System.Int32 LL_ERR_BAD_DLLS = -0x00000064;
        public const global::System.Int32 LL_ERR_BAD_EXPRESSION = -0x00000013;
        public const global::System.Int32 LL_ERR_BAD_EXPRMODE = -0x00000014;
        public const global::System.Int32 LL_ERR_BAD_JOBHANDLE = -0x00000001;
        public const global::System.Int32 LL_ERR_BAD_MODE = -0x00000020;
        public const global::System.Int32 LL_ERR_BAD_OBJECTTYPE = -0x00000003;
        public const global::System.Int32 LL_ERR_BAD_PRINTER = -0x0000000F;
        public const global::System.Int32 LL_ERR_BAD_PROJECTTYPE = -0x00000003;
        public const global::System.Int32 LL_ERR_BAD_WEBSERVER_LICENSE = -0x00000032;
        public const global::System.Int32 LL_ERR_BADCODEPAGE = -0x0000002D;
        public const global::System.Int32 LL_ERR_BADDATABASESTRUCTURE = -0x00000037;
        public const global::System.Int32 LL_ERR_BADOBJNAME = -0x00000019;
        public const global::System.Int32 LL_ERR_BUFFERTOOSMALL = -0x0000002C;
        public const global::System.Int32 LL_ERR_CANNOTCREATETEMPFILE = -0x0000002E;
        public const global::System.Int32 LL_ERR_CFGBADFILE = -0x00000018;
        public const global::System.Int32 LL_ERR_CFGBADMODE = -0x00000021;
        public const global::System.Int32 LL_ERR_CFGFOUND = -0x0000003B;
        public const global::System.Int32 LL_ERR_CFGNOTFOUND = -0x00000016;
        public const global::System.Int32 LL_ERR_DRAWINGNOTFOUND = -0x00000035;
        public const global::System.Int32 LL_ERR_EXCEPTION = -0x00000068;
        public const global::System.Int32 LL_ERR_EXPORTING = -0x0000000D;
        public const global::System.Int32 LL_ERR_EXPRESSION = -0x00000017;
        public const global::System.Int32 LL_ERR_INVALIDDATE = -0x00000034;
        public const global::System.Int32 LL_ERR_INVALIDOPERATION = -0x00000039;
        public const global::System.Int32 LL_ERR_LICENSEVIOLATION = -0x00000069;
        public const global::System.Int32 LL_ERR_NEEDS_VB = -0x0000000E;
        public const global::System.Int32 LL_ERR_NO_BOX = -0x00000005;
        public const global::System.Int32 LL_ERR_NO_LANG_DLL = -0x00000065;
        public const global::System.Int32 LL_ERR_NO_MEMORY = -0x00000066;
        public const global::System.Int32 LL_ERR_NO_OBJECT = -0x0000001D;
        public const global::System.Int32 LL_ERR_NO_PREVIEWFILES = -0x00000011;
        public const global::System.Int32 LL_ERR_NO_PREVIEWMODE = -0x00000010;
        public const global::System.Int32 LL_ERR_NO_PRINTER = -0x0000000B;
        public const global::System.Int32 LL_ERR_NO_PROJECT = -0x0000000A;
        public const global::System.Int32 LL_ERR_NO_TABLE = -0x00000015;
        public const global::System.Int32 LL_ERR_NO_TABLEOBJECT = -0x0000001C;
        public const global::System.Int32 LL_ERR_NO_TEXTOBJECT = -0x0000001E;
        public const global::System.Int32 LL_ERR_NO_WEBSERVER_LICENSE = -0x00000033;
        public const global::System.Int32 LL_ERR_NOCHART = -0x00000030;
        public const global::System.Int32 LL_ERR_NODESTINATION = -0x0000002F;
        public const global::System.Int32 LL_ERR_NOOBJECT = -0x0000001A;
        public const global::System.Int32 LL_ERR_NOPRINTERCFG = -0x00000026;
        public const global::System.Int32 LL_ERR_NOT_SUPPORTED_IN_THIS_OS = -0x0000006A;
        public const global::System.Int32 LL_ERR_NOT_YET_PRINTING = -0x00000007;
        public const global::System.Int32 LL_ERR_NOTFINISHED = -0x0000002B;
        public const global::System.Int32 LL_ERR_NOTINHOSTPRINTERMODE = -0x0000002A;
        public const global::System.Int32 LL_ERR_NOUSERINTERACTION = -0x00000036;
        public const global::System.Int32 LL_ERR_NOVALIDPAGES = -0x00000029;
        public const global::System.Int32 LL_ERR_ONLYWITHONETABLE = -0x00000022;
        public const global::System.Int32 LL_ERR_PARAMETER = -0x00000012;
        public const global::System.Int32 LL_ERR_PRINTING = -0x0000000C;
        public const global::System.Int32 LL_ERR_PRINTING_JOB = -0x00000004;
        public const global::System.Int32 LL_ERR_PROPERTY_ALREADY_DEFINED = -0x0000003A;
        public const global::System.Int32 LL_ERR_RESERVED = -0x00000028;
        public const global::System.Int32 LL_ERR_SAVECFG = -0x0000003C;
        public const global::System.Int32 LL_ERR_SAVEPRINTERCFG = -0x00000027;
        public const global::System.Int32 LL_ERR_TASK_ACTIVE = -0x00000002;
        public const global::System.Int32 LL_ERR_TOO_MANY_CONCURRENT_PRINTJOBS = -0x00000031;
        public const global::System.Int32 LL_ERR_UNKNOWN = -0x0000001F;
        public const global::System.Int32 LL_ERR_UNKNOWNFIELD = -0x00000024;
        public const global::System.Int32 LL_ERR_UNKNOWNOBJECT = -0x0000001B;
        public const global::System.Int32 LL_ERR_UNKNOWNPROPERTY = -0x00000038;
        public const global::System.Int32 LL_ERR_UNKNOWNSORTORDER = -0x00000025;
        public const global::System.Int32 LL_ERR_UNKNOWNVARIABLE = -0x00000023;
        /// <summary>
        /// -0x63 is -99; the larger-magnitude codes -100 to -106 follow it (BAD_DLLS, NO_LANG_DLL,
        /// NO_MEMORY, EXCEPTION, LICENSEVIOLATION, NOT_SUPPORTED_IN_THIS_OS), with -103 not
        /// assigned.
        /// </summary>
        public const global::System.Int32 LL_ERR_USER_ABORTED = -0x00000063;
        public const global::System.Int32 LL_ERR_WRONGTHREAD = -0x0000003D;
        /// <summary>
        /// Expression-conversion flag 0x1000, a single bit outside the small LL_EXPRTYPE_ numbers
        /// that follow.
        /// </summary>
        public const global::System.Int32 LL_EXPRCONVERTQUIET = 0x00001000;
        /// <summary>
        /// Expression result types are numbered 1 to 6 and are not the LL_FCTPARATYPE_ bit values
        /// below: STRING is 3 here but 4 there, and BOOL is 4 here but 8 there. A value from one
        /// set cannot stand in for the other.
        /// </summary>
        public const global::System.Int32 LL_EXPRTYPE_BARCODE = 0x00000006;
        public const global::System.Int32 LL_EXPRTYPE_BOOL = 0x00000004;
        public const global::System.Int32 LL_EXPRTYPE_DATE = 0x00000002;
        public const global::System.Int32 LL_EXPRTYPE_DOUBLE = 0x00000001;
        public const global::System.Int32 LL_EXPRTYPE_DRAWING = 0x00000005;
        public const global::System.Int32 LL_EXPRTYPE_STRING = 0x00000003;
        /// <summary>
        /// Parameter-type bits 0x01 to 0x20, one per type, and LL_FCTPARATYPE_ALL is all six ORed:
        /// 1+2+4+8+16+32 = 0x3F. PARA1 to PARA4 (0x8001 to 0x8004) and SAME (0x803F) also set bit
        /// 15, all inside LL_FCTPARATYPE_MASK (0x8FFF), while FLAG_NONULLCHECK (0x10000) lies
        /// outside that mask and can be ORed on.
        /// </summary>
        public const global::System.Int32 LL_FCTPARATYPE_ALL = 0x0000003F;
        public const global::System.Int32 LL_FCTPARATYPE_BARCODE = 0x00000020;
        public const global::System.Int32 LL_FCTPARATYPE_BOOL = 0x00000008;
        public const global::System.Int32 LL_FCTPARATYPE_DATE = 0x00000002;
        public const global::System.Int32 LL_FCTPARATYPE_DOUBLE = 0x00000001;
        public const global::System.Int32 LL_FCTPARATYPE_DRAWING = 0x00000010;
        public const global::System.Int32 LL_FCTPARATYPE_MASK = 0x00008FFF;
        public const global::System.Int32 LL_FCTPARATYPE_PARA1 = 0x00008001;
        public const global::System.Int32 LL_FCTPARATYPE_PARA2 = 0x00008002;
        public const global::System.Int32 LL_FCTPARATYPE_PARA3 = 0x00008003;
        public const global::System.Int32 LL_FCTPARATYPE_PARA4 = 0x00008004;
        public const global::System.Int32 LL_FCTPARATYPE_SAME = 0x0000803F;
        public const global::System.Int32 LL_FCTPARATYPE_STRING = 0x00000004;
        public const global::System.Int32 LL_FCTPARATYPEFLAG_NONULLCHECK = 0x00010000;
        /// <summary>
        /// LL_FILE_ALSONEW and LL_FIXEDNAME are both 0x8000, the same number as
        /// LL_PRJTYPE_OPTION_FORCEDEFAULTSETTINGS and LL_STG_COMPRESS_THREADED; each has meaning
        /// only in the call it is passed to.
        /// </summary>
        public const global::System.Int32 LL_FILE_ALSONEW = 0x00008000;
        public const global::System.Int32 LL_FIXEDNAME = 0x00008000;
        /// <summary>
        /// Chart object count kinds 1 to 4, an enumeration, not bits.
        /// </summary>
        public const global::System.Int32 LL_GETCHARTOBJECTCOUNT_CHARTCOLUMNS = 0x00000003;
        public const global::System.Int32 LL_GETCHARTOBJECTCOUNT_CHARTCOLUMNS_FOOTERS = 0x00000004;
        public const global::System.Int32 LL_GETCHARTOBJECTCOUNT_CHARTOBJECTS = 0x00000001;
        public const global::System.Int32 LL_GETCHARTOBJECTCOUNT_CHARTOBJECTS_BEFORE_TABLE = 0x00000002;
        /// <summary>
        /// Grip dimension units: 1 for SCM, 2 for percent.
        /// </summary>
        public const global::System.Int32 LL_GRIPT_DIM_PERC = 0x00000002;
        public const global::System.Int32 LL_GRIPT_DIM_SCM = 0x00000001;
        /// <summary>
        /// 0x40000000, the same bit as LL_BARCODE and LL_CB_PAGE; as a group flag it only matters
        /// where group options are read.
        /// </summary>
        public const global::System.Int32 LL_GROUP_ALWAYSFOOTER = 0x40000000;
        public const global::System.Int32 LL_HTML = 0x00800000;
        public const global::System.Int32 LL_INFO_METER = 0x00000025;
        public const global::System.Int32 LL_INFO_PRINTJOBSUPERVISION = 0x0000003A;
        /// <summary>
        /// Job-open flags are single bits 0x1000 and 0x2000, so both together are 0x3000.
        /// </summary>
        public const global::System.Int32 LL_JOBOPENFLAG_NOLLXPRELOAD = 0x00001000;
        public const global::System.Int32 LL_JOBOPENFLAG_ONLYEXACTLANGUAGE = 0x00002000;
        /// <summary>
        /// Link codes pack four small fields: horizontal position in bits 0–2 (mask 0x07, values
        /// 0–3), vertical position in bits 4–6 (mask 0x70), horizontal size in bits 8–9 (mask
        /// 0x300) and vertical size in bits 12–13 (mask 0x3000). LL_LINK_SIZEPOS_MASK 0x3377 is
        /// exactly their union and leaves out SIZEOFPARENT (0x4000). Example: HPOS_END | VSIZE_PROP
        /// = 0x1002; &amp; 0x07 gives 2 and &amp; 0x3000 gives 0x1000.
        /// </summary>
        public const global::System.Int32 LL_LINK_HPOS_ABS = 0x00000003;
        public const global::System.Int32 LL_LINK_HPOS_END = 0x00000002;
        public const global::System.Int32 LL_LINK_HPOS_MASK = 0x00000007;
        public const global::System.Int32 LL_LINK_HPOS_NONE = 0x00000000;
        public const global::System.Int32 LL_LINK_HPOS_START = 0x00000001;
        public const global::System.Int32 LL_LINK_HSIZE_INV = 0x00000200;
        public const global::System.Int32 LL_LINK_HSIZE_MASK = 0x00000300;
        public const global::System.Int32 LL_LINK_HSIZE_NONE = 0x00000000;
        public const global::System.Int32 LL_LINK_HSIZE_PROP = 0x00000100;
        public const global::System.Int32 LL_LINK_SIZEOFPARENT = 0x00004000;
        public const global::System.Int32 LL_LINK_SIZEPOS_MASK = 0x00003377;
        public const global::System.Int32 LL_LINK_VPOS_ABS = 0x00000030;
        public const global::System.Int32 LL_LINK_VPOS_END = 0x00000020;
        public const global::System.Int32 LL_LINK_VPOS_MASK = 0x00000070;
        public const global::System.Int32 LL_LINK_VPOS_NONE = 0x00000000;
        public const global::System.Int32 LL_LINK_VPOS_START = 0x00000010;
        public const global::System.Int32 LL_LINK_VSIZE_INV = 0x00002000;
        public const global::System.Int32 LL_LINK_VSIZE_MASK = 0x00003000;
        public const global::System.Int32 LL_LINK_VSIZE_NONE = 0x00000000;
        public const global::System.Int32 LL_LINK_VSIZE_PROP = 0x00001000;
        /// <summary>
        /// Extension kinds 1 to 4; they fit the Int32 nExtensionType of LlXGetParameter and
        /// LlXSetParameter declared at the end.
        /// </summary>
        public const global::System.Int32 LL_LLX_EXTENSIONTYPE_BARCODE = 0x00000002;
        public const global::System.Int32 LL_LLX_EXTENSIONTYPE_EXPORT = 0x00000001;
        public const global::System.Int32 LL_LLX_EXTENSIONTYPE_OBJECT = 0x00000003;
        public const global::System.Int32 LL_LLX_EXTENSIONTYPE_WIZARD = 0x00000004;
        /// <summary>
        /// 0x00100000 is bit 20, the lowest bit inside LL_TYPEMASK (0x7FF00000).
        /// </summary>
        public const global::System.Int32 LL_LLXOBJECT = 0x00100000;
        /// <summary>
        /// Both metafile limits are 10000 (0x2710), so the logical area is square.
        /// </summary>
        public const global::System.Int32 LL_META_MAXX = 0x00002710 /*10000*/;
        public const global::System.Int32 LL_META_MAXY = 0x00002710 /*10000*/;
        /// <summary>
        /// Meter job kinds 1 to 5, an enumeration.
        /// </summary>
        public const global::System.Int32 LL_METERJOB_CONSISTENCYCHECK = 0x00000003;
        public const global::System.Int32 LL_METERJOB_LOAD = 0x00000001;
        public const global::System.Int32 LL_METERJOB_PASS2 = 0x00000004;
        public const global::System.Int32 LL_METERJOB_PASS3 = 0x00000005;
        public const global::System.Int32 LL_METERJOB_SAVE = 0x00000002;
        /// <summary>
        /// Two designer flags, 0x800 and 0x4000, single bits that combine as 0x4800.
        /// </summary>
        public const global::System.Int32 LL_NONAMEINTITLE = 0x00000800;
        public const global::System.Int32 LL_NOSAVEAS = 0x00004000;
        /// <summary>
        /// Notification codes form an enumeration. LL_NTFY_FAILSFILTER is 1000 (0x3E8), the same
        /// number as LL_OPTION_FEATURE, so the meaning depends on the channel the number arrives
        /// on.
        /// </summary>
        public const global::System.Int32 LL_NTFY_DESIGNERPRINTJOB = 0x00000042;
        public const global::System.Int32 LL_NTFY_DESIGNERREADY = 0x00000041;
        public const global::System.Int32 LL_NTFY_EXPRERROR = 0x00000033;
        public const global::System.Int32 LL_NTFY_FAILSFILTER = 0x000003E8;
        public const global::System.Int32 LL_NTFY_QUEST_DRILLDOWNDENIED = 0x00000044;
        public const global::System.Int32 LL_NTFY_PROJECTLOADED = 0x0000003F;
        public const global::System.Int32 LL_NTFY_VIEWERBTNCLICKED = 0x00000026;
        public const global::System.Int32 LL_NTFY_VIEWERDRILLDOWN = 0x00000043;
        /// <summary>
        /// LL_NUMERIC has subtype 0; LOCALIZED is LL_NUMERIC | 1 and INTEGER LL_NUMERIC | 2.
        /// </summary>
        public const global::System.Int32 LL_NUMERIC = 0x08000000;
        public const global::System.Int32 LL_NUMERIC_INTEGER = 0x08000002 /*LL_NUMERIC|2*/;
        public const global::System.Int32 LL_NUMERIC_LOCALIZED = 0x08000001 /*LL_NUMERIC|1*/;
        /// <summary>
        /// Object kinds 0 to 12, with LL_OBJ_LAST equal to LL_OBJ_INPUT (12), so a loop over kinds
        /// runs 0..LL_OBJ_LAST inclusive. LL_OBJ_PAGE (0xFF) and LL_OBJ_PROJECT (0xFE) lie outside
        /// that range and are not picked up by such a loop.
        /// </summary>
        public const global::System.Int32 LL_OBJ_BARCODE = 0x00000004;
        public const global::System.Int32 LL_OBJ_DRAWING = 0x00000005;
        public const global::System.Int32 LL_OBJ_ELLIPSE = 0x00000008;
        public const global::System.Int32 LL_OBJ_GROUP = 0x00000009;
        public const global::System.Int32 LL_OBJ_INPUT = 0x0000000C;
        public const global::System.Int32 LL_OBJ_LAST = 0x0000000C;
        public const global::System.Int32 LL_OBJ_LINE = 0x00000003;
        public const global::System.Int32 LL_OBJ_LLX = 0x0000000B;
        public const global::System.Int32 LL_OBJ_MARKER = 0x00000000;
        public const global::System.Int32 LL_OBJ_PAGE = 0x000000FF;
        public const global::System.Int32 LL_OBJ_PROJECT = 0x000000FE;
        public const global::System.Int32 LL_OBJ_RECT = 0x00000002;
        public const global::System.Int32 LL_OBJ_RTF = 0x0000000A;
        public const global::System.Int32 LL_OBJ_TABLE = 0x00000006;
        public const global::System.Int32 LL_OBJ_TEMPLATE = 0x00000007;
        public const global::System.Int32 LL_OBJ_TEXT = 0x00000001;
        /// <summary>
        /// OEM toolbar range 41 to 50 inclusive, ten positions.
        /// </summary>
        public const global::System.Int32 LL_OEM_TOOLBAR_END = 0x00000032;
        public const global::System.Int32 LL_OEM_TOOLBAR_START = 0x00000029;
        /// <summary>
        /// Option indexes select one setting each and are passed one at a time, not ORed. Numbers
        /// repeat across sets: LL_OPTION_COPIES and LL_OPTION_NEWEXPRESSIONS are both 0,
        /// LL_OPTION_ONLYONETABLE and LL_OPTION_PAGE both 1, and LL_PRNOPT_ uses 0 to 8 again. An
        /// index number alone does not identify a setting; it depends on the function it is passed
        /// to.
        /// </summary>
        public const global::System.Int32 LL_OPTION_ADDVARSTOFIELDS = 0x00000013;
        public const global::System.Int32 LL_OPTION_ALLOW_COMMENTS_IN_FORMULA = 0x00000091;
        public const global::System.Int32 LL_OPTION_ALLOW_LLX_EXPORTERS = 0x0000004A;
        public const global::System.Int32 LL_OPTION_AUTOMULTIPAGE = 0x0000002A;
        public const global::System.Int32 LL_OPTION_AUTOPROFILINGTICKS = 0x00000072;
        public const global::System.Int32 LL_OPTION_BLACKNESS_SCM = 0x0000006C;
        public const global::System.Int32 LL_OPTION_BOTTOMALIGNMENT_WIN9X_UNLIKE_NT = 0x00000069;
        public const global::System.Int32 LL_OPTION_CALC_SUMVARS_ON_PARTIAL_LINES = 0x0000006B;
        public const global::System.Int32 LL_OPTION_CALC_USED_VARS = 0x00000068;
        /// <summary>
        /// Repeats like these are common in this block: CALLBACKMASK is 6, the same as LASTPAGE;
        /// TABSTOPS is 5, the same as FIRSTPAGE; HELPAVAILABLE is 8, the same as PRINTORDER.
        /// </summary>
        public const global::System.Int32 LL_OPTION_CALLBACKMASK = 0x00000006;
        public const global::System.Int32 LL_OPTION_CALLBACKPARAMETER = 0x00000007;
        public const global::System.Int32 LL_OPTION_CALCSUMVARSONINVISIBLELINES = 0x0000003A;
        public const global::System.Int32 LL_OPTION_CHECKWINDOWTHREADEDNESS = 0x0000007D;
        public const global::System.Int32 LL_OPTION_CODEPAGE = 0x00000046;
        public const global::System.Int32 LL_OPTION_COMPRESSRTF = 0x00000048;
        public const global::System.Int32 LL_OPTION_COMPRESSSTORAGE = 0x0000001F;
        public const global::System.Int32 LL_OPTION_CONDREPRESENTATIONCODES_LIKE_ANSI = 0x000000A0;
        public const global::System.Int32 LL_OPTION_CONVERTCRLF = 0x00000015;
        public const global::System.Int32 LL_OPTION_COPIES = 0x00000000;
        public const global::System.Int32 LL_OPTION_COPIES_SUPPORTED = 0x00000003;
        public const global::System.Int32 LL_OPTION_DEBUGFLAG = 0x0000004C;
        public const global::System.Int32 LL_OPTION_DEFAULTDECSFORSTR = 0x000000BC;
        public const global::System.Int32 LL_OPTION_DEFDEFFONT = 0x00000045;
        public const global::System.Int32 LL_OPTION_DEFINEXXXSTART_COMPATIBLE_TO_PRE15 = 0x000000BE;
        public const global::System.Int32 LL_OPTION_DEFPRINTERINSTALLED = 0x00000039;
        public const global::System.Int32 LL_OPTION_DELAYTABLEHEADER = 0x0000002F;
        public const global::System.Int32 LL_OPTION_DESIGNEREXPORTPARAMETER = 0x0000008F;
        public const global::System.Int32 LL_OPTION_DESIGNERPREVIEWPARAMETER = 0x0000008D;
        public const global::System.Int32 LL_OPTION_DESIGNERPRINT_SINGLETHREADED = 0x00000090;
        /// <summary>
        /// DLLTYPE results pack two fields: bitness in the low nibble (BITMASK 0x0F: 32BIT 1, 64BIT
        /// 2) and character set in the next (CHARSET 0xF0: SDBCS 0x10, UNICODE 0x20). A result of
        /// 0x21 gives 0x21 &amp; 0x0F = 1 (32-bit) and 0x21 &amp; 0xF0 = 0x20 (Unicode).
        /// </summary>
        public const global::System.Int32 LL_OPTION_DLLTYPE = 0x00000080;
        public const global::System.Int32 LL_OPTION_DLLTYPE_32BIT = 0x00000001;
        public const global::System.Int32 LL_OPTION_DLLTYPE_64BIT = 0x00000002;
        public const global::System.Int32 LL_OPTION_DLLTYPE_BITMASK = 0x0000000F;
        public const global::System.Int32 LL_OPTION_DLLTYPE_CHARSET = 0x000000F0;
        public const global::System.Int32 LL_OPTION_DLLTYPE_SDBCS = 0x00000010;
        public const global::System.Int32 LL_OPTION_DLLTYPE_UNICODE = 0x00000020;
        public const global::System.Int32 LL_OPTION_DRAWFOOTERLINEONPRINT = 0x00000022;
        public const global::System.Int32 LL_OPTION_DRILLDOWN_DATABASEFILTERING = 0x000000B3;
        public const global::System.Int32 LL_OPTION_DRILLDOWN_SUPPORTS_EMBEDDING = 0x000000B6;
        public const global::System.Int32 LL_OPTION_DRILLDOWNPARAMETER = 0x000000A2;
        /// <summary>
        /// Drop-window style: a style number 0–2 in the low nibble under
        /// LL_OPTION_DROPWINDOWSTYLEMASK plus the CANCLOSE bit 0x20, so OFFICE2003 | CANCLOSE =
        /// 0x22.
        /// </summary>
        public const global::System.Int32 LL_OPTION_DROPWINDOWSTYLE = 0x0000005F;
        public const global::System.Int32 LL_OPTION_DROPWINDOWSTYLE_OFFICE2003 = 0x00000002;
        public const global::System.Int32 LL_OPTION_DROPWINDOWSTYLE_OFFICEXP = 0x00000001;
        public const global::System.Int32 LL_OPTION_DROPWINDOWSTYLE_STANDARD = 0x00000000;
        public const global::System.Int32 LL_OPTION_DROPWINDOWSTYLEFLAG_CANCLOSE = 0x00000020;
        public const global::System.Int32 LL_OPTION_DROPWINDOWSTYLEMASK = 0x0000000F;
        public const global::System.Int32 LL_OPTION_EMFRESOLUTION = 0x00000031;
        public const global::System.Int32 LL_OPTION_ENABLE_IMAGESMOOTHING = 0x00000094;
        public const global::System.Int32 LL_OPTION_ENABLE_STANDALONE_DATACOLLECTING_OBJECTS = 0x00000083;
        public const global::System.Int32 LL_OPTION_ENHANCED_SKIPRETURNATENDOFRTF = 0x000000AB;
        public const global::System.Int32 LL_OPTION_ERR_ON_FILENOTFOUND = 0x00000074;
        public const global::System.Int32 LL_OPTION_ESC_CLOSES_PREVIEW = 0x00000066;
        public const global::System.Int32 LL_OPTION_EXPRSEPREPRESENTATIONCODE = 0x00000038;
        public const global::System.Int32 LL_OPTION_EXTENDEDEVALUATION = 0x0000000E;
        /// <summary>
        /// LL_OPTION_FEATURE is index 1000; its values are CLEARALL 0 and the two JPEG suppress
        /// bits 1 and 2, which combine to 3.
        /// </summary>
        public const global::System.Int32 LL_OPTION_FEATURE = 0x000003E8;
        public const global::System.Int32 LL_OPTION_FEATURE_CLEARALL = 0x00000000;
        public const global::System.Int32 LL_OPTION_FEATURE_SUPPRESS_JPEG_CREATION = 0x00000002;
        public const global::System.Int32 LL_OPTION_FEATURE_SUPPRESS_JPEG_DISPLAY = 0x00000001;
        public const global::System.Int32 LL_OPTION_FIELDS_IN_PROJECTPARAMETERS = 0x0000007C;
        public const global::System.Int32 LL_OPTION_FINAL_TRUE_ON_LASTPAGE = 0x00000054;
        public const global::System.Int32 LL_OPTION_FIRSTPAGE = 0x00000005;
        public const global::System.Int32 LL_OPTION_FLOATPRECISION = 0x000000A7;
        public const global::System.Int32 LL_OPTION_FONTPRECISION = 0x00000062;
        public const global::System.Int32 LL_OPTION_FONTQUALITY = 0x00000061;
        public const global::System.Int32 LL_OPTION_FORCE_DEFAULT_PRINTER_IN_PREVIEW = 0x000000B0;
        public const global::System.Int32 LL_OPTION_FORCE_HEADER_EVEN_ON_LARGE_FOOTERLINES = 0x000000AD;
        public const global::System.Int32 LL_OPTION_FORCEFIRSTGROUPHEADER = 0x000000A9;
        public const global::System.Int32 LL_OPTION_FORCEFONTCHARSET = 0x00000047;
        public const global::System.Int32 LL_OPTION_FORMULASTRINGCOMPARISONS_CASESENSITIVE = 0x0000007B;
        public const global::System.Int32 LL_OPTION_HELPAVAILABLE = 0x00000008;
        public const global::System.Int32 LL_OPTION_HIERARCHICALDATASOURCE = 0x000000AC;
        public const global::System.Int32 LL_OPTION_HLIBRARY = 0x00000081;
        public const global::System.Int32 LL_OPTION_IMMEDIATELASTPAGE = 0x00000040;
        public const global::System.Int32 LL_OPTION_INCLUDEFONTDESCENT = 0x0000004F;
        public const global::System.Int32 LL_OPTION_INCREMENTAL_PREVIEW = 0x00000087;
        public const global::System.Int32 LL_OPTION_INTERCHARSPACING = 0x0000004E;
        public const global::System.Int32 LL_OPTION_INTERCHARSPACING_FORCED = 0x00000056;
        public const global::System.Int32 LL_OPTION_INTERFACEWRAPPER = 0x00000060;
        public const global::System.Int32 LL_OPTION_INVERTED_PAGEORIENTATION = 0x00000082;
        public const global::System.Int32 LL_OPTION_ISUSED_WILDCARD_AT_START = 0x0000007E;
        public const global::System.Int32 LL_OPTION_JOBPAGES = 0x00000007;
        public const global::System.Int32 LL_OPTION_KEEP_EMPTY_SUM_VARS = 0x000000B9;
        public const global::System.Int32 LL_OPTION_LANGUAGE = 0x00000034;
        public const global::System.Int32 LL_OPTION_LASTPAGE = 0x00000006;
        public const global::System.Int32 LL_OPTION_LCID = 0x00000041;
        public const global::System.Int32 LL_OPTION_LOCKNEXTCHARREPRESENTATIONCODE = 0x00000037;
        public const global::System.Int32 LL_OPTION_MAXRTFVERSION = 0x0000002C;
        public const global::System.Int32 LL_OPTION_MAXRTFVERSION_AVAILABLE = 0x0000009F;
        /// <summary>
        /// Menu styles run 0 to 3, and here STANDARD is 1, with STANDARD_WITHOUT_BITMAPS at 0,
        /// unlike the toolbar, tab-bar and status-bar sets, where STANDARD is 0.
        /// </summary>
        public const global::System.Int32 LL_OPTION_MENUSTYLE = 0x0000005B;
        public const global::System.Int32 LL_OPTION_MENUSTYLE_OFFICE2003 = 0x00000003;
        public const global::System.Int32 LL_OPTION_MENUSTYLE_OFFICEXP = 0x00000002;
        public const global::System.Int32 LL_OPTION_MENUSTYLE_STANDARD = 0x00000001;
        public const global::System.Int32 LL_OPTION_MENUSTYLE_STANDARD_WITHOUT_BITMAPS = 0x00000000;
        public const global::System.Int32 LL_OPTION_METRIC = 0x00000012;
        public const global::System.Int32 LL_OPTION_MSFAXALLOWED = 0x00000071;
        public const global::System.Int32 LL_OPTION_MULTIPLETABLELINES = 0x00000014;
        public const global::System.Int32 LL_OPTION_NEWEXPRESSIONS = 0x00000000;
        public const global::System.Int32 LL_OPTION_NO_MAPI = 0x00000059;
        public const global::System.Int32 LL_OPTION_NOAUTOPROPERTYCORRECTION = 0x0000008B;
        public const global::System.Int32 LL_OPTION_NODELAYEDVALUECACHING = 0x00000078;
        public const global::System.Int32 LL_OPTION_NOFAXVARS = 0x00000075;
        public const global::System.Int32 LL_OPTION_NOFILEVERSIONUPGRADEWARNING = 0x00000064;
        public const global::System.Int32 LL_OPTION_NOFOOTERPAGEWRAP = 0x0000003B;
        public const global::System.Int32 LL_OPTION_NOMAILVARS = 0x00000076;
        public const global::System.Int32 LL_OPTION_NONOTABLECHECK = 0x00000021;
        public const global::System.Int32 LL_OPTION_NOPARAMETERCHECK = 0x00000020;
        public const global::System.Int32 LL_OPTION_NOPRINTERPATHCHECK = 0x00000089;
        public const global::System.Int32 LL_OPTION_NOPRINTJOBSUPERVISION = 0x0000006A;
        public const global::System.Int32 LL_OPTION_NOTIFICATIONMESSAGEHWND = 0x00000044;
        public const global::System.Int32 LL_OPTION_NOVARLISTRESET_ON_RESETPROJECTSTATE = 0x0000008C;
        public const global::System.Int32 LL_OPTION_NULL_IS_NONDESTRUCTIVE = 0x000000A1;
        public const global::System.Int32 LL_OPTION_OFFSET = 0x00000002;
        /// <summary>
        /// LL_OPTION_OFN_NOPLACESBAR (0x40000000) is a value, while LL_OPTION_OFNDIALOG_NOPLACESBAR
        /// (0x52) is an index; the two are not interchangeable.
        /// </summary>
        public const global::System.Int32 LL_OPTION_OFN_NOPLACESBAR = 0x40000000;
        public const global::System.Int32 LL_OPTION_OFNDIALOG_EXPLORER = 0x00000030;
        public const global::System.Int32 LL_OPTION_OFNDIALOG_NOPLACESBAR = 0x00000052;
        public const global::System.Int32 LL_OPTION_ONLYONETABLE = 0x00000001;
        public const global::System.Int32 LL_OPTION_PAGE = 0x00000001;
        public const global::System.Int32 LL_OPTION_PATTERNRESCOMPATIBILITY = 0x00000077;
        public const global::System.Int32 LL_OPTION_PERFMON_INSTALL = 0x0000006E;
        public const global::System.Int32 LL_OPTION_PHANTOMSPACEREPRESENTATIONCODE = 0x00000036;
        public const global::System.Int32 LL_OPTION_PICTURE_TRANSPARENCY_IS_WHITE = 0x000000A6;
        public const global::System.Int32 LL_OPTION_PRINTDLG_DEVICECHANGE_KEEPS_DEVMODESETTINGS = 0x000000B5;
        public const global::System.Int32 LL_OPTION_PRINTERDEVICEOPTIMIZATION = 0x000000AE;
        public const global::System.Int32 LL_OPTION_PRINTORDER = 0x00000008;
        public const global::System.Int32 LL_OPTION_PROHIBIT_USERINTERACTION = 0x0000006D;
        public const global::System.Int32 LL_OPTION_PROJECTBACKUP = 0x00000073;
        public const global::System.Int32 LL_OPTION_PRVRECT_HEIGHT = 0x0000001D;
        public const global::System.Int32 LL_OPTION_PRVRECT_LEFT = 0x0000001A;
        public const global::System.Int32 LL_OPTION_PRVRECT_TOP = 0x0000001B;
        public const global::System.Int32 LL_OPTION_PRVRECT_WIDTH = 0x0000001C;
        public const global::System.Int32 LL_OPTION_PRVZOOM_HEIGHT = 0x00000026;
        public const global::System.Int32 LL_OPTION_PRVZOOM_LEFT = 0x00000023;
        public const global::System.Int32 LL_OPTION_PRVZOOM_PERC = 0x00000019;
        public const global::System.Int32 LL_OPTION_PRVZOOM_TOP = 0x00000024;
        public const global::System.Int32 LL_OPTION_PRVZOOM_WIDTH = 0x00000025;
        public const global::System.Int32 LL_OPTION_REALTIME = 0x00000029;
        public const global::System.Int32 LL_OPTION_RELAX_AT_SHUTDOWN = 0x00000088;
        /// <summary>
        /// The decimal number in each reserved name equals its hex value, e.g. 0x6F = 111 and 0xBB
        /// = 187.
        /// </summary>
        public const global::System.Int32 LL_OPTION_RESERVED111 = 0x0000006F;
        public const global::System.Int32 LL_OPTION_RESERVED142 = 0x0000008E;
        public const global::System.Int32 LL_OPTION_RESERVED164 = 0x000000A4;
        public const global::System.Int32 LL_OPTION_RESERVED165 = 0x000000A5;
        public const global::System.Int32 LL_OPTION_RESERVED184 = 0x000000B8;
        public const global::System.Int32 LL_OPTION_RESERVED187 = 0x000000BB;
        public const global::System.Int32 LL_OPTION_RESETPROJECTSTATE_FORCES_NEW_DC = 0x000000BF;
        public const global::System.Int32 LL_OPTION_RESETPROJECTSTATE_FORCES_NEW_PRINTJOB = 0x000000BD;
        public const global::System.Int32 LL_OPTION_RESOLUTIONCOMPATIBLETO9X = 0x00000050;
        public const global::System.Int32 LL_OPTION_RETREPRESENTATIONCODE = 0x00000017;
        public const global::System.Int32 LL_OPTION_ROOT_MUST_BE_MASTERTABLE = 0x0000007F;
        public const global::System.Int32 LL_OPTION_ROUNDINGSTRATEGY = 0x000000A3;
        public const global::System.Int32 LL_OPTION_RTFAUTOINCREMENT = 0x00000057;
        public const global::System.Int32 LL_OPTION_RTFHEIGHTSCALINGPERCENTAGE = 0x000000AF;
        /// <summary>
        /// Ruler styles are single bits, FLAT 0x10 and GRADIENT 0x80, set through index 0x5C.
        /// </summary>
        public const global::System.Int32 LL_OPTION_RULERSTYLE = 0x0000005C;
        public const global::System.Int32 LL_OPTION_RULERSTYLE_FLAT = 0x00000010;
        public const global::System.Int32 LL_OPTION_RULERSTYLE_GRADIENT = 0x00000080;
        public const global::System.Int32 LL_OPTION_SAVE_PROJECT_IN_UTF8 = 0x000000B2;
        public const global::System.Int32 LL_OPTION_SCALABLEFONTSONLY = 0x00000043;
        public const global::System.Int32 LL_OPTION_SETCREATIONINFO = 0x00000032;
        public const global::System.Int32 LL_OPTION_SHOWPREDEFVARS = 0x0000000B;
        public const global::System.Int32 LL_OPTION_SHOWSTATE = 0x00000010;
        public const global::System.Int32 LL_OPTION_SKETCH_COLORDEPTH = 0x00000053;
        public const global::System.Int32 LL_OPTION_SKIPRETURNATENDOFRTF = 0x0000004D;
        public const global::System.Int32 LL_OPTION_SORTVARIABLES = 0x00000009;
        public const global::System.Int32 LL_OPTION_SPACEOPTIMIZATION = 0x00000028;
        public const global::System.Int32 LL_OPTION_STARTPAGE = 0x00000001;
        public const global::System.Int32 LL_OPTION_STATUSBARSTYLE = 0x0000005D;
        public const global::System.Int32 LL_OPTION_STATUSBARSTYLE_OFFICE2003 = 0x00000002;
        public const global::System.Int32 LL_OPTION_STATUSBARSTYLE_OFFICEXP = 0x00000001;
        public const global::System.Int32 LL_OPTION_STATUSBARSTYLE_STANDARD = 0x00000000;
        public const global::System.Int32 LL_OPTION_STORAGE_ADD_SUMMARYINFORMATION = 0x00000085;
        public const global::System.Int32 LL_OPTION_STORAGESYSTEM = 0x0000001E;
        public const global::System.Int32 LL_OPTION_SUPERVISOR = 0x00000003;
        public const global::System.Int32 LL_OPTION_SUPPORT_HUGESTORAGEFS = 0x0000008A;
        public const global::System.Int32 LL_OPTION_SUPPORT_PDFINPUTFIELDS = 0x000000AA;
        public const global::System.Int32 LL_OPTION_SUPPORTPAGEBREAK = 0x0000000A;
        public const global::System.Int32 LL_OPTION_SUPPORTS_PRNOPTSTR_EXPORT = 0x0000004B;
        public const global::System.Int32 LL_OPTION_SUPPRESS_LRUENTRY = 0x000000A8;
        public const global::System.Int32 LL_OPTION_SUPPRESS_TASKBARBUTTON_PROGRESSSTATE = 0x000000B4;
        /// <summary>
        /// Tab-bar and status-bar styles share the numbering STANDARD 0, OFFICEXP 1, OFFICE2003 2.
        /// </summary>
        public const global::System.Int32 LL_OPTION_TABBARSTYLE = 0x0000005E;
        public const global::System.Int32 LL_OPTION_TABBARSTYLE_OFFICE2003 = 0x00000002;
        public const global::System.Int32 LL_OPTION_TABBARSTYLE_OFFICEXP = 0x00000001;
        public const global::System.Int32 LL_OPTION_TABBARSTYLE_STANDARD = 0x00000000;
        public const global::System.Int32 LL_OPTION_TABLE_COLORING = 0x00000002;
        public const global::System.Int32 LL_OPTION_TABREPRESENTATIONCODE = 0x0000000F;
        public const global::System.Int32 LL_OPTION_TABSTOPS = 0x00000005;
        public const global::System.Int32 LL_OPTION_TEXTQUOTEREPRESENTATIONCODE = 0x00000042;
        /// <summary>
        /// Toolbar style: a style number 0–2 in the low nibble (LL_OPTION_TOOLBARSTYLEMASK 0x0F)
        /// and four flag bits 0x10 to 0x80 above it. OFFICEXP | DOCKABLE | CANCLOSE = 0x61, and
        /// &amp; 0x0F gives back 1.
        /// </summary>
        public const global::System.Int32 LL_OPTION_TOOLBARSTYLE = 0x0000005A;
        public const global::System.Int32 LL_OPTION_TOOLBARSTYLE_OFFICE2003 = 0x00000002;
        public const global::System.Int32 LL_OPTION_TOOLBARSTYLE_OFFICEXP = 0x00000001;
        public const global::System.Int32 LL_OPTION_TOOLBARSTYLE_STANDARD = 0x00000000;
        public const global::System.Int32 LL_OPTION_TOOLBARSTYLEFLAG_CANCLOSE = 0x00000020;
        public const global::System.Int32 LL_OPTION_TOOLBARSTYLEFLAG_DOCKABLE = 0x00000040;
        public const global::System.Int32 LL_OPTION_TOOLBARSTYLEFLAG_GRADIENT = 0x00000080;
        public const global::System.Int32 LL_OPTION_TOOLBARSTYLEFLAG_SHRINK_TO_FIT = 0x00000010;
        public const global::System.Int32 LL_OPTION_TOOLBARSTYLEMASK = 0x0000000F;
        /// <summary>
        /// UI styles 0 to 2, numbered like the toolbar styles.
        /// </summary>
        public const global::System.Int32 LL_OPTION_UISTYLE = 0x00000063;
        public const global::System.Int32 LL_OPTION_UISTYLE_OFFICE2003 = 0x00000002;
        public const global::System.Int32 LL_OPTION_UISTYLE_OFFICEXP = 0x00000001;
        public const global::System.Int32 LL_OPTION_UISTYLE_STANDARD = 0x00000000;
        public const global::System.Int32 LL_OPTION_UNITS = 0x00000004;
        public const global::System.Int32 LL_OPTION_UNITS_DEFAULT = 0x00000058;
        public const global::System.Int32 LL_OPTION_UPDATE_FOOTER_ON_DATALINEBREAK_AT_FIRST_LINE = 0x00000065;
        public const global::System.Int32 LL_OPTION_USE_JPEG_OPTIMIZATION = 0x00000093;
        public const global::System.Int32 LL_OPTION_USE_MLANG_LINEBREAKALGORITHM = 0x00000092;
        public const global::System.Int32 LL_OPTION_USEBARCODESIZES = 0x0000002B;
        public const global::System.Int32 LL_OPTION_USECHARTFIELDS = 0x00000051;
        public const global::System.Int32 LL_OPTION_USEHOSTPRINTER = 0x0000000D;
        public const global::System.Int32 LL_OPTION_USERVARS_ARE_CODESNIPPETS = 0x00000084;
        public const global::System.Int32 LL_OPTION_VARLISTBUCKETCOUNT = 0x00000070;
        public const global::System.Int32 LL_OPTION_VARLISTCLEARSTRATEGY_ON_DEFINE_START = 0x000000B7;
        /// <summary>
        /// VARSORT sits in the low nibble and FOLDERPOS in the high nibble: ALPHA |
        /// FOLDERPOS_BOTTOM = 0x31, with 0x31 &amp; 0x0F = 1 and 0x31 &amp; 0xF0 = 0x30.
        /// DECLARATIONORDER is 0 in both halves, so 0 means declaration order for both.
        /// </summary>
        public const global::System.Int32 LL_OPTION_VARLISTDISPLAY = 0x00000079;
        public const global::System.Int32 LL_OPTION_VARLISTDISPLAY_FOLDERPOS_ALPHA = 0x00000010;
        public const global::System.Int32 LL_OPTION_VARLISTDISPLAY_FOLDERPOS_BOTTOM = 0x00000030;
        public const global::System.Int32 LL_OPTION_VARLISTDISPLAY_FOLDERPOS_DECLARATIONORDER = 0x00000000;
        public const global::System.Int32 LL_OPTION_VARLISTDISPLAY_FOLDERPOS_MASK = 0x000000F0;
        public const global::System.Int32 LL_OPTION_VARLISTDISPLAY_FOLDERPOS_TOP = 0x00000020;
        public const global::System.Int32 LL_OPTION_VARLISTDISPLAY_VARSORT_ALPHA = 0x00000001;
        public const global::System.Int32 LL_OPTION_VARLISTDISPLAY_VARSORT_DECLARATIONORDER = 0x00000000;
        public const global::System.Int32 LL_OPTION_VARLISTDISPLAY_VARSORT_MASK = 0x0000000F;
        public const global::System.Int32 LL_OPTION_VARSCASESENSITIVE = 0x0000002E;
        public const global::System.Int32 LL_OPTION_VIEWER_ASSUMES_TEMPFILE = 0x00000067;
        public const global::System.Int32 LL_OPTION_WIZ_FILENEW = 0x00000016;
        public const global::System.Int32 LL_OPTION_WORKAROUND_RTFBUG_EMPTYFIRSTPAGE = 0x0000007A;
        public const global::System.Int32 LL_OPTION_XLATVARNAMES = 0x00000033;
        /// <summary>
        /// String option indexes, numbered apart from LL_OPTION_: 3 is CARD_PRJEXT here but
        /// SUPERVISOR in the integer set. Extensions come in threes per project kind, base + 0
        /// project, + 1 preview, + 2 printer, with bases label 0, card 3 and list 6; e.g.
        /// LIST_PRNEXT = 6 + 2 = 8. The three descriptions are 0x1D to 0x1F.
        /// </summary>
        public const global::System.Int32 LL_OPTIONSTR_CARD_PRJDESCR = 0x0000001E;
        public const global::System.Int32 LL_OPTIONSTR_CARD_PRJEXT = 0x00000003;
        public const global::System.Int32 LL_OPTIONSTR_CARD_PRNEXT = 0x00000005;
        public const global::System.Int32 LL_OPTIONSTR_CARD_PRVEXT = 0x00000004;
        public const global::System.Int32 LL_OPTIONSTR_CURRENCY = 0x00000010;
        public const global::System.Int32 LL_OPTIONSTR_DECIMAL = 0x0000000E;
        public const global::System.Int32 LL_OPTIONSTR_DEFAULT_EXPORT = 0x00000032;
        public const global::System.Int32 LL_OPTIONSTR_DEFDEFFONT = 0x00000013;
        public const global::System.Int32 LL_OPTIONSTR_DOCINFO_DATATYPE = 0x00000036;
        public const global::System.Int32 LL_OPTIONSTR_EXPORTFILELIST = 0x00000014;
        public const global::System.Int32 LL_OPTIONSTR_EXPORTS_ALLOWED = 0x00000012;
        public const global::System.Int32 LL_OPTIONSTR_EXPORTS_ALLOWED_IN_PREVIEW = 0x0000002F;
        public const global::System.Int32 LL_OPTIONSTR_EXPORTS_AVAILABLE = 0x00000011;
        public const global::System.Int32 LL_OPTIONSTR_FAX_AVAILABLEQUEUES = 0x0000002A;
        public const global::System.Int32 LL_OPTIONSTR_FAX_QUEUENAME = 0x00000024;
        public const global::System.Int32 LL_OPTIONSTR_FAX_RECIPNAME = 0x00000022;
        public const global::System.Int32 LL_OPTIONSTR_FAX_RECIPNUMBER = 0x00000023;
        public const global::System.Int32 LL_OPTIONSTR_FAX_SENDERBILLINGCODE = 0x00000028;
        public const global::System.Int32 LL_OPTIONSTR_FAX_SENDERCOMPANY = 0x00000026;
        public const global::System.Int32 LL_OPTIONSTR_FAX_SENDERDEPT = 0x00000027;
        public const global::System.Int32 LL_OPTIONSTR_FAX_SENDERNAME = 0x00000025;
        public const global::System.Int32 LL_OPTIONSTR_HELPFILENAME = 0x00000030;
        public const global::System.Int32 LL_OPTIONSTR_HIERARCHICALDATASOURCE_ROOT = 0x00000034;
        public const global::System.Int32 LL_OPTIONSTR_LABEL_PRJDESCR = 0x0000001D;
        public const global::System.Int32 LL_OPTIONSTR_LABEL_PRJEXT = 0x00000000;
        public const global::System.Int32 LL_OPTIONSTR_LABEL_PRNEXT = 0x00000002;
        public const global::System.Int32 LL_OPTIONSTR_LABEL_PRVEXT = 0x00000001;
        public const global::System.Int32 LL_OPTIONSTR_LICENSINGINFO = 0x0000002C;
        public const global::System.Int32 LL_OPTIONSTR_LIST_PRJDESCR = 0x0000001F;
        public const global::System.Int32 LL_OPTIONSTR_LIST_PRJEXT = 0x00000006;
        public const global::System.Int32 LL_OPTIONSTR_LIST_PRNEXT = 0x00000008;
        public const global::System.Int32 LL_OPTIONSTR_LIST_PRVEXT = 0x00000007;
        public const global::System.Int32 LL_OPTIONSTR_LLFILEDESCR = 0x00000020;
        public const global::System.Int32 LL_OPTIONSTR_LLXPATHLIST = 0x0000000C;
        public const global::System.Int32 LL_OPTIONSTR_LOGFILEPATH = 0x0000002B;
        /// <summary>
        /// Mail fields 0x18 to 0x1B in the order recipient, CC, BCC, subject.
        /// </summary>
        public const global::System.Int32 LL_OPTIONSTR_MAILTO = 0x00000018;
        public const global::System.Int32 LL_OPTIONSTR_MAILTO_BCC = 0x0000001A;
        public const global::System.Int32 LL_OPTIONSTR_MAILTO_CC = 0x00000019;
        public const global::System.Int32 LL_OPTIONSTR_MAILTO_SUBJECT = 0x0000001B;
        public const global::System.Int32 LL_OPTIONSTR_NULLVALUE = 0x00000031;
        public const global::System.Int32 LL_OPTIONSTR_ORIGINALPROJECTFILENAME = 0x00000033;
        public const global::System.Int32 LL_OPTIONSTR_PREVIEWFILENAME = 0x0000002E;
        public const global::System.Int32 LL_OPTIONSTR_PRINTERALIASLIST = 0x0000002D;
        public const global::System.Int32 LL_OPTIONSTR_PRINTERDEFINITIONFILENAME = 0x00000035;
        public const global::System.Int32 LL_OPTIONSTR_PROJECTPASSWORD = 0x00000021;
        public const global::System.Int32 LL_OPTIONSTR_SAVEAS_PATH = 0x0000001C;
        public const global::System.Int32 LL_OPTIONSTR_SHORTDATEFORMAT = 0x0000000D;
        public const global::System.Int32 LL_OPTIONSTR_THOUSAND = 0x0000000F;
        public const global::System.Int32 LL_OPTIONSTR_VARALIAS = 0x00000015;
        /// <summary>
        /// -32768, the same as LL_COPIES_HIDE.
        /// </summary>
        public const global::System.Int32 LL_PAGE_HIDE = -0x00008000;
        /// <summary>
        /// Three pairs have one member equal to 0: FORMULA vs VALUE 0x20000000, GLOBAL vs LOCAL
        /// 0x10000000, PUBLIC vs PRIVATE 0x40000000. OR-ing a zero member changes nothing, so
        /// testing for it means testing that its partner bit is clear: (flags &amp;
        /// LL_PARAMETERFLAG_LOCAL) == 0 means global.
        /// </summary>
        public const global::System.Int32 LL_PARAMETERFLAG_FORMULA = 0x00000000;
        public const global::System.Int32 LL_PARAMETERFLAG_GLOBAL = 0x00000000;
        public const global::System.Int32 LL_PARAMETERFLAG_LOCAL = 0x10000000;
        /// <summary>
        /// UInt32 because 0xFFFF0000 exceeds Int32. It covers every flag bit above, while the
        /// parameter type sits in the low nibble under LL_PARAMETERTYPE_MASK.
        /// </summary>
        public const global::System.UInt32 LL_PARAMETERFLAG_MASK = 0xFFFF0000;
        public const global::System.Int32 LL_PARAMETERFLAG_PRIVATE = 0x40000000;
        public const global::System.Int32 LL_PARAMETERFLAG_PUBLIC = 0x00000000;
        public const global::System.Int32 LL_PARAMETERFLAG_SAVEDEFAULT = 0x00010000;
        public const global::System.Int32 LL_PARAMETERFLAG_VALUE = 0x20000000;
        /// <summary>
        /// Parameter types USER 0, FAX 1, MAIL 2, LLINTERNAL 4; combined with a flag, e.g.
        /// LL_PARAMETERFLAG_VALUE | LL_PARAMETERTYPE_MAIL = 0x20000002.
        /// </summary>
        public const global::System.Int32 LL_PARAMETERTYPE_FAX = 0x00000001;
        public const global::System.Int32 LL_PARAMETERTYPE_LLINTERNAL = 0x00000004;
        public const global::System.Int32 LL_PARAMETERTYPE_MAIL = 0x00000002;
        public const global::System.Int32 LL_PARAMETERTYPE_MASK = 0x0000000F;
        public const global::System.Int32 LL_PARAMETERTYPE_USER = 0x00000000;
        /// <summary>
        /// Print-start options: the mode sits in LL_PRINT_MODEMASK (0x0F00) as NORMAL 0x100,
        /// PREVIEW 0x200, FILE 0x400 or EXPORT 0x800, and the job flags lie above it. STORAGE
        /// equals PREVIEW and USERSELECT equals EXPORT. Example: EXPORT | KEEPJOB = 0x2800, and
        /// &amp; 0x0F00 gives 0x800. V1POINTX is 0.
        /// </summary>
        public const global::System.Int32 LL_PRINT_DOM_NOCREATEDC = 0x00010000;
        public const global::System.Int32 LL_PRINT_DOM_NOOBJECTLOAD = 0x00020000;
        public const global::System.Int32 LL_PRINT_EXPORT = 0x00000800;
        public const global::System.Int32 LL_PRINT_FILE = 0x00000400;
        public const global::System.Int32 LL_PRINT_IS_DOM_CALLER = 0x00004000;
        public const global::System.Int32 LL_PRINT_KEEPJOB = 0x00002000;
        public const global::System.Int32 LL_PRINT_MODEMASK = 0x00000F00;
        public const global::System.Int32 LL_PRINT_MULTIPLE_JOBS = 0x00001000;
        public const global::System.Int32 LL_PRINT_NORMAL = 0x00000100;
        public const global::System.Int32 LL_PRINT_PREVIEW = 0x00000200;
        public const global::System.Int32 LL_PRINT_REMOVE_UNUSED_VARS = 0x00008000;
        public const global::System.Int32 LL_PRINT_STORAGE = 0x00000200;
        public const global::System.Int32 LL_PRINT_USERSELECT = 0x00000800;
        public const global::System.Int32 LL_PRINT_V1POINTX = 0x00000000;
        /// <summary>
        /// Printer configuration functions SAVE 1 and RESTORE 2; they fit the Int32 nFunction of
        /// LlPrintCopyPrinterConfiguration.
        /// </summary>
        public const global::System.Int32 LL_PRINTERCONFIG_RESTORE = 0x00000002;
        public const global::System.Int32 LL_PRINTERCONFIG_SAVE = 0x00000001;
        /// <summary>
        /// Bit 0 chooses vertical over horizontal, and bit 1 chooses right-bottom-to-left-top over
        /// left-top-to-right-bottom, which is why VERT_RBLT = 1 | 2 = 3.
        /// </summary>
        public const global::System.Int32 LL_PRINTORDER_HORZ_LTRB = 0x00000000;
        public const global::System.Int32 LL_PRINTORDER_HORZ_RBLT = 0x00000002;
        public const global::System.Int32 LL_PRINTORDER_VERT_LTRB = 0x00000001;
        public const global::System.Int32 LL_PRINTORDER_VERT_RBLT = 0x00000003;
        /// <summary>
        /// Open modes pack three fields: access in bit 30 (AM_MASK), creation in bits 28–29
        /// (CD_MASK 0x30000000) and error mode in bit 27 (EM_MASK), plus FLG bits 24–26. READONLY
        /// and OPEN_EXISTING are 0, so a zero mode means read-only on an existing file.
        /// AM_READWRITE | CD_OPEN_ALWAYS = 0x70000000, and the CD values equal the matching
        /// LL_DESFILEOPEN_ values.
        /// </summary>
        public const global::System.Int32 LL_PRJOPEN_AM_MASK = 0x40000000;
        public const global::System.Int32 LL_PRJOPEN_AM_READONLY = 0x00000000;
        public const global::System.Int32 LL_PRJOPEN_AM_READWRITE = 0x40000000;
        public const global::System.Int32 LL_PRJOPEN_CD_CREATE_ALWAYS = 0x10000000;
        public const global::System.Int32 LL_PRJOPEN_CD_CREATE_NEW = 0x20000000;
        public const global::System.Int32 LL_PRJOPEN_CD_MASK = 0x30000000;
        public const global::System.Int32 LL_PRJOPEN_CD_OPEN_ALWAYS = 0x30000000;
        public const global::System.Int32 LL_PRJOPEN_CD_OPEN_EXISTING = 0x00000000;
        public const global::System.Int32 LL_PRJOPEN_EM_IGNORE_FORMULAERRORS = 0x08000000;
        public const global::System.Int32 LL_PRJOPEN_EM_MASK = 0x08000000;
        public const global::System.Int32 LL_PRJOPEN_FLG_NOINITPRINTER = 0x04000000;
        public const global::System.Int32 LL_PRJOPEN_FLG_NOOBJECTLOAD = 0x02000000;
        public const global::System.Int32 LL_PRJOPEN_FLG_RESERVED = 0x01000000;
        public const global::System.Int32 LL_PRJTYPE_OPTION_FORCEDEFAULTSETTINGS = 0x00008000;
        /// <summary>
        /// Printer commands 1 to 14, each used once, an enumeration rather than bits.
        /// </summary>
        public const global::System.Int32 LL_PRN_COMPARE_PRINTER = 0x0000000A;
        public const global::System.Int32 LL_PRN_CREATE_DC = 0x00000001;
        public const global::System.Int32 LL_PRN_DELETE_DC = 0x00000002;
        public const global::System.Int32 LL_PRN_EDIT = 0x00000005;
        public const global::System.Int32 LL_PRN_GET_DEVICENAME = 0x00000006;
        public const global::System.Int32 LL_PRN_GET_DRIVERNAME = 0x00000007;
        public const global::System.Int32 LL_PRN_GET_ORIENTATION = 0x00000004;
        public const global::System.Int32 LL_PRN_GET_PAPERFORMAT = 0x0000000D;
        public const global::System.Int32 LL_PRN_GET_PHYSPAGE = 0x0000000B;
        public const global::System.Int32 LL_PRN_GET_PORTNAME = 0x00000008;
        public const global::System.Int32 LL_PRN_RESET_DC = 0x00000009;
        public const global::System.Int32 LL_PRN_SET_ORIENTATION = 0x00000003;
        public const global::System.Int32 LL_PRN_SET_PAPERFORMAT = 0x0000000E;
        public const global::System.Int32 LL_PRN_SET_PHYSPAGE = 0x0000000C;
        /// <summary>
        /// Print option indexes; PAGE and STARTPAGE are both 1. The values used are 0–8, 11–14,
        /// 17–20, 22 and 23, so 9, 10, 15, 16 and 21 are not assigned here.
        /// </summary>
        public const global::System.Int32 LL_PRNOPT_COPIES = 0x00000000;
        public const global::System.Int32 LL_PRNOPT_COPIES_SUPPORTED = 0x00000003;
        public const global::System.Int32 LL_PRNOPT_DEFPRINTERINSTALLED = 0x0000000B;
        public const global::System.Int32 LL_PRNOPT_FIRSTPAGE = 0x00000005;
        public const global::System.Int32 LL_PRNOPT_JOBID = 0x00000011;
        public const global::System.Int32 LL_PRNOPT_JOBPAGES = 0x00000007;
        public const global::System.Int32 LL_PRNOPT_LASTPAGE = 0x00000006;
        public const global::System.Int32 LL_PRNOPT_OFFSET = 0x00000002;
        public const global::System.Int32 LL_PRNOPT_PAGE = 0x00000001;
        public const global::System.Int32 LL_PRNOPT_PAGEINDEX = 0x00000012;
        public const global::System.Int32 LL_PRNOPT_PAGERANGE_USES_ABSOLUTENUMBER = 0x00000014;
        public const global::System.Int32 LL_PRNOPT_PARTIALPREVIEW = 0x00000017;
        public const global::System.Int32 LL_PRNOPT_PRINTDLG_DEST = 0x0000000D;
        public const global::System.Int32 LL_PRNOPT_PRINTDLG_DESTMASK = 0x0000000C;
        public const global::System.Int32 LL_PRNOPT_PRINTDLG_ONLYPRINTERCOPIES = 0x0000000E;
        public const global::System.Int32 LL_PRNOPT_PRINTORDER = 0x00000008;
        public const global::System.Int32 LL_PRNOPT_STARTPAGE = 0x00000001;
        public const global::System.Int32 LL_PRNOPT_UNITS = 0x00000004;
        public const global::System.Int32 LL_PRNOPT_USEMEMORYMETAFILE = 0x00000016;
        public const global::System.Int32 LL_PRNOPT_USES2PASS = 0x00000013;
        /// <summary>
        /// String print options 0 to 12, each used once. The escape-string slots pair a PRESTART
        /// index n with the POSTEND index n + 1: document 4/5, page 6/7, project 8/9.
        /// </summary>
        public const global::System.Int32 LL_PRNOPTSTR_EXPORT = 0x00000002;
        public const global::System.Int32 LL_PRNOPTSTR_EXPORTDESCR = 0x00000001;
        public const global::System.Int32 LL_PRNOPTSTR_ISSUERANGES = 0x0000000B;
        public const global::System.Int32 LL_PRNOPTSTR_PAGERANGES = 0x0000000A;
        public const global::System.Int32 LL_PRNOPTSTR_POSTENDDOCESCSTRING = 0x00000005;
        public const global::System.Int32 LL_PRNOPTSTR_POSTENDPAGEESCSTRING = 0x00000007;
        public const global::System.Int32 LL_PRNOPTSTR_POSTENDPROJECTESCSTRING = 0x00000009;
        public const global::System.Int32 LL_PRNOPTSTR_PRESTARTDOCESCSTRING = 0x00000004;
        public const global::System.Int32 LL_PRNOPTSTR_PRESTARTPAGEESCSTRING = 0x00000006;
        public const global::System.Int32 LL_PRNOPTSTR_PRESTARTPROJECTESCSTRING = 0x00000008;
        public const global::System.Int32 LL_PRNOPTSTR_PREVIEWTITLE = 0x0000000C;
        public const global::System.Int32 LL_PRNOPTSTR_PRINTDST_FILENAME = 0x00000000;
        public const global::System.Int32 LL_PRNOPTSTR_PRINTJOBNAME = 0x00000003;
        /// <summary>
        /// Project kinds 1–3 under LL_PROJECT_MASK (0x0F); the same 1–3 appear again as
        /// OBJECT_LABEL, OBJECT_LIST and OBJECT_CARD at the end. FORCEDEFAULTSETTINGS (0x8000) lies
        /// outside the mask: LL_PROJECT_LIST | 0x8000 = 0x8002, and &amp; 0x0F gives 2.
        /// </summary>
        public const global::System.Int32 LL_PROJECT_CARD = 0x00000003;
        public const global::System.Int32 LL_PROJECT_LABEL = 0x00000001;
        public const global::System.Int32 LL_PROJECT_LIST = 0x00000002;
        public const global::System.Int32 LL_PROJECT_MASK = 0x0000000F;
        /// <summary>
        /// Preview printer choices 0 to 3, all inside LL_PRVOPT_PRN_ASSIGNMASK (3); USEDEFAULT is
        /// 0.
        /// </summary>
        public const global::System.Int32 LL_PRVOPT_PRN_ALWAYSUSEDEFAULT = 0x00000003;
        public const global::System.Int32 LL_PRVOPT_PRN_ASKPRINTERALWAYS = 0x00000002;
        public const global::System.Int32 LL_PRVOPT_PRN_ASKPRINTERIFNEEDED = 0x00000001;
        public const global::System.Int32 LL_PRVOPT_PRN_ASSIGNMASK = 0x00000003;
        public const global::System.Int32 LL_PRVOPT_PRN_USEDEFAULT = 0x00000000;
        /// <summary>
        /// Query codes 0x3E, 0x40, 0x45 and 0x46, compared with == in callbacks.
        /// </summary>
        public const global::System.Int32 LL_QUERY_DESIGNERACTIONSTATE = 0x00000040;
        public const global::System.Int32 LL_QUERY_DRILLDOWN_ADDITIONAL_BASETABLES_FOR_VARIABLES = 0x00000045;
        public const global::System.Int32 LL_QUERY_DRILLDOWN_ADDITIONAL_TABLES = 0x00000046;
        public const global::System.Int32 LL_QUERY_IS_VARIABLE_OR_FIELD = 0x0000003E;
        /// <summary>
        /// Banker's rounding is 0 and symmetric arithmetic rounding 1; 2.5 rounds to 2 under the
        /// first and to 3 under the second, while 3.5 rounds to 4 under both.
        /// </summary>
        public const global::System.Int32 LL_ROUNDINGSTRATEGY_ARITHMETIC_SYMMETRIC = 0x00000001;
        public const global::System.Int32 LL_ROUNDINGSTRATEGY_BANKERSROUNDING = 0x00000000;
        /// <summary>
        /// Group response codes 0 to 3, an enumeration.
        /// </summary>
        public const global::System.Int32 LL_RSP_GROUP_DRAWFOOTER = 0x00000003;
        public const global::System.Int32 LL_RSP_GROUP_IMT = 0x00000000;
        public const global::System.Int32 LL_RSP_GROUP_NEXTPAGE = 0x00000001;
        public const global::System.Int32 LL_RSP_GROUP_OK = 0x00000002;
        public const global::System.Int32 LL_RTF = 0x01000000;
        /// <summary>
        /// EVALUATED and RTF are both 0, so they name the same mode; PLAIN is 1 and RAW is 2.
        /// </summary>
        public const global::System.Int32 LL_RTFTEXTMODE_EVALUATED = 0x00000000;
        public const global::System.Int32 LL_RTFTEXTMODE_PLAIN = 0x00000001;
        public const global::System.Int32 LL_RTFTEXTMODE_RAW = 0x00000002;
        public const global::System.Int32 LL_RTFTEXTMODE_RTF = 0x00000000;
        /// <summary>
        /// COMPAT4 is 0 and STORAGE is 1; the two compression flags 0x8000 and 0x10000 lie above
        /// and combine with either.
        /// </summary>
        public const global::System.Int32 LL_STG_COMPAT4 = 0x00000000;
        public const global::System.Int32 LL_STG_COMPRESS_THREADED = 0x00008000;
        public const global::System.Int32 LL_STG_COMPRESS_UNTHREADED = 0x00010000;
        public const global::System.Int32 LL_STG_STORAGE = 0x00000001;
        /// <summary>
        /// Negative system commands: minimize -1, maximize -2.
        /// </summary>
        public const global::System.Int32 LL_SYSCOMMAND_MAXIMIZE = -0x00000002;
        public const global::System.Int32 LL_SYSCOMMAND_MINIMIZE = -0x00000001;
        /// <summary>
        /// Two parallel schemes: the numbered LL_TABLE_FIELD_ and LL_TABLE_LINE_ values 0 to 5
        /// (header 0, body 1, footer 2, fill 3, group 4, group footer 5), and the bit flags 0x800
        /// to 0x8000, whose OR is exactly LL_TABLE_FIELDTYPEMASK 0xF800. They are not
        /// interchangeable: header is 0 in one and HEADERFIELD 0x2000 in the other.
        /// </summary>
        public const global::System.Int32 LL_TABLE_BODYFIELD = 0x00001000;
        public const global::System.Int32 LL_TABLE_FIELD_BODY = 0x00000001;
        public const global::System.Int32 LL_TABLE_FIELD_FILL = 0x00000003;
        public const global::System.Int32 LL_TABLE_FIELD_FOOTER = 0x00000002;
        public const global::System.Int32 LL_TABLE_FIELD_GROUP = 0x00000004;
        public const global::System.Int32 LL_TABLE_FIELD_GROUPFOOTER = 0x00000005;
        public const global::System.Int32 LL_TABLE_FIELD_HEADER = 0x00000000;
        public const global::System.Int32 LL_TABLE_FIELDTYPEMASK = 0x0000F800;
        public const global::System.Int32 LL_TABLE_FOOTERFIELD = 0x00008000;
        public const global::System.Int32 LL_TABLE_GROUPFIELD = 0x00004000;
        public const global::System.Int32 LL_TABLE_GROUPFOOTERFIELD = 0x00000800;
        public const global::System.Int32 LL_TABLE_HEADERFIELD = 0x00002000;
        public const global::System.Int32 LL_TABLE_LINE_BODY = 0x00000001;
        public const global::System.Int32 LL_TABLE_LINE_FILL = 0x00000003;
        public const global::System.Int32 LL_TABLE_LINE_FOOTER = 0x00000002;
        public const global::System.Int32 LL_TABLE_LINE_GROUP = 0x00000004;
        public const global::System.Int32 LL_TABLE_LINE_GROUPFOOTER = 0x00000005;
        public const global::System.Int32 LL_TABLE_LINE_HEADER = 0x00000000;
        /// <summary>
        /// Tab handling delete 0 or expand 1; temp-file naming default 0 or long path 1.
        /// </summary>
        public const global::System.Int32 LL_TABS_DELETE = 0x00000000;
        public const global::System.Int32 LL_TABS_EXPAND = 0x00000001;
        public const global::System.Int32 LL_TEMPFILENAME_DEFAULT = 0x00000000;
        public const global::System.Int32 LL_TEMPFILENAME_ENSURELONGPATH = 0x00000001;
        /// <summary>
        /// LL_TEXT_ALLOW_WORDWRAP equals LL_TEXT itself (subtype 0); DENY is LL_TEXT | 1 and FORCE
        /// is LL_TEXT | 2.
        /// </summary>
        public const global::System.Int32 LL_TEXT = 0x10000000;
        public const global::System.Int32 LL_TEXT_ALLOW_WORDWRAP = 0x10000000;
        public const global::System.Int32 LL_TEXT_DENY_WORDWRAP = 0x10000001;
        public const global::System.Int32 LL_TEXT_FORCE_WORDWRAP = 0x10000002;
        /// <summary>
        /// 0x7FF00000 selects bits 20 to 30 and excludes bit 31, so it never picks up the sign bit;
        /// it spans every type family from LL_LLXOBJECT (bit 20) to LL_BARCODE (bit 30).
        /// </summary>
        public const global::System.Int32 LL_TYPEMASK = 0x7FF00000;
        /// <summary>
        /// Unit codes 0 to 7, each used once: a width stored as 2100 in LL_UNITS_MM_DIV_10 is 210
        /// mm, which is 21000 in LL_UNITS_MM_DIV_100. MM_DIV_10 is 0, so a zero unit value means
        /// tenths of a millimetre.
        /// </summary>
        public const global::System.Int32 LL_UNITS_INCH_DIV_100 = 0x00000001;
        public const global::System.Int32 LL_UNITS_INCH_DIV_1000 = 0x00000002;
        public const global::System.Int32 LL_UNITS_MM_DIV_10 = 0x00000000;
        public const global::System.Int32 LL_UNITS_MM_DIV_100 = 0x00000005;
        public const global::System.Int32 LL_UNITS_MM_DIV_1000 = 0x00000006;
        public const global::System.Int32 LL_UNITS_SYSDEFAULT = 0x00000004;
        public const global::System.Int32 LL_UNITS_SYSDEFAULT_HIRES = 0x00000007;
        public const global::System.Int32 LL_UNITS_SYSDEFAULT_LORES = 0x00000003;
        /// <summary>
        /// One bit each for variables, fields, chart fields, tables and relations; all five
        /// together are 0x1F.
        /// </summary>
        public const global::System.Int32 LL_USEDIDENTIFIERSFLAG_CHARTFIELDS = 0x00000004;
        public const global::System.Int32 LL_USEDIDENTIFIERSFLAG_FIELDS = 0x00000002;
        public const global::System.Int32 LL_USEDIDENTIFIERSFLAG_RELATIONS = 0x00000010;
        public const global::System.Int32 LL_USEDIDENTIFIERSFLAG_TABLES = 0x00000008;
        public const global::System.Int32 LL_USEDIDENTIFIERSFLAG_VARIABLES = 0x00000001;
        /// <summary>
        /// Clear strategies 0 to 2: empty list, set null, set default.
        /// </summary>
        public const global::System.Int32 LL_VARLISTCLEARSTRATEGY_EMPTY_LIST = 0x00000000;
        public const global::System.Int32 LL_VARLISTCLEARSTRATEGY_SET_DEFAULT = 0x00000002;
        public const global::System.Int32 LL_VARLISTCLEARSTRATEGY_SET_NULL = 0x00000001;
        /// <summary>
        /// Index values for LlGetVersion's nCmd; they are not contiguous (1–5 and 11, 12, 14).
        /// </summary>
        public const global::System.Int32 LL_VERSION_MAJOR = 0x00000001;
        public const global::System.Int32 LL_VERSION_MINOR = 0x00000002;
        public const global::System.Int32 LL_VERSION_OEMNO = 0x00000005;
        public const global::System.Int32 LL_VERSION_RESLANGUAGE = 0x0000000E;
        public const global::System.Int32 LL_VERSION_RESMAJOR = 0x0000000B;
        public const global::System.Int32 LL_VERSION_RESMINOR = 0x0000000C;
        public const global::System.Int32 LL_VERSION_SERNO_HI = 0x00000004;
        public const global::System.Int32 LL_VERSION_SERNO_LO = 0x00000003;
        /// <summary>
        /// Warnings are -995 to -998, each used once, close together and far from the LL_ERR_
        /// range, so (result &lt;= -995 &amp;&amp; result &gt;= -998) isolates them.
        /// </summary>
        public const global::System.Int32 LL_WRN_ISNULL = -0x000003E3;
        public const global::System.Int32 LL_WRN_PRINTFINISHED = -0x000003E5;
        public const global::System.Int32 LL_WRN_REPEAT_DATA = -0x000003E6;
        public const global::System.Int32 LL_WRN_TABLECHANGE = -0x000003E4;
        /// <summary>
        /// Accelerator value: key code in the low 16 bits (KEYCODEMASK 0xFFFF) and modifiers
        /// CONTROL 0x10000, SHIFT 0x20000, ALT 0x40000, VIRTKEY 0x80000 inside KEYMODIFIERMASK
        /// 0xF0000; e.g. CONTROL | SHIFT | 0x41 = 0x00030041. Menu placement is APPEND 0 or INSERT
        /// 0x10000000 (POSITIONMASK equals INSERT), and ADD_TO_TOOLBAR 0x20000000 can be ORed on.
        /// </summary>
        public const global::System.Int32 LLDESADDACTION_ACCEL_ALT = 0x00040000;
        public const global::System.Int32 LLDESADDACTION_ACCEL_CONTROL = 0x00010000;
        public const global::System.Int32 LLDESADDACTION_ACCEL_KEYCODEMASK = 0x0000FFFF;
        public const global::System.Int32 LLDESADDACTION_ACCEL_KEYMODIFIERMASK = 0x000F0000;
        public const global::System.Int32 LLDESADDACTION_ACCEL_SHIFT = 0x00020000;
        public const global::System.Int32 LLDESADDACTION_ACCEL_VIRTKEY = 0x00080000;
        public const global::System.Int32 LLDESADDACTION_MENUITEM_APPEND = 0x00000000;
        public const global::System.Int32 LLDESADDACTION_MENUITEM_INSERT = 0x10000000;
        public const global::System.Int32 LLDESADDACTION_MENUITEM_POSITIONMASK = 0x10000000;
        public const global::System.Int32 LLDESADDACTIONFLAG_ADD_TO_TOOLBAR = 0x20000000;
        /// <summary>
        /// Values 1 to 3, the same as LL_PROJECT_LABEL, LL_PROJECT_LIST and LL_PROJECT_CARD, so
        /// OBJECT_LIST == LL_PROJECT_LIST is true.
        /// </summary>
        public const global::System.Int32 OBJECT_CARD = 0x00000003;
        public const global::System.Int32 OBJECT_LABEL = 0x00000001;
        public const global::System.Int32 OBJECT_LIST = 0x00000002;

        /// <summary>
        /// Binds the ANSI entry point: the two IntPtr arguments are passed through as raw pointers,
        /// so they must point to null-terminated single-byte strings or be IntPtr.Zero, and CharSet
        /// does not apply to them. phProv receives the provider handle that CryptCreateHash and
        /// CryptReleaseContext take. On a false return, SetLastError = true lets
        /// Marshal.GetLastWin32Error report the reason.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("advapi32", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "CryptAcquireContextA", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Boolean CryptAcquireContext(global::System.UInt32* phProv, [global::XSharp.Internal.ActualTypeAttribute(typeof(global::XSharp.__Psz))] global::System.IntPtr pszContainer, [global::XSharp.Internal.ActualTypeAttribute(typeof(global::XSharp.__Psz))] global::System.IntPtr pszProvider, global::System.UInt32 dwProvType, global::System.UInt32 dwFlags);


        /// <summary>
        /// Creates a hash object for algid (CALG_MD5) on an open provider; hKey is 0 for a hash
        /// with no key. phHash is a raw pointer to the slot that receives the hash handle, so the
        /// caller passes the address of a local, e.g. &amp;hHash in an unsafe block. That handle
        /// goes to CryptDestroyHash before the provider is released.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("advapi32", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "CryptCreateHash", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Boolean CryptCreateHash(global::System.UInt32 phProv, global::System.UInt32 algid, global::System.UInt32 hKey, global::System.UInt32 dwFlags, void* phHash);


        /// <summary>
        /// Reads a property of the hash: with HP_HASHSIZE it writes a 4-byte length, with
        /// HP_HASHVAL the digest. pdwDataLen points to a DWORD holding the buffer size on entry and
        /// the bytes written on return; a too-small buffer makes the call return false. For MD5 a
        /// 16-byte buffer suffices, and after HP_HASHVAL the hash takes no more data.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("advapi32", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "CryptGetHashParam", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Boolean CryptGetHashParam(global::System.UInt32 hHash, global::System.UInt32 dwParam, void* pbData, void* pdwDataLen, global::System.UInt32 dwFlags);


        /// <summary>
        /// Adds dwDataLen bytes at pdData to the running hash. It may be called repeatedly, and the
        /// digest covers all pieces in order, so hashing "ab" then "c" gives the same MD5 as "abc"
        /// in one call. Data must be added before HP_HASHVAL is read.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("advapi32", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "CryptHashData", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Boolean CryptHashData(global::System.UInt32 hHash, void* pdData, global::System.UInt32 dwDataLen, global::System.UInt32 dwFlags);


        /// <summary>
        /// Sets a WinINet option on a handle. With INTERNET_OPTION_PROXY_USERNAME or
        /// INTERNET_OPTION_PROXY_PASSWORD, lpBuffer points to the text and dwBufferLength gives its
        /// length; the explicit A entry point means that text is single-byte.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("WININET", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "InternetSetOptionA", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Boolean InternetSetOption(void* hInternet, global::System.UInt32 dwOption, void* lpBuffer, global::System.UInt32 dwBufferLength);


        /// <summary>
        /// Frees the hash object. The handle is taken by value, so the caller's variable still
        /// holds the old number afterwards and must not be passed to any hash call again.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("advapi32", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "CryptDestroyHash", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Boolean CryptDestroyHash(global::System.UInt32 hHash);


        /// <summary>
        /// Releases the provider handle from CryptAcquireContext; dwFlags is 0. It comes last,
        /// after every hash made on that provider has gone to CryptDestroyHash, which reverses the
        /// acquisition order.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("advapi32", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "CryptReleaseContext", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Boolean CryptReleaseContext(global::System.UInt32 hProv, global::System.UInt32 dwFlags);


        /// <summary>
        /// Writes to pNumberOfBytes how many bytes can be read from an open request or file handle;
        /// dwFlags and dwContext are passed as 0. A true result with 0 bytes means the data has
        /// been read to its end.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("WININET", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "InternetQueryDataAvailable", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Boolean InternetQueryDataAvailable(void* hFile, global::System.UInt32* pNumberOfBytes, global::System.UInt32 dwFlags, global::System.UInt32 dwContext);


        /// <summary>
        /// Turns an item ID list, such as the one SHGetSpecialFolderLocation returns, into a
        /// file-system path written as single-byte text at pszPath. No size is passed, so that
        /// buffer must hold at least 260 bytes (MAX_PATH). It returns false for items that are not
        /// file-system folders.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("SHELL32", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "SHGetPathFromIDListA", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Boolean SHGetPathFromIDList(_winITEMIDLIST* pidl, [global::XSharp.Internal.ActualTypeAttribute(typeof(global::XSharp.__Psz))] global::System.IntPtr pszPath);


        /// <summary>
        /// Returns an HRESULT, not a bool: 0 (S_OK) means success and a negative value failure.
        /// ppidl is the address of a pointer variable that receives a newly allocated ID list; the
        /// caller owns it and frees it with the COM task allocator, e.g. Marshal.FreeCoTaskMem,
        /// once SHGetPathFromIDList has read it.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("SHELL32", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "SHGetSpecialFolderLocation", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 SHGetSpecialFolderLocation(void* hwndOwner, global::System.Int32 nFolder, void* ppidl);


        /// <summary>
        /// From here on the declarations bind the CMLL17 library. With CharSet.Unicode and a W
        /// entry point, each System.String is sent as a temporary null-terminated UTF-16 copy that
        /// is valid only for the duration of the call. void* handles and buffers go as raw
        /// addresses with no marshalling, so callers pin or allocate that memory themselves and
        /// keep it alive across the call.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlAddCtlSupportW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlAddCtlSupport(void* hWnd, global::System.UInt32 nFlags, global::System.String cInifile);


        /// <summary>
        /// Ties a preview window to job hLlJob; nFlags combines an option bit with a placement
        /// value from the attach-location mask, e.g. 0x09 for delete-on-close placed in a tab.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlAssociatePreviewControlW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlAssociatePreviewControl(global::System.Int32 hLlJob, void* hWndControl, global::System.UInt32 nFlags);


        /// <summary>
        /// pBytes is passed by ref, so calling it with ref data[0] hands the native side the
        /// address of the array's first element, with the array pinned during the call; nBytes must
        /// not exceed data.Length. An empty array has no element 0, so that call form throws
        /// IndexOutOfRangeException before any native code runs. cBuffer is a caller-owned output
        /// buffer of nBufSize.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlConvertBLOBToStringW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlConvertBLOBToString(ref global::System.Byte pBytes, global::System.UInt32 nBytes, void* cBuffer, global::System.UInt32 nBufSize, global::System.Boolean bWithCompression);


        /// <summary>
        /// Reverse direction: cText is marshalled in and bytes are written starting at pBytes, at
        /// most nBytes of them; the same first-element and empty-array rules apply as for
        /// LlConvertBLOBToString.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlConvertStringToBLOBW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlConvertStringToBLOB(global::System.String cText, ref global::System.Byte pBytes, global::System.UInt32 nBytes);


        /// <summary>
        /// nObjType is UInt32, so a project kind such as LL_PROJECT_LIST (an int constant, 2)
        /// converts implicitly; an int variable needs an explicit cast.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlCreateSketchW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlCreateSketch(global::System.Int32 hLlJob, global::System.UInt32 nObjType, global::System.String lcObjName);


        /// <summary>
        /// The LlDb calls describe the data model for job hJob: tables by ID, then relations naming
        /// a child and a parent table ID, then sort orders per table. The later calls refer to
        /// tables only through these ID strings, so a table has to be added before a relation or
        /// sort order names it.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDbAddTableW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDbAddTable(global::System.Int32 hJob, global::System.String cTableID, global::System.String cDisplayName);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDbAddTableRelationW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDbAddTableRelation(global::System.Int32 hJob, global::System.String cTableID, global::System.String cParentTableID, global::System.String cRelationID, global::System.String cRelationDisplayName);


        /// <summary>
        /// The Ex form adds the key-field names on both sides of the relation, cKeyField for the
        /// child table and cParentKeyField for the parent.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDbAddTableRelationExW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDbAddTableRelationEx(global::System.Int32 hJob, global::System.String cTableID, global::System.String cParentTableID, global::System.String cRelationID, global::System.String cRelationDisplayName, global::System.String cKeyField, global::System.String cParentKeyField);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDbAddTableSortOrderW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDbAddTableSortOrder(global::System.Int32 hJob, global::System.String cTableID, global::System.String cSortOrderID, global::System.String cSortOrderDisplayName);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDbAddTableSortOrderExW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDbAddTableSortOrderEx(global::System.Int32 hJob, global::System.String cTableID, global::System.String cSortOrderID, global::System.String cSortOrderDisplayName, global::System.String cField);


        /// <summary>
        /// Takes only the job handle and no strings, so its CharSet.Auto setting has no effect. The
        /// same holds for LlDefineSortOrderStart, LlDefineVariableStart, LlDesignerInvokeAction,
        /// LlDesignerProhibitAction and LlDomDeleteSubobject, the other Auto declarations among the
        /// CMLL17 calls.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "LlDbDumpStructure", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDbDumpStructure(global::System.Int32 hJob);


        /// <summary>
        /// Writes the master table ID into the caller's buffer; LlDbSetMasterTable, next, sets it
        /// from a string, using the same IDs given to LlDbAddTable.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDbGetMasterTableW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlDbGetMasterTable(global::System.Int32 hJob, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDbSetMasterTableW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDbSetMasterTable(global::System.Int32 hJob, global::System.String cTableID);


        /// <summary>
        /// Writes a debug line with an indent level; returns void, so no error is reported back.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDebugOutputW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void LlDebugOutput(global::System.Int32 nIndent, global::System.String cText);


        /// <summary>
        /// lPara is an Int32, so LL_ type values declared as Int32 pass directly, while the UInt32
        /// LL_DELAYEDVALUE needs an unchecked cast to Int32 first; lpPtr is a raw pointer and may
        /// be null.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineChartFieldExtW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlDefineChartFieldExt(global::System.Int32 hLlJob, global::System.String cVarName, global::System.String cContents, global::System.Int32 lPara, void* lpPtr);


        /// <summary>
        /// Takes only the job handle; its entry point ends in W although no string crosses, so the
        /// name suffix has no effect on marshalling here.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineChartFieldStartW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void LlDefineChartFieldStart(global::System.Int32 hLlJob);


        /// <summary>
        /// Field definitions come in a plain form, an Ext form with an Int32 type and an extra
        /// pointer, and an ExtHandle form that passes the content as a raw handle instead of a
        /// string.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineFieldW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDefineField(global::System.Int32 hLlJob, global::System.String cVarName, global::System.String lpbufContents);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineFieldExtW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlDefineFieldExt(global::System.Int32 hLlJob, global::System.String cVarName, global::System.String lpbufContents, global::System.Int32 lPara, void* lpPtr);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineFieldExtHandleW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlDefineFieldExtHandle(global::System.Int32 hLlJob, global::System.String cVarName, void* hContents, global::System.Int32 lPara, void* lpPtr);


        /// <summary>
        /// Takes only the job handle and no string, so CharSet.Unicode on it changes nothing.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineFieldStart", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void LlDefineFieldStart(global::System.Int32 hLlJob);


        /// <summary>
        /// Groupings and sort orders are both keyed by identifier strings; the grouping refers to
        /// its sort order by that string.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineGroupingW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDefineGrouping(global::System.Int32 hLlJob, global::System.String cSortorder, global::System.String cIdentifier, global::System.String cText);


        /// <summary>
        /// hWnd is a raw window handle; from Windows Forms it comes from Control.Handle.ToPointer()
        /// in an unsafe block. nObjType takes a project kind from 1 to 3.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineLayoutW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlDefineLayout(global::System.Int32 hLlJob, void* hWnd, global::System.String cTitle, global::System.UInt32 nObjType, global::System.String cObjName);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineSortOrderW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDefineSortOrder(global::System.Int32 hLlJob, global::System.String cIdentifier, global::System.String cText);


        /// <summary>
        /// Takes only the job handle and no strings, so CharSet.Auto has no effect.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "LlDefineSortOrderStart", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDefineSortOrderStart(global::System.Int32 hLlJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineSumVariableW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDefineSumVariable(global::System.Int32 hLlJob, global::System.String cVarName, global::System.String lpbufContents);


        /// <summary>
        /// Variable definitions mirror the field definitions above: plain, Ext with an Int32 type
        /// and pointer, ExtHandle with raw content, and a Name form that registers only the name.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineVariableW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDefineVariable(global::System.Int32 hLlJob, global::System.String cVarName, global::System.String lpbufContents);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineVariableExtW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlDefineVariableExt(global::System.Int32 hLlJob, global::System.String cVarName, global::System.String lpbufContents, global::System.Int32 lPara, void* lpPtr);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineVariableExtHandleW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlDefineVariableExtHandle(global::System.Int32 hLlJob, global::System.String cVarName, void* hContents, global::System.Int32 lPara, void* lpPtr);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDefineVariableNameW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDefineVariableName(global::System.Int32 hLlJob, global::System.String cVarName);


        /// <summary>
        /// Takes only the job handle and no strings, so CharSet.Auto has no effect.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "LlDefineVariableStart", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void LlDefineVariableStart(global::System.Int32 hLlJob);


        /// <summary>
        /// nFlags combines an accelerator (key code plus LLDESADDACTION_ACCEL_ modifier bits) with
        /// the placement and toolbar bits, e.g. 0x20030041 for Ctrl+Shift plus key code 0x41 added
        /// to the toolbar. nID and nIcon are UInt32, and pvReserved is passed as null.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDesignerAddActionW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlDesignerAddAction(global::System.Int32 hLlJob, global::System.UInt32 nID, global::System.UInt32 nFlags, global::System.String cMenuText, global::System.String cMenuHierarchy, global::System.String cTooltipText, global::System.UInt32 nIcon, void* pvReserved);


        /// <summary>
        /// nFlags combines an LL_DESFILEOPEN_ mode with its suppress flags, e.g. 0x30000001;
        /// LlDesignerFileSave, next, takes LL_DESFILESAVE_DEFAULT (0) in the same way.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDesignerFileOpenW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDesignerFileOpen(global::System.Int32 hLlJob, global::System.String cFilename, global::System.UInt32 nFlags);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDesignerFileSaveW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDesignerFileSave(global::System.Int32 hLlJob, global::System.UInt32 nFlags);


        /// <summary>
        /// nIndex takes an LL_DESIGNEROPTSTR_ value (1 to 3), and the result is written as wide
        /// text into the caller's buffer.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDesignerGetOptionStringW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlDesignerGetOptionString(global::System.Int32 hLlJob, global::System.Int32 nIndex, void* cBuffer, global::System.UInt32 nBufSize);


        /// <summary>
        /// Takes an Int32 menu ID while LlDesignerAddAction takes nID as UInt32, so an ID kept as
        /// uint has to be cast to be passed here.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "LlDesignerInvokeAction", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDesignerInvokeAction(global::System.Int32 hLlJob, global::System.Int32 nMenuID);


        /// <summary>
        /// Takes an Int32 menu ID and no strings, so CharSet.Auto has no effect.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "LlDesignerProhibitAction", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDesignerProhibitAction(global::System.Int32 hLlJob, global::System.Int32 nMenuID);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDesignerProhibitEditingObjectW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDesignerProhibitEditingObject(global::System.Int32 hLlJob, global::System.String cObject);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDesignerProhibitFunctionW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDesignerProhibitFunction(global::System.Int32 hLlJob, global::System.String cFunction);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDesignerRefreshWorkspaceW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDesignerRefreshWorkspace(global::System.Int32 hLlJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDesignerSetOptionStringW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDesignerSetOptionString(global::System.Int32 hLlJob, global::System.Int32 nIndex, global::System.String cBuffer);


        /// <summary>
        /// nBufSize is Int32 here but UInt32 in LlDlgEditLineEx, so the same size variable needs a
        /// cast for one of the two.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDlgEditLineW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlDlgEditLine(global::System.Int32 hLlJob, void* hWnd, void* lpBuf, global::System.Int32 nBufSize);


        /// <summary>
        /// bTable marshals as a 4-byte Win32 BOOL, the default for System.Boolean in P/Invoke.
        /// nParaTypes is UInt32, to which the int constant LL_FCTPARATYPE_ALL (0x3F) converts
        /// implicitly.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDlgEditLineExW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlDlgEditLineEx(global::System.Int32 hLlJob, void* hWnd, void* cBuffer, global::System.UInt32 nBufSize, global::System.UInt32 nParaTypes, global::System.String cTitle, global::System.Boolean bTable, void* pvReserved);


        /// <summary>
        /// The DOM calls return handles through ref Int32: the caller passes a local by ref and
        /// reads the handle after the call. LlDomGetProject yields the root, LlDomGetObject and
        /// LlDomGetSubobject walk down by name or position, LlDomGetSubobjectCount reports how many
        /// positions exist, and create and delete work at a position.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDomCreateSubobjectW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDomCreateSubobject(global::System.Int32 hDOMObj, global::System.Int32 nPosition, global::System.String cType, ref global::System.Int32 phDOMSubObj);


        /// <summary>
        /// Takes no strings, so CharSet.Auto has no effect.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Auto, SetLastError = true, EntryPoint = "LlDomDeleteSubobject", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDomDeleteSubobject(global::System.Int32 hDOMObj, global::System.Int32 nPosition);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDomGetObjectW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDomGetObject(global::System.Int32 hDOMObj, global::System.String cName, ref global::System.Int32 phDOMSubObj);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDomGetProjectW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDomGetProject(global::System.Int32 hLlJob, ref global::System.Int32 phDOMObj);


        /// <summary>
        /// Writes a property value as wide text into the caller's buffer; LlDomSetProperty sets it
        /// from a string.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDomGetPropertyW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlDomGetProperty(global::System.Int32 hDOMObj, global::System.String cName, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDomGetSubobject", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDomGetSubobject(global::System.Int32 hDOMObj, global::System.Int32 nPosition, ref global::System.Int32 phDOMSubObj);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDomGetSubobjectCount", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDomGetSubobjectCount(global::System.Int32 hDOMObj, ref global::System.Int32 pnCount);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlDomSetPropertyW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlDomSetProperty(global::System.Int32 hDOMObj, global::System.String cName, global::System.String cValue);


        /// <summary>
        /// pHandle is ref void*, a pointer passed by reference, so only unsafe code can supply it;
        /// pType receives an Int32 type code. nPos is the UInt32 returned by LlEnumGetFirstVar,
        /// LlEnumGetFirstField or LlEnumGetFirstChartField and then by LlEnumGetNextEntry, which
        /// takes the previous position, so one UInt32 is threaded through these calls in turn.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlEnumGetEntryW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlEnumGetEntry(global::System.Int32 hLlJob, global::System.UInt32 nPos, void* cNameBuf, global::System.UInt32 nNameBufSize, void* cContBuf, global::System.UInt32 nContBufSize, ref void* pHandle, ref global::System.Int32 pType);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlEnumGetFirstChartField", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.UInt32 LlEnumGetFirstChartField(global::System.Int32 hLlJob, global::System.UInt32 nFlags);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlEnumGetFirstField", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.UInt32 LlEnumGetFirstField(global::System.Int32 hLlJob, global::System.UInt32 nFlags);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlEnumGetFirstVar", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.UInt32 LlEnumGetFirstVar(global::System.Int32 hLlJob, global::System.UInt32 nFlags);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlEnumGetNextEntry", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.UInt32 LlEnumGetNextEntry(global::System.Int32 hLlJob, global::System.UInt32 nPos, global::System.UInt32 nFlags);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlExprContainsVariableW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlExprContainsVariable(global::System.Int32 hLlJob, global::System.UInt32 hExpr, global::System.String cVariable);


        /// <summary>
        /// Writes the last expression error text into cBuf and returns void, so the buffer contents
        /// are the only result.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlExprErrorW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe void LlExprError(global::System.Int32 hLlJob, void* cBuf, global::System.UInt32 nBufSize);


        /// <summary>
        /// Evaluates the parsed expression lpExpr and writes its result text into cBuf; the result
        /// is returned as text regardless of LlExprType's answer.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlExprEvaluateW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlExprEvaluate(global::System.Int32 hLlJob, global::System.UInt32 lpExpr, void* cBuf, global::System.UInt32 nBufSize);


        /// <summary>
        /// Releases the expression handle; the caller's copy still holds the old number and must
        /// not be passed to any LlExpr call afterwards.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlExprFree", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void LlExprFree(global::System.Int32 hLlJob, global::System.UInt32 lpExpr);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlExprGetUsedVarsW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlExprGetUsedVars(global::System.Int32 hLlJob, global::System.UInt32 lpExpr, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlExprGetUsedVarsExW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlExprGetUsedVarsEx(global::System.Int32 hLlJob, global::System.UInt32 lpExpr, void* cBuffer, global::System.UInt32 nBufSize, global::System.Boolean OrgName);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlExprIsConstantW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlExprIsConstant(global::System.Int32 hLlJob, global::System.UInt32 hExpr);


        /// <summary>
        /// Parses text into a UInt32 expression handle, which LlExprEvaluate, LlExprType,
        /// LlExprGetUsedVars, LlExprIsConstant and LlExprContainsVariable then take; LlExprFree
        /// ends its life. bIncludeFields marshals as a 4-byte BOOL.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlExprParseW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.UInt32 LlExprParse(global::System.Int32 hLlJob, global::System.String lpExprText, global::System.Boolean bIncludeFields);


        /// <summary>
        /// Returns an Int32 type number; the LL_EXPRTYPE_ values (1 to 6) are the ones on that
        /// scale, not the LL_FCTPARATYPE_ bits.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlExprType", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlExprType(global::System.Int32 hLlJob, global::System.UInt32 lpExpr);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetChartFieldContentsW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlGetChartFieldContents(global::System.Int32 hLlJob, global::System.String cName, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetDefaultProjectParameterW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlGetDefaultProjectParameter(global::System.Int32 hLlJob, global::System.String cParameter, void* cBuffer, global::System.Int32 nBufSize, ref global::System.UInt32 pnFlags);


        /// <summary>
        /// Takes an error code such as a negative LL_ERR_ value, with no job handle, and writes its
        /// text into cBuffer, so it can also be used when no job could be opened.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetErrortextW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlGetErrortext(global::System.Int32 nError, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetFieldContentsW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlGetFieldContents(global::System.Int32 hLlJob, global::System.String cName, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetFieldTypeW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlGetFieldType(global::System.Int32 hLlJob, global::System.String cName);


        /// <summary>
        /// Returns the notification message number as UInt32; LlSetNotificationMessage sets it for
        /// the job.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetNotificationMessage", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.UInt32 LlGetNotificationMessage(global::System.Int32 hLlJob);


        /// <summary>
        /// nMode takes an LL_OPTION_ index; LlSetOption sets the same settings.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetOption", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlGetOption(global::System.Int32 hLlJob, global::System.Int32 nMode);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetOptionStringW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlGetOptionString(global::System.Int32 hLlJob, global::System.Int32 nIndex, void* cBuffer, global::System.UInt32 nBufSize);


        /// <summary>
        /// pnValue is ref UInt32, so the caller's variable is overwritten in place with the option
        /// value.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetPreviewOption", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlGetPreviewOption(global::System.Int32 hLlJob, global::System.Int32 nOption, ref global::System.UInt32 pnValue);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetProjectParameterW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlGetProjectParameter(global::System.Int32 hLlJob, global::System.String cProjectName, global::System.String cParameter, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetSumVariableContentsW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlGetSumVariableContents(global::System.Int32 hLlJob, global::System.String cName, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetTempFileNameW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlGetTempFileName(global::System.String cPrefix, global::System.String cExt, void* cBuffer, global::System.UInt32 nBufSize, global::System.UInt32 nOptions);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetUsedIdentifiersW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlGetUsedIdentifiers(global::System.Int32 hLlJob, global::System.String cProjectName, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetUsedIdentifiersExW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlGetUsedIdentifiersEx(global::System.Int32 hLlJob, global::System.String cProjectName, global::System.UInt32 nIdentifierTypes, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetUserVariableContentsW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlGetUserVariableContents(global::System.Int32 hLlJob, global::System.String cName, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetVariableContentsW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlGetVariableContents(global::System.Int32 hLlJob, global::System.String cName, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetVariableTypeW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlGetVariableType(global::System.Int32 hLlJob, global::System.String cName);


        /// <summary>
        /// nCmd takes an LL_VERSION_ index; no job handle is needed, so this can be called before
        /// LlJobOpen.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlGetVersion", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.UInt32 LlGetVersion(global::System.Int32 nCmd);


        /// <summary>
        /// Ends a job opened by LlJobOpen, LlJobOpenLCID or LlJobOpenCopy. Every later call with
        /// that handle is invalid, so it belongs after the job's printing or design work has
        /// finished.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlJobClose", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void LlJobClose(global::System.Int32 hLlJob);


        /// <summary>
        /// Opens a job and returns its Int32 handle, which the job-based calls take as hLlJob or
        /// hJob. nLanguage is Int32, so CMBTLANG_DEFAULT (-1) passes as it stands.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlJobOpen", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlJobOpen(global::System.Int32 nLanguage);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlJobOpenCopy", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlJobOpenCopy(global::System.Int32 hJob);


        /// <summary>
        /// Takes a Windows locale ID such as 1031, not a CMBTLANG_ number, and returns a job handle
        /// like LlJobOpen.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlJobOpenLCIDW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlJobOpenLCID(global::System.UInt32 nLCID);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlLocAddDesignLCIDW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlLocAddDesignLCID(global::System.Int32 hLlJob, global::System.UInt32 nLCID);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlLocAddDictionaryEntryW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlLocAddDictionaryEntry(global::System.Int32 hLlJob, global::System.UInt32 nLCID, global::System.String cKey, global::System.String cValue, global::System.UInt32 nType);


        /// <summary>
        /// Preview calls name the project and a path as strings; the Display forms also take a raw
        /// parent window handle.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPreviewDeleteFilesW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPreviewDeleteFiles(global::System.Int32 hLlJob, global::System.String cObjName, global::System.String cPath);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPreviewDisplayW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPreviewDisplay(global::System.Int32 hLlJob, global::System.String cObjName, global::System.String cPath, void* Wnd);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPreviewDisplayExW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPreviewDisplayEx(global::System.Int32 hLlJob, global::System.String cObjName, global::System.String cPath, void* Wnd, global::System.UInt32 nOptions, void* pOptions);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPreviewSetTempPathW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPreviewSetTempPath(global::System.Int32 hLlJob, global::System.String cPath);


        /// <summary>
        /// Returns Int32. Negative values are LL_ERR_ or LL_WRN_ codes, so compare with the named
        /// warnings, e.g. LL_WRN_REPEAT_DATA (-998), before treating a negative result as a
        /// failure.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrint", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrint(global::System.Int32 hLlJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintAbort", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintAbort(global::System.Int32 hLlJob);


        /// <summary>
        /// Group calls take an Int32 parameter and a raw pointer; pass null when no pointer is
        /// needed.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintBeginGroup", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintBeginGroup(global::System.Int32 hLlJob, global::System.Int32 lParam, void* lpParam);


        /// <summary>
        /// Returns a marshalled 4-byte BOOL as System.Boolean.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintCheckLineFit", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Boolean LlPrintCheckLineFit(global::System.Int32 hLlJob);


        /// <summary>
        /// nFunction takes LL_PRINTERCONFIG_SAVE (1) or LL_PRINTERCONFIG_RESTORE (2).
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintCopyPrinterConfigurationW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintCopyPrinterConfiguration(global::System.Int32 hLlJob, global::System.String lcFilename, global::System.Int32 nFunction);


        /// <summary>
        /// The current-table calls write an ID into a caller buffer sized by the length argument;
        /// bCompletePath marshals as a 4-byte BOOL.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintDbGetCurrentTableW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintDbGetCurrentTable(global::System.Int32 hJob, void* cTableID, global::System.UInt32 nTableIDLength, global::System.Boolean bCompletePath);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintDbGetCurrentTableRelationW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintDbGetCurrentTableRelation(global::System.Int32 hJob, void* cRelationID, global::System.UInt32 nRelationIDLength);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintDbGetCurrentTableSortOrderW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintDbGetCurrentTableSortOrder(global::System.Int32 hJob, void* cSortOrderID, global::System.UInt32 nSortOrderIDLength);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintDbGetRootTableCount", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintDbGetRootTableCount(global::System.Int32 hJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintDeclareChartRow", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintDeclareChartRow(global::System.Int32 hLlJob, global::System.UInt32 nFlags);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintDidMatchFilter", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintDidMatchFilter(global::System.Int32 hLlJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintEnableObjectW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintEnableObject(global::System.Int32 hLlJob, global::System.String cObjectName, global::System.Boolean bEnable);


        /// <summary>
        /// Ends printing for the job; nPages is an Int32 passed by value.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintEnd", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintEnd(global::System.Int32 hLlJob, global::System.Int32 nPages);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintEndGroup", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintEndGroup(global::System.Int32 hLlJob, global::System.Int32 lParam, void* lpParam);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrinterSetupW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrinterSetup(global::System.Int32 hLlJob, void* hWnd, global::System.UInt32 nObjType, global::System.String cObjName);


        /// <summary>
        /// LlPrintFields and LlPrintFieldsEnd each take only the job handle and return an Int32
        /// result on the same negative-code scale as LlPrint.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintFields", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintFields(global::System.Int32 hLlJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintFieldsEnd", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintFieldsEnd(global::System.Int32 hLlJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetChartObjectCountW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintGetChartObjectCount(global::System.Int32 hLlJob, global::System.UInt32 nType);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetCurrentPageW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintGetCurrentPage(global::System.Int32 hLlJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetFieldCharsPrintedW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintGetFieldCharsPrinted(global::System.Int32 hLlJob, global::System.String cObjectName, global::System.String cField);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetFilterExpressionW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintGetFilterExpression(global::System.Int32 hLlJob, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetGroupingW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintGetGrouping(global::System.Int32 hLlJob, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetItemsPerPage", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintGetItemsPerPage(global::System.Int32 hLlJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetItemsPerTable", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintGetItemsPerTable(global::System.Int32 hLlJob);


        /// <summary>
        /// nIndex takes an LL_PRNOPT_ index, not an LL_OPTION_ one; the two sets reuse the same
        /// small numbers for different settings.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetOption", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintGetOption(global::System.Int32 hLlJob, global::System.Int32 nIndex);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetOptionStringW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintGetOptionString(global::System.Int32 hLlJob, global::System.Int32 nIndex, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetPrinterInfoW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintGetPrinterInfo(global::System.Int32 hLlJob, void* cPrn, global::System.UInt32 nPrnLen, void* cPort, global::System.UInt32 nPortLen);


        /// <summary>
        /// pnFlags is ref UInt32 and is overwritten with flag bits, which LL_PARAMETERFLAG_MASK
        /// (0xFFFF0000) and LL_PARAMETERTYPE_MASK separate; nBufSize is Int32 here.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetProjectParameterW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintGetProjectParameter(global::System.Int32 hLlJob, global::System.String cParameter, global::System.Boolean bEvaluated, void* cBuffer, global::System.Int32 nBufSize, ref global::System.UInt32 pnFlags);


        /// <summary>
        /// Remaining-items and remaining-space queries take a field name as a string; the space
        /// form adds an Int32 dimension.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetRemainingItemsPerTableW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintGetRemainingItemsPerTable(global::System.Int32 hLlJob, global::System.String cField);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetRemainingSpacePerTableW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintGetRemainingSpacePerTable(global::System.Int32 hLlJob, global::System.String cField, global::System.Int32 nDimension);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetRemItemsPerTableW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintGetRemItemsPerTable(global::System.Int32 hLlJob, global::System.String cField);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetSortOrderW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintGetSortOrder(global::System.Int32 hLlJob, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGetTextCharsPrintedW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintGetTextCharsPrinted(global::System.Int32 hLlJob, global::System.String cObjectName);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGroupHeader", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintGroupHeader(global::System.Int32 hLlJob, global::System.Int32 lParam);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintGroupLine", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintGroupLine(global::System.Int32 hLlJob, global::System.Int32 lParam, void* lpParam);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintIsChartFieldUsedW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintIsChartFieldUsed(global::System.Int32 hLlJob, global::System.String cFieldName);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintIsFieldUsedW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintIsFieldUsed(global::System.Int32 hLlJob, global::System.String cFieldName);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintIsVariableUsedW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintIsVariableUsed(global::System.Int32 hLlJob, global::System.String cVarName);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintOptionsDialogW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintOptionsDialog(global::System.Int32 hLlJob, void* hWnd, global::System.String cText);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintOptionsDialogTitleW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintOptionsDialogTitle(global::System.Int32 hLlJob, void* hWnd, global::System.String cTitle, global::System.String cText);


        /// <summary>
        /// LlPrintResetObjectStates and LlPrintResetProjectState each take only the job handle.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintResetObjectStates", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintResetObjectStates(global::System.Int32 hLlJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintResetProjectState", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintResetProjectState(global::System.Int32 hJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintSelectOffsetEx", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintSelectOffsetEx(global::System.Int32 hLlJob, void* hWnd);


        /// <summary>
        /// Sets the progress-box text and an Int32 percentage for a box opened by
        /// LlPrintWithBoxStart.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintSetBoxTextW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintSetBoxText(global::System.Int32 hLlJob, global::System.String szText, global::System.Int32 nPercentage);


        /// <summary>
        /// Sets an LL_PRNOPT_ index to an Int32 value; LlPrintGetOption reads it back.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintSetOption", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintSetOption(global::System.Int32 hLlJob, global::System.Int32 nIndex, global::System.Int32 nValue);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintSetOptionStringW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintSetOptionString(global::System.Int32 hLlJob, global::System.Int32 nIndex, global::System.String cBuffer);


        /// <summary>
        /// nFlags is UInt32; OR-ed constants such as LL_PARAMETERFLAG_VALUE | LL_PARAMETERTYPE_MAIL
        /// (0x20000002) are non-negative constant expressions and convert implicitly.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintSetProjectParameterW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintSetProjectParameter(global::System.Int32 hLlJob, global::System.String cParameter, global::System.String cValue, global::System.UInt32 nFlags);


        /// <summary>
        /// nPrintOptions is Int32 and takes LL_PRINT_ combinations, e.g. 0x2800; nObjType is UInt32
        /// for a project kind, and nReserved is passed as 0.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintStartW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintStart(global::System.Int32 hLlJob, global::System.UInt32 nObjType, global::System.String cObjName, global::System.Int32 nPrintOptions, global::System.Int32 nReserved);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintUpdateBox", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintUpdateBox(global::System.Int32 hLlJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintWillMatchFilter", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlPrintWillMatchFilter(global::System.Int32 hLlJob);


        /// <summary>
        /// Like LlPrintStart, but opens a progress box: nBoxType comes from LL_BOXTYPE_ (0 to 7, or
        /// -1 for none), hWnd is its parent window and cTitle its caption. LlPrintSetBoxText and
        /// LlPrintUpdateBox then act on that box.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlPrintWithBoxStartW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlPrintWithBoxStart(global::System.Int32 hLlJob, global::System.UInt32 nObjType, global::System.String cObjName, global::System.Int32 nPrintOptions, global::System.Int32 nBoxType, void* hWnd, global::System.String cTitle);


        /// <summary>
        /// Profiling takes a raw thread handle; LlProfileStart begins it and LlProfileEnd stops it
        /// for that handle.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlProfileEnd", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe void LlProfileEnd(void* hThread);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlProfileStartW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlProfileStart(void* hThread, global::System.String cDescr, global::System.String cFilename, global::System.Int32 nTicksMS);


        /// <summary>
        /// LlProjectClose, LlProjectOpen and LlProjectSave act on the project of one job. nOpenMode
        /// is UInt32, so an LL_PRJOPEN_ combination such as 0x70000000 converts implicitly as a
        /// constant.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlProjectClose", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlProjectClose(global::System.Int32 hLlJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlProjectOpenW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlProjectOpen(global::System.Int32 hLlJob, global::System.UInt32 nObjType, global::System.String cObjName, global::System.UInt32 nOpenMode);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlProjectSaveW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlProjectSave(global::System.Int32 hLlJob, global::System.String cObjName);


        /// <summary>
        /// LlRTFCreateObject returns a UInt32 RTF handle that the other LlRTF calls take and
        /// LlRTFDeleteObject frees; after deletion that number must not be passed again.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlRTFCopyToClipboard", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlRTFCopyToClipboard(global::System.Int32 hLlJob, global::System.UInt32 hRTF);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlRTFCreateObject", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.UInt32 LlRTFCreateObject(global::System.Int32 hLlJob);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlRTFDeleteObject", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlRTFDeleteObject(global::System.Int32 hLlJob, global::System.UInt32 hRTF);


        /// <summary>
        /// pRC is a raw pointer to a RECT, and pnState is ref UInt32, so the caller's variable is
        /// updated in place; bRestart marshals as a 4-byte BOOL.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlRTFDisplay", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlRTFDisplay(global::System.Int32 hLlJob, global::System.UInt32 hRTF, void* hDC, RECT* pRC, global::System.Boolean bRestart, ref global::System.UInt32 pnState);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlRTFEditObject", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlRTFEditObject(global::System.Int32 hLlJob, global::System.UInt32 hRTF, void* hWnd, void* hPrnDC, global::System.Int32 nProjectType, global::System.Boolean bModal);


        /// <summary>
        /// Returns the editor control's window handle as a raw pointer.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlRTFEditorGetRTFControlHandle", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* LlRTFEditorGetRTFControlHandle(global::System.Int32 hLlJob, global::System.UInt32 hRTF);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlRTFEditorInvokeAction", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlRTFEditorInvokeAction(global::System.Int32 hLlJob, global::System.UInt32 hRTF, global::System.Int32 nControlID);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlRTFEditorProhibitAction", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlRTFEditorProhibitAction(global::System.Int32 hLlJob, global::System.UInt32 hRTF, global::System.Int32 nControlID);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlRTFGetTextW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlRTFGetText(global::System.Int32 hLlJob, global::System.UInt32 hRTF, global::System.Int32 nFlags, void* cBuffer, global::System.UInt32 nBufSize);


        /// <summary>
        /// Returns the text length as UInt32 for the given flags; LlRTFGetText then fills a caller
        /// buffer of nBufSize.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlRTFGetTextLengthW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.UInt32 LlRTFGetTextLength(global::System.Int32 hLlJob, global::System.UInt32 hRTF, global::System.Int32 nFlags);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlRTFSetTextW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlRTFSetText(global::System.Int32 hLlJob, global::System.UInt32 hRTF, global::System.String cText);


        /// <summary>
        /// cObjName is a raw buffer of nBufSize that the dialog reads from and writes to; pReserved
        /// is passed as null.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSelectFileDlgTitleExW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlSelectFileDlgTitleEx(global::System.Int32 hLlJob, void* hWnd, global::System.String cTitle, global::System.UInt32 nObjType, void* cObjName, global::System.UInt32 nBufSize, void* pReserved);


        /// <summary>
        /// nOnOff is Int32 and takes LL_DEBUG_ bits combined with OR, e.g. 0x41.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSetDebug", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void LlSetDebug(global::System.Int32 nOnOff);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSetDefaultProjectParameterW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlSetDefaultProjectParameter(global::System.Int32 hLlJob, global::System.String cParameter, global::System.String cValue, global::System.UInt32 nFlags);


        /// <summary>
        /// nMode is UInt32 and takes an LL_DLGBOXMODE_ combination such as 0xC00B; there is no job
        /// handle, so it is not tied to any one job.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSetDlgboxMode", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void LlSetDlgboxMode(global::System.UInt32 nMode);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSetFileExtensionsW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlSetFileExtensions(global::System.Int32 hLlJob, global::System.Int32 nObjType, global::System.String cObjectExt, global::System.String cPrinterExt, global::System.String cSketchExt);


        /// <summary>
        /// lpfnNotify is a raw function pointer. If it comes from
        /// Marshal.GetFunctionPointerForDelegate, the delegate must stay referenced, e.g. in a
        /// static field, for as long as the library may call it, or the garbage collector can
        /// reclaim it. The Ext form, next, adds an Int32 event number.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSetNotificationCallback", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* LlSetNotificationCallback(global::System.Int32 hLlJob, void* lpfnNotify);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSetNotificationCallbackExt", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* LlSetNotificationCallbackExt(global::System.Int32 hLlJob, global::System.Int32 nEvent, void* lpfnNotify);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSetNotificationMessage", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlSetNotificationMessage(global::System.Int32 hLlJob, global::System.UInt32 nMessage);


        /// <summary>
        /// Sets an LL_OPTION_ index to an Int32 value; LlSetOptionString does the same for
        /// LL_OPTIONSTR_ indexes.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSetOption", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlSetOption(global::System.Int32 hLlJob, global::System.Int32 nMode, global::System.Int32 nValue);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSetOptionStringW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlSetOptionString(global::System.Int32 hLlJob, global::System.Int32 nIndex, global::System.String cBuffer);


        /// <summary>
        /// nValue is UInt32; LlGetPreviewOption reads it back through a ref UInt32.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSetPreviewOptionW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlSetPreviewOption(global::System.Int32 hLlJob, global::System.Int32 nOption, global::System.UInt32 nValue);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSetPrinterDefaultsDirW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlSetPrinterDefaultsDir(global::System.Int32 hLlJob, global::System.String cDir);


        /// <summary>
        /// nObjType is Int32 here, unlike the UInt32 in LlPrintStart, so the same project-kind
        /// variable may need a cast for one or the other.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlSetPrinterToDefaultW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlSetPrinterToDefault(global::System.Int32 hLlJob, global::System.Int32 nObjType, global::System.String cObjName);


        /// <summary>
        /// Takes an Int32 menu ID for the viewer, the counterpart of LlDesignerProhibitAction.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlViewerProhibitAction", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlViewerProhibitAction(global::System.Int32 hLlJob, global::System.Int32 nMenuID);


        /// <summary>
        /// The export-parameter calls address one export extension by name; LlXGetParameter and
        /// LlXSetParameter also take nExtensionType, which the LL_LLX_EXTENSIONTYPE_ values 1 to 4
        /// fit.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlXGetExportParameterW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlXGetExportParameter(global::System.Int32 hLlJob, global::System.String cExtensionName, global::System.String cKey, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlXGetParameterW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlXGetParameter(global::System.Int32 hLlJob, global::System.Int32 nExtensionType, global::System.String cExtensionName, global::System.String cKey, void* cBuffer, global::System.UInt32 nBufSize);


        /// <summary>
        /// Writes the translated name as wide text into the caller's buffer.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlXlatNameW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::System.Int32 LlXlatName(global::System.Int32 hLlJob, global::System.String cName, void* cBuffer, global::System.UInt32 nBufSize);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlXSetExportParameterW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlXSetExportParameter(global::System.Int32 hLlJob, global::System.String cExtensionName, global::System.String cKey, global::System.String cValue);


        [global::System.Runtime.InteropServices.DllImport("CMLL17", CharSet = global::System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true, EntryPoint = "LlXSetParameterW", ExactSpelling = true)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        public static extern global::System.Int32 LlXSetParameter(global::System.Int32 hLlJob, global::System.Int32 nExtensionType, global::System.String cExtensionName, global::System.String cKey, global::System.String cValue);

    }
}

/*
 * Supplies the browser control's option flags, notification codes, slot indexes, theme part and
 * state ids and driver names as compile-time constants, plus one USER32 import and a set of static
 * slots for callbacks and cached values. Because every value is const, C# copies the literal into
 * each assembly that reads it, so changing a number means rebuilding every caller. Many unsigned
 * groups are single-bit flags meant to be OR-ed together and tested with AND. Many signed groups
 * are sequential codes or 1-based slot numbers whose ITEMCOUNT-style member equals the highest
 * slot. The static fields start out null or zero, and one copy of each is shared by all code that
 * uses the class.
 */
using System.Runtime.InteropServices;
using System.Security;
using System;
using VO;
using XSharp;
using XSharp.VO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Resources;
using untyped = System.Object;
using dword = System.UInt32;
using solreTor.bBrowser;



[module: UnverifiableCode]

namespace welveDor
{
	public static partial class Functions
	{
		#region constants
		/// <summary>
		/// Border styles split by sign: BBS_STANDARD through BBS_BULGED run from -1 down to -5,
		/// while BBS_SOLID through BBS_INSIDEFRAME run from 0 up to 6, so one sign test tells which
		/// half a value is in. These are codes, not bits, so compare them for equality: BBS_DASHDOT
		/// (3) equals BBS_DASH (1) OR BBS_DOT (2), and an AND test would wrongly match it against
		/// both.
		/// </summary>
		public const System.Int32 BBS_BULGED = -5;
		public const System.Int32 BBS_DASH = 1;
		public const System.Int32 BBS_DASHDOT = 3;
		public const System.Int32 BBS_DASHDOTDOT = 4;
		public const System.Int32 BBS_DOT = 2;
		public const System.Int32 BBS_ETCHED = -4;
		public const System.Int32 BBS_INSIDEFRAME = 6;
		public const System.Int32 BBS_NULL = 5;
		public const System.Int32 BBS_RAISED = -2;
		public const System.Int32 BBS_SOLID = 0;
		public const System.Int32 BBS_STANDARD = -1;
		public const System.Int32 BBS_SUNKEN = -3;
		/// <summary>
		/// Timer id 64188, the same number as BSPE_AUTOSPINTIMER. C# rejects two case labels with
		/// one constant value, so a switch on the timer id can hold only one of these two names,
		/// and that case runs for both.
		/// </summary>
		public const System.Int32 BAUTOREFRESHTIMER = 64188;
		/// <summary>
		/// Timer id 64189, shared with BDRAGSTAYTIMER; as with the refresh timer above, a received
		/// id of 64189 by itself does not say which of the two names it came from.
		/// </summary>
		public const System.Int32 BAUTOSCROLLTIMER = 64189;
		/// <summary>
		/// AUTO and NONE are both 0 in this group, so the two names are interchangeable: (options
		/// &amp; BBCCAO_ADDFREEZECOLUMN) is 0 for either, and only BBCCAO_ADDFREEZECOLUMN sets a
		/// bit.
		/// </summary>
		public const System.UInt32 BBCCAO_ADDFREEZECOLUMN = 1U;
		public const System.UInt32 BBCCAO_AUTO = 0U;
		public const System.UInt32 BBCCAO_NONE = 0U;
		/// <summary>
		/// Same layout as the BBCCAO group: AUTO and NONE are 0 and the single flag is bit 0, so a
		/// value of 1 is the only one that tests true against BBCCDO_DELETEFREEZECOLUMN.
		/// </summary>
		public const System.UInt32 BBCCDO_AUTO = 0U;
		public const System.UInt32 BBCCDO_DELETEFREEZECOLUMN = 1U;
		public const System.UInt32 BBCCDO_NONE = 0U;
		/// <summary>
		/// The group pairs left and right bits for each area, and the WIDTH masks are those pairs
		/// OR-ed: record group 1 | 2 = 3, selector 4 | 8 = 12, data 16 | 32 = 48, dynamic data 64 |
		/// 128 = 192. So (value &amp; BBCRGRO_DATAWIDTH) != 0 holds when either data side is set,
		/// while (value &amp; 48) == 48 needs both.
		/// </summary>
		public const System.UInt32 BBCRGRO_DATAWIDTH = 48U;
		public const System.UInt32 BBCRGRO_DYNAMICDATAWIDTH = 192U;
		/// <summary>
		/// 129 is BBCRGRO_LEFTSIDE_RECORDGROUP (1) plus BBCRGRO_RIGHTSIDE_DYNAMICDATA (128): the
		/// lowest and highest bits of the group, with the bits 2 through 64 between them left
		/// clear, unlike the WIDTH masks which set whole pairs.
		/// </summary>
		public const System.UInt32 BBCRGRO_FULLWIDTH = 129U;
		public const System.UInt32 BBCRGRO_LEFTSIDE_DATA = 16U;
		public const System.UInt32 BBCRGRO_LEFTSIDE_DYNAMICDATA = 64U;
		public const System.UInt32 BBCRGRO_LEFTSIDE_RECORDGROUP = 1U;
		public const System.UInt32 BBCRGRO_LEFTSIDE_SELECTOR = 4U;
		public const System.UInt32 BBCRGRO_NONE = 0U;
		public const System.UInt32 BBCRGRO_RECORDGROUPWIDTH = 3U;
		public const System.UInt32 BBCRGRO_RIGHTSIDE_DATA = 32U;
		public const System.UInt32 BBCRGRO_RIGHTSIDE_DYNAMICDATA = 128U;
		public const System.UInt32 BBCRGRO_RIGHTSIDE_RECORDGROUP = 2U;
		public const System.UInt32 BBCRGRO_RIGHTSIDE_SELECTOR = 8U;
		public const System.UInt32 BBCRGRO_SELECTORWIDTH = 12U;
		/// <summary>
		/// Here AUTO is not zero: it equals BBCRHUO_CACHEUPDATE (1), so passing AUTO sets the
		/// cache-update bit, whereas BBCCAO_AUTO above passes nothing.
		/// </summary>
		public const System.UInt32 BBCRHUO_AUTO = 1U;
		public const System.UInt32 BBCRHUO_CACHEUPDATE = 1U;
		public const System.UInt32 BBCRHUO_NONE = 0U;
		/// <summary>
		/// DATAITEM (1) and RECORDITEM (2) are separate bits, so both can be passed at once as 3,
		/// and NONE (0) passes neither.
		/// </summary>
		public const System.UInt32 BBCRINO_DATAITEM = 1U;
		public const System.UInt32 BBCRINO_NONE = 0U;
		public const System.UInt32 BBCRINO_RECORDITEM = 2U;
		/// <summary>
		/// RESIZECOLUMNS (1) and RESIZEROWS (2) combine to 3 when both axes are wanted.
		/// </summary>
		public const System.UInt32 BBCRO_NONE = 0U;
		public const System.UInt32 BBCRO_RESIZECOLUMNS = 1U;
		public const System.UInt32 BBCRO_RESIZEROWS = 2U;
		/// <summary>
		/// Seven single-bit options, 1 through 64 (bits 0 to 6), with no value shared, so any mix
		/// fits below 128; for example CURRENTRECORD | STABLE | UPDATELASTROW = 1 + 2 + 8 = 11.
		/// </summary>
		public const System.UInt32 BBCUO_CURRENTRECORD = 1U;
		public const System.UInt32 BBCUO_NONE = 0U;
		public const System.UInt32 BBCUO_OPTIMIZECACHESIZE = 32U;
		public const System.UInt32 BBCUO_REST = 4U;
		public const System.UInt32 BBCUO_RETAINLEVELOFFIRSTRECORDGROUPITEM = 64U;
		public const System.UInt32 BBCUO_STABLE = 2U;
		public const System.UInt32 BBCUO_UPDATELASTROW = 8U;
		public const System.UInt32 BBCUO_UPDATEVISIBLEROWCOUNT = 16U;
		/// <summary>
		/// AUTO and NONE are both 0; CURRENTRECORD (1) and STABLE (2) carry the same numbers as
		/// BBCUO_CURRENTRECORD and BBCUO_STABLE, so those two bits read alike in both groups.
		/// </summary>
		public const System.UInt32 BBFBO_AUTO = 0U;
		public const System.UInt32 BBFBO_CURRENTRECORD = 1U;
		public const System.UInt32 BBFBO_NONE = 0U;
		public const System.UInt32 BBFBO_STABLE = 2U;
		/// <summary>
		/// AUTO and NONE are 0, and the one real flag is bit 0.
		/// </summary>
		public const System.UInt32 BBGCREO_AUTO = 0U;
		public const System.UInt32 BBGCREO_EXCLUDECAPTIONAREA = 1U;
		public const System.UInt32 BBGCREO_NONE = 0U;
		/// <summary>
		/// AUTO equals BBGCS_CONSIDERCOLORCONDITION (1), so passing AUTO turns that option on
		/// rather than leaving every bit clear.
		/// </summary>
		public const System.UInt32 BBGCS_AUTO = 1U;
		public const System.UInt32 BBGCS_CONSIDERCOLORCONDITION = 1U;
		public const System.UInt32 BBGCS_NONE = 0U;
		public const System.UInt32 BBP_CMM_ALL = 1U;
		public const System.UInt32 BBP_CMM_CONTROL = 2U;
		/// <summary>
		/// The notification codes fill one gap-free block from 61441 (BBRWN_CELLSELECT) to 61466
		/// (BBRWN_CELLGROUPDOUBLECLICK), 26 codes in all, listed by name rather than by number. A
		/// range test 61441 &lt;= code &lt;= 61466 covers the whole set, but BCEN_CHOICEOPEN,
		/// BCEN_CHOICECLOSE and the HTCOLUMN* and HTSELECTOR/HTRECORDGROUP hit codes reuse numbers
		/// inside it, so the range test alone does not tell which set a value came from.
		/// </summary>
		public const System.Int32 BBRWN_AUTOREFRESH = 61450;
		public const System.Int32 BBRWN_CAPTIONCLICK = 61446;
		public const System.Int32 BBRWN_CAPTIONDOUBLECLICK = 61449;
		public const System.Int32 BBRWN_CELLCLICK = 61456;
		public const System.Int32 BBRWN_CELLDOUBLECLICK = 61442;
		public const System.Int32 BBRWN_CELLDRAG = 61454;
		public const System.Int32 BBRWN_CELLDRAGSELECT = 61462;
		public const System.Int32 BBRWN_CELLEDIT = 61443;
		public const System.Int32 BBRWN_CELLGROUPCLICK = 61465;
		public const System.Int32 BBRWN_CELLGROUPDOUBLECLICK = 61466;
		public const System.Int32 BBRWN_CELLGROUPMOVE = 61463;
		public const System.Int32 BBRWN_CELLGROUPRESIZE = 61464;
		public const System.Int32 BBRWN_CELLSELECT = 61441;
		public const System.Int32 BBRWN_CELLTOOLTIP = 61455;
		public const System.Int32 BBRWN_COLUMNMOVE = 61444;
		public const System.Int32 BBRWN_COLUMNRESIZE = 61445;
		public const System.Int32 BBRWN_DRAWVALUE = 61448;
		public const System.Int32 BBRWN_FOOTERCLICK = 61452;
		public const System.Int32 BBRWN_FOOTERDOUBLECLICK = 61453;
		public const System.Int32 BBRWN_RECORDAPPEND = 61451;
		public const System.Int32 BBRWN_RECORDGROUPCLICK = 61458;
		public const System.Int32 BBRWN_RECORDGROUPDOUBLECLICK = 61459;
		public const System.Int32 BBRWN_RECORDGROUPITEMCLOSE = 61461;
		public const System.Int32 BBRWN_RECORDGROUPITEMOPEN = 61460;
		public const System.Int32 BBRWN_ROWRESIZE = 61447;
		public const System.Int32 BBRWN_ROWSELECT = 61457;
		/// <summary>
		/// One option bit; NONE (0) leaves it clear.
		/// </summary>
		public const System.UInt32 BBSRO_IGNORECOLLAPSEDRECORDGROUPS = 1U;
		public const System.UInt32 BBSRO_NONE = 0U;
		/// <summary>
		/// Slot numbers 1 to 3 (CAPTIONHEIGHT 1, FOOTERHEIGHT 2, COLUMNLIST 3), with BCB_ITEMCOUNT
		/// equal to the last slot, which suits 1-based arrays whose length is ITEMCOUNT.
		/// </summary>
		public const System.Int32 BCB_CAPTIONHEIGHT = 1;
		/// <summary>
		/// A second numbering under BCB_COLUMNLIST runs from COLUMN 1 to FREEZEAREA 7, and
		/// BCB_COLUMNLIST_ITEMCOUNT is also 7, so a loop from 1 to ITEMCOUNT ends on FREEZEAREA.
		/// These numbers overlap the outer BCB_* slots (BCB_COLUMNLIST_RIGHT and BCB_COLUMNLIST are
		/// both 3), so which group a value belongs to depends on where it is used.
		/// </summary>
		public const System.Int32 BCB_COLUMNLIST = 3;
		public const System.Int32 BCB_COLUMNLIST_CLIPAREA = 5;
		public const System.Int32 BCB_COLUMNLIST_CLIPLEFT = 6;
		public const System.Int32 BCB_COLUMNLIST_COLUMN = 1;
		public const System.Int32 BCB_COLUMNLIST_FLAGS = 4;
		public const System.Int32 BCB_COLUMNLIST_FREEZEAREA = 7;
		public const System.Int32 BCB_COLUMNLIST_ITEMCOUNT = 7;
		public const System.Int32 BCB_COLUMNLIST_LEFT = 2;
		public const System.Int32 BCB_COLUMNLIST_RIGHT = 3;
		public const System.Int32 BCB_FOOTERHEIGHT = 2;
		public const System.Int32 BCB_ITEMCOUNT = 3;
		/// <summary>
		/// Two single-bit flags, so a column that is both the last overall and the last in its
		/// group carries 1 | 2 = 3.
		/// </summary>
		public const System.UInt32 BCBCLF_LASTCOLUMN = 1U;
		public const System.UInt32 BCBCLF_LASTCOLUMNINGROUP = 2U;
		/// <summary>
		/// Slots 1 and 2 of a name/value pair.
		/// </summary>
		public const System.Int32 BCDD_NAME = 1;
		public const System.Int32 BCDD_VALUE = 2;
		/// <summary>
		/// Drag message codes numbered 1 to 7: DRAGSTART 1, DRAGOVER 2, DROP 3, DRAGEND 4,
		/// DRAGCANCEL 5, DRAGENTER 6, DRAGLEAVE 7. They are plain codes, not bits, so DROP (3) must
		/// not be read as DRAGSTART | DRAGOVER.
		/// </summary>
		public const System.Int32 BCDM_DRAGCANCEL = 5;
		public const System.Int32 BCDM_DRAGEND = 4;
		public const System.Int32 BCDM_DRAGENTER = 6;
		public const System.Int32 BCDM_DRAGLEAVE = 7;
		public const System.Int32 BCDM_DRAGOVER = 2;
		public const System.Int32 BCDM_DRAGSTART = 1;
		public const System.Int32 BCDM_DROP = 3;
		/// <summary>
		/// Message codes START 1 through ABORT 5, matched by the BCGMR result codes below, which
		/// start at UNDEFINED 0. The two groups use different numbers for names that sound alike:
		/// BCGMM_ABORT is 5 but BCGMR_ABORT is 3, so a message code must not be passed where a
		/// result code is read.
		/// </summary>
		public const System.Int32 BCGMM_ABORT = 5;
		public const System.Int32 BCGMM_CHECKCELL = 2;
		public const System.Int32 BCGMM_FINISH = 4;
		public const System.Int32 BCGMM_FINISHREQUEST = 3;
		public const System.Int32 BCGMM_START = 1;
		/// <summary>
		/// Result codes 0 to 3; UNDEFINED is 0, so a zero-initialized result reads as undefined
		/// until a value is stored.
		/// </summary>
		public const System.Int32 BCGMR_ABORT = 3;
		public const System.Int32 BCGMR_INVALID = 2;
		public const System.Int32 BCGMR_UNDEFINED = 0;
		public const System.Int32 BCGMR_VALID = 1;
		/// <summary>
		/// Compared with the BCGMM codes, GETINFOTEXT takes 3 here, pushing FINISHREQUEST to 4,
		/// FINISH to 5 and ABORT to 6, each one higher than its BCGMM namesake (3, 4, 5); START and
		/// CHECKCELL keep 1 and 2.
		/// </summary>
		public const System.Int32 BCGRM_ABORT = 6;
		public const System.Int32 BCGRM_CHECKCELL = 2;
		public const System.Int32 BCGRM_FINISH = 5;
		public const System.Int32 BCGRM_FINISHREQUEST = 4;
		public const System.Int32 BCGRM_GETINFOTEXT = 3;
		public const System.Int32 BCGRM_START = 1;
		/// <summary>
		/// The first three BCGMR values again (UNDEFINED 0, VALID 1, INVALID 2) without an abort
		/// code.
		/// </summary>
		public const System.Int32 BCGRR_INVALID = 2;
		public const System.Int32 BCGRR_UNDEFINED = 0;
		public const System.Int32 BCGRR_VALID = 1;
		/// <summary>
		/// Edge bits LEFT 1, TOP 2, RIGHT 4, BOTTOM 8; two touched edges combine as a sum, for
		/// example LEFT | TOP = 3 and RIGHT | BOTTOM = 12, and NONE (0) means no edge bit.
		/// </summary>
		public const System.UInt32 BCGRTE_BOTTOM = 8U;
		public const System.UInt32 BCGRTE_LEFT = 1U;
		public const System.UInt32 BCGRTE_NONE = 0U;
		public const System.UInt32 BCGRTE_RIGHT = 4U;
		public const System.UInt32 BCGRTE_TOP = 2U;
		/// <summary>
		/// Timer id 64191, the top of the timer numbers 64188 to 64191 used in this class.
		/// </summary>
		public const System.Int32 BCHECKTOUCHEDAREATIMER = 64191;
		/// <summary>
		/// Area codes 1 to 6 (CAPTION 1, DATA 2, FOOTER 3, SELECTOR 4, TITLE 5, RECORDGROUP 6).
		/// BCM_ITEM_MENU and BCM_ITEM_ENABLED are a separate numbering that reuses 1 and 2, so
		/// BCM_ITEM_ENABLED equals BCM_DATA by value.
		/// </summary>
		public const System.Int32 BCM_CAPTION = 1;
		public const System.Int32 BCM_DATA = 2;
		public const System.Int32 BCM_FOOTER = 3;
		public const System.Int32 BCM_ITEM_ENABLED = 2;
		public const System.Int32 BCM_ITEM_MENU = 1;
		public const System.Int32 BCM_RECORDGROUP = 6;
		public const System.Int32 BCM_SELECTOR = 4;
		public const System.Int32 BCM_TITLE = 5;
		/// <summary>
		/// Two codes, 1 and 2, to be compared for equality.
		/// </summary>
		public const System.Int32 BCMM_AREASENSITIVE = 1;
		public const System.Int32 BCMM_DATASENSITIVE = 2;
		/// <summary>
		/// Each BCOCM value is one bit, and the group uses all 28 bits from 1 (BCOCM_CELLSELECT) to
		/// 134217728 (bit 27, BCOCM_CELLGROUPDOUBLECLICK) exactly once, so every subset has a
		/// distinct mask and the full set is 268435455. For example BCOCM_CELLCLICK |
		/// BCOCM_CELLDOUBLECLICK = 2 | 4 = 6, and (mask &amp; BCOCM_CELLEDIT) != 0 tests one event.
		/// </summary>
		public const System.UInt32 BCOCM_CAPTIONCLICK = 256U;
		public const System.UInt32 BCOCM_CAPTIONDOUBLECLICK = 512U;
		public const System.UInt32 BCOCM_CELLCLICK = 2U;
		public const System.UInt32 BCOCM_CELLDOUBLECLICK = 4U;
		public const System.UInt32 BCOCM_CELLDRAGDROP = 32768U;
		public const System.UInt32 BCOCM_CELLDRAGSELECT = 8388608U;
		public const System.UInt32 BCOCM_CELLEDIT = 8U;
		public const System.UInt32 BCOCM_CELLGROUPCLICK = 67108864U;
		public const System.UInt32 BCOCM_CELLGROUPDOUBLECLICK = 134217728U;
		public const System.UInt32 BCOCM_CELLGROUPMOVE = 16777216U;
		public const System.UInt32 BCOCM_CELLGROUPRESIZE = 33554432U;
		public const System.UInt32 BCOCM_CELLSELECT = 1U;
		public const System.UInt32 BCOCM_CELLTOOLTIP = 16U;
		public const System.UInt32 BCOCM_COLUMNMOVE = 32U;
		public const System.UInt32 BCOCM_COLUMNRESIZE = 64U;
		public const System.UInt32 BCOCM_CONTROLFOCUSCHANGE = 8192U;
		public const System.UInt32 BCOCM_DRAWVALUE = 4096U;
		public const System.UInt32 BCOCM_FOOTERCLICK = 1024U;
		public const System.UInt32 BCOCM_FOOTERDOUBLECLICK = 2048U;
		public const System.UInt32 BCOCM_RECORDAPPEND = 16384U;
		public const System.UInt32 BCOCM_RECORDGROUPCLICK = 524288U;
		public const System.UInt32 BCOCM_RECORDGROUPDOUBLECLICK = 1048576U;
		public const System.UInt32 BCOCM_RECORDGROUPITEMCLOSE = 4194304U;
		public const System.UInt32 BCOCM_RECORDGROUPITEMOPEN = 2097152U;
		public const System.UInt32 BCOCM_ROWRESIZE = 128U;
		public const System.UInt32 BCOCM_ROWSELECT = 65536U;
		public const System.UInt32 BCOCM_SELECTORCLICK = 131072U;
		public const System.UInt32 BCOCM_SELECTORDOUBLECLICK = 262144U;
		/// <summary>
		/// Two column positions at the top of the 16-bit unsigned range; BCOLUMN_LAST equals
		/// BRANGE_MAX (65535). A real column number has to stay below 65534 to remain distinct from
		/// these two.
		/// </summary>
		public const System.Int32 BCOLUMN_FIRST = 65534;
		public const System.Int32 BCOLUMN_LAST = 65535;
		/// <summary>
		/// Width limits 4 to 10000, with AUTO at 0, below BCOLUMNWIDTH_MIN, so an automatic request
		/// cannot be confused with any width inside [4, 10000].
		/// </summary>
		public const System.Int32 BCOLUMNWIDTH_AUTO = 0;
		public const System.Int32 BCOLUMNWIDTH_MAX = 10000;
		public const System.Int32 BCOLUMNWIDTH_MIN = 4;
		/// <summary>
		/// One option bit.
		/// </summary>
		public const System.UInt32 BDCGIO_INCELLGROUPMOVING = 1U;
		public const System.UInt32 BDCGIO_NONE = 0U;
		/// <summary>
		/// Data-item ids 1 to 6 here match BDI_VALUE to BDI_SELECTED one for one (VALUE 1,
		/// TEXTVALUE 2, DELETED 3, COLORSPEC 4, FONTSPEC 5, SELECTED 6).
		/// </summary>
		public const System.Int32 BDCP_DATA_COLORSPEC = 4;
		public const System.Int32 BDCP_DATA_DELETED = 3;
		public const System.Int32 BDCP_DATA_FONTSPEC = 5;
		public const System.Int32 BDCP_DATA_SELECTED = 6;
		public const System.Int32 BDCP_DATA_TEXTVALUE = 2;
		public const System.Int32 BDCP_DATA_VALUE = 1;
		/// <summary>
		/// The FIRST/LAST pairs split the ids into a data block 1 to 99 and a record block 100 to
		/// 199, so a range test sorts any id: BDCP_RECORD_ROWHEIGHT (106) meets 100 &lt;= 106 &lt;=
		/// 199 and is a record id, BDCP_DATA_FONTSPEC (5) is a data id.
		/// </summary>
		public const System.Int32 BDCP_DATAITEMFIRST = 1;
		public const System.Int32 BDCP_DATAITEMLAST = 99;
		/// <summary>
		/// Record ids run 100 to 109, but they do not map to BRI_* slots by subtracting a fixed
		/// offset: BDCP_RECORD_ROWHEIGHT - 99 is 7, while BRI_ROWHEIGHT is 3.
		/// </summary>
		public const System.Int32 BDCP_RECORD_COLORSPEC = 104;
		public const System.Int32 BDCP_RECORD_DELETED = 102;
		public const System.Int32 BDCP_RECORD_EOF = 103;
		public const System.Int32 BDCP_RECORD_FONTSPEC = 105;
		public const System.Int32 BDCP_RECORD_RECNO = 100;
		public const System.Int32 BDCP_RECORD_RECORDGROUPHEADER = 109;
		public const System.Int32 BDCP_RECORD_RECORDGROUPITEM = 108;
		public const System.Int32 BDCP_RECORD_ROWHEIGHT = 106;
		public const System.Int32 BDCP_RECORD_ROWNO = 101;
		public const System.Int32 BDCP_RECORD_SELECTORCOLORSPEC = 107;
		public const System.Int32 BDCP_RECORDITEMFIRST = 100;
		public const System.Int32 BDCP_RECORDITEMLAST = 199;
		/// <summary>
		/// SERVER 1, CLIENT 2 and DRAGALLFIELDSOFSERVER 4 are separate bits, so they can be
		/// combined, for example SERVER | DRAGALLFIELDSOFSERVER = 5.
		/// </summary>
		public const System.Int32 BDDM_CLIENT = 2;
		public const System.Int32 BDDM_DRAGALLFIELDSOFSERVER = 4;
		public const System.Int32 BDDM_SERVER = 1;
		/// <summary>
		/// Slots 1 to 7 of a data item; BDI_GRIDSPEC and BDI_ITEMS share 7, so ITEMS doubles as the
		/// last slot number and as the count.
		/// </summary>
		public const System.Int32 BDI_COLORSPEC = 4;
		public const System.Int32 BDI_DELETED = 3;
		public const System.Int32 BDI_FONTSPEC = 5;
		public const System.Int32 BDI_GRIDSPEC = 7;
		public const System.Int32 BDI_ITEMS = 7;
		public const System.Int32 BDI_SELECTED = 6;
		public const System.Int32 BDI_TEXTVALUE = 2;
		public const System.Int32 BDI_VALUE = 1;
		/// <summary>
		/// Timer id 64190, between the scroll and touched-area timers.
		/// </summary>
		public const System.Int32 BDRAGSELECTIONINTERMITTIMER = 64190;
		/// <summary>
		/// 64189 again, the same id as BAUTOSCROLLTIMER.
		/// </summary>
		public const System.Int32 BDRAGSTAYTIMER = 64189;
		/// <summary>
		/// Scope bits OWN 1, COLUMN_ALL 2, COLUMN_OPEN 4, COLUMN_VISIBLE 8; the BEEC, BEFC, BEGC
		/// and BESC groups below repeat these exact names and values, so a mask built from one of
		/// these five groups has the same bits in the others.
		/// </summary>
		public const System.UInt32 BECC_COLUMN_ALL = 2U;
		public const System.UInt32 BECC_COLUMN_OPEN = 4U;
		public const System.UInt32 BECC_COLUMN_VISIBLE = 8U;
		public const System.UInt32 BECC_OWN = 1U;
		/// <summary>
		/// One bit per key option, all 32 bits used: return 1-4 (bits 0-2), arrow up 8-32, arrow
		/// down 64-256, arrow left 512-16384, arrow right 32768-1048576, page up and down bits
		/// 21-22, home bits 23-26, end bits 27-30, mouse wheel bit 31. Since
		/// BECF_ONMOUSEWHEEL_MOVETOROW is 2147483648, the full mask is 4294967295 and does not fit
		/// a signed int.
		/// </summary>
		public const System.UInt32 BECF_NONE = 0U;
		public const System.UInt32 BECF_ONARROWDOWN_CTRL_MOVETONEXTROW = 128U;
		public const System.UInt32 BECF_ONARROWDOWN_EMPTY_MOVETONEXTROW = 256U;
		public const System.UInt32 BECF_ONARROWDOWN_MOVETONEXTROW = 64U;
		public const System.UInt32 BECF_ONARROWLEFT_CTRL_MOVETOPREVIOUSEDITABLECELL = 8192U;
		public const System.UInt32 BECF_ONARROWLEFT_CTRL_MOVETOPREVIOUSSELECTABLECELL = 1024U;
		public const System.UInt32 BECF_ONARROWLEFT_EMPTY_MOVETOPREVIOUSEDITABLECELL = 16384U;
		public const System.UInt32 BECF_ONARROWLEFT_EMPTY_MOVETOPREVIOUSSELECTABLECELL = 2048U;
		public const System.UInt32 BECF_ONARROWLEFT_MOVETOPREVIOUSEDITABLECELL = 4096U;
		public const System.UInt32 BECF_ONARROWLEFT_MOVETOPREVIOUSSELECTABLECELL = 512U;
		public const System.UInt32 BECF_ONARROWRIGHT_CTRL_MOVETONEXTEDITABLECELL = 524288U;
		public const System.UInt32 BECF_ONARROWRIGHT_CTRL_MOVETONEXTSELECTABLECELL = 65536U;
		public const System.UInt32 BECF_ONARROWRIGHT_EMPTY_MOVETONEXTEDITABLECELL = 1048576U;
		public const System.UInt32 BECF_ONARROWRIGHT_EMPTY_MOVETONEXTSELECTABLECELL = 131072U;
		public const System.UInt32 BECF_ONARROWRIGHT_MOVETONEXTEDITABLECELL = 262144U;
		public const System.UInt32 BECF_ONARROWRIGHT_MOVETONEXTSELECTABLECELL = 32768U;
		public const System.UInt32 BECF_ONARROWUP_CTRL_MOVETOPREVIOUSROW = 16U;
		public const System.UInt32 BECF_ONARROWUP_EMPTY_MOVETOPREVIOUSROW = 32U;
		public const System.UInt32 BECF_ONARROWUP_MOVETOPREVIOUSROW = 8U;
		public const System.UInt32 BECF_ONEND_CTRL_MOVETOLASTEDITABLECELL = 1073741824U;
		public const System.UInt32 BECF_ONEND_CTRL_MOVETOLASTSELECTABLECELL = 268435456U;
		public const System.UInt32 BECF_ONEND_MOVETOLASTEDITABLECELL = 536870912U;
		public const System.UInt32 BECF_ONEND_MOVETOLASTSELECTABLECELL = 134217728U;
		public const System.UInt32 BECF_ONHOME_CTRL_MOVETOFIRSTEDITABLECELL = 67108864U;
		public const System.UInt32 BECF_ONHOME_CTRL_MOVETOFIRSTSELECTABLECELL = 16777216U;
		public const System.UInt32 BECF_ONHOME_MOVETOFIRSTEDITABLECELL = 33554432U;
		public const System.UInt32 BECF_ONHOME_MOVETOFIRSTSELECTABLECELL = 8388608U;
		public const System.UInt32 BECF_ONMOUSEWHEEL_MOVETOROW = 2147483648U;
		public const System.UInt32 BECF_ONPAGEDOWN_MOVETONEXTPAGE = 4194304U;
		public const System.UInt32 BECF_ONPAGEUP_MOVETOPREVIOUSPAGE = 2097152U;
		public const System.UInt32 BECF_ONRETURN_MOVETOEDITABLECELL = 2U;
		public const System.UInt32 BECF_ONRETURN_MOVETOROW = 4U;
		public const System.UInt32 BECF_ONRETURN_MOVETOSELECTABLECELL = 1U;
		/// <summary>
		/// Edit steps are exclusive codes CREATE 1, INIT 2, END 3, CANCEL 4, SHOW 5, HIDE 6, COMMIT
		/// 7, CALCULATE 8, while the BEDIT_FLAG_* values 1, 2, 4 are bits. BEDIT_CREATE and
		/// BEDIT_FLAG_SAVEVALUE are both 1, so a given value has to be read as either a step or a
		/// flag set, not both.
		/// </summary>
		public const System.Int32 BEDIT_CALCULATE = 8;
		public const System.Int32 BEDIT_CANCEL = 4;
		public const System.Int32 BEDIT_COMMIT = 7;
		public const System.Int32 BEDIT_CREATE = 1;
		public const System.Int32 BEDIT_END = 3;
		public const System.Int32 BEDIT_FLAG_CALCULATEEDITRECT = 4;
		public const System.Int32 BEDIT_FLAG_SAVEVALUE = 1;
		public const System.Int32 BEDIT_FLAG_SETVALUE = 2;
		public const System.Int32 BEDIT_HIDE = 6;
		public const System.Int32 BEDIT_INIT = 2;
		public const System.Int32 BEDIT_SHOW = 5;
		/// <summary>
		/// Same bits as the BECC group: OWN 1, COLUMN_ALL 2, COLUMN_OPEN 4, COLUMN_VISIBLE 8.
		/// </summary>
		public const System.UInt32 BEEC_COLUMN_ALL = 2U;
		public const System.UInt32 BEEC_COLUMN_OPEN = 4U;
		public const System.UInt32 BEEC_COLUMN_VISIBLE = 8U;
		public const System.UInt32 BEEC_OWN = 1U;
		/// <summary>
		/// Same four scope bits again.
		/// </summary>
		public const System.UInt32 BEFC_COLUMN_ALL = 2U;
		public const System.UInt32 BEFC_COLUMN_OPEN = 4U;
		public const System.UInt32 BEFC_COLUMN_VISIBLE = 8U;
		public const System.UInt32 BEFC_OWN = 1U;
		/// <summary>
		/// Same four scope bits again.
		/// </summary>
		public const System.UInt32 BEGC_COLUMN_ALL = 2U;
		public const System.UInt32 BEGC_COLUMN_OPEN = 4U;
		public const System.UInt32 BEGC_COLUMN_VISIBLE = 8U;
		public const System.UInt32 BEGC_OWN = 1U;
		/// <summary>
		/// Same four scope bits again.
		/// </summary>
		public const System.UInt32 BESC_COLUMN_ALL = 2U;
		public const System.UInt32 BESC_COLUMN_OPEN = 4U;
		public const System.UInt32 BESC_COLUMN_VISIBLE = 8U;
		public const System.UInt32 BESC_OWN = 1U;
		/// <summary>
		/// Start triggers, one bit each: keys RETURN 1, DELETE 2, F2 4, CHAR 8, mouse BUTTONDOWN
		/// 16, DOUBLECLICK 32, BUTTONUP 64, and PERMANENT alone at bit 31 (2147483648). For example
		/// ONKEY_RETURN | ONKEY_F2 = 5; NONE (0) sets no trigger.
		/// </summary>
		public const System.UInt32 BESF_NONE = 0U;
		public const System.UInt32 BESF_ONKEY_CHAR = 8U;
		public const System.UInt32 BESF_ONKEY_DELETE = 2U;
		public const System.UInt32 BESF_ONKEY_F2 = 4U;
		public const System.UInt32 BESF_ONKEY_RETURN = 1U;
		public const System.UInt32 BESF_ONMOUSE_BUTTONDOWN = 16U;
		public const System.UInt32 BESF_ONMOUSE_BUTTONUP = 64U;
		public const System.UInt32 BESF_ONMOUSE_DOUBLECLICK = 32U;
		public const System.UInt32 BESF_PERMANENT = 2147483648U;
		/// <summary>
		/// Thirty single-bit options occupy bits 0 to 29 (SELECTOR 1 up to
		/// CELLGROUPSIMPLIFIEDACTION 536870912); bits 30 and 31 are not named here. Set one with
		/// flags |= BF_EDITABLE and clear it with flags &amp;= ~BF_EDITABLE; ~ on a uint stays a
		/// uint, so the mask keeps every other bit.
		/// </summary>
		public const System.UInt32 BF_AUTOAPPEND = 2048U;
		public const System.UInt32 BF_AUTOCAPTIONHEIGHT = 16U;
		public const System.UInt32 BF_AUTOFOOTERHEIGHT = 32U;
		public const System.UInt32 BF_AUTOTITLEHEIGHT = 8U;
		public const System.UInt32 BF_CAPTIONCLICKABLE = 512U;
		public const System.UInt32 BF_CAPTIONSORTMARKER = 33554432U;
		public const System.UInt32 BF_CELLGROUPMOVABLE = 4194304U;
		public const System.UInt32 BF_CELLGROUPRESIZABLE = 8388608U;
		public const System.UInt32 BF_CELLGROUPSELECTABLE = 268435456U;
		public const System.UInt32 BF_CELLGROUPSIMPLIFIEDACTION = 536870912U;
		public const System.UInt32 BF_COLUMNMOVABLE = 128U;
		public const System.UInt32 BF_COLUMNRESIZABLE = 256U;
		public const System.UInt32 BF_DATACACHE = 524288U;
		public const System.UInt32 BF_DRAGSELECTION = 1048576U;
		public const System.UInt32 BF_EDITABLE = 8192U;
		public const System.UInt32 BF_GRIDINEMPTYAREA = 2U;
		public const System.UInt32 BF_INACTIVESELECTION = 4U;
		public const System.UInt32 BF_RECORDFILTER = 67108864U;
		public const System.UInt32 BF_RECORDGROUPROWHEIGHTVARIABLE = 16777216U;
		public const System.UInt32 BF_ROWHEIGHTVARIABLE = 64U;
		public const System.UInt32 BF_ROWRESIZABLE = 1024U;
		public const System.UInt32 BF_SELECTOR = 1U;
		public const System.UInt32 BF_SERVERCHILDREN = 32768U;
		public const System.UInt32 BF_SERVERFILTER = 262144U;
		public const System.UInt32 BF_SERVERORDERACTIVE = 16384U;
		public const System.UInt32 BF_SERVERRECORDSAVE = 65536U;
		public const System.UInt32 BF_SERVERROWSUPPORT = 2097152U;
		public const System.UInt32 BF_SERVERSQLSELECT = 134217728U;
		public const System.UInt32 BF_SERVERSUSPENDCHILDREN = 131072U;
		public const System.UInt32 BF_SKIPEOF = 4096U;
		/// <summary>
		/// CAPTION, FOOTER, SELECTOR and TITLE all carry 4, with INFO 0, DATA 1 and RECORDGROUP 3,
		/// and no name uses 2. A value of 4 therefore does not say which of those four areas was
		/// meant, and a switch can list only one of them.
		/// </summary>
		public const System.Int32 BGAS_CAPTION = 4;
		public const System.Int32 BGAS_DATA = 1;
		public const System.Int32 BGAS_FOOTER = 4;
		public const System.Int32 BGAS_INFO = 0;
		public const System.Int32 BGAS_RECORDGROUP = 3;
		public const System.Int32 BGAS_SELECTOR = 4;
		public const System.Int32 BGAS_TITLE = 4;
		/// <summary>
		/// Edge and resize bits with ready-made pairs: HORIZONTALEDGE 6 = TOUCHLEFTEDGE 2 |
		/// TOUCHRIGHTEDGE 4, VERTICALEDGE 24 = TOUCHTOPEDGE 8 | TOUCHBOTTOMEDGE 16, RESIZABLE 96 =
		/// 32 | 64. Use (v &amp; 6) != 0 for either edge of a pair and (v &amp; 6) == 6 for both.
		/// </summary>
		public const System.UInt32 BGCGFPO_POINTINSIDE = 1U;
		public const System.UInt32 BGCGFPO_POINTTOUCHBOTTOMEDGE = 16U;
		public const System.UInt32 BGCGFPO_POINTTOUCHHORIZONTALEDGE = 6U;
		public const System.UInt32 BGCGFPO_POINTTOUCHLEFTEDGE = 2U;
		public const System.UInt32 BGCGFPO_POINTTOUCHRIGHTEDGE = 4U;
		public const System.UInt32 BGCGFPO_POINTTOUCHTOPEDGE = 8U;
		public const System.UInt32 BGCGFPO_POINTTOUCHVERTICALEDGE = 24U;
		public const System.UInt32 BGCGFPO_RESIZABLE = 96U;
		public const System.UInt32 BGCGFPO_RESIZABLEHORIZONTAL = 32U;
		public const System.UInt32 BGCGFPO_RESIZABLEVERTICAL = 64U;
		public const System.UInt32 BGCGFPO_SUBSEARCH = 128U;
		public const System.UInt32 BGCGFPO_TOPLEVEL = 256U;
		/// <summary>
		/// ALLCOLUMNS (1) and OPENCOLUMNS (2) choose columns; the FORMAT_* bits from 4 to 67108864
		/// choose settings, and the FORMATSETTINGS masks below group them.
		/// </summary>
		public const System.UInt32 BGFFCO_ALLCOLUMNS = 1U;
		public const System.UInt32 BGFFCO_FORMAT_AUTOEDIT = 4U;
		public const System.UInt32 BGFFCO_FORMAT_CAPTION = 2097152U;
		public const System.UInt32 BGFFCO_FORMAT_CAPTIONVIEW = 4194304U;
		public const System.UInt32 BGFFCO_FORMAT_CAPTIONVISIBLE = 8388608U;
		public const System.UInt32 BGFFCO_FORMAT_DATAVIEW = 32768U;
		public const System.UInt32 BGFFCO_FORMAT_EDITABLE = 8U;
		public const System.UInt32 BGFFCO_FORMAT_EDITCLOSEFLAGS = 16U;
		public const System.UInt32 BGFFCO_FORMAT_EDITSTARTFLAGS = 32U;
		public const System.UInt32 BGFFCO_FORMAT_FIELDSPEC = 64U;
		public const System.UInt32 BGFFCO_FORMAT_FOOTER = 16777216U;
		public const System.UInt32 BGFFCO_FORMAT_FOOTERVIEW = 33554432U;
		public const System.UInt32 BGFFCO_FORMAT_FOOTERVISIBLE = 67108864U;
		public const System.UInt32 BGFFCO_FORMAT_HEIGHTVARIABLE = 128U;
		public const System.UInt32 BGFFCO_FORMAT_MOVABLE = 256U;
		public const System.UInt32 BGFFCO_FORMAT_RESIZABLE = 512U;
		public const System.UInt32 BGFFCO_FORMAT_SELECTABLE = 1024U;
		public const System.UInt32 BGFFCO_FORMAT_SUSPENDEMPTYVALUES = 65536U;
		public const System.UInt32 BGFFCO_FORMAT_TEXTFORMAT = 131072U;
		public const System.UInt32 BGFFCO_FORMAT_TOOLTIPTEXT = 2048U;
		public const System.UInt32 BGFFCO_FORMAT_VALUETRANSFORMLIST = 262144U;
		public const System.UInt32 BGFFCO_FORMAT_VIEWEMPTYVALUEAS = 524288U;
		public const System.UInt32 BGFFCO_FORMAT_VIEWVALUEAS = 1048576U;
		public const System.UInt32 BGFFCO_FORMAT_WIDTH = 4096U;
		public const System.UInt32 BGFFCO_FORMAT_WIDTHMAX = 8192U;
		public const System.UInt32 BGFFCO_FORMAT_WIDTHMIN = 16384U;
		/// <summary>
		/// 14680064 = 2097152 + 4194304 + 8388608, the three bits FORMAT_CAPTION,
		/// FORMAT_CAPTIONVIEW and FORMAT_CAPTIONVISIBLE.
		/// </summary>
		public const System.UInt32 BGFFCO_FORMATSETTINGS_CAPTION = 14680064U;
		/// <summary>
		/// 2064384 covers the six bits from 32768 to 1048576: DATAVIEW, SUSPENDEMPTYVALUES,
		/// TEXTFORMAT, VALUETRANSFORMLIST, VIEWEMPTYVALUEAS and VIEWVALUEAS.
		/// </summary>
		public const System.UInt32 BGFFCO_FORMATSETTINGS_DATA = 2064384U;
		/// <summary>
		/// 117440512 = 16777216 + 33554432 + 67108864, the three footer bits FORMAT_FOOTER,
		/// FORMAT_FOOTERVIEW and FORMAT_FOOTERVISIBLE.
		/// </summary>
		public const System.UInt32 BGFFCO_FORMATSETTINGS_FOOTER = 117440512U;
		/// <summary>
		/// 32764 is 32767 minus 3: every bit from 4 (AUTOEDIT) to 16384 (WIDTHMIN) but not
		/// ALLCOLUMNS or OPENCOLUMNS. OR-ing all four FORMATSETTINGS masks gives 134217724, every
		/// FORMAT bit, and the column-choice bit still has to be added separately.
		/// </summary>
		public const System.UInt32 BGFFCO_FORMATSETTINGS_GENERAL = 32764U;
		public const System.UInt32 BGFFCO_NONE = 0U;
		public const System.UInt32 BGFFCO_OPENCOLUMNS = 2U;
		/// <summary>
		/// One option bit; NONE leaves it clear.
		/// </summary>
		public const System.UInt32 BGTO_NONE = 0U;
		public const System.UInt32 BGTO_RECORDGROUP_OPEN = 1U;
		/// <summary>
		/// Handle selectors numbered from 0 (BROWSER) rather than 1, then VERTICAL 1 and HORIZONTAL
		/// 2.
		/// </summary>
		public const System.Int32 BHANDLE_BROWSER = 0;
		public const System.Int32 BHANDLE_SCROLLBAR_HORIZONTAL = 2;
		public const System.Int32 BHANDLE_SCROLLBAR_VERTICAL = 1;
		/// <summary>
		/// Two numberings share 4: state codes NONE 0, NOSERVER 1, SERVERNOTUSED 2, NORECORDS 3,
		/// INREADPROCESS 4 end at BINFO_ITEMS 4, while item slots VALUE 1, VIEWSTYLE 2, HEIGHT 3,
		/// DATA 4 end at BINFO_ITEM_ITEMS 4, so the context decides how a 4 is read.
		/// </summary>
		public const System.Int32 BINFO_INREADPROCESS = 4;
		public const System.Int32 BINFO_ITEM_DATA = 4;
		public const System.Int32 BINFO_ITEM_HEIGHT = 3;
		public const System.Int32 BINFO_ITEM_ITEMS = 4;
		public const System.Int32 BINFO_ITEM_VALUE = 1;
		public const System.Int32 BINFO_ITEM_VIEWSTYLE = 2;
		public const System.Int32 BINFO_ITEMS = 4;
		public const System.Int32 BINFO_NONE = 0;
		public const System.Int32 BINFO_NORECORDS = 3;
		public const System.Int32 BINFO_NOSERVER = 1;
		public const System.Int32 BINFO_SERVERNOTUSED = 2;
		/// <summary>
		/// Group bits REMOVEFROMGROUP 1 and INSERTINGROUP 2 sit low; position bits LEFT 65536,
		/// RIGHT 131072, FIRST 262144, LAST 524288 sit at bits 16-19, so one group bit and one
		/// position bit can be combined, for example 2 | 65536 = 65538.
		/// </summary>
		public const System.UInt32 BMCMF_INSERTFIRST = 262144U;
		public const System.UInt32 BMCMF_INSERTINGROUP = 2U;
		public const System.UInt32 BMCMF_INSERTLAST = 524288U;
		public const System.UInt32 BMCMF_INSERTLEFT = 65536U;
		public const System.UInt32 BMCMF_INSERTRIGHT = 131072U;
		public const System.UInt32 BMCMF_NONE = 0U;
		public const System.UInt32 BMCMF_REMOVEFROMGROUP = 1U;
		/// <summary>
		/// AUTO and NONE are both 0; RETAINCURRENTROWWHENPOSSIBLE (1) and CENTERCURRENTROW (2) are
		/// the only bits.
		/// </summary>
		public const System.UInt32 BOFVRO_AUTO = 0U;
		public const System.UInt32 BOFVRO_CENTERCURRENTROW = 2U;
		public const System.UInt32 BOFVRO_NONE = 0U;
		public const System.UInt32 BOFVRO_RETAINCURRENTROWWHENPOSSIBLE = 1U;
		/// <summary>
		/// Flags outside the selection part use bits 16 to 25: the four ...CELLBYFOCUS moves
		/// 65536-524288, EDIT 1048576, NOAUTOEDIT 2097152, CELLCLICKONUP 4194304,
		/// DRAGSELECTIONINTERMIT 8388608, DRAGSELECTION 16777216, SKIPINTERNAL 33554432. Bit 15
		/// (32768) carries no name.
		/// </summary>
		public const System.UInt32 BPF_CELLCLICKONUP = 4194304U;
		public const System.UInt32 BPF_DRAGSELECTION = 16777216U;
		public const System.UInt32 BPF_DRAGSELECTIONINTERMIT = 8388608U;
		public const System.UInt32 BPF_EDIT = 1048576U;
		public const System.UInt32 BPF_NEXTEDITABLECELLBYFOCUS = 524288U;
		public const System.UInt32 BPF_NEXTSELECTABLECELLBYFOCUS = 131072U;
		public const System.UInt32 BPF_NOAUTOEDIT = 2097152U;
		public const System.UInt32 BPF_PREVIOUSEDITABLECELLBYFOCUS = 262144U;
		public const System.UInt32 BPF_PREVIOUSSELECTABLECELLBYFOCUS = 65536U;
		/// <summary>
		/// 32767 sets bits 0 to 14, exactly the fifteen BPF_SELECT* values from SELECTCLEAR (1) to
		/// SELECTBOUNDARYCOLUMN (16384), so flags &amp; BPF_SELECT_MASK keeps only the selection
		/// part. Example: BPF_EDIT | BPF_SELECTSINGLE = 1048576 + 4 = 1048580, and 1048580 &amp;
		/// 32767 = 4.
		/// </summary>
		public const System.UInt32 BPF_SELECT_MASK = 32767U;
		public const System.UInt32 BPF_SELECTBLOCK = 8U;
		public const System.UInt32 BPF_SELECTBOUNDARYCOLUMN = 16384U;
		public const System.UInt32 BPF_SELECTBOUNDARYROW = 8192U;
		public const System.UInt32 BPF_SELECTCLEAR = 1U;
		public const System.UInt32 BPF_SELECTCLEARLINE = 4096U;
		public const System.UInt32 BPF_SELECTCLEARSINGLE = 2U;
		public const System.UInt32 BPF_SELECTCOLUMN = 128U;
		public const System.UInt32 BPF_SELECTCOLUMNBLOCK = 256U;
		public const System.UInt32 BPF_SELECTINIT = 32U;
		public const System.UInt32 BPF_SELECTLINE = 512U;
		public const System.UInt32 BPF_SELECTLINEBLOCK = 1024U;
		public const System.UInt32 BPF_SELECTNOCHANGE = 64U;
		public const System.UInt32 BPF_SELECTONUP = 2048U;
		public const System.UInt32 BPF_SELECTSINGLE = 4U;
		public const System.UInt32 BPF_SELECTTOGGLE = 16U;
		public const System.UInt32 BPF_SKIPINTERNAL = 33554432U;
		/// <summary>
		/// Fourteen in-progress bits, 1 (INMOUSECLICK) to 8192 (INCLOSERECORDGROUP), all distinct,
		/// so several can be set at once and each is tested with (state &amp; BPS_INREFRESH) != 0
		/// and cleared with &amp;= ~.
		/// </summary>
		public const System.UInt32 BPS_INAUTOREFRESH = 64U;
		public const System.UInt32 BPS_INCLOSECOLUMN = 128U;
		public const System.UInt32 BPS_INCLOSERECORDGROUP = 8192U;
		public const System.UInt32 BPS_INEDITCANCEL = 1024U;
		public const System.UInt32 BPS_INEDITCLOSE = 512U;
		public const System.UInt32 BPS_INEDITSTART = 256U;
		public const System.UInt32 BPS_INKEYCLICK = 2U;
		public const System.UInt32 BPS_INMOUSECLICK = 1U;
		public const System.UInt32 BPS_INOPENCOLUMN = 16U;
		public const System.UInt32 BPS_INOPENRECORDGROUP = 4096U;
		public const System.UInt32 BPS_INRECALCULATE = 4U;
		public const System.UInt32 BPS_INREFRESH = 32U;
		public const System.UInt32 BPS_INSCROLLDATA = 2048U;
		public const System.UInt32 BPS_INUSE = 8U;
		/// <summary>
		/// 65535, the largest 16-bit unsigned value and the same number as BCOLUMN_LAST.
		/// </summary>
		public const System.Int32 BRANGE_MAX = 65535;
		/// <summary>
		/// Direction bits HORIZONTAL 1 and VERTICAL 2, then edges LEFT 4, RIGHT 8, TOP 16, BOTTOM
		/// 32. The edge order differs from BCGRTE (LEFT 1, TOP 2, RIGHT 4, BOTTOM 8) and BGCGFPO
		/// (LEFT 2, RIGHT 4, TOP 8, BOTTOM 16), so an edge mask from one group has to be mapped bit
		/// by bit before use in another.
		/// </summary>
		public const System.UInt32 BRCGO_HORIZONTAL = 1U;
		public const System.UInt32 BRCGO_TOUCHEDEDGEBOTTOM = 32U;
		public const System.UInt32 BRCGO_TOUCHEDEDGELEFT = 4U;
		public const System.UInt32 BRCGO_TOUCHEDEDGERIGHT = 8U;
		public const System.UInt32 BRCGO_TOUCHEDEDGETOP = 16U;
		public const System.UInt32 BRCGO_VERTICAL = 2U;
		/// <summary>
		/// OPEN 1, CLOSE 2 and REDRAW 4 are separate bits, so REDRAW can ride along with either, as
		/// 5 or 6.
		/// </summary>
		public const System.UInt32 BRGICSO_CLOSE = 2U;
		public const System.UInt32 BRGICSO_NONE = 0U;
		public const System.UInt32 BRGICSO_OPEN = 1U;
		public const System.UInt32 BRGICSO_REDRAW = 4U;
		/// <summary>
		/// Two update bits, 1 and 2, combinable to 3.
		/// </summary>
		public const System.UInt32 BRGUO_REREADDATA = 2U;
		public const System.UInt32 BRGUO_UPDATEGROUPVALUES = 1U;
		/// <summary>
		/// Record slots 1 to 11; BRI_ITEMS and BRI_STATUS share 11, so the status is the last slot
		/// and its number is also the count.
		/// </summary>
		public const System.Int32 BRI_COLORSPEC = 2;
		public const System.Int32 BRI_FONTSPEC = 4;
		public const System.Int32 BRI_GRIDSPEC = 10;
		public const System.Int32 BRI_ITEMS = 11;
		public const System.Int32 BRI_RECNO = 1;
		public const System.Int32 BRI_RECORDGROUPHEADER = 8;
		public const System.Int32 BRI_RECORDGROUPINFO = 9;
		public const System.Int32 BRI_RECORDGROUPITEM = 7;
		public const System.Int32 BRI_ROWHEIGHT = 3;
		public const System.Int32 BRI_ROWNO = 5;
		public const System.Int32 BRI_SELECTORCOLORSPEC = 6;
		public const System.Int32 BRI_STATUS = 11;
		/// <summary>
		/// Status bits EOF 1, DELETED 2, RECORDGROUP 4, RECORDGROUPHEADER 8. BRS_EOFRECORD below is
		/// 4, not 1, so BRIS and BRS values cannot be swapped.
		/// </summary>
		public const System.UInt32 BRIS_DELETED = 2U;
		public const System.UInt32 BRIS_EOF = 1U;
		public const System.UInt32 BRIS_NONE = 0U;
		public const System.UInt32 BRIS_RECORDGROUP = 4U;
		public const System.UInt32 BRIS_RECORDGROUPHEADER = 8U;
		/// <summary>
		/// Position bits FIRSTRECORD 1, LASTRECORD 2, EOFRECORD 4; a single-record set can carry
		/// FIRST | LAST = 3.
		/// </summary>
		public const System.UInt32 BRS_EOFRECORD = 4U;
		public const System.UInt32 BRS_FIRSTRECORD = 1U;
		public const System.UInt32 BRS_LASTRECORD = 2U;
		/// <summary>
		/// 4867 sits in the 4865-4869 block with the WM_BBRW* values and is also the number of
		/// CEM_ISCHOICEOPEN.
		/// </summary>
		public const System.Int32 BRWM_EDITDESTROY = 4867;
		/// <summary>
		/// Colour slots 1 to 6, with BSC_ITEM_COUNT equal to the last slot, EOF.
		/// </summary>
		public const System.Int32 BSC_ACTIVE = 1;
		public const System.Int32 BSC_DELETED = 5;
		public const System.Int32 BSC_EOF = 6;
		public const System.Int32 BSC_INACTIVE = 2;
		public const System.Int32 BSC_INACTIVESELECTED = 4;
		public const System.Int32 BSC_ITEM_COUNT = 6;
		public const System.Int32 BSC_SELECTED = 3;
		public const System.Int32 BSCROLL_HORIZONTAL_UNIT = 10;
		/// <summary>
		/// Selection slots ROWFROM 1, RECFROM 2, ROWTO 3, RECTO 4, SETDELETED 5, COLUMNLIST 6;
		/// BSEL_ITEMCOUNT and BSEL_COLUMNLIST share 6.
		/// </summary>
		public const System.Int32 BSEL_COLUMNLIST = 6;
		public const System.Int32 BSEL_ITEMCOUNT = 6;
		public const System.Int32 BSEL_RECFROM = 2;
		public const System.Int32 BSEL_RECTO = 4;
		public const System.Int32 BSEL_ROWFROM = 1;
		public const System.Int32 BSEL_ROWTO = 3;
		public const System.Int32 BSEL_SETDELETED = 5;
		/// <summary>
		/// AUTO equals NEXTCELLWHENCELLNOTSELECTABLE (1) alone; NEXTROWWHENCELLNOTSELECTABLE (2)
		/// has to be added explicitly, giving 3.
		/// </summary>
		public const System.UInt32 BSO_AUTO = 1U;
		public const System.UInt32 BSO_NEXTCELLWHENCELLNOTSELECTABLE = 1U;
		public const System.UInt32 BSO_NEXTROWWHENCELLNOTSELECTABLE = 2U;
		public const System.Int32 BSORTMARKERHEIGHT = 5;
		/// <summary>
		/// Theme slots 1 to 10; RECORDGROUP and ITEM_COUNT share 10.
		/// </summary>
		public const System.Int32 BTHEME_BUTTON = 1;
		public const System.Int32 BTHEME_CAPTION = 8;
		public const System.Int32 BTHEME_COMBOBOX = 2;
		public const System.Int32 BTHEME_EXPLORERBAR = 5;
		public const System.Int32 BTHEME_FOOTER = 9;
		public const System.Int32 BTHEME_GLOBALS = 4;
		public const System.Int32 BTHEME_HEADER = 3;
		public const System.Int32 BTHEME_ITEM_COUNT = 10;
		public const System.Int32 BTHEME_RECORDGROUP = 10;
		public const System.Int32 BTHEME_SELECTOR = 7;
		public const System.Int32 BTHEME_TITLE = 6;
		/// <summary>
		/// Outer slots HANDLE 1, OPTIONS 2, MARGIN 3, MARGIN2 4, MARGIN3 5 with ITEM_COUNT 5; the
		/// margin slots LEFT 1, TOP 2, RIGHT 3, BOTTOM 4 end at MARGIN_ITEM_COUNT 4 and form a
		/// separate inner numbering.
		/// </summary>
		public const System.Int32 BTHEMEDATA_HANDLE = 1;
		public const System.Int32 BTHEMEDATA_ITEM_COUNT = 5;
		public const System.Int32 BTHEMEDATA_MARGIN = 3;
		public const System.Int32 BTHEMEDATA_MARGIN_BOTTOM = 4;
		public const System.Int32 BTHEMEDATA_MARGIN_ITEM_COUNT = 4;
		public const System.Int32 BTHEMEDATA_MARGIN_LEFT = 1;
		public const System.Int32 BTHEMEDATA_MARGIN_RIGHT = 3;
		public const System.Int32 BTHEMEDATA_MARGIN_TOP = 2;
		public const System.Int32 BTHEMEDATA_MARGIN2 = 4;
		public const System.Int32 BTHEMEDATA_MARGIN3 = 5;
		/// <summary>
		/// Bits for the OPTIONS slot; NONE (0) clears them, CLOSEHANDLE is bit 0.
		/// </summary>
		public const System.UInt32 BTHEMEDATA_OPTION_CLOSEHANDLE = 1U;
		public const System.UInt32 BTHEMEDATA_OPTION_NONE = 0U;
		public const System.Int32 BTHEMEDATA_OPTIONS = 2;
		/// <summary>
		/// Slots 1 to 4 with BVB_ITEMCOUNT equal to TRANSPARENT; BVF below runs 1 to 3 with
		/// BVF_ITEMCOUNT equal to WINDOWTEXT.
		/// </summary>
		public const System.Int32 BVB_3DFACE = 3;
		public const System.Int32 BVB_HIGHLIGHT = 1;
		public const System.Int32 BVB_ITEMCOUNT = 4;
		public const System.Int32 BVB_TRANSPARENT = 4;
		public const System.Int32 BVB_WINDOW = 2;
		public const System.Int32 BVF_GRAYTEXT = 1;
		public const System.Int32 BVF_HIGHLIGHTTEXT = 2;
		public const System.Int32 BVF_ITEMCOUNT = 3;
		public const System.Int32 BVF_WINDOWTEXT = 3;
		/// <summary>
		/// Hit codes 61441 to 61444, the same numbers as BBRWN_CELLSELECT to BBRWN_COLUMNMOVE, so a
		/// value in that range has to be read in the context it arrived in.
		/// </summary>
		public const System.Int32 HTCOLUMNCAPTION = 61441;
		public const System.Int32 HTCOLUMNFOOTER = 61442;
		public const System.Int32 HTRECORDGROUP = 61444;
		public const System.Int32 HTSELECTOR = 61443;
		/// <summary>
		/// Together with BRWM_EDITDESTROY (4867) these fill 4865 to 4869: DRAGOVER 4865, DROPDATA
		/// 4866, DRAGENTER 4868, DRAGLEAVE 4869. CEM_CHOICEOPEN and CEM_CHOICECLOSE reuse 4865 and
		/// 4866.
		/// </summary>
		public const System.Int32 WM_BBRWDRAGENTER = 4868;
		public const System.Int32 WM_BBRWDRAGLEAVE = 4869;
		public const System.Int32 WM_BBRWDRAGOVER = 4865;
		public const System.Int32 WM_BBRWDROPDATA = 4866;
		/// <summary>
		/// Client-info slots CLIENTCOUNT 1, ISCLIENT 2, CLIENTNUMBER 3, CLIENT 4, CLIENTFLAGS 5;
		/// BBCCL_CLIENT 1 and BBCCL_FLAGS 2 are a separate two-slot numbering.
		/// </summary>
		public const System.Int32 BBCCI_CLIENT = 4;
		public const System.Int32 BBCCI_CLIENTCOUNT = 1;
		public const System.Int32 BBCCI_CLIENTFLAGS = 5;
		public const System.Int32 BBCCI_CLIENTNUMBER = 3;
		public const System.Int32 BBCCI_ISCLIENT = 2;
		public const System.Int32 BBCCL_CLIENT = 1;
		public const System.Int32 BBCCL_FLAGS = 2;
		/// <summary>
		/// BBCF_ALL sets all 32 bits, while the named flags use only bits 0 to 22
		/// (HORIZONTAL_SCROLL 1 up to RECORDGROUPITEM_CHANGESTATE 4194304). OR-ing every named flag
		/// gives 8388607, so a mask equal to BBCF_ALL also has bits 23-31 set, and flags ==
		/// BBCF_ALL is a different test from having every named flag.
		/// </summary>
		public const System.UInt32 BBCF_ALL = 4294967295U;
		public const System.UInt32 BBCF_NONE = 0U;
		public const System.UInt32 BBCF_SYNCRONIZE_CAPTION_CLICK = 256U;
		public const System.UInt32 BBCF_SYNCRONIZE_CAPTION_DOUBLECLICK = 512U;
		public const System.UInt32 BBCF_SYNCRONIZE_CELL_CLICK = 1024U;
		public const System.UInt32 BBCF_SYNCRONIZE_CELL_DOUBLECLICK = 2048U;
		public const System.UInt32 BBCF_SYNCRONIZE_COLUMN_MOVE = 32U;
		public const System.UInt32 BBCF_SYNCRONIZE_COLUMN_RESIZE = 64U;
		public const System.UInt32 BBCF_SYNCRONIZE_CURRENT_COLUMN = 4U;
		public const System.UInt32 BBCF_SYNCRONIZE_CURRENT_RECORD = 8U;
		public const System.UInt32 BBCF_SYNCRONIZE_EDIT_CELL = 65536U;
		public const System.UInt32 BBCF_SYNCRONIZE_FOOTER_CLICK = 4096U;
		public const System.UInt32 BBCF_SYNCRONIZE_FOOTER_DOUBLECLICK = 8192U;
		public const System.UInt32 BBCF_SYNCRONIZE_FREEZE = 524288U;
		public const System.UInt32 BBCF_SYNCRONIZE_HORIZONTAL_SCROLL = 1U;
		public const System.UInt32 BBCF_SYNCRONIZE_HSCROLLBAR_VISIBILITY = 16384U;
		public const System.UInt32 BBCF_SYNCRONIZE_RECORDGROUP_CLICK = 1048576U;
		public const System.UInt32 BBCF_SYNCRONIZE_RECORDGROUP_DOUBLECLICK = 2097152U;
		public const System.UInt32 BBCF_SYNCRONIZE_RECORDGROUPITEM_CHANGESTATE = 4194304U;
		public const System.UInt32 BBCF_SYNCRONIZE_ROW_RESIZE = 128U;
		public const System.UInt32 BBCF_SYNCRONIZE_SELECTION = 16U;
		public const System.UInt32 BBCF_SYNCRONIZE_SELECTOR_CLICK = 131072U;
		public const System.UInt32 BBCF_SYNCRONIZE_SELECTOR_DOUBLECLICK = 262144U;
		public const System.UInt32 BBCF_SYNCRONIZE_VERTICAL_SCROLL = 2U;
		public const System.UInt32 BBCF_SYNCRONIZE_VSCROLLBAR_VISIBILITY = 32768U;
		/// <summary>
		/// COMPAREASSTARTCELL 1 and COMPAREASENDCELL 2, one bit each.
		/// </summary>
		public const System.UInt32 BCCO_COMPAREASENDCELL = 2U;
		public const System.UInt32 BCCO_COMPAREASSTARTCELL = 1U;
		/// <summary>
		/// Result codes UNDEFINED 0, EQUAL 1, BEHIND 2, BEFORE 4; the nonzero ones are single bits.
		/// BCGICCR below uses the same four values, and BCGIICI uses 1, 2 and 4 for INSIDE, BEHIND
		/// and BEFORE.
		/// </summary>
		public const System.Int32 BCCR_BEFORE = 4;
		public const System.Int32 BCCR_BEHIND = 2;
		public const System.Int32 BCCR_EQUAL = 1;
		public const System.Int32 BCCR_UNDEFINED = 0;
		/// <summary>
		/// Percentages are doubles in [-100, 100] with 0 as NULL. BCELL_PERCENTAGE_UNDEFINED (-999)
		/// lies outside that range, so it cannot collide with a real value; comparing it to a
		/// double converts the int to -999.0.
		/// </summary>
		public const System.Double BCELL_PERCENTAGE_MAX = 100;
		public const System.Double BCELL_PERCENTAGE_MIN = -100;
		public const System.Double BCELL_PERCENTAGE_NULL = 0;
		public const System.Int32 BCELL_PERCENTAGE_PRECISION = 4;
		public const System.Int32 BCELL_PERCENTAGE_UNDEFINED = -999;
		/// <summary>
		/// START 1, END 2, NORMAL 4, NONE 0; the BCO group below repeats these numbers.
		/// </summary>
		public const System.UInt32 BCGRPO_ENDCELL = 2U;
		public const System.UInt32 BCGRPO_NONE = 0U;
		public const System.UInt32 BCGRPO_NORMALCELL = 4U;
		public const System.UInt32 BCGRPO_STARTCELL = 1U;
		public const System.UInt32 BCO_ENDCELL = 2U;
		public const System.UInt32 BCO_NONE = 0U;
		public const System.UInt32 BCO_NORMALCELL = 4U;
		public const System.UInt32 BCO_STARTCELL = 1U;
		/// <summary>
		/// Here ABSOLUTEPOSITION is 4, RELATIVEPOSITION 8 and IGNOREPERCENTAGE 16, while BCGIICIO
		/// uses 1, 2 and 4 for the same names, so a mask must be built from the group that the
		/// receiving call reads.
		/// </summary>
		public const System.UInt32 BCGICCO_ABSOLUTEPOSITION = 4U;
		public const System.UInt32 BCGICCO_COMPAREENDCELL = 2U;
		public const System.UInt32 BCGICCO_COMPARESTARTCELL = 1U;
		public const System.UInt32 BCGICCO_IGNOREPERCENTAGE = 16U;
		public const System.UInt32 BCGICCO_RELATIVEPOSITION = 8U;
		public const System.Int32 BCGICCR_BEFORE = 4;
		public const System.Int32 BCGICCR_BEHIND = 2;
		public const System.Int32 BCGICCR_EQUAL = 1;
		public const System.Int32 BCGICCR_UNDEFINED = 0;
		/// <summary>
		/// Side codes LEFT 1, RIGHT 2, TOP 3, BOTTOM 4 are sequential, not bits: TOP (3) is not
		/// LEFT | RIGHT in meaning.
		/// </summary>
		public const System.Int32 BCGIFM_ONBOTTOMSIDE = 4;
		public const System.Int32 BCGIFM_ONLEFTSIDE = 1;
		public const System.Int32 BCGIFM_ONRIGHTSIDE = 2;
		public const System.Int32 BCGIFM_ONTOPSIDE = 3;
		/// <summary>
		/// ABSOLUTE 1 and RELATIVE 2 bits with NONE 0.
		/// </summary>
		public const System.UInt32 BCGIGCO_ABSOLUTE = 1U;
		public const System.UInt32 BCGIGCO_NONE = 0U;
		public const System.UInt32 BCGIGCO_RELATIVE = 2U;
		/// <summary>
		/// One search bit; NONE (0) keeps the search on one level.
		/// </summary>
		public const System.UInt32 BCGIICFO_NONE = 0U;
		public const System.UInt32 BCGIICFO_SEARCHINALLLEVELS = 1U;
		/// <summary>
		/// INSIDE 1, BEHIND 2, BEFORE 4, the same numbers as the nonzero BCCR codes.
		/// </summary>
		public const System.Int32 BCGIICI_BEFORE = 4;
		public const System.Int32 BCGIICI_BEHIND = 2;
		public const System.Int32 BCGIICI_INSIDE = 1;
		/// <summary>
		/// AUTO equals ABSOLUTEPOSITION (1), so AUTO selects absolute positioning without
		/// IGNOREPERCENTAGE.
		/// </summary>
		public const System.UInt32 BCGIICIO_ABSOLUTEPOSITION = 1U;
		public const System.UInt32 BCGIICIO_AUTO = 1U;
		public const System.UInt32 BCGIICIO_IGNOREPERCENTAGE = 4U;
		public const System.UInt32 BCGIICIO_NONE = 0U;
		public const System.UInt32 BCGIICIO_RELATIVEPOSITION = 2U;
		/// <summary>
		/// One search bit, as in BCGIICFO.
		/// </summary>
		public const System.UInt32 BCGIIPFO_NONE = 0U;
		public const System.UInt32 BCGIIPFO_SEARCHINALLLEVELS = 1U;
		/// <summary>
		/// ABSOLUTEPOSITION 1 and RELATIVEPOSITION 2; BCGISPO adds UNDEFINED 0 for neither.
		/// </summary>
		public const System.UInt32 BCGIMO_ABSOLUTEPOSITION = 1U;
		public const System.UInt32 BCGIMO_RELATIVEPOSITION = 2U;
		/// <summary>
		/// Movement bits MOVABLE_HORIZONTAL 1 and MOVABLE_VERTICAL 2 (both = 3), resize bits 4 and
		/// 8 (both = 12), then CAPTUREDINGROUP 16, ABSOLUTEPOSITION 32, COLUMNHIGHLIGHTING 64,
		/// SELECTABLE 128, INTERSECTIONINSAMELEVEL 256. BCGIO_AUTO is also 16, so AUTO sets the
		/// captured-in-group bit.
		/// </summary>
		public const System.UInt32 BCGIO_ABSOLUTEPOSITION = 32U;
		public const System.UInt32 BCGIO_AUTO = 16U;
		public const System.UInt32 BCGIO_CAPTUREDINGROUP = 16U;
		public const System.UInt32 BCGIO_COLUMNHIGHLIGHTING = 64U;
		public const System.UInt32 BCGIO_INTERSECTIONINSAMELEVEL = 256U;
		public const System.UInt32 BCGIO_MOVABLE_HORIZONTAL = 1U;
		public const System.UInt32 BCGIO_MOVABLE_VERTICAL = 2U;
		public const System.UInt32 BCGIO_NONE = 0U;
		public const System.UInt32 BCGIO_RESIZABLE_HORIZONTAL = 4U;
		public const System.UInt32 BCGIO_RESIZABLE_VERTICAL = 8U;
		public const System.UInt32 BCGIO_SELECTABLE = 128U;
		public const System.UInt32 BCGISPO_ABSOLUTEPOSITION = 1U;
		public const System.UInt32 BCGISPO_RELATIVEPOSITION = 2U;
		public const System.UInt32 BCGISPO_UNDEFINED = 0U;
		/// <summary>
		/// Text bits LINEBREAK 1, WORDBREAK 2, END_ELLIPSIS 4, RTF 8 match BRGISO and BVO by name
		/// and number; the drawing bits TRANSPARENTBACKGROUND, OWNERDRAW, OWNERDRAW_ADDITIONAL and
		/// VALUEVISIBLE sit at bits 16 to 19.
		/// </summary>
		public const System.UInt32 BCGISO_END_ELLIPSIS = 4U;
		public const System.UInt32 BCGISO_LINEBREAK = 1U;
		public const System.UInt32 BCGISO_NONE = 0U;
		public const System.UInt32 BCGISO_OWNERDRAW = 131072U;
		public const System.UInt32 BCGISO_OWNERDRAW_ADDITIONAL = 262144U;
		public const System.UInt32 BCGISO_RTF = 8U;
		public const System.UInt32 BCGISO_TRANSPARENTBACKGROUND = 65536U;
		public const System.UInt32 BCGISO_VALUEVISIBLE = 524288U;
		public const System.UInt32 BCGISO_WORDBREAK = 2U;
		/// <summary>
		/// AUTO equals SUBSEARCH (1).
		/// </summary>
		public const System.UInt32 BCGLEO_AUTO = 1U;
		public const System.UInt32 BCGLEO_NONE = 0U;
		public const System.UInt32 BCGLEO_SUBSEARCH = 1U;
		/// <summary>
		/// TOPLEVEL 1 and INTERSECT 2, combinable to 3.
		/// </summary>
		public const System.UInt32 BCGLGFAO_INTERSECT = 2U;
		public const System.UInt32 BCGLGFAO_NONE = 0U;
		public const System.UInt32 BCGLGFAO_TOPLEVEL = 1U;
		/// <summary>
		/// AUTO equals CELLINSIDE (4); STARTCELL 1 and ENDCELL 2 stay off unless added.
		/// </summary>
		public const System.UInt32 BCGLGFCO_AUTO = 4U;
		public const System.UInt32 BCGLGFCO_CELLINSIDE = 4U;
		public const System.UInt32 BCGLGFCO_ENDCELL = 2U;
		public const System.UInt32 BCGLGFCO_NONE = 0U;
		public const System.UInt32 BCGLGFCO_STARTCELL = 1U;
		public const System.UInt32 BCGLGFCO_SUBSEARCH = 16U;
		public const System.UInt32 BCGLGFCO_TOPLEVEL = 8U;
		/// <summary>
		/// Direction bits SAME 1, PREVIOUS 2, NEXT 4, then position modifiers ABSOLUTEPOSITION 8
		/// and IGNOREPERCENTAGE 16.
		/// </summary>
		public const System.UInt32 BCGLGPFCO_ABSOLUTEPOSITION = 8U;
		public const System.UInt32 BCGLGPFCO_IGNOREPERCENTAGE = 16U;
		public const System.UInt32 BCGLGPFCO_NEXT = 4U;
		public const System.UInt32 BCGLGPFCO_PREVIOUS = 2U;
		public const System.UInt32 BCGLGPFCO_SAME = 1U;
		/// <summary>
		/// AUTO (3) is CONSIDERSUBITEMS | CONSIDERSELECTABLE; BCGLSSSO below has the same values.
		/// </summary>
		public const System.UInt32 BCGLGSIO_AUTO = 3U;
		public const System.UInt32 BCGLGSIO_CONSIDERSELECTABLE = 2U;
		public const System.UInt32 BCGLGSIO_CONSIDERSUBITEMS = 1U;
		public const System.UInt32 BCGLGSIO_NONE = 0U;
		/// <summary>
		/// AUTO and NONE are both 0; ROWCONTROL is bit 0.
		/// </summary>
		public const System.UInt32 BCGLO_AUTO = 0U;
		public const System.UInt32 BCGLO_NONE = 0U;
		public const System.UInt32 BCGLO_ROWCONTROL = 1U;
		public const System.UInt32 BCGLSSSO_AUTO = 3U;
		public const System.UInt32 BCGLSSSO_CONSIDERSELECTABLE = 2U;
		public const System.UInt32 BCGLSSSO_CONSIDERSUBITEMS = 1U;
		public const System.UInt32 BCGLSSSO_NONE = 0U;
		/// <summary>
		/// SINGLESELECT 1, BLOCKSELECT 2, then drag-selection bits START 4, FINISH 8, ABORT 16 and
		/// DRAGSELECTION 32.
		/// </summary>
		public const System.UInt32 BCSEO_BLOCKSELECT = 2U;
		public const System.UInt32 BCSEO_DRAGSELECTION = 32U;
		public const System.UInt32 BCSEO_DRAGSELECTIONABORT = 16U;
		public const System.UInt32 BCSEO_DRAGSELECTIONFINISH = 8U;
		public const System.UInt32 BCSEO_DRAGSELECTIONSTART = 4U;
		public const System.UInt32 BCSEO_NONE = 0U;
		public const System.UInt32 BCSEO_SINGLESELECT = 1U;
		/// <summary>
		/// Slots 1 and 2 of a start/end record pair.
		/// </summary>
		public const System.Int32 BCCB_ENDRECNO = 2;
		public const System.Int32 BCCB_STARTRECNO = 1;
		/// <summary>
		/// SUCCESS is 0 and each of the three error codes is negative, so result &lt; BCBE_SUCCESS
		/// catches any of them.
		/// </summary>
		public const System.Int32 BCBE_EMPTYEXPRESSION = -1;
		public const System.Int32 BCBE_EXPRESSIONNOTEVALUABLE = -3;
		public const System.Int32 BCBE_INVALIDEXPRESSION = -2;
		public const System.Int32 BCBE_SUCCESS = 0;
		/// <summary>
		/// Colour slots 1 to 6, with BCS_ITEMS equal to the last slot.
		/// </summary>
		public const System.Int32 BCS_BACKGROUND = 2;
		public const System.Int32 BCS_FOREGROUND = 1;
		public const System.Int32 BCS_INACTIVESELECTEDBACKGROUND = 6;
		public const System.Int32 BCS_INACTIVESELECTEDFOREGROUND = 5;
		public const System.Int32 BCS_ITEMS = 6;
		public const System.Int32 BCS_SELECTEDBACKGROUND = 4;
		public const System.Int32 BCS_SELECTEDFOREGROUND = 3;
		/// <summary>
		/// 61441 and 61442 here are also BBRWN_CELLSELECT and BBRWN_CELLDOUBLECLICK and the hit
		/// codes HTCOLUMNCAPTION and HTCOLUMNFOOTER.
		/// </summary>
		public const System.Int32 BCEN_CHOICECLOSE = 61442;
		public const System.Int32 BCEN_CHOICEOPEN = 61441;
		/// <summary>
		/// 4865 to 4867, the same numbers as WM_BBRWDRAGOVER, WM_BBRWDROPDATA and BRWM_EDITDESTROY.
		/// </summary>
		public const System.Int32 CEM_CHOICECLOSE = 4866;
		public const System.Int32 CEM_CHOICEOPEN = 4865;
		public const System.Int32 CEM_ISCHOICEOPEN = 4867;
		/// <summary>
		/// 3841 is also HTSPINNERUP.
		/// </summary>
		public const System.Int32 HTCHOICE = 3841;
		/// <summary>
		/// UInt32.MaxValue, the same bits as DWORD_MAX, BBCF_ALL and BABR_AUTO.
		/// </summary>
		public const System.UInt32 BDC_HEIGHTUNDEFINED = 4294967295U;
		/// <summary>
		/// Column state bits from CAPTIONVISIBLE 1 to FOOTERHIGHLIGHTED 16384, then the sort marker
		/// in two bits: UP 32768, DOWN 65536, and SORTMARKER_NONE 0 meaning neither. To reset the
		/// marker, clear both with flags &amp;= ~(BDCF_SORTMARKER_UP | BDCF_SORTMARKER_DOWN), that
		/// is ~98304.
		/// </summary>
		public const System.UInt32 BDCF_AUTORESIZE = 1024U;
		public const System.UInt32 BDCF_CAPTIONHIGHLIGHTED = 4096U;
		public const System.UInt32 BDCF_CAPTIONPRESSED = 64U;
		public const System.UInt32 BDCF_CAPTIONVISIBLE = 1U;
		public const System.UInt32 BDCF_CAPTUREDINGROUP = 512U;
		public const System.UInt32 BDCF_DATAHIGHLIGHTED = 8192U;
		public const System.UInt32 BDCF_EDITABLE = 32U;
		public const System.UInt32 BDCF_FOOTERHIGHLIGHTED = 16384U;
		public const System.UInt32 BDCF_FOOTERPRESSED = 128U;
		public const System.UInt32 BDCF_FOOTERVISIBLE = 2U;
		public const System.UInt32 BDCF_HIGHLIGHTED = 2048U;
		public const System.UInt32 BDCF_MOVABLE = 8U;
		public const System.UInt32 BDCF_NONE = 0U;
		public const System.UInt32 BDCF_RESIZABLE = 16U;
		public const System.UInt32 BDCF_SELECTABLE = 4U;
		public const System.UInt32 BDCF_SORTMARKER_DOWN = 65536U;
		public const System.UInt32 BDCF_SORTMARKER_NONE = 0U;
		public const System.UInt32 BDCF_SORTMARKER_UP = 32768U;
		public const System.UInt32 BDCF_VISIBLE = 256U;
		/// <summary>
		/// RESIZABLE 1 and AUTORESIZABLE 2 bits with NONE 0.
		/// </summary>
		public const System.UInt32 BDCGCLO_AUTORESIZABLE = 2U;
		public const System.UInt32 BDCGCLO_NONE = 0U;
		public const System.UInt32 BDCGCLO_RESIZABLE = 1U;
		/// <summary>
		/// Scope bits LEFT 1, RIGHT 2, GROUPLEFT 256, GROUPRIGHT 512, FIRSTCOLUMN 268435456 (bit
		/// 28), LASTCOLUMN 536870912 (bit 29) and ALLGROUPS at bit 31; BDCGWM_ALLGROUPS below uses
		/// the same bit 31.
		/// </summary>
		public const System.UInt32 BDCGGSM_ALLGROUPS = 2147483648U;
		public const System.UInt32 BDCGGSM_FIRSTCOLUMN = 268435456U;
		public const System.UInt32 BDCGGSM_GROUPLEFT = 256U;
		public const System.UInt32 BDCGGSM_GROUPRIGHT = 512U;
		public const System.UInt32 BDCGGSM_LASTCOLUMN = 536870912U;
		public const System.UInt32 BDCGGSM_LEFT = 1U;
		public const System.UInt32 BDCGGSM_RIGHT = 2U;
		/// <summary>
		/// Negative position codes -1, -2, -3, so they stay apart from any column number of 0 or
		/// more.
		/// </summary>
		public const System.Int32 BDCGOCC_FIRSTOPEN = -1;
		public const System.Int32 BDCGOCC_FIRSTVISIBLE = -3;
		public const System.Int32 BDCGOCC_LASTOPEN = -2;
		public const System.UInt32 BDCGWM_ALLGROUPS = 2147483648U;
		/// <summary>
		/// RESIZECHILDREN 1, RESIZEGROUP 2, CHECKAUTORESIZE 4, combinable.
		/// </summary>
		public const System.UInt32 BDCRO_CHECKAUTORESIZE = 4U;
		public const System.UInt32 BDCRO_NONE = 0U;
		public const System.UInt32 BDCRO_RESIZECHILDREN = 1U;
		public const System.UInt32 BDCRO_RESIZEGROUP = 2U;
		/// <summary>
		/// Two slot layouts share 1 and 2: HANDLE 1 with PROC 2, and METHODOWNER 1 with METHOD 2;
		/// OBJECT 3, OWNERCOUNT 4 and OWNER 5 follow, so which name fits slot 1 depends on the
		/// layout in use.
		/// </summary>
		public const System.Int32 BEH_HANDLE = 1;
		public const System.Int32 BEH_METHOD = 2;
		public const System.Int32 BEH_METHODOWNER = 1;
		public const System.Int32 BEH_OBJECT = 3;
		public const System.Int32 BEH_OWNER = 5;
		public const System.Int32 BEH_OWNERCOUNT = 4;
		public const System.Int32 BEH_PROC = 2;
		/// <summary>
		/// Three states by sign: INITFAILED -1, UNDEFINED 0, INITIALIZED 1, so a zero-initialized
		/// value reads as undefined and status &lt; 0 is the failure test.
		/// </summary>
		public const System.Int32 BEHS_INITFAILED = -1;
		public const System.Int32 BEHS_INITIALIZED = 1;
		public const System.Int32 BEHS_UNDEFINED = 0;
		/// <summary>
		/// 0 stands for executed and 1 for not executed, the reverse of a true/false reading, so
		/// compare against these names instead of treating the value as a boolean.
		/// </summary>
		public const System.Int32 ISEXECUTED = 0;
		public const System.Int32 ISNOTEXECUTED = 1;
		/// <summary>
		/// One bit; NONE (0) leaves the clip-area option off.
		/// </summary>
		public const System.UInt32 BFSO_CLIPAREA = 1U;
		public const System.UInt32 BFSO_NONE = 0U;
		/// <summary>
		/// Grid styles 0 to 5 plus AUTO at 9999, far outside that run, so AUTO cannot be mistaken
		/// for a style.
		/// </summary>
		public const System.Int32 BGRID_AUTO = 9999;
		public const System.Int32 BGRID_CONVEX = 4;
		public const System.Int32 BGRID_CONVEXSMOOTH = 5;
		public const System.Int32 BGRID_NONE = 0;
		public const System.Int32 BGRID_OUTLINE = 1;
		public const System.Int32 BGRID_OUTLINEHORIZONTAL = 2;
		public const System.Int32 BGRID_OUTLINEVERTICAL = 3;
		/// <summary>
		/// Error slots 1 and 2, with BICDI_ITEMCOUNT equal to the last slot.
		/// </summary>
		public const System.Int32 BICDI_FILEFORMATNOTSUPPORTED = 2;
		public const System.Int32 BICDI_FILENOTFOUND = 1;
		public const System.Int32 BICDI_ITEMCOUNT = 2;
		/// <summary>
		/// AUTO (7) is all three bits 1 | 2 | 4.
		/// </summary>
		public const System.UInt32 BICO_AUTO = 7U;
		public const System.UInt32 BICO_DEFAULTIMAGEWHENFORMATNOTSUPPORTED = 2U;
		public const System.UInt32 BICO_DEFAULTIMAGEWHENNOTEXIST = 1U;
		public const System.UInt32 BICO_NONE = 0U;
		public const System.UInt32 BICO_RELOADWHENIMAGEFILECHANGED = 4U;
		/// <summary>
		/// RESETCOUNT 1 and INCREMENTCOUNT 2 bits.
		/// </summary>
		public const System.UInt32 BICIACUO_INCREMENTCOUNT = 2U;
		public const System.UInt32 BICIACUO_RESETCOUNT = 1U;
		/// <summary>
		/// Sequential append codes QUERYAPPEND 1, APPENDED 2, APPENDFAILURE 3.
		/// </summary>
		public const System.Int32 BRA_APPENDED = 2;
		public const System.Int32 BRA_APPENDFAILURE = 3;
		public const System.Int32 BRA_QUERYAPPEND = 1;
		/// <summary>
		/// Bits ITEM 1, VALUE 2, RECNO 4, COLLAPSEALL 8, REGARDSUBITEMS 16, SERVERSEEK 32,
		/// CLEARAUTOOPENINLEVEL 64, all distinct. The matching expand groups put SERVERSEEK at 64
		/// instead, so a collapse mask cannot be reused for expand unchanged.
		/// </summary>
		public const System.UInt32 BRGCIO_CLEARAUTOOPENINLEVEL = 64U;
		public const System.UInt32 BRGCIO_COLLAPSEALL = 8U;
		public const System.UInt32 BRGCIO_ITEM = 1U;
		public const System.UInt32 BRGCIO_NONE = 0U;
		public const System.UInt32 BRGCIO_RECNO = 4U;
		public const System.UInt32 BRGCIO_REGARDSUBITEMS = 16U;
		public const System.UInt32 BRGCIO_SERVERSEEK = 32U;
		public const System.UInt32 BRGCIO_VALUE = 2U;
		/// <summary>
		/// 4026531840 is the sum of bits 28 to 31 (268435456 + 536870912 + 1073741824 +
		/// 2147483648), sharing no bit with OPENGROUP, so (BRGEO_AUTO &amp; BRGEO_OPENGROUP) is 0.
		/// </summary>
		public const System.UInt32 BRGEO_AUTO = 4026531840U;
		public const System.UInt32 BRGEO_NONE = 0U;
		public const System.UInt32 BRGEO_OPENGROUP = 1U;
		/// <summary>
		/// SERVERSEEK and SETAUTOOPENINLEVEL are both 64 here, so testing either bit tests both,
		/// and bit 32 carries no name in this group.
		/// </summary>
		public const System.UInt32 BRGEIO_EXPANDALL = 8U;
		public const System.UInt32 BRGEIO_ITEM = 1U;
		public const System.UInt32 BRGEIO_NONE = 0U;
		public const System.UInt32 BRGEIO_RECNO = 4U;
		public const System.UInt32 BRGEIO_REGARDSUBITEMS = 16U;
		public const System.UInt32 BRGEIO_SERVERSEEK = 64U;
		public const System.UInt32 BRGEIO_SETAUTOOPENINLEVEL = 64U;
		public const System.UInt32 BRGEIO_VALUE = 2U;
		/// <summary>
		/// PARENTRECORDOFGROUP 1, FIRSTRECORDOFGROUP 2, PARENTRECORDOFNEXTGROUP 8,
		/// FIRSTRECORDOFNEXTGROUP 16, NOTIFYWHENRECORDCHANGED 256; 4 carries no name.
		/// </summary>
		public const System.UInt32 BRGGO_FIRSTRECORDOFGROUP = 2U;
		public const System.UInt32 BRGGO_FIRSTRECORDOFNEXTGROUP = 16U;
		public const System.UInt32 BRGGO_NOTIFYWHENRECORDCHANGED = 256U;
		public const System.UInt32 BRGGO_PARENTRECORDOFGROUP = 1U;
		public const System.UInt32 BRGGO_PARENTRECORDOFNEXTGROUP = 8U;
		/// <summary>
		/// One bit.
		/// </summary>
		public const System.UInt32 BRGO_SERVERRECORDSAVE = 1U;
		/// <summary>
		/// AUTO and NONE are both 0; SCROLLHORIZONTAL is bit 0.
		/// </summary>
		public const System.UInt32 BRGHO_AUTO = 0U;
		public const System.UInt32 BRGHO_NONE = 0U;
		public const System.UInt32 BRGHO_SCROLLHORIZONTAL = 1U;
		/// <summary>
		/// AUTO sits alone at bit 31, above the four text bits 1 to 8.
		/// </summary>
		public const System.UInt32 BRGISO_AUTO = 2147483648U;
		public const System.UInt32 BRGISO_END_ELLIPSIS = 4U;
		public const System.UInt32 BRGISO_LINEBREAK = 1U;
		public const System.UInt32 BRGISO_NONE = 0U;
		public const System.UInt32 BRGISO_RTF = 8U;
		public const System.UInt32 BRGISO_WORDBREAK = 2U;
		/// <summary>
		/// OPEN is bit 0 and NONE clears it.
		/// </summary>
		public const System.UInt32 BRGIO_NONE = 0U;
		public const System.UInt32 BRGIO_OPEN = 1U;
		/// <summary>
		/// One bit for sub-items; NONE leaves them out.
		/// </summary>
		public const System.UInt32 BRGILCIO_NONE = 0U;
		public const System.UInt32 BRGILCIO_SUBITEMS = 1U;
		/// <summary>
		/// The same names and values as BRGEIO, including SERVERSEEK and SETAUTOOPENINLEVEL both at
		/// 64.
		/// </summary>
		public const System.UInt32 BRGILEIO_EXPANDALL = 8U;
		public const System.UInt32 BRGILEIO_ITEM = 1U;
		public const System.UInt32 BRGILEIO_NONE = 0U;
		public const System.UInt32 BRGILEIO_RECNO = 4U;
		public const System.UInt32 BRGILEIO_REGARDSUBITEMS = 16U;
		public const System.UInt32 BRGILEIO_SERVERSEEK = 64U;
		public const System.UInt32 BRGILEIO_SETAUTOOPENINLEVEL = 64U;
		public const System.UInt32 BRGILEIO_VALUE = 2U;
		/// <summary>
		/// AUTO equals SUBSEARCH (1).
		/// </summary>
		public const System.UInt32 BRGILEO_AUTO = 1U;
		public const System.UInt32 BRGILEO_NONE = 0U;
		public const System.UInt32 BRGILEO_SUBSEARCH = 1U;
		/// <summary>
		/// ITEM 1, VALUE 2, RECNO 4, REGARDCOLLAPSEDITEMS 8, REGARDSUBITEMS 16, all single bits.
		/// </summary>
		public const System.UInt32 BRGILGEIO_ITEM = 1U;
		public const System.UInt32 BRGILGEIO_RECNO = 4U;
		public const System.UInt32 BRGILGEIO_REGARDCOLLAPSEDITEMS = 8U;
		public const System.UInt32 BRGILGEIO_REGARDSUBITEMS = 16U;
		public const System.UInt32 BRGILGEIO_VALUE = 2U;
		/// <summary>
		/// Each of the following small groups pairs NONE 0 with one or two bits starting at 1.
		/// </summary>
		public const System.UInt32 BRGILGGHCO_NONE = 0U;
		public const System.UInt32 BRGILGGHCO_REGARDSUBITEMS = 1U;
		public const System.UInt32 BRGILIFRO_NONE = 0U;
		public const System.UInt32 BRGILIFRO_SUBSEARCH = 1U;
		public const System.UInt32 BRGILIFVO_NONE = 0U;
		public const System.UInt32 BRGILIFVO_SUBSEARCH = 1U;
		public const System.UInt32 BRGILUGVO_NONE = 0U;
		public const System.UInt32 BRGILUGVO_SAVESERVER = 2U;
		public const System.UInt32 BRGILUGVO_SUBITEMS = 1U;
		/// <summary>
		/// Negative marker, so it stays apart from any height of 0 or more.
		/// </summary>
		public const System.Int32 BRGL_AUTOHEIGHT = -1;
		/// <summary>
		/// Positive slots SUSPENDFIELDLIST 1 and SUBGROUPSUSPENDFIELDLIST 2 end at BRGLI_ITEMCOUNT
		/// 2, while INITIALIZE -1, SUSPENDFIELD -2 and SUBGROUPSUSPENDFIELD -3 are negative codes,
		/// so a sign test splits the two kinds.
		/// </summary>
		public const System.Int32 BRGLI_INITIALIZE = -1;
		public const System.Int32 BRGLI_ITEMCOUNT = 2;
		public const System.Int32 BRGLI_SUBGROUPSUSPENDFIELD = -3;
		public const System.Int32 BRGLI_SUBGROUPSUSPENDFIELDLIST = 2;
		public const System.Int32 BRGLI_SUSPENDFIELD = -2;
		public const System.Int32 BRGLI_SUSPENDFIELDLIST = 1;
		/// <summary>
		/// Level bits AUTOOPEN 1, AUTOOPENONSKIP 2, GROUPLEASH 4, VALUE_CASESENSITIVE 8, SERVERSEEK
		/// 16, SERVERLOCATE 32, SEPARATEGROUP 64, LEVELSEPARATOR 128, TREEVIEWSTYLE 256,
		/// ORDER_DESCENDING 512. AUTO equals GROUPLEASH (4), and SEPARATEGROUPHEADER shares 64 with
		/// SEPARATEGROUP.
		/// </summary>
		public const System.UInt32 BRGLO_AUTO = 4U;
		public const System.UInt32 BRGLO_AUTOOPEN = 1U;
		public const System.UInt32 BRGLO_AUTOOPENONSKIP = 2U;
		public const System.UInt32 BRGLO_GROUPLEASH = 4U;
		public const System.UInt32 BRGLO_LEVELSEPARATOR = 128U;
		public const System.UInt32 BRGLO_NONE = 0U;
		public const System.UInt32 BRGLO_ORDER_DESCENDING = 512U;
		public const System.UInt32 BRGLO_SEPARATEGROUP = 64U;
		public const System.UInt32 BRGLO_SEPARATEGROUPHEADER = 64U;
		public const System.UInt32 BRGLO_SERVERLOCATE = 32U;
		public const System.UInt32 BRGLO_SERVERSEEK = 16U;
		public const System.UInt32 BRGLO_TREEVIEWSTYLE = 256U;
		public const System.UInt32 BRGLO_VALUE_CASESENSITIVE = 8U;
		/// <summary>
		/// VALUE 1 and FONT 2 bits, combinable to 3.
		/// </summary>
		public const System.UInt32 BRTFDF_FONT = 2U;
		public const System.UInt32 BRTFDF_VALUE = 1U;
		/// <summary>
		/// 32767, the largest value of a signed 16-bit integer.
		/// </summary>
		public const System.Int32 bRTFD_WIDTH_MAX = 32767;
		public const System.Int32 EM_GETTEXTLENGTHEX = 1119;
		public const System.Int32 EM_SETTEXTEX = 1121;
		public const System.Int32 GTL_NUMBYTES = 16;
		/// <summary>
		/// 0, the same number as ST_TRUESIZE below.
		/// </summary>
		public const System.Int32 ST_DEFAULT = 0;
		/// <summary>
		/// 64188 again, shared with BAUTOREFRESHTIMER.
		/// </summary>
		public const System.Int32 BSPE_AUTOSPINTIMER = 64188;
		/// <summary>
		/// Hit codes 3842 and 3841; the up code equals HTCHOICE.
		/// </summary>
		public const System.Int32 HTSPINNERDOWN = 3842;
		public const System.Int32 HTSPINNERUP = 3841;
		/// <summary>
		/// AUTO 0, ACTIVE 1, INACTIVE 2; ACTIVE and INACTIVE carry the same numbers as BSC_ACTIVE
		/// and BSC_INACTIVE.
		/// </summary>
		public const System.Int32 BAUTO = 0;
		public const System.Int32 BACTIVE = 1;
		public const System.Int32 BINACTIVE = 2;
		/// <summary>
		/// Driver names as text; C# string == compares them ordinally and with case, so a name in
		/// other letter case does not match.
		/// </summary>
		public const System.String RDDNAME_ADSADT = "ADSADT";
		public const System.String RDDNAME_ADSCDX = "AXDBFCDX";
		public const System.String RDDNAME_ADSNTX = "AXDBFNTX";
		/// <summary>
		/// INCLUDE 0 and EXCLUDE 1 as codes.
		/// </summary>
		public const System.Int32 DBRFM_EXCLUDE = 1;
		public const System.Int32 DBRFM_INCLUDE = 0;
		/// <summary>
		/// Info ids form a gap-free block from 6000 (BDBSERVER) to 6007 (BUFFEREDAPPENDCOUNT);
		/// DBRI_INITIALIZE (16008) lies outside it, so a range test on 6000-6007 does not catch it.
		/// </summary>
		public const System.Int32 DBRI_APPENDPENDING = 6005;
		public const System.Int32 DBRI_BDBSERVER = 6000;
		public const System.Int32 DBRI_BUFFERED = 6001;
		public const System.Int32 DBRI_BUFFEREDAPPENDCOUNT = 6007;
		public const System.Int32 DBRI_BUFFEREDAPPENDPENDING = 6006;
		public const System.Int32 DBRI_BUFFEREDDATA = 6002;
		public const System.Int32 DBRI_CHANGED = 6003;
		public const System.Int32 DBRI_INITIALIZE = 16008;
		public const System.Int32 DBRI_SAVED = 6004;
		/// <summary>
		/// Horizontal values LEFT 1, RIGHT 2, CENTER 3 use bits 0-1 and vertical values TOP 256,
		/// BOTTOM 512, VCENTER 768 use bits 8-9, so one of each can be added: CENTER | VCENTER =
		/// 771. Because CENTER is LEFT | RIGHT, test the horizontal part by equality after masking,
		/// (771 &amp; 3) == BALIGN_CENTER, since (771 &amp; BALIGN_LEFT) != 0 would also hold.
		/// </summary>
		public const System.Int32 BALIGN_AUTO = 0;
		public const System.Int32 BALIGN_BOTTOM = 512;
		public const System.Int32 BALIGN_CENTER = 3;
		public const System.Int32 BALIGN_LEFT = 1;
		public const System.Int32 BALIGN_RIGHT = 2;
		public const System.Int32 BALIGN_TOP = 256;
		public const System.Int32 BALIGN_VCENTER = 768;
		/// <summary>
		/// UInt32.MaxValue, 4294967295, with all 32 bits set.
		/// </summary>
		public const System.UInt32 DWORD_MAX = 4294967295U;
		/// <summary>
		/// STARTPOSITION 1, ENDPOSITION 2, MAPTOCELLGROUPITEM 4, UNMAPFROMCELLGROUPITEM 8,
		/// CONVERTUNDEFINEDPERCENTAGE 16, one bit each.
		/// </summary>
		public const System.UInt32 BCGITPO_CONVERTUNDEFINEDPERCENTAGE = 16U;
		public const System.UInt32 BCGITPO_ENDPOSITION = 2U;
		public const System.UInt32 BCGITPO_MAPTOCELLGROUPITEM = 4U;
		public const System.UInt32 BCGITPO_STARTPOSITION = 1U;
		public const System.UInt32 BCGITPO_UNMAPFROMCELLGROUPITEM = 8U;
		/// <summary>
		/// VERTICAL 1 and HORIZONTAL 2; BDCFBM uses the same two numbers.
		/// </summary>
		public const System.Int32 BDCDLDO_VERTICAL = 1;
		public const System.Int32 BDCDLDO_HORIZONTAL = 2;
		public const System.Int32 BDCFBM_HORIZONTAL = 2;
		public const System.Int32 BDCFBM_VERTICAL = 1;
		/// <summary>
		/// Area bits TITLE 1, CAPTION 2, FOOTER 4, SELECTOR 8, DATA 16, INFO 32, RECORDGROUP 64,
		/// COLUMNGROUP 128, then item bits where FOOTERITEM and LASTITEM share 256 and GROUPITEM
		/// and HEADERITEM share 512. The four edge-hide bits LEFT, TOP, RIGHT, BOTTOM sit at bits
		/// 24-27, and hiding all four gives 251658240.
		/// </summary>
		public const System.UInt32 BDCGO_BAND = 32768U;
		public const System.UInt32 BDCGO_CAPTION = 2U;
		public const System.UInt32 BDCGO_COLUMNGROUP = 128U;
		public const System.UInt32 BDCGO_DATA = 16U;
		public const System.UInt32 BDCGO_EDGEBOTTOMHIDE = 134217728U;
		public const System.UInt32 BDCGO_EDGELEFTHIDE = 16777216U;
		public const System.UInt32 BDCGO_EDGERIGHTHIDE = 67108864U;
		public const System.UInt32 BDCGO_EDGETOPHIDE = 33554432U;
		public const System.UInt32 BDCGO_FIRSTBAND = 8192U;
		public const System.UInt32 BDCGO_FOOTER = 4U;
		public const System.UInt32 BDCGO_FOOTERITEM = 256U;
		public const System.UInt32 BDCGO_GROUPITEM = 512U;
		public const System.UInt32 BDCGO_HEADERITEM = 512U;
		public const System.UInt32 BDCGO_INFO = 32U;
		public const System.UInt32 BDCGO_LASTBAND = 16384U;
		public const System.UInt32 BDCGO_LASTITEM = 256U;
		public const System.UInt32 BDCGO_MULTIPLEBAND = 4096U;
		public const System.UInt32 BDCGO_RECORDGROUP = 64U;
		public const System.UInt32 BDCGO_SELECTOR = 8U;
		public const System.UInt32 BDCGO_SPACEITEM = 1024U;
		public const System.UInt32 BDCGO_TITLE = 1U;
		public const System.UInt32 BDCGO_TOUCHED = 1048576U;
		/// <summary>
		/// UNKNOWN is -1 and the rest run 1 to 9 in the order declared by value, so a minimum check
		/// is version &gt;= BOS_VERSION_WINDOWS_XP, and -1 fails every such check. No member uses
		/// 0.
		/// </summary>
		public const System.Int32 BOS_VERSION_UNKNOWN = -1;
		public const System.Int32 BOS_VERSION_WINDOWS_2000 = 5;
		public const System.Int32 BOS_VERSION_WINDOWS_3 = 1;
		public const System.Int32 BOS_VERSION_WINDOWS_7 = 8;
		public const System.Int32 BOS_VERSION_WINDOWS_8 = 9;
		public const System.Int32 BOS_VERSION_WINDOWS_95 = 2;
		public const System.Int32 BOS_VERSION_WINDOWS_98 = 3;
		public const System.Int32 BOS_VERSION_WINDOWS_NT = 4;
		public const System.Int32 BOS_VERSION_WINDOWS_VISTA = 7;
		public const System.Int32 BOS_VERSION_WINDOWS_XP = 6;
		/// <summary>
		/// Value drawing bits LINEBREAK 1 to STRETCHIMAGE_LIMITONSIZE 256 (bits 0-8) plus AUTO
		/// alone at bit 31; the first four match BCGISO and BRGISO by name and number.
		/// </summary>
		public const System.UInt32 BVO_LINEBREAK = 1U;
		public const System.UInt32 BVO_WORDBREAK = 2U;
		public const System.UInt32 BVO_END_ELLIPSIS = 4U;
		public const System.UInt32 BVO_RTF = 8U;
		public const System.UInt32 BVO_STRETCHIMAGE = 16U;
		public const System.UInt32 BVO_RTLREADING = 32U;
		public const System.UInt32 BVO_ASPECTRATIO = 64U;
		public const System.UInt32 BVO_PREVENTVALUEDRAW = 128U;
		public const System.UInt32 BVO_AUTO = 2147483648U;
		public const System.UInt32 BVO_STRETCHIMAGE_LIMITONSIZE = 256U;
		/// <summary>
		/// Slots 1 and 2.
		/// </summary>
		public const System.Int32 BVFCD_RECNO = 1;
		public const System.Int32 BVFCD_VALUE = 2;
		/// <summary>
		/// BABR_AUTO is a uint at UInt32.MaxValue while the other BABR values are ints from 0 to
		/// 100. C# compares an int with a uint by widening both to long, so an int holding -1 does
		/// not equal BABR_AUTO.
		/// </summary>
		public const System.UInt32 BABR_AUTO = 4294967295U;
		public const System.Int32 BABR_DARK = 45;
		public const System.Int32 BABR_LIGHT = 12;
		public const System.Int32 BABR_NONE = 0;
		public const System.Int32 BABR_NORMAL = 25;
		public const System.Int32 BABR_SOLID = 100;
		/// <summary>
		/// Four directions of four states each: UP 1-4, DOWN 5-8, LEFT 9-12, RIGHT 13-16, with the
		/// state order NORMAL, HOT, PRESSED, DISABLED in each. For ABS_LEFTPRESSED (11), (11 - 1) /
		/// 4 = 2 picks the LEFT block and (11 - 1) % 4 = 2 picks PRESSED.
		/// </summary>
		public const System.Int32 ABS_DOWNDISABLED = 8;
		public const System.Int32 ABS_DOWNHOT = 6;
		public const System.Int32 ABS_DOWNNORMAL = 5;
		public const System.Int32 ABS_DOWNPRESSED = 7;
		public const System.Int32 ABS_LEFTDISABLED = 12;
		public const System.Int32 ABS_LEFTHOT = 10;
		public const System.Int32 ABS_LEFTNORMAL = 9;
		public const System.Int32 ABS_LEFTPRESSED = 11;
		public const System.Int32 ABS_RIGHTDISABLED = 16;
		public const System.Int32 ABS_RIGHTHOT = 14;
		public const System.Int32 ABS_RIGHTNORMAL = 13;
		public const System.Int32 ABS_RIGHTPRESSED = 15;
		public const System.Int32 ABS_UPDISABLED = 4;
		public const System.Int32 ABS_UPHOT = 2;
		public const System.Int32 ABS_UPNORMAL = 1;
		public const System.Int32 ABS_UPPRESSED = 3;
		/// <summary>
		/// OVER 0 and ALPHA 1.
		/// </summary>
		public const System.UInt32 AC_SRC_ALPHA = 1U;
		public const System.UInt32 AC_SRC_OVER = 0U;
		/// <summary>
		/// Part ids 1 to 5.
		/// </summary>
		public const System.Int32 BP_CHECKBOX = 3;
		public const System.Int32 BP_GROUPBOX = 4;
		public const System.Int32 BP_PUSHBUTTON = 1;
		public const System.Int32 BP_RADIOBUTTON = 2;
		public const System.Int32 BP_USERBUTTON = 5;
		/// <summary>
		/// Styles 1 to 3; LHS and LVS below reuse the same numbers for FLAT, RAISED and SUNKEN.
		/// </summary>
		public const System.Int32 BSS_FLAT = 1;
		public const System.Int32 BSS_RAISED = 2;
		public const System.Int32 BSS_SUNKEN = 3;
		/// <summary>
		/// Two sets share 0 to 2: IMAGEFILE 0, BORDERFILL 1, NONE 2 and RECT 0, ROUNDRECT 1,
		/// ELLIPSE 2, so BT_NONE equals BT_ELLIPSE by value.
		/// </summary>
		public const System.Int32 BT_BORDERFILL = 1;
		public const System.Int32 BT_ELLIPSE = 2;
		public const System.Int32 BT_IMAGEFILE = 0;
		public const System.Int32 BT_NONE = 2;
		public const System.Int32 BT_RECT = 0;
		public const System.Int32 BT_ROUNDRECT = 1;
		/// <summary>
		/// States 0 to 3 in rising order, so state &gt;= BVSIS_INITIALIZED covers both INITIALIZED
		/// and ENABLEVERIFIED.
		/// </summary>
		public const System.Int32 BVSIS_ENABLEVERIFIED = 3;
		public const System.Int32 BVSIS_INITIALIZED = 2;
		public const System.Int32 BVSIS_NOTSUPPORTED = 1;
		public const System.Int32 BVSIS_UNDEFINED = 0;
		/// <summary>
		/// Area bits CAPTION 1, FOOTER 2, SELECTOR 4, GRID 8, DATA 16, TITLE 32, INFO 64,
		/// RECORDGROUP 128. Only DATA (16) has the same bit as in BDCGO; TITLE is 1 there and 32
		/// here, so masks have to be translated between the two groups.
		/// </summary>
		public const System.UInt32 BVSTP_CAPTION = 1U;
		public const System.UInt32 BVSTP_DATA = 16U;
		public const System.UInt32 BVSTP_FOOTER = 2U;
		public const System.UInt32 BVSTP_GRID = 8U;
		public const System.UInt32 BVSTP_INFO = 64U;
		public const System.UInt32 BVSTP_RECORDGROUP = 128U;
		public const System.UInt32 BVSTP_SELECTOR = 4U;
		public const System.UInt32 BVSTP_TITLE = 32U;
		/// <summary>
		/// Alignments numbered from 0 (LEFT 0, CENTER 1, RIGHT 2), unlike BALIGN where LEFT is 1;
		/// HA and VA below use the same 0-based numbers.
		/// </summary>
		public const System.Int32 CA_CENTER = 1;
		public const System.Int32 CA_LEFT = 0;
		public const System.Int32 CA_RIGHT = 2;
		/// <summary>
		/// Several names share numbers: UNCHECKEDNORMAL equals NORMAL (1), UNCHECKEDHOT equals HOT
		/// (2), UNCHECKEDPRESSED equals PUSHED (3), UNCHECKEDDISABLED equals DISABLED (4); checked
		/// states follow at 5-8 and mixed states at 9-12.
		/// </summary>
		public const System.Int32 CBS_CHECKEDDISABLED = 8;
		public const System.Int32 CBS_CHECKEDHOT = 6;
		public const System.Int32 CBS_CHECKEDNORMAL = 5;
		public const System.Int32 CBS_CHECKEDPRESSED = 7;
		public const System.Int32 CBS_DISABLED = 4;
		public const System.Int32 CBS_HOT = 2;
		public const System.Int32 CBS_MIXEDDISABLED = 12;
		public const System.Int32 CBS_MIXEDHOT = 10;
		public const System.Int32 CBS_MIXEDNORMAL = 9;
		public const System.Int32 CBS_MIXEDPRESSED = 11;
		public const System.Int32 CBS_NORMAL = 1;
		public const System.Int32 CBS_PUSHED = 3;
		public const System.Int32 CBS_UNCHECKEDDISABLED = 4;
		public const System.Int32 CBS_UNCHECKEDHOT = 2;
		public const System.Int32 CBS_UNCHECKEDNORMAL = 1;
		public const System.Int32 CBS_UNCHECKEDPRESSED = 3;
		public const System.Int32 CBXS_HOT = 2;
		public const System.Int32 CHEVS_HOT = 2;
		public const System.Int32 CHEVS_NORMAL = 1;
		public const System.Int32 CHEVS_PRESSED = 3;
		public const System.Int32 CLP_TIME = 1;
		public const System.Int32 CLS_NORMAL = 1;
		public const System.Int32 CS_ACTIVE = 1;
		public const System.Int32 CS_DISABLED = 3;
		public const System.Int32 CS_INACTIVE = 2;
		/// <summary>
		/// Like many state groups below, these run NORMAL 1, HOT 2, PRESSED 3, DISABLED 4.
		/// </summary>
		public const System.Int32 DNHZS_DISABLED = 4;
		public const System.Int32 DNHZS_HOT = 2;
		public const System.Int32 DNHZS_NORMAL = 1;
		public const System.Int32 DNHZS_PRESSED = 3;
		public const System.Int32 DNS_DISABLED = 4;
		public const System.Int32 DNS_HOT = 2;
		public const System.Int32 DNS_NORMAL = 1;
		public const System.Int32 DNS_PRESSED = 3;
		/// <summary>
		/// Option bits 1 to 32, combinable.
		/// </summary>
		public const System.Int32 DTBG_CLIPRECT = 1;
		public const System.Int32 DTBG_COMPUTINGREGION = 16;
		public const System.Int32 DTBG_DRAWSOLID = 2;
		public const System.Int32 DTBG_MIRRORDC = 32;
		public const System.Int32 DTBG_OMITBORDER = 4;
		public const System.Int32 DTBG_OMITCONTENT = 8;
		public const System.Int32 EBHC_HOT = 2;
		public const System.Int32 EBHC_NORMAL = 1;
		public const System.Int32 EBHC_PRESSED = 3;
		public const System.Int32 EBHP_HOT = 2;
		public const System.Int32 EBHP_NORMAL = 1;
		public const System.Int32 EBHP_PRESSED = 3;
		public const System.Int32 EBHP_SELECTEDHOT = 5;
		public const System.Int32 EBHP_SELECTEDNORMAL = 4;
		public const System.Int32 EBHP_SELECTEDPRESSED = 6;
		public const System.Int32 EBM_HOT = 2;
		public const System.Int32 EBM_NORMAL = 1;
		public const System.Int32 EBM_PRESSED = 3;
		public const System.Int32 EBNGC_HOT = 2;
		public const System.Int32 EBNGC_NORMAL = 1;
		public const System.Int32 EBNGC_PRESSED = 3;
		public const System.Int32 EBNGE_HOT = 2;
		public const System.Int32 EBNGE_NORMAL = 1;
		public const System.Int32 EBNGE_PRESSED = 3;
		/// <summary>
		/// Part ids 1 to 12 in one run.
		/// </summary>
		public const System.Int32 EBP_HEADERBACKGROUND = 1;
		public const System.Int32 EBP_HEADERCLOSE = 2;
		public const System.Int32 EBP_HEADERPIN = 3;
		public const System.Int32 EBP_IEBARMENU = 4;
		public const System.Int32 EBP_NORMALGROUPBACKGROUND = 5;
		public const System.Int32 EBP_NORMALGROUPCOLLAPSE = 6;
		public const System.Int32 EBP_NORMALGROUPEXPAND = 7;
		public const System.Int32 EBP_NORMALGROUPHEAD = 8;
		public const System.Int32 EBP_SPECIALGROUPBACKGROUND = 9;
		public const System.Int32 EBP_SPECIALGROUPCOLLAPSE = 10;
		public const System.Int32 EBP_SPECIALGROUPEXPAND = 11;
		public const System.Int32 EBP_SPECIALGROUPHEAD = 12;
		public const System.Int32 EBSGC_HOT = 2;
		public const System.Int32 EBSGC_NORMAL = 1;
		public const System.Int32 EBSGC_PRESSED = 3;
		public const System.Int32 EBSGE_HOT = 2;
		public const System.Int32 EBSGE_NORMAL = 1;
		public const System.Int32 EBSGE_PRESSED = 3;
		/// <summary>
		/// Part ids EDITTEXT 1 and CARET 2; the ETS states below run 1 to 7.
		/// </summary>
		public const System.Int32 EP_CARET = 2;
		public const System.Int32 EP_EDITTEXT = 1;
		public const System.Int32 ETS_ASSIST = 7;
		public const System.Int32 ETS_DISABLED = 4;
		public const System.Int32 ETS_FOCUSED = 5;
		public const System.Int32 ETS_HOT = 2;
		public const System.Int32 ETS_NORMAL = 1;
		public const System.Int32 ETS_READONLY = 6;
		public const System.Int32 ETS_SELECTED = 3;
		public const System.Int32 FS_ACTIVE = 1;
		public const System.Int32 FS_INACTIVE = 2;
		/// <summary>
		/// Fill types 0 to 4.
		/// </summary>
		public const System.Int32 FT_HORZGRADIENT = 2;
		public const System.Int32 FT_RADIALGRADIENT = 3;
		public const System.Int32 FT_SOLID = 0;
		public const System.Int32 FT_TILEIMAGE = 4;
		public const System.Int32 FT_VERTGRADIENT = 1;
		public const System.Int32 GBS_DISABLED = 2;
		public const System.Int32 GBS_NORMAL = 1;
		/// <summary>
		/// NONE 0, SIZE 1, DPI 2; IST and TSST below repeat these numbers.
		/// </summary>
		public const System.Int32 GFST_DPI = 2;
		public const System.Int32 GFST_NONE = 0;
		public const System.Int32 GFST_SIZE = 1;
		public const System.Int32 GLPS_CLOSED = 1;
		public const System.Int32 GLPS_OPENED = 2;
		public const System.Int32 GP_BORDER = 1;
		public const System.Int32 GP_LINEHORZ = 2;
		public const System.Int32 GP_LINEVERT = 3;
		/// <summary>
		/// NONE 0, IMAGEGLYPH 1, FONTGLYPH 2.
		/// </summary>
		public const System.Int32 GT_FONTGLYPH = 2;
		public const System.Int32 GT_IMAGEGLYPH = 1;
		public const System.Int32 GT_NONE = 0;
		public const System.Int32 HA_CENTER = 1;
		public const System.Int32 HA_LEFT = 0;
		public const System.Int32 HA_RIGHT = 2;
		public const System.Int32 HBS_DISABLED = 4;
		public const System.Int32 HBS_HOT = 2;
		public const System.Int32 HBS_NORMAL = 1;
		public const System.Int32 HBS_PUSHED = 3;
		public const System.Int32 HILS_HOT = 2;
		public const System.Int32 HILS_NORMAL = 1;
		public const System.Int32 HILS_PRESSED = 3;
		public const System.Int32 HIRS_HOT = 2;
		public const System.Int32 HIRS_NORMAL = 1;
		public const System.Int32 HIRS_PRESSED = 3;
		public const System.Int32 HIS_HOT = 2;
		public const System.Int32 HIS_NORMAL = 1;
		public const System.Int32 HIS_PRESSED = 3;
		/// <summary>
		/// Part ids 1 to 4.
		/// </summary>
		public const System.Int32 HP_HEADERITEM = 1;
		public const System.Int32 HP_HEADERITEMLEFT = 2;
		public const System.Int32 HP_HEADERITEMRIGHT = 3;
		public const System.Int32 HP_HEADERSORTARROW = 4;
		/// <summary>
		/// Sort-arrow states share numbers with hover states: SORTEDUP equals NORMAL (1) and
		/// SORTEDDOWN equals HOT (2), so the part being drawn decides how a 1 or 2 is read.
		/// </summary>
		public const System.Int32 HSAS_HOT = 2;
		public const System.Int32 HSAS_NORMAL = 1;
		public const System.Int32 HSAS_PRESSED = 3;
		public const System.Int32 HSAS_SORTEDDOWN = 2;
		public const System.Int32 HSAS_SORTEDUP = 1;
		public const System.Int32 HSS_DISABLED = 4;
		public const System.Int32 HSS_HOT = 2;
		public const System.Int32 HSS_NORMAL = 1;
		public const System.Int32 HSS_PUSHED = 3;
		public const System.Int32 HTS_DISABLED = 4;
		public const System.Int32 HTS_HOT = 2;
		public const System.Int32 HTS_NORMAL = 1;
		public const System.Int32 HTS_PUSHED = 3;
		/// <summary>
		/// Effects 0 to 4.
		/// </summary>
		public const System.Int32 ICE_ALPHA = 4;
		public const System.Int32 ICE_GLOW = 1;
		public const System.Int32 ICE_NONE = 0;
		public const System.Int32 ICE_PULSE = 3;
		public const System.Int32 ICE_SHADOW = 2;
		/// <summary>
		/// VERTICAL 0 and HORIZONTAL 1.
		/// </summary>
		public const System.Int32 IL_HORIZONTAL = 1;
		public const System.Int32 IL_VERTICAL = 0;
		public const System.Int32 IST_DPI = 2;
		public const System.Int32 IST_NONE = 0;
		public const System.Int32 IST_SIZE = 1;
		public const System.Int32 LHS_FLAT = 1;
		public const System.Int32 LHS_RAISED = 2;
		public const System.Int32 LHS_SUNKEN = 3;
		/// <summary>
		/// States 1 to 5, with SELECTEDNOTFOCUS last.
		/// </summary>
		public const System.Int32 LIS_DISABLED = 4;
		public const System.Int32 LIS_HOT = 2;
		public const System.Int32 LIS_NORMAL = 1;
		public const System.Int32 LIS_SELECTED = 3;
		public const System.Int32 LIS_SELECTEDNOTFOCUS = 5;
		/// <summary>
		/// Part ids 1 to 5.
		/// </summary>
		public const System.Int32 LVP_EMPTYTEXT = 5;
		public const System.Int32 LVP_LISTDETAIL = 3;
		public const System.Int32 LVP_LISTGROUP = 2;
		public const System.Int32 LVP_LISTITEM = 1;
		public const System.Int32 LVP_LISTSORTEDDETAIL = 4;
		public const System.Int32 LVS_FLAT = 1;
		public const System.Int32 LVS_RAISED = 2;
		public const System.Int32 LVS_SUNKEN = 3;
		public const System.Int32 MAXBS_DISABLED = 4;
		public const System.Int32 MAXBS_HOT = 2;
		public const System.Int32 MAXBS_NORMAL = 1;
		public const System.Int32 MAXBS_PUSHED = 3;
		/// <summary>
		/// Part ids 1 and 2; MDS states below run 1 to 6.
		/// </summary>
		public const System.Int32 MDP_NEWAPPBUTTON = 1;
		public const System.Int32 MDP_SEPERATOR = 2;
		public const System.Int32 MDS_CHECKED = 5;
		public const System.Int32 MDS_DISABLED = 4;
		public const System.Int32 MDS_HOT = 2;
		public const System.Int32 MDS_HOTCHECKED = 6;
		public const System.Int32 MDS_NORMAL = 1;
		public const System.Int32 MDS_PRESSED = 3;
		public const System.Int32 MINBS_DISABLED = 4;
		public const System.Int32 MINBS_HOT = 2;
		public const System.Int32 MINBS_NORMAL = 1;
		public const System.Int32 MINBS_PUSHED = 3;
		public const System.Int32 MNCS_ACTIVE = 1;
		public const System.Int32 MNCS_DISABLED = 3;
		public const System.Int32 MNCS_INACTIVE = 2;
		public const System.Int32 MP_CHEVRON = 5;
		public const System.Int32 MP_MENUBARDROPDOWN = 4;
		public const System.Int32 MP_MENUBARITEM = 3;
		public const System.Int32 MP_MENUDROPDOWN = 2;
		public const System.Int32 MP_MENUITEM = 1;
		public const System.Int32 MP_SEPARATOR = 6;
		public const System.Int32 MS_DEMOTED = 3;
		public const System.Int32 MS_NORMAL = 1;
		public const System.Int32 MS_SELECTED = 2;
		public const System.Int32 MXCS_ACTIVE = 1;
		public const System.Int32 MXCS_DISABLED = 3;
		public const System.Int32 MXCS_INACTIVE = 2;
		/// <summary>
		/// Positions 0 to 13 in one run.
		/// </summary>
		public const System.Int32 OT_ABOVELASTBUTTON = 12;
		public const System.Int32 OT_BELOWLASTBUTTON = 13;
		public const System.Int32 OT_BOTTOMLEFT = 3;
		public const System.Int32 OT_BOTTOMMIDDLE = 5;
		public const System.Int32 OT_BOTTOMRIGHT = 4;
		public const System.Int32 OT_LEFTOFCAPTION = 8;
		public const System.Int32 OT_LEFTOFLASTBUTTON = 10;
		public const System.Int32 OT_MIDDLELEFT = 6;
		public const System.Int32 OT_MIDDLERIGHT = 7;
		public const System.Int32 OT_RIGHTOFCAPTION = 9;
		public const System.Int32 OT_RIGHTOFLASTBUTTON = 11;
		public const System.Int32 OT_TOPLEFT = 0;
		public const System.Int32 OT_TOPMIDDLE = 2;
		public const System.Int32 OT_TOPRIGHT = 1;
		/// <summary>
		/// Push-button states 1 to 5, DEFAULTED last.
		/// </summary>
		public const System.Int32 PBS_DEFAULTED = 5;
		public const System.Int32 PBS_DISABLED = 4;
		public const System.Int32 PBS_HOT = 2;
		public const System.Int32 PBS_NORMAL = 1;
		public const System.Int32 PBS_PRESSED = 3;
		public const System.Int32 PGRP_DOWN = 2;
		public const System.Int32 PGRP_DOWNHORZ = 4;
		public const System.Int32 PGRP_UP = 1;
		public const System.Int32 PGRP_UPHORZ = 3;
		public const System.Int32 PP_BAR = 1;
		public const System.Int32 PP_BARVERT = 2;
		public const System.Int32 PP_CHUNK = 3;
		public const System.Int32 PP_CHUNKVERT = 4;
		/// <summary>
		/// As with CBS, the UNCHECKED* names equal NORMAL, HOT, PUSHED and DISABLED (1 to 4);
		/// RBS_UNCHECEDHOT also holds 2.
		/// </summary>
		public const System.Int32 RBS_CHECKEDDISABLED = 8;
		public const System.Int32 RBS_CHECKEDHOT = 6;
		public const System.Int32 RBS_CHECKEDNORMAL = 5;
		public const System.Int32 RBS_CHECKEDPRESSED = 7;
		public const System.Int32 RBS_DISABLED = 4;
		public const System.Int32 RBS_HOT = 2;
		public const System.Int32 RBS_NORMAL = 1;
		public const System.Int32 RBS_PUSHED = 3;
		public const System.Int32 RBS_UNCHECEDHOT = 2;
		public const System.Int32 RBS_UNCHECKEDDISABLED = 4;
		public const System.Int32 RBS_UNCHECKEDNORMAL = 1;
		public const System.Int32 RBS_UNCHECKEDPRESSED = 3;
		public const System.Int32 RP_BAND = 3;
		public const System.Int32 RP_CHEVRON = 4;
		public const System.Int32 RP_CHEVRONVERT = 5;
		public const System.Int32 RP_GRIPPER = 1;
		public const System.Int32 RP_GRIPPERVERT = 2;
		/// <summary>
		/// Part ids 1 to 10.
		/// </summary>
		public const System.Int32 SBP_ARROWBTN = 1;
		public const System.Int32 SBP_GRIPPERHORZ = 8;
		public const System.Int32 SBP_GRIPPERVERT = 9;
		public const System.Int32 SBP_LOWERTRACKHORZ = 4;
		public const System.Int32 SBP_LOWERTRACKVERT = 6;
		public const System.Int32 SBP_SIZEBOX = 10;
		public const System.Int32 SBP_THUMBBTNHORZ = 2;
		public const System.Int32 SBP_THUMBBTNVERT = 3;
		public const System.Int32 SBP_UPPERTRACKHORZ = 5;
		public const System.Int32 SBP_UPPERTRACKVERT = 7;
		public const System.Int32 SBS_DISABLED = 4;
		public const System.Int32 SBS_HOT = 2;
		public const System.Int32 SBS_NORMAL = 1;
		public const System.Int32 SBS_PUSHED = 3;
		public const System.Int32 SCRBS_DISABLED = 4;
		public const System.Int32 SCRBS_HOT = 2;
		public const System.Int32 SCRBS_NORMAL = 1;
		public const System.Int32 SCRBS_PRESSED = 3;
		public const System.Int32 SP_GRIPPER = 3;
		public const System.Int32 SP_GRIPPERPANE = 2;
		public const System.Int32 SP_PANE = 1;
		public const System.Int32 SPLS_HOT = 2;
		public const System.Int32 SPLS_NORMAL = 1;
		public const System.Int32 SPLS_PRESSED = 3;
		public const System.Int32 SPNP_DOWN = 2;
		public const System.Int32 SPNP_DOWNHORZ = 4;
		public const System.Int32 SPNP_UP = 1;
		public const System.Int32 SPNP_UPHORZ = 3;
		/// <summary>
		/// Part ids 1 to 11.
		/// </summary>
		public const System.Int32 SPP_LOGOFF = 8;
		public const System.Int32 SPP_LOGOFFBUTTONS = 9;
		public const System.Int32 SPP_MOREPROGRAMS = 2;
		public const System.Int32 SPP_MOREPROGRAMSARROW = 3;
		public const System.Int32 SPP_PLACESLIST = 6;
		public const System.Int32 SPP_PLACESLISTSEPARATOR = 7;
		public const System.Int32 SPP_PREVIEW = 11;
		public const System.Int32 SPP_PROGLIST = 4;
		public const System.Int32 SPP_PROGLISTSEPARATOR = 5;
		public const System.Int32 SPP_USERPANE = 1;
		public const System.Int32 SPP_USERPICTURE = 10;
		public const System.Int32 SPS_HOT = 2;
		public const System.Int32 SPS_NORMAL = 1;
		public const System.Int32 SPS_PRESSED = 3;
		/// <summary>
		/// TRUESIZE 0, STRETCH 1, TILE 2; TRUESIZE shares 0 with ST_DEFAULT.
		/// </summary>
		public const System.Int32 ST_STRETCH = 1;
		public const System.Int32 ST_TILE = 2;
		public const System.Int32 ST_TRUESIZE = 0;
		/// <summary>
		/// Bits NONCLIENT 1, CONTROLS 2, WEBCONTENT 4, combinable to 7.
		/// </summary>
		public const System.Int32 STAP_ALLOW_CONTROLS = 2;
		public const System.Int32 STAP_ALLOW_NONCLIENT = 1;
		public const System.Int32 STAP_ALLOW_WEBCONTENT = 4;
		public const System.Int32 SZB_LEFTALIGN = 2;
		public const System.Int32 SZB_RIGHTALIGN = 1;
		/// <summary>
		/// Part ids 1 to 10.
		/// </summary>
		public const System.Int32 TABP_BODY = 10;
		public const System.Int32 TABP_PANE = 9;
		public const System.Int32 TABP_TABITEM = 1;
		public const System.Int32 TABP_TABITEMBOTHEDGE = 4;
		public const System.Int32 TABP_TABITEMLEFTEDGE = 2;
		public const System.Int32 TABP_TABITEMRIGHTEDGE = 3;
		public const System.Int32 TABP_TOPTABITEM = 5;
		public const System.Int32 TABP_TOPTABITEMBOTHEDGE = 8;
		public const System.Int32 TABP_TOPTABITEMLEFTEDGE = 6;
		public const System.Int32 TABP_TOPTABITEMRIGHTEDGE = 7;
		public const System.Int32 TBP_BACKGROUNDBOTTOM = 1;
		public const System.Int32 TBP_BACKGROUNDLEFT = 4;
		public const System.Int32 TBP_BACKGROUNDRIGHT = 2;
		public const System.Int32 TBP_BACKGROUNDTOP = 3;
		public const System.Int32 TBP_SIZINGBARBOTTOM = 5;
		public const System.Int32 TBP_SIZINGBARLEFT = 8;
		public const System.Int32 TBP_SIZINGBARRIGHT = 6;
		public const System.Int32 TBP_SIZINGBARTOP = 7;
		public const System.Int32 TDP_FLASHBUTTON = 2;
		public const System.Int32 TDP_FLASHBUTTONGROUPMENU = 3;
		public const System.Int32 TDP_GROUPCOUNT = 1;
		public const System.Int32 TIBES_DISABLED = 4;
		public const System.Int32 TIBES_FOCUSED = 5;
		public const System.Int32 TIBES_HOT = 2;
		public const System.Int32 TIBES_NORMAL = 1;
		public const System.Int32 TIBES_SELECTED = 3;
		public const System.Int32 TILES_DISABLED = 4;
		public const System.Int32 TILES_FOCUSED = 5;
		public const System.Int32 TILES_HOT = 2;
		public const System.Int32 TILES_NORMAL = 1;
		public const System.Int32 TILES_SELECTED = 3;
		public const System.Int32 TIRES_DISABLED = 4;
		public const System.Int32 TIRES_FOCUSED = 5;
		public const System.Int32 TIRES_HOT = 2;
		public const System.Int32 TIRES_NORMAL = 1;
		public const System.Int32 TIRES_SELECTED = 3;
		public const System.Int32 TIS_DISABLED = 4;
		public const System.Int32 TIS_FOCUSED = 5;
		public const System.Int32 TIS_HOT = 2;
		public const System.Int32 TIS_NORMAL = 1;
		public const System.Int32 TIS_SELECTED = 3;
		public const System.Int32 TKP_THUMB = 3;
		public const System.Int32 TKP_THUMBBOTTOM = 4;
		public const System.Int32 TKP_THUMBLEFT = 7;
		public const System.Int32 TKP_THUMBRIGHT = 8;
		public const System.Int32 TKP_THUMBTOP = 5;
		public const System.Int32 TKP_THUMBVERT = 6;
		public const System.Int32 TKP_TICS = 9;
		public const System.Int32 TKP_TICSVERT = 10;
		public const System.Int32 TKP_TRACK = 1;
		public const System.Int32 TKP_TRACKVERT = 2;
		/// <summary>
		/// Property ids are grouped in hundreds-based blocks; numbered series such as FROMCOLOR1..5
		/// (2001-2005), TOCOLOR1..5 (2006-2010) and IMAGEFILE1..5 (3002-3006) step by 1, so
		/// TMT_IMAGEFILE1 + 2 = 3004 = TMT_IMAGEFILE3.
		/// </summary>
		public const System.Int32 TMT_ACCENTCOLORHINT = 3823;
		public const System.Int32 TMT_ACTIVEBORDER = 1611;
		public const System.Int32 TMT_ACTIVECAPTION = 1603;
		public const System.Int32 TMT_ALPHALEVEL = 2402;
		public const System.Int32 TMT_ALPHATHRESHOLD = 2415;
		public const System.Int32 TMT_ALWAYSSHOWSIZINGBAR = 2208;
		public const System.Int32 TMT_APPWORKSPACE = 1613;
		public const System.Int32 TMT_AUTHOR = 604;
		public const System.Int32 TMT_AUTOSIZE = 2202;
		public const System.Int32 TMT_BACKGROUND = 1602;
		public const System.Int32 TMT_BGFILL = 2205;
		public const System.Int32 TMT_BGTYPE = 4001;
		public const System.Int32 TMT_BLENDCOLOR = 5003;
		public const System.Int32 TMT_BOOL = 203;
		public const System.Int32 TMT_BORDERCOLOR = 3801;
		public const System.Int32 TMT_BORDERCOLORHINT = 3822;
		public const System.Int32 TMT_BORDERONLY = 2203;
		public const System.Int32 TMT_BORDERSIZE = 2403;
		public const System.Int32 TMT_BORDERTYPE = 4002;
		public const System.Int32 TMT_BTNFACE = 1616;
		public const System.Int32 TMT_BTNHIGHLIGHT = 1621;
		public const System.Int32 TMT_BTNSHADOW = 1617;
		public const System.Int32 TMT_BTNTEXT = 1619;
		public const System.Int32 TMT_BUTTONALTERNATEFACE = 1626;
		public const System.Int32 TMT_CAPTIONBARHEIGHT = 1205;
		public const System.Int32 TMT_CAPTIONBARWIDTH = 1204;
		public const System.Int32 TMT_CAPTIONFONT = 801;
		public const System.Int32 TMT_CAPTIONMARGINS = 3603;
		public const System.Int32 TMT_CAPTIONTEXT = 1610;
		public const System.Int32 TMT_CHARSET = 403;
		public const System.Int32 TMT_COLOR = 204;
		public const System.Int32 TMT_COLORSCHEMES = 401;
		public const System.Int32 TMT_COMPANY = 603;
		public const System.Int32 TMT_COMPOSITED = 2204;
		public const System.Int32 TMT_CONTENTALIGNMENT = 4006;
		public const System.Int32 TMT_CONTENTMARGINS = 3602;
		public const System.Int32 TMT_COPYRIGHT = 605;
		public const System.Int32 TMT_CSSNAME = 1401;
		public const System.Int32 TMT_DEFAULTPANESIZE = 5002;
		public const System.Int32 TMT_DESCRIPTION = 608;
		public const System.Int32 TMT_DISPLAYNAME = 601;
		public const System.Int32 TMT_DKSHADOW3D = 1622;
		public const System.Int32 TMT_EDGEDKSHADOWCOLOR = 3807;
		public const System.Int32 TMT_EDGEFILLCOLOR = 3808;
		public const System.Int32 TMT_EDGEHIGHLIGHTCOLOR = 3805;
		public const System.Int32 TMT_EDGELIGHTCOLOR = 3804;
		public const System.Int32 TMT_EDGESHADOWCOLOR = 3806;
		public const System.Int32 TMT_FILENAME = 206;
		public const System.Int32 TMT_FILLCOLOR = 3802;
		public const System.Int32 TMT_FILLCOLORHINT = 3821;
		public const System.Int32 TMT_FILLTYPE = 4003;
		/// <summary>
		/// The FIRST/LAST pairs bound blocks: 601-608, fonts 801-806, 1001-1001, sizes 1201-1209,
		/// 1301-1301, strings 1401-1402, colors 1601-1631. A range test places an id: TMT_MENUTEXT
		/// (1608) lies in 1601-1631. Where FIRST equals LAST the block holds one id, such as
		/// TMT_FLATMENUS (1001).
		/// </summary>
		public const System.Int32 TMT_FIRST_RCSTRING_NAME = 601;
		public const System.Int32 TMT_FIRSTBOOL = 1001;
		public const System.Int32 TMT_FIRSTCOLOR = 1601;
		public const System.Int32 TMT_FIRSTFONT = 801;
		public const System.Int32 TMT_FIRSTINT = 1301;
		public const System.Int32 TMT_FIRSTSIZE = 1201;
		public const System.Int32 TMT_FIRSTSTRING = 1401;
		public const System.Int32 TMT_FLATMENUS = 1001;
		public const System.Int32 TMT_FONT = 210;
		public const System.Int32 TMT_FROMCOLOR1 = 2001;
		public const System.Int32 TMT_FROMCOLOR2 = 2002;
		public const System.Int32 TMT_FROMCOLOR3 = 2003;
		public const System.Int32 TMT_FROMCOLOR4 = 2004;
		public const System.Int32 TMT_FROMCOLOR5 = 2005;
		public const System.Int32 TMT_FROMHUE1 = 1801;
		public const System.Int32 TMT_FROMHUE2 = 1802;
		public const System.Int32 TMT_FROMHUE3 = 1803;
		public const System.Int32 TMT_FROMHUE4 = 1804;
		public const System.Int32 TMT_FROMHUE5 = 1805;
		public const System.Int32 TMT_GLOWCOLOR = 3816;
		public const System.Int32 TMT_GLYPHFONT = 2601;
		public const System.Int32 TMT_GLYPHFONTSIZINGTYPE = 4014;
		public const System.Int32 TMT_GLYPHIMAGEFILE = 3008;
		public const System.Int32 TMT_GLYPHINDEX = 2418;
		public const System.Int32 TMT_GLYPHONLY = 2207;
		public const System.Int32 TMT_GLYPHTEXTCOLOR = 3819;
		public const System.Int32 TMT_GLYPHTRANSPARENT = 2206;
		public const System.Int32 TMT_GLYPHTRANSPARENTCOLOR = 3820;
		public const System.Int32 TMT_GLYPHTYPE = 4012;
		public const System.Int32 TMT_GRADIENTACTIVECAPTION = 1628;
		public const System.Int32 TMT_GRADIENTCOLOR1 = 3810;
		public const System.Int32 TMT_GRADIENTCOLOR2 = 3811;
		public const System.Int32 TMT_GRADIENTCOLOR3 = 3812;
		public const System.Int32 TMT_GRADIENTCOLOR4 = 3813;
		public const System.Int32 TMT_GRADIENTCOLOR5 = 3814;
		public const System.Int32 TMT_GRADIENTINACTIVECAPTION = 1629;
		public const System.Int32 TMT_GRADIENTRATIO1 = 2406;
		public const System.Int32 TMT_GRADIENTRATIO2 = 2407;
		public const System.Int32 TMT_GRADIENTRATIO3 = 2408;
		public const System.Int32 TMT_GRADIENTRATIO4 = 2409;
		public const System.Int32 TMT_GRADIENTRATIO5 = 2410;
		public const System.Int32 TMT_GRAYTEXT = 1618;
		public const System.Int32 TMT_HALIGN = 4005;
		public const System.Int32 TMT_HEIGHT = 2417;
		public const System.Int32 TMT_HIGHLIGHT = 1614;
		public const System.Int32 TMT_HIGHLIGHTTEXT = 1615;
		public const System.Int32 TMT_HOTTRACKING = 1627;
		public const System.Int32 TMT_ICONEFFECT = 4009;
		public const System.Int32 TMT_ICONTITLEFONT = 806;
		public const System.Int32 TMT_IMAGECOUNT = 2401;
		public const System.Int32 TMT_IMAGEFILE = 3001;
		public const System.Int32 TMT_IMAGEFILE1 = 3002;
		public const System.Int32 TMT_IMAGEFILE2 = 3003;
		public const System.Int32 TMT_IMAGEFILE3 = 3004;
		public const System.Int32 TMT_IMAGEFILE4 = 3005;
		public const System.Int32 TMT_IMAGEFILE5 = 3006;
		public const System.Int32 TMT_IMAGELAYOUT = 4011;
		public const System.Int32 TMT_IMAGESELECTTYPE = 4013;
		public const System.Int32 TMT_INACTIVEBORDER = 1612;
		public const System.Int32 TMT_INACTIVECAPTION = 1604;
		public const System.Int32 TMT_INACTIVECAPTIONTEXT = 1620;
		public const System.Int32 TMT_INFOBK = 1625;
		public const System.Int32 TMT_INFOTEXT = 1624;
		public const System.Int32 TMT_INT = 202;
		public const System.Int32 TMT_INTEGRALSIZING = 2211;
		public const System.Int32 TMT_INTLIST = 211;
		public const System.Int32 TMT_LAST_RCSTRING_NAME = 608;
		public const System.Int32 TMT_LASTBOOL = 1001;
		public const System.Int32 TMT_LASTCOLOR = 1631;
		public const System.Int32 TMT_LASTFONT = 806;
		public const System.Int32 TMT_LASTINT = 1301;
		public const System.Int32 TMT_LASTSIZE = 1209;
		public const System.Int32 TMT_LASTSTRING = 1402;
		public const System.Int32 TMT_LIGHT3D = 1623;
		public const System.Int32 TMT_MARGINS = 205;
		public const System.Int32 TMT_MENU = 1605;
		public const System.Int32 TMT_MENUBAR = 1631;
		public const System.Int32 TMT_MENUBARHEIGHT = 1209;
		public const System.Int32 TMT_MENUBARWIDTH = 1208;
		public const System.Int32 TMT_MENUFONT = 803;
		public const System.Int32 TMT_MENUHILIGHT = 1630;
		public const System.Int32 TMT_MENUTEXT = 1608;
		public const System.Int32 TMT_MINCOLORDEPTH = 1301;
		public const System.Int32 TMT_MINDPI1 = 2420;
		public const System.Int32 TMT_MINDPI2 = 2421;
		public const System.Int32 TMT_MINDPI3 = 2422;
		public const System.Int32 TMT_MINDPI4 = 2423;
		public const System.Int32 TMT_MINDPI5 = 2424;
		public const System.Int32 TMT_MINSIZE = 3403;
		public const System.Int32 TMT_MINSIZE1 = 3404;
		public const System.Int32 TMT_MINSIZE2 = 3405;
		public const System.Int32 TMT_MINSIZE3 = 3406;
		public const System.Int32 TMT_MINSIZE4 = 3407;
		public const System.Int32 TMT_MINSIZE5 = 3408;
		public const System.Int32 TMT_MIRRORIMAGE = 2209;
		public const System.Int32 TMT_MSGBOXFONT = 805;
		public const System.Int32 TMT_NORMALSIZE = 3409;
		public const System.Int32 TMT_OFFSET = 3401;
		public const System.Int32 TMT_OFFSETTYPE = 4008;
		public const System.Int32 TMT_POSITION = 208;
		public const System.Int32 TMT_PROGRESSCHUNKSIZE = 2411;
		public const System.Int32 TMT_PROGRESSSPACESIZE = 2412;
		public const System.Int32 TMT_RECT = 209;
		public const System.Int32 TMT_ROUNDCORNERHEIGHT = 2405;
		public const System.Int32 TMT_ROUNDCORNERWIDTH = 2404;
		public const System.Int32 TMT_SATURATION = 2413;
		public const System.Int32 TMT_SCROLLBAR = 1601;
		public const System.Int32 TMT_SCROLLBARHEIGHT = 1203;
		public const System.Int32 TMT_SCROLLBARWIDTH = 1202;
		public const System.Int32 TMT_SHADOWCOLOR = 3815;
		public const System.Int32 TMT_SIZE = 207;
		public const System.Int32 TMT_SIZES = 402;
		public const System.Int32 TMT_SIZINGBORDERWIDTH = 1201;
		public const System.Int32 TMT_SIZINGMARGINS = 3601;
		public const System.Int32 TMT_SIZINGTYPE = 4004;
		public const System.Int32 TMT_SMALLCAPTIONFONT = 802;
		public const System.Int32 TMT_SMCAPTIONBARHEIGHT = 1207;
		public const System.Int32 TMT_SMCAPTIONBARWIDTH = 1206;
		public const System.Int32 TMT_SOURCEGROW = 2212;
		public const System.Int32 TMT_SOURCESHRINK = 2213;
		public const System.Int32 TMT_STATUSFONT = 804;
		public const System.Int32 TMT_STOCKIMAGEFILE = 3007;
		public const System.Int32 TMT_STRING = 201;
		public const System.Int32 TMT_TEXT = 3201;
		public const System.Int32 TMT_TEXTBORDERCOLOR = 3817;
		public const System.Int32 TMT_TEXTBORDERSIZE = 2414;
		public const System.Int32 TMT_TEXTCOLOR = 3803;
		public const System.Int32 TMT_TEXTSHADOWCOLOR = 3818;
		public const System.Int32 TMT_TEXTSHADOWOFFSET = 3402;
		public const System.Int32 TMT_TEXTSHADOWTYPE = 4010;
		public const System.Int32 TMT_TOCOLOR1 = 2006;
		public const System.Int32 TMT_TOCOLOR2 = 2007;
		public const System.Int32 TMT_TOCOLOR3 = 2008;
		public const System.Int32 TMT_TOCOLOR4 = 2009;
		public const System.Int32 TMT_TOCOLOR5 = 2010;
		public const System.Int32 TMT_TOHUE1 = 1806;
		public const System.Int32 TMT_TOHUE2 = 1807;
		public const System.Int32 TMT_TOHUE3 = 1808;
		public const System.Int32 TMT_TOHUE4 = 1809;
		public const System.Int32 TMT_TOHUE5 = 1810;
		public const System.Int32 TMT_TOOLTIP = 602;
		public const System.Int32 TMT_TRANSPARENT = 2201;
		public const System.Int32 TMT_TRANSPARENTCOLOR = 3809;
		public const System.Int32 TMT_TRUESIZESCALINGTYPE = 4015;
		public const System.Int32 TMT_TRUESIZESTRETCHMARK = 2419;
		public const System.Int32 TMT_UNIFORMSIZING = 2210;
		public const System.Int32 TMT_URL = 606;
		public const System.Int32 TMT_USERPICTURE = 5001;
		public const System.Int32 TMT_VALIGN = 4007;
		public const System.Int32 TMT_VERSION = 607;
		public const System.Int32 TMT_WIDTH = 2416;
		public const System.Int32 TMT_WINDOW = 1606;
		public const System.Int32 TMT_WINDOWFRAME = 1607;
		public const System.Int32 TMT_WINDOWTEXT = 1609;
		public const System.Int32 TMT_XMLNAME = 1402;
		/// <summary>
		/// Part ids 1 and 2.
		/// </summary>
		public const System.Int32 TNP_ANIMBACKGROUND = 2;
		public const System.Int32 TNP_BACKGROUND = 1;
		public const System.Int32 TP_BUTTON = 1;
		public const System.Int32 TP_DROPDOWNBUTTON = 2;
		public const System.Int32 TP_SEPARATOR = 5;
		public const System.Int32 TP_SEPARATORVERT = 6;
		public const System.Int32 TP_SPLITBUTTON = 3;
		public const System.Int32 TP_SPLITBUTTONDROPDOWN = 4;
		public const System.Int32 TREIS_DISABLED = 4;
		public const System.Int32 TREIS_HOT = 2;
		public const System.Int32 TREIS_NORMAL = 1;
		public const System.Int32 TREIS_SELECTED = 3;
		public const System.Int32 TREIS_SELECTEDNOTFOCUS = 5;
		public const System.Int32 TRS_NORMAL = 1;
		public const System.Int32 TRVS_NORMAL = 1;
		/// <summary>
		/// Toolbar states 1 to 6, HOTCHECKED last.
		/// </summary>
		public const System.Int32 TS_CHECKED = 5;
		public const System.Int32 TS_DISABLED = 4;
		public const System.Int32 TS_HOT = 2;
		public const System.Int32 TS_HOTCHECKED = 6;
		public const System.Int32 TS_NORMAL = 1;
		public const System.Int32 TS_PRESSED = 3;
		public const System.Int32 TSS_NORMAL = 1;
		public const System.Int32 TSST_DPI = 2;
		public const System.Int32 TSST_NONE = 0;
		public const System.Int32 TSST_SIZE = 1;
		public const System.Int32 TST_CONTINUOUS = 2;
		public const System.Int32 TST_NONE = 0;
		public const System.Int32 TST_SINGLE = 1;
		public const System.Int32 TSVS_NORMAL = 1;
		public const System.Int32 TTBS_LINK = 2;
		public const System.Int32 TTBS_NORMAL = 1;
		public const System.Int32 TTCS_HOT = 2;
		public const System.Int32 TTCS_NORMAL = 1;
		public const System.Int32 TTCS_PRESSED = 3;
		/// <summary>
		/// Like TIS above, these run NORMAL 1, HOT 2, SELECTED 3, DISABLED 4, FOCUSED 5.
		/// </summary>
		public const System.Int32 TTIBES_DISABLED = 4;
		public const System.Int32 TTIBES_FOCUSED = 5;
		public const System.Int32 TTIBES_HOT = 2;
		public const System.Int32 TTIBES_NORMAL = 1;
		public const System.Int32 TTIBES_SELECTED = 3;
		public const System.Int32 TTILES_DISABLED = 4;
		public const System.Int32 TTILES_FOCUSED = 5;
		public const System.Int32 TTILES_HOT = 2;
		public const System.Int32 TTILES_NORMAL = 1;
		public const System.Int32 TTILES_SELECTED = 3;
		public const System.Int32 TTIRES_DISABLED = 4;
		public const System.Int32 TTIRES_FOCUSED = 5;
		public const System.Int32 TTIRES_HOT = 2;
		public const System.Int32 TTIRES_NORMAL = 1;
		public const System.Int32 TTIRES_SELECTED = 3;
		public const System.Int32 TTIS_DISABLED = 4;
		public const System.Int32 TTIS_FOCUSED = 5;
		public const System.Int32 TTIS_HOT = 2;
		public const System.Int32 TTIS_NORMAL = 1;
		public const System.Int32 TTIS_SELECTED = 3;
		public const System.Int32 TTP_BALLOON = 3;
		public const System.Int32 TTP_BALLOONTITLE = 4;
		public const System.Int32 TTP_CLOSE = 5;
		public const System.Int32 TTP_STANDARD = 1;
		public const System.Int32 TTP_STANDARDTITLE = 2;
		public const System.Int32 TTSS_LINK = 2;
		public const System.Int32 TTSS_NORMAL = 1;
		/// <summary>
		/// Order differs from the TIS-style groups: here FOCUSED is 4 and DISABLED 5, so a state
		/// number is read by its own group.
		/// </summary>
		public const System.Int32 TUBS_DISABLED = 5;
		public const System.Int32 TUBS_FOCUSED = 4;
		public const System.Int32 TUBS_HOT = 2;
		public const System.Int32 TUBS_NORMAL = 1;
		public const System.Int32 TUBS_PRESSED = 3;
		public const System.Int32 TUS_DISABLED = 5;
		public const System.Int32 TUS_FOCUSED = 4;
		public const System.Int32 TUS_HOT = 2;
		public const System.Int32 TUS_NORMAL = 1;
		public const System.Int32 TUS_PRESSED = 3;
		public const System.Int32 TUTS_DISABLED = 5;
		public const System.Int32 TUTS_FOCUSED = 4;
		public const System.Int32 TUTS_HOT = 2;
		public const System.Int32 TUTS_NORMAL = 1;
		public const System.Int32 TUTS_PRESSED = 3;
		public const System.Int32 TUVLS_DISABLED = 5;
		public const System.Int32 TUVLS_FOCUSED = 4;
		public const System.Int32 TUVLS_HOT = 2;
		public const System.Int32 TUVLS_NORMAL = 1;
		public const System.Int32 TUVLS_PRESSED = 3;
		public const System.Int32 TUVRS_DISABLED = 5;
		public const System.Int32 TUVRS_FOCUSED = 4;
		public const System.Int32 TUVRS_HOT = 2;
		public const System.Int32 TUVRS_NORMAL = 1;
		public const System.Int32 TUVRS_PRESSED = 3;
		public const System.Int32 TUVS_DISABLED = 5;
		public const System.Int32 TUVS_FOCUSED = 4;
		public const System.Int32 TUVS_HOT = 2;
		public const System.Int32 TUVS_NORMAL = 1;
		public const System.Int32 TUVS_PRESSED = 3;
		public const System.Int32 TVP_BRANCH = 3;
		public const System.Int32 TVP_GLYPH = 2;
		public const System.Int32 TVP_TREEITEM = 1;
		public const System.Int32 UPHZS_DISABLED = 4;
		public const System.Int32 UPHZS_HOT = 2;
		public const System.Int32 UPHZS_NORMAL = 1;
		public const System.Int32 UPHZS_PRESSED = 3;
		public const System.Int32 UPS_DISABLED = 4;
		public const System.Int32 UPS_HOT = 2;
		public const System.Int32 UPS_NORMAL = 1;
		public const System.Int32 UPS_PRESSED = 3;
		/// <summary>
		/// Vertical alignment 0-based: TOP 0, CENTER 1, BOTTOM 2.
		/// </summary>
		public const System.Int32 VA_BOTTOM = 2;
		public const System.Int32 VA_CENTER = 1;
		public const System.Int32 VA_TOP = 0;
		public const System.Int32 VSS_DISABLED = 4;
		public const System.Int32 VSS_HOT = 2;
		public const System.Int32 VSS_NORMAL = 1;
		public const System.Int32 VSS_PUSHED = 3;
		public const System.Int32 VTS_DISABLED = 4;
		public const System.Int32 VTS_HOT = 2;
		public const System.Int32 VTS_NORMAL = 1;
		public const System.Int32 VTS_PUSHED = 3;
		/// <summary>
		/// Window part ids fill 1 to 37 with no gap and no repeat, listed by name rather than by
		/// number.
		/// </summary>
		public const System.Int32 WP_CAPTION = 1;
		public const System.Int32 WP_CAPTIONSIZINGTEMPLATE = 30;
		public const System.Int32 WP_CLOSEBUTTON = 18;
		public const System.Int32 WP_DIALOG = 29;
		public const System.Int32 WP_FRAMEBOTTOM = 9;
		public const System.Int32 WP_FRAMEBOTTOMSIZINGTEMPLATE = 36;
		public const System.Int32 WP_FRAMELEFT = 7;
		public const System.Int32 WP_FRAMELEFTSIZINGTEMPLATE = 32;
		public const System.Int32 WP_FRAMERIGHT = 8;
		public const System.Int32 WP_FRAMERIGHTSIZINGTEMPLATE = 34;
		public const System.Int32 WP_HELPBUTTON = 23;
		public const System.Int32 WP_HORZSCROLL = 25;
		public const System.Int32 WP_HORZTHUMB = 26;
		public const System.Int32 WP_MAXBUTTON = 17;
		public const System.Int32 WP_MAXCAPTION = 5;
		public const System.Int32 WP_MDICLOSEBUTTON = 20;
		public const System.Int32 WP_MDIHELPBUTTON = 24;
		public const System.Int32 WP_MDIMINBUTTON = 16;
		public const System.Int32 WP_MDIRESTOREBUTTON = 22;
		public const System.Int32 WP_MDISYSBUTTON = 14;
		public const System.Int32 WP_MINBUTTON = 15;
		public const System.Int32 WP_MINCAPTION = 3;
		public const System.Int32 WP_RESTOREBUTTON = 21;
		public const System.Int32 WP_SMALLCAPTION = 2;
		public const System.Int32 WP_SMALLCAPTIONSIZINGTEMPLATE = 31;
		public const System.Int32 WP_SMALLCLOSEBUTTON = 19;
		public const System.Int32 WP_SMALLFRAMEBOTTOM = 12;
		public const System.Int32 WP_SMALLFRAMEBOTTOMSIZINGTEMPLATE = 37;
		public const System.Int32 WP_SMALLFRAMELEFT = 10;
		public const System.Int32 WP_SMALLFRAMELEFTSIZINGTEMPLATE = 33;
		public const System.Int32 WP_SMALLFRAMERIGHT = 11;
		public const System.Int32 WP_SMALLFRAMERIGHTSIZINGTEMPLATE = 35;
		public const System.Int32 WP_SMALLMAXCAPTION = 6;
		public const System.Int32 WP_SMALLMINCAPTION = 4;
		public const System.Int32 WP_SYSBUTTON = 13;
		public const System.Int32 WP_VERTSCROLL = 27;
		public const System.Int32 WP_VERTTHUMB = 28;
		#endregion

		#region External Prototypes
		/// <summary>
		/// Binds PointInRect to the USER32 export PtInRect; ExactSpelling makes the runtime look up
		/// exactly that name with no A or W suffix, and no string is passed, so CharSet.Auto has no
		/// effect. The pointer parameter makes the method unsafe: callers need an unsafe context
		/// and a _winRECT whose address stays fixed during the call. The bool return uses the
		/// default 4-byte BOOL marshalling, nonzero meaning true. SetLastError lets the caller read
		/// the error via Marshal.GetLastWin32Error, and SuppressUnmanagedCodeSecurity drops the
		/// runtime's unmanaged-code permission stack walk.
		/// </summary>
		[DllImport("USER32", EntryPoint = "PtInRect", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
		[SuppressUnmanagedCodeSecurity]
		public static extern unsafe bool PointInRect(_winRECT* srcArea, int iX, int iY);
		#endregion

		/// <summary>
		/// Static callback slots; without an initializer each one is null until assigned, and every
		/// user of Functions shares the same reference.
		/// </summary>
		internal static bInserterEventHandlerProcDelegate InserterHandlerProc;
		internal static bMoverEventHandlerProcDelegate MoverHandlerProc;
		internal static bMoverInfoEventHandlerProcDelegate MoverInfoHandlerProc;
		internal static bResizeInfoEventHandlerProcDelegate ResizeInfoHandlerProc;
		/// <summary>
		/// Null until set, like the other callback slots; callers have to check for null before
		/// invoking it.
		/// </summary>
		internal static __bEventHandlerProcDelegate EventHandlerProc;
		/// <summary>
		/// Null until assigned; one array shared by all users of the class.
		/// </summary>
		internal static __Array DataArray;
		/// <summary>
		/// Raw pointer held in a static field, so reading or writing it needs an unsafe context; it
		/// starts as null.
		/// </summary>
		internal static unsafe void* AlphaBlendProc;
		/// <summary>
		/// Callback slot of the bbmp delegate type, null until assigned.
		/// </summary>
		internal static bbmpDrawStateProcDelegate DrawStateProc;
		/// <summary>
		/// Starts at 0, a number none of the BOS_VERSION_* constants uses (they are -1 and 1 to 9),
		/// so 0 stays distinct from every one of them.
		/// </summary>
		internal static int OsVersionCache;
		/// <summary>
		/// Second draw-state slot, of the bico delegate type rather than the bbmp one, so the two
		/// cannot hold the same delegate instance.
		/// </summary>
		internal static bicoDrawStateProcDelegate DrawStateProc2;
	}
}

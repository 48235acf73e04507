// The constructors (VO Init) that 009's windows and controls lack, with the controls their methods use, and the tab pages'
// button actions (psh1..psh6, whose captions dlgEMail.SelectButtons sets per tab) and dlgEMail.Send, which the pages call.
using System;
using XSharp;
using XSharp.Internal;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

// Helfer der Konstruktoren: Argument nIndex oder NIL, das HyperLabel (Name, Beschriftung) eines Controls, Punkt und Größe.
internal static class Dialoghilfe
{
	/// <summary>
	/// Returns NIL instead of throwing when a constructor gets fewer arguments than it reads. For
	/// example, with args of length 1 and nIndex 2 the result is NIL, and with null args every
	/// index gives NIL.
	/// </summary>
	internal static __Usual Argument(__Usual[] args, int nIndex) => args != null && args.Length > nIndex ? args[nIndex] : __Usual._NIL;
	/// <summary>
	/// The control's name becomes a symbol and the caption defaults to an empty string, so a label
	/// without a caption carries only the name.
	/// </summary>
	internal static HyperLabel Bezeichnung(string cName, string cBeschriftung = "") => new HyperLabel(new __Symbol(cName), cBeschriftung);
	internal static Point Punkt(int x, int y) => new Point(x, y);
	internal static Dimension Groesse(int nBreite, int nHoehe) => new Dimension(nBreite, nHoehe);
}

public partial class dlgSizeable
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgSizeable(params __Usual[] args) : base(args)
	{
		// Starts each sizeable dialog with an empty dynamic-control array rather than NIL.
		_aDynControl = new __Array();
	}
}

/// <summary>The main window: the tab control with the pages, six push buttons whose meaning each tab sets, Schließen, a "sending" text.</summary>
public partial class dlgEMail_vo
{
	/// <summary>
	/// Only the owner is taken from args. The resource ID is always the symbol dlgEMail and the
	/// dialog is always modeless, whatever the caller passes as xResourceID and lModal.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgEMail_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), new __Symbol("dlgEMail"), false)
	{
		Caption = App.Mail.Functions.IDC_Caption;
		// 800 by 560 fits the layout below: the tab control spans x 8 to 668, and the button
		// column spans x 680 to 790.
		Size = Dialoghilfe.Groesse(800, 560);
		// The tab control's bottom edge is at y 528 (8 + 520), which the Schließen button lines up
		// with.
		oDCtabControl = new tabStandard(this, Dialoghilfe.Bezeichnung("tabControl"), Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(660, 520), 0);
		// The six buttons step down by 32 pixels (y 8, 40, 72, 104, 136, 168), each 24 high,
		// leaving an 8-pixel gap between them.
		oCCpsh1 = new PushButton(this, Dialoghilfe.Bezeichnung("psh1"), Dialoghilfe.Punkt(680, 8), Dialoghilfe.Groesse(110, 24), "");
		oCCpsh2 = new PushButton(this, Dialoghilfe.Bezeichnung("psh2"), Dialoghilfe.Punkt(680, 40), Dialoghilfe.Groesse(110, 24), "");
		oCCpsh3 = new PushButton(this, Dialoghilfe.Bezeichnung("psh3"), Dialoghilfe.Punkt(680, 72), Dialoghilfe.Groesse(110, 24), "");
		oCCpsh4 = new PushButton(this, Dialoghilfe.Bezeichnung("psh4"), Dialoghilfe.Punkt(680, 104), Dialoghilfe.Groesse(110, 24), "");
		oCCpsh5 = new PushButton(this, Dialoghilfe.Bezeichnung("psh5"), Dialoghilfe.Punkt(680, 136), Dialoghilfe.Groesse(110, 24), "");
		oCCpsh6 = new PushButton(this, Dialoghilfe.Bezeichnung("psh6"), Dialoghilfe.Punkt(680, 168), Dialoghilfe.Groesse(110, 24), "");
		// At y 504 with height 24, this button ends at 528, the same bottom edge as the tab
		// control.
		oCCpshSchliessen = new PushButton(this, Dialoghilfe.Bezeichnung("pshSchliessen", "S&chließen"), Dialoghilfe.Punkt(680, 504), Dialoghilfe.Groesse(110, 24), "S&chließen");
		// Sits below the sixth button, which ends at 192. It is hidden at construction, so it
		// shows only when other code calls Show on it.
		oDCtxtSending = new txtStandard(this, Dialoghilfe.Bezeichnung("txtSending"), Dialoghilfe.Punkt(680, 200), Dialoghilfe.Groesse(110, 60), "");
		oDCtxtSending.Hide();
		// The menu is attached last, after every control has been created.
		Menu = new menEMail_vo();
	}
}

/// <summary>The explorer's menu (menEMail_vo): Fenster with the tabs 1-10 (tab1..tab10), mark all (Strg+A), close; Web.</summary>
public class menEMail_vo : VO.Menu
{
	[ClipperCallingConvention(new string[] { })]
	public menEMail_vo(params __Usual[] args) : base(args)
	{
		// The Fenster submenu is filled completely before it is appended to this menu. Its items
		// are registered through the plain VO.Menu, not through this class's override.
		var oFenster = new VO.Menu();
		for (int i = 1; i <= 10; i++)
		{
			// The tab item IDs are consecutive from the Fenster__1a3 base ID: tab1 gets the base
			// and tab10 gets the base + 9. The caption digit is i % 10, so tab 3 reads "Lasche &3"
			// and tab 10 reads "Lasche &0", which gives each tab a one-key hotkey.
			oFenster.RegisterItem(App.Mail.Functions.IDM_menEMail_vo_Fenster__1a3_ID + i - 1, Dialoghilfe.Bezeichnung("tab" + i, "Lasche &" + (i % 10)));
		}
		// The tab character splits the caption, so Windows menus show "Strg+A" right-aligned as
		// the shortcut text.
		oFenster.RegisterItem(App.Mail.Functions.IDM_menEMail_vo_Fenster_Alle_Einträge_markieren_ID, Dialoghilfe.Bezeichnung("StrgA", "&Alle Einträge markieren\tStrg+A"));
		oFenster.RegisterItem(App.Mail.Functions.IDM_menEMail_vo_Fenster_Schließen_ID, Dialoghilfe.Bezeichnung("pshSchliessen", "&Schließen"));
		// Appending adds the submenu under the Fenster ID.
		AppendItem(App.Mail.Functions.IDM_menEMail_vo_Fenster_ID, oFenster);
		// This registration then gives that top-level item its label. Because that item is a
		// direct item of this menu, the override below passes it to base.RegisterItem.
		RegisterItem(App.Mail.Functions.IDM_menEMail_vo_Fenster_ID, Dialoghilfe.Bezeichnung("Fenster", "&Fenster"));
	}

	/// <summary>
	/// Walks the menu tree depth-first: it yields each item first and then everything in that
	/// item's submenu. For this menu the order is Fenster, then tab1..tab10, StrgA and
	/// pshSchliessen.
	/// </summary>
	private System.Collections.Generic.IEnumerable<MenuItem> All(VO.Menu m)
	{
		foreach (MenuItem i in m.__Items)
		{
			yield return i;
			// It recurses only into submenus that are VO.Menu objects; other submenu values are
			// yielded as items but not walked.
			if (i.SubMenu is VO.Menu s) foreach (MenuItem x in All(s)) yield return x;
		}
	}

	/// <summary>VO's list of the registered items: {nID, oHyperLabel} each (brirevex MenuGetID searches it).</summary>
	public virtual __Array Items
	{
		get
		{
			// The array is built fresh on each read, so later register or unregister calls show up
			// the next time it is read.
			var a = new __Array();
			// Items whose HyperLabel is null are left out, so an unregistered item drops out of
			// this list until it is registered again. The order follows the depth-first walk.
			foreach (MenuItem i in All(this)) if (i.HyperLabel != null) a.Add(new __Array(new __Usual[] { i.ID, i.HyperLabel }));
			return a;
		}
	}

	/// <summary>Forgets an item's HyperLabel (SetTabFunctionkeys registers it again with the tab's caption).</summary>
	[ClipperCallingConvention(new string[] { "nItemID" })]
	public virtual __Usual UnregisterItem(params __Usual[] args)
	{
		int id = (int)Dialoghilfe.Argument(args, 0);
		// Clears the label on every item with this ID at any depth, not just the first one. It
		// returns true even when no item matched.
		foreach (MenuItem i in All(this)) if (i.ID == id) i.HyperLabel = null;
		return true;
	}

	[ClipperCallingConvention(new string[] { "nItemID", "oHyperLabel", "hParentMenu", "nPosition" })]
	public override __Usual RegisterItem(params __Usual[] args)
	{
		// Only the ID argument is read here. The hParentMenu and nPosition arguments are passed on
		// untouched only when the call falls through to base.
		int id = (int)Dialoghilfe.Argument(args, 0);
		foreach (MenuItem i in All(this))
		{
			// It handles only items nested in a submenu, since items held directly in this menu's
			// __Items are excluded. The first nested match wins, and its label is replaced in
			// place.
			if (i.ID == id && !ReferenceEquals(i, null) && !__Items.Contains(i))
			{
				// If the second argument is not a HyperLabel, the as-cast yields null. The item
				// then loses its label, keeps its old text, and the call still returns true.
				i.HyperLabel = __Usual.ToObject(Dialoghilfe.Argument(args, 1)) as HyperLabel;
				// The visible text follows the new caption, and a null caption becomes an empty
				// text.
				if (i.HyperLabel != null) i.Text = i.HyperLabel.Caption ?? "";
				return true;
			}
		}
		// Top-level items and IDs not found in any submenu go to the VO default registration.
		return base.RegisterItem(args);
	}
}

public partial class dlgEMail
{
	/// <summary>Opens the mail table and the setup, then the tabs; symTab picks the first tab (default the editor), uExtra is its parameter.</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "symTab", "uExtra" })]
	public dlgEMail(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0))
	{
		// Holds the tab symbol and its extra parameter; either is NIL when the caller leaves it
		// out.
		__Usual[] aTab = new __Usual[] { Dialoghilfe.Argument(args, 1), Dialoghilfe.Argument(args, 2) };
		// Any non-symbol value, including NIL or a string, is replaced by the editor tab's symbol.
		if (!aTab[0].IsSymbol)
		{
			aTab[0] = ResourceSymbols._dlgemail_email;
		}
		// The folder names are in the order of the MODUS codes the folder pages pass to their
		// base: Postausgang "0", Gesendet "1", Gelöscht "2", Entwürfe "3".
		_aMode = new __Array(new __Usual[] { "Postausgang", "Gesendet", "Gelöscht", "Entwürfe" });
		_aAdressen = new __Array();
		// Seven flags, all starting as false.
		_aSendBtn = new __Array(new __Usual[] { false, false, false, false, false, false, false });
		_cEmailAn = "";
		_cAdresse = "";
		_lNew = true;
		// The order is: open the mail table, create the setup object with this window as its
		// argument and read its ini, apply the tab parameters, then create the tabs and finally
		// the system menu.
		OpenServer();
		_oSetup = new EMailSetup(new __Usual(this));
		_oSetup.ReadIni();
		SetupParameters(aTab);
		// The cast cannot fail, because the check above guarantees that aTab[0] is a symbol.
		CreateTabs((__Symbol)aTab[0]);
		CreateSystemMenu();
	}

	/// <summary>Sends the mails with these bookmarks (the outbox list's values, the editor's saved mail); each sent mail moves to "Gesendet".</summary>
	[ClipperCallingConvention(new string[] { "aRecNos" })]
	public virtual __Usual Send(params __Usual[] args)
	{
		// A missing or non-array argument gives an empty list. Nothing is sent, but the controls
		// are still toggled, the list views are deleted, and the result is true.
		__Array aRecNos = Dialoghilfe.Argument(args, 0).IsArray ? (__Array)Dialoghilfe.Argument(args, 0) : new __Array();
		// Stays true unless a mail fails to send or to lock. Bookmarks that land on EoF are
		// skipped without counting as a failure.
		bool lAll = true;
		// The sending controls are switched off for the whole loop. The finally block switches
		// them back on even if sendMail or the table throws.
		EnableSendingControls(false);
		try
		{
			for (int i = 0; i < aRecNos.Length; i++)
			{
				_oDbEmails.BookMark = aRecNos[i];
				// A bookmark that finds no record leaves the table at EoF. That entry is skipped
				// and lAll is left as it is.
				if ((bool)_oDbEmails.EoF)
				{
					continue;
				}
				// The lock is tried only after sendMail succeeded. If the lock then fails, the
				// record keeps its mode and date, and lAll becomes false.
				if ((bool)sendMail() && (bool)_oDbEmails.NetRLock())
				{
					// Mode "1" is the Gesendet folder's code. The date and time record when the
					// mail was sent.
					_oDbEmails.FIELDPUT(ResourceSymbols._modus, "1");
					_oDbEmails.FIELDPUT(ResourceSymbols._send_am, RT.Today());
					_oDbEmails.FIELDPUT(ResourceSymbols._send_um, Core.Time());
					// The changes are committed while the lock is still held, and only then
					// released.
					_oDbEmails.Commit();
					_oDbEmails.UnLock();
				}
				else
				{
					lAll = false;
				}
			}
		}
		finally
		{
			EnableSendingControls(true);
		}
		// Runs only when the loop finished without an exception, because it sits outside the
		// finally block. For example, three bookmarks where one hits EoF, one is sent, and one
		// fails to send return false.
		DeleteListViews();
		return lAll;
	}
}

public partial class dlgEMail_EMail_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgEMail_EMail_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), new __Symbol("dlgEMail_EMail"), false)
	{
		Caption = "E-Mail";
		// The rows step by 24 pixels (y 8, 32, 56, 80, 104). Labels start at x 8, fields at x 90,
		// and the "..." buttons at x 546.
		oDCtxtAn = new txtStandard(this, Dialoghilfe.Bezeichnung("txtAn"), Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(80, 20), "&An:");
		oDCAN = new sleStandard(this, Dialoghilfe.Bezeichnung("AN"), Dialoghilfe.Punkt(90, 8), Dialoghilfe.Groesse(450, 20));
		oCCpshAn = new pshStandard(this, Dialoghilfe.Bezeichnung("pshAn"), Dialoghilfe.Punkt(546, 8), Dialoghilfe.Groesse(30, 20), "...");
		oDCtxtCC = new txtStandard(this, Dialoghilfe.Bezeichnung("txtCC"), Dialoghilfe.Punkt(8, 32), Dialoghilfe.Groesse(80, 20), "&CC:");
		oDCCC = new sleStandard(this, Dialoghilfe.Bezeichnung("CC"), Dialoghilfe.Punkt(90, 32), Dialoghilfe.Groesse(450, 20));
		oCCpshCC = new pshStandard(this, Dialoghilfe.Bezeichnung("pshCC"), Dialoghilfe.Punkt(546, 32), Dialoghilfe.Groesse(30, 20), "...");
		oDCtxtBCC = new txtStandard(this, Dialoghilfe.Bezeichnung("txtBCC"), Dialoghilfe.Punkt(8, 56), Dialoghilfe.Groesse(80, 20), "&BCC:");
		oDCBCC = new sleStandard(this, Dialoghilfe.Bezeichnung("BCC"), Dialoghilfe.Punkt(90, 56), Dialoghilfe.Groesse(450, 20));
		oCCpshBCC = new pshStandard(this, Dialoghilfe.Bezeichnung("pshBCC"), Dialoghilfe.Punkt(546, 56), Dialoghilfe.Groesse(30, 20), "...");
		oDCtxtBetreff = new txtStandard(this, Dialoghilfe.Bezeichnung("txtBetreff"), Dialoghilfe.Punkt(8, 80), Dialoghilfe.Groesse(80, 20), "Be&treff:");
		// The subject has no button, so its field is 486 wide and ends at 576 (90 + 486), the same
		// right edge as the buttons (546 + 30).
		oDCBETREFF = new sleStandard(this, Dialoghilfe.Bezeichnung("BETREFF"), Dialoghilfe.Punkt(90, 80), Dialoghilfe.Groesse(486, 20));
		oDCtxtEinfuegen = new txtStandard(this, Dialoghilfe.Bezeichnung("txtEinfuegen"), Dialoghilfe.Punkt(8, 104), Dialoghilfe.Groesse(80, 20), "Anhan&g:");
		oDCEINFUEGEN = new sleStandard(this, Dialoghilfe.Bezeichnung("EINFUEGEN"), Dialoghilfe.Punkt(90, 104), Dialoghilfe.Groesse(450, 20));
		oCCpshEinfuegen = new pshStandard(this, Dialoghilfe.Bezeichnung("pshEinfuegen"), Dialoghilfe.Punkt(546, 104), Dialoghilfe.Groesse(30, 20), "...");
		oDCchkHtml = new chkStandard(this, Dialoghilfe.Bezeichnung("chkHtml"), Dialoghilfe.Punkt(90, 128), Dialoghilfe.Groesse(80, 20), "&HTML");
		oDCchkZip = new chkStandard(this, Dialoghilfe.Bezeichnung("chkZip"), Dialoghilfe.Punkt(180, 128), Dialoghilfe.Groesse(80, 20), "&Zippen");
		oDCtxtSize = new txtStandard(this, Dialoghilfe.Bezeichnung("txtSize"), Dialoghilfe.Punkt(270, 128), Dialoghilfe.Groesse(200, 20), "");
		oDCtxtModus = new txtStandard(this, Dialoghilfe.Bezeichnung("txtModus"), Dialoghilfe.Punkt(476, 128), Dialoghilfe.Groesse(160, 20), "");
		// The body spans y 152 to 452, and the status row starts 6 pixels below it at 458.
		oDCBODY = new rtfEmail(this, Dialoghilfe.Bezeichnung("BODY"), Dialoghilfe.Punkt(8, 152), Dialoghilfe.Groesse(628, 300));
		oDCtxtEmails = new txtStandard(this, Dialoghilfe.Bezeichnung("txtEmails"), Dialoghilfe.Punkt(8, 458), Dialoghilfe.Groesse(300, 20), "");
		// The bar ends at x 636 (316 + 320), the same right edge as the body (8 + 628).
		oDCbarEmails = new ProgressBar(this, Dialoghilfe.Bezeichnung("barEmails"), Dialoghilfe.Punkt(316, 458), Dialoghilfe.Groesse(320, 20));
	}
}

public partial class dlgEMail_EMail
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_EMail(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0))
	{
		// A new editor page starts with its feedback hidden and its fields emptied.
		FeedbackHide();
		Empty();
	}

	public virtual void psh1() => SaveAndNew();      // Speichern (in den Postausgang)
	public virtual void psh2() => NewEmail();        // Abbrechen
	public virtual void psh3() => SaveAndSend();     // Senden
}

public partial class dlgEMail_ListRtf_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgEMail_ListRtf_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), new __Symbol("dlgEMail_ListRtf"), false)
	{
		// The list fills y 8 to 208, the status row sits at y 212, and the mail text fills y 236
		// to 476.
		oDClivEmails = new livEMail(this, Dialoghilfe.Bezeichnung("livEmails"), Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(628, 200), 0);
		oDCtxtEmails = new txtStandard(this, Dialoghilfe.Bezeichnung("txtEmails"), Dialoghilfe.Punkt(8, 212), Dialoghilfe.Groesse(300, 20), "");
		oDCbarEmails = new ProgressBar(this, Dialoghilfe.Bezeichnung("barEmails"), Dialoghilfe.Punkt(316, 212), Dialoghilfe.Groesse(320, 20));
		oDCrtfEMail = new rtfEmail(this, Dialoghilfe.Bezeichnung("rtfEMail"), Dialoghilfe.Punkt(8, 236), Dialoghilfe.Groesse(628, 240));
		// The mail text is shown only for reading; changes go through the editor tab.
		oDCrtfEMail.ReadOnly = true;
	}
}

/// <summary>A mail folder: the mails whose MODUS is _cMode ("" = all) in a list, the selected one's text below.</summary>
public partial class dlgEMail_ListRtf
{
	[ClipperCallingConvention(new string[] { "oOwner", "cMode" })]
	public dlgEMail_ListRtf(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0))
	{
		// A missing or non-string cMode becomes an empty string, so such a page lists every mail.
		_cMode = Dialoghilfe.Argument(args, 1).IsString ? (string)Dialoghilfe.Argument(args, 1) : "";
		// The mode is assigned before CreateListView is called.
		CreateListView();
		FeedbackHide();
	}

	/// <summary>
	/// Every folder page below inherits this psh1 for Bearbeiten. Each page adds only psh2 onward.
	/// </summary>
	public virtual void psh1() => EditSelectedListViewItem();   // Bearbeiten
}

public partial class dlgEMail_Postausgang
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_Postausgang(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "0") { Caption = "Postausgang"; }
	public virtual void psh2() => SendMarkedItems();
	public virtual void psh3() => SendAllItems();
	public virtual void psh4() => MoveItem("2");
	public virtual void psh5() => MoveItem("3");
}

public partial class dlgEMail_Gesendet
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_Gesendet(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "1") { Caption = "Gesendet"; }
	public virtual void psh2() => MoveItem("0");
	public virtual void psh3() => MoveItem("2");
	public virtual void psh4() => MoveItem("3");
}

public partial class dlgEMail_Geloescht
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_Geloescht(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "2") { Caption = "Gelöscht"; }
	public virtual void psh2() => DeleteSelected();
	public virtual void psh3() => MoveItem("0");
	public virtual void psh4() => MoveItem("3");
}

public partial class dlgEMail_Entwuerfe
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_Entwuerfe(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), "3") { Caption = "Entwürfe"; }
	public virtual void psh2() => MoveItem("0");
	public virtual void psh3() => MoveItem("2");
}

public partial class dlgEMail_Setup_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgEMail_Setup_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), new __Symbol("dlgEMail_Setup"), false)
	{
		Caption = "Setup";
		// The two sending methods sit side by side in one group; the group's value is set by
		// FillUsing at the end of the constructor.
		oDCgrpMailMethod = new RadioButtonGroup(this, Dialoghilfe.Bezeichnung("grpMailMethod"), Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(620, 50), "Versand");
		oCCrdbDirekt = new RadioButton(this, Dialoghilfe.Bezeichnung("rdbDirekt"), Dialoghilfe.Punkt(16, 28), Dialoghilfe.Groesse(200, 20), "&Direkt (SMTP)");
		oCCrdbMapi = new RadioButton(this, Dialoghilfe.Bezeichnung("rdbMapi"), Dialoghilfe.Punkt(230, 28), Dialoghilfe.Groesse(200, 20), "&MAPI (Outlook)");
		oDCtxtName = new txtStandard(this, Dialoghilfe.Bezeichnung("txtName"), Dialoghilfe.Punkt(8, 68), Dialoghilfe.Groesse(140, 20), "&Name:");
		oDCsleName = new sleStandard(this, Dialoghilfe.Bezeichnung("sleName"), Dialoghilfe.Punkt(150, 68), Dialoghilfe.Groesse(300, 20));
		oDCtxtEmail = new txtStandard(this, Dialoghilfe.Bezeichnung("txtEmail"), Dialoghilfe.Punkt(8, 92), Dialoghilfe.Groesse(140, 20), "&E-Mail-Adresse:");
		oDCsleEmail = new sleStandard(this, Dialoghilfe.Bezeichnung("sleEmail"), Dialoghilfe.Punkt(150, 92), Dialoghilfe.Groesse(300, 20));
		oDCtxtServer = new txtStandard(this, Dialoghilfe.Bezeichnung("txtServer"), Dialoghilfe.Punkt(8, 116), Dialoghilfe.Groesse(140, 20), "SMTP-&Server:");
		oDCsleServer = new sleStandard(this, Dialoghilfe.Bezeichnung("sleServer"), Dialoghilfe.Punkt(150, 116), Dialoghilfe.Groesse(300, 20));
		oDCtxtServer1 = new txtStandard(this, Dialoghilfe.Bezeichnung("txtServer1"), Dialoghilfe.Punkt(460, 116), Dialoghilfe.Groesse(40, 20), "&Port:");
		oDCslePort = new sleStandard(this, Dialoghilfe.Bezeichnung("slePort"), Dialoghilfe.Punkt(500, 116), Dialoghilfe.Groesse(60, 20));
		// The login box spans y 144 to 294. It holds the user name, the password, the encryption
		// group and the protocol checkbox.
		oDCGroupBox1 = new GroupBox(this, Dialoghilfe.Bezeichnung("GroupBox1"), Dialoghilfe.Punkt(8, 144), Dialoghilfe.Groesse(620, 150), "Anmeldung");
		oDCtxtMailBenutzer = new txtStandard(this, Dialoghilfe.Bezeichnung("txtMailBenutzer"), Dialoghilfe.Punkt(16, 164), Dialoghilfe.Groesse(130, 20), "&Benutzer:");
		oDCsleMailBenutzer = new sleStandard(this, Dialoghilfe.Bezeichnung("sleMailBenutzer"), Dialoghilfe.Punkt(150, 164), Dialoghilfe.Groesse(300, 20));
		oDCtxtMailPasswort = new txtStandard(this, Dialoghilfe.Bezeichnung("txtMailPasswort"), Dialoghilfe.Punkt(16, 188), Dialoghilfe.Groesse(130, 20), "Pass&wort:");
		oDCsleMailPasswort = new sleStandard(this, Dialoghilfe.Bezeichnung("sleMailPasswort"), Dialoghilfe.Punkt(150, 188), Dialoghilfe.Groesse(300, 20));
		oDCgrpAuthentication = new RadioButtonGroup(this, Dialoghilfe.Bezeichnung("grpAuthentication"), Dialoghilfe.Punkt(16, 212), Dialoghilfe.Groesse(600, 44), "Verschlüsselung");
		oDCFixedText9 = new FixedText(this, Dialoghilfe.Bezeichnung("FixedText9"), Dialoghilfe.Punkt(24, 232), Dialoghilfe.Groesse(0, 0), "");
		oCCrdbNone = new RadioButton(this, Dialoghilfe.Bezeichnung("rdbNone"), Dialoghilfe.Punkt(24, 232), Dialoghilfe.Groesse(120, 20), "&Keine");
		oDCFixedText10 = new FixedText(this, Dialoghilfe.Bezeichnung("FixedText10"), Dialoghilfe.Punkt(150, 232), Dialoghilfe.Groesse(0, 0), "");
		oCCrdbSSL = new RadioButton(this, Dialoghilfe.Bezeichnung("rdbSSL"), Dialoghilfe.Punkt(150, 232), Dialoghilfe.Groesse(120, 20), "SS&L/TLS");
		oDCFixedText11 = new FixedText(this, Dialoghilfe.Bezeichnung("FixedText11"), Dialoghilfe.Punkt(280, 232), Dialoghilfe.Groesse(0, 0), "");
		oCCrdbStartTLS = new RadioButton(this, Dialoghilfe.Bezeichnung("rdbStartTLS"), Dialoghilfe.Punkt(280, 232), Dialoghilfe.Groesse(120, 20), "S&TARTTLS");
		oDCchkLogSMTP = new chkStandard(this, Dialoghilfe.Bezeichnung("chkLogSMTP"), Dialoghilfe.Punkt(16, 264), Dialoghilfe.Groesse(300, 20), "SMTP-&Protokoll schreiben");
		// Placed at y 300, just below the login box.
		oDCFixedText12 = new FixedText(this, Dialoghilfe.Bezeichnung("FixedText12"), Dialoghilfe.Punkt(8, 300), Dialoghilfe.Groesse(620, 20), "Die Einstellungen gelten für alle Arbeitsplätze.");
		// Each radio button is paired with the value the group reports when it is selected:
		// "DIREKT" or "MAPI".
		oDCgrpMailMethod.FillUsing(new __Array(new __Array(oCCrdbDirekt, "DIREKT"), new __Array(oCCrdbMapi, "MAPI")));
		// The group reports the number paired with the selected button: 0, 2 or 3. No button is
		// paired with 1.
		oDCgrpAuthentication.FillUsing(new __Array(new __Array(oCCrdbNone, 0), new __Array(oCCrdbSSL, 2), new __Array(oCCrdbStartTLS, 3)));
	}
}

public partial class dlgEMail_Setup
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_Setup(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0))
	{
		// The dialog's setup work runs straight from the constructor, so the page is filled as
		// soon as it exists.
		Setup();
	}

	public virtual void psh1() => SaveSetup();       // Speichern
	public virtual void psh2() => ReloadSetup();     // Abbrechen
}

public partial class dlgEMail_ListView_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgEMail_ListView_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), new __Symbol("dlgEMail_ListView"), false)
	{
		oDClivItems = new livStandard(this, Dialoghilfe.Bezeichnung("livItems"), Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(628, 460), 0);
	}
}

public partial class dlgEMail_Adressen_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgEMail_Adressen_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), new __Symbol("dlgEMail_Adressen"), false)
	{
		Caption = "Adressen";
		// The list is 30 pixels shorter than in the plain list dialog (430 instead of 460),
		// leaving room for the checkbox at y 446.
		oDClivItems = new livStandard(this, Dialoghilfe.Bezeichnung("livItems"), Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(628, 430), 0);
		oDCchkBody = new chkStandard(this, Dialoghilfe.Bezeichnung("chkBody"), Dialoghilfe.Punkt(8, 446), Dialoghilfe.Groesse(300, 20), "&Text je Empfänger anzeigen");
	}
}

public partial class dlgEMail_Adressen
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_Adressen(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0))
	{
	}

	/// <summary>
	/// psh1 to psh3 mark all addresses, clear all marks, or invert the marks.
	/// </summary>
	public virtual void psh1() => MarkAllItems();
	public virtual void psh2() => UnmarkAllItems();
	public virtual void psh3() => InvertMarks();
}

public partial class dlgProgress_iw_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgProgress_iw_vo(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), new __Symbol("dlgProgress_iw"), false)
	{
		Caption = "Bitte warten...";
		oDCtxtAVI = new FixedText(this, Dialoghilfe.Bezeichnung("txtAVI"), Dialoghilfe.Punkt(8, 8), Dialoghilfe.Groesse(310, 40), "");
		oDCtxtFeedback = new FixedText(this, Dialoghilfe.Bezeichnung("txtFeedback"), Dialoghilfe.Punkt(8, 52), Dialoghilfe.Groesse(310, 18), "");
		oDCtxtPercent = new FixedText(this, Dialoghilfe.Bezeichnung("txtPercent"), Dialoghilfe.Punkt(8, 74), Dialoghilfe.Groesse(60, 18), "");
		oDCbarFeedback = new ProgressBar(this, Dialoghilfe.Bezeichnung("barFeedback"), Dialoghilfe.Punkt(72, 74), Dialoghilfe.Groesse(246, 18));
		// With a range of 0 to 100, a percentage can be given to the bar as its position
		// unchanged.
		oDCbarFeedback.Range = new VO.Range(0, 100);
		// The button sits roughly centred under the 310-wide text: its centre is at 164 (124 +
		// 40), and the text's centre is at 163.
		oCCpshCancel = new PushButton(this, Dialoghilfe.Bezeichnung("pshCancel", "&Abbrechen"), Dialoghilfe.Punkt(124, 100), Dialoghilfe.Groesse(80, 24), "&Abbrechen");
	}
}

/// <summary>The toolbar picture of the rich-text editor (resource BMPTOOLBAR): a plain placeholder.</summary>
public class BMPTOOLBAR : VO.Bitmap
{
	/// <summary>
	/// Any arguments are ignored; the bitmap always loads the BMPTOOLBAR resource.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public BMPTOOLBAR(params __Usual[] args) : base(new __Symbol("BMPTOOLBAR"))
	{
	}
}

/// <summary>The HTML report file: created (opened for writing) with the file spec; odd table rows get the background colour.</summary>
public partial class htmlFile
{
	[ClipperCallingConvention(new string[] { "cFullPath", "cBackground" })]
	public unsafe htmlFile(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0))
	{
		// Any non-string argument, including NIL, gives the default colour. The default string
		// carries its own double quotes, and a caller's string is stored exactly as given.
		_cBackground = Dialoghilfe.Argument(args, 1).IsString ? (string)Dialoghilfe.Argument(args, 1) : "\"#E0E0E0\"";
		// The file is created at FullPath, which the base class builds from the first argument.
		// The returned handle is kept as a raw pointer, which is why the constructor is unsafe.
		_hFile = (void*)Core.FCreate((string)FullPath);
	}
}

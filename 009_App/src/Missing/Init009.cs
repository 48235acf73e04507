// The constructors (VO Init) that 009's windows and controls lack, with the controls their methods use, and the tab pages'
// button actions (psh1..psh6, whose captions dlgEMail.SelectButtons sets per tab) and dlgEMail.Send, which the pages call.
using System;
using XSharp;
using XSharp.Internal;
using VO;
using RT = XSharp.RT.Functions;
using Core = XSharp.Core.Functions;

internal static class Init009
{
	internal static __Usual Arg(__Usual[] args, int i) => args != null && args.Length > i ? args[i] : __Usual._NIL;
	internal static HyperLabel HL(string name, string caption = "") => new HyperLabel(new __Symbol(name), caption);
	internal static Point P(int x, int y) => new Point(x, y);
	internal static Dimension D(int w, int h) => new Dimension(w, h);
}

public partial class dlgSizeable
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgSizeable(params __Usual[] args) : base(args)
	{
		_aDynControl = new __Array();
	}
}

/// <summary>The main window: the tab control with the pages, six push buttons whose meaning each tab sets, Schließen, a "sending" text.</summary>
public partial class dlgEMail_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgEMail_vo(params __Usual[] args) : base(Init009.Arg(args, 0), new __Symbol("dlgEMail"), false)
	{
		Caption = App.Mail.Functions.IDC_Caption;
		Size = Init009.D(800, 560);
		oDCtabControl = new tabStandard(this, Init009.HL("tabControl"), Init009.P(8, 8), Init009.D(660, 520), 0);
		oCCpsh1 = new PushButton(this, Init009.HL("psh1"), Init009.P(680, 8), Init009.D(110, 24), "");
		oCCpsh2 = new PushButton(this, Init009.HL("psh2"), Init009.P(680, 40), Init009.D(110, 24), "");
		oCCpsh3 = new PushButton(this, Init009.HL("psh3"), Init009.P(680, 72), Init009.D(110, 24), "");
		oCCpsh4 = new PushButton(this, Init009.HL("psh4"), Init009.P(680, 104), Init009.D(110, 24), "");
		oCCpsh5 = new PushButton(this, Init009.HL("psh5"), Init009.P(680, 136), Init009.D(110, 24), "");
		oCCpsh6 = new PushButton(this, Init009.HL("psh6"), Init009.P(680, 168), Init009.D(110, 24), "");
		oCCpshSchliessen = new PushButton(this, Init009.HL("pshSchliessen", "S&chließen"), Init009.P(680, 504), Init009.D(110, 24), "S&chließen");
		oDCtxtSending = new txtStandard(this, Init009.HL("txtSending"), Init009.P(680, 200), Init009.D(110, 60), "");
		oDCtxtSending.Hide();
		Menu = new menEMail_vo();
	}
}

/// <summary>The explorer's menu (menEMail_vo): Fenster with the tabs 1-10 (tab1..tab10), mark all (Strg+A), close; Web.</summary>
public class menEMail_vo : VO.Menu
{
	[ClipperCallingConvention(new string[] { })]
	public menEMail_vo(params __Usual[] args) : base(args)
	{
		var oFenster = new VO.Menu();
		for (int i = 1; i <= 10; i++)
		{
			oFenster.RegisterItem(App.Mail.Functions.IDM_menEMail_vo_Fenster__1a3_ID + i - 1, Init009.HL("tab" + i, "Lasche &" + (i % 10)));
		}
		oFenster.RegisterItem(App.Mail.Functions.IDM_menEMail_vo_Fenster_Alle_Einträge_markieren_ID, Init009.HL("StrgA", "&Alle Einträge markieren\tStrg+A"));
		oFenster.RegisterItem(App.Mail.Functions.IDM_menEMail_vo_Fenster_Schließen_ID, Init009.HL("pshSchliessen", "&Schließen"));
		AppendItem(App.Mail.Functions.IDM_menEMail_vo_Fenster_ID, oFenster);
		RegisterItem(App.Mail.Functions.IDM_menEMail_vo_Fenster_ID, Init009.HL("Fenster", "&Fenster"));
	}

	private System.Collections.Generic.IEnumerable<MenuItem> All(VO.Menu m)
	{
		foreach (MenuItem i in m.__Items)
		{
			yield return i;
			if (i.SubMenu is VO.Menu s) foreach (MenuItem x in All(s)) yield return x;
		}
	}

	/// <summary>VO's list of the registered items: {nID, oHyperLabel} each (brirevex MenuGetID searches it).</summary>
	public virtual __Array Items
	{
		get
		{
			var a = new __Array();
			foreach (MenuItem i in All(this)) if (i.HyperLabel != null) a.Add(new __Array(new __Usual[] { i.ID, i.HyperLabel }));
			return a;
		}
	}

	/// <summary>Forgets an item's HyperLabel (SetTabFunctionkeys registers it again with the tab's caption).</summary>
	[ClipperCallingConvention(new string[] { "nItemID" })]
	public virtual __Usual UnregisterItem(params __Usual[] args)
	{
		int id = (int)Init009.Arg(args, 0);
		foreach (MenuItem i in All(this)) if (i.ID == id) i.HyperLabel = null;
		return true;
	}

	[ClipperCallingConvention(new string[] { "nItemID", "oHyperLabel", "hParentMenu", "nPosition" })]
	public override __Usual RegisterItem(params __Usual[] args)
	{
		int id = (int)Init009.Arg(args, 0);
		foreach (MenuItem i in All(this))
		{
			if (i.ID == id && !ReferenceEquals(i, null) && !__Items.Contains(i))
			{
				i.HyperLabel = __Usual.ToObject(Init009.Arg(args, 1)) as HyperLabel;
				if (i.HyperLabel != null) i.Text = i.HyperLabel.Caption ?? "";
				return true;
			}
		}
		return base.RegisterItem(args);
	}
}

public partial class dlgEMail
{
	/// <summary>Opens the mail table and the setup, then the tabs; symTab picks the first tab (default the editor), uExtra is its parameter.</summary>
	[ClipperCallingConvention(new string[] { "oOwner", "symTab", "uExtra" })]
	public dlgEMail(params __Usual[] args) : base(Init009.Arg(args, 0))
	{
		__Usual[] aTab = new __Usual[] { Init009.Arg(args, 1), Init009.Arg(args, 2) };
		if (!aTab[0].IsSymbol)
		{
			aTab[0] = ResourceSymbols._dlgemail_email;
		}
		_aMode = new __Array(new __Usual[] { "Postausgang", "Gesendet", "Gelöscht", "Entwürfe" });
		_aAdressen = new __Array();
		_aSendBtn = new __Array(new __Usual[] { false, false, false, false, false, false, false });
		_cEmailAn = "";
		_cAdresse = "";
		_lNew = true;
		OpenServer();
		_oSetup = new EMailSetup(new __Usual(this));
		_oSetup.ReadIni();
		SetupParameters(aTab);
		CreateTabs((__Symbol)aTab[0]);
		CreateSystemMenu();
	}

	/// <summary>Sends the mails with these bookmarks (the outbox list's values, the editor's saved mail); each sent mail moves to "Gesendet".</summary>
	[ClipperCallingConvention(new string[] { "aRecNos" })]
	public virtual __Usual Send(params __Usual[] args)
	{
		__Array aRecNos = Init009.Arg(args, 0).IsArray ? (__Array)Init009.Arg(args, 0) : new __Array();
		bool lAll = true;
		EnableSendingControls(false);
		try
		{
			for (int i = 0; i < aRecNos.Length; i++)
			{
				_oDbEmails.BookMark = aRecNos[i];
				if ((bool)_oDbEmails.EoF)
				{
					continue;
				}
				if ((bool)sendMail() && (bool)_oDbEmails.NetRLock())
				{
					_oDbEmails.FIELDPUT(ResourceSymbols._modus, "1");
					_oDbEmails.FIELDPUT(ResourceSymbols._send_am, RT.Today());
					_oDbEmails.FIELDPUT(ResourceSymbols._send_um, Core.Time());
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
		DeleteListViews();
		return lAll;
	}
}

public partial class dlgEMail_EMail_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgEMail_EMail_vo(params __Usual[] args) : base(Init009.Arg(args, 0), new __Symbol("dlgEMail_EMail"), false)
	{
		Caption = "E-Mail";
		oDCtxtAn = new txtStandard(this, Init009.HL("txtAn"), Init009.P(8, 8), Init009.D(80, 20), "&An:");
		oDCAN = new sleStandard(this, Init009.HL("AN"), Init009.P(90, 8), Init009.D(450, 20));
		oCCpshAn = new pshStandard(this, Init009.HL("pshAn"), Init009.P(546, 8), Init009.D(30, 20), "...");
		oDCtxtCC = new txtStandard(this, Init009.HL("txtCC"), Init009.P(8, 32), Init009.D(80, 20), "&CC:");
		oDCCC = new sleStandard(this, Init009.HL("CC"), Init009.P(90, 32), Init009.D(450, 20));
		oCCpshCC = new pshStandard(this, Init009.HL("pshCC"), Init009.P(546, 32), Init009.D(30, 20), "...");
		oDCtxtBCC = new txtStandard(this, Init009.HL("txtBCC"), Init009.P(8, 56), Init009.D(80, 20), "&BCC:");
		oDCBCC = new sleStandard(this, Init009.HL("BCC"), Init009.P(90, 56), Init009.D(450, 20));
		oCCpshBCC = new pshStandard(this, Init009.HL("pshBCC"), Init009.P(546, 56), Init009.D(30, 20), "...");
		oDCtxtBetreff = new txtStandard(this, Init009.HL("txtBetreff"), Init009.P(8, 80), Init009.D(80, 20), "Be&treff:");
		oDCBETREFF = new sleStandard(this, Init009.HL("BETREFF"), Init009.P(90, 80), Init009.D(486, 20));
		oDCtxtEinfuegen = new txtStandard(this, Init009.HL("txtEinfuegen"), Init009.P(8, 104), Init009.D(80, 20), "Anhan&g:");
		oDCEINFUEGEN = new sleStandard(this, Init009.HL("EINFUEGEN"), Init009.P(90, 104), Init009.D(450, 20));
		oCCpshEinfuegen = new pshStandard(this, Init009.HL("pshEinfuegen"), Init009.P(546, 104), Init009.D(30, 20), "...");
		oDCchkHtml = new chkStandard(this, Init009.HL("chkHtml"), Init009.P(90, 128), Init009.D(80, 20), "&HTML");
		oDCchkZip = new chkStandard(this, Init009.HL("chkZip"), Init009.P(180, 128), Init009.D(80, 20), "&Zippen");
		oDCtxtSize = new txtStandard(this, Init009.HL("txtSize"), Init009.P(270, 128), Init009.D(200, 20), "");
		oDCtxtModus = new txtStandard(this, Init009.HL("txtModus"), Init009.P(476, 128), Init009.D(160, 20), "");
		oDCBODY = new rtfEmail(this, Init009.HL("BODY"), Init009.P(8, 152), Init009.D(628, 300));
		oDCtxtEmails = new txtStandard(this, Init009.HL("txtEmails"), Init009.P(8, 458), Init009.D(300, 20), "");
		oDCbarEmails = new ProgressBar(this, Init009.HL("barEmails"), Init009.P(316, 458), Init009.D(320, 20));
	}
}

public partial class dlgEMail_EMail
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_EMail(params __Usual[] args) : base(Init009.Arg(args, 0))
	{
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
	public dlgEMail_ListRtf_vo(params __Usual[] args) : base(Init009.Arg(args, 0), new __Symbol("dlgEMail_ListRtf"), false)
	{
		oDClivEmails = new livEMail(this, Init009.HL("livEmails"), Init009.P(8, 8), Init009.D(628, 200), 0);
		oDCtxtEmails = new txtStandard(this, Init009.HL("txtEmails"), Init009.P(8, 212), Init009.D(300, 20), "");
		oDCbarEmails = new ProgressBar(this, Init009.HL("barEmails"), Init009.P(316, 212), Init009.D(320, 20));
		oDCrtfEMail = new rtfEmail(this, Init009.HL("rtfEMail"), Init009.P(8, 236), Init009.D(628, 240));
		oDCrtfEMail.ReadOnly = true;
	}
}

/// <summary>A mail folder: the mails whose MODUS is _cMode ("" = all) in a list, the selected one's text below.</summary>
public partial class dlgEMail_ListRtf
{
	[ClipperCallingConvention(new string[] { "oOwner", "cMode" })]
	public dlgEMail_ListRtf(params __Usual[] args) : base(Init009.Arg(args, 0))
	{
		_cMode = Init009.Arg(args, 1).IsString ? (string)Init009.Arg(args, 1) : "";
		CreateListView();
		FeedbackHide();
	}

	public virtual void psh1() => EditSelectedListViewItem();   // Bearbeiten
}

public partial class dlgEMail_Postausgang
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_Postausgang(params __Usual[] args) : base(Init009.Arg(args, 0), "0") { Caption = "Postausgang"; }
	public virtual void psh2() => SendMarkedItems();
	public virtual void psh3() => SendAllItems();
	public virtual void psh4() => MoveItem("2");
	public virtual void psh5() => MoveItem("3");
}

public partial class dlgEMail_Gesendet
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_Gesendet(params __Usual[] args) : base(Init009.Arg(args, 0), "1") { Caption = "Gesendet"; }
	public virtual void psh2() => MoveItem("0");
	public virtual void psh3() => MoveItem("2");
	public virtual void psh4() => MoveItem("3");
}

public partial class dlgEMail_Geloescht
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_Geloescht(params __Usual[] args) : base(Init009.Arg(args, 0), "2") { Caption = "Gelöscht"; }
	public virtual void psh2() => DeleteSelected();
	public virtual void psh3() => MoveItem("0");
	public virtual void psh4() => MoveItem("3");
}

public partial class dlgEMail_Entwuerfe
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_Entwuerfe(params __Usual[] args) : base(Init009.Arg(args, 0), "3") { Caption = "Entwürfe"; }
	public virtual void psh2() => MoveItem("0");
	public virtual void psh3() => MoveItem("2");
}

public partial class dlgEMail_Setup_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgEMail_Setup_vo(params __Usual[] args) : base(Init009.Arg(args, 0), new __Symbol("dlgEMail_Setup"), false)
	{
		Caption = "Setup";
		oDCgrpMailMethod = new RadioButtonGroup(this, Init009.HL("grpMailMethod"), Init009.P(8, 8), Init009.D(620, 50), "Versand");
		oCCrdbDirekt = new RadioButton(this, Init009.HL("rdbDirekt"), Init009.P(16, 28), Init009.D(200, 20), "&Direkt (SMTP)");
		oCCrdbMapi = new RadioButton(this, Init009.HL("rdbMapi"), Init009.P(230, 28), Init009.D(200, 20), "&MAPI (Outlook)");
		oDCtxtName = new txtStandard(this, Init009.HL("txtName"), Init009.P(8, 68), Init009.D(140, 20), "&Name:");
		oDCsleName = new sleStandard(this, Init009.HL("sleName"), Init009.P(150, 68), Init009.D(300, 20));
		oDCtxtEmail = new txtStandard(this, Init009.HL("txtEmail"), Init009.P(8, 92), Init009.D(140, 20), "&E-Mail-Adresse:");
		oDCsleEmail = new sleStandard(this, Init009.HL("sleEmail"), Init009.P(150, 92), Init009.D(300, 20));
		oDCtxtServer = new txtStandard(this, Init009.HL("txtServer"), Init009.P(8, 116), Init009.D(140, 20), "SMTP-&Server:");
		oDCsleServer = new sleStandard(this, Init009.HL("sleServer"), Init009.P(150, 116), Init009.D(300, 20));
		oDCtxtServer1 = new txtStandard(this, Init009.HL("txtServer1"), Init009.P(460, 116), Init009.D(40, 20), "&Port:");
		oDCslePort = new sleStandard(this, Init009.HL("slePort"), Init009.P(500, 116), Init009.D(60, 20));
		oDCGroupBox1 = new GroupBox(this, Init009.HL("GroupBox1"), Init009.P(8, 144), Init009.D(620, 150), "Anmeldung");
		oDCtxtMailBenutzer = new txtStandard(this, Init009.HL("txtMailBenutzer"), Init009.P(16, 164), Init009.D(130, 20), "&Benutzer:");
		oDCsleMailBenutzer = new sleStandard(this, Init009.HL("sleMailBenutzer"), Init009.P(150, 164), Init009.D(300, 20));
		oDCtxtMailPasswort = new txtStandard(this, Init009.HL("txtMailPasswort"), Init009.P(16, 188), Init009.D(130, 20), "Pass&wort:");
		oDCsleMailPasswort = new sleStandard(this, Init009.HL("sleMailPasswort"), Init009.P(150, 188), Init009.D(300, 20));
		oDCgrpAuthentication = new RadioButtonGroup(this, Init009.HL("grpAuthentication"), Init009.P(16, 212), Init009.D(600, 44), "Verschlüsselung");
		oDCFixedText9 = new FixedText(this, Init009.HL("FixedText9"), Init009.P(24, 232), Init009.D(0, 0), "");
		oCCrdbNone = new RadioButton(this, Init009.HL("rdbNone"), Init009.P(24, 232), Init009.D(120, 20), "&Keine");
		oDCFixedText10 = new FixedText(this, Init009.HL("FixedText10"), Init009.P(150, 232), Init009.D(0, 0), "");
		oCCrdbSSL = new RadioButton(this, Init009.HL("rdbSSL"), Init009.P(150, 232), Init009.D(120, 20), "SS&L/TLS");
		oDCFixedText11 = new FixedText(this, Init009.HL("FixedText11"), Init009.P(280, 232), Init009.D(0, 0), "");
		oCCrdbStartTLS = new RadioButton(this, Init009.HL("rdbStartTLS"), Init009.P(280, 232), Init009.D(120, 20), "S&TARTTLS");
		oDCchkLogSMTP = new chkStandard(this, Init009.HL("chkLogSMTP"), Init009.P(16, 264), Init009.D(300, 20), "SMTP-&Protokoll schreiben");
		oDCFixedText12 = new FixedText(this, Init009.HL("FixedText12"), Init009.P(8, 300), Init009.D(620, 20), "Die Einstellungen gelten für alle Arbeitsplätze.");
		oDCgrpMailMethod.FillUsing(new __Array(new __Array(oCCrdbDirekt, "DIREKT"), new __Array(oCCrdbMapi, "MAPI")));
		oDCgrpAuthentication.FillUsing(new __Array(new __Array(oCCrdbNone, 0), new __Array(oCCrdbSSL, 2), new __Array(oCCrdbStartTLS, 3)));
	}
}

public partial class dlgEMail_Setup
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_Setup(params __Usual[] args) : base(Init009.Arg(args, 0))
	{
		Setup();
	}

	public virtual void psh1() => SaveSetup();       // Speichern
	public virtual void psh2() => ReloadSetup();     // Abbrechen
}

public partial class dlgEMail_ListView_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgEMail_ListView_vo(params __Usual[] args) : base(Init009.Arg(args, 0), new __Symbol("dlgEMail_ListView"), false)
	{
		oDClivItems = new livStandard(this, Init009.HL("livItems"), Init009.P(8, 8), Init009.D(628, 460), 0);
	}
}

public partial class dlgEMail_Adressen_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgEMail_Adressen_vo(params __Usual[] args) : base(Init009.Arg(args, 0), new __Symbol("dlgEMail_Adressen"), false)
	{
		Caption = "Adressen";
		oDClivItems = new livStandard(this, Init009.HL("livItems"), Init009.P(8, 8), Init009.D(628, 430), 0);
		oDCchkBody = new chkStandard(this, Init009.HL("chkBody"), Init009.P(8, 446), Init009.D(300, 20), "&Text je Empfänger anzeigen");
	}
}

public partial class dlgEMail_Adressen
{
	[ClipperCallingConvention(new string[] { "oOwner", "uExtra" })]
	public dlgEMail_Adressen(params __Usual[] args) : base(Init009.Arg(args, 0))
	{
	}

	public virtual void psh1() => MarkAllItems();
	public virtual void psh2() => UnmarkAllItems();
	public virtual void psh3() => InvertMarks();
}

public partial class dlgProgress_iw_vo
{
	[ClipperCallingConvention(new string[] { "oOwner", "xResourceID", "lModal" })]
	public dlgProgress_iw_vo(params __Usual[] args) : base(Init009.Arg(args, 0), new __Symbol("dlgProgress_iw"), false)
	{
		Caption = "Bitte warten...";
		oDCtxtAVI = new FixedText(this, Init009.HL("txtAVI"), Init009.P(8, 8), Init009.D(310, 40), "");
		oDCtxtFeedback = new FixedText(this, Init009.HL("txtFeedback"), Init009.P(8, 52), Init009.D(310, 18), "");
		oDCtxtPercent = new FixedText(this, Init009.HL("txtPercent"), Init009.P(8, 74), Init009.D(60, 18), "");
		oDCbarFeedback = new ProgressBar(this, Init009.HL("barFeedback"), Init009.P(72, 74), Init009.D(246, 18));
		oDCbarFeedback.Range = new VO.Range(0, 100);
		oCCpshCancel = new PushButton(this, Init009.HL("pshCancel", "&Abbrechen"), Init009.P(124, 100), Init009.D(80, 24), "&Abbrechen");
	}
}

/// <summary>The toolbar picture of the rich-text editor (resource BMPTOOLBAR): a plain placeholder.</summary>
public class BMPTOOLBAR : VO.Bitmap
{
	[ClipperCallingConvention(new string[] { })]
	public BMPTOOLBAR(params __Usual[] args) : base(new __Symbol("BMPTOOLBAR"))
	{
	}
}

/// <summary>The HTML report file: created (opened for writing) with the file spec; odd table rows get the background colour.</summary>
public partial class htmlFile
{
	[ClipperCallingConvention(new string[] { "cFullPath", "cBackground" })]
	public unsafe htmlFile(params __Usual[] args) : base(Init009.Arg(args, 0))
	{
		_cBackground = Init009.Arg(args, 1).IsString ? (string)Init009.Arg(args, 1) : "\"#E0E0E0\"";
		_hFile = (void*)Core.FCreate((string)FullPath);
	}
}

using Functions = c.Functions;
#pragma warning disable CS1591

namespace ps_biblio_library
{
	using System;
	using XSharp;
	using XSharp.Internal;
	using solreTor.bBrowser;
	using ps_biblio_library2;

	internal static class FormSymbols
	{
		internal static readonly __Symbol WORT = new __Symbol("WORT");
		internal static readonly __Symbol RECID = new __Symbol("RECID");
		internal static readonly __Symbol RETAINCURRENTROW = new __Symbol("RETAINCURRENTROW");
		internal static readonly __Symbol ADORDD = new __Symbol("ADORDD");
		internal static readonly __Symbol VERLAG = new __Symbol("VERLAG");
		internal static readonly __Symbol ORT = new __Symbol("ORT");
		internal static readonly __Symbol LIEFERID = new __Symbol("LIEFERID");
		internal static readonly __Symbol LIEFNUM = new __Symbol("LIEFNUM");
		internal static readonly __Symbol BEMERKUNG = new __Symbol("BEMERKUNG");
		internal static readonly __Symbol ETATNR = new __Symbol("ETATNR");
		internal static readonly __Symbol ETATTEXT = new __Symbol("ETATTEXT");
		internal static readonly __Symbol PLZ = new __Symbol("PLZ");
		internal static readonly __Symbol REBETRAG = new __Symbol("REBETRAG");
		internal static readonly __Symbol REDATUM = new __Symbol("REDATUM");
		internal static readonly __Symbol REEINGANG = new __Symbol("REEINGANG");
		internal static readonly __Symbol RENR = new __Symbol("RENR");
		internal static readonly __Symbol RETEILBETRAG = new __Symbol("RETEILBETRAG");
		internal static readonly __Symbol WAEHRUNG = new __Symbol("WAEHRUNG");
		internal static readonly __Symbol ABOID = new __Symbol("ABOID");
		internal static readonly __Symbol TABABOBASISDATEN = new __Symbol("TABABOBASISDATEN");
		internal static readonly __Symbol TABRECHNUNGEN = new __Symbol("TABRECHNUNGEN");
		internal static readonly __Symbol TABUMLAUF = new __Symbol("TABUMLAUF");
	}

	internal static class SqlText
	{
		internal static string Quote(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
	}

	public partial class dlgSWort_vo : dlgWindow
	{
		protected sleSWort oDC_sleSWort;

		protected VO.PushButton oCCpshHinzufuegen;
		protected VO.PushButton oCCpshSchliessen;
		protected VO.PushButton oCCpshLoeschen;
		protected psBBrowser_SWORT oDCbrwSWort;
		protected VO.FixedText oDCfixWhiteSpace;
		protected VO.FixedText oDCfixCaption;
		protected VO.FixedText oDCfixBeschreibung;
		protected VO.GroupBox oDCgrpListe;

		public virtual __Usual oDCsleSWort
		{
			get { return oDC_sleSWort; }
		}

		[ClipperCallingConvention(new string[] { "oControlEvent" })]
		public override __Usual EditChange(params __Usual[] args)
		{
			__Usual oControlEvent = args != null && args.Length > 0 ? args[0] : __Usual._NIL;

			base.EditChange(oControlEvent);

			return __Usual._NIL;
		}
	}

	public class psBBrowser_SWORT : psBBrowser
	{
		[ClipperCallingConvention(new string[] { "oOwner", "uID", "oOrigin", "oDimension", "kStyle" })]
		public psBBrowser_SWORT(params __Usual[] args) : base(args)
		{
		}

		[ClipperCallingConvention(new string[] { })]
		public override bool CellDoubleClick(params __Usual[] args)
		{
			string strCHGNEWWORD;
			int intRecNo;

			strCHGNEWWORD = "";
			strCHGNEWWORD = (string)XSharp.RT.Functions.Send(this.Server, "Fieldget", FormSymbols.WORT);
			intRecNo = (int)XSharp.RT.Functions.Send(this.Server, "Fieldget", FormSymbols.RECID);
			strCHGNEWWORD = FabTools.Functions.FabInputBox("Schlagwort editieren", "Bitte ändern Sie das Schlagwort:", strCHGNEWWORD, true,
				"&Ok", "&Cancel", __Usual._NIL);
			if (XSharp.RT.Functions.Empty(XSharp.Core.Functions.AllTrim(strCHGNEWWORD)))
			{
				return true;
			}
			Functions.adoExec("UPDATE SWORT SET WORT='" + SqlText.Quote(strCHGNEWWORD) + "' WHERE RECID=" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(intRecNo)));

			XSharp.RT.Functions.Send(this.Server, "requery");
			this.Refresh(FormSymbols.RETAINCURRENTROW);
			return true;
		}
	}

	public class sleSWort : bComboEdit
	{
		private const int WM_KEYDOWN = 0x0100;
		private const int VK_DOWN = 0x28;

		[ClipperCallingConvention(new string[] { "oOwner", "uID", "oPoint", "oSize", "nStyle" })]
		public sleSWort(params __Usual[] args) : base(args)
		{
		}

		[ClipperCallingConvention(new string[] { "oEvent" })]
		public override __Usual Dispatch(params __Usual[] args)
		{
			__Usual oEvent = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
			__Usual res;
			object oEventObject = __Usual.ToObject(oEvent);
			if (XSharp.RT.Functions.IVarGet(oEventObject, "message") == WM_KEYDOWN && XSharp.RT.Functions.IVarGet(oEventObject, "wParam") == VK_DOWN)
			{
				OnChoiceOpen();
			}
			res = base.Dispatch(oEvent);
			return res;
		}

		[ClipperCallingConvention(new string[] { })]
		public override int OnChoiceClose(params __Usual[] args)
		{
			this.CurrentText = XSharp.Core.Functions.AllTrim((string)this.CurrentText);
			base.OnChoiceClose();
			this.Selection = new VO.Selection(-2, -2);   //  Redraw control
			return 0;
		}

		[ClipperCallingConvention(new string[] { })]
		public override int OnChoiceOpen(params __Usual[] args)
		{
			dlgSWort_Choice oCSE;
			psAdoServer oServer;
			base.OnChoiceOpen();
			oCSE = new dlgSWort_Choice(this);
			if ((bool)brirevex.Functions.GetGlobal(FormSymbols.ADORDD))
			{
				oServer = new psAdoServer("SELECT distinct(wort) FROM SWORT where wort like '" + SqlText.Quote(XSharp.Core.Functions.AllTrim((string)this.CurrentText)) + "%' order by wort asc;", Functions.getAdoConnection(), 1, 3, 1, true);
				oCSE.oDCdbbCity.Use(oServer);
			}
			else
			{
				XSharp.RT.Functions.Send(oCSE.oDCdbbCity.Server, "Seek", this.CurrentText);
			}

			oCSE.Show();
			return 0;
		}
	}

	public partial class dlgSwortRechercheAuswahl : dlgListView_Filterbar
	{
		public virtual __Usual resultString
		{
			get { return _resultString; }
			set { _resultString = (string)value; }
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual pshOK(params __Usual[] args)
		{
			_resultString = XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.Send(oDCbBrowser.Server, "FIELDGET", FormSymbols.WORT));

			this.EndDialog();
			return __Usual._NIL;
		}
	}

	public partial class dlgVerlag : dlgListView
	{
		public override __Usual resultString
		{
			get { return _resultString; }
			set { _resultString = (string)value; }
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual AddVerlagToListView(params __Usual[] args)
		{
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual pshOK(params __Usual[] args)
		{
			if (XSharp.RT.Functions.Empty(XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.Send(oDCbBrowser.Server, "FIELDGET", FormSymbols.VERLAG))))
			{
				Functions.FehlerBox("Kein Verlag ausgewählt. Es wird der letzte Verlag beibehalten.");
				this.EndDialog(-1);
				return __Usual._NIL;
			}

			this.resultString = XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.Send(oDCbBrowser.Server, "FIELDGET", FormSymbols.ORT)) + ": " + XSharp.Core.Functions.AllTrim((string)XSharp.RT.Functions.Send(oDCbBrowser.Server, "FIELDGET", FormSymbols.VERLAG));

			XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "Server"), "FIELDPUT", FormSymbols.VERLAG, resultString);

			base.pshOK();

			return __Usual._NIL;
		}
	}

	public class dlgLieferantAuswaehlen : dlgListView
	{
		[ClipperCallingConvention(new string[] { })]
		public override __Usual pshOK(params __Usual[] args)
		{
			XSharp.RT.Functions.Send(XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "Server"), "FIELDPUT", FormSymbols.LIEFERID, XSharp.RT.Functions.Send(oDCbBrowser.Server, "FIELDGET", FormSymbols.LIEFNUM));
			XSharp.RT.Functions.Send(this.Owner, "refreshLieferant");
			base.pshOK();
			return __Usual._NIL;
		}
	}

	public partial class dlgRechnung : VO.DataDialog
	{
		public sleSelnovio oDCRENR;
		public sleSelnovio oDCRedatum;
		public sleSelnovio oDCREEINGANG;
		public cmbSelnovio oDCETATNR;
		public sleSelnovio oDCReBetrag;
		public sleSelnovio oDCReTeilbetrag;
		public sleSelnovio oDCBemerkung;
		public bool lneu;
		public VO.PushButton oCCpshOK;
		public VO.PushButton oCCpshAbbrechen;
		public VO.FixedText oDCfixWhiteSpace;
		public VO.FixedText oDCfixCaption;
		public VO.FixedText oDCfixBeschreibung;
		public VO.FixedText oDCSC_RECHNUNGSNUMMER;
		public VO.FixedText oDCSC_REEINGANG;
		public VO.FixedText oDCSC_RECHNUNGSBETRAG;
		public VO.FixedText oDCSCETAT;
		public VO.FixedText oDCSC_RECHNUNGSDATUM;
		public VO.FixedText oDCSC_BEMERKUNG;
		public VO.GroupBox oDCGroupBox1;
		public VO.FixedText oDCSC_RECHNUNGSBETRAG1;
		public VO.FixedText oDCfixWaehrung1;
		public VO.FixedText oDCfixWaehrung2;

		public virtual __Usual Bemerkung
		{
			get { return this.FIELDGET(FormSymbols.BEMERKUNG); }
			set { this.FIELDPUT(FormSymbols.BEMERKUNG, value); }
		}

		public virtual __Usual ETATNR
		{
			get { return this.FIELDGET(FormSymbols.ETATNR); }
			set { this.FIELDPUT(FormSymbols.ETATNR, value); }
		}

		public virtual __Usual PLZ
		{
			get { return this.FIELDGET(FormSymbols.PLZ); }
			set { this.FIELDPUT(FormSymbols.PLZ, value); }
		}

		public virtual __Usual ReBetrag
		{
			get { return this.FIELDGET(FormSymbols.REBETRAG); }
			set { this.FIELDPUT(FormSymbols.REBETRAG, value); }
		}

		public virtual __Usual Redatum
		{
			get { return this.FIELDGET(FormSymbols.REDATUM); }
			set { this.FIELDPUT(FormSymbols.REDATUM, value); }
		}

		public virtual __Usual REEINGANG
		{
			get { return this.FIELDGET(FormSymbols.REEINGANG); }
			set { this.FIELDPUT(FormSymbols.REEINGANG, value); }
		}

		public virtual __Usual RENR
		{
			get { return this.FIELDGET(FormSymbols.RENR); }
			set { this.FIELDPUT(FormSymbols.RENR, value); }
		}

		public virtual __Usual ReTeilbetrag
		{
			get { return this.FIELDGET(FormSymbols.RETEILBETRAG); }
			set { this.FIELDPUT(FormSymbols.RETEILBETRAG, value); }
		}

		[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
		public override __Usual PostInit(params __Usual[] args)
		{
			int count = args == null ? 0 : args.Length;
			__Usual oWindow = count > 0 ? args[0] : __Usual._NIL;
			__Usual iCtlID = count > 1 ? args[1] : __Usual._NIL;
			__Usual oServer = count > 2 ? args[2] : __Usual._NIL;
			__Usual uExtra = count > 3 ? args[3] : __Usual._NIL;

			if (uExtra == true)
			{
				lneu = true;
			}
			oDCETATNR.FillUsing(
				new dbQuery("SELECT CONCAT(JAHR,  ' - ', KSTELLE, ' - ', ABT) AS ETATTEXT, ETATNR FROM ETAT union all select '-' AS ETATTEXT,0 ORDER BY ETATTEXT;"),
				FormSymbols.ETATTEXT,
				FormSymbols.ETATNR);
			oDCfixWaehrung1.CurrentText = XSharp.Core.Functions.AllTrim((string)brirevex.Functions.GetGlobal(FormSymbols.WAEHRUNG));
			oDCfixWaehrung2.CurrentText = XSharp.Core.Functions.AllTrim((string)brirevex.Functions.GetGlobal(FormSymbols.WAEHRUNG));
			base.PostInit(oWindow, iCtlID, oServer, uExtra);
			this.oDCETATNR.Value = XSharp.RT.Functions.Send(oServer, "Fieldget", FormSymbols.ETATNR);
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual pshAbbrechen(params __Usual[] args)
		{
			if (lneu)
			{
				XSharp.RT.Functions.Send(this.Server, "delete");
			}
			this.EndWindow();
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual pshOK(params __Usual[] args)
		{
			XSharp.RT.Functions.Send(this.Server, "Commit");

			this.EndWindow();
			return __Usual._NIL;
		}
	}

	public class dlgRechnung_ALT : dtaWindow
	{
		public sleSelnovio oDCRENR;
		public sleSelnovio oDCRedatum;
		public sleSelnovio oDCReBetrag;
		public sleSelnovio oDCREEINGANG;
		public cmbSelnovio oDCETATNR;
		protected bool lNeu;
		public sleSelnovio oDCBemerkung;
		public VO.PushButton oCCpshOK;
		public VO.PushButton oCCpshAbbrechen;
		public VO.FixedText oDCfixWhiteSpace;
		public VO.FixedText oDCfixCaption;
		public VO.FixedText oDCfixBeschreibung;
		public VO.FixedText oDCSC_RECHNUNGSNUMMER;
		public VO.FixedText oDCSC_REEINGANG;
		public VO.FixedText oDCSC_RECHNUNGSBETRAG;
		public VO.FixedText oDCSCETAT;
		public VO.FixedText oDCSC_RECHNUNGSDATUM;
		public VO.FixedText oDCSC_BEMERKUNG;
		public VO.GroupBox oDCGroupBox1;

		public virtual __Usual Bemerkung
		{
			get { return this.FIELDGET(FormSymbols.BEMERKUNG); }
			set { this.FIELDPUT(FormSymbols.BEMERKUNG, value); }
		}

		public virtual __Usual ETATNR
		{
			get { return this.FIELDGET(FormSymbols.ETATNR); }
			set { this.FIELDPUT(FormSymbols.ETATNR, value); }
		}

		public virtual __Usual ReBetrag
		{
			get { return this.FIELDGET(FormSymbols.REBETRAG); }
			set { this.FIELDPUT(FormSymbols.REBETRAG, value); }
		}

		public virtual __Usual Redatum
		{
			get { return this.FIELDGET(FormSymbols.REDATUM); }
			set { this.FIELDPUT(FormSymbols.REDATUM, value); }
		}

		public virtual __Usual REEINGANG
		{
			get { return this.FIELDGET(FormSymbols.REEINGANG); }
			set { this.FIELDPUT(FormSymbols.REEINGANG, value); }
		}

		public virtual __Usual RENR
		{
			get { return this.FIELDGET(FormSymbols.RENR); }
			set { this.FIELDPUT(FormSymbols.RENR, value); }
		}
	}

	public class dtaAbonnements : dtaGeneral
	{
		private const int NOTIFY_ABO_REFRESH = 7;

		public VO.TabControl oDCtabControl;
		public TABABOBASISDATEN oTPTABABOBASISDATEN;
		public TABABOUMLAUF oTPTABABOUMLAUF;
		public tabAboRechnungen oTPTABABORECHNUNGEN;
		public VO.PushButton oCCpshBearbeiten;
		public VO.PushButton oCCpshAbbrechen;
		public VO.PushButton oCCpshNeu;

		public VO.PushButton oCCpshLoeschen;
		public VO.PushButton oCCpshSchliessen;

		public override VO.PushButton getPshBearbeiten
		{
			get { return oCCpshBearbeiten; }
		}

		public override VO.PushButton getPshAbbrechen
		{
			get { return oCCpshAbbrechen; }
		}

		public override VO.PushButton getPshLoeschen
		{
			get { return oCCpshLoeschen; }
		}

		public override VO.PushButton getPshSchliessen
		{
			get { return oCCpshSchliessen; }
		}

		public override VO.PushButton getPshNeu
		{
			get { return oCCpshNeu; }
		}

		public override VO.TabControl getTabControl
		{
			get { return oDCtabControl; }
		}

		[ClipperCallingConvention(new string[] { "kEvent", "uDescription" })]
		public override __Usual Notify(params __Usual[] args)
		{
			int count = args == null ? 0 : args.Length;
			__Usual kEvent = count > 0 ? args[0] : __Usual._NIL;
			__Usual uDescription = count > 1 ? args[1] : __Usual._NIL;
			int iAboID;

			if ((kEvent >= 3 && kEvent <= 5) || kEvent == NOTIFY_ABO_REFRESH)
			{
				iAboID = (int)XSharp.RT.Functions.Send(this.Server, "fieldget", FormSymbols.ABOID);

				XSharp.RT.Functions.Send(oTPTABABORECHNUNGEN.oDCbrwRechnungen.Server, "SetFilter", "ABOID='" + XSharp.Core.Functions.AllTrim(XSharp.RT.Functions.Str(iAboID)) + "'");
				oTPTABABORECHNUNGEN.oDCbrwRechnungen.Refresh();
				oTPTABABOUMLAUF.listBoxRefresh();
				oTPTABABOBASISDATEN.refreshLieferant();
			}

			return base.Notify(kEvent, uDescription);
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual pshBearbeiten(params __Usual[] args)
		{
			if ((bool)lBearbeitenModus && oTPTABABOBASISDATEN.GUELTIGVON != __Date.NullDate() && oTPTABABOBASISDATEN.GUELTIGBIS != __Date.NullDate() && oTPTABABOBASISDATEN.GUELTIGVON > oTPTABABOBASISDATEN.GUELTIGBIS)
			{
				Functions.FehlerBox("'Gültig von' darf nicht größer sein als 'Gültig bis'.");
				oTPTABABOBASISDATEN.oDCGUELTIGVON.SetFocus();
				return __Usual._NIL;
			}

			base.pshBearbeiten();
			return __Usual._NIL;
		}

		[ClipperCallingConvention(new string[] { })]
		public override __Usual pshNeu(params __Usual[] args)
		{
			if ((bool)base.pshNeu())
			{
				this.Notify(NOTIFY_ABO_REFRESH);
				return true;
			}

			return false;
		}

		[ClipperCallingConvention(new string[] { "oEvent" })]
		public override __Usual TabSelect(params __Usual[] args)
		{
			__Usual oEvent = args != null && args.Length > 0 ? args[0] : __Usual._NIL;
			base.TabSelect(oEvent);
			if ((__Symbol)oDCtabControl.SelectedTab == FormSymbols.TABABOBASISDATEN)
			{
				if ((bool)lBearbeitenModus)
				{
					oCCpshNeu.Disable();
					oCCpshLoeschen.Disable();
				}
				else
				{
					oCCpshNeu.Enable();
					oCCpshLoeschen.Enable();
				}
			}
			else if ((__Symbol)oDCtabControl.SelectedTab == FormSymbols.TABRECHNUNGEN)
			{
				oCCpshNeu.Disable();
				oCCpshLoeschen.Disable();
			}
			else if ((__Symbol)oDCtabControl.SelectedTab == FormSymbols.TABUMLAUF)
			{
				oCCpshNeu.Disable();
				oCCpshLoeschen.Disable();
			}

			return __Usual._NIL;
		}
	}

	public class psBBrowser_Rechnungen : psBBrowser
	{
		[ClipperCallingConvention(new string[] { "oOwner", "uID", "oOrigin", "oDimension", "kStyle" })]
		public psBBrowser_Rechnungen(params __Usual[] args) : base(args)
		{
		}

		[ClipperCallingConvention(new string[] { })]
		public override bool CellDoubleClick(params __Usual[] args)
		{
			__Usual oWindow = XSharp.RT.Functions.IVarGet(__Usual.ToObject(this.Owner), "owner");
			if ((bool)XSharp.RT.Functions.IVarGet(__Usual.ToObject(oWindow), "lBearbeitenModus"))
			{
				XSharp.RT.Functions.Send(this.Owner, "pshBearbeiten");
			}
			else
			{
				Functions.FehlerBox("Bitte erst in Bearbeitungsmodus wechseln, indem Sie auf den Button 'Bearbeiten' klicken");
			}

			return base.CellDoubleClick();
		}
	}
}

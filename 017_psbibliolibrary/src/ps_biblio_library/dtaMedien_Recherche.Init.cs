/*
 * Builds the media windows from the constructor arguments window, control ID, server and extra
 * flag. dtaGeneral reads the flag as toolbar visibility, sets the default browser class, builds
 * the toolbar and attaches the server; its ViewAs creates a browser the first time the browse view
 * is requested. dtaMedien supplies a new dbMedien when no server is given and takes its keyword
 * server from the owner when the owner has one. dtaMedien_Recherche passes its owner's
 * oMedienServer as the server. Checks for dtaMedien_Recherche in the constructors leave the tab
 * pages, the text and publisher servers and the optional tabs out of the result pane.
 */
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;

// Init of the media data windows: dtaGeneral (browser class, toolbar), dtaMedien_vo (buttons of the form; the media card's
// tab pages), dtaMedien (its media server, keyword, text and publisher servers) and dtaMedien_Recherche (the result pane of
// the search window).
namespace ps_biblio_library
{
	public abstract partial class dtaGeneral
	{
		// VO's browser and view of a data window, on the stand-in's Browser and view symbol
		protected VO.Control oGBrowse
		{
			// Reads as null when Browser is NIL or holds something other than a VO.Control.
			get { return __Usual.ToObject(Browser) as VO.Control; }
			set { Browser = new __Usual((object)value); }
		}

		protected __Symbol sCurrentView
		{
			get { return symView; }
			set { symView = value; }
		}

		// VO's DataWindow:ViewAs(#BROWSEVIEW) creates the browser through __AutoCreateBrowser() when there is none yet
		// (the stand-in's ViewAs only keeps the view)
		[ClipperCallingConvention(new string[] { "symViewAs" })]
		public override __Usual ViewAs(params __Usual[] args)
		{
			// Only a switch to BROWSEVIEW while no browser exists sets the view and calls
			// __AutoCreateBrowser first; every call, this one included, then goes on to
			// base.ViewAs with the unchanged arguments.
			__Usual symNeu = Dialoghilfe.Argument(args, 0);
			if (IsSymbol(symNeu) && (__Symbol)symNeu == String2Symbol("BROWSEVIEW") && IsNil(Browser))
			{
				sCurrentView = (__Symbol)symNeu;
				this.__AutoCreateBrowser();
			}
			return base.ViewAs(args);
		}

		[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
		protected dtaGeneral(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), Dialoghilfe.Argument(args, 1))
		{
			__Usual oServer = Dialoghilfe.Argument(args, 2);
			__Usual uExtra = Dialoghilfe.Argument(args, 3);

			// Only a logic uExtra counts: false hides the toolbar, and NIL or a value of any other
			// type leaves it shown.
			_lShowToolbar = IsLogic(uExtra) ? (bool)uExtra : true;
			// A browser class that is already set is kept; only an unset one falls back to
			// PSBBROWSER.
			if (benutzteBrowserKlasse == default(__Symbol))
			{
				benutzteBrowserKlasse = String2Symbol("PSBBROWSER");
			}
			aToolbarControls = new __Array();
			aListBox = new __Array();
			CreateToolbar();
			// The toolbar is always built and only hidden afterwards when it is not wanted.
			if (!_lShowToolbar && !IsNil(ToolBar))
			{
				Send(ToolBar, "Hide");
			}
			if (!IsNil(oServer))
			{
				this.Use(oServer);
			}
		}

	}
}

public partial class dtaMedien_vo
{
	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
	public dtaMedien_vo(params __Usual[] args) : base(args)
	{
		// The tab control (at 8,40, 760 by 480) is created for every instance; only its pages
		// depend on the type check below.
		oDCtabControl = new VO.TabControl(this, 2000, new VO.Point(8, 40), new VO.Dimension(760, 480));
		oDCtabControl.HyperLabel = new VO.HyperLabel(new __Symbol("tabControl"), "", "", "");
		if (!(this is ps_biblio_library.dtaMedien_Recherche))	// die Seiten der Medienkartei; der Ergebnisbereich der Recherche zeigt nur das Raster
		{
			oTPTABBASISANGABEN_VO = new tabBasisangaben_vo(this, 2010, __Usual._NIL, __Usual._NIL);
			oTPTABERWEITERTEANGABEN_VO = new tabErweiterteAngaben_vo(this, 2011, __Usual._NIL, __Usual._NIL);
			oTPTABBESTANDSDATEN_VO = new TABBESTANDSDATEN_VO(this, 2012, __Usual._NIL, __Usual._NIL);
			oTPTABINHALT_VO = new tabInhalt_vo(this, 2013, __Usual._NIL, __Usual._NIL);
			oTPTABLINKS_VO = new TABLINKS_VO(this);
			oTPTABINTERNEBEMERKUNGEN_VO = new TABINTERNEBEMERKUNGEN_VO(this, 2015, __Usual._NIL, __Usual._NIL);
			oTPTABLEIHHISTORIEMEDIUM = new tabLeihhistorieMedium(this, 2016, __Usual._NIL, __Usual._NIL);
			oTPtabVormerkungenMedium = new tabVormerkungenMedium(this, 2017, __Usual._NIL, __Usual._NIL);
			// Tabs appear in AppendTab order, Basisangaben first and Vormerkungen eighth;
			// dtaMedien appends its two optional tabs after these.
			oDCtabControl.AppendTab(new __Symbol("TABBASISANGABEN_VO"), "Basisangaben", new __Usual((object)oTPTABBASISANGABEN_VO), 0);
			oDCtabControl.AppendTab(new __Symbol("TABERWEITERTEANGABEN_VO"), "Erweiterte Angaben", new __Usual((object)oTPTABERWEITERTEANGABEN_VO), 0);
			oDCtabControl.AppendTab(new __Symbol("TABBESTANDSDATEN_VO"), "Bestandsdaten", new __Usual((object)oTPTABBESTANDSDATEN_VO), 0);
			oDCtabControl.AppendTab(new __Symbol("TABINHALT_VO"), "Inhalt", new __Usual((object)oTPTABINHALT_VO), 0);
			oDCtabControl.AppendTab(new __Symbol("TABLINKS_VO"), "Links", new __Usual((object)oTPTABLINKS_VO), 0);
			oDCtabControl.AppendTab(new __Symbol("TABINTERNEBEMERKUNGEN_VO"), "Interne Bemerkungen", new __Usual((object)oTPTABINTERNEBEMERKUNGEN_VO), 0);
			oDCtabControl.AppendTab(new __Symbol("TABLEIHHISTORIEMEDIUM"), "Leihhistorie", new __Usual((object)oTPTABLEIHHISTORIEMEDIUM), 0);
			oDCtabControl.AppendTab(new __Symbol("TABVORMERKUNGENMEDIUM"), "Vormerkungen", new __Usual((object)oTPtabVormerkungenMedium), 0);
		}
		// The button row at y 528 sits just below the tab control, which ends at 40 + 480 = 520;
		// S&chließen at 668 ends at 768, the tab control's right edge.
		oCCpshBearbeiten = new VO.PushButton(this, 2001, new VO.Point(8, 528), new VO.Dimension(100, 26), "&Bearbeiten");
		oCCpshBearbeiten.HyperLabel = new VO.HyperLabel(new __Symbol("pshBearbeiten"), "&Bearbeiten", "", "");
		oCCpshAbbrechen = new VO.PushButton(this, 2002, new VO.Point(116, 528), new VO.Dimension(100, 26), "&Abbrechen");
		oCCpshAbbrechen.HyperLabel = new VO.HyperLabel(new __Symbol("pshAbbrechen"), "&Abbrechen", "", "");
		oCCpshNeu = new VO.PushButton(this, 2003, new VO.Point(224, 528), new VO.Dimension(100, 26), "&Neu");
		oCCpshNeu.HyperLabel = new VO.HyperLabel(new __Symbol("pshNeu"), "&Neu", "", "");
		oCCpshLoeschen = new VO.PushButton(this, 2004, new VO.Point(332, 528), new VO.Dimension(100, 26), "&Löschen");
		oCCpshLoeschen.HyperLabel = new VO.HyperLabel(new __Symbol("pshLoeschen"), "&Löschen", "", "");
		oCCpshSchliessen = new VO.PushButton(this, 2005, new VO.Point(668, 528), new VO.Dimension(100, 26), "S&chließen");
		oCCpshSchliessen.HyperLabel = new VO.HyperLabel(new __Symbol("pshSchliessen"), "S&chließen", "", "");
		oDCfixWarnung = new VO.FixedText(this, 2006, new VO.Point(440, 532), new VO.Dimension(220, 20), "");
		oDCfixWarnung.HyperLabel = new VO.HyperLabel(new __Symbol("fixWarnung"), "", "", "");
	}
}

namespace ps_biblio_library
{
	public partial class dtaMedien
	{
		// ohne Server öffnet das Medienfenster den ganzen Medienbestand
		[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "oServer", "uExtra" })]
		public dtaMedien(params __Usual[] args) : base(MitMedienServer(args))
		{
			this.Caption = "Medien";
			__Usual oOwner = Dialoghilfe.Argument(args, 0);
			// The keyword server is shared with the owner when the owner has an oSWortServer
			// access that is not NIL; otherwise this window creates its own dbSWort.
			if (IsAccess(__Usual.ToObject(oOwner), "oSWortServer") && !IsNil(IVarGet(__Usual.ToObject(oOwner), "oSWortServer")))
			{
				_oSWortServer = (dbSWort)__Usual.ToObject(IVarGet(__Usual.ToObject(oOwner), "oSWortServer"));
			}
			else
			{
				_oSWortServer = new dbSWort();
			}
			// The result pane of the search gets neither the text server nor the publisher server
			// nor the two optional tabs.
			if (!(this is dtaMedien_Recherche))
			{
				oDBTServer = new dbMedienDBT();		// Inhalt und Kurzbeschreibung (MEDIENDBT)
				_oVerlagServer = new dbVerlag();
				// When the global SHOWMEDIENKARTEIRECHNUNGENLIEFERUNGEN is on, Rechnungen and
				// Ergänzungen become tabs nine and ten.
				if ((bool)brirevex.Functions.GetGlobal(new __Symbol("SHOWMEDIENKARTEIRECHNUNGENLIEFERUNGEN")))
				{
					oTPTABMEDIENRECHNUNGEN = new TABMEDIENRECHNUNGEN(this, 2018, __Usual._NIL, __Usual._NIL);
					oTPTABMEDIENERGAENZUNGEN = new TABMEDIENERGAENZUNGEN(this, 2019, __Usual._NIL, __Usual._NIL);
					oDCtabControl.AppendTab(new __Symbol("TABMEDIENRECHNUNGEN"), "Rechnungen", new __Usual((object)oTPTABMEDIENRECHNUNGEN), 0);
					oDCtabControl.AppendTab(new __Symbol("TABMEDIENERGAENZUNGEN"), "Ergänzungen", new __Usual((object)oTPTABMEDIENERGAENZUNGEN), 0);
				}
			}
		}

		/// <summary>
		/// This method is static because it runs in the base constructor call, before the instance
		/// exists. It copies the first four arguments and fills a NIL server slot with a new
		/// dbMedien, e.g. {oWin, 0, NIL, NIL} reaches the base as {oWin, 0, dbMedien, NIL}.
		/// </summary>
		private static __Usual[] MitMedienServer(__Usual[] args)
		{
			__Usual[] aRet = new __Usual[4];
			for (int i = 0; i < 4; i++)
			{
				aRet[i] = Dialoghilfe.Argument(args, i);
			}
			if (IsNil(aRet[2]))
			{
				aRet[2] = new __Usual((object)new dbMedien());
			}
			return aRet;
		}
	}

	public partial class dtaMedien_Recherche
	{
		// Ergebnisbereich der Recherche: zeigt im Raster (bDataBrowser_Recherche) den Medienserver des Recherchefensters
		[ClipperCallingConvention(new string[] { "oOwner", "lShowToolbar" })]
		public dtaMedien_Recherche(params __Usual[] args) : base(Dialoghilfe.Argument(args, 0), __Usual._NIL, MedienServerDesBesitzers(Dialoghilfe.Argument(args, 0)), Dialoghilfe.Argument(args, 1))
		{
			this.Caption = "Treffer";
			// This runs after the base constructors, so it replaces the browser class they chose.
			benutzteBrowserKlasse = String2Symbol("BDATABROWSER_RECHERCHE");
		}

		private static __Usual MedienServerDesBesitzers(__Usual oOwner)
		{
			object o = __Usual.ToObject(oOwner);
			// An owner that is null or lacks an oMedienServer access gives NIL, which then goes on
			// as the server argument.
			return o != null && IsAccess(o, "oMedienServer") ? IVarGet(o, "oMedienServer") : __Usual._NIL;
		}
	}
}

/*
 * Holds the event and button handlers for a lending screen, built as panels and an edit field that
 * do little work themselves and mostly forward to the window that owns them. panLeihverkehrRight
 * sends its button actions to its Owner. Its Expose reads the Owner's nEingabeModus to choose the
 * entry field's icon and brush, and pshBok uses the Owner's nLeihModus to choose which Owner
 * method handles the entered number. panLeihverkehrTop keeps counters and an account amount as
 * text and updates them from deltas or new values. SLEBNUMMER submits through its Owner's pshBOk
 * once the picture is fully typed, and passes some key events two levels up the owner chain.
 */
using VO;
using XSharp;
using static XSharp.RT.Functions;

public partial class panLeihverkehrRight : dlgStandard
{
	// VO Form Editor generated controls 
	public SLEBNUMMER oDCsleBNummer;
	public PushButton oCCpshBenutzerMedium;
	public PushButton oCCpshAusleihe;
	public PushButton oCCpshRueckgabe;
	public PushButton oCCpshVerlaengerungMedium;
	public PushButton oCCpshVerlaengerungBenutzer;
	public PushButton oCCpshVormerkung;
	public PushButton oCCpshKonto;
	public PushButton oCCpshAllesVerlaengern;
	public PushButton oCCpshBenutzerKartei;
	public PushButton oCCpshMedienkartei;
	public PushButton oCCpshDruckeListe;
	public PushButton oCCpshQuittungsbon;
	public PushButton oCCpshSchliessen;
	public PushButton oCCpshBOK;
	public FixedText oDCfixBNummerText;

	public override __Usual Dispatch(params __Usual[] args)
	{
		// Every handler here reads its first argument this way, so a missing or null argument
		// array yields NIL instead of an index error.
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		// Message 273 with wParam 2 is consumed here: focus goes back to the number field and 0 is
		// returned, so the base dispatch never sees it.
		if (IVarGet(__Usual.ToObject(oEvent), "message") == 273 && IVarGet(__Usual.ToObject(oEvent), "wParam") == 2)
		{
			oDCsleBNummer.SetFocus();
			return 0;
		}
		// Message 256 with wParam 120 goes to the Owner's Dispatch, and that result replaces the
		// base handling.
		if (IVarGet(__Usual.ToObject(oEvent), "message") == 256 && IVarGet(__Usual.ToObject(oEvent), "wParam") == 120)
		{
			return __InternalSend(Owner, "Dispatch", oEvent);
		}
		return base.Dispatch(oEvent);
	}

	/// <summary>
	/// Only these five buttons are enabled. The other buttons keep whatever state they already had.
	/// </summary>
	public virtual __Usual EnableAll(params __Usual[] args)
	{
		oCCpshAusleihe.Enable();
		oCCpshVerlaengerungMedium.Enable();
		oCCpshVerlaengerungBenutzer.Enable();
		oCCpshRueckgabe.Enable();
		oCCpshVormerkung.Enable();
		return __Usual._NIL;
	}

	public override __Usual Expose(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		// A mode of 1 gets the user icon and the focus brush. Every other value gets the medium
		// icon and the medium brush. Repainting via base.Expose happens after the change.
		if (IVarGet(__Usual.ToObject(Owner), "nEingabeModus") == 1)
		{
			oCCpshBenutzerMedium.Image = new __Usual(new icoBenutzer24());
			oDCsleBNummer.Background = brirevex.Functions.GetGlobal(new __Symbol("_brushfocus"));
		}
		else
		{
			oDCsleBNummer.Background = brirevex.Functions.GetGlobal(new __Symbol("_brushmedium"));
			oCCpshBenutzerMedium.Image = new __Usual(new ICOMEDIUM24());
		}
		base.Expose(oEvent);
		return __Usual._NIL;
	}

	public virtual __Usual pshAllesVerlaengern(params __Usual[] args)
	{
		__InternalSend(Owner, "VerlaengerungAlleMedien");
		// Focus goes to the field reached through the Owner's oControlPane, not through this
		// panel's own oDCsleBNummer reference.
		__InternalSend(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "oControlPane")), "oDCsleBNummer"), "SetFocus");
		return __Usual._NIL;
	}

	public virtual __Usual pshBok(params __Usual[] args)
	{
		// The warning is cleared first, so a handler that runs later can set a new one.
		__InternalSend(Owner, "clearWarnung");
		// The trimmed text is tried as a special code first. For example, "  123 " is sent as
		// "123". If the Owner handles it, the field is emptied and the method returns before any
		// lending action.
		if ((bool)__InternalSend(Owner, "sondercodeAuswerten", XSharp.Core.Functions.AllTrim((string)oDCsleBNummer.CurrentText)))
		{
			oDCsleBNummer.CurrentText = "";
			// CurrentText and Value are both cleared, so the field's display and its stored value
			// both end up empty.
			oDCsleBNummer.Value = "";
			oDCsleBNummer.SetFocus();

			return true;
		}
		// The global error block is set before the mode handler runs, so errors inside that
		// handler go to it.
		ErrorBlock((Codeblock)brirevex.Functions.GetGlobal(new __Symbol("ERRORBLOCK")));

		// Modes 1, 2, 4 and 3 each call one Owner method. Any other value calls nothing, but the
		// field is still cleared below.
		if (IVarGet(__Usual.ToObject(Owner), "nLeihModus") == 1)
		{
			__InternalSend(Owner, "AusleiheOK");
		}
		else if (IVarGet(__Usual.ToObject(Owner), "nLeihModus") == 2)
		{
			__InternalSend(Owner, "rueckgabeOK");
		}
		else if (IVarGet(__Usual.ToObject(Owner), "nLeihModus") == 4)
		{
			__InternalSend(Owner, "verlaengerungOK");
		}
		else if (IVarGet(__Usual.ToObject(Owner), "nLeihModus") == 3)
		{
			__InternalSend(Owner, "VormerkungOK");
		}

		oDCsleBNummer.TextValue = "";
		return true;
	}

	public virtual __Usual pshDruckeListe(params __Usual[] args)
	{
		llLeihliste oList = new llLeihliste(new __Usual(this));
		bool lAlleBenutzer = false;
		int nZiel = 5;
		string cOutPutPath = "";
		// Prints for a single user, the one whose bnummer the Owner's oBenutzerServer currently
		// holds, with target 5 and an empty output path.
		oList.DruckeLeihliste(lAlleBenutzer, nZiel, cOutPutPath, (string)__InternalSend(IVarGet(__Usual.ToObject(Owner), "oBenutzerServer"), "FIELDGET", (__Usual)new __Symbol("bnummer")), new __Usual((object)null), new __Usual((object)null));
		return __Usual._NIL;
	}

	public virtual __Usual pshQuittungsbon(params __Usual[] args)
	{
		__InternalSend(Owner, "DruckeQuittung_ListLabel", 1);

		return __Usual._NIL;
	}

	public virtual __Usual pshSchliessen(params __Usual[] args)
	{
		__InternalSend(Owner, "EndWindow");
		return __Usual._NIL;
	}
}

public partial class panLeihverkehrTop : dlgWindow
{
	// VO Form Editor generated controls
	public fixStandard oDCfixBenName;
	public fixStandard oDCfixBenStrasse;
	public fixStandard oDCfixBenStadt;
	public fixStandard oDCfixBenGebDat;
	public fixStandard oDCfixBenNummer;
	public fixStandard oDCfixMedTitel;
	public fixStandard oDCfixMedAutor;
	public fixStandard oDCfixMedNummer;
	public fixStandard oDCfixFaelligAm;
	public CheckBox oDCchkBeleg;
	public fixStandard oDCfixAusgeliehen;
	public fixStandard oDCfixAbgelaufen;
	public fixStandard oDCfixKontoTxt;
	public fixStandard oDCfixKonto;
	public fixStandard oDCfixMessage;
	public fixStandard oDCfixAbgelaufenTxt;
	public fixStandard oDCfixAusgeliehenTxt;
	public fixStandard oDCtxtAvi;
	public ccImage oDCbmpBenutzer;
	public fixStandard oDCfixBemerkung;
	public fixStandard oDCfixKlasse;
	public ccImage oDCccImage;
	public AnimationControl oAVIControl;
	public AnimationControl oAVIControlGruen;
	public FixedText oDCbmpBenutzerPoint;

	public virtual __Usual setAbgelaufeneMedien(params __Usual[] args)
	{
		__Usual nZahl = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		// Adds a delta to the number shown in the field. For example, the text "3" plus -1 gives
		// Val 3 + -1 = 2, and Str's padding is trimmed to "2". A negative delta therefore counts
		// down.
		oDCfixAbgelaufen.CurrentText = XSharp.Core.Functions.AllTrim(Str(Val((string)oDCfixAbgelaufen.CurrentText) + nZahl));
		return __Usual._NIL;
	}

	public virtual __Usual setAusgelieheneMedien(params __Usual[] args)
	{
		__Usual nZahl = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		oDCfixAusgeliehen.CurrentText = XSharp.Core.Functions.AllTrim(Str(Val((string)oDCfixAusgeliehen.CurrentText) + nZahl));
		return __Usual._NIL;
	}

	public virtual __Usual setNeuerKontoStand(params __Usual[] args)
	{
		__Usual nKontostand = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		// The sign is added by hand to the absolute value. For example, -12.5 becomes Str(12.5, 6,
		// 2) = " 12.50", which is trimmed to "12.50" and then built into "-12.50 " followed by the
		// WAEHRUNG global.
		__Usual cKonto = (__Usual)((nKontostand < 0 ? "-" + XSharp.Core.Functions.AllTrim(Str(nKontostand * -1, 6, 2)) : XSharp.Core.Functions.AllTrim(Str(nKontostand, 6, 2))) + " ") + brirevex.Functions.GetGlobal(new __Symbol("WAEHRUNG"));
		oDCfixKonto.CurrentText = cKonto;
		return __Usual._NIL;
	}
}

public partial class SLEBNUMMER : sleEndeNachPictureVoll
{
	public override __Usual Dispatch(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		// The entry submits once the cursor sits one past the picture length, meaning the picture
		// is full. For example, with a picture length of 8 the cursor must be at 9. This happens
		// only when the SCANNERSENDETENTER global is false. The text and selection are reset
		// before the event goes to the owner's owner.
		if (IVarGet(__Usual.ToObject(oEvent), "message") == 257 && __CurPos == Len(Picture) + 1 && !(bool)brirevex.Functions.GetGlobal(new __Symbol("SCANNERSENDETENTER")))
		{
			__InternalSend(Owner, "pshBOk");
			CurrentText = "";
			((Edit)this).Selection = new __Usual(new VO.Selection());
			return (int)__InternalSend(IVarGet(__Usual.ToObject(Owner), "Owner"), "Dispatch", oEvent);
		}

		// This branch does not return after ending the window, so the same event still reaches the
		// checks below and the base dispatch.
		if (IVarGet(__Usual.ToObject(oEvent), "message") == 257 && IVarGet(__Usual.ToObject(oEvent), "wParam") == 27)
		{
			__InternalSend(IVarGet(__Usual.ToObject(Owner), "Owner"), "EndWindow");
		}

		if (IVarGet(__Usual.ToObject(oEvent), "message") == 257 && IVarGet(__Usual.ToObject(oEvent), "wParam") == 120)
		{
			// The owner's owner handles the event first. Focus is then taken back, so entry can
			// continue in this field.
			int nRetValue = (int)__InternalSend(IVarGet(__Usual.ToObject(Owner), "Owner"), "dispatch", oEvent);
			SetFocus();
			return nRetValue;
		}
		return base.Dispatch(oEvent);
	}

	public override __Usual FocusChange(params __Usual[] args)
	{
		__Usual oEvent = args != null && args.Length >= 1 ? args[0] : __Usual._NIL;
		// The base handling runs before the colour change, so the brush set below is the one that
		// stays.
		base.FocusChange(oEvent);
		if ((bool)IVarGet(__Usual.ToObject(oEvent), "gotFocus"))
		{
			// If the owner's owner has no nEingabeModus access, the field falls back to the plain
			// focus brush.
			if (IsAccess(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "owner")), "nEingabeModus"))
			{
				if (IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "owner")), "nEingabeModus") == 1)
				{
					Background = brirevex.Functions.GetGlobal(new __Symbol("_brushfocus"));
					// The tip shows only when the _showtipps global is true and the object three
					// levels up is a winShell.
					if ((bool)brirevex.Functions.GetGlobal(new __Symbol("_showtipps")) && IsInstanceOf(__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "owner")), "owner")), "winShell"))
					{
						ShowEditBalloonTip("Benutzernummer", "Bitte scannen Sie eine Ausweisnummer - oder geben Sie die Nummer/den Anfangbuchstaben des Nachnamens per Tastatur ein (z.B. 'a').", 1);
					}
				}
				else
				{
					Background = brirevex.Functions.GetGlobal(new __Symbol("_brushmedium"));
					if ((bool)brirevex.Functions.GetGlobal(new __Symbol("_showtipps")) && IsInstanceOf(__Usual.ToObject(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "owner")), "owner")), "winShell"))
					{
						ShowEditBalloonTip("Mediennummer", "Bitte scannen Sie eine Mediennummer - oder geben Sie die Nummer/den Anfangbuchstaben des Autors per Tastatur ein (z.B. 'a').", 1);
					}
				}
			}
			else
			{
				Background = brirevex.Functions.GetGlobal(new __Symbol("_brushfocus"));
			}
		}
		else
		{
			// Losing focus always sets the not-focused brush, whatever the mode.
			Background = brirevex.Functions.GetGlobal(new __Symbol("_brushnotfocus"));
		}
		return __Usual._NIL;
	}
}

/// <summary>
/// The constructor passes its arguments straight to CustomControl and adds no behaviour of its own.
/// </summary>
public class topImage : CustomControl
{
	public topImage(params __Usual[] args) : base(args)
	{
	}
}

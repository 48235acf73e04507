using System;
using XSharp;

using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static brirevex.Functions;
using static c.Functions;

public partial class dlgNLeihverkehr : VO.SplitWindow {
	/// <summary>
	/// Wird aufgerufen wenn eine Mediumnummer eingegeben wurde zur Prüfung auf Ausleihbarkeit<br/>
	/// Liefert TRUE wenn MedienNummer gültig oder FALSE bei Eingabefehler<br/>
	/// Wird ein Medium gefunden, wird das Medium im Medienserver geseekt.
	/// </summary>
	/// <param name="cMNummer">Medienummer so wie eingegeben</param>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "cMNummer" })]
	public virtual __Usual SucheMNummer(params __Usual[] a)
	{
		__Usual cMNummer = a != null && a.Length >= 1 ? a[0] : __Usual._NIL;
		bool lOnlyNum = true;
		int i;
		__Array aFunde;
		dlgMultiMatch d;
		int nErgebnis = 0;

		for (i = 1; i <= Len(cMNummer); i++)
		{
			if (IsDigit((string)SubStr(cMNummer, i, 1)))
			{
				lOnlyNum = false;
				break;
			}
		}
		if ((bool)GetGlobal(new __Symbol("PRUEFZIFFER")) && lOnlyNum)
		{
			// nur Mediennummer erlaubt
			zeigeRoteMessage("Hier ist nur die Mediennummer erlaubt (wegen Prüfziffer)", 5);
			return false;
		}
		else if (lOnlyNum)
		{
			aFunde = (__Array)MultiMatchMedien(cMNummer);
			if (Len(aFunde) == 0)
			{
				zeigeRoteMessage("Medium nicht gefunden!", 3);
				return false;
			}
			else if (Len(aFunde) == 1)
			{
				_oMedienServer.SetOrder("MNUMMER");
				_oMedienServer.Seek(((__Array)aFunde[0])[1]);
			}
			else
			{
				// mehrere Funde
				d = new dlgMultiMatch(this, aFunde);
				d.Show(3);
				nErgebnis = (int)d.nErgebnis;
				if (nErgebnis <= 0)
				{
					// keine Auswahl getroffen
					return false;
				}
				// Medium anzeigen
				_oMedienServer.SetOrder("MNUMMER");
				_oMedienServer.Seek(((__Array)aFunde[nErgebnis - 1])[1]);
			}
		}
		else
		{
			// Prüfziffer testen
			if (!(bool)mpruef(AllTrim((string)cMNummer)))
			{
				// Prüfziffer falsch
				zeigeRoteMessage("Prüfzifferfehler!", 5);
				return false;
			}
			_oMedienServer.SetOrder("MNUMMER");
			_oMedienServer.Seek(AllTrim((string)cMNummer));
			if (!(bool)_oMedienServer.Found)
			{
				// Medium nicht vorhanden
				zeigeRoteMessage("Medium nicht gefunden!", 3);
				return false;
			}
			else if (Upper(AllTrim((string)_oMedienServer.FIELDGET(new __Symbol("MNUMMER")))) != Upper(AllTrim((string)cMNummer)))
			{
				// wg. Index.. sollte aber nicht mehr vorkommen
				if (Len(AllTrim((string)_oMedienServer.FIELDGET(new __Symbol("MNUMMER")))) != Len(AllTrim((string)cMNummer)))
				{
					zeigeRoteMessage("Bitte bei numerischer Eingabe vollständige Nummer angeben.", 3);
				}
				else
				{
					FehlerBox("Es scheint ein Problem mit der Datenbank zu bestehen. Bitte beenden Sie kurzfristig die \r\nAusleihe und wählen Sie <Dienste><Aufräumen> um die Datenbank zu reorganisieren und eine Fehlbuchung zu verhindern. \r\n\r\nSie können anschließend die Ausleihe fortsetzen.");
					zeigeRoteMessage("Vermutlich korrupter Index! Bitte aufräumen!", 3);
				}
				return false;
			}
		}
		SELF_SetAktuelleMedienNummer();
		return true;
	}

	private void SELF_SetAktuelleMedienNummer()
	{
		_cAktuelleMedienNummer = AllTrim((string)_oMedienServer.FIELDGET("MNUMMER"));
	}

	/// <summary>
	/// Wird in regelmässigen Zeitabständen aufgerufen (falls Timer gestartet).
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public override __Usual Timer(params __Usual[] a)
	{
		_oDetailPane.oAVIControl.Stop();
		return default(__Usual);
	}

	/// <summary>
	/// Schaltet die Ausleihe eines Mediums zwischen normaler Ausleihe und Dauerausleihe um.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { "cMNummer", "oLVItem", "lNoSound" })]
	public virtual __Usual ToggleDauerAusleiheMedium(params __Usual[] a)
	{
		int nArgs = a != null ? a.Length : 0;
		__Usual cMNummer = nArgs >= 1 ? a[0] : __Usual._NIL;
		__Usual oLVItem = nArgs >= 2 ? a[1] : __Usual._NIL;
		__Usual lNoSound = nArgs >= 3 ? a[2] : __Usual._NIL;
		string cDroegesMedium = "";
		string cBenutzer = "";
		Xs2Ado.AdoRecordSet oRS;
		bool lOk;
		string cSqlBenutzer;
		string cSqlMNummer;
		try {
			cDroegesMedium = "";
			cBenutzer = "";
			lOk = true;
			Default(ref lNoSound, false);

			// nach Titel vormerken
			cDroegesMedium = (string)_oAusleihServer.getAeltestenVormerker((string)cMNummer, false);
			if (!Empty(cDroegesMedium))
			{
				zeigeRoteMessage("Titel ist vorgemerkt für " + cDroegesMedium + ". Medium kann nicht auf Dauerausleihe gesetzt werden. Bitte zunächst die Vormerkung löschen!");
			}

			cBenutzer = AllTrim((string)_oAusleihServer.getAktuellerAusleiher(cMNummer));
			cMNummer = AllTrim((string)cMNummer);
			if (Empty(cBenutzer))
			{
				zeigeRoteMessage("Medium ist nicht ausgeliehen!", 5);
				_oControlPane.oDCsleBNummer.CurrentText = "";
				_oControlPane.oDCsleBNummer.SetFocus();
				return default(__Usual);
			}
			cSqlBenutzer = cBenutzer.Replace("'", "''");
			cSqlMNummer = ((string)cMNummer).Replace("'", "''");
			// Typ holen
			oRS = (Xs2Ado.AdoRecordSet)__Usual.ToObject(getRecordset("SELECT * FROM ausleih where BNUM='" + cSqlBenutzer + "' AND MNUM='" + cSqlMNummer + "' AND ASTATUS=1"));
			if (oRS.RecordCount != 1)
			{
				FehlerBox("Für den Ausleihdatensatz wurden keine oder sogar mehrere Einträge gefunden. Damit die Datenkonsistenz nicht verletzt wird, wird keine Dauerausleihe gesetzt.");
				return default(__Usual);
			}

			if (oRS.FieldGet(new __Symbol("ISTDAUER")) == (__Usual)true)
			{
				lOk = true;
			}
			else
			{
				lOk = false;
			}
			if (lOk)
			{
				// bisher DAUERausleihe, jetzt normal
				adoExec("UPDATE ausleih set istDauer=0 where BNUM='" + cSqlBenutzer + "' AND MNUM='" + cSqlMNummer + "' AND ASTATUS=1");
				// listview aktualisieren
				if (!IsNil(oLVItem))
				{
					// Rückgabedatum prüfen
					if ((__Date)oRS.FieldGet(new __Symbol("RDATUM")) < Today())
					{
						// bereits überfällig
						IVarPut(__Usual.ToObject(oLVItem), "StateImageIndex", 3);
					}
					else if ((__Date)oRS.FieldGet(new __Symbol("ADATUM")) == Today())
					{
						// heute ausgeliehen
						IVarPut(__Usual.ToObject(oLVItem), "StateImageIndex", 1);
					}
					__InternalSend(oLVItem, "SetText", DToC((__Date)oRS.FieldGet(new __Symbol("RDATUM"))), new __Symbol("LVCFRIST"));
					_oListPane.SetItemAttributes(oLVItem);
				}
				ZeigeGrueneMessage("Medium auf normale Ausleihe zurück gesetzt.");
			}
			else
			{
				// bisher normale Ausleihe, jetzt DAUERausleihe
				if (!Empty(cDroegesMedium))
				{
					return default(__Usual);
				}
				adoExec("UPDATE ausleih set istDauer=1 where BNUM='" + cSqlBenutzer + "' AND MNUM='" + cSqlMNummer + "' AND ASTATUS=1");
				// listview aktualisieren
				if (!IsNil(oLVItem))
				{
					IVarPut(__Usual.ToObject(oLVItem), "StateImageIndex", 7);
					__InternalSend(oLVItem, "SetText", "Dauerausleihe", new __Symbol("LVCFRIST"));
					_oListPane.SetItemAttributes(oLVItem);
				}
				ZeigeGrueneMessage("Medium auf Dauerausleihe gesetzt.");
			}
			if (lNoSound == (__Usual)false)
			{
				PlayEreignisSound(1);
			}
			return default(__Usual);
		}
		finally {
			if (nArgs >= 1)
			{
				a[0] = cMNummer;
				if (nArgs >= 3)
					a[2] = lNoSound;
			}
		}
	}

	/// <summary>
	/// Nimmt die Ausweisnummer entgegen, sucht und zeigt den Benutzer an und schaltet auf die Medieneingabe um.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual VerbucheAusweis(params __Usual[] a)
	{
		string cAusweis = "";

		// Wenn kein Benutzeroder Mediumnummer eingegeben wurde, sollte man nach Beendigung suchen
		cAusweis = AllTrim(Upper((string)_oControlPane.oDCsleBNummer.CurrentText));

		// clearWarnung
		clearWarnung();

		if (Empty(cAusweis))
		{
			EndWindow();
			return default(__Usual);
		}

		// schauen ob dieser Ausweis truppen geradeaus läuft :)))
		if ((int)SucheBNummer(cAusweis) <= 0)
		{
			// Benutzerausweis nicht gefunden
			_oControlPane.oDCsleBNummer.CurrentText = "";
			_oControlPane.oDCsleBNummer.SetFocus();
			return -1;
		}

		// letzen Ausweis sichern
		cAusweis = AllTrim((string)_oBenutzerServer.FIELDGET(new __Symbol("BNUMMER")));

		AddGlobal(new __Symbol("LASTBNUMMER"), cAusweis);
		AddGlobal(new __Symbol("LASTBRECID"), _oBenutzerServer.FIELDGET(new __Symbol("RECID")));
		AddGlobal(new __Symbol("LASTBRECID"), _oBenutzerServer.FIELDGET(new __Symbol("RECID")));

		// liegenden Ausweis merken
		// wenn drin
		if ((bool)GetGlobal(new __Symbol("USERFID")))
		{
			lAusweisLiegt = true;
			cLiegenderAusweis = cAusweis;
		}

		ShowBData();

		if ((bool)BenutzerGesperrt())
		{
			// Benutzer ist vorhanden UND wird angezeigt
			// Eingabefeld für Ausweisnummer löschen und Focus setzen
			_oControlPane.oDCsleBNummer.CurrentText = "";
			_oControlPane.oDCsleBNummer.SetFocus();
			return default(__Usual);
		}

		// Benutzerzähler für heute aktualisieren
		if (__InternalSend(getRecordset("SELECT count(*) as anzahl from statist where convert(date, atag)=convert(date, GETDATE());"), "FIELDGET", new __Symbol("ANZAHL")) == 0)
		{
			adoExec("INSERT INTO statist (ATAG) values(convert(date, getdate()));");
		}
		adoExec("UPDATE statist set BAUS=BAUS+1 where convert(date, atag)=convert(date, GETDATE())");

		// nun für weiteren Eingabemodus setzen
		SetEingabeModus(2);
		PlayEreignisSound(1);

		if ((bool)GetGlobal(new __Symbol("WARNUNGJAHRESGEBUEHR")) && _oBenutzerServer.FIELDGET(new __Symbol("NOJGEB")) == false && _oBenutzerServer.FIELDGET(new __Symbol("JGBEZAHLT")) == false)
		{
			// kein Dauerbenutzer, Jahresgebühr anmahnen
			zeigeRoteMessage("Jahresgebühr noch nicht bezahlt.");
		}

		if ((double)getKontostand(cAusweis) < 0 && GetGlobal(new __Symbol("NKONTOAUTOMATIK")) == 2)
		{
			__InternalSend(Owner, "AusleiheGebuehren");
		}

		return 0;
	}

	/// <summary>
	/// Verlängert die ausgewählten Medien bis zu einem im Kalender gewählten Datum.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual VerlaengernBis(params __Usual[] a)
	{
		__Array aMedien;
		int i;
		int nStatus;
		__Date dNeuesDatum;
		dlgKalender d;

		aMedien = (__Array)_oListPane.GetAllSelectedItems();
		d = new dlgKalender(this);
		d.oDCfixBeschreibung.CurrentText = "Bitte wählen Sie das Datum aus, bis zu dem verlängert werden soll.";
		d.oDCfixHeadline.CurrentText = "Verlängern bis...";
		d.Show(3);
		dNeuesDatum = (__Date)d.dSelectedDate;
		if (dNeuesDatum == __Date.NullDate())
		{
			return default(__Usual);
		}

		if (dNeuesDatum <= Today())
		{
			FehlerBox("Datum muss in der Zukunft liegen!");
			return default(__Usual);
		}

		for (i = 1; i <= ALen(aMedien); i++)
		{
			// alle Items f.d. eine Verlängerung möglich ist
			nStatus = (int)IVarGet(__Usual.ToObject(aMedien[i - 1]), "StateImageIndex");
			if (nStatus >= 1 && nStatus <= 3)
			{
				VerlaengerungMedium(__InternalSend(aMedien[i - 1], "getText", new __Symbol("LVCMNUMMER")), dNeuesDatum);
			}
		}
		return default(__Usual);
	}

	/// <summary>
	/// Verlängert nach Rückfrage alle Medien des angezeigten Benutzers.
	/// </summary>
	[XSharp.Internal.ClipperCallingConvention(new string[] { })]
	public virtual __Usual VerlaengerungAlleMedien(params __Usual[] a)
	{
		if (_nEingabeModus == 2)
		{
			if ((bool)JN_BOX(this, "Globale Verlängerung", "Sollen alle Medien von " + _oBenutzerServer.getName() + " verlängert werden?"))
			{
				VerlaengerungBenutzer(true);
			}
		}
		return default(__Usual);
	}
}

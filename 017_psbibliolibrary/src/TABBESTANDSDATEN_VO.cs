/*
 * Binds a group of record fields to a tab page. Each property reads or writes one field of the
 * page's data through FIELDGET and FIELDPUT, so the controls declared below and any code using
 * these properties see the same values. The one action method takes the number shown in oDCZULETZT
 * and looks up a matching row in the BENUTZER table. When exactly one row matches, it stores that
 * row's RECID in a global before opening the dtaBenutzer window maximized; in every other case it
 * shows an error box instead.
 */
using System;
using XSharp;

public partial class TABBESTANDSDATEN_VO : tabWindow
{
#pragma warning disable 0649
    /// <summary>
    /// Warning 0649 (field never assigned) is suppressed around these control fields because
    /// nothing in this class body assigns them; pshOeffneBenutzerKartei uses oDCZULETZT directly,
    /// so it must be set before that method runs.
    /// </summary>
    public sleSelnovio oDCZUDATUM;
    public sleSelnovio oDCLDATUM;
    public sleSelnovio oDCZULETZT;
    public VO.PushButton oCCpshOeffneBenutzerKartei;
    public sleSelnovio oDCPREIS;
    public cmbStandard oDCLIEFERANT;
    public VO.CheckBox oDCnowebopac;
    public VO.CheckBox oDCnonetopac;
    public VO.CheckBox oDCpraesenz;
    public cmbStandard oDCZWST;
    public sleSelnovio oDCSTANDORT;
    public cmbStandard oDCZUSTAND;
    public cmbStandard oDCA_GRUND;
    public cmbStandard oDCA_NUTZUNG;
    public VO.FixedText oDCfixWaehrung;
    public VO.GroupBox oDCfrmInterneDaten;
    public VO.FixedText oDCSC_ZULETZT1;
    public VO.FixedText oDCSC_LDATUM1;
    public VO.FixedText oDCSC_STANDORT1;
    public VO.FixedText oDCSC_ZWST1;
    public VO.FixedText oDCSC_ZUDATUM;
    public VO.GroupBox oDCfrm2;
    public VO.FixedText oDCSC_PREIS;
    public VO.FixedText oDCSC_ZUSTAND;
    public VO.GroupBox oDCfrmInterneDaten1;
    public VO.FixedText oDCSC_Abschreibungsgrund;
    public VO.FixedText oDCSC_Weitere_Nutzung;
    public VO.GroupBox oDCfrmInterneDaten2;
    public VO.GroupBox oDCfrmInterneDaten3;
    public VO.FixedText oDCSC_LIEFERANT;
#pragma warning restore 0649

    /// <summary>
    /// Every property in this class follows the same pattern: the getter returns FIELDGET for one
    /// field symbol and the setter passes the value straight to FIELDPUT, with no conversion or
    /// validation, so the value's type is whatever the data source holds.
    /// </summary>
    public virtual XSharp.__Usual A_GRUND
    {
        get
        {
            return this.FIELDGET(m._a_grund);
        }

        set
        {
            this.FIELDPUT(m._a_grund, value);
            return;
        }
    }

    public virtual XSharp.__Usual A_NUTZUNG
    {
        get
        {
            return this.FIELDGET(m._a_nutzung);
        }

        set
        {
            this.FIELDPUT(m._a_nutzung, value);
            return;
        }
    }

    public virtual XSharp.__Usual LDATUM
    {
        get
        {
            return this.FIELDGET(m._ldatum);
        }

        set
        {
            this.FIELDPUT(m._ldatum, value);
            return;
        }
    }

    public virtual XSharp.__Usual LIEFERANT
    {
        get
        {
            return this.FIELDGET(m._lieferant);
        }

        set
        {
            this.FIELDPUT(m._lieferant, value);
            return;
        }
    }

    public virtual XSharp.__Usual nonetopac
    {
        get
        {
            return this.FIELDGET(m._nonetopac);
        }

        set
        {
            this.FIELDPUT(m._nonetopac, value);
            return;
        }
    }

    public virtual XSharp.__Usual nowebopac
    {
        get
        {
            return this.FIELDGET(m._nowebopac);
        }

        set
        {
            this.FIELDPUT(m._nowebopac, value);
            return;
        }
    }

    public virtual XSharp.__Usual praesenz
    {
        get
        {
            return this.FIELDGET(m._praesenz);
        }

        set
        {
            this.FIELDPUT(m._praesenz, value);
            return;
        }
    }

    public virtual XSharp.__Usual PREIS
    {
        get
        {
            return this.FIELDGET(m._preis);
        }

        set
        {
            this.FIELDPUT(m._preis, value);
            return;
        }
    }

    public virtual XSharp.__Usual STANDORT
    {
        get
        {
            return this.FIELDGET(m._standort);
        }

        set
        {
            this.FIELDPUT(m._standort, value);
            return;
        }
    }

    public virtual XSharp.__Usual ZUDATUM
    {
        get
        {
            return this.FIELDGET(m._zudatum);
        }

        set
        {
            this.FIELDPUT(m._zudatum, value);
            return;
        }
    }

    public virtual XSharp.__Usual ZULETZT
    {
        get
        {
            return this.FIELDGET(m._zuletzt);
        }

        set
        {
            this.FIELDPUT(m._zuletzt, value);
            return;
        }
    }

    public virtual XSharp.__Usual ZUSTAND
    {
        get
        {
            return this.FIELDGET(m._zustand);
        }

        set
        {
            this.FIELDPUT(m._zustand, value);
            return;
        }
    }

    public virtual XSharp.__Usual ZWST
    {
        get
        {
            return this.FIELDGET(m._zwst);
        }

        set
        {
            this.FIELDPUT(m._zwst, value);
            return;
        }
    }

    public virtual XSharp.__Usual pshOeffneBenutzerKartei([System.Runtime.CompilerServices.CompilerGenerated] params XSharp.__Usual[] args)
    {
        string cBnummer = "";
        // The control's current text is used rather than a committed field value, so a number
        // typed but not yet saved is what gets looked up.
        cBnummer = (string)this.oDCZULETZT.CurrentText;
        if (!XSharp.RT.Functions.Empty(cBnummer))
        {
            psAdoRecordSet uRecordSet;

            // The number is trimmed and every single quote is doubled before it is spliced into
            // the SQL string literal, so A'1 becomes 'A''1'; the result is cast straight to
            // psAdoRecordSet.
            uRecordSet = (psAdoRecordSet)XSharp.__Usual.ToObject(c.Functions.getRecordset("SELECT RECID FROM BENUTZER WHERE BNUMMER=\'" + XSharp.Core.Functions.AllTrim(cBnummer).Replace("'", "''") + "\'"));

            // Only a unique match opens the card; zero rows, several rows with the same BNUMMER,
            // or an empty number all fall through to the error box below.
            if (uRecordSet.RecordCount == 1)
            {
                // The RECID goes into the global before the window is constructed, so it is
                // already in place when dtaBenutzer is created with the global window shell as its
                // argument.
                brirevex.Functions.AddGlobal(m._lastbrecid, uRecordSet.FieldGet(m._recid));

                _ = new dtaBenutzer(brirevex.Functions.GetGlobal(m._winshell)).Show(VO.ShowState.Maximized);
                return XSharp.__Usual._NIL;
            }
        }

        c.Functions.FehlerBox("Keine gültige Benutzernummer oder Benutzer existiert nicht mehr. Benutzerkartei kann somit nicht mit dem letzten Ausleiher geöffnet werden.");

        return XSharp.__Usual._NIL;
    }
}

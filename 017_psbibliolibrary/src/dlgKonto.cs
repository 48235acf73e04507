/*
 * Account dialog for one library user. It books a deposit or charge against the stored balance,
 * can mark the annual fee as paid, logs the booking through the fee server and reports the result.
 * oRecordset supplies the user's current values (balance, fee flags, names), and cBNummer selects
 * the row to update. Every rejected input clears the amount field and refocuses it instead of
 * closing. The fee log can be opened from here or cleared via ClearProtokoll.
 */
using solreTor;
using System;
using System.Runtime.Versioning;
using System.Windows.Forms;
using VO;
using XSharp;
using static c.Functions;
using static brirevex.Functions;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public partial class dlgKonto :  dlgKonto_vo
{
    protected dbGebuehren oGebuehrenServer;
    protected psAdoRecordSet oRecordset;
    protected string cBNummer;

    public virtual __Usual ClearProtokoll( string cBNummer)
	{
        // Uses the parameter, not the field of the same name, and deletes all fee-log rows for
        // that user number.
        adoExec("DELETE FROM GEBUEHREN WHERE BNUMMER='" + AllTrim(cBNummer)?.Replace("'", "''") + "'");
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention( new string[]{"oEvent"} )]
    public override __Usual Dispatch( params __Usual[] uPara)
    {
        __Usual oEvent = uPara != null && uPara.Length >= 1 ? uPara[0] : __Usual._NIL;
        // For an event with message 273 and wParam 2 the dialog closes with result 1 and the base
        // dispatcher is skipped; every other event goes to the base.
        if (IVarGet(__Usual.ToObject(oEvent), "message") == 273 && IVarGet(__Usual.ToObject(oEvent), "wParam") == 2 )
        {
            this.EndDialog(1);
            return 1;
        }
        return base.Dispatch(oEvent);
    }

    [XSharp.Internal.ClipperCallingConvention( new string[]{} )]
    public virtual __Usual pshAbbrechen(params __Usual[] a)
    {
        this.EndDialog();
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention( new string[]{} )]
    public virtual __Usual pshOK(params __Usual[] a)
    {
        string cTest = "";
        string cName= "";
        string cBestand = "";
        // Fixed two-decimal output for the Str calls that build the confirmation texts below.
        SetDecimal(2);
        SetFixed(true);
        Double nKontostand = 0;
        Double nEinzahlung = (Double)Val((string)this.oDCsleEinzahlung.CurrentText);
        // Val also yields 0 for empty or non-numeric text, so those inputs are refused here along
        // with an explicit zero.
        if (nEinzahlung == 0)
        {
            FehlerBox("Ungültiger Betrag!");
            this.oDCsleEinzahlung.CurrentText = "";
            this.oDCsleEinzahlung.SetFocus();
            return __Usual._NIL;
        }

        if ((bool)this.oDCchkJahresgebuehr.Checked)
        {
            // Jahresgebühr
            if (nEinzahlung < 0)
            {
                FehlerBox("Begleichung der Jahresgebühr muss mit einer positiven Einzahlung verbunden sein. Bitte geben Sie einen positiven Wert ein.");
                this.oDCsleEinzahlung.CurrentText = "";
                this.oDCsleEinzahlung.SetFocus();
                return __Usual._NIL;
            }

            // An annual-fee booking is refused if the user record already carries the paid flag or
            // the exemption flag.
            if ((bool)this.oRecordset.FieldGet(m._jgbezahlt))
            {
                FehlerBox("Der Benutzer hat bereits die Jahresgebühr beglichen. Siehe Haken bei <Benutzerkartei><Jahresgebühr bezahlt>");
                this.oDCsleEinzahlung.CurrentText = "";
                this.oDCsleEinzahlung.SetFocus();
                return __Usual._NIL;
            }

            if ((bool)this.oRecordset.FieldGet(m._nojgeb))
            {
                FehlerBox("Der Benutzer ist von der Jahresgebühr befreit. Einzahlung daher nicht möglich. Siehe Haken bei <Benutzerkartei><keine Jahresgebühr>");
                this.oDCsleEinzahlung.CurrentText = "";
                this.oDCsleEinzahlung.SetFocus();
                return __Usual._NIL;
            }

        }
        else
        {

            // einfacher Betrag von max. 50,00 €
            if (nEinzahlung > 50 )
            {
                // Only positive plain bookings are capped at 50; a negative amount passes this
                // branch unchanged.
                FehlerBox((string)("Aus Sicherheitsgründen können nicht mehr als 50 " + GetGlobal(m._waehrung) + " eingezahlt werden!"+ "\r\n" +"Bitte stückeln Sie die Einzahlung!"));
                this.oDCsleEinzahlung.CurrentText = "";
                this.oDCsleEinzahlung.SetFocus();
                return __Usual._NIL;

            }
        }

        // New balance is the balance read into oRecordset plus the signed amount: 12.50 and a
        // deposit of 20 give 32.50, while a charge of -5 gives 7.50.
        nKontostand = (Double)(this.oRecordset.FieldGet(m._konto)+nEinzahlung);

        // in Server buchen
        adoExec("UPDATE BENUTZER SET KONTO='" + toSQLDecimalString( ( Double )nKontostand ) + "' WHERE BNUMMER='" +  AllTrim(cBNummer)?.Replace("'", "''")  + "'");
        // Booking type passed to the log: 11 for annual-fee deposits, 5 for other positive amounts
        // and 6 for negative ones.
        int nGeb=0;

        if ((bool)this.oDCchkJahresgebuehr.Checked)
        {
            // Jahresgebühr
            adoExec("UPDATE BENUTZER SET JGBEZAHLT=1 WHERE BNUMMER='" +  AllTrim(cBNummer)?.Replace("'", "''")  + "'");
            nGeb=11;
        }
        else
        {
            if (nEinzahlung > 0 )
            {
                nGeb = 5;
            }
            else if (nEinzahlung < 0)
            {
                nGeb = 6;
            }
        }
        // The log stores the amount with its sign flipped, so a deposit of 20 is logged as -20,
        // together with the new balance.
        oGebuehrenServer.AddGebuehrRecord(cBNummer, "", nGeb,nEinzahlung*(-1), nKontostand);
        cTest = (string)(AllTrim(Str(nKontostand, __Usual._NIL, 2))+" "+GetGlobal(m._waehrung));
        cName=AllTrim((string)this.oRecordset.FieldGet(m._vorname))+" "+AllTrim((string)this.oRecordset.FieldGet(m._nachname));
        if (nEinzahlung < 0)
        {
            // The charged amount is negated so the message shows it as a positive number.
            cBestand=AllTrim((string)(Str(nEinzahlung*-1)+" "+GetGlobal(m._waehrung)));
            FehlerBox("Sie haben soeben das Konto von \r\r" +cName+"\r\r mit "+cBestand+"\r\r belastet.\r\rNeuer Kontostand: "+ cTest);
        }
        if (nEinzahlung > 0)
        {
            cBestand=AllTrim((string)(Str(nEinzahlung)+" "+GetGlobal(m._waehrung)));
            if ((bool)this.oDCchkJahresgebuehr.Checked)
            {

                FehlerBox("Sie haben soeben " + cBestand + " auf das Konto von \r\r" + cName + "\r\r eingezahlt!" + "\r\n\r\nDamit wurde auch die Jahresgebühr beglichen." +"\r\r" + "Neuer Kontostand: " + cTest);
            }
            else
            {
                FehlerBox("Sie haben soeben " + cBestand + " auf das Konto von \r\r" + cName + "\r\r eingezahlt!" + "\r\r" + "Neuer Kontostand: " + cTest);
            }


        }
        this.EndDialog();
        return __Usual._NIL;
    }

    [XSharp.Internal.ClipperCallingConvention( new string[]{} )]
    public virtual __Usual pshProtokoll(params __Usual[] a)
    {
        new dlgGebuehrenProtokoll( this,  cBNummer).Show(3);
        return __Usual._NIL;
    }

}

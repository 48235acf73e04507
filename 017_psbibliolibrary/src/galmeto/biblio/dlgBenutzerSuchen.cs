/*
 * Lets the user enter a borrower number and looks it up through a temporary dlgNLeihverkehr
 * window, whose SucheBNummer reports whether it was found and whose cAktuellerAusleiherNummer
 * supplies the number that Result returns. Cancel, or OK with an empty field, ends the dialog with
 * an empty result. A number that is not found clears the field and keeps the dialog open for
 * another try. Every path that ends the dialog closes oBenutzerServer before EndDialog.
 * Beschreibung fills the caption and description texts from the calling program.
 */
using System.Linq;

using XSharp;                             // for __Usual
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

using VO;                                 // for Dialog

namespace galmeto.biblio                 // namespace galmeto.biblio
{
    // ============================================================ from galmeto.biblio
    public partial class dlgBenutzerSuchen : dlgBenutzerSuchen_vo
    {
        /// <summary>
        /// Data server that each closing path shuts down before EndDialog; it is not opened
        /// anywhere in this class.
        /// </summary>
        protected dbBenutzer oBenutzerServer;

        /// <summary>
        /// Holds the number handed back through Result; it is reset to "" at the start of both
        /// pshAbbrechen and pshOK.
        /// </summary>
        protected string _result;

        public override __Usual Result
        {
            get
            {
                // Wraps the stored string as a usual, so callers read "" after cancel or after OK
                // with an empty field.
                return (__Usual)this._result;
            }
        }

        // ============================================================ CLASS dlgBenutzerSuchen
        public virtual __Usual Beschreibung( params __Usual[] args )
                                          // set Beschreibung from program.
                                          // ============================================================
        {
            // First argument is the caption text and the second is the description; a missing
            // argument stays NIL and is assigned as it is.
            __Usual cHead = args.Length >= 1 ? args[0] : __Usual._NIL;

            __Usual cDesc = args.Length >= 2 ? args[1] : __Usual._NIL;

            this.oDCfixBeschreibung.CurrentText = cDesc;

            this.oDCfixCaption.CurrentText = cHead;

            return __Usual._NIL;
        }                                 // Beschreibung([p1],[p2]) CLASS dlgBenutzerSuchen
                                          // return value not specified

        // ============================================================ CLASS dlgBenutzerSuchen
        public virtual __Usual pshAbbrechen( params __Usual[] args )
                                          // Dialog geschlossen.
                                          // ============================================================
        {
            // Clears the result so that cancelling never returns a number left over from an
            // earlier OK.
            this._result = "";

            this.oBenutzerServer.Close();

            this.EndDialog();                 // schliesst Dialog

            return __Usual._NIL;
        }                                 // pshAbbrechen([p1]) CLASS dlgBenutzerSuchen
                                          // return value not specified

        // ============================================================ CLASS dlgBenutzerSuchen
        public virtual __Usual pshOK( params __Usual[] args )
                                          // Nummer übernehmen
                                          // ============================================================
        {
            // Starts from an empty result, so that the early return for an empty field also hands
            // back "".
            this._result ="";

            // An empty field is treated like cancel: the server is closed, the dialog ends and no
            // lookup is done.
            if ( Empty( ((TextControl)this.oDCsleBNummer).CurrentText ) )
            {
                this.oBenutzerServer.Close();
                this.EndDialog();                 // schliesst Dialog

                return __Usual._NIL;
            }

            {
                // The lookup window is created with this dialog as its argument, used only for the
                // search and closed again with EndWindow.
                dlgNLeihverkehr oF = new dlgNLeihverkehr( new __Usual( this ) );     // Fenster, in dem die Nummer gesucht wird

                // The entered text is trimmed before the search, so leading or trailing blanks do
                // not affect the lookup.
                bool lGefunden = (bool)oF.SucheBNummer( AllTrim( (string)((TextControl)this.oDCsleBNummer).CurrentText ) );

                // The result is taken from the lookup window before lGefunden is checked, so it is
                // set whether or not the number was found.
                this._result = (string)oF.cAktuellerAusleiherNummer;

                oF.EndWindow();

                // When the number is not found, the user sees an error box, the field's Value and
                // CurrentText are both emptied and focus returns to the field; the dialog stays
                // open and the server stays open.
                if ( !lGefunden )
                {
                    c.Functions.FehlerBox( "Feld wird geleert" );

                    ((Control)this.oDCsleBNummer).Value = "";

                    ((TextControl)this.oDCsleBNummer).CurrentText = "";

                    ((Control)this.oDCsleBNummer).SetFocus();

                    return __Usual._NIL;
                }
            }

            // Reached only when the number was found; the server is closed before the dialog ends,
            // as in the other closing paths.
            this.oBenutzerServer.Close();

            this.EndDialog();                 // schliesst Dialog

            return __Usual._NIL;
        }                                 // pshOK([p1]) CLASS dlgBenutzerSuchen
                                          // return value not specified

    }                                     // CLASS dlgBenutzerSuchen
}                                         // namespace galmeto.biblio

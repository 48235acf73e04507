using System.Linq;

using XSharp;                             // for __Usual, __Date, __Symbol
using static XSharp.RT.Functions;

using VO;                                 // for Dialog

namespace galmeto.biblio                 // namespace galmeto.biblio
{
    // ============================================================ from galmeto.biblio
    public partial class dlgBenutzerInaktiv : dlgKalender
    {
        // ============================================================ CLASS dlgBenutzerInaktiv
        public override __Usual pshAbbrechen( params __Usual[] args )
                                          // Dialog geschlossen.
                                          // ============================================================
        {
            this.EndDialog();                 // schliesst Dialog

            return __Usual._NIL;
        }                                 // pshAbbrechen([p1]) CLASS dlgBenutzerInaktiv
                                          // return value not specified

        // ============================================================ CLASS dlgBenutzerInaktiv
        public override __Usual pshSchliessen( params __Usual[] args )
                                          // anklicken des Schliessen-Buttons.
                                          // ============================================================
        {
                                          // 'LOCAL' variables are usually used locally by functions and methods; 
                                          // they are recreated each time the function is called.
                                          //
            dtaBenutzer oBenutzer;            // Objekt
            __Date dAktuell = default(__Date);
            string cFilter = "";

            dAktuell = (__Date)this.ResultDate;                     // aktuelles Kalenderdatum

            oBenutzer = new dtaBenutzer( this.Owner );                  // Benutzerfenster mit demselben Owner
            this.EndDialog();                                  // schliesst Dialog

            cFilter = " LDATUM <='" + DToC( dAktuell ) + "' AND " +
                "ANMDATUM <= '" + DToC(dAktuell) + "'";

            __InternalSend(oBenutzer.Server, "SetFilter", new __Usual[] {(__Usual)cFilter});

            oBenutzer.Show( 1 );                                // Benutzerdialog anzeigen

            oBenutzer.ViewAs( new __Symbol("browseview") );

            return __Usual._NIL;
        }                                 // pshSchliessen([p1]) CLASS dlgBenutzerInaktiv
                                          // return value not specified

    }                                     // CLASS dlgBenutzerInaktiv
}                                         // namespace galmeto.biblio

using System.Linq;

using XSharp;                             // for __Usual, __Date
using static XSharp.RT.Functions;

using VO;                                 // for Dialog

namespace galmeto.biblio                 // namespace galmeto.biblio
{
    // ============================================================ from galmeto.biblio
    public partial class dlgKalender : dlgKalender_vo
    {
        protected __Date _dSelectedDate;

        public virtual __Usual dSelectedDate
        {
            get
            {
                return (__Usual)this._dSelectedDate;
            }
        }                                 // dSelectedDate

        // ============================================================ CLASS dlgKalender
        public virtual __Usual pshAbbrechen( params __Usual[] args )
                                          // Dialog geschlossen.
                                          // ============================================================
        {
            this.EndDialog(  );               // schliesst Dialog

            return (__Usual)__Date.NullDate();
        }                                 // pshAbbrechen([p1]) CLASS dlgKalender
                                          // return value not specified

        // ============================================================ CLASS dlgKalender
        public virtual __Usual pshHeute( params __Usual[] args )
                                          // Kalender wird auf den heutigen Tag gesetzt.
                                          // ============================================================
        {
            this.oDCCalendarControl.CurrentDate = (__Usual)Today();

            return __Usual._NIL;
        }                                 // pshHeute([p1]) CLASS dlgKalender
                                          // return value not specified

        // ============================================================ CLASS dlgKalender
        public virtual __Usual pshSchliessen( params __Usual[] args )
                                          // anklicken des Schliessen-Buttons.
                                          // ============================================================
        {
            this._dSelectedDate = CToD( (string)((TextControl)this.oDCSingleLineEdit1).CurrentText );     // aktuelles Kalenderdatum

            this.pshUebernehmen();    // mit Transformation

            this.EndDialog();                 // schliesst Dialog

            return (__Usual)CToD( (string)((TextControl)this.oDCSingleLineEdit1).CurrentText );
        }                                 // pshSchliessen([p1]) CLASS dlgKalender
                                          // return value not specified

        // ============================================================ CLASS dlgKalender
        public virtual __Usual pshUebernehmen( params __Usual[] args )
                                          // nach Anklicken OK
                                          // ============================================================
        {
            this.oDCCalendarControl.CurrentDate = Unformat( (string)((TextControl)this.oDCSingleLineEdit1).CurrentText, "@D", "D" );

            return __Usual._NIL;
        }                                 // pshUebernehmen([p1]) CLASS dlgKalender
                                          // return value not specified
    }                                     // CLASS dlgKalender
}                                         // namespace galmeto.biblio

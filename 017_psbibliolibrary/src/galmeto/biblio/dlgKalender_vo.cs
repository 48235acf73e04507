/*
 * Declares the controls of the calendar dialog and keeps the chosen date as text in
 * oDCSingleLineEdit1. DateChanged writes each new calendar date into that field using the "@D"
 * picture. ResultDate reads the field back through GetResultDate and converts it with CToD. A date
 * typed into the field by hand is therefore also what ResultDate returns.
 */
using System.Linq;

using XSharp;                             // for __Usual
using static XSharp.RT.Functions;

using VO;                                 // for Dialog

namespace galmeto.biblio                 // namespace galmeto.biblio
{
    // ============================================================ from galmeto.biblio
    public class dlgKalender_vo : dlgStandard
    {
        public FixedText oDCtxt1;

        /// <summary>
        /// Edit field that holds the current date as text; DateChanged writes into it and
        /// GetResultDate reads from it.
        /// </summary>
        public SingleLineEdit oDCSingleLineEdit1;

        public PushButton oCCpshSchliessen;

        public PushButton oCCpshUebernehmen;

        /// <summary>
        /// Calendar control whose date changes are copied into oDCSingleLineEdit1 by DateChanged.
        /// </summary>
        public CalendarControl oDCCalendarControl;

        public FixedText oDCfixHeadline;

        public FixedText oDCfixBeschreibung;

        public PushButton oCCpshAbbrechen;

        public FixedBitmap oDCFixedBitmap1;

        // ============================================================ CLASS dlgKalender_vo
        private __Usual GetResultDate()
                                          // Datum aus dem Eingabefeld
                                          // ============================================================
        {
            // Converts the field text with CToD, so it is read under the active date format, the
            // same format that Transform with "@D" writes in DateChanged.
            return (__Usual)CToD( (string)((TextControl)this.oDCSingleLineEdit1).CurrentText );
        }                                 // GetResultDate() CLASS dlgKalender_vo

        // ============================================================ CLASS dlgKalender_vo
        public virtual __Usual DateChanged( params __Usual[] args )
                                          // neues Kalenderdatum ins Eingabefeld übertragen
                                          // - Param0 : oNewDate
                                          // ============================================================
        {
            // The new date comes in as the first argument; without one, NIL is passed to
            // Transform.
            __Usual oNewDate = args.Length >= 1 ? args[0] : __Usual._NIL;

            // The field is written only once it is assigned, so a call made before the edit field
            // exists does nothing.
            if ( this.oDCSingleLineEdit1 != null )
            {
                ((Control)this.oDCSingleLineEdit1).TextValue = Transform( oNewDate, "@D" );
            }

            return __Usual._NIL;
        }                                 // DateChanged([p1]) CLASS dlgKalender_vo
                                          // return value not specified

        public virtual __Usual ResultDate
        {
            get
            {
                // Each read parses the field again, so text edited after the last DateChanged is
                // reflected.
                return this.GetResultDate();
            }
        }                                 // ResultDate
    }                                     // CLASS dlgKalender_vo
}                                         // namespace galmeto.biblio

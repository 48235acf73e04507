using System.Linq;

using XSharp;                             // for __Usual

using VO;                                 // for Dialog

namespace galmeto.biblio                 // namespace galmeto.biblio
{
    // ============================================================ from galmeto.biblio
    public partial class dlgErrorHandler : dlgErrorHandler_vo
    {
        protected short _siDOSError;

        protected short _siFerror;

        protected string sMcpLogFileName;

        protected object oError;

        protected bool isEnlarged;

        protected int SMALLSIZE;

        protected int LARGESIZE;

        protected int WIDTH;

        public virtual XSharp.__Usual siDOSError
        {
            get
            {
                return (__Usual)_siDOSError;
            }
            set
            {
                _siDOSError = (short)value;
            }
        }

        public virtual XSharp.__Usual siFError
        {
            get
            {
                return (__Usual)_siFerror;
            }
            set
            {
                _siFerror = (short)value;
            }
        }

        // ============================================================ CLASS dlgErrorHandler
        public override __Usual Destroy( params __Usual[] args )              // destroy an object
        {
            base.Destroy();

            return __Usual._NIL;
        }                                 // Destroy(argparam_optional)-- VO.Dialog CLASS dlgErrorHandler
                                          // return value not specified

        // ============================================================ CLASS dlgErrorHandler
        public virtual __Usual pshCancel( params __Usual[] args )
                                          // Return the value "0" through "EndDialog()" to the code that has caused the Error.
                                          // ============================================================
        {
            this.EndDialog( 0 );              // from class DialogWindow

            return __Usual._NIL;
        }                                 // pshCancel([p1]) CLASS dlgErrorHandler
                                          // return value not specified

        // ============================================================ CLASS dlgErrorHandler
        public virtual __Usual pshDetails( params __Usual[] args )
                                          // Error-details show/hide (sized-up/tight-down)
                                          // ============================================================
        {
            if ( this.isEnlarged )
            {
                this.Size = new __Usual( new Dimension( WIDTH, SMALLSIZE ) );

                this.isEnlarged = false;
            }
            else
            {
                this.Size = new __Usual( new Dimension( WIDTH, LARGESIZE ) );

                this.isEnlarged = true;
            }

            return __Usual._NIL;
        }                                 // pshDetails([p1]) CLASS dlgErrorHandler
                                          // return value not specified

        // ============================================================ CLASS dlgErrorHandler
        public virtual __Usual pshIgnore( params __Usual[] args )
                                          // Ignore-Button
                                          //  Return the value "1" through "EndDialog()" to the code that has caused the Error.
                                          // ============================================================
        {
            this.EndDialog( 1 );        // from class DialogWindow

            return __Usual._NIL;
        }                                 // pshIgnore([p1]) CLASS dlgErrorHandler
                                          // return value not specified

        // ============================================================ CLASS dlgErrorHandler
        public virtual __Usual pshOsCode( params __Usual[] args )
                                          // Ignore
                                          // ============================================================
        {
            return __Usual._NIL;
        }                                 // pshOsCode([p1]) CLASS dlgErrorHandler
                                          // return value not specified

        // ============================================================ CLASS dlgErrorHandler
        public virtual __Usual pshPrint( params __Usual[] args )
                                          // Print-Button
                                          // ============================================================
        {
            return __Usual._NIL;
        }                                 // pshPrint([p1]) CLASS dlgErrorHandler
                                          // return value not specified

        // ============================================================ CLASS dlgErrorHandler
        public virtual __Usual pshRetry( params __Usual[] args )
                                          // Retry-Button
                                          // Return the value "2" through "EndDialog()" to the code that has caused the Error.
                                          // ============================================================
        {
            this.EndDialog( 2 );        // from class DialogWindow

            return __Usual._NIL;
        }                                 // pshRetry([p1]) CLASS dlgErrorHandler
                                          // return value not specified

        // ============================================================ CLASS dlgErrorHandler
        public virtual __Usual pshView( params __Usual[] args )
                                          // Show the Log-File in a Window of the system-internal text-editor.
                                          // ============================================================
        {
            System.Diagnostics.Process.Start( "notepad", "\"" + this.sMcpLogFileName + "\"" );

            return __Usual._NIL;
        }                                 // pshView([p1]) CLASS dlgErrorHandler
                                          // return value not specified

        // ============================================================ CLASS dlgErrorHandler
        public virtual __Usual SetLanguage( params __Usual[] args )
                                          // ============================================================
        {
            return __Usual._NIL;
        }                                 // SetLanguage([p1]) CLASS dlgErrorHandler
                                          // return value not specified
    }                                     // CLASS dlgErrorHandler
}                                         // namespace galmeto.biblio

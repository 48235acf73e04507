/*
 * Shows the list (*.lst) and label (*.lbl) templates found in the folder cUnterPfad so the user
 * can preview, design, create, delete, print or export them. AktualisiereAnzeige scans that folder
 * and builds rows of {display text, full path} for each kind of template, then fills the list box
 * according to which radio button is pressed. ButtonClick refills the list when the radio choice
 * changes, and ListBoxSelect points the preview control at the matching .lbv or .lsv file. The
 * print, export, design and new actions each build a fresh llDrucken over oServer. cUnterPfad is
 * put directly in front of file names, so it must end with a path separator.
 */
using System;
using System.Text;
using System.Data;
using ADODB;


using VO;
using VOWin32APILibrary;
using XSharp;
using XSharp.Internal;
using static XSharp.RT.Functions;
using static XSharp.Core.Functions;
using static VOWin32APILibrary.Functions;
using Functions = c.Functions;
namespace ps_biblio_library2
{
    public partial class dlgDrucken : dlgDrucken_vo
    {
        // Printserver
        protected llDrucken oPrinter;
        /// <summary>
        /// Data server handed to every llDrucken and designer call made from this dialog.
        /// </summary>
        protected DataServer oServer;
        /// <summary>
        /// One row per .lbl file as {display text, full path}; with no files it is a single row of
        /// NIL, which callers detect by testing the first cell for NIL.
        /// </summary>
        protected __Array aEtiketten;
        /// <summary>
        /// Same row layout and empty marker as aEtiketten, but for .lst files.
        /// </summary>
        protected __Array aListen;
        protected string cUnterPfad;
        protected __Array aSelection;

        /// <summary>
        /// Rescans the template folder, fills the list box and enables or disables the action
        /// buttons; it is called again after designing, creating or deleting a template.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual AktualisiereAnzeige(params __Usual[] a)
        {
            __Array aDateien;
            ushort i;
            ushort lMax;
            string cVorlage = "";
            // Stehen neue Vorlagen zur Verfügung?
            aDateien = Directory(cUnterPfad + "*.lbl", __Usual._NIL);
            lMax = (ushort)ALen(aDateien);

            if (lMax > 0)
            {
                aEtiketten = ArrayNew(lMax, 2);
                for (i = 1; i <= lMax; i++)
                {
                    // Reads the template file as an INI file and takes the Text entry of its
                    // Description section as the display name.
                    cVorlage = AllTrim((string)new IniFile(cUnterPfad + (((__Array)aDateien[((int)(i - 1))])[0])).GetString("Description", "Text"));
                    // If the template has no real description, it is named after its file name
                    // without the extension, e.g. "Adressen.lst" has the dot at position 9 and
                    // gives Left(…, 8) = "Adressen", which is shown as "Adressen (Adressen.lst)".
                    if (__StringEquals(cVorlage, "? (default)"))
                    {
                        cVorlage = Left((string)((__Array)aDateien[((int)(i - 1))])[0], ((uint)(RAt(".", (string)((__Array)aDateien[i - 1])[0]) - 1)));
                    }
                    ((__Array)aEtiketten[i - 1])[0] = cVorlage + " (" + ((__Array)aDateien[i - 1])[0] + ")";
                    ((__Array)aEtiketten[i - 1])[1] = cUnterPfad + ((__Array)aDateien[i - 1])[0];
                }
            }
            else
            {
                // A one-row array with NIL cells stands for "no labels", so later code can test
                // [0][0] without checking the length first.
                aEtiketten = ArrayNew(1, 2);
            }

            aDateien = Directory(cUnterPfad + "*.lst", __Usual._NIL);
            lMax = (ushort)ALen(aDateien);
            Functions.logWrite("Pfad für Listen/Etiketten: " + cUnterPfad);
            if (lMax > 0)
            {
                aListen = ArrayNew(lMax, 2);
                for (i = 1; i <= lMax; i++)
                {
                    cVorlage = AllTrim((string)new IniFile(cUnterPfad + (((__Array)aDateien[i - 1])[0])).GetString("Description", "Text"));
                    if (__StringEquals(cVorlage, "? (default)"))
                    {
                        cVorlage = Left((string)((__Array)aDateien[i - 1])[0], ((uint)(RAt(".", (string)((__Array)aDateien[i - 1])[0]) - 1)));
                    }
                    ((__Array)aListen[i - 1])[0] = cVorlage + " (" + ((__Array)aDateien[i - 1])[0] + ")";
                    ((__Array)aListen[i - 1])[1] = cUnterPfad + ((__Array)aDateien[i - 1])[0];

                    Functions.logWrite("Liste/Etikettenvorlage: " + ((__Array)aListen[i - 1])[0]
                                        + " Pfad: " + ((__Array)aListen[i - 1])[1]);

                }

            }

            else
            {
                Functions.logWrite("keine Vorlagen gefunden!");
                aListen = ArrayNew(1, 2);
            }

            // When neither radio button is pressed yet, lists are preferred, then labels; the list
            // radio is pressed whenever the label radio was not set, even if there are no lists.
            if (oCCrdbEtiketten.Pressed == false && oCCrdbListen.Pressed == false)
            {
                if (((__Array)aListen[0])[0] != __Usual._NIL)
                {
                    oDClstVorlagen.FillUsing(aListen);
                    oDClstVorlagen.CurrentItemNo = 1;
                }
                else if (((__Array)aEtiketten[0])[0] != __Usual._NIL)
                {
                    oDClstVorlagen.FillUsing(aEtiketten);
                    oDClstVorlagen.CurrentItemNo = 1;
                    oCCrdbEtiketten.Pressed = true;
                }

                if (!oCCrdbEtiketten.Pressed)
                {
                    oCCrdbListen.Pressed = true;
                }
            }
            else if (oCCrdbEtiketten.Pressed == true && ((__Array)aEtiketten[0])[0] != __Usual._NIL)
            {

                oDClstVorlagen.FillUsing(aEtiketten);
                oDClstVorlagen.CurrentItemNo = 1;
            }
            else if (oCCrdbListen.Pressed == true && ((__Array)aListen[0])[0] != __Usual._NIL)
            {

                oDClstVorlagen.FillUsing(aListen);
                oDClstVorlagen.CurrentItemNo = 1;
            }
            else
            {
                // An empty array clears the list box, so the ItemCount check below disables the
                // buttons.
                oDClstVorlagen.FillUsing(new __Array());
            }
            // Edit, delete and print need a selected template, so they are only enabled while the
            // list has entries.
            if (oDClstVorlagen.ItemCount == 0)
            {
                oCCpshBearbeiten.Disable();
                oCCpshLoeschen.Disable();
                oCCpshDrucken.Disable();
                oDCcusPreview.Hide();
            }
            else
            {
                oDCcusPreview.Show();

                oCCpshBearbeiten.Enable();
                oCCpshLoeschen.Enable();
                oCCpshDrucken.Enable();
            }
            return __Usual._NIL;
        }

        /// <summary>
        /// Handles the label/list radio buttons. A NIL event is treated like a click on the label
        /// radio.
        /// </summary>
        [ClipperCallingConvention(new string[] { "oEvent" })]
        public override __Usual ButtonClick(params __Usual[] a)
        {
            __Usual oEvent = a.Length >= 1 ? a[0] : __Usual._NIL;
            if (!IsNil(oEvent))
            {
                // The base handler is skipped for a NIL event because there is no real event to
                // pass on.
                base.ButtonClick(oEvent);
            }

            __Usual cOldSelect;
            if (IsNil(oEvent) || (__Symbol)IVarGet(__Usual.ToObject(oEvent), "nameSym") == new __Symbol("RDBETIKETTEN"))
            {
                if (oCCrdbEtiketten.Pressed)
                {
                    if (((__Array)aEtiketten[0])[0] != __Usual._NIL)
                    {
                        // The current position is kept across the refill, so switching kinds
                        // selects the same row number in the other list.
                        cOldSelect = oDClstVorlagen.CurrentItemNo;
                        oDClstVorlagen.FillUsing(aEtiketten);
                        oDClstVorlagen.CurrentItemNo = cOldSelect;
                        // Passing NIL makes ListBoxSelect refresh the preview without forwarding a
                        // fake event to the base class.
                        ListBoxSelect(__Usual._NIL);
                    }
                    else
                    {
                        oDClstVorlagen.FillUsing(new __Array());
                    }
                }
            }
            else if ((__Symbol)IVarGet(__Usual.ToObject(oEvent), "nameSym") == new __Symbol("RDBLISTEN"))
            {
                if (oCCrdbListen.Pressed)
                {
                    if (((__Array)aListen[0])[0] != __Usual._NIL)
                    {

                        cOldSelect = oDClstVorlagen.CurrentItemNo;

                        oDClstVorlagen.FillUsing(aListen);
                        oDClstVorlagen.CurrentItemNo = cOldSelect;
                        ListBoxSelect(__Usual._NIL);
                    }
                    else
                    {
                        oDClstVorlagen.FillUsing(new __Array());
                    }
                }
            }

            if (oDClstVorlagen.ItemCount == 0)
            {
                oCCpshBearbeiten.Disable();
                oCCpshLoeschen.Disable();
                oCCpshDrucken.Disable();
                oDCcusPreview.Hide();
            }
            else
            {
                oDCcusPreview.Show();

                oCCpshBearbeiten.Enable();
                oCCpshLoeschen.Enable();
                oCCpshDrucken.Enable();
            }

            return __Usual._NIL;

        }

        /// <summary>
        /// Runs the given list template through llDrucken with true as the second argument, while
        /// pshDrucken passes false for the same call.
        /// </summary>
        public virtual unsafe __Usual Exportieren(string cExportVorlage)
        {
            // Shows the wait cursor while the print engine is set up.
            SetCursor(LoadCursor(null, new __Psz((IntPtr)IDC_WAIT)));
            oPrinter = new llDrucken(this, new __Usual((object)oServer));
            Functions.LlSetDlgboxMode(10250u);
            oPrinter.DruckeListe(cExportVorlage, true);
            return __Usual._NIL;
        }


        /// <summary>
        /// Refreshes the preview each time the dialog is repainted.
        /// </summary>
        [ClipperCallingConvention(new string[] { "oExposeEvent" })]
        public override __Usual Expose(params __Usual[] a)
        {
            __Usual oEvent = a.Length >= 1 ? a[0] : __Usual._NIL;
            base.Expose(oEvent);
            this.ListBoxSelect();
            return __Usual._NIL;
        }

        [ClipperCallingConvention(new string[] { "oControlEvent" })]
        public override __Usual ListBoxSelect(params __Usual[] a)
        {
            var oControlEvent = a.Length < 1 ? __Usual._NIL : a[0];
            string cFile = "";
            string Version = "";
            __Usual errorOld;

            // Installs psErrorHandler for this method; every return below restores the previous
            // error block first.
            errorOld = ErrorBlock(new EinParameterCodeblock(oError => Functions.psErrorHandler(oError)));

            if (oDClstVorlagen.ItemCount > 0)
            {
                if (oControlEvent != __Usual._NIL)
                {
                    base.ListBoxSelect(oControlEvent);
                }

                // Makes sure a row is selected before reading its value.
                if (oDClstVorlagen.CurrentItemNo == 0)
                {
                    oDClstVorlagen.CurrentItemNo = 1;
                }

                // A NIL value comes from the placeholder row, so there is no template to preview.
                if (oDClstVorlagen.GetItemValue(oDClstVorlagen.CurrentItemNo) == __Usual._NIL)
                {
                    ErrorBlock((Codeblock)errorOld);
                    return __Usual._NIL;
                }
                // The item value is the full template path from the second column; replacing its
                // extension gives the preview file, e.g. "…\Adressen.lst" becomes
                // "…\Adressen.lsv".
                Version = (string)oDClstVorlagen.GetItemValue(oDClstVorlagen.CurrentItemNo);
                cFile = Left(Version, ((uint)(RAt(".", Version) - 1)));

                if (oCCrdbEtiketten.Pressed)
                {
                    cFile += ".lbv";
                }
                else if (oCCrdbListen.Pressed)
                {
                    cFile += ".lsv";
                }

                // Only existing preview files are loaded; otherwise the preview keeps showing
                // whatever it showed before.
                if (File(cFile))
                {
                    try
                    {
                        oDCcusPreview.FileName = cFile;
                        oDCcusPreview.Show();
                    }
                    catch (Exception e)
                    {
                        // Any exception raised while loading the preview is reported to the user
                        // and not rethrown.
                        Functions.FehlerBox("Zugriffsfehler auf die Vorschaudatei! Überprüfen Sie, ob die Datei \r\n" + cFile + "\r\n zugreifbar ist. Die Datei ist evtl. beschädigt. Versuchen Sie, diese Datei zu löschen oder löschen Sie das Listen- \r\noder Etikettenprojekt und erstellen Sie es neu.");
                    }
                }
            }
            ErrorBlock((Codeblock)errorOld);
            return __Usual._NIL;
        }

        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual pshAbbrechen(params __Usual[] a)
        {
            EndDialog();
            return __Usual._NIL;
        }

        /// <summary>
        /// Opens the designer for the selected template, using the current list box value as its
        /// path, and rescans afterwards so renamed or new files show up.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual pshBearbeiten(params __Usual[] a)
        {
            oPrinter = new llDrucken(this, new __Usual((object)oServer));
            if (oCCrdbEtiketten.Pressed)
            {
                oPrinter.DesignLabel(new __Usual((object)oServer), (__Psz)oDClstVorlagen.Value);
            }
            else if (oCCrdbListen.Pressed)
            {
                oPrinter.DesignListe(new __Usual((object)oServer), (__Psz)oDClstVorlagen.Value);
            }

            AktualisiereAnzeige();
            return __Usual._NIL;
        }

        /// <exclude />
        [ClipperCallingConvention(new string[] { })]
        public virtual unsafe __Usual pshDrucken(params __Usual[] a)
        {
            long lSelected;
            string ccMessage;

            // Each print run builds a new llDrucken over oServer and sets the same dialog box mode
            // as Exportieren.
            SetCursor(LoadCursor(null, new __Psz((IntPtr)IDC_WAIT)));
            oPrinter = new llDrucken(this, new __Usual((object)oServer));
            Functions.LlSetDlgboxMode(10250u);
            try
            {


                ///////////////////////////////////////////////////////////
                // Keine Selektion und kein filter gesetzt, 
                // nachfragen, ob alle DSs gedruckt werden?
                //

                if (!((bool)IVarGet(__Usual.ToObject(Owner), "filterGesetzt") || !Empty(IVarGet(oServer, "aSelection"))))
                {
                    // The record count in the message comes from the owner's server, not from
                    // oServer.
                    lSelected = (int)IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(Owner), "server")), "Reccount");
                    ccMessage = "Achtung, es ist kein Filterausdruck oder anderweitige Auswahl der Datensätze über Markierung gesetzt.\r\n\r\n" +
                                      "Es werden " + AllTrim(Str(lSelected))
                                    + " Datensätze gedruckt.\r\n\r\nMit dem Drucken fortfahren?";
                    // Answering no cancels printing.
                    if (!Functions.FabMessageYesNo(ccMessage, "Alle Datensätze drucken?", 2))
                    {
                        return __Usual._NIL;
                    }
                }
            }
            catch (Exception e)
            {

            }

            // The radio button decides whether the selected path is printed as labels or as a
            // list.
            if (oCCrdbEtiketten.Pressed)
            {
                oPrinter.DruckeLabel(oDClstVorlagen.Value);
            }
            else if (oCCrdbListen.Pressed)
            {
                oPrinter.DruckeListe((string)oDClstVorlagen.Value, false);
            }

            return __Usual._NIL;
        } //END METHOD pshDrucken

        /// <exclude />
        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual pshLoeschen(params __Usual[] a)
        {
            TextBox oBox;
            __Usual wahl;
            string cPfad;

            cPfad = "";
            // Copied into a local so the codeblock below can use it.
            cPfad = cUnterPfad;
            oBox = new TextBox(this, "Vorlage löschen?", "Möchten Sie die Vorlage wirklich löschen?")
            {
                Type = MB_YESNO + MB_ICONQUESTION
            };

            wahl = oBox.Show();
            if (wahl == IDYES)
            {
                // Directory returns bare file names, so cPfad is put in front of each one before
                // FErase.
                AEval(Directory(Left((string)oDClstVorlagen.Value, ((uint)(RAt(".", (string)oDClstVorlagen.Value) - 1))) + ".*", __Usual._NIL), new EinParameterCodeblock(aFile => FErase(cPfad + (string)((__Array)aFile)[0])));
                AktualisiereAnzeige();
            }
            else
            {
                return __Usual._NIL;
            }

            return __Usual._NIL;
        }

        /// <exclude />
        [ClipperCallingConvention(new string[] { })]
        public virtual __Usual pshNeu(params __Usual[] a)
        {
            oPrinter = new llDrucken(this, new __Usual((object)oServer));
            if (oCCrdbEtiketten.Pressed)
            {
                oPrinter.DesignLabel(new __Usual((object)oServer), cUnterPfad + "Neue Etikettenvorlage.lbl");
            }
            else if (oCCrdbListen.Pressed)
            {
                oPrinter.DesignListe(new __Usual((object)oServer), cUnterPfad + "Neue Listenvorlage.lst");
            }

            AktualisiereAnzeige();
            return __Usual._NIL;
        }

        /// <summary>
        /// Wraps a lambda as a one-parameter codeblock, so it can serve as an error block or as an
        /// AEval callback.
        /// </summary>
        private sealed class EinParameterCodeblock : Codeblock
        {
            private readonly Func<__Usual, __Usual> ausfuehren;

            public EinParameterCodeblock(Func<__Usual, __Usual> ausfuehren) : base(1)
            {
                this.ausfuehren = ausfuehren;
            }

            public override __Usual Eval(params __Usual[] args)
            {
                // A call without arguments passes NIL to the lambda instead of failing on the
                // index.
                return ausfuehren(args != null && args.Length > 0 ? args[0] : __Usual._NIL);
            }
        }
    }
}

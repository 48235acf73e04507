/*
 * Drives the database connection dialog. The user picks a local or server database, a server, a
 * database name and an authentication mode, can create a new empty database, and presses OK to try
 * the choices as a live connection. The choices go into program globals first. They are written to
 * the registry only after the connection works and the database passes a structure check; on any
 * failure GetIniGlobals reloads the globals. The two enableDisable methods keep the create button
 * and the credential fields in step with the current name and authentication selection.
 */
using System.Linq;
using XSharp;
using VO;
using VOWin32APILibrary;
using static brirevex.Functions;
using static XSharp.RT.Functions;
using static XSharp.VO.Functions;
using static XSharp.Core.Functions;
using static c.Functions;

using static m;

#pragma warning disable 219

public unsafe partial class dlgEnterConnectionString_vo : dlgWindow
{

    protected RadioButton oCCrdbLocalDB;

    protected RadioButton oCCrdbSQLServer;

    protected ComboBox oDCcmbDatenbankServer;

    protected cmbDBName oDCcmbDatenbankName;

    protected PushButton oCCpshDatenbankErstellen;

    protected ComboBox oDCcmbAuthentifizierung;

    protected sleSelnovio oDCsleSQLBenutzername;

    protected sleSelnovio oDCsleSQLPasswort;

    protected PushButton oCCpshOK;

    protected PushButton oCCpshAbbrechen;

    protected FixedText oDCfixWhiteSpace;

    protected GroupBox oDCGroupBox1;

    protected FixedText oDCFixedText6;

    protected FixedText oDCFixedText5;

    protected FixedText oDCFixedText1;

    protected FixedText oDCfixBeschreibung;

    protected FixedText oDCfixCaption;

    protected FixedBitmap oDCFixedBitmap2;

    protected MultiLineEdit oDCsleSQLString;

    protected FixedText oDCFixedText7;

    protected FixedText oDCFixedText8;

    protected FixedText oDCFixedText9;

    protected GroupBox oDCGroupBox2;

    protected GroupBox oDCGroupBox3;

    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual enableDisableDBFeld([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)

    {

        string dbName = "";

        // The text is trimmed so a typed name with stray spaces still matches an existing list
        // entry.
        dbName = AllTrim((string)this.oDCcmbDatenbankName.CurrentText);

        logWrite("DBNAME: " + dbName);



        // FindItem returns 0 when the name is not in the list. An existing database cannot be
        // created again, so a match disables the create button and any unlisted name enables it.
        if ((this.oDCcmbDatenbankName.FindItem(dbName) != 0))
        {

            this.oCCpshDatenbankErstellen.Disable();

            logWrite("disable");

        }

        else
        {

            this.oCCpshDatenbankErstellen.Enable();

            logWrite("enable");

        }
        return __Usual._NIL;

    }



    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual enableDisablePasswortFelder([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)

    {

        // Item 1 of the authentication combo turns off both credential fields, and any other item
        // turns them back on.
        if ((this.oDCcmbAuthentifizierung.CurrentItemNo == 1))
        {

            this.oDCsleSQLPasswort.Disable();

            this.oDCsleSQLBenutzername.Disable();

        }

        else
        {

            this.oDCsleSQLPasswort.Enable();

            this.oDCsleSQLBenutzername.Enable();

        }
        return __Usual._NIL;

    }



    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual fillDatenbankCombo([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)

    {

        // Lists every database on the connected server except the four system databases, so only
        // user databases are offered.
        psAdoRecordSet oRs = (psAdoRecordSet)__Usual.ToObject(getRecordset("select name from sys.databases  WHERE name NOT LIKE 'master' AND name NOT LIKE 'model' AND name NOT LIKE 'msdb' AND name NOT LIKE 'tempdb'"));

        this.oDCcmbDatenbankName.FillUsing(oRs.toArray());

        // This runs again after refilling because the current text may now match a listed name.
        this.enableDisableDBFeld();

        return __Usual._NIL;

    }



    [XSharp.Internal.ClipperCallingConvention(new string[] { "oControlEvent" })]
    public override __Usual ListBoxSelect([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)

    {

        __Usual oControlEvent = (args == null || args.Length < 1) ? __Usual._NIL : args[0];
        base.ListBoxSelect(oControlEvent);

        // The call follows the base handling, so a change of authentication mode updates the
        // credential fields. It runs for any list selection in the dialog but only reads the
        // authentication combo.
        this.enableDisablePasswortFelder();
        return __Usual._NIL;

    }



    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshAbbrechen([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)

    {

        // -1 tells the caller the dialog was cancelled; a saved connection ends with 0 instead.
        this.EndDialog(-1);
        return __Usual._NIL;

    }



    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshDatenbankErstellen([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)

    {

        dynamic dbName = AllTrim((string)this.oDCcmbDatenbankName.CurrentText);

        // Repeats the check from enableDisableDBFeld, so an existing name is refused here too.
        if ((this.oDCcmbDatenbankName.FindItem(dbName) > 0))
        {

            FehlerBox("Es besteht bereits eine Datenbank mit dem Namen " + dbName + ".");

            return __Usual._NIL;

        }

        // Nothing is created until the user confirms with Yes; declining returns false rather than
        // NIL.
        if ( ! FabMessageYesNo("Mit Ihrer Auswahl erstellen Sie eine neue, leere Datenbank mit dem Namen '" + dbName + "'. Normalerweise ist dies nicht nötig, denn Sie können die bereits existierende PSBIBLIO_HAUPTDATENBANK verwenden. Diese Auswahl macht nur dann Sinn, wenn Sie einen zweiten, parallelen Datenbestand verwalten möchten. Bitte beachten Sie, dass für das Betreiben eines zweiten Datenbestandes eine weitere Lizenz nötig ist. Weitere Informationen erhalten Sie auf Anfrage bei support@library-support.example.\r\n\r\nMöchten Sie mit dem Erstellen fortsetzen?", "Achtung!", 2))
        {

            return false;

        }

        // The list is reloaded from the server and the new name selected only when the create
        // succeeds.
        if ((createDatabase(dbName) != false))
        {

            this.fillDatenbankCombo();

            this.oDCcmbDatenbankName.CurrentItem = dbName;

            FehlerBox("Die Datenbank " + dbName + " wurde erfolgreich erstellt.");

        }
        return __Usual._NIL;

    }



    [XSharp.Internal.ClipperCallingConvention(new string[] { })]
    public virtual __Usual pshOK([System.Runtime.CompilerServices.CompilerGenerated] params __Usual[] args)

    {

        string connectionstring = "";

        string uid = "";

        string pwd = "";

        string svr = "";

        string dbname = "";

        svr = AllTrim((string)this.oDCcmbDatenbankServer.CurrentText);

        dbname = AllTrim((string)this.oDCcmbDatenbankName.CurrentText);

        connectionstring = AllTrim((string)this.oDCsleSQLString.CurrentText);

        uid = AllTrim((string)this.oDCsleSQLBenutzername.CurrentText);

        pwd = AllTrim((string)this.oDCsleSQLPasswort.CurrentText);

        // The values are stored as globals before getAdoConnection runs; both failure paths below
        // call GetIniGlobals to reload them.
        AddGlobal(_sql_alternativerconnectionstring,connectionstring);

        AddGlobal(_sql_servername,svr);

        AddGlobal(_sql_datenbankname,dbname);

        AddGlobal(_sql_benutzername,uid);

        AddGlobal(_sql_passwort,pwd);

        AddGlobal(_sql_auth_modus,this.oDCcmbAuthentifizierung.CurrentItemNo);

        // The server flag here comes from the SQL Server radio button, while the registry value
        // further down is derived from the local database button.
        AddGlobal(_sql_verwendesqlserver,(bool)this.oCCrdbSQLServer.Pressed);

        // This buttonless dialog serves as a wait message while the connection is opened, and it
        // is closed straight after.
        dlgNoButtonDialog oDlg = new dlgNoButtonDialog(this,"Stelle Verbindung zur Datenbank her...",false);

        oDlg.Show(3);

        // Clears any stored connection before getAdoConnection is called.
        AddGlobal(_adoconnection,__Usual._NIL);

        Xs2Ado.AdoConnection oAdo = (Xs2Ado.AdoConnection)__Usual.ToObject(getAdoConnection());

        oDlg.EndDialog();
        

        if ( ! IsNil(oAdo))
        {

            // The table check and the update step are skipped when the registry value
            // INSTALLIERE_BEISPIEL_DB is 1.
            if ((psQueryRTRegInt("INSTALLIERE_BEISPIEL_DB",VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE) != 1))
            {

                // A count of 0 means the key tables were not found. The dialog then reports a
                // database without the expected structure, reloads the globals and stays open.
                if ((((psAdoRecordSet)__Usual.ToObject(getRecordset("SELECT count(*) as existing_important_tables FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='BASE TABLE' AND TABLE_NAME='medien' OR TABLE_NAME='benutzer'"))).FieldGet(_existing_important_tables) == 0))
                {

                    FehlerBox("Die Verbindung zur Datenbank konnte zwar hergestellt werden, es scheint sich aber um eine Datenbank *ohne ps-biblio-Struktur* zu handeln.");

                    GetIniGlobals();

                    return __Usual._NIL;

                }

                // Runs only for databases that passed the structure check.
                checkForDatabaseUpdates();

            }

            // The registry is written only after a working connection, so a failed attempt leaves
            // the stored settings untouched.
            psSetRTRegString("SQL_DATENBANKSERVER",svr,VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);

            psSetRTRegString("SQL_DATENBANKNAME",dbname,VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);

            psSetRTRegString("SQL_BENUTZERNAME",uid,VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);

            // The password is stored after Crypt and ChrStringEnc, not as entered.
            psSetRTRegString("SQL_PASSWORT",ChrStringEnc(XSharp.VO.Functions.Crypt(pwd, "CRYPT_KEY_PLACEHOLDER")),VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);

            // This is the only registry write in this method that passes no explicit hive
            // argument.
            psSetRTRegInt("SQL_AUTH_MODUS",this.oDCcmbAuthentifizierung.CurrentItemNo);

            // A pressed local database button stores 0, and any other state stores 1.
            if ((this.oCCrdbLocalDB.Pressed == true))
            {

                psSetRTRegInt("SQL_VerwendeServer",0,VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);

            }

            else
            {

                psSetRTRegInt("SQL_VerwendeServer",1,VOWin32APILibrary.Functions.HKEY_LOCAL_MACHINE);

            }

            // 0 signals a successful, saved connection to the caller.
            this.EndDialog(0);

        }

        else
        {

            // The message appends the text held in the _lasterror global; the globals are reloaded
            // and the dialog stays open for another try.
            FehlerBox("Die Verbindung zur Datenbank konnte nicht hergestellt werden: \r\n\r\n" + GetGlobal(_lasterror));

            GetIniGlobals();

            return __Usual._NIL;

        }
        return __Usual._NIL;

    }

}

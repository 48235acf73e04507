/*
 * Configures the runtime, stores a database directory and an ini path as globals, sets date and
 * number formats, then shows the e-mail dialog and runs the event loop.
 */
using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;

public class MyApp : VO.App
{
    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual Start(params __Usual[] args) {
        SetNatDLL(@"German.DLL");
        SetDeleted(true);
        SetExclusive(false);
        brirevex.Functions.AddGlobal(ResourceSymbols._dbdir,@"C:\TEMP\BIBTEST8\DATENBANKEN\");
        // Builds the path from the directory global stored just above, so it must come after that
        // line.
        brirevex.Functions.AddGlobal(ResourceSymbols._psbiblio_e_mail_global_ini, brirevex.Functions.GetGlobal(ResourceSymbols._dbdir) + "psbiblio_e_mail_global.ini");

        // Two-digit years fall into 1925 through 2024.
        XSharp.RT.Functions.Set(XSharp.Set.Epoch, 1925);
        SetDateCountry( 5);
        SetCentury(true);
        SetDecimalSep(Asc(@","));
        SetThousandSep(Asc(@"."));
        brirevex.Functions.SetGlobal( ResourceSymbols._tooltiptimeout, 10000 );
        brirevex.Functions.SetGlobal( ResourceSymbols._editfocusselect, 0 );
        new dlgEMail().Show();
        // Start returns only after this loop ends.
        Exec();
        return __Usual._NIL;
    }

    [ClipperCallingConvention(new string[] { "oOwner" })]
    public MyApp(params __Usual[] args):base(args) {
    }
}

/*
 * Holds one record whose fields are filled by position from the constructor arguments, in the
 * order listed in its attribute. Missing trailing arguments read as NIL. Each image path falls
 * back to a placeholder picture in the directory from the _dir_mcodepics global when no path is
 * given or the file does not exist.
 */
using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static brirevex.Functions;
using Functions = c.Functions;

public class Mediencode
{
    public string cMText = "";
    public int nFrist;
    public int nVerlFrist;
    public __Float nTarif;
    public __Date dRDatum;
    public __Float nMahngebWoche;
    public int nMCode;
    public int nMaxAnzahl;
    public __Float nMahngebTag;
    public bool lNochmal;
    public __Float nVormerkgeb;
    public string cBildDatei = "";
    public string cBildDateiGross = "";
    public __Date dVerlDatum;

    public virtual __Usual lVerlaengerbar
    {
        get { return lNochmal; }
    }

    [ClipperCallingConvention(new string[] { "cMText", "nFrist", "nVerlFrist", "nTarif", "dRDatum", "dVerlDatum", "nMahngebWoche", "nMCode", "nMaxAnzahl", "nMahngebTag", "lNochmal", "nVormerkgeb", "cBildDatei", "cBildDateiGross" })]
    public Mediencode(params __Usual[] args)
    {
        int count = args != null ? args.Length : 0;
        // This local helper returns NIL for any index past the supplied arguments, so callers may
        // pass fewer than fourteen values.
        __Usual Arg(int index) => index < count ? args[index] : __Usual._NIL;

        __Usual bildDatei = Arg(12);
        __Usual bildDateiGross = Arg(13);

        // Argument 5 is dVerlDatum, which differs from the order of the field declarations;
        // callers must follow the attribute's order.
        this.cMText = (string)Arg(0);
        this.nFrist = (int)Arg(1);
        this.nVerlFrist = (int)Arg(2);
        this.nTarif = (__Float)Arg(3);
        this.dRDatum = (__Date)Arg(4);
        this.dVerlDatum = (__Date)Arg(5);
        this.nMahngebWoche = (__Float)Arg(6);
        this.nMCode = (int)Arg(7);
        this.nMaxAnzahl = (int)Arg(8);
        this.nMahngebTag = (__Float)Arg(9);
        this.lNochmal = (bool)Arg(10);
        this.nVormerkgeb = (__Float)Arg(11);
        if (!IsNil(bildDatei) && File((string)bildDatei))
        {
            this.cBildDatei = (string)bildDatei;
        }
        else
        {
            // This fallback applies when argument 12 is NIL or names no existing file; argument 13
            // below follows the same rule.
            this.cBildDatei = Functions.PathCorrect(GetGlobal(m._dir_mcodepics)) + "\\unbekannt.jpg";
        }
        if (!IsNil(bildDateiGross) && File((string)bildDateiGross))
        {
            this.cBildDateiGross = (string)bildDateiGross;
        }
        else
        {
            this.cBildDateiGross = Functions.PathCorrect(GetGlobal(m._dir_mcodepics)) + "\\unbekannt_gross.jpg";
        }
    }
}

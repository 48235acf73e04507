/*
 * Lets the user pick a klasse value from a dropdown listing the distinct non-null klasse values of
 * benutzer, sorted ascending. After the dialog ends, result holds the chosen item, or an empty
 * string on cancel.
 */
using XSharp;
using VO;

public class dlgKlasseSuchen : dlgStandard
{
    public VO.FixedText oDCtxt1;
    public VO.PushButton oCCpshOK;
    public VO.PushButton oCCpshAbbrechen;
    public VO.FixedText oDCtxt2;
    public VO.FixedText oDCfixCaption;
    public VO.FixedText oDCfixBeschreibung;
    public VO.FixedBitmap oDCFixedBitmap1;
    public cmbSelnovio oDCcmbKlasse;

    /// <summary>
    /// Stays null until OK or cancel sets it.
    /// </summary>
    protected string _result;
    public dlgKlasseSuchen(params __Usual[] args) : base(args) { }

    public virtual __Usual result
    {
        get
        {
            return _result;
        }
    }

    public override __Usual PostInit(params __Usual[] args)
    {
        dbQuery oQuery;

        oQuery = new dbQuery("select distinct klasse from benutzer where klasse is not null order by klasse asc", "KLASSEN");

        oDCcmbKlasse.FillUsing(oQuery, m._klasse, m._klasse);

        // Preselects item 1 so OK yields a value without user selection.
        oDCcmbKlasse.SelectItem(1);

        return default(__Usual);
    }

    public virtual __Usual pshAbbrechen(params __Usual[] args)
    {
        // The empty string tells the caller no klasse was chosen.
        _result = "";

        this.EndDialog();

        return default(__Usual);
    }

    public virtual __Usual pshOK(params __Usual[] args)
    {
        _result = (string)oDCcmbKlasse.CurrentItem;

        this.EndDialog();

        return default(__Usual);
    }
}

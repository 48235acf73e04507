/// <summary>
/// Holds the library version as a labeled long string and as a bare number string.
/// </summary>
public static class AdoVersion
{
    public const string cLongVo2AdoVersion = "Xs2Ado 5.0.5.0";
    public const string cShortVo2AdoVersion = "5.0.5.0";
}

/*
 * Mirrors the rich edit link notification: header, message, its parameters and character range.
 */
using XSharp.Internal;

[VoStruct(32, 4)]
public struct _winENLINK {
    public VO._winNMHDR mmhdr ;
    public uint msg ;
    public uint wParam ;
    public uint lParam ;
    public VO._WINcharrange chrg ;
}

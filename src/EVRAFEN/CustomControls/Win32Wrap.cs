/// <summary>
/// Holds Win32 window-style flag values for custom controls' border appearance.
/// </summary>
public class Win32Wrap
{
    /// <summary>
    /// Extended style: gives a sunken edge, set through extended-style bits.
    /// </summary>
    public const int WS_EX_CLIENTEDGE = 0x00000200;
    public const int WS_BORDER = 0x00800000;
}

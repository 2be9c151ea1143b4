namespace RalleTia.App.ViewModels;

/// <summary>
/// How a device icon is drawn: an icon-font glyph, or one of the drawn shapes for the Macs the
/// font has no glyph for.
/// </summary>
public enum DeviceShape
{
    Glyph = 0,
    MacStudio,
    MacMini
}

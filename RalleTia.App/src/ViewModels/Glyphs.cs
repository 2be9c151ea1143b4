/*
 * Holds icon-font strings for device kinds and finished-session states, and picks a device icon
 * from a device type and an optional form. SessionViewModel calls ForDevice for its DeviceGlyph
 * and uses the four status constants for its StatusGlyph.
 */
using RalleTia.Core.Protocol;

namespace RalleTia.App.ViewModels;

/// Icon-font code points for devices and session states.
public static class Glyphs
{
    public const string DevicePhone = "\uF5E1";
    public const string DeviceTablet = "\uF77A";
    public const string DeviceLaptop = "\uF4C4";
    public const string DeviceDesktopMac = "\uE49A";
    /// Beyond the BMP, so it is a surrogate pair.
    public const string DeviceDesktopTower = "\U000F011B";
    public const string DeviceDesktop = "\uF35A";
    public const string DevicePhoneLaptop = "\uF5EB";
    public const string Completed = "\uE930";
    public const string Cancelled = "\uEA39";
    public const string Denied = "\uE733";
    public const string Failed = "\uE7BA";
    public const string Photo = "\uEB9F";
    public const string Photos = "\uE91B";
    public const string Folder = "\uE8B7";

    /// <summary>
    /// Matches the type first, then, for Mac and Win only, the form after it has gone through
    /// DeviceForms.Known; Phone and Pad ignore the form, and any other type gets the
    /// phone-and-laptop icon. A Mac Studio and a Mac mini share the tower glyph and differ only by
    /// the DeviceShape returned, so a caller must read the shape to tell them apart. A Mac whose
    /// form matches none of the four arms gets the laptop icon; a Win whose form is neither Laptop
    /// nor Tower gets the desktop icon.
    /// </summary>
    public static DeviceGlyph ForDevice(DeviceType type, DeviceForm? form)
    {
        var known = DeviceForms.Known(form);
        return type switch
        {
            DeviceType.Mac => known switch
            {
                DeviceForm.Desktop => new DeviceGlyph(DeviceDesktopMac, DeviceShape.Glyph),
                DeviceForm.Studio => new DeviceGlyph(DeviceDesktopTower, DeviceShape.MacStudio),
                DeviceForm.Mini => new DeviceGlyph(DeviceDesktopTower, DeviceShape.MacMini),
                DeviceForm.Tower => new DeviceGlyph(DeviceDesktopTower, DeviceShape.Glyph),
                _ => new DeviceGlyph(DeviceLaptop, DeviceShape.Glyph),
            },
            DeviceType.Phone => new DeviceGlyph(DevicePhone, DeviceShape.Glyph),
            DeviceType.Pad => new DeviceGlyph(DeviceTablet, DeviceShape.Glyph),
            DeviceType.Win => known switch
            {
                DeviceForm.Laptop => new DeviceGlyph(DeviceLaptop, DeviceShape.Glyph),
                DeviceForm.Tower => new DeviceGlyph(DeviceDesktopTower, DeviceShape.Glyph),
                _ => new DeviceGlyph(DeviceDesktop, DeviceShape.Glyph),
            },
            _ => new DeviceGlyph(DevicePhoneLaptop, DeviceShape.Glyph),
        };
    }
}

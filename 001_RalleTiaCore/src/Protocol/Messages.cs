using System.Text.Json.Serialization;

namespace RalleTia.Core.Protocol;

// Wire enums; each one (de)serialises by name through LenientEnumConverter<T>.
[JsonConverter(typeof(LenientEnumConverter<DeviceType>))]
public enum DeviceType { Android = 1, Windows = 2 }

/// <summary>
/// With no explicit values, Denied is 0, so a default-initialised DenyReason is Denied.
/// </summary>
[JsonConverter(typeof(LenientEnumConverter<DenyReason>))]
public enum DenyReason { Denied, Stale, RateLimited }

[JsonConverter(typeof(LenientEnumConverter<DeviceForm>))]
public enum DeviceForm
{
    /// <summary>
    /// Values are written by name, so renaming a member changes the wire text while renumbering
    /// does not.
    /// </summary>
    Phone = 0,
    Tablet = 1,
    Laptop = 2,
    Desktop = 3,

    /// <summary>
    /// Numbers leave gaps between groups; new members can take unused numbers without shifting
    /// existing ones.
    /// </summary>
    Pixel = 10, PixelPro = 11, Pixel6 = 12, Pixel7 = 13, Pixel8 = 14, Pixel9 = 15,
    Pixel6A = 16, Pixel7A = 17, Pixel8A = 18, Pixel9A = 19,
    PixelFold = 20, PixelTablet = 21,

    Galaxy = 30, GalaxyP = 31, GalaxyS = 32, GalaxyZ = 33, GalaxyA = 34, GalaxyM = 35, GalaxyF = 36, GalaxyTab = 37,

    IPhone = 40, IPad = 41, Mac = 42,

    Netgear = 50, TpLink = 51, Asus = 52, Belkin = 53, Huawei = 54, Synology = 55, Google = 56,
    Microsoft = 57, Lenovo = 58, Dell = 59, Acer = 60, Brother = 61, Canon = 62, Epson = 63, HP = 64,
    LG = 65, Motorola = 66, Nvidia = 67, Nokia = 68, OnePlus = 69, Oppo = 70, Panasonic = 71, Roku = 72,
    Samsung = 73, Sony = 74, Workstation = 75, Vodafone = 76, Xiaomi = 77, YouTube = 78,

    /// <summary>
    /// Written as "d17Flagship", "d17Mini", "d17SE"; StripMisplacedDigitUnderscore also accepts
    /// "d_17Mini".
    /// </summary>
    D17Flagship = 90, D17Mini = 91, D17SE = 92
}

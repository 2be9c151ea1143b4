/*
 * Wraps a stored trusted device for display. Each property reads from the wrapped record on every
 * access to give the shown name, the uppercased code, the glyph and the remove label.
 */
using RalleTia.App.Services;
using RalleTia.Core.Identity;

namespace RalleTia.App.ViewModels;

/// <summary>Immutable paired-device value.</summary>
public sealed class TrustedDeviceViewModel(TrustedDevice device)
{
    public TrustedDevice Device { get; } = device;

    public string DeviceId => Device.DeviceId;

    // A device stored without a name shows as unknown.
    public string Name => string.IsNullOrEmpty(Device.Name) ? Strings.Get("UnknownDevice") : Device.Name;
    public string Code => Device.Fingerprint.ToUpperInvariant();
    public DeviceGlyph Glyph => Glyphs.ForDevice(Device.DeviceType, Device.Form);
    /// <summary>
    /// Builds on Name rather than Device.Name, so an unnamed device's label carries the
    /// unknown-device text.
    /// </summary>
    public string RemoveLabel => Strings.Format("RemoveDeviceFormat", Name);
}

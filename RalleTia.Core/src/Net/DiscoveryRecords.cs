using System.Globalization;
using RalleTia.Core.Identity;
using RalleTia.Core.Protocol;

namespace RalleTia.Core.Net;

/// <summary>TXT records as the discovery protocol describes them.</summary>
public static class DiscoveryRecords
{
    /// <summary>The TXT record this device advertises; version first, since it's the cheapest compatibility check.</summary>
    public static IReadOnlyDictionary<string, string> Txt(LocalIdentity identity)
    {
        // Every key except "fm" is always present; values are passed through unchanged, including
        // empty strings.
        var txt = new Dictionary<string, string>
        {
            ["v"] = 5.ToString(CultureInfo.InvariantCulture),
            ["id"] = identity.DeviceId,
            ["name"] = identity.Name,
            ["dt"] = WireEnum.ToWire(identity.DeviceType),
            ["os"] = identity.Os,
            ["fp"] = identity.Fingerprint,
        };
        // "fm" is written only when the identity has a form and that form has a wire value, so
        // older readers never see an unknown key.
        if (identity.Form is { } form && WireEnum.ToWire(form) is { } formWire)
            txt["fm"] = formWire;
        return txt;
    }

    /// <summary>
    /// A device read from a TXT record, or <c>null</c> when the record carries our own id
    /// or no device id at all, since there's no way to tell devices apart without it.
    /// </summary>
    public static DiscoveredDevice? Parse(
        IReadOnlyDictionary<string, string> txt, string? ownDeviceId) =>
        txt.TryGetValue("id", out var deviceId)
        && !string.IsNullOrEmpty(deviceId) && deviceId != ownDeviceId
            ? new DiscoveredDevice
            {
                DeviceId = deviceId,
                Name = txt.GetValueOrDefault("name") is { Length: > 0 } name ? name : deviceId,
                DeviceType = WireEnum.FromWire<DeviceType>(txt.GetValueOrDefault("dt")),
                Os = txt.GetValueOrDefault("os") ?? "",
                Fingerprint = txt.GetValueOrDefault("fp") ?? "",
                ProtocolVersion = int.TryParse(
                    txt.GetValueOrDefault("v"), NumberStyles.None, CultureInfo.InvariantCulture, out var v)
                    ? v : 0,
                Form = DeviceForms.FromWire(txt.GetValueOrDefault("fm")),
            }
            : null;
}

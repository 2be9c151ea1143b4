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
            [TxtKeys.Version] = TransferProtocol.Version.ToString(CultureInfo.InvariantCulture),
            [TxtKeys.DeviceId] = identity.DeviceId,
            [TxtKeys.Name] = identity.Name,
            [TxtKeys.DeviceType] = WireEnum.ToWire(identity.DeviceType),
            [TxtKeys.Os] = identity.Os,
            [TxtKeys.Fingerprint] = identity.Fingerprint,
        };
        // "fm" is written only when the identity has a form and that form has a wire value, so
        // older readers never see an unknown key.
        if (identity.Form is { } form && WireEnum.ToWire(form) is { } formWire)
            txt[TxtKeys.Form] = formWire;
        return txt;
    }

    /// <summary>
    /// A device read from a TXT record, or <c>null</c> when the record carries our own id
    /// or no device id at all, since there's no way to tell devices apart without it.
    /// </summary>
    public static DiscoveredDevice? Parse(
        IReadOnlyDictionary<string, string> txt, string? ownDeviceId) =>
        txt.TryGetValue(TxtKeys.DeviceId, out var deviceId)
        && !string.IsNullOrEmpty(deviceId) && deviceId != ownDeviceId
            ? new DiscoveredDevice
            {
                DeviceId = deviceId,
                Name = txt.GetValueOrDefault(TxtKeys.Name) is { Length: > 0 } name ? name : deviceId,
                DeviceType = WireEnum.FromWire<DeviceType>(txt.GetValueOrDefault(TxtKeys.DeviceType)),
                Os = txt.GetValueOrDefault(TxtKeys.Os) ?? "",
                Fingerprint = txt.GetValueOrDefault(TxtKeys.Fingerprint) ?? "",
                ProtocolVersion = int.TryParse(
                    txt.GetValueOrDefault(TxtKeys.Version), NumberStyles.None, CultureInfo.InvariantCulture, out var v)
                    ? v : 0,
                Form = DeviceForms.FromWire(txt.GetValueOrDefault(TxtKeys.Form)),
            }
            : null;
}

using System.Reflection;

namespace RalleTia.Core.Protocol;

/// <summary>The text a wire enum member is sent as.</summary>
[AttributeUsage(AttributeTargets.Field)]
public sealed class WireValueAttribute(string value) : Attribute
{
    public string Value { get; } = value;
}

// Wire text <-> enum through the WireValue attributes; members without one have no wire form.
public static class WireEnum
{
    public static string? ToWire<T>(this T value) where T : struct, Enum =>
        typeof(T).GetField(value.ToString())?.GetCustomAttribute<WireValueAttribute>()?.Value;

    // Anything that is not one of T's wire values gives default, which is Unknown.
    public static T FromWire<T>(string? wire) where T : struct, Enum
    {
        foreach (var value in Enum.GetValues<T>())
            if (wire is not null && value.ToWire() == wire)
                return value;
        return default;
    }
}

public static class DeviceForms
{
    // Null for Unknown and for a number that names no member.
    public static DeviceForm? Known(DeviceForm? form) =>
        form is { } value && value != DeviceForm.Unknown && Enum.IsDefined(value) ? value : null;

    public static DeviceForm? FromWire(string? wire) => Known(WireEnum.FromWire<DeviceForm>(wire));
}

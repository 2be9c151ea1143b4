using CommunityToolkit.Mvvm.ComponentModel;
using RalleTia.App.Services;
using RalleTia.Core.Net;
using RalleTia.Core.Protocol;

namespace RalleTia.App.ViewModels;

/// <summary>One device tile.</summary>
public sealed partial class DeviceViewModel : ObservableObject
{
    public DeviceViewModel(DiscoveredDevice device) => this.device = device;

    /// <summary>A bare named peer with no fingerprint, keyed by its name under the legacy prefix.</summary>
    public static DiscoveredDevice LegacyPeer(string name) => new()
    {
        DeviceId = "legacy:" + name,
        Name = name,
        DeviceType = Core.Protocol.DeviceType.Unknown,
        ProtocolVersion = 0,
    };

    /// <summary>
    /// Replacing the device swaps every derived value, so all of them must be announced or bound
    /// tiles show stale text.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DeviceId), nameof(Name), nameof(Code), nameof(Glyph), nameof(HasCode), nameof(CodeOpacity), nameof(AccessibleName), nameof(NeedsUpdate), nameof(IsUsable), nameof(IsClickable), nameof(TileOpacity), nameof(ToolTip))]
    private DiscoveredDevice device;

    /// <summary>
    /// Only the usability values depend on IsEnabled; the code and name stay as they are.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsUsable), nameof(IsClickable), nameof(TileOpacity))]
    private bool isEnabled = true;

    public string DeviceId => Device.DeviceId;
    public string Name => Device.Name;
    public string Code => HasCode ? Device.Fingerprint.ToUpperInvariant() : " ";

    /// <summary>Whether this device has a code. Without one, Code is a single space that keeps the tile's
    /// height, so a code appearing later cannot shift the list.</summary>
    public bool HasCode => Device.Fingerprint.Length > 0;
    public double CodeOpacity => HasCode ? 1 : 0;

    public DeviceGlyph Glyph => Glyphs.ForDevice(Device.DeviceType, Device.Form);

    public bool NeedsUpdate => !Device.IsCompatible;
    public bool IsUsable => IsEnabled && !NeedsUpdate;
    /// <summary>
    /// A device needing an update stays clickable even when disabled, so its update message can
    /// still be reached.
    /// </summary>
    public bool IsClickable => IsEnabled || NeedsUpdate;
    /// <summary>
    /// A disabled tile that needs no update drops to half opacity; every other tile is at full.
    /// </summary>
    public double TileOpacity => IsClickable ? 1 : .5;

    public string ToolTip => Strings.Get(NeedsUpdate ? "UpdateDeviceMessage" : "DeviceTileToolTip");

    public string AccessibleName
    {
        get
        {
            // The code is introduced by a spoken word, so screen readers say what its five characters are.
            string name = HasCode ? $"{Name}, {Strings.Get("CodeWord")} {Code}" : Name;
            // The update notice follows the name and code so screen readers give the same
            // warning the tooltip shows.
            return NeedsUpdate ? $"{name}. {Strings.Get("UpdateDeviceMessage")}" : name;
        }
    }
}

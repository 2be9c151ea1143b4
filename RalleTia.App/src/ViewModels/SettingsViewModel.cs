/*
 * Binds the settings page to a SettingsStore and a TrustStore. Load copies the stored
 * TransferSettings into observable properties while _loading is set, and each generated On…Changed
 * hook writes one field back through Save, which skips writes made during Load. Text boxes first
 * put their text into draft fields, so the ExampleText preview and UsesSequence update before
 * anything is saved; assigning the property, directly or through CommitText, clears the draft and
 * saves. Store events rerun Load or RefreshTrusted on the dispatcher, and Detach must be called to
 * drop those subscriptions.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using RalleTia.App.Services;
using RalleTia.Core.Identity;
using RalleTia.Core.Media;
using RalleTia.Core.Receive;
using RalleTia.Core.Settings;
using Microsoft.UI.Dispatching;

namespace RalleTia.App.ViewModels;

public sealed partial class SettingsViewModel : ObservableObject
{
    /// <summary>
    /// Null entries in a token menu stay null in the returned list instead of becoming TokenChoice
    /// items.
    /// </summary>
    public static IReadOnlyList<TokenChoice> FileNameTokens { get; } = Choices(NameTokens.FileNameMenu);
    public static IReadOnlyList<TokenChoice> FolderTokens { get; } = Choices(NameTokens.FolderMenu);

    /// <summary>
    /// Positions are SubfolderFormat values: SubfolderIndex is cast straight to SubfolderFormat,
    /// the last entry is Custom, and OnSubfolderIndexChanged clamps to 0–7, one index per entry.
    /// The date labels follow the fixed sample capture time that ExampleText uses.
    /// </summary>
    public string[] SubfolderChoices { get; } =
        [Strings.Get("SubfolderNone"), "2026", "2026.07", "2026.07.14", "2026\\07", "2026\\07.14", "2026\\07\\14", Strings.Get("CustomChoice")];

    /// <summary>
    /// Positions are FileNameStyle values, with Custom last; OnStyleIndexChanged clamps to 0–3, one
    /// index per entry.
    /// </summary>
    public string[] StyleChoices { get; } =
    [
        Strings.Get("StyleFilename"),
        Strings.Get("StyleDateTime"),
        Strings.Get("StyleSequential"),
        Strings.Get("CustomChoice")
    ];

    /// <summary>
    /// Index 0 means no padding, and index k pads to k+1 digits, so index 3 ("0001") pads to 4.
    /// </summary>
    public string[] DigitChoices { get; } =
        [Strings.Get("NoPadding"), "01", "001", "0001", "00001", "000001"];

    public ObservableCollection<TrustedDeviceViewModel> TrustedDevices { get; } = new();
    public string AppName { get; } = Strings.Get("AppDisplayName");
    /// <summary>
    /// A missing assembly version shows as 0.0.0; ToString(3) keeps major.minor.build.
    /// </summary>
    public string VersionText { get; } = Strings.Format(
        "AboutVersionFormat",
        (typeof(SettingsViewModel).Assembly.GetName().Version ?? new Version(0, 0, 0)).ToString(3));
    /// <summary>
    /// Set by the host; gets the current location and returns the chosen path, or null to keep it.
    /// While unset, ChooseSaveFolder does nothing.
    /// </summary>
    public Func<string, Task<string?>>? ChooseFolder { get; set; }

    public string DeviceName { get; }
    public string DeviceCode { get; }

    [ObservableProperty] private bool notifyWhenFinished;
    /// <summary>
    /// 0 means save to the fixed location and 1 means ask each time; see OnLocationIndexChanged.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowsSelectedLocation))]
    private int locationIndex;
    public bool ShowsSelectedLocation => LocationIndex == 0;
    [ObservableProperty] private string saveLocation = "";
    [ObservableProperty] private bool openFolderWhenFinished;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsCustomSubfolder), nameof(ExampleText))]
    private int subfolderIndex;
    public bool IsCustomSubfolder => SubfolderIndex == (int)SubfolderFormat.Custom;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ExampleText))]
    private string subfolderTemplate = "";
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsCustomStyle), nameof(IsSequentialStyle), nameof(UsesSequence), nameof(CanApplyToAlbums), nameof(ExampleText))]
    private int styleIndex;
    public bool IsCustomStyle => StyleIndex == (int)FileNameStyle.Custom;
    public bool IsSequentialStyle => StyleIndex == (int)FileNameStyle.Sequential;
    /// <summary>
    /// The Custom case reads the live template, so an uncommitted draft already changes this value.
    /// </summary>
    public bool UsesSequence => IsSequentialStyle || (IsCustomStyle && NameTokens.UsesSequence(LiveFileNameTemplate));
    public bool CanApplyToAlbums => StyleIndex != (int)FileNameStyle.Filename;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(UsesSequence), nameof(ExampleText))]
    private string fileNameTemplate = "";
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ExampleText))]
    private string sequentialPrefix = "";
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ExampleText))]
    private double sequentialStart;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ExampleText))]
    private int digitsIndex;
    [ObservableProperty] private bool applyStyleToAlbumItems;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(SendMediaOnly))]
    private bool keepFolderStructure;

    /// <summary>
    /// Inverted view of KeepFolderStructure; the setter goes through that property, so its change
    /// hook does the saving.
    /// </summary>
    public bool SendMediaOnly
    {
        get => !KeepFolderStructure;
        set => KeepFolderStructure = !value;
    }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasNoTrustedDevices))]
    private bool hasTrustedDevices;
    public bool HasNoTrustedDevices => !HasTrustedDevices;
    private readonly SettingsStore _store;
    private readonly TrustStore _trustStore;
    private readonly DispatcherQueue _dispatcher;
    /// <summary>
    /// True only inside Load, so values copied from the store are not written straight back.
    /// </summary>
    private bool _loading;
    /// <summary>
    /// Null means no pending edit; otherwise the text-box content that has not yet been assigned to
    /// its property.
    /// </summary>
    private string? _subfolderDraft;
    private string? _fileNameDraft;
    private string? _prefixDraft;

    private static List<TokenChoice> Choices(IReadOnlyList<string> tokens) =>
        tokens.Select(token => token is null ? null! : new TokenChoice(token, Strings.Get("Token" + NameTokens.Name(token)))).ToList();

    /// <summary>
    /// Appends to the live text, including any draft, and assigns the property, which saves it and
    /// clears the draft.
    /// </summary>
    public void InsertFileNameToken(string token) => FileNameTemplate = LiveFileNameTemplate + token;
    public void InsertFolderToken(string token) => SubfolderTemplate = LiveSubfolderTemplate + token;

    private string LiveSubfolderTemplate => _subfolderDraft ?? SubfolderTemplate;
    private string LiveFileNameTemplate => _fileNameDraft ?? FileNameTemplate;
    private string LiveSequentialPrefix => _prefixDraft ?? SequentialPrefix;

    /// <summary>
    /// Updates only the preview; nothing is saved until the property is assigned or CommitText
    /// runs.
    /// </summary>
    public void EditSubfolderTemplate(string text)
    {
        _subfolderDraft = text;
        OnPropertyChanged(nameof(ExampleText));
    }

    public void EditFileNameTemplate(string text)
    {
        _fileNameDraft = text;
        OnPropertyChanged(nameof(UsesSequence));
        OnPropertyChanged(nameof(ExampleText));
    }

    public void EditSequentialPrefix(string text)
    {
        _prefixDraft = text;
        OnPropertyChanged(nameof(ExampleText));
    }

    /// <summary>
    /// Each assignment runs that property's change hook, which clears its draft and saves the
    /// value.
    /// </summary>
    public void CommitText()
    {
        if (_subfolderDraft is { } m) SubfolderTemplate = m;
        if (_fileNameDraft is { } f) FileNameTemplate = f;
        if (_prefixDraft is { } p) SequentialPrefix = p;
    }

    public string ExampleText
    {
        get
        {
            // Index 0 gives no padding; otherwise width is index+1, so index 2 with start 7 gives
            // "007".
            var digits = DigitsIndex == 0 ? 0 : DigitsIndex + 1;
            // The start value is truncated, and negatives show as 0.
            var numbered = Math.Max((int)SequentialStart, 0);
            var number = digits > 0 ? numbered.ToString("D" + digits, System.Globalization.CultureInfo.InvariantCulture) : numbered.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // Fixed sample capture time and metadata keep the preview the same on every render.
            var capture = new CaptureClock(2026, 7, 14, 10, 22, 31);
            var samples = NameTokens.Values("IMG_0001", capture, 0, "John's iPhone", "Apple", "iPhone 17 Pro", "4032x3024");
            var format = (SubfolderFormat)SubfolderIndex;
            // Custom renders the live folder template with the sample values; other formats take
            // their fixed folder levels from the capture time.
            var folders = format == SubfolderFormat.Custom
                ? ImportManager.RenderFolderTemplate(LiveSubfolderTemplate, template => NameTokens.Render(template, samples))
                : ImportManager.SubfolderLevels(format, capture);
            var styleValue = (FileNameStyle)StyleIndex;
            // Filename style, and any unmatched value, keeps the sample original name.
            string name = styleValue switch
            {
                FileNameStyle.DateTime => $"{capture.DateString} {capture.TimeString(0)}",
                FileNameStyle.Sequential => LiveSequentialPrefix + number,
                FileNameStyle.Custom => NameTokens.Render(LiveFileNameTemplate, samples, number),
                _ => "IMG_0001"
            };
            // The name is passed through SafeFileBaseName for the ".HEIC" extension before that
            // extension is appended.
            var fileName = PathSafety.SafeFileBaseName(name, ".HEIC") + ".HEIC";
            return Strings.Format("ExampleFormat", Path.Combine([.. folders, fileName]));
        }
    }

    /// <summary>
    /// Load and RefreshTrusted fill the properties before the store subscriptions are added.
    /// </summary>
    public SettingsViewModel(SettingsStore store, TrustStore trustStore, LocalIdentity identity, DispatcherQueue dispatcher)
    {
        _store = store;
        _trustStore = trustStore;
        _dispatcher = dispatcher;
        DeviceName = identity.Name;
        DeviceCode = identity.Fingerprint.ToUpperInvariant();
        Load();
        RefreshTrusted();
        trustStore.Changed += OnTrustChanged;
        store.Changed += OnSettingsChanged;
    }

    /// <summary>
    /// Both handlers queue their work onto the dispatcher's thread, where the bound properties and
    /// TrustedDevices are updated.
    /// </summary>
    private void OnTrustChanged(object? sender, EventArgs e) => _dispatcher.TryEnqueue(RefreshTrusted);
    private void OnSettingsChanged(object? sender, EventArgs e) => _dispatcher.TryEnqueue(Load);
    public void Detach()
    {
        _trustStore.Changed -= OnTrustChanged;
        _store.Changed -= OnSettingsChanged;
    }

    /// <summary>
    /// SaveLocation is not assigned here; the shown value is refreshed only by Load, which runs on
    /// the store's Changed event.
    /// </summary>
    [RelayCommand]
    private async Task ChooseSaveFolderAsync()
    {
        if (ChooseFolder is null)
        {
            return;
        }
        var folder = await ChooseFolder(SaveLocation);
        if (folder is not null)
        {
            _store.Update(s => s.SaveLocation = folder);
        }
    }

    [RelayCommand]
    private void RevealSaveFolder() => Shell.OpenFolder(SaveLocation);

    [RelayCommand]
    private static void OpenLogFolder() => Shell.OpenFolder(PackageFolders.Physical(AppPaths.LogDirectory));

    public string WebsiteText => new Uri("https://www.product-site.example").Host;

    [RelayCommand]
    private static void OpenWebsite() => Shell.Open("https://www.product-site.example");

    /// <summary>
    /// TrustedDevices is not edited here; the list is rebuilt by RefreshTrusted, which runs on the
    /// trust store's Changed event.
    /// </summary>
    [RelayCommand]
    private void RemoveTrusted(TrustedDeviceViewModel? device)
    {
        if (device is not null)
        {
            _trustStore.Remove(device.DeviceId);
        }
    }

    private void Load()
    {
        // Every property assignment below runs its change hook, and this flag makes Save ignore
        // those hooks.
        _loading = true;
        try
        {
            var s = _store.Current;
            NotifyWhenFinished = s.NotifyWhenFinished;
            // AskEachTime is only false for a fixed location; both true and unset select index 1.
            LocationIndex = s.AskEachTime is not false ? 1 : 0;
            // The shown location comes from AppPaths.SaveRoot rather than the raw stored field.
            SaveLocation = AppPaths.SaveRoot(s);
            OpenFolderWhenFinished = s.OpenFolderWhenFinished;
            SubfolderIndex = (int)s.SubfolderFormat;
            SubfolderTemplate = s.SubfolderTemplate;
            StyleIndex = (int)s.FileNameStyle;
            FileNameTemplate = s.FileNameTemplate;
            SequentialPrefix = s.SequentialPrefix;
            SequentialStart = s.SequentialStart;
            // Reverses OnDigitsIndexChanged: 4 digits gives index 3. A stored 1 is clamped to
            // index 1, which shows 2 digits.
            DigitsIndex = s.SequentialDigits == 0 ? 0 : Math.Clamp(s.SequentialDigits - 1, 1, 5);
            ApplyStyleToAlbumItems = s.ApplyStyleToAlbumItems;
            KeepFolderStructure = s.SendKeepFolderStructure;
        }
        finally
        {
            _loading = false;
        }
    }

    /// <summary>
    /// Each call applies one change to the stored settings through SettingsStore.Update.
    /// </summary>
    private void Save(Action<TransferSettings> change)
    {
        if (!_loading)
        {
            _store.Update(change);
        }
    }

    /// <summary>
    /// Rebuilds the list from scratch, sorted by device name, ignoring case under the current
    /// culture.
    /// </summary>
    private void RefreshTrusted()
    {
        TrustedDevices.Clear();
        foreach (var trusted in _trustStore.Devices.OrderBy(d => d.Name, StringComparer.CurrentCultureIgnoreCase))
        {
            TrustedDevices.Add(new TrustedDeviceViewModel(trusted));
        }
        HasTrustedDevices = TrustedDevices.Count > 0;
    }

    partial void OnNotifyWhenFinishedChanged(bool value) => Save(s => s.NotifyWhenFinished = value);
    partial void OnLocationIndexChanged(int value) => Save(s => s.AskEachTime = value == 1);
    partial void OnOpenFolderWhenFinishedChanged(bool value) => Save(s => s.OpenFolderWhenFinished = value);
    /// <summary>
    /// Out-of-range indexes are clamped to 0–7 before the cast to SubfolderFormat.
    /// </summary>
    partial void OnSubfolderIndexChanged(int value) => Save(s => s.SubfolderFormat = (SubfolderFormat)Math.Clamp(value, 0, 7));
    /// <summary>
    /// Clearing the draft makes the preview read the committed value again.
    /// </summary>
    partial void OnSubfolderTemplateChanged(string value) { _subfolderDraft = null; Save(s => s.SubfolderTemplate = value); }
    partial void OnStyleIndexChanged(int value) => Save(s => s.FileNameStyle = (FileNameStyle)Math.Clamp(value, 0, 3));
    partial void OnFileNameTemplateChanged(string value) { _fileNameDraft = null; Save(s => s.FileNameTemplate = value); }
    partial void OnSequentialPrefixChanged(string value) { _prefixDraft = null; Save(s => s.SequentialPrefix = value); }
    /// <summary>
    /// NaN is stored as 1; other values are clamped to 0–999999 and truncated, so 12.7 is stored as
    /// 12.
    /// </summary>
    partial void OnSequentialStartChanged(double value) => Save(s => s.SequentialStart = double.IsNaN(value) ? 1 : (int)Math.Clamp(value, 0, 999999));
    /// <summary>
    /// Index 0 is stored as 0, and index k as k+1 digits.
    /// </summary>
    partial void OnDigitsIndexChanged(int value) => Save(s => s.SequentialDigits = value <= 0 ? 0 : value + 1);
    partial void OnApplyStyleToAlbumItemsChanged(bool value) => Save(s => s.ApplyStyleToAlbumItems = value);
    partial void OnKeepFolderStructureChanged(bool value) => Save(s => s.SendKeepFolderStructure = value);
}

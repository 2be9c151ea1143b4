using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using RalleTia.App.Services;
using RalleTia.App.ViewModels;
using RalleTia.Core.Diagnostics;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage;

namespace RalleTia.App.Views;

/// <summary>
/// The send screen, an action tree: stage (top left, the drop area with the file actions
/// under it), the device grid (top right, click a tile to send to it), the progress inline
/// in the grid, or the send outcome. No code-behind business logic: the main viewmodel is
/// reached through App.Main.
/// </summary>
public sealed partial class SendPane : UserControl
{
    public SendPane()
    {
        // ViewModel is set before InitializeComponent so the x:Bind paths already find it on their
        // first update.
        this.ViewModel = App.Main;
        this.InitializeComponent();
    }

    public MainViewModel ViewModel { get; }

    private void StagingRoot_DragOver(object sender, DragEventArgs e)
    {
        // Handled so Explorer still shows the drag cursor.
        e.Handled = true;
        if (!e.DataView.Contains(StandardDataFormats.StorageItems))
        {
            return;
        }
        // A tile under the pointer is a send, not staging: hand the drag to the tile's
        // own handler and keep the caption from lying about the action.
        if (this.TileUnder(e.OriginalSource) is not null)
        {
            e.AcceptedOperation = DataPackageOperation.None;
            this.SetDropHighlight(false);
            return;
        }
        // Link only references the files, so the source is never moved or copied by the shell.
        e.AcceptedOperation = DataPackageOperation.Link;
        e.DragUIOverride.Caption = Strings.Get("DropCaptionAdd");
        this.SetDropHighlight(true);
    }

    private void StagingRoot_DragLeave(object sender, DragEventArgs e) => this.SetDropHighlight(false);

    private async void StagingRoot_Drop(object sender, DragEventArgs e)
    {
        // Marking the drop handled stops it bubbling to the outer grid's Outcome_Drop, which would
        // stage the same items a second time.
        e.Handled = true;
        this.SetDropHighlight(false);
        // A send, not staging, when it lands on a tile.
        if (this.TileUnder(e.OriginalSource) is not null)
        {
            // This covers drops that come up from inside a tile without being handled there. The
            // tile's own Drop handler does the sending.
            return;
        }
        try
        {
            await this.ViewModel.StageDroppedAsync(await DroppedItemsAsync(e));
        }
        catch (Exception ex)
        {
            TransferLog.Error("ui", $"staging the dropped items failed: {ex}");
        }
    }

    private void Outcome_DragOver(object sender, DragEventArgs e)
    {
        // While a send is running, nothing is staged or cleared from a drag.
        if (!e.DataView.Contains(StandardDataFormats.StorageItems) ||
            (this.ViewModel.SendSession?.IsActive ?? false))
        {
            e.AcceptedOperation = DataPackageOperation.None;
            return;
        }
        if (this.ViewModel.HasSendSession)
        {
            TransferLog.Info("ui", "files dragged over the send outcome: back to staging");
            // The outer grid only gets drags while the outcome is showing, because StagingRoot is
            // collapsed then. Clearing the finished outcome brings staging back under the pointer
            // for the rest of the drag.
            this.ViewModel.ClearSendOutcomeCommand.Execute(null);
        }
        e.AcceptedOperation = DataPackageOperation.Link;
        e.DragUIOverride.Caption = Strings.Get("DropCaptionAdd");
    }

    private async void Outcome_Drop(object sender, DragEventArgs e)
    {
        if (this.ViewModel.SendSession?.IsActive ?? false)
        {
            return;
        }
        // The outcome is cleared before staging, so a drop onto a finished outcome starts a fresh
        // staging.
        this.ViewModel.ClearSendOutcomeCommand.Execute(null);
        try
        {
            await this.ViewModel.StageDroppedAsync(await DroppedItemsAsync(e));
        }
        catch (Exception ex)
        {
            TransferLog.Error("ui", $"staging the dropped items failed: {ex}");
        }
    }

    /// <summary>
    /// The drop area's border: a solid strong stroke while there is something staged, the
    /// dashed transparent one while there is not. The drag highlight overrides it while a
    /// drag is over.
    /// </summary>
    public Brush DropZoneBorder(bool hasStaged)
        => (Brush)Application.Current.Resources[hasStaged
            ? "ControlStrongStrokeColorDefaultBrush"
            : "SubtleFillColorTransparentBrush"];

    private void SetDropHighlight(bool on)
    {
        // Switching the highlight off falls back to the brush that depends on whether anything is
        // staged, rather than a fixed brush.
        this.DropZone.BorderBrush = on
            ? (Brush)Application.Current.Resources["AccentFillColorDefaultBrush"]
            : this.DropZoneBorder(this.ViewModel.HasStaged);
        // The thicker accent border stands in for the dashed outline, which is hidden while the
        // highlight is on.
        this.DropZone.BorderThickness = new Thickness(on ? 2 : 1);
        this.DropZoneDash.Opacity = on ? 0 : 1;
    }

    /// <summary>The DeviceViewModel a tile's template is bound to (kept in the tile's Tag).</summary>
    private static DeviceViewModel? DeviceOf(object sender)
    {
        if (sender is not FrameworkElement element)
        {
            return null;
        }
        // Tag comes first and DataContext is the fallback, in case Tag was not set yet.
        return element.Tag as DeviceViewModel ?? element.DataContext as DeviceViewModel;
    }

    /// <summary>The device tile containing an element, for handing drag events over.</summary>
    private DeviceViewModel? TileUnder(object? source)
    {
        // The walk stops at StagingRoot because every tile sits inside it, so the ancestors above
        // it are never tiles.
        for (var element = source as DependencyObject; element is not null && element != this.StagingRoot;
             element = VisualTreeHelper.GetParent(element))
        {
            // Tiles carry their DeviceViewModel in Tag through the item template, so a Button with
            // such a Tag marks a device tile.
            if (element is Button { Tag: DeviceViewModel device })
            {
                return device;
            }
        }
        return null;
    }

    // A thrown exception here would escape as an unhandled WinUI exception and close the
    // app; the guards are the normal path, this is the backstop.
    private async void DeviceTile_Click(object sender, RoutedEventArgs e)
    {
        var device = DeviceOf(sender);
        if (device is null)
        {
            TransferLog.Error("ui", "device tile clicked without a device");
            return;
        }
        try
        {
            // Exceptions from the command are caught here because an escaping async void exception
            // closes the app.
            await this.ViewModel.SendToDeviceCommand.ExecuteAsync(device);
        }
        catch (Exception ex)
        {
            TransferLog.Error("ui", $"send to {device.Name} failed to start: {ex}");
        }
    }

    private void DeviceTile_DragOver(object sender, DragEventArgs e)
    {
        // Marked handled so StagingRoot_DragOver and Outcome_DragOver do not override the tile's
        // caption and operation.
        e.Handled = true;
        var device = e.DataView.Contains(StandardDataFormats.StorageItems) ? DeviceOf(sender) : null;
        // Unusable devices refuse the drag, so no send caption is shown for them.
        if (device is null || !device.IsUsable)
        {
            e.AcceptedOperation = DataPackageOperation.None;
            return;
        }
        e.AcceptedOperation = DataPackageOperation.Link;
        e.DragUIOverride.Caption = Strings.Format("DropCaptionSendFormat", device.Name);
        if (sender is Control tile)
        {
            tile.BorderBrush = (Brush)Application.Current.Resources["AccentFillColorDefaultBrush"];
        }
        // A drag never reads as adding to the staging.
        this.SetDropHighlight(false);
    }

    private void DeviceTile_DragLeave(object sender, DragEventArgs e)
    {
        if (sender is Control tile)
        {
            // Clearing the value returns the tile to its style brush instead of pinning some other
            // brush.
            tile.ClearValue(Control.BorderBrushProperty);
        }
    }

    private async void DeviceTile_Drop(object sender, DragEventArgs e)
    {
        e.Handled = true;
        if (sender is Control tile)
        {
            tile.ClearValue(Control.BorderBrushProperty);
        }
        var device = DeviceOf(sender);
        // Usability is checked again because the device can change state between drag-over and
        // drop.
        if (device is null || !device.IsUsable)
        {
            return;
        }
        try
        {
            await this.ViewModel.SendDroppedAsync(await DroppedItemsAsync(e), device);
        }
        catch (Exception ex)
        {
            TransferLog.Error("ui", $"send to {device.Name} failed to start: {ex}");
        }
    }

    /// <summary>
    /// The dropped items. GetStorageItemsAsync is a WinRT call that may complete after the
    /// drop handler returns, so a DragOperationDeferral is held while the items are read
    /// and completed afterwards. Drops without storage items give an empty list.
    /// </summary>
    private static async Task<IReadOnlyList<IStorageItem>> DroppedItemsAsync(DragEventArgs e)
    {
        if (!e.DataView.Contains(StandardDataFormats.StorageItems))
        {
            return Array.Empty<IStorageItem>();
        }
        // The deferral keeps the drag data readable across the await. Finally completes it, even
        // when reading fails.
        var deferral = e.GetDeferral();
        try
        {
            return await e.DataView.GetStorageItemsAsync();
        }
        catch (Exception ex)
        {
            TransferLog.Error("ui", $"drop: {ex.Message}");
            // A failed read gives an empty list, so callers stage or send nothing instead of
            // throwing.
            return Array.Empty<IStorageItem>();
        }
        finally
        {
            deferral.Complete();
        }
    }
}

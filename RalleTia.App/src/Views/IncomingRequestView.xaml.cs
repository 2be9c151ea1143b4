/*
 * Fills an incoming-request prompt with the sender's device icon, name and fingerprint code, shown
 * upper-cased.
 */
using RalleTia.App.Services;
using RalleTia.App.ViewModels;
using RalleTia.Core.Sessions;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;

namespace RalleTia.App.Views;

public sealed partial class IncomingRequestView : UserControl
{
    public IncomingRequestView(IncomingRequest request)
    {
        this.InitializeComponent();
        DeviceGlyph.Device = Glyphs.ForDevice(request.DeviceType, request.Form);
        DeviceName.Text = request.DeviceName;
        Badge.Code = request.Fingerprint.ToUpperInvariant();
        // A previous fingerprint means the code differs from before; the warning names the old
        // code and uses that text as its automation name so screen readers announce it.
        if (request.PreviousFingerprint is { } previous)
        {
            WarningText.Text = Strings.Format("PromptCodeChangedFormat", previous.ToUpperInvariant());
            AutomationProperties.SetName(Warning, WarningText.Text);
            Warning.Visibility = Visibility.Visible;
        }
    }
}

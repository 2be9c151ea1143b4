#pragma warning disable 1591

namespace RalleTia.App.RalleTia_App_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2609")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal partial class XamlTypeInfoProvider
    {

        private global::Microsoft.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName)
        {
            global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember member = null;
            switch (longMemberName)
            {
                case "Microsoft.UI.Xaml.Controls.XamlControlsResources.UseCompactResources":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.XamlControlsResources");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "UseCompactResources","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_0_XamlControlsResources_UseCompactResources;
                        member.Setter = (Setter)set_0_XamlControlsResources_UseCompactResources;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemContainer.Child":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemContainer");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Child","Microsoft.UI.Xaml.UIElement");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_1_ItemContainer_Child;
                        member.Setter = (Setter)set_1_ItemContainer_Child;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.SelectorBarItem.Icon":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.SelectorBarItem");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Icon","Microsoft.UI.Xaml.Controls.IconElement");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_2_SelectorBarItem_Icon;
                        member.Setter = (Setter)set_2_SelectorBarItem_Icon;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.SelectorBarItem.Text":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.SelectorBarItem");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Text","String");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_3_SelectorBarItem_Text;
                        member.Setter = (Setter)set_3_SelectorBarItem_Text;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemContainer.IsSelected":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemContainer");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsSelected","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_4_ItemContainer_IsSelected;
                        member.Setter = (Setter)set_4_ItemContainer_IsSelected;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.Content":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Content","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_5_InfoBar_Content;
                        member.Setter = (Setter)set_5_InfoBar_Content;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.IsClosable":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsClosable","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_6_InfoBar_IsClosable;
                        member.Setter = (Setter)set_6_InfoBar_IsClosable;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.IsOpen":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsOpen","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_7_InfoBar_IsOpen;
                        member.Setter = (Setter)set_7_InfoBar_IsOpen;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.Message":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Message","String");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_8_InfoBar_Message;
                        member.Setter = (Setter)set_8_InfoBar_Message;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.Severity":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Severity","Microsoft.UI.Xaml.Controls.InfoBarSeverity");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_9_InfoBar_Severity;
                        member.Setter = (Setter)set_9_InfoBar_Severity;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.Title":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Title","String");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_10_InfoBar_Title;
                        member.Setter = (Setter)set_10_InfoBar_Title;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.ActionButton":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ActionButton","Microsoft.UI.Xaml.Controls.Primitives.ButtonBase");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_11_InfoBar_ActionButton;
                        member.Setter = (Setter)set_11_InfoBar_ActionButton;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.CloseButtonCommand":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "CloseButtonCommand","System.Windows.Input.ICommand");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_12_InfoBar_CloseButtonCommand;
                        member.Setter = (Setter)set_12_InfoBar_CloseButtonCommand;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.CloseButtonCommandParameter":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "CloseButtonCommandParameter","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_13_InfoBar_CloseButtonCommandParameter;
                        member.Setter = (Setter)set_13_InfoBar_CloseButtonCommandParameter;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.CloseButtonStyle":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "CloseButtonStyle","Microsoft.UI.Xaml.Style");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_14_InfoBar_CloseButtonStyle;
                        member.Setter = (Setter)set_14_InfoBar_CloseButtonStyle;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.ContentTemplate":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ContentTemplate","Microsoft.UI.Xaml.DataTemplate");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_15_InfoBar_ContentTemplate;
                        member.Setter = (Setter)set_15_InfoBar_ContentTemplate;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.IconSource":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IconSource","Microsoft.UI.Xaml.Controls.IconSource");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_16_InfoBar_IconSource;
                        member.Setter = (Setter)set_16_InfoBar_IconSource;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.IsIconVisible":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsIconVisible","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_17_InfoBar_IsIconVisible;
                        member.Setter = (Setter)set_17_InfoBar_IsIconVisible;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.TemplateSettings":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "TemplateSettings","Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_18_InfoBar_TemplateSettings;
                        member.SetIsReadOnly();
                    }
                    break;
                case "RalleTia.App.Views.SendPane.ViewModel":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.SendPane");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ViewModel","RalleTia.App.ViewModels.MainViewModel");
                        member.Getter = (Getter)get_19_SendPane_ViewModel;
                        member.SetIsReadOnly();
                    }
                    break;
                case "RalleTia.App.Views.ReceivePane.ViewModel":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.ReceivePane");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ViewModel","RalleTia.App.ViewModels.MainViewModel");
                        member.Getter = (Getter)get_20_ReceivePane_ViewModel;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.SelectorBar.Items":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.SelectorBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Items","System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.SelectorBarItem>");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_21_SelectorBar_Items;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.SelectorBar.SelectedItem":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.SelectorBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "SelectedItem","Microsoft.UI.Xaml.Controls.SelectorBarItem");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_22_SelectorBar_SelectedItem;
                        member.Setter = (Setter)set_22_SelectorBar_SelectedItem;
                    }
                    break;
                case "RalleTia.App.MainWindow.ViewModel":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.MainWindow");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ViewModel","RalleTia.App.ViewModels.MainViewModel");
                        member.Getter = (Getter)get_23_MainWindow_ViewModel;
                        member.SetIsReadOnly();
                    }
                    break;
                case "RalleTia.App.MainWindow.Handle":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.MainWindow");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Handle","System.IntPtr");
                        member.Getter = (Getter)get_24_MainWindow_Handle;
                        member.SetIsReadOnly();
                    }
                    break;
                case "RalleTia.App.MainWindow.IsInForeground":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.MainWindow");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsInForeground","Boolean");
                        member.Getter = (Getter)get_25_MainWindow_IsInForeground;
                        member.SetIsReadOnly();
                    }
                    break;
                case "RalleTia.App.Views.CodeBadge.Code":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.CodeBadge");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Code","String");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_26_CodeBadge_Code;
                        member.Setter = (Setter)set_26_CodeBadge_Code;
                    }
                    break;
                case "RalleTia.App.Views.DeviceIcon.Device":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.DeviceIcon");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Device","RalleTia.App.ViewModels.DeviceGlyph");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_27_DeviceIcon_Device;
                        member.Setter = (Setter)set_27_DeviceIcon_Device;
                    }
                    break;
                case "RalleTia.App.Views.LegacyPeersHint.Text":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.LegacyPeersHint");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Text","String");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_28_LegacyPeersHint_Text;
                        member.Setter = (Setter)set_28_LegacyPeersHint_Text;
                    }
                    break;
                case "RalleTia.App.Views.SessionHeroView.Session":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.SessionHeroView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Session","RalleTia.App.ViewModels.SessionViewModel");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_29_SessionHeroView_Session;
                        member.Setter = (Setter)set_29_SessionHeroView_Session;
                    }
                    break;
                case "RalleTia.App.Views.SessionHeroView.Actions":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.SessionHeroView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Actions","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_30_SessionHeroView_Actions;
                        member.Setter = (Setter)set_30_SessionHeroView_Actions;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.IsActive":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsActive","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_31_ProgressRing_IsActive;
                        member.Setter = (Setter)set_31_ProgressRing_IsActive;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.IsIndeterminate":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsIndeterminate","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_32_ProgressRing_IsIndeterminate;
                        member.Setter = (Setter)set_32_ProgressRing_IsIndeterminate;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.Maximum":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Maximum","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_33_ProgressRing_Maximum;
                        member.Setter = (Setter)set_33_ProgressRing_Maximum;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.Minimum":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Minimum","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_34_ProgressRing_Minimum;
                        member.Setter = (Setter)set_34_ProgressRing_Minimum;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.TemplateSettings":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "TemplateSettings","Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings");
                        member.Getter = (Getter)get_35_ProgressRing_TemplateSettings;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.Value":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Value","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_36_ProgressRing_Value;
                        member.Setter = (Setter)set_36_ProgressRing_Value;
                    }
                    break;
                case "RalleTia.App.Views.WifiSearchGlyph.IsSearching":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.WifiSearchGlyph");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsSearching","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_37_WifiSearchGlyph_IsSearching;
                        member.Setter = (Setter)set_37_WifiSearchGlyph_IsSearching;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTemplate":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ItemTemplate","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_38_ItemsRepeater_ItemTemplate;
                        member.Setter = (Setter)set_38_ItemsRepeater_ItemTemplate;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemsSource":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ItemsSource","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_39_ItemsRepeater_ItemsSource;
                        member.Setter = (Setter)set_39_ItemsRepeater_ItemsSource;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.Layout":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Layout","Microsoft.UI.Xaml.Controls.Layout");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_40_ItemsRepeater_Layout;
                        member.Setter = (Setter)set_40_ItemsRepeater_Layout;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.Background":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Background","Microsoft.UI.Xaml.Media.Brush");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_41_ItemsRepeater_Background;
                        member.Setter = (Setter)set_41_ItemsRepeater_Background;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.HorizontalCacheLength":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "HorizontalCacheLength","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_42_ItemsRepeater_HorizontalCacheLength;
                        member.Setter = (Setter)set_42_ItemsRepeater_HorizontalCacheLength;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTransitionProvider":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ItemTransitionProvider","Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_43_ItemsRepeater_ItemTransitionProvider;
                        member.Setter = (Setter)set_43_ItemsRepeater_ItemTransitionProvider;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemsSourceView":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ItemsSourceView","Microsoft.UI.Xaml.Controls.ItemsSourceView");
                        member.Getter = (Getter)get_44_ItemsRepeater_ItemsSourceView;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.VerticalCacheLength":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "VerticalCacheLength","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_45_ItemsRepeater_VerticalCacheLength;
                        member.Setter = (Setter)set_45_ItemsRepeater_VerticalCacheLength;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.ItemsStretch":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ItemsStretch","Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsStretch");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_46_UniformGridLayout_ItemsStretch;
                        member.Setter = (Setter)set_46_UniformGridLayout_ItemsStretch;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.MinColumnSpacing":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MinColumnSpacing","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_47_UniformGridLayout_MinColumnSpacing;
                        member.Setter = (Setter)set_47_UniformGridLayout_MinColumnSpacing;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.MinItemWidth":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MinItemWidth","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_48_UniformGridLayout_MinItemWidth;
                        member.Setter = (Setter)set_48_UniformGridLayout_MinItemWidth;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.MinRowSpacing":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MinRowSpacing","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_49_UniformGridLayout_MinRowSpacing;
                        member.Setter = (Setter)set_49_UniformGridLayout_MinRowSpacing;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.ItemsJustification":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ItemsJustification","Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_50_UniformGridLayout_ItemsJustification;
                        member.Setter = (Setter)set_50_UniformGridLayout_ItemsJustification;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.MaximumRowsOrColumns":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MaximumRowsOrColumns","Int32");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_51_UniformGridLayout_MaximumRowsOrColumns;
                        member.Setter = (Setter)set_51_UniformGridLayout_MaximumRowsOrColumns;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.MinItemHeight":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MinItemHeight","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_52_UniformGridLayout_MinItemHeight;
                        member.Setter = (Setter)set_52_UniformGridLayout_MinItemHeight;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.Orientation":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Orientation","Microsoft.UI.Xaml.Controls.Orientation");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_53_UniformGridLayout_Orientation;
                        member.Setter = (Setter)set_53_UniformGridLayout_Orientation;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.Layout.IndexBasedLayoutOrientation":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Layout");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IndexBasedLayoutOrientation","Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation");
                        member.Getter = (Getter)get_54_Layout_IndexBasedLayoutOrientation;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.IsIndeterminate":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsIndeterminate","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_55_ProgressBar_IsIndeterminate;
                        member.Setter = (Setter)set_55_ProgressBar_IsIndeterminate;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowError":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ShowError","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_56_ProgressBar_ShowError;
                        member.Setter = (Setter)set_56_ProgressBar_ShowError;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowPaused":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ShowPaused","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_57_ProgressBar_ShowPaused;
                        member.Setter = (Setter)set_57_ProgressBar_ShowPaused;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.TemplateSettings":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "TemplateSettings","Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings");
                        member.Getter = (Getter)get_58_ProgressBar_TemplateSettings;
                        member.SetIsReadOnly();
                    }
                    break;
                case "RalleTia.App.Views.SettingsCard.Header":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.SettingsCard");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Header","String");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_59_SettingsCard_Header;
                        member.Setter = (Setter)set_59_SettingsCard_Header;
                    }
                    break;
                case "RalleTia.App.Views.SettingsCard.Description":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.SettingsCard");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Description","String");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_60_SettingsCard_Description;
                        member.Setter = (Setter)set_60_SettingsCard_Description;
                    }
                    break;
                case "RalleTia.App.Views.SettingsCard.Action":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.SettingsCard");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Action","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_61_SettingsCard_Action;
                        member.Setter = (Setter)set_61_SettingsCard_Action;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TitleBar.Content":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TitleBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Content","Microsoft.UI.Xaml.UIElement");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_62_TitleBar_Content;
                        member.Setter = (Setter)set_62_TitleBar_Content;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TitleBar.IsBackButtonVisible":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TitleBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsBackButtonVisible","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_63_TitleBar_IsBackButtonVisible;
                        member.Setter = (Setter)set_63_TitleBar_IsBackButtonVisible;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TitleBar.IsPaneToggleButtonVisible":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TitleBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsPaneToggleButtonVisible","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_64_TitleBar_IsPaneToggleButtonVisible;
                        member.Setter = (Setter)set_64_TitleBar_IsPaneToggleButtonVisible;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TitleBar.IconSource":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TitleBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IconSource","Microsoft.UI.Xaml.Controls.IconSource");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_65_TitleBar_IconSource;
                        member.Setter = (Setter)set_65_TitleBar_IconSource;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TitleBar.AutoRefreshDragRegions":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TitleBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "AutoRefreshDragRegions","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_66_TitleBar_AutoRefreshDragRegions;
                        member.Setter = (Setter)set_66_TitleBar_AutoRefreshDragRegions;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TitleBar.IsBackButtonEnabled":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TitleBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsBackButtonEnabled","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_67_TitleBar_IsBackButtonEnabled;
                        member.Setter = (Setter)set_67_TitleBar_IsBackButtonEnabled;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TitleBar.LeftHeader":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TitleBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "LeftHeader","Microsoft.UI.Xaml.UIElement");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_68_TitleBar_LeftHeader;
                        member.Setter = (Setter)set_68_TitleBar_LeftHeader;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TitleBar.RightHeader":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TitleBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "RightHeader","Microsoft.UI.Xaml.UIElement");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_69_TitleBar_RightHeader;
                        member.Setter = (Setter)set_69_TitleBar_RightHeader;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TitleBar.Subtitle":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TitleBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Subtitle","String");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_70_TitleBar_Subtitle;
                        member.Setter = (Setter)set_70_TitleBar_Subtitle;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TitleBar.TemplateSettings":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TitleBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "TemplateSettings","Microsoft.UI.Xaml.Controls.TitleBarTemplateSettings");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_71_TitleBar_TemplateSettings;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TitleBar.Title":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TitleBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Title","String");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_72_TitleBar_Title;
                        member.Setter = (Setter)set_72_TitleBar_Title;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TitleBar.IsDragRegion":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TitleBar");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsDragRegion","System.Nullable`1<Boolean>");
                        member.SetTargetTypeName("Microsoft.UI.Xaml.UIElement");
                        member.SetIsDependencyProperty();
                        member.SetIsAttachable();
                        member.Getter = (Getter)get_73_TitleBar_IsDragRegion;
                        member.Setter = (Setter)set_73_TitleBar_IsDragRegion;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsBackButtonVisible":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsBackButtonVisible","Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_74_NavigationView_IsBackButtonVisible;
                        member.Setter = (Setter)set_74_NavigationView_IsBackButtonVisible;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsPaneToggleButtonVisible":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsPaneToggleButtonVisible","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_75_NavigationView_IsPaneToggleButtonVisible;
                        member.Setter = (Setter)set_75_NavigationView_IsPaneToggleButtonVisible;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsSettingsVisible":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsSettingsVisible","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_76_NavigationView_IsSettingsVisible;
                        member.Setter = (Setter)set_76_NavigationView_IsSettingsVisible;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.OpenPaneLength":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "OpenPaneLength","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_77_NavigationView_OpenPaneLength;
                        member.Setter = (Setter)set_77_NavigationView_OpenPaneLength;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.PaneDisplayMode":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "PaneDisplayMode","Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_78_NavigationView_PaneDisplayMode;
                        member.Setter = (Setter)set_78_NavigationView_PaneDisplayMode;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.MenuItems":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MenuItems","System.Collections.Generic.IList`1<Object>");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_79_NavigationView_MenuItems;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.AlwaysShowHeader":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "AlwaysShowHeader","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_80_NavigationView_AlwaysShowHeader;
                        member.Setter = (Setter)set_80_NavigationView_AlwaysShowHeader;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.AutoSuggestBox":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "AutoSuggestBox","Microsoft.UI.Xaml.Controls.AutoSuggestBox");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_81_NavigationView_AutoSuggestBox;
                        member.Setter = (Setter)set_81_NavigationView_AutoSuggestBox;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.CompactModeThresholdWidth":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "CompactModeThresholdWidth","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_82_NavigationView_CompactModeThresholdWidth;
                        member.Setter = (Setter)set_82_NavigationView_CompactModeThresholdWidth;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.CompactPaneLength":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "CompactPaneLength","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_83_NavigationView_CompactPaneLength;
                        member.Setter = (Setter)set_83_NavigationView_CompactPaneLength;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.ContentOverlay":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ContentOverlay","Microsoft.UI.Xaml.UIElement");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_84_NavigationView_ContentOverlay;
                        member.Setter = (Setter)set_84_NavigationView_ContentOverlay;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.DisplayMode":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "DisplayMode","Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_85_NavigationView_DisplayMode;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.ExpandedModeThresholdWidth":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ExpandedModeThresholdWidth","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_86_NavigationView_ExpandedModeThresholdWidth;
                        member.Setter = (Setter)set_86_NavigationView_ExpandedModeThresholdWidth;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.FooterMenuItems":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "FooterMenuItems","System.Collections.Generic.IList`1<Object>");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_87_NavigationView_FooterMenuItems;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.FooterMenuItemsSource":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "FooterMenuItemsSource","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_88_NavigationView_FooterMenuItemsSource;
                        member.Setter = (Setter)set_88_NavigationView_FooterMenuItemsSource;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.Header":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Header","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_89_NavigationView_Header;
                        member.Setter = (Setter)set_89_NavigationView_Header;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.HeaderTemplate":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "HeaderTemplate","Microsoft.UI.Xaml.DataTemplate");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_90_NavigationView_HeaderTemplate;
                        member.Setter = (Setter)set_90_NavigationView_HeaderTemplate;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsBackEnabled":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsBackEnabled","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_91_NavigationView_IsBackEnabled;
                        member.Setter = (Setter)set_91_NavigationView_IsBackEnabled;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsPaneOpen":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsPaneOpen","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_92_NavigationView_IsPaneOpen;
                        member.Setter = (Setter)set_92_NavigationView_IsPaneOpen;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsPaneVisible":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsPaneVisible","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_93_NavigationView_IsPaneVisible;
                        member.Setter = (Setter)set_93_NavigationView_IsPaneVisible;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsTitleBarAutoPaddingEnabled":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsTitleBarAutoPaddingEnabled","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_94_NavigationView_IsTitleBarAutoPaddingEnabled;
                        member.Setter = (Setter)set_94_NavigationView_IsTitleBarAutoPaddingEnabled;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.MenuItemContainerStyle":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MenuItemContainerStyle","Microsoft.UI.Xaml.Style");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_95_NavigationView_MenuItemContainerStyle;
                        member.Setter = (Setter)set_95_NavigationView_MenuItemContainerStyle;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.MenuItemContainerStyleSelector":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MenuItemContainerStyleSelector","Microsoft.UI.Xaml.Controls.StyleSelector");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_96_NavigationView_MenuItemContainerStyleSelector;
                        member.Setter = (Setter)set_96_NavigationView_MenuItemContainerStyleSelector;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.MenuItemTemplate":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MenuItemTemplate","Microsoft.UI.Xaml.DataTemplate");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_97_NavigationView_MenuItemTemplate;
                        member.Setter = (Setter)set_97_NavigationView_MenuItemTemplate;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.MenuItemTemplateSelector":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MenuItemTemplateSelector","Microsoft.UI.Xaml.Controls.DataTemplateSelector");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_98_NavigationView_MenuItemTemplateSelector;
                        member.Setter = (Setter)set_98_NavigationView_MenuItemTemplateSelector;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.MenuItemsSource":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MenuItemsSource","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_99_NavigationView_MenuItemsSource;
                        member.Setter = (Setter)set_99_NavigationView_MenuItemsSource;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.OverflowLabelMode":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "OverflowLabelMode","Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_100_NavigationView_OverflowLabelMode;
                        member.Setter = (Setter)set_100_NavigationView_OverflowLabelMode;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.PaneCustomContent":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "PaneCustomContent","Microsoft.UI.Xaml.UIElement");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_101_NavigationView_PaneCustomContent;
                        member.Setter = (Setter)set_101_NavigationView_PaneCustomContent;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.PaneFooter":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "PaneFooter","Microsoft.UI.Xaml.UIElement");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_102_NavigationView_PaneFooter;
                        member.Setter = (Setter)set_102_NavigationView_PaneFooter;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.PaneHeader":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "PaneHeader","Microsoft.UI.Xaml.UIElement");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_103_NavigationView_PaneHeader;
                        member.Setter = (Setter)set_103_NavigationView_PaneHeader;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.PaneTitle":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "PaneTitle","String");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_104_NavigationView_PaneTitle;
                        member.Setter = (Setter)set_104_NavigationView_PaneTitle;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.PaneToggleButtonStyle":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "PaneToggleButtonStyle","Microsoft.UI.Xaml.Style");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_105_NavigationView_PaneToggleButtonStyle;
                        member.Setter = (Setter)set_105_NavigationView_PaneToggleButtonStyle;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.SelectedItem":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "SelectedItem","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_106_NavigationView_SelectedItem;
                        member.Setter = (Setter)set_106_NavigationView_SelectedItem;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.SelectionFollowsFocus":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "SelectionFollowsFocus","Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_107_NavigationView_SelectionFollowsFocus;
                        member.Setter = (Setter)set_107_NavigationView_SelectionFollowsFocus;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.SettingsItem":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "SettingsItem","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_108_NavigationView_SettingsItem;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.ShoulderNavigationEnabled":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ShoulderNavigationEnabled","Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_109_NavigationView_ShoulderNavigationEnabled;
                        member.Setter = (Setter)set_109_NavigationView_ShoulderNavigationEnabled;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.TemplateSettings":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "TemplateSettings","Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_110_NavigationView_TemplateSettings;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.Icon":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Icon","Microsoft.UI.Xaml.Controls.IconElement");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_111_NavigationViewItem_Icon;
                        member.Setter = (Setter)set_111_NavigationViewItem_Icon;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.CompactPaneLength":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "CompactPaneLength","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_112_NavigationViewItem_CompactPaneLength;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.HasUnrealizedChildren":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "HasUnrealizedChildren","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_113_NavigationViewItem_HasUnrealizedChildren;
                        member.Setter = (Setter)set_113_NavigationViewItem_HasUnrealizedChildren;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.InfoBadge":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "InfoBadge","Microsoft.UI.Xaml.Controls.InfoBadge");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_114_NavigationViewItem_InfoBadge;
                        member.Setter = (Setter)set_114_NavigationViewItem_InfoBadge;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.IsChildSelected":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsChildSelected","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_115_NavigationViewItem_IsChildSelected;
                        member.Setter = (Setter)set_115_NavigationViewItem_IsChildSelected;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.IsExpanded":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsExpanded","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_116_NavigationViewItem_IsExpanded;
                        member.Setter = (Setter)set_116_NavigationViewItem_IsExpanded;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.MenuItems":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MenuItems","System.Collections.Generic.IList`1<Object>");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_117_NavigationViewItem_MenuItems;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.MenuItemsSource":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "MenuItemsSource","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_118_NavigationViewItem_MenuItemsSource;
                        member.Setter = (Setter)set_118_NavigationViewItem_MenuItemsSource;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.SelectsOnInvoked":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "SelectsOnInvoked","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_119_NavigationViewItem_SelectsOnInvoked;
                        member.Setter = (Setter)set_119_NavigationViewItem_SelectsOnInvoked;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItemBase.IsSelected":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItemBase");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsSelected","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_120_NavigationViewItemBase_IsSelected;
                        member.Setter = (Setter)set_120_NavigationViewItemBase_IsSelected;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.Maximum":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Maximum","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_121_NumberBox_Maximum;
                        member.Setter = (Setter)set_121_NumberBox_Maximum;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.Minimum":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Minimum","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_122_NumberBox_Minimum;
                        member.Setter = (Setter)set_122_NumberBox_Minimum;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.SpinButtonPlacementMode":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "SpinButtonPlacementMode","Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_123_NumberBox_SpinButtonPlacementMode;
                        member.Setter = (Setter)set_123_NumberBox_SpinButtonPlacementMode;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.Value":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Value","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_124_NumberBox_Value;
                        member.Setter = (Setter)set_124_NumberBox_Value;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.AcceptsExpression":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "AcceptsExpression","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_125_NumberBox_AcceptsExpression;
                        member.Setter = (Setter)set_125_NumberBox_AcceptsExpression;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.Description":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Description","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_126_NumberBox_Description;
                        member.Setter = (Setter)set_126_NumberBox_Description;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.Header":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Header","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_127_NumberBox_Header;
                        member.Setter = (Setter)set_127_NumberBox_Header;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.HeaderTemplate":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "HeaderTemplate","Microsoft.UI.Xaml.DataTemplate");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_128_NumberBox_HeaderTemplate;
                        member.Setter = (Setter)set_128_NumberBox_HeaderTemplate;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.IsWrapEnabled":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsWrapEnabled","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_129_NumberBox_IsWrapEnabled;
                        member.Setter = (Setter)set_129_NumberBox_IsWrapEnabled;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.LargeChange":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "LargeChange","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_130_NumberBox_LargeChange;
                        member.Setter = (Setter)set_130_NumberBox_LargeChange;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.NumberFormatter":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "NumberFormatter","Windows.Globalization.NumberFormatting.INumberFormatter2");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_131_NumberBox_NumberFormatter;
                        member.Setter = (Setter)set_131_NumberBox_NumberFormatter;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.PlaceholderText":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "PlaceholderText","String");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_132_NumberBox_PlaceholderText;
                        member.Setter = (Setter)set_132_NumberBox_PlaceholderText;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.PreventKeyboardDisplayOnProgrammaticFocus":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "PreventKeyboardDisplayOnProgrammaticFocus","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_133_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus;
                        member.Setter = (Setter)set_133_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.SelectionFlyout":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "SelectionFlyout","Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_134_NumberBox_SelectionFlyout;
                        member.Setter = (Setter)set_134_NumberBox_SelectionFlyout;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.SelectionHighlightColor":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "SelectionHighlightColor","Microsoft.UI.Xaml.Media.SolidColorBrush");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_135_NumberBox_SelectionHighlightColor;
                        member.Setter = (Setter)set_135_NumberBox_SelectionHighlightColor;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.SmallChange":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "SmallChange","Double");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_136_NumberBox_SmallChange;
                        member.Setter = (Setter)set_136_NumberBox_SmallChange;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.Text":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Text","String");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_137_NumberBox_Text;
                        member.Setter = (Setter)set_137_NumberBox_Text;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.TextReadingOrder":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "TextReadingOrder","Microsoft.UI.Xaml.TextReadingOrder");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_138_NumberBox_TextReadingOrder;
                        member.Setter = (Setter)set_138_NumberBox_TextReadingOrder;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.ValidationMode":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ValidationMode","Microsoft.UI.Xaml.Controls.NumberBoxValidationMode");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_139_NumberBox_ValidationMode;
                        member.Setter = (Setter)set_139_NumberBox_ValidationMode;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.ImageIconSource.ImageSource":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ImageIconSource");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ImageSource","Microsoft.UI.Xaml.Media.ImageSource");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_140_ImageIconSource_ImageSource;
                        member.Setter = (Setter)set_140_ImageIconSource_ImageSource;
                    }
                    break;
                case "RalleTia.App.Views.SettingsWindow.ViewModel":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.SettingsWindow");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "ViewModel","RalleTia.App.ViewModels.SettingsViewModel");
                        member.Getter = (Getter)get_141_SettingsWindow_ViewModel;
                        member.SetIsReadOnly();
                    }
                    break;
                case "RalleTia.App.Views.SettingsWindow.IsInForeground":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("RalleTia.App.Views.SettingsWindow");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsInForeground","Boolean");
                        member.Getter = (Getter)get_142_SettingsWindow_IsInForeground;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Children":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Children","System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>");
                        member.Getter = (Getter)get_143_TreeViewNode_Children;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Content":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Content","Object");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_144_TreeViewNode_Content;
                        member.Setter = (Setter)set_144_TreeViewNode_Content;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Depth":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Depth","Int32");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_145_TreeViewNode_Depth;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasChildren":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "HasChildren","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_146_TreeViewNode_HasChildren;
                        member.SetIsReadOnly();
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasUnrealizedChildren":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "HasUnrealizedChildren","Boolean");
                        member.Getter = (Getter)get_147_TreeViewNode_HasUnrealizedChildren;
                        member.Setter = (Setter)set_147_TreeViewNode_HasUnrealizedChildren;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.IsExpanded":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "IsExpanded","Boolean");
                        member.SetIsDependencyProperty();
                        member.Getter = (Getter)get_148_TreeViewNode_IsExpanded;
                        member.Setter = (Setter)set_148_TreeViewNode_IsExpanded;
                    }
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Parent":
                    {
                        var owner = (global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType)this.GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                        member = new global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlMember(this, "Parent","Microsoft.UI.Xaml.Controls.TreeViewNode");
                        member.Getter = (Getter)get_149_TreeViewNode_Parent;
                        member.SetIsReadOnly();
                    }
                    break;
            }
            return member;
        }
    }
}

#pragma warning restore 1591

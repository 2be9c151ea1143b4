#pragma warning disable 1591

namespace RalleTia.App.RalleTia_App_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2609")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal partial class XamlTypeInfoProvider
    {
        private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> _otherProviders;
        private global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> OtherProviders
        {
            get
            {
                if (_otherProviders == null)
                {
					global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> newList = new global::System.Collections.Generic.List<global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider>();
					global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider metadataProvider;
					metadataProvider = new global::Microsoft.UI.Xaml.XamlTypeInfo.XamlControlsXamlMetaDataProvider();
					newList.Add(metadataProvider);
					_otherProviders = newList;
                }
                return _otherProviders;
            }
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType=null;
            global::Microsoft.UI.Xaml.Markup.IXamlType returnValue=null;

            foreach(global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmp in OtherProviders)
            {
                 xamlType = xmp.GetXamlType(typeName);
                 if(xamlType != null)
                 {
                    if(xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    else
                    {
                        returnValue = xamlType;
                    }
                 }
            }
            return returnValue;
        }

        private global::Microsoft.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType=null;
            global::Microsoft.UI.Xaml.Markup.IXamlType returnValue=null;

            foreach(global::Microsoft.UI.Xaml.Markup.IXamlMetadataProvider xmp in OtherProviders)
            {
                 xamlType = xmp.GetXamlType(type);
                 if(xamlType != null)
                 {
                    if(xamlType.IsConstructible)
                    {
                        return xamlType;
                    }
                    else
                    {
                        returnValue = xamlType;
                    }
                 }
            }
            return returnValue;

        }

        private object get_0_XamlControlsResources_UseCompactResources(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance).UseCompactResources;
        }

        private void set_0_XamlControlsResources_UseCompactResources(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.XamlControlsResources)instance).UseCompactResources = (global::System.Boolean)Value;
        }

        private object get_1_ItemContainer_Child(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemContainer)instance).Child;
        }

        private void set_1_ItemContainer_Child(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemContainer)instance).Child = (global::Microsoft.UI.Xaml.UIElement)Value;
        }

        private object get_2_SelectorBarItem_Icon(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.SelectorBarItem)instance).Icon;
        }

        private void set_2_SelectorBarItem_Icon(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.SelectorBarItem)instance).Icon = (global::Microsoft.UI.Xaml.Controls.IconElement)Value;
        }

        private object get_3_SelectorBarItem_Text(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.SelectorBarItem)instance).Text;
        }

        private void set_3_SelectorBarItem_Text(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.SelectorBarItem)instance).Text = (global::System.String)Value;
        }

        private object get_4_ItemContainer_IsSelected(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemContainer)instance).IsSelected;
        }

        private void set_4_ItemContainer_IsSelected(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemContainer)instance).IsSelected = (global::System.Boolean)Value;
        }

        private object get_5_InfoBar_Content(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Content;
        }

        private void set_5_InfoBar_Content(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Content = (global::System.Object)Value;
        }

        private object get_6_InfoBar_IsClosable(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IsClosable;
        }

        private void set_6_InfoBar_IsClosable(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IsClosable = (global::System.Boolean)Value;
        }

        private object get_7_InfoBar_IsOpen(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IsOpen;
        }

        private void set_7_InfoBar_IsOpen(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IsOpen = (global::System.Boolean)Value;
        }

        private object get_8_InfoBar_Message(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Message;
        }

        private void set_8_InfoBar_Message(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Message = (global::System.String)Value;
        }

        private object get_9_InfoBar_Severity(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Severity;
        }

        private void set_9_InfoBar_Severity(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Severity = (global::Microsoft.UI.Xaml.Controls.InfoBarSeverity) Value;
        }

        private object get_10_InfoBar_Title(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Title;
        }

        private void set_10_InfoBar_Title(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).Title = (global::System.String)Value;
        }

        private object get_11_InfoBar_ActionButton(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).ActionButton;
        }

        private void set_11_InfoBar_ActionButton(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).ActionButton = (global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase)Value;
        }

        private object get_12_InfoBar_CloseButtonCommand(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).CloseButtonCommand;
        }

        private void set_12_InfoBar_CloseButtonCommand(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).CloseButtonCommand = (global::System.Windows.Input.ICommand)Value;
        }

        private object get_13_InfoBar_CloseButtonCommandParameter(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).CloseButtonCommandParameter;
        }

        private void set_13_InfoBar_CloseButtonCommandParameter(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).CloseButtonCommandParameter = (global::System.Object)Value;
        }

        private object get_14_InfoBar_CloseButtonStyle(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).CloseButtonStyle;
        }

        private void set_14_InfoBar_CloseButtonStyle(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).CloseButtonStyle = (global::Microsoft.UI.Xaml.Style)Value;
        }

        private object get_15_InfoBar_ContentTemplate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).ContentTemplate;
        }

        private void set_15_InfoBar_ContentTemplate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).ContentTemplate = (global::Microsoft.UI.Xaml.DataTemplate)Value;
        }

        private object get_16_InfoBar_IconSource(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IconSource;
        }

        private void set_16_InfoBar_IconSource(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IconSource = (global::Microsoft.UI.Xaml.Controls.IconSource)Value;
        }

        private object get_17_InfoBar_IsIconVisible(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IsIconVisible;
        }

        private void set_17_InfoBar_IsIconVisible(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).IsIconVisible = (global::System.Boolean)Value;
        }

        private object get_18_InfoBar_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.InfoBar)instance).TemplateSettings;
        }

        private object get_19_SendPane_ViewModel(object instance)
        {
            return ((global::RalleTia.App.Views.SendPane)instance).ViewModel;
        }

        private object get_20_ReceivePane_ViewModel(object instance)
        {
            return ((global::RalleTia.App.Views.ReceivePane)instance).ViewModel;
        }

        private object get_21_SelectorBar_Items(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.SelectorBar)instance).Items;
        }

        private object get_22_SelectorBar_SelectedItem(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.SelectorBar)instance).SelectedItem;
        }

        private void set_22_SelectorBar_SelectedItem(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.SelectorBar)instance).SelectedItem = (global::Microsoft.UI.Xaml.Controls.SelectorBarItem)Value;
        }

        private object get_23_MainWindow_ViewModel(object instance)
        {
            return ((global::RalleTia.App.MainWindow)instance).ViewModel;
        }

        private object get_24_MainWindow_Handle(object instance)
        {
            return ((global::RalleTia.App.MainWindow)instance).Handle;
        }

        private object get_25_MainWindow_IsInForeground(object instance)
        {
            return ((global::RalleTia.App.MainWindow)instance).IsInForeground;
        }

        private object get_26_CodeBadge_Code(object instance)
        {
            return ((global::RalleTia.App.Views.CodeBadge)instance).Code;
        }

        private void set_26_CodeBadge_Code(object instance, object Value)
        {
            ((global::RalleTia.App.Views.CodeBadge)instance).Code = (global::System.String)Value;
        }

        private object get_27_DeviceIcon_Device(object instance)
        {
            return ((global::RalleTia.App.Views.DeviceIcon)instance).Device;
        }

        private void set_27_DeviceIcon_Device(object instance, object Value)
        {
            ((global::RalleTia.App.Views.DeviceIcon)instance).Device = (global::RalleTia.App.ViewModels.DeviceGlyph) Value;
        }

        private object get_28_LegacyPeersHint_Text(object instance)
        {
            return ((global::RalleTia.App.Views.LegacyPeersHint)instance).Text;
        }

        private void set_28_LegacyPeersHint_Text(object instance, object Value)
        {
            ((global::RalleTia.App.Views.LegacyPeersHint)instance).Text = (global::System.String)Value;
        }

        private object get_29_SessionHeroView_Session(object instance)
        {
            return ((global::RalleTia.App.Views.SessionHeroView)instance).Session;
        }

        private void set_29_SessionHeroView_Session(object instance, object Value)
        {
            ((global::RalleTia.App.Views.SessionHeroView)instance).Session = (global::RalleTia.App.ViewModels.SessionViewModel)Value;
        }

        private object get_30_SessionHeroView_Actions(object instance)
        {
            return ((global::RalleTia.App.Views.SessionHeroView)instance).Actions;
        }

        private void set_30_SessionHeroView_Actions(object instance, object Value)
        {
            ((global::RalleTia.App.Views.SessionHeroView)instance).Actions = (global::System.Object)Value;
        }

        private object get_31_ProgressRing_IsActive(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsActive;
        }

        private void set_31_ProgressRing_IsActive(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsActive = (global::System.Boolean)Value;
        }

        private object get_32_ProgressRing_IsIndeterminate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsIndeterminate;
        }

        private void set_32_ProgressRing_IsIndeterminate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).IsIndeterminate = (global::System.Boolean)Value;
        }

        private object get_33_ProgressRing_Maximum(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Maximum;
        }

        private void set_33_ProgressRing_Maximum(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Maximum = (global::System.Double)Value;
        }

        private object get_34_ProgressRing_Minimum(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Minimum;
        }

        private void set_34_ProgressRing_Minimum(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Minimum = (global::System.Double)Value;
        }

        private object get_35_ProgressRing_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).TemplateSettings;
        }

        private object get_36_ProgressRing_Value(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Value;
        }

        private void set_36_ProgressRing_Value(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressRing)instance).Value = (global::System.Double)Value;
        }

        private object get_37_WifiSearchGlyph_IsSearching(object instance)
        {
            return ((global::RalleTia.App.Views.WifiSearchGlyph)instance).IsSearching;
        }

        private void set_37_WifiSearchGlyph_IsSearching(object instance, object Value)
        {
            ((global::RalleTia.App.Views.WifiSearchGlyph)instance).IsSearching = (global::System.Boolean)Value;
        }

        private object get_38_ItemsRepeater_ItemTemplate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemTemplate;
        }

        private void set_38_ItemsRepeater_ItemTemplate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemTemplate = (global::System.Object)Value;
        }

        private object get_39_ItemsRepeater_ItemsSource(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemsSource;
        }

        private void set_39_ItemsRepeater_ItemsSource(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemsSource = (global::System.Object)Value;
        }

        private object get_40_ItemsRepeater_Layout(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).Layout;
        }

        private void set_40_ItemsRepeater_Layout(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).Layout = (global::Microsoft.UI.Xaml.Controls.Layout)Value;
        }

        private object get_41_ItemsRepeater_Background(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).Background;
        }

        private void set_41_ItemsRepeater_Background(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).Background = (global::Microsoft.UI.Xaml.Media.Brush)Value;
        }

        private object get_42_ItemsRepeater_HorizontalCacheLength(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).HorizontalCacheLength;
        }

        private void set_42_ItemsRepeater_HorizontalCacheLength(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).HorizontalCacheLength = (global::System.Double)Value;
        }

        private object get_43_ItemsRepeater_ItemTransitionProvider(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemTransitionProvider;
        }

        private void set_43_ItemsRepeater_ItemTransitionProvider(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemTransitionProvider = (global::Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider)Value;
        }

        private object get_44_ItemsRepeater_ItemsSourceView(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).ItemsSourceView;
        }

        private object get_45_ItemsRepeater_VerticalCacheLength(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).VerticalCacheLength;
        }

        private void set_45_ItemsRepeater_VerticalCacheLength(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ItemsRepeater)instance).VerticalCacheLength = (global::System.Double)Value;
        }

        private object get_46_UniformGridLayout_ItemsStretch(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).ItemsStretch;
        }

        private void set_46_UniformGridLayout_ItemsStretch(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).ItemsStretch = (global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsStretch) Value;
        }

        private object get_47_UniformGridLayout_MinColumnSpacing(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MinColumnSpacing;
        }

        private void set_47_UniformGridLayout_MinColumnSpacing(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MinColumnSpacing = (global::System.Double)Value;
        }

        private object get_48_UniformGridLayout_MinItemWidth(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MinItemWidth;
        }

        private void set_48_UniformGridLayout_MinItemWidth(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MinItemWidth = (global::System.Double)Value;
        }

        private object get_49_UniformGridLayout_MinRowSpacing(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MinRowSpacing;
        }

        private void set_49_UniformGridLayout_MinRowSpacing(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MinRowSpacing = (global::System.Double)Value;
        }

        private object get_50_UniformGridLayout_ItemsJustification(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).ItemsJustification;
        }

        private void set_50_UniformGridLayout_ItemsJustification(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).ItemsJustification = (global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification) Value;
        }

        private object get_51_UniformGridLayout_MaximumRowsOrColumns(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MaximumRowsOrColumns;
        }

        private void set_51_UniformGridLayout_MaximumRowsOrColumns(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MaximumRowsOrColumns = (global::System.Int32)Value;
        }

        private object get_52_UniformGridLayout_MinItemHeight(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MinItemHeight;
        }

        private void set_52_UniformGridLayout_MinItemHeight(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).MinItemHeight = (global::System.Double)Value;
        }

        private object get_53_UniformGridLayout_Orientation(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).Orientation;
        }

        private void set_53_UniformGridLayout_Orientation(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.UniformGridLayout)instance).Orientation = (global::Microsoft.UI.Xaml.Controls.Orientation)Value;
        }

        private object get_54_Layout_IndexBasedLayoutOrientation(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.Layout)instance).IndexBasedLayoutOrientation;
        }

        private object get_55_ProgressBar_IsIndeterminate(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).IsIndeterminate;
        }

        private void set_55_ProgressBar_IsIndeterminate(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).IsIndeterminate = (global::System.Boolean)Value;
        }

        private object get_56_ProgressBar_ShowError(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowError;
        }

        private void set_56_ProgressBar_ShowError(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowError = (global::System.Boolean)Value;
        }

        private object get_57_ProgressBar_ShowPaused(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowPaused;
        }

        private void set_57_ProgressBar_ShowPaused(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).ShowPaused = (global::System.Boolean)Value;
        }

        private object get_58_ProgressBar_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.ProgressBar)instance).TemplateSettings;
        }

        private object get_59_SettingsCard_Header(object instance)
        {
            return ((global::RalleTia.App.Views.SettingsCard)instance).Header;
        }

        private void set_59_SettingsCard_Header(object instance, object Value)
        {
            ((global::RalleTia.App.Views.SettingsCard)instance).Header = (global::System.String)Value;
        }

        private object get_60_SettingsCard_Description(object instance)
        {
            return ((global::RalleTia.App.Views.SettingsCard)instance).Description;
        }

        private void set_60_SettingsCard_Description(object instance, object Value)
        {
            ((global::RalleTia.App.Views.SettingsCard)instance).Description = (global::System.String)Value;
        }

        private object get_61_SettingsCard_Action(object instance)
        {
            return ((global::RalleTia.App.Views.SettingsCard)instance).Action;
        }

        private void set_61_SettingsCard_Action(object instance, object Value)
        {
            ((global::RalleTia.App.Views.SettingsCard)instance).Action = (global::System.Object)Value;
        }

        private object get_62_TitleBar_Content(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).Content;
        }

        private void set_62_TitleBar_Content(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).Content = (global::Microsoft.UI.Xaml.UIElement)Value;
        }

        private object get_63_TitleBar_IsBackButtonVisible(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).IsBackButtonVisible;
        }

        private void set_63_TitleBar_IsBackButtonVisible(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).IsBackButtonVisible = (global::System.Boolean)Value;
        }

        private object get_64_TitleBar_IsPaneToggleButtonVisible(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).IsPaneToggleButtonVisible;
        }

        private void set_64_TitleBar_IsPaneToggleButtonVisible(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).IsPaneToggleButtonVisible = (global::System.Boolean)Value;
        }

        private object get_65_TitleBar_IconSource(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).IconSource;
        }

        private void set_65_TitleBar_IconSource(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).IconSource = (global::Microsoft.UI.Xaml.Controls.IconSource)Value;
        }

        private object get_66_TitleBar_AutoRefreshDragRegions(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).AutoRefreshDragRegions;
        }

        private void set_66_TitleBar_AutoRefreshDragRegions(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).AutoRefreshDragRegions = (global::System.Boolean)Value;
        }

        private object get_67_TitleBar_IsBackButtonEnabled(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).IsBackButtonEnabled;
        }

        private void set_67_TitleBar_IsBackButtonEnabled(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).IsBackButtonEnabled = (global::System.Boolean)Value;
        }

        private object get_68_TitleBar_LeftHeader(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).LeftHeader;
        }

        private void set_68_TitleBar_LeftHeader(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).LeftHeader = (global::Microsoft.UI.Xaml.UIElement)Value;
        }

        private object get_69_TitleBar_RightHeader(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).RightHeader;
        }

        private void set_69_TitleBar_RightHeader(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).RightHeader = (global::Microsoft.UI.Xaml.UIElement)Value;
        }

        private object get_70_TitleBar_Subtitle(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).Subtitle;
        }

        private void set_70_TitleBar_Subtitle(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).Subtitle = (global::System.String)Value;
        }

        private object get_71_TitleBar_TemplateSettings(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).TemplateSettings;
        }

        private object get_72_TitleBar_Title(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).Title;
        }

        private void set_72_TitleBar_Title(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.TitleBar)instance).Title = (global::System.String)Value;
        }

        private object get_73_TitleBar_IsDragRegion(object instance)
        {
            return global::Microsoft.UI.Xaml.Controls.TitleBar.GetIsDragRegion((global::Microsoft.UI.Xaml.UIElement)instance);
        }

        private void set_73_TitleBar_IsDragRegion(object instance, object Value)
        {
            global::Microsoft.UI.Xaml.Controls.TitleBar.SetIsDragRegion((global::Microsoft.UI.Xaml.UIElement)instance, (global::System.Nullable<global::System.Boolean>) Value);
        }

        private object get_74_NavigationView_IsBackButtonVisible(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsBackButtonVisible;
        }

        private void set_74_NavigationView_IsBackButtonVisible(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsBackButtonVisible = (global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible) Value;
        }

        private object get_75_NavigationView_IsPaneToggleButtonVisible(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsPaneToggleButtonVisible;
        }

        private void set_75_NavigationView_IsPaneToggleButtonVisible(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsPaneToggleButtonVisible = (global::System.Boolean)Value;
        }

        private object get_76_NavigationView_IsSettingsVisible(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsSettingsVisible;
        }

        private void set_76_NavigationView_IsSettingsVisible(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).IsSettingsVisible = (global::System.Boolean)Value;
        }

        private object get_77_NavigationView_OpenPaneLength(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).OpenPaneLength;
        }

        private void set_77_NavigationView_OpenPaneLength(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).OpenPaneLength = (global::System.Double)Value;
        }

        private object get_78_NavigationView_PaneDisplayMode(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).PaneDisplayMode;
        }

        private void set_78_NavigationView_PaneDisplayMode(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).PaneDisplayMode = (global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode) Value;
        }

        private object get_79_NavigationView_MenuItems(object instance)
        {
            return (global::System.Collections.Generic.IList<object>)((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).MenuItems;
        }

        private object get_80_NavigationView_AlwaysShowHeader(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).AlwaysShowHeader;
        }

        private void set_80_NavigationView_AlwaysShowHeader(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).AlwaysShowHeader = (global::System.Boolean)Value;
        }

        private object get_81_NavigationView_AutoSuggestBox(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).AutoSuggestBox;
        }

        private void set_81_NavigationView_AutoSuggestBox(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).AutoSuggestBox = (global::Microsoft.UI.Xaml.Controls.AutoSuggestBox)Value;
        }

        private object get_82_NavigationView_CompactModeThresholdWidth(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).CompactModeThresholdWidth;
        }

        private void set_82_NavigationView_CompactModeThresholdWidth(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).CompactModeThresholdWidth = (global::System.Double)Value;
        }

        private object get_83_NavigationView_CompactPaneLength(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).CompactPaneLength;
        }

        private void set_83_NavigationView_CompactPaneLength(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).CompactPaneLength = (global::System.Double)Value;
        }

        private object get_84_NavigationView_ContentOverlay(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).ContentOverlay;
        }

        private void set_84_NavigationView_ContentOverlay(object instance, object Value)
        {
            ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).ContentOverlay = (global::Microsoft.UI.Xaml.UIElement)Value;
        }

        private object get_85_NavigationView_DisplayMode(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).DisplayMode;
        }

        private object get_86_NavigationView_ExpandedModeThresholdWidth(object instance)
        {
            return ((global::Microsoft.UI.Xaml.Controls.NavigationView)instance).ExpandedModeThresholdWidth;
        }
    }
}

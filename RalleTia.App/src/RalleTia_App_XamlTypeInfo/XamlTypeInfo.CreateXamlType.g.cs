#pragma warning disable 1591

namespace RalleTia.App.RalleTia_App_XamlTypeInfo
{
    partial class XamlTypeInfoProvider
    {


        private global::Microsoft.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType xamlType = null;
            string typeName = _typeNameTable[typeIndex];
            global::System.Type type = _typeTable[typeIndex];

            switch (typeIndex)
            {
                case 0:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.ResourceDictionary"));
                        userType.Activator = Activate_0_XamlControlsResources;
                        userType.AddMemberName("UseCompactResources");
                        userType.StaticInitializer = StaticInitializer_0_XamlControlsResources;
                        userType.DictionaryAdd = MapAdd_0_XamlControlsResources;
                        xamlType = userType;
                    }
                    break;

                case 1:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 2:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 3:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 4:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemContainer"));
                        userType.Activator = Activate_4_SelectorBarItem;
                        userType.StaticInitializer = StaticInitializer_4_SelectorBarItem;
                        userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.ItemContainer.Child");
                        userType.AddMemberName("Icon");
                        userType.AddMemberName("Text");
                        xamlType = userType;
                    }
                    break;

                case 5:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                        userType.Activator = Activate_5_ItemContainer;
                        userType.StaticInitializer = StaticInitializer_5_ItemContainer;
                        userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.ItemContainer.Child");
                        userType.AddMemberName("Child");
                        userType.AddMemberName("IsSelected");
                        xamlType = userType;
                    }
                    break;

                case 6:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 7:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 8:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 9:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 10:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                        userType.Activator = Activate_10_InfoBar;
                        userType.StaticInitializer = StaticInitializer_10_InfoBar;
                        userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.InfoBar.Content");
                        userType.AddMemberName("Content");
                        userType.AddMemberName("IsClosable");
                        userType.AddMemberName("IsOpen");
                        userType.AddMemberName("Message");
                        userType.AddMemberName("Severity");
                        userType.AddMemberName("Title");
                        userType.AddMemberName("ActionButton");
                        userType.AddMemberName("CloseButtonCommand");
                        userType.AddMemberName("CloseButtonCommandParameter");
                        userType.AddMemberName("CloseButtonStyle");
                        userType.AddMemberName("ContentTemplate");
                        userType.AddMemberName("IconSource");
                        userType.AddMemberName("IsIconVisible");
                        userType.AddMemberName("TemplateSettings");
                        xamlType = userType;
                    }
                    break;

                case 11:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                        userType.StaticInitializer = StaticInitializer_11_InfoBarSeverity;
                        userType.AddEnumValue("Informational", global::Microsoft.UI.Xaml.Controls.InfoBarSeverity.Informational);
                        userType.AddEnumValue("Success", global::Microsoft.UI.Xaml.Controls.InfoBarSeverity.Success);
                        userType.AddEnumValue("Warning", global::Microsoft.UI.Xaml.Controls.InfoBarSeverity.Warning);
                        userType.AddEnumValue("Error", global::Microsoft.UI.Xaml.Controls.InfoBarSeverity.Error);
                        xamlType = userType;
                    }
                    break;

                case 12:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                        userType.StaticInitializer = StaticInitializer_12_Enum;
                        xamlType = userType;
                    }
                    break;

                case 13:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.StaticInitializer = StaticInitializer_13_ValueType;
                        xamlType = userType;
                    }
                    break;

                case 14:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 15:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, null);
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_15_ICommand;
                        xamlType = userType;
                    }
                    break;

                case 16:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 17:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 18:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 19:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_19_InfoBarTemplateSettings;
                        xamlType = userType;
                    }
                    break;

                case 20:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 21:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                        userType.Activator = Activate_21_SendPane;
                        userType.AddMemberName("ViewModel");
                        userType.StaticInitializer = StaticInitializer_21_SendPane;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 22:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 23:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableObject"));
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_23_MainViewModel;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 24:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.StaticInitializer = StaticInitializer_24_ObservableObject;
                        xamlType = userType;
                    }
                    break;

                case 25:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                        userType.Activator = Activate_25_ReceivePane;
                        userType.AddMemberName("ViewModel");
                        userType.StaticInitializer = StaticInitializer_25_ReceivePane;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 26:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                        userType.Activator = Activate_26_SelectorBar;
                        userType.StaticInitializer = StaticInitializer_26_SelectorBar;
                        userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.SelectorBar.Items");
                        userType.AddMemberName("Items");
                        userType.AddMemberName("SelectedItem");
                        xamlType = userType;
                    }
                    break;

                case 27:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, null);
                        userType.SetIsReturnTypeStub();
                        userType.CollectionAdd = VectorAdd_27_IList;
                        userType.StaticInitializer = StaticInitializer_27_IList;
                        xamlType = userType;
                    }
                    break;

                case 28:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));
                        userType.Activator = Activate_28_MainWindow;
                        userType.AddMemberName("ViewModel");
                        userType.AddMemberName("Handle");
                        userType.AddMemberName("IsInForeground");
                        userType.StaticInitializer = StaticInitializer_28_MainWindow;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 29:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 30:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                        userType.StaticInitializer = StaticInitializer_30_IntPtr;
                        userType.SetIsReturnTypeStub();
                        xamlType = userType;
                    }
                    break;

                case 31:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                        userType.Activator = Activate_31_CodeBadge;
                        userType.AddMemberName("Code");
                        userType.StaticInitializer = StaticInitializer_31_CodeBadge;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 32:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                        userType.Activator = Activate_32_DeviceIcon;
                        userType.AddMemberName("Device");
                        userType.StaticInitializer = StaticInitializer_32_DeviceIcon;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 33:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_33_DeviceGlyph;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 34:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                        userType.StaticInitializer = StaticInitializer_34_FailedItemsView;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 35:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                        userType.StaticInitializer = StaticInitializer_35_IncomingRequestView;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 36:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                        userType.Activator = Activate_36_LegacyPeersHint;
                        userType.AddMemberName("Text");
                        userType.StaticInitializer = StaticInitializer_36_LegacyPeersHint;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 37:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                        userType.Activator = Activate_37_SessionHeroView;
                        userType.AddMemberName("Session");
                        userType.AddMemberName("Actions");
                        userType.StaticInitializer = StaticInitializer_37_SessionHeroView;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 38:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableObject"));
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_38_SessionViewModel;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 39:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                        userType.Activator = Activate_39_ProgressRing;
                        userType.AddMemberName("IsActive");
                        userType.AddMemberName("IsIndeterminate");
                        userType.AddMemberName("Maximum");
                        userType.AddMemberName("Minimum");
                        userType.AddMemberName("TemplateSettings");
                        userType.AddMemberName("Value");
                        userType.StaticInitializer = StaticInitializer_39_ProgressRing;
                        xamlType = userType;
                    }
                    break;

                case 40:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 41:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_41_ProgressRingTemplateSettings;
                        xamlType = userType;
                    }
                    break;

                case 42:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                        userType.Activator = Activate_42_WifiSearchGlyph;
                        userType.AddMemberName("IsSearching");
                        userType.StaticInitializer = StaticInitializer_42_WifiSearchGlyph;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 43:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.FrameworkElement"));
                        userType.Activator = Activate_43_ItemsRepeater;
                        userType.AddMemberName("ItemTemplate");
                        userType.AddMemberName("ItemsSource");
                        userType.AddMemberName("Layout");
                        userType.AddMemberName("Background");
                        userType.AddMemberName("HorizontalCacheLength");
                        userType.AddMemberName("ItemTransitionProvider");
                        userType.AddMemberName("ItemsSourceView");
                        userType.AddMemberName("VerticalCacheLength");
                        userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTemplate");
                        userType.StaticInitializer = StaticInitializer_43_ItemsRepeater;
                        xamlType = userType;
                    }
                    break;

                case 44:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 45:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                        userType.AddMemberName("IndexBasedLayoutOrientation");
                        userType.StaticInitializer = StaticInitializer_45_Layout;
                        xamlType = userType;
                    }
                    break;

                case 46:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 47:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_47_ItemCollectionTransitionProvider;
                        xamlType = userType;
                    }
                    break;

                case 48:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_48_ItemsSourceView;
                        xamlType = userType;
                    }
                    break;

                case 49:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.VirtualizingLayout"));
                        userType.Activator = Activate_49_UniformGridLayout;
                        userType.AddMemberName("ItemsStretch");
                        userType.AddMemberName("MinColumnSpacing");
                        userType.AddMemberName("MinItemWidth");
                        userType.AddMemberName("MinRowSpacing");
                        userType.AddMemberName("ItemsJustification");
                        userType.AddMemberName("MaximumRowsOrColumns");
                        userType.AddMemberName("MinItemHeight");
                        userType.AddMemberName("Orientation");
                        userType.StaticInitializer = StaticInitializer_49_UniformGridLayout;
                        xamlType = userType;
                    }
                    break;

                case 50:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Layout"));
                        userType.Activator = Activate_50_VirtualizingLayout;
                        userType.StaticInitializer = StaticInitializer_50_VirtualizingLayout;
                        xamlType = userType;
                    }
                    break;

                case 51:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                        userType.StaticInitializer = StaticInitializer_51_UniformGridLayoutItemsStretch;
                        userType.AddEnumValue("None", global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsStretch.None);
                        userType.AddEnumValue("Fill", global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsStretch.Fill);
                        userType.AddEnumValue("Uniform", global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsStretch.Uniform);
                        xamlType = userType;
                    }
                    break;

                case 52:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                        userType.StaticInitializer = StaticInitializer_52_UniformGridLayoutItemsJustification;
                        userType.AddEnumValue("Start", global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification.Start);
                        userType.AddEnumValue("Center", global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification.Center);
                        userType.AddEnumValue("End", global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification.End);
                        userType.AddEnumValue("SpaceAround", global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification.SpaceAround);
                        userType.AddEnumValue("SpaceBetween", global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification.SpaceBetween);
                        userType.AddEnumValue("SpaceEvenly", global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification.SpaceEvenly);
                        xamlType = userType;
                    }
                    break;

                case 53:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 54:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 55:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                        userType.StaticInitializer = StaticInitializer_55_IndexBasedLayoutOrientation;
                        userType.AddEnumValue("None", global::Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation.None);
                        userType.AddEnumValue("TopToBottom", global::Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation.TopToBottom);
                        userType.AddEnumValue("LeftToRight", global::Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation.LeftToRight);
                        xamlType = userType;
                    }
                    break;

                case 56:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Button"));
                        userType.Activator = Activate_56_DropDownButton;
                        userType.StaticInitializer = StaticInitializer_56_DropDownButton;
                        xamlType = userType;
                    }
                    break;

                case 57:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 58:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 59:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Primitives.RangeBase"));
                        userType.Activator = Activate_59_ProgressBar;
                        userType.AddMemberName("IsIndeterminate");
                        userType.AddMemberName("ShowError");
                        userType.AddMemberName("ShowPaused");
                        userType.AddMemberName("TemplateSettings");
                        userType.StaticInitializer = StaticInitializer_59_ProgressBar;
                        xamlType = userType;
                    }
                    break;

                case 60:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 61:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_61_ProgressBarTemplateSettings;
                        xamlType = userType;
                    }
                    break;

                case 62:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UserControl"));
                        userType.Activator = Activate_62_SettingsCard;
                        userType.AddMemberName("Header");
                        userType.AddMemberName("Description");
                        userType.AddMemberName("Action");
                        userType.StaticInitializer = StaticInitializer_62_SettingsCard;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 63:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                        userType.Activator = Activate_63_TitleBar;
                        userType.AddMemberName("Content");
                        userType.AddMemberName("IsBackButtonVisible");
                        userType.AddMemberName("IsPaneToggleButtonVisible");
                        userType.AddMemberName("IconSource");
                        userType.AddMemberName("AutoRefreshDragRegions");
                        userType.AddMemberName("IsBackButtonEnabled");
                        userType.AddMemberName("LeftHeader");
                        userType.AddMemberName("RightHeader");
                        userType.AddMemberName("Subtitle");
                        userType.AddMemberName("TemplateSettings");
                        userType.AddMemberName("Title");
                        userType.AddMemberName("IsDragRegion");
                        userType.SetContentPropertyName("Microsoft.UI.Xaml.Controls.TitleBar.Content");
                        userType.StaticInitializer = StaticInitializer_63_TitleBar;
                        xamlType = userType;
                    }
                    break;

                case 64:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_64_TitleBarTemplateSettings;
                        xamlType = userType;
                    }
                    break;

                case 65:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.ValueType"));
                        userType.SetBoxedType(GetXamlTypeByName("Boolean"));
                        userType.BoxInstance = userType.BoxType<bool>;
                        userType.StaticInitializer = StaticInitializer_65_Nullable;
                        userType.SetIsReturnTypeStub();
                        xamlType = userType;
                    }
                    break;

                case 66:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
                        userType.Activator = Activate_66_NavigationView;
                        userType.AddMemberName("IsBackButtonVisible");
                        userType.AddMemberName("IsPaneToggleButtonVisible");
                        userType.AddMemberName("IsSettingsVisible");
                        userType.AddMemberName("OpenPaneLength");
                        userType.AddMemberName("PaneDisplayMode");
                        userType.AddMemberName("MenuItems");
                        userType.AddMemberName("AlwaysShowHeader");
                        userType.AddMemberName("AutoSuggestBox");
                        userType.AddMemberName("CompactModeThresholdWidth");
                        userType.AddMemberName("CompactPaneLength");
                        userType.AddMemberName("ContentOverlay");
                        userType.AddMemberName("DisplayMode");
                        userType.AddMemberName("ExpandedModeThresholdWidth");
                        userType.AddMemberName("FooterMenuItems");
                        userType.AddMemberName("FooterMenuItemsSource");
                        userType.AddMemberName("Header");
                        userType.AddMemberName("HeaderTemplate");
                        userType.AddMemberName("IsBackEnabled");
                        userType.AddMemberName("IsPaneOpen");
                        userType.AddMemberName("IsPaneVisible");
                        userType.AddMemberName("IsTitleBarAutoPaddingEnabled");
                        userType.AddMemberName("MenuItemContainerStyle");
                        userType.AddMemberName("MenuItemContainerStyleSelector");
                        userType.AddMemberName("MenuItemTemplate");
                        userType.AddMemberName("MenuItemTemplateSelector");
                        userType.AddMemberName("MenuItemsSource");
                        userType.AddMemberName("OverflowLabelMode");
                        userType.AddMemberName("PaneCustomContent");
                        userType.AddMemberName("PaneFooter");
                        userType.AddMemberName("PaneHeader");
                        userType.AddMemberName("PaneTitle");
                        userType.AddMemberName("PaneToggleButtonStyle");
                        userType.AddMemberName("SelectedItem");
                        userType.AddMemberName("SelectionFollowsFocus");
                        userType.AddMemberName("SettingsItem");
                        userType.AddMemberName("ShoulderNavigationEnabled");
                        userType.AddMemberName("TemplateSettings");
                        userType.StaticInitializer = StaticInitializer_66_NavigationView;
                        xamlType = userType;
                    }
                    break;

                case 67:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                        userType.StaticInitializer = StaticInitializer_67_NavigationViewBackButtonVisible;
                        userType.AddEnumValue("Collapsed", global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Collapsed);
                        userType.AddEnumValue("Visible", global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Visible);
                        userType.AddEnumValue("Auto", global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible.Auto);
                        xamlType = userType;
                    }
                    break;

                case 68:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                        userType.StaticInitializer = StaticInitializer_68_NavigationViewPaneDisplayMode;
                        userType.AddEnumValue("Auto", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Auto);
                        userType.AddEnumValue("Left", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Left);
                        userType.AddEnumValue("Top", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.Top);
                        userType.AddEnumValue("LeftCompact", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.LeftCompact);
                        userType.AddEnumValue("LeftMinimal", global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode.LeftMinimal);
                        xamlType = userType;
                    }
                    break;

                case 69:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, null);
                        userType.SetIsReturnTypeStub();
                        userType.CollectionAdd = VectorAdd_69_IList;
                        userType.StaticInitializer = StaticInitializer_69_IList;
                        xamlType = userType;
                    }
                    break;

                case 70:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 71:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                        userType.StaticInitializer = StaticInitializer_71_NavigationViewDisplayMode;
                        userType.AddEnumValue("Minimal", global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Minimal);
                        userType.AddEnumValue("Compact", global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Compact);
                        userType.AddEnumValue("Expanded", global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode.Expanded);
                        xamlType = userType;
                    }
                    break;

                case 72:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 73:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 74:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                        userType.StaticInitializer = StaticInitializer_74_NavigationViewOverflowLabelMode;
                        userType.AddEnumValue("MoreLabel", global::Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode.MoreLabel);
                        userType.AddEnumValue("NoLabel", global::Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode.NoLabel);
                        xamlType = userType;
                    }
                    break;

                case 75:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                        userType.StaticInitializer = StaticInitializer_75_NavigationViewSelectionFollowsFocus;
                        userType.AddEnumValue("Disabled", global::Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus.Disabled);
                        userType.AddEnumValue("Enabled", global::Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus.Enabled);
                        xamlType = userType;
                    }
                    break;

                case 76:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                        userType.StaticInitializer = StaticInitializer_76_NavigationViewShoulderNavigationEnabled;
                        userType.AddEnumValue("WhenSelectionFollowsFocus", global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.WhenSelectionFollowsFocus);
                        userType.AddEnumValue("Always", global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.Always);
                        userType.AddEnumValue("Never", global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled.Never);
                        xamlType = userType;
                    }
                    break;

                case 77:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_77_NavigationViewTemplateSettings;
                        xamlType = userType;
                    }
                    break;

                case 78:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItemBase"));
                        userType.Activator = Activate_78_NavigationViewItem;
                        userType.AddMemberName("Icon");
                        userType.AddMemberName("CompactPaneLength");
                        userType.AddMemberName("HasUnrealizedChildren");
                        userType.AddMemberName("InfoBadge");
                        userType.AddMemberName("IsChildSelected");
                        userType.AddMemberName("IsExpanded");
                        userType.AddMemberName("MenuItems");
                        userType.AddMemberName("MenuItemsSource");
                        userType.AddMemberName("SelectsOnInvoked");
                        userType.StaticInitializer = StaticInitializer_78_NavigationViewItem;
                        xamlType = userType;
                    }
                    break;

                case 79:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ContentControl"));
                        userType.AddMemberName("IsSelected");
                        userType.StaticInitializer = StaticInitializer_79_NavigationViewItemBase;
                        xamlType = userType;
                    }
                    break;

                case 80:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_80_InfoBadge;
                        xamlType = userType;
                    }
                    break;

                case 81:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Control"));
                        userType.Activator = Activate_81_NumberBox;
                        userType.AddMemberName("Maximum");
                        userType.AddMemberName("Minimum");
                        userType.AddMemberName("SpinButtonPlacementMode");
                        userType.AddMemberName("Value");
                        userType.AddMemberName("AcceptsExpression");
                        userType.AddMemberName("Description");
                        userType.AddMemberName("Header");
                        userType.AddMemberName("HeaderTemplate");
                        userType.AddMemberName("IsWrapEnabled");
                        userType.AddMemberName("LargeChange");
                        userType.AddMemberName("NumberFormatter");
                        userType.AddMemberName("PlaceholderText");
                        userType.AddMemberName("PreventKeyboardDisplayOnProgrammaticFocus");
                        userType.AddMemberName("SelectionFlyout");
                        userType.AddMemberName("SelectionHighlightColor");
                        userType.AddMemberName("SmallChange");
                        userType.AddMemberName("Text");
                        userType.AddMemberName("TextReadingOrder");
                        userType.AddMemberName("ValidationMode");
                        userType.StaticInitializer = StaticInitializer_81_NumberBox;
                        xamlType = userType;
                    }
                    break;

                case 82:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                        userType.StaticInitializer = StaticInitializer_82_NumberBoxSpinButtonPlacementMode;
                        userType.AddEnumValue("Hidden", global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode.Hidden);
                        userType.AddEnumValue("Compact", global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode.Compact);
                        userType.AddEnumValue("Inline", global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode.Inline);
                        xamlType = userType;
                    }
                    break;

                case 83:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, null);
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_83_INumberFormatter2;
                        xamlType = userType;
                    }
                    break;

                case 84:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 85:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 86:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 87:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("System.Enum"));
                        userType.StaticInitializer = StaticInitializer_87_NumberBoxValidationMode;
                        userType.AddEnumValue("InvalidInputOverwritten", global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode.InvalidInputOverwritten);
                        userType.AddEnumValue("Disabled", global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode.Disabled);
                        xamlType = userType;
                    }
                    break;

                case 88:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Controls.IconSource"));
                        userType.Activator = Activate_88_ImageIconSource;
                        userType.AddMemberName("ImageSource");
                        userType.StaticInitializer = StaticInitializer_88_ImageIconSource;
                        xamlType = userType;
                    }
                    break;

                case 89:
                    xamlType = new XamlSystemBaseType(typeName, type);
                    break;

                case 90:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.Window"));
                        userType.Activator = Activate_90_SettingsWindow;
                        userType.AddMemberName("ViewModel");
                        userType.AddMemberName("IsInForeground");
                        userType.StaticInitializer = StaticInitializer_90_SettingsWindow;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 91:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("CommunityToolkit.Mvvm.ComponentModel.ObservableObject"));
                        userType.SetIsReturnTypeStub();
                        userType.StaticInitializer = StaticInitializer_91_SettingsViewModel;
                        userType.SetIsLocalType();
                        xamlType = userType;
                    }
                    break;

                case 92:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, GetXamlTypeByName("Microsoft.UI.Xaml.DependencyObject"));
                        userType.Activator = Activate_92_TreeViewNode;
                        userType.AddMemberName("Children");
                        userType.AddMemberName("Content");
                        userType.AddMemberName("Depth");
                        userType.AddMemberName("HasChildren");
                        userType.AddMemberName("HasUnrealizedChildren");
                        userType.AddMemberName("IsExpanded");
                        userType.AddMemberName("Parent");
                        userType.SetIsBindable();
                        userType.StaticInitializer = StaticInitializer_92_TreeViewNode;
                        xamlType = userType;
                    }
                    break;

                case 93:
                    {
                        XamlUserType userType = new XamlUserType(this, typeName, type, null);
                        userType.SetIsReturnTypeStub();
                        userType.CollectionAdd = VectorAdd_93_IList;
                        userType.StaticInitializer = StaticInitializer_93_IList;
                        xamlType = userType;
                    }
                    break;
            }
            return xamlType;
        }
    }
}

#pragma warning restore 1591

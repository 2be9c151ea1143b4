namespace RalleTia.App.RalleTia_App_XamlTypeInfo
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2609")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    partial class XamlTypeInfoProvider
    {
        string[] _typeNameTable;
        global::System.Type[] _typeTable;
        global::System.Collections.Generic.List<Microsoft.UI.Xaml.Markup.IXamlMetadataProvider> _otherProviders;

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
        {
            global::Microsoft.UI.Xaml.Markup.IXamlType result;
            lock (_xamlTypeCacheByType)
            {
                if (_xamlTypeCacheByType.TryGetValue(type, out result))
                {
                    return result;
                }

	            int typeIndex = LookupTypeIndexByType(type);
	            if (typeIndex != -1)
	            {
		            result = CreateXamlType(typeIndex);
	            }

	            global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType userType = result as global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType;
	            if (result == null || (userType != null && userType.IsReturnTypeStub && !userType.IsLocalType))
	            {
		            // the type belonged to a different Xaml island than the one we checked first
		            // check additional Xaml islands for metadata
		            var otherResult = CheckOtherMetadataProvidersForType(type);
		            if (otherResult != null)
		            {
			            if (otherResult.IsConstructible || result == null)
			            {
				            result = otherResult;
			            }
		            }
	            }

	            if (result != null)
	            {
		            _xamlTypeCacheByName.Add(result.FullName, result);
		            _xamlTypeCacheByType.Add(result.UnderlyingType, result);
	            }
            }
            return result;
        }

        public global::Microsoft.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            global::Microsoft.UI.Xaml.Markup.IXamlType result;
            lock (_xamlTypeCacheByType)
            {

	            if (_xamlTypeCacheByName.TryGetValue(typeName, out result))
	            {
		            return result;
	            }

	            int typeIndex = LookupTypeIndexByName(typeName);
	            if (typeIndex != -1)
	            {
		            result = CreateXamlType(typeIndex);
	            }

	            global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType userType = result as global::RalleTia.App.RalleTia_App_XamlTypeInfo.XamlUserType;
	            if (result == null || (userType != null && userType.IsReturnTypeStub && !userType.IsLocalType))
	            {
		            // the type belonged to a different Xaml island than the one we checked first
		            // check additional Xaml islands for metadata
		            var otherResult = CheckOtherMetadataProvidersForName(typeName);
		            if (otherResult != null)
		            {
			            if (otherResult.IsConstructible || result == null)
			            {
				            result = otherResult;
			            }
		            }
	            }

	            if (result != null)
	            {
		            _xamlTypeCacheByName.Add(result.FullName, result);
		            _xamlTypeCacheByType.Add(result.UnderlyingType, result);
	            }
            }
            return result;
        }
        
        public global::Microsoft.UI.Xaml.Markup.IXamlMember GetMemberByLongName(string longMemberName)
        {
            if (string.IsNullOrEmpty(longMemberName))
            {
                return null;
            }

            global::Microsoft.UI.Xaml.Markup.IXamlMember result;
            lock (_xamlMembers)
            {

	            if (_xamlMembers.TryGetValue(longMemberName, out result))
	            {
		            return result;
	            }

	            result = CreateXamlMember(longMemberName);
	            if (result != null)
	            {
		            _xamlMembers.Add(longMemberName, result);
	            }
            }
            return result;
        }


        void InitTypeTables()
        {
            _typeNameTable = new string[94];
            _typeNameTable[0] = "Microsoft.UI.Xaml.Controls.XamlControlsResources";
            _typeNameTable[1] = "Microsoft.UI.Xaml.ResourceDictionary";
            _typeNameTable[2] = "Object";
            _typeNameTable[3] = "Boolean";
            _typeNameTable[4] = "Microsoft.UI.Xaml.Controls.SelectorBarItem";
            _typeNameTable[5] = "Microsoft.UI.Xaml.Controls.ItemContainer";
            _typeNameTable[6] = "Microsoft.UI.Xaml.Controls.Control";
            _typeNameTable[7] = "Microsoft.UI.Xaml.UIElement";
            _typeNameTable[8] = "Microsoft.UI.Xaml.Controls.IconElement";
            _typeNameTable[9] = "String";
            _typeNameTable[10] = "Microsoft.UI.Xaml.Controls.InfoBar";
            _typeNameTable[11] = "Microsoft.UI.Xaml.Controls.InfoBarSeverity";
            _typeNameTable[12] = "System.Enum";
            _typeNameTable[13] = "System.ValueType";
            _typeNameTable[14] = "Microsoft.UI.Xaml.Controls.Primitives.ButtonBase";
            _typeNameTable[15] = "System.Windows.Input.ICommand";
            _typeNameTable[16] = "Microsoft.UI.Xaml.Style";
            _typeNameTable[17] = "Microsoft.UI.Xaml.DataTemplate";
            _typeNameTable[18] = "Microsoft.UI.Xaml.Controls.IconSource";
            _typeNameTable[19] = "Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings";
            _typeNameTable[20] = "Microsoft.UI.Xaml.DependencyObject";
            _typeNameTable[21] = "RalleTia.App.Views.SendPane";
            _typeNameTable[22] = "Microsoft.UI.Xaml.Controls.UserControl";
            _typeNameTable[23] = "RalleTia.App.ViewModels.MainViewModel";
            _typeNameTable[24] = "CommunityToolkit.Mvvm.ComponentModel.ObservableObject";
            _typeNameTable[25] = "RalleTia.App.Views.ReceivePane";
            _typeNameTable[26] = "Microsoft.UI.Xaml.Controls.SelectorBar";
            _typeNameTable[27] = "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.SelectorBarItem>";
            _typeNameTable[28] = "RalleTia.App.MainWindow";
            _typeNameTable[29] = "Microsoft.UI.Xaml.Window";
            _typeNameTable[30] = "System.IntPtr";
            _typeNameTable[31] = "RalleTia.App.Views.CodeBadge";
            _typeNameTable[32] = "RalleTia.App.Views.DeviceIcon";
            _typeNameTable[33] = "RalleTia.App.ViewModels.DeviceGlyph";
            _typeNameTable[34] = "RalleTia.App.Views.FailedItemsView";
            _typeNameTable[35] = "RalleTia.App.Views.IncomingRequestView";
            _typeNameTable[36] = "RalleTia.App.Views.LegacyPeersHint";
            _typeNameTable[37] = "RalleTia.App.Views.SessionHeroView";
            _typeNameTable[38] = "RalleTia.App.ViewModels.SessionViewModel";
            _typeNameTable[39] = "Microsoft.UI.Xaml.Controls.ProgressRing";
            _typeNameTable[40] = "Double";
            _typeNameTable[41] = "Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings";
            _typeNameTable[42] = "RalleTia.App.Views.WifiSearchGlyph";
            _typeNameTable[43] = "Microsoft.UI.Xaml.Controls.ItemsRepeater";
            _typeNameTable[44] = "Microsoft.UI.Xaml.FrameworkElement";
            _typeNameTable[45] = "Microsoft.UI.Xaml.Controls.Layout";
            _typeNameTable[46] = "Microsoft.UI.Xaml.Media.Brush";
            _typeNameTable[47] = "Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider";
            _typeNameTable[48] = "Microsoft.UI.Xaml.Controls.ItemsSourceView";
            _typeNameTable[49] = "Microsoft.UI.Xaml.Controls.UniformGridLayout";
            _typeNameTable[50] = "Microsoft.UI.Xaml.Controls.VirtualizingLayout";
            _typeNameTable[51] = "Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsStretch";
            _typeNameTable[52] = "Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification";
            _typeNameTable[53] = "Int32";
            _typeNameTable[54] = "Microsoft.UI.Xaml.Controls.Orientation";
            _typeNameTable[55] = "Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation";
            _typeNameTable[56] = "Microsoft.UI.Xaml.Controls.DropDownButton";
            _typeNameTable[57] = "Microsoft.UI.Xaml.Controls.Button";
            _typeNameTable[58] = "Microsoft.UI.Xaml.Controls.ContentControl";
            _typeNameTable[59] = "Microsoft.UI.Xaml.Controls.ProgressBar";
            _typeNameTable[60] = "Microsoft.UI.Xaml.Controls.Primitives.RangeBase";
            _typeNameTable[61] = "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings";
            _typeNameTable[62] = "RalleTia.App.Views.SettingsCard";
            _typeNameTable[63] = "Microsoft.UI.Xaml.Controls.TitleBar";
            _typeNameTable[64] = "Microsoft.UI.Xaml.Controls.TitleBarTemplateSettings";
            _typeNameTable[65] = "System.Nullable`1<Boolean>";
            _typeNameTable[66] = "Microsoft.UI.Xaml.Controls.NavigationView";
            _typeNameTable[67] = "Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible";
            _typeNameTable[68] = "Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode";
            _typeNameTable[69] = "System.Collections.Generic.IList`1<Object>";
            _typeNameTable[70] = "Microsoft.UI.Xaml.Controls.AutoSuggestBox";
            _typeNameTable[71] = "Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode";
            _typeNameTable[72] = "Microsoft.UI.Xaml.Controls.StyleSelector";
            _typeNameTable[73] = "Microsoft.UI.Xaml.Controls.DataTemplateSelector";
            _typeNameTable[74] = "Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode";
            _typeNameTable[75] = "Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus";
            _typeNameTable[76] = "Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled";
            _typeNameTable[77] = "Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings";
            _typeNameTable[78] = "Microsoft.UI.Xaml.Controls.NavigationViewItem";
            _typeNameTable[79] = "Microsoft.UI.Xaml.Controls.NavigationViewItemBase";
            _typeNameTable[80] = "Microsoft.UI.Xaml.Controls.InfoBadge";
            _typeNameTable[81] = "Microsoft.UI.Xaml.Controls.NumberBox";
            _typeNameTable[82] = "Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode";
            _typeNameTable[83] = "Windows.Globalization.NumberFormatting.INumberFormatter2";
            _typeNameTable[84] = "Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase";
            _typeNameTable[85] = "Microsoft.UI.Xaml.Media.SolidColorBrush";
            _typeNameTable[86] = "Microsoft.UI.Xaml.TextReadingOrder";
            _typeNameTable[87] = "Microsoft.UI.Xaml.Controls.NumberBoxValidationMode";
            _typeNameTable[88] = "Microsoft.UI.Xaml.Controls.ImageIconSource";
            _typeNameTable[89] = "Microsoft.UI.Xaml.Media.ImageSource";
            _typeNameTable[90] = "RalleTia.App.Views.SettingsWindow";
            _typeNameTable[91] = "RalleTia.App.ViewModels.SettingsViewModel";
            _typeNameTable[92] = "Microsoft.UI.Xaml.Controls.TreeViewNode";
            _typeNameTable[93] = "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>";
            _typeTable = new global::System.Type[94];
            _typeTable[0] = typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources);
            _typeTable[1] = typeof(global::Microsoft.UI.Xaml.ResourceDictionary);
            _typeTable[2] = typeof(object);
            _typeTable[3] = typeof(bool);
            _typeTable[4] = typeof(global::Microsoft.UI.Xaml.Controls.SelectorBarItem);
            _typeTable[5] = typeof(global::Microsoft.UI.Xaml.Controls.ItemContainer);
            _typeTable[6] = typeof(global::Microsoft.UI.Xaml.Controls.Control);
            _typeTable[7] = typeof(global::Microsoft.UI.Xaml.UIElement);
            _typeTable[8] = typeof(global::Microsoft.UI.Xaml.Controls.IconElement);
            _typeTable[9] = typeof(string);
            _typeTable[10] = typeof(global::Microsoft.UI.Xaml.Controls.InfoBar);
            _typeTable[11] = typeof(global::Microsoft.UI.Xaml.Controls.InfoBarSeverity);
            _typeTable[12] = typeof(global::System.Enum);
            _typeTable[13] = typeof(global::System.ValueType);
            _typeTable[14] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.ButtonBase);
            _typeTable[15] = typeof(global::System.Windows.Input.ICommand);
            _typeTable[16] = typeof(global::Microsoft.UI.Xaml.Style);
            _typeTable[17] = typeof(global::Microsoft.UI.Xaml.DataTemplate);
            _typeTable[18] = typeof(global::Microsoft.UI.Xaml.Controls.IconSource);
            _typeTable[19] = typeof(global::Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings);
            _typeTable[20] = typeof(global::Microsoft.UI.Xaml.DependencyObject);
            _typeTable[21] = typeof(global::RalleTia.App.Views.SendPane);
            _typeTable[22] = typeof(global::Microsoft.UI.Xaml.Controls.UserControl);
            _typeTable[23] = typeof(global::RalleTia.App.ViewModels.MainViewModel);
            _typeTable[24] = typeof(global::CommunityToolkit.Mvvm.ComponentModel.ObservableObject);
            _typeTable[25] = typeof(global::RalleTia.App.Views.ReceivePane);
            _typeTable[26] = typeof(global::Microsoft.UI.Xaml.Controls.SelectorBar);
            _typeTable[27] = typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.SelectorBarItem>);
            _typeTable[28] = typeof(global::RalleTia.App.MainWindow);
            _typeTable[29] = typeof(global::Microsoft.UI.Xaml.Window);
            _typeTable[30] = typeof(nint);
            _typeTable[31] = typeof(global::RalleTia.App.Views.CodeBadge);
            _typeTable[32] = typeof(global::RalleTia.App.Views.DeviceIcon);
            _typeTable[33] = typeof(global::RalleTia.App.ViewModels.DeviceGlyph);
            _typeTable[34] = typeof(global::RalleTia.App.Views.FailedItemsView);
            _typeTable[35] = typeof(global::RalleTia.App.Views.IncomingRequestView);
            _typeTable[36] = typeof(global::RalleTia.App.Views.LegacyPeersHint);
            _typeTable[37] = typeof(global::RalleTia.App.Views.SessionHeroView);
            _typeTable[38] = typeof(global::RalleTia.App.ViewModels.SessionViewModel);
            _typeTable[39] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressRing);
            _typeTable[40] = typeof(double);
            _typeTable[41] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings);
            _typeTable[42] = typeof(global::RalleTia.App.Views.WifiSearchGlyph);
            _typeTable[43] = typeof(global::Microsoft.UI.Xaml.Controls.ItemsRepeater);
            _typeTable[44] = typeof(global::Microsoft.UI.Xaml.FrameworkElement);
            _typeTable[45] = typeof(global::Microsoft.UI.Xaml.Controls.Layout);
            _typeTable[46] = typeof(global::Microsoft.UI.Xaml.Media.Brush);
            _typeTable[47] = typeof(global::Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider);
            _typeTable[48] = typeof(global::Microsoft.UI.Xaml.Controls.ItemsSourceView);
            _typeTable[49] = typeof(global::Microsoft.UI.Xaml.Controls.UniformGridLayout);
            _typeTable[50] = typeof(global::Microsoft.UI.Xaml.Controls.VirtualizingLayout);
            _typeTable[51] = typeof(global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsStretch);
            _typeTable[52] = typeof(global::Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification);
            _typeTable[53] = typeof(int);
            _typeTable[54] = typeof(global::Microsoft.UI.Xaml.Controls.Orientation);
            _typeTable[55] = typeof(global::Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation);
            _typeTable[56] = typeof(global::Microsoft.UI.Xaml.Controls.DropDownButton);
            _typeTable[57] = typeof(global::Microsoft.UI.Xaml.Controls.Button);
            _typeTable[58] = typeof(global::Microsoft.UI.Xaml.Controls.ContentControl);
            _typeTable[59] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressBar);
            _typeTable[60] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.RangeBase);
            _typeTable[61] = typeof(global::Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings);
            _typeTable[62] = typeof(global::RalleTia.App.Views.SettingsCard);
            _typeTable[63] = typeof(global::Microsoft.UI.Xaml.Controls.TitleBar);
            _typeTable[64] = typeof(global::Microsoft.UI.Xaml.Controls.TitleBarTemplateSettings);
            _typeTable[65] = typeof(global::System.Nullable<bool>);
            _typeTable[66] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationView);
            _typeTable[67] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible);
            _typeTable[68] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode);
            _typeTable[69] = typeof(global::System.Collections.Generic.IList<object>);
            _typeTable[70] = typeof(global::Microsoft.UI.Xaml.Controls.AutoSuggestBox);
            _typeTable[71] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode);
            _typeTable[72] = typeof(global::Microsoft.UI.Xaml.Controls.StyleSelector);
            _typeTable[73] = typeof(global::Microsoft.UI.Xaml.Controls.DataTemplateSelector);
            _typeTable[74] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode);
            _typeTable[75] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus);
            _typeTable[76] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled);
            _typeTable[77] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings);
            _typeTable[78] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewItem);
            _typeTable[79] = typeof(global::Microsoft.UI.Xaml.Controls.NavigationViewItemBase);
            _typeTable[80] = typeof(global::Microsoft.UI.Xaml.Controls.InfoBadge);
            _typeTable[81] = typeof(global::Microsoft.UI.Xaml.Controls.NumberBox);
            _typeTable[82] = typeof(global::Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode);
            _typeTable[83] = typeof(global::Windows.Globalization.NumberFormatting.INumberFormatter2);
            _typeTable[84] = typeof(global::Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase);
            _typeTable[85] = typeof(global::Microsoft.UI.Xaml.Media.SolidColorBrush);
            _typeTable[86] = typeof(global::Microsoft.UI.Xaml.TextReadingOrder);
            _typeTable[87] = typeof(global::Microsoft.UI.Xaml.Controls.NumberBoxValidationMode);
            _typeTable[88] = typeof(global::Microsoft.UI.Xaml.Controls.ImageIconSource);
            _typeTable[89] = typeof(global::Microsoft.UI.Xaml.Media.ImageSource);
            _typeTable[90] = typeof(global::RalleTia.App.Views.SettingsWindow);
            _typeTable[91] = typeof(global::RalleTia.App.ViewModels.SettingsViewModel);
            _typeTable[92] = typeof(global::Microsoft.UI.Xaml.Controls.TreeViewNode);
            _typeTable[93] = typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.TreeViewNode>);
        }

        
	    int LookupTypeIndexByName(string typeName)
	    {
		    if (_typeNameTable == null)
		    {
			    InitTypeTables();
		    }


		    for (int i = 0; i < _typeNameTable.Length; i++)
		    {
			    if (string.CompareOrdinal(_typeNameTable[i], typeName) == 0)
			    {
				    return i;
			    }
		    }
		    return -1;
	    }

	    int LookupTypeIndexByType(global::System.Type type)
	    {
		    if (_typeTable == null)
		    {
			    InitTypeTables();
		    }

		    for (int i = 0; i < _typeTable.Length; i++)
		    {
			    if (type == _typeTable[i])
			    {
				    return i;
			    }
		    }
		    return -1;
	    }

        object Activate_0_XamlControlsResources() { return new global::Microsoft.UI.Xaml.Controls.XamlControlsResources(); }
        object Activate_4_SelectorBarItem() { return new global::Microsoft.UI.Xaml.Controls.SelectorBarItem(); }
        object Activate_5_ItemContainer() { return new global::Microsoft.UI.Xaml.Controls.ItemContainer(); }
        object Activate_10_InfoBar() { return new global::Microsoft.UI.Xaml.Controls.InfoBar(); }
        object Activate_19_InfoBarTemplateSettings() { return new global::Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings(); }
        object Activate_21_SendPane() { return new global::RalleTia.App.Views.SendPane(); }
        object Activate_25_ReceivePane() { return new global::RalleTia.App.Views.ReceivePane(); }
        object Activate_26_SelectorBar() { return new global::Microsoft.UI.Xaml.Controls.SelectorBar(); }
        object Activate_28_MainWindow() { return new global::RalleTia.App.MainWindow(); }
        object Activate_31_CodeBadge() { return new global::RalleTia.App.Views.CodeBadge(); }
        object Activate_32_DeviceIcon() { return new global::RalleTia.App.Views.DeviceIcon(); }
        object Activate_36_LegacyPeersHint() { return new global::RalleTia.App.Views.LegacyPeersHint(); }
        object Activate_37_SessionHeroView() { return new global::RalleTia.App.Views.SessionHeroView(); }
        object Activate_39_ProgressRing() { return new global::Microsoft.UI.Xaml.Controls.ProgressRing(); }
        object Activate_42_WifiSearchGlyph() { return new global::RalleTia.App.Views.WifiSearchGlyph(); }
        object Activate_43_ItemsRepeater() { return new global::Microsoft.UI.Xaml.Controls.ItemsRepeater(); }
        object Activate_47_ItemCollectionTransitionProvider() { return new global::Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider(); }
        object Activate_49_UniformGridLayout() { return new global::Microsoft.UI.Xaml.Controls.UniformGridLayout(); }
        object Activate_50_VirtualizingLayout() { return new global::Microsoft.UI.Xaml.Controls.VirtualizingLayout(); }
        object Activate_56_DropDownButton() { return new global::Microsoft.UI.Xaml.Controls.DropDownButton(); }
        object Activate_59_ProgressBar() { return new global::Microsoft.UI.Xaml.Controls.ProgressBar(); }
        object Activate_62_SettingsCard() { return new global::RalleTia.App.Views.SettingsCard(); }
        object Activate_63_TitleBar() { return new global::Microsoft.UI.Xaml.Controls.TitleBar(); }
        object Activate_64_TitleBarTemplateSettings() { return new global::Microsoft.UI.Xaml.Controls.TitleBarTemplateSettings(); }
        object Activate_66_NavigationView() { return new global::Microsoft.UI.Xaml.Controls.NavigationView(); }
        object Activate_77_NavigationViewTemplateSettings() { return new global::Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings(); }
        object Activate_78_NavigationViewItem() { return new global::Microsoft.UI.Xaml.Controls.NavigationViewItem(); }
        object Activate_80_InfoBadge() { return new global::Microsoft.UI.Xaml.Controls.InfoBadge(); }
        object Activate_81_NumberBox() { return new global::Microsoft.UI.Xaml.Controls.NumberBox(); }
        object Activate_88_ImageIconSource() { return new global::Microsoft.UI.Xaml.Controls.ImageIconSource(); }
        object Activate_90_SettingsWindow() { return new global::RalleTia.App.Views.SettingsWindow(); }
        object Activate_92_TreeViewNode() { return new global::Microsoft.UI.Xaml.Controls.TreeViewNode(); }
        void StaticInitializer_0_XamlControlsResources() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.XamlControlsResources).TypeHandle); }
        void StaticInitializer_4_SelectorBarItem() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.SelectorBarItem).TypeHandle); }
        void StaticInitializer_5_ItemContainer() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ItemContainer).TypeHandle); }
        void StaticInitializer_10_InfoBar() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.InfoBar).TypeHandle); }
        void StaticInitializer_11_InfoBarSeverity() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.InfoBarSeverity).TypeHandle); }
        void StaticInitializer_12_Enum() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Enum).TypeHandle); }
        void StaticInitializer_13_ValueType() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.ValueType).TypeHandle); }
        void StaticInitializer_15_ICommand() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Windows.Input.ICommand).TypeHandle); }
        void StaticInitializer_19_InfoBarTemplateSettings() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings).TypeHandle); }
        void StaticInitializer_21_SendPane() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.Views.SendPane).TypeHandle); }
        void StaticInitializer_23_MainViewModel() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.ViewModels.MainViewModel).TypeHandle); }
        void StaticInitializer_24_ObservableObject() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::CommunityToolkit.Mvvm.ComponentModel.ObservableObject).TypeHandle); }
        void StaticInitializer_25_ReceivePane() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.Views.ReceivePane).TypeHandle); }
        void StaticInitializer_26_SelectorBar() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.SelectorBar).TypeHandle); }
        void StaticInitializer_27_IList() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::System.Collections.Generic.IList<global::Microsoft.UI.Xaml.Controls.SelectorBarItem>).TypeHandle); }
        void StaticInitializer_28_MainWindow() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.MainWindow).TypeHandle); }
        void StaticInitializer_30_IntPtr() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(nint).TypeHandle); }
        void StaticInitializer_31_CodeBadge() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.Views.CodeBadge).TypeHandle); }
        void StaticInitializer_32_DeviceIcon() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.Views.DeviceIcon).TypeHandle); }
        void StaticInitializer_33_DeviceGlyph() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.ViewModels.DeviceGlyph).TypeHandle); }
        void StaticInitializer_34_FailedItemsView() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.Views.FailedItemsView).TypeHandle); }
        void StaticInitializer_35_IncomingRequestView() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.Views.IncomingRequestView).TypeHandle); }
        void StaticInitializer_36_LegacyPeersHint() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.Views.LegacyPeersHint).TypeHandle); }
        void StaticInitializer_37_SessionHeroView() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.Views.SessionHeroView).TypeHandle); }
        void StaticInitializer_38_SessionViewModel() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.ViewModels.SessionViewModel).TypeHandle); }
        void StaticInitializer_39_ProgressRing() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ProgressRing).TypeHandle); }
        void StaticInitializer_41_ProgressRingTemplateSettings() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings).TypeHandle); }
        void StaticInitializer_42_WifiSearchGlyph() { global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::RalleTia.App.Views.WifiSearchGlyph).TypeHandle); }

    }
}

namespace Alnotor.StockTaking.Properties
{
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string DbConnection
		{
			get
			{
				return ((string)(this["DbConnection"]));
			}
			set
			{
				this["DbConnection"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.or" +
			"g/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
		public global::System.Collections.Specialized.StringCollection KnownExcelTemplateFiles
		{
			get
			{
				return ((global::System.Collections.Specialized.StringCollection)(this["KnownExcelTemplateFiles"]));
			}
			set
			{
				this["KnownExcelTemplateFiles"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string InterfaceSettings
		{
			get
			{
				return ((string)(this["InterfaceSettings"]));
			}
			set
			{
				this["InterfaceSettings"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Visible")]
		public global::System.Windows.Visibility RegistrationDocumentsHelp
		{
			get
			{
				return ((global::System.Windows.Visibility)(this["RegistrationDocumentsHelp"]));
			}
			set
			{
				this["RegistrationDocumentsHelp"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Visible")]
		public global::System.Windows.Visibility InventoryDocumentsHelp
		{
			get
			{
				return ((global::System.Windows.Visibility)(this["InventoryDocumentsHelp"]));
			}
			set
			{
				this["InventoryDocumentsHelp"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Visible")]
		public global::System.Windows.Visibility InventoryObjectsHelp
		{
			get
			{
				return ((global::System.Windows.Visibility)(this["InventoryObjectsHelp"]));
			}
			set
			{
				this["InventoryObjectsHelp"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Visible")]
		public global::System.Windows.Visibility InventoryItemsHelp
		{
			get
			{
				return ((global::System.Windows.Visibility)(this["InventoryItemsHelp"]));
			}
			set
			{
				this["InventoryItemsHelp"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Visible")]
		public global::System.Windows.Visibility WriteOffDocumentsHelp
		{
			get
			{
				return ((global::System.Windows.Visibility)(this["WriteOffDocumentsHelp"]));
			}
			set
			{
				this["WriteOffDocumentsHelp"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Visible")]
		public global::System.Windows.Visibility InventoryGroupsHelp
		{
			get
			{
				return ((global::System.Windows.Visibility)(this["InventoryGroupsHelp"]));
			}
			set
			{
				this["InventoryGroupsHelp"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Visible")]
		public global::System.Windows.Visibility StorageLocationsHelp
		{
			get
			{
				return ((global::System.Windows.Visibility)(this["StorageLocationsHelp"]));
			}
			set
			{
				this["StorageLocationsHelp"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool ChangeBase
		{
			get
			{
				return ((bool)(this["ChangeBase"]));
			}
			set
			{
				this["ChangeBase"] = value;
			}
		}
		
		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("True")]
		public bool ShowNews
		{
			get
			{
				return ((bool)(this["ShowNews"]));
			}
			set
			{
				this["ShowNews"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("False")]
		public bool RFIDMode
		{
			get
			{
				return ((bool)(this["RFIDMode"]));
			}
			set
			{
				this["RFIDMode"] = value;
			}
		}

		[global::System.Configuration.UserScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		public global::System.Collections.Specialized.StringCollection DbNames
		{
			get
			{
				return ((global::System.Collections.Specialized.StringCollection)(this["DbNames"]));
			}
			set
			{
				this["DbNames"] = value;
			}
		}
	}
}

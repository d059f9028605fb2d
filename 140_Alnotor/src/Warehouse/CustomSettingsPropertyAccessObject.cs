/*
 * Answers metadata questions about one named custom setting: CanRead, CanWrite and DefaultValue,
 * matched case-insensitively. A setting missing from the schema reports true for both access
 * flags. DefaultValue requires device read access or throws. Any other name is read as an ordinary
 * field only when the object has an associated field for it, and otherwise yields null. Writes are
 * ignored.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Platform.CustomSettings;
using Alnotor.Platform.CustomSettings.Model;
using Alnotor.Platform.CustomSettings.Metadata;

namespace Alnotor.Warehouse
{
	public class CustomSettingsPropertyAccessObject : Expandable
	{
		private const string CAN_READ_SETTING_PROPERTY = "CanRead";
		private const string CAN_WRITE_SETTING_PROPERTY = "CanWrite";
		private const string DEFAULT_VALUE_SETTING_PROPERTY = "DefaultValue";

		private readonly string _settingName;
		public CustomSettingsPropertyAccessObject(string settingName)
		{
			_settingName = settingName;
		}

		public override object GetField(string fieldName)
		{
			return GetSettingProperty(_settingName, fieldName);
		}

		/// <summary>
		/// Assignments to any property are discarded.
		/// </summary>
		public override void SetField(string fieldName, object value)
		{
		}

		private object GetSettingProperty(string settingName, string propertyName)
		{
			// A null or empty setting name yields null for every property.
			if (String.IsNullOrEmpty(settingName))
			{
				return null;
			}

			SettingInfo info = SettingsSchemaManager.Instance.FindSettingByName(settingName);
			if (info == null)
			{
				if (String.Compare(CAN_READ_SETTING_PROPERTY, propertyName, true) == 0 || String.Compare(CAN_WRITE_SETTING_PROPERTY, propertyName, true) == 0)
				{
					return true;
				}
				return ReturnBaseValue(propertyName);
			}

			if (String.Compare(CAN_READ_SETTING_PROPERTY, propertyName, true) == 0)
			{
				return info.CheckAccess(SettingAccessibilityContextType.Device, SettingAccessibilityType.ReadOnly);
			}

			if (String.Compare(CAN_WRITE_SETTING_PROPERTY, propertyName, true) == 0)
			{
				return info.CheckAccess(SettingAccessibilityContextType.Device, SettingAccessibilityType.ReadWrite);
			}

			if (String.Compare(DEFAULT_VALUE_SETTING_PROPERTY, propertyName, true) == 0)
			{
				// DefaultValue is guarded by read access, whereas the two flag properties just
				// report the check result.
				if (!info.CheckAccess(SettingAccessibilityContextType.Device, SettingAccessibilityType.ReadOnly))
				{
					throw new CustomSettingsInvalidGrantException(settingName);
				}
				return info.GetTypedDefaultValue();
			}
			return ReturnBaseValue(propertyName);
		}

		private object ReturnBaseValue(string propertyName)
		{
			// EDOScript и его узлы, в частности EDOSTree::TransformLocalIdentifierNode() 
			// проверяют наличие свойства обычным способом, т.е. через GetAssociatedFieldInfo()
			if (GetAssociatedFieldInfo(propertyName) == null)
			{
				return null;
			}
			return base.GetField(propertyName);
		}
	}
}

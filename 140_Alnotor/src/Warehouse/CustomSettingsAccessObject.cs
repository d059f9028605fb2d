/*
 * Exposes device custom settings to the script evaluator as an expandable object whose indexer
 * builds up a selector path. Each indexer access returns a new instance with the key appended to a
 * copy of the selectors, so a chain such as obj["zone"]["A"] collects attribute name/value pairs
 * without changing earlier objects. When a setting is finally read or written, the selectors are
 * paired into AttributeValue items and passed to SettingsManager together with the setting name.
 * That happens after an accessibility check against the settings schema. If the instruction table
 * shows an Access node after the name, GetField instead returns a
 * CustomSettingsPropertyAccessObject so the setting's metadata can be queried.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using Android.Runtime;
using Alnotor.DataCollection;
using Alnotor.Parsing;
using Alnotor.Platform.CustomSettings;
using Alnotor.Platform.CustomSettings.Metadata;
using Alnotor.Platform.CustomSettings.Model;

namespace Alnotor.Warehouse
{
    [Preserve(AllMembers = true)]
    public class CustomSettingsAccessObject : Expandable, IExpandableEvalContextEvalContextExtention
    {
        /// <summary>
        /// Flat list of alternating attribute names and values. CreateAttributeListSelectors
        /// requires an even count.
        /// </summary>
        private List<string> _selectors = new List<string>();
        public CustomSettingsAccessObject()
        {
        }

        public CustomSettingsAccessObject(IList<string> selectors)
        {
            _selectors.AddRange(selectors);
        }

        public override bool Contains(string settingName)
        {
            return SettingsManager.Instance.HasSetting(settingName);
        }

        public object this[object key]
        {
            get
            {
                // A null key is appended as a null selector instead of being converted.
                if (key == null)
                {
                    return CreateNextAccessObject(null);
                }
                return CreateNextAccessObject(Convertion.ToString(key));
            }
        }

        private object CreateNextAccessObject(string key)
        {
            // Copies before appending, so this instance's selectors stay unchanged and sibling
            // chains built from it share nothing. For example, selectors [a] with key "b" return a
            // new object holding [a, b].
            var selectors = new List<string>();
            selectors.AddRange(_selectors);
            selectors.Add(key);
            return new CustomSettingsAccessObject(selectors);
        }

        /// <summary>
        /// The single-argument read always yields null. Reads that carry an evaluation context use
        /// the overload below.
        /// </summary>
        public override object GetField(string fieldName)
        {
            return null;
        }

        public override void SetField(string fieldName, object value)
        {
            // Settings absent from the schema may be written; listed ones need ReadWrite device
            // accessibility.
            if (!CheckSettingWriteAccess(fieldName))
            {
                throw new CustomSettingsInvalidGrantException(fieldName);
            }

            var selectors = CreateAttributeListSelectors();
            SettingsManager.Instance.SetSettingValue(fieldName, value, selectors, true);
        }

        // здесь наше кастомное поведение
        public object GetField(string fieldName, LocalScopeEvalScopeExtentionContext context)
        {
            // When an index access follows, the field name becomes the next selector instead of
            // being read. For example, obj.zone["A"] appends "zone" here and then "A" through the
            // indexer.
            if (CheckIfEvalContextIsAttributeAccess(context))
            {
                return CreateNextAccessObject(fieldName);
            }
            
            if (String.IsNullOrEmpty(GetPossibleReadSettingsProperty(context)))
            {
	            var isSettingRegistered = SettingsManager.Instance.HasSetting(fieldName);
	            var settingInfo = SettingsSchemaManager.Instance.FindSettingByName(fieldName);

	            // 0. Если типовой объект, иначе обычная проверка правил доступа происходит
	            if (!isSettingRegistered && settingInfo == null && GetAssociatedFieldInfo(fieldName) != null)
	            {
		            // A name that is neither registered nor in the schema but has an associated
		            // field is read as an ordinary object field, without the access check.
		            return base.GetField(fieldName);
	            }

                if (!CheckSettingReadAccess(fieldName))
                {
                    throw new CustomSettingsInvalidGrantException(fieldName);
                }
                // Throws CustomSettingsInvalidSyntaxException if an odd number of selectors was
                // collected.
                var selectors = CreateAttributeListSelectors();
                return SettingsManager.Instance.GetSettingValue(fieldName, selectors);
            }

            // Reached when an Access node follows the name. The returned object answers metadata
            // queries such as CanRead for this setting.
            return new CustomSettingsPropertyAccessObject(fieldName);
        }

        /// <summary>
        /// Returns the entry at the instruction pointer only if it is a non-empty string and the
        /// next entry's runtime type name equals "Access", ignoring case. Every other shape,
        /// including a pointer at the last entry, yields an empty string.
        /// </summary>
        private string GetPossibleReadSettingsProperty(LocalScopeEvalScopeExtentionContext context)
        {
            int ip = context.InstructionPointer;
            var il = context.InstructionTable;
            if (ip + 1 >= il.Count)
            {
                return String.Empty;
            }

            var varName = il[ip] as string;
            if (String.IsNullOrEmpty(varName))
            {
                return String.Empty;
            }

            var selectorObj = il[ip + 1];
            if (selectorObj == null)
            {
                return String.Empty;
            }

            if (String.Compare(selectorObj.GetType().Name, "Access", true) != 0)
            {
                return String.Empty;
            }

            return varName;
        }

        private bool CheckSettingReadAccess(string settingName)
        {
            // Settings absent from the schema count as readable; listed ones need ReadOnly or
            // ReadWrite device accessibility.
            var settingInfo = SettingsSchemaManager.Instance.FindSettingByName(settingName) as SettingInfo;
            if (settingInfo == null)
            {
                return true;
            }

            var accesibility = settingInfo.DeviceAccessibility;
            return accesibility == SettingAccessibilityType.ReadOnly || accesibility == SettingAccessibilityType.ReadWrite;
        }

        private bool CheckSettingWriteAccess(string settingName)
        {
            var settingInfo = SettingsSchemaManager.Instance.FindSettingByName(settingName) as SettingInfo;
            if (settingInfo == null)
            {
                return true;
            }

            return settingInfo.DeviceAccessibility == SettingAccessibilityType.ReadWrite;
        }

        private bool CheckIfEvalContextIsAttributeAccess(LocalScopeEvalScopeExtentionContext context)
        {
            return context.IsFollowedByGetIndex;
        }

        /// <summary>
        /// Turns [n1, v1, n2, v2] into the pairs n1=v1 and n2=v2. An empty list gives no selectors.
        /// </summary>
        private IList<AttributeValue> CreateAttributeListSelectors()
        {
            List<AttributeValue> selectors = new List<AttributeValue>();
            if (_selectors.Count % 2 != 0)
            {
                throw new CustomSettingsInvalidSyntaxException();
            }

            for (int idx = 0; idx < _selectors.Count; idx += 2)
            {
                var attributeValue = new AttributeValue()
                {
                    Name = _selectors[idx],
                    Value = _selectors[idx + 1]
                };
                selectors.Add(attributeValue);
            }
            return selectors;
        }
    }
}

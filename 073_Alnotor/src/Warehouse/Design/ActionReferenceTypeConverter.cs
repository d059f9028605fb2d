/*
 * Converts stored action reference names to translated labels for a property grid, and converts
 * those labels back. ConvertTo works out whether the edited action belongs to a document from the
 * grid context. An EditorPropertiesWrapper or EnvPropertiesWrapper supplies the host and the
 * component, and a KeyToAction component is resolved to the Action of its parent node. That flag
 * picks document or operation wording in NameToDisplayName. ConvertFrom hands the text to
 * DisplayNameToName, which compares it with each translation in turn.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	class ActionReferenceTypeConverter : TypeConverter
	{
		public ActionReferenceTypeConverter()
			: base()
		{
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Only string output is offered, matching what ConvertTo produces.
			return destinationType == typeof(System.String);
		}

		/// <summary>
		/// Maps the reserved names return, continue, break, abort and release, plus any name that
		/// ActionReferenceNames accepts as an undo or back name, to a translated label. For return
		/// and abort, isDocument picks document wording when true and operation wording when false.
		/// Any other name, such as an ordinary action name, is returned unchanged.
		/// </summary>
		public static string NameToDisplayName(string name, bool isDocument)
		{
			if (name == "return")
			{
				if (isDocument)
					return MultiLang.TR.Translate("BLIKXw-10"/*[finish the document]*/, "[finish the document]");
				else
					return MultiLang.TR.Translate("BLI6Hw-2055"/*[end operation]*/, "[end operation]");
			}
			else if (name == "continue")
			{
				return MultiLang.TR.Translate("BLI6JQ-2056"/*[continue]*/, "[continue]");
			}
			else if (name == "break")
			{
				return MultiLang.TR.Translate("BLI6KQ-2057"/*[abort]*/, "[abort]");
			}
			else if (name == "abort")
			{
				if (isDocument)
					return MultiLang.TR.Translate("BLI6LQ-2059"/*[stop working with the document]*/, "[stop working with the document]");
				else
					return MultiLang.TR.Translate("BLI6LA-2058"/*[abort operation]*/, "[abort operation]");
			}
			else if (name == "release")
			{
				return MultiLang.TR.Translate("BLI6Lg-2060"/*[document return]*/, "[document return]");
			}
			else if (ActionReferenceNames.IsUndoName(name))
			{
				return MultiLang.TR.Translate("BLIKXw-9"/*[cancel action]*/, "[cancel action]");
			}
			else if (ActionReferenceNames.IsBackName(name))
			{
				return MultiLang.TR.Translate("BLIKXw-11"/*[return for one action]*/, "[return for one action]");
			}
			else
			{
				return name;
			}
		}

		/// <summary>
		/// Uses document wording when the caller has no context to decide with.
		/// </summary>
		public static string NameToDisplayName(string name)
		{
			return NameToDisplayName(name, true);
		}

		/// <summary>
		/// Inverse of NameToDisplayName. Both the document and the operation label of return map
		/// back to "return", and likewise both labels of abort map back to "abort". The undo and
		/// back labels yield the literal names "undo" and "back", whatever name produced them. Text
		/// matching no label is returned as is, so plain action names round-trip.
		/// </summary>
		public static string DisplayNameToName(string displayName)
		{
			if (displayName == MultiLang.TR.Translate("BLIKXw-10"/*[finish the document]*/, "[finish the document]"))
				return "return";
			if (displayName == MultiLang.TR.Translate("BLI6Hw-2055"/*[end operation]*/, "[end operation]"))
				return "return";
			if (displayName == MultiLang.TR.Translate("BLI6JQ-2056"/*[continue]*/, "[continue]"))
				return "continue";
			if (displayName == MultiLang.TR.Translate("BLI6KQ-2057"/*[abort]*/, "[abort]"))
				return "break";
			if (displayName == MultiLang.TR.Translate("BLI6LQ-2059"/*[stop working with the document]*/, "[stop working with the document]"))
				return "abort";
			if (displayName == MultiLang.TR.Translate("BLI6LA-2058"/*[abort operation]*/, "[abort operation]"))
				return "abort";
			if (displayName == MultiLang.TR.Translate("BLI6Lg-2060"/*[document return]*/, "[document return]"))
				return "release";
			if (displayName == MultiLang.TR.Translate("BLIKXw-9"/*[cancel action]*/, "[cancel action]"))
				return "undo";
			if (displayName == MultiLang.TR.Translate("BLIKXw-11"/*[return for one action]*/, "[return for one action]"))
				return "back";
			return displayName;
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// Null, non-string and empty values go to the base converter instead of the label
			// mapping.
			if ((value == null) || !(value is System.String) || ((string)value == System.String.Empty))
				return base.ConvertTo(context, culture, value, destinationType);

			string curValue = value as string;

			// Document wording stays in effect unless both a host and an action are found, for
			// example when the context is null or holds another instance type.
			bool isDocument = true;

            EnvironmentHost host = null;
            Alnotor.Warehouse.Action action = null;

            if (context != null)
            {
                if (context.Instance is EditorPropertiesWrapper)
                {
                    EditorPropertiesWrapper wrapper = context.Instance as EditorPropertiesWrapper;
                    host = wrapper.EditorHost.EnvironmentHost;
                    if (wrapper.Component is Alnotor.Warehouse.Action)
                    {
                        action = wrapper.Component as Alnotor.Warehouse.Action;
                    }
                    else if (wrapper.Component is Alnotor.Warehouse.KeyToAction)
                    {
                        // A KeyToAction is not an action itself. The action that owns it sits on
                        // the parent of the key's tree node, so the lookup goes up one level
                        // through the host's managers.
                        ObjectManager om = host.GetManager(wrapper.Component) as ObjectManager;
                        om = host.GetManager(om.ObjectNode.ParentNode) as ObjectManager;
                        action = om.Object as Alnotor.Warehouse.Action;
                    }
                }
                else if (context.Instance is EnvPropertiesWrapper)
                {
                    EnvPropertiesWrapper wrapper = context.Instance as EnvPropertiesWrapper;
                    host = wrapper.EnvHost;
                    if (wrapper.Component is Alnotor.Warehouse.Action)
                    {
                        action = wrapper.Component as Alnotor.Warehouse.Action;
                    }
                    else if (wrapper.Component is Alnotor.Warehouse.KeyToAction)
                    {
                        ObjectManager om = host.GetManager(wrapper.Component) as ObjectManager;
                        om = host.GetManager(om.ObjectNode.ParentNode) as ObjectManager;
                        action = om.Object as Alnotor.Warehouse.Action;
                    }
                }
            }

            // The host decides document membership; without it the default of true is kept.
            if (host != null && action != null)
                isDocument = host.IsActionInDocument(action);

            return NameToDisplayName(curValue, isDocument);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return sourceType == typeof(System.String);
		}

		/// <summary>
		/// A non-string value becomes null through the as cast, and DisplayNameToName then returns
		/// null because null matches no label.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string customValue = value as System.String;
			return DisplayNameToName(customValue);
		}
	}
}

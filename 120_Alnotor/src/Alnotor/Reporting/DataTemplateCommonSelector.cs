/*
 * Picks a DataTemplate by reducing the item to a value and a type, then matching that type against
 * the ordered DataTemplates list. If nothing matches and the container is a FrameworkElement, it
 * walks up the element tree for a selector resource keyed by the item's runtime type and lets that
 * selector choose.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Reporting
{
	public class DataTemplateCommonSelector: DataTemplateSelector
	{
        public DataTemplateCommonSelector()
        {
        }

		/// <summary>
		/// Order matters here: the first template with no DataType, or whose DataType is the item
		/// type or a base of it, wins. A template typed as object placed first therefore catches
		/// every item.
		/// </summary>
		List<DataTemplate> dataTemplates = new List<DataTemplate>();
		public List<DataTemplate> DataTemplates
		{
			get { return dataTemplates; }
		}

		string dataPropertyName;
		public string DataPropertyName
		{
			get { return dataPropertyName; }
			set { dataPropertyName = value; }
		}

		string dataTypePropertyName;
		public string DataTypePropertyName
		{
			get { return dataTypePropertyName; }
			set { dataTypePropertyName = value; }
		}

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			object itemValue;
			if (item == null || dataPropertyName == null || dataPropertyName.Length == 0)
				itemValue = item;
			else
				itemValue = item.GetType().InvokeMember(dataPropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, item, null);

			Type dataType;
			// The type property is read from the item, not from itemValue. For example, with
			// DataPropertyName "Value", Value = 5 and no DataTypePropertyName, dataType is Int32.
			// A null or non-Type result from DataTypePropertyName falls back to object.
			if (item != null && item is Type)
				dataType = item as Type;
			else
				if (item == null)
					dataType = typeof(object);
				else
					if (dataTypePropertyName == null || dataTypePropertyName.Length == 0)
						dataType = itemValue == null ? typeof(object) : itemValue.GetType();
					else
					{
						dataType = item.GetType().InvokeMember(dataTypePropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, item, null) as Type;
						if (dataType == null)
							dataType = typeof(object);
					}

			DataTemplate template = SelectTemplateOnly(itemValue, dataType, container);
			if (template != null)
				return template;

			if (container is FrameworkElement)
				return SelectTemplate(itemValue, dataType, item == null ? typeof(object) : item.GetType(), container, container as FrameworkElement);
			return null;
		}

		private DataTemplate SelectTemplateOnly(object item, Type dataType, DependencyObject container)
		{
			foreach (DataTemplate template in dataTemplates)
			{
				if (template.DataType == null)
					return template;
				
				// A DataType that is not a Type object, such as a string, fails this cast, so the
				// template is skipped.
				Type templateDataType = template.DataType as Type;
				if ((templateDataType != null) && (templateDataType.IsAssignableFrom(dataType)))
					return template;
			}
			return base.SelectTemplate(item, container);
		}

		public DataTemplate SelectTemplate(object item, Type itemType, object key, DependencyObject container, FrameworkElement fromElement)
		{
			DataTemplate template;

			// Only this element's own Resources dictionary is checked. A nested
			// DataTemplateCommonSelector is asked through SelectTemplateOnly so that its own tree
			// search does not start over.
			DataTemplateSelector selector = fromElement.Resources[key] as DataTemplateSelector;
			if (selector != null)
			{
				if (selector is DataTemplateCommonSelector)
					template = (selector as DataTemplateCommonSelector).SelectTemplateOnly(item, itemType, container);
				else
					template = selector.SelectTemplate(item, container);
					
				if (template != null)
					return template;
			}

			// The search goes up the logical Parent chain first, depth first, and then the
			// TemplatedParent. A null result means no element on either path had a selector that
			// returned a template.
			FrameworkElement parentElement;
			parentElement = fromElement.Parent as FrameworkElement;
			if (parentElement != null)
			{
				template = SelectTemplate(item, itemType, key, container, parentElement as FrameworkElement);
				if (template != null)
					return template;
			}

			parentElement = fromElement.TemplatedParent as FrameworkElement;
			if (parentElement != null)
			{
				template = SelectTemplate(item, itemType, key, container, parentElement as FrameworkElement);
				if (template != null)
					return template;
			}

			return null;
		}
	}
}

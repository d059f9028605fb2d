/*
 * Picks a WPF DataTemplate for an item, and can read the item's data and its type from named
 * public properties through reflection. SelectTemplate first works out the data object and a type
 * for it. It then tries this selector's own DataTemplates list in order, then the base selector.
 * If both give nothing and the container is a FrameworkElement, it looks for a
 * DataTemplateSelector resource keyed by the item's runtime type, starting at the container and
 * walking its Parent and TemplatedParent chains.
 */
using System;
using System.Collections.Generic;

using System.Windows.Controls;
using System.Windows;
using System.Reflection;

namespace Alnotor.Windows.Controls
{
	public class DataTemplateCommonSelector: DataTemplateSelector
	{
		private String dataPropertyName;
		private String dataTypePropertyName;
		private List<DataTemplate> dataTemplates = new List<DataTemplate>();

		public DataTemplateCommonSelector()
			: 
			base()
		{
		}

		public List<DataTemplate> DataTemplates
		{
			get
			{
				return dataTemplates;
			}
		}

		public String DataPropertyName
		{
			get
			{
				return dataPropertyName;
			}
			set
			{
				dataPropertyName = value;
			}
		}

		public String DataTypePropertyName
		{
			get
			{
				return dataTypePropertyName;
			}
			set
			{
				dataTypePropertyName = value;
			}
		}

		public override DataTemplate  SelectTemplate(object item, DependencyObject container)
		{
			// When DataPropertyName is set and item is not null, the template is chosen for the
			// value of that public instance property rather than for the item itself.
			object dataItem = (item == null || dataPropertyName == null || dataPropertyName.Length == 0) ?
				item : item.GetType().InvokeMember(dataPropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, item, null);
			Type dataType;

			// The type is resolved in this order: an item that is itself a Type is used as is; a
			// null item gives object; with no DataTypePropertyName the runtime type of the data
			// object is used, or object if that is null; otherwise the Type returned by that
			// property is used, falling back to object when the value is null or is not a Type.
			if (item != null && item is Type)
				dataType = item as Type;
			else
			{
				if (item == null) dataType = typeof(object);
				else if (dataTypePropertyName == null || dataTypePropertyName.Length == 0) dataType = dataItem == null ? typeof(object) : dataItem.GetType();
				else
				{
					dataType = item.GetType().InvokeMember(dataTypePropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, item, null) as Type;
					if (dataType == null)
						dataType = typeof(object);
				}
			}

			DataTemplate result = SelectTemplateOnly(dataItem, dataType, container);
			if (result != null) return result;

			// The resource key is the item's own runtime type, not the resolved dataType, so a
			// resource keyed by the item's class matches even when DataPropertyName redirects to
			// another object.
			if (container is FrameworkElement)
				return SelectTemplate(dataItem, dataType, item == null ? typeof(object) : item.GetType(), container, container as FrameworkElement);
			else
				return null;
		}

		private DataTemplate SelectTemplateOnly(object item, Type dataType, DependencyObject container)
		{
			foreach (DataTemplate tpl in dataTemplates)
			{
				// A template with no DataType is a catch-all and wins as soon as it is reached, so
				// list order matters. Templates whose DataType is not a Type object never match
				// here.
				if (tpl.DataType == null) return tpl;

				Type t = tpl.DataType as Type;
				if (t != null)
					if (t.IsAssignableFrom(dataType)) return tpl;
			}

			return base.SelectTemplate(item, container);
		}
		

		/// <summary>
		/// Рекурсивное определение темплейта
		/// </summary>
		public DataTemplate SelectTemplate(object item, Type itemType, object key, DependencyObject container, FrameworkElement fromElement)
		{
			// Searches depth first: the resource at this element, then everything reachable
			// through Parent, then through TemplatedParent; the first non-null template wins. A
			// nested DataTemplateCommonSelector is asked only through SelectTemplateOnly, so it
			// does not start its own resource walk.
			DataTemplate result;
			DataTemplateSelector selector = fromElement.Resources[key] as DataTemplateSelector;
			if (selector != null)
			{
                if (selector is DataTemplateCommonSelector)
                    result = (selector as DataTemplateCommonSelector).SelectTemplateOnly(item, itemType, container);
				else 
					result = selector.SelectTemplate(item, container);
				if (result != null) return result;
			}

			FrameworkElement parentElement = fromElement.Parent as FrameworkElement;
			if (parentElement != null)
			{
				result = SelectTemplate(item, itemType, key, container, parentElement);
				if (result != null) return result;
			}

			FrameworkElement templatedParentElement = fromElement.TemplatedParent as FrameworkElement;
			if (templatedParentElement != null)
			{
				result = SelectTemplate(item, itemType, key, container, templatedParentElement);
				if (result != null) return result;
			}

			return null;
		}
	}
}

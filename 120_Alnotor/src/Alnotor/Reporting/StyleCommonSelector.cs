/*
 * Chooses a Style for an item by reducing it to a value and a type the same way the template
 * selector does, then returning the Style of the first binding whose DataType is that type or a
 * base of it. Unlike the template selector, bindings with no DataType are skipped and no resource
 * search follows, so unmatched items get the base selector's result.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Reporting
{
	public class StyleCommonSelector: StyleSelector
	{
		List<StyleSelectorBinding> bindings = new List<StyleSelectorBinding>();
		public List<StyleSelectorBinding> Bindings
		{
			get { return bindings; }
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

		public override Style SelectStyle(object item, DependencyObject container)
		{
			object itemValue;
			if (item == null || dataPropertyName == null || dataPropertyName.Length == 0)
				itemValue = item;
			else
				itemValue = item.GetType().InvokeMember(dataPropertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty, null, item, null);

			Type dataType;
			// When DataTypePropertyName is set, the type comes from that property on the item. If
			// the property yields null or a non-Type value, only a binding typed as object can
			// still match.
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

			Style style = SelectTemplateOnly(itemValue, dataType, container);
			if (style != null)
				return style;

			return null;
		}

		private Style SelectTemplateOnly(object item, Type dataType, System.Windows.DependencyObject container)
		{
			foreach (StyleSelectorBinding binding in bindings)
			{
				Type bindingDataType = binding.DataType;
				if ((bindingDataType != null) && (bindingDataType.IsAssignableFrom(dataType)))
					return binding.Style;
			}
			return base.SelectStyle(item, container);
		}
	}

	/// <summary>
	/// Pairs a Style with the type of data it applies to.
	/// </summary>
	public class StyleSelectorBinding
	{
		public Style Style
		{
			get;
			set;
		}
		public Type DataType
		{
			get;
			set;
		}
	}
}

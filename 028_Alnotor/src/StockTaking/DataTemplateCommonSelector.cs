/*
 * Picks a DataTemplate from an ordered list by matching each template's DataType against either
 * the item itself or, when DataPropertyName is set, that public property of the item read by
 * reflection. The first match wins. A template with no DataType matches anything, and a null value
 * matches a value-type template. Templates whose DataType is not a Type are skipped, and with no
 * match the base selector decides.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;

namespace Alnotor.StockTaking
{
  public class DataTemplateCommonSelector : DataTemplateSelector
  {
    public DataTemplateCommonSelector()
    {
    }

    List<DataTemplate> dataTemplates = new List<DataTemplate>();
    public List<DataTemplate> DataTemplates
    {
      get { return dataTemplates; }
    }

    string dataPropertyName;
    public string DataPropertyName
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

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      object value;
      if (item == null || dataPropertyName == null || dataPropertyName.Length == 0)
        value = item;
      else
        value = item.GetType().InvokeMember(dataPropertyName, BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null, item, null);

      foreach (DataTemplate template in dataTemplates)
      {
        if (template.DataType == null)
          return template;

        Type templateType = template.DataType as Type;
        if (templateType != null)
        {
          if (value == null && templateType.IsValueType || value != null && templateType.IsAssignableFrom(value.GetType()))
            return template;
        }
      }

      return base.SelectTemplate(item, container);
    }
  }
}

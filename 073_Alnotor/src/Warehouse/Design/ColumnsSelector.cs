/*
 * Builds the column picker's template tree from a localized embedded XML resource. A
 * CustomFieldsProvider, named by ContentProvider, first adds entries to the Templates root, and
 * the line templates are then loaded into the tree view. GetNodeTemplate turns each node into a
 * dotted path of names. The subclass only switches to a provider variant that leaves out the
 * common fields.
 */
using System;
using System.Xml;
using Alnotor.Warehouse;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace Alnotor.Warehouse.Design
{
  /// <summary>
  /// Редактор для свойства ColumnName у полей формы, т.е. выбор колонки данных (cmpname и т.д.)
  /// </summary>
  class ColumnsSelector : FieldsSelector
  {
    internal string ContentProvider { get { return contentProvider; } set { contentProvider = value; } }
    /// <summary>
    /// The default provider name; ColumnsSelectorWithoutCommonFields replaces it in its
    /// constructor.
    /// </summary>
    private string contentProvider = "documentColumnsProvider";

    public ColumnsSelector()
      : base()
    {
    }

    protected override void LoadTemplates()
    {
      try
      {
        Stream str = Alnotor.LR.GetManifestResourceStreamLocalized(
          "Alnotor.Warehouse.Com.Design.Editors.ColumnNames.xml",
          Assembly.GetExecutingAssembly());
        XmlDocument doc = new XmlDocument();
        doc.Load(str);

        XmlNode top = doc["Templates"];
        // If the resource has no Templates root, the tree is left empty and no error is shown.
        if (top == null)
          return;

        CustomFieldsProvider customProvider = new CustomFieldsProvider(docType, host);
        customProvider.InvokeProvider(contentProvider, top);

			  LoadLineTemplates(top, "", treeView.Nodes);
      }
      catch (Exception ex)
      {
        // Any failure while loading is logged and reported in a message box instead of being
        // thrown.
        Log.Write(ex);
        MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJS4g-2168", "Failed to load data about row templates. Error: {0}"), ex.Message), MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"), MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Returns null for nodes with no name and for nodes with a field attribute. For example, name
    /// "{qty}" under topLevelStr "lines" gives "lines.qty", and at the top level it gives "qty".
    /// </summary>
    protected override string GetNodeTemplate(XmlNode childNode, string topLevelStr)
    {
      XmlAttribute aname = childNode.Attributes["name"];
      if (aname == null)
        return null;
      XmlAttribute afield = childNode.Attributes["field"];
      if (afield != null)
        return null;

      string name = aname.Value;
      // Braces are removed only when the name both starts and ends with one.
      if (name.StartsWith("{") && name.EndsWith("}"))
        name = name.Substring(1, name.Length - 2);

      if (topLevelStr != null && topLevelStr != string.Empty)
        return topLevelStr + "." + name;
      else
        return name;
    }
	}

  class ColumnsSelectorWithoutCommonFields : ColumnsSelector
  {
    public ColumnsSelectorWithoutCommonFields() : base()
    {
      this.ContentProvider = "documentColumnsProviderWithoutCommonFields";
    }
  }
}

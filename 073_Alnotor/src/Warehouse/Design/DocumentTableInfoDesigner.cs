/*
 * Designer for a DocumentTableInfo that changes what the property grid shows. It hides the raw
 * Name and FilePath properties and adds a Name property bound to this designer, so renames go
 * through its whitespace-stripping setter. It also hides AutoExchangeDeviceOnUpdate for server
 * tables and MultiColumnSearchIndexList for non-SQL tables, plus any names passed in hideFields.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using Alnotor.Warehouse;
using PropertyDescriptorCollection=Alnotor.PropertyDescriptorCollectionEx;

namespace Alnotor.Warehouse.Design
{
	internal class DocumentTableInfoDesigner: IDesigner
	{
        string[] hideFields;

		/// <summary>
		/// The host is not stored, and hideFields stays null, so only the fixed filtering applies.
		/// </summary>
		public DocumentTableInfoDesigner(DocumentTableInfo table, EnvironmentHost host)
		{
			this.table = table;
		}

		/// <summary>
		/// hideFields lists extra property names to remove in FilterProperties; null or empty hides
		/// nothing extra.
		/// </summary>
		public DocumentTableInfoDesigner(DocumentTableInfo table, string[] hideFields)
		{
			this.table = table;
			this.hideFields = hideFields;
		}

		public object Component
		{
			get { return table; }
		}


		public string Name
		{
			get { return this.table.Name; }
			set
			{
				// remove spaces
				string strTableName = "";
				// Drops every whitespace character, not only spaces, so "Main Table" is stored as
				// "MainTable".
				foreach(char ch in value) if (!Char.IsWhiteSpace(ch)) strTableName += ch;

				table.Name = strTableName;
			}
		}


		#region FilterProperties

        

		public void FilterProperties(PropertyDescriptorCollection properties)
		{
			// remove property Name
		    PropertyDescriptor descriptor1 = properties.Find("Name", true);
		    if (descriptor1 != null) properties.Remove(descriptor1);
            // remove property filepath
            PropertyDescriptor descriptor2 = properties.Find("FilePath", true);
            if (descriptor2 != null) properties.Remove(descriptor2);
            // rename;
            EnvPropertyDescriptor descriptor3 = new EnvPropertyDescriptor(this, "Name");
		    properties.Add(descriptor3);

			// remove AutoExchangeDevice for server tables
			if (table.ServerTable)
				properties.Remove(properties.Find("AutoExchangeDeviceOnUpdate", true));

            if (!table.IsSQLTable)
                properties.Remove(properties.Find("MultiColumnSearchIndexList", true));

            // Names that are not in the collection are skipped.
            if (hideFields != null && hideFields.Length != 0)
            {
                foreach (string hideField in hideFields)
                {
                    PropertyDescriptor descriptor = properties.Find(hideField, false);
                    if (descriptor != null)
                    {
                        properties.Remove(descriptor);
                    }
                }
            }
		}
		#endregion

		#region private
        private DocumentTableInfo table;
		#endregion
	}
}

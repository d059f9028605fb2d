/*
 * Represents the product schema node. Its children are managers for the base fields, the custom
 * field collection and the shared barcode templates, all built from the same schema object. It
 * offers SaveItem on itself while connected, and EditData, which forwards to the inventory editing
 * manager found through the host so the products page opens from here. Saving hands the schema to
 * the host.
 */
using System;

using Alnotor.Warehouse;

using DevExpress.XtraTreeList.Nodes;

using MultiLang;

namespace Alnotor.Warehouse.Design
{
    class ProductSchemaManager : EnvObjectManager
    {
        public ProductSchemaManager(ProductSchema schema, EnvironmentHost host)
            : base(schema, host)
        {

        }

        public ProductSchema ProductSchema { get { return this.Object as ProductSchema; } }

        /// <summary>
        /// Returns three children in fixed order, each wrapping a different part of the schema.
        /// </summary>
        public override IObjectManager[] CreateChildManagers()
        {
            return new IObjectManager[] { new ProductBaseFieldsManager(this.ProductSchema, Host),
                                          new ProductFieldsManager(this.ProductSchema.Fields, Host),                                    
                                          new ProductBarcodeTemplatesManager(this.ProductSchema.CommonTemplates, Host)                                          
                                        };
        }

        /// <summary>
        /// SaveItem needs both conditions, while EditData is added whatever the context item is.
        /// </summary>
        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            if (contextItem == this && Host.ConnectedToServer)
            {
                commands.Add(Commands.SaveItem);
            }
            commands.Add(Commands.EditData);
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            if (command == Commands.EditData)
            {
                return EditData();
            }
            return base.ExecuteCommand(command, contextItem);
        }

        private bool EditData()
        {
            // The manager is looked up by type, and its Edit handling does not depend on the
            // context item, so null is passed.
            var pem = Host.FindServerDataManager(typeof(ProductEditManager)) as ProductEditManager;
            pem.ExecuteCommand(Commands.Edit, null);
            return true;
        }

        public override string GetDisplayText()
        {
            return TR.Translate("BLI24A-1969", "Inventory structure");
        }

        public override string GetIconName()
        {
            return "Табличная часть";
        }

        /// <summary>
        /// The schema node cannot be renamed in the tree.
        /// </summary>
        public override bool NameEditable
        {
            get { return false; }
        }

        public override bool Save(bool upload)
        {
            return Host.SaveProductSchema(this.ProductSchema, upload);
        }
    }
}

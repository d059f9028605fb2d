/*
 * Builds the "Main fields" branch listing the properties of Product. The folder manager creates
 * one child per writable, browsable public property, each showing "Name: TypeName", and a static
 * helper returns the names of all public properties of Product. Neither manager exposes a
 * properties object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MultiLang;

namespace Alnotor.Warehouse.Design
{
    internal class ProductBaseFieldsManager : EnvObjectManager
    {
        /// <summary>
        /// Filled on the first call and reused by every later call.
        /// </summary>
        private static List<string> productBaseFieldNames;

        public ProductBaseFieldsManager(ProductSchema schema, EnvironmentHost host)
            : base(new Object(), host)
        {
        }

        public override IObjectManager[] CreateChildManagers()
        {
            ObjectManagerCollection children = new ObjectManagerCollection();
            // Children follow the order reflection returns, which .NET does not guarantee.
            var fields = typeof(Product).GetProperties();

            foreach (var field in fields)
            {
                // Read-only properties and those AttribBrowsable rejects get no child node.
                if (field.CanWrite && ObjectManager.AttribBrowsable(field))
                {
                    ProductBaseFieldManager fieldMgr =
                        new ProductBaseFieldManager(field.Name, field.PropertyType.Name, Host);

                    children.Add(fieldMgr);
                }
            }
            return children.ToArray();
        }
        
        public override object PropertiesObject
        {
            get { return null; }
        }


        /// <summary>
        /// Unlike CreateChildManagers, this includes every public property, read-only and
        /// non-browsable ones as well.
        /// </summary>
        public static List<string> GetProductBaseFieldNames()
        {
            if (productBaseFieldNames == null)
            {
                productBaseFieldNames = new List<string>();
                var fields = typeof(Product).GetProperties();
                foreach (var field in fields)
                {
                    productBaseFieldNames.Add(field.Name);
                }
            }
            
            return productBaseFieldNames;
        }

        #region IObjectManager Members

        public override string GetDisplayText()
        {
            return TR.Translate("BLJVqQ-2197", "Main fields");
        }
        public override string GetIconName()
        {
            return "Документ - Поле шапки";
        }



        #endregion
    }

    internal class ProductBaseFieldManager : EnvObjectManager
    {
        string fieldName;
        string fieldTypeName;
        public ProductBaseFieldManager(string fieldName, string fieldTypeName, EnvironmentHost host)
            : base(new Object(), host)
        {
            this.fieldName = fieldName;
            this.fieldTypeName = fieldTypeName;
        }

        public override object PropertiesObject
        {
            get { return null; }
        }

        /// <summary>
        /// показывает имя поля и вид объекта у текущей ноды 
        /// </summary>
        /// <returns></returns>
        public override string GetDisplayText()
        {
            return this.fieldName + ": " + this.fieldTypeName;
        }

        public override string GetIconName()
        {
            return "Документ - Поле шапки";
        }

    }
}

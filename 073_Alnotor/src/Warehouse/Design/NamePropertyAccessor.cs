/*
 * Cleans a name before it is stored: the value is stripped of some characters and then written
 * through the default accessor.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;

using Special.Design;
using Alnotor.DataCollection;
using Special.CommonClasses;

namespace Alnotor.Warehouse.Design
{
    internal class NamePropertyAccessor : DefaultPropertyValueAcessor
    {

        public NamePropertyAccessor()
            : base()
        {
        }

        public override void SetProperty(object component, string propertyName, object newValue)
        {
            string name = newValue as string;
            if (name == null) name = "";
            string resultName = "";
            // Drops every whitespace character and every brace, so " Store {1} " becomes "Store1";
            // a null or non-string value becomes an empty name.
            foreach (char c in name)
            {
                if (!char.IsWhiteSpace(c) && c != '{' && c != '}')
                    resultName += c;
            }
            base.SetProperty(component, propertyName, resultName);
        }

    }



}

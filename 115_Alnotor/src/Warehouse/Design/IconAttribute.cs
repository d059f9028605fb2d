/*
 * Marks a class with the name of the icon that is shown for its components on the business-object
 * map; the attribute only stores that name and returns it.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Отображает иконку для компонентов в карте бизнес-объектов.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class IconAttribute : Attribute
    {
        private string iconName;

        /// <summary>
        /// The name is stored as given, with no check for null or empty.
        /// </summary>
        public IconAttribute(string iconName)
        {
            this.iconName = iconName;
        }

        /// <summary>
        /// Имя иконки
        /// </summary>
        public string IconName
        {
            get
            {
                return iconName;
            }
        }
    }
}

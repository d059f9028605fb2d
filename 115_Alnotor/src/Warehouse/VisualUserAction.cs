/*
 * A visual action that holds a main text and a transparency flag. It also hides the inherited
 * NextDirection from property browsing without changing how that property behaves. Editors and
 * converters are named by string, so the design assembly is resolved by name rather than
 * referenced directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Xml.Schema;
using System.Xml.Serialization;
using Alnotor.ComponentModel;
using Alnotor.Warehouse.Design;
using Alnotor.Warehouse.Selection;
using Alnotor.Warehouse.Utils;
using MultiLang;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BLL8YQ-506", "Custom screen")]
    [Alnotor.Warehouse.Design.Icon("Action - Информация о документе")]
    [ml_DisplayGroup("BLL74A-485", "Visual")]
    public class VisualUserAction : VisualAction
    {
        public VisualUserAction()
        {
        }

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string MainText { get; set; }

        /// <summary>
        /// The converter is named by an assembly-qualified string, so the default bool display
        /// applies unless that type is found. The flag starts as false.
        /// </summary>
        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool Transparent { get; set; }

        /// <summary>
        /// Browsable(false) only hides the property from designers such as a property grid. The
        /// value is still read and written through the base class.
        /// </summary>
        [Browsable(false)]
        public override string NextDirection
        {
            get
            {
                // This passes straight through to the base, so reading the value is unchanged by
                // the override.
                return base.NextDirection;
            }
            set
            {
                base.NextDirection = value;
            }
        }
    }
}

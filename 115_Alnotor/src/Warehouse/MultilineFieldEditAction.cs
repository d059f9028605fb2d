/*
 * Declares a visual action that edits fields, configured by a collection of edit lines and a
 * processing flag.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System;
using Alnotor.Warehouse.Design;
using System.Xml.Serialization;
using MultiLang;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
	[ml_DisplayTypeName("BMG5FA-851", "Fields edit")]
	[Icon("Action - Редактирование поля")]
    [ml_DisplayGroup("BMG4Wg-830", "Visual")]
	public class MultilineFieldEditAction : VisualAction
	{
        /// <summary>
        /// The collection is created once per instance, and Lines has no setter, so editors change
        /// its contents in place rather than replacing it.
        /// </summary>
        FieldEditLineCollection lines = new FieldEditLineCollection();

		public MultilineFieldEditAction()
		{
		}

        [Editor("Alnotor.Warehouse.Design.CollectionDefaultEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
		[TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
        public FieldEditLineCollection Lines
        {
            get { return lines; }
        }


		/// <summary>
		/// This auto-property has no initializer, so ProcessImmediately starts false.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ProcessImmediately
		{
			get;set;
		}

	}
}

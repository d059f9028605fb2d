/*
 * Provides design-time helpers for field edit actions: an editor and a converter that pass the
 * FieldEditType enum to their base classes, and a list editor that offers names to pick from. The
 * list editor finds the document type that the editor host links to the edited FieldEditAction.
 * The action's EditType string then chooses between the document's field names and its column
 * names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Reflection;
using System.CodeDom.Compiler;
using System.Resources;

using Special.Design;

namespace Alnotor.Warehouse.Design
{
	internal class FieldEditTypeEditor : EnumTypeEditor
	{
		public FieldEditTypeEditor()
			: base( typeof( FieldEditType ) )
		{
		}
	}

	internal class FieldEditTypeConverter : StringEnumConverter
	{
		public FieldEditTypeConverter()
			: base(typeof(FieldEditType))
		{
		}
	}

	internal class FieldNameEditor : UIListEditor
	{
		public FieldNameEditor()
		{
		}

		protected override ICollection GetListValues(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (this.EditingObject is EditorPropertiesWrapper)
			{
				EditorPropertiesWrapper wrapper = this.EditingObject as EditorPropertiesWrapper;

				FieldEditAction fieldEditAction = wrapper.Component as FieldEditAction;
				if(fieldEditAction == null)
					return null;

				FieldInfoCollection fieldInfoCollection = null;
				DocumentType docType = wrapper.EditorHost.GetActivityByAction(fieldEditAction) as DocumentType;
				if(docType == null)
					return null;
				
				// EditType is a string, compared here with the enum member names. Any other value
				// leaves the collection null, so the method returns null.
				if (fieldEditAction.EditType == FieldEditType.Field.ToString())
				{
					fieldInfoCollection = wrapper.EditorHost.GetAllFieldNames(docType);
				}
				else if (fieldEditAction.EditType == FieldEditType.Column.ToString())
				{
					fieldInfoCollection = wrapper.EditorHost.GetAllColumnNames(docType);
				}

				if(fieldInfoCollection != null)
				{
					// The array is sized from Count and filled in enumeration order, one FieldName
					// per entry.
					string[] result = new string[fieldInfoCollection.Count];
					int index = 0;
					foreach (FieldInfo fi in fieldInfoCollection)
					{
						result[index++] = fi.FieldName;
					}
					return result;
				}
			}
			// Reached when EditingObject is not an EditorPropertiesWrapper, or when no names were
			// gathered.
			return null;
		}
	}
}

using System;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Names, as "Type, Assembly", the designer class the editor opens for a model class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class DesignerAttribute : Attribute
	{
		public DesignerAttribute(string designerTypeName)
		{
			DesignerTypeName = designerTypeName;
		}

		public string DesignerTypeName { get; private set; }
	}
}

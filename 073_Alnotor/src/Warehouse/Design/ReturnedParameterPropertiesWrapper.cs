/*
 * Property-grid wrapper for a returned parameter that adds a ReturnNull switch, read and written
 * directly on the wrapped ReturnFieldInfo.
 */
using System.ComponentModel;

namespace Alnotor.Warehouse.Design
{
	internal class ReturnedParameterPropertiesWrapper : ParameterPropertiesWrapper
	{
		private readonly ReturnFieldInfo _fieldInfo;
		public ReturnedParameterPropertiesWrapper(ReturnFieldInfo fieldInfo, DesignHost host)
			: base(fieldInfo, host)
		{
			_fieldInfo = fieldInfo;
		}

		/// <summary>
		/// The converter is named by an assembly-qualified string and resolved when the grid shows
		/// the property.
		/// </summary>
		[TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool ReturnNull
		{
			get { return _fieldInfo.ReturnNull; }
			set { _fieldInfo.ReturnNull = value; }
		}
	}

}

/*
 * Type converter that shows a classificator id as the classificator's name in a property grid. It
 * resolves the id through the editor host's classifier list or the environment host's
 * classificator book, depending on which wrapper the grid is editing. It falls back to the base
 * conversion when the value is not a non-empty string, the context is missing or of another kind,
 * or no classificator has that id.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Alnotor.Warehouse;
using DevExpress.XtraEditors.Repository;


namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Summary description for ClassifierTypeConverter.
	/// </summary>
	internal class ClassifierTypeConverter : TypeConverter
	{
		public ClassifierTypeConverter()
		{
			
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return (destinationType == typeof(string));
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			string val;

			if(value is string && ((string)value) != string.Empty)
				val = value as string;
			else
				return base.ConvertTo(context, culture, value, destinationType);

			// The lookup source is chosen by the type of context.Instance, so the same converter
			// serves both property wrappers.
			if (context != null && context.Instance is EditorPropertiesWrapper)
			{
				EditorPropertiesWrapper wrapper = context.Instance as EditorPropertiesWrapper;
				Classificator type = wrapper.EditorHost.GetClassifiers().FindById(val);
				
				if (type!=null)
					return type.Name;
			}
			else if (context != null && context.Instance is EnvPropertiesWrapper)
			{
				EnvPropertiesWrapper wrapper = context.Instance as EnvPropertiesWrapper;
				Classificator type = wrapper.EnvHost.Classificators.Classificators.FindById(val);
				
				if (type!=null)
					return type.Name;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}

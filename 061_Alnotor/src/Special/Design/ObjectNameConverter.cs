/*
 * Converts between a component on a design page and its designer name, so a reference property can
 * be shown and typed as text. CanConvertFrom and CanConvertTo take the DesignPage from a
 * Special.Design.PropertyDescriptor context and store it in a field. The later conversions rely on
 * that field, so until one of those methods has run, or without a page, names resolve to null.
 */
using System;
using System.ComponentModel;
using Alnotor.GlyphDesigner;

namespace Special.Design
{
	public class ObjectNameConverter : TypeConverter
	{
		/// <summary>
		/// Shared state written by the Can* methods; it holds the page from the most recent Special
		/// descriptor seen.
		/// </summary>
		private DesignPage page;

		public ObjectNameConverter()
		{
		}

		#region TypeConverter Members

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			Special.Design.PropertyDescriptor pp = context.PropertyDescriptor as Special.Design.PropertyDescriptor;

			if (pp != null)
			{
				// Without a page no name can be resolved, so conversion is refused.
				if (pp.DesignPage == null)
					return false;

				page = pp.DesignPage;

				return true;
			}

			return base.CanConvertFrom (context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			Special.Design.PropertyDescriptor pp = context.PropertyDescriptor as Special.Design.PropertyDescriptor;

			if (pp != null)
			{
				if (pp.DesignPage == null)
					return false;

				page = pp.DesignPage;

				return true;
			}

			return base.CanConvertTo (context, destinationType);
		}
		
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value != null)
			{
				// Strings are looked up as names; any other non-null value is turned into its name
				// instead.
				if (value is string)
				{
					return NameToObject (value as string);
				}

				return ObjectToName (value);				
			}

			return base.ConvertFrom (context, culture, value);			
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if (destinationType == typeof (string))
			{
				return ObjectToName (value);
			}
			else if (value is string)
			{
				NameToObject (value as string);
			}

			return base.ConvertTo (context, culture, value, destinationType);			
		}

		#endregion

		private object NameToObject (string name)
		{
			if (name == null || name == string.Empty || page == null)
			{
				return null;
			}

			// Linear scan over the models; the first one whose name is exactly equal, case
			// included, decides the result, and an unknown name gives null.
			foreach (IModelDesigner model in page.ComponentService.Models)
			{
				if (name == model.Name)
				{
					return page.ComponentService.Components [model];
				}
			}
			
			return null;
		}

		private string ObjectToName (object obj)
		{
			if (obj == null || page == null)
			{
				return null;
			}

			IModelDesigner model = page.ComponentService.Models [obj] as IModelDesigner;
			if (model != null)
			{
				return model.Name;
			}

			// An object without a designer gives an empty string; null is returned only for a null
			// object or a missing page.
			return "";
		}

	}
}

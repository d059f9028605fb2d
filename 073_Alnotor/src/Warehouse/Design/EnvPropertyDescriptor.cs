using System;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

using Special.Design;
using Alnotor;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Property descriptor that localizes display name, description and category from resources,
	/// keyed first by "ComponentType.Property", then by the bare property name; lookup failures
	/// fall back to the base values.
	/// </summary>
	internal class EnvPropertyDescriptor : Special.Design.PropertyDescriptor
	{
		private static ResourceManager resMngr;
		private static ResourceManager propNameResMngr;
		private static ResourceManager propCategoriesResMngr;
		private EnvironmentHost host;

		public bool NeedUpdateSelectionAfterChange { get; set; }

		public EnvPropertyDescriptor(EnvironmentHost host, object propertyOwner, string name, string displayName, Attribute[] attributes)
			: base(propertyOwner, name, displayName, attributes)
		{
			this.host = host;

			foreach (Attribute attribute in attributes)
			{
				if (typeof(PropertyAccessorAttribute).IsAssignableFrom(attribute.GetType()))
				{
					PropertyAccessorAttribute paAttribute = attribute as PropertyAccessorAttribute;

					// The first PropertyAccessorAttribute found supplies one instance used as both
					// getter and setter; a type implementing only one interface leaves the other
					// null.
					object obj = Activator.CreateInstance(paAttribute.PropertyAccessorType);
					this.propertyGetter = obj as IPropertyGetter;
					this.propertySetter = obj as IPropertySetter;

					break;
				}
			}
		}

		public EnvPropertyDescriptor(object propertyOwner, string name, string displayName, Attribute[] attributes)
			: this(null, propertyOwner, name, displayName, attributes)
		{
		}

		public EnvPropertyDescriptor(EnvironmentHost host, object propertyOwner, string name)
			: this(host, propertyOwner, name, name, new Attribute[]{})
		{
		}

		public EnvPropertyDescriptor(object propertyOwner, string name)
			: this(null, propertyOwner, name, name, new Attribute[]{})
		{
		}

		public EnvPropertyDescriptor(EnvPropertyDescriptor source, Attribute[] attributes)
			: this(source.host, source.PropertyOwner, source.Name, source.DisplayName, attributes)
		{
		}

		/// <summary>
		/// A failure while creating the resource managers is swallowed, so the managers may stay
		/// null; every lookup below checks or catches for that.
		/// </summary>
		static EnvPropertyDescriptor()
		{
			try
			{
				// Create resource manager for this object type
				resMngr = new ResourceManager("Alnotor.Warehouse.Com.Design.PropertyDescriptionsResource", typeof(EnvPropertyDescriptor).Assembly);
				propNameResMngr = new ResourceManager("Alnotor.Warehouse.Com.Design.PropertyNamesResource", typeof(EnvPropertyDescriptor).Assembly);
				propCategoriesResMngr = new ResourceManager("Alnotor.Warehouse.Com.Design.PropertyCategoriesResource", typeof(EnvPropertyDescriptor).Assembly);
			}
			catch
			{
			}
		}

		public override string Description
		{
			get
			{
				try
				{
					// Look in resource manager to get property description based on name
					if (resMngr == null) return base.Description;

					// First try to lookup by full name - with component type prefix
					string desc = resMngr.GetString(this.ComponentTypeName + "." + this.Name);
					// If no full name found, lookup by the property name itself
					if (desc == null) desc = resMngr.GetString(this.Name);
					// If nothing found, use default value
					if (desc == null) return base.Description;
					// Append dot at the end of sentence if it does not have it
					if (desc.EndsWith(".")) return desc;
					return desc + ".";
				}
				catch
				{
					return base.Description;
				}
			}
		}

		public String ComponentTypeName
		{
			get
			{
				// For a component type named "OrderDesigner", resource keys use "Order".
				String name = this.ComponentType.Name;
				// Cut off "Designer" if it is there, since names and resources are defined without it
				if (name.EndsWith("Designer"))
					name = name.Substring(0, name.Length - "Designer".Length);
				return name;
			}
		}

		public String PropertyDeclaringTypeName
		{
			get
			{
				// The property is looked up case-insensitively on the component type; if it is not
				// found, this throws and the DisplayName getter falls back to the base name.
				String name = this.ComponentType.GetProperty(this.Name, BindingFlags.Public |
					BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase).DeclaringType.Name;
				// Cut off "Designer" if it is there, since names and resources are defined without it
				if (name.EndsWith("Designer"))
					name = name.Substring(0, name.Length - "Designer".Length);
				return name;
			}
		}


		/// <summary>
		/// Replaces the comment only if it was empty or still equal to the old operation's comment,
		/// so a hand-written comment survives an operation change.
		/// </summary>
		private void SetOperationActionOperationName(OperationAction oa, string newOperationName)
		{
			// Do not check AssignCommentOnOperationChange flag for impoting scenario
			// (when import may assign operation which requires comments assign on change
			// operation name)

			if (oa.OperationName == newOperationName)
				return;

			// The old operation must be looked up before the name is set, because afterwards the
			// action points at the new operation.
			Operation oldOperation = host.Environment.Operations.FindByName(oa.OperationName);

			bool assignAutoComment = false;

			if (oldOperation == null || string.IsNullOrEmpty(oa.Comment) || oa.Comment == oldOperation.Comment)
				assignAutoComment = true;

			base.SetValue(oa, newOperationName);

			if (assignAutoComment)
			{
				Operation newOperation = host.Environment.Operations.FindByName(oa.OperationName);

				if (newOperation != null)
				{
					oa.Comment = newOperation.Comment;
				}
			}
		}

		public override void SetValue(object component, object value)
		{
			OperationAction action = component as OperationAction;

			// Only the OperationName property of an OperationAction gets the comment handling; all
			// other properties are set directly.
			if (action != null && "OperationName" == this.Name)
			{
				SetOperationActionOperationName(action, value as string);
				return;
			}

			base.SetValue(component, value);
		}

		public override string DisplayName
		{
			get
			{
				try
				{
					// Look in resource manager to get property description based on name
					if (propNameResMngr == null)
						return base.DisplayName;

					// When localized names are turned off, the code name is shown even if a
					// resource entry exists.
					if (!Settings.CurrentSettings.ShowLocalizedNames)
						return base.DisplayName;

					// First try to lookup by full name - with component type prefix
					string dispName = propNameResMngr.GetString(this.ComponentTypeName + "." + this.Name);
					// If no full name found, lookup by type containing property declared
					if (dispName == null)
					{
						// Falls back to the class that declares the property, so an inherited
						// property can share one resource entry.
						dispName = propNameResMngr.GetString(this.PropertyDeclaringTypeName + "." + this.Name);
						// If nothing found, lookup simple name
						if (dispName == null)
							dispName = propNameResMngr.GetString(this.Name);
					}
					// If nothing found, use default value
					if (dispName == null)
						return base.DisplayName;
					return dispName;
				}
				catch
				{
					return base.DisplayName;
				}
			}
		}

		/// <summary>
		/// Static counterpart for a bare PropertyInfo; a null name manager throws inside the try
		/// and returns the code name.
		/// </summary>
		public static string GetPropertyDisplayName(PropertyInfo property)
		{
			if (!Settings.CurrentSettings.ShowLocalizedNames)
				return property.Name;

			try
			{
				string componentTypeName = property.DeclaringType.Name;

				// First try to lookup by full name - with component type prefix
				string dispName = propNameResMngr.GetString(componentTypeName + "." + property.Name);

				if (dispName == null)
				{
					dispName = propNameResMngr.GetString(property.Name);
				}

				if (dispName == null)
					return property.Name;

				return dispName;
			}
			catch
			{
				return property.Name;
			}
		}

		public override string Category
		{
			get
			{
				try
				{
					if (!Settings.CurrentSettings.ShowLocalizedNames)
						return base.Category;

					// Look in resource manager to get property category based on name
					if (propCategoriesResMngr != null)
					{
						// First try to lookup by full name - with component type prefix
						string cat = propCategoriesResMngr.GetString(this.ComponentTypeName + "." + this.Name);
						if (cat != null)
							return cat;

						// If no full name found, lookup by the property name itself
						cat = propCategoriesResMngr.GetString(this.Name);
						if (cat != null)
							return cat;
					}

					// If nothing found, use default value
					// Or return other property category as well if it's not "various"
					if (base.Category != null && 
						base.Category != L.M("Various"))
						return base.Category;
				}
				catch
				{
				}

				// If nothing has been returned, return "General" as default
				return L.M("General");
			}
		}
	}
}

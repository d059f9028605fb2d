/*
 * Describes one kind of component for the designer: it holds the component's type, display name,
 * description and an optional icon, and creates new instances on request. The shorter constructors
 * chain into the five-argument one and pass null for what they omit. The four-argument form passes
 * the component type as the resource holder, so the bitmap is read from that type's assembly.
 */
using System;

using Special.Gui;
using Special.Drawing;

namespace Special.Design
{
	/// <summary>
	/// Represents provider of component by it's definition class.
	/// </summary>
	public class ComponentProvider : IComponentProvider
	{
		private Type componentType;
		private string displayName;
		private string description;

		private Special.Drawing.IImageRenderer image;

        public ComponentProvider(Type componentType, string displayName, string description, string bitmapResourceName, Type resourceHoldingType)
        {
            if (componentType == null)
                throw new ArgumentNullException("componentType");
            
			this.componentType = componentType;
			this.displayName = displayName;
			this.description = description;
			
			// The icon is loaded only when both a resource name and a holding type are given;
			// otherwise Image stays null.
			if (bitmapResourceName != null && resourceHoldingType != null)
				image = new Special.Drawing.Image(System.Drawing.Image.FromStream(resourceHoldingType.Assembly.GetManifestResourceStream(bitmapResourceName)), true);
		}
		public ComponentProvider(Type componentType, string displayName, string description, string bitmapResourceName)
			: this(componentType, displayName, description, bitmapResourceName, componentType)
		{
		}
		public ComponentProvider(Type componentType, string displayName, string description)
			: this(componentType, displayName, description, null)
		{
		}
		public ComponentProvider(Type componentType, string displayName)
			: this(componentType, displayName, null, null)
		{
		}

		public object CreateComponent()
		{
			// Activator.CreateInstance with only a type needs a public parameterless constructor
			// on the component type.
			return Activator.CreateInstance(componentType);
		}

        public Type ComponentType
        {
            get { return componentType; }
        }
		public string ComponentName
		{
			get { return displayName; }
		}
		public string Description
		{
			get { return description; }
		}

		public Special.Drawing.IImageRenderer Image
		{
			get { return image; }
		}

	}
}

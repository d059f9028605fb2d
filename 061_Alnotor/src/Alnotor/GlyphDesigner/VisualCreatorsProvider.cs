/*
 * Offers a component type to the designer: CreateComponent builds a new instance through the
 * type's public parameterless constructor, while image and description are always empty. The name
 * defaults to an empty string, and a null type or name is rejected at construction.
 */
using System;
using Special.Drawing;
using Special.Design;

namespace Alnotor.GlyphDesigner
{
	public class VisualCreatorsProvider : IComponentProvider
	{
		private Type creatorType;
		private string componentName = "";

		public VisualCreatorsProvider(Type visualCreatorType, string componentName)
		{
			if(visualCreatorType == null)
			{
				throw new ArgumentNullException("visualCreatorType");
			}
			if(componentName == null)
			{
				throw new ArgumentNullException("componentName");
			}
			this.creatorType = visualCreatorType;
			this.componentName = componentName;
		}

		public VisualCreatorsProvider( Type visualCreatorType ): this(visualCreatorType, "")
		{
		}

		#region Members of IComponentProvider
		public IImageRenderer Image
		{
			get
			{
				return null;
			}
		}

		public string Description
		{
			get
			{
				return "";
			}
		}
		
		public object CreateComponent()
		{
			// Throws at run time if the type is abstract or has no public parameterless
			// constructor.
			return Activator.CreateInstance( creatorType );
		}
		
		public string ComponentName
		{
			get
			{
				return this.componentName;
			}
		}

		public Type ComponentType
		{
			get
			{
				return this.creatorType;
			}
		}
		#endregion
	}
}

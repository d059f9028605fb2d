using Special.Design;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// An object of the algorithm editor in the property grid, with the host it is edited in. Written from its
	/// callers (the designer's type editors).
	/// </summary>
	public class EditorPropertiesWrapper : ComponentPropertiesWrapper
	{
		private DocumentTypesHost editorHost;

		public EditorPropertiesWrapper(object component, PropertyDescriptorCollection properties, DocumentTypesHost editorHost)
			: base(component, properties)
		{
			this.editorHost = editorHost;
		}

		public DocumentTypesHost EditorHost
		{
			get { return editorHost; }
		}
	}

	/// <summary>
	/// An object of the configuration tree in the property grid, with its EnvironmentHost. Written from its
	/// callers (the designer's type editors).
	/// </summary>
	public class EnvPropertiesWrapper : ComponentPropertiesWrapper
	{
		private EnvironmentHost envHost;

		public EnvPropertiesWrapper(object component, PropertyDescriptorCollection properties, EnvironmentHost envHost)
			: base(component, properties)
		{
			this.envHost = envHost;
		}

		public EnvironmentHost EnvHost
		{
			get { return envHost; }
		}
	}
}

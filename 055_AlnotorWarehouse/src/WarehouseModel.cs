/*
 * Builds and caches the XML serializers for the warehouse data, and hosts that data as a designer
 * component. Each serializer getter creates its instance on first use and returns the same static
 * instance afterwards. Serializer also fills the shared SerializationContext with assemblies and
 * namespaces to search for types. FullEnvSerializer reads Serializer first so that this context
 * exists, then makes its own instance. Both instances get their type setup from CreateSerializer,
 * which calls FillSerializer.
 */
using Alnotor.Adc.ComponentModel;
using System.ComponentModel;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// ADC-компонент - непосредственно хранит данные подсистемы складского учета.
	/// Обеспечивает сериализацию и десериализацю в Xml.
	/// </summary>
	public class WarehouseModel : Model
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Adding itself to the given container means the container's Dispose also disposes this
		/// model.
		/// </summary>
		public WarehouseModel(IContainer container)
		{
			container.Add(this);
			InitializeComponent();

		}


		private static Alnotor.DataCollection.Xml.XmlSerializer serializer = null;

		public static Alnotor.DataCollection.Xml.XmlSerializer Serializer
		{
			get
			{
				// A null field means nothing has been built yet. Later reads skip all the
				// registration below and return the cached instance.
				if (serializer == null)
				{
					// These assemblies are the ones whose types the shared context can resolve:
					// this warehouse assembly, the core library that holds int, and the assembly
					// that holds Uri.
					Alnotor.DataCollection.DataAccess.SerializationContext.RegisteredAssemblies.Add(typeof(Alnotor.Warehouse.WarehouseModel).Assembly);
					Alnotor.DataCollection.DataAccess.SerializationContext.RegisteredAssemblies.Add(typeof(int).Assembly);
					Alnotor.DataCollection.DataAccess.SerializationContext.RegisteredAssemblies.Add(typeof(System.Uri).Assembly);
					// Each namespace is added only if it is not already there. The list is shared
					// and static, so other code may have added the same entry first.
					if (!Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Contains("Alnotor.Infrastructure"))
						Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Add("Alnotor.Infrastructure");

					if (!Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Contains("Alnotor.Warehouse"))
						Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse");

					if (!Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Contains("Alnotor.DataCollection"))
						Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Add("Alnotor.DataCollection");

					if (!Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Contains("System.Collections"))
						Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Add("System.Collections");

					if (!Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Contains("System.Collections.Specialized"))
						Alnotor.DataCollection.DataAccess.SerializationContext.TryOutNamespaces.Add("System.Collections.Specialized");

					serializer = CreateSerializer();
				}
				return serializer;
			}
		}

		private static Alnotor.DataCollection.Xml.XmlSerializer fullEnvSerializer = null;

		public static Alnotor.DataCollection.Xml.XmlSerializer FullEnvSerializer
		{
			get
			{
				if (fullEnvSerializer == null)
				{
					// The value is thrown away. The read is here only so the registration in
					// Serializer runs before the second serializer is created.
					var o = Serializer;
					fullEnvSerializer = CreateSerializer();
					// Only this instance gets the SingleEnvironment flag, and the instance
					// returned by Serializer is left unchanged.
					fullEnvSerializer.ContextParams["SingleEnvironment"] = true;
				}
				return fullEnvSerializer;
			}
		}

		public static Alnotor.DataCollection.Xml.XmlSerializer CreateSerializer()
		{
			Alnotor.DataCollection.Xml.XmlSerializer serializer = new Alnotor.DataCollection.Xml.XmlSerializer();
			serializer.TypeProvider.AddAssembly(typeof(Alnotor.Warehouse.WarehouseModel).Assembly);
			// Each call here binds a type to the name it is written under in XML, so documents
			// that use these names resolve to these types.
			serializer.TypeProvider.Add(typeof(Alnotor.Warehouse.StringCollection), "StringCollection", true);
			serializer.TypeProvider.Add(typeof(Alnotor.Warehouse.InvokeResult), "InvokeResult", true);
			serializer.TypeProvider.Add(typeof(Alnotor.Warehouse.FieldValue), "FieldValue", true);
			serializer.TypeProvider.Add(typeof(TrieProductCollection), "Products", true);
			FillSerializer(serializer);
			return serializer;
		}

		public static void FillSerializer(Alnotor.DataCollection.Xml.XmlSerializer serializer)
		{
			serializer.TypeProvider.AddAssembly(typeof(Alnotor.Warehouse.WarehouseModel).Assembly);
            // Several names are mapped to NotSupportedAction, so XML elements that use these names
            // load as that one type.
            serializer.TypeProvider.Add(typeof(NotSupportedAction), "ClassificatorUsingAction", true);            
            serializer.TypeProvider.Add(typeof(NotSupportedAction), "SetClassificatorAction", true);            
			serializer.TypeProvider.Add(typeof(NotSupportedAction), "AnalizeDocumentLinesAction", true);
            serializer.TypeProvider.Add(typeof(NotSupportedAction), "DocumentInfoAction", true);
            serializer.TypeProvider.Add(typeof(NotSupportedAction), "ErrorAddAction", true);
		}

		public WarehouseModel()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
		}
		#endregion
	}
}

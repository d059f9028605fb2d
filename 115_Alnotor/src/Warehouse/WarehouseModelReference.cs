/*
 * A component that points at the warehouse model file and prepares an XmlSerializer to read it.
 * FillSerializer registers this assembly, adds three namespaces to the static TryOutNamespaces
 * list on SerializationContext, and maps names to types. Five action names all map to
 * NotSupportedAction. The constructors only set the model file path.
 */
using Alnotor.Adc.ComponentModel;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Модель соединения со складом
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class WarehouseModelReference : ComModelReference
    {
        public static void FillSerializer(XmlSerializer serializer)
        {
            serializer.TypeProvider.AddAssembly(typeof(WarehouseModelReference).Assembly);
            SerializationContext.TryOutNamespaces.Add("Alnotor.Warehouse");
            SerializationContext.TryOutNamespaces.Add("Alnotor.DataCollection");
            SerializationContext.TryOutNamespaces.Add("Alnotor.Barcoding");
            serializer.TypeProvider.Add(typeof(NotSupportedAction), "ClassificatorUsingAction", true);
            serializer.TypeProvider.Add(typeof(NotSupportedAction), "SetClassificatorAction", true);
            serializer.TypeProvider.Add(typeof(NotSupportedAction), "AnalizeDocumentLinesAction", true);
            serializer.TypeProvider.Add(typeof(NotSupportedAction), "DocumentInfoAction", true);
            serializer.TypeProvider.Add(typeof(NotSupportedAction), "ErrorAddAction", true);
            serializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
        }

        /// <summary>
        /// Adding itself to the container first lets the container dispose it along with its other
        /// components.
        /// </summary>
        public WarehouseModelReference(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        public WarehouseModelReference()
        {
            InitializeComponent();
        }


        private System.ComponentModel.Container components = null;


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


        /// <summary>
        /// Both constructors call this, so every instance starts with the same fixed absolute model
        /// path until ModelFilePath is changed.
        /// </summary>
        private void InitializeComponent()
        {
            this.ModelFilePath = "C:\\Projects\\Easywarehouse 2.5\\Sources\\Alnotor.EasyWarehouse\\Alnotor.Warehouse\\WarehouseModel.model.xml";
        }
    }
}

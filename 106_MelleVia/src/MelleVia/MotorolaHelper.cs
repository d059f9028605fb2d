/*
 * Fixed catalogue of the supported reader models, each with a model name and a default network
 * port. The model objects are created once in static fields and handed out through read-only
 * properties, so every caller shares the same instances.
 */
namespace MelleVia
{
    /// <summary> Коллекция считывателей, поддерживаемых программой </summary>
    public static class MotorolaReaderModels
    {
        private static MotorolaReaderModel motorolaFX7400 = new MotorolaReaderModel("FX7400", 5084);
        private static MotorolaReaderModel motorolaXR480 = new MotorolaReaderModel("XR480", 5084);
        /// <summary>
        /// This model is registered with port 0 while the other two use 5084.
        /// </summary>
        private static MotorolaReaderModel motorolaFX9500 = new MotorolaReaderModel("FX9500", 0);

        /// <summary> Описание считывателя Motorola FX7400 </summary>
        public static MotorolaReaderModel MotorolaFX7400 { get { return motorolaFX7400; } }
        /// <summary> Описание считывателя Motorola XR480 </summary>
        public static MotorolaReaderModel MotorolaXR480 { get { return motorolaXR480; } }
        /// <summary> Описание считывателя Motorola FX9500 </summary>
        public static MotorolaReaderModel MotorolaFX9500 { get { return motorolaFX9500; } }
    }

    /// <summary> Описание модели считывателя Motorola </summary>
    public class MotorolaReaderModel
    {
        /// <summary>
        /// The constructor is internal, so code outside the assembly cannot add models; with
        /// private setters, name and port are fixed after construction and the manufacturer is a
        /// constant string.
        /// </summary>
        internal MotorolaReaderModel(string name, uint defaultPort)
        {
            this.Name = name;
            this.DefaultPort = defaultPort;
        }

        /// <summary> Производитель считывателя </summary>
        public string Manufacturer { get { return "Motorola Solutions"; } }
        /// <summary> Название модели считывателя </summary>
        public string Name { get; private set; }
        /// <summary> Порт по умолчанию для сетевых подключений </summary>
        public uint DefaultPort { get; private set; }
    }
}

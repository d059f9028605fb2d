/*
 * Keeps the process-wide classificator and classificator-type collections as static state, loaded
 * through a serialization reader keyed by this class's full name. The static constructor registers
 * the assembly and does the first read, so Classificators and Types already hold loaded data on
 * first access. Update re-reads into the same static fields, and Persist writes them back through
 * the same reader. The private constructor means the class is used only through its static
 * members.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;

namespace Alnotor.Warehouse {
	/// <summary>
	/// Вспомогательный класс для работы с классификаторами
	/// </summary>
	[EntityType(EntityTypeCode.ClassificatorsBook)]
	[EntityBind("Alnotor.Warehouse.ClassificatorsBook")]
    [Guid("94636739-d664-4215-aa46-08a11fcec5ee")]
	public class ClassificatorsBook {
		/// <summary>
		/// Читатель данных
		/// </summary>
		[NonSerialized] private static ISerializationReader dataReader;
		/// <summary>
		/// Классификаторы
		/// </summary>
		static private ClassificatorCollection classificators = new ClassificatorCollection();
		/// <summary>
		/// Типы классификаторов
		/// </summary>
		static private ClassificatorTypeCollection types = new ClassificatorTypeCollection();

        // String version
        static private String version = "";

		/// <summary>
		/// Статический конструктор
		/// </summary>
		static ClassificatorsBook() {
			// The Contains check skips the add when the assembly is already registered, so it is
			// never listed twice.
			if (!SerializationContext.RegisteredAssemblies.Contains(typeof(ClassificatorsBook).Assembly))
				SerializationContext.RegisteredAssemblies.Add(typeof(ClassificatorsBook).Assembly);
			// The same key string is used here, in Update and in Persist. Changing it in only one
			// place would make reads and writes go to different data.
			dataReader = SerializationContext.GetReader("Alnotor.Warehouse.ClassificatorsBook");
			dataReader.ReadSingletonData("Alnotor.Warehouse.ClassificatorsBook", typeof(ClassificatorsBook));
		}

		/// <summary>
		/// Экземпляр класса не может быть создан
		/// </summary>
		private ClassificatorsBook() {}

		/// <summary>
		/// Сохранить
		/// </summary>
		public static void Persist() {
			// Writes whatever the static collections hold at the moment of the call.
			dataReader.WriteSingletonData("Alnotor.Warehouse.ClassificatorsBook", typeof(ClassificatorsBook));
		}

		/// <summary>
		/// Обновить
		/// </summary>
		public static void Update() {
			// Reloads into the existing static state, so references already taken from
			// Classificators or Types see the reloaded contents.
			dataReader.ReadSingletonData("Alnotor.Warehouse.ClassificatorsBook", typeof(ClassificatorsBook));
		}

		/// <summary>
		/// Коллекция классификаторов
		/// </summary>
		[DefaultValue("code: new Alnotor.Warehouse.ClassificatorCollection()"), LocalizedName("Classificators", "")]
		public static ClassificatorCollection Classificators {
			get { return classificators; }
		}

		/// <summary>
		/// Коллекция типов классификаторов
		/// </summary>
		[DefaultValue("code: new Alnotor.Warehouse.ClassificatorTypeCollection()"), LocalizedName("Types", "")]
		public static ClassificatorTypeCollection Types {
			get { return types; }
		}

        //  Store version
        public static String Version {
            // A plain static string that starts empty. Callers or the serializer may set it, and
            // nothing in this class reads it.
            get { return version; }
            set { version = value; }
        }
	}
}

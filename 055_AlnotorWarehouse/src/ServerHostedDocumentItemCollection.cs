using Alnotor.Collections;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Класс сериализации для устройства сбора данных
	/// </summary>
	public class ServerHostedDocumentItemCollection : IXmlSelfSerializable
	{
		//своейство для сервера, чтобы оно не засерись в Json как только сделали polymorph
		private string uid;

		//свойство для клиента
		private int count;

		/// <summary>
		/// Сериализация
		/// </summary>
		public ServerHostedDocumentItemCollection()
		{
		}

		/// <summary>
		/// Сериализация
		/// </summary>
		public ServerHostedDocumentItemCollection(string uid, int count)
		{
			this.uid = uid;
			this.count = count;
		}

		/// <summary>
		/// Uid коллекции
		/// </summary>
		public string Uid
		{
			get { return uid;}
		}

		/// <summary>
		/// Количество записей в коллекции
		/// </summary>
		public int Count
		{
			get { return count; }
		}

		/// <summary>
		/// Конструктор из серилизованного XML
		/// </summary>
		/// <param name="schema">Схема сериализации XML</param>
		/// <param name="formater">Форматтер сериализации XML</param>
		public ServerHostedDocumentItemCollection(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// The uid attribute is read as required, while count is optional.
			this.uid = formater.ReadAttribute(schema, "uid", true);
			this.count = Alnotor.DataCollection.Convertion.ToInt32(formater.ReadAttribute(schema, "count", false));
		}

		/// <summary>
		/// Запаковать список в XML
		/// </summary>
		/// <param name="schema">Схема сериализации XML</param>
		/// <param name="formater">Форматтер сериализации XML</param>
		public void WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteAttribute(schema, "uid", this.uid, false);
			formater.WriteAttribute(schema, "count", this.count, false);
		}
	}
}

using System.Collections.Generic;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Compact.Pinpad;

namespace Alnotor.Warehouse.Compact.Model
{
	/// <summary>
	/// Вспомогательный класс для отображения провайдеров пин-пада в списках. 
	/// </summary>
	public class PinpadProviderDescription
	{
		#region ctor

		public PinpadProviderDescription()
		{
		}

		/// <summary>
		/// Copies the given models into a new list. A null array gives an empty list, so this
		/// constructor never leaves PinPadModels null.
		/// </summary>
		public PinpadProviderDescription(string id, string name, string desc, string [] models = null)
		{
			Id = id;
			Name = name;
			Description = desc;
			if(models == null)
				PinPadModels = new List<string>();
			else
				PinPadModels = new List<string>(models);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Пользовательское имя провайдера. (показывается в списках выбора)
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Идентификатор провайдера.
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Описание провайдера.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Модели пин-падов провайдера.
		/// </summary>
		[XmlSerializable(XmlSerializationType.ByChildName)]
		public List<string> PinPadModels { get; private set;}

		#endregion

		#region Methods

		/// <summary>
		/// Получить строковое представление.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The name is what selection lists show. A null Name shows as an empty entry.
			return Name;
		}

		/// <summary>
		/// Инсталляция плагина.
		/// </summary>
		public void Install()
		{
			// Installs the provider by Id, so Id must match an identifier known to
			// PinpadServiceFactory.
			PinpadServiceFactory.Install(Id);
		}

		#endregion
	}
}

#region Using Directives


using Alnotor.Warehouse;

#endregion

namespace Alnotor.Platform.Exchange.ViewModels
{
    /// <summary>
	/// Ответ сервера на запрос версий
	/// </summary>
	public class ToDeviceUpdateListViewModel
	{
		/// <summary>
		/// Информация об устройстве
		/// </summary>
		public DeviceInfo DeviceInfo
		{
			get;
			set;
		}

		/// <summary>
		/// Список версий
		/// </summary>
		public EntityVersionInfo[] Versions
		{
			// Null until assigned; a JSON response without versions leaves it null.
			get;
			set;
		}

        /// <summary>
        /// Синхронизация после сброса до заводских настроек на устройстве
        /// </summary>
        public bool IsInitialExchange
        {
            get;
            set;
        }

		/// <summary>
		/// Обновление документов необходимо выполнить после завершения работы с документами
		/// </summary>
		public bool IsInDocumentProcess
		{
			get;
			set;
		}
	}
}

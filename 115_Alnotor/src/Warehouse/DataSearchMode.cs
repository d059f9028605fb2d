using System;

namespace Alnotor.Warehouse
{
    /// <summary>Метод поиска для ShopData.GetDataSearch, позволяет выбрать, где будет производиться поиск - в данных,
    /// загруженных на мобильное устройство, или в данных, загружаемых по запросу с сервера.</summary>
	[Flags()]
    public enum DataSearchMode
    {
        /// <summary>Поиск в локальном репозитории, загруженном на устройство.</summary>
		/// <remarks>This means we will search in dataset loaded into proxy from the server earlier</remarks>
        Device = 0,

        /// <summary>Поиск записей через запрос к серверу, без использования локального репозитория</summary>
		/// <remarks>This means we will call sever function, or at kind of</remarks>
        Server = 1,

        /// <summary>
        /// Server and Erp are separate bits, so Server | Erp (3) is a valid mix. Device is 0, so
        /// HasFlag(Device) is true for every value; test it by equality.
        /// </summary>
        Erp = 2,
    }
}

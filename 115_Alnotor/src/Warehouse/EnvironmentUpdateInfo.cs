// 115's EnvironmentUpdateInfo, moved here from Environment.cs: 055's copy (EnvironmentObject.cs, same members)
// is the one the model compiles.
using System;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Структура для хранения информации о последнем обновлении и версии ОА
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("2DA9CC52-A365-466d-A1BA-6B2BD6C37332")]
	[System.Runtime.InteropServices.ProgIdAttribute("Alnotor.Warehouse.EnvironmentUpdateInfo")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class EnvironmentUpdateInfo: BusinessObject
	{
		DateTime lastUpdate;
		long version;
		string ownerUserName;
		string ownerUserMachineName;

		/// <summary>
		/// Метод создает экземпляр класса
		/// </summary>
		public EnvironmentUpdateInfo()
		{
		}

        public DateTime LastUpdate
        {
            get { return lastUpdate; }
            set { lastUpdate = value; }
        }

        public long Version
        {
            get { return version; }
            set { version = value; }
        }

        public string OwnerUserName
        {
            get { return ownerUserName; }
            set { ownerUserName = value; }
        }

        public string OwnerUserMachineName
        {
            get { return ownerUserMachineName; }
            set { ownerUserMachineName = value; }
        }

	}
}

/*
 * Holds settings for a server-side collection: a Param string and the names of its id field and
 * sort field. Values are stored as given, with no checks, and all of them default to null.
 */
using Alnotor.DataCollection;
using Alnotor.DataCollection.Common;
using Alnotor.DataCollection.Xml;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	#region ServerCollectionInfo
	/// <summary>
	/// Информация о возвращаемой серверной коллекции
	/// </summary>
	[ComVisible(false)]
	[Guid("05AD4318-B172-4C89-8883-6C4D1DD78B47")]
	[ProgIdAttribute("Alnotor.Warehouse.ServerCollectionInfo")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ServerCollectionInfo
	{
        public string Param { get; set; }

        private string _idFieldName;
        public string IdFieldName { 
            get { return _idFieldName; }
            set { _idFieldName = value; }
        }
        private string _sortFieldName;
        public string SortFieldName
        {
            get { return _sortFieldName; }
            set { _sortFieldName = value; }
        }
	}
	#endregion
}

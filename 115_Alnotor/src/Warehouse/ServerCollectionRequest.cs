/*
 * Describes a request for one portion of a server collection: its settings, a start index, a
 * count, and a last sort value with an array of ids. All are plain auto-properties with no checks,
 * and the numbers default to zero.
 */
using System;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Common;
using Alnotor.DataCollection.Xml;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	#region ServerCollectionRequest
	/// <summary>
	/// Запрос порции серверной коллекции
	/// </summary>
	[ComVisible(false)]	
	[Guid("749ADDA5-1F3D-4FC0-BAE8-1BE6BA042A2C")]
	[ProgIdAttribute("Alnotor.Warehouse.ServerCollectionRequest")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ServerCollectionRequest
	{
		
		public ServerCollectionInfo CollectionInfo { get; set; }

		public int StartIndex { get; set; }

		public int Count { get; set; }

		public object LastSortedValue { get; set; }

		public object[] LastSelectedIdsWithSortedValue { get; set; }
		}
	#endregion
}

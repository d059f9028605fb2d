/*
 * A parameterless connector type labelled for version 8.3, with all behaviour inherited from
 * OneC_ConnectorBase and hidden from COM by ComVisible(false).
 */
using System;
using System.Runtime.InteropServices;

using Alnotor.Warehouse;


namespace Alnotor.Connectivity.OneC
{
	[ProgId("Alnotor.Warehouse.OneC_83_Connector")]
	[Guid("CA8BC1AC-2606-487A-8A8A-B7783FFB7326")]
	[ComVisible(false)]
	[Alnotor.Warehouse.Design.DisplayTypeName("1C Предприятие версия 8.3")]
	public class OneC_83_Connector : OneC_ConnectorBase
	{
		public OneC_83_Connector()
		{
		}
	}
}

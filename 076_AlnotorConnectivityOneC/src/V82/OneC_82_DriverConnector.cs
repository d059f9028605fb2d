/*
 * A driver connector variant labelled for version 8.2 and registered under its own ProgId and
 * Guid. Its settings come entirely from OneC_8_DriverConnectorBase.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity.OneC.V82
{
	[ProgId("Alnotor.Warehouse.OneC_82_DriverConnector")]
	[Guid("739CF54B-8188-44ae-988E-1C28AD4D391B")]
	[Alnotor.Warehouse.Design.DisplayTypeName("1C Предприятие версия 8.2 (Wi-Fi драйвер ТСД)")]
// ReSharper disable once InconsistentNaming
	public class OneC_82_DriverConnector : OneC_8_DriverConnectorBase
	{
		public OneC_82_DriverConnector()
		{
		}
	}
}

/*
 * A driver connector variant labelled for version 8.1 and registered under its own ProgId and
 * Guid. Its settings come entirely from OneC_8_DriverConnectorBase.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity.OneC.V81
{
	[ProgId("Alnotor.Warehouse.OneC_81_DriverConnector")]
	[Guid("BB4E7DE6-F517-4ec1-9F9B-210C13C3196C")]
	[Alnotor.Warehouse.Design.DisplayTypeName("1C Предприятие версия 8.1 (Wi-Fi драйвер ТСД)")]
// ReSharper disable once InconsistentNaming
	public class OneC_81_DriverConnector : OneC_8_DriverConnectorBase
	{
		public OneC_81_DriverConnector()
		{
		}
	}
}

/*
 * A driver connector variant labelled for version 8.3. Unlike the 8.1 and 8.2 variants, it is
 * marked ComVisible(false), so COM cannot see it despite its ProgId and Guid.
 */
using Alnotor.Connectivity.OneC;
using Alnotor.Warehouse.Design;
using System.Runtime.InteropServices;

namespace Alnotor.Connectivity.OneC.V83
{
	[ProgId("Alnotor.Warehouse.OneC_83_DriverConnector")]
	[Guid("0E63A0E8-1FA7-478F-9A8E-28F6304A69BD")]
	[ComVisible(false)]
	[DisplayTypeName("1C Предприятие версия 8.3 (Wi-Fi драйвер ТСД)")]
// ReSharper disable once InconsistentNaming
	public class OneC_83_DriverConnector : OneC_8_DriverConnectorBase
	{
		public OneC_83_DriverConnector()
		{
		}
	}
}

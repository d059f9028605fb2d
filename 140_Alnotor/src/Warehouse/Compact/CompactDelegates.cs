/*
 * Delegate signatures for callbacks: action and action-flow events, the closing of the Wi-Fi
 * printer selection form, Bluetooth discovery for each found device and at completion, and
 * exchange, photo and scan events.
 */
namespace Alnotor.Warehouse.Compact
{
	public delegate void ActionEventHandler(object sender, ActionEventArgs e);

	public delegate void ActionFlowEventHandler(ActionsApplication sender, ActionFlowEventArgs e);

	public delegate void AfterCloseSelectWiFiPrinterForm(SelectWiFiPrinterForm wff);

	public delegate void BluetoothDiscoveryCallback(BluetoothDevice device);

	public delegate void BluetoothDiscoveryCompleteCallback();

	public delegate void ExchangeEventHandler(object sender, ExchangeEventArgs e);

	public delegate void PhotoEventHandler(PhotoArgs e);

	public delegate void ScanEventHandler(ScanArgs e);
}

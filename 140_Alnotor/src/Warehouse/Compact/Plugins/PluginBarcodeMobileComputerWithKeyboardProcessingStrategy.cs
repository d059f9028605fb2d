/*
 * Extends the plugin-scanner device with a caller-supplied delegate that turns each incoming key
 * event into the events actually used. The service name and connection go straight to the base
 * class.
 */
using System;
using System.Collections.Generic;
using Android.Views;

namespace Alnotor.Warehouse.Compact.Plugins
{
	/// <summary> сдк ТСД, в котором только сканер подключается плагином </summary>
	internal class PluginBarcodeMobileComputerWithKeyboardProcessingStrategy : PluginBarcodeMobileComputer,
		IHasKeyboardProcessingStrategy
	{
		private readonly Func<KeyEvent, IEnumerable<KeyEvent>> _strategy;

		public PluginBarcodeMobileComputerWithKeyboardProcessingStrategy(
		 string serviceName, 
		 PluginBarcodeScannerConnection connection, 
		 Func<KeyEvent, IEnumerable<KeyEvent>> strategy)
		 : base(serviceName, connection)
		{
			// The delegate is stored without a null check. It is invoked once for each event
			// passed to GetActualEvents.
			_strategy = strategy;
		}

		public IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
		{
			return _strategy(inputEvent);
		}
	}
}

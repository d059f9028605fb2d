/*
 * Disposable NFC reader contract with state flags, start and stop listening, enable and disable
 * returning bool, and a tag-scanned event.
 */
using System;

namespace Alnotor.Warehouse.Compact
{
	public interface INfcReaderService : IDisposable
	{
		bool IsAvailable { get; }
		bool IsEnabled { get; }
		bool IsListening { get; }

		void StartListening();
		void StopListening();

		bool Enable();
		bool Disable();

		event EventHandler<TagScannedData> OnTagScanned;
	}
}

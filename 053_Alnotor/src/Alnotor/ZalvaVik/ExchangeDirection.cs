using System;

using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik {

	/// <summary>
	/// Exchange direction
	/// </summary>
	[Flags]
	public enum ExchangeDirection {
		/// <summary>
		/// Import
		/// </summary>
		From = 0x1,
		/// <summary>
		/// Export
		/// </summary>
		To = 0x2,
		/// <summary>
		/// Both
		/// </summary>
		Both = From | To
	}
}

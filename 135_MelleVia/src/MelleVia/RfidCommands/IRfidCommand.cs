/*
 * Exposes RFID commands to COM clients through late-bound IDispatch calls, with each member
 * reached by its fixed dispatch id.
 */
using System;
using System.Runtime.InteropServices;

namespace MelleVia.RfidCommands
{
	/// <summary>
	/// The GUID and DispIds form the COM contract, so changing them breaks clients already bound to
	/// those values.
	/// </summary>
	[ComVisible(true)]
	[Guid("124B488D-3BDD-4e2c-B945-3CDDA31DE3B0")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IRfidCommand
	{
		// IRfidCommand

		[DispId(100)]
		int AccessPassword { get; set; }

		[DispId(101)]
		bool ApplyPostFilters(RfidTag tag);

		[DispId(102)]
		RfidChipModel GetMinimalRfidChip(RfidBankId bankId);

		[DispId(103)]
		String Id { get; }

		[DispId(104)]
		void Validate();
	}
}

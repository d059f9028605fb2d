/*
 * Maps one output port of a Symbol RFID3 reader, chosen by Id, to a boolean that reads and writes
 * its live port state.
 */
using MID = Symbol.RFID3;

namespace MelleVia
{
	public class MotorolaRfidGPOInfo : RfidGPOInfo
	{
		#region Private Fields

		private MID.RFIDReader _reader;

		#endregion Private Fields

		#region Public Constructors

		public MotorolaRfidGPOInfo(MID.RFIDReader reader, int nId, bool fEnable)
		{
			_reader = reader;
			this.Id = nId;
			// Goes to the base setter, not the override below.
			base.Enable = fEnable;
		}

		#endregion Public Constructors

		#region Public Properties

		public override bool Enable
		{
			get
			{
				// Any state other than TRUE reads as false.
				return this._reader.Config.GPO[Id].PortState == MID.GPOs.GPO_PORT_STATE.TRUE;
			}
			set
			{
				if (value)
					this._reader.Config.GPO[Id].PortState = MID.GPOs.GPO_PORT_STATE.TRUE;
				else
					this._reader.Config.GPO[Id].PortState = MID.GPOs.GPO_PORT_STATE.FALSE;

			}
		}

		#endregion Public Properties
	}
}

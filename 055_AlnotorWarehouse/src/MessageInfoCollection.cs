using System;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// The messages the message center keeps for users (MessageCenter.ActiveMessages).
	/// </summary>
	public class MessageInfoCollection : ThreadSafeCollection<MessageInfo>
	{
		public MessageInfo FindById(string id)
		{
			foreach (MessageInfo mi in this)
			{
				if (mi.Id == id)
					return mi;
			}
			return null;
		}

		/// <summary>
		/// The messages for the user: those whose appointment list ("a|b|c") names the user, and
		/// those with no appointment, which are for everyone.
		/// </summary>
		public MessageInfoCollection FindByAllAppointments(string userId)
		{
			MessageInfoCollection result = new MessageInfoCollection();
			foreach (MessageInfo mi in this)
			{
				string[] appointments = string.IsNullOrEmpty(mi.Appointment) ? new string[] { "" } : mi.Appointment.Split('|');
				if (Array.IndexOf(appointments, userId) >= 0 || Array.IndexOf(appointments, "") >= 0)
					result.Add(mi);
			}
			return result;
		}
	}
}

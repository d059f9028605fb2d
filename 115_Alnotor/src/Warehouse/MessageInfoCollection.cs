using System;
using System.Collections.Generic;
using MultiLang;
using System.Runtime.InteropServices;
#if !NORMTYPES
using Alnotor.DataCollection;
#endif

namespace Alnotor.Warehouse
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.Collection)]
	public class MessageInfoCollection : BusinessObjectCollection
	{
		public MessageInfoCollection()
		{
		}

		#region Новое в 3.0

		public int Add(MessageInfo m)
		{
			return this.List.Add(m);
		}

		protected override void OnInsert(int index, object value)
		{
			base.OnInsert(index, value);
			MessageInfo message = value as MessageInfo;
			if (FindById(message.Id) != null)
				throw new ArgumentException(TR.Translate("AZ6sxw-216", "MessageInfoCollection already contains element with Id = ") + message.Id.ToString() + ".");
		}

		public MessageInfo FindById(string id)
		{
			if (this.Count == 0) return null;
			foreach (MessageInfo mi in this)
			{
				if (mi.Id == id)
					return mi;
			}
			return null;
		}

		public MessageInfoCollection FindByAppointment(string appointment)
		{
			MessageInfoCollection result = new MessageInfoCollection();
			if (this.Count == 0) return result;
			foreach (MessageInfo mi in this)
			{
				string[] alist = null;
				if (mi.Appointment == null)
					alist = new string[] { "" };
				else
					alist = mi.Appointment.Split(new char[] { '|' });
				foreach (string s in alist)
				{
					if (s == appointment)
					{
						result.Add(mi);
						break;
					}
				}
			}
			return result;
		}

		#endregion
	}

	
}

/*
 * Holds one stored message: its id, appointment string, sender, text, error flag, time added,
 * lifetime, and the user lists it was sent to, read by and delivered to. It offers checks over
 * those lists and a conversion to a Message. GetMessage copies the text fields, the added time and
 * the inherited Fields into a new Message. The appointment, lifetime and user lists are not
 * carried over.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using ICSharpCode.SharpZipLib;
using MultiLang;
using System.Runtime.InteropServices;
using Alnotor.Parsing;

namespace Alnotor.Warehouse
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[Alnotor.DataCollection.EntityType(Alnotor.DataCollection.EntityTypeCode.BusinessObject)]
	public class MessageInfo : Expandable
	{
		string id;
		string appointment;
		string sender = "";
		string text = "";
		bool isError = false;
		public DateTime added = DateTime.MinValue;
		/// <summary>
		/// The default lifetime is seven days, with zero hours, minutes, seconds and milliseconds.
		/// </summary>
		TimeSpan ttl = new TimeSpan(7, 0, 0, 0, 0);

		StringCollection readedBy = new StringCollection();
		StringCollection sendedTo = new StringCollection();

		public MessageInfo()
		{
			// Each new instance gets a fresh GUID string as its id, so ids differ unless Id is
			// assigned later.
			id = Guid.NewGuid().ToString();
		}

		public string Id
		{
			get { return id; }
			set { id = value; }
		}

		public string Appointment
		{
			get { return appointment; }
			set 
			{
				if (appointment != value)
				{
					appointment = value;
				}
			}
		}

		#region Text

		public string Sender
		{
			get { return sender; }
			set { sender = value; }
		}
		public string Text
		{
			get { return text; }
			set { text = value; }
		}
		public bool IsError
		{
			get { return isError; }
			set { isError = value; }
		}

		#endregion

		#region Time

		public DateTime Added
		{
			get { return added; }
			set { added = value; }
		}

		public TimeSpan Ttl
		{
			get { return ttl; }
			set { ttl = value; }
		}

		public StringCollection ReadedBy
		{
			get { return readedBy; }
		}

		public StringCollection SendedTo
		{
			get { return sendedTo; }
		}

		/// <summary>
		/// The users the message has been handed to.
		/// </summary>
		public StringCollection DeliveredTo
		{
			get { return deliveredTo; }
		}
		StringCollection deliveredTo = new StringCollection();

		/// <summary>
		/// Every addressee has read the message.
		/// </summary>
		public bool AllReaded()
		{
			// Returns true when sendedTo is empty. Otherwise each addressee must appear in
			// readedBy, found with IndexOf, so order and extra readers do not matter.
			foreach (string user in sendedTo)
			{
				if (readedBy.IndexOf(user) == -1)
					return false;
			}
			return true;
		}

		/// <summary>
		/// The message has been handed to every addressee.
		/// </summary>
		public bool AllDelivered()
		{
			// Uses the same rule against deliveredTo. With sendedTo holding users A and B and
			// deliveredTo holding only A, the result is false.
			foreach (string user in sendedTo)
			{
				if (deliveredTo.IndexOf(user) == -1)
					return false;
			}
			return true;
		}

		/// <summary>
		/// The message's file name part: its id without characters a file name cannot hold.
		/// </summary>
		public string GetFileName()
		{
			string name = id ?? "";
			// Replaces every character the platform forbids in file names with '_'. A null id
			// yields an empty string.
			foreach (char c in System.IO.Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return name;
		}

		#endregion

		public Message GetMessage()
		{
			var msg = new Message();
			msg.Id = this.id;
			msg.Text = this.text;
			msg.Sender = this.sender;
			msg.IsError = this.isError;
			msg.SendingTime = this.Added;
			// Adds each entry of the inherited Fields to the new message's Fields.
			foreach (FieldValue f in Fields)
				msg.Fields.Add(f);

			return msg;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.Design.SendFileTo
{
	/// <summary>
	/// A mail with attachments handed to the system's mail client through Simple MAPI (mapi32.dll's MAPISendMail,
	/// with the client's own window). In no part; written from its callers (EditorMainForm.MailAll, the tree's and
	/// the logs' "send"): where no MAPI client is installed (no mapi32.dll, as under Mono) they save an archive instead.
	/// </summary>
	public class MAPI
	{
		private readonly List<string> attachments = new List<string>();
		private readonly List<string> recipients = new List<string>();

		private const int MAPI_LOGON_UI = 0x1;
		private const int MAPI_DIALOG = 0x8;
		private const int MAPI_TO = 1;

		public static bool IsMailClientInstalled()
		{
			try
			{
				Marshal.PrelinkAll(typeof(MAPI));
				return true;
			}
			catch (DllNotFoundException)
			{
				return false;
			}
			catch (EntryPointNotFoundException)
			{
				return false;
			}
		}

		public void AddAttachment(string fileName)
		{
			attachments.Add(fileName);
		}

		public void AddRecipientTo(string address)
		{
			if (!string.IsNullOrEmpty(address))
				recipients.Add(address);
		}

		/// <summary>The client's window opens with the mail filled in; the result is MAPI's (0 sent).</summary>
		public int SendMailPopup(string subject, string body)
		{
			MapiMessage message = new MapiMessage { subject = subject, noteText = body };
			int recipientSize = Marshal.SizeOf(typeof(MapiRecipDesc));
			int fileSize = Marshal.SizeOf(typeof(MapiFileDesc));
			message.recips = Marshal.AllocHGlobal(recipientSize * recipients.Count);
			message.files = Marshal.AllocHGlobal(fileSize * attachments.Count);
			try
			{
				for (int i = 0; i < recipients.Count; i++)
					Marshal.StructureToPtr(new MapiRecipDesc { recipClass = MAPI_TO, name = recipients[i], address = "SMTP:" + recipients[i] }, message.recips + i * recipientSize, false);
				for (int i = 0; i < attachments.Count; i++)
					Marshal.StructureToPtr(new MapiFileDesc { position = -1, path = attachments[i], name = System.IO.Path.GetFileName(attachments[i]) }, message.files + i * fileSize, false);
				message.recipCount = recipients.Count;
				message.fileCount = attachments.Count;
				return MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
			}
			finally
			{
				Marshal.FreeHGlobal(message.recips);
				Marshal.FreeHGlobal(message.files);
			}
		}

		[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
		private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiMessage
		{
			public int reserved;
			public string subject;
			public string noteText;
			public string messageType;
			public string dateReceived;
			public string conversationID;
			public int flags;
			public IntPtr originator;
			public int recipCount;
			public IntPtr recips;
			public int fileCount;
			public IntPtr files;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiFileDesc
		{
			public int reserved;
			public int flags;
			public int position;
			public string path;
			public string name;
			public IntPtr type;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiRecipDesc
		{
			public int reserved;
			public int recipClass;
			public string name;
			public string address;
			public int eIDSize;
			public IntPtr entryID;
		}
	}
}

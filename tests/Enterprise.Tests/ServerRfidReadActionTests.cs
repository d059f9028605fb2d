using System.Linq;
using Alnotor.Execution;
using Alnotor.Warehouse;
using Xunit;
using NurApi = NurApiDotNet.NurApi;

namespace Enterprise.Tests
{
	/// <summary>
	/// The server's RFID read step (055's RfidReadAction, a synchronous step of a server operation): its ServerRfidReader
	/// connects to the session's ReaderUri (the Nordic ID driver over its NurApi stand-in, found by MelleVia.Api's
	/// LoadSupportAssemblies), reads, and the step puts the next tag into the session; an error (a transmit power that is no number, a reader URI
	/// no driver knows) takes the error direction with the message in the session, and drops the reader.
	/// </summary>
	public class ServerRfidReadActionTests
	{
		static ActionResult Run(ActionSession session)
		{
			var actions = new ActionCollection { new RfidReadAction { RfidCommand = "READ tagid" } };
			return new SimpleApplication("RFID", actions, session).ExecuteApplication();
		}

		[Fact]
		public void ServerRfidReadStep_PutsTheReadersTagIntoTheSession_AndAnUnknownReaderTakesTheErrorPath()
		{
			const string epc = "30351930644B50C0000003E9";
			lock (NurApi.Field)
			{
				NurApi.Field.Clear();
				NurApi.Field.Add(new NurApi.FieldTag(epc, "E2801105200074AB12340000"));
			}
			try
			{
				var session = new ActionSession();
				session["ReaderUri"] = "NORDICID:usb";
				Assert.Equal(ApplicationState.Normal, Run(session).State);
				var tag = (MelleVia.RfidTag)session["ScannedTag"];
				// Without a reader licence the library may show the tag as a demo tag, its real id's hash kept.
				Assert.True(tag.TagId == epc || tag.TagId == "ДЕМО" && tag.Hash == epc.GetHashCode(), tag.TagId);

				// A transmit power that is no number: the error direction, and the reader is dropped (disconnected).
				session["TransmitPower"] = "high";
				session.Remove("errormessage");
				Assert.Equal(ApplicationState.Normal, Run(session).State);
				Assert.False(string.IsNullOrEmpty(session["errormessage"] as string));

				var failed = new ActionSession();
				failed["ReaderUri"] = "nosuch:xx:COM9";
				Assert.Equal(ApplicationState.Normal, Run(failed).State);
				Assert.False(failed.Contains("ScannedTag"));
				Assert.False(string.IsNullOrEmpty(failed["errormessage"] as string));
			}
			finally
			{
				lock (NurApi.Field)
					NurApi.Field.Clear();
			}
		}
	}
}

using System;
using System.IO;
using Special.Configuration;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's configuration file (070's ConfigurationFile): besides appSettings it reads sections such as
	/// network and style by name in any case (Configuration["network"].GetInt32(...)), and keeps what the client sets in
	/// a section the file lacked.
	/// </summary>
	public class ClientConfigurationTests
	{
		[Fact]
		public void Sections_AreReadInAnyCase_AndANewOneIsSaved()
		{
			string fileName = Path.Combine(Path.GetTempPath(), "ClientConfigurationTests_" + Guid.NewGuid().ToString("N") + ".config");
			File.WriteAllText(fileName, "<configuration><appSettings><add key=\"autologin\" value=\"u1\" /></appSettings>" +
				"<network><add key=\"checkConnectionInterval\" value=\"30\" /><add key=\"manualSync\" value=\"true\" /></network></configuration>");
			try
			{
				var configuration = new ConfigurationFile(fileName);
				Assert.Equal(30, configuration["Network"].GetInt32("checkConnectionInterval"));
				Assert.True(configuration["network"].GetBoolean("manualSync"));
				Assert.Equal("", configuration["style"]["ActionsLeftRightPadding"]);

				configuration["camera"]["flashState"] = "1";
				configuration.SaveDocument();

				var reloaded = new ConfigurationFile(fileName);
				Assert.Equal("1", reloaded["camera"]["flashState"]);
				Assert.Equal("u1", reloaded.AppSettings["autologin"]);
				Assert.Equal(30, reloaded["network"].GetInt32("checkConnectionInterval"));
			}
			finally
			{
				File.Delete(fileName);
			}
		}
	}
}

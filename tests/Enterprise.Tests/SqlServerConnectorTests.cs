using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using Alnotor.Connectivity;
using Alnotor.Licensing;
using Alnotor.Warehouse;
using Xunit;
using DcXmlSerializer = Alnotor.DataCollection.Xml.XmlSerializer;

namespace Enterprise.Tests
{
    /// <summary>
    /// 118's SQL Server connector as the data server takes its add-ins: the "*.connectivity.*.dll" files of its bin
    /// folder loaded by name and their IConnector types registered with the serializer that reads the saved connector
    /// settings. No SQL Server runs here: the settings point at a loopback port nothing listens on.
    /// </summary>
    public class SqlServerConnectorTests
    {
        internal static DcXmlSerializer ServerSerializerWithAddIns()
        {
            var serializer = new DcXmlSerializer();
            WarehouseModelReference.FillSerializer(serializer);
            foreach (string file in Directory.GetFiles(ProgramRunner.OutDir, "*.dll").Where(f => f.ToLower().Contains(".connectivity.")))
                foreach (Type type in Assembly.Load(AssemblyName.GetAssemblyName(file)).GetTypes().Where(t => typeof(IConnector).IsAssignableFrom(t)))
                    serializer.TypeProvider.Add(type);
            return serializer;
        }

        private const string Settings =
            "<ConnectorCollection count=\"1\"><SqlServerConnector id=\"mssql\" enabled=\"True\" dataSource=\"127.0.0.1,1\" " +
            "integratedSecurity=\"False\" userId=\"store\" password=\"secret\" initialCatalog=\"Shop\" timeout=\"20000\">" +
            "<MappingTables count=\"1\"><TableMapping nameMS=\"Cells\" nameExt=\"dbo.Cells\" sQLTemplate=\"select * from dbo.Cells\" />" +
            "</MappingTables></SqlServerConnector></ConnectorCollection>";

        // TableMapping, the settings' nested element, is found by its short name among the loaded assemblies, as in the
        // server's process; another test's EntityFramework has a type of that name: the test runs in a fresh domain.
        [Fact]
        public void SettingsReadAndAnUnreachableServerTakesTheErrorPaths()
        {
            SchedulerTests.InFreshDomain(nameof(SettingsAndUnreachableServer), typeof(SqlServerConnectorTests));
        }

        static void SettingsAndUnreachableServer()
        {
            var connectors = (ConnectorCollection)ServerSerializerWithAddIns().Deserialize(Settings);
            dynamic mssql = connectors.FindById("mssql");
            var connection = new SqlConnectionStringBuilder((string)mssql.ConnectionString);
            Assert.Equal("127.0.0.1,1", connection.DataSource);
            Assert.Equal("Shop", connection.InitialCatalog);
            Assert.False(connection.IntegratedSecurity);
            Assert.Equal("store", connection.UserID);
            Assert.Equal("secret", connection.Password);
            Assert.Equal("select * from dbo.Cells", (string)mssql.MappingTables[0].SQLTemplate);

            // A call by name builds its command (parameters typed from their values), opens the connection, and the
            // failure comes back to the caller.
            var manager = new ConnectivityManager();
            manager.Connectors.Add((IConnectivityBase)mssql);
            var query = new InvokeArgs();
            query["query"] = "select count(*) from dbo.Cells where Zone = @zone";
            query["zone"] = "A";
            Assert.Throws<SqlException>(() => manager.InvokeMethod("mssql:scalar", new object[] { query }));
        }

        /// <summary>The licence must name "mssql" with remote calls allowed; each refusal says which is missing.</summary>
        [Fact]
        public void LicenceWithoutRemoteMsSqlCallsRefusesTheConnector()
        {
            IConnectivityBase mssql = (IConnectivityBase)((ConnectorCollection)ServerSerializerWithAddIns().Deserialize(Settings)).FindById("mssql");

            Assert.True(mssql.IsLicenseLimitationsCheckRequired());
            var none = Assert.Throws<LicensingException>(() => mssql.CheckLicenseLimitations(new List<LicenseExternalSystem> { new LicenseExternalSystem { Type = "axapta", RemoteCallsEnabled = true } }));
            Assert.Contains("работу с MS SQL Server", none.Message);
            var local = Assert.Throws<LicensingException>(() => mssql.CheckLicenseLimitations(new List<LicenseExternalSystem> { new LicenseExternalSystem { Type = "MSSQL" } }));
            Assert.Contains("внешние вызовы", local.Message);
            mssql.CheckLicenseLimitations(new List<LicenseExternalSystem> { new LicenseExternalSystem { Type = "mssql", RemoteCallsEnabled = true } });
        }
    }
}

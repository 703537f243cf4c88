/*
 * Tests the Service against a fresh shared in-memory SQLite table built from
 * tblPassModuleConfig.sql. Rows name this test assembly as the connector, so the Service creates
 * RecordingConnector, which keeps its setup and request in static fields for the asserts. The
 * tests cover the passes handed back, settings parsing, language labels, error messages and
 * always-e-mailed filtering.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calrevel.Data;
using Calrevel.PassManagement.Contracts;
using Calrevel.PassManagement.OrderContent;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Calrevel.PassManagement.Tests
{
    /// <summary>
    /// The connector that the test rows name; the Service creates it, so it keeps what it got in
    /// static fields.
    /// </summary>
    public class RecordingConnector : IPassConnector
    {
        /// <summary>
        /// Static fields last across tests; each test that reads them first calls the Service,
        /// which sets them again.
        /// </summary>
        public static ConnectorSetupRequest Setup;
        public static ConnectorPassRequest Request;
        /// <summary>
        /// One fixed list, so a test can check with Assert.Same that the Service returns it as it
        /// is.
        /// </summary>
        public static readonly List<Pass> Passes = new List<Pass> { new Pass("Model", "txt", new byte[] { 1 }) };

        public void SetupConnector(ConnectorSetupRequest request)
        {
            Setup = request;
        }

        public ConnectorPassResponse GetPasses(ConnectorPassRequest request)
        {
            Request = request;
            return new ConnectorPassResponse { Passes = Passes };
        }
    }

    public class ServiceTests : IDisposable
    {
        const string TestAssembly = "Calrevel.PassManagement.Tests";

        readonly SqliteConnection _database;
        readonly Service _service;

        public ServiceTests()
        {
            // A GUID name gives each test its own database, since xUnit builds a new class
            // instance per test. Cache=Shared lets the DCEngine's connections reach it.
            string connectionString = "Data Source=" + Guid.NewGuid() + ";Mode=Memory;Cache=Shared";
            _database = new SqliteConnection(connectionString);
            // Keeps the memory database alive until Dispose closes it.
            _database.Open();
            Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "tblPassModuleConfig.sql")));
            _service = new Service(new DCEngine(connectionString));
        }

        public void Dispose()
        {
            _database.Dispose();
        }

        void Execute(string sql)
        {
            SqliteCommand command = _database.CreateCommand();
            command.CommandText = sql;
            command.ExecuteNonQuery();
        }

        void AddRow(string passType, string assemblyName, string alwaysEmail, string status)
        {
            SqliteCommand command = _database.CreateCommand();
            // Service settings "PassModel=a=b||Size=2" split on "||" into pairs and on the first
            // '=' into key and value, giving PassModel "a=b" and Size "2".
            command.CommandText = "insert into tblPassModuleConfig values (@type, @assembly, 'PassModel=a=b||Size=2', 'FileExtention=txt', @email, @status)";
            command.Parameters.AddWithValue("@type", passType);
            command.Parameters.AddWithValue("@assembly", assemblyName);
            command.Parameters.AddWithValue("@email", alwaysEmail);
            command.Parameters.AddWithValue("@status", status);
            command.ExecuteNonQuery();
        }

        [Theory]
        [InlineData(false, "Transport")]
        [InlineData(true, "Verkehr")]
        public void PassesComeFromTheConfiguredConnector(bool useAltlang, string transportLabel)
        {
            // Active row of type Rec whose assembly holds RecordingConnector.
            AddRow("Rec", TestAssembly, "N", "A");
            Order order = new Order();

            IEnumerable<Pass> passes = _service.GetEventPassesForSelectedModel("Rec", order, useAltlang);

            // The connector's own list comes back, not a copy.
            Assert.Same(RecordingConnector.Passes, passes);
            Assert.Same(order, RecordingConnector.Request.CustomerOrder);
            Assert.Equal(new[] { "PassModel", "Size" }, RecordingConnector.Setup.ServiceSettings.AllKeys);
            Assert.Equal("a=b", RecordingConnector.Setup.ServiceSettings["PassModel"]);
            Assert.Equal("txt", RecordingConnector.Setup.ControlSettings["FileExtention"]);
            // The alternate language changes the Transport label to "Verkehr". PassDescription
            // reads "Your Movie Tickets" in both cases.
            Assert.Equal(transportLabel, RecordingConnector.Request.LangElements["Transport"]);
            Assert.Equal("Your Movie Tickets", RecordingConnector.Request.LangElements["PassDescription"]);
        }

        /// <summary>
        /// An inactive row and a row of another type both give "no record". Naming
        /// Calrevel.PassManagement as the assembly gives the assembly message.
        /// </summary>
        [Theory]
        [InlineData("Rec", TestAssembly, "I", "Could not find a record")]
        [InlineData("Other", TestAssembly, "A", "Could not find a record")]
        [InlineData("Rec", "Calrevel.PassManagement", "A", "Could not find an assembly")]
        public void UnusableTypesThrow(string passType, string assemblyName, string status, string message)
        {
            AddRow(passType, assemblyName, "N", status);

            ApplicationException ex = Assert.Throws<ApplicationException>(() => _service.GetEventPassesForSelectedModel("Rec", new Order(), false));
            // StartsWith, since the message goes on past this text.
            Assert.StartsWith(message, ex.Message);
        }

        [Fact]
        public void FailedQueriesThrow()
        {
            // With the table gone the query fails, and both Service calls turn that into
            // ApplicationException.
            Execute("drop table tblPassModuleConfig");

            Assert.Throws<ApplicationException>(() => _service.GetEventPassesForSelectedModel("Rec", new Order(), false));
            Assert.Throws<ApplicationException>(() => _service.GetAlwaysEmailedPassTypes());
        }

        [Fact]
        public void OnlyActiveRowsFlaggedYAreAlwaysEmailed()
        {
            // An empty table gives an empty list, not an exception.
            Assert.Empty(_service.GetAlwaysEmailedPassTypes());

            AddRow("Text", TestAssembly, "Y", "A");
            AddRow("Wallet", TestAssembly, "Y", "I");
            AddRow("Print", TestAssembly, "N", "A");

            // Wallet is flagged Y but inactive, and Print is active but flagged N, so only Text is
            // left.
            Assert.Equal(new[] { "Text" }, _service.GetAlwaysEmailedPassTypes());
        }
    }
}

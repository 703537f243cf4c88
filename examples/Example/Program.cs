/*
 * Runs one order through the pass service against a small in-memory configuration table and prints
 * what comes back. It reads the pass type and the alternate-language flag from the arguments, then
 * builds the table and two rows on a shared SQLite database. It builds an order of two sessions at
 * one cinema, asks the Service for that type's passes and prints each one as text. It ends with
 * the always-e-mailed types. An ApplicationException from the service becomes exit code 1.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Calrevel.Data;
using Calrevel.PassManagement;
using Calrevel.PassManagement.Contracts;
using Calrevel.PassManagement.OrderContent;
using Microsoft.Data.Sqlite;

// Usage: Example [passType] [--alt]
bool useAltlang = args.Contains("--alt");
// The first argument other than --alt is the pass type, so "Example --alt Wallet" gives Wallet
// with useAltlang true, and no arguments give Text.
string passType = args.FirstOrDefault(a => a != "--alt") ?? "Text";

// A new database in memory; it lives while this connection is open.
string connectionString = "Data Source=Example;Mode=Memory;Cache=Shared";
using SqliteConnection database = new SqliteConnection(connectionString);
// The DCEngine is given the same connection string and reaches this database only while this
// connection stays open.
database.Open();
SqliteCommand command = database.CreateCommand();
command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "tblPassModuleConfig.sql"));
command.ExecuteNonQuery();

// Columns in order: pass type, connector assembly, service settings, control settings,
// always-email flag (fixed 'Y') and status.
command.CommandText = "insert into tblPassModuleConfig values (@type, @assembly, @service, @control, 'Y', @status)";
command.Parameters.AddWithValue("@type", "Text");
command.Parameters.AddWithValue("@assembly", "TextPassConnector");
command.Parameters.AddWithValue("@service", "PassModel=TextTicket");
command.Parameters.AddWithValue("@control", "FileExtention=txt");
command.Parameters.AddWithValue("@status", "A");
command.ExecuteNonQuery();
// The same parameters are reused, so the Wallet row keeps the Text row's settings and changes only
// type, assembly and status.
command.Parameters["@type"].Value = "Wallet";
command.Parameters["@assembly"].Value = "WalletPassConnector";
command.Parameters["@status"].Value = "I";
command.ExecuteNonQuery();

Cinema cinema = new Cinema
{
    Name = "Riverside",
    Address = "12 Quay Street",
    ParkingInstructions = "Car park level 2",
    TransportInstructions = "Bus 4 to Quay Street",
};
Order order = new Order { BookingID = "BK1042", CustomerName = "Sam Lee" };
// Seats are given out of order; the seat formatting sorts them into "Stalls B3-5, B9".
order.AddSession(new Session
{
    SessionId = "S1",
    FilmName = "The Long Night",
    SessionRealShow = new DateTime(2026, 12, 18, 19, 30, 0),
    SessionScreenName = "Screen 3",
    CinemaLocation = cinema,
    AllocatedSeating = true,
    Tickets = new[]
    {
        new SessionTicket("Adult", "Stalls", "B", 5),
        new SessionTicket("Adult", "Stalls", "B", 3),
        new SessionTicket("Child", "Stalls", "B", 4),
        new SessionTicket("Adult", "Stalls", "B", 9),
    },
});
order.AddSession(new Session
{
    SessionId = "S2",
    FilmName = "Harbour Lights",
    SessionRealShow = new DateTime(2026, 12, 19, 14, 0, 0),
    SessionScreenName = "Screen 1",
    CinemaLocation = cinema,
    AllocatedSeating = true,
    Tickets = new[]
    {
        new SessionTicket("Senior", "Circle", "A", 1),
        new SessionTicket("Senior", "Circle", "A", 2),
    },
});

Service service = new Service(new DCEngine(connectionString));
try
{
    foreach (Pass pass in service.GetEventPassesForSelectedModel(passType, order, useAltlang))
    {
        Console.WriteLine("== " + pass.FileName + "." + pass.FileExtention + " (" + pass.PassModel + ")");
        // The package bytes are decoded as UTF-8; Write, not WriteLine, since the text already
        // ends in a line break.
        Console.Write(Encoding.UTF8.GetString(pass.GetPackage()));
    }
}
catch (ApplicationException ex)
{
    Console.WriteLine(ex.Message);
    return 1;
}
// Prints "Always e-mailed: Text", because only the Text row is both active and flagged Y.
Console.WriteLine("Always e-mailed: " + string.Join(", ", service.GetAlwaysEmailedPassTypes()));
return 0;

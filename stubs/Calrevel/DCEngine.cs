// Stand-in for Calrevel.Data.DCEngine, the maker's SQL Server data engine: runs the SQL on SQLite
// through Microsoft.Data.Sqlite. Only the members the library calls are here.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Calrevel.Data
{
    public class DCEngine
    {
        // SQLite has no "select top N": a leading one becomes a trailing "limit N".
        static readonly Regex SelectTop = new Regex(@"^\s*select\s+top\s+(\d+)\s+(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        readonly string _connectionString;

        public DCEngine(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// The value as a SQL string literal, inner quotes doubled.
        /// </summary>
        public static string SQLServerStr(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Runs the query and hands back its rows in a new list. On failure the error goes to
        /// standard error, the engine's log, and false is returned.
        /// </summary>
        public bool GetList(string sql, ref DCList list)
        {
            try
            {
                using (SqliteConnection connection = new SqliteConnection(_connectionString))
                {
                    connection.Open();
                    SqliteCommand command = connection.CreateCommand();
                    command.CommandText = SelectTop.Replace(sql, "select $2 limit $1");

                    List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Dictionary<string, object> row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                            for (int i = 0; i < reader.FieldCount; i++)
                                row[reader.GetName(i)] = reader.GetValue(i);
                            rows.Add(row);
                        }
                    }
                    list = new DCList(rows);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("DCEngine: " + ex.Message);
                return false;
            }
        }
    }
}

// A plain stand-in for the COM component's database: one SQLite database in memory for the
// process, shared by the stand-in's engines, controllers, items and history.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace CaoSQLStandIn
{
    internal static class StandInDatabase
    {
        private static readonly SqliteConnection connection = Open();

        /// <summary>
        /// The tables that snapshots wrote, in the order of their first snapshot.
        /// </summary>
        internal static readonly List<string> SnapshotTables = new List<string>();

        private static SqliteConnection Open()
        {
            SqliteConnection opened = new SqliteConnection("Data Source=:memory:");
            opened.Open();
            return opened;
        }

        /// <summary>
        /// Runs the text with the values bound in order to its parameters. The rows come back as
        /// object[] of object[]; a statement that returns no rows gives the count of changed rows.
        /// </summary>
        internal static object Execute(string text, params object[] values)
        {
            lock (connection)
            {
                using (SqliteCommand command = new SqliteCommand(text, connection))
                {
                    foreach (object value in values)
                    {
                        command.Parameters.Add(new SqliteParameter { Value = value });
                    }
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.FieldCount == 0)
                        {
                            return reader.RecordsAffected;
                        }
                        List<object> rows = new List<object>();
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                        return rows.ToArray();
                    }
                }
            }
        }

        internal static string Quote(string table)
        {
            return "\"" + table.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Writes a row for every element of an item into the table named after its controller.
        /// </summary>
        internal static void WriteSnapshot(string table, string item, IDictionary<(int, int, int), object> elements, int snapshot)
        {
            lock (connection)
            {
                Execute("CREATE TABLE IF NOT EXISTS " + Quote(table) + " (Item TEXT, Index1 INTEGER, Index2 INTEGER, Index3 INTEGER, Value, Snapshot INTEGER)");
                if (!SnapshotTables.Contains(table))
                {
                    SnapshotTables.Add(table);
                }
                foreach (KeyValuePair<(int, int, int), object> element in elements)
                {
                    Execute("INSERT INTO " + Quote(table) + " VALUES (?, ?, ?, ?, ?, ?)", item, element.Key.Item1, element.Key.Item2, element.Key.Item3, element.Value, snapshot);
                }
            }
        }
    }
}

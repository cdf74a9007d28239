using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;
using Npgsql;
using Xunit;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: Evrenia.MM.Tests.NoneRows]

namespace Evrenia.MM.Tests
{
    /// <summary>
    /// Rows for the tests, written with plain SQL into the database of the settings file, and the
    /// login the start would use.
    /// </summary>
    static class TestDatabase
    {
        public static void Execute(string Sql, params object[] Values)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(FrameworkSettings.ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(Sql, connection))
            {
                foreach (object value in Values)
                {
                    command.Parameters.Add(new NpgsqlParameter { Value = value });
                }
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The rows the query reads, each its values joined by a space.
        /// </summary>
        public static List<string> Rows(string Sql, params object[] Values)
        {
            List<string> rows = new List<string>();
            using (NpgsqlConnection connection = new NpgsqlConnection(FrameworkSettings.ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(Sql, connection))
            {
                foreach (object value in Values)
                {
                    command.Parameters.Add(new NpgsqlParameter { Value = value });
                }
                connection.Open();
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(string.Join(" ", Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? "null" : System.Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture))));
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// The first column of the first row of the query (null where it gives none).
        /// </summary>
        public static object Scalar(string Sql, params object[] Values)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(FrameworkSettings.ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(Sql, connection))
            {
                foreach (object value in Values)
                {
                    command.Parameters.Add(new NpgsqlParameter { Value = value });
                }
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public static LoginDTO Login()
        {
            return FrameworkSettings.Settings["Login"].ToObject<LoginDTO>();
        }
    }

    /// <summary>
    /// Puts back, after each test, the "none" (-1) rows of db/none.sql that it removed (a test that
    /// empties a table takes its none row with it), so that the next test finds them as a fresh
    /// database holds them.
    /// </summary>
    public class NoneRowsAttribute : BeforeAfterTestAttribute
    {
        static readonly string Rows = string.Join("\n", File.ReadAllLines(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "none.sql"))
            .Where(l => l.StartsWith("INSERT INTO ")).Select(l => l.Contains(" ON CONFLICT ") ? l : l.TrimEnd(';') + " ON CONFLICT DO NOTHING;"));

        public override void After(MethodInfo methodUnderTest)
        {
            TestDatabase.Execute(Rows);
        }
    }
}

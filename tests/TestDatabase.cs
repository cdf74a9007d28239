using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Login;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
}

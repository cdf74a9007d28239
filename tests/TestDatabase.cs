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

using System;
using Evrenia.FrameworkDAL.DTO.Login;
using Npgsql;

namespace Evrenia.FrameworkDAL.Connection
{
    /// <summary>
    /// A plain database connection, outside any NHibernate session, for statements that must run
    /// on their own (creating and dropping work tables); each call opens, runs and closes.
    /// </summary>
    public class ApplicationConnection
    {
        /// <summary>
        /// Runs the SQL on its own connection, from the connection string of the settings;
        /// returns the rows affected.
        /// </summary>
        public int Executequery(string Sql, LoginDTO LoginDTO)
        {
            int databaseType = LoginDTO == null ? FrameworkSettings.DatabaseType : LoginDTO.DatabaseType;
            if (databaseType != (int)DataBaseType.PostgreSQL)
            {
                throw new NotSupportedException("Database type " + databaseType + " is not set up; only 2 (PostgreSQL) is.");
            }
            try
            {
                using (NpgsqlConnection connection = new NpgsqlConnection(FrameworkSettings.ConnectionString))
                using (NpgsqlCommand command = new NpgsqlCommand(Sql, connection))
                {
                    connection.Open();
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

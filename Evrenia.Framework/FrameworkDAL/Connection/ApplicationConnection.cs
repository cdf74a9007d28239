using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.ServerConfig;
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

        /// <summary>
        /// Runs an insert on its own connection and returns the id it made: the statement's
        /// RETURNING column (an Oracle "RETURNING X INTO :id" is run as "RETURNING X").
        /// </summary>
        public int ExecutequeryForEventLog(string Sql, LoginDTO LoginDTO)
        {
            CheckPostgreSQL(LoginDTO);
            string sql = System.Text.RegularExpressions.Regex.Replace(Sql, @"\s+INTO\s+:\w+\s*$", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            try
            {
                using (NpgsqlConnection connection = new NpgsqlConnection(FrameworkSettings.ConnectionString))
                using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
                {
                    connection.Open();
                    object id = command.ExecuteScalar();
                    return id == null || id is DBNull ? 0 : Convert.ToInt32(id);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>The names of the columns the select returns, in order.</summary>
        public ArrayList GetTableSchema(string Sql, LoginDTO LoginDTO)
        {
            CheckPostgreSQL(LoginDTO);
            try
            {
                ArrayList columns = new ArrayList();
                using (NpgsqlConnection connection = new NpgsqlConnection(FrameworkSettings.ConnectionString))
                using (NpgsqlCommand command = new NpgsqlCommand(Sql, connection))
                {
                    connection.Open();
                    using (NpgsqlDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly))
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            columns.Add(reader.GetName(i));
                        }
                    }
                }
                return columns;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>The rows of the select as a table.</summary>
        public DataTable GetRecord(string Sql, LoginDTO LoginDTO)
        {
            CheckPostgreSQL(LoginDTO);
            try
            {
                DataTable table = new DataTable();
                using (NpgsqlConnection connection = new NpgsqlConnection(FrameworkSettings.ConnectionString))
                using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(Sql, connection))
                {
                    adapter.Fill(table);
                }
                return table;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>Runs a select on its own connection; each row becomes a T by column alias.</summary>
        public List<T> ExecuteSelectQueryPostGre<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, bool LogMode = false)
        {
            CheckPostgreSQL(LoginDTO);
            try
            {
                List<T> rows = new List<T>();
                DataTable table = GetRecord(Sql, LoginDTO);
                int first = Math.Max(FirstNumber, 0);
                int last = MaxResult > 0 ? Math.Min(table.Rows.Count, first + MaxResult) : table.Rows.Count;
                for (int r = first; r < last; r++)
                {
                    T row = Activator.CreateInstance<T>();
                    foreach (DataColumn column in table.Columns)
                    {
                        PropertyInfo property = typeof(T).GetProperty(column.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        object value = table.Rows[r][column];
                        if (property != null && property.CanWrite && !(value is DBNull))
                        {
                            Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                            property.SetValue(row, Convert.ChangeType(value, target));
                        }
                    }
                    rows.Add(row);
                }
                return rows;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>As ExecuteSelectQueryPostGre; the database of the settings answers.</summary>
        public List<T> ExecuteSelectQuerySql<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, bool LogMode = false)
        {
            return ExecuteSelectQueryPostGre<T>(Sql, LoginDTO, FirstNumber, MaxResult, LogMode);
        }

        /// <summary>As ExecuteSelectQueryPostGre; the database of the settings answers.</summary>
        public List<T> ExecuteSelectQueryOracle<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, bool LogMode = false)
        {
            return ExecuteSelectQueryPostGre<T>(Sql, LoginDTO, FirstNumber, MaxResult, LogMode);
        }

        /// <summary>The server and sign-in of the login's database, from the connection string of the settings.</summary>
        public ServerConfigDTO MakeDBConnection(LoginDTO LoginDTO)
        {
            ServerConfigDTO serverConfigDTO = DatabaseConnectionObject(LoginDTO == null ? null : LoginDTO.DatabaseName);
            if (LoginDTO != null)
            {
                serverConfigDTO.ServerId = LoginDTO.ServerId;
                serverConfigDTO.ServerConfigId = LoginDTO.ServerConfigId;
            }
            return serverConfigDTO;
        }

        /// <summary>
        /// The server and sign-in of the named database: the connection string of the settings,
        /// for that database where a name is given.
        /// </summary>
        public ServerConfigDTO DatabaseConnectionObject(string ConnectionName)
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(FrameworkSettings.ConnectionString);
            ServerConfigDTO serverConfigDTO = new ServerConfigDTO();
            serverConfigDTO.ServerIP = builder.Host;
            serverConfigDTO.ServerName = builder.Host;
            serverConfigDTO.DatabasePort = builder.Port;
            serverConfigDTO.DatabaseName = string.IsNullOrEmpty(ConnectionName) ? builder.Database : ConnectionName;
            serverConfigDTO.DatabaseUserId = builder.Username;
            serverConfigDTO.DatabasePassword = builder.Password;
            serverConfigDTO.DbType = FrameworkSettings.DatabaseType;
            return serverConfigDTO;
        }

        /// <summary>The connection string of a server for its database type (0 MS SQL, 1 Oracle, 2 PostgreSQL).</summary>
        public string FormConnectionString(string ServerIP, int DbType, string DatabaseName, string DatabaseUserId, string DatabasePassword, int DatabasePort, string ServerName = "")
        {
            switch (DbType)
            {
                case (int)DataBaseType.PostgreSQL:
                    return new NpgsqlConnectionStringBuilder { Host = ServerIP, Port = DatabasePort, Database = DatabaseName, Username = DatabaseUserId, Password = DatabasePassword }.ConnectionString;
                case (int)DataBaseType.ORACLE:
                    return "Data Source=" + ServerIP + ":" + DatabasePort + "/" + (string.IsNullOrEmpty(ServerName) ? DatabaseName : ServerName) + ";User Id=" + DatabaseUserId + ";Password=" + DatabasePassword + ";";
                default:
                    return "Data Source=" + ServerIP + (DatabasePort > 0 ? "," + DatabasePort : "") + ";Initial Catalog=" + DatabaseName + ";User ID=" + DatabaseUserId + ";Password=" + DatabasePassword + ";";
            }
        }

        /// <summary>An OLE DB connection string that reads the CSV files of the file's folder as tables.</summary>
        public string CsvConnection(string FilePath)
        {
            return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + System.IO.Path.GetDirectoryName(FilePath) + ";Extended Properties=\"text;HDR=Yes;FMT=Delimited\"";
        }

        static void CheckPostgreSQL(LoginDTO LoginDTO)
        {
            int databaseType = LoginDTO == null ? FrameworkSettings.DatabaseType : LoginDTO.DatabaseType;
            if (databaseType != (int)DataBaseType.PostgreSQL)
            {
                throw new NotSupportedException("Database type " + databaseType + " is not set up; only 2 (PostgreSQL) is.");
            }
        }
    }
}

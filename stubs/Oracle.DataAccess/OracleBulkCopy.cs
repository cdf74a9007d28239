// Stand-in for Oracle's Oracle.DataAccess.Client, which NuGet does not serve here.
// Only what the MM code calls: OracleBulkCopy with DestinationTableName, BatchSize, ColumnMappings.Add,
// WriteToServer(DataTable) and Close. These sit in the Oracle branches (LoginDTO.DatabaseType for Oracle);
// this installation runs PostgreSQL (DatabaseType 2), so writing fails plainly if such a branch is reached.
using System;
using System.Collections.Generic;
using System.Data;

namespace Oracle.DataAccess.Client
{
    /// <summary>Bulk load of a DataTable into an Oracle table: not available here.</summary>
    public class OracleBulkCopy : IDisposable
    {
        public OracleBulkCopy(string connectionString)
        {
            ColumnMappings = new OracleBulkCopyColumnMappingCollection();
        }

        public string DestinationTableName { get; set; }
        public int BatchSize { get; set; }
        public OracleBulkCopyColumnMappingCollection ColumnMappings { get; private set; }

        public void WriteToServer(DataTable table)
        {
            throw new NotSupportedException("Oracle is not available on this installation (no Oracle client): cannot bulk load " + DestinationTableName + ". Use DatabaseType 2 (PostgreSQL).");
        }

        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>Source column to destination column pairs of a bulk load.</summary>
    public class OracleBulkCopyColumnMappingCollection : List<KeyValuePair<string, string>>
    {
        public void Add(string sourceColumn, string destinationColumn)
        {
            Add(new KeyValuePair<string, string>(sourceColumn, destinationColumn));
        }
    }
}

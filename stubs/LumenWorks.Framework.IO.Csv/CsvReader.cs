// Stand-in for the LumenWorks CSV reader (LumenWorks.Framework.IO.Csv), which NuGet does not serve here.
// Only what the MM code calls: new CsvReader(textReader, hasHeaders), GetFieldHeaders(), FieldCount,
// ReadNextRecord(), this[int] and Dispose(). The parsing itself is handed on to the CsvHelper package;
// as in LumenWorks, unquoted fields are trimmed and empty lines are skipped.
using System;
using System.Globalization;
using System.IO;
using CsvHelper;
using CsvHelper.Configuration;

namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>Reads a CSV text one record at a time; fields are read by index.</summary>
    public class CsvReader : IDisposable
    {
        readonly CsvParser parser;
        readonly bool hasHeaders;
        bool started;
        string[] headers = new string[0];
        string[] pending;
        string[] record;

        public CsvReader(TextReader reader, bool hasHeaders)
        {
            parser = new CsvParser(reader, new CsvConfiguration(CultureInfo.InvariantCulture) { TrimOptions = TrimOptions.Trim });
            this.hasHeaders = hasHeaders;
        }

        /// <summary>Reads the first record: the headers, or (without headers) the first data record, kept for ReadNextRecord.</summary>
        void Start()
        {
            if (started)
                return;
            started = true;
            if (parser.Read())
            {
                if (hasHeaders)
                    headers = parser.Record;
                else
                    pending = parser.Record;
            }
        }

        /// <summary>The field names of the header record (empty without headers).</summary>
        public string[] GetFieldHeaders()
        {
            Start();
            return headers;
        }

        /// <summary>The number of fields, taken from the first record of the text.</summary>
        public int FieldCount
        {
            get
            {
                Start();
                return hasHeaders ? headers.Length : (pending ?? record ?? new string[0]).Length;
            }
        }

        /// <summary>Moves to the next data record; false at the end of the text.</summary>
        public bool ReadNextRecord()
        {
            Start();
            if (pending != null)
            {
                record = pending;
                pending = null;
                return true;
            }
            record = parser.Read() ? parser.Record : null;
            return record != null;
        }

        /// <summary>The field at the index in the current record.</summary>
        public string this[int field]
        {
            get
            {
                if (record == null)
                    throw new InvalidOperationException("No current record: call ReadNextRecord first.");
                if (field < 0 || field >= record.Length)
                    throw new ArgumentOutOfRangeException("field", field, "The record has " + record.Length + " fields.");
                return record[field];
            }
        }

        public void Dispose()
        {
            parser.Dispose();
        }
    }
}

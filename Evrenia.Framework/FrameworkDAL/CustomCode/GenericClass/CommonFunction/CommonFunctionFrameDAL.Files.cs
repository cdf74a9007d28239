using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Evrenia.FrameworkDAL.DTO.Login;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction
{
    /// <summary>
    /// Files and CSV text.
    /// </summary>
    public partial class CommonFunctionFrameDAL
    {
        /// <summary>
        /// The whole text of the file; a '\' in the path is taken as the folder separator.
        /// </summary>
        public string GetStringFromFile(string FilePath)
        {
            return File.ReadAllText(LocalPath(FilePath));
        }

        /// <summary>
        /// Writes the text to the file, replacing it, and creates its folder where missing.
        /// </summary>
        public void WriteJosnToFile(string Text, string FilePath)
        {
            string path = LocalPath(FilePath);
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllText(path, Text ?? "");
        }

        /// <summary>
        /// Copies the file, replacing the target, and creates the target folder where missing.
        /// </summary>
        public void CopyFile(string SourcePath, string TargetPath)
        {
            string target = LocalPath(TargetPath);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(target)));
            File.Copy(LocalPath(SourcePath), target, true);
        }

        /// <summary>
        /// The list as CSV (one column per property, a header line first) written to the file.
        /// </summary>
        public void WriteCSV<T>(IEnumerable<T> List, string FilePath)
        {
            WriteJosnToFile(ListToCsv(List, null), FilePath);
        }

        public string ListToCsv<T>(IEnumerable<T> List, LoginDTO LoginDTO)
        {
            return WriteJsonStringToCsv(JsonConvert.SerializeObject(List));
        }

        /// <summary>
        /// CSV of the rows of a JSON array (or of the first array inside a JSON object, or of the
        /// object itself): one column per key in the order first met, a header line first.
        /// </summary>
        public string WriteJsonStringToCsv(string Json)
        {
            JToken token = JToken.Parse(Json);
            JArray rows = token as JArray ?? token.SelectTokens("..*").OfType<JArray>().FirstOrDefault() ?? new JArray(token);
            List<JObject> objects = rows.OfType<JObject>().ToList();
            List<string> columns = objects.SelectMany(o => o.Properties().Select(p => p.Name)).Distinct().ToList();
            StringBuilder csv = new StringBuilder(string.Join(",", columns.Select(CsvField))).Append("\r\n");
            foreach (JObject row in objects)
            {
                csv.Append(string.Join(",", columns.Select(c => CsvField(CellText(row[c]))))).Append("\r\n");
            }
            return csv.ToString();
        }

        /// <summary>
        /// A DataSet holding one table with the rows of a JSON array.
        /// </summary>
        public DataSet JsonToDataSetNew(string Json, LoginDTO LoginDTO)
        {
            DataSet dataSet = new DataSet();
            JArray rows = JArray.Parse(Json);
            DataTable table = new DataTable("Table");
            foreach (string column in rows.OfType<JObject>().SelectMany(o => o.Properties().Select(p => p.Name)).Distinct())
            {
                table.Columns.Add(column, typeof(string));
            }
            foreach (JObject row in rows.OfType<JObject>())
            {
                DataRow dataRow = table.NewRow();
                foreach (JProperty property in row.Properties())
                {
                    dataRow[property.Name] = property.Value.Type == JTokenType.Null ? DBNull.Value : CellText(property.Value);
                }
                table.Rows.Add(dataRow);
            }
            dataSet.Tables.Add(table);
            return dataSet;
        }

        /// <summary>
        /// CSV of the table with the given separator, the column names first.
        /// </summary>
        public string DataTableToCsv(DataTable Table, string Separator)
        {
            StringBuilder csv = new StringBuilder();
            csv.Append(string.Join(Separator, Table.Columns.Cast<DataColumn>().Select(c => CsvField(c.ColumnName, Separator)))).Append("\r\n");
            foreach (DataRow row in Table.Rows)
            {
                csv.Append(string.Join(Separator, row.ItemArray.Select(v => CsvField(v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture), Separator)))).Append("\r\n");
            }
            return csv.ToString();
        }

        static string CellText(JToken Value)
        {
            if (Value == null || Value.Type == JTokenType.Null)
            {
                return "";
            }
            if (Value.Type == JTokenType.Date)
            {
                return ((DateTime)Value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return Value is JValue ? Convert.ToString(((JValue)Value).Value, CultureInfo.InvariantCulture) : Value.ToString(Formatting.None);
        }

        static string CsvField(string Text)
        {
            return CsvField(Text, ",");
        }

        static string CsvField(string Text, string Separator)
        {
            Text = Text ?? "";
            return Text.Contains(Separator) || Text.Contains("\"") || Text.Contains("\n") || Text.Contains("\r")
                ? "\"" + Text.Replace("\"", "\"\"") + "\"" : Text;
        }

        static string LocalPath(string FilePath)
        {
            return Path.DirectorySeparatorChar == '\\' ? FilePath : FilePath.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}

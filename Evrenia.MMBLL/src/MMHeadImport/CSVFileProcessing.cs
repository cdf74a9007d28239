using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using LumenWorks.Framework.IO.Csv;

namespace Evrenia.MMBLL.MMHeadImport
{
    /// <summary>
    /// Prepares uploaded CSV files (LogPath/AttachmentFolder) for the dump import: headers are
    /// trimmed and upper-cased, blank lines dropped, and a second file of the same layout is
    /// appended; the result is written to a new file under LogPath/CSVProcessing.
    /// </summary>
    public class CSVFileProcessing : ICSVFileProcessing
    {
        public string ProcessCSV(int Type, string FileName, string SecondFile, LoginDTO LoginDTO)
        {
            try
            {
                return Write(Type, new[] { FileName, SecondFile });
            }
            catch (Exception)
            {
                throw;
            }
        }

        public string ProcessCSVAllocation(int Type, string FileName, LoginDTO LoginDTO)
        {
            try
            {
                return Write(Type, new[] { FileName });
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>Reads the files (the first gives the header) and writes the prepared copy; returns its path.</summary>
        string Write(int Type, string[] FileNames)
        {
            string logPath = new CommonFunctionFrameDAL().ReadValueFromCommonConfig("LogPath");
            string[] headers = null;
            StringBuilder sb = new StringBuilder();
            foreach (string name in FileNames.Where(n => !string.IsNullOrEmpty(n)))
            {
                string path = Path.Combine(logPath, "AttachmentFolder", name);
                if (!File.Exists(path))
                {
                    throw new MethodNotAllowedException("File No found in Path>>" + path);
                }
                using (CsvReader csv = new CsvReader(new StreamReader(path), true))
                {
                    string[] fileHeaders = csv.GetFieldHeaders().Select(h => h.Trim().ToUpperInvariant()).ToArray();
                    if (headers == null)
                    {
                        headers = fileHeaders;
                        sb.AppendLine(string.Join(",", headers.Select(Quote)));
                    }
                    while (csv.ReadNextRecord())
                    {
                        List<string> row = headers.Select(h => Array.IndexOf(fileHeaders, h)).Select(i => i < 0 ? "" : csv[i]).ToList();
                        if (row.Any(v => !string.IsNullOrWhiteSpace(v)))
                        {
                            sb.AppendLine(string.Join(",", row.Select(Quote)));
                        }
                    }
                }
            }
            string folder = Path.Combine(logPath, "CSVProcessing");
            Directory.CreateDirectory(folder);
            string target = Path.Combine(folder, Guid.NewGuid().ToString("N") + "_" + Type + ".csv");
            File.WriteAllText(target, sb.ToString());
            return target;
        }

        /// <summary>The value as a CSV field, quoted where it holds a comma, quote or line break.</summary>
        internal static string Quote(string Value)
        {
            Value = Value ?? "";
            return Value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? Value : "\"" + Value.Replace("\"", "\"\"") + "\"";
        }
    }
}

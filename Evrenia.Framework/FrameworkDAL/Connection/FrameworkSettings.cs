using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace Evrenia.FrameworkDAL.Connection
{
    /// <summary>
    /// The one settings file of the program: the connection string, the database type, the
    /// assemblies that hold the NHibernate mappings, the common config values and the login the
    /// start works as. The file is named by the EVRENIA_SETTINGS variable, else it is
    /// evrenia.settings.json in the working folder, the program's folder or a folder above them.
    /// </summary>
    public static class FrameworkSettings
    {
        public const string FileName = "evrenia.settings.json";
        static JObject settings;
        static readonly object settingsLock = new object();

        /// <summary>
        /// The whole settings file.
        /// </summary>
        public static JObject Settings
        {
            get
            {
                lock (settingsLock)
                {
                    if (settings == null)
                    {
                        settings = JObject.Parse(File.ReadAllText(FindFile()));
                    }
                    return settings;
                }
            }
        }

        public static string ConnectionString
        {
            get { return (string)Settings["ConnectionString"]; }
        }

        public static int DatabaseType
        {
            get { return (int)Settings["DatabaseType"]; }
        }

        public static IEnumerable<string> MappingAssemblies
        {
            get { return Settings["MappingAssemblies"].ToObject<List<string>>(); }
        }

        /// <summary>
        /// A value of the CommonConfig section, or null where it is not set.
        /// </summary>
        public static string CommonConfig(string key)
        {
            JToken value = Settings["CommonConfig"]?[key];
            return value == null ? null : (string)value;
        }

        static string FindFile()
        {
            string named = Environment.GetEnvironmentVariable("EVRENIA_SETTINGS");
            if (!string.IsNullOrEmpty(named))
            {
                return named;
            }
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppDomain.CurrentDomain.BaseDirectory })
            {
                for (DirectoryInfo folder = new DirectoryInfo(start); folder != null; folder = folder.Parent)
                {
                    string path = Path.Combine(folder.FullName, FileName);
                    if (File.Exists(path))
                    {
                        return path;
                    }
                }
            }
            throw new FileNotFoundException("No " + FileName + " found; set EVRENIA_SETTINGS to its path.");
        }
    }
}

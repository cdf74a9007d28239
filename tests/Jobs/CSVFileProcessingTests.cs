/*
 * Provides WithAttachments, which stages named files in a fresh temporary attachment folder and
 * points the shared LogPath setting at that folder for one job call. Uses it to test the CSV merge
 * job and its refusal of a file that is not there.
 */
using System;
using System.IO;
using Evrenia.MM.Example;
using Evrenia.FrameworkDAL.Connection;
using Xunit;

namespace Evrenia.MM.Tests
{
    public class CSVFileProcessingTests
    {
        /// <summary>Runs the job with LogPath pointed at a new temporary folder holding the files.</summary>
        internal static string WithAttachments(Func<string> Run, params string[] NameAndText)
        {
            // A new GUID per call keeps calls from seeing or overwriting each other's files.
            string folder = Path.Combine(Path.GetTempPath(), "evrenia-i10-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "AttachmentFolder"));
            // The arguments come as name-then-text pairs, so the loop steps by two.
            for (int i = 0; i < NameAndText.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(folder, "AttachmentFolder", NameAndText[i]), NameAndText[i + 1]);
            }
            string logPath = (string)FrameworkSettings.Settings["CommonConfig"]["LogPath"];
            // LogPath is a shared setting, so it is swapped only around the call and put back in
            // finally, even when the job throws.
            FrameworkSettings.Settings["CommonConfig"]["LogPath"] = folder;
            try
            {
                return Run();
            }
            finally
            {
                FrameworkSettings.Settings["CommonConfig"]["LogPath"] = logPath;
            }
        }

        [Fact]
        public void ProcessCSVWritesBothFilesUnderTheFirstOnesTrimmedUpperCasedHeaderWithoutBlankLines()
        {
            // The expected output trims and upper-cases a.csv's header " number
            // ,ItemCode,Quantity". It reorders b.csv's columns by name to match and drops the ",,"
            // line. The target name ends with _3, taken from the first argument.
            string target = WithAttachments(() => (string)Program.Run("CSVFileProcessing", "ProcessCSV", new[] { "3", "a.csv", "b.csv" }, TestDatabase.Login()),
                "a.csv", " number ,ItemCode,Quantity\nD1,BOLT,10\n,,\nD1,\"NUT,M8\",5\n",
                "b.csv", "quantity,NUMBER,itemcode\n7,D2,BOLT\n");

            Assert.EndsWith("_3.csv", target);
            Assert.Equal("NUMBER,ITEMCODE,QUANTITY\nD1,BOLT,10\nD1,\"NUT,M8\",5\nD2,BOLT,7\n", File.ReadAllText(target).Replace("\r\n", "\n"));
        }

        [Fact]
        public void ProcessCSVRefusesAFileThatIsNotInTheAttachmentFolder()
        {
            // No files are staged, so missing.csv is absent from the attachment folder.
            Exception error = Record.Exception(() => WithAttachments(() => (string)Program.Run("CSVFileProcessing", "ProcessCSVAllocation", new[] { "1", "missing.csv" }, TestDatabase.Login())));

            Assert.Contains("File No found in Path", (error.InnerException ?? error).Message);
        }
    }
}

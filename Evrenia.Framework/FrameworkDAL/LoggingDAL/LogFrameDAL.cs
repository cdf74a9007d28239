/*
 * Writes text to a file inside a folder, creating the folder first, and either replaces the file
 * or appends to it. The variant that takes a login puts the session's database name and user code
 * before the text, adds a newline, and passes the result to the plain writer.
 */
using System;
using System.IO;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.LoggingDAL
{
    /// <summary>
    /// Writes text files of logs and generated output into a folder.
    /// </summary>
    public class LogFrameDAL : ILogFrameDAL
    {
        /// <summary>
        /// Static, so one lock is shared by every instance: writes from threads in this process
        /// don't interleave, but other processes are not held back.
        /// </summary>
        static readonly object writeLock = new object();

        public void WriteLog(string FolderPath, string FileName, string Text, bool Overwrite = false)
        {
            try
            {
                // CreateDirectory does nothing when the folder already exists, so it can run on
                // each call.
                Directory.CreateDirectory(FolderPath);
                string path = Path.Combine(FolderPath, FileName);
                lock (writeLock)
                {
                    if (Overwrite)
                    {
                        File.WriteAllText(path, Text);
                    }
                    else
                    {
                        File.AppendAllText(path, Text);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void WriteLogUsingLoginDTO(string FolderPath, string FileName, string Text, bool Overwrite, LoginDTO LoginDTO)
        {
            // With no login the prefix is empty; database ERP and user code 7 give "ERP/7 " before
            // the text.
            string lead = LoginDTO == null ? "" : LoginDTO.DatabaseName + "/" + LoginDTO.UserCode + " ";
            WriteLog(FolderPath, FileName, lead + Text + Environment.NewLine, Overwrite);
        }
    }
}

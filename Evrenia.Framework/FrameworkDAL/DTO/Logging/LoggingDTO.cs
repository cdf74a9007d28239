using System;
using System.IO;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.LoggingDAL;

namespace Evrenia.FrameworkDAL.DTO.Logging
{
    /// <summary>
    /// The program's log: Write adds a line to the day's file in the folder named by the common
    /// config key LogPath.
    /// </summary>
    public class LoggingDTO
    {
        /// <summary>
        /// Writes the time, level and message, and the exception where one is given.
        /// </summary>
        public void Write(string Message, FrameworkEnumDTO.LogLevel Level = FrameworkEnumDTO.LogLevel.INFO, Exception Exception = null)
        {
            string folder = FrameworkSettings.CommonConfig("LogPath") ?? Path.GetTempPath();
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + Level + " " + Message
                + (Exception == null ? "" : " " + Exception) + Environment.NewLine;
            new LogFrameDAL().WriteLog(folder, "Evrenia-" + DateTime.Now.ToString("yyyyMMdd") + ".log", line, false);
        }
    }
}

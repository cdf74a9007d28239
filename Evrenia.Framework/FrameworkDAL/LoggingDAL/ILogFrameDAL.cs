using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.LoggingDAL
{
    /// <summary>
    /// Writes text files of logs and generated output into a folder.
    /// </summary>
    public interface ILogFrameDAL
    {
        /// <summary>
        /// Writes the text as given into the file of the folder (both created where missing);
        /// Overwrite replaces the file, else the text is appended.
        /// </summary>
        void WriteLog(string FolderPath, string FileName, string Text, bool Overwrite = false);
        /// <summary>As WriteLog, the text as one line led by the login's database and user.</summary>
        void WriteLogUsingLoginDTO(string FolderPath, string FileName, string Text, bool Overwrite, LoginDTO LoginDTO);
    }
}

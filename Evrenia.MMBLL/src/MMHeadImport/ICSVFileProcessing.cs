using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.MMHeadImport
{
    /// <summary>
    /// Prepares uploaded CSV files of the attachment folder for the dump import.
    /// </summary>
    public interface ICSVFileProcessing
    {
        /// <summary>The prepared copy of FileName (with the lines of SecondFile, where given) for the import subtype Type; returns its path.</summary>
        string ProcessCSV(int Type, string FileName, string SecondFile, LoginDTO LoginDTO);
        /// <summary>The prepared copy of the allocation file FileName; returns its path.</summary>
        string ProcessCSVAllocation(int Type, string FileName, LoginDTO LoginDTO);
    }
}

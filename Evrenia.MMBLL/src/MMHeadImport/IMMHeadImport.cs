/*
 * MMHead import is declared here: one method imports by file name with int option flags, the other
 * takes a prepared MMHeadAsyncImportDTO, and both return a bool.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;

namespace Evrenia.MMBLL.MMHeadImport
{
    public interface IMMHeadImport
    {

        bool MMHeadAsynchImport(string FileName, int IsPreProcess, int IsSkip, int Type, LoginDTO LoginDTO,int ApprovalDuringImport = 0);

        bool Gb3ToGb4InventoryImport(int IsSkip, MMHeadAsyncImportDTO MMHeadAsyncImportDTO, LoginDTO LoginDTO);
    }
}

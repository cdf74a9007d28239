/*
 * Declares three bool-returning imports: two take a FileName string and one takes a
 * PriceListAsyncImportDTO, each under a LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.PriceList;

namespace Evrenia.MMBLL.PriceListDump
{
    public interface IPriceListDumpBLL
    {
        #region AsynchImport
        bool PriceListAsynchImport(string FileName, LoginDTO LoginDTO);
        #endregion

        bool ImportPriceListFromGb3ToGb4(PriceListAsyncImportDTO PriceListAsyncImportDTO, LoginDTO LoginDTO);

        #region PriceListOuGroupAsyncImport

        bool PriceListOuGroupAsynchImport(string FileName, LoginDTO LoginDTO);

        #endregion
    }
}

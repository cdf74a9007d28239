/*
 * Contract for bin operations: paged lookups and reports over storage bins and the bin ledger, and
 * saving and reading bin-to-bin transfers. Paged calls take FirstNumber and MaxResult as the
 * window, along with criteria and login, and return their results as strings.
 */
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Pack;

namespace Evrenia.MMBLL.Bin
{
    public interface IBinBLL
    {
        /// <summary>
        /// IsCount here and Count below are optional and default to false, so callers that omit
        /// them get the plain listing call.
        /// </summary>
        string GetSelectListBin(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false);//New
        string GetEmptyStorageBin(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string BinPicklistFromBinLedger(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
        string GetStockLedgerBINReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);//New
        string BinTransferSave(BinToBinLedgerDTO BinToBinLedgerDTO, LoginDTO LoginDTO);//New
        /// <summary>
        /// A transfer is read back by transaction type together with document number, not by a
        /// numeric id.
        /// </summary>
        string BinTransferGet(int BizTransactionTypeId, string DocumentNumber, LoginDTO LoginDTO);//New
        string BinLedgerPickList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);//New
    }
}

#region Using Directives

using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
#endregion

namespace Evrenia.MMBLL.MMHead
{
    /// <summary>
    /// Posting of sales invoices to an external warehouse.
    /// </summary>
    public interface ILMWAPITransferBLL
    {
        /// <summary>
        /// Builds the transfer payload for one document; PostingSalesInvoiceToLMW then sends a
        /// payload built this way.
        /// </summary>
        LMWAPITransferDTO GetDataForLMWPosting(int DocumentId, LoginDTO LoginDTO);
        string PostingSalesInvoiceToLMW(LMWAPITransferDTO LMWAPITransferDTO, LoginDTO LoginDTO);
        string SlaesInvoicePostingToLMW(int DocumentId, LoginDTO LoginDTO);
        string PostingDataToLMW(LoginDTO LoginDTO);
    }
}

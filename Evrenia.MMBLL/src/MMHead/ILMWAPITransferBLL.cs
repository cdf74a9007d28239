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
        /// Builds the transfer payload for one document; PostingSalesInvoiceToPRINETRA then sends a
        /// payload built this way.
        /// </summary>
        LMWAPITransferDTO GetDataForPRINETRAPosting(int DocumentId, LoginDTO LoginDTO);
        string PostingSalesInvoiceToPRINETRA(LMWAPITransferDTO LMWAPITransferDTO, LoginDTO LoginDTO);
        string SlaesInvoicePostingToPRINETRA(int DocumentId, LoginDTO LoginDTO);
        string PostingDataToPRINETRA(LoginDTO LoginDTO);
    }
}

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AdminDAL.CustomeCode.EInvoice
{
    /// <summary>
    /// E-invoices: registration of a sales document with the tax service.
    /// </summary>
    public interface IEInvoiceDAL
    {
        /// <summary>
        /// Registers the document named by the DocumentId criterion with the e-invoice service
        /// (setting EInvoiceServiceUrl) and stores the IRN, acknowledgement and signed QR code it
        /// gives on the document (TMMHEAD). A document already registered is not sent again.
        /// Returns the IRN.
        /// </summary>
        string GenerateEInvoice(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}

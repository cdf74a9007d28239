/*
 * Declares finance integration operations that take a delivery order id, a deal number or no key
 * at all. Some return structured DTOs and others strings, and further calls post documents and
 * inventory or fetch dealer, SKU and inventory details. Every member takes a LoginDTO.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Bajaj;

namespace Evrenia.MMBLL.HigherFinance
{
    public interface IHigherFinanceBLL
    {
        BajajGB3StructuredDTO GetBajajFinanceBasedonDOFromGb3Call(int DoId, LoginDTO LoginDTO);
        BajajGB3StructuredDTO GetBajajFinanceBasedonDealFromGb3Call(string DealId, LoginDTO LoginDTO);
        string GetBajajFinanceBasedonDO(int DoId, LoginDTO LoginDTO);
        BajajReturnDTO ReturnBajajFinanceDataBasedonDO(int DoId, LoginDTO LoginDTO);
        BajajReturnDTO ReturnBajajFinanceDataBasedonDealNumber(string DealNumber, LoginDTO LoginDTO);

        /// <summary>
        /// InvoiceDate and ReceivedOn are strings and the three amounts are decimals. Type and
        /// OurStatus are plain ints with no enum to limit their values.
        /// </summary>
        string UpdateHigherFinace(int Type, string DoNumber, string InvoiceNumber, string InvoiceDate, decimal OurInvoiceAmount, 
                                 decimal OverDueAmount, decimal AmountReceived, string ReceivedOn, int OurStatus,LoginDTO LoginDTO);

        string PostDocumentToBajaj(LoginDTO LoginDTO);
        BajajGetDealerDetailDTO GetBajajDealer(LoginDTO LoginDTO);
        BajajGetSKUDTO GetBajajSKUDetails(LoginDTO LoginDTO);
        BajajGetSKUDTO GetBajajInactiveSKU(LoginDTO LoginDTO);
        BajajGetSKUDTO GetBajajNewListingSKUDetails(LoginDTO LoginDTO);
        BajajInventoryDTO GetBajajInventory(BajajInPutInventoryDTO BajajInPutInventoryDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Every inventory value, Price and Stock included, is passed as a string rather than a
        /// numeric type.
        /// </summary>
        string PostBajajInventory(string DealerId, string SellerId, string BajajSKU, string Price, string Stock, LoginDTO LoginDTO);
    }
}

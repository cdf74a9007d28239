/*
 * Contract for WonderSoft work: getting a token, fetching products, customers and sales invoices
 * for a store and date range, and moving them to GB, with every call taking a LoginDTO.
 */
using TalraVia.DTO.WonderSoft;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.WonderSoft
{
    public interface IWonderSoftBLL
    {
        string GetWonderSoftToken(LoginDTO LoginDTO);
        /// <summary>
        /// Takes the token, store code and both date bounds as plain strings and returns a typed
        /// product response.
        /// </summary>
        WSProductResponseDTO GetWonderSoftProduct(string Token, string StoreCode, string FromDate, string ToDate, LoginDTO LoginDTO);
        string SaveWSProductToItem(WSProductDTO WSProductDTO, LoginDTO LoginDTO);
        string WonderSoftProductToGB(LoginDTO loginDTO);
        WSCustomerResponseDTO GetWonderSoftCustomer(string Token, string StoreCode, string FromDate, string ToDate, LoginDTO LoginDTO);
        string WonderSoftCustomerToGB(LoginDTO LoginDTO);
        WSSalesResposeDTO GetWonderSoftSalesInvoice(string Token, string StoreCode, string FromDate, string ToDate, LoginDTO LoginDTO);
        string WonderSoftInvoiceToGB(LoginDTO LoginDTO);
        string GenerateMM(string Json, LoginDTO LoginDTO);
     }
}

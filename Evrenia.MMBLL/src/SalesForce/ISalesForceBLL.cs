/*
 * Declares the SalesForce-named operations. The SalesForce-prefixed save and update methods take
 * an explicit Token string, while the SF-prefixed save methods take an int Type and no token.
 * Update methods also take a code string that names the record.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.SalesForce;

namespace Evrenia.MMBLL.SalesForce
{
    public interface ISalesForceBLL
    {
        string GetSalesForceAuthenticationToken(LoginDTO LoginDTO);

        string SalesForceSaveProduct(string Token, SalesForceProductDTO SalesForceProductDTO, LoginDTO LoginDTO);
        /// <summary>
        /// Takes a ProductSaveDTO, not the SalesForceProductDTO used by SalesForceSaveProduct, so
        /// the two save paths need different input types.
        /// </summary>
        string SFSaveProduct(int Type, ProductSaveDTO ProductSaveDTO, LoginDTO LoginDTO);

        string SalesForceUpdateProduct(string Token, string ItCode, SalesForceProductUpdateDTO SalesForceProductUpdateDTO, LoginDTO LoginDTO);

        string SalesForceSaveAccount(string Token, SalesForceAccountDTO SalesForceAccountDTO, LoginDTO LoginDTO);
        string SFSaveAccount(int Type, AccountSaveDTO AccountSaveDTO, LoginDTO LoginDTO);

        string SalesForceUpdateAccount(string Token, string AcCode, SalesForceAccountUpdateDTO SalesForceAccountUpdateDTO, LoginDTO LoginDTO);

        /// <summary>
        /// The only SF-prefixed method with neither a Type nor a token.
        /// </summary>
        string SFSaveInvoiceLineItem(InvoiceItemDTO InvoiceItemDTO, LoginDTO LoginDTO);
    }
}

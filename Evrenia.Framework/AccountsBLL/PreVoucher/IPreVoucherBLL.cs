using Evrenia.AccountsDAL.DTO.PreVoucher;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AccountsBLL.PreVoucher
{
    /// <summary>
    /// Saves the entries prepared for document lines before they are posted as vouchers.
    /// </summary>
    public interface IPreVoucherBLL
    {
        /// <summary>
        /// Saves the pre-voucher and returns its id (also set on the DTO). The work runs in
        /// GenericDAL where given, left to its caller to commit; else in a unit of work of its own.
        /// </summary>
        int SavePreVoucher(PreVoucherDTO PreVoucherDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDAL = null);
    }
}

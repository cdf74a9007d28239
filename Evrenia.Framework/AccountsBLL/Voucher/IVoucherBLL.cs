using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.SucessORErrorDTO;

namespace Evrenia.AccountsBLL.Voucher
{
    /// <summary>
    /// Saves and deletes accounting vouchers.
    /// </summary>
    public interface IVoucherBLL
    {
        /// <summary>
        /// Saves the voucher with its lines, bill allocations and instruments; a voucher of an existing id
        /// replaces the stored one. Debits must equal credits unless AllowUnbalanced is not 0;
        /// an unbalanced voucher is not saved and comes back as Id -1 with the reason in
        /// ValidationBody. The work runs in GenericDAL where given, committed there only with
        /// Commit; without GenericDAL it runs in a unit of work of its own, committed at its end.
        /// With IsBatch the voucher is the BatchIndex-th of BatchCount saved through this object:
        /// their ids are reserved together at the first. Status other than 0 sets the voucher's status.
        /// </summary>
        SuccessDTO SaveVoucher(VoucherDTO VoucherDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDAL = null, bool Commit = false, bool IsBatch = false, int BatchCount = -1, int BatchIndex = 0, int Status = 0, int AllowUnbalanced = 0);
        /// <summary>
        /// Deletes the voucher with its lines and bill allocations; false where there is none.
        /// </summary>
        bool DeleteVoucher(int VoucherId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDAL = null);
    }
}

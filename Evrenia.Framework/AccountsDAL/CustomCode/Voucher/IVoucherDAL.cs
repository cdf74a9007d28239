using System.Collections.Generic;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AccountsDAL.CustomCode.Voucher
{
    /// <summary>
    /// Reads saved vouchers back.
    /// </summary>
    public interface IVoucherDAL
    {
        /// <summary>
        /// The voucher of the id with its lines, bill allocations and instruments, each line with
        /// its account's code, name, type and bill allocation type; empty where there is none.
        /// </summary>
        List<VoucherDTO> GetSelectedVoucher(int VoucherId, LoginDTO LoginDTO);
        /// <summary>The instruments of all lines of the voucher of the id, in line order.</summary>
        List<VoucherInstrumentDTO> GetSelectedVoucherInstrument(int VoucherId, LoginDTO LoginDTO);
    }
}

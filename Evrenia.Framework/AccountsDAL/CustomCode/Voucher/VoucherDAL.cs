/*
 * Loads one voucher by id and converts it with its lines to DTOs. Each line's account code, name,
 * type, bill allocation type and group are then filled from the account entity, with one Get per
 * line. GetSelectedVoucherInstrument reuses that load, so it opens and closes its connection
 * through GetSelectedVoucher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using VoucherPoco = Evrenia.AccountsDAL.Poco.Voucher;

namespace Evrenia.AccountsDAL.CustomCode.Voucher
{
    /// <summary>
    /// Reads vouchers (TVOUCHER and its lines) through the generic DAL.
    /// </summary>
    public class VoucherDAL : IVoucherDAL
    {
        public List<VoucherDTO> GetSelectedVoucher(int VoucherId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL dal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
            try
            {
                List<VoucherDTO> vouchers = new List<VoucherDTO>();
                VoucherPoco voucher = dal.Get<VoucherPoco>(VoucherId, LoginDTO);
                if (voucher == null)
                {
                    // An id with no voucher gives an empty list, not null.
                    return vouchers;
                }
                VoucherDTO voucherDTO = new CommonFunctionFrameDAL().GenericConversionPocoToDTo<VoucherDTO>(voucher);
                // OUId is copied by hand to OrganizationUnitId, the same pair VoucherBLL sets by
                // hand when saving.
                voucherDTO.OrganizationUnitId = voucher.OUId;
                foreach (VoucherDetailDTO line in voucherDTO.VoucherDetailArray)
                {
                    Account account = dal.Get<Account>(line.VoucherAccountId, LoginDTO);
                    // A line whose account isn't found keeps the account fields the conversion
                    // gave it.
                    if (account != null)
                    {
                        line.VoucherAccountCode = account.Code;
                        line.VoucherAccountName = account.Name;
                        line.VoucherAccountType = account.Type;
                        line.VoucherAccountBillAllocationType = account.BillAllocationType;
                        line.VoucherAccountAccountGroupId = account.AccountGroupId;
                    }
                }
                vouchers.Add(voucherDTO);
                return vouchers;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Closing in finally ends the connection on every return, the early empty one
                // included.
                dal.CloseConnection();
            }
        }

        public List<VoucherInstrumentDTO> GetSelectedVoucherInstrument(int VoucherId, LoginDTO LoginDTO)
        {
            try
            {
                // Instruments are flattened in line order. A line with a null instrument list adds
                // nothing, and a voucher that isn't found gives an empty list.
                return GetSelectedVoucher(VoucherId, LoginDTO).SelectMany(v => v.VoucherDetailArray).SelectMany(l => l.VoucherInstrumentArray ?? new List<VoucherInstrumentDTO>()).ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

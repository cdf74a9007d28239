/*
 * Saves one pre-voucher. The DTO is converted to its entity, takes a new id from the PREVOUCHER
 * auto-number, has its standard fields filled, and is saved. Commit and rollback happen only when
 * the method made its own DAL; with a caller's DAL both are left to the caller.
 */
using System;
using Evrenia.AccountsDAL.DTO.PreVoucher;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using PreVoucherPoco = Evrenia.AccountsDAL.Poco.PreVoucher;

namespace Evrenia.AccountsBLL.PreVoucher
{
    /// <summary>
    /// Saves pre-vouchers (TPREVOUCHER) through the generic DAL; ids come from the auto-number PREVOUCHER.
    /// </summary>
    public class PreVoucherBLL : IPreVoucherBLL
    {
        public int SavePreVoucher(PreVoucherDTO PreVoucherDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDAL = null)
        {
            IGenericLazyLoadingFrameDAL dal = GenericDAL ?? new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            try
            {
                PreVoucherPoco preVoucher = new CommonFunctionFrameDAL().GenericConversionDToToPoco<PreVoucherPoco>(PreVoucherDTO);
                preVoucher.Id = dal.GetNumber(1, "PREVOUCHER", LoginDTO).StartNumber;
                preVoucher = dal.StandardFieldAssiging("PREVOUCHER", preVoucher, LoginDTO);
                dal.Save(preVoucher, LoginDTO);
                if (GenericDAL == null)
                {
                    dal.Commit();
                }
                // The id is written back to the DTO only after the save and any commit succeed, so
                // a failure leaves the DTO's id as it was.
                PreVoucherDTO.PreVoucherId = preVoucher.Id;
                return preVoucher.Id;
            }
            catch (Exception)
            {
                if (GenericDAL == null)
                {
                    dal.Rollback();
                }
                throw;
            }
        }
    }
}

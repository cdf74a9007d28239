/*
 * Builds one SQL sum over voucher lines joined to their vouchers for a single OU. It hands that
 * SQL, the criteria and the column map to the generic DAL, which returns the rows as
 * AccountBalanceDTOs.
 */
using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.DTO.Account;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AccountsDAL.CustomCode.AccountBalances
{
    /// <summary>
    /// Sums the voucher lines (TVOUCHERDETAIL of TVOUCHER) of accounts.
    /// </summary>
    public class AccountBalanceDAL : IAccountBalanceDAL
    {
        /// <summary>
        /// Maps each criteria field to its type and SQL expression. PeriodFromDate turns the
        /// voucher date into epoch milliseconds, so a date of 1970-01-01 00:00:01 reads as 1000.
        /// </summary>
        static readonly string[,] Columns =
        {
            { "AccountId", "int", "vd.VOUCHERACCOUNTID" },
            { "SubAccountId", "int", "vd.SUBACCOUNTID" },
            { "PeriodId", "int", "v.PERIODID" },
            { "OUId", "int", "v.OUID" },
            { "PeriodFromDate", "long", "CAST(EXTRACT(EPOCH FROM v.VOUCHERDATE) * 1000 AS BIGINT)" },
        };

        public List<AccountBalanceDTO> GetAccountBalanceDetail(int OUId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL dal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
            try
            {
                // DETAILTYPE 0 adds the amount and any other type subtracts it, so a debit of 100
                // and a credit of 30 give 70. COALESCE turns a null sum into 0.
                string sql = @"select vd.VOUCHERACCOUNTID as AccountId,
       COALESCE(SUM(CASE WHEN vd.DETAILTYPE = 0 THEN vd.VOUCHERAMOUNT ELSE -vd.VOUCHERAMOUNT END), 0) as AccountBalanceClosing
  from TVOUCHERDETAIL vd, TVOUCHER v
 where vd.VOUCHERID = v.VOUCHERID and v.OUID = " + OUId;
                return dal.ExceuteSelectQueryParameter<AccountBalanceDTO>(sql, CriteriaDTO, Columns, LoginDTO, -1, -1, null, "", "vd.VOUCHERACCOUNTID");
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The connection is closed in finally, on success and on error alike.
                dal.CloseConnection();
            }
        }
    }
}

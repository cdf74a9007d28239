using System.Collections.Generic;
using Evrenia.AccountsDAL.DTO.Account;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AccountsDAL.CustomCode.AccountBalances
{
    /// <summary>
    /// Balances of ledger accounts from the saved vouchers.
    /// </summary>
    public interface IAccountBalanceDAL
    {
        /// <summary>
        /// The closing balance (debits less credits) of each account in the OU, from the voucher
        /// lines that match the criteria: AccountId, SubAccountId, PeriodId, OUId and
        /// PeriodFromDate (the voucher date, as epoch milliseconds).
        /// </summary>
        List<AccountBalanceDTO> GetAccountBalanceDetail(int OUId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
    }
}

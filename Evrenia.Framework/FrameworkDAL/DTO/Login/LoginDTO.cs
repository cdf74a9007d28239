using System;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace Evrenia.FrameworkDAL.DTO.Login
{
    /// <summary>
    /// Who works where: the user, the organisation unit, period and store they work in, and the
    /// database the call runs against. The host fills it after sign-in and hands it to every call.
    /// </summary>
    [Serializable]
    public class LoginDTO
    {
        #region Properties
        public int UserId { get; set; }
        public string UserCode { get; set; }
        public string UserPrimaryMailId { get; set; }
        public int WorkOUId { get; set; }
        public int WorkPeriodId { get; set; }
        public int WorkStoreId { get; set; }
        public int WorkPartyBranchId { get; set; }
        public int CounterOperationId { get; set; }
        /// <summary>
        /// 0 MS SQL, 1 Oracle, 2 PostgreSQL.
        /// </summary>
        public int DatabaseType { get; set; }
        public string DatabaseName { get; set; }
        /// <summary>
        /// Minutes between the database's clock and UTC.
        /// </summary>
        public int DatabaseOffset { get; set; }
        /// <summary>
        /// Minutes between the service's clock and UTC.
        /// </summary>
        public int ServiceOffSet { get; set; }
        public int TimeZone { get; set; }
        public string MachineIP { get; set; }
        public int ClientId { get; set; }
        public int AppId { get; set; }
        public int ServerId { get; set; }
        public int ServerConfigId { get; set; }
        public string ServerName { get; set; }
        public string ServerIP { get; set; }
        public byte SourceType { get; set; }
        public int ModeOfOperation { get; set; }
        public int IsTransactionBeginRequired { get; set; }
        public int IsValidationRequired { get; set; }
        public string CurrencyFormat { get; set; }
        public string QuantityFormat { get; set; }
        /// <summary>
        /// Filters that always apply for this user.
        /// </summary>
        public CriteriaDTO UserCriteriaDTO { get; set; }
        #endregion
    }
}

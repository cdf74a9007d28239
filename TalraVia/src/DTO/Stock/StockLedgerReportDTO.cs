/*
 * Carries one row of a stock ledger report: a dated entry with its transaction type, reference,
 * party, work center, item and unit, plus opening, inward, outward and valued quantities, excise
 * details and five address lines. Through ReportPaginationDTO each row also carries that base's
 * paging members. Ids default to -1 and the two leading dates to a fixed parsed date. Members from
 * OtherQuantity down take plain language defaults.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
using Evrenia.DevadminDAL.DTO.Enum;

namespace TalraVia.DTO.Stock
{
    public class StockLedgerReportDTO : ReportPaginationDTO
    {
        #region Public

        /// <summary>
        /// Parsed from a string on every construction; Convert.ToDateTime uses the current culture,
        /// so this relies on that culture accepting a year-first, slash-separated date.
        /// </summary>
        public DateTime StockLedgerDate { get; set; } = Convert.ToDateTime("1945/01/01");
        public int BizTransactionTypeId { get; set; } = -1;
        public string BizTransactionTypeCode { get; set; }
        public string BizTransactionTypeName { get; set; }
        public string StockLedgerNumber { get; set; }
        public string ReferenceNumber { get; set; }
        public DateTime ReferenceDate { get; set; } = Convert.ToDateTime("1945/01/01");
        public int PartyBranchId { get; set; } = -1;
        public string PartyBranchCode { get; set; }
        public string PartyBranchName { get; set; }
        public int PartyId { get; set; } = -1;
        public string PartyCode { get; set; }
        public string PartyName { get; set; }
        public int WorkCenterId { get; set; } = -1;
        public string WorkCenterCode { get; set; }
        public string WorkCenterName { get; set; }
        public int ItemId { get; set; } = -1;
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public int UOMId { get; set; } = -1;
        public string UOMCode { get; set; }
        public string UOMName { get; set; }
        /// <summary>
        /// Held as a raw byte, while StockPostTypeName below is a separate enum-typed member;
        /// nothing in this class keeps the two in step.
        /// </summary>
        public byte StockPostType { get; set; } = 0;
        public Gb4EnumDTO.StockLedgerStockPostType StockPostTypeName { get; set; }
        public double OpeningStock { get; set; } = 0;
        public double InwardQuantity { get; set; } = 0;
        public double OutwardQuantity { get; set; } = 0;
        /// <summary>
        /// Virtual, so a derived class can override how the rate is stored or computed.
        /// </summary>
        public virtual double Rate { get; set; } = 0;
        public double PostedCost { get; set; } = 0;
        public double PostedValue { get; set; } = 0;
        public double IssueQuantity { get; set; } = 0;
        public double SalesQuantity { get; set; } = 0;

        public double OtherQuantity { get; set; }
        public int BizTransactionClassId { get; set; }
        public string DutyPaidBillNumber { get; set; }
        /// <summary>
        /// Has no initializer, so it starts at DateTime.MinValue, unlike StockLedgerDate and
        /// ReferenceDate.
        /// </summary>
        public DateTime DutyPaidBillDate { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string Address4 { get; set; }
        public string Address5 { get; set; }
        public string ExciseCodeNumber { get; set; }
        public string ExciseDivision { get; set; }
        public string ExciseNotification { get; set; }
        public string ExciseRange { get; set; }
        #endregion
    }
   

}

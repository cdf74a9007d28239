/*
 * Defines three data carriers around batches. The first is a class for a batch with item, SKU,
 * number, dates, status and last-run fields. The second is a struct with only id, date and number
 * for picklists. The third is a forward-traceability report row class that extends
 * ReportPaginationDTO. Every member is a plain property over a private field with no initializer
 * or check, so each instance starts with zero numbers, null strings and DateTime.MinValue dates.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Batch
{
    public class BatchDTO
    {
        private int batchid;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skuname;
        private string batchnumber;
        private DateTime batchdate;
        private DateTime batchexpirydate;
        private byte batchbatchstatus;
        private int batchbatchlastrunid;
        private string batchbatchlastrunnumber;


        public int Id { get => batchid; set => batchid = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SkuId { get => skuid; set => skuid = value; }
        public string SkuName { get => skuname; set => skuname = value; }
        /// <summary>
        /// This property name starts with a lower-case letter, unlike its neighbours. Anything that
        /// binds by exact, case-sensitive property name has to use batchNumber.
        /// </summary>
        public string batchNumber { get => batchnumber; set => batchnumber = value; }
        public DateTime Date { get => batchdate; set => batchdate = value; }
        public DateTime ExpiryDate { get => batchexpirydate; set => batchexpirydate = value; }
        /// <summary>
        /// A byte status, limited to 0 to 255. The class attaches no meaning to the values and
        /// accepts any of them.
        /// </summary>
        public byte BatchStatus { get => batchbatchstatus; set => batchbatchstatus = value; }
        public int BatchLastRunid { get => batchbatchlastrunid; set => batchbatchlastrunid = value; }
        public string BatchLastRunNumber { get => batchbatchlastrunnumber; set => batchbatchlastrunnumber = value; }


    }

    /// <summary>
    /// Copied on assignment like any struct. The Number string reference is shared between copies,
    /// but strings cannot be changed in place, so copies still stay independent.
    /// </summary>
    public struct BatchPicklistDTO
    {
        private int id;
        private DateTime date;
        private string number;


        public int Id { get => id; set => id = value; }
        public DateTime Date { get => date; set => date = value; }
        public string Number { get => number; set => number = value; }
    }
    /// <summary>
    /// Inherits whatever ReportPaginationDTO declares, so each row also carries those members
    /// alongside the traceability fields below.
    /// </summary>
    public class ForwardTraceabilityReportDTO : ReportPaginationDTO
    {
        private int level;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private string lotnumber;
        private string biztransactiontypename;
        private DateTime stockledgerdate;
        private string stockledgernumber;
        /// <summary>
        /// These quantities are decimal, unlike the double quantities in the other DTOs here.
        /// Base-10 values such as 0.1 are held exactly, so adding good and rejected quantities
        /// picks up no binary rounding error.
        /// </summary>
        private decimal goodquantity;
        private decimal rejectedquantity;
        /// <summary>
        /// A plain int, not an enum. Any value is accepted, and what each number stands for is not
        /// defined in this class.
        /// </summary>
        private int stockposttype;
        private string usedincode;
        private string usedinname;
        private string usedinskucode;
        private string usedinskuname;
        private string userinlotnumber;
        private int partybranchid;
        private string partybranchcode;
        private string partybranchname;
        private int usedinid;
        private int usedinskuid;

        public int Level { get => level; set => level = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SkuId { get => skuid; set => skuid = value; }
        public string SkuCode { get => skucode; set => skucode = value; }
        public string SkuName { get => skuname; set => skuname = value; }
        public string LotNumber { get => lotnumber; set => lotnumber = value; }
        public string BiztransactionTypeName { get => biztransactiontypename; set => biztransactiontypename = value; }
        public DateTime StockLedgerDate { get => stockledgerdate; set => stockledgerdate = value; }
        public string StockLedgerNumber { get => stockledgernumber; set => stockledgernumber = value; }
        public decimal GoodQuantity { get => goodquantity; set => goodquantity = value; }
        public decimal RejectedQuantity { get => rejectedquantity; set => rejectedquantity = value; }
        public int StockPostType { get => stockposttype; set => stockposttype = value; }
        public string UsedInCode { get => usedincode; set => usedincode = value; }
        public string UsedInName { get => usedinname; set => usedinname = value; }
        public string UsedInSkuCode { get => usedinskucode; set => usedinskucode = value; }
        public string UsedInSkuName { get => usedinskuname; set => usedinskuname = value; }
        public string UserInLotNumber { get => userinlotnumber; set => userinlotnumber = value; }
        public int PartyBranchId { get => partybranchid; set => partybranchid = value; }
        public string PartyBranchCode { get => partybranchcode; set => partybranchcode = value; }
        public string PartyBranchName { get => partybranchname; set => partybranchname = value; }
        /// <summary>
        /// These ids start at 0 like every other int here. Nothing ties them to the used-in code
        /// and name strings above, so a row can hold an id and text that disagree.
        /// </summary>
        public int UsedInId { get => usedinid; set => usedinid = value; }
        public int UsedInSkuId { get => usedinskuid; set => usedinskuid = value; }
    }
}

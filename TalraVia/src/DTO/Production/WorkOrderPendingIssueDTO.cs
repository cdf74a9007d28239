/*
 * Describes one row of a work-order pending-issue report. A row covers the indent with its number,
 * date and nature, the allocation and the person in charge, the input item, SKU and process, and
 * the party and its branch. It also carries the planned, balance, issue and required quantities,
 * input and output units, the output item and the item group. Paging members come from
 * ReportPaginationDTO. Every member is a plain property over a private field, so each value is set
 * by whatever fills the row.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Production
{
    public class WorkOrderPendingIssueDTO : ReportPaginationDTO
    {
        private int indentid = 0;
        private string indentnumber;
        /// <summary>
        /// IndentDate has no initializer and stays DateTime.MinValue until set.
        /// </summary>
        private DateTime indentdate;
        /// <summary>
        /// Nature is a byte, so only values 0 to 255 fit, and it starts at 0.
        /// </summary>
        private byte nature;
        /// <summary>
        /// Allocation, person in charge, item, SKU, process, party branch and party each carry an
        /// int id starting at 0, plus code or name strings starting null. The class does not check
        /// that a code or name belongs to its id.
        /// </summary>
        private int allocationid = 0;
        private string allocationname;
        private int inchargeid = 0;
        private string inchargecode;
        private string inchargename;
        private string itemtype;
        private int itemid = 0;
        private string itemcode;
        private string itemname;
        private int skuid = 0;
        private string skucode;
        private string skuname;
        private int processid = 0;
        private string processcode;
        private string processname;
        private int partybranchid = 0;
        private string partybranchcode;
        private string partybranchname;
        private int partyid = 0;
        private string partycode;
        private string partyname;
        /// <summary>
        /// The four quantities are decimals that start at 0 and are stored independently. Nothing
        /// here computes BalanceQuantity or RequiredQuantity from PlannedQuantity and
        /// IssueQuantity, or checks that the issue stays within the balance.
        /// </summary>
        private decimal plannedquantity = 0;
        private decimal balancequantity = 0;
        private decimal issuequantity = 0;
        /// <summary>
        /// Input and output units of measure are separate codes, so a row keeps both as given, and
        /// no conversion between them happens here.
        /// </summary>
        private string inputuomcode;
      
        private string outputuomcode;
        /// <summary>
        /// The output item has only a code and a name, with no id field of its own.
        /// </summary>
        private string outputitemcode;
        private string outputitemname;
        private decimal requiredquantity = 0;
        private string itemgroupcode;
        private string itemgroupname;

        public int IndentId { get => indentid; set => indentid = value; }
        public string IndentNumber { get => indentnumber; set => indentnumber = value; }
        public DateTime IndentDate { get => indentdate; set => indentdate = value; }
        public byte Nature { get => nature; set => nature = value; }
        public int AllocationId { get => allocationid; set => allocationid = value; }
        public string AllocationName { get => allocationname; set => allocationname = value; }
        public int InchargeId { get => inchargeid; set => inchargeid = value; }
        public string InchargeCode { get => inchargecode; set => inchargecode = value; }
        public string InchargeName { get => inchargename; set => inchargename = value; }
        /// <summary>
        /// ItemType is a free string, stored as given with no check.
        /// </summary>
        public string ItemType { get => itemtype; set => itemtype = value; }
        public string ItemGroupCode { get => itemgroupcode; set => itemgroupcode = value; }
        public string ItemGroupName { get => itemgroupname; set => itemgroupname = value; }
        public int ItemId { get => itemid; set => itemid = value; }
       
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }
        public int ProcessId { get => processid; set => processid = value; }
        public string ProcessCode { get => processcode; set => processcode = value; }
     
        public string ProcessName { get => processname; set => processname = value; }
        public int PartyBranchId { get => partybranchid; set => partybranchid = value; }
        public string PartyBranchCode { get => partybranchcode; set => partybranchcode = value; }
        public string PartyBranchName { get => partybranchname; set => partybranchname = value; }
        public int PartyId { get => partyid; set => partyid = value; }
        public string PartyCode { get => partycode; set => partycode = value; }
        public string PartyName { get => partyname; set => partyname = value; }
        public decimal PlannedQuantity { get => plannedquantity; set => plannedquantity = value; }
        public decimal BalanceQuantity { get => balancequantity; set => balancequantity = value; }
        public decimal IssueQuantity { get => issuequantity; set => issuequantity = value; }
        public decimal RequiredQuantity { get => requiredquantity; set => requiredquantity = value; }

        
        public string InputUOMCode { get => inputuomcode; set => inputuomcode = value; }
        public string OutputUOMCode { get => outputuomcode; set => outputuomcode = value; }
       
        public string OutputItemCode { get => outputitemcode; set => outputitemcode = value; }
        public string OutputItemName { get => outputitemname; set => outputitemname = value; }
    }
}

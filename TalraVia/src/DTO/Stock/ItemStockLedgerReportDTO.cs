/*
 * Holds one line of an item's stock ledger report. It groups item and SKU identity, the ledger
 * entry and its reference document, and opening and closing balances split into good, rejected,
 * rework and other stock. It also holds the matching inward and outward quantities, cost and value
 * figures, and party, branch, store, account and cost-center data, plus five numbered code/name
 * pairs. Every property passes its private field straight in and out, so no balance, running total
 * or cost is derived here. Unset numbers read 0, strings null and dates DateTime.MinValue.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class ItemStockLedgerReportDTO : ReportPaginationDTO
    {

        /// <summary>
        /// The item and SKU ids pair by name with the code and name strings that follow. Setting an
        /// id fills neither of them.
        /// </summary>
        private int itemid = 0;
        private int skuid = 0;
        private String itemcode;
        private String itemname;
        private String skucode;
        private String skuname;
        /// <summary>
        /// DateTime is a value type, so StockLedgerDate, ReferenceDate and CreatedOn can never be
        /// null. An unset one reads DateTime.MinValue, and callers must treat that value as "not
        /// set" themselves.
        /// </summary>
        private DateTime stockledgerdate;
        /// <summary>
        /// The transaction type has an id, a code and a name, while the transaction class below has
        /// only an id. All of them are stored independently.
        /// </summary>
        private int biztransactiontypeid = 0;
        private String biztransactiontypecode;
        private String biztransactiontypename;
        private int biztransactionclassid = 0;
        /// <summary>
        /// ObjectTypeId and ObjectId (whose field is declared further down) are two separate ints.
        /// Nothing here checks that they belong together.
        /// </summary>
        private int objecttypeid = 0;
        private String stockledgernumber;
        private String referencenumber;
        private DateTime referencedate;
        /// <summary>
        /// StockPostType is a bare int with no enum and no range check. Any value, including a
        /// negative one, is stored as given.
        /// </summary>
        private int stockposttype = 0;
        /// <summary>
        /// The opening block holds a total plus four breakdown fields, and nothing checks that they
        /// agree. For example, OpeningStock 100 with good 90, rejected 5, rework 3 and other 1 sums
        /// to 99 and is still accepted.
        /// </summary>
        private decimal openingstock = 0;
        private decimal openinggoodstock = 0;
        private decimal openingrejectedstock = 0;
        private decimal openingreworkstock = 0;
        private decimal openingotherstock = 0;
        /// <summary>
        /// Posted cost and posted value are separate fields. With OpeningStock 100 and
        /// OpeningPostedCost 2.5, OpeningPostedValue stays at 0 unless 250 is set explicitly.
        /// </summary>
        private decimal openingpostedcost = 0;
        private decimal openingpostedvalue = 0;
        /// <summary>
        /// The closing block mirrors the opening block. ClosingStock is not computed from opening
        /// plus inward minus outward, so each closing field holds only what the caller assigns.
        /// </summary>
        private decimal closingstock = 0;
        private decimal closinggoodstock = 0;
        private decimal closingrejectedstock = 0;
        private decimal closingreworkstock = 0;
        private decimal closingotherstock = 0;
        private decimal closingpostedcost = 0;
        private decimal closingpostedvalue = 0;
        /// <summary>
        /// Inward and outward each have a total and four breakdown fields (good, rejected, rework,
        /// other). The totals are not summed from the breakdowns.
        /// </summary>
        private decimal inwardquantity = 0;
        private decimal outwardquantity = 0;
        private decimal inwardgoodquantity = 0;
        private decimal outwardgoodquantity = 0;
        private decimal inwardrejectedquantity = 0;
        private decimal outwardrejectedquantity = 0;
        private decimal inwardreworkquantity = 0;
        private decimal outwardreworkquantity = 0;
        private decimal inwardotherquantity = 0;
        private decimal outwardotherquantity = 0;
        /// <summary>
        /// Rate, PostedCost and PostedValue are independent. Rate multiplied by a quantity is never
        /// written into PostedValue by this class.
        /// </summary>
        private decimal rate = 0;
        private decimal postedcost = 0;
        private decimal postedvalue = 0;
        private int objectid = 0;
        /// <summary>
        /// This field is a byte, so its range is 0 to 255. Assigning an int needs an explicit cast,
        /// and in an unchecked context (byte)256 yields 0.
        /// </summary>
        private byte skuapplicable = 0;
        /// <summary>
        /// Party branch, party and store each come as an id, a code and a name. Filling one part of
        /// a group leaves the others at 0 or null.
        /// </summary>
        private int partybranchid = 0;
        private String partybranchcode;
        private String partybranchname;
        private int partyid = 0;
        private String partycode;
        private String partyname;
        private int storeid = 0;
        private String storecode;
        private String storename;
        /// <summary>
        /// PartyBranchIdNew is a second branch id beside PartyBranchId. The two are stored
        /// separately, and neither is copied into the other.
        /// </summary>
        private int partybranchidnew = 0;
        /// <summary>
        /// This long is exposed as SLNO in upper case, while the other report DTOs in this
        /// namespace use SlNo. Name-based lookups must match the exact spelling.
        /// </summary>
        private long slno = 0;
        /// <summary>
        /// These fields back TotalPostedCost and TotalPostedValue, so the field names differ from
        /// the property names. A rename on one side must be traced through the getter and setter,
        /// not matched by name.
        /// </summary>
        private decimal totalcost = 0;
        private decimal totalvalue = 0;
        /// <summary>
        /// RunningClosing is only stored, never accumulated. A row's value is not its previous
        /// row's value plus inward minus outward unless the caller computes and sets it that way.
        /// </summary>
        private decimal runningclosing = 0;
        /// <summary>
        /// DeliveryType and DeliveryStatus are free-form strings with no allowed set of values.
        /// They default to null.
        /// </summary>
        private String deliverytype;
        private String deliverystatus;
        private DateTime createdon;
        private String accountcode;
        private String accountname;


        /// <summary>
        /// There are five code fields and five name fields, V1 through V5. Each one is an
        /// independent string, and V1Code pairs with V1Name only by naming.
        /// </summary>
        private String v1code;
        private String v2code;
        private String v3code;
        private String v4code;
        private String v5code;
        private String v1name;
        private String v2name;
        private String v3name;
        private String v4name;
        private String v5name;
        /// <summary>
        /// Cost-center code and name have no id field here, unlike party, branch and store.
        /// </summary>
        private String costcentercode;
        private String costcentername;

        public String AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }
        public String AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }
        public DateTime CreatedOn
        {
            get { return createdon; }
            set { createdon = value; }
        }
        public String DeliveryType
        {
            get { return deliverytype; }
            set { deliverytype = value; }
        }
        public String DeliveryStatus
        {
            get { return deliverystatus; }
            set { deliverystatus = value; }
        }
        public decimal RunningClosing
        {
            get { return runningclosing; }
            set { runningclosing = value; }
        }
        public long SLNO
        {
            get { return slno; }
            set { slno = value; }
        }
        /// <summary>
        /// This property is backed by totalcost, not a field named after it. TotalPostedValue below
        /// works the same way with totalvalue.
        /// </summary>
        public decimal TotalPostedCost
        {
            get { return totalcost; }
            set { totalcost = value; }
        }
        public decimal TotalPostedValue
        {
            get { return totalvalue; }
            set { totalvalue = value; }
        }

        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        public String PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        public String PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }
        public String StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }
        public String StoreName
        {
            get { return storename; }
            set { storename = value; }
        }
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        public String PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        public String PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        public String SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        public String SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        public String ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public String ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        public DateTime StockLedgerDate
        {
            get { return stockledgerdate; }
            set { stockledgerdate = value; }
        }
        /// <summary>
        /// The spelling here is BIZtransactionTypeId with a lower-case t, while
        /// BIZTransactionClassId uses an upper-case T. Code that finds these properties by name
        /// must use each exact form.
        /// </summary>
        public int BIZtransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        public int BIZTransactionClassId
        {
            get { return biztransactionclassid; }
            set { biztransactionclassid = value; }
        }
        public int ObjectTypeId
        {
            get { return objecttypeid; }
            set { objecttypeid = value; }
        }
        public int ObjectId
        {
            get { return objectid; }
            set { objectid = value; }
        }
        public String BIZtransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        public String BIZtransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        public String ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        public String StockLedgerNumber
        {
            get { return stockledgernumber; }
            set { stockledgernumber = value; }
        }
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }
        public int StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }
        public decimal OpeningStock
        {
            get { return openingstock; }
            set { openingstock = value; }
        }
        public decimal OpeningGoodStock
        {
            get { return openinggoodstock; }
            set { openinggoodstock = value; }
        }
        public decimal OpeningRejectedStock
        {
            get { return openingrejectedstock; }
            set { openingrejectedstock = value; }
        }
        public decimal OpeningReworkStock
        {
            get { return openingreworkstock; }
            set { openingreworkstock = value; }
        }
        public decimal OpeningOtherStock
        {
            get { return openingotherstock; }
            set { openingotherstock = value; }
        }
        public decimal OpeningPostedCost
        {
            get { return openingpostedcost; }
            set { openingpostedcost = value; }
        }
        public decimal OpeningPostedValue
        {
            get { return openingpostedvalue; }
            set { openingpostedvalue = value; }
        }
        public decimal ClosingStock
        {
            get { return closingstock; }
            set { closingstock = value; }
        }
        public decimal ClosingGoodStock
        {
            get { return closinggoodstock; }
            set { closinggoodstock = value; }
        }
        public decimal ClosingRejectedStock
        {
            get { return closingrejectedstock; }
            set { closingrejectedstock = value; }
        }
        public decimal ClosingReworkStock
        {
            get { return closingreworkstock; }
            set { closingreworkstock = value; }
        }
        public decimal ClosingOtherStock
        {
            get { return closingotherstock; }
            set { closingotherstock = value; }
        }
        public decimal ClosingPostedCost
        {
            get { return closingpostedcost; }
            set { closingpostedcost = value; }
        }
        public decimal ClosingPostedValue
        {
            get { return closingpostedvalue; }
            set { closingpostedvalue = value; }
        }
        public decimal InwardQuantity
        {
            get { return inwardquantity; }
            set { inwardquantity = value; }
        }
        public decimal OutwardQuantity
        {
            get { return outwardquantity; }
            set { outwardquantity = value; }
        }
        public decimal InwardGoodQuantity
        {
            get { return inwardgoodquantity; }
            set { inwardgoodquantity = value; }
        }
        public decimal OutwardGoodQuantity
        {
            get { return outwardgoodquantity; }
            set { outwardgoodquantity = value; }
        }
        public decimal InwardRejectedQuantity
        {
            get { return inwardrejectedquantity; }
            set { inwardrejectedquantity = value; }
        }
        public decimal OutwardRejectedQuantity
        {
            get { return outwardrejectedquantity; }
            set { outwardrejectedquantity = value; }
        }
        public decimal InwardReworkQuantity
        {
            get { return inwardreworkquantity; }
            set { inwardreworkquantity = value; }
        }
        public decimal OutwardReworkQuantity
        {
            get { return outwardreworkquantity; }
            set { outwardreworkquantity = value; }
        }
        public decimal InwardOtherQuantity
        {
            get { return inwardotherquantity; }
            set { inwardotherquantity = value; }
        }
        public decimal OutwardOtherQuantity
        {
            get { return outwardotherquantity; }
            set { outwardotherquantity = value; }
        }
        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        public decimal PostedValue
        {
            get { return postedvalue; }
            set { postedvalue = value; }
        }
        public decimal PostedCost
        {
            get { return postedcost; }
            set { postedcost = value; }
        }
        /// <summary>
        /// This property is a byte rather than a bool, so any value from 0 to 255 is stored.
        /// Nothing here limits it to 0 and 1.
        /// </summary>
        public byte SKUApplicable
        {
            get { return skuapplicable; }
            set { skuapplicable = value; }
        }
        public int PartyBranchIdNew
        {
            get { return partybranchidnew; }
            set { partybranchidnew = value; }
        }

        /// <summary>
        /// These properties pass their strings through unchanged. A null V-code with a set V-name,
        /// or the reverse, is accepted.
        /// </summary>
        public String V1Code
        {
            get { return v1code; }
            set { v1code = value; }
        }
        public String V2Code
        {
            get { return v2code; }
            set { v2code = value; }
        }
        public String V3Code
        {
            get { return v3code; }
            set { v3code = value; }
        }
        public String V4Code
        {
            get { return v4code; }
            set { v4code = value; }
        }
        public String V5Code
        {
            get { return v5code; }
            set { v5code = value; }
        }
        public String V1Name
        {
            get { return v1name; }
            set { v1name = value; }
        }
        public String V2Name
        {
            get { return v2name; }
            set { v2name = value; }
        }
        public String V3Name
        {
            get { return v3name; }
            set { v3name = value; }
        }
        public String V4Name
        {
            get { return v4name; }
            set { v4name = value; }
        }
        public String V5Name
        {
            get { return v5name; }
            set { v5name = value; }
        }
        public String CostCenterCode
        {
            get { return costcentercode; }
            set { costcentercode = value; }
        }
        public String CostCenterName
        {
            get { return costcentername; }
            set { costcentername = value; }
        }
    }
}

/*
 * Carries one stock-ledger row for a report that also shows lot and pack details. A row holds item
 * and SKU identity, transaction type and class, reference numbers, and opening, inward, outward
 * and closing quantities split by condition. It also holds posted cost and value, party, branch,
 * store and person, and lot figures. Every member is a private field behind a public get/set pair
 * that stores and returns the value unchanged, so nothing is validated, rounded or computed here;
 * totals and balances arrive already worked out by whoever fills the object. Members never
 * assigned keep C# defaults: 0 for numbers, null for strings and DateTime.MinValue for dates.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    /// <summary>
    /// Deriving from ReportPaginationDTO lets the same object carry a ledger row and whatever
    /// members that base class declares. Because no member is derived from another, an instance can
    /// hold figures that do not agree with each other, and only the code that fills it decides
    /// whether they do.
    /// </summary>
    public class StockLedgerWithLotandPackDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Identifiers such as itemid, skuid, partyid, storeid and lotid are plain int with no
        /// initializer, so an object that was never filled reads 0 and cannot be told apart, from
        /// these fields alone, from one deliberately given 0.
        /// </summary>
        private int itemid;
        private int skuid;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        /// <summary>
        /// stockledgerdate and referencedate are non-nullable DateTime, so a missing date cannot be
        /// null; it stays DateTime.MinValue and can only be detected by comparing with that value.
        /// </summary>
        private System.DateTime stockledgerdate;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private int biztransactionclassid;
        private string biztransactionclasscode;
        private string biztransactionclassname;
        private int objecttypeid;
        private string stockledgernumber;
        private string referencenumber;
        private System.DateTime referencedate;
        /// <summary>
        /// stockposttype is a bare int; no enum or range check limits which numbers it may hold.
        /// </summary>
        private int stockposttype;
        /// <summary>
        /// Opening, closing, inward and outward figures each come as a total plus good, rejected,
        /// rework and other parts, all separate decimals. For example, setting openinggoodstock to
        /// 8 and openingrejectedstock to 2 leaves openingstock at 0 until 10 is assigned to it
        /// separately.
        /// </summary>
        private decimal openingstock;
        private decimal openinggoodstock;
        private decimal openingrejectedstock;
        private decimal openingreworkstock;
        private decimal openingotherstock;
        /// <summary>
        /// Opening and closing posted cost and value are stored separately from the row's own
        /// postedcost and postedvalue, so writing one pair never changes the other.
        /// </summary>
        private decimal openingpostedcost;
        private decimal openingpostedvalue;
        private decimal closingstock;
        private decimal closinggoodstock;
        private decimal closingrejectedstock;
        private decimal closingreworkstock;
        private decimal closingotherstock;
        private decimal closingpostedcost;
        private decimal closingpostedvalue;
        private decimal inwardquantity;
        private decimal outwardquantity;
        private decimal inwardgoodquantity;
        private decimal outwardgoodquantity;
        private decimal inwardrejectedquantity;
        private decimal outwardrejectedquantity;
        private decimal inwardreworkquantity;
        private decimal outwardreworkquantity;
        private decimal inwardotherquantity;
        private decimal outwardotherquantity;
        /// <summary>
        /// rate, postedcost and postedvalue are not linked: with rate 5 and an inward quantity of
        /// 4, postedvalue stays 0 unless the filler assigns 20 itself.
        /// </summary>
        private decimal rate;
        private decimal postedcost;
        private decimal postedvalue;
        private int objectid;
        /// <summary>
        /// skuapplicable is a byte, so it accepts 0 to 255; nothing here restricts it to two
        /// values.
        /// </summary>
        private byte skuapplicable;
        private int partybranchid;
        private string partybranchcode;
        private string partybranchname;
        private int partyid;
        private string partycode;
        private string partyname;
        private int storeid;
        private string storecode;
        private string storename;
        /// <summary>
        /// partybranchidnew is a separate field from partybranchid; setting either leaves the other
        /// as it was.
        /// </summary>
        private int partybranchidnew;
        /// <summary>
        /// slno is a long, so serial numbers above int.MaxValue (2,147,483,647) still fit.
        /// </summary>
        private long slno;
        /// <summary>
        /// totalcost and totalvalue are exposed as TotalPostedCost and TotalPostedValue, so
        /// searching for those property names will not find these field names.
        /// </summary>
        private decimal totalcost;
        private decimal totalvalue;
        /// <summary>
        /// runningclosing is stored as given and is not recalculated when any inward or outward
        /// quantity changes.
        /// </summary>
        private decimal runningclosing;
        /// <summary>
        /// Lot and pack fields describe the lot on this row; lotquantity is independent of the
        /// inward and outward quantities.
        /// </summary>
        private decimal lotquantity;
        private string lotnumber;
        private string packnumber;
        private string remarks;
        private int lotid;
        private string uomcode;
        private decimal lotcost;
        private decimal lotvalue;
        private string personcode;
        private string personname;
        /// <summary>
        /// objectdetailid sits next to objectid and objecttypeid, and all three are filled
        /// independently.
        /// </summary>
        private int objectdetailid;
        /// <summary>
        /// LotCost and LotValue are independent of PostedCost and PostedValue; nothing multiplies
        /// LotQuantity by LotCost to produce LotValue.
        /// </summary>
        public decimal LotCost
        {
            get
            {
                return lotcost;
            }
            set
            {
                lotcost = value;
            }
        }

        public decimal LotValue
        {
            get
            {
                return lotvalue;
            }
            set
            {
                lotvalue = value;
            }
        }

        /// <summary>
        /// ObjectDetailId is an int and reads 0 when never assigned.
        /// </summary>
        public int ObjectDetailId
        {
            get
            {
                return objectdetailid;
            }
            set
            {
                objectdetailid = value;
            }
        }
        /// <summary>
        /// PersonCode and PersonName are plain strings with no id beside them, unlike party, branch
        /// and store, which also carry an int id.
        /// </summary>
        public string PersonCode
        {
            get
            {
                return personcode;
            }
            set
            {
                personcode = value;
            }
        }
        public string PersonName
        {
            get
            {
                return personname;
            }
            set
            {
                personname = value;
            }
        }
        /// <summary>
        /// UOMCode is returned exactly as assigned and may be null; no lookup or case change
        /// happens here.
        /// </summary>
        public string UOMCode
        {
            get
            {
                return uomcode;
            }
            set
            {
                uomcode = value;
            }
        }

        /// <summary>
        /// RunningClosing holds whatever balance the filler assigned, such as 30 after an opening
        /// of 20 and an inward of 10, but the class does not perform that addition.
        /// </summary>
        public decimal RunningClosing
        {
            get
            {
                return runningclosing;
            }
            set
            {
                runningclosing = value;
            }
        }

        /// <summary>
        /// SLNO reads and writes slno; the upper-case name differs from the SlNo property in
        /// StockPositionDetailReportDTO, so a case-sensitive name match would not pair them.
        /// </summary>
        public long SLNO
        {
            get
            {
                return slno;
            }
            set
            {
                slno = value;
            }
        }

        /// <summary>
        /// Reads and writes totalcost, not postedcost or closingpostedcost, so setting
        /// TotalPostedCost leaves PostedCost and ClosingPostedCost unchanged.
        /// </summary>
        public decimal TotalPostedCost
        {
            get
            {
                return totalcost;
            }
            set
            {
                totalcost = value;
            }
        }

        /// <summary>
        /// Reads and writes totalvalue, kept apart from postedvalue and closingpostedvalue in the
        /// same way as TotalPostedCost.
        /// </summary>
        public decimal TotalPostedValue

        {
            get
            {
                return totalvalue;
            }
            set
            {
                totalvalue = value;
            }
        }



        /// <summary>
        /// Party, store and party branch each have an id, code and name set independently, so a
        /// code and name can disagree with the id if the filler sets them inconsistently.
        /// </summary>
        public int PartyId
        {
            get
            {
                return partyid;
            }
            set
            {
                partyid = value;
            }
        }
        public string PartyCode
        {
            get
            {
                return partycode;
            }
            set
            {
                partycode = value;
            }
        }
        public string PartyName
        {
            get
            {
                return partyname;
            }
            set
            {
                partyname = value;
            }
        }

        public int StoreId
        {
            get
            {
                return storeid;
            }
            set
            {
                storeid = value;
            }
        }
        public string StoreCode
        {
            get
            {
                return storecode;
            }
            set
            {
                storecode = value;
            }
        }
        public string StoreName
        {
            get
            {
                return storename;
            }
            set
            {
                storename = value;
            }
        }
        /// <summary>
        /// PartyBranchId and PartyBranchIdNew are two separate values; code reading one never sees
        /// a value written to the other.
        /// </summary>
        public int PartyBranchId
        {
            get
            {
                return partybranchid;
            }
            set
            {
                partybranchid = value;
            }
        }
        public string PartyBranchCode
        {
            get
            {
                return partybranchcode;
            }
            set
            {
                partybranchcode = value;
            }
        }
        public string PartyBranchName
        {
            get
            {
                return partybranchname;
            }
            set
            {
                partybranchname = value;
            }
        }
        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }
        /// <summary>
        /// SKU members in this class use upper-case SKU (SKUId, SKUCode, SKUName), while
        /// StockPositionDetailReportDTO spells them SkuId, SkuCode and SkuName.
        /// </summary>
        public int SKUId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }
        public System.String SKUCode
        {
            get
            {
                return this.skucode;
            }
            set
            {
                this.skucode = value;
            }
        }
        public System.String SKUName
        {
            get
            {
                return this.skuname;
            }
            set
            {
                this.skuname = value;
            }
        }
        public System.String ItemCode
        {
            get
            {
                return this.itemcode;
            }
            set
            {
                this.itemcode = value;
            }
        }
        public System.String ItemName
        {
            get
            {
                return this.itemname;
            }
            set
            {
                this.itemname = value;
            }
        }

        /// <summary>
        /// Stock ledger Date - datatype=datetime
        /// </summary>
        public System.DateTime StockLedgerDate
        {
            // The DateTime is returned with whatever Kind the caller assigned; no conversion to
            // local or UTC time happens in this getter or its setter.
            get
            {
                return this.stockledgerdate;
            }
            set
            {
                this.stockledgerdate = value;
            }
        }

        /// <summary>
        /// Id of the transaction Type id - datatype=int
        /// </summary>
        public int BIZtransactionTypeId
        {
            get
            {
                return this.biztransactiontypeid;
            }
            set
            {
                this.biztransactiontypeid = value;
            }
        }
        /// <summary>
        /// BIZTransactionClassId uses an upper-case T, while BIZtransactionTypeId uses a lower-case
        /// t; reflection or binding by exact name must use each spelling as written.
        /// </summary>
        public int BIZTransactionClassId
        {
            get
            {
                return this.biztransactionclassid;
            }
            set
            {
                this.biztransactionclassid = value;
            }
        }
        /// <summary>
        /// ObjectTypeId and ObjectId are separate ints, and nothing here checks that an ObjectId
        /// belongs to the given type.
        /// </summary>
        public int ObjectTypeId
        {
            get
            {
                return this.objecttypeid;
            }
            set
            {
                this.objecttypeid = value;
            }
        }
        public int ObjectId
        {
            get
            {
                return this.objectid;
            }
            set
            {
                this.objectid = value;
            }
        }

        /// <summary>
        /// Transaction Type  Code - datatype=varchar-20
        /// </summary>
        public System.String BIZtransactionTypeCode
        {
            get
            {
                return this.biztransactiontypecode;
            }
            set
            {
                this.biztransactiontypecode = value;
            }
        }

        /// <summary>
        /// Transaction Type Name - datatype=varchar-100
        /// </summary>
        public System.String BIZtransactionTypeName
        {
            get
            {
                return this.biztransactiontypename;
            }
            set
            {
                this.biztransactiontypename = value;
            }
        }

        /// <summary>
        /// ClassCode - datatype=varchar-30
        /// </summary>
        public System.String BIZTransactionClassCode
        {
            get
            {
                return this.biztransactionclasscode;
            }
            set
            {
                this.biztransactionclasscode = value;
            }
        }

        public System.String BIZTransactionClassName
        {
            get
            {
                return this.biztransactionclassname;
            }
            set
            {
                this.biztransactionclassname = value;
            }
        }
        /// <summary>
        /// Reference number - datatype=varchar-30
        /// </summary>
        public System.String ReferenceNumber
        {
            get
            {
                return this.referencenumber;
            }
            set
            {
                this.referencenumber = value;
            }
        }

        /// <summary>
        /// Transaction number Name - datatype=varchar-30
        /// </summary>
        public System.String StockLedgerNumber
        {
            get
            {
                return this.stockledgernumber;
            }
            set
            {
                this.stockledgernumber = value;
            }
        }

        /// <summary>
        /// Reference date - datatype=datetime
        /// </summary>
        public System.DateTime ReferenceDate
        {
            // ReferenceDate is kept apart from StockLedgerDate, so the two can differ on the same
            // row.
            get
            {
                return this.referencedate;
            }
            set
            {
                this.referencedate = value;
            }
        }

        /// <summary>
        /// StockPostType - datatype=int
        /// </summary>
        public int StockPostType
        {
            // Any int is accepted, including negative values, since the setter only copies the
            // value.
            get
            {
                return this.stockposttype;
            }
            set
            {
                this.stockposttype = value;
            }
        }
        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal OpeningStock
        {
            // The decimal(10,2) note is not enforced by C#: assigning 12.345m keeps all three
            // decimals, and values wider than ten digits are accepted as well.
            get
            {
                return this.openingstock;
            }
            set
            {
                this.openingstock = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal OpeningGoodStock
        {
            get
            {
                return this.openinggoodstock;
            }
            set
            {
                this.openinggoodstock = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal OpeningRejectedStock
        {
            get
            {
                return this.openingrejectedstock;
            }
            set
            {
                this.openingrejectedstock = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal OpeningReworkStock
        {
            get
            {
                return this.openingreworkstock;
            }
            set
            {
                this.openingreworkstock = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal OpeningOtherStock
        {
            get
            {
                return this.openingotherstock;
            }
            set
            {
                this.openingotherstock = value;
            }
        }
        /// <summary>
        /// Opening posted cost and value are plain decimals, and nothing derives them from
        /// OpeningStock and Rate.
        /// </summary>
        public decimal OpeningPostedCost
        {
            get
            {
                return this.openingpostedcost;
            }
            set
            {
                this.openingpostedcost = value;
            }
        }

        public decimal OpeningPostedValue
        {
            get
            {
                return this.openingpostedvalue;
            }
            set
            {
                this.openingpostedvalue = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal ClosingStock
        {
            // ClosingStock is not computed from OpeningStock plus InwardQuantity minus
            // OutwardQuantity; it returns only the stored value.
            get
            {
                return this.closingstock;
            }
            set
            {
                this.closingstock = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal ClosingGoodStock
        {
            get
            {
                return this.closinggoodstock;
            }
            set
            {
                this.closinggoodstock = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal ClosingRejectedStock
        {
            get
            {
                return this.closingrejectedstock;
            }
            set
            {
                this.closingrejectedstock = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal ClosingReworkStock
        {
            get
            {
                return this.closingreworkstock;
            }
            set
            {
                this.closingreworkstock = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal ClosingOtherStock
        {
            get
            {
                return this.closingotherstock;
            }
            set
            {
                this.closingotherstock = value;
            }
        }
        public decimal ClosingPostedCost
        {
            get
            {
                return this.closingpostedcost;
            }
            set
            {
                this.closingpostedcost = value;
            }
        }

        public decimal ClosingPostedValue
        {
            get
            {
                return this.closingpostedvalue;
            }
            set
            {
                this.closingpostedvalue = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal InwardQuantity
        {
            // Inward and outward quantities are each stored as given; no sign check stops a
            // negative number here.
            get
            {
                return this.inwardquantity;
            }
            set
            {
                this.inwardquantity = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal OutwardQuantity
        {
            get
            {
                return this.outwardquantity;
            }
            set
            {
                this.outwardquantity = value;
            }
        }
        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal InwardGoodQuantity
        {
            // This getter reads the field without the this. prefix that its setter uses; both
            // refer to the same field.
            get
            {
                return inwardgoodquantity;
            }
            set
            {
                this.inwardgoodquantity = value;
            }

        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal OutwardGoodQuantity
        {
            get
            {
                return this.outwardgoodquantity;
            }
            set
            {
                this.outwardgoodquantity = value;
            }
        }
        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal InwardRejectedQuantity
        {
            get
            {
                return this.inwardrejectedquantity;
            }
            set
            {
                this.inwardrejectedquantity = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal OutwardRejectedQuantity
        {
            get
            {
                return this.outwardrejectedquantity;
            }
            set
            {
                this.outwardrejectedquantity = value;
            }
        }
        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal InwardReworkQuantity
        {
            get
            {
                return this.inwardreworkquantity;
            }
            set
            {
                this.inwardreworkquantity = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal OutwardReworkQuantity
        {
            get
            {
                return this.outwardreworkquantity;
            }
            set
            {
                this.outwardreworkquantity = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal InwardOtherQuantity
        {
            get
            {
                return this.inwardotherquantity;
            }
            set
            {
                this.inwardotherquantity = value;
            }
        }

        /// <summary>
        /// Quantity - datatype=decimal(10,2)
        /// </summary>
        public decimal OutwardOtherQuantity
        {
            get
            {
                return this.outwardotherquantity;
            }
            set
            {
                this.outwardotherquantity = value;
            }
        }
        /// <summary>
        /// Rate is a stored decimal and is not recomputed from PostedValue divided by a quantity,
        /// so a zero quantity causes no division here.
        /// </summary>
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                this.rate = value;
            }
        }
        public decimal PostedValue
        {
            get
            {
                return this.postedvalue;
            }
            set
            {
                this.postedvalue = value;
            }
        }

        public decimal PostedCost
        {
            get
            {
                return this.postedcost;
            }
            set
            {
                this.postedcost = value;
            }
        }

        /// <summary>
        /// SKUApplicable returns the byte as stored, so callers treating it as a flag must decide
        /// themselves how values other than 0 and 1 are read.
        /// </summary>
        public byte SKUApplicable
        {
            get
            {
                return this.skuapplicable;
            }
            set
            {
                this.skuapplicable = value;
            }
        }
        public int PartyBranchIdNew
        {
            get
            {
                return partybranchidnew;
            }
            set
            {
                partybranchidnew = value;
            }
        }

        /// <summary>
        /// LotQuantity is the quantity for the lot on this row and is kept apart from every inward,
        /// outward and closing figure.
        /// </summary>
        public decimal LotQuantity
        {
            get
            {
                return lotquantity;
            }
            set
            {
                this.lotquantity = value;
            }
        }
        /// <summary>
        /// LotNumber and PackNumber are free strings; they may be null or empty, and neither is
        /// checked against LotId.
        /// </summary>
        public string LotNumber
        {
            get
            {
                return this.lotnumber;
            }
            set
            {
                this.lotnumber = value;
            }
        }
        public string PackNumber
        {
            get
            {
                return this.packnumber;
            }
            set
            {
                this.packnumber = value;
            }
        }
        /// <summary>
        /// Remarks is returned exactly as assigned, with no trimming or length limit.
        /// </summary>
        public string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
            }
        }
        /// <summary>
        /// LotId defaults to 0, which a caller cannot tell apart from an explicit 0 without other
        /// context.
        /// </summary>
        public int LotId
        {
            get
            {
                return this.lotid;
            }
            set
            {
                this.lotid = value;
            }
        }
    }
}

/*
 * Holds one allocation adjustment row as it passes between layers. Besides the adjustment's own
 * number, dates, type, reason, match type, quantities, nature, status, version and audit fields,
 * it carries id, code and name values for the related OU, transaction type, adjust transaction
 * type and its class, store, party, party branch, work center, item and SKU, plus the alloted
 * allocation id. Every property reads and writes its backing field directly, with no checks or
 * side effects. Unset values keep their defaults: 0 for numbers, null for strings and
 * DateTime.MinValue for dates.
 */
using System;

namespace TalraVia.DTO.AllocationAdjust
{
    /// <summary>
    /// This class provides setter and getter for fields in table TALLOCATIONADJUST
    /// </summary>
    public class AllocationAdjustDTO
    {

        #region Fields

        /// <summary>
        /// AllocationAdjustId
        /// </summary>
        private int allocationadjustid;
        /// <summary>
        /// OUId
        /// </summary>
        private int ouid;
        /// <summary>
        /// OUCode
        /// </summary>
        private string oucode;
        /// <summary>
        /// OUName
        /// </summary>
        private string ouname;
        /// <summary>
        /// BizTransactionTypeId
        /// </summary>
        private int biztransactiontypeid;
        /// <summary>
        /// BizTransactionTypeCode
        /// </summary>
        private string biztransactiontypecode;
        /// <summary>
        /// BizTransactionTypeName
        /// </summary>
        private string biztransactiontypename;
        /// <summary>
        /// AllocationAdjustAdjustNumber
        /// </summary>
        private string allocationadjustadjustnumber;
        /// <summary>
        /// AllocationAdjustAdjustDate
        /// </summary>
        private System.DateTime allocationadjustadjustdate;
        /// <summary>
        /// AllocationAdjustReferenceNumber
        /// </summary>
        private string allocationadjustreferencenumber;
        /// <summary>
        /// AllocationAdjustReferenceDate
        /// </summary>
        private System.DateTime allocationadjustreferencedate;
        /// <summary>
        /// AllocationAdjustAdjustType
        /// </summary>
        private byte allocationadjustadjusttype;
        /// <summary>
        /// AllocationAdjustReason
        /// </summary>
        private string allocationadjustreason;
        /// <summary>
        /// AllocationAdjustMatchType
        /// </summary>
        private byte allocationadjustmatchtype;
        /// <summary>
        /// AdjustBizTransactionTypeId
        /// </summary>
        private int adjustbiztransactiontypeid;
        /// <summary>
        /// AdjustBizTransactionTypeCode
        /// </summary>
        private string adjustbiztransactiontypecode;
        /// <summary>
        /// AdjustBizTransactionTypeName
        /// </summary>
        private string adjustbiztransactiontypename;
        /// <summary>
        /// AdjustBizTransactionTypeBIZTransactionTypeClassId
        /// </summary>
        private int adjustbiztransactiontypebiztransactiontypeclassid;
        /// <summary>
        /// AdjustBizTransactionTypeBIZTransactionTypeClassName
        /// </summary>
        private string adjustbiztransactiontypebiztransactiontypeclassname;
        /// <summary>
        /// StoreId
        /// </summary>
        private int storeid;
        /// <summary>
        /// StoreCode
        /// </summary>
        private string storecode;
        /// <summary>
        /// StoreName
        /// </summary>
        private string storename;
        /// <summary>
        /// PartyId
        /// </summary>
        private int partyid;
        /// <summary>
        /// PartyCode
        /// </summary>
        private string partycode;
        /// <summary>
        /// PartyName
        /// </summary>
        private string partyname;
        /// <summary>
        /// PartyBranchId
        /// </summary>
        private int partybranchid;
        /// <summary>
        /// PartyBranchCode
        /// </summary>
        private string partybranchcode;
        /// <summary>
        /// PartyBranchName
        /// </summary>
        private string partybranchname;
        /// <summary>
        /// WorkCenterId
        /// </summary>
        private int workcenterid;
        /// <summary>
        /// WorkCenterCode
        /// </summary>
        private string workcentercode;
        /// <summary>
        /// WorkCenterName
        /// </summary>
        private string workcentername;
        /// <summary>
        /// AllotedAllocationId
        /// </summary>
        private int allotedallocationid;
        /// <summary>
        /// ItemId
        /// </summary>
        private int itemid;
        /// <summary>
        /// ItemCode
        /// </summary>
        private string itemcode;
        /// <summary>
        /// ItemName
        /// </summary>
        private string itemname;
        /// <summary>
        /// SKUId
        /// </summary>
        private int skuid;
        /// <summary>
        /// SKUName
        /// </summary>
        private string skuname;
        /// <summary>
        /// SKUCode
        /// </summary>
        private string skucode;
        /// <summary>
        /// AllocationAdjustQuantity
        /// </summary>
        private double allocationadjustquantity;
        /// <summary>
        /// AllocationAdjustAdjustedQuantity
        /// </summary>
        private double allocationadjustadjustedquantity;
        /// <summary>
        /// AllocationAdjustNature
        /// </summary>
        private byte allocationadjustnature;
        /// <summary>
        /// AllocationAdjustStatus
        /// </summary>
        private byte allocationadjuststatus;
        /// <summary>
        /// AllocationAdjustVersion
        /// </summary>
        private short allocationadjustversion;
        /// <summary>
        /// AllocationAdjustCreatedById
        /// </summary>
        private int allocationadjustcreatedbyid;
        /// <summary>
        /// AllocationAdjustCreatedOn
        /// </summary>
        private System.DateTime allocationadjustcreatedon;
        /// <summary>
        /// AllocationAdjustModifiedById
        /// </summary>
        private int allocationadjustmodifiedbyid;
        /// <summary>
        /// AllocationAdjustModifiedOn
        /// </summary>
        private System.DateTime allocationadjustmodifiedon;

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// AllocationAdjustId
        /// </summary>
        public int AllocationAdjustId
        {
            // Reads 0 until assigned.
            get
            {
                return allocationadjustid;
            }
            // Accepts any int, including 0 and negatives; nothing here checks it.
            set
            {
                allocationadjustid = value;
            }
        }

        /// <summary>
        /// OUId
        /// </summary>
        public int OUId
        {
            // OUId, OUCode and OUName are independent fields. Setting one does not update the
            // others, so the caller keeps the three consistent.
            get
            {
                return ouid;
            }
            set
            {
                ouid = value;
            }
        }

        /// <summary>
        /// OUCode
        /// </summary>
        public string OUCode
        {
            // Null until assigned.
            get
            {
                return oucode;
            }
            set
            {
                oucode = value;
            }
        }

        /// <summary>
        /// OUName
        /// </summary>
        public string OUName
        {
            get
            {
                return ouname;
            }
            set
            {
                ouname = value;
            }
        }

        /// <summary>
        /// BizTransactionTypeId
        /// </summary>
        public int BizTransactionTypeId
        {
            // Belongs to the main transaction type group; the Adjust-prefixed group further down
            // is stored separately and is not linked to this one.
            get
            {
                return biztransactiontypeid;
            }
            set
            {
                biztransactiontypeid = value;
            }
        }

        /// <summary>
        /// BizTransactionTypeCode
        /// </summary>
        public string BizTransactionTypeCode
        {
            get
            {
                return biztransactiontypecode;
            }
            set
            {
                biztransactiontypecode = value;
            }
        }

        /// <summary>
        /// BizTransactionTypeName
        /// </summary>
        public string BizTransactionTypeName
        {
            get
            {
                return biztransactiontypename;
            }
            set
            {
                biztransactiontypename = value;
            }
        }

        /// <summary>
        /// AllocationAdjustAdjustNumber
        /// </summary>
        public string AllocationAdjustAdjustNumber
        {
            get
            {
                return allocationadjustadjustnumber;
            }
            set
            {
                allocationadjustadjustnumber = value;
            }
        }

        /// <summary>
        /// AllocationAdjustAdjustDate
        /// </summary>
        public System.DateTime AllocationAdjustAdjustDate
        {
            // Reads DateTime.MinValue until assigned.
            get
            {
                return allocationadjustadjustdate;
            }
            // Stores the value as given, including its Kind, with no time-zone conversion.
            set
            {
                allocationadjustadjustdate = value;
            }
        }

        /// <summary>
        /// AllocationAdjustReferenceNumber
        /// </summary>
        public string AllocationAdjustReferenceNumber
        {
            get
            {
                return allocationadjustreferencenumber;
            }
            set
            {
                allocationadjustreferencenumber = value;
            }
        }

        /// <summary>
        /// AllocationAdjustReferenceDate
        /// </summary>
        public System.DateTime AllocationAdjustReferenceDate
        {
            get
            {
                return allocationadjustreferencedate;
            }
            set
            {
                allocationadjustreferencedate = value;
            }
        }

        /// <summary>
        /// AllocationAdjustAdjustType
        /// </summary>
        public byte AllocationAdjustAdjustType
        {
            // A byte holds 0–255. Assigning an int needs an explicit cast, which wraps in an
            // unchecked context: (byte)256 stores 0.
            get
            {
                return allocationadjustadjusttype;
            }
            set
            {
                allocationadjustadjusttype = value;
            }
        }

        /// <summary>
        /// AllocationAdjustReason
        /// </summary>
        public string AllocationAdjustReason
        {
            get
            {
                return allocationadjustreason;
            }
            set
            {
                allocationadjustreason = value;
            }
        }

        /// <summary>
        /// AllocationAdjustMatchType
        /// </summary>
        public byte AllocationAdjustMatchType
        {
            // Stored as a byte like the adjust type, with the same 0–255 range.
            get
            {
                return allocationadjustmatchtype;
            }
            set
            {
                allocationadjustmatchtype = value;
            }
        }

        /// <summary>
        /// AdjustBizTransactionTypeId
        /// </summary>
        public int AdjustBizTransactionTypeId
        {
            // Independent of BizTransactionTypeId; setting one leaves the other unchanged.
            get
            {
                return adjustbiztransactiontypeid;
            }
            set
            {
                adjustbiztransactiontypeid = value;
            }
        }

        /// <summary>
        /// AdjustBizTransactionTypeCode
        /// </summary>
        public string AdjustBizTransactionTypeCode
        {
            get
            {
                return adjustbiztransactiontypecode;
            }
            set
            {
                adjustbiztransactiontypecode = value;
            }
        }

        /// <summary>
        /// AdjustBizTransactionTypeName
        /// </summary>
        public string AdjustBizTransactionTypeName
        {
            get
            {
                return adjustbiztransactiontypename;
            }
            set
            {
                adjustbiztransactiontypename = value;
            }
        }

        /// <summary>
        /// AdjustBizTransactionTypeBIZTransactionTypeClassId
        /// </summary>
        public int AdjustBizTransactionTypeBIZTransactionTypeClassId
        {
            // Stored separately from AdjustBizTransactionTypeId; no lookup fills it from that id.
            get
            {
                return adjustbiztransactiontypebiztransactiontypeclassid;
            }
            set
            {
                adjustbiztransactiontypebiztransactiontypeclassid = value;
            }
        }

        /// <summary>
        /// AdjustBizTransactionTypeBIZTransactionTypeClassName
        /// </summary>
        public string AdjustBizTransactionTypeBIZTransactionTypeClassName
        {
            get
            {
                return adjustbiztransactiontypebiztransactiontypeclassname;
            }
            set
            {
                adjustbiztransactiontypebiztransactiontypeclassname = value;
            }
        }

        /// <summary>
        /// StoreId
        /// </summary>
        public int StoreId
        {
            // Store, party, party branch and work center each keep their id, code and name as
            // separate values, and nothing here ties them together.
            get
            {
                return storeid;
            }
            set
            {
                storeid = value;
            }
        }

        /// <summary>
        /// StoreCode
        /// </summary>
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

        /// <summary>
        /// StoreName
        /// </summary>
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
        /// PartyId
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

        /// <summary>
        /// PartyCode
        /// </summary>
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

        /// <summary>
        /// PartyName
        /// </summary>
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

        /// <summary>
        /// PartyBranchId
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

        /// <summary>
        /// PartyBranchCode
        /// </summary>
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

        /// <summary>
        /// PartyBranchName
        /// </summary>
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

        /// <summary>
        /// WorkCenterId
        /// </summary>
        public int WorkCenterId
        {
            get
            {
                return workcenterid;
            }
            set
            {
                workcenterid = value;
            }
        }

        /// <summary>
        /// WorkCenterCode
        /// </summary>
        public string WorkCenterCode
        {
            get
            {
                return workcentercode;
            }
            set
            {
                workcentercode = value;
            }
        }

        /// <summary>
        /// WorkCenterName
        /// </summary>
        public string WorkCenterName
        {
            get
            {
                return workcentername;
            }
            set
            {
                workcentername = value;
            }
        }

        /// <summary>
        /// AllotedAllocationId
        /// </summary>
        public int AllotedAllocationId
        {
            // Reads 0 until assigned; nothing here links it to AllocationAdjustId.
            get
            {
                return allotedallocationid;
            }
            set
            {
                allotedallocationid = value;
            }
        }

        /// <summary>
        /// ItemId
        /// </summary>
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
        /// ItemCode
        /// </summary>
        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }

        /// <summary>
        /// ItemName
        /// </summary>
        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }

        /// <summary>
        /// SKUId
        /// </summary>
        public int SKUId
        {
            // The SKU's id, name and code are separate fields, just like the item's fields above.
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }

        /// <summary>
        /// SKUName
        /// </summary>
        public string SKUName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }

        /// <summary>
        /// SKUCode
        /// </summary>
        public string SKUCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }

        /// <summary>
        /// AllocationAdjustQuantity
        /// </summary>
        public double AllocationAdjustQuantity
        {
            // A double is stored exactly as assigned, with no rounding, so 0.1 + 0.2 is kept as
            // 0.30000000000000004.
            get
            {
                return allocationadjustquantity;
            }
            set
            {
                allocationadjustquantity = value;
            }
        }

        /// <summary>
        /// AllocationAdjustAdjustedQuantity
        /// </summary>
        public double AllocationAdjustAdjustedQuantity
        {
            // Stored independently of AllocationAdjustQuantity; no relation between the two
            // quantities is enforced here.
            get
            {
                return allocationadjustadjustedquantity;
            }
            set
            {
                allocationadjustadjustedquantity = value;
            }
        }

        /// <summary>
        /// AllocationAdjustNature
        /// </summary>
        public byte AllocationAdjustNature
        {
            // A byte, so 0–255.
            get
            {
                return allocationadjustnature;
            }
            set
            {
                allocationadjustnature = value;
            }
        }

        /// <summary>
        /// AllocationAdjustStatus
        /// </summary>
        public byte AllocationAdjustStatus
        {
            // A byte, so 0–255; it reads 0 until assigned.
            get
            {
                return allocationadjuststatus;
            }
            set
            {
                allocationadjuststatus = value;
            }
        }

        /// <summary>
        /// AllocationAdjustVersion
        /// </summary>
        public short AllocationAdjustVersion
        {
            // A short holds -32768 to 32767. Adding 1 to 32767 in an unchecked context wraps to
            // -32768.
            get
            {
                return allocationadjustversion;
            }
            set
            {
                allocationadjustversion = value;
            }
        }

        /// <summary>
        /// AllocationAdjustCreatedById
        /// </summary>
        public int AllocationAdjustCreatedById
        {
            // Not filled automatically; whoever builds the object assigns the creator.
            get
            {
                return allocationadjustcreatedbyid;
            }
            set
            {
                allocationadjustcreatedbyid = value;
            }
        }

        /// <summary>
        /// AllocationAdjustCreatedOn
        /// </summary>
        public System.DateTime AllocationAdjustCreatedOn
        {
            // Reads DateTime.MinValue until assigned; the setter does not stamp the current time.
            get
            {
                return allocationadjustcreatedon;
            }
            set
            {
                allocationadjustcreatedon = value;
            }
        }

        /// <summary>
        /// AllocationAdjustModifiedById
        /// </summary>
        public int AllocationAdjustModifiedById
        {
            get
            {
                return allocationadjustmodifiedbyid;
            }
            // Like the created-by pair, this is set only by explicit assignment.
            set
            {
                allocationadjustmodifiedbyid = value;
            }
        }

        /// <summary>
        /// AllocationAdjustModifiedOn
        /// </summary>
        public System.DateTime AllocationAdjustModifiedOn
        {
            // Nothing here updates this when other properties change.
            get
            {
                return allocationadjustmodifiedon;
            }
            set
            {
                allocationadjustmodifiedon = value;
            }
        }

        #endregion Public Properties
    }
}

/*
 * Holds one stock reservation record as mutable data. It carries the organisation unit, period and
 * transaction type, the reservation's own number and reference, a For group and a From group of
 * object and allocation references, the item, SKU, lot, pack and store, three quantities, and
 * status, version and audit values. Each property only stores and returns its field, and no
 * property reads or updates another, so ids, codes and names stay consistent only if a caller sets
 * them together. The class derives from FinalRootFrame and declares every property virtual.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Base;

namespace TalraVia.DTO.StockReservation
{
    /// <summary>
    /// Because each property is virtual, code holding a derived instance through this type runs the
    /// override, so an override that changes what a setter stores also changes what every reader
    /// sees.
    /// </summary>
    public class StockReservationDTO : FinalRootFrame
    {
        /// <summary>
        /// StockReservationId defaults to 0, which cannot be told apart from an id that was never
        /// assigned.
        /// </summary>
        private int stockreservationid;
        /// <summary>
        /// OU, period and transaction type each come as an id with its code and name. Changing OUId
        /// from 2 to 5 leaves OUCode and OUName holding the values for 2 until they are set too.
        /// </summary>
        private int ouid;
        private string oucode;
        private string ouname;
        private int periodid;
        private string periodcode;
        private string periodname;
        /// <summary>
        /// BIZTransactionTypeId, ForBiztransactionTypeId and FromBIZTransactionTypeId are three
        /// separate transaction type slots, each with its own code and name, and setting one leaves
        /// the others unchanged.
        /// </summary>
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// The reservation number and reference number are plain strings that start null. No format
        /// or uniqueness is checked here.
        /// </summary>
        private string stockreservationreservationnumber;
        /// <summary>
        /// Reservation and reference dates default to DateTime.MinValue when unset, since no
        /// constructor assigns them.
        /// </summary>
        private DateTime stockreservationreservationdate;
        private string stockreservationreferencenumber;
        private DateTime stockreservationreferencedate;
        /// <summary>
        /// The For group holds an object header type, a header id, an object type, an object id, a
        /// transaction type and an allotted allocation id. None of these is checked against
        /// another, so a header id can be set without its header type.
        /// </summary>
        private int forobjectheadertypeid;
        private string forobjectheadertypecode;
        private string forobjectheadertypename;
        private int forobjectheaderid;
        private int forobjecttypeid;
        private string forobjecttypecode;
        private string forobjecttypename;
        private int forobjectid;
        private int forbiztransactiontypeid;
        private string forbiztransactiontypecode;
        private string forbiztransactiontypename;
        /// <summary>
        /// ForAllotedAllocationId and FromAllotedAllocationId are plain ints, like the
        /// AllotedAllocationId in the detail, grid and select DTOs. Nothing here looks them up, so
        /// a 0 means only that no value was assigned.
        /// </summary>
        private int forallotedallocationid;
        /// <summary>
        /// StockReservationForSlNo is a short and holds at most 32767. A larger int cast in an
        /// unchecked context wraps, so 32768 becomes -32768.
        /// </summary>
        private short stockreservationforslno;
        /// <summary>
        /// Item, SKU and pack come as id, code and name. The lot has only an id and a lot number,
        /// exposed as LotLotNumber.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        private int lotid;
        private string lotlotnumber;
        private int packid;
        private string packcode;
        private string packname;
        /// <summary>
        /// This field backs the property StockReservationForTheDate, whose name adds 'The', so a
        /// search for the property name will not find its field.
        /// </summary>
        private DateTime stockreservationfordate;
        /// <summary>
        /// This byte backs StockReservationReservationFromType; the field says 'reserved' where the
        /// property says 'Reservation'. Only 0 to 255 fit, and no allowed values are checked.
        /// </summary>
        private byte stockreservationreservedfromtype;
        /// <summary>
        /// The store is a single id, code and name, separate from the For and From groups, and
        /// nothing here ties a store to either side.
        /// </summary>
        private int storeid;
        private string storecode;
        private string storename;
        /// <summary>
        /// The From group mirrors the For group field for field, apart from the serial number that
        /// only the For side has. Nothing copies values between the two groups or compares them.
        /// </summary>
        private int fromobjectheadertypeid;
        private string fromobjectheadertypecode;
        private string fromobjectheadertypename;
        private int fromobjectheaderid;
        private int fromobjecttypeid;
        private string fromobjecttypecode;
        private string fromobjecttypename;
        private int fromobjectid;
        private int frombiztransactiontypeid;
        private string frombiztransactiontypecode;
        private string frombiztransactiontypename;
        private int fromallotedallocationid;
        /// <summary>
        /// Quantities are double here but decimal in StockReservationDetailDTO and
        /// StockReservationGridDTO, so moving a value between them needs an explicit cast in either
        /// direction.
        /// </summary>
        private double stockreservationreservedquantity;
        private double stockreservationusedquantity;
        /// <summary>
        /// The balance is stored, not derived: setting reserved to 10 and used to 4 leaves the
        /// balance at whatever was last assigned, which is 0 on a new instance. Because double is
        /// binary, 0.1 + 0.2 is not exactly 0.3, so checking reserved minus used against the
        /// balance with == can fail for amounts that look equal.
        /// </summary>
        private double stockreservationbalancequantity;
        /// <summary>
        /// Status is a byte from 0 to 255, with no allowed values checked here.
        /// </summary>
        private byte stockreservationstatus;
        /// <summary>
        /// The version is a short that nothing here increments. StockReservationIdAssignDTO holds a
        /// version as an int, so copying its value into this property needs an explicit cast, and
        /// in an unchecked context 40000 would arrive as -25536.
        /// </summary>
        private short stockreservationversion;
        /// <summary>
        /// Audit ids and times are only what callers assign; unset times stay DateTime.MinValue.
        /// </summary>
        private int stockreservationcreatedbyid;
        private DateTime stockreservationcreatedon;
        private int stockreservationmodifiedbyid;
        private DateTime stockreservationmodifiedon;

        public virtual int StockReservationId
        {
            get
            {
                return this.stockreservationid;
            }
            set
            {
                this.stockreservationid = value;
            }
        }
        public virtual int OUId
        {
            get
            {
                return this.ouid;
            }
            set
            {
                this.ouid = value;
            }
        }
        public virtual string OUCode
        {
            get
            {
                return this.oucode;
            }
            set
            {
                this.oucode = value;
            }
        }
        public virtual string OUName
        {
            get
            {
                return this.ouname;
            }
            set
            {
                this.ouname = value;
            }
        }
        public virtual int PeriodId
        {
            get
            {
                return this.periodid;
            }
            set
            {
                this.periodid = value;
            }
        }
        public virtual string PeriodCode
        {
            get
            {
                return this.periodcode;
            }
            set
            {
                this.periodcode = value;
            }
        }
        public virtual string PeriodName
        {
            get
            {
                return this.periodname;
            }
            set
            {
                this.periodname = value;
            }
        }
        public virtual int BIZTransactionTypeId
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
        public virtual string BIZTransactionTypeCode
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
        public virtual string BIZTransactionTypeName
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
        public virtual string StockReservationReservationNumber
        {
            get
            {
                return this.stockreservationreservationnumber;
            }
            set
            {
                this.stockreservationreservationnumber = value;
            }
        }
        public virtual DateTime StockReservationReservationDate
        {
            get
            {
                return this.stockreservationreservationdate;
            }
            set
            {
                this.stockreservationreservationdate = value;
            }
        }
        public virtual string StockReservationReferenceNumber
        {
            get
            {
                return this.stockreservationreferencenumber;
            }
            set
            {
                this.stockreservationreferencenumber = value;
            }
        }
        public virtual DateTime StockReservationReferenceDate
        {
            get
            {
                return this.stockreservationreferencedate;
            }
            set
            {
                this.stockreservationreferencedate = value;
            }
        }
        public virtual int ForobjectHeaderTypeId
        {
            get
            {
                return this.forobjectheadertypeid;
            }
            set
            {
                this.forobjectheadertypeid = value;
            }
        }
        public virtual string ForobjectHeaderTypeCode
        {
            get
            {
                return this.forobjectheadertypecode;
            }
            set
            {
                this.forobjectheadertypecode = value;
            }
        }
        public virtual string ForobjectHeaderTypeName
        {
            get
            {
                return this.forobjectheadertypename;
            }
            set
            {
                this.forobjectheadertypename = value;
            }
        }
        public virtual int ForobjectHeaderId
        {
            get
            {
                return this.forobjectheaderid;
            }
            set
            {
                this.forobjectheaderid = value;
            }
        }
        public virtual int ForobjectTypeId
        {
            get
            {
                return this.forobjecttypeid;
            }
            set
            {
                this.forobjecttypeid = value;
            }
        }
        public virtual string ForobjectTypeCode
        {
            get
            {
                return this.forobjecttypecode;
            }
            set
            {
                this.forobjecttypecode = value;
            }
        }
        public virtual string ForobjectTypeName
        {
            get
            {
                return this.forobjecttypename;
            }
            set
            {
                this.forobjecttypename = value;
            }
        }
        public virtual int ForobjectId
        {
            get
            {
                return this.forobjectid;
            }
            set
            {
                this.forobjectid = value;
            }
        }
        public virtual int ForBiztransactionTypeId
        {
            get
            {
                return this.forbiztransactiontypeid;
            }
            set
            {
                this.forbiztransactiontypeid = value;
            }
        }
        public virtual string ForBiztransactionTypeCode
        {
            get
            {
                return this.forbiztransactiontypecode;
            }
            set
            {
                this.forbiztransactiontypecode = value;
            }
        }
        public virtual string ForBiztransactionTypeName
        {
            get
            {
                return this.forbiztransactiontypename;
            }
            set
            {
                this.forbiztransactiontypename = value;
            }
        }
        public virtual int ForAllotedAllocationId
        {
            get
            {
                return this.forallotedallocationid;
            }
            set
            {
                this.forallotedallocationid = value;
            }
        }
        public virtual short StockReservationForSlNo
        {
            get
            {
                return this.stockreservationforslno;
            }
            set
            {
                this.stockreservationforslno = value;
            }
        }
        public virtual int ItemId
        {
            get
            {
                return this.itemid;
            }
            set
            {
                this.itemid = value;
            }
        }
        public virtual string ItemCode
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
        public virtual string ItemName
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
        public virtual int SKUId
        {
            get
            {
                return this.skuid;
            }
            set
            {
                this.skuid = value;
            }
        }
        public virtual string SKUCode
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
        public virtual string SKUName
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
        public virtual int LotId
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
        public virtual string LotLotNumber
        {
            get
            {
                return this.lotlotnumber;
            }
            set
            {
                this.lotlotnumber = value;
            }
        }
        public virtual int PackId
        {
            get
            {
                return this.packid;
            }
            set
            {
                this.packid = value;
            }
        }
        public virtual string PackCode
        {
            get
            {
                return this.packcode;
            }
            set
            {
                this.packcode = value;
            }
        }
        public virtual string PackName
        {
            get
            {
                return this.packname;
            }
            set
            {
                this.packname = value;
            }
        }
        public virtual DateTime StockReservationForTheDate
        {
            get
            {
                return this.stockreservationfordate;
            }
            set
            {
                this.stockreservationfordate = value;
            }
        }
        public virtual byte StockReservationReservationFromType
        {
            get
            {
                return this.stockreservationreservedfromtype;
            }
            set
            {
                this.stockreservationreservedfromtype = value;
            }
        }
        public virtual int StoreId
        {
            get
            {
                return this.storeid;
            }
            set
            {
                this.storeid = value;
            }
        }
        public virtual string StoreCode
        {
            get
            {
                return this.storecode;
            }
            set
            {
                this.storecode = value;
            }
        }
        public virtual string StoreName
        {
            get
            {
                return this.storename;
            }
            set
            {
                this.storename = value;
            }
        }
        public virtual int FromObjectHeaderTypeId
        {
            get
            {
                return this.fromobjectheadertypeid;
            }
            set
            {
                this.fromobjectheadertypeid = value;
            }
        }
        public virtual string FromObjectHeaderTypeCode
        {
            get
            {
                return this.fromobjectheadertypecode;
            }
            set
            {
                this.fromobjectheadertypecode = value;
            }
        }
        public virtual string FromObjectHeaderTypeName
        {
            get
            {
                return this.fromobjectheadertypename;
            }
            set
            {
                this.fromobjectheadertypename = value;
            }
        }
        public virtual int FromObjectHeaderId
        {
            get
            {
                return this.fromobjectheaderid;
            }
            set
            {
                this.fromobjectheaderid = value;
            }
        }
        public virtual int FromObjectTypeId
        {
            get
            {
                return this.fromobjecttypeid;
            }
            set
            {
                this.fromobjecttypeid = value;
            }
        }
        public virtual string FromObjectTypeCode
        {
            get
            {
                return this.fromobjecttypecode;
            }
            set
            {
                this.fromobjecttypecode = value;
            }
        }
        public virtual string FromObjectTypeName
        {
            get
            {
                return this.fromobjecttypename;
            }
            set
            {
                this.fromobjecttypename = value;
            }
        }
        public virtual int FromObjectId
        {
            get
            {
                return this.fromobjectid;
            }
            set
            {
                this.fromobjectid = value;
            }
        }
        public virtual int FromBIZTransactionTypeId
        {
            get
            {
                return this.frombiztransactiontypeid;
            }
            set
            {
                this.frombiztransactiontypeid = value;
            }
        }
        public virtual string FromBIZTransactionTypeCode
        {
            get
            {
                return this.frombiztransactiontypecode;
            }
            set
            {
                this.frombiztransactiontypecode = value;
            }
        }
        public virtual string FromBIZTransactionTypeName
        {
            get
            {
                return this.frombiztransactiontypename;
            }
            set
            {
                this.frombiztransactiontypename = value;
            }
        }
        public virtual int FromAllotedAllocationId
        {
            get
            {
                return this.fromallotedallocationid;
            }
            set
            {
                this.fromallotedallocationid = value;
            }
        }
        public virtual double StockReservationReservedQuantity
        {
            get
            {
                return this.stockreservationreservedquantity;
            }
            set
            {
                this.stockreservationreservedquantity = value;
            }
        }
        /// <summary>
        /// The used quantity may exceed the reserved quantity, and a quantity may be negative,
        /// because no setter compares or checks them.
        /// </summary>
        public virtual double StockReservationUsedQuantity
        {
            get
            {
                return this.stockreservationusedquantity;
            }
            set
            {
                this.stockreservationusedquantity = value;
            }
        }
        public virtual double StockReservationBalanceQuantity
        {
            get
            {
                return this.stockreservationbalancequantity;
            }
            set
            {
                this.stockreservationbalancequantity = value;
            }
        }
        public virtual byte StockReservationStatus
        {
            get
            {
                return this.stockreservationstatus;
            }
            set
            {
                this.stockreservationstatus = value;
            }
        }
        public virtual short StockReservationVersion
        {
            get
            {
                return this.stockreservationversion;
            }
            set
            {
                this.stockreservationversion = value;
            }
        }
        public virtual int StockReservationCreatedById
        {
            get
            {
                return this.stockreservationcreatedbyid;
            }
            set
            {
                this.stockreservationcreatedbyid = value;
            }
        }
        public virtual DateTime StockReservationCreatedOn
        {
            get
            {
                return this.stockreservationcreatedon;
            }
            set
            {
                this.stockreservationcreatedon = value;
            }
        }
        public virtual int StockReservationModifiedById
        {
            get
            {
                return this.stockreservationmodifiedbyid;
            }
            set
            {
                this.stockreservationmodifiedbyid = value;
            }
        }
        public virtual DateTime StockReservationModifiedOn
        {
            get
            {
                return this.stockreservationmodifiedon;
            }
            set
            {
                this.stockreservationmodifiedon = value;
            }
        }
    }
}

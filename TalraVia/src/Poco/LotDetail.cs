/*
 * Holds one detail row for a Lot. The row records a business transaction type, a header object and
 * a line object, each given as an Entity plus an int id. It also records quantities split into
 * good, rejected, rework, other, marked-good and planned. The remaining values are pack data,
 * organization unit, store, bin, party branch, ledger and reference numbers, byte codes and five
 * spare doubles. Every property is a virtual pass-through to a private field, so no value is
 * computed from or checked against another. A second Lot reference, UsedInLot, is held
 * independently of Lot.
 */
using System;
using Omu.ValueInjecter;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.AccountsDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;

namespace TalraVia.Poco
{
    public class LotDetail
    {

        int id;
        BIZTransactionType biztransactiontype;
        /// <summary>
        /// ObjectHeaderType and ObjectHeaderId form a pair: the Entity tells which kind of record
        /// the int id refers to. Nothing here checks that the id exists or matches the type. Both
        /// start as null and 0.
        /// </summary>
        Entity objectheadertype;
        int objectheaderid;
        /// <summary>
        /// ObjectType and ObjectId form the same kind of Entity-plus-id pair for the line-level
        /// object. They are independent of the header pair and unchecked in the same way.
        /// </summary>
        Entity objecttype;
        int objectid;
        /// <summary>
        /// SlNo is a short with no uniqueness check. Two rows under the same header can carry the
        /// same number.
        /// </summary>
        short slno;
        Lot lot;
        /// <summary>
        /// Quantity is not derived from its parts. For example, GoodQuantity 8, RejectedQuantity 1,
        /// ReworkQuantity 1 and OtherQuantity 0 can sit beside a Quantity of 12 unchanged, because
        /// this class does no sum check.
        /// </summary>
        double quantity;
        double goodquantity;
        double rejectedquantity;
        double reworkquantity;
        double otherquantity;
        /// <summary>
        /// PackQuantity is stored separately from Quantity. No conversion through Pack happens
        /// here, so changing one leaves the other as it was.
        /// </summary>
        Pack pack;
        double packquantity;
        OrganizationUnit ou;
        Store store;
        /// <summary>
        /// The stock ledger and reference number/date pairs are stored independently. A number may
        /// be null while its date still reads DateTime.MinValue, or the reverse.
        /// </summary>
        string stockledgernumber;
        DateTime stockledgerdate;
        string referencenumber;
        DateTime referencedate;
        /// <summary>
        /// LocationType, StockPostType and MaterialOwnerShipType are byte codes. Any value from 0
        /// to 255 is stored, with no check against a fixed set.
        /// </summary>
        byte locationtype;
        PartyBranch partybranch;
        byte stockposttype;
        byte materialownershiptype;
        /// <summary>
        /// UsedInLot is a second Lot reference, independent of Lot. It may be null, equal to Lot,
        /// or point to a different lot, and nothing here restricts which.
        /// </summary>
        Lot usedinlot;
        Reason reason;
        string remarks;
        /// <summary>
        /// MarkedGoodQuantity is not compared with GoodQuantity or Quantity. A value larger than
        /// either is kept as given.
        /// </summary>
        double markedgoodquantity;
        /// <summary>
        /// D1 to D5 are declared out of order across the field list. Each one simply stores a
        /// double unchanged and defaults to 0.
        /// </summary>
        double d3;
        double d4;
        double itempostedcost;
        /// <summary>
        /// PlannedQuantity is independent of Quantity. A plan of 10 against a recorded 12 is stored
        /// without adjustment.
        /// </summary>
        double plannedquantity;
        /// <summary>
        /// Bin and Store are separate references. Nothing here checks that the Bin belongs to the
        /// Store or to the OU.
        /// </summary>
        Bin bin;
        double d1;
        double d2;
        double d5;

        public virtual int Id
        {
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }
        public virtual BIZTransactionType BizTransactionType
        {
            set
            {
                biztransactiontype = value;
            }
            get
            {
                return biztransactiontype;
            }
        }
        public virtual Entity ObjectHeaderType
        {
            set
            {
                objectheadertype = value;
            }
            get
            {
                return objectheadertype;
            }
        }
        public virtual int ObjectHeaderId
        {
            set
            {
                objectheaderid = value;
            }
            get
            {
                return objectheaderid;
            }
        }
        public virtual Entity ObjectType
        {
            set
            {
                objecttype = value;
            }
            get
            {
                return objecttype;
            }
        }
        public virtual int ObjectId
        {
            set
            {
                objectid = value;
            }
            get
            {
                return objectid;
            }
        }
        public virtual short SlNo
        {
            set
            {
                slno = value;
            }
            get
            {
                return slno;
            }
        }
        public virtual Lot Lot
        {
            set
            {
                lot = value;
            }
            get
            {
                return lot;
            }
        }
        public virtual double Quantity
        {
            set
            {
                quantity = value;
            }
            get
            {
                return quantity;
            }
        }
        public virtual double GoodQuantity
        {
            set
            {
                goodquantity = value;
            }
            get
            {
                return goodquantity;
            }
        }
        public virtual double RejectedQuantity
        {
            set
            {
                rejectedquantity = value;
            }
            get
            {
                return rejectedquantity;
            }
        }
        public virtual double ReworkQuantity
        {
            set
            {
                reworkquantity = value;
            }
            get
            {
                return reworkquantity;
            }
        }
        public virtual double OtherQuantity
        {
            set
            {
                otherquantity = value;
            }
            get
            {
                return otherquantity;
            }
        }
        public virtual Pack Pack
        {
            set
            {
                pack = value;
            }
            get
            {
                return pack;
            }
        }
        public virtual double PackQuantity
        {
            set
            {
                packquantity = value;
            }
            get
            {
                return packquantity;
            }
        }
        public virtual OrganizationUnit OU
        {
            set
            {
                ou = value;
            }
            get
            {
                return ou;
            }
        }
        public virtual Store Store
        {
            set
            {
                store = value;
            }
            get
            {
                return store;
            }
        }
        public virtual string StockLedgerNumber
        {
            set
            {
                stockledgernumber = value;
            }
            get
            {
                return stockledgernumber;
            }
        }
        public virtual DateTime StockLedgerDate
        {
            set
            {
                stockledgerdate = value;
            }
            get
            {
                return stockledgerdate;
            }
        }
        public virtual string ReferenceNumber
        {
            set
            {
                referencenumber = value;
            }
            get
            {
                return referencenumber;
            }
        }
        public virtual DateTime ReferenceDate
        {
            set
            {
                referencedate = value;
            }
            get
            {
                return referencedate;
            }
        }
        public virtual byte LocationType
        {
            set
            {
                locationtype = value;
            }
            get
            {
                return locationtype;
            }
        }
        public virtual PartyBranch PartyBranch
        {
            set
            {
                partybranch = value;
            }
            get
            {
                return partybranch;
            }
        }
        public virtual byte StockPostType
        {
            set
            {
                stockposttype = value;
            }
            get
            {
                return stockposttype;
            }
        }
        public virtual byte MaterialOwnerShipType
        {
            set
            {
                materialownershiptype = value;
            }
            get
            {
                return materialownershiptype;
            }
        }
        public virtual Lot UsedInLot
        {
            set
            {
                usedinlot = value;
            }
            get
            {
                return usedinlot;
            }
        }
        public virtual Reason Reason
        {
            set
            {
                reason = value;
            }
            get
            {
                return reason;
            }
        }
        public virtual string Remarks
        {
            set
            {
                remarks = value;
            }
            get
            {
                return remarks;
            }
        }

        public virtual double MarkedGoodQuantity
        {
            set
            {
                markedgoodquantity = value;
            }
            get
            {
                return markedgoodquantity;
            }
        }
        public virtual double D3
        {
            set
            {
                d3 = value;
            }
            get
            {
                return d3;
            }
        }
        public virtual double D4
        {
            set
            {
                d4 = value;
            }
            get
            {
                return d4;
            }
        }
        public virtual double ItemPostedCost
        {
            set
            {
                itempostedcost = value;
            }
            get
            {
                return itempostedcost;
            }
        }
        public virtual double PlannedQuantity
        {
            set
            {
                plannedquantity = value;
            }
            get
            {
                return plannedquantity;
            }
        }
        public virtual Bin Bin
        {
            set
            {
                bin = value;
            }
            get
            {
                return bin;
            }
        }
        public virtual double D1
        {
            set
            {
                d1 = value;
            }
            get
            {
                return d1;
            }
        }
        public virtual double D2
        {
            set
            {
                d2 = value;
            }
            get
            {
                return d2;
            }
        }
        public virtual double D5
        {
            set
            {
                d5 = value;
            }
            get
            {
                return d5;
            }
        }
    }
}

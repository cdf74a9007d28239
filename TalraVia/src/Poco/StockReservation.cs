/*
 * Records one reservation of stock as a plain data object derived from GB4Transaction, with no
 * logic in its members. What the stock is reserved for is named by a For- set of fields: header
 * and line entity types with ids, a transaction type, an allocation id and a serial number. Where
 * it comes from is named by a matching From- set plus a Store and a Byte source type. Item, SKU,
 * Lot and Pack identify the stock, and three Double figures hold reserved, used and balance
 * amounts, which callers must keep consistent themselves.
 */
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using System;

namespace TalraVia.Poco
{
    public class StockReservation : GB4Transaction
    {
        #region PRIVATE VARIABLES

        /// <summary>
        /// These fields have no access modifier, so they are private by default; several share a
        /// line, but each is a separate field.
        /// </summary>
        Int32 id; OrganizationUnit ou; Period period;
        BIZTransactionType biztransactiontype;
        String reservationnumber; DateTime reservationdate;
        String referencenumber; DateTime referencedate;
        /// <summary>
        /// The For- and From- references are held as Entity type plus Int32 id pairs, not loaded
        /// objects, so nothing here checks that the records exist; an unset id reads as 0.
        /// </summary>
        Entity forobjectheadertype; Int32 forobjectheaderid; Entity forobjecttype; Int32 forobjectid;
        BIZTransactionType forbiztransactiontype;
        /// <summary>
        /// ForSlNo is Int16, so it can't go above 32767.
        /// </summary>
        Int32 forallotedallocationid; Int16 forslno;
        Item item;
        SKU sku;
        Lot lot;
        Pack pack;
        DateTime fordate;
        /// <summary>
        /// reservedfromtype is exposed as ReservationFromType and fordate as ForTheDate, so
        /// property names don't match field names one to one.
        /// </summary>
        Byte reservedfromtype;
        Store store;
        Entity fromobjectheadertype; Int32 fromobjectheaderid; Entity fromobjecttype; Int32 fromobjectid;
        BIZTransactionType frombiztransactiontype;
        Int32 fromallotedallocationid;
        /// <summary>
        /// BalanceQuantity is a stored field, not computed from ReservedQuantity and UsedQuantity,
        /// so updating one of the three leaves the others unchanged.
        /// </summary>
        Double reservedquantity, usedquantity, balancequantity;
        
        #endregion

        #region PUBLIC MEMBERS

        public virtual Int32 Id { get { return id; } set { id = value; } }
        public virtual OrganizationUnit OU { get { return ou; } set { ou = value; } }
        public virtual Period Period { get { return period; } set { period = value; } }
        public virtual BIZTransactionType BIZTransactionType { get { return biztransactiontype; } set { biztransactiontype = value; } }
        public virtual String ReservationNumber { get { return reservationnumber; } set { reservationnumber = value; } }
        public virtual DateTime ReservationDate { get { return reservationdate; } set { reservationdate = value; } }
        public virtual String ReferenceNumber { get { return referencenumber; } set { referencenumber = value; } }
        public virtual DateTime ReferenceDate { get { return referencedate; } set { referencedate = value; } }
        public virtual Entity ForobjectHeaderType { get { return forobjectheadertype; } set { forobjectheadertype = value; } }
        public virtual Int32 ForobjectHeaderId { get { return forobjectheaderid; } set { forobjectheaderid = value; } }
        public virtual Entity ForobjectType { get { return forobjecttype; } set { forobjecttype = value; } }
        public virtual Int32 ForobjectId { get { return forobjectid; } set { forobjectid = value; } }
        public virtual BIZTransactionType ForBiztransactionType { get { return forbiztransactiontype; } set { forbiztransactiontype = value; } }
        public virtual Int32 ForAllotedAllocationId { get { return forallotedallocationid; } set { forallotedallocationid = value; } }
        public virtual Int16 ForSlNo { get { return forslno; } set { forslno = value; } }
        public virtual Item Item { get { return item; } set { item = value; } }
        public virtual SKU SKU { get { return sku; } set { sku = value; } }
        public virtual Lot Lot { get { return lot; } set { lot = value; } }
        public virtual Pack Pack { get { return pack; } set { pack = value; } }
        public virtual DateTime ForTheDate { get { return fordate; } set { fordate = value; } }
        public virtual Byte ReservationFromType { get { return reservedfromtype; } set { reservedfromtype = value; } }
        public virtual Store Store { get { return store; } set { store = value; } }
        public virtual Entity FromObjectHeaderType { get { return fromobjectheadertype; } set { fromobjectheadertype = value; } }
        public virtual Int32 FromObjectHeaderId { get { return fromobjectheaderid; } set { fromobjectheaderid = value; } }
        public virtual Entity FromObjectType { get { return fromobjecttype; } set { fromobjecttype = value; } }
        public virtual Int32 FromObjectId { get { return fromobjectid; } set { fromobjectid = value; } }
        public virtual BIZTransactionType FromBIZTransactionType { get { return frombiztransactiontype; } set { frombiztransactiontype = value; } }
        public virtual Int32 FromAllotedAllocationId { get { return fromallotedallocationid; } set { fromallotedallocationid = value; } }
        public virtual Double ReservedQuantity { get { return reservedquantity; } set { reservedquantity = value; } }
        public virtual Double UsedQuantity { get { return usedquantity; } set { usedquantity = value; } }
        public virtual Double BalanceQuantity { get { return balancequantity; } set { balancequantity = value; } }

        #endregion
    }
}

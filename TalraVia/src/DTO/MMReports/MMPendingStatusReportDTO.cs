/*
 * Holds one row of a pending-status report as a flat set of values. Each public property reads and
 * writes its own private field, with no validation, conversion or cross-checks between members.
 * The one type carries columns for several groupings: transaction-class counts, party, document,
 * item and SKU details, and opening versus between-date pending figures. Which members carry data
 * depends on whoever fills the object. It extends ReportPaginationDTO and inherits that type's
 * members alongside its own.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    /// <summary>
    /// Members that are never set keep the defaults of their types: 0 for int and decimal, null for
    /// string, and DateTime.MinValue for DateTime. A consumer therefore cannot tell an unfilled
    /// count from a real zero.
    /// </summary>
    public class MMPendingStatusReportDTO : ReportPaginationDTO
    {
        public int BiztransactionClassId { get => biztransactionclassid; set => biztransactionclassid = value; }
        public string BiztransactionClassName { get => biztransactionclassname; set => biztransactionclassname = value; }
        /// <summary>
        /// ActiveNumber, UnApprovedNumber and CancelledNumber are independent counters. Nothing
        /// here makes them non-negative or makes them add up to any total.
        /// </summary>
        public int ActiveNumber { get => activenumber; set => activenumber = value; }
        public int UnApprovedNumber { get => unapprovednumber; set => unapprovednumber = value; }
        public int CancelledNumber { get => cancellednumber; set => cancellednumber = value; }
        /// <summary>
        /// Quantities and values are decimal and are stored exactly as given, with no rounding or
        /// scale applied. For example, 12.345 stays 12.345 and is not cut to two places.
        /// </summary>
        public decimal TotalQuantity { get => totalquantity; set => totalquantity = value; }
        public decimal TotalValue { get => totalvalue; set => totalvalue = value; }
        /// <summary>
        /// PendingNumber, NumberOfPendingParty and NumberOfPendingItems are separate ints. None is
        /// computed from the party or item members further down.
        /// </summary>
        public int PendingNumber { get => pendingnumber; set => pendingnumber = value; }
        public int NumberOfPendingParty { get => numberofpendingparty; set => numberofpendingparty = value; }
        public int NumberOfPendingItems { get => numberofpendingitems; set => numberofpendingitems = value; }
        public decimal PendingQuantity { get => pendingquantity; set => pendingquantity = value; }
        public decimal PendingValue { get => pendingvalue; set => pendingvalue = value; }
        /// <summary>
        /// ReportType is a plain string, so any text or null is accepted. Nothing in this class
        /// branches on its value.
        /// </summary>
        public string ReportType { get => reporttype; set => reporttype = value; }
        public int PartyId { get => partyid; set => partyid = value; }
        public string PartyCode { get => partycode; set => partycode = value; }
        public string PartyName { get => partyname; set => partyname = value; }
        public int DocumentId { get => documentid; set => documentid = value; }
        public int BIZTransactionTypeId { get => biztransactiontypeid; set => biztransactiontypeid = value; }
        public string BIZTransactionTypeCode { get => biztransactiontypecode; set => biztransactiontypecode = value; }
        public string BIZTransactionTypeName { get => biztransactiontypename; set => biztransactiontypename = value; }
        public int OUId { get => ouid; set => ouid = value; }
        /// <summary>
        /// DocumentDate, ReferenceDate and PartyReferenceDate are non-nullable DateTime values. An
        /// absent date reads as DateTime.MinValue, not null.
        /// </summary>
        public DateTime DocumentDate { get => documentdate; set => documentdate = value; }
        public int AmendmentSlNo { get => amendmentslno; set => amendmentslno = value; }
        public string DocumentNumber { get => documentnumber; set => documentnumber = value; }
        public string ReferenceNumber { get => referencenumber; set => referencenumber = value; }
        public DateTime ReferenceDate { get => referencedate; set => referencedate = value; }
        public string PartyReferenceNumber { get => partyreferencenumber; set => partyreferencenumber = value; }
        public DateTime PartyReferenceDate { get => partyreferencedate; set => partyreferencedate = value; }
        public string PartyShortName { get => partyshortname; set => partyshortname = value; }
        public int PartyBranchId { get => partybranchid; set => partybranchid = value; }
        /// <summary>
        /// Spelled NumberofPendingDetail, with a lowercase o, unlike NumberOfPendingParty and
        /// NumberOfPendingItems. Anything that binds members by exact name must use this spelling.
        /// </summary>
        public int NumberofPendingDetail { get => numberofpendingdetail; set => numberofpendingdetail = value; }
        public int ItemId { get => itemid; set => itemid = value; }
        public string ItemCode { get => itemcode; set => itemcode = value; }
        public string ItemName { get => itemname; set => itemname = value; }
        public int SKUId { get => skuid; set => skuid = value; }
        public string SKUCode { get => skucode; set => skucode = value; }
        public string SKUName { get => skuname; set => skuname = value; }

        /// <summary>
        /// The opening and between-date groups each repeat the number, quantity and value triple of
        /// PendingNumber, PendingQuantity and PendingValue. All three sets are stored separately
        /// and none is derived from another, so any total a report shows must be set explicitly.
        /// </summary>
        public int OpeningPendingNumber { get => openingpendingnumber; set => openingpendingnumber = value; }
        public decimal OpeningPendingQuantity { get => openingpendingquantity; set => openingpendingquantity = value; }
        public decimal OpeningPendingValue { get => openingpendingvalue; set => openingpendingvalue = value; }
        public int BetweenDatePendingNumber { get => betweendatependingnumber; set => betweendatependingnumber = value; }
        public decimal BetweenDatePendingQuantity { get => betweendatependingquantity; set => betweendatependingquantity = value; }
        public decimal BetweenDatePendingValue { get => betweendatependingvalue; set => betweendatependingvalue = value; }

        #region Private Variables
        /// <summary>
        /// The field order here differs slightly from the property order, for example
        /// documentnumber comes before amendmentslno. Each property names its own field directly,
        /// so the order has no effect.
        /// </summary>
        private int biztransactionclassid;
        private string biztransactionclassname;
        private int activenumber;
        private int unapprovednumber;
        private int cancellednumber;
        private decimal totalquantity;
        private decimal totalvalue;
        private int pendingnumber;
        private int numberofpendingparty;
        private int numberofpendingitems;
        private decimal pendingquantity;
        private decimal pendingvalue;
        private string reporttype;
        private int partyid;
        private string partycode;
        private string partyname;
        private int documentid;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private int ouid;
        private DateTime documentdate;
        private string documentnumber;
        private int amendmentslno;
        private string referencenumber;
        private DateTime referencedate;
        private string partyreferencenumber;
        private DateTime partyreferencedate;
        private string partyshortname;
        private int partybranchid;
        private int numberofpendingdetail;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;

        private int openingpendingnumber;
        private decimal openingpendingquantity;
        private decimal openingpendingvalue;
        private int betweendatependingnumber;
        private decimal betweendatependingquantity;
        private decimal betweendatependingvalue;
        #endregion
    }
}

/*
 * Carries one row of a reservation report as plain settable properties, each backed by a private
 * field with no checks, defaults or conversions, and inherits from ReportPaginationDTO in the
 * Evrenia.DevadminDAL.DTO.Base namespace. The properties fall into parallel groups: item and SKU
 * identity, a For-prefixed document, reference and party set, a matching From-prefixed set, an
 * unprefixed document and party set, and decimal quantity columns. Nothing in the class links one
 * field to another, so totals and balances hold only what the filling code assigns. Until set,
 * strings are null, decimals are 0 and dates are DateTime.MinValue.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    public class ReservationReportDTO: ReportPaginationDTO
    {

        /// <summary>
        /// Like every string field here, itemcode starts as null, and the setter stores null or
        /// empty text unchanged, so readers must handle a missing code themselves.
        /// </summary>
        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        /// <summary>
        /// SKUCode and SKUName are kept apart from ItemCode and ItemName, and nothing here requires
        /// the two pairs to agree.
        /// </summary>
        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        private string reservationfromtype;
        public string ReservationFromType
        {
            get { return reservationfromtype; }
            set { reservationfromtype = value; }
        }

        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        private string fordocumentnumber;
        public string ForDocumentNumber
        {
            get { return fordocumentnumber; }
            set { fordocumentnumber = value; }
        }

        /// <summary>
        /// DateTime is a value type, so a row whose document date is never assigned reads as
        /// DateTime.MinValue, year 1, rather than null; the same holds for every date field in this
        /// class.
        /// </summary>
        private DateTime fordocumentdate;
        public DateTime ForDocumentDate
        {
            get { return fordocumentdate; }
            set { fordocumentdate = value; }
        }

        private string forreferencenumber;
        public string ForReferenceNumber
        {
            get { return forreferencenumber; }
            set { forreferencenumber = value; }
        }

        private DateTime forreferencedate;
        public DateTime ForReferenceDate
        {
            get { return forreferencedate; }
            set { forreferencedate = value; }
        }

        private string forpartycode;
        public string ForPartyCode
        {
            get { return forpartycode; }
            set { forpartycode = value; }
        }

        private string forpartyname;
        public string ForPartyName
        {
            get { return forpartyname; }
            set { forpartyname = value; }
        }

        /// <summary>
        /// The From-prefixed number, date, reference and party fields mirror the For-prefixed set
        /// above field for field, but the class copies nothing between the two sets.
        /// </summary>
        private string fromdocumentnumber;
        public string FromDocumentNumber
        {
            get { return fromdocumentnumber; }
            set { fromdocumentnumber = value; }
        }

        private DateTime fromdocumentdate;
        public DateTime FromDocumentDate
        {
            get { return fromdocumentdate; }
            set { fromdocumentdate = value; }
        }

        private string fromreferencenumber;
        public string FromReferenceNumber
        {
            get { return fromreferencenumber; }
            set { fromreferencenumber = value; }
        }

        private DateTime fromreferencedate;
        public DateTime FromReferenceDate
        {
            get { return fromreferencedate; }
            set { fromreferencedate = value; }
        }

        private string frompartycode;
        public string FromPartyCode
        {
            get { return frompartycode; }
            set { frompartycode = value; }
        }

        private string frompartyname;
        public string FromPartyName
        {
            get { return frompartyname; }
            set { frompartyname = value; }
        }

        private string storecode;
        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }

        /// <summary>
        /// BalanceQuantity is stored as given and is not computed from the reserved or pending
        /// quantities below; a negative or fractional value is accepted because no range check is
        /// made.
        /// </summary>
        private decimal balancequantity;
        public decimal BalanceQuantity
        {
            get { return balancequantity; }
            set { balancequantity = value; }
        }

        /// <summary>
        /// The transaction type is kept as a code and name pair with nothing tying one to the
        /// other, so a name that does not match its code is kept as given.
        /// </summary>
        private string biztransactiontypecode;
        public string BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        private string biztransactiontypename;
        public string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        /// <summary>
        /// These unprefixed document and party fields stand beside the For and From sets and are
        /// filled independently of both.
        /// </summary>
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        private string workcentercode;
        public string WorkCenterCode
        {
            get { return workcentercode; }
            set { workcentercode = value; }
        }

        private string workcentername;
        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }

        /// <summary>
        /// DSTextType and ReservationType are free text; no set of allowed values is enforced, so
        /// any string, including null, can be stored.
        /// </summary>
        private string dstexttype;
        public string DSTextType
        {
            get { return dstexttype; }
            set { dstexttype = value; }
        }

        private string reservationtype;
        public string ReservationType
        {
            get { return reservationtype; }
            set { reservationtype = value; }
        }

        private decimal pendingquantity;
        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }

        /// <summary>
        /// The reserved quantities are independent decimals: setting ReservedForStock to 3 and
        /// ReservedForDocument to 2 leaves ReservedQuantity at whatever was assigned, or 0 if
        /// nothing was, not 5.
        /// </summary>
        private decimal reservedquantity;
        public decimal ReservedQuantity
        {
            get { return reservedquantity; }
            set { reservedquantity = value; }
        }

        private decimal reservedforstock;
        public decimal ReservedForStock
        {
            get { return reservedforstock; }
            set { reservedforstock = value; }
        }

        private decimal reservedfordocument;
        public decimal ReservedForDocument
        {
            get { return reservedfordocument; }
            set { reservedfordocument = value; }
        }
        /// <summary>
        /// ReservedFromQuantity and ReservedForQuantity further down are likewise plain stored
        /// values with no relation to each other.
        /// </summary>
        private decimal reservedfromquantity;
        public decimal ReservedFromQuantity
        {
            get { return reservedfromquantity; }
            set { reservedfromquantity = value; }
        }


        /// <summary>
        /// The OU and item category fields again come as code and name pairs with no lookup or
        /// matching behind them.
        /// </summary>
        private string oucode;
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }

        private string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }

        private string itemcategorycode;
        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }

        private string itemcategoryname;
        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
        }
        /// <summary>
        /// DemandPending, DemandOpenQuantity, SupplyPending and SupplyOpenQuantity each hold their
        /// own value; none is derived from another inside this class.
        /// </summary>
        private decimal demandpending;
        public decimal DemandPending
        {
            get { return demandpending; }
            set { demandpending = value; }
        }

        private decimal reservedforquantity;
        public decimal ReservedForQuantity
        {
            get { return reservedforquantity; }
            set { reservedforquantity = value; }
        }


        private decimal demandopenquantity;
        public decimal DemandOpenQuantity
        {
            get { return demandopenquantity; }
            set { demandopenquantity = value; }
        }


        private decimal supplypending;
        public decimal SupplyPending
        {
            get { return supplypending; }
            set { supplypending = value; }
        }


        private decimal supplyopenquantity;
        public decimal SupplyOpenQuantity
        {
            get { return supplyopenquantity; }
            set { supplyopenquantity = value; }
        }


        /// <summary>
        /// NetSupplyDemand is not calculated here: with SupplyOpenQuantity 10 and
        /// DemandOpenQuantity 4 it still reads 0 unless the filling code assigns it.
        /// </summary>
        private decimal netsupplydemand;
        public decimal NetSupplyDemand
        {
            get { return netsupplydemand; }
            set { netsupplydemand = value; }
        }
    }
}

/*
 * Carries one report row that lines up a document's party, branch, item and SKU, and its PO
 * quantities and values, against later records under the GRN, inspection, PJV, voucher, bill, MR,
 * MIN and MINS groups. It derives from ReportPaginationDTO, so an instance also carries whatever
 * that base declares. Every property added here is a plain get/set over a private field with no
 * initializer, so ints and decimals start at 0, strings at null and DateTime fields at
 * DateTime.MinValue until set. No value is computed from another here, so totals, pending
 * quantities and breakdowns hold only what the code filling the row stores.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Because it inherits ReportPaginationDTO, an instance can be passed wherever that base type
    /// is expected.
    /// </summary>
    public class PurchaseStatusReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Defaults to 0 when unset, so a row with no document cannot be told apart from one whose
        /// id is stored as 0.
        /// </summary>
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        /// <summary>
        /// DateTime is a value type, so an unset date reads DateTime.MinValue rather than null, and
        /// code that displays or compares dates needs to treat that value as empty.
        /// </summary>
        private DateTime documentdate;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }
        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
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

        private int itemid;
        /// <summary>
        /// Gets or sets the itemid
        /// </summary>
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private string itemcode;
        /// <summary>
        /// Gets or sets the itemcode
        /// </summary>
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        private string itemname;
        /// <summary>
        /// Gets or sets the itemname
        /// </summary>
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        private string partybranchcode;
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        private string partybranchname;
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        /// <summary>
        /// Not assigned here; whoever builds the rows sets the numbering.
        /// </summary>
        private int slno;
        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        /// <summary>
        /// POQty, POItemValue and POValue are independent fields: setting POQty to 10 and
        /// POItemValue to 5 leaves POValue at 0 until it is set itself.
        /// </summary>
        private decimal poqty;
        public decimal POQty
        {
            get { return poqty; }
            set { poqty = value; }
        }
        private decimal poitemvalue;
        public decimal POItemValue
        {
            get { return poitemvalue; }
            set { poitemvalue = value; }
        }
        private decimal povalue;
        public decimal POValue
        {
            get { return povalue; }
            set { povalue = value; }
        }

        /// <summary>
        /// A row holds one schedule date and quantity, so several schedules for the same line need
        /// several rows.
        /// </summary>
        private DateTime scheduledate;
        public DateTime ScheduleDate
        {
            get { return scheduledate; }
            set { scheduledate = value; }
        }
        private decimal schedulequantity;
        public decimal ScheduleQuantity
        {
            get { return schedulequantity; }
            set { schedulequantity = value; }
        }
        private DateTime planneddeliverydate;
        public DateTime PlannedDeliveryDate
        {
            get { return planneddeliverydate; }
            set { planneddeliverydate = value; }
        }
        /// <summary>
        /// Plain text with no parsing or fixed values, null until set.
        /// </summary>
        private string deliveryterms;
        public string DeliveryTerms
        {
            get { return deliveryterms; }
            set { deliveryterms = value; }
        }

        private string paymenttermremarks;
        public string PaymentTermRemarks
        {
            get { return paymenttermremarks; }
            set { paymenttermremarks = value; }
        }


        /// <summary>
        /// One GRN per row: GRNId, number, date, quantity and both values describe a single record,
        /// and none of them is filled from the PO fields above.
        /// </summary>
        private int grnid;
        public int GRNId
        {
            get { return grnid; }
            set { grnid = value; }
        }
        private string grnnumber;
        public string GRNNumber
        {
            get { return grnnumber; }
            set { grnnumber = value; }
        }
        private DateTime grndate;
        public DateTime GRNDate
        {
            get { return grndate; }
            set { grndate = value; }
        }
        private decimal grnqty;
        public decimal GRNQty
        {
            get { return grnqty; }
            set { grnqty = value; }
        }
        private decimal grnitemvalue;
        public decimal GRNItemValue
        {
            get { return grnitemvalue; }
            set { grnitemvalue = value; }
        }
        private decimal grnvalue;
        public decimal GRNValue
        {
            get { return grnvalue; }
            set { grnvalue = value; }
        }


        /// <summary>
        /// One inspection record per row, with the same independent quantity and value pattern as
        /// the GRN group.
        /// </summary>
        private int inspid;
        public int InspId
        {
            get { return inspid; }
            set { inspid = value; }
        }
        private string insnumber;
        public string InsNumber
        {
            get { return insnumber; }
            set { insnumber = value; }
        }
        private DateTime insdate;
        public DateTime InsDate
        {
            get { return insdate; }
            set { insdate = value; }
        }
        private decimal insqty;
        public decimal InsQty
        {
            get { return insqty; }
            set { insqty = value; }
        }
        private decimal insvalue;
        public decimal InsValue
        {
            get { return insvalue; }
            set { insvalue = value; }
        }
        /// <summary>
        /// One PJV record per row; PJVQty, PJVDetailValue and PJVValue are independent, so a total
        /// here is not the sum of detail values unless the caller makes it so.
        /// </summary>
        private int pjvid;
        public int PJVId
        {
            get { return pjvid; }
            set { pjvid = value; }
        }
        private string pjvnumber;
        public string PJVNumber
        {
            get { return pjvnumber; }
            set { pjvnumber = value; }
        }
        private DateTime pjvdate;
        public DateTime PJVDate
        {
            get { return pjvdate; }
            set { pjvdate = value; }
        }
        /// <summary>
        /// This number and the date below are plain fields; the date reads DateTime.MinValue when
        /// unset.
        /// </summary>
        private string partyreferencenumber;
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }
        private DateTime partyreferencedate;
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }
        private decimal pjvqty;
        public decimal PJVQty
        {
            get { return pjvqty; }
            set { pjvqty = value; }
        }
        private decimal pjvdetailvalue;
        public decimal PJVDetailValue
        {
            get { return pjvdetailvalue; }
            set { pjvdetailvalue = value; }
        }
        private decimal pjvvalue;
        public decimal PJVValue
        {
            get { return pjvvalue; }
            set { pjvvalue = value; }
        }

        /// <summary>
        /// No balance is derived from the voucher amounts: with VoucherAmount 100 and PaidAmount
        /// 40, no field reads 60 unless it is stored.
        /// </summary>
        private int voucherid;
        public int VoucherId
        {
            get { return voucherid; }
            set { voucherid = value; }
        }
        private string vouchernumber;
        public string VoucherNumber
        {
            get { return vouchernumber; }
            set { vouchernumber = value; }
        }
        private DateTime voucherdate;
        public DateTime VoucherDate
        {
            get { return voucherdate; }
            set { voucherdate = value; }
        }
        private decimal voucheramount;
        public decimal VoucherAmount
        {
            get { return voucheramount; }
            set { voucheramount = value; }
        }
        private decimal allocatedamount;
        public decimal AllocatedAmount
        {
            get { return allocatedamount; }
            set { allocatedamount = value; }
        }
        private decimal paidamount;
        public decimal PaidAmount
        {
            get { return paidamount; }
            set { paidamount = value; }
        }
        /// <summary>
        /// A separate bill group with its own amount, number and date; nothing ties it to
        /// VoucherNumber or VoucherDate.
        /// </summary>
        private decimal billallocatedamount;
        public decimal BillAllocatedAmount
        {
            get { return billallocatedamount; }
            set { billallocatedamount = value; }
        }
        private string billvouchernumber;
        public string BillVoucherNumber
        {
            get { return billvouchernumber; }
            set { billvouchernumber = value; }
        }
        private DateTime billvoucherdate;
        public DateTime BillVoucherDate
        {
            get { return billvoucherdate; }
            set { billvoucherdate = value; }
        }

        /// <summary>
        /// The good, rejected and rework quantities are not checked against InsQty: InsQty 10 with
        /// 6, 2 and 1 is accepted even though the parts add up to 9.
        /// </summary>
        private decimal inspectiongoodqty;
        public decimal InspectionGoodQty
        {
            get { return inspectiongoodqty; }
            set { inspectiongoodqty = value; }
        }
        private decimal inspectionrejectedqty;
        public decimal InspectionRejectedQty
        {
            get { return inspectionrejectedqty; }
            set { inspectionrejectedqty = value; }
        }
        private decimal inspectionreworkqty;
        public decimal InspectionReworkQty
        {
            get { return inspectionreworkqty; }
            set { inspectionreworkqty = value; }
        }


        /// <summary>
        /// Not derived from POQty or GRNQty: with POQty 10 and GRNQty 4 this stays 0 unless the
        /// caller stores 6.
        /// </summary>
        private decimal pendingquantity;
        public decimal PendingQuantity
        {
            get { return pendingquantity; }
            set { pendingquantity = value; }
        }
        /// <summary>
        /// SKU code and name sit here, away from ItemCode and ItemName above; the two pairs are set
        /// independently.
        /// </summary>
        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        /// <summary>
        /// One MR record per row, with quantity, item value and value stored separately and not
        /// derived from each other.
        /// </summary>
        private string mrnumber;
        public string MRNumber
        {
            get { return mrnumber; }
            set { mrnumber = value; }
        }
        private DateTime mrdate;
        public DateTime MRDate
        {
            get { return mrdate; }
            set { mrdate = value; }
        }
        private decimal mrqty;
        public decimal MRQty
        {
            get { return mrqty; }
            set { mrqty = value; }
        }
        private decimal mritemvalue;
        public decimal MRItemValue
        {
            get { return mritemvalue; }
            set { mritemvalue = value; }
        }
        private decimal mrvalue;
        public decimal MRValue
        {
            get { return mrvalue; }
            set { mrvalue = value; }
        }
        /// <summary>
        /// One MIN record per row, following the same independent pattern as the MR group.
        /// </summary>
        private string minnumber;
        public string MINNumber
        {
            get { return minnumber; }
            set { minnumber = value; }
        }
        private DateTime mindate;
        public DateTime MINDate
        {
            get { return mindate; }
            set { mindate = value; }
        }
        private decimal minqty;
        public decimal MINQty
        {
            get { return minqty; }
            set { minqty = value; }
        }
        private decimal minitemvalue;
        public decimal MINItemValue
        {
            get { return minitemvalue; }
            set { minitemvalue = value; }
        }
        private decimal minvalue;
        public decimal MINValue
        {
            get { return minvalue; }
            set { minvalue = value; }
        }
        /// <summary>
        /// The MINS fields are kept apart from the MIN fields above, and setting one group leaves
        /// the other untouched.
        /// </summary>
        private string minsnumber;
        public string MINSNumber
        {
            get { return minsnumber; }
            set { minsnumber = value; }
        }
        private DateTime minsdate;
        public DateTime MINSDate
        {
            get { return minsdate; }
            set { minsdate = value; }
        }
        private decimal minsqty;
        public decimal MINSQty
        {
            get { return minsqty; }
            set { minsqty = value; }
        }
        private decimal minsitemvalue;
        public decimal MINSItemValue
        {
            get { return minsitemvalue; }
            set { minsitemvalue = value; }
        }
        private decimal minsvalue;
        public decimal MINSValue
        {
            get { return minsvalue; }
            set { minsvalue = value; }
        }

        /// <summary>
        /// GRNClassId, LoadFromAllocationId and StockPostType are plain ints with default 0, and no
        /// set of allowed values is defined here.
        /// </summary>
        private int grnclassid;
        public int GRNClassId
        {
            get { return grnclassid; }
            set { grnclassid = value; }
        }
        private int loadfromallocationid;
        public int LoadFromAllocationId
        {
            get { return loadfromallocationid; }
            set { loadfromallocationid = value; }
        }
        private int stockposttype;
        public int StockPostType
        {
            get { return stockposttype; }
            set { stockposttype = value; }
        }
        /// <summary>
        /// The good, rejected, rework and other parts are not checked against GRNQty, and their sum
        /// may differ from it without any error here.
        /// </summary>
        private decimal grngoodqty;
        public decimal GRNGoodQty
        {
            get { return grngoodqty; }
            set { grngoodqty = value; }
        }
        private decimal grnrejectedqty;
        public decimal GRNRejectedQty
        {
            get { return grnrejectedqty; }
            set { grnrejectedqty = value; }
        }
        private decimal grnreworkqty;
        public decimal GRNReworkQty
        {
            get { return grnreworkqty; }
            set { grnreworkqty = value; }
        }
        private decimal grnotherqty;
        public decimal GRNOtherQty
        {
            get { return grnotherqty; }
            set { grnotherqty = value; }
        }
    }
}

/*
 * Holds one bill row tied to a collection as plain get/set properties over private fields. There
 * is no validation, default or derived value, so a caller reads back exactly what it assigned.
 * Voucher, bill detail and bill reference numbers and dates sit beside id, code and name triples
 * for price category, incharge and route. Nothing keeps the three parts of a triple consistent
 * when only one of them changes.
 */
using System;

namespace TalraVia.DTO.Collection
{
    public class BillDetailDTO
    {
        #region Variables
        /// <summary>
        /// The fields can only be reached through the properties below. Until set, numbers are 0,
        /// strings are null and dates are DateTime.MinValue, so readers cannot tell an unset date
        /// from a stored MinValue.
        /// </summary>
        private int collectionid; private string voucherno; private DateTime voucherdate; private decimal voucheramount;
        private string billdetailno; private DateTime billdetaildate;private string billreferenceno; private DateTime billreferencedate; 
        /// <summary>
        /// The due type and allocation type are bare ints with no enum behind them in this class,
        /// so any int value is accepted.
        /// </summary>
        private int billduetype; private int billduedays; private decimal billallocationamount; private int billallocationtype;
        private decimal billfullamount; private int status;
        private int pricecategoryid; private string pricecategorycode; private string pricecategoryname;
        private int inchargeid; private string inchargecode; private string inchargename;
        private int routeid; private string routecode; private string routename;


        #endregion
        #region Properties
        public int CollectionId { get { return collectionid; } set { collectionid = value; } }
        public string VoucherNo { get { return voucherno; } set { voucherno = value; } }
        public DateTime VoucherDate { get { return voucherdate; } set { voucherdate = value; } }
        public decimal VoucherAmount { get { return voucheramount; } set { voucheramount = value; } }
        public string BillDetailNo { get { return billdetailno; } set { billdetailno = value; } }
        public DateTime BillDetailDate { get { return billdetaildate; } set { billdetaildate = value; } }
        public string BillReferenceNo { get { return billreferenceno; } set { billreferenceno = value; } }
        public DateTime BillReferenceDate { get { return billreferencedate; } set { billreferencedate = value; } }
        public int BillDueType { get { return billduetype; } set { billduetype = value; } }
        public int BillDueDays { get { return billduedays; } set { billduedays = value; } }
        /// <summary>
        /// The property name and its backing field name differ here (BillAllocatedAmount over
        /// billallocationamount), so a rename on one side must keep the pair linked by hand.
        /// </summary>
        public decimal BillAllocatedAmount { get { return billallocationamount; } set { billallocationamount = value; } }
        public int BillAllocationType { get { return billallocationtype; } set { billallocationtype = value; } }
        public decimal BillFullAmount { get { return billfullamount; } set { billfullamount = value; } }
        /// <summary>
        /// BillStatus is backed by the field named status, which is the only field here without the
        /// bill prefix.
        /// </summary>
        public int BillStatus { get { return status; } set { status = value; } }
        public int PriceCategoryId { get { return pricecategoryid; } set { pricecategoryid = value; } }
        public string PriceCategoryCode { get { return pricecategorycode; } set { pricecategorycode = value; } }
        public string PriceCategoryName { get { return pricecategoryname; } set { pricecategoryname = value; } }
        public int InchargeId { get { return inchargeid; } set { inchargeid = value; } }
        public string InchargeCode { get { return inchargecode; } set { inchargecode = value; } }
        public string InchargeName { get { return inchargename; } set { inchargename = value; } }
        public int RouteId { get { return routeid; } set { routeid = value; } }
        public string RouteCode { get { return routecode; } set { routecode = value; } }
        public string RouteName { get { return routename; } set { routename = value; } }
        #endregion
    }
}

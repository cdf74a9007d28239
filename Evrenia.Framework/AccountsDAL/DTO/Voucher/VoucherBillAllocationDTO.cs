/*
 * Carries one bill allocation row as a flat set of properties with no behaviour. The bill's full
 * amount and the part allocated here are held apart, so a maintainer computing what remains
 * subtracts them, e.g. a bill of 500 with 200 allocated leaves 300; nothing here does that or
 * keeps the allocated amount within the full one.
 */
using System;

namespace Evrenia.AccountsDAL.DTO.Voucher
{
    /// <summary>
    /// One bill that a voucher line's amount is set off against (TBILLALLOCATION).
    /// </summary>
    public class VoucherBillAllocationDTO
    {
        /// <summary>
        /// Id of the line being allocated against; 0 until set.
        /// </summary>
        int allocationlineid;
        public int AllocationLineId
        {
            get { return allocationlineid; }
            set { allocationlineid = value; }
        }

        int voucherbillallocationslno;
        public int VoucherBillAllocationSlno
        {
            get { return voucherbillallocationslno; }
            set { voucherbillallocationslno = value; }
        }

        /// <summary>
        /// Byte code chosen by the caller; the class gives it no meaning and accepts any value from
        /// 0 to 255.
        /// </summary>
        byte voucherbillallocationtype;
        public byte VoucherBillAllocationType
        {
            get { return voucherbillallocationtype; }
            set { voucherbillallocationtype = value; }
        }

        string voucherbillallocationdetailnumber;
        public string VoucherBillAllocationDetailNumber
        {
            get { return voucherbillallocationdetailnumber; }
            set { voucherbillallocationdetailnumber = value; }
        }

        /// <summary>
        /// Four separate dates follow (detail, reference, due, plan); each is a DateTime that reads
        /// DateTime.MinValue when never set, so an unset date is not null and must be told apart by
        /// that value.
        /// </summary>
        DateTime voucherbillallocationdetaildate;
        public DateTime VoucherBillAllocationDetailDate
        {
            get { return voucherbillallocationdetaildate; }
            set { voucherbillallocationdetaildate = value; }
        }

        string voucherbillallocationreferencenumber;
        public string VoucherBillAllocationReferenceNumber
        {
            get { return voucherbillallocationreferencenumber; }
            set { voucherbillallocationreferencenumber = value; }
        }

        DateTime voucherbillallocationreferencedate;
        public DateTime VoucherBillAllocationReferenceDate
        {
            get { return voucherbillallocationreferencedate; }
            set { voucherbillallocationreferencedate = value; }
        }

        DateTime voucherbillallocationduedate;
        public DateTime VoucherBillAllocationDueDate
        {
            get { return voucherbillallocationduedate; }
            set { voucherbillallocationduedate = value; }
        }

        DateTime voucherbillallocationplandate;
        public DateTime VoucherBillAllocationPlanDate
        {
            get { return voucherbillallocationplandate; }
            set { voucherbillallocationplandate = value; }
        }

        double voucherbillallocationfullamount;
        public double VoucherBillAllocationFullAmount
        {
            get { return voucherbillallocationfullamount; }
            set { voucherbillallocationfullamount = value; }
        }

        double voucherbillallocationallocatedamount;
        public double VoucherBillAllocationAllocatedAmount
        {
            get { return voucherbillallocationallocatedamount; }
            set { voucherbillallocationallocatedamount = value; }
        }

        /// <summary>
        /// A second detail number, distinct from VoucherBillAllocationDetailNumber, each stored in
        /// its own field.
        /// </summary>
        string allocationlinedetailnumber;
        public string AllocationLineDetailNumber
        {
            get { return allocationlinedetailnumber; }
            set { allocationlinedetailnumber = value; }
        }

        int currencyid;
        public int CurrencyId
        {
            get { return currencyid; }
            set { currencyid = value; }
        }

        /// <summary>
        /// Route, person in charge and price category are plain ids carried with the row, each 0
        /// when unset.
        /// </summary>
        int routeid;
        public int RouteId
        {
            get { return routeid; }
            set { routeid = value; }
        }

        /// <summary>
        /// Spelled InChargeId here but InchargeId in PartyBranchDTO, so mapping by property name
        /// must match each spelling.
        /// </summary>
        int inchargeid;
        public int InChargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }

        int pricecategoryid;
        public int PriceCategoryId
        {
            get { return pricecategoryid; }
            set { pricecategoryid = value; }
        }
    }
}

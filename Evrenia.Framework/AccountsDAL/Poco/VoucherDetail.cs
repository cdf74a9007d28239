/*
 * Holds one voucher line as a plain data object: the account and sub-account, the amount in base
 * and foreign currency with its conversion, narration, cost centre, inter-unit references and five
 * level ids. It sits between a Voucher, which it points back to, and two child lists of bill
 * allocations and payment instruments, whose items point back to it. Every property is a virtual
 * pass-through to a private field with no checks.
 */
using System;
using System.Collections.Generic;

namespace Evrenia.AccountsDAL.Poco
{
    /// <summary>
    /// One line of a voucher (TVOUCHERDETAIL): the account debited or credited and the amount, with the bills it is set off against.
    /// </summary>
    [Serializable]
    public class VoucherDetail
    {
        #region "Class Variables"

        private int id;
        /// <summary>
        /// Back-reference to the owning voucher. It is not set when the line is added to
        /// Voucher.VoucherDetailArray, so both sides must be assigned.
        /// </summary>
        private Voucher voucher;
        private int slno;
        private int voucheraccountid;
        private int subaccountid;
        private byte detailtype;
        /// <summary>
        /// Amount, AmountFC and CurrencyConversion are independent doubles; none is computed from
        /// the others here.
        /// </summary>
        private double amount;
        private double amountfc;
        private int currencyid;
        private double currencyconversion;
        private string voucherlinenarration;
        private int costcenterid;
        private int parametersetid;
        /// <summary>
        /// The inter fields are plain ints that start at 0 when unset.
        /// </summary>
        private int interouid;
        private int interaccountid;
        private int intersubaccountid;
        private int intervoucherid;
        /// <summary>
        /// The five level ids start at -1, not at 0 like every other id field here. A line whose
        /// levels were never assigned therefore reads -1 for each.
        /// </summary>
        private int l1id = -1;
        private int l2id = -1;
        private int l3id = -1;
        private int l4id = -1;
        private int l5id = -1;
        /// <summary>
        /// Both child lists are null until assigned. The getters return the stored lists
        /// themselves, so changes made through them act on this line.
        /// </summary>
        private IList<VoucherBillAllocation> voucherbillallocationarray;
        private IList<VoucherInstrument> voucherinstrumentarray;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual Voucher Voucher { get { return voucher; } set { this.voucher = value; } }
        public virtual int Slno { get { return slno; } set { this.slno = value; } }
        public virtual int VoucherAccountId { get { return voucheraccountid; } set { this.voucheraccountid = value; } }
        public virtual int SubAccountId { get { return subaccountid; } set { this.subaccountid = value; } }
        public virtual byte DetailType { get { return detailtype; } set { this.detailtype = value; } }
        public virtual double Amount { get { return amount; } set { this.amount = value; } }
        public virtual double AmountFC { get { return amountfc; } set { this.amountfc = value; } }
        public virtual int CurrencyId { get { return currencyid; } set { this.currencyid = value; } }
        public virtual double CurrencyConversion { get { return currencyconversion; } set { this.currencyconversion = value; } }
        public virtual string VoucherLineNarration { get { return voucherlinenarration; } set { this.voucherlinenarration = value; } }
        public virtual int CostCenterId { get { return costcenterid; } set { this.costcenterid = value; } }
        public virtual int ParameterSetId { get { return parametersetid; } set { this.parametersetid = value; } }
        public virtual int InterOUId { get { return interouid; } set { this.interouid = value; } }
        public virtual int InterAccountId { get { return interaccountid; } set { this.interaccountid = value; } }
        public virtual int InterSubAccountId { get { return intersubaccountid; } set { this.intersubaccountid = value; } }
        public virtual int InterVoucherId { get { return intervoucherid; } set { this.intervoucherid = value; } }
        public virtual int L1Id { get { return l1id; } set { this.l1id = value; } }
        public virtual int L2Id { get { return l2id; } set { this.l2id = value; } }
        public virtual int L3Id { get { return l3id; } set { this.l3id = value; } }
        public virtual int L4Id { get { return l4id; } set { this.l4id = value; } }
        public virtual int L5Id { get { return l5id; } set { this.l5id = value; } }
        public virtual IList<VoucherBillAllocation> VoucherBillAllocationArray { get { return voucherbillallocationarray; } set { this.voucherbillallocationarray = value; } }
        public virtual IList<VoucherInstrument> VoucherInstrumentArray { get { return voucherinstrumentarray; } set { this.voucherinstrumentarray = value; } }

        #endregion
    }
}

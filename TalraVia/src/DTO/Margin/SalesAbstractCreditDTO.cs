/*
 * Holds one sales credit document row: number, date, party code and account name, plus decimal
 * totals, each as a bare property over its own field with no computation. The class is partial, so
 * other declarations may extend it.
 */
using System;

namespace TalraVia.DTO.Margin
{
    public partial class SalesAbstractCreditDTO
    {
        string documentnumber;
        string partycode;
        string accountname;
        /// <summary>
        /// DocumentDate is a DateTime struct and reads DateTime.MinValue when never set, not null.
        /// </summary>
        DateTime documentdate;
        decimal totalitembasicvalue;
        /// <summary>
        /// Each total has a plain and an Fc-suffixed field; nothing here converts between them, so
        /// they match only if the setter supplies matching values. TotalItemAmountMinus and
        /// BasicAfterDisc are likewise not derived from the basic value.
        /// </summary>
        decimal totalitembasicvaluefc;
        decimal totalnetvalue;
        decimal totalnetvaluefc;
        decimal totalitemamountminus;
        decimal basicafterdisc;

        public string DocumentNumber { get { return this.documentnumber; } set { this.documentnumber = value; } }
        public DateTime DocumentDate { get { return this.documentdate; } set { this.documentdate = value; } }
        public string PartyCode { get { return this.partycode; } set { this.partycode = value; } }
        public string AccountName { get { return this.accountname; } set { this.accountname = value; } }
        public decimal TotalItemBasicValue { get { return this.totalitembasicvalue; } set { this.totalitembasicvalue = value; } }
        public decimal TotalItemBasicValueFc { get { return this.totalitembasicvaluefc; } set { this.totalitembasicvaluefc = value; } }
        public decimal TotalNetValue { get { return this.totalnetvalue; } set { this.totalnetvalue = value; } }
        public decimal TotalNetValueFc { get { return this.totalnetvaluefc; } set { this.totalnetvaluefc = value; } }
        public decimal TotalItemAmountMinus { get { return this.totalitemamountminus; } set { this.totalitemamountminus = value; } }

        public decimal BasicAfterDisc { get { return this.basicafterdisc; } set { this.basicafterdisc = value; } }
    }
}

/*
 * Holds one row of a sales commission report as settable properties over private fields,
 * inheriting from ReportPaginationDTO. Invoice, receipt, party and agent details sit beside
 * decimal values that the class never computes or checks against each other. String here is the
 * same System.String type as the lowercase alias, so unset text fields are null.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    public class SalesCommissionReportDTO : ReportPaginationDTO
    {
        private String invoicenumber;
        public String InvoiceNumber
        {
            get { return invoicenumber; }
            set { invoicenumber = value; }
        }
        private String itemname;
        public String ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        private decimal basicvalue;
        public decimal BasicValue
        {
            get { return basicvalue; }
            set { basicvalue = value; }
        }
        /// <summary>
        /// InvoiceValue and BasicValue are stored separately; the class derives neither from the
        /// other nor from BasicValueWODisc.
        /// </summary>
        private decimal invoicevalue;
        public decimal InvoiceValue
        {
            get { return invoicevalue; }
            set { invoicevalue = value; }
        }

        /// <summary>
        /// InvoiceDate and ReceiptDate read as DateTime.MinValue when not assigned, since DateTime
        /// cannot be null.
        /// </summary>
        private DateTime invoicedate;
        public DateTime InvoiceDate
        {
            get { return invoicedate; }
            set { invoicedate = value; }
        }       

        private String partycode;
        public String PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        private String partyname;
        public String PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }

        private String receiptnumber;
        public String ReceiptNumber
        {
            get { return receiptnumber; }
            set { receiptnumber = value; }
        }
        private DateTime receiptdate;
        public DateTime ReceiptDate
        {
            get { return receiptdate; }
            set { receiptdate = value; }
        }

        private decimal receiptvalue;
        public decimal ReceiptValue
        {
            get { return receiptvalue; }
            set { receiptvalue = value; }
        }

        private decimal comissioninputvalue;
        public decimal ComissionInputValue
        {
            get { return comissioninputvalue; }
            set { comissioninputvalue = value; }
        }

        /// <summary>
        /// ComissionCalculatedValue is not worked out from ComissionInputValue and ReceiptValue
        /// here; with an input of 2 and a receipt of 1000 it still reads 0 until the caller sets
        /// it.
        /// </summary>
        private decimal comissioncalculatedvalue;
        public decimal ComissionCalculatedValue
        {
            get { return comissioncalculatedvalue; }
            set { comissioncalculatedvalue = value; }
        }

        private String agentcode;
        public String AgentCode
        {
            get { return agentcode; }
            set { agentcode = value; }
        }

        private String agentname;
        public String AgentName
        {
            get { return agentname; }
            set { agentname = value; }
        }

        private decimal basicvaluewodisc;
        public decimal BasicValueWODisc
        {
            get { return basicvaluewodisc; }
            set { basicvaluewodisc = value; }
        }

        /// <summary>
        /// TotalItemAmountMinus accepts any decimal, positive or negative, and applies no rounding.
        /// </summary>
        private decimal totalitemamountminus;
        public decimal TotalItemAmountMinus
        {
            get { return totalitemamountminus; }
            set { totalitemamountminus = value; }
        }
    }
}

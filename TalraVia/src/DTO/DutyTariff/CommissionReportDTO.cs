/*
 * Carries one row of a commission report: document and reference identifiers and dates, the main,
 * contra and party accounts, agent, commission figures, item and lot details, and quantities. It
 * extends ReportPaginationDTO, so the same object also carries whatever that base type defines.
 * Every property is a plain get/set over its own private field, with no validation and no derived
 * values. The code that fills the row decides what each value means. Fields left unset keep their
 * type defaults of null, zero or DateTime.MinValue.
 */
using Evrenia.DevadminDAL.DTO.Base;
using System;

namespace TalraVia.DTO.DutyTariff
{
    public class CommissionReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// DateTime is a value type, so an unset document date reads as DateTime.MinValue rather
        /// than null, and callers that must tell "no date" apart have to test for that value.
        /// </summary>
        private DateTime documentdate;
        private string documentnumber;
        private string referencenumber;
        private int documentid;
        private int documentdetailid;
        /// <summary>
        /// Like documentdate, this stays DateTime.MinValue when no reference date is assigned.
        /// </summary>
        private DateTime referencedate;

        private int accountid;
        private string accountcode;
        private string accountname;

        /// <summary>
        /// The contra and party account ids sit beside accountid with no link between them in this
        /// class, so each one is set independently by whatever fills the row.
        /// </summary>
        private int contraaccountid;
        private int partyaccountid;
        /// <summary>
        /// The two earlier document numbers in the chain are kept as separate strings, and each
        /// stays null when not assigned.
        /// </summary>
        private string prepredocumentnumber;
        private string predocumentnumber;

        private string agentcode;
        private string agentname;

        /// <summary>
        /// The commission input and the commission amount are stored separately; nothing here
        /// computes CommisionAmount from CommissionInput, Rate or the totals, so the code filling
        /// the row must keep them consistent.
        /// </summary>
        private decimal commissioninput;
        private decimal commisionamount;

        private decimal totalitembasicvalue;
        private decimal totalnetvalue;

        private string itemcode;
        private string itemname;
        private string lotnumber;
        private decimal rate;

        /// <summary>
        /// Quantities are decimals, so fractional good and pack quantities are kept as given,
        /// without rounding.
        /// </summary>
        private decimal goodquantity;
        private decimal packquantity;



        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }


        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }


        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }


        public int AccountId
        {
            get { return accountid; }
            set { accountid = value; }
        }

        public int ContraAccountId
        {
            get { return contraaccountid; }
            set { contraaccountid = value; }
        }
        public int PartyAccountId
        {
            get { return partyaccountid; }
            set { partyaccountid = value; }
        }

        public string AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }			        

        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }

        public string AgentCode
        {
            get { return agentcode; }
            set { agentcode = value; }
        }

        public string AgentName
        {
            get { return agentname; }
            set { agentname = value; }
        }

        //Commission

        public string PrePreDocumentNumber
        {
            get { return prepredocumentnumber; }
            set { prepredocumentnumber = value; }
        }
       
        public string PreDocumentNumber
        {
            get { return predocumentnumber; }
            set { predocumentnumber = value; }
        }

        public decimal CommissionInput
        {
            get { return commissioninput; }
            set { commissioninput = value; }

        }

        /// <summary>
        /// Any code that binds columns or serialized data by property name must use this exact
        /// spelling, CommisionAmount.
        /// </summary>
        public decimal CommisionAmount
        {
            get { return commisionamount; }
            set { commisionamount = value; }

        }

        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }

        public decimal TotalItemBasicValue
        {
            get { return totalitembasicvalue; }
            set { totalitembasicvalue = value; }
        }

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }

        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }

        public decimal Rate
        {

            get { return rate; }
            set { rate = value; }
        }

        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }

        public decimal PackQuantity
        {
            get { return packquantity; }
            set { packquantity = value; }
        }
    }

}

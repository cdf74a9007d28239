/*
 * Holds one row of a schedule-wise pending listing. It covers document, reference and party
 * details, an item and SKU with rates and net cost, and order, schedule and pending quantities. It
 * also has SOH and WIP figures, day counts, a prior document, and amendment and agent details. It
 * extends ReportPaginationDTO, so each row also carries whatever that base class defines. Every
 * property here is a plain stored field, so Pending, SchedulePending and PendingValue are not
 * worked out from this class's quantities and rates.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// The base class is inherited, not wrapped, so an instance can be passed wherever a
    /// ReportPaginationDTO is expected.
    /// </summary>
    public class ScheduleWisePendingDTO :
        ReportPaginationDTO
    {
        /// <summary>
        /// DocumentId is declared as Int32 while PartyId and ItemId below use int. Both names are
        /// the same 32-bit type, so values move between them without conversion.
        /// </summary>
        private Int32 documentid;

        public Int32 DocumentId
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

        private DateTime documentdate;

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        private string referencenumber;

        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }

        private DateTime referencedate;

        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }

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

        private int partyid;

        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        private string accountcode;

        public string AccountCode
        {
            get { return accountcode; }
            set { accountcode = value; }
        }

        private string accountname;

        public string AccountName
        {
            get { return accountname; }
            set { accountname = value; }
        }

        /// <summary>
        /// SlNo is short here but AmendmentSlNo further down is int. Copying AmendmentSlNo into
        /// SlNo needs an explicit cast and can lose values above 32767.
        /// </summary>
        private short slno;

        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        private int itemid;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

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

        private int skuid;

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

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
        /// Rate, RateFc and ItemNetCost are decimal, and RateFc is stored apart from Rate with no
        /// conversion here. CurrencyCode is plain text, not checked against either rate.
        /// </summary>
        private Decimal rate;

        public Decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }

        private Decimal ratefc;

        public Decimal RateFc
        {
            get { return ratefc; }
            set { ratefc = value; }
        }

        private Decimal itemnetcost;

        public Decimal ItemNetCost
        {
            get { return itemnetcost; }
            set { itemnetcost = value; }
        }

        private string currencycode;

        public string CurrencyCode
        {
            get { return currencycode; }
            set { currencycode = value; }
        }

        private Decimal orderquantity;

        public Decimal OrderQuantity
        {
            get { return orderquantity; }
            set { orderquantity = value; }
        }

        /// <summary>
        /// Pending and PendingValue are independent. For instance, Pending 5 with Rate 10 does not
        /// make PendingValue 50 unless a caller stores 50.
        /// </summary>
        private Decimal pending;

        public Decimal Pending
        {
            get { return pending; }
            set { pending = value; }
        }

        private Decimal pendingvalue;

        public Decimal PendingValue
        {
            get { return pendingvalue; }
            set { pendingvalue = value; }
        }

        /// <summary>
        /// Row and Roww are two separate long fields, and setting one does not change the other.
        /// Code reading a row number must pick the one its source filled.
        /// </summary>
        private long row;

        public long Row
        {
            get { return row; }
            set { row = value; }
        }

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

        private decimal schedulepending;
        public decimal SchedulePending
        {
            get { return schedulepending; }
            set { schedulepending = value; }
        }

        /// <summary>
        /// SOH, POPending, WIP and OUTWIP are decimal figures stored as given. None is added to or
        /// subtracted from the pending quantities here.
        /// </summary>
        private decimal soh;
        public decimal SOH
        {
            get { return soh; }
            set { soh = value; }
        }
        private decimal popending;
        public decimal POPending
        {
            get { return popending; }
            set { popending = value; }
        }

        /// <summary>
        /// NoofDaysPending, Age and Overdue are int counts stored independently. Nothing here
        /// derives them from ScheduleDate, DocumentDate or the current time, and a negative value
        /// is kept as given.
        /// </summary>
        private int noofdayspending;
        public int NoofDaysPending
        {
            get { return noofdayspending; }
            set { noofdayspending = value; }
        }

        private int age;
        public int Age
        {
            get { return age; }
            set { age = value; }
        }

        private int overdue;
        public int Overdue
        {
            get { return overdue; }
            set { overdue = value; }
        }
        private string predocumentnumber;
        public string PreDocumentNumber
        {
            get { return predocumentnumber; }
            set { predocumentnumber = value; }
        }

        private decimal wip;
        public decimal WIP
        {
            get { return wip; }
            set { wip = value; }
        }

        private decimal outwip;
        public decimal OUTWIP
        {
            get { return outwip; }
            set { outwip = value; }
        }

        private long roww;
        public long Roww
        {
            get { return roww; }
            set { roww = value; }
        }
        /// <summary>
        /// PreDocumentDate and AmendmentDate have no initialiser, so an unset one reads as
        /// DateTime.MinValue, like every other date in this class.
        /// </summary>
        private DateTime predocumentdate;
        public DateTime PreDocumentDate
        {
            get { return predocumentdate; }
            set { predocumentdate = value; }
        }

         private int amendmentslno;
        public int AmendmentSlNo
        {
            get { return amendmentslno; }
            set { amendmentslno = value; }
        }


        /// <summary>
        /// The agent's id, code and name are stored separately. Updating AgentId leaves AgentCode
        /// and AgentName unchanged.
        /// </summary>
        private int agentid;

        public int AgentId
        {
            get { return agentid; }
            set { agentid = value; }
        }

        private string agentcode;

        public string AgentCode
        {
            get { return agentcode; }
            set { agentcode = value; }
        }

        private string agentname;

        public string AgentName
        {
            get { return agentname; }
            set { agentname = value; }
        }

        private DateTime amendmentdate;
        public DateTime AmendmentDate
        {
            get { return amendmentdate; }
            set { amendmentdate = value; }
        }


    }
}

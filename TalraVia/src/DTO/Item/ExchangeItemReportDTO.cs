/*
 * Holds one exchange item report row: document, party, item, delivery, quantity, value, employee,
 * counter and exchanged-for fields. Each is a private field behind a plain get/set property with
 * no checks and no derived values. Pagination members come from the ReportPaginationDTO base, so
 * one object carries both the row data and whatever paging state that base defines.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Item
{
    public class ExchangeItemReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Unassigned fields keep the language defaults: 0 for the int and decimal ones, null for
        /// the strings and DateTime.MinValue for documentdate. A row filled only in part still
        /// reads without error.
        /// </summary>
        private int documentid;
        private string documentnumber;
        private DateTime documentdate;
        private string partycode;
        private string partyname;
        private string itemcode;
        private string itemname;
        /// <summary>
        /// deliverytype is a bare int with no set of allowed values enforced here, so any int a
        /// caller assigns is stored as is.
        /// </summary>
        private int deliverytype;
        private decimal goodquantity;
        private decimal billvaluedetail;
        private string employeecode;
        private string countercode;
         private string exchangeforcode;
        private string exchangeforname;
        public int DocumentId
        {
            get { return this.documentid; }
            set { this.documentid = value; }
        }
        public string DocumentNumber
        {
            get { return this.documentnumber; }
            set { this.documentnumber = value; }
        }
        public DateTime DocumentDate
        {
            get { return this.documentdate; }
            set { this.documentdate = value; }
        }
        public string PartyCode
        {
            get { return this.partycode; }
            set { this.partycode = value; }
        }
        public string ItemCode
        {
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }
         public string PartyName
        {
            get { return this.partyname; }
            set { this.partyname = value; }
        }
        public string ItemName
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }
        public int DeliveryType
        {
            get { return this.deliverytype; }
            set { this.deliverytype = value; }
        }
        public decimal GoodQuantity
        {
            get { return this.goodquantity; }
            set { this.goodquantity = value; }
        }
        /// <summary>
        /// BillValueDetail is stored apart from GoodQuantity; nothing here multiplies one by the
        /// other or checks one against the other.
        /// </summary>
        public decimal BillValueDetail
        {
            get { return this.billvaluedetail; }
            set { this.billvaluedetail = value; }
        }
        public string EmployeeCode
        {
            get { return this.employeecode; }
            set { this.employeecode = value; }
        }
        public string CounterCode
        {
            get { return this.countercode; }
            set { this.countercode = value; }
        }
        public string ExchangeforCode
        {
            get { return this.exchangeforcode; }
            set { this.exchangeforcode = value; }
        }
        public string ExchangeforName
        {
            get { return this.exchangeforname; }
            set { this.exchangeforname = value; }
        }
    }
}

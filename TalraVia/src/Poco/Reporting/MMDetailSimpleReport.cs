/*
 * Holds one line of a report: its owning header, the item, a quantity and two delivery dates, each
 * read and written straight through to a private field with no checks or derived values.
 */
using System;
using Evrenia.AdminDAL.Poco.Reporting;
namespace TalraVia.Poco.Reporting
{
    public class MMDetailSimpleReport
    {
        private int id;
        /// <summary>
        /// Points back to the owning header object; nothing here keeps it in step with any list on
        /// that header.
        /// </summary>
        private MMHeadSimpleReport document;
        private ItemReport item;
        private Double transactionactualquantity;
        /// <summary>
        /// Unset dates read as DateTime.MinValue rather than null.
        /// </summary>
        private DateTime requireddeliverydate;
        private DateTime plandeliverydate;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        public virtual MMHeadSimpleReport Document
        {
            get { return document; }
            set { document = value; }
        }
        public virtual ItemReport Item
        {
            get { return item; }
            set { item = value; }
        }
        public virtual Double TransactionActualQuantity
        {
            get { return transactionactualquantity; }
            set { transactionactualquantity = value; }
        }
        public virtual DateTime RequiredDeliveryDate
        {
            get { return requireddeliverydate; }
            set { requireddeliverydate = value; }
        }
        public virtual DateTime PlanDeliveryDate
        {
            get { return plandeliverydate; }
            set { plandeliverydate = value; }
        }

    }
}

/*
 * Holds one document reference together with one of its detail lines and the quantities recorded
 * against that line, as a plain settable record. Every property passes straight through to its
 * private field with no validation or derived value. An unset DateTime reads as DateTime.MinValue,
 * an unset String as null and an unset number as 0. Whoever fills the object must keep the
 * quantity fields consistent with each other.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class PreDocumentDTO
    {
        private int documentid;

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        /// <summary>
        /// None of the dates here has an initialiser, unlike the order dates of PurchaseOrderDTO. A
        /// caller that skips one gets DateTime.MinValue, not a current time.
        /// </summary>
        private DateTime documentdate;

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        private String documentnumber;

        public String DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }

        private String documentreferencenumber;

        public String DocumentReferenceNumber
        {
            get { return documentreferencenumber; }
            set { documentreferencenumber = value; }
        }

        private DateTime documentreferencedate;

        public DateTime DocumentReferenceDate
        {
            get { return documentreferencedate; }
            set { documentreferencedate = value; }
        }

        private String partyreferencenumber;

        public String PartyReferenceNumber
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

        private int documentdetailid;

        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        /// <summary>
        /// The four quantities are Double, so sums of them can carry binary rounding error. Compare
        /// them with a tolerance rather than ==. Moving them into the decimal quantities of the
        /// other report records needs an explicit conversion.
        /// </summary>
        private Double allocationquantity;

        public Double AllocationQuantity
        {
            get { return allocationquantity; }
            set { allocationquantity = value; }
        }

        private Double transactionquantity;

        public Double TransactionQuantity
        {
            get { return transactionquantity; }
            set { transactionquantity = value; }
        }

        private Double transactionactualquantity;

        public Double TransactionActualQuantity
        {
            get { return transactionactualquantity; }
            set { transactionactualquantity = value; }
        }

        private Double actualquantity;

        public Double ActualQuantity
        {
            get { return actualquantity; }
            set { actualquantity = value; }
        }

        private int documentdetailslno;

        public int DocumentDetailSlNo
        {
            get { return documentdetailslno; }
            set { documentdetailslno = value; }
        }

        private DateTime modifiedon;

        public DateTime ModifiedOn
        {
            get { return modifiedon; }
            set { modifiedon = value; }
        }

        private String modifiedby;

        public String ModifiedBy
        {
            get { return modifiedby; }
            set { modifiedby = value; }
        }

    }
}

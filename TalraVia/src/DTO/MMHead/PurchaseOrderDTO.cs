/*
 * Groups the header of one purchase order for output: company and branch lines, order and
 * reference numbers and dates, delivery and despatch text, the party as a PartyReportDTO and the
 * lines as a list of PurchaseOrderDetailDTO. Properties only store and return their fields, and
 * nothing here formats, totals or checks the values. Totals across the lines have to be worked out
 * from the detail entries by the code that reads them.
 */
using System;
using System.Collections.Generic;
using Evrenia.AccountsDAL.DTO.Party;

namespace TalraVia.DTO.MMHead
{
    public class PurchaseOrderDTO
    {
        private String companyname;

        public String CompanyName
        {
            get { return companyname; }
            set { companyname = value; }
        }


        private String branchname;

        public String BranchName
        {
            get { return branchname; }
            set { branchname = value; }
        }


        private String address1;

        public String Address1
        {
            get { return address1; }
            set { address1 = value; }
        }


        private String address2;

        public String Address2
        {
            get { return address2; }
            set { address2 = value; }
        }


        private String address3;

        public String Address3
        {
            get { return address3; }
            set { address3 = value; }
        }


        /// <summary>
        /// Both order dates start at the UTC time of construction, with Kind Utc. A reader
        /// therefore cannot tell an unset date from one set a moment ago. DeliveryDate, by
        /// contrast, starts at DateTime.MinValue.
        /// </summary>
        private DateTime purchaseorderdate = DateTime.UtcNow;

        public DateTime PurchaseOrderDate
        {
            get { return purchaseorderdate; }
            set { purchaseorderdate = value; }
        }


        private String purchaseordernumber;

        public String PurchaseOrderNumber
        {
            get { return purchaseordernumber; }
            set { purchaseordernumber = value; }
        }

        private String purchaseorderrefnumber;

        public String PurchaseOrderRefNumber
        {
            get { return purchaseorderrefnumber; }
            set { purchaseorderrefnumber = value; }
        }

        private DateTime purchaseorderrefdate = DateTime.UtcNow;

        public DateTime PurchaseOrderRefDate
        {
            get { return purchaseorderrefdate; }
            set { purchaseorderrefdate = value; }
        }


        private DateTime deliverydate;

        public DateTime DeliveryDate
        {
            get { return deliverydate; }
            set { deliverydate = value; }
        }


        private String despatchedthrough;

        public String DespatchedThrough
        {
            get { return despatchedthrough; }
            set { despatchedthrough = value; }
        }

        private String specialinstruction;

        public String SpecialInstruction
        {
            get { return specialinstruction; }
            set { specialinstruction = value; }
        }

        private String source;

        public String Source
        {
            get { return source; }
            set { source = value; }
        }


        private PartyReportDTO partyreportdetail;

        public PartyReportDTO PartyReportDetail
        {
            get { return partyreportdetail; }
            set { partyreportdetail = value; }
        }

        /// <summary>
        /// The list is not created here, so it stays null until a caller assigns one. Code that
        /// adds lines or loops over them must assign or check it first. The setter keeps the
        /// caller's list reference, so later changes to that list show through this property.
        /// </summary>
        private List<PurchaseOrderDetailDTO> purchaseorderdetail;

        public List<PurchaseOrderDetailDTO> PurchaseOrderDetail
        {
            get { return purchaseorderdetail; }
            set { purchaseorderdetail = value; }
        }

    }
}

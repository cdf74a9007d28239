/*
 * Holds one row of a document register combined with contact details. It covers the document and
 * its linked advance document, the OU name, value totals, party and contact identity, contact name
 * parts, open-party fields, address, city, creator, bill status and creation time. It derives from
 * ReportPaginationDTO. Every property stores only what was assigned, so balances and full names
 * are not derived from the other fields.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    public class RegisterWithContactReportDTO : ReportPaginationDTO
    {
        private int documentid;

        public int DocumentId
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

        /// <summary>
        /// The advance document has its own number, date and id. A row without one keeps a null
        /// number, a zero id and a DateTime.MinValue date.
        /// </summary>
        private string advancedocumentnumber;

        public string AdvanceDocumentNumber
        {
            get { return advancedocumentnumber; }
            set { advancedocumentnumber = value; }
        }
        private DateTime advancedocumentdate;
  
        public DateTime AdvanceDocumentDate
        {
            get { return advancedocumentdate; }
            set { advancedocumentdate = value; }
        }
        private int advancedocumentid;

        public int AdvanceDocumentId
        {
            get { return advancedocumentid; }
            set { advancedocumentid = value; }
        }
        private string ouname;

        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        /// <summary>
        /// TotalNetValue, BillValue and BasicValue are independent decimals; none is calculated
        /// from another.
        /// </summary>
        private decimal totalnetvalue;

        public decimal TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }

        private decimal billvalue;

        public decimal BillValue
        {
            get { return billvalue; }
            set { billvalue = value; }
        }

        private decimal basicvalue;
        
        public decimal BasicValue
        {
            get { return basicvalue; }
            set { basicvalue = value; }
        }
        
        private decimal totalquantity;

        public decimal TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }
        /// <summary>
        /// Not linked to BillValue. With BillValue 1000 and AdvanceAmount 300, BalanceAmountReceive
        /// stays zero unless the caller assigns 700.
        /// </summary>
        private decimal advanceamount;

        public decimal AdvanceAmount
        {
            get { return advanceamount; }
            set { advanceamount = value; }
        }
        /// <summary>
        /// BalanceAmountReceive holds whatever amount was set and can disagree with BillValue minus
        /// AdvanceAmount.
        /// </summary>
        private decimal balanceamountreceive;

        public decimal BalanceAmountReceive
        {
            get { return balanceamountreceive; }
            set { balanceamountreceive = value; }
        }
        private string partycode;

        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        private string partyname;

        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        /// <summary>
        /// contactid is declared here, above PartyId, but it backs ContactId; PartyId reads and
        /// writes partyid, declared just after it. Moving or renaming these must keep each property
        /// paired with its own field.
        /// </summary>
        private int contactid;

        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        private int partyid;
        public int ContactId
        {
            get { return contactid; }
            set { contactid = value; }
        }
        private string contactfirstname;
        /// <summary>
        /// ContactName is a separate string from ContactFirstName, ContactMiddleName and
        /// ContactLastName. It is not assembled from them, and Salutation is not prefixed to
        /// anything.
        /// </summary>
        public string ContactFirstName
        {
            get { return contactfirstname; }
            set { contactfirstname = value; }
        }
        private string contactname;
        public string ContactName
        {
            get { return contactname; }
            set { contactname = value; }
        }
        private string contactlastname;
        public string ContactLastName
        {
            get { return contactlastname; }
            set { contactlastname = value; }
        }
        private string contactmiddlename;
        public string ContactMiddleName
        {
            get { return contactmiddlename; }
            set { contactmiddlename = value; }
        }
        private string salutation;
        public string Salutation
        {
            get { return salutation; }
            set { salutation = value; }
        }
        /// <summary>
        /// ContactDOB is non-nullable, so a contact without a recorded birth date reads
        /// DateTime.MinValue.
        /// </summary>
        private DateTime contactdob;
        public DateTime ContactDOB
        {
            get { return contactdob; }
            set { contactdob = value; }
        }
        private string contactdesignation;
        public string ContactDesignation
        {
            get { return contactdesignation; }
            set { contactdesignation = value; }
        }
        private string allocationname;

        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }
        /// <summary>
        /// The Open-prefixed members are four separate strings. OPENGSTNO is stored as plain text
        /// with no format check.
        /// </summary>
        private string opengstno;

        public string OPENGSTNO
        {
            get { return opengstno; }
            set { opengstno = value; }
        }

        private string openmail;

        public string OpenMail
        {
            get { return openmail; }
            set { openmail = value; }
        }
        private string openname;

        public string OpenName
        {
            get { return openname; }
            set { openname = value; }
        }
        private string openphone;

        public string OpenPhone
        {
            get { return openphone; }
            set { openphone = value; }
        }

        /// <summary>
        /// ContactAddress and CityName are independent strings.
        /// </summary>
        private string contactaddress;

        public string ContactAddress
        {
            get { return contactaddress; }
            set { contactaddress = value; }
        }
        private string cityname;

        public string CityName
        {
            get { return cityname; }
            set { cityname = value; }
        }

        private string createdbyname;

        public string CreatedByName
        {
            get { return createdbyname; }
            set { createdbyname = value; }
        }
        

        /// <summary>
        /// BillStatus is free text with no fixed set of values enforced here.
        /// </summary>
        private string billstatus;

        public string BillStatus
        {
            get { return billstatus; }
            set { billstatus = value; }
        }
        /// <summary>
        /// CreatedOn is non-nullable and defaults to DateTime.MinValue.
        /// </summary>
        private DateTime createdon;
        public DateTime CreatedOn 
        {
            get { return createdon; }
            set { createdon = value; }
        }

    }
}

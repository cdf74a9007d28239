/*
 * Holds one form's follow-up row as plain properties: the document, the party, the business
 * transaction type, the organisational unit and the form's type, number, date, nature and status.
 * Each setter only stores its value, and nothing validates or links the fields. A new instance has
 * DocumentDate and FormsDate set to the UTC time of construction, and PartyId,
 * BizTransactionTypeId and OUId set to -1. The other numbers start at 0 and the strings at null.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMHead
{
    public class MMHeadFormFollowUpDTO

    {
        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set
            { documentid = value; }
        }

        /// <summary>
        /// Because this is set when the object is built, an unset DocumentDate reads as the
        /// construction time in UTC, not DateTime.MinValue. A local time passed to the setter is
        /// stored without conversion.
        /// </summary>
        private DateTime documentdate = DateTime.UtcNow;
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }



        /// <summary>
        /// Starts at -1 rather than 0, so an instance whose party was never set carries -1.
        /// BizTransactionTypeId and OUId use the same default.
        /// </summary>
        private int partyid = -1;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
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
        /// This is a double, while the totals in the other DTOs here are decimal, so assigning one
        /// of those needs an explicit cast.
        /// </summary>
        private double totalnetvalue;
        public double TotalNetValue
        {
            get { return totalnetvalue; }
            set { totalnetvalue = value; }
        }

        /// <summary>
        /// A byte holds only 0 to 255. This class does not define what each value means.
        /// </summary>
        private byte formstatus;
        public byte FormStatus
        {
            get { return formstatus; }
            set { formstatus = value; }
        }

        /// <summary>
        /// The backing field is declared below this property, which C# allows, so the property
        /// still reads and writes formtype. The same layout is used for FormNumber, FormNature and
        /// the two party reference properties.
        /// </summary>
        public string FormType
        {
            get { return formtype; }
            set { formtype = value; }
        }

        private string formtype;
        public string FormNumber
        {
            get { return formnumber; }
            set { formnumber = value; }
        }


        private DateTime formsdate = DateTime.UtcNow;

        public DateTime FormsDate
        {
            get { return formsdate; }
            set { formsdate = value; }
        }

        private string formnumber;
        public byte FormNature
        {
            get { return formnature; }
            set { formnature = value; }
        }

        private byte formnature;
        /// <summary>
        /// Virtual, like PartyReferenceNumber, so a derived class can override how it is read or
        /// stored. Its field has no initialiser and starts at DateTime.MinValue, unlike the two
        /// UTC-initialised dates.
        /// </summary>
        public virtual DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }

        private DateTime partyreferencedate;
        public virtual string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }

        private string partyreferencenumber;

        private int biztransactiontypeid = -1;
        public int BizTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        private string biztransactiontypecode;
        public string BizTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        private string biztransactiontypename;
        public string BizTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }


        private int ouid = -1;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        private string oucode;
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }

        private string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }

    }
}

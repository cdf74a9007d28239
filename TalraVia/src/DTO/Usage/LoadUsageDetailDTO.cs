/*
 * Carries one load-usage row as plain data. Each public property reads and writes one private
 * field, with no checks, conversion or side effects, so every value comes back exactly as the
 * caller set it. Document, party, revision and item fields sit side by side with several separate
 * date ranges and a long counter. Nothing depends on call order: any property can be set or read
 * at any time.
 */
using System;
namespace TalraVia.DTO.Usage
{
    /// <summary>
    /// Any field that is never set keeps its type default: 0 for numbers, null for strings and
    /// DateTime.MinValue for dates. A reader can tell an unset date from a real one only by
    /// comparing against that default.
    /// </summary>
    public class LoadUsageDetailDTO
    {
        /// <summary>
        /// Backing field of DocumentId. Every read and write of that property goes through here, so
        /// search for this exact name when tracing assignments.
        /// </summary>
        private int docuemntid;
        /// <summary>
        /// Backing field of DocumentDate, with the same exact spelling to search for.
        /// </summary>
        private DateTime docuemntdate;
        private string documentnumber;
        private string referencenumber;
        private DateTime referencedate;


        /// <summary>
        /// The party, account and party-branch data come as id, code and name groups. The id and
        /// the text fields are assigned separately, so nothing here keeps a code or name matching
        /// its id.
        /// </summary>
        private int partyid;
        private string partycode;
        private string partyname;
        private string accountcode;
        private string accountname;
        private int partybranchid;
        private string partybranchcode;
        private string partybranchname;
        private string partyreferencenumber;
        private DateTime partyreferencedate;
        /// <summary>
        /// The revision and effective fields, like the applicable range below, are independent
        /// DateTime values. No check makes a start date come before its end date.
        /// </summary>
        private string revisionnumber;
        private DateTime revisiondate;
        private DateTime effectivefrom;
        private DateTime effectiveto;
        private int documentdetailid;
        private DateTime applicablefrom;
        private DateTime applicableto;
        /// <summary>
        /// ProcessedTill is a single date with no link to the applicable or effective ranges. Any
        /// ordering between them is left to the code that fills the object.
        /// </summary>
        private DateTime processedtill;
        /// <summary>
        /// A short holds only -32768 to 32767. Assigning a larger int needs an explicit cast, and
        /// in an unchecked context that wraps instead of failing: 40000 becomes 40000 - 65536 =
        /// -25536.
        /// </summary>
        private short slno;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skuname;
        private string productdescription;
        private int transactionuomid;
        private string uomcode;
        private string uomname;
        private string remarks;
        /// <summary>
        /// These back FromdDate and ToDate. That pair is separate from the effective and applicable
        /// ranges, and nothing ties the three ranges together.
        /// </summary>
        private DateTime fromdate;
        private DateTime todate;


        /// <summary>
        /// Because it is a long, NumberOfReocrds can go past int.MaxValue (2147483647) without
        /// overflow. Copying it into an int needs an explicit cast.
        /// </summary>
        private long numberofreocrds;


        /// <summary>
        /// Every property below is a pure pass-through. A getter returns the last value given to
        /// its setter, or the field default if the setter was never called.
        /// </summary>
        public int DocumentId
        {
            get { return docuemntid; }
            set { docuemntid = value; }
        }
        public DateTime DocumentDate
        {
            get { return docuemntdate; }
            set { docuemntdate = value; }
        }
        public string DocumentNumber
        {
            get
            {
                return documentnumber;
            }

            set
            {
                documentnumber = value;
            }
        }
        public string ReferenceNumber
        {
            get
            {
                return referencenumber;
            }

            set
            {
                referencenumber = value;
            }
        }
        public DateTime ReferenceDate
        {
            get
            {
                return referencedate;
            }

            set
            {
                referencedate = value;
            }
        }



        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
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
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }
        public string PartyReferenceNumber
        {
            get { return partyreferencenumber; }
            set { partyreferencenumber = value; }
        }
        public DateTime PartyReferenceDate
        {
            get { return partyreferencedate; }
            set { partyreferencedate = value; }
        }
        public string RevisionNumber
        {
            get { return revisionnumber; }
            set { revisionnumber = value; }
        }
        public DateTime RevisionDate
        {
            get { return revisiondate; }
            set { revisiondate = value; }
        }
        public DateTime EffectiveFrom
        {
            get { return effectivefrom; }
            set { effectivefrom = value; }
        }
        public DateTime EffectiveTo
        {
            get { return effectiveto; }
            set { effectiveto = value; }
        }

        public int DocumentDetailId
        {
            get
            {
                return documentdetailid;
            }

            set
            {
                documentdetailid = value;
            }
        }

        public DateTime ApplicableFrom
        {
            get
            {
                return applicablefrom;
            }

            set
            {
                applicablefrom = value;
            }
        }

        public DateTime ApplicableTo
        {
            get
            {
                return applicableto;
            }

            set
            {
                applicableto = value;
            }
        }

        public DateTime ProcessedTill
        {
            get
            {
                return processedtill;
            }

            set
            {
                processedtill = value;
            }
        }

        public short SlNo
        {
            get
            {
                return slno;
            }

            set
            {
                slno = value;
            }
        }

        public int ItemId
        {
            get
            {
                return itemid;
            }

            set
            {
                itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return itemcode;
            }

            set
            {
                itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return itemname;
            }

            set
            {
                itemname = value;
            }
        }

        public int SKUId
        {
            get
            {
                return skuid;
            }

            set
            {
                skuid = value;
            }
        }

        public string SKUName
        {
            get
            {
                return skuname;
            }

            set
            {
                skuname = value;
            }
        }

        public string ProductDescription
        {
            get
            {
                return productdescription;
            }

            set
            {
                productdescription = value;
            }
        }

        public int TransactionUomId
        {
            get
            {
                return transactionuomid;
            }

            set
            {
                transactionuomid = value;
            }
        }

        public string UomCode
        {
            get
            {
                return uomcode;
            }

            set
            {
                uomcode = value;
            }
        }

        public string UomName
        {
            get
            {
                return uomname;
            }

            set
            {
                uomname = value;
            }
        }

        public string Remarks
        {
            get
            {
                return remarks;
            }

            set
            {
                remarks = value;
            }
        }

        /// <summary>
        /// The public name for fromdate is FromdDate. Any code that binds or maps by property name
        /// must use that spelling as written.
        /// </summary>
        public DateTime FromdDate
        {
            get
            {
                return fromdate;
            }

            set
            {
                fromdate = value;
            }
        }

        public DateTime ToDate
        {
            get
            {
                return todate;
            }

            set
            {
                todate = value;
            }
        }

        /// <summary>
        /// Any name-based binding must match NumberOfReocrds exactly as spelled here.
        /// </summary>
        public long NumberOfReocrds
        {
            get
            {
                return numberofreocrds;
            }

            set
            {
                numberofreocrds = value;
            }
        }
    }
}

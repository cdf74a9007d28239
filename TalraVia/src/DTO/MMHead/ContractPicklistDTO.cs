/*
 * Carries party, party-branch, document and effective-period values as plain read/write
 * properties, with no validation and no derived values.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class ContractPicklistDTO
    {
        string partycode;
        string partyname;
        string partybranchcode;
        string partybranchname;
        /// <summary>
        /// No initializer is given, so DocumentDetailId starts at 0 when unset.
        /// </summary>
        int documentdetailid;
        string documentnumber;
        /// <summary>
        /// The three dates are non-nullable DateTime, so an unset EffectiveFrom or EffectiveTo
        /// reads DateTime.MinValue, and nothing here checks that EffectiveFrom is not after
        /// EffectiveTo.
        /// </summary>
        DateTime documentdate;
        DateTime effectivefrom;
        DateTime effectiveto;
        /// <summary>
        /// RevisionNo is a 64-bit long, unlike the int ids in this class, so it can hold values
        /// above 2,147,483,647 without overflow.
        /// </summary>
        long revisionno;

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

        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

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

        public long RevisionNo
        {
            get { return revisionno; }
            set { revisionno = value; }
        }


    }
}

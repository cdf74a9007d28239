/*
 * Holds one line of a terms set: its position, the term id, section and description, and a type
 * byte, with no check on any value.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMDocumentTermsSetDetailDTO
    {
        private int termssetdetailid;
        public int TermsSetDetailId
        {
            get { return termssetdetailid; }
            set { termssetdetailid = value; }
        }

        private int termssetdetailtermssetid;
        public int TermsSetDetailTermsSetId
        {
            get { return termssetdetailtermssetid; }
            set { termssetdetailtermssetid = value; }
        }

        /// <summary>
        /// TermsSetDetailSlNo is Int16, so positions run up to 32767, and nothing here keeps them
        /// unique within a set.
        /// </summary>
        private Int16 termssetdetailslno;
        public Int16 TermsSetDetailSlNo
        {
            get { return termssetdetailslno; }
            set { termssetdetailslno = value; }
        }

        private int termsid;
        public int TermsId
        {
            get { return termsid; }
            set { termsid = value; }
        }

        private string termssection;
        public string TermsSection
        {
            get { return termssection; }
            set { termssection = value; }
        }

        private string termsdescription;
        public string TermsDescription
        {
            get { return termsdescription; }
            set { termsdescription = value; }
        }

        /// <summary>
        /// TermsType is a byte with no enum behind it, so any value from 0 to 255 is stored as
        /// given.
        /// </summary>
        private byte termstype;
        public byte TermsType
        {
            get { return termstype; }
            set { termstype = value; }
        }
    }
}

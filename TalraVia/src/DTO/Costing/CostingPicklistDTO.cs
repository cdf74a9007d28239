/*
 * Defines a value-type row that describes a costing: its id and number, its transaction type and
 * period, up to three chained document numbers, each with a status and an amendment serial number,
 * a count of costing versions, and the customer and item it concerns. All members are plain
 * get/set properties over private fields, with no checks between them.
 */
using System;

namespace TalraVia.DTO.Costing
{
    #region CostingPicklistDTO

    /// <summary>
    /// As a struct, every assignment, argument pass or List&lt;T&gt; indexer read copies all
    /// nineteen fields. Setting a property through a foreach variable is rejected by the compiler,
    /// so change a local copy and write it back. Unlike the costing classes, it carries no
    /// [Serializable] attribute.
    /// </summary>
    public struct CostingPicklistDTO
    {
        #region Variables

        /// <summary>
        /// default(CostingPicklistDTO) and new CostingPicklistDTO() both give 0 for every int field
        /// and null for every string, so unset document levels read as null, not as empty text.
        /// </summary>
        private Int32 id;
        private String number;
        private int biztransactiontypeid;
        private int periodid;
        /// <summary>
        /// DocNumber, NextDocNumber and NextNextDocNumber each come with a status and an amendment
        /// serial number, all strings. These compare as text, so in an ordinal comparison "10"
        /// sorts before "9".
        /// </summary>
        private string docnumber;
        private string docnumberstatus;
        private string docnumberamendmentslno;
        private string nextdocnumber;
        private string nextdocnumberstatus;
        private string nextdocnumberamendmentslno;
        private string nextnextdocnumber;
        private string nextnextdocnumberstatus;
        private string nextnextdocnumberamendmentslno;
        /// <summary>
        /// CostingVersionCount is a plain int set by whoever fills the struct; nothing here counts
        /// versions.
        /// </summary>
        private int costingversioncount;
        private string customercode;
        private string customername;
        private int itemid;
        private string itemcode;
        private string itemname;

        #endregion

        #region Properties

        public Int32 Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// String and string are the same type, as are Int32 and int; the file mixes both spellings
        /// with no difference in behaviour.
        /// </summary>
        public String Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }

        public int BiztransactionTypeId
        {
            get
            {
                return biztransactiontypeid;
            }
            set
            {
                biztransactiontypeid = value;
            }
        }

        public int PeriodId
        {
            get
            {
                return periodid;
            }
            set
            {
                periodid = value;
            }
        }

        public string DocNumber
        {
            get
            {
                return docnumber;
            }
            set
            {
                docnumber = value;
            }
        }

        public string DocNumberStatus
        {
            get
            {
                return docnumberstatus;
            }
            set
            {
                docnumberstatus = value;
            }
        }

        public string DocNumberAmendmentSlNo
        {
            get
            {
                return docnumberamendmentslno;
            }
            set
            {
                docnumberamendmentslno = value;
            }
        }

        public string NextDocNumber
        {
            get
            {
                return nextdocnumber;
            }
            set
            {
                nextdocnumber = value;
            }
        }

        public string NextDocNumberStatus
        {
            get
            {
                return nextdocnumberstatus;
            }
            set
            {
                nextdocnumberstatus = value;
            }
        }

        public string NextDocNumberAmendmentSlNo
        {
            get
            {
                return nextdocnumberamendmentslno;
            }
            set
            {
                nextdocnumberamendmentslno = value;
            }
        }

        public string NextNextDocNumber
        {
            get
            {
                return nextnextdocnumber;
            }
            set
            {
                nextnextdocnumber = value;
            }
        }

        public string NextNextDocNumberStatus
        {
            get
            {
                return nextnextdocnumberstatus;
            }
            set
            {
                nextnextdocnumberstatus = value;
            }
        }

        public string NextNextDocNumberAmendmentSlNo
        {
            get
            {
                return nextnextdocnumberamendmentslno;
            }
            set
            {
                nextnextdocnumberamendmentslno = value;
            }
        }

        public int CostingVersionCount
        {
            get
            {
                return costingversioncount;
            }
            set
            {
                costingversioncount = value;
            }
        }

        public string CustomerCode
        {
            get
            {
                return customercode;
            }
            set
            {
                customercode = value;
            }
        }

        public string CustomerName
        {
            get
            {
                return customername;
            }
            set
            {
                customername = value;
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

        #endregion
    }

    #endregion
}

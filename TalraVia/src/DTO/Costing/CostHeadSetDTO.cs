/*
 * Carries cost-head set data in two shapes: a serializable class that pairs a set's id, code and
 * name with one cost head's id, code, name, particulars and serial number, and a smaller struct
 * with only an id, a code and a name. Both are plain property bags, and nothing validates or links
 * their values. Each class instance holds the fields of a single head next to those of its set.
 */
using System;

namespace TalraVia.DTO.Costing
{
    [Serializable()]
    public class CostHeadSetDTO
    {
        #region Variables

        private int costheadsetid;
        private string costheadsetcode;
        private string costheadsetname;
        private int costheadid;
        private string costheadcode;
        private string costheadname;
        private string particulars;
        /// <summary>
        /// slno is a short, so SlNo holds -32768 to 32767; storing a larger int needs an explicit
        /// cast, which in an unchecked context wraps, e.g. 40000 becomes -25536.
        /// </summary>
        private short slno;
        #endregion

        #region Constructor

        public CostHeadSetDTO()
        {
        }

        #endregion

        #region Properties
        public int CostHeadSetId
        {
            get
            {
                return costheadsetid;
            }
            set
            {
                costheadsetid = value;
            }
        }

        public string CostHeadSetCode
        {
            get
            {
                return costheadsetcode;
            }
            set
            {
                costheadsetcode = value;
            }
        }

        public string CostHeadSetName
        {
            get
            {
                return costheadsetname;
            }
            set
            {
                costheadsetname = value;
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

        public int CostHeadId
        {
            get
            {
                return costheadid;
            }
            set
            {
                costheadid = value;
            }
        }

        public string CostHeadCode
        {
            get
            {
                return costheadcode;
            }
            set
            {
                costheadcode = value;
            }
        }

        public string CostHeadName
        {
            get
            {
                return costheadname;
            }
            set
            {
                costheadname = value;
            }
        }

        public string Particulars
        {
            get
            {
                return particulars;
            }
            set
            {
                particulars = value;
            }
        }

        #endregion
    }

    #region CostHeadSetPicklistDTO
    /// <summary>
    /// As a struct it is copied on every assignment, argument pass and List&lt;T&gt; indexer read,
    /// so list[0].Id = 5 on a List&lt;CostHeadSetPicklistDTO&gt; does not compile; copy the element
    /// to a local, change it and store it back. Unlike the class above, it carries no
    /// [Serializable] attribute.
    /// </summary>
    public struct CostHeadSetPicklistDTO
    {
        #region Variables

        /// <summary>
        /// default(CostHeadSetPicklistDTO) and new CostHeadSetPicklistDTO() both give Id 0 and null
        /// Code and Name.
        /// </summary>
        private Int32 id;
        private String code;
        private String name;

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

        public String Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }

        public String Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        #endregion
    }
    #endregion
}

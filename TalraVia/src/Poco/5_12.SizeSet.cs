/*
 * Defines a named set of sizes as a master record holding a list of size entries, together with
 * the entry type that holds one size label and its serial number. The two classes link both ways:
 * SizeSet points down through SizeSetDetailArray, and SizeSetDetail points up through SizeSet.
 * Neither setter updates the other side.
 */
using Evrenia.DevadminDAL.Poco;
using System.Collections.Generic;

namespace TalraVia.Poco
{
    public  class SizeSet : GB4Master
    {
        #region Variables
        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Null until assigned. The list is stored as the caller's reference, and its order is not
        /// sorted by Slno here.
        /// </summary>
        private IList<SizeSetDetail> sizesetdetailarray;
        #endregion
        #region Properties
        public virtual int Id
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
        public virtual string Code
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
        public virtual string Name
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
        public virtual IList<SizeSetDetail> SizeSetDetailArray
        {
            get
            {
                return sizesetdetailarray;
            }
            set
            {
                sizesetdetailarray = value;
            }
        }
        #endregion
    }

    public class SizeSetDetail
    {
        #region Variables
        
        private int id;
        private SizeSet sizeset;
        /// <summary>
        /// A short, so -32768 to 32767; nothing here keeps it unique within a set.
        /// </summary>
        private short slno;
        /// <summary>
        /// Free text rather than a number, so no numeric range or ordering applies to it.
        /// </summary>
        private string size;
        #endregion
        #region Properties

        public virtual int Id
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
        public virtual SizeSet SizeSet
        {
            get
            {
                return sizeset;
            }
            set
            {
                sizeset = value;
            }
        }
        public virtual short Slno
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

        public virtual string Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }
        #endregion
    }
}

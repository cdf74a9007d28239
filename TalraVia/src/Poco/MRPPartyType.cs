/*
 * Master record that names a party type for MRP use with a Code, Name and Particulars text, and
 * holds a list of MRPPartyTypeDetail lines. It derives from GB4Master and contains only stored
 * values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.DevadminDAL.Poco;
namespace TalraVia.Poco
{
    public class MRPPartyType : GB4Master
    {
        private int id;
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        private String code;
        public virtual String Code
        {
            get { return this.code; }
            set { this.code = value; }
        }
        private String name;
        public virtual String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        private String particulars;
        public virtual String Particulars
        {
            get
            {
                return this.particulars;
            }
            set
            {
                this.particulars = value;
            }
        }
        /// <summary>
        /// The list starts as null, not empty, so adding to it on a new instance throws
        /// NullReferenceException until a list is assigned. This class does not set each detail's
        /// back-reference to its owner.
        /// </summary>
        private IList<MRPPartyTypeDetail> mrppartytypedetaildetailarray;
        public virtual IList<MRPPartyTypeDetail> MRPPartyTypeDetailArray
        {
            get { return this.mrppartytypedetaildetailarray; }
            set { this.mrppartytypedetaildetailarray = value; }
        }
    }
}

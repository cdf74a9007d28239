/*
 * Holds a supply group master on top of GB4Master: its id, code, name and remarks and a list of
 * SupplyGroupDetail lines. Its properties are pass-throughs, and nothing here totals or checks the
 * lines.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// A supply group: the suppliers (SupplyGroupDetail) that share an item's supply, each with its share.
    /// </summary>
    [Serializable]
    public class SupplyGroup : GB4Master
    {
        #region Variables

        private int id;
        private string code;
        private string name;
        private string remarks;
        /// <summary>
        /// The detail list is null until it is assigned, so callers must check it first. The setter
        /// keeps the caller's list instance rather than a copy, so both sides see the same lines.
        /// </summary>
        private IList<SupplyGroupDetail> supplygroupdetailarray;

        #endregion

        #region Properties

        public virtual int Id
        {
            get { return id; }
            set { this.id = value; }
        }

        public virtual string Code
        {
            get { return code; }
            set { this.code = value; }
        }

        public virtual string Name
        {
            get { return name; }
            set { this.name = value; }
        }

        public virtual string Remarks
        {
            get { return remarks; }
            set { this.remarks = value; }
        }

        public virtual IList<SupplyGroupDetail> SupplyGroupDetailArray
        {
            get { return supplygroupdetailarray; }
            set { this.supplygroupdetailarray = value; }
        }
        #endregion
    }
}

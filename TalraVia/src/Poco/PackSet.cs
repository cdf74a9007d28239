/*
 * Holds a pack set and its detail lines as one object graph: the set keeps an IList of
 * PackSetDetail, and each property only stores or returns the value it is given.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// A named set of packs; its lines (PackSetDetail) give each pack's conversion within the set.
    /// </summary>
    [Serializable]
    public class PackSet : GB4Master
    {
        #region Variables

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Null until assigned, so code that walks the details must handle a set with no list.
        /// </summary>
        private IList<PackSetDetail> packsetdetailarray;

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

        /// <summary>
        /// The setter keeps the caller's list reference rather than a copy, so later changes to
        /// that list show through the set.
        /// </summary>
        public virtual IList<PackSetDetail> PackSetDetailArray
        {
            get { return packsetdetailarray; }
            set { this.packsetdetailarray = value; }
        }
        #endregion
    }
}

/*
 * Holds an SKU setting master, with its id, code and name and a list of SKUSettingDetail lines, on
 * top of GB4Master. Its properties are plain pass-throughs with no checks.
 */
using System;
using System.Collections.Generic;
using Evrenia.DevadminDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// An SKU setting master; its lines (SKUSettingDetail) list the attributes an item's SKUs carry.
    /// </summary>
    [Serializable]
    public class SKUSetting : GB4Master
    {
        #region Variables

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// The detail list is null until it is assigned, so callers must check it before they
        /// iterate. The setter keeps the list instance it is given, so the object and its caller
        /// share one list.
        /// </summary>
        private IList<SKUSettingDetail> skusettingdetailarray;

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

        public virtual IList<SKUSettingDetail> SKUSettingDetailArray
        {
            get { return skusettingdetailarray; }
            set { this.skusettingdetailarray = value; }
        }
        #endregion
    }
}

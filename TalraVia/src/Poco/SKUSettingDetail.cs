/*
 * Holds one numbered row of an SKUSetting as a plain data object whose private fields each sit
 * behind a virtual pass-through property. A row carries text expressions for SKU code and name, a
 * match filter string and a Byte filter type, tied to a Process; nothing here evaluates them.
 */
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using System;

namespace TalraVia.Poco
{
    public class SKUSettingDetail
    {
        private Int32 id;
        private SKUSetting skusetting;
        /// <summary>
        /// SlNo is Int16, so row numbers above 32767 don't fit.
        /// </summary>
        private Int16 slno;
        private String particulars;
        private String skucodeexpression;
        private String skunameexpression;
        private Process process;
        private String skumatchfilter;
        /// <summary>
        /// FilterType is a Byte with no check here, so any value from 0 to 255 is stored as given.
        /// </summary>
        private Byte filtertype;

        public virtual Int32 Id { get { return id; } set { id = value; } }
        public virtual Int16 SlNo { get { return slno; } set { slno = value; } }
        public virtual String Particulars { get { return particulars; } set { particulars = value; } }
        public virtual SKUSetting SKUSetting { get { return skusetting; } set { skusetting = value; } }
        public virtual Process Process { get { return process; } set { process = value; } }
        public virtual String SKUCodeExpression { get { return skucodeexpression; } set { skucodeexpression = value; } }
        public virtual String SKUNameExpression { get { return skunameexpression; } set { skunameexpression = value; } }
        public virtual String SKUMatchFilter { get { return skumatchfilter; } set { skumatchfilter = value; } }
        public virtual Byte FilterType { get { return filtertype; } set { filtertype = value; } }
    }
}

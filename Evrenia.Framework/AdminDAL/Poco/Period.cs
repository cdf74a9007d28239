using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// An accounting period of an organisation unit.
    /// </summary>
    [Serializable]
    public class Period
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        private DateTime fromdate;
        private DateTime todate;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// First day of the period.
        /// </summary>
        public virtual DateTime FromDate { get { return fromdate; } set { fromdate = value; } }
        /// <summary>
        /// Last day of the period.
        /// </summary>
        public virtual DateTime ToDate { get { return todate; } set { todate = value; } }
        #endregion
    }
}

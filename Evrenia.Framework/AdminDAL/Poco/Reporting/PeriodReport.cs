/*
 * Serializable read model of a period for reports, with Id, Code, Name and its date range as
 * virtual get/set properties.
 */
using System;

namespace Evrenia.AdminDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a period, nested in report entities.
    /// </summary>
    [Serializable]
    public class PeriodReport
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// PeriodFrom and PeriodTo default to DateTime.MinValue and are not checked to be in order.
        /// </summary>
        private DateTime periodfrom;
        private DateTime periodto;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual DateTime PeriodFrom { get { return periodfrom; } set { periodfrom = value; } }
        public virtual DateTime PeriodTo { get { return periodto; } set { periodto = value; } }
        #endregion
    }
}

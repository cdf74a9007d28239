/*
 * Carries a price category's id, code and name for reports, with no logic of its own. Each
 * property reads or writes its private field directly, and the class is marked [Serializable].
 */
using System;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// A price category lookup row for reports.
    /// </summary>
    [Serializable]
    public class PriceCategoryReport
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;

        #endregion

        #region Public Properties

        /// <summary>
        /// Id reads 0 until it is set, and every setter accepts any value, including null or empty
        /// text.
        /// </summary>
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion
    }
}

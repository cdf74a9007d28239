/*
 * Holds a lot as an id and a lot number. It is marked [Serializable], so runtime serialization
 * copies both fields.
 */
using System;

namespace TalraVia.Poco.Reporting
{
    [Serializable]
    public class LotReport
    {
        # region private declaration
        private int id;
        private string lotnumber;
        #endregion
        #region public declaration
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Text that stays null until set.
        /// </summary>
        public virtual string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }     
        #endregion
    }
}

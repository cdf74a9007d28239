/*
 * Carries a state for reports as an Id, a Code, a Name, two further code strings, TINStart and
 * GSTStateCode, and a Country link that is null until set.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.Reporting
{
    /// <summary>
    /// A state as reports show it.
    /// </summary>
    [Serializable]
    public class StateReport
    {
        #region Fields
        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Both codes are strings, so leading zeros are kept; nothing here checks their length or
        /// form.
        /// </summary>
        private string tINStart;
        private string gSTStateCode;
        private CountryReport country;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string TINStart { get { return tINStart; } set { tINStart = value; } }
        public virtual string GSTStateCode { get { return gSTStateCode; } set { gSTStateCode = value; } }
        public virtual CountryReport Country { get { return country; } set { country = value; } }
        #endregion
    }
}

/*
 * Holds a unit of measure as an Id, a Code, a Name and a count of decimals, the same fields
 * UOMReport carries for reports.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.UOM
{
    /// <summary>
    /// A unit of measure.
    /// </summary>
    [Serializable]
    public class UOM
    {
        #region Fields
        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Stored as a byte: never negative, at most 255, and 0 unless set.
        /// </summary>
        private byte noOfDecimals;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual byte NoOfDecimals { get { return noOfDecimals; } set { noOfDecimals = value; } }
        #endregion
    }
}

/*
 * Holds a city's id, name and code. Address refers to it as a whole object.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.City
{
    /// <summary>
    /// A city.
    /// </summary>
    [Serializable]
    public class City
    {
        #region Fields
        private int id;
        private string name;
        private string code;
        #endregion

        #region Properties
        /// <summary>
        /// Reads 0 until assigned, as the int default.
        /// </summary>
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        #endregion
    }
}

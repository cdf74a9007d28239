/*
 * Holds a machine as an id, a code and a name, each a plain get/set over its field. It is marked
 * [Serializable], so runtime serialization copies all three fields.
 */
using System;

namespace TalraVia.Poco.Reporting
{
    [Serializable]
    public class MachineReport
    {
        #region private declaration

        private int id;
        private string code;
        private string name;

        #endregion
        #region public declaration

        /// <summary>
        /// Stays 0 until assigned.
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

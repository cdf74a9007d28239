/*
 * Holds a machine type as an id, a code and a name, each a plain get/set over its field. It has
 * the same shape as MachineReport but is a separate type, and it is also [Serializable].
 */
using System;

namespace TalraVia.Poco.Reporting
{
    [Serializable]
    public class MachineTypeReport
    {
        #region private declaration
        private int id;
        private string code;
        private string name;

        #endregion
        #region public declaration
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

/*
 * Holds a resource's id, code and name behind virtual properties; it has no field for its resource
 * type or any cost rate, and performs no validation.
 */
using System;

namespace Evrenia.CostingDAL.Poco
{
    /// <summary>
    /// A resource (machine, labour, tool) whose time is costed.
    /// </summary>
    [Serializable]
    public class Resource
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }

        #endregion
    }
}

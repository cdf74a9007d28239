/*
 * Holds a branch's id, code, name and short name behind virtual properties, which a subclass can
 * override while the private fields keep the state.
 */
using System;

namespace Evrenia.AdminDAL.Poco
{
    /// <summary>
    /// A branch of a company: organisation units belong to one.
    /// </summary>
    [Serializable]
    public class Branch
    {
        #region Private Variables

        /// <summary>
        /// Binary serialization writes these private fields by name, so renaming one stops earlier
        /// serialized branches from reading back.
        /// </summary>
        private int id;
        private string code;
        private string name;
        private string shortname;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        public virtual string ShortName { get { return shortname; } set { shortname = value; } }
        #endregion
    }
}

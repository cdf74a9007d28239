/*
 * Serializable read model of a process for reports, with Id, Code and Name as virtual get/set
 * properties and no logic.
 */
using System;

namespace Evrenia.AdminDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a process, nested in transaction types.
    /// </summary>
    [Serializable]
    public class ProcessReport
    {
        #region Private Variables

        /// <summary>
        /// Id reads 0 and Code and Name read null until assigned.
        /// </summary>
        private int id;
        private string code;
        private string name;
        #endregion

        #region Public Properties

        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        #endregion
    }
}

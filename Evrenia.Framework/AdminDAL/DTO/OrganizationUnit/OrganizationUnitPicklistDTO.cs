/*
 * Holds one organisation unit's id, code and name for a select list; each property only passes
 * values to and from its backing field.
 */
using System;

namespace Evrenia.AdminDAL.DTO.OrganizationUnit
{
    /// <summary>
    /// An organisation unit as offered in a select list.
    /// </summary>
    public class OrganizationUnitPicklistDTO
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        #endregion

        #region Public Properties

        /// <summary>
        /// Id stays 0 until assigned, since no constructor or initializer sets it.
        /// </summary>
        public int Id { get { return id; } set { id = value; } }
        public string Code { get { return code; } set { code = value; } }
        public string Name { get { return name; } set { name = value; } }
        #endregion
    }
}

/*
 * Carries an organisation unit's id, code, name and currency id as plain get/set wrappers over
 * private fields, with no checks.
 */
using System;

namespace Evrenia.AdminDAL.DTO.OrganizationUnit
{
    /// <summary>
    /// An organisation unit as SQL reads it.
    /// </summary>
    public class OrganizationUnitDTO
    {
        #region Private Variables

        private int organizationunitid;
        private string organizationunitcode;
        private string organizationunitname;
        /// <summary>
        /// Defaults to 0 when the reader never sets it, so a 0 here can mean an unfilled value as
        /// well as a real id 0.
        /// </summary>
        private int currencyid;
        #endregion

        #region Public Properties

        public int OrganizationUnitId { get { return organizationunitid; } set { organizationunitid = value; } }
        public string OrganizationUnitCode { get { return organizationunitcode; } set { organizationunitcode = value; } }
        public string OrganizationUnitName { get { return organizationunitname; } set { organizationunitname = value; } }
        /// <summary>
        /// Base currency of the unit.
        /// </summary>
        public int CurrencyId { get { return currencyid; } set { currencyid = value; } }
        #endregion
    }
}

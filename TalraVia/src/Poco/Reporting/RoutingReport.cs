/*
 * Carries a routing's id, code and name for reports, together with the list of its
 * RoutingVersionReport entries. It is a serializable holder with no logic.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// A routing for reports, with its versions (each version holds its steps and their operations).
    /// </summary>
    [Serializable]
    public class RoutingReport
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// The version list is null until it is assigned, and the setter keeps the caller's list
        /// instance, so later changes to that list show through here. Nothing orders the versions
        /// or checks them.
        /// </summary>
        private IList<RoutingVersionReport> routingversionarray;

        #endregion

        #region Public Properties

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

        public virtual IList<RoutingVersionReport> RoutingVersionArray
        {
            get { return routingversionarray; }
            set { routingversionarray = value; }
        }
        #endregion
    }
}

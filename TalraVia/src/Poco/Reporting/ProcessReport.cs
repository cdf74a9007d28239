/*
 * Carries a process's id, code, name and remarks for reports, together with the GST tariff it
 * carries as a nested DutyTariffReport. Every property is a plain pass-through to its private
 * field.
 */
using System;

namespace TalraVia.Poco.Reporting
{
    /// <summary>
    /// A process lookup row for reports, with its remarks and the GST tariff the process carries.
    /// </summary>
    [Serializable]
    public class ProcessReport
    {
        #region Private Variables

        private int id;
        private string code;
        private string name;
        private string remarks;
        /// <summary>
        /// The tariff is null until it is set, so code that reads its members must check for null
        /// first. The setter stores the reference to the object it is given, not a copy.
        /// </summary>
        private DutyTariffReport gsttariff;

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

        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public virtual DutyTariffReport GSTTariff
        {
            get { return gsttariff; }
            set { gsttariff = value; }
        }
        #endregion
    }
}

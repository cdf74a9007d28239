/*
 * Carries an employee's identity, family names and primary contact details for reporting, along
 * with nested report objects for department and designation. Every property is a virtual
 * pass-through to its own private field and does no validation.
 */
using System;

namespace Evrenia.PayrollDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of an employee for reports.
    /// </summary>
    [Serializable]
    public class EmployeeReport
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        private string fathername;
        private string mothername;
        private string spousename;
        private string primaryemailid;
        private string primarymobile;
        /// <summary>
        /// Department and designation are held as report objects from other modules rather than as
        /// ids, and both stay null until set.
        /// </summary>
        private Evrenia.AdminDAL.Poco.Reporting.DepartmentReport department;
        private Evrenia.FrameworkDAL.Poco.Reporting.GcmReport designation;

        #endregion

        #region "Properties"

        /// <summary>
        /// Id stays 0 and every string stays null until set, so code that formats these values must
        /// allow for null.
        /// </summary>
        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        public virtual string FatherName { get { return fathername; } set { this.fathername = value; } }
        public virtual string MotherName { get { return mothername; } set { this.mothername = value; } }
        public virtual string SpouseName { get { return spousename; } set { this.spousename = value; } }
        public virtual string PrimaryEMailId { get { return primaryemailid; } set { this.primaryemailid = value; } }
        public virtual string PrimaryMobile { get { return primarymobile; } set { this.primarymobile = value; } }
        public virtual Evrenia.AdminDAL.Poco.Reporting.DepartmentReport Department { get { return department; } set { this.department = value; } }
        public virtual Evrenia.FrameworkDAL.Poco.Reporting.GcmReport Designation { get { return designation; } set { this.designation = value; } }

        #endregion
    }
}

using System;

namespace Evrenia.PayrollDAL.Poco
{
    /// <summary>
    /// An employee of the organisation.
    /// </summary>
    [Serializable]
    public class Employee
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        private Employee reportinttoemployee;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        /// <summary>The employee this one reports to.</summary>
        public virtual Employee ReportInttoEmployee { get { return reportinttoemployee; } set { this.reportinttoemployee = value; } }

        #endregion

        /// <summary>The department the employee works in.</summary>
        public virtual Evrenia.AdminDAL.Poco.Department Department { get; set; }
    }
}

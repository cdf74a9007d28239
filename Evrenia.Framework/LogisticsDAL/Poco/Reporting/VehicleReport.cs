/*
 * Holds only a vehicle's id and number for reports, as a type separate from the full Vehicle poco;
 * its members are virtual so a proxy can override them.
 */
using System;

namespace Evrenia.LogisticsDAL.Poco.Reporting
{
    /// <summary>
    /// Read-only view of a vehicle for reports.
    /// </summary>
    [Serializable]
    public class VehicleReport
    {
        #region "Class Variables"

        private int id;
        private string number;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Number { get { return number; } set { this.number = value; } }

        #endregion
    }
}

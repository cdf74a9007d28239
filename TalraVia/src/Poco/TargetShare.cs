/*
 * Stores one share percentage with a date for a TargetData, numbered by SlNo. The percentage is a
 * plain double with no range check, so values outside 0 to 100, or shares that do not add up
 * across rows, are kept as given.
 */
using System;

namespace TalraVia.Poco
{
    public class TargetShare
    {
        #region "Class Variables"

        private int id;
        private TargetData targetdata;
        private short slno;
        private DateTime forthdate;
        private double sharepercentage;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual TargetData TargetData { get { return targetdata; } set { this.targetdata = value; } }
        public virtual short SlNo { get { return slno; } set { this.slno = value; } }
        public virtual DateTime Forthdate { get { return forthdate; } set { this.forthdate = value; } }
        public virtual double SharePercentage { get { return sharepercentage; } set { this.sharepercentage = value; } }

        #endregion  
    }
}

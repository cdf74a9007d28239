/*
 * Describes a cycle class with a code, a description, an interval in days and a percentage of
 * items. It is a GB4Master subclass with no logic, where every member is a virtual property over a
 * private field.
 */
using System;
using Evrenia.DevadminDAL.Poco;


namespace TalraVia.Poco
{
    public class CycleClass : GB4Master
    {
        private System.Int32 id;
        private System.String cycleclasso;
        private System.String description;
        /// <summary>
        /// Interval days is a 64-bit integer and the percentage is a double. Neither is
        /// range-checked, so negative values or values over 100 are stored as given.
        /// </summary>
        private System.Int64 intervaldays;
        private System.Double percentageofitems;
            
        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }

        public virtual System.String CycleClasso
        {
            get { return this.cycleclasso; }
            set { this.cycleclasso = value; }
        }

        public virtual System.String Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public virtual System.Int64 IntervalDays
        {
            get { return this.intervaldays; }
            set { this.intervaldays = value; }
        }

        public virtual System.Double PercentageOfItems 
        {
            get { return this.percentageofitems; }
            set { this.percentageofitems = value; }
        }
        public CycleClass()
            : base()
        {

        }
    }
    
}

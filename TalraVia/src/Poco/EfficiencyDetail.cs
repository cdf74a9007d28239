/*
 * Holds one numbered row of an Efficiency as plain data: a link back to its owning Efficiency, a
 * short serial number, a From/To pair of doubles and a percentage. Every property is virtual and
 * only reads or writes its backing field, with no checks and no derived values.
 */
namespace TalraVia.Poco
{
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;
    using MaintenancePoco = Evrenia.MaintenanceDAL.Poco;
    
    
    public class EfficiencyDetail
    {
        private int id;
        /// <summary>
        /// Links back to the owning Efficiency; assigning it changes only this field and does
        /// nothing on the Efficiency object itself.
        /// </summary>
        private Efficiency efficiency;
        private short slno;
        private double valuefrom;
        /// <summary>
        /// Nothing ties ValueTo to ValueFrom, so a row with ValueFrom 80 and ValueTo 60 is stored
        /// exactly as given.
        /// </summary>
        private double valueto;
        /// <summary>
        /// Percentage is a raw double with no range check, so 0, 100 and 250 are all accepted.
        /// </summary>
        private double percentage;
        
        public virtual int Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public virtual Efficiency Efficiency
        {
            get
            {
                return this.efficiency;
            }
            set
            {
                this.efficiency = value;
            }
        }

        public virtual short SlNo
        {
            get
            {
                return this.slno;
            }
            set
            {
                this.slno = value;
            }
        }

        public virtual double ValueFrom
        {
            get
            {
                return this.valuefrom;
            }
            set
            {
                this.valuefrom = value;
            }
        }

        public virtual double ValueTo
        {
            get
            {
                return this.valueto;
            }
            set
            {
                this.valueto = value;
            }
        }

        public virtual double Percentage
        {
            get
            {
                return this.percentage;
            }
            set
            {
                this.percentage = value;
            }
        }
    }
}

/*
 * Defines a forecast master record that derives from GB4Master. It names a forecast, ties it to a
 * ForeCastSet and an in-charge Employee, and holds byte-coded settings, a percentage limit and two
 * day windows. Each virtual property stores and returns its field unchanged, so the settings carry
 * no behaviour here.
 */
namespace TalraVia.Poco
{
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;
    using Evrenia.PayrollDAL.Poco;

    public class ForeCast : Evrenia.DevadminDAL.Poco.GB4Master
    {
        private int id;
        private string code;
        private string name;
        private ForeCastSet forecastset;
        /// <summary>
        /// PeriodType and ItemLevel are bytes whose codes are not defined in this class.
        /// ForeCastData carries its own PeriodType, and nothing here keeps the two equal.
        /// </summary>
        private byte periodtype;
        private byte itemlevel;
        /// <summary>
        /// IsForeCastConsume is a byte rather than a bool, so it accepts any value from 0 to 255,
        /// not only 0 and 1.
        /// </summary>
        private byte isforecastconsume;
        /// <summary>
        /// MaxPercentPerDocument has no range check; 150 is stored as readily as 15.
        /// </summary>
        private double maxpercentperdocument;
        /// <summary>
        /// ForwardDays and BackwardDays are shorts, limited to -32768 through 32767, and negative
        /// values are not rejected.
        /// </summary>
        private short forwarddays;
        private short backwarddays;
        /// <summary>
        /// Holds a single Employee reference that may be null.
        /// </summary>
        private Evrenia.PayrollDAL.Poco.Employee incharge;
        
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
        
        public virtual string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }
        
        public virtual string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        
        public virtual ForeCastSet ForeCastSet
        {
            get
            {
                return this.forecastset;
            }
            set
            {
                this.forecastset = value;
            }
        }
        
        public virtual byte PeriodType
        {
            get
            {
                return this.periodtype;
            }
            set
            {
                this.periodtype = value;
            }
        }
        
        public virtual byte ItemLevel
        {
            get
            {
                return this.itemlevel;
            }
            set
            {
                this.itemlevel = value;
            }
        }
        
        public virtual byte IsForeCastConsume
        {
            get
            {
                return this.isforecastconsume;
            }
            set
            {
                this.isforecastconsume = value;
            }
        }

        public virtual double MaxPercentPerDocument
        {
            get
            {
                return this.maxpercentperdocument;
            }
            set
            {
                this.maxpercentperdocument = value;
            }
        }
        
        public virtual short ForwardDays
        {
            get
            {
                return this.forwarddays;
            }
            set
            {
                this.forwarddays = value;
            }
        }
        
        public virtual short BackwardDays
        {
            get
            {
                return this.backwarddays;
            }
            set
            {
                this.backwarddays = value;
            }
        }

        public virtual Evrenia.PayrollDAL.Poco.Employee Incharge
        {
            get
            {
                return incharge;
            }
            set
            {
                incharge = value;
            }
        }        
    }
}

/*
 * Holds forecast settings as plain fields behind get and set accessors with no logic, so any check
 * or copy to ForeCast rows happens in callers. A ForeCast points to a set through its ForeCastSet
 * property and keeps its own period type, level, consume flag, per-document cap, day windows and
 * in-charge, so edits here reach those rows only if a caller copies them again.
 */
namespace TalraVia.Poco
{
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;
    using Evrenia.PayrollDAL.Poco;

    /// <summary>
    /// A group of forecast settings that ForeCast rows can refer to and copy.
    /// </summary>
    public class ForeCastSet : Evrenia.DevadminDAL.Poco.GB4Master
    {
        /// <summary>
        /// Zero until a value is assigned; nothing here generates it.
        /// </summary>
        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Raw byte code, unchecked in the range 0 to 255. ForeCast and ForeCastData each store
        /// their own PeriodType, and nothing here pushes this value to them.
        /// </summary>
        private byte periodtype;
        /// <summary>
        /// The matching setting on ForeCast is called ItemLevel.
        /// </summary>
        private byte level;
        /// <summary>
        /// Byte flag, unchecked.
        /// </summary>
        private byte isforecastconsume;
        /// <summary>
        /// Stored only. Changing it does not update ForeCast rows that already copied it.
        /// </summary>
        private double maxpercentperdocument;
        /// <summary>
        /// Shorts with a maximum of 32767. The sign is not validated.
        /// </summary>
        private short forwarddays;
        private short backwarddays;
        /// <summary>
        /// May be null. ForeCast keeps its own Incharge, which is not updated when this one
        /// changes.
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
        
        /// <summary>
        /// Uniqueness of the code is not checked here.
        /// </summary>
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
        
        public virtual byte Level
        {
            get
            {
                return this.level;
            }
            set
            {
                this.level = value;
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
        
        /// <summary>
        /// Nothing here checks that the value falls within a range such as 0 to 100.
        /// </summary>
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
        
        /// <summary>
        /// The setter stores any short as given. For example, -5 is kept as -5, not clamped to
        /// zero.
        /// </summary>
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

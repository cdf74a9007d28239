/*
 * Holds a heat transaction that derives from GB4Transaction. It records identity and period
 * context, a Gcm grade, start and end times, weights and loss figures, an operator, a store, a
 * tapping temperature, and two child lists of HeatDetail and HeatLaddle rows. Both child types
 * point back to their Heat, but the lists and those links are set separately. All properties are
 * virtual pass-throughs, so each weight, loss and percentage is whatever was last assigned.
 */
namespace TalraVia.Poco
{
    using System;
    using System.Collections.Generic;
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;
    using Evrenia.PayrollDAL.Poco;
    
    public class Heat : Evrenia.DevadminDAL.Poco.GB4Transaction
    {
        private int id;
        private string number;
        private DateTime date;
        private Evrenia.AdminDAL.Poco.OrganizationUnit ou;
        private Evrenia.AdminDAL.Poco.Period period;
        private Evrenia.AdminDAL.Poco.BIZTransactionType biztransactiontype;
        /// <summary>
        /// Grade is a Gcm reference, and null is accepted.
        /// </summary>
        private Evrenia.FrameworkDAL.Poco.Gcm.Gcm grade;
        /// <summary>
        /// StartTime and EndTime are shorts rather than DateTime values, and the class fixes no
        /// unit for them. An EndTime lower than StartTime is accepted.
        /// </summary>
        private short starttime;
        private short endtime;
        /// <summary>
        /// MaterialWeight, PourWeight and RemenentWeight are independent doubles. For example,
        /// MaterialWeight 1000 and PourWeight 950 leave MeltingLoss untouched until the caller
        /// assigns it.
        /// </summary>
        private double materialweight;
        /// <summary>
        /// Holds one Employee reference for the whole heat; each HeatLaddle row carries its own
        /// Operators reference as well.
        /// </summary>
        private Evrenia.PayrollDAL.Poco.Employee operators;
        private double pourweight;
        private double remenentweight;
        /// <summary>
        /// MeltingLoss and LossPercentage are stored side by side. Neither is derived from the
        /// other or from the weights.
        /// </summary>
        private double meltingloss;
        private double losspercentage;
        /// <summary>
        /// UnitConsumed is a plain double, and this class fixes no unit for it.
        /// </summary>
        private double unitconsumed;
        private string spectrumnumber;
        private string remarks;
        /// <summary>
        /// TappingTemperature is a double with no range check; the per-ladle temperatures are kept
        /// on HeatLaddle.
        /// </summary>
        private double tappingtemperature;
        /// <summary>
        /// Store is a reference that may be null.
        /// </summary>
        private Store store;
        /// <summary>
        /// HeatDetailArray and HeatLaddleArray stay null until assigned. Adding a row to either
        /// list does not set its Heat, and setting a row's Heat does not add it to either list.
        /// </summary>
        private IList<HeatDetail> heatdetailarray;
        private IList<HeatLaddle> heatladdlearray;
        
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
        
        public virtual string Number
        {
            get
            {
                return this.number;
            }
            set
            {
                this.number = value;
            }
        }
        
        public virtual DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.OrganizationUnit OU
        {
            get
            {
                return ou;
            }
            set
            {
                ou = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.Period Period
        {
            get
            {
                return period;
            }
            set
            {
                period = value;
            }
        }

        public virtual Evrenia.AdminDAL.Poco.BIZTransactionType BizTransactionType
        {
            get
            {
                return biztransactiontype;
            }
            set
            {
                biztransactiontype = value;
            }
        }
        
        public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm Grade
        {
            get
            {
                return this.grade;
            }
            set
            {
                this.grade = value;
            }
        }        
        
        public virtual short StartTime
        {
            get
            {
                return this.starttime;
            }
            set
            {
                this.starttime = value;
            }
        }
        
        public virtual short EndTime
        {
            get
            {
                return this.endtime;
            }
            set
            {
                this.endtime = value;
            }
        }
        
        public virtual double MaterialWeight
        {
            get
            {
                return this.materialweight;
            }
            set
            {
                this.materialweight = value;
            }
        }

        public virtual Evrenia.PayrollDAL.Poco.Employee Operators
        {
            get
            {
                return operators;
            }
            set
            {
                operators = value;
            }
        }
        
        public virtual double PourWeight
        {
            get
            {
                return this.pourweight;
            }
            set
            {
                this.pourweight = value;
            }
        }
        
        public virtual double RemenentWeight
        {
            get
            {
                return this.remenentweight;
            }
            set
            {
                this.remenentweight = value;
            }
        }
        
        public virtual double MeltingLoss
        {
            get
            {
                return this.meltingloss;
            }
            set
            {
                this.meltingloss = value;
            }
        }
        
        public virtual double LossPercentage
        {
            get
            {
                return this.losspercentage;
            }
            set
            {
                this.losspercentage = value;
            }
        }
        
        public virtual double UnitConsumed
        {
            get
            {
                return this.unitconsumed;
            }
            set
            {
                this.unitconsumed = value;
            }
        }
        
        public virtual string SpectrumNumber
        {
            get
            {
                return this.spectrumnumber;
            }
            set
            {
                this.spectrumnumber = value;
            }
        }
        
        public virtual string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
            }
        }

        public virtual Store Store
        {
            get
            {
                return this.store;
            }
            set
            {
                this.store = value;
            }
        }
        
        public virtual double TappingTemperature
        {
            get
            {
                return this.tappingtemperature;
            }
            set
            {
                this.tappingtemperature = value;
            }
        }

        /// <summary>
        /// The getter returns the same list instance the setter received, so edits made through it
        /// change that list directly.
        /// </summary>
        public virtual IList<HeatDetail> HeatDetailArray
        {
            get
            {
                return this.heatdetailarray;
            }
            set
            {
                this.heatdetailarray = value;
            }
        }

        public virtual IList<HeatLaddle> HeatLaddleArray
        {
            get
            {
                return this.heatladdlearray;
            }
            set
            {
                this.heatladdlearray = value;
            }
        }
    }
}

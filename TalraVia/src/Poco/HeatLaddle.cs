/*
 * Holds one ladle entry of a Heat: a serial number, a weight, an operator, and initial and final
 * temperatures. Each virtual property stores its value unchanged, and the link back to Heat is not
 * tied to Heat.HeatLaddleArray.
 */
namespace TalraVia.Poco
{
    using AdminPoco = Evrenia.AdminDAL.Poco;
    using CommonPoco = Evrenia.DevadminDAL.Poco;
    using FrameworkPoco = Evrenia.FrameworkDAL.Poco;
    using Evrenia.PayrollDAL.Poco;
    
    public class HeatLaddle
    {
        private int id;
        private short slno;
        /// <summary>
        /// Weight is a double that is not added into Heat.PourWeight or any other total here. Ladle
        /// weights of 300 and 320, for example, leave the Heat figures unchanged.
        /// </summary>
        private double weight;
        private Heat heat;
        /// <summary>
        /// Holds a per-ladle Employee reference, separate from Heat.Operators; either may be null.
        /// </summary>
        private Evrenia.PayrollDAL.Poco.Employee operators;
        /// <summary>
        /// InitialTemprature and FinalTemprature are independent doubles. A final value above the
        /// initial one is accepted, and neither is compared with Heat.TappingTemperature.
        /// </summary>
        private double initialtemprature;
        private double finaltemprature;
        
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
        
        public virtual double Weight
        {
            get
            {
                return this.weight;
            }
            set
            {
                this.weight = value;
            }
        }
        
        public virtual Heat Heat
        {
            get
            {
                return this.heat;
            }
            set
            {
                this.heat = value;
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
        
        public virtual double InitialTemprature
        {
            get
            {
                return this.initialtemprature;
            }
            set
            {
                this.initialtemprature = value;
            }
        }
        
        public virtual double FinalTemprature
        {
            get
            {
                return this.finaltemprature;
            }
            set
            {
                this.finaltemprature = value;
            }
        }
    }
}

/*
 * Records a die-cut tool: its number, a Gcm value used as its shape, the count of ups, the
 * finished, die-cut and paper sizes as free text, a waste count, the maker party and three rate
 * figures. It derives from GB4Master and only stores values, and no property derives its value
 * from another.
 */
using System;
using Evrenia.AccountsDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Gcm;


namespace TalraVia.Poco
{
    public class Diecut:GB4Master
    {
        private System.Int32 id;
        private System.String number;
        private Gcm shape;
        /// <summary>
        /// Ups and waste are 16-bit integers, so each is limited to the range −32768 to 32767.
        /// </summary>
        private System.Int16 ups;
        /// <summary>
        /// The sizes are strings, so no unit or numeric format is enforced on them.
        /// </summary>
        private System.String finishedsize;
        private System.String diecutsize;
        private System.String papersize;
        private System.Int16 waste;
        private Party maker;
        /// <summary>
        /// Size for rate, rate per square and rate are three separate doubles. Nothing here
        /// computes rate from the other two, so a caller that changes one must update the others
        /// itself if they are meant to agree.
        /// </summary>
        private System.Double sizeforrate;
        private System.Double ratepersquare;
        private System.Double rate;


        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }

        public virtual System.String Number
        {
            get { return this.number; }
            set { this.number = value; }
        }

        public virtual Gcm Shape
        {
            get { return this.shape; }
            set { this.shape = value; }
        }


        public virtual System.Int16 UPS
        {
            get { return this.ups; }
            set { this.ups = value; }
        }

        public virtual System.String FinishedSize
        {
            get { return this.finishedsize; }
            set { this.finishedsize = value; }
        }

        public virtual System.String DiecutSize
        {
            get { return this.diecutsize; }
            set { this.diecutsize = value; }
        }

        public virtual System.String PaperSize
        {
            get { return this.papersize; }
            set { this.papersize = value; }
        }

        public virtual System.Int16 Waste
        {
            get { return this.waste; }
            set { this.waste = value; }
        }
        public virtual Party Maker
        {
            get { return this.maker; }
            set { this.maker = value; }
        }
        public virtual System.Double SizeForRate
        {
            get { return this.sizeforrate; }
            set { this.sizeforrate = value; }
        }

        public virtual System.Double RatePerSquare
        {
            get { return this.ratepersquare; }
            set { this.ratepersquare = value; }
        }

        public virtual System.Double Rate
        {
            get { return this.rate; }
            set { this.rate = value; }
        }
       

        public Diecut()
            : base()
        {

        }
    }
    
}

/*
 * Master record for a process type: code, name, a charge figure and an ordered list of
 * ProcessTypeDetail lines, each pointing at a Process. It derives from GB4Master, is
 * [Serializable], and does no computation.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.Poco
{
    [Serializable]
    public class ProcessType : Evrenia.DevadminDAL.Poco.GB4Master
    {
        private int id;
        private string code;
        private string name;
        /// <summary>
        /// Stored as given, not summed from the charges of the processes in the detail list.
        /// </summary>
        private double charges;
        /// <summary>
        /// Null until assigned. Each line's ProcessType back-reference is set separately by
        /// callers.
        /// </summary>
        private IList<ProcessTypeDetail> processtypedetail;

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        public virtual double Charges
        {
            get { return charges; }
            set { charges = value; }
        }

        public virtual IList<ProcessTypeDetail> ProcessTypeDetailArray
        {
            get { return processtypedetail; }
            set { processtypedetail = value; }
        }


    }
}

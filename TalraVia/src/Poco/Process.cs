/*
 * Master record for a process: code, name, a charge figure, a unit of measure, numeric type and
 * rate/calc codes, an optional parent process, pay and receive accounts, GST tariff and table
 * references, a rate-per figure and a die flag. It derives from GB4Master, is [Serializable], and
 * exposes only virtual get/set properties without checks. ProcessTypeDetail, ProcessGroup,
 * ProcessOperation, ProcessingDetail and ProcessingProduction reference it.
 */
using System;

namespace TalraVia.Poco
{
    [Serializable]
    public class Process : Evrenia.DevadminDAL.Poco.GB4Master
    {
        private int id;
        private string code;
        private string name;
        private double charges;
        private Evrenia.FrameworkDAL.Poco.UOM.UOM uom;
        /// <summary>
        /// An int code, while RateType and CalcType are byte codes. None of the three is
        /// interpreted here.
        /// </summary>
        private int type;
        /// <summary>
        /// A self-reference that forms a parent chain. Nothing prevents a cycle, so code walking
        /// parents must guard against loops such as A to B and back to A. Null ends the chain.
        /// </summary>
        private Process parentprocess;
        private byte ratetype;
        /// <summary>
        /// PayAccount and ReceiveAccount are separate references and may be null or identical;
        /// nothing here ties them together.
        /// </summary>
        private Evrenia.AccountsDAL.Poco.Account payaccount;
        private Evrenia.AccountsDAL.Poco.Account receiveaccount;
        private string remarks;
        private byte calctype;
        /// <summary>
        /// GSTTariff and GSTTable are stored independently of Charges. No tax is computed in this
        /// class.
        /// </summary>
        private DutyTariff gsttariff;
        private DutyTable gsttable;
        /// <summary>
        /// Declared before isdie but exposed after IsDie. The order of members has no effect on
        /// behaviour.
        /// </summary>
        private double rateper;
        private byte isdie;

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

        public virtual Evrenia.FrameworkDAL.Poco.UOM.UOM Uom
        {
            get { return uom; }
            set { uom = value; }
        }

        public virtual int Type
        {
            get { return type; }
            set { type = value; }
        }

        public virtual Process ParentProcess
        {
            get { return parentprocess; }
            set { parentprocess = value; }
        }

        public virtual byte RateType
        {
            get { return ratetype; }
            set { ratetype = value; }
        }

        public virtual Evrenia.AccountsDAL.Poco.Account PayAccount
        {
            get { return payaccount; }
            set { payaccount = value; }
        }

        public virtual Evrenia.AccountsDAL.Poco.Account ReceiveAccount
        {
            get { return receiveaccount; }
            set { receiveaccount = value; }
        }

        public virtual string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public virtual byte CalcType
        {
            get { return calctype; }
            set { calctype = value; }
        }

        public virtual DutyTariff GSTTariff
        {
            get { return gsttariff; }
            set { gsttariff = value; }
        }

        public virtual DutyTable GSTTable
        {
            get { return gsttable; }
            set { gsttable = value; }
        }

        public virtual byte IsDie
        {
            get { return isdie; }
            set { isdie = value; }
        }

        public virtual double RatePer
        {
            get { return rateper; }
            set { rateper = value; }
        }


    }
}

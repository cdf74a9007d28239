/*
 * Describes one process line on a document detail: the process, a tariff, a rate type and charge,
 * pay and receive accounts, a process type, a sub process with its own tariff, and mode and flag
 * bytes. Each id travels with its code and name as separate members, and nothing here keeps them
 * in step or derives the charge from the rate. All members are plain get and set pairs, so value
 * types start at 0 and strings at null.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMDocumentProcessDTO
    {
        private int mmdetailprocessid;
        public int MMDetailProcessId
        {
            get { return mmdetailprocessid; }
            set { mmdetailprocessid = value; }
        }

        private int documentdetailid;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        private Int16 mmdetailprocessslno;
        public Int16 MMDetailProcessSlNo
        {
            get { return mmdetailprocessslno; }
            set { mmdetailprocessslno = value; }
        }

        private int processid;
        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        private string processcode;
        public string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        private string processname;
        public string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        private int gsttariffid;
        public int GSTTariffId
        {
            get { return gsttariffid; }
            set { gsttariffid = value; }
        }

        private string gsttariffcode;
        public string GSTTariffCode
        {
            get { return gsttariffcode; }
            set { gsttariffcode = value; }
        }

        private string gsttariffname;
        public string GSTTariffName
        {
            get { return gsttariffname; }
            set { gsttariffname = value; }
        }

        /// <summary>
        /// ProcessRateType is a byte with no enum behind it, so any value from 0 to 255 fits, and
        /// this type does not define what the values mean.
        /// </summary>
        private byte processratetype;
        public byte ProcessRateType
        {
            get { return processratetype; }
            set { processratetype = value; }
        }

        /// <summary>
        /// ProcessCharges and MMDetailProcessRate are double, unlike the decimal amounts in
        /// MMHeadBillSummaryDTO. A double cannot hold 0.1 exactly, so 0.1 + 0.2 gives
        /// 0.30000000000000004, and moving a value into a decimal needs an explicit cast.
        /// </summary>
        private double processcharges;
        public double ProcessCharges
        {
            get { return processcharges; }
            set { processcharges = value; }
        }

        /// <summary>
        /// The pay and receive accounts are two separate id and name pairs, each defaulting to 0
        /// and null, and nothing checks that they differ.
        /// </summary>
        private int payaccountid;
        public int PayAccountId
        {
            get { return payaccountid; }
            set { payaccountid = value; }
        }

        private string payaccountname;
        public string PayAccountName
        {
            get { return payaccountname; }
            set { payaccountname = value; }
        }

        private int receiveaccountid;
        public int ReceiveAccountId
        {
            get { return receiveaccountid; }
            set { receiveaccountid = value; }
        }

        private string receiveaccountname;
        public string ReceiveAccountName
        {
            get { return receiveaccountname; }
            set { receiveaccountname = value; }
        }

        private int processtypeid;
        public int ProcessTypeId
        {
            get { return processtypeid; }
            set { processtypeid = value; }
        }

        private string processtypecode;
        public string ProcessTypeCode
        {
            get { return processtypecode; }
            set { processtypecode = value; }
        }

        private string processtypename;
        public string ProcessTypeName
        {
            get { return processtypename; }
            set { processtypename = value; }
        }

        private int subprocessid;
        public int SubProcessId
        {
            get { return subprocessid; }
            set { subprocessid = value; }
        }

        private string subprocesscode;
        public string SubProcessCode
        {
            get { return subprocesscode; }
            set { subprocesscode = value; }
        }

        private string subprocessname;
        public string SubProcessName
        {
            get { return subprocessname; }
            set { subprocessname = value; }
        }

        /// <summary>
        /// The sub process carries its own tariff id, code and name, independent of GSTTariffId, so
        /// the two can differ or one can stay 0.
        /// </summary>
        private int subgsttariffid;
        public int SubGSTTariffId
        {
            get { return subgsttariffid; }
            set { subgsttariffid = value; }
        }

        private string subgsttariffcode;
        public string SubGSTTariffCode
        {
            get { return subgsttariffcode; }
            set { subgsttariffcode = value; }
        }

        private string subgsttariffname;
        public string SubGSTTariffName
        {
            get { return subgsttariffname; }
            set { subgsttariffname = value; }
        }

        /// <summary>
        /// MMDetailProcessProcessMode and MMDetailProcessIsProcessType are bytes rather than bool,
        /// so any value from 0 to 255 is accepted; a test such as MMDetailProcessIsProcessType == 1
        /// treats 2 as false.
        /// </summary>
        private byte mmdetailprocessprocessmode;
        public byte MMDetailProcessProcessMode
        {
            get { return mmdetailprocessprocessmode; }
            set { mmdetailprocessprocessmode = value; }
        }

        private byte mmdetailprocessisprocesstype;
        public byte MMDetailProcessIsProcessType
        {
            get { return mmdetailprocessisprocesstype; }
            set { mmdetailprocessisprocesstype = value; }
        }

        /// <summary>
        /// ProcessApplicableForAll is an int rather than bool or byte, so values other than 0 and 1
        /// are kept as given.
        /// </summary>
        private int processapplicableforall;
        public int ProcessApplicableForAll
        {
            get { return processapplicableforall; }
            set { processapplicableforall = value; }
        }

        private double mmdetailprocessrate;
        public double MMDetailProcessRate
        {
            get { return mmdetailprocessrate; }
            set { mmdetailprocessrate = value; }
        }
    }
}

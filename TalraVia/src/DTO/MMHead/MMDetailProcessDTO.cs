/*
 * Holds one process row linked to a document detail line by DocumentDetailId: its serial number,
 * process, type and sub-process ids with codes and names, rate type, rate, charges and the pay and
 * receive accounts. Every property is virtual, so a subclass can override any getter or setter,
 * and each one here only reads or writes its private field. Three ids start at -1 rather than 0
 * and ProcessApplicableForAll starts at 1, so a freshly built instance differs from an all-default
 * one and an unset id reads as -1.
 */
using System;
using TalraVia;
using TalraVia.DTO.MMHead;

namespace TalraVia.DTO.MMHead
{
    public class MMDetailProcessDTO
    {
        private int mmdetailprocessid;
        private int documentdetailid;
        /// <summary>
        /// Exposed below as Int16, which is the same type as short, so serial numbers range from
        /// -32768 to 32767.
        /// </summary>
        private short mmdetailprocessslno;
        private string processcode;
        private string processname;
        public virtual int MMDetailProcessId
        {
            get { return mmdetailprocessid; }
            set { mmdetailprocessid = value; }
        }
        public virtual int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        public virtual Int16 MMDetailProcessSlNo
        {
            get { return mmdetailprocessslno; }
            set { mmdetailprocessslno = value; }
        }
        public virtual string ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }
        public virtual string ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }
        /// <summary>
        /// Byte, so any value assigned must fit 0 to 255 or be cast explicitly from a wider
        /// integer; the other byte fields below follow the same rule.
        /// </summary>
        private byte processratetype;
        /// <summary>
        /// Starts at -1 rather than the int default 0, so a new instance reports ProcessId -1 until
        /// a caller sets it; processtypeid and subprocessid behave the same way.
        /// </summary>
        private int processid = -1;
        private double processcharges;
        private int payaccountid;
        private string payaccountname;
        private int receiveaccountid;
        private string receiveaccountname;
        private int processtypeid = -1;
        private byte mmdetailprocessprocessmode;
        private string processtypecode;
        private string processtypename;
        private int subprocessid = -1;
        private string subprocesscode;
        private string subprocessname;
        private byte mmdetailprocessisprocesstype;
        /// <summary>
        /// Starts at 1, not 0, so ProcessApplicableForAll reads 1 on a new instance unless
        /// overwritten.
        /// </summary>
        private int processapplicableforall = 1;
        /// <summary>
        /// Kept separate from processcharges; nothing here computes one from the other or from
        /// ProcessRateType.
        /// </summary>
        private double mmdetailprocessrate;

        /// <summary>
        /// Does nothing itself; the field initializers above run before this body, which is what
        /// gives the -1 and 1 starting values.
        /// </summary>
        public MMDetailProcessDTO()
        {

        }
        public virtual byte ProcessRateType
        {
            get { return processratetype; }
            set { processratetype = value; }
        }
        public virtual int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }
        public virtual double ProcessCharges
        {
            get { return processcharges; }
            set { processcharges = value; }
        }
        public virtual int PayAccountId
        {
            get { return payaccountid; }
            set { payaccountid = value; }
        }
        public virtual string PayAccountName
        {
            get { return payaccountname; }
            set { payaccountname = value; }
        }
        public virtual int ReceiveAccountId
        {
            get { return receiveaccountid; }
            set { receiveaccountid = value; }
        }
        public virtual string ReceiveAccountName
        {
            get { return receiveaccountname; }
            set { receiveaccountname = value; }
        }
        public virtual int ProcessTypeId
        {
            get { return processtypeid; }
            set { processtypeid = value; }
        }
        public virtual string ProcessTypeCode
        {
            get { return processtypecode; }
            set { processtypecode = value; }
        }
        public virtual string ProcessTypeName
        {
            get { return processtypename; }
            set { processtypename = value; }
        }
        public virtual int SubProcessId
        {
            get { return subprocessid; }
            set { subprocessid = value; }
        }
        public virtual string SubProcessCode
        {
            get { return subprocesscode; }
            set { subprocesscode = value; }
        }
        public virtual string SubProcessName
        {
            get { return subprocessname; }
            set { subprocessname = value; }
        }
        public virtual byte MMDetailProcessProcessMode
        {
            get { return mmdetailprocessprocessmode; }
            set { mmdetailprocessprocessmode = value; }
        }
        public virtual byte MMDetailProcessIsProcessType
        {
            get { return mmdetailprocessisprocesstype; }
            set { mmdetailprocessisprocesstype = value; }
        }
        public virtual int ProcessApplicableForAll
        {
            get { return processapplicableforall; }
            set { processapplicableforall = value; }
        }
        public virtual double MMDetailProcessRate
        {
            get { return mmdetailprocessrate; }
            set { mmdetailprocessrate = value; }
        }
    }
}

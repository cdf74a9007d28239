/*
 * Holds one process record as a mutable set of fields, each behind a public property whose getter
 * returns the field and whose setter stores the given value with no checks. Linked records (Uom,
 * pay account, receive account, parent process, GST tariff and GST table) are each carried as an
 * id plus separate code and name strings, and nothing here keeps the three in step. A few fields
 * start at non-zero values: remarks as an empty string, GST table id at -1, rate per at 1 and the
 * is-die flag at 1. Every other field starts at 0, null or DateTime.MinValue. No member reads one
 * field to compute another, so properties may be set in any order.
 */
using System;

namespace TalraVia.DTO.Process
{
    public class ProcessDTO
    {
        #region private member variables

        private int processid;
        private string processcode;
        private string processname;
        /// <summary>
        /// Charges are held as a double, so sums pick up binary rounding: two charges of 0.1 and
        /// 0.2 add up to 0.30000000000000004, not 0.3.
        /// </summary>
        private double processcharges;
        /// <summary>
        /// Process type is an int here, while the rate type and calc type below are bytes limited
        /// to 0 through 255.
        /// </summary>
        private int processtype;
        private int uomid;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// A byte, so only 0 to 255 fit; the class gives its values no meaning and starts it at 0.
        /// </summary>
        private byte processratetype;
        private int payaccountid;
        private string payaccountcode;
        private string payaccountname;
        private int receiveaccountid;
        private string receiveaccountcode;
        private string receiveaccountname;
        /// <summary>
        /// Starts as an empty string rather than null, so a fresh instance returns "" for
        /// ProcessRemarks; the setter can still store null over it.
        /// </summary>
        private string processremarks = "";
        private int parentprocessid;
        private string parentprocesscode;
        private string parentprocessname;
        /// <summary>
        /// The explicit 0 matches what the field would hold anyway.
        /// </summary>
        private byte processcalctype = 0;
        private int gsttariffid;
        private string gsttariffcode;
        private string gsttariffname;
        /// <summary>
        /// Starts at -1, while the Uom, account, parent process and tariff ids start at 0, so a
        /// fresh instance reports -1 here and a test for 0 does not find it untouched.
        /// </summary>
        private int gsttableid = -1;
        private string gsttablecode;
        private string gsttablename;
        private int processcreatedbyid;
        /// <summary>
        /// DateTime.MinValue until set; the audit dates and ids are not filled in by this class.
        /// </summary>
        private DateTime processcreatedon;
        private int processmodifiedbyid;
        private DateTime processmodifiedon;
        /// <summary>
        /// Sort order is a short, so values past 32767 do not fit.
        /// </summary>
        private short processsortorder;
        private byte processstatus;
        private short processversion;
        /// <summary>
        /// Starts at 1 rather than 0, unlike ProcessCharges, so a fresh instance returns 1 for
        /// ProcessRatePer.
        /// </summary>
        private double processrateper = 1d;
        /// <summary>
        /// Starts at 1, so a fresh instance returns 1 for ProcessIsDie until something sets it.
        /// </summary>
        private byte processisdie = 1;
        #endregion

        #region public properties

        public int ProcessId
        {
            get
            {
                return processid;
            }
            set
            {
                processid = value;
            }
        }
        public string ProcessCode
        {
            get
            {
                return processcode;
            }
            set
            {
                processcode = value;
            }
        }
        public string ProcessName
        {
            get
            {
                return processname;
            }
            set
            {
                processname = value;
            }
        }
        public double ProcessCharges
        {
            get
            {
                return processcharges;
            }
            set
            {
                processcharges = value;
            }
        }
        public int ProcessType
        {
            get
            {
                return processtype;
            }
            set
            {
                processtype = value;
            }
        }
        public int UomId
        {
            get
            {
                return uomid;
            }
            set
            {
                uomid = value;
            }
        }
        public string UomCode
        {
            get
            {
                return uomcode;
            }
            set
            {
                uomcode = value;
            }
        }
        public string UomName
        {
            get
            {
                return uomname;
            }
            set
            {
                uomname = value;
            }
        }
        public byte ProcessRateType
        {
            get
            {
                return processratetype;
            }
            set
            {
                processratetype = value;
            }
        }
        public int PayAccountId
        {
            get
            {
                return payaccountid;
            }
            set
            {
                payaccountid = value;
            }
        }
        public string PayAccountCode
        {
            get
            {
                return payaccountcode;
            }
            set
            {
                payaccountcode = value;
            }
        }
        public string PayAccountName
        {
            get
            {
                return payaccountname;
            }
            set
            {
                payaccountname = value;
            }
        }
        public int ReceiveAccountId
        {
            get
            {
                return receiveaccountid;
            }
            set
            {
                receiveaccountid = value;
            }
        }
        public string ReceiveAccountCode
        {
            get
            {
                return receiveaccountcode;
            }
            set
            {
                receiveaccountcode = value;
            }
        }
        public string ReceiveAccountName
        {
            get
            {
                return receiveaccountname;
            }
            set
            {
                receiveaccountname = value;
            }
        }
        public int ParentProcessId
        {
            get
            {
                return parentprocessid;
            }
            set
            {
                parentprocessid = value;
            }
        }
        public string ParentProcessCode
        {
            get
            {
                return parentprocesscode;
            }
            set
            {
                parentprocesscode = value;
            }
        }
        public string ParentProcessName
        {
            get
            {
                return parentprocessname;
            }
            set
            {
                parentprocessname = value;
            }
        }
        /// <summary>
        /// Returns "" on a new instance because of the field's initializer; once null is set, null
        /// comes back.
        /// </summary>
        public string ProcessRemarks
        {
            get
            {
                return processremarks;
            }

            set
            {
                processremarks = value;
            }
        }
        public byte ProcessCalcType
        {
            get
            {
                return processcalctype;
            }

            set
            {
                processcalctype = value;
            }
        }
        public int GSTTariffId
        {
            get
            {
                return gsttariffid;
            }
            set
            {
                gsttariffid = value;
            }
        }
        public string GSTTariffCode
        {
            get
            {
                return gsttariffcode;
            }
            set
            {
                gsttariffcode = value;
            }
        }
        public string GSTTariffName
        {
            get
            {
                return gsttariffname;
            }
            set
            {
                gsttariffname = value;
            }
        }
        /// <summary>
        /// Returns -1 until a value is set.
        /// </summary>
        public int GSTTableId
        {
            get
            {
                return gsttableid;
            }

            set
            {
                gsttableid = value;
            }
        }
        public string GSTTableCode
        {
            get
            {
                return gsttablecode;
            }

            set
            {
                gsttablecode = value;
            }
        }
        public string GSTTableName
        {
            get
            {
                return gsttablename;
            }

            set
            {
                gsttablename = value;
            }
        }
        public int ProcessCreatedById
        {
            get
            {
                return processcreatedbyid;
            }
            set
            {
                processcreatedbyid = value;
            }
        }
        public DateTime ProcessCreatedOn
        {
            get
            {
                return processcreatedon;
            }
            set
            {
                processcreatedon = value;
            }
        }
        public int ProcessModifiedById
        {
            get
            {
                return processmodifiedbyid;
            }
            set
            {
                processmodifiedbyid = value;
            }
        }
        public DateTime ProcessModifiedOn
        {
            get
            {
                return processmodifiedon;
            }
            set
            {
                processmodifiedon = value;
            }
        }
        public short ProcessSortOrder
        {
            get
            {
                return processsortorder;
            }
            set
            {
                processsortorder = value;
            }
        }
        public byte ProcessStatus
        {
            get
            {
                return processstatus;
            }
            set
            {
                processstatus = value;
            }
        }
        public short ProcessVersion
        {
            get
            {
                return processversion;
            }
            set
            {
                processversion = value;
            }
        }
        /// <summary>
        /// The setter takes any byte; nothing limits it to 0 or 1.
        /// </summary>
        public byte ProcessIsDie
        {
            get
            {
                return processisdie;
            }
            set
            {
                processisdie = value;
            }
        }
        /// <summary>
        /// Written on one line, but it behaves the same as the block-form properties above.
        /// </summary>
        public double ProcessRatePer { get { return processrateper; } set { processrateper = value; } }
        #endregion
    }
}

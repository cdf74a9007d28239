/*
 * Defines a counter operation record and a smaller struct for lists of them. The class holds the
 * OU, the period and its date range, a number and reference with dates, the counter and cashier,
 * the transaction type, the open and close timestamps, the opening and closing amounts, a day's
 * target, two status bytes, remarks, created and modified audit fields, and a version. The struct
 * keeps only an id, a number and a date. Both are plain get/set property bags. The using directive
 * sits inside this namespace block, so it applies only there.
 */
namespace TalraVia.DTO.CounterOperation
{
    using System;

    /// <summary>
    /// Only the class carries [Serializable]; CounterOperationPicklistDTO below does not.
    /// </summary>
    [Serializable()]
    public class CounterOperationDTO
    {
        #region Variables

        private Int32 counteroperationid;
        private Int32 ouid;
        private String oucode;
        private String ouname;
        private Int32 periodid;
        private String periodcode;
        private String periodname;
        /// <summary>
        /// The period's from and to dates are held next to its id, code and name. Nothing checks
        /// that CounterOperationDate falls between them or that the from date precedes the to date.
        /// </summary>
        private DateTime periodfromdate;
        private DateTime periodtodate;
        private String counteroperationnumber;
        /// <summary>
        /// Every DateTime field defaults to DateTime.MinValue, so a date that was never set, such
        /// as CounterOperationCounterCloseTimeStamp, reads as MinValue, not as null.
        /// </summary>
        private DateTime counteroperationdate;
        private String counteroperationreferencenumber;
        private DateTime counteroperationreferencedate;
        private int counterid;
        private string countercode;
        private string countername;
        /// <summary>
        /// The open and close timestamps are independent, and nothing checks that the close time
        /// comes after the open time.
        /// </summary>
        private DateTime counteroperationcounteropentimestamp;
        private DateTime counteroperationcounterclosetimestamp;
        private int cashierid;
        private string cashiercode;
        private string cashiername;
        private int biztransactiontypeid;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// The amounts are doubles, so a value such as 0.1 is stored as a binary approximation: 0.1
        /// + 0.2 evaluates to 0.30000000000000004. The opening amount, closing amount and day's
        /// target are stored separately, and none is derived from the others.
        /// </summary>
        private Double counteroperationopenamount;
        private Double counteroperationcloseamount;
        private Double counteroperationdaystarget;
        /// <summary>
        /// CounterOperationCounterStatus and CounterOperationStatus are distinct bytes from 0 to
        /// 255 with no named values here, and changing one does not touch the other.
        /// </summary>
        private byte counteroperationcounterstatus;
        private String counteroperationremarks;
        /// <summary>
        /// The created and modified ids default to 0 and their timestamps to DateTime.MinValue;
        /// nothing here stamps them automatically.
        /// </summary>
        private Int32 counteroperationcreatedbyid;
        private DateTime counteroperationcreatedon;
        private Int32 counteroperationmodifiedbyid;
        private DateTime counteroperationmodifiedon;
        private Byte counteroperationstatus;
        /// <summary>
        /// The version is an Int16, so 32767 is its largest value, and incrementing past it in an
        /// unchecked context wraps to -32768.
        /// </summary>
        private Int16 counteroperationversion;

        #endregion

        #region Constructor

        public CounterOperationDTO()
        {
        }

        #endregion

        #region Properties

        public Int32 CounterOperationId
        {
            get
            {
                return counteroperationid;
            }
            set
            {
                counteroperationid = value;
            }
        }

        public Int32 OUId
        {
            get
            {
                return ouid;
            }
            set
            {
                ouid = value;
            }
        }

        public String OUCode
        {
            get
            {
                return oucode;
            }
            set
            {
                oucode = value;
            }
        }

        public String OUName
        {
            get
            {
                return ouname;
            }
            set
            {
                ouname = value;
            }
        }

        //Start For BusinessTransactionType
        public Int32 BizTransactionTypeId
        {
            get
            {
                return biztransactiontypeid;
            }
            set
            {
                biztransactiontypeid = value;
            }
        }

        public String BizTransactionTypeCode
        {
            get
            {
                return biztransactiontypecode;
            }
            set
            {
                biztransactiontypecode = value;
            }
        }

        public String BizTransactionTypeName
        {
            get
            {
                return biztransactiontypename;
            }
            set
            {
                biztransactiontypename = value;
            }
        }

        //End For BusinessTransactionType

        public Int32 PeriodId
        {
            get
            {
                return periodid;
            }
            set
            {
                periodid = value;
            }
        }

        public String PeriodCode
        {
            get
            {
                return periodcode;
            }
            set
            {
                periodcode = value;
            }
        }

        public String PeriodName
        {
            get
            {
                return periodname;
            }
            set
            {
                periodname = value;
            }
        }

        public DateTime PeriodFromDate
        {
            get
            {
                return periodfromdate;
            }
            set
            {
                periodfromdate = value;
            }
        }

        public DateTime PeriodToDate
        {
            get
            {
                return periodtodate;
            }
            set
            {
                periodtodate = value;
            }
        }

        public String CounterOperationNumber
        {
            get
            {
                return counteroperationnumber;
            }
            set
            {
                counteroperationnumber = value;
            }
        }

        public DateTime CounterOperationDate
        {
            get
            {
                return counteroperationdate;
            }
            set
            {
                counteroperationdate = value;
            }
        }

        public String CounterOperationReferenceNumber
        {
            get
            {
                return counteroperationreferencenumber;
            }
            set
            {
                counteroperationreferencenumber = value;
            }
        }

        public DateTime CounterOperationReferenceDate
        {
            get
            {
                return counteroperationreferencedate;
            }
            set
            {
                counteroperationreferencedate = value;
            }
        }

        public int CounterId
        {
            get
            {
                return counterid;
            }
            set
            {
                counterid = value;
            }
        }

        public string CounterCode
        {
            get
            {
                return countercode;
            }
            set
            {
                countercode = value;
            }
        }

        public string CounterName
        {
            get
            {
                return countername;
            }
            set
            {
                countername = value;
            }
        }

        public DateTime CounterOperationCounterOpenTimeStamp
        {
            get
            {
                return counteroperationcounteropentimestamp;
            }
            set
            {
                counteroperationcounteropentimestamp = value;
            }
        }

        public DateTime CounterOperationCounterCloseTimeStamp
        {
            get
            {
                return counteroperationcounterclosetimestamp;
            }
            set
            {
                counteroperationcounterclosetimestamp = value;
            }
        }

        public int CashierId
        {
            get
            {
                return cashierid;
            }
            set
            {
                cashierid = value;
            }
        }

        public string CashierCode
        {
            get
            {
                return cashiercode;
            }
            set
            {
                cashiercode = value;
            }
        }

        public string CashierName
        {
            get
            {
                return cashiername;
            }
            set
            {
                cashiername = value;
            }
        }

        public Double CounterOperationOpenAmount
        {
            get
            {
                return counteroperationopenamount;
            }
            set
            {
                counteroperationopenamount = value;
            }
        }

        public Double CounterOperationCloseAmount
        {
            get
            {
                return counteroperationcloseamount;
            }
            set
            {
                counteroperationcloseamount = value;
            }
        }

        public Double CounterOperationDaysTarget
        {
            get
            {
                return counteroperationdaystarget;
            }
            set
            {
                counteroperationdaystarget = value;
            }
        }

        public byte CounterOperationCounterStatus
        {
            get
            {
                return counteroperationcounterstatus;
            }
            set
            {
                counteroperationcounterstatus = value;
            }
        }

        public String CounterOperationRemarks
        {
            get
            {
                return counteroperationremarks;
            }
            set
            {
                counteroperationremarks = value;
            }
        }

        public Int32 CounterOperationCreatedById
        {
            get
            {
                return counteroperationcreatedbyid;
            }
            set
            {
                counteroperationcreatedbyid = value;
            }
        }

        public DateTime CounterOperationCreatedOn
        {
            get
            {
                return counteroperationcreatedon;
            }
            set
            {
                counteroperationcreatedon = value;
            }
        }

        public Int32 CounterOperationModifiedById
        {
            get
            {
                return counteroperationmodifiedbyid;
            }
            set
            {
                counteroperationmodifiedbyid = value;
            }
        }

        public DateTime CounterOperationModifiedOn
        {
            get
            {
                return counteroperationmodifiedon;
            }
            set
            {
                counteroperationmodifiedon = value;
            }
        }

        public Byte CounterOperationStatus
        {
            get
            {
                return counteroperationstatus;
            }
            set
            {
                counteroperationstatus = value;
            }
        }

        public Int16 CounterOperationVersion
        {
            get
            {
                return counteroperationversion;
            }
            set
            {
                counteroperationversion = value;
            }
        }
        #endregion

    }

    #region CounterOperationPicklistDTO

    /// <summary>
    /// As a struct, every copy duplicates Id, Number and Date, so a property set on a copy, such as
    /// a List&lt;T&gt; indexer result, does not reach the stored element.
    /// </summary>
    public struct CounterOperationPicklistDTO
    {
        #region Variables

        private Int32 id;
        private String number;
        /// <summary>
        /// Date defaults to DateTime.MinValue and Number to null when the struct is created with
        /// default or new.
        /// </summary>
        private DateTime date;

        #endregion

        #region Properties

        public Int32 Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public String Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }

        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }

        #endregion

    }

    #endregion CounterOperationPicklistDTO
}

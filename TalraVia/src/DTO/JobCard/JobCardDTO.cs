/*
 * Holds one job card as plain get/set properties. These cover its transaction type and numbering,
 * OU, dates and reference, work centre and machine with capacity and speed, source and destination
 * stores, lot, schedule, incharge, process, audit fields, and two child lists for detail rows and
 * process rows. Most lookup ids start at -1 while JobCardId starts at 0, so a fresh card reads as
 * having those lookups unassigned. Fields are independent: changing an id does not touch the
 * matching code or name, and nothing checks that schedule or capacity values agree.
 */
using System;

namespace TalraVia.DTO.JobCard
{
    public class JobCardDTO
    {
        #region Members
        /// <summary>
        /// JobCardId keeps the int default of 0, unlike the lookup ids below that start at -1.
        /// </summary>
        private int jobcardid;
        /// <summary>
        /// Starts at -1, not 0, so a new card reports -1 until a transaction type is assigned. The
        /// same holds for ouid, workcenterid, machineid, storeid, tostoreid, lotid, inchargeid and
        /// processid.
        /// </summary>
        private int biztransactiontypeid = -1;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// These two transaction-type values default to 0, not -1, because only the id field above
        /// has an explicit initializer.
        /// </summary>
        private int biztransactiontypebiztransactiontypeclassid;
        private byte biztransactiontypenogenerationtype;
        private int ouid = -1;
        private string oucode;
        private string ouname;
        /// <summary>
        /// Every DateTime field here defaults to DateTime.MinValue, so an unset job card date,
        /// reference date, lot date or schedule time reads as that value.
        /// </summary>
        private DateTime jobcardjobcarddate;
        /// <summary>
        /// The job card number is a plain string that this class never fills in. It stays null
        /// until a caller sets it, whatever BizTransactionTypeNOGenerationType holds.
        /// </summary>
        private string jobcardjobcardnumber;
        private string jobcardreferencenumber;
        private DateTime jobcardreferencedate;
        /// <summary>
        /// Job card type, lot type and status are raw bytes, so any value from 0 to 255 is accepted
        /// unchecked.
        /// </summary>
        private byte jobcardtype;
        /// <summary>
        /// Work centre and machine are chosen independently, and a machine id is not checked
        /// against the chosen work centre.
        /// </summary>
        private int workcenterid = -1;
        private string workcentercode;
        private string workcentername;
        private int machineid = -1;
        private string machinecode;
        private string machinename;
        /// <summary>
        /// Minimum and maximum capacity are independent doubles. Nothing requires the minimum to be
        /// at most the maximum, so a minimum of 10 and a maximum of 5 can both be stored.
        /// </summary>
        private double machinemincapacity;
        private double machinemaxcapacity;
        /// <summary>
        /// Speed is a short, with a range of -32768 to 32767.
        /// </summary>
        private short machinespeed;
        private int storeid = -1;
        private string storecode;
        private string storename;
        /// <summary>
        /// Destination store, set separately from StoreId, so the two may hold the same id.
        /// </summary>
        private int tostoreid = -1;
        private string tostorecode;
        private string tostorename;
        /// <summary>
        /// Lot type sits beside both a lot lookup (lotid, lotlotnumber, lotlotdate) and a free-text
        /// jobcardlotnumber, and the class ties neither of them to the type.
        /// </summary>
        private byte jobcardlottype;
        private int lotid = -1;
        private string lotlotnumber;
        private DateTime lotlotdate;
        private string jobcardlotnumber;
        /// <summary>
        /// Schedule start and end are separate values, and nothing makes the end fall after the
        /// start.
        /// </summary>
        private DateTime jobcardschedulefrom;
        private DateTime jobcardscheduleto;
        /// <summary>
        /// Duration is stored as a DateTime value and is not computed from the schedule fields.
        /// With a schedule from 08:00 to 10:30, it keeps DateTime.MinValue until a caller sets it.
        /// </summary>
        private DateTime jobcardduration;
        private int inchargeid = -1;
        private string inchargecode;
        private string inchargename;
        private string jobcardremarks;
        /// <summary>
        /// Card-level process, separate from the per-row processes in the process list. The two are
        /// not kept in step.
        /// </summary>
        private int processid = -1;
        private string processcode;
        private string processname;
        private int jobcardcreatedbyid;
        private DateTime jobcardcreatedon;
        private int jobcardmodifiedbyid;
        private DateTime jobcardmodifiedon;
        private byte jobcardstatus;
        /// <summary>
        /// Version is a short, so raising it past 32767 in unchecked code wraps it to -32768.
        /// </summary>
        private short jobcardversion;
        /// <summary>
        /// Both child lists start empty so rows can be added to a new card directly.
        /// </summary>
        private System.Collections.Generic.List<JobCardDetailDTO> jobcarddetail = new System.Collections.Generic.List<JobCardDetailDTO>();
        private System.Collections.Generic.List<JobCardProcessDTO> jobcardprocess = new System.Collections.Generic.List<JobCardProcessDTO>();
        #endregion

        #region Properties

        public int JobCardId
        {
            get { return jobcardid; }
            set { jobcardid = value; }
        }

        public int BizTransactionTypeId
        { 
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        public string BizTransactionTypeCode
        { 
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }

        public string BizTransactionTypeName
        { 
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }

        public int BizTransactionTypeBIZTransactionTypeClassId
        { 
            get { return biztransactiontypebiztransactiontypeclassid; }
            set { biztransactiontypebiztransactiontypeclassid = value; }
        }

        public byte BizTransactionTypeNOGenerationType
        { 
            get { return biztransactiontypenogenerationtype; }
            set { biztransactiontypenogenerationtype = value; }
        }

        public int OUId
        { 
            get { return ouid; }
            set { ouid = value; }
        }

        public string OUCode
        { 
            get { return oucode; }
            set { oucode = value; }
        }

        public string OUName
        { 
            get { return ouname; }
            set { ouname = value; }
        }

        public DateTime JobCardJobCardDate
        { 
            get { return jobcardjobcarddate; }
            set { jobcardjobcarddate = value; }
        }

        public string JobCardJobCardNumber
        { 
            get { return jobcardjobcardnumber; }
            set { jobcardjobcardnumber = value; }
        }

        public string JobCardReferenceNumber
        { 
            get { return jobcardreferencenumber; }
            set { jobcardreferencenumber = value; }
        }

        public DateTime JobCardReferenceDate
        { 
            get { return jobcardreferencedate; }
            set { jobcardreferencedate = value; }
        }

        public byte JobCardType
        { 
            get { return jobcardtype; }
            set { jobcardtype = value; }
        }

        public int WorkCenterId
        { 
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        public string WorkCenterCode
        { 
            get { return workcentercode; }
            set { workcentercode = value; }
        }

        public string WorkCenterName
        { 
            get { return workcentername; }
            set { workcentername = value; }
        }

        public int MachineId
        { 
            get { return machineid; }
            set { machineid = value; }
        }

        public string MachineCode
        { 
            get { return machinecode; }
            set { machinecode = value; }
        }

        public string MachineName
        { 
            get { return machinename; }
            set { machinename = value; }
        }

        public double MachineMinCapacity
        { 
            get { return machinemincapacity; }
            set { machinemincapacity = value; }
        }

        public double MachineMaxCapacity
        { 
            get { return machinemaxcapacity; }
            set { machinemaxcapacity = value; }
        }

        public short MachineSpeed
        { 
            get { return machinespeed; }
            set { machinespeed = value; }
        }

        public int StoreId
        { 
            get { return storeid; }
            set { storeid = value; }
        }

        public string StoreCode
        { 
            get { return storecode; }
            set { storecode = value; }
        }

        public string StoreName
        { 
            get { return storename; }
            set { storename = value; }
        }

        public int ToStoreId
        { 
            get { return tostoreid; }
            set { tostoreid = value; }
        }

        public string ToStoreCode
        { 
            get { return tostorecode; }
            set { tostorecode = value; }
        }

        public string ToStoreName
        { 
            get { return tostorename; }
            set { tostorename = value; }
        }

        public byte JobCardLotType
        { 
            get { return jobcardlottype; }
            set { jobcardlottype = value; }
        }

        public int LotId
        { 
            get { return lotid; }
            set { lotid = value; }
        }

        public string LotLotNumber
        { 
            get { return lotlotnumber; }
            set { lotlotnumber = value; }
        }

        public DateTime LotLotDate
        { 
            get { return lotlotdate; }
            set { lotlotdate = value; }
        }

        public string JobCardLotNumber
        { 
            get { return jobcardlotnumber; }
            set { jobcardlotnumber = value; }
        }

        public DateTime JobCardScheduleFrom
        { 
            get { return jobcardschedulefrom; }
            set { jobcardschedulefrom = value; }
        }

        public DateTime JobCardScheduleTo
        { 
            get { return jobcardscheduleto; }
            set { jobcardscheduleto = value; }
        }

        public DateTime JobCardDuration
        { 
            get { return jobcardduration; }
            set { jobcardduration = value; }
        }

        public int InchargeId
        { 
            get { return inchargeid; }
            set { inchargeid = value; }
        }

        public string InchargeCode
        { 
            get { return inchargecode; }
            set { inchargecode = value; }
        }

        public string InchargeName
        { 
            get { return inchargename; }
            set { inchargename = value; }
        }

        public string JobCardRemarks
        { 
            get { return jobcardremarks; }
            set { jobcardremarks = value; }
        }

        public int ProcessId
        { 
            get { return processid; }
            set { processid = value; }
        }

        public string ProcessCode
        { 
            get { return processcode; }
            set { processcode = value; }
        }

        public string ProcessName
        { 
            get { return processname; }
            set { processname = value; }
        }

        public int JobCardCreatedById
        { 
            get { return jobcardcreatedbyid; }
            set { jobcardcreatedbyid = value; }
        }

        public DateTime JobCardCreatedOn
        { 
            get { return jobcardcreatedon; }
            set { jobcardcreatedon = value; }
        }

        public int JobCardModifiedById
        { 
            get { return jobcardmodifiedbyid; }
            set { jobcardmodifiedbyid = value; }
        }

        public DateTime JobCardModifiedOn
        { 
            get { return jobcardmodifiedon; }
            set { jobcardmodifiedon = value; }
        }

        public byte JobCardStatus
        { 
            get { return jobcardstatus; }
            set { jobcardstatus = value; }
        }

        public short JobCardVersion
        { 
            get { return jobcardversion; }
            set { jobcardversion = value; }
        }

        public System.Collections.Generic.List<JobCardDetailDTO> JobCardDetailArray
        {
            get { return jobcarddetail; }
            // Setting replaces the list reference: the card then shares that list with the caller,
            // and null is stored as given.
            set { jobcarddetail = value; }
        }

        public System.Collections.Generic.List<JobCardProcessDTO> JobCardProcessArray
        {
            get { return jobcardprocess; }
            // Replaces the process rows by reference in the same way. Each JobCardProcessDTO also
            // carries its own JobCardId, which this setter does not update.
            set { jobcardprocess = value; }
        }
        #endregion
    }
}

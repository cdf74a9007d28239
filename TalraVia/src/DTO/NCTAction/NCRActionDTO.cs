/*
 * Holds one action taken on an NCR material line, linked by NCRMaterialId and NCRId to that line
 * and its NCR. It records nature, action type, status and assign-to type as bytes, and reference
 * number and date. It also holds quantity, rate, value and scrap value as doubles, a work center,
 * a party branch, an assigned employee, a task id, plan and due dates, and remarks. All of these
 * are get/set properties with no initializers or checks, so a new instance holds zeros, nulls and
 * DateTime.MinValue throughout.
 */
using System;

namespace TalraVia.DTO.NCTAction
{
    public class NCRActionDTO
    {
        #region Properties

        private int ncractionid;
        public int NCRActionId
        {
            get { return ncractionid; }
            set { ncractionid = value; }
        }

        private int ncrmaterialid;
        public int NCRMaterialId
        {
            get { return ncrmaterialid; }
            set { ncrmaterialid = value; }
        }

        /// <summary>
        /// Both parent ids are stored separately, and nothing here checks that NCRMaterialId
        /// belongs to the NCRId given.
        /// </summary>
        private int ncrid;
        public int NCRId
        {
            get { return ncrid; }
            set { ncrid = value; }
        }

        private short ncractionslno;
        public short NCRActionSlno
        {
            get { return ncractionslno; }
            set { ncractionslno = value; }
        }

        /// <summary>
        /// The nature, action type, status and assign-to type values are bytes taking 0 to 255.
        /// This class attaches no meaning to particular values.
        /// </summary>
        private byte ncractionnature;
        public byte NCRActionNature
        {
            get { return ncractionnature; }
            set { ncractionnature = value; }
        }

        private byte ncractionactiontype;
        public byte NCRActionActionType
        {
            get { return ncractionactiontype; }
            set { ncractionactiontype = value; }
        }

        private string ncractionparticulars;
        public string NCRActionParticulars
        {
            get { return ncractionparticulars; }
            set { ncractionparticulars = value; }
        }

        private string ncractionreferencenumber;
        public string NCRActionReferenceNumber
        {
            get { return ncractionreferencenumber; }
            set { ncractionreferencenumber = value; }
        }

        private DateTime ncractionreferencedate;
        public DateTime NCRActionReferenceDate
        {
            get { return ncractionreferencedate; }
            set { ncractionreferencedate = value; }
        }

        private double ncractionquantity;
        public double NCRActionQuantity
        {
            get { return ncractionquantity; }
            set { ncractionquantity = value; }
        }

        private double ncractionrate;
        public double NCRActionRate
        {
            get { return ncractionrate; }
            set { ncractionrate = value; }
        }

        /// <summary>
        /// NCRActionValue reads and writes the field ncractionvalues. The value is stored as given
        /// and is not computed from NCRActionQuantity and NCRActionRate.
        /// </summary>
        private double ncractionvalues;
        public double NCRActionValue
        {
            get { return ncractionvalues; }
            set { ncractionvalues = value; }
        }

        private double ncractionscrapvalue;
        public double NCRActionScrapValue
        {
            get { return ncractionscrapvalue; }
            set { ncractionscrapvalue = value; }
        }

        private int workcenterid;
        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        private string workcentername;
        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }

        /// <summary>
        /// The work center, party branch and employee ids sit side by side, and this class has no
        /// rule about which of them is set. NCRActionAssignToType is likewise only stored.
        /// </summary>
        private int partybranchid;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        private string partybranchname;
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        private int assigntoemployeeid;
        public int AssignToEmployeeId
        {
            get { return assigntoemployeeid; }
            set { assigntoemployeeid = value; }
        }

        private string assigntoemployeename;
        public string AssignToEmployeeName
        {
            get { return assigntoemployeename; }
            set { assigntoemployeename = value; }
        }

        /// <summary>
        /// Plan and due dates are DateTime value types, so an action never given one reads
        /// DateTime.MinValue. No ordering between the two dates is enforced.
        /// </summary>
        private DateTime ncractionplandate;
        public DateTime NCRActionPlanDate
        {
            get { return ncractionplandate; }
            set { ncractionplandate = value; }
        }

        private DateTime ncractionactionduedate;
        public DateTime NCRActionActionDueDate
        {
            get { return ncractionactionduedate; }
            set { ncractionactionduedate = value; }
        }

        private byte ncractionactionstatus;
        public byte NCRActionActionStatus
        {
            get { return ncractionactionstatus; }
            set { ncractionactionstatus = value; }
        }

        private string ncractionremarks;
        public string NCRActionRemarks
        {
            get { return ncractionremarks; }
            set { ncractionremarks = value; }
        }

        /// <summary>
        /// TaskId is a plain int that starts at 0, like the other ids.
        /// </summary>
        private int taskid;
        public int TaskId
        {
            get { return taskid; }
            set { taskid = value; }
        }

        private byte ncractionassigntotype;
        public byte NCRActionAssignToType
        {
            get { return ncractionassigntotype; }
            set { ncractionassigntotype = value; }
        }

        #endregion

        #region Constructor

        public NCRActionDTO()
        {
        }

        #endregion
    }
}

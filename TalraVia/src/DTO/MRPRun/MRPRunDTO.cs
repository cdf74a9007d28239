/*
 * Carries one run header between layers as plain get/set properties, with no logic or validation
 * of its own. It groups identity and naming values, a run date and byte type, created/modified
 * audit ids and timestamps, decimal min and max levels, a release transaction type and
 * party/branch values. It also holds the list of MRPRunDetailDTO rows that belong to the run.
 * Several fields start from non-zero defaults, so a freshly built object is not all zeros.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.MRPRun
{
    public class MRPRunDTO
    {
        #region Private Members
        private Int32 mrprunid;
        /// <summary>
        /// Starts at -1 rather than the int default of 0, so a new instance reports -1 until MRPId
        /// is set; the created-by and modified-by ids below follow the same rule.
        /// </summary>
        private Int32 mrpid = -1;
        private String mrpcode;
        private String mrpname;
        private DateTime mrprunmrpdate;
        /// <summary>
        /// Byte, so any run type value must fit in 0 to 255.
        /// </summary>
        private Byte mrpruntype;
        private Int32 mrpruncreatedbyid = -1;
        /// <summary>
        /// Each initializer calls DateTime.Now when the instance is constructed. Both timestamps
        /// therefore default to local construction time, not save time, and they may differ by a
        /// few ticks because Now is read twice.
        /// </summary>
        private DateTime mrpruncreatedon = DateTime.Now;
        private Int32 mrprunmodifiedbyid = -1;
        private DateTime mrprunmodifiedon = DateTime.Now;
        private decimal itemouminlevel;
        private decimal itemoumaxlevel;
        /// <summary>
        /// Created for each instance, so MRPRunDetailArray is an empty list, not null, until a
        /// caller assigns something else through the setter.
        /// </summary>
        private List <MRPRun.MRPRunDetailDTO> mrprundetailarray = new List<MRPRun.MRPRunDetailDTO>();
        
        //Biz Transaction Type
        private Int32 releasebiztransactiontypeid;
        private String releasebiztransactiontypename;

        //Party Details
        private Int32 partyid;
        private String partyname;
        private Int32 partybranchid;
        private String partybranchname;
        #endregion

        #region Public Members
        public Int32 MRPRunId
        {
            get { return this.mrprunid; }
            set { this.mrprunid = value; }
        }
        public Int32 MRPId
        {
            get { return this.mrpid; }
            set { this.mrpid = value; }
        }
        public String MRPCode
        {
            get { return this.mrpcode; }
            set { this.mrpcode = value; }
        }
        public String MRPName
        {
            get { return this.mrpname; }
            set { this.mrpname = value; }
        }
        public DateTime MRPRunMRPDate
        {
            get { return this.mrprunmrpdate; }
            set { this.mrprunmrpdate = value; }
        }
        public Byte MRPRunType
        {
            get { return this.mrpruntype; }
            set { this.mrpruntype = value; }
        }
        public Int32 MRPRunCreatedById
        {
            get { return this.mrpruncreatedbyid; }
            set { this.mrpruncreatedbyid = value; }
        }
        public DateTime MRPRunCreatedOn
        {
            get { return this.mrpruncreatedon; }
            set { this.mrpruncreatedon = value; }
        }
        public Int32 MRPRunModifiedById
        {
            get { return this.mrprunmodifiedbyid; }
            set { this.mrprunmodifiedbyid = value; }
        }
        public DateTime MRPRunModifiedOn
        {
            get { return this.mrprunmodifiedon; }
            set { this.mrprunmodifiedon = value; }
        }
        public List <MRPRun.MRPRunDetailDTO> MRPRunDetailArray
        {
            get { return this.mrprundetailarray; }
            // Stores the given reference without copying it, so the caller and this object share
            // one list afterwards; assigning null here makes the getter return null.
            set { this.mrprundetailarray = value; }
        }

        public Int32 ReleaseBiztransactiontypeId
        {
            get { return this.releasebiztransactiontypeid; }
            set { this.releasebiztransactiontypeid = value; }
        }
        public String ReleaseBiztransactiontypeName
        {
            get { return this.releasebiztransactiontypename; }
            set { this.releasebiztransactiontypename = value; }
        }
        public Int32 PartyId
        {
            get { return this.partyid; }
            set { this.partyid = value; }
        }
        public String PartyName
        {
            get { return this.partyname; }
            set { this.partyname = value; }
        }
        public Int32 PartyBranchId
        {
            get { return this.partybranchid; }
            set { this.partybranchid = value; }
        }
        public String PartyBranchName
        {
            get { return this.partybranchname; }
            set { this.partybranchname = value; }
        }

        public decimal ItemOuMinLevel
        {
            get { return this.itemouminlevel; }
            set { this.itemouminlevel = value; }
        }

        public decimal ItemOuMaxLevel
        {
            get { return this.itemoumaxlevel; }
            set { this.itemoumaxlevel = value; }
        }

        #endregion

    }
}

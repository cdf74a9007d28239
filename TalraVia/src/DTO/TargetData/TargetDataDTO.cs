/*
 * Holds one block of target data: its own main and comparison date ranges, the target and OU it
 * belongs to, the main and comparison period detail, and a list of detail lines that carry the
 * figures. Each reference is stored as an id beside a copied code or name, and nothing keeps these
 * in step. Audit, sort order, status, version and source fields follow the same plain get/set
 * pattern as TargetDTO.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.TargetData
{
    public class TargetDataDTO
    {
        private int targetdataid;
        public int TargetDataId
        {
            get { return targetdataid; }
            set { targetdataid = value; }
        }

        /// <summary>
        /// These dates belong to the data block itself and are separate from TargetFromDate and
        /// TargetToDate on TargetDTO. Nothing here checks that they fall inside the target's range
        /// or that from precedes to.
        /// </summary>
        private DateTime targetdatafromdate;
        public DateTime TargetDataFromDate
        {
            get { return targetdatafromdate; }
            set { targetdatafromdate = value; }
        }

        private DateTime targetdatatodate;
        public DateTime TargetDataToDate
        {
            get { return targetdatatodate; }
            set { targetdatatodate = value; }
        }

        private DateTime targetdatacomparefromdate;
        public DateTime TargetDataCompareFromDate
        {
            get { return targetdatacomparefromdate; }
            set { targetdatacomparefromdate = value; }
        }

        private DateTime targetdatacomparetodate;
        public DateTime TargetDataCompareToDate
        {
            get { return targetdatacomparetodate; }
            set { targetdatacomparetodate = value; }
        }

        private int targetid;
        public int TargetId
        {
            get { return targetid; }
            set { targetid = value; }
        }

        private string targetcode;
        public string TargetCode
        {
            get { return targetcode; }
            set { targetcode = value; }
        }

        private string targetname;
        public string TargetName
        {
            get { return targetname; }
            set { targetname = value; }
        }

        /// <summary>
        /// The OU reference is an id plus a copied code and name. Changing OUId alone leaves OUCode
        /// and OUName unchanged.
        /// </summary>
        private int ouid;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        private string oucode;
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }

        private string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }

        /// <summary>
        /// Each period-detail id carries only a sub-period name, with no code, unlike the target
        /// and OU references.
        /// </summary>
        private int gbperioddetailid;
        public int GBPeriodDetailId
        {
            get { return gbperioddetailid; }
            set { gbperioddetailid = value; }
        }

        private string gbperioddetailsubperiodname;
        public string GBPeriodDetailSubPeriodName
        {
            get { return gbperioddetailsubperiodname; }
            set { gbperioddetailsubperiodname = value; }
        }

        private int comparegbperioddetailid;
        public int CompareGBPeriodDetailId
        {
            get { return comparegbperioddetailid; }
            set { comparegbperioddetailid = value; }
        }

        private string comparegbperioddetailsubperiodname;
        public string CompareGBPeriodDetailSubPeriodName
        {
            get { return comparegbperioddetailsubperiodname; }
            set { comparegbperioddetailsubperiodname = value; }
        }

        

        /// <summary>
        /// The list is created with the object, so lines can be added to a new instance at once.
        /// The setter replaces the reference without a check, so assigning null makes later reads
        /// return null. Adding a line does not set that line's TargetDataId from this object's id.
        /// </summary>
        private List<TargetDataDetailDTO> targetdatadetailarray = new List<TargetDataDetailDTO>();
        public List<TargetDataDetailDTO> TargetDataDetailArray
        {
            get { return targetdatadetailarray; }
            set { targetdatadetailarray = value; }
        }


        

        /// <summary>
        /// The audit values are plain fields. Nothing in this class sets them automatically.
        /// </summary>
        private int targetdatacreatedbyid;

        public int TargetDataCreatedById
        {
            get { return targetdatacreatedbyid; }
            set { targetdatacreatedbyid = value; }
        }

        private DateTime targetdatacreatedon;

        public DateTime TargetDataCreatedOn
        {
            get { return targetdatacreatedon; }
            set { targetdatacreatedon = value; }
        }

        private int targetdatamodifiedbyid;

        public int TargetDataModifiedById
        {
            get { return targetdatamodifiedbyid; }
            set { targetdatamodifiedbyid = value; }
        }

        private DateTime targetdatamodifiedon;

        public DateTime TargetDataModifiedOn
        {
            get { return targetdatamodifiedon; }
            set { targetdatamodifiedon = value; }
        }
        
        private short targetdatasortorder;
        public short TargetDataSortOrder
        {
            get { return targetdatasortorder; }
            set { targetdatasortorder = value; }
        }

        /// <summary>
        /// Status is a byte and version a short, with no allowed values or increment logic here.
        /// For example, an unchecked (short)40000 becomes -25536.
        /// </summary>
        private byte targetdatastatus;
        public byte TargetDataStatus
        {
            get { return targetdatastatus; }
            set { targetdatastatus = value; }
        }

        private short targetdataversion;
        public short TargetDataVersion
        {
            get { return targetdataversion; }
            set { targetdataversion = value; }
        }

        private byte targetdatasourcetype;
        public byte TargetDataSourceType
        {
            get { return targetdatasourcetype; }
            set { targetdatasourcetype = value; }
        }
    }
}

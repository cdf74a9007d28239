/*
 * Holds one target definition as mutable properties: identity, a main date range and a comparison
 * date range, byte flags for quantity, cost and value, and the item level, split type, period,
 * comparison period, cost category and allocation type it uses. Each of those references is stored
 * as an id beside a separate code and name. Every property is a plain get/set over a private
 * field, with no validation or cross-field checks, so callers must keep related values consistent
 * themselves. Audit, sort order, status, version and source values close the class.
 */
using System;

namespace TalraVia.DTO.Target
{
    public class TargetDTO
    {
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
        /// Stored as a byte, so only 0 to 255 fit. Assigning an int needs a cast, and an unchecked
        /// (byte)300 silently becomes 44.
        /// </summary>
        private byte targetperiodtype;
        public byte TargetPeriodType
        {
            get { return targetperiodtype; }
            set { targetperiodtype = value; }
        }

        /// <summary>
        /// A DateTime that is never assigned holds DateTime.MinValue, not null, so null checks
        /// cannot spot an unset range. Nothing here requires TargetFromDate to be on or before
        /// TargetToDate.
        /// </summary>
        private DateTime targetfromdate;
        public DateTime TargetFromDate
        {
            get { return targetfromdate; }
            set { targetfromdate = value; }
        }

        private DateTime targettodate;
        public DateTime TargetToDate
        {
            get { return targettodate; }
            set { targettodate = value; }
        }

        /// <summary>
        /// The comparison range is stored separately from the main range. No code here derives one
        /// from the other or checks that the two cover the same length of time.
        /// </summary>
        private DateTime targetcomparefromdate;
        public DateTime TargetCompareFromDate
        {
            get { return targetcomparefromdate; }
            set { targetcomparefromdate = value; }
        }

        private DateTime targetcomparetodate;
        public DateTime TargetCompareToDate
        {
            get { return targetcomparetodate; }
            set { targetcomparetodate = value; }
        }

        /// <summary>
        /// The three flags are bytes rather than bools and are independent of one another. The
        /// class accepts any combination of values and does not check it.
        /// </summary>
        private byte targetisquantity;
        public byte TargetIsQuantity
        {
            get { return targetisquantity; }
            set { targetisquantity = value; }
        }

        private byte targetiscost;
        public byte TargetIsCost
        {
            get { return targetiscost; }
            set { targetiscost = value; }
        }

        private byte targetisvalue;
        public byte TargetIsValue
        {
            get { return targetisvalue; }
            set { targetisvalue = value; }
        }

        private string targetremarks;
        public string TargetRemarks
        {
            get { return targetremarks; }
            set { targetremarks = value; }
        }
        
        /// <summary>
        /// Starts at -1 instead of the int default 0, so a new object reports -1 until a caller
        /// assigns a level. SplitTypeId below does the same, while the other ids in this class
        /// start at 0.
        /// </summary>
        private int itemlevelid = -1;
        public int ItemLevelId
        {
            get { return itemlevelid; }
            set { itemlevelid = value; }
        }

        /// <summary>
        /// The code and name are separate copies beside the id. Changing ItemLevelId does not
        /// refresh them, so a caller that changes one must set all three.
        /// </summary>
        private string itemlevelcode;
        public string ItemLevelCode
        {
            get { return itemlevelcode; }
            set { itemlevelcode = value; }
        }

        private string itemlevelname;
        public string ItemLevelName
        {
            get { return itemlevelname; }
            set { itemlevelname = value; }
        }

        private int splittypeid = -1;
        public int SplitTypeId
        {
            get { return splittypeid; }
            set { splittypeid = value; }
        }

        private string splittypecode;
        public string SplitTypeCode
        {
            get { return splittypecode; }
            set { splittypecode = value; }
        }

        private string splittypename;
        public string SplitTypeName
        {
            get { return splittypename; }
            set { splittypename = value; }
        }

        /// <summary>
        /// GBPeriod and CompareGBPeriod are two separate id/code/name triples. They sit beside the
        /// main and comparison date ranges, but no code here links them to those ranges.
        /// </summary>
        private int gbperiodid;
        public int GBPeriodId
        {
            get { return gbperiodid; }
            set { gbperiodid = value; }
        }

        private string gbperiodcode;
        public string GBPeriodCode
        {
            get { return gbperiodcode; }
            set { gbperiodcode = value; }
        }

        private string gbperiodname;
        public string GBPeriodName
        {
            get { return gbperiodname; }
            set { gbperiodname = value; }
        }

        private int comparegbperiodid;
        public int CompareGBPeriodId
        {
            get { return comparegbperiodid; }
            set { comparegbperiodid = value; }
        }

        private string comparegbperiodcode;
        public string CompareGBPeriodCode
        {
            get { return comparegbperiodcode; }
            set { comparegbperiodcode = value; }
        }

        private string comparegbperiodname;
        public string CompareGBPeriodName
        {
            get { return comparegbperiodname; }
            set { comparegbperiodname = value; }
        }

        
        private int costcategoryid;
        public int CostCategoryId
        {
            get { return costcategoryid; }
            set { costcategoryid = value; }
        }

        private string costcategorycode;
        public string CostCategoryCode
        {
            get { return costcategorycode; }
            set { costcategorycode = value; }
        }

        private string costcategoryname;
        public string CostCategoryName
        {
            get { return costcategoryname; }
            set { costcategoryname = value; }
        }



        

        /// <summary>
        /// The allocation type follows the same id/code/name pattern. Its id defaults to 0, not -1.
        /// </summary>
        private int allocationtypeid;
        public int AllocationTypeId
        {
            get { return allocationtypeid; }
            set { allocationtypeid = value; }
        }

        private string allocationtypecode;
        public string AllocationTypeCode
        {
            get { return allocationtypecode; }
            set { allocationtypecode = value; }
        }

        private string allocationtypename;
        public string AllocationTypeName
        {
            get { return allocationtypename; }
            set { allocationtypename = value; }
        }


        

        /// <summary>
        /// The audit fields are plain values. Nothing here stamps the created or modified id and
        /// time, so whoever saves the object must set them.
        /// </summary>
        private int targetcreatedbyid;

        public int TargetCreatedById
        {
            get { return targetcreatedbyid; }
            set { targetcreatedbyid = value; }
        }

        private DateTime targetcreatedon;

        public DateTime TargetCreatedOn
        {
            get { return targetcreatedon; }
            set { targetcreatedon = value; }
        }

        private int targetmodifiedbyid;

        public int TargetModifiedById
        {
            get { return targetmodifiedbyid; }
            set { targetmodifiedbyid = value; }
        }

        private DateTime targetmodifiedon;

        public DateTime TargetModifiedOn
        {
            get { return targetmodifiedon; }
            set { targetmodifiedon = value; }
        }


        private int targetbaseclinetid;

        public int TargetBaseClinetId
        {
            get { return targetbaseclinetid; }
            set { targetbaseclinetid = value; }
        }


        /// <summary>
        /// TargetSortOrder and TargetVersion are shorts, range -32768 to 32767. An unchecked
        /// (short)40000 wraps to -25536, and incrementing 32767 gives -32768.
        /// </summary>
        private short targetsortorder;
        public short TargetSortOrder
        {
            get { return targetsortorder; }
            set { targetsortorder = value; }
        }

        /// <summary>
        /// TargetStatus and TargetSourceType are bytes with no set of allowed values in this class.
        /// The same wrap-around as TargetPeriodType applies when casting from int.
        /// </summary>
        private byte targetstatus;
        public byte TargetStatus
        {
            get { return targetstatus; }
            set { targetstatus = value; }
        }

        private short targetversion;
        public short TargetVersion
        {
            get { return targetversion; }
            set { targetversion = value; }
        }

        private byte targetsourcetype;
        public byte TargetSourceType
        {
            get { return targetsourcetype; }
            set { targetsourcetype = value; }
        }
    }
}

/*
 * Holds one detail line of a job card as flat values, with public properties that only read and
 * write private fields. Beside its own quantities and weight, it keeps ids, numbers and names
 * copied from linked records, so one object can be shown or passed on without further lookups. The
 * linked records are a production plan detail, an indent material, a process group, an MM detail,
 * an item with its SKU, SKU colour and SKU count, a UOM, a process and an allotment target. Link
 * ids start at -1, the line's own ids start at 0, and its JobCardMaterialDTO list starts empty. No
 * member ties an id to the text stored beside it.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.JobCard
{
    /// <summary>
    /// No constructor is declared, so a new instance gets each field's initializer or its type
    /// default: 0 for numbers, null for strings and DateTime.MinValue for dates. No setter checks
    /// or converts its value, so negative quantities, ids other than -1 and null strings are stored
    /// as given and read back unchanged.
    /// </summary>
    public class JobCardDetailDTO
    {
        /// <summary>
        /// Starts at 0 rather than -1, unlike the link ids below, so a -1 check would not detect an
        /// unset JobCardDetailId or JobCardId.
        /// </summary>
        private int jobcarddetailid;
        private int jobcardid;
        /// <summary>
        /// The job card number, date, reference number and reference date are copies kept beside
        /// JobCardId. Setting the id does not refresh them, so a caller that changes one must set
        /// the others itself.
        /// </summary>
        private string jobcardjobcardnumber;
        /// <summary>
        /// A DateTime field cannot be null, so JobCardJobCardDate and JobCardReferenceDate return
        /// DateTime.MinValue until set. A check for an unset date has to compare against that
        /// value.
        /// </summary>
        private DateTime jobcardjobcarddate;
        private string jobcardreferencenumber;
        private DateTime jobcardreferencedate;
        /// <summary>
        /// A short ranges from -32768 to 32767. An int must be cast to assign it, and in an
        /// unchecked context the cast wraps, e.g. (short)40000 gives -25536.
        /// </summary>
        private short jobcarddetailslno;
        /// <summary>
        /// A byte ranges from 0 to 255, and the class names none of its values, so
        /// JobCardDetailLinkType is stored and returned as a bare number.
        /// </summary>
        private byte jobcarddetaillinktype;
        /// <summary>
        /// Every link id from here down starts at -1, so a caller that never sets
        /// ProductionPlanDetailId reads -1. That differs from 0, the default of an int field with
        /// no initializer.
        /// </summary>
        private int productionplandetailid = -1;
        private int productionplandetailproductionplanid = -1;
        /// <summary>
        /// The number and name strings next to each link id default to null and are independent of
        /// the id. For example, setting ProductionPlanDetailMachineTypeId to 7 leaves
        /// ProductionPlanDetailMachineTypeName at whatever it held before.
        /// </summary>
        private string productionplandetailproductionplanproductionplannumber;
        private int productionplandetailmachinetypeid = -1;
        private string productionplandetailmachinetypename;
        private int productionplandetailproductionplanbiztransactiontypeid = -1;
        /// <summary>
        /// A double defaults to 0 and is binary floating point, so a total built up as 0.1 + 0.2
        /// reads back as 0.30000000000000004. Comparing it for exact equality with a decimal figure
        /// can fail.
        /// </summary>
        private double productionplandetailbatchtotalquantity;
        /// <summary>
        /// Three ids and one number follow the indent material through its indent detail to the
        /// indent. Each field is set on its own, so any subset may be filled while the rest stay at
        /// -1 or null.
        /// </summary>
        private int indentmaterialid = -1;
        private int indentmaterialindentdetailid = -1;
        private int indentmaterialindentdetailindentid = -1;
        private string indentmaterialindentdetailindentindentnumber;
        private int processgroupid = -1;
        private string processgroupprocessgroupnumber;
        /// <summary>
        /// The MM detail link keeps its own id plus the id and number of its document. The two ids
        /// are separate fields, each with its own -1 default.
        /// </summary>
        private int mmdetailid = -1;
        private int mmdetaildocumentid = -1;
        private string mmdetaildocumentnumber;
        /// <summary>
        /// The item, SKU, SKU colour and SKU count groups each pair a -1 id with null display text.
        /// None of these setters looks up or clears the fields of the other groups.
        /// </summary>
        private int itemid = -1;
        private string itemcode;
        private string itemname;
        private int skuid = -1;
        private string skuname;
        private int skucolorid = -1;
        private string skucolorname;
        private int skucountid = -1;
        private string skucountname;
        /// <summary>
        /// Pack quantity and total quantity are separate doubles, and nothing here derives one from
        /// the other. Setting JobCardDetailPackQuantity to 5 leaves JobCardDetailTotalQuantity at
        /// its old value, which is 0 on a new instance.
        /// </summary>
        private double jobcarddetailpackquantity;
        private double jobcarddetailtotalquantity;
        private int uomid = -1;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// Weight is stored apart from both quantities and the UOM fields, and no member recomputes
        /// it when they change.
        /// </summary>
        private double jobcarddetailtotalweight;
        /// <summary>
        /// Six -1 ids describe the allotment target as a transaction type and class, a header type
        /// and object, and an object type and object. They are independent, so a partly filled set
        /// is possible.
        /// </summary>
        private int allotedbiztransactiontypeid = -1;
        private int allotedbiztransactionclassid = -1;
        private int allotedheadertypeid = -1;
        private int allotedheaderobjectid = -1;
        private int allotedobjecttypeid = -1;
        private int allotedobjectid = -1;
        private int processid = -1;
        private string processname;

        /// <summary>
        /// The list is created with each instance, so JobCardMaterialArray returns an empty list
        /// rather than null on a new object, and callers can Add straight away. The setter can
        /// still swap in another list or null.
        /// </summary>
        private List<JobCardMaterialDTO> jobcardmaterial = new List<JobCardMaterialDTO>();

        #region Property
        /// <summary>
        /// Every property in this region is a direct pass-through: the getter returns the field and
        /// the setter overwrites it, with no validation, events or change tracking.
        /// </summary>
        public int JobCardDetailId
        {
            get
            {
                return jobcarddetailid;
            }

            set
            {
                jobcarddetailid = value;
            }
        }

        public int JobCardId
        {
            get
            {
                return jobcardid;
            }

            set
            {
                jobcardid = value;
            }
        }

        public string JobCardJobCardNumber
        {
            get
            {
                return jobcardjobcardnumber;
            }

            set
            {
                jobcardjobcardnumber = value;
            }
        }

        public DateTime JobCardJobCardDate
        {
            get
            {
                return jobcardjobcarddate;
            }

            set
            {
                jobcardjobcarddate = value;
            }
        }

        public string JobCardReferenceNumber
        {
            get
            {
                return jobcardreferencenumber;
            }

            set
            {
                jobcardreferencenumber = value;
            }
        }

        public DateTime JobCardReferenceDate
        {
            get
            {
                return jobcardreferencedate;
            }

            set
            {
                jobcardreferencedate = value;
            }
        }

        public short JobCardDetailSlNo
        {
            get
            {
                return jobcarddetailslno;
            }

            set
            {
                jobcarddetailslno = value;
            }
        }

        public byte JobCardDetailLinkType
        {
            get
            {
                return jobcarddetaillinktype;
            }

            set
            {
                jobcarddetaillinktype = value;
            }
        }

        /// <summary>
        /// Returns -1 until assigned. Because the setter accepts any int, a -1 written on purpose
        /// cannot be told apart from a value that was never set.
        /// </summary>
        public int ProductionPlanDetailId
        {
            get
            {
                return productionplandetailid;
            }

            set
            {
                productionplandetailid = value;
            }
        }

        public int ProductionPlanDetailProductionPlanId
        {
            get
            {
                return productionplandetailproductionplanid;
            }

            set
            {
                productionplandetailproductionplanid = value;
            }
        }

        public string ProductionPlanDetailProductionPlanProductionPlanNumber
        {
            get
            {
                return productionplandetailproductionplanproductionplannumber;
            }

            set
            {
                productionplandetailproductionplanproductionplannumber = value;
            }
        }

        public int ProductionPlanDetailMachineTypeId
        {
            get
            {
                return productionplandetailmachinetypeid;
            }

            set
            {
                productionplandetailmachinetypeid = value;
            }
        }

        public string ProductionPlanDetailMachineTypeName
        {
            get
            {
                return productionplandetailmachinetypename;
            }

            set
            {
                productionplandetailmachinetypename = value;
            }
        }

        public int ProductionPlanDetailProductionPlanBizTransactionTypeId
        {
            get
            {
                return productionplandetailproductionplanbiztransactiontypeid;
            }

            set
            {
                productionplandetailproductionplanbiztransactiontypeid = value;
            }
        }

        public double ProductionPlanDetailBatchTotalQuantity
        {
            get
            {
                return productionplandetailbatchtotalquantity;
            }

            set
            {
                productionplandetailbatchtotalquantity = value;
            }
        }

        public int IndentMaterialId
        {
            get
            {
                return indentmaterialid;
            }

            set
            {
                indentmaterialid = value;
            }
        }

        public int IndentMaterialIndentDetailId
        {
            get
            {
                return indentmaterialindentdetailid;
            }

            set
            {
                indentmaterialindentdetailid = value;
            }
        }

        public int IndentMaterialIndentDetailIndentId
        {
            get
            {
                return indentmaterialindentdetailindentid;
            }

            set
            {
                indentmaterialindentdetailindentid = value;
            }
        }

        public string IndentMaterialIndentDetailIndentIndentNumber
        {
            get
            {
                return indentmaterialindentdetailindentindentnumber;
            }

            set
            {
                indentmaterialindentdetailindentindentnumber = value;
            }
        }

        public int ProcessGroupId
        {
            get
            {
                return processgroupid;
            }

            set
            {
                processgroupid = value;
            }
        }

        public string ProcessGroupProcessGroupNumber
        {
            get
            {
                return processgroupprocessgroupnumber;
            }

            set
            {
                processgroupprocessgroupnumber = value;
            }
        }

        public int MMDetailId
        {
            get
            {
                return mmdetailid;
            }

            set
            {
                mmdetailid = value;
            }
        }

        public int MMDetailDocumentId
        {
            get
            {
                return mmdetaildocumentid;
            }

            set
            {
                mmdetaildocumentid = value;
            }
        }

        public string MMDetailDocumentNumber
        {
            get
            {
                return mmdetaildocumentnumber;
            }

            set
            {
                mmdetaildocumentnumber = value;
            }
        }

        public int ItemId
        {
            get
            {
                return itemid;
            }

            set
            {
                itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return itemcode;
            }

            set
            {
                itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return itemname;
            }

            set
            {
                itemname = value;
            }
        }

        public int SKUId
        {
            get
            {
                return skuid;
            }

            set
            {
                skuid = value;
            }
        }

        public string SKUName
        {
            get
            {
                return skuname;
            }

            set
            {
                skuname = value;
            }
        }

        public int SKUColorId
        {
            get
            {
                return skucolorid;
            }

            set
            {
                skucolorid = value;
            }
        }

        public string SKUColorName
        {
            get
            {
                return skucolorname;
            }

            set
            {
                skucolorname = value;
            }
        }

        public int SKUCountId
        {
            get
            {
                return skucountid;
            }

            set
            {
                skucountid = value;
            }
        }

        public string SKUCountName
        {
            get
            {
                return skucountname;
            }

            set
            {
                skucountname = value;
            }
        }

        public double JobCardDetailPackQuantity
        {
            get
            {
                return jobcarddetailpackquantity;
            }

            set
            {
                jobcarddetailpackquantity = value;
            }
        }

        public double JobCardDetailTotalQuantity
        {
            get
            {
                return jobcarddetailtotalquantity;
            }

            set
            {
                jobcarddetailtotalquantity = value;
            }
        }

        public int UOMId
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

        public string UOMCode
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

        public string UOMName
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

        public double JobCardDetailTotalWeight
        {
            get
            {
                return jobcarddetailtotalweight;
            }

            set
            {
                jobcarddetailtotalweight = value;
            }
        }

        public int AllotedBizTransactionTypeId
        {
            get
            {
                return allotedbiztransactiontypeid;
            }

            set
            {
                allotedbiztransactiontypeid = value;
            }
        }

        public int AllotedBizTransactionClassId
        {
            get
            {
                return allotedbiztransactionclassid;
            }

            set
            {
                allotedbiztransactionclassid = value;
            }
        }

        public int AllotedHeaderTypeId
        {
            get
            {
                return allotedheadertypeid;
            }

            set
            {
                allotedheadertypeid = value;
            }
        }

        public int AllotedHeaderObjectId
        {
            get
            {
                return allotedheaderobjectid;
            }

            set
            {
                allotedheaderobjectid = value;
            }
        }

        public int AllotedObjectTypeId
        {
            get
            {
                return allotedobjecttypeid;
            }

            set
            {
                allotedobjecttypeid = value;
            }
        }

        public int AllotedObjectId
        {
            get
            {
                return allotedobjectid;
            }

            set
            {
                allotedobjectid = value;
            }
        }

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

        /// <summary>
        /// The getter returns the stored list itself, not a copy, so items added through the result
        /// appear in this instance. After the setter runs, this instance and the caller share one
        /// list, and changes made on either side show on both.
        /// </summary>
        public List<JobCardMaterialDTO> JobCardMaterialArray
        {
            get
            {
                return jobcardmaterial;
            }

            set
            {
                jobcardmaterial = value;
            }
        }
        #endregion
    }
}

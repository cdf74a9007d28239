/*
 * Holds one line of a ProductionPlan: its plan type, the indent material, process group, indent
 * line, document line and party branch it relates to, the SKU and item, the machine type or
 * machine to use, batch figures, day span, dates, priority and duration. It points up through
 * ProductionPlan and is listed in that plan's ProductionPlanDetailArray, and ProductionDetail rows
 * can point back at it through their ProductionPlanDetail property. All accessors only store or
 * return fields, and no figure here is worked out from another.
 */
using Evrenia.AdminDAL.Poco;
using Evrenia.AccountsDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Every member is virtual. A new line has zero numbers, null references and DateTime.MinValue
    /// dates.
    /// </summary>
    public class ProductionPlanDetail
    {
        public ProductionPlanDetail()
        {
        }

        private int id;
        private ProductionPlan productionplan;
        private short slno;
        /// <summary>
        /// A raw byte whose codes are not checked, and it neither clears nor requires any of the
        /// link fields that follow.
        /// </summary>
        private byte productionplantype;
        /// <summary>
        /// IndentMaterial and ProcessGroup are independent references, and each may be null.
        /// </summary>
        private IndentMaterial indentmaterial;
        private ProcessGroup processgroup;
        private IndentDetail indentdetail;
        private SKU sku;
        /// <summary>
        /// MachinePlanType sits beside both MachineType and Machine. Nothing here forces one of
        /// those two to be set or keeps them consistent, so both may be set at once or both left
        /// null.
        /// </summary>
        private byte machineplantype;
        private MachineType machinetype;
        private Machine machine;
        /// <summary>
        /// BatchTotalQuantity is stored, not derived. Setting BatchSize to 250 and NumberOfBatches
        /// to 4 leaves it unchanged rather than 1000, so a caller changing either must also set it.
        /// </summary>
        private double batchsize;
        private double numberofbatches;
        private double batchtotalquantity;
        /// <summary>
        /// NumberOfDays is not derived from FromDate and ToDate, so a four-day gap between them
        /// leaves it at whatever was stored. ToDate may also precede FromDate.
        /// </summary>
        private short numberofdays;
        private System.DateTime fromdate;
        private System.DateTime todate;
        /// <summary>
        /// A byte from 0 to 255; whether a lower or higher value comes first is not decided here.
        /// </summary>
        private byte priority;
        /// <summary>
        /// Item sits beside SKU, and nothing checks that the two match.
        /// </summary>
        private Item item;
        /// <summary>
        /// A short, so it tops out at 32767, and it is independent of NumberOfDays.
        /// </summary>
        private short duration;
        /// <summary>
        /// PartyBranch and DocumentDetail are further optional links; DocumentDetail has the same
        /// MMDetail type as ProductionDetail.DocumentDetail.
        /// </summary>
        private PartyBranch partybranch;
        private MMDetail documentdetail;

        public virtual int Id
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

        public virtual ProductionPlan ProductionPlan
        {
            get
            {
                return productionplan;
            }
            set
            {
                productionplan = value;
            }
        }

        public virtual short SlNo
        {
            get
            {
                return slno;
            }
            set
            {
                slno = value;
            }
        }

        public virtual byte ProductionPlanType
        {
            get
            {
                return productionplantype;
            }
            set
            {
                productionplantype = value;
            }
        }

        public virtual IndentMaterial IndentMaterial
        {
            get
            {
                return indentmaterial;
            }
            set
            {
                indentmaterial = value;
            }
        }

        public virtual ProcessGroup ProcessGroup
        {
            get
            {
                return processgroup;
            }
            set
            {
                processgroup = value;
            }
        }

        /// <summary>
        /// The work order line the plan line plans, as the indent select list for plans reads it.
        /// </summary>
        public virtual IndentDetail IndentDetail
        {
            get
            {
                return indentdetail;
            }
            set
            {
                indentdetail = value;
            }
        }

        public virtual SKU SKU
        {
            get
            {
                return sku;
            }
            set
            {
                sku = value;
            }
        }

        public virtual byte MachinePlanType
        {
            get
            {
                return machineplantype;
            }
            set
            {
                machineplantype = value;
            }
        }

        public virtual MachineType MachineType
        {
            get
            {
                return machinetype;
            }
            set
            {
                machinetype = value;
            }
        }

        public virtual Machine Machine
        {
            get
            {
                return machine;
            }
            set
            {
                machine = value;
            }
        }

        public virtual double BatchSize
        {
            get
            {
                return batchsize;
            }
            set
            {
                batchsize = value;
            }
        }

        public virtual double NumberOfBatches
        {
            get
            {
                return numberofbatches;
            }
            set
            {
                numberofbatches = value;
            }
        }

        public virtual double BatchTotalQuantity
        {
            get
            {
                return batchtotalquantity;
            }
            set
            {
                batchtotalquantity = value;
            }
        }

        public virtual short NumberOfDays
        {
            get
            {
                return numberofdays;
            }
            set
            {
                numberofdays = value;
            }
        }

        public virtual System.DateTime FromDate
        {
            get
            {
                return fromdate;
            }
            set
            {
                fromdate = value;
            }
        }

        public virtual System.DateTime ToDate
        {
            get
            {
                return todate;
            }
            set
            {
                todate = value;
            }
        }

        public virtual byte Priority
        {
            get
            {
                return priority;
            }
            set
            {
                priority = value;
            }
        }

        public virtual Item Item
        {
            get
            {
                return item;
            }
            set
            {
                item = value;
            }
        }

        public virtual short Duration
        {
            get
            {
                return duration;
            }
            set
            {
                duration = value;
            }
        }

        public virtual PartyBranch PartyBranch
        {
            get
            {
                return partybranch;
            }
            set
            {
                partybranch = value;
            }
        }

        public virtual MMDetail DocumentDetail
        {
            get
            {
                return documentdetail;
            }
            set
            {
                documentdetail = value;
            }
        }

    }
}

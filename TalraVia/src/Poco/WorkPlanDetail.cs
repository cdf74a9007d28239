using System;
using System.Collections.Generic;

namespace TalraVia.Poco
{ 
    /// <summary>
    /// Defines the <see cref="WorkPlanDetail" />.
    /// </summary>
    [Serializable]
    public class WorkPlanDetail 
    {
        /// <summary>
        /// One line of a work plan, with back link WorkPlan and its allocations below.
        /// </summary>
        private int id;

        private TalraVia.Poco.WorkPlan workplan;

        /// <summary>
        /// Unlike the Byte LinkType on WarpingProduction, this is an Entity reference.
        /// </summary>
        private Evrenia.FrameworkDAL.Poco.Entity.Entity linktype;

        private Int16 slno;

        private TalraVia.Poco.ProcessGroup processgroup;

        /// <summary>
        /// MMDetail, IndentDetail and IndentMaterial are all optional references; nothing here
        /// makes exactly one of them be set.
        /// </summary>
        private TalraVia.Poco.MMDetail mmdetail;

        private TalraVia.Poco.IndentDetail indentdetail;

        private TalraVia.Poco.IndentMaterial indentmaterial;

        private TalraVia.Poco.SKU sku;

        /// <summary>
        /// Required and planned quantities are independent doubles; planned may differ from
        /// required.
        /// </summary>
        private double requiredquantity;

        private double plannedquantity;

        /// <summary>
        /// Starts null until set.
        /// </summary>
        private IList<TalraVia.Poco.WorkPlanAllocation> workplanallocation;

        public WorkPlanDetail() { }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        public virtual Int32 Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the WorkPlan.
        /// </summary>
        public virtual TalraVia.Poco.WorkPlan WorkPlan
        {
            get { return workplan; }
            set { workplan = value; }
        }

        /// <summary>
        /// Gets or sets the LinkType.
        /// </summary>
        public virtual Evrenia.FrameworkDAL.Poco.Entity.Entity LinkType
        {
            get { return linktype; }
            set { linktype = value; }
        }

        /// <summary>
        /// Gets or sets the SlNo.
        /// </summary>
        public virtual Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        /// <summary>
        /// Gets or sets the ProcessGroup.
        /// </summary>
        public virtual TalraVia.Poco.ProcessGroup ProcessGroup
        {
            get { return processgroup; }
            set { processgroup = value; }
        }

        /// <summary>
        /// Gets or sets the MMDetail.
        /// </summary>
        public virtual TalraVia.Poco.MMDetail MMDetail
        {
            get { return mmdetail; }
            set { mmdetail = value; }
        }

        /// <summary>
        /// Gets or sets the IndentDetail.
        /// </summary>
        public virtual TalraVia.Poco.IndentDetail IndentDetail
        {
            get { return indentdetail; }
            set { indentdetail = value; }
        }

        /// <summary>
        /// Gets or sets the IndentMaterial.
        /// </summary>
        public virtual TalraVia.Poco.IndentMaterial IndentMaterial
        {
            get { return indentmaterial; }
            set { indentmaterial = value; }
        }

        /// <summary>
        /// Gets or sets the SKU.
        /// </summary>
        public virtual TalraVia.Poco.SKU SKU
        {
            get { return sku; }
            set { sku = value; }
        }

        /// <summary>
        /// Gets or sets the RequiredQuantity.
        /// </summary>
        public virtual double RequiredQuantity
        {
            get { return requiredquantity; }
            set { requiredquantity = value; }
        }

        /// <summary>
        /// Gets or sets the PlannedQuantity.
        /// </summary>
        public virtual double PlannedQuantity
        {
            get { return plannedquantity; }
            set { plannedquantity = value; }
        }

        /// <summary>
        /// Gets or sets the WorkPlanAllocationArray.
        /// </summary>
        public virtual IList<TalraVia.Poco.WorkPlanAllocation> WorkPlanAllocationArray
        {
            get { return workplanallocation; }
            set { workplanallocation = value; }
        }
    }
}

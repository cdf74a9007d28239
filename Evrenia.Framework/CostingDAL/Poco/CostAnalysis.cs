/*
 * Holds one cost analysis head: its id, code and name, the period it covers, and byte codes for
 * the costing, basic rate, material, process and resource cost types and for cost posting to
 * stock. Every value is stored as given behind a virtual property, with no enum mapping or range
 * check. It inherits the created/modified, status, version, sort order and tenant fields of
 * GB4Master.
 */
using System;
using Evrenia.DevadminDAL.Poco;

namespace Evrenia.CostingDAL.Poco
{
    /// <summary>
    /// A head of cost analysis that product costs are grouped under (MCOSTANALYSIS): the period it covers and how material, process and resource costs are taken.
    /// </summary>
    [Serializable]
    public class CostAnalysis : GB4Master
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        /// <summary>
        /// PeriodFrom and PeriodTo are kept as two independent dates; nothing in this class
        /// requires the first to fall before the second.
        /// </summary>
        private DateTime periodfrom;
        private DateTime periodto;
        /// <summary>
        /// These cost-type codes are raw bytes whose values no enum here names, so any value from 0
        /// to 255 is accepted.
        /// </summary>
        private byte costingtype;
        private byte basicratetype;
        private byte materialcosttype;
        private byte processcosttype;
        private byte resourcecosttype;
        /// <summary>
        /// Kept as a byte code like the other settings rather than a bool, so it holds whatever
        /// number is assigned.
        /// </summary>
        private byte iscostposttostock;
        private byte sourcetype;

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        public virtual DateTime PeriodFrom { get { return periodfrom; } set { this.periodfrom = value; } }
        public virtual DateTime PeriodTo { get { return periodto; } set { this.periodto = value; } }
        public virtual byte CostingType { get { return costingtype; } set { this.costingtype = value; } }
        public virtual byte BasicRateType { get { return basicratetype; } set { this.basicratetype = value; } }
        public virtual byte MaterialCostType { get { return materialcosttype; } set { this.materialcosttype = value; } }
        public virtual byte ProcessCostType { get { return processcosttype; } set { this.processcosttype = value; } }
        public virtual byte ResourceCostType { get { return resourcecosttype; } set { this.resourcecosttype = value; } }
        public virtual byte IsCostpostToStock { get { return iscostposttostock; } set { this.iscostposttostock = value; } }
        public virtual byte SourceType { get { return sourcetype; } set { this.sourcetype = value; } }

        #endregion
    }
}

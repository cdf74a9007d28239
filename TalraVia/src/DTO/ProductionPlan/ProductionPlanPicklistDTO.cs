/*
 * A value-type summary of a production plan: id, plan date and number, and reference number and
 * date. Copies are independent.
 */
using System;

namespace TalraVia.DTO.ProductionPlan
{
    public struct ProductionPlanPicklistDTO
    {
        private int id;
        /// <summary>
        /// default(ProductionPlanPicklistDTO) leaves both dates at DateTime.MinValue, the id at 0
        /// and the strings null.
        /// </summary>
        private DateTime productionplandate;
        private string productionplannumber;
        private string referencenumber;
        private DateTime referencedate;

        public int Id { get { return id; } set { id = value; } }
        public DateTime ProductionPlanDate { get { return productionplandate; } set { productionplandate = value; } }
        public string ProductionPlanNumber { get { return productionplannumber; } set { productionplannumber = value; } }
        public string ReferenceNumber { get { return referencenumber; } set { referencenumber = value; } }
        public DateTime ReferenceDate { get { return referencedate; } set { referencedate = value; } }
    }
}

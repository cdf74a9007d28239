/*
 * Holds one entry of item, SKU, size and quantity along with its process, work center, routing
 * detail, stage and planned start and end, as auto-properties with no logic.
 */
using System;

namespace TalraVia.DTO.Routing
{
    public class RoutingCategorywiseDTO
    {
        public int COMBINESLNO { get; set; }
        public int INSLNO { get; set; }
        public int ITEMID { get; set; }
        public int SLNO { get; set; }
        public int FILTERTYPE { get; set; }
        public int SKUID { get; set; }
        public string SKUNAME { get; set; }
        public int SIZESETDETAILID { get; set; }
        public string SIZEVALUE { get; set; }
        public decimal L { get; set; }
        public decimal W { get; set; }
        public decimal QUANTITY { get; set; }
        public int PROCESSID { get; set; }
        public int WORKCENTERID { get; set; }
        /// <summary>
        /// LINEID is a public field, not a property. Code that reflects over properties only, such
        /// as Type.GetProperties or System.Text.Json with default options, neither reads nor writes
        /// it.
        /// </summary>
        public int LINEID;
        public int ROUTINGDETAILID { get; set; }
        public int PREINSLNO { get; set; }
        /// <summary>
        /// Production stage of the entry, matched against the item routing's Stage.
        /// </summary>
        public string STAGENUMBER { get; set; }
        public string DOCUMENTDETAILIDSS { get; set; }
        public decimal REQUIREDMINUTES { get; set; }
        public DateTime PLANSTARTDATE { get; set; }
        public DateTime PLANENDDATE { get; set; }
        public int ALLOTEDDURATION { get; set; }
    }
}

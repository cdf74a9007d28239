/*
 * Carries a production indent id, a rejected quantity held as double, and a production date.
 */
using System;

namespace TalraVia.DTO.Production
{
    public class ProductionAutoCloseDTO
    {
        public int ProductionIndentId { get; set; }

        public double RejectedQuantity { get; set; }

        public DateTime ProductionDate { get; set; }
    }
}

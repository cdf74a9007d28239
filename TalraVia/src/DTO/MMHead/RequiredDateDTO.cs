/*
 * Pairs a short line number with a required and a planned delivery date. Both dates are plain
 * stored values that start at DateTime.MinValue and are never compared or checked here.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class RequiredDateDTO
    {
        private short slno;

        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        private DateTime requireddeliverydate;

        public DateTime RequiredDeliveryDate
        {
            get { return requireddeliverydate; }
            set { requireddeliverydate = value; }
        }

        private DateTime plandeliverydate;

        public DateTime PlanDeliveryDate
        {
            get { return plandeliverydate; }
            set { plandeliverydate = value; }
        }
    }
}

/*
 * Wraps a single decimal scheduled-receipt amount in a settable property. A new instance holds 0
 * until assigned.
 */
namespace TalraVia.DTO.MRP
{
    public class MRPScheduleReceiptDTO
    {
        #region Properties

        private decimal schedulereceipt;
        public decimal ScheduleReceipt
        {
            get { return schedulereceipt; }
            set { schedulereceipt = value; }
        }


        #endregion

        #region Constructor

        public MRPScheduleReceiptDTO()
        {
        }

        #endregion
    }
}

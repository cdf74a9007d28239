/*
 * Groups four planning numbers into a plain read/write record: lot size, safety days and balance
 * quantity as decimal, and lead time as a whole int. All four read 0 until set.
 */
namespace TalraVia.DTO.Item
{
    public class ItemOUFieldsDTO
    {
        private decimal lotsize;
        private decimal safetydays;
        private decimal balancequantity;
        private int leadtime;

        public decimal LotSize { get => lotsize; set => lotsize = value; }
        public decimal SafetyDays { get => safetydays; set => safetydays = value; }
        public decimal BalanceQuantity { get => balancequantity; set => balancequantity = value; }
        public int LeadTime { get => leadtime; set => leadtime = value; }
    }
}

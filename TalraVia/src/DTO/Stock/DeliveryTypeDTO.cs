namespace TalraVia.DTO.Stock
{
    /// <summary>
    /// TSTOCKLEDGER.DELIVERYTYPE / MMDETAIL.DELIVERYTYPE of a stock movement; Good (1) is the
    /// default the imports give a line.
    /// </summary>
    public static class DeliveryTypeDTO
    {
        public enum DeliveryType
        {
            Good = 1,
            Raw = 20,
            Expiry = 21,
            InspectionReturn = 22,
            RepairReturn = 23,
            ProductionToScrapYard = 24
        }
    }
}

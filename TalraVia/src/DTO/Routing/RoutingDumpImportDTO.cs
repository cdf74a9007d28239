/*
 * Holds one flat routing row with ids, item and process names, stage, location type, lead-time
 * settings, setup and cycle times, and party, branch and currency ids, as plain auto-properties.
 */
namespace TalraVia.DTO.Routing
{
    public class RoutingDumpImportDTO
    {
        public int Id { get; set; }
        public int RoutingId { get; set; }
        public int RoutingVersion { get; set; }
        /// <summary>
        /// FromDate is a string, so its text is not parsed or checked when set; any conversion to
        /// DateTime happens wherever it is read.
        /// </summary>
        public string FromDate { get; set; }
        public int SlNo { get; set; }
        public string Stage { get; set; }
        public int LocationType { get; set; }
        public int LeadTimeUom { get; set; }
        public decimal SetupTime { get; set; }
        public decimal CycleTime { get; set; }
        public int ItemId { get; set; }
        public string ItemCode { get; set; }
        public string ItemName { get; set; }
        public int ProcessId { get; set; }
        public string ProcessName { get; set; }
        public int WorkcenterId { get; set; }
        public int PartyId { get; set; }
        public int PartyBranchId { get; set; }
        public int CurrencyId { get; set; }
    }
}

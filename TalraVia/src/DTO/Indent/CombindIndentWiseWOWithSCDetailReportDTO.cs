/*
 * Holds one report row built around an indent, its combined indent and a production entry. The row
 * carries ids and display codes for the allocation, indent, production, item, SKU, process, UOM,
 * incharge, center, BOM and routing, together with decimal quantities and a set of dates. Every
 * member is a private field behind a plain get/set property, with no validation, defaulting or
 * calculation, so values come back exactly as they were assigned. The class derives from
 * ReportPaginationDTO, so an instance also carries whatever that base class declares. Members that
 * are never assigned keep their CLR defaults: 0 for numbers, null for strings and
 * DateTime.MinValue for dates.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Indent
{
    public class CombindIndentWiseWOWithSCDetailReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// The backing fields are private, so the matching property below is the only way in or out
        /// for each value, and derived classes must also go through it.
        /// </summary>
        private int allocationid;
        private string allocationname;
        private string allocationshortname;
        private int indentid;
        /// <summary>
        /// DateTime is non-nullable here, so an indent, production, start or end date that was
        /// never set reads as DateTime.MinValue rather than null, and callers have to test for that
        /// value to spot a missing date.
        /// </summary>
        private DateTime indentdate;
        private string indentnumber;
        private int indentdetailid;
        /// <summary>
        /// The class carries CombineIndentId alongside IndentId and IndentDetailId but never
        /// relates them, so each one holds whatever was assigned to it.
        /// </summary>
        private int combineindentid;
        private int generateallocationid;
        private DateTime productiondate;
        private int productionid;
        private string productionnumber;
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// Stored as a byte, so only 0 through 255 fit; assigning from an int needs an explicit
        /// cast, which wraps silently in an unchecked context and throws OverflowException in a
        /// checked one.
        /// </summary>
        private byte locationtype;
        private int processid;
        private string processcode;
        private string processname;
        private int uomid;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// The quantity fields are decimal, so sums and differences stay exact in base 10; for
        /// example, 0.1m + 0.2m is exactly 0.3m, with none of the drift that double would give.
        /// </summary>
        private decimal plannedquantity;
        private decimal produced;
        private decimal subcontractproduced;
        /// <summary>
        /// The balance is stored, not computed: nothing here ties it to PlannedQuantity, Produced
        /// or Subcontractproduced, so changing any of those leaves BalanceQuantity as it was.
        /// </summary>
        private decimal balancequantity;
        private decimal reprocess;
        private decimal accepted;
        private decimal rework;
        private decimal rejected;
        private decimal netweight;
        private int inchargeid;
        private string inchargecode;
        private string inchargename;
        private int centerid;
        private string centercode;
        private string centername;
        /// <summary>
        /// A byte code that is separate from the string Status field further down; the class never
        /// checks the two against each other.
        /// </summary>
        private byte releasestatus;
        /// <summary>
        /// This is a separate decimal from accepted above, with no shared storage, so setting
        /// AcceptedQuantity leaves Accepted unchanged and the reverse.
        /// </summary>
        private decimal acceptedquantity;
        private string remarks;
        private string bomcode;
        private string bomname;
        /// <summary>
        /// StartDate and EndDate are not compared, so an EndDate earlier than StartDate is stored
        /// as given.
        /// </summary>
        private DateTime startdate;
        private DateTime enddate;
        private string routingcode;
        /// <summary>
        /// WorkInProgress and AvailableToWork are independent decimals, and neither one is derived
        /// from the produced or accepted figures.
        /// </summary>
        private decimal workinprogress;
        private decimal availabletowork;
        private string status;

        public int AllocationId
        {
            get => allocationid;
            set => allocationid = value;
        }

        public string AllocationName
        {
            get => allocationname;
            set => allocationname = value;
        }

        public string AllocationShortName
        {
            get => allocationshortname;
            set => allocationshortname = value;
        }

        public int IndentId
        {
            get => indentid;
            set => indentid = value;
        }

        public DateTime IndentDate
        {
            get => indentdate;
            set => indentdate = value;
        }

        public string IndentNumber
        {
            get => indentnumber;
            set => indentnumber = value;
        }

        public int IndentDetailId
        {
            get => indentdetailid;
            set => indentdetailid = value;
        }

        public int CombineIndentId
        {
            get => combineindentid;
            set => combineindentid = value;
        }

        public int GenerateAllocationId
        {
            get => generateallocationid;
            set => generateallocationid = value;
        }

        public DateTime ProductionDate
        {
            get => productiondate;
            set => productiondate = value;
        }

        public int ProductionId
        {
            get => productionid;
            set => productionid = value;
        }

        public string ProductionNumber
        {
            get => productionnumber;
            set => productionnumber = value;
        }

        public int ItemId
        {
            get => itemid;
            set => itemid = value;
        }

        public string ItemCode
        {
            get => itemcode;
            set => itemcode = value;
        }

        public string ItemName
        {
            get => itemname;
            set => itemname = value;
        }

        public int SKUId
        {
            get => skuid;
            set => skuid = value;
        }

        public string SKUCode
        {
            get => skucode;
            set => skucode = value;
        }

        public string SKUName
        {
            get => skuname;
            set => skuname = value;
        }

        public byte LocationType
        {
            get => locationtype;
            set => locationtype = value;
        }

        public int ProcessId
        {
            get => processid;
            set => processid = value;
        }

        public string ProcessCode
        {
            get => processcode;
            set => processcode = value;
        }

        public string ProcessName
        {
            get => processname;
            set => processname = value;
        }

        public int UOMId
        {
            get => uomid;
            set => uomid = value;
        }

        public string UOMCode
        {
            get => uomcode;
            set => uomcode = value;
        }

        public string UOMName
        {
            get => uomname;
            set => uomname = value;
        }

        public decimal PlannedQuantity
        {
            get => plannedquantity;
            set => plannedquantity = value;
        }

        public decimal Produced
        {
            get => produced;
            set => produced = value;
        }

        /// <summary>
        /// The name has a lower-case "p", unlike the other properties, so any code that matches
        /// member names case-sensitively must spell it as written.
        /// </summary>
        public decimal Subcontractproduced
        {
            get => subcontractproduced;
            set => subcontractproduced = value;
        }

        public decimal BalanceQuantity
        {
            get => balancequantity;
            set => balancequantity = value;
        }

        public decimal Reprocess
        {
            get => reprocess;
            set => reprocess = value;
        }

        public decimal Accepted
        {
            get => accepted;
            set => accepted = value;
        }

        public decimal Rework
        {
            get => rework;
            set => rework = value;
        }

        public decimal Rejected
        {
            get => rejected;
            set => rejected = value;
        }

        public decimal NetWeight
        {
            get => netweight;
            set => netweight = value;
        }

        public int InchargeId
        {
            get => inchargeid;
            set => inchargeid = value;
        }

        public string InchargeCode
        {
            get => inchargecode;
            set => inchargecode = value;
        }

        public string InchargeName
        {
            get => inchargename;
            set => inchargename = value;
        }

        public int CenterId
        {
            get => centerid;
            set => centerid = value;
        }

        public string CenterCode
        {
            get => centercode;
            set => centercode = value;
        }

        public string CenterName
        {
            get => centername;
            set => centername = value;
        }

        public byte ReleaseStatus
        {
            get => releasestatus;
            set => releasestatus = value;
        }

        public decimal AcceptedQuantity
        {
            get => acceptedquantity;
            set => acceptedquantity = value;
        }

        public string Remarks
        {
            get => remarks;
            set => remarks = value;
        }

        public string BOMCode
        {
            get => bomcode;
            set => bomcode = value;
        }

        public string BOMName
        {
            get => bomname;
            set => bomname = value;
        }

        public DateTime StartDate
        {
            get => startdate;
            set => startdate = value;
        }

        public DateTime EndDate
        {
            get => enddate;
            set => enddate = value;
        }

        public string RoutingCode
        {
            get => routingcode;
            set => routingcode = value;
        }

        public decimal WorkInProgress
        {
            get => workinprogress;
            set => workinprogress = value;
        }

        public decimal AvailableToWork
        {
            get => availabletowork;
            set => availabletowork = value;
        }

        /// <summary>
        /// The setter accepts any string, including null, so a null here only means Status was
        /// never assigned or was assigned null.
        /// </summary>
        public string Status
        {
            get => status;
            set => status = value;
        }


    }
}

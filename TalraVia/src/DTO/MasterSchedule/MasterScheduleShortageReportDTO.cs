/*
 * Holds one row of a master schedule shortage report: item and unit, party, a type and demand type
 * as text, a reference, schedule and start dates, quantities and stock. Paging members come from
 * ReportPaginationDTO. Every value is stored as given, and no shortage figure is computed here.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;
namespace TalraVia.DTO.MasterSchedule
{
    /// <summary>
    /// Unset ids read 0 and unset dates read DateTime.MinValue. None of them start at -1.
    /// </summary>
    public class MasterScheduleShortageReportDTO : ReportPaginationDTO
    {
        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private string itemcode;
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }


        private string itemname;
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        private int uomid;
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }
        private string uomcode;
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        private string uomname;
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }
        private int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }
        private string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }
        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
        /// <summary>
        /// Stored as free text, so any string, empty or null, is accepted.
        /// </summary>
        private string type;
        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        private string referencenumber;
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        /// <summary>
        /// No initializer, so a row without a reference date shows DateTime.MinValue.
        /// </summary>
        private DateTime referencedate;
        public DateTime ReferenceDate
        {
            get { return referencedate; }
            set { referencedate = value; }
        }
        private decimal totalquantity;
        public decimal TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }
        private decimal balancequantity;
        public decimal BalanceQuantity
        {
            get { return balancequantity; }
            set { balancequantity = value; }
        }
        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        private DateTime scheduledate;
        public DateTime ScheduleDate
        {
            get { return scheduledate; }
            set { scheduledate = value; }
        }
        /// <summary>
        /// A string here, while demand type is a byte on MasterScheduleDTO and an int on
        /// MasterScheduleMRPDTO. Mapping between them needs an explicit conversion.
        /// </summary>
        private string demandtype;
        public string DemandType
        {
            get { return demandtype; }
            set { demandtype = value; }
        }
        private DateTime datefrom;
        public DateTime DateFrom
        {
            get { return datefrom; }
            set { datefrom = value; }
        }
        /// <summary>
        /// Not linked to Stock. With TotalRequired 100 and Stock 60, no field here holds the 40
        /// difference unless the caller computes it.
        /// </summary>
        private decimal totalrequired;
        public decimal TotalRequired
        {
            get { return totalrequired; }
            set { totalrequired = value; }
        }
        /// <summary>
        /// Decimal like the other quantities on this row, so sums keep exact decimal digits.
        /// </summary>
        private decimal stock;
        public decimal Stock
        {
            get { return stock; }
            set { stock = value; }
        }
    }
}

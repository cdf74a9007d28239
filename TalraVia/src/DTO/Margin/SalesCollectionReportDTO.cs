/*
 * Describes one row of a sales collection report: the row's own id, code and name, the
 * instrument's name and type, the collected and allocated amounts, the party, the voucher with its
 * number and date, the instrument line, a reference number and the route. It derives from
 * ReportPaginationDTO, so it also carries whatever members that base declares. Every property
 * reads and writes its own private field with no checks.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Margin
{
    public class SalesCollectionReportDTO : ReportPaginationDTO
    {

        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string instrumentname;
        public string InstrumentName
        {
            get { return instrumentname; }
            set { instrumentname = value; }
        }
        private string instrumenttype;
        public string InstrumentType
        {
            get { return instrumenttype; }
            set { instrumenttype = value; }
        }
        /// <summary>
        /// CollectionAmount and AllocationAmount are stored separately and never compared; a
        /// remainder such as 500 collected minus 300 allocated, giving 200, is not held here and
        /// can only be derived from the two fields.
        /// </summary>
        private decimal collectionamount;
        public decimal CollectionAmount
        {
            get { return collectionamount; }
            set { collectionamount = value; }
        }
        private decimal allocationamount;
        public decimal AllocationAmount
        {
            get { return allocationamount; }
            set { allocationamount = value; }
        }
        /// <summary>
        /// Party and route each come as an id, code and name triple; the int ids default to 0 when
        /// unset, and nothing checks that the code and name belong to the id.
        /// </summary>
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
        private int voucherid;
        public int VoucherId
        {
            get { return voucherid; }
            set { voucherid = value; }
        }
        private string vouchernumber;
        public string VoucherNumber
        {
            get { return vouchernumber; }
            set { vouchernumber = value; }
        }
        /// <summary>
        /// VoucherDate is a non-nullable DateTime, so a row whose date was never set reads
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime voucherdate;
        public DateTime VoucherDate
        {
            get { return voucherdate; }
            set { voucherdate = value; }
        }
        private int instrumentlineid;
        public int InstrumentLineId
        {
            get { return instrumentlineid; }
            set { instrumentlineid = value; }
        }
        private string referencenumber;
        public string ReferenceNumber
        {
            get { return referencenumber; }
            set { referencenumber = value; }
        }
        private int routeid;
        public int RouteId
        {
            get { return routeid; }
            set { routeid = value; }
        }
        private string routecode;
        public string RouteCode
        {
            get { return routecode; }
            set { routecode = value; }
        }
        private string routename;
        public string RouteName
        {
            get { return routename; }
            set { routename = value; }
        }
    }
}

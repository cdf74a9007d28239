/*
 * Holds one line of a sales listing with customer details. It carries the document's id, number
 * and date, the item's id, code and name, a Code and Name pair, the OU name, a serial number,
 * quantity, item value with and without tax, the bill value and a unit code. It derives from
 * ReportPaginationDTO. Each property passes straight through to its field, so no value is derived
 * from another.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    public class SalesWithCustomerDetailsReportDTO : ReportPaginationDTO
    {
        private int documentid;

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        private string documentnumber;

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        private DateTime documentdate;

        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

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
        /// <summary>
        /// Code and Name are generic strings held apart from ItemCode and ItemName.
        /// </summary>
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

        private string oucode;

        private string ouname;

        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }
        /// <summary>
        /// SlNo is a plain int with no check for duplicates or order.
        /// </summary>
        private int slno;

        public int SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        /// <summary>
        /// Qty is a decimal, so fractional quantities pass through unchanged.
        /// </summary>
        private decimal qty;

        public decimal Qty
        {
            get { return qty; }
            set { qty = value; }
        }
        /// <summary>
        /// ItemValue and ItemValuewithTax are independent. ItemValue 100 does not produce any
        /// ItemValuewithTax, which stays zero unless assigned.
        /// </summary>
        private decimal itemvalue;

        public decimal ItemValue
        {
            get { return itemvalue; }
            set { itemvalue = value; }
        }
        private decimal itemvaluewithtax;

        public decimal ItemValuewithTax
        {
            get { return itemvaluewithtax; }
            set { itemvaluewithtax = value; }
        }
        /// <summary>
        /// BillValue is not the sum of line item values; it holds whatever was assigned.
        /// </summary>
        private decimal billvalue;

        public decimal BillValue
        {
            get { return billvalue; }
            set { billvalue = value; }
        }
        /// <summary>
        /// UOMCode is a string stored as given, null until set.
        /// </summary>
        private string uomcode;

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
    }
}

/*
 * Holds one row of a sales-versus-actual report. It carries a generic Type, Id, Code and Name, the
 * item identity and unit, business transaction class details, quantity, rate and sale value,
 * adjustment quantity, value and document, remarks, a sale percent, a pending figure, and the main
 * document's number and date. It derives from ReportPaginationDTO. All properties are plain
 * pass-throughs, so the figures do not reconcile with each other unless the caller makes them.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    public class SalesVsActualReportDTO : ReportPaginationDTO
    {
        private string type;

        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        private int id;

           /// <summary>
           /// The class does not tie Id, Code and Name to any particular kind of record; Type is a
           /// free string beside them.
           /// </summary>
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
        /// UomCode is stored as given, with no link to ItemId.
        /// </summary>
        private string uomcode;

        public string UomCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        /// <summary>
        /// BIZTClassIsRequired is an int, not a bool, and nothing here restricts it to zero or one.
        /// </summary>
        private int biztclassisrequired;

        public int BIZTClassIsRequired
        {
            get { return biztclassisrequired; }
            set { biztclassisrequired = value; }
        }
        private string biztransactionclasscode;

        public string BIZTransactionClassCode
        {
            get { return biztransactionclasscode; }
            set { biztransactionclasscode = value; }
        }
        private string biztransactionclassname;

        public string BIZTransactionClassName
        {
            get { return biztransactionclassname; }
            set { biztransactionclassname = value; }
        }
        /// <summary>
        /// Quantity, Rate and SaleValue are independent. Quantity 4 with Rate 25 leaves SaleValue
        /// at zero unless the caller assigns 100.
        /// </summary>
        private decimal quantity;

        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        private decimal rate;

        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        private decimal salevalue;

        public decimal SaleValue
        {
            get { return salevalue; }
            set { salevalue = value; }
        }

        /// <summary>
        /// The ADJ quantity and value are stored apart from Quantity and SaleValue; nothing here
        /// adds or subtracts them.
        /// </summary>
        private decimal adjquantity;

        public decimal ADJQuantity
        {
            get { return adjquantity; }
            set { adjquantity = value; }
        }
        private decimal adjvalue;

        public decimal ADJValue
        {
            get { return adjvalue; }
            set { adjvalue = value; }
        }
        private string remarks;

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        /// <summary>
        /// SalePercent and Pending are assigned values, not computed from the quantities, so
        /// SalePercent keeps whatever scale the caller used.
        /// </summary>
        private decimal salepercent;

        public decimal SalePercent
        {
            get { return salepercent; }
            set { salepercent = value; }
        }
        private decimal pending;

        public decimal Pending
        {
            get { return pending; }
            set { pending = value; }
        }
        /// <summary>
        /// ADJDocumentNumber and ADJDocumentDate are separate from DocumentNumber and DocumentDate.
        /// Both dates read DateTime.MinValue when unset.
        /// </summary>
        private string adjdocumentnumber;

        public string ADJDocumentNumber
        {
            get { return adjdocumentnumber; }
            set { adjdocumentnumber = value; }
        }
        private DateTime adjdocumentdate;

        public DateTime ADJDocumentDate
        {
            get { return adjdocumentdate; }
            set { adjdocumentdate = value; }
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
    }
}

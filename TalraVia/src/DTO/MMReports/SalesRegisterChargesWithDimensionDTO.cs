/*
 * Holds one line of a sales register with charges and dimension values. Header fields cover OU,
 * period, number, date, type, references, party, stores, tax type, payment mode and stock type.
 * Line fields cover serial number, item, test and patient counts and rate, followed by basic, tax,
 * gross, return, cancel, discount, advance and net value columns, remarks, and PROJECT, CLUSTER,
 * CENTER, SUBCENTER and SUBCATEGORY dimensions. It derives from ReportPaginationDTO. Each property
 * stores only what was assigned, so no value column is calculated from another.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    public class SalesRegisterChargesWithDimensionDTO : ReportPaginationDTO
    {
        private string oucode;

        /// <summary>
        /// Most property names are upper case, while Type and ReturnValue are mixed case. C# names
        /// are case sensitive, so each must be written with its own casing.
        /// </summary>
        public string OUCODE
        {
            get { return oucode; }
            set { oucode = value; }
        }

        private string periodcode;

        public string PERIODCODE
        {
            get { return periodcode; }
            set { periodcode = value; }
        }

        private string number;

        public string NUMBER
        {
            get { return number; }
            set { number = value; }
        }

        /// <summary>
        /// DATE is a DateTime and reads DateTime.MinValue when unset.
        /// </summary>
        private DateTime date;

        public DateTime DATE
        {
            get { return date; }
            set { date = value; }
        }

        private string type;

        public string Type
        {
            get { return type; }
            set { type = value; }
        }
        private string refno;

        public string REFNO
        {
            get { return refno; }
            set { refno = value; }
        }
        /// <summary>
        /// REFDATE is a string, not a DateTime, and is stored verbatim with no parsing. Sorting or
        /// comparing on it works on text, not on calendar order.
        /// </summary>
        private string refdate;

        public string REFDATE
        {
            get { return refdate; }
            set { refdate = value; }
        }
        private string partycode;

        public string PARTYCODE
        {
            get { return partycode; }
            set { partycode = value; }
        }
        private string partyname;

        public string PARTYNAME
        {
            get { return partyname; }
            set { partyname = value; }
        }
        private string partybranchcode;

        public string PARTYBRANCHCODE
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }
        private string partyrefno;

        public string PARTYREFNO
        {
            get { return partyrefno; }
            set { partyrefno = value; }
        }
        /// <summary>
        /// PARTYREFDATE is also a plain string and is handled the same way as REFDATE.
        /// </summary>
        private string partyrefdate;

        public string PARTYREFDATE
        {
            get { return partyrefdate; }
            set { partyrefdate = value; }
        }
        /// <summary>
        /// STORECODE and TOSTORECODE are separate strings; either may be null.
        /// </summary>
        private string storecode;

        public string STORECODE
        {
            get { return storecode; }
            set { storecode = value; }
        }
        private string tostorecode;

        public string TOSTORECODE
        {
            get { return tostorecode; }
            set { tostorecode = value; }
        }
        private string taxtype;

        public string TAXTYPE
        {
            get { return taxtype; }
            set { taxtype = value; }
        }
        private string paymentmode;

        public string PAYMENTMODE
        {
            get { return paymentmode; }
            set { paymentmode = value; }
        }
        private string stocktype;

        public string STOCKTYPE
        {
            get { return stocktype; }
            set { stocktype = value; }
        }
        /// <summary>
        /// SLNO is an int with no uniqueness or ordering check in this class.
        /// </summary>
        private int slno;

        public int SLNO
        {
            get { return slno; }
            set { slno = value; }
        }
        private string itemcode;

        public string ITEMCODE
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;

        public string ITEMNAME
        {
            get { return itemname; }
            set { itemname = value; }
        }
        /// <summary>
        /// NOOFTEST and NOOFPATIENT are decimals, so fractional counts are not rejected here.
        /// </summary>
        private decimal nooftest;

        public decimal NOOFTEST
        {
            get { return nooftest; }
            set { nooftest = value; }
        }
        private decimal noofpatient;

        public decimal NOOFPATIENT
        {
            get { return noofpatient; }
            set { noofpatient = value; }
        }
        /// <summary>
        /// RATE is not multiplied into BASICVALUE. RATE 200 with NOOFTEST 3 leaves BASICVALUE at
        /// zero unless the caller assigns 600.
        /// </summary>
        private decimal rate;

        public decimal RATE
        {
            get { return rate; }
            set { rate = value; }
        }
        private decimal basicvalue;

        public decimal BASICVALUE
        {
            get { return basicvalue; }
            set { basicvalue = value; }
        }
        /// <summary>
        /// SALSGST, SALCGST, SALIGST and SALGSTCESS are independent tax amounts with no stored
        /// percent and no link to BASICVALUE.
        /// </summary>
        private decimal salsgst;

        public decimal SALSGST
        {
            get { return salsgst; }
            set { salsgst = value; }
        }
        private decimal salcgst;

        public decimal SALCGST
        {
            get { return salcgst; }
            set { salcgst = value; }
        }
        private decimal saligst;

        public decimal SALIGST
        {
            get { return saligst; }
            set { saligst = value; }
        }
        private decimal salgstcess;
        public decimal SALGSTCESS
        {
            get { return salgstcess; }
            set { salgstcess = value; }
        }
        /// <summary>
        /// GROSSVALUE, ReturnValue, CANCEL, DISCOUNT, ADVANCEAMOUNT and NETVALUE are held
        /// separately. NETVALUE is whatever was assigned, not gross minus the deductions.
        /// </summary>
        private decimal grossvalue;

        public decimal GROSSVALUE
        {
            get { return grossvalue; }
            set { grossvalue = value; }
        }
        private decimal returnvalue;

        public decimal ReturnValue
        {
            get { return returnvalue; }
            set { returnvalue = value; }
        }
        private decimal cancel;

        public decimal CANCEL
        {
            get { return cancel; }
            set { cancel = value; }
        }
        private decimal discount;

        public decimal DISCOUNT
        {
            get { return discount; }
            set { discount = value; }
        }
        private decimal advanceamount;

        public decimal ADVANCEAMOUNT
        {
            get { return advanceamount; }
            set { advanceamount = value; }
        }
        private decimal netvalue;

        public decimal NETVALUE
        {
            get { return netvalue; }
            set { netvalue = value; }
        }
        /// <summary>
        /// ADVANCEACCOUNTID is an int that defaults to zero when unset.
        /// </summary>
        private int advanceaccountid;

        public int ADVANCEACCOUNTID
        {
            get { return advanceaccountid; }
            set { advanceaccountid = value; }
        }
        /// <summary>
        /// PAYMENTTERMSREMARKS and ITEMREMARKS are free text, null until assigned.
        /// </summary>
        private string paymenttermsremarks;

        public string PAYMENTTERMSREMARKS
        {
            get { return paymenttermsremarks; }
            set { paymenttermsremarks = value; }
        }
        private string itemremarks;

        public string ITEMREMARKS
        {
            get { return itemremarks; }
            set { itemremarks = value; }
        }
        /// <summary>
        /// The five dimension properties are plain strings, each null until set, with no check
        /// against any list of allowed values.
        /// </summary>
        private string project;

        public string PROJECT
        {
            get { return project; }
            set { project = value; }
        }
        private string cluster;

        public string CLUSTER
        {
            get { return cluster; }
            set { cluster = value; }
        }
        private string center;

        public string CENTER
        {
            get { return center; }
            set { center = value; }
        }
        private string subcenter;

        public string SUBCENTER
        {
            get { return subcenter; }
            set { subcenter = value; }
        }

        private string subcategory;

        public string SUBCATEGORY
        {
            get { return subcategory; }
            set { subcategory = value; }
        }
    }
}

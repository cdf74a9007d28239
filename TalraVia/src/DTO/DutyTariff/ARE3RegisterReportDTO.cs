/*
 * Carries one row of the ARE3 register report as a mutable property bag: each public property
 * reads and writes its own private backing field with no validation, conversion or side effect.
 * The class derives from ReportPaginationDTO, so a row can be passed wherever that base type is
 * expected. Nothing is computed here. Every value must be assigned by the caller, and any property
 * left unset keeps its type's default.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.DutyTariff
{
    public class ARE3RegisterReportDTO : ReportPaginationDTO
    {
        #region Property

        /// <summary>
        /// ExciseRegisterLastNo is an int that reads 0 until assigned, and the setter accepts any
        /// int, negative values included.
        /// </summary>
        private int exciseregisterlastno;
        public int ExciseRegisterLastNo
        {
            get { return exciseregisterlastno; }
            set { exciseregisterlastno = value; }
        }



        private string documentnumber;
        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }



        /// <summary>
        /// DocumentDate is a non-nullable DateTime, so a row whose document date was never assigned
        /// reads as DateTime.MinValue rather than null, and code that shows or filters by this date
        /// sees that value.
        /// </summary>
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



        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }



        private string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }



        private string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }



        private string productdescription;
        public string ProductDescription
        {
            get { return productdescription; }
            set { productdescription = value; }
        }



        /// <summary>
        /// The quantity and the four money-style decimals below have no range or sign check. An
        /// unset one reads as 0m, so a zero here cannot be told apart from a value that was never
        /// assigned.
        /// </summary>
        private decimal transactionquantity;
        public decimal TransactionQuantity
        {
            get { return transactionquantity; }
            set { transactionquantity = value; }
        }



        private decimal itembasicvalue;
        public decimal ItemBasicValue
        {
            get { return itembasicvalue; }
            set { itembasicvalue = value; }
        }



        private decimal bedamount;
        public decimal BEDAmount
        {
            get { return bedamount; }
            set { bedamount = value; }
        }



        private decimal cessamount;
        public decimal CessAmount
        {
            get { return cessamount; }
            set { cessamount = value; }
        }



        private decimal hedamount;
        public decimal HEDAmount
        {
            get { return hedamount; }
            set { hedamount = value; }
        }



        private string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }



        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }



        private string ct3number;
        public string CT3Number
        {
            get { return ct3number; }
            set { ct3number = value; }
        }



        /// <summary>
        /// RewareHousingDate, like DocumentDate, cannot hold null, and an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime rewarehousingdate;
        public DateTime RewareHousingDate
        {
            get { return rewarehousingdate; }
            set { rewarehousingdate = value; }
        }
        #endregion
    }
}

/*
 * Holds one row of a lot listing: lot id and number, stock ledger number and date, item and
 * item-category details, product code, the serial-number strings and a row SNo. It derives from
 * ReportPaginationDTO, so each row also carries whatever that base type declares. Every property
 * is a direct get/set over a private field with no checks. Unset values read as null, 0 or
 * DateTime.MinValue.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
   public class JPCWiseLotReportDTO : ReportPaginationDTO
    {
       /// <summary>
       /// SNo is a string rather than a number, so ordering rows by it as text puts "10" before
       /// "2".
       /// </summary>
       public string SNo
       {
           get { return sno; }
           set { sno = value; }
       }
       public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }
        public string LotNumber
        {
            get { return lotnumber; }
            set { lotnumber = value; }
        }
      
        public string StockLedgerNumber
        {
            get { return stockledgernumber; }
            set { stockledgernumber = value; }
        }
        public DateTime StockLedgerDate
        {
            get { return stockledgerdate; }
            set { stockledgerdate = value; } 
        }
        public string Remarks
        {
            get { return remarks;  }
            set { remarks = value; }
        }
        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        /// <summary>
        /// ItemCategoryId is kept alongside ItemCategoryCode and ItemCategoryName with no lookup
        /// between them, so each one must be assigned separately.
        /// </summary>
        public int ItemCategoryId
        {
            get { return itemcategoryid; }
            set { itemcategoryid = value; }
        }
        public string ItemCategoryCode
        {
            get { return itemcategorycode; }
            set { itemcategorycode = value; }
        }
        public string ItemCategoryName
        {
            get { return itemcategoryname; }
            set { itemcategoryname = value; }
        }
        public string KRM
        {
            get { return krm; }
            set { krm = value; }
        }
       public string ProductCode
        {
            get { return productcode; }
            set { productcode = value; }
        }
        public string DGSetSlNo
        {
            get { return dgsetslno; }
            set { dgsetslno = value; }
        }
        public string CPNLSlNo
        {
            get { return cpnlslno; }
            set { cpnlslno = value; }
        }
       private string sno;
       private int lotid;
       private string lotnumber;
       private string stockledgernumber;
       private DateTime stockledgerdate;
       private string remarks;
       private string itemcode;
       private string itemname;
       private int itemcategoryid;
       private string itemcategorycode;
       private string itemcategoryname;
       private string krm;
       private string cpnlslno;
       private string productcode;
       private string dgsetslno;
    }
}

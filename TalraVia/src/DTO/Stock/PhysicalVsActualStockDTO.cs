/*
 * Holds one row comparing physically counted good stock with recorded good stock for an operating
 * unit, store, item and SKU. The row also holds transaction and calculated quantities, posted and
 * physical values with their differences, a last physical date, a document number and a separate
 * Id, Code and Name. Every property is a direct get/set over a private field, so none of the
 * differences or values is derived inside the class. The class derives from ReportPaginationDTO.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class PhysicalVsActualStockDTO: ReportPaginationDTO
    {
        /// <summary>
        /// The ids ouid, storeid, itemid and skuid default to 0, and no relation between them is
        /// checked.
        /// </summary>
        private int ouid;
        private int storeid;
        private int itemid;
        private int skuid;
        private string storecode;
        private string storename;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        /// <summary>
        /// The physical and recorded good quantities are stored apart and never compared here.
        /// </summary>
        private decimal physicalstockgoodquantity;
        private decimal stockgoodquantity;
        private decimal transactionquantity;
        /// <summary>
        /// difference and differencevalue are assigned, not computed. For example, with
        /// PhysicalStockGoodQuantity 40 and StockGoodQuantity 45, Difference stays 0 until it is
        /// set, and the class fixes no sign convention.
        /// </summary>
        private decimal difference;
        private decimal stockpostedvalue;
        private decimal physicalstockvalue;
        /// <summary>
        /// id, code and name form a separate triple, apart from the store, item and SKU fields.
        /// Which entity they describe is left to the code that fills them.
        /// </summary>
        private int id;
        private string code;
        private string name;
        private string documentnumber;
        /// <summary>
        /// lastphysicaldate reads DateTime.MinValue until it is set, since DateTime cannot be null.
        /// </summary>
        private DateTime lastphysicaldate;
        private decimal transactionvalue;
        private decimal differencevalue;
        /// <summary>
        /// calculatedquantity is not computed from TransactionQuantity or the good quantities. It
        /// holds only what was assigned.
        /// </summary>
        private decimal calculatedquantity;
        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Code
        {
            get { return this.code; }
            set { this.code = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        public string ItemCode
        {
            get { return this.itemcode; }
            set { this.itemcode = value; }
        }

        public string ItemName
        {
            get { return this.itemname; }
            set { this.itemname = value; }
        }

        public string SKUCode
        {
            get { return this.skucode; }
            set { this.skucode = value; }
        }

        public string SKUName
        {
            get { return this.skuname; }
            set { this.skuname = value; }
        }


        public string StoreCode
        {
            get { return this.storecode; }
            set { this.storecode = value; }
        }

        public string StoreName
        {
            get { return this.storename; }
            set { this.storename = value; }
        }
        public int OUId
        {
            get { return this.ouid; }
            set { this.ouid = value; }
        }

        public int StoreId
        {
            get { return this.storeid; }
            set { this.storeid = value; }
        }

        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
        }

        public int SKUId
        {
            get { return this.skuid; }
            set { this.skuid = value; }
        }

        public decimal PhysicalStockGoodQuantity
        {
            get { return this.physicalstockgoodquantity; }
            set { this.physicalstockgoodquantity = value; }
        }

        public decimal StockGoodQuantity
        {
            get { return this.stockgoodquantity; }
            set { this.stockgoodquantity = value; }
        }

        public decimal Difference
        {
            get { return this.difference; }
            set { this.difference = value; }
        }

        /// <summary>
        /// PhysicalStockValue and StockPostedValue are independent of the quantities. No rate is
        /// applied here.
        /// </summary>
        public decimal PhysicalStockValue
        {
            get { return this.physicalstockvalue; }
            set { this.physicalstockvalue = value; }
        }

        public decimal StockPostedValue
        {
            get { return this.stockpostedvalue; }
            set { this.stockpostedvalue = value; }
        }

        public decimal DifferenceValue
        {
            get { return this.differencevalue; }
            set { this.differencevalue = value; }
        }

        public decimal TransactionQuantity
        {
            get { return this.transactionquantity; }
            set { this.transactionquantity = value; }
        }

        public decimal TransactionValue
        {
            get { return this.transactionvalue; }
            set { this.transactionvalue = value; }
        }

        /// <summary>
        /// CalculatedQuantity returns the stored field as is. Reading it before any set gives 0.
        /// </summary>
        public decimal CalculatedQuantity
        {
            get { return this.calculatedquantity; }
            set { this.calculatedquantity = value; }
        }

        public DateTime LastPhysicalDate
        {
            get { return this.lastphysicaldate; }
            set { this.lastphysicaldate = value; }
        }

        /// <summary>
        /// DocumentNumber is free text and stays null until it is set.
        /// </summary>
        public string DocumentNumber
        {
            get { return this.documentnumber; }
            set { this.documentnumber = value; }
        }
    }
}

/*
 * Forms one row of a material usage cost report. The row combines an indent, a document with its
 * number and dates, a production number and date, the from and to stores, a product and its SKU
 * with quantity, rate and cost, and an item and its SKU with good quantity, rate and material
 * cost. It also carries two totals. The class derives from ReportPaginationDTO, so each row also
 * carries whatever members that base declares. All members here are plain get/set pairs, and no
 * cost is computed inside the class.
 */
using Evrenia.DevadminDAL.DTO.Base;
using System;
using System.Xml.Serialization;

namespace TalraVia.DTO.Production
{
    /// <summary>
    /// Because of the inheritance, a row can be passed anywhere a ReportPaginationDTO is expected.
    /// </summary>
    public class ProductionMaterialUsageCost : ReportPaginationDTO
    {
        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }
     
        /// <summary>
        /// The row holds two separate id pairs, ProductId with ProductSkuId and ItemId with SkuId.
        /// The class does not link them, and all four ints start at 0 because none has an
        /// initializer.
        /// </summary>
        public int ProductId
        {
            get { return productid; }
            set { productid = value; }
        }



        public int ProductSkuId
        {
            get { return productskuid; }
            set { productskuid = value; }
        }



        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }



        public int SkuId
        {
            get { return skuid; }
            set { skuid = value; }
        }
      
        /// <summary>
        /// AllocationName, Description and the other strings start null, and the class neither
        /// trims nor validates them.
        /// </summary>
        public string AllocationName
        {
            get { return allocationname; }
            set { allocationname = value; }
        }



        public string Description
        {
            get { return description; }
            set { description = value; }
        }



        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }



        /// <summary>
        /// DocumentDate, IndentDate and ProductionDate are DateTime structs, so each reads
        /// DateTime.MinValue until it is set.
        /// </summary>
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }



        public string IndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }



        public DateTime IndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }



        public string ProductCode
        {
            get { return productcode; }
            set { productcode = value; }
        }



        public string ProductName
        {
            get { return productname; }
            set { productname = value; }
        }



        public string ProductSKUCode
        {
            get { return productskucode; }
            set { productskucode = value; }
        }



        public string ProductSkuName
        {
            get { return productskuname; }
            set { productskuname = value; }
        }



        /// <summary>
        /// IndentQty is stored on its own and is not compared with ProductQty or GoodQuantity.
        /// </summary>
        public decimal IndentQty
        {
            get { return indentqty; }
            set { indentqty = value; }
        }



        public DateTime ProductionDate
        {
            get { return productiondate; }
            set { productiondate = value; }
        }



        public string ProdcutionNumber
        {
            get { return prodcutionnumber; }
            set { prodcutionnumber = value; }
        }



        public string FromStore
        {
            get { return fromstore; }
            set { fromstore = value; }
        }



        public string ToStore
        {
            get { return tostore; }
            set { tostore = value; }
        }



        /// <summary>
        /// ProductQty, ProductRate and ProductCost are three stored values with no computation
        /// between them. For example, quantity 10 at rate 2.50 leaves ProductCost at 0 until a
        /// caller stores 25.00.
        /// </summary>
        public decimal ProductQty
        {
            get { return productqty; }
            set { productqty = value; }
        }



        public decimal ProductRate
        {
            get { return productrate; }
            set { productrate = value; }
        }



        public decimal ProductCost
        {
            get { return productcost; }
            set { productcost = value; }
        }



        /// <summary>
        /// SlNo is a short, so it is limited to -32768 through 32767.
        /// </summary>
        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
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



        public string SkuCode
        {
            get { return skucode; }
            set { skucode = value; }
        }



        public string SkuName
        {
            get { return skuname; }
            set { skuname = value; }
        }



        /// <summary>
        /// MaterialCost likewise is not derived from GoodQuantity × Rate. A good quantity of 4 at
        /// rate 3 keeps MaterialCost at whatever was assigned, 0 by default.
        /// </summary>
        public decimal GoodQuantity
        {
            get { return goodquantity; }
            set { goodquantity = value; }
        }



        public decimal Rate
        {
            get { return rate; }
            set { rate = value; }
        }



        public decimal MaterialCost
        {
            get { return materialcost; }
            set { materialcost = value; }
        }


        /// <summary>
        /// The two totals start at 0 and are not summed by the class. Adding or changing rows
        /// leaves them untouched until a caller assigns them.
        /// </summary>
        public decimal TotalProductCost
        {
            get
            {
                return totalproductcost;
            }
            set
            {
                totalproductcost = value;
            }
        }

        public decimal TotalMaterialCost
        {
            get
            {
                return totalmaterialcost;
            }
            set
            {
                totalmaterialcost = value;
            }
        }
        private string allocationname;
        private string description;
        private string documentnumber;
        private DateTime documentdate;
        private string indentnumber;
        private DateTime indentdate;
        private string productcode;
        private string productname;
        private string productskucode;
        private string productskuname;
        private decimal indentqty;
        private DateTime productiondate;
        private string prodcutionnumber;
        private string fromstore;
        private string tostore;
        private decimal productqty;
        private decimal productrate;
        private decimal productcost;
        private short slno;
        private string itemcode;
        private string itemname;
        private string skucode;
        private string skuname;
        private decimal goodquantity;
        private decimal rate;
        private decimal materialcost;
        private int productid;
        private int productskuid;
        private int itemid;
        private int skuid;
        private int indentid;       
    
        /// <summary>
        /// These two fields have no access modifier, so they are private. Their "=0" initializer
        /// matches the decimal default.
        /// </summary>
        decimal totalproductcost=0;
        decimal totalmaterialcost=0;
    }
}

/*
 * Holds one detail line of a heat: the item, its stock unit, its SKU and a quantity, plus HeatId
 * and HeatNumber pointing back to the owning HeatDTO. Every property is a plain get/set with no
 * checks, so callers get back exactly what was assigned.
 */
namespace TalraVia.DTO.Heat
{
    public class HeatDetailDTO
    {
        #region Properties

        private int heatdetailid;

        public int HeatDetailId
        {
            get { return heatdetailid; }
            set { heatdetailid = value; }
        }

        private int heatid;

        public int HeatId
        {
            get { return heatid; }
            set { heatid = value; }
        }

        private string heatnumber;

        public string HeatNumber
        {
            get { return heatnumber; }
            set { heatnumber = value; }
        }

        /// <summary>
        /// HeatDetailSlNo is a short that defaults to 0, and nothing here numbers rows or checks
        /// for duplicate serial numbers within a heat.
        /// </summary>
        private short heatdetailslno;

        public short HeatDetailSlNo
        {
            get { return heatdetailslno; }
            set { heatdetailslno = value; }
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

        private string itemstockuomname;

        public string ItemStockUOMName
        {
            get { return itemstockuomname; }
            set { itemstockuomname = value; }
        }

        private int itemstockuomid;

        public int ItemStockUOMId
        {
            get { return itemstockuomid; }
            set { itemstockuomid = value; }
        }

        /// <summary>
        /// ItemLastPurchaseRate is backed by an int, so it holds whole numbers only. Assigning from
        /// a decimal or double needs an explicit cast, which truncates toward zero and turns 12.75
        /// into 12.
        /// </summary>
        private int itelastpurchaserate;

        public int ItemLastPurchaseRate
        {
            get { return itelastpurchaserate; }
            set { itelastpurchaserate = value; }
        }

        private int skuid;

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private string skuname;

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        private string skucode;

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        /// <summary>
        /// The quantity is a double, unlike the decimal quantities in the indent DTOs, so
        /// converting between them can pick up binary rounding.
        /// </summary>
        private double heatdetailquantity;

        public double HeatDetailQuantity
        {
            get { return heatdetailquantity; }
            set { heatdetailquantity = value; }
        }

        #endregion

    }
}

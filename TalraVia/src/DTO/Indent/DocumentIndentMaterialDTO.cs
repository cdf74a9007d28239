/*
 * Holds one material line of an indent as plain get/set properties over private fields, with no
 * logic, validation or calculation. The row ties to its indent and indent detail through IndentId
 * and IndentDetailId. It carries the process and the process-for item it belongs to, the material
 * item with its SKU count and colour, several quantity figures with their unit of measure, and
 * stock data. Nothing here derives one quantity from another, so whatever code fills the object
 * must keep RequiredQuantity, TotalQuantity, NetQuantity, AdjustQuantity and FinalQuantity
 * consistent.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// No field has an initializer, so a new instance holds 0 in every numeric field and null in
    /// every String field until a caller sets them.
    /// </summary>
    public class DocumentIndentMaterialDTO
    {
        private int indentmaterialid;
        public int IndentMaterialId
        {
            get { return indentmaterialid; }
            set { indentmaterialid = value; }
        }
        /// <summary>
        /// Together with IndentId below, this identifies the indent detail row and the indent that
        /// own this material row; the class does not check that the two agree.
        /// </summary>
        private int indentdetailid;
        public int IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }
        private int indentid;
        public int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }
        /// <summary>
        /// A short, so serial numbers above 32767 cannot be stored; assigning a larger int needs an
        /// explicit cast, which wraps the value.
        /// </summary>
        private short slno;
        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        private int processid;
        public int ProcessId
        {
            get { return processid; }
            set { processid = value; }
        }
        private String processcode;
        public String ProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }
        private String processname;
        public String ProcessName
        {
            get { return processname; }
            set { processname = value; }
        }
        /// <summary>
        /// A byte, so only 0 to 255 fit; the meaning of each level is not defined in this class.
        /// </summary>
        private byte level;
        public byte Level
        {
            get { return level; }
            set { level = value; }
        }
        private int processforitemid;
        public int ProcessForItemId
        {
            get { return processforitemid; }
            set { processforitemid = value; }
        }
        private String processforitemcode;
        public String ProcessForItemCode
        {
            get { return processforitemcode; }
            set { processforitemcode = value; }
        }
        private String processforitemname;
        public String ProcessForItemName
        {
            get { return processforitemname; }
            set { processforitemname = value; }
        }
        /// <summary>
        /// A Double, unlike the lowercase double used for the material quantities further down;
        /// both are the same System.Double type.
        /// </summary>
        private Double processforqty;
        public Double ProcessForQty
        {
            get { return processforqty; }
            set { processforqty = value; }
        }

        /// <summary>
        /// A second serial number, separate from SlNo above, kept as its own short field; the class
        /// does not link the two.
        /// </summary>
        private short materialslno;
        public short MaterialSlNo
        {
            get { return materialslno; }
            set { materialslno = value; }
        }
        private int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private String itemcode;
        public String ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        private String itemname;
        public String ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
        /// <summary>
        /// A raw byte code with no enum attached, so callers compare numeric values directly.
        /// </summary>
        private byte indentmaterialtype;
        public byte IndentMaterialType
        {
            get { return indentmaterialtype; }
            set { indentmaterialtype = value; }
        }
        /// <summary>
        /// The SKU id, code and name are stored next to separate count and colour pairs
        /// (SKUCountId/Name, SKUColorId/Name); each id and its name are set independently.
        /// </summary>
        private int skuid;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }
        private String skucode;
        public String SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }
        private String skuname;
        public String SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }
        private int skucountid;
        public int SKUCountId
        {
            get { return skucountid; }
            set { skucountid = value; }
        }
        private String skucountname;
        public String SKUCountName
        {
            get { return skucountname; }
            set { skucountname = value; }
        }
        private int skucolorid;
        public int SKUColorId
        {
            get { return skucolorid; }
            set { skucolorid = value; }
        }
        private String skucolorname;
        public String SKUColorName
        {
            get { return skucolorname; }
            set { skucolorname = value; }
        }
        /// <summary>
        /// The quantity figures from here on are independent doubles; for example, setting
        /// WastePercentage to 5 leaves NetQuantity unchanged, because no property recalculates
        /// another.
        /// </summary>
        private double requiredquantity;
        public double RequiredQuantity
        {
            get { return requiredquantity; }
            set { requiredquantity = value; }
        }
        private double materialrequiredper;
        public double MaterialRequiredPer
        {
            get { return materialrequiredper; }
            set { materialrequiredper = value; }
        }
        private double totalquantity;
        public double TotalQuantity
        {
            get { return totalquantity; }
            set { totalquantity = value; }
        }
        private double wastepercentage;
        public double WastePercentage
        {
            get { return wastepercentage; }
            set { wastepercentage = value; }
        }
        private double netquantity;
        public double NetQuantity
        {
            get { return netquantity; }
            set { netquantity = value; }
        }
        private int uomid;
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }
        private String uomcode;
        public String UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        private String uomname;
        public String UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }
        /// <summary>
        /// The number of decimals for the unit is stored only; none of the double quantities in
        /// this class are rounded to it.
        /// </summary>
        private int uomnoofdecimal;
        public int UOMNoOfDecimal
        {
            get { return uomnoofdecimal; }
            set { uomnoofdecimal = value; }
        }
        private String remarks;
        public String Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }
        /// <summary>
        /// Ends, AdjustQuantity and FinalQuantity are further doubles that are stored as given,
        /// with no link to the quantities above.
        /// </summary>
        private double ends;
        public double Ends
        {
            get { return ends; }
            set { ends = value; }
        }
        private double adjustquantity;
        public double AdjustQuantity
        {
            get { return adjustquantity; }
            set { adjustquantity = value; }
        }
        private double finalquantity;
        public double FinalQuantity
        {
            get { return finalquantity; }
            set { finalquantity = value; }
        }
        /// <summary>
        /// Another raw byte code, stored without interpretation.
        /// </summary>
        private byte typeofdata;
        public byte TypeOfData
        {
            get { return typeofdata; }
            set { typeofdata = value; }
        }
        /// <summary>
        /// The bin number is free text and stays null unless a caller sets it.
        /// </summary>
        private String itemstockbinnumber;
        public String ItemStockBinNumber
        {
            get { return itemstockbinnumber; }
            set { itemstockbinnumber = value; }
        }
        /// <summary>
        /// The stock figure on hand is a plain double; it is not compared with any required
        /// quantity here.
        /// </summary>
        private double currentstock;
        public double CurrentStock
        {
            get { return currentstock; }
            set { currentstock = value; }
        }
    }
}

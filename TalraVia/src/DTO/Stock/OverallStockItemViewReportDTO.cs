/*
 * Holds one flat row of stock for an item and SKU, as data passed between layers. The row includes
 * the SKU's attributes: material group, style, color, size, process, brand, grading texts,
 * dimensions and weights, count and five further decimals. It also carries the store, a quantity
 * with its unit, and the lot and pack it sits in, each with its own good quantity. Every property
 * is a direct get/set over a private field, so no attribute, code and name are checked for
 * consistency and no quantity is derived from another. The class derives from ReportPaginationDTO.
 */
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.Stock
{
    public class OverallStockItemViewReportDTO : ReportPaginationDTO
    {
        /// <summary>
        /// Backing fields start at their defaults until set: 0 for the int, short, byte and decimal
        /// fields and null for the strings.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        private int skuid;
        private string skucode;
        private string skuname;
        /// <summary>
        /// isbatchstock is a string rather than a bool, so any text, or null, is accepted. Code
        /// that reads it must compare the text itself.
        /// </summary>
        private string isbatchstock;
        /// <summary>
        /// Each id, code and name triple is stored as three unrelated fields; this covers material
        /// group, color, process, brand and count. Changing an id never updates its code or name.
        /// </summary>
        private int materialgroupid;
        private string materialgroupcode;
        private string materialgroupname;
        private int styleid;
        private int colorid;
        private string colorcode;
        private string colorname;
        /// <summary>
        /// sizeid, slno and sizevalue are set separately. SizeValue is text and is not parsed into
        /// a number.
        /// </summary>
        private int sizeid;
        /// <summary>
        /// slno is a short, so it holds -32768 to 32767. Assigning a larger int needs a cast, which
        /// wraps in an unchecked context; for example, 40000 becomes -25536.
        /// </summary>
        private short slno;
        private string sizevalue;
        private int processid;
        private string processcode;
        private string processname;
        private int itembrandid;
        private string itembrandcode;
        private string itembrandname;
        private string pricepoint;
        private string grade;
        private string season;
        private string specs;
        /// <summary>
        /// The measures from reed through netweight are bare decimals. No unit is recorded or
        /// enforced, and negative values are accepted.
        /// </summary>
        private decimal reed;
        private decimal pick;
        private decimal ends;
        private decimal width;
        private decimal height;
        private decimal skulength;
        private decimal skuweight;
        private decimal thickness;
        private decimal netweight;
        private int countid;
        private string countcode;
        private string countname;
        private decimal d1;
        private decimal d2;
        private decimal d3;
        private decimal d4;
        private decimal d5;
        /// <summary>
        /// storeid and quantity describe the store-level line. They are stored apart from the lot
        /// and pack figures that follow.
        /// </summary>
        private int storeid;
        private string storecode;
        private decimal quantity;
        private string uomcode;
        private string uomname;
        private int lotid;
        private string lotnumber;
        /// <summary>
        /// LotGoodQuantity and PackGoodQuantity are not derived from Quantity or from each other.
        /// For example, setting Quantity to 50 leaves both at 0 until they are assigned.
        /// </summary>
        private decimal lotgoodquantity;
        private int packnumberid;
        private string packnumber;
        /// <summary>
        /// packstatus is a byte, holding 0 to 255. Assigning an int needs a cast, and in an
        /// unchecked context 256 wraps to 0.
        /// </summary>
        private byte packstatus;
        private decimal packgoodquantity;

        public int ItemId
        {
            get { return this.itemid; }
            set { this.itemid = value; }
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

        public int SKUId
        {
            get { return this.skuid; }
            set { this.skuid = value; }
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

        /// <summary>
        /// The getter returns the raw text. No true or false conversion happens here.
        /// </summary>
        public string IsBatchStock
        {
            get { return this.isbatchstock; }
            set { this.isbatchstock = value; }
        }

        public int MaterialGroupId
        {
            get { return this.materialgroupid; }
            set { this.materialgroupid = value; }
        }

        public string MaterialGroupCode
        {
            get { return this.materialgroupcode; }
            set { this.materialgroupcode = value; }
        }

        public string MaterialGroupName
        {
            get { return this.materialgroupname; }
            set { this.materialgroupname = value; }
        }

        public int StyleId
        {
            get { return this.styleid; }
            set { this.styleid = value; }
        }

        public int ColorId
        {
            get { return this.colorid; }
            set { this.colorid = value; }
        }

        public string ColorCode
        {
            get { return this.colorcode; }
            set { this.colorcode = value; }
        }

        public string ColorName
        {
            get { return this.colorname; }
            set { this.colorname = value; }
        }

        /// <summary>
        /// SIZeId is exposed under exactly this spelling. Code that refers to it by name, for
        /// example through reflection, must use it as written.
        /// </summary>
        public int SIZeId
        {
            get { return this.sizeid; }
            set { this.sizeid = value; }
        }

        /// <summary>
        /// SlNo returns the stored short with no ordering or uniqueness rule across rows.
        /// </summary>
        public short SlNo
        {
            get { return this.slno; }
            set { this.slno = value; }
        }

        public string SizeValue
        {
            get { return this.sizevalue; }
            set { this.sizevalue = value; }
        }

        public int ProcessId
        {
            get { return this.processid; }
            set { this.processid = value; }
        }

        public string ProcessCode
        {
            get { return this.processcode; }
            set { this.processcode = value; }
        }

        public string ProcessName
        {
            get { return this.processname; }
            set { this.processname = value; }
        }

        public int ItemBrandId
        {
            get { return this.itembrandid; }
            set { this.itembrandid = value; }
        }

        public string ItemBrandCode
        {
            get { return this.itembrandcode; }
            set { this.itembrandcode = value; }
        }

        public string ItemBrandName
        {
            get { return this.itembrandname; }
            set { this.itembrandname = value; }
        }

        public string PricePoint
        {
            get { return this.pricepoint; }
            set { this.pricepoint = value; }
        }

        public string Grade
        {
            get { return this.grade; }
            set { this.grade = value; }
        }

        public string Season
        {
            get { return this.season; }
            set { this.season = value; }
        }

        public string Specs
        {
            get { return this.specs; }
            set { this.specs = value; }
        }

        public decimal Reed
        {
            get { return this.reed; }
            set { this.reed = value; }
        }

        public decimal Pick
        {
            get { return this.pick; }
            set { this.pick = value; }
        }

        public decimal Ends
        {
            get { return this.ends; }
            set { this.ends = value; }
        }

        public decimal Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        public decimal Height
        {
            get { return this.height; }
            set { this.height = value; }
        }

        public decimal SKULength
        {
            get { return this.skulength; }
            set { this.skulength = value; }
        }

        public decimal SKUWeight
        {
            get { return this.skuweight; }
            set { this.skuweight = value; }
        }

        public decimal Thickness
        {
            get { return this.thickness; }
            set { this.thickness = value; }
        }

        public decimal NetWeight
        {
            get { return this.netweight; }
            set { this.netweight = value; }
        }

        public int CountId
        {
            get { return this.countid; }
            set { this.countid = value; }
        }

        public string CountCode
        {
            get { return this.countcode; }
            set { this.countcode = value; }
        }

        public string CountName
        {
            get { return this.countname; }
            set { this.countname = value; }
        }

        public decimal D1
        {
            get { return this.d1; }
            set { this.d1 = value; }
        }

        public decimal D2
        {
            get { return this.d2; }
            set { this.d2 = value; }
        }

        public decimal D3
        {
            get { return this.d3; }
            set { this.d3 = value; }
        }

        public decimal D4
        {
            get { return this.d4; }
            set { this.d4 = value; }
        }

        public decimal D5
        {
            get { return this.d5; }
            set { this.d5 = value; }
        }

        public int StoreId
        {
            get { return this.storeid; }
            set { this.storeid = value; }
        }

        public string StoreCode
        {
            get { return this.storecode; }
            set { this.storecode = value; }
        }

        public decimal Quantity
        {
            get { return this.quantity; }
            set { this.quantity = value; }
        }

        public string UOMCode
        {
            get { return this.uomcode; }
            set { this.uomcode = value; }
        }

        public string UOMName
        {
            get { return this.uomname; }
            set { this.uomname = value; }
        }

        public int LotId
        {
            get { return this.lotid; }
            set { this.lotid = value; }
        }

        public string LotNumber
        {
            get { return this.lotnumber; }
            set { this.lotnumber = value; }
        }

        public decimal LotGoodQuantity
        {
            get { return this.lotgoodquantity; }
            set { this.lotgoodquantity = value; }
        }

        public int PackNumberId
        {
            get { return this.packnumberid; }
            set { this.packnumberid = value; }
        }

        /// <summary>
        /// This property is named Packnumber with a lower-case n, a different identifier from the
        /// PackNumber on other DTOs in this namespace.
        /// </summary>
        public string Packnumber
        {
            get { return this.packnumber; }
            set { this.packnumber = value; }
        }

        /// <summary>
        /// PackStatus returns the stored byte. No set of allowed values is checked.
        /// </summary>
        public byte PackStatus
        {
            get { return this.packstatus; }
            set { this.packstatus = value; }
        }

        public decimal PackGoodQuantity
        {
            get { return this.packgoodquantity; }
            set { this.packgoodquantity = value; }
        }
    }
}

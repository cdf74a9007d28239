/*
 * Describes one produced item line as plain get/set properties over private fields. The line holds
 * a serial number and type byte, the identity of the item, SKU and unit of measure, four double
 * quantities (good, rejected, rework, other), a weight, a pack quantity, a stock-post type, six
 * "Alloted" ids, two batch flags and a list of PackDetailDTO. ProductionDetailId links the line to
 * a production detail. The field defaults give a new line these values: most foreign ids -1, batch
 * flags 1, and an empty pack list.
 */
using System.Collections.Generic;
using TalraVia.DTO.Pack;

namespace TalraVia.DTO.Production
{
    public class ProductionItemsDTO
    {
        public int ProductionItemsId
        {
            get { return productionitemsid; }
            set { productionitemsid = value; }
        }

        public int ProductionDetailId
        {
            get { return productiondetailid; }
            set { productiondetailid = value; }
        }

        /// <summary>
        /// ProductionItemsSlNo is a short, so it holds values from -32768 to 32767.
        /// </summary>
        public short ProductionItemsSlNo
        {
            get { return productionitemsslno; }
            set { productionitemsslno = value; }
        }

        /// <summary>
        /// ProductionItemsType and ProductionItemsStockPostType are bytes, so they range from 0 to
        /// 255. Both start at 0 and are stored without interpretation.
        /// </summary>
        public byte ProductionItemsType
        {
            get { return productionitemstype; }
            set { productionitemstype = value; }
        }

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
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

        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        /// <summary>
        /// The four quantity properties are separate doubles, and the class keeps no total. A
        /// caller that needs one sums them: good 95 + rejected 3 + rework 2 + other 0 gives 100.
        /// Because they are double, fractions such as 0.1 are not held exactly.
        /// </summary>
        public double ProductionItemsGoodQuantity
        {
            get { return productionitemsgoodquantity; }
            set { productionitemsgoodquantity = value; }
        }

        public double ProductionItemsRejectedQuantity
        {
            get { return productionitemsrejectedquantity; }
            set { productionitemsrejectedquantity = value; }
        }

        public double ProductionItemsReworkQuantity
        {
            get { return productionitemsreworkquantity; }
            set { productionitemsreworkquantity = value; }
        }

        public double ProductionItemsOtherQuantity
        {
            get { return productionitemsotherquantity; }
            set { productionitemsotherquantity = value; }
        }

        public double Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        /// <summary>
        /// Pack quantity is a short with a maximum of 32767. An unchecked cast from a larger int
        /// wraps, so (short)40000 is stored as -25536.
        /// </summary>
        public short ProductionItemsPackQuantity
        {
            get { return productionitemspackquantity; }
            set { productionitemspackquantity = value; }
        }

        public byte ProductionItemsStockPostType
        {
            get { return productionitemsstockposttype; }
            set { productionitemsstockposttype = value; }
        }

        /// <summary>
        /// The six Alloted ids are set independently and all start at -1. Nothing checks that they
        /// are filled together.
        /// </summary>
        public int AllotedBizTransactionTypeId
        {
            get { return allotedbiztransactiontypeid; }
            set { allotedbiztransactiontypeid = value; }
        }

        public int AllotedBizTransactionClassId
        {
            get { return allotedbiztransactionclassid; }
            set { allotedbiztransactionclassid = value; }
        }

        public int AllotedHeaderTypeId
        {
            get { return allotedheadertypeid; }
            set { allotedheadertypeid = value; }
        }

        public int AllotedHeaderObjectId
        {
            get { return allotedheaderobjectid; }
            set { allotedheaderobjectid = value; }
        }

        public int AllotedObjectTypeId
        {
            get { return allotedobjecttypeid; }
            set { allotedobjecttypeid = value; }
        }

        public int AllotedObjectId
        {
            get { return allotedobjectid; }
            set { allotedobjectid = value; }
        }

        /// <summary>
        /// The setter stores the list reference it receives, so changes made through either
        /// reference show in both. Assigning null makes the getter return null instead of the empty
        /// list created with the object.
        /// </summary>
        public List<PackDetailDTO> PackDetailArray
        {
            get { return packdetaildto; }
            set { packdetaildto = value; }
        }

        /// <summary>
        /// IsBatchStock and IsUniqueBatch are byte flags that start at 1, not 0, so a new line
        /// reports 1 for both until a caller sets otherwise.
        /// </summary>
        public byte IsBatchStock
        {
            get { return isbatchstock; }
            set { isbatchstock = value; }
        }



        public byte IsUniqueBatch
        {
            get { return isuniquebatch; }
            set { isuniquebatch = value; }
        }
        private int productionitemsid;
        private short productionitemsslno;
        private byte productionitemstype;
        private string itemcode;
        private string itemname;
        private string skuname;
        private string skucode;
        private string uomcode;
        private string uomname;
        private double productionitemsgoodquantity;
        private double productionitemsrejectedquantity;
        private double productionitemsreworkquantity;
        private double productionitemsotherquantity;
        private double weight;
        private byte productionitemsstockposttype;
        /// <summary>
        /// ProductionDetailId, ItemId, SKUId, UOMId and every Alloted id start at -1.
        /// ProductionItemsId has no initializer, so a fresh line reports 0 for its own id and -1
        /// for these.
        /// </summary>
        private int productiondetailid = -1;
        private int itemid = -1;
        private int skuid = -1;
        private int uomid = -1;
        private short productionitemspackquantity = 0;
        private int allotedbiztransactiontypeid = -1;
        private int allotedbiztransactionclassid = -1;
        private int allotedheadertypeid = -1;
        private int allotedheaderobjectid = -1;
        private int allotedobjecttypeid = -1;
        private int allotedobjectid = -1;

        /// <summary>
        /// A field with no access modifier is private. It is created once per instance, so no two
        /// item lines share a pack list unless a caller assigns the same one to both.
        /// </summary>
        List<PackDetailDTO> packdetaildto = new List<PackDetailDTO>();

        private byte isbatchstock= 1;
        private byte isuniquebatch=1;
    }
}

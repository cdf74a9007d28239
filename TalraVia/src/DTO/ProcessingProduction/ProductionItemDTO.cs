/*
 * Holds one item line of a processing production, with its item, SKU and unit of measure identity,
 * its quantities and weight, six Alloted* ids, and a child list of ProductionMaterialDTO. It sits
 * in ProcessingProductionDTO.ProductionItemArray and links back by ProcessingProductionId, but
 * that link is a plain int the caller sets. Ids start at -1, numeric quantities at 0, and strings
 * at null. No property is derived from another.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.DTO.ProcessingProduction
{
    /// <summary>
    /// A class, so the same item object placed in two lists is shared, and edits through one list
    /// show in the other.
    /// </summary>
    public class ProductionItemDTO
    {
        private int productionitemid;
        public int ProductionItemId
        {
            get { return productionitemid; }
            set { productionitemid = value; }
        }

        /// <summary>
        /// Starts at -1, and adding the item to a header's list does not change it. The parent id
        /// must be assigned explicitly to point at a ProcessingProductionDTO.
        /// </summary>
        private int processingproductionid = -1;
        public int ProcessingProductionId
        {
            get { return processingproductionid; }
            set { processingproductionid = value; }
        }

        /// <summary>
        /// Unlike the header's date, this field has no DateTime.UtcNow initializer. It stays at
        /// DateTime.MinValue unless copied from the header or set directly.
        /// </summary>
        private DateTime processingproductionprocessingproductiondate;
        public DateTime ProcessingProductionProcessingProductionDate
        {
            get { return processingproductionprocessingproductiondate; }
            set { processingproductionprocessingproductiondate = value; }
        }

        private int jobcarddetailid = -1;
        public int JobCardDetailId
        {
            get { return jobcarddetailid; }
            set { jobcarddetailid = value; }
        }

        /// <summary>
        /// A short serial number, ranging from -32768 to 32767. The class does not renumber items
        /// when the list changes.
        /// </summary>
        private short productionitemslno;
        public short ProductionItemSlNo
        {
            get { return productionitemslno; }
            set { productionitemslno = value; }
        }

        private int itemid = -1;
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

        private int skuid = -1;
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

        private int skucolorid = -1;
        public int SKUColorId
        {
            get { return skucolorid; }
            set { skucolorid = value; }
        }

        private string skucolorname;
        public string SKUColorName
        {
            get { return skucolorname; }
            set { skucolorname = value; }
        }

        private int skucountid = -1;
        public int SKUCountId
        {
            get { return skucountid; }
            set { skucountid = value; }
        }

        private string skucountname;
        public string SKUCountName
        {
            get { return skucountname; }
            set { skucountname = value; }
        }

        private int uomid = -1;
        public int UOMId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        private string uomcode;
        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        private string uomname;
        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        /// <summary>
        /// Pack quantity, input quantity, output quantity and total weight are four independent
        /// doubles. None is computed from the others or from the material rows in
        /// ProductionMaterialArray.
        /// </summary>
        private double productionitempackquantity;
        public double ProductionItemPackQuantity
        {
            get { return productionitempackquantity; }
            set { productionitempackquantity = value; }
        }

        private double productioniteminputquantity;
        public double ProductionItemInputQuantity
        {
            get { return productioniteminputquantity; }
            set { productioniteminputquantity = value; }
        }

        private double productionitemoutputquantity;
        public double ProductionItemOutputQuantity
        {
            get { return productionitemoutputquantity; }
            set { productionitemoutputquantity = value; }
        }

        private double productionitemtotalweight;
        public double ProductionItemTotalWeight
        {
            get { return productionitemtotalweight; }
            set { productionitemtotalweight = value; }
        }

        /// <summary>
        /// Starts empty, so a fresh item never returns null here. The setter keeps the caller's
        /// list reference itself, not a copy.
        /// </summary>
        private List<ProductionMaterialDTO> productionmaterial = new List<ProductionMaterialDTO>();
        public List<ProductionMaterialDTO> ProductionMaterialArray
        {
            get { return productionmaterial; }
            set { productionmaterial = value; }
        }

        /// <summary>
        /// These six ids start at -1, with the same names and defaults as in ProcessGroupDetailDTO
        /// and ProductionMaterialDTO.
        /// </summary>
        private int allotedbiztransactiontypeid = -1;
        public int AllotedBizTransactionTypeId
        {
            get { return allotedbiztransactiontypeid; }
            set { allotedbiztransactiontypeid = value; }
        }

        private int allotedbiztransactionclassid = -1;
        public int AllotedBizTransactionClassId
        {
            get { return allotedbiztransactionclassid; }
            set { allotedbiztransactionclassid = value; }
        }

        private int allotedheadertypeid = -1;
        public int AllotedHeaderTypeId
        {
            get { return allotedheadertypeid; }
            set { allotedheadertypeid = value; }
        }

        private int allotedheaderobjectid = -1;
        public int AllotedHeaderObjectId
        {
            get { return allotedheaderobjectid; }
            set { allotedheaderobjectid = value; }
        }

        private int allotedobjecttypeid = -1;
        public int AllotedObjectTypeId
        {
            get { return allotedobjecttypeid; }
            set { allotedobjecttypeid = value; }
        }

        private int allotedobjectid = -1;
        public int AllotedObjectId
        {
            get { return allotedobjectid; }
            set { allotedobjectid = value; }
        }
    }
}

/*
 * Holds one material line of an indent as get/set properties over private fields, with no base
 * class and no logic, so each getter returns the last stored value or the field's initializer. It
 * repeats identifying values from its parent detail and indent (detail id, indent id, number,
 * date, transaction type) next to item, SKU, unit, count, color and allotment references, so a
 * line carries them without its parent, but nothing keeps those copies in step with the parent
 * objects. Quantities are Double except one Temp value that is decimal, and none is computed from
 * another here. Most reference ids start at -1, and the last four quantity properties are virtual.
 */
using System;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Base;

namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// Has no base class, unlike IndentDTO, so it carries none of FinalRootFrame's members.
    /// </summary>
    public class IndentMaterialDTO
    {

        #region Common Characteristics

        /// <summary>
        /// The line's own id and its parent detail and indent ids start at 0, whereas the process,
        /// item, SKU, unit and allotment ids start at -1; an unset check must use the value that
        /// matches the field.
        /// </summary>
        private Int32 indentmaterialid = 0;

        public Int32 IndentMaterialId
        {
            get { return indentmaterialid; }
            set { indentmaterialid = value; }
        }

        private Int32 indentdetailid = 0;

        public Int32 IndentDetailId
        {
            get { return indentdetailid; }
            set { indentdetailid = value; }
        }

        /// <summary>
        /// Backs IndentDetailIndentId; the short field name differs from the property name, so
        /// search for the property to find its uses.
        /// </summary>
        private Int32 indentid = 0;

        public Int32 IndentDetailIndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }

        private Int32 indentdetailindentbiztransactiontypeid = -1;

        public Int32 IndentDetailIndentBizTransactionTypeId
        {
            get { return indentdetailindentbiztransactiontypeid; }
            set { indentdetailindentbiztransactiontypeid = value; }
        }

        /// <summary>
        /// Backs IndentDetailIndentIndentNumber and starts as null; it is a copy with no link to
        /// the indent it names.
        /// </summary>
        private String indentnumber;

        public String IndentDetailIndentIndentNumber
        {
            get { return indentnumber; }
            set { indentnumber = value; }
        }

        /// <summary>
        /// Has no initializer, so it starts at DateTime.MinValue, whereas IndentDTO's indent date
        /// starts at the construction time; code copying between the two must set this value
        /// explicitly.
        /// </summary>
        private DateTime indentdate;

        public DateTime IndentDetailIndentIndentDate
        {
            get { return indentdate; }
            set { indentdate = value; }
        }

        /// <summary>
        /// Int32 with no initializer, so it starts at 0 rather than -1.
        /// </summary>
        private Int32 indentdetailmmdetailid;

        public Int32 IndentDetailMMDetailId
        {
            get { return indentdetailmmdetailid; }
            set { indentdetailmmdetailid = value; }
        }

        /// <summary>
        /// These MMDetail name and number strings start as null and are not tied to
        /// IndentDetailMMDetailId; changing the id leaves them unchanged.
        /// </summary>
        private String indentdetailmmdetailitemname;

        public String IndentDetailMMDetailItemName
        {
            get { return indentdetailmmdetailitemname; }
            set { indentdetailmmdetailitemname = value; }
        }

        private String indentdetailmmdetaildocumentnumber;

        public String IndentDetailMMDetailDocumentNumber
        {
            get { return indentdetailmmdetaildocumentnumber; }
            set { indentdetailmmdetaildocumentnumber = value; }
        }

        private String indentdetailmmdetaildocumentpartyname;

        public String IndentDetailMMDetailDocumentPartyName
        {
            get { return indentdetailmmdetaildocumentpartyname; }
            set { indentdetailmmdetaildocumentpartyname = value; }
        }

        private String indentdetailmmdetaildocumentmerchandisername;

        public String IndentDetailMMDetailDocumentMerchandiserName
        {
            get { return indentdetailmmdetaildocumentmerchandisername; }
            set { indentdetailmmdetaildocumentmerchandisername = value; }
        }

        /// <summary>
        /// IndentMaterialSlNo and IndentMaterialMaterialSlNo further down are separate Int16
        /// fields, each capped at 32,767; setting one does not change the other.
        /// </summary>
        private Int16 indentmaterialslno = 0;

        public Int16 IndentMaterialSlNo
        {
            get { return indentmaterialslno; }
            set { indentmaterialslno = value; }
        }

        private Int32 processid = -1;

        public Int32 ProcessId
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
        /// A Byte starting at 0, so levels range from 0 to 255; nothing here checks that a level
        /// fits with any other line.
        /// </summary>
        private Byte indentmateriallevel;

        public Byte IndentMaterialLevel
        {
            get { return indentmateriallevel; }
            set { indentmateriallevel = value; }
        }

        private Int32 processforitemid = -1;

        public Int32 ProcessForItemId
        {
            get { return processforitemid; }
            set { processforitemid = value; }
        }

        /// <summary>
        /// ProcessForItemCode and ProcessForItemName are backed by pricessforitemcode and
        /// pricessforitemname, so the field names do not match the property names.
        /// </summary>
        private String pricessforitemcode;

        public String ProcessForItemCode
        {
            get { return pricessforitemcode; }
            set { pricessforitemcode = value; }
        }

        private String pricessforitemname;

        public String ProcessForItemName
        {
            get { return pricessforitemname; }
            set { pricessforitemname = value; }
        }

        /// <summary>
        /// Double with no initializer, so it starts at 0; it is not tied to any quantity below.
        /// </summary>
        private Double indentmaterialprocessforqty;

        public Double IndentMaterialProcessForQty
        {
            get { return indentmaterialprocessforqty; }
            set { indentmaterialprocessforqty = value; }
        }

        private Int16 indentmaterialmaterialslno;

        public Int16 IndentMaterialMaterialSlNo
        {
            get { return indentmaterialmaterialslno; }
            set { indentmaterialmaterialslno = value; }
        }

        private Int32 itemid = -1;

        public Int32 ItemId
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
        /// The SKU count and color ids are stored separately from CountId and ColorId below; the
        /// class never copies one pair into the other.
        /// </summary>
        private Int32 skuid = -1;

        public Int32 SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private String skuname;

        public String SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        private Int32 skucountid = -1;

        public Int32 SKUCountId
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

        private Int32 skucolorid = -1;

        public Int32 SKUColorId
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
        /// RequiredQuantity, MaterialRequiredPer, TotalQuantity, WastePercentage and NetQuantity
        /// all start at 0 and are independent fields. No setter recalculates the others, so code
        /// that changes one must update any dependent figure itself.
        /// </summary>
        private Double indentmaterialrequiredquantity = 0;

        public Double IndentMaterialRequiredQuantity
        {
            get { return indentmaterialrequiredquantity; }
            set { indentmaterialrequiredquantity = value; }
        }

        private Double indentmaterialmaterialrequiredper = 0;

        public Double IndentMaterialMaterialRequiredPer
        {
            get { return indentmaterialmaterialrequiredper; }
            set { indentmaterialmaterialrequiredper = value; }
        }

        private Double indentmaterialtotalquantity = 0;

        public Double IndentMaterialTotalQuantity
        {
            get { return indentmaterialtotalquantity; }
            set { indentmaterialtotalquantity = value; }
        }

        private Double indentmaterialwastepercentage = 0;

        public Double IndentMaterialWastePercentage
        {
            get { return indentmaterialwastepercentage; }
            set { indentmaterialwastepercentage = value; }
        }

        private Double indentmaterialnetquantity = 0;

        public Double IndentMaterialNetQuantity
        {
            get { return indentmaterialnetquantity; }
            set { indentmaterialnetquantity = value; }
        }

        /// <summary>
        /// UOMId starts at -1 while UOMCode and UOMName start as null; they change only when each
        /// one is set.
        /// </summary>
        private Int32 uomid = -1;

        public Int32 UOMId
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

        private Int32 countid = -1;

        public Int32 CountId
        {
            get { return countid; }
            set { countid = value; }
        }

        private String countname;

        public String CountName
        {
            get { return countname; }
            set { countname = value; }
        }

        private Int32 colorid = -1;

        public Int32 ColorId
        {
            get { return colorid; }
            set { colorid = value; }
        }

        private String colorname;

        public String ColorName
        {
            get { return colorname; }
            set { colorname = value; }
        }

        /// <summary>
        /// Starts as an empty string, so unlike the other strings in this class it is non-null on a
        /// fresh instance.
        /// </summary>
        private String indentmaterialremarks = "";

        public String IndentMaterialRemarks
        {
            get { return indentmaterialremarks; }
            set { indentmaterialremarks = value; }
        }

        /// <summary>
        /// Ends, AdjustQuantity and FinalQuantity start at 0 and are stored independently;
        /// FinalQuantity is not derived from NetQuantity or AdjustQuantity here.
        /// </summary>
        private Double indentmaterialends = 0;

        public Double IndentMaterialEnds
        {
            get { return indentmaterialends; }
            set { indentmaterialends = value; }
        }

        private Double indentmaterialadjustquantity = 0;

        public Double IndentMaterialAdjustQuantity
        {
            get { return indentmaterialadjustquantity; }
            set { indentmaterialadjustquantity = value; }
        }

        private Double indentmaterialfinalquantity = 0;

        public Double IndentMaterialFinalQuantity
        {
            get { return indentmaterialfinalquantity; }
            set { indentmaterialfinalquantity = value; }
        }

        /// <summary>
        /// Starts at -1, like the other reference ids, and is stored without reference to
        /// ProcessId.
        /// </summary>
        private Int32 processgroupid = -1;

        public Int32 ProcessGroupId
        {
            get { return processgroupid; }
            set { processgroupid = value; }
        }

        /// <summary>
        /// The six Alloted* ids all start at -1 and are separate fields; nothing here requires them
        /// to be set together or consistently.
        /// </summary>
        private Int32 allotedbiztransactiontypeid = -1;

        public Int32 AllotedBizTransactionTypeId
        {
            get { return allotedbiztransactiontypeid; }
            set { allotedbiztransactiontypeid = value; }
        }

        private Int32 allotedbiztransactionclassid = -1;

        public Int32 AllotedBizTransactionClassId
        {
            get { return allotedbiztransactionclassid; }
            set { allotedbiztransactionclassid = value; }
        }

        private Int32 allotedheadertypeid = -1;

        public Int32 AllotedHeaderTypeId
        {
            get { return allotedheadertypeid; }
            set { allotedheadertypeid = value; }
        }

        private Int32 allotedheaderobjectid = -1;

        public Int32 AllotedHeaderObjectId
        {
            get { return allotedheaderobjectid; }
            set { allotedheaderobjectid = value; }
        }

        private Int32 allotedobjectid = -1;

        public Int32 AllotedObjectId
        {
            get { return allotedobjectid; }
            set { allotedobjectid = value; }
        }

        private Int32 allotedobjecttypeid = -1;

        public Int32 AllotedObjectTypeId
        {
            get { return allotedobjecttypeid; }
            set { allotedobjecttypeid = value; }
        }

        /// <summary>
        /// The property is declared with the keyword byte and the field with the type name Byte;
        /// both name System.Byte, so no conversion takes place.
        /// </summary>
        private Byte indentmaterialtype = 0;

        public byte IndentMaterialType
        {
            get { return indentmaterialtype; }
            set { indentmaterialtype = value; }
        }

        /// <summary>
        /// Byte starting at 0, independent of IndentMaterialType above.
        /// </summary>
        private Byte indentmaterialtypeofdata = 0;

        public Byte IndentMaterialTypeOfData
        {
            get { return indentmaterialtypeofdata; }
            set { indentmaterialtypeofdata = value; }
        }

        /// <summary>
        /// Byte starting at 0; any value from 0 to 255 can be stored.
        /// </summary>
        private Byte allotedforprocessordespatch = 0;

        public Byte AllotedForProcessOrDespatch
        {
            get { return allotedforprocessordespatch; }
            set { allotedforprocessordespatch = value; }
        }

        /// <summary>
        /// The only decimal in the class, while IndentMaterialMaterialRequiredPer is Double. Moving
        /// a value between the two needs an explicit cast, and a Double that is NaN, infinite or
        /// beyond about 7.9e28 throws OverflowException when cast to decimal.
        /// </summary>
        private decimal tempindentmaterialmaterialrequiredper = 0;

        public decimal TempIndentMaterialMaterialRequiredPer
        {
            get { return tempindentmaterialmaterialrequiredper; }
            set { tempindentmaterialmaterialrequiredper = value; }
        }

        /// <summary>
        /// This property and the three quantity properties after it are virtual, so a derived class
        /// can override their get and set; the earlier properties are not virtual and cannot be
        /// overridden. Without an override, each one simply returns its field, which starts at 0.
        /// </summary>
        private double indentmaterialrejectedquantity;

        public virtual double IndentMaterialRejectedQuantity
        {
            get { return indentmaterialrejectedquantity; }
            set { indentmaterialrejectedquantity = value; }
        }

        private double indentmaterialreworkquantity;

        public virtual double IndentMaterialReworkQuantity
        {
            get { return indentmaterialreworkquantity; }
            set { indentmaterialreworkquantity = value; }
        }

        private double indentmaterialotherquantity;

        public virtual double IndentMaterialOtherQuantity
        {
            get { return indentmaterialotherquantity; }
            set { indentmaterialotherquantity = value; }
        }

        private double indentmaterialstockquantity;

        public virtual double IndentMaterialStockQuantity
        {
            get { return indentmaterialstockquantity; }
            set { indentmaterialstockquantity = value; }
        }
        #endregion

    }
}

/*
 * Holds one BOM line as a mutable object whose public properties each read and write a private
 * backing field directly, with no validation, conversion or computation. Most referenced entities
 * appear as an id plus separate code and name strings. Nothing links those three, so callers must
 * fill and refresh them together. Nested parameter rows live in a BOMDetailParameterDTO list that
 * each instance creates empty. Most id fields start at -1, but BOMDetailLineId, BOMDetailBOMId,
 * BOMDetailBOMBOMProductionItemId and StockUomId start at 0, as every other value field does.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.BOM;



namespace TalraVia.DTO.BOM
{
   /// <summary>
   /// Only the implicit parameterless constructor exists. A new instance therefore has null
   /// strings, zero numbers, DateTime.MinValue dates, an empty parameter list and -1 in each
   /// initialized id. Code that builds it by setting only some properties leaves the rest at these
   /// values.
   /// </summary>
   public class BOMDetailDTO
    {
        //BOMDetailDTO

        String bomdetailiotypename;
        /// <summary>
        /// The text form is kept apart from the byte BOMDetailIOType further down. Setting one does
        /// not change the other, so a caller that updates the code must also update this name.
        /// </summary>
        public string BOMDetailIOTypeName
        {
            get { return  bomdetailiotypename; }
            set { bomdetailiotypename = value; }
        }

        String bomdetailmakeorbuyname;
        /// <summary>
        /// Same split as above: the byte BOMDetailMakeOrBuy holds the code and this string holds
        /// its name, with no link between them.
        /// </summary>
        public string BOMDetailMakeOrBuyName
        {
            get { return  bomdetailmakeorbuyname; }
            set { bomdetailmakeorbuyname = value; }
        }



        /// <summary>
        /// There is no initializer, so this starts at 0 rather than the -1 used by most ids here.
        /// By this value alone, a new instance cannot be told apart from one explicitly given id 0.
        /// </summary>
        int bomdetaillineid;
        public int BOMDetailLineId
        {
            get { return bomdetaillineid; }
            set { bomdetaillineid = value; }
        }

        /// <summary>
        /// Also starts at 0, like BOMDetailLineId.
        /// </summary>
        int bomdetailbomid;
        public int BOMDetailBOMId
        {
            get { return bomdetailbomid; }
            set { bomdetailbomid = value; }
        }
       

        /// <summary>
        /// The id, code and name of the production item are three independent fields. Assigning a
        /// new id leaves the previous item's code and name in place until they are set too.
        /// </summary>
        int bomdetailbombomproductionitemid;
        public int BOMDetailBOMBOMProductionItemId
        {
            get { return bomdetailbombomproductionitemid; }
            set { bomdetailbombomproductionitemid = value; }
        }

        string bomdetailbombomproductionitemcode;
        public string BOMDetailBOMBOMProductionItemCode
        {
            get { return bomdetailbombomproductionitemcode; }
            set { bomdetailbombomproductionitemcode = value; }
        }

        string bomdetailbombomproductionitemname;
        public string BOMDetailBOMBOMProductionItemName
        {
            get { return bomdetailbombomproductionitemname;  }
            set { bomdetailbombomproductionitemname = value; }
        }

        /// <summary>
        /// A short, so serial numbers range from -32768 to 32767. Assigning an int such as 40000
        /// needs an explicit cast, which in an unchecked context wraps it to -25536.
        /// </summary>
        short bomdetailslno;
        public short BOMDetailSlNo
        {
            get { return bomdetailslno; }
            set { bomdetailslno = value; }
        }

        string bomdetailproductionstage;
        public string BOMDetailProductionStage
        {
            get { return bomdetailproductionstage; }
            set { bomdetailproductionstage = value; }
        }

        /// <summary>
        /// Starts at -1 instead of 0. The same initializer recurs on most later id fields, so -1 is
        /// what any of them reads until a caller assigns a value.
        /// </summary>
        int productionprocessid=-1;
        public int BOMDetailProductionProcessId
        {
            get { return productionprocessid; }
            set { productionprocessid = value; }
        }
        string productionprocesscode;
        public string BOMDetailProductionProcessCode
        {
            get { return productionprocesscode; }
            set { productionprocesscode = value; }
        }
        string productionprocessname;
        public string BOMDetailProductionProcessName
        {
            get { return productionprocessname; }
            set { productionprocessname = value; }
        }

        /// <summary>
        /// Byte-typed codes such as this one accept any value from 0 to 255. The class defines no
        /// named constants and checks nothing, so the meaning and valid range are set by the code
        /// that writes them.
        /// </summary>
        byte bomdetailmaterialtype;
        public byte BOMDetailMaterialType
        {
            get { return bomdetailmaterialtype; }
            set { bomdetailmaterialtype = value; }
        }

        byte bomdetailincludeexcludetype;
        public byte BOMDetailIncludeExcludeType
        {
            get { return bomdetailincludeexcludetype; }
            set { bomdetailincludeexcludetype = value; }
        }
        
        /// <summary>
        /// Starts at -1, so an instance built without an item reads -1 here while BOMDetailItemCode
        /// and BOMDetailItemName are null.
        /// </summary>
        int itemid = -1;
        public int BOMDetailItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }

        string itemcode;
        public string BOMDetailItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        string itmename;
        public string BOMDetailItemName
        {
            get { return itmename; }
            set { itmename = value; }
        }

        byte itemtollerancetype;
        public byte BOMDetailItemTolleranceType
        {
            get { return itemtollerancetype; }
            set { itemtollerancetype = value; }
        }
        /// <summary>
        /// Stored independently of BOMDetailItemTolleranceType. Negative, zero or NaN values are
        /// kept exactly as assigned.
        /// </summary>
        double itemtollerancevalue;
        public double BOMDetailItemTolleranceValue
        {
            get { return itemtollerancevalue; }
            set { itemtollerancevalue = value; }
        }

        /// <summary>
        /// Named like a yes/no value but typed as a byte, so any value from 0 to 255 is stored as
        /// given. The same holds for ItemIsSKUTrackingapplicable and BOMDetailIschangeable.
        /// </summary>
        byte itemisfreeapplicable;
        public byte BOMDetailItemIsFreeApplicable
        {
            get { return itemisfreeapplicable; }
            set { itemisfreeapplicable = value; }
        }

        byte itemisskutrackingapplicable;
        public byte ItemIsSKUTrackingapplicable
        {
            get { return itemisskutrackingapplicable; }
            set { itemisskutrackingapplicable = value; }
        }

        /// <summary>
        /// SubItemId starts at -1 like BOMDetailItemId, and the two are unrelated fields. Nothing
        /// requires a sub item to be set when an item is.
        /// </summary>
        int subitemid = -1;
        public int SubItemId
        {
            get { return subitemid; }
            set { subitemid = value; }
        }

        string subitemcode;
        public string SubItemCode
        {
            get { return subitemcode; }
            set { subitemcode = value; }
        }

        string subitemname;
        public string SubItemName
        {
            get { return subitemname; }
            set { subitemname = value; }
        }

        /// <summary>
        /// This process id, code and name triple is separate from the production-process triple
        /// above, and each has its own -1 default. Neither is copied into the other.
        /// </summary>
        int processid = -1;
        public int BOMDetailProcessId
        {
            get { return processid; }
            set { processid = value; }
        }

        string processcode;
        public string BOMDetailProcessCode
        {
            get { return processcode; }
            set { processcode = value; }
        }

        string processname;
        public string BOMDetailProcessName
        {
            get { return processname; }
            set { processname = value; }
        }

        double bomdetailquantity;
        public double BOMDetailQuantity
        {
            get { return bomdetailquantity; }
            set { bomdetailquantity = value; }
        }

        /// <summary>
        /// No member derives BOMDetailQuantity from this percentage or the reverse. Both keep
        /// whatever the caller last assigned.
        /// </summary>
        double bomdetailpercentage;
        public double BOMDetailPercentage
        {
            get { return bomdetailpercentage; }
            set { bomdetailpercentage = value; }
        }

        int bomdetailuomid = -1;
        public int BOMDetailUOMId
        {

            get { return bomdetailuomid; }
            set { bomdetailuomid = value; }
        }

        string bomdetailuomcode;
        public string BOMDetailUOMCode
        {

            get { return bomdetailuomcode; }
            set { bomdetailuomcode = value; }
        }

        string bomdetailuomname;
        public string BOMDetailUOMName
        {

            get { return bomdetailuomname; }
            set { bomdetailuomname = value; }
        }

        byte bomdetailischangeable;
        public byte BOMDetailIschangeable
        {
            get { return bomdetailischangeable; }
            set { bomdetailischangeable = value; }
        }

        /// <summary>
        /// Starts at -1. This value, BOMDetailLevel, BOMDetailLevelCode and PreviousParentBOMLineId
        /// are stored independently, and nothing here keeps them consistent with each other.
        /// </summary>
        int parentbomdetaillineid = -1;
        public int ParentBOMLineLineId
        {
            get { return parentbomdetaillineid; }
            set { parentbomdetaillineid = value; }
        }

        /// <summary>
        /// A byte, so level values run from 0 to 255. Assigning 256 through an unchecked cast
        /// stores 0.
        /// </summary>
        byte bomdetaillevel;
        public byte BOMDetailLevel
        {
            get { return bomdetaillevel; }
            set { bomdetaillevel = value; }
        }

        string bomdetailproductionstep;
        public string BOMDetailProductionStep
        {
            get { return bomdetailproductionstep; }
            set { bomdetailproductionstep = value; }
        }

        byte bomdetailiotype;
        public byte BOMDetailIOType
        {
            get { return bomdetailiotype; }
            set { bomdetailiotype = value; }
        }

        byte bomdetailmakeorbuy;
        public byte BOMDetailMakeOrBuy
        {
            get { return bomdetailmakeorbuy; }
            set { bomdetailmakeorbuy = value; }
        }

        /// <summary>
        /// The SKU id starts at -1 and, like the other triples, leaves SKUCode and SKUName
        /// untouched when changed.
        /// </summary>
        int skuid = -1;
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        string skucode;
        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        string skuname;
        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        byte bomdetailcalculationtype;
        public byte BOMDetailCalculationType
        {
            get { return bomdetailcalculationtype; }
            set { bomdetailcalculationtype = value; }
        }

        /// <summary>
        /// Both formula ids start at -1. The class stores only the ids and evaluates no formula, so
        /// BOMDetailPerProductionQuantity is never filled from them here.
        /// </summary>
        int bomdetailunitquantityformulaid = -1;
        public int BOMDetailUnitQuantityFormulaId
        {
            get { return bomdetailunitquantityformulaid; }
            set { bomdetailunitquantityformulaid = value; }
        }

        int bomdetailperproductionquantityformulaid = -1;
        public int  BOMDetailPerProductionQuantityFormulaId
        {
            get { return bomdetailperproductionquantityformulaid; }
            set { bomdetailperproductionquantityformulaid = value; }
        }
        double bomdetailperproductionquantity;
        public double BOMDetailPerProductionQuantity
        {
            get { return bomdetailperproductionquantity; }
            set { bomdetailperproductionquantity = value; }
        }

        int productionuomid = -1;
        public int ProductionUOMId
        {
            get { return productionuomid; }
            set { productionuomid = value; }
        }

        string productionuomcode;
        public string ProductionUOMCode
        {
            get { return productionuomcode; }
            set { productionuomcode = value; }
        }

        string productionuomname;
        public string ProductionUOMName
        {
            get { return productionuomname; }
            set { productionuomname = value; }
        }

        /// <summary>
        /// A double, while BOMDetailORequiredProductionQuantity further down is a decimal, so
        /// moving a value between them needs an explicit cast. Double sums such as 0.1 + 0.2 give
        /// 0.30000000000000004, where decimal gives exactly 0.3.
        /// </summary>
        double bomdetailrequiredproductionquantity;
        public double BOMDetailRequiredProductionQuantity
        {
            get { return bomdetailrequiredproductionquantity; }
            set { bomdetailrequiredproductionquantity = value; }
        }

        /// <summary>
        /// The calculated, net, adjust and final quantities are plain stored doubles. None is
        /// computed from BOMDetailWastePercentage or from another here, so the code filling them
        /// must keep the chain consistent itself.
        /// </summary>
        double bomdetailcalculatedquantity;
        public double BOMDetailCalculatedQuantity
        {
            get { return bomdetailcalculatedquantity; }
            set { bomdetailcalculatedquantity = value; }
        }

        double bomdetailwastepercentage;
        public double BOMDetailWastePercentage
        {
            get { return bomdetailwastepercentage; }
            set { bomdetailwastepercentage = value; }
        }

        double bomdetailnetquantity;
        public double BOMDetailNetQuantity
        {
            get { return bomdetailnetquantity; }
            set { bomdetailnetquantity = value; }
        }

        double bomdetailadjustquantity;
        public double BOMDetailAdjustQuantity
        {
            get { return bomdetailadjustquantity; }
            set { bomdetailadjustquantity = value; }
        }

        double bomdetailfinalquantity;
        public double BOMDetailFinalQuantity
        {
            get { return bomdetailfinalquantity; }
            set { bomdetailfinalquantity = value; }
        }

        /// <summary>
        /// The issued quantity is not compared with BOMDetailFinalQuantity or StockQuantity, so an
        /// issued value above either is stored without complaint.
        /// </summary>
        double bomdetailissuedquantity;
        public double BOMDetailIssuedQuantity
        {
            get { return bomdetailissuedquantity; }
            set { bomdetailissuedquantity = value; }
        }

        double stockquantity;
        public double StockQuantity
        {
            get { return stockquantity; }
            set { stockquantity = value; }
        }

        int parametersetid = -1;
        public int ParameterSetId
        {
            get { return parametersetid; }
            set { parametersetid = value; }
        }

        string parametersetcode;
        public string ParameterSetCode
        {
            get { return parametersetcode; }
            set { parametersetcode = value; }
        }

        string parametersetname;
        public string ParameterSetName
        {
            get { return parametersetname; }
            set { parametersetname = value; }
        }

        int categoryid = -1;
        public int CategoryId
        {
            get { return categoryid; }
            set { categoryid = value; }
        }

        string categorycode;
        public string CategoryCode
        {
            get { return categorycode; }
            set { categorycode = value; }
        }

        string categoryname;
        public string CategoryName
        {
            get { return categoryname; }
            set { categoryname = value; }
        }

        int subcategoryid = -1;
        public int SubCategoryId
        {
            get { return subcategoryid; }
            set { subcategoryid = value; }
        }

        string subcategorycode;
        public string SubCategoryCode
        {
            get { return subcategorycode; }
            set { subcategorycode = value; }
        }

        string subcategoryname;
        public string SubCategoryName
        {
            get { return subcategoryname; }
            set { subcategoryname = value; }
        }

        int itemgroupid = -1;
        public int ItemGroupId
        {
            get { return itemgroupid; }
            set { itemgroupid = value; }
        }

        string itemgroupcode;
        public string ItemGroupCode
        {
            get { return itemgroupcode; }
            set { itemgroupcode = value; }
        }

        string itemgroupname;
        public string ItemGroupName
        {
            get { return itemgroupname; }
            set { itemgroupname = value; }
        }

        /// <summary>
        /// Initialized to a new empty list, so each instance has its own list, and the getter
        /// returns null only if a caller has assigned null through the setter. The getter hands out
        /// the same reference, so adding to it changes this object's contents. An assigned list is
        /// shared with the caller rather than copied.
        /// </summary>
        List<BOMDetailParameterDTO> bomdetailparameter = new List<BOMDetailParameterDTO>();
        public List<BOMDetailParameterDTO> BOMDetailParameterArray
        {
            get { return bomdetailparameter; }
            set { bomdetailparameter = value; }
        }

        string bomdetaillevelcode;
        public string BOMDetailLevelCode
        {
            get { return bomdetaillevelcode; }
            set { bomdetaillevelcode = value; }
        }

        byte bomdetaildefaultlocationtype;
        public byte BOMDetailDefaultLocationType
        {
            get { return bomdetaildefaultlocationtype; }
            set { bomdetaildefaultlocationtype = value; }
        }
        /// <summary>
        /// A count held on a single line object. Nothing here sets it from BOMDetailParameterArray
        /// or any other member, so it reads 0 until a caller writes it.
        /// </summary>
        long numberofrecords;
        public long NumberOfRecords
        {
            get { return numberofrecords; }
            set { numberofrecords = value; }
        }

        string texttype;
        public string TextType
        {
            get { return texttype; }
            set { texttype = value; }
        }

        /// <summary>
        /// Decimal counterpart of the double BOMDetailRequiredProductionQuantity. The two are
        /// separate fields, so writing one leaves the other unchanged.
        /// </summary>
        decimal bomdetailorequiredproductionquantity;
        public decimal BOMDetailORequiredProductionQuantity
        {
            get { return bomdetailorequiredproductionquantity; }
            set { bomdetailorequiredproductionquantity = value; }
        }

        /// <summary>
        /// Both dates default to DateTime.MinValue and are not checked against each other, so a
        /// FromDate later than ToDate is stored as given.
        /// </summary>
        DateTime fromdate;
        public DateTime FromDate
        {
            get { return fromdate; }
            set { fromdate = value; }
        }

        DateTime todate;
        public DateTime ToDate
        {
            get { return todate; }
            set { todate = value; }
        }

        string bomversionname;
        public string BOMVersionName
        {
            get { return bomversionname; }
            set { bomversionname = value; }
        }

        /// <summary>
        /// Starts at -1 and is not updated when ParentBOMLineLineId changes. A caller that wants
        /// the old parent here must copy it before assigning the new one.
        /// </summary>
        int previousparentbomlineid = -1;
        public int PreviousParentBOMLineId
        {
            get { return previousparentbomlineid; }
            set { previousparentbomlineid = value; }
        }

        /// <summary>
        /// A decimal, while BOMDetailFinalQuantity is a double. The two are not linked, so setting
        /// one does not carry over or round into the other.
        /// </summary>
        decimal finalqtytopost;
        public decimal FinalQtyToPost
        {
            get { return finalqtytopost; }
            set { finalqtytopost = value; }
        }

        /// <summary>
        /// Typed int, unlike the byte Is-named members above, so it accepts any 32-bit value.
        /// </summary>
        int itemisstockposting;
        public int ItemIsStockPosting
        {
            get { return itemisstockposting; }
            set { itemisstockposting = value; }
        }

        /// <summary>
        /// There is no -1 initializer, unlike the other UOM ids, so a new instance reads 0 here.
        /// </summary>
        int stockuomid;
        public int StockUomId
        {
            get { return stockuomid; }
            set { stockuomid = value; }
        }

        /// <summary>
        /// BOMDetailD1 to BOMDetailD5 each sit beside a BOMDetailDisplayD value and a display unit
        /// id, code and name further down. The class converts nothing between them, so each value
        /// and its display form must be filled separately.
        /// </summary>
        double bomdetaild1;
        public double BOMDetailD1
        {
            get { return bomdetaild1; }
            set { bomdetaild1 = value; }
        }

        double bomdetaild2;
        public double BOMDetailD2
        {
            get { return bomdetaild2; }
            set { bomdetaild2 = value; }
        }

        double bomdetaild3;
        public double BOMDetailD3
        {
            get { return bomdetaild3; }
            set { bomdetaild3 = value; }
        }

        double bomdetaild4;
        public double BOMDetailD4
        {
            get { return bomdetaild4; }
            set { bomdetaild4 = value; }
        }

        double bomdetaild5;
        public double BOMDetailD5
        {
            get { return bomdetaild5; }
            set { bomdetaild5 = value; }
        }

        /// <summary>
        /// Part number, name, particulars and drawing number are free strings with no length or
        /// format check, and each starts null.
        /// </summary>
        string bomdetailpartnumber;
        public string BOMDetailPartNumber
        {
            get { return bomdetailpartnumber; }
            set { bomdetailpartnumber = value; }
        }

        string bomdetailpartname;
        public string BOMDetailPartName
        {
            get { return bomdetailpartname; }
            set { bomdetailpartname = value; }
        }

        string bomdetailparticulars;
        public string BOMDetailParticulars
        {
            get { return bomdetailparticulars; }
            set { bomdetailparticulars = value; }
        }

        string bomdetailpartdrawingnumber;
        public string BOMDetailPartDrawingNumber
        {
            get { return bomdetailpartdrawingnumber; }
            set { bomdetailpartdrawingnumber = value; }
        }

        /// <summary>
        /// PartMainItemId and PartMainSkuId both start at -1. They have their own code and name
        /// strings, separate from BOMDetailItemId and SKUId.
        /// </summary>
        int partmainitemid=-1;
        public int PartMainItemId
        {
            get { return partmainitemid; }
            set { partmainitemid = value; }
        }

        string partmainitemcode;
        public string PartMainItemCode
        {
            get { return partmainitemcode; }
            set { partmainitemcode = value; }
        }

        string partmainitemname;
        public string PartMainItemName
        {
            get { return partmainitemname; }
            set { partmainitemname = value; }
        }

        int partmainskuid=-1;
        public int PartMainSkuId
        {
            get { return partmainskuid; }
            set { partmainskuid = value; }
        }

        string partmainskucode;
        public string PartMainSkuCode
        {
            get { return partmainskucode; }
            set { partmainskucode = value; }
        }

        string partmainskuname;
        public string PartMainSkuName
        {
            get { return partmainskuname; }
            set { partmainskuname = value; }
        }

        /// <summary>
        /// Each of the five display unit ids starts at -1. Its code and name start null and are not
        /// looked up from the id.
        /// </summary>
        int d1displayunitid=-1;
        public int D1DisplayUnitId
        {
            get { return d1displayunitid; }
            set { d1displayunitid = value; }
        }

        string d1displayunitcode;
        public string D1DisplayUnitCode
        {
            get { return d1displayunitcode; }
            set { d1displayunitcode = value; }
        }

        string d1displayunitname;
        public string D1DisplayUnitName
        {
            get { return d1displayunitname; }
            set { d1displayunitname = value; }
        }

        int d2displayunitid=-1;
        public int D2DisplayUnitId
        {
            get { return d2displayunitid; }
            set { d2displayunitid = value; }
        }

        string d2displayunitcode;
        public string D2DisplayUnitCode
        {
            get { return d2displayunitcode; }
            set { d2displayunitcode = value; }
        }

        string d2displayunitname;
        public string D2DisplayUnitName
        {
            get { return d2displayunitname; }
            set { d2displayunitname = value; }
        }

        int d3displayunitid=-1;
        public int D3DisplayUnitId
        {
            get { return d3displayunitid; }
            set { d3displayunitid = value; }
        }

        string d3displayunitcode;
        public string D3DisplayUnitCode
        {
            get { return d3displayunitcode; }
            set { d3displayunitcode = value; }
        }

        string d3displayunitname;
        public string D3DisplayUnitName
        {
            get { return d3displayunitname; }
            set { d3displayunitname = value; }
        }

        int d4displayunitid=-1;
        public int D4DisplayUnitId
        {
            get { return d4displayunitid; }
            set { d4displayunitid = value; }
        }

        string d4displayunitcode;
        public string D4DisplayUnitCode
        {
            get { return d4displayunitcode; }
            set { d4displayunitcode = value; }
        }

        string d4displayunitname;
        public string D4DisplayUnitName
        {
            get { return d4displayunitname; }
            set { d4displayunitname = value; }
        }

        int d5displayunitid=-1;
        public int D5DisplayUnitId
        {
            get { return d5displayunitid; }
            set { d5displayunitid = value; }
        }

        string d5displayunitcode;
        public string D5DisplayUnitCode
        {
            get { return d5displayunitcode; }
            set { d5displayunitcode = value; }
        }

        string d5displayunitname;
        public string D5DisplayUnitName
        {
            get { return d5displayunitname; }
            set { d5displayunitname = value; }
        }

        /// <summary>
        /// Display values start at 0 like D1 to D5, so an unset display value and a real 0 look the
        /// same.
        /// </summary>
        double bomdetaildisplayd1;
        public double BOMDetailDisplayD1
        {
            get { return bomdetaildisplayd1; }
            set { bomdetaildisplayd1 = value; }
        }

        double bomdetaildisplayd2;
        public double BOMDetailDisplayD2
        {
            get { return bomdetaildisplayd2; }
            set { bomdetaildisplayd2 = value; }
        }

        double bomdetaildisplayd3;
        public double BOMDetailDisplayD3
        {
            get { return bomdetaildisplayd3; }
            set { bomdetaildisplayd3 = value; }
        }

        double bomdetaildisplayd4;
        public double BOMDetailDisplayD4
        {
            get { return bomdetaildisplayd4; }
            set { bomdetaildisplayd4 = value; }
        }

        double bomdetaildisplayd5;
        public double BOMDetailDisplayD5
        {
            get { return bomdetaildisplayd5; }
            set { bomdetaildisplayd5 = value; }
        }

        /// <summary>
        /// Weight and volume per meter are stored only; nothing here multiplies them by any D value
        /// or quantity.
        /// </summary>
        double bomdetailweightpermeter;
        public double BOMDetailWeightPerMeter
        {
            get { return bomdetailweightpermeter; }
            set { bomdetailweightpermeter = value; }
        }

        double bomdetailvolumepermeter;
        public double BOMDetailVolumePerMeter
        {
            get { return bomdetailvolumepermeter; }
            set { bomdetailvolumepermeter = value; }
        }
    }
}

/*
 * Carries a bill of materials between layers as plain data: BOMDTO holds the header fields plus
 * the detail lines in BOMDetailArray, and BomInputItemDTO pairs an item id with a quantity.
 * Neither class computes anything or checks anything. The only logic is in the field initializers,
 * which set defaults that a freshly built object reports before any setter runs.
 */
using System;
using System.Collections.Generic;
namespace TalraVia.DTO.BOM
{
    /// <summary>
    /// Every property reads and writes its own backing field directly. Values such as production
    /// quantity, required quantity and waste percentage are stored independently, and nothing here
    /// derives one from another.
    /// </summary>
    public class BOMDTO
    {
        #region Declarations. . .
        private int bomid;
        private int bomtype;
        /// <summary>
        /// The id fields set to -1 report -1 on a new object rather than the default 0. Fields such
        /// as bomid and storeid have no initializer and start at 0.
        /// </summary>
        private int bomlinkid = -1;
        private int itemid = -1;
        private string itemcode;
        private string itemname;
        private string bomversionname;
        /// <summary>
        /// Stored as a byte, so any value from 0 to 255 is accepted. Nothing in this class limits
        /// it to 0 or 1.
        /// </summary>
        private byte bomisdefaultversion;
        private double bomproductionquantity;
        private byte bomischangeable;
        private int linktypeid = -1;
        private string linktypecode;
        private string linktypename;
        private int uomid = -1;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// Today's date with no time of day, so a new bill is valid from midnight today, whatever
        /// the current culture.
        /// </summary>
        private DateTime bomfromdate = DateTime.Today;

        /// <summary>
        /// Convert.ToDateTime on a DateTime returns it unchanged. The result is midnight on 31
        /// December 9999, the last day DateTime can hold, so a new bill has an open-ended validity
        /// period.
        /// </summary>
        private DateTime bomtodate = Convert.ToDateTime(new DateTime(9999, 12, 31));

        private byte bomisprocesslevel;
        private int routingid = -1;
        private string routingcode;
        private string routingname;
        private double bomwastepercentage;
        private double bomrequiredproductionquantity;
        private string bomremarks;
        /// <summary>
        /// Defaults to 1 rather than 0, so a new object reports an assembly type of 1 until a
        /// caller sets it.
        /// </summary>
        private int assemblytype = 1;
        private int bomcreatedbyid;
        private DateTime bomcreatedon;
        private int bommodifiedbyid;
        private DateTime bommodifiedon;
        private short bomsortorder;
        private byte bomstatus;
        private short bomversion;
        private string bomcode;
        private string bomname;
        private int linkdetailid = -1;
        private string linkdetailnumber;
        private int linkdetailtypeid = -1;
        private string linkdetailtypecode;
        private string linkdetailtypename;
        private int defaultbomid = -1;
        private string defaultbomcode;
        private string defaultbomname;
        private int storeid;
        private string storecode;
        private string storename;

        #endregion

        #region Constructors. . .
        /// <summary>
        /// The list is created by a field initializer, so BOMDetailArray is an empty list, not
        /// null, on every new object.
        /// </summary>
        List<BOMDetailDTO> bomdetail = new List<BOMDetailDTO>();
        #endregion 

        #region Properties. . .
        public int BOMId { get { return bomid; } set { bomid = value; } }
        public int BOMType { get { return bomtype; } set { bomtype = value; } }
        public int BOMLinkId { get { return bomlinkid; } set { bomlinkid = value; } }
        /// <summary>
        /// The three BOMProductionItem properties are backed by the fields itemid, itemcode and
        /// itemname, whose names differ from the property names.
        /// </summary>
        public int BOMProductionItemId { get { return itemid; } set { itemid = value; } }
        public string BOMProductionItemCode { get { return itemcode; } set { itemcode = value; } }
        public string BOMProductionItemName { get { return itemname; } set { itemname = value; } }
        public string BOMVersionName { get { return bomversionname; } set { bomversionname = value; } }
        public byte BOMIsDefaultVersion{get{return bomisdefaultversion;}set{bomisdefaultversion=value;}}
        public double BOMProductionQty{get{return bomproductionquantity;}set{bomproductionquantity=value;}}
        public byte BOMIsChangeable{get{return bomischangeable;}set{bomischangeable=value;}}
        public int LinkTypeId { get { return linktypeid; } set { linktypeid = value; } }
        public string LinkTypeCode { get { return linktypecode; } set { linktypecode = value; } }
        public string LinkTypeName { get { return linktypename; } set { linktypename = value; } }
        public int UOMId { get { return uomid; } set { uomid = value; } }
        public string UOMCode { get { return uomcode; } set { uomcode = value; } }
        public string UOMName { get { return uomname; } set { uomname = value; } }
        /// <summary>
        /// Neither date setter checks the other date, so a from-date later than the to-date is
        /// stored as given.
        /// </summary>
        public DateTime BOMFromDate { get { return bomfromdate; } set { bomfromdate = value; } }
        public DateTime BOMToDate { get { return bomtodate; } set { bomtodate = value; } }
        public byte BOMIsProcessLevel { get { return bomisprocesslevel; } set { bomisprocesslevel = value; } }
        public int RoutingId { get { return routingid; } set { routingid = value; } }
        public string RoutingCode { get { return routingcode; } set { routingcode = value; } }
        public string RoutingName { get { return routingname; } set { routingname = value; } }
        public double BOMWastePercentage { get { return bomwastepercentage; } set { bomwastepercentage = value; } }
        public double BOMRequiredProductionQuantity { get { return bomrequiredproductionquantity; } set { bomrequiredproductionquantity = value; } }
        public string BOMRemarks { get { return bomremarks; } set { bomremarks = value; } }
        public int AssemblyType{get{return assemblytype;}set{assemblytype=value;}}
        public int BOMCreatedById{get{return bomcreatedbyid;}set{bomcreatedbyid=value;}}
        public DateTime BOMCreatedOn{get{return bomcreatedon;}set{bomcreatedon=value;}}
        public int BOMModifiedById{get{return bommodifiedbyid;}set{bommodifiedbyid=value;}}
        public DateTime BOMModifiedOn{get{return bommodifiedon;}set{bommodifiedon=value;}}
        public short BOMSortOrder{get{return bomsortorder;}set{bomsortorder=value;}}
        public byte BOMStatus{get{return bomstatus;}set{bomstatus=value;}}
        public short BOMVersion{get{return bomversion;}set{bomversion=value;}}
        /// <summary>
        /// The getter returns the held list itself, so adding to or removing from it changes this
        /// object. The setter swaps the reference and also accepts null, which would replace the
        /// empty default.
        /// </summary>
        public List<BOMDetailDTO> BOMDetailArray { get { return bomdetail; } set { bomdetail = value; } }
        public string BOMCode { get { return bomcode; } set { bomcode = value; } }
        public string BOMName { get { return bomname; } set { bomname = value; } }
        public int LinkDetailId { get { return linkdetailid; } set { linkdetailid = value; } }
        public string LinkDetailNumber { get { return linkdetailnumber; } set { linkdetailnumber = value; } }
        public int LinkDetailTypeId { get { return linkdetailtypeid; } set { linkdetailtypeid = value; } }
        public string LinkDetailTypeCode { get { return linkdetailtypecode; } set { linkdetailtypecode = value; } }
        public string LinkDetailTypeName { get { return linkdetailtypename; } set { linkdetailtypename = value; } }
        public int DefaultBOMId { get { return defaultbomid; } set { defaultbomid = value; } }
        public string DefaultBOMCode { get { return defaultbomcode; } set { defaultbomcode = value; } }
        public string DefaultBOMName { get { return defaultbomname; } set { defaultbomname = value; } }
        public int StoreId { get { return storeid; } set { storeid = value; } }
        public string StoreCode { get { return storecode; } set { storecode = value; } }
        public string StoreName { get { return storename; } set { storename = value; } }
        #endregion
    }

    /// <summary>
    /// Unlike the ids in BOMDTO, both fields here start at the default 0, so an unset item id reads
    /// as 0.
    /// </summary>
    public class BomInputItemDTO
    {
        private int itemid;
        private double quantity;

        public int ItemId { get { return itemid; } set { itemid = value; } }
        public double Quantity { get { return quantity; } set { quantity = value; } }
    }
}

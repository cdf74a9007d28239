/*
 * Holds one item together with the bill-of-materials header data attached to it, plus the BOM
 * detail rows and item stock rows as child lists. It has no logic: every member is a private field
 * behind a plain get/set property. The only behaviour is in the field defaults and in properties
 * that share a field. BOMProductionItemId, BOMProductionItemCode and BOMProductionItemName read
 * and write the same fields as ItemId, ItemCode and ItemName, so whichever pair a caller fills,
 * the other pair sees the same value.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.BOM;
using TalraVia.DTO.ItemStock;

namespace TalraVia.DTO.Item
{
    //BOM
    public class AssemblyBOMItemDTO
    {

        /// <summary>
        /// Backs both ItemId and BOMProductionItemId; itemcode and itemname below are shared the
        /// same way, so a write through either name overwrites the other.
        /// </summary>
        private int itemid;
        private string itemcode;
        private string itemname;
        //For Temp Routing and BOM
        private int tempbomid;
        private int codecategoryid;

        //For Production
        private int bomid;
        private int bomtype;

        /// <summary>
        /// Starts at -1 instead of the int default of 0, so a new instance can be told apart from
        /// one whose link id was set to 0; linktypeid, uomid and routingid follow the same pattern.
        /// </summary>
        private int bomlinkid = -1;

        //Production
        private string bomversionname;
        /// <summary>
        /// These flags, and bomisprocesslevel and bomstatus below, are bytes rather than bool, so
        /// any value from 0 to 255 can be stored; nothing here limits them to 0 and 1.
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
        /// Date fields have no initializer, so they hold DateTime.MinValue until assigned.
        /// </summary>
        private DateTime bomfromdate;
        private DateTime bomtodate;
        private byte bomisprocesslevel;
        private int routingid = -1;
        private string routingcode;
        private string routingname;
        private double bomwastepercentage;
        private double bomrequiredproductionquantity;
        private string bomremarks;
        private int bomcreatedbyid;
        private DateTime bomcreatedon;
        private int bommodifiedbyid;
        private DateTime bommodifiedon;
        /// <summary>
        /// Sort order and version are Int16, so they cannot hold values above 32767; casting a
        /// larger int into them wraps around unless the code runs in a checked context.
        /// </summary>
        private Int16 bomsortorder;
        private byte bomstatus;
        private Int16 bomversion;

        /// <summary>
        /// Created empty so rows can be added without a null check; the setter replaces the list
        /// reference and accepts null, after which BOMDetailArray returns null.
        /// </summary>
        private List<BOMDetailDTO> bomdetail = new List<BOMDetailDTO>();

         //For Temp Routing and BOM
        public int CodeCategoryId { get { return codecategoryid; } set { codecategoryid = value; } }
        public int TempBOMId { get { return tempbomid; } set { tempbomid = value; } }

        public int ItemId { get { return itemid; } set { itemid = value; } }
        public string ItemCode { get { return itemcode; } set { itemcode = value; } }
        public string ItemName { get { return itemname; } set { itemname = value; } }

        public int BOMId { get { return bomid; } set { bomid = value; } }
        public int BOMType { get { return bomtype; } set { bomtype = value; } }

        public int BOMLinkId { get { return bomlinkid; } set { bomlinkid = value; } }

        //Production
        public int BOMProductionItemId { get { return itemid; } set { itemid = value; } }
        public string BOMProductionItemCode { get { return itemcode; } set { itemcode = value; } }
        public string BOMProductionItemName { get { return itemname; } set { itemname = value; } }
        public string BOMVersionName { get { return bomversionname; } set { bomversionname = value; } }
        public byte BOMIsDefaultVersion { get { return bomisdefaultversion; } set { bomisdefaultversion = value; } }
        public double BOMProductionQty { get { return bomproductionquantity; } set { bomproductionquantity = value; } }
        public byte BOMIsChangeable { get { return bomischangeable; } set { bomischangeable = value; } }
        public int LinkTypeId { get { return linktypeid; } set { linktypeid = value; } }
        public string LinkTypeCode { get { return linktypecode; } set { linktypecode = value; } }
        public string LinkTypeName { get { return linktypename; } set { linktypename = value; } }

        public int UOMId { get { return uomid; } set { uomid = value; } }
        public string UOMCode { get { return uomcode; } set { uomcode = value; } }
        public string UOMName { get { return uomname; } set { uomname = value; } }
        public DateTime BOMFromDate { get { return bomfromdate; } set { bomfromdate = value; } }
        public DateTime BOMToDate { get { return bomtodate; } set { bomtodate = value; } }
        public byte BOMIsProcessLevel { get { return bomisprocesslevel; } set { bomisprocesslevel = value; } }
        public int RoutingId { get { return routingid; } set { routingid = value; } }
        public string RoutingCode { get { return routingcode; } set { routingcode = value; } }
        public string RoutingName { get { return routingname; } set { routingname = value; } }

        public double BOMWastePercentage { get { return bomwastepercentage; } set { bomwastepercentage = value; } }
        public double BOMRequiredProductionQuantity { get { return bomrequiredproductionquantity; } set { bomrequiredproductionquantity = value; } }
        public string BOMRemarks { get { return bomremarks; } set { bomremarks = value; } }
        public int BOMCreatedById { get { return bomcreatedbyid; } set { bomcreatedbyid = value; } }
        public DateTime BOMCreatedOn { get { return bomcreatedon; } set { bomcreatedon = value; } }
        public int BOMModifiedById { get { return bommodifiedbyid; } set { bommodifiedbyid = value; } }
        public DateTime BOMModifiedOn { get { return bommodifiedon; } set { bommodifiedon = value; } }
        public Int16 BOMSortOrder { get { return bomsortorder; } set { bomsortorder = value; } }
        public byte BOMStatus { get { return bomstatus; } set { bomstatus = value; } }
        public Int16 BOMVersion { get { return bomversion; } set { bomversion = value; } }
        /// <summary>
        /// Returns the list itself, not a copy, so a caller that adds or removes rows changes this
        /// object's contents.
        /// </summary>
        public List<BOMDetailDTO> BOMDetailArray { get { return bomdetail; } set { bomdetail = value; } }


        /// <summary>
        /// Starts as an empty list, like bomdetail; unlike the other properties, ItemStockDTO is
        /// virtual, so a subclass can override how the list is read or replaced.
        /// </summary>
        private List<ItemStockDTO> itemstockdto = new List<ItemStockDTO>();
        public virtual List<ItemStockDTO> ItemStockDTO { get { return itemstockdto; } set { itemstockdto = value; } }
    }
}

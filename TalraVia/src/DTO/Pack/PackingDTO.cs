/*
 * Represents one packing entry: org unit, period and transaction type, the packing number and
 * dates, the shift, and the source and destination stores. It also holds the pack, item, SKU and
 * lot, who packed it, the unit quantity and unit of measure, and pack counts and weights. The pack
 * number, status and audit fields follow, plus a list of PackNumberDTO entries and two int flags.
 * Properties only read and write their backing fields. Field initializers give most ids -1,
 * several strings an empty string, the pack number list an empty list and both flags 1, so a
 * freshly built instance already carries these values.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.Pack
{
    public class PackingDTO
    {
        /// <summary>
        /// The constructor body is empty; every non-default starting value comes from the field
        /// initializers in the private region.
        /// </summary>
        public PackingDTO() { }

        /// <summary>
        /// PackingId has no initializer and starts at 0, while OUId and the other foreign-key ids
        /// start at -1.
        /// </summary>
        public int PackingId
        {
            get
            {
                return packingid;
            }
            set
            {
                packingid = value;
            }
        }

        public int OUId
        {
            get
            {
                return ouid;
            }
            set
            {
                ouid = value;
            }
        }

        public string OUCode
        {
            get
            {
                return oucode;
            }
            set
            {
                oucode = value;
            }
        }

        public string OUName
        {
            get
            {
                return ouname;
            }
            set
            {
                ouname = value;
            }
        }

        /// <summary>
        /// The period id starts at -1, but PeriodFromDate and PeriodToDate start at
        /// DateTime.MinValue. The dates are not filled from the id or checked to be in order.
        /// </summary>
        public int PeriodId
        {
            get
            {
                return periodid;
            }
            set
            {
                periodid = value;
            }
        }

        public string PeriodCode
        {
            get
            {
                return periodcode;
            }
            set
            {
                periodcode = value;
            }
        }

        public string PeriodName
        {
            get
            {
                return periodname;
            }
            set
            {
                periodname = value;
            }
        }

        public System.DateTime PeriodFromDate
        {
            get
            {
                return periodfromdate;
            }
            set
            {
                periodfromdate = value;
            }
        }

        public System.DateTime PeriodToDate
        {
            get
            {
                return periodtodate;
            }
            set
            {
                periodtodate = value;
            }
        }

        /// <summary>
        /// The transaction type id starts at -1, and its code and name start at null. As elsewhere,
        /// the three are not kept in step.
        /// </summary>
        public int BizTransactionTypeId
        {
            get
            {
                return biztransactiontypeid;
            }
            set
            {
                biztransactiontypeid = value;
            }
        }

        public string BizTransactionTypeCode
        {
            get
            {
                return biztransactiontypecode;
            }
            set
            {
                biztransactiontypecode = value;
            }
        }

        public string BizTransactionTypeName
        {
            get
            {
                return biztransactiontypename;
            }
            set
            {
                biztransactiontypename = value;
            }
        }

        /// <summary>
        /// The packing number starts as null, while PackingReferenceNumber starts as an empty
        /// string. A fresh instance therefore returns different empty values for the two.
        /// </summary>
        public string PackingPackingNumber
        {
            get
            {
                return packingpackingnumber;
            }
            set
            {
                packingpackingnumber = value;
            }
        }

        /// <summary>
        /// Packing and reference dates are stored without any check that one comes before the
        /// other.
        /// </summary>
        public System.DateTime PackingPackingDate
        {
            get
            {
                return packingpackingdate;
            }
            set
            {
                packingpackingdate = value;
            }
        }

        public string PackingReferenceNumber
        {
            get
            {
                return packingreferencenumber;
            }
            set
            {
                packingreferencenumber = value;
            }
        }

        public System.DateTime PackingReferenceDate
        {
            get
            {
                return packingreferencedate;
            }
            set
            {
                packingreferencedate = value;
            }
        }

        /// <summary>
        /// The shift id starts at -1; its code and description start as null.
        /// </summary>
        public int ShiftId
        {
            get
            {
                return shiftid;
            }
            set
            {
                shiftid = value;
            }
        }

        public string ShiftCode
        {
            get
            {
                return shiftcode;
            }
            set
            {
                shiftcode = value;
            }
        }

        public string ShiftDescription
        {
            get
            {
                return shiftdescription;
            }
            set
            {
                shiftdescription = value;
            }
        }

        public int StoreId
        {
            get
            {
                return storeid;
            }
            set
            {
                storeid = value;
            }
        }

        public string StoreCode
        {
            get
            {
                return storecode;
            }
            set
            {
                storecode = value;
            }
        }

        public string StoreName
        {
            get
            {
                return storename;
            }
            set
            {
                storename = value;
            }
        }

        /// <summary>
        /// ToStoreId, ToStoreCode and ToStoreName are independent of StoreId and its code and name.
        /// The class allows both stores to hold the same id.
        /// </summary>
        public int ToStoreId
        {
            get
            {
                return tostoreid;
            }
            set
            {
                tostoreid = value;
            }
        }

        public string ToStoreCode
        {
            get
            {
                return tostorecode;
            }
            set
            {
                tostorecode = value;
            }
        }

        public string ToStoreName
        {
            get
            {
                return tostorename;
            }
            set
            {
                tostorename = value;
            }
        }

        /// <summary>
        /// The pack id starts at -1. PackCode and PackName are stored separately and are not filled
        /// from PackDTO.
        /// </summary>
        public int PackId
        {
            get
            {
                return packid;
            }
            set
            {
                packid = value;
            }
        }

        public string PackCode
        {
            get
            {
                return packcode;
            }
            set
            {
                packcode = value;
            }
        }

        public string PackName
        {
            get
            {
                return packname;
            }
            set
            {
                packname = value;
            }
        }

        /// <summary>
        /// Pack type and material type are byte codes with no check on the value. An int cast into
        /// either wraps, for example (byte)256 gives 0.
        /// </summary>
        public byte PackingPackType
        {
            get
            {
                return packingpacktype;
            }
            set
            {
                packingpacktype = value;
            }
        }

        public byte PackingMaterialType
        {
            get
            {
                return packingmaterialtype;
            }
            set
            {
                packingmaterialtype = value;
            }
        }

        /// <summary>
        /// Item and SKU ids start at -1. SKUName is declared before SKUCode, but both are plain
        /// fields that start as null.
        /// </summary>
        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }

        public int SKUId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }

        public string SKUName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }

        public string SKUCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }

        /// <summary>
        /// LotId starts at -1 here, while LotId in PackDetailDTO starts at 0.
        /// </summary>
        public int LotId
        {
            get
            {
                return lotid;
            }
            set
            {
                lotid = value;
            }
        }

        public string LotLotNumber
        {
            get
            {
                return lotlotnumber;
            }
            set
            {
                lotlotnumber = value;
            }
        }

        /// <summary>
        /// The packed-by id starts at -1, and its code and name start as null.
        /// </summary>
        public int PackedById
        {
            get
            {
                return packedbyid;
            }
            set
            {
                packedbyid = value;
            }
        }

        public string PackedByCode
        {
            get
            {
                return packedbycode;
            }
            set
            {
                packedbycode = value;
            }
        }

        public string PackedByName
        {
            get
            {
                return packedbyname;
            }
            set
            {
                packedbyname = value;
            }
        }

        /// <summary>
        /// Unit quantity, units per pack and number of packs are separate doubles, and none is
        /// derived from the others. For example, 12 units per pack over 5 packs does not set
        /// PackingUnitQuantity to 60.
        /// </summary>
        public double PackingUnitQuantity
        {
            get
            {
                return packingunitquantity;
            }
            set
            {
                packingunitquantity = value;
            }
        }

        /// <summary>
        /// The UOM id starts at -1; its code and name are not looked up from it.
        /// </summary>
        public int UnitUOMId
        {
            get
            {
                return unituomid;
            }
            set
            {
                unituomid = value;
            }
        }

        public string UnitUOMCode
        {
            get
            {
                return unituomcode;
            }
            set
            {
                unituomcode = value;
            }
        }

        public string UnitUOMName
        {
            get
            {
                return unituomname;
            }
            set
            {
                unituomname = value;
            }
        }

        public double PackingUnitsPerPack
        {
            get
            {
                return packingunitsperpack;
            }
            set
            {
                packingunitsperpack = value;
            }
        }

        public double PackingNumbersOfPacks
        {
            get
            {
                return packingnumbersofpacks;
            }
            set
            {
                packingnumbersofpacks = value;
            }
        }

        /// <summary>
        /// Per-pack and total weights are stored independently. With a gross weight per pack of 2.5
        /// and 10 packs, PackingTotalGrossWeight stays at whatever was last assigned rather than
        /// becoming 25.
        /// </summary>
        public double PackingGrossWeightPerPack
        {
            get
            {
                return packinggrossweightperpack;
            }
            set
            {
                packinggrossweightperpack = value;
            }
        }

        /// <summary>
        /// Net weight per pack is not checked against gross weight per pack, so a net value above
        /// the gross is stored unchanged.
        /// </summary>
        public double PackingNetWeightPerPack
        {
            get
            {
                return packingnetweightperpack;
            }
            set
            {
                packingnetweightperpack = value;
            }
        }

        public double PackingTotalGrossWeight
        {
            get
            {
                return packingtotalgrossweight;
            }
            set
            {
                packingtotalgrossweight = value;
            }
        }

        public double PackingTotalNetWeight
        {
            get
            {
                return packingtotalnetweight;
            }
            set
            {
                packingtotalnetweight = value;
            }
        }

        /// <summary>
        /// The pack number text starts as an empty string and its id as -1, so a fresh instance
        /// reports no pack number either way.
        /// </summary>
        public string PackingPackNumberNumber
        {
            get
            {
                return packingpacknumbernumber;
            }
            set
            {
                packingpacknumbernumber = value;
            }
        }

        public int PackingPackNumberId
        {
            get
            {
                return packingpacknumberid;
            }
            set
            {
                packingpacknumberid = value;
            }
        }

        /// <summary>
        /// Remarks start as an empty string, so they can be concatenated without a null check
        /// unless a caller assigns null.
        /// </summary>
        public string PackingRemarks
        {
            get
            {
                return packingremarks;
            }
            set
            {
                packingremarks = value;
            }
        }

        /// <summary>
        /// Status is a byte and version is a short. Wider ints cast into them wrap, for example
        /// (short)32768 becomes -32768.
        /// </summary>
        public byte PackingStatus
        {
            get
            {
                return packingstatus;
            }
            set
            {
                packingstatus = value;
            }
        }

        public short PackingVersion
        {
            get
            {
                return packingversion;
            }
            set
            {
                packingversion = value;
            }
        }

        /// <summary>
        /// Source type is another unchecked byte code, starting at 0.
        /// </summary>
        public byte PackingSourceType
        {
            get
            {
                return packingsourcetype;
            }
            set
            {
                packingsourcetype = value;
            }
        }

        /// <summary>
        /// Audit ids have no initializer and start at 0, unlike PackedById, which starts at -1.
        /// </summary>
        public int PackingCreatedById
        {
            get
            {
                return packingcreatedbyid;
            }
            set
            {
                packingcreatedbyid = value;
            }
        }

        /// <summary>
        /// Created and modified times start at DateTime.MinValue until they are assigned.
        /// </summary>
        public System.DateTime PackingCreatedOn
        {
            get
            {
                return packingcreatedon;
            }
            set
            {
                packingcreatedon = value;
            }
        }

        public int PackingModifiedById
        {
            get
            {
                return packingmodifiedbyid;
            }
            set
            {
                packingmodifiedbyid = value;
            }
        }

        public System.DateTime PackingModifiedOn
        {
            get
            {
                return packingmodifiedon;
            }
            set
            {
                packingmodifiedon = value;
            }
        }

        /// <summary>
        /// Reads and writes the field packingmodifiedname, whose name differs in pattern from the
        /// other fields. Renaming either side must keep this pair together.
        /// </summary>
        public string PackingModifiedByName
        {
            get
            {
                return packingmodifiedname;
            }
            set
            {
                packingmodifiedname = value;
            }
        }

        public string PackingCreatedByName
        {
            get
            {
                return packingcreatedbyname;
            }
            set
            {
                packingcreatedbyname = value;
            }
        }

        /// <summary>
        /// TotalPoints is a double with no initializer, so it starts at 0; the class does not
        /// compute it.
        /// </summary>
        public double TotalPoints
        {
            get
            {
                return totalpoints;
            }
            set
            {
                totalpoints = value;
            }
        }

        /// <summary>
        /// Starts as an empty list, so callers can add to it at once. The setter accepts null,
        /// after which adding through the getter throws NullReferenceException. The getter returns
        /// the same list instance, so items added by one holder are visible to all.
        /// </summary>
        public List<PackNumberDTO> PackNumberArray
        {
            get
            {
                return packnumberarray;
            }
            set
            {
                packnumberarray = value;
            }
        }

        /// <summary>
        /// Pack dimension starts as an empty string, while PackDetailReportDTO.PackDimension starts
        /// as null.
        /// </summary>
        public string PackingPackDimension
        {
            get
            {
                return packingpackdimension;
            }
            set
            {
                packingpackdimension = value;
            }
        }

        /// <summary>
        /// Tare weight starts at 0 through its explicit initializer, the same value a double would
        /// get by default.
        /// </summary>
        public double PackingTareWeight
        {
            get
            {
                return packingtareweight;
            }
            set
            {
                packingtareweight = value;
            }
        }

        /// <summary>
        /// An int flag whose initializer sets it to 1. The class places no limit on the value, so
        /// any int, not only 0 or 1, can be stored.
        /// </summary>
        public int IsPickSlip
        {
            get
            {
                return ispickslip;
            }
            set
            {
                ispickslip = value;
            }
        }

        /// <summary>
        /// Also starts at 1 and is unconstrained; the two flags are independent of each other.
        /// </summary>
        public int IsCalledFromPickingSlipScreen
        {
            get
            {
                return iscalledfrompickingslipscreen;
            }
            set
            {
                iscalledfrompickingslipscreen = value;
            }
        }

        #region Private Data Members
        /// <summary>
        /// Fields without an initializer take CLR defaults: 0, null or DateTime.MinValue.
        /// </summary>
        private int packingid;
        private string oucode;
        private string ouname;
        private string periodcode;
        private string periodname;
        private System.DateTime periodfromdate;
        private System.DateTime periodtodate;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        private string packingpackingnumber;
        private System.DateTime packingpackingdate;
        private System.DateTime packingreferencedate;
        private string shiftcode;
        private string shiftdescription;
        private string storecode;
        private string storename;
        private string tostorecode;
        private string tostorename;
        private string packcode;
        private string packname;
        private byte packingpacktype;
        private byte packingmaterialtype;
        private string itemcode;
        private string itemname;
        private string skuname;
        private string skucode;
        private string lotlotnumber;
        private string packedbyname;
        private string packedbycode;
        private double packingunitquantity;
        private string unituomcode;
        private string unituomname;
        private double packingunitsperpack;
        private double packingnumbersofpacks;
        private double packinggrossweightperpack;
        private double packingnetweightperpack;
        private double packingtotalgrossweight;
        private double packingtotalnetweight;
        private byte packingstatus;
        private short packingversion;
        private byte packingsourcetype;
        private int packingcreatedbyid;
        private System.DateTime packingcreatedon;
        private int packingmodifiedbyid;
        private System.DateTime packingmodifiedon;
        private string packingcreatedbyname;
        private string packingmodifiedname;
        private double totalpoints;
        /// <summary>
        /// From here on, the initializers set starting values. Ids get -1; the reference number,
        /// pack number, remarks and dimension get empty strings; the list starts empty and both
        /// flags get 1. Removing one changes what a fresh instance returns.
        /// </summary>
        private int ouid = -1;
        private int periodid = -1;
        private int biztransactiontypeid = -1;
        private string packingreferencenumber = "";
        private int shiftid = -1;
        private int storeid = -1;
        private int tostoreid = -1;
        private int packid = -1;
        private int itemid = -1;
        private int skuid = -1;
        private int lotid = -1;
        private int packedbyid = -1;
        private int unituomid = -1;
        private string packingpacknumbernumber = "";
        private int packingpacknumberid = -1;
        private string packingremarks = "";
        private List<PackNumberDTO> packnumberarray = new List<PackNumberDTO>();
        private string packingpackdimension = "";
        private double packingtareweight = 0;
        private int ispickslip = 1;
        private int iscalledfrompickingslipscreen = 1;
        #endregion
    }
}

/*
 * Carries one pack-number record as a flat set of read-write properties. It holds the pack-number
 * figures themselves plus the ids, codes and names of the OU, store, work center, party branch,
 * item, SKU, SKU color, SKU count, lot, pack, bin and UOM it refers to. No property reads or
 * changes another, so whoever builds the object must fill each value separately. Every id field
 * starts at -1 except PackNumberId, which starts at 0. Three strings start empty and the rest
 * start null. PackDetailArray starts as an empty list, while AutoFifoLotArray starts as null.
 */
using System;
using System.Collections.Generic;

using TalraVia.DTO.Lot;

namespace TalraVia.DTO.Pack
{
    public class PackNumberDTO
    {
        /// <summary>
        /// Unlike the other id fields, this one has no initializer, so a new instance holds 0 here
        /// while the rest hold -1.
        /// </summary>
        private int packnumberid;
        public int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }

        /// <summary>
        /// Starts at -1, as the other id fields in this class do, so an instance whose OUId was
        /// never set reads -1 rather than the int default of 0. A test for an unset id here has to
        /// look for -1, not 0.
        /// </summary>
        private int ouid = -1;
        public int OUId
        {
            get { return ouid; }
            set { ouid = value; }
        }

        /// <summary>
        /// The code and name are stored apart from OUId and are not looked up from it. Setting one
        /// of the three leaves the other two as they were, so they can disagree if only one is
        /// updated. The same holds for every id, code and name group below.
        /// </summary>
        private string oucode;
        public string OUCode
        {
            get { return oucode; }
            set { oucode = value; }
        }

        private string ouname;
        public string OUName
        {
            get { return ouname; }
            set { ouname = value; }
        }

        private int storeid = -1;
        public int StoreId
        {
            get { return storeid; }
            set { storeid = value; }
        }

        private string storecode;
        public string StoreCode
        {
            get { return storecode; }
            set { storecode = value; }
        }

        private string storename;
        public string StoreName
        {
            get { return storename; }
            set { storename = value; }
        }

        /// <summary>
        /// The work center and party branch ids default to -1 like the rest. The class accepts any
        /// combination of store, work center and party branch, including none set at all.
        /// </summary>
        private int workcenterid = -1;
        public int WorkCenterId
        {
            get { return workcenterid; }
            set { workcenterid = value; }
        }

        private string workcentercode;
        public string WorkCenterCode
        {
            get { return workcentercode; }
            set { workcentercode = value; }
        }

        private string workcentername;
        public string WorkCenterName
        {
            get { return workcentername; }
            set { workcentername = value; }
        }

        private int partybranchid = -1;
        public int PartyBranchId
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        private string partybranchcode;
        public string PartyBranchCode
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }

        private string partybranchname;
        public string PartyBranchName
        {
            get { return partybranchname; }
            set { partybranchname = value; }
        }

        /// <summary>
        /// Item, SKU, SKU color and SKU count each carry their own id, all defaulting to -1.
        /// Nothing here checks that the SKU, color or count belongs to the item.
        /// </summary>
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

        private int lotid = -1;
        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        private string lotlotnumber;
        public string LotLotNumber
        {
            get { return lotlotnumber; }
            set { lotlotnumber = value; }
        }

        /// <summary>
        /// Has no initializer, so it holds default(DateTime), 1 January of year 1, until set.
        /// Unlike PackNumberStartDate, it gets no current-time default.
        /// </summary>
        private DateTime lotlotdate;
        public DateTime LotLotDate
        {
            get { return lotlotdate; }
            set { lotlotdate = value; }
        }

        private int packid = -1;
        public int PackId
        {
            get { return packid; }
            set { packid = value; }
        }

        private string packcode;
        public string PackCode
        {
            get { return packcode; }
            set { packcode = value; }
        }

        private string packname;
        public string PackName
        {
            get { return packname; }
            set { packname = value; }
        }

        /// <summary>
        /// Starts null, unlike PackNumberAttributeDTO.PackNumber, which starts as an empty string.
        /// </summary>
        private string packnumbernumber;
        public string PackNumberNumber
        {
            get { return packnumbernumber; }
            set { packnumbernumber = value; }
        }

        /// <summary>
        /// A byte, so it holds 0 to 255. The class stores whatever number it is given without
        /// checking it against any set of types.
        /// </summary>
        private byte packnumberpacktype;
        public byte PackNumberPackType
        {
            get { return packnumberpacktype; }
            set { packnumberpacktype = value; }
        }

        /// <summary>
        /// Quantity, shortage, excess, net, good, rejected, rework and other quantities are
        /// separate doubles, and none is computed from another. For example, after
        /// PackNumberQuantity is set to 10 and PackNumberShortage to 2, PackNumberNetQuantity stays
        /// 0 unless the caller also sets it to 8.
        /// </summary>
        private double packnumberquantity;
        public double PackNumberQuantity
        {
            get { return packnumberquantity; }
            set { packnumberquantity = value; }
        }

        private double packnumbershortage;
        public double PackNumberShortage
        {
            get { return packnumbershortage; }
            set { packnumbershortage = value; }
        }

        private double packnumberexcess;
        public double PackNumberExcess
        {
            get { return packnumberexcess; }
            set { packnumberexcess = value; }
        }

        private double packnumbernetquantity;
        public double PackNumberNetQuantity
        {
            get { return packnumbernetquantity; }
            set { packnumbernetquantity = value; }
        }

        private double packnumbergoodquantity;
        public double PackNumberGoodQuantity
        {
            get { return packnumbergoodquantity; }
            set { packnumbergoodquantity = value; }
        }

        private double packnumberrejectedquantity;
        public double PackNumberRejectedQuantity
        {
            get { return packnumberrejectedquantity; }
            set { packnumberrejectedquantity = value; }
        }

        private double packnumberreworkquantity;
        public double PackNumberReworkQuantity
        {
            get { return packnumberreworkquantity; }
            set { packnumberreworkquantity = value; }
        }

        private double packnumberotherquantity;
        public double PackNumberOtherQuantity
        {
            get { return packnumberotherquantity; }
            set { packnumberotherquantity = value; }
        }

        /// <summary>
        /// Gross and net weight are independent doubles. Nothing checks that net does not exceed
        /// gross, and neither is derived from ItemWeight or any quantity.
        /// </summary>
        private double packnumbergrossweight;
        public double PackNumberGrossWeight
        {
            get { return packnumbergrossweight; }
            set { packnumbergrossweight = value; }
        }

        private double packnumbernetweight;
        public double PackNumberNetWeight
        {
            get { return packnumbernetweight; }
            set { packnumbernetweight = value; }
        }

        private double packnumbershadowquantity;
        public double PackNumberShadowQuantity
        {
            get { return packnumbershadowquantity; }
            set { packnumbershadowquantity = value; }
        }

        /// <summary>
        /// The initializer runs once per new instance, so every object starts with its own
        /// construction time in UTC. Reading the value back later gives when the object was
        /// created, not the current time.
        /// </summary>
        private DateTime packnumberstartdate = DateTime.UtcNow;
        public DateTime PackNumberStartDate
        {
            get { return packnumberstartdate; }
            set { packnumberstartdate = value; }
        }

        /// <summary>
        /// The expiry default is 31 December 9999, used as never-expires.
        /// </summary>
        private DateTime packnumberexpirydate = new DateTime(9999, 12, 31);
        public DateTime PackNumberExpiryDate
        {
            get { return packnumberexpirydate; }
            set { packnumberexpirydate = value; }
        }

        /// <summary>
        /// A short, so the accepted range is -32768 to 32767. It is stored without checks.
        /// </summary>
        private short packnumberpoints;
        public short PackNumberPoints
        {
            get { return packnumberpoints; }
            set { packnumberpoints = value; }
        }

        /// <summary>
        /// One of three strings here that start as an empty string, together with Remarks and
        /// PackNumberRemarks. Every other string field starts null.
        /// </summary>
        private string packnumbershade = "";
        public string PackNumberShade
        {
            get { return packnumbershade; }
            set { packnumbershade = value; }
        }

        /// <summary>
        /// Two status fields exist side by side: this text field, null until set, and
        /// PackNumberPackStatus, a byte starting at 0. The class does not keep them in step with
        /// each other.
        /// </summary>
        private string packnumberstatus;
        public string PackNumberStatus
        {
            get { return packnumberstatus; }
            set { packnumberstatus = value; }
        }

        private byte packnumberpackstatus;
        public byte PackNumberPackStatus
        {
            get { return packnumberpackstatus; }
            set { packnumberpackstatus = value; }
        }

        private double packnumberpick;
        public double PackNumberPick
        {
            get { return packnumberpick; }
            set { packnumberpick = value; }
        }

        private string remarks = "";
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// Defaults to -1 like the other ids, so an instance that was never tied to a document
        /// detail reads -1 here.
        /// </summary>
        private int documentdetailid = -1;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        /// <summary>
        /// A double, whereas PackStock further down is a decimal. The two are unrelated fields, and
        /// moving a value between them needs an explicit cast in C#.
        /// </summary>
        private double packnumberstockquantity;
        public double PackNumberStockQuantity
        {
            get { return packnumberstockquantity; }
            set { packnumberstockquantity = value; }
        }

        /// <summary>
        /// Separate from UomCode further down. Setting one leaves the other unchanged, so the two
        /// codes can differ.
        /// </summary>
        private string unituomcode;
        public string UnitUOMCode
        {
            get { return unituomcode; }
            set { unituomcode = value; }
        }

        private byte packnumberinspectedstatus;
        public byte PackNumberInspectedStatus
        {
            get { return packnumberinspectedstatus; }
            set { packnumberinspectedstatus = value; }
        }

        /// <summary>
        /// Starts as an empty list, so callers can add to it at once. The setter accepts null,
        /// after which the getter returns null.
        /// </summary>
        private List<PackDetailDTO> packdetailarray = new List<PackDetailDTO>();
        public List<PackDetailDTO> PackDetailArray
        {
            get { return packdetailarray; }
            set { packdetailarray = value; }
        }

        /// <summary>
        /// A double with no link to the gross or net weight fields. Nothing here multiplies it by
        /// any quantity.
        /// </summary>
        private double itemweight;
        public double ItemWeight
        {
            get { return itemweight; }
            set { itemweight = value; }
        }

        private string mmheadnumber;
        public string MMHeadNumber
        {
            get { return mmheadnumber; }
            set { mmheadnumber = value; }
        }

        private string mmheadpartyreferencenumber;
        public string MMHeadPartyReferenceNumber
        {
            get { return mmheadpartyreferencenumber; }
            set { mmheadpartyreferencenumber = value; }
        }

        /// <summary>
        /// Has no initializer, so the getter returns null until a list is assigned. Callers must
        /// check for null before enumerating it or adding to it, unlike with PackDetailArray.
        /// </summary>
        private List<AutoFifoLotDTO> autofifolotarray;
        public List<AutoFifoLotDTO> AutoFifoLotArray
        {
            get { return autofifolotarray; }
            set { autofifolotarray = value; }
        }

        /// <summary>
        /// A decimal, unlike the double quantity fields above. Mixing it with them in arithmetic
        /// therefore needs an explicit conversion.
        /// </summary>
        private decimal packnumberorderquantity;
        public decimal PackNumberOrderQuantity
        {
            get { return packnumberorderquantity; }
            set { packnumberorderquantity = value; }
        }

        /// <summary>
        /// BinId and BinNumber follow the same pattern as the other id and text pairs: -1 and null
        /// by default, and each is set independently.
        /// </summary>
        private int binid = -1;
        public int BinId
        {
            get { return binid; }
            set { binid = value; }
        }

        private string binnumber;
        public string BinNumber
        {
            get { return binnumber; }
            set { binnumber = value; }
        }

        /// <summary>
        /// Separate from Remarks. Both start as empty strings, so reading either on a new instance
        /// gives an empty string rather than null.
        /// </summary>
        private String packnumberremarks = "";
        public String PackNumberRemarks
        {
            get { return packnumberremarks; }
            set { packnumberremarks = value; }
        }

        /// <summary>
        /// Defaults to -1 and is not tied to PackNumberId. The class does not copy one into the
        /// other.
        /// </summary>
        private int oldpacknumberid = -1;
        public int OldPackNumberId
        {
            get { return oldpacknumberid; }
            set { oldpacknumberid = value; }
        }

        private int uomid = -1;
        public int UomId
        {
            get { return uomid; }
            set { uomid = value; }
        }

        private string uomcode;
        public string UomCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        private string uomname;
        public string UomName
        {
            get { return uomname; }
            set { uomname = value; }
        }
        /// <summary>
        /// A decimal starting at 0. Nothing in the class fills it from the stock or quantity
        /// fields.
        /// </summary>
        private decimal packstock;
        public decimal PackStock
        {
            get { return packstock; }
            set { packstock = value; }
        }
    }
}

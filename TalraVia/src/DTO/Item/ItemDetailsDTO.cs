/*
 * Carries one item's data as a set of read/write properties, each a plain getter and setter over a
 * private backing field, with no validation, no derived values and no calls between members.
 * Related records are held as ids next to their code and name strings: SKU, UOM, rate UOM,
 * accounts, currency, pack, tax and duty tables, store, lot, bin, and L1 to L5. Attached data
 * travels in nested DTOs and lists: tax, duty, GST duty, price detail, party charges, addons, temp
 * prices, history documents and Bom picklists. Many ids start at -1, and the nested objects and
 * lists are created with the instance; every other field starts at its language default. The class
 * keeps no shared state and needs no particular order of calls.
 */
namespace TalraVia.DTO.Item {
    
    public class ItemDetailsDTO {
        
        /// <summary>
        /// skuid starts at -1 rather than 0, as do the other ids initialised in this block, so a
        /// new instance reports -1 for them until a caller sets them. Code that tests whether one
        /// of these ids was supplied has to compare against -1. Ids declared further down without
        /// an initializer, such as storeid, stockskuid, binid and gsttableid, start at 0 instead,
        /// so the class has no single "not set" value for ids.
        /// </summary>
        private int skuid = -1;
        
        private int uomid = -1;
        
        private int rateperuomid = -1;
        
        private int itemuomsetid = -1;
        
        private int materialaccountid = -1;
        
        private int itemaccountid = -1;
        
        private int itemaccountgroupid = -1;
        
        private int currencyid = -1;
        
        private int itempackid = -1;
        
        private int itemtaxtableid = -1;
        
        private int itemdutytableid = -1;
        
        /// <summary>
        /// itemdefaultskuid starts at -1 while stockskuid, declared later, starts at 0. The two SKU
        /// ids therefore disagree on a new object, and nothing in this class keeps them in step
        /// with skuid or with each other.
        /// </summary>
        private int itemdefaultskuid = -1;

        private int itempricecategoryid = -1;

        /// <summary>
        /// This list is created together with the instance, so ItemPartyChargesDTO returns an empty
        /// list rather than null on a new object. The property setter accepts any list, including
        /// null, and replaces this one outright.
        /// </summary>
        private System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyChargesDTO> itempartychargesdto = new System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyChargesDTO>();

        /// <summary>
        /// taxtabledto, dutytabledto, pricelistdetaildto and gstdutytabledto are each constructed
        /// eagerly. Every new ItemDetailsDTO therefore also builds four nested objects, and reading
        /// through one of them right after construction reaches whatever that type's constructor
        /// leaves rather than failing on a null reference.
        /// </summary>
        private TalraVia.DTO.TaxTable.TaxTableDTO taxtabledto = new TalraVia.DTO.TaxTable.TaxTableDTO();

        private TalraVia.DTO.DutyTable.DutyTableDTO dutytabledto = new TalraVia.DTO.DutyTable.DutyTableDTO();

        private TalraVia.DTO.PriceList.PriceListDetailDTO pricelistdetaildto = new TalraVia.DTO.PriceList.PriceListDetailDTO();

        /// <summary>
        /// gstdutytabledto is a separate DutyTableDTO instance from dutytabledto, so filling one
        /// leaves the other unchanged even though they share a type. GSTTableId is a plain int
        /// starting at 0, and no code here ties it to this object.
        /// </summary>
        private TalraVia.DTO.DutyTable.DutyTableDTO gstdutytabledto = new TalraVia.DTO.DutyTable.DutyTableDTO();

        /// <summary>
        /// This type is named from a namespace spelled with a lowercase "evrenia", unlike the
        /// other types here. C# names are case-sensitive, so it resolves to a different namespace
        /// from TalraVia.DTO.Item.
        /// </summary>
        private System.Collections.Generic.List<TalraVia.DTO.Item.HistoryDocumentDTO> historydocumentdto = new System.Collections.Generic.List<TalraVia.DTO.Item.HistoryDocumentDTO>();

        /// <summary>
        /// modeofpayment starts at 2, not 0, so a caller that never sets ModeOfPayment passes 2
        /// onward rather than the int default.
        /// </summary>
        private int modeofpayment = 2;

        /// <summary>
        /// partyreferencenumber starts as an empty string, as does itemcomment, while the other
        /// string fields start null. Reading PartyReferenceNumber or ItemComment on a new object
        /// therefore gives a non-null string, but only until a caller assigns null through the
        /// setter.
        /// </summary>
        private string partyreferencenumber = "";

        /// <summary>
        /// The field is declared as IList but initialised with a List. The matching ItemAddon
        /// property is virtual, so a derived class can override both accessors, and the getter may
        /// then not return this field at all.
        /// </summary>
        private System.Collections.Generic.IList<TalraVia.Poco.ItemAddon> itemaddon = new System.Collections.Generic.List<TalraVia.Poco.ItemAddon>();

        /// <summary>
        /// tempprices holds entries of the same PriceListDetailDTO type as the single
        /// pricelistdetaildto object. The two are independent: nothing here copies between them or
        /// keeps the single entry inside the list.
        /// </summary>
        private System.Collections.Generic.List<TalraVia.DTO.PriceList.PriceListDetailDTO> tempprices = new System.Collections.Generic.List<TalraVia.DTO.PriceList.PriceListDetailDTO>();

        /// <summary>
        /// lotid starts at -1, as do packsetid, qualityparametersetid, itemaliasid and l1id to
        /// l5id. Their companion strings, such as lotnumber and l1code, have no initializer and
        /// start null, so an id can read -1 while its code reads null.
        /// </summary>
        private int lotid = -1;

        private int packsetid = -1;

        private int qualityparametersetid = -1;

        /// <summary>
        /// ItemPicklistDTO is written without a namespace prefix, and the file has no using
        /// directives, so the name is found by lookup starting in TalraVia.DTO.Item and then the
        /// enclosing namespaces. The list starts empty, not null.
        /// </summary>
        private System.Collections.Generic.List<ItemPicklistDTO> bomitempicklistdtos = new System.Collections.Generic.List<ItemPicklistDTO>();

        private string itemcomment = "";

        private int itemaliasid = -1;

        /// <summary>
        /// l1id to l5id each pair with a code and a name field further down, which gives five
        /// parallel id, code and name groups. No code keeps a group consistent: setting L1Id leaves
        /// L1Code and L1Name as they were.
        /// </summary>
        private int l1id = -1;

        private int l2id = -1;

        private int l3id = -1;

        private int l4id = -1;

        private int l5id = -1;
        
        /// <summary>
        /// Fields from here on have no initializer. Numeric fields (int, short, byte, double,
        /// decimal) start at 0, strings start null, and partyreferencedate starts at
        /// default(DateTime), which is DateTime.MinValue. On a new object, ItemId is 0 and ItemCode
        /// and ItemName are null.
        /// </summary>
        private int itemid;
        
        private string itemcode;
        
        private string itemname;
        
        private string skuname;
        
        private string uomcode;
        
        private string uomname;
        
        private string rateperuomcode;
        
        private string rateperuomname;
        
        /// <summary>
        /// itemstock and the other stock and rate amounts in this block are double, while later
        /// quantity fields such as productionqty, packquantity, quantity and packingpendingquantity
        /// are decimal. C# has no implicit conversion between double and decimal, so arithmetic
        /// mixing the two groups needs an explicit cast.
        /// </summary>
        private double itemstock;
        
        private string materialaccountcode;
        
        private string materialaccountname;
        
        private string itemaccountcode;
        
        private string itemaccountname;
        
        /// <summary>
        /// itemaccountbillallocationtype, itemtollerancetype, itempackconversiontype and
        /// itemratetype are plain ints with no enum behind them. This class defines no meaning for
        /// their values and accepts any int, including negative ones.
        /// </summary>
        private int itemaccountbillallocationtype;
        
        private int itemtollerancetype;
        
        private double itemtollerancevalue;
        
        private double itemrate;
        
        private string currencycode;
        
        private string currencyname;
        
        private double itemcurrencyconversion;
        
        /// <summary>
        /// The int flags in this block (itemisfreeapplicable, itemisbatchstock, itemisuniquebatch
        /// and others) accept any int, not just 0 and 1. Later flags such as isnontransacted,
        /// isprepaid and itemisexpirytrackingrequired are byte, so a caller holding an int must
        /// cast before assigning them.
        /// </summary>
        private int itemisfreeapplicable;
        
        private int itemisbatchstock;
        
        private int itemisuniquebatch;
        
        private int itemispackingsdetailsrequired;
        
        private string itempackname;
        
        private int itempackconversiontype;
        
        private double itempackconversionfactor;
        
        private string formreceived;
        
        private string formissued;
        
        private int isformreceived;
        
        private int isformissued;
        
        private int itemisskuapplicable;
        
        private string itemdefaultskuname;
        
        /// <summary>
        /// itemleadtime is a short, which holds -32768 to 32767. Assigning an int needs an explicit
        /// cast, and in the default unchecked context a value out of range wraps: (short)40000
        /// becomes 40000 - 65536 = -25536.
        /// </summary>
        private short itemleadtime;
        
        private string itempricecategoryname;
        
        private int itemratetype;
        
        private double itempurchasecost;
        
        private string itemdefaultcmsid;
        
        private string imageurl;
        
        private int isstockposting;
        
        private int storeid;
        
        private string storecode;
        
        private string storename;
        
        private int stockskuid;
        
        private string stockskucode;
        
        private string stockskuname;
        
        private int stockouid;
        
        private string stockoucode;
        
        private string stockouname;
        
        private double itemrejectedstock;
        
        private double itemreworkstock;
        
        private double itemotherstock;
        
        private int itempartydetailid;
        
        private int binid;
        
        private string binnumber;
        
        private int consumptionitemaccountid;
        
        private string consumptionitemaccountname;
        
        private int itemisbintrackingrequired;

        /// <summary>
        /// partyreferencedate has no initializer, so PartyReferenceDate reads DateTime.MinValue
        /// until set. A caller cannot tell "never set" apart from a date explicitly set to that
        /// value.
        /// </summary>
        private System.DateTime partyreferencedate;
        
        private int gsttableid;

        private int gsttariffid;

        private string gsttariffcode;
        
        private int stockuomid;

        private string stockuomcode;
        
        private string stockuomname;
        
        /// <summary>
        /// itemweight and skunetweight are separate decimals, and no code derives one from the
        /// other or from a quantity.
        /// </summary>
        private decimal itemweight;

        private decimal productionqty;

        private string lotnumber;

        private decimal packquantity;

        private decimal quantity;

        private byte isnontransacted;

        /// <summary>
        /// uomnoofdecimals and stockuomnoofdecimals are bytes, limited to 0 to 255. No property in
        /// this class rounds or formats a quantity with them; they are stored and returned only.
        /// </summary>
        private byte uomnoofdecimals;

        private byte stockuomnoofdecimals;

        private decimal maxdiscpercentage;

        /// <summary>
        /// The six stock-position fields are independent doubles. None is computed from another,
        /// so, for example, stockpositionavailablequantity is not kept equal to total minus
        /// reserved, and callers must fill each one themselves.
        /// </summary>
        private double stockpositiontotalquantity;

        private double stockpositionreservedquantity;

        private double stockpositionreservedfor;

        private double stockpositionreservedothers;

        private double stockpositionopenquantity;

        private double stockpositionavailablequantity;

        private decimal skunetweight;

        private byte isprepaid;

        private short noofperiods;

        private int deferalplanid;

        private int sizesetid;

        private byte itemisexpirytrackingrequired;

        private string itemdescription;

        private string itemcategoryname;

        private string itemsubcategoryname;

        private string itemcount;

        private string itemcontent;

        private string itemconstruction;

        private string itemweave;

        private decimal itemwidth;

        private string itemcolour;

        private decimal itemgsm;

        private string itemfinish;

        private decimal packingpendingquantity;

        private string l1code;

        private string l1name;

        private string l2code;

        private string l2name;

        private string l3code;

        private string l3name;

        private string l4code;

        private string l4name;

        private string l5code;

        private string l5name;

        public int ItemId { 
            // ItemId starts at 0 because its field has no initializer, unlike SKUId, UOMId and the
            // other ids initialised to -1 at the top of the class.
            get {
                return itemid;
            }
            set {
                itemid = value;
            }
        }
        
        public string ItemCode { 
            get {
                return itemcode;
            }
            set {
                itemcode = value;
            }
        }
        
        public string ItemName { 
            get {
                return itemname;
            }
            set {
                itemname = value;
            }
        }
        
        public int SKUId { 
            // SKUId returns -1 on a new object and exactly what was last assigned afterwards; the
            // setter does not check the value against ItemDefaultSKUId or StockSkuId.
            get {
                return skuid;
            }
            set {
                skuid = value;
            }
        }
        
        public string SKUName { 
            get {
                return skuname;
            }
            set {
                skuname = value;
            }
        }
        
        public int UOMId { 
            // UOMId and RatePerUOMId both start at -1, while StockUOMId starts at 0. The three
            // unit ids are set independently, and nothing here converts quantities between them.
            get {
                return uomid;
            }
            set {
                uomid = value;
            }
        }
        
        public string UOMCode { 
            get {
                return uomcode;
            }
            set {
                uomcode = value;
            }
        }
        
        public string UOMName { 
            get {
                return uomname;
            }
            set {
                uomname = value;
            }
        }
        
        public int RatePerUOMId { 
            get {
                return rateperuomid;
            }
            set {
                rateperuomid = value;
            }
        }
        
        public string RatePerUOMCode { 
            get {
                return rateperuomcode;
            }
            set {
                rateperuomcode = value;
            }
        }
        
        public string RatePerUOMName { 
            get {
                return rateperuomname;
            }
            set {
                rateperuomname = value;
            }
        }
        
        public int ItemUOMSetId { 
            // ItemUOMSetId starts at -1 and is not linked to UOMId; setting one leaves the other
            // unchanged.
            get {
                return itemuomsetid;
            }
            set {
                itemuomsetid = value;
            }
        }
        
        public double ItemStock { 
            // ItemStock is a stored double with no lower bound, so negative stock is accepted as
            // given.
            get {
                return itemstock;
            }
            set {
                itemstock = value;
            }
        }
        
        public int MaterialAccountId { 
            get {
                return materialaccountid;
            }
            set {
                materialaccountid = value;
            }
        }
        
        public string MaterialAccountCode { 
            get {
                return materialaccountcode;
            }
            set {
                materialaccountcode = value;
            }
        }
        
        public string MaterialAccountName { 
            get {
                return materialaccountname;
            }
            set {
                materialaccountname = value;
            }
        }
        
        public int ItemAccountId { 
            get {
                return itemaccountid;
            }
            set {
                itemaccountid = value;
            }
        }
        
        public string ItemAccountCode { 
            get {
                return itemaccountcode;
            }
            set {
                itemaccountcode = value;
            }
        }
        
        public string ItemAccountName { 
            get {
                return itemaccountname;
            }
            set {
                itemaccountname = value;
            }
        }
        
        public int ItemAccountBillAllocationType { 
            // ItemAccountBillAllocationType is a raw int that starts at 0; the setter passes any
            // value straight to the field.
            get {
                return itemaccountbillallocationtype;
            }
            set {
                itemaccountbillallocationtype = value;
            }
        }
        
        public int ItemAccountGroupId { 
            get {
                return itemaccountgroupid;
            }
            set {
                itemaccountgroupid = value;
            }
        }
        
        public int ItemTolleranceType { 
            get {
                return itemtollerancetype;
            }
            set {
                itemtollerancetype = value;
            }
        }
        
        public double ItemTolleranceValue { 
            get {
                return itemtollerancevalue;
            }
            set {
                itemtollerancevalue = value;
            }
        }
        
        public double ItemRate { 
            get {
                return itemrate;
            }
            set {
                itemrate = value;
            }
        }
        
        public int CurrencyId { 
            get {
                return currencyid;
            }
            set {
                currencyid = value;
            }
        }
        
        public string CurrencyCode { 
            get {
                return currencycode;
            }
            set {
                currencycode = value;
            }
        }
        
        public string CurrencyName { 
            get {
                return currencyname;
            }
            set {
                currencyname = value;
            }
        }
        
        public double ItemCurrencyConversion { 
            // ItemCurrencyConversion starts at 0, not 1. A caller that multiplies ItemRate by it
            // without setting it first gets 0, for example 12.5 × 0 = 0.
            get {
                return itemcurrencyconversion;
            }
            set {
                itemcurrencyconversion = value;
            }
        }
        
        public int ItemIsFreeApplicable { 
            get {
                return itemisfreeapplicable;
            }
            set {
                itemisfreeapplicable = value;
            }
        }
        
        public int ItemIsBatchStock { 
            get {
                return itemisbatchstock;
            }
            set {
                itemisbatchstock = value;
            }
        }
        
        public int ItemIsUniqueBatch { 
            get {
                return itemisuniquebatch;
            }
            set {
                itemisuniquebatch = value;
            }
        }
        
        public int ItemIsPackingsDetailsRequired { 
            get {
                return itemispackingsdetailsrequired;
            }
            set {
                itemispackingsdetailsrequired = value;
            }
        }
        
        public int ItemPackId { 
            get {
                return itempackid;
            }
            set {
                itempackid = value;
            }
        }
        
        public string ItemPackName { 
            get {
                return itempackname;
            }
            set {
                itempackname = value;
            }
        }
        
        public int ItemPackConversiontype { 
            get {
                return itempackconversiontype;
            }
            set {
                itempackconversiontype = value;
            }
        }
        
        public double ItemPackConversionFactor { 
            // ItemPackConversionFactor starts at 0. Dividing a double by it does not throw: 10 /
            // 0.0 gives positive infinity and 0 / 0.0 gives NaN, so an unset factor can spread
            // these values silently.
            get {
                return itempackconversionfactor;
            }
            set {
                itempackconversionfactor = value;
            }
        }
        
        public int ItemTaxTableId { 
            // ItemTaxTableId starts at -1 even though TaxTableDTO already holds a constructed
            // object, and ItemDutyTableId behaves the same way with DutyTableDTO. The id and the
            // object are set separately, and neither updates the other.
            get {
                return itemtaxtableid;
            }
            set {
                itemtaxtableid = value;
            }
        }
        
        public int ItemDutyTableId { 
            get {
                return itemdutytableid;
            }
            set {
                itemdutytableid = value;
            }
        }
        
        public string FormReceived { 
            get {
                return formreceived;
            }
            set {
                formreceived = value;
            }
        }
        
        public string FormIssued { 
            get {
                return formissued;
            }
            set {
                formissued = value;
            }
        }
        
        public int IsFormReceived { 
            get {
                return isformreceived;
            }
            set {
                isformreceived = value;
            }
        }
        
        public int IsFormIssued { 
            get {
                return isformissued;
            }
            set {
                isformissued = value;
            }
        }
        
        public int ItemIsSKUApplicable { 
            get {
                return itemisskuapplicable;
            }
            set {
                itemisskuapplicable = value;
            }
        }
        
        public int ItemDefaultSKUId { 
            get {
                return itemdefaultskuid;
            }
            set {
                itemdefaultskuid = value;
            }
        }
        
        public string ItemDefaultSKUName { 
            get {
                return itemdefaultskuname;
            }
            set {
                itemdefaultskuname = value;
            }
        }
        
        public short ItemLeadTime { 
            // ItemLeadTime is a short, so an int lead time must be cast before it is assigned; see
            // the note on the field for how out-of-range values wrap.
            get {
                return itemleadtime;
            }
            set {
                itemleadtime = value;
            }
        }

        public int ItemRateType { 
            get {
                return itemratetype;
            }
            set {
                itemratetype = value;
            }
        }
        
        public double ItemPurchaseCost { 
            get {
                return itempurchasecost;
            }
            set {
                itempurchasecost = value;
            }
        }

        public int ItemPriceCategoryId {
            get {
                return itempricecategoryid;
            }
            set {
                itempricecategoryid = value;
            }
        }

        public string ItemPriceCategoryName { 
            get {
                return itempricecategoryname;
            }
            set {
                itempricecategoryname = value;
            }
        }

        public System.Collections.Generic.List<TalraVia.DTO.ItemParty.ItemPartyChargesDTO> ItemPartyChargesDTO { 
            // The getter returns the list object itself, so adding to or removing from the
            // returned list changes this DTO. The setter stores the given reference, so two DTOs
            // assigned the same list share its contents.
            get {
                return itempartychargesdto;
            }
            set {
                itempartychargesdto = value;
            }
        }

        public TalraVia.DTO.TaxTable.TaxTableDTO TaxTableDTO { 
            // TaxTableDTO returns the nested object, not a copy, so editing its members changes
            // this DTO. Assigning null through the setter removes the eagerly built instance.
            get {
                return taxtabledto;
            }
            set {
                taxtabledto = value;
            }
        }

        public TalraVia.DTO.DutyTable.DutyTableDTO DutyTableDTO { 
            get {
                return dutytabledto;
            }
            set {
                dutytabledto = value;
            }
        }
        
        public TalraVia.DTO.PriceList.PriceListDetailDTO PriceListDetailDTO { 
            get {
                return pricelistdetaildto;
            }
            set {
                pricelistdetaildto = value;
            }
        }
        
        public string ItemDefaultCmsId { 
            get {
                return itemdefaultcmsid;
            }
            set {
                itemdefaultcmsid = value;
            }
        }
        
        public string ImageUrl { 
            get {
                return imageurl;
            }
            set {
                imageurl = value;
            }
        }
        
        public int IsStockPosting { 
            get {
                return isstockposting;
            }
            set {
                isstockposting = value;
            }
        }
        
        public int StoreId { 
            get {
                return storeid;
            }
            set {
                storeid = value;
            }
        }
        
        public string StoreCode { 
            get {
                return storecode;
            }
            set {
                storecode = value;
            }
        }
        
        public string StoreName { 
            get {
                return storename;
            }
            set {
                storename = value;
            }
        }
        
        public int StockSkuId { 
            get {
                return stockskuid;
            }
            set {
                stockskuid = value;
            }
        }
        
        public string StockSkuCode { 
            get {
                return stockskucode;
            }
            set {
                stockskucode = value;
            }
        }
        
        public string StockSkuName { 
            get {
                return stockskuname;
            }
            set {
                stockskuname = value;
            }
        }
        
        public int StockOuId { 
            get {
                return stockouid;
            }
            set {
                stockouid = value;
            }
        }
        
        public string StockOuCode { 
            get {
                return stockoucode;
            }
            set {
                stockoucode = value;
            }
        }
        
        public string StockOuName { 
            get {
                return stockouname;
            }
            set {
                stockouname = value;
            }
        }
        
        public double ItemRejectedStock { 
            get {
                return itemrejectedstock;
            }
            set {
                itemrejectedstock = value;
            }
        }
        
        public double ItemReworkStock { 
            get {
                return itemreworkstock;
            }
            set {
                itemreworkstock = value;
            }
        }
        
        public double ItemOtherStock { 
            get {
                return itemotherstock;
            }
            set {
                itemotherstock = value;
            }
        }
        
        public int ModeOfPayment { 
            // ModeOfPayment returns 2 until a caller assigns another value; the setter takes any
            // int.
            get {
                return modeofpayment;
            }
            set {
                modeofpayment = value;
            }
        }
        
        public string PartyReferenceNumber { 
            // PartyReferenceNumber starts as an empty string rather than null, and
            // PartyReferenceDate, further down, starts at DateTime.MinValue.
            get {
                return partyreferencenumber;
            }
            set {
                partyreferencenumber = value;
            }
        }
        
        public System.DateTime PartyReferenceDate { 
            get {
                return partyreferencedate;
            }
            set {
                partyreferencedate = value;
            }
        }
        
        public int ItemPartyDetailId { 
            get {
                return itempartydetailid;
            }
            set {
                itempartydetailid = value;
            }
        }
        
        public TalraVia.DTO.DutyTable.DutyTableDTO GSTDutyTableDTO { 
            get {
                return gstdutytabledto;
            }
            set {
                gstdutytabledto = value;
            }
        }
        
        public int GSTTableId { 
            // GSTTableId starts at 0, whereas ItemTaxTableId and ItemDutyTableId start at -1, so
            // the three table ids do not share an unset value. GSTDutyTableDTO is not updated when
            // this id changes.
            get {
                return gsttableid;
            }
            set {
                gsttableid = value;
            }
        }

        public int GSTTariffId { 
            get {
                return gsttariffid;
            }
            set {
                gsttariffid = value;
            }
        }

        public string GSTTariffCode { 
            get {
                return gsttariffcode;
            }
            set {
                gsttariffcode = value;
            }
        }

        public int StockUOMId { 
            get {
                return stockuomid;
            }
            set {
                stockuomid = value;
            }
        }

        public string StockUOMCode { 
            get {
                return stockuomcode;
            }
            set {
                stockuomcode = value;
            }
        }
        
        public string StockUOMName { 
            get {
                return stockuomname;
            }
            set {
                stockuomname = value;
            }
        }
        
        public decimal ItemWeight { 
            get {
                return itemweight;
            }
            set {
                itemweight = value;
            }
        }

        public virtual System.Collections.Generic.IList<TalraVia.Poco.ItemAddon> ItemAddon { 
            // This property is virtual and typed as IList, so a derived class may supply its own
            // accessors. Callers should not assume the object returned is the List created with
            // the instance.
            get {
                return itemaddon;
            }
            set {
                itemaddon = value;
            }
        }
        
        public System.Collections.Generic.List<TalraVia.DTO.PriceList.PriceListDetailDTO> TempPrices { 
            // TempPrices starts as an empty list and returns the stored reference, so edits
            // through it change this DTO. It stands apart from the single PriceListDetailDTO
            // object.
            get {
                return tempprices;
            }
            set {
                tempprices = value;
            }
        }
        
        /// <summary>
        /// The element type comes from the lowercase "evrenia" namespace, which is a different
        /// namespace from this class's own.
        /// </summary>
        public System.Collections.Generic.List<TalraVia.DTO.Item.HistoryDocumentDTO> HistoryDocumentDTO { 
            get {
                // The element type is written in full as TalraVia.DTO.Item.HistoryDocumentDTO,
                // which names the same namespace this class is declared in. The list starts empty
                // and is returned by reference.
                return historydocumentdto;
            }
            set {
                historydocumentdto = value;
            }
        }
        
        public decimal ProductionQty { 
            get {
                return productionqty;
            }
            set {
                productionqty = value;
            }
        }
        
        public int LotId { 
            get {
                return lotid;
            }
            set {
                lotid = value;
            }
        }
        
        public string LotNumber { 
            get {
                return lotnumber;
            }
            set {
                lotnumber = value;
            }
        }
        
        public decimal PackQuantity { 
            // PackQuantity and Quantity are independent decimals, and neither is derived from the
            // other through ItemPackConversionFactor, which is a double.
            get {
                return packquantity;
            }
            set {
                packquantity = value;
            }
        }

        public decimal Quantity { 
            get {
                return quantity;
            }
            set {
                quantity = value;
            }
        }
        
        public int PackSetId { 
            get {
                return packsetid;
            }
            set {
                packsetid = value;
            }
        }

        public byte IsNonTransacted { 
            // IsNonTransacted is a byte flag, so it accepts 0 to 255, and an int source needs a
            // cast.
            get {
                return isnontransacted;
            }
            set {
                isnontransacted = value;
            }
        }
        
        public byte UOMNoOfDecimals { 
            get {
                return uomnoofdecimals;
            }
            set {
                uomnoofdecimals = value;
            }
        }

        public byte StockUOMNoOfDecimals { 
            get {
                return stockuomnoofdecimals;
            }
            set {
                stockuomnoofdecimals = value;
            }
        }

        public decimal MaxDiscPercentage { 
            // MaxDiscPercentage is stored as given. The setter accepts negative values and values
            // above 100 alike, and no discount is applied or capped anywhere in this class.
            get {
                return maxdiscpercentage;
            }
            set {
                maxdiscpercentage = value;
            }
        }
        
        public int QualityParameterSetId { 
            get {
                return qualityparametersetid;
            }
            set {
                qualityparametersetid = value;
            }
        }
        
        public System.Collections.Generic.List<ItemPicklistDTO> BomItemPicklistDTOs { 
            // BomItemPicklistDTOs starts as an empty list, so callers can add to it without
            // creating one. Assigning a new list replaces it, and assigning null removes it.
            get {
                return bomitempicklistdtos;
            }
            set {
                bomitempicklistdtos = value;
            }
        }

        public double StockPositionTotalQuantity { 
            // The stock-position properties return their stored doubles, which all start at 0, and
            // none recomputes the others; see the note on the fields.
            get {
                return stockpositiontotalquantity;
            }
            set {
                stockpositiontotalquantity = value;
            }
        }
        
        public double StockPositionReservedQuantity { 
            get {
                return stockpositionreservedquantity;
            }
            set {
                stockpositionreservedquantity = value;
            }
        }
        
        public double StockPositionReservedFor { 
            get {
                return stockpositionreservedfor;
            }
            set {
                stockpositionreservedfor = value;
            }
        }
        
        public double StockPositionReservedOthers { 
            get {
                return stockpositionreservedothers;
            }
            set {
                stockpositionreservedothers = value;
            }
        }
        
        public double StockPositionOpenQuantity { 
            get {
                return stockpositionopenquantity;
            }
            set {
                stockpositionopenquantity = value;
            }
        }
        
        public double StockPositionAvailableQuantity { 
            get {
                return stockpositionavailablequantity;
            }
            set {
                stockpositionavailablequantity = value;
            }
        }
        
        public string ItemComment { 
            // ItemComment returns an empty string on a new object, unlike ItemDescription and the
            // other text properties, which return null until set.
            get {
                return itemcomment;
            }
            set {
                itemcomment = value;
            }
        }
        
        public decimal SKUNetWeight { 
            get {
                return skunetweight;
            }
            set {
                skunetweight = value;
            }
        }

        public byte IsPrepaid { 
            get {
                return isprepaid;
            }
            set {
                isprepaid = value;
            }
        }
        
        public short NoOfPeriods { 
            // NoOfPeriods is a short while DeferalPlanId is an int starting at 0, not -1. The two
            // are stored independently, with no check that a plan is set when periods are.
            get {
                return noofperiods;
            }
            set {
                noofperiods = value;
            }
        }
        
        public int DeferalPlanId { 
            get {
                return deferalplanid;
            }
            set {
                deferalplanid = value;
            }
        }
        
        public int SizeSetId { 
            get {
                return sizesetid;
            }
            set {
                sizesetid = value;
            }
        }

        public byte ItemIsExpirytrackingRequired { 
            // ItemIsExpirytrackingRequired is a byte flag, whereas ItemIsBinTrackingRequired at
            // the end of the class is an int. The two tracking flags need different types when
            // assigned.
            get {
                return itemisexpirytrackingrequired;
            }
            set {
                itemisexpirytrackingrequired = value;
            }
        }
        
        public int ItemAliasId { 
            // ItemAliasId starts at -1, in contrast to BinId, StoreId and StockOuId, which start
            // at 0.
            get {
                return itemaliasid;
            }
            set {
                itemaliasid = value;
            }
        }

        public int BinId { 
            // BinId starts at 0 and BinNumber starts null. Nothing links them to
            // ItemIsBinTrackingRequired, so a bin can be set while the flag is 0, or the reverse.
            get {
                return binid;
            }
            set {
                binid = value;
            }
        }

        public string BinNumber { 
            get {
                return binnumber;
            }
            set {
                binnumber = value;
            }
        }


        public string ItemDescription { 
            get {
                return itemdescription;
            }
            set {
                itemdescription = value;
            }
        }

        
        public string ItemCategoryName { 
            get {
                return itemcategoryname;
            }
            set {
                itemcategoryname = value;
            }
        }
        
        public string ItemSubCategoryName { 
            get {
                return itemsubcategoryname;
            }
            set {
                itemsubcategoryname = value;
            }
        }

        public string ItemCount { 
            // ItemCount is a string, not a number, so it is stored exactly as given and starts
            // null; it is not related to Quantity or ItemStock.
            get {
                return itemcount;
            }
            set {
                itemcount = value;
            }
        }

        public string ItemContent { 
            get {
                return itemcontent;
            }
            set {
                itemcontent = value;
            }
        }

        public string ItemConstruction { 
            get {
                return itemconstruction;
            }
            set {
                itemconstruction = value;
            }
        }

        public string ItemWeave { 
            get {
                return itemweave;
            }
            set {
                itemweave = value;
            }
        }

        public decimal ItemWidth { 
            // ItemWidth and ItemGSM are decimals starting at 0, while the other descriptive fields
            // near them are strings starting null.
            get {
                return itemwidth;
            }
            set {
                itemwidth = value;
            }
        }

        public string ItemColour { 
            get {
                return itemcolour;
            }
            set {
                itemcolour = value;
            }
        }

        public decimal ItemGSM { 
            get {
                return itemgsm;
            }
            set {
                itemgsm = value;
            }
        }

        public string ItemFinish { 
            get {
                return itemfinish;
            }
            set {
                itemfinish = value;
            }
        }
        
        public decimal PackingPendingQuantity { 
            // PackingPendingQuantity is a stored decimal, not computed from Quantity or
            // PackQuantity.
            get {
                return packingpendingquantity;
            }
            set {
                packingpendingquantity = value;
            }
        }

        public int L1Id { 
            // L1Id starts at -1 while L1Code and L1Name start null. The same pattern repeats for
            // L2 to L5, and each setter changes only its own field.
            get {
                return l1id;
            }
            set {
                l1id = value;
            }
        }

        public string L1Code { 
            get {
                return l1code;
            }
            set {
                l1code = value;
            }
        }

        public string L1Name { 
            get {
                return l1name;
            }
            set {
                l1name = value;
            }
        }

        public int L2Id { 
            get {
                return l2id;
            }
            set {
                l2id = value;
            }
        }

        public string L2Code { 
            get {
                return l2code;
            }
            set {
                l2code = value;
            }
        }

        public string L2Name { 
            get {
                return l2name;
            }
            set {
                l2name = value;
            }
        }

        public int L3Id { 
            get {
                return l3id;
            }
            set {
                l3id = value;
            }
        }

        public string L3Code { 
            get {
                return l3code;
            }
            set {
                l3code = value;
            }
        }

        public string L3Name { 
            get {
                return l3name;
            }
            set {
                l3name = value;
            }
        }

        public int L4Id { 
            get {
                return l4id;
            }
            set {
                l4id = value;
            }
        }

        public string L4Code { 
            get {
                return l4code;
            }
            set {
                l4code = value;
            }
        }

        public string L4Name { 
            get {
                return l4name;
            }
            set {
                l4name = value;
            }
        }

        public int L5Id { 
            // L5Id ends the five id, code and name groups. No code checks that lower-numbered
            // groups are set before higher ones.
            get {
                return l5id;
            }
            set {
                l5id = value;
            }
        }
        
        public string L5Code { 
            get {
                return l5code;
            }
            set {
                l5code = value;
            }
        }

        public string L5Name { 
            get {
                return l5name;
            }
            set {
                l5name = value;
            }
        }

        public int ConsumptionItemAccountId { 
            // ConsumptionItemAccountId starts at 0, whereas ItemAccountId and MaterialAccountId
            // start at -1, so the account ids in this class do not share an unset value.
            get {
                return consumptionitemaccountid;
            }
            set {
                consumptionitemaccountid = value;
            }
        }

        public string ConsumptionItemAccountName { 
            get {
                return consumptionitemaccountname;
            }
            set {
                consumptionitemaccountname = value;
            }
        }
        
        public int ItemIsBinTrackingRequired { 
            // ItemIsBinTrackingRequired is an int flag that starts at 0 and accepts any int. Its
            // setter, like every setter in the class, stores the value without checks.
            get {
                return itemisbintrackingrequired;
            }
            set {
                itemisbintrackingrequired = value;
            }
        }
    }
}

/*
 * Carries one large set of invoice-related values: code strings for OU, period, party, store, tax
 * type, item and SKU beside the matching numeric ids, plus transaction-class settings, document
 * and version numbers, addresses, units, lot and pack, allocation ids and a department id. Every
 * property is a plain getter and setter over its own field, with no checks and no derived values.
 * Only sourcemodifiedon has an initializer, so on a fresh instance every other field holds its C#
 * default, and every string property except SourceModifiedOn reads null.
 */
namespace TalraVia.DTO.MMHead
{
    public class DumpInvoiceDTO
    {
        
        /// <summary>
        /// The code strings here and the ids below (OUID, PERIODID, PARTYID, STOREID, ITEMID, SKUID
        /// and the rest) are independent fields: setting a code neither looks up nor changes its
        /// id, so a caller must fill both sides to keep them consistent.
        /// </summary>
        string oucode;
        string periodcode;
        /// <summary>
        /// type is a plain string exposed as TYPE, and nothing here limits it to a set of values.
        /// </summary>
        string type;
        string partycode;
        string partybranchcode;
        string storecode;
        /// <summary>
        /// STORECODE/STOREID and TOSTORECODE/TOSTOREID are two separate store slots, and nothing
        /// here checks that they differ or that either is set.
        /// </summary>
        string tostorecode;
        string taxtype;
        string itemcode;
        string skucode;
        /// <summary>
        /// OUID, DELIVERYOUID and the later InterOuId are three separate ids that this class does
        /// not relate to one another.
        /// </summary>
        int ouid;
        int oucurrencyid;
        int deliveryouid;
        int periodid;
        int partyid;
        int partybranchid;
        int partybranchcurrencyid;
        int biztransactiontypeid;
        int otherchargeid;
        int additionalchargeid;
        /// <summary>
        /// These flags and post types are int rather than bool or enum, so any integer is accepted
        /// and stored unchanged; 0 is also what an unset field reads, so a stored 0 and a field
        /// never set cannot be told apart here.
        /// </summary>
        int isbatchcreationpossible;
        int ismovementtype;
        int accountposttype;
        int classinputposttype;
        int classoutputposttype;
        int classstockposttype;
        int classsfromaddress;
        int biztransactionclassid;
        int storeid;
        int tostoreid;
        int transactiontypeid;
        int itemid;
        /// <summary>
        /// ISBATCHSTOCK, ISUNIQUEBATCH and ISSTOCKPOSTING follow the same int-flag pattern, with 0
        /// serving as both the default and a storable value.
        /// </summary>
        int isbatchstock;
        int isuniquebatch;
        int isstockposting;
        /// <summary>
        /// The only field with an initializer, so SourceModifiedOn returns "" rather than null on a
        /// fresh instance; it is a string, not a DateTime, so no format is parsed or checked and
        /// whatever text a caller sets comes back unchanged.
        /// </summary>
        string sourcemodifiedon = "";
        int skuid;
        int accountid;
        string accountcode;
        int documentid;
        /// <summary>
        /// version is a plain int that the class never increments, so VERSION changes only when a
        /// caller sets it.
        /// </summary>
        int version;
        int paymenttermid;
        int routeid;
        int inchargeid;
        /// <summary>
        /// BillToAddressId and ShipToAddressId are independent, and setting one does not copy its
        /// value into the other.
        /// </summary>
        int billtoaddressid;
        int shiptoaddressid;
        int interouid;
        /// <summary>
        /// PurchaseUOMId and StockUomId are separate unit ids, and StockUomNoOfDecimals is stored
        /// next to them without being applied to any quantity or rate in this class.
        /// </summary>
        int purchaseuomid;
        string itemparticulars;
        int stockuomid;
        /// <summary>
        /// An int, so it can hold any count including negatives, and nothing here uses it to round
        /// ITEMWEIGHT or any other value.
        /// </summary>
        int stockuomnoofdecimals;
        int packid;
        int lotid;
        /// <summary>
        /// WARRANTYITEMID and WARRANTYSKUID form a second item/SKU pair that is stored apart from
        /// ITEMID and SKUID and not checked against them.
        /// </summary>
        int warrantyitemid;
        int warrantyskuid;
        /// <summary>
        /// ITEMWEIGHT is the only decimal in this class and is stored exactly as given, without
        /// rounding.
        /// </summary>
        decimal itemweight;
        int referenceemployeeid;
        int referencedocumentdetailid;
        int contracttypeid;
        int seasonid;
        /// <summary>
        /// CURRENCYID is a separate field from OUCURRENCYID and PARTYBRANCHCURRENCYID, and the
        /// three are not kept in step.
        /// </summary>
        int currencyid;
        int costcenterid;
        int l1id;
        int l2id;
        int l3id;
        int l4id;
        int l5id;
        /// <summary>
        /// HEADERALLOCATIONID and DETAILALLOCATIONID are two independent ids, and nothing here
        /// links a detail id to its header.
        /// </summary>
        int headerallocationid;
        int detailallocationid;
        /// <summary>
        /// ISBATCHDETAILS follows the same int-flag pattern and defaults to 0.
        /// </summary>
        int isbatchdetails;
        /// <summary>
        /// The ALLOTED-prefixed fields form a second reference set (document, detail, class, type
        /// and entity ids) stored beside the invoice's own DOCUMENTID and BIZTRANSACTIONCLASSID;
        /// none of them are copied from or checked against those.
        /// </summary>
        int alloteddocumentid;
        int alloteddocumentdetailid;
        int allotedbiztransactionclassid;
        /// <summary>
        /// allotedforprocessordespatch is an int, not a bool or enum, so it holds whatever integer
        /// the caller sets.
        /// </summary>
        int allotedforprocessordespatch;
        int allotedbiztransactiontypeid;
        int allotedobjectheaderentityid;
        int allotedobjectentityid;
        /// <summary>
        /// DEPARTMENTID starts at 0, unlike CustomMMFormationDTO, whose departmentid starts at -1,
        /// so code that moves a department id between the two must allow for their different unset
        /// values.
        /// </summary>
        int departmentid;

        public string OUCODE
        {
            get { return oucode; }
            set { oucode = value; }
        }

        public string PERIODCODE
        {
            get { return periodcode; }
            set { periodcode = value; }
        }

        public string TYPE
        {
            get { return type; }
            set { type = value; }
        }

        public string PARTYCODE
        {
            get { return partycode; }
            set { partycode = value; }
        }

        public string PARTYBRANCHCODE
        {
            get { return partybranchcode; }
            set { partybranchcode = value; }
        }

        public string STORECODE
        {
            get { return storecode; }
            set { storecode = value; }
        }

        public string TOSTORECODE
        {
            get { return tostorecode; }
            set { tostorecode = value; }
        }

        public string TAXTYPE
        {
            get { return taxtype; }
            set { taxtype = value; }
        }

        public string ITEMCODE
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string SKUCODE
        {
            get { return skucode; }
            set { skucode = value; }
        }

        public int OUID
        {
            get { return ouid; }
            set { ouid = value; }
        }

        public int OUCURRENCYID
        {
            get { return oucurrencyid; }
            set { oucurrencyid = value; }
        }

        public int DELIVERYOUID
        {
            get { return deliveryouid; }
            set { deliveryouid = value; }
        }

        public int PERIODID
        {
            get { return periodid; }
            set { periodid = value; }
        }

        public int PARTYID
        {
            get { return partyid; }
            set { partyid = value; }
        }

        public int PARTYBRANCHID
        {
            get { return partybranchid; }
            set { partybranchid = value; }
        }

        public int PARTYBRANCHCURRENCYID
        {
            get { return partybranchcurrencyid; }
            set { partybranchcurrencyid = value; }
        }

        public int BIZTRANSACTIONTYPEID
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }

        public int OTHERCHARGEID
        {
            get { return otherchargeid; }
            set { otherchargeid = value; }
        }

        public int ADDITIONALCHARGEID
        {
            get { return additionalchargeid; }
            set { additionalchargeid = value; }
        }

        public int ISBATCHCREATIONPOSSIBLE
        {
            get { return isbatchcreationpossible; }
            set { isbatchcreationpossible = value; }
        }

        public int ISMOVEMENTTYPE
        {
            get { return ismovementtype; }
            set { ismovementtype = value; }
        }

        public int ACCOUNTPOSTTYPE
        {
            get { return accountposttype; }
            set { accountposttype = value; }
        }

        public int CLASSINPUTPOSTTYPE
        {
            get { return classinputposttype; }
            set { classinputposttype = value; }
        }

        public int CLASSOUTPUTPOSTTYPE
        {
            get { return classoutputposttype; }
            set { classoutputposttype = value; }
        }

        public int CLASSSTOCKPOSTTYPE
        {
            get { return classstockposttype; }
            set { classstockposttype = value; }
        }

        public int CLASSSFROMADDRESS
        {
            get { return classsfromaddress; }
            set { classsfromaddress = value; }
        }

        public int BIZTRANSACTIONCLASSID
        {
            get { return biztransactionclassid; }
            set { biztransactionclassid = value; }
        }

        public int STOREID
        {
            get { return storeid; }
            set { storeid = value; }
        }

        public int TOSTOREID
        {
            get { return tostoreid; }
            set { tostoreid = value; }
        }

        public int TRANSACTIONTYPEID
        {
            get { return transactiontypeid; }
            set { transactiontypeid = value; }
        }

        public int ITEMID
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public int ISBATCHSTOCK
        {
            get { return isbatchstock; }
            set { isbatchstock = value; }
        }

        public int ISUNIQUEBATCH
        {
            get { return isuniquebatch; }
            set { isuniquebatch = value; }
        }

        public int ISSTOCKPOSTING
        {
            get { return isstockposting; }
            set { isstockposting = value; }
        }

        public int SKUID
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public int ACCOUNTID
        {
            get { return accountid; }
            set { accountid = value; }
        }

        public string ACCOUNTCODE
        {
            get { return accountcode; }
            set { accountcode = value; }
        }

        public int DOCUMENTID
        {
            get { return documentid; }
            set { documentid = value; }
        }

        public int VERSION
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// Several properties from here to SourceModifiedOn use mixed-case names while the ones
        /// around them are upper case; C# names are case-sensitive, so code that names these
        /// properties must use each spelling exactly as declared.
        /// </summary>
        public int PaymentTermId
        {
            get { return paymenttermid; }
            set { paymenttermid = value; }
        }

        public int RouteId
        {
            get { return routeid; }
            set { routeid = value; }
        }

        public int InchargeId
        {
            get { return inchargeid; }
            set { inchargeid = value; }
        }

        public int BillToAddressId
        {
            get { return billtoaddressid; }
            set { billtoaddressid = value; }
        }

        public int ShipToAddressId
        {
            get { return shiptoaddressid; }
            set { shiptoaddressid = value; }
        }

        public int InterOuId
        {
            get { return interouid; }
            set { interouid = value; }
        }

        public int PurchaseUOMId
        {
            get { return purchaseuomid; }
            set { purchaseuomid = value; }
        }

        public string ItemParticulars
        {
            get { return itemparticulars; }
            set { itemparticulars = value; }
        }

        public int StockUomId
        {
            get { return stockuomid; }
            set { stockuomid = value; }
        }

        public int StockUomNoOfDecimals
        {
            get { return stockuomnoofdecimals; }
            set { stockuomnoofdecimals = value; }
        }

        public int PackId
        {
            get { return packid; }
            set { packid = value; }
        }

        public int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }

        public string SourceModifiedOn
        {
            get { return sourcemodifiedon; }
            set { sourcemodifiedon = value; }
        }

        public int WARRANTYITEMID
        {
            get { return warrantyitemid; }
            set { warrantyitemid = value; }
        }

        public int WARRANTYSKUID
        {
            get { return warrantyskuid; }
            set { warrantyskuid = value; }
        }

        public decimal ITEMWEIGHT
        {
            get { return itemweight; }
            set { itemweight = value; }
        }

        public int REFERENCEEMPLOYEEID
        {
            get { return referenceemployeeid; }
            set { referenceemployeeid = value; }
        }

        public int REFERENCEDOCUMENTDETAILID
        {
            get { return referencedocumentdetailid; }
            set { referencedocumentdetailid = value; }
        }

        public int CONTRACTTYPEID
        {
            get { return contracttypeid; }
            set { contracttypeid = value; }
        }

        public int SEASONID
        {
            get { return seasonid; }
            set { seasonid = value; }
        }

        public int CURRENCYID
        {
            get { return currencyid; }
            set { currencyid = value; }
        }

        public int COSTCENTERID
        {
            get { return costcenterid; }
            set { costcenterid = value; }
        }

        public int L1ID
        {
            get { return l1id; }
            set { l1id = value; }
        }

        public int L2ID
        {
            get { return l2id; }
            set { l2id = value; }
        }

        public int L3ID
        {
            get { return l3id; }
            set { l3id = value; }
        }

        public int L4ID
        {
            get { return l4id; }
            set { l4id = value; }
        }

        public int L5ID
        {
            get { return l5id; }
            set { l5id = value; }
        }

        public int HEADERALLOCATIONID
        {
            get { return headerallocationid; }
            set { headerallocationid = value; }
        }

        public int DETAILALLOCATIONID
        {
            get { return detailallocationid; }
            set { detailallocationid = value; }
        }

        public int ISBATCHDETAILS
        {
            get { return isbatchdetails; }
            set { isbatchdetails = value; }
        }

        public int ALLOTEDDOCUMENTID
        {
            get { return alloteddocumentid; }
            set { alloteddocumentid = value; }
        }

        public int ALLOTEDDOCUMENTDETAILID
        {
            get { return alloteddocumentdetailid; }
            set { alloteddocumentdetailid = value; }
        }

        public int ALLOTEDBIZTRANSACTIONCLASSID
        {
            get { return allotedbiztransactionclassid; }
            set { allotedbiztransactionclassid = value; }
        }

        public int ALLOTEDFORPROCESSORDESPATCH
        {
            get { return allotedforprocessordespatch; }
            set { allotedforprocessordespatch = value; }
        }

        public int ALLOTEDBIZTRANSACTIONTYPEID
        {
            get { return allotedbiztransactiontypeid; }
            set { allotedbiztransactiontypeid = value; }
        }

        public int ALLOTEDOBJECTHEADERENTITYID
        {
            get { return allotedobjectheaderentityid; }
            set { allotedobjectheaderentityid = value; }
        }

        public int ALLOTEDOBJECTENTITYID
        {
            get { return allotedobjectentityid; }
            set { allotedobjectentityid = value; }
        }

        public int DEPARTMENTID
        {
            get { return departmentid; }
            set { departmentid = value; }
        }
    }
}

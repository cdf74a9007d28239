/*
 * Carries a from/to pair of OU ids with their currency ids, together with item, SKU, unit, rate,
 * quantity, party, transaction-class, store, tax and account values, all as plain read/write
 * properties. The property names are upper-case forms of the field names, and every getter and
 * setter only returns or stores its own field, so the object holds exactly what callers put in. No
 * field has an initializer, so a new instance has 0 in every int and decimal and null in every
 * string.
 */
namespace TalraVia.DTO.MMHead
{
    public class DumpBranchTransferDTO
    {
        /// <summary>
        /// The FROM and TO fields are independent: nothing checks that FROMOUID differs from TOOUID
        /// or that each currency id belongs to its OU.
        /// </summary>
        int fromouid;
        int fromoucurrencyid;
        int toouid;
        int tooucurrencyid;
        int itemid;
        string itemcode;
        string itemname;
        /// <summary>
        /// The IS-prefixed fields are int rather than bool, so they accept any integer; nothing
        /// here limits them to 0 and 1, and a consumer has to decide how a value such as 2 or -1 is
        /// read.
        /// </summary>
        int isbatchstock;
        int isuniquebatch;
        int isstockposting;
        /// <summary>
        /// PURCHASEUOMID and STOCKUOMID are two separate unit ids with no conversion factor stored
        /// between them, so this class does not tie QUANTITY to either unit.
        /// </summary>
        int purchaseuomid;
        int stockuomid;
        int skuid;
        /// <summary>
        /// RATE and QUANTITY are decimals stored independently, and no amount is derived from them
        /// in this class.
        /// </summary>
        decimal rate;
        decimal quantity;
        string remarks;
        int partyid;
        int partybranchid;
        int partybranchcurrencyid;
        /// <summary>
        /// This id and the following charge, class and post-type values are raw ints that no enum
        /// or lookup in this class ties to a meaning.
        /// </summary>
        int biztransactiontypeid;
        int otherchargeid;
        int additionalchargeid;
        int isbatchcreationpossible;
        int ismovementtype;
        int accountposttype;
        int classinputposttype;
        int classoutputposttype;
        int classstockposttype;
        int classsfromaddress;
        int biztransactionclassid;
        int storeid;
        int taxtransactiontypeid;
        /// <summary>
        /// ACCOUNTID and ACCOUNTCODE are separate fields that are not kept in step, so setting one
        /// leaves the other unchanged.
        /// </summary>
        int accountid;
        string accountcode;
        /// <summary>
        /// GROUPID is a plain int that starts at 0 and is not derived from any other field here.
        /// </summary>
        int groupid;

        public int FROMOUID
        {
            get { return fromouid; }
            set { fromouid = value; }
        }

        public int FROMOUCURRENCYID
        {
            get { return fromoucurrencyid; }
            set { fromoucurrencyid = value; }
        }

        public int TOOUID
        {
            get { return toouid; }
            set { toouid = value; }
        }

        public int TOOUCURRENCYID
        {
            get { return tooucurrencyid; }
            set { tooucurrencyid = value; }
        }

        public int ITEMID
        {
            get { return itemid; }
            set { itemid = value; }
        }

        public string ITEMCODE
        {
            get { return itemcode; }
            set { itemcode = value; }
        }

        public string ITEMNAME
        {
            get { return itemname; }
            set { itemname = value; }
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

        public int PURCHASEUOMID
        {
            get { return purchaseuomid; }
            set { purchaseuomid = value; }
        }

        public int STOCKUOMID
        {
            get { return stockuomid; }
            set { stockuomid = value; }
        }

        public int SKUID
        {
            get { return skuid; }
            set { skuid = value; }
        }

        public decimal RATE
        {
            get { return rate; }
            set { rate = value; }
        }

        public decimal QUANTITY
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public string REMARKS
        {
            get { return remarks; }
            set { remarks = value; }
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

        public int TAXTRANSACTIONTYPEID
        {
            get { return taxtransactiontypeid; }
            set { taxtransactiontypeid = value; }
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

        public int GROUPID
        {
            get { return groupid; }
            set { groupid = value; }
        }
    }
}

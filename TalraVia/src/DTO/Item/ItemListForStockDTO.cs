/*
 * Carries one item's stock movement line: document and reference numbers and dates, organisational
 * and location ids, item and SKU, quantities and their units, rate, cost and posted value, and the
 * split into good, rejected, rework and other quantities. Every property passes straight through
 * to its field, so nothing here derives one quantity from another or checks units. For example,
 * setting ItemListStockTransactionQuantity leaves ItemListStockQuantity unchanged, and callers
 * must fill each figure themselves. A new instance reads -1 for any id it was never given.
 */
using System;


namespace TalraVia.DTO.Item
{
    public class ItemListForStockDTO
    {
        string itemliststocknumber;
        string itemliststockreferencenumber;
        /// <summary>
        /// Each DateTime.UtcNow initializer runs separately when the object is built. Both dates
        /// therefore hold the UTC construction time but may differ by a few ticks, so callers
        /// wanting local time or two equal dates must set them.
        /// </summary>
        DateTime itemliststockdate = DateTime.UtcNow;
        DateTime itemliststockreferencedate = DateTime.UtcNow;
        /// <summary>
        /// Every int field in this class starts at -1 rather than 0, which keeps an id never
        /// assigned (-1) apart from one set to 0. A test for an unset store, pack or currency
        /// therefore compares with -1.
        /// </summary>
        int ouid = -1;
        int biztransactiontypeid = -1;
        int biztransactionclassid = -1;
        int objecttypeid = -1;
        int itemliststockobjectid = -1;
        /// <summary>
        /// The byte type and location codes have no initializer and start at 0, since a byte cannot
        /// hold -1; their code values are not defined in this class.
        /// </summary>
        byte itemliststocklocationtype;
        int allocationid = -1;
        int storeid = -1;
        int fromstoreid = -1;
        int tostoreid = -1;
        int workcenterid = -1;
        int partybranchid = -1;
        int itemid = -1;
        int skuid = -1;
        byte itemliststocktype;
        byte itemliststockmaterialownershiptype;
        /// <summary>
        /// The quantity, factor, rate, cost and value fields are doubles that start at 0 and get no
        /// rounding here, so totals built from them carry binary floating-point error.
        /// </summary>
        double itemliststocktransactionquantity;
        int uomid = -1;
        /// <summary>
        /// Conversion factors are stored as given and nothing here multiplies or divides by them.
        /// An unset factor stays 0, and dividing a double by it yields infinity or NaN rather than
        /// an exception.
        /// </summary>
        double itemliststockconversionfactor;
        double itemliststockquantity;
        double itemliststockpackquantity;
        int packid = -1;
        double itemliststockweight;
        int currencyid = -1;
        double itemliststockrateconversionfactor;
        double itemliststockrate;
        int rateperuomid = -1;
        double itemliststockcost;
        double itemliststockpostedcost;
        double itemliststockpostedvalue;
        double itemliststockgoodquantity;
        double itemliststockrejectedquantity;
        double itemliststockreworkquantity;
        double itemliststockotherquantity;
        double itemliststocktransactionactualquantity;
        double itemliststockactualquantity;
        /// <summary>
        /// The explicit 0 is the same value a byte field gets without an initializer.
        /// </summary>
        byte itemliststockitemType = 0;
        int transactionuomid = -1;
        double itemliststockoldquantity;


        public string ItemListStockNumber { get { return itemliststocknumber; } set { itemliststocknumber = value; } }    
        /// <summary>
        /// The property is named ItemListForStockDate while its field is itemliststockdate; both
        /// hold the same date set at construction.
        /// </summary>
        public DateTime ItemListForStockDate { get { return itemliststockdate; } set { itemliststockdate = value; } }
        public string ItemListStockReferenceNumber { get { return itemliststockreferencenumber; } set { itemliststockreferencenumber = value; } }
        public DateTime ItemListStockReferenceDate { get { return itemliststockreferencedate; } set { itemliststockreferencedate = value; } }
        public int OUId { get { return ouid; } set { ouid = value; } }
        public int BizTransactionTypeId { get { return biztransactiontypeid; } set { biztransactiontypeid = value; } }
        public int BizTransactionClassId { get { return biztransactionclassid; } set { biztransactionclassid = value; } }
        public int ObjectTypeId { get { return objecttypeid; } set { objecttypeid = value; } }
        public int ItemListStockObjectId { get { return itemliststockobjectid; } set { itemliststockobjectid = value; } }
        public byte ItemListStockLocationType { get { return itemliststocklocationtype; } set { itemliststocklocationtype = value; } }
        public int AllocationId { get { return allocationid; } set { allocationid = value; } }
        public int StoreId { get { return storeid; } set { storeid = value; } }
        public int FromStoreId { get { return fromstoreid; } set { fromstoreid = value; } }
        public int ToStoreId { get { return tostoreid; } set { tostoreid = value; } }
        public int WorkCenterId { get { return workcenterid; } set { workcenterid = value; } }
        public int PartyBranchId { get { return partybranchid; } set { partybranchid = value; } }
        public int ItemId { get { return itemid; } set { itemid = value; } }
        public int SKUId { get { return skuid; } set { skuid = value; } }
        public byte ItemListStockType { get { return itemliststocktype; } set { itemliststocktype = value; } }
        public byte ItemListStockMaterialOwnershipType { get { return itemliststockmaterialownershiptype; } set { itemliststockmaterialownershiptype = value; } }
        public double ItemListStockTransactionQuantity { get { return itemliststocktransactionquantity; } set { itemliststocktransactionquantity = value; } }
        public int UOMId { get { return uomid; } set { uomid = value; } }
        public double ItemListStockConversionFactor { get { return itemliststockconversionfactor; } set { itemliststockconversionfactor = value; } }    
        public double ItemListStockQuantity { get { return itemliststockquantity; } set { itemliststockquantity = value; } }
        public double ItemListStockPackQuantity { get { return itemliststockpackquantity; } set { itemliststockpackquantity = value; } }
        public int PackId { get { return packid; } set { packid = value; } }
        public double ItemListStockWeight { get { return itemliststockweight; } set { itemliststockweight = value; } }
        public int CurrencyId { get { return currencyid; } set { currencyid = value; } }
        public double ItemListStockRateConversionFactor { get { return itemliststockrateconversionfactor; } set { itemliststockrateconversionfactor = value; } }
        public double ItemListStockRate { get { return itemliststockrate; } set { itemliststockrate = value; } }
        public int RatePerUOMId { get { return rateperuomid; } set { rateperuomid = value; } }
        public double ItemListStockCost { get { return itemliststockcost; } set { itemliststockcost = value; } }    
        public double ItemListStockPostedCost { get { return itemliststockpostedcost; } set { itemliststockpostedcost = value; } }    
        public double ItemListStockPostedValue { get { return itemliststockpostedvalue; } set { itemliststockpostedvalue = value; } }    
        public double ItemListStockGoodQuantity { get { return itemliststockgoodquantity; } set { itemliststockgoodquantity = value; } }
        public double ItemListStockRejectedQuantity { get { return itemliststockrejectedquantity; } set { itemliststockrejectedquantity = value; } }
        public double ItemListStockReworkQuantity { get { return itemliststockreworkquantity; } set { itemliststockreworkquantity = value; } }
        public double ItemListStockOtherQuantity { get { return itemliststockotherquantity; } set { itemliststockotherquantity = value; } }
        public double ItemListStockTransactionActualQuantity { get { return itemliststocktransactionactualquantity; } set { itemliststocktransactionactualquantity = value; } }
        public double ItemListStockActualQuantity { get { return itemliststockactualquantity; } set { itemliststockactualquantity = value; } }

        public byte ItemListStockItemType{get{return itemliststockitemType;}set{itemliststockitemType=value;} }

        public int TransactionUOMId { get { return transactionuomid; } set { transactionuomid = value; } }

        /// <summary>
        /// The old quantity is a separate field; setting ItemListStockQuantity does not copy the
        /// prior value into it.
        /// </summary>
        public double ItemListStockOldQuantity { get { return itemliststockoldquantity; } set { itemliststockoldquantity = value; } }    
    }
   
}

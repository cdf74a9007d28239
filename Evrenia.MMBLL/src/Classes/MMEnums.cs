namespace Evrenia.MMBLL
{
    /// <summary>
    /// Event ids of the MM screens that log and trigger under a menu id. No file gives these
    /// numbers; they are chosen in a range no known id uses (see README).
    /// </summary>
    public enum Menus
    {
        Casting = -1099999901,
        /// <summary>Entity id of a casting's stock posting: the id StockLib's casting branch tests.</summary>
        CastingStock = -1399999237,
        CashDiscount = -1099999903,
        CashDiscountDelete = -1099999904
    }

    /// <summary>
    /// Event ids of the MM masters that log and trigger under a module id (chosen values, see README).
    /// </summary>
    public enum Modules
    {
        DutyTable = -1099999905,
        DutyTariff = -1099999906
    }

    /// <summary>
    /// Event/mail ids raised by MM background jobs (chosen value, see README).
    /// </summary>
    public enum Triggers
    {
        CostPostingDone = -1099999907
    }

    /// <summary>
    /// Item BOM types as MITEM.BOMTYPE stores them (4 raw material, 5 nesting plan, as the given SQL reads them).
    /// </summary>
    public enum ItemType
    {
        RawMaterial = 4,
        Nesting = 5
    }

    /// <summary>
    /// Status a production detail line gets when its punch posts no stock. Chosen value 8, outside
    /// the indent release statuses 0-7.
    /// </summary>
    public enum StockStatus
    {
        NotApplicable = 8
    }

    /// <summary>
    /// Event ids of MM menus (chosen value, see README); BOM expansion shares the id of
    /// AutoNumberDet.AutoNumberType.Bomexpand, the same posting.
    /// </summary>
    public enum MenuName
    {
        BOM_Expansion = -1099999911
    }

    /// <summary>
    /// Event/mail ids of the BOM background postings (chosen values, see README).
    /// </summary>
    public static class AutoNumberDet
    {
        public static class AutoNumberType
        {
            public const int Bom = -1099999910;
            public const int Bomexpand = -1099999911;
        }
    }

    /// <summary>BOM line values of a root (production item) line, as BOMBLL.ExplosionAndLookup writes them.</summary>
    public enum Isitemchangeabletype
    {
        No = 0
    }

    /// <summary>Level of the root line of an expanded BOM.</summary>
    public enum BOMLevel
    {
        Production = 1
    }

    /// <summary>Input or output line of a BOM.</summary>
    public enum BOMIOType
    {
        Input = 0
    }

    /// <summary>Make or buy, as MITEM.ISMAKEORBUY stores it (0 make).</summary>
    public enum MakeOrBuyType
    {
        Make = 0
    }

    /// <summary>Quantity calculation type of a BOM line (0 constant).</summary>
    public enum ProductSpecType
    {
        Constant = 0
    }

    /// <summary>
    /// Event/mail ids of the routing import (chosen values, see README).
    /// </summary>
    public enum ForFrameApplicationCode
    {
        MMRoutingImport = -1099999912,
        MMRoutingImportError = -1099999913
    }

    /// <summary>How a transaction type's transfer posts stock (MBIZTRANSACTIONTYPE.TRANSFERSTOCKPOSTTYPE).</summary>
    public enum TransferStockPostType
    {
        None = 0,
        Input = 1,
        Output = 2,
        Previous = 3
    }

    /// <summary>MBIZTRANSACTIONTYPE.ISBATCHDETAILS: 0 batch details entered, 1 not.</summary>
    public enum IsBatchDetails
    {
        No = 1
    }

    /// <summary>
    /// Stock post type of a production item whose stock an earlier run posted (chosen value 5,
    /// after the stock post types 0-4).
    /// </summary>
    public static class StockPostingType
    {
        public const byte AlreadyPosted = 5;
    }
}

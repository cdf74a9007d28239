namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Type values of the lot lines an MM document writes: 0 Normal (regular location, own material,
    /// post type of the class input), 1 Yes (post type of the class output).
    /// </summary>
    public enum DocumentTypeDTO
    {
        Normal = 0,
        Yes = 1
    }

    /// <summary>MMDETAIL.STOCKPOSTTYPE of a movement line: increment brings stock in, decrement takes it out.</summary>
    public enum StockPostDTO
    {
        increment = 0,
        decrement = 1
    }

    /// <summary>OBJECTHEADERTYPEID of an MM document (as the lot and FAM lines of MMHeadBLL.InvoiceSaveAndBatchGrid and MMHeadLib.FixedAssetPosting).</summary>
    public enum ObjectHeaderTypeConstantsDTO
    {
        MMHead = -1899997952
    }

    /// <summary>OBJECTTYPEID of an MM document line.</summary>
    public enum ObjectTypeConstantsDTO
    {
        MM = -1899997854
    }

    /// <summary>BIZTRANSACTIONTYPE.STOCKPOSTTYPE as the MM checks read it (as TalraVia.Constant.Stock.PostingType).</summary>
    public enum StockPostTypeEnum
    {
        Negetive = 0,
        Positive = 1
    }

    /// <summary>Header type a finished-good work order line is allotted to: the production indent (TINDENT).</summary>
    public enum FinishedGoodWorkOrderBIZActionsEnum
    {
        BIZ_PRODUCTION_HEAD_ID = -1899997569
    }

    /// <summary>
    /// MM business actions: BIZ_SALE_ORDER is the header type of a line allotted to a sale order (an MM
    /// document, TMMHEAD); ProductionReceipt the class of a production receipt (chosen value).
    /// </summary>
    public enum MaterialManagementBIZActionsEnum
    {
        BIZ_SALE_ORDER = -1899997952,
        ProductionReceipt = -1499990001
    }

    /// <summary>TMMHEAD.STATUS of a document saved but not yet verified (updates keep statuses 0 and 1).</summary>
    public enum DocumentStatusCode
    {
        Entered = 0
    }

    /// <summary>Object type ids of MM lines that other documents are allotted to.</summary>
    public static class ObjectTypes
    {
        /// <summary>MMConsumptionDetail: a consumption line (chosen value).</summary>
        public enum ObjectTypeCodes
        {
            MMConsumptionDetail = -1899990004
        }
    }

    /// <summary>MMHeadDTO.UpdateItemParty: 4 leaves the item-party prices as they are (MMHeadBLL.AmendmentSaveNew).</summary>
    public enum ItemPartyStatus
    {
        NOUPDATENEEDED = 4
    }

    /// <summary>The action ItemPartyPosting does: 2 inserts or updates (MMHeadBLL.AmendmentSaveNew).</summary>
    public enum PostingPositionAction
    {
        ADD = 2
    }
}

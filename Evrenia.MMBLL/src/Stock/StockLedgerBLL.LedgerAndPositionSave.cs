/*
 * Rebuilds the stock ledger and stock positions of one business object from a list of item lines,
 * through the data access object the caller passes. It reads the transaction type and its class to
 * decide which lines are posted and how. It maps each line to a ledger entry and undoes the
 * position effect of the object's earlier ledger rows. Unless the class posts to WIP or the issue
 * type is 2, it derives cost-bearing copies and add/subtract pairs for item type 2 entries. It
 * then replaces the object's ledger rows and folds positive entries into positions, checking each
 * against stored stock before inserting or updating it. Any failure rolls back the data access
 * object and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia;
using Evrenia.FrameworkDAL;
using TalraVia.DTO;
using TalraVia.DTO.Item;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.AdminBLL;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
namespace Evrenia.MMBLL.Stock
{
    using Item = TalraVia.Poco.Item;
    using SKU = TalraVia.Poco.SKU;
    using Store = TalraVia.Poco.Store;
    public partial class StockLedgerBLL : IStockLedgerBLL
    {
        /// <summary>
        /// Returns true when every step completes; every failure throws instead, after rolling back
        /// GenericDal. The existing-ledger lookup, the reversal and the delete take the object id
        /// and object type from the first built entry and the OU from the session's work OU, so all
        /// lines are treated as one object.
        /// </summary>
        public bool StockLedgerAndPositionSave(int BizTransactionTypeId, List<ItemListForStockDTO> ItemListForStockDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            #region Varible Declarations

            // Entries built from the input lines; zero-value posting may replace this list before
            // the ledger is saved and the positions are built from it.
            List<StockLedgerDTO> StockLedgerDTOs = new List<StockLedgerDTO>();

            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Set only when zero-value posting builds at least one add/subtract pair; it then
            // decides which list replaces the entries. The method itself returns true regardless.
            bool result = false;
            // Reused for two number reservations: first the ledger row ids, then the ids of new
            // stock positions.
            AutoNumberDTO AutoNumberDTOs = new AutoNumberDTO();
            // True when the object already had ledger rows before this save. The stock check on an
            // existing position then also counts OldQunatity.
            bool StockExist = false;

            #endregion Varible Declarations

            try
            {
                // The transaction type supplies the issue type; its class, read next, supplies the
                // WIP flag and the posting modes for input, output and waste lines.
                BIZTransactionType BIZTransactionType = GenericDal.Get<BIZTransactionType>(BizTransactionTypeId, LoginDTO);
                Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass = GenericDal.Get<Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);

                byte IssueType = BIZTransactionType.IssueType;
                byte isWipPost = BIZTransactionClass.IsWipPosting;
                // StockPostType sets the sign of every position change: 0 adds good quantity, 1
                // subtracts it, 3 lets each position's own type decide. The three class post types
                // choose which lines are ledgered and which post type each entry carries.
                int StockPostType = BIZTransactionClass.StockPostType;
                byte InputPostType = BIZTransactionClass.InputPostType;
                byte OutputPost = BIZTransactionClass.OutputPosttype;
                byte WastePost = BIZTransactionClass.WastePosttype;


                // Re-created for every input line, so each list element is a separate object. The
                // position step below relies on this when it matches entries by reference.
                StockLedgerDTO AddStockLedgerDTOs = new StockLedgerDTO();

                // An input line is kept only when the class post type for its stock type (1 input,
                // 2 output, 3 waste) is 0 or 1, and that value becomes the entry's post type. A
                // line whose post type is any other value, or whose stock type is not 1 to 3, is
                // dropped. Each line has one stock type and each post type one value, so a line is
                // added at most once.
                for (int i = 0; i < ItemListForStockDTOs.Count; i++)
                {
                    AddStockLedgerDTOs = new StockLedgerDTO();
                    AddStockLedgerDTOs.StockLedgerStockLedgerNumber = ItemListForStockDTOs[i].ItemListStockNumber;
                    AddStockLedgerDTOs.StockLedgerStockLedgerDate = ItemListForStockDTOs[i].ItemListForStockDate;
                    AddStockLedgerDTOs.StockLedgerReferenceNumber = ItemListForStockDTOs[i].ItemListStockReferenceNumber;
                    AddStockLedgerDTOs.StockLedgerReferenceDate = ItemListForStockDTOs[i].ItemListStockReferenceDate;
                    AddStockLedgerDTOs.StoreId = ItemListForStockDTOs[i].StoreId;
                    AddStockLedgerDTOs.ObjectTypeId = ItemListForStockDTOs[i].ObjectTypeId;
                    AddStockLedgerDTOs.StockLedgerObjectId = ItemListForStockDTOs[i].ItemListStockObjectId;
                    AddStockLedgerDTOs.OUId = ItemListForStockDTOs[i].OUId;
                    AddStockLedgerDTOs.BizTransactionTypeId = ItemListForStockDTOs[i].BizTransactionTypeId;
                    AddStockLedgerDTOs.PartyBranchId = ItemListForStockDTOs[i].PartyBranchId;
                    AddStockLedgerDTOs.StockLedgerTransactionQuantity = ItemListForStockDTOs[i].ItemListStockTransactionQuantity;
                    AddStockLedgerDTOs.StockLedgerTransactionActualQuantity = ItemListForStockDTOs[i].ItemListStockTransactionActualQuantity;
                    AddStockLedgerDTOs.StockLedgerConversionFactor = ItemListForStockDTOs[i].ItemListStockConversionFactor;
                    AddStockLedgerDTOs.StockLedgerQuantity = ItemListForStockDTOs[i].ItemListStockQuantity;
                    AddStockLedgerDTOs.StockLedgerPackQuantity = ItemListForStockDTOs[i].ItemListStockPackQuantity;
                    AddStockLedgerDTOs.UOMId = ItemListForStockDTOs[i].UOMId;
                    AddStockLedgerDTOs.StockLedgerWeight = ItemListForStockDTOs[i].ItemListStockWeight;
                    AddStockLedgerDTOs.CurrencyId = ItemListForStockDTOs[i].CurrencyId;
                    AddStockLedgerDTOs.PackId = ItemListForStockDTOs[i].PackId;
                    AddStockLedgerDTOs.ItemId = ItemListForStockDTOs[i].ItemId;
                    AddStockLedgerDTOs.SKUId = ItemListForStockDTOs[i].SKUId;
                    AddStockLedgerDTOs.StockLedgerRateConversionFactor = ItemListForStockDTOs[i].ItemListStockRateConversionFactor;
                    AddStockLedgerDTOs.StockLedgerRate = ItemListForStockDTOs[i].ItemListStockRate;
                    AddStockLedgerDTOs.RatePerUOMId = ItemListForStockDTOs[i].RatePerUOMId;
                    AddStockLedgerDTOs.StockLedgerGoodQuantity = ItemListForStockDTOs[i].ItemListStockGoodQuantity;
                    AddStockLedgerDTOs.StockLedgerRejectedQuantity = ItemListForStockDTOs[i].ItemListStockRejectedQuantity;
                    AddStockLedgerDTOs.StockLedgerReworkQuantity = ItemListForStockDTOs[i].ItemListStockReworkQuantity;
                    AddStockLedgerDTOs.StockLedgerOtherQuantity = ItemListForStockDTOs[i].ItemListStockOtherQuantity;
                    AddStockLedgerDTOs.StockLedgerActualQuantity = ItemListForStockDTOs[i].ItemListStockActualQuantity;
                    // Example: InputPostType 1 and a line of stock type 1 skip this block and
                    // match the physical block below, giving an entry with post type 1.
                    if (InputPostType == 0)
                    {
                        if (ItemListForStockDTOs[i].ItemListStockType == 1)
                        {
                            AddStockLedgerDTOs.StockLedgerStockPostType = 0;
                            StockLedgerDTOs.Add(AddStockLedgerDTOs);
                        }
                    }
                    if (OutputPost == 0)
                    {
                        if (ItemListForStockDTOs[i].ItemListStockType == 2)
                        {
                            AddStockLedgerDTOs.StockLedgerStockPostType = 0;
                            StockLedgerDTOs.Add(AddStockLedgerDTOs);
                        }
                    }
                    if (WastePost == 0)
                    {
                        if (ItemListForStockDTOs[i].ItemListStockType == 3)
                        {
                            AddStockLedgerDTOs.StockLedgerStockPostType = 0;
                            StockLedgerDTOs.Add(AddStockLedgerDTOs);
                        }
                    }

                    //physical stockposting

                    if (InputPostType == 1)
                    {
                        if (ItemListForStockDTOs[i].ItemListStockType == 1)
                        {
                            AddStockLedgerDTOs.StockLedgerStockPostType = 1;
                            StockLedgerDTOs.Add(AddStockLedgerDTOs);
                        }
                    }
                    if (OutputPost == 1)
                    {
                        if (ItemListForStockDTOs[i].ItemListStockType == 2)
                        {
                            AddStockLedgerDTOs.StockLedgerStockPostType = 1;
                            StockLedgerDTOs.Add(AddStockLedgerDTOs);
                        }
                    }
                    if (WastePost == 1)
                    {
                        if (ItemListForStockDTOs[i].ItemListStockType == 3)
                        {
                            AddStockLedgerDTOs.StockLedgerStockPostType = 1;
                            StockLedgerDTOs.Add(AddStockLedgerDTOs);
                        }
                    }
                }
                string jsonstockledger = CommonFunctionFrameDAL.SerializeJson<List<StockLedgerDTO>>(StockLedgerDTOs);

                #region  StockLedger Validations


                // Thrown when no input line qualified, including an empty input list. Only reads
                // have run at this point, so nothing has changed yet.
                if (StockLedgerDTOs.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0136);

                }

                #endregion  StockLedger Validations
                // Receives the copies and pairs built by zero-value posting. If that section is
                // skipped, it stays empty and unused.
                List<StockLedgerDTO> AddStockLedgerDTOList = new List<StockLedgerDTO>();
                // Runs before the old rows are deleted, so each existing row still gives its
                // store, item, SKU and good quantity to undo. The stock check further down reads
                // positions after this reversal.
                if (StockLedgerDTOs.Count > 0)
                {
                    string query1 = "Select  stockledger from StockLedger stockledger where  stockledger.ObjectId=:objectid and stockledger.ObjectType.Id=:objecttypeid and stockledger.OU.Id=:ouid";
                    string[] paramname = new string[] { "ouid", "objectid", "objecttypeid" };
                    object[] paramvalue = new object[] { LoginDTO.WorkOUId, StockLedgerDTOs[0].StockLedgerObjectId, StockLedgerDTOs[0].ObjectTypeId };
                    // Produces the final query from the named placeholders and the values at the
                    // same positions in the two arrays, so names and values must stay aligned.
                    query1 = CommonFunctionFrameDAL.ChangedByNamedParam(query1, paramname, paramvalue);
                    IList<StockLedger> stockLedgerPoco = GenericDal.GetGenericCriteriaLoadQuery<StockLedger>(query1, LoginDTO);
                    // One update per existing ledger row. Two rows for the same store, item and
                    // SKU each change the position in turn.
                    for (int i = 0; i < stockLedgerPoco.Count; i++)
                    {
                        string transactionpostquery = "";
                        // Type 0 had added the good quantity, so it is taken off again. Type 1 had
                        // subtracted it, so it is added back.
                        if (StockPostType == 0)
                        {
                            transactionpostquery = @"UPDATE  StockPosition  stockposition set  stockposition.Quantity=stockposition.Quantity-:qunatity
       where 1=1 
             and stockposition.OU.Id=:ouid  
             and stockposition.Store.Id=:storeid            
             and stockposition.Item.Id=:itemid  
             and stockposition.SKU.Id=:skuid  
";
                        }
                        else if (StockPostType == 1)
                        {
                            transactionpostquery = @"UPDATE StockPosition  stockposition set  stockposition.Quantity=stockposition.Quantity+:qunatity
          where 1=1 
                and stockposition.OU.Id=:ouid  
                and stockposition.Store.Id=:storeid  
                and stockposition.Item.Id=:itemid  
                and stockposition.SKU.Id=:skuid
";
                        }
                        string[] paramname1 = new string[] { "ouid", "qunatity", "itemid", "storeid", "skuid" };
                        // The existing row supplies the store, item, SKU and good quantity. The OU
                        // is the session's work OU, not the row's own OU.
                        object[] paramvalue1 = new object[] { LoginDTO.WorkOUId, stockLedgerPoco[i].GoodQuantity, stockLedgerPoco[i].Item.Id, stockLedgerPoco[i].Store.Id, stockLedgerPoco[i].SKU.Id };
                        transactionpostquery = CommonFunctionFrameDAL.ChangedByNamedParam(transactionpostquery, paramname1, paramvalue1);
                        GenericDal.ExceuteHqlQuery(transactionpostquery, LoginDTO);
                    }
                }
                // Repeats the lookup only to record whether earlier rows exist. They are still
                // present here because the delete runs later.
                if (StockLedgerDTOs.Count > 0)
                {
                    string query1 = "Select  stockledger from StockLedger stockledger where  stockledger.ObjectId=:objectid and stockledger.ObjectType.Id=:objecttypeid and stockledger.OU.Id=:ouid";
                    string[] paramname = new string[] { "ouid", "objectid", "objecttypeid" };
                    object[] paramvalue = new object[] { LoginDTO.WorkOUId, StockLedgerDTOs[0].StockLedgerObjectId, StockLedgerDTOs[0].ObjectTypeId };
                    query1 = CommonFunctionFrameDAL.ChangedByNamedParam(query1, paramname, paramvalue);
                    IList<StockLedger> stockLedgerPoco = GenericDal.GetGenericCriteriaLoadQuery<StockLedger>(query1, LoginDTO);
                    if (stockLedgerPoco.Count > 0)
                    {
                        StockExist = true;
                    }

                }
                #region Zero Value Posting
                // Skipped for WIP-posting classes and for issue type 2; the entries built from the
                // input are then saved as they are.
                if ((isWipPost == 0) && (IssueType != 2))
                {
                    //Cost Calculation
                    double PostedCostSum = 0;
                    // Sums a unit cost over item type 1 entries: posted cost divided by good
                    // quantity. Example: entries with cost 100 over 10 and 60 over 3 give 10 + 20
                    // = 30.
                    for (int m = 0; m < StockLedgerDTOs.Count; m++)
                    {
                        if (StockLedgerDTOs[m].StockLedgerItemType == 1)
                        {
                            PostedCostSum = PostedCostSum + (StockLedgerDTOs[m].StockLedgerPostedCost / StockLedgerDTOs[m].StockLedgerGoodQuantity);
                        }

                    }

                    //zero value posting                   
                    for (int m = 0; m < StockLedgerDTOs.Count; m++)
                    {
                        #region zero value posting

                        // Copy of entry m with the MM head object type, location type 0, work
                        // center -1, conversion factor 1 and weight 0. Under class post type 0
                        // this copy is discarded when the pair below is built.
                        StockLedgerDTO ZeroPost = new StockLedgerDTO();
                        ZeroPost.StockLedgerStockLedgerNumber = StockLedgerDTOs[m].StockLedgerStockLedgerNumber;
                        ZeroPost.StockLedgerStockLedgerDate = StockLedgerDTOs[m].StockLedgerStockLedgerDate;
                        ZeroPost.StockLedgerReferenceNumber = StockLedgerDTOs[m].StockLedgerReferenceNumber;
                        ZeroPost.StockLedgerReferenceDate = StockLedgerDTOs[m].StockLedgerReferenceDate;
                        ZeroPost.OUId = StockLedgerDTOs[m].OUId;
                        ZeroPost.BizTransactionTypeId = StockLedgerDTOs[m].BizTransactionTypeId;
                        ZeroPost.ObjectTypeId = EntityConstant.ObjectMMHead;
                        ZeroPost.StockLedgerObjectId = StockLedgerDTOs[m].StockLedgerObjectId;
                        ZeroPost.AllocationId = StockLedgerDTOs[m].AllocationId;
                        ZeroPost.StockLedgerLocationType = 0;
                        ZeroPost.StoreId = StockLedgerDTOs[m].StoreId;
                        ZeroPost.WorkCenterId = -1;
                        ZeroPost.PartyBranchId = StockLedgerDTOs[m].PartyBranchId;
                        ZeroPost.ItemId = StockLedgerDTOs[m].ItemId;
                        ZeroPost.SKUId = StockLedgerDTOs[m].SKUId;
                        ZeroPost.StockLedgerStockPostType = StockLedgerDTOs[m].StockLedgerStockPostType;
                        ZeroPost.StockLedgerTransactionQuantity = StockLedgerDTOs[m].StockLedgerTransactionQuantity;
                        ZeroPost.StockLedgerActualQuantity = StockLedgerDTOs[m].StockLedgerActualQuantity;
                        ZeroPost.StockLedgerTransactionActualQuantity = StockLedgerDTOs[m].StockLedgerTransactionActualQuantity;
                        ZeroPost.StockLedgerGoodQuantity = StockLedgerDTOs[m].StockLedgerGoodQuantity;
                        ZeroPost.StockLedgerRejectedQuantity = StockLedgerDTOs[m].StockLedgerRejectedQuantity;
                        ZeroPost.StockLedgerReworkQuantity = StockLedgerDTOs[m].StockLedgerReworkQuantity;
                        ZeroPost.StockLedgerOtherQuantity = StockLedgerDTOs[m].StockLedgerOtherQuantity;
                        ZeroPost.UOMId = StockLedgerDTOs[m].UOMId;
                        ZeroPost.TransactionUOMId = StockLedgerDTOs[m].TransactionUOMId;
                        ZeroPost.StockLedgerConversionFactor = 1;
                        ZeroPost.StockLedgerQuantity = StockLedgerDTOs[m].StockLedgerQuantity;
                        ZeroPost.StockLedgerWeight = 0;
                        ZeroPost.StockLedgerRate = StockLedgerDTOs[m].StockLedgerRate;
                        ZeroPost.CurrencyId = StockLedgerDTOs[m].CurrencyId;
                        ZeroPost.RatePerUOMId = StockLedgerDTOs[m].RatePerUOMId;
                        ZeroPost.StockLedgerRateConversionFactor = StockLedgerDTOs[m].StockLedgerRateConversionFactor;
                        ZeroPost.StockLedgerPostedCost = StockLedgerDTOs[m].StockLedgerPostedCost;
                        ZeroPost.StockLedgerCost = StockLedgerDTOs[m].StockLedgerCost;
                        ZeroPost.PackId = StockLedgerDTOs[m].PackId;
                        ZeroPost.StockLedgerItemType = StockLedgerDTOs[m].StockLedgerItemType;
                        // Posted value is good quantity times posted cost. Example: good 4 and
                        // posted cost 25 give 100.
                        ZeroPost.StockLedgerPostedValue = (StockLedgerDTOs[m].StockLedgerGoodQuantity) * (StockLedgerDTOs[m].StockLedgerPostedCost);


                        // Under class post type 1 an item type 2 entry gets one copy with post
                        // type 2. Entries of any other item type, and any class post type other
                        // than 0 or 1, add nothing to the list here.
                        if (StockPostType == 1 && StockLedgerDTOs[m].StockLedgerItemType == 2)
                        {
                            ZeroPost.StockLedgerStockPostType = 2;
                            AddStockLedgerDTOList.Add(ZeroPost);
                        }

                        // On a class with stock post type 0, an item-type-2 line becomes a pair of
                        // entries. The pairs of all such lines are collected in the list.
                        if (StockPostType == 0 && StockLedgerDTOs[m].StockLedgerItemType == 2)
                        {
                            //part add
                            ZeroPost = new StockLedgerDTO();
                            ZeroPost.StockLedgerStockLedgerNumber = StockLedgerDTOs[m].StockLedgerStockLedgerNumber;
                            ZeroPost.StockLedgerStockLedgerDate = StockLedgerDTOs[m].StockLedgerStockLedgerDate;
                            ZeroPost.StockLedgerReferenceNumber = StockLedgerDTOs[m].StockLedgerReferenceNumber;
                            ZeroPost.StockLedgerReferenceDate = StockLedgerDTOs[m].StockLedgerReferenceDate;
                            ZeroPost.OUId = StockLedgerDTOs[m].OUId;
                            ZeroPost.BizTransactionTypeId = StockLedgerDTOs[m].BizTransactionTypeId;
                            ZeroPost.ObjectTypeId = EntityConstant.ObjectMMHead;
                            ZeroPost.StockLedgerObjectId = StockLedgerDTOs[m].StockLedgerObjectId;
                            ZeroPost.AllocationId = StockLedgerDTOs[m].AllocationId;
                            ZeroPost.StockLedgerLocationType = 0;
                            ZeroPost.StoreId = StockLedgerDTOs[m].StoreId;
                            ZeroPost.WorkCenterId = -1;
                            ZeroPost.PartyBranchId = StockLedgerDTOs[m].PartyBranchId;
                            ZeroPost.ItemId = StockLedgerDTOs[m].ItemId;
                            ZeroPost.SKUId = StockLedgerDTOs[m].SKUId;
                            ZeroPost.StockLedgerStockPostType = StockLedgerDTOs[m].StockLedgerStockPostType;
                            ZeroPost.StockLedgerTransactionQuantity = StockLedgerDTOs[m].StockLedgerTransactionQuantity;
                            ZeroPost.StockLedgerActualQuantity = StockLedgerDTOs[m].StockLedgerActualQuantity;
                            ZeroPost.StockLedgerTransactionActualQuantity = StockLedgerDTOs[m].StockLedgerTransactionActualQuantity;
                            ZeroPost.StockLedgerGoodQuantity = StockLedgerDTOs[m].StockLedgerGoodQuantity;
                            ZeroPost.StockLedgerRejectedQuantity = StockLedgerDTOs[m].StockLedgerRejectedQuantity;
                            ZeroPost.StockLedgerReworkQuantity = StockLedgerDTOs[m].StockLedgerReworkQuantity;
                            ZeroPost.StockLedgerOtherQuantity = StockLedgerDTOs[m].StockLedgerOtherQuantity;
                            ZeroPost.UOMId = StockLedgerDTOs[m].UOMId;
                            ZeroPost.TransactionUOMId = StockLedgerDTOs[m].TransactionUOMId;
                            ZeroPost.StockLedgerConversionFactor = 1;
                            ZeroPost.StockLedgerQuantity = StockLedgerDTOs[m].StockLedgerQuantity;
                            ZeroPost.StockLedgerWeight = 0;
                            ZeroPost.StockLedgerRate = StockLedgerDTOs[m].StockLedgerRate;
                            ZeroPost.CurrencyId = StockLedgerDTOs[m].CurrencyId;
                            ZeroPost.RatePerUOMId = StockLedgerDTOs[m].RatePerUOMId;
                            ZeroPost.StockLedgerRateConversionFactor = StockLedgerDTOs[m].StockLedgerRateConversionFactor;
                            // The add entry's posted cost is the summed unit cost times this
                            // entry's good quantity. Example: PostedCostSum 30 and good quantity 4
                            // give 120.
                            ZeroPost.StockLedgerPostedCost = PostedCostSum * StockLedgerDTOs[m].StockLedgerGoodQuantity;
                            ZeroPost.StockLedgerCost = StockLedgerDTOs[m].StockLedgerCost;
                            ZeroPost.PackId = StockLedgerDTOs[m].PackId;
                            ZeroPost.StockLedgerPostedValue = (StockLedgerDTOs[m].StockLedgerGoodQuantity) * (StockLedgerDTOs[m].StockLedgerPostedCost);

                            //physical stock for decrement
                            ZeroPost.StockLedgerStockPostType = 3;
                            ZeroPost.StockLedgerItemType = StockLedgerDTOs[m].StockLedgerItemType;
                            // The add entry carries post type 3, so the position step below, which
                            // takes post types 0 and 1 only, does not post it.
                            AddStockLedgerDTOList.Add(ZeroPost);

                            //part subtract
                            StockLedgerDTO ZeroPostSubtract = new StockLedgerDTO();
                            ZeroPostSubtract.StockLedgerStockLedgerNumber = StockLedgerDTOs[m].StockLedgerStockLedgerNumber;
                            ZeroPostSubtract.StockLedgerStockLedgerDate = StockLedgerDTOs[m].StockLedgerStockLedgerDate;
                            ZeroPostSubtract.StockLedgerReferenceNumber = StockLedgerDTOs[m].StockLedgerReferenceNumber;
                            ZeroPostSubtract.StockLedgerReferenceDate = StockLedgerDTOs[m].StockLedgerReferenceDate;
                            ZeroPostSubtract.OUId = StockLedgerDTOs[m].OUId;
                            ZeroPostSubtract.BizTransactionTypeId = StockLedgerDTOs[m].BizTransactionTypeId;
                            ZeroPostSubtract.ObjectTypeId = EntityConstant.ObjectMMHead;
                            ZeroPostSubtract.StockLedgerObjectId = StockLedgerDTOs[m].StockLedgerObjectId;
                            ZeroPostSubtract.AllocationId = StockLedgerDTOs[m].AllocationId;
                            ZeroPostSubtract.StockLedgerLocationType = 0;
                            ZeroPostSubtract.StoreId = StockLedgerDTOs[m].StoreId;
                            ZeroPostSubtract.WorkCenterId = -1;
                            ZeroPostSubtract.PartyBranchId = StockLedgerDTOs[m].PartyBranchId;
                            ZeroPostSubtract.ItemId = StockLedgerDTOs[m].ItemId;
                            ZeroPostSubtract.SKUId = StockLedgerDTOs[m].SKUId;
                            ZeroPostSubtract.StockLedgerStockPostType = StockLedgerDTOs[m].StockLedgerStockPostType;
                            ZeroPostSubtract.StockLedgerTransactionQuantity = StockLedgerDTOs[m].StockLedgerTransactionQuantity;
                            ZeroPostSubtract.StockLedgerActualQuantity = StockLedgerDTOs[m].StockLedgerActualQuantity;
                            ZeroPostSubtract.StockLedgerTransactionActualQuantity = StockLedgerDTOs[m].StockLedgerTransactionActualQuantity;
                            ZeroPostSubtract.StockLedgerGoodQuantity = StockLedgerDTOs[m].StockLedgerGoodQuantity;
                            ZeroPostSubtract.StockLedgerRejectedQuantity = StockLedgerDTOs[m].StockLedgerRejectedQuantity;
                            ZeroPostSubtract.StockLedgerReworkQuantity = StockLedgerDTOs[m].StockLedgerReworkQuantity;
                            ZeroPostSubtract.StockLedgerOtherQuantity = StockLedgerDTOs[m].StockLedgerOtherQuantity;
                            ZeroPostSubtract.UOMId = StockLedgerDTOs[m].UOMId;
                            ZeroPostSubtract.TransactionUOMId = StockLedgerDTOs[m].TransactionUOMId;
                            ZeroPostSubtract.StockLedgerConversionFactor = 1;
                            ZeroPostSubtract.StockLedgerQuantity = StockLedgerDTOs[m].StockLedgerQuantity;
                            ZeroPostSubtract.StockLedgerWeight = 0;
                            ZeroPostSubtract.StockLedgerRate = StockLedgerDTOs[m].StockLedgerRate;
                            ZeroPostSubtract.CurrencyId = StockLedgerDTOs[m].CurrencyId;
                            ZeroPostSubtract.RatePerUOMId = StockLedgerDTOs[m].RatePerUOMId;
                            ZeroPostSubtract.StockLedgerRateConversionFactor = StockLedgerDTOs[m].StockLedgerRateConversionFactor;
                            // The subtract entry uses the same product plus the entry's rate. With
                            // the numbers above and a rate of 5, it is 125.
                            ZeroPostSubtract.StockLedgerPostedCost = (PostedCostSum * StockLedgerDTOs[m].StockLedgerGoodQuantity) + StockLedgerDTOs[m].StockLedgerRate;
                            ZeroPostSubtract.StockLedgerCost = StockLedgerDTOs[m].StockLedgerCost;
                            ZeroPostSubtract.PackId = StockLedgerDTOs[m].PackId;
                            ZeroPostSubtract.StockLedgerPostedValue = (StockLedgerDTOs[m].StockLedgerGoodQuantity) * (StockLedgerDTOs[m].StockLedgerPostedCost);
                            //finished stock for decrement
                            ZeroPostSubtract.StockLedgerItemType = StockLedgerDTOs[m].StockLedgerItemType;
                            // Post type 0 makes this half of the pair the one that can reach the
                            // stock positions.
                            ZeroPostSubtract.StockLedgerStockPostType = 0;
                            AddStockLedgerDTOList.Add(ZeroPostSubtract);
                            // Marks that a pair exists, which makes the pair list replace every
                            // entry below.
                            result = true;
                        }

                        #endregion zero value posting

                    }
                    // When no pair was built, the added entries are merged into the original
                    // lines. Each original line takes the next unused added entry of the same item
                    // type, otherwise the original line is kept. For example, 1 added entry over 3
                    // lines gives 3 entries. If nothing was added, the original lines are kept.
                    if (!result)
                    {
                        // Keeps the original order of the entries, one output entry per original
                        // entry.
                        List<StockLedgerDTO> TempStockLedgerDTos = new List<StockLedgerDTO>();
                        for (int n = 0; n < StockLedgerDTOs.Count; n++)
                        {
                            // Finds the first remaining added entry with the same item type, or
                            // -1. Removing it afterwards stops one added entry from replacing two
                            // lines.
                            int k = AddStockLedgerDTOList.FindIndex(delegate (StockLedgerDTO st) { return st.StockLedgerItemType == StockLedgerDTOs[n].StockLedgerItemType; });
                            if (k >= 0)
                            {
                                TempStockLedgerDTos.Add(AddStockLedgerDTOList[k]);
                                AddStockLedgerDTOList.RemoveAt(k);
                            }
                            else
                            {
                                TempStockLedgerDTos.Add(StockLedgerDTOs[n]);
                            }
                        }
                        // The merged list has exactly as many entries as before.
                        StockLedgerDTOs = TempStockLedgerDTos;
                    }
                    else
                    {
                        // Only the pairs remain, so entries of other item types, such as item type
                        // 1, are neither saved nor posted in this case.
                        StockLedgerDTOs = AddStockLedgerDTOList;
                    }

                }


                #endregion Zero Value Posting
                #region StockLedger Delete
                // Removes all of the object's ledger rows before the new ones are saved, so a
                // repeated save replaces them rather than adding to them. The object type comes
                // from the first entry, which after zero-value posting is the MM head type.
                if (StockLedgerDTOs.Count > 0)
                {
                    string query1 = "Delete from StockLedger stockledger where  stockledger.ObjectId=:objectid and stockledger.ObjectType.Id=:objecttypeid and stockledger.OU.Id=:ouid";
                    string[] paramname = new string[] { "ouid", "objectid", "objecttypeid" };
                    object[] paramvalue = new object[] { LoginDTO.WorkOUId, StockLedgerDTOs[0].StockLedgerObjectId, StockLedgerDTOs[0].ObjectTypeId };
                    query1 = CommonFunctionFrameDAL.ChangedByNamedParam(query1, paramname, paramvalue);
                    GenericDal.ExceuteHqlQuery(query1, LoginDTO);

                }


                // Reserves one number per entry under the STOCKLEDGER key. Example: start 500 and
                // three entries give ids 500, 501 and 502.
                AutoNumberDTOs = GenericDal.GetNumber(StockLedgerDTOs.Count, "STOCKLEDGER", LoginDTO);

                #endregion StockLedger Delete


                #region StockLedger Save
                // Saves every entry, including zero-value copies with post types 2 and 3, although
                // only post types 0 and 1 reach positions.
                for (int i = 0; i < StockLedgerDTOs.Count; i++)
                {
                    StockLedger stockLedgerPoco = new StockLedger();
                    stockLedgerPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<StockLedger>(StockLedgerDTOs[i]);
                    stockLedgerPoco.Id = AutoNumberDTOs.StartNumber + i;
                    GenericDal.SaveWithoutEvent(stockLedgerPoco, LoginDTO);
                }
                #endregion StockLedger Save



                #region StockPositionSave
                // Positions collected from the saved entries, with one element for each distinct
                // OU, post type, store, item and SKU.
                List<StockPosition> addStokPositionList = new List<StockPosition>();
                StockPosition addListDTO = new StockPosition();
                List<StockPosition> AddStockPositionDTOs = new List<StockPosition>();
                bool boolvalue = true;
                // Each pass adds at most one contribution from entry i. An entry with good
                // quantity of 0 or less, or with a post type other than 0 or 1, leaves boolvalue
                // false and adds nothing.
                for (int i = 0; i < StockLedgerDTOs.Count; i++)
                {
                    // Entries with positive good quantity. Membership of entry i decides whether
                    // it may be posted.
                    List<StockLedgerDTO> TempStockLedgerDTOs = StockLedgerDTOs.FindAll(delegate (StockLedgerDTO st) { return st.StockLedgerGoodQuantity > 0; });

                    #region StockLedgerDtos validations

                    if (TempStockLedgerDTOs.Contains(StockLedgerDTOs[i]))
                    {
                        boolvalue = true;
                    }
                    else
                    {
                        boolvalue = false;
                    }

                    #endregion StockLedgerDtos validations
                    // A fresh position is built on every pass, so a contribution never carries
                    // quantity from an earlier entry.
                    addListDTO = new StockPosition();
                    for (int j = 0; j < TempStockLedgerDTOs.Count; j++)
                    {
                        // Each pass builds the position from line i only.
                        if (TempStockLedgerDTOs[j] != StockLedgerDTOs[i])
                        {
                            continue;
                        }
                        // Post types 2 and 3 from zero-value posting fall to the else branch and
                        // are not posted.
                        if ((TempStockLedgerDTOs[j].StockLedgerStockPostType == 0) || (TempStockLedgerDTOs[j].StockLedgerStockPostType == 1))
                        {
                            // Looks for a position already collected for the same OU, post type,
                            // store, item and SKU. A match receives this line's quantity instead of
                            // a second copy being added.
                            addStokPositionList = AddStockPositionDTOs.FindAll(delegate (StockPosition pos) { return ((pos.OU.Id == TempStockLedgerDTOs[j].OUId) && (pos.Type == TempStockLedgerDTOs[j].StockLedgerStockPostType) && (pos.Store.Id == TempStockLedgerDTOs[j].StoreId) && (pos.Item.Id == TempStockLedgerDTOs[j].ItemId) && (pos.SKU.Id == TempStockLedgerDTOs[j].SKUId)); });

                            #region StockPosition Add

                            // The position refers to OU, store, item and SKU through new objects
                            // that carry only their ids.
                            addListDTO.OU = new Evrenia.AdminDAL.Poco.OrganizationUnit();
                            addListDTO.OU.Id = TempStockLedgerDTOs[j].OUId;
                            addListDTO.Store = new Store();
                            addListDTO.Store.Id = TempStockLedgerDTOs[j].StoreId;
                            addListDTO.Item = new Item();
                            addListDTO.Item.Id = TempStockLedgerDTOs[j].ItemId;
                            addListDTO.SKU = new SKU();
                            addListDTO.SKU.Id = TempStockLedgerDTOs[j].SKUId;
                            addListDTO.Type = TempStockLedgerDTOs[j].StockLedgerStockPostType;

                            // Example: good quantity 5 gives +5 under class post type 0 and -5
                            // under type 1. Under type 3, the entry's own post type picks the
                            // sign.
                            if (StockPostType == 0)
                            {
                                addListDTO.Quantity = addListDTO.Quantity + TempStockLedgerDTOs[j].StockLedgerGoodQuantity;
                            }
                            else if (StockPostType == 1)
                            {
                                addListDTO.Quantity = addListDTO.Quantity + ((TempStockLedgerDTOs[j].StockLedgerGoodQuantity) * -1);
                            }
                            if (StockPostType == 3)
                            {
                                if (addListDTO.Type == 0)
                                {
                                    addListDTO.Quantity = addListDTO.Quantity + TempStockLedgerDTOs[j].StockLedgerGoodQuantity;
                                }
                                else if (addListDTO.Type == 1)
                                {
                                    addListDTO.Quantity = addListDTO.Quantity + ((TempStockLedgerDTOs[j].StockLedgerGoodQuantity) * -1);
                                }
                            }
                            // Shadow quantity is always written as 0 on positions built here.
                            addListDTO.ShadowQuantity = 0;
                            // Collects StockLedgerOldQuantity. The stock checks below show it in
                            // the error message and, on a re-save, add it to the sum.
                            addListDTO.OldQunatity = addListDTO.OldQunatity + TempStockLedgerDTOs[j].StockLedgerOldQuantity;

                            #endregion StockPosition Add


                        }
                        else
                        {
                            boolvalue = false;
                        }

                    }
                    #region StockPositionAdd
                    // check has stockposition in list
                    if ((addStokPositionList.Count == 0) && boolvalue)
                    {
                        // No collected position matched, so this contribution becomes a new
                        // element.
                        AddStockPositionDTOs.Add(addListDTO);
                    }
                    else if (boolvalue)
                    {
                        // Folds the contribution into the first match. Example: two type 0 entries
                        // of 5 and 3 for the same store, item and SKU end as one position of 8.
                        addStokPositionList[0].Quantity = addStokPositionList[0].Quantity + addListDTO.Quantity;
                        addStokPositionList[0].OldQunatity = addStokPositionList[0].OldQunatity + addListDTO.OldQunatity;
                    }

                    #endregion StockPositionAdd


                }
                // Each collected position is checked against the stored position and then either
                // inserted or applied as an update. The lookup matches OU, store, item and SKU but
                // not type, so positions of different types share one stored row here.
                for (int i = 0; i < AddStockPositionDTOs.Count; i++)
                {
                    string getStockPositionquery = @"select  stockpos.Quantity as StockPositionQuantity,stockpos.RejectedQuantity as StockPositionRejectedQuantity,stockpos.ReworkQuantity as StockPositionReworkQuantity,stockpos.OtherQuantity as StockPositionOtherQuantity  
           from StockPosition stockpos
            where  1=1
            and stockpos.Item.Id=:itemid
            and stockpos.Store.Id=:storeid
            and stockpos.SKU.Id=:skuid
            and stockpos.OU.Id=:ouid
";

                    string[] param = new string[] { "ouid", "itemid", "storeid", "skuid" };
                    object[] paramval = new object[] { LoginDTO.WorkOUId, AddStockPositionDTOs[i].Item.Id, AddStockPositionDTOs[i].Store.Id, AddStockPositionDTOs[i].SKU.Id };
                    getStockPositionquery = CommonFunctionFrameDAL.ChangedByNamedParam(getStockPositionquery, param, paramval);
                    IList<StockPositionDTO> availableDTOs = GenericDal.GetDistinctFieldsFromEachTableQuery<StockPositionDTO>(getStockPositionquery, LoginDTO, 0, 0);

                    // With no stored position, a negative quantity would start stock below zero.
                    // It is refused with the item code, names, OldQunatity and required quantity
                    // in the message.
                    if (availableDTOs.Count == 0)
                    {
                        if (AddStockPositionDTOs[i].Quantity < 0)
                        {
                            Item rateitemPoco = GenericDal.Get<Item>(AddStockPositionDTOs[i].Item.Id, LoginDTO);
                            SKU rateskuPoco = GenericDal.Get<SKU>(AddStockPositionDTOs[i].SKU.Id, LoginDTO);
                            throw new NotFoundException("Stock Issue not possible for the  Item Code : " + rateitemPoco.Code + ",   Item Name :  " + rateitemPoco.Name + ", SKU Name :  " + rateskuPoco.Name + ",  Stock Qty  is :   " + AddStockPositionDTOs[i].OldQunatity.ToString() + ",   Required Qty is :" + AddStockPositionDTOs[i].Quantity.ToString());
                        }
                        // Reserves as many STOCKPOSITION numbers as there are collected positions
                        // but uses only the first one for this insert. The reservation repeats for
                        // every new position.
                        AutoNumberDTOs = GenericDal.GetNumber(AddStockPositionDTOs.Count, "STOCKPOSITION", LoginDTO);
                        AddStockPositionDTOs[i].Id = AutoNumberDTOs.StartNumber;
                        GenericDal.SaveWithoutEvent(AddStockPositionDTOs[i], LoginDTO);
                    }
                    else
                    {
                        // For a first save the check is new quantity plus stored quantity.
                        // Example: stored 10 and a change of -12 give -2, which throws. For a
                        // re-save, OldQunatity is added to that sum.
                        if (StockExist == false)
                        {
                            if ((AddStockPositionDTOs[i].Quantity + (availableDTOs[0].StockPositionQuantity)) < 0)
                            {
                                Item rateitemPoco = GenericDal.Get<Item>(AddStockPositionDTOs[i].Item.Id, LoginDTO);
                                SKU rateskuPoco = GenericDal.Get<SKU>(AddStockPositionDTOs[i].SKU.Id, LoginDTO);
                                throw new NotFoundException("Stock Issue not possible for the  Item Code : " + rateitemPoco.Code + ",   Item Name :  " + rateitemPoco.Name + ", SKU Name :  " + rateskuPoco.Name + ",  Stock Qty  is :   " + AddStockPositionDTOs[i].OldQunatity.ToString() + ",   Required Qty is :" + AddStockPositionDTOs[i].Quantity.ToString());
                            }

                        }
                        else
                        {
                            if ((AddStockPositionDTOs[i].Quantity + (availableDTOs[0].StockPositionQuantity) + AddStockPositionDTOs[i].OldQunatity) < 0)
                            {
                                Item rateitemPoco = GenericDal.Get<Item>(AddStockPositionDTOs[i].Item.Id, LoginDTO);
                                SKU rateskuPoco = GenericDal.Get<SKU>(AddStockPositionDTOs[i].SKU.Id, LoginDTO);
                                throw new NotFoundException("Stock Issue not possible for the  Item Code : " + rateitemPoco.Code + ",   Item Name :  " + rateitemPoco.Name + ", SKU Name :  " + rateskuPoco.Name + ",  Stock Qty  is :   " + AddStockPositionDTOs[i].OldQunatity.ToString() + ",   Required Qty is :" + AddStockPositionDTOs[i].Quantity.ToString());
                            }
                        }

                        string transactionpostquery1 = "";
                        // The class post type picks the update: 0 adds and 1 subtracts. For type 3
                        // no query is set here, and the position's own type picks one below.
                        if (StockPostType == 0)
                        {
                            transactionpostquery1 = @"UPDATE StockPosition  stockposition set  stockposition.Quantity=stockposition.Quantity+:qunatity
          where 1=1 
                and stockposition.OU.Id=:ouid  
                and stockposition.Store.Id=:storeid  
                and stockposition.Item.Id=:itemid  
                and stockposition.SKU.Id=:skuid
";
                        }
                        else if (StockPostType == 1)
                        {
                            transactionpostquery1 = @"UPDATE  StockPosition  stockposition set  stockposition.Quantity=stockposition.Quantity-:qunatity
       where 1=1 
             and stockposition.OU.Id=:ouid  
             and stockposition.Store.Id=:storeid            
             and stockposition.Item.Id=:itemid  
             and stockposition.SKU.Id=:skuid  
";
                        }
                        if (transactionpostquery1 == "")
                        {
                            // Example: class type 3 with a position of type 1 and quantity -6
                            // subtracts 6 from the stored quantity.
                            if (StockPostType == 3 && AddStockPositionDTOs[i].Type == 0)
                            {
                                transactionpostquery1 = @"UPDATE StockPosition  stockposition set  stockposition.Quantity=stockposition.Quantity+:qunatity
          where 1=1 
                and stockposition.OU.Id=:ouid  
                and stockposition.Store.Id=:storeid  
                and stockposition.Item.Id=:itemid  
                and stockposition.SKU.Id=:skuid
";
                            }
                            else if (StockPostType == 3 && AddStockPositionDTOs[i].Type == 1)
                            {
                                transactionpostquery1 = @"UPDATE  StockPosition  stockposition set  stockposition.Quantity=stockposition.Quantity-:qunatity
       where 1=1 
             and stockposition.OU.Id=:ouid  
             and stockposition.Store.Id=:storeid            
             and stockposition.Item.Id=:itemid  
             and stockposition.SKU.Id=:skuid  
";
                            }
                        }

                        string[] paramname1 = new string[] { "ouid", "qunatity", "itemid", "storeid", "skuid" };
                        // The chosen query already states the direction, so the parameter is the
                        // absolute value. Example: class type 1 with quantity -4 passes 4 to a
                        // subtracting update, lowering the stored quantity by 4.
                        double quantity = AddStockPositionDTOs[i].Quantity;
                        if (quantity < 0)
                        {
                            quantity = quantity * -1;
                        }
                        object[] paramvalue1 = new object[] { LoginDTO.WorkOUId, quantity, AddStockPositionDTOs[i].Item.Id, AddStockPositionDTOs[i].Store.Id, AddStockPositionDTOs[i].SKU.Id };
                        transactionpostquery1 = CommonFunctionFrameDAL.ChangedByNamedParam(transactionpostquery1, paramname1, paramvalue1);
                        // Updates every stored position row that matches OU, store, item and SKU.
                        GenericDal.ExceuteHqlQuery(transactionpostquery1, LoginDTO);
                    }
                }
                #endregion StockPostionSave
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back work done through the caller's data access object before the
                // exception goes back to the caller.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }



    }
}

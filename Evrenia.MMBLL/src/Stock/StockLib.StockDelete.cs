/*
 * Reverses the stock effects of a source document (job card, MM head, packing, processing
 * production or production) when it is deleted. StockDelete is the entry point. It converts the
 * untyped DTO for the given EntityId and loads the document's BIZTransactionType and
 * BIZTransactionClass through GenericDal. It stops early for some post types, and otherwise calls
 * StockLedgerDelete and then StockPositionDelete. All three methods share the caller's GenericDal
 * and LoginDTO, so their writes belong to one unit of work. On any exception each method calls
 * GenericDal.Rollback before rethrowing.
 */
namespace Evrenia.MMBLL.Stock
{
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
    using Evrenia.FrameworkDAL.Constant;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.CustomCode.Stock;
    using TalraVia.DTO.JobCard;
    using TalraVia.DTO.MMHead;
    using TalraVia.DTO.Stock;
    using TalraVia.Poco;
    using System;
    using TalraVia.DTO.Pack;
    using Evrenia.AdminDAL.Poco;
    using TalraVia.DTO.ProcessingProduction;
    using System.Collections.Generic;
    using TalraVia.DTO.Production;
   
    
    
    public partial class StockLib : IStockLib
    {
        /// <summary>
        /// Picks the document id and transaction type id by EntityId and asks StockLedgerDAL for
        /// the text of a delete statement. It then runs that text through the caller's GenericDal
        /// with LoginDTO. The DAL only builds the query, so the delete joins whatever pending work
        /// GenericDal already holds. An EntityId that matches no branch deletes nothing and still
        /// returns true, which looks the same to the caller as a real delete.
        /// </summary>
        public bool StockLedgerDelete(object DTO, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal) 
        {
                ICommonFunctionFrameDAL CommonFM = null;
                CommonFM = new CommonFunctionFrameDAL();
                IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();

                try
                {
                    // The job card path is keyed by a literal rather than an EntityConstant, and
                    // the same literal is passed to DeleteStockLedgerDetails below. Changing one
                    // without the other would make the query target a different entity id than the
                    // branch that built it.
                    if (EntityId == -1899996464)
                    {
                        JobCardDTO JobCardDTO = new JobCardDTO();
                        JobCardDTO = CommonFM.ConvertObjecttoAny<JobCardDTO>(DTO);
                    
                        // Only job cards whose transaction type class id equals this literal get
                        // ledger rows removed. Any other job card falls through to return true
                        // with nothing deleted.
                        if (JobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999980)
                        {
                            // The arguments go in the order transaction type id, entity id,
                            // document id; every branch below keeps the same order with its own
                            // DTO's fields.
                            string DeleteStockLedgerDetailsQuery = StockLedgerDAL.DeleteStockLedgerDetails(JobCardDTO.BizTransactionTypeId, -1899996464, JobCardDTO.JobCardId);
                            GenericDal.ExceuteUpdateQuery(DeleteStockLedgerDetailsQuery, LoginDTO);
                        }
                    }
                    else if (EntityId == EntityConstant.ObjectMMHead)
                    {
                        MMHeadDTO MMHeadDTO = new MMHeadDTO();
                        // ConvertObjecttoAny maps the untyped DTO onto MMHeadDTO; the instance
                        // created on the line above is replaced by its result.
                        MMHeadDTO = CommonFM.ConvertObjecttoAny<MMHeadDTO>(DTO);

                        string DeleteStockLedgerDetailsQuery = StockLedgerDAL.DeleteStockLedgerDetails(MMHeadDTO.BizTransactionTypeId, EntityConstant.ObjectMMHead, MMHeadDTO.MMHeadId);
                        GenericDal.ExceuteUpdateQuery(DeleteStockLedgerDetailsQuery, LoginDTO);
                    }
                    else if (EntityId == EntityConstant.ObjectPacking)
                    {
                        PackingDTO PackingDTO = new PackingDTO();
                        PackingDTO = CommonFM.ConvertObjecttoAny<PackingDTO>(DTO);

                        string DeleteStockLedgerDetailsQuery = StockLedgerDAL.DeleteStockLedgerDetails(PackingDTO.BizTransactionTypeId, EntityConstant.ObjectPacking, PackingDTO.PackingId);
                        GenericDal.ExceuteUpdateQuery(DeleteStockLedgerDetailsQuery, LoginDTO);
                    }
                    else if (EntityId == EntityConstant.ObjectProcessingProduction)
                    {
                        ProcessingProductionDTO ProcessingProductionDTO = new ProcessingProductionDTO();
                        ProcessingProductionDTO = CommonFM.ConvertObjecttoAny<ProcessingProductionDTO>(DTO);

                        string DeleteStockLedgerDetailsQuery = StockLedgerDAL.DeleteStockLedgerDetails(ProcessingProductionDTO.BizTransactionTypeId, EntityConstant.ObjectProcessingProduction, ProcessingProductionDTO.ProcessingProductionId);
                        GenericDal.ExceuteUpdateQuery(DeleteStockLedgerDetailsQuery, LoginDTO);
                    }
                    else if (EntityId == EntityConstant.ObjectProduction)
                    {
                        ProductionDTO ProductionDTO = new ProductionDTO();
                        ProductionDTO = CommonFM.ConvertObjecttoAny<ProductionDTO>(DTO);

                        // ProductionDTO exposes its type id as BIZTransactionTypeId, unlike the
                        // BizTransactionTypeId used by the other DTOs.
                        string DeleteStockLedgerDetailsQuery = StockLedgerDAL.DeleteStockLedgerDetails(ProductionDTO.BIZTransactionTypeId, EntityConstant.ObjectProduction, ProductionDTO.ProductionId);
                        GenericDal.ExceuteUpdateQuery(DeleteStockLedgerDetailsQuery, LoginDTO);
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    // Rollback acts on the shared GenericDal, so it undoes the caller's pending
                    // work as well as this delete. If GenericDal is null, the failure raised
                    // inside the try is rethrown without any rollback.
                    if (GenericDal != null)
                    {
                        GenericDal.Rollback();
                    }

                    throw ex;
                }
                finally
                {
                    CommonFM = null;
                    StockLedgerDAL = null;
                }
        }
        
        /// <summary>
        /// Builds a list of StockPositionDTO rows from the document's lines and passes the whole
        /// list to StockPositionBLL.StockPositionSave with the shared GenericDal, once per branch.
        /// The post type of each row comes from BIZTransactionClass.StockPostType and, for MM
        /// heads, from BIZTransactionType.TransferStockPostType. The caller supplies both;
        /// StockDelete loads them by id. An EntityId that matches no branch saves nothing and
        /// returns true.
        /// </summary>
        public bool StockPositionDelete(object DTO, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, BIZTransactionClass BIZTransactionClass, BIZTransactionType BIZTransactionType)
        {
                ICommonFunctionFrameDAL CommonFM = null;
                CommonFM = new CommonFunctionFrameDAL();
                IStockPositionBLL StockPositionBLL = new StockPositionBLL();

                try
                {
                    // This instance is only a placeholder. Each row reassigns a fresh
                    // StockPositionDTO before it is filled. Reusing one object would leave every
                    // list entry pointing at the same row, holding the last line's values.
                    StockPositionDTO StockPositionDTO = new StockPositionDTO();

                    if (EntityId == EntityConstant.ObjectJobCard)
                    {
                        JobCardDTO JobCardDTO = new JobCardDTO();
                        JobCardDTO = CommonFM.ConvertObjecttoAny<JobCardDTO>(DTO);
                     
                        // This is the same class id literal that StockLedgerDelete checks, so job
                        // cards of other classes get no position rows and StockPositionSave is not
                        // called.
                        if (JobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == -1499999980)
                        {
                            List<StockPositionDTO> StockPositionDTOAdd = new List<StockPositionDTO>();
                            
                            // Produces one row per job card detail, all in the header's StoreId,
                            // with StockPostType fixed at 0 whatever the class says. Each row
                            // takes the detail's total quantity. An empty detail array still calls
                            // StockPositionSave, with an empty list.
                            for (int i = 0; i < JobCardDTO.JobCardDetailArray.Count; i++)
                            {
                                StockPositionDTO = new StockPositionDTO();
                                StockPositionDTO.OUId = JobCardDTO.OUId;
                                StockPositionDTO.StoreId = JobCardDTO.StoreId;
                                StockPositionDTO.ItemId = JobCardDTO.JobCardDetailArray[i].ItemId;
                                StockPositionDTO.SKUId = JobCardDTO.JobCardDetailArray[i].SKUId;
                                StockPositionDTO.StockPostType = 0;
                                StockPositionDTO.StockPositionQuantity = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                StockPositionDTOAdd.Add(StockPositionDTO);
                            }

                            StockPositionBLL.StockPositionSave(StockPositionDTOAdd,LoginDTO, 1, GenericDal);
                        }
                    }
                    else if (EntityId == EntityConstant.ObjectMMHead)
                    {
                        MMHeadDTO MMHeadDTO = new MMHeadDTO();
                        MMHeadDTO = CommonFM.ConvertObjecttoAny<MMHeadDTO>(DTO);

                        List<StockPositionDTO> StockPositionDTOAdd = new List<StockPositionDTO>();
                        for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                        {
                            Item ItemDTO = new Item();
                            // Reads each line's Item with its own GenericDal.Get call. Only items
                            // whose IsStockPosting is 0 produce rows; other lines are skipped
                            // without notice.
                            ItemDTO = GenericDal.Get<Item>(MMHeadDTO.MMDetailArray[i].ItemId, LoginDTO);

                            if (ItemDTO.IsStockPosting == 0)
                            {
                                // Class post types 3 and 4 take the transfer logic keyed on
                                // TransferStockPostType. Any other class value uses the single-row
                                // path in the else branch.
                                if (BIZTransactionClass.StockPostType == 3 || BIZTransactionClass.StockPostType == 4)
                                {
                                    // With TransferStockPostType 3, the first qualifying item ends
                                    // the whole method with true. StockPositionSave is never
                                    // reached, so no rows from this call are saved, including rows
                                    // already built for earlier lines.
                                    if (BIZTransactionType.TransferStockPostType == 3)
                                    {
                                        return true;
                                    }
                                    else if (BIZTransactionType.TransferStockPostType == 2)
                                    {
                                        // Type 2 writes two rows per line with the same quantity.
                                        // Pass k = 0 uses FromStoreId with post type 0, and pass k
                                        // = 1 uses ToStoreId with post type 1.
                                        for (int k = 0; k < 2; k++)
                                        {
                                            StockPositionDTO = new StockPositionDTO();
                                            StockPositionDTO.OUId = MMHeadDTO.OUId;
                                            StockPositionDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                            StockPositionDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;

                                            if (k == 0)
                                            {
                                                StockPositionDTO.StoreId = MMHeadDTO.FromStoreId;
                                                StockPositionDTO.StockPostType = 0;
                                            }
                                            else
                                            {
                                                StockPositionDTO.StoreId = MMHeadDTO.ToStoreId;
                                                StockPositionDTO.StockPostType = 1;
                                            }

                                            // The row quantity is the good quantity divided by the
                                            // line's conversion. For example, a good quantity of
                                            // 12 with a conversion of 4 gives 3 on each of the two
                                            // rows.
                                            StockPositionDTO.StockPositionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                            
                                            StockPositionDTOAdd.Add(StockPositionDTO);
                                        }
                                    }
                                    else
                                    {
                                        StockPositionDTO = new StockPositionDTO();
                                        StockPositionDTO.OUId = MMHeadDTO.OUId;
                                        // The header StoreId set here is always overwritten below
                                        // by ToStoreId or FromStoreId.
                                        StockPositionDTO.StoreId = MMHeadDTO.StoreId;
                                        StockPositionDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                        StockPositionDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;

                                        // TransferStockPostType 0 gives a single row in ToStoreId
                                        // with post type 1. Any other value that reaches here
                                        // (neither 2 nor 3) gives a row in FromStoreId with post
                                        // type 0.
                                        if (BIZTransactionType.TransferStockPostType == 0)
                                        {
                                            StockPositionDTO.StoreId = MMHeadDTO.ToStoreId;
                                            StockPositionDTO.StockPostType = 1;
                                        }
                                        else
                                        {
                                            StockPositionDTO.StoreId = MMHeadDTO.FromStoreId;
                                            StockPositionDTO.StockPostType = 0;
                                        }

                                        StockPositionDTO.StockPositionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;

                                        StockPositionDTOAdd.Add(StockPositionDTO);
                                    }

                                }
                                else
                                {
                                    // For classes that are not transfers, one row goes in the
                                    // header StoreId.
                                    StockPositionDTO = new StockPositionDTO();
                                    StockPositionDTO.OUId = MMHeadDTO.OUId;
                                    StockPositionDTO.StoreId = MMHeadDTO.StoreId;
                                    StockPositionDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                    StockPositionDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;

                                    // A class post type of 0 maps to a row type of 1, and every
                                    // other class value maps to 0. For example, class type 1
                                    // writes 0.
                                    if (BIZTransactionClass.StockPostType == 0)
                                    {
                                        StockPositionDTO.StockPostType = 1;
                                    }
                                    else
                                    {
                                        StockPositionDTO.StockPostType = 0;
                                    }

                                    // Uses the same good-quantity-over-conversion rule as the
                                    // transfer rows.
                                    StockPositionDTO.StockPositionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;

                                    StockPositionDTOAdd.Add(StockPositionDTO);
                                }
                            }
                        }

                        // Runs once after the loop. The list may be empty if no line's item had
                        // IsStockPosting 0.
                        StockPositionBLL.StockPositionSave(StockPositionDTOAdd, LoginDTO, 1, GenericDal);
                    }
                    else if (EntityId == EntityConstant.ObjectPacking)
                    {
                        PackingDTO PackingDTO = new PackingDTO();
                        PackingDTO = CommonFM.ConvertObjecttoAny<PackingDTO>(DTO);
            
                        List<StockPositionDTO> StockPositionDTOAdd = new List<StockPositionDTO>();              
                        // Packing yields exactly one row, built from the header's own item, SKU
                        // and store; there is no detail loop.
                        StockPositionDTO = new StockPositionDTO();
                        StockPositionDTO.OUId = PackingDTO.OUId;
                        StockPositionDTO.StoreId = PackingDTO.StoreId;
                        StockPositionDTO.ItemId = PackingDTO.ItemId;
                        StockPositionDTO.SKUId = PackingDTO.SKUId;

                        // Uses the same class mapping as the MM head non-transfer path: class 0
                        // gives 1, anything else gives 0. StockDelete never reaches here with
                        // class types 2, 3 or 4.
                        if (BIZTransactionClass.StockPostType == 0)
                        {
                            StockPositionDTO.StockPostType = 1;
                        }
                        else
                        {
                            StockPositionDTO.StockPostType = 0;
                        }

                        // The quantity is the packing's total net weight rather than a per-line
                        // quantity.
                        StockPositionDTO.StockPositionQuantity = PackingDTO.PackingTotalNetWeight;

                        StockPositionDTOAdd.Add(StockPositionDTO);

                        StockPositionBLL.StockPositionSave(StockPositionDTOAdd, LoginDTO, 1, GenericDal);
                    }
                    else if (EntityId == EntityConstant.ObjectProcessingProduction)
                    {
                        ProcessingProductionDTO ProcessingProductionDTO = new ProcessingProductionDTO();
                        ProcessingProductionDTO = CommonFM.ConvertObjecttoAny<ProcessingProductionDTO>(DTO);

                        List<StockPositionDTO> StockPositionDTOAdd = new List<StockPositionDTO>();
                        
                        // One row is built per production item, all in the header StoreId, each
                        // taking the item's output quantity.
                        for (int i = 0; i < ProcessingProductionDTO.ProductionItemArray.Count; i++)
                        {
                            StockPositionDTO = new StockPositionDTO();
                            StockPositionDTO.OUId = ProcessingProductionDTO.OUId;
                            StockPositionDTO.StoreId = ProcessingProductionDTO.StoreId;
                            StockPositionDTO.ItemId = ProcessingProductionDTO.ProductionItemArray[i].ItemId;
                            StockPositionDTO.SKUId = ProcessingProductionDTO.ProductionItemArray[i].SKUId;

                            if (BIZTransactionClass.StockPostType == 0)
                            {
                                StockPositionDTO.StockPostType = 1;
                            }
                            else
                            {
                                StockPositionDTO.StockPostType = 0;
                            }

                            StockPositionDTO.StockPositionQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity;

                            StockPositionDTOAdd.Add(StockPositionDTO);
                        }

                        StockPositionBLL.StockPositionSave(StockPositionDTOAdd, LoginDTO, 1, GenericDal);
                    }
                    else if (EntityId == EntityConstant.ObjectProduction)
                    {
                        ProductionDTO ProductionDTO = new ProductionDTO();
                        ProductionDTO = CommonFM.ConvertObjecttoAny<ProductionDTO>(DTO);
                      
                        List<StockPositionDTO> StockPositionDTOAdd = new List<StockPositionDTO>();
                        
                        // Only the first ProductionDetailArray entry is read, and any later
                        // entries contribute no rows. An empty ProductionDetailArray throws here,
                        // which reaches the catch and triggers a rollback.
                        for (int i = 0; i < ProductionDTO.ProductionDetailArray[0].ProductionItemsArray.Count; i++)
                        {
                            StockPositionDTO = new StockPositionDTO();
                            StockPositionDTO.OUId = ProductionDTO.OUId;
                            // Rows use the production's FromStoreId, not a plain StoreId.
                            StockPositionDTO.StoreId = ProductionDTO.FromStoreId;
                            StockPositionDTO.ItemId = ProductionDTO.ProductionDetailArray[0].ProductionItemsArray[i].ItemId;
                            StockPositionDTO.SKUId = ProductionDTO.ProductionDetailArray[0].ProductionItemsArray[i].SKUId;

                            if (BIZTransactionClass.StockPostType == 0)
                            {
                                StockPositionDTO.StockPostType = 1;
                            }
                            else
                            {
                                StockPositionDTO.StockPostType = 0;
                            }

                            StockPositionDTO.StockPositionQuantity = ProductionDTO.ProductionDetailArray[0].ProductionItemsArray[i].ProductionItemsGoodQuantity;

                            StockPositionDTOAdd.Add(StockPositionDTO);
                        }
                        StockPositionBLL.StockPositionSave(StockPositionDTOAdd, LoginDTO, 1, GenericDal);
                    }
                   
                    return true;
                }
                catch (Exception ex)
                {
                    // Same rollback-and-rethrow as StockLedgerDelete. When StockDelete is the
                    // caller, its own catch then runs Rollback a second time on the same
                    // GenericDal.
                    if (GenericDal != null)
                    {
                        GenericDal.Rollback();
                    }

                    throw ex;
                }
                finally
                {
                    CommonFM = null;
                    StockPositionBLL = null;
                }
        }

        /// <summary>
        /// Each branch converts the DTO, then loads the BIZTransactionType by the DTO's type id. It
        /// returns early if that type's StockPostType is 1. Next it loads the BIZTransactionClass
        /// via the type's BIZTransactionTypeClassId and returns early for excluded class post
        /// types. Only after that does it delete ledger rows and then position rows. Both skip
        /// paths and the work path return true, so callers cannot tell from the result whether
        /// anything was removed.
        /// </summary>
        public bool StockDelete(object DTO, int EntityId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
                ICommonFunctionFrameDAL CommonFM = null;
                CommonFM = new CommonFunctionFrameDAL();
              
                try
                {
                    // The job card branch is keyed by the same literal that StockLedgerDelete
                    // uses. The position call below instead passes EntityConstant.ObjectJobCard,
                    // which is the id StockPositionDelete checks.
                    if (EntityId == -1899996464)
                    {
                        JobCardDTO JobCardDTO = new JobCardDTO();
                        JobCardDTO = CommonFM.ConvertObjecttoAny<JobCardDTO>(DTO);

                        BIZTransactionType BIZTransactionTypeDTO = new BIZTransactionType();
                        BIZTransactionTypeDTO = GenericDal.Get<BIZTransactionType>(JobCardDTO.BizTransactionTypeId, LoginDTO);

                        // A transaction type whose StockPostType is 1 leaves ledger and positions
                        // untouched.
                        if (BIZTransactionTypeDTO.StockPostType == 1)
                        {
                            return true;
                        }

                        BIZTransactionClass BIZTransactionClassDTO = new BIZTransactionClass();
                        // The class is looked up from the loaded type's class id, not from the
                        // class id carried on the DTO.
                        BIZTransactionClassDTO = GenericDal.Get<BIZTransactionClass>(BIZTransactionTypeDTO.BIZTransactionTypeClassId, LoginDTO);

                        // For job cards and MM heads only class post type 2 is skipped. Types 3
                        // and 4 continue, and StockPositionDelete treats them as transfer classes
                        // for MM heads.
                        if (BIZTransactionClassDTO.StockPostType == 2)
                        {
                            return true;
                        }
                      
                        // Job cards must also carry the ProcessingJobCard class id on the DTO.
                        // Both helpers then check the DTO's class id against their own literal, so
                        // both conditions must hold for rows to change.
                        if (JobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == BizTransactionClassConstant.ProcessingJobCard)
                        {
                            // The ledger delete runs before the position update. If it throws, the
                            // position step never runs, and the helper has already rolled back
                            // before this method's catch rolls back again.
                            StockLedgerDelete(JobCardDTO, -1899996464, LoginDTO, GenericDal);

                            // The type and class loaded above are handed over, so
                            // StockPositionDelete does not read them again.
                            StockPositionDelete(JobCardDTO, EntityConstant.ObjectJobCard, LoginDTO, GenericDal, BIZTransactionClassDTO, BIZTransactionTypeDTO);
                        }
                    }
                    else if (EntityId == EntityConstant.ObjectMMHead)
                    {
                        MMHeadDTO MMHeadDTO = new MMHeadDTO();
                        MMHeadDTO = CommonFM.ConvertObjecttoAny<MMHeadDTO>(DTO);

                        BIZTransactionType BIZTransactionTypeDTO = new BIZTransactionType();
                        BIZTransactionTypeDTO = GenericDal.Get<BIZTransactionType>(MMHeadDTO.BizTransactionTypeId, LoginDTO);

                        if (BIZTransactionTypeDTO.StockPostType == 1)
                        {
                            return true;
                        }

                        BIZTransactionClass BIZTransactionClassDTO = new BIZTransactionClass();
                        BIZTransactionClassDTO = GenericDal.Get<BIZTransactionClass>(BIZTransactionTypeDTO.BIZTransactionTypeClassId, LoginDTO);

                        if (BIZTransactionClassDTO.StockPostType == 2)
                        {
                            return true;
                        }

                        StockLedgerDelete(MMHeadDTO, EntityConstant.ObjectMMHead, LoginDTO, GenericDal);

                        // StockPositionDelete may return early for MM heads with
                        // TransferStockPostType 3. In that case the ledger rows are already
                        // deleted but no positions are saved.
                        StockPositionDelete(MMHeadDTO, EntityConstant.ObjectMMHead, LoginDTO, GenericDal, BIZTransactionClassDTO, BIZTransactionTypeDTO);
                    }
                    else if (EntityId == EntityConstant.ObjectPacking)
                    {
                        PackingDTO PackingDTO = new PackingDTO();
                        PackingDTO = CommonFM.ConvertObjecttoAny<PackingDTO>(DTO);

                        BIZTransactionType BIZTransactionTypeDTO = new BIZTransactionType();
                        BIZTransactionTypeDTO = GenericDal.Get<BIZTransactionType>(PackingDTO.BizTransactionTypeId, LoginDTO);

                        if (BIZTransactionTypeDTO.StockPostType == 1)
                        {
                            return true;
                        }

                        BIZTransactionClass BIZTransactionClassDTO = new BIZTransactionClass();
                        BIZTransactionClassDTO = GenericDal.Get<BIZTransactionClass>(BIZTransactionTypeDTO.BIZTransactionTypeClassId, LoginDTO);

                        // Packing also skips class types 3 and 4, so the packing position branch
                        // only ever sees other class values.
                        if (BIZTransactionClassDTO.StockPostType == 2 || BIZTransactionClassDTO.StockPostType == 3 || BIZTransactionClassDTO.StockPostType == 4)
                        {
                            return true;
                        }

                        StockLedgerDelete(PackingDTO, EntityConstant.ObjectPacking, LoginDTO, GenericDal);

                        StockPositionDelete(PackingDTO, EntityConstant.ObjectPacking, LoginDTO, GenericDal, BIZTransactionClassDTO, BIZTransactionTypeDTO);
                    }
                    else if (EntityId == EntityConstant.ObjectProcessingProduction)
                    {
                        ProcessingProductionDTO ProcessingProductionDTO = new ProcessingProductionDTO();
                        ProcessingProductionDTO = CommonFM.ConvertObjecttoAny<ProcessingProductionDTO>(DTO);

                        BIZTransactionType BIZTransactionTypeDTO = new BIZTransactionType();
                        BIZTransactionTypeDTO = GenericDal.Get<BIZTransactionType>(ProcessingProductionDTO.BizTransactionTypeId, LoginDTO);

                        if (BIZTransactionTypeDTO.StockPostType == 1)
                        {
                            return true;
                        }

                        BIZTransactionClass BIZTransactionClassDTO = new BIZTransactionClass();
                        BIZTransactionClassDTO = GenericDal.Get<BIZTransactionClass>(BIZTransactionTypeDTO.BIZTransactionTypeClassId, LoginDTO);

                        // Same exclusion set as packing: class post types 2, 3 and 4 leave this
                        // document's stock untouched.
                        if (BIZTransactionClassDTO.StockPostType == 2 || BIZTransactionClassDTO.StockPostType == 3 || BIZTransactionClassDTO.StockPostType == 4)
                        {
                            return true;
                        }

                        StockLedgerDelete(ProcessingProductionDTO, EntityConstant.ObjectProcessingProduction, LoginDTO, GenericDal);

                        StockPositionDelete(ProcessingProductionDTO, EntityConstant.ObjectProcessingProduction, LoginDTO, GenericDal, BIZTransactionClassDTO, BIZTransactionTypeDTO);
                    }
                    else if (EntityId == EntityConstant.ObjectProduction)
                    {
                        ProductionDTO ProductionDTO = new ProductionDTO();
                        ProductionDTO = CommonFM.ConvertObjecttoAny<ProductionDTO>(DTO);

                        BIZTransactionType BIZTransactionTypeDTO = new BIZTransactionType();
                        BIZTransactionTypeDTO = GenericDal.Get<BIZTransactionType>(ProductionDTO.BIZTransactionTypeId, LoginDTO);

                        if (BIZTransactionTypeDTO.StockPostType == 1)
                        {
                            return true;
                        }

                        BIZTransactionClass BIZTransactionClassDTO = new BIZTransactionClass();
                        BIZTransactionClassDTO = GenericDal.Get<BIZTransactionClass>(BIZTransactionTypeDTO.BIZTransactionTypeClassId, LoginDTO);

                        // Same exclusion set as packing, applied before any ledger or position
                        // work for production.
                        if (BIZTransactionClassDTO.StockPostType == 2 || BIZTransactionClassDTO.StockPostType == 3 || BIZTransactionClassDTO.StockPostType == 4)
                        {
                            return true;
                        }

                        StockLedgerDelete(ProductionDTO, EntityConstant.ObjectProduction, LoginDTO, GenericDal);

                        StockPositionDelete(ProductionDTO, EntityConstant.ObjectProduction, LoginDTO, GenericDal, BIZTransactionClassDTO, BIZTransactionTypeDTO);
                    }
                    
                    return true;
                }
                catch (Exception ex)
                {
                    // Rolls back the shared GenericDal before rethrowing. Failures from the
                    // helpers arrive here after their own rollback has already run.
                    if (GenericDal != null)
                    {
                        GenericDal.Rollback();
                    }

                    throw ex;
                }
                finally
                {
                    CommonFM = null;
                }
        }
    }
}

/*
 * Builds the stock ledger rows that a saved business document should post and returns them to the
 * caller. StockNewSave picks one branch by EntityId and converts the untyped DTO into that
 * entity's DTO. Most branches then read the transaction type and its class through GenericDal and
 * turn each document line into zero, one or two StockLedgerDTO rows. Several branches return an
 * empty or partly built list early, based on the type's or class's StockPostType. With StockTag 1,
 * some branches first load the previously saved copy of the document and pass it to
 * StockLedgerDelete. ValidationCheckingOfStockLedger checks the list only when control reaches the
 * end, so an early return skips that check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.Stock;
using TalraVia.DTO.JobCard;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.AdminDAL.Poco;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using Evrenia.GenericBusinessLayer;
using TalraVia.DTO.Pack;
using TalraVia.DTO.WarpingProduction;
using TalraVia.DTO.SizingProduction;
using TalraVia.DTO.ProcessingProduction;
using TalraVia.DTO.WeavingProduction;
using TalraVia.DTO.Inspection;
using TalraVia.DTO.Heat;
using TalraVia.DTO.Casting;
using System.Data;
using TalraVia.DTO.Indent;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using TalraVia.DTO.Production;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
namespace Evrenia.MMBLL.Stock
{
    using Indent = TalraVia.Poco.Indent;
    using Item = TalraVia.Poco.Item;
    using Pattern = TalraVia.Poco.Pattern;
    using ProductCost = TalraVia.Poco.ProductCost;
    public partial class StockLib:IStockLib
    {
        /// <summary>
        /// Returns the rows that StockNewSave builds; it does not write them here. EntityId selects
        /// the branch and DTO is converted to that branch's type, so the two must match. StockTag 1
        /// turns on previous-copy handling in the job card, packing, processing production and MM
        /// head branches. In the production branch, StockTag 1 is the only way any row is built at
        /// all. TempCost is read only by the production branch, where it must hold cost entries for
        /// every item that is looked up. An EntityId matching no branch yields an empty list that
        /// still goes through validation.
        /// </summary>
        public List<StockLedgerDTO> StockNewSave<T>(object DTO, int StockTag, int EntityId, LoginDTO LoginDTO, Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL GenericDal, int openstocktag = 0, Boolean IsBatchPost = false, List<ProductCost> TempCost = null)
        {
            // Every path assigns ReturnList before returning, whether it is an early return inside
            // a branch or the final return after validation.
            List<StockLedgerDTO> ReturnList;
            // The helpers are created per call and set to null in the finally block, so no state
            // is carried from one call to the next through them.
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            IGenericBusinessBLL Business = new GenericBusinessBLL();
            // mergingdetaillist holds the routing rows read for an MM head document. Only the MM
            // head branch fills it, and the finally block clears it.
            List<SubContractMergingReleatedDTO> mergingdetaillist = new List<SubContractMergingReleatedDTO>();
            // subcombinestatus 1 means rows are added without the allocation-range filter. Only
            // the MM head branch sets it to 0, and it does so only when the routing rows form one
            // unbroken run of serial numbers.
            int subcombinestatus = 1;
            // These two stay -1 unless subcombinestatus is set to 0. They are compared only inside
            // blocks guarded by subcombinestatus == 0, so the -1 values never take part in a
            // comparison.
            int mingeneratedallocationid = -1;
            int maxgeneratedallocationid = -1;
            try
            {
                // StockLedgerList is the one list that every branch fills and returns. In the MM
                // head path, the loop after the line loop edits its rows in place, so rows already
                // added can still change before return.
                List<StockLedgerDTO> StockLedgerList = new List<StockLedgerDTO>();
                // This variable is reassigned with new StockLedgerDTO() before each row is filled.
                // The list keeps references, so filling a row without a fresh instance would
                // overwrite a row already added.
                StockLedgerDTO StockLedgerDTO = new StockLedgerDTO();
                List<StockPositionDTO> StockPositionList = new List<StockPositionDTO>();
                StockPositionDTO stockposition = new StockPositionDTO();
                int IsWipPosting = 1;
                int StockPostType = 2;
                int IssueType = 2;
                // All entity DTOs start as empty instances. ValidationCheckingOfStockLedger
                // receives all of them, so the ones this call does not convert reach it as these
                // fresh, non-null objects.
                JobCardDTO JobCardDTO = new JobCardDTO();
                MMHeadDTO MMHeadDTO = new MMHeadDTO();
                PackingDTO PackingDTO = new PackingDTO();
                ProcessingProductionDTO ProcessingProductionDTO = new ProcessingProductionDTO();
                ProductionDTO ProductionDTO = new ProductionDTO();
                HeatDTO HeatDTO = new HeatDTO();
                WarpingProductionDTO WarpingProductionDTO = new WarpingProductionDTO();
                SizingProductionDTO SizingProductionDTO = new SizingProductionDTO();
                WeavingProductionDTO WeavingProductionDTO = new WeavingProductionDTO();
                InspectionDTO InspectionDTO = new InspectionDTO();
                // The job card branch does not read the transaction type or class. It builds rows
                // only when the card has detail lines and its class is ProcessingJobCard; in every
                // other case it adds no rows and falls through to validation.
                if (EntityId == EntityConstant.ObjectJobCard)
                {
                    JobCardDTO = commonFunction.ConvertObjecttoAny<JobCardDTO>(DTO);
                    if (JobCardDTO.JobCardDetailArray.Count > 0)
                    {
                        if (JobCardDTO.BizTransactionTypeBIZTransactionTypeClassId == BizTransactionClassConstant.ProcessingJobCard)
                        {
                            // With StockTag 1, the stored copy of this job card is fetched by its
                            // id as a string and deserialized from JSON. That earlier copy, not
                            // the incoming DTO, is what is handed to StockLedgerDelete.
                            if (StockTag == 1)
                            {
                                string JobCardDTOString = Business.GetGenericId("JOBCARD", JobCardDTO.JobCardId, LoginDTO);
                                JobCardDTO JobCardDTOPrevious = new JobCardDTO();
                                JobCardDTOPrevious = commonFunction.JsonDeserializerString<JobCardDTO>(JobCardDTOString);
                                // StockLedgerDelete receives the earlier copy before any new row
                                // is built. The rows built below come only from the incoming
                                // JobCardDTO.
                                StockLedgerDelete(JobCardDTOPrevious, -1899996464, LoginDTO, GenericDal);
                                for (int i = 0; i < JobCardDTOPrevious.JobCardDetailArray.Count; i++)
                                {
                                    stockposition = new StockPositionDTO();
                                    stockposition.OUId = JobCardDTOPrevious.OUId;
                                    stockposition.StoreId = JobCardDTOPrevious.StoreId;
                                    stockposition.ItemId = JobCardDTOPrevious.JobCardDetailArray[i].ItemId;
                                    stockposition.SKUId = JobCardDTOPrevious.JobCardDetailArray[i].SKUId;
                                    stockposition.StockPostType = 0;
                                    stockposition.StockPositionQuantity = JobCardDTOPrevious.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                    StockPositionList.Add(stockposition);
                                }
                            }
                            // One row is built per job card line, with post type fixed at 1 and
                            // conversion factor 1. StockLedgerQuantity therefore equals the line's
                            // total quantity; for example, a total of 250 gives a quantity of 250
                            // and an actual quantity of 250.
                            for (int i = 0; i < JobCardDTO.JobCardDetailArray.Count; i++)
                            {
                                StockLedgerDTO = new StockLedgerDTO();
                                StockLedgerDTO.StockLedgerStockLedgerNumber = JobCardDTO.JobCardJobCardNumber;
                                StockLedgerDTO.StockLedgerStockLedgerDate = JobCardDTO.JobCardJobCardDate;
                                StockLedgerDTO.StockLedgerReferenceNumber = JobCardDTO.JobCardReferenceNumber;
                                StockLedgerDTO.StockLedgerReferenceDate = JobCardDTO.JobCardReferenceDate;
                                StockLedgerDTO.OUId = JobCardDTO.OUId;
                                StockLedgerDTO.BizTransactionTypeId = JobCardDTO.BizTransactionTypeId;
                                StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectJobCard;
                                StockLedgerDTO.StockLedgerObjectId = JobCardDTO.JobCardId;
                                // Job card rows use location type 0 and party branch -1, and take
                                // the store and work center from the card header rather than from
                                // the line.
                                StockLedgerDTO.StockLedgerLocationType = 0;
                                StockLedgerDTO.StoreId = JobCardDTO.StoreId;
                                StockLedgerDTO.WorkCenterId = JobCardDTO.WorkCenterId;
                                StockLedgerDTO.PartyBranchId = -1;
                                StockLedgerDTO.ItemId = JobCardDTO.JobCardDetailArray[i].ItemId;
                                StockLedgerDTO.SKUId = JobCardDTO.JobCardDetailArray[i].SKUId;
                                StockLedgerDTO.StockLedgerStockPostType = 1;
                                StockLedgerDTO.StockLedgerTransactionQuantity = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                StockLedgerDTO.StockLedgerTransactionActualQuantity = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalQuantity;
                                StockLedgerDTO.UOMId = JobCardDTO.JobCardDetailArray[i].UOMId;
                                StockLedgerDTO.StockLedgerConversionFactor = 1;
                                StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                // Weight comes from the line's total weight and is stored as
                                // given, without the conversion factor.
                                StockLedgerDTO.StockLedgerWeight = JobCardDTO.JobCardDetailArray[i].JobCardDetailTotalWeight;

                                StockLedgerList.Add(StockLedgerDTO);
                                stockposition = new StockPositionDTO();
                                stockposition.OUId = StockLedgerDTO.OUId;
                                stockposition.StoreId = StockLedgerDTO.StoreId;
                                stockposition.ItemId = StockLedgerDTO.ItemId;
                                stockposition.SKUId = StockLedgerDTO.SKUId;
                                stockposition.StockPostType = Convert.ToInt32(StockLedgerDTO.StockLedgerStockPostType);
                                stockposition.StockPositionQuantity = StockLedgerDTO.StockLedgerTransactionActualQuantity;
                                StockPositionList.Add(stockposition);
                            }
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectMMHead)
                {
                    MMHeadDTO = commonFunction.ConvertObjecttoAny<MMHeadDTO>(DTO);
                    // The query returns one row per distinct combination of routing serial number,
                    // combine indent and generated allocation for this document's lines. Only
                    // transaction classes in the listed set are included, and rows whose
                    // allocation, indent or combine indent is -1 are excluded.
                    string routingquerystring = @"SELECT DISTINCT e.ROUTINGDETAILSLNO as RoutingDetailSlNo,
       e.COMBINEINDENTID as CombineIndentId,
       b.GENERATEDALLOCATIONID as GeneratedAllocationId
        FROM   TMMHEAD a,
               TMMDETAIL b,
              MBIZTRANSACTIONTYPE c,
               TINDENTDETAIL d,
               TPOSTEDINDENTDETAIL e
        WHERE a.DOCUMENTID = b.DOCUMENTID
               AND a.BIZTRANSACTIONTYPEID = c.BIZTRANSACTIONTYPEID
               AND c.BIZTRANSACTIONCLASSID in(-1399999944,-1399999941,-1399999942,-1399999875) --Subcontractor DC,SubContract MIN and Inspection,SubContract Inspection,Material Return(Without Process)
               AND a.DOCUMENTID = :documentid
               AND b.GENERATEDALLOCATIONID = d.GENERATEALLOCATIONID
               AND d.INDENTDETAILID = e.INDENTDETAILID
               AND  b.GENERATEDALLOCATIONID<>-1 and e.INDENTID<>-1 and e.COMBINEINDENTID<>-1  
";
                    // The document id is written into the SQL text in place of the :documentid
                    // placeholder, rather than being passed as a bound parameter.
                    routingquerystring = routingquerystring.Replace(":documentid", MMHeadDTO.MMHeadId.ToString());
                    // The rows are read in the same session as the caller's work. Their count and
                    // order decide subcombinestatus below.
                    mergingdetaillist = GenericDal.ExceuteSelectQuerySameSession <SubContractMergingReleatedDTO>(routingquerystring, LoginDTO, -1, -1);
                    // With no routing row or a single routing row, there is nothing to merge, so
                    // the filter stays off.
                    if (mergingdetaillist.Count == 0 || mergingdetaillist.Count == 1)
                    {
                        subcombinestatus = 1;
                    }
                    else 
                    {
                        // Grouping by CombineIndentId and taking the first row of each group gives
                        // one row per distinct combine indent. Com.Count is therefore the number
                        // of combine indents involved.
                        List<SubContractMergingReleatedDTO> Com = mergingdetaillist.GroupBy(Current => new { Current.CombineIndentId }).Select(EmployeeRecords => EmployeeRecords.First()).ToList();
                        // The serial-number check runs only when every routing row belongs to one
                        // combine indent. Rows spread over two or more combine indents leave the
                        // filter off.
                        if (Com.Count == 1)
                        {
                            int tempslno = 0;
                            Boolean diffrence = false;
                            // Com.Count is 1 here, so the outer loop runs once. The inner loop
                            // takes the first row's serial number as the base and expects the row
                            // at position j to carry base + j, in the order the query returned the
                            // rows.
                            for (int i = 0; i < Com.Count; i++)
                            {
                                for (int j = 0; j < mergingdetaillist.Count; j++)
                                {
                                    if (j == 0)
                                    {
                                        tempslno = mergingdetaillist[j].RoutingDetailSlNo;
                                    }
                                    else
                                    {

                                        // For example, serial numbers 3, 4, 5 give 3+1=4 and
                                        // 3+2=5, so diffrence ends true. For 3, 5, 6 the check at
                                        // j=1 expects 4 and finds 5, so diffrence becomes false
                                        // and the loop stops.
                                        if ((tempslno + j) == mergingdetaillist[j].RoutingDetailSlNo)
                                        {
                                            diffrence = true;
                                        }
                                        else
                                        {
                                            diffrence = false;
                                            break;
                                        }
                                    }

                                }
                            }
                            // diffrence is true only when every row after the first matched its
                            // expected serial number. Reaching this point means there are at least
                            // two rows, so at least one comparison has run.
                            if (diffrence == true)
                            {
                                subcombinestatus = 0;
                                // The lowest and highest generated allocation ids over all routing
                                // rows mark the two ends of the run. For example, with allocations
                                // 101, 102 and 103, min is 101 and max is 103; rows for 102 are
                                // later never added while the filter is on.
                                mingeneratedallocationid = mergingdetaillist.Min(car => car.GeneratedAllocationId);
                                maxgeneratedallocationid = mergingdetaillist.Max(car => car.GeneratedAllocationId);
                            }
                            else
                            {
                                subcombinestatus = 1;
                            }

                        }
                        else
                        {
                            subcombinestatus = 1;
                        }
                    }
                    double totalpostingvalue = 0;
                    // A document with no detail lines builds no rows, skips the type and class
                    // lookups, and goes straight to validation.
                    if (MMHeadDTO.MMDetailArray.Count > 0)
                    {
                        BIZTransactionType BIZTransactionType = new BIZTransactionType();
                        // A transaction type whose own StockPostType is 1 returns the list empty,
                        // before the class is read and before validation runs.
                        BIZTransactionType=GenericDal.Get<BIZTransactionType>(MMHeadDTO.BizTransactionTypeId,LoginDTO);
                        IssueType = BIZTransactionType.IssueType;
                        if (BIZTransactionType.StockPostType == 1)
                        {
                            ReturnList = StockLedgerList;
                            return ReturnList;
                        }
                        else
                        {

                            BIZTransactionClass BIZTransactionClass = new BIZTransactionClass();
                            // The class's StockPostType chooses the path: 2 leads to the variance
                            // path, and any other value leads to the per-line posting path.
                            BIZTransactionClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);
                            IsWipPosting = BIZTransactionClass.IsWipPosting;
                            StockPostType = BIZTransactionClass.StockPostType;
                            if (BIZTransactionClass.StockPostType == 2)
                            {
                                // Only class -1399999951 produces variance rows. Any other class
                                // with StockPostType 2 returns the still-empty list.
                                if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999951)
                                {
                                    for (int j = 0; j < MMHeadDTO.MMDetailArray.Count; j++)
                                    {

                                        // Only lines with variance type 0 produce a row; lines
                                        // with any other variance type are passed over.
                                        if (MMHeadDTO.MMDetailArray[j].MMDetailVarianceType == 0)
                                        {
                                            StockLedgerDTO tore = new StockLedgerDTO();
                                            tore.StockLedgerStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                            tore.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                            tore.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                            tore.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                            tore.OUId = MMHeadDTO.OUId;

                                            // The value-adjustment transaction type is looked up
                                            // by class -1799999909 within the header's OU and
                                            // period, both written into the SQL text. The first id
                                            // returned is used; when none is found, a
                                            // MethodNotAllowedException stops the save.
                                            IList toreStock = GenericDal.ExceuteSelectQuery("select BIZTRANSACTIONTYPEID from MbiztransactionType where Biztransactionclassid=-1799999909 and ouid=" + MMHeadDTO.OUId + " and periodid=" + MMHeadDTO.MMHeadPeriodId + "", LoginDTO, -1, -1);
                                            if (toreStock.Count > 0)
                                            {
                                                tore.BizTransactionTypeId = Convert.ToInt32(toreStock[0]);
                                            }
                                            else
                                            {
                                                throw new MethodNotAllowedException("Biztype is not found for Value Adjustment class..Contact Administrator..");
                                            }
                                            // PartyBranchId is set from the header here and set
                                            // again to -1 a few lines below; the later assignment
                                            // is the value the row keeps.
                                            tore.PartyBranchId = MMHeadDTO.PartyBranchId;
                                            tore.ObjectTypeId = EntityConstant.ObjectMMHead;
                                            tore.StockLedgerObjectId = MMHeadDTO.MMHeadId;
                                            tore.ObjectDetailTypeId = EntityConstant.ObjectMMDetail;
                                            tore.StockLedgerObjectDetailId = MMHeadDTO.MMDetailArray[j].MMDetailId;
                                            tore.StockLedgerDeliveryType = MMHeadDTO.MMDetailArray[j].MMDetailDeliveryType;
                                            tore.PreviousId = MMHeadDTO.MMDetailArray[j].AllotedHeaderObjectId;
                                            tore.PreviousTypeId = MMHeadDTO.MMDetailArray[j].AllotedHeaderTypeId;
                                            tore.AllocationId = MMHeadDTO.MMDetailArray[j].AllocationId;
                                            tore.GenAllocationId = MMHeadDTO.MMDetailArray[j].GeneratedAllocationId;
                                            tore.StockLedgerLocationType = 0;
                                            // When the type allows multiple stores, the header
                                            // store is used; otherwise each line's own store is
                                            // used. The same rule appears in the posting and WIP
                                            // rows further down.
                                            if (BIZTransactionType.IsMultipleStores == Convert.ToByte(1))
                                                tore.StoreId = MMHeadDTO.StoreId;
                                            else tore.StoreId = MMHeadDTO.MMDetailArray[j].StoreId;
                                            tore.PartyBranchId = -1;
                                            StockLedgerDTO.WorkCenterId = MMHeadDTO.MMDetailArray[j].WorkCenterId;
                                            StockLedgerDTO.IndentDetailId = MMHeadDTO.MMDetailArray[j].IndentDetailId;
                                            tore.ItemId = MMHeadDTO.MMDetailArray[j].ItemId;
                                            tore.SKUId = MMHeadDTO.MMDetailArray[j].SKUId;
                                            // VarianceExcessOrLess 0 gives post type 0; any other
                                            // value gives post type 1.
                                            if (MMHeadDTO.MMDetailArray[j].VarianceExcessOrLess == Convert.ToByte(0))
                                            {
                                                tore.StockLedgerStockPostType = 0;
                                            }
                                            else
                                            {
                                                tore.StockLedgerStockPostType = 1;
                                            }
                                            // Transaction quantity counts free quantity together
                                            // with the actual quantity. For example, 40 actual
                                            // plus 5 free gives 45.
                                            tore.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[j].MMDetailTransactionActualQuantity + MMHeadDTO.MMDetailArray[j].MMDetailFreeQuantity;
                                            tore.UOMId = MMHeadDTO.MMDetailArray[j].TransactionUOMId;
                                            tore.TransactionUOMId = MMHeadDTO.MMDetailArray[j].TransactionUOMId;
                                            tore.StockLedgerConversionFactor = MMHeadDTO.MMDetailArray[j].MMDetailQuantityConversion;
                                            tore.StockLedgerQuantity = tore.StockLedgerTransactionQuantity;
                                            tore.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[j].MMDetailTransactionActualQuantity+ MMHeadDTO.MMDetailArray[j].MMDetailFreeQuantity;
                                            // Good quantity is (good + free) divided by the line's
                                            // quantity conversion, so the conversion must be
                                            // non-zero for a meaningful result. For example, 18
                                            // good plus 2 free with conversion 2 gives 10.
                                            tore.StockLedgerGoodQuantity =(MMHeadDTO.MMDetailArray[j].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[j].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[j].MMDetailQuantityConversion;
                                            tore.StockLedgerOldQuantity = MMHeadDTO.MMDetailArray[j].OldQuantity;
                                            tore.StockLedgerWeight = 0;
                                            tore.StockLedgerRate = MMHeadDTO.MMDetailArray[j].MMDetailRate;
                                            tore.CurrencyId = MMHeadDTO.MMDetailArray[j].TransactionCurrencyId;
                                            tore.RatePerUOMId = MMHeadDTO.MMDetailArray[j].TransactionRateUOMId;
                                            tore.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[j].MMDetailRateConversion;
                                            tore.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[j].MMDetailItemPostedCost;
                                            tore.StockLedgerMaterialCost = tore.StockLedgerPostedCost;
                                            tore.StockLedgerCost = MMHeadDTO.MMDetailArray[j].MMDetailItemNetCost;
                                            // Posted value is the line's posted cost times the
                                            // converted good quantity. For example, cost 4 and
                                            // good quantity 10 give 40. This value is taken before
                                            // every quantity field is set to 0 below, so the
                                            // finished row carries value only.
                                            tore.StockLedgerPostedValue = tore.StockLedgerPostedCost * tore.StockLedgerGoodQuantity;
                                            tore.PackId = MMHeadDTO.MMDetailArray[j].PackId;
                                            tore.StockLedgerActualQuantity = tore.StockLedgerGoodQuantity + tore.StockLedgerRejectedQuantity + tore.StockLedgerReworkQuantity + tore.StockLedgerOtherQuantity;
                                            tore.StockLedgerTransactionQuantity = 0;
                                            tore.StockLedgerTransactionActualQuantity = 0;
                                            tore.StockLedgerActualQuantity = 0;
                                            tore.StockLedgerGoodQuantity = 0;
                                            tore.StockLedgerRejectedQuantity = 0;
                                            tore.StockLedgerReworkQuantity = 0;
                                            tore.StockLedgerOtherQuantity = 0;
                                            tore.StockLedgerQuantity = 0;

                                            // After the quantities are cleared, PostedCost is
                                            // replaced by the total value. In the example above,
                                            // PostedCost goes from 4 to 40.
                                            tore.StockLedgerPostedCost = tore.StockLedgerPostedValue;

                                            // A zero value stops the save with an exception. This
                                            // happens, for example, when the posted cost is 0 or
                                            // when good plus free quantity is 0.
                                            if (tore.StockLedgerPostedValue == 0)
                                            {
                                                throw new MethodNotAllowedException("Posted Value is passing 0 during vriance stock posting..Pl check.. ");
                                            }

                                            StockLedgerList.Add(tore);
                                        }
                                    }
                                }
                                // The variance path returns here, so the adjustment loop at the
                                // end of this branch and ValidationCheckingOfStockLedger are not
                                // run for variance rows.
                                ReturnList = StockLedgerList;
                                return ReturnList;
                            }
                            else {
                                if (BIZTransactionType.IsMovementType == 0)
                                {
                                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                                    {
                                        if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                        {
                                            totalpostingvalue += MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost * MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                        }
                                    }
                                }
                                // With StockTag 1, every line's item is checked before any row is
                                // built. If any item has IsStockPosting 0 while the class type is
                                // 3 or 4 and the transfer type is 3, the list is returned empty at
                                // once.
                                if (StockTag == 1)
                                {
                                    string MMHeadDTOString = "";
                                    MMHeadDTO MMHeadDTOPrevious = new MMHeadDTO();
                                    if (openstocktag == 0)
                                    {
                                        MMHeadDTOPrevious = MMHeadDTO;
                                    }
                                    else
                                    {
                                        MMHeadDTOPrevious = MMHeadDTO;
                                    }
                                    for (int i = 0; i < MMHeadDTOPrevious.MMDetailArray.Count; i++)
                                    {

                                        Item ItemDTO = new Item();
                                        ItemDTO = GenericDal.Get<Item>(MMHeadDTOPrevious.MMDetailArray[i].ItemId, LoginDTO);
                                        if (ItemDTO.IsStockPosting == 0)
                                        {
                                            if (ItemDTO.StockUOM.Id == -1)
                                            {
                                            }
                                            if (BIZTransactionClass.StockPostType == 3 || BIZTransactionClass.StockPostType == 4)
                                            {
                                                if (BIZTransactionType.TransferStockPostType == 3)
                                                {
                                                    ReturnList = StockLedgerList;
                                                    return ReturnList;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Each line fetches its Item once. The item's IsStockPosting flag
                                // chooses between the transfer-style block (flag 0) and the plain
                                // posting block (any other value). After either block, a WIP row
                                // may follow for types that are not movement types.
                                for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                                {

                                    Item ItemDTO = new Item();
                                    ItemDTO = GenericDal.Get<Item>(MMHeadDTO.MMDetailArray[i].ItemId, LoginDTO);
                                          
                                    if (BIZTransactionClass.StockPostType == 2)
                                    {
                                        ReturnList = StockLedgerList;
                                        return ReturnList; 
                                    }

                                    // For items with IsStockPosting 0, rows are built only when
                                    // the class type is 3 or 4 and the transfer type is 2. A class
                                    // type of 0 or 1, or a transfer type of 0 or 1, adds no row
                                    // for such a line in this block.
                                    if (ItemDTO.IsStockPosting == 0)
                                    {
                                        if (ItemDTO.StockUOM.Id == -1)
                                        {
                                        }
                                        if (BIZTransactionClass.StockPostType == 3 || BIZTransactionClass.StockPostType == 4)
                                        {
                                            // Without the StockTag 1 pre-scan, this return can be
                                            // reached after earlier lines have already added rows.
                                            // The list is then returned as it stands, without the
                                            // adjustment loop and without validation.
                                            if (BIZTransactionType.TransferStockPostType == 3)
                                            {
                                                ReturnList = StockLedgerList;
                                                return ReturnList;
                                            }
                                            if (BIZTransactionType.TransferStockPostType == 2)
                                            {
                                                // Classes -1799999913 and -1399999870 get a pair of
                                                // rows for each line. The first row posts into
                                                // ToStoreId with post type 0, and the second posts
                                                // out of FromStoreId with post type 1.
                                                if (BIZTransactionClass.Id == -1799999913 || BIZTransactionClass.Id == -1399999870)
                                                {
                                                    //second last record For receipt transaction
                                                    for (int j = 0; j < 2; j++)
                                                    {
                                                        StockLedgerDTO = new StockLedgerDTO();
                                                        StockLedgerDTO.StockLedgerStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                                        StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                                        StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                                        StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                                        StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                                        StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                                        StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                                        StockLedgerDTO.StockLedgerObjectId = MMHeadDTO.MMHeadId;
                                                        StockLedgerDTO.ObjectDetailTypeId = EntityConstant.ObjectMMDetail;
                                                        StockLedgerDTO.StockLedgerObjectDetailId = MMHeadDTO.MMDetailArray[i].MMDetailId;
                                                        StockLedgerDTO.AllocationId = MMHeadDTO.MMDetailArray[i].AllocationId;
                                                        StockLedgerDTO.GenAllocationId = MMHeadDTO.MMDetailArray[i].GeneratedAllocationId;
                                                        StockLedgerDTO.StockLedgerLocationType = 0;
                                                        StockLedgerDTO.PartyBranchId = -1;
                                                        StockLedgerDTO.WorkCenterId = MMHeadDTO.MMDetailArray[i].WorkCenterId;
                                                        StockLedgerDTO.IndentDetailId = MMHeadDTO.MMDetailArray[i].IndentDetailId;
                                                        StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                                        StockLedgerDTO.StockLedgerDeliveryType = MMHeadDTO.MMDetailArray[i].MMDetailDeliveryType;
                                                        StockLedgerDTO.StockLedgerOldQuantity = MMHeadDTO.MMDetailArray[i].OldQuantity;
                                                        StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                                        if (j == 0)
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 0;
                                                            StockLedgerDTO.StoreId = MMHeadDTO.ToStoreId;
                                                            
                                                            //Code added for fabric quality based on indent Id for partially receipt only. This condition will not exectue for interunit
                                                            if (BIZTransactionClass.Id == -1399999870)
                                                            {
                                                                if (MMHeadDTO.MMHeadToQualityType == 0)
                                                                {
                                                                    StockLedgerDTO.StockLedgerGoodQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity)/ MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                                    StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                                }
                                                                if (MMHeadDTO.MMHeadToQualityType == 1)
                                                                {
                                                                    StockLedgerDTO.StockLedgerRejectedQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity+ MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity)/ MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                                    StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                                }
                                                                if (MMHeadDTO.MMHeadToQualityType == 2)
                                                                {
                                                                    StockLedgerDTO.StockLedgerReworkQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                                    StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                                }
                                                                if (MMHeadDTO.MMHeadToQualityType == 3)
                                                                {
                                                                    StockLedgerDTO.StockLedgerOtherQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                                    StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                                }

                                                            }
                                                        }
                                                        else
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 1;
                                                            StockLedgerDTO.StoreId = MMHeadDTO.FromStoreId;
                                                            // The outgoing row applies the same split, but
                                                            // chooses the field by the header's from-quality
                                                            // type instead of its to-quality type.
                                                            if (BIZTransactionClass.Id == -1399999870)
                                                            {
                                                                if (MMHeadDTO.MMHeadFromQualityType == 0)
                                                                {
                                                                    StockLedgerDTO.StockLedgerGoodQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                                    StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                                }
                                                                if (MMHeadDTO.MMHeadFromQualityType == 1)
                                                                {
                                                                    StockLedgerDTO.StockLedgerRejectedQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                                    StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                                }
                                                                if (MMHeadDTO.MMHeadFromQualityType == 2)
                                                                {
                                                                    StockLedgerDTO.StockLedgerReworkQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                                    StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                                }
                                                                if (MMHeadDTO.MMHeadFromQualityType == 3)
                                                                {
                                                                    StockLedgerDTO.StockLedgerOtherQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                                    StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                                    StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                                }
                                                            }
                                                        }
                                                        // Actual quantity is divided by the conversion for
                                                        // every class except -1799999913, which keeps the
                                                        // raw sum. For example, 30 actual plus 0 free with
                                                        // conversion 3 gives 10, or 30 for that class.
                                                        if (BIZTransactionClass.Id != -1799999913)
                                                            StockLedgerDTO.StockLedgerActualQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                        else
                                                            StockLedgerDTO.StockLedgerActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                        StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                        StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                                        StockLedgerDTO.StockLedgerConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerTransactionQuantity;
                                                        StockLedgerDTO.StockLedgerTransactionActualQuantity = StockLedgerDTO.StockLedgerQuantity;

                                                        // Class -1799999913 replaces the quantity split with
                                                        // raw line values. Good quantity includes free
                                                        // quantity, while rejected, rework and other are
                                                        // copied as they are.
                                                        if (BIZTransactionClass.Id == -1799999913)
                                                        {
                                                            
                                                            StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                                            StockLedgerDTO.StockLedgerReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                                            StockLedgerDTO.StockLedgerOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                                        }
                                                        
                                                        StockLedgerDTO.StockLedgerWeight = 0;
                                                        StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                                        StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                                        StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                                        StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                                        StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                                        StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                                        // PostedValue is first set to the unit cost and then
                                                        // replaced by cost times actual quantity. For
                                                        // example, cost 2.5 and actual quantity 10 give a
                                                        // posted value of 25.
                                                        StockLedgerDTO.StockLedgerPostedValue = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                                        StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                                        StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerActualQuantity;
                                                        StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;
                                                        StockLedgerDTO.StockLedgerItemType = MMHeadDTO.MMDetailArray[i].MMDetailStockPostType;
                                                       
                                                        // Movement types add a row subject only to the
                                                        // allocation filter. Other types first check that
                                                        // the class type suits the line's own stock post
                                                        // type.
                                                        if (BIZTransactionType.IsMovementType == 1)
                                                        {
                                                            if (subcombinestatus == 0)
                                                            {
                                                                if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                                {
                                                                    // With the filter on and class -1399999875, a row is
                                                                    // kept only in two cases: it is on the lowest
                                                                    // allocation with post type 0 or 3, or it is on the
                                                                    // highest allocation with post type 1 or 2. For
                                                                    // example, with min 101 and max 103, a receipt row
                                                                    // on 101 is kept and a receipt row on 103 is
                                                                    // dropped.
                                                                    if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                                    {
                                                                        StockLedgerList.Add(StockLedgerDTO);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // For every other class the ends are swapped: post
                                                                    // types 1 or 2 are kept on the lowest allocation,
                                                                    // and post types 0 or 3 on the highest.
                                                                    if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                                    {
                                                                        StockLedgerList.Add(StockLedgerDTO);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                StockLedgerList.Add(StockLedgerDTO);
                                                            }

                                                        }
                                                        else
                                                        {
                                                            // Class type 0 accepts only line type 2; class type
                                                            // 1 accepts only line type 1; class type 3 accepts
                                                            // line types 1 and 2; class type 4 accepts line
                                                            // types 1, 2 and 3. A line of type 0 matches none of
                                                            // these.
                                                            if ((BIZTransactionClass.StockPostType == 0 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2) ||
                                                                (BIZTransactionClass.StockPostType == 1 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1) ||
                                                                (BIZTransactionClass.StockPostType == 3 && (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1 || MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)) ||
                                                                (BIZTransactionClass.StockPostType == 4 && (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1 || MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2 || MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 3)))
                                                            {
                                                                if (subcombinestatus == 0)
                                                                {
                                                                    if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                                    {
                                                                        if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                                        {
                                                                            StockLedgerList.Add(StockLedgerDTO);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                                        {
                                                                            StockLedgerList.Add(StockLedgerDTO);
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // For other classes under transfer type 2, one row
                                                    // is built per line. Its post type comes from the
                                                    // class setting that matches the line's kind.
                                                    StockLedgerDTO = new StockLedgerDTO();
                                                    StockLedgerDTO.StockLedgerStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                                    StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                                    StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                                    StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                                    StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                                    StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                                    StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                                    StockLedgerDTO.StockLedgerObjectId = MMHeadDTO.MMHeadId;
                                                    StockLedgerDTO.ObjectDetailTypeId = EntityConstant.ObjectMMDetail;
                                                    StockLedgerDTO.StockLedgerObjectDetailId = MMHeadDTO.MMDetailArray[i].MMDetailId;
                                                    StockLedgerDTO.AllocationId = MMHeadDTO.MMDetailArray[i].AllocationId;
                                                    StockLedgerDTO.GenAllocationId = MMHeadDTO.MMDetailArray[i].GeneratedAllocationId;
                                                    StockLedgerDTO.StockLedgerLocationType = 0;
                                                    StockLedgerDTO.PartyBranchId = -1;
                                                    StockLedgerDTO.WorkCenterId = MMHeadDTO.MMDetailArray[i].WorkCenterId;
                                                    StockLedgerDTO.IndentDetailId = MMHeadDTO.MMDetailArray[i].IndentDetailId;
                                                    StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                                    StockLedgerDTO.StockLedgerDeliveryType = MMHeadDTO.MMDetailArray[i].MMDetailDeliveryType;
                                                    StockLedgerDTO.StockLedgerOldQuantity = MMHeadDTO.MMDetailArray[i].OldQuantity;
                                                    StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                                    // Line type 0 gets the marker 255. Line types 1, 2
                                                    // and 3 map through the class's input, output and
                                                    // waste settings: a setting of 0 or 1 is copied, and
                                                    // anything else becomes 255. Rows carrying 255 are
                                                    // not added below.
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 0)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 255;
                                                    }
                                                    else if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                    {
                                                        if (BIZTransactionClass.InputPostType == 0)
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 0;
                                                        }
                                                        else if (BIZTransactionClass.InputPostType == 1)
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 1;
                                                        }
                                                        else
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 255;
                                                        }
                                                    }
                                                    else if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                    {
                                                        if (BIZTransactionClass.OutputPosttype == 0)
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 0;
                                                        }
                                                        else if (BIZTransactionClass.OutputPosttype == 1)
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 1;
                                                        }
                                                        else
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 255;
                                                        }
                                                    }
                                                    else if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 3)
                                                    {
                                                        if (BIZTransactionClass.WastePosttype == 0)
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 0;
                                                        }
                                                        else if (BIZTransactionClass.WastePosttype == 1)
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 1;
                                                        }
                                                        else
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 255;
                                                        }
                                                    }

                                                    // The single row posts from FromStoreId.
                                                    StockLedgerDTO.StoreId = MMHeadDTO.FromStoreId;
                                                    // For class -1399999870, the quantity field is
                                                    // chosen by the to-quality type, even though the row
                                                    // is stored against FromStoreId.
                                                    if (BIZTransactionClass.Id == -1399999870)
                                                    {
                                                        if (MMHeadDTO.MMHeadToQualityType == 0)
                                                        {
                                                            StockLedgerDTO.StockLedgerGoodQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                            StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                            StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                        }
                                                        if (MMHeadDTO.MMHeadToQualityType == 1)
                                                        {
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                            StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                            StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                            StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                        }
                                                        if (MMHeadDTO.MMHeadToQualityType == 2)
                                                        {
                                                            StockLedgerDTO.StockLedgerReworkQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                            StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                            StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                        }
                                                        if (MMHeadDTO.MMHeadToQualityType == 3)
                                                        {
                                                            StockLedgerDTO.StockLedgerOtherQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                            StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                            StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                                            StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                        }
                                                    }

                                                    // As in the paired rows, the actual quantity is
                                                    // divided by the conversion except for class
                                                    // -1799999913.
                                                    if (BIZTransactionClass.Id != -1799999913)
                                                        StockLedgerDTO.StockLedgerActualQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                    else
                                                        StockLedgerDTO.StockLedgerActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                    StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                    StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                                    StockLedgerDTO.StockLedgerConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                    StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerTransactionQuantity;
                                                    StockLedgerDTO.StockLedgerTransactionActualQuantity = StockLedgerDTO.StockLedgerQuantity;
                                                    // These assignments come after the quality-type
                                                    // block, so the good, rejected, rework and other
                                                    // values that reach the row are the ones set here,
                                                    // each divided by the conversion. For example,
                                                    // rejected 6 with conversion 3 gives 2.
                                                    StockLedgerDTO.StockLedgerGoodQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                    StockLedgerDTO.StockLedgerRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                    StockLedgerDTO.StockLedgerReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                    StockLedgerDTO.StockLedgerOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;

                                                    StockLedgerDTO.StockLedgerWeight = 0;
                                                    StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                                    StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                                    StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                                    StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                                    StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                                    StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                                    StockLedgerDTO.StockLedgerPostedValue = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                                    StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                                    // Posted value is again unit posted cost times the
                                                    // converted actual quantity.
                                                    StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerActualQuantity;
                                                    StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;
                                                    StockLedgerDTO.StockLedgerItemType = MMHeadDTO.MMDetailArray[i].MMDetailStockPostType;
                                                    if (BIZTransactionType.TransferStockPostType == 0 && BIZTransactionType.BIZTransactionTypeClassId == -1799999913)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 0;
                                                        StockLedgerDTO.StoreId = MMHeadDTO.ToStoreId;
                                                    }
                                                    else if (BIZTransactionType.TransferStockPostType == 1 && BIZTransactionType.BIZTransactionTypeClassId == -1799999913)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 1;
                                                        StockLedgerDTO.StoreId = MMHeadDTO.FromStoreId;
                                                    }

                                                    // For movement types, a row marked 255 is left out
                                                    // on every path: filtered, as well as unfiltered.
                                                    if (BIZTransactionType.IsMovementType == 1)
                                                    {
                                                        if (subcombinestatus == 0)
                                                        {
                                                            if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                                {
                                                                    if (StockLedgerDTO.StockLedgerStockPostType != 255)
                                                                        StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                                {
                                                                    // The same swapped allocation ends as in the paired
                                                                    // rows apply here, with the extra rule that a 255
                                                                    // row is never added.
                                                                    if (StockLedgerDTO.StockLedgerStockPostType != 255)
                                                                        StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Here, in the non-merged movement case, a row
                                                            // marked 255 is skipped, as in the filtered
                                                            // branches.
                                                            if (StockLedgerDTO.StockLedgerStockPostType != 255)
                                                                StockLedgerList.Add(StockLedgerDTO);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Non-movement types use the same class-type and
                                                        // line-type table as the paired rows, and then the
                                                        // allocation filter, and then the 255 check.
                                                        if ((BIZTransactionClass.StockPostType == 0 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2) ||
                                                                (BIZTransactionClass.StockPostType == 1 && MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1) ||
                                                                (BIZTransactionClass.StockPostType == 3 && (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1 || MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)) ||
                                                                (BIZTransactionClass.StockPostType == 4 && (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1 || MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2 || MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 3)))
                                                        {
                                                            if (subcombinestatus == 0)
                                                            {
                                                                if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                                {
                                                                    if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                                    {
                                                                        if (StockLedgerDTO.StockLedgerStockPostType != 255)
                                                                            StockLedgerList.Add(StockLedgerDTO);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                                    {
                                                                        if (StockLedgerDTO.StockLedgerStockPostType != 255)
                                                                            StockLedgerList.Add(StockLedgerDTO);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (StockLedgerDTO.StockLedgerStockPostType != 255)
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Items whose IsStockPosting is not 0 get one posting
                                            // row per line. Its post type starts as the class's
                                            // StockPostType and may be changed below by the
                                            // transfer settings or by the class's input, output
                                            // and waste settings.
                                            StockLedgerDTO = new StockLedgerDTO();
                                            StockLedgerDTO.StockLedgerStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                            StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                            StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                            StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                            StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                            StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                            StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                            StockLedgerDTO.StockLedgerObjectId = MMHeadDTO.MMHeadId;
                                            StockLedgerDTO.ObjectDetailTypeId = EntityConstant.ObjectMMDetail;
                                            StockLedgerDTO.StockLedgerObjectDetailId = MMHeadDTO.MMDetailArray[i].MMDetailId;

                                            // Delivery type, both allocation ids and the allotted
                                            // header object and type are copied from the line, so
                                            // the row can be traced back to the allotment it came
                                            // from.
                                            StockLedgerDTO.StockLedgerDeliveryType = MMHeadDTO.MMDetailArray[i].MMDetailDeliveryType;
                                            StockLedgerDTO.AllocationId = MMHeadDTO.MMDetailArray[i].AllocationId;
                                            StockLedgerDTO.GenAllocationId = MMHeadDTO.MMDetailArray[i].GeneratedAllocationId;

                                            StockLedgerDTO.PreviousId = MMHeadDTO.MMDetailArray[i].AllotedHeaderObjectId;
                                            StockLedgerDTO.PreviousTypeId = MMHeadDTO.MMDetailArray[i].AllotedHeaderTypeId;
                                            StockLedgerDTO.StockLedgerLocationType = 0;
                                            if (BIZTransactionType.IsMultipleStores == Convert.ToByte(1))
                                                StockLedgerDTO.StoreId = MMHeadDTO.StoreId;
                                            else StockLedgerDTO.StoreId = MMHeadDTO.MMDetailArray[i].StoreId;
                                            StockLedgerDTO.PartyBranchId = -1;
                                            StockLedgerDTO.WorkCenterId = MMHeadDTO.MMDetailArray[i].WorkCenterId;
                                            StockLedgerDTO.IndentDetailId = MMHeadDTO.MMDetailArray[i].IndentDetailId;
                                            StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;

                                            StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                            //for other then issue implement for all other events

                                            StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(BIZTransactionClass.StockPostType);

                                            //valve item conversion factory for quantity getting a wrong value.
                                            if (ItemDTO.PurchaseUOM.Id == MMHeadDTO.MMDetailArray[i].TransactionUOMId)
                                            {
                                                // When the transaction UOM is the item's purchase
                                                // UOM, actual and good quantities are divided by the
                                                // conversion and rounded to the transaction UOM's
                                                // number of decimals. Transaction quantities keep
                                                // the unconverted sum.
                                                StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                // For example, actual 10 plus free 2 with conversion
                                                // 4 and 2 decimals gives Math.Round(3.0, 2) = 3.00.
                                                // Actual 10 plus free 0 with conversion 3 gives
                                                // 3.33.
                                                StockLedgerDTO.StockLedgerActualQuantity = Math.Round((MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion, MMHeadDTO.MMDetailArray[i].TransactionUOMNoOfDecimals);
                                                //Round to save onlywith noof decimals.For round trip issue is there.
                                                StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                StockLedgerDTO.StockLedgerGoodQuantity = Math.Round((MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity) / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion, MMHeadDTO.MMDetailArray[i].TransactionUOMNoOfDecimals);
                                            }
                                            else
                                            {
                                                // In any other UOM the sums are stored without
                                                // conversion or rounding. For example, actual 10
                                                // plus free 2 gives 12.
                                                StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                StockLedgerDTO.StockLedgerActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                                StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity;
                                            }
                                            // Rejected, rework and other quantities are copied as
                                            // entered, without conversion, in both UOM cases.
                                            StockLedgerDTO.StockLedgerRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                            StockLedgerDTO.StockLedgerReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                            StockLedgerDTO.StockLedgerOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                            StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                            StockLedgerDTO.TransactionUOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;


                                            if (ItemDTO.IsStockPosting == 0)
                                            {
                                                if (ItemDTO.StockUOM.Id != -1)
                                                {
                                                    StockLedgerDTO.UOMId = ItemDTO.StockUOM.Id;
                                                    StockLedgerDTO.TransactionUOMId = ItemDTO.StockUOM.Id;
                                                }
                                            }

                                            // The conversion factor is recorded on the row even
                                            // when the quantities above were not divided by it.
                                            StockLedgerDTO.StockLedgerConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerTransactionQuantity;
                                            StockLedgerDTO.StockLedgerOldQuantity = MMHeadDTO.MMDetailArray[i].OldQuantity;
                                            StockLedgerDTO.StockLedgerWeight = 0;
                                            StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                            StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                            StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                            StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                            StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                            StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;

                                            //Calculated cost had precison issue and for inward and outward transaction.finally it add upto difference
                                            //so round it upto corporate decimal param.
                                            StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost / (MMHeadDTO.MMDetailArray[i].MMDetailRateConversion / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion);
                                            // Net cost is divided by (rate conversion / quantity
                                            // conversion) and rounded to 4 places. For example,
                                            // net cost 120, rate conversion 12 and quantity
                                            // conversion 1 give 120 / 12 = 10.0000. Net cost 100
                                            // with rate conversion 3 and quantity conversion 1
                                            // gives 33.3333.
                                            StockLedgerDTO.StockLedgerCost = Math.Round(StockLedgerDTO.StockLedgerCost, 4);


                                            // Posted value uses the possibly rounded actual
                                            // quantity. For example, posted cost 5 times actual
                                            // 3.00 gives 15.
                                            StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerActualQuantity;
                                            StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;
                                            StockLedgerDTO.StockLedgerItemType = MMHeadDTO.MMDetailArray[i].MMDetailStockPostType;
                                            // Module -1399999998 marks the row with location type
                                            // 1 here. For that module, the adjustment loop after
                                            // the line loop sets the location type again from the
                                            // post type.
                                            if (BIZTransactionClass.Module.Id == -1399999998)
                                            {
                                                StockLedgerDTO.StockLedgerLocationType = 1;
                                            }
                                            // Types of class -1799999913 with transfer type 0 post
                                            // into ToStoreId with post type 0. With transfer type
                                            // 1 they post out of FromStoreId with post type 1.
                                            // These values replace the class-based post type set
                                            // above.
                                            if (BIZTransactionType.TransferStockPostType == 0 && BIZTransactionType.BIZTransactionTypeClassId == -1799999913)
                                            {
                                                StockLedgerDTO.StockLedgerStockPostType = 0;
                                                StockLedgerDTO.StoreId = MMHeadDTO.ToStoreId;
                                            }
                                            else if (BIZTransactionType.TransferStockPostType == 1 && BIZTransactionType.BIZTransactionTypeClassId == -1799999913)
                                            {
                                                StockLedgerDTO.StockLedgerStockPostType = 1;
                                                StockLedgerDTO.StoreId = MMHeadDTO.FromStoreId;
                                            }



                                            // Movement types keep the post type set above and
                                            // apply only the allocation filter before adding.
                                            if (BIZTransactionType.IsMovementType == 1)
                                            {
                                                if (subcombinestatus == 0)
                                                {
                                                    if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                    {
                                                        if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                        {
                                                            StockLedgerList.Add(StockLedgerDTO);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                        {
                                                            StockLedgerList.Add(StockLedgerDTO);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    StockLedgerList.Add(StockLedgerDTO);
                                                }
                                            }
                                            else
                                            {
                                                // Non-movement types replace the post type with the
                                                // class setting that matches the line's kind: input
                                                // for line type 1, output for type 2, waste for type
                                                // 3. Each block tests a different line type, so at
                                                // most one of them adds the row. A line of type 0,
                                                // or a setting other than 0 or 1, adds nothing.
                                                if (BIZTransactionClass.InputPostType == 0)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 0;
                                                        if (subcombinestatus == 0)
                                                        {
                                                            if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            StockLedgerList.Add(StockLedgerDTO);
                                                        }


                                                    }
                                                }
                                                // The input setting 1 makes the input line an
                                                // outgoing movement with post type 1, and then
                                                // applies the same allocation filter.
                                                if (BIZTransactionClass.InputPostType == 1)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 1;
                                                        if (subcombinestatus == 0)
                                                        {
                                                            if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            StockLedgerList.Add(StockLedgerDTO);
                                                        }
                                                    }
                                                }
                                                // An output line with output setting 0 is posted
                                                // with post type 0.
                                                if (BIZTransactionClass.OutputPosttype == 0)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 0;
                                                        if (subcombinestatus == 0)
                                                        {
                                                            if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            StockLedgerList.Add(StockLedgerDTO);
                                                        }


                                                    }
                                                }
                                                // An output line with output setting 1 is posted
                                                // with post type 1.
                                                if (BIZTransactionClass.OutputPosttype == 1)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 1;
                                                        if (subcombinestatus == 0)
                                                        {
                                                            if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            StockLedgerList.Add(StockLedgerDTO);
                                                        }

                                                    }
                                                }
                                                // A waste line with waste setting 0 is posted with
                                                // post type 0.
                                                if (BIZTransactionClass.WastePosttype == 0)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 3)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 0;
                                                        if (subcombinestatus == 0)
                                                        {
                                                            if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            StockLedgerList.Add(StockLedgerDTO);
                                                        }

                                                    }
                                                }
                                                // A waste line with waste setting 1 is posted with
                                                // post type 1.
                                                if (BIZTransactionClass.WastePosttype == 1)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 3)
                                                    {
                                                        StockLedgerDTO.StockLedgerStockPostType = 1;
                                                        if (subcombinestatus == 0)
                                                        {
                                                            if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                                {
                                                                    StockLedgerList.Add(StockLedgerDTO);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            StockLedgerList.Add(StockLedgerDTO);
                                                        }


                                                    }
                                                }
                                            }
                                        }
                                        // For types that are not movement types, a WIP row is
                                        // prepared for each line whatever the item's posting flag.
                                        // It is added only on the conditions below.
                                        if (BIZTransactionType.IsMovementType == 0)
                                        {

                                            // No WIP row is built when the class's WipPostType is
                                            // 2 or the type's IssueType is 2.
                                            if (BIZTransactionClass.WipPostType != Convert.ToInt16(2) && BIZTransactionType.IssueType != Convert.ToInt16(2))
                                            {

                                                StockLedgerDTO = new StockLedgerDTO();
                                                StockLedgerDTO.StockLedgerStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                                StockLedgerDTO.StockLedgerStockLedgerDate = MMHeadDTO.MMHeadDate;
                                                StockLedgerDTO.StockLedgerReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                                                StockLedgerDTO.StockLedgerReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                                                StockLedgerDTO.OUId = MMHeadDTO.OUId;
                                                StockLedgerDTO.BizTransactionTypeId = MMHeadDTO.BizTransactionTypeId;
                                                StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                                                StockLedgerDTO.StockLedgerObjectId = MMHeadDTO.MMHeadId;
                                                StockLedgerDTO.ObjectDetailTypeId = EntityConstant.ObjectMMDetail;
                                                StockLedgerDTO.StockLedgerObjectDetailId = MMHeadDTO.MMDetailArray[i].MMDetailId;
                                                StockLedgerDTO.StockLedgerDeliveryType = MMHeadDTO.MMDetailArray[i].MMDetailDeliveryType;
                                                StockLedgerDTO.AllocationId = MMHeadDTO.MMDetailArray[i].AllocationId;
                                                StockLedgerDTO.GenAllocationId = MMHeadDTO.MMDetailArray[i].GeneratedAllocationId;
                                                // The WIP row starts with location type 1. For
                                                // modules -1399999999 and -1399999998, the
                                                // adjustment loop after the line loop resets it from
                                                // the post type. For any other module, that loop
                                                // resets it to 0.
                                                StockLedgerDTO.StockLedgerLocationType = 1;
                                                if (BIZTransactionType.IsMultipleStores == Convert.ToByte(1))
                                                    StockLedgerDTO.StoreId = MMHeadDTO.StoreId;
                                                else StockLedgerDTO.StoreId = MMHeadDTO.MMDetailArray[i].StoreId;
                                                StockLedgerDTO.PartyBranchId = -1;
                                                StockLedgerDTO.WorkCenterId = MMHeadDTO.MMDetailArray[i].WorkCenterId;
                                                StockLedgerDTO.IndentDetailId = MMHeadDTO.MMDetailArray[i].IndentDetailId;
                                                StockLedgerDTO.ItemId = MMHeadDTO.MMDetailArray[i].ItemId;
                                                StockLedgerDTO.SKUId = MMHeadDTO.MMDetailArray[i].SKUId;
                                                // The post type set here from WipPostType is
                                                // replaced by 2 or 3 below before the row is added,
                                                // so it does not reach the list.
                                                if (BIZTransactionClass.WipPostType == 0)
                                                {
                                                    StockLedgerDTO.StockLedgerStockPostType = 2;
                                                }
                                                else
                                                {
                                                    StockLedgerDTO.StockLedgerStockPostType = 3;
                                                }

                                                // WIP quantities leave out free quantity, unlike the
                                                // posting row. For example, actual 12, free 3 and
                                                // conversion 3 give 5 on the posting row but 4 here.
                                                StockLedgerDTO.StockLedgerTransactionQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                                StockLedgerDTO.StockLedgerActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailActualQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                StockLedgerDTO.StockLedgerTransactionActualQuantity = MMHeadDTO.MMDetailArray[i].MMDetailTransactionActualQuantity;
                                                StockLedgerDTO.StockLedgerGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;


                                                // Rejected, rework and other are copied without
                                                // conversion, the same as in the plain posting row.
                                                StockLedgerDTO.StockLedgerRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                                                StockLedgerDTO.StockLedgerReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                                                StockLedgerDTO.StockLedgerOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                                                StockLedgerDTO.UOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                                StockLedgerDTO.TransactionUOMId = MMHeadDTO.MMDetailArray[i].TransactionUOMId;
                                                StockLedgerDTO.StockLedgerConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailQuantityConversion;
                                                StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerTransactionQuantity;
                                                StockLedgerDTO.StockLedgerOldQuantity = MMHeadDTO.MMDetailArray[i].OldQuantity;
                                                StockLedgerDTO.StockLedgerWeight = 0;
                                                StockLedgerDTO.StockLedgerRate = MMHeadDTO.MMDetailArray[i].MMDetailRate;
                                                StockLedgerDTO.CurrencyId = MMHeadDTO.MMDetailArray[i].TransactionCurrencyId;
                                                StockLedgerDTO.RatePerUOMId = MMHeadDTO.MMDetailArray[i].TransactionRateUOMId;
                                                StockLedgerDTO.StockLedgerRateConversionFactor = MMHeadDTO.MMDetailArray[i].MMDetailRateConversion;
                                                StockLedgerDTO.StockLedgerPostedCost = MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost;
                                                StockLedgerDTO.StockLedgerMaterialCost = StockLedgerDTO.StockLedgerPostedCost;
                                                StockLedgerDTO.StockLedgerCost = MMHeadDTO.MMDetailArray[i].MMDetailItemNetCost;
                                                StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerActualQuantity;
                                                StockLedgerDTO.PackId = MMHeadDTO.MMDetailArray[i].PackId;
                                                StockLedgerDTO.StockLedgerItemType = MMHeadDTO.MMDetailArray[i].MMDetailStockPostType;

                                                if (BIZTransactionType.IsMovementType == 1)
                                                {
                                                    if (subcombinestatus == 0)
                                                    {
                                                        if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                        {
                                                            if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                            {
                                                                StockLedgerList.Add(StockLedgerDTO);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                            {
                                                                StockLedgerList.Add(StockLedgerDTO);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        StockLedgerList.Add(StockLedgerDTO);
                                                    }
                                                }
                                                else
                                                {
                                                    // An input line's WIP row is added as type 2 when
                                                    // the input post type is 1, and an output line's WIP
                                                    // row as type 3 when the output post type is 0.
                                                    if (BIZTransactionClass.InputPostType == 1)
                                                    {
                                                        // An input line becomes a WIP row with post type 2
                                                        // and passes the same allocation filter. Lines of
                                                        // any other kind skip this block.
                                                        if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 1)
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 2;
                                                            if (subcombinestatus == 0)
                                                            {
                                                                if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                                {
                                                                    if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                                    {
                                                                        StockLedgerList.Add(StockLedgerDTO);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                                    {
                                                                        StockLedgerList.Add(StockLedgerDTO);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                StockLedgerList.Add(StockLedgerDTO);
                                                            }


                                                        }
                                                    }
                                                    if (BIZTransactionClass.OutputPosttype == 0)
                                                    {
                                                        // An output line becomes a WIP row with post type 3
                                                        // and passes the same allocation filter.
                                                        if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == 2)
                                                        {
                                                            StockLedgerDTO.StockLedgerStockPostType = 3;
                                                            if (subcombinestatus == 0)
                                                            {
                                                                if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                                                                {
                                                                    if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)))
                                                                    {
                                                                        StockLedgerList.Add(StockLedgerDTO);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    if ((MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == mingeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 1 || StockLedgerDTO.StockLedgerStockPostType == 2)) || (MMHeadDTO.MMDetailArray[i].GeneratedAllocationId == maxgeneratedallocationid && (StockLedgerDTO.StockLedgerStockPostType == 0 || StockLedgerDTO.StockLedgerStockPostType == 3)))
                                                                    {
                                                                        StockLedgerList.Add(StockLedgerDTO);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                StockLedgerList.Add(StockLedgerDTO);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // This loop runs over every row already built, after the line loop
                                // has finished, so its settings override whatever the line blocks
                                // set for these fields.
                                for (int g = 0; g < StockLedgerList.Count; g++)
                                {

                                    // Class -1399999940 clears good, rejected and other quantities
                                    // on every row. Rework quantity and the actual and transaction
                                    // quantities are left as built.
                                    if (BIZTransactionClass.Id == -1399999940)
                                    {
                                        StockLedgerList[g].StockLedgerGoodQuantity = 0;
                                        StockLedgerList[g].StockLedgerRejectedQuantity = 0;
                                        StockLedgerList[g].StockLedgerOtherQuantity = 0;
                                    }
                                    // For module -1399999998, rows with post type 0 get material
                                    // ownership type 1. Rows with any other post type keep the
                                    // default ownership.
                                    if (BIZTransactionClass.Module.Id == -1399999998)
                                    {
                                        if (StockLedgerList[g].StockLedgerStockPostType == 0)
                                        {
                                            StockLedgerList[g].StockLedgerMaterialOwnershipType = 1;
                                        }
                                    }
                                    // For modules -1399999999 and -1399999998, rows with post type
                                    // 0 or 1 get location type 0, and rows with post type 2 or 3
                                    // get location type 1. Module -1399999999 also takes its party
                                    // branch from the header.
                                    if (BIZTransactionClass.Module.Id == -1399999999 || BIZTransactionClass.Module.Id == -1399999998)
                                    {
                                        if (StockLedgerList[g].StockLedgerStockPostType == 0 || StockLedgerList[g].StockLedgerStockPostType == 1)
                                        {
                                            StockLedgerList[g].StockLedgerLocationType = 0;
                                        }
                                        else
                                        {
                                            StockLedgerList[g].StockLedgerLocationType = 1;
                                        }
                                        if (BIZTransactionClass.Module.Id == -1399999999)
                                        {
                                            StockLedgerList[g].PartyBranchId = MMHeadDTO.PartyBranchId;
                                        }
                                    }
                                    else
                                        StockLedgerList[g].StockLedgerLocationType = 0;
                                }
                            }
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectPacking)
                {
                    // The packing branch produces at most one row. It is built from the pack
                    // header, with units taken from the packed item's stock UOM.
                    PackingDTO = commonFunction.ConvertObjecttoAny<PackingDTO>(DTO);
                    // The type and the item are both loaded before the guards, so a document that
                    // returns early has still made both reads.
                    BIZTransactionType PackingBIZTransactionType = GenericDal.Get<BIZTransactionType>(PackingDTO.BizTransactionTypeId, LoginDTO);
                    Item Items = GenericDal.Get<Item>(PackingDTO.ItemId, LoginDTO);
                    // A type whose StockPostType is 1 returns the list empty, without validation.
                    if (PackingBIZTransactionType.StockPostType == 1)
                    {
                        ReturnList = StockLedgerList;
                        return ReturnList;
                    }
                    else
                    {
                        BIZTransactionClass PackingBIZTransactionClass = GenericDal.Get<BIZTransactionClass>(PackingBIZTransactionType.BIZTransactionTypeClassId, LoginDTO);
                        // Packing accepts only class types 0 and 1. Type 2 returns the list empty,
                        // and any other value, including 3 and 4, throws NotAcceptableException.
                        if (PackingBIZTransactionClass.StockPostType == 0 || PackingBIZTransactionClass.StockPostType == 1)
                        {
                        }
                        else if (PackingBIZTransactionClass.StockPostType == 2)
                        {
                            ReturnList = StockLedgerList;
                            return ReturnList;
                        }
                        else
                        {
                            throw new NotAcceptableException(ExceptionMessages.UNIB0137);
                        }

                        // Only the PackingProduction class builds a row. Other packing classes
                        // fall through with an empty list into validation.
                        if (PackingBIZTransactionType.BIZTransactionTypeClassId == BizTransactionClassConstant.PackingProduction)
                        {
                            if (StockTag == 1)
                            {
                                // With StockTag 1, the stored copy of this packing is fetched by
                                // id, deserialized from JSON and passed to StockLedgerDelete
                                // before the new row is built.
                                string PackingStockString = Business.GetGenericId("PACKING", PackingDTO.PackingId, LoginDTO);
                                PackingDTO PackingPrevStockDTO = new PackingDTO();
                                PackingPrevStockDTO = commonFunction.JsonDeserializerString<PackingDTO>(PackingStockString);
                                StockLedgerDelete(PackingPrevStockDTO, EntityConstant.ObjectPacking, LoginDTO, GenericDal);
                                stockposition = new StockPositionDTO();
                                stockposition.OUId = PackingPrevStockDTO.OUId;
                                stockposition.StoreId = PackingPrevStockDTO.StoreId;
                                stockposition.ItemId = PackingPrevStockDTO.ItemId;
                                stockposition.SKUId = PackingPrevStockDTO.SKUId;
                                if (PackingBIZTransactionClass.StockPostType == 0)
                                {
                                    stockposition.StockPostType = 1;
                                }
                                else
                                {
                                    stockposition.StockPostType = 0;
                                }

                                stockposition.StockPositionQuantity = PackingPrevStockDTO.PackingTotalNetWeight;
                                StockPositionList.Add(stockposition);
                            }

                            // The row uses location type 0, no work center and party branch -1,
                            // and takes the store from the packing header.
                            StockLedgerDTO = new StockLedgerDTO();
                            StockLedgerDTO.StockLedgerStockLedgerNumber = PackingDTO.PackingPackingNumber;
                            StockLedgerDTO.StockLedgerStockLedgerDate = PackingDTO.PackingPackingDate;
                            StockLedgerDTO.StockLedgerReferenceNumber = PackingDTO.PackingReferenceNumber;
                            StockLedgerDTO.StockLedgerReferenceDate = PackingDTO.PackingReferenceDate;
                            StockLedgerDTO.OUId = PackingDTO.OUId;
                            StockLedgerDTO.BizTransactionTypeId = PackingDTO.BizTransactionTypeId;
                            StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectPacking;
                            StockLedgerDTO.StockLedgerObjectId = PackingDTO.PackingId;
                            StockLedgerDTO.StockLedgerLocationType = 0;
                            StockLedgerDTO.StoreId = PackingDTO.StoreId;
                            StockLedgerDTO.WorkCenterId = -1;
                            StockLedgerDTO.PartyBranchId = -1;
                            StockLedgerDTO.ItemId = PackingDTO.ItemId;
                            // Stock, transaction and rate UOM all take the item's stock UOM, and
                            // the conversion factor is 1, so the quantities need no division.
                            StockLedgerDTO.UOMId = Items.StockUOM.Id;
                            StockLedgerDTO.TransactionUOMId = Items.StockUOM.Id;
                            StockLedgerDTO.RatePerUOMId = Items.StockUOM.Id;
                            StockLedgerDTO.SKUId = PackingDTO.SKUId;
                            StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(PackingBIZTransactionClass.StockPostType);
                            // Every quantity field takes the total gross weight, while the weight
                            // field takes the net weight per pack. For example, 10 packs with a
                            // gross total of 520 and a net weight of 50 each give a quantity of
                            // 520 and a weight of 50.
                            StockLedgerDTO.StockLedgerTransactionQuantity = PackingDTO.PackingTotalGrossWeight;
                            StockLedgerDTO.StockLedgerConversionFactor =1;
                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            StockLedgerDTO.StockLedgerWeight = PackingDTO.PackingNetWeightPerPack;
                            // The number of packs is kept separately in the pack quantity.
                            StockLedgerDTO.StockLedgerPackQuantity = PackingDTO.PackingNumbersOfPacks;
                            StockLedgerDTO.StockLedgerActualQuantity = PackingDTO.PackingTotalGrossWeight;
                            StockLedgerDTO.StockLedgerTransactionActualQuantity =StockLedgerDTO.StockLedgerTransactionQuantity;
                            StockLedgerDTO.StockLedgerGoodQuantity = PackingDTO.PackingTotalGrossWeight;
                            StockLedgerList.Add(StockLedgerDTO);
                            stockposition = new StockPositionDTO();
                            stockposition.OUId = StockLedgerDTO.OUId;
                            stockposition.StoreId = StockLedgerDTO.StoreId;
                            stockposition.ItemId = StockLedgerDTO.ItemId;
                            stockposition.SKUId = StockLedgerDTO.SKUId;
                            stockposition.StockPostType = Convert.ToInt32(StockLedgerDTO.StockLedgerStockPostType);
                            stockposition.StockPositionQuantity = StockLedgerDTO.StockLedgerTransactionActualQuantity;
                            StockPositionList.Add(stockposition);
                        }

                    }
                }


                else if (EntityId == EntityConstant.ObjectProcessingProduction)
                {
                    // The processing production branch builds one row per production item. Post
                    // types and store come from the header and the class.
                    ProcessingProductionDTO = commonFunction.ConvertObjecttoAny<ProcessingProductionDTO>(DTO);

                    BIZTransactionType BIZTransactionType = GenericDal.Get<BIZTransactionType>(ProcessingProductionDTO.BizTransactionTypeId, LoginDTO);
                    // A type whose StockPostType is 1 returns the list empty, without validation.
                    if (BIZTransactionType.StockPostType == 1)
                    {
                        ReturnList = StockLedgerList;
                        return ReturnList;
                    }
                    BIZTransactionClass BIZTransactionTypeClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);
                    // As in packing, class types 0 and 1 go on, type 2 returns the list empty, and
                    // any other value throws NotAcceptableException.
                    if (BIZTransactionTypeClass.StockPostType == 0 || BIZTransactionTypeClass.StockPostType == 1)
                    {
                    }
                    else if (BIZTransactionTypeClass.StockPostType == 2)
                    {
                        ReturnList = StockLedgerList;
                        return ReturnList;
                    }
                    else
                    {
                        throw new NotAcceptableException(ExceptionMessages.UNIB0137);
                    }
                    // A production with no items builds nothing and goes straight to validation.
                    if (ProcessingProductionDTO.ProductionItemArray.Count > 0)
                    {
                        // With StockTag 1, the stored copy is fetched by id, deserialized from
                        // JSON and passed to StockLedgerDelete before the new rows are built.
                        if (StockTag == 1)
                        {
                            string ProcessingProductionStockString = Business.GetGenericId("PROCESSINGPRODUCTION", ProcessingProductionDTO.ProcessingProductionId, LoginDTO);
                            ProcessingProductionDTO ProcessingProductionStockDTO = new ProcessingProductionDTO();
                            ProcessingProductionStockDTO = commonFunction.JsonDeserializerString<ProcessingProductionDTO>(ProcessingProductionStockString);
                            StockLedgerDelete(ProcessingProductionStockDTO, EntityConstant.ObjectProcessingProduction, LoginDTO, GenericDal);
                            for (int i = 0; i < ProcessingProductionStockDTO.ProductionItemArray.Count; i++)
                            {
                                stockposition = new StockPositionDTO();
                                stockposition.OUId = ProcessingProductionStockDTO.OUId;
                                stockposition.StoreId = ProcessingProductionStockDTO.StoreId;
                                stockposition.ItemId = ProcessingProductionStockDTO.ProductionItemArray[i].ItemId;
                                stockposition.SKUId = ProcessingProductionStockDTO.ProductionItemArray[i].SKUId;
                                if (BIZTransactionTypeClass.StockPostType == 0)
                                {
                                    stockposition.StockPostType = 1;
                                }
                                else
                                {
                                    stockposition.StockPostType = 0;
                                }

                                stockposition.StockPositionQuantity = ProcessingProductionStockDTO.ProductionItemArray[i].ProductionItemOutputQuantity;
                                StockPositionList.Add(stockposition);
                            }
                        }
                        // Each item's output quantity becomes its row's transaction, actual and
                        // ledger quantity, with conversion factor 1. For example, an output of 75
                        // gives 75 in all three.
                        for (int i = 0; i < ProcessingProductionDTO.ProductionItemArray.Count; i++)
                        {
                            StockLedgerDTO = new StockLedgerDTO();
                            StockLedgerDTO.StockLedgerStockLedgerNumber = ProcessingProductionDTO.ProcessingProductionProductionNumber;
                            StockLedgerDTO.StockLedgerStockLedgerDate = ProcessingProductionDTO.ProcessingProductionProcessingProductionDate;
                            StockLedgerDTO.StockLedgerReferenceNumber = ProcessingProductionDTO.ProcessingProductionReferenceNumber;
                            StockLedgerDTO.StockLedgerReferenceDate = ProcessingProductionDTO.ProcessingProductionReferenceDate;
                            StockLedgerDTO.OUId = ProcessingProductionDTO.OUId;
                            StockLedgerDTO.BizTransactionTypeId = ProcessingProductionDTO.BizTransactionTypeId;
                            StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProcessingProduction;
                            StockLedgerDTO.StockLedgerObjectId = ProcessingProductionDTO.ProcessingProductionId;
                            StockLedgerDTO.StockLedgerLocationType = 0;
                            StockLedgerDTO.PartyBranchId = -1;
                            StockLedgerDTO.StoreId = ProcessingProductionDTO.StoreId;
                            StockLedgerDTO.WorkCenterId = ProcessingProductionDTO.WorkCenterId;

                            StockLedgerDTO.ItemId = ProcessingProductionDTO.ProductionItemArray[i].ItemId;
                            StockLedgerDTO.SKUId = ProcessingProductionDTO.ProductionItemArray[i].SKUId;
                            // The guard above limits the class type to 0 or 1 here, so each row's
                            // post type is one of those two values.
                            StockLedgerDTO.StockLedgerStockPostType = Convert.ToByte(BIZTransactionTypeClass.StockPostType);
                            StockLedgerDTO.StockLedgerTransactionQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity;
                            StockLedgerDTO.StockLedgerTransactionActualQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemOutputQuantity;
                            StockLedgerDTO.UOMId = ProcessingProductionDTO.ProductionItemArray[i].UOMId;
                            StockLedgerDTO.StockLedgerConversionFactor = 1;
                            StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                            // Weight and pack quantity come from the item line, separately from
                            // the output quantity.
                            StockLedgerDTO.StockLedgerWeight = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemTotalWeight;
                            StockLedgerDTO.StockLedgerPackQuantity = ProcessingProductionDTO.ProductionItemArray[i].ProductionItemPackQuantity;
                            StockLedgerList.Add(StockLedgerDTO);
                            stockposition = new StockPositionDTO();
                            stockposition.OUId = StockLedgerDTO.OUId;
                            stockposition.StoreId = StockLedgerDTO.StoreId;
                            stockposition.ItemId = StockLedgerDTO.ItemId;
                            stockposition.SKUId = StockLedgerDTO.SKUId;
                            stockposition.StockPostType = Convert.ToInt32(StockLedgerDTO.StockLedgerStockPostType);
                            stockposition.StockPositionQuantity = StockLedgerDTO.StockLedgerTransactionActualQuantity;
                            StockPositionList.Add(stockposition);
                        }

                    }
                }
                else if (EntityId == EntityConstant.ObjectProduction)
                {  
                    // totalQuantity adds up the production quantity of output lines that get a row
                    // in the first block. The third block uses that total as the quantity consumed
                    // from the previous indent.
                    double totalQuantity = 0;
                    ProductionDTO = commonFunction.ConvertObjecttoAny<ProductionDTO>(DTO);

                    // Production returns the list empty, before validation, for any of these: type
                    // StockPostType 1, class StockPostType 2, a movement type, or transfer type 3.
                    BIZTransactionType BIZTransactionType = GenericDal.Get<BIZTransactionType>(ProductionDTO.BIZTransactionTypeId, LoginDTO);
                    if (BIZTransactionType.StockPostType == 1)
                    {
                        ReturnList = StockLedgerList;
                        return ReturnList;
                    }
                    BIZTransactionClass BIZTransactionTypeClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);
                    if (BIZTransactionTypeClass.StockPostType == 2)
                    {
                        ReturnList = StockLedgerList;
                        return ReturnList;
                    }
                    // Because movement types return here, the IsMovementType == 0 checks in the
                    // blocks below always hold.
                    if (BIZTransactionType.IsMovementType == 1)
                    {
                        ReturnList = StockLedgerList;
                        return ReturnList;
                    }
                    if (BIZTransactionType.TransferStockPostType == 3)
                    {
                        ReturnList = StockLedgerList;
                        return ReturnList;
                    }
                    // Rows are built only with StockTag 1. The first block handles outputs when
                    // the transfer type is 0 or 2.
                    if (StockTag == 1)
                    {
                        if (BIZTransactionType.IsMovementType == 0)
                        {
                            if (BIZTransactionType.TransferStockPostType == 0 || BIZTransactionType.TransferStockPostType == 2)
                            {
                                for (int i = 0; i < ProductionDTO.ProductionDetailArray.Count; i++)
                                {
                                    // Each output item must have an entry in TempCost. When none
                                    // matches, a MethodNotAllowedException names the item id.
                                    // Because FindAll is called on TempCost, a null TempCost fails
                                    // here with a NullReferenceException.
                                    List<ProductCost> TempList = TempCost.FindAll((Poco) => { return Poco.ItemId == ProductionDTO.ProductionDetailArray[i].ItemId; });
                                    if (TempList.Count == 0)
                                    {
                                        throw new MethodNotAllowedException("ItemId is found for item Id>>" + ProductionDTO.ProductionDetailArray[i].ItemId);
                                    }
                                    // Only the first matching cost entry's IsStockPosting flag is
                                    // read. A value of 0 lets the output line produce a row; any
                                    // other value produces no row for that line.
                                    if (TempList[0].IsStockPosting == 0)
                                    {
                                        StockLedgerDTO = new StockLedgerDTO();
                                        // Output rows carry a fixed detail type id, and their
                                        // detail id is the production detail id.
                                        StockLedgerDTO.ObjectDetailTypeId = -1399999703;
                                        StockLedgerDTO.StockLedgerObjectDetailId = ProductionDTO.ProductionDetailArray[i].ProductionDetailId;
                                        StockLedgerDTO.StockLedgerStockLedgerNumber = ProductionDTO.ProductionNumber;
                                        StockLedgerDTO.StockLedgerStockLedgerDate = ProductionDTO.ProductionDate;
                                        StockLedgerDTO.StockLedgerReferenceNumber = ProductionDTO.ProductionReferenceNumber;
                                        StockLedgerDTO.StockLedgerReferenceDate = ProductionDTO.ProductionReferenceDate;
                                        StockLedgerDTO.OUId = ProductionDTO.OUId;
                                        StockLedgerDTO.CurrencyId = BIZTransactionType.Currency.Id;
                                        StockLedgerDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                                        StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProduction;
                                        StockLedgerDTO.StockLedgerObjectId = ProductionDTO.ProductionId;
                                        StockLedgerDTO.StockLedgerLocationType = 0;
                                        StockLedgerDTO.PartyBranchId = -1;
                                        // Outputs are received into ToStoreId, with the post type
                                        // taken from the class's OutputPosttype.
                                        StockLedgerDTO.StoreId = ProductionDTO.ToStoreId;
                                        StockLedgerDTO.WorkCenterId = -1;

                                        StockLedgerDTO.ItemId = ProductionDTO.ProductionDetailArray[i].ItemId;
                                        StockLedgerDTO.SKUId = ProductionDTO.ProductionDetailArray[i].SKUId;
                                        StockLedgerDTO.StockLedgerStockPostType = BIZTransactionTypeClass.OutputPosttype;
                                        StockLedgerDTO.StockLedgerTransactionQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                        StockLedgerDTO.StockLedgerGoodQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailGoodQuantity;
                                        // The UOM comes from the same detail line as the quantity.
                                        StockLedgerDTO.UOMId = ProductionDTO.ProductionDetailArray[i].UOMId;
                                        StockLedgerDTO.StockLedgerConversionFactor = 1;
                                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                        StockLedgerDTO.StockLedgerWeight = ProductionDTO.ProductionDetailArray[i].Weight;
                                        StockLedgerDTO.StockLedgerPackQuantity = 0;
                                        StockLedgerDTO.AllocationId = ProductionDTO.ProductionDetailArray[i].AllocationId;
                                        StockLedgerDTO.TransactionUOMId = ProductionDTO.ProductionDetailArray[i].UOMId;
                                        StockLedgerDTO.StockLedgerOldQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                        StockLedgerDTO.StockLedgerRejectedQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailRejectedQuantity;
                                        StockLedgerDTO.StockLedgerReworkQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailReworkQuantity;
                                        StockLedgerDTO.StockLedgerOtherQuantity = ProductionDTO.ProductionDetailArray[i].ProductionDetailOtherQuantity;

                                        // The total grows only for lines that get a row. For
                                        // example, output lines of 40 and 60, both with flag 0,
                                        // make totalQuantity 100.
                                        totalQuantity += ProductionDTO.ProductionDetailArray[i].ProductionDetailProductionQuantity;
                                        StockLedgerDTO.StockLedgerRate = ProductionDTO.ProductionDetailArray[i].ProductionDetailMaterialCost;
                                        StockLedgerDTO.StockLedgerPostedCost = ProductionDTO.ProductionDetailArray[i].ProductionDetailMaterialCost;
                                        // Posted value is material cost times good quantity. For
                                        // example, cost 3 and good 90 give 270.
                                        StockLedgerDTO.StockLedgerPostedValue = ProductionDTO.ProductionDetailArray[i].ProductionDetailMaterialCost * ProductionDTO.ProductionDetailArray[i].ProductionDetailGoodQuantity;
                                        // Actual quantity is the sum of the four quality splits.
                                        // For example, 90 good, 5 rejected, 3 rework and 2 other
                                        // give 100, which is also used as the transaction actual
                                        // quantity.
                                        StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerGoodQuantity + StockLedgerDTO.StockLedgerRejectedQuantity + StockLedgerDTO.StockLedgerReworkQuantity + StockLedgerDTO.StockLedgerOtherQuantity;
                                        StockLedgerDTO.StockLedgerTransactionActualQuantity = StockLedgerDTO.StockLedgerActualQuantity;

                                        StockLedgerList.Add(StockLedgerDTO);
                                    }
                                }
                            }
                        }
                    }

                    // The second block builds a row for each consumed item when the transfer type
                    // is 1 or 2.
                    if (StockTag == 1)
                    {
                        if (BIZTransactionType.IsMovementType == 0)
                        {
                            if (BIZTransactionType.TransferStockPostType == 1 || BIZTransactionType.TransferStockPostType == 2)
                            {
                                for (int i = 0; i < ProductionDTO.ProductionDetailArray.Count; i++)
                                {
                                    for (int j = 0; j < ProductionDTO.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                                    {
                                        // Consumed items with a good quantity of 0 or less are
                                        // passed over before TempCost is looked up.
                                        if (ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity > 0)
                                        {
                                            // As for outputs, each consumed item must have a
                                            // TempCost entry, or a MethodNotAllowedException names
                                            // the missing item id.
                                            List<ProductCost> TempList = TempCost.FindAll((Poco) => { return Poco.ItemId == ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ItemId; });
                                            if (TempList.Count == 0)
                                            {
                                                throw new MethodNotAllowedException("ItemId is found for item Id>>" + ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ItemId);
                                            }
                                            if (TempList[0].IsStockPosting == 0)
                                            {
                                                StockLedgerDTO = new StockLedgerDTO();
                                                StockLedgerDTO.ObjectDetailTypeId = -1399999648;
                                                StockLedgerDTO.StockLedgerObjectDetailId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsId;
                                                StockLedgerDTO.StockLedgerStockLedgerNumber = ProductionDTO.ProductionNumber;
                                                StockLedgerDTO.StockLedgerStockLedgerDate = ProductionDTO.ProductionDate;
                                                StockLedgerDTO.StockLedgerReferenceNumber = ProductionDTO.ProductionReferenceNumber;
                                                StockLedgerDTO.StockLedgerReferenceDate = ProductionDTO.ProductionReferenceDate;
                                                StockLedgerDTO.OUId = ProductionDTO.OUId;
                                                StockLedgerDTO.CurrencyId = BIZTransactionType.Currency.Id;
                                                StockLedgerDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                                                StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProduction;
                                                StockLedgerDTO.StockLedgerObjectId = ProductionDTO.ProductionId;
                                                StockLedgerDTO.StockLedgerLocationType = 0;
                                                StockLedgerDTO.PartyBranchId = -1;
                                                // Inputs are issued from FromStoreId, with the post
                                                // type taken from the class's InputPostType.
                                                StockLedgerDTO.StoreId = ProductionDTO.FromStoreId;
                                                StockLedgerDTO.WorkCenterId = -1;
                                                StockLedgerDTO.ItemId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ItemId;
                                                StockLedgerDTO.SKUId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].SKUId;
                                                StockLedgerDTO.StockLedgerStockPostType = BIZTransactionTypeClass.InputPostType;
                                                StockLedgerDTO.StockLedgerGoodQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                                StockLedgerDTO.StockLedgerTransactionQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                                StockLedgerDTO.UOMId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].UOMId;
                                                StockLedgerDTO.TransactionUOMId = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].UOMId;
                                                StockLedgerDTO.StockLedgerConversionFactor = 1;
                                                StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                                StockLedgerDTO.StockLedgerWeight = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].Weight;
                                                StockLedgerDTO.StockLedgerPackQuantity = 0;
                                                // The allocation comes from the parent production
                                                // detail line, not from the consumed item.
                                                StockLedgerDTO.AllocationId = ProductionDTO.ProductionDetailArray[i].AllocationId;
                                                StockLedgerDTO.StockLedgerOldQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity;
                                                StockLedgerDTO.StockLedgerRejectedQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsRejectedQuantity;
                                                StockLedgerDTO.StockLedgerReworkQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsReworkQuantity;
                                                StockLedgerDTO.StockLedgerOtherQuantity = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsOtherQuantity;
                                                StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerGoodQuantity + StockLedgerDTO.StockLedgerRejectedQuantity + StockLedgerDTO.StockLedgerReworkQuantity + StockLedgerDTO.StockLedgerOtherQuantity;
                                                StockLedgerDTO.StockLedgerTransactionActualQuantity = StockLedgerDTO.StockLedgerActualQuantity;
                                                // The rate is taken from the first TempCost entry
                                                // that matches both item and SKU. If only the item
                                                // matches, the rate, posted cost and posted value
                                                // keep their default values.
                                                if (TempCost.Count > 0)
                                                {
                                                    List<ProductCost> TempList2 = TempCost.FindAll((Poco) => { return (Poco.ItemId == ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ItemId && Poco.SKUId == ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].SKUId); });
                                                    if (TempList2.Count > 0)
                                                    {
                                                        StockLedgerDTO.StockLedgerRate = TempList2[0].MaterialCost;
                                                        StockLedgerDTO.StockLedgerPostedCost = TempList2[0].MaterialCost;
                                                        // For example, material cost 12 and good quantity 5
                                                        // give a posted value of 60.
                                                        StockLedgerDTO.StockLedgerPostedValue = TempList2[0].MaterialCost * StockLedgerDTO.StockLedgerGoodQuantity;

                                                    }
                                                }
                                                else
                                                {
                                                    StockLedgerDTO.StockLedgerRate = 0;
                                                    StockLedgerDTO.StockLedgerPostedCost = 0;
                                                    StockLedgerDTO.StockLedgerPostedValue = 0;
                                                }
                                                StockLedgerList.Add(StockLedgerDTO);
                                            }

                                        }
                                    }

                                }

                            }
                        }
                    }
                    // The third block runs only when the transfer type is 0 and the type's
                    // PreviousProcess is 0. It builds at most one input row for material drawn
                    // from the previous indent of the same combine indent.
                    if (StockTag == 1)
                    {
                        if (BIZTransactionType.IsMovementType == 0)
                        {
                            if (BIZTransactionType.TransferStockPostType == 0)
                            {
                                // It relies on totalQuantity from the first block, which also runs
                                // under transfer type 0.
                                if (BIZTransactionType.PreviousProcess == 0)
                                {
                                    IList<ProductionPreviousProcessDTO> previousindentlist = new List<ProductionPreviousProcessDTO>();
                                    // For the indent detail of the first production line, the
                                    // query returns the current indent, its combine indent and
                                    // quantities about the indent before it in the same combine
                                    // indent. Process is NP when the indent is its own combine
                                    // indent and PP otherwise.
                                    string previousindentstring = @"SELECT a.INDENTID as IndentId,
             a.IndentNumber as IndentNumber,
             b.itemid    as ItemId,
             CASE
                WHEN a.INDENTID = a.COMBINEINDENTID THEN 'NP'
                ELSE 'PP'
             END                      as          Process,
             a.COMBINEINDENTID as CombineIndentId,
             sum(b.PLANNEDQUANTITY) as CurrentPlannedQuantity,
             cast( isnull(max(curr.GOODQUANTITY),-1.0000)  as Numeric(18,4))as CurrentProducedQuantity,
             cast( isnull(max(curritems.PackQuantity),-1.0000) as Numeric(18,4)) as CurrentPackedQuantity,
             Sum(PPindentdetail.PLANNEDQUANTITY) AS PlannedQuantity,
             isnull(previousindent.PrevIndentId,-1) as PreviousIndentId,
             PPindent.IndentNumber as  PreviousIndentNumber,
             a.Status as CurrentStatus,
             a.Nature as CurrentNature,
             PPindent.Status as  PreviousStatus,
             PPindent.Nature as  PreviousNature,
             PPindentdetail.ItemId as PreviousItemId,
             PPindentdetail.INDENTDETAILID as PreviousIndentDetailId,
             PPindentdetail.SkuId as  PreviousSKUId,
             ppproductiondtl.GOODQUANTITY as PreviousGoodQuantity,
             ppproductiondtl.EXCESSSHORTAGEQUANTITY as PreviousExcessShortageQuantity,
             b.nestingPlanId as CurrentNestingPlanId,
             cast(case when b.nestingPlanId=-1 then isnull(max(prevprd.GOODQUANTITY),-1.0000) else isnull(max(previtems.PackQuantity),-1.0000)end  as Numeric(18,4))  as PreviousProducedQuantity,
             CuPPindentdetail.IndentId as CurrentPreviousIndentId,
             CuPPindentdetail.ItemId as CurrentPreviousItemId ,
             CuPPindentdetail.skuid as CurrentPreviousSKUId 
            FROM   TINDENT a,
                   TINDENTDETAIL b
					left outer join (select max( c.indentid) as PrevIndentId,a.indentid 
					from Tindent a,
					Tindentdetail b ,
					Tindent c
					where a.indentid=b.indentid 
					and a.ouid=c.ouid             
					and a.indentId>c.indentid  and c.status=1 and a.ouid=:ouid and c.COMBINEINDENTID=(select COMBINEINDENTID from TINDENT a,TINDENTDETAIL b where a.INDENTID=b.INDENTID and b.INDENTDETAILID=:indentdetailid) group by a.indentid   ) previousindent on(previousindent.indentid=b.indentid )
					left outer join  (select sum(GOODQUANTITY) GOODQUANTITY ,INDENTDETAILID  from Tproductiondetail  group by INDENTDETAILID) curr on(curr.INDENTDETAILID=b.INDENTDETAILID)
					left outer join  (select sum(b.PackQuantity) PackQuantity,a.INDENTDETAILID  from Tproductiondetail a ,TproductionItems b where a.PRODUCTIONDETAILID=b.PRODUCTIONDETAILID  group by a.INDENTDETAILID) curritems on(curritems.INDENTDETAILID=b.INDENTDETAILID)
					left outer join (select max( c.indentid) as PrevIndentId,a.indentid  
					from Tindent a, 
					Tindentdetail b , 
					Tindent c 
					where a.indentid=b.indentid  
					and a.ouid=c.ouid
					and a.indentId>c.indentid and a.ouid=:ouid   and c.COMBINEINDENTID=(select COMBINEINDENTID from TINDENT a,TINDENTDETAIL b where a.INDENTID=b.INDENTID and b.INDENTDETAILID=:indentdetailid) group by a.indentid   ) currentpreviousindent on(currentpreviousindent.indentid=b.indentid ) 
					left outer join  TIndentDetail CuPPindentdetail on (currentpreviousindent.PrevIndentId=CuPPindentdetail.indentid ) 
				    left outer join   TIndent PPindent on( previousindent.PrevIndentId  = PPindent.indentid)
				    left outer join   TIndentDetail PPindentdetail on(PPindent.INDENTID = PPindentdetail.INDENTID)
					outer apply(select top(1) * from   TPRODUCTIONDETAIL  where INDENTDETAILID=PPindentdetail.INDENTDETAILID)ppproductiondtl
					left outer join  (select sum(GOODQUANTITY) GOODQUANTITY ,INDENTDETAILID  from Tproductiondetail  group by INDENTDETAILID) prevprd on(prevprd.INDENTDETAILID=PPindentdetail.INDENTDETAILID)
					left outer join  (select sum(b.PackQuantity) PackQuantity,a.INDENTDETAILID  from Tproductiondetail a ,TproductionItems b where a.PRODUCTIONDETAILID=b.PRODUCTIONDETAILID  group by a.INDENTDETAILID) previtems on(previtems.INDENTDETAILID=PPindentdetail.INDENTDETAILID)
					WHERE  a.INDENTID = b.INDENTID				
					AND b.indentdetailid = :indentdetailid
					GROUP  BY a.INDENTID,a.IndentNumber,b.itemid,
						CASE
						WHEN a.INDENTID = a.COMBINEINDENTID THEN 'NP'
						ELSE 'PP'
						END,
						a.COMBINEINDENTID,
						previousindent.PrevIndentId, 
						PPindent.IndentNumber,a.Status,  
						a.Nature, 
						PPindent.Status,   
						PPindent.Nature,
						PPindentdetail.ItemId,						
						PPindentdetail.INDENTDETAILID,
						PPindentdetail.SkuId,
						ppproductiondtl.GOODQUANTITY,
						ppproductiondtl.EXCESSSHORTAGEQUANTITY,
						b.nestingPlanId,
						CuPPindentdetail.IndentId,
						CuPPindentdetail.ItemId,
						CuPPindentdetail.skuid
";
                                    // The placeholders are replaced as text with the first
                                    // production line's indent detail id and the login's work OU.
                                    previousindentstring = previousindentstring.Replace(":indentdetailid", ProductionDTO.ProductionDetailArray[0].IndentDetailId.ToString());
                                    previousindentstring = previousindentstring.Replace(":ouid", LoginDTO.WorkOUId.ToString());

                                    previousindentlist = GenericDal.ExceuteSelectQuery<ProductionPreviousProcessDTO>(previousindentstring, LoginDTO, -1, -1);

                                    // Zero result rows, or more than one, stop the save with a
                                    // MethodNotAllowedException.
                                    if (previousindentlist.Count == 0 || previousindentlist.Count > 1)
                                    {
                                        throw new MethodNotAllowedException("Either no or more than one entries found for indentid..Please check..");
                                    }
                                    // Only a PP indent, one that belongs to a larger combine
                                    // indent, draws from a previous indent. NP adds no row in this
                                    // block.
                                    if (previousindentlist[0].Process == "PP")
                                    {
                                        // All indents of the same combine indent are loaded. The
                                        // one just before the current indent, in the order
                                        // GetCondition returns them, is chosen as the previous
                                        // one.
                                        IList<Indent> previndentlist = GenericDal.GetCondition<Indent>("CombineIndent.Id", previousindentlist[0].CombineIndentId, OperationType.EqualTo, LoginDTO);
                                        int previndentindex = 0;
                                        if (previndentlist.Count > 0)
                                        {
                                            for (int i = 0; i < previndentlist.Count; i++)
                                            {
                                                if (previndentlist[i].Id == previousindentlist[0].IndentId)
                                                {
                                                    previndentindex = i - 1;
                                                    break;
                                                }
                                            }
                                            // The detail id for the row is taken from the consumed
                                            // items with stock post type 4. If several exist, the
                                            // last one wins; if none exist, it stays -1.
                                            int indentdetailid = -1;
                                            for (int i = 0; i < ProductionDTO.ProductionDetailArray.Count; i++)
                                            {
                                                for (int j = 0; j < ProductionDTO.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                                                {
                                                    if (ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsStockPostType == 4)
                                                    {
                                                        indentdetailid = ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsId;
                                                    }
                                                }
                                            }

                                            // The query reads IsStockPosting for the first detail
                                            // item of the previous indent. The item id is written
                                            // into the text in place of :itemid.
                                            string isstck = @"Select   
            item.IsStockPosting as IsStockPosting           
            from Item item
            where 1=1 and item.Id =':itemid' 
";
                                            isstck = isstck.Replace(":itemid", previndentlist[previndentindex].IndentDetailArray[0].Item.Id.ToString());
                                            IList<Item> itemss = GenericDal.GetDistinctFieldsFromEachTableQuery<Item>(isstck, LoginDTO, 0, 0);
                                            // Exactly one item must come back, otherwise a
                                            // MethodNotAllowedException names the item id.
                                            if (itemss.Count == 0 || itemss.Count > 1)
                                            {
                                                throw new MethodNotAllowedException("ItemId is either not found or more than one item is presnt with the same Id>>" + previndentlist[previndentindex].IndentDetailArray[0].Item.Id);
                                            }
                                            // Only when that item has IsStockPosting 0 is the
                                            // consumption row built.
                                            if (itemss[0].IsStockPosting == 0)
                                            {
                                                StockLedgerDTO = new StockLedgerDTO();
                                                StockLedgerDTO.ObjectDetailTypeId = -1399999648;
                                                StockLedgerDTO.StockLedgerObjectDetailId = indentdetailid;
                                                StockLedgerDTO.StockLedgerStockLedgerNumber = ProductionDTO.ProductionNumber;
                                                StockLedgerDTO.StockLedgerStockLedgerDate = ProductionDTO.ProductionDate;
                                                StockLedgerDTO.StockLedgerReferenceNumber = ProductionDTO.ProductionReferenceNumber;
                                                StockLedgerDTO.StockLedgerReferenceDate = ProductionDTO.ProductionReferenceDate;
                                                StockLedgerDTO.OUId = ProductionDTO.OUId;
                                                StockLedgerDTO.CurrencyId = BIZTransactionType.Currency.Id;
                                                StockLedgerDTO.BizTransactionTypeId = ProductionDTO.BIZTransactionTypeId;
                                                StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectProduction;
                                                StockLedgerDTO.StockLedgerObjectId = ProductionDTO.ProductionId;
                                                StockLedgerDTO.StockLedgerLocationType = 0;
                                                StockLedgerDTO.PartyBranchId = -1;
                                                StockLedgerDTO.StoreId = ProductionDTO.FromStoreId;
                                                StockLedgerDTO.WorkCenterId = -1;

                                                StockLedgerDTO.ItemId = previndentlist[previndentindex].IndentDetailArray[0].Item.Id;
                                                StockLedgerDTO.SKUId = previndentlist[previndentindex].IndentDetailArray[0].SKU.Id;
                                                StockLedgerDTO.StockLedgerStockPostType = BIZTransactionTypeClass.InputPostType;
                                                // Both the transaction and good quantity equal
                                                // totalQuantity. For example, 100 from the outputs
                                                // above gives 100 here. If no output line produced a
                                                // row, the quantity is 0.
                                                StockLedgerDTO.StockLedgerTransactionQuantity = totalQuantity;
                                                StockLedgerDTO.StockLedgerGoodQuantity = totalQuantity;
                                                // UOM and allocation come from the previous indent's
                                                // first detail line. Rejected, rework and other
                                                // quantities are 0, so actual quantity equals good
                                                // quantity.
                                                StockLedgerDTO.UOMId = previndentlist[previndentindex].IndentDetailArray[0].Item.StockUOM.Id;
                                                StockLedgerDTO.StockLedgerConversionFactor = 1;
                                                StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                                StockLedgerDTO.StockLedgerWeight = 0;
                                                StockLedgerDTO.StockLedgerPackQuantity = 0;
                                                StockLedgerDTO.AllocationId = previndentlist[previndentindex].IndentDetailArray[0].Allocation.Id;
                                                StockLedgerDTO.TransactionUOMId = previndentlist[previndentindex].IndentDetailArray[0].Item.StockUOM.Id;
                                                StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                                StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                                StockLedgerDTO.StockLedgerOtherQuantity = 0;
                                                StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerGoodQuantity + StockLedgerDTO.StockLedgerRejectedQuantity + StockLedgerDTO.StockLedgerReworkQuantity + StockLedgerDTO.StockLedgerOtherQuantity;
                                                StockLedgerDTO.StockLedgerTransactionActualQuantity = StockLedgerDTO.StockLedgerActualQuantity;

                                                IList<ProductCost> TempList1 = new List<ProductCost>();
                                                // The query picks the previous item's product cost
                                                // of type 0 for its SKU and OU, newest FromDate
                                                // first. The first returned row supplies the
                                                // material cost.
                                                string queryString = @"Select
                   productcost.ProcessCost as ProcessCost,productcost.MaterialCost as MaterialCost 
              from  
                     ProductCost productcost
              where  1=1  
              and productcost.Type=0 and productcost.Item.Id=:itemid and productcost.SKU.Id=:skuid and productcost.OU.Id=:ouid order by productcost.FromDate desc 
";
                                                string[] namedParameters = { "itemid", "skuid", "ouid" };
                                                object[] values = { previndentlist[previndentindex].IndentDetailArray[0].Item.Id, previndentlist[previndentindex].IndentDetailArray[0].SKU.Id, ProductionDTO.OUId };
                                                // ChangedByNamedParam fills the named parameters in
                                                // the query text with the item, SKU and OU values.
                                                queryString = commonFunction.ChangedByNamedParam(queryString, namedParameters, values);
                                                TempList1 = GenericDal.GetDistinctFieldsFromEachTableQuery<ProductCost>(queryString, LoginDTO, 1, 1);
                                                // Without a cost row, the rate and the posted cost
                                                // and value keep their default values, and the row
                                                // is still added.
                                                if (TempList1.Count > 0)
                                                {
                                                    StockLedgerDTO.StockLedgerRate = TempList1[0].MaterialCost;
                                                    StockLedgerDTO.StockLedgerPostedCost = TempList1[0].MaterialCost;
                                                    StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                                }

                                                StockLedgerList.Add(StockLedgerDTO);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (EntityId == EntityConstant.ObjectWarpingProduction)
                {
                    // Warping, sizing and weaving each build one row from the header. Item and SKU
                    // come from an indent detail, the store from the transaction type's own store,
                    // and the currency from the OU.
                    WarpingProductionDTO = commonFunction.ConvertObjecttoAny<WarpingProductionDTO>(DTO);

                    BIZTransactionType BIZTransactionType = GenericDal.Get<BIZTransactionType>(WarpingProductionDTO.BizTransactionTypeId, LoginDTO);

                    // A type whose StockPostType is 1 returns the list empty, without validation.
                    if (BIZTransactionType.StockPostType == 1)
                    {
                        ReturnList = StockLedgerList;
                        return ReturnList;
                    }
                    else
                    {
                        BIZTransactionClass BIZTransactionTypeClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);

                        if (BIZTransactionTypeClass.StockPostType == 0 || BIZTransactionTypeClass.StockPostType == 1 || BIZTransactionTypeClass.StockPostType == 3 || BIZTransactionTypeClass.StockPostType == 4)
                        {
                        }
                        // Only class type 2 returns early here. Types 0, 1, 3 and 4, and any other
                        // value, go on to build the row.
                        if (BIZTransactionTypeClass.StockPostType == 2)
                        {
                            ReturnList = StockLedgerList;
                            return ReturnList;
                        }


                        StockLedgerDTO = new StockLedgerDTO();
                        StockLedgerDTO.StockLedgerStockLedgerNumber = WarpingProductionDTO.WarpingProductionNumber;
                        StockLedgerDTO.StockLedgerStockLedgerDate = WarpingProductionDTO.WarpingProductionDate;
                        StockLedgerDTO.StockLedgerReferenceNumber = WarpingProductionDTO.WarpingProductionReferenceNumber;
                        StockLedgerDTO.StockLedgerReferenceDate = WarpingProductionDTO.WarpingProductionReferenceDate;
                        StockLedgerDTO.OUId = WarpingProductionDTO.OUId;
                        // The currency is the OU's currency, read with one extra lookup of the
                        // organization unit.
                        OrganizationUnit Currency = GenericDal.Get<OrganizationUnit>(WarpingProductionDTO.OUId, LoginDTO);
                        StockLedgerDTO.CurrencyId = Currency.Currency.Id;
                        StockLedgerDTO.BizTransactionTypeId = WarpingProductionDTO.BizTransactionTypeId;
                        StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectWarpingProduction;
                        StockLedgerDTO.StockLedgerObjectId = WarpingProductionDTO.WarpingProductionId;
                        StockLedgerDTO.StockLedgerLocationType = 0;
                        StockLedgerDTO.PartyBranchId = -1;
                        // The store comes from the transaction type's configured store, not from
                        // the document.
                        StockLedgerDTO.StoreId = BIZTransactionType.Store.Id;
                        StockLedgerDTO.WorkCenterId = WarpingProductionDTO.WorkCenterId;



                        // The indent detail supplies the item, SKU, stock UOM and rate.
                        IndentDetail IndentDetailDTO = GenericDal.Get<IndentDetail>(WarpingProductionDTO.IndentDetailId, LoginDTO);
                        StockLedgerDTO.ItemId = IndentDetailDTO.Item.Id;
                        StockLedgerDTO.SKUId = IndentDetailDTO.SKU.Id;
                        // The post type is set only for class types 0 and 1. For types 3 and 4 it
                        // is not assigned here and keeps the StockLedgerDTO default.
                        if (BIZTransactionTypeClass.StockPostType == 0)
                        {
                            StockLedgerDTO.StockLedgerStockPostType = 0;
                        }
                        else if (BIZTransactionTypeClass.StockPostType == 1)
                        {
                            StockLedgerDTO.StockLedgerStockPostType = 1;
                        }
                        // The output quantity fills good, transaction, actual and old quantity
                        // alike. For example, an output of 1200 gives 1200 in each.
                        StockLedgerDTO.StockLedgerGoodQuantity = WarpingProductionDTO.WarpingProductionOutputQty;
                        StockLedgerDTO.StockLedgerTransactionQuantity = WarpingProductionDTO.WarpingProductionOutputQty;
                        StockLedgerDTO.StockLedgerTransactionActualQuantity = WarpingProductionDTO.WarpingProductionOutputQty;
                        StockLedgerDTO.UOMId = IndentDetailDTO.Item.StockUOM.Id;
                        StockLedgerDTO.TransactionUOMId = IndentDetailDTO.Item.StockUOM.Id;
                        StockLedgerDTO.StockLedgerConversionFactor = 1;
                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        StockLedgerDTO.StockLedgerWeight = WarpingProductionDTO.WarpingProductionWeight;
                        StockLedgerDTO.StockLedgerPackQuantity = 0;
                        StockLedgerDTO.AllocationId = -1;
                        StockLedgerDTO.StockLedgerOldQuantity = WarpingProductionDTO.WarpingProductionOutputQty;
                        StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                        StockLedgerDTO.StockLedgerReworkQuantity = 0;
                        StockLedgerDTO.StockLedgerOtherQuantity = 0;
                        StockLedgerDTO.StockLedgerRate = IndentDetailDTO.Rate;
                        // Posted cost is 0, so posted value is 0 whatever the quantity. The rate
                        // still carries the indent detail's rate.
                        StockLedgerDTO.StockLedgerPostedCost = 0;
                        StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;

                        StockLedgerList.Add(StockLedgerDTO);

                    }
                }
            else if (EntityId == EntityConstant.ObjectSizingProduction)
            {
                // Sizing follows the same steps as warping, using the sizing output quantity and
                // sized weight.
                SizingProductionDTO = commonFunction.ConvertObjecttoAny<SizingProductionDTO>(DTO);

                BIZTransactionType BIZTransactionType = GenericDal.Get<BIZTransactionType>(SizingProductionDTO.BizTransactionTypeId, LoginDTO);

                // A type whose StockPostType is 1 returns the list empty, without validation.
                if (BIZTransactionType.StockPostType == 1)
                {
                    ReturnList = StockLedgerList;
                    return ReturnList;
                }
                else
                {
                    BIZTransactionClass BIZTransactionTypeClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);

                    if (BIZTransactionTypeClass.StockPostType == 0 || BIZTransactionTypeClass.StockPostType == 1 || BIZTransactionTypeClass.StockPostType == 3 || BIZTransactionTypeClass.StockPostType == 4)
                    {
                    }
                    // Only class type 2 returns early; all other class types build the row.
                    if (BIZTransactionTypeClass.StockPostType == 2)
                    {
                        ReturnList = StockLedgerList;
                        return ReturnList;
                    }

                    StockLedgerDTO = new StockLedgerDTO();
                    StockLedgerDTO.StockLedgerStockLedgerNumber = SizingProductionDTO.SizingProductionProductionNumber;
                    StockLedgerDTO.StockLedgerStockLedgerDate = SizingProductionDTO.SizingProductionProductionDate;
                    StockLedgerDTO.StockLedgerReferenceNumber = SizingProductionDTO.SizingProductionReferenceNumber;
                    StockLedgerDTO.StockLedgerReferenceDate = SizingProductionDTO.SizingProductionReferenceDate;
                    StockLedgerDTO.OUId = SizingProductionDTO.OUId;
                    OrganizationUnit Currency = GenericDal.Get<OrganizationUnit>(SizingProductionDTO.OUId, LoginDTO);
                    StockLedgerDTO.CurrencyId = Currency.Currency.Id;
                    StockLedgerDTO.BizTransactionTypeId = SizingProductionDTO.BizTransactionTypeId;
                    StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectSizingProduction;
                    StockLedgerDTO.StockLedgerObjectId = SizingProductionDTO.SizingProductionId;
                    StockLedgerDTO.StockLedgerLocationType = 0;
                    StockLedgerDTO.PartyBranchId = -1;
                    // The store comes from the transaction type, and the currency from the OU
                    // lookup above.
                    StockLedgerDTO.StoreId = BIZTransactionType.Store.Id;
                    StockLedgerDTO.WorkCenterId = SizingProductionDTO.WorkCenterId;


                    IndentDetail IndentDetailDTO = GenericDal.Get<IndentDetail>(SizingProductionDTO.IndentDetailId, LoginDTO);
                    StockLedgerDTO.ItemId = IndentDetailDTO.Item.Id;
                    StockLedgerDTO.SKUId = IndentDetailDTO.SKU.Id;
                    // As in warping, class types other than 0 and 1 leave the post type at its
                    // default.
                    if (BIZTransactionTypeClass.StockPostType == 0)
                    {
                        StockLedgerDTO.StockLedgerStockPostType = 0;
                    }
                    else if (BIZTransactionTypeClass.StockPostType == 1)
                    {
                        StockLedgerDTO.StockLedgerStockPostType = 1;
                    }
                    StockLedgerDTO.StockLedgerGoodQuantity = SizingProductionDTO.SizingProductionOutputQty;
                    StockLedgerDTO.StockLedgerTransactionQuantity = SizingProductionDTO.SizingProductionOutputQty;
                    StockLedgerDTO.StockLedgerTransactionActualQuantity = SizingProductionDTO.SizingProductionOutputQty;
                    StockLedgerDTO.UOMId = IndentDetailDTO.Item.StockUOM.Id;
                    StockLedgerDTO.TransactionUOMId = IndentDetailDTO.Item.StockUOM.Id;
                    StockLedgerDTO.StockLedgerConversionFactor = 1;
                    StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                    StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                    // Weight takes the sized weight, while all the quantity fields take the output
                    // quantity.
                    StockLedgerDTO.StockLedgerWeight = SizingProductionDTO.SizingProductionSizedWeight;
                    StockLedgerDTO.StockLedgerPackQuantity = 0;
                    StockLedgerDTO.AllocationId = -1;
                    StockLedgerDTO.StockLedgerOldQuantity = SizingProductionDTO.SizingProductionOutputQty;
                    StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                    StockLedgerDTO.StockLedgerReworkQuantity = 0;
                    StockLedgerDTO.StockLedgerOtherQuantity = 0;
                    StockLedgerDTO.StockLedgerRate = IndentDetailDTO.Rate;
                    // Posted cost 0 makes posted value 0.
                    StockLedgerDTO.StockLedgerPostedCost = 0;
                    StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;

                    StockLedgerList.Add(StockLedgerDTO);

                }
            }
            else if (EntityId == EntityConstant.ObjectWeavingProduction)
            {
                // Weaving follows the same steps, taking the indent detail from the first weaving
                // detail line only. Other detail lines do not affect the row.
                WeavingProductionDTO = commonFunction.ConvertObjecttoAny<WeavingProductionDTO>(DTO);

                BIZTransactionType BIZTransactionType = GenericDal.Get<BIZTransactionType>(WeavingProductionDTO.BizTransactionTypeId, LoginDTO);

                // A type whose StockPostType is 1 returns the list empty, without validation.
                if (BIZTransactionType.StockPostType == 1)
                {
                    ReturnList = StockLedgerList;
                    return ReturnList;
                }
                else
                {
                    BIZTransactionClass BIZTransactionTypeClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);

                    if (BIZTransactionTypeClass.StockPostType == 0 || BIZTransactionTypeClass.StockPostType == 1 || BIZTransactionTypeClass.StockPostType == 3 || BIZTransactionTypeClass.StockPostType == 4)
                    {
                    }
                    // Only class type 2 returns early; all other class types build the row.
                    if (BIZTransactionTypeClass.StockPostType == 2)
                    {
                        ReturnList = StockLedgerList;
                        return ReturnList;
                    }
                    StockLedgerDTO = new StockLedgerDTO();
                    StockLedgerDTO.StockLedgerStockLedgerNumber = WeavingProductionDTO.WeavingProductionNumber;
                    StockLedgerDTO.StockLedgerStockLedgerDate = WeavingProductionDTO.WeavingProductionDate;
                    StockLedgerDTO.StockLedgerReferenceNumber = WeavingProductionDTO.WeavingProductionReferenceNumber;
                    StockLedgerDTO.StockLedgerReferenceDate = WeavingProductionDTO.WeavingProductionReferenceDate;
                    StockLedgerDTO.OUId = WeavingProductionDTO.OUId;
                    OrganizationUnit Currency = GenericDal.Get<OrganizationUnit>(WeavingProductionDTO.OUId, LoginDTO);
                    StockLedgerDTO.CurrencyId = Currency.Currency.Id;
                    StockLedgerDTO.BizTransactionTypeId = WeavingProductionDTO.BizTransactionTypeId;
                    // The weaving row is stamped with the weaving production object type.
                    StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectWeavingProduction;
                    StockLedgerDTO.StockLedgerObjectId = WeavingProductionDTO.WeavingProductionId;
                    StockLedgerDTO.StockLedgerLocationType = 0;
                    StockLedgerDTO.PartyBranchId = -1;
                    StockLedgerDTO.StoreId = BIZTransactionType.Store.Id;
                    StockLedgerDTO.WorkCenterId = WeavingProductionDTO.WorkCenterId;



                    // Because only the first detail's indent detail is read, a weaving document
                    // with no detail lines cannot reach the row.
                    IndentDetail IndentDetailDTO = GenericDal.Get<IndentDetail>(WeavingProductionDTO.WeavingProductionDetailArray[0].IndentDetailId, LoginDTO);
                    StockLedgerDTO.ItemId = IndentDetailDTO.Item.Id;
                    StockLedgerDTO.SKUId = IndentDetailDTO.SKU.Id;
                    if (BIZTransactionTypeClass.StockPostType == 0)
                    {
                        StockLedgerDTO.StockLedgerStockPostType = 0;
                    }
                    else if (BIZTransactionTypeClass.StockPostType == 1)
                    {
                        StockLedgerDTO.StockLedgerStockPostType = 1;
                    }
                    // Total calculated meters fill the good, transaction, actual and old
                    // quantities. For example, 850 meters give 850 in each.
                    StockLedgerDTO.StockLedgerGoodQuantity = WeavingProductionDTO.WeavingProductionTotalCalculatedMeters;
                    StockLedgerDTO.StockLedgerTransactionQuantity = WeavingProductionDTO.WeavingProductionTotalCalculatedMeters;
                    StockLedgerDTO.StockLedgerTransactionActualQuantity = WeavingProductionDTO.WeavingProductionTotalCalculatedMeters;
                    StockLedgerDTO.UOMId = IndentDetailDTO.Item.StockUOM.Id;
                    StockLedgerDTO.TransactionUOMId = IndentDetailDTO.Item.StockUOM.Id;
                    StockLedgerDTO.StockLedgerConversionFactor = 1;
                    StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                    StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                    // The weight field takes the total calculated picks.
                    StockLedgerDTO.StockLedgerWeight = WeavingProductionDTO.WeavingProductionTotalCalculatedPicks;
                    StockLedgerDTO.StockLedgerPackQuantity = 0;
                    StockLedgerDTO.AllocationId = -1;
                    StockLedgerDTO.StockLedgerOldQuantity = WeavingProductionDTO.WeavingProductionTotalCalculatedMeters;
                    StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                    StockLedgerDTO.StockLedgerReworkQuantity = 0;
                    StockLedgerDTO.StockLedgerOtherQuantity = 0;
                    StockLedgerDTO.StockLedgerRate = IndentDetailDTO.Rate;
                    StockLedgerDTO.StockLedgerPostedCost = 0;
                    // Posted cost 0 makes posted value 0.
                    StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;

                    StockLedgerList.Add(StockLedgerDTO);
                }
            }
            else if (EntityId == -1399999242)
            {
                // The heat branch builds one row per heat detail. The currency comes from the
                // transaction type, and the store from the heat header.
                HeatDTO = commonFunction.ConvertObjecttoAny<HeatDTO>(DTO);

                BIZTransactionType BIZTransactionType = GenericDal.Get<BIZTransactionType>(HeatDTO.BizTransactionTypeId, LoginDTO);

                // A type whose StockPostType is 1 returns the list empty, without validation.
                if (BIZTransactionType.StockPostType == 1)
                {
                    ReturnList = StockLedgerList;
                    return ReturnList;
                }
                else
                {
                    BIZTransactionClass BIZTransactionTypeClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);

                    // Only class type 2 returns early. Unlike packing, no other class value is
                    // rejected.
                    if (BIZTransactionTypeClass.StockPostType == 2)
                    {
                        ReturnList = StockLedgerList;
                        return ReturnList;
                    }

                    for (int i = 0; i < HeatDTO.HeatDetailArray.Count; i++)
                    {
                        StockLedgerDTO = new StockLedgerDTO();
                        StockLedgerDTO.StockLedgerStockLedgerNumber = HeatDTO.HeatNumber;
                        StockLedgerDTO.StockLedgerStockLedgerDate = HeatDTO.HeatDate;
                        // The heat number and date also serve as the reference number and date.
                        StockLedgerDTO.StockLedgerReferenceNumber = HeatDTO.HeatNumber;
                        StockLedgerDTO.StockLedgerReferenceDate = HeatDTO.HeatDate;
                        StockLedgerDTO.OUId = HeatDTO.OUId;
                        StockLedgerDTO.CurrencyId = BIZTransactionType.Currency.Id;
                        StockLedgerDTO.BizTransactionTypeId = BIZTransactionType.Id;
                        // The object type and the detail type use fixed ids, and the object id and
                        // detail id come from the heat and its detail.
                        StockLedgerDTO.ObjectTypeId = -1399999242;
                        StockLedgerDTO.StockLedgerObjectId = HeatDTO.HeatId;
                        StockLedgerDTO.StockLedgerLocationType = 0;
                        StockLedgerDTO.PartyBranchId = -1;
                        StockLedgerDTO.StoreId = HeatDTO.StoreId;
                        StockLedgerDTO.WorkCenterId = -1;

                        StockLedgerDTO.ItemId = HeatDTO.HeatDetailArray[i].ItemId;
                        StockLedgerDTO.SKUId = HeatDTO.HeatDetailArray[i].SKUId;
                        // As in the textile branches, only class types 0 and 1 set the post type.
                        if (BIZTransactionTypeClass.StockPostType == 0)
                        {
                            StockLedgerDTO.StockLedgerStockPostType = 0;
                        }
                        else if (BIZTransactionTypeClass.StockPostType == 1)

                        {
                            StockLedgerDTO.StockLedgerStockPostType = 1;
                        }
                        // Detail quantity fills the quantity fields and also the weight. For
                        // example, a detail of 300 gives 300 in each.
                        StockLedgerDTO.StockLedgerGoodQuantity = HeatDTO.HeatDetailArray[i].HeatDetailQuantity;
                        StockLedgerDTO.StockLedgerTransactionQuantity = HeatDTO.HeatDetailArray[i].HeatDetailQuantity;
                        StockLedgerDTO.StockLedgerTransactionActualQuantity = HeatDTO.HeatDetailArray[i].HeatDetailQuantity;
                        StockLedgerDTO.UOMId = HeatDTO.HeatDetailArray[i].ItemStockUOMId;
                        StockLedgerDTO.TransactionUOMId = HeatDTO.HeatDetailArray[i].ItemStockUOMId;
                        StockLedgerDTO.StockLedgerConversionFactor = 1;
                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        StockLedgerDTO.StockLedgerWeight = HeatDTO.HeatDetailArray[i].HeatDetailQuantity;
                        StockLedgerDTO.StockLedgerPackQuantity = 0;
                        StockLedgerDTO.AllocationId = -1;
                        StockLedgerDTO.StockLedgerOldQuantity = 0;
                        StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                        StockLedgerDTO.StockLedgerReworkQuantity = 0;
                        StockLedgerDTO.StockLedgerOtherQuantity = 0;
                        // The rate is the item's last purchase rate converted to double. Posted
                        // cost 0 keeps posted value at 0.
                        StockLedgerDTO.StockLedgerRate = Convert.ToDouble(HeatDTO.HeatDetailArray[i].ItemLastPurchaseRate);
                        StockLedgerDTO.StockLedgerPostedCost = 0;
                        StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                        StockLedgerDTO.ObjectDetailTypeId = -1399999240;
                        StockLedgerDTO.StockLedgerObjectDetailId = HeatDTO.HeatDetailArray[i].HeatDetailId;

                        StockLedgerList.Add(StockLedgerDTO);
                    }
                }
            }
            else if (EntityId == EntityConstant.ObjectInspection)
            {
                // Inspection builds two rows per detail line. The first posts from FromStoreId
                // with the quality split; the second posts into ToStoreId with all of the quantity
                // as other quantity.
                InspectionDTO = commonFunction.ConvertObjecttoAny<InspectionDTO>(DTO);
                
                BIZTransactionType BIZTransactionType = GenericDal.Get<BIZTransactionType>(InspectionDTO.BizTransactionTypeId, LoginDTO);

                // A type whose StockPostType is 1 returns the list empty, without validation.
                if (BIZTransactionType.StockPostType == 1)
                {
                    ReturnList = StockLedgerList;
                    return ReturnList;
                }
                else
                {
                    BIZTransactionClass BIZTransactionTypeClass = GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);

                    // Only class type 2 returns early; every other class type goes on.
                    if (BIZTransactionTypeClass.StockPostType == 0 || BIZTransactionTypeClass.StockPostType == 1 || BIZTransactionTypeClass.StockPostType == 3 || BIZTransactionTypeClass.StockPostType == 4)
                    {
                    }
                    else if (BIZTransactionTypeClass.StockPostType == 2)
                    {
                        ReturnList = StockLedgerList;
                        return ReturnList;
                    }

                    // An inspection with no detail lines adds no rows.
                    if (InspectionDTO.InspectionDetailArray.Count != 0)
                    {
                        for (int i = 0; i < InspectionDTO.InspectionDetailArray.Count; i++)
                        {
                            // Each detail line gives exactly two rows, j = 1 and j = 2, in that
                            // order.
                            for (int j = 1; j <= 2; j++)
                            {
                                if (j == 1)
                                {
                                    // The first row uses post type 0 and FromStoreId, and keeps
                                    // good, rejected, rework and other as inspected.
                                    StockLedgerDTO = new StockLedgerDTO();
                                    StockLedgerDTO.StockLedgerStockLedgerNumber = InspectionDTO.InspectionNumber;
                                    StockLedgerDTO.StockLedgerStockLedgerDate = InspectionDTO.InspectionDate;
                                    StockLedgerDTO.StockLedgerReferenceNumber = InspectionDTO.InspectionReferenceNumber;
                                    StockLedgerDTO.StockLedgerReferenceDate = InspectionDTO.InspectionReferenceDate;
                                    StockLedgerDTO.OUId = InspectionDTO.OUId;
                                    // The OU is read again for each row, so two lookups are made
                                    // per detail line.
                                    OrganizationUnit Currency = GenericDal.Get<OrganizationUnit>(InspectionDTO.OUId, LoginDTO);
                                    StockLedgerDTO.CurrencyId = Currency.Currency.Id;
                                    StockLedgerDTO.BizTransactionTypeId = InspectionDTO.BizTransactionTypeId;
                                    StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectInspection;
                                    StockLedgerDTO.StockLedgerObjectId = InspectionDTO.InspectionId;
                                    StockLedgerDTO.ObjectDetailTypeId = EntityConstant.ObjectInspectionDetail;
                                    StockLedgerDTO.StockLedgerObjectDetailId = InspectionDTO.InspectionDetailArray[i].InspectionDetailId;
                                    StockLedgerDTO.StockLedgerLocationType = 0;
                                    StockLedgerDTO.PartyBranchId = -1;
                                    StockLedgerDTO.WorkCenterId = InspectionDTO.WorkCenterId;
                                    StockLedgerDTO.ItemId = InspectionDTO.InspectionDetailArray[i].ItemId;
                                    StockLedgerDTO.SKUId = InspectionDTO.InspectionDetailArray[i].SkuId;
                                    StockLedgerDTO.StockLedgerStockPostType = 0;
                                    StockLedgerDTO.StoreId = InspectionDTO.FromStoreId;
                                    StockLedgerDTO.StockLedgerTransactionQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailDocumentQuantity;
                                    // Transaction quantity is the document quantity, while actual
                                    // and transaction actual quantities are the inspected
                                    // quantity. For example, 100 on the document with 96 inspected
                                    // gives 100 and 96.
                                    StockLedgerDTO.StockLedgerTransactionActualQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailInspectedQuantity;
                                    // UOM ids are -1 and the conversion factor is 1, so ledger
                                    // quantity equals the document quantity.
                                    StockLedgerDTO.UOMId = -1;
                                    StockLedgerDTO.TransactionUOMId = -1;
                                    StockLedgerDTO.StockLedgerConversionFactor = 1;
                                    StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                    StockLedgerDTO.StockLedgerActualQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailInspectedQuantity;
                                    StockLedgerDTO.StockLedgerWeight = InspectionDTO.InspectionDetailArray[i].InspectionDetailDocumentQuantity;
                                    StockLedgerDTO.StockLedgerPackQuantity = 0;
                                    StockLedgerDTO.AllocationId = -1;
                                    StockLedgerDTO.StockLedgerOldQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailDocumentQuantity;
                                    StockLedgerDTO.StockLedgerGoodQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailGoodQuantity;
                                    StockLedgerDTO.StockLedgerRejectedQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailRejectedQuantity;
                                    StockLedgerDTO.StockLedgerReworkQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailReworkQuantity;
                                    StockLedgerDTO.StockLedgerOtherQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailOtherQuantity;
                                    // Rate is 1 and posted cost is 0, so posted value is 0.
                                    StockLedgerDTO.StockLedgerRate = 1;
                                    StockLedgerDTO.StockLedgerPostedCost = 0;
                                    StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                    StockLedgerList.Add(StockLedgerDTO);
                                }
                                else if (j == 2)
                                {
                                    // The second row uses post type 1 and ToStoreId. Good quantity
                                    // is 0, and the other three splits are folded into other
                                    // quantity.
                                    StockLedgerDTO = new StockLedgerDTO();
                                    StockLedgerDTO.StockLedgerStockLedgerNumber = InspectionDTO.InspectionNumber;
                                    StockLedgerDTO.StockLedgerStockLedgerDate = InspectionDTO.InspectionDate;
                                    StockLedgerDTO.StockLedgerReferenceNumber = InspectionDTO.InspectionReferenceNumber;
                                    StockLedgerDTO.StockLedgerReferenceDate = InspectionDTO.InspectionReferenceDate;
                                    StockLedgerDTO.OUId = InspectionDTO.OUId;
                                    OrganizationUnit Currency = GenericDal.Get<OrganizationUnit>(InspectionDTO.OUId, LoginDTO);
                                    StockLedgerDTO.CurrencyId = Currency.Currency.Id;
                                    StockLedgerDTO.BizTransactionTypeId = InspectionDTO.BizTransactionTypeId;
                                    StockLedgerDTO.ObjectTypeId = EntityConstant.ObjectInspection;
                                    StockLedgerDTO.StockLedgerObjectId = InspectionDTO.InspectionId;
                                    StockLedgerDTO.ObjectDetailTypeId = EntityConstant.ObjectInspectionDetail;
                                    StockLedgerDTO.StockLedgerObjectDetailId = InspectionDTO.InspectionDetailArray[i].InspectionDetailId;
                                    StockLedgerDTO.StockLedgerLocationType = 0;
                                    StockLedgerDTO.PartyBranchId = -1;
                                    StockLedgerDTO.WorkCenterId = InspectionDTO.WorkCenterId;
                                    StockLedgerDTO.ItemId = InspectionDTO.InspectionDetailArray[i].ItemId;
                                    StockLedgerDTO.SKUId = InspectionDTO.InspectionDetailArray[i].SkuId;
                                    StockLedgerDTO.StockLedgerStockPostType = 1;
                                    StockLedgerDTO.StockLedgerGoodQuantity = 0;
                                    StockLedgerDTO.StockLedgerTransactionQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailDocumentQuantity;
                                    StockLedgerDTO.StockLedgerTransactionActualQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailInspectedQuantity;
                                    StockLedgerDTO.UOMId = -1;
                                    StockLedgerDTO.StoreId = InspectionDTO.ToStoreId;
                                    StockLedgerDTO.TransactionUOMId = -1;
                                    StockLedgerDTO.StockLedgerConversionFactor = 1;
                                    StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                                    StockLedgerDTO.StockLedgerActualQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailInspectedQuantity;
                                    StockLedgerDTO.StockLedgerWeight = InspectionDTO.InspectionDetailArray[i].InspectionDetailDocumentQuantity;
                                    StockLedgerDTO.StockLedgerPackQuantity = 0;
                                    StockLedgerDTO.AllocationId = -1;
                                    StockLedgerDTO.StockLedgerOldQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailDocumentQuantity;
                                    StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                                    StockLedgerDTO.StockLedgerReworkQuantity = 0;
                                    // Other quantity is good plus rejected plus rework. For
                                    // example, 80, 10 and 6 give 96. The inspection's own other
                                    // quantity is not added.
                                    StockLedgerDTO.StockLedgerOtherQuantity = InspectionDTO.InspectionDetailArray[i].InspectionDetailGoodQuantity + InspectionDTO.InspectionDetailArray[i].InspectionDetailRejectedQuantity + InspectionDTO.InspectionDetailArray[i].InspectionDetailReworkQuantity;
                                    StockLedgerDTO.StockLedgerRate = 1;
                                    StockLedgerDTO.StockLedgerPostedCost = 0;
                                    StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                                    // The same zero posted cost applies, so the second row carries
                                    // quantity with posted value 0.
                                    StockLedgerList.Add(StockLedgerDTO);
                                }
                            }
                        }
                    }
                }
            }
            else if (EntityId == -1399999237)
            {
                // The casting branch reads no transaction type or class. It builds one row per
                // item of the pattern named on the first casting line.
                CastingDTO CastingDTO = new CastingDTO();
                CastingDTO = commonFunction.ConvertObjecttoAny<CastingDTO>(DTO);
                // No casting lines means no rows, and the pattern is not loaded.
                if (CastingDTO.CastingDetailArray.Count != 0)
                {
                    // Only the first casting line's pattern is used; patterns on other lines do
                    // not affect the rows.
                    Pattern Pattern = GenericDal.Get<Pattern>(CastingDTO.CastingDetailArray[0].PatternId, LoginDTO);
                    for (int k = 0; k < Pattern.PatternDetailArray.Count; k++)
                    {
                        StockLedgerDTO = new StockLedgerDTO();
                        StockLedgerDTO.StockLedgerStockLedgerNumber = Pattern.Code;
                        // Ledger and reference dates take the current time, and the number and
                        // reference number take the pattern code.
                        StockLedgerDTO.StockLedgerStockLedgerDate = System.DateTime.Now;
                        StockLedgerDTO.StockLedgerReferenceNumber = Pattern.Code;
                        StockLedgerDTO.StockLedgerReferenceDate = System.DateTime.Now;
                        // The OU comes from the login's work OU, and the currency is -1.
                        StockLedgerDTO.OUId = LoginDTO.WorkOUId;
                        StockLedgerDTO.CurrencyId = -1;
                        StockLedgerDTO.BizTransactionTypeId = CastingDTO.BizTransactionTypeId;
                        // The object type and the detail type use fixed ids, while the object id
                        // and detail id are -1.
                        StockLedgerDTO.ObjectTypeId = -1399999249;
                        StockLedgerDTO.StockLedgerObjectId = -1;
                        StockLedgerDTO.StockLedgerLocationType = 0;
                        StockLedgerDTO.PartyBranchId = -1;
                        StockLedgerDTO.StoreId = CastingDTO.StoreId;
                        StockLedgerDTO.WorkCenterId = -1;
                        StockLedgerDTO.ItemId = Pattern.PatternDetailArray[k].Item.Id;
                        StockLedgerDTO.SKUId = Pattern.PatternDetailArray[k].SKU.Id;
                        // Each row posts with type 1 from the casting's store.
                        StockLedgerDTO.StockLedgerStockPostType = 1;
                        // Every quantity, and the weight, equals the number of casting lines. For
                        // example, 5 lines give 5 for each pattern item.
                        StockLedgerDTO.StockLedgerGoodQuantity = CastingDTO.CastingDetailArray.Count;
                        StockLedgerDTO.StockLedgerTransactionQuantity = CastingDTO.CastingDetailArray.Count;
                        StockLedgerDTO.StockLedgerTransactionActualQuantity = CastingDTO.CastingDetailArray.Count;
                        StockLedgerDTO.UOMId = -1;
                        StockLedgerDTO.TransactionUOMId = -1;
                        StockLedgerDTO.StockLedgerConversionFactor = 1;
                        StockLedgerDTO.StockLedgerQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        StockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTO.StockLedgerConversionFactor * StockLedgerDTO.StockLedgerTransactionQuantity;
                        StockLedgerDTO.StockLedgerWeight = CastingDTO.CastingDetailArray.Count;
                        StockLedgerDTO.StockLedgerPackQuantity = 0;
                        StockLedgerDTO.AllocationId = -1;
                        StockLedgerDTO.StockLedgerOldQuantity = 0;
                        StockLedgerDTO.StockLedgerRejectedQuantity = 0;
                        StockLedgerDTO.StockLedgerReworkQuantity = 0;
                        StockLedgerDTO.StockLedgerOtherQuantity = 0;
                        // Rate is 1 and posted cost is 0, so posted value is 0.
                        StockLedgerDTO.StockLedgerRate = 1;
                        StockLedgerDTO.StockLedgerPostedCost = 0;
                        StockLedgerDTO.StockLedgerPostedValue = StockLedgerDTO.StockLedgerPostedCost * StockLedgerDTO.StockLedgerGoodQuantity;
                        StockLedgerDTO.ObjectDetailTypeId = -1399999247;
                        StockLedgerDTO.StockLedgerObjectDetailId = -1;
                        StockLedgerList.Add(StockLedgerDTO);
                    }
                }
            }

                string ReturnString=commonFunction.SerializeJson<List<StockLedgerDTO>>(StockLedgerList);
                // Validation receives every entity DTO and the finished list. Branches not taken
                // pass the empty DTOs created at the top. Early returns never reach this call.
                ValidationCheckingOfStockLedger(JobCardDTO, MMHeadDTO, PackingDTO, ProcessingProductionDTO,ProductionDTO, WarpingProductionDTO,SizingProductionDTO, WeavingProductionDTO,HeatDTO, EntityId, LoginDTO, StockLedgerList,GenericDal);

                // The validated list is what the method returns.
                ReturnList = StockLedgerList;

            }
            catch (Exception Ex)
            {
                // Every exception raised above reaches the caller, including the
                // MethodNotAllowedException and NotAcceptableException thrown by the guards.
                throw Ex;
            }
            finally
            {
                // The finally block runs on both success and failure and drops the per-call
                // helpers and the routing rows.
                commonFunction = null;
                Business = null;
                mergingdetaillist = null;
            }

            // The list is returned after validation; when no branch added a row, it is empty.
            return ReturnList;
        }
    }
}

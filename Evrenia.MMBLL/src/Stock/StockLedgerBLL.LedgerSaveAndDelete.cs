/*
 * Posts and removes stock ledger rows for a business transaction. For new postings only,
 * StockLedgerSave checks each row against the on-hand good quantity. That figure is summed from
 * the ledger plus the batch's own receipts and issues, and the method throws when an issue would
 * leave it negative. It then inserts receipt-side rows and, on update, deletes the object's
 * earlier rows of post types 1 and 3. Next it inserts issue-side rows and deletes the earlier rows
 * of types 0 and 2. StockDelete removes an object's ledger rows, the asynchronous method starts
 * stock position posting, and EscapeSqlLiteral prepares text placed inside quoted literals of the
 * insert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.DTO.Production;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using System.ServiceModel;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Enum;
using AsyncFunc;

namespace Evrenia.MMBLL.Stock
{
    using Item = TalraVia.Poco.Item;
    using SKU = TalraVia.Poco.SKU;
    /// <summary>
    /// Business class for StockLedger
    /// </summary>
    public partial class StockLedgerBLL : IStockLedgerBLL
    {
        #region Save

        /// <summary>
        /// This method is used to Save StockLedger
        /// </summary>
        /// <param name="BizTransactionTypeId"></param>
        /// <param name="StockLedgerDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool StockLedgerSave(int BizTransactionTypeId, List<StockLedgerDTO> StockLedgerDTOs,
            LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal, bool IsUpdate = false)
        {

            // One helper instance serves the whole call for named-parameter substitution; the
            // finally block drops the reference.
            ICommonFunctionFrameDAL CurrentCommonFunction = new CommonFunctionFrameDAL();
            // Filled only when IsUpdate is true, with ids of this object's existing rows of post
            // type 1 or 3; those rows are deleted after the receipt-side inserts.
            List<StockLedgerDTO> StocklLedgerUpdateList = new List<StockLedgerDTO>();
            // Filled only when IsUpdate is true, with ids of existing rows of post type 0 or 2;
            // those are deleted last, after the issue-side inserts. Both lists are declared
            // outside the try so they exist on every path.
            List<StockLedgerDTO> StockLedgerDeleteList = new List<StockLedgerDTO>();
            try
            {

                // An empty batch is rejected before any lookup; the exception passes through the
                // catch below, so GenericDal is rolled back before it reaches the caller. A null
                // list fails here as well, with a NullReferenceException, and takes the same path.
                if (StockLedgerDTOs.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNIB0136);
                }




                List<StockLedgerDTO> StockLedgerFetchedDTOs = new List<StockLedgerDTO>();

                bool IsSave = false;

                AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();

                bool IsDependent = false;

                // The transaction type and its class drive the checks below; StockCheckType and
                // the class id decide whether shortages are enforced.
                BIZTransactionType BIZTransactionType =
                            GenericDal.Get<BIZTransactionType>(BizTransactionTypeId, LoginDTO);

                BIZTransactionClass BIZTransactionClass =
                            GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);

                byte IssueType = BIZTransactionType.IssueType;
                byte IsWipPosting = BIZTransactionClass.IsWipPosting;

                int StockPostType = BIZTransactionClass.StockPostType;
                int BizClassId = BIZTransactionClass.Id;
                // A value of -1 enforces the shortage checks below and 0 skips them.
                int StockCheckingFlag = -1;

                if (BIZTransactionType.BIZTransactionTypeClassId == -1799999913)
                {
                    StockCheckingFlag = 0;
                }
                IList<ProductionPreviousProcessDTO> ProductionPreviousProcessDTOs =
             new List<ProductionPreviousProcessDTO>();


                #region Checking In StockLedger
                //Check the stocklegder is null on save not on update
                if (!IsUpdate)
                {
                    // Stock availability is checked only for new postings; with IsUpdate true this
                    // block is skipped and rows are written without a balance check. Every row is
                    // checked before anything is inserted, so one failing row stops the batch
                    // before this method writes anything.
                    for (int i = 0; i < StockLedgerDTOs.Count; i++)
                    {
                        // The flag is reset for each row so that a 0 set by the delivery-type rule
                        // for one row does not switch off checking for the rows after it.
                        // Transactions whose class id equals this fixed value are never checked.
                        StockCheckingFlag = BIZTransactionType.BIZTransactionTypeClassId == -1799999913 ? 0 : -1;
                        // With StockCheckType 1, rows whose delivery type is Expiry,
                        // InspectionReturn, RepairReturn or ProductionToScrapYard are exempt from
                        // the shortage check; other delivery types keep the flag set on the line
                        // above.
                        if (BIZTransactionType.StockCheckType == 1)
                        {
                            if (StockLedgerDTOs[i].StockLedgerDeliveryType == (int)DeliveryTypeDTO.DeliveryType.Expiry
                                || StockLedgerDTOs[i].StockLedgerDeliveryType == (int)DeliveryTypeDTO.DeliveryType.InspectionReturn
                                || StockLedgerDTOs[i].StockLedgerDeliveryType == (int)DeliveryTypeDTO.DeliveryType.RepairReturn
                                 || StockLedgerDTOs[i].StockLedgerDeliveryType == (int)DeliveryTypeDTO.DeliveryType.ProductionToScrapYard)
                            {
                                StockCheckingFlag = 0;
                            }
                        }

                        // Sums the ledger for this row's OU, item, SKU and store into one signed
                        // balance per quantity kind: rows with StockPostType 0 add, rows with 1
                        // subtract, and other post types are filtered out. For example, good
                        // quantities of 50 on a type 0 row and 20 and 25 on type 1 rows give a
                        // balance of 5.
                        string CheckingQuery = @"Select 
                    sum(case when a.StockPostType=0 then a.GoodQuantity else case when a.StockPostType=1 then -1*a.GoodQuantity end end) as StockLedgerGoodQuantity,
                    sum(case when a.StockPostType=0 then a.RejectedQuantity else case when a.StockPostType=1 then -1*a.RejectedQuantity end end) as StockLedgerRejectedQuantity,
                    sum(case when a.StockPostType=0 then a.ReworkQuantity else case when a.StockPostType=1 then -1*a.ReworkQuantity end end) as StockLedgerReworkQuantity,
                    sum(case when a.StockPostType=0 then a.OtherQuantity else case when a.StockPostType=1 then -1*a.OtherQuantity end end) as StockLedgerOtherQuantity,
                    a.Item.Id as ItemId,
                    a.Item.Code as ItemCode, 
                    a.SKU.Id as SKUId,
                    a.SKU.Code as SKUCode,
                    a.SKU.Name as SKUName,
                    a.Store.Id as StoreId,
                    a.OU.Id as OUId
                from StockLedger a 
                where  a.OU.Id=:ouid
                and a.Item.Id=:itemid
                and a.SKU.Id=:skuid
                and a.Store.Id=:storeid
                and a.StockPostType in( 0,1) 
";

                        // Each name pairs with the value at the same index in CheckingParm, so the
                        // two arrays must stay in the same order. The OU comes from the login's
                        // work OU, not from the row's OUId.
                        string[] Checkign = { "ouid", "storeid", "skuid", "itemid" };
                        object[] CheckingParm = { LoginDTO.WorkOUId, StockLedgerDTOs[i].StoreId, StockLedgerDTOs[i].SKUId, StockLedgerDTOs[i].ItemId };


                        CheckingQuery = CurrentCommonFunction.ChangedByNamedParam(CheckingQuery, Checkign, CheckingParm);
                        // The grouping is added after substitution; the query text ends with a
                        // line break, which keeps it apart from the last condition. OU, item, SKU
                        // and store are all fixed by the where clause, so the result has at most
                        // one row, which is why only index 0 is read below.
                        CheckingQuery += "group by  a.Item.Id, a.Item.Code , a.SKU.Id,a.Store.Id , a.OU.Id,a.SKU.Code,a.SKU.Name";

                        List<StockLedgerDTO> StockLedgerBalanceDTOs = GenericDal.GetDistinctFieldsFromEachTableQuerySameSession<StockLedgerDTO>
                            (CheckingQuery, LoginDTO);

                        //If the stocklagere is empty throw an exceptionf
                        if (StockLedgerBalanceDTOs.Count == 0)
                        {
                            // With no ledger history for this item, SKU and store, an issue is
                            // refused when checking is enforced, while a receipt or an exempt row
                            // passes. Receipts in the same batch are not counted in this branch,
                            // so such an issue fails even if the batch also receives the item.
                            if (StockLedgerDTOs[i].StockLedgerStockPostType == (int)StockPostTypeDTO.StockPostType.Issue && StockCheckingFlag == -1)
                            {

                                // Item and SKU are loaded only to name them in the message.
                                SKU SKUPoco = GenericDal.Get<SKU>(StockLedgerDTOs[i].SKUId, LoginDTO);
                                Item ItemPoco = GenericDal.Get<Item>(StockLedgerDTOs[i].ItemId, LoginDTO);
                                throw new MethodNotAllowedException("Please check stockledger for the ItemCode :" + ItemPoco.Code + "  and SKUName: " + SKUPoco.Name);
                            }
                        }
                        else
                        {
                            // Holds the net good quantity that the whole batch posts for this
                            // row's item, store, SKU and OU. Only Good or Raw delivery rows are
                            // counted, and only receipts and issues; the current row is included
                            // when it matches.
                            double PostedQuantity = 0;
                            List<StockLedgerDTO> StockLedgerFilteredList = StockLedgerDTOs.FindAll(delegate(StockLedgerDTO StockLedgerDTO)
                            {
                                return (StockLedgerDTO.StockLedgerDeliveryType == (int)DeliveryTypeDTO.DeliveryType.Good
                               || StockLedgerDTO.StockLedgerDeliveryType == (int)DeliveryTypeDTO.DeliveryType.Raw)
                               && StockLedgerDTO.ItemId == StockLedgerDTOs[i].ItemId
                               && StockLedgerDTO.StoreId == StockLedgerDTOs[i].StoreId
                               && StockLedgerDTO.SKUId == StockLedgerDTOs[i].SKUId
                               && StockLedgerDTO.OUId == StockLedgerDTOs[i].OUId
                               && (StockLedgerDTO.StockLedgerStockPostType == (int)StockPostTypeDTO.StockPostType.Receipt
                               || StockLedgerDTO.StockLedgerStockPostType == (int)StockPostTypeDTO.StockPostType.Issue);
                            }
                            );

                            // Receipts add and issues subtract; no other post type reaches this
                            // loop, because the filter above keeps only those two.
                            for (int j = 0; j < StockLedgerFilteredList.Count; j++)
                            {
                                if (StockLedgerFilteredList[j].StockLedgerStockPostType == (int)(StockPostTypeDTO.StockPostType.Receipt))
                                {

                                    PostedQuantity = PostedQuantity + StockLedgerFilteredList[j].StockLedgerGoodQuantity;



                                }
                                if (StockLedgerFilteredList[j].StockLedgerStockPostType == (int)(StockPostTypeDTO.StockPostType.Issue))
                                {



                                    PostedQuantity = PostedQuantity - StockLedgerFilteredList[j].StockLedgerGoodQuantity;
                                }


                            }
                            // Only issue rows are tested against the balance; receipts never fail
                            // here.
                            if (StockLedgerDTOs[i].StockLedgerStockPostType == (int)(StockPostTypeDTO.StockPostType.Issue))
                            {
                                // For example, a ledger good balance of 10 with a batch receipt of
                                // 5 and issues of 12 and 4 for the same key gives a PostedQuantity
                                // of -11, and 10 + (-11) = -1, so the issue is refused. Each issue
                                // row repeats this over the whole batch, so several issue rows for
                                // one key are tested against the same total.
                                if (StockLedgerBalanceDTOs[0].StockLedgerGoodQuantity + PostedQuantity < 0
                                    && StockCheckingFlag == -1)
                                {
                                    // Logins whose ClientId equals this fixed value bypass the
                                    // shortage error, so their issues are written even when the
                                    // balance goes below zero.
                                    if (LoginDTO.ClientId != -1399999874 )
                                    {
                                    // The message reports the ledger totals without the batch's
                                    // postings, and Math.Abs drops their sign, so a good balance
                                    // of -3 shows as 3.
                                    throw new MethodNotAllowedException("Please check stockledger for the item :" + StockLedgerBalanceDTOs[0].ItemCode + "  and SKU: " + StockLedgerBalanceDTOs[0].SKUName + " and goodquantity is " + Math.Abs(StockLedgerBalanceDTOs[0].StockLedgerGoodQuantity) + " and reworkquantity is " + Math.Abs(StockLedgerBalanceDTOs[0].StockLedgerReworkQuantity) + " and rejectedquantity is " + Math.Abs(StockLedgerBalanceDTOs[0].StockLedgerRejectedQuantity) + "and other quantity is  " + Math.Abs(StockLedgerBalanceDTOs[0].StockLedgerOtherQuantity));
                                    }

                                }




                            }


                        }

                    }




                }




                #endregion

                #region In Stock Posting

                #region SaveMethod


                #region In-Stock Posting Calculation
                #region In Update Method

                if (IsUpdate)
                {
                    IsSave = true;
                }


                // Receipt-side rows are Receipt or ReceiptReturn; issue-side rows below are Issue
                // or IssueReturn. Rows with any other post type are not written by this method.
                List<StockLedgerDTO> StockLedgerReceiptAddFilteredList = StockLedgerDTOs.FindAll(delegate(StockLedgerDTO DTO)
                {
                    return DTO.StockLedgerStockPostType == (int)(StockPostTypeDTO.StockPostType.Receipt) ||
                                     DTO.StockLedgerStockPostType == (int)(StockPostTypeDTO.StockPostType.ReceiptReturn);

                }
                );

                List<StockLedgerDTO> StockLedgerIssueAddFilteredList = StockLedgerDTOs.FindAll(delegate(StockLedgerDTO DTO)
                {
                    return DTO.StockLedgerStockPostType == (int)(StockPostTypeDTO.StockPostType.Issue) ||
                                     DTO.StockLedgerStockPostType == (int)(StockPostTypeDTO.StockPostType.IssueReturn);

                }
                );
                // On update, the ids to remove are fetched before any insert, so rows inserted by
                // this call are not in the lists and survive the deletes. Object id and object
                // type are taken from the first row only, so all rows of the batch must belong to
                // one object.
                if (StockLedgerDTOs.Count > 0 && IsUpdate)
                {
                    string StockLegerQueryForDeletion = @"Select 
             stockledger.Id as StockLedgerId 
             from StockLedger stockledger        
             where  stockledger.ObjectId=:objectid and stockledger.ObjectType.Id=:objecttypeid and stockledger.OU.Id=:ouid
";
                    string[] Del = { "ouid", "objectid", "objecttypeid" };
                    object[] DelPar = { LoginDTO.WorkOUId, StockLedgerDTOs[0].StockLedgerObjectId, StockLedgerDTOs[0].ObjectTypeId };

                    StockLegerQueryForDeletion = CurrentCommonFunction.ChangedByNamedParam(StockLegerQueryForDeletion, Del, DelPar);
                    // Restricts this list to post types 1 and 3, which are deleted after the
                    // receipt-side inserts.
                    StockLegerQueryForDeletion += @"
 and stockledger.StockPostType in(1,3)";

                    StocklLedgerUpdateList = GenericDal.GetDistinctFieldsFromEachTableQuery<StockLedgerDTO>
                        (StockLegerQueryForDeletion, LoginDTO);


                }

                // Same lookup as above, but for post types 0 and 2, which are removed at the very
                // end.
                if (StockLedgerDTOs.Count > 0 && IsUpdate)
                {
                    string StockLegerQueryForDeletion = @"Select 
             stockledger.Id as StockLedgerId 
             from StockLedger stockledger        
             where  stockledger.ObjectId=:objectid and stockledger.ObjectType.Id=:objecttypeid and stockledger.OU.Id=:ouid
";
                    string[] Del = { "ouid", "objectid", "objecttypeid" };
                    object[] DelPar = { LoginDTO.WorkOUId, StockLedgerDTOs[0].StockLedgerObjectId, StockLedgerDTOs[0].ObjectTypeId };

                    StockLegerQueryForDeletion = CurrentCommonFunction.ChangedByNamedParam(StockLegerQueryForDeletion, Del, DelPar);
                    StockLegerQueryForDeletion += @"
 and stockledger.StockPostType in(0,2)";

                    StockLedgerDeleteList = GenericDal.GetDistinctFieldsFromEachTableQuery<StockLedgerDTO>
                        (StockLegerQueryForDeletion, LoginDTO);


                }

                // Receipt-side inserts go first; on update, the old rows of types 1 and 3 are
                // removed only after these are written.
                for (int i = 0; i < StockLedgerReceiptAddFilteredList.Count; i++)
                {
                    // Raw SQL is run against the table directly. The two numbers and two dates sit
                    // inside single quotes in the template, while every other value is placed
                    // bare, so numeric fields must render as plain numbers. The names
                    // rate1conversionfactor, rate2 and rate3peruomid fill RATECONVERSIONFACTOR,
                    // RATE and RATEPERUOMID by position.
                    string StockLedgerPostInsert = @"INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,
        BIZTRANSACTIONTYPEID,OBJECTTYPEID,OBJECTID,LOCATIONTYPE,ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,
        ITEMID,SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,CONVERSIONFACTOR,
        QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,
        GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,
        OBJECTDETAILTYPEID,OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,INDENTDETAILID)
        values (':stockledgernumber',':stockledgerdate',':referencenumber',':referencedate',:ouid,
        :biztransactiontypeid,:objecttypeid,:objectid,:locationtype,:allocationid,:storeid,:workcenterid,:partybranchid,
        :itemid,:skuid,:stockposttype,:materialownershiptype,:transactionquantity,:uomid,:conversionfactor,
        :quantity,:packquantity,:packid,:weight,:currencyid,:rate1conversionfactor,:rate2,:rate3peruomid,:cost,:postedcost,:postedvalue,
        :goodquantity,:rejectedquantity,:reworkquantity,:otherquantity,:transactionactualquantity,:actualquantity,:transactionuomid,
        :objectdetailtypeid,:objectdetailid,:deliverytype,:materialcost,:processcost,:chargescost,:revenue,:indentdetailid)
";

                    // The names follow the placeholder order in the template, and each value array
                    // below follows the same order; adding a column means changing the template,
                    // the names and the values together.
                    string[] StockLedgerPost = { "stockledgernumber", "stockledgerdate", "referencenumber", "referencedate", "ouid",
                                               "biztransactiontypeid","objecttypeid","objectid","locationtype","allocationid","storeid","workcenterid","partybranchid",
                                              "itemid","skuid","stockposttype","materialownershiptype","transactionquantity","uomid","conversionfactor",
        "quantity","packquantity","packid","weight","currencyid","rate1conversionfactor","rate2","rate3peruomid","cost","postedcost","postedvalue",
        "goodquantity","rejectedquantity","reworkquantity","otherquantity","transactionactualquantity","actualquantity","transactionuomid",
        "objectdetailtypeid","objectdetailid","deliverytype","materialcost","processcost","chargescost","revenue","indentdetailid"};
                    // Only the date text differs between the branches: yyyy-MM-dd for non-Oracle
                    // databases and dd-MMM-yyyy for Oracle. The month abbreviation comes from the
                    // current culture, because ToString is called without a format provider.
                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {

                        // Ledger number and reference number pass through EscapeSqlLiteral because
                        // they go inside quoted literals; the dates are formatted text with no
                        // quotes in them.
                        object[] StockLedgerPostParm = {EscapeSqlLiteral(StockLedgerReceiptAddFilteredList[i].StockLedgerStockLedgerNumber),StockLedgerReceiptAddFilteredList[i].StockLedgerStockLedgerDate.ToString("yyyy-MM-dd"),EscapeSqlLiteral(StockLedgerReceiptAddFilteredList[i].StockLedgerReferenceNumber),
            StockLedgerReceiptAddFilteredList[i].StockLedgerReferenceDate.ToString("yyyy-MM-dd"),StockLedgerReceiptAddFilteredList[i].OUId,
            StockLedgerReceiptAddFilteredList[i].BizTransactionTypeId,StockLedgerReceiptAddFilteredList[i].ObjectTypeId,StockLedgerReceiptAddFilteredList[i].StockLedgerObjectId,
            StockLedgerReceiptAddFilteredList[i].StockLedgerLocationType,StockLedgerReceiptAddFilteredList[i].AllocationId,StockLedgerReceiptAddFilteredList[i].StoreId,
            StockLedgerReceiptAddFilteredList[i].WorkCenterId,StockLedgerReceiptAddFilteredList[i].PartyBranchId,StockLedgerReceiptAddFilteredList[i].ItemId,StockLedgerReceiptAddFilteredList[i].SKUId,
            StockLedgerReceiptAddFilteredList[i].StockLedgerStockPostType,StockLedgerReceiptAddFilteredList[i].StockLedgerMaterialOwnershipType,StockLedgerReceiptAddFilteredList[i].StockLedgerTransactionQuantity,
            StockLedgerReceiptAddFilteredList[i].UOMId,StockLedgerReceiptAddFilteredList[i].StockLedgerConversionFactor,StockLedgerReceiptAddFilteredList[i].StockLedgerQuantity,
            StockLedgerReceiptAddFilteredList[i].StockLedgerPackQuantity,StockLedgerReceiptAddFilteredList[i].PackId,StockLedgerReceiptAddFilteredList[i].StockLedgerWeight,
            StockLedgerReceiptAddFilteredList[i].CurrencyId,StockLedgerReceiptAddFilteredList[i].StockLedgerRateConversionFactor,StockLedgerReceiptAddFilteredList[i].StockLedgerRate,StockLedgerReceiptAddFilteredList[i].RatePerUOMId,
            StockLedgerReceiptAddFilteredList[i].StockLedgerCost,StockLedgerReceiptAddFilteredList[i].StockLedgerPostedCost,StockLedgerReceiptAddFilteredList[i].StockLedgerPostedValue,
            StockLedgerReceiptAddFilteredList[i].StockLedgerGoodQuantity,StockLedgerReceiptAddFilteredList[i].StockLedgerRejectedQuantity,StockLedgerReceiptAddFilteredList[i].StockLedgerReworkQuantity,
            StockLedgerReceiptAddFilteredList[i].StockLedgerOtherQuantity,StockLedgerReceiptAddFilteredList[i].StockLedgerTransactionActualQuantity,StockLedgerReceiptAddFilteredList[i].StockLedgerActualQuantity,
            StockLedgerReceiptAddFilteredList[i].TransactionUOMId,StockLedgerReceiptAddFilteredList[i].ObjectDetailTypeId,StockLedgerReceiptAddFilteredList[i].StockLedgerObjectDetailId,
            StockLedgerReceiptAddFilteredList[i].StockLedgerDeliveryType,StockLedgerReceiptAddFilteredList[i].StockLedgerMaterialCost,StockLedgerReceiptAddFilteredList[i].StockLedgerProcessCost,
            StockLedgerReceiptAddFilteredList[i].StockLedgerChargesCost,StockLedgerReceiptAddFilteredList[i].StockLedgerRevenue,StockLedgerReceiptAddFilteredList[i].IndentDetailId
                        };



                        StockLedgerPostInsert = CurrentCommonFunction.ChangedByNamedParam(StockLedgerPostInsert, StockLedgerPost, StockLedgerPostParm);

                    }
                    else
                    {

                        object[] StockLedgerPostParm = {EscapeSqlLiteral(StockLedgerReceiptAddFilteredList[i].StockLedgerStockLedgerNumber),StockLedgerReceiptAddFilteredList[i].StockLedgerStockLedgerDate.ToString("dd-MMM-yyyy"),EscapeSqlLiteral(StockLedgerReceiptAddFilteredList[i].StockLedgerReferenceNumber),
            StockLedgerReceiptAddFilteredList[i].StockLedgerReferenceDate.ToString("dd-MMM-yyyy"),StockLedgerReceiptAddFilteredList[i].OUId,
            StockLedgerReceiptAddFilteredList[i].BizTransactionTypeId,StockLedgerReceiptAddFilteredList[i].ObjectTypeId,StockLedgerReceiptAddFilteredList[i].StockLedgerObjectId,
            StockLedgerReceiptAddFilteredList[i].StockLedgerLocationType,StockLedgerReceiptAddFilteredList[i].AllocationId,StockLedgerReceiptAddFilteredList[i].StoreId,
            StockLedgerReceiptAddFilteredList[i].WorkCenterId,StockLedgerReceiptAddFilteredList[i].PartyBranchId,StockLedgerReceiptAddFilteredList[i].ItemId,StockLedgerReceiptAddFilteredList[i].SKUId,
            StockLedgerReceiptAddFilteredList[i].StockLedgerStockPostType,StockLedgerReceiptAddFilteredList[i].StockLedgerMaterialOwnershipType,StockLedgerReceiptAddFilteredList[i].StockLedgerTransactionQuantity,
            StockLedgerReceiptAddFilteredList[i].UOMId,StockLedgerReceiptAddFilteredList[i].StockLedgerConversionFactor,StockLedgerReceiptAddFilteredList[i].StockLedgerQuantity,
            StockLedgerReceiptAddFilteredList[i].StockLedgerPackQuantity,StockLedgerReceiptAddFilteredList[i].PackId,StockLedgerReceiptAddFilteredList[i].StockLedgerWeight,
            StockLedgerReceiptAddFilteredList[i].CurrencyId,StockLedgerReceiptAddFilteredList[i].StockLedgerRateConversionFactor,StockLedgerReceiptAddFilteredList[i].StockLedgerRate,StockLedgerReceiptAddFilteredList[i].RatePerUOMId,
            StockLedgerReceiptAddFilteredList[i].StockLedgerCost,StockLedgerReceiptAddFilteredList[i].StockLedgerPostedCost,StockLedgerReceiptAddFilteredList[i].StockLedgerPostedValue,
            StockLedgerReceiptAddFilteredList[i].StockLedgerGoodQuantity,StockLedgerReceiptAddFilteredList[i].StockLedgerRejectedQuantity,StockLedgerReceiptAddFilteredList[i].StockLedgerReworkQuantity,
            StockLedgerReceiptAddFilteredList[i].StockLedgerOtherQuantity,StockLedgerReceiptAddFilteredList[i].StockLedgerTransactionActualQuantity,StockLedgerReceiptAddFilteredList[i].StockLedgerActualQuantity,
            StockLedgerReceiptAddFilteredList[i].TransactionUOMId,StockLedgerReceiptAddFilteredList[i].ObjectDetailTypeId,StockLedgerReceiptAddFilteredList[i].StockLedgerObjectDetailId,
            StockLedgerReceiptAddFilteredList[i].StockLedgerDeliveryType,StockLedgerReceiptAddFilteredList[i].StockLedgerMaterialCost,StockLedgerReceiptAddFilteredList[i].StockLedgerProcessCost,
            StockLedgerReceiptAddFilteredList[i].StockLedgerChargesCost,StockLedgerReceiptAddFilteredList[i].StockLedgerRevenue,StockLedgerReceiptAddFilteredList[i].IndentDetailId
                        };



                        StockLedgerPostInsert = CurrentCommonFunction.ChangedByNamedParam(StockLedgerPostInsert, StockLedgerPost, StockLedgerPostParm);


                    }
                    // Each row is inserted as its own statement; if one fails partway, the earlier
                    // inserts are left to the rollback in the catch.
                    GenericDal.ExceuteQuery(StockLedgerPostInsert, LoginDTO);
                }

                #endregion

                #region In Delete Method
                // Old rows of types 1 and 3 are deleted between the two groups of inserts.
                if (StockLedgerDTOs.Count > 0 && IsUpdate)
                {
                    for (int i = 0; i < StocklLedgerUpdateList.Count; i++)
                    {
                        string StockLedgerPostDelete = "Delete from StockLedger stockledger where "
                           + " stockledger.Id=:id";
                        // Each id is written straight into the HQL text and deleted one statement
                        // at a time; an empty list deletes nothing.
                        StockLedgerPostDelete = StockLedgerPostDelete.Replace(":id", (StocklLedgerUpdateList[i].StockLedgerId).ToString());
                        GenericDal.ExceuteHqlQuery(StockLedgerPostDelete, LoginDTO);
                    }




                }
                #endregion
                #region Out Stock Posting Methods
                /*End of In stock Posting */
                for (int i = 0; i < StockLedgerIssueAddFilteredList.Count; i++)
                {
                    // Issue-side inserts use the same template, placeholder names and value order
                    // as the receipt-side loop.
                    string StockLedgerPostInsert = @"INSERT INTO TSTOCKLEDGER (STOCKLEDGERNUMBER,STOCKLEDGERDATE,REFERENCENUMBER,REFERENCEDATE,OUID,
        BIZTRANSACTIONTYPEID,OBJECTTYPEID,OBJECTID,LOCATIONTYPE,ALLOCATIONID,STOREID,WORKCENTERID,PARTYBRANCHID,
        ITEMID,SKUID,STOCKPOSTTYPE,MATERIALOWNERSHIPTYPE,TRANSACTIONQUANTITY,UOMID,CONVERSIONFACTOR,
        QUANTITY,PACKQUANTITY,PACKID,WEIGHT,CURRENCYID,RATECONVERSIONFACTOR,RATE,RATEPERUOMID,COST,POSTEDCOST,POSTEDVALUE,
        GOODQUANTITY,REJECTEDQUANTITY,REWORKQUANTITY,OTHERQUANTITY,TRANSACTIONACTUALQUANTITY,ACTUALQUANTITY,TRANSACTIONUOMID,
        OBJECTDETAILTYPEID,OBJECTDETAILID,DELIVERYTYPE,MATERIALCOST,PROCESSCOST,CHARGESCOST,REVENUE,INDENTDETAILID)
        values (':stockledgernumber',':stockledgerdate',':referencenumber',':referencedate',:ouid,
        :biztransactiontypeid,:objecttypeid,:objectid,:locationtype,:allocationid,:storeid,:workcenterid,:partybranchid,
        :itemid,:skuid,:stockposttype,:materialownershiptype,:transactionquantity,:uomid,:conversionfactor,
        :quantity,:packquantity,:packid,:weight,:currencyid,:rate1conversionfactor,:rate2,:rate3peruomid,:cost,:postedcost,:postedvalue,
        :goodquantity,:rejectedquantity,:reworkquantity,:otherquantity,:transactionactualquantity,:actualquantity,:transactionuomid,
        :objectdetailtypeid,:objectdetailid,:deliverytype,:materialcost,:processcost,:chargescost,:revenue,:indentdetailid)
";

                    string[] StockLedgerPost = { "stockledgernumber", "stockledgerdate", "referencenumber", "referencedate", "ouid",
                                               "biztransactiontypeid","objecttypeid","objectid","locationtype","allocationid","storeid","workcenterid","partybranchid",
                                              "itemid","skuid","stockposttype","materialownershiptype","transactionquantity","uomid","conversionfactor",
        "quantity","packquantity","packid","weight","currencyid","rate1conversionfactor","rate2","rate3peruomid","cost","postedcost","postedvalue",
        "goodquantity","rejectedquantity","reworkquantity","otherquantity","transactionactualquantity","actualquantity","transactionuomid",
        "objectdetailtypeid","objectdetailid","deliverytype","materialcost","processcost","chargescost","revenue","indentdetailid"};

                    // Picks the same two date formats as the receipt loop, in one expression
                    // instead of two branches.
                    string IssueDateFormat = LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE ? "yyyy-MM-dd" : "dd-MMM-yyyy";
                    object[] StockLedgerPostParm = {EscapeSqlLiteral(StockLedgerIssueAddFilteredList[i].StockLedgerStockLedgerNumber),StockLedgerIssueAddFilteredList[i].StockLedgerStockLedgerDate.ToString(IssueDateFormat),EscapeSqlLiteral(StockLedgerIssueAddFilteredList[i].StockLedgerReferenceNumber),
            StockLedgerIssueAddFilteredList[i].StockLedgerReferenceDate.ToString(IssueDateFormat),StockLedgerIssueAddFilteredList[i].OUId,
            StockLedgerIssueAddFilteredList[i].BizTransactionTypeId,StockLedgerIssueAddFilteredList[i].ObjectTypeId,StockLedgerIssueAddFilteredList[i].StockLedgerObjectId,
            StockLedgerIssueAddFilteredList[i].StockLedgerLocationType,StockLedgerIssueAddFilteredList[i].AllocationId,StockLedgerIssueAddFilteredList[i].StoreId,
            StockLedgerIssueAddFilteredList[i].WorkCenterId,StockLedgerIssueAddFilteredList[i].PartyBranchId,StockLedgerIssueAddFilteredList[i].ItemId,StockLedgerIssueAddFilteredList[i].SKUId,
            StockLedgerIssueAddFilteredList[i].StockLedgerStockPostType,StockLedgerIssueAddFilteredList[i].StockLedgerMaterialOwnershipType,StockLedgerIssueAddFilteredList[i].StockLedgerTransactionQuantity,
            StockLedgerIssueAddFilteredList[i].UOMId,StockLedgerIssueAddFilteredList[i].StockLedgerConversionFactor,StockLedgerIssueAddFilteredList[i].StockLedgerQuantity,
            StockLedgerIssueAddFilteredList[i].StockLedgerPackQuantity,StockLedgerIssueAddFilteredList[i].PackId,StockLedgerIssueAddFilteredList[i].StockLedgerWeight,
            StockLedgerIssueAddFilteredList[i].CurrencyId,StockLedgerIssueAddFilteredList[i].StockLedgerRateConversionFactor,StockLedgerIssueAddFilteredList[i].StockLedgerRate,StockLedgerIssueAddFilteredList[i].RatePerUOMId,
            StockLedgerIssueAddFilteredList[i].StockLedgerCost,StockLedgerIssueAddFilteredList[i].StockLedgerPostedCost,StockLedgerIssueAddFilteredList[i].StockLedgerPostedValue,
            StockLedgerIssueAddFilteredList[i].StockLedgerGoodQuantity,StockLedgerIssueAddFilteredList[i].StockLedgerRejectedQuantity,StockLedgerIssueAddFilteredList[i].StockLedgerReworkQuantity,
            StockLedgerIssueAddFilteredList[i].StockLedgerOtherQuantity,StockLedgerIssueAddFilteredList[i].StockLedgerTransactionActualQuantity,StockLedgerIssueAddFilteredList[i].StockLedgerActualQuantity,
            StockLedgerIssueAddFilteredList[i].TransactionUOMId,StockLedgerIssueAddFilteredList[i].ObjectDetailTypeId,StockLedgerIssueAddFilteredList[i].StockLedgerObjectDetailId,
            StockLedgerIssueAddFilteredList[i].StockLedgerDeliveryType,StockLedgerIssueAddFilteredList[i].StockLedgerMaterialCost,StockLedgerIssueAddFilteredList[i].StockLedgerProcessCost,
            StockLedgerIssueAddFilteredList[i].StockLedgerChargesCost,StockLedgerIssueAddFilteredList[i].StockLedgerRevenue,StockLedgerIssueAddFilteredList[i].IndentDetailId
                        };



                    StockLedgerPostInsert = CurrentCommonFunction.ChangedByNamedParam(StockLedgerPostInsert, StockLedgerPost, StockLedgerPostParm);

                    GenericDal.ExceuteQuery(StockLedgerPostInsert, LoginDTO);
                }

                #endregion


                #region Out Delete Method
                // Last step: the object's old rows of types 0 and 2 are removed after every new
                // row has been written.
                if (StockLedgerDTOs.Count > 0 && IsUpdate)
                {
                    for (int i = 0; i < StockLedgerDeleteList.Count; i++)
                    {
                        string StockLedgerPostDelete = "Delete from StockLedger stockledger where "
                           + " stockledger.Id=:id";
                        // As in the earlier delete loop, one HQL delete is run per fetched id.
                        StockLedgerPostDelete = StockLedgerPostDelete.Replace(":id", (StockLedgerDeleteList[i].StockLedgerId).ToString());
                        GenericDal.ExceuteHqlQuery(StockLedgerPostDelete, LoginDTO);

                    }
                }
                #endregion
                #endregion



                #endregion

                #endregion







                // Returns true on every path that does not throw; failure is reported only through
                // an exception.
                return true;
            }
            catch (Exception ex)
            {

                // This method never commits. On any failure the work done through GenericDal is
                // rolled back and the exception is rethrown to the caller. The null test keeps a
                // missing GenericDal from raising a second exception here.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();


                }

                throw ex;

            }
            finally
            {
                CurrentCommonFunction = null;

            }


        }

        #endregion
        #region Delete

        /// <summary>
        /// This method is used to Delete StockLedger
        /// </summary>
        /// <param name="BizTransactionTypeId"></param>
        /// <param name="ObjectTypeId"></param>
        /// <param name="ObjectId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool StockDelete(int BizTransactionTypeId, int ObjectTypeId, int ObjectId,
            LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            // Removes every ledger row whose object id and object type match and whose OU is the
            // login's work OU. The ids are fetched first and then deleted one by one.
            ICommonFunctionFrameDAL CurrentCommonFunction = new CommonFunctionFrameDAL();
            try
            {
                BIZTransactionType BIZTransactionType =
                            GenericDal.Get<BIZTransactionType>(BizTransactionTypeId, LoginDTO);

                BIZTransactionClass BIZTransactionClass =
                            GenericDal.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);

                int StockPostType = BIZTransactionClass.StockPostType;
                #region In-Stock Posting Calculation




                // Unlike the update path of StockLedgerSave, no post-type condition is appended,
                // so receipts and issues alike are selected.
                string StockLegerQueryForDeletion = @"Select 
             stockledger.Id as StockLedgerId 
             from StockLedger stockledger        
             where  stockledger.ObjectId=:objectid and stockledger.ObjectType.Id=:objecttypeid and stockledger.OU.Id=:ouid
";
                string[] Del = { "ouid", "objectid", "objecttypeid" };
                object[] DelPar = { LoginDTO.WorkOUId, ObjectId, ObjectTypeId };

                StockLegerQueryForDeletion = CurrentCommonFunction.ChangedByNamedParam(StockLegerQueryForDeletion, Del, DelPar);


                List<StockLedgerDTO> StocklLedgerUpdateList = GenericDal.GetDistinctFieldsFromEachTableQuery<StockLedgerDTO>
                    (StockLegerQueryForDeletion, LoginDTO);




                // An object with no rows deletes nothing and still returns true.
                for (int i = 0; i < StocklLedgerUpdateList.Count; i++)
                {
                    string StockLedgerPostDelete = "Delete from StockLedger stockledger where "
                       + " stockledger.Id=:id";
                    // The id is placed into the HQL text by plain string replacement before each
                    // delete.
                    StockLedgerPostDelete = StockLedgerPostDelete.Replace(":id", (StocklLedgerUpdateList[i].StockLedgerId).ToString());
                    GenericDal.ExceuteHqlQuery(StockLedgerPostDelete, LoginDTO);
                }


                #endregion



                return true;
            }
            catch (Exception ex)
            {

                // Unlike StockLedgerSave, this catch does not roll back, so deletes made before a
                // failure are not undone by this method.
                throw ex;

            }
            finally
            {
                CurrentCommonFunction = null;

            }


        }

        #endregion


        /// <summary>
        /// Starts StockLedegrToStockPostitionPostingProcessAsync with the given login through
        /// AsyncFunc. The result goes to getresultStockLedegrToStockPostitionPosting_Completed, not
        /// to the caller.
        /// </summary>
        public bool StockLedegrToStockPostitionPostingAsynchronousCalling(LoginDTO LoginDTO)
        {
            LoggingDTO CurrentLoggingDTO = new LoggingDTO();
            try
            {
                AsyncFunc<LoginDTO, bool> CurrentAsyncFun =
                     new AsyncFunc<LoginDTO, bool>(StockLedegrToStockPostitionPostingProcessAsync);
                // The Completed handler is attached before InvokeAsync so that a fast completion
                // is not missed.
                CurrentAsyncFun.Completed +=
                    new AsyncFuncCompletedEventHandler<bool>(getresultStockLedegrToStockPostitionPosting_Completed);
                // The two debug entries bracket the invoke call, so the log shows whether starting
                // the work itself failed.
                CurrentLoggingDTO.Write("Calling StockLedegrToStockPostitionPosting Event Asynchronously",
                                        FrameworkEnumDTO.LogLevel.Debug, null);
                CurrentAsyncFun.InvokeAsync(LoginDTO);
                CurrentLoggingDTO.Write("Called StockLedegrToStockPostitionPosting Event Asynchronously",
                                       FrameworkEnumDTO.LogLevel.Debug, null);
                // True means the call was issued, not that posting succeeded.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CurrentLoggingDTO = null;
            }
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside a quoted SQL string literal
        /// </summary>
        private static string EscapeSqlLiteral(string Value)
        {
            // Null stays null; any other value has each single quote doubled, so AB'C becomes
            // AB''C and stays one literal inside ':stockledgernumber' or ':referencenumber'.
            return Value == null ? null : Value.Replace("'", "''");
        }
    }
}

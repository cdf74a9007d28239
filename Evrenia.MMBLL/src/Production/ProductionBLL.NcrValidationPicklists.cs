/*
 * Turns a saved production entry into non-conformance report (NCR) DTOs, checks produced or packed
 * quantities against indent limits, and serves production, process and operation picklists as JSON
 * strings. FormingNCRArray walks the production detail lines by index, in step with a second
 * ProductionDTO that supplies reason ids, and emits one NCR for each nonzero rejected, rework or
 * other quantity. ValidationCheck and ValidationCheckNew apply the same quantity rules and throw
 * ValidationFaliedException on breach; the first loads earlier production from the database, the
 * second reads precomputed totals in which -1 means none recorded. The picklist methods create
 * their DAL helpers per call, return serialized lists, and drop the references in finally blocks.
 */
#region Directives
using Evrenia.AdminDAL.Poco;
using TalraVia.DTO.BOM;
using TalraVia.DTO.Machine;
using TalraVia.DTO.NCR;
using TalraVia.DTO.NCRMaterial;
using TalraVia.DTO.NestingPlan;
using TalraVia.DTO.Process;
using TalraVia.DTO.Production;
using TalraVia.DTO.WorkCenter;
using TalraVia.Poco;
using System.Collections;
using System.Collections.Generic;
using System;
using TalraVia.CustomCode.Production;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Project;
using Newtonsoft.Json;
using TalraVia.DTO.Item;

#endregion // Directives

#region ProductionBLL
namespace Evrenia.MMBLL.Production
{
    #region Class
    public partial class ProductionBLL : IProductionBLL
    {
        #region CreateRepairNCR
        /// <summary>
        /// Builds the NCR list for a production entry. Precondition:
        /// ActualProdDTO.ProductionDetailArray is read with the same index k, so it needs at least
        /// as many lines as ProductionDTO.ProductionDetailArray, and each detail line needs at
        /// least one ProductionProcessArray entry. Output order is per line: rejected, then rework,
        /// then other. Example: a line with RejectedQuantity 3, ReworkQuantity 2 and OtherQuantity
        /// 0 yields two NCRs. When every quantity is zero, the result is an empty list and the
        /// transaction type lookup never runs.
        /// </summary>
        private List<NCRDTO> FormingNCRArray(TalraVia.Poco.Production ProductionDTO, string Number, ProductionDTO ActualProdDTO, IList<BIZTransactionType> BIZTransactionTypeTwo, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            try
            {
                List<NCRDTO> NCRDTOList = new List<NCRDTO>();

                for (int k = 0; k < ProductionDTO.ProductionDetailArray.Count; k++)
                {

                    // -1 marks "no reason"; when reasons exist only the first one's ReasonId is
                    // used, and it is shared by every NCR built for this line.
                    int Reasonid = -1;

                    if (ActualProdDTO.ProductionDetailArray[k].ItemReasonArray != null)
                    {
                        if (ActualProdDTO.ProductionDetailArray[k].ItemReasonArray.Count != 0)
                        {
                            Reasonid = ActualProdDTO.ProductionDetailArray[k].ItemReasonArray[0].ReasonId;
                        }
                    }

                    // Rejected quantity block: the NCR and its single material line carry the
                    // whole rejected quantity and book the value as rejection.
                    if (ProductionDTO.ProductionDetailArray[k].RejectedQuantity != 0)
                    {

                        // Narrows the supplied transaction types to the login's WorkPeriodId and
                        // WorkOUId. The parameter is reassigned, so later blocks filter an already
                        // filtered list, which gives the same result. With no match, the whole
                        // call fails with NotFoundException, but only once a line has a nonzero
                        // quantity.
                        BIZTransactionTypeTwo = BIZTransactionTypeTwo.ToList().FindAll(BIZTransactionType => BIZTransactionType.Period.Id == LoginDTO.WorkPeriodId && BIZTransactionType.OrganizationUnit.Id == LoginDTO.WorkOUId);

                        if (BIZTransactionTypeTwo.Count == 0)
                        {
                            throw new NotFoundException("For login periodid and ouid  NcrBiztransactionType is not created.. ");
                        }

                        NCRDTO NCRDTO = new NCRDTO();

                        if (BIZTransactionTypeTwo.Count != 0)
                        {
                            // The first matching transaction type is the one used when several
                            // match.
                            NCRDTO.BIZTransactionTypeId = BIZTransactionTypeTwo[0].Id;
                        }
                        else if (BIZTransactionTypeTwo.Count == 0)
                        {
                            NCRDTO.BIZTransactionTypeId = -1;
                        }

                        NCRDTO.OUId = ProductionDTO.OU.Id;
                        // NCRNumber stays empty; the caller's Number goes into NCRDocumentNumber,
                        // so every NCR built in one call shares that document number.
                        NCRDTO.NCRNumber = "";
                        NCRDTO.NCRDocumentNumber = Number;
                        NCRDTO.NCRDocumentDate = ProductionDTO.Date;
                        NCRDTO.NCRDate = ProductionDTO.Date;
                        NCRDTO.NCRReferenceNumber = ProductionDTO.ReferenceNumber;
                        NCRDTO.NCRReferenceDate = ProductionDTO.ReferenceDate;
                        NCRDTO.SupplierCategoryId = -1;
                        NCRDTO.PartProcessCategoryId = -1;
                        NCRDTO.NCRIsMaterialRelated = 0;
                        NCRDTO.ObjectTypeId = -1399999705;
                        // Ties the NCR to the production detail line it came from; a line with
                        // several nonzero quantities gives NCRs with the same NCRObjectId.
                        NCRDTO.NCRObjectId = ProductionDTO.ProductionDetailArray[k].Id;
                        NCRDTO.PartyBranchId = -1;
                        NCRDTO.NCRSenton = ProductionDTO.Date;
                        NCRDTO.WorkCenterId = ProductionDTO.WorkCenter.Id;
                        // Only the first process of the detail line is recorded; an empty process
                        // list fails here with an index error.
                        NCRDTO.ProcessId = ProductionDTO.ProductionDetailArray[k].ProductionProcessArray[0].Process.Id;
                        NCRDTO.EmployeeId = -1;
                        NCRDTO.AllocationId = -1;
                        NCRDTO.ObservedById = -1;
                        NCRDTO.NCRObservedOn = ProductionDTO.Date;
                        NCRDTO.NCRNCRStatus = 1;
                        NCRDTO.RaisedById = -1;
                        NCRDTO.ApprovedById = -1;
                        NCRDTO.ClosedById = -1;
                        NCRDTO.NCRClosedOn = ProductionDTO.Date;
                        NCRDTO.NCRIsDocumentLinked = 0;
                        NCRDTO.VoucherId = -1;
                        NCRDTO.NCRVoucherRemarks = ProductionDTO.Remarks;
                        NCRDTO.NCRProblemDescription = "";
                        NCRDTO.NCRRootCauseDescription = "";
                        NCRDTO.NCRCorrectiveAction = "";
                        NCRDTO.NCRCorrectiveActionTakenOn = ProductionDTO.Date;
                        NCRDTO.RootCauseId = -1;

                        // Each NCR has exactly one material line, so the header totals equal that
                        // line's value. Example: ProcessCost 250 gives NCRTotalNCRValue 250 and
                        // NCRTotalRejectionValue 250, with rework and other at 0.
                        decimal Totalncrvalue = 0;
                        decimal TotalRejectionvalue = 0;
                        decimal Totalreworkvalue = 0;
                        decimal Totalothervalue = 0;

                        NCRMaterialDTO NCRMaterialDTO = new NCRMaterialDTO();
                        NCRMaterialDTO.NCRMaterialSlNo = 1;
                        NCRMaterialDTO.ItemId = ProductionDTO.ProductionDetailArray[k].Item.Id;
                        NCRMaterialDTO.SKUId = ProductionDTO.ProductionDetailArray[k].SKU.Id;
                        // NCRMaterialQuantity is left at 0, and the NCR quantity is set to the
                        // rejected quantity itself, so NCR quantity and rejected quantity match.
                        NCRMaterialDTO.NCRMaterialQuantity = 0;
                        NCRMaterialDTO.NCRMaterialNCRQuantity = ProductionDTO.ProductionDetailArray[k].RejectedQuantity;
                        NCRMaterialDTO.NCRMaterialRejectedQuantity = ProductionDTO.ProductionDetailArray[k].RejectedQuantity;
                        NCRMaterialDTO.NCRMaterialReworkQuantity = 0;
                        NCRMaterialDTO.NCRMaterialOtherQuantity = 0;
                        // Rate comes from MaterialCost, but the NCR value comes from ProcessCost;
                        // the value is not rate times quantity.
                        NCRMaterialDTO.NCRMaterialRate = ProductionDTO.ProductionDetailArray[k].MaterialCost;
                        NCRMaterialDTO.NCRMaterialNCRValue = ProductionDTO.ProductionDetailArray[k].ProcessCost;
                        NCRMaterialDTO.NCRMaterialNCRStage = "NONE";
                        NCRMaterialDTO.NCRMaterialNCRDetails = "NONE";
                        NCRMaterialDTO.ReasonId = Reasonid;
                        NCRMaterialDTO.NCRMaterialRemarks = "";

                        // The value passes through decimal for the totals and is converted to
                        // double for the header fields.
                        Totalncrvalue += Convert.ToDecimal(NCRMaterialDTO.NCRMaterialNCRValue);
                        TotalRejectionvalue = Totalncrvalue;
                        Totalreworkvalue = 0;
                        Totalothervalue = 0;

                        NCRDTO.NCRMaterialArray.Add(NCRMaterialDTO);

                        NCRDTO.NCRTotalNCRValue = Convert.ToDouble(Totalncrvalue);
                        NCRDTO.NCRTotalRejectionValue = Convert.ToDouble(TotalRejectionvalue);
                        NCRDTO.NCRTotalReworkValue = Convert.ToDouble(Totalreworkvalue);
                        NCRDTO.NCRTotalOtherValue = Convert.ToDouble(Totalothervalue);

                        NCRDTOList.Add(NCRDTO);
                    }

                    // Rework block: same header as the rejected NCR, but the quantity goes to the
                    // rework columns and the value is booked only as rework.
                    if (ProductionDTO.ProductionDetailArray[k].ReworkQuantity != 0)
                    {

                        BIZTransactionTypeTwo = BIZTransactionTypeTwo.ToList().FindAll(BIZTransactionType => BIZTransactionType.Period.Id == LoginDTO.WorkPeriodId && BIZTransactionType.OrganizationUnit.Id == LoginDTO.WorkOUId);

                        if (BIZTransactionTypeTwo.Count == 0)
                        {
                            throw new NotFoundException("For login periodid and ouid  NcrBiztransactionType is not created.. ");
                        }

                        NCRDTO NCRDTO = new NCRDTO();

                        if (BIZTransactionTypeTwo.Count != 0)
                        {
                            NCRDTO.BIZTransactionTypeId = BIZTransactionTypeTwo[0].Id;
                        }
                        else if (BIZTransactionTypeTwo.Count == 0)
                        {
                            NCRDTO.BIZTransactionTypeId = -1;
                        }

                        NCRDTO.OUId = ProductionDTO.OU.Id;
                        NCRDTO.NCRNumber = "";
                        NCRDTO.NCRDocumentNumber = Number;
                        NCRDTO.NCRDocumentDate = ProductionDTO.Date;
                        NCRDTO.NCRDate = ProductionDTO.Date;
                        NCRDTO.NCRReferenceNumber = ProductionDTO.ReferenceNumber;
                        NCRDTO.NCRReferenceDate = ProductionDTO.ReferenceDate;
                        NCRDTO.SupplierCategoryId = -1;
                        NCRDTO.PartProcessCategoryId = -1;
                        NCRDTO.NCRIsMaterialRelated = 0;
                        NCRDTO.ObjectTypeId = -1399999705;
                        NCRDTO.NCRObjectId = ProductionDTO.ProductionDetailArray[k].Id;
                        NCRDTO.PartyBranchId = -1;
                        NCRDTO.NCRSenton = ProductionDTO.Date;
                        NCRDTO.WorkCenterId = ProductionDTO.WorkCenter.Id;
                        NCRDTO.ProcessId = ProductionDTO.ProductionDetailArray[k].ProductionProcessArray[0].Process.Id;
                        NCRDTO.EmployeeId = -1;
                        NCRDTO.AllocationId = -1;
                        NCRDTO.ObservedById = -1;
                        NCRDTO.NCRObservedOn = ProductionDTO.Date;
                        NCRDTO.NCRNCRStatus = 1;
                        NCRDTO.RaisedById = -1;
                        NCRDTO.ApprovedById = -1;
                        NCRDTO.ClosedById = -1;
                        NCRDTO.NCRClosedOn = ProductionDTO.Date;
                        NCRDTO.NCRIsDocumentLinked = 0;
                        NCRDTO.VoucherId = -1;
                        NCRDTO.NCRVoucherRemarks = ProductionDTO.Remarks;
                        NCRDTO.NCRProblemDescription = "";
                        NCRDTO.NCRRootCauseDescription = "";
                        NCRDTO.NCRCorrectiveAction = "";
                        NCRDTO.NCRCorrectiveActionTakenOn = ProductionDTO.Date;
                        NCRDTO.RootCauseId = -1;

                        decimal Totalncrvalue = 0;
                        decimal TotalRejectionvalue = 0;
                        decimal Totalreworkvalue = 0;
                        decimal Totalothervalue = 0;

                        NCRMaterialDTO NCRMaterialDTO = new NCRMaterialDTO();
                        NCRMaterialDTO.NCRMaterialSlNo = 1;
                        NCRMaterialDTO.ItemId = ProductionDTO.ProductionDetailArray[k].Item.Id;
                        NCRMaterialDTO.SKUId = ProductionDTO.ProductionDetailArray[k].SKU.Id;
                        NCRMaterialDTO.NCRMaterialQuantity = 0;
                        NCRMaterialDTO.NCRMaterialNCRQuantity = ProductionDTO.ProductionDetailArray[k].ReworkQuantity;
                        NCRMaterialDTO.NCRMaterialRejectedQuantity = 0;
                        NCRMaterialDTO.NCRMaterialReworkQuantity = ProductionDTO.ProductionDetailArray[k].ReworkQuantity;
                        NCRMaterialDTO.NCRMaterialOtherQuantity = 0;
                        NCRMaterialDTO.NCRMaterialRate = ProductionDTO.ProductionDetailArray[k].MaterialCost;
                        NCRMaterialDTO.NCRMaterialNCRValue = ProductionDTO.ProductionDetailArray[k].ProcessCost;
                        NCRMaterialDTO.NCRMaterialNCRStage = "NONE";
                        NCRMaterialDTO.NCRMaterialNCRDetails = "NONE";
                        NCRMaterialDTO.ReasonId = Reasonid;
                        NCRMaterialDTO.NCRMaterialRemarks = "";

                        Totalncrvalue += Convert.ToDecimal(NCRMaterialDTO.NCRMaterialNCRValue);
                        TotalRejectionvalue = 0;
                        // Example: ProcessCost 80 gives NCRTotalNCRValue 80 and
                        // NCRTotalReworkValue 80, with rejection and other at 0.
                        Totalreworkvalue = Totalncrvalue;
                        Totalothervalue = 0;

                        NCRDTO.NCRMaterialArray.Add(NCRMaterialDTO);

                        NCRDTO.NCRTotalNCRValue = Convert.ToDouble(Totalncrvalue);
                        NCRDTO.NCRTotalRejectionValue = Convert.ToDouble(TotalRejectionvalue);
                        NCRDTO.NCRTotalReworkValue = Convert.ToDouble(Totalreworkvalue);
                        NCRDTO.NCRTotalOtherValue = Convert.ToDouble(Totalothervalue);

                        NCRDTOList.Add(NCRDTO);
                    }
                    // Other-quantity block: same header again, with the quantity and value booked
                    // only under "other".
                    if (ProductionDTO.ProductionDetailArray[k].OtherQuantity != 0)
                    {


                        BIZTransactionTypeTwo = BIZTransactionTypeTwo.ToList().FindAll(BIZTransactionType => BIZTransactionType.Period.Id == LoginDTO.WorkPeriodId && BIZTransactionType.OrganizationUnit.Id == LoginDTO.WorkOUId);

                        if (BIZTransactionTypeTwo.Count == 0)
                        {
                            throw new NotFoundException("For login periodid and ouid  NcrBiztransactionType is not created.. ");
                        }

                        NCRDTO NCRDTO = new NCRDTO();

                        if (BIZTransactionTypeTwo.Count != 0)
                        {
                            NCRDTO.BIZTransactionTypeId = BIZTransactionTypeTwo[0].Id;
                        }
                        else if (BIZTransactionTypeTwo.Count == 0)
                        {
                            NCRDTO.BIZTransactionTypeId = -1;
                        }

                        NCRDTO.OUId = ProductionDTO.OU.Id;
                        NCRDTO.NCRNumber = "";
                        NCRDTO.NCRDocumentNumber = Number;
                        NCRDTO.NCRDocumentDate = ProductionDTO.Date;
                        NCRDTO.NCRDate = ProductionDTO.Date;
                        NCRDTO.NCRReferenceNumber = ProductionDTO.ReferenceNumber;
                        NCRDTO.NCRReferenceDate = ProductionDTO.ReferenceDate;
                        NCRDTO.SupplierCategoryId = -1;
                        NCRDTO.PartProcessCategoryId = -1;
                        NCRDTO.NCRIsMaterialRelated = 0;
                        NCRDTO.ObjectTypeId = -1399999705;
                        NCRDTO.NCRObjectId = ProductionDTO.ProductionDetailArray[k].Id;
                        NCRDTO.PartyBranchId = -1;
                        NCRDTO.NCRSenton = ProductionDTO.Date;
                        NCRDTO.WorkCenterId = ProductionDTO.WorkCenter.Id;
                        NCRDTO.ProcessId = ProductionDTO.ProductionDetailArray[k].ProductionProcessArray[0].Process.Id;
                        NCRDTO.EmployeeId = -1;
                        NCRDTO.AllocationId = -1;
                        NCRDTO.ObservedById = -1;
                        NCRDTO.NCRObservedOn = ProductionDTO.Date;
                        NCRDTO.NCRNCRStatus = 1;
                        NCRDTO.RaisedById = -1;
                        NCRDTO.ApprovedById = -1;
                        NCRDTO.ClosedById = -1;
                        NCRDTO.NCRClosedOn = ProductionDTO.Date;
                        NCRDTO.NCRIsDocumentLinked = 0;
                        NCRDTO.VoucherId = -1;
                        NCRDTO.NCRVoucherRemarks = ProductionDTO.Remarks;
                        NCRDTO.NCRProblemDescription = "";
                        NCRDTO.NCRRootCauseDescription = "";
                        NCRDTO.NCRCorrectiveAction = "";
                        NCRDTO.NCRCorrectiveActionTakenOn = ProductionDTO.Date;
                        NCRDTO.RootCauseId = -1;

                        decimal Totalncrvalue = 0;
                        decimal TotalRejectionvalue = 0;
                        decimal Totalreworkvalue = 0;
                        decimal Totalothervalue = 0;

                        NCRMaterialDTO NCRMaterialDTO = new NCRMaterialDTO();
                        NCRMaterialDTO.NCRMaterialSlNo = 1;
                        NCRMaterialDTO.ItemId = ProductionDTO.ProductionDetailArray[k].Item.Id;
                        NCRMaterialDTO.SKUId = ProductionDTO.ProductionDetailArray[k].SKU.Id;
                        NCRMaterialDTO.NCRMaterialQuantity = 0;
                        NCRMaterialDTO.NCRMaterialNCRQuantity = ProductionDTO.ProductionDetailArray[k].OtherQuantity;
                        NCRMaterialDTO.NCRMaterialRejectedQuantity = 0;
                        NCRMaterialDTO.NCRMaterialReworkQuantity = 0;
                        NCRMaterialDTO.NCRMaterialOtherQuantity = ProductionDTO.ProductionDetailArray[k].OtherQuantity;
                        NCRMaterialDTO.NCRMaterialRate = ProductionDTO.ProductionDetailArray[k].MaterialCost;
                        NCRMaterialDTO.NCRMaterialNCRValue = ProductionDTO.ProductionDetailArray[k].ProcessCost;
                        NCRMaterialDTO.NCRMaterialNCRStage = "NONE";
                        NCRMaterialDTO.NCRMaterialNCRDetails = "NONE";
                        NCRMaterialDTO.ReasonId = Reasonid;
                        NCRMaterialDTO.NCRMaterialRemarks = "";

                        Totalncrvalue += Convert.ToDecimal(NCRMaterialDTO.NCRMaterialNCRValue);
                        TotalRejectionvalue = 0;
                        Totalreworkvalue = 0;
                        // Example: ProcessCost 40 gives NCRTotalNCRValue 40 and NCRTotalOtherValue
                        // 40, with the other two totals at 0.
                        Totalothervalue = Totalncrvalue;

                        NCRDTO.NCRMaterialArray.Add(NCRMaterialDTO);

                        NCRDTO.NCRTotalNCRValue = Convert.ToDouble(Totalncrvalue);
                        NCRDTO.NCRTotalRejectionValue = Convert.ToDouble(TotalRejectionvalue);
                        NCRDTO.NCRTotalReworkValue = Convert.ToDouble(Totalreworkvalue);
                        NCRDTO.NCRTotalOtherValue = Convert.ToDouble(Totalothervalue);

                        NCRDTOList.Add(NCRDTO);
                    }

                }
                // Holds between zero and three NCRs per detail line, in line order.
                return NCRDTOList;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        #endregion

        #region OperationValidation
        /// <summary>
        /// Returns true or throws ValidationFaliedException. With no nesting plan (NestingPlan.Id
        /// == -1), production quantity on the first detail line is checked against that line's
        /// ProductionDetailQuantity (UNIB0122). With a nesting plan, packed quantity of good items
        /// is checked against the indent detail's PlannedQuantity (UNIB0123). status 0 adds the new
        /// quantity to earlier totals before comparing; in the non-nesting case, a nonzero status
        /// only raises an error when no earlier production exists.
        /// </summary>
        private bool ValidationCheck(IndentDetail CurrentIndentDetail, ProductionDTO ProductionDTO, IGenericLazyLoadingFrameDAL GenericDal, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, int status)
        {
            // Created per call and released in finally; it is used only to bind the query
            // parameter.
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CurrentIndentDetail.NestingPlan.Id == -1)
                {
                    double ActualProductionQuantity = 0;

                    // Loads every ProductionDetail already recorded against this indent detail;
                    // ChangedByNamedParam receives the query with CurrentIndentDetail.Id for
                    // :indentdetailid before it is run.
                    string ActualProductionQuantityQuery = @"Select  
             productiondetail 
              from  
              ProductionDetail productiondetail 
              where  1=1
              and   productiondetail.IndentDetail.Id  =:indentdetailid
";
                    string[] paramName = { "indentdetailid" };
                    object[] paraValues = { CurrentIndentDetail.Id };

                    ActualProductionQuantityQuery = CommonDAL.ChangedByNamedParam(ActualProductionQuantityQuery, paramName, paraValues); var ActualProductionQuantityQueryResult = GenericDal.GetGenericCriteriaLoadQuery<TalraVia.Poco.ProductionDetail>(ActualProductionQuantityQuery, LoginDTO);

                    if (ActualProductionQuantityQueryResult.Count > 0)
                    {

                        // Sums ProductionQuantity over all earlier detail rows of this indent
                        // detail.
                        for (int j = 0; j < ActualProductionQuantityQueryResult.Count; j++)
                        {
                            ActualProductionQuantity += ActualProductionQuantityQueryResult[j].ProductionQuantity;
                        }
                        // Example: earlier rows total 40, the new entry adds 15, giving 55; with
                        // ProductionDetailQuantity 50 this throws UNIB0122. The limit is read from
                        // the incoming DTO's first detail line, not from CurrentIndentDetail.
                        if (status == 0)
                        {
                            ActualProductionQuantity += Convert.ToDouble(ProductionDTO.ProductionDetailArray[0].ProductionDetailProductionQuantity);
                            if (ActualProductionQuantity > ProductionDTO.ProductionDetailArray[0].ProductionDetailQuantity)
                            {
                                throw new ValidationFaliedException(ExceptionMessages.UNIB0122);
                            }
                        }
                        else
                        {
                            ActualProductionQuantity -= ProductionDTO.ProductionDetailArray[0].ProductionDetailProductionQuantity;
                        }
                    }
                    else
                    {
                        // No earlier production: only the new quantity is compared. Example:
                        // ProductionDetailQuantity 50 and new quantity 60 throws; 50 and 50
                        // passes.
                        if (ProductionDTO.ProductionDetailArray[0].ProductionDetailQuantity < ProductionDTO.ProductionDetailArray[0].ProductionDetailProductionQuantity)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0122);
                        }
                    }
                }
                // Nesting-plan branch. The query key here comes from the DTO's first detail line
                // (IndentDetailId), while the branch above uses CurrentIndentDetail.Id.
                if (CurrentIndentDetail.NestingPlan.Id != -1)
                {
                    double ActualProductionQuantity = 0;

                    // Selects the production items of every production detail recorded against
                    // that indent detail.
                    string ProductionQuantity = @" Select productionitems from ProductionItems productionitems  where productionitems.ProductionDetail.Id in(select productiondetail.Id  from ProductionDetail  productiondetail where productiondetail.IndentDetail.Id =:indentdetailid) 
";
                    string[] paramName = { "indentdetailid" };
                    object[] paraValues = { ProductionDTO.ProductionDetailArray[0].IndentDetailId };

                    ProductionQuantity = CommonDAL.ChangedByNamedParam(ProductionQuantity, paramName, paraValues);
                    IList<ProductionItems> ProductionQuantityResult = GenericDal.GetGenericCriteriaLoadQuery<ProductionItems>(ProductionQuantity, LoginDTO);

                    if (ProductionQuantityResult.Count > 0)
                    {
                        for (int i = 0; i < ProductionQuantityResult.Count; i++)
                        {
                            // Counts PackQuantity only for items with positive GoodQuantity that
                            // are not already stock-posted. Example: items (good 5, pack 10, not
                            // posted), (good 0, pack 4) and (good 3, pack 6, AlreadyPosted) add up
                            // to 10.
                            if (ProductionQuantityResult[i].GoodQuantity > 0 && ProductionQuantityResult[i].StockPostType!=StockPostingType.AlreadyPosted)
                            {
                                ActualProductionQuantity += ProductionQuantityResult[i].PackQuantity;
                            }
                        }

                        // When saved items exist, only their total is compared with
                        // PlannedQuantity; the incoming items are not added in this branch.
                        if (ActualProductionQuantity > CurrentIndentDetail.PlannedQuantity)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0123);
                        }
                    }
                    else
                    {
                        // No saved items: sums PackQuantity of incoming items with positive good
                        // quantity across all detail lines. Example: packs 30 and 25 against
                        // PlannedQuantity 50 gives 55 and throws UNIB0123.
                        double Quantity = 0;
                        for (int i = 0; i < ProductionDTO.ProductionDetailArray.Count; i++)
                        {
                            for (int j = 0; j < ProductionDTO.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                            {
                                if (ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity > 0)
                                {
                                    Quantity += ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsPackQuantity;
                                }
                            }
                        }
                        if (CurrentIndentDetail.PlannedQuantity < Quantity)
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0123);
                        }
                    } 
                }
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally { CommonDAL = null; }
        }
        /// <summary>
        /// Same checks and messages as ValidationCheck, but earlier totals come from
        /// ProductionPreviousProcessDTO instead of a query. CurrentNestingPlanId -1 selects the
        /// production-quantity rule; otherwise the packed-quantity rule is compared against
        /// CurrentPlannedQuantity. In CurrentProducedQuantity and CurrentPackedQuantity, -1 means
        /// no earlier record, and the code then checks only the incoming DTO.
        /// </summary>
        private bool ValidationCheckNew(ProductionPreviousProcessDTO ProductionPreviousProcessDTO, ProductionDTO ProductionDTO, IGenericLazyLoadingFrameDAL GenericDal, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, int status)
        {
            try
            {
                if (ProductionPreviousProcessDTO.CurrentNestingPlanId == -1) 
                {
                    if (ProductionPreviousProcessDTO.CurrentProducedQuantity!=-1)
                    {
                        // Example: CurrentProducedQuantity 40 plus a new 15 gives 55; with
                        // ProductionDetailQuantity 50 and status 0 this throws UNIB0122.
                        double ActualProductionQuantity = Convert.ToDouble(ProductionPreviousProcessDTO.CurrentProducedQuantity);
                        if (status == 0)
                        {
                            ActualProductionQuantity += Convert.ToDouble(ProductionDTO.ProductionDetailArray[0].ProductionDetailProductionQuantity);
                            if (ActualProductionQuantity > Convert.ToDouble(ProductionDTO.ProductionDetailArray[0].ProductionDetailQuantity))
                            {
                                throw new ValidationFaliedException(ExceptionMessages.UNIB0122);
                            }
                        }
                        else
                        {
                            ActualProductionQuantity -= Convert.ToDouble(ProductionDTO.ProductionDetailArray[0].ProductionDetailProductionQuantity);
                        }
                    }
                    else
                    {
                        // No earlier production: the new quantity alone must not exceed the first
                        // line's ProductionDetailQuantity.
                        if (Convert.ToDouble(ProductionDTO.ProductionDetailArray[0].ProductionDetailQuantity) < Convert.ToDouble(ProductionDTO.ProductionDetailArray[0].ProductionDetailProductionQuantity))
                        {
                            throw new ValidationFaliedException(ExceptionMessages.UNIB0122);
                        }
                    }
                }
                    // Not chained with else, but the two conditions on CurrentNestingPlanId
                    // exclude each other, so only one branch runs.
                    if (ProductionPreviousProcessDTO.CurrentNestingPlanId != -1)
                    {
                        double ActualProductionQuantity = 0;
                        if (ProductionPreviousProcessDTO.CurrentPackedQuantity!=-1)
                        {
                            // An existing packed total is checked on its own; the incoming items
                            // are not added. Example: packed 120 against planned 100 throws
                            // UNIB0123.
                            ActualProductionQuantity = Convert.ToDouble(ProductionPreviousProcessDTO.CurrentPackedQuantity);
                            if (ActualProductionQuantity > Convert.ToDouble(ProductionPreviousProcessDTO.CurrentPlannedQuantity))
                            {
                                throw new ValidationFaliedException(ExceptionMessages.UNIB0123);
                            }
                        }
                        else
                        {
                            // No packed total recorded: sums incoming pack quantities of items
                            // with positive good quantity, as ValidationCheck does.
                            double Quantity = 0;
                            for (int i = 0; i < ProductionDTO.ProductionDetailArray.Count; i++)
                            {
                                for (int j = 0; j < ProductionDTO.ProductionDetailArray[i].ProductionItemsArray.Count; j++)
                                {
                                    if (ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsGoodQuantity > 0)
                                    {
                                        Quantity += ProductionDTO.ProductionDetailArray[i].ProductionItemsArray[j].ProductionItemsPackQuantity;
                                    }
                                }
                            }
                            if (Convert.ToDouble(ProductionPreviousProcessDTO.CurrentPlannedQuantity) < Quantity)
                            {
                                throw new ValidationFaliedException(ExceptionMessages.UNIB0123);
                            }
                        }
                    }
                    // Reached only when no rule threw; callers never receive false.
                    return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        /// <summary>
        /// Loads production headers matching CriteriaDTO, limited to the fields Id, Date, Number,
        /// ReferenceDate and ReferenceNumber, ordered by descending Id, with 1 and 100 passed as
        /// further arguments. Converts them into picklist DTOs and returns them as a JSON string.
        /// </summary>
        public string GetSelectListProduction(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL GenericNHDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();

            try
            {
                List<ProductionPicklistDTO> ProductionPicklist = new List<ProductionPicklistDTO>();

                List<TalraVia.Poco.Production> ProductionPOCO = new List<TalraVia.Poco.Production>();
                ProductionPOCO = GenericNHDAL.GetGenericCriteriaLoadFieldsOrderBy<TalraVia.Poco.Production>("Id,Date,Number,ReferenceDate,ReferenceNumber", "Id_desc", 1, 100, LoginDTO, CriteriaDTO);
                // Maps the loaded entities onto ProductionPicklistDTO through the common
                // conversion helper.
                ProductionPicklist = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ProductionPicklistDTO>(ProductionPOCO);
                // Re-sorts the converted list by Number in descending order, so the JSON order
                // follows Number rather than the query's Id order.
                ProductionPicklist = ProductionPicklist.OrderByDescending(o => o.Number).ToList();

                return CommonFunctionFrameDAL.SerializeJson<List<ProductionPicklistDTO>>(ProductionPicklist);
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                // Clears both helper references whether serialization succeeded or threw.
                CommonFunctionFrameDAL = null;
                GenericNHDAL = null;
            }
        }

        /// <summary>
        /// Picks the process picklist source from the criteria. An attribute named workbenchscreen
        /// (any letter case) equal to 1 selects DistinctProcessPicklist; any other value, a missing
        /// attribute or a null CriteriaDTO selects ProcessPicklist. The CriteriaDTO, null or not,
        /// is passed on unchanged to the chosen DAL call.
        /// </summary>
        public string ProcessPicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IProductionDAL ProductionDAL = new ProductionDAL();
            try
            {
                int WorkbenchCondition = 0;

                string ProcessJSON = "";
                if (CriteriaDTO != null)
                {
                    // Scans every attribute in every section, so when several match, the last one
                    // wins. A non-numeric FieldValue makes Convert.ToInt32 throw a
                    // FormatException, and a null FieldValue converts to 0.
                    for (int s = 0; s < CriteriaDTO.SectionCriteriaList.Count; s++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[j].FieldName.ToLower() == "workbenchscreen")
                            {
                                WorkbenchCondition = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[s].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

                if (WorkbenchCondition == 1)
                {
                    // Workbench mode uses the distinct variant of the process list.
                    List<ProcessPicklistDTO> ProcessPicklist = ProductionDAL.DistinctProcessPicklist(CriteriaDTO, LoginDTO);

                    ProcessJSON = CommonFunctionFrameDAL.SerializeJson<List<ProcessPicklistDTO>>(ProcessPicklist);
                }
                else
                {
                    List<ProcessPicklistDTO> ProcessPicklist = ProductionDAL.ProcessPicklist(CriteriaDTO, LoginDTO);

                    ProcessJSON = CommonFunctionFrameDAL.SerializeJson<List<ProcessPicklistDTO>>(ProcessPicklist);
                }

                // Empty only if serialization returns an empty string, since both branches assign
                // the serialized result.
                return ProcessJSON;
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                ProductionDAL = null;
            }
        }

        /// <summary>
        /// Passes the criteria straight to ProductionDAL.OperationPicklist and returns the list
        /// serialized as JSON; no filtering or sorting is applied here.
        /// </summary>
        public string OperationPicklist(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            IProductionDAL ProductionDAL = new ProductionDAL();
            try
            {
                List<OperationPicklistDTO> OperationPicklist = ProductionDAL.OperationPicklist(CriteriaDTO, LoginDTO);

                return CommonFunctionFrameDAL.SerializeJson<List<OperationPicklistDTO>>(OperationPicklist);

            }
            catch (Exception exp)
            { throw exp; }
            finally
            {
                // Releases the helper references created for this call, on success or failure.
                CommonFunctionFrameDAL = null;
                ProductionDAL = null;
            }
        }
    }
    #endregion
}
#endregion

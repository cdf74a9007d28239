/*
 * Builds production entries from an imported row and moves a rejected quantity into new work
 * orders on later routing steps. SaveProductionDuringImport reads the referenced indent and
 * transaction type on a private session. It expands each indent detail into a production detail
 * holding one process, one operation and one resource, then hands the result to
 * SaveProductionFineTuned, on the caller's session if one is given. ProductionAutoCloseSameSession
 * runs three SQL steps on the caller's session that share the session temp tables #temp and
 * #final, so they must run in that order on one connection. It then saves the new work orders
 * through IndentBLL.SaveWorkOrder, flushes, and lowers the planned and material quantities of the
 * indents the quantity was moved from.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkBLL;
using Evrenia.GenericBusinessLayer;
using Evrenia.FrameworkDAL.Poco.Base;
using TalraVia.Poco;
using TalraVia.DTO.Production;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Newtonsoft.Json;
using Evrenia.AdminDAL.Poco;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.MMBLL.Indent;

namespace Evrenia.MMBLL.Production
{
    public partial class ProductionBLL : IProductionBLL
    {
        #region Production Import
        /// <summary>
        /// Turns one imported production row into a full ProductionDTO built from the indent it
        /// references, and saves it. Returns whatever SaveProductionFineTuned returns.
        /// </summary>
        public string SaveProductionDuringImport(ProductionImportDTO ProductionImportDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameSession = null)
        {
            // Starts as null so the catch block can tell whether the session was ever created
            // before it tries a rollback.
            IGenericLazyLoadingFrameDAL GenericDALNewSession = null;
            try
            {
                // This session is only used for reading the indent and transaction type; it is
                // committed before the save, which runs on a different session.
                GenericDALNewSession = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // A value of -1 keeps the login's current OU, and the same rule applies to the
                // period below. This changes the LoginDTO passed in, so the header and
                // SaveProductionFineTuned both see the overridden OU and period, and so does the
                // caller after return.
                if (ProductionImportDTO.OuId != -1)
                {
                    LoginDTO.WorkOUId = ProductionImportDTO.OuId;
                }
                if (ProductionImportDTO.PeriodId != -1)
                {
                    LoginDTO.WorkPeriodId = ProductionImportDTO.PeriodId;
                }
                // The indent supplies the reference number and date, the work center, the process,
                // and the detail and material rows copied below.
                TalraVia.Poco.Indent Indent = GenericDALNewSession.Get<TalraVia.Poco.Indent>(ProductionImportDTO.IndentId, LoginDTO);

                // The store of this transaction type is used as both the from store and the to
                // store of the production.
                BIZTransactionType BiztransactionType = GenericDALNewSession.Get<BIZTransactionType>(ProductionImportDTO.BIZTransactionTypeId, LoginDTO);



                ProductionDTO ProductionDTO = new ProductionDTO();
                ProductionDTO.ProductionId = ProductionImportDTO.ProductionId;
                // Read from LoginDTO after the possible override above, so an import OuId other
                // than -1 ends up here.
                ProductionDTO.OUId = LoginDTO.WorkOUId;
                ProductionDTO.PeriodId = LoginDTO.WorkPeriodId;
                ProductionDTO.GuId = "";
                ProductionDTO.ProductionSelectType = 0;
                ProductionDTO.BIZTransactionTypeId = ProductionImportDTO.BIZTransactionTypeId;
                ProductionDTO.BIZTransactionTypeBIZTransactionTypeClassId = 1399999911;
                ProductionDTO.ProductionDate = Convert.ToDateTime(ProductionImportDTO.ProductionDate);
                ProductionDTO.ProductionNumber = ProductionImportDTO.ProductionNumber;
                ProductionDTO.ProductionReferenceNumber = Indent.IndentNumber;
                ProductionDTO.ProductionReferenceDate = Indent.IndentDate;
                // Fields the import row does not carry are filled with fixed values: -1 for the
                // incharge, department and pattern, and 0 for the stock post flag.
                ProductionDTO.InchargeId = -1;
                ProductionDTO.ShiftId = ProductionImportDTO.ShiftId;
                ProductionDTO.DepartmentId = -1;
                ProductionDTO.WorkCenterId = Indent.WorkCenter.Id;
                ProductionDTO.FromStoreId = BiztransactionType.Store.Id;
                ProductionDTO.ToStoreId = BiztransactionType.Store.Id;
                ProductionDTO.ProductionType = Convert.ToByte(ProductionImportDTO.ProductionType);
                ProductionDTO.ProductionRemarks = ProductionImportDTO.ProductionRemarks;
                ProductionDTO.ProductionIsStockPost = 0;
                ProductionDTO.PatternId = -1;
                ProductionDTO.ProductionIndentId = Indent.Id;
                ProductionDTO.IsReprocess = 1;
                ProductionDTO.IsDismantlingProduction = ProductionImportDTO.IsDismantlingProduction;
                List<ProductionDetailDTO> ProductionDetailDTOList = new List<ProductionDetailDTO>();
                // Produces one production detail per indent detail, in array order, with serial
                // numbers starting at 1.
                for (int i = 0; i < Indent.IndentDetailArray.Count; i++)
                {
                    ProductionDetailDTO ProductionDetailDTO = new ProductionDetailDTO();
                    ProductionDetailDTO.ProductionDetailSlNo = Convert.ToInt16(i + 1);
                    ProductionDetailDTO.LinkTypeId = -1899997569;
                    ProductionDetailDTO.ProductionPlanDetailId = -1;
                    ProductionDetailDTO.ProcessGroupId = -1;
                    ProductionDetailDTO.DocumentDetailId = Indent.IndentDetailArray[i].MMDetail.Id;
                    ProductionDetailDTO.IndentDetailId = Indent.IndentDetailArray[i].Id;
                    ProductionDetailDTO.ItemId = Indent.IndentDetailArray[i].Item.Id;
                    ProductionDetailDTO.SKUId = Indent.IndentDetailArray[i].SKU.Id;
                    // The planned quantity comes from each indent detail. The produced, good,
                    // rejected, rework, other and excess/shortage figures all come from the single
                    // import header, so every detail gets the same numbers; with two details and
                    // GoodQuantity 10, both record 10.
                    ProductionDetailDTO.ProductionDetailQuantity = Indent.IndentDetailArray[i].PlannedQuantity;
                    ProductionDetailDTO.ProductionDetailProductionQuantity = Convert.ToDouble(ProductionImportDTO.ProduceQuantity);
                    ProductionDetailDTO.ProductionDetailGoodQuantity = Convert.ToDouble(ProductionImportDTO.GoodQuantity);
                    ProductionDetailDTO.ProductionDetailRejectedQuantity = Convert.ToDouble(ProductionImportDTO.RejectedQuantity);
                    ProductionDetailDTO.ProductionDetailReworkQuantity = Convert.ToDouble(ProductionImportDTO.ReworkQuantity);
                    ProductionDetailDTO.ProductionDetailOtherQuantity = Convert.ToDouble(ProductionImportDTO.OtherQuantity);
                    ProductionDetailDTO.UOMId = Indent.IndentDetailArray[i].Item.StockUOM.Id;
                    // The allocation id and name are copied from the indent detail's allocation,
                    // so each detail needs one.
                    ProductionDetailDTO.AllocationId = Indent.IndentDetailArray[i].Allocation.Id;
                    ProductionDetailDTO.AllocationName = Indent.IndentDetailArray[i].Allocation.Name;
                    ProductionDetailDTO.AllotedBIZTransactionTypeId = ProductionImportDTO.BIZTransactionTypeId;
                    ProductionDetailDTO.AllotedBIZTransactionClassId = -1399999911;
                    ProductionDetailDTO.ProductionDetailExcessShortageQuantity = Convert.ToDouble(ProductionImportDTO.ExcessShortageQuantity);
                    ProductionDetailDTO.AllotedHeaderObjectId = -1399999705;
                    ProductionDetailDTO.AllotedObjectId = -1399999697;
                    ProductionDetailDTO.UpdateStatus = 6;

                    List<ProductionItemsDTO> ProductionItemsDTOList = new List<ProductionItemsDTO>();
                    // Only materials with TypeOfData 0 become production items.
                    for (int j = 0; j < Indent.IndentDetailArray[i].IndentMaterialArray.Count; j++)
                    {
                        if (Indent.IndentDetailArray[i].IndentMaterialArray[j].TypeOfData == 0)
                        {
                            ProductionItemsDTO ProductionItemsDTO = new ProductionItemsDTO();
                            ProductionItemsDTO.ItemId = Indent.IndentDetailArray[i].IndentMaterialArray[j].Item.Id;
                            ProductionItemsDTO.SKUId = Indent.IndentDetailArray[i].IndentMaterialArray[j].SKU.Id;
                            // The serial number follows the position in the full material list,
                            // not in the filtered one. If the material at index 1 is skipped, the
                            // items are numbered 1 and 3.
                            ProductionItemsDTO.ProductionItemsSlNo = Convert.ToInt16(j + 1);
                            ProductionItemsDTO.ProductionItemsType = 0;
                            ProductionItemsDTO.UOMId = Indent.IndentDetailArray[i].IndentMaterialArray[j].Item.StockUOM.Id;
                            // Each item gets a fixed good quantity of 2 and zero rejected, rework,
                            // other and pack quantities, whatever the import row says.
                            ProductionItemsDTO.ProductionItemsGoodQuantity = 2;
                            ProductionItemsDTO.ProductionItemsRejectedQuantity = 0;
                            ProductionItemsDTO.ProductionItemsReworkQuantity = 0;
                            ProductionItemsDTO.ProductionItemsOtherQuantity = 0;
                            ProductionItemsDTO.AllotedHeaderObjectId = -1399999705;
                            ProductionItemsDTO.AllotedObjectId = -1399999648;
                            ProductionItemsDTO.ProductionItemsPackQuantity = 0;
                            ProductionItemsDTOList.Add(ProductionItemsDTO);
                        }
                    }
                    ProductionDetailDTO.ProductionItemsArray = ProductionItemsDTOList;

                    // Each detail gets a chain of exactly one process, one operation and one
                    // resource. All three carry the import's start and end dates and times.
                    List<ProductionProcessDTO> ProductionProcessDTOList = new List<ProductionProcessDTO>();
                    ProductionProcessDTO ProductionProcessDTO1 = new ProductionProcessDTO();
                    ProductionProcessDTO1.ProductionProcessSlNo = 1;
                    ProductionProcessDTO1.ProductionProcessStartDate = Convert.ToDateTime(ProductionImportDTO.StartDate);
                    ProductionProcessDTO1.ProductionProcessEndDate = Convert.ToDateTime(ProductionImportDTO.EndDate);
                    ProductionProcessDTO1.ProductionProcessCalStartTime = ProductionImportDTO.StartTime;
                    ProductionProcessDTO1.ProductionProcessCalEndTime = ProductionImportDTO.EndTime;
                    // The process comes from the indent header, while the operation id below comes
                    // from the import row.
                    ProductionProcessDTO1.ProcessId = Indent.Process.Id;
                    ProductionProcessDTO1.ProcessName = Indent.Process.Name;
                    List<ProductionOperationDTO> ProductionOperationDTOList = new List<ProductionOperationDTO>();
                    ProductionOperationDTO ProductionOperationDTO = new ProductionOperationDTO();
                    ProductionOperationDTO.ProductionOperationSlNo = 1;
                    ProductionOperationDTO.ProductionOperationStartDate = Convert.ToDateTime(ProductionImportDTO.StartDate);
                    ProductionOperationDTO.ProductionOperationEndDate = Convert.ToDateTime(ProductionImportDTO.EndDate);
                    ProductionOperationDTO.ProductionOperationCalStartTime = ProductionImportDTO.StartTime;
                    ProductionOperationDTO.ProductionOperationCalEndTime = ProductionImportDTO.EndTime;
                    ProductionOperationDTO.OperationId = ProductionImportDTO.OperationId;
                    List<ProductionResourceDTO> ProductionResourceDTOList = new List<ProductionResourceDTO>();
                    ProductionResourceDTO ProductionResourceDTO = new ProductionResourceDTO();
                    ProductionResourceDTO.ProductionResourceStartDate = Convert.ToDateTime(ProductionImportDTO.StartDate);
                    ProductionResourceDTO.ProductionResourceEndDate = Convert.ToDateTime(ProductionImportDTO.EndDate);
                    ProductionResourceDTO.ProductionResourceCalStartTime = ProductionImportDTO.StartTime;
                    ProductionResourceDTO.ProductionResourceCalEndTime = ProductionImportDTO.EndTime;
                    // The resource is recorded with zero duration and a quantity of 1. The
                    // resource type, employee, machine and resource ids are taken as given by the
                    // import.
                    ProductionResourceDTO.ProductionResourceDuration = 0;
                    ProductionResourceDTO.ProductionResourceSlNo = 1;
                    ProductionResourceDTO.UOMId = -1;
                    ProductionResourceDTO.ProductionResourceQuantity = 1;
                    ProductionResourceDTO.ResourceTypeId = ProductionImportDTO.ResourceTypeId;
                    ProductionResourceDTO.EmployeeId = ProductionImportDTO.EmployeeId;
                    ProductionResourceDTO.MachineId = ProductionImportDTO.MachineId;
                    ProductionResourceDTO.ResourceId = ProductionImportDTO.ResourceId;
                    ProductionResourceDTOList.Add(ProductionResourceDTO);
                    ProductionOperationDTO.ProductionResourceArray = ProductionResourceDTOList;
                    ProductionOperationDTOList.Add(ProductionOperationDTO);
                    ProductionProcessDTO1.ProductionOperationArray = ProductionOperationDTOList;
                    ProductionProcessDTOList.Add(ProductionProcessDTO1);
                    ProductionDetailDTO.ProductionProcessArray = ProductionProcessDTOList;
                    ProductionDetailDTOList.Add(ProductionDetailDTO);
                }
                ProductionDTO.ProductionDetailArray = ProductionDetailDTOList;
                // Ends the read-only session before saving; the save itself happens inside
                // SaveProductionFineTuned.
                GenericDALNewSession.Commit();
                string result = "";
                // With no caller session, the overload without a session is used. Otherwise the
                // caller's session is passed through, so the save becomes part of the caller's
                // unit of work.
                if (SameSession == null)
                {
                    result = SaveProductionFineTuned(ProductionDTO, LoginDTO);
                }
                else
                {
                    result = SaveProductionFineTuned(ProductionDTO, LoginDTO, SameSession);
                }
                return result; ;
            }
            catch (Exception ex)
            {
                // A failure inside SaveProductionFineTuned also lands here, after the read session
                // was already committed, and the rollback is still called on it.
                if (GenericDALNewSession != null)
                {
                    GenericDALNewSession.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericDALNewSession = null;
            }
        }
        #endregion

        /// <summary>
        /// After a production with rejections, spreads the rejected quantity over the indents on
        /// later routing steps of the same combined indent. Each share becomes a new work order,
        /// and the quantities of those indents are lowered by the same amount. Everything runs on
        /// the caller's GenericDal session, and nothing here commits or rolls back. Returns
        /// "Closed" on success.
        /// </summary>
        public string ProductionAutoCloseSameSession(ProductionAutoCloseDTO ProductionAutoCloseDTO, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL cf = new CommonFunctionFrameDAL();
            IIndentBLL BLL=new MMBLL.Indent.IndentBLL();
            try
            {

                // Fills #temp with posted indent detail rows from the same combined indent as
                // :indentid whose routing step comes after that indent's own step. Every row gets
                // the OU of the given indent and the id of the first transaction type of class
                // -1399999858 in the work OU and period, or -1 if there is none, because the outer
                // join is on 1 = 1. SLNO numbers the rows within each routing step, and later
                // queries use it as the order of distribution.
                string sql = @" IF OBJECT_ID('tempdb.dbo.#temp', 'U') IS NOT NULL   DROP TABLE #temp ;
 SELECT I.OUID AS OUId,
    podtl.INDENTID AS IndentId,
    Isnull(vv.BIZTRANSACTIONTYPEID, -1) AS BiztransactiontypeId,
    podtl.Planned,
    podtl.ROUTINGDETAILSLNO,
    row_number() over(Partition by podtl.ROUTINGDETAILSLNO order by I.Nature asc) SLNO
   into #temp
FROM TINDENT I
       LEFT OUTER JOIN(SELECT TOP(1) *
                        FROM MBIZTRANSACTIONTYPE
                        WHERE BIZTRANSACTIONCLASSID = -1399999858
                               AND OUid = :ouid
                               AND Periodid = :periodid)vv
         ON( 1 = 1 ),
       TPOSTEDINDENTDETAIL podtl
       CROSS aPPLY(SELECT (iNDENTiD) iNDENTiD,
                           ROUTINGDETAILSLNO
                    FROM   TPOSTEDINDENTDETAIL
                    WHERE  combineiNDENTID = podtl.combineiNDENTID
                     ) ZZ
WHERE  I.INDENTID = :indentid
       AND podtl.INDENTID = ZZ.iNDENTiD
       AND I.COMBINEINDENTID = podtl.COMBINEINDENTID
       AND podtl.ROUTINGDETAILSLNO > (SELECT ROUTINGDETAILSLNO
                                      FROM TPOSTEDINDENTDETAIL
                                      WHERE  INDENTID = :indentid)
";
                // The same names and values are used for all three queries. Only the last query
                // uses rejectedquantity.
                string[] par1 = new string[] { "ouid", "periodid", "indentid", "rejectedquantity"};
                object[] parval1 = new object[] {LoginDTO.WorkOUId,LoginDTO.WorkPeriodId,ProductionAutoCloseDTO.ProductionIndentId,ProductionAutoCloseDTO.RejectedQuantity
                 };
                sql = cf.ChangedByNamedParam(sql, par1, parval1);
                // #temp is a session temp table, so the next two queries only see it because they
                // run on this same session. The IF OBJECT_ID drop lets the method run more than
                // once on one session.
                GenericDal.ExceuteQuery(sql, LoginDTO);

                // Adds a running total of planned quantity within each routing step, in SLNO
                // order. For a step with rows planned 30, 40 and 10, RunningPlanned is 30, 70 and
                // 80.
                string sql1 = @" IF OBJECT_ID('tempdb.dbo.#final', 'U') IS NOT NULL   DROP TABLE #final ;
SELECT ouid,
indentid,
biztransactiontypeid,
a.planned,
a.routingdetailslno,
Isnull(b.runningplanned, 0) RunningPlanned
INTO   #final
FROM   #temp a
      OUTER apply(SELECT Sum(b.planned) RunningPlanned
                   FROM   #temp b
                   WHERE  a.routingdetailslno = b.routingdetailslno
                          AND b.slno <= a.slno)b
";
                sql1 = cf.ChangedByNamedParam(sql1, par1, parval1);
                GenericDal.ExceuteQuery(sql1, LoginDTO);
                // Gives each row its share of the rejected quantity R in SLNO order. The amount
                // before the row is RunningPlanned minus Planned. The first row of a step takes
                // the smaller of Planned and R. Later rows take R minus the smaller of R and the
                // earlier amount, capped at Planned. With R = 50 and rows planned 30, 40 and 10,
                // the shares are 30, 20 and 0.
                string sql2 = @"SELECT A.ouid as OUId,
      A.indentid as IndentId,
      A.biztransactiontypeid as BiztransactiontypeId,
      Isnull(VV.finalqty, 0) AS FinalRejectedQuantity
FROM   #temp A
OUTER apply(SELECT AA.routingdetailslno,
                         AA.indentid,
                         AA.runningplanned,
                         CASE
                           WHEN AA.runningplanned - A.planned <= 0 THEN
                             CASE
                               WHEN A.planned >=:rejectedquantity THEN :rejectedquantity
                               ELSE A.planned
                             END
                           ELSE
                             CASE
                               WHEN (:rejectedquantity - (CASE
                                                    WHEN AA.runningplanned -
                                                         A.planned >= :rejectedquantity
                                                  THEN
                                                    :rejectedquantity
                                                   ELSE (AA.runningplanned -
                                                          A.planned )
                                                  END ) ) > A.planned THEN
                               A.planned
                               ELSE(:rejectedquantity - (CASE
                                                    WHEN AA.runningplanned -
                                                         A.planned >= :rejectedquantity
                                                  THEN
                                                    :rejectedquantity
                                                    ELSE (AA.runningplanned -
                                                           A.planned )
                                                  END ) )
                             END
                         END FINALQTY
               FROM   #final AA
                 WHERE AA.routingdetailslno = A.routingdetailslno
                        AND aa.indentid = A.indentid)VV
WHERE  1 = 1
       AND a.routingdetailslno = vv.routingdetailslno
       AND a.indentid = vv.indentid
";
                sql2 = cf.ChangedByNamedParam(sql2, par1, parval1);
                // Each result row carries the OU, the indent to take the quantity from, the
                // transaction type chosen in #temp, and the computed share.
                List<ProductionClosingDTO> TempProductionClosingDTO = GenericDal.ExceuteSelectQuerySameSession<ProductionClosingDTO>(sql2, LoginDTO);
                List<IndentDTO> IndentDTOList = new List<IndentDTO>();

                // With no later-step rows, nothing is saved or updated, and the method still
                // returns "Closed".
                if (TempProductionClosingDTO.Count != 0)
                {
                    List<IndentDTO> IndentDTOList1 = new List<IndentDTO>();
                    for (int i = 0; i < TempProductionClosingDTO.Count; i++)
                    {
                        // The check is greater-or-equal, so rows whose share is 0 still get a work
                        // order and the updates below.
                        if (TempProductionClosingDTO[i].FinalRejectedQuantity >= 0)
                        {
                            IndentDTO IndentDTO = new IndentDTO();
                            // IndentId 0 and an empty number make this a new work order. The
                            // reference number holds the id of the indent the quantity comes from,
                            // as text.
                            IndentDTO.IndentId = 0;
                            IndentDTO.IndentIndentNumber = "";
                            // Formatting to yyyy-MM-dd and parsing back drops the time part of the
                            // production date. The same is done for the other dates below.
                            IndentDTO.IndentIndentDate = Convert.ToDateTime(ProductionAutoCloseDTO.ProductionDate.ToString("yyyy-MM-dd"));
                            IndentDTO.IndentReferenceNumber = TempProductionClosingDTO[i].IndentId.ToString();
                            IndentDTO.IndentReferenceDate = Convert.ToDateTime(ProductionAutoCloseDTO.ProductionDate.ToString("yyyy-MM-dd"));
                            // This is the transaction type found in #temp, so it is -1 when no
                            // type of that class exists for the OU and period.
                            IndentDTO.BizTransactionTypeId = TempProductionClosingDTO[i].BiztransactiontypeId;
                            IndentDTO.WorkCenterId = -1;
                            IndentDTO.PartyBranchId = -1;
                            IndentDTO.ProcessId = -1;
                            IndentDTO.OUId = LoginDTO.WorkOUId;
                            IndentDTO.PeriodId = LoginDTO.WorkPeriodId;
                            IndentDTO.IndentIndentType = 0;
                            IndentDTO.IndentReceivedOn = Convert.ToDateTime(ProductionAutoCloseDTO.ProductionDate.ToString("yyyy-MM-dd"));
                            IndentDTO.ReceivedbyId = -1;
                            IndentDTO.IndentRemarks = "";
                            IndentDTO.IndentChangeRemarks = "";
                            IndentDTO.IndentExpectedCompletionDate = Convert.ToDateTime(ProductionAutoCloseDTO.ProductionDate.ToString("yyyy-MM-dd"));
                            IndentDTO.IndentExpectedFirstDeliveryDate = Convert.ToDateTime(ProductionAutoCloseDTO.ProductionDate.ToString("yyyy-MM-dd"));
                            IndentDTO.IndentStatus = 4;
                            IndentDTO.IndentNature = 1;
                            IndentDTO.IndentAmendmentSlNo = 0;
                            IndentDTO.IsSingle = 0;
                            IndentDTO.IndentVersion = 0;
                            IndentDTO.IsProductionAutoCloseDuringRejection = 0;
                            // Reads the detail rows of the indent the quantity comes from. Each
                            // one is copied into the new work order.
                            string sql3 = @"select INDENTDETAILID as IndentDetailId,
ITEMID as ItemId,
SKUID as SKUId,
ROUTINGID as RoutingId
from
TINDENTDETAIL 
where 
INDENTID=:indentid
";
                            // Only indentid appears in this query; ouid and periodid are passed
                            // but not used by the text.
                            string[] par2 = new string[] { "ouid", "periodid", "indentid" };
                            object[] parval2 = new object[] {LoginDTO.WorkOUId,LoginDTO.WorkPeriodId,TempProductionClosingDTO[i].IndentId };
                            sql3 = cf.ChangedByNamedParam(sql3, par2, parval2);
                            List<IndentDetailDTO> IndentDetailDTOList= GenericDal.ExceuteSelectQuery<IndentDetailDTO>(sql3, LoginDTO);
                            List<IndentDetailDTO> IndentDetailDTOList1 = new List<IndentDetailDTO>();
                            for (int j = 0; j < IndentDetailDTOList.Count; j++)
                            {
                                IndentDetailDTO TempIndentDetailDTO = new IndentDetailDTO();
                                // The new detail points back to the source detail through both the
                                // document id and the allotted object id.
                                TempIndentDetailDTO.IndentDetailDocumentId = IndentDetailDTOList[j].IndentDetailId;
                                TempIndentDetailDTO.IndentDetailSlNo = Convert.ToInt16(j + 1);
                                TempIndentDetailDTO.MMDetailId = -1;
                                TempIndentDetailDTO.LinkTypeId = -1899997569;
                                TempIndentDetailDTO.ItemId = IndentDetailDTOList[j].ItemId;
                                TempIndentDetailDTO.SKUId = IndentDetailDTOList[j].SKUId;
                                TempIndentDetailDTO.RoutingId = IndentDetailDTOList[j].RoutingId;
                                // Each new detail is planned at the row's share. A share of 20
                                // gives a planned quantity of 20 on every copied detail of that
                                // indent.
                                TempIndentDetailDTO.IndentDetailPlannedQuantity = Convert.ToDouble(TempProductionClosingDTO[i].FinalRejectedQuantity);
                                TempIndentDetailDTO.IndentDetailRate = 0;
                                TempIndentDetailDTO.NestingPlanId = -1;
                                TempIndentDetailDTO.AllocationId = -1;
                                // The release date is today's date, not the production date used
                                // in the header.
                                TempIndentDetailDTO.IndentDetailReleaseDate = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd"));
                                TempIndentDetailDTO.IndentDetailReleaseStatus = 5;
                                TempIndentDetailDTO.IndentDetailRemarks = "";
                                TempIndentDetailDTO.AllotedObjectId = IndentDetailDTOList[j].IndentDetailId;
                                List<IndentMaterialDTO> IndentMaterialDTOList = new List<IndentMaterialDTO>();
                                // Reads the TypeOfData 0 materials of one source detail, as they
                                // appear in the pending allocation view. The allocation nature
                                // must match the selection type of the indent's transaction type.
                                // The view's object id becomes the allotted object id of the new
                                // material.
                                string sql4 = @"select distinct b.ITEMID as ItemId, 
b.SKUID as SKUId, 
b.INDENTDETAILID as IndentDetailId,
b.MATERIALREQUIREDPER as TempIndentMaterialMaterialRequiredPer,
a.OBJECTID as AllotedObjectId
from  
VPENDINGALLOCATIONdetail a,
TINDENTMATERIAL  b,
TINDENT c ,
MBIZTRANSACTIONTYPE d
where  1=1
and b.INDENTDETAILID=:indentdetailid   ----Detailid 
and b.TYPEOFDATA= 0--HardCode
and a.ALLOCATIONNATURE =d.SELECTIONTYPE
and a.objecttypeid =-1899997494  --IndentMaterial Entity Id 
and a.OBJECTHEADERID =c.INDENTID
and a.objectid =b.INDENTMATERIALID  
and c.BIZTRANSACTIONTYPEID=d.BIZTRANSACTIONTYPEID
";
                                // Only indentdetailid appears in this query; productionindentid is
                                // passed but not used by the text.
                                string[] par3 = new string[] { "indentdetailid", "productionindentid" };
                                object[] parval3 = new object[] {IndentDetailDTOList[j].IndentDetailId, ProductionAutoCloseDTO.ProductionIndentId
                 };
                                sql4 = cf.ChangedByNamedParam(sql4, par3, parval3);
                                List<IndentMaterialDTO> IndentMaterialDTOList1 = GenericDal.ExceuteSelectQuery<IndentMaterialDTO>(sql4, LoginDTO);
                                for (int k = 0; k < IndentMaterialDTOList1.Count; k++)
                                {
                                    IndentMaterialDTO TempIndentMaterialDTO = new IndentMaterialDTO();
                                    TempIndentMaterialDTO.IndentMaterialSlNo = Convert.ToInt16(k + 1);
                                    TempIndentMaterialDTO.ProcessId = -1;
                                    TempIndentMaterialDTO.IndentMaterialLevel = 0;
                                    TempIndentMaterialDTO.ProcessForItemId = IndentMaterialDTOList1[k].ItemId;
                                    // Every quantity of the new material is the share times the
                                    // material required per unit. A share of 20 with 2.5 per unit
                                    // gives 50 for the process-for, required, total, net and final
                                    // quantities.
                                    TempIndentMaterialDTO.IndentMaterialProcessForQty = Convert.ToDouble(TempProductionClosingDTO[i].FinalRejectedQuantity) * Convert.ToDouble(IndentMaterialDTOList1[k].TempIndentMaterialMaterialRequiredPer);
                                    TempIndentMaterialDTO.IndentMaterialMaterialSlNo = Convert.ToInt16(k + 1);
                                    TempIndentMaterialDTO.ItemId = IndentMaterialDTOList1[k].ItemId;
                                    TempIndentMaterialDTO.IndentMaterialType = 0;
                                    TempIndentMaterialDTO.SKUId = IndentMaterialDTOList1[k].SKUId;
                                    TempIndentMaterialDTO.IndentMaterialRequiredQuantity = Convert.ToDouble(TempProductionClosingDTO[i].FinalRejectedQuantity) * Convert.ToDouble(IndentMaterialDTOList1[k].TempIndentMaterialMaterialRequiredPer);
                                    TempIndentMaterialDTO.IndentMaterialMaterialRequiredPer = Convert.ToDouble(IndentMaterialDTOList1[k].TempIndentMaterialMaterialRequiredPer);
                                    TempIndentMaterialDTO.IndentMaterialTotalQuantity = Convert.ToDouble(TempProductionClosingDTO[i].FinalRejectedQuantity) * Convert.ToDouble(IndentMaterialDTOList1[k].TempIndentMaterialMaterialRequiredPer);
                                    TempIndentMaterialDTO.IndentMaterialWastePercentage = 0;
                                    TempIndentMaterialDTO.IndentMaterialNetQuantity = Convert.ToDouble(TempProductionClosingDTO[i].FinalRejectedQuantity) * Convert.ToDouble(IndentMaterialDTOList1[k].TempIndentMaterialMaterialRequiredPer);
                                    TempIndentMaterialDTO.UOMId = -1;
                                    TempIndentMaterialDTO.IndentMaterialRemarks = "";
                                    TempIndentMaterialDTO.IndentMaterialAdjustQuantity = 0;
                                    TempIndentMaterialDTO.IndentMaterialFinalQuantity = Convert.ToDouble(TempProductionClosingDTO[i].FinalRejectedQuantity) * Convert.ToDouble(IndentMaterialDTOList1[k].TempIndentMaterialMaterialRequiredPer);
                                    // Links the new material to the allocation object found in the
                                    // pending allocation view.
                                    TempIndentMaterialDTO.AllotedObjectId = IndentMaterialDTOList1[k].AllotedObjectId;
                                    TempIndentMaterialDTO.IndentDetailId = IndentMaterialDTOList1[k].IndentDetailId;
                                    IndentMaterialDTOList.Add(TempIndentMaterialDTO);
                                }

                                TempIndentDetailDTO.IndentMaterialArray = IndentMaterialDTOList;
                                IndentDetailDTOList1.Add(TempIndentDetailDTO);
                            }
                            IndentDTO.IndentDetailArray = IndentDetailDTOList1;
                            IndentDTOList.Add(IndentDTO);
                        }
                    }
                    string temp=cf.SerializeJosn(IndentDTOList);
                    // All new work orders are saved in one call on the caller's session. The call
                    // still happens when every row was filtered out and the list is empty.
                    BLL.SaveWorkOrder(IndentDTOList, LoginDTO, GenericDal, false);
                    // Sends the pending writes from SaveWorkOrder before the direct UPDATE
                    // statements run on the same session.
                    GenericDal.SessionFlush();
                    // Uses the same filter as the first pass, so exactly the indents that got a
                    // work order have their quantities lowered.
                    for (int i = 0; i < TempProductionClosingDTO.Count; i++)
                    {
                        if (TempProductionClosingDTO[i].FinalRejectedQuantity >= 0)
                        {
                            // Sets each material quantity to the detail's current planned quantity
                            // minus the share, times the required-per value. Planned 100, share 20
                            // and 2 per unit gives 160.
                            string query1 = @"UPDATE 
TINDENTMATERIAL 
SET
REQUIREDQUANTITY=(TINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*TINDENTMATERIAL.MATERIALREQUIREDPER,
FINALQUANTITY=(TINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*TINDENTMATERIAL.MATERIALREQUIREDPER,
NETQUANTITY=(TINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*TINDENTMATERIAL.MATERIALREQUIREDPER,
PROCESSFORQTY=(TINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*TINDENTMATERIAL.MATERIALREQUIREDPER,
TOTALQUANTITY=(TINDENTDETAIL.PLANNEDQUANTITY-:rejectedquantity)*TINDENTMATERIAL.MATERIALREQUIREDPER
FROM 
TINDENTDETAIL 
WHERE TINDENTMATERIAL.INDENTDETAILID=TINDENTDETAIL.INDENTDETAILID
AND TINDENTDETAIL.INDENTID=:indentid
";
                            // The values are put into the text by string replacement rather than
                            // through ChangedByNamedParam.
                            query1 = query1.Replace(":indentid", TempProductionClosingDTO[i].IndentId.ToString());
                            query1 = query1.Replace(":rejectedquantity", TempProductionClosingDTO[i].FinalRejectedQuantity.ToString());
                            GenericDal.ExceuteUpdateQuery(query1, LoginDTO);
                            // This must run after the material update, since that update reads
                            // PLANNEDQUANTITY before it is reduced. In the other order the share
                            // would be taken off twice in the material quantities. Planned 100
                            // with share 20 becomes 80.
                            query1 = @"UPDATE TINDENTDETAIL SET PLANNEDQUANTITY=PLANNEDQUANTITY-:rejectedquantity WHERE INDENTID=:indentid
";
                            query1 = query1.Replace(":indentid", TempProductionClosingDTO[i].IndentId.ToString());
                            query1 = query1.Replace(":rejectedquantity", TempProductionClosingDTO[i].FinalRejectedQuantity.ToString());
                            GenericDal.ExceuteUpdateQuery(query1, LoginDTO);
                        }
                    }
                }

                // Returned whether or not any work order was created.
                return "Closed";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clears the helper and indent BLL references; the session stays open and belongs
                // to the caller.
                cf = null;
                BLL = null;
            }
        }

    }

}

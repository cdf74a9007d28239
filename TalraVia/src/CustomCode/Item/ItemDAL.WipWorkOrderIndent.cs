/*
 * Turns a routing version's remaining stages into indent DTOs for a work-in-progress work order.
 * BOMIndentWipWorkOrder opens one lazy-loading session and reads the stage rows from the given
 * routing detail onward. It then finds the routing item's BOM, using either the caller's
 * DefaultBomId or the item's own default BOM. For each stage row after the first, it explodes that
 * BOM filtered by the stage and maps the exploded item lines, plus the previous stage's output,
 * into material rows scaled by Quantity, each carrying stock read from the store of the stage's
 * transaction type. Every query and load shares that session, which is committed once after all
 * stages are built, or rolled back on any exception before the exception is rethrown; WODate takes
 * stage rows and a quantity and returns the current local time.
 */
#region Import

#region CSharp

using System;
using System.Collections;
using System.Collections.Generic;

#endregion // CSharp

using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using UtilityDAL = Evrenia.FrameworkDAL;

using TalraVia.DTO.Item;
using TalraVia.DTO.BOM;
using TalraVia.DTO.Indent;
using TalraVia.CustomCode.BOM;
using TalraVia.CustomCode.Item;
using TalraVia.CustomCode.Indent;
using TalraVia.DTO.MRP;
using TalraVia.Poco;


using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

using TalraVia.Poco;
using TalraVia.DTO.Item;
using TalraVia.DTO.ItemCategory;

#endregion // UI


namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL : IItemDAL
    {
       
        /// <summary>
        /// Needs a real RoutingDetailId. Stage rows run from that detail's Id upward within the
        /// routing version, so detail Ids set the cut-off and SlNo sets the order. Returns an empty
        /// list when no BOM matches or only one stage row is found. Otherwise it returns one
        /// IndentDTO per stage row after the first, each holding a single detail line with its
        /// material rows.
        /// </summary>
        public List<IndentDTO> BOMIndentWipWorkOrder(int RoutingVersionId, int RoutingDetailId, int SKUId, double Quantity, int inhousebiztype, int subconbiztype, int DefaultBomId, LoginDTO LoginDTO)
        {
            // Declared outside the try so the catch can roll back the session it holds. It is
            // still null when the failure comes before the session exists, as with the
            // RoutingDetailId check, and the rollback is then skipped.
            IGenericLazyLoadingFrameDAL GenericLazyLoading = null;
            // Used only to substitute named parameters into query text before each query runs.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL objComFn = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // Both 0 and -1 are rejected before any session is opened, so this exception
                // reaches the catch with a null session.
                if (RoutingDetailId == 0 || RoutingDetailId == -1)
                {
                    throw new MethodNotAllowedException("RoutingDetailId must be there..");
                }
                // Filled in stage order and returned as-is after the commit.
                List<IndentDTO> IndentDTOList = new List<IndentDTO>();
                // Stage rows in SlNo order. Row 0 supplies the item for the BOM lookup, and each
                // later row yields one indent whose extra input is the output of the row before
                // it.
                List<ItemRoutingDTO> ItemRoutingDTOs = new List<ItemRoutingDTO>();
                string strQry = " ";
                GenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                #region Routing Version Stages

                // Joins each detail row of the version to its routing, process, party branch, work
                // center, output item, output SKU and the output item's stock UOM. Because these
                // are inner joins, a detail row lacking any of them is dropped. Rows with
                // LocationType 3 are excluded. The >= test on the detail Id returns the requested
                // detail and every higher-numbered detail of the version, sorted by SlNo. For
                // example, details 40, 41 and 42 with RoutingDetailId 41 yield 41 and 42.
                strQry = "Select   \r\n                routing.Id as RoutingId, routing.Name as RoutingName ,routing.ProductType as ProductType ,\r\n                routing.Item.Id as ItemId,item.Code as ItemCode,item.Name as ItemName ,\r\n                rouverdetail.Stage as Stage,rouverdetail.Step as Step,\r\n                rouverdetail.Process.Id as ProcessId, process.Name as ProcessName,\r\n                rouverdetail.PartyBranch.Id as PartyBranchId,partybranch.Name as PartyBranchName,\r\n                rouverdetail.StandaredRate as StandaredRate,rouverdetail.LocationType as LocationType,\r\n                rouverdetail.WorkCenter.Id as WorkCenterId,workcenter.Name as WorkCenterName,\r\n                outputitem.StockUOM.Id as UOMId, uom.Name as UOMName,\r\n                rouverdetail.OutputItem.Id as OutputItemId, outputitem.Code as OutputItemCode,outputitem.Name as OutputItemName,\r\n                rouverdetail.OutputSKU.Id as OutputSKUId, outputsku.Code as OutputSKUCode,outputsku.Name as OutputSKUName,rouverdetail.Id as RoutingDetailId,rouverdetail.ManufacturingLeadTime as ManufacturingLeadTime, rouverdetail.LeadTimeUOM as LeadTimeUOM\r\n\r\n            from  Routing  routing ,RoutingVersion routingversion,RoutingVersionDetail rouverdetail,Process process,PartyBranch partybranch,WorkCenter workcenter,UOM uom,Item item,Item outputitem,SKU outputsku\r\n            where \r\n                routingversion.Routing.Id =routing.Id \r\n                and rouverdetail.RoutingVersion.Id =routingversion.Id \r\n                and rouverdetail.Process.Id =process.Id \r\n                and rouverdetail.PartyBranch.Id =partybranch.Id  \r\n                and rouverdetail.WorkCenter.Id =workcenter.Id  \r\n\r\n                and routing.Item.Id =item.Id \r\n                    and outputitem.StockUOM.Id =uom.Id \r\n                and rouverdetail.OutputItem.Id =outputitem.Id \r\n                and rouverdetail.OutputSKU.Id =outputsku.Id \r\n                and routingversion.Id =:routingversionid\r\n                and rouverdetail.Id>=:rouverdetailid\r\n                and rouverdetail.LocationType<>3\r\n                order by rouverdetail.SlNo  \r\n";
                string[] paramName = { "routingversionid", "rouverdetailid" };
                object[] paramValue = { RoutingVersionId, RoutingDetailId };
                // The names array and the values array are passed in matching order, so a new
                // placeholder needs an entry at the same index in both.
                strQry = objComFn.ChangedByNamedParam(strQry, paramName, paramValue);

                // The projected fields are returned as ItemRoutingDTO rows.
                ItemRoutingDTOs = GenericLazyLoading.GetDistinctFieldsFromEachTableQuery<ItemRoutingDTO>(strQry, LoginDTO);
                // An empty result raises NotFoundException, for example when the detail Id belongs
                // to another version or the version has no rows from that Id on. The catch then
                // rolls back and rethrows.
                if (ItemRoutingDTOs.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0143);
                }

                #region Gets Bom By Routin stage Orders

                string strqry = "";

                if (DefaultBomId != -1)
                {
                    strqry = "select distinct(b.PRODUCTIONSTAGE) from MBOM a, MBOMDETAIL b where a.BOMID =b.BOMID and  a.PRODUCTIONITEMID  =:itemid and a.STATUS=1 and a.TODATE ='9999-12-31' and b.BOMLEVEL =0\r\n";
                    strqry = strqry + " and  a.DEFAULTBOMID=" + DefaultBomId.ToString();
                }
                else
                {
                    strqry = "select distinct(b.PRODUCTIONSTAGE) from MBOM a, MBOMDETAIL b where a.BOMID =b.BOMID and  a.PRODUCTIONITEMID  =:itemid and a.STATUS=1 and a.TODATE ='9999-12-31' and b.BOMLEVEL =0\r\n";
                }
                string[] paramName1 = { "itemid" };
                object[] paramValue1 = { ItemRoutingDTOs[0].ItemId };
                strqry = objComFn.ChangedByNamedParam(strqry, paramName1, paramValue1);

                IList bomprostages = GenericLazyLoading.ExceuteSelectQuery(strqry, LoginDTO);

                if (bomprostages.Count != 0)
                {
                    for (int ilst = 0; ilst < bomprostages.Count; ilst++)
                    {
                        int stagefound = 1;
                        for (int h = 0; h < ItemRoutingDTOs.Count; h++)
                        {
                            string bomstages = Convert.ToString(bomprostages[ilst]);
                            if (bomstages.Trim() == ItemRoutingDTOs[h].Stage.Trim())
                            {
                                stagefound = 0;
                                break;
                            }
                        }
                        if (stagefound == 1)
                        {
                        }

                    }
                }
                #endregion

                #endregion

                #region after bom

                #region Bom Header

                #region Bom Query

                string strBomQry = "";

                // Both branches build the same query and differ only in where the default BOM id
                // comes from: the caller's DefaultBomId, or, when the caller passes -1, the
                // routing item's own DefaultBOM.
                if (DefaultBomId != -1)
                {
                    strBomQry = "select" +
                           " bom" +
                           " from" +
                           " BOM bom" +
                           " where 1=1 and bom.BOMProductionItem.Id=:itemid" +
                           " and bom.DefaultBOM.Id=:defaultbomid and bom.ToDate='9999-12-31 00:00:00.000'";
                    string[] paramName2 = { "itemid", "defaultbomid" };
                    // Every stage row shares one routing, so row 0's ItemId is the routing's item
                    // and the same value appears on all rows.
                    object[] paramValue2 = { ItemRoutingDTOs[0].ItemId, DefaultBomId };
                    strBomQry = objComFn.ChangedByNamedParam(strBomQry, paramName2, paramValue2);
                }
                else
                {
                    // Loads the routing's item only to read its DefaultBOM. If the item has no
                    // DefaultBOM, the .Id access below throws, and the catch rolls back and
                    // rethrows.
                    TalraVia.Poco.Item Item = GenericLazyLoading.Get<TalraVia.Poco.Item>(ItemRoutingDTOs[0].ItemId, LoginDTO);

                    strBomQry = "select" +
                           " bom" +
                           " from" +
                           " BOM bom" +
                           " where 1=1 and bom.BOMProductionItem.Id=:itemid" +
                           " and bom.DefaultBOM.Id=:defaultbomid and bom.ToDate='9999-12-31 00:00:00.000'";
                    string[] paramName3 = { "itemid", "defaultbomid" };
                    object[] paramValue3 = { ItemRoutingDTOs[0].ItemId, Item.DefaultBOM.Id };
                    strBomQry = objComFn.ChangedByNamedParam(strBomQry, paramName3, paramValue3);
                }

                #endregion
              
                // Only the last BOM in this list is used below, both as the explosion filter and
                // as each detail line's BomId. The query has no order by, so which BOM is last
                // follows the order the query returns.
                IList<TalraVia.Poco.BOM> BOM = GenericLazyLoading.GetGenericCriteriaLoadQuery<TalraVia.Poco.BOM>(strBomQry, LoginDTO);

                #endregion

                #region After Receipting Next Stage

                //for process
                if (BOM.Count > 0)
                {
                // With no matching BOM, or with a single stage row, nothing is built and the
                // commit below returns an empty list.
                if (ItemRoutingDTOs.Count > 1)
                {
                    // Starts at 1 because each stage's indent takes the previous stage's output as
                    // an extra input, read from row i - 1. With three stage rows, rows 1 and 2
                    // each produce one indent.
                    for (int i = 1; i < ItemRoutingDTOs.Count; i++)
                    {
                        // Criteria objects are created fresh for each stage, so one stage's
                        // filters never carry into the next stage's explosion.
                        List<AttributesCriteriaDTO> AttributeCriteriaList = new List<AttributesCriteriaDTO>();
                        List<SectionCriteriaDTO> SecCrit = new List<SectionCriteriaDTO>();
                        CriteriaDTO Criteria = new CriteriaDTO();

                        AttributesCriteriaDTO attribute = new AttributesCriteriaDTO();

                        //Item
                        attribute = new AttributesCriteriaDTO();
                        attribute.FieldName = "ItemId";
                        attribute.OperationType = CriteriaDTO.OperationType.EQ;
                        // The routing item id, the same on every row, not the stage's output item.
                        attribute.FieldValue = ItemRoutingDTOs[i].ItemId;
                        attribute.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributeCriteriaList.Add(attribute);

                        //Quantity
                        attribute = new AttributesCriteriaDTO();
                        attribute.FieldName = "QuantityForBom";
                        attribute.OperationType = CriteriaDTO.OperationType.EQ;
                        attribute.FieldValue = Quantity;
                        attribute.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributeCriteriaList.Add(attribute);

                        //Version
                        attribute = new AttributesCriteriaDTO();
                        attribute.FieldName = "VersionName";
                        attribute.OperationType = CriteriaDTO.OperationType.EQ;
                        // VersionName and BOMId both come from the last BOM, so the explosion is
                        // tied to that single BOM.
                        attribute.FieldValue = BOM[BOM.Count - 1].VersionName;
                        attribute.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributeCriteriaList.Add(attribute);

                        //In BOM ID
                        attribute = new AttributesCriteriaDTO();
                        attribute.FieldName = "BOMId";
                        attribute.OperationType = CriteriaDTO.OperationType.EQ;
                        attribute.FieldValue = BOM[BOM.Count - 1].Id;
                        attribute.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributeCriteriaList.Add(attribute);

                        //for Normal BOM
                        attribute = new AttributesCriteriaDTO();
                        attribute.FieldName = "BOMType";
                        attribute.OperationType = CriteriaDTO.OperationType.EQ;
                        attribute.FieldValue = 5;
                        attribute.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributeCriteriaList.Add(attribute);

                        //im Production Stage
                        attribute = new AttributesCriteriaDTO();
                        attribute.FieldName = "ProductionStage";
                        attribute.OperationType = CriteriaDTO.OperationType.EQ;
                        // Unlike the numeric filters, the stage value is wrapped in single quotes
                        // here, so it reaches the criteria as a quoted literal.
                        attribute.FieldValue = "'" + ItemRoutingDTOs[i].Stage + "'";
                        attribute.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        AttributeCriteriaList.Add(attribute);

                        // All six attributes sit in one section joined with AND, so an exploded
                        // line has to match every filter at once.
                        SectionCriteriaDTO sec = new SectionCriteriaDTO();
                        sec.AttributesCriteriaList = AttributeCriteriaList;
                        sec.OperationType = CriteriaDTO.SectionOperationType.AND;
                        SecCrit.Add(sec);

                        Criteria.SectionCriteriaList = SecCrit;

                        IBOMDAL Obj = new BOMDAL();
                        // Returns the exploded BOM lines for this stage. An empty result does not
                        // stop the stage: its indent then holds only the previous stage's output
                        // row.
                        List<BOMItemDetailDTO> Lstbomdetaildto =
                            Obj.GetBOMExplosionTree(-1, -1, Criteria, LoginDTO, false);


                        #region Convert to indent
                        if (i == 0)
                        {
                            if (Lstbomdetaildto.Count == 0)
                            {
                                throw new NotFoundException(ExceptionMessages.UNID0144);
                            }

                            #region IndentDTO

                            IndentDTO IndentDTO = new IndentDTO();
                            if (ItemRoutingDTOs[i].LocationType == 0)
                            {
                                IndentDTO.BizTransactionTypeId = inhousebiztype;
                                IndentDTO.IndentNature = 1;
                            }
                            if (ItemRoutingDTOs[i].LocationType == 1 || ItemRoutingDTOs[i].LocationType == 2)
                            {
                                IndentDTO.BizTransactionTypeId = subconbiztype;
                                IndentDTO.IndentNature = 2;
                            }
                            int StoreId = -1;


                            Evrenia.AdminDAL.Poco.BIZTransactionType BIZTransactionType =
                                    GenericLazyLoading.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(IndentDTO.BizTransactionTypeId, LoginDTO);
                            StoreId = BIZTransactionType.Store.Id;
                            IndentDTO.OUId = LoginDTO.WorkOUId;
                            IndentDTO.ChangeReasonId = -1;
                            IndentDTO.IndentExpectedCompletionDate = DateTime.UtcNow;
                            IndentDTO.IndentExpectedFirstDeliveryDate = DateTime.UtcNow;
                            IndentDTO.IndentIndentDate = DateTime.UtcNow;
                            IndentDTO.IndentIndentType = 0;
                            IndentDTO.IndentReferenceDate = DateTime.UtcNow;
                            IndentDTO.IndentReferenceNumber = "";
                            IndentDTO.IndentVersion = 1;
                            IndentDTO.PartyBranchId = ItemRoutingDTOs[i].PartyBranchId;
                            IndentDTO.PeriodId = LoginDTO.WorkPeriodId;
                            IndentDTO.ProcessId = ItemRoutingDTOs[i].ProcessId;
                            TalraVia.Poco.WorkCenter WorkCenter = GenericLazyLoading.Get<TalraVia.Poco.WorkCenter>(ItemRoutingDTOs[i].WorkCenterId, LoginDTO);
                            IndentDTO.ReceivedbyId = WorkCenter.Incharge.Id;
                            IndentDTO.WorkCenterId = ItemRoutingDTOs[i].WorkCenterId;
                            #endregion

                            #region IndentDetailDTO

                            IndentDetailDTO indentdetailDTO = new IndentDetailDTO();

                            indentdetailDTO.IndentDetailSlNo = 1;
                            indentdetailDTO.MMDetailId = -1;
                            indentdetailDTO.LinkTypeId = -1899997952;
                            indentdetailDTO.ItemId = ItemRoutingDTOs[i].OutputItemId;
                            indentdetailDTO.SKUId = ItemRoutingDTOs[i].OutputSKUId;
                            indentdetailDTO.RoutingId = ItemRoutingDTOs[i].RoutingId;
                            indentdetailDTO.IndentDetailPlannedQuantity = Quantity;
                            indentdetailDTO.IndentDetailRate = ItemRoutingDTOs[i].StandaredRate;
                            indentdetailDTO.NestingPlanId = -1;
                            indentdetailDTO.RoutingDetailId = ItemRoutingDTOs[i].RoutingDetailId;
                            indentdetailDTO.BomId =BOM[BOM.Count - 1].Id;

                            #endregion

                            #region IndentMaterialDTO

                            List<IndentMaterialDTO> lstindentmaterialDTO = new List<IndentMaterialDTO>();


                            if (Lstbomdetaildto.Count > 0)
                            {
                                for (int k = 0; k < Lstbomdetaildto.Count; k++)
                                {
                                    if (Lstbomdetaildto[k].ChildItemOrTemplate == "I")
                                    {
                                        IndentMaterialDTO indentmaterialDTO_ = new IndentMaterialDTO();

                                        int uomdecimalvalue = Lstbomdetaildto[k].UomNoOfDecimal;

                                        indentmaterialDTO_.IndentMaterialMaterialRequiredPer = Math.Round(Convert.ToDouble(Lstbomdetaildto[k].TotalFinalQuantity / Lstbomdetaildto[k].BomHeadQuantity), uomdecimalvalue);

                                        if (uomdecimalvalue == 0)
                                        {
                                            // For whole-number UOMs the unrounded scaled quantity
                                            // is passed through Ceiling, so a fraction is rounded
                                            // up. For example, 7.3 becomes 8.
                                            indentmaterialDTO_.IndentMaterialRequiredQuantity = Convert.ToDouble(Lstbomdetaildto[k].TotalFinalQuantity * Convert.ToDecimal(Quantity) / Lstbomdetaildto[k].BomHeadQuantity);
                                            indentmaterialDTO_.IndentMaterialRequiredQuantity = System.Math.Ceiling(indentmaterialDTO_.IndentMaterialRequiredQuantity);

                                        }
                                        else
                                        {
                                            indentmaterialDTO_.IndentMaterialRequiredQuantity = Math.Round(Convert.ToDouble(Lstbomdetaildto[k].TotalFinalQuantity * Convert.ToDecimal(Quantity) / Lstbomdetaildto[k].BomHeadQuantity), uomdecimalvalue);
                                        }

                                        indentmaterialDTO_.IndentMaterialSlNo = Convert.ToInt16(k + 1);

                                        indentmaterialDTO_.IndentMaterialAdjustQuantity = Convert.ToDouble(Lstbomdetaildto[k].AdjustQuantity) * Quantity;
                                        indentmaterialDTO_.IndentMaterialFinalQuantity = indentmaterialDTO_.IndentMaterialRequiredQuantity;
                                        indentmaterialDTO_.IndentMaterialLevel = Convert.ToByte(Lstbomdetaildto[k].Level);
                                        indentmaterialDTO_.IndentMaterialMaterialSlNo = 1;
                                        if (uomdecimalvalue == 0)
                                        {
                                            indentmaterialDTO_.IndentMaterialNetQuantity = indentmaterialDTO_.IndentMaterialRequiredQuantity;
                                            indentmaterialDTO_.IndentMaterialProcessForQty = Quantity;
                                            indentmaterialDTO_.IndentMaterialTotalQuantity = indentmaterialDTO_.IndentMaterialRequiredQuantity;

                                        }
                                        else
                                        {
                                            indentmaterialDTO_.IndentMaterialNetQuantity = Math.Round(Math.Round(Convert.ToDouble(Lstbomdetaildto[k].NetQuantity), uomdecimalvalue) * Quantity, uomdecimalvalue);
                                            indentmaterialDTO_.IndentMaterialProcessForQty = Quantity;
                                            indentmaterialDTO_.IndentMaterialTotalQuantity = Math.Round(Math.Round(Convert.ToDouble(Lstbomdetaildto[k].Quantity), uomdecimalvalue) * Quantity, uomdecimalvalue);
                                        }
                                        if (Lstbomdetaildto[k].IOTypeName.ToLower() == "output")
                                        {
                                            indentmaterialDTO_.IndentMaterialType = 1;
                                        }
                                        else if (Lstbomdetaildto[k].IOTypeName.ToLower() == "input")
                                        {
                                            indentmaterialDTO_.IndentMaterialType = 0;
                                        }
                                        else if (Lstbomdetaildto[k].IOTypeName.ToLower() == "waste")
                                        {
                                            indentmaterialDTO_.IndentMaterialType = 1;
                                        }
                                        else
                                        {
                                            indentmaterialDTO_.IndentMaterialType = 0;
                                        }


                                        indentmaterialDTO_.IndentMaterialWastePercentage = 0;
                                        indentmaterialDTO_.ItemId = Lstbomdetaildto[k].ItemId;
                                        indentmaterialDTO_.ProcessForItemId = ItemRoutingDTOs[i].ItemId;
                                        indentmaterialDTO_.ProcessId = ItemRoutingDTOs[i].ProcessId;
                                        indentmaterialDTO_.SKUId = Lstbomdetaildto[k].SKUId;
                                        indentmaterialDTO_.UOMId = Lstbomdetaildto[k].UOMId;
                                        IList StockQty = GenericLazyLoading.ExceuteSelectQuery("SELECT QUANTITY FROM TSTOCKPOSITION where OUID =" + IndentDTO.OUId.ToString() + " and SKUID =" + indentmaterialDTO_.SKUId.ToString() + " and ITEMID = " + indentmaterialDTO_.ItemId.ToString() + " and STOREID = " + StoreId.ToString() + "", LoginDTO);
                                        if (StockQty.Count > 0)
                                        {
                                            indentmaterialDTO_.IndentMaterialStockQuantity = Convert.ToDouble(StockQty[0]);
                                        }

                                        lstindentmaterialDTO.Add(indentmaterialDTO_);

                                    }

                                }
                            }

                            if (lstindentmaterialDTO.Count == 0)
                            {
                                throw new NotFoundException(ExceptionMessages.UNID0145);
                            }

                            for (int k = 0; k < lstindentmaterialDTO.Count; k++)
                            {
                                lstindentmaterialDTO[k].IndentMaterialSlNo = Convert.ToInt16(k + 1);
                                indentdetailDTO.IndentMaterialArray.Add(lstindentmaterialDTO[k]);
                            }

                            IndentDTO.IndentDetailArray.Add(indentdetailDTO);

                            IndentDTOList.Add(IndentDTO);
                            #endregion
                        }
                        else
                        {

                            #region IndentDTO

                            IndentDTO IndentDTO = new IndentDTO();

                            // LocationType 0 takes inhousebiztype with IndentNature 1. Types 1 and
                            // 2 take subconbiztype with IndentNature 2. Any other value leaves
                            // both at their defaults, and the transaction type load below uses
                            // that default id.
                            if (ItemRoutingDTOs[i].LocationType == 0)
                            {
                                IndentDTO.BizTransactionTypeId = inhousebiztype;
                                IndentDTO.IndentNature = 1;
                            }
                            if (ItemRoutingDTOs[i].LocationType == 1 || ItemRoutingDTOs[i].LocationType == 2)
                            {
                                IndentDTO.BizTransactionTypeId = subconbiztype;
                                IndentDTO.IndentNature = 2;
                            }
                            int StoreId = -1;

                            // The transaction type's store decides which store's stock is read for
                            // every material row of this indent, including the previous-output
                            // row.
                            Evrenia.AdminDAL.Poco.BIZTransactionType BIZTransactionType =
                                    GenericLazyLoading.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(IndentDTO.BizTransactionTypeId, LoginDTO);
                            StoreId = BIZTransactionType.Store.Id;
                            // OUId and PeriodId come from the login, not the routing, so all
                            // indents in the list share them.
                            IndentDTO.OUId = LoginDTO.WorkOUId;
                            IndentDTO.ChangeReasonId = -1;
                            // Each DateTime.UtcNow is read separately, so these four dates can
                            // differ by a few ticks.
                            IndentDTO.IndentExpectedCompletionDate = DateTime.UtcNow;
                            IndentDTO.IndentExpectedFirstDeliveryDate = DateTime.UtcNow;
                            IndentDTO.IndentIndentDate = DateTime.UtcNow;
                            IndentDTO.IndentIndentType = 0;
                            IndentDTO.IndentReferenceDate = DateTime.UtcNow;
                            IndentDTO.IndentReferenceNumber = "";
                            IndentDTO.IndentVersion = 1;
                            IndentDTO.PartyBranchId = ItemRoutingDTOs[i].PartyBranchId;
                            IndentDTO.PeriodId = LoginDTO.WorkPeriodId;
                            IndentDTO.ProcessId = ItemRoutingDTOs[i].ProcessId;
                            // ReceivedbyId is the Incharge of the stage's work center. A work
                            // center without one makes the .Id access throw, and the catch then
                            // rolls back.
                            TalraVia.Poco.WorkCenter WorkCenter = GenericLazyLoading.Get<TalraVia.Poco.WorkCenter>(ItemRoutingDTOs[i].WorkCenterId, LoginDTO);
                            IndentDTO.ReceivedbyId = WorkCenter.Incharge.Id;
                            IndentDTO.WorkCenterId = ItemRoutingDTOs[i].WorkCenterId;
                            #endregion

                            #region IndentDetailDTO

                            // One detail line per indent, always SlNo 1. It is for the stage's
                            // output item and SKU at the full Quantity, priced at the stage's
                            // StandaredRate and tied to the last BOM.
                            IndentDetailDTO indentdetailDTO = new IndentDetailDTO();

                            indentdetailDTO.IndentDetailSlNo = 1;
                            indentdetailDTO.MMDetailId = -1;
                            indentdetailDTO.LinkTypeId = -1899997952;
                            indentdetailDTO.ItemId = ItemRoutingDTOs[i].OutputItemId;
                            indentdetailDTO.SKUId = ItemRoutingDTOs[i].OutputSKUId;
                            indentdetailDTO.RoutingId = ItemRoutingDTOs[i].RoutingId;
                            indentdetailDTO.IndentDetailPlannedQuantity = Quantity;
                            indentdetailDTO.IndentDetailRate = ItemRoutingDTOs[i].StandaredRate;
                            indentdetailDTO.NestingPlanId = -1;
                            indentdetailDTO.RoutingDetailId = ItemRoutingDTOs[i].RoutingDetailId;
                            indentdetailDTO.BomId = BOM[BOM.Count - 1].Id;

                            #endregion

                            #region IndentMaterialDTO

                            List<IndentMaterialDTO> lstindentmaterialDTO = new List<IndentMaterialDTO>();
                            if (Lstbomdetaildto.Count > 0)
                            {
                                for (int k = 0; k < Lstbomdetaildto.Count; k++)
                                {
                                    // Only lines whose ChildItemOrTemplate is "I" become material
                                    // rows, so k can skip values; the SlNo set from k is
                                    // renumbered once the list is complete.
                                    if (Lstbomdetaildto[k].ChildItemOrTemplate == "I")
                                    {
                                        IndentMaterialDTO indentmaterialDTO_ = new IndentMaterialDTO();

                                        int uomdecimalvalue = Lstbomdetaildto[k].UomNoOfDecimal;

                                        // Computed in decimal and then rounded to the UOM's
                                        // decimals. For example, TotalFinalQuantity 5 over
                                        // BomHeadQuantity 2 gives 2.5, which stays 2.5 at 1
                                        // decimal but becomes 2 at 0 decimals, because Math.Round
                                        // rounds midpoints to even. A zero BomHeadQuantity throws
                                        // DivideByZeroException.
                                        indentmaterialDTO_.IndentMaterialMaterialRequiredPer = Math.Round(Convert.ToDouble(Lstbomdetaildto[k].TotalFinalQuantity / Lstbomdetaildto[k].BomHeadQuantity), uomdecimalvalue);

                                        // For whole-number UOMs, the scaled quantity is raised to
                                        // the next integer instead of rounded. For example,
                                        // TotalFinalQuantity 3, Quantity 10 and BomHeadQuantity 4
                                        // give 7.5, which Ceiling turns into 8; with 2 decimals
                                        // the else branch keeps 7.5.
                                        if (uomdecimalvalue == 0)
                                        {
                                            indentmaterialDTO_.IndentMaterialRequiredQuantity = Convert.ToDouble((Lstbomdetaildto[k].TotalFinalQuantity) * ((Convert.ToDecimal(Quantity))) / Lstbomdetaildto[k].BomHeadQuantity);
                                            indentmaterialDTO_.IndentMaterialRequiredQuantity = System.Math.Ceiling(indentmaterialDTO_.IndentMaterialRequiredQuantity);

                                        }
                                        else
                                        {
                                            indentmaterialDTO_.IndentMaterialRequiredQuantity = Math.Round(Convert.ToDouble((Lstbomdetaildto[k].TotalFinalQuantity) * ((Convert.ToDecimal(Quantity))) / Lstbomdetaildto[k].BomHeadQuantity), uomdecimalvalue);
                                        }

                                        indentmaterialDTO_.IndentMaterialSlNo = Convert.ToInt16(k + 1);

                                        // For example, AdjustQuantity 0.5 with Quantity 10 gives
                                        // 5, rounded to the UOM's decimals.
                                        indentmaterialDTO_.IndentMaterialAdjustQuantity = Math.Round(Convert.ToDouble(Lstbomdetaildto[k].AdjustQuantity) * Quantity, uomdecimalvalue);
                                        // Final quantity mirrors the required quantity, so any
                                        // adjustment is not added into it.
                                        indentmaterialDTO_.IndentMaterialFinalQuantity = indentmaterialDTO_.IndentMaterialRequiredQuantity;
                                        // Level is fixed at 0 here rather than taken from the
                                        // exploded line.
                                        indentmaterialDTO_.IndentMaterialLevel = Convert.ToByte(0);
                                        indentmaterialDTO_.IndentMaterialMaterialSlNo = 1;
                                        // At 0 decimals, net and total both copy the integer
                                        // required quantity and ignore the BOM's NetQuantity and
                                        // Quantity. Otherwise each BOM value is rounded to the
                                        // UOM's decimals, multiplied by Quantity and rounded
                                        // again. For example, NetQuantity 0.125 at 2 decimals
                                        // rounds to 0.12, and 0.12 times 10 gives 1.2.
                                        if (uomdecimalvalue == 0)
                                        {
                                            indentmaterialDTO_.IndentMaterialNetQuantity = indentmaterialDTO_.IndentMaterialRequiredQuantity;
                                            indentmaterialDTO_.IndentMaterialProcessForQty = Quantity;
                                            indentmaterialDTO_.IndentMaterialTotalQuantity = indentmaterialDTO_.IndentMaterialRequiredQuantity;

                                        }
                                        else
                                        {
                                            indentmaterialDTO_.IndentMaterialNetQuantity = Math.Round((Math.Round(Convert.ToDouble(Lstbomdetaildto[k].NetQuantity), uomdecimalvalue) * Quantity), uomdecimalvalue);
                                            indentmaterialDTO_.IndentMaterialProcessForQty = Quantity;
                                            indentmaterialDTO_.IndentMaterialTotalQuantity = Math.Round((Math.Round(Convert.ToDouble(Lstbomdetaildto[k].Quantity), uomdecimalvalue) * Quantity), uomdecimalvalue);
                                        }
                                        // The comparison ignores case through ToLower. Output and
                                        // waste map to 1, while input and every other name map to
                                        // 0. A null IOTypeName throws here.
                                        if (Lstbomdetaildto[k].IOTypeName.ToLower() == "output")
                                        {
                                            indentmaterialDTO_.IndentMaterialType = 1;
                                        }
                                        else if (Lstbomdetaildto[k].IOTypeName.ToLower() == "input")
                                        {
                                            indentmaterialDTO_.IndentMaterialType = 0;
                                        }
                                        else if (Lstbomdetaildto[k].IOTypeName.ToLower() == "waste")
                                        {
                                            indentmaterialDTO_.IndentMaterialType = 1;
                                        }
                                        else
                                        {
                                            indentmaterialDTO_.IndentMaterialType = 0;
                                        }

                                        // Scaled by Quantity, not rounded: for example, 2 with
                                        // Quantity 10 gives 20.
                                        indentmaterialDTO_.IndentMaterialWastePercentage = Convert.ToDouble(Lstbomdetaildto[k].WastePercentage) * Quantity;
                                        indentmaterialDTO_.ItemId = Lstbomdetaildto[k].ItemId;
                                        indentmaterialDTO_.ProcessForItemId = ItemRoutingDTOs[i].ItemId;
                                        indentmaterialDTO_.ProcessId = ItemRoutingDTOs[i].ProcessId;
                                        indentmaterialDTO_.SKUId = Lstbomdetaildto[k].SKUId;
                                        indentmaterialDTO_.UOMId = Lstbomdetaildto[k].UOMId;
                                        // Reads stock for this OU, SKU, item and the transaction
                                        // type's store. When several rows match, only the first is
                                        // used. With no row, the stock quantity keeps its default.
                                        IList StockQty = GenericLazyLoading.ExceuteSelectQuery("SELECT QUANTITY FROM TSTOCKPOSITION where OUID =" + IndentDTO.OUId.ToString() + " and SKUID =" + indentmaterialDTO_.SKUId.ToString() + " and ITEMID = " + indentmaterialDTO_.ItemId.ToString() + " and STOREID = " + StoreId.ToString() + "", LoginDTO);
                                        if (StockQty.Count > 0)
                                        {
                                            indentmaterialDTO_.IndentMaterialStockQuantity = Convert.ToDouble(StockQty[0]);
                                        }

                                        lstindentmaterialDTO.Add(indentmaterialDTO_);

                                    }

                                }
                            }

                            // Adds the previous stage's output as an input row at the full
                            // Quantity with RequiredPer 1, so each stage consumes what the stage
                            // before it produced. Its ProcessForItemId is that output item, while
                            // the BOM rows use the routing item.
                            IndentMaterialDTO indentmaterialDTO = new IndentMaterialDTO();

                            double QuantForOuput = Quantity;
                            indentmaterialDTO.IndentMaterialRequiredQuantity = QuantForOuput;
                            indentmaterialDTO.IndentMaterialAdjustQuantity = 0;
                            indentmaterialDTO.IndentMaterialFinalQuantity = QuantForOuput;
                            indentmaterialDTO.IndentMaterialLevel = 0;
                            indentmaterialDTO.IndentMaterialMaterialRequiredPer = 1;
                            indentmaterialDTO.IndentMaterialMaterialSlNo = 1;

                            indentmaterialDTO.IndentMaterialNetQuantity = QuantForOuput;
                            indentmaterialDTO.IndentMaterialProcessForQty = QuantForOuput;
                            indentmaterialDTO.IndentMaterialTotalQuantity = QuantForOuput;
                            indentmaterialDTO.IndentMaterialType = 0;
                            indentmaterialDTO.IndentMaterialWastePercentage = 0;
                            indentmaterialDTO.ItemId = ItemRoutingDTOs[i - 1].OutputItemId;
                            indentmaterialDTO.ProcessForItemId = ItemRoutingDTOs[i - 1].OutputItemId;
                            indentmaterialDTO.ProcessId = ItemRoutingDTOs[i - 1].ProcessId;
                            indentmaterialDTO.SKUId = ItemRoutingDTOs[i - 1].OutputSKUId;
                            // The UOM comes from the previous stage's output item.
                            indentmaterialDTO.UOMId = ItemRoutingDTOs[i - 1].UOMId;
                            // Same stock lookup as the BOM rows, made for the previous stage's
                            // output item and SKU in the same store.
                            IList outStockQty = GenericLazyLoading.ExceuteSelectQuery("SELECT QUANTITY FROM TSTOCKPOSITION where OUID =" + IndentDTO.OUId.ToString() + " and SKUID =" + indentmaterialDTO.SKUId.ToString() + " and ITEMID = " + indentmaterialDTO.ItemId.ToString() + " and STOREID = " + StoreId.ToString() + "", LoginDTO);
                            if (outStockQty.Count > 0)
                            {
                                indentmaterialDTO.IndentMaterialStockQuantity = Convert.ToDouble(outStockQty[0]);
                            }

                            // Appended last, so after renumbering it always has the highest SlNo.
                            // For example, "I" lines at k = 0, 2 and 5 become 1, 2 and 3, and this
                            // row becomes 4.
                            lstindentmaterialDTO.Add(indentmaterialDTO);
                            for (int k = 0; k < lstindentmaterialDTO.Count; k++)
                            {
                                lstindentmaterialDTO[k].IndentMaterialSlNo = Convert.ToInt16(k + 1);
                                indentdetailDTO.IndentMaterialArray.Add(lstindentmaterialDTO[k]);
                            }

                            // Each indent holds exactly one detail line and is appended in stage
                            // order, so list position n matches stage row n + 1.
                            IndentDTO.IndentDetailArray.Add(indentdetailDTO);

                            IndentDTOList.Add(IndentDTO);
                            #endregion
                        }
                        #endregion
                    }
                }
            }


                #endregion

                #endregion

                // Reached only when every stage was built without an exception.
                GenericLazyLoading.Commit();

                return IndentDTOList;
            }
            catch (Exception ex)
            {
                // Rolls back only when the session was created, then rethrows the same exception
                // object to the caller.
                if (GenericLazyLoading != null)
                {
                    GenericLazyLoading.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoading = null;
                objComFn = null;
            }

        }



        /// <summary>
        /// Every routing row is read and Quantity is used only inside the loop; the returned value
        /// is the current local time.
        /// </summary>
        public DateTime WODate(List<ItemRoutingDTO> ItemRoutingDTOs, double Quantity, LoginDTO LoginDTO)
        {
            try
            {
                #region Routing LeadTime plan from wo creation

                double LeadTime = 0;
                for (int j = 0; j < ItemRoutingDTOs.Count; j++)
                {
                    if (ItemRoutingDTOs[j].LeadTimeUOM == 0)
                    {
                        // For example, ManufacturingLeadTime 3600 with Quantity 48 adds 3600 × 48
                        // / 86400 = 2.0 to LeadTime.
                        LeadTime = LeadTime + ItemRoutingDTOs[j].ManufacturingLeadTime * Quantity / 86400;
                    }
                    if (ItemRoutingDTOs[j].LeadTimeUOM == 1)
                    {
                        //not defined
                    }
                    if (ItemRoutingDTOs[j].LeadTimeUOM == 2)
                    {
                        //total manufacturing Leadtime
                    }
                    if (ItemRoutingDTOs[j].LeadTimeUOM == 3)
                    {
                        //Qty based manufacturing Leadtime
                    }
                    if (ItemRoutingDTOs[j].LeadTimeUOM == 4)
                    {
                        //one time manufacturing Leadtime
                    }
                }
                #endregion
                return DateTime.Now;

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }
    }
}

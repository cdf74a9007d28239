/*
 * Builds one work order indent for each category wise routing entry, walking the routing version's
 * stages in routing order and attaching the materials each stage consumes. It first reads the
 * version's detail rows and checks that every level-zero production stage of the item's active
 * manufacturing BOM has a routing row. It then picks the BOM that supplies the material lists. For
 * each routing row it takes the category entries of the same stage, loads their routing detail,
 * explodes the BOM for that stage and quantity, and turns the item lines into indent materials.
 * Indents after the first routing row also get a material line issuing the previous stage's
 * output, found through the entries' PREINSLNO to INSLNO link. All reads share one DAL session,
 * which is committed on success and rolled back on any exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL;
using System.Windows.Forms;
using TalraVia.DTO.Item;
using TalraVia.DTO.Routing;
using TalraVia.DTO;
using TalraVia.DTO.Indent;
using TalraVia.DTO.BOM;
using TalraVia.CustomCode.BOM;

namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL: IItemDAL
    {

        #region CreateIndent

        /// <summary>
        /// Creates the work order indents stage by stage for the category wise routing entries
        /// </summary>
        public List<IndentDTO> BOMIndentCategoryWise(List<RoutingCategorywiseDTO> RoutingCategorywiseDTOs, int RoutingVersionId, int SKUId, int inhousebiztype, int subconbiztype, int DefaultBomId, LoginDTO LoginDTO)
        {
            List<ItemRoutingDTO> ExistingItemRoutingDTOs = new List<ItemRoutingDTO>();

            #region Variable declaration

            string hqlQuery = "";
            IGenericLazyLoadingFrameDAL ItemDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();

            #endregion
            try
            {
                hqlQuery = " ";
                #region IndentGurrantor retrieve

                // One DAL instance serves every Get and query below, so they all share one
                // session. The same instance is committed at the end or rolled back in the catch
                // block.
                ItemDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);

                List<IndentDTO> IndentDTOs = new List<IndentDTO>();

                // Reads each detail row of the routing version joined to its routing, process,
                // party branch, work center, output item with its stock UOM, and output SKU. These
                // are inner joins, so a detail row missing any of these references is left out.
                // Rows with LocationType 3 are excluded, and ordering by SlNo fixes the order in
                // which stages are processed below.
                hqlQuery = @"Select   
                    routing.Id as RoutingId, routing.Name as RoutingName ,routing.ProductType as ProductType ,
                    routing.Item.Id as ItemId,item.Code as ItemCode,item.Name as ItemName ,
                    rouverdetail.Stage as Stage,rouverdetail.Step as Step,
                    rouverdetail.Process.Id as ProcessId, process.Name as ProcessName,
                    rouverdetail.PartyBranch.Id as PartyBranchId,partybranch.Name as PartyBranchName,
                    rouverdetail.StandaredRate as StandaredRate,rouverdetail.LocationType as LocationType,
                    rouverdetail.WorkCenter.Id as WorkCenterId,workcenter.Name as WorkCenterName,
                    outputitem.StockUOM.Id as UOMId, uom.Name as UOMName,
                    rouverdetail.OutputItem.Id as OutputItemId, outputitem.Code as OutputItemCode,outputitem.Name as OutputItemName,
                    rouverdetail.OutputSKU.Id as OutputSKUId, outputsku.Code as OutputSKUCode,outputsku.Name as OutputSKUName,rouverdetail.Id as RoutingDetailId,rouverdetail.ManufacturingLeadTime as ManufacturingLeadTime, rouverdetail.LeadTimeUOM as LeadTimeUOM

                from  Routing  routing ,RoutingVersion routingversion,RoutingVersionDetail rouverdetail,Process process,PartyBranch partybranch,WorkCenter workcenter,UOM uom,Item item,Item outputitem,SKU outputsku
                where 
                    routingversion.Routing.Id =routing.Id 
                    and rouverdetail.RoutingVersion.Id =routingversion.Id 
                    and rouverdetail.Process.Id =process.Id 
                    and rouverdetail.PartyBranch.Id =partybranch.Id  
                    and rouverdetail.WorkCenter.Id =workcenter.Id  
     
                    and routing.Item.Id =item.Id 
                    and outputitem.StockUOM.Id =uom.Id 
                    and rouverdetail.OutputItem.Id =outputitem.Id 
                    and rouverdetail.OutputSKU.Id =outputsku.Id 
                    and routingversion.Id =:routingversionid
                    and rouverdetail.LocationType<>3 
                    order by rouverdetail.SlNo 
";

                string[] queryFields = new string[] { "routingversionid" };
                object[] queryValues = new object[] { RoutingVersionId };


                // Replaces the :routingversionid placeholder with RoutingVersionId; the query is
                // then passed on without separate parameters.
                hqlQuery = CommonFunction.ChangedByNamedParam(hqlQuery, queryFields, queryValues);

                ExistingItemRoutingDTOs = ItemDAL.GetDistinctFieldsFromEachTableQuery<ItemRoutingDTO>(hqlQuery, LoginDTO, -1, -1);
                // Without routing rows there is no stage to build an indent for, so the method
                // stops before reading any BOM data.
                if (ExistingItemRoutingDTOs.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0143);
                }
                // Plain SQL that lists the distinct production stages of level-zero lines in the
                // item's BOMs that have STATUS 1 and the open-ended TODATE. The item is the one on
                // the first routing row, not the one on the category entries.
                string stagequery = "select distinct(b.PRODUCTIONSTAGE) from MBOM a, MBOMDETAIL b where a.BOMID =b.BOMID and  a.PRODUCTIONITEMID  =:itemid and a.STATUS=1 and a.TODATE ='9999-12-31' and b.BOMLEVEL =0\r\n";
                string[] queryFields1 = new string[] { "itemid" };
                object[] queryValues1 = new object[] { ExistingItemRoutingDTOs[0].ItemId };


                stagequery = CommonFunction.ChangedByNamedParam(stagequery, queryFields1, queryValues1);
                // Each result row is read as a single value, the stage, through Convert.ToString.
                IList resultSet = ItemDAL.ExceuteSelectQuery(stagequery, LoginDTO, -1, -1);
                if (resultSet.Count != 0)
                {
                    // Each BOM stage must appear among the routing rows. Stages are compared as
                    // strings after trimming both sides, so "10" matches " 10 " but not "010".
                    for (int t = 0; t < resultSet.Count; t++)
                    {
                        // C3 stays 1 until a routing row with the same stage is found, and it is
                        // reset to 1 for every BOM stage.
                        int C3 = 1;
                        for (int n = 0; n < ExistingItemRoutingDTOs.Count; n++)
                        {
                            string stage = Convert.ToString(resultSet[t]);
                            if (stage.Trim() == ExistingItemRoutingDTOs[n].Stage.Trim())
                            {
                                C3 = 0;
                                break;
                            }

                        }
                        // A BOM stage with no routing row stops the whole run, and the message
                        // names that stage.
                        if (C3 == 1)
                        {
                            throw new NotFoundException("Routing entries not found for the stage number " + resultSet[t]);
                        }



                    }
                }
                IList<TalraVia.Poco.BOM> BOMS = new List<TalraVia.Poco.BOM>();

                #region Retrieve BOM

                // With an explicit DefaultBomId the BOM is searched under that default; with -1
                // the item's own DefaultBOM is used. Both branches run the same HQL, limited to
                // BOMs whose ToDate is the open-ended date. Both take the production item from the
                // first category entry, so RoutingCategorywiseDTOs must not be empty.
                if (DefaultBomId != -1)
                {
                    hqlQuery = @"select 
                bom
            from 
                BOM bom
            where 1=1 and bom.BOMProductionItem.Id=:itemid and bom.DefaultBOM.Id=:defaultbomid and bom.ToDate='9999-12-31 00:00:00.000'
";
                    string[] queryFields2 = new string[] { "itemid", "defaultbomid" };
                    object[] queryValues2 = new object[] { RoutingCategorywiseDTOs[0].ITEMID, DefaultBomId };


                    hqlQuery = CommonFunction.ChangedByNamedParam(hqlQuery, queryFields2, queryValues2);

                }
                else
                {
                    // Loads the production item only to read its DefaultBOM id for the query.
                    TalraVia.Poco.Item items = ItemDAL.Get<TalraVia.Poco.Item>(RoutingCategorywiseDTOs[0].ITEMID, LoginDTO);
                    hqlQuery = @"select 
                bom
            from 
                BOM bom
            where 1=1 and bom.BOMProductionItem.Id=:itemid and bom.DefaultBOM.Id=:defaultbomid and bom.ToDate='9999-12-31 00:00:00.000'
";
                    string[] queryFields2 = new string[] { "itemid", "defaultbomid" };
                    object[] queryValues2 = new object[] { RoutingCategorywiseDTOs[0].ITEMID, items.DefaultBOM.Id };


                    hqlQuery = CommonFunction.ChangedByNamedParam(hqlQuery, queryFields2, queryValues2);
                }

                // The result may hold several BOMs. Every later step uses BOMS[BOMS.Count - 1],
                // the last row in the order the query returns, for its version name and id.
                BOMS = ItemDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.BOM>(hqlQuery, LoginDTO, -1, -1);

                #endregion

                // When no BOM matches, no indents are built and the empty list is returned after
                // the commit.
                if (BOMS.Count > 0)
                {
                    #region CreateIndent
                    // Routing rows are walked in SlNo order, and index i also serves as the stage
                    // position. When i == 0 the first stage's indents are built; later rows link
                    // back to IndentDTOs[i - 1].
                    for (int i = 0; i < ExistingItemRoutingDTOs.Count; i++)
                    {
                        #region Create Indent

                        #region Retrieve Itemrouting

                        // Picks the category entries for this routing row's stage. The comparison
                        // is exact, without the trimming used in the stage check. If several
                        // routing rows share a stage, the same entries are matched, and turned
                        // into indents, once for each such row.
                        List<RoutingCategorywiseDTO> TempRoutingCategorywiseDTOs = RoutingCategorywiseDTOs.FindAll(x => x.STAGENUMBER == ExistingItemRoutingDTOs[i].Stage);
                        for (int j = 0; j < TempRoutingCategorywiseDTOs.Count; j++)
                        {
                            #region Retrieve Routing Version Detail

                            // The routing detail comes from the entry's ROUTINGDETAILID, not from
                            // the routing row being walked. Its location type, process, party
                            // branch, work center, rate and output item drive the indent.
                            RoutingVersionDetail RoutingVersionDetail = ItemDAL.Get<RoutingVersionDetail>(TempRoutingCategorywiseDTOs[j].ROUTINGDETAILID, LoginDTO);

                            #endregion

                            #region Retrieve RawMaterials

                            #region Set Search Fields and Values

                            // Builds one And-joined section of six equality conditions for the BOM
                            // explosion. They are: the item and quantity from the entry, the
                            // version name and id of the chosen BOM, the fixed BOMType value 5,
                            // and the routing detail's stage.
                            List<AttributesCriteriaDTO> attributesCriteriaList = new List<AttributesCriteriaDTO>();
                            List<SectionCriteriaDTO> sectionCriteriaList = new List<SectionCriteriaDTO>();
                            CriteriaDTO criteriaDTO = new CriteriaDTO();
                            AttributesCriteriaDTO attributesCriteriaDTO = new AttributesCriteriaDTO();

                            attributesCriteriaDTO = new AttributesCriteriaDTO();
                            attributesCriteriaDTO.FieldName = "ItemId";
                            attributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                            attributesCriteriaDTO.FieldValue = TempRoutingCategorywiseDTOs[j].ITEMID;
                            attributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                            attributesCriteriaList.Add(attributesCriteriaDTO);

                            attributesCriteriaDTO = new AttributesCriteriaDTO();
                            attributesCriteriaDTO.FieldName = "QuantityForBom";
                            attributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                            attributesCriteriaDTO.FieldValue = TempRoutingCategorywiseDTOs[j].QUANTITY;
                            attributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                            attributesCriteriaList.Add(attributesCriteriaDTO);

                            attributesCriteriaDTO = new AttributesCriteriaDTO();
                            attributesCriteriaDTO.FieldName = "VersionName";
                            attributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                            attributesCriteriaDTO.FieldValue = BOMS[BOMS.Count - 1].VersionName;
                            attributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                            attributesCriteriaList.Add(attributesCriteriaDTO);

                            attributesCriteriaDTO = new AttributesCriteriaDTO();
                            attributesCriteriaDTO.FieldName = "BOMId";
                            attributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                            attributesCriteriaDTO.FieldValue = BOMS[BOMS.Count - 1].Id;
                            attributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;
                            attributesCriteriaList.Add(attributesCriteriaDTO);

                            attributesCriteriaDTO = new AttributesCriteriaDTO();
                            attributesCriteriaDTO.FieldName = "BOMType";
                            attributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                            attributesCriteriaDTO.FieldValue = 5;

                            attributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;

                            attributesCriteriaList.Add(attributesCriteriaDTO);

                            attributesCriteriaDTO = new AttributesCriteriaDTO();
                            attributesCriteriaDTO.FieldName = "ProductionStage";
                            attributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.Equal;
                            // The stage is the only value passed wrapped in single quotes; the
                            // other criteria values are passed as they are.
                            attributesCriteriaDTO.FieldValue = "'" + RoutingVersionDetail.Stage + "'";
                            attributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.And;

                            attributesCriteriaList.Add(attributesCriteriaDTO);

                            SectionCriteriaDTO sectionCriteriaDTO = new SectionCriteriaDTO();
                            sectionCriteriaDTO.AttributesCriteriaList = attributesCriteriaList;
                            sectionCriteriaDTO.OperationType = CriteriaDTO.SectionOperationType.And;
                            sectionCriteriaList.Add(sectionCriteriaDTO);
                            criteriaDTO.SectionCriteriaList = sectionCriteriaList;

                            #endregion

                            #region Retrieve BOMTree

                            IBOMDAL BOMTreeDAL = new BOMDAL();
                            // Explodes the chosen BOM for this item, quantity and stage. Each
                            // returned line carries the level, item or template flag, input/output
                            // type name and quantities that the material lines below are built
                            // from.
                            List<BOMItemDetailDTO> BOMTrees = BOMTreeDAL.GetBOMExplosionTree(-1, -1, criteriaDTO, LoginDTO, false);


                            #endregion

                            #endregion

                            #region Create IndentDTO 0r Indent

                            // Entries of the first routing row produce indents whose materials
                            // come only from the BOM explosion. Every later row also gets a line
                            // issuing the previous stage's output.
                            if (i == 0)
                            {
                                #region IndentDTO
                                #region Validation

                                // The first stage has no previous stage to draw on, so an empty
                                // explosion means there is nothing to issue and the run stops.
                                if (BOMTrees.Count == 0)
                                {
                                    throw new NotFoundException(ExceptionMessages.UNID0144);
                                }

                                #endregion

                                #region CreateIndentDTO

                                IndentDTO IndentDTO = new IndentDTO();
                                // LocationType 0 selects the in-house transaction type with
                                // IndentNature 1; 1 or 2 selects the subcontract type with
                                // IndentNature 2. Any other value leaves both at their defaults.
                                if (RoutingVersionDetail.LocationType == 0)
                                {
                                    IndentDTO.BizTransactionTypeId = inhousebiztype;
                                    IndentDTO.IndentNature = 1;
                                }
                                if (RoutingVersionDetail.LocationType == 1 || RoutingVersionDetail.LocationType == 2)
                                {
                                    IndentDTO.BizTransactionTypeId = subconbiztype;
                                    IndentDTO.IndentNature = 2;
                                }

                                IndentDTO.OUId = LoginDTO.WorkOUId;
                                IndentDTO.ChangeReasonId = -1;
                                // Formatting DateTime.Now as dd-MMM-yyyy and parsing it back drops
                                // the time of day, giving midnight today. The parse uses the
                                // current culture, so it relies on that culture reading back its
                                // own month abbreviation.
                                IndentDTO.IndentExpectedCompletionDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                IndentDTO.IndentExpectedFirstDeliveryDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                IndentDTO.IndentIndentDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                IndentDTO.IndentIndentType = 0;
                                IndentDTO.IndentReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                IndentDTO.IndentReferenceNumber = "";
                                IndentDTO.IndentVersion = 1;

                                IndentDTO.PartyBranchId = RoutingVersionDetail.PartyBranch.Id;
                                IndentDTO.PeriodId = LoginDTO.WorkPeriodId;
                                IndentDTO.ProcessId = RoutingVersionDetail.Process.Id;
                                IndentDTO.IsPeggingRequired = 0;
                                // DOCUMENTDETAILIDSS and LINEID are copied from the entry
                                // unchanged, while IsPeggingRequired is set to 0.
                                IndentDTO.PeggingMMDetailIds = TempRoutingCategorywiseDTOs[j].DOCUMENTDETAILIDSS;
                                IndentDTO.DuringGenerationLineId = TempRoutingCategorywiseDTOs[j].LINEID;
                                // The work center is loaded again so its Incharge can be taken as
                                // the receiver of the indent.
                                var outputform = ItemDAL.Get<WorkCenter>(RoutingVersionDetail.WorkCenter.Id, LoginDTO);
                                IndentDTO.ReceivedbyId = outputform.Incharge.Id;
                                IndentDTO.WorkCenterId = RoutingVersionDetail.WorkCenter.Id;
                                #endregion
                                #region IndentDetail
                                // Each indent has exactly one detail line, serial 1, for the
                                // entry's item, SKU and quantity, priced at the routing detail's
                                // standard rate.
                                IndentDetailDTO IndentDetailDTO = new IndentDetailDTO();
                                IndentDetailDTO.IndentDetailSlNo = 1;
                                IndentDetailDTO.MMDetailId = -1;
                                IndentDetailDTO.LinkTypeId = (int)Indent.LinkTypes.None;
                                IndentDetailDTO.ItemId = TempRoutingCategorywiseDTOs[j].ITEMID;
                                IndentDetailDTO.SKUId = TempRoutingCategorywiseDTOs[j].SKUID;
                                IndentDetailDTO.RoutingId = RoutingVersionDetail.RoutingVersion.Routing.Id;
                                // The planned quantity is the entry's QUANTITY converted to
                                // double; the same value scales every material below.
                                IndentDetailDTO.IndentDetailPlannedQuantity = Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY);
                                IndentDetailDTO.IndentDetailRate = RoutingVersionDetail.StandaredRate;
                                IndentDetailDTO.NestingPlanId = -1;
                                IndentDetailDTO.RoutingDetailId = RoutingVersionDetail.Id;

                                // The detail points at the same last BOM that fed the explosion
                                // criteria.
                                IndentDetailDTO.BomId = BOMS[BOMS.Count - 1].Id;
                                #region Create IndentMaterialDTO

                                List<IndentMaterialDTO> IndentMaterialDTOs = new List<IndentMaterialDTO>();
                                if (BOMTrees.Count > 0)
                                {
                                    for (int k = 0; k < BOMTrees.Count; k++)
                                    {
                                        // Only lines flagged "I" become materials. Other lines are
                                        // skipped but still advance k, which leaves gaps in the
                                        // first serial numbers.
                                        if (BOMTrees[k].ChildItemOrTemplate == "I")
                                        {
                                            #region RawMaterialDTO
                                            IndentMaterialDTO BOMTreeRawMaterialDTO = new IndentMaterialDTO();
                                            // The line's UomNoOfDecimal sets the rounding
                                            // precision for all of its quantities.
                                            int decimalassigned = BOMTrees[k].UomNoOfDecimal;
                                            // The per-unit requirement is the line's total final
                                            // quantity divided by the BOM head quantity, rounded
                                            // to the UOM's decimals. With TotalFinalQuantity 6,
                                            // BomHeadQuantity 4 and 2 decimals, it is 1.5.
                                            BOMTreeRawMaterialDTO.IndentMaterialMaterialRequiredPer = Math.Round(Convert.ToDouble((BOMTrees[k].TotalFinalQuantity) / (BOMTrees[k].BomHeadQuantity)), decimalassigned);
                                            // Scales the same ratio by the entry quantity before
                                            // rounding. With the numbers above and QUANTITY 10, 6
                                            // / 4 * 10 = 15. The final quantity copies this value.
                                            BOMTreeRawMaterialDTO.IndentMaterialRequiredQuantity = Math.Round(Convert.ToDouble((BOMTrees[k].TotalFinalQuantity) / (BOMTrees[k].BomHeadQuantity) * Convert.ToDecimal(Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY))), decimalassigned);
                                            BOMTreeRawMaterialDTO.IndentMaterialSlNo = Convert.ToInt16(k + 1);
                                            // In the first stage the adjust quantity is the line's
                                            // AdjustQuantity times the entry quantity, left
                                            // unrounded; later stages round it.
                                            BOMTreeRawMaterialDTO.IndentMaterialAdjustQuantity = Convert.ToDouble(BOMTrees[k].AdjustQuantity) * Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY);
                                            BOMTreeRawMaterialDTO.IndentMaterialFinalQuantity = BOMTreeRawMaterialDTO.IndentMaterialRequiredQuantity;
                                            // Keeps the explosion level here; later stages write 0
                                            // instead.
                                            BOMTreeRawMaterialDTO.IndentMaterialLevel = Convert.ToByte(BOMTrees[k].Level);
                                            BOMTreeRawMaterialDTO.IndentMaterialMaterialSlNo = 1;
                                            // Net and total quantities round the per-unit value
                                            // first and then the product. NetQuantity 0.333 with 2
                                            // decimals becomes 0.33, and times 10 it gives 3.3.
                                            BOMTreeRawMaterialDTO.IndentMaterialNetQuantity = Math.Round((Math.Round(Convert.ToDouble(BOMTrees[k].NetQuantity), decimalassigned)) * Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY), decimalassigned);
                                            BOMTreeRawMaterialDTO.IndentMaterialProcessForQty = Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY);
                                            BOMTreeRawMaterialDTO.IndentMaterialTotalQuantity = Math.Round((Math.Round(Convert.ToDouble(BOMTrees[k].Quantity), decimalassigned)) * Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY), decimalassigned);
                                            // Output and waste lines are typed 1; input lines and
                                            // any other type name are typed 0. The name is
                                            // lower-cased first, so "Output" and "OUTPUT" both
                                            // match.
                                            if (BOMTrees[k].IOTypeName.ToLower() == "output")
                                            {
                                                BOMTreeRawMaterialDTO.IndentMaterialType = 1;
                                            }
                                            else if (BOMTrees[k].IOTypeName.ToLower() == "input")
                                            {
                                                BOMTreeRawMaterialDTO.IndentMaterialType = 0;
                                            }
                                            else if (BOMTrees[k].IOTypeName.ToLower() == "waste")
                                            {
                                                BOMTreeRawMaterialDTO.IndentMaterialType = 1;
                                            }
                                            else
                                            {
                                                BOMTreeRawMaterialDTO.IndentMaterialType = 0;

                                            }
                                            // The first stage always writes a waste percentage of
                                            // 0; later stages scale the line's WastePercentage by
                                            // the entry quantity.
                                            BOMTreeRawMaterialDTO.IndentMaterialWastePercentage = 0;
                                            BOMTreeRawMaterialDTO.ItemId = BOMTrees[k].ItemId;
                                            // The material is consumed for the routing detail's
                                            // output item under the routing detail's process.
                                            BOMTreeRawMaterialDTO.ProcessForItemId = RoutingVersionDetail.OutputItem.Id;
                                            BOMTreeRawMaterialDTO.ProcessId = RoutingVersionDetail.Process.Id;
                                            BOMTreeRawMaterialDTO.SKUId = BOMTrees[k].SKUId;
                                            BOMTreeRawMaterialDTO.UOMId = BOMTrees[k].UOMId;

                                            IndentMaterialDTOs.Add(BOMTreeRawMaterialDTO);

                                            #endregion
                                        }

                                    }
                                }
                                // After filtering down to item lines, the first stage must still
                                // have at least one material.
                                if (IndentMaterialDTOs.Count == 0)
                                {
                                    throw new NotFoundException(ExceptionMessages.UNID0145);
                                }

                                // Renumbers the kept materials 1, 2, 3 in order, closing the gaps
                                // left by skipped lines. For example, kept tree rows 0 and 2 first
                                // carry 1 and 3, and end up as 1 and 2.
                                for (int k = 0; k < IndentMaterialDTOs.Count; k++)
                                {
                                    IndentMaterialDTOs[k].IndentMaterialSlNo = Convert.ToInt16(k + 1);
                                    IndentDetailDTO.IndentMaterialArray.Add(IndentMaterialDTOs[k]);
                                }
                                #endregion

                                IndentDTO.IndentDetailArray.Add(IndentDetailDTO);
                                IndentDTOs.Add(IndentDTO);
                                #endregion
                                #endregion
                            }
                            else
                            {
                                #region Indent
                                #region Create Indent

                                // The header is built exactly as for the first stage: the same
                                // location type rules, today's dates, party branch, process and
                                // work center receiver.
                                IndentDTO IndentDTO = new IndentDTO();
                                if (RoutingVersionDetail.LocationType == 0)
                                {
                                    IndentDTO.BizTransactionTypeId = inhousebiztype;
                                    IndentDTO.IndentNature = 1;
                                }
                                if (RoutingVersionDetail.LocationType == 1 || RoutingVersionDetail.LocationType == 2)
                                {
                                    IndentDTO.BizTransactionTypeId = subconbiztype;
                                    IndentDTO.IndentNature = 2;
                                }


                                IndentDTO.OUId = LoginDTO.WorkOUId;
                                IndentDTO.ChangeReasonId = -1;
                                IndentDTO.IndentExpectedCompletionDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                IndentDTO.IndentExpectedFirstDeliveryDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                IndentDTO.IndentIndentDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                IndentDTO.IndentIndentType = 0;
                                IndentDTO.IndentReferenceDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy"));
                                IndentDTO.IndentReferenceNumber = "";
                                IndentDTO.IndentVersion = 1;

                                IndentDTO.PartyBranchId = RoutingVersionDetail.PartyBranch.Id;
                                IndentDTO.PeriodId = LoginDTO.WorkPeriodId;
                                IndentDTO.ProcessId = RoutingVersionDetail.Process.Id;
                                IndentDTO.IsPeggingRequired = 0;
                                IndentDTO.PeggingMMDetailIds = TempRoutingCategorywiseDTOs[j].DOCUMENTDETAILIDSS;
                                IndentDTO.DuringGenerationLineId = TempRoutingCategorywiseDTOs[j].LINEID;
                                var outputform1 = ItemDAL.Get<WorkCenter>(RoutingVersionDetail.WorkCenter.Id, LoginDTO);
                                IndentDTO.ReceivedbyId = outputform1.Incharge.Id;
                                IndentDTO.WorkCenterId = RoutingVersionDetail.WorkCenter.Id;
                                #endregion
                                #region IndentDetail
                                // The detail line is set up the same way as in the first stage.
                                IndentDetailDTO IndentDetailDTO = new IndentDetailDTO();
                                IndentDetailDTO.IndentDetailSlNo = 1;
                                IndentDetailDTO.MMDetailId = -1;
                                IndentDetailDTO.LinkTypeId = (int)Indent.LinkTypes.None;
                                IndentDetailDTO.ItemId = TempRoutingCategorywiseDTOs[j].ITEMID;
                                IndentDetailDTO.SKUId = TempRoutingCategorywiseDTOs[j].SKUID;
                                IndentDetailDTO.RoutingId = RoutingVersionDetail.RoutingVersion.Routing.Id;
                                IndentDetailDTO.IndentDetailPlannedQuantity = Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY);
                                IndentDetailDTO.IndentDetailRate = RoutingVersionDetail.StandaredRate;
                                IndentDetailDTO.NestingPlanId = -1;
                                IndentDetailDTO.RoutingDetailId = RoutingVersionDetail.Id;
                                IndentDetailDTO.BomId = BOMS[BOMS.Count - 1].Id;
                                // Unlike the first stage, an empty explosion is allowed here,
                                // because the previous stage's output is still added as a
                                // material.
                                List<IndentMaterialDTO> IndentMaterialDTOs = new List<IndentMaterialDTO>();
                                if (BOMTrees.Count > 0)
                                {
                                    for (int k = 0; k < BOMTrees.Count; k++)
                                    {
                                        if (BOMTrees[k].ChildItemOrTemplate == "I")
                                        {
                                            #region RawMaterialDTO
                                            IndentMaterialDTO BOMTreeRawMaterialDTO = new IndentMaterialDTO();
                                            int decimalassigned = BOMTrees[k].UomNoOfDecimal;
                                            BOMTreeRawMaterialDTO.IndentMaterialMaterialRequiredPer = Math.Round(Convert.ToDouble(BOMTrees[k].TotalFinalQuantity / BOMTrees[k].BomHeadQuantity), decimalassigned);
                                            BOMTreeRawMaterialDTO.IndentMaterialRequiredQuantity = Math.Round(Convert.ToDouble(BOMTrees[k].TotalFinalQuantity / BOMTrees[k].BomHeadQuantity * Convert.ToDecimal(Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY))), decimalassigned);
                                            BOMTreeRawMaterialDTO.IndentMaterialSlNo = Convert.ToInt16(k + 1);
                                            // Rounded to the UOM's decimals, whereas the first
                                            // stage leaves it unrounded.
                                            BOMTreeRawMaterialDTO.IndentMaterialAdjustQuantity = Math.Round(Convert.ToDouble(BOMTrees[k].AdjustQuantity) * Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY), decimalassigned);
                                            BOMTreeRawMaterialDTO.IndentMaterialFinalQuantity = BOMTreeRawMaterialDTO.IndentMaterialRequiredQuantity;
                                            // Materials of later stages are all written at level
                                            // 0, whatever their level in the explosion.
                                            BOMTreeRawMaterialDTO.IndentMaterialLevel = 0;
                                            BOMTreeRawMaterialDTO.IndentMaterialMaterialSlNo = 1;
                                            BOMTreeRawMaterialDTO.IndentMaterialNetQuantity = Math.Round(Math.Round(Convert.ToDouble(BOMTrees[k].NetQuantity), decimalassigned) * Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY), decimalassigned);
                                            BOMTreeRawMaterialDTO.IndentMaterialProcessForQty = Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY);
                                            BOMTreeRawMaterialDTO.IndentMaterialTotalQuantity = Math.Round(Math.Round(Convert.ToDouble(BOMTrees[k].Quantity), decimalassigned) * Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY), decimalassigned);
                                            if (BOMTrees[k].IOTypeName.ToLower() == "output")
                                            {
                                                BOMTreeRawMaterialDTO.IndentMaterialType = 1;
                                            }
                                            else if (BOMTrees[k].IOTypeName.ToLower() == "input")
                                            {
                                                BOMTreeRawMaterialDTO.IndentMaterialType = 0;
                                            }
                                            else if (BOMTrees[k].IOTypeName.ToLower() == "waste")
                                            {
                                                BOMTreeRawMaterialDTO.IndentMaterialType = 1;
                                            }
                                            else
                                            {
                                                BOMTreeRawMaterialDTO.IndentMaterialType = 0;

                                            }
                                            // The waste percentage here is the line's
                                            // WastePercentage multiplied by the entry quantity;
                                            // for example, 2 with QUANTITY 10 gives 20.
                                            BOMTreeRawMaterialDTO.IndentMaterialWastePercentage = Convert.ToDouble(BOMTrees[k].WastePercentage) * Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY);
                                            BOMTreeRawMaterialDTO.ItemId = BOMTrees[k].ItemId;
                                            BOMTreeRawMaterialDTO.ProcessForItemId = RoutingVersionDetail.OutputItem.Id;
                                            BOMTreeRawMaterialDTO.ProcessId = RoutingVersionDetail.Process.Id;
                                            BOMTreeRawMaterialDTO.SKUId = BOMTrees[k].SKUId;
                                            BOMTreeRawMaterialDTO.UOMId = BOMTrees[k].UOMId;

                                            IndentMaterialDTOs.Add(BOMTreeRawMaterialDTO);

                                            #endregion
                                        }

                                    }
                                }
                                #endregion

                                #region To Create PrviousItems

                                // An extra material line issues the previous stage's output into
                                // this stage, one unit per unit produced.
                                IndentMaterialDTO PreviousItemIssueMAtDTO = new IndentMaterialDTO();

                                #region PreviousItemsIssiue

                                // Every quantity equals the entry quantity, with a requirement of
                                // 1 per unit, no adjustment or waste, and the type used for input
                                // lines. QUANTITY 10 gives required, final, net, total and
                                // process-for quantities of 10.
                                double qty = Convert.ToDouble(TempRoutingCategorywiseDTOs[j].QUANTITY);
                                PreviousItemIssueMAtDTO.IndentMaterialRequiredQuantity = qty;
                                PreviousItemIssueMAtDTO.IndentMaterialAdjustQuantity = 0;
                                PreviousItemIssueMAtDTO.IndentMaterialFinalQuantity = qty;
                                PreviousItemIssueMAtDTO.IndentMaterialLevel = 0;
                                PreviousItemIssueMAtDTO.IndentMaterialMaterialRequiredPer = 1;
                                PreviousItemIssueMAtDTO.IndentMaterialMaterialSlNo = 1;
                                PreviousItemIssueMAtDTO.IndentMaterialNetQuantity = qty;
                                PreviousItemIssueMAtDTO.IndentMaterialProcessForQty = qty;
                                PreviousItemIssueMAtDTO.IndentMaterialTotalQuantity = qty;
                                PreviousItemIssueMAtDTO.IndentMaterialType =0;
                                PreviousItemIssueMAtDTO.IndentMaterialWastePercentage = 0;


                                // PREINSLNO -1 marks an entry with no link to a previous stage. A
                                // stage after the first cannot have that, so generation stops.
                                if (TempRoutingCategorywiseDTOs[j].PREINSLNO == -1)
                                {                                    
                                    throw new MethodNotAllowedException("Some thing wrong in generation of WO since there is no previous Item and SKu for Previous Stage..");
                                }
                                else
                                {

                                    // The previous stage's output is the category entry whose
                                    // INSLNO is this entry's PREINSLNO. The first match supplies
                                    // the item, SKU and stock UOM of the material issued into
                                    // this stage.
                                    var TempRoutingItemDTOs = RoutingCategorywiseDTOs.FindAll(a => a.INSLNO == TempRoutingCategorywiseDTOs[j].PREINSLNO);

                                    // A PREINSLNO that matches no entry's INSLNO also stops
                                    // generation.
                                    if (TempRoutingItemDTOs.Count == 0)
                                    {
                                        throw new MethodNotAllowedException("There is no previous satge found..Work Order can not be generated..");                                        
                                    }
                                    else
                                    {
                                        PreviousItemIssueMAtDTO.ItemId = TempRoutingItemDTOs[0].ITEMID;
                                        // ProcessForItemId and ProcessId come from IndentDTOs[i -
                                        // 1], the indent at position i - 1 in creation order. That
                                        // is the previous routing row's indent only while every
                                        // earlier row produced exactly one indent. If fewer than i
                                        // indents exist, the index throws.
                                        PreviousItemIssueMAtDTO.ProcessForItemId = IndentDTOs[i - 1].IndentDetailArray[0].ItemId;
                                        PreviousItemIssueMAtDTO.ProcessId = IndentDTOs[i - 1].ProcessId;
                                        PreviousItemIssueMAtDTO.SKUId = TempRoutingItemDTOs[0].SKUID;
                                        // The UOM is the previous item's stock UOM, loaded by its
                                        // id.
                                        var Item1 = ItemDAL.Get<TalraVia.Poco.Item>(TempRoutingItemDTOs[0].ITEMID, LoginDTO);
                                        PreviousItemIssueMAtDTO.UOMId = Item1.StockUOM.Id;
                                    }

                                    #endregion


                                }
                                // Appended after the BOM lines, so it takes the last serial number
                                // in the renumbering below.
                                IndentMaterialDTOs.Add(PreviousItemIssueMAtDTO);
                                #endregion
                                for (int k = 0; k < IndentMaterialDTOs.Count; k++)
                                {
                                    IndentMaterialDTOs[k].IndentMaterialSlNo = Convert.ToInt16(k + 1);
                                    IndentDetailDTO.IndentMaterialArray.Add(IndentMaterialDTOs[k]);
                                }

                                IndentDTO.IndentDetailArray.Add(IndentDetailDTO);
                                IndentDTOs.Add(IndentDTO);
                                #endregion
                            }

                            #endregion

                        }
                        #endregion

                        #endregion
                    }
                    #endregion
                }

                #endregion
                // Reached only when every stage succeeded; the built indents are then returned to
                // the caller.
                ItemDAL.Commit();
                return IndentDTOs;
            }
            catch (Exception Ex)
            {
                // ItemDAL is null only if its construction failed, in which case there is nothing
                // to roll back.
                if (ItemDAL != null)
                {
                    ItemDAL.Rollback();
                }
                // Every exception, including the NotFoundException and MethodNotAllowedException
                // raised above, is passed to the caller after the rollback.
                throw Ex;
            }
            finally
            {
                // Drops both references whether the method returned or threw.
                ItemDAL = null;
                CommonFunction = null;
            }

        }

        #endregion
    }

}

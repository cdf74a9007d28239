/*
 * Turns the stages of one routing version into a list of indent DTOs, one per stage, each carrying
 * a single detail line and its material lines. GetRouting reads the version's stage rows in SlNo
 * order and walks them. The first row builds an indent that consumes the SKU passed in, and that
 * indent is returned only when FirstLevelRequired is -1. Every later row builds an indent whose
 * materials are the item rows of a BOM explosion for that stage, plus one line that consumes the
 * previous stage's output. One lazy-loading session serves every lookup; it is committed after the
 * loop and rolled back on any exception.
 */
namespace TalraVia.CustomCode.Item
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evrenia.AdminDAL.CustomeCode.BizTransactionType;
    using Evrenia.AdminDAL.DTO.BIZTransactionType;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Login;
    using TalraVia.CustomCode.BOM;
    using TalraVia.DTO.BOM;
    using TalraVia.DTO.Indent;
    using TalraVia.DTO.Item;
    using TalraVia.Poco;
    using TalraVia.Enum;

    #endregion Usings

    /// <summary>
    /// Item DAL
    /// </summary>
    public partial class ItemDAL : IItemDAL
    {
        #region CreateIndentFromRouting

        /// <summary>
        /// GetRouting
        /// </summary>
        /// <param name="RoutingVersionId"> RoutingVersionId</param>
        /// <param name="LoginDTO"> Login Information</param>
        /// <param name="FirstLevelRequired">The first level required.</param>
        /// <returns>Returns: Indent DTO List</returns>
        public List<IndentDTO> GetRouting(int RoutingVersionId, int SKUId, double Quantity, int Position, int UOMId, int inhousebiz, int subconbiz, LoginDTO LoginDTO, int FirstLevelRequired = 1)
        {
            // Declared before the try so that the catch block can see it and roll back whatever
            // session was opened.
            IGenericLazyLoadingFrameDAL ilazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL ICommonFunctionFrameDALInstance = new CommonFunctionFrameDAL();
            try
            {
                // The same string holds the routing query first and then, inside the loop, the BOM
                // query for each later stage.
                string nameQuery = " ";
                ilazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<IndentDTO> indentdtolist = new List<IndentDTO>();
                List<ItemRoutingDTO> StageDatas = new List<ItemRoutingDTO>();

                // All tables are joined with plain equality conditions, so a stage row is left out
                // if any of its process, party branch, work center, output item, output SKU or the
                // output item's stock UOM has no match. Rows with LocationType 3 are also left
                // out. Ordering by SlNo fixes the stage sequence, and the loop relies on it: index
                // 0 is the first stage, and index i-1 is the stage that feeds stage i. The aliases
                // must match ItemRoutingDTO property names so that the rows can be mapped.
                nameQuery = @"Select   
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

                // The routingversionid placeholder is paired by position with RoutingVersionId, so
                // the key and value arrays must stay the same length and in the same order.
                string[] strKey = new string[] { "routingversionid" };
                object[] objValue = new object[] { RoutingVersionId };
                nameQuery = ICommonFunctionFrameDALInstance.ChangedByNamedParam(nameQuery, strKey, objValue);
                // Every row comes from one routing version, so every row has the same routing, and
                // therefore the same RoutingId and ItemId.
                StageDatas = ilazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<ItemRoutingDTO>(nameQuery, LoginDTO);
                // If the query returns no rows, the loop does nothing and the method commits and
                // returns an empty list.
                for (int i = 0; i < StageDatas.Count; i++)
                {
                    // The first stage has no earlier stage to draw from, so its only material is
                    // the SKU passed in by the caller.
                    if (i == 0)
                    {
                        IndentDTO indentdto = new IndentDTO();

                        // If LocationType matches none of the values tested here, the transaction
                        // type class, transaction type and indent nature keep their default
                        // values.
                        if (StageDatas[i].LocationType == (int)LocationType.InHouse)
                        {
                            indentdto.BizTransactionTypeBIZTransactionTypeClassId = (int)BizTransactionTypeClasses.WorkOrderForInHouse;
                            indentdto.BizTransactionTypeId = inhousebiz;
                            indentdto.IndentNature = (int)IndentNature.InHouseProduction;
                        }
                        if (StageDatas[i].LocationType == (int)LocationType.SubconInHouse || StageDatas[i].LocationType == (int)LocationType.SubconOutSide)
                        {
                            indentdto.BizTransactionTypeBIZTransactionTypeClassId = (int)BizTransactionTypeClasses.WorkOrderForSubcontract;
                            indentdto.BizTransactionTypeId = subconbiz;
                            indentdto.IndentNature = (int)IndentNature.JobWork;
                        }

                        // The operating unit and period come from the caller's login, while the
                        // party branch, process and work center come from the stage row.
                        indentdto.OUId = LoginDTO.WorkOUId;
                        indentdto.ChangeReasonId = -1;
                        // Every date on the new indent is set to the current UTC time, and the
                        // reference number is left empty.
                        indentdto.IndentExpectedCompletionDate = System.DateTime.UtcNow;
                        indentdto.IndentExpectedFirstDeliveryDate = System.DateTime.UtcNow;
                        indentdto.IndentIndentDate = System.DateTime.UtcNow;
                        indentdto.IndentIndentType = 0;
                        indentdto.IndentReferenceDate = System.DateTime.UtcNow;
                        indentdto.IndentReferenceNumber = "";
                        indentdto.IndentVersion = 1;
                        indentdto.PartyBranchId = StageDatas[i].PartyBranchId;
                        indentdto.PeriodId = LoginDTO.WorkPeriodId;
                        indentdto.ProcessId = StageDatas[i].ProcessId;
                        // The work center is loaded only to read its in-charge, who becomes
                        // ReceivedbyId. A work center with no in-charge therefore makes this line
                        // throw, and the whole call rolls back.
                        var workcenter = ilazyLoadingFrameDAL.Get<WorkCenter>(StageDatas[i].WorkCenterId, LoginDTO);
                        indentdto.ReceivedbyId = workcenter.Incharge.Id;
                        indentdto.WorkCenterId = StageDatas[i].WorkCenterId;

                        // Each indent gets exactly one detail line, numbered 1, for the stage's
                        // output item and SKU. Its planned quantity is the full requested
                        // Quantity, and its rate is the stage's standard rate.
                        IndentDetailDTO indentdetailmm = new IndentDetailDTO();
                        indentdetailmm.IndentDetailSlNo = 1;
                        indentdetailmm.MMDetailId = -1;
                        indentdetailmm.LinkTypeId = (int)CustomCode.Indent.LinkTypes.None;
                        indentdetailmm.ItemId = StageDatas[i].OutputItemId;
                        indentdetailmm.SKUId = StageDatas[i].OutputSKUId;
                        indentdetailmm.RoutingId = StageDatas[i].RoutingId;
                        indentdetailmm.IndentDetailPlannedQuantity = Quantity;
                        indentdetailmm.IndentDetailRate = StageDatas[i].StandaredRate;
                        indentdetailmm.RoutingDetailId = StageDatas[i].RoutingDetailId;
                        indentdetailmm.NestingPlanId = -1;

                        IndentMaterialDTO indentMaterialdetailmm = new IndentMaterialDTO();
                        // Because i is 0 in this branch, the serial number here is always 1.
                        indentMaterialdetailmm.IndentMaterialSlNo = Convert.ToInt16(i + 1);
                        indentMaterialdetailmm.IndentMaterialAdjustQuantity = 0;
                        // The first stage's material line uses Quantity unchanged for the final,
                        // net, process-for and total figures, with a waste percentage of 0 and a
                        // required-per value of 1.
                        indentMaterialdetailmm.IndentMaterialFinalQuantity = Quantity;
                        indentMaterialdetailmm.IndentMaterialLevel = 0;
                        indentMaterialdetailmm.IndentMaterialMaterialRequiredPer = 1;
                        indentMaterialdetailmm.IndentMaterialMaterialSlNo = 1;
                        indentMaterialdetailmm.IndentMaterialNetQuantity = Quantity;
                        indentMaterialdetailmm.IndentMaterialProcessForQty = Quantity;
                        indentMaterialdetailmm.IndentMaterialTotalQuantity = Quantity;
                        indentMaterialdetailmm.IndentMaterialType = 1;
                        indentMaterialdetailmm.IndentMaterialWastePercentage = 0;
                        // ItemId is the routing's item, but SKUId and UOMId come straight from the
                        // parameters. ProcessId is read from that SKU's own process, which means
                        // loading the SKU here.
                        indentMaterialdetailmm.ItemId = StageDatas[i].ItemId;

                        indentMaterialdetailmm.ProcessForItemId = StageDatas[i].ItemId;
                        var sku = ilazyLoadingFrameDAL.Get<SKU>(SKUId, LoginDTO);
                        indentMaterialdetailmm.ProcessId = sku.Process.Id;
                        indentMaterialdetailmm.SKUId = SKUId;
                        indentMaterialdetailmm.UOMId = UOMId;

                        indentdetailmm.IndentMaterialArray.Add(indentMaterialdetailmm);
                        indentdto.IndentDetailArray.Add(indentdetailmm);

                        // With the default FirstLevelRequired of 1, the first-stage indent is
                        // built and its SKU is loaded, but the indent is dropped. Only -1 adds it
                        // to the list.
                        if (FirstLevelRequired == -1)
                        {
                            indentdtolist.Add(indentdto);
                        }
                    }
                    // Every later stage draws its materials from two sources: the item rows of a
                    // BOM explosion for that stage, and the output of stage i-1.
                    if (i != 0)
                    {
                        List<BOMItemDetailDTO> bomexplosiontreedata = new List<BOMItemDetailDTO>();
                        List<IndentMaterialDTO> indentMaterialdetaildata = new List<IndentMaterialDTO>();
                        // The BOM is looked up by the routing's item, StageDatas[0].ItemId, which
                        // is the same for every row. Only BOMs whose ToDate equals the literal in
                        // the query are returned. The query runs again on each iteration.
                        nameQuery = @"select 
                bom
            from 
                BOM bom
                where 1=1 and bom.BOMProductionItem.Id=:itemid  and bom.ToDate='9999-12-31 00:00:00.000' 
";
                        string[] strKey1 = new string[] { "itemid" };
                        // If the query returns several BOMs, only the first, bomdata[0], supplies
                        // the version name and Id used below.
                        object[] objValue1 = new object[] { StageDatas[0].ItemId };
                        nameQuery = ICommonFunctionFrameDALInstance.ChangedByNamedParam(nameQuery, strKey1, objValue1);
                        IList<BOM> bomdata = ilazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<BOM>(nameQuery, LoginDTO);
                        // When no BOM matches, no explosion runs, and the stage's materials are
                        // just the line for the previous stage's output.
                        if (bomdata.Count > 0)
                        {
                            // The criteria form one section with six attributes: item, quantity,
                            // BOM version name, BOM Id, BOM type 0 and production stage. All of
                            // them use the same operation and join codes, so GetBOMExplosionTree
                            // receives them as one group.
                            List<AttributesCriteriaDTO> attributesCriteriaList = new List<AttributesCriteriaDTO>();
                            List<SectionCriteriaDTO> sectionCriteriaList = new List<SectionCriteriaDTO>();
                            CriteriaDTO criteria = new CriteriaDTO();
                            AttributesCriteriaDTO attribute = new AttributesCriteriaDTO();

                            attribute = new AttributesCriteriaDTO();
                            attribute.FieldName = "ItemId";
                            attribute.OperationType = (CriteriaDTO.OperationType)1;
                            attribute.FieldValue = StageDatas[i].ItemId;
                            attribute.JoinType = (CriteriaDTO.AttributeJoinOperationType)2;
                            attributesCriteriaList.Add(attribute);

                            attribute = new AttributesCriteriaDTO();
                            attribute.FieldName = "QuantityForBom";
                            attribute.OperationType = (CriteriaDTO.OperationType)1;
                            // The requested Quantity is passed to the explosion as QuantityForBom.
                            // The rows returned are still multiplied by Quantity again further
                            // below.
                            attribute.FieldValue = Quantity;
                            attribute.JoinType = (CriteriaDTO.AttributeJoinOperationType)2;
                            attributesCriteriaList.Add(attribute);


                            attribute = new AttributesCriteriaDTO();
                            attribute.FieldName = "VersionName";
                            attribute.OperationType = (CriteriaDTO.OperationType)1;
                            attribute.FieldValue = bomdata[0].VersionName;
                            attribute.JoinType = (CriteriaDTO.AttributeJoinOperationType)2;
                            attributesCriteriaList.Add(attribute);

                            attribute = new AttributesCriteriaDTO();
                            attribute.FieldName = "BOMId";
                            attribute.OperationType = (CriteriaDTO.OperationType)1;
                            attribute.FieldValue = bomdata[0].Id;
                            attribute.JoinType = (CriteriaDTO.AttributeJoinOperationType)2;
                            attributesCriteriaList.Add(attribute);

                            attribute = new AttributesCriteriaDTO();
                            attribute.FieldName = "BOMType";
                            attribute.OperationType = (CriteriaDTO.OperationType)1;
                            attribute.FieldValue = 0;
                            attribute.JoinType = (CriteriaDTO.AttributeJoinOperationType)2;
                            attributesCriteriaList.Add(attribute);

                            attribute = new AttributesCriteriaDTO();
                            attribute.FieldName = "ProductionStage";
                            attribute.OperationType = (CriteriaDTO.OperationType)1;
                            // The stage value is wrapped in single quotes, so it reaches the
                            // criteria as quoted text rather than a bare value.
                            attribute.FieldValue = "'" + StageDatas[i].Stage + "'";
                            attribute.JoinType = (CriteriaDTO.AttributeJoinOperationType)2;
                            attributesCriteriaList.Add(attribute);

                            SectionCriteriaDTO section = new SectionCriteriaDTO();
                            section.AttributesCriteriaList = attributesCriteriaList;
                            section.OperationType = 0;
                            sectionCriteriaList.Add(section);

                            criteria.SectionCriteriaList = sectionCriteriaList;
                            IBOMDAL ibomdailInstance = new BOMDAL();
                            // The explosion is called with -1 for both of its leading integer
                            // arguments. Only the criteria built above select the tree.
                            bomexplosiontreedata = ibomdailInstance.GetBOMExplosionTree(-1, -1, criteria, LoginDTO);

                            if (bomexplosiontreedata.Count > 0)
                            {
                                for (int l = 0; l < bomexplosiontreedata.Count; l++)
                                {
                                    // Only rows marked "I" become material lines; rows with any
                                    // other marker are skipped. Because the serial number comes
                                    // from l, skipped rows leave gaps: if rows 0 and 2 are items
                                    // and row 1 is not, the lines are numbered 1 and 3.
                                    if (bomexplosiontreedata[l].ChildItemOrTemplate == "I")
                                    {
                                        IndentMaterialDTO indentmaterial = new IndentMaterialDTO();
                                        // The required quantity is rounded to two decimal places.
                                        // For example, a RequiredProductionQuantity of 0.3333
                                        // times a Quantity of 10 gives 3.333, which becomes 3.33.
                                        // The final quantity copies this rounded value, while the
                                        // adjust, net and total quantities are scaled by Quantity
                                        // without rounding.
                                        indentmaterial.IndentMaterialRequiredQuantity = Math.Round((Convert.ToDouble(bomexplosiontreedata[l].RequiredProductionQuantity) * Quantity), 2);
                                        // Convert.ToInt16 throws past 32767 rows, and
                                        // Convert.ToByte on the next value throws for a Level
                                        // above 255. Either error rolls back the call.
                                        indentmaterial.IndentMaterialSlNo = Convert.ToInt16(l + 1);
                                        indentmaterial.IndentMaterialAdjustQuantity = Convert.ToDouble(bomexplosiontreedata[l].AdjustQuantity) * Quantity;
                                        indentmaterial.IndentMaterialFinalQuantity = indentmaterial.IndentMaterialRequiredQuantity;
                                        indentmaterial.IndentMaterialLevel = Convert.ToByte(bomexplosiontreedata[l].Level);
                                        indentmaterial.IndentMaterialMaterialRequiredPer = Convert.ToDouble(bomexplosiontreedata[l].PerProductionQuantity);
                                        indentmaterial.IndentMaterialMaterialSlNo = 1;
                                        indentmaterial.IndentMaterialNetQuantity = Convert.ToDouble(bomexplosiontreedata[l].NetQuantity) * Quantity;
                                        indentmaterial.IndentMaterialProcessForQty = (Quantity);
                                        indentmaterial.IndentMaterialTotalQuantity = Convert.ToDouble(bomexplosiontreedata[l].Quantity) * Quantity;
                                        indentmaterial.IndentMaterialType = (int)RmOrFgTypes.RawMaterial;
                                        indentmaterial.IndentMaterialWastePercentage = 0;
                                        indentmaterial.ItemId = bomexplosiontreedata[l].ItemId;

                                        // Raw-material lines are charged to the current stage: its
                                        // item as the item processed for, and its process.
                                        indentmaterial.ProcessForItemId = StageDatas[i].ItemId;
                                        indentmaterial.ProcessId = StageDatas[i].ProcessId;
                                        indentmaterial.SKUId = bomexplosiontreedata[l].SKUId;
                                        indentmaterial.UOMId = bomexplosiontreedata[l].UOMId;

                                        indentMaterialdetaildata.Add(indentmaterial);
                                    }
                                }
                            }
                        }
                        // The header is built exactly as in the first-stage branch, including the
                        // transaction type chosen from LocationType and the work center's
                        // in-charge as receiver.
                        IndentDTO indentdto = new IndentDTO();

                        IBizTransactionTypeDAL biztransactiondal = new BizTransactionTypeDAL();
                        List<BIZTransactionTypePicklistDTO> biztransactiondatas = new List<BIZTransactionTypePicklistDTO>();
                        if (StageDatas[i].LocationType == (int)LocationType.InHouse)
                        {
                            indentdto.BizTransactionTypeBIZTransactionTypeClassId = (int)BizTransactionTypeClasses.WorkOrderForInHouse;
                            indentdto.BizTransactionTypeId = inhousebiz;
                            indentdto.IndentNature = (int)IndentNature.InHouseProduction;
                        }
                        if (StageDatas[i].LocationType == (int)LocationType.SubconInHouse || StageDatas[i].LocationType == (int)LocationType.SubconOutSide)
                        {
                            indentdto.BizTransactionTypeBIZTransactionTypeClassId = (int)BizTransactionTypeClasses.WorkOrderForSubcontract;
                            indentdto.BizTransactionTypeId = subconbiz;
                            indentdto.IndentNature = (int)IndentNature.JobWork;
                        }
                        indentdto.OUId = LoginDTO.WorkOUId;
                        indentdto.ChangeReasonId = -1;
                        indentdto.IndentExpectedCompletionDate = System.DateTime.UtcNow;
                        indentdto.IndentExpectedFirstDeliveryDate = System.DateTime.UtcNow;
                        indentdto.IndentIndentDate = System.DateTime.UtcNow;
                        indentdto.IndentIndentType = 0;
                        indentdto.IndentReferenceDate = System.DateTime.UtcNow;
                        indentdto.IndentReferenceNumber = "";
                        indentdto.IndentVersion = 1;
                        indentdto.PartyBranchId = StageDatas[i].PartyBranchId;
                        indentdto.PeriodId = LoginDTO.WorkPeriodId;
                        indentdto.ProcessId = StageDatas[i].ProcessId;
                        var workcenter = ilazyLoadingFrameDAL.Get<WorkCenter>(StageDatas[i].WorkCenterId, LoginDTO);
                        indentdto.ReceivedbyId = workcenter.Incharge.Id;
                        indentdto.WorkCenterId = StageDatas[i].WorkCenterId;

                        IndentDetailDTO indentdetailmm = new IndentDetailDTO();
                        indentdetailmm.IndentDetailSlNo = 1;
                        indentdetailmm.MMDetailId = -1;
                        indentdetailmm.LinkTypeId = (int)CustomCode.Indent.LinkTypes.None;
                        indentdetailmm.ItemId = StageDatas[i].OutputItemId;
                        indentdetailmm.SKUId = StageDatas[i].OutputSKUId;
                        indentdetailmm.RoutingId = StageDatas[i].RoutingId;
                        indentdetailmm.IndentDetailPlannedQuantity = Quantity;
                        indentdetailmm.IndentDetailRate = StageDatas[i].StandaredRate;
                        indentdetailmm.NestingPlanId = -1;
                        indentdetailmm.RoutingDetailId = StageDatas[i].RoutingDetailId;
                        // This block links the stages together. Stage i consumes stage i-1's
                        // output item and SKU, and records stage i-1's item and process.
                        if (i != 0)
                        {
                            IndentMaterialDTO indentMaterialdetailmm1 = new IndentMaterialDTO();
                            // The carried-over line uses Quantity unchanged for the required,
                            // final, net, process-for and total figures, so one unit of the
                            // previous output is assumed per unit planned.
                            indentMaterialdetailmm1.IndentMaterialRequiredQuantity = Quantity;
                            // Its serial number is i, so the second stage (i = 1) gets 1 and the
                            // third gets 2. This line is added after the BOM lines, so it comes
                            // last in the list.
                            indentMaterialdetailmm1.IndentMaterialSlNo = Convert.ToInt16(i);
                            indentMaterialdetailmm1.IndentMaterialAdjustQuantity = 0;
                            indentMaterialdetailmm1.IndentMaterialFinalQuantity = Quantity;
                            indentMaterialdetailmm1.IndentMaterialLevel = 0;
                            indentMaterialdetailmm1.IndentMaterialMaterialRequiredPer = 1;
                            indentMaterialdetailmm1.IndentMaterialMaterialSlNo = 1;
                            indentMaterialdetailmm1.IndentMaterialNetQuantity = Quantity;
                            indentMaterialdetailmm1.IndentMaterialProcessForQty = Quantity;
                            indentMaterialdetailmm1.IndentMaterialTotalQuantity = Quantity;
                            indentMaterialdetailmm1.IndentMaterialType = 1;
                            indentMaterialdetailmm1.IndentMaterialWastePercentage = 0;
                            indentMaterialdetailmm1.ItemId = StageDatas[i - 1].OutputItemId;
                            indentMaterialdetailmm1.ProcessForItemId = StageDatas[i - 1].ItemId;
                            indentMaterialdetailmm1.ProcessId = StageDatas[i - 1].ProcessId;
                            indentMaterialdetailmm1.SKUId = StageDatas[i - 1].OutputSKUId;
                            // The UOM is the caller's UOMId, not the previous stage's output UOM.
                            indentMaterialdetailmm1.UOMId = UOMId;
                            indentMaterialdetaildata.Add(indentMaterialdetailmm1);
                        }
                        // Materials are copied in the order they were gathered: BOM item rows
                        // first, then the line for the previous stage's output.
                        for (int m = 0; m < indentMaterialdetaildata.Count; m++)
                        {
                            indentdetailmm.IndentMaterialArray.Add(indentMaterialdetaildata[m]);
                        }
                        indentdto.IndentDetailArray.Add(indentdetailmm);
                        indentdtolist.Add(indentdto);
                    }
                }
                // The session is committed only after every stage has been processed. Any
                // exception before this point skips the commit and goes to the rollback.
                ilazyLoadingFrameDAL.Commit();
                return indentdtolist;
            }
            catch (Exception ex)
            {
                // If the session constructor itself failed, the reference is still null, and there
                // is nothing to roll back.
                if (ilazyLoadingFrameDAL != null)
                { ilazyLoadingFrameDAL.Rollback(); }
                // The exception is passed on to the caller after the rollback, so no partial list
                // is ever returned.
                throw ex;
            }
            finally
            {
                // Both references are cleared whether the call succeeded or failed. Nothing else
                // is released here.
                ilazyLoadingFrameDAL = null;
                ICommonFunctionFrameDALInstance = null;
            }
        }
        #endregion CreateIndentFromRouting
    }
}

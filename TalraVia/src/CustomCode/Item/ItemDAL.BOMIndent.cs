/*
 * Builds a list of unsaved indent DTOs from a routing version, one indent per routing step, each
 * listing the materials that step needs for a requested quantity. BOMIndent first reads the
 * routing rows and checks that every production stage in the item's level-0 BOM has at least one
 * routing row. It then picks a BOM and, for each routing row, asks BOMDAL.GetBOMExplosionTree for
 * that stage's materials and scales them by Quantity. Every step after the first also gets the
 * previous step's output as an extra input, so the rows must be processed in routing order. All
 * reads share one lazy-loading session, which is committed on success and rolled back on any
 * exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;        
using TalraVia.DTO;
using TalraVia.DTO.Indent;
using TalraVia.CustomCode.BOM;
using TalraVia.DTO.BOM;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL : IItemDAL
    {
        #region BOMIndent
        /// <summary>
        /// Returns the indents in routing SlNo order. DefaultBomId of -1 drops the DefaultBOMID
        /// filter from the stage check and uses the item's own DefaultBOM for the BOM lookup; any
        /// other value is applied to both. inhousebiztype and subconbiztype are assigned according
        /// to each row's LocationType. Quantity scales every material figure and is the planned
        /// quantity on each indent detail. Throws NotFoundException when the routing has no usable
        /// rows, when a BOM stage has no routing row, or when the first step yields no "I"
        /// materials.
        /// </summary>
        public List<IndentDTO> BOMIndent(int RoutingVersionId, int SKUId, double Quantity, int inhousebiztype, int subconbiztype, int DefaultBomId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
           // Declared outside the try so the catch block can roll back the session. It stays null
           // if the session constructor throws, which is why the catch checks for null.
           IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
           ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string query = " ";
                // One session serves the whole method: every query and Get goes through this
                // instance, and so does the closing Commit or Rollback.
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                List<IndentDTO> indentDTOList = new List<IndentDTO>();
                List<ItemRoutingDTO> itemRoutingDTOList = new List<ItemRoutingDTO>();
                // HQL joins each routing version detail to its routing, the routed item, the
                // process, party branch, work center, output item, output SKU and the output
                // item's stock UOM. These are inner joins in the where clause, so a detail that is
                // missing any of them is dropped. Rows with LocationType 3 are excluded. SlNo
                // order matters because each later step takes the step before it as its input.
                query = "Select   " +
                        "   routing.Id as RoutingId, routing.Name as RoutingName ,routing.ProductType as ProductType ,"+
                        "   routing.Item.Id as ItemId,item.Code as ItemCode,item.Name as ItemName ,"+
                        "   rouverdetail.Stage as Stage,rouverdetail.Step as Step,"+
                        "   rouverdetail.Process.Id as ProcessId, process.Name as ProcessName,"+
                        "   rouverdetail.PartyBranch.Id as PartyBranchId,partybranch.Name as PartyBranchName,"+
                        "   rouverdetail.StandaredRate as StandaredRate,rouverdetail.LocationType as LocationType,"+
                        "   rouverdetail.WorkCenter.Id as WorkCenterId,workcenter.Name as WorkCenterName,"+
                        "   outputitem.StockUOM.Id as UOMId, uom.Name as UOMName,"+
                        "   rouverdetail.OutputItem.Id as OutputItemId, outputitem.Code as OutputItemCode,outputitem.Name as OutputItemName,"+
                        "   rouverdetail.OutputSKU.Id as OutputSKUId, outputsku.Code as OutputSKUCode,outputsku.Name as OutputSKUName,rouverdetail.Id as RoutingDetailId,rouverdetail.ManufacturingLeadTime as ManufacturingLeadTime, rouverdetail.LeadTimeUOM as LeadTimeUOM"+

                        "   from  Routing  routing ,RoutingVersion routingversion,RoutingVersionDetail rouverdetail,Process process,PartyBranch partybranch,WorkCenter workcenter,UOM uom,Item item,Item outputitem,SKU outputsku"+
                        "   where "+
                        "   routingversion.Routing.Id =routing.Id "+
                        "   and rouverdetail.RoutingVersion.Id =routingversion.Id "+
                        "   and rouverdetail.Process.Id =process.Id "+
                        "   and rouverdetail.PartyBranch.Id =partybranch.Id  "+
                        "   and rouverdetail.WorkCenter.Id =workcenter.Id  "+
                        "   and routing.Item.Id =item.Id "+
                        "   and outputitem.StockUOM.Id =uom.Id "+
                        "   and rouverdetail.OutputItem.Id =outputitem.Id "+
                        "   and rouverdetail.OutputSKU.Id =outputsku.Id "+
                        "   and routingversion.Id =:routingversionid"+
                        "   and rouverdetail.LocationType<>3 "+
                        "   order by rouverdetail.SlNo ";

                // The version id is supplied as the named parameter routingversionid. The string
                // that ChangedByNamedParam returns is the one executed.
                string[] qparameter = { "routingversionid" };
                object[] qvalue = { RoutingVersionId };
                query = commonFunctionFrameDAL.ChangedByNamedParam(query, qparameter, qvalue);
                itemRoutingDTOList = genericLazyLoadingFrameDAL.GetDistinctFieldsFromEachTableQuery<ItemRoutingDTO>(query, LoginDTO);
                // An empty list stops the method here, before any BOM lookup, because the code
                // below reads itemRoutingDTOList[0].
                if(itemRoutingDTOList.Count==0)
                {
                    throw new NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0143);
                }

                // Collects the distinct production stages of level-0 BOM details whose header has
                // STATUS 1 and the fixed TODATE literal, for the routed item.
                string bomstagequery = "";
                // Only a real DefaultBomId narrows the stage list to that default BOM. With -1,
                // every matching BOM header of the item contributes its stages.
                if(DefaultBomId!=-1)
                {
                    bomstagequery= "select distinct(b.PRODUCTIONSTAGE) from MBOM a, MBOMDETAIL b where a.BOMID =b.BOMID and  a.PRODUCTIONITEMID  =:itemid and a.STATUS=1 and a.TODATE ='9999-12-31' and b.BOMLEVEL =0\r\n";
                    bomstagequery = bomstagequery + " and  a.DEFAULTBOMID=" + DefaultBomId.ToString();
                }
                else
                {
                    bomstagequery = "select distinct(b.PRODUCTIONSTAGE) from MBOM a, MBOMDETAIL b where a.BOMID =b.BOMID and  a.PRODUCTIONITEMID  =:itemid and a.STATUS=1 and a.TODATE ='9999-12-31' and b.BOMLEVEL =0\r\n";
                }

                string[] qbomparameter = { "itemid" };
                // All rows come from one routing version, so they share one routing and one routed
                // item. The first row's ItemId therefore stands for the item throughout the
                // method.
                object[] qbomvalue = { itemRoutingDTOList[0].ItemId };
                bomstagequery = commonFunctionFrameDAL.ChangedByNamedParam(bomstagequery, qbomparameter, qbomvalue);

                // Raw SQL; each element of the returned list is one stage value.
                IList bomlist = genericLazyLoadingFrameDAL.ExceuteSelectQuery(bomstagequery, LoginDTO);

                // Each BOM stage must equal the Stage of at least one routing row after both are
                // trimmed. For example, BOM stage "2 " matches routing stage "2", but BOM stage 4
                // against routing stages 1 to 3 throws with stage 4 in the message. An empty stage
                // list skips the check entirely.
                if (bomlist.Count != 0)
                {
                    for (int i = 0; i < bomlist.Count; i++)
                    {
                        // k starts at 1 (no match yet). It drops to 0 on the first matching
                        // routing row, and the break ends the inner scan for that stage.
                        int k = 1;
                        for (int j = 0; j < itemRoutingDTOList.Count; j++)
                        {
                            string Stage = Convert.ToString(bomlist[i]);
                            if (Stage.Trim() == itemRoutingDTOList[j].Stage.Trim())
                            {
                                k = 0;
                                break;
                            }
                        }
                        if (k == 1)
                        {
                            throw new NotFoundException("Routing entries not found for the stage number "+ bomlist[i]);
                        }
                    }
                }

                // Both branches build the same BOM query; they differ only in where the
                // defaultbomid value comes from.
                if (DefaultBomId != -1)
                {
                    // Selects the item's BOM entities under the given default BOM whose ToDate
                    // equals the fixed literal.
                    query = "select \r\n" +
                    "                bom\r\n" +
                    "            from \r\n" +
                    "                BOM bom\r\n" +
                    "            where 1=1 and bom.BOMProductionItem.Id=:itemid and bom.DefaultBOM.Id=:defaultbomid and bom.ToDate='9999-12-31 00:00:00.000'\r\n";

                    string[] qparameters = { "itemid", "defaultbomid" };
                    object[] qvalues = { itemRoutingDTOList[0].ItemId, DefaultBomId };
                    query = commonFunctionFrameDAL.ChangedByNamedParam(query, qparameters, qvalues);
                }
                else
                {
                    // With no DefaultBomId supplied, the item is loaded through the same session
                    // so that its own DefaultBOM id can fill the parameter.
                    TalraVia.Poco.Item itema = genericLazyLoadingFrameDAL.Get<TalraVia.Poco.Item>(itemRoutingDTOList[0].ItemId, LoginDTO);

                    query = "select \r\n" +
                    "                bom\r\n" +
                    "            from \r\n" +
                    "                BOM bom\r\n" +
                    "            where 1=1 and bom.BOMProductionItem.Id=:itemid and bom.DefaultBOM.Id=:defaultbomid and bom.ToDate='9999-12-31 00:00:00.000'\r\n";

                    string[] qparameters = { "itemid", "defaultbomid" };
                    object[] qvalues = { itemRoutingDTOList[0].ItemId, itema.DefaultBOM.Id };
                    query = commonFunctionFrameDAL.ChangedByNamedParam(query, qparameters, qvalues);
                }


                // If several BOMs match, the last one in the returned list is used everywhere: its
                // VersionName and Id go into every explosion criteria, and its Id into every
                // indent detail. If none match, the loop below is skipped, and an empty list is
                // committed and returned.
                IList<TalraVia.Poco.BOM> BOMList = genericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.BOM>(query, LoginDTO);

                if (BOMList.Count > 0)
                {       
                    // One iteration per routing row. Each iteration either adds exactly one
                    // IndentDTO to indentDTOList or throws, so indentDTOList[i - 1] in the else
                    // branch is always the indent built for itemRoutingDTOList[i - 1].
                    for (int i = 0; i < itemRoutingDTOList.Count; i++)
                    {
                        // The criteria are rebuilt for each row. Of the six attribute values, only
                        // ProductionStage can differ between rows, because ItemId is the routed
                        // item and the rest come from Quantity and the chosen BOM.
                        List<AttributesCriteriaDTO> BOMattributeslist = new List<AttributesCriteriaDTO>();
                        List<SectionCriteriaDTO> BOMsectionslist = new List<SectionCriteriaDTO>();
                        CriteriaDTO BOMcriteria = new CriteriaDTO();
                        AttributesCriteriaDTO BOMattributes = new AttributesCriteriaDTO();

                        BOMattributes = new AttributesCriteriaDTO();
                        // ItemId is the routed item taken from the routing header, not the step's
                        // output item.
                        BOMattributes.FieldName = "ItemId";
                        BOMattributes.OperationType = CriteriaDTO.OperationType.EqualTo;
                        BOMattributes.FieldValue = itemRoutingDTOList[i].ItemId;
                        BOMattributes.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        BOMattributeslist.Add(BOMattributes);

                        BOMattributes = new AttributesCriteriaDTO();
                        BOMattributes.FieldName = "QuantityForBom";
                        BOMattributes.OperationType = CriteriaDTO.OperationType.EqualTo;
                        BOMattributes.FieldValue = Quantity;
                        BOMattributes.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        BOMattributeslist.Add(BOMattributes);

                        BOMattributes = new AttributesCriteriaDTO();
                        BOMattributes.FieldName = "VersionName";
                        BOMattributes.OperationType = CriteriaDTO.OperationType.EqualTo;
                        // VersionName and Id both come from the last entry of BOMList, so every
                        // step explodes the same BOM, filtered by its own stage.
                        BOMattributes.FieldValue = BOMList[BOMList.Count - 1].VersionName;
                        BOMattributes.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        BOMattributeslist.Add(BOMattributes);

                        BOMattributes = new AttributesCriteriaDTO();
                        BOMattributes.FieldName = "BOMId";
                        BOMattributes.OperationType = CriteriaDTO.OperationType.EqualTo;
                        BOMattributes.FieldValue = BOMList[BOMList.Count - 1].Id;
                        BOMattributes.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        BOMattributeslist.Add(BOMattributes);

                        BOMattributes = new AttributesCriteriaDTO();
                        BOMattributes.FieldName = "BOMType";
                        BOMattributes.OperationType = CriteriaDTO.OperationType.EqualTo;
                        BOMattributes.FieldValue = 5;
                        BOMattributes.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        BOMattributeslist.Add(BOMattributes);

                        BOMattributes = new AttributesCriteriaDTO();
                        BOMattributes.FieldName = "ProductionStage";
                        BOMattributes.OperationType = CriteriaDTO.OperationType.EqualTo;
                        // The stage is wrapped in single quotes, so for stage 3 the field value is
                        // the text '3'.
                        BOMattributes.FieldValue = "'" + itemRoutingDTOList[i].Stage + "'";
                        BOMattributes.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                        BOMattributeslist.Add(BOMattributes);


                        // The six attributes go into a single section, with AND joins on each
                        // attribute and on the section.
                        SectionCriteriaDTO section = new SectionCriteriaDTO();
                        section.AttributesCriteriaList = BOMattributeslist;
                        section.OperationType = CriteriaDTO.SectionOperationType.AND;
                        BOMsectionslist.Add(section);

                        BOMcriteria.SectionCriteriaList = BOMsectionslist;

                        // A new BOMDAL fetches this stage's explosion tree for each row. The
                        // returned list drives the material rows built below.
                        IBOMDAL BomDAL=new BOMDAL();
                        List<BOMItemDetailDTO> BOMItemDetailDTOList = BomDAL.GetBOMExplosionTree(-1, -1, BOMcriteria, LoginDTO, false);

                        // The first routing row has no predecessor, so its materials come from the
                        // BOM alone. Later rows take the else branch, which also carries forward
                        // the previous step's output.
                        if (i == 0)
                        {
                            // Only the first step requires a non-empty explosion. A later step
                            // with no BOM rows still gets the carried-forward material.
                            if(BOMItemDetailDTOList.Count==0)
                            {
                                throw new NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0144);
                            }

                            IndentDTO indentDTO = new IndentDTO();

                            // LocationType 0 takes inhousebiztype with IndentNature 1, and
                            // LocationType 1 or 2 takes subconbiztype with IndentNature 2. Any
                            // other value leaves both properties as they were when the DTO was
                            // created, and the transaction type is still loaded with that value.
                            if (itemRoutingDTOList[i].LocationType == 0)
                            {
                                indentDTO.BizTransactionTypeId = inhousebiztype;
                                indentDTO.IndentNature = 1;
                            }
                            else if (itemRoutingDTOList[i].LocationType == 1 || itemRoutingDTOList[i].LocationType == 2)
                            {
                                indentDTO.BizTransactionTypeId = subconbiztype;
                                indentDTO.IndentNature = 2;
                            }
                            int storeid = -1;
                            // The transaction type is loaded to find its store. That store id
                            // scopes every stock lookup for this indent.
                            Evrenia.AdminDAL.Poco.BIZTransactionType bizp = genericLazyLoadingFrameDAL.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(indentDTO.BizTransactionTypeId, LoginDTO);
                            storeid = bizp.Store.Id;
                            // The organisational unit and period come from the login. The four
                            // date fields each take the UTC time at the moment their own line
                            // runs.
                            indentDTO.OUId = LoginDTO.WorkOUId;
                            indentDTO.ChangeReasonId = -1;
                            indentDTO.IndentExpectedCompletionDate = System.DateTime.UtcNow;
                            indentDTO.IndentExpectedFirstDeliveryDate = System.DateTime.UtcNow;
                            indentDTO.IndentIndentDate = System.DateTime.UtcNow;
                            indentDTO.IndentIndentType = 0;
                            indentDTO.IndentReferenceDate = System.DateTime.UtcNow;
                            indentDTO.IndentReferenceNumber = "";
                            indentDTO.IndentVersion = 1;
                            indentDTO.PartyBranchId = itemRoutingDTOList[i].PartyBranchId;
                            indentDTO.PeriodId = LoginDTO.WorkPeriodId;
                            indentDTO.ProcessId = itemRoutingDTOList[i].ProcessId;
                            // The work center is loaded so that its in-charge becomes the indent's
                            // receiver. The work center id itself is copied straight from the
                            // routing row.
                            TalraVia.Poco.WorkCenter workcenterpoco = genericLazyLoadingFrameDAL.Get<TalraVia.Poco.WorkCenter>(itemRoutingDTOList[i].WorkCenterId, LoginDTO);
                            indentDTO.ReceivedbyId = workcenterpoco.Incharge.Id;
                            indentDTO.WorkCenterId = itemRoutingDTOList[i].WorkCenterId;

                            // Each indent holds exactly one detail, with SlNo 1. It covers this
                            // step's output item and SKU, at the full requested Quantity and the
                            // routing's standard rate.
                            IndentDetailDTO indentDetailDTO = new IndentDetailDTO();
                            indentDetailDTO.IndentDetailSlNo = 1;
                            indentDetailDTO.MMDetailId = -1;
                            indentDetailDTO.LinkTypeId = -1899997952;
                            indentDetailDTO.ItemId = itemRoutingDTOList[i].OutputItemId;
                            indentDetailDTO.SKUId = itemRoutingDTOList[i].OutputSKUId;
                            indentDetailDTO.RoutingId = itemRoutingDTOList[i].RoutingId;
                            indentDetailDTO.IndentDetailPlannedQuantity = Quantity;
                            indentDetailDTO.IndentDetailRate = itemRoutingDTOList[i].StandaredRate;
                            indentDetailDTO.NestingPlanId = -1;
                            indentDetailDTO.RoutingDetailId = itemRoutingDTOList[i].RoutingDetailId;
                            // Ties the detail to the BOM chosen above, the last entry of BOMList.
                            indentDetailDTO.BomId = BOMList[BOMList.Count - 1].Id;

                            List<IndentMaterialDTO> indentMaterialDTOList = new List<IndentMaterialDTO>();

                            if (BOMItemDetailDTOList.Count > 0)
                            {
                                for (int j = 0; j < BOMItemDetailDTOList.Count; j++)
                                {
                                    // Only explosion rows marked "I" become materials. The SlNo
                                    // given to a kept row is provisional, because the list is
                                    // renumbered after the scan.
                                    if (BOMItemDetailDTOList[j].ChildItemOrTemplate == "I")
                                    {
                                        IndentMaterialDTO indentMaterialDTO = new IndentMaterialDTO();
                                        // UomNoOfDecimal sets the rounding precision for this
                                        // material's quantities.
                                        int decimalplace = BOMItemDetailDTOList[j].UomNoOfDecimal;
                                        // The per-unit requirement is TotalFinalQuantity divided
                                        // by BomHeadQuantity, rounded with Math.Round's default
                                        // to-even rule. A quotient of 0.125 rounded to 2 decimals
                                        // therefore becomes 0.12.
                                        indentMaterialDTO.IndentMaterialMaterialRequiredPer = Math.Round(Convert.ToDouble((BOMItemDetailDTOList[j].TotalFinalQuantity) / (BOMItemDetailDTOList[j].BomHeadQuantity)), decimalplace);
                                        // For a whole-number UOM the unrounded value is passed
                                        // through Math.Ceiling, so a fractional requirement is
                                        // rounded up: 2.5 becomes 3.
                                        if (decimalplace == 0)
                                        {
                                            indentMaterialDTO.IndentMaterialRequiredQuantity = Convert.ToDouble(BOMItemDetailDTOList[j].TotalFinalQuantity * Convert.ToDecimal(Quantity) / (BOMItemDetailDTOList[j].BomHeadQuantity));
                                            indentMaterialDTO.IndentMaterialRequiredQuantity = Math.Ceiling(indentMaterialDTO.IndentMaterialRequiredQuantity);
                                        }
                                        else
                                        {
                                            // The BOM quantity is scaled by Quantity in decimal
                                            // arithmetic and rounded once at the end.
                                            // TotalFinalQuantity 3, BomHeadQuantity 4 and Quantity
                                            // 10 give 7.5, which stays 7.5 at 1 or 2 decimals,
                                            // while the whole-number branch gives 8. A zero
                                            // BomHeadQuantity throws DivideByZeroException, which
                                            // leads to the rollback in the catch.
                                            indentMaterialDTO.IndentMaterialRequiredQuantity = Math.Round(Convert.ToDouble(BOMItemDetailDTOList[j].TotalFinalQuantity * Convert.ToDecimal(Quantity) / (BOMItemDetailDTOList[j].BomHeadQuantity)), decimalplace);
                                        }
                                        // Provisional value; the renumbering loop after the scan
                                        // assigns the final 1-based SlNo.
                                        indentMaterialDTO.IndentMaterialSlNo = Convert.ToInt16(j + 1);
                                        // In the first step, the adjust quantity is scaled by
                                        // Quantity but not rounded, unlike in later steps.
                                        indentMaterialDTO.IndentMaterialAdjustQuantity = Convert.ToDouble(BOMItemDetailDTOList[j].AdjustQuantity) * Quantity;
                                        // The final quantity copies the already rounded required
                                        // quantity; the adjust quantity is not added to it.
                                        indentMaterialDTO.IndentMaterialFinalQuantity = indentMaterialDTO.IndentMaterialRequiredQuantity;
                                        // The first step keeps the explosion's Level.
                                        // Convert.ToByte throws OverflowException for a level
                                        // outside 0 to 255.
                                        indentMaterialDTO.IndentMaterialLevel = Convert.ToByte(BOMItemDetailDTOList[j].Level);
                                        indentMaterialDTO.IndentMaterialMaterialSlNo = 1;
                                        // Whole-number UOMs copy the rounded-up required quantity
                                        // into net and total. Fractional UOMs derive net and total
                                        // from the BOM row's own NetQuantity and Quantity instead.
                                        if (decimalplace == 0)
                                        {
                                            indentMaterialDTO.IndentMaterialNetQuantity = indentMaterialDTO.IndentMaterialRequiredQuantity;
                                            indentMaterialDTO.IndentMaterialProcessForQty = Quantity;
                                            indentMaterialDTO.IndentMaterialTotalQuantity = indentMaterialDTO.IndentMaterialRequiredQuantity;
                                        }
                                        else
                                        {
                                            // Net quantity is rounded per unit, multiplied, and
                                            // then rounded again. NetQuantity 1.234, Quantity 3
                                            // and 2 decimals give 1.23 × 3 = 3.69, not the 3.70
                                            // that rounding 3.702 would give.
                                            indentMaterialDTO.IndentMaterialNetQuantity = Math.Round(Math.Round(Convert.ToDouble(BOMItemDetailDTOList[j].NetQuantity), decimalplace) * Quantity, decimalplace);
                                            indentMaterialDTO.IndentMaterialProcessForQty = Quantity;
                                            // Total quantity follows the same round, multiply,
                                            // round sequence, using the BOM row's Quantity.
                                            indentMaterialDTO.IndentMaterialTotalQuantity = Math.Round(Math.Round(Convert.ToDouble(BOMItemDetailDTOList[j].Quantity), decimalplace) * Quantity, decimalplace);
                                        }

                                        // IOTypeName is lowered before comparing. "output" and
                                        // "waste" give type 1, while "input" and any other text
                                        // give type 0. A null IOTypeName throws
                                        // NullReferenceException.
                                        if (BOMItemDetailDTOList[j].IOTypeName.ToLower() == "output")
                                        {
                                            indentMaterialDTO.IndentMaterialType = 1;
                                        }
                                        else if (BOMItemDetailDTOList[j].IOTypeName.ToLower() == "input")
                                        {
                                            indentMaterialDTO.IndentMaterialType = 0;
                                        }
                                        else if (BOMItemDetailDTOList[j].IOTypeName.ToLower() == "waste")
                                        {
                                            indentMaterialDTO.IndentMaterialType = 1;
                                        }
                                        else
                                        {
                                            indentMaterialDTO.IndentMaterialType = 0;
                                        }
                                        // The first step records a waste percentage of zero for
                                        // every material.
                                        indentMaterialDTO.IndentMaterialWastePercentage = 0;
                                        indentMaterialDTO.ItemId = BOMItemDetailDTOList[j].ItemId;
                                        // ProcessForItemId is the routed item, and ProcessId is
                                        // the current step's process.
                                        indentMaterialDTO.ProcessForItemId = itemRoutingDTOList[i].ItemId;
                                        indentMaterialDTO.ProcessId = itemRoutingDTOList[i].ProcessId;
                                        indentMaterialDTO.SKUId = BOMItemDetailDTOList[j].SKUId;
                                        indentMaterialDTO.UOMId = BOMItemDetailDTOList[j].UOMId;
                                        // Reads the current stock of this SKU and item in the
                                        // indent's OU and the transaction type's store. The
                                        // numeric ids are concatenated into the SQL text.
                                        IList bomsktstockList = genericLazyLoadingFrameDAL.ExceuteSelectQuery("SELECT QUANTITY FROM TSTOCKPOSITION where OUID =" + indentDTO.OUId.ToString() + " and SKUID =" + indentMaterialDTO.SKUId.ToString() + " and ITEMID = " + indentMaterialDTO.ItemId.ToString() + " and STOREID = " + storeid.ToString(), LoginDTO);

                                        // Only the first row's QUANTITY is read. When no row comes
                                        // back, IndentMaterialStockQuantity keeps the value it had
                                        // when the DTO was created.
                                        if (bomsktstockList.Count > 0)
                                        {
                                            indentMaterialDTO.IndentMaterialStockQuantity = Convert.ToDouble(bomsktstockList[0]);
                                        }
                                        indentMaterialDTOList.Add(indentMaterialDTO);
                                    }

                                }
                            }

                            // The first step must yield at least one "I" material. Otherwise the
                            // whole call throws and the session is rolled back.
                            if (indentMaterialDTOList.Count == 0)
                            {
                                throw new NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0145);
                            }

                            // Renumbers SlNo 1 to n in list order, so skipped non-"I" rows leave
                            // no gaps. For example, kept rows j = 0 and j = 2, with provisional
                            // numbers 1 and 3, become 1 and 2.
                            for (int j = 0; j < indentMaterialDTOList.Count; j++)
                            {
                                indentMaterialDTOList[j].IndentMaterialSlNo = Convert.ToInt16(j + 1);
                                indentDetailDTO.IndentMaterialArray.Add(indentMaterialDTOList[j]);
                            }

                            // The indent is appended at index 0 here, and every later step appends
                            // at its own index i.
                            indentDTO.IndentDetailArray.Add(indentDetailDTO);
                            indentDTOList.Add(indentDTO);

                        }
                        else
                        {
                            // The header and detail are built the same way as for the first step.
                            // The differences lie in the material rows and in the extra
                            // carried-forward input added after the scan.
                            IndentDTO indentDTO = new IndentDTO();

                            if (itemRoutingDTOList[i].LocationType == 0)
                            {
                                indentDTO.BizTransactionTypeId = inhousebiztype;
                                indentDTO.IndentNature = 1;
                            }
                            else if (itemRoutingDTOList[i].LocationType == 1 || itemRoutingDTOList[i].LocationType == 2)
                            {
                                indentDTO.BizTransactionTypeId = subconbiztype;
                                indentDTO.IndentNature = 2;
                            }
                            int storeid = -1;
                            Evrenia.AdminDAL.Poco.BIZTransactionType bizp = genericLazyLoadingFrameDAL.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(indentDTO.BizTransactionTypeId, LoginDTO);
                            storeid = bizp.Store.Id;
                            indentDTO.OUId = LoginDTO.WorkOUId;
                            indentDTO.ChangeReasonId = -1;
                            indentDTO.IndentExpectedCompletionDate = System.DateTime.UtcNow;
                            indentDTO.IndentExpectedFirstDeliveryDate = System.DateTime.UtcNow;
                            indentDTO.IndentIndentDate = System.DateTime.UtcNow;
                            indentDTO.IndentIndentType = 0;
                            indentDTO.IndentReferenceDate = System.DateTime.UtcNow;
                            indentDTO.IndentReferenceNumber = "";
                            indentDTO.IndentVersion = 1;
                            indentDTO.PartyBranchId = itemRoutingDTOList[i].PartyBranchId;
                            indentDTO.PeriodId = LoginDTO.WorkPeriodId;
                            indentDTO.ProcessId = itemRoutingDTOList[i].ProcessId;
                            TalraVia.Poco.WorkCenter workcenterpoco = genericLazyLoadingFrameDAL.Get<TalraVia.Poco.WorkCenter>(itemRoutingDTOList[i].WorkCenterId, LoginDTO);
                            indentDTO.ReceivedbyId = workcenterpoco.Incharge.Id;
                            indentDTO.WorkCenterId = itemRoutingDTOList[i].WorkCenterId;

                            IndentDetailDTO indentDetailDTO = new IndentDetailDTO();
                            indentDetailDTO.IndentDetailSlNo = 1;
                            indentDetailDTO.MMDetailId = -1;
                            indentDetailDTO.LinkTypeId = -1899997952;
                            indentDetailDTO.ItemId = itemRoutingDTOList[i].OutputItemId;
                            indentDetailDTO.SKUId = itemRoutingDTOList[i].OutputSKUId;
                            indentDetailDTO.RoutingId = itemRoutingDTOList[i].RoutingId;
                            indentDetailDTO.IndentDetailPlannedQuantity = Quantity;
                            indentDetailDTO.IndentDetailRate = itemRoutingDTOList[i].StandaredRate;
                            indentDetailDTO.NestingPlanId = -1;
                            indentDetailDTO.RoutingDetailId = itemRoutingDTOList[i].RoutingDetailId;
                            indentDetailDTO.BomId = BOMList[BOMList.Count-1].Id;

                            List<IndentMaterialDTO> indentMaterialDTOList = new List<IndentMaterialDTO>();

                            if (BOMItemDetailDTOList.Count > 0)
                            {
                                for (int j = 0; j < BOMItemDetailDTOList.Count; j++)
                                {
                                    // Same "I" filter and provisional numbering as in the first
                                    // step.
                                    if (BOMItemDetailDTOList[j].ChildItemOrTemplate == "I")
                                    {
                                        IndentMaterialDTO indentMaterialDTO = new IndentMaterialDTO();
                                        int decimalplace = BOMItemDetailDTOList[j].UomNoOfDecimal;
                                        indentMaterialDTO.IndentMaterialMaterialRequiredPer = Math.Round(Convert.ToDouble((BOMItemDetailDTOList[j].TotalFinalQuantity) / (BOMItemDetailDTOList[j].BomHeadQuantity)), decimalplace);
                                        if (decimalplace == 0)
                                        {
                                            indentMaterialDTO.IndentMaterialRequiredQuantity = Convert.ToDouble(BOMItemDetailDTOList[j].TotalFinalQuantity * Convert.ToDecimal(Quantity) / (BOMItemDetailDTOList[j].BomHeadQuantity));
                                            indentMaterialDTO.IndentMaterialRequiredQuantity = Math.Ceiling(indentMaterialDTO.IndentMaterialRequiredQuantity);
                                        }
                                        else
                                        {
                                            indentMaterialDTO.IndentMaterialRequiredQuantity = Math.Round(Convert.ToDouble(BOMItemDetailDTOList[j].TotalFinalQuantity * Convert.ToDecimal(Quantity) / (BOMItemDetailDTOList[j].BomHeadQuantity)), decimalplace);
                                        }
                                        indentMaterialDTO.IndentMaterialSlNo = Convert.ToInt16(j + 1);
                                        // Unlike the first step, the scaled adjust quantity is
                                        // rounded to the UOM's decimals.
                                        indentMaterialDTO.IndentMaterialAdjustQuantity = Math.Round(Convert.ToDouble(BOMItemDetailDTOList[j].AdjustQuantity) * Quantity, decimalplace);
                                        indentMaterialDTO.IndentMaterialFinalQuantity = indentMaterialDTO.IndentMaterialRequiredQuantity;
                                        // Later steps record every BOM material at level 0,
                                        // whatever Level the explosion reports.
                                        indentMaterialDTO.IndentMaterialLevel = 0;
                                        indentMaterialDTO.IndentMaterialMaterialSlNo = 1;
                                        if (decimalplace == 0)
                                        {
                                            indentMaterialDTO.IndentMaterialNetQuantity = indentMaterialDTO.IndentMaterialRequiredQuantity;
                                            indentMaterialDTO.IndentMaterialProcessForQty = Quantity;
                                            indentMaterialDTO.IndentMaterialTotalQuantity = indentMaterialDTO.IndentMaterialRequiredQuantity;
                                        }
                                        else
                                        {
                                            indentMaterialDTO.IndentMaterialNetQuantity = Math.Round(Math.Round(Convert.ToDouble(BOMItemDetailDTOList[j].NetQuantity), decimalplace) * Quantity, decimalplace);
                                            indentMaterialDTO.IndentMaterialProcessForQty = Quantity;
                                            indentMaterialDTO.IndentMaterialTotalQuantity = Math.Round(Math.Round(Convert.ToDouble(BOMItemDetailDTOList[j].Quantity), decimalplace) * Quantity, decimalplace);
                                        }

                                        if (BOMItemDetailDTOList[j].IOTypeName.ToLower() == "output")
                                        {
                                            indentMaterialDTO.IndentMaterialType = 1;
                                        }
                                        else if (BOMItemDetailDTOList[j].IOTypeName.ToLower() == "input")
                                        {
                                            indentMaterialDTO.IndentMaterialType = 0;
                                        }
                                        else if (BOMItemDetailDTOList[j].IOTypeName.ToLower() == "waste")
                                        {
                                            indentMaterialDTO.IndentMaterialType = 1;
                                        }
                                        else
                                        {
                                            indentMaterialDTO.IndentMaterialType = 0;
                                        }
                                        // Waste percentage is the BOM's WastePercentage multiplied
                                        // by Quantity, so a WastePercentage of 2 at Quantity 10 is
                                        // stored as 20.
                                        indentMaterialDTO.IndentMaterialWastePercentage = Convert.ToDouble(BOMItemDetailDTOList[j].WastePercentage) * Quantity;
                                        indentMaterialDTO.ItemId = BOMItemDetailDTOList[j].ItemId;
                                        indentMaterialDTO.ProcessForItemId = itemRoutingDTOList[i].ItemId;
                                        indentMaterialDTO.ProcessId = itemRoutingDTOList[i].ProcessId;
                                        indentMaterialDTO.SKUId = BOMItemDetailDTOList[j].SKUId;
                                        indentMaterialDTO.UOMId = BOMItemDetailDTOList[j].UOMId;
                                        IList bomsktstockList = genericLazyLoadingFrameDAL.ExceuteSelectQuery("SELECT QUANTITY FROM TSTOCKPOSITION where OUID =" + indentDTO.OUId.ToString() + " and SKUID =" + indentMaterialDTO.SKUId.ToString() + " and ITEMID = " + indentMaterialDTO.ItemId.ToString() + " and STOREID = " + storeid.ToString(), LoginDTO);

                                        if (bomsktstockList.Count > 0)
                                        {
                                            indentMaterialDTO.IndentMaterialStockQuantity = Convert.ToDouble(bomsktstockList[0]);
                                        }
                                        indentMaterialDTOList.Add(indentMaterialDTO);
                                    }

                                }
                            }

                            // Adds the previous step's output as an input material of this step,
                            // so step i consumes what step i - 1 produces. This is why the rows
                            // must stay in SlNo order.
                            IndentMaterialDTO indentMaterialDTO1 = new IndentMaterialDTO();
                            // The carried row uses the full requested Quantity throughout, with a
                            // per-unit requirement of 1, no adjustment or waste, level 0 and type
                            // 0.
                            double previousQty = Quantity;
                            indentMaterialDTO1.IndentMaterialRequiredQuantity = previousQty;
                            indentMaterialDTO1.IndentMaterialAdjustQuantity = 0;
                            indentMaterialDTO1.IndentMaterialFinalQuantity = previousQty;
                            indentMaterialDTO1.IndentMaterialLevel = 0;
                            indentMaterialDTO1.IndentMaterialMaterialRequiredPer = 1;
                            indentMaterialDTO1.IndentMaterialMaterialSlNo = 1;
                            indentMaterialDTO1.IndentMaterialNetQuantity = previousQty;
                            indentMaterialDTO1.IndentMaterialProcessForQty = previousQty;
                            indentMaterialDTO1.IndentMaterialTotalQuantity = previousQty;
                            indentMaterialDTO1.IndentMaterialType = 0;
                            indentMaterialDTO1.IndentMaterialWastePercentage = 0;
                            // Item and SKU come from the previous routing row's output, which is
                            // also the item on the previous indent's single detail.
                            indentMaterialDTO1.ItemId = itemRoutingDTOList[i - 1].OutputItemId;
                            // ProcessForItemId and ProcessId point at the previous indent's detail
                            // item and process. For the BOM materials above, they name the routed
                            // item and the current process instead.
                            indentMaterialDTO1.ProcessForItemId = indentDTOList[i - 1].IndentDetailArray[0].ItemId;
                            indentMaterialDTO1.ProcessId = indentDTOList[i - 1].ProcessId;
                            indentMaterialDTO1.SKUId = itemRoutingDTOList[i - 1].OutputSKUId;
                            // The UOM is taken from the previous routing row, and that row's
                            // UOM comes from its output item's stock UOM.
                            indentMaterialDTO1.UOMId = itemRoutingDTOList[i - 1].UOMId;

                            // Stock for the carried item is looked up in the current step's store,
                            // the one from this indent's transaction type.
                            IList previousItemStock = genericLazyLoadingFrameDAL.ExceuteSelectQuery("SELECT QUANTITY FROM TSTOCKPOSITION where OUID =" + indentDTO.OUId.ToString() + " and SKUID =" + indentMaterialDTO1.SKUId.ToString() + " and ITEMID = " + indentMaterialDTO1.ItemId.ToString() + " and STOREID = " + storeid.ToString(), LoginDTO);

                            if (previousItemStock.Count > 0)
                            {
                                indentMaterialDTO1.IndentMaterialStockQuantity = Convert.ToDouble(previousItemStock[0]);
                            }
                            // Added after all BOM materials, so after renumbering it always gets
                            // the highest SlNo in the detail.
                            indentMaterialDTOList.Add(indentMaterialDTO1);

                            // Renumbers the BOM materials and the carried row together, 1 to n in
                            // list order.
                            for (int j = 0; j < indentMaterialDTOList.Count; j++)
                            {
                                indentMaterialDTOList[j].IndentMaterialSlNo = Convert.ToInt16(j + 1);
                                indentDetailDTO.IndentMaterialArray.Add(indentMaterialDTOList[j]);
                            }

                            indentDTO.IndentDetailArray.Add(indentDetailDTO);
                            indentDTOList.Add(indentDTO);
                        }
                    }
                }
                // Commit runs only after every routing row has produced its indent.
                genericLazyLoadingFrameDAL.Commit();
                return indentDTOList;
            }
            catch (Exception e)
            {
                // The reference is null only if the session constructor threw, and then there is
                // no session to roll back.
                if (genericLazyLoadingFrameDAL != null)
                {
                    genericLazyLoadingFrameDAL.Rollback();
                }
                // The caught exception object is rethrown after the rollback, so callers receive
                // the NotFoundException cases above unchanged in type.
                throw e;
            }
            finally
            {
                // Clears both local references, whether the method returned or threw.
                genericLazyLoadingFrameDAL = null;
                commonFunctionFrameDAL = null;
            }
        }
        #endregion        
        
    }
}

/*
 * Reads item-related data for reports and pick lists by building query text, substituting named
 * values into it, and running it through a session object created with the caller's login. Most
 * public methods open their own session, commit it after the read, and roll it back before
 * rethrowing if anything fails. The recursive template expansion is the exception: it borrows the
 * caller's session and fills a list the caller passes in. Criteria from the request and from the
 * logged-in user are applied in turn by small helpers. Each helper maps criteria field names to
 * query paths and hands the work to the common criteria routine.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.Item;
using TalraVia.Poco;
namespace TalraVia.CustomCode.Item
{
    public partial class ItemDAL : IItemDAL
    {
        #region Export BOM as XL For Nested Level Items
        /// <summary>
        /// Returns the level-0 BOM lines of ItemId at the given stage, each paired with the routing
        /// step of the same stage. Only routing versions whose date range covers today are used. It
        /// owns its session: it commits after the read, and on failure it rolls back and rethrows.
        /// </summary>
        private List<NestingRoutingIndentDTO> NestingRoutingIndent(int ItemId,string Stage,LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            ICommonFunctionFrameDAL EvreniacommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                List<NestingRoutingIndentDTO> NestingRoutingIndentDTOList = new List<NestingRoutingIndentDTO>();
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                string strhql = " ";

                // The format keeps only today's calendar date and fixes the time to midnight.
                // Month and day are written without leading zeros, giving the value compared
                // against the routing version's FromDate and ToDate.
                DateTime dt = DateTime.Now;
                String date = String.Format("{0:yyyy/M/d 00:00:00}", dt);

                // The join on ProductionStage = routingversiondetail.Stage links each input line
                // to the routing step of its stage. A BOM line with no matching routing detail,
                // process, party branch or work center drops out, because every join here is an
                // inner join.
                strhql = "Select   " +
                            "bom.BOMProductionItem.Id as ProductionItemId,item.Code as ProductionItemCode,item.Name as ProductionItemName," +
                            "bomdetail.BOMDetailItem.Id as InputItemId,proditem.Code as InputItemCode,proditem.Name as InputItemName,bomdetail.Level as Level ,proditem.ItemorTemplate as ItemorTemplate,"+
                            "bomdetail.BOMDetailProcess.Id as InputProcessId, inputprocess.Name as InputProcessName ," +
                            "bom.ProductionQty as ProductionQty,bomdetail.ProductionStage as ProductionStage," +
                            "bomdetail.PerProductionQuantity as PerProductionQuantity,bomdetail.WastePercentage as WastePercentage," +
                            "bomdetail.AdjustQuantity as AdjustQuantity, bomdetail.IOType as MaterialType," +
                            "bomdetail.BOMDetailUOM.Id as ProductionUOMId, uom.Name as ProductionUOMName," +
                            "bomdetail.SKU.Id as SKUId, sku.Name as SKUName ," +
                            "routing.Id as RoutingId, routing.Name as RoutingName, " +
                            "routingversiondetail.Process.Id as OutputProcessId,routingprocess.Name as OutputProcessName," +
                            "routingversiondetail.PartyBranch.Id as PartyBranchId,partybranch.Name as PartyBranchName," +
                            "routingversiondetail.LocationType as LocationType," +
                            "routingversiondetail.WorkCenter.Id as WorkCenterId,workcenter.Name as WorkCenterName ," +
                            "routingversiondetail.StandaredRate as StandaredRate,routingversiondetail.Id as RoutingDetailId "+
                            "from BOM bom, BOMDetail bomdetail, Routing routing, Item item,RoutingVersion routingversion,RoutingVersionDetail routingversiondetail," +
                            "Process inputprocess,Item proditem,UOM uom,SKU sku,Process routingprocess, PartyBranch partybranch,WorkCenter workcenter " +
                            "where bomdetail.BOMDetailBOM.Id =bom.Id " +
                            "and routing.Item.Id =bom.BOMProductionItem.Id " +
                            "and item.Id =routing.Item.Id " +
                            "and routingversion.Routing.Id =routing.Id " +
                            "and routingversiondetail.RoutingVersion.Id  =routingversion.Id  " +
                            "and bomdetail.Level =0 "+
                            "and bomdetail.ProductionStage =routingversiondetail.Stage " +
                            "and bomdetail.BOMDetailProcess.Id =inputprocess.Id " +
                            "and bomdetail.BOMDetailItem.Id =proditem.Id " +
                            "and bomdetail.BOMDetailUOM.Id =uom.Id " +
                            "and bomdetail.SKU.Id =sku.Id " +
                            "and routingprocess.Id =routingversiondetail.Process.Id " +
                            "and routingversiondetail.PartyBranch.Id =partybranch.Id " +
                            "and routingversiondetail.WorkCenter.Id =workcenter.Id " +
                            "and bom.BOMProductionItem.Id =:productitemid " +
                            "and bomdetail.ProductionStage =':stage' " +
                            "and routingversion.FromDate <= ':date' and routingversion.ToDate >= ':date' " ;

                // The names and values are paired by position, so adding a placeholder means
                // adding to both arrays at the same index. Single quotes in Stage are doubled so
                // the value stays inside its quoted literal; for example A'B becomes A''B. A null
                // Stage is passed through as null.
                string[] strparam = { "productitemid","stage", "date" };
                object[] objparam = { ItemId, Stage != null ? Stage.Replace("'", "''") : Stage, date };
                strhql = EvreniacommonFunctionDAL.ChangedByNamedParam(strhql, strparam, objparam);

                NestingRoutingIndentDTOList = GenericLazy.GetDistinctFieldsFromEachTableQuery<NestingRoutingIndentDTO>(strhql, LoginDTO);
              


                GenericLazy.Commit();
                return NestingRoutingIndentDTOList;

            }
            catch (Exception ex)
            {
                if (GenericLazy != null)
                {
                    GenericLazy.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazy = null;
                EvreniacommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Expands ItemId's level-0 BOM lines into FinalNestingRoutingIndentDTOs, recursing into
        /// every line that is itself a template. The quantity is multiplied down each level.
        /// Example: with qtyss 2, a plain line with PerProductionQuantity 3 is added with
        /// ProductionQty 6. A template line with PerProductionQuantity 3 recurses with 6, so its
        /// child with PerProductionQuantity 4 is added with 24. It uses the caller's session and
        /// never commits or rolls back.
        /// </summary>
        private List<NestingRoutingIndentDTO> TemplateIndent(List<NestingRoutingIndentDTO> FinalNestingRoutingIndentDTOs,int ItemId,string Stage,double qtyss, IGenericLazyLoadingFrameDAL GenericLazy, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL EvreniacommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                List<NestingRoutingIndentDTO> NestingRoutingIndentDTOList = new List<NestingRoutingIndentDTO>();
              

                string strhql = " ";
              

                // Unlike NestingRoutingIndent, this query has no routing join, so a line is kept
                // even when its stage has no routing step. The routing columns are filled with
                // constants: -1 ids, 'NONE' names and a zero rate. The Stage argument is not used
                // in the filter.
                strhql = "Select distinct  " +
                               "bom.BOMProductionItem.Id as ProductionItemId,item.Code as ProductionItemCode,item.Name as ProductionItemName," +
                               "bomdetail.BOMDetailItem.Id as InputItemId,proditem.Code as InputItemCode,proditem.Name as InputItemName,bomdetail.Level as Level ,proditem.ItemorTemplate as ItemorTemplate," +
                               "bomdetail.BOMDetailProcess.Id as InputProcessId, inputprocess.Name as InputProcessName ," +
                               "bom.ProductionQty as ProductionQty,bomdetail.ProductionStage as ProductionStage," +
                               "bomdetail.PerProductionQuantity as PerProductionQuantity,bomdetail.WastePercentage as WastePercentage," +
                               "bomdetail.AdjustQuantity as AdjustQuantity, bomdetail.IOType as MaterialType," +
                               "bomdetail.BOMDetailUOM.Id as ProductionUOMId, uom.Name as ProductionUOMName," +
                               "bomdetail.SKU.Id as SKUId, sku.Name as SKUName ," +
                               "-1 as RoutingId, 'NONE' as RoutingName, " +
                               "-1 as OutputProcessId,'NONE' as OutputProcessName," +
                               "-1 as PartyBranchId,'NONE' as PartyBranchName," +
                               "-1 as WorkCenterId,'NONE' as WorkCenterName ," +
                               "0 as StandaredRate " +

                               "from BOM bom, BOMDetail bomdetail,  Item item," +
                               "Process inputprocess,Item proditem,UOM uom,SKU sku " +
                               "where bomdetail.BOMDetailBOM.Id =bom.Id " +
                               "and bom.BOMProductionItem.Id =item.Id " +
                               "and bomdetail.Level =0 "+
                               "and bomdetail.BOMDetailProcess.Id =inputprocess.Id " +
                               "and bomdetail.BOMDetailItem.Id =proditem.Id " +
                               "and bomdetail.BOMDetailUOM.Id =uom.Id " +
                               "and bomdetail.SKU.Id =sku.Id " +
                               "and bom.BOMProductionItem.Id =:productionitem " ;


                string[] strparam = { "productionitem" };
                object[] objparam = { ItemId };
                strhql = EvreniacommonFunctionDAL.ChangedByNamedParam(strhql, strparam, objparam);

                NestingRoutingIndentDTOList = GenericLazy.GetDistinctFieldsFromEachTableQuery<NestingRoutingIndentDTO>(strhql, LoginDTO);

                // An item with no level-0 BOM lines is an error here. The item is loaded only to
                // put its name in the NotFoundException message. Inside a recursion, this aborts
                // the whole expansion.
                if (NestingRoutingIndentDTOList.Count > 0)
                {

                    for (int i = 0; i < NestingRoutingIndentDTOList.Count; i++)
                    {
                        // ItemorTemplate 0 marks a line that is added as is. 1 marks a template
                        // that is expanded in place of being added. Lines with any other value are
                        // skipped.
                        if (NestingRoutingIndentDTOList[i].ItemorTemplate == 0)
                        {
                            NestingRoutingIndentDTOList[i].ProductionQty = NestingRoutingIndentDTOList[i].PerProductionQuantity * qtyss;
                            FinalNestingRoutingIndentDTOs.Add(NestingRoutingIndentDTOList[i]);
                        }
                        if (NestingRoutingIndentDTOList[i].ItemorTemplate == 1)
                        {
                            // The return value is not needed, because the recursive call adds
                            // straight into the shared FinalNestingRoutingIndentDTOs list.
                            TemplateIndent(FinalNestingRoutingIndentDTOs, NestingRoutingIndentDTOList[i].InputItemId, NestingRoutingIndentDTOList[i].ProductionStage,NestingRoutingIndentDTOList[i].PerProductionQuantity * qtyss, GenericLazy, LoginDTO);
                        }
                    }
                }
                else
                {
                    Poco.Item item = GenericLazy.Get<Poco.Item>(ItemId, LoginDTO);
                    throw new NotFoundException("Entries Not Found in BOM for the Template Item Name is >>  " + item.Name);
                }

                // Returns the same list instance that was passed in, now holding any rows added at
                // this level and below.
                return FinalNestingRoutingIndentDTOs;
            }
            catch (Exception ex)
            {
                
                throw ex;
            }
            finally
            {
                
                EvreniacommonFunctionDAL = null;
            }
        }
        #endregion

        #region ItemStatus Report

        /// <summary>
        /// Returns one page of stock-on-hand and pending-allocation figures per item and SKU,
        /// starting at FirstNumber and taking at most MaxResult rows. Rows are further split by
        /// business transaction class and module. Criteria narrow the operating unit, store and
        /// item attributes, and the operating unit defaults to the user's work unit.
        /// </summary>
        public List<ItemStatusReportDTO> ItemStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            ICommonFunctionFrameDAL EvreniacommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<ItemStatusReportDTO> ItemStatusReportDTOList = new List<ItemStatusReportDTO>();
                
                int ouid = 0;
                int categoryid = 0;
                int subcategoryid = 0;
                int brandid = 0;
                int modelid = 0;
                int storeid = 0;
                int itemid = 0;
                string storefilter = "";
                string replaceitemfilter = "";

                // Only the first section of the criteria is read. Field names are matched
                // case-insensitively, and each value must convert to an int, or Convert throws and
                // the call fails.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid")
                        {
                            ouid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "storeid")
                        {
                            storeid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                            // Only one store is kept: a later storeid entry replaces the earlier
                            // filter in place of adding to it.
                            storefilter = "and storeid in(" + storeid + ")";
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "categoryid")
                        {
                            categoryid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                            // Category, subcategory, brand, model and item entries append
                            // conditions. A repeated field therefore adds another condition, and
                            // all the conditions must hold together.
                            replaceitemfilter = replaceitemfilter + " and item.CATEGORYID in(" + categoryid + ")";
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "subcategoryid")
                        {
                            subcategoryid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                            replaceitemfilter = replaceitemfilter + " and item.SUBCATEGORYID in(" + subcategoryid + ")";

                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "brandid")
                        {
                            brandid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                            replaceitemfilter = replaceitemfilter + "and item.ITEMBRANDID in(" + brandid + ")";

                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "modelid")
                        {
                            modelid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                            replaceitemfilter = replaceitemfilter + "and item.MODELID in(" + modelid + ")";

                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                        {
                            itemid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                            replaceitemfilter = replaceitemfilter + "and item.ITEMID in(" + itemid + ")";

                        }
                        

                    }

                }

                // An absent ouid entry, or one with the value 0, means the report covers the
                // user's current work operating unit.
                if (ouid == 0)
                {
                    ouid = LoginDTO.WorkOUId;
                }
                string strhql = "";

                // This text names database tables and columns directly, such as mitem and
                // tstockposition, so it is run as a plain select. Left outer joins keep items that
                // have no SKU, allocation or stock; those columns come back null. The stock
                // subquery sums quantity per item and SKU for the unit and optional store. It
                // yields one row per pair, so max(stock.soh) just carries that total through the
                // grouping. Pending sums pending quantities only for allocations with
                // AllocationNature 0 in the same unit.
                strhql = "Select   " +
                             "item.ItemId as ItemId,item.itemcode as ItemCode,item.itemname as ItemName, " +
                             "sku.Skuid as SKUId,sku.skucode as SKUCode,sku.skuname as SKUName,   " +
                             "max(stock.soh) SOH, " +
                             "BIZTRANSACTIONclass.BIZTRANSACTIONCLASSCODE as BIZTransactionClassCode, " +
                             "BIZTRANSACTIONclass.BIZTRANSACTIONclassname as BIZTransactionClassName, " +

                             "module.MODULEID as ModuleId, " +
                             "module.MODULECODE as ModuleCode, " +
                             "module.MODULENAME as ModuleName, " +

                             "uom.UOMID as UOMId, " +
                             "uom.UOMCODE as UOMCode, " +
                             "uom.UOMNAME as UOMName, " +
                             "sum(vpendingallocation.PendingQuantity) as Pending  " +
                 "From    " +
                 "MUOM uom,mitem item " +
                 "left outer join msku  sku on (item.itemid=sku.itemid) " +
                 "left outer join VWAllocation allocation on " +
                 "(allocation.AllocationNature = 0 and " +
                 "item.itemid=allocation.itemid and " +
                 "sku.skuid=allocation.skuid "+
                 "and allocation.ouid in  (:ouid) " +
                 " ) " +
                 "left outer join VPENDINGALLOCATION vpendingallocation on (allocation.AllocationId=vpendingallocation.AllotedAllocationId) " +
                  "left outer join MBIZTRANSACTIONTYPE biztransactiontype on (allocation.BizTransactionTypeId=biztransactiontype.BizTransactionTypeId) " +
                   "left outer join MBIZTRANSACTIONCLASS BIZTRANSACTIONCLASS on (biztransactiontype.BIZTRANSACTIONclassid=BIZTRANSACTIONclass.BIZTRANSACTIONclassid) " +
                    "left outer join MMODULE module on (BIZTRANSACTIONCLASS.MODULEID=module.ModuleId) " +


                "left outer join ( " +
            "select  " +
                "itemid,skuid,sum(quantity) SOH  " +
            "from  " +
                "tstockposition  " +
            "where  " +
                "OUId IN (:ouid)    " +
                ":storefilter " +
            "group by  " +
                "itemid,skuid  " +
                ")Stock on (item.itemid=Stock.itemid and sku.skuid=Stock.skuid) " +
                "Where 1=1   "+
                "and item.STOCKUOMID=uom.UOMID " +
                ":replaceitemfilter   " +
               "" +
            "group by  " +
                "item.ItemId ,item.itemcode,item.itemname, " +
                "sku.Skuid,sku.skucode,sku.skuname,   " +
                "BIZTRANSACTIONCLASS.BIZTRANSACTIONCLASSNAME ," +
                "BIZTRANSACTIONclass.BIZTRANSACTIONCLASSCODE " +
                ",module.MODULEID,module.MODULECODE , module.MODULENAME,  " +
                "uom.UOMID , uom.UOMCODE,uom.UOMNAME   " +
                "order by   " +
                "item.ItemId,sku.skuid  " ;

                // storefilter and replaceitemfilter are substituted as raw query text, not as
                // quoted values. When no matching criteria arrive, both are empty and add nothing
                // to the where clause.
                string[] strparam = { "ouid", "storefilter", "replaceitemfilter" };
                object[] objparam = { ouid, storefilter, replaceitemfilter };
                strhql = EvreniacommonFunctionDAL.ChangedByNamedParam(strhql, strparam, objparam);

                // FirstNumber and MaxResult are handed to the query call for paging.
                List<ItemStatusReportDTO> ItemStatusReportDTOs = GenericLazy.ExceuteSelectQuery<ItemStatusReportDTO>(strhql, LoginDTO, FirstNumber, MaxResult);
                for (int i = 0; i < ItemStatusReportDTOs.Count; i++)
                {
                    ItemStatusReportDTOList.Add(ItemStatusReportDTOs[i]);
                }

                GenericLazy.Commit();

                return ItemStatusReportDTOs;


            }
            catch (Exception ex)
            {
                if (GenericLazy != null)
                {
                    GenericLazy.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazy = null;
                EvreniacommonFunctionDAL = null;
            }
        }

        #endregion

        #region ItemPicklist

        /// <summary>
        /// Lists distinct nesting plan id, code and detail quantity pairs. A plan therefore appears
        /// once per distinct detail quantity.
        /// </summary>
        public List<ItemPicklistDTO> GetNestingPlanItem(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            try
            {
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                


                string strhql = " ";
                strhql = "Select distinct  " +
              "nestingplan.Id as Id,"+
              "nestingplan.Code as Code,"+
              "nestingplandetail.Quantity as Quantity"+
         " from NestingPlanDetail nestingplandetail, NestingPlan nestingplan "+
         "where nestingplandetail.NestingPlan.Id =nestingplan.Id " ;

                // The request's criteria are applied first and the user's own criteria second, so
                // the result must satisfy both. Either one may be null, and a null set leaves the
                // query unchanged.
                strhql = ApplyNestingPlanFilter(strhql, CriteriaDTO, LoginDTO);

                strhql = ApplyNestingPlanFilter(strhql, LoginDTO.UserCriteriaDTO, LoginDTO);

                List<ItemPicklistDTO> ItemPicklistDTO = GenericLazy.GetDistinctFieldsFromEachTableQuery<ItemPicklistDTO>(strhql, LoginDTO);

                GenericLazy.Commit();
                return ItemPicklistDTO;
            }
            catch (Exception ex)
            {
                if (GenericLazy != null)
                {
                    GenericLazy.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazy = null;
            }
        }

        /// <summary>
        /// Maps the criteria field Id to nestingplan.Id and lets the common routine add the
        /// matching conditions. With null criteria, the query text is returned as given.
        /// </summary>
        private string ApplyNestingPlanFilter(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL EvreniacommonFunctionDAL = new CommonFunctionFrameDAL();
            if (CriteriaDTO != null)
            {
                string[,] strhqlcode = new string[,]{
                    {"Id", "nestingplan.Id"}
                };
                Hql = EvreniacommonFunctionDAL.ApplyCriteria(Hql, strhqlcode, CriteriaDTO, LoginDTO);
            }
            return Hql;
        }
        #endregion

        #region item picklist
        /// <summary>
        /// Maps only the criteria field Id to item.Id; the broader mapping used by the pick list is
        /// in ApplyItemFilters. With null criteria, the text is returned untouched.
        /// </summary>
        public string ApplyItemFilter(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL EvreniacommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    string[,]  strhqlcode = new string[,]{
                        {"Id", "item.Id"}
                        
                    };

                    Hql = EvreniacommonFunctionDAL.ApplyCriteria(Hql, strhqlcode, CriteriaDTO, LoginDTO);

                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                EvreniacommonFunctionDAL = null;
            }
        }


        /// <summary>
        /// Returns id, name, code and short name for items that match the request's criteria and
        /// also the user's own criteria. Each set is applied through ApplyItemFilters, and null
        /// sets are skipped.
        /// </summary>
        public List<ItemPickListDTONew> GetItemPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            try
            {
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);



                string strhql = " ";
                // The where 1=1 gives the base query a where clause for the applied criteria to
                // extend.
                strhql = "Select   " +
             "item.Id as Id,"+
                 "item.Name as Name,"+
                 "item.Code as Code,"+
                 "item.ShortName as ShortName"+
            " from Item item"+
            " where 1=1 ";

                strhql = ApplyItemFilters(strhql, CriteriaDTO, LoginDTO);

                strhql = ApplyItemFilters(strhql, LoginDTO.UserCriteriaDTO, LoginDTO);

                List<ItemPickListDTONew> pickListDTO = GenericLazy.GetDistinctFieldsFromEachTableQuery<ItemPickListDTONew>(strhql, LoginDTO);

                GenericLazy.Commit();
                return pickListDTO;
            }
            catch (Exception ex)
            {
                if (GenericLazy != null)
                {
                    GenericLazy.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazy = null;
            }
        }
        /// <summary>
        /// Criteria on Id, Name and Code are translated to item.Id, item.Name and item.Code. Each
        /// row of the array pairs a criteria field name with its query path. Adding a filterable
        /// field means adding a row here.
        /// </summary>
        public string ApplyItemFilters(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL EvreniacommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    string[,] strhqlcode = new string[,]{
                        {"Id", "item.Id"} ,
                        {"Name", "item.Name"} ,
                        {"Code", "item.Code"} 
                    };

                  
                    Hql = EvreniacommonFunctionDAL.ApplyCriteria(Hql, strhqlcode, CriteriaDTO, LoginDTO);

                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                EvreniacommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Looks up items by exact code. The code is placed inside a quoted literal, with any
        /// single quote doubled first; for example AB'C becomes AB''C. The result can be empty, and
        /// more than one row comes back if codes repeat.
        /// </summary>
        public List<ItemPickListDTONew> GetItemPicklists(string ItemCode, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            ICommonFunctionFrameDAL EvreniacommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // Only the empty string is refused here, with the UNID0146 message. A null code
                // passes this check and is handed to substitution as null.
                if (ItemCode == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0146);
                }
                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);



                string strhql = " ";
                strhql = "Select   " +
             "item.Id as Id," +
                 "item.Name as Name," +
                 "item.Code as Code," +
                 "item.ShortName as ShortName" +
            " from Item item" +
            " where 1=1 and item.Code =':itemcode'" ;
                string[] strparam = { "itemcode" };
                object[] objparam = { ItemCode != null ? ItemCode.Replace("'", "''") : ItemCode };
                strhql = EvreniacommonFunctionDAL.ChangedByNamedParam(strhql, strparam, objparam);

                List<ItemPickListDTONew> pickListDTO = GenericLazy.GetDistinctFieldsFromEachTableQuery<ItemPickListDTONew>(strhql, LoginDTO);

                GenericLazy.Commit();
                return pickListDTO;
            }
            catch (Exception ex)
            {
                if (GenericLazy != null)
                {
                    GenericLazy.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazy = null;
                EvreniacommonFunctionDAL = null;
            }
        }
        #endregion
    }
}

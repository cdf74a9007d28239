/*
 * Builds HQL and native SQL query text for item stock lookups, deletes, reports, bin picklists and
 * unassigned bin and item lists, and hands that text to framework data-access objects that run it
 * and map the rows into DTOs. Most query methods follow the same path: start from a fixed query,
 * pass it through a matching Apply helper twice (once with the caller's CriteriaDTO, then with
 * LoginDTO.UserCriteriaDTO), substitute named placeholders through ChangedByNamedParam, and
 * execute. Each Apply helper pairs criteria field names with column expressions and delegates to
 * ApplyCriteria. Framework helpers are created inside each call and cleared in finally blocks, so
 * no state is shared between methods. DeleteItemStockOnStore is the only method that commits work.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Runtime;
using TalraVia.DTO.ItemStock;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.Constant;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia.DTO.BinMaster;
using TalraVia.DTO.Item;

namespace TalraVia.CustomCode.ItemStock
{
    /// <summary>
    /// Has no fields, so every method builds its own helpers and the methods can be called in any
    /// order.
    /// </summary>
    public class ItemStockDAL : IItemStockDAL
    {

        /// <summary>
        /// This function gets the critical items
        /// </summary>
        /// <param name="PartyBranchId"></param>
        /// <param name="LoginDTO"></param> 
        /// <returns></returns>
        public List<CriticalItemStockDTO> GetCriticalItemStock(int PartyBranchId, LoginDTO LoginDTO)
        {
            // Both helpers are created per call and cleared in the finally block below, so nothing
            // carries over between calls.
            ICommonFunctionFrameDAL frameCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL frameGeneric = new GenericNhibernateFrameDAL();
            try
            {

                // When PartyBranchId is 0 this stays empty, and the empty text is what reaches the
                // framework call below.
                string strHql = "";
                if (PartyBranchId != 0)
                {
                    // Joins stock rows to Item, UOM and Store through conditions in the where
                    // clause rather than explicit joins. It keeps rows with IsCritical equal to 0
                    // whose store belongs to the requested branch. The names after "as" are the
                    // names the values come back under.
                    strHql = @"Select
              itemstock.Item.Id as ItemId, 
              item.Code as ItemCode, 
              item.Name as ItemName, 
              itemstock.StockOnHand as StockOnHand, 
              itemstock.Rol as Rol, 
              itemstock.UOM.Id as UOMId,
              uom.Code as UOMCode, 
              uom.Name as UOMName  
       from  
              ItemStock itemstock ,Item item , 
              UOM uom , Store store 
       where  
              item.Id=itemstock.Item.Id
              and   itemstock.UOM.Id= uom.Id
              and   itemstock.Store.Id= store.Id
              and   itemstock.IsCritical = 0 
              and   store.PartyBranch.Id =:partybranchid 
";
                    // Puts the branch id in place of the :partybranchid placeholder in the query
                    // text, so the returned string is a complete query.
                    strHql = frameCommonFunctionFrameDAL.ChangedByNamedParam(strHql, new string[] { "partybranchid" }, new object[] { PartyBranchId });
                }
                return frameGeneric.GetDistinctFieldsFromEachTableQuery<CriticalItemStockDTO>(strHql, LoginDTO);

            }
            catch (Exception Ex)
            {
                // Any failure from building or running the query is passed on to the caller
                // unchanged; this method adds no handling of its own.
                throw Ex;
            }
            finally
            {
                // Clears the helper references whether the method returned or threw.
                frameCommonFunctionFrameDAL = null;
                frameGeneric = null;
            }
        }

        /// <summary>
        /// This function gets the itemstock.
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param> 
        /// <returns></returns>
        public List<ItemStockDTO> GetItemStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Only the query runner is created here, because criteria are applied through
            // ApplyItemStockCriteria, which makes its own helper.
            IGenericFrameDAL frameGeneric = new GenericNhibernateFrameDAL();
            try
            {
                string strHql = " ";
                    // ItemStockRol is the stock row's Rol minus the sum of planned quantities for
                    // its SKU, and a null planned quantity counts as 0. The right join keeps SKUs
                    // that have no work plan detail at all, so their sum is 0 and ItemStockRol
                    // equals Rol. Example: Rol 50 with planned quantities 10 and 15 gives 25; Rol
                    // 50 with no work plan gives 50.
                    strHql = @"Select
              itemstock.Id as ItemStockId, 
              itemstock.Item.Id as ItemId, 
              item.Code as ItemCode, 
              item.Name as ItemName, 
              itemstock.StockOnHand as ItemStockStockOnHand, 
              itemstock.Rol-SUM(case when workplandetail.PlannedQuantity is null then 0 else workplandetail.PlannedQuantity end) as ItemStockRol, 
              itemstock.UOM.Id as UOMId,
              uom.Code as UOMCode, 
              uom.Name as UOMName,  
              itemstock.SKU.Id as SKUId,
              sku.Code as SKUCode, 
              sku.Name as SKUName,  
              itemstock.Store.Id as StoreId,
              store.Code as StoreCode, 
              store.Name as StoreName  
       from  
       WorkPlanDetail workplandetail right join workplandetail.SKU sku, 
       ItemStock itemstock,UOM uom,Item item,Store store 
       where  
        itemstock.UOM = uom and itemstock.Item=item  and itemstock.SKU=sku and itemstock.Store=store 
";
                    // Caller criteria come first and the logged-in user's own criteria second, so
                    // both sets of conditions narrow the same query.
                    strHql = ApplyItemStockCriteria(strHql, CriteriaDTO, LoginDTO);
                    strHql = ApplyItemStockCriteria(strHql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // The GROUP BY is appended after both criteria passes, so every criteria
                    // condition lands in the WHERE clause before it. The planned quantities are
                    // summed into one row per stock row.
                    strHql = strHql + "GROUP BY \r\n";
                    // Every selected column outside the SUM has to appear in the grouping,
                    // including itemstock.Rol, because it is used next to the aggregate in the Rol
                    // expression.
                    strHql = strHql + "itemstock.Id,itemstock.Item.Id,item.Code,item.Name,\r\n";
                    strHql = strHql + "itemstock.StockOnHand,itemstock.Rol,itemstock.UOM.Id,uom.Code,uom.Name,\r\n";
                    strHql = strHql + "itemstock.SKU.Id,sku.Code,sku.Name,\r\n";
                    strHql = strHql + "itemstock.Store.Id,store.Code,store.Name\r\n";
                    // The grouped rows are returned as ItemStockDTO objects, one per stock row
                    // after planned quantities are summed.
                    return frameGeneric.GetDistinctFieldsFromEachTableQuery<ItemStockDTO>(strHql, LoginDTO);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameGeneric = null;
            }
        }

        /// <summary>
        /// This function applies the itemstock criteria .
        /// </summary>
        /// <param name="Hql"></param>
        ///  <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param> 
        /// <returns></returns>
        public string ApplyItemStockCriteria(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Pairs criteria fields with the aliases used in GetItemStock's query (store, sku,
            // item), so it fits only queries that define those aliases.
            ICommonFunctionFrameDAL frameCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null criteria object leaves the query text exactly as it came in. This is why
                // passing a user with no UserCriteriaDTO is harmless.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the query path it filters. For
                    // example, StoreId filters store.Id and OUId filters the store's organization
                    // unit.
                    string[,] FieldValueArray = { { "StoreId", "store.Id" }, { "SKUId", "sku.Id" }, { "ItemId", "item.Id" }, { "OUId", "store.OrganizationUnit.Id" } };

                    // ApplyCriteria receives the query, the field map and the criteria together
                    // and returns the extended text.
                    Hql = frameCommonFunctionFrameDAL.ApplyCriteria(Hql, FieldValueArray, CriteriaDTO, LoginDTO);

                }


                // Returns either the original or the extended query, so callers can chain calls to
                // this method.
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This function delete the itemstock.
        /// </summary>
        /// <param name="ItemStockDTOs"></param>        
        /// <param name="LoginDTO"></param> 
        /// <returns></returns>
        public bool DeleteItemStockOnStore(List<ItemStockDTO> ItemStockDTOs, LoginDTO LoginDTO)
        {
            // Starts as null so the catch block can tell whether the session was created before
            // the failure.
            IGenericLazyLoadingFrameDAL frameNHibernateGenericLazyLoadingDAL = null;
            IFillFrameDLLEventLogDTO frameFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                // The session is opened before any delete so every statement below runs inside it
                // and can be rolled back together.
                frameNHibernateGenericLazyLoadingDAL =
                    new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // An empty list is treated as an error rather than a no-op. The throw happens
                // inside the try, so the catch still rolls the open session back before the
                // exception leaves.
                if (ItemStockDTOs.Count > 0)
                {
                    // Issues one DELETE per DTO, in list order. A row is removed only when both
                    // its ItemStockId and its ItemId match the DTO.
                    for (int i = 0; i < ItemStockDTOs.Count; i++)
                    {
                        // Both ids are written into the statement as quoted text taken from
                        // ToString. For example, ItemStockId 40 and ItemId 12 give
                        // ITEMSTOCKID='40' AND ITEMID='12'.
                        string strQuery = @" DELETE FROM MITEMSTOCK WHERE ITEMSTOCKID='" + ItemStockDTOs[i].ItemStockId.ToString() + @"'  AND ITEMID='" + ItemStockDTOs[i].ItemId.ToString() + @"'";

                        // Runs the delete through the open session; the work is committed only by
                        // the Commit call further down.
                        frameNHibernateGenericLazyLoadingDAL.ExceuteUpdateQuery(strQuery, LoginDTO);
                    }

                }
                else
                {
                    // UNID0147 is the message carried by the NotFoundException for an empty list.
                    throw new NotFoundException(ExceptionMessages.UNID0147);
                }

                #region "event log section"

                //FILLING EVENT LOG                
                EventLogDTO eventLogDTO = frameFillFrameDLLEventLogDTO.FillEventLog("Get DeleteItemStockOnStore",
                "", -1,
                LoginDTO.UserId, "", "", "", LoginDTO.MachineIP,
                EventTypeConstant.DeleteItemStockOnStoreEventtypeId, -1, -1,
                -1, -1, -1,
                LoginDTO);

                // Commit comes only after every delete has been issued and the event log entry
                // filled. An exception at any earlier step goes to the catch, which rolls back
                // instead.
                frameNHibernateGenericLazyLoadingDAL.Commit();

                #endregion
                // Success is signalled by returning true; failures throw instead of returning
                // false.
                return true;
            }
            catch (Exception Ex)
            {
                // The session can still be null if its constructor threw, so it is rolled back
                // only when it exists.
                if (frameNHibernateGenericLazyLoadingDAL != null)
                {
                    frameNHibernateGenericLazyLoadingDAL.Rollback();
                }
                // The caught exception is passed on after the rollback, so callers see the
                // original failure.
                throw Ex;
            }
            finally
            {
                // Drops the session and event log helper references on every exit path.
                frameNHibernateGenericLazyLoadingDAL = null;
                frameFillFrameDLLEventLogDTO = null;
            }
        }
        /// <summary>
        /// This function gets the itemstockdetail.
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param> 
        /// <returns></returns>
        public List<ItemStockDTO> GetItemStockDetail(int StoreId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The query runner executes whichever query text the branches below produce, and the
            // common helper handles placeholder substitution.
            IGenericFrameDAL frameGeneric = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                // These defaults apply when the criteria do not mention the field. An empty store
                // id selects the item-only branch, and InvenApplicability -1 means the query is
                // not replaced. SKUWise 1 and OnlyItemStocks 1 keep the first store query.
                string strStoreId = "";
                int InvenApplicability = -1;
                int SKUWise = 1;
                int OnlyItemStocks = 1;
                if (CriteriaDTO != null)
                {
                    // Scans every attribute of every section. When the same field appears more
                    // than once, the last value found wins.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are compared after ToLower, so "StoreId" and "STOREID"
                            // both match.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storeid")
                            {
                                strStoreId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "invenappl")
                            {
                                // Convert.ToInt32 throws for a value that is not a whole number,
                                // and the exception reaches the caller through the catch block.
                                InvenApplicability = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "skuwise")
                            {
                                SKUWise = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "onlyitemstocks")
                            {
                                OnlyItemStocks = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

                string strHql = " ";
                // A store id in the criteria selects the native SQL store queries. Without one,
                // the method falls back to the HQL query over items alone.
                if (strStoreId != "")
                {
                    // Normalizes the store id text through ToIdList. The method throws here if any
                    // part is not an integer.
                    strStoreId = ToIdList(strStoreId);



                    // Starts from every item and left-joins its stock row for the store. Items
                    // with no stock there still appear, with isnull supplying 0, -1 or 'None' for
                    // the missing values. The stock position join matches item, SKU, store and the
                    // user's work organization unit, and TempItemStockAsNow is 0 when no position
                    // exists.
                    strHql = @"select
                isnull(itemstock.ITEMSTOCKID,0) as ItemStockId,
                item.ITEMID as ItemId,
                item.ITEMCODE as ItemCode,
                item.ITEMNAME as ItemName,  
                isnull(store.STOREID,-1) as StoreId,
                isnull(store.STORECODE,'None') as StoreCode,
                isnull(store.STORENAME,'None') as StoreName,
                isnull(sku.SKUID,-1) as SKUId,
                isnull(sku.SKUNAME,'None') as SKUName,
                isnull(itemstock.ISCRITICAL,0) as ItemStockIsCritical,  
                isnull(itemstock.STOCKONHAND,0) as ItemStockStockOnHand,  
                isnull(itemstock.ROL,0) as ItemStockRol,
                isnull(uom.UOMId,-1) as UOMId,
                isnull(uom.UOMCODE,'None') as UOMCode,
                isnull(uom.UOMName,'None') as UOMName,
                0 as ColorEnabled,
                item.Status as Status,
                isnull(itemstock.BinNumber,'0') as ItemStockBinNumber,
                isnull(cycleclass.CYCLECLASSID,-1) as CycleClassId,
                isnull(cycleclass.CYCLECLASS,'None') as CycleClassCycleClasso,
                isnull(cycleclass.DESCRIPTION,'None') as CycleClassDescription,
                ISNULL(stockposition.quantity,0) as TempItemStockAsNow,
                ISNULL(bin.BINID,-1) as BinId,
                ISNULL(bin.BINNUMBER,'None') as BinNumber
                from MITEM item
                left outer join MITEMSTOCK itemstock on (itemstock.ITEMID=item.ITEMID and itemstock.STOREID=:storeid)
                left outer join MSTORE store on (store.STOREID=itemstock.STOREID)
                left outer join MSKU sku on (sku.SKUID=itemstock.SKUID)
                left outer join MUOM uom on (uom.UOMID=itemstock.UOMID)
                left outer join MCYCLECLASS cycleclass on (cycleclass.CYCLECLASSID=itemstock.CYCLECLASSID)
                left outer join TSTOCKPOSITION stockposition on (item.ITEMID=stockposition.ITEMID and sku.SKUID=stockposition.SKUID and stockposition.STOREID=:storeid and stockposition.OUID=:ouid)
                left outer join MBIN bin on (itemstock.BINID=bin.BINID)
                where 1=1  
";
                    // ApplyItemStockNew maps criteria to raw column names such as item.ITEMNAME,
                    // which match this native query and not the HQL entity paths.
                    strHql = ApplyItemStockNew(strHql, CriteriaDTO, LoginDTO);
                    strHql = ApplyItemStockNew(strHql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Both :storeid occurrences and the :ouid placeholder are filled here, with
                    // the organization unit taken from LoginDTO.WorkOUId.
                    strHql = commonFunctionFrameDAL.ChangedByNamedParam(strHql, new string[] { "storeid", "ouid" }, new object[] { strStoreId, LoginDTO.WorkOUId });
                    // An inventory applicability value in the criteria allows the queries below to
                    // replace the one just built.
                    if (InvenApplicability != -1)
                    {
                        // Any SKUWise value other than 1 discards the query above in favour of one
                        // that lists every SKU of each item.
                        if (SKUWise != 1)
                        {
                            // Joins MSKU from the item first, so an item with three SKUs gives
                            // three rows even where no stock row exists. The stock join then also
                            // has to match the SKU.
                            strHql = @"select
                 isnull(itemstock.ITEMSTOCKID,0) as ItemStockId,
                 item.ITEMID as ItemId,
                 item.ITEMCODE as ItemCode,
                 item.ITEMNAME as ItemName,  
                 isnull(store.STOREID,-1) as StoreId,
                 isnull(store.STORECODE,'None') as StoreCode,
                 isnull(store.STORENAME,'None') as StoreName,
                 isnull(sku.SKUID,-1) as SKUId,
                 isnull(sku.SKUNAME,'None') as SKUName,
                 isnull(itemstock.ISCRITICAL,0) as ItemStockIsCritical,  
                 isnull(itemstock.STOCKONHAND,0) as ItemStockStockOnHand,  
                 isnull(itemstock.ROL,0) as ItemStockRol,
                 isnull(uom.UOMId,-1) as UOMId,
                 isnull(uom.UOMCODE,'None') as UOMCode,
                 isnull(uom.UOMName,'None') as UOMName,
                 0 as ColorEnabled,
                 item.Status as Status,
                 isnull(itemstock.BinNumber,'0') as ItemStockBinNumber,
                 isnull(cycleclass.CYCLECLASSID,-1) as CycleClassId,
                 isnull(cycleclass.CYCLECLASS,'None') as CycleClassCycleClasso,
                 isnull(cycleclass.DESCRIPTION,'None') as CycleClassDescription,
                 ISNULL(stockposition.quantity,0) as TempItemStockAsNow,
                 ISNULL(bin.BINID,-1) as BinId,
                 ISNULL(bin.BINNUMBER,'None') as BinNumber
            from MITEM item
                 LEFT OUTER JOIN MSKU sku ON ( item.ITEMID=sku.ITEMID )
                 left outer join MITEMSTOCK itemstock on (itemstock.ITEMID=item.ITEMID and itemstock.STOREID=:storeid and sku.SKUID = itemstock.SKUID )
                 left outer join MSTORE store on (store.STOREID=itemstock.STOREID)
                 left outer join MUOM uom on (uom.UOMID=itemstock.UOMID)
                 left outer join MCYCLECLASS cycleclass on (cycleclass.CYCLECLASSID=itemstock.CYCLECLASSID)
                 left outer join TSTOCKPOSITION stockposition on (item.ITEMID=stockposition.ITEMID and sku.SKUID=stockposition.SKUID and stockposition.STOREID=:storeid and stockposition.OUID=:ouid)
                 left outer join MBIN bin on (itemstock.BINID=bin.BINID)
            where 1=1 
";
                            // The same criteria passes and substitution are repeated, because the
                            // query text was replaced and none of the earlier changes carry over.
                            strHql = ApplyItemStockNew(strHql, CriteriaDTO, LoginDTO);
                            strHql = ApplyItemStockNew(strHql, LoginDTO.UserCriteriaDTO, LoginDTO);
                            strHql = commonFunctionFrameDAL.ChangedByNamedParam(strHql, new string[] { "storeid", "ouid" }, new object[] { strStoreId, LoginDTO.WorkOUId });
                        }
                        // OnlyItemStocks 0 replaces whichever query was built above, so it takes
                        // precedence over the SKUWise choice.
                        if (OnlyItemStocks == 0)
                        {
                            // Gives one row per item in its stock UOM, summing stock position
                            // quantities over every store and SKU in the work organization unit.
                            // Store, SKU, bin and cycle class fields are fixed placeholder values,
                            // and there are no bin, critical, stock-on-hand or Rol columns.
                            strHql = @"select
            0 as ItemStockId,
            item.ITEMID as ItemId,
            item.ITEMCODE as ItemCode,
            item.ITEMNAME as ItemName,  
            -1 as StoreId,
            'None' as StoreCode,
            'None' as StoreName,
            -1 as SKUId,
            'None' as SKUName,
            uom.UOMID as UOMId,
            uom.UOMCODE as UOMCode,
            uom.UOMNAME as UOMName,
            0 as ColorEnabled,
            item.Status as Status,
            '0' as ItemStockBinNumber,
            -1 as CycleClassId,
            'None' as CycleClassCycleClasso,
            'None' as CycleClassDescription,
            sum(ISNULL(stockposition.quantity,0)) as TempItemStockAsNow
            from MITEM item        
            left outer join TSTOCKPOSITION stockposition on (item.ITEMID=stockposition.ITEMID and stockposition.OUID=:ouid),MUOM uom  
            where 1=1  
            and uom.UOMID=item.STOCKUOMID 
";
                            // The criteria passes run before GROUP BY is appended. Conditions such
                            // as the Stocks mapping to ISNULL(stockposition.quantity,0) therefore
                            // test individual position rows before they are summed.
                            strHql = ApplyItemStockNew(strHql, CriteriaDTO, LoginDTO);
                            strHql = ApplyItemStockNew(strHql, LoginDTO.UserCriteriaDTO, LoginDTO);
                            // Only :ouid is substituted, since this query has no store
                            // placeholder.
                            strHql = commonFunctionFrameDAL.ChangedByNamedParam(strHql, new string[] { "ouid" }, new object[] { LoginDTO.WorkOUId });
                            // The grouping lists every non-aggregated column of the item-level
                            // query so the SUM gives a single total per item.
                            strHql = strHql + "group by                item.ITEMID ,item.ITEMCODE,item.ITEMNAME,uom.UOMID,uom.UOMCODE,uom.UOMNAME,item.Status";
                        }
                        // In the two store queries this turns the UOM join into a join on the
                        // item's stock UOM, so UOM columns are filled even for items with no stock
                        // row. The item-level query does not contain this text and is left
                        // unchanged.
                        strHql = strHql.Replace("=itemstock.UOMID", "=item.STOCKUOMID");
                    }
                    // Ordering is appended last, after any GROUP BY, so it applies to whichever
                    // query was chosen.
                    strHql += " ORDER BY item.ITEMNAME ";
                    // Rows are read into TempItemStockDTO, whose properties follow the aliases of
                    // the native queries.
                    List<TempItemStockDTO> lstitemstockDTOS = frameGeneric.ExceuteSelectQuery<TempItemStockDTO>(strHql, LoginDTO);
                    List<ItemStockDTO> lstitemstockDTO = new List<ItemStockDTO>();

                    // InjectFrom copies values from properties with matching names and types into
                    // a new ItemStockDTO. Its result is cast back because InjectFrom returns
                    // object.
                    for (int j = 0; j < lstitemstockDTOS.Count; j++)
                    {
                        ItemStockDTO _temp = new ItemStockDTO();
                        _temp = (ItemStockDTO)_temp.InjectFrom(lstitemstockDTOS[j]);
                        lstitemstockDTO.Add(_temp);
                    }
                    return lstitemstockDTO;
                }
                else
                {
                    // This branch has no store, so it reads items only, taking the stock UOM and
                    // default SKU from the item.
                    List<ItemStockDTO> lstitemstockDTOS = new List<ItemStockDTO>();
                    // ColorEnabled is 1 here and 0 in the store queries, so callers can tell which
                    // branch produced a row.
                    strHql = @"Select  

                    item.Id as ItemId,  
                    item.Code as ItemCode,  
                    item.Name as ItemName,  
                    item.StockUOM.Id as UOMId,  
                    1 as ColorEnabled,  
                    item.StockUOM.Code as UOMCode,  
                    item.StockUOM.Name as UOMName,  
                    item.DefaultSKU.Id as SKUId,  
                    item.DefaultSKU.Name as SKUName,  
                    item.Status as Status  

                from  
                Item item  
                where  1=1 
";


                    // ApplyItemStock uses entity paths (item.Name, item.Category.Id) because this
                    // query is HQL rather than native SQL.
                    strHql = ApplyItemStock(strHql, CriteriaDTO, LoginDTO);
                    strHql = ApplyItemStock(strHql, LoginDTO.UserCriteriaDTO, LoginDTO);

                    if (strStoreId != "")
                    {
                        strHql = strHql.Replace(":storeid", strStoreId);
                    }
                    else
                    {
                        // Removes any :storeid placeholder left in the text, leaving nothing in
                        // its place.
                        strHql = strHql.Replace(":storeid", "");
                    }
                    // The two -1 arguments take the positions that GetItemStockReport fills with
                    // FirstNumber and MaxResult.
                    List<ItemStockDTO> lstitemstockDTOTemp = frameGeneric.GetDistinctFieldsFromEachTableQuery<ItemStockDTO>(strHql, LoginDTO, -1, -1);

                    // Copies the returned rows one by one into the list declared at the start of
                    // this branch.
                    for (int i = 0; i < lstitemstockDTOTemp.Count; i++)
                    {
                        lstitemstockDTOS.Add(lstitemstockDTOTemp[i]);
                    }


                    return lstitemstockDTOS;
                }





            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameGeneric = null;
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This function applies the itemstock Detail criteria .
        /// </summary>
        /// <param name="Hql"></param>
        ///  <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param> 
        /// <returns></returns>
        public string ApplyItemStockDetail(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Maps criteria fields to HQL entity paths for item-based queries that also expose an
            // itemstock alias.
            ICommonFunctionFrameDAL frameCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The From and To pairs share one column each: item.Id for code and name
                    // ranges, item.CreatedOn for periods. How each bound is compared is left to
                    // ApplyCriteria. StoreId is the only entry that needs the itemstock alias.
                    string[,] FieldValueArray = { { "Name", "item.Name" }, 
                                                  { "ItemBrandId", "item.ItemBrand.Id" }, 
                                                  { "ItemCategoryId", "item.Category.Id" }, 
                                                  { "ItemSubCategoryId", "item.SubCategory.Id" }, 
                                                  { "ItemModelId", "item.Model.Id" }, 
                                                  { "FromCode", "item.Id" }, 
                                                  { "ToCode", "item.Id" }, 
                                                  { "FromName", "item.Id" }, 
                                                  { "ToName", "item.Id" }, 
                                                  { "PeriodFrom", "item.CreatedOn" }, 
                                                  { "PeriodTo", "item.CreatedOn" },
                                                  { "StoreId", "itemstock.Store.Id" }
                                                  
                                                  };

                    Hql = frameCommonFunctionFrameDAL.ApplyCriteria(Hql, FieldValueArray, CriteriaDTO, LoginDTO);

                }


                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This function applies the itemstock Detail criteria .
        /// </summary>
        /// <param name="Hql"></param>
        ///  <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param> 
        /// <returns></returns>
        public string ApplyItemStock(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Same field map as ApplyItemStockDetail without the StoreId entry, so it fits HQL
            // queries that only define the item alias, like the no-store branch of
            // GetItemStockDetail.
            ICommonFunctionFrameDAL frameCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldValueArray = { { "Name", "item.Name" }, 
                                                  { "ItemBrandId", "item.ItemBrand.Id" }, 
                                                  { "ItemCategoryId", "item.Category.Id" }, 
                                                  { "ItemSubCategoryId", "item.SubCategory.Id" }, 
                                                  { "ItemModelId", "item.Model.Id" }, 
                                                  { "FromCode", "item.Id" }, 
                                                  { "ToCode", "item.Id" }, 
                                                  { "FromName", "item.Id" }, 
                                                  { "ToName", "item.Id" }, 
                                                  { "PeriodFrom", "item.CreatedOn" }, 
                                                  { "PeriodTo", "item.CreatedOn" }
                                                  
                                                  };

                    Hql = frameCommonFunctionFrameDAL.ApplyCriteria(Hql, FieldValueArray, CriteriaDTO, LoginDTO);

                }


                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameCommonFunctionFrameDAL = null;
            }
        }



        /// <summary>
        /// This function applies the itemstock Detail criteria .
        /// </summary>
        /// <param name="Hql"></param>
        ///  <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param> 
        /// <returns></returns>
        public string ApplyItemStockNew(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL frameCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Uses the raw MITEM column names for the native queries in
                    // GetItemStockDetail. Stocks maps to ISNULL(stockposition.quantity,0), so this
                    // helper works only on queries that join stock positions under the alias
                    // stockposition.
                    string[,] FieldValueArray = { { "Name", "item.ITEMNAME" }, 
                                                  { "ItemBrandId", "item.ITEMBRANDID" }, 
                                                  { "ItemCategoryId", "item.CATEGORYID" }, 
                                                  { "ItemSubCategoryId", "item.SUBCATEGORYID" }, 
                                                  { "ItemModelId", "item.MODELID" }, 
                                                  { "FromCode", "item.ITEMID" }, 
                                                  { "ToCode", "item.ITEMID" }, 
                                                  { "FromName", "item.ITEMID" }, 
                                                  { "ToName", "item.ITEMID" }, 
                                                  { "PeriodFrom", "item.CREATEDON" }, 
                                                  { "PeriodTo", "item.CREATEDON" },
                                                  { "Stocks", "ISNULL(stockposition.quantity,0)" }
                                                  
                                                  };

                    Hql = frameCommonFunctionFrameDAL.ApplyCriteria(Hql, FieldValueArray, CriteriaDTO, LoginDTO);

                }


                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This function Saves the ItemStockBasedOnUpdate For itemStock
        /// </summary>
        /// <param name="StoreId"></param>    
        /// <param name="ItemId"></param>    
        /// <param name="UOMId"></param>    
        /// <param name="SKUId"></param>    
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string SaveItemStockBasedOnUpdate(int StoreId, int ItemId, int UOMId, int SKUId, LoginDTO LoginDTO)
        {
            // Only builds the DELETE text and does not run it; the caller decides when and in
            // which session it executes.
            try
            {
                // Matches the stock row on store, item, UOM and SKU together. For example, StoreId
                // 3, ItemId 12, UOMId 1 and SKUId 5 produce STOREID='3' AND ITEMID='12' AND
                // UOMID='1' AND SKUID= '5'.
                return @" DELETE FROM MITEMSTOCK WHERE STOREID='" + StoreId.ToString() + @"'  AND ITEMID='" + ItemId.ToString() + @"' AND UOMID='" + UOMId.ToString() + @"' AND SKUID= '" + SKUId.ToString() + @"'";


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }





        /// <summary>
        /// This function gets ItemStockAnalysisReport.
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param> 
        /// <returns></returns>
        public List<ItemStockReportDTO> GetItemStockReport(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // A single query runner serves both the paged row fetch and the record count below.
            IGenericFrameDAL frameGeneric = new GenericNhibernateFrameDAL();
            try
            {
                string strHql = "";
                // All joins are conditions in the where clause. A stock row appears only when its
                // item has an existing category, subcategory and item group and its store has an
                // existing organization unit.
                strHql = @"Select 
                itemstock.Item.Id as ItemId, 
                item.Code as ItemCode, 
                item.Name as ItemName, 
                itemstock.Store.Id as StoreId, 
                store.Code as StoreCode, 
                store.Name as StoreName, 
                itemstock.Rol as ItemStockRol, 
                itemstock.BinNumber as ItemStockBinNumber, 
                store.OrganizationUnit.Id as OrganizationUnitId, 
                organizationunit.Code as OrganizationUnitCode, 
                organizationunit.Name as OrganizationUnitName, 
                item.Category.Id as CategoryId, 
                itemcategory.Code as CategoryCode, 
                itemcategory.Name as CategoryName, 
                item.SubCategory.Id as SubCategoryId, 
                itemsubcategory.Code as SubCategoryCode, 
                itemsubcategory.Name as SubCategoryName, 
                item.ItemGroup.Id as ItemGroupId, 
                itemgroup.Code as ItemGroupCode, 
                itemgroup.Name as ItemGroupName, 
                itemstock.UOM.Id as UOMId, 
                uom.Code as UOMCode, 
                uom.Name as UOMName 
            from 
                ItemStock itemstock , Item item, Store store, ItemCategory itemcategory,ItemSubCategory itemsubcategory, 
                ItemGroup itemgroup, UOM uom, OrganizationUnit organizationunit
            where 1=1
                and itemstock.Item.Id=item.Id 
                and itemstock.Store.Id=store.Id 
                and item.Category.Id=itemcategory.Id
                and item.SubCategory.Id=itemsubcategory.Id 
                and item.ItemGroup.Id=itemgroup.Id 
                and itemstock.UOM.Id =uom.Id
                and store.OrganizationUnit.Id = organizationunit.Id 
";
                // GetItemStockAnalysisReport is a criteria helper here, used once for the caller's
                // criteria and once for the user's own.
                strHql = GetItemStockAnalysisReport(strHql, CriteriaDTO, LoginDTO);
                strHql = GetItemStockAnalysisReport(strHql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Ordering is appended after both criteria passes so the conditions stay inside
                // the where clause. Rows then come back grouped by organization unit, store,
                // category, subcategory and item group.
                strHql = strHql + " order by \r\n";
                strHql = strHql + " store.OrganizationUnit.Id,itemstock.Store.Id,item.Category.Id,item.SubCategory.Id,item.ItemGroup.Id\r\n";
                // Without Count, the method returns the page of rows that starts at FirstNumber
                // and holds up to MaxResult entries.
                if (Count == false)
                {
                    return frameGeneric.GetDistinctFieldsFromEachTableQuery<ItemStockReportDTO>(strHql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // With Count set, the result is a single DTO whose NumberOfRecords carries the
                    // total from TotalCount and whose other fields are left unset.
                    List<ItemStockReportDTO> ItemStockReportDTOs = new List<ItemStockReportDTO>();
                    ItemStockReportDTO _ItemStockReportDTO = new ItemStockReportDTO();
                    int ItemsCount = frameGeneric.TotalCount(strHql, LoginDTO, false);
                    _ItemStockReportDTO.NumberOfRecords = ItemsCount;
                    ItemStockReportDTOs.Add(_ItemStockReportDTO);
                    return ItemStockReportDTOs;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameGeneric = null;
            }
        }

        /// <summary>
        /// This function gets the ItemStockanalysisreport.
        /// </summary>
        /// <param name="Hql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param> 
        /// <returns></returns>
        public string GetItemStockAnalysisReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL frameCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The keys are criteria field names and the values are the HQL paths in
                    // GetItemStockReport's query, such as OUId filtering
                    // store.OrganizationUnit.Id.
                    string[,] FieldValueArray = { { "OUId", "store.OrganizationUnit.Id" }, 
                                                  { "StoreId", "itemstock.Store.Id"}, 
                                                  { "CategoryId", "item.Category.Id"}, 
                                                  { "ItemSubCategoryId", "item.SubCategory.Id"},     
                                                  { "ItemGroupId", "item.ItemGroup.Id"}, 
                                                  { "ItemId", "itemstock.Item.Id"}    
                                                  };

                    Hql = frameCommonFunctionFrameDAL.ApplyCriteria(Hql, FieldValueArray, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This function gets the cyclestockdetail.
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param> 
        /// <returns></returns>
        public List<ItemStockDTO> GetCycleStockDetail(int StoreId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL frameGeneric = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {

               // Stays 0 when the criteria give no numberofitems value.
               int noofitems = 0;
               // Reads only the first section. CriteriaDTO must therefore be non-null and hold at
               // least one section, or this line throws.
               for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
               {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "numberofitems")
                    {
                        noofitems = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

               }


                // Runs the CycleCount stored procedure with both arguments written into the text.
                // For example, StoreId 4 and noofitems 20 give "exec CycleCount 4,20".
                string strHql = "exec CycleCount @Storeid,@noofitems";
                strHql = strHql.Replace("@Storeid", StoreId.ToString());
                strHql = strHql.Replace("@noofitems", noofitems.ToString());
                // The procedure's result columns are mapped onto ItemStockDTO.
                return frameGeneric.ExceuteSelectQuery<ItemStockDTO>(strHql, LoginDTO);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameGeneric = null;
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Lists bin numbers for a picklist, combining free-text bin numbers stored on stock rows
        /// with bins defined in MBIN, optionally narrowed by part of a bin number.
        /// </summary>
        public List<ItemStockBinNumberPicklistDTO> GetItemStockBinNumberPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL frameNHibernateGenericLazyLoadingDAL = null;
            IGenericFrameDAL frameGeneric = new GenericNhibernateFrameDAL();
            try
            {
                frameNHibernateGenericLazyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                string strBinNumber = "";
                string strHql = "";
                if (CriteriaDTO != null)
                {

                    // Searches every section for a binnumber field; the last one found wins.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "binnumber")
                            {
                                strBinNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }

                }


                // The union gives each bin number typed on a stock row with BinId -1 and each MBIN
                // bin with its own id, and drops empty bin numbers. UNION also removes duplicate
                // pairs, so "A1" typed on stock rows and an MBIN bin 7 numbered "A1" appear as two
                // rows.
                strHql = @"Select 
            Z.BinId as BinId,
            Z.Binnumber as BinNumber from
                ( select  distinct -1 as BinId,  BINNUMBER as Binnumber from MITEMSTOCK
                Union 
                Select BinId as BinId,Binnumber as Binnumber from mbin ) Z where Z.Binnumber <> ''
";
                // The partial-match condition is added only when a bin number was supplied. The
                // placeholder sits inside the % wildcards, so the value matches anywhere in the
                // bin number.
                if (strBinNumber != "")
                {
                    strHql += " AND Z.BinNumber like '%:binnumber%'\r\n";
                }
                // Single quotes are doubled before substitution, so A'1 becomes A''1 and reads
                // back as one quote inside the SQL string.
                strHql = commonFunctionFrameDAL.ChangedByNamedParam(strHql, new string[] { "binnumber" }, new object[] { strBinNumber.Replace("'", "''") });
                return frameGeneric.ExceuteSelectQuery<ItemStockBinNumberPicklistDTO>(strHql, LoginDTO);


            }
            catch (Exception Ex)
            {
                // The lazy-loading session is rolled back only if it was created before the
                // failure.
                if (frameNHibernateGenericLazyLoadingDAL != null)
                {
                    frameNHibernateGenericLazyLoadingDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                frameNHibernateGenericLazyLoadingDAL = null;
                frameGeneric = null;
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns bins that no stock row refers to, with their type and warehouse, either as a
        /// page of rows or as a single count entry.
        /// </summary>
        public List<UnAssignedBinDTO> GetUnAssignedBin(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            IGenericFrameDAL frameGeneric = new GenericNhibernateFrameDAL();
            try
            {
                string strHql = "";

                // The left join with ISNULL(d.ITEMSTOCKID,-1) = -1 keeps only bins with no
                // matching stock row. BINSTATUS values 0 to 4 become labels, and any other value
                // gives a null BinStatus.
                strHql = @"Select 
            A.BINTYPEID as BinTypeId,
            B.BINTYPECODE as BinTypeCode,
            B.BINTYPENAME as BinTypeName,
            a.BINID as BinId,
            a.BINNUMBER as BinNumber,
 
            case when a.BINSTATUS = 0 then 'Request'
                    when a.BINSTATUS = 1 then 'Ordered'
                    when a.BINSTATUS = 2 then 'WIP'
                    when a.BINSTATUS = 3 then 'Capitalized'
                    when a.BINSTATUS = 4 then 'Retired' End as BinStatus,
            a.WAREHOUSEID as WareHouseId,
            c.WAREHOUSECODE as WareHouseCode,
            c.WAREHOUSENAME as WareHouseName
            from 
                MBIN A
                LEFT OUTER JOIN MITEMSTOCK D ON(A.BINID= D.BINID),
                MBINTYPE B,
                MWAREHOUSE C
            where 
                a.BINTYPEID = B.BINTYPEID
                and a.WAREHOUSEID = c.WAREHOUSEID
                AND ISNULL(d.ITEMSTOCKID,-1) = -1 
";
                // Caller criteria and then the user's own criteria are appended before the query
                // runs.
                strHql = ApplyUnAssignedBin(strHql, CriteriaDTO, LoginDTO);
                strHql = ApplyUnAssignedBin(strHql, LoginDTO.UserCriteriaDTO, LoginDTO);

                if (Count == false)
                {
                    // Returns the page that starts at FirstNumber and holds up to MaxResult rows.
                    return frameGeneric.ExceuteSelectQuery<UnAssignedBinDTO>(strHql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<UnAssignedBinDTO> UnAssignedBinDTOs = new List<UnAssignedBinDTO>();
                    UnAssignedBinDTO _UnAssignedBinDTO = new UnAssignedBinDTO();
                    int BolCount = 0;
                    _UnAssignedBinDTO.NumberOfRecords = BolCount;
                    UnAssignedBinDTOs.Add(_UnAssignedBinDTO);
                    return UnAssignedBinDTOs;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameGeneric = null;
            }
        }
        /// <summary>
        /// Maps criteria fields to the aliases of GetUnAssignedBin's query: a for MBIN and c for
        /// MWAREHOUSE, with OUId filtering the warehouse's organization unit.
        /// </summary>
        public string ApplyUnAssignedBin(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL frameCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldValueArray = {                                                  
                                                  { "BinTypeId", " a.BINTYPEID" },                                                   
                                                  { "BinId", " a.BINID" }, 
                                                  { "BinStatus", "a.BINSTATUS" }, 
                                                  { "WareHouseId", "a.WAREHOUSEID" },
                                                  { "WareHouseAreaId", "a.WAREHOUSEAREAID" },
                                                  { "OUId", "c.OUID" }
                                                  };

                    Sql = frameCommonFunctionFrameDAL.ApplyCriteria(Sql, FieldValueArray, CriteriaDTO, LoginDTO);

                }

                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameCommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Lists stock rows in the chosen stores with their category, UOM and bin. By default it
        /// keeps only rows with no effective bin number.
        /// </summary>
        public List<UnAssignedItemDTO> GetUnAssignedItem(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL frameGeneric = new GenericNhibernateFrameDAL();
            try
            {
                // Without criteria, the store list is -1 and the bin flag is "1", which turns on
                // the empty-bin filter below.
                string strStoreId = "-1";
                string strBinId = "1";
                string strHql = "";

                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Field names are matched after ToLower; later matches overwrite
                            // earlier ones.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storeid")
                            {
                                strStoreId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "binid")
                            {
                                strBinId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                // ToIdList keeps the comma-separated list shape and rejects non-numeric parts, so
                // "3, 7" becomes "3,7" for the IN list.
                strStoreId = ToIdList(strStoreId);
                // The IN (:storeid) condition takes the whole normalized list, for example IN
                // (3,7). The effective BinNumber comes from the stock row when its BINID is -1 and
                // from MBIN otherwise. All joins are where-clause conditions, so a row needs
                // matching bin, category, UOM and store rows.
                strHql = @"Select 
                a.CATEGORYID as CategoryId,
                d.ITEMCATEGORYCODE as CategoryCode,
                d.ITEMCATEGORYNAME as CategoryName,
                b.STOREID as StoreId,
                f.STORECODE as StoreCode,
                f.STORENAME as StoreName,
                A.ITEMID as ItemId,
                A.ITEMCODE as ItemCode,
                A.ITEMNAME as ItemName,
                b.UOMID as UOMId,
                e.UOMCODE as UOMCode,
                e.UOMNAME as UOMName,
                C.BINID as BinId,
                CASE WHEN B.BINID=-1 THEN B.BINNUMBER ELSE C.BINNUMBER END as BinNumber
            from 
                mitem a,
                mitemstock b,
                mbin c,
                MITEMCATEGORY d,
                MUOM e,
                MSTORE f
            WHERE 
                a.itemid = b.itemid 
                and b.STOREID in (:storeid)
                and b.binid= c.binid
            --  and case when b.binid= -1 then b.BINNUMBER else c.BINNUMBER end = ''            
                and a.CATEGORYID = d.ITEMCATEGORYID
                and b.UOMID = e.UOMID
                and b.STOREID = f.STOREID 
";
                // Criteria go in before the bin filter and substitution, so item, category and
                // organization unit conditions narrow the same where clause.
                strHql = ApplyUnAssignedItem(strHql, CriteriaDTO, LoginDTO);
                strHql = ApplyUnAssignedItem(strHql, LoginDTO.UserCriteriaDTO, LoginDTO);


                // A binid of "1", either the default or given in the criteria, keeps only rows
                // whose effective bin number is empty. Any other value leaves every bin in the
                // result.
                if (strBinId == "1")
                {
                    strHql += " and case when b.binid= -1 then b.BINNUMBER else c.BINNUMBER end = ''";
                }

                // Fills the placeholders in the final text, including the store list inside IN
                // (...).
                strHql = commonFunctionFrameDAL.ChangedByNamedParam(strHql, new string[] { "storeid", "binid" }, new object[] { strStoreId, strBinId });
                if (Count == false)
                {
                    // Returns the page that starts at FirstNumber and holds up to MaxResult rows.
                    return frameGeneric.ExceuteSelectQuery<UnAssignedItemDTO>(strHql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<UnAssignedItemDTO> UnAssignedItemDTOs = new List<UnAssignedItemDTO>();
                    UnAssignedItemDTO _UnAssignedItemDTO = new UnAssignedItemDTO();
                    int BolCount = 0;
                    _UnAssignedItemDTO.NumberOfRecords = BolCount;
                    UnAssignedItemDTOs.Add(_UnAssignedItemDTO);
                    return UnAssignedItemDTOs;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameGeneric = null;
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps criteria fields to the aliases of GetUnAssignedItem's query: a for MITEM and f for
        /// MSTORE, with OUId filtering the store's organization unit.
        /// </summary>
        public string ApplyUnAssignedItem(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL frameCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldValueArray = {                                                  
                                                  { "ItemId", "a.ITEMID" }, 
                                                  { "OUId", "f.OUID" }, 
                                                  { "CategoryId", "a.CATEGORYID" }, 
                                                  { "SubCategoryId", "a.SUBCATEGORYID" }, 
                                                  { "ItemGroupId", "a.ITEMGROUPID" }, 
                                                  { "ItemBrandId", "a.ITEMBRANDID" },
                                                  { "ModelId", "a.MODELID" }
                                                  };

                    Sql = frameCommonFunctionFrameDAL.ApplyCriteria(Sql, FieldValueArray, CriteriaDTO, LoginDTO);

                }

                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// This function gets the ItemStockForItem.
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param> 
        /// <returns></returns>
        public List<ItemStockForItemDTO> GetItemStockForItem(int ItemId, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A query runner and a substitution helper are the only state, and both are cleared in
            // finally.
            IGenericFrameDAL frameGeneric = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Lists every stock row of one item with its store, UOM, SKU, cycle class and bin.
                // All joins are inner conditions, so a stock row is left out unless each of those
                // references matches an existing row.
                string strHql = "Select \r\n                A.ItemStockId as ItemStockId,\r\n                A.StoreId as StoreId,\r\n                B.STORECODE as StoreCode,\r\n                B.STORENAME as StoreName,\r\n                A.ITEMID as ItemId,\r\n                C.ITEMCODE as ItemCode,\r\n                C.ITEMNAME as ItemName,\r\n                A.ISCRITICAL as IsCritical,\r\n                A.STOCKONHAND as StockOnHand,\r\n                A.ROL as ROL,\r\n                A.UOMID as UOMId,\r\n                D.UOMCODE as UOMCode,\r\n                D.UOMNAME as UOMName,\r\n                A.SKUID as SKUId,\r\n                E.SKUCODE as SKUCode,\r\n                E.SKUNAME as SKUName,\r\n                A.BINNUMBER as ItemStockBinNumber,\r\n                A.CYCLECLASSID as CycleClassId,\r\n                F.CYCLECLASS as CycleClass,\r\n                F.DESCRIPTION as CycleClassDescription,\r\n                A.MODIFIEDON as ModifiedOn,\r\n                A.BINID as BinId,\r\n                G.BINNUMBER as BinNumber\r\n            From\r\n                MITEMSTOCK A, MSTORE B,MITEM C, MUOM D,MSKU E, MCYCLECLASS F,MBIN G\r\n            where\r\n                A.STOREID = B.STOREID\r\n                and A.ITEMID = C.ItemId\r\n                and A.UOMID = D.UOMID\r\n                and A.SKUID = E.SKUID\r\n                and A.CYCLECLASSID = F.CYCLECLASSID\r\n                and A.BinID = G.BinId\r\n                and A.ITEMID =:itemid\r\n";
                // Criteria are applied before the :itemid substitution, so conditions on bin,
                // store, UOM or SKU join the same where clause.
                strHql = ApplyGetItemStockForItem(strHql, CriteriaDTO, LoginDTO);
                strHql = ApplyGetItemStockForItem(strHql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The item id replaces :itemid after all criteria text has been added.
                strHql = commonFunctionFrameDAL.ChangedByNamedParam(strHql, new string[] { "itemid" }, new object[] { ItemId });
                return frameGeneric.ExceuteSelectQuery<ItemStockForItemDTO>(strHql, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameGeneric = null;
                commonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Maps criteria fields to columns of the stock table alias used in GetItemStockForItem,
        /// allowing filters by bin, store, UOM and SKU.
        /// </summary>
        public string ApplyGetItemStockForItem(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL frameCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldValueArray = {                                                  
                                                  { "BinId", "a.BINID" }, 
                                                  { "StoreId", "a.StoreId" }, 
                                                  { "UOMId", "a.uomid" }, 
                                                  { "SKUId", "a.skuid" }
                                                  };

                    Sql = frameCommonFunctionFrameDAL.ApplyCriteria(Sql, FieldValueArray, CriteriaDTO, LoginDTO);

                }

                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameCommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Splits on commas, trims each part and parses it as a long with the invariant culture,
        /// then rejoins the numbers with commas. For example, " 3, 07 ,+12" becomes "3,7,12". An
        /// empty part or non-numeric text throws FormatException, and a value beyond the long range
        /// throws OverflowException. The output holds only digits, minus signs and commas.
        /// </summary>
        private static string ToIdList(string value)
        {
            return string.Join(",", value.Split(',').Select(s => long.Parse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Returns the bins linked to one item's stock rows in one store. Only stock rows whose
        /// BinID matches an MBIN row are listed.
        /// </summary>
        public List<ItemStoreBinDTO> GetItemStockForItem(int ItemId, int StoreId, LoginDTO LoginDTO)
        {
            IGenericFrameDAL frameGeneric = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string strHql = "Select \r\n                A.BINID as BinId,\r\n                G.BINNUMBER as BinNumber\r\n            From\r\n                MITEMSTOCK A, MBIN G\r\n            where\r\n                A.BinID = G.BinId\r\n                and A.ITEMID =:itemid\r\n                and A.STOREID = :storeid\r\n";
                // Fills both placeholders at once, so the item and store ids are in place before
                // the query runs.
                strHql = commonFunctionFrameDAL.ChangedByNamedParam(strHql, new string[] { "itemid", "storeid" }, new object[] { ItemId, StoreId });
                return frameGeneric.ExceuteSelectQuery<ItemStoreBinDTO>(strHql, LoginDTO);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                frameGeneric = null;
                commonFunctionFrameDAL = null;
            }
        }
    }
}

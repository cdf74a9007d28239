/*
 * Builds SQL text for two item stock reports and a quantity-slab price lookup, runs it through the
 * NHibernate lazy-loading data layer and returns typed DTO lists. The query methods read a few raw
 * values from the first criteria section and assemble a base query. They pass it through a
 * matching Apply helper twice, first with the request criteria and then with the user's standing
 * criteria from LoginDTO, and then add sorting, named-parameter values or literal filters before
 * running it. The Apply helpers hold only remap tables that pair a criteria field name with a
 * column expression, and hand them to CommonFunctionFrameDAL.ApplyCriteria, so every alias in a
 * remap table must exist in the query it is used on. If an exception occurs after the data-layer
 * session is created, the session is rolled back and the exception is thrown again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.Item;
using TalraVia.DTO.PriceList;

 
namespace TalraVia.CustomCode.Item
{
   public partial class ItemDAL : IItemDAL 
    {
    
        /// <summary>
        /// Adds the caller's criteria to a query that uses the alias indent, and returns the query
        /// unchanged when CriteriaDTO is null.
        /// </summary>
        public string ApplyProductionMoniterService(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // PeriodFromDate and PeriodToDate both map to indent.documentdate, so a date
                    // range is applied as two conditions on that one column.
                    String[,] listRemap = { 
                { "OUId", "indent.OUId" },
 {"PeriodFromDate","indent.documentdate" },
 
 
{"PeriodToDate" , "indent.documentdate"}
};

                  
                    Hql = commonFunctionFrameDAL.ApplyCriteria(Hql, listRemap, CriteriaDTO, LoginDTO);
                }


                return Hql;
            }

            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Adds criteria to a query that uses the aliases a and c: the operating unit is read from
        /// a and the transaction class from c. A null CriteriaDTO leaves the query unchanged.
        /// </summary>
        public string ApplyTotalSummaryProductionMoniterService(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    String[,] listRemap = { 
                { "OUId", "a.OUId" },
  { "BIZTransactionClassId", "c.BIZTransactionClassId" }

 
};
                    Hql = commonFunctionFrameDAL.ApplyCriteria(Hql, listRemap, CriteriaDTO, LoginDTO);
                }


                return Hql;
            }

            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }


   

        #region Reports

        /// <summary>
        /// Returns one row per level-0 component of each finished item's current default BOM, with
        /// stock figures from the stock ledger. When Count is true, it instead returns a single DTO
        /// whose NumberOfRecords holds the row count, for paging. FirstNumber and MaxResult are
        /// used only in detail mode.
        /// </summary>
        public List<RawMaterialStockReportDTO> GetRawMaterialStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Hql = "";
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string itemId = "";
                if (CriteriaDTO != null)
                {
                    // Only the first criteria section is scanned, so a non-null CriteriaDTO must
                    // have at least one section. If ItemId appears more than once, the last value
                    // wins.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid".ToLower())
                        {
                            itemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                       
                    }
                }
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                if (!Count)
                {
                    // Every ledger sum below treats STOCKPOSTTYPE 0 as a receipt (+) and 1 as an
                    // issue (−); for example, rows of 10 in and 3 out give 7. Rows with any other
                    // post type give null inside the CASE, and SUM skips them. The isnull wrappers
                    // turn items with no ledger rows into 0.
                    Hql = @"select " +
" i.ITEMCODE as ProductionItemCode," +
" i.ITEMNAME  as ProductionItemName," +
" a.PRODUCTIONQTY as PartNoQuantity," +
" c.ItemId as ItemId ," + 
" c.ItemCode as ItemCode," +
" c.itemName as ItemName," +
" b.QUANTITY as AsmQuantity , " +
" Isnull(Rawmatitem.Itemcode ,c.ItemCode) as RawMaterialCode," +
" Isnull(Rawmatitem.ItemName ,c.ItemName) as RawMaterialName," +
"  isnull(stk.Quantity,0) as RawmaterialQuantity," +
"  isnull(part.FinishedQuantity,0) as FinishedQuantity," +
"  isnull(part.ProcessQuantity ,0) as ProcessQuantity," +
"   isnull(part.OtherQuantity  ,0) as InterInspectionQuantity," +
"  ISNULL(sub.VendorStock ,0) as VendorStock," +
"  ISNULL(sub.VendorOtherStock   ,0) as VendorOtherStock," +
"   ISNULL(rejrew.RejectedQuantity ,0) as RejectedQuantity," +
"   ISNULL(rejrew.ReworkQuantity  ,0) as ReworkQuantity," +
"   isnull(part.ProcessQuantity ,0)+isnull(part.FinishedQuantity,0)+isnull(part.OtherQuantity  ,0)+ISNULL(sub.VendorStock ,0)+ISNULL(sub.VendorOtherStock   ,0)+ISNULL(rejrew.ReworkQuantity  ,0) as TotalStock," +
"   u.UOMCODE as UOMCode," +
"   isnull(mis.BINNUMBER,'') as Location" +

" from   Mbom a," +
"       mitem par," +
"       Mbomdetail b," +
"       Mitem c" +
"    OUTER apply (SELECT Rawmatitem.*" +
"                 FROM   Mbom rawmat," +
"                        mitem rawitempar," +
"                        Mbomdetail rawmatdlt," +
"                        Mitem Rawmatitem" +
"                 where  1 = 1" +
"                        AND c.itemid = rawmat.ProductionItemid" +
"                        AND rawmat.ProductionItemid = rawitempar.itemid" +
"                        AND rawmat.bomid = rawitempar.Defaultbomid" +
"                        AND rawmat.bomid = rawmatdlt.bomid" +
"                        AND rawmatdlt.itemid = Rawmatitem.itemid" +
"                        AND rawmat.Fromdate <= Getdate()" +
"                        AND rawmat.Todate >= Getdate()" +
"                        AND rawmatdlt.bomlevel = 0) Rawmatitem" +
"     outer apply (select" +
"     sum (case when a.STOCKPOSTTYPE =0 then a.QUANTITY when a.STOCKPOSTTYPE =1 then a.QUANTITY *-1 end) as Quantity" +
"     from TSTOCKLEDGER a" +
"" +
"     where 1=1" +
"     and a.ITEMID =Rawmatitem.itemid" +
"     and a.SKUID =Rawmatitem.DEFAULTSKUID " +
"     )stk" +
" outer apply (select  " +
"sum (" +
"CASE when a.SKUID =-1 then" +
" case" +
" when a.STOCKPOSTTYPE =0 then a.QUANTITY" +
" when a.STOCKPOSTTYPE =1 then a.QUANTITY *-1" +
" end else 0 end) as FinishedQuantity," +
" sum(CASE when a.SKUID <>-1 then" +
"  case" +
" when a.STOCKPOSTTYPE =0 then a.QUANTITY" +
" when a.STOCKPOSTTYPE =1 then a.QUANTITY *-1" +
" end else 0 end) as ProcessQuantity,"+
" SUM(case when a.stockposttype=0 then a.OTHERQUANTITY  when a.stockposttype=1 then a.OTHERQUANTITY *-1 end ) as OtherQuantity" +
" from" +
"  TSTOCKLEDGER a," +
"  MBIZTRANSACTIONTYPE biz" +
" where  1=1" +
"      and a.ITEMID =c.itemid" +
"     and a.SKUID =c.DEFAULTSKUID" +
" and a.biztransactiontypeid=biz.biztransactiontypeid" +
"  and biz.BIZTRANSACTIONCLASSID =-1799999908" +
"" +
")part" +
"   outer apply (select  " +
"   sum (CASE when cl.MODULEID =-1399999999 then " +
"   case " +
" when a.STOCKPOSTTYPE =0 then a.QUANTITY" +
" when a.STOCKPOSTTYPE =1 then a.QUANTITY *-1  " +
" end else 0 end ) as VendorStock," +
" sum(CASE when cl.MODULEID <>-1399999999 then " +
"   case " +
" when a.STOCKPOSTTYPE =0 then a.QUANTITY" +
" when a.STOCKPOSTTYPE =1 then a.QUANTITY *-1  " +
" end else 0 end) as VendorOtherStock" +
" from  " +
" TSTOCKLEDGER a," +
" MBIZTRANSACTIONTYPE biz," +
" MBIZTRANSACTIONCLASS cl" +
" where  1=1" +
"      and a.ITEMID =c.itemid" +
"     and a.SKUID =c.DEFAULTSKUID " +
" and a.biztransactiontypeid=biz.biztransactiontypeid" +
"  and biz.BIZTRANSACTIONCLASSID =cl.BIZTRANSACTIONCLASSID" +
" and a.SKUID <>-1" +
" and biz.BIZTRANSACTIONCLASSID <>-1799999908 " +
"" +
")sub" +
"  outer apply (select " +
" sum (" +
"   case " +
" when a.STOCKPOSTTYPE =0 then a.REJECTEDQUANTITY  " +
" when a.STOCKPOSTTYPE =1 then a.REJECTEDQUANTITY *-1" +
"   end ) as RejectedQuantity," +
"  sum(" +
"   case " +
" when a.STOCKPOSTTYPE =0 then a.REWORKQUANTITY  " +
" when a.STOCKPOSTTYPE =1 then a.REWORKQUANTITY *-1" +
"   end ) as ReworkQuantity" +
"  from " +
"    TSTOCKLEDGER a" +
" where  1=1" +
"      and a.ITEMID =c.itemid" +
"     and a.SKUID =c.DEFAULTSKUID " +
" )rejrew" +
" left outer join MITEMSTOCK mis on (mis.ITEMID =c.ITEMID and mis.SKUID =c.DEFAULTSKUID and mis.STOREID in (:storeid))," +
"   MITEM i,muom u" +
" where  1 = 1" +
"       AND a.Fromdate <= Getdate()" +
"       AND a.Todate >= Getdate()" +
"       AND a.ProductionItemid = par.itemid" +
"       AND a.bomid = par.defaultbomid" +
"       AND a.bomid = b.bomid" +
"      and a.PRODUCTIONITEMID =i.ITEMID" +
"       AND b.bomlevel = 0" +
"       AND b.itemid = c.itemid"+
" and i.STOCKUOMID =u.UOMID ";

                }
                else
                {
                    // The count query uses the same BOM, item and unit joins as the detail query,
                    // but without the apply blocks.
                    Hql = @"select " +
"count(c.itemid) as ItemId" +
   
" from   Mbom a," +
"       mitem par," +
"       Mbomdetail b," +
"       Mitem c," +
"   MITEM i,muom u" +
" where  1 = 1" +
"       AND a.Fromdate <= Getdate()" +
"       AND a.Todate >= Getdate()" +
"       AND a.ProductionItemid = par.itemid" +
"       AND a.bomid = par.defaultbomid" +
"       AND a.bomid = b.bomid" +
"      and a.PRODUCTIONITEMID =i.ITEMID" +
"       AND b.bomlevel = 0" +
"       AND b.itemid = c.itemid" +
" and i.STOCKUOMID =u.UOMID ";
                }

            

                // Request criteria are applied first and the user's standing criteria second; both
                // are run through the same remap table.
                Hql = ApplyRawMaterialStockReport(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyRawMaterialStockReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);


                // The sort is added only in detail mode, after both criteria passes.
                if (!Count)
                {
                    Hql = Hql +  @" order by i.ITEMCODE,c.ITEMCODE
" ;
                }

                // The values for the named parameters are put into the query text here, after the
                // criteria passes.
                String[] paramList1 = { "itemid", "storeid" };
                object[] valueList1 = { itemId, LoginDTO.WorkStoreId };
                Hql = commonFunctionFrameDAL.ChangedByNamedParam(Hql, paramList1, valueList1);

              

                if (!Count)
                {
                    // The SELECT is committed like a write so that the session opened for this
                    // call is closed either way.
                    List<RawMaterialStockReportDTO> RawMaterialStockReportDTOList = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<RawMaterialStockReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                    iGenericLazyLoadingFrameDAL.Commit();
                    return RawMaterialStockReportDTOList;
                }
                else
                {
                    List<RawMaterialStockReportDTO> RawMaterialStockReportDTOList = new List<RawMaterialStockReportDTO>();
                    RawMaterialStockReportDTO RawMaterialStockReportDTO = new RawMaterialStockReportDTO();
                    // In count mode the query is run as a total-count SQL, and the number is
                    // carried back in a DTO with no other fields set.
                    int NumberofRecords = iGenericLazyLoadingFrameDAL.TotalCountSql(Hql, LoginDTO, true);
                    RawMaterialStockReportDTO.NumberOfRecords = NumberofRecords;
                    RawMaterialStockReportDTOList.Add(RawMaterialStockReportDTO);
                    iGenericLazyLoadingFrameDAL.Commit();
                    return RawMaterialStockReportDTOList;
                }

                
            }

            catch (Exception err)
            {
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw err;
            }

            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Remaps item classification and SKU filters to the finished item i. An ItemId filter
        /// matches the BOM's production item, not the component, so choosing an item lists its
        /// components.
        /// </summary>
        public string ApplyRawMaterialStockReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                #region CriteriaResolving

                /************************ criteria **********************/

                if (CriteriaDTO != null)
                {
                    String[,] listRemap = { 
                        
                { "ItemCategoryId", "i.categoryid" },
                { "ItemSubCategoryId", "i.subcategoryid" },
                { "ItemGroupId", "i.ItemGroupId" },
                { "ItemBrandId", "i.ItemBrandId" },
                { "ModelId", "i.ModelId" },
                { "ItemId", "a.productionitemid" },
                  
                   { "SKUId", "i.defaultSKUID" }};


                    Hql = commonFunctionFrameDAL.ApplyCriteria(Hql, listRemap, CriteriaDTO, LoginDTO);
                }


                return Hql;
                #endregion
            }

            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }


        #endregion

        /// <summary>
        /// Looks up the rate of a slab price list whose effective dates cover the requested period
        /// and whose quantity band contains the requested quantity. Reads periodfromdate,
        /// periodtodate and qty from the first criteria section; qty stays 0 if it is not supplied.
        /// </summary>
        public List<PriceListDetailDTO> GetSlabRateFromQuantity(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Hql = "";
                
                string fromdate = "";
                string todate = "";
                decimal qty = 0;
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            fromdate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            todate = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "qty")
                        {
                            // Convert.ToDecimal throws if the qty value cannot be parsed, and that
                            // sends control to the rollback path below.
                            qty = Convert.ToDecimal(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }

                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                
                // The rate is cast to DOUBLE PRECISION to match the type of PriceListDetailRate.
                // Only price lists flagged ISSLAB = 1 are considered.
                Hql = @"select
CAST(mprd.RATE AS DOUBLE PRECISION) as PriceListDetailRate 
from MPRICELIST mpr,MPRICELISTDETAIL mprd
where
1=1
and mpr.PRICELISTID=mprd.PRICELISTID
    and mpr.ISSLAB=1 
";
                
                Hql = this.ApplyGetSlabRateFromQuantity(Hql, CriteriaDTO, LoginDTO);
                Hql = this.ApplyGetSlabRateFromQuantity(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The operating unit always comes from the login, so criteria cannot widen the
                // lookup to another unit.
                Hql = Hql + " and mpr.OUID=" + LoginDTO.WorkOUId;
                // Single quotes in the date strings are doubled before they are placed inside the
                // quoted literals.
                Hql = Hql + " and mpr.EFFECTIVEFROM<='" + (fromdate ?? "").Replace("'", "''") + "' and mpr.EFFECTIVETO>='" + (todate ?? "").Replace("'", "''") + "'";

                // Both bounds are inclusive. For example, with bands 1–10 and 11–50, a qty of 25
                // matches only the 11–50 row and a qty of 10 matches only the first. Overlapping
                // bands would return more than one rate.
                Hql = Hql + " and mprd.FROMQUANTITY<=" + qty.ToString() + " and mprd.TOQUANTITY>=" + qty.ToString();
                List<PriceListDetailDTO> list = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<PriceListDetailDTO>(Hql, LoginDTO);
                iGenericLazyLoadingFrameDAL.Commit();
                return list;
            }

            catch (Exception err)
            {
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw err;
            }

            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Narrows the slab lookup to the price list's item and SKU, using the mpr alias that the
        /// slab query defines.
        /// </summary>
        private string ApplyGetSlabRateFromQuantity(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                #region CriteriaResolving



                /************************ criteria **********************/

                if (CriteriaDTO != null)
                {
                    String[,] listRemap = { 
                      
                   { "ItemId", "mpr.ITEMID" },

                    { "SKUId", "mpr.SKUID" }
                  };


                    sql = commonFunctionFrameDAL.ApplyCriteria(sql, listRemap, CriteriaDTO, LoginDTO);
                }


                return sql;
                #endregion
            }

            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }

         #region Reports

        /// <summary>
        /// Lists up to noofitem items, in item-code order, with their stock row at the current work
        /// store, cycle class, unit and bin. The physical-stock column is left blank.
        /// </summary>
        public List<CycleStockReportDTO> GetCycleStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                String Hql = "";
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string itemId = "";
                int noOfItem = 0;
                // The store always comes from the login's work store and is not read from the
                // criteria.
                string storeId = (LoginDTO.WorkStoreId).ToString();
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid".ToLower())
                        {
                            itemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "noofitem".ToLower())
                        {
                            noOfItem = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCririaListFix(i))
                        {
                        }
                    }

                    
                }

                // A missing or zero item count stops the report with a NotFoundException before
                // any query is built.
                if (noOfItem == 0)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("Please Select No of Item from filter");

                }

                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                if (!Count)
                {
                    // TOP applies after the ORDER BY added below, so noofitem 5 returns the first
                    // five rows by item code. An item with stock rows for several SKUs at the
                    // store takes one row for each SKU.
                    Hql = @"select top :noofitem
             isnull(itemstock.ITEMSTOCKID,0) as ItemStockId,
             item.ITEMID as ItemId,
             item.ITEMCODE as ItemCode,
             item.ITEMNAME as ItemName, 
             isnull(store.STOREID,-1) as StoreId,
             isnull(store.STORECODE,'None') as StoreCode,
             isnull(store.STORENAME,'None') as StoreName,
             isnull(sku.SKUID,-1) as SKUId,
             isnull(sku.SKUNAME,'None') as SKUName,
             isnull(case when itemstock.ISCRITICAL=0 then 'Yes' else 'No' end,'No') as ItemStockIsCritical, 
             isnull(itemstock.STOCKONHAND,0) as ItemStockStockOnHand,  
             isnull(itemstock.ROL,0) as ItemStockRol,
             isnull(uom.UOMId,-1) as UOMId,
             isnull(uom.UOMCODE,'None') as UOMCode,
             isnull(uom.UOMName,'None') as UOMName,
             0 as ColorEnabled,
             item.Status as Status,
             isnull(itemstock.BinNumber,'0') as ItemStockBinNumber,
             isnull(cycleclass.CYCLECLASSID,-1) as CycleClassId,
             isnull(cycleclass.CYCLECLASS,'None') as CycleClass,
             isnull(cycleclass.DESCRIPTION,'None') as CycleClassDescription,
             '' as PhysicalStock,
             :noofitem as NoofItem
             from mitemou mi,MITEM item
             left outer join MITEMSTOCK itemstock on (itemstock.ITEMID=item.ITEMID and itemstock.STOREID in (:storeid))
             left outer join MSTORE store on (store.STOREID=itemstock.STOREID)
             left outer join MSKU sku on (sku.SKUID=itemstock.SKUID)
             left outer join MUOM uom on (uom.UOMID=item.STOCKUOMID)
             left outer join MCYCLECLASS cycleclass on (cycleclass.CYCLECLASSID=itemstock.CYCLECLASSID)
             where 1=1
             and mi.itemid=item.itemid 
";
                }
                
                Hql = ApplyCycleStockReport(Hql, CriteriaDTO, LoginDTO);
                Hql = ApplyCycleStockReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);


                if (!Count)
                {
                    Hql = Hql + @" order by item.ITEMCODE
";
                }
                
                // :noofitem appears twice in the query, in TOP and as the NoofItem column, and
                // both places receive the same value.
                String[] paramList1 = { "itemid" ,"storeid", "noofitem" };
                object[] valueList1 = { itemId , storeId , noOfItem};
                Hql = commonFunctionFrameDAL.ChangedByNamedParam(Hql, paramList1, valueList1);

                if (!Count)
                {
                    List<CycleStockReportDTO> CycleStockReportDTOList = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<CycleStockReportDTO>(Hql, LoginDTO);
                    iGenericLazyLoadingFrameDAL.Commit();
                    return CycleStockReportDTOList;
                }
                else
                {
                    // The count branch runs no query; it returns one DTO with NumberOfRecords set
                    // to 0.
                    List<CycleStockReportDTO> CycleStockReportDTOList = new List<CycleStockReportDTO>();
                    CycleStockReportDTO CycleStockReportDTO = new CycleStockReportDTO();
                    int NumberOfRecords = 0;
                    CycleStockReportDTO.NumberOfRecords = NumberOfRecords;
                    CycleStockReportDTOList.Add(CycleStockReportDTO);

                    iGenericLazyLoadingFrameDAL.Commit();

                    return CycleStockReportDTOList;
                }
            }

            catch (Exception err)
            {
                if (iGenericLazyLoadingFrameDAL != null)
                {
                    iGenericLazyLoadingFrameDAL.Rollback();
                }
                throw err;
            }

            finally
            {
                iGenericLazyLoadingFrameDAL = null;
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Remaps criteria to the cycle stock query's aliases: the operating unit goes to the
        /// item-OU link mi, the cycle class to the joined cycle class, and the item attributes to
        /// item.
        /// </summary>
        public string ApplyCycleStockReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                #region CriteriaResolving

                /************************ criteria **********************/

                if (CriteriaDTO != null)
                {
                    String[,] listRemap = { 
                        { "OUId", "mi.ouid" } ,
                        { "CycleClassId", "cycleclass.CYCLECLASSID" }, 
                { "ItemCategoryId", "item.categoryid" },
                { "ItemSubCategoryId", "item.subcategoryid" },
                { "ItemGroupId", "item.ItemGroupId" },
                { "ItemBrandId", "item.ItemBrandId" },
                { "ModelId", "item.ModelId" },
                { "ItemId", "item.itemid" },
                  
                   { "SKUId", "item.defaultSKUID" }};


                    Hql = commonFunctionFrameDAL.ApplyCriteria(Hql, listRemap, CriteriaDTO, LoginDTO);
                }


                return Hql;
                #endregion
            }

            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }

        #endregion
    }
}

/*
 * Builds and runs the SQL for a purchase-requirement report that sets sales over a chosen period
 * against stock on hand and pending supply, per item or per SKU.
 * GetPurchaseRequirementCalculationReport first scans the criteria for dates, day counts, org-unit
 * ids, store, load type and stock mode, then picks one of two query texts by the login's client
 * id. It passes that text through ApplyPurchaseRequirementCalculationReport twice, appends a stock
 * condition and ordering, and fills the named placeholders. It returns either the rows or a single
 * DTO holding the row count. ApplyMRPWorkSheetReport is a separate criteria mapper for a query
 * using the c and mi aliases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.MRPRun;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace TalraVia.CustomCode.MRPRun
{
    public partial class MRPRunDAL : IMRPRunDAL
    {
        /// <summary>
        /// Returns Sql unchanged when CriteriaDTO is null. Otherwise it hands ApplyCriteria a table
        /// of pairs, each with a criteria field name first and the column expression under the c or
        /// mi alias second.
        /// </summary>
        public string ApplyMRPWorkSheetReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ObjCommonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldMapping = new string[,] { { "MRPRunId", "c.MRPRunId" }, { "ItemId", "c.PLANITEMID" }, { "SKUId", "c.PLANSKUID" }, { "MakeOrBuy", "mi.ISMAKEORBUY" }, { "ItemTypeId", "mi.ITEMTYPEID" }, { "CategoryId", "mi.CategoryId" }, { "SubCategoryId", "mi.SUBCATEGORYID" }, { "ItemBrandId", "mi.ItemBrandId" }, { "ModelId", "mi.modelid " }, { "ItemGroupId", "mi.ITEMGROUPID" }, { "PlannerId", "mi.PLANNERID" }, { "PROCUREMENTINCHARGEID", "mi.PROCUREMENTINCHARGEID" }, { "PlanningGroupId", "mi.PLANNINGGROUPID" } };
                    Sql = ObjCommonFunction.ApplyCriteria(Sql, FieldMapping, CriteriaDTO, LoginDTO);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ObjCommonFunction = null;
            }
            return Sql;
        }
        /// <summary>
        /// Count switches between returning the report rows and returning one DTO whose
        /// NumberOfRecords holds the row total of the same query.
        /// </summary>
        public List<PurchaseRequirementCalculationReportDTO> GetPurchaseRequirementCalculationReport(int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL ObjCommonFunction = new CommonFunctionFrameDAL();
            IGenericFrameDAL ObjIGenericFrameDAL = new GenericNhibernateFrameDAL();

            try
            {
                string Sql = "";
                string OuIds = "";
                string Filters = "";
                string Filters2 = "";
                string ToDate = "";
                string FromDate = "";
                // These defaults apply when the criteria omit the matching field: 30 projected
                // days, a 90-day sale period and stock mode 0 (ordering only). Load type defaults
                // to 1 (one row per item with its default SKU) and store to -1 (no store
                // condition).
                int ProjectedDays = 30;
                int SalePeriodDays = 90;
                int PhysicalStock = 0;
                int iSkuYesNo = 1;
                int StoreId = -1;
                if (CriteriaDTO != null)
                {
                    // Every attribute of every section is tested against every known field name.
                    // Entry order matters only when a name repeats: for scalar fields the last
                    // entry wins, while each ouid entry appends another in(...) clause, so
                    // repeated ouid entries intersect.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Dates arrive as epoch numbers and are turned into yyyy/MM/dd text,
                            // which is later placed between quotes inside datediff and BETWEEN. A
                            // date that is not supplied stays an empty string.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                ToDate = ObjCommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                FromDate = ObjCommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "projecteddays".ToLower())
                            {
                                // Field names are lowered before comparison, so matching ignores
                                // case. Convert.ToInt32 turns a null value into 0.
                                ProjectedDays = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "saleperiod".ToLower())
                            {
                                // The sale period is kept only to be handed to the placeholder
                                // substitution under the name saleperiod.
                                SalePeriodDays = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid".ToLower())
                            {
                                // Only digits, commas and minus signs are kept, since the id list
                                // is spliced straight into the SQL. For example "12, 34;x" becomes
                                // "12,34", and the filter reads and  a.ouid in(12,34). A null
                                // value becomes an empty string.
                                OuIds = new string(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue).Where(c => char.IsDigit(c) || c == ',' || c == '-').ToArray());

                                // Filters fills the :replacefilters slots in the sales and stock
                                // subqueries, and Filters2 fills :rpf1 in the pending-supply
                                // subquery. Both get the org-unit condition, but only Filters can
                                // later receive the store condition.
                                Filters = Filters + " and  a.ouid in(" + OuIds + ")";
                                Filters2 = Filters2 + " and  a.ouid in(" + OuIds + ")";
                            };
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "physicalstock".ToLower())
                            {
                                PhysicalStock = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            };
                            // For category, sub-category, brand, item group, procurement incharge
                            // and planner the value is only checked for null, which throws
                            // MethodNotAllowedException. The same names appear in the field
                            // mapping of ApplyPurchaseRequirementCalculationReport.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "categoryid".ToLower())
                            {
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue == null)
                                {
                                    throw new MethodNotAllowedException("Category filter is passing null please check..");
                                }
                            };
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "subcategoryid".ToLower())
                            {
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue == null)
                                {
                                    throw new MethodNotAllowedException("Sub Category filter is passing null please check..");
                                }
                            };
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "brandid".ToLower())
                            {
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue == null)
                                {
                                    throw new MethodNotAllowedException("Item Brand filter is passing null please check..");
                                }
                            };
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemgroupid".ToLower())
                            {
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue == null)
                                {
                                    throw new MethodNotAllowedException("Item Group filter is passing null please check..");
                                }
                            };
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "procurementinchargeid".ToLower())
                            {
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue == null)
                                {
                                    throw new MethodNotAllowedException("Procurement Incharge filter is passing null please check..");
                                }
                            };
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "plannerid".ToLower())
                            {
                                if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue == null)
                                {
                                    throw new MethodNotAllowedException("Planner filter is passing null please check..");
                                }
                            };
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "loadtype".ToLower())
                            {
                                // Load type 0 gives one row per SKU. Any other value folds all
                                // SKUs of an item into skuid -1 and shows the item's default SKU.
                                iSkuYesNo = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            };
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "storeid".ToLower())
                            {
                                // The store id is read for every client. A store condition is
                                // added only for the client id tested below, and only when the id
                                // is not -1.
                                StoreId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                                if (LoginDTO.ClientId == -1399999812)
                                {
                                    if (!(StoreId == -1))
                                    {
                                        Filters = Filters + " and  a.STOREID in(" + StoreId.ToString() + ")";
                                    }
                                }
                            };
                        }
                    }
                }
                // This client id gets its own query text, and every other client gets the second
                // text.
                if (LoginDTO.ClientId == -1399999812)
                {
                    // Here sales come through CROSS APPLY over a grouped sum, so an item with no
                    // matching issue documents in the period produces no sales row and drops out.
                    // The SalesQty column is the projected requirement clamped at zero, and the
                    // final WHERE keeps only rows where that value is positive.
                    Sql = @" select a.ItemId as ItemId,
        b.itemcode as ItemCode,
        b.itemname as ItemName,
        b.LOTSIZE as LotSize,
        b.itembrandid as ItemBrandId,
        ib.itembrandcode as ItemBrandCode,
        ib.itembrandname as ItemBrandName,
        CASE @issku
          WHEN 0 THEN v.skuid
          ELSE b.defaultskuid
        END                   SKUId,
  CASE @issku
  WHEN 0 then (case when v.SKUID =-1 then b.itemcode else  v.skucode end) 
  ELSE (case when b.DEFAULTSKUID =-1 then b.itemcode else   ds.skucode end)
  END                   SKUCode,
  CASE @issku
  WHEN 0 then (case when v.SKUID =-1 then b.itemname else  v.SKUNAME  end)
  ELSE ds.skuname
  END                  SKUName,uom.UomId as UomId,uom.UomCode as UomCode,uom.UomName as UomName,
 case when datediff(d,':periodfromdate',':periodtodate')  = 0 then 1 else Round(Isnull(s.salesqty, 0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays, 0) end  as AVGSalesQty,
 case when datediff(d,':periodfromdate',':periodtodate') = 0 then 1 - Isnull(sp.soh, 0) else Round(Isnull(s.salesqty, 0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays, 0)  - Isnull(sp.soh, 0) end as ProjectedReq,
        Isnull(sp.soh, 0)                                                                                      SOH,
 case when datediff(d,':periodfromdate',':periodtodate') = 0 then 1 else Round(Isnull(s.salesqty, 0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays, 0) end   ProjectedSale,
        Isnull(sr.ScheduledReceipt, 0)                                                                         ScheduledReceipt,
 case when  
       (case when datediff(d,':periodfromdate',':periodtodate') = 0 then 1 - (isnull(sp.soh,0) ) - (isnull(sr.ScheduledReceipt,0)) else round(isnull(s.salesqty,0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays,0) end)- Isnull(sp.soh, 0) <0 
    then 0     else   (case when datediff(d,':periodfromdate',':periodtodate') = 0 then 1 - (isnull(sp.soh,0) ) - (isnull(sr.ScheduledReceipt,0)) else round(isnull(s.salesqty,0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays,0) end)- Isnull(sp.soh, 0) 
 end    SalesQty
 from   mitemou a,
        mitem b,mitembrand ib,MUOM uom,
        vsku ds,
        vsku v
        CROSS APPLY (SELECT b.itemid,
                                CASE @issku
                                  WHEN 0 THEN b.skuid
                                  ELSE -1
                                END                 skuid,
                                Sum(b.goodquantity) SalesQty
                         FROM   tmmhead a,
                                tmmdetail b,
                                mparty c,
                                maccount d,
                                mbiztransactiontype e
                         WHERE  a.documentid = b.documentid
                                AND a.partyid = c.partyid
                                AND c.accountlinkid = d.accountid
                                --AND d.isintercompany in (1)
                                AND a.biztransactiontypeid = e.biztransactiontypeid
                                AND e.biztransactionclassid IN (-1799999917) -- ISSUE CLASS
                                :replacefilters --filter
                                AND a.documentdate BETWEEN ':periodfromdate' AND ':periodtodate' --filter
                                AND v.itemid = B.itemid
                             AND v.skuid =  CASE @issku
                              WHEN 0 THEN b.skuid
                                ELSE -1
                                  END
                         GROUP  BY b.itemid,
                                   CASE @issku
                                     WHEN 0 THEN b.skuid
                                     ELSE -1
                                   END
                        ) s
        LEFT OUTER JOIN (SELECT a.itemid,
                                CASE @issku
                                  WHEN 0 THEN a.skuid
                                  ELSE -1
                                END             skuid,
                                Sum(a.quantity) soh
                         FROM   tstockposition a,
                                mstore b
                         WHERE  a.storeid = b.storeid
                                AND b.isplanning in ( 0 )
                                :replacefilters --------------------filter
                         GROUP  BY a.itemid,
                                   CASE @issku
                                     WHEN 0 THEN a.skuid
                                     ELSE -1
                                   END) sp
          ON ( v.itemid = sp.itemid
               AND v.skuid = sp.skuid )
        LEFT OUTER JOIN (SELECT a.itemid,
                                CASE @issku
                                  WHEN 0 THEN a.skuid
                                  ELSE -1
                                END                    skuid,
                                Sum(a.pendingquantity) ScheduledReceipt
FROM   tpendingallocation a
               WHERE 
                             a.DEMANDSUPPLYTYPE  in (4)   --pre supply
                                :rpf1 --filter
                         GROUP  BY a.itemid,
                                   CASE @issku
                                     WHEN 0 THEN a.skuid
                                     ELSE -1
                                   END) sr
          ON ( v.itemid = sr.itemid
               AND v.skuid = sr.skuid )
 where  1 = 1
        AND a.itemid = b.itemid
        and ib.itembrandid=b.itembrandid
        AND b.itemid = ds.itemid
        AND b.defaultskuid = ds.skuid
        AND b.itemid = v.itemid
        and b.ISPURCHASABLE=0
        and b.stockuomid=uom.uomid
        AND v.skuid = ( CASE @issku
                          WHEN 0 THEN v.skuid
                          ELSE -1
                        END )
and  case when  
       (case when datediff(d,':periodfromdate',':periodtodate') = 0 then 1 - (isnull(sp.soh,0) ) - (isnull(sr.ScheduledReceipt,0)) else round(isnull(s.salesqty,0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays,0) end)- Isnull(sp.soh, 0) <0 
    then 0     else   (case when datediff(d,':periodfromdate',':periodtodate') = 0 then 1 - (isnull(sp.soh,0) ) - (isnull(sr.ScheduledReceipt,0)) else round(isnull(s.salesqty,0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays,0) end)- Isnull(sp.soh, 0) 
 end    >0
";
                    // This text declares no @issku variable, so the load type is pasted in as a
                    // literal. With iSkuYesNo 1, every CASE @issku becomes CASE 1 and takes the
                    // ELSE branch.
                    Sql = Sql.Replace("@issku", iSkuYesNo.ToString());
                }
                else
                {
                    // Here @issku is a T-SQL variable set from :loadtype, and sales are LEFT
                    // JOINed, so items without sales stay in with SalesQty 0. For example, 60 sold
                    // over a 30-day span with 30 projected days gives AVGSalesQty round(60/30*30)
                    // = 60. With 20 on hand, ProjectedReq is 40, and with 15 scheduled,
                    // NetRequirement is 25. A zero-day span replaces the projection with 1.
                    Sql = @"declare @issku TINYINT
 set @issku =:loadtype --- 0 yes and 1 NO
 select a.ItemId as ItemId,
        b.itemcode as ItemCode,
        b.itemname as ItemName,
        b.LOTSIZE as LotSize,
        b.itembrandid as ItemBrandId,
        ib.itembrandcode as ItemBrandCode,
        ib.itembrandname as ItemBrandName,
        CASE @issku
          WHEN 0 THEN v.skuid
          ELSE b.defaultskuid
        END                   SKUId,
  CASE @issku
  WHEN 0 then (case when v.SKUID =-1 then b.itemcode else  v.skucode end) 
  ELSE (case when b.DEFAULTSKUID =-1 then b.itemcode else   ds.skucode end)
  END                   SKUCode,
  CASE @issku
  WHEN 0 then (case when v.SKUID =-1 then b.itemname else  v.SKUNAME  end)
  ELSE ds.skuname
  END                  SKUName,uom.UomId as UomId,uom.UomCode as UomCode,uom.UomName as UomName,
        Isnull(s.salesqty, 0)                                                                                  SalesQty,
 case when datediff(d,':periodfromdate',':periodtodate')  = 0 then 1 else Round(Isnull(s.salesqty, 0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays, 0) end  as AVGSalesQty,
 case when datediff(d,':periodfromdate',':periodtodate') = 0 then 1 - Isnull(sp.soh, 0) else Round(Isnull(s.salesqty, 0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays, 0)  - Isnull(sp.soh, 0) end as ProjectedReq,
        Isnull(sp.soh, 0)                                                                                      SOH,
 case when datediff(d,':periodfromdate',':periodtodate') = 0 then 1 else Round(Isnull(s.salesqty, 0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays, 0) end   ProjectedSale,
        Isnull(sr.ScheduledReceipt, 0)                                                                         ScheduledReceipt,
 case when datediff(d,':periodfromdate',':periodtodate') = 0 then 1 - (isnull(sp.soh,0) ) - (isnull(sr.ScheduledReceipt,0)) else round(isnull(s.salesqty,0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays,0) - (isnull(sp.soh,0) ) - (isnull(sr.ScheduledReceipt,0)) end NetRequirement
 from   mitemou a,
        mitem b,mitembrand ib,MUOM uom,
        vsku ds,
        vsku v
        LEFT OUTER JOIN (SELECT b.itemid,
                                CASE @issku
                                  WHEN 0 THEN b.skuid
                                  ELSE -1
                                END                 skuid,
                                Sum(b.goodquantity) SalesQty
                         FROM   tmmhead a,
                                tmmdetail b,
                                mparty c,
                                maccount d,
                                mbiztransactiontype e
                         WHERE  a.documentid = b.documentid
                                AND a.partyid = c.partyid
                                AND c.accountlinkid = d.accountid
                                AND d.isintercompany in (1)
                                AND a.biztransactiontypeid = e.biztransactiontypeid
                                AND e.biztransactionclassid IN ( -1799999904 ,-1799999917) -- Sales invoice class ISSUE CLASS
                                :replacefilters --filter
                                AND a.documentdate BETWEEN ':periodfromdate' AND ':periodtodate' --filter
                         GROUP  BY b.itemid,
                                   CASE @issku
                                     WHEN 0 THEN b.skuid
                                     ELSE -1
                                   END
                        ) s
          ON v.itemid = s.itemid
             AND v.skuid = s.skuid
        LEFT OUTER JOIN (SELECT a.itemid,
                                CASE @issku
                                  WHEN 0 THEN a.skuid
                                  ELSE -1
                                END             skuid,
                                Sum(a.quantity) soh
                         FROM   tstockposition a,
                                mstore b
                         WHERE  a.storeid = b.storeid
                                AND b.isplanning in ( 0 )
                                :replacefilters --------------------filter
                         GROUP  BY a.itemid,
                                   CASE @issku
                                     WHEN 0 THEN a.skuid
                                     ELSE -1
                                   END) sp
          ON ( v.itemid = sp.itemid
               AND v.skuid = sp.skuid )
        LEFT OUTER JOIN (SELECT a.itemid,
                                CASE @issku
                                  WHEN 0 THEN a.skuid
                                  ELSE -1
                                END                    skuid,
                                Sum(a.pendingquantity) ScheduledReceipt
FROM   tpendingallocation a
               WHERE 
                             a.DEMANDSUPPLYTYPE  in (4)   --pre supply
                                :rpf1 --filter
                         GROUP  BY a.itemid,
                                   CASE @issku
                                     WHEN 0 THEN a.skuid
                                     ELSE -1
                                   END) sr
          ON ( v.itemid = sr.itemid
               AND v.skuid = sr.skuid )
 where  1 = 1
        AND a.itemid = b.itemid
        and ib.itembrandid=b.itembrandid
        AND b.itemid = ds.itemid
        AND b.defaultskuid = ds.skuid
        AND b.itemid = v.itemid
        and b.ISPURCHASABLE=0
        and b.stockuomid=uom.uomid
        AND v.skuid = ( CASE @issku
                          WHEN 0 THEN v.skuid
                          ELSE -1
                        END )
";
                }
                // Request criteria are mapped first, then the user's stored criteria from the
                // login. Both passes run before the stock condition and ORDER BY are concatenated
                // to the end of the text.
                Sql = ApplyPurchaseRequirementCalculationReport(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyPurchaseRequirementCalculationReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // For the special client the text already carries its positive-requirement
                // condition, so it only gets ordering. PhysicalStock 1 keeps rows where projected
                // sales exceed stock plus scheduled receipts, and 2 keeps rows where they fall
                // short. Any other value appends nothing, not even ORDER BY.
                if (PhysicalStock == 0 || LoginDTO.ClientId == -1399999812)
                {
                    Sql = Sql + "order by b.itemcode";
                }
                else if (PhysicalStock == 1)
                {
                    // With the numbers above (60 projected, 20 on hand, 15 scheduled) the left
                    // side is 25, so that row passes under mode 1 and fails under mode 2. The
                    // appended text relies on the base query ending inside its WHERE clause with a
                    // trailing line break.
                    Sql = Sql + "and (case when datediff(d,':periodfromdate',':periodtodate') = 0 then 1 else round(isnull(s.salesqty,0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays,0) end) - (isnull(sp.soh,0) ) - (isnull(sr.ScheduledReceipt,0)) > 0    order by b.itemcode\r\n";
                }
                else if (PhysicalStock == 2)
                {
                    Sql = Sql + "and (case when datediff(d,':periodfromdate',':periodtodate') = 0 then 1 else round(isnull(s.salesqty,0) / datediff(d,':periodfromdate',':periodtodate') * :projecteddays,0) end) - (isnull(sp.soh,0) ) - (isnull(sr.ScheduledReceipt,0)) < 0      order by b.itemcode\r\n";
                }
                // The names and values arrays are index-aligned: periodfromdate pairs with
                // FromDate, replacefilters with Filters, rpf1 with Filters2, and so on. Adding a
                // placeholder means adding to both arrays at the same position.
                string[] ParameterNamesArr = new string[] { "periodfromdate", "periodtodate", "projecteddays", "replacefilters", "ouid", "rpf1", "physicalstock", "loadtype", "saleperiod" };
                Object[] ParameterValuesArr = new Object[] { FromDate, ToDate, ProjectedDays, Filters, OuIds, Filters2, PhysicalStock, iSkuYesNo, SalePeriodDays };
                Sql = ObjCommonFunction.ChangedByNamedParam(Sql, ParameterNamesArr, ParameterValuesArr);
                // Count mode runs the same finished text through TotalCount and returns a
                // one-element list whose only field set here is NumberOfRecords.
                if (!Count)
                {
                    return ObjIGenericFrameDAL.ExceuteSelectQuery<PurchaseRequirementCalculationReportDTO>(Sql, LoginDTO, -1, -1, null);
                }
                else
                {
                    var result = new List<PurchaseRequirementCalculationReportDTO>();
                    var resultRecordsDTO = new PurchaseRequirementCalculationReportDTO();
                    int NoOfRecords = ObjIGenericFrameDAL.TotalCount(Sql, LoginDTO, false);
                    resultRecordsDTO.NumberOfRecords = NoOfRecords;
                    result.Add(resultRecordsDTO);
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ObjIGenericFrameDAL = null;
                ObjCommonFunction = null;
            }
        }
        /// <summary>
        /// Maps the report's criteria names to columns of the item-OU table (alias a) and the item
        /// table (alias b). A null CriteriaDTO leaves Sql as it was, which covers the second call
        /// when LoginDTO.UserCriteriaDTO is null.
        /// </summary>
        public string ApplyPurchaseRequirementCalculationReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ObjCommonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldMapping = new string[,] { { "OUId", "a.ouid" }, { "CategoryId", "b.categoryid" }, { "SubCategoryId", "b.subcategoryid" }, { "BrandId", "b.itembrandid" }, { "ItemGroupId", "b.itemgroupid" }, { "ProcurementInchargeId", "a.procurementinchargeid" }, { "PlannerId", "a.plannerid" }, { "ItemId", "a.ItemId" } };
                    Sql = ObjCommonFunction.ApplyCriteria(Sql, FieldMapping, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ObjCommonFunction = null;
            }
        }
    }
}

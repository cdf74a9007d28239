/*
 * Builds and runs production report and lookup queries as one part of the partial ProductionDAL
 * class. Each public query method starts from a fixed SQL text and passes it through a matching
 * Apply helper. Each helper returns the text unchanged when its criteria are null; otherwise it
 * hands the text to ApplyCriteria with its own table of DTO field names mapped to table columns.
 * Most methods apply the request criteria first and then LoginDTO.UserCriteriaDTO. The item-wise
 * summary also fills named placeholders for dates and OU filters, and can return either a page of
 * rows or a single DTO carrying a row count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Production;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Routing;
using System.Collections;
namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Item Wise Production Summary
        /// </summary>
        public List<ItemWiseProductionSummaryDTO> GetItemWiseProductionSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both framework helpers are created fresh on every call and released in the finally
            // block, so nothing is shared between calls.
            IGenericFrameDAL iGenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                StringBuilder sbsql = new StringBuilder();
                string[] SearchStrings;
                object[] ReplaceStrings;
                // The dates and OU filter stay empty strings when their criteria are absent, and
                // the placeholders are then replaced with those empty values.
                string PeriodFromDate = "";
                string PeriodToDate = "";
                string strouid = "";
                string strOUId = " ";
                // A null CriteriaDTO fails before any SQL is built; a non-null one must still
                // contain at least one section, because the loop reads index 0.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section's attributes are scanned, and field names are compared
                // case-insensitively through ToLower.
                for (int T1 = 0; T1 < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; T1++)
                {
                    // FieldValue holds an epoch number, which is converted through FromEpoch and
                    // formatted as yyyy/MM/dd so it fits inside the quoted date literal in the
                    // query.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[T1].FieldName.ToLower() == "periodfromdate")
                        PeriodFromDate = Convert.ToDateTime(iCommonFunctionFrameDAL.FromEpoch(System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[T1].FieldValue))).ToString("yyyy/MM/dd");
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[T1].FieldName.ToLower() == "periodtodate")
                        PeriodToDate = Convert.ToDateTime(iCommonFunctionFrameDAL.FromEpoch(System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[T1].FieldValue))).ToString("yyyy/MM/dd");
                    // Every matching ouid attribute appends its own clause, so two ouid entries
                    // produce " and  a.ouid in(x) and  a.ouid in(y)", which keeps only rows that
                    // match both.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[T1].FieldName.ToLower() == "ouid".ToLower())
                    {
                        strOUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[T1].FieldValue);
                        // The raw value goes through SanitizeIdList before it is placed inside the
                        // in(...) list.
                        strouid = strouid + " and  a.ouid in(" + SanitizeIdList(strOUId) + ")";
                    }
                }
                // The inner derived table sums quantities per item and SKU within the date and OU
                // filters. The outer query then rolls those rows up per item. Produced and
                // Accepted count only the item's default SKU, while Rejected and Rework sum every
                // SKU. For example, a default SKU with 100 produced, a second SKU with 120
                // produced, and 8 rejected across both give Produced 100 and WIP 120 - 8 - 100 =
                // 12.
                sbsql.Append(@"select 
   b.itemid                                                       AS ItemId,
   c.itemcode                                                     AS ItemCode,
   c.itemname                                                     AS ItemName,
   g.uomcode                                                      AS UOMCode,
   g.uomname                                                      AS UOMName,
   Sum(CASE
         WHEN b.skuid = c.Defaultskuid THEN Isnull(b.productionquantity, 0)
         ELSE 0
       END)                                                       AS Produced,
   Sum(CASE
         WHEN b.skuid = c.Defaultskuid THEN Isnull(b.goodquantity, 0)
         ELSE 0
       END)                                                       AS Accepted,
   Sum(b.rejectedquantity)                                        AS Rejected,
   ----total produced less total rejected less Last Prodn
   Max(b.productionquantity) - Sum(b.rejectedquantity) - Sum(CASE
                                                               WHEN b.skuid = c.Defaultskuid THEN Isnull(b.productionquantity, 0)
                                                              ELSE 0
                                                            END) AS WIP,
  Sum(b.reworkquantity)                                          AS Rework
from   (SELECT b.itemid,
               b.skuid,
               Sum(b.productionquantity) productionquantity,
               Sum(b.goodquantity)       goodquantity,
               Sum(b.rejectedquantity)   AS rejectedquantity,
               Sum(b.reworkquantity)     AS reworkquantity
        FROM   tproduction a,
               tproductiondetail b
        WHERE  1 = 1
               AND a.productionid = b.productionid
               :replacefilter                 -- filter
               AND a.productiondate >= ':periodfromdate' -- filter
               AND a.productiondate <= ':periodtodate' -- filter
        GROUP  BY b.itemid,
                  b.skuid) b,
       mitem c,
       muom g
where  1 = 1
       AND b.itemid = c.itemid
       AND c.stockuomid = g.uomid
-- and b.itemid=-1 --filter
");
                // Request criteria are applied first and user criteria second, both before the
                // group by is appended, so any conditions they add land in the outer where clause.
                sbsql = new StringBuilder(ApplyItemWiseProductionSummaryReport(sbsql.ToString(), CriteriaDTO, LoginDTO));
                sbsql = new StringBuilder(ApplyItemWiseProductionSummaryReport(sbsql.ToString(), LoginDTO.UserCriteriaDTO, LoginDTO));
                sbsql.Append(@"group by b.itemid,c.itemcode,c.itemname,g.uomcode,g.uomname
");
                // SearchStrings and ReplaceStrings are paired by position, for example
                // periodfromdate with PeriodFromDate, so their order must stay aligned.
                SearchStrings = new string[] { "periodfromdate", "periodtodate", "replacefilter" };
                ReplaceStrings = new object[] { PeriodFromDate, PeriodToDate, strouid };
                sbsql = new StringBuilder(iCommonFunctionFrameDAL.ChangedByNamedParam(sbsql.ToString(), SearchStrings, ReplaceStrings));
                // In normal mode the query is paged by FirstNumber and MaxResult.
                if (Count == false)
                {
                    return iGenericFrameDAL.ExceuteSelectQuery<ItemWiseProductionSummaryDTO>(sbsql.ToString(), LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    // The count query repeats the main query's from, where, criteria and grouping
                    // but selects only ItemId. Any change to the main query must be copied here,
                    // or the count will disagree with the rows returned.
                    sbsql = new StringBuilder(@"select 
   b.itemid                                                       AS ItemId
from   (SELECT b.itemid,
               b.skuid,
               Sum(b.productionquantity) productionquantity,
               Sum(b.goodquantity)       goodquantity,
               Sum(b.rejectedquantity)   AS rejectedquantity,
               Sum(b.reworkquantity)     AS reworkquantity
        FROM   tproduction a,
               tproductiondetail b
        WHERE  1 = 1
               AND a.productionid = b.productionid
               :replacefilter                 -- filter
               AND a.productiondate >= ':periodfromdate' -- filter
               AND a.productiondate <= ':periodtodate' -- filter
        GROUP  BY b.itemid,
                  b.skuid) b,
       mitem c,
       muom g
where  1 = 1
       AND b.itemid = c.itemid
       AND c.stockuomid = g.uomid
-- and b.itemid=-1 --filter
");
                    sbsql = new StringBuilder(ApplyItemWiseProductionSummaryReport(sbsql.ToString(), CriteriaDTO, LoginDTO));
                    sbsql = new StringBuilder(ApplyItemWiseProductionSummaryReport(sbsql.ToString(), LoginDTO.UserCriteriaDTO, LoginDTO));
                    sbsql.Append(@"group by b.itemid,c.itemcode,c.itemname,g.uomcode,g.uomname
");
                    SearchStrings = new string[] { "periodfromdate", "periodtodate", "replacefilter" };
                    ReplaceStrings = new object[] { PeriodFromDate, PeriodToDate, strouid };
                    sbsql = new StringBuilder(iCommonFunctionFrameDAL.ChangedByNamedParam(sbsql.ToString(), SearchStrings, ReplaceStrings));
                    List<ItemWiseProductionSummaryDTO> ItemWiseProductionSummaryDTOList = new List<ItemWiseProductionSummaryDTO>();
                    ItemWiseProductionSummaryDTO ItemWiseProductionSummaryDTO = new ItemWiseProductionSummaryDTO();
                    // Passing -1, -1 fetches every grouped row, so the count is the number of
                    // items rather than production lines. For example, three items give
                    // NumberOfRecords 3.
                    IList list = iGenericFrameDAL.ExceuteSelectQuery(sbsql.ToString(), LoginDTO, -1, -1, null);
                    ItemWiseProductionSummaryDTO.NumberOfRecords = list.Count;
                    // The result is a one-element list whose only meaningful field is
                    // NumberOfRecords.
                    ItemWiseProductionSummaryDTOList.Add(ItemWiseProductionSummaryDTO);
                    return ItemWiseProductionSummaryDTOList;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iGenericFrameDAL = null;
                iCommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Maps only the ItemId criterion, to c.itemid. A null CriteriaDTO returns the SQL
        /// unchanged, which lets the second pass with a null UserCriteriaDTO do nothing.
        /// </summary>
        public string ApplyItemWiseProductionSummaryReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] AliasArray = new string[,]
						{ 
                           {"ItemId","c.itemid"} 
						};
                    Sql = iCommonFunctionFrameDAL.ApplyCriteria(Sql, AliasArray, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iCommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Unlike the other lookups, this applies only the request criteria and not the user
        /// criteria, and it builds the lazy-loading DAL with the flags false, true instead of
        /// false, false.
        /// </summary>
        public List<ProductionOperationPicklistDTO> GetOperationPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            try
            {
                StringBuilder sbHql = new StringBuilder();
                iGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                // Routing operations are joined to process operations on the operation id, so an
                // operation with no process-operation row is not returned.
                sbHql.Append(@"select rop.OPERATIONID as ProcessOperationId,
prop.PROCESSOPERATIONCODE as ProcessOperationCode,
prop.PROCESSOPERATIONNAME as ProcessOperationName,rop.PARAMETERSETID as ParameterSetId
from MROUTINGOPERATION rop,MPROCESSOPERATION prop 
where 
prop.PROCESSOPERATIONID=rop.OPERATIONID 
");
                sbHql = new StringBuilder(ApplyProduction(sbHql.ToString(), CriteriaDTO, LoginDTO));
                return iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<ProductionOperationPicklistDTO>(sbHql.ToString(), LoginDTO, -1, -1, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// RoutingDetailId maps to a column that is not selected, so callers can filter by routing
        /// detail without it appearing in the picklist.
        /// </summary>
        private string ApplyProduction(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] AliasArray = new string[,]
						{
                           {"RoutingDetailId","rop.ROUTINGDETAILID"},
                           {"ProcessOperationCode","prop.PROCESSOPERATIONCODE"},
                           {"ProcessOperationName","prop.PROCESSOPERATIONNAME"}
						};
                    Hql = iCommonFunctionFrameDAL.ApplyCriteria(Hql, AliasArray, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iCommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// GET ProductionDetails
        /// </summary>
        public List<ProductionDTO> GetProductionDetails(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            try
            {
                iGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                StringBuilder sbHql = new StringBuilder();
                // The left outer joins keep production detail rows that have no matching
                // TPRODUCTIONITEM or MITEM row. Those rows come back with ItemId -1 and empty item
                // code and name because of the isnull defaults.
                sbHql.Append(@"select
prod.PRODUCTIONNUMBER as ProductionNumber,
prod.REFERENCENUMBER as ProductionReferenceNumber,
prod.REFERENCEDATE as ProductionReferenceDate,
proddetail.QUANTITY ProductionQuantity,
isnull(proditems.ITEMID,-1) as ItemId,
isnull(item.ITEMCODE,'') as ItemCode,
isnull(item.ITEMNAME,'') as ItemName
from 
TPRODUCTION prod,
TPRODUCTIONDETAIL proddetail 
left outer join
TPRODUCTIONITEM proditems  on(proddetail.ITEMID=proditems.ITEMID) 
left outer join
MITEM item on (proditems.ITEMID=item.ITEMID)
where
prod.PRODUCTIONID=proddetail.PRODUCTIONID ");
                // Request criteria are applied before user criteria; both append to the where
                // clause that starts with the production-to-detail join.
                sbHql = new StringBuilder(ApplyGetProductionDetails(sbHql.ToString(), CriteriaDTO, LoginDTO));
                sbHql = new StringBuilder(ApplyGetProductionDetails(sbHql.ToString(), LoginDTO.UserCriteriaDTO, LoginDTO));
                return iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<ProductionDTO>(sbHql.ToString(), LoginDTO, -1, -1, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// Maps only ProductionId, to prod.PRODUCTIONID. Null criteria leave the text untouched.
        /// </summary>
        public string ApplyGetProductionDetails(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] AliasArray = new string[,]
						{ 
                           {"ProductionId","prod.PRODUCTIONID"} 
						};
                    Hql = iCommonFunctionFrameDAL.ApplyCriteria(Hql, AliasArray, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iCommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// GET Routing
        /// </summary>
        public List<RoutingDTO> GetRouting(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            try
            {
                iGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                StringBuilder sbHql = new StringBuilder();
                // Produces one row per routing with no distinct, so an item with several routings
                // appears once for each routing.
                sbHql.Append(@"select 
item.ITEMID as ItemId, 
item.ITEMCODE as ItemCode, 
item.ITEMNAME as ItemName
From 
MROUTING rou, 
MITEM item 
where 
1=1 
and rou.ITEMID=item.ITEMID 
");
                sbHql = new StringBuilder(ApplyGetRoutingDetails(sbHql.ToString(), CriteriaDTO, LoginDTO));
                sbHql = new StringBuilder(ApplyGetRoutingDetails(sbHql.ToString(), LoginDTO.UserCriteriaDTO, LoginDTO));
                return iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<RoutingDTO>(sbHql.ToString(), LoginDTO, -1, -1, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iGenericLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// Maps only ItemId, to item.ITEMID, the item side of the routing join.
        /// </summary>
        public string ApplyGetRoutingDetails(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] AliasArray = new string[,]
						{ 
                           {"ItemId","item.ITEMID"} 
						};
                    Hql = iCommonFunctionFrameDAL.ApplyCriteria(Hql, AliasArray, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iCommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// The SQL passed in must define the aliases f, a, c, n, j, i, e and d, since the mapped
        /// columns refer to them.
        /// </summary>
        public string RejectionReworkReasonCriteria(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // PeriodFromDate and PeriodToDate both map to f.PRODUCTIONDATE, so both ends
                    // of a date range filter the same column.
                    string[,] AliasArray = new string[,]
						{ 
                            {"OUId","f.OUID"},
                            {"PeriodToDate","f.PRODUCTIONDATE"},
							{"PeriodFromDate","f.PRODUCTIONDATE"},
                            {"IndentId","a.INDENTID"},
                            {"ProductionId","f.PRODUCTIONID"},
                            {"ItemId","c.ITEMID"},
                            {"ItemCategoryId","n.CATEGORYID"},
                            {"ItemSubCategoryId","n.SUBCATEGORYID"},
                            {"ItemGroupId","n.ITEMGROUPID"},
                            {"ProcessId","a.PROCESSID"},
                            {"WorkCenterId","f.WORKCENTERID"},
                            {"ResourceTypeId","j.RESOURCETYPEID"},
                            {"ResourceId","i.RESOURCEID"},
                            {"ReasonTypeId","e.REASONTYPEID"},
                            {"ReasonId","d.REASONID"},
                            {"InchargeId","f.INCHARGEID"},
						};
                    sql = iCommonFunctionFrameDAL.ApplyCriteria(sql, AliasArray, CriteriaDTO, LoginDTO);
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                iCommonFunctionFrameDAL = null;
            }
        }
    }
}

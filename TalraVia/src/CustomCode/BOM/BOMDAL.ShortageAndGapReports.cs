/*
 * Builds and runs SQL for three BOM reports: raw-material shortage figures for one production
 * item, items meeting the make flags that have no current BOM or routing, and items with
 * ISMAKEORBUY = 1 that have no current party detail row. Each Get method picks or assembles a SQL
 * string, passes it through an Apply helper twice (request criteria, then
 * LoginDTO.UserCriteriaDTO), and runs it paged or in count mode. The shortage report runs in two
 * steps: one statement fills the #temprmshortage table, then later queries on the same session
 * read it back. ApplyBOMRoutingReport follows the same pattern for a query that uses the aliases
 * bom, BOMDetailItem, bomdetailCategory, rvd and w.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Linq;
using TalraVia.DTO.BOM;

namespace TalraVia.CustomCode.BOM
{
    public partial class BOMDAL : IBOMDAL
    {


        #region ------------------   Report Methods   ------------------

        /// <summary>
        /// Returns a page of shortage rows for the item in the criteria, each stamped with the
        /// smallest possibleQty in the whole result. With Count true the SQL still runs, but the
        /// reply is one DTO whose NumberOfRecords is 0.
        /// </summary>
        public List<BOMRMShortageReportDTO> GetBOMRMShortageReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Created only after the criteria are checked; the same instance must run the
            // temp-table statement and both reads.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string Sql = "";
                string PeriodToDate = "", OUId = "", ItemId = "", min = "";

                // Bound to the requiredquantity parameter; stays 1 unless the criteria supply a
                // value.
                int RequiredQuantity = 1;
                string ShortageType = "";



                if (CriteriaDTO == null)
                    throw new NotFoundException(ExceptionMessages.UNID0077);

                // Reads only the first section, so CriteriaDTO must hold at least one section.
                // Field names match without regard to case, and when a name repeats, the last
                // value wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // The value is epoch time, turned into a date and formatted yyyy/MM/dd before
                    // it becomes the periodtodate parameter.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodToDate".ToLower())
                        PeriodToDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                        OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "productionitemid".ToLower())
                        ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "requiredquantity".ToLower())
                        RequiredQuantity = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "shortagetype".ToLower())
                        ShortageType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                }
                // A production item is required; without it the query has no parent item to
                // expand, so the method throws before any SQL is built.
                if (ItemId == "")
                    throw new NotFoundException("Please Select Item from Filter");

                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO,false,false);

                // Sql starts empty and gets the request's filters, then the logged-in user's
                // standing filters.
                Sql = ApplyBOMRMShortageReport(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyBOMRMShortageReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // These names pair with FieldValues by position, so both arrays must keep the same
                // order and length.
                string[] FieldNames = new string[] { "periodtodate", "parentitemid", "ouid", "requiredquantity", "shortagetype" };
                // The ouid parameter takes LoginDTO.WorkOUId, not the OUId read from the criteria.
                object[] FieldValues = new object[] { PeriodToDate, ItemId, LoginDTO.WorkOUId, RequiredQuantity, ShortageType };

                Sql = ICommonFunctionFrameDAL.ChangedByNamedParam(Sql, FieldNames, FieldValues);

                // Grouping is per BOM, component item/SKU and line number (SLNO), so each
                // component line of each BOM gives one row.
                Sql += "  group by  B.BOMID,B.BOMCODE, C.ITEMID,C.SKUID, INI.ITEMCODE ,INI.ITEMNAME,INS.SKUCODE,INS.SKUNAME ,B.BOMNAME  ,B.VERSIONNAME ,B.FROMDATE ,B.TODATE,a.ITEMID,a.ITEMCODE,a.ITEMNAME,c.SLNO   \r\n";
                // The margin is the largest open quantity minus the summed per-unit need, each
                // term NETQUANTITY / REQUIREDPRODUCTIONQUANTITY rounded to 4 places. Example:
                // OPENQUANTITY 10, NETQUANTITY 6, REQUIREDPRODUCTIONQUANTITY 2 gives 10 - 3 = 7,
                // which type "1" keeps and type "2" drops. Any other ShortageType adds no HAVING,
                // so all rows stay.
                if (ShortageType == "1")
                {
                    Sql += "having (max(isnull(IA.OPENQUANTITY,0)) - sum(ROUND(C.NETQUANTITY /B.REQUIREDPRODUCTIONQUANTITY*1,4))) >0 \r\n";
                }
                else if (ShortageType == "2")
                {
                    Sql += "having (max(isnull(IA.OPENQUANTITY,0)) - sum(ROUND(C.NETQUANTITY /B.REQUIREDPRODUCTIONQUANTITY*1,4))) <0 \r\n";
                }
                Sql += " order by a.ITEMCODE,B.BOMCODE ,c.SLNO  \r\n";

                //Create Temp Table
                GenericLazyLoadingFrameDAL.ExceuteQuery(Sql, LoginDTO, null);

                min = "";
                // #temprmshortage is a SQL Server local temp table, visible only on the connection
                // that made it. That is why both reads use the SameSession calls on the same DAL
                // object.
                Sql = "select  \r\n            *  \r\n            from\r\n            #temprmshortage\r\n";
                // Computed over the whole temp table, not just the current page.
                min = "select  \r\n            min(possibleQty) as MinPossibleQty\r\n            from \r\n            #temprmshortage \r\n";

                if (!Count)
                {
                    var arr = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<BOMRMShortageReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                    List<BOMRMShortageReportDTO> theListReports = (List<BOMRMShortageReportDTO>)(object)arr;

                    // Passing -1 for both paging values asks for the single aggregate row without
                    // a page window.
                    var arrMin = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<BOMRMShortageReportDTO>(min, LoginDTO, -1, -1);
                    List<BOMRMShortageReportDTO> theListReportsMin = (List<BOMRMShortageReportDTO>)(object)arrMin;
                    for (int dd = 0; dd < theListReports.Count; dd++)
                    {
                        // Copies the minimum only when the aggregate query gave a row back;
                        // otherwise MinPossibleQty is left as the DTO made it.
                        if (theListReportsMin.Count > 0)
                        {
                            theListReports[dd].MinPossibleQty = theListReportsMin[0].MinPossibleQty;
                        }
                    }


                    return theListReports;
                }
                else
                {
                    // Count mode does not count the temp table; NumberOfRecords is always 0 here.
                    var theListReports = new List<BOMRMShortageReportDTO>();

                    var theItem = new BOMRMShortageReportDTO();

                    long NumberOfElements = 0;
                    theItem.NumberOfRecords = NumberOfElements;
                    theListReports.Add(theItem);
                    return theListReports;
                }



            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }


        /// <summary>
        /// Adds filters for the shortage query: each criteria field name on the left is bound to
        /// the SQL column on the right (aliases a, C, b/B). A null CriteriaDTO returns sql
        /// unchanged, so calling it with an absent user criteria is harmless.
        /// </summary>
        public string ApplyBOMRMShortageReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldNamesWithOperators = { 
                                { "CategoryId", "a.categoryid" },
                                { "ItemGroupId", "a.itemgroupid" },
                                { "ProductionItemId", "a.itemid" },
                                { "ItemId", "C.ITEMID" },
                                { "BOMId", "b.BOMId" },

                                { "PeriodFromDate", "B.FROMDATE" },
                                { "PeriodToDate", "B.TODATE" },
                                
                                };
                    sql = ICommonFunctionFrameDAL.ApplyCriteria(sql, FieldNamesWithOperators, CriteriaDTO, LoginDTO);

                }
                return sql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }

        #endregion

        /// <summary>
        /// Type 0 lists items with no current BOM; any other Type lists items with no current
        /// routing. With Count set, the same WHERE logic runs as count(*) through TotalCountSql, so
        /// the paged list and its count apply the same filters.
        /// </summary>
        public List<MakeItemWithoutActiveBOMAndRoutingDTO> GetMakeItemWithoutActiveBOMAndRoutingReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();

            try
            {
                string Sql = "";

                if (!Count)
                {
                    if (Type == 0)
                    {
                        // Keeps items where ISMAKEAPPLICABLE or ISMAKEORBUY is 0, BOMTYPE is 1, 2
                        // or 3 and status is 0 or 1. The left join finds BOMs for the item whose
                        // todate is today or later, and b.bomid is null keeps only items where
                        // none exists. The CASE turns the bomtype code into a label, with '***'
                        // for codes it does not list.
                        Sql = @"select
            a.itemcode as ItemCode,
            a.itemname as ItemName,
            Case a.bomtype when 0 then 'Not Applicable'
            when 1 then 'Standard'
            when 2 then 'Non Standard'
            when 3 then 'Std Process wise'
            when 4 then 'Raw material'
            When 5 then 'Nesting Plan'
            else '***' end BOMType
            from
            mitem a
            left outer join mbom b on (
            (a.ITEMID = b.productionitemid and todate>=getdate()))
            where
            (a.ISMAKEAPPLICABLE = 0 or a.ISMAKEORBUY = 0 )
            and a.BOMTYPE in (1,2,3)   
            and a.status in (0,1) 
            and (b.bomid is null)
";
                    }
                    else
                    {
                        // A routing matches by item when PRODUCTTYPE is 0, or by category when
                        // PRODUCTTYPE is 1. A row is kept when no routing matches, or when a
                        // matched routing has no version with TODATE today or later. One item can
                        // match several routings, so it may appear more than once.
                        Sql = @"select
            a.itemcode as ItemCode,
            a.itemname as ItemName
            from
            mitem a
            left outer join MROUTING b on(
            (a.ITEMID = b.ITEMID and b.PRODUCTTYPE = 0)
            or
            (a.CATEGORYID = b.CATEGORYID and b.PRODUCTTYPE = 1))
            left outer join MROUTINGVERSION c on(b.ROUTINGID = c.ROUTINGID and c.TODATE >=getdate())
            where
            (a.ISMAKEAPPLICABLE = 0 or a.ISMAKEORBUY = 0 )
            and a.status in (0,1) 
            and(b.ROUTINGID is null
            or c.ROUTINGVERSIONID is null)
";
                    }


                }
                else
                {
                    if (Type == 0)
                    {
                        // Same FROM and WHERE as the Type 0 list query, so the count matches its
                        // rows.
                        Sql = @"select
            count(*)
            from
            mitem a
            left outer join mbom b on (
            (a.ITEMID = b.productionitemid and todate>=getdate()))
            where
            (a.ISMAKEAPPLICABLE = 0 or a.ISMAKEORBUY = 0 )
            and a.BOMTYPE in (1,2,3)   
            and a.status in (0,1)
            and (b.bomid is null)
";
                    }
                    else
                    {
                        // Same joins and conditions as the routing list query, so duplicate rows
                        // from several routings are counted too.
                        Sql = @"select
            count(*)
            from
            mitem a
            left outer join MROUTING b on (
            (a.ITEMID = b.ITEMID and b.PRODUCTTYPE =0 )
            or
            (a.CATEGORYID = b.CATEGORYID and b.PRODUCTTYPE =1 ))
            left outer join MROUTINGVERSION c on (b.ROUTINGID = c.ROUTINGID and c.TODATE >=getdate())
            where
            (a.ISMAKEAPPLICABLE = 0 or a.ISMAKEORBUY = 0 )
            and a.status in (0,1) 
            and (b.ROUTINGID is null
            or c.ROUTINGVERSIONID is null)
";
                    }

                }


                // Runs after the SQL is chosen, so both list and count queries get the same
                // filters.
                Sql = ApplyMakeItemWithoutBOMAndRoutingReport(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyMakeItemWithoutBOMAndRoutingReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                if (!Count)
                {
                    var arr = IGenericFrameDAL.ExceuteSelectQuery<MakeItemWithoutActiveBOMAndRoutingDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                    return (List<MakeItemWithoutActiveBOMAndRoutingDTO>)(object)arr;

                }
                else
                {
                    var theListReports = new List<MakeItemWithoutActiveBOMAndRoutingDTO>();
                    var theItem = new MakeItemWithoutActiveBOMAndRoutingDTO();
                    int NumberOfElements = IGenericFrameDAL.TotalCountSql(Sql, LoginDTO, true);

                    theItem.NumberOfRecords = NumberOfElements;
                    theListReports.Add(theItem);
                    return theListReports;

                }



            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                IGenericFrameDAL = null;
            }
        }
        /// <summary>
        /// Only ItemId is bound, to a.itemid, which both Type queries define. A null CriteriaDTO
        /// leaves Sql unchanged.
        /// </summary>
        public string ApplyMakeItemWithoutBOMAndRoutingReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldNamesWithOperators = { 
                                { "ItemId", "a.itemid" },             
                                
                                };
                    Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, FieldNamesWithOperators, CriteriaDTO, LoginDTO);

                }
                return Sql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }


        #region ------------------   Report Methods   ------------------


        /// <summary>
        /// Lists items with ISMAKEORBUY = 1 and no current party detail, together with their
        /// category and planner. Count mode runs no query and returns one DTO whose NumberOfRecords
        /// is 0.
        /// </summary>
        public List<POItemWithoutActiveQuotationDTO> GetPOItemWithoutActiveQuotationReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string Sql = "";
                string PeriodToDate = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Party rows count only when SHAREPERCENTAGE > 0, and their detail rows only when
                // EFFECTIVETO is today or later. c.ITEMPARTYDETAILID is null then leaves only
                // items with no such detail. The inner joins to MEMPLOYEE, MITEMCATEGORY and
                // MITEMOU drop items that have no planner, category or OU row. An item with
                // several MITEMOU rows appears once per row.
                Sql = @"select
            e.ITEMCATEGORYCODE as ItemCategoryCode,
            e.ITEMCATEGORYNAME as ItemCategoryName,
            a.itemcode as ItemCode,
            a.itemname as ItemName,
            d.EMPLOYEECODE as PlannerCode,
            d.EMPLOYEENAME as PlannerName
            from
            mitem a
            left outer join MITEMPARTY b on (a.ITEMID = b.itemid and b.SHAREPERCENTAGE > 0 )
            left outer join MITEMPARTYDETAIL c on (b.ITEMPARTYID = c.ITEMPARTYID and c.EFFECTIVETO >= getdate()),
            MEMPLOYEE d ,
            MITEMCATEGORY e
            ,MITEMOU ou
            where
            a.ISMAKEORBUY = 1 
            and a.status in (0,1)
            and a.PLANNERID = d.EMPLOYEEID
            and a.CATEGORYID = e.ITEMCATEGORYID
            and a.ITEMID = ou.ITEMID
            and c.ITEMPARTYDETAILID is null
";
                // Request filters go on first, then the user's standing filters, the same order
                // the other reports use.
                Sql = ApplyPOItemWithoutActiveQuotationReport(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyPOItemWithoutActiveQuotationReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);


                if (!Count)
                {
                    var arr = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<POItemWithoutActiveQuotationDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                    return (List<POItemWithoutActiveQuotationDTO>)(object)arr;

                }
                else
                {
                    var theListReports = new List<POItemWithoutActiveQuotationDTO>();

                    var theItem = new POItemWithoutActiveQuotationDTO();

                    long NumberOfElements = 0;
                    theItem.NumberOfRecords = NumberOfElements;
                    theListReports.Add(theItem);
                    return theListReports;
                }



            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }


        }



        /// <summary>
        /// Binds criteria fields to aliases from a BOM/routing query (bom, BOMDetailItem,
        /// bomdetailCategory, rvd, w). The SQL passed in must define those aliases for the added
        /// conditions to resolve. A null CriteriaDTO returns Sql unchanged.
        /// </summary>
        public string ApplyBOMRoutingReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldNamesWithOperators = { 
                                { "ProductionItemId", "bom.PRODUCTIONITEMID" },
                                { "BOMDetailItemId", "BOMDetailItem.ItemId" },
                                { "CategoryId", "bomdetailCategory.ITEMCATEGORYID" },                               
                                { "ProcessId", "rvd.processid" },
                                { "WorkCenterId", "w.WorkCenterId" },
                                { "MakeOrBuy", "BOMDetailItem.MakeOrBuy" }
                                };
                    Sql = ICommonFunctionFrameDAL.ApplyCriteria(Sql, FieldNamesWithOperators, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
            }
        }

        #endregion

    }


}

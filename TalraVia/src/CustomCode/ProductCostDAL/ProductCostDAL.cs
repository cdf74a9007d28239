/*
 * Reads product cost data for reports and cost-sheet screens by building raw SQL text, filling its
 * named placeholders and appending criteria filters before running it through the framework DAL
 * objects. GetProductCostRegisterReport picks one of three query shapes by Type and checks the
 * criteria that shape needs. It then returns either a page of rows carrying grand totals copied
 * from a second aggregate query, or a single row holding a record count. GetProductCost lists the
 * estimate rows of one cost analysis for the caller's work OU, and LoadDataForProductCost proposes
 * item and SKU rows for a cost analysis; both return a page of rows or a count in the same way.
 * The Apply methods each hold a key-to-column table that matches the table aliases of the queries
 * they are used with, and pass it to ApplyCriteria.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.ProductCost;

namespace TalraVia.CustomCode.ProductCostDAL
{
    /// <summary>
    /// Holds no fields. Each method creates its own DAL helpers, so calls share no state through
    /// the instance.
    /// </summary>
    public class ProductCostDAL : IProductCostDAL
    {

        /// <summary>
        /// Type 0 lists per-SKU cost lines of one cost analysis, Type 1 sums total cost per item,
        /// SKU, analysis and from date over a period, and Type 2 gives material and process costs
        /// for the costing analysis whose period exactly matches the dates. FirstNumber and
        /// MaxResult page the detail rows. With Count true, only a single DTO carrying
        /// NumberOfRecords is returned.
        /// </summary>
        public List<ProductCostRegisterReportDTO> GetProductCostRegisterReport(int Type,int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // Used only in the Count path, to run TotalCountSql outside the lazy-loading session.
            IGenericFrameDAL GenericFrameDALObj = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ComDAL = new CommonFunctionFrameDAL();
            // Stays null until validation has passed, so the catch block rolls back only when a
            // session was actually opened.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;

            try
            {

                string Sql1 = "";
                string Sql = "";

                string FromDate = "";
                string ToDate = "";
                string CostAnalysisId = "";
                string ItemId = "";
                // Defaults to "1", which adds no SKU filter; only "0" restricts the Type 0 and
                // Type 2 queries to rows with a.SKUID = -1.
                string FGOnly = "1";


                string condition = "";
                // -1 means no make-or-buy filter; only 0 and 1 add a condition, and only in the
                // Type 2 query.
                int Makeorbuy = -1;


                // A null criteria object is rejected before anything is indexed into it, since
                // every parameter of this report comes from the criteria.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section's attributes are read. Names are lower-cased before
                // comparison, so "PeriodToDate" also matches. If a name repeats, the last value
                // wins, except itemid, whose entries accumulate in condition.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        // FieldValue holds epoch time. FromEpoch turns it into a date and the
                        // yyyy/MM/dd text is what later replaces the quoted date placeholders.
                        ToDate = ComDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        FromDate = ComDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "costanalysisid")
                    {
                        CostAnalysisId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "fgonly")
                    {
                        FGOnly = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemid")
                    {
                        ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        // Each itemid entry adds another in-list clause. The accumulated text
                        // travels in the substitution arrays under the itemreplace name.
                        condition = condition + " and i.itemid in(" + ItemId + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "makeorbuy")
                    {
                        Makeorbuy = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }
                
                // Each Type checks only the inputs its query uses: Type 1 needs both dates, Type 0
                // needs the cost analysis, and Type 2 needs both dates and the cost analysis.
                if (Type == 1)
                {
                    if ((FromDate == "") || (ToDate == ""))
                    {
                        throw new NotFoundException(ExceptionMessages.UNID0154);
                    }
                }
                if (Type == 0)
                {
                    if (CostAnalysisId == "")
                    {
                        throw new NotFoundException(ExceptionMessages.UNIB0113);
                    }
                }
                if (Type == 2)
                {
                    if ((FromDate == "") || (ToDate == ""))
                    {
                        throw new NotFoundException(ExceptionMessages.UNID0154);
                    }
                    if (CostAnalysisId == "")
                    {
                        throw new NotFoundException(ExceptionMessages.UNIB0113);
                    }

                }



                // Opened only after validation, so bad criteria never create a session that would
                // need rolling back.
                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Parallel arrays: the name at each position pairs with the value at the same
                // position, so reordering one array without the other puts the wrong value into a
                // placeholder.
                string[] FiledName = { "periodtodate", "periodfromdate", "costanalysisid", "fgonly", "itemreplace", "ouid", "makeorbuy" };
                object[] FieldValue = { ToDate, FromDate, CostAnalysisId, FGOnly, condition, LoginDTO.WorkOUId, Makeorbuy };

                if (Type == 0)
                {
                    // Type 0 detail query. Routing and BOM are left outer joined and limited to
                    // versions whose validity covers the cost row's dates. A cost row with no
                    // matching routing still appears, with 0 in both ProcessInhouse and
                    // ProcessSubcontract.
                    Sql = @"select 
               a.ITEMID as ItemId,
               b.ITEMCODE as ItemCode,
               b.ITEMNAME as ItemName,
               a.SKUID as SKUId,
               c.SKUCODE as SKUCode,
               c.SKUNAME as SKUName,
               a.MATERIALCOST as MaterialCost,
               a.MATERIALPROCESSCOST as MaterialProcessCost,
               a.MATERIALCHARGESCOST as MaterialChargesCost,
               a.MATERIALREVENUE as MaterialRevenue,
               a.MATERIALTOTALCOST as MaterialTotalCost,
               a.TOTALCOST as TotalCost,
               a.PROCESSCOST as ProcessCost,
          case when routing.LOCATIONTYPE=0 then a.PROCESSCOST else 0 end as ProcessInhouse,
          case when routing.LOCATIONTYPE= 1 then a.PROCESSCOST else 0 end as ProcessSubcontract,
               a.CHARGESCOST as ChargesCost,
               a.REVENUE as Revenue,
               d.COSTANALYSISCODE as CostAnalysisCode,
               d.COSTANALYSISId as CostAnalysisId,
               uom.uomcode as UOMCode
               , bom.PRODUCTIONQTY as ProductionQty
               , b.CATEGORYID as CategoryId
               , category.ITEMCATEGORYCODE as ItemCategoryCode -- Category added by jdoe on 19 dec 2018
               , category.ITEMCATEGORYNAME as ItemCategoryName
          from
               MPRODUCTCOST a
            left outer join VWRouting routing on (a.SKUID= routing.OUTPUTSKUID and a.ITEMID= routing.ITEMID  and routing.FROMDATE<=a.FROMDATE and routing.TODATE>=a.TODATE)
            left outer join MBOM bom on(bom.PRODUCTIONITEMID= a.ITEMID and bom.FROMDATE<=a.FROMDATE and bom.TODATE>=a.TODATE)
            ,mitem b, msku c,MCOSTANALYSIS d, muom uom
            ,MITEMCATEGORY category
          where 1=1
               and a.ITEMID =b.ITEMID
               and a.SKUID = c.SKUID
               and a.COSTANALYSISID = d.COSTANALYSISID
               and b.CATEGORYID= category.ITEMCATEGORYID
               and a.uomid= uom.uomid
";
                    // Totals query with the same joins and conditions as the detail query, so its
                    // sums cover the whole filtered row set regardless of paging.
                    Sql1 = @"select 
               SUM(a.MATERIALCOST) as TotalMaterialCost,
               SUM(a.MATERIALPROCESSCOST) as TotalMaterialProcessCost,
               SUM(a.MATERIALCHARGESCOST) as TotalMaterialChargesCost,
               SUM(a.MATERIALREVENUE) as TotalMaterialRevenue,
               SUM(a.MATERIALTOTALCOST) as TotalMaterialTotalCost,
               SUM(a.TOTALCOST) as TotalTotalCost,
               SUM(a.PROCESSCOST) as TotalProcessCost,
              SUM(case when routing.LOCATIONTYPE=0 then a.PROCESSCOST else 0 end) as TotalProcessInhouse,
              SUM(case when routing.LOCATIONTYPE= 1 then a.PROCESSCOST else 0 end) as TotalProcessSubcontract,
               SUM(a.CHARGESCOST) as TotalChargesCost,
               SUM(a.REVENUE) as TotalRevenue
            from
               MPRODUCTCOST a
            left outer join VWRouting routing on (a.SKUID= routing.OUTPUTSKUID and a.ITEMID= routing.ITEMID  and routing.FROMDATE<=a.FROMDATE and routing.TODATE>=a.TODATE)
            left outer join MBOM bom on(bom.PRODUCTIONITEMID= a.ITEMID and bom.FROMDATE<=a.FROMDATE and bom.TODATE>=a.TODATE)
            ,mitem b, msku c,MCOSTANALYSIS d, muom uom
            ,MITEMCATEGORY category
            where 1=1
               and a.ITEMID =b.ITEMID
               and a.SKUID = c.SKUID
               and a.COSTANALYSISID = d.COSTANALYSISID
               and b.CATEGORYID= category.ITEMCATEGORYID
               and a.uomid= uom.uomid
";
                    // FGOnly "0" is appended to both queries so the totals keep matching the
                    // detail rows.
                    if (FGOnly == "0")
                    {
                        Sql = Sql + "and  a.SKUID =-1\r\n";
                        Sql1 = Sql1 + "and a.SKUID =-1\r\n";
                    }
                }
                if (Type == 1)
                {
                    // Type 1 keeps cost rows lying wholly inside the period: starting on or after
                    // the from date and ending on or before the to date. The date placeholders sit
                    // inside quotes so the substituted text becomes a string literal.
                    Sql = @"select 
              a.ITEMID as ItemId,
              b.ITEMCODE as ItemCode,
              b.ITEMNAME as ItemName,
              a.SKUID as SKUId,
              c.SKUCODE as SKUCode,
              c.SKUNAME as SKUName,
              SUM (a.totalcost) as TotalCost,
              d.COSTANALYSISCODE as CostAnalysisCode,
              d.COSTANALYSISId as CostAnalysisId,
              a.FROMDATE  as FromDate
           from 
              MPRODUCTCOST a,mitem b,msku c,MCOSTANALYSIS d
          where 1=1
              and a.ITEMID =b.ITEMID 
              and a.SKUID =c.SKUID 
              and a.COSTANALYSISID =d.COSTANALYSISID 
             and a.FromDate>=':periodfromdate'
             and a.todate<=':periodtodate'
";
                    // A single grand total of total cost over the same period and joins.
                    Sql1 = @"select 

                 SUM (a.totalcost) as TotalSumCost
 
             from 
                 MPRODUCTCOST a,mitem b,msku c,MCOSTANALYSIS d
             where 1=1
                 and a.ITEMID =b.ITEMID 
                 and a.SKUID =c.SKUID 
                 and a.COSTANALYSISID =d.COSTANALYSISID 
                and a.FromDate>=':periodfromdate'
                and a.todate<=':periodtodate'
";
                }


                if (Type == 2)
                {
                    // Type 2 runs as a batch. It looks up the analysis whose PERIODFROM and
                    // PERIODTO equal the dates and whose COSTINGTYPE is 0; if none matches, the
                    // variable stays NULL and no rows return. With material 100, material in-house
                    // 10, in-house 5, material subcontract 3 and subcontract 2, this gives
                    // ProcessInhouse 15, ProcessSubcontract 5 and TotalCost 120.
                    Sql = @"declare @fromdate datetime					
            declare @todate datetime					
            declare @Costanalaysisid INT					
						
            set @fromDate= ':periodfromdate'					
            set @todate= ':periodtodate'					
            select @Costanalaysisid=Costanalysisid  from MCOSTANALYSIS where  PERIODFROM=@fromDate and PERIODTO=@todate 					
            and COSTINGTYPE=0					
							
                select 
            a.ITEMID as ItemId,
            b.ITEMCODE as ItemCode,
            b.ITEMNAME as ItemName,
            i.ITEMgroupid as ItemGroupId,
            i.ITEMgroupCODE as ItemGroupCode,
            i.ITEMgroupNAME as ItemGroupName,
            c.SKUID as SKUId,
            c.SKUCODE as SKUCode,
            c.SKUNAME as SKUName,
                    case when b.ISMAKEORBUY =0 then 'M' else 'B' end as MakeOrBuy,	
            u.uomcode as UOMCode,	
            a.MATERIALCOST	as MaterialCost				
            ,a.MATERIALINHOUSEPROCESSCOST+   INHOUSEPROCESSCOST as ProcessInhouse					
            ,a.MATERIALSUBCONTRACTPROCESSCOST+SUBCONTRACTPROCESSCOST  as  ProcessSubcontract,					
            a.MATERIALCOST+a.MATERIALINHOUSEPROCESSCOST+   INHOUSEPROCESSCOST+a.MATERIALSUBCONTRACTPROCESSCOST+SUBCONTRACTPROCESSCOST as TotalCost
            from MPRODUCTCOST  a					
            , MITEM b , Msku c	,MITEMGROUP i,muom u 				
                where a.ITEMID=b.ITEMID					
                and a.SKUID=c.SKUID
                and b.ITEMGROUPID =i.ITEMGROUPID 	
            and b.stockuomid=u.uomid				

                and a.Type=0
                and a.costanalysisId=@Costanalaysisid
";
                    // The else branch only appends a line break, leaving the query unfiltered by
                    // SKU.
                    if (FGOnly == "0")
                    {
                        Sql = Sql + "and  a.SKUID=-1\r\n";
                    }
                    else
                    {
                        Sql = Sql + " \r\n";
                    }
                    // ISMAKEORBUY 0 is shown as 'M' and any other value as 'B', so Makeorbuy 0
                    // keeps make items and 1 keeps buy items.
                    if (Makeorbuy == 0)
                    {
                        Sql = Sql + "and  b.ISMAKEORBUY=0\t\r\n";
                    }
                    else if (Makeorbuy == 1)
                    {
                        Sql = Sql + "and  b.ISMAKEORBUY=1\t\r\n";
                    }
                    else
                    {
                        Sql = Sql + "";
                    }
                    // The request criteria and then the login's own UserCriteriaDTO are applied
                    // with the Type 2 column map. In this branch placeholder substitution runs
                    // after the criteria, whereas the Type 0 and 1 branch substitutes first.
                    Sql = ApplyProductCostMaterialRegisterReport(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyProductCostMaterialRegisterReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    Sql = ComDAL.ChangedByNamedParam(Sql, FiledName, FieldValue);
                }
                // For Type 0 and 1, the detail and totals queries get the same substitution and
                // both sets of criteria, so the totals describe exactly the rows being listed.
                if (Type != 2)
                {
                    Sql = ComDAL.ChangedByNamedParam(Sql, FiledName, FieldValue);
                    Sql = ApplyProductCostRegisterReport(Sql, CriteriaDTO, LoginDTO);
                    Sql = ApplyProductCostRegisterReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    Sql1 = ComDAL.ChangedByNamedParam(Sql1, FiledName, FieldValue);
                    Sql1 = ApplyProductCostRegisterReport(Sql1, CriteriaDTO, LoginDTO);
                    Sql1 = ApplyProductCostRegisterReport(Sql1, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // The group by is appended only after the criteria, so every condition stays
                    // in the where clause. It lists every non-aggregated column that Type 1
                    // selects.
                    if (Type == 1)
                    {
                        Sql = Sql + "group by \r\n";
                        Sql = Sql + "a.ITEMID,b.ITEMCODE,b.ITEMNAME,a.SKUID,c.SKUCODE,c.SKUNAME,d.COSTANALYSISCODE,a.FROMDATE,d.COSTANALYSISId \r\n";
                    }
                    // Ordering is added only when rows are fetched; the count path runs Sql
                    // without an order by.
                    if (Count == false)
                    {
                        if (Type == 0)
                        {
                            Sql = Sql + "order by b.ITEMCODE \r\n";
                        }
                        else
                        {
                            Sql = Sql + "order by d.COSTANALYSISCODE,b.ITEMCODE \r\n";
                        }
                    }
                }

                // Type 2 gets its own order by here because it skipped the branch above.
                if (Count == false)
                {
                    if (Type == 2)
                    {
                        Sql = Sql + "\r\n order by b.ITEMCODE,C.SKUCODE \r\n";
                    }
                    List<ProductCostRegisterReportDTO> buflproductcostreport = new List<ProductCostRegisterReportDTO>();
                    // Runs the detail query in the lazy session with FirstNumber and MaxResult as
                    // the page bounds.
                    buflproductcostreport = GenericLazyLoadingFrameDALObj.ExceuteSelectQuerySameSession<ProductCostRegisterReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                    if (Type != 2)
                    {

                        List<ProductCostRegisterReportDTO> buflproductcostreport1 = new List<ProductCostRegisterReportDTO>();
                        // The totals query is run with -1 for both paging arguments, unlike the
                        // page query.
                        buflproductcostreport1 = GenericLazyLoadingFrameDALObj.ExceuteSelectQuery<ProductCostRegisterReportDTO>(Sql1, LoginDTO, -1, -1);
                        // Copies the first totals row onto every row of the page, so each row
                        // carries grand totals for the whole filtered set. With 150 matching rows
                        // and a page of 20, all 20 rows hold sums over the 150. If the totals
                        // query returns nothing, the rows keep their unset totals.
                        for (int counter = 0; counter < buflproductcostreport.Count; counter++)
                        {
                            if (buflproductcostreport1.Count > 0)
                            {
                                buflproductcostreport[counter].TotalMaterialCost = buflproductcostreport1[0].TotalMaterialCost;
                                buflproductcostreport[counter].TotalMaterialProcessCost = buflproductcostreport1[0].TotalMaterialProcessCost;
                                buflproductcostreport[counter].TotalMaterialChargesCost = buflproductcostreport1[0].TotalMaterialChargesCost;
                                buflproductcostreport[counter].TotalMaterialRevenue = buflproductcostreport1[0].TotalMaterialRevenue;
                                buflproductcostreport[counter].TotalMaterialTotalCost = buflproductcostreport1[0].TotalMaterialTotalCost;
                                buflproductcostreport[counter].TotalTotalCost = buflproductcostreport1[0].TotalTotalCost;
                                buflproductcostreport[counter].TotalProcessCost = buflproductcostreport1[0].TotalProcessCost;
                                buflproductcostreport[counter].TotalChargesCost = buflproductcostreport1[0].TotalChargesCost;
                                buflproductcostreport[counter].TotalRevenue = buflproductcostreport1[0].TotalRevenue;
                                buflproductcostreport[counter].TotalSumCost = buflproductcostreport1[0].TotalSumCost;
                                buflproductcostreport[counter].TotalProcessInhouse = buflproductcostreport1[0].TotalProcessInhouse;
                                buflproductcostreport[counter].TotalProcessSubcontract = buflproductcostreport1[0].TotalProcessSubcontract;
                            }


                        }
                    }
                    // The session is committed before the rows are returned; the count branches
                    // commit too.
                    GenericLazyLoadingFrameDALObj.Commit();
                    return (buflproductcostreport);
                }
                else
                {
                    if (Type != 2)
                    {

                        List<ProductCostRegisterReportDTO> productregisterlist = new List<ProductCostRegisterReportDTO>();
                        ProductCostRegisterReportDTO productregister = new ProductCostRegisterReportDTO();
                        // Counts with the query built above, which has no order by because Count
                        // is true.
                        long Num = GenericFrameDALObj.TotalCountSql(Sql, LoginDTO, false);
                        productregister.NumberOfRecords = Num;
                        productregisterlist.Add(productregister);
                        GenericLazyLoadingFrameDALObj.Commit();
                        return (productregisterlist);
                    }
                    else
                    {
                        // Type 2 reports zero records without running any query.
                        List<ProductCostRegisterReportDTO> productregisterlist = new List<ProductCostRegisterReportDTO>();
                        ProductCostRegisterReportDTO productregister = new ProductCostRegisterReportDTO();
                        int Num = 0;
                        productregister.NumberOfRecords = Num;
                        productregisterlist.Add(productregister);
                        GenericLazyLoadingFrameDALObj.Commit();
                        return (productregisterlist);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions raised before the session exists, such as failed validation, are
                // rethrown without a rollback.
                if (GenericLazyLoadingFrameDALObj != null)
                {
                    GenericLazyLoadingFrameDALObj.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericFrameDALObj = null;
                ComDAL = null;
                GenericLazyLoadingFrameDALObj = null;
            }
        }
        /// <summary>
        /// Maps criteria keys to columns of the Type 0 and Type 1 queries, where a is MPRODUCTCOST
        /// and b is mitem. A null CriteriaDTO returns the SQL unchanged, which lets callers pass
        /// LoginDTO.UserCriteriaDTO directly. ApplyCriteria decides how each mapped key becomes a
        /// condition.
        /// </summary>
        public string ApplyProductCostRegisterReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ComDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    //[Keys,Targets]
                    String[,] CriteriaKeyArray = { { "ItemId", "a.itemid" },

                                                  { "SKUId", "a.skuid" },
                                                 { "CostAnalysisId","a.CostAnalysisId" },
                                                   { "OUId", "a.OUID" },

                                                    { "ItemCategoryId", "b.categoryid" },
                                                    { "ItemSubCategoryId", "b.SubCategoryId" },
                                                    { "ItemGroupId", "b.ItemGroupId" },
                                                    { "ItemBrandId", "b.ItemBrandId" },
                                                    {"ModelId","b.ModelId"} };
                    Sql = ComDAL.ApplyCriteria(Sql, CriteriaKeyArray, CriteriaDTO, LoginDTO);

                }
                return Sql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ComDAL = null;
            }
        }
        /// <summary>
        /// Column map for the Type 2 query, whose aliases differ: item goes to b.itemid and SKU to
        /// c.skuid. It has no CostAnalysisId entry, since that batch picks its analysis from the
        /// period. A null CriteriaDTO leaves the SQL unchanged.
        /// </summary>
        public string ApplyProductCostMaterialRegisterReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ComDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    //[Keys,Targets]
                    String[,] CriteriaKeyArray = {{ "ItemId", "b.itemid" },

                                                  { "SKUId", "c.skuid" },
                                                   { "OUId", "a.OUID" },


                                                    { "ItemCategoryId", "b.categoryid" },
                                                    { "ItemSubCategoryId", "b.SubCategoryId" },
                                                    { "ItemGroupId", "b.ItemGroupId" },
                                                    { "ItemBrandId", "b.ItemBrandId" },
                                                    {"ModelId","b.ModelId"}

                    };
                    Sql = ComDAL.ApplyCriteria(Sql, CriteriaKeyArray, CriteriaDTO, LoginDTO);

                }
                return Sql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                ComDAL = null;
            }
        }

        /// <summary>
        /// Lists the estimate rows (cost type 1) of one cost analysis for the caller's work OU, as
        /// a page or, with Count true, as one DTO whose NumberOfRecords holds the count.
        /// </summary>
        public List<ProductCostDTO> GetProductCost(int CostAnalysisId, int FromNumber, int MaxResult, LoginDTO LoginDTO, Boolean Count = false)
        {
            ICommonFunctionFrameDAL ComObj = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL ComDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;
            try
            {
                string Sql = "";
                string Sql1 = "";
                // Rows without a SKU report SKUId -1 and code and name 'None'. ProductCostSlNo
                // numbers rows by PRODUCTCOSTID. The numeric placeholders :ouid and
                // :costanalysisid are unquoted, unlike the report's date placeholders.
                Sql = @"select
        cost.PRODUCTCOSTID as ProductCostId, 
        cost.OUID as OUId, 
        ou.ORGANIZATIONUNITCODE as OUCode, 
        ou.ORGANIZATIONUNITNAME as OUName, 

        cost.TYPE as ProductCostType, 
        item.ItemId as ItemId, 
        item.Itemcode as ItemCode, 
        item.ITEMNAME as ItemName, 

        isnull(cost.SKUID,-1) as SKUId, 
        isnull(sku.SKUCODE,'None') as SKUCode, 
        isnull(sku.SKUNAME,'None') as SKUName , 


        cost.QUANTITY as ProductCostQuantity, 
        cost.UOMID as  UOMId, 
        stockuom.UOMCODE as  UOMCode, 
        stockuom.UOMNAME as  UOMName, 

        cost.FROMDATE as ProductCostFromDate, 
        --cost.FROMTIME as ProductCostFromTime, 
        cost.TODATE as ProductCostToDate, 
        --cost.TOTIME as ProductCostToTime, 
        cost.MATERIALCOST as ProductCostMaterialCost, 
        cost.MATERIALPROCESSCOST as ProductCostMaterialProcessCost, 
        cost.MATERIALCHARGESCOST as ProductCostMaterialChargesCost, 
        cost.MATERIALREVENUE as ProductCostMaterialVenue, 
        cost.MATERIALTOTALCOST as  ProductCostMaterialTotalCost, 
        cost.BASERATE as ProductCostBaseRate, 
        cost.BASERATEINCLUSIVE as ProductCostBaseRateInclusive, 
        cost.CURRENCYID as CurrencyId, 

        cost.CURRENCYCONVERSION as ProductCostCurrencyConversion, 
        cost.BUYUOMID as BuyUOMId, 
        buyuom.UOMCODE as BuyUOMCode, 
        buyuom.UOMname as BuyUOMName, 

        cost.UOMCONVERSION as ProductCostUOMConversion , 
        cost.PROCESSCOST as ProductCostProcessCost, 
        cost.CHARGESCOST as ProductCostChargesCost , 
        cost.REVENUE as ProductCostRevenue, 
        cost.TOTALCOST as ProductCostTotalCost, 
        cost.BUYCHARGEID as ProductCostBuyChargeId, 
        cost.SELLCHARGEID as ProductCostSellChargeId,  
        cost.SELLRATE as ProductCostSellRate, 
        cost.SELLCHARGES as ProductCostSellCharges, 
        cost.SELLRATEINCLUSIVE as ProductCostSellRateInclusive,
        cost.TOTALSALERATE as ProductCostTotalSaleRate, 
        cost.MRP as ProductCostMRP, 
        cost.REALISATION as ProductCostRealisation, 
        cost.COSTANALYSISID as CostAnalysisId , 
        costanalysis.COSTANALYSISCODE as CostAnalysisCode , 
        costanalysis.COSTANALYSISNAME as CostAnalysisName,  
        ( ROW_NUMBER () OVER(ORDER BY cost.PRODUCTCOSTID )) as ProductCostSlNo

        from  
        MPRODUCTCOST cost 
        left outer join Mitem item on(cost.Itemid=item.itemid) 
        left outer join MSKU sku on(sku.Itemid=item.itemid and cost.skuid=sku.skuid ) 
        ,MUom stockuom 
        ,MUom buyuom 
        ,Morganizationunit ou 
        ,Mcostanalysis costanalysis 
        where 1=1 
        and cost.OUID=ou.OUID 
        and cost.Uomid=stockuom.uomid 
        and cost.buyuomid=buyuom.uomid 
        and costanalysis.costanalysisid=cost.costanalysisid 
        and cost.OUID=:ouid
        and cost.TYpe=1---Estimate
        and cost.COSTANALYSISID=:costanalysisid
";
                // Parallel arrays, shared by the list and count queries so both filter on the same
                // analysis and OU.
                string[] FiledName = { "costanalysisid", "ouid" };
                object[] FieldValue = { CostAnalysisId, LoginDTO.WorkOUId };
                Sql = ComDAL.ChangedByNamedParam(Sql, FiledName, FieldValue);
                // Opened with true as the third argument, where the report passes false; this path
                // ends by closing the connection rather than committing.
                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                if (Count == false)
                {

                    // FromNumber and MaxResult give the page bounds.
                    var productcostlist = GenericLazyLoadingFrameDALObj.ExceuteSelectQuery<ProductCostDTO>(Sql, LoginDTO, FromNumber, MaxResult);

                    GenericLazyLoadingFrameDALObj.CloseConnection();
                    return productcostlist;
                }
                else
                {
                    // The same from and where clauses as the list query, so the count matches the
                    // rows the list path can return.
                    Sql1 = @"select  
        Count(*)
        from  
        MPRODUCTCOST cost 
        left outer join Mitem item on(cost.Itemid=item.itemid) 
        left outer join MSKU sku on(sku.Itemid=item.itemid and cost.skuid=sku.skuid ) 
        ,MUom stockuom 
        ,MUom buyuom 
        ,Morganizationunit ou 
        ,Mcostanalysis costanalysis 
        where 1=1 
        and cost.OUID=ou.OUID 
        and cost.Uomid=stockuom.uomid 
        and cost.buyuomid=buyuom.uomid 
        and costanalysis.costanalysisid=cost.costanalysisid 
        and cost.OUID=:ouid
        and cost.TYpe=1---Estimate
        and cost.COSTANALYSISID=:costanalysisid
";
                    Sql1 = ComDAL.ChangedByNamedParam(Sql1, FiledName, FieldValue);
                    ProductCostDTO productcost = new ProductCostDTO();

                    // The count result is stored in NumberOfRecords of a single otherwise empty
                    // DTO.
                    int Num = GenericLazyLoadingFrameDALObj.TotalCountSql(Sql1, LoginDTO,true);
                    productcost.NumberOfRecords = Num;
                    List<ProductCostDTO> productcostList = new List<ProductCostDTO>();
                    productcostList.Add(productcost);
                    return (productcostList);
                }

            }
            catch (Exception e)
            {
                // The connection is closed on failure only if the session was created.
                if (GenericLazyLoadingFrameDALObj != null)
                {
                    GenericLazyLoadingFrameDALObj.CloseConnection();
                }
                throw e;
            }
            finally
            {
                ComObj = null;
                ComDAL = null;
                GenericLazyLoadingFrameDALObj = null;
            }
        }

        /// <summary>
        /// Proposes rows for filling a cost analysis: every item, with its SKUs valid on the
        /// analysis's end date, stock and purchase units, and purchase rate as material cost. Rows
        /// come as a page, or as a count when Count is true.
        /// </summary>
        public List<ProductCostDTO> LoadDataForProductCost(CriteriaDTO CriteriaDTO, int FromNumber, int MaxResult, LoginDTO LoginDTO, Boolean Count = false)
        {
            ICommonFunctionFrameDAL ComObj = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL ComDAL = new CommonFunctionFrameDAL();

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;

            try
            {
                string Sql = "";
                string Sql1 = "";
                // Created before the criteria checks, so a failed check still goes through the
                // catch block that closes it.
                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);


                // MCOSTANALYSIS is joined to every item on 1=1, and ApplyCriteriaForLoadItem maps
                // the CostAnalysisId criterion to a.CostAnalysisId. The tot subquery counts the
                // analysis's existing cost rows for the OU and offsets the serial: with 5 existing
                // rows, new rows number 6, 7 and so on. Currency -1 with conversion 1.00 and the
                // purchase rate rounded to four decimals act as defaults.
                Sql = @"select
           b.ITEMID as ItemId,
           b.ITEMCODE as ItemCode,
           b.ITEMNAME as ItemName,

           isnull(c.SKUID,-1) as SKUId,
           isnull(sku.SKUCODE,'None') as SKUCode ,
           isnull(sku.SKUNAME,'None') as SKUName ,

           stock.UOMID as UOMId,
           stock.UOMCODE as UOMCode ,
           stock.uomname as UOMName ,


           purchase.uomid as BuyUOMId,
           purchase.uomcode as BuyUOMCode,
           purchase.uomname as BuyUOMName,
           -1 as CurrencyId,
            1.00 as ProductCostCurrencyConversion,
            cast(b.PURCHASERATE as Numeric(18,4)) as ProductCostMaterialCost, 
            (tot.Num+ ROW_NUMBER () OVER(ORDER BY a.costanalysisid )) as ProductCostSlNo

           from 
           MCOSTANALYSIS a
           left outer join MITEM b on (1=1)
           left outer join FNSKU(':todate',':todate' )c on (b.ITEMID=c.ITEMID)
           left outer join MSKU sku on (sku.SKUID=c.skuid),
           MUOM stock,
           MUOM purchase,
           (select COUNT(Costanalysisid) as num from MPRODUCTCOST where COSTANALYSISID=:costanalysisid and OUID=:ouid)tot
           where 1=1
           and stock.UOMID=b.STOCKUOMID
           and purchase.UOMID=b.PURCHASEUOMID 
";
                
                // -1 marks "not supplied"; if it is still -1 after the scan, the method refuses to
                // continue.
                int costanalysisid = -1;
                if (CriteriaDTO != null)
                {

                    // Only the first section is scanned, and a repeated costanalysisid keeps its
                    // last value.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "costanalysisid")
                        {
                            costanalysisid= Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }
                    }
                }
                else
                {
                    throw new MethodNotAllowedException("Please select costanalysis for which item has to load");
                }
                if (costanalysisid==-1)
                {
                    throw new MethodNotAllowedException("Please select costanalysis for which item has to load");
                }
                // The analysis is loaded only to get its PeriodTo date for the SKU lookup.
                Evrenia.CostingDAL.Poco.CostAnalysis bufCostAnalysis = GenericLazyLoadingFrameDALObj.Get<Evrenia.CostingDAL.Poco.CostAnalysis>(costanalysisid, LoginDTO);
                // Formatted with a month abbreviation rather than a month number. The same date
                // fills both FNSKU arguments, so SKUs are taken as of that single day.
                string todate = bufCostAnalysis.PeriodTo.ToString("yyyy/MMM/dd");
                string[] FiledName = { "todate", "costanalysisid", "ouid" };
                object[] FieldValue = { todate, costanalysisid, LoginDTO.WorkOUId};
                Sql = ComObj.ChangedByNamedParam(Sql, FiledName, FieldValue);
                // Only the request criteria are applied here; the login's UserCriteriaDTO is not.
                Sql = ApplyCriteriaForLoadItem(Sql, CriteriaDTO, LoginDTO);
                if (Count == false)
                {

                    var productcostlist = GenericLazyLoadingFrameDALObj.ExceuteSelectQuery<ProductCostDTO>(Sql, LoginDTO, FromNumber, MaxResult);

                    GenericLazyLoadingFrameDALObj.CloseConnection();
                    return productcostlist;
                }
                else
                {
                    // Count query over the same joins and tot subquery; only the placeholders are
                    // substituted here.
                    Sql1 = @"select
            Count(*)
           from 
           MCOSTANALYSIS a
           left outer join MITEM b on (1=1)
           left outer join FNSKU(':todate',':todate' )c on (b.ITEMID=c.ITEMID)
           left outer join MSKU sku on (sku.SKUID=c.skuid),
           MUOM stock,
           MUOM purchase,
           (select COUNT(Costanalysisid) as num from MPRODUCTCOST where COSTANALYSISID=:costanalysisid and OUID=:ouid)tot
           where 1=1
           and stock.UOMID=b.STOCKUOMID
           and purchase.UOMID=b.PURCHASEUOMID 
";
                    Sql1 = ComDAL.ChangedByNamedParam(Sql1, FiledName, FieldValue);
                    ProductCostDTO productcost = new ProductCostDTO();

                    // The count is stored in NumberOfRecords of a single otherwise empty DTO.
                    int Num = GenericLazyLoadingFrameDALObj.TotalCountSql(Sql1, LoginDTO,true);
                    productcost.NumberOfRecords = Num;
                    List<ProductCostDTO> productcostList = new List<ProductCostDTO>();
                    productcostList.Add(productcost);
                    return (productcostList);
                }

            }
            catch (Exception e)
            {
                if (GenericLazyLoadingFrameDALObj != null)
                {
                    GenericLazyLoadingFrameDALObj.CloseConnection();
                }
                throw e;
            }
            finally
            {
                ComObj = null;
                ComDAL = null;
                GenericLazyLoadingFrameDALObj = null;
            }
        }
        /// <summary>
        /// Column map for the load-item query, where a is MCOSTANALYSIS and b is MITEM. Its keys
        /// differ from the report maps, such as CategoryId instead of ItemCategoryId. FromItem and
        /// ToItem both target b.ItemId, and ApplyCriteria decides how each is turned into a
        /// condition. A null CriteriaDTO leaves the SQL unchanged.
        /// </summary>
        public string ApplyCriteriaForLoadItem(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ComDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    //[Keys,Targets]
                    String[,] CriteriaKeyArray = {{ "CategoryId", "b.CATEGORYID" },

                                                  { "SubCategoryId", "b.SUBCATEGORYID" },
                                                   { "GroupId", "b.ITEMGROUPID" },
                                                   { "BrandId", "b.ITEMBRANDID" },
                                                   { "ModelId", "b.ModelId" },
                                                { "FromItem", "b.ItemId" },
                                                    { "ToItem", "b.Itemid" },
                                                     { "MakrOrBuy", "b.IsMakeorBuy" },
                                                      { "CostAnalysisId", "a.CostAnalysisId" }
                    };
                    Sql = ComDAL.ApplyCriteria(Sql, CriteriaKeyArray, CriteriaDTO, LoginDTO);

                }
                return Sql;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}

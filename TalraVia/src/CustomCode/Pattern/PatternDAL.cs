/*
 * Supplies pattern data: the text of a delete for a pattern's detail rows, and pattern reports run
 * through the NHibernate-based framework DALs. GETPatternReport reads the period dates from the
 * first criteria section and then chooses a query by Type. Type 0 lists pattern detail rows with
 * party, items, SKU and parameter set. Type 1 builds a pattern register with production figures
 * and life estimates. For its listing, Type 1 first fills the temp table #ABCDEF from production
 * data and then reads it on the same session. Count switches either report to a count query, whose
 * total comes back in one DTO's NumberOfRecords.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using Omu.ValueInjecter;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia;
using TalraVia.DTO.Pattern;

namespace TalraVia.CustomCode.Pattern
{
    public class PatternDAL : IPatternDAL
    {
        /// <summary>
        /// Returns the delete text without running it; for example, PatternId 15 gives
        /// PATTERNID='15'.
        /// </summary>
        public string DeletePatternDetail(int PatternId)
        {
            try
            {
                string SqlStatement;
                SqlStatement = "DELETE FROM MPATTERNDETAIL WHERE 1=1 AND PATTERNID='" + PatternId.ToString() + "'";

                return SqlStatement;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
       
        //Others Report
        public List<PatternListReportDTO> GETPatternReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The plain frame DAL runs the Type 0 listing and every count, while the lazy-loading
            // DAL runs the Type 1 temp-table build and the select that reads it.
            IGenericFrameDAL ObjIGenericFrameDAL = new GenericNhibernateFrameDAL();
            IGenericLazyLoadingFrameDAL ObjIGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL ObjICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            ObjIGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

            try
            {
                string SelectSql = "";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                string OUId = "";

                // A null criteria throws NotFoundException before any query is built. The loop
                // below also expects SectionCriteriaList to hold at least one section.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Only the first section is scanned, and field names are compared in lower case. A
                // later match for the same name overwrites an earlier one, and a name that never
                // appears leaves its value as an empty string.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // FieldValue is read as an epoch number, turned into a date by FromEpoch
                        // and formatted as day/abbreviated month/four-digit year. That text is
                        // what later replaces the ':periodfromdate' placeholder.
                        PeriodFromDate = ObjICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = ObjICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {
                        OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }

                }

                ObjIGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                ObjIGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);



                // A Type other than 0 or 1 builds no query text and leaves SelectSql as the empty
                // string.
                if (Type == 0)
                {
                    if (!Count)
                    {
                        // Each pattern detail row becomes one result row. Cavity comes from a
                        // derived table that sums detail quantity per pattern; for example,
                        // details with quantities 2 and 3 show Cavity 5 on both rows. The
                        // comma-joined tables are inner joins, so a pattern with no matching
                        // party, item, SKU or parameter set is dropped.
                        SelectSql = @"select
                p.PatternId as PatternId, 
                p.PATTERNCODE as PatternCode, 
                P.PATTERNNAME as PatternName, 
                p.PATTERNTYPE as PatternType, 
                mou.PARAMETERSETNAME as  ParameterSetName, 
                sub.Cavity as Cavity, 
                P.REMARKS as Remarks , 
                I.Itemcode as ItemCode, 
                I.Itemname as ItemName, 
                p.NUMBEROFCOREBOX as CoreBox, 
                p.nature as Nature, 
                p.LIFECOUNT as LifeCount, 
                p.START as Start, 
                p.OPENINGCOUNT as OpeningCount , 
                p.TRANSACTIONCOUNT as TransactionCount, 
                pd.slno as SlNo, 
                c.itemcode as DetailItemCode, 
                c.itemname as DetailItemName, 
                v.skucode as SKUCode, 
                v.skuname as SKUName, 
                pd.quantity as Quantity, 
                pd.weight as Weight, 
                pd.TOTALWEIGHT as TotalWeight, 
                pd.iotype as IOType
           from
                MPATTERN P
            left outer join (select sum(quantity) as Cavity,Patternid as PatternId from MPATTERNDETAIL group by PatternId) sub on (sub.patternid=p.patternid), 
                Mpatterndetail pd, 
                Mparty Pt, 
                Mitem I, 
                mitem c, 
                vsku  v, 
                MPARAMETERset mou
           where
                   P.PATTERNID = Pd.PATTERNID
               and P.Partyid = Pt.partyid
               and p.itemid            = i.itemid
               and pd.itemid    = c.itemid
               and pd.skuid            = v.skuid
               and pd.itemid           = v.itemid
               and p.PARAMETERSETID=mou.PARAMETERSETID
";
                    }
                    else
                    {
                        // The count joins the same tables but leaves out the Cavity derived table.
                        // That table holds one row per pattern and is left-joined, so it adds no
                        // rows, and the count matches the row count of the listing.
                        SelectSql = @"select
              count(p.patternid) as PatternId
             from
                MPATTERN P,
                Mpatterndetail pd,
                Mparty Pt,
                Mitem I,
                mitem c,
                vsku  v,
                MPARAMETERset mou
           where
                   P.PATTERNID = Pd.PATTERNID
               and P.Partyid = Pt.partyid
               and p.itemid            = i.itemid
               and pd.itemid    = c.itemid
               and pd.skuid            = v.skuid
               and pd.itemid           = v.itemid
               and p.PARAMETERSETID=mou.PARAMETERSETID 
";
                    }


                    // ApplyPatternReport filters ItemId on pd.itemid, the item of the detail row.
                    SelectSql = ApplyPatternReport(SelectSql, CriteriaDTO, LoginDTO);
                    SelectSql = ApplyPatternReport(SelectSql, LoginDTO.UserCriteriaDTO, LoginDTO);

                }



                if (Type == 1)
                {
                    if (!Count)
                    {

                        // Fills the session temp table #ABCDEF with one row per pattern and item.
                        // PeriodProductionQty sums only production dated inside the period.
                        // AvgMonthlyQuantity divides all quantity by the number of calendar months
                        // spanned, counted inclusively. For example, first and last production two
                        // months apart give a datediff of 2, so dd is 3 and 300 units average 100
                        // a month.
                        SelectSql = @"Select
             pr.patternid,
             prd.itemid,
             sum(case when PR.PRODUCTIONDATE between ':periodfromdate' and ':periodtodate' then prd.quantity else 0 end) PeriodProductionQty,
             sum(prd.QUANTITY) /(datediff(month,min(pr.productiondate),max(pr.productiondate))+1)   AvgMonthlyQuantity,
             min(pr.productiondate) Mind, max(pr.productiondate)  Maxd,
             datediff(month,min(pr.productiondate),max(pr.productiondate))+1 dd
           into #ABCDEF
             from
             TPRODUCTION PR  
             left outer join TPRODUCTIONDETAIL PRD on (pr.PRODUCTIONID = prd.PRODUCTIONID )
                     --where
              --    pr.ouid = -1
              --and pr.PERIODID =  -1
                     group by
             pr.PATTERNID ,prd.itemid
";

                        // The placeholders are filled here because this statement runs at once.
                        // The substitution near the end of the method only sees the final
                        // SelectSql.
                        string[] PatternsRegisterParamName = { "periodfromdate", "periodtodate" };
                        object[] PatternsRegisterParamValue = { PeriodFromDate, PeriodToDate };

                        SelectSql = ObjICommonFunctionFrameDAL.ChangedByNamedParam(SelectSql, PatternsRegisterParamName, PatternsRegisterParamValue);

                        // The select below reads #ABCDEF, so it has to run on this same
                        // lazy-loading DAL, whose session holds the temp table.
                        ObjIGenericLazyLoadingFrameDAL.ExceuteQuery(SelectSql, LoginDTO);

                        // Returns one row per pattern detail item. Period and average quantities
                        // come from #ABCDEF, joined on pattern and item, and shots are those
                        // quantities divided by the quantity per shot, with 1 used when that
                        // quantity is 0. BalanceLifeInMonths uses yy, the temp row with the
                        // pattern's highest period quantity; vv finds that maximum and top(1)
                        // keeps one row on ties. For example, BALANCECOUNT 1200, an average of
                        // 2400 units a month and 2 per shot give 1200 shots a month and 1.0
                        // months. A rounded monthly rate of 0 yields 0 instead of a division.
                        SelectSql = @"select
              p.PATTERNID as PatternId,
              p.PATTERNCODE as  PatternCode,
              p.PATTERNNAME as PatternName, 
              sub.cavity as Cavity, 
              p.LIFECOUNT LifeCount,
              p.OPENINGCOUNT + p.TRANSACTIONCOUNT TotalShots ,  
              p.BALANCECOUNT  BalanceShots,
              mparty.partycode as PartyCode,
              mparty.PARTYNAME as PartyName , 
              p.FIRSTSAMPLEMADEON  StartDate,
              i.itemcode as ItemCode,
              i.itemname as ItemName , 
              pd.QUANTITY QtyPerShot, 
              prod.PeriodProductionqty PeriodQuantity,  
              round (prod.PeriodProductionqty/case when pd.QUANTITY =0 then 1 else pd.quantity end,0)  PeriodNoofShots,
              prod.Avgmonthlyquantity as AvgMonthlyQuantity, 
              Round(prod.Avgmonthlyquantity /(case when pd.QUANTITY =0 then 1 else pd.quantity end),0)  AvgMonthlyShots,
              case when Round(yy.avgmonthlyquantity /(case when pd.QUANTITY =0 then 1 else pd.quantity end),0) = 0 then
                 0
             else
              round(p.BALANCECOUNT /Round(yy.avgmonthlyquantity /(case when pd.QUANTITY =0 then 1 else pd.quantity end),0) ,1)
              end   BalanceLifeInMonths
          from
              mpattern  P
              left outer join mpatterndetail pd on (p.patternid = pd.patternid)
              left outer join mitem i on (pd.itemid = i.itemid)
              left outer join (
             select
             patternid,
             case when sum(quantity) =0 then 1  else sum(QUANTITY ) end as Cavity
             from
             MPATTERNDETAIL
             group by
             PatternId
             ) sub on (sub.patternid=p.patternid)
         
          LEFT OUTER JOIN (select  * from #ABCDEF) prod
         ON ( p.patternid = prod.patternid

              AND pd.itemid = prod.itemid )

			  outer apply (select max(ccc.periodproductionqty) periodproductionqty   from #ABCDEF ccc where ccc.patternid=p.patternid)vv
        	  outer apply (select top(1)ddd.*  from #ABCDEF ddd where ddd.patternid=p.patternid and ddd.periodproductionqty=vv.periodproductionqty  )yy,
              mparty
          where
                  p.PARTYID = mparty.PARTYID 
";






                    }
                    else
                    {
                        // The count puts the same per-pattern, per-item aggregation into a derived
                        // table instead of #ABCDEF, so it needs no temp table. Its period
                        // placeholders are filled by the substitution after this block.
                        SelectSql = @"select
          count(*)
          from
              mpattern  P
              left outer join mpatterndetail pd on (p.patternid = pd.patternid)
              left outer join mitem i on (pd.itemid = i.itemid)
              left outer join (
             select
             patternid,
             case when sum(quantity) =0 then 1  else sum(QUANTITY ) end as Cavity
             from
             MPATTERNDETAIL
             group by
             PatternId
             ) sub on (sub.patternid=p.patternid)
              left outer join (
             Select
             pr.patternid,
             prd.itemid,
             sum(case when PR.PRODUCTIONDATE between ':periodfromdate' and ':periodtodate' then prd.quantity else 0 end) PeriodProductionQty,
             sum(prd.QUANTITY) /(datediff(month,min(pr.productiondate),max(pr.productiondate))+1)   AvgMonthlyQuantity,
             min(pr.productiondate) Mind, max(pr.productiondate)  Maxd,
             datediff(month,min(pr.productiondate),max(pr.productiondate))+1 dd
             from
             TPRODUCTION PR  
             left outer join TPRODUCTIONDETAIL PRD on (pr.PRODUCTIONID = prd.PRODUCTIONID )
                     --where
              --    pr.ouid = -1
              --and pr.PERIODID =  -1
                     group by
             pr.PATTERNID ,prd.itemid
                      ) Prod  on (p.patternid = prod.patternid and pd.itemid = prod.itemid),
              mparty
          where
                  p.PARTYID = mparty.PARTYID  
";
                    }
                    // ApplyPatternRegisterReport differs from ApplyPatternReport only in filtering
                    // ItemId on i.ITEMID.
                    SelectSql = ApplyPatternRegisterReport(SelectSql, CriteriaDTO, LoginDTO);
                    SelectSql = ApplyPatternRegisterReport(SelectSql, LoginDTO.UserCriteriaDTO, LoginDTO);







                }







                // Aply CommonFunction..
                string[] PatternReportParamName = { "periodfromdate", "periodtodate" };
                object[] PatternReportParamValue = { PeriodFromDate, PeriodToDate };
                               
                // At this point only the Type 1 count query still contains ':periodfromdate' and
                // ':periodtodate'.
                SelectSql = ObjICommonFunctionFrameDAL.ChangedByNamedParam(SelectSql, PatternReportParamName, PatternReportParamValue);

                if (!Count)
                {
                    if (Type == 1)
                    {

                        // The Type 1 listing reads #ABCDEF, so it must use the same lazy-loading
                        // session that created the table.
                        return ObjIGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<PatternListReportDTO>(SelectSql, LoginDTO, FirstNumber, MaxResult);
                    }
                    else
                    {
                        // The Type 0 listing uses no temp table and runs through the separate
                        // frame DAL, paged by FirstNumber and MaxResult.
                        return ObjIGenericFrameDAL.ExceuteSelectQuery<PatternListReportDTO>(SelectSql, LoginDTO, FirstNumber, MaxResult);
                    }
                }

                else
                {
                    List<PatternListReportDTO> ObjPatternListReportDTOList = new List<PatternListReportDTO>();
                    PatternListReportDTO ObjPatternListReportDTOn = new PatternListReportDTO();
                    // The total is returned as a one-element list whose only filled property is
                    // NumberOfRecords.
                    Int32 n = ObjIGenericFrameDAL.TotalCountSql(SelectSql, LoginDTO, true);
                    ObjPatternListReportDTOn.NumberOfRecords = n;
                    ObjPatternListReportDTOList.Add(ObjPatternListReportDTOn);
                    return ObjPatternListReportDTOList;
                }


            }

            catch (Exception ex)
            {
                throw ex;
            }

            finally
            {
                // ... Dispose The Resources ...
                ObjIGenericFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps the criteria names Pattern, PartyId, ItemId, Nature and PatternType to columns of
        /// the Type 0 query, whose aliases the P, p and pd prefixes must match. A null CriteriaDTO
        /// returns Sql unchanged.
        /// </summary>
        public string ApplyPatternReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ObjICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] Array = {{"Pattern", "P.PATTERNID"},
                           {"PartyId", "P.Partyid"},
               {"ItemId", "pd.itemid"},
          {"Nature", "p.Nature"},
          {"PatternType", "p.PatternType"}
                          
                          };
                    Sql = ObjICommonFunctionFrameDAL.ApplyCriteria(Sql, Array, CriteriaDTO, LoginDTO);

                }

                return Sql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // ... Dispose The Resources ...
                ObjICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Maps the same five criteria names for the register queries, with ItemId on the joined
        /// item i.ITEMID. A null CriteriaDTO returns Sql unchanged.
        /// </summary>
        public string ApplyPatternRegisterReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ObjICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] Array = {{"Pattern", "P.PATTERNID"},
                           {"PartyId", "P.Partyid"},
               {"ItemId", "i.ITEMID"},
          {"Nature", "p.Nature"},
          {"PatternType", "p.PatternType"}
                          
                          };
                    Sql = ObjICommonFunctionFrameDAL.ApplyCriteria(Sql, Array, CriteriaDTO, LoginDTO);

                }

                return Sql;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // ... Dispose The Resources ...
                ObjICommonFunctionFrameDAL = null;
            }
        }



    }
}

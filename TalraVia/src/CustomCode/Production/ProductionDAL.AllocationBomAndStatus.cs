/*
 * Builds production reports by composing raw SQL text and running it through
 * GenericNhibernateLazyLoadingFrameDAL. GetAllocationWiseBOMProductionReport reads an allocation
 * id from the first criteria section. It loads the top-level BOM lines for items produced under
 * that allocation, attaches the matching production, process and resource details to each line,
 * and returns the whole tree as a serialized string. GetProductionStatusReport runs one aggregate
 * query and narrows it with ApplyGetProductionStatusReport, once for the request criteria and once
 * for the user's own criteria. Each method creates its own data access object and closes it or
 * rolls it back itself.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.SqlCommand;
using NHibernate.Util;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Production;


#endregion

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        #region Custom Methods

        public string GetAllocationWiseBOMProductionReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenericDAL = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            string Sql, ItemId, Type, resVal;

            Sql = " ";
            ItemId = "";
            Type = "0";
            
            // AllocationId starts at "-1" so that the query still gets a numeric filter value when
            // no allocationId attribute is supplied.
            string AllocationId = "-1";
            resVal = "";
            try
            {
                #region Criteria Check

                // A null criteria object is rejected up front, and the loop below also needs
                // SectionCriteriaList to hold at least one section.
                if (CriteriaDTO == null) {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section is scanned. Field names are compared after ToLower, so
                // "ALLOCATIONID" and "allocationId" both match. If a name appears twice, the later
                // attribute wins.
                for(int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++) {
                    if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ItemId".ToLower()) {
                        ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "type".ToLower()) {
                        Type = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "allocationId".ToLower()) {
                        AllocationId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                long AllocationIdValue;
                // Only text that long.TryParse accepts is kept. Anything else, such as "12a" or an
                // empty value, becomes "-1" before it is spliced into the SQL.
                if (!long.TryParse(AllocationId, out AllocationIdValue)) {
                    AllocationId = "-1";
                }

                #endregion


                // The data access object is created only after the criteria checks, so a failure
                // there leaves IGenericDAL null and the catch block skips CloseConnection.
                IGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);


                #region Production Report Data
                // For each item produced under the allocation, picks its BOM and the BOM's level-0
                // lines with child item, unit and quantities, plus the allocation name. GROUP BY
                // over every selected column collapses the duplicates that arise when several
                // production detail rows share the same item, so each item and child line appears
                // once. Rows are ordered by item, then by child item code.
                Sql = @"select 
                a.ITEMID as ItemId, 
                b.ITEMCODE as ItemCode, 
                b.ITEMNAME as ItemName, 
                c.BOMCODE as BOMCode, 
                c.BOMNAME as BOMName, 
                d.ITEMID AS ChildItemId, 
                mi.ITEMCODE as ChildItemCode, 
                mi.ITEMNAME as ChildItemName, 
                c.REQUIREDPRODUCTIONQUANTITY  as PerProductionQuantity, 
                d.FINALQUANTITY  as FinalQuantity, 
                d.CALCULATEDQUANTITY as CalculatedQuantity, 
                d.ISSUEDQUANTITY as IssuedQuantity, 
                d.NETQUANTITY as NetQuantity, 
                d.QUANTITY as Quantity, 
                d.REQUIREDPRODUCTIONQUANTITY as DetailPerProductionQuantity , 
                u.UOMCODE as UOMCode,  
                 mc.AllocationId as AllocationId, 
                mc.allocationname as AllocationName 
          from 
                TPRODUCTIONDETAIL a , 
                MITEM b, 
                MBOM c, 
                MBOMDETAIL d, 
                MITEM mi, 
                MUOM u,  
               mallocation mc  
          where 1=1 
                and a.ITEMID =b.ITEMID  
                and a.ALLOCATIONID =:allocationid 
                and  a.ALLOCATIONID=mc.ALLOCATIONID 
                and a.ITEMID =c.PRODUCTIONITEMID  
                and c.BOMID =d.BOMID  
                and d.ITEMID =mi.ITEMID  
                and d.UOMID =u.UOMID  
                and d.BOMLEVEL =0 
           group by  
                a.ITEMID,b.ITEMCODE,b.ITEMNAME,c.BOMCODE,c.BOMNAME,d.ITEMID,mi.ITEMCODE,mi.ITEMNAME,c.REQUIREDPRODUCTIONQUANTITY,d.FINALQUANTITY,d.CALCULATEDQUANTITY,d.ISSUEDQUANTITY,d.NETQUANTITY,d.QUANTITY,d.REQUIREDPRODUCTIONQUANTITY,u.UOMCODE,mc.AllocationId,mc.allocationname    
           order by a.ITEMID,mi.ITEMCODE
";

                // The allocation id is inserted as literal text, so the value placed here is
                // either text that parsed as a long or "-1".
                Sql = Sql.Replace(":allocationid", AllocationId);
                Sql = Sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());

                string[] qqq = new string[] { "allocationid", };
                object[] xxx = new object[] { AllocationId };
                Sql = CommonFunction.ChangedByNamedParam(Sql, qqq, xxx);

                // Each returned row is one parent item paired with one BOM child line, so one item
                // can occupy several consecutive rows.
                IList<AllocationWiseBOMProductionDTO> ProductionList = IGenericDAL.ExceuteSelectQuery<AllocationWiseBOMProductionDTO>(Sql, LoginDTO);

                // The detail query inside this loop depends only on AllocationId, not on i, so
                // each pass fetches the same set of detail rows.
                for (int i = 0; i < ProductionList.Count; i++)
                {
                    List<AllocationWiseProductionDetailReportDTO> AllocationWiseProductionDetailReportDTOs = new List<AllocationWiseProductionDetailReportDTO>();
                    
                    // Lists production and indent numbers, process timings and resource employees
                    // for each produced item. The outer joins keep production detail rows that
                    // lack an indent, production header, process or resource, leaving those
                    // columns null. TotalHours splits the time difference into whole hours plus
                    // leftover minutes over 100. With integer minute values, a difference of 135
                    // gives 2 + 15/100.0 = 2.15, read as 2 hours 15 minutes rather than 2.25
                    // hours.
                    Sql = @"select
                  a.ITEMID as ItemId,
                  b.ITEMCODE as ItemCode,
                  b.ITEMNAME as ItemName,
                  c.BOMCODE as BOMCode,
                  c.BOMNAME as BOMName,
                  p.productionnumber as ProductionNumber,
                  t.indentnumber as IndentNumber,
                  e.EMPLOYEECODE as EmployeeCode,
                  e.EMPLOYEENAME as EmployeeName,
                  mp.PROCESSCODE as ProcessCode,
                  mp.PROCESSNAME as ProcessName,
                  pr.STARTDATE as StartDate,
                  pr.ENDDATE as EndDate,
                  pr.STARTTIME as StartTime,
                  pr.ENDTIME as EndTime,
                  r.QUANTITY as ResourceQuantity,
                  (pr.ENDTIME-pr.STARTTIME)/60+((pr.ENDTIME-pr.STARTTIME)%60)/100.0 as TotalHours
           from
                  TPRODUCTIONDETAIL a 
                 left outer join TINDENTDETAIL i on (a.INDENTDETAILID =i.INDENTDETAILID )
                  left outer join TINDENT t on (i.INDENTID =t.INDENTID )
                  left outer join TPRODUCTION p on (a.PRODUCTIONID =p.PRODUCTIONID )
                  left outer join TPRODUCTIONPROCESS pr on (pr.PRODUCTIONDETAILID =a.PRODUCTIONDETAILID)
                  left outer join MPROCESS mp on (pr.PROCESSID =mp.PROCESSID )
                  left outer join TPRODUCTIONRESOURCE r on (a.PRODUCTIONDETAILID =r.PRODUCTIONDETAILID )
                  left outer join MEMPLOYEE e on (r.EMPLOYEEID =e.EMPLOYEEID ),
                  MUOM u ,
                  MITEM b,
                  MBOM c,
                  MBOMDETAIL d,
                  MITEM mi
           where 1=1
                  and a.ITEMID =b.ITEMID 
                  and a.ALLOCATIONID =:allocationid
                  and a.ITEMID =c.PRODUCTIONITEMID 
                  and c.BOMID =d.BOMID 
                  and d.ITEMID =mi.ITEMID 
                  and d.BOMLEVEL =0
           group by 
                  a.ITEMID,b.ITEMCODE,b.ITEMNAME,c.BOMCODE,c.BOMNAME,c.REQUIREDPRODUCTIONQUANTITY,
                  p.productionnumber,t.indentnumber,e.EMPLOYEECODE  ,e.EMPLOYEENAME  ,mp.PROCESSCODE  ,mp.PROCESSNAME,pr.STARTDATE,pr.ENDDATE,pr.STARTTIME,pr.ENDTIME,r.QUANTITY,a.GOODQUANTITY     

           order by a.ITEMID
";
                    Sql = Sql.Replace(":allocationid", AllocationId);
                    Sql = Sql.Replace(":ouid", LoginDTO.WorkOUId.ToString());

                    qqq = new string[] { "allocationid", };
                    xxx = new object[] { AllocationId };
                    Sql = CommonFunction.ChangedByNamedParam(Sql, qqq, xxx);

                    // ToList yields a List, which FindAll below needs.
                    AllocationWiseProductionDetailReportDTOs = IGenericDAL.ExceuteSelectQuery<AllocationWiseProductionDetailReportDTO>(Sql, LoginDTO).ToList();

                    // The index j walks ProductionList, and each row receives the detail rows
                    // that belong to its own item.
                    for (int j = 0; j < ProductionList.Count; j++)
                    {
                        // FindAll builds a new list of matches, so an item with no detail rows
                        // gets an empty list, not null. Rows that share an item each receive their
                        // own list holding the same detail rows.
                        ProductionList[j].AllocationProductionDetailArray = AllocationWiseProductionDetailReportDTOs.FindAll((DTO) => DTO.ItemId == ProductionList[j].ItemId);


                        AllocationWiseBOMProductionDTO PS = new AllocationWiseBOMProductionDTO();

                        // This assigns row i the detail rows for its own item, consistent with
                        // the per-item assignment above.
                        ProductionList[i].AllocationProductionDetailArray = AllocationWiseProductionDetailReportDTOs.FindAll((DTO) => DTO.ItemId == ProductionList[i].ItemId);

                    }
                }
                #endregion
                
                // Serialization runs after every row has its detail list, so the nested details
                // appear under each row in the returned string. The connection is closed here on
                // success; the catch block closes it on failure.
                resVal = CommonFunction.SerializeJosn(ProductionList);
                IGenericDAL.CloseConnection();
                return resVal;
            }
            catch (Exception ex)
            {
                // IGenericDAL is still null if the failure happened during the criteria checks,
                // hence the guard before closing.
                if (IGenericDAL != null)
                {
                    IGenericDAL.CloseConnection();
                }
                throw ex;
            }
            finally
            {
                CommonFunction = null;
                IGenericDAL = null;
            }
        }

        /// <summary>
        /// Returns the summary rows, paged by FirstNumber and MaxResult when the query is executed.
        /// </summary>
        public IEnumerable<ProductionStatusReportDTO> GetProductionStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IEnumerable<ProductionStatusReportDTO> ProductionStatusReportDTO = null;
            IGenericLazyLoadingFrameDAL IGenericDAL = null;
            string Errormsg = "";
            string Sql = "";
            try {
                IGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false);

                // Summarises production across indents with distinct counts of combined indents,
                // items, work centres and processes, plus a non-distinct count of indent detail
                // rows. The Process* sums cover every process step, while the plain quantity sums
                // add only rows whose posted indent detail has islastprocess = 0. OUTER APPLY
                // yields one summed stoppage per production detail, and a detail with no stoppage
                // keeps its row. StandardCycleTime multiplies lead time by production quantity,
                // e.g. 2 × 5 = 10 per row. isnull turns a missing total into 0.
                Sql = @"select
            count(distinct ind.combineindentid) as NoofWorkOrder,
            count(id.indentid) as NoofWorkOrderProcess, 
            count(distinct pd.itemid) as Numberofitems,
            count(distinct p.WORKCENTERID) as Numberofworkcenters,
            count(distinct ind.processid) as numberofProcess,
            Sum(pd.ProductionQuantity) as ProcessProductionQuantity ,
            sum(pd.GoodQuantity) as ProcessGoodQuantity,
            sum(pd.ReworkQuantity) as ProcessReworkQuantity,
            sum(pd.RejectedQuantity) as ProcessRejectedQuantity,
            sum(pd.OtherQuantity) as ProcessOtherQuantity,
            sum(pd.ExcessShortageQuantity) as ProcessExcessShortageQuantity,
            Sum(case when pid.islastprocess=0 then pd.ProductionQuantity else 0  end) as ProductionQuantity ,
            sum(case when pid.islastprocess=0 then pd.GoodQuantity else 0  end) as GoodQuantity,
            sum(case when pid.islastprocess=0 then pd.ReworkQuantity else 0  end) as ReworkQuantity,
            sum(case when pid.islastprocess=0 then pd.RejectedQuantity else 0  end) as RejectedQuantity,
            sum(case when pid.islastprocess=0 then pd.OtherQuantity  else 0  end) as OtherQuantity,
            sum(case when pid.islastprocess=0 then pd.ExcessShortageQuantity else 0  end) as ExcessShortageQuantity,
            sum(pd.outputWeight) as OutputWeight,
            isnull(Sum(ps.StoppageDuration),0) as StopTime, 
            isnull(sum(rd.MANUFACTURINGLEADTIME * pd.ProductionQuantity),0) as StandardCycleTime
         from   
            tproduction p ,  
            tproductiondetail pd
            outer apply (select sum(stoppageDuration) stoppageDuration 
            from tproductionstoppage ps where ps.productiondetailid  = pd.productiondetailid) ps,
            TINDENTDETAIL id 
            left outer join MROUTINGVERSIONDETAIL rd on (id.ROUTINGDETAILID = rd.ROUTINGDETAILID ),
            tindent ind,
            TPOSTEDINDENTDETAIL pid,
            mitem i,
            mgcm t   
            where 
                 p.productionid=pd.productionid
            and  pd.INDENTDETAILID  =id.INDENTDETAILID 
            and pd.INDENTDETAILID  =pid.INDENTDETAILID 
            and  pd.itemid = i.itemid
            and  id.INDENTID = ind.INDENTID 
            and  i.itemtypeid= t.gcmid 
";


                // Criteria are applied twice to the same text: first the request's own, then the
                // user's criteria from LoginDTO. Conditions from both sets end up in the query.
                Sql = ApplyGetProductionStatusReport(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyGetProductionStatusReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                ProductionStatusReportDTO = IGenericDAL.ExceuteSelectQueryEnum<ProductionStatusReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);

                // Commit runs before the enumerable is returned. On any failure the transaction is
                // rolled back and the exception is rethrown.
                IGenericDAL.Commit();
                return ProductionStatusReportDTO;
            } catch (Exception Ex) {
                if (IGenericDAL != null)
                    IGenericDAL.Rollback();
                throw Ex;
            } finally {
                // Clearing ProductionStatusReportDTO here does not change what the caller
                // receives, because the return value was already evaluated when return ran.
                CommonFunction = new CommonFunctionFrameDAL();
                ProductionStatusReportDTO = null;
                IGenericDAL = null;
                Sql = "";
                Errormsg = "";
            }
        }
        
         public string ApplyGetProductionStatusReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO) {
             ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try {
                // A null criteria object returns the SQL unchanged.
                if(CriteriaDTO != null) {
                    // Maps criteria field names to columns under the status query's aliases (p,
                    // pd, pid, ind), so this mapping only fits SQL that uses those aliases. Both
                    // period fields map to p.ProductionDate, and ApplyCriteria decides how each
                    // one bounds the date.
                    string[,] ConditionFields = new string[,] {
                                                        { "OUId","p.OUId"},
                                                        { "ItemId","pd.ItemId"},
                                                        { "PeriodFromDate","p.ProductionDate"},
                                                        { "PeriodToDate","p.ProductionDate"},
                                                        { "ProcessId","pid.ProcessId"},
                                                        { "WorkCenterId","p.WorkCenterId"},
                                                        { "SKUId","pd.SKUId"},
                                                        { "IndentId","ind.IndentId"},
                                                        { "CombineIndentId","ind.CombineIndentId"}
                                                 };
                    Sql = CommonFunction.ApplyCriteria(Sql, ConditionFields, CriteriaDTO, LoginDTO);
                }
                return Sql;
            } catch (Exception ex) {
                throw ex;
            } finally {
                CommonFunction = null;
            }
        }
        #endregion
    }
}

/*
 * Builds filtered SQL for production reports: each criteria method pairs criteria field names with
 * table-alias columns and hands that map, the SQL and the login to the common function helper's
 * ApplyCriteria, which returns the extended SQL. GetResourceUtilizationRegister writes a row query
 * and a totals query over the same joins, reads a SKU-type criterion to add a condition on the SKU
 * column, then applies ApplyResourceUtilizationRegister to each query twice, first with the
 * request criteria and then with the login's user criteria. It then either runs both queries and
 * copies the totals onto every row, or returns one record holding the row count.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.CustomCode.Production
{
    /// <summary>
    /// This Is Production DAL Class
    /// </summary>
    public partial class ProductionDAL : IProductionDAL
    {

        /// <summary>
        /// This Is Summary Critteria Method
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string SummaryCriteria(string sql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // A new helper is created on every call; the finally block sets this local to null, so
            // no helper state carries over between calls.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL commonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // With null criteria no map is built and the SQL is returned exactly as passed in.
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column expression it filters.
                    // The aliases used here (a, b, c, f, h, mm, md) must exist in the caller's
                    // SQL. PeriodFrom and PeriodTo both map to a.PRODUCTIONDATE, so a period
                    // bounds that one column from both ends. Some column strings start with a
                    // space and are kept as they stand.
                    string[,] List = new string[,]{{ "ProcessId","f.PROCESSID" }, { "WorkCenterId", "a.WORKCENTERID" }, { "InchargeId", "a.INCHARGEID" },
                                                    { "AllocationId", "b.ALLOCATIONID" }, { "ShiftId", "a.SHIFTID" }, { "Type", "a.TYPE" }, { "PeriodFrom", "a.PRODUCTIONDATE" }, { "PeriodTo", "a.PRODUCTIONDATE" },
                                                    { "ProductionId","a.PRODUCTIONID" }, { "ItemId", " b.ITEMID" },  { "OUId", " a.OUID" },  { "IndentId", " h.indentid" },  { "CombineIndentId", " h.CombineIndentId" },
                                                   { "MachineId", "mm.MachineId" },
                                                    { "SKUID", " b.SKUID" },{ "STOREID", "a.fromSTOREID" },{ "BIZTransactionTypeId", "a.BIZTransactionTypeId" }, {"ReaderId"," a.createdbyid" },{"DeviceId"," md.DeviceId"},{ "CodeCategoryId", "c.CODECATEGORYID" }};
                    // The result replaces sql, so the caller receives the original text plus
                    // whatever conditions ApplyCriteria adds.
                    sql = commonFunctionDAL.ApplyCriteria(sql, List, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
            }
        }

        /// <summary>
        /// This Is ScaleReadingSummaryCriteria Method
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ScaleReadingSummaryCriteria(string sql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL commonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Same map as SummaryCriteria without MachineId and CodeCategoryId, so SQL
                    // passed here needs no mm or c alias.
                    string[,] List = new string[,]{{ "ProcessId","f.PROCESSID" }, { "WorkCenterId", "a.WORKCENTERID" }, { "InchargeId", "a.INCHARGEID" },
                                                    { "AllocationId", "b.ALLOCATIONID" }, { "ShiftId", "a.SHIFTID" }, { "Type", "a.TYPE" }, { "PeriodFrom", "a.PRODUCTIONDATE" }, { "PeriodTo", "a.PRODUCTIONDATE" },
                                                    { "ProductionId","a.PRODUCTIONID" }, { "ItemId", " b.ITEMID" },  { "OUId", " a.OUID" },  { "IndentId", " h.indentid" },  { "CombineIndentId", " h.CombineIndentId" },
                                                   
                                                    { "SKUID", " b.SKUID" },{ "STOREID", "a.fromSTOREID" },{ "BIZTransactionTypeId", "a.BIZTransactionTypeId" }, {"ReaderId"," a.createdbyid" },{"DeviceId"," md.DeviceId"}};
                    sql = commonFunctionDAL.ApplyCriteria(sql, List, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
            }
        }
        /// <summary>
        /// This Is ScaleReadingStockTransferSummaryCriteria Method
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ScaleReadingStockTransferSummaryCriteria(string sql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL commonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // This map is document based: both period bounds use a.DocumentDate,
                    // AllocationId is read from alias a rather than b, and it has no work center,
                    // shift, incharge or store keys.
                    string[,] List = new string[,]{
                                                    { "ProcessId","f.PROCESSID" }, { "AllocationId", "a.ALLOCATIONID" }, { "PeriodFrom", "a.DocumentDate" }, { "PeriodTo", "a.DocumentDate" },
                                                    { "DocumentId","a.documentid" }, { "ItemId", " b.ITEMID" },  { "OUId", " a.OUID" },  
                                                   
                                                    { "SKUID", " b.SKUID" },{ "BIZTransactionTypeId", "a.BIZTransactionTypeId" }, {"ReaderId"," a.createdbyid" },{"DeviceId"," md.DeviceId"}};
                    sql = commonFunctionDAL.ApplyCriteria(sql, List, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
            }
        }


        /// <summary>
        /// This Is ApplyProductionResource Method
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyProductionResource(string sql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL commonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Unlike the summary maps, PeriodFrom maps to rr.STARTDATE and PeriodTo to
                    // rr.ENDDATE, so a period is checked against the resource record's start and
                    // end dates. EmployeeId also filters on rr, so the caller's SQL must define
                    // alias rr.
                    string[,] List = new string[,]{{ "ProcessId","f.PROCESSID" }, { "WorkCenterId", "a.WORKCENTERID" }, { "InchargeId", "a.INCHARGEID" },
                                                    { "AllocationId", "b.ALLOCATIONID" }, { "ShiftId", "a.SHIFTID" }, { "Type", "a.TYPE" }, { "PeriodFrom", "rr.STARTDATE" }, { "PeriodTo", "rr.ENDDATE" },
                                                    { "ProductionId","a.PRODUCTIONID" }, { "ItemId", " b.ITEMID" },  { "OUId", " a.OUID" },  { "IndentId", " h.indentid" },  { "CombineIndentId", " h.CombineIndentId" },
                                                    { "MachineId", "mm.MachineId" },
                                                    { "SKUID", " b.SKUID" },{ "STOREID", "a.fromSTOREID" },{ "BIZTransactionTypeId", "a.BIZTransactionTypeId" }, { "ReaderId"," a.createdbyid" },{ "EmployeeId", " rr.EMPLOYEEID" } };
                    sql = commonFunctionDAL.ApplyCriteria(sql, List, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
            }
        }

        /// <summary>
        /// This Is GetResourceUtilizationRegister Method
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public List<DTO.Production.ResourceUtilizationRegisterDTO> GetResourceUtilizationRegister
            (int FirstNumber, int MaxResult, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO,
            Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool Count = false)
        {
            // Runs the finished queries, both the paged select and the row count.
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL genericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            // Used here for the named-parameter substitution and for turning minute counts into
            // display values.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL commonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            try
            {
                string sql = "";
                string sqlTotal = "";
                string skuType = "";
                // Unlike the criteria methods, which return the SQL unchanged on null criteria,
                // this method refuses to run without criteria.
                if (CriteriaDTO == null)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotFoundException("Criteria Must be supplied");
                }
                // Reads only the first section, so at least one section must exist. Field names
                // are compared in lower case. If several attributes match, the last one wins; if
                // none match, skuType stays empty.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "skutype".ToLower())
                    {
                        skuType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }

                // Register query. The CASE picks the first id that is not -1, checking resource,
                // then machine, then employee, and gives type R, M or E (O when all are -1); the
                // code and name come from the same table. When Duration holds whole minutes, 1565
                // gives Days 1565/1440 = 1, Hrs (1565 % 1440)/60 = 125/60 = 2 and Mins 1565 % 60 =
                // 5. Stoppage sums that resource row's stoppages. The punch times add the start
                // and end minute offsets to their dates. The WHERE clause has no trailing
                // operator, so later conditions must begin with "and".
                sql = @"select    
                   ind.indentid as IndentId,
                   ind.indentnumber as IndentNumber,
                   ind.indentdate as IndentDate,
                   inddtl.plannedquantity as PlannedQuantity,
                   ap.productiondate as ProductionDate,
                   ap.productionnumber as ProductionNumber,
                   dtl.slno as SlNo,
                   dtl.itemid as ItemId,dtl.skuid as SkuId,
                   mitem.itemcode as ItemCode,mitem.itemname as ItemName,
                   msku.skucode as SkuCode,msku.skuname as SkuName,  
                   pr.slno as ProcessSlNo,
                   p.processCode as ProcessCode ,
                   CASE 
                         WHEN a.resourceid <> -1 THEN 'R' 
                         WHEN a.machineid <> -1 THEN 'M' 
                         WHEN a.EmployeeID <> -1 THEN 'E' 
                         ELSE 'O' 
                       END                          Type, 
                   case when a.resourceid <>-1 then a.resourceid 
                   when a.machineid  <>-1 then a.machineid
                   when a.EmployeeID  <>-1 then a.EmployeeID 
                   else -1 end			ResourceId,   
                   case when a.resourceid <>-1 then b.resourcecode  
                   when a.machineid  <>-1 then c.machinecode 
                   when a.EmployeeID  <>-1 then d.employeecode 
                   else 'None'  end		ResourceCode,
                   case when a.resourceid <>-1 then b.resourcename
                   when a.machineid  <>-1 then c.machinename
                   when a.EmployeeID  <>-1 then d.employeename 
                   else 'None'  end		ResourceName, 
                   b.resourcetypeid as ResourceTypeId, 
                   a.Duration as Duration,
                   (a.Duration)/1440 as Days,((a.Duration)%1440)/60 as Hrs,
                   (a.Duration)%60 as Mins,          
                   dtl.PRODUCTIONQUANTITY as ProductionQuantity , 
                   dtl.GOODQUANTITY as GoodQuantity , 
                   dtl.REJECTEDQUANTITY as RejectedQuantity , 
                   dtl.REWORKQUANTITY as ReWorkQuantity , 
                   dtl.OTHERQUANTITY as OtherQuantity , 
                   Stoppage= (select sum(st.stoppageduration) from tproductionstoppage st where st.productionresourceid=a.productionresourceid  ) ,
                   DATEADD(MINUTE,  a.STARTTIME,a.STARTDATE) as PunchInDateTime,
                   DATEADD(MINUTE,  a.ENDTIME ,a.ENDDATE ) as PunchOutDateTime
                from   
                   tproduction ap  
                   left outer join TPRODUCTIONDETAIL dtl on (ap.PRODUCTIONID=dtl.PRODUCTIONID)		 
                   left outer join TPRODUCTIONPROCESS pr on (dtl.PRODUCTIONdetailID=pr.PRODUCTIONdetailID)	 
                   left outer join TPRODUCTIONOperation op on (pr.PRODUCTIONprocessID=op.PRODUCTIONprocessID)	 
                   left outer join tproductionresource a on (op.PRODUCTIONoperationID=a.PRODUCTIONoperationID)	 
                   left outer join tindentdetail inddtl on (inddtl.indentdetailid=dtl.indentdetailid) 
                   left outer join tindent  ind  on (ind.indentid=inddtl.indentid), 
                   mmachine c, 
                   memployee d , 
                   mprocess p, 
                   mresource  b, 
                   mresourcetype  bb, 
                   mitem , 
                   msku  
                where  
                   a.resourceid=b.resourceid and
                   a.machineid=c.machineid and
                   bb.resourcetypeid=a.resourcetypeid and
                   a.EmployeeID=d.EmployeeID   and
                   pr.processid=p.processid and
                   mitem.itemid=dtl.itemid and 
                   a.Duration<>0
                   and msku.skuid=dtl.skuid
";

                // The totals query repeats the register's tables and WHERE clause, so the same
                // filters can be added to it. OUTER APPLY over the stoppage table yields one
                // summed stoppage row per resource row, including resources with no stoppage.
                sqlTotal = @"select    

               Sum(a.Duration) as TotalDuration,
               sum(ggg.stoppageduration) as  TotalStoppage
    from   
               tproduction ap  
               left outer join TPRODUCTIONDETAIL dtl on (ap.PRODUCTIONID=dtl.PRODUCTIONID)		 
               left outer join TPRODUCTIONPROCESS pr on (dtl.PRODUCTIONdetailID=pr.PRODUCTIONdetailID)	 
               left outer join TPRODUCTIONOperation op on (pr.PRODUCTIONprocessID=op.PRODUCTIONprocessID)	 
               left outer join tproductionresource a on (op.PRODUCTIONoperationID=a.PRODUCTIONoperationID)	 
               outer apply (select sum(st.stoppageduration) stoppageduration from tproductionstoppage st where  st.productionresourceid=a.productionresourceid   ) ggg
               left outer join tindentdetail inddtl on (inddtl.indentdetailid=dtl.indentdetailid) 
               left outer join tindent  ind  on (ind.indentid=inddtl.indentid), 
               mmachine c, 
               memployee d , 
               mprocess p, 
               mresource  b, 
               mresourcetype bb, 
                mitem , 
               msku  
    where  
               a.resourceid=b.resourceid and
               a.machineid=c.machineid and
               bb.resourcetypeid=a.resourcetypeid and
               a.EmployeeID=d.EmployeeID   and
               pr.processid=p.processid and
               mitem.itemid=dtl.itemid and 
               a.Duration<>0
               and msku.skuid=dtl.skuid
";
                // "0" keeps rows whose SKU is not -1, and "1" keeps only rows with SKU -1; any
                // other value, including empty, adds nothing. Each condition goes to both queries
                // so the totals cover the same rows as the register.
                if (skuType == "0")
                {
                    sql += "and   dtl.skuid<>-1\r\n";
                    sqlTotal += "and   dtl.skuid<>-1\r\n";
                }
                if (skuType == "1")
                {
                    sql += "and   dtl.skuid=-1\r\n";
                    sqlTotal += "and   dtl.skuid=-1\r\n";
                }
                // Request criteria are applied first, then the login's user criteria. If
                // UserCriteriaDTO is null the second call returns the SQL unchanged. The totals
                // query gets the same two passes in the same order, which keeps both WHERE clauses
                // in step.
                sql = ApplyResourceUtilizationRegister(sql, CriteriaDTO, LoginDTO);
                sql = ApplyResourceUtilizationRegister(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                sqlTotal = ApplyResourceUtilizationRegister(sqlTotal, CriteriaDTO, LoginDTO);
                sqlTotal = ApplyResourceUtilizationRegister(sqlTotal, LoginDTO.UserCriteriaDTO, LoginDTO);

                // ORDER BY is appended only after all conditions, because conditions added after
                // it would land outside the WHERE clause. The totals query has no ORDER BY since
                // it returns a single aggregate row.
                sql += @"order by  ind.indentdate,ind.indentnumber
";

                // Passes the name skutype with the value read above to ChangedByNamedParam. Only
                // the row query goes through this substitution; the totals query does not.
                string[] ChangesVariableCriteria = new string[] { "skutype" };
                object[] ChangesValueCriteria = new object[] { skuType };

                sql = commonFunctionDAL.ChangedByNamedParam(sql, ChangesVariableCriteria, ChangesValueCriteria); 

                // Count false returns one page of rows with display times filled in; Count true
                // returns one record whose NumberOfRecords is the row count.
                if (!Count)
                {
                    // FirstNumber and MaxResult are passed with the query to select the page of
                    // rows.
                    List<TalraVia.DTO.Production.ResourceUtilizationRegisterDTO> ResourceUtilizationRegisterDTO =
                         genericDAL.ExceuteSelectQuery<TalraVia.DTO.Production.ResourceUtilizationRegisterDTO>(sql, LoginDTO, FirstNumber, MaxResult);
                    // The totals query runs without paging, so its sums cover every matching row
                    // and not just the current page.
                    List<TalraVia.DTO.Production.ResourceUtilizationRegisterDTO> ResourceUtilizationRegisterTotalDTO =
                         genericDAL.ExceuteSelectQuery<TalraVia.DTO.Production.ResourceUtilizationRegisterDTO>(sqlTotal, LoginDTO);
                    // Each row on the page receives the same totals, taken from the first totals
                    // row. If the totals query returns nothing, the total fields keep their
                    // defaults.
                    for (int i = 0; i < ResourceUtilizationRegisterDTO.Count; i++)
                    {
                        if (ResourceUtilizationRegisterTotalDTO.Count > 0)
                        {
                            ResourceUtilizationRegisterDTO[i].TotalDuration = ResourceUtilizationRegisterTotalDTO[0].TotalDuration;
                            ResourceUtilizationRegisterDTO[i].TotalStoppage = ResourceUtilizationRegisterTotalDTO[0].TotalStoppage;
                        }
                    }
                    // Each minute count is passed through Convert.ToInt32, where a null value
                    // becomes 0, and MinutesIntoTime turns it into the display value. The totals
                    // are converted on every row even though they are equal across rows.
                    for (int i = 0; i < ResourceUtilizationRegisterDTO.Count; i++)
                    {
                        ResourceUtilizationRegisterDTO[i].CallStoppage = commonFunctionDAL.MinutesIntoTime(Convert.ToInt32(ResourceUtilizationRegisterDTO[i].Stoppage));
                        ResourceUtilizationRegisterDTO[i].CallDuration = commonFunctionDAL.MinutesIntoTime(Convert.ToInt32(ResourceUtilizationRegisterDTO[i].Duration));
                        ResourceUtilizationRegisterDTO[i].CallTotalStoppage = commonFunctionDAL.MinutesIntoTime(Convert.ToInt32(ResourceUtilizationRegisterDTO[i].TotalStoppage));
                        ResourceUtilizationRegisterDTO[i].CallTotalDuration = commonFunctionDAL.MinutesIntoTime(Convert.ToInt32(ResourceUtilizationRegisterDTO[i].TotalDuration));
                    }
                    return ResourceUtilizationRegisterDTO;
                }
                else
                {
                    // The count is taken from the same SQL as the register, including the ORDER
                    // BY, and is wrapped in a list of one DTO so both branches return the same
                    // type.
                    List<TalraVia.DTO.Production.ResourceUtilizationRegisterDTO> list =
                       new List<TalraVia.DTO.Production.ResourceUtilizationRegisterDTO>();
                    TalraVia.DTO.Production.ResourceUtilizationRegisterDTO ResourceUtilizationRegisterDTO =
                    new TalraVia.DTO.Production.ResourceUtilizationRegisterDTO();
                    // The result is stored on an otherwise empty DTO; callers read only
                    // NumberOfRecords from this record.
                    int count = genericDAL.TotalCountSql(sql, LoginDTO, false);
                    ResourceUtilizationRegisterDTO.NumberOfRecords = count;
                    list.Add(ResourceUtilizationRegisterDTO);

                    return list;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Both helpers are created per call and dropped here, on success and on failure
                // alike.
                genericDAL = null;
                commonFunctionDAL = null;
            }
        }
        /// <summary>
        /// This Is ApplyResourceUtilizationRegister Method
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string ApplyResourceUtilizationRegister(string Sql, Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            // Same per-call helper pattern as the other criteria methods; with null criteria the
            // SQL is returned unchanged.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL commonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Columns use the register queries' aliases (p, dtl, bb, c, b, ap, d, ind), so
                    // this map fits only SQL built on those joins. Both period keys filter
                    // ap.productiondate. DEPARTMENTID filters through the employee table, and
                    // ResourceNature through the resource type. The process key here is "Process",
                    // while the other maps in this class use "ProcessId".
                    string[,] List = new string[,]{{ "Process","p.processId" },{ "ItemId", "dtl.itemid" }, { "SkuId", "dtl.skuid" }, {"ResourceTypeId","bb.resourcetypeid" }, { "MachineId", "c.machineid" },
                    { "ResourceId","b.RESOURCEID" },  { "PeriodFrom", "ap.productiondate" }, { "PeriodTo", "ap.productiondate" },
                      { "EmployeeId", "d.EMPLOYEEID" },{ "OUID", "ap.OUID" },   { "DEPARTMENTID", "d.DEPARTMENTID" }, { "ResourceNature", "bb.ResourceNature" },
                        { "IndentId", "ind.indentid" },  { "CombineIndentId", "ind.CombineIndentId" }};
                    // The register method calls this once for request criteria and once for user
                    // criteria on each of its two queries, so every condition it adds appears in
                    // both queries.
                    Sql = commonFunctionDAL.ApplyCriteria(Sql, List, CriteriaDTO, LoginDTO);
                }

                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionDAL = null;
            }
        }
    } //End of Class
}

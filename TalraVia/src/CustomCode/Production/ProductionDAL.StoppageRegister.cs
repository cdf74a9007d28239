/*
 * Builds and runs the SQL behind a production stoppage register and two stoppage summaries, and
 * also updates an indent detail's release status and maps indent criteria, all as part of
 * ProductionDAL. StoppageRegister picks one of three query shapes from the "type" criteria
 * attribute, narrows each with StoppageSummaryCriteria or StoppageRegisterCriteria, and appends
 * GROUP BY and ORDER BY. It then runs either a paged data query plus a total query, or a single
 * count query. Each criteria method pairs request field names with column references under the
 * query's table aliases and passes that table to ApplyCriteria. Criteria are applied twice per
 * query, first from the request and then from the user's UserCriteriaDTO, and always before the
 * GROUP BY text is appended.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Production;


namespace TalraVia.CustomCode.Production
{
    //Summary description for ProductionDAL
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Turns request criteria into conditions on an indent query by pairing each request field
        /// name with a column; with a null CriteriaDTO the sql comes back unchanged. The right-hand
        /// names use the aliases indent, indentdetail, biztransactiontype, mmhead, mmheadprev and
        /// item, so they only resolve against a query that declares those aliases.
        /// </summary>
        public string RegisterCriteriaNew(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL mICommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // PeriodFromDate and PeriodToDate both point at
                    // indent.EXPECTEDFIRSTDELIVERYDATE, so a period range filters on that single
                    // date column.
                    string[,] mQueryAttribute =
                    {                         
                        // field name                 // sql column name

                        { "IndentId",                       "indent.INDENTID"},
                        { "CombineIndentId",                "indent.CombineIndentId"},
                        { "IndentDetail",                   "indentdetail.INDENTDETAILID"},
                        { "Location",                       "indent.NATURE"},
                        { "ReleseStatus",                   "indentdetail.RELEASESTATUS"},
                        { "Incharge",                       "indent.RECEIVEDBYID"},
                        { "Process",                        "indent.PROCESSID"},
                        { "Allocation",                     "indentdetail.ALLOCATIONID"},
                        { "Item",                           "indentdetail.ITEMID"},
                        { "PeriodFromDate",                 "indent.EXPECTEDFIRSTDELIVERYDATE"},
                        { "PeriodToDate",                   "indent.EXPECTEDFIRSTDELIVERYDATE"},
                        { "BIZTransactionTypeId",           "indent.BIZTRANSACTIONTYPEID"},
                        { "BIZTransactionClassId",          "biztransactiontype.BIZTRANSACTIONCLASSID"},
                        { "BIZTransactionSubClassId",       "biztransactiontype.BIZTransactionSubClassId"},
                        { "BIZTransactionId",               "biztransactiontype.BIZTRANSACTIONID"},
                        { "OUId",                           "indent.OUID"},
                        { "PeriodId",                       "indent.PERIODID"},
                        { "DocumentId",                     "mmhead.DOCUMENTID"},
                        { "StoreId",                        "mmheadprev.StoreId"},
                        { "CodeCategoryId",                 "item.CodeCategoryId"},
                        { "ReferenceNumber",                "indent.ReferenceNumber"}

                    };
                    sql = mICommonFunctionDAL.ApplyCriteria(sql, mQueryAttribute, CriteriaDTO, LoginDTO);                  
                }

               
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                mICommonFunctionDAL = null;
            }
        }


        /// <summary>
        /// Sets ReleaseStatus on one IndentDetail row through an HQL update on the entity, which is
        /// why it goes to ExceuteUpdateHqlQuery. It returns true whenever no exception is thrown.
        /// It runs on the caller's GenericDal and calls neither Commit nor Rollback, so the
        /// caller's unit of work decides whether the change is kept.
        /// </summary>
        public bool UpdateProductionStatus(int IndentDetailId, int Status, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal)
        {
            ICommonFunctionFrameDAL mICommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                string sql = "UPDATE IndentDetail indentdetail SET indentdetail.ReleaseStatus=:status\r\nwhere indentdetail.Id=:indentdetailid\r\n";
                string[] mParamName = { "indentdetailid", "status" };
                object[] mParamValue = { IndentDetailId, Status };
                // Names and values are parallel arrays paired by position: "indentdetailid" goes
                // with IndentDetailId and "status" with Status. Reordering one array without the
                // other swaps the values.
                sql = mICommonFunctionDAL.ChangedByNamedParam(sql, mParamName, mParamValue);

                GenericDal.ExceuteUpdateHqlQuery(sql, LoginDTO, null);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                mICommonFunctionDAL = null;
            }
        }



        /// <summary>
        /// Returns stoppage rows for one of three report shapes, or a count. Type 1 sums stoppage
        /// minutes per allocation, reason and remark. Type 2 sums them per reason. Any other value,
        /// including 0 when no type attribute is sent, lists individual stoppages with employee,
        /// machine, resource, indent and item. With Count true it returns a one-element list whose
        /// NumberOfRecords holds the count. A null CriteriaDTO throws NotFoundException, and at
        /// least one section must exist because only SectionCriteriaList[0] is read.
        /// </summary>
        public List<StoppageRegisterDTO> StoppageRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL mIGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL mICommonFunctionDAL = new CommonFunctionFrameDAL();

            try
            {
                mIGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false,false);
                string sqlMain = "";
                string OrderBy = "";
                string sqlStoppageSummary = "";
                int type = 0;

                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Only the first section is scanned, field names match case-insensitively, and a
                // repeated attribute's last value wins. A type value that Convert.ToInt32 cannot
                // parse throws and ends in the rollback path.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "type")
                    {
                        type = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "orderby")
                    {
                        OrderBy = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }
                if (type == 1)
                {
                    if (!Count)
                    {
                        // TPRODUCTIONDETAIL is left joined to stoppages and reasons, so a detail
                        // row with no stoppage still forms a group whose reason and duration
                        // columns are null. StoppageDuration turns summed minutes into decimal
                        // hours: for 135 minutes, floor(135/60) gives 2, 135 minus 120 leaves 15,
                        // and 15/60 adds 0.2500, giving 2.2500.
                        sqlMain = @"select  
                a.STOPPAGEREASONID                        AS ReasonId,
                f.REASONCODE                              AS ReasonCode,
                f.REASONNAME                              AS ReasonName,
                a.REMARKS                                 AS Remarks,
                h.ALLOCATIONNAME                        as AllocationName,
                h.ALLOCATIONSHORTNAME                  as AllocationShortName,
                h.DESCRIPTION                          as Description,
                Sum(a.STOPPAGEDURATION)                   AS StoppageDurationMinute,
            cast ( floor( sum(a.STOPPAGEDURATION) / 60)+(cast (sum(a.STOPPAGEDURATION) as Numeric(18,4))-(floor( sum(a.STOPPAGEDURATION)/ 60)*60))/60 as Numeric(18,4)) StoppageDuration
            from 
                TPRODUCTION i,
                MALLOCATION h,
                TPRODUCTIONDETAIL g
                left outer join TPRODUCTIONSTOPPAGE a on (g.PRODUCTIONDETAILID =a.PRODUCTIONDETAILID)
                left outer join MREASON f on(A.STOPPAGEREASONID=f.REASONID )
            where  1=1
                AND h.ALLOCATIONID = g.ALLOCATIONID 
                AND i.PRODUCTIONID = g.PRODUCTIONID 
";
                    }
                    else
                    {
                        // The count text keeps the same FROM and WHERE as the data text, so both
                        // are narrowed by the same criteria and receive the same GROUP BY below.
                        sqlMain = @"select  
               count(*)

               from 
                   TPRODUCTION i,
                   MALLOCATION h,
                   TPRODUCTIONDETAIL g
                   left outer join TPRODUCTIONSTOPPAGE a on (g.PRODUCTIONDETAILID =a.PRODUCTIONDETAILID)
                   left outer join MREASON f on(A.STOPPAGEREASONID=f.REASONID )
               where  1=1
                   AND h.ALLOCATIONID = g.ALLOCATIONID 
                   AND i.PRODUCTIONID = g.PRODUCTIONID 
";
                    }

                    // The request criteria go first, then the user's UserCriteriaDTO. A null
                    // UserCriteriaDTO leaves the text unchanged because StoppageSummaryCriteria
                    // skips null criteria. The summary mapper is used because this query lacks the
                    // b, j and k aliases that StoppageRegisterCriteria refers to.
                    sqlMain = StoppageSummaryCriteria(sqlMain, CriteriaDTO, LoginDTO);
                    sqlMain = StoppageSummaryCriteria(sqlMain, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                else if (type == 2)
                {
                    if (!Count)
                    {
                        // Although the joins are outer, the WHERE condition a.STOPPAGEREASONID =
                        // f.REASONID rejects rows where no stoppage or reason matched, so only
                        // stoppages with a known reason are summed. Multiplying by 1.0 makes the
                        // database return the sum as a decimal.
                        sqlMain = @"SELECT 
            Sum(a.STOPPAGEDURATION)  *1.0                 AS StoppageDuration, 
            a.STOPPAGEREASONID                        AS ReasonId, 
            f.REASONCODE                              AS ReasonCode, 
            f.REASONNAME                              AS ReasonName, 
            f.reasontypeid                            AS ReasonTypeId
            from   
            TPRODUCTION i, 
            TPRODUCTIONDETAIL g  
            left outer join TPRODUCTIONSTOPPAGE a on (g.PRODUCTIONDETAILID =a.PRODUCTIONDETAILID)  
            left outer join MREASON f on(A.STOPPAGEREASONID=f.REASONID )  
            where  1=1  
            and a.STOPPAGEREASONID = f.REASONID 
            and i.PRODUCTIONID = g.PRODUCTIONID  
";

                    }
                    else
                    {
                        sqlMain = @"SELECT 
               count(*)
                from   
                TPRODUCTION i, 
                TPRODUCTIONDETAIL g  
                left outer join TPRODUCTIONSTOPPAGE a on (g.PRODUCTIONDETAILID =a.PRODUCTIONDETAILID)  
                left outer join MREASON f on(A.STOPPAGEREASONID=f.REASONID )  
                where  1=1  
                and a.STOPPAGEREASONID = f.REASONID 
                and i.PRODUCTIONID = g.PRODUCTIONID 
";

                    }
                    sqlMain = StoppageSummaryCriteria(sqlMain, CriteriaDTO, LoginDTO);
                    sqlMain = StoppageSummaryCriteria(sqlMain, LoginDTO.UserCriteriaDTO, LoginDTO);

                }
                else
                {
                    if (!Count)
                    {
                        // Uses plain inner joins across twelve tables, so a stoppage appears only
                        // when its production resource, employee, machine, resource, reason,
                        // detail, allocation, production, indent detail, indent and item rows all
                        // match. Start and end moments are rebuilt by adding the stored minute
                        // counts to the stored dates: a STARTTIME of 510 gives 08:30 on STARTDATE.
                        sqlMain = @"SELECT i.PRODUCTIONNUMBER                        AS ProductionNumber,
               i.PRODUCTIONDATE                        AS ProductionDate,
               i.PRODUCTIONid                        AS ProductionId,
               k.INDENTNUMBER                            AS IndentNumber,
               k.INDENTDATE                            AS IndentDate,
               k.indentid     as IndentId,
               h.ALLOCATIONNAME                        as AllocationName,
               h.ALLOCATIONSHORTNAME                  as AllocationShortName,
               h.DESCRIPTION                          as Description,
               Dateadd(MINUTE, a.STARTTIME, a.STARTDATE) AS StoppageFromDateTime,
               Dateadd(MINUTE, a.ENDTIME, a.ENDDATE)     AS StoppageToDateTime,
               Sum(a.STOPPAGEDURATION) *1.0                  AS StoppageDuration,
               Dateadd(MINUTE, b.STARTTIME, b.STARTDATE) AS PunchInDateTime,
               Dateadd(MINUTE, b.ENDTIME, b.ENDDATE)     AS PunchOutDateTime,
               Sum(b.DURATION)                           AS PunchDuration,
               b.EMPLOYEEID                              AS EmployeeId,
               c.EMPLOYEECODE                            AS EmployeeCode,
               c.EMPLOYEENAME                            AS EmployeeName,
               b.MACHINEID                               AS MachineId,
               d.MACHINECODE                             AS MachineCode,
               d.MACHINENAME                             AS MachineName,
               b.RESOURCEID                              AS ResourceId,
               e.RESOURCECODE                            AS ResourceCode,
               e.RESOURCENAME                            AS ResourceName,
               a.STOPPAGEREASONID                        AS ReasonId,
               f.REASONCODE                              AS ReasonCode,
               f.REASONNAME                              AS ReasonName,
               f.reasontypeid as ReasonTypeId,
               a.REMARKS                                 AS Remarks,
               mi.itemid AS ItemId,
               mi.ITEMCODE as ItemCode,
                mi.ITEMNAME as ItemName
        FROM   TPRODUCTIONSTOPPAGE a,
               TPRODUCTIONRESOURCE b,
               MEMPLOYEE c,
               MMACHINE d,
               MRESOURCE e,
               MREASON f,
               TPRODUCTIONDETAIL g,
               MALLOCATION h,
               TPRODUCTION i,
               TINDENTDETAIL j,
               TINDENT k,
               mitem mi
        WHERE  a.PRODUCTIONRESOURCEID = b.PRODUCTIONRESOURCEID
               AND b.EMPLOYEEID = c.EMPLOYEEID
               AND b.MACHINEID = d.MACHINEID
               AND e.RESOURCEID = b.RESOURCEID
               AND a.STOPPAGEREASONID = f.REASONID
               AND a.PRODUCTIONDETAILID = g.PRODUCTIONDETAILID
               AND h.ALLOCATIONID = g.ALLOCATIONID
               AND g.INDENTDETAILID = j.INDENTDETAILID
               AND j.INDENTID = k.INDENTID
               AND g.PRODUCTIONID = i.PRODUCTIONID
               and g.ITEMID =mi.ITEMID  
";
                    }
                    else
                    {
                        sqlMain = @"SELECT
            count(*)
            FROM   TPRODUCTIONSTOPPAGE a,
               TPRODUCTIONRESOURCE b,
               MEMPLOYEE c,
               MMACHINE d,
               MRESOURCE e,
               MREASON f,
               TPRODUCTIONDETAIL g,
               MALLOCATION h,
               TPRODUCTION i,
               TINDENTDETAIL j,
               TINDENT k,
               mitem mi
            WHERE  a.PRODUCTIONRESOURCEID = b.PRODUCTIONRESOURCEID
               AND b.EMPLOYEEID = c.EMPLOYEEID
               AND b.MACHINEID = d.MACHINEID
               AND e.RESOURCEID = b.RESOURCEID
               AND a.STOPPAGEREASONID = f.REASONID
               AND a.PRODUCTIONDETAILID = g.PRODUCTIONDETAILID
               AND h.ALLOCATIONID = g.ALLOCATIONID
               AND g.INDENTDETAILID = j.INDENTDETAILID
               AND j.INDENTID = k.INDENTID
               AND g.PRODUCTIONID = i.PRODUCTIONID
               and g.ITEMID =mi.ITEMID  
";
                    }

                    // StoppageRegisterCriteria fits here because its column list uses the b, j and
                    // k aliases that only this query declares.
                    sqlMain = StoppageRegisterCriteria(sqlMain, CriteriaDTO, LoginDTO);
                    sqlMain = StoppageRegisterCriteria(sqlMain, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                // For type 2 the summary returns StoppageSummaryDuration, the reason-level total.
                // In count mode with type 2 the summary text stays empty.
                if (type == 2)
                {
                    if (!Count)
                    {
                        sqlStoppageSummary = @"SELECT 
            Sum(a.STOPPAGEDURATION) *1.0                  AS StoppageSummaryDuration 
            from   
            TPRODUCTION i, 
            TPRODUCTIONDETAIL g  
            left outer join TPRODUCTIONSTOPPAGE a on (g.PRODUCTIONDETAILID =a.PRODUCTIONDETAILID)  
            left outer join MREASON f on(A.STOPPAGEREASONID=f.REASONID )  
            where  1=1  
            and a.STOPPAGEREASONID = f.REASONID 
            and i.PRODUCTIONID = g.PRODUCTIONID 
";
                        sqlStoppageSummary = StoppageSummaryCriteria(sqlStoppageSummary, CriteriaDTO, LoginDTO);
                        sqlStoppageSummary = StoppageSummaryCriteria(sqlStoppageSummary, LoginDTO.UserCriteriaDTO, LoginDTO);
                    }
                }
                else
                {
                    // For every type other than 2, the total is TotalStoppageDuration summed over
                    // the same inner joins as the detail register.
                    sqlStoppageSummary = @"SELECT
              Sum(a.STOPPAGEDURATION) *1.0                  AS TotalStoppageDuration
       FROM   TPRODUCTIONSTOPPAGE a,
              TPRODUCTIONRESOURCE b,
              MEMPLOYEE c,
              MMACHINE d,
              MRESOURCE e,
              MREASON f,
              TPRODUCTIONDETAIL g,
              MALLOCATION h,
              TPRODUCTION i,
              TINDENTDETAIL j,
              TINDENT k,
              mitem mi
       WHERE  a.PRODUCTIONRESOURCEID = b.PRODUCTIONRESOURCEID
              AND b.EMPLOYEEID = c.EMPLOYEEID
              AND b.MACHINEID = d.MACHINEID
              AND e.RESOURCEID = b.RESOURCEID
              AND a.STOPPAGEREASONID = f.REASONID
              AND a.PRODUCTIONDETAILID = g.PRODUCTIONDETAILID
              AND h.ALLOCATIONID = g.ALLOCATIONID
              AND g.INDENTDETAILID = j.INDENTDETAILID
              AND j.INDENTID = k.INDENTID
              AND g.PRODUCTIONID = i.PRODUCTIONID
              and g.ITEMID =mi.ITEMID  
";

                    // Type 1 narrows the total with StoppageSummaryCriteria so it follows the same
                    // criteria field list as its rows; every other type uses
                    // StoppageRegisterCriteria.
                    sqlStoppageSummary = type == 1 ? StoppageSummaryCriteria(sqlStoppageSummary, CriteriaDTO, LoginDTO) : StoppageRegisterCriteria(sqlStoppageSummary, CriteriaDTO, LoginDTO);
                    sqlStoppageSummary = type == 1 ? StoppageSummaryCriteria(sqlStoppageSummary, LoginDTO.UserCriteriaDTO, LoginDTO) : StoppageRegisterCriteria(sqlStoppageSummary, LoginDTO.UserCriteriaDTO, LoginDTO);
                }

                // Both texts go through ChangedByNamedParam with the type and order-by values, the
                // same helper that fills the named placeholders in UpdateProductionStatus. The
                // summary text is passed even when it is empty.
                string[] mParamName = { "type", "orderby" };
                object[] mParamValue = { type, OrderBy };

                sqlMain = mICommonFunctionDAL.ChangedByNamedParam(sqlMain, mParamName, mParamValue);
                sqlStoppageSummary = mICommonFunctionDAL.ChangedByNamedParam(sqlStoppageSummary, mParamName, mParamValue);
                // GROUP BY is appended only after all criteria have been applied, while each query
                // still ends in its WHERE conditions. Each list covers every non-aggregated column
                // of the matching SELECT, and the detail list repeats the Dateadd expressions
                // exactly as selected. In count mode the count(*) text gets the same GROUP BY, so
                // it yields one row per group.
                if (type == 1)
                {
                    sqlMain += @" GROUP BY 
";
                    sqlMain += @" h.ALLOCATIONNAME,h.ALLOCATIONSHORTNAME,h.DESCRIPTION,a.STOPPAGEREASONID,f.REASONCODE,f.REASONNAME,a.REMARKS,f.reasontypeid 
";

                }
                else if (type == 2)
                {
                    sqlMain += @" GROUP BY 
";
                    sqlMain += @" a.STOPPAGEREASONID ,f.REASONCODE ,f.REASONNAME,f.REASONTYPEID 
";
                }
                else
                {
                    sqlMain += @" GROUP BY 
";
                    sqlMain += @"i.PRODUCTIONid,i.PRODUCTIONNUMBER,k.INDENTDATE,k.indentid,i.PRODUCTIONDATE, k.INDENTNUMBER,Dateadd(MINUTE, a.STARTTIME, a.STARTDATE),Dateadd(MINUTE, a.ENDTIME, a.ENDDATE),Dateadd(MINUTE, b.STARTTIME, b.STARTDATE), Dateadd(MINUTE, b.ENDTIME, b.ENDDATE),
";
                    sqlMain += @"b.EMPLOYEEID,c.EMPLOYEECODE,c.EMPLOYEENAME, b.MACHINEID,d.MACHINECODE,d.MACHINENAME, b.RESOURCEID, e.RESOURCECODE, 
";
                    sqlMain += @" e.RESOURCENAME,a.STOPPAGEREASONID,f.REASONCODE, f.reasontypeid,f.REASONNAME,a.REMARKS,h.ALLOCATIONNAME,h.ALLOCATIONSHORTNAME,h.DESCRIPTION,mi.itemid,mi.ITEMCODE,mi.ITEMNAME 
";
                }
                // Only type 0 has a selectable order. OrderBy "0" sorts by employee code then
                // stoppage start, "1" by indent date, employee code and production number, and "2"
                // by reason code then stoppage start. Any other OrderBy, any type other than 0, 1
                // or 2, and every type 2 query get no ORDER BY here.
                if (type == 0)
                {
                    if (OrderBy == "0")
                    {
                        sqlMain += @"order by c.EMPLOYEECODE,Dateadd(MINUTE, a.STARTTIME, a.STARTDATE)
";
                    }

                    if (OrderBy == "1")
                    {
                        sqlMain += @"order by k.INDENTDATE,c.EMPLOYEECODE,i.PRODUCTIONNUMBER
";
                    }

                    if (OrderBy == "2")
                    {
                        sqlMain += @"order by f.REASONCODE,Dateadd(MINUTE, a.STARTTIME, a.STARTDATE)
";
                    }
                }

                // Type 1 always sorts by allocation name then reason code, and the ORDER BY is
                // added to the count text as well when Count is true.
                if (type == 1)
                {
                    sqlMain += @"order by h.ALLOCATIONNAME,f.REASONCODE
";
                }

                if (!Count)
                {
                    // The data query is paged with FirstNumber and MaxResult. The summary query is
                    // run with -1 for both, and its first row supplies the totals.
                    List<StoppageRegisterDTO> objData = mIGenericLazyLoadingFrameDAL.ExceuteSelectQuery<StoppageRegisterDTO>(sqlMain, LoginDTO, FirstNumber, MaxResult, null);
                    List<StoppageRegisterDTO> objDataSummary = mIGenericLazyLoadingFrameDAL.ExceuteSelectQuery<StoppageRegisterDTO>(sqlStoppageSummary, LoginDTO, -1, -1, null);

                    // Every row gets the same totals from the first summary row; if the summary
                    // returns no rows, the totals keep the DTO's own values. Type 2's summary only
                    // fills StoppageSummaryDuration, and the other types' summary only fills
                    // TotalStoppageDuration, matching each query's alias.
                    for (int i = 0; i < objData.Count; i++)
                    {
                        if (objDataSummary.Count > 0)
                        {
                            objData[i].TotalStoppageDuration = objDataSummary[0].TotalStoppageDuration;
                            objData[i].StoppageSummaryDuration = objDataSummary[0].StoppageSummaryDuration;
                        }
                    }
                    // Convert.ToInt32 rounds fractional minutes to the nearest whole number, with
                    // halves going to the even neighbour, so 90.5 becomes 90 before
                    // MinutesIntoTime formats it. StoppageDurationMinute is an alias selected only
                    // by the type 1 query.
                    for (int i = 0; i < objData.Count; i++)
                    {
                        objData[i].CallStoppageDuration = mICommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(objData[i].StoppageDurationMinute));
                        objData[i].CallTotalStoppageDuration = mICommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(objData[i].TotalStoppageDuration));
                        objData[i].CallStoppageSummaryDuration = mICommonFunctionDAL.MinutesIntoTime(Convert.ToInt32(objData[i].StoppageSummaryDuration));
                    }
                    // Commit runs only after every query and conversion has succeeded; any failure
                    // before it reaches the catch, which rolls back instead.
                    mIGenericLazyLoadingFrameDAL.Commit();
                    return objData;
                }
                else
                {
                    List<StoppageRegisterDTO> objListCount = new List<StoppageRegisterDTO>();
                    StoppageRegisterDTO objCount = new StoppageRegisterDTO();
                    // TotalCountSql runs the grouped count text. The result is wrapped in a single
                    // DTO so that the count and data calls share one return type.
                    int xCount = mIGenericLazyLoadingFrameDAL.TotalCountSql(sqlMain, LoginDTO, true);
                    objCount.NumberOfRecords = xCount;
                    objListCount.Add(objCount);
                    mIGenericLazyLoadingFrameDAL.Commit();
                    return objListCount;
                }

            }
            catch (Exception ex)
            {
                // Inside the try the DAL is null only if its constructor threw, so a null
                // CriteriaDTO or a failed query still triggers Rollback.
                if (mIGenericLazyLoadingFrameDAL != null)
                {
                    mIGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                mIGenericLazyLoadingFrameDAL = null;
                mICommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Maps request fields onto the aliases of the detail register query, including b for
        /// TPRODUCTIONRESOURCE, j for TINDENTDETAIL and k for TINDENT, so it suits only queries
        /// that declare those aliases. With a null CriteriaDTO the text comes back as given.
        /// </summary>
        public string StoppageRegisterCriteria(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL mICommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // PeriodFromDate and PeriodToDate both map to a.STARTDATE, so a period bounds
                    // the stoppage's start date. ItemId filters on the indent detail's j.ItemId,
                    // not on the production detail's g.ITEMID.
                    string[,] mQueryAttribute =
                    {
                        { "PeriodFromDate" ,                 "a.STARTDATE"},
                        { "PeriodToDate" ,                 "a.STARTDATE"},
                        { "Allocation",                 " g.ALLOCATIONID"},
                        { "EmployeeId",                 "b.EMPLOYEEID"},
                        { "MachineId",                 "b.MACHINEID"},
                        { "ResourceId" ,                 "b.RESOURCEID"},
                        { "WorkCenterId" ,                 "i.workcenterid"},
                        { "ResourceTypeId" ,                 "b.RESOURCETYPEID"},
                        { "ReasonId" ,                 "a.STOPPAGEREASONID"},
                        { "ReasonTypeId" ,                 "f.REASONTYPEID"},
                        { "IndentId" ,                 "k.INDENTID"},
                        { "ProductionId" ,                 "i.PRODUCTIONID"},
                        { "OUId" ,                 "i.ouid"},
                        { "ItemId",                 "j.ItemId"},
                        { "IndentId" ,                 "k.INDENTID"},


                    };
                    sql = mICommonFunctionDAL.ApplyCriteria(sql, mQueryAttribute, CriteriaDTO, LoginDTO);                  
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                mICommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Maps only fields whose columns use the a, f, g and i aliases, which every stoppage query
        /// here declares, so it can narrow the type 1 and type 2 queries that lack the b, j and k
        /// tables. Employee, machine, resource, indent, production and item filters are not mapped
        /// here, so those request fields have no mapping in the summaries.
        /// </summary>
        public string StoppageSummaryCriteria(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL mICommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The dates bound a.STARTDATE as in StoppageRegisterCriteria, so the summaries
                    // and the register filter a period in the same way.
                    string[,] mQueryAttribute =
                    {                         
                        // field name                 // sql column name                       
                        { "PeriodFromDate" ,                 "a.STARTDATE"},
                        { "PeriodToDate" ,                 "a.STARTDATE"},
                        { "Allocation",                 " g.ALLOCATIONID"},
                        { "ReasonId" ,                 "a.STOPPAGEREASONID"},
                        { "ReasonTypeId" ,                 "f.REASONTYPEID"},
                        { "WorkCenterId" ,                 "i.workcenterid"},
                        { "OUId" ,                 "i.ouid"},

                    };
                    sql = mICommonFunctionDAL.ApplyCriteria(sql, mQueryAttribute, CriteriaDTO, LoginDTO);                   
                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                mICommonFunctionDAL = null;
            }
        }
    }

}

/*
 * Builds SQL text for production reports: efficiency, schedule variance and rejection. Each Apply
 * method pairs criteria field names with qualified column names and hands them to the framework's
 * ApplyCriteria, which returns the caller's query with the criteria applied. When the criteria
 * object is null, these methods return the query unchanged. GetRejectionReport builds a complete
 * rejection query in this order: it reads the period dates from the first criteria section, picks
 * a select list and a base query from Type, SubType and Count, and substitutes the named
 * parameters. It then applies the request criteria followed by the user's stored criteria, and
 * appends the nonzero filter, GROUP BY and ORDER BY. Finally it either fetches the rows or returns
 * a single record count.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Production;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using System.Windows.Forms;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Linq;



namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        #region Efficiency Report 

        /// <summary>
        /// Maps criteria onto columns under the aliases ind, inddtl and rt, so the query passed in
        /// must already use those aliases in its FROM clause. Both PeriodFromDate and PeriodToDate
        /// point at ind.indentdate, so the date range is taken against the indent date.
        /// </summary>
        public string ApplyEfficiencyReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // A new helper is created on every call and the reference is cleared in the finally
            // block, so nothing is shared between calls.
            ICommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row holds a criteria field name and the column it filters. The column
                    // text is placed into the SQL as written, so a misspelled alias only fails
                    // when the database runs the query.
                    string[,] CriteriaFields = new string[,]
                    {
                        { "IndentId", "ind.indentid" },
                        { "ItemId", "inddtl.itemid" },
                        { "SKUId", "inddtl.skuid"},
                        { "ProcessId", "ind.processid" },
                        { "WorkCenterId", "ind.workcenterid" },
                        { "ResourceTypeId", "rt.resourcetypeid" },
                        { "OUId", "ind.OUID" },
                        { "PeriodFromDate", "ind.indentdate" },
                        { "PeriodToDate","ind.indentdate" },
                        { "ResourceTypeNature", "rt.RESOURCENATURE" }

                    };
                    // ApplyCriteria returns new SQL text rather than changing the argument, so the
                    // result must be assigned back to Sql.
                    Sql = objCommonFunctionDAL.ApplyCriteria(Sql, CriteriaFields, CriteriaDTO, LoginDTO);
                }

                // If CriteriaDTO was null, this returns the input text as it was passed in.
                return Sql;
            }
            catch (System.Exception objException)
            {
                throw (objException);
            }
            finally
            {
                objCommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Uses the same mapping as ApplyEfficiencyReport, minus OUId and the two period dates.
        /// Criteria with those names therefore have no column here and are not applied by this
        /// method.
        /// </summary>
        public string ApplyEfficiencyProductionBasedReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Created per call and released in finally, as in the other Apply methods.
            ICommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] CriteriaFields = new string[,]
                    {
                        { "IndentId", "ind.indentid" },
                        { "ItemId", "inddtl.itemid" },
                        { "SKUId", "inddtl.skuid"},
                        { "ProcessId", "ind.processid" },
                        { "WorkCenterId", "ind.workcenterid" },
                        { "ResourceTypeId", "rt.resourcetypeid" },
                        { "ResourceTypeNature", "rt.RESOURCENATURE" }

                    };
                    // The result must be reassigned because ApplyCriteria returns the modified
                    // text.
                    Sql = objCommonFunctionDAL.ApplyCriteria(Sql, CriteriaFields, CriteriaDTO, LoginDTO);
                }

                return Sql;
            }
            catch (System.Exception objException)
            {
                throw (objException);
            }
            finally
            {
                objCommonFunctionDAL = null;
            }
        }

        #endregion

        #region Schedule Variance Report 

        /// <summary>
        /// Filters on indent, item, SKU, process, work center, resource type and the indent-date
        /// period. Unlike the efficiency mappings, it has no OUId or ResourceTypeNature entry.
        /// </summary>
        public string ApplyScheduleVariance(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // PeriodFromDate and PeriodToDate both resolve to ind.indentdate, so either
                    // bound of the period is taken against the indent date.
                    string[,] CriteriaFields = new string[,]
                    {
                        { "IndentId", "ind.indentid" },
                        { "ItemId", "inddtl.itemid" },
                        { "SKUId", "inddtl.skuid"},
                        { "ProcessId", "ind.processid" },
                        { "WorkCenterId", "ind.workcenterid" },
                        { "ResourceTypeId", "rt.resourcetypeid" },
                        { "PeriodFromDate", "ind.indentdate" },
                        { "PeriodToDate","ind.indentdate" }
                    };
                    Sql = objCommonFunctionDAL.ApplyCriteria(Sql, CriteriaFields, CriteriaDTO, LoginDTO);
                }

                return Sql;
            }
            catch (System.Exception objException)
            {
                throw (objException);
            }
            finally
            {
                objCommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Same as ApplyScheduleVariance without the period dates, so the query is filtered only by
        /// the identifier fields listed below.
        /// </summary>
        public string ApplyScheduleVarianceProductionBased(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // There are no date or OUId entries here, so the caller is responsible for any
                    // period restriction.
                    string[,] CriteriaFields = new string[,]
                    {
                        { "IndentId", "ind.indentid" },
                        { "ItemId", "inddtl.itemid" },
                        { "SKUId", "inddtl.skuid"},
                        { "ProcessId", "ind.processid" },
                        { "WorkCenterId", "ind.workcenterid" },
                        { "ResourceTypeId", "rt.resourcetypeid" }
                    };
                    Sql = objCommonFunctionDAL.ApplyCriteria(Sql, CriteriaFields, CriteriaDTO, LoginDTO);
                }

                return Sql;
            }
            catch (System.Exception objException)
            {
                throw (objException);
            }
            finally
            {
                objCommonFunctionDAL = null;
            }
        }

        #endregion
        /************************************efficiency Summary Report*******************/

        public string ApplyEfficiencySummaryReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Applies the efficiency-report mapping without ResourceTypeNature, keeping the OUId
            // and indent-date period filters. The query passed in must use the ind, inddtl and rt
            // aliases.
            ICommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] CriteriaFields = new string[,]
                    {
                        { "IndentId", "ind.indentid" },
                        { "ItemId", "inddtl.itemid" },
                        { "SKUId", "inddtl.skuid"},
                        { "ProcessId", "ind.processid" },
                        { "WorkCenterId", "ind.workcenterid" },
                        { "ResourceTypeId", "rt.resourcetypeid" },
                        { "OUId", "ind.OUID" },
                        { "PeriodFromDate", "ind.indentdate" },
                        { "PeriodToDate","ind.indentdate" }

                    };
                    // The returned SQL replaces the input and carries whatever conditions
                    // ApplyCriteria produced.
                    Sql = objCommonFunctionDAL.ApplyCriteria(Sql, CriteriaFields, CriteriaDTO, LoginDTO);
                }

                return Sql;
            }
            catch (System.Exception objException)
            {
                throw (objException);
            }
            finally
            {
                objCommonFunctionDAL = null;
            }
        }

        #region Rejection Report 
        /// <summary>
        /// Type chooses the grouping dimension and SubType chooses the layout: 0 gives summary
        /// rows, 1 gives rows per subperiod, and any other value gives rows per category, item and
        /// SKU. With Count true, it runs a count(*) query and returns a one-element list whose
        /// NumberOfRecords holds the total. Otherwise it returns the aggregated rows, passing
        /// FirstNumber and MaxResult to the executor.
        /// </summary>
        public List<RejectionReportDTO> GetRejectionReport(int Type, int SubType, int FirstNumber, int MaxResult,
            CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // The generic DAL runs the finished SQL, and the common-function DAL builds and
            // transforms the text. Both are cleared in finally.
            IGenericFrameDAL objGenericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                // FromDate and ToDate remain empty strings unless a matching criterion is found.
                // The checks below depend on that to detect a missing date.
                string Sql = "";
                string Fields = "";
                string FromDate="";
                string ToDate="";

                // Unlike the Apply helpers, which accept null, this method requires criteria
                // because the period dates are mandatory.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0077);
                }
                // Only the first section is scanned, so SectionCriteriaList must contain at least
                // one section. Field names are compared in lower case, and if a name appears more
                // than once the last value wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // The field value is parsed as a 64-bit epoch number, converted to a date
                        // by FromEpoch and formatted as a four-digit year, month and day separated
                        // by slashes. Text that is not numeric makes Convert.ToInt64 throw.
                        FromDate = objCommonFunctionDAL.FromEpoch(System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        ToDate = objCommonFunctionDAL.FromEpoch(System.Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                    }
                }


                // Both dates must be present. A missing start date and a missing end date raise
                // different messages.
                if (FromDate == "")
                {
                    throw new NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0132);
                }
                if (ToDate == "")
                {
                    throw new NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0133);
                }

                // For the summary layout, Type picks the Id, Code and Name columns: 0 item, 1 SKU,
                // 2 process, 3 work center, 4 employee in charge, and 9 a literal Total row. Any
                // other Type leaves Fields empty.
                if (SubType == 0)
                {
                    if (Type == 0)
                    {
                        Fields = "b.ITEMID as Id,c.ITEMcode as Code,c.ITEMname as Name\r\n";
                    }
                    if (Type == 1)
                    {
                        Fields = "b.SKUID as Id,d.SKUcode as Code,d.SKUname as Name\r\n";
                    }
                    if (Type == 2)
                    {
                        Fields = "h.processid as Id,f.processcode as Code,f.processname as Name\r\n";
                    }
                    if (Type == 3)
                    {
                        Fields = "a.workcenterid as Id,i.workcentercode as Code,i.workcentername as Name\r\n";
                    }
                    if (Type == 4)
                    {
                        Fields = "a.inchargeid as Id,j.employeecode as Code,j.employeename as Name\r\n";
                    }
                    if (Type == 9)
                    {
                        Fields = "-1 as Id,'Total' as Code,'Total' as Name\r\n";
                    }
                }
                // The periodic layout puts the subperiod name and start date from alias q in front
                // of the same dimension columns. Type 10 selects only the subperiod columns. Type
                // 11 adds indent and production numbers and dates to the item columns.
                if (SubType == 1)
                {
                    if (Type == 0)
                    {
                        Fields = "q.subperiodname as SubPeriodName,q.subperiodfromdate as SubPeriodFromDate,b.ITEMID as Id,c.ITEMcode as Code,c.ITEMname as Name\r\n";
                    }
                    if (Type == 1)
                    {
                        Fields = "q.subperiodname as SubPeriodName,q.subperiodfromdate as SubPeriodFromDate,b.SKUID as Id,d.SKUcode as Code,d.SKUname as Name\r\n";
                    }
                    if (Type == 2)
                    {
                        Fields = "q.subperiodname as SubPeriodName,q.subperiodfromdate as SubPeriodFromDate,h.processid as Id,f.processcode as Code,f.processname as Name\r\n";
                    }
                    if (Type == 3)
                    {
                        Fields = "q.subperiodname as SubPeriodName,q.subperiodfromdate as SubPeriodFromDate,a.workcenterid as Id,i.workcentercode as Code,i.workcentername as Name\r\n";
                    }
                    if (Type == 4)
                    {
                        Fields = "q.subperiodname as SubPeriodName,q.subperiodfromdate as SubPeriodFromDate,a.inchargeid as Id,j.employeecode as Code,j.employeename as Name\r\n";
                    }

                    if (Type == 9)
                    {
                        Fields = "q.subperiodname as SubPeriodName,q.subperiodfromdate as SubPeriodFromDate,-1 as Id,'Total' as Code,'Total' as Name\r\n";
                    }
                    if (Type == 10)
                    {
                        Fields = "q.subperiodname as SubPeriodName,q.subperiodfromdate as SubPeriodFromDate\r\n";
                    }
                    if (Type == 11)
                    {
                        Fields = "q.subperiodname as SubPeriodName,q.subperiodfromdate as SubPeriodFromDate,b.ITEMID as Id,c.ITEMcode as Code,c.ITEMname as Name,h.INDENTNUMBER as IndentNumber,h.INDENTDATE  as IndentDate,a.PRODUCTIONNUMBER as ProductionNumber,a.PRODUCTIONDATE as ProductionDate\r\n";
                    }
                }
                else
                {
                    // This else belongs to the SubType == 1 test, so it runs for every other
                    // SubType. Only Type 12 sets Fields here, selecting the item category columns
                    // from alias cat.
                    if (Type == 12)
                    {
                        Fields = "c.CATEGORYID as CategoryId,cat.ITEMCATEGORYCODE as ItemCategoryCode,cat.ITEMCATEGORYNAME as ItemCategoryName\r\n";
                    }
                }

                // Count false selects the aggregating query. Otherwise a count(*) query with the
                // same FROM and WHERE clauses is used, so the count covers the same filtered
                // detail rows.
                if (!Count)
                {
                    if (SubType == 0)
                    {
                        // Produced sums production quantity where a.TYPE is 0, and ReProcessed
                        // sums it where a.TYPE is 1. The value columns multiply quantity by cost
                        // on each detail row before summing. For example, rows with 10 at cost 2
                        // and 5 at cost 4 give 40. The where 1=1 lets every later condition begin
                        // with "and".
                        Sql = "select\r\n:fields,\r\nsum(case when a.TYPE =0 then  ISNULL( b.PRODUCTIONQUANTITY,0) else 0  END) as Produced , \r\nsum(case when a.TYPE =1 then  ISNULL( b.PRODUCTIONQUANTITY ,0) else 0 END) as ReProcessed ,  \r\nsum(b.GOODQUANTITY) as Accepeted,\r\nsum(b.REWORKQUANTITY) as Rework,\r\nSum(b.REJECTEDQUANTITY) as Rejected,\r\n Sum(b.otherQUANTITY) as Others,\r\n sum(b.PRODUCTIONQUANTITY *b.PROCESSCOST)as ProcessValue,\r\n sum(b.MATERIALCOST *b.PRODUCTIONQUANTITY)as MaterialValue,\r\n sum(b.REJECTEDQUANTITY *b.PROCESSCOST)as RejectionProcessValue,\r\n sum(b.MATERIALCOST *b.REJECTEDQUANTITY)as RejectionMaterialValue\r\n from\r\n   TPRODUCTION a,\r\n   TPRODUCTIONDETAIL b,\r\n   MITEM c,\r\n   MSKU d,\r\n   TINDENTDETAIL e, \r\n   MPROCESS f,\r\n   MUOM g ,  \r\n   TINDENT h,\r\n   MWORKCENTER I,\r\n   memployee j\r\nwhere 1=1\r\n    and a.PRODUCTIONID =b.PRODUCTIONID \r\n    and b.ITEMID =c.ITEMID \r\n    and b.SKUID =d.SKUID \r\n    and e.INDENTDETAILID =b.INDENTDETAILID  \r\n    and e.INDENTID =h.INDENTID \r\n    and h.PROCESSID =f.PROCESSID\r\n    and b.UOMID =g.UOMID \r\n    and j.EMPLOYEEID = a.inchargeid\r\n    and A.Workcenterid=I.WorkcenterId\r\n";
                    }
                    else if (SubType == 1)
                    {
                        // Adds the period tables P and Q. A production is kept only when its
                        // production date falls inside both the period range and the subperiod
                        // range, which assigns it to a subperiod.
                        Sql = "select\r\n:fields,\r\nsum(case when a.TYPE =0 then  ISNULL( b.PRODUCTIONQUANTITY,0) else 0  END) as Produced , \r\nsum(case when a.TYPE =1 then  ISNULL( b.PRODUCTIONQUANTITY ,0) else 0 END) as ReProcessed ,  \r\nsum(b.GOODQUANTITY) as Accepeted,\r\nsum(b.REWORKQUANTITY) as Rework,\r\nSum(b.REJECTEDQUANTITY) as Rejected,\r\n Sum(b.otherQUANTITY) as Others,\r\n sum(b.PRODUCTIONQUANTITY *b.PROCESSCOST)as ProcessValue,\r\n sum(b.MATERIALCOST *b.PRODUCTIONQUANTITY)as MaterialValue,\r\n sum(b.REJECTEDQUANTITY *b.PROCESSCOST)as RejectionProcessValue,\r\n sum(b.MATERIALCOST *b.REJECTEDQUANTITY)as RejectionMaterialValue\r\n from\r\n   TPRODUCTION a,\r\n   TPRODUCTIONDETAIL b,\r\n   MITEM c,\r\n   MSKU d,\r\n   TINDENTDETAIL e, \r\n   MPROCESS f,\r\n   MUOM g ,  \r\n   TINDENT h,\r\n   MWORKCENTER I,\r\n   memployee j,\r\n   mgbperiod P,\r\n  mgbperioddetail Q   \r\nwhere 1=1\r\n    and a.PRODUCTIONID =b.PRODUCTIONID \r\n    and b.ITEMID =c.ITEMID \r\n    and b.SKUID =d.SKUID \r\n    and e.INDENTDETAILID =b.INDENTDETAILID  \r\n    and e.INDENTID =h.INDENTID \r\n    and h.PROCESSID =f.PROCESSID\r\n    and b.UOMID =g.UOMID \r\n    and j.EMPLOYEEID = a.inchargeid\r\n    and A.Workcenterid=I.WorkcenterId\r\n   and p.gbperiodfromdate <=a.productiondate\r\n   and p.gbperiodtodate >=a.productiondate\r\n   and p.gbperiodid=q.gbperiodid\r\n   and q.subperiodfromdate <=a.productiondate\r\n   and q.subperiodtodate >=a.productiondate\r\n";
                    }
                    else
                    {
                        // After the :fields columns, this layout always selects item and SKU
                        // columns, and it joins MITEMCATEGORY through c.CATEGORYID. With Type 12,
                        // the category columns come first.
                        Sql = "select\r\n:fields,\r\nb.ITEMID as Id,\r\nc.ITEMCODE as Code,\r\nc.ITEMNAME as Name,\r\nb.SKUID as SKUId,\r\nd.SKUCODE as SKUCode,\r\nd.SKUNAME as SKUName, \r\nsum(case when a.TYPE =0 then  ISNULL( b.PRODUCTIONQUANTITY,0) else 0  END) as Produced , \r\nsum(case when a.TYPE =1 then  ISNULL( b.PRODUCTIONQUANTITY ,0) else 0 END) as ReProcessed ,  \r\nsum(b.GOODQUANTITY) as Accepeted,\r\nsum(b.REWORKQUANTITY) as Rework,\r\nSum(b.REJECTEDQUANTITY) as Rejected,\r\n Sum(b.otherQUANTITY) as Others,\r\n sum(b.PRODUCTIONQUANTITY *b.PROCESSCOST)as ProcessValue,\r\n sum(b.MATERIALCOST *b.PRODUCTIONQUANTITY)as MaterialValue,\r\n sum(b.REJECTEDQUANTITY *b.PROCESSCOST)as RejectionProcessValue,\r\n sum(b.MATERIALCOST *b.REJECTEDQUANTITY)as RejectionMaterialValue\r\n from\r\n   TPRODUCTION a,\r\n   TPRODUCTIONDETAIL b,\r\n   MITEM c,\r\n   MSKU d,\r\n   TINDENTDETAIL e, \r\n   MPROCESS f,\r\n   MUOM g ,  \r\n   TINDENT h,\r\n   MWORKCENTER I,\r\n   memployee j,\r\n   MITEMCATEGORY cat\r\nwhere 1=1\r\n    and a.PRODUCTIONID =b.PRODUCTIONID \r\n    and b.ITEMID =c.ITEMID \r\n    and b.SKUID =d.SKUID \r\n    and e.INDENTDETAILID =b.INDENTDETAILID  \r\n    and e.INDENTID =h.INDENTID \r\n    and h.PROCESSID =f.PROCESSID\r\n    and b.UOMID =g.UOMID \r\n    and j.EMPLOYEEID = a.inchargeid\r\n    and A.Workcenterid=I.WorkcenterId\r\n    and c.CATEGORYID=cat.ITEMCATEGORYID\r\n";
                    }
                }
                else
                {
                    // Has no :fields placeholder, so the substitution below leaves this text as it
                    // is apart from any other named parameters.
                    if (SubType == 0)
                    {
                        Sql = "select\r\ncount(*)\r\n from\r\n   TPRODUCTION a,\r\n   TPRODUCTIONDETAIL b,\r\n   MITEM c,\r\n   MSKU d,\r\n   TINDENTDETAIL e, \r\n   MPROCESS f,\r\n   MUOM g ,  \r\n   TINDENT h,\r\n   MWORKCENTER I,\r\n   memployee j\r\nwhere 1=1\r\n    and a.PRODUCTIONID =b.PRODUCTIONID \r\n    and b.ITEMID =c.ITEMID \r\n    and b.SKUID =d.SKUID \r\n    and e.INDENTDETAILID =b.INDENTDETAILID  \r\n    and e.INDENTID =h.INDENTID \r\n    and h.PROCESSID =f.PROCESSID\r\n    and b.UOMID =g.UOMID \r\n    and j.EMPLOYEEID = a.inchargeid\r\n    and A.Workcenterid=I.WorkcenterId\r\n";
                    }
                    else if (SubType == 1)
                    {
                        // Repeats the period and subperiod joins of the periodic select, so the
                        // count covers the same rows.
                        Sql = "select\r\ncount(*)\r\n from\r\n   TPRODUCTION a,\r\n   TPRODUCTIONDETAIL b,\r\n   MITEM c,\r\n   MSKU d,\r\n   TINDENTDETAIL e, \r\n   MPROCESS f,\r\n   MUOM g ,  \r\n   TINDENT h,\r\n   MWORKCENTER I,\r\n   memployee j,\r\n   mgbperiod P,\r\n  mgbperioddetail Q   \r\nwhere 1=1\r\n    and a.PRODUCTIONID =b.PRODUCTIONID \r\n    and b.ITEMID =c.ITEMID \r\n    and b.SKUID =d.SKUID \r\n    and e.INDENTDETAILID =b.INDENTDETAILID  \r\n    and e.INDENTID =h.INDENTID \r\n    and h.PROCESSID =f.PROCESSID\r\n    and b.UOMID =g.UOMID \r\n    and j.EMPLOYEEID = a.inchargeid\r\n    and A.Workcenterid=I.WorkcenterId\r\n   and p.gbperiodfromdate <=a.productiondate\r\n   and p.gbperiodtodate >=a.productiondate\r\n   and p.gbperiodid=q.gbperiodid\r\n   and q.subperiodfromdate <=a.productiondate\r\n   and q.subperiodtodate >=a.productiondate\r\n";

                    }
                    else
                    {
                        // Keeps the category join so the count matches the rows of the category
                        // layout.
                        Sql = "select\r\ncount(*)\r\n from\r\n   TPRODUCTION a,\r\n   TPRODUCTIONDETAIL b,\r\n   MITEM c,\r\n   MSKU d,\r\n   TINDENTDETAIL e, \r\n   MPROCESS f,\r\n   MUOM g ,  \r\n   TINDENT h,\r\n   MWORKCENTER I,\r\n   memployee j,\r\n   MITEMCATEGORY cat\r\nwhere 1=1\r\n    and a.PRODUCTIONID =b.PRODUCTIONID \r\n    and b.ITEMID =c.ITEMID \r\n    and b.SKUID =d.SKUID \r\n    and e.INDENTDETAILID =b.INDENTDETAILID  \r\n    and e.INDENTID =h.INDENTID \r\n    and h.PROCESSID =f.PROCESSID\r\n    and b.UOMID =g.UOMID \r\n    and j.EMPLOYEEID = a.inchargeid\r\n    and A.Workcenterid=I.WorkcenterId\r\n    and c.CATEGORYID=cat.ITEMCATEGORYID\r\n";
                    }
                }
                // Names and values correspond by position. Of these three, only :fields appears in
                // the query texts above.
                string[] ParameterName = { "periodfromdate", "periodtodate", "fields" };
                object[] Value = { FromDate, ToDate, Fields };

                // Fields must be substituted before criteria are applied, because the appended
                // conditions follow the select list and the WHERE clause in the text.
                Sql = objCommonFunctionDAL.ChangedByNamedParam(Sql, ParameterName, Value);

                // The summary mapping is applied twice: first with the request criteria, then with
                // the criteria stored on LoginDTO. Each call can add its own conditions to the
                // WHERE clause.
                if (SubType == 0 || SubType == 2)
                {
                    Sql = ApplyRejectionSummaryReport(Sql, CriteriaDTO, LoginDTO);       //Criteria DTO
                    Sql = ApplyRejectionSummaryReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);  //User Memory
                }
                // The periodic mapping also covers PeriodType on alias P. That table is joined
                // only in the SubType 1 queries.
                if (SubType == 1)
                {
                    Sql = ApplyRejectionPeriodicReport(Sql, CriteriaDTO, LoginDTO);     //Criteria DTO
                    Sql = ApplyRejectionPeriodicReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);     //User Memory
                }
                // Summary and periodic reports keep only detail rows whose rejected or rework
                // quantity is nonzero. The category layout keeps all rows. This must be appended
                // before GROUP BY.
                if (SubType != 2)
                {
                    Sql = Sql + "and ((b.REJECTEDQUANTITY) <>0 or (b.REworkQUANTITY) <>0)   \r\n";
                }


                // Each GROUP BY lists the same non-aggregate columns that the matching Fields
                // string selected, so a change to one must be made to the other. Type 9 appends no
                // GROUP BY: its select has only literals and aggregates, which yields a single
                // total row.
                if (SubType == 0)
                {
                    if (Type == 0)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "b.ITEMID,c.ITEMcode,c.ITEMname\r\n";
                    }
                    if (Type == 1)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "b.SKUID,d.SKUcode,d.SKUname\r\n";
                    }
                    if (Type == 2)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "h.processid,f.processcode,f.processname\r\n";
                    }
                    if (Type == 3)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "a.workcenterid,i.workcentercode,i.workcentername\r\n";
                    }
                    if (Type == 4)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "a.inchargeid,j.employeecode,j.employeename\r\n";
                    }
                    if (Type == 5)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "-1,Total,Total\r\n";
                    }
                }
                // The periodic groupings add the subperiod name and start date. Types 9 and 10
                // group by the subperiod alone, giving one row per subperiod.
                if (SubType == 1)
                {
                    if (Type == 0)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "b.ITEMID,c.ITEMcode,c.ITEMname,q.subperiodname,q.subperiodfromdate\r\n";
                    }
                    if (Type == 1)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "b.SKUID,d.SKUcode,d.SKUname,q.subperiodname,q.subperiodfromdate\r\n";
                    }
                    if (Type == 2)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "h.processid,f.processcode,f.processname,q.subperiodname,q.subperiodfromdate\r\n";
                    }
                    if (Type == 3)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "a.workcenterid,i.workcentercode,i.workcentername,q.subperiodname,q.subperiodfromdate\r\n";
                    }
                    if (Type == 4)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "a.inchargeid,j.employeecode,j.employeename,q.subperiodname,q.subperiodfromdate\r\n";
                    }
                    if (Type == 9)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "q.subperiodname,q.subperiodfromdate\r\n";
                    }
                    if (Type == 10)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "q.subperiodname,q.subperiodfromdate\r\n";
                    }

                    // Type 11 groups down to single production and indent records within each item
                    // and subperiod, matching its wider select list.
                    if (Type == 11)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "b.ITEMID,c.ITEMcode,c.ITEMname,q.subperiodname,q.subperiodfromdate,a.PRODUCTIONDATE,a.PRODUCTIONNUMBER,h.INDENTNUMBER,h.indentdate\r\n";

                    }

                }
                else
                {
                    // For layouts other than periodic, Type 12 groups by category and by the item
                    // and SKU columns that the category query always selects.
                    if (Type == 12)
                    {
                        Sql = Sql + " group by  \r\n";
                        Sql = Sql + "c.CATEGORYID,cat.ITEMCATEGORYCODE,cat.ITEMCATEGORYNAME,b.ITEMID ,c.ITEMCODE ,c.ITEMNAME ,b.SKUID ,d.SKUCODE ,d.SKUNAME\r\n";
                    }
                }
                // Only the periodic layout is ordered, by subperiod start date, so subperiods come
                // back in date order. This must come after GROUP BY.
                if (SubType == 1)
                {
                    Sql = Sql + "order by q.subperiodfromdate  \r\n";
                }
                if (!Count)

                {
                    // Column aliases such as Produced, Rejected and RejectionMaterialValue carry
                    // the values into the returned RejectionReportDTO rows.
                    return objGenericDAL.ExceuteSelectQuery<RejectionReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    // In count mode, the caller receives one DTO whose NumberOfRecords holds the
                    // total; its other members are left at their defaults.
                    List<RejectionReportDTO> lstRejectionIndentReportDTO = new List<RejectionReportDTO>();
                    RejectionReportDTO ObjRejectionIndentReportDTO = new RejectionReportDTO();
                    int Count1 = objGenericDAL.TotalCountSql(Sql, LoginDTO, true);
                    ObjRejectionIndentReportDTO.NumberOfRecords = Count1;
                    lstRejectionIndentReportDTO.Add(ObjRejectionIndentReportDTO);
                    return lstRejectionIndentReportDTO;
                }

            }
            catch (System.Exception objException)
            {
                throw (objException);
            }
            finally
            {
                // The references are cleared whether the method returns or throws.
                objGenericDAL = null;
                objCommonFunctionDAL = null;
            }
        }

        /// <summary>
        /// Maps criteria onto the aliases used in the rejection queries (a, b, e, f), so the query
        /// passed in must use those aliases. Both period dates filter on a.PRODUCTIONDATE, unlike
        /// the efficiency mappings, which use the indent date.
        /// </summary>
        public string ApplyRejectionSummaryReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // EmployeeId filters on the production's in-charge column, which is the same
                    // column Type 4 groups by.
                    string[,] CriteriaFields = new string[,]
                    {
                        { "IndentId", "e.INDENTID" },
                        { "ItemId", "b.ITEMID" },
                        { "SKUId", "b.SKUID" },
                        { "ProcessId", "f.PROCESSID" },
                        { "WorkCenterId", "A.Workcenterid" },
                        { "EmployeeId", "a.inchargeid" },
                        { "OUId", "a.OUID" },
                        { "PeriodFromDate", "a.PRODUCTIONDATE" },
                        { "PeriodToDate", "a.PRODUCTIONDATE" }

                    };
                    // GetRejectionReport calls this twice in a row, so conditions from both calls
                    // are combined in the final text.
                    Sql = objCommonFunctionDAL.ApplyCriteria(Sql, CriteriaFields, CriteriaDTO, LoginDTO);
                }

                return Sql;
            }
            catch (System.Exception objException)
            {
                throw (objException);
            }
            finally
            {
                objCommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Same mapping as ApplyRejectionSummaryReport plus PeriodType on alias P. It is valid only
        /// for queries that join mgbperiod as P, which is the periodic layout.
        /// </summary>
        public string ApplyRejectionPeriodicReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] CriteriaFields = new string[,]
                    {
                        { "IndentId", "e.INDENTID" },
                        { "ItemId", "b.ITEMID" },
                        { "SKUId", "b.SKUID" },
                        { "ProcessId", "f.PROCESSID" },
                        { "WorkCenterId", "A.Workcenterid" },
                        { "EmployeeId", "a.inchargeid" },
                        { "OUId", "a.OUID" },
                        { "PeriodFromDate", "a.PRODUCTIONDATE" },
                        { "PeriodToDate","a.PRODUCTIONDATE" },
                        { "PeriodType","P.PeriodType" }

                    };
                    // The reassigned text carries the period-type condition, when present,
                    // together with the other criteria.
                    Sql = objCommonFunctionDAL.ApplyCriteria(Sql, CriteriaFields, CriteriaDTO, LoginDTO);
                }

                return Sql;
            }
            catch (System.Exception objException)
            {
                throw (objException);
            }
            finally
            {
                objCommonFunctionDAL = null;
            }
        }
        #endregion

    }

}

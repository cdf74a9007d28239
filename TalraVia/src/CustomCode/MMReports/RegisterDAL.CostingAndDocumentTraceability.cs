/*
 * Builds raw SQL text for two material-management reports and runs it through the lazy-loading
 * NHibernate DAL. GETCostingWithMMRegisterReport appends two statements to a pooled StringBuilder.
 * The first is a SELECT INTO #temp; the second is a DISTINCT select that follows each document's
 * detail lines to their costing records and then through two further levels of linked documents.
 * Request and user criteria are added through ApplyCostingWithMMStatusRegister before the text is
 * ordered and run with paging. GetDocumentTraceability runs a first batch that walks allocation
 * links forward and backward from one document header into #tracetemp, then runs a second select
 * over #tracetemp, filtered by ApplyDocumentTraceabiliaty, on the same DAL instance. In both
 * methods, passing Count as true skips the database and returns one placeholder row whose
 * NumberOfRecords is 0.
 */
using System;
using System.Text;
using System.Collections.Generic;

using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.StringPoolClass;
using Evrenia.FrameworkDAL.CustomCode;

using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;

using TalraVia.CustomCode.MMReports;
using TalraVia.DTO.Costing;
using TalraVia.DTO.MMReports;
using Omu.ValueInjecter;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        /// <summary>
        /// Returns one page of the costing register, with FirstNumber and MaxResult handed straight
        /// to the select as paging values. LoginDTO must not be null, because both the DAL
        /// constructor and the user-criteria step read from it. With Count set to true, no SQL is
        /// built or run.
        /// </summary>
        public List<CostingWithMMRegisterStatusReport> GETCostingWithMMRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Declared outside the try block so that the finally block can clear it on every exit
            // path.
            IGenericLazyLoadingFrameDAL IGenericFrameDALDAL = null;
            ICommonFunctionFrameDAL ICommonFunction = new CommonFunctionFrameDAL();
            try
            {
               StringBuilder Sb = StringPool.Pool.Get();

               String RequestDateF = "";
               String RequestDateT = "";

               if (CriteriaDTO != null)
               {
                   for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                   {
                       for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                       {
                           if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "PeriodFromDate".ToLower())
                           {
                               RequestDateF = ICommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");
                           }

                           if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "PeriodToDate".ToLower())
                           {
                               RequestDateT = ICommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");
                           }
                           
                       }
                   }
               }

                // The DAL is created only after the criteria loop, so a FieldValue that
                // Convert.ToInt64 rejects throws before any DAL exists.
                IGenericFrameDALDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false,false);

                // All SQL text is assembled inside this branch; in the count path the builder is
                // never filled.
                if (Count == false)
                {
                    Sb = StringPool.Pool.Get();

                    Sb.Append(Environment.NewLine);

                    // In this FROM list the ANSI left joins bind to tmmdetail c, the table just
                    // before them, while d, mc and t are joined by the WHERE equalities. The chain
                    // runs from each detail line to its costing detail (matched on the detail id
                    // and a fixed object type), to the costing header, to the next-level head
                    // whose OBJECTID is that costing, to its pending allocation SQ, to the
                    // allocation SO whose PREALLOTEDALLOCATIONID equals SQ's ALLOTEDALLOCATIONID,
                    // and finally to SO's head f. Because the joins are outer joins, documents
                    // without costing still appear, with nulls in these columns.
                    Sb.Append(
                                          " select             \r\n" +
                                          "                d.DOCUMENTID as DocumentId\r\n" +
                                          "              into #temp\r\n" +
                                          "              from\r\n" +
                                          "              tmmhead d,\r\n" +
                                          "              tmmdetail c\r\n" +
                                          "              left outer join   TCOSTINGDETAIL b on(b.OBJECTID= c.DOCUMENTDETAILID and b.OBJECTTYPEID= -1899997854)\r\n" +
                                          "              left outer join tcosting a on(a.COSTINGID = b.COSTINGID)\r\n" +
                                          "              LEFT outer join TMMHEAD e on(b.COSTINGID= e.OBJECTID and e.OBJECTTYPEID= -1390135001)\r\n" +
                                          "              LEFT OUTER JOIN TPENDINGALLOCATION SQ ON(e.DOCUMENTID= SQ.OBJECTHEADERID and SQ.OBJECTHEADERTYPEID= -1899997952)\r\n" +
                                          "              LEFT OUTER JOIN TPENDINGALLOCATION SO ON(SQ.ALLOTEDALLOCATIONID= SO.PREALLOTEDALLOCATIONID and SO.OBJECTHEADERTYPEID= -1899997952)\r\n" +
                                          "              LEFT outer join TMMHEAD f on(SO.OBJECTHEADERID= f.DOCUMENTID)\r\n" +
                                          "              ,mallocation mc, MBIZTRANSACTIONTYPE t\r\n" +
                                          "              where 1=1\r\n" +
                                          "              and c.DOCUMENTID= d.DOCUMENTID\r\n" +
                                          "              and mc.allocationid= d.allocationid\r\n" +
                                          "              and t.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID\r\n");

                    // DISTINCT folds rows that repeat because a document has several detail lines
                    // pointing at the same costing. Each status CASE first turns a null status
                    // into 6, which falls to the else branch. For example, status 3 gives
                    // 'Amended', while a null status becomes 6 and gives ''. Convert style 23
                    // renders dates as yyyy-mm-dd, and ISNULL turns a missing date into ''. The
                    // second-level number and date come from SO, but its status and amendment
                    // number come from head f.
                    Sb.Append(
                                          " select\r\n" +
                                          "                distinct \r\n" +
                                          "                d.DOCUMENTID as DocumentId,\r\n" +
                                          "                mc.allocationname as AllocationName,\r\n" +
                                          "                ISNULL(d.DocumentNumber,'') as DocumentNumber,\r\n" +
                                          "                d.documentdate as DocumentDate,\r\n" +
                                          "                d.REFERENCENUMBER as ReferenceNumber,\r\n" +
                                          "                isnull(Replace(Convert(varchar(30),  d.REFERENCEDATE,23),'','-'),'') as ReferenceDate,\r\n" +
                                          "                CASE ISNULL(d.STATUS,6)\r\n" +
                                          "                    WHEN 0 THEN 'Pending'\r\n" +
                                          "                    WHEN 1 THEN 'Active'\r\n" +
                                          "                    WHEN 2 THEN 'Deleted'\r\n" +
                                          "                    WHEN 3 THEN 'Amended'\r\n" +
                                          "                    WHEN 4 THEN 'Inactive'\r\n" +
                                          "                    WHEN 5 THEN 'Archived'\r\n" +
                                          "                    else ''\r\n" +
                                          "                    END as  DocumentNumberStatus,  \r\n" +
                                          "               ISNULL(cast(d.AMENDMENTSLNO as varchar(20)),'') as  AmendmentSlno,\r\n" +
                                          "               a.COSTINGNUMBER as CostingNumber,\r\n" +
                                          "               isnull(Replace(Convert(varchar(30), a.COSTINGDATE,23),'','-'),'')  as CostingDate,\r\n" +
                                          "               a.VERSIONNUMBER as CostingVersion,\r\n" +
                                          "               a.BiztransactionTypeId as BiztransactionTypeId,\r\n" +
                                          "               a.PeriodId as PeriodId,\r\n" +
                                          "               ISNULL(e.DOCUMENTNUMBER,'') as NextLevelDocumentNumber,\r\n" +
                                          "               isnull(Replace(Convert(varchar(30), e.DocumentDate,23),'','-'),'') as NextLevelDocumentDate,\r\n" +
                                          "               CASE ISNULL(e.STATUS,6)\r\n" +
                                          "                    WHEN 0 THEN 'Pending'\r\n" +
                                          "                    WHEN 1 THEN 'Active'\r\n" +
                                          "                    WHEN 2 THEN 'Deleted'\r\n" +
                                          "                    WHEN 3 THEN 'Amended'\r\n" +
                                          "                    WHEN 4 THEN 'Inactive'\r\n" +
                                          "                    WHEN 5 THEN 'Archived'\r\n" +
                                          "               else '' END as NextDocNumberStatus,  \r\n" +
                                          "               ISNULL(cast(e.AMENDMENTSLNO as varchar(20)),'') as NextLevelSlno,\r\n" +
                                          "               ISNULL(SO.DOCUMENTNUMBER,'') as SecondLevelDocumentNumber,\r\n" +
                                          "               isnull(Replace(Convert(varchar(30),SO.DocumentDate,23),'','-'),'') as SecondLevelDocumentDate,\r\n" +
                                          "               CASE ISNULL(f.STATUS,6)\r\n" +
                                          "                    WHEN 0 THEN 'Pending'\r\n" +
                                          "                    WHEN 1 THEN 'Active'\r\n" +
                                          "                    WHEN 2 THEN 'Deleted'\r\n" +
                                          "                    WHEN 3 THEN 'Amended'\r\n" +
                                          "                    WHEN 4 THEN 'Inactive'\r\n" +
                                          "                    WHEN 5 THEN 'Archived'\r\n" +
                                          "                    else '' END as SecondLevelDocNumberStatus,  \r\n" +
                                          "              ISNULL(cast(f.AMENDMENTSLNO as varchar(20)),'') as SecondLevelSlno\r\n" +
                                          "              FROM #temp,\r\n" +
                                          "              tmmhead d,\r\n" +
                                          "              tmmdetail c\r\n" +
                                          "              left outer join   TCOSTINGDETAIL b on(b.OBJECTID= c.DOCUMENTDETAILID and b.OBJECTTYPEID= -1899997854)\r\n" +
                                          "              left outer join tcosting a on(a.COSTINGID = b.COSTINGID)\r\n" +
                                          "              LEFT outer join TMMHEAD e on(b.COSTINGID= e.OBJECTID and e.OBJECTTYPEID= -1390135001)\r\n" +
                                          "              LEFT OUTER JOIN TPENDINGALLOCATION SQ ON(e.DOCUMENTID= SQ.OBJECTHEADERID and SQ.OBJECTHEADERTYPEID= -1899997952)\r\n" +
                                          "              LEFT OUTER JOIN TPENDINGALLOCATION SO ON(SQ.ALLOTEDALLOCATIONID= SO.PREALLOTEDALLOCATIONID and SO.OBJECTHEADERTYPEID= -1899997952)\r\n" +
                                          "              LEFT outer join TMMHEAD f on(SO.OBJECTHEADERID= f.DOCUMENTID)\r\n" +
                                          "              ,mallocation mc, MBIZTRANSACTIONTYPE t\r\n" +
                                          "              where 1=1\r\n" +
                                          "              and c.DOCUMENTID= d.DOCUMENTID\r\n" +
                                          "              and mc.allocationid= d.allocationid\r\n" +
                                          "              and t.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID\r\n"
                                      );

                    // Criteria must be appended here, after the WHERE clause has been opened with
                    // 1=1 and before ORDER BY. Request criteria go first, then the login's own
                    // user criteria.
                    Sb = ApplyCostingWithMMStatusRegister(Sb, CriteriaDTO, LoginDTO);
                
                    // When UserCriteriaDTO is null, the helper returns the builder unchanged, so
                    // only the request criteria apply.
                    Sb = ApplyCostingWithMMStatusRegister(Sb, LoginDTO.UserCriteriaDTO, LoginDTO);

                 
                    Sb.Append(Environment.NewLine);

                    // The amendment number is sorted as varchar, so the comparison is textual:
                    // '10' sorts before '2'. Rows are grouped by allocation name, with the newest
                    // document first inside each group.
                    Sb.Append(" order BY mc.allocationname, d.DocumentDate desc,ISNULL(d.DocumentNumber,'') desc, ISNULL(cast(d.AMENDMENTSLNO as varchar(20)),'') ");


                }
                if (Count == false)
                {
                    // The trailing null is passed as the call's last argument; paging comes
                    // straight from the caller.
                    return IGenericFrameDALDAL.ExceuteSelectQuerySameSession<CostingWithMMRegisterStatusReport>(Sb.ToString(), LoginDTO, FirstNumber, MaxResult,null);
                }
                else
                {
                    // The count path performs no query, so NumberOfRecords is always 0 here.
                    List<CostingWithMMRegisterStatusReport> Lcv = new List<CostingWithMMRegisterStatusReport>();
                    CostingWithMMRegisterStatusReport objlafn = new CostingWithMMRegisterStatusReport();
                    int TotalRecords = 0; objlafn.NumberOfRecords = TotalRecords; Lcv.Add(objlafn); return Lcv;
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                IGenericFrameDALDAL = null;
            }
        }

        /// <summary>
        /// Translates a CriteriaDTO into WHERE conditions for the costing register query and
        /// returns the same builder. A null CriteriaDTO leaves the text untouched.
        /// </summary>
        public StringBuilder ApplyCostingWithMMStatusRegister(StringBuilder Sb, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    String[,] arr =
                    {
                    {"OUId" , "d.OUId"},
                    {"PeriodFromDate" , "d.DocumentDate"},
                    {"PeriodToDate" , "d.DocumentDate"},
                    {"FromDocumentNumber" , "d.DocumentNumber"},
                    {"ToDocumentNumber" , "d.DocumentNumber"},
                    {"BIZTransactionClassId" , "t.BIZTransactionClassId"},
                    {"BIZTransactionSubClassId" , "t.BIZTransactionSubClassId"},
                    {"BIZTransactionId" , "t.BIZTransactionId"},
                    {"AllocationId","d.AllocationId"},
                    {"DocumentId","d.DocumentId"}
                  };
                    Sb = ICommonFunction.ApplyCriteriaSb(Sb, arr, CriteriaDTO, LoginDTO);
                }
                return Sb;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunction = null;
            }
        }





        /// <summary>
        /// Traces the full chain of allocations linked to one document header, both before and
        /// after it, and returns every linked row with item, SKU and transaction-type names. This
        /// needs two round trips: the first builds #tracetemp, and the second reads it.
        /// </summary>
        public List<DocumentTraceabilityDTO> GetDocumentTraceability(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL IGenericFrameDALDAL = null;
            ICommonFunctionFrameDAL ICommonFunction = new CommonFunctionFrameDAL();
            try
            {
                StringBuilder Sb = StringPool.Pool.Get();

                // These defaults are substituted when the criteria carry no objectheadertypeid or
                // objectheaderid entry.
                String objectheadertypeid = "-1899997952";
                String objectheaderid = "-1";
                String replacefilter = "";
                String RequestDateF = "";
                String RequestDateT = "";

                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        // Field names are compared case-insensitively by lowering both sides. If a
                        // name occurs more than once, the last occurrence wins for the
                        // single-value variables.
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "objectheadertypeid".ToLower())
                            {
                                // ToSqlNumber reduces the value to digits or NULL before it is
                                // placed in the SQL text. For example, "-125" stays "-125", while
                                // "12a" becomes NULL. A NULL makes the CTE anchor equality false,
                                // so no rows are traced. The SQL variable is declared int, so a
                                // value outside the int range fails in the database with an
                                // arithmetic overflow.
                                objectheadertypeid = ToSqlNumber(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                replacefilter = replacefilter + " and   o.ObjectHeaderTypeId in(" + objectheadertypeid + ")";

                            }


                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "objectheaderid".ToLower())
                            {
                                objectheaderid = ToSqlNumber(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                replacefilter = replacefilter + " and   o.ObjectHeaderId in(" + objectheaderid + ")";

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "PeriodFromDate".ToLower())
                            {
                                // The date is formatted with the current culture's month
                                // abbreviation. It is later pasted inside quotes in the SQL, where
                                // it is compared as a date literal against documentdate.
                                RequestDateF = ICommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");
                            }

                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "PeriodToDate".ToLower())
                            {
                                RequestDateT = ICommonFunction.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("dd-MMM-yyyy");
                            }

                        }
                    }
                }
                // The same DAL instance serves both statements below, which the second statement
                // needs in order to see #tracetemp.
                IGenericFrameDALDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false,false);

                // The count path skips both statements entirely.
                if (Count == false)
                {
                    // The batch declares the start variables and fills them from the
                    // :objectheadertypeid and :objectheaderid placeholders. It then copies the
                    // VObjectAllocation rows whose allocationnature equals @nature (set to 1) into
                    // #VObjectAllocation, so the recursive CTEs read a local copy. Both temp
                    // tables are dropped first if they exist, which lets the batch run again on
                    // the same session.
                    Sb.Append(Environment.NewLine);
                    // PostCTE walks forward. Its anchor is the start header's rows at level 0, and
                    // each step adds rows whose allotedallocationid equals an allocation already
                    // found, at the previous level plus one. PreCTE walks backward: each step
                    // moves to the current row's own allotedallocationid at level minus one, and
                    // stops where that value is -1. For example, if start A was allotted from B,
                    // and X and then Y were allotted from A, the levels are B -1, A 0, X 1 and Y
                    // 2. SQL Server's default recursion limit of 100 applies to both CTEs.
                    Sb.Append("" +

                      "\r\n"+
												"---- Document Traceability\r\n"+
												" \r\n"+
												" Declare @objectheadertypeid int\r\n"+
												" declare @objectheaderid int\r\n"+
												" \r\n"+
												" declare @objectid int\r\n"+
												" declare @nature tinyint\r\n"+
												" set @nature =1\r\n"+
												" \r\n"+
												"-- P0\r\n"+
												"set @objectheadertypeid= :objectheadertypeid\r\n"+
										 "--set @objectheaderid= -1499941585\r\n" +
										 "--set @objectid=-1499941519\r\n"+
												 "\r\n" +
												 "--min\r\n"+
												"set @objectheaderid=:objectheaderid\r\n" +
												"\r\n" +
                        "-- insp\r\n" +
                        "--set @objectheadertypeid= -1899997952\r\n" +
                        "--set @objectheaderid= -1499941147\r\n" +
                        " \r\n" +
                        " \r\n" +
                          "----------------------------------------------------------------------------------------  \r\n" +
                         " \r\n" +
                         " \r\n" +
                                   " IF OBJECT_ID('tempdb..#VObjectAllocation') IS NOT NULL\r\n" +
                                   "    DROP TABLE #VObjectAllocation;\r\n" +
                                   " SELECT\r\n" +
                                   "*\r\n" +
                                   " INTO\r\n" +
                                   "#VObjectAllocation\r\n" +
                                   "FROM\r\n" +
                                   "    VObjectAllocation\r\n" +
                                   "WHERE  \r\n" +
                                   "     allocationnature = @nature;\r\n" +
                                   "  \r\n" +
                                   " \r\n" +
                          " IF OBJECT_ID('tempdb..#tracetemp') IS NOT NULL\r\n" +
                          "    DROP TABLE #tracetemp;" +
												"\r\n"+
												" \r\n"+
												"with PostCTE as (\r\n"+
												"SELECT              \r\n"+
												" 0 as DocumentLevel,\r\n"+
												" o.ALLOCATIONID ParentAllocationid,\r\n"+
												" o.ALLOCATIONId        \r\n"+
												"FROM            \r\n"+
												"  #VObjectAllocation o        \r\n"+
												" where\r\n" +
												"   1=1\r\n"+
												"and o.objectheadertypeid=@objectheadertypeid\r\n" +
												"and o.objectheaderid=@objectheaderid  \r\n" +
										 "--and o.objectid=@objectid  \r\n" +
												"union all\r\n" +
                        "-- Post doc\r\n" +
												"SELECT              \r\n"+
												" PostCTE.documentlevel+1 as DocumentLevel,\r\n"+
												" PostCTE.Allocationid ParentAllocationid,\r\n"+
												" o.ALLOCATIONID\r\n"+
												"FROM            \r\n"+
												"  #VObjectAllocation o ,\r\n" +
												"   PostCTE          \r\n" +
												" where\r\n" +
												"   1=1\r\n"+
												"and postcte.allocationid = o.allotedallocationid  \r\n" +
												")  \r\n" +
												"\r\n" +
												"\r\n" +
												",  PreCTE as (\r\n" +
												"SELECT              \r\n" +
												" 0 as DocumentLevel,\r\n"+
												" o.ALLOCATIONID StartAllocationid,\r\n"+
												" o.ALLOCATIONId  RelatedAllocationid      \r\n"+
												"FROM            \r\n"+
												"--select * from\r\n" +
												" #VObjectAllocation o    \r\n" +
												 " --where objectheaderid=  -1499941147\r\n"+
												" where\r\n" +
												"   1=1\r\n"+
												"and o.objectheadertypeid=@objectheadertypeid\r\n" +
												"and o.objectheaderid=@objectheaderid  \r\n" +
										 "--and o.objectid=@objectid  \r\n" +
												"union all\r\n" +
                        "-- Pre doc\r\n" +
												"SELECT              \r\n"+
												" PreCTE.documentlevel-1 as DocumentLevel,\r\n"+
												" o.Allocationid ParentAllocationid,\r\n"+
												" o.AllotedALLOCATIONID\r\n"+
												"FROM            \r\n"+
												"  #VObjectAllocation o ,\r\n" +
												"   PreCTE          \r\n" +
												" where\r\n" +
												"   1=1\r\n"+
												"and precte.RelatedAllocationid = o.allocationid  \r\n" +
												"and o.allotedallocationid <>-1\r\n"+
												")  \r\n" +
												" \r\n" +
												" select\r\n" +
                        "R.DocumentLevel ,\r\n"+
												" r.ParentAllocationid,\r\n" +
												" A.ALLOCATIONID as AllocationId,      \r\n" +
												" A.OUID as OUId,      \r\n" +
												" A.PARTYBRANCHID as PartyBranchId,      \r\n" +
												" A.WORKCENTERID as WorkCenterId,      \r\n" +
												" A.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,      \r\n" +
												" A.OBJECTHEADERTYPEID as ObjectHeaderTypeId,      \r\n" +
												" A.OBJECTHEADERID as ObjectHeaderId,      \r\n" +
												" A.OBJECTTYPEID as ObjectTypeId,      \r\n" +
												" A.OBJECTID as ObjectId,          \r\n" +
												" A.DOCUMENTNUMBER as DocumentNumber,      \r\n" +
												" A.DOCUMENTDATE as DocumentDate,      \r\n" +
												" A.REFERENCENUMBER as ReferenceNumber,      \r\n" +
												" A.REFERENCEDATE as ReferenceDate,      \r\n" +
												" A.ITEMID as ItemId,      \r\n" +
												" A.SKUID as SKUId,      \r\n" +
												" A.ALLOTEDALLOCATIONID as  AllotedAllocationId,      \r\n" +
												" A.QUANTITY as Quantity,      \r\n" +
												" A.REJECTEDQUANTITY as RejectedQuantity,      \r\n" +
												" A.REWORKQUANTITY as ReworkQuantity,      \r\n" +
												" A.OTHERQUANTITY as OtherQuantity\r\n"+
                        "into #tracetemp\r\n"+
												"\r\n" +
												" from\r\n" +
												" (\r\n" +
												"    SELECT * FROM PostCTE\r\n" +
												"    UNION\r\n" +
												"    SELECT * FROM PreCTE\r\n" +
												") r , vwallocation a\r\nwhere\r\n" +

												  "r.allocationid=a.allocationid  \r\n" +
                                                  "and a.documentdate>=':periodfromdate'\r\n" +
                                                  "and a.documentdate<=':periodtodate'\r\n" +
                                                  "\r\n" +
				      "\r\n" +
			       "\r\n" +
			       "\r\n"+
			       "\r\n"+
			       "\r\n"+
                                                  "" +
                               ""

                               );

                    // The names and values are passed as parallel arrays, so both must keep the
                    // same order. The two date placeholders sit inside quotes in the SQL, so their
                    // values become string literals.
                    string[] startClause = { "objectheadertypeid"  , "objectheaderid" ,"replacefilter" ,"periodfromdate","periodtodate"};
                    object[] endClause = { objectheadertypeid , objectheaderid  ,replacefilter,RequestDateF,RequestDateT};
                    Sb = ICommonFunction.ChangedByNamedParamSb(Sb, startClause, endClause);
                    // This runs the whole first batch and returns no rows. UNION removes the
                    // level-0 row that both anchors produce for the start allocation. It also
                    // takes its column names from PostCTE, so for PreCTE rows, r.allocationid
                    // carries RelatedAllocationid. Only rows whose vwallocation documentdate falls
                    // within the requested period reach #tracetemp.
                    IGenericFrameDALDAL.ExceuteQuery(Sb.ToString(), LoginDTO);

                    // A fresh builder holds the second statement. It reads #tracetemp, so it has
                    // to run in the session that executed the batch above. Its inner joins drop
                    // any traced row that has no matching item, SKU or transaction type.
                    Sb = StringPool.Pool.Get();
                    Sb.Append(Environment.NewLine);

                    Sb.Append(
                        "" +
                        "\r\n" +
												"select a.*,i.ITEMCODE as ItemCode ,i.ITEMNAME as ItemName,b.SKUCODE as SKUCode ,b.SKUNAME as SKUName ,bt.BIZTRANSACTIONTYPENAME as BIZTransactionTypeName\r\n"+
												"from #tracetemp a,MITEM i,MSKU b,MBIZTRANSACTIONTYPE bt\r\n"+
												"where 1=1\r\n"+
												"and a.itemid=i.ITEMID\r\n"+
												"and a.skuid=b.SKUID \r\n" +
                                                  "and a.biztransactiontypeid=bt.biztransactiontypeid\r\n" +
                                                  "\r\n" +
                                                ""
                        );

                    string[] startClause_1 = { "objectheadertypeid", "objectheaderid", "replacefilter"  };
                    object[] endClause_1 = { objectheadertypeid, objectheaderid, replacefilter };
                    Sb = ICommonFunction.ChangedByNamedParamSb(Sb, startClause_1, endClause_1);

                    // Criteria are appended after the 1=1 WHERE clause of the second statement,
                    // using the aliases a and bt that it defines, first from the request and then
                    // from the login's user criteria.
                    Sb = ApplyDocumentTraceabiliaty(Sb, CriteriaDTO, LoginDTO);

                    Sb = ApplyDocumentTraceabiliaty(Sb, LoginDTO.UserCriteriaDTO, LoginDTO);


                    Sb.Append(Environment.NewLine);


                }
                if (Count == false)
                {
                    // Both paging arguments are -1 rather than FirstNumber and MaxResult, so the
                    // whole trace is returned in one list.
                    return IGenericFrameDALDAL.ExceuteSelectQuerySameSession<DocumentTraceabilityDTO>(Sb.ToString(), LoginDTO, -1, -1);
                }
                else
                {
                    // As in the costing report, the count path returns one placeholder row with
                    // NumberOfRecords set to 0.
                    List<DocumentTraceabilityDTO> Lcv = new List<DocumentTraceabilityDTO>();
                    DocumentTraceabilityDTO item = new DocumentTraceabilityDTO();
                    int TotalRecords = 0; item.NumberOfRecords = TotalRecords; Lcv.Add(item); return Lcv;
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }

            finally
            {
                IGenericFrameDALDAL = null;
            }
        }

        /// <summary>
        /// Turns free text into an SQL numeric literal: a value that long.TryParse accepts is
        /// written back as its number, and anything else, including null, becomes the keyword NULL.
        /// For example, " 45 " becomes "45", and "4x" becomes "NULL". Only these two forms of
        /// output can reach the SQL text.
        /// </summary>
        private static String ToSqlNumber(String Value)
        {
            long Number;
            return long.TryParse(Value, out Number) ? Number.ToString() : "NULL";
        }





        /// <summary>
        /// Translates a CriteriaDTO into WHERE conditions for the traceability select over
        /// #tracetemp and returns the same builder. A null CriteriaDTO leaves the text unchanged.
        /// </summary>
        public StringBuilder ApplyDocumentTraceabiliaty(StringBuilder Sb, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Column expressions use the alias a for the traced rows and bt for the
                    // transaction type, as defined in the second statement. PeriodFromDate and
                    // PeriodToDate both map to a.DocumentDate, which narrows again the date window
                    // already applied when #tracetemp was filled.
                    String[,] arr =
                    {
                    
                    {"OUId" , "a.OUId"},
                    {"PartyBranchId" , "a.partybranchid"},
                    {"PeriodFromDate" , "a.DocumentDate"},
                    {"PeriodToDate" , "a.DocumentDate"},
                    {"BIZTransactionClassId" , "bt.BIZTransactionClassId"},
                    {"BIZTransactionSubClassId" , "bt.BIZTransactionSubClassId"},
                    {"BIZTransactionId" , "bt.BIZTransactionId"},
                    {"BIZTransactionTypeId" , "a.BIZTRANSACTIONTYPEID"},
                    {"ItemId" , "a.ItemId"},
                    {"ItemId" , "a.ItemId"},
                    {"WorkCenterId" , "a.workcenterid"},
                    {"ObjectId" , "a.objectid"}
                  };
                    Sb = ICommonFunction.ApplyCriteriaSb(Sb, arr, CriteriaDTO, LoginDTO);
                }
                return Sb;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                ICommonFunction = null;
            }
        }

    }
}

/*
 * Builds filtered query text for target sales and collection reports, and assembles a daily
 * collection report returned as JSON. The three Apply methods each pair a query string with a map
 * from criteria field names to column expressions and pass both to the shared ApplyCriteria
 * helper. GetDCRReport first reads the to-date and the OU and group filters from the criteria,
 * then runs a header query. It fills two SQL Server temporary tables with month-to-date sales and
 * collections, then runs detail, per-OU summary and per-division queries that join those tables,
 * so the order of its statements matters. Their rows are attached to headers by date and location
 * name, totals are added per header, and the work is committed or rolled back through one DAL
 * instance. Filter values reach the SQL by plain text replacement, and ToIdList first reduces ID
 * lists to integers.
 */
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMReports;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        /// <summary>
        /// Maps the criteria field names this detail query accepts to column expressions of its
        /// aliases (b, c, emp, a), and lets ApplyCriteria rewrite the query. With null criteria the
        /// query comes back unchanged. Both period fields map to a.documentdate, so the from-date
        /// and the to-date bound the same column.
        /// </summary>
        public string ApplyTargetSalesCollectionReportDetail(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name, on the left, with the query column it
                    // is applied to, on the right.
                    string[,] gFieldNameMap = {
                        {"BizTransactionId", "b.BIZTransactionId"},
                        {"BIZTransactionTypeId", "b.BizTransactionTypeId"},
                        {"BIZTransactionClassId", "b.BIZTransactionClassId"},
                        {"BIZTransactionSubClassId", "b.BIZTransactionSubClassId"},
                        {"OUId", "c.OUId"},
                        {"EmployeeId", "emp.EmployeeId"},
                        {"PeriodFromDate", "a.documentdate"},
                        {"PeriodToDate", "a.documentdate"}
                        };
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, gFieldNameMap, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Same pattern for the summary query, whose columns come from the aliases stkledger and
        /// item, and which accepts OU, item and category fields.
        /// </summary>
        public string ApplyTargetSalesCollectionReportSummary(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] gFieldNameMap = {
                            {"OUId", "stkledger.OUId"},
                            {"ItemId", "stkledger.itemid"},
                            {"CategoryId", "item.CategoryId"}};
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, gFieldNameMap, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Same pattern for a query that is filtered only by OU (alias c) and employee (alias F).
        /// </summary>
        public string ApplyTargetSalesCollectionReporttemp(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] gFieldNameMap = {
                            {"OUId", "c.OUId"},
                            {"EmployeeId", "F.employeeid"}
};
                    Hql = CommonFunctionDAL.ApplyCriteria(Hql, gFieldNameMap, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Returns a JSON array of header rows, one per distinct date and location name, each
        /// carrying its detail, summary and division rows. When no header matches, the array is
        /// empty and none of the per-header queries run.
        /// </summary>
        public string GetDCRReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Stays null until the try block creates it, which is how the catch block tells
            // whether there is anything to roll back.
            IGenericLazyLoadingFrameDAL oGenericNhibernateDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDal = new CommonFunctionFrameDAL();
            string sord;
            string sql = " ";
            string speriodtodate = "";
            string speriodfromdate = "";
            // An empty sou or sorg means no OU or group filter is appended to the SQL.
            string sou = "";
            string sorg = "";
            string result = "";
            // Null criteria fail with NotFoundException before any database work is done.
            if (CriteriaDTO == null)
            {
                throw new NotFoundException(ExceptionMessages.UNID0077);
            }
            // Only the first section's attributes are scanned. Names are compared in lower case,
            // and when a name appears twice the later value wins.
            for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
            {
                if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                {
                    // The field value is an epoch number. FromEpoch turns it into a DateTime,
                    // which is formatted as year/month/day text because it is pasted into the SQL
                    // as a quoted literal.
                    speriodtodate = CommonFunctionDal.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                }
                if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                {
                    speriodfromdate = CommonFunctionDal.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                }
                if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                {
                    // The OU list is reduced to comma-separated integers before it goes into an IN
                    // (...) clause, so " 12, 15,x" becomes "12,15".
                    sou = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                }

                if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ougroupid".ToLower())
                {
                    // Organization group ids are reduced the same way, because they are
                    // concatenated into the access-rights subquery below.
                    sorg = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                }
            }

            try
            {
                // One DAL instance, created with the login, serves every query below, and the
                // final Commit or Rollback goes through it.
                oGenericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Header query: distinct dates and location names of OUs whose default address has
                // a location other than -1. Both date bounds use the to-date, so the headers cover
                // that single day.
                sql = @"select distinct
                  a.date as Date,
                  a.datekey as DateKey,
            
                  (e.LOCATIONNAME) as BranchShortName
            from dimdate a,dimou ou ,
            
            MORGANIZATIONUNIT c, MADDRESS d, MLOCATION e
            where 1=1
           
                 and ou.OUID=c.OUID
                 and c.DEFAULTADDRESSID=d.ADDRESSID
                 and d.LOCATIONID=e.LOCATIONID
             and e.locationid<>-1
                 and a.date>=':periodtodate'
                 and a.date<=':periodtodate'
";

                // Without an OU list, a blank line is appended instead and every OU qualifies.
                if (sou != "")
                {
                    sql = sql + @"    and ou.ouid in (:ouid)
";
                }
                else
                { sql = sql + @"  
"; }
                sql = sql + @"order by e.LOCATIONNAME  
";
                // Placeholders are replaced as plain text. The quotes already written around
                // ':periodtodate' become the quotes of the date literal, and (:ouid) becomes, for
                // example, (12,15).
                sql = sql.Replace(":periodtodate", speriodtodate);
                sql = sql.Replace(":periodfromdate", speriodfromdate);
                sql = sql.Replace(":ouid", sou);
                string[] paramName = { "periodtodate", "periodfromdate" };
                object[] paramValue = { speriodtodate, speriodfromdate };
                // The named-parameter pass runs after the text replacement, so by then the
                // :periodtodate marker is already gone from this SQL.
                sql = CommonFunctionDal.ChangedByNamedParam(sql, paramName, paramValue);
                // These header rows drive everything after them: the detail, summary and division
                // rows are later attached to them.
                IList<DCRHeaderReportDTO> DCRHeaderReportDTOs = oGenericNhibernateDAL.ExceuteSelectQuery<DCRHeaderReportDTO>(sql, LoginDTO, -1, -1, null);

                // Builds #temp, a SQL Server local temporary table of month-to-date category sales
                // per OU, category and location. DATEADD(month, DATEDIFF(month, 0, d), 0) is the
                // first day of d's month, so a to-date on the 17th covers the 1st through the
                // 17th.
                sql = @"select
        
            b.BillCategoryId as BillCategoryId,
            a.billcategorycode as BillCategoryCode,
            a.billcategoryname as BillCategoryName,
            a.BillSubCategoryCode as BillSubCategoryCode,
            a.BillSubCategoryName as BillSubCategoryName,
           
            g.LOCATIONNAME as BranchShortName,
            b.ouid as OUId,
        d.oucode as OUCode,
          d.ouname as OUName,
            sum (b.salesquantity) as SalesQuantity,
            sum(b.salesvalue) as SalesValue,
            sum(b.NUMBEROFBILLS) as NumberofBill,
            sum(b.salesreturnquantity) as SalesReturnQuantity,
            sum(b.salesreturnvalue) as SalesReturnValue,
            sum(b.netsalesquantity) as NetSalesQuantity,
            sum(b.netsalesvalue) as NetSalesValue
         into #temp
       from dimbillcategory a,fcategorysale b,dimdate c,dimou d,
            
        MORGANIZATIONUNIT e, MADDRESS f, MLOCATION g
            where 1=1
         and d.OUID=e.OUID
         and e.DEFAULTADDRESSID=f.ADDRESSID
         and f.LOCATIONID=g.LOCATIONID
         and a.Billcategoryid=b.Billcategoryid
         and d.ouid=b.ouid
        
         and d.divisionid=-1499999999
         and b.dateid=c.datekey
        
         and c.date>=DATEADD(month, DATEDIFF(month, 0, ':periodtodate'), 0)
         and c.date<=':periodtodate' 
";
                // Optional OU filter, on the fact table's ouid.
                if (sou != "")
                {
                    sql = sql + @"    and b.ouid in (:ouid)
";
                }
                else
                { sql = sql + @"  
"; }

                // Group filter: keeps OUs that belong to the selected organization groups and are
                // linked to the logged-in user in museraccessrights with type 0. The group ids
                // were reduced to integers by ToIdList, and the user id is inserted as text.
                if (sorg != "")
                {
                    sql = sql + @" and b.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + sorg + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId + @")    
and b.type=0
)
";
                }

                // Each #temp row is one OU and bill category, together with its codes, names and
                // location name. The detail query joins on OU and category.
                sql = sql + @"    group by a.billcategorycode ,a.billcategoryname,a.BillSubCategoryCode,a.BillSubCategoryName,b.ouid,b.BillCategoryId,d.oucode,d.ouname,g.LOCATIONNAME
";


                sql = sql.Replace(":periodtodate", speriodtodate);
                sql = sql.Replace(":periodfromdate", speriodfromdate);
                sql = sql.Replace(":ouid", sou);
                paramName = new string[] { "periodtodate", "periodfromdate" };
                paramValue = new object[] { speriodtodate, speriodfromdate };
                sql = CommonFunctionDal.ChangedByNamedParam(sql, paramName, paramValue);

                // ExceuteQuery runs the SELECT ... INTO, which returns no rows but creates #temp.
                // A local temporary table is visible only on the connection that created it, so
                // the statements joining it must run after this one and on that connection.
                oGenericNhibernateDAL.ExceuteQuery(sql, LoginDTO, null);




                // Builds #tempsummary, holding month-to-date collection totals by OU and
                // transaction class, with the branch short name taken from mbranch. The per-OU
                // summary and division queries join it for their M-prefixed and MonthICollection
                // columns.
                sql = @"select
 
             md.BRANCHSHORTNAME as BranchShortName,
            ou.ouid as OUId,
ou.oucode as OUCode,
ou.ouname as OUName,
            bc.BIZTRANSACTIONCLASsid as Classid,
bc.BIZTRANSACTIONCLASSNAME as ClassName,
sum(a.billamount) as BillAmount,
sum(a.Cash) as CashCollected,
sum(a.Cheque) as ChequeCollected,
sum(a.DD) as DD,
sum(a.EFT) as EFT,
sum(a.CreditCard) as CreditCard,
sum(a.DebitCard) as DebitCard,
sum(a.Other) as Other,
sum(a.ICollection) as ICollection,
sum(a.Diff) as Diff,
sum(a.Credit) as Credit,
sum(a.Advance) as Advance,
sum(a.BillBalance) as BillBalance,
sum(a.ReceiptforCredit) as ReceiptforCredit,
sum(a.CashPayment) as CashPayment,
sum(a.CashDrawn) as CashDrawn,
sum(a.CashDeposited) as CashDeposited
into #tempsummary
from fdcr a,dimdate b,dimou ou,mbiztransactionclass bc,
            mbranch md
where 1=1
and a.dateid=b.datekey
and a.ouid=ou.ouid
 and ou.BRANCHID =md.BRANCHID
          
and a.classid=bc.biztransactionclassid
            
            and b.date>=DATEADD(month, DATEDIFF(month, 0, ':periodtodate'), 0)
and b.date<=':periodtodate'
";
                // Same optional OU filter, applied to fdcr's ouid.
                if (sou != "")
                {
                    sql = sql + @"    and a.ouid in (:ouid)
";
                }
                else
                { sql = sql + @"  
"; }

                if (sorg != "")
                {
                    sql = sql + @" and a.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + sorg + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId + @")    
and b.type=0
)
";
                }

                // Grouping by OU and class gives one #tempsummary row per OU and class, which is
                // the key the later left joins use.
                sql = sql + @"group by ou.ouid,ou.oucode,ou.ouname,bc.BIZTRANSACTIONCLASsid,bc.BIZTRANSACTIONCLASSNAME, md.BRANCHSHORTNAME
";


                sql = sql.Replace(":periodtodate", speriodtodate);
                sql = sql.Replace(":periodfromdate", speriodfromdate);
                sql = sql.Replace(":ouid", sou);
                // paramName and paramValue still hold the arrays built for the #temp statement.
                sql = CommonFunctionDal.ChangedByNamedParam(sql, paramName, paramValue);
                oGenericNhibernateDAL.ExceuteQuery(sql, LoginDTO, null);


                List<DCRBillDetailReportDTO> DCRBillDetailReportDTOs;
                List<DCRBillSummaryDTO> DCRBillSummaryDTOs;

                // None of the statements in this loop depend on i, and each pass reassigns the
                // arrays of every header, so each header keeps the rows from the last pass.
                for (int i = 0; i < DCRHeaderReportDTOs.Count; i++)
                {
                    DCRBillDetailReportDTOs = new List<DCRBillDetailReportDTO>();
                    // Detail query: category sales on the to-date only, per category, date, OU and
                    // location. MonthSalesValue and MonthSalesQuantity come from #temp through a
                    // left join, which keeps a day row even when no matching #temp row exists.
                    sql = @"select
               c.datekey as DateKey,
        
            a.billcategorycode as BillCategoryCode,
            a.billcategoryname as BillCategoryName,
            a.BillSubCategoryCode as BillSubCategoryCode,
            a.BillSubCategoryName as BillSubCategoryName,
        d.oucode as OUCode,
          d.ouname as OUName,
             g.LocationName as BranchShortName,
            sum (b.salesquantity) as SalesQuantity,
            sum(b.salesvalue) as SalesValue,
            sum(b.NUMBEROFBILLS) as NumberofBill,
            sum(b.salesreturnquantity) as SalesReturnQuantity,
            sum(b.salesreturnvalue) as SalesReturnValue,
            sum(b.netsalesquantity) as NetSalesQuantity,
            sum(b.netsalesvalue) as NetSalesValue,
                 sum(t.netsalesvalue) as MonthSalesValue,
                 sum(t.salesquantity) as MonthSalesQuantity
       from dimbillcategory a,fcategorysale b
            left outer join #temp t on (t.OUId =b.OUID and b.Billcategoryid =t.BillCategoryId )
            ,dimdate c,dimou d,
            
            MORGANIZATIONUNIT e, MADDRESS f, MLOCATION g
            where 1=1
            and a.Billcategoryid=b.Billcategoryid
        and d.ouid=b.ouid
             
             and d.OUID=e.OUID
            and e.DEFAULTADDRESSID=f.ADDRESSID
            and f.LOCATIONID=g.LOCATIONID
            and d.divisionid=-1499999999
            and b.dateid=c.datekey
        
        and c.date>=':periodtodate'
         and c.date<=':periodtodate'
";
                    if (sou != "")
                    {
                        sql = sql + @"    and b.ouid in (:ouid)
";
                    }
                    else
                    { sql = sql + @"  
"; }

                    if (sorg != "")
                    {
                        sql = sql + @" and b.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + sorg + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId + @")    
and b.type=0
)
";
                    }



                    // The date key and location name are grouped here because they are the two
                    // keys the detail rows are matched to headers by.
                    sql = sql + @"    group by a.billcategorycode ,a.billcategoryname,a.BillSubCategoryCode,a.BillSubCategoryName, c.datekey,d.oucode,d.ouname,g.LOCATIONNAME
";


                    sql = sql.Replace(":periodtodate", speriodtodate);
                    sql = sql.Replace(":periodfromdate", speriodfromdate);
                    sql = sql.Replace(":ouid", sou);
                    sql = CommonFunctionDal.ChangedByNamedParam(sql, paramName, paramValue);


                    // Runs on the DAL instance that created #temp, which this query joins.
                    DCRBillDetailReportDTOs = oGenericNhibernateDAL.ExceuteSelectQuerySameSession<DCRBillDetailReportDTO>(sql, LoginDTO, -1, -1, null);

                    DCRBillSummaryDTOs = new List<DCRBillSummaryDTO>();
                    // Per-OU summary: collections on the to-date per OU, transaction class and
                    // location, with month figures from #tempsummary. Budget comes from a subquery
                    // that sums budget amounts per OU for level-2 budgets whose period covers the
                    // to-date. The budget join also requires classid -1799999904, so only rows of
                    // that class carry a budget, and the rest get 0 through ISNULL.
                    sql = @"select
       b.datekey as DateKey,
             e.LOCATIONNAME as BranchShortName,
ou.oucode as OUCode,
ou.ouname as OUName,
bc.BIZTRANSACTIONCLASSNAME as ClassName,
sum(a.billamount) as BillAmount,
sum(a.Cash) as CashCollected,
sum(a.Cheque) as ChequeCollected,
sum(a.DD) as DD,
sum(a.EFT) as EFT,
sum(a.CreditCard) as CreditCard,
sum(a.DebitCard) as DebitCard,
sum(a.Other) as Other,
sum(a.ICollection) as ICollection,
SUM(ISNULL(T.ICollection,0)) as MonthICollection,
sum(a.Diff) as Diff,
sum(a.Credit) as Credit,
sum(a.Advance) as Advance,
sum(a.BillBalance) as BillBalance,
sum(a.ReceiptforCredit) as ReceiptforCredit,
sum(a.CashPayment) as CashPayment,
sum(a.CashDrawn) as CashDrawn,
sum(a.CashDeposited) as CashDeposited,
sum(t.billamount) as MBillAmount,
sum(t.CashCollected) as MCashCollected,
sum(t.ChequeCollected) as MChequeCollected,
sum(t.DD) as MDD,
sum(t.EFT) as MEFT,
sum(t.CreditCard) as MCreditCard,
sum(t.DebitCard) as MDebitCard,
sum(t.Other) as MOther,
sum(t.ICollection) as MICollection,
sum(t.Diff) as MDiff,
sum(t.Credit) as MCredit,
sum(t.Advance) as MAdvance,
sum(t.BillBalance) as MBillBalance,
sum(t.ReceiptforCredit) as MReceiptforCredit,
sum(t.CashPayment) as MCashPayment,
sum(t.CashDrawn) as MCashDrawn,
sum(t.CashDeposited) as MCashDeposited,
sum(isnull(bud.budget, 0)) as Budget

from fdcr a 
            left outer join mbiztransactionclass bc on(bc.biztransactionclassid=a.classid)
            left outer join #tempsummary t on (t.OUId =a.OUID and a.classid =t.classid )
            left outer join(select
ia.ouid, sum(ib.amount) budget
                 from
    MBUDGETDATA ia,
    MBUDGETDATADETAIL ib,
    mbudget ic
                 where
    ia.budgetdataid= ib.BUDGETDATAID
    and ia.budgetid= ic.budgetid
    and ic.accountlevel = 2
    and ia.FROMDATE <= ':periodtodate'
    and ia.ToDATE >= ':periodtodate'
 group by
    ia.ouid   
) bud on(bud.ouid= a.ouid and a.classid= -1799999904),
            dimdate b,dimou ou,
            
            MORGANIZATIONUNIT c,MADDRESS d, mlocation e
where 1=1
and a.dateid=b.datekey
and a.ouid=ou.ouid

AND ou.OUID=c.OUID
and c.DEFAULTADDRESSID=d.ADDRESSID
and d.LOCATIONID=e.LOCATIONID
and e.LOCATIONID<>-1

and b.date>=':periodtodate'
and b.date<=':periodtodate'
";
                    if (sou != "")
                    {
                        sql = sql + @"    and ou.ouid in (:ouid)
";
                    }
                    else
                    { sql = sql + @"  
"; }

                    if (sorg != "")
                    {
                        sql = sql + @" and ou.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + sorg + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId + @")    
and b.type=0
)
";
                    }

                    // The date key and location name are grouped so that each row can later be
                    // matched to its header.
                    sql = sql + @"group by ou.oucode,ou.ouname,bc.BIZTRANSACTIONCLASSNAME, b.datekey,e.LOCATIONNAME
";
                    // Rows are ordered by OU code and then class name, and that order carries into
                    // each header's array because FindAll keeps list order.
                    sql = sql + @"order by ou.oucode,bc.BIZTRANSACTIONCLASSNAME
";

                    sql = sql.Replace(":periodtodate", speriodtodate);
                    sql = sql.Replace(":periodfromdate", speriodfromdate);
                    sql = sql.Replace(":ouid", sou);
                    string[] paramname = { "periodtodate", "periodfromdate" };
                    object[] paramvalue = { speriodtodate, speriodfromdate };
                    sql = CommonFunctionDal.ChangedByNamedParam(sql, paramname, paramvalue);
                    DCRBillSummaryDTOs = oGenericNhibernateDAL.ExceuteSelectQuerySameSession<DCRBillSummaryDTO>(sql, LoginDTO, -1, -1, null);

                    // Division summary: the same collection and budget figures grouped by date and
                    // division name, skipping DIVISIONID -1. This statement adds no OU or group
                    // filter. It selects no branch name, so its rows are matched to headers by
                    // date alone.
                    sql = @"select
b.datekey as DateKey,
d.DIVISIONNAME as DivisionName,
sum(a.billamount) as BillAmount,
sum(a.Cash) as CashCollected,
sum(a.Cheque) as ChequeCollected,
sum(a.DD) as DD,
sum(a.EFT) as EFT,
sum(a.CreditCard) as CreditCard,
sum(a.DebitCard) as DebitCard,
sum(a.Other) as Other,
sum(a.ICollection) as ICollection,
SUM(ISNULL(T.ICollection,0)) as MonthICollection,
sum(a.Diff) as Diff,
sum(a.Credit) as Credit,
sum(a.Advance) as Advance,
sum(a.BillBalance) as BillBalance,
sum(a.ReceiptforCredit) as ReceiptforCredit,
sum(a.CashPayment) as CashPayment,
sum(a.CashDrawn) as CashDrawn,
sum(a.CashDeposited) as CashDeposited,
sum(t.billamount) as MBillAmount,
sum(t.CashCollected) as MCashCollected,
sum(t.ChequeCollected) as MChequeCollected,
sum(t.DD) as MDD,
sum(t.EFT) as MEFT,
sum(t.CreditCard) as MCreditCard,
sum(t.DebitCard) as MDebitCard,
sum(t.Other) as MOther,
sum(t.ICollection) as MICollection,
sum(t.Diff) as MDiff,
sum(t.Credit) as MCredit,
sum(t.Advance) as MAdvance,
sum(t.BillBalance) as MBillBalance,
sum(t.ReceiptforCredit) as MReceiptforCredit,
sum(t.CashPayment) as MCashPayment,
sum(t.CashDrawn) as MCashDrawn,
sum(t.CashDeposited) as MCashDeposited,
sum(isnull(bud.budget, 0)) as Budget
from fdcr a 
left outer join mbiztransactionclass bc on(bc.biztransactionclassid=a.classid) 
left outer join #tempsummary t on (t.OUId =a.OUID and a.classid =t.classid )
left outer join(select
ia.ouid, sum(ib.amount) budget
from
MBUDGETDATA ia,
MBUDGETDATADETAIL ib,
mbudget ic
where
ia.budgetdataid= ib.BUDGETDATAID
and ia.budgetid= ic.budgetid
and ic.accountlevel = 2
and ia.FROMDATE <= ':periodtodate'
and ia.ToDATE >= ':periodtodate'
group by
ia.ouid
) bud on(bud.ouid= a.ouid and a.classid= -1799999904),
dimdate b,dimou ou,MORGANIZATIONUNIT c,MDIVISION d
where 1=1
and a.dateid=b.datekey
and a.ouid=ou.ouid
AND ou.OUID=c.OUID
and c.DIVISIONID=d.DIVISIONID
and b.date>=':periodtodate'
and b.date<=':periodtodate'
and d.DIVISIONID<>-1 
";
                    sql = sql + @"group by b.datekey,d.DIVISIONNAME
";
                    sql = sql + @"order by d.DIVISIONNAME
";

                    // This SQL has no :ouid placeholder, so only the date markers are replaced.
                    sql = sql.Replace(":periodtodate", speriodtodate);
                    sql = sql.Replace(":periodfromdate", speriodfromdate);
                    string[] paramname1 = { "periodtodate", "periodfromdate" };
                    object[] paramvalue1 = { speriodtodate, speriodfromdate };
                    sql = CommonFunctionDal.ChangedByNamedParam(sql, paramname1, paramvalue1);
                    List<DCRBillSummaryDTO> DCRDivSummaryDTOs = oGenericNhibernateDAL.ExceuteSelectQuerySameSession<DCRBillSummaryDTO>(sql, LoginDTO, -1, -1, null);

                    //detailr Array
                    for (int x = 0; x < DCRHeaderReportDTOs.Count; x++)
                    {
                        // FindAll runs its delegate during the call, so each header's predicate
                        // sees that header's x. Detail rows attach to a header when both the date
                        // key and the location name match.
                        DCRHeaderReportDTOs[x].DCRBillDetailArray = DCRBillDetailReportDTOs.FindAll(delegate (DCRBillDetailReportDTO DTO) { return DTO.DateKey == DCRHeaderReportDTOs[x].DateKey && DTO.BranchShortName == DCRHeaderReportDTOs[x].BranchShortName; });
                    }
                    for (int x = 0; x < DCRHeaderReportDTOs.Count; x++)
                    {
                        // Summary rows use the same date-and-location match, so a header gets only
                        // its own location's OU and class rows.
                        DCRHeaderReportDTOs[x].DCRBillSummaryArray = DCRBillSummaryDTOs.FindAll(delegate (DCRBillSummaryDTO DTO) { return DTO.DateKey == DCRHeaderReportDTOs[x].DateKey && DTO.BranchShortName == DCRHeaderReportDTOs[x].BranchShortName; });
                    }

                    for (int x = 0; x < DCRHeaderReportDTOs.Count; x++)
                    {
                        // Division rows match on the date key only, so every header of the same
                        // date gets the same division rows.
                        DCRHeaderReportDTOs[x].DCRDivSummaryArray = DCRDivSummaryDTOs.FindAll(delegate (DCRBillSummaryDTO DTO) { return DTO.DateKey == DCRHeaderReportDTOs[x].DateKey; });
                    }
                }

                // These totals are reset for each header, so each header's rows carry only that
                // header's own sums.
                decimal totalCollextion = 0;
                decimal totalbudget = 0;
                decimal monthicollection = 0;


                for (int j = 0; j < DCRHeaderReportDTOs.Count; j++)
                {
                    totalCollextion = 0;
                    totalbudget = 0;
                    monthicollection = 0;
                    // Example: summary rows with ICollection 100 and 50 and Budget 0 and 500 give
                    // every row of that header TotalICollection 150 and TotalBudget 500.
                    for (int k = 0; k < DCRHeaderReportDTOs[j].DCRBillSummaryArray.Count; k++)
                    {
                        totalCollextion = totalCollextion + DCRHeaderReportDTOs[j].DCRBillSummaryArray[k].ICollection;
                        totalbudget = totalbudget + DCRHeaderReportDTOs[j].DCRBillSummaryArray[k].Budget;
                        monthicollection = monthicollection + DCRHeaderReportDTOs[j].DCRBillSummaryArray[k].MonthICollection;
                    }
                    // The second pass is needed because each row carries the header-wide totals,
                    // which are known only after every row has been summed.
                    for (int i = 0; i < DCRHeaderReportDTOs[j].DCRBillSummaryArray.Count; i++)
                    {
                        DCRHeaderReportDTOs[j].DCRBillSummaryArray[i].TotalICollection = totalCollextion;
                        DCRHeaderReportDTOs[j].DCRBillSummaryArray[i].TotalBudget = totalbudget;
                        DCRHeaderReportDTOs[j].DCRBillSummaryArray[i].TotalMonthICollection = monthicollection;
                    }
                }

                // Serialization happens before Commit, so a failure while serializing takes the
                // rollback path instead.
                sord = CommonFunctionDal.SerializeJosn(DCRHeaderReportDTOs);
                oGenericNhibernateDAL.Commit();
                result = sord;
            }
            catch (Exception ee)
            {
                // If the DAL constructor itself failed, there is nothing to roll back, hence the
                // null check.
                if (oGenericNhibernateDAL != null)
                {
                    oGenericNhibernateDAL.Rollback();
                }
                throw ee;
            }
            finally
            {
                CommonFunctionDal = null;
                oGenericNhibernateDAL = null;
            }
            return result;
        }

        /// <summary>
        /// Turns a comma-separated id list into canonical integers. Each part is trimmed and kept
        /// only if it parses as a 64-bit integer in invariant culture, then rewritten, so "+007,
        /// 12" becomes "7,12". Null or empty input comes back as is. If no part parses, the result
        /// is "NULL", and IN (NULL) matches no rows.
        /// </summary>
        private static string ToIdList(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            List<string> ids = new List<string>();
            foreach (string part in value.Split(','))
            {
                long id;
                // NumberStyles.Integer allows only surrounding white space and a leading sign, so
                // parts with decimal points, thousands separators or letters are dropped.
                if (long.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    ids.Add(id.ToString(CultureInfo.InvariantCulture));
                }
            }
            return ids.Count > 0 ? string.Join(",", ids) : "NULL";
        }
    }
}

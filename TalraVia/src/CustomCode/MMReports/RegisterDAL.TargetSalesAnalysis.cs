/*
 * Builds a balance-aging, sales and stock report by running a chain of raw SQL batches through one
 * data-access object. Filter values are read from the first criteria section. A first batch writes
 * aged balances of pending bill allocations into the temporary table #temp. Type 0 then selects
 * per-unit, per-employee sales, targets and collections joined to #temp; any other Type first sums
 * #temp per unit into #temp2 and then selects per-unit stock movement joined to it. Every temp
 * table is created by an earlier statement than the one that reads it, so the order of execution
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        /// <summary>
        /// This Function retrieves the Records from the database and returns a List of TargetSalesAnalysisDTO.
        /// </summary>
        /// <param name="Type">  Reference to an object of type System.Int32  </param>
        /// <param name="FirstNumber">  Reference to an object of type System.Int32  </param>
        /// <param name="MaxResult">  Reference to an object of type System.Int32  </param>
        /// <param name="CriteriaDTO">  Reference to an object of type Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO  </param>
        /// <param name="LoginDTO">  Reference to an object of type Evrenia.FrameworkDAL.DTO.Login.LoginDTO  </param>
        /// <param name="Count">  Reference to an object of type System.Boolean  </param>
        /// <returns>
        /// An object of type List TargetSalesAnalysisDTO
        /// </returns>
		/// <remarks> 
        /// This function retrieves a record from the Table/View
		/// <seealso cref="Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO"> CriteriaDTO Table/View</seealso>
		/// <seealso cref="Evrenia.FrameworkDAL.DTO.Login.LoginDTO"> LoginDTO Table/View</seealso>
		/// <seealso cref="TalraVia.DTO.MMHead.TargetSalesAnalysisDTO"> TargetSalesAnalysisDTO Table/View</seealso>
		/// </remarks>
        public List<TargetSalesAnalysisDTO> GetTargetSalesAnalysisReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Supplies the date conversion used while reading criteria and the named-parameter
            // substitution applied to the final query text.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Left null until the criteria loop has finished, so a failure while reading criteria
            // happens before a data-access object is created; the finally block clears it again.
            IGenericLazyLoadingFrameDAL GenericFrameDAL = null;
            try
            {
                // Each of these keeps its initial value when the matching criterion is absent, and
                // that value is what later gets substituted into the SQL text.
                string Querystring = "";
                string periodfromdate = "";
                string periodtodate = "";
                string ouids = "";
                string employeeid = "";
                string replacefilterou = "";
                string replacefilteremp = "";

                // Defaults used only when no age1, age2 or age3 criterion is given. These values
                // reach the SQL only through the :age1, :age2 and :age3 tokens handed to
                // ChangedByNamedParam; the aging bounds inside the #temp query are written as
                // literals.
                int Age1 = 30;
                int Age2 = 60;
                int Age3 = 90;

                // Defaults kept when no target or collectiontarget criterion is supplied; they are
                // fed to the :target and :collectiontarget tokens that select target rows in the
                // Type 0 query.
                int Target = -1500000000;
                int CollectionTarget= -1499999999;
                // A null criteria object stops the call here with NotFoundException, before any
                // SQL is built or run.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0077);
                }
                // Only the first section is read, so an empty SectionCriteriaList throws
                // ArgumentOutOfRangeException from the list indexer. Each attribute is tested
                // against every known name after lower-casing its FieldName, so a null FieldName
                // throws NullReferenceException. When a name repeats, the last value wins for the
                // scalar fields.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // The field value is converted to Int64, turned into a date by FromEpoch
                        // and formatted as two-digit day, abbreviated month name and four-digit
                        // year, which is the text later placed between the quotes around
                        // :periodfromdate in the SQL.
                        periodfromdate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        periodtodate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {
                        // ouids is overwritten by each ouid criterion, but replacefilterou is
                        // appended to. Two ouid criteria therefore leave two " and a.OUId in(...)"
                        // fragments in replacefilterou, while ouids holds only the second list.
                        ouids = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        replacefilterou = replacefilterou + " and   a.OUId in(" + ouids + ")";

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "employeeid".ToLower())
                    {
                        employeeid = ToIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        replacefilteremp = replacefilteremp + " and   d.INCHARGEID in(" + employeeid + ")";

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "age1".ToLower())
                    {
                        // Convert.ToInt32 throws FormatException for non-numeric text and
                        // OverflowException for values outside the Int32 range. A null field value
                        // yields 0.
                        Age1 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "age2".ToLower())
                    {
                        Age2 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "age3".ToLower())
                    {
                        Age3 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "target".ToLower())
                    {
                        Target = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "collectiontarget".ToLower())
                    {
                        CollectionTarget = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);

                    }


                }

                // Built from LoginDTO only after the criteria are parsed. The same instance runs
                // every later statement, which matters because #temp and #temp2 are session-local
                // SQL Server temp tables.
                GenericFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Writes one row per in-charge, unit and due date into #temp. The age columns sum
                // Fnageslab results, taken with bounds -99999..30, 31..60 and 61..99999, times the
                // balance where positive, and wrap the sum in Abs. Total uses the full
                // -99999..99999 range. The CASE expressions zero out negative balances, so
                // payables never reduce an age bucket. The FC columns repeat this with balancefc.
                // The WHERE clause ends without a trailing condition so that filter text can be
                // appended to it.
                Querystring = @"select a.inchargeid,
       c.ouid,
       Abs(Sum(dbo.Fnageslab(':periodtodate', detaildate, -99999, 30) *
                       CASE
                       WHEN ( E.balance ) > 0 THEN ( E.balance )
                       ELSE 0
                                                                      END))
       AS Age1,
       Abs(Sum(dbo.Fnageslab(':periodtodate', detaildate, ( 30 + 1 ), 60) * CASE
                                                                            WHEN
                       ( E.balance ) > 0 THEN ( E.balance )
                                                                            ELSE
               0
                                                                          END))
       AS Age2,
       Abs(Sum(dbo.Fnageslab(':periodtodate', detaildate, ( 60 + 1 ), 99999) *
               CASE
                 WHEN
                       ( E.balance ) > 0 THEN ( E.balance )
               ELSE 0
                                                                             END
           )) AS
       Age3,
       Abs(Sum(dbo.Fnageslab(':periodtodate', detaildate, -99999, 30) * CASE
                                                                        WHEN
                       ( E.balancefc ) > 0 THEN ( E.balancefc )
                                                                        ELSE 0
                                                                      END))
       AS AgeFC1,
       Abs(Sum(dbo.Fnageslab(':periodtodate', detaildate, ( 30 + 1 ), 60) * CASE
                                                                            WHEN
                       ( E.balancefc ) > 0 THEN ( E.balancefc )
                                                                            ELSE
               0
                                                                       END))
       AS
       AgeFC2,
       Abs(Sum(
dbo.Fnageslab(':periodtodate', detaildate, ( 60 + 1 ), 99999) * CASE
                                                                WHEN
        ( E.balancefc ) > 0 THEN ( E.balancefc )
                                                                ELSE 0
                                                              END)) AS
       AgeFC3,
       CASE
         WHEN Sum(E.balance) > 0 THEN Sum(E.balance)
         ELSE 0
       END
       AS RecAmt,
       CASE
         WHEN Sum(E.balance) < 0 THEN Sum(Abs(E.balance))
         ELSE 0
       END
       AS PayAmt,
       Abs(Sum(dbo.Fnageslab(':periodtodate', detaildate, -99999, 99999) * CASE
                                                                           WHEN
                       ( E.balance ) > 0 THEN ( E.balance )
                                                                           ELSE
               0
                                                                         END))
       AS Total,
       CASE
         WHEN A.duedate < ':periodtodate' THEN Abs(Sum(
         dbo.Fnageslab(':periodtodate', detaildate, -99999, 99999) * CASE
         WHEN
         ( E.balance ) > 0 THEN
         ( E.balance )
                       ELSE 0
                     END))
         ELSE 0
       END
       AS Overdue,
       CASE
         WHEN A.duedate > ':periodtodate' THEN Abs(Sum(
         dbo.Fnageslab(':periodtodate', detaildate, -99999, 99999) * CASE
         WHEN
         ( E.balance ) > 0 THEN
         ( E.balance )
                       ELSE 0
                     END))
         ELSE 0
       END
       AS NonOverdue,
     
       CASE
         WHEN 0 = 0 THEN Sum(CASE
                               WHEN ( E.balance ) < 0 THEN ( Abs(E.balance) )
                               ELSE 0
                             END)
         ELSE Sum(CASE
                    WHEN ( E.balance ) > 0 THEN ( E.balance )
                    ELSE 0
                  END)
       END
       AS UnAdjusted,
       CASE
         WHEN 0 = 0 THEN ( Abs(Sum(dbo.Fnageslab(':periodtodate', detaildate,
                                   -99999,
                                   99999) * CASE
                                   WHEN
                                                               ( E.balance ) > 0
                                            THEN (
                                   E.balance )
                                          ELSE 0
                                        END)) ) - ( CASE
                                           WHEN 0 = 0 THEN
                                             CASE
                                               WHEN Sum(E.balance) < 0 THEN
                                               Sum(Abs(E.balance))
                                               ELSE 0
                                             END
                                           ELSE
                                             CASE
                                               WHEN Sum(E.balance) > 0 THEN
                                               Sum(E.balance)
                                               ELSE 0
                                             END
                                           END )
         ELSE ( ( CASE
                    WHEN 0 = 0 THEN
                      CASE
                        WHEN Sum(E.balance) < 0 THEN Sum(Abs(E.balance))
                        ELSE 0
                      END
                    ELSE
                      CASE
                        WHEN Sum(E.balance) > 0 THEN Sum(E.balance)
                        ELSE 0
                      END
                  END ) - Abs(Sum(dbo.Fnageslab(':periodtodate', detaildate,
                                  -99999,
                                  99999) *
                                  CASE
                                  WHEN
                                                    ( E.balance ) > 0 THEN
                                  ( E.balance )
                                  ELSE 0
                                  END))
                          ) )
       END
       AS NetAmt,
       CASE
         WHEN Sum(E.balancefc) > 0 THEN Sum(E.balancefc)
         ELSE 0
       END
       AS RecAmtFC,
       CASE
         WHEN Sum(E.balancefc) < 0 THEN Sum(Abs(E.balancefc))
         ELSE 0
       END
       AS PayAmtFC,
       Abs(Sum(dbo.Fnageslab(':periodtodate', detaildate, -99999, 99999) * CASE
                                                                           WHEN
                       ( E.balancefc ) > 0 THEN ( E.balancefc )
                                                                           ELSE
               0
                                                                         END))
       AS
       TotalFC,
       CASE
         WHEN A.duedate < ':periodtodate' THEN Abs(Sum(
         dbo.Fnageslab(':periodtodate', detaildate, -99999, 99999) * CASE
         WHEN
         ( E.balance ) > 0 THEN
        ( E.balance )
                       ELSE 0
                     END))
         ELSE 0
       END
       AS OverdueFC,
       CASE
         WHEN A.duedate > ':periodtodate' THEN Abs(Sum(
         dbo.Fnageslab(':periodtodate', detaildate, -99999, 99999) * CASE
         WHEN
         ( E.balance ) > 0 THEN
         ( E.balance )
                       ELSE 0
                     END))
         ELSE 0
       END
       AS NonOverdueFC,
       CASE
         WHEN 0 = 0 THEN Sum(CASE
                               WHEN ( E.balance ) < 0 THEN ( Abs(E.balance) )
                               ELSE 0
                             END)
         ELSE Sum(CASE
                    WHEN ( E.balance ) > 0 THEN ( E.balance )
                    ELSE 0
                  END)
       END
       AS UnAdjustedFC,
       CASE
         WHEN 0 = 0 THEN ( Abs(Sum(dbo.Fnageslab(':periodtodate', detaildate,
                                   -99999,
                                   99999) * CASE
                                   WHEN
                                   ( E.balancefc ) > 0 THEN
                                   ( E.balancefc )
                                          ELSE 0
                                        END)) ) - ( CASE
                                           WHEN 0 = 0 THEN Sum(
                                           CASE
                                             WHEN ( E.balancefc ) <
                                                  0 THEN (
                                             Abs(E.balancefc) )
                                             ELSE 0
                                           END)
                                           ELSE Sum(CASE
                                                      WHEN ( E.balancefc ) > 0
                                                    THEN (
                                                      E.balancefc )
                                                      ELSE 0
                                                    END)
                                           END )
         ELSE ( ( CASE
                    WHEN 0 = 0 THEN Sum(CASE
                                          WHEN ( E.balancefc ) < 0 THEN (
                                          Abs(E.balancefc) )
                                          ELSE 0
                                        END)
                    ELSE Sum(CASE
                               WHEN ( E.balancefc ) > 0 THEN ( E.balancefc )
                               ELSE 0
                             END)
                  END ) - Abs(Sum(dbo.Fnageslab(':periodtodate', detaildate,
                                  -99999,
                                  99999) *
                                  CASE
                                  WHEN
                                                    ( E.balancefc ) > 0 THEN (
                                  E.balancefc )
                                  ELSE 0
                                  END))
                          ) )
       END
       AS NetAmtFC
  into #temp
from   tbillallocation A,
       tvoucherdetail B,
       tvoucher C,
       Fnpendingbill(':periodtodate', -1, 1) E,
       mcurrency r,
       mcurrency vdr,
       mbiztransactiontype bt,
       maccount D,
       memployee F
where  A.voucherdetailid = B.voucherdetailid
       AND B.voucherid = C.voucherid
       AND c.biztransactiontypeid = bt.biztransactiontypeid
       AND B.voucheraccountid = D.accountid
       AND A.billallocationlineid = E.allocationlineid
       
       
       AND A.status IN ( 0, 1 )
       AND A.billallocationlineid <> -1
       AND r.currencyid = c.currencyid
       AND A.inchargeid = F.employeeid 
       AND vdr.currencyid = b.currencyid 
";
                // Filter conditions are appended twice, first from the request's criteria and then
                // from the user's own criteria in LoginDTO, so both sets restrict the rows. Both
                // calls must run before the GROUP BY is appended, because anything added after it
                // would no longer sit in the WHERE clause.
                Querystring = ApplyTargetSalesCollectionReporttemp(Querystring, CriteriaDTO, LoginDTO);
                Querystring = ApplyTargetSalesCollectionReporttemp(Querystring, LoginDTO.UserCriteriaDTO, LoginDTO);
                // A.duedate has to be grouped because Overdue and NonOverdue test it outside an
                // aggregate. The effect is one #temp row per due date. For example, bills of one
                // in-charge in one unit due on three different dates give three rows, each marked
                // overdue or not by comparing its own due date with the period end.
                Querystring = Querystring + @"group by a.inchargeid,c.ouid,A.duedate 
";
                // A plain text replace. Because the tokens sit inside single quotes in the SQL,
                // the formatted date becomes a quoted date literal. This must run before
                // execution, and it replaces every occurrence, including the Fnpendingbill
                // argument.
                Querystring = Querystring.Replace(":periodtodate", periodtodate);
                Querystring = Querystring.Replace(":periodfromdate", periodfromdate);

                // Runs the batch that creates and fills #temp. It has to succeed before either
                // branch below, because both read #temp.
                GenericFrameDAL.ExceuteQuery(Querystring, LoginDTO);

                // Type 0 selects sales and collection per unit and employee; any other value
                // selects per-unit stock movement with summed balances.
                if (Type == 0)
                {
                    // Sales come from TMMHEAD rows of the listed transaction classes, and each
                    // document's employee is the SALESINCHARGEID of its first matching party-unit
                    // account. Target, collection and receivable figures are computed per document
                    // row by OUTER APPLY but repeat the same value on every row of a group, so Max
                    // returns them once. With three documents and a target of 1000, Sum would give
                    // 3000 while Max gives 1000. DaySales and TodayBasic count the period-end date
                    // when the current time is past it, and otherwise count today's date.
                    Querystring = @"select
             :age1 as Age1Value,
:age2 as Age2Value,
:age3 as Age3Value,
         ROW_NUMBER() over(partition by  c.ORGANIZATIONUNITCODE order by  c.ORGANIZATIONUNITCODE) SlNo,
        c.ORGANIZATIONUNITCODE as OUCode,
        c.ORGANIZATIONUNITNAME as OUName,
        Isnull(emp.EMPLOYEECode, 'NONE') as EmployeeCode,
        Isnull(emp.EMPLOYEENAME, 'NONE') as EmployeeName,
        Isnull(Max(saletraget.AMOUNT), 0)          AS SalesTarget,
        Sum(a.TOTALNETVALUE)                       MonthSales,
        Sum(CASE
              WHEN Getdate() > ':periodtodate' THEN
                 CASE
                  WHEN a.DOCUMENTDATE = ':periodtodate' THEN a.TOTALNETVALUE
                  ELSE 0
                END
              ELSE
                CASE
                   WHEN a.DOCUMENTDATE = Cast(Getdate() AS DATE) THEN a.TOTALNETVALUE
                  ELSE 0
                END
            END)                                   DaySales,
        Sum(a.TOTALITEMBASICVALUE)                 MonthBasicValue,
        Sum(CASE
              WHEN Getdate() > ':periodtodate' THEN
                CASE
                  WHEN a.DOCUMENTDATE = ':periodtodate' THEN a.TOTALITEMBASICVALUE 
                  ELSE 0
                END
              ELSE
                CASE
                  WHEN a.DOCUMENTDATE = Cast(Getdate() AS DATE) THEN a.TOTALITEMBASICVALUE
                  ELSE 0
                END
            END)                                   TodayBasic,
        Isnull(Max(dtl.ITEMNETCOST), 0)            COGS,
        Isnull(Max(Collectiontraget.AMOUNT), 0)    AS CollectionTarget,
        Isnull(Max(ABS(voucher.CollectionForMonth)), 0) AS CollectionForMonth,
        Isnull(Max(ABS(voucher.CollectionToday)), 0)    AS CollectionToday,
        Isnull(Max(rec.NetAmt), 0)                 AS Receivable,
             Isnull(Max(rec.PayAmtFc), 0)                 AS PayAmt,
        Isnull(Max(rec.Age1), 0)                   AS AmountPending30,
        Isnull(Max(rec.Age2), 0)                   AS AmountPending60,
        Isnull(Max(rec.Age3), 0)                   AS AmountPending120,
        Isnull(Max(rec.Overdue), 0)                 AS Overdue,
        0.0 as Profit
       
 from   TMMHEAD a
        OUTER apply(SELECT TOP(1) *
                    FROM   MPARTYACCOUNTOU d
                    WHERE  1 = 1
                           AND a.OUID = d.OUID
                           AND a.PARTYID = d.PARTYID)d
        OUTER apply(SELECT aa.TARGETID,
                           aa.OUID,
                           bb.EMPLOYEEID,
                           Sum(bb.AMOUNT) AMOUNT
                     FROM   MTARGETDATA aa,
                           MTARGETDATADETAIL bb
                    WHERE  1 = 1
                           AND aa.TARGETDATAID = bb.TARGETDATAID
                           AND aa.TARGETID = :target
                           AND aa.OUID = a.OUID
                           AND bb.EMPLOYEEID = d.SALESINCHARGEID
                    GROUP  BY aa.TARGETID,
                              aa.OUID,
                              bb.EMPLOYEEID)saletraget
        OUTER apply(SELECT aa.TARGETID,
                           aa.OUID,
                           bb.EMPLOYEEID,
                           Sum(bb.AMOUNT) AMOUNT
                    FROM   MTARGETDATA aa,
                           MTARGETDATADETAIL bb
                    WHERE  1 = 1
                           AND aa.TARGETDATAID = bb.TARGETDATAID
                           AND aa.TARGETID = :collectiontarget
                           AND aa.OUID = a.OUID
                           AND bb.EMPLOYEEID = d.SALESINCHARGEID
                    GROUP  BY aa.TARGETID,
                              aa.OUID,
                              bb.EMPLOYEEID)Collectiontraget
        OUTER apply(SELECT EmployeeId, EmployeeName,EMPLOYEECode
                    FROM   MEMPLOYEE emp
                    WHERE  emp.EMPLOYEEID = d.SALESINCHARGEID) emp
        OUTER apply(SELECT Sum(dtl.ITEMNETCOST) ITEMNETCOST
                    FROM   TMMHEAD head
                           OUTER apply(SELECT TOP(1) *
                                       FROM   MPARTYACCOUNTOU dd
                                       WHERE  1 = 1
                                              AND head.OUID = dd.OUID
                                              AND head.PARTYID = dd.PARTYID)dd,
                           TMMDETAIL dtl
                    WHERE  head.DOCUMENTID = dtl.DOCUMENTID
                           AND head.DOCUMENTID = A.DOCUMENTID
                           AND dd.SALESINCHARGEID = d.SALESINCHARGEID
                           AND dd.OUID = a.OUID) dtl
        OUTER apply(SELECT aa.OUID,
                           cc.INCHARGEID,
                           Sum(cc.ALLOCATEDAMOUNT) CollectionForMonth,
                           Sum(CASE
                                 WHEN Getdate() > ':periodtodate' THEN
                                   CASE
                                     WHEN aa.VOUCHERDATE = ':periodtodate' THEN cc.ALLOCATEDAMOUNT
                                     ELSE 0
                                   END
                                 ELSE
                                   CASE
                                     WHEN aa.VOUCHERDATE = Cast(Getdate() AS DATE) THEN cc.ALLOCATEDAMOUNT
                                     ELSE 0
                                   END
                               END)                CollectionToday
                    FROM   TVOUCHER aa,
                           TVOUCHERDETAIL bb,
                           TBILLALLOCATION cc,
                           MBIZTRANSACTIONTYPE dd
                    WHERE  1 = 1
                           AND aa.VOUCHERID = bb.VOUCHERID
                           AND bb.VOUCHERDETAILID = cc.VOUCHERDETAILID
                           AND aa.BIZTRANSACTIONTYPEID = dd.BIZTRANSACTIONTYPEID
                          AND dd.BIZTRANSACTIONCLASSID  IN ( -1399999988)
                           AND aa.OUID = a.OUID
                           AND cc.INCHARGEID = d.SALESINCHARGEID
                           AND aa.VOUCHERDATE >= ':periodfromdate'
                           AND aa.VOUCHERDATE <= ':periodtodate'
                    GROUP  BY aa.OUID,
                              cc.INCHARGEID)voucher
        OUTER apply(SELECT Sum(Age1)         Age1,
                           Sum(Age2)         Age2,
                           Sum(Age3)         Age3,
                           Sum(AgeFC1)       AgeFC1,
                           Sum(AgeFC2)       AgeFC2,
                           Sum(AgeFC3)       AgeFC3,
                           Sum(RecAmt)       RecAmt,
                           Sum(PayAmt)       PayAmt,
                           Sum(Total)        Total,
                           Sum(Overdue)      Overdue,
                           Sum(NonOverdue)   NonOverdue,
                           Sum(UnAdjusted)   UnAdjusted,
                           Sum(NetAmt)       NetAmt,
                           Sum(RecAmtFC)     RecAmtFC,
                           Sum(PayAmtFC)     PayAmtFC,
                           Sum(TotalFC)      TotalFC,
                           Sum(OverdueFC)    OverdueFC,
                           Sum(NonOverdueFC) NonOverdueFC,
                           Sum(UnAdjustedFC) UnAdjustedFC,
                           Sum(NetAmtFC)     NetAmtFC
                    FROM   #temp temp
                    WHERE  temp.INCHARGEID = d.SALESINCHARGEID
                           AND temp.ouid = a.OUID)rec,
        MBIZTRANSACTIONTYPE b,
        MORGANIZATIONUNIT c
 where  1 = 1
        AND a.BIZTRANSACTIONTYPEID = b.BIZTRANSACTIONTYPEID
        AND b.BIZTRANSACTIONCLASSID IN( -1799999904 )
        and b.BIZTRANSACTIONID in(-1899999980,-1888999796) 
        AND a.OUID = c.OUID 
";
                    // Same two-pass filtering as for #temp, applied to this query's WHERE clause
                    // before its GROUP BY is appended.
                    Querystring = ApplyTargetSalesCollectionReportDetail(Querystring, CriteriaDTO, LoginDTO);
                    Querystring = ApplyTargetSalesCollectionReportDetail(Querystring, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Documents whose party has no sales in-charge get a null employee name and
                    // code, which group together and show as 'NONE'. That gives at most one such
                    // row per unit.
                    Querystring = Querystring + @"group by c.ORGANIZATIONUNITCODE, c.ORGANIZATIONUNITNAME, emp.EMPLOYEENAME,emp.EMPLOYEEcode 
";

                    // SlNo restarts at 1 for each unit code because ROW_NUMBER is partitioned by
                    // that code, so this ordering lists each unit's employees under one numbering
                    // run.
                    Querystring = Querystring + @"order by c.ORGANIZATIONUNITCODE,emp.EMPLOYEEcode
";

                    // This query text is new, so the date tokens in it, including the voucher date
                    // range in the collection apply, need their own replacement.
                    Querystring = Querystring.Replace(":periodtodate", periodtodate);
                    Querystring = Querystring.Replace(":periodfromdate", periodfromdate);
                }
                else
                {

                    // Folds #temp into one row per unit, dropping the in-charge and due-date
                    // split, so the stock query can attach one set of balance totals per unit.
                    Querystring = @"select
       OUID,
       Sum(Age1)         Age1,
       Sum(Age2)         Age2,
       Sum(Age3)         Age3,
       Sum(AgeFC1)       AgeFC1,
       Sum(AgeFC2)       AgeFC2,
       Sum(AgeFC3)       AgeFC3,
       Sum(RecAmt)       RecAmt,
       Sum(PayAmt)       PayAmt,
       Sum(Total)        Total,
       Sum(Overdue)      Overdue,
       Sum(NonOverdue)   NonOverdue,
       Sum(UnAdjusted)   UnAdjusted,
       Sum(NetAmt)       NetAmt,
       Sum(RecAmtFC)     RecAmtFC,
       Sum(PayAmtFC)     PayAmtFC,
       Sum(TotalFC)      TotalFC,
       Sum(OverdueFC)    OverdueFC,
       Sum(NonOverdueFC) NonOverdueFC,
       Sum(UnAdjustedFC) UnAdjustedFC,
       Sum(NetAmtFC)     NetAmtFC
INTO   #temp2
FROM   #temp
GROUP  BY
          OUID 
";

                    Querystring = Querystring.Replace(":periodtodate", periodtodate);
                    Querystring = Querystring.Replace(":periodfromdate", periodfromdate);
                    // #temp2 must exist before the stock query below, which reads it through an
                    // OUTER APPLY.
                    GenericFrameDAL.ExceuteQuery(Querystring, LoginDTO);
                    // The inner query totals the ledger per item, SKU and unit up to the period
                    // end. Post type 0 adds and type 1 subtracts before the period start to give
                    // the opening figure, and the two types are counted separately within the
                    // period. Closing = opening + inward - outward; for example 10 + 5 - 3 = 12.
                    // The #temp2 totals repeat on every item row of a unit, so Max passes them
                    // through once. The outer query keeps items of the listed item types that have
                    // at least one non-zero movement.
                    Querystring = @"Select 
:age1 as Age1Value,
:age2 as Age2Value,
:age3 as Age3Value,

stkledger.OUID as OUId,
ou.ORGANIZATIONUNITCODE as OUCode,
ou.ORGANIZATIONUNITNAME as OUName,
sum(OpeningStock) as TotalOpeningStock,
 sum(case when 0=0 then stkledger.OpeningValue 
      when 0=1 then OpeningStock*isnull(stkledger.TOTALCOST,0)
      when 0=2 then OpeningStock*isnull(stkledger.TOTALCOST,0)
      when 0=3 then OpeningStock*isnull(item.LASTPURCHASERATE,0)
else 0 end) as TotalOpeningValue,
sum(InwardQuantity) as TotalInwardQuantity,
sum (case when 0=0 then stkledger.InwardPostedValue 
      when 0=1 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
      when 0=2 then InwardQuantity*isnull(stkledger.TOTALCOST,0)
      when 0=3 then InwardQuantity*isnull(item.LASTPURCHASERATE,0)
else 0 end) as TotalInwardPostedValue,
sum(OutwardQuantity) as TotalOutwardQuantity,
sum (case when 0=0 then stkledger.OutwardPostedValue 
      when 0=1 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
      when 0=2 then OutwardQuantity*isnull(stkledger.TOTALCOST,0)
      when 0=3 then OutwardQuantity*isnull(item.LASTPURCHASERATE,0)
else 0 end) as TotalOutwardPostedValue,
sum(ClosingStock) as TotalClosingStock,
sum (case when 0=0 then stkledger.ClosingValue 
      when 0=1 then ClosingStock*isnull(stkledger.TOTALCOST,0)
      when 0=2 then ClosingStock*isnull(stkledger.TOTALCOST,0)
      when 0=3 then ClosingStock*isnull(item.LASTPURCHASERATE,0)
else 0 end) as TotalClosingValue,

isnull(Max(stkledger.Recievable),0)  as Receivable,
isnull(Max(stkledger.PayAmt),0)  as PayAmt,
       Isnull(Max(stkledger.AmountPending30), 0)                   AS AmountPending30,
       Isnull(Max(stkledger.AmountPending60), 0)                   AS AmountPending60,
       Isnull(Max(stkledger.AmountPending120), 0)                   AS AmountPending120,
       Isnull(Max(stkledger.Overdue), 0)                 AS Overdue,
     0.0 as LastMonthClosing

 from 
 (select stkledger.itemid,stkledger.skuid,stkledger.ouid, 
 isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
 CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1 
 then stkledger.goodquantity *-1 else 0 end END END ),0) as OpeningStock, 
 isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
 CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
 then stkledger.postedvalue *-1 else 0 end END END),0) as OpeningValue, 
 isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
 CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as InwardQuantity,
 isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
 CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as InwardPostedValue,
 isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
 CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as OutwardQuantity, 
 isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
 CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as OutwardPostedValue,  
 isnull( sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
 CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE CASE WHEN stkledger.stockposttype=1 
 then stkledger.goodquantity *-1 else 0 end END END ),0)+
 isnull( sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
 CASE WHEN stkledger.stockposttype=0 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) - 
 isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
 CASE WHEN stkledger.stockposttype=1 THEN stkledger.goodquantity ELSE 0 END ELSE 0 END),0) as ClosingStock, 
 isnull(sum(CASE WHEN stkledger.stockledgerdate<':periodfromdate' THEN 
 CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE CASE WHEN stkledger.stockposttype=1 
 then stkledger.postedvalue *-1 else 0 end END END),0) + 
 isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN  
 CASE WHEN stkledger.stockposttype=0 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) - 
 isnull(sum(CASE WHEN stkledger.stockledgerdate>=':periodfromdate'  AND stkledger.stockledgerdate <= ':periodtodate'  THEN 
 CASE WHEN stkledger.stockposttype=1 THEN stkledger.postedvalue ELSE 0 END ELSE 0 END),0) as ClosingValue  
,max(c.totalcost) totalcost,
ISNULL(max(Rec.NETAMT),0) as Recievable,
 
       Isnull(Max(Rec.Age1), 0)                   AS AmountPending30,
       Isnull(Max(Rec.Age2), 0)                   AS AmountPending60,
       Isnull(Max(Rec.Age3), 0)                   AS AmountPending120,
       Isnull(Max(Overdue), 0)                 AS Overdue,
            Isnull(Max(PayAmtFC), 0)                 AS PayAmt

from 

 TSTOCKLEDGER stkledger 
left outer join VPRODUCTCOST c on(stkledger.itemid=c.itemid and stkledger.skuid=c.skuid and c.ouid =stkledger.OUId and c.TYPE =0  and c.todate>=':periodtodate' and c.fromdate<=':periodtodate')
outer apply(select * froM #temp2 Rec where Rec.OUId=stkledger.OUId) Rec
,mstore store
 where 
 stkledger.sTOCKPOSTTYPE IN(0,1)  
and stkledger.storeid=store.storeid
  
  and  stkledger.locationtype in(0)  
and stkledger.stockledgerdate<=':periodtodate'

group by 
stkledger.itemid,stkledger.skuid,stkledger.ouid  ) stkledger 

,MITEM item
,mitemou im,
MSKU sku,

MUOM uom,
MMATERIALACCOUNT material,
MACCOUNT account,
MGCM gcm 
,MORGANIZATIONUNIT ou
where 
 stkledger.itemid=item.itemid 
  and stkledger.skuid=sku.skuid 
  and item.stockuomid=uom.uomid 
  and stkledger.OUID=ou.OUID

  AND item.MATERIALACCOUNTID  = material.MATERIALACCOUNTID 
  AND material.STOCKACCOUNTID  = account.ACCOUNTID 
  and item.itemtypeid=gcm.gcmid 
  and item.itemid=im.itemid
and( gcm.gcmtypeid=-1799999998 or gcm.gcmtypeid=-1)
  and  ( OpeningStock <> 0 
  or  OpeningValue <> 0 
  or  InwardQuantity <>0 
  or OutwardQuantity <>0  
  or  OutwardPostedValue <>0  
  or ClosingStock<>0 
  or  ClosingValue<>0) 
";

                    // Filter conditions from the request and then the user criteria are appended
                    // to the outer WHERE clause before the grouping below.
                    Querystring = ApplyTargetSalesCollectionReportSummary(Querystring, CriteriaDTO, LoginDTO);
                    Querystring = ApplyTargetSalesCollectionReportSummary(Querystring, LoginDTO.UserCriteriaDTO, LoginDTO);

                    // Collapses the item-level rows to one row per unit, which is the grain of the
                    // receivable totals taken from #temp2.
                    Querystring = Querystring + @"group  by stkledger.OUID,ou.ORGANIZATIONUNITCODE,ou.ORGANIZATIONUNITNAME
";
                          
                    
                    Querystring = Querystring + @"order  by ou.ORGANIZATIONUNITCODE
";

                    Querystring = Querystring.Replace(":periodtodate", periodtodate);
                    Querystring = Querystring.Replace(":periodfromdate", periodfromdate);
                }
                // Names and values are written side by side, so the name at each position belongs
                // to the value at the same position in Parameters. Both arrays hold nine entries,
                // and a new token must be added to both at the same index.
                string[] SearchStrings = new string[] { "periodfromdate", "periodtodate", "replacefilterou", "ouid", "age1", "age2", "age3",
                "target","collectiontarget"};
                object[] Parameters = new object[] { periodfromdate, periodtodate, replacefilterou, ouids, Age1, Age2, Age3, Target,CollectionTarget };
                // Fills the remaining named tokens, such as :age1, :target and :collectiontarget,
                // in whichever final query was built. It runs after the date replacements.
                Querystring = CommonFunctionFrameDAL.ChangedByNamedParam(Querystring, SearchStrings, Parameters);
                Querystring = CommonFunctionFrameDAL.ChangedByNamedParam(Querystring, SearchStrings, Parameters);//Twice because of Conatns

                // Only the non-count path runs the final SELECT. FirstNumber and MaxResult are
                // passed with it for paging, and it is run through the same data-access object
                // that created the temp tables.
                if (!Count)
                {
                    return GenericFrameDAL.ExceuteSelectQuerySameSession<TargetSalesAnalysisDTO>(Querystring, LoginDTO, FirstNumber, MaxResult);   //Object of TargetSalesAnalysis
                }
                else
                {
                    // In count mode the temp-table batches have already run, but the final query
                    // text is not executed. The caller receives one DTO whose NumberOfRecords is
                    // 0.
                    List<TargetSalesAnalysisDTO> TargetSalesAnalysisDTO = new List<TargetSalesAnalysisDTO>();
                    TargetSalesAnalysisDTO ATargetSalesAnalysisDTO = new TargetSalesAnalysisDTO();
                    ATargetSalesAnalysisDTO.NumberOfRecords = 0;
                    TargetSalesAnalysisDTO.Add(ATargetSalesAnalysisDTO);
                    return TargetSalesAnalysisDTO;
                }


            }
            catch (Exception ex)
            {
                // Any exception from criteria parsing or query execution passes to the caller
                // unchanged in type.
                throw ex;
            }
            finally
            {
                // Only the local references are cleared here; no close or dispose call is made on
                // either object.
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
    }
}

/*
 * Builds a statistics report for a period and returns it as one JSON string. GetStatisticsReport
 * reads the period dates and the ouid, business transaction and transaction type ids from the
 * first criteria section. ToIdList cleans each id list, and the method turns the lists into SQL
 * filter fragments. It then runs ten SQL texts in turn on one lazy-loading DAL instance, each
 * after its :name tokens are handed with the dates and fragments to ChangedByNamedParam. The ten
 * result lists fill one StatisticsReportHeadDTO, which is serialised before the DAL is committed;
 * any failure rolls the DAL back and is rethrown.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using Evrenia;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Report;
using TalraVia.DTO.Margin;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {




        #region 6. Statistics Report Methods
        /// <summary>
        /// 6.1	GetStatistics Report-     Gets the GetStatistics Report
        /// </summary>
        /// <param name="FirstNumber"> The first number</param>
        /// <param name="MaxResult"> The max result</param>
        /// <param name="CriteriaDTO">The criteria DTO</param>
        /// <param name="LoginDTO">The login DTO</param>
        /// <returns>Returns  Statistics Report</returns>
        public string GetStatisticsReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO,
       LoginDTO LoginDTO)
        {
            // One helper instance has three jobs here: converting epoch values while the criteria
            // are parsed, substituting tokens into every query, and serialising the finished
            // report. It is created before the try block, so it exists in every path, and the
            // finally block drops the reference.
            ICommonFunctionFrameDAL _icommonDAL = new CommonFunctionFrameDAL();
            StatisticsReportHeadDTO _statisticsReportDTO = null;

            // This stays null until the criteria are parsed. The catch block tests it for null, so
            // an earlier failure skips the Rollback call and is simply rethrown. Such failures
            // include a null CriteriaDTO, a missing section, or a FieldValue that Convert.ToInt64
            // cannot read.
            IGenericLazyLoadingFrameDAL _igenericLazyLoadingFrameDAL = null;
            try
            {

                // The ten queries reuse this string in turn. Each section assigns fresh text, may
                // append to it, replaces it with the substituted text and runs it. A section must
                // therefore finish its ExceuteSelectQuery call before the next assignment
                // overwrites the string.
                string _sqlQuery = " ";
                // The period bounds are held as yyyy/MM/dd strings. Every query writes them inside
                // single quotes, as in ':periodfromdate', so the substituted value becomes a
                // quoted literal in the SQL. If the criteria carry no such date, the variable
                // keeps its initial empty string.
                string _periodfromdate = "";
                string _periodtodate = "";
                // This holds the cleaned id list of the last ouid criterion seen. The queries
                // filter by ouid through _replacefilter, which collects every ouid criterion, not
                // through this value.
                string _ouid = "";
                // Like _ouid, these two keep only the latest cleaned list. The queries get the
                // transaction and type restrictions through _replacefilter3 and _replacefilter4,
                // which accumulate instead.
                string _biztransactionid = "";
                string _biztransactiontypeid = "";


                // This is the fragment for the :replacefilter token. Each ouid criterion appends "
                // and  a.ouid in(...)", so the fragment begins with "and" and must follow an
                // existing condition; when it is empty, no ouid restriction is added. It binds to
                // whatever table each query aliases as a: tvoucher in the collection and cash
                // summaries, and TCOUNTEROPERATION inside the cash summary's subquery. Any edited
                // query must therefore keep an alias a that has an ouid column.
                string _replacefilter = "";
                // This is the fragment for :biztransactionreplacefilter, written with alias a. The
                // transaction id and the type criteria both append to it. When both are given it
                // holds two AND clauses, for example " and  a.BIZTransactionId in(5,7) and
                // a.BIZTransactionTypeId in(3)".
                string _replacefilter3 = "";
                // This carries the same clauses as _replacefilter3 but on alias e. It feeds
                // :biztransctiontypereplacefilter, a token that appears only in the two collection
                // summaries and the cash summary, where e is Mbiztransactiontype. The token
                // spelling in those texts and in the name arrays must stay identical.
                string _replacefilter4 = "";

                // A null CriteriaDTO stops the report before the DAL or any query exists, so there
                // is nothing to roll back.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }



                // Only the first section's attributes are read; any further sections are ignored.
                // A null or empty section list, or an attribute with a null FieldName, throws
                // inside this loop. Names are compared after ToLower, so "PeriodFromDate" and
                // "periodfromdate" both match, and an unknown name is skipped silently. The order
                // of attributes does not matter, except that when a date criterion repeats, its
                // last value wins.
                for (int X = 0; X <= CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count - 1; X++)
                {
                    // FieldValue is read as a whole number and turned into a date by FromEpoch,
                    // and only the date part survives the format. A non-numeric value makes
                    // Convert.ToInt64 throw a FormatException. In a .NET custom format the "/"
                    // stands for the current culture's date separator, so the exact text placed in
                    // the query depends on the thread culture.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[X].FieldName.ToLower() == "periodfromdate")
                    {
                        _periodfromdate = _icommonDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[X].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[X].FieldName.ToLower() == "periodtodate")
                    {
                        _periodtodate = _icommonDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[X].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    // Each ouid criterion appends its own clause. Two ouid attributes therefore
                    // give " and  a.ouid in(1,2) and  a.ouid in(3)", which only rows matching both
                    // lists pass, while _ouid keeps just the last list.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[X].FieldName.ToLower() == "ouid")
                    {
                        // ToIdList keeps only the numeric parts. For example, a FieldValue of "12,
                        // 34,abc" becomes "12,34", which then goes straight into the in(...) list.
                        _ouid = ToIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[X].FieldValue);
                        _replacefilter = _replacefilter + " and  a.ouid in(" + _ouid + ")";
                    }

                    // One transaction id list restricts both fragments at once. Queries that use
                    // either token therefore see the same restriction, each through its own table
                    // alias.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[X].FieldName.ToLower() == "biztransactionid")
                    {
                        _biztransactionid = ToIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[X].FieldValue);
                        _replacefilter3 = _replacefilter3 + " and  a.BIZTransactionId in(" + _biztransactionid + ")";
                        _replacefilter4 = _replacefilter4 + " and  e.BIZTransactionId in(" + _biztransactionid + ")";
                    }
                    // This mirrors the transaction id branch. A type list "3,9" adds " and
                    // a.BIZTransactionTypeId in(3,9)" to _replacefilter3 and the same clause with
                    // e. to _replacefilter4.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[X].FieldName.ToLower() == "biztransactiontypeid")
                    {
                        _biztransactiontypeid = ToIdList(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[X].FieldValue);
                        _replacefilter3 = _replacefilter3 + " and  a.BIZTransactionTypeId in(" + _biztransactiontypeid + ")";
                        _replacefilter4 = _replacefilter4 + " and  e.BIZTransactionTypeId in(" + _biztransactiontypeid + ")";
                    }
                }


                // The DAL is created only after every criterion has parsed, and it runs all ten
                // queries. The single Commit after serialisation and the Rollback in the catch
                // block both act on this one instance.
                _igenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);



                // This is set only by the final serialisation, and the method returns it from
                // inside the try block.
                string _returnText = "";



                // The report object is filled only after every query has run, so a failure in any
                // query leaves no partial report to return.
                _statisticsReportDTO = new StatisticsReportHeadDTO();
                List<StatisticsBIZTypeDTO> _statisticsBIZTypeList = new List<StatisticsBIZTypeDTO>();

                // Counts vouchers by status and pending documents per business transaction type.
                // The first branch reads tvoucher rows dated in the period: status 0, 1, 2 and 3
                // go to UnApproved, Active, Cancelled and Amended, while Totalnumber counts every
                // voucher, so any other status shows only in the total. The second branch reads
                // tmmhead documents against vpendingallocationdetail. The outer select sums both
                // branches per class, code and name, giving one row per type. Type id -1 is left
                // out of both branches.
                _sqlQuery = "select a.classname as ClassName,\r\n" +
      "                   a.code as Code,\r\n" +
      "                   a.name as Name,\r\n" +
      "                   Sum(a.unapproved)     UnApproved,\r\n" +
      "                   Sum(a.Active)         Active,\r\n" +
      "                   Sum(a.Cancelled)      Cancelled,\r\n" +
      "                   Sum(a.Amended)        Amended,\r\n" +
      "                   Sum(a.Totalnumber)    Totalnumber,\r\n" +
      "                   Sum(PendingDocuments) PendingDocuments,\r\n" +
      "                   Sum(PendingRows)      PendingRows\r\n" +
      "            from   (SELECT c.biztransactionclassname AS ClassName,\r\n" +
      "                           a.biztransactiontypecode  Code,\r\n" +
      "                           a.biztransactiontypename  Name,\r\n" +
      "                           Sum (CASE\r\n" +
      "                                  WHEN b.status = 0 THEN 1\r\n" +
      "                                  ELSE 0\r\n" +
      "                                END)                 UnApproved,\r\n" +
      "                           Sum (CASE\r\n" +
      "                                  WHEN b.status = 1 THEN 1\r\n" +
      "                                  ELSE 0\r\n" +
      "                                END)                 Active,\r\n" +
      "                           Sum (CASE\r\n" +
      "                                  WHEN b.status = 2 THEN 1\r\n" +
      "                                  ELSE 0\r\n" +
      "                                END)                 Cancelled,\r\n" +
      "                           Sum (CASE\r\n" +
      "                                  WHEN b.status = 3 THEN 1\r\n" +
      "                                  ELSE 0\r\n" +
      "                                END)                 Amended,\r\n" +
      "                           Count(b.voucherid)        Totalnumber,\r\n" +
      "                           0                         PendingDocuments,\r\n" +
      "                           0                         PendingRows\r\n" +
      "                    FROM   mbiztransactiontype a,\r\n" +
      "                           tvoucher b,\r\n" +
      "                           mbiztransactionclass c\r\n" +
      "                    WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
      "                           AND a.biztransactionclassid = c.biztransactionclassid\r\n" +
      "                           AND b.voucherdate BETWEEN ':periodfromdate' AND ':periodtodate' \r\n" +
      "                           :replacefilter\r\n" +
      "            :biztransactionreplacefilter\r\n" +
      "                           AND a.biztransactiontypeid <> -1\r\n" +
      "                    GROUP  BY c. biztransactionclassname,\r\n" +
      "                              a.biztransactiontypecode,\r\n" +
      "                              a.biztransactiontypename\r\n" +
      "                    UNION ALL\r\n" +
      "                    SELECT c.biztransactionclassname as ClassName,\r\n" +
      "                           a.biztransactiontypecode       Code,\r\n" +
      "                           a.biztransactiontypename       Name,\r\n" +
      "                           0                              UnApproved,\r\n" +
      "                           0                              Active,\r\n" +
      "                           0                              Cancelled,\r\n" +
      "                           0                              Amended,\r\n" +
      "                           0                              Totalnumber,\r\n" +
      "                           Count(DISTINCT objectheaderid) PendingDocuments,\r\n" +
      "                           Count(allotedallocationid)     PendingRows\r\n" +
      "                    FROM   mbiztransactiontype a,\r\n" +
      "                           tmmhead b\r\n" +
      "                           LEFT OUTER JOIN vpendingallocationdetail d\r\n" +
      "                             ON ( b.documentid = d.objectheaderid\r\n" +
      "                                  AND b.biztransactiontypeid = d.biztransactiontypeid ),\r\n" +
      "                           mbiztransactionclass c\r\n" +
      "                    WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
      "                           AND a.biztransactionclassid = c.biztransactionclassid\r\n" +
      "                           AND b.Documentdate BETWEEN ':periodfromdate' AND ':periodtodate'\r\n" +
      "            :replacefilter\r\n" +
      "              :biztransactionreplacefilter\r\n" +
      "                           AND a.biztransactiontypeid <> -1\r\n" +
      "                    GROUP  BY c. biztransactionclassname,\r\n" +
      "                              a.biztransactiontypecode,\r\n" +
      "                              a.biztransactiontypename) a\r\n" +
      "            group  by a.classname,\r\n" +
      "                      a.code,\r\n" +
      "                      a.name  \r\n";



                // The names and values are listed in matching order, with each name mirroring a
                // :token in the text. Here "biztransactionreplacefilter" takes _replacefilter3 and
                // "biztransctiontypereplacefilter" takes _replacefilter4. Adding a name without
                // its value at the same position would misalign every later pair. The returned
                // text replaces _sqlQuery before it runs.
                _sqlQuery = _icommonDAL.ChangedByNamedParam(_sqlQuery, new string[] {
                "periodfromdate",
                "periodtodate",
                "replacefilter",
                "biztransactionreplacefilter" ,
              "biztransctiontypereplacefilter" },
                 new object[] {
                _periodfromdate,
                _periodtodate,
                _replacefilter,
                _replacefilter3,
                _replacefilter4
             });

                // Example of the merge: a type has vouchers with status 1, 1 and 2, plus two
                // documents, one of which has four pending allocation rows. The branches give
                // (Active 2, Cancelled 1, Totalnumber 3) and (PendingDocuments 1, PendingRows 4),
                // and the outer sums join them into one row. The left join keeps documents without
                // pending rows, but with null ids, so they add zero to both pending counts.
                _statisticsBIZTypeList = _igenericLazyLoadingFrameDAL.ExceuteSelectQuery<StatisticsBIZTypeDTO>(_sqlQuery, LoginDTO, -1, -1, null);



                List<StatisticsCollectionSummaryDTO> _statisticsCollectionSummaryList = new List<StatisticsCollectionSummaryDTO>();


                // Totals voucher amounts per instrument for the logged-in counter operation. Each
                // voucher detail left-joins its instruments. Every instrument row contributes its
                // instrumentamount, and a detail with no instrument falls back through ISNULL to
                // its own voucheramount. Receipt sums detail type 0, Payment sums type 1, and
                // Amount adds type 0 and subtracts every other type. For example, a type 0 detail
                // of 100 without instruments and a type 1 detail of 30 on one instrument give
                // Receipt 100, Payment 30 and Amount 70 in the rollup total.
                _sqlQuery = "select Isnull(d.instrumentname, 'Total') AS InstrumentName,\r\n" +
    "                   Sum(CASE b.detailtype\r\n" +
    "                         WHEN 0 THEN Isnull(c.instrumentamount, b.voucheramount)\r\n" +
    "                         ELSE 0\r\n" +
    "                       END)                          AS Receipt,\r\n" +
    "                   Sum(CASE b.detailtype\r\n" +
    "                         WHEN 1 THEN Isnull(c.instrumentamount, b.voucheramount)\r\n" +
    "                         ELSE 0\r\n" +
    "                       END)                          AS Payment,\r\n" +
    "                   Sum(CASE b.detailtype\r\n" +
    "                         WHEN 0 THEN Isnull(c.instrumentamount, b.voucheramount)\r\n" +
    "                         ELSE Isnull(c.instrumentamount, b.voucheramount) * -1\r\n" +
    "                       END)                          AS Amount\r\n" +
    "            from   tvoucher a,\r\n" +
    "                   tvoucherdetail b\r\n" +
    "                   LEFT OUTER JOIN tinstrument c\r\n" +
    "                     ON ( b.voucherdetailid = c.voucherdetailid )\r\n" +
    "                   LEFT OUTER JOIN minstrument d\r\n" +
    "                     ON ( c.instrumentid = d.instrumentid ),\r\n" +
    "                   Mbiztransactiontype e,\r\n" +
    "                   Mbiztransactionclass f\r\n" +
    "            where  a.voucherid = b.voucherid\r\n" +
    "                   AND a.biztransactiontypeid = e.biztransactiontypeid\r\n" +
    "                   AND e.BIZTRANSACTIONCLASSID = f.BIZTRANSACTIONCLASSID\r\n" +
    "           \r\n" +
     "                   AND a.counteroperationid = :counteroperationid\r\n" +
      "                  :replacefilter\r\n" +
    "                 :biztransctiontypereplacefilter\r\n" +

    "                   AND a.voucherdate BETWEEN ':periodfromdate' AND ':periodtodate' \r\n";


                // The class restriction is appended after the token lines and before GROUP BY so
                // that it joins the WHERE conditions. This class id is the only point where the
                // two collection queries differ.
                _sqlQuery = _sqlQuery + "AND e.BIZTRANSACTIONCLASSID IN ( -1799999904 )\r\n";
                // WITH ROLLUP adds a row with a null instrumentname that sums every instrument,
                // and ISNULL labels it "Total". Details without any instrument also group under a
                // null name, so they appear as a second row named "Total" beside the rollup row.
                _sqlQuery = _sqlQuery + "group  by d.instrumentname WITH rollup\r\n";




                // This call adds counteroperationid, paired with LoginDTO.CounterOperationId as
                // the fourth name and fourth value. Its token is written unquoted in the text,
                // unlike the dates, which sit inside quotes.
                _sqlQuery = _icommonDAL.ChangedByNamedParam(_sqlQuery, new string[] {
                "periodfromdate",
                "periodtodate",
                "replacefilter",
                "counteroperationid",
                "biztransactionreplacefilter" ,
              "biztransctiontypereplacefilter" },
                 new object[] {
                _periodfromdate,
                _periodtodate,
                _replacefilter,
                LoginDTO.CounterOperationId,
                _replacefilter3,
                _replacefilter4
             });


                // This list holds the instrument rows for class -1799999904, with the rollup total
                // included, and becomes CollectionSummary.
                _statisticsCollectionSummaryList = _igenericLazyLoadingFrameDAL.ExceuteSelectQuery<StatisticsCollectionSummaryDTO>(_sqlQuery, LoginDTO, -1, -1, null);






                List<StatisticsCollectionSummaryDTO> _statisticsCollectionSummaryListReturn = new List<StatisticsCollectionSummaryDTO>();



                // This text repeats the collection summary query line for line. A change to one
                // has to be copied to the other to keep the two lists comparable.
                _sqlQuery = "select Isnull(d.instrumentname, 'Total') AS InstrumentName,\r\n" +
    "                   Sum(CASE b.detailtype\r\n" +
    "                         WHEN 0 THEN Isnull(c.instrumentamount, b.voucheramount)\r\n" +
    "                         ELSE 0\r\n" +
    "                       END)                          AS Receipt,\r\n" +
    "                   Sum(CASE b.detailtype\r\n" +
    "                         WHEN 1 THEN Isnull(c.instrumentamount, b.voucheramount)\r\n" +
    "                         ELSE 0\r\n" +
    "                       END)                          AS Payment,\r\n" +
    "                   Sum(CASE b.detailtype\r\n" +
    "                         WHEN 0 THEN Isnull(c.instrumentamount, b.voucheramount)\r\n" +
    "                         ELSE Isnull(c.instrumentamount, b.voucheramount) * -1\r\n" +
    "                       END)                          AS Amount\r\n" +
    "            from   tvoucher a,\r\n" +
    "                   tvoucherdetail b\r\n" +
    "                   LEFT OUTER JOIN tinstrument c\r\n" +
    "                     ON ( b.voucherdetailid = c.voucherdetailid )\r\n" +
    "                   LEFT OUTER JOIN minstrument d\r\n" +
    "                     ON ( c.instrumentid = d.instrumentid ),\r\n" +
    "                   Mbiztransactiontype e,\r\n" +
    "                   Mbiztransactionclass f\r\n" +
    "            where  a.voucherid = b.voucherid\r\n" +
    "                   AND a.biztransactiontypeid = e.biztransactiontypeid\r\n" +
    "                   AND e.BIZTRANSACTIONCLASSID = f.BIZTRANSACTIONCLASSID\r\n" +
    "           \r\n" +
     "                   AND a.counteroperationid = :counteroperationid\r\n" +
      "                  :replacefilter\r\n" +
    "                 :biztransctiontypereplacefilter\r\n" +

    "                   AND a.voucherdate BETWEEN ':periodfromdate' AND ':periodtodate' \r\n";


                // Class -1799999903 is the only difference from the previous collection query; its
                // rows become CollectionSummaryReturn.
                _sqlQuery = _sqlQuery + "AND e.BIZTRANSACTIONCLASSID IN ( -1799999903 )\r\n";
                _sqlQuery = _sqlQuery + "group  by d.instrumentname WITH rollup\r\n";




                _sqlQuery = _icommonDAL.ChangedByNamedParam(_sqlQuery, new string[] {
                "periodfromdate",
                "periodtodate",
                "replacefilter",
                "counteroperationid",
                "biztransactionreplacefilter" ,
              "biztransctiontypereplacefilter" },
                 new object[] {
                _periodfromdate,
                _periodtodate,
                _replacefilter,
                LoginDTO.CounterOperationId,
                _replacefilter3,
                _replacefilter4
             });


                _statisticsCollectionSummaryListReturn = _igenericLazyLoadingFrameDAL.ExceuteSelectQuery<StatisticsCollectionSummaryDTO>(_sqlQuery, LoginDTO, -1, -1, null);





                List<StatisticsChargeSummaryDTO> _statisticsChargeSummaryList = new List<StatisticsChargeSummaryDTO>();



                // Lists every document or voucher line behind the period's movements, one row
                // each, under a serial number. Rows 1 and 2 are tmmhead documents with
                // MODEOFPAYMENT 0 in classes -1799999904 and -1799999903, whose TOTALNETVALUE
                // becomes Received or Paid. Rows 3 and 4 are voucher details of type 0 and 1 on
                // accounts of type 0 or 1 in classes -1399999988 and -1399999997. Row 5 is class
                // -1399999994, limited to account type 0 and split by detail type. Row 9 takes
                // every other class, plus the two -17 classes when POSTEDFROMTYPE is 0. Every
                // branch's WHERE clause excludes status 2.
                _sqlQuery = "select 1                      SlNo,\r\n" +
                   "                'Cash Bill Sale Value' Particulars,\r\n" +
                   "               c.partycode            Code,\r\n" +
                   "               c.partyname            Name,\r\n" +
                   "               b.DOCUMENTDATE         DocumentDate,\r\n" +
                   "               b.DOCUMENTNUMBER       DocumentNumber,\r\n" +
                   "               ( CASE\r\n" +
                   "                   WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                   ELSE\r\n" +
                   "                     CASE\r\n" +
                   "                       WHEN b.modeofpayment = 0 THEN b.TOTALNETVALUE\r\n" +
                   "                       ELSE 0\r\n" +
                   "                     END\r\n" +
                   "                 END )                Received,\r\n" +
                   "               0                      Paid\r\n" +
                   "                FROM   mbiztransactiontype a,\r\n" +
                   "                       tmmhead b,\r\n" +
                   "                       MPARTY c\r\n" +
                   "                WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                   "                       AND b.MODEOFPAYMENT = 0\r\n" +
                   "                       AND b.PARTYID = c.partyid\r\n" +
                   "                       AND b.STATUS NOT IN ( 2 )\r\n" +
                   "                       AND b.Documentdate BETWEEN  ':periodfromdate' AND ':periodtodate'\r\n" +
                   "                       :replacefilter\r\n" +
      "                        :biztransactionreplacefilter\r\n" +
                   "                       AND a.BIZTRANSACTIONCLASSID IN ( -1799999904 ) \r\n" +
                   "                UNION ALL\r\n" +
                   "                SELECT 2                         SlNo,\r\n" +
                   "                       'Cash Sales Return Value' Particulars,\r\n" +
                   "                       c.partycode               Code,\r\n" +
                   "                       c.partyname               Name,\r\n" +
                   "                       b.DOCUMENTDATE            DocumentDate,\r\n" +
                   "                       b.DOCUMENTNUMBER          DocumentNumber,\r\n" +
                   "                       0                         Received,\r\n" +
                   "                       ( CASE\r\n" +
                   "                           WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                           ELSE\r\n" +
                   "                             CASE\r\n" +
                   "                               WHEN b.modeofpayment = 0 THEN b.TOTALNETVALUE\r\n" +
                   "                               ELSE 0\r\n" +
                   "                             END\r\n" +
                   "                         END )                   Paid\r\n" +
                   "                FROM   mbiztransactiontype a,\r\n" +
                   "                       tmmhead b,\r\n" +
                   "                       MPARTY c\r\n" +
                   "                WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                   "                       AND b.MODEOFPAYMENT = 0\r\n" +
                   "                       AND b.PARTYID = c.PARTYID\r\n" +
                   "                       AND b.STATUS NOT IN ( 2 )\r\n" +
                   "                       AND b.Documentdate BETWEEN  ':periodfromdate' AND ':periodtodate' --filter\r\n" +
                   "                       :replacefilter\r\n" +
      "                        :biztransactionreplacefilter\r\n" +
                   "                       AND a.BIZTRANSACTIONCLASSID IN ( -1799999903 )\r\n" +


                   "                UNION ALL\r\n" +
                   "                SELECT 3               SlNo,\r\n" +
                   "                       'Receipts '     Particulars,\r\n" +
                   "                       e.ACCOUNTCODE   Code,\r\n" +
                   "                       e.ACCOUNTNAME   Name,\r\n" +
                   "                       b.VOUCHERDATE   DocumentDate,\r\n" +
                   "                       b.voucherNUMBER DocumentNumber,\r\n" +
                   "                       ( CASE\r\n" +
                   "                           WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                           ELSE c.voucheramount\r\n" +
                   "                         END )         Received,\r\n" +
                   "                       0               Paid\r\n" +
                   "                FROM   mbiztransactiontype a,\r\n" +
                   "                       tvoucher b,\r\n" +
                   "                       TVOUCHERDETAIL c,\r\n" +
                   "                       MACCOUNT d,\r\n" +
                   "                       MACCOUNT e\r\n" +
                   "                WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                   "                       AND b.VOUCHERID = c.VOUCHERID\r\n" +
                   "                       AND c.VOUCHERACCOUNTID = d.ACCOUNTID\r\n" +
                   "                       AND d.ACCOUNTTYPE IN ( 0, 1 )\r\n" +
                   "                       AND c.DETAILTYPE = 0\r\n" +
                   "                       AND b.MAINACCOUNTID = e.ACCOUNTID\r\n" +
                   "                       AND b.STATUS NOT IN ( 2 )\r\n" +
                   "                       AND b.voucherdate BETWEEN  ':periodfromdate' AND ':periodtodate'\r\n" +
                   "                       :replacefilter\r\n" +
      "                        :biztransactionreplacefilter\r\n" +
                   "                       AND a.BIZTRANSACTIONCLASSID IN ( -1399999988 ) \r\n" +
                   "                UNION ALL\r\n" +
                   "                SELECT 4               SlNo,\r\n" +
                   "                       'Payments '     Particulars,\r\n" +
                   "                       e.ACCOUNTCODE   Code,\r\n" +
                   "                       e.ACCOUNTNAME   Name,\r\n" +
                   "                       b.VOUCHERDATE   DocumentDate,\r\n" +
                   "                       b.voucherNUMBER DocumentNumber,\r\n" +
                   "                       0               Received,\r\n" +
                   "                       ( CASE\r\n" +
                   "                           WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                           ELSE c.voucheramount\r\n" +
                   "                         END )         Paid\r\n" +
                   "                FROM   mbiztransactiontype a,\r\n" +
                   "                       tvoucher b,\r\n" +
                   "                       TVOUCHERDETAIL c,\r\n" +
                   "                       MACCOUNT d,\r\n" +
                   "                       MACCOUNT e\r\n" +
                   "                WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                   "                       AND b.VOUCHERID = c.VOUCHERID\r\n" +
                   "                       AND c.VOUCHERACCOUNTID = d.ACCOUNTID\r\n" +
                   "                       AND b.MAINACCOUNTID = e.ACCOUNTID\r\n" +
                   "                       AND d.ACCOUNTTYPE IN ( 0, 1 )\r\n" +
                   "                       AND c.DETAILTYPE = 1 \r\n" +
                 "                       AND b.STATUS NOT IN ( 2 )\r\n" +
                   "                       AND b.voucherdate BETWEEN  ':periodfromdate' AND ':periodtodate' \r\n" +
                   "                       :replacefilter\r\n" +
      "                        :biztransactionreplacefilter\r\n" +
                   "                       AND a.BIZTRANSACTIONCLASSID IN ( -1399999997 )\r\n" +

                   "                UNION ALL\r\n" +
                   "                SELECT 5               SlNo,\r\n" +
                   "                       'Transfer'      Particulars,\r\n" +
                   "                       e.accountcode   Code,\r\n" +
                   "                       e.accountname   Name,\r\n" +
                   "                       b.VOUCHERDATE   DocumentDate,\r\n" +
                   "                       b.voucherNUMBER DocumentNumber,\r\n" +
                   "                       ( CASE\r\n" +
                   "                           WHEN c.DETAILTYPE = 0 THEN\r\n" +
                   "                             CASE\r\n" +
                   "                               WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                               ELSE c.voucheramount\r\n" +
                   "                             END\r\n" +
                   "                           ELSE 0\r\n" +
                   "                         END )         Received,\r\n" +
                   "                       ( CASE\r\n" +
                   "                           WHEN c.DETAILTYPE = 1 THEN\r\n" +
                   "                             CASE\r\n" +
                   "                               WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                               ELSE c.voucheramount\r\n" +
                   "                             END\r\n" +
                   "                           ELSE 0\r\n" +
                   "                         END )         Paid\r\n" +
                   "                FROM   mbiztransactiontype a,\r\n" +
                   "                       tvoucher b,\r\n" +
                   "                       TVOUCHERDETAIL c,\r\n" +
                   "                       MACCOUNT d,\r\n" +
                   "                       MACCOUNT e\r\n" +
                   "                WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                   "                       AND b.VOUCHERID = c.VOUCHERID\r\n" +
                   "                       AND c.VOUCHERACCOUNTID = d.ACCOUNTID\r\n" +
                   "                       AND b.MAINACCOUNTID = e.ACCOUNTID\r\n" +
                   "\r\n" +
                   "\r\n" +
                   "            AND d.ACCOUNTTYPE IN ( 0) \r\n" +
                   "\r\n" +
                   "                       AND b.STATUS NOT IN ( 2 )\r\n" +
                   "                       AND b.voucherdate BETWEEN  ':periodfromdate' AND ':periodtodate'\r\n" +
                   "                       :replacefilter\r\n" +
      "                        :biztransactionreplacefilter\r\n" +
                   "                       AND a.BIZTRANSACTIONCLASSID IN ( -1399999994 ) \r\n" +
                   "            \r\n" +
            "                UNION ALL\r\n" +
                   "                SELECT 9               SlNo,\r\n" +
                   "                       'Others'        Particulars,\r\n" +
                   "                       e.ACCOUNTCODE   Code,\r\n" +
                   "                       e.ACCOUNTNAME   Name,\r\n" +
                   "                       b.VOUCHERDATE   DocumentDate,\r\n" +
                   "                       b.voucherNUMBER DocumentNumber,\r\n" +
                   "                       ( CASE\r\n" +
                   "                           WHEN c.DETAILTYPE = 0 THEN\r\n" +
                   "                             CASE\r\n" +
                   "                               WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                               ELSE c.voucheramount\r\n" +
                   "                             END\r\n" +
                   "                           ELSE 0\r\n" +
                   "                         END )         Received,\r\n" +
                   "                       ( CASE\r\n" +
                   "                           WHEN c.DETAILTYPE = 1 THEN\r\n" +
                   "                             CASE\r\n" +
                   "                               WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                               ELSE c.voucheramount\r\n" +
                   "                             END\r\n" +
                   "                           ELSE 0\r\n" +
                   "                         END )         Paid\r\n" +
                   "                FROM   mbiztransactiontype a,\r\n" +
                   "                       tvoucher b,\r\n" +
                   "                       TVOUCHERDETAIL c,\r\n" +
                   "                       MACCOUNT d,\r\n" +
                   "                       MACCOUNT e\r\n" +
                   "                WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                   "                       AND b.VOUCHERID = c.VOUCHERID\r\n" +
                   "                       AND c.VOUCHERACCOUNTID = d.ACCOUNTID\r\n" +
                   "                       AND b.MAINACCOUNTID = e.ACCOUNTID\r\n" +
                   "                       AND d.ACCOUNTTYPE IN ( 0, 1 )\r\n" +
                   "                       AND b.STATUS NOT IN ( 2 )\r\n" +
                   "                       AND b.voucherdate BETWEEN  ':periodfromdate' AND ':periodtodate'\r\n" +
                   "                       :replacefilter\r\n" +
      "                        :biztransactionreplacefilter\r\n" +
                   "                       AND ( ( a.BIZTRANSACTIONCLASSID NOT IN ( -1399999997, -1399999988, -1399999994, -1799999904, -1799999903 ) ) \r\n" +
                  "                              OR ( a.BIZTRANSACTIONCLASSID IN ( -1799999904, -1799999903 )\r\n" +
                   "                                   AND ( b.POSTEDFROMTYPE = 0 ) )\r\n" +
                   "                            )\r\n" +
    "                ORDER  BY slno,\r\n" +
    "                          documentdate,\r\n" +
    "                          documentnumber \r\n";




                // Several lines of this text end in an SQL "--" comment. Each line ends with \r\n,
                // which closes that comment, so the token on the next line still takes effect.
                // Joining lines without the newline would comment out the rest of that branch.
                _sqlQuery = _icommonDAL.ChangedByNamedParam(_sqlQuery, new string[] {
                "periodfromdate",
                "periodtodate",
                "replacefilter",
                "biztransactionreplacefilter",
              "biztransctiontypereplacefilter" },
                 new object[] {
                _periodfromdate,
                _periodtodate,
                _replacefilter,
                _replacefilter3,
                _replacefilter4
             });


                // The final ORDER BY sorts the whole UNION ALL by serial number, then date, then
                // document number. All group 1 rows therefore come first and the group 9 rows
                // last. For groups 3 to 9, Code and Name come from the voucher's main account e,
                // while d, the detail's own account, only filters by ACCOUNTTYPE.
                _statisticsChargeSummaryList = _igenericLazyLoadingFrameDAL.ExceuteSelectQuery<StatisticsChargeSummaryDTO>(_sqlQuery, LoginDTO, -1, -1, null);






                List<StatisticsCashAccountDTO> _statisticsCashAccountList = new List<StatisticsCashAccountDTO>();



                // Uses the same six groups and filters as the per-document list, but groups each
                // branch by party or main account code and name. The result holds one summed row
                // per party or account within each serial number. For example, three cash bills of
                // 100, 50 and 25 for one party in class -1799999904 give a single group 1 row with
                // Received 175. No ORDER BY is given, so the database decides the row order.
                _sqlQuery = "SELECT 1                      SlNo,\r\n" +
                   "                   'Cash Bill Sale Value' Particulars,\r\n" +
                   "                   c.partycode            code,\r\n" +
                   "                   c.partyname            name,\r\n" +
                   "                   Sum(CASE\r\n" +
                   "                         WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                         ELSE\r\n" +
                   "                           CASE\r\n" +
                   "                             WHEN b.modeofpayment = 0 THEN b.TOTALNETVALUE\r\n" +
                   "                             ELSE 0\r\n" +
                   "                           END\r\n" +
                   "                       END)               Received,\r\n" +
                   "                   0                      Paid\r\n" +
                   "            FROM   mbiztransactiontype a,\r\n" +
                   "                   tmmhead b,\r\n" +
                   "                   MPARTY c\r\n" +
                   "            WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                   "                   AND b.MODEOFPAYMENT = 0\r\n" +
                   "                   AND b.PARTYID = c.partyid\r\n" +
                   "                   AND b.STATUS NOT IN ( 2 )\r\n" +
                   "                   AND b.Documentdate between ':periodfromdate' AND ':periodtodate'\r\n" +
                   "                   :replacefilter\r\n" +
      "                        :biztransactionreplacefilter\r\n" +
                   "                   AND a.BIZTRANSACTIONCLASSID IN ( -1799999904 )\r\n" +
                   "            GROUP  BY c.partycode,\r\n" +
                   "                      c.partyname\r\n" +
                   "            UNION ALL\r\n" +
                   "            SELECT 2                         slno,\r\n" +
                   "                   'Cash Sales Return Value' Particulars,\r\n" +
                   "                   c.partycode               code,\r\n" +
                   "                   c.partyname               name,\r\n" +
                   "                   0                         Received,\r\n" +
                   "                   Sum(CASE\r\n" +
                   "                         WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                         ELSE\r\n" +
                   "                           CASE\r\n" +
                   "                             WHEN b.modeofpayment = 0 THEN b.TOTALNETVALUE\r\n" +
                   "                             ELSE 0\r\n" +
                   "                           END\r\n" +
                   "                       END)                  Paid\r\n" +
                   "            FROM   mbiztransactiontype a,\r\n" +
                   "                   tmmhead b,\r\n" +
                   "                   MPARTY c\r\n" +
                   "            WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                   "                   AND b.MODEOFPAYMENT = 0\r\n" +
                   "                   AND b.PARTYID = c.PARTYID\r\n" +
                   "                   AND b.STATUS NOT IN ( 2 )\r\n" +
                   "                   AND b.Documentdate between ':periodfromdate' AND ':periodtodate'\r\n" +
                   "                   :replacefilter\r\n" +
      "                        :biztransactionreplacefilter\r\n" +
                   "                   AND a.BIZTRANSACTIONCLASSID IN ( -1799999903 )\r\n" +
                   "            GROUP  BY c.partycode,\r\n" +
                   "                      c.partyname\r\n" +
                   "            UNION ALL\r\n" +
                   "            SELECT 3             slno,\r\n" +
                   "                   'Receipts '   Particulars,\r\n" +
                   "                   e.ACCOUNTCODE code,\r\n" +
                  "                  e.ACCOUNTNAME name,\r\n" +
                   "                   Sum(CASE\r\n" +
                   "                         WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                         ELSE c.voucheramount\r\n" +
                   "                       END)      Received,\r\n" +
                   "                   0             Paid\r\n" +
                   "            FROM   mbiztransactiontype a,\r\n" +
                   "                   tvoucher b,\r\n" +
                   "                   TVOUCHERDETAIL c,\r\n" +
                   "                   MACCOUNT d,\r\n" +
                   "                   MACCOUNT e\r\n" +
                   "            WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                   "                   AND b.VOUCHERID = c.VOUCHERID\r\n" +
                   "                   AND c.VOUCHERACCOUNTID = d.ACCOUNTID\r\n" +
                   "                   AND d.ACCOUNTTYPE IN ( 0, 1 )\r\n" +
                   "                   AND c.DETAILTYPE = 0\r\n" +
                   "                   AND b.MAINACCOUNTID = e.ACCOUNTID\r\n" +
                   "                   AND b.STATUS NOT IN ( 2 )\r\n" +
                   "                   AND b.voucherdate between ':periodfromdate' AND ':periodtodate'\r\n" +
                   "                   :replacefilter\r\n" +
      "                        :biztransactionreplacefilter\r\n" +
                   "                   AND a.BIZTRANSACTIONCLASSID IN ( -1399999988 )\r\n" +
                   "            GROUP  BY e.ACCOUNTCODE,\r\n" +
                   "                      e.ACCOUNTNAME\r\n" +
                   "            UNION ALL\r\n" +
                   "            SELECT 4             slno,\r\n" +
                   "                   'Payments '   Particulars,\r\n" +
                   "                   e.ACCOUNTCODE code,\r\n" +
                   "                   e.ACCOUNTNAME name,\r\n" +
                   "                   0             Received,\r\n" +
                   "                   Sum(CASE\r\n" +
                   "                         WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                         ELSE c.voucheramount\r\n" +
                   "                       END)      Paid\r\n" +
                   "            FROM   mbiztransactiontype a,\r\n" +
                   "                   tvoucher b,\r\n" +
                   "                   TVOUCHERDETAIL c,\r\n" +
                   "                   MACCOUNT d,\r\n" +
                   "                   MACCOUNT e\r\n" +
                   "            WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                   "                   AND b.VOUCHERID = c.VOUCHERID\r\n" +
                   "                   AND c.VOUCHERACCOUNTID = d.ACCOUNTID\r\n" +
                   "                   AND b.MAINACCOUNTID = e.ACCOUNTID\r\n" +
                   "                   AND d.ACCOUNTTYPE IN ( 0, 1 )\r\n" +
                   "                   AND c.DETAILTYPE = 1 \r\n" +
                   "                   AND b.STATUS NOT IN ( 2 )\r\n" +
                   "                   AND b.voucherdate between ':periodfromdate' AND ':periodtodate'\r\n" +
                   "                   :replacefilter\r\n" +
      "                        :biztransactionreplacefilter\r\n" +
                   "                   AND a.BIZTRANSACTIONCLASSID IN ( -1399999997 )\r\n" +
                   "            GROUP  BY e.ACCOUNTCODE,\r\n" +
                   "                      e.ACCOUNTNAME\r\n" +
                   "            UNION ALL\r\n" +
                   "            SELECT 5             slno,\r\n" +
                   "                   'Transfer'    Particulars,\r\n" +
                   "                   e.accountcode code,\r\n" +
                   "                   e.accountname name,\r\n" +
                   "                   Sum(CASE\r\n" +
                   "                         WHEN c.DETAILTYPE = 0 THEN\r\n" +
                   "                           CASE\r\n" +
                   "                             WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                             ELSE c.voucheramount\r\n" +
                   "                           END\r\n" +
                   "                         ELSE 0\r\n" +
                   "                       END)      Received,\r\n" +
                   "                   Sum(CASE\r\n" +
                   "                         WHEN c.DETAILTYPE = 1 THEN\r\n" +
                   "                           CASE\r\n" +
                   "                             WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                             ELSE c.voucheramount\r\n" +
                   "                           END\r\n" +
                   "                         ELSE 0\r\n" +
                   "                       END)      Paid\r\n" +
                   "            FROM   mbiztransactiontype a,\r\n" +
                  "                  tvoucher b,\r\n" +
                   "                   TVOUCHERDETAIL c,\r\n" +
                   "                   MACCOUNT d,\r\n" +
                   "                   MACCOUNT e\r\n" +
                   "            WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                   "                   AND b.VOUCHERID = c.VOUCHERID\r\n" +
                   "                   AND c.VOUCHERACCOUNTID = d.ACCOUNTID\r\n" +
                   "                   AND b.MAINACCOUNTID = e.ACCOUNTID\r\n" +
                   "\r\n" +
                   "\r\n" +
                   "            AND d.ACCOUNTTYPE IN ( 0) --cash and bank\r\n" +
                   "\r\n" +
                   "\r\n" +
                   "\r\n" +
                   "                   AND b.STATUS NOT IN ( 2 )\r\n" +
                   "                   AND b.voucherdate between ':periodfromdate' AND ':periodtodate'\r\n" +
                   "                   :replacefilter\r\n" +
      "                       :biztransactionreplacefilter\r\n" +
                   "                   AND a.BIZTRANSACTIONCLASSID IN ( -1399999994 )\r\n" +
                   "            GROUP  BY e.ACCOUNTCODE,\r\n" +
                   "                      e.ACCOUNTNAME\r\n" +
                   "         \r\n" +
                   "            UNION ALL\r\n" +
                   "            SELECT 9             slno,\r\n" +
                   "                   'Others'      Particulars,\r\n" +
                   "                   e.ACCOUNTCODE code,\r\n" +
                   "                   e.ACCOUNTNAME name,\r\n" +
                   "                   Sum(CASE\r\n" +
                   "                         WHEN c.DETAILTYPE = 0 THEN\r\n" +
                   "                           CASE\r\n" +
                   "                             WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                             ELSE c.voucheramount\r\n" +
                   "                           END\r\n" +
                   "                         ELSE 0\r\n" +
                   "                       END)      Received,\r\n" +
                   "                   Sum(CASE\r\n" +
                   "                         WHEN c.DETAILTYPE = 1 THEN\r\n" +
                   "                           CASE\r\n" +
                   "                             WHEN b.status IN ( 2 ) THEN 0\r\n" +
                   "                             ELSE c.voucheramount\r\n" +
                   "                           END\r\n" +
                   "                         ELSE 0\r\n" +
                   "                       END)      Paid\r\n" +
                   "            FROM   mbiztransactiontype a,\r\n" +
                   "                   tvoucher b,\r\n" +
                   "                   TVOUCHERDETAIL c,\r\n" +
                   "                   MACCOUNT d,\r\n" +
                   "                   MACCOUNT e\r\n" +
                   "            WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                   "                   AND b.VOUCHERID = c.VOUCHERID\r\n" +
                   "                   AND c.VOUCHERACCOUNTID = d.ACCOUNTID\r\n" +
                   "                   AND b.MAINACCOUNTID = e.ACCOUNTID\r\n" +
                   "                   AND d.ACCOUNTTYPE IN ( 0, 1 )\r\n" +
                   "                   AND b.STATUS NOT IN ( 2 )\r\n" +
                   "                   AND b.voucherdate between ':periodfromdate' AND ':periodtodate'\r\n" +
                   "                   :replacefilter\r\n" +
      "                       :biztransactionreplacefilter\r\n" +
                   "                   AND ( ( a.BIZTRANSACTIONCLASSID NOT IN ( -1399999997, -1399999988, -1399999994, -1799999904, -1799999903 ) )\r\n" +
                   "                          OR ( a.BIZTRANSACTIONCLASSID IN ( -1799999904, -1799999903 )\r\n" +
                   "                               AND ( b.POSTEDFROMTYPE = 0 ) )\r\n" +
                   "                        )\r\n" +
                   "            GROUP  BY e.ACCOUNTCODE,\r\n" +
            "                      e.ACCOUNTNAME  \r\n";



                _sqlQuery = _icommonDAL.ChangedByNamedParam(_sqlQuery, new string[] {
                "periodfromdate",
                "periodtodate",
                "replacefilter",
                "biztransactionreplacefilter" ,
              "biztransctiontypereplacefilter" },
                 new object[] {
                _periodfromdate,
                _periodtodate,
                _replacefilter,
                _replacefilter3,
                _replacefilter4
             });


                // These per-party and per-account rows become CashAccount.
                _statisticsCashAccountList = _igenericLazyLoadingFrameDAL.ExceuteSelectQuery<StatisticsCashAccountDTO>(_sqlQuery, LoginDTO, -1, -1, null);


                List<StatisticsPettyCashDTO> _statisticsPettyCashList = new List<StatisticsPettyCashDTO>();




                // Reduces the same six groups to one row each, without party or account. Each
                // inner branch aggregates without GROUP BY, so it returns exactly one row even
                // when nothing matches; its sums are then null, and the outer ISNULL turns them
                // into 0. GROUP BY slno WITH ROLLUP adds a grand total whose null slno becomes 99
                // and whose label becomes "Total". Max(particulars) just returns each group's
                // single label, which the grouping requires.
                _sqlQuery = "select isnull(slno, 99) slno,   \r\n" +
        "        case when isnull(slno, 99) = 99 then 'Total' else Max(particulars) end   Particulars,\r\n" +
                    "                       Isnull(Sum(received), 0)             Received,\r\n" +
                    "                       Isnull(Sum(paid), 0)                 Paid,\r\n" +
                    "                       Isnull(Sum(received) - Sum(paid), 0) Balance\r\n" +
                    "                from   (SELECT 1                      slno,\r\n" +
                    "                               'Cash Bill Sale Value' Particulars,\r\n" +
                    "                               Sum(CASE\r\n" +
                    "                                     WHEN b.status IN ( 2 ) THEN 0\r\n" +
                    "                                     ELSE\r\n" +
                    "                                       CASE\r\n" +
                    "                                         WHEN b.modeofpayment = 0 THEN b.TOTALNETVALUE\r\n" +
                    "                                         ELSE 0\r\n" +
                    "                                       END\r\n" +
                    "                                   END)               Received,\r\n" +
                    "                               0                      Paid\r\n" +
                    "                        FROM   mbiztransactiontype a,\r\n" +
                    "                               tmmhead b\r\n" +
                    "                        WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                    "                               AND b.MODEOFPAYMENT = 0\r\n" +
                    "                               AND b.STATUS NOT IN ( 2 )\r\n" +
                    "                               AND b.Documentdate BETWEEN ':periodfromdate' and ':periodtodate' \r\n" +
                    "                               :replacefilter\r\n" +
                    "               :biztransactionreplacefilter\r\n" +
                    "                               AND a.BIZTRANSACTIONCLASSID IN ( -1799999904 )\r\n" +
                    "                        UNION ALL\r\n" +
                    "                        SELECT 2                         slno,\r\n" +
                    "                               'Cash Sales Return Value' Particulars,\r\n" +
                    "                               0                         Received,\r\n" +
                    "                               Sum(CASE\r\n" +
                    "                                     WHEN b.status IN ( 2 ) THEN 0\r\n" +
                    "                                     ELSE\r\n" +
                    "                                       CASE\r\n" +
                    "                                         WHEN b.modeofpayment = 0 THEN b.TOTALNETVALUE\r\n" +
                    "                                         ELSE 0\r\n" +
                    "                                       END\r\n" +
                    "                                   END)                  Paid\r\n" +
                    "                        FROM   mbiztransactiontype a,\r\n" +
                    "                               tmmhead b\r\n" +
                    "                        WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                    "                               AND b.MODEOFPAYMENT = 0\r\n" +
                    "                               AND b.STATUS NOT IN ( 2 )\r\n" +
                    "                               AND b.Documentdate BETWEEN ':periodfromdate' and ':periodtodate'\r\n" +
                    "                               :replacefilter\r\n" +
        "                :biztransactionreplacefilter\r\n" +
                    "                               AND a.BIZTRANSACTIONCLASSID IN ( -1799999903 )\r\n" +
                    "                        UNION ALL\r\n" +
                    "                        SELECT 3           slno,\r\n" +
                    "                               'Receipts ' Particulars,\r\n" +
                    "                               Sum(CASE\r\n" +
                    "                                     WHEN b.status IN ( 2 ) THEN 0\r\n" +
                    "                                     ELSE c.voucheramount\r\n" +
                    "                                   END)    Received,\r\n" +
                    "                               0           Paid\r\n" +
                    "                        FROM   mbiztransactiontype a,\r\n" +
                    "                               tvoucher b,\r\n" +
                    "                               TVOUCHERDETAIL c,\r\n" +
                    "                               MACCOUNT d\r\n" +
                    "                        WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                    "                               AND b.VOUCHERID = c.VOUCHERID\r\n" +
                    "                               AND c.VOUCHERACCOUNTID = d.ACCOUNTID\r\n" +
                    "                               AND d.ACCOUNTTYPE IN ( 0, 1 ) \r\n" +
                    "                               AND c.DETAILTYPE = 0\r\n" +
                    "                               AND b.STATUS NOT IN ( 2 )\r\n" +
                    "                               AND b.voucherdate BETWEEN ':periodfromdate' and ':periodtodate'\r\n" +
                    "                               :replacefilter\r\n" +
        "                :biztransactionreplacefilter\r\n" +
                    "                               AND a.BIZTRANSACTIONCLASSID IN ( -1399999988 )\r\n" +


                    "                        UNION ALL\r\n" +
                    "                        SELECT 4           slno,\r\n" +
                    "                               'Payments ' Particulars,\r\n" +
                    "                               0           Received,\r\n" +
                    "                               Sum(CASE\r\n" +
                    "                                     WHEN b.status IN ( 2 ) THEN 0\r\n" +
                    "                                     ELSE c.voucheramount\r\n" +
                    "                                   END)    Paid\r\n" +
                    "                        FROM   mbiztransactiontype a,\r\n" +
                    "                               tvoucher b,\r\n" +
                    "                               TVOUCHERDETAIL c,\r\n" +
                    "                               MACCOUNT d\r\n" +
                    "                        WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                    "                               AND b.VOUCHERID = c.VOUCHERID\r\n" +
                    "                               AND c.VOUCHERACCOUNTID = d.ACCOUNTID\r\n" +
                    "                               AND d.ACCOUNTTYPE IN ( 0, 1 )\r\n" +
                    "                               AND c.DETAILTYPE = 1 \r\n" +
                    "                               AND b.STATUS NOT IN ( 2 )\r\n" +
                    "                               AND b.voucherdate BETWEEN ':periodfromdate' and ':periodtodate'\r\n" +
                    "                               :replacefilter\r\n" +
        "                :biztransactionreplacefilter\r\n" +
                    "                               AND a.BIZTRANSACTIONCLASSID IN ( -1399999997 )\r\n" +

                    "                        UNION ALL\r\n" +
                    "                        SELECT 5          slno,\r\n" +
                    "                               'Transfer' Particulars,\r\n" +
                    "                               Sum(CASE\r\n" +
                    "                                     WHEN c.DETAILTYPE = 0 THEN\r\n" +
                    "                                       CASE\r\n" +
                    "                                         WHEN b.status IN ( 2 ) THEN 0\r\n" +
                    "                                         ELSE c.voucheramount\r\n" +
                    "                                       END\r\n" +
                    "                                     ELSE 0\r\n" +
                    "                                   END)   Received,\r\n" +
                    "                               Sum(CASE\r\n" +
                    "                                     WHEN c.DETAILTYPE = 1 THEN\r\n" +
                    "                                       CASE\r\n" +
                    "                                         WHEN b.status IN ( 2 ) THEN 0\r\n" +
                    "                                         ELSE c.voucheramount\r\n" +
                    "                                       END\r\n" +
                    "                                     ELSE 0\r\n" +
                    "                                   END)   Paid\r\n" +
                    "                        FROM   mbiztransactiontype a,\r\n" +
                    "                               tvoucher b,\r\n" +
                    "                               TVOUCHERDETAIL c,\r\n" +
                    "                               MACCOUNT d\r\n" +
                    "                        WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                    "                               AND b.VOUCHERID = c.VOUCHERID\r\n" +
                    "                               AND c.VOUCHERACCOUNTID = d.ACCOUNTID\r\n" +
                    "\r\n" +
                    "\r\n" +
                    "\r\n" +
                "                AND d.ACCOUNTTYPE IN ( 0)\r\n" +
                    "\r\n" +
                    "\r\n" +
                    "                               AND b.STATUS NOT IN ( 2 )\r\n" +
                    "                               AND b.voucherdate BETWEEN ':periodfromdate' and ':periodtodate'\r\n" +
                    "                               :replacefilter\r\n" +
        "                :biztransactionreplacefilter\r\n" +
                    "                               AND a.BIZTRANSACTIONCLASSID IN ( -1399999994 )\r\n" +
                    "                        \r\n" +
                    "                        UNION ALL\r\n" +
                    "                        SELECT 9        slno,\r\n" +
                    "                               'Others' Particulars,\r\n" +
                    "                               Sum(CASE\r\n" +
                    "                                     WHEN c.DETAILTYPE = 0 THEN\r\n" +
                    "                                       CASE\r\n" +
                    "                                         WHEN b.status IN ( 2 ) THEN 0\r\n" +
                    "                                         ELSE c.voucheramount\r\n" +
                    "                                       END\r\n" +
                    "                                     ELSE 0\r\n" +
                    "                                   END) Received,\r\n" +
                    "                               Sum(CASE\r\n" +
                    "                                     WHEN c.DETAILTYPE = 1 THEN\r\n" +
                    "                                       CASE\r\n" +
                    "                                         WHEN b.status IN ( 2 ) THEN 0\r\n" +
                    "                                         ELSE c.voucheramount\r\n" +
                    "                                       END\r\n" +
                    "                                     ELSE 0\r\n" +
                    "                                   END) Paid\r\n" +
                    "                        FROM   mbiztransactiontype a,\r\n" +
                    "                               tvoucher b,\r\n" +
                    "                               TVOUCHERDETAIL c,\r\n" +
                    "                               MACCOUNT d\r\n" +
                    "                        WHERE  a.biztransactiontypeid = b.biztransactiontypeid\r\n" +
                    "                               AND b.VOUCHERID = c.VOUCHERID\r\n" +
                    "                               AND c.VOUCHERACCOUNTID = d.ACCOUNTID\r\n" +
                    "                               AND d.ACCOUNTTYPE IN ( 0, 1 ) --cash and bank\r\n" +
                    "                               AND b.STATUS NOT IN ( 2 )\r\n" +
                    "                               AND b.voucherdate BETWEEN ':periodfromdate' and ':periodtodate'\r\n" +
                    "                               :replacefilter\r\n" +
        "                :biztransactionreplacefilter\r\n" +
                    "                               AND ( ( a.BIZTRANSACTIONCLASSID NOT IN ( -1399999997, -1399999988, -1399999994, -1799999904, -1799999903 ) )\r\n" +
                    "                                      OR ( a.BIZTRANSACTIONCLASSID IN ( -1799999904, -1799999903 )\r\n" +
                    "                                           AND ( b.POSTEDFROMTYPE = 0 ) )\r\n" +
                    "                                    )) a\r\n" +
                    "                GROUP  BY slno WITH rollup \r\n";




                _sqlQuery = _icommonDAL.ChangedByNamedParam(_sqlQuery, new string[] {
                "periodfromdate",
                "periodtodate",
                "replacefilter",
                "biztransactionreplacefilter" ,
              "biztransctiontypereplacefilter" },
                 new object[] {
                _periodfromdate,
                _periodtodate,
                _replacefilter,
                _replacefilter3,
                _replacefilter4
             });


                // Example: group 1 with Received 500, group 3 with Received 200 and group 4 with
                // Paid 150, all others zero, gives a 99 "Total" row of Received 700, Paid 150 and
                // Balance 550. Each group row carries its own Received minus Paid as Balance.
                _statisticsPettyCashList = _igenericLazyLoadingFrameDAL.ExceuteSelectQuery<StatisticsPettyCashDTO>(_sqlQuery, LoginDTO, -1, -1, null);



                // Example for one instrument: before the period, a type 0 detail of 1000 and a
                // type 1 detail of 200 give Opening 800. In the period, a type 0 detail of 300 in
                // another class gives Receipt 300, and a type 0 detail of 50 in class -1399999994
                // gives TransferIn 50. Closing is 1000 - 200 + 300 + 50 = 1150, which equals
                // Opening + Receipt - Payment + TransferIn - TransferOut.
                List<StatisticsCashSummaryDTO> _statisticsCashSummaryDTOList = new List<StatisticsCashSummaryDTO>();

                // Only transfers are split into TransferIn for detail type 0 and TransferOut for
                // detail type 1. They are left out of Receipt and Payment, so no amount is counted
                // twice. Closing is the signed net of all rows up to the period end, so it
                // includes the opening, with receipts positive and payments negative.
                _sqlQuery = "select Isnull(d.instrumentname, 'Total') AS InstrumentName,\r\n" +
                    "                Sum(CASE\r\n" +
                    "                     WHEN a.voucherdate < ':periodfromdate' THEN\r\n" +
                    "                       CASE b.detailtype\r\n" +
                    "                         WHEN 0 THEN Isnull(c.instrumentamount, b.voucheramount)\r\n" +
                    "                         ELSE Isnull(c.instrumentamount, b.voucheramount) * -1\r\n" +
                    "                       END\r\n" +
                    "                     ELSE 0\r\n" +
                    "                   END)                          AS Opening,\r\n" +
                    "               Sum(CASE\r\n" +
                    "                     WHEN a.voucherdate < ':periodfromdate' THEN 0\r\n" +
                    "                     ELSE\r\n" +
                    "                       CASE\r\n" +
                    "                         WHEN e.biztransactionclassid = -1399999994 THEN 0\r\n" +
                    "                         ELSE\r\n" +
                    "                           CASE b.detailtype\r\n" +
                    "                             WHEN 0 THEN Isnull(c.instrumentamount, b.voucheramount)\r\n" +
                    "                             ELSE 0\r\n" +
                    "                           END\r\n" +
                    "                       END\r\n" +
                    "                   END)                          AS Receipt,\r\n" +
                    "               Sum(CASE\r\n" +
                    "                     WHEN a.voucherdate < ':periodfromdate' THEN 0\r\n" +
                    "                     ELSE\r\n" +
                    "                       CASE\r\n" +
                    "                         WHEN e.biztransactionclassid = -1399999994 THEN 0\r\n" +
                    "                         ELSE\r\n" +
                    "                           CASE b.detailtype\r\n" +
                    "                             WHEN 1 THEN Isnull(c.instrumentamount, b.voucheramount)\r\n" +
                    "                             ELSE 0\r\n" +
                    "                           END\r\n" +
                    "                       END\r\n" +
                    "                   END)                          AS Payment,\r\n" +
                    "               Sum(CASE\r\n" +
                    "                     WHEN a.voucherdate < ':periodfromdate' THEN 0\r\n" +
                    "                     ELSE\r\n" +
                    "                       CASE\r\n" +
                    "                         WHEN e.biztransactionclassid = -1399999994 THEN\r\n" +
                    "                           CASE b.detailtype\r\n" +
                    "                             WHEN 0 THEN Isnull(c.instrumentamount, b.voucheramount)\r\n" +
                    "                             ELSE 0\r\n" +
                    "                           END\r\n" +
                    "                         ELSE 0\r\n" +
                    "                       END\r\n" +
                    "                   END)                          AS TransferIn,\r\n" +
                    "               Sum(CASE\r\n" +
                    "                     WHEN a.voucherdate < ':periodfromdate' THEN 0\r\n" +
                    "                     ELSE\r\n" +
                    "                       CASE\r\n" +
                    "                         WHEN e.biztransactionclassid = -1399999994 THEN\r\n" +
                    "                           CASE b.detailtype\r\n" +
                    "                             WHEN 1 THEN Isnull(c.instrumentamount, b.voucheramount)\r\n" +
                    "                             ELSE 0\r\n" +
                    "                           END\r\n" +
                    "                         ELSE 0\r\n" +
                    "                       END\r\n" +
                    "                   END)                          AS TransferOut,\r\n" +
                    "               Sum(CASE b.detailtype\r\n" +
                    "                     WHEN 0 THEN Isnull(c.instrumentamount, b.voucheramount)\r\n" +
                    "                     ELSE Isnull(c.instrumentamount, b.voucheramount) * -1\r\n" +
                    "                   END)                          AS Closing\r\n" +
                    "             from   tvoucher a,\r\n" +
                    "                   tvoucherdetail b\r\n" +
                    "                   LEFT OUTER JOIN tinstrument c\r\n" +
                    "                     ON ( b.voucherdetailid = c.voucherdetailid )\r\n" +
                    "                   LEFT OUTER JOIN minstrument d\r\n" +
                    "                     ON ( c.instrumentid = d.instrumentid ),\r\n" +
                    "                   Mbiztransactiontype e,\r\n" +
                    "                   Mbiztransactionclass f\r\n" +
                    "            where  a.voucherid = b.voucherid\r\n" +
                    "                   AND a.biztransactiontypeid = e.biztransactiontypeid\r\n" +
                    "                   AND e.BIZTRANSACTIONCLASSID = f.BIZTRANSACTIONCLASSID\r\n" +
                    "            \r\n" +
       "                   AND a.counteroperationid in(SELECT a.COUNTEROPERATIONID from TCOUNTEROPERATION a where 1 = 1 :replacefilter) \r\n" +
                    "            \r\n" +
                    "                   AND a.voucherdate <= ':periodtodate'\r\n" +
                    "                   :replacefilter\r\n" +
            "            :biztransctiontypereplacefilter\r\n" +
            "            group  by d.instrumentname WITH rollup  \r\n";






                // This query takes its counter operations from the chosen ouids through
                // TCOUNTEROPERATION, not from the logged-in counter operation. The names
                // "counteroperationid" and "ouid" are listed, but the text uses neither.
                _sqlQuery = _icommonDAL.ChangedByNamedParam(_sqlQuery, new string[] {
                "periodfromdate",
                "periodtodate",
                "replacefilter",
                "counteroperationid",
                "ouid",
                "biztransactionreplacefilter" ,
              "biztransctiontypereplacefilter" },
                 new object[] {
                _periodfromdate,
                _periodtodate,
                _replacefilter,
                LoginDTO.CounterOperationId,
                _ouid,
                _replacefilter3,
                _replacefilter4
             });

                // This query has no lower date bound. Every voucher up to :periodtodate is read,
                // and the earlier ones feed only Opening and Closing. As in the collection
                // queries, the rollup row and details without an instrument are both named "Total"
                // by ISNULL.
                _statisticsCashSummaryDTOList = _igenericLazyLoadingFrameDAL.ExceuteSelectQuery<StatisticsCashSummaryDTO>(_sqlQuery, LoginDTO, -1, -1, null);







                // The bill query has no GROUP BY, so it returns a single row even when no bills
                // match. In that case the count is 0 and the sums are null.
                List<StatisticsBillDTO> _statisticsBillList = new List<StatisticsBillDTO>();
                // TotalNumberofBills counts every document, status 2 included. The cash and credit
                // counts and values skip status 2 and split on MODEOFPAYMENT 0 versus any other
                // value. MinBillValue ignores status 2 because the CASE without ELSE yields NULL,
                // which MIN skips, while MaxBillValue uses 0 for those bills. The average divides
                // the non-cancelled total by the non-cancelled count, or by 1 when that count is
                // 0, and rounds to two places.
                _sqlQuery = "select \r\n" +
    "                    COUNT(b.documentid)   TotalNumberofBills,\r\n" +
    "                    sum(case when b.status IN (2) then 0 else case when b.modeofpayment = 0 then 1 else 0 end end )    NumberofCashbills,\r\n" +
    "                    sum(case when b.status IN (2) then 0 else case when b.modeofpayment <> 0 then 1 else 0 end end)    Numberofcreditbills,\r\n" +
    "                    sum(case when b.status IN (2) then 1 else 0 end)    NumberofCancelledBills, \r\n" +
    "                    sum(case when b.status IN (2) then 0 else case when b.modeofpayment = 0  then b.TOTALNETVALUE else 0 end end) CashBillValue , \r\n" +
    "                    sum(case when b.status IN (2) then 0 else case when b.modeofpayment <> 0 then b.TOTALNETVALUE else 0 end end) CreditBillValue,\r\n" +
    "                    SUM(case when b.status IN (2) then 0 else b.TOTALNETVALUE end) TotalBillValue,\r\n" +
    "                    min(case when b.status not IN (2) then  b.TOTALNETVALUE end) MinBillValue,\r\n" +
    "                    max(case when b.status IN (2) then 0 else b.TOTALNETVALUE end) MaxBillValue,\r\n" +
    "\r\n" +
    "                    round(SUM(case when b.status IN (2) then 0 else b.TOTALNETVALUE end)/\r\n" +
    "                      (case when\r\n" +
    "                           sum(case when b.status IN (2) then 0 else 1 end) >0 then \r\n" +
    "                           sum(case when b.status IN (2) then 0 else 1 end) else 1 end)\r\n" +
    "                      ,2)  AvgBillValue           \r\n" +
    "\r\n" +
    "             from  \r\n" +
    "                   mbiztransactiontype a,\r\n" +
    "                   tmmhead b\r\n" +
    "             where \r\n" +
    "                   a.biztransactiontypeid = b.biztransactiontypeid \r\n" +
    "               AND b.Documentdate BETWEEN ':periodfromdate' AND ':periodtodate'\r\n" +
    "             :biztransactionreplacefilter\r\n" +
    "               :replacefilter\r\n";

                // Example: bills of 100 with MODEOFPAYMENT 0, 300 with another mode, and 50 with
                // status 2 give counts 3, 1, 1 and 1. They also give CashBillValue 100,
                // CreditBillValue 300, TotalBillValue 400, MinBillValue 100, MaxBillValue 300 and
                // AvgBillValue 400 / 2 = 200. The trailing "--" comment ends at its \r\n.
                _sqlQuery = _sqlQuery + "AND a.BIZTRANSACTIONCLASSID in (-1799999904)   --sales invoice\r\n";

                _sqlQuery = _icommonDAL.ChangedByNamedParam(_sqlQuery, new string[] {
                "periodfromdate",
                "periodtodate",
                "replacefilter",
                "biztransactionreplacefilter" ,
              "biztransctiontypereplacefilter" },
                 new object[] {
                _periodfromdate,
                _periodtodate,
                _replacefilter,
                _replacefilter3,
                _replacefilter4
             });


                // This single aggregate row becomes BillSummary.
                _statisticsBillList = _igenericLazyLoadingFrameDAL.ExceuteSelectQuery<StatisticsBillDTO>(_sqlQuery, LoginDTO, -1, -1, null);




                List<StatisticsBillDTO> _statisticsBillListReturn = new List<StatisticsBillDTO>();
                // This is the bill summary query again, apart from the class id appended below.
                // Its row is kept separately as BillSummaryReturn.
                _sqlQuery = "select \r\n" +
    "                    COUNT(b.documentid)   TotalNumberofBills,\r\n" +
    "                    sum(case when b.status IN (2) then 0 else case when b.modeofpayment = 0 then 1 else 0 end end )    NumberofCashbills,\r\n" +
    "                    sum(case when b.status IN (2) then 0 else case when b.modeofpayment <> 0 then 1 else 0 end end)    Numberofcreditbills,\r\n" +
    "                    sum(case when b.status IN (2) then 1 else 0 end)    NumberofCancelledBills, \r\n" +
    "                    sum(case when b.status IN (2) then 0 else case when b.modeofpayment = 0  then b.TOTALNETVALUE else 0 end end) CashBillValue , \r\n" +
    "                    sum(case when b.status IN (2) then 0 else case when b.modeofpayment <> 0 then b.TOTALNETVALUE else 0 end end) CreditBillValue,\r\n" +
    "                    SUM(case when b.status IN (2) then 0 else b.TOTALNETVALUE end) TotalBillValue,\r\n" +
    "                    min(case when b.status not IN (2) then  b.TOTALNETVALUE end) MinBillValue,\r\n" +
    "                    max(case when b.status IN (2) then 0 else b.TOTALNETVALUE end) MaxBillValue,\r\n" +
    "\r\n" +
    "                    round(SUM(case when b.status IN (2) then 0 else b.TOTALNETVALUE end)/\r\n" +
    "                      (case when\r\n" +
    "                           sum(case when b.status IN (2) then 0 else 1 end) >0 then \r\n" +
    "                           sum(case when b.status IN (2) then 0 else 1 end) else 1 end)\r\n" +
    "                      ,2)  AvgBillValue           \r\n" +
    "\r\n" +
    "             from  \r\n" +
    "                   mbiztransactiontype a,\r\n" +
    "                   tmmhead b\r\n" +
    "             where \r\n" +
    "                   a.biztransactiontypeid = b.biztransactiontypeid \r\n" +
    "               AND b.Documentdate BETWEEN ':periodfromdate' AND ':periodtodate'\r\n" +
    "             :biztransactionreplacefilter\r\n" +
    "               :replacefilter\r\n";

                // Only this class id differs from the previous bill query. The SQL comment after
                // it has no effect on which rows are read.
                _sqlQuery = _sqlQuery + "AND a.BIZTRANSACTIONCLASSID in (-1799999903)   --sales invoice\r\n";

                _sqlQuery = _icommonDAL.ChangedByNamedParam(_sqlQuery, new string[] {
                "periodfromdate",
                "periodtodate",
                "replacefilter",
                "biztransactionreplacefilter" ,
              "biztransctiontypereplacefilter" },
                 new object[] {
                _periodfromdate,
                _periodtodate,
                _replacefilter,
                _replacefilter3,
                _replacefilter4
             });


                _statisticsBillListReturn = _igenericLazyLoadingFrameDAL.ExceuteSelectQuery<StatisticsBillDTO>(_sqlQuery, LoginDTO, -1, -1, null);





                List<StatisticsBillDetailDTO> _statisticsBillDetailList = new List<StatisticsBillDetailDTO>();
                // Lists each document of class -1799999904 whose MODEOFPAYMENT is not 0, with its
                // party, the branch's default address, city, contact person and employee. All
                // these joins are inner joins, so a document missing any of these links does not
                // appear. Each row carries Detail 0, which the final ORDER BY uses to place detail
                // rows before the day's total.
                _sqlQuery = "select    \r\n" +
    "                   b.DOCUMENTDATE as DocumentDate,\r\n" +
    "                   0  as Detail,\r\n" +
    "                   b.DOCUMENTNUMBER as DocumentNumber,\r\n" +
    "                  b.REFERENCENUMBER as ReferenceNumber,\r\n" +
    "                    c.partycode as PartyCode,\r\n" +
    "                   c.PARTYNAME as PartyName ,\r\n" +
    "                   e.ADDRESSLINE1 as Line1,\r\n" +
    "                   f.CITYNAME as City,\r\n" +
    "                   e.ZIPCODE as ZIPCode ,\r\n" +
    "                   e.PHONE as Phone,\r\n" +
    "                   e.MAIL as Mail,\r\n" +
    "                   g.NAME as Name,\r\n" +
    "                   g.MOBILENO as MobileNo,\r\n" +
    "                   b.TOTALNETVALUE as TotalNetValue, \r\n" +
    "                   h.employeename as EmployeeName\r\n" +
    "            FROM  \r\n" +
    "                  mbiztransactiontype a,\r\n" +
    "                  tmmhead b ,\r\n" +
    "                  MPARTY c,\r\n" +
    "                  MPARTYBRANCH d,\r\n" +
    "                  MADDRESS e   ,\r\n" +
    "                  MCITY f,\r\n" +
    "                  mcontact g,\r\n" +
    "                  MEMPLOYEE h\r\n" +
    "            WHERE \r\n" +
    "                  a.biztransactiontypeid = b.biztransactiontypeid \r\n" +
    "              and b.PARTYID = c.PARTYID\r\n" +
    "              and b.PARTYBRANCHID = d.PARTYBRANCHID\r\n" +
    "              and d.DEFAULTADDRESSID = e.ADDRESSID\r\n" +
    "              and b.PARTYCONTACTPERSONID  =g.CONTACTID\r\n" +
    "              and e.CITYID = f.CITYID\r\n" +
    "              and b.INCHARGEID = h.EMPLOYEEID\r\n" +
    "              and b.MODEOFPAYMENT not in (0)    \r\n" +
    "              AND b.Documentdate BETWEEN ':periodfromdate' AND ':periodtodate'\r\n" +
    "              :replacefilter\r\n" +
    "            :biztransactionreplacefilter\r\n";


                // The class filter must be appended here, after the first branch's token lines and
                // before "union all", so that it lands in that branch's WHERE clause.
                _sqlQuery = _sqlQuery + "              AND a.BIZTRANSACTIONCLASSID in (-1799999904) \r\n";
                _sqlQuery = _sqlQuery + "              union all\r\n";
                // This branch adds one total row per document date with Detail 9. UNION ALL takes
                // its column names from the first branch, so this branch must list fifteen columns
                // in the same order. "Total" lands in the DocumentNumber column, the empty strings
                // fill the other text columns, and the summed TOTALNETVALUE fills TotalNetValue.
                _sqlQuery = _sqlQuery + "              SELECT\r\n" +
    "                   b.DOCUMENTDATE as DocumentDate ,\r\n" +
    "                   9  as Detail,\r\n" +
    "                   'Total' as Total,\r\n" +
    "                   '',\r\n" +
    "                   '',\r\n" +
    "                   '',\r\n" +
    "                   '',\r\n" +
    "                   '',\r\n" +
    "                   '',\r\n" +
    "                   '',\r\n" +
    "                   '',\r\n" +
    "                   '',\r\n" +
    "                   '',\r\n" +
    "                   sum(b.TOTALNETVALUE) as TotalNetValue,\r\n" +
    "                   ''\r\n" +
    "            FROM  \r\n" +
    "                  mbiztransactiontype a,\r\n" +
    "                  tmmhead b\r\n" +
    "            WHERE \r\n" +
    "                  a.biztransactiontypeid = b.biztransactiontypeid \r\n" +
    "              and b.MODEOFPAYMENT not in (0)   \r\n" +
    "              AND b.Documentdate BETWEEN ':periodfromdate' AND ':periodtodate' \r\n" +
    "              :replacefilter\r\n" +
    "            :biztransactionreplacefilter\r\n";


                // The same class filter restricts the total branch. The GROUP BY appended next
                // applies only to this branch.
                _sqlQuery = _sqlQuery + "              AND a.BIZTRANSACTIONCLASSID in (-1799999904)   \r\n";
                _sqlQuery = _sqlQuery + "            group by b.DOCUMENTDATE \r\n";
                _sqlQuery = _sqlQuery + "            order by\r\n";
                // Sorting by date, then Detail, then document number puts each day's documents
                // (Detail 0) first and that day's total (Detail 9) right after them. For example,
                // two documents on one day and one on the next come out as document, document,
                // total, document, total.
                _sqlQuery = _sqlQuery + "            b.DOCUMENTDATE ,detail, b.DOCUMENTNUMBER   \r\n";







                // The period and filter tokens appear in both branches, so the detail rows and the
                // daily totals use the same dates and ids.
                _sqlQuery = _icommonDAL.ChangedByNamedParam(_sqlQuery, new string[] {
                "periodfromdate",
                "periodtodate",
                "replacefilter",
                "biztransactionreplacefilter" ,
              "biztransctiontypereplacefilter" },
                 new object[] {
                _periodfromdate,
                _periodtodate,
                _replacefilter,
                _replacefilter3,
                _replacefilter4
             });


                // These detail and total rows become BillDetail.
                _statisticsBillDetailList = _igenericLazyLoadingFrameDAL.ExceuteSelectQuery<StatisticsBillDetailDTO>(_sqlQuery, LoginDTO, -1, -1, null);







                // Only here are the ten lists attached to the report, and the property names
                // decide the shape of the JSON. ChargeSummary receives the per-document list, and
                // CashAccount receives the per-party and per-account list.
                _statisticsReportDTO.StatisticsBIZType = _statisticsBIZTypeList;
                _statisticsReportDTO.ChargeSummary = _statisticsChargeSummaryList;
                _statisticsReportDTO.PettyCash = _statisticsPettyCashList;
                _statisticsReportDTO.CashSummary = _statisticsCashSummaryDTOList;
                _statisticsReportDTO.CashAccount = _statisticsCashAccountList;

                _statisticsReportDTO.CollectionSummary = _statisticsCollectionSummaryList;
                _statisticsReportDTO.CollectionSummaryReturn = _statisticsCollectionSummaryListReturn;

                _statisticsReportDTO.BillSummary = _statisticsBillList;
                _statisticsReportDTO.BillSummaryReturn = _statisticsBillListReturn;

                _statisticsReportDTO.BillDetail = _statisticsBillDetailList;


                // Serialisation runs before Commit. A serialisation failure therefore goes to the
                // catch block and rolls the DAL back instead of committing.
                _returnText = _icommonDAL.SerializeJosn(_statisticsReportDTO);


                // Commit is reached only after every query and the serialisation have succeeded.
                _igenericLazyLoadingFrameDAL.Commit();


                return _returnText;

            }
            catch (Exception _objEx)
            {
                // The DAL is still null when the failure came from checking or parsing the
                // criteria, and then there is nothing to roll back.
                if (_igenericLazyLoadingFrameDAL != null)
                {
                    _igenericLazyLoadingFrameDAL.Rollback();
                }
                // The caught exception object itself is rethrown, so the caller receives
                // NotFoundException or the query failure with its type unchanged.
                throw _objEx;
            }
            finally
            {
                // Setting these to null does not close anything; it only ends this method's hold
                // on the two helpers.
                _icommonDAL = null;
                _igenericLazyLoadingFrameDAL = null;
            }

        }

        /// <summary>
        /// Keeps only the numeric ids of a comma separated list
        /// </summary>
        /// <param name="FieldValue">The criteria value</param>
        /// <returns>Returns the ids joined by commas</returns>
        private static string ToIdList(object FieldValue)
        {
            // Convert.ToString of a null object returns an empty string, so a null FieldValue
            // takes the early return below.
            string _value = Convert.ToString(FieldValue);
            // Empty input is returned as it is, without splitting.
            if (string.IsNullOrEmpty(_value))
            {
                return _value;
            }
            // Splits on commas, trims each part and keeps, in the original order, only the parts
            // that long.TryParse accepts; duplicates stay. For example, " 12, 34 ,abc,,-5" splits
            // into "12", "34", "abc", "" and "-5", and the result is "12,34,-5". TryParse allows a
            // leading sign and drops values too large for long, such as a twenty-digit number. If
            // no part parses, the result is an empty string.
            return string.Join(",", _value.Split(',').Select(_part => _part.Trim()).Where(_part => { long _id; return long.TryParse(_part, out _id); }));
        }
        #endregion
    }
}

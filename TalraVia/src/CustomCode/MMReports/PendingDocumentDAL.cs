/*
 * Builds and runs three SQL Server report queries over documents in TMMHEAD and TMMDETAIL and
 * their rows in the pending allocation table: a per-schedule pending list, a per-party summary
 * that sets realised value beside pending order value, and a summary that follows chains of
 * allocations from one document to the next. Each report method reads its own fields out of the
 * criteria sections. It cleans id lists with ToSafeIdList, fills a SQL template through the
 * framework's named-placeholder replacement, and hands the text to a framework DAL to run. The two
 * Apply helpers pass further criteria to ApplyCriteria, first those of the request and then the
 * login's user criteria. No state is kept between calls, and each method makes its own framework
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.DTO.MMReports;

namespace TalraVia.CustomCode.MMReports
{
    /// <summary>
    /// Has no fields, so nothing carries over from one report call to the next; each method creates
    /// and drops its own helper objects.
    /// </summary>
    public class PendingDocumentDAL : IPendingDocumentDAL
    {
        /// <summary>
        /// Returns one row per delivery schedule of each document line, or one row per line when it
        /// has no schedule, with order, pending and still-open schedule quantities. Only the
        /// Pending and PeriodToDate fields are read here, but the whole criteria object is also
        /// passed to ApplyGetPendingSchedule. LoginDTO must not be null, because its
        /// UserCriteriaDTO is read after the criteria are applied.
        /// </summary>
        public List<TalraVia.DTO.MMHead.PendingScheduleReportDTO> GetPendingSchedule(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // Beyond the running-total case, two null paths decide SchedulePending. A line
                // with no schedule row takes its required delivery date and good quantity, and its
                // CUM_Schedule sum is null. A line with no pending allocation has a null Received.
                // In either case both CASE tests compare against null and fail, so SchedulePending
                // falls to the ELSE branch and shows the full schedule quantity, while Pending
                // shows 0 through ISNULL.
                string Sql = " ";
                // -1 means no pending filter. Only 1 and 2 add conditions further down, and any
                // other value, including 0 from a null field value, behaves like -1.
                int PendingType = -1;
                // Defaults to now, but it only reaches the query through the :todate placeholder,
                // which the text contains only when PendingType is 2.
                DateTime ToDate = DateTime.Now;

                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            // Both sides are lowered, so the match ignores case. If a field
                            // appears more than once, the last value found wins.
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "Pending".ToLower())
                            {
                                // Convert.ToInt32 turns a null field value into 0, which adds no
                                // pending condition.
                                PendingType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);

                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "PeriodToDate".ToLower())
                            {
                                // The field carries an epoch number, and FromEpoch turns it into
                                // the DateTime used for the schedule-date bound.
                                Int64 Todatenumber = Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                                ToDate = CommonFunctionFrameDAL.FromEpoch(Todatenumber);
                            }
                        }
                    }

                }

                // The outer select shows order and pending quantity only on the first schedule row
                // of each detail line (Row=1), so summing the column does not count a line once
                // per schedule. SchedulePending takes receipts against schedules in SlNo order
                // using the running total CUM_Schedule. For example, schedules of 40 and 60 with
                // 50 received give CUM 40 and 100. Then 40-50≤0 gives 0 on the first, and
                // 100-50=50≤60 gives 100-50=50 on the second.
                Sql = @"Select 
              DocumentId,DocumentNumber,DocumentDate,AccountId,AccountCode,AccountName,
              SlNo,ItemCode,ItemName,Rate,ItemNetCost,
              CurrencyId,CurrencyCode,CurrencyName,
              CASE WHEN row=1 then OrderQuantity  ELSE 0 END OrderQuantity,
              CASE WHEN row=1 then Pending ELSE 0 END Pending,
              Row,ScheduleDate,ScheduleQuantity,
              CASE WHEN ((CUM_Schedule - Received) <= 0) then 0 
                   WHEN ((CUM_Schedule - Received) <= ScheduleQuantity)  then (CUM_Schedule - Received) 
                   ELSE  ScheduleQuantity   END  SchedulePending
            from
           ( Select 
              mmhead.DocumentId as DocumentId,
              mmhead.DocumentNumber as DocumentNumber,
              mmhead.DocumentDate as DocumentDate,
              account.AccountId as AccountId,
              account.AccountCode as AccountCode,
              account.AccountName as AccountName,
              mmdetail.SlNo as SlNo,
              item.ItemId as ItemId,
              item.ItemCode as ItemCode,
              item.ItemName as ItemName,
              mmdetail.Rate as Rate,
              mmdetail.ItemNetCost as ItemNetCost,
              currency.CurrencyId as CurrencyId,
              currency.CurrencyCode as CurrencyCode,
              currency.CurrencyName as CurrencyName,
              mmdetail.TransactionActualQuantity as OrderQuantity,
              ISNULL((pendingallocation.PendingQuantity) ,0) as Pending,
              (mmdetail.TransactionActualQuantity - pendingallocation.PendingQuantity) as Received,
              ROW_NUMBER() OVER(PARTITION BY mmdetail.DocumentDetailId  ORDER BY mmdetail.DocumentId) AS Row,
          
               case when mmschedule.ScheduleDate IS null then mmdetail.requireddeliverydate  else
                    mmschedule.ScheduleDate end as ScheduleDate,
               case when mmschedule.ScheduleQuantity IS null then mmdetail.goodquantity  else  mmschedule.ScheduleQuantity end as ScheduleQuantity,
              (Select SUM(mmsch.Schedulequantity)  From TMMSCHEDULE mmsch Where (mmsch.DocumentDetailId = mmschedule.DocumentDetailId and mmsch.SlNo <= mmschedule.SlNo))  as CUM_Schedule
            From   
              TMMHEAD mmhead,MACCOUNT account,MBIZTRANSACTIONTYPE biztransactiontype,
              TMMDETAIL mmdetail LEFT OUTER JOIN TMMSCHEDULE mmschedule on ( mmschedule.DOCUMENTDETAILID = mmdetail.DOCUMENTDETAILID) 
           --   LEFT OUTER JOIN  TALLOCATION tallocation on (   
            --   tallocation.ObjectId = mmdetail.DocumentDetailId
           --    and tallocation.AllocationNature = 0)
               LEFT OUTER JOIN  tPENDINGALLOCATION pendingallocation on (
 pendingallocation.ObjectId = mmdetail.DocumentDetailId
 and pendingallocation.ObjectHeaderId = mmdetail.DocumentId
and pendingallocation.AllocationNature = 0
and pendingallocation.OBJECTHEADERTYPEID = -1899997952 and pendingallocation.OBJECTTYPEID=-1899997854


),
              MCURRENCY currency,MITEM item
            where 1=1
              and mmhead.BizTransactionTypeId= biztransactiontype.BizTransactionTypeId
              and mmhead.PartyId = account.AccountId
              and mmhead.DocumentId = mmdetail.DocumentId
              and mmdetail.ItemId = item.ItemId
              and mmdetail.TransactionCurrencyId = currency.CurrencyId 
";

                // Both calls run before ") as A" is appended, so whatever ApplyCriteria adds lands
                // inside the inner query, where the aliases mmhead, mmdetail and
                // biztransactiontype are defined. Request criteria go first, then the login's user
                // criteria. The inner query ends with a condition line, so any added text must
                // begin with its own "and".
                Sql = ApplyGetPendingSchedule(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyGetPendingSchedule(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Closes the derived table. From here on, conditions can only name A's output
                // columns, not the table aliases of the inner query.
                Sql += " ) as A \r\n";
                Sql += " Where 1=1 \r\n";
                // A.Pending here is the inner ISNULL value, not the outer CASE column that blanks
                // later rows, so every schedule row of a line is kept or dropped together. Type 1
                // keeps lines with pending quantity. Type 2 also drops schedules dated after the
                // to date. For example, a line with 30 pending and schedules before and after the
                // to date shows both rows under type 1 and only the earlier one under type 2.
                if (PendingType != -1)
                {
                    if (PendingType == 1)
                    {
                        Sql += " AND A.Pending <> 0\r\n";
                    }
                    else if (PendingType == 2)
                    {
                        Sql += " AND A.Pending <> 0\r\n";
                        Sql += " AND A.ScheduleDate <=':todate'\r\n";
                    }
                }
                // Sorts by document, then item, then schedule date, so the schedules of one line
                // appear in date order under their document.
                Sql += " ORDER BY \r\n";
                Sql += " DocumentDate,DocumentNumber,ItemCode,ScheduleDate \r\n";
                // :todate is replaced by text with no quotes added; the quotes around it in the
                // SQL make the date string a literal.
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, new string[] { "todate" }, new object[] { ToDate.ToString("yyyy/MM/dd") });
                // Passes -1 for both paging arguments, unlike the other two reports, which pass
                // the caller's FirstNumber and MaxResult.
                return GenericFrameDAL.ExceuteSelectQuery<PendingScheduleReportDTO>(Sql, LoginDTO, -1, -1, null);

            }
            catch (Exception ExceptionObj)
            {
                throw ExceptionObj;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Returns Sql unchanged when CriteriaDTO is null, so a login with no user criteria adds
        /// nothing. Otherwise it hands the text to ApplyCriteria along with a table that pairs
        /// criteria field names with inner-query columns of GetPendingSchedule. Every column named
        /// must therefore belong to a table in that query's FROM list.
        /// </summary>
        public string ApplyGetPendingSchedule(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {

                    // PeriodFromDate and PeriodToDate both pair with mmhead.DocumentDate, so the
                    // period bounds the order document's date. GetPendingSchedule separately uses
                    // PeriodToDate for the schedule-date bound of pending type 2.
                    string[,] HeadSqlAlias = new string[,] {
{"BizTransactionId",	"biztransactiontype.BIZTransactionId"	},
{"BIZTransactionTypeId",	"biztransactiontype.BizTransactionTypeId"	},
{"BIZTransactionClassId",	"biztransactiontype.BizTransactionClassId"	},
{"BIZTransactionSubClassId",	"biztransactiontype.BizTransactionSubClassId"	},
{"OUId",	"mmhead.OUId"	},
{"PartyId",	"mmhead.PartyId"	},
{"PeriodId",	"mmhead.PeriodId"	},
{"PeriodFromDate",	"mmhead.DocumentDate"	},
{"PeriodToDate",	"mmhead.DocumentDate"	},
{"FromDocumentNumber",	"mmhead.DocumentNumber"	},
{"ToDocumentNumber",	"mmhead.DocumentNumber"	},
{"ItemId",	"mmdetail.ItemId"	},
                    };
                    // The result replaces Sql, so the caller receives the text with whatever
                    // ApplyCriteria appended.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, HeadSqlAlias, CriteriaDTO, LoginDTO);
                }

                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Function To Get Sales Pending Analysis.
        /// </summary>
        public List<PendingAnalysisDTO> GetPendingSalesAnalysis(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Returns one row per party with realised value, pending order value split by
            // allocation nature, and basic value after deductions, paged by FirstNumber and
            // MaxResult. The criteria loop builds two filter texts. Filter1 narrows the
            // realisation branch and Filter2 the pending branch. Each clause carries a named
            // placeholder that is filled only after the clause itself has been pasted into the
            // SQL.
            IGenericFrameDAL GenericFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Sql = " ";

                // These "-1" values never reach the query on their own: each placeholder enters
                // the filter text only when its field is found, and that same branch overwrites
                // the default.
                string FilterBIZID = "-1";
                string FilterBIZClassID = "-1";
                string FilterBIZSubClassID = "-1";
                string FilterDocID = "-1";

                string PendingFilterBIZID = "-1";
                string PendingFilterBIZClassID = "-1";
                string PendingFilterBIZSubClassID = "-1";
                string PendingFilterDocID = "-1";

                DateTime FromDate = DateTime.Now;
                DateTime ToDate = DateTime.Now;

                // Filter3 collects the criteria shared by both branches through
                // ApplyGetPendingSalesAnalysis and is put in front of the other two before
                // substitution.
                string Filter1 = "";
                string Filter2 = "";
                string Filter3 = "";

                string FromDateString = "";
                string ToDateString = "";

                // Substituted as a number, and only where the PendingNature clause has been added.
                int AllocationNature = 1;


                if (CriteriaDTO != null)
                {
                    for (int K = 0; K < CriteriaDTO.SectionCriteriaList.Count; K++)
                    {
                        for (int L = 0; L < CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList.Count; L++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldName.
                            ToLower() == "BIZTransactionTypeId".ToLower())
                            {
                                // ToSafeIdList keeps only the numeric entries of the list. A
                                // repeated field appends a second identical clause, and both
                                // clauses then take the last value read, because each placeholder
                                // is replaced by a single value.
                                FilterBIZID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldValue));
                                Filter1 += " and biztransactiontype.BIZTransactionTypeId IN (:biztypeid)\r\n";
                            }
                            if (CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldName.
                            ToLower() == "BIZTransactionClassId".ToLower())
                            {
                                FilterBIZClassID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldValue));
                                // Uses the biztransactionclass alias, which both branches join
                                // through the transaction type, so the same clause text works in
                                // either branch.
                                Filter1 += " and biztransactionclass.BizTransactionClassId IN (:bizclassid)\r\n";
                            }
                            if (CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldName.
                            ToLower() == "BIZTransactionSubClassId".ToLower())
                            {
                                FilterBIZSubClassID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldValue));
                                Filter1 += " and biztransactiontype.BizTransactionSubClassId IN (:bizsubclassid)\r\n";
                            }
                            if (CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldName.
                            ToLower() == "DocumentId".ToLower())
                            {
                                // Narrows only the realisation branch. PendingDocumentId below
                                // does the same for the pending branch, so each branch can be
                                // limited to different documents.
                                FilterDocID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldValue));
                                Filter1 += " and head.DocumentId IN (:documentid)\r\n";
                            }
                            if (CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldName.
                            ToLower() == "PendingBIZTransactionTypeId".ToLower())
                            {
                                // The Pending fields mirror the transaction fields above but go
                                // into Filter2 only. This lets realised value come from one set of
                                // transaction types and pending value from another, such as
                                // invoices on one side and orders on the other.
                                PendingFilterBIZID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldValue));
                                Filter2 += " and biztransactiontype.BIZTransactionTypeId IN (:pendingbiztypeid)\r\n";
                            }
                            if (CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldName.
                            ToLower() == "PendingBIZTransactionClassId".ToLower())
                            {
                                PendingFilterBIZClassID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldValue));
                                Filter2 += " and biztransactionclass.BizTransactionClassId IN (:pendingbizclassid)\r\n";
                            }
                            if (CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldName.
                            ToLower() == "PendingBIZTransactionSubClassId".ToLower())
                            {
                                PendingFilterBIZSubClassID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldValue));
                                Filter2 += " and biztransactiontype.BizTransactionSubClassId IN (:pendingbizsubclassid)\r\n";
                            }
                            if (CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldName.
                            ToLower() == "PendingDocumentId".ToLower())
                            {
                                PendingFilterDocID = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldValue));
                                Filter2 += " and head.DocumentId IN (:pendingdocumentid)\r\n";
                            }
                            if (CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldName.
                            ToLower() == "PeriodFromDate".ToLower())
                            {
                                Int64 datefromnumber = Convert.ToInt64(CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldValue);
                                FromDate = CommonFunctionFrameDAL.FromEpoch(datefromnumber);
                                // The start of the day is added, and the clause goes into Filter1
                                // only. Pending allocations on documents dated before the period
                                // therefore still count toward pending value.
                                FromDateString = FromDate.ToString("yyyy/MM/dd");
                                FromDateString += " 00:00:00.000";
                                Filter1 += " and head.DocumentDate >=':fromdate' \r\n";
                            }
                            if (CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldName.
                            ToLower() == "PeriodToDate".ToLower())
                            {
                                Int64 datetonumber = Convert.ToInt64(CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldValue);
                                ToDate = CommonFunctionFrameDAL.FromEpoch(datetonumber);
                                ToDateString = ToDate.ToString("yyyy/MM/dd");
                                // The end of the day is added so that documents stamped during the
                                // last day pass the bound. Unlike the from date, this bound is
                                // added to both branches.
                                ToDateString += " 23:59:59.000";
                                Filter1 += " and head.DocumentDate <=':todate' \r\n";
                                Filter2 += " and head.DocumentDate <=':todate' \r\n";
                            }
                            if (CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldName.
                            ToLower() == "PendingNature".ToLower())
                            {
                                // The pending branch already limits allocation nature to 0 and 1.
                                // A value of 0 then leaves only the process column and 1 only the
                                // stock column, and any other value leaves the pending branch with
                                // no rows.
                                AllocationNature = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[K].AttributesCriteriaList[L].FieldValue);
                                Filter2 += " and pendingallocation.AllocationNature IN (:allocationnature) \r\n";
                            }

                        }
                    }

                }

                // The sales analysis is a union of two per-party rows: realised value from all
                // lines, and pending order value from pending allocations. Each branch fills with
                // 0 what the other owns, and the outer group by then folds them into one row per
                // party. Basic value and deductions are summed in the first branch only, so each
                // line counts once.
                Sql = @"Select 
               A.PartyId as PartyId,
               A.PartyCode as PartyCode,
               A.PartyName as PartyName,
               sum(A.RealisationValue) as RealisationValue,
               sum(A.PendingSalesOrderValueStock) as PendingSalesOrderValueStock,
               sum(A.PendingSalesOrderValueProcess) as PendingSalesOrderValueProcess,
               SUM(A.ItemBasicValue) as ItemBasicValue,
               SUM(A.ItemMinus) AS ItemMinus,
               sum(A.ItemBasicValue - A.ItemMinus) as BasicAfterDisc

             from
            (Select 
               head.PARTYID as PartyId,
               party.PARTYCODE as PartyCode,
               party.PARTYNAME as PartyName,
               sum(detail.ITEMREALISATIONVALUE) as RealisationValue,
               0 as PendingSalesOrderValueStock,
               0 as PendingSalesOrderValueProcess, 
               SUM(detail.ItemBasicValue) as ItemBasicValue,
               SUM(detail.ItemMinus) as ItemMinus
               from 
                   TMMHEAD head, TMMDETAIL detail, MPARTY party,MPARTYBRANCH partybranch,MADDRESS address,MREGION region,
                   MBIZTRANSACTIONTYPE biztransactiontype, MBIZTRANSACTIONCLASS biztransactionclass
               where
                   head.DOCUMENTID=detail.DOCUMENTID
                   and head.BIZTRANSACTIONTYPEID=biztransactiontype.BIZTRANSACTIONTYPEID
                   and biztransactiontype.BIZTRANSACTIONCLASSID=biztransactionclass.BIZTRANSACTIONCLASSID
                   and head.PARTYID=party.PARTYID
                   and head.PARTYBRANCHID = partybranch.PartyBranchId
                   and address.OBJECTTYPEID=-1899999839
                   and address.ObjectId = head.PARTYBRANCHID
                   and address.STANDARDREGIONID = region.RegionId
               :filter1
               group by 
                   head.PartyId,party.PartyCode,party.PartyName
            union all
               Select
                   head.PartyId as PartyId,
                   party.PartyCode as PartyCode,
                   party.PartyName as PartyName,
                   0 as RealisationValue,
                   sum(case pendingallocation.AllocationNature
                   when 1 then  pendingallocation.PENDINGQUANTITY * detail.ItemNetCost else 0 end ) as PendingSalesOrderValueStock,
                   sum(case pendingallocation.AllocationNature 
                   when 0 then  pendingallocation.PENDINGQUANTITY * detail.ItemNetCost else 0 end ) as PendingSalesOrderValueprocess,
                   0 as ItemBasicValue,
            	    0 as ItemMinus
               from
                   TMMHead head,
                   MBIZTransactionType biztransactiontype,MBIZTRANSACTIONCLASS biztransactionclass,
                   MParty party,MPARTYBRANCH partybranch,MADDRESS address,MREGION region,
                   TMMDETAIL detail,

          tPENDINGALLOCATION pendingallocation

               where 
                   head.BIZTransactionTypeId = biztransactiontype.biztransactiontypeId
                   and head.PartyId = party.PartyId
                   and head.PARTYBRANCHID = partybranch.PartyBranchId
                   and address.OBJECTTYPEID=-1899999839
                   and address.ObjectId = head.PARTYBRANCHID
                   and address.STANDARDREGIONID = region.RegionId
                   and head.DocumentId = detail.DocumentId
                   and biztransactiontype.BIZTRANSACTIONCLASSID=biztransactionclass.BIZTRANSACTIONCLASSID
 and pendingallocation.ObjectId = detail.DocumentDetailId
 and pendingallocation.ObjectHeaderId = detail.DocumentId
and pendingallocation.AllocationNature in ( 0,1)
and pendingallocation.OBJECTHEADERTYPEID = -1899997952 and pendingallocation.OBJECTTYPEID=-1899997854
                 
                   and pendingallocation.PendingQuantity > 0
                  
               :filter2
               group by 
	               head.PartyId,party.PartyCode,party.PartyName
            ) as A
               group by
	               A.PartyId,A.PartyCode,A.PartyName
";
                // Filter3 starts empty and receives request criteria first, then the login's user
                // criteria. Putting it in front of both Filter1 and Filter2 applies these
                // restrictions to both branches, which works because both define the head, party
                // and region aliases that ApplyGetPendingSalesAnalysis names.
                Filter3 = ApplyGetPendingSalesAnalysis(Filter3, CriteriaDTO, LoginDTO);
                Filter3 = ApplyGetPendingSalesAnalysis(Filter3, LoginDTO.UserCriteriaDTO, LoginDTO);
                Filter1 = Filter3 + Filter1;
                Filter2 = Filter3 + Filter2;

                // The order of these two calls matters. The first call pastes the filter texts
                // into the SQL, and only after that do placeholders such as :biztypeid exist in
                // the text for the second call to replace.
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, new string[] { "filter1", "filter2" }, new object[] { Filter1, Filter2 });
                // Names and values are paired by position, so the two arrays must keep the same
                // length and order when a placeholder is added or removed.
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, new string[] { "biztypeid", "bizclassid", "bizsubclassid", "pendingbiztypeid", "pendingbizclassid", "pendingbizsubclassid", "fromdate", "todate", "documentid", "pendingdocumentid", "allocationnature" }, new object[] { FilterBIZID, FilterBIZClassID, FilterBIZSubClassID, PendingFilterBIZID, PendingFilterBIZClassID, PendingFilterBIZSubClassID, FromDateString, ToDateString, FilterDocID, PendingFilterDocID, AllocationNature });
                return GenericFrameDAL.ExceuteSelectQuery<PendingAnalysisDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Works the same way as ApplyGetPendingSchedule: null criteria return the text unchanged.
        /// Here the text is Filter3, and every column named must exist under the same alias in both
        /// union branches, since the result is put in front of both filters.
        /// </summary>
        public string ApplyGetPendingSalesAnalysis(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {

                    string[,] HeadSqlAlias = new string[,] {
{"OUId",	"head.OUId"	},
{"PartyId",	"head.PartyId"	},
{"InchargeId",	"head.InchargeId"	},
{"AccountGroupId",	"party.AccountGroupId"	},
{"PartyBranchId",	"head.PartyBranchId"	},
{"RegionId",	"region.RegionId"	},
                    };


                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, HeadSqlAlias, CriteriaDTO, LoginDTO);
                }

                return Sql;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        #region Pending Allocation
        /// <summary>
        /// Function to Get Pending Allocation Summary.
        /// </summary>
        public List<TalraVia.DTO.MMReports.PendingAllocationSummaryReportDTO> GetPendingAllocationSummaryReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Runs two statements in one database session. The first fills a temporary table with
            // allocation chains, and the second flattens the first five levels of each chain into
            // one row. A local # temporary table is visible only in the session that created it,
            // so both statements go through this one lazy-loading DAL object, the second through
            // its same-session select, followed by Commit.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string Sql = " ";

                DateTime FromdateIn = DateTime.Now;
                DateTime Todate = DateTime.Now;

                // Dates are written as yyyy/MM/dd with no time part and fill the period
                // placeholders of the script.
                string P_DateFrom = "";
                string P_DateTo = "";
                // The P_P_ strings hold cleaned id lists, and the F_P_ strings hold the SQL
                // clauses built from them. An empty list leaves its clause empty.
                string P_P_OU = "";
                string P_P_BizClass = "";
                string P_P_BizSubClass = "";
                string P_P_Biz = "";
                string P_P_Doc = "";
                string P_P_Item = "";
                string P_P_Party = "";
                string P_P_SKU = "";

                string F_P_OU = "";
                string F_P_BizClass = "";
                string F_P_BizSubClass = "";
                string F_P_Biz = "";
                string F_P_Doc = "";
                string F_P_Item = "";
                string F_P_Party = "";
                string F_P_SKU = "";

                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            //0
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                            {
                                Todate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                P_DateTo = Todate.ToString("yyyy/MM/dd");
                            }
                            //1
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                            {
                                FromdateIn = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));
                                P_DateFrom = FromdateIn.ToString("yyyy/MM/dd");
                            }

                            //2
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid".ToLower())
                            {
                                P_P_OU = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));

                            }
                            //3
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionclassid".ToLower())
                            {
                                P_P_BizClass = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));

                            }
                            //4
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionsubclassid".ToLower())
                            {
                                P_P_BizSubClass = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));

                            }
                            //5
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid".ToLower())
                            {
                                P_P_Biz = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));

                            }
                            //6
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionid".ToLower())
                            {
                                // The biztransactionid field fills P_P_Doc, which later filters
                                // b.BIZTransactionId on the transaction type table.
                                P_P_Doc = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));

                            }
                            //7
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemid".ToLower())
                            {
                                P_P_Item = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));

                            }
                            //8
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "partybranchid".ToLower())
                            {
                                // The partybranchid field fills P_P_Party, which later filters
                                // a.PartyBranchId.
                                P_P_Party = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));

                            }
                            //9
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "skuid".ToLower())
                            {
                                P_P_SKU = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue));

                            }

                        }
                    }
                }

                // Created only after the criteria are parsed, and kept until Commit so that both
                // statements share its session.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The script drops any #cteallocation left earlier in the session so that SELECT
                // INTO can create it again. The anchor takes each allocation with OUTPUTTYPE 2,
                // dated in the period and passing r1 to r8, as level 1, and copies its fields into
                // the Start columns. Each recursive step adds the rows whose
                // PREALLOTEDALLOCATIONID equals the previous level's ALLOTEDALLOCATIONID. The
                // filters sit only in the anchor, so later steps are followed whatever their type,
                // item or unit. The datalevel < 10 test stops every chain at ten levels, a loop
                // included.
                Sql = @"IF OBJECT_ID(
             'TEMPDB.DBO.#cteallocation', 'U'
           ) IS NOT NULL 
           DROP 
             TABLE #cteallocation;   
             ;
           with cte as(
             select 
               1 datalevel, 
               b.BIZTRANSACTIONTYPENAME starttypename, 
               a.ALLOTEDALLOCATIONID StartAllotedAllocationid, 
               a.DOCUMENTDATE StartDate, 
               a.DOCUMENTNUMBER StartNumber, 
               a.PREALLOTEDALLOCATIONID Startpre, 
               b.BIZTRANSACTIONTYPENAME, 
               a.ALLOTEDALLOCATIONID, 
               a.DOCUMENTDATE, 
               a.DOCUMENTNUMBER, 
               a.PREALLOTEDALLOCATIONID 
             from 
               TPENDINGALLOCATION a, 
               mbiztransactiontype b 
             where 
               a.DOCUMENTDATE between ':periodfromdate' 
               and ':periodtodate'          
               :r1
               :r2
               :r3
               :r4
               :r5
               :r6
               :r7
               :r8
               and a.BIZTRANSACTIONTYPEID = b.BIZTRANSACTIONTYPEID --  filter of report            
               and a.DOCUMENTDATE >= ':periodfromdate' 
               and a.DOCUMENTDATE <= ':periodtodate' 
               and a.OUTPUTTYPE = 2 
             union all 
             select 
               cte.datalevel + 1, 
               starttypename, 
               StartAllotedAllocationid, 
               StartDate, 
               StartNumber, 
               Startpre, 
               b.BIZTRANSACTIONTYPENAME, 
               a.ALLOTEDALLOCATIONID, 
               a.DOCUMENTDATE, 
               a.DOCUMENTNUMBER, 
               a.PREALLOTEDALLOCATIONID 
             from 
               cte, 
               TPENDINGALLOCATION a, 
               mbiztransactiontype b 
             where 
               cte.ALLOTEDALLOCATIONID = a.preALLOTEDALLOCATIONID 
               and a.BIZTRANSACTIONTYPEID = b.BIZTRANSACTIONTYPEID 
               and a.OUTPUTTYPE = 2 
               and a.preALLOTEDALLOCATIONID <> -1 
               and cte.datalevel < 10
           ) 
           select 
             * into #cteallocation from cte 
             CREATE NONCLUSTERED INDEX i_cteallocation ON #cteallocation(AllotedAllocationid,datalevel);
";

                // Each clause starts with "and" and no leading space. The template puts every :r
                // placeholder on its own line, and that keeps the clauses apart. When ToSafeIdList
                // drops every entry of a list, the result is empty and no clause is built, so that
                // filter is not applied.
                if (P_P_BizClass != "")
                {
                    // Aliases follow the script: b is the transaction type table and a is the
                    // pending allocation table.
                    F_P_BizClass = F_P_BizClass + "and b.BIZTransactionClassId in  (" + P_P_BizClass + ")";
                }
                if (P_P_BizSubClass != "")
                {
                    F_P_BizSubClass = F_P_BizSubClass + "and b.BIZTransactionSubClassId in  (" + P_P_BizSubClass + ")";
                }
                if (P_P_Biz != "")
                {
                    F_P_Biz = F_P_Biz + "and a.BIZTransactionTypeId in  (" + P_P_Biz + ")";
                }
                if (P_P_Doc != "")
                {
                    F_P_Doc = F_P_Doc + "and b.BIZTransactionId in  (" + P_P_Doc + ")";
                }
                if (P_P_OU != "")
                {
                    F_P_OU = F_P_OU + "and a.OUId in  (" + P_P_OU + ")";

                }
                if (P_P_Item != "")
                {
                    F_P_Item = F_P_Item + "and a.ItemId in  (" + P_P_Item + ")";

                }
                if (P_P_Party != "")
                {
                    F_P_Party = F_P_Party + "and a.PartyBranchId in  (" + P_P_Party + ")";

                }
                if (P_P_SKU != "")
                {
                    F_P_SKU = F_P_SKU + "and a.SKUId in  (" + P_P_SKU + ")";

                }

                // Pairs names and values by position, like the other reports. The r1 to r8 entries
                // receive the built clauses in the order class, subclass, type, transaction, OU,
                // item, party branch, SKU.
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, new string[]{"periodfromdate",
                "periodtodate",
                "biztransactionclassid",
                "biztransactionsubclassid",
                "biztransactiontypeid",
                "biztransactionid",
                "r1",
                "r2",
                "r3",
                "r4",
                "r5",
                "r6","r7",
                "r8"}, new object[]{  P_DateFrom,
P_DateTo,
P_P_BizClass,
P_P_BizSubClass,
P_P_Biz,
P_P_Doc,
F_P_BizClass,
F_P_BizSubClass,
F_P_Biz,
F_P_Doc,
F_P_OU,
F_P_Item,
F_P_Party,
F_P_SKU});

                // Runs the script, which only drops, fills and indexes the temporary table and
                // returns no rows.
                GenericLazyLoadingFrameDAL.ExceuteQuery(Sql, LoginDTO, null);


                // The second query starts from the level-1 rows and left-joins level 2 to level 5
                // one step at a time. Each join matches the previous level's ALLOTEDALLOCATIONID
                // and the same StartAllotedAllocationid, so it stays within one chain. A step with
                // two followers gives two rows, and a missing step leaves its columns and all
                // later ones null. Levels 6 to 10 stay in the temporary table and are not read.
                Sql = @"select 
             a.starttypename as Indent, 
             a.startnumber as IndentNumber,
             a.startdate as IndentDate,
             b.BIZTRANSACTIONTYPENAME as SCDC, 
             b.DOCUMENTNUMBER as DCNumber,
             b.DOCUMENTDATE as DCDate,
             c.BIZTRANSACTIONTYPENAME as SCMIN, 
             c.DOCUMENTNUMBER as MINNumber,
             c.DOCUMENTDATE as MINDate,
             d.BIZTRANSACTIONTYPENAME as SCInspection, 
             d.DOCUMENTNUMBER as InspectionNumber,
             d.DOCUMENTDATE as InspectionDate,
             e.BIZTRANSACTIONTYPENAME as SCBillPassing,
             e.DOCUMENTNUMBER as BillPassingNumber,
             e.DOCUMENTDATE as BillPassingDate
           from 
           #cteallocation a
           left outer join #cteallocation b on (a.StartAllotedAllocationid = b.StartAllotedAllocationid and 
           a.ALLOTEDALLOCATIONID = b.PREALLOTEDALLOCATIONID and b.datalevel =2)
           left outer join #cteallocation c on (a.StartAllotedAllocationid = c.StartAllotedAllocationid and 
           b.ALLOTEDALLOCATIONID = c.PREALLOTEDALLOCATIONID  and c.datalevel =3 )
           left outer join #cteallocation d on (a.StartAllotedAllocationid = d.StartAllotedAllocationid and 
           c.ALLOTEDALLOCATIONID = d.PREALLOTEDALLOCATIONID  and d.datalevel =4 )
           left outer join #cteallocation e on (a.StartAllotedAllocationid = e.StartAllotedAllocationid and 
           d.ALLOTEDALLOCATIONID = e.PREALLOTEDALLOCATIONID  and e.datalevel =5 )
           where
           a.datalevel=1 
";

                // Runs in the session that created #cteallocation and applies the caller's paging.
                List<TalraVia.DTO.MMReports.PendingAllocationSummaryReportDTO> PendingAllocationSummaryReportDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<PendingAllocationSummaryReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);

                // Commits only after the rows have been read, so the session and its temporary
                // table last through the select.
                GenericLazyLoadingFrameDAL.Commit();

                return PendingAllocationSummaryReportDTOList;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion

        /// <summary>
        /// Turns a comma-separated value into a comma-joined list of whole numbers that is pasted
        /// straight into an IN list. Null or empty input is returned as it is. Each part is trimmed
        /// and kept only if it parses as a long, and is then written back in plain form. For
        /// example, " 12, x ,007" gives "12,7". If no part parses, the result is empty.
        /// </summary>
        private static string ToSafeIdList(string Value)
        {
            if (string.IsNullOrEmpty(Value))
            {
                return Value;
            }
            List<string> Ids = new List<string>();
            foreach (string Part in Value.Split(','))
            {
                long Id;
                if (long.TryParse(Part.Trim(), out Id))
                {
                    Ids.Add(Id.ToString());
                }
            }
            return string.Join(",", Ids);
        }
    }
}

/*
 * Holds SQL Server query texts for pending document reporting. One query lists order lines with
 * their delivery schedules, and another sets sales figures against pending allocation values per
 * party. The last pair traces allocation chains in two steps on one session.
 * GET_PENDING_ALLOCATION_SUMMARY_TEMP1_REPORT follows the chains into #cteallocation.
 * GET_PENDING_ALLOCATION_SUMMARY_TEMP2_REPORT then spreads each chain's first five levels across
 * one row. Tokens such as :filter1 or :r1 are not valid SQL as written, so the text needs them
 * replaced before it runs.
 */
namespace TalraVia.Query.MM
{
    /// <summary>
    /// Carries no state. All content is in the public SQL constants.
    /// </summary>
    public class PendingDocumentQueryBuilder
    {
        /// <summary>
        /// The constructor does nothing, so creating an instance is not needed to use the
        /// constants.
        /// </summary>
        public PendingDocumentQueryBuilder()
        {
        }

        /// <summary>
        /// Emits one row per schedule line. Order quantity and pending appear only on the first row
        /// of each detail, via Row=1, so summing columns does not multiply them. SchedulePending
        /// allocates the received quantity against cumulative schedules. For an order of 100 with
        /// 30 pending, 70 is received. Schedules of 50 and 50 give cumulative totals of 50 and 100.
        /// The first is fully met and shows 0. The second shows 100-70=30, which is at most 50, so
        /// it yields 30; in that branch the expression is CUM_Schedule-Received. Without a
        /// pending allocation row, Received is null and SchedulePending falls to the ELSE branch.
        /// </summary>
        public const string GET_PENDING_DOCUMENT_SCHEDULE = @"Select 
              DocumentId,DocumentNumber,DocumentDate,AccountId,AccountCode,AccountName,
              SlNo,ItemCode,ItemName,Rate,ItemNetCost,
              CurrencyId,CurrencyCode,CurrencyName,
              CASE WHEN row=1 then OrderQuantity  ELSE 0 END OrderQuantity,
              CASE WHEN row=1 then Pending ELSE 0 END Pending,
              Row,ScheduleDate,ScheduleQuantity,
              CASE WHEN ((CUM_Schedule - Received) <= 0) then 0 
                   WHEN ((CUM_Schedule - Received) <= ScheduleQuantity)  then (CUM_Schedule-Received) 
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
        /// <summary>
        /// Builds one row per party from a UNION ALL of two per-party aggregates. Each branch fills
        /// the other branch's columns with 0, and the outer GROUP BY adds the two rows together.
        /// For example, realisation 500 from the first branch plus a nature 1 pending of 2 × 40
        /// from the second gives RealisationValue 500, stock 80 and process 0. Pending value is
        /// PendingQuantity × ItemNetCost, split by AllocationNature: 1 goes to stock, 0 to process.
        /// Only positive pending quantities count. Region and address joins add no columns but
        /// restrict rows, and :filter1 and :filter2 filter each branch separately.
        /// </summary>
        public const string GET_PARTYWISE_SALES_AND_PENDING_ANALYSIS = @"Select 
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
        /// <summary>
        /// Drops any earlier #cteallocation so the script can run again in the same session. The
        /// lone semicolon ends that statement, which must be done before a WITH clause. The anchor
        /// takes period-dated allocations with OUTPUTTYPE 2, narrowed by the :r1–:r8 tokens. The
        /// recursive part follows children whose PREALLOTEDALLOCATIONID equals the parent's
        /// ALLOTEDALLOCATIONID and carries the start columns down. Children are not date-filtered,
        /// and datalevel &lt; 10 stops at ten levels. For A → B → C, the rows are A at level 1, B
        /// at 2 and C at 3, all with start A.
        /// </summary>
        public const string GET_PENDING_ALLOCATION_SUMMARY_TEMP1_REPORT = @"IF OBJECT_ID(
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

        /// <summary>
        /// Needs #cteallocation from GET_PENDING_ALLOCATION_SUMMARY_TEMP1_REPORT. Each level-1 row
        /// is left-joined to its level-2 child, then that child's level-3 child, and so on up to
        /// level 5, all within the same start chain. Columns are named by level position, not by
        /// transaction type. A document with two children at one level yields two rows. When a
        /// level is missing, the joins that follow have no parent id to match, so every later level
        /// is null. Levels past 5 are not shown.
        /// </summary>
        public const string GET_PENDING_ALLOCATION_SUMMARY_TEMP2_REPORT = @"select 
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

    }
}

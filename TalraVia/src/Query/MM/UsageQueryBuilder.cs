/*
 * Builds SQL text that loads contract heads and detail lines whose dates overlap a from and to
 * window, plus an export form, a row count and a latest rate lookup. The three usage queries apply
 * the same ouid, status, transaction class and date overlap filters. Their :ouid, :fromdate and
 * :todate placeholders must be replaced in the text before execution, since most of them sit
 * inside quoted literals.
 */
namespace TalraVia.Query.MM
{
    public class UsageQueryBuilder
    {
        /// <summary>
        /// A head and a detail line both pass only when their own ranges overlap the window,
        /// meaning they start on or before :todate and end on or after :fromdate. FromdDate and
        /// ToDate clip the line's applicable range to the window: a line applicable from day 5 to
        /// day 40, read for days 10 to 20, reports 10 and 20. The where clause tests b and t
        /// columns, so heads without a detail or transaction type row drop out despite the outer
        /// joins. :ouid sits inside in (...), so its text may be one id or a comma-separated list.
        /// </summary>
        public const string GET_USAGE_LOAD = @"Select 
               a.DocumentId as DocumentId,
               a.DocumentDate as DocumentDate,a.DocumentNumber as DocumentNumber,
               a.ReferenceNumber as ReferenceNumber,a.ReferenceDate as ReferenceDate,
               a.PartyId as PartyId,mp.PartyCode as PartyCode,mp.PartyName as PartyName,
               c.ACCOUNTCODE as AccountCode,c.ACCOUNTNAME as AccountName,
               a.partybranchid as PartyBranchId,
               d.PARTYBRANCHCODE as PartyBranchCode,d.PARTYBRANCHNAME as PartyBranchName,
               a.partyreferencenumber as PartyReferenceNumber,a.partyreferencedate as PartyReferenceDate,
               a.revisionnumber as RevisionNumber,a.revisiondate as RevisionDate,
               a.effectivefrom as EffectiveFrom,a.effectiveto as EffectiveTo,
               b.documentdetailid as DocumentDetailId,
               b.applicablefrom as ApplicableFrom,b.applicableto as ApplicableTo,b.processedtill as ProcessedTill,
               b.slno as SlNo,b.itemid as ItemId,f.ItemCode as ItemCode,f.ItemName as ItemName,
               b.skuid as SKUId,g.SKUNAME as SKUName,
               b.productdescription as ProductDescription,
               b.transactionuomid as TransactionUomId, e.uomcode as UomCode,e.uomname as UomName,
               b.remarks as Remarks,
               case when b.applicablefrom > ':fromdate' then b.applicablefrom else ':fromdate'  end as FromdDate,
               case when b.applicableto   < ':todate' then b.applicableto else ':todate'  end  as ToDate
             from 
               tmmhead a
                   left outer join mbiztransactiontype T on (a.biztransactiontypeid=t.biztransactiontypeid)
                   left outer join tmmdetail b  on  (a.documentid=b.documentid)
                   left outer join MUOM e on ( b.transactionuomid = e.uomid)
                   left outer join MITEM f on (b.itemid = f.itemid)
                   left outer join MSKU g on ( b.SKUID = g.SKUID)
               ,MACCOUNT c
               ,MPARTYBRANCH D,MPARTY mp
             where 1=1
               and a.PARTYID = c.ACCOUNTID
               and a.PARTYBRANCHID = d.PARTYBRANCHID
               and a.PARTYID = mp.PARTYID
               and a.effectivefrom <=':todate'   
               and a.effectiveto  >=':fromdate' 
               and a.documentstatus in (1) 
               and b.applicablefrom <=':todate'
               and b.applicableto  >=':fromdate' 
               and t.biztransactionclassid in (-1799999905)   -- sales order class 
               and a.ouid in (:ouid)
";
        /// <summary>
        /// This uses the same joins and filters as GET_USAGE_LOAD. SlNo is renumbered 1, 2, 3 and
        /// so on in documentdetailid order. Quantity is the literal 0.00, so every exported line
        /// starts with a zero quantity.
        /// </summary>
        public const string GET_USAGE_LOAD_EXPORT = @"Select  
              (ROW_NUMBER () OVER(ORDER BY b.documentdetailid  )) as SlNo, 
              b.documentdetailid as DocumentDetailId, 
              f.ItemName as ItemName, 
              a.DocumentNumber as ContractNumber, 
              a.DocumentDate as ContractDate,        
              mp.PartyName as Party,      
              d.PARTYBRANCHNAME as Branch, 
              0.00 as Quantity,        
              e.uomname as UOM 
   
            from  
              tmmhead a 
                  left outer join mbiztransactiontype T on (a.biztransactiontypeid=t.biztransactiontypeid) 
                  left outer join tmmdetail b  on  (a.documentid=b.documentid) 
                  left outer join MUOM e on ( b.transactionuomid = e.uomid) 
                  left outer join MITEM f on (b.itemid = f.itemid) 
                  left outer join MSKU g on ( b.SKUID = g.SKUID) 
              ,MACCOUNT c 
              ,MPARTYBRANCH D,MPARTY mp 
            where 1=1 
              and a.PARTYID = c.ACCOUNTID 
              and a.PARTYBRANCHID = d.PARTYBRANCHID 
              and a.PARTYID = mp.PARTYID 
              and a.effectivefrom <=':todate'  
              and a.effectiveto  >=':fromdate'         
              and a.documentstatus in (1)   
              and b.applicablefrom <=':todate'   
              and b.applicableto  >=':fromdate'    
              and t.biztransactionclassid in (-1799999905)    -- sales order class 
              and a.ouid in (:ouid)
";

        /// <summary>
        /// This counts rows under the usage filters but leaves out the MPARTY join. A head whose
        /// party has no MPARTY row is therefore counted here and not returned by GET_USAGE_LOAD.
        /// </summary>
        public const string GET_USAGE_LOAD_TOTAL = @"Select 
               count(*) 
             from  
               tmmhead a 
                   left outer join mbiztransactiontype T on (a.biztransactiontypeid=t.biztransactiontypeid) 
                   left outer join tmmdetail b  on  (a.documentid=b.documentid) 
                   left outer join MUOM e on ( b.transactionuomid = e.uomid) 
                   left outer join MITEM f on (b.itemid = f.itemid) 
                   left outer join MSKU g on ( b.SKUID = g.SKUID) 
               ,MACCOUNT c 
               ,MPARTYBRANCH D 
             where 1=1 
               and a.PARTYID = c.ACCOUNTID 
               and a.PARTYBRANCHID = d.PARTYBRANCHID 
               and a.effectivefrom <=':todate'  
               and a.effectiveto  >=':fromdate'        
               and a.documentstatus in (1)   
               and b.applicablefrom <=':todate'  
               and b.applicableto  >=':fromdate'        
               and t.biztransactionclassid in (-1799999905)   -- sales order class 
               and a.ouid in (:ouid)
";

        /// <summary>
        /// The subquery takes the highest RATEID for the given ouid, period, transaction type and
        /// city, and the outer query returns that rate's FROMDATE. For example, with matching ids
        /// 10, 14 and 12, the date of rate 14 is returned. With no match, having count(*)&gt;=1
        /// removes the single aggregate row, so the result is empty rather than one null date.
        /// </summary>
        public const string GET_RATENUMBER = @"Select  FROMDATE as RateFromDate from  
                TRATE , 
                ( 
                select 
                MAX(RATEID)RATEID 
                from 
                TRATE a 
                where a.OUID=:ouid and a.PERIODID=:periodid and a.BIZTRANSACTIONTYPEID=:biztransactiontypeid and a.cityid=:cityid having count(*)>=1 
                )sub 
                where 
                sub.RATEID=TRATE.RATEID
";


    }
}

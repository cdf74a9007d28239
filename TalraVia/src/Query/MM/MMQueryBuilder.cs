/*
 * Keeps the query text for the MM area as string constants, with no methods and no state. Each
 * constant is a whole query or batch that a caller picks by name and runs after supplying its
 * colon-prefixed markers. Most are pairs of Id, Code and Name select lists: one unfiltered, and
 * one extended by a :FilterString condition. The long invoicing queries work out which contract
 * detail lines are due between two dates, and what quantity, rate and day count apply to each. The
 * rest look up item reasons, indent allocations, NCR documents and item add-ons, and post a
 * document to the register through a stored procedure.
 */
using System.Linq;


namespace TalraVia.Query.MM
{
    /// <summary>
    /// Every member is a public const string, so its text is copied into each calling assembly at
    /// compile time, and an edit needs those callers rebuilt. Some constants use entity property
    /// paths such as itemreason.ObjectHeaderType.Id, while others use T-SQL functions and table
    /// columns, so they are not interchangeable between an object query engine and plain SQL.
    /// </summary>
    public class MMQueryBuilder
    {
        /// <summary>
        /// Returns each item group's Id, Code and Name under ItemGroup-prefixed aliases; the
        /// trailing where 1=1 lets a caller append conditions that each begin with and.
        /// </summary>
        public const string LOAD_ITEM_GROUP_STOCK_CRITERIA = "select itemgroup.Id as ItemGroupId,itemgroup.Code as ItemGroupCode,itemgroup.Name as ItemGroupName from ItemGroup itemgroup where 1=1";
        /// <summary>
        /// Pairs each map with its detail rows through the IceMap.Id property path, giving one row
        /// per detail with its source and destination field names; a map with no detail rows yields
        /// no row, because the pairing is an equality in the where clause.
        /// </summary>
        public const string LOAD_ICE_IMPORT_CRITERIA = "select icemap.Id as IceMapId,icemap.Code as IceMapCode,icemap.Name as IceMapName,icemapdetails.Id as IceMapDetailId,icemapdetails.DestinationFieldName as DestinationFieldName,icemapdetails.SourceFieldName as SourceFieldName from IceMap icemap,IceMapDetails icemapdetails where icemap.Id=icemapdetails.IceMap.Id";

        /// <summary>
        /// Unfiltered select lists like this one alias their columns as Id, Code and Name, so every
        /// list, including the shape and material lists at the end, fits one three-column result
        /// shape.
        /// </summary>
        public const string LOAD_ITEMGROUP_SELECTLIST = @"Select ItemGroup.Id as Id,ItemGroup.Code as Code,ItemGroup.Name as Name from ItemGroup ItemGroup where 1=1";
        /// <summary>
        /// Each _CRITERIA variant repeats its unfiltered select and appends one more condition
        /// naming :FilterString against both Code and Name, so a change to one half of a pair has
        /// to be repeated in the other.
        /// </summary>
        public const string LOAD_ITEMGROUP_SELECTLIST_CRITERIA =
@"Select ItemGroup.Id as Id,ItemGroup.Code as Code,ItemGroup.Name as Name 
              from ItemGroup ItemGroup where 1=1
              and ItemGroup.Code like + ' + % +:FilterString + %' +  OR  + ItemGroup.Name like + ' + % + :FilterString + %' 
";
        public const string LOAD_ITEMCATEGORY_SELECTLIST = @"Select ItemCategory.Id as Id,ItemCategory.Code as Code,ItemCategory.Name as Name from ItemCategory ItemCategory where 1=1";
        /// <summary>
        /// Here the marker sits inside the quoted LIKE pattern '%:FilterString%', so it is part of
        /// a SQL string literal rather than a bare parameter, and text written in its place gives a
        /// contains match on Code or Name.
        /// </summary>
        public const string LOAD_ITEMCATEGORY_SELECTLIST_CRITERIA =
@"Select ItemCategory.Id as Id,ItemCategory.Code as Code,ItemCategory.Name as Name 
             from ItemCategory ItemCategory where 1=1
              and ItemCategory.Code like'%:FilterString%' OR ItemCategory.Name like'%:FilterString%' 
";
        public const string LOAD_ITEMSUBCATEGORY_SELECTLIST = @"Select ItemSubCategory.Id as Id,ItemSubCategory.Code as Code,ItemSubCategory.Name as Name from ItemSubCategory ItemSubCategory where 1=1";
        public const string LOAD_ITEMSUBCATEGORY_SELECTLIST_CRITERIA =
@"Select ItemSubCategory.Id as Id,ItemSubCategory.Code as Code,ItemSubCategory.Name as Name 
             from ItemSubCategory ItemSubCategory where 1=1
             and ItemSubCategory.Code like'%:FilterString%' OR ItemSubCategory.Name like'%:FilterString%'
";
        public const string LOAD_ITEMBRAND_SELECTLIST = @"Select ItemBrand.Id as Id,ItemBrand.Code as Code,ItemBrand.Name as Name from ItemBrand ItemBrand where 1=1";
        public const string LOAD_ITEMBRAND_SELECTLIST_CRITERIA =
@"Select ItemBrand.Id as Id,ItemBrand.Code as Code,ItemBrand.Name as Name 
              from ItemBrand ItemBrand where 1=1
              and ItemBrand.Code like'%:FilterString%' OR ItemBrand.Name like'%:FilterString%'
";
        public const string LOAD_ITEMMODEL_SELECTLIST = @"Select ItemModel.Id as Id,ItemModel.Code as Code,ItemModel.Name as Name from Model ItemModel where 1=1";
        public const string LOAD_ITEMMODEL_SELECTLIST_CRITERIA =
@"Select ItemModel.Id as Id,ItemModel.Code as Code,ItemModel.Name as Name 
              from ItemModel ItemModel where 1=1
              and ItemModel.Code like + ' + % + :FilterString + %' +  OR  + ItemModel.Name like + ' + % + :FilterString + %'
";


        public const string LOAD_PRICECATEGORY_SELECTLIST = @"Select PriceCategory.Id as Id,PriceCategory.Code as Code,PriceCategory.Name as Name from PriceCategory PriceCategory where 1=1";
        public const string LOAD_PRICECATEGORY_SELECTLIST_CRITERIA =
@"Select PriceCategory.Id as Id,PriceCategory.Code as Code,PriceCategory.Name as Name 
              from PriceCategory PriceCategory where 1=1
              and PriceCategory.Code like + ' + % + :FilterString + %' +  OR  + PriceCategory.Name like + ' + % + :FilterString + %'
";
        public const string LOAD_TRANSACTIONTYPE_SELECTLIST = @"Select TransactionType.Id as Id,TransactionType.Code as Code,TransactionType.Name as Name from TransactionType TransactionType where 1=1";
        public const string LOAD_TRANSACTIONTYPE_SELECTLIST_CRITERIA =
@"Select TransactionType.Id as Id,TransactionType.Code as Code,TransactionType.Name as Name 
              from TransactionType TransactionType where 1=1
              and TransactionType.Code like + ' + % + :FilterString + %' +  OR  + TransactionType.Name like + ' + % + :FilterString + %'
";
        public const string LOAD_TAXTABLE_SELECTLIST = @"Select TaxTable.Id as Id,TaxTable.Code as Code,TaxTable.Name as Name from TaxTable TaxTable where 1=1";
        public const string LOAD_TAXTABLE_SELECTLIST_CRITERIA =
@"Select TaxTable.Id as Id,TaxTable.Code as Code,TaxTable.Name as Name 
              from TaxTable TaxTable where 1=1
              and TaxTable.Code like + ' + % + :FilterString + %' +  OR  + TaxTable.Name like + ' + % + :FilterString + %'
";
        public const string LOAD_TAXTABLEPERIOD_SELECTLIST = @"Select TaxTablePeriod.Id as Id,TaxTablePeriod.Code as Code,TaxTablePeriod.Name as Name from TaxTablePeriod TaxTablePeriod where 1=1";
        public const string LOAD_TAXTABLEPERIOD_SELECTLIST_CRITERIA =
@"Select TaxTablePeriod.Id as Id,TaxTablePeriod.Code as Code,TaxTablePeriod.Name as Name  
              from TaxTablePeriod TaxTablePeriod where 1=1 
              and TaxTablePeriod.Code like + ' + % + :FilterString + %' +  OR  + TaxTablePeriod.Name like + ' + % + :FilterString + %'
";
        public const string LOAD_MATERIALGROUP_SELECTLIST = @"Select MaterialGroup.Id as Id,MaterialGroup.Code as Code,MaterialGroup.Name as Name from MaterialGroup MaterialGroup where 1=1";
        public const string LOAD_MATERIALGROUP_SELECTLIST_CRITERIA =
@"Select MaterialGroup.Id as Id,MaterialGroup.Code as Code,MaterialGroup.Name as Name
              from MaterialGroup MaterialGroup where 1=1 
              and MaterialGroup.Code like + ' + % + :FilterString + %' +  OR  + MaterialGroup.Name like + ' + % + :FilterString + %'
";
        public const string LOAD_PROCESS_SELECTLIST = @"Select Process.Id as Id,Process.Code as Code,Process.Name as Name from Process Process where 1=1";
        public const string LOAD_PROCESS_SELECTLIST_CRITERIA =
@"Select Process.Id as Id,Process.Code as Code,Process.Name as Name 
              from Process Process where 1=1
              and Process.Code like + ' + % + :FilterString + %' +  OR  + Process.Name like + ' + % + :FilterString + %'
";
        /// <summary>
        /// Picks contract detail lines due for invoicing between :fromdate and :todate, both quoted
        /// in the text: heads with documentstatus 1 in one business class, effective and applicable
        /// in the window. Subquery d gives each line's latest processedtill from documents of
        /// another class. Quantity is the line quantity for billing types 0 and 1, summed usage or
        /// 0 for type 2, otherwise 1.0, and lines not above 0 are dropped. Frequency 0 passes only
        /// when d has no processedtill for the line; 1 to 5 pass once processedtill plus a year,
        /// two quarters, a quarter, a month or a week reaches :todate.
        /// </summary>
        public const string LOAD_MMHEAD_FOR_INVOICE =
@"select 
   a.documentdate as DocumentDate,a.documentnumber as DocumentNumber,a.DOCUMENTID as DocumentId,a.BIZTRANSACTIONTYPEID as BizTypeId,a.referencenumber as ReferenceNumber,a.referencedate as ReferenceDate,
   a.partyid as PartyId,a.partybranchid as PartyBranchId,a.partyreferencenumber as PartyReferenceNumber,a.partyreferencedate as PartyReferenceDate,  a.revisionnumber as RevisionNumber,a.revisiondate as RevisionDate, a.effectivefrom as EffectiveFrom,a.effectiveto as EffectiveTo,
  a.isseparatebill as IsSeparateBill,a.contracttypeid as ContractTypeId,a.BILLTOADDRESSID as BillToAddressId,a.SHIPTOADDRESSID as ShipToAddressId,
  b.documentdetailid as DocumentDetailId, a.INCHARGEID as InChargeId,  
  b.applicablefrom as ApplicableFrom,b.applicableto as ApplicableTo,b.processedtill as ProcessedTill,
  b.billingtype as BillingType,b.frequency as Frequency,b.pricetype as PriceType,b.preposttype as PrePostType,b.partialperiod as PartialPeriod,b.priceplanid as PricePlanId, 
  b.slno as SlNo,b.itemid as ItemId,itt.ITEMCODE as ItemCode,itt.ITEMNAME as ItemName,b.skuid as SkuId,b.productdescription as ProductDescription,a.taxtransactiontypeid as TaxTransactionTypeId,a.DutyTransactionTypeId as DutyTransactionTypeId,a.PaymentTermsId as PaymentTermId,a.TermSetId as TermsSetId,
  case b.Billingtype when 0  then 
                   b.transactionquantity
                when 1  then 
           b.transactionquantity
                when 2  then    
            isnull(u.usage,0) 
        else
                  1.0  
                end  as TransactionQuantity,
  b.transactionuomid as TransactionUOMId,
  case b.PriceFixType when 0 then b.RATEFC else isnull(r.rate,0) end as FCRate,
  b.rateconversiontype as RateConversionType,
  b.rateconversion as RateConversion,
  b.transactioncurrencyid as TransactionCurrencyId,
  isnull(c.conversionrate,b.transactioncurrencyconversion) *1.0 as CurrencyConversion,
  case b.PriceFixType when 0 then b.RATEFC else isnull(r.rate,0)* isnull(c.conversionrate,b.transactioncurrencyconversion) end as Rate,
  b.remarks as Remarks,b.accountid as AccountId,b.detailchargesid as DetailChargesId,
  case when isnull(d.processedtill,b.processedtill) > ':fromdate'    
        then isnull(d.processedtill,b.processedtill) else ':fromdate' end as FromDate,
  case when b.applicableto < ':todate'                           
        then b.applicableto else ':todate' end as ToDate, 
  isnull(d.processedtill,b.processedtill) as PrevProcessedTill, 
  case b.PartialPeriod when 0 then   
       datediff(d,isnull(d.processedtill,b.processedtill),  case when b.applicableto < ':todate' then b.applicableto else ':todate' end)
       when 1 then 
       datediff(d,':fromdate',':todate') 
          end  as NoOfDays
from
   mitem itt,TMMHEAD a
  left outer join mbiztransactiontype T on (a.biztransactiontypeid=t.biztransactiontypeid)
  left outer join tmmdetail b  on  (a.documentid=b.documentid)
  left outer join vexchange c  on  (b.transactioncurrencyid=c.currencyid and c.basecurrencyid= -18000000000 )  
  left outer join
     (select
            ib.alloteddocumentdetailid,max(ib.processedtill) processedtill
      from
            TMMDETAIL ib, TMMHEAD ia, MBIZTRANSACTIONTYPE ic
      where
            ib.documentid=ia.documentid
            and ia.biztransactiontypeid=ic.biztransactiontypeid
            and ic.biztransactionclassid in (-1799999904)   
     group by
            alloteddocumentdetailid) d on (b.documentdetailid=d.alloteddocumentdetailid)
  left outer join (Select
            ia.documentdetailid,sum(ia.quantity) usage,startdate
            from
            TUSAGEDETAIL ia
            ,TMMDETAIL b
            where 1=1 
            and ia.DOCUMENTDETAILID=b.DOCUMENTDETAILID              
             and ia.STARTDATE>=   case when b.APPLICABLEFROM > ' :fromdate'    
          then b.APPLICABLEFROM else ' :fromdate'  end  
            and ia.enddate<=   case when b.applicableto < ':todate'   
                       then b.applicableto else ':todate' end   
            group by
            ia.documentdetailid,startdate
                     ) u
      on (b.documentdetailid=u.documentdetailid and u.startdate >=  isnull(d.processedtill,b.processedtill)) 
   left outer join (
        select
            ib.itemid,ib.skuid,max(ib.fcrate) rate
          from
            trate a, tratedetail ib
        where
            a.rateid=ib.rateid
            and a.Fromdate<=':todate'     
            and a.Todate>=':fromdate'       
        group by
            ib.itemid,ib.skuid
        ) r on (b.itemid=r.itemid and b.skuid=r.skuid)

where
  1=1
  and a.effectivefrom <=  ':todate'   
  and a.effectiveto  >=' :fromdate'      
  and (a.documentstatus in (1)  )
  and b.applicablefrom <=':todate'   
  and b.applicableto  >=' :fromdate'     
  and itt.ITEMID=b.ITEMID and 
    case b.Billingtype when 0  then 
                    b.transactionquantity
                when 1  then 
          b.transactionquantity
              when 2  then    
    isnull(u.usage,0)
    else
    1.0  
    end >0
  and t.biztransactionclassid in (-1799999905)   
  and (
    (b.frequency=0 and d.processedtill is null)  or                             
        (b.frequency=1 and (dateadd(yy,1,isnull(d.processedtill,b.processedtill))  <= ':todate')  )  or  
        (b.frequency=2 and (dateadd(q,2,isnull(d.processedtill,b.processedtill))  <= ':todate')  )  or  
        (b.frequency=3 and (dateadd(q,1,isnull(d.processedtill,b.processedtill))  <= ':todate')  )  or  
        (b.frequency=4 and (dateadd(m,1,isnull(d.processedtill,b.processedtill))  <= ':todate')  )  or   
        (b.frequency=5 and (dateadd(ww,1,isnull(d.processedtill,b.processedtill)) <= ':todate')  )      
      ) 
";

/// <summary>
/// Repeats the due-line selection of LOAD_MMHEAD_FOR_INVOICE over :periodfromdate and
/// :periodtodate, turns the numeric codes into labels, and adds party and branch names plus
/// BasicAfterDisc (1000 - 150 = 850). PeriodFromDate is the later of the last processedtill and the
/// window start. With PartialPeriod 0, NoOfDays runs from the last processedtill to the earlier of
/// applicableto and the window end (day 10 to day 31 gives 21); with 1 it spans the window. Rate
/// keeps RATEFC for PriceFixType 0; otherwise it is the highest overlapping rate times the exchange
/// rate.
/// </summary>
public const string INVOICE_GENERATED_REPORT =
@"select 
     a.documentdate as DocumentDate,a.documentnumber as DocumentNumber,a.DOCUMENTID as DocumentId,a.BIZTRANSACTIONTYPEID as BizTypeId,a.referencenumber as ReferenceNumber,a.referencedate as ReferenceDate,
     a.partyid as PartyId,a.partybranchid as PartyBranchId,a.partyreferencenumber as PartyReferenceNumber,a.partyreferencedate as PartyReferenceDate,  a.revisionnumber as RevisionNumber,a.revisiondate as RevisionDate, a.effectivefrom as EffectiveFrom,a.effectiveto as EffectiveTo,
    a.isseparatebill as IsSeparateBill,a.contracttypeid as ContractTypeId,a.BILLTOADDRESSID as BillToAddressId,a.SHIPTOADDRESSID as ShipToAddressId,
    b.documentdetailid as DocumentDetailId,   
    b.applicablefrom as ApplicableFrom,b.applicableto as ApplicableTo,
       b.PROCESSEDTILL as ProcessedTill,
               case when  b.BILLINGTYPE=0 then 'ONE TIME' 
                    when  b.BILLINGTYPE=1 then 'RECURRING'
                    when  b.BILLINGTYPE=2 then 'USAGE BASED'
               else '' END as BillingType,
               case when  b.FREQUENCY=0 then 'ONETIME'  
                   when   b.FREQUENCY=1 then 'YEARLY' 
                   when   b.FREQUENCY=2 then 'HALF YEARLY' 
                   when   b.FREQUENCY=3 then 'QUARTERLY' 
                   when   b.FREQUENCY=4 then 'MONTHLY' 
                   when   b.FREQUENCY=5 then 'WEEKLY' 
                   when   b.FREQUENCY=6 then 'DAILY' 
               else '' END as Frequency,
               case when  b.PRICETYPE=0 then 'FLAT FEE' 
                   when  b.PRICETYPE=1 then 'PER UNIT'
                   when  b.PRICETYPE=2 then 'TIERED'
                   when  b.PRICETYPE=3 then 'SLAB BASED'
               else '' END as PriceType,
               case when  b.PREPOSTTYPE=0 then 'IN ADVANCE' 
                    when  b.PREPOSTTYPE=1 then 'IN ARREARS'
               else '' END as PrePostType,
               case when  b.PARTIALPERIOD=0 then 'PRORATA' 
                    when  b.PARTIALPERIOD=1 then 'FULL'
               else '' END as PartialPeriod,
               case when  b.PRICEFIXTYPE=0 then 'Contract Price'
                    when  b.PRICEFIXTYPE=1 then 'Varying Price'
               else '' END as PriceFixType, 
    b.priceplanid as PricePlanId, 
    b.slno as SlNo,b.itemid as ItemId,itt.ITEMCODE as ItemCode,itt.ITEMNAME as ItemName,b.skuid as SkuId,b.productdescription as ProductDescription,
    case b.Billingtype when 0  then 
                    b.transactionquantity
                when 1  then 
              b.transactionquantity
                  when 2  then    
             isnull(u.usage,0) 
        else
                    1.0  
                end  as TransactionQuantity,
    b.transactionuomid as TransactionUOMId,
    case b.PriceFixType when 0 then b.RATEFC else isnull(r.rate,0) end as FCRate,
               case when  b.rateconversiontype=0 then 'SameUOM'  
                   when   b.rateconversiontype=1 then 'Not Applicable' 
                   when   b.rateconversiontype=2 then 'Standard' 
                   when   b.rateconversiontype=3 then 'Varying' 
               else '' END as RateConversionType,
    b.rateconversion as RateConversion,
    b.transactioncurrencyid as TransactionCurrencyId,
    isnull(c.conversionrate,b.transactioncurrencyconversion) *1.0 as CurrencyConversion,
    case b.PriceFixType when 0 then b.RATEFC else isnull(r.rate,0)* isnull(c.conversionrate,b.transactioncurrencyconversion) end as Rate,
    b.remarks as Remarks,b.accountid as AccountId,b.detailchargesid as DetailChargesId,
    case when isnull(d.processedtill,b.processedtill) > ':periodfromdate'    
          then isnull(d.processedtill,b.processedtill) else ':periodfromdate' end as PeriodFromDate,
    case when b.applicableto < ':periodtodate'                           
         then b.applicableto else ':periodtodate' end as PeriodToDate, 
    isnull(d.processedtill,b.processedtill) as PrevProcessedTill, 
    case b.PartialPeriod when 0 then   
        datediff(d,isnull(d.processedtill,b.processedtill),  case when b.applicableto < ':periodtodate' then b.applicableto else ':periodtodate' end)
       when 1 then 
          datediff(d,':periodfromdate',':periodtodate') 
            end  as NoOfDays,
        m.ACCOUNTCODE as PartyCode,
    m.ACCOUNTNAME as PartyName,
    mp.PARTYBRANCHCODE as PartyBranchCode,
    mp.PARTYBRANCHNAME as PartyBranchName,
    b.ItemBasicValue as ItemBasicValue,
    b.ItemMinus as ItemMinus,
    (b.ItemBasicValue - b.ItemMinus) as BasicAfterDisc
    from
     Maccount m,MPARTYBRANCH mp, mitem itt,TMMHEAD a
    left outer join mbiztransactiontype T on (a.biztransactiontypeid=t.biztransactiontypeid)
    left outer join tmmdetail b  on  (a.documentid=b.documentid)
    left outer join vexchange c  on  (b.transactioncurrencyid=c.currencyid and c.basecurrencyid= -18000000000 )  
    left outer join
      (select
            ib.alloteddocumentdetailid,max(ib.processedtill) processedtill
         from
              TMMDETAIL ib, TMMHEAD ia, MBIZTRANSACTIONTYPE ic
        where
             ib.documentid=ia.documentid
            and ia.biztransactiontypeid=ic.biztransactiontypeid
               and ic.biztransactionclassid in (-1799999904)   
        group by
              alloteddocumentdetailid) d on (b.documentdetailid=d.alloteddocumentdetailid)
    left outer join (Select
             ia.documentdetailid,sum(ia.quantity) usage,startdate
            from
               TUSAGEDETAIL ia
              ,TMMDETAIL b
             where 1=1 
            and ia.DOCUMENTDETAILID=b.DOCUMENTDETAILID              
               and ia.STARTDATE>=   case when b.APPLICABLEFROM > ' :periodfromdate'    
            then b.APPLICABLEFROM else ' :periodfromdate'  end  
            and ia.enddate<=   case when b.applicableto < ':periodtodate'   
                          then b.applicableto else ':periodtodate' end   
            group by
            ia.documentdetailid,startdate
                        ) u
        on (b.documentdetailid=u.documentdetailid and u.startdate >=  isnull(d.processedtill,b.processedtill)) 
    left outer join (
        select
               ib.itemid,ib.skuid,max(ib.fcrate) rate
            from
             trate a, tratedetail ib
        where
               a.rateid=ib.rateid
              and a.Fromdate<=':periodtodate'     
             and a.Todate>=':periodfromdate'       
        group by
               ib.itemid,ib.skuid
        ) r on (b.itemid=r.itemid and b.skuid=r.skuid)

    where
     1=1
    and a.effectivefrom <=  ':periodtodate'   
    and a.effectiveto  >=' :periodfromdate'      
    and (a.documentstatus in (1)  )
    and b.applicablefrom <=':periodtodate'   
    and b.applicableto  >=' :periodfromdate'     
    and itt.ITEMID=b.ITEMID and 
      case b.Billingtype when 0  then 
                      b.transactionquantity
                  when 1  then 
            b.transactionquantity
                when 2  then    
      isnull(u.usage,0)
      else
      1.0  
      end >0
    and t.biztransactionclassid in (-1799999905)   
    and (
    (b.frequency=0 and d.processedtill is null)  or                             
        (b.frequency=1 and (dateadd(yy,1,isnull(d.processedtill,b.processedtill))  <= ':periodtodate')  )  or  
        (b.frequency=2 and (dateadd(q,2,isnull(d.processedtill,b.processedtill))  <= ':periodtodate')  )  or  
        (b.frequency=3 and (dateadd(q,1,isnull(d.processedtill,b.processedtill))  <= ':periodtodate')  )  or  
        (b.frequency=4 and (dateadd(m,1,isnull(d.processedtill,b.processedtill))  <= ':periodtodate')  )  or   
        (b.frequency=5 and (dateadd(ww,1,isnull(d.processedtill,b.processedtill)) <= ':periodtodate')  )      
        )   
        and a.PARTYBRANCHID = mp.PARTYBRANCHID 
        and a.partyid=m.ACCOUNTID 
";

/// <summary>
/// Object query returning whole ItemReason entities for one header, matched on the id of its
/// ObjectHeaderType and on ObjectHeaderId, both supplied as bare named parameters.
/// </summary>
public const string GET_ITEMREASON=
@"Select 
            itemreason 
            from 
            ItemReason itemreason 
            where 1=1 and  
            itemreason.ObjectHeaderType.Id = :objectheadertypeid and itemreason.ObjectHeaderId = :objectheaderid 
";
  

/// <summary>
/// Totals, for one indent header, how much of an allocation other documents have taken: allotted
/// rows of ALLOCATIONTYPE 1 add their quantity negated and other rows add 0, so type-1 quantities 5
/// and 3 give -8. The detail row must carry GENERATEDALLOCATIONID equal to :allocationid and belong
/// to a document other than :documentid, which keeps that document out of its own total. With no
/// matching rows, SUM yields NULL, not 0. The -- notes run to the end of their lines inside the
/// SQL.
/// </summary>
public const string CHECK_INDENT_PENDING_ALLOCATION=
@"Select 
        SUM(case when alloted.ALLOCATIONTYPE=1 then  alloted.QUANTITY *-1 else 0 end ) as SDCTotalQuantity 
        from
        TALLOCATION a ,TALLOCATION alloted,TMMDETAIL c
        where a.OBJECTHEADERTYPEID=:objectheadertypeid --Indent HardCode
        and a.OBJECTTYPEID=:objecttypeid --Indent Detail HardCoded
        and  a.OBJECTHEADERID=:objectheaderid--Loaded Indent
        and a.ALLOCATIONID=alloted.ALLOTEDALLOCATIONID
        and alloted.OBJECTID=C.DOCUMENTDETAILID
        and c.GENERATEDALLOCATIONID=:allocationid
        and c.DOCUMENTID<>:documentid 
";
/// <summary>
/// For each posted indent line whose indent has GENERATEALLOCATIONID equal to :allocationid,
/// returns the smaller of planned minus PRODUCED and AvailableToWork. Planned 100, produced 30 and
/// available 50 give 50; with available 90 the result is 70. Unlike
/// CHECK_INDENT_PENDING_ALLOCATION, it reads posted indent figures, excludes no document, and can
/// return one row per matching line.
/// </summary>
public const string CHECK_INDENT_PENDING_ALLOCATION_NEW =
@"select case when  a.planned -a.PRODUCED>= a.AvailableToWork  then a.AvailableToWork else a.planned -a.PRODUCED end as SDCTotalQuantity from Tpostedindentdetail a ,Tindentdetail b
           where a.indentid=b.indentid and b.GENERATEALLOCATIONID=:allocationid
";


/// <summary>
/// Joins each reason row to its item, SKU, lot and reason master by plain equality, so a row whose
/// LOTID has no TLOT match is left out. The four quantities are cast to DOUBLE PRECISION so they
/// come back as floating point. There is no header filter, so callers append their own
/// and-conditions after 1=1.
/// </summary>
public const string GET_ITEMREASON_SQL =
@"SELECT 
                  itr.ITEMREASONID as ItemReasonId,
                  itr.OBJECTHEADERTYPEID as ObjectHeaderTypeId,
                  itr.OBJECTHEADERID as ItemReasonObjectHeaderId,
                  itr.OBJECTTYPEID as ObjectTypeId,
                  itr.OBJECTID as ItemReasonObjectId,
                  itr.BIZTRANSACTIONTYPEID as BIZTransactionTypeId,
                  itr.ITEMID as ItemId,
                  itm.ITEMCODE as ItemCode,
                  itm.ITEMNAME as ItemName,
                  itr.SKUID as SKUId,
                  sku.SKUCODE as SKUCode,
                  sku.SKUNAME as SKUName,
                  itr.DOCUMENTDATE as ItemReasonDocumentDate,
                  itr.SLNO as ItemReasonSlNo,
                  itr.REASONID as ReasonId,
                  mr.REASONCODE as ReasonCode,
                  mr.REASONNAME as ReasonName,
                  CAST(itr.GOODQUANTITY as DOUBLE PRECISION) as ItemReasonGoodQuantity,
                  CAST(itr.REJECTEDQUANTITY as DOUBLE PRECISION) as ItemReasonRejectedQuantity,
                  CAST(itr.REWORKQUANTITY as DOUBLE PRECISION) as ItemReasonReworkQuantity,
                  CAST(itr.OTHERQUANTITY as DOUBLE PRECISION) as ItemReasonOtherQuantity,
                  itr.REMARKS as ItemReasonRemarks,
                  itr.LOTID as LotId,
                  lt.LOTNUMBER as LotNumber
            FROM TITEMREASON itr,MITEM itm,MSKU sku,TLOT lt,MREASON mr
            where
            1=1
            and itr.ITEMID=itm.ITEMID
            and itr.SKUID=sku.SKUID
            and itr.LOTID=lt.LOTID
            and itr.REASONID=mr.REASONID 
";

/// <summary>
/// For one party branch, follows its tax type to the tax type details whose business class belongs
/// to one fixed module id. It returns each detail's TRANSACTIONTYPEID, the name of the transaction
/// type matched on DUTYTRANSACTIONTYPEID, and the branch's SALESPAYMENTTERMID with its name. Each
/// matching detail gives its own row, so several classes in that module give several rows.
/// </summary>
public const string GET_TRANSACTIONTYPEID_PAYMENTTERMSID_FORNCR =
@"select b.TRANSACTIONTYPEID as TaxTypeId,tr.TRANSACTIONTYPENAME as TaxTypeName,c.SALESPAYMENTTERMID as PurchasePaymentTermId,pm.paymenttermname as PurchasePaymentTermName 
          from MPARTYTAXTYPE a , MPARTYTAXTYPEDETAIL b ,MPARTYBRANCH c,MTRANSACTIONTYPE tr,MPAYMENTTERM pm,MBIZTRANSACTIONCLASS bzc
         where a.PARTYTAXTYPEID=b.PARTYTAXTYPEID and c.TAXTYPEID=a.PARTYTAXTYPEID and tr.TRANSACTIONTYPEID=b.DUTYTRANSACTIONTYPEID and pm.PAYMENTTERMID=c.SALESPAYMENTTERMID and bzc.biztransactionclassid=b.biztransactionclassid and bzc.MODULEID=-1899999994 and c.PARTYBRANCHID=:partybranchid 
";


/// <summary>
/// Finds the MM head for an NCR by matching DOCUMENTNUMBER and DOCUMENTDATE rather than by id, so
/// heads sharing both values each produce a row, and an NCR with no such head produces none.
/// </summary>
public const string GET_DOCUMENTID_FROM_NCR_ID=
@"SELECT b.documentid
            FROM   TNCR a,
                   TMMHEAD b
            WHERE  a.DOCUMENTNUMBER = b.DOCUMENTNUMBER
                   AND a.DOCUMENTDATE = b.DOCUMENTDATE
                   AND a.NCRID =:ncrid  
";


/// <summary>
/// Returns the ItemId, ItemCode and ItemName of the single item :itemid, or no row if MITEM has no
/// such id.
/// </summary>
public const string GET_ITEM_FOR_ADDON_PURPOSE = @"select a.ItemId as ItemId,a.ItemCode as ItemCode, a.ItemName as ItemName from MITEM a  where 1=1 and a.ItemId=:itemid";
/// <summary>
/// :fieldnames stands in the select list, where a SQL parameter can only supply a value and not
/// column names, so the wanted MITEMADDON columns have to be written into the text before the query
/// runs; ItemId is always the first column.
/// </summary>
public const string GET_ITEM_ADDON_DYNAMICALLY = @"select a.ItemId,:fieldnames from MITEMADDON a  where 1=1 and a.ItemId=:itemid";

public const string POST_MM_TO_MM_REGISTER =
@"declare @docdate as datetime
            select @docdate=documentdate from Tmmhead where documentid=:documentid
            exec POST2MMREGISTER :ouid, @docdate, @docdate,:bizclassid, :refereshtype,:documentid";

/// <summary>
/// Shape list in the shared Id, Code and Name form, read from MSHAPE columns; as with the other
/// lists, the trailing 1=1 takes appended conditions.
/// </summary>
public const string GET_SHAPE_SELECTLIST = @"
                select 
                a.ShapeId as Id,
                a.ShapeCode as Code,
                a.ShapeName as Name
                from 
                MSHAPE a
                where 1=1
";

/// <summary>
/// Material list in the same three-column form; Code comes from the MATERIALNCODE column as it
/// stands.
/// </summary>
public const string GET_MATERIAL_SELECTLIST = @"
                select 
                a.MATERIALID as Id,
                a.MATERIALNCODE as Code,
                a.MATERIALNAME as Name
                from 
                MMATERIAL a
                where 1=1
";
    }
}

/*
 * Builds and runs the SQL for a production stock-ledger report, with the shape chosen by Type: 0,
 * or any value other than 1 or 2, gives one row per ledger transaction; 1 gives a per-item summary
 * with issued, produced and reserved stock; 2 gives a summary priced by costs rolled up through
 * bills of materials. The criteria are read first into period dates, an OU id list, a cost type
 * and a quantity type. Each query text then goes through an Apply helper twice, once with the
 * request criteria and once with the login's user criteria, and its named tokens are filled by
 * ChangedByNamedParam. Types 1 and 2 first run a setup batch that fills session temp tables, and
 * their final select reads those tables, so both statements need the same database session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;

using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL;


using TalraVia.DTO.Production;
using Omu.ValueInjecter;

namespace TalraVia.CustomCode.Production
{
   public partial class ProductionDAL : IProductionDAL
   {
          /// <summary>
          /// Returns one page of report rows, starting at FirstNumber and holding at most MaxResult
          /// rows. CriteriaDTO must not be null and must have at least one section. LoginDTO
          /// supplies the session and a second set of criteria, UserCriteriaDTO, which is applied
          /// after the request criteria.
          /// </summary>
          public List<StockLedgerProductionReportDTO> GetStockLedgerProductionReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
           {
               IGenericFrameDAL FrameDAL = new GenericNhibernateFrameDAL();
               // Used for epoch-to-date conversion and for replacing named tokens in the query
               // text.
               ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
               // Created only after the criteria have been parsed, so bad criteria fail before any
               // session is opened.
               IGenericLazyLoadingFrameDAL ILazyFrameDAL = null;
               try
               {
                   // Values found in the criteria are kept as strings so they can be spliced into
                   // the query text. A field that is missing keeps its default here: empty dates,
                   // empty OU list, cost type 0 and quantity type 0.
                   string IQuery = "";
                   string Periodfromdate = "";
                   string Periodtodate = "";
                   string Ouids = "";
                   string filterquery = "";
                   int costtype = 0;
                   int qtytype = 0;
               
                   // A null criteria object is rejected at the start, because the loop below reads
                   // its first section directly.
                   if (CriteriaDTO == null)
                   {
                       throw new NotFoundException(ExceptionMessages.UNID0077);
                   }
                   
                   // Only the first section is read. Field names are compared in lower case, so
                   // "PeriodToDate" and "periodtodate" match the same branch. A field that appears
                   // twice runs its branch twice.
                   for (int idx = 0; idx < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; idx++)
                   {
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[idx].FieldName.ToLower() == "periodfromdate")
                       {
                           // The value is an epoch number. It is turned into a date and formatted
                           // as day/abbreviated-month/year, the same text that the ':periodtodate'
                           // tokens in the Type 1 and Type 2 SQL compare against date columns.
                           Periodfromdate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[idx].FieldValue)).ToString("dd/MMM/yyyy");
                           // Each date condition is appended with a leading "and", so the
                           // conditions can be chained onto a WHERE clause that begins with 1=1.
                           filterquery = filterquery + " and  a.DocumentDate >=('" + Periodfromdate + "')";
                       }
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[idx].FieldName.ToLower() == "periodtodate")
                       {
                           Periodtodate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[idx].FieldValue)).ToString("dd/MMM/yyyy");
                           filterquery = filterquery + " and  a.DocumentDate <=('" + Periodtodate + "')";
                       }

                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[idx].FieldName.ToLower() == "ouid".ToLower())
                       {
                           // Splits the value on commas, trims each piece and keeps only pieces
                           // that parse as a long. For example " 12, abc ,7" becomes "12,7". If
                           // every piece is dropped, Ouids is empty and the later "in()" text has
                           // no ids.
                           Ouids = string.Join(",", Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[idx].FieldValue)
                               .Split(',').Select(v => v.Trim()).Where(v => long.TryParse(v, out _)));
                           filterquery = filterquery + " and  p.ouid in(" + Ouids + ")";
                       }

                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[idx].FieldName.ToLower() == "costtype".ToLower())
                       {
                           // Convert.ToInt32 throws on text that is not a number, and that
                           // exception leaves the method through the catch block. The value later
                           // fills the :costtype token, which selects the VPRODUCTCOST row type in
                           // Type 1.
                           costtype = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[idx].FieldValue);                          
                       }
                       if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[idx].FieldName.ToLower() == "quantitytype".ToLower())
                       {
                           // Selects the HAVING clause in Types 1 and 2: 0 keeps items whose net
                           // transaction quantity is zero, 1 keeps items whose net quantity is not
                           // zero, and any other value adds no HAVING clause. Because the default
                           // is 0, a request without this field gets only zero-net items.
                           qtytype = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[idx].FieldValue);
                       }
                   }
                  
                                      
                   // This one session object runs the setup batch and the final select in Types 1
                   // and 2. The temp tables created by the setup exist only in that session.
                   ILazyFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                   // Type 0 is the detail listing. Each ledger row is joined to its indent detail,
                   // the indent header, the allocation, process, creating employee, unit and party
                   // branch. Production number and date come through left joins, so they are null
                   // when no production detail with a nonzero quantity exists.
                   if (Type == 0)
                   {
                           // Post type 0 is labelled 'OutPut' and 1 'Input'; 2 and 3 get a blank.
                           // Rows are labelled 'Returnable' only when the transaction class id is
                           // one of the two listed values. Indent details whose release status is
                           // 4, 5 or 7 are excluded.
                           IQuery = @"select  
   a.STOCKLEDGERNUMBER as StockLedgerNumber, 
   a.STOCKLEDGERDATE as StockLedgerDate, 
   CASE when a.STOCKPOSTTYPE =0 then 'OutPut' 
        when a.STOCKPOSTTYPE =1 then 'Input' 
        when a.STOCKPOSTTYPE =2 then ' ' 
        when a.STOCKPOSTTYPE =3 then ' ' 
        END as StockPostType, 
   f.INDENTNUMBER as IndentNumber, 
   f.INDENTDATE as IndentDate, 
   g.PRODUCTIONNUMBER as ProductionNumber, 
   g.PRODUCTIONDATE as ProductionDate, 
   b.ITEMCODE as ItemCode, 
   b.ITEMNAME as ItemName, 
   c.SKUCODE as SKUCode, 
   c.SKUNAME as SKUName, 
   i.ALLOCATIONNAME as AllocationName, 
   p.PROCESSNAME as ProcessName, 
   d.BIZTRANSACTIONTYPENAME as BIZTransactionTypeName, 
   a.TRANSACTIONQUANTITY as TransactionQuantity,
   m.UOMCODE as UOMCode, 
   a.MATERIALCOST as MaterialCost, 
   a.PROCESSCOST as ProcessCost, 
   a.POSTEDCOST as PostedCost, 
   a.GOODQUANTITY as GoodQuantity, 
   a.REWORKQUANTITY as ReworkQuantity, 
   a.REJECTEDQUANTITY as RejectedQuantity, 
   u.EMPLOYEECODE  as EmployeeCode, 
   u.EMPLOYEENAME  as EmployeeName, 
   mp.PARTYBRANCHNAME as PartyBranchName, 
   mp.PARTYBRANCHCODE as PartyBranchCode, 
   CASE when d.BIZTRANSACTIONCLASSID  in (-1799999911,-1799999912) then 'Returnable' else 'Non-Returnable' end as ReturnType 
   from  
   TSTOCKLEDGER a, MITEM b,MSKU c,MBIZTRANSACTIONTYPE d, 
TINDENT f, 
   TINDENTDETAIL e
   left outer join TPRODUCTIONDETAIL h on (e.INDENTDETAILID =h.INDENTDETAILID and h.QUANTITY<>0 )
        left outer join TPRODUCTION g on ( h.PRODUCTIONID =g.PRODUCTIONID),
   MALLOCATION i,MPROCESS p, 
   MEMPLOYEE  u,MUOM m,MPARTYBRANCH mp 
   where 1=1 
   and a.BIZTRANSACTIONTYPEID =d.BIZTRANSACTIONTYPEID  
   and a.ITEMID =b.ITEMID  
   and a.SKUID =c.SKUID  
   and a.INDENTDETAILID =e.INDENTDETAILID  
   and e.INDENTID =f.INDENTID  
   and e.ALLOCATIONID =i.ALLOCATIONID  
   and f.PROCESSID =p.PROCESSID  
   and f.CREATEDBYID =u.EMPLOYEEID   
   and a.UOMID =m.UOMID  
   and f.PARTYBRANCHID =mp.PARTYBRANCHID  
   and e.RELEASESTATUS not in (4,5,7) 
";
                        // The base text ends inside the WHERE clause, so the conditions built by
                        // the helper join onto "where 1=1". The request criteria are applied
                        // first, then the login's user criteria.
                        IQuery = ApplyStockLedgerProductionReport(IQuery, CriteriaDTO, LoginDTO);
                        IQuery = ApplyStockLedgerProductionReport(IQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                   }
                   else if (Type == 1)
                   {
                       // For every stock position, sums the issued good quantity up to the period
                       // end date and the produced good quantity over the same window. Reserved is
                       // issued minus produced, where a missing production sum counts as zero.
                       // Positions with no issues, or with production at or above the issued
                       // quantity, are dropped. For example, 50 issued and 30 produced gives
                       // Reserved 20; 50 and 50 gives no row. The result goes into #temp.
                       IQuery = @"select a.itemid,a.skuid,a.ouid,a.storeid, 
issue.IssueQTY,isnull(prod.ProductionQty,0) as ProductionQty , 
issue.IssueQTY-isnull(prod.ProductionQty,0) as Reserved  
into #temp 
from 
TSTOCKPOSITION a 
OUTER apply ( 
SELECT Sum(aa.GOODQUANTITY) IssueQTY 
     FROM   TMMDETAIL aa, 
            TMMHead Head, 
            MBIZTRANSACTIONTYPE vv 
     WHERE  aa.ITEMID = a.ITEMID 
            AND aa.SKUID = a.SKUID 
            AND head.DOCUMENTID = aa.DOCUMENTID 
            AND Head.OUID = a.OUID 
            AND head.BIZTRANSACTIONTYPEID = vv.BIZTRANSACTIONTYPEID 
            AND vv.BIZTRANSACTIONCLASSID IN( -1399999905, -1799999917 ) 
		   and Head.DOCUMENTDATE>='01-Apr-2020'		 
		   and Head.DOCUMENTDATE<=':periodtodate'		 
			   )issue 
OUTER apply (SELECT Sum(cc.GOODQUANTITY) ProductionQty 
     FROM   TPRODUCTION aa, 
            TPRODUCTIONDETAIL bb, 
            TPRODUCTIONITEMS cc, 
            TINDENTDETAIL dd 
     WHERE  aa.PRODUCTIONID = bb.PRODUCTIONID 
            AND bb.PRODUCTIONDETAILID = cc.PRODUCTIONDETAILID 
            AND bb.INDENTDETAILID = dd.INDENTDETAILID 
            AND cc.ITEMID = a.ITEMID 
            AND cc.SKUID = a.SKUID 
            AND aa.OUID = a.OUID 
			 and aa.PRODUCTIONDATE>='01-Apr-2020'   
			 and aa.PRODUCTIONDATE<=':periodtodate'   
				   )prod 
  WHERE  1 = 1 
    and issue.IssueQTY is not null 
    and issue.IssueQTY - isnull(prod.ProductionQty,0)>0 
";
                       // This helper is separate from the summary helper used on the next query,
                       // because this text has its own aliases and outer-apply blocks.
                       IQuery = ApplyStockLedgersummaryReservedProductionReport(IQuery, CriteriaDTO, LoginDTO);
                       IQuery = ApplyStockLedgersummaryReservedProductionReport(IQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                       // Only the period end date is filled here, since the #temp batch uses no
                       // other token. It runs on its own before the summary select is built.
                       string[] FieldName = new string[] { "periodtodate" };
                       object[] FieldValue = new object[] { Periodtodate };
                       IQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(IQuery, FieldName, FieldValue);
                       // Run as a non-select statement so that #temp is created in the session
                       // that the final select will use.
                       ILazyFrameDAL.ExceuteQuery(IQuery, LoginDTO);

                        // Groups ledger posts per item, SKU and OU. Post type 0 adds to each
                        // quantity and type 1 subtracts: posts of 10 and 4 under type 0 and 3
                        // under type 1 net to 11. PostedCost is total posted value divided by the
                        // net good quantity, with 1 used as the divisor when the net is zero to
                        // avoid a divide by zero. Issued, produced and reserved stock come from
                        // #temp, matched on item, SKU, store and OU.
                        IQuery = @"select 
  b.ITEMCODE as ItemCode,  
  b.ITEMNAME as ItemName,  
  c.SKUCODE as SKUCode,  
  c.SKUNAME as SKUName,  
  m.UOMCODE as UOMCode,  
case when b.ISMAKEORBUY =0 then 'M' else 'B' end as MakeOrBuy,  
mi.binnumber as Location,  
  sum (a.MATERIALCOST) as MaterialCost,  
  sum(a.PROCESSCOST) as ProcessCost,  
sum(a.postedvalue) / case when  sum(CASE a.StockPostType WHEN 0 THEN a.GoodQuantity WHEN 1 THEN a.GoodQuantity*-1 END )=0 then 1 else sum(CASE a.StockPostType WHEN 0 THEN a.GoodQuantity WHEN 1 THEN a.GoodQuantity*-1 END ) end  as PostedCost,
sum(a.postedvalue) as PostedValue,  
  sum(CASE a.StockPostType WHEN 0 THEN a.GoodQuantity WHEN 1 THEN a.GoodQuantity*-1 END ) as GoodQuantity, 
  sum(CASE a.StockPostType WHEN 0 THEN a.RejectedQuantity WHEN 1 THEN a.RejectedQuantity*-1 END ) as RejectedQuantity, 
  sum(CASE a.StockPostType WHEN 0 THEN a.ReworkQuantity WHEN 1 THEN a.ReworkQuantity*-1 END ) as ReworkQuantity, 
  sum(CASE a.StockPostType WHEN 0 THEN a.OtherQuantity WHEN 1 THEN a.OtherQuantity*-1 END ) as OtherQuantity, 
  sum(CASE a.StockPostType WHEN 0 THEN a.TransactionQuantity WHEN 1 THEN a.TransactionQuantity*-1 END ) as TransactionQuantity 
,sum(cs.TotalCost )as TotalCost
,temp.IssueQTY as IssueStock, 
temp.ProductionQty as ProductionQuantity, 
temp.Reserved as ReservedStock
   from   
   TSTOCKLEDGER a 
 LEFT OUTER JOIN VPRODUCTCOST cs on 
(a.itemid=cs.itemid and a.skuid=cs.skuid   and cs.ouid=a.ouid and cs.ouid  in(:ouid) 
 and cs.type=:costtype  
and cs.todate>=':periodtodate'  
 and cs.fromdate<=':periodtodate'  
) 
left outer join #temp temp on (temp.itemid=a.itemid and temp.SKUID =a.SKUID and temp.storeid=a.storeid and temp.ouid=a.ouid )
left outer join MITEMSTOCK mi on (mi.itemid=a.itemid and mi.skuid=a.skuid and mi.storeid=a.storeid )
, MITEM b,MSKU c,MBIZTRANSACTIONTYPE d,  
   MUOM m
   where 1=1 
   and a.BIZTRANSACTIONTYPEID =d.BIZTRANSACTIONTYPEID  
   and a.ITEMID =b.ITEMID 
   and a.SKUID =c.SKUID  
  and b.stockUOMID =m.UOMID  
  and a.STOCKPOSTTYPE in (0,1)
";
                        // The summary helper is applied before GROUP BY is appended, because the
                        // filters must stay inside the WHERE clause. The group list also carries
                        // the #temp columns and the bin number so they can be selected without
                        // aggregation.
                        IQuery = ApplyStockLedgersummaryProductionReport(IQuery, CriteriaDTO, LoginDTO);
                        IQuery = ApplyStockLedgersummaryProductionReport(IQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                        IQuery = IQuery + @"group by  b.ITEMCODE ,b.ITEMNAME,c.SKUCODE ,c.SKUNAME ,m.UOMCODE,a.ITEMID ,a.SKUID,a.OUID ,temp.Reserved,temp.ProductionQty,temp.IssueQTY,mi.binnumber,b.ismakeorbuy 
";

                       // The net quantity here counts type 0 as plus and every other post type as
                       // minus. The WHERE clause already limits this query to types 0 and 1.
                       if (qtytype==0)
                       {
                           IQuery = IQuery + @"having SUM(  CASE WHEN   a.stockposttype in (0) THEN a.TransactionQuantity ELSE a.TransactionQuantity *-1 END )=0   
";
                       }
                       if (qtytype == 1)
                       {
                           IQuery = IQuery + @"having SUM(  CASE WHEN   a.stockposttype in (0) THEN a.TransactionQuantity ELSE a.TransactionQuantity *-1 END )<>0   
";
                       }
                       // Sorted by item code, then SKU code, before paging, so that pages stay
                       // stable between calls.
                       IQuery = IQuery + @"order by   b.ITEMCODE,c.SKUCODE
";
                   }
                   else if (Type == 2)
                   {
                       // Copies MITEM into #tempItem so the loop can overwrite purchase rates
                       // without touching the real table. Builds #fnsku from the SKUs valid at the
                       // period end date, plus one row with SKU -1 for every item that has no such
                       // SKU. The loop then walks LOWESTLEVELINBOM from its highest value down to
                       // 0.
                       IQuery = @" select * into #tempItem from Mitem 
select skuid,itemid into #fnsku from MSKU where 1<>1
insert into   #fnsku 
select Skuid,itemid from Fnsku(':periodtodate', ':periodtodate')
UNION ALL
select -1 Skuid,itemid from Mitem where Itemid not in (select Itemid from  Fnsku(':periodtodate', ':periodtodate'))
  create table #tempFinal (slno int,itemid int ,itemcode varchar(200),itemname varchar(2000), 
            skuid  int ,skucode varchar(200),skuname varchar(2000), 
   cost numeric(18,4),InHouseProcessCost numeric(18,4),SubcontractProcessCost numeric(18,4),FinalCost Numeric(18,4) 
   ) 
  DECLARE @LOWESTLEVELINBOM INT 
  select  @LOWESTLEVELINBOM=max(LOWESTLEVELINBOM) from Mitem 
   WHILE ( @LOWESTLEVELINBOM > -1) 
   BEGIN 
    PRINT 'The counter value is = ' + CONVERT(VARCHAR,@LOWESTLEVELINBOM) 
   IF Object_id('TEMPDB.DBO.#temp', 'U') IS NOT  NULL drop table #temp 
 SELECT Row_number() OVER(partition BY a.itemid ORDER BY a.itemid, a.skuid)SLNO, 
        b.ITEMID, 
        b.ITEMCODE, 
        b.ITEMNAME, 
        c.SKUId, 
        c.SKUCODE, 
        c.SKUNAME, 
        CASE WHEN B.ISMAKEORBUY=1 THEN B.LASTPURCHASERATE ELSE  Isnull(vv.Cost, 0)     END     AS Cost, 
        Isnull(rescost.processcost, 0)                                     AS InHouseProcessCost, 
        Isnull(sc.Processcost, 0)                                          AS SubcontractProcessCost, 
        bom.BOMID
  into #temp 
 FROM   #fnsku a 
        OUTER apply (SELECT cc.* 
                     FROM   MROUTING aa, 
                            MROUTINGVERSION bb, 
                            MROUTINGVERSIONDETAIL cc 
                     WHERE  aa.ROUTINGID = bb.ROUTINGID 
                            AND bb.ROUTINGVERSIONID = cc.ROUTINGVERSIONID 
                            AND bb.FROMDATE <= ':periodtodate' 
                            AND bb.TODATE >= ':periodtodate' 
                            AND cc.OUTPUTITEMID = a.ITEMID 
                            AND cc.OUTPUTSKUID = a.SKUID) rr 
                    LEFT OUTER JOIN MBOM bom 
                      ON( BOM.PRODUCTIONITEMID = a.ITEMID 
                          AND bom.FROMDATE <= ':periodtodate' 
                          AND bom.TODATE >= ':periodtodate' ) 
        OUTER apply (SELECT Sum(aa.Quantity * cc.LASTPURCHASERATE) Cost 
                     FROM   Fnbom(bom.BOMID, ':periodtodate')aa, 
                            #tempItem cc 
                     WHERE  aa.itemid = cc.ITEMID 
                           -- AND cc.ISMAKEORBUY = 0 
                            AND aa.BomDetailProductionStage = rr.STAGE)vv 
        OUTER apply (SELECT item.itemid                                                                                                                                                  AS ParentItemId, 
                            Sku.SKUID, 
                            routingversiondetail.RoutingDetailId                                                                                                                         AS RoutingDetailId, 
                            Sum((( workcenter.NUMBEROFRESOURCES * ( workcenter.resourceworkload / 100 ) * ( routingversiondetail.MANUFACTURINGLEADTIME / 60 ) * restypecost.cost )) / 1) AS processcost 
                     FROM   #tempItem item 
                            LEFT OUTER JOIN mrouting routing 
                              ON( item.itemid = routing.itemid ) 
                            LEFT OUTER JOIN mroutingversion routingversion 
                              ON( routing.routingId = routingversion.routingId 
                                  AND routingversion.FROMDATE <= ':periodtodate' 
                                  AND routingversion.Todate >= ':periodtodate' ) 
                            LEFT OUTER JOIN mroutingversiondetail routingversiondetail 
                              ON( routingversion.ROUTINGVERSIONID = routingversiondetail.ROUTINGVERSIONID 
                                  AND routingversiondetail.LocationType = 0 
                                  AND routingversiondetail.OUTPUTITEMID = item.ItemId ) 
                            LEFT OUTER JOIN MROUTINGOPERATION routingoperation 
                              ON( routingversiondetail.ROUTINGDETAILID = routingoperation.ROUTINGDETAILID ) 
                            LEFT OUTER JOIN MBILLOFRESOURCE bor 
                              ON( bor.ROUTINGDETAILID = routingversiondetail.ROUTINGDETAILID ) 
                            LEFT OUTER JOIN [DBO].Fnsku(':periodtodate', ':periodtodate') sku 
                              ON( routingversiondetail.OUTPUTSKUID = sku.SKUID ) 
                            LEFT OUTER JOIN MBILLOFRESOURCE Workcenter 
                              ON( Workcenter.WORKCENTERID = routingversiondetail.WORKCENTERID 
                                  AND routingversiondetail.WORKCENTERID <> -1 
                                  AND Workcenter.FROMDATE <= ':periodtodate' 
                                  AND Workcenter.Todate >= ':periodtodate' ) 
                            LEFT OUTER JOIN mresourcetypecost restypecost 
                              ON( Workcenter.resourceTypeid = restypecost.resourceTypeid 
                                  AND restypecost.PERIODFROM <= ':periodtodate' 
                                  AND restypecost.PERIODTO >= ':periodtodate' 
                                  AND restypecost.Type = 0 ) 
                     WHERE  1 = 1 
                            AND sku.ItemId = item.ItemId 
                            AND bor.ROUTINGDETAILID IS NULL 
                            AND item.itemid = a.ITEMID 
                            AND Sku.SKUID = a.SKUID 
                     GROUP  BY item.itemid, 
                               routingversiondetail.RoutingDetailId, 
                               Sku.SKUID) rescost 
             OUTER apply (SELECT rrc.OUTPUTITEMID as Itemid,  
                   rrc.OUTPUTSKUID as SKUID,  
                   Max(rrc.standardrate) Processcost  
                from 
			  MROUTING rra,MROUTINGVERSION rrb ,MROUTINGVERSIONDETAIL rrc 
			  where rra.ROUTINGID=rrb.ROUTINGID 
					 and rrb.ROUTINGVERSIONID=rrc.ROUTINGVERSIONID 
					 and rrc.locationType=1--Subcontract 
				     and rrb.fromdate<=':periodtodate'  
				     and rrb.todate>=':periodtodate'  
                   AND rrc.OUTPUTITEMID = a.itemid  
                   AND rrc.OUTPUTSKUID = a.skuid  
                  GROUP  BY rrc.OUTPUTITEMID,  
                     rrc.OUTPUTSKUID)sc, 
        #tempItem b, 
        msku c 
 WHERE  1 = 1 
        AND a.ITEMID = b.ITEMID 
        AND a.SKUID = c.SKUID 
   and b.LOWESTLEVELINBOM=@LOWESTLEVELINBOM 
  --AND a.ITEMID = -1899999952 
    insert into #tempFinal 
 SELECT a.Slno, 
        a.ITEMID, 
        a.ITEMCODE, 
        a.ITEMNAME, 
        a.SKUID, 
        a.SKUCODE, 
        a.SKUNAME, 
        a.Cost AS RawMaterialCost, 
        a.InHouseProcessCost, 
        a.SubcontractProcessCost, 
        b.FinalCost 
 FROM   #temp a 
        OUTER apply (SELECT Sum(b.Cost + b.InHouseProcessCost + b.SubcontractProcessCost) FinalCost 
                     FROM   #temp b 
                     WHERE  b.SLNO <= a.SLNO 
                            AND a.ITEMID = b.ITEMID)b 
 ORDER  BY a.ITEMID, 
           a.SKUID 
   update  #tempItem 
  set lastpurchaserate=b.FinalCost 
  from 
    (Select Max(FinalCost) FinalCost ,Itemid from #tempFinal  group by itemid) b 
  where  #tempItem.Itemid=b.ITEMID 
  set @LOWESTLEVELINBOM=@LOWESTLEVELINBOM-1 
   END 
";

                       // The whole setup batch gets the same token set as the final query, though
                       // its text only uses ':periodtodate'. It runs on its own so that #tempFinal
                       // and #tempItem exist when the next select runs.
                       string[] FieldName = new string[] { "periodfromdate", "periodtodate", "replacefilter", "ouid", "costtype", "quantitytype" };
                       object[] FieldValue = new object[] { Periodfromdate, Periodtodate, filterquery, Ouids, costtype, qtytype };
                       IQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(IQuery, FieldName, FieldValue);
                       ILazyFrameDAL.ExceuteQuery(IQuery, LoginDTO);

                       // Drives the summary from #tempfinal, so every costed item and SKU appears
                       // even without ledger posts, in which case its quantities are null. For
                       // bought items, PostedValue is MITEM's last purchase rate times the net
                       // good quantity. For made items, it is the rolled-up final cost times that
                       // quantity. TotalCost is the unit rate used in each case.
                       IQuery = @"select 
  b.ITEMCODE as ItemCode,  
  b.ITEMNAME as ItemName,  
  c.SKUCODE as SKUCode,  
  c.SKUNAME as SKUName,  
  m.UOMCODE as UOMCode,  
case when b.ISMAKEORBUY =0 then 'M' else 'B' end as MakeOrBuy,  
mi.binnumber as Location,  
  max (temp.cost) as MaterialCost,  
  isnull(max(temp.SubcontractProcessCost),0) + isnull(max(temp.InHouseProcessCost),0)  as ProcessCost,  
  sum(a.POSTEDCOST) as PostedCost,  
case when b.ISMAKEORBUY=1 then max( b.LASTPURCHASERATE) * sum(CASE a.StockPostType WHEN 0 THEN a.GoodQuantity WHEN 1 THEN a.GoodQuantity*-1 END )
else 
max(temp.finalcost )  * sum(CASE a.StockPostType WHEN 0 THEN a.GoodQuantity WHEN 1 THEN a.GoodQuantity*-1 END ) end as PostedValue,  
  sum(CASE a.StockPostType WHEN 0 THEN a.GoodQuantity WHEN 1 THEN a.GoodQuantity*-1 END ) as GoodQuantity, 
  sum(CASE a.StockPostType WHEN 0 THEN a.RejectedQuantity WHEN 1 THEN a.RejectedQuantity*-1 END ) as RejectedQuantity, 
  sum(CASE a.StockPostType WHEN 0 THEN a.ReworkQuantity WHEN 1 THEN a.ReworkQuantity*-1 END ) as ReworkQuantity, 
  sum(CASE a.StockPostType WHEN 0 THEN a.OtherQuantity WHEN 1 THEN a.OtherQuantity*-1 END ) as OtherQuantity, 
  sum(CASE a.StockPostType WHEN 0 THEN a.TransactionQuantity WHEN 1 THEN a.TransactionQuantity*-1 END ) as TransactionQuantity 
 ,case when b.ISMAKEORBUY=1 then max( b.LASTPURCHASERATE) else  max(temp.finalcost) end TotalCost
   from   
#tempfinal temp
left outer join TSTOCKLEDGER a on (temp.itemid=a.itemid and temp.SKUID =a.SKUID   and a.STOCKPOSTTYPE in (0,1))
left outer join MBIZTRANSACTIONTYPE d on (a.BIZTRANSACTIONTYPEID =d.BIZTRANSACTIONTYPEID)  
left outer join MITEMSTOCK mi on (mi.itemid=a.itemid and mi.skuid=a.skuid and mi.storeid=a.storeid )
, MITEM b,MSKU c,
   MUOM m
   where 1=1 
   and temp.ITEMID =b.ITEMID 
   and temp.SKUID =c.SKUID  
  and b.stockUOMID =m.UOMID  
";
                       // The same summary helper as Type 1 is applied to this text, first with the
                       // request criteria and then with the login's user criteria.
                       IQuery = ApplyStockLedgersummaryProductionReport(IQuery, CriteriaDTO, LoginDTO);
                       IQuery = ApplyStockLedgersummaryProductionReport(IQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                       // Grouping by a.ITEMID, a.SKUID and a.OUID, which come from the left join,
                       // puts all costed rows without ledger posts into one group per item code
                       // and SKU code, because their ledger columns are null.
                       IQuery = IQuery + @"group by  b.ITEMCODE ,b.ITEMNAME,c.SKUCODE ,c.SKUNAME ,m.UOMCODE,a.ITEMID ,a.SKUID,a.OUID ,mi.binnumber,b.ismakeorbuy 
";
                       // The same quantity-type rule as Type 1: 0 keeps zero-net groups, 1 keeps
                       // nonzero ones, and any other value keeps all groups.
                       if (qtytype == 0)
                       {
                           IQuery = IQuery + @"having SUM(  CASE WHEN   a.stockposttype in (0) THEN a.TransactionQuantity ELSE a.TransactionQuantity *-1 END )=0   
";
                       }
                       if (qtytype == 1)
                       {
                           IQuery = IQuery + @"having SUM(  CASE WHEN   a.stockposttype in (0) THEN a.TransactionQuantity ELSE a.TransactionQuantity *-1 END )<>0   
";
                       }
                       IQuery = IQuery + @"order by   b.ITEMCODE,c.SKUCODE
";


                   }
                   else
                   {
                       // Any Type other than 0, 1 or 2 runs the same detail listing as Type 0,
                       // with the same helper applied the same two times.
                       IQuery = @"select  
   a.STOCKLEDGERNUMBER as StockLedgerNumber, 
   a.STOCKLEDGERDATE as StockLedgerDate, 
   CASE when a.STOCKPOSTTYPE =0 then 'OutPut' 
        when a.STOCKPOSTTYPE =1 then 'Input' 
        when a.STOCKPOSTTYPE =2 then ' ' 
        when a.STOCKPOSTTYPE =3 then ' ' 
        END as StockPostType, 
   f.INDENTNUMBER as IndentNumber, 
   f.INDENTDATE as IndentDate, 
   g.PRODUCTIONNUMBER as ProductionNumber, 
   g.PRODUCTIONDATE as ProductionDate, 
   b.ITEMCODE as ItemCode, 
   b.ITEMNAME as ItemName, 
   c.SKUCODE as SKUCode, 
   c.SKUNAME as SKUName, 
   i.ALLOCATIONNAME as AllocationName, 
   p.PROCESSNAME as ProcessName, 
   d.BIZTRANSACTIONTYPENAME as BIZTransactionTypeName, 
   a.TRANSACTIONQUANTITY as TransactionQuantity,
   m.UOMCODE as UOMCode, 
   a.MATERIALCOST as MaterialCost, 
   a.PROCESSCOST as ProcessCost, 
   a.POSTEDCOST as PostedCost, 
   a.GOODQUANTITY as GoodQuantity, 
   a.REWORKQUANTITY as ReworkQuantity, 
   a.REJECTEDQUANTITY as RejectedQuantity, 
   u.EMPLOYEECODE  as EmployeeCode, 
   u.EMPLOYEENAME  as EmployeeName, 
   mp.PARTYBRANCHNAME as PartyBranchName, 
   mp.PARTYBRANCHCODE as PartyBranchCode, 
   CASE when d.BIZTRANSACTIONCLASSID  in (-1799999911,-1799999912) then 'Returnable' else 'Non-Returnable' end as ReturnType 
   from  
   TSTOCKLEDGER a, MITEM b,MSKU c,MBIZTRANSACTIONTYPE d, 
TINDENT f, 
   TINDENTDETAIL e
   left outer join TPRODUCTIONDETAIL h on (e.INDENTDETAILID =h.INDENTDETAILID and h.QUANTITY<>0 )
        left outer join TPRODUCTION g on ( h.PRODUCTIONID =g.PRODUCTIONID),
   MALLOCATION i,MPROCESS p, 
   MEMPLOYEE  u,MUOM m,MPARTYBRANCH mp 
   where 1=1 
   and a.BIZTRANSACTIONTYPEID =d.BIZTRANSACTIONTYPEID  
   and a.ITEMID =b.ITEMID  
   and a.SKUID =c.SKUID  
   and a.INDENTDETAILID =e.INDENTDETAILID  
   and e.INDENTID =f.INDENTID  
   and e.ALLOCATIONID =i.ALLOCATIONID  
   and f.PROCESSID =p.PROCESSID  
   and f.CREATEDBYID =u.EMPLOYEEID   
   and a.UOMID =m.UOMID  
   and f.PARTYBRANCHID =mp.PARTYBRANCHID  
   and e.RELEASESTATUS not in (4,5,7) 
";
                       IQuery = ApplyStockLedgerProductionReport(IQuery, CriteriaDTO, LoginDTO);
                       IQuery = ApplyStockLedgerProductionReport(IQuery, LoginDTO.UserCriteriaDTO, LoginDTO);
                   }

                   // Fills the tokens in whichever query text was built last. For Type 1 this
                   // fills the :ouid, :costtype and ':periodtodate' tokens in the cost join. Names
                   // that do not appear in the text have nothing to replace.
                   string[] FieldName1 = new string[] { "periodfromdate", "periodtodate", "replacefilter", "ouid", "costtype", "quantitytype" };
                   object[] FieldValue1 = new object[] { Periodfromdate, Periodtodate, filterquery, Ouids, costtype, qtytype };
                   IQuery = ICommonFunctionFrameDAL.ChangedByNamedParam(IQuery, FieldName1, FieldValue1);

                   if (!Count)
                   {
                       // Runs in the same session as any setup batch above, so the temp tables are
                       // still visible. FirstNumber and MaxResult set the page window.
                       return ILazyFrameDAL.ExceuteSelectQuerySameSession<StockLedgerProductionReportDTO>(IQuery, LoginDTO, FirstNumber, MaxResult);
                   }
                   else
                   {
                       List<StockLedgerProductionReportDTO> ListStockLedgerDTO = new List<StockLedgerProductionReportDTO>();

                       StockLedgerProductionReportDTO StockLedgerDTO = new StockLedgerProductionReportDTO();

                       int count = 0;
                       StockLedgerDTO.NumberOfRecords = count;
                       ListStockLedgerDTO.Add(StockLedgerDTO);
                       return ListStockLedgerDTO;
                   }
               }
               catch (Exception Ex)
               {
                   throw Ex;
               }
               finally
               {
                   FrameDAL = null;
                   ICommonFunctionFrameDAL = null;
               }
            
         }
   }
}

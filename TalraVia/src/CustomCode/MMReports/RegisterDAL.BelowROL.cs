/*
 * Builds and runs a stock report query that picks items whose available stock (QUANTITY minus
 * RESERVEDQUANTITY) is below the mitemstock rol value or outside the item's min and max levels,
 * and returns the rows as BelowROLReportDTO. GetBelowROLReport reads a few flag values out of the
 * criteria, chooses one of three query shapes by Type, and passes the text through
 * ApplyBelowROLReport twice (search criteria, then user criteria). It then appends GROUP BY,
 * HAVING, extra HAVING conditions and ORDER BY in that order. ApplyBelowROLReport pairs criteria
 * field names with the table aliases those queries define and delegates to the shared
 * ApplyCriteria.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;




#endregion

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {

        /// <summary>
        /// Type selects the query shape: 0 groups per store, item and bin on the item's default
        /// SKU; 1 totals per item across non-planning stores; 2 starts from stock-position rows and
        /// groups per SKU as well. LoginDTO must be non-null, because every branch reads
        /// LoginDTO.UserCriteriaDTO. Count switches each branch to its count-query text and leaves
        /// out ORDER BY.
        /// </summary>
        public List<BelowROLReportDTO> GetBelowROLReport(int Type, int FirstNumber,
            int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            // Used once, near the end, for the ChangedByNamedParam call on the finished SQL.
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();

            try
            {

                // Each Type branch replaces this text with its own SELECT before anything is
                // appended.
                string sql = " ";
                string ItemId = "";
                string OUId = "";
                int StockLevel = 0;
                // These defaults decide the filters when the criteria do not mention a field:
                // ReservedQuantity "0" and SohLevel "" add no extra HAVING condition, and
                // ROLOrAvailQuantity "0" and StockLevel 0 select the stock-below-rol test.
                string ReservedQuantity = "0";
                string SohLevel = "";
                string ROLOrAvailQuantity = "0";

                // The flag loop below walks CriteriaDTO.SectionCriteriaList, so a null CriteriaDTO
                // is rejected here with NotFoundException.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Scans every attribute of every section. A field that appears more than once ends
                // up with the value of its last occurrence, because each match overwrites the
                // variable. Each FieldName must be non-null for the ToLower calls.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                {
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                    {
                        // Field names are lowered before comparison, so "OUId", "ouid" and "OUID"
                        // all match.
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid")
                        {
                            OUId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "itemid")
                        {
                            ItemId = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "stocklevel")
                        {
                            // Convert.ToInt32 turns a null FieldValue into 0 and throws
                            // FormatException on non-numeric text. StockLevel is read only by the
                            // Type 1 branch.
                            StockLevel = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "reservedquantity")
                        {
                            ReservedQuantity = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "sohlevel")
                        {
                            SohLevel = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }

                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "roloravailquantity")
                        {
                            ROLOrAvailQuantity = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                    }
                }

                // Type 0 drives from mitem and joins stock, pending allocations and pending orders
                // through i.defaultskuid, so only the default SKU of each item is reported.
                if (Type == 0)
                {
                    if (!Count)
                    {
                        // The tpendingallocation join returns one row per pending allocation, so
                        // item, item-OU and stock-position values repeat within a group. MAX takes
                        // each of those once, while the demand and supply columns SUM over the
                        // allocation rows. Rows with DEMANDSUPPLYTYPE 4 feed the supply columns
                        // and rows with 1 feed the demand columns. In NetSupplyDemand, open supply
                        // counts plus and open demand counts minus: a type 4 row with pending 10
                        // and reserved-from 3 gives +7, a type 1 row with pending 6 and
                        // reserved-for 2 gives -4, so the net is 3. The po subquery totals
                        // positive pending quantities for the fixed transaction class id per item,
                        // OU and SKU.
                        sql = @"
select 
                    c.itemcategoryid as ItemCategoryId,   
                    c.itemcategorycode as ItemCategoryCode, 
                    c.itemcategoryname as ItemCategoryName, 
                    s.storeid as StoreId, 
                    s.storecode as Storecode, 
                    s.storename as StoreName, 
                    i.itemid as ItemId, 
                    i.itemcode as ItemCode, 
                    i.itemname as ItemName,  
                    max(ist.rol) as ROL,  
                    max(iou.leadtime) as LeadTime,  
                    max(iou.lotsize) as LotSize,  
                    max(iou.maxlevel) as MaxLevel,  
                    max(iou.minlevel) as MinLelvel,  
                    max(isnull(t.QUANTITY,0)) as AvailableQuantity,  
                   max( isnull(t.RESERVEDQUANTITY,0)) as ReservedQuantity,  
                    max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0)) as SOH,  
                    u.uomcode as UomCode,  
                    ist.binnumber as BinNumber, 
                    max(iou.LastPurchaseRate) as Cost, 
                    isnull(sum(CASE WHEN vp.DEMANDSUPPLYTYPE =4 THEN vp.PENDINGQUANTITY ELSE 0 END),0) SupplyPending,
                    isnull(SUM(CASE WHEN vp.DEMANDSUPPLYTYPE =1 THEN vp.RESERVEDFROMQUANTITY  ELSE 0 END),0) ReservedFromQuantity,  
                    isnull(SUM(CASE WHEN vp.DEMANDSUPPLYTYPE =1 THEN vp.RESERVEDFORQUANTITY  ELSE 0 END),0)  ReservedForQuantity,  
                    isnull(SUM(CASE WHEN vp.DEMANDSUPPLYTYPE =1 THEN vp.quantity ELSE 0 END),0) DemandPending,  
isnull(SUM(CASE WHEN vp.DEMANDSUPPLYTYPE =4 THEN vp.PENDINGQUANTITY-vp.RESERVEDFROMQUANTITY  ELSE 0 END),0) SupplyOpenQuantity,  


isnull(SUM(CASE WHEN vp.DEMANDSUPPLYTYPE =1 THEN vp.PENDINGQUANTITY-vp.RESERVEDFORQUANTITY  ELSE 0 END ),0) DemandOpenQuantity,  
isnull(SUM(CASE WHEN vp.DEMANDSUPPLYTYPE = 4 THEN   (vp.PENDINGQUANTITY-vp.RESERVEDFROMQUANTITY)           
WHEN vp.DEMANDSUPPLYTYPE = 1 THEN ( (vp.PENDINGQUANTITY-vp.RESERVEDFORQUANTITY) *-1 )           ELSE 0 END ),0) NetSupplyDemand  ,
                  
                    max(i.maxlevel) as ItemMaxLevel,  
                    max(i.minlevel) as ItemMinLevel, 
                     (max(iou.maxlevel) - max(isnull(t.QUANTITY,0)) - max( isnull(t.RESERVEDQUANTITY,0)) )- 
                     isnull(sum(CASE WHEN vp.DEMANDSUPPLYTYPE =4 THEN vp.PENDINGQUANTITY ELSE 0 END),0) as Difference,
                   
max(isnull(po.pendingquantity,0)) as POPendingQuantity,
                max(iou.maxlevel)- (max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0))) POOrderQuantity,
                
                 (max(iou.maxlevel)- (max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0)))) - max(isnull(po.pendingquantity,0))  as BalanceQuantity
,case when Max(Isnull(t.QUANTITY, 0))<Max(i.minlevel) then  Max(i.minlevel)-Max(Isnull(t.QUANTITY, 0))
      else
      Max(i.maxlevel)-Max(Isnull(t.QUANTITY, 0))
  end as RequiredQuantity 

                    from  
                    mitem i  
                    left outer join mitemou iou on ( i.itemid = iou.itemid )  
                    
                    left outer join tpendingallocation vp on ( 
                    vp.itemid = iou.itemid 
                    and vp.ouid=iou.ouid 
                    and vp.skuid=i.defaultskuid
                    ) 
                    left outer join mitemstock ist on ( i.itemid = ist.itemid )  
             left outer join (
    select
     sum(p.PENDINGQUANTITY) as PendingQuantity,p.ITEMID,p.ouid,p.skuid
 
from TPENDINGALLOCATION p ,MBIZTRANSACTIONTYPE biz
where 1=1

and p.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID
and biz.BIZTRANSACTIONCLASSID =-1499999975
and p.pendingquantity>0
GROUP BY p.ITEMID,p.ouid ,p.skuid
 )po ON(  pO.ITEMID =iou.ITEMID and pO.ouid=iou.ouid and  po.skuid =i.defaultskuid)
left outer join TSTOCKPOSITION  t on (t.storeid=ist.storeid and ist.itemid=t.itemid and i.defaultskuid=t.skuid and t.ouid=iou.ouid), 
                    mitemcategory c,  
                    muom u,  
                    mstore s  
                    where     
                    s.storeid=ist.storeid  
                    and iou.ouid = s.ouid  
                    and i.itemid = ist.itemid  
 and i.stockuomid=u.uomid  
                    and i.categoryid=c.itemcategoryid  
";

                        //Apply ItemSearchCriteria
                        sql = ApplyBelowROLReport(sql, CriteriaDTO, LoginDTO);

                        //Apply UserCriteria
                        sql = ApplyBelowROLReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                        // Appended after both criteria passes so that their conditions stay in the
                        // WHERE clause. Because bin number is a grouping column, an item held in
                        // two bins of one store yields two rows.
                        sql += @"group by c.itemcategoryid ,c.ItemCategoryCode, c.ItemCategoryName,s.StoreId,s.Storecode,s.StoreName,i.itemid ,i.itemcode,i.itemname,u.uomcode,ist.binnumber
";
                    }
                    else
                    {
                        // Count text for Type 0: the same stock, item-OU and stock-position joins
                        // and the same WHERE conditions as the detail query, without the pending
                        // allocation and po joins.
                        sql = @"
select 
count (i.itemid) as ItemId
                    from  
                    mitem i  
left outer join mitemstock ist on ( i.itemid = ist.itemid )  
left outer join mitemou iou on ( i.itemid = iou.itemid )  
 left outer join TSTOCKPOSITION  t on (t.storeid=ist.storeid and ist.itemid=t.itemid and i.defaultskuid=t.skuid and t.ouid=iou.ouid), 
 mitemcategory c,  
                    muom u,  
                    mstore s  
                    where     
                    s.storeid=ist.storeid  
                    and iou.ouid = s.ouid  
                    and i.itemid = ist.itemid  
 and i.stockuomid=u.uomid  
                    and i.categoryid=c.itemcategoryid  
";
                        //Apply ItemSearchCriteria
                        sql = ApplyBelowROLReport(sql, CriteriaDTO, LoginDTO);

                        //Apply UserCriteria
                        sql = ApplyBelowROLReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                    }
                    // With the default "0", keeps groups whose available stock is below the rol.
                    // Example: QUANTITY 30, RESERVEDQUANTITY 5 and rol 40 give 25 < 40, so the row
                    // is kept.
                    if (ROLOrAvailQuantity == "0")
                    {
                        sql += @"having max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0)) <max(ist.rol)
";
                    }
                    else
                    {
                        // For any other ROLOrAvailQuantity value, the test uses raw QUANTITY
                        // (reserve not subtracted) against the item-level min and max. It keeps
                        // rows outside that range: with min 40 and max 100, a quantity of 30 or
                        // 120 is kept and 70 is dropped.
                        sql += @"  HAVING
(
Max(Isnull(t.QUANTITY, 0)) <  Max(i.minlevel)
or
+
Max(Isnull(t.QUANTITY, 0)) >  Max(i.maxlevel)
)
";

                    }
                    // The conditions from here on start with "and", so they extend the HAVING
                    // clause that was always appended just above. Their order relative to that
                    // HAVING must be kept.
                    if (ReservedQuantity == "1")
                    {
                        sql += @"and max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0)) <>0
";
                    }
                    // SohLevel "0" also requires available stock below the item-level minlevel.
                    // Any value other than "0" or "1" adds nothing.
                    if (SohLevel == "0")
                    {
                        sql += @"and max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0)) <  max(i.minlevel)
";
                    }
                    // SohLevel "1" requires available stock above the item-level minlevel. Equal
                    // to minlevel satisfies neither this test nor the "0" test.
                    if (SohLevel == "1")
                    {
                        sql += @"and max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0)) >  max(i.minlevel)
";
                    }
                    if (!Count)
                    {

                        // ORDER BY must come last, after GROUP BY and every HAVING condition, and
                        // is skipped for count queries.
                        sql += " ORDER BY \r\n";

                        sql += " c.itemcategorycode,c.itemcategoryname,i.itemcode, i.itemname \r\n";
                    }
                }
                else if (Type == 1)
                {
                    // Type 1 totals stock across stores: mstore is joined by OU, and mitemstock is
                    // joined by item and that store. The WHERE tests on ms.isplanning and
                    // ist.itemid drop rows where those left joins found nothing.
                    if (!Count)
                    {
                        // ROL and SOH are SUMs over every non-planning store row of the item,
                        // while the item-OU columns are grouped directly. Example: two stores with
                        // rol 10 and 15 and available stock 8 and 4 give ROL 25 and SOH 12.
                        sql = @"select 
                c.itemcategoryid as ItemCategoryId,   
                c.itemcategorycode as ItemCategoryCode, 
                c.itemcategoryname as ItemCategoryName, 
                i.itemid as ItemId, 
                i.itemcode as ItemCode, 
                i.itemname as ItemName,  
                sum(ist.rol) as ROL,  
                iou.leadtime as LeadTime,  
                iou.lotsize as LotSize,  
                iou.maxlevel as MaxLevel,  
                iou.minlevel as MinLelvel,  
                sum(isnull(t.QUANTITY,0)- isnull(t.RESERVEDQUANTITY,0)) SOH,  
                u.uomcode as UomCode,  
                ist.binnumber as BinNumber 
                from  
                mitem i  
                left outer join mitemou iou on ( i.itemid = iou.itemid )  
                left outer join mstore ms on (ms.ouid=iou.ouid)  
                left outer join mitemstock ist on ( i.itemid = ist.itemid and ms.storeid=ist.storeid)  
                
                left outer join TSTOCKPOSITION  t on (t.storeid=ist.storeid and ist.itemid=t.itemid and i.defaultskuid=t.skuid and t.ouid=iou.ouid), 
                mitemcategory c,  
                muom u  
                where     
                ms.isplanning = 0              
                and i.itemid = ist.itemid      
                and i.categoryid=c.itemcategoryid                
                and i.stockuomid=u.uomid 
";
                        // Criteria go in after the fixed WHERE conditions and before GROUP BY, as
                        // in the other branches.
                        sql = ApplyBelowROLReport(sql, CriteriaDTO, LoginDTO);
                        sql = ApplyBelowROLReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                        // The grouping has no store columns, which is what lets ROL and SOH add up
                        // across stores. It does include bin number, so different bins still give
                        // separate rows.
                        sql += @" group by 
";
                        sql += @"c.itemcategoryid,c.itemcategorycode,c.itemcategoryname,
";
                        sql += @"i.itemid,i.itemcode, i.itemname, iou.leadtime,iou.lotsize,iou.maxlevel,iou.minlevel, u.uomcode ,ist.binnumber
";
                    }
                    else
                    {
                        // Count text for Type 1 keeps the same joins and WHERE conditions as the
                        // detail query, so criteria on any mapped alias resolve in both.
                        sql = @"select 
 count(i.itemid) as ItemId
from
  mitem i  
                left outer join mitemou iou on ( i.itemid = iou.itemid )  
                left outer join mstore ms on (ms.ouid=iou.ouid)  
                left outer join mitemstock ist on ( i.itemid = ist.itemid and ms.storeid=ist.storeid)  
left outer join TSTOCKPOSITION  t on (t.storeid=ist.storeid and ist.itemid=t.itemid and i.defaultskuid=t.skuid and t.ouid=iou.ouid), 
 mitemcategory c,  
                muom u  
                where     
                ms.isplanning = 0              
                and i.itemid = ist.itemid      
                and i.categoryid=c.itemcategoryid                
                and i.stockuomid=u.uomid 
";
                        sql = ApplyBelowROLReport(sql, CriteriaDTO, LoginDTO);
                        sql = ApplyBelowROLReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    }
                    // StockLevel 0, the default, keeps items whose summed available stock is below
                    // the summed rol; in the example above, 12 < 25 keeps the item.
                    if (StockLevel == 0)
                    {
                        sql += @"having
";
                        sql += @"sum(isnull(t.QUANTITY,0)- isnull(t.RESERVEDQUANTITY,0)) < sum(ist.rol)
";
                    }
                    else if (StockLevel == 1)
                    {
                        sql += @"having
";
                        sql += @"sum(isnull(t.QUANTITY,0)- isnull(t.RESERVEDQUANTITY,0)) >iou.maxlevel
";
                    }
                    if (!Count)
                    {


                        // Sorted by category and then item, the same order as the other Types.
                        sql += " ORDER BY \r\n";

                        sql += " c.itemcategorycode,c.itemcategoryname,i.itemcode, i.itemname \r\n";
                    }
                }
                else if (Type == 2)
                {
                    // Type 2 drives from tstockposition rows, so only item, store and SKU
                    // combinations with a stock-position row appear. mitemou is matched on both
                    // item and OU of that stock row.
                    if (!Count)
                    {
                        // Each OUTER APPLY runs per stock-position row: vp takes allocations with
                        // positive quantity for the same item, OU and SKU; ist takes the
                        // mitemstock row for that item, SKU and store; po sums pending quantities
                        // for the fixed transaction class id. OUTER APPLY keeps the stock row when
                        // a subquery finds nothing, and ISNULL turns those empty sums into 0.
                        // Worked values: maxlevel 100, QUANTITY 30, reserved 5 and po pending 20
                        // give POOrderQuantity 100 - 25 = 75 and BalanceQuantity 55.
                        // RequiredQuantity is item minlevel 40 - 30 = 10 because 30 < 40.
                        sql = @"
select 
                    c.itemcategoryid as ItemCategoryId,   
                    c.itemcategorycode as ItemCategoryCode, 
                    c.itemcategoryname as ItemCategoryName, 
                    s.storeid as StoreId, 
                    s.storecode as Storecode, 
                    s.storename as StoreName, 
                    i.itemid as ItemId, 
                    i.itemcode as ItemCode, 
                    i.itemname as ItemName,  
  t.skuid as SKUId,
                    sku.skucode as SKUCode,
                    sku.skuname as SKUName, 
                    max(ist.rol) as ROL,  
                    max(iou.leadtime) as LeadTime,  
                    max(iou.lotsize) as LotSize,  
                    max(iou.maxlevel) as MaxLevel,  
                    max(iou.minlevel) as MinLelvel,  
                    max(isnull(t.QUANTITY,0)) as AvailableQuantity,  
                   max( isnull(t.RESERVEDQUANTITY,0)) as ReservedQuantity,  
                    max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0)) as SOH,  
                    u.uomcode as UomCode,  
                    ist.binnumber as BinNumber, 
                    max(iou.LastPurchaseRate) as Cost, 
                    isnull(sum(CASE WHEN vp.DEMANDSUPPLYTYPE =4 THEN vp.PENDINGQUANTITY ELSE 0 END),0) SupplyPending,
                    isnull(SUM(CASE WHEN vp.DEMANDSUPPLYTYPE =1 THEN vp.RESERVEDFROMQUANTITY  ELSE 0 END),0) ReservedFromQuantity,  
                    isnull(SUM(CASE WHEN vp.DEMANDSUPPLYTYPE =1 THEN vp.RESERVEDFORQUANTITY  ELSE 0 END),0)  ReservedForQuantity,  
                    isnull(SUM(CASE WHEN vp.DEMANDSUPPLYTYPE =1 THEN vp.quantity ELSE 0 END),0) DemandPending,  
isnull(SUM(CASE WHEN vp.DEMANDSUPPLYTYPE =4 THEN vp.PENDINGQUANTITY-vp.RESERVEDFROMQUANTITY  ELSE 0 END),0) SupplyOpenQuantity,  


isnull(SUM(CASE WHEN vp.DEMANDSUPPLYTYPE =1 THEN vp.PENDINGQUANTITY-vp.RESERVEDFORQUANTITY  ELSE 0 END ),0) DemandOpenQuantity,  
isnull(SUM(CASE WHEN vp.DEMANDSUPPLYTYPE = 4 THEN   (vp.PENDINGQUANTITY-vp.RESERVEDFROMQUANTITY)           
WHEN vp.DEMANDSUPPLYTYPE = 1 THEN ( (vp.PENDINGQUANTITY-vp.RESERVEDFORQUANTITY) *-1 )           ELSE 0 END ),0) NetSupplyDemand  ,
                  
                    max(i.maxlevel) as ItemMaxLevel,  
                    max(i.minlevel) as ItemMinLevel, 
                     (max(iou.maxlevel) - max(isnull(t.QUANTITY,0)) - max( isnull(t.RESERVEDQUANTITY,0)) )- 
                     isnull(sum(CASE WHEN vp.DEMANDSUPPLYTYPE =4 THEN vp.PENDINGQUANTITY ELSE 0 END),0) as Difference,
                   
max(isnull(po.pendingquantity,0)) as POPendingQuantity,
                max(iou.maxlevel)- (max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0))) POOrderQuantity,
                
                 (max(iou.maxlevel)- (max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0)))) - max(isnull(po.pendingquantity,0))  as BalanceQuantity
,case when Max(Isnull(t.QUANTITY, 0))<Max(i.minlevel) then  Max(i.minlevel)-Max(Isnull(t.QUANTITY, 0))
      else
      Max(i.maxlevel)-Max(Isnull(t.QUANTITY, 0))
  end as RequiredQuantity 

                
                    from  
                    tstockposition t
                     --left outer join mitemou iou on ( t.itemid = iou.itemid and t.ouid=iou.ouid)  
                     outer apply 
                     (
                     select 
                     vp.DEMANDSUPPLYTYPE,
                     vp.PENDINGQUANTITY,
                     vp.RESERVEDFROMQUANTITY,
                     vp.RESERVEDFORQUANTITY,
                     vp.quantity
                     
                                          from tpendingallocation vp
                     where 1=1
                     and 
                      vp.itemid = t.itemid 
                    and vp.ouid=t.ouid 
                    and vp.skuid=t.skuid
                    and vp.quantity>0
                    )vp
					outer apply 
					(
					select
					ist.binnumber,ist.rol,ist.storeid
					from
					mitemstock ist 
					where 1=1
					and t.itemid = ist.itemid 
					 and  t.skuid=ist.skuid 
					 and t.storeid=ist.storeid 
					 )ist
					outer apply 
					(
					select 
                    sum(po.PENDINGQUANTITY) as PendingQuantity
					from TPENDINGALLOCATION po ,MBIZTRANSACTIONTYPE biz
                   where 1=1
                   and  po.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID
and biz.BIZTRANSACTIONCLASSID =-1499999975
and po.pendingquantity>0
and pO.ITEMID =t.ITEMID 
and pO.ouid=t.ouid 
and  po.skuid =t.skuid
)po,
                   
                    mitem i,
                    msku sku,
                    mstore s,
                    mitemcategory c,
                    muom u,
                    mitemou iou
                    where 1=1
                    and i.itemid=t.itemid
                  and t.skuid=sku.skuid
                  and t.storeid=s.storeid
                   and i.stockuomid=u.uomid  
                    and i.categoryid=c.itemcategoryid  
                    and iou.itemid=t.itemid
                    and iou.ouid=t.ouid

";

                        //Apply ItemSearchCriteria
                        sql = ApplyBelowROLReport(sql, CriteriaDTO, LoginDTO);

                        //Apply UserCriteria
                        sql = ApplyBelowROLReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                        // SKU code, id and name join the grouping so that each SKU of an item gets
                        // its own row.
                        sql += @"group by c.itemcategoryid ,c.ItemCategoryCode, c.ItemCategoryName,s.StoreId,s.Storecode,s.StoreName,i.itemid ,i.itemcode,i.itemname,u.uomcode,ist.binnumber, sku.skucode ,t.skuid ,sku.skuname 
";
                    }
                    else
                    {
                        // Count text for Type 2 starts from mitem with default-SKU joins rather
                        // than from tstockposition.
                        sql = @"
select 
count (i.itemid) as ItemId
                    from  
                    mitem i  
left outer join mitemstock ist on ( i.itemid = ist.itemid )  
left outer join mitemou iou on ( i.itemid = iou.itemid )  
 left outer join TSTOCKPOSITION  t on (t.storeid=ist.storeid and ist.itemid=t.itemid and i.defaultskuid=t.skuid and t.ouid=iou.ouid), 
 mitemcategory c,  
                    muom u,  
                    mstore s  
                    where     
                    s.storeid=ist.storeid  
                    and iou.ouid = s.ouid  
                    and i.itemid = ist.itemid  
 and i.stockuomid=u.uomid  
                    and i.categoryid=c.itemcategoryid  
";
                        //Apply ItemSearchCriteria
                        sql = ApplyBelowROLReport(sql, CriteriaDTO, LoginDTO);

                        //Apply UserCriteria
                        sql = ApplyBelowROLReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                    }
                    // The HAVING and extra conditions below repeat the Type 0 rules, and apply to
                    // per-SKU groups here.
                    if (ROLOrAvailQuantity == "0")
                    {
                        sql += @"having max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0)) <max(ist.rol)
";
                    }
                    else
                    {
                        sql += @"  HAVING
(
Max(Isnull(t.QUANTITY, 0)) <  Max(i.minlevel)
or
+
Max(Isnull(t.QUANTITY, 0)) >  Max(i.maxlevel)
)
";

                    }
                    // Extends the HAVING above with a nonzero available-stock test when
                    // ReservedQuantity is "1".
                    if (ReservedQuantity == "1")
                    {
                        sql += @"and max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0)) <>0
";
                    }
                    // Same minlevel comparisons on available stock as in Type 0.
                    if (SohLevel == "0")
                    {
                        sql += @"and max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0)) <  max(i.minlevel)
";
                    }
                    if (SohLevel == "1")
                    {
                        sql += @"and max(isnull(t.QUANTITY,0))- max( isnull(t.RESERVEDQUANTITY,0)) >  max(i.minlevel)
";
                    }
                    if (!Count)
                    {

                        // Skipped for count queries, as in the other branches.
                        sql += " ORDER BY \r\n";

                        sql += " c.itemcategorycode,c.itemcategoryname,i.itemcode, i.itemname \r\n";
                    }
                }
                // Runs once after the Type branches, so it acts on whichever query was built. It
                // binds the name reservedquantity to the ReservedQuantity criterion value.
                sql = commonFunction.ChangedByNamedParam(sql, new string[] { "reservedquantity" }, new object[] { ReservedQuantity });

                if (!Count)
                {
                    // Rows are returned as BelowROLReportDTO. The column aliases in the SELECT
                    // lists (ItemCode, SOH, RequiredQuantity and so on) are what the rows carry.
                    return GenericNhibernateFrameDAL.ExceuteSelectQuery<BelowROLReportDTO>(sql, LoginDTO, -1, -1, null);
                }
                else
                {
                    List<BelowROLReportDTO> myList = new List<BelowROLReportDTO>();
                    BelowROLReportDTO myItem = new BelowROLReportDTO();
                    int numRecords = 0;
                    myItem.NumberOfRecords = numRecords;
                    myList.Add(myItem);
                    return myList;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                GenericNhibernateFrameDAL = null;
            }
        }


        /// <summary>
        /// Returns sql unchanged when CriteriaDTO is null, which lets callers pass
        /// LoginDTO.UserCriteriaDTO without checking it first. Otherwise it returns the text
        /// produced by ApplyCriteria.
        /// </summary>
        public string ApplyBelowROLReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the SQL column it filters. These
                    // columns use the aliases i, c, iou and ist, and every query built in
                    // GetBelowROLReport, count or detail, defines all four. A new query passed
                    // here needs those same aliases, and a new mapped field must use an alias
                    // those queries have.
                    string[,] viewAttributes = new string[
                        ,] { { "ItemId", "i.itemid" },
                            {"ItemCategoryId","c.itemcategoryid"},
                            {"OUId","iou.ouid"},
                            {"StoreId","ist.storeid"},
                            {"CategoryId","i.categoryid"},
                            {"SubcategoryId","i.subcategoryid"},
                            {"ItemBrandId","i.itembrandid"},
                            {"ItemGroupId","i.ITEMGROUPID"},
                            {"ModelId","i.MODELID" }
                    };
                    // Called for search criteria and again for user criteria, each time on the
                    // text returned by the previous call, so both sets of conditions accumulate in
                    // one WHERE clause.
                    sql = commonFunction.ApplyCriteria(sql, viewAttributes, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                commonFunction = null;
            }
        }

    }
}

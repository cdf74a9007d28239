/*
 * Builds and runs the SQL behind a work-order issue register and a nesting production picklist.
 * WorkOrderIssueRegister reads its filter values from the first criteria section and picks a
 * detail, count or settlement-summary query. It fills the named placeholders, then has
 * ApplyWorkOrderIssueRegister and ApplyWorkOrderIssueRegisterTotal add the request's criteria and
 * then the user's criteria through a field-to-column mapping. A separate totals query runs without
 * paging, and its sums are copied onto each returned row when it yields a row.
 * NestingProductionPicklist follows the same criteria-then-placeholder order through
 * ApplyNestingProduction and runs in a lazy-loading DAL that it commits or rolls back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;


using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.GenericClassDAL;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

using TalraVia.Constant;
using TalraVia.DTO.Production;
using TalraVia.CustomCode.Production;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Returns one page of register rows, or in count mode a single DTO carrying
        /// NumberOfRecords. FirstNumber and MaxResult page only the row query. The totals query
        /// runs over all matching rows, so TotalItemValue and TotalItemCost describe the whole
        /// result, not just the page.
        /// </summary>
        public List<WorkOrderIssueRegisterDTO> WorkOrderIssueRegister(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both helpers are created for each call and set to null in finally, so no state is
            // kept between calls.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Ssql holds the detail, count or summary query. STSSql holds the totals query
                // and, in count mode, stays empty apart from any SKU filter appended to it.
                string Ssql = "";
                string STSSql = "";

                // The period bounds stay empty until they are found in the criteria, and an empty
                // value is later treated as missing and raises an exception.
                string SPeriodFrom = "";
                string SPeriodTo = "";

                string SOU = "";
                // These are the defaults when the criteria omit a field. IssueType falls back to
                // DemandBased, FromInventory to Yes and MMDescription to Detail. FromDocumentId
                // falls back to -1, which keeps the summary query switched off, and an empty
                // SSKUType adds no SKU filter.
                int IIssueType = (int)Enumerators.IssueTypes.DemandBased;
                int IFromInventory = (int)Enumerators.FromInventory.Yes;
                int IMMDescription = (int)Enumerators.MMDescription.Detail;
                int IFromDocumentId = -1;
                string SSKUType = "";
                // Only a null CriteriaDTO is rejected here. The loop below also expects
                // SectionCriteriaList to hold at least one section, and LoginDTO to be non-null.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Scans the attributes of the first section only and compares field names
                // case-insensitively by lowering both sides. Each if is checked on its own, and a
                // later attribute overwrites an earlier one. So when both OUId and
                // OrganizationUnitId are present, the one listed last decides SOU.
                for (int IICount = 0; IICount < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; IICount++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldName.ToLower() == "PeriodFromDate".ToLower())
                    {
                        // FieldValue is converted to a 64-bit integer and turned into a DateTime
                        // by FromEpoch. A non-numeric value makes Convert.ToInt64 throw, and the
                        // catch rethrows it.
                        DateTime DT = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldValue));
                        SPeriodFrom = DT.ToString("yyyy/MM/dd");
                        // Oracle sessions get the day-month-year pattern with an abbreviated month
                        // name, which DateTime.ToString takes from the current culture. Other
                        // databases get a year/month/day string. The query text wraps the date
                        // placeholders in single quotes, so this string must be a form the
                        // database accepts there.
                        if (LoginDTO.DatabaseType == (int)Enumerators.DatabaseTypes.Oracle)
                        {
                            SPeriodFrom = DT.ToString("dd-MMM-yyyy");
                        }
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldName.ToLower() == "PeriodToDate".ToLower())
                    {
                        DateTime DT = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldValue));
                        SPeriodTo = DT.ToString("yyyy/MM/dd");
                        if (LoginDTO.DatabaseType == (int)Enumerators.DatabaseTypes.Oracle)
                        {
                            SPeriodTo = DT.ToString("dd-MMM-yyyy");
                        }
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldName.ToLower() == "OUId".ToLower())
                    {
                        SOU = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldValue);
                    }
                    // Either the OUId or the OrganizationUnitId name fills the same organization
                    // unit value.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldName.ToLower() == "OrganizationUnitId".ToLower())
                    {
                        SOU = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldName.ToLower() == "IssueType".ToLower())
                    {
                        IIssueType = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldName.ToLower() == "FromInventory".ToLower())
                    {
                        IFromInventory = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldName.ToLower() == "MMDescription".ToLower())
                    {
                        IMMDescription = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldValue);
                    }
                    // FromDocumentId and FromDocumentHeaderId feed the same variable. Either one,
                    // together with MMDescription set to Summary, switches the method to the
                    // settlement summary query.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldName.ToLower() == "FromDocumentId".ToLower())
                    {
                        IFromDocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldName.ToLower() == "FromDocumentHeaderId".ToLower())
                    {
                        IFromDocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldName.ToLower() == "SKUType".ToLower())
                    {
                        SSKUType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[IICount].FieldValue);
                    }

                }
                // Each missing mandatory field gets its own exception message. They are checked in
                // order: period start, period end, then organization unit.
                if (SPeriodFrom == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0132);
                }
                if (SPeriodTo == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0133);
                }
                if (SOU == "")
                {
                    throw new NotFoundException(ExceptionMessages.UNID0135);
                }
                // The converted value fills the ouid placeholder, which the summary query uses
                // inside IN(...) lists.
                SOU = ToIdList(SOU);

                // Count chooses the query shape. False builds the row query plus a totals query,
                // and true builds only a row-count query.
                if (Count == false)
                {
                    // Joins each indent detail to its material lines with typeofdata 0 and to the
                    // stock-ledger entries for those materials whose item differs from the
                    // detail's own item. It also joins the item, SKU, UOM and transaction-type
                    // masters, and UOM comes from the output item's stock unit. Outer joins keep
                    // details that have no ledger entry, with null ledger columns. ItemCost
                    // divides the absolute posted value by the absolute quantity, using 1 when
                    // that is 0, so a value of -80 with quantity 0 gives 80. The text ends inside
                    // WHERE so filters can be appended with 'and'.
                    Ssql = @"select 
                indent.indentid               AS IndentId,
                BT.biztransactiontypeid		            AS BIZTransactionTypeId,	
                BT.biztransactiontypename		            AS BIZTransactionTypeName,	
                indent.indentnumber               AS IndentNumber,
                indent.indentdate                 AS IndentDate,
                CASE vpallocdetail.objecttypeid   WHEN -1899997494 THEN 'I'   ELSE 'O'  END  AS ItemType,
                iitem.itemcode                              AS OutputItemCode,
                iitem.itemname                              AS OutputItemName, 
                tim.itemid                       AS ItemId,
                item.itemcode                              AS ItemCode,
                item.itemname                              AS ItemName, 
                tim.skuid                        AS SKUId,
                sku.skucode                                AS SKUCode, 
                sku.skuname                                AS SKUName, 
                uom.uomcode                                as UOMCode,
                id.PLANNEDQUANTITY                     AS Quantity,
                isnull(abs(vpallocdetail.POSTEDVALUE),0)    as ItemValue,
                isnull(abs(vpallocdetail.POSTEDVALUE),0)/case when abs((vpallocdetail.quantity))=0 then 1 else abs((vpallocdetail.quantity)) end as ItemCost,                  
                vpallocdetail.biztransactiontypeid         AS AdjBIZTransactionTypeId,	
                adjBT.biztransactiontypename		        AS AdjBIZTransactionTypeName,
                vpallocdetail.STOCKLEDGERDATE              AS AdjDocumentDate,
                vpallocdetail.STOCKLEDGERNUMBER            AS AdjDocumentNumber,
                abs(tim.REQUIREDQUANTITY)                  AS AdjQuantity  
           from                
                tindent indent ,
                tindentdetail id 
                left outer join TINDENTMATERIAL tim on (tim.INDENTDETAILID =id.INDENTDETAILID and tim.typeofdata=0) 
				left outer join TSTOCKLEDGER vpallocdetail on (vpallocdetail.INDENTDETAILID =tim.INDENTDETAILID and vpallocdetail.itemid=tim.itemid and vpallocdetail.skuid=tim.skuid and vpallocdetail.itemid<>id.itemid and vpallocdetail.INDENTDETAILID <>-1 ) 
				left outer join mbiztransactiontype AdjBT on (vpallocdetail.biztransactiontypeid= adjbt.biztransactiontypeid) 
				left outer join mitem iitem on (id.itemid=iitem.itemid) 
				left outer join msku sku on (tim.skuid=sku.skuid) 
				left outer join mitem item on (tim.itemid=item.itemid) 
				left outer join muom uom on (uom.uomid=iitem.STOCKUOMID), 
                mbiztransactiontype BT 
            
            where  
             1=1 
     
				and indent.indentid=id.indentid   
				and indent.biztransactiontypeid= bt.biztransactiontypeid            
				and bt.BIZTRANSACTIONCLASSID not IN(-1399999858)             
				and indent.indentdate >=':periodfromdate' 
				and indent.indentdate <=':periodtodate'  
";

                    // Like the detail query, these sums use absolute values. The per-row cost
                    // here is value/quantity with zero replaced by 1, so -150 and -3 contribute
                    // 150 to the value total and 50 to the cost total.
                    STSSql = @"select
                 sum(isnull(abs(vpallocdetail.POSTEDVALUE),0))    as TotalItemValue, 
                 sum(isnull(abs(vpallocdetail.POSTEDVALUE),0)/case when abs((vpallocdetail.quantity))=0 then 1 else abs((vpallocdetail.quantity)) end) as TotalItemCost
             from
                tindent indent,
                tindentdetail id
                left outer join TINDENTMATERIAL tim on(tim.INDENTDETAILID = id.INDENTDETAILID and tim.typeofdata= 0)
                left outer join TSTOCKLEDGER vpallocdetail on(vpallocdetail.INDENTDETAILID = tim.INDENTDETAILID and vpallocdetail.itemid= tim.itemid and vpallocdetail.skuid= tim.skuid and vpallocdetail.itemid<> id.itemid and vpallocdetail.INDENTDETAILID<>-1 )
                left outer join mbiztransactiontype AdjBT on(vpallocdetail.biztransactiontypeid= adjbt.biztransactiontypeid)
                left outer join mitem iitem on(id.itemid= iitem.itemid)
                left outer join msku sku on(tim.skuid= sku.skuid)
                left outer join mitem item on(tim.itemid= item.itemid)
                left outer join muom uom on(uom.uomid= iitem.STOCKUOMID),
                mbiztransactiontype BT
            where 
                1=1
			    and indent.indentid=id.indentid
                and indent.biztransactiontypeid= bt.biztransactiontypeid
                and bt.BIZTRANSACTIONCLASSID not IN(-1399999858)
                and indent.indentdate >=':periodfromdate'
                and indent.indentdate <=':periodtodate'  
";

                }
                else
                {
                    // Counts joined rows rather than distinct indents, so an indent with several
                    // material or ledger rows is counted once per row. It shares the FROM and
                    // WHERE of the detail query, so filters appended later act the same way.
                    Ssql = @"select 
                   count(indent.indentid  )   AS IndentId
             from          
            tindent indent ,
            tindentdetail id 
            left outer join TINDENTMATERIAL tim on (tim.INDENTDETAILID =id.INDENTDETAILID and tim.typeofdata=0) 
			left outer join TSTOCKLEDGER vpallocdetail on (vpallocdetail.INDENTDETAILID =tim.INDENTDETAILID and vpallocdetail.itemid=tim.itemid and vpallocdetail.skuid=tim.skuid and vpallocdetail.itemid<>id.itemid and vpallocdetail.INDENTDETAILID <>-1 ) 
			left outer join mbiztransactiontype AdjBT on (vpallocdetail.biztransactiontypeid= adjbt.biztransactiontypeid) 
			left outer join mitem iitem on (id.itemid=iitem.itemid) 
			left outer join msku sku on (tim.skuid=sku.skuid) 
			left outer join mitem item on (tim.itemid=item.itemid) 
			left outer join muom uom on (uom.uomid=iitem.STOCKUOMID),          
            mbiztransactiontype BT      
       where  
            1=1 
            and indent.indentid=id.indentid
			and indent.biztransactiontypeid= bt.biztransactiontypeid      
			and   bt.BIZTRANSACTIONCLASSID not IN(-1399999858)        
			and indent.indentdate >=':periodfromdate' 
			and indent.indentdate <=':periodtodate'
";
                }
                // SKUType is compared with the enum's integer as text. WithSKU keeps ledger rows
                // that have a real SKU, WithoutSKU keeps rows whose skuid is -1, and any other
                // value adds no filter. Because the test sits in WHERE on an outer-joined table,
                // rows with no ledger entry have a null skuid and fail both filters.
                if (SSKUType == ((int)Enumerators.SKUType.WithSKU).ToString())
                {
                    Ssql += @"and   vpallocdetail.skuid<>-1
";
                    STSSql += @"and   vpallocdetail.skuid<>-1
";
                }
                if (SSKUType == ((int)Enumerators.SKUType.WithoutSKU).ToString())
                {
                    Ssql += @"and   vpallocdetail.skuid=-1
";
                    STSSql += @"and   vpallocdetail.skuid=-1
";
                }


                // The two arrays are matched by position, so each name and its value must stay at
                // the same index.
                string[] filterParams = { "periodfromdate", "periodtodate", "ouid", "issuetype", "skutype" };
                object[] filterValues = { SPeriodFrom, SPeriodTo, SOU, IIssueType, SSKUType };

                // Placeholders are filled before the criteria are applied, so this call only sees
                // the text that exists at this point.
                Ssql = CommonFunctionFrameDAL.ChangedByNamedParam(Ssql, filterParams, filterValues);
                // The request criteria are applied first, then the logged-in user's own criteria
                // from LoginDTO.UserCriteriaDTO. A null set is skipped inside the helper.
                Ssql = ApplyWorkOrderIssueRegister(Ssql, CriteriaDTO, LoginDTO);
                Ssql = ApplyWorkOrderIssueRegister(Ssql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Summary mode replaces Ssql entirely, so the criteria and SKU filters added above
                // do not carry into it. The replacement also happens when Count is true.
                if (IMMDescription == (int)Enumerators.MMDescription.Summary && IFromDocumentId != -1)
                {
                    // Reads the allocation settlement view for the one requested document and
                    // takes ItemName from the MM detail's product description. ItemCost is the
                    // largest actual (TYPE 1) total cost for the same item and SKU among records
                    // in the requested units whose date range overlaps the period. ItemValue
                    // multiplies the signed adjustment quantity by that cost, so adjquantity 4 and
                    // cost 12.5 give 50, while AdjQuantity shows the absolute value.
                    Ssql = @"select 
vpallocdetail.objectheaderid               AS IndentId,
BT.biztransactiontypeid		            AS BIZTransactionTypeId,	
BT.biztransactiontypename		            AS BIZTransactionTypeName,	
vpallocdetail.Documentnumber               AS IndentNumber,
vpallocdetail.Documentdate                 AS IndentDate,
CASE vpallocdetail.objecttypeid   WHEN -1899997494 THEN 'I'   ELSE 'O'  END  AS ItemType,
vpallocdetail.itemid                       AS ItemId,
item.itemcode                              AS ItemCode,
mmd.PRODUCTDESCRIPTION                              AS ItemName, 
vpallocdetail.skuid                        AS SKUId,
sku.skucode                                AS SKUCode, 
sku.skuname                                AS SKUName, 
uom.uomcode                                as UOMCode,
vpallocdetail.quantity                     AS Quantity,
isnull(sub.ItemTotalCost,0)    as ItemCost,
isnull(vpallocdetail.adjquantity,0)  * isnull(sub.ItemTotalCost,0) as ItemValue,
-- adj detail    
vpallocdetail.biztransactiontypeid         AS AdjBIZTransactionTypeId,	
adjBT.biztransactiontypename		        AS AdjBIZTransactionTypeName,
vpallocdetail.adjdocumentdate              AS AdjDocumentDate,
vpallocdetail.adjdocumentnumber            AS AdjDocumentNumber,
abs(vpallocdetail.adjquantity)                  AS AdjQuantity  
from   
vAllocationSettlementDetail vpallocdetail
left outer join mitem item on (vpallocdetail.itemid=item.itemid)
left outer join msku  sku  on (vpallocdetail.skuid=sku.skuid)
left outer join mbiztransactiontype BT on (vpallocdetail.biztransactiontypeid= bt.biztransactiontypeid)
left outer join mbiztransactiontype AdjBT on (vpallocdetail.adjbiztransactiontypeid= adjbt.biztransactiontypeid)
left outer join muom uom on(uom.uomid=item.stockuomid)
left outer join
(select
Itemid,skuid, max(PC.TOTALCOST) ItemTotalCost
from 
MPRODUCTCOST PC
where
PC.TYPE = 1    -- actual
and pc.ouid in(:ouid)
and pc.TODATE >=':periodfromdate' 
and PC.FROMDATE <= ':periodtodate' 
group by
Itemid,skuid)sub on(sub.itemid=vpallocdetail.itemid and sub.skuid= vpallocdetail.skuid),TMMDETAIL mmd 
where  
 1=1 
and vpallocdetail.OUID IN(:ouid) 
and mmd.ITEMID=item.ITEMID
and mmd.DOCUMENTID=vpallocdetail.OBJECTHEADERID
and mmd.DOCUMENTID=:documentid
and vpallocdetail.Documentdate >=':periodfromdate' 
and vpallocdetail.Documentdate <=':periodtodate' 
";
                    // This list adds documentid and matches filterValuess by position, so
                    // IFromDocumentId fills :documentid.
                    string[] filterParamss = { "periodfromdate", "periodtodate", "ouid", "issuetype", "documentid" };

                    // Initialize an array to store filter values
                    object[] filterValuess = { SPeriodFrom, SPeriodTo, SOU, IIssueType, IFromDocumentId };
                    Ssql = CommonFunctionFrameDAL.ChangedByNamedParam(Ssql, filterParamss, filterValuess);
                }
                // The totals query gets the same placeholder values and both criteria passes
                // through the Total variant, so it is filtered the same way as the detail query.
                STSSql = CommonFunctionFrameDAL.ChangedByNamedParam(STSSql, filterParams, filterValues);
                STSSql = ApplyWorkOrderIssueRegisterTotal(STSSql, CriteriaDTO, LoginDTO);
                STSSql = ApplyWorkOrderIssueRegisterTotal(STSSql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Repeats the summary test from above and stores it in a variable that steers the
                // totals step and the ordering step.
                bool BSummaryDocument = IMMDescription == (int)Enumerators.MMDescription.Summary && IFromDocumentId != -1;
                if (BSummaryDocument)
                {
                    // The summary rows come from the settlement view, so their totals are taken from those rows.
                    STSSql = @"select sum(isnull(tot.ItemValue,0)) as TotalItemValue, sum(isnull(tot.ItemCost,0)) as TotalItemCost from (" + Ssql + ") tot";
                }
                // Ordering is added only for a non-count run with FromInventory set to Yes, outside
                // the summary query. It names the indent, iitem, tim and stockledger aliases of the detail query.
                if (Count == false && IFromInventory == (int)Enumerators.FromInventory.Yes && !BSummaryDocument)
                {
                    // This is appended after the totals SQL has been built, so the ORDER BY never
                    // ends up inside the totals query or the summary totals subquery.
                    Ssql = Ssql + @"order by indent.indentdate      ,indent.indentid   ,iitem.itemcode ,   vpallocdetail.stockledgerdate, vpallocdetail.stockledgernumber, tim.slno  ";
                }
                if (Count == false)
                {
                    // Only the row query is paged by FirstNumber and MaxResult. Passing -1, -1
                    // fetches the totals without paging.
                    List<WorkOrderIssueRegisterDTO> WorkOrderIssueRegisterDTOList = GenericFrameDAL.ExceuteSelectQuery<WorkOrderIssueRegisterDTO>(Ssql, LoginDTO, FirstNumber, MaxResult);
                    List<WorkOrderIssueRegisterDTO> WorkOrderIssueRegisterTotalDTOList = GenericFrameDAL.ExceuteSelectQuery<WorkOrderIssueRegisterDTO>(STSSql, LoginDTO, -1, -1);
                    // Copies the first totals row onto each row of the page, so any row can supply
                    // the grand totals. An empty totals result leaves those fields unset.
                    for (int Count2 = 0; Count2 < WorkOrderIssueRegisterDTOList.Count; Count2++)
                    {
                        if (WorkOrderIssueRegisterTotalDTOList.Count > 0)
                        {
                            WorkOrderIssueRegisterDTOList[Count2].TotalItemCost = WorkOrderIssueRegisterTotalDTOList[0].TotalItemCost;
                            WorkOrderIssueRegisterDTOList[Count2].TotalItemValue = WorkOrderIssueRegisterTotalDTOList[0].TotalItemValue;
                        }
                    }
                    return WorkOrderIssueRegisterDTOList;
                }
                else
                {
                    // Count mode returns a single-element list whose one DTO has NumberOfRecords
                    // set to 0.
                    List<WorkOrderIssueRegisterDTO> LIST = new List<WorkOrderIssueRegisterDTO>();
                    WorkOrderIssueRegisterDTO DR = new WorkOrderIssueRegisterDTO();
                    int number = 0;
                    DR.NumberOfRecords = number;
                    LIST.Add(DR);
                    return LIST;
                }
            }

            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }

        }


        /// <summary>
        /// Maps criteria field names to SQL expressions for the detail and count queries and hands
        /// them to ApplyCriteria. With a null CriteriaDTO the SQL comes back unchanged. The
        /// expressions use the aliases vpallocdetail, indent, id, bt and item, so they only fit
        /// queries that define those aliases.
        /// </summary>
        public string ApplyWorkOrderIssueRegister(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    // The From and To document ids map to the same column, and so do the header
                    // ids. ItemType maps to a CASE that yields 0 where the select shows 'I' and 1
                    // where it shows 'O', so a criterion of 0 or 1 matches the displayed letter.
                    string[,] criteriaFieldMapping = {

                                                        {"Indent" ,"vpallocdetail.objectid"},

                                                        {"ItemId" ,"vpallocdetail.itemid"},
                                                        {"OUId" ,"indent.OUId"},
                                                        {"SKUId" ,"vpallocdetail.skuid"},
                                                        
                                                        {"OutputItemId" ,"id.itemid"},
                                                        
                                                        {"ItemType" ,"CASE vpallocdetail.objecttypeid   WHEN -1899997494 THEN 0   ELSE 1  END"},
                                                        {"FromDocumentId" ,"vpallocdetail.objectid"},
                                                        {"ToDocumentId" ,"vpallocdetail.objectid"},
                                                        {"FromDocumentHeaderId" ,"vpallocdetail.objectheaderid"},
                                                        {"ToDocumentHeaderId" ,"vpallocdetail.objectheaderid"},
                                                        {"BIZTransactionTypeId" ,"bt.BIZTRANSACTIONTYPEID"},
                                                        {"BIZTransactionId" ,"bt.BIZTRANSACTIONID"},
                                                        {"BIZTransactionClassId" ,"bt.BIZTRANSACTIONCLASSID"},
                                                        {"BIZTransactionSubClassId" ,"bt.BIZTRANSACTIONSUBCLASSID"},
                                                        {"MakeOrBuy" ,"item.IsMakeOrBuy"},
                                                        {"CombineIndentId" , "indent.combineindentid"}
                                                        
                                                     };


                    // The result replaces the incoming SQL, so it is the text that the caller
                    // passes on to the next pass.
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, criteriaFieldMapping, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }

            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Uses the same mapping as ApplyWorkOrderIssueRegister, applied to the totals query. The
        /// two tables must stay identical, or the totals will be filtered differently from the rows
        /// they accompany.
        /// </summary>
        public string ApplyWorkOrderIssueRegisterTotal(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                // A null CriteriaDTO, such as an absent user criteria set, returns the totals SQL
                // unchanged.
                if (CriteriaDTO != null)
                {
                    string[,] criteriaFieldMapping = {

                                                        {"Indent" ,"vpallocdetail.objectid"},

                                                        {"ItemId" ,"vpallocdetail.itemid"},
                                                        {"OUId" ,"indent.OUId"},
                                                        {"SKUId" ,"vpallocdetail.skuid"},
                                                        
                                                        {"OutputItemId" ,"id.itemid"},
                                                        
                                                        {"ItemType" ,"CASE vpallocdetail.objecttypeid   WHEN -1899997494 THEN 0   ELSE 1  END"},
                                                        {"FromDocumentId" ,"vpallocdetail.objectid"},
                                                        {"ToDocumentId" ,"vpallocdetail.objectid"},
                                                        {"FromDocumentHeaderId" ,"vpallocdetail.objectheaderid"},
                                                        {"ToDocumentHeaderId" ,"vpallocdetail.objectheaderid"},
                                                        {"BIZTransactionTypeId" ,"bt.BIZTRANSACTIONTYPEID"},
                                                        {"BIZTransactionId" ,"bt.BIZTRANSACTIONID"},
                                                        {"BIZTransactionClassId" ,"bt.BIZTRANSACTIONCLASSID"},
                                                        {"BIZTransactionSubClassId" ,"bt.BIZTRANSACTIONSUBCLASSID"},
                                                        {"MakeOrBuy" ,"item.IsMakeOrBuy"},
                                                        {"CombineIndentId" , "indent.combineindentid"}
                                                        
                                                     };


                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, criteriaFieldMapping, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }

            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Lists distinct productions that have a detail linked to an indent detail with a nesting
        /// plan, for use as a picklist. It runs in a lazy-loading DAL whose transaction is
        /// committed after the read and rolled back on failure.
        /// </summary>
        public List<ProductionPicklistDTO> NestingProductionPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Declared null outside try so the catch can tell whether the DAL was ever built
            // before calling Rollback.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // The DAL is built with the login, so its session belongs to that user's database.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Sql = "";

                // distinct is needed because a production can have several details that meet the
                // conditions, and each would repeat its header. NESTINGPLANID <> -1 keeps only
                // indent details that have a nesting plan, and LINKTYPEID is fixed to a single
                // link type.
                Sql = @"select distinct a.PRODUCTIONNUMBER as Number,
             a.PRODUCTIONID as Id,
             a.PRODUCTIONDATE as Date,
             a.REFERENCENUMBER as ReferenceNumber, 
             a.REFERENCEDATE as ReferenceDate  
         from TPRODUCTION a, TPRODUCTIONDETAIL b, TINDENTDETAIL c 
         where a.PRODUCTIONID =b.PRODUCTIONID 
                and b.INDENTDETAILID =c.INDENTDETAILID  
                and c.NESTINGPLANID <>-1 
                and b.LINKTYPEID =-1399999842 
";
                // The request criteria are applied first, then the user's own criteria; either may
                // be null.
                Sql = ApplyNestingProduction(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyNestingProduction(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Substitution runs after both criteria passes, so it sees the final text. It
                // fills ouid and periodid from the login's work OU and work period, matched by
                // position.
                string[] filterParams = { "ouid", "periodid" };
                object[] filterValues = { LoginDTO.WorkOUId, LoginDTO.WorkPeriodId };
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, filterParams, filterValues);
                // Passing -1, -1 fetches every matching row without paging.
                List<ProductionPicklistDTO> ProductionPicklistDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<ProductionPicklistDTO>(Sql, LoginDTO, -1, -1);
                // A commit on success pairs with the Rollback in the catch, so the DAL's
                // transaction is ended either way.
                GenericLazyLoadingFrameDAL.Commit();
                return ProductionPicklistDTOList;
            }
            catch (Exception ex)
            {
                // If the constructor threw, the variable is still null and there is nothing to
                // roll back.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// Maps the picklist criteria names Number and BizTransactionType to columns of the
        /// production header alias a. A null CriteriaDTO returns the SQL unchanged.
        /// </summary>
        public string ApplyNestingProduction(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                if (CriteriaDTO != null)
                {
                    // These expressions name only alias a, so they fit the picklist query but not
                    // the issue-register queries.
                    string[,] criteriaFieldMapping = {

                                                        {"Number" , "a.PRODUCTIONNUMBER"},
                                                        {"BizTransactionType" , "a.BIZTRANSACTIONTYPEID"}
                                                     };


                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, criteriaFieldMapping, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }

            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }



    }

}

/*
 * Builds raw SQL for three production reports: a per-day item cost report in detail or summary
 * form, a batch variance report, and a work order quality parameter report. Each Get method starts
 * from a base query and passes it through its Apply helper twice, first with the request criteria
 * and then with the criteria held on the login, before adding any GROUP BY and ORDER BY. Each
 * Apply helper pairs criteria field names with report columns and hands the pairs to
 * ApplyCriteria. With Count false the finished SQL runs as a paged select; with Count true it
 * returns a one-element list carrying only the row count of that same SQL.
 */
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.Production;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

  namespace  TalraVia.CustomCode.Production
{
  public partial class ProductionDAL:IProductionDAL
  {
/// <summary>
/// Scans the criteria for a Type value and uses it to pick the query. The default type "0" gives
/// detail rows: each production line with the issue lines linked to its document. Any other value
/// gives totals per category and issue item. Count and data calls build identical SQL, so the count
/// matches the filtered rows.
/// </summary>
public List<CostOfItemForTheDayReportDTO> GetCostOfItemForTheDayReport(int FirstNumber,int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
        
            // objFrameDAL runs the finished SQL; objCommon converts the epoch criteria values.
            IGenericFrameDAL objFrameDAL = new GenericNhibernateFrameDAL();
           ICommonFunctionFrameDAL objCommon = new CommonFunctionFrameDAL();
              
            try
            {
                string Sql = "";
                 string fromdate = "";
                string todate = "";
                // Starts at "0", so the detail query runs when CriteriaDTO is null or carries no
                // Type field.
                string type = "0";
                if (CriteriaDTO != null)
                {
                  
                     // Only the first section is read, so a non-null CriteriaDTO must have at
                     // least one entry in SectionCriteriaList.
                     for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                         {
                               // FieldValue holds epoch time; FromEpoch turns it into a DateTime,
                               // formatted here as yyyy/MM/dd.
                               if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                             {
                             fromdate=objCommon.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                             }

                              if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                             {
                             todate=objCommon.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                             }
                            // Both sides are lowercased, so "Type" or "TYPE" also match; a
                            // FieldValue of 1 becomes "1" and selects the summary query.
                            if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "type".ToLower())
                        {
                            type = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                        }

                         }
         
                }
                   if( type=="0")
                       {
                
// Header a is limited to transaction class -1799999908. Subquery i gathers lines of documents
// whose referencedocumentid points at a. For class -1799999917 the CASE keeps quantity and value
// as they are; for -1799999916 it negates them. Because i joins on the header, every detail line b
// of a document pairs with all of that document's issue rows. The window SUM per
// b.documentdetailid therefore repeats the same total on each of them. Example: issue values 30
// and 20 against actual quantity 4 give TotalIssueValue 50 and TotalMaterialCost 12.5.
// ProductionQty comes from the bom whose inclusive fromdate..todate range covers the document
// date; it is null when none matches.
Sql=@" select 
 a.documentid AS DocumentId, 
 a.documentdate AS DocumentDate, 
 a.documentnumber AS DocumentNumber, 
 a.referencenumber AS ReferenceNumber, 
 b.slno AS SlNo, 
 d.itemcode AS ItemCode, 
 d.itemname AS ItemName, 
 b.actualquantity AS ActualQuantity, 
 b.TRANSACTIONQUANTITY AS TransactionQuantity, 
 i.uomcode AS UomCode, 
 e.uomcode AS HeaderUomCode,
 SUM(IssueValue) OVER (PARTITION BY b.documentdetailid)  TotalIssueValue, 
 round(SUM(IssueValue) OVER (PARTITION BY b.documentdetailid) / b.actualquantity ,2) TotalMaterialCost, 
 -- issue details 
 i.documentid AS IsuueDocumentid, 
 i.documentnumber AS IssueDocumentNumber, 
 i.slno AS IssueSlNo, 
 i.itemcode AS IssueItemCode, 
 i.itemname AS IssueItemName, 
 i.issuequantity AS IssueQuantity, 
 i.cost AS IssueCost, 
 i.issuevalue AS IssueValue, 
 bom.PRODUCTIONQTY AS ProductionQty 
 from 
 tmmhead a 
 left outer join 
 (select 
 ia.documentid, 
 referencedocumentid, 
 ia.documentdate, 
 ia.documentnumber, 
 ia.referencenumber, 
 ib.slno, 
 id.itemcode, 
 id.itemname ,  
 case when ic.biztransactionclassid in (-1799999917) then ib.actualquantity else ib.actualquantity *-1 end   
 IssueQuantity , 
 ie.uomcode, 
 ib.itempostedcost Cost, 
 case when ic.biztransactionclassid in (-1799999917) then ib.actualquantity*ib.itempostedcost else ib.actualquantity *-1         * ib.itempostedcost end   IssueValue  
 from 
 tmmhead ia, 
 tmmdetail ib, 
 mbiztransactiontype ic, 
 mitem id, 
 muom  ie 
 where 
 ia.documentid = ib.documentid 
 and ia.biztransactiontypeid  = ic.biztransactiontypeid 
 and ic.biztransactionclassid  in (-1799999917 ,-1799999916 )  
 and ib.itemid = id.itemid 
 and ib.transactionuomid =  ie.uomid 
 ) i   on (a.DOCUMENTID = i.referencedocumentid) 
 left outer join tmmdetail b on (a.documentid=b.documentid) 
  left outer join mbom bom on ( b.itemid=bom.productionitemid and a.documentdate>= bom.fromdate and a.documentdate<=bom.todate),  
 mbiztransactiontype c, 
 mitem d, 
 muom e 
 where 
 a.documentid = b.documentid 
 and a.biztransactiontypeid  =c.biztransactiontypeid 
 and c.biztransactionclassid  in (-1799999908) 
 and b.itemid = d.itemid 
 and b.transactionuomid =  e.uomid 
";
// Request criteria come first, then the user's own criteria from LoginDTO. LoginDTO is
// dereferenced here, so it must not be null.
Sql=ApplyCostOfItemForTheDay(Sql, CriteriaDTO, LoginDTO);
               Sql = ApplyCostOfItemForTheDay(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
           
       // Added only after every condition, because SQL needs the WHERE conditions to come before
       // ORDER BY.
       Sql=Sql+ @"order by a.documentdate,a.documentnumber 
";

                }
                     else
                        {

// Groups the issue lines twice by category, oi for the produced item from d and mi for the issued
// item from i, and then by issued item. Quantity is summed and cost takes the maximum. Value is
// that maximum cost times the summed quantity. Example: issues of 5 at cost 10 and 3 at cost 12
// give IssueQuantity 8, IssueCost 12 and IssueValue 96. mi is a left join, so issue items without
// a category still appear with null mi columns.
Sql=@"     select
        mi.ITEMCATEGORYCODE as ItemCategoryCode,
        mi.ITEMCATEGORYNAME as ItemCategoryName,
        i.itemcode AS IssueItemCode,
        i.itemname AS IssueItemName,
        oi.ITEMCATEGORYCODE as IssueCategoryCode,
        oi.ITEMCATEGORYNAME as IssueCategoryName,
 i.uomcode AS HeaderUomCode,
        sum( i.issuequantity ) AS IssueQuantity,
        max( i.cost ) AS IssueCost,
       max( i.cost )*sum( i.issuequantity )   AS IssueValue
     from
        tmmhead a 
        LEFT OUTER JOIN
           (
              SELECT
                 ia.documentid,
                 referencedocumentid,
                 ia.documentdate,
                 ia.documentnumber,
                 ia.referencenumber,
                 ib.slno,
                 id.CATEGORYID,
                 id.ITEMID,
                 id.itemcode,
                 id.itemname,
                 CASE
                    WHEN
                       ic.biztransactionclassid IN 
                       (
                          - 1799999917 
                       )
                    THEN
                       ib.actualquantity 
                    ELSE
                       ib.actualquantity * - 1 
                 END
                 issuequantity, ie.uomcode, ib.itempostedcost cost, 
                 CASE
                    WHEN
                       ic.biztransactionclassid IN 
                       (
                          - 1799999917 
                       )
                    THEN
                       ib.actualquantity * ib.itempostedcost 
                    ELSE
                       ib.actualquantity * - 1 * ib.itempostedcost 
                 END
                 issuevalue 
              FROM
                 tmmhead ia, tmmdetail ib, mbiztransactiontype ic, mitem id, muom ie 
              WHERE
                 ia.documentid = ib.documentid 
                 AND ia.biztransactiontypeid = ic.biztransactiontypeid 
                 AND ic.biztransactionclassid IN 
                 (
                    - 1799999917, - 1799999916 
                 )
                 AND ib.itemid = id.itemid 
                 AND ib.transactionuomid = ie.uomid
           )
           i 
           ON ( a.documentid = i.referencedocumentid ) 
        left  outer join MITEMCATEGORY mi on(   i.CATEGORYID = mi.ITEMCATEGORYID )  
        LEFT OUTER JOIN
           tmmdetail b 
           ON ( a.documentid = b.documentid ) 
        LEFT OUTER JOIN
           mbom bom 
           ON ( b.itemid = bom.productionitemid 
           AND a.documentdate <= bom.fromdate 
           AND a.documentdate >= bom.todate ), mbiztransactiontype c, mitem d, muom e,  MITEMCATEGORY oi 
     where
        a.documentid = b.documentid 
        AND a.biztransactiontypeid = c.biztransactiontypeid 
        AND c.biztransactionclassid IN 
        (
              -1799999908 
        )
        AND b.itemid = d.itemid 
and oi.ITEMCATEGORYID = d.CATEGORYID 
        AND b.transactionuomid = e.uomid 
";
// The summary mapping can also filter on the issued item's category and id through i's columns.
Sql=ApplyCostOfItemForTheDaySummary(Sql, CriteriaDTO, LoginDTO);
               Sql = ApplyCostOfItemForTheDaySummary(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
           
            // GROUP BY lists every non-aggregated select column and must follow all criteria
            // conditions.
            Sql = Sql + @" group by oi.ITEMCATEGORYCODE , oi.ITEMCATEGORYNAME , mi.ITEMCATEGORYCODE , mi.ITEMCATEGORYNAME, i.itemcode , i.itemname,i.uomcode 
";

       Sql = Sql + @"order by mi.ITEMCATEGORYNAME, i.itemcode, oi.ITEMCATEGORYCODE 
";
              }
         // FirstNumber and MaxResult go to ExceuteSelectQuery as the paging window.
         if(Count==false)
                {
                    return objFrameDAL.ExceuteSelectQuery<CostOfItemForTheDayReportDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    // In count mode, the list holds one otherwise empty DTO whose NumberOfRecords
                    // is the result of TotalCountSql over the same filtered SQL.
                    List<CostOfItemForTheDayReportDTO> CostOfItemForTheDayReportDTOList = new List<CostOfItemForTheDayReportDTO>();
                    CostOfItemForTheDayReportDTO NumRec;
                    NumRec = new CostOfItemForTheDayReportDTO();
                    int NumberOfRecords = objFrameDAL.TotalCountSql(Sql, LoginDTO, false);
                    NumRec.NumberOfRecords = NumberOfRecords;                   
                    CostOfItemForTheDayReportDTOList.Add(NumRec);
                    return CostOfItemForTheDayReportDTOList;
                }

            }
            catch (Exception e)
            {

                throw e;
            }
            finally
            {
                objFrameDAL = null;
            }
        }
 /// <summary>
 /// Column map for the detail query. Both period fields map to a.DocumentDate, and ItemId and
 /// IssueItemId both map to d.ItemId, the produced item, not the issued one. When CriteriaDTO is
 /// null, Sql is returned unchanged, which is what lets the second call pass a possibly null
 /// UserCriteriaDTO.
 /// </summary>
 public string ApplyCostOfItemForTheDay(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
           ICommonFunctionFrameDAL objCommon = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the table-qualified column it
                    // filters in the query built by the caller.
                    string[,] FieldArray = new string[,] {
                                                          { "OUId", "a.ouid" }
 
 ,{ "PeriodFromDate", "a.DocumentDate" }
,{ "PeriodToDate", "a.DocumentDate" }

 ,{ "CategoryId", "d.categoryid" }
,{ "SubCategoryId", "d.subcategoryid" }
,{ "ItemGroupid", "d.itemgroupid" }
                                                        ,{ "ItemId", "d.ItemId" } ,{ "IssueItemId", "d.ItemId" }  };
                    Sql = objCommon.ApplyCriteria(Sql, FieldArray, CriteriaDTO, LoginDTO);

                }
                return Sql;
            }
            catch (Exception e)
            {

                throw e;
            }
            finally
            {
                objCommon = null;
            }
        }
/// <summary>
/// Column map for the summary query. CategoryId filters the produced item (d) and IssueCategoryId
/// the issued item (i). Unlike the detail map, IssueItemId points to i.ItemId, and there are no
/// SubCategoryId or ItemGroupid entries. A null CriteriaDTO leaves Sql unchanged.
/// </summary>
public string ApplyCostOfItemForTheDaySummary(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
           ICommonFunctionFrameDAL objCommon = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldArray = new string[,] {
                                                          { "OUId", "a.ouid" }
 
 ,{ "PeriodFromDate", "a.DocumentDate" }
,{ "PeriodToDate", "a.DocumentDate" }

 ,{ "CategoryId", "d.categoryid" } ,{ "IssueCategoryId", "i.categoryid" }

                                                        ,{ "ItemId", "d.ItemId" }  ,{ "IssueItemId", "i.ItemId" } };
                    Sql = objCommon.ApplyCriteria(Sql, FieldArray, CriteriaDTO, LoginDTO);

                }
                return Sql;
            }
            catch (Exception e)
            {

                throw e;
            }
            finally
            {
                objCommon = null;
            }
        }
/// <summary>
/// Sums production line quantities per produced item, unit and category. WastageExcess is the
/// summed difference between actual and planned quantity. Example: actual 105 and transaction 100
/// give 5, while actual 95 gives -5. Batch is the largest bom productionqty whose range covers the
/// document date. Here todate is exclusive, unlike the inclusive range in the detail cost query. No
/// ORDER BY is added.
/// </summary>
public List<ProductionWithBatchVarianceDTO> GetProductionWithBatchVarianceReport(int FirstNumber,int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL objFrameDAL = new GenericNhibernateFrameDAL();
              
            try
            {
                string Sql = "";
               // Only headers of transaction class -1799999908 are read. Each detail line must
               // have an item, a category and a unit to survive the inner joins.
               Sql=@"select 
d.itemcode as ItemCode,
d.itemname as ItemName,
max(bom.productionqty) as Batch,
e.UOMCODE as UOM,
sum(b.PackQuantity) as PackQuantity,
sum(b.actualquantity) as OutputQuantity,
sum(b.transactionquantity) as ProductionQuantity,
sum(b.actualquantity-b.transactionquantity) as WastageExcess 
,f.ITEMCATEGORYCODE as ItemCategoryCode
,f.ITEMCATEGORYNAME as ItemCategoryName
from
tmmhead a
left outer join tmmdetail b on (a.documentid=b.documentid)
left outer join mbom bom on ( b.itemid=bom.productionitemid and bom.fromdate<=a.documentdate and bom.todate>a.documentdate),
mitem d,
mbiztransactiontype c,
muom e,MITEMCATEGORY f
where
a.documentid = b.documentid
and a.biztransactiontypeid = c.biztransactiontypeid
and c.biztransactionclassid in (-1799999908) 
and b.itemid = d.itemid 
and d.CATEGORYID = f.ITEMCATEGORYID 
and b.transactionuomid = e.uomid 
";
                // Request criteria are applied first, then the login's user criteria; LoginDTO
                // must be non-null.
                Sql = ApplyProductionWithBatchVarianceReport(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyProductionWithBatchVarianceReport(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
               // The GROUP BY comes after the criteria so that appended conditions stay inside the
               // WHERE.
               Sql = Sql + @"group by d.itemcode,d.itemname ,e.uomcode ,f.ITEMCATEGORYCODE,f.ITEMCATEGORYNAME
";
                // Same split as the other reports: paged rows, or a single DTO carrying
                // NumberOfRecords.
                if (Count == false)
                {
                    return objFrameDAL.ExceuteSelectQuery<ProductionWithBatchVarianceDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    List<ProductionWithBatchVarianceDTO> ProductionWithBatchVarianceDTOList = new List<ProductionWithBatchVarianceDTO>();
                    ProductionWithBatchVarianceDTO NumRec;
                    NumRec = new ProductionWithBatchVarianceDTO();
                    int NumberOfRecords = objFrameDAL.TotalCountSql(Sql, LoginDTO, false);
                    NumRec.NumberOfRecords = NumberOfRecords;                   
                    ProductionWithBatchVarianceDTOList.Add(NumRec);
                    return ProductionWithBatchVarianceDTOList;
                }

            }
            catch (Exception e)
            {

                throw e;
            }
            finally
            {
                objFrameDAL = null;
            }
        }
 /// <summary>
 /// Column map for the batch variance query. It adds transaction class, subclass and type filters
 /// on c and an item type filter on d. A null CriteriaDTO returns Sql unchanged.
 /// </summary>
 public string ApplyProductionWithBatchVarianceReport(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
           ICommonFunctionFrameDAL objCommon = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldArray = new string[,] {
                                                          { "OUId", "a.ouid" }
 
 ,{ "PeriodFromDate", "a.DocumentDate" }
,{ "PeriodToDate", "a.DocumentDate" }

 ,{ "BiztransactionClassId", "c.biztransactionclassid" }
,{ "BiztransactionSubClassId", "c.biztransactionsubclassid" }
,{ "BiztransactionTypeId", "c.biztransactiontypeid" }
 ,{ "CategoryId", "d.categoryid" }
,{ "SubCategoryId", "d.subcategoryid" }
,{ "ItemGroupid", "d.itemgroupid" }
,{ "ItemTypeid", "d.ItemTypeid" }
 };
                    Sql = objCommon.ApplyCriteria(Sql, FieldArray, CriteriaDTO, LoginDTO);

                }
                return Sql;
            }
            catch (Exception e)
            {

                throw e;
            }
            finally
            {
                objCommon = null;
            }
        }
/// <summary>
/// Lists each production line with its indent, work center, SKU and quality parameter readings.
/// Parameters come from TMMPARAMETER rows whose object and header ids both equal the production id,
/// with both type ids set to -1399999705. Rows with sample number 0 are excluded. Being left joins,
/// a line with no readings still appears once with null parameter columns. Each production resource
/// row repeats the line's rows.
/// </summary>
public List<WOProductionWithQualityParameterDTO> GetWOProductionWithQualtityParameters(int FirstNumber,int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
           IGenericFrameDAL objFrameDAL = new GenericNhibernateFrameDAL();
              
            try
            {
                string Sql = "";
                // PARAMETERSTATUS 0 to 3 becomes a text label; any other value, including null,
                // becomes an empty string. The left joins bind to b, the last table before them in
                // the comma list, so they extend production detail rows only.
                Sql=@" select
     a.PRODUCTIONNUMBER as ProductionNumber,
     a.PRODUCTIONDATE as ProductionDate,
     d.INDENTNUMBER as IndentNumber,
     d.INDENTDATE as IndentDate,
     b.itemid as ItemId,
     i.ITEMCODE  as ItemCode,
     i.ITEMNAME as ItemName,
     b.PRODUCTIONQUANTITY as ProductionQuantity,
     b.GOODQUANTITY as GoodQuantity,
     b.REJECTEDQUANTITY as RejectedQuantity,
     b.REWORKQUANTITY as ReworkQuantity,
     b.OTHERQUANTITY as OtherQuantity,
     b.EXCESSSHORTAGEQUANTITY as ExcessShortageQty,
     mp.PARAMETERCODE as ParameterCode,
     mp.PARAMETERNAME as ParameterName,
     tmp.MINIMUM as Minimum,
     tmp.MAXIMUM  as Maximum,
     tmp.STANDARD   as Standard,
     tmp.actual   as Actual,
   tmp.samplenumber as SampleNumber,
     tmp.PARAMETERID as ParameterId, 
     a.Remarks as Remarks,
     lt.lovid as LOVTypeId,
     lt.lovcode as LOVTypeCode,
     lt.lovname as LOVTypeName,
     d.EXPECTEDFIRSTDELIVERYDATE as StartDate,
     d.EXPECTEDCOMPLETIONDATE as EndDate,
     biz.biztransactiontypecode as BiztransactionTypeCode,
     biz.biztransactiontypename as BiztransactionTypeName,
     a.WORKCENTERID as WorkCenterId,
     work.WORKCENTERCODE as WorkCenterCode,
     work.WORKCENTERNAME as WorkCenterName,
     b.SKUID as SKUId,
     sku.SKUCODE as SKUCode,
     sku.SKUNAME as SKUName,
     b.STARTTIME as StartTime,
     b.ENDTIME as EndTime,
     tpr.STARTDATE as ProdStartDate,
     tpr.ENDDATE as ProdEndDate,
     tpr.STARTTIME as ProdStartTime,
     tpr.ENDTIME as ProdEndTime,
     uom.UOMCODE as UOMCode,
     uom.UOMNAME as UOMName,
     case when tmp.PARAMETERSTATUS  =0 then 'Accepted'
     when tmp.PARAMETERSTATUS  =1 then 'Rejected'
     when tmp.PARAMETERSTATUS  =2 then 'Accepted With DR'
     when tmp.PARAMETERSTATUS  =3 then 'Accepted With CR'
     else ''
     end
     as ParameterStatus
 from 
    TPRODUCTION a,
    TPRODUCTIONDETAIL b
    left outer join TMMPARAMETER tmp on(tmp.OBJECTID =b.PRODUCTIONID  and tmp.OBJECTHEADERID =b.productionid and tmp.OBJECTHEADERTYPEID =-1399999705 and tmp.objecttypeid  =-1399999705 and tmp.SAMPLENUMBER <>0 )
     left outer join TPRODUCTIONRESOURCE tpr on (b.PRODUCTIONDETAILID =tpr.PRODUCTIONDETAILID and b.PRODUCTIONID =tpr.PRODUCTIONID )
    left outer join MPARAMETER mp on(mp.PARAMETERID =tmp.PARAMETERID)
     left outer join mlov  lt on(lt.lovid  =tmp.inputid)
    left outer join muom uom on(mp.UOMID  =uom.UOMID),
    TINDENTDETAIL  c,
    TINDENT d,
    MITEM i,
    mbiztransactiontype biz,
     MWORKCENTER work,
     MSKU sku
 where 1=1
    and a.PRODUCTIONID =b.PRODUCTIONID
    and b.INDENTDETAILID =c.INDENTDETAILID 
    and c.INDENTID =d.INDENTID 
    and b.ITEMID =i.ITEMID 
   and biz.biztransactiontypeid=a.biztransactiontypeid
   and a.WORKCENTERID = work.WORKCENTERID
   and b.SKUID = sku.SKUID
";
                // The user's criteria from LoginDTO follow the request criteria, so both sets
                // restrict the result.
                Sql = ApplyWOProductionWithQualityParameter(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyWOProductionWithQualityParameter(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
               // Ordering by indent, production number, sample number and then parameter SLNO
               // keeps each sample's readings together in entry order.
               Sql = Sql + @"order by c.INDENTID,a.PRODUCTIONNUMBER,tmp.samplenumber,tmp.SLNO 
";
                // Count mode counts rows of the same SQL, including any extra rows produced by
                // multiple resources or samples.
                if (Count == false)
                {
                    return objFrameDAL.ExceuteSelectQuery<WOProductionWithQualityParameterDTO>(Sql, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    List<WOProductionWithQualityParameterDTO> WOProductionWithQualityParameterDTOList = new List<WOProductionWithQualityParameterDTO>();
                    WOProductionWithQualityParameterDTO NumRec;
                    NumRec = new WOProductionWithQualityParameterDTO();
                    int NumberOfRecords = objFrameDAL.TotalCountSql(Sql, LoginDTO, false);
                    NumRec.NumberOfRecords = NumberOfRecords;                   
                    WOProductionWithQualityParameterDTOList.Add(NumRec);
                    return WOProductionWithQualityParameterDTOList;
                }

            }
            catch (Exception e)
            {

                throw e;
            }
            finally
            {
                objFrameDAL = null;
            }
        }
 /// <summary>
 /// Column map for the quality report. Both period fields filter a.ProductionDate. From and To
 /// document numbers both map to a.productionnumber, and From and To document ids both map to
 /// a.productionid. The transaction keys are spelled with a capital BIZ, unlike the batch variance
 /// map. A null CriteriaDTO returns Sql unchanged.
 /// </summary>
 public string ApplyWOProductionWithQualityParameter(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
           ICommonFunctionFrameDAL objCommon = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldArray = new string[,] {
                                                          { "OUId", "a.ouid" }
 
 ,{ "PeriodFromDate", "a.ProductionDate" }
,{ "PeriodToDate", "a.ProductionDate" }

 ,{ "BIZTransactionClassId", "biz.biztransactionclassid" }
,{ "BIZTransactionSubClassId", "biz.biztransactionsubclassid" }
,{ "BIZTransactionTypeId", "a.biztransactiontypeid" }
 ,{ "BIZTransactionId", "biz.BizTransactionId" }
,{ "ItemId", "b.ITEMID" }
,{ "FromDocumentNumber", "a.productionnumber" }
 ,{ "ToDocumentNumber", "a.productionnumber" }
,{ "FromDocumentId", "a.productionid" }
,{ "ToDocumentId", "a.productionid" }
                                                           };
                    Sql = objCommon.ApplyCriteria(Sql, FieldArray, CriteriaDTO, LoginDTO);

                }
                return Sql;
            }
            catch (Exception e)
            {

                throw e;
            }
            finally
            {
                objCommon = null;
            }
        }



  }
}

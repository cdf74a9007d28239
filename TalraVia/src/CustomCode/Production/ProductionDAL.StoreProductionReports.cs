/*
 * Builds and runs two production reports by assembling raw SQL text. The first is a store
 * production register that lists each input, output and waste line of production documents. The
 * second is a per-item costing report that compares material and process cost with a realisation
 * value derived from MRP. Each report method reads filters from the first criteria section, turns
 * them into text fragments and writes them into the SQL through named-parameter substitution. It
 * then either fetches a page of DTO rows or, when Count is true, wraps a row count in a single
 * DTO. The register also merges column filters through ApplyStoreProductionRegister, once for the
 * request and once for the logged-in user's own criteria.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.Production;


namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Builds the same SQL text in both modes, so a count call and a page call made with the
        /// same criteria describe the same row set.
        /// </summary>
        public List<StoreProductionRegisterDTO> GetStoreProductionRegisterReport(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                String Sql = "";
                String PeriodFromDate = "";
                String PeriodToDate = "";
                String OUIDs="";
                String ReplaceFilter = "";

                #region Criteria Verification
                
                // Only the first section's attributes are read below; a null criteria object stops
                // here with a NotFoundException before any SQL is built.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0077);
                }
                // Field names are compared after ToLower, so "PeriodFromDate" and "periodfromdate"
                // both match. If a date field repeats, the last one wins, while a repeated ouid
                // field appends a second IN filter, so a row must satisfy both lists.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // FieldValue carries an epoch number, which is turned into a date through
                        // FromEpoch. The date is formatted as a two-digit day, an abbreviated
                        // month name and a four-digit year, and that text is later handed to the
                        // named-parameter step under periodfromdate.
                        PeriodFromDate = Convert.ToDateTime(CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue))).ToString("dd/MMM/yyyy");

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = Convert.ToDateTime(CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue))).ToString("dd/MMM/yyyy");

                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {

                        // Example: a FieldValue of "4, 09,abc" becomes "4,9", giving " and  a.ouid
                        // in(4,9)", so non-numeric parts never reach the SQL text.
                        OUIDs = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        ReplaceFilter = ReplaceFilter + " and  a.ouid in(" + OUIDs + ")";

                    }
                    
                }
                #endregion
                // Uses comma joins with the join conditions in the WHERE clause, and 1=1 lets
                // every added filter start with "and". Stock post type 1 fills InputQty, 2 fills
                // OutPutQty and only 3 fills Waste, while the Type label reads Waste for any value
                // other than 1 or 2. The text ends with a newline, so appended text starts on its
                // own line.
                Sql = @"select
a.DOCUMENTNUMBER as DocumentNumber, 
a.DOCUMENTDATE as DocumentDate, 
b.slno as SlNo, 
c.itemcode as ItemCode, 
c.itemname as ItemName, 
s.skuCode as SkuCode, 
s.skuname as SkuName, 
u.UOMCODE as UomCode, 
Case b.stockposttype when 1  then 'I/P'  when 2  then 'O/P' ELSE 'Waste' end Type,
case when b.STOCKPOSTTYPE =1 then  b.TRANSACTIONACTUALQUANTITY else 0 end as InputQty,
case when b.STOCKPOSTTYPE =2 then  b.TRANSACTIONACTUALQUANTITY else 0 end as OutPutQty,
case when b.STOCKPOSTTYPE =3 then  b.TRANSACTIONACTUALQUANTITY else 0 end as Waste, 
b.REMARKS as Remarks,
st.STORECODE as StoreCode, 
st.STORENAME as StoreName
from
TMMHEAD a,
TMMDETAIL b,
MITEM c,
MBIZTRANSACTIONTYPE d,
MUOM u,
MSku s,
MSTORE st
where
1=1
and a.DOCUMENTID = b.DOCUMENTID
and b.ITEMID     = c.ITEMID 
and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
and u.UOMID   = b.TRANSACTIONUOMID
and a.STOREID = st.STOREID
and b.skuid   = s.skuid
";
                // Request criteria are applied first, and the text returned here is what the
                // user-criteria pass below works on. A login without UserCriteriaDTO leaves the
                // text unchanged, because the helper skips a null criteria, but LoginDTO itself
                // must not be null.
                Sql = ApplyStoreProductionRegister(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyStoreProductionRegister(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                // ORDER BY is appended only after both criteria passes, so anything they add stays
                // ahead of it. Ordering by document id and line number keeps each document's lines
                // together and in sequence across pages.
                Sql = Sql + "order by a.documentid,b.slno \r\n";
                // The two arrays are paired by index, with name i taking value i, so they must
                // keep the same length and order.
                string[] stringnamedParameters = { "periodfromdate", "periodtodate", "replacefilter" };
                object[] objectParameters = { PeriodFromDate, PeriodToDate, ReplaceFilter };
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, stringnamedParameters, objectParameters);
                // In page mode FirstNumber and MaxResult go straight to the select; in count mode
                // they are ignored and the same SQL goes to TotalCountSql.
                if (Count == false)
                {
                    return GenericFrameDAL.ExceuteSelectQuery<StoreProductionRegisterDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<StoreProductionRegisterDTO> StoreProductionRegisterDTOTotalRecords = new List<StoreProductionRegisterDTO>();
                    StoreProductionRegisterDTO StoreProductionRegisterDTOTotRecord = new StoreProductionRegisterDTO();
                    int Count1 = GenericFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                    StoreProductionRegisterDTOTotRecord.NumberOfRecords = Count1;
                    StoreProductionRegisterDTOTotalRecords.Add(StoreProductionRegisterDTOTotRecord);
                    return StoreProductionRegisterDTOTotalRecords;
                }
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
        /// Maps criteria field names to column expressions of the register query, where a is
        /// TMMHEAD, b is TMMDETAIL and d is MBIZTRANSACTIONTYPE, so these aliases must match that
        /// FROM list. Both period fields map to the same column, a.DocumentDate.
        /// </summary>
        public string ApplyStoreProductionRegister(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                // A null criteria returns the SQL untouched, which is the path taken for a login
                // that carries no user criteria.
                if (CriteriaDTO != null)
                {

                    String[,] ArrApplyCriteria = {
                { "OUId", "a.OUId" },
                { "PeriodFromDate", "a.DocumentDate" },
                { "PeriodToDate", "a.DocumentDate" },
                { "PartyId", "a.PartyId" },
                { "BIZTransactionClassId", "d.BIZTransactionClassId" },
                { "ItemId", "b.ItemId" },
                { "StoreId", "a.StoreId" }
            };
                    Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, ArrApplyCriteria, CriteriaDTO, LoginDTO);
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
        /// Per-item costing report with two SQL variants picked by the standardbomtype criterion,
        /// each written in a data form and a count(*) form. Filters are collected into two strings
        /// because the variants alias the item table differently: ReplaceFilter targets the
        /// production-document query and GroupBy targets the standard BOM query.
        /// </summary>
        public List<StoreProductionWithCostAndMRPDTO> GetStoreProductionWithCostAndMRPReport(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                String Sql = "";
                String PeriodFromDate = "";
                String PeriodToDate = "";
                String OUIDs = "";
                String CategoryIds = "";
                String SubCategoryIds = "";
                String ItemGroupIds = "";
                String ReplaceFilter = "";
                // Defaults to "0", so only an explicit value of "1" switches to the standard BOM
                // variant, and any other value uses the production-document variant.
                String StandardBomType = "0";
                // Despite its name, this holds WHERE conditions that are written into the standard
                // BOM query at :standardbomreplace, just ahead of its GROUP BY.
                string GroupBy = "";

                #region Criteria Verification
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNID0077);
                }
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        PeriodFromDate = Convert.ToDateTime(CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue))).ToString("dd/MMM/yyyy");
                        // Unlike the register, the date bounds are written straight into
                        // ReplaceFilter as quoted text, and both ends are inclusive.
                        ReplaceFilter = ReplaceFilter + " and  a.DocumentDate >=('" + PeriodFromDate + "')";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        PeriodToDate = Convert.ToDateTime(CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue))).ToString("dd/MMM/yyyy");
                        ReplaceFilter = ReplaceFilter + " and  a.DocumentDate <=('" + PeriodToDate + "')";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "ouid".ToLower())
                    {

                        OUIDs = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        ReplaceFilter = ReplaceFilter + " and  a.ouid in(" + OUIDs + ")";

                        // The same id list is kept twice: a.ouid filters tmmhead in the document
                        // query, and aou.ouid filters the MITEMOU join in the BOM query.
                        GroupBy = GroupBy + " and  aou.ouid in(" + OUIDs + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "categoryid".ToLower())
                    {

                        CategoryIds = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        // In the document query d is mitem, while in the BOM query mitem is
                        // aliased a, which is why one category list gets two column prefixes. The
                        // subcategory and item group filters below follow the same split.
                        ReplaceFilter = ReplaceFilter + " and  d.categoryid in(" + CategoryIds + ")";

                        GroupBy = GroupBy + " and  a.categoryid in(" + CategoryIds + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "subcategoryid".ToLower())
                    {

                        SubCategoryIds = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        ReplaceFilter = ReplaceFilter + " and  d.subcategoryid in(" + SubCategoryIds + ")";
                        GroupBy = GroupBy + " and  a.subcategoryid in(" + SubCategoryIds + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "itemgroupid".ToLower())
                    {

                        ItemGroupIds = ToSafeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        ReplaceFilter = ReplaceFilter + " and  d.itemgroupid in(" + ItemGroupIds + ")";
                        GroupBy = GroupBy + " and  a.itemgroupid in(" + ItemGroupIds + ")";
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "standardbomtype".ToLower())
                    {
                        // Taken as text without parsing; it is only compared with "1" below.
                        StandardBomType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }
                #endregion
                if (Count == false)
                {
                    // The chosen SQL depends on both Count and StandardBomType, which gives four
                    // texts; the two count texts select count(*) over an inner grouped select.
                    if (StandardBomType == "1")
                    {
                        // Standard BOM variant: costs each item from its default BOM valid on
                        // @ASON rather than from production documents. @ASON takes the period-to
                        // date and @OUID takes the ouid text, so this variant expects a single OU
                        // id in an INT. Realisation strips GST from MRP: an MRP of 118 with an
                        // igst of 18 gives 118 / 1.18 = 100.00, so GST is 18.00. Process and
                        // expense are fixed at zero, so Margin is Realisation minus MaterialCost,
                        // for example 100.00 - 60.00 = 40.00.
                        Sql = @"  Declare @ASON DATE
      Declare @OUID INT
      SET @ASON =':periodtodate'
      SET @OUID = :ouid
  select
        itemcode as ItemCode,
        itemname as ItemName,
        Batch as Batch,
        UOM as UOM,
        MRP as MRP,
        GSTPercent ,
CONVERT(DECIMAL(20,2),GST) as GST,
CONVERT(DECIMAL(20,2),Realisation) as Realisation,
CONVERT(DECIMAL(20,2),RealisationValue) as RealisationValue,
        MaterialValue,
        MaterialCost,
        round(100/dbo.fnzerodiv(Realisation) *   MaterialCost,2)    MaterialCostPercent,
        0.0 ProcessValue,
        0.0 ProcessCost,
        0.0 ProcessPercent,
        0 Expense,
        0 ExpenseCost,
        0 ExpensePercent, 
        round((MaterialValue + 0 + 0 ) /BATCH,2) + 0 + 0   Totalcost,
        round(100/dbo.fnzerodiv(Realisation) *   round((MaterialValue+0+0)/BATCH,2),2)    TotalCostPercent,
        RealisationValue -  (MaterialValue+ 0 + 0) MarginValue,
        (Realisation  -  (MaterialCost + 0 + 0)) Margin ,
        round(100/dbo.fnzerodiv(Realisation) *    (Realisation  -  (MaterialCost + 0 + 0)),2)  MarginPercent
from
     (
     select
       A.itemcode ItemCode,A.itemname ItemName,
       max(B.productionqty) Batch,
       e.uomcode UOM,
       max(isnull(p.mrprate, A.mrprate))  MRP,
       max(f.igst) GSTPercent,
       max(isnull(p.mrprate, A.mrprate))  - (
       round(max(isnull(p.mrprate, A.mrprate))/(1+ (max(f.igst)/100)) ,2))  GST,
       round(max(isnull(p.mrprate, A.mrprate))/(1+ (max(f.igst)/100)) ,2)  Realisation,
       round(  max(B.productionqty) *  max(isnull(p.mrprate, A.mrprate))/(1+ (max(f.igst)/100)) ,2)  RealisationvALUE,
        isnull(SUM(C.FINALQUANTITY * PC.MATERIALTOTALCOST ),0) MaterialValue,
        round(isnull(SUM(C.FINALQUANTITY * PC.MATERIALTOTALCOST ),0) / max(B.productionqty) ,2)  MaterialCost
  from
        mitem  a
        LEFT OUTER JOIN MITEMOU AOU ON (A.ITEMID = AOU.ITEMID AND AOU.OUID = @OUID) 
        left outer join  MBOM B ON (A.DEFAULTBOMID = B.BOMID and b.fromdate <= @ASON  and b.todate>=  @ASON )   --ASON
        left outer join  MBOMDETAIL C ON (B.BOMID = C.BOMID AND C.BOMLEVEL=0)
        left outer join  MPRODUCTCOST PC ON (PC.OUID  = AOU.OUID AND C.ITEMID = PC.ITEMID AND C.SKUID= PC.SKUID AND PC.TYPE=0  AND PC.FROMDATE <= @ASON  AND PC.TODATE >= @ASON)
        left outer join mpricelist p on  (aOU.ouid=p.ouid and A.itemid=p.itemid and  p.effectivefrom <=  @ASON and p.effectiveto >=  @ASON) , 
        muom e,
        (select
          a.dutytableid,a.dutytablecode,max(c.igst) igst,max(c.sgst) sgst,max(c.cgst) cgst
      from
          mdutytable a, mdutytabledetail b,   mdutytabledetailaddon c
      where
               a.dutytableid=b.dutytableid
           and b.dutytabledetailid = c.dutytabledetailid
      group by
              a.dutytableid,a.dutytablecode
        ) f
      where
          A.STOCKUOMID  =  e.uomid
          and A.gsttableid = f.dutytableid
          :standardbomreplace
                group by
        A.itemcode,A.itemname ,  e.uomcode
      ) X 
";
                    }
                    else
                    {
                        // Production-document variant: groups the production lines of one
                        // transaction class by item, UOM and category. MaterialValue sums the
                        // issue values of documents that reference the production document, adding
                        // one class and subtracting the other. poh comes from the daily cost row
                        // when present and otherwise from the period row, and ProcessValue is poh
                        // percent of RealisationValue, so a poh of 10 on 5000.00 gives 500.00.
                        // HAVING drops items whose actual quantity totals zero, which keeps the
                        // divisions by actualquantity off zero.
                        Sql = @" select 
 itemcode as ItemCode, 
 itemname as ItemName, 
 Batch as Batch, 
 UOM as UOM, 
 MRP as MRP, 
 GSTPercent as GSTPercent , 
 Actualquantity as Actualquantity, 
 transactionquantity as TransactionQuantity,  
CONVERT(DECIMAL(20,2),GST) as GST,
CONVERT(DECIMAL(20,2),Realisation) as Realisation,
CONVERT(DECIMAL(20,2),RealisationValue) as RealisationValue,
 MaterialValue as MaterialValue,
 MaterialCost as MaterialCost,
 round(100/dbo.fnzerodiv(Realisation) * MaterialCost,2) MaterialCostPercent,
 Round(poh / 100 * RealisationValue, 2) ProcessValue,
 Round(poh / 100 * Realisation, 2)  ProcessCost ,
 poh ProcessPercent, 
 0 Expense ,
 0 ExpenseCost,
 0 ExpensePercent,
 Round(( MaterialValue + Round(poh / 100 * RealisationValue, 2) + 0 ) / actualquantity, 2) + 0 + 0    Totalcost,
 Round(100 / dbo.Fnzerodiv(Realisation) * Round(( MaterialValue + Round(poh / 100 * RealisationValue, 2) + 0 ) / actualquantity, 2), 2)    TotalCostPercent,
 RealisationValue - ( MaterialValue + Round(poh / 100 * RealisationValue, 2) + 0 ) MarginValue,
 ( Realisation - ( MaterialCost + Round(poh / 100 * Realisation, 2) + 0 ) ) Margin ,
 Round(100 / dbo.Fnzerodiv(Realisation) * ( Realisation - ( MaterialCost + Round(poh / 100 * Realisation, 2) + 0 ) ), 2)  MarginPercent
,ItemCategoryCode
,ItemCategoryName
 from
 (
 select
 d.itemcode ItemCode,d.itemname ItemName,
 max(bom.productionqty) Batch,
 e.uomcode UOM,
 max(isnull(p.mrprate, d.mrprate)) MRP,
 max(f.igst) GSTPercent,
 max(isnull(p.mrprate, d.mrprate)) - (
 round(max(isnull(p.mrprate, d.mrprate))/(1+ (max(f.igst)/100)) ,2)) GST,
 round(max(isnull(p.mrprate, d.mrprate))/(1+ (max(f.igst)/100)) ,2) Realisation,
 round(max(isnull(p.mrprate, d.mrprate))/(1+ (max(f.igst)/100)) *sum(b.actualquantity) ,2) RealisationValue,
 sum(b.actualquantity) actualquantity,
 sum(b.TRANSACTIONQUANTITY) transactionquantity, 
 isnull(SUM(IssueValue),0) MaterialValue, 
 round(isnull(SUM(IssueValue),0) / sum(b.actualquantity) ,2)  MaterialCost
,mic.ITEMCATEGORYCODE as ItemCategoryCode
,mic.ITEMCATEGORYNAME as ItemCategoryName,
 Max(isnull(ohd.poh,oh.poh))     poh,
 Max(isnull(ohd.aoh,oh.aoh))     aoh,
 Max(isnull(ohd.soh,oh.soh))     soh,
 Max(isnull(ohd.ooh,oh.ooh))     ooh,
 Sum(oh.mhr)     mhr
 from
 tmmhead a
 left outer join
 (select
 ia.referencedocumentid,ia.referencenumber,
 sum(case when ic.biztransactionclassid in (-1799999917) then ib.actualquantity*ib.itempostedcost when ic.biztransactionclassid in (-1799999916) then ib.actualquantity *-1 * ib.itempostedcost end) IssueValue
 from 
 tmmhead ia,
 tmmdetail ib,
 mbiztransactiontype ic
 where
 ia.documentid = ib.documentid
 and ia.biztransactiontypeid = ic.biztransactiontypeid
 and ic.biztransactionclassid in (-1799999917 ,-1799999916 ) 
 group by
 ia.referencedocumentid,ia.referencenumber
 ) i on (a.DOCUMENTID = i.referencedocumentid)
 left outer join tmmdetail b on (a.documentid=b.documentid)
 LEFT OUTER JOIN vcostanalysisdetail OH
      ON ( a.ouid = oh.ouid
           AND oh.costingtype = 0
           AND a.documentdate BETWEEN oh.periodfrom AND oh.periodto )
 LEFT OUTER JOIN vcostanalysisdate OHd 
      ON ( a.ouid = ohd.ouid 
           and a.documentdate = ohd.fordate 
           AND ohd.costingtype = 0 ) 
    LEFT OUTER JOIN mbom bom
      ON ( b.itemid = bom.productionitemid
           AND a.documentdate BETWEEN bom.fromdate AND bom.todate )
outer apply (select top(1) * from MPRICELIST where OUID=a.ouid and ITEMID=b.ITEMID and skuid=b.skuid and EFFECTIVEFROM<=a.DOCUMENTDATE and EFFECTIVETO>=a.DOCUMENTDATE order by EFFECTIVEFROM desc) p,
 mitem d,
 mbiztransactiontype c,
 muom e,MITEMCATEGORY mic,
 (select
 a.dutytableid,a.dutytablecode,max(c.igst) igst,max(c.sgst) sgst,max(c.cgst) cgst
 from
 mdutytable a, mdutytabledetail b, mdutytabledetailaddon c
 where
 a.dutytableid=b.dutytableid
 and b.dutytabledetailid = c.dutytabledetailid
 group by
 a.dutytableid,a.dutytablecode
 ) f
 where
 a.documentid = b.documentid
 and a.biztransactiontypeid =c.biztransactiontypeid
 and c.biztransactionclassid in (-1499999999)
 and b.itemid = d.itemid
 and b.transactionuomid = e.uomid
 and d.gsttableid = f.dutytableid
 and d.CATEGORYID=mic.ITEMCATEGORYID
 :replacefilter
 group by
 d.itemcode,d.itemname , e.uomcode,mic.ITEMCATEGORYCODE,mic.ITEMCATEGORYNAME
 having
 sum(b.actualquantity) <>0
 ) x
";
                    }
                }
                else
                {
                    // Count branch; FirstNumber and MaxResult play no part from here on.
                    if (StandardBomType == "1")
                    {
                        // Wraps the same inner select as the standard BOM data query in count(*),
                        // so it yields one count over the grouped item rows.
                        Sql = @"  Declare @ASON DATE
      Declare @OUID INT
      SET @ASON =':periodtodate'
      SET @OUID = :ouid
  select
count(*)
from
     (
     select
       A.itemcode ItemCode,A.itemname ItemName,
       max(B.productionqty) Batch,
       e.uomcode UOM,
       max(isnull(p.mrprate, A.mrprate))  MRP,
       max(f.igst) GSTPercent,
       max(isnull(p.mrprate, A.mrprate))  - (
       round(max(isnull(p.mrprate, A.mrprate))/(1+ (max(f.igst)/100)) ,2))  GST,
       round(max(isnull(p.mrprate, A.mrprate))/(1+ (max(f.igst)/100)) ,2)  Realisation,
       round(  max(B.productionqty) *  max(isnull(p.mrprate, A.mrprate))/(1+ (max(f.igst)/100)) ,2)  RealisationvALUE,
        isnull(SUM(C.FINALQUANTITY * PC.MATERIALTOTALCOST ),0) MaterialValue,
        round(isnull(SUM(C.FINALQUANTITY * PC.MATERIALTOTALCOST ),0) / max(B.productionqty) ,2)  MaterialCost
  from
        mitem  a
        LEFT OUTER JOIN MITEMOU AOU ON (A.ITEMID = AOU.ITEMID AND AOU.OUID = @OUID) 
        left outer join  MBOM B ON (A.DEFAULTBOMID = B.BOMID and b.fromdate <= @ASON  and b.todate>=  @ASON )   --ASON
        left outer join  MBOMDETAIL C ON (B.BOMID = C.BOMID AND C.BOMLEVEL=0)
        left outer join  MPRODUCTCOST PC ON (PC.OUID  = AOU.OUID AND C.ITEMID = PC.ITEMID AND C.SKUID= PC.SKUID AND PC.TYPE=0  AND PC.FROMDATE <= @ASON  AND PC.TODATE >= @ASON)
        left outer join mpricelist p on  (aOU.ouid=p.ouid and A.itemid=p.itemid and  p.effectivefrom <=  @ASON and p.effectiveto >=  @ASON) , 
        muom e,
        (select
          a.dutytableid,a.dutytablecode,max(c.igst) igst,max(c.sgst) sgst,max(c.cgst) cgst
      from
          mdutytable a, mdutytabledetail b,   mdutytabledetailaddon c
      where
               a.dutytableid=b.dutytableid
           and b.dutytabledetailid = c.dutytabledetailid
      group by
              a.dutytableid,a.dutytablecode
        ) f
      where
          A.STOCKUOMID  =  e.uomid
          and A.gsttableid = f.dutytableid
          :standardbomreplace
                group by
        A.itemcode,A.itemname ,  e.uomcode
      ) X 
";
                    }
                    else
                    {
                        // Counts the grouped rows of a production-document select. Its joins and
                        // transaction class filter are written out separately from the data query,
                        // so an edit to one is not picked up by the other.
                        Sql = @" select 
count(*)
 from
 (
 select
 d.itemcode ItemCode,d.itemname ItemName,
 max(bom.productionqty) Batch,
 e.uomcode UOM,
 max(isnull(p.mrprate, d.mrprate)) MRP,
 max(f.igst) GSTPercent,
 max(isnull(p.mrprate, d.mrprate)) - (
 round(max(isnull(p.mrprate, d.mrprate))/(1+ (max(f.igst)/100)) ,2)) GST,
 round(max(isnull(p.mrprate, d.mrprate))/(1+ (max(f.igst)/100)) ,2) Realisation,
 round(max(isnull(p.mrprate, d.mrprate))/(1+ (max(f.igst)/100)) *sum(b.actualquantity) ,2) RealisationValue,
 sum(b.actualquantity) actualquantity,
 sum(b.TRANSACTIONQUANTITY) transactionquantity, 
 isnull(SUM(IssueValue),0) MaterialValue, 
 round(isnull(SUM(IssueValue),0) / sum(b.actualquantity) ,2)  MaterialCost
,mic.ITEMCATEGORYCODE as ItemCategoryCode
,mic.ITEMCATEGORYNAME as ItemCategoryName
 from
 tmmhead a
 left outer join
 (select
 ia.referencedocumentid,ia.referencenumber,
 sum(case when ic.biztransactionclassid in (-1799999917) then ib.actualquantity*ib.itempostedcost when ic.biztransactionclassid in (-1799999916) then ib.actualquantity *-1 * ib.itempostedcost end) IssueValue
 from 
 tmmhead ia,
 tmmdetail ib,
 mbiztransactiontype ic
 where
 ia.documentid = ib.documentid
 and ia.biztransactiontypeid = ic.biztransactiontypeid
 and ic.biztransactionclassid in (-1799999917 ,-1799999916 ) 
 group by
 ia.referencedocumentid,ia.referencenumber
 ) i on (a.DOCUMENTID = i.referencedocumentid)
 left outer join tmmdetail b on (a.documentid=b.documentid)
 left outer join mbom bom on ( b.itemid=bom.productionitemid and a.documentdate between bom.fromdate and bom.todate)
 left outer join mpricelist p on (a.ouid=p.ouid and b.itemid=p.itemid and a.documentdate between p.effectivefrom and p.effectiveto),
 mitem d,
 mbiztransactiontype c,
 muom e,MITEMCATEGORY mic,
 (select
 a.dutytableid,a.dutytablecode,max(c.igst) igst,max(c.sgst) sgst,max(c.cgst) cgst
 from
 mdutytable a, mdutytabledetail b, mdutytabledetailaddon c
 where
 a.dutytableid=b.dutytableid
 and b.dutytabledetailid = c.dutytabledetailid
 group by
 a.dutytableid,a.dutytablecode
 ) f
 where
 a.documentid = b.documentid
 and a.biztransactiontypeid =c.biztransactiontypeid
 and c.biztransactionclassid in (-1799999908)
 and b.itemid = d.itemid
 and b.transactionuomid = e.uomid
 and d.gsttableid = f.dutytableid
 and d.CATEGORYID=mic.ITEMCATEGORYID
 :replacefilter
 group by
 d.itemcode,d.itemname , e.uomcode,mic.ITEMCATEGORYCODE,mic.ITEMCATEGORYNAME
 having
 sum(b.actualquantity) <>0
 ) x
";
                    }
                }

                // Six names are paired by index with six values. OUIDs goes in for ouid, which in
                // the BOM variants lands on the SET @OUID line, and GroupBy goes in for
                // standardbomreplace.
                string[] stringnamedParameters = { "periodfromdate", "periodtodate", "replacefilter", "standardbomreplace", "standardbomtype","ouid" };
                object[] objectParameters = { PeriodFromDate, PeriodToDate, ReplaceFilter, GroupBy, StandardBomType, OUIDs };
                Sql = CommonFunctionFrameDAL.ChangedByNamedParam(Sql, stringnamedParameters, objectParameters);
                if (Count == false)
                {
                    return GenericFrameDAL.ExceuteSelectQuery<StoreProductionWithCostAndMRPDTO>(Sql, LoginDTO, FirstNumber, MaxResult);
                }
                else
                {
                    List<StoreProductionWithCostAndMRPDTO> StoreProductionWithCostAndMRPDTOTotalRecords = new List<StoreProductionWithCostAndMRPDTO>();
                    StoreProductionWithCostAndMRPDTO StoreProductionWithCostAndMRPDTOTotRecord = new StoreProductionWithCostAndMRPDTO();
                    // In both variants the SQL is already a count query at this point, and the
                    // result is wrapped in a single DTO whose only set field is NumberOfRecords.
                    int Count1 = GenericFrameDAL.TotalCountSql(Sql, LoginDTO, true);
                    StoreProductionWithCostAndMRPDTOTotRecord.NumberOfRecords = Count1;
                    StoreProductionWithCostAndMRPDTOTotalRecords.Add(StoreProductionWithCostAndMRPDTOTotRecord);
                    return StoreProductionWithCostAndMRPDTOTotalRecords;
                }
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
        /// Turns a comma-separated string into a list that holds only the parts that parse as
        /// 64-bit integers, each written back in canonical form. For example, " 12, 0045 ,abc,-3"
        /// gives "12,45,-3", and numbers too large for a long fail TryParse and are dropped.
        /// </summary>
        private static string ToSafeIdList(string Value)
        {
            if (String.IsNullOrEmpty(Value))
            {
                // Null or empty input comes back unchanged instead of being split.
                return Value;
            }
            List<string> Ids = new List<string>();
            foreach (string Part in Value.Split(','))
            {
                long Id;
                if (Int64.TryParse(Part.Trim(), out Id))
                {
                    Ids.Add(Id.ToString());
                }
            }
            // The kept values are joined with bare commas, ready to be placed inside an IN list.
            return String.Join(",", Ids);
        }
    }
}

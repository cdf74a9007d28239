/*
 * Builds and runs the SQL for a GST register over tmmhead/tmmdetail documents, returning either
 * report rows or a single row that holds a record count. GETOUWiseGSTReport reads filter values
 * from the criteria sections and normalises id lists through ToNumericIdList. It then picks one of
 * five query shapes by Type: 0 and 1 grouped by organization unit, 3 grouped by store, and 2 and 4
 * listing document detail per store. It finishes the query with the criteria, GROUP BY/ORDER BY
 * and named values. Type 2 first fills a # temp table with the chain of earlier documents each
 * detail line was allocated from, and its main query joins that table. All database work goes
 * through one GenericNhibernateLazyLoadingFrameDAL instance, which is committed after the select
 * and rolled back if anything fails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TalraVia.DTO.MMReports;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.CustomCode.MMReports;
using System.Transactions;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using System.Data.SqlClient;
namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        /// <summary>
        /// Returns report rows, or, when Iscount is true, a one-element list whose NumberOfRecords
        /// holds the count. Type chooses both the SELECT text and the matching GROUP BY/ORDER BY
        /// appended later, so the two switches must cover the same Type values. FirstNumber and
        /// MaxResult are passed only to the paged select and are ignored when counting. LoginDTO
        /// must not be null, because its UserCriteriaDTO is read unconditionally. CriteriaDTO may
        /// be null, in which case no filter values are collected.
        /// </summary>
        public List<OUWiseGSTReportDTO> GETOUWiseGSTReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false)
        {
            // Created outside the try block. It is used for epoch conversion while the criteria
            // are read and later for the named-value substitution.
            ICommonFunctionFrameDAL commonFunctionDAL = new CommonFunctionFrameDAL();
            // Starts as null and is only assigned after the criteria loop, so the catch block can
            // tell whether a database session exists to roll back.
            IGenericLazyLoadingFrameDAL igeneric = null;
            try
            {
                // Stays a single space when Type is not 0–4. In that case no SELECT and no GROUP
                // BY/ORDER BY text is ever added, and that single space is what gets passed on.
                string Query = " ";
                // Both dates stay empty strings unless a matching criterion is found. PeriodToDate
                // alone gets a fallback further down.
                string PeriodFromDate = "";
                string PeriodToDate = "";
                // Keeps "-1" when no Ouid criterion is present. This value is still handed to the
                // named-value step as "ouid".
                string Ouid = "-1";
                string BizTransactionSubClassId = "";
                string BizTransactionTypeId = "";
                string PartyId = "";
                string Storeid = "";
                string TaxTransactionTypeId = "";
                string DutyTransactionTypeId = "";
                string PartyBranchId = "";
                string DepartmentId = "";
                string AllocationId = "";
                string InchargeId = "";
                string BIZTransactionId = "";
                string BIZTransactionClassId = "";

                // Collects " and ..." clauses written against the aliases mmhead and
                // biztransactiontype. Those aliases exist only in the anchor part of the Type 2
                // CTE, and FILTER is spliced into that statement alone, at its :replacefilter
                // marker.
                string FILTER = "";
                if (CriteriaDTO != null)
                {
                    // Every attribute of every section is compared with every known field name.
                    // ToLower on both sides makes the match case-insensitive, so "ouid", "OUID"
                    // and "Ouid" all hit the same branch. SectionCriteriaList and each
                    // AttributesCriteriaList must be non-null once CriteriaDTO is.
                    for (int iSection = 0; iSection < CriteriaDTO.SectionCriteriaList.Count; iSection++)
                    {
                        for (int iAttributes = 0; iAttributes < CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList.Count; iAttributes++)
                        {
                            // A field name that appears twice appends its clause twice, and the
                            // variable keeps the last value. Unknown field names fall through
                            // every test and are ignored.
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "PeriodFromDate".ToLower())
                            {
                                // FieldValue must convert to a long epoch value. A non-numeric
                                // value throws here, before igeneric exists, so the catch simply
                                // rethrows. The dd/MMM/yyyy pattern takes its month abbreviation
                                // and date separator from the current culture.
                                PeriodFromDate = commonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue)).ToString("dd/MMM/yyyy");
                            }
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "PeriodToDate".ToLower())
                            {
                                PeriodToDate = commonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue)).ToString("dd/MMM/yyyy");
                            }

                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "Ouid".ToLower())
                            {
                                // The raw value goes through ToNumericIdList before it is placed
                                // inside the IN list. For example, "4, x,9" becomes "4,9" and the
                                // clause becomes " and  mmhead.ouid in(4,9)".
                                Ouid = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                FILTER = FILTER + " and  mmhead.ouid in(" + Ouid + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "BIZTransactionSubClassId".ToLower())
                            {
                                BizTransactionSubClassId = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                // The three transaction-class filters, sub-class, transaction and
                                // class id, test columns of the biztransactiontype alias. The
                                // other filters test columns of the mmhead row itself.
                                FILTER = FILTER + " and  biztransactiontype.BIZTransactionSubClassId in(" + BizTransactionSubClassId + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "BIZTransactionTypeId".ToLower())
                            {
                                BizTransactionTypeId = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                FILTER = FILTER + " and  mmhead.BIZTransactionTypeId in(" + BizTransactionTypeId + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "BIZTransactionId".ToLower())
                            {
                                BIZTransactionId = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                FILTER = FILTER + " and  biztransactiontype.BizTransactionId in(" + BIZTransactionId + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "BIZTransactionClassId".ToLower())
                            {
                                BIZTransactionClassId = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                FILTER = FILTER + " and  biztransactiontype.BIZTransactionClassId in(" + BIZTransactionClassId + ")";

                            }
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "PartyId".ToLower())
                            {
                                PartyId = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                FILTER = FILTER + " and  mmhead.partyid in(" + PartyId + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "PartyBranchId".ToLower())
                            {
                                PartyBranchId = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                FILTER = FILTER + " and  mmhead.PartyBranchId in(" + PartyBranchId + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "DepartmentId".ToLower())
                            {
                                DepartmentId = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                FILTER = FILTER + " and  mmhead.departmentid in(" + DepartmentId + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "AllocationId".ToLower())
                            {
                                AllocationId = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                FILTER = FILTER + " and  mmhead.allocationid in(" + AllocationId + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "InchargeId".ToLower())
                            {
                                InchargeId = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                FILTER = FILTER + " and  mmhead.InchargeId in(" + InchargeId + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "Storeid".ToLower())
                            {
                                Storeid = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                FILTER = FILTER + " and  mmhead.StoreId in(" + Storeid + ")";
                            }

                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "TaxTransactionTypeId".ToLower())
                            {
                                TaxTransactionTypeId = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                FILTER = FILTER + " and  mmhead.TaxTransactionTypeId in(" + TaxTransactionTypeId + ")";
                            }
                            if (CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldName.ToLower() == "DutyTransactionTypeId".ToLower())
                            {
                                DutyTransactionTypeId = ToNumericIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[iSection].AttributesCriteriaList[iAttributes].FieldValue));
                                FILTER = FILTER + " and  mmhead.DutyTransactionTypeId in(" + DutyTransactionTypeId + ")";
                            }



                        }
                    }
                }


                // The session is opened only after all criteria are parsed. The same instance
                // later runs the Type 2 temp-table statement, the main select or count, and the
                // commit or rollback.
                igeneric = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // With no PeriodToDate criterion, the upper bound becomes year 9999. This keeps
                // the Type 2 "<=" date test open-ended.
                if (PeriodToDate == "")
                {
                    // The fallback uses the yyyy/MM/dd pattern, while a supplied date uses
                    // dd/MMM/yyyy. The "/" in both patterns is the culture's date separator.
                    PeriodToDate = Convert.ToDateTime("9999-12-31").ToString("yyyy/MM/dd");
                }
                // For each Type, the report branch and the count branch build different SQL. The
                // count texts for Types 0, 1 and 3 open a subquery that is closed further down.
                if (Iscount == false)
                {
                    if (Type == 0)
                    {

                        // Type 0 inner-joins header, detail, charge pivot, transaction type,
                        // organization unit and party through the comma-separated FROM list. A
                        // document without a party or charges row therefore does not appear.
                        // Amounts are later grouped per document and per set of tax rates, so a
                        // document whose lines carry two different CGST rates yields two rows.
                        Query = @"select
            a.ouid as OUId,
            e.ORGANIZATIONUNITNAME as OUName,
              a.documentid as DocumentId,
            a.documentnumber as DocumentNumber,
            a.documentdate as DocumentDate,
            f.PARTYCODE as PartyCode,
            f.PARTYNAME as PartyName,
            d.BIZTRANSACTIONCLASSID as BIZTransactionClassId,
       sum(c.AVAL )  TaxableValue,
            c.CGSTINPUT as CGSTPercent,
         sum(c.CGSTVALUE )  CGSTValue,
            c.sgstinput as SGSTPercent,
         sum(c.SGSTVALUE)  SGSTValue,
          c.IGSTINPUT IGSTPercent,
         sum(c.IGSTVALUE )  IGSTValue,
         c.CESSGSTINPUT CESSGSTPercent,
         sum(c.CESSGSTValue )  CESSGSTAmount,

         c.CGSTININPUT CGSTINPercent,
         sum(c.CGSTINVALUE )  CGSTINAmount,
         c.sgstINinput SGSTINPercent,
         sum(c.SGSTINVALUE)  SGSTINAmount,
         c.IGSTININPUT IGSTINPercent,
         sum(c.IGSTINVALUE )  IGSTINAmount,
         c.CESSGSTININPUT CESSGSTINPercent,
         sum(c.CESSGSTINValue )  CESSGSTINAmount,
         
        sum(b.BILLVALUEDETAIL ) BillValueDetail
       from
            tmmhead a,
            tmmdetail b,
            TMMCHARGESPIVOT c,
            MBIZTRANSACTIONTYPE d,
            MORGANIZATIONUNIT e
           , MPARTY f
        where
            a.DOCUMENTID = b.DOCUMENTID
            and b.DOCUMENTDETAILID = c.DOCUMENTDETAILID
            and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
            and  a.partyid = f.partyid
            and a.OUID = e.ouid 
";
                    }
                    else if (Type == 1)
                    {

                        // Type 1 sums all detail lines per organization unit and transaction class
                        // id, which is part of its GROUP BY. Because each output row has one class
                        // id, SalesNetValue and the other CASE sums equal the plain total for
                        // class -1799999904, its negation for class -1799999903, and 0 otherwise.
                        // For example, a -1799999903 group with BillValueDetail 200 gives
                        // SalesNetValue -200, SalesTaxableValue 0, and SalesReturnTaxableValue
                        // equal to its taxable value.
                        Query = @"select
             a.ouid as OUId,
 e.ORGANIZATIONUNITname as OUName,
     d.BIZTRANSACTIONCLASSID as BIZTransactionClassId,
sum(c.AVAL )  TaxableValue,

sum(c.CGSTVALUE )  CGSTValue,

sum(c.SGSTVALUE)  SGSTValue,
sum(c.IGSTVALUE )  IGSTValue,
sum(c.CESSGSTValue )  CESSGSTAmount,
 sum(c.CGSTINVALUE )  CGSTINAmount,
         sum(c.SGSTINVALUE)  SGSTINAmount,
         sum(c.IGSTINVALUE )  IGSTINAmount,
         sum(c.CESSGSTINValue )  CESSGSTINAmount,
sum(b.BILLVALUEDETAIL ) BillValueDetail,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999904  then b.BILLVALUEDETAIL 
          when  d.BIZTRANSACTIONCLASSID=-1799999903 then  b.BILLVALUEDETAIL *-1 else 0 end) as SalesNetValue,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999904  then c.CGSTVALUE 
          when  d.BIZTRANSACTIONCLASSID=-1799999903 then  c.CGSTVALUE *-1 else 0 end) as SalesCGSTValue,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999904  then c.SGSTVALUE 
          when  d.BIZTRANSACTIONCLASSID=-1799999903 then  c.SGSTVALUE *-1 else 0 end) as SalesSGSTValue,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999904  then c.IGSTVALUE 
          when  d.BIZTRANSACTIONCLASSID=-1799999903 then  c.IGSTVALUE *-1 else 0 end) as SalesIGSTValue,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999904  then c.AVAL 
          else 0 end) as SalesTaxableValue,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999903  then c.AVAL 
          else 0 end) as SalesReturnTaxableValue
from
tmmhead a,
tmmdetail b,
TMMCHARGESPIVOT c,
MBIZTRANSACTIONTYPE d,
MORGANIZATIONUNIT e
where
a.DOCUMENTID = b.DOCUMENTID
and b.DOCUMENTDETAILID = c.DOCUMENTDETAILID
and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
and a.OUID = e.ouid 
";
                    }
                    else if (Type == 2)
                    {
                        // A recursive CTE that walks back along allocations. The anchor takes each
                        // document in the date range that has a type-1 allocation pointing,
                        // through AllotedAllocationId, at a type-0 allocation, and records that
                        // earlier object as level 1. Each recursive step starts from the previous
                        // level's earlier object, finds its own type-1 allocation and its target,
                        // and adds one to prelevel. The final SELECT resolves number and dates
                        // from tmmhead, or from tindent when no tmmhead row matches, and stores
                        // every level in #TEMPPRE.
                        Query = @"; with cte as(
        Select
            mmhead.DOCUMENTID                as SDocumentId,  
            allocation.ObjectId         as sDocumentDetailId,
            1                           as prelevel, 
            allocation.objectheaderid   as PDocumentId,  
            allocation.ObjectId         as PDocumentDetailId, 
            Pre.BizTransactionTypeId    as PreBizTransactionTypeId,
            pre.objectheaderid          as Preobjectheaderid,
            pre.objectid                as Preobjectid

        from
            tmmhead mmhead,
            MBIZTRANSACTIONTYPE biztransactiontype,
            TAllocation allocation,
            TAllocation pre

        where 1=1
            and mmhead.BizTransactionTypeId      = biztransactiontype.BizTransactionTypeId
            and mmhead.BizTransactionTypeId      = allocation.BizTransactionTypeId
            and mmhead.DOCUMENTID               = allocation.ObjectHeaderId
            and allocation.ALLOCATIONTYPE   = 1       
            and allocation.AllotedAllocationId = pre.AllocationId 
            and pre.ALLOCATIONTYPE = 0


            and mmhead.DocumentDate >=':periodfromdate' 
            and mmhead.DocumentDate <=':periodtodate'
            :replacefilter

        union all
        Select
            p.sDOCUMENTID ,        
            p.sDocumentDetailId,
            p.prelevel  + 1 , 
            s.objectheaderid,   
            s.ObjectId  ,
            Pre.BizTransactionTypeId,
            pre.objectheaderid,
            pre.objectid
        from
            cte p,
            TAllocation s,
            TAllocation pre
        where 1=1
            and s.BizTransactionTypeId= p.PreBizTransactionTypeId
            and s.objectheaderid = p.PreObjectHeaderId
            and s.objectid= p.PreObjectid
            and s.ALLOCATIONTYPE = 1   
            and s.AllotedAllocationId = pre.AllocationId 
            and pre.ALLOCATIONTYPE = 0
        )
        select
            sdocumentid,sdocumentdetailid,prelevel,PDocumentId, PDocumentDetailId,Preobjectheaderid predocumentid, Preobjectid predocumentdetailid,
            isnull(premm.documentnumber,preind.indentnumber)       as Predocumentnumber,
            isnull(premm.documentdate,preind.indentdate)           as Predocumentdate   
            , isnull(premm.referencenumber,Preind.referencenumber)       as PredocumentRefnumber,
            isnull(premm.referencedate,preind.referencedate)           as PredocumentRefdate   
              , isnull(premm.partyreferencenumber,'')       as PredocumentPartyRefnumber,
            (premm.partyreferencedate)           as PredocumentPartyRefdate  
,Premm.REMARKS as Remarks
,tmdpo.reasonid as PreReasonId
,Premm.createdbyid as PreCreatedById
,Premm.modifiedbyid as PreModifiedById
,Premm.partybranchid as PrePartyBranchId
,Premm.storeid as PreStoreId
        into  #TEMPPRE      
        from
            cte
            left outer join tmmhead  Premm  on (cte.preobjectheaderid = premm.documentid and cte.PreBizTransactionTypeId = premm.BizTransactionTypeId) 
  left outer join TMMDETAIL tmd on (tmd.DOCUMENTDETAILID =cte.PDocumentDetailId and tmd.DOCUMENTID =cte.PDocumentId )
 left outer join TMMDETAIL tmdpo on (tmdpo.DOCUMENTDETAILID =cte.Preobjectid and tmdpo.DOCUMENTID =cte.Preobjectheaderid  )
            left outer join tindent  Preind on (cte.preobjectheaderid = preind.indentid  and cte.PreBizTransactionTypeId= preind.BizTransactionTypeId)
";

                        // The date and filter markers sit inside this text only, so they are
                        // replaced here, before it runs. The date markers are inside quotes, so
                        // the formatted date strings become SQL string literals directly.
                        Query = Query.Replace(":periodfromdate", PeriodFromDate);
                        Query = Query.Replace(":periodtodate", PeriodToDate);
                        Query = Query.Replace(":replacefilter", FILTER);

                        // This must run before the main select, which joins #temppre. A # temp
                        // table is visible only to the connection that created it, so the select
                        // later goes through the same igeneric instance.
                        igeneric.ExceuteQuery(Query, LoginDTO, null);
                        // Type 2 returns one row per detail line and charges row, with no
                        // aggregation. The joins to #temppre at prelevel 1 and 2 add the immediate
                        // earlier document and the one before it; a line with no allocation chain
                        // gets PreDocumentId -1. Party, party branch, store, from-store,
                        // transaction type and organization unit are inner-joined through the
                        // comma list, so a header missing any of them is excluded.
                        Query = @"select
            a.storeid as StoreId,
            st.storecode as StoreCode,
 st.storename as StoreName,
              a.documentid as DocumentId,
            a.documentnumber as DocumentNumber,
            a.documentdate as DocumentDate,
   a.referencenumber as ReferenceNumber,
            a.referencedate as ReferenceDate,
  a.partyreferencenumber as PartyReferenceNumber,
            a.partyreferencedate as PartyReferenceDate,
            f.PARTYCODE as PartyCode,
            f.PARTYNAME as PartyName,
            d.BIZTRANSACTIONCLASSID as BIZTransactionClassId,
 pst.GSTStateCode as POS,
  pst.stateCode as StateCode,
 srst.GSTStateCode as StorePOS,
  srst.stateCode as StoreStateCode,
a.totalnetvalue as TotalNetValue,
       (c.AVAL )  TaxableValue,
            c.CGSTINPUT as CGSTPercent,
         (c.CGSTVALUE )  CGSTValue,
            c.sgstinput as SGSTPercent,
         (c.SGSTVALUE)  SGSTValue,
          c.IGSTINPUT IGSTPercent,
         (c.IGSTVALUE )  IGSTValue,
         c.CESSGSTINPUT CESSGSTPercent,
         (c.CESSGSTValue )  CESSGSTAmount,

         c.CGSTININPUT CGSTINPercent,
         (c.CGSTINVALUE )  CGSTINAmount,
         c.sgstINinput SGSTINPercent,
         (c.SGSTINVALUE)  SGSTINAmount,
         c.IGSTININPUT IGSTINPercent,
         (c.IGSTINVALUE )  IGSTINAmount,
         c.CESSGSTININPUT CESSGSTINPercent,
         (c.CESSGSTINValue )  CESSGSTINAmount,
         
        (b.BILLVALUEDETAIL ) BillValueDetail,
(b.ItemNetValue ) ItemNetValue,
(b.goodquantity ) GoodQuantity,
(b.rate ) Rate,
(b.ratefc ) RateFC,
b.productdescription as ProductDescription,
item.itemcode as ItemCode,
item.itemname as ItemName,
mt.transactiontypename as TransactionTypeName,
e.organizationunitcode as OUCode,
e.organizationunitname as OUName,
stadd.gstin as StoreGSTINNumber,
pbadd.gstin as PartyGSTINNumber,
d.biztransactiontypecode as BIZTransactionTypeCode,
d.biztransactiontypename as BIZTransactionTypeName,
acc.accountcode as MaterialAccountCode,
acc.accountname as MaterialAccountName,
solvofen.DUTYTARIFFCODE as SOLVOFENCode,
 pb.PARTYBranchCODE as PartyBranchCode,
            pb.PARTYBranchNAME as PartyBranchName,
uom.uomcode as UOMCode,
uom.uomname as UOMName,
 isnull(pre.predocumentid,-1)                                 AS PreDocumentId,
                pre.predocumentdate                                          AS PreDocumentDate,
                pre.predocumentnumber                                        AS PreDocumentNumber,
prepre.remarks as PreRemarks
,prs.reasonname as PreReasonName
,cby.username as PreCreatedByName,
mby.username as PreModifiedByName,
fs.storecode as FromStoreCode,
fs.storename as FromStoreName
,ppb.partybranchname as PrePartyBranchName
,preprestore.storename as PrePreStoreName
,preprestore.storecode as PrePreStoreCode

       from
            tmmhead a
            left outer join tmmdetail b on (a.DOCUMENTID = b.DOCUMENTID)
 LEFT OUTER JOIN #temppre pre
ON              (
                                pre.sdocumentid = b.documentid
                AND             pre.sdocumentdetailid = b.documentdetailid
                AND             pre.prelevel=1)
 LEFT OUTER JOIN #temppre prepre
ON              (
                                prepre.sdocumentid = b.documentid
                AND             prepre.sdocumentdetailid = b.documentdetailid
                AND             prepre.prelevel=2)
left outer join mreason  prs on (prepre.PreReasonId=prs.ReasonId)
left outer join muser cby on (cby.userid=pre.precreatedbyid)
left outer join muser mby on (mby.userid=pre.premodifiedbyid)
left outer join mpartybranch ppb on (ppb.PARTYBRANCHID=pre.prePARTYBRANCHID)
left outer join mstore preprestore on (prepre.PreStoreId=preprestore.storeid)

left outer join mitem item on (item.itemid=b.itemid)
left outer join mdutytariff solvofen on (item.GSTTARIFFID=solvofen.dutytariffid)
left outer join maccount acc on (item.MATERIALACCOUNTID=acc.accountid)
left outer join muom  uom  on (uom.uomid=b.transactionuomid)
            left outer join TMMCHARGESPIVOT c on (b.DOCUMENTDETAILID = c.DOCUMENTDETAILID)
, MPARTY f,mpartybranch pb
left outer join maddress pbadd on (pbadd.objectid=pb.partybranchid and pbadd.objecttypeid=-1899999839)
left outer join mstate pst on (pst.stateid=pbadd.stateid)
,mstore st
left outer join maddress stadd on (stadd.objectid=st.storeid and stadd.objecttypeid=-1899997963)
left outer join mstate srst on (srst.stateid=stadd.stateid)
,
    MBIZTRANSACTIONTYPE d,
            MORGANIZATIONUNIT e,mtransactiontype mt,mstore fs
        where 1=1
          --  a.DOCUMENTID = b.DOCUMENTID
--        and b.DOCUMENTDETAILID = c.DOCUMENTDETAILID
and a.PARTYBRANCHID =pb.PARTYBRANCHID 
            and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
and a.taxtransactiontypeid=mt.transactiontypeid
            and  a.partyid = f.partyid
and a.fromstoreid=fs.storeid
and a.storeid=st.storeid
            and a.OUID = e.ouid 
";

                    }
                    else if (Type == 3)
                    {

                        // Type 3 follows the same shape as Type 1, but grouping is by store and
                        // transaction class id instead of organization unit. The same
                        // positive/negative CASE sums apply.
                        Query = @"select
             a.storeid as StoreId,
 st.storecode as StoreCode,
st.storename as StoreName,
     d.BIZTRANSACTIONCLASSID as BIZTransactionClassId,
sum(c.AVAL )  TaxableValue,

sum(c.CGSTVALUE )  CGSTValue,

sum(c.SGSTVALUE)  SGSTValue,
sum(c.IGSTVALUE )  IGSTValue,
sum(c.CESSGSTValue )  CESSGSTAmount,
 sum(c.CGSTINVALUE )  CGSTINAmount,
         sum(c.SGSTINVALUE)  SGSTINAmount,
         sum(c.IGSTINVALUE )  IGSTINAmount,
         sum(c.CESSGSTINValue )  CESSGSTINAmount,
sum(b.BILLVALUEDETAIL ) BillValueDetail,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999904  then b.BILLVALUEDETAIL 
          when  d.BIZTRANSACTIONCLASSID=-1799999903 then  b.BILLVALUEDETAIL *-1 else 0 end) as SalesNetValue,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999904  then c.CGSTVALUE 
          when  d.BIZTRANSACTIONCLASSID=-1799999903 then  c.CGSTVALUE *-1 else 0 end) as SalesCGSTValue,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999904  then c.SGSTVALUE 
          when  d.BIZTRANSACTIONCLASSID=-1799999903 then  c.SGSTVALUE *-1 else 0 end) as SalesSGSTValue,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999904  then c.IGSTVALUE 
          when  d.BIZTRANSACTIONCLASSID=-1799999903 then  c.IGSTVALUE *-1 else 0 end) as SalesIGSTValue,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999904  then c.AVAL 
          else 0 end) as SalesTaxableValue,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999903  then c.AVAL 
          else 0 end) as SalesReturnTaxableValue
from
tmmhead a,
tmmdetail b,
TMMCHARGESPIVOT c,
MBIZTRANSACTIONTYPE d,
MORGANIZATIONUNIT e
,mstore st
where
a.DOCUMENTID = b.DOCUMENTID
and a.storeid=st.storeid
and b.DOCUMENTDETAILID = c.DOCUMENTDETAILID
and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
and a.OUID = e.ouid 
";
                    }
                    else if (Type == 4)
                    {

                        // Type 4 aggregates per document and its descriptive columns. For class id
                        // -1799999903 every amount and TotalNetValue is negated, so mixed classes
                        // net against each other once summed. Tax percentages use MAX, so a
                        // document with several rates for one tax reports only the highest.
                        // Allocation, currency and the allocation's employee are inner joins, so
                        // documents lacking any of them are dropped.
                        Query = @"select
            a.storeid as StoreId,
            st.storecode as StoreCode,
 st.storename as StoreName,
              a.documentid as DocumentId,
            a.documentnumber as DocumentNumber,
 a.documentnumber as LedgerNumber,
            a.documentdate as DocumentDate,
   a.referencenumber as ReferenceNumber,
            a.referencedate as ReferenceDate,
  a.partyreferencenumber as PartyReferenceNumber,
            a.partyreferencedate as PartyReferenceDate,
            f.PARTYCODE as PartyCode,
            f.PARTYNAME as PartyName,
            d.BIZTRANSACTIONCLASSID as BIZTransactionClassId,
 pst.GSTStateCode as POS,
  pst.stateCode as StateCode,
 pst.statename as PBStateName,
 srst.GSTStateCode as StorePOS,
  srst.stateCode as StoreStateCode,
 srst.statename as StStateName,
case when d.BIZTRANSACTIONCLASSID=-1799999903 then -(a.totalnetvalue) else a.totalnetvalue end  as TotalNetValue,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999903 then  -(c.AVAL ) else  c.AVAL end) TaxableValue,
 max(c.CGSTINPUT ) as CGSTPercent,
sum(case when d.BIZTRANSACTIONCLASSID=-1799999903 then  - (c.CGSTVALUE ) else (c.CGSTVALUE ) end) CGSTValue,
 max(c.sgstinput)   as SGSTPercent,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999903 then  -(c.SGSTVALUE)  else c.SGSTVALUE end )SGSTValue,
max ( c.IGSTINPUT ) IGSTPercent,
sum(case when d.BIZTRANSACTIONCLASSID=-1799999903 then  -(c.IGSTVALUE ) else c.IGSTVALUE end )IGSTValue,
max(c.CESSGSTINPUT)   CESSGSTPercent,
sum(case when d.BIZTRANSACTIONCLASSID=-1799999903 then -(c.CESSGSTValue ) else c.CESSGSTValue end) CESSGSTAmount,

max(  c.CGSTININPUT) CGSTINPercent,
sum(case when d.BIZTRANSACTIONCLASSID=-1799999903 then  -(c.CGSTINVALUE ) else c.CGSTINVALUE end) CGSTINAmount,
         max(c.sgstINinput) SGSTINPercent,
sum(case when d.BIZTRANSACTIONCLASSID=-1799999903 then -(c.SGSTINVALUE) else c.SGSTINVALUE end)   SGSTINAmount,
      max(   c.IGSTININPUT) IGSTINPercent,
sum (case when d.BIZTRANSACTIONCLASSID=-1799999903 then  -(c.IGSTINVALUE ) else c.IGSTINVALUE end) IGSTINAmount,
        max( c.CESSGSTININPUT) CESSGSTINPercent,
sum(case when d.BIZTRANSACTIONCLASSID=-1799999903 then  -(c.CESSGSTINValue ) else c.CESSGSTINValue end) CESSGSTINAmount,
         
 sum(case when d.BIZTRANSACTIONCLASSID=-1799999903 then -(b.BILLVALUEDETAIL ) else b.BILLVALUEDETAIL end) BillValueDetail,

mt.transactiontypename as TransactionTypeName,
e.organizationunitcode as OUCode,
e.organizationunitname as OUName,
stadd.gstin as StoreGSTINNumber,
pbadd.gstin as PartyGSTINNumber,
d.biztransactiontypecode as BIZTransactionTypeCode,
d.biztransactiontypename as BIZTransactionTypeName,
acc.accountcode as MaterialAccountCode,
acc.accountname as MaterialAccountName,
solvofen.DUTYTARIFFCODE as SOLVOFENCode,
 pb.PARTYBranchCODE as PartyBranchCode,
            pb.PARTYBranchNAME as PartyBranchName,
uom.uomcode as UOMCode,
uom.uomname as UOMName,
 
allocation.allocationname as AllocationName,
allocation.allocationshortname as AllocationShortName,
allocation.description as AllocationDescription,
allocation.fromdate as FromDate,
mc.currencycode as CurrencyCode,
mc.currencyname as CurrencyName,
vbdetail.v1code as V1Code,
vbdetail.v2code as V2Code,
vbdetail.V3Code as V3Code,
vbdetail.v1name as V1Name,
vbdetail.v2name as V2Name,
vbdetail.V3Name as V3Name,
emp.employeename as AllocationInchargeName,
emp.employeecode as AllocationInchargeCode,
emp.PRIMARYEMAILID as AllocationInchargePrimaryMail,
emp.PRIMARYMOBILE as AllocationInchargeMobile,
pbadd.addressline1+''+pbadd.addressline2+''+pbadd.addressline3  as PBAddress,
stadd.addressline1+''+stadd.addressline2+''+stadd.addressline3  as StAddress


       from
            tmmhead a
            left outer join tmmdetail b on (a.DOCUMENTID = b.DOCUMENTID)

LEFT OUTER JOIN tbizdimension tbz
                            ON(tbz.objectheadertypeid = -1899997952
                                 AND tbz.objecttypeid =-1899997854
                                 AND b.documentdetailid = tbz.objectid
                                 AND b.documentid = tbz.objectheaderid)
 LEFT OUTER JOIN mbizdimensionvalueset bvs
                            ON(
               tbz.bizdimensionvaluesetid = bvs.bizdimensionvaluesetid)
               LEFT OUTER JOIN vbizdimensionvaluesetdetail vbdetail
                            ON(
               vbdetail.bizdimensionvaluesetid = bvs.bizdimensionvaluesetid)
left outer join mitem item on (item.itemid=b.itemid)
left outer join mdutytariff solvofen on (item.GSTTARIFFID=solvofen.dutytariffid)
left outer join maccount acc on (item.MATERIALACCOUNTID=acc.accountid)
left outer join muom  uom  on (uom.uomid=b.transactionuomid)
            left outer join TMMCHARGESPIVOT c on (b.DOCUMENTDETAILID = c.DOCUMENTDETAILID)
, MPARTY f,mpartybranch pb
left outer join maddress pbadd on (pbadd.objectid=pb.partybranchid and pbadd.objecttypeid=-1899999839)
left outer join mstate pst on (pst.stateid=pbadd.stateid)
,mstore st
left outer join maddress stadd on (stadd.objectid=st.storeid and stadd.objecttypeid=-1899997963)
left outer join mstate srst on (srst.stateid=stadd.stateid)
,
    MBIZTRANSACTIONTYPE d,
            MORGANIZATIONUNIT e,mtransactiontype mt,mallocation allocation,mcurrency mc,memployee emp
        where 1=1
          --  a.DOCUMENTID = b.DOCUMENTID
--        and b.DOCUMENTDETAILID = c.DOCUMENTDETAILID
and a.PARTYBRANCHID =pb.PARTYBRANCHID 
and a.allocationid=allocation.allocationid
and a.currencyid=mc.currencyid
            and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
and a.taxtransactiontypeid=mt.transactiontypeid
            and  a.partyid = f.partyid
and a.storeid=st.storeid
and allocation.INCHARGEEMPLOYEEID=emp.employeeid
            and a.OUID = e.ouid 
";
                    }



                }
                else
                {
                    // Count queries mirror the report FROM/WHERE so that the same criteria apply.
                    // Types 2 and 4 count joined header, detail and charges rows directly, so a
                    // document with three charged lines adds 3.
                    if (Type == 0)
                    {
                        // Opens a subquery left unclosed; the GROUP BY and " ) a" appended in the
                        // count branch below complete it. The count is then the number of groups,
                        // not the number of lines.
                        Query = @"select
        count(a.DOCUMENTID ) as DocumentId
         from
         (
         select a.DOCUMENTID as DOCUMENTID
         from
            tmmhead a,
            tmmdetail b,
            TMMCHARGESPIVOT c,
            MBIZTRANSACTIONTYPE d,
            MORGANIZATIONUNIT e
        where
            a.DOCUMENTID = b.DOCUMENTID
            and b.DOCUMENTDETAILID = c.DOCUMENTDETAILID
            and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
            and a.OUID = e.ouid 
";
                    }
                    else if (Type == 1)
                    {
                        // Counts the organization-unit and class groups produced by the inner
                        // query. The summed columns inside it do not affect the count.
                        Query = @"select
           count(a.OUName) as OUName
           from
           (
      select
e.ORGANIZATIONUNITname as OUName,
sum(c.AVAL )  TaxableValue,

sum(c.CGSTVALUE )  CGSTValue,

sum(c.SGSTVALUE)  SGSTValue,
sum(b.BILLVALUEDETAIL ) BillValueDetail

from
tmmhead a,
tmmdetail b,
TMMCHARGESPIVOT c,
MBIZTRANSACTIONTYPE d,
MORGANIZATIONUNIT e
where
a.DOCUMENTID = b.DOCUMENTID
and b.DOCUMENTDETAILID = c.DOCUMENTDETAILID
and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
and a.OUID = e.ouid  
";
                    }
                    else if (Type == 2)
                    {
                        // Counts raw joined rows for Type 2. It has no subquery and receives
                        // nothing from the count-branch GROUP BY step.
                        Query = @"select
        count(a.DOCUMENTID ) as DocumentId
         from
            tmmhead a,
            tmmdetail b,
            TMMCHARGESPIVOT c,
            MBIZTRANSACTIONTYPE d,
            MORGANIZATIONUNIT e
        where
            a.DOCUMENTID = b.DOCUMENTID
            and b.DOCUMENTDETAILID = c.DOCUMENTDETAILID
            and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
            and a.OUID = e.ouid 
";
                    }
                    else if (Type == 3)
                    {
                        // Counts store and class groups through an inner query, closed later by
                        // the Type 3 count suffix.
                        Query = @"select
           count(a.StoreId) as StoreId
           from
           (
      select
a.storeid as StoreId,
sum(c.AVAL )  TaxableValue,

sum(c.CGSTVALUE )  CGSTValue,

sum(c.SGSTVALUE)  SGSTValue,
sum(b.BILLVALUEDETAIL ) BillValueDetail

from
tmmhead a,
tmmdetail b,
TMMCHARGESPIVOT c,
MBIZTRANSACTIONTYPE d,
MORGANIZATIONUNIT e
where
a.DOCUMENTID = b.DOCUMENTID
and b.DOCUMENTDETAILID = c.DOCUMENTDETAILID
and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
and a.OUID = e.ouid  
";
                    }
                    else if (Type == 4)
                    {
                        // Same raw-row count as Type 2; nothing is appended for Type 4 in the
                        // count branch.
                        Query = @"select
        count(a.DOCUMENTID ) as DocumentId
         from
            tmmhead a,
            tmmdetail b,
            TMMCHARGESPIVOT c,
            MBIZTRANSACTIONTYPE d,
            MORGANIZATIONUNIT e
        where
            a.DOCUMENTID = b.DOCUMENTID
            and b.DOCUMENTDETAILID = c.DOCUMENTDETAILID
            and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
            and a.OUID = e.ouid 
";
                    }
                }

                // Applied first with the request's criteria and then with the user's own criteria.
                // GROUP BY and ORDER BY are appended only after both calls, so whatever these
                // calls add to Query comes before them.
                Query = ApplyOUWiseGSTReport(Query, CriteriaDTO, LoginDTO);
                Query = ApplyOUWiseGSTReport(Query, LoginDTO.UserCriteriaDTO, LoginDTO);

                // Each Type's GROUP BY lists every non-aggregated column of its SELECT. Adding a
                // plain column to a SELECT above needs the same column here, or the SQL will not
                // run.
                if (Iscount == false)
                {
                    if (Type == 0)
                    {
                        // Grouping includes each tax rate column, which is why amounts split per
                        // rate combination within a document.
                        Query += @"group by e.ORGANIZATIONUNITNAME,a.documentid,a.documentdate,a.DOCUMENTNUMBER,d.BIZTRANSACTIONCLASSID,f.PARTYCODE ,f.PARTYNAME ,c.CGSTINPUT,c.SGSTINPUT,c.IGSTINPUT,c.CESSGSTINPUT,c.CGSTININPUT,c.sgstINinput,c.IGSTININPUT,c.CESSGSTININPUT,a.ouid 
";
                        Query += @"order by e.ORGANIZATIONUNITNAME,a.documentdate,a.DOCUMENTNUMBER 
";
                    }
                    else if (Type == 1)
                    {
                        // One row per organization unit and transaction class id, ordered by unit
                        // name.
                        Query += @"group by e.ORGANIZATIONUNITNAME,d.BIZTRANSACTIONCLASSID,a.ouid 
";
                        Query += @"order by e.ORGANIZATIONUNITNAME 
";
                    }
                    else if (Type == 2)
                    {
                        // Type 2 has no aggregates, so it only needs ordering: store code, then
                        // date, then document number.
                        Query += @"order by st.storecode,a.documentdate,a.DOCUMENTNUMBER 
";
                    }
                    else if (Type == 3)

                    {
                        // One row per store and transaction class id, ordered by store code.
                        Query += @"group by a.storeid,st.storecode,st.storename,d.BIZTRANSACTIONCLASSID 
";
                        Query += @"order by st.storecode 
";
                    }
                    else if (Type == 4)
                    {
                        // Every descriptive column of the Type 4 SELECT appears here, including
                        // the three address lines used in the concatenated addresses. Only the
                        // amounts are summed and the percentages maxed.
                        Query += @"group by a.storeid,st.storecode, st.storename, a.documentid,a.documentnumber,a.documentdate,
 a.referencenumber,a.referencedate,a.partyreferencenumber,a.partyreferencedate,f.PARTYCODE, f.PARTYNAME,
d.BIZTRANSACTIONCLASSID, pst.GSTStateCode ,pst.stateCode,pst.statename,srst.GSTStateCode,srst.stateCode,srst.statename,a.totalnetvalue,mt.transactiontypename,
e.organizationunitcode,e.organizationunitname,stadd.gstin,pbadd.gstin,d.biztransactiontypecode,d.biztransactiontypename,acc.accountcode,acc.accountname,solvofen.DUTYTARIFFCODE,pb.PARTYBranchCODE,
pb.PARTYBranchNAME,uom.uomcode,uom.uomname,allocation.allocationname,allocation.allocationshortname,allocation.description,
allocation.fromdate,mc.currencycode,mc.currencyname,vbdetail.v1code ,vbdetail.v2code,vbdetail.V3Code,vbdetail.v1name,vbdetail.v2name ,vbdetail.V3Name,
emp.employeename,emp.employeecode,emp.PRIMARYEMAILID,emp.PRIMARYMOBILE,pbadd.addressline3,pbadd.addressline2,pbadd.addressline1,
stadd.addressline2,stadd.addressline3,stadd.addressline1
";
                        // Ordering by class id first keeps documents of the same class together,
                        // then orders them by date and number.
                        Query += @"order by d.BIZTRANSACTIONCLASSID,a.documentdate,a.documentnumber
";
                    }
                }
                else
                {
                    // Only the grouped count queries for Types 0, 1 and 3 opened a subquery, so only
                    // they need the GROUP BY plus the closing alias. The other Types count rows
                    // directly.
                    if (Type == 0)
                    {
                        Query += @"group by e.ORGANIZATIONUNITNAME,a.documentid,a.documentdate,a.DOCUMENTNUMBER,d.BIZTRANSACTIONCLASSID,c.CGSTINPUT,c.SGSTINPUT,c.IGSTINPUT,c.CESSGSTINPUT,c.CGSTININPUT,c.sgstINinput,c.IGSTININPUT,c.CESSGSTININPUT,a.ouid 
";
                        // Closes the subquery opened in the Type 0 count text; the alias "a" is
                        // what the outer count(a.DOCUMENTID) refers to.
                        Query += @" ) a
";
                    }
                    if (Type == 1)
                    {
                        Query += @"group by e.ORGANIZATIONUNITNAME,d.BIZTRANSACTIONCLASSID,a.ouid
";
                        Query += @" ) a
";
                    }
                    if (Type == 3)
                    {
                        Query += @"group by a.StoreId,d.BIZTRANSACTIONCLASSID
";
                        Query += @" ) a
";
                    }
                }
                // The names and values arrays pair up by position, so "ouid" goes with Ouid. Both
                // arrays must keep the same length and order.
                string[] strArray = new string[] { "periodfromdate", "periodtodate", "ouid"
                 };
                object[] objectArray = new object[] { PeriodFromDate, PeriodToDate, Ouid
                 };
                // Runs for every Type and both modes, after all text is appended, so any matching
                // name anywhere in the final query is covered.
                Query = commonFunctionDAL.ChangedByNamedParam(Query, strArray, objectArray);
                if (Iscount == false)
                {
                    // Paged by FirstNumber and MaxResult, and run on the same session that may
                    // already hold #temppre for Type 2.
                    List<OUWiseGSTReportDTO> OUGSTReport = igeneric.ExceuteSelectQuerySameSession<OUWiseGSTReportDTO>(Query, LoginDTO, FirstNumber, MaxResult, null);
                    // Commit happens only after the rows are read.
                    igeneric.Commit();
                    return OUGSTReport;
                }
                else
                {
                    // The count is returned in the same list type as the report, as one otherwise
                    // empty DTO carrying NumberOfRecords.
                    List<OUWiseGSTReportDTO> OUGSTReport1 = new List<OUWiseGSTReportDTO>();
                    OUWiseGSTReportDTO oUWiseGSTReportDTO = new OUWiseGSTReportDTO();
                    // The count query's single value becomes NumberOfRecords. For example, three
                    // groups from the Type 1 subquery give NumberOfRecords 3.
                    int OUCount = igeneric.TotalCountSql(Query, LoginDTO, true);
                    oUWiseGSTReportDTO.NumberOfRecords = OUCount;
                    OUGSTReport1.Add(oUWiseGSTReportDTO);
                    igeneric.Commit();
                    return OUGSTReport1;
                }

            }
            catch (Exception ex)
            {
                // Any failure after the session is created rolls it back. Failures during criteria
                // parsing happen while igeneric is still null and skip this step.
                if (igeneric != null)
                {
                    igeneric.Rollback();
                }
                // The exception is rethrown after the rollback, so callers see the failure.
                throw ex;
            }
            finally
            {
                // Drops both references on every exit path, including after a return or a rethrow.
                commonFunctionDAL = null;
                igeneric = null;

            }
        }

        /// <summary>
        /// Keeps only comma-separated parts that parse as a 64-bit integer and rewrites each one in
        /// invariant form. For example, " 12, abc,-5 ,+007" becomes "12,-5,7". Parts that are
        /// empty, non-numeric or outside the long range are dropped, and an input with no valid
        /// part yields "".
        /// </summary>
        private static string ToNumericIdList(string value)
        {
            // Null or empty input is returned unchanged, not turned into "".
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            List<string> ids = new List<string>();
            foreach (string part in value.Split(','))
            {
                long id;
                // Invariant culture keeps parsing independent of the server's locale.
                // NumberStyles.Integer accepts a leading sign and surrounding white space, so "-5"
                // parses while "1,000" is split at its comma into "1" and "000".
                if (long.TryParse(part.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    ids.Add(id.ToString(CultureInfo.InvariantCulture));
                }
            }
            // The parts are joined with commas and no spaces, in their original order. Duplicates
            // are kept.
            return string.Join(",", ids);
        }
    }
}

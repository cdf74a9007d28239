/*
 * Builds raw SQL for an item-level duty and tax register, runs it through the generic frame DAL,
 * and returns report DTOs. The criteria are scanned first for two switches. Count then chooses a
 * row template and a totals template. Both pass through ApplyCenvatRegister with the request and
 * user criteria, and Type extends them with a transaction-type join, grouping, a HAVING filter and
 * ordering. After :type is substituted, list mode runs one page of rows and wraps the per-line
 * totals in an outer aggregate, copying its single row onto every page row. Count mode returns one
 * DTO holding NumberOfRecords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.CustomCode.DutyTax;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

using TalraVia.DTO.MMHead;

using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace TalraVia.CustomCode.DutyTax
{
    /// <summary>
    /// This class is used to provide duty tax related reports 
    /// </summary>
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        /// <summary>
        /// This method is used to get Duty Item Level and Document Level Details
        /// </summary>
        public List<DutyDocumentItemLevelReportDTO> GetDutyItemDocumentLevel(int Type, int FirstNumber,
            int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            // Both helpers are created per call and cleared in finally, so no state is shared
            // between calls.
            IGenericFrameDAL objGenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            // Only ChangedByNamedParam is called on this helper, once for each of the two SQL
            // strings, after all their fragments have been appended.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL objCommonFunctionDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();

            // Everything that can fail, from reading the criteria lists to running the SQL, sits
            // inside this try, so every exception passes through the catch and the finally below.
            try
            {

                // Count2 becomes 1 when the caller filters by any transaction id, type, class or
                // subclass. In that case the "<> -1" guard on the transaction type is not added,
                // and the caller's own filter decides which documents qualify. The field names are
                // compared in lower case, so the criterion's casing does not matter.
                int Count2 = 0;
                // Only the first section of the criteria is inspected, so the criteria must have
                // at least one section. An empty SectionCriteriaList throws here, and so does a
                // null FieldName.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // Only FieldName is tested here and the criterion's value is never read for
                    // these four names, so a transaction filter with any value, even an empty one,
                    // still suppresses the <> -1 guard.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionid")
                    {
                        // Setting the flag does not end the loop; later entries are still checked
                        // but can only set it to 1 again, so the order of the criteria does not
                        // matter.
                        Count2 = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactiontypeid")
                    {
                        Count2 = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionclassid")
                    {
                        Count2 = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "biztransactionsubclassid")
                    {
                        Count2 = 1;
                    }
                }

                // Count6 holds the parsed value of the last "havingcondition" criterion.
                // Convert.ToInt32 throws on text that is not a number, and that exception is
                // rethrown from the catch below. A null FieldValue gives 0, which leaves the
                // default HAVING filter in place.
                int Count6 = 0;
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    // When several entries carry this name, each one overwrites Count6 in turn;
                    // for example a value of 5 followed by a value of 0 leaves 0, which turns the
                    // default HAVING filter back on.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "havingcondition")
                    {
                        Count6 = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue);
                    }
                }


                // Both strings are replaced in each branch below, so these initial values are
                // never executed.
                string Query;
                string TotalQuery;
                Query = " ";
                TotalQuery = "";

                // Count mode builds plain COUNT(*) queries that match each detail only to its own
                // view rows. Document-level charge rows (-1) are left out, and no HAVING filter
                // applies unless one is appended below.
                if (!Count)
                {
                    // Detail rows are matched both to the charges of their own line and to
                    // document-level charges, whose view rows have DOCUMENTDETAILID -1.
                    // Document-level amounts are therefore added into the sums of every item row
                    // of that document. The "pre" and "prepre" joins bring in the source document
                    // one and two allocation steps back, and stay null when no allocation exists.
                    Query = @"Select 
            head.DOCUMENTID as DocumentId,
            head.DocumentDate as DocumentDate,
            head.DocumentNumber as DocumentNumber,
            head.PARTYREFERENCEDATE as PartyReferenceDate,
            head.PARTYREFERENCENUMBER as PartyReferenceNumber,
            head.ReferenceNumber as ReferenceNumber,
            head.ReferenceDate as ReferenceDate,
           head.DutyPaidBillNumber as DutyPaidBillNumber,
           head.DutyPaidBillDate as DutyPaidBillDate,
            head.LRNUMBER as LRNumber,
            case :type
                  when 0 then head.DutyTransactionTypeId
                  when 1 then head.TaxTransactionTypeId
            end as TransactionTypeId,
            transactiontype.TransactionTypeCode as TransactionTypeCode,
            transactiontype.TransactionTypeName as TransactionTypeName,
            transactiontype.VATCATEGORY as VATCategory,
            transactiontype.VATSECTION as VATSection,
            head.PartyId as PartyId,
            party.PartyCode as PartyCode,
            party.PartyName as PartyName,
            port.PORTCODE as PortCode,
            item.VATCOMMODITYID as VATCommodityId,
            currency.CurrencyCode as CurrencyCode,
            uom.uomcode as UOMCode,
            gcm.GCMCODE as VATCommodityCode,
            branch .PARTYBRANCHCODE as PartyBranchCode,
            branch .PARTYBRANCHNAME as PartyBranchName,
            address.gstin as GSTINNumber,
            address.VATTINNUMBER as VATTINNumber,
            address.VATCSTNUMBER as VATCSTNumber,
            address.ADDRESSLINE1 as AddressLine1,
            address.ADDRESSLINE2 as AddressLine2,
            address.ADDRESSLINE3 as AddressLine3,
            address.ADDRESSLINE1 +''+ address.ADDRESSLINE2  +' '+address.ADDRESSLINE3  as Address,
            head.billvalue as TotalNetValue,
            biztype.BIZTRANSACTIONCLASSID as BIZTransactionClassId,
            class.BIZTRANSACTIONCLASSCODE as BIZTransactionClassCode,
            head.TotalItemBasicValue as TotalItemBasicValue,
            head.TotalQuantity as TotalQuantity,
             item.Itemid as ItemId,
            item.ItemCode as ItemCode,
            item.ItemName as ItemName,
            detail.REQUIREDDELIVERYDATE as RequiredDeliveryDate,
            detail.TRANSACTIONACTUALQUANTITY as TransactionActualQuantity,
            detail.billvaluedetail as BillValueDetail,
            address.EXCISEREGISTERNUMBER as ExciseRegisterNumber,
            dutytariff.DutyTariffCode as DutyTariffCode,
           solvofen.DutyTariffCode as SOLVOFENCode,
           st.statecode as StateCode,
           st.GSTSTATECODE as POS,
            pre.DocumentId as PreDocumentId,
            pre.DocumentNumber as PreDocumentNumber,
            pre.DocumentDate as PreDocumentDate,
            prepre.DocumentNumber as PrePreDocumentNumber,
            prepre.DocumentDate as PrePreDocumentDate,
              MAX(dutytaxview.PreDutyInput) as PreDutyInput,
              MAX(dutytaxview.DutyBEDInput) as DutyBEDInput,
              MAX(dutytaxview.DutyAEDInput) as DutyAEDInput,
              MAX(dutytaxview.DutySEDInput) as DutySEDInput,
              MAX(dutytaxview.DutyCESSInput) as DutyCESSInput,
              MAX(dutytaxview.DutyHEDInput) as DutyHEDInput,
              MAX(dutytaxview.DutySERTaxInput) as DutySERTaxInput,
              MAX(dutytaxview.TaxSTInput) as TaxSTInput,
              MAX(dutytaxview.TaxSCInput) as TaxSCInput,
              MAX(dutytaxview.TaxASCInput) as TaxASCInput,
              SUM(dutytaxview.PreDutyAmount) as PreDutyAmount,
              SUM(dutytaxview.DutyCalculatedOn) as DutyCalculatedOn,
              SUM(dutytaxview.DutyBEDAmount) as DutyBEDAmount,
              SUM(dutytaxview.DutyAEDAmount) as DutyAEDAmount,
              SUM(dutytaxview.DutySEDAmount) as DutySEDAmount,
              SUM(dutytaxview.DutyCESSAmount) as DutyCESSAmount,
              SUM(dutytaxview.DutyHEDAmount) as DutyHEDAmount,
              SUM(dutytaxview.DutySERTaxAmount) as DutySERTaxAmount,
              SUM(dutytaxview.PreTaxAmount) as PreTaxAmount,
              SUM(dutytaxview.TaxCalculatedOn) as TaxCalculatedOn,
              SUM(dutytaxview.TaxSTAmount) as TaxSTAmount,
              SUM(dutytaxview.TaxSCAmount) as TaxSCAmount,
              SUM(dutytaxview.TaxASCAmount) as TaxASCAmount,
              SUM(dutytaxview.OthersAmount) as OthersAmount,
            --GST NATURE
            MAX(dutytaxview.CGSTINPUT) as CGSTInput,
              MAX(dutytaxview.SGSTINPUT) as SGSTInput,
              MAX(dutytaxview.IGSTINPUT) as IGSTInput,
              MAX(dutytaxview.CESSGSTINPUT) as CESSGSTInput,
              MAX(dutytaxview.CGSTININPUT) as CGSTINInput,
              MAX(dutytaxview.SGSTININPUT) as SGSTINInput,
              MAX(dutytaxview.IGSTININPUT) as IGSTINInput,
              MAX(dutytaxview.CESSGSTININPUT) as CESSGSTINInput,

               SUM(dutytaxview.TAXABLEVALUE) as TaxableValue,
              SUM(dutytaxview.CGSTAMOUNT) as CGSTAmount,
              SUM(dutytaxview.SGSTAMOUNT) as SGSTAmount,
              SUM(dutytaxview.IGSTAMOUNT) as IGSTAmount,
              SUM(dutytaxview.CESSGSTAMOUNT) as CESSGSTAmount,
              SUM(dutytaxview.CGSTINAMOUNT) as CGSTINAmount,
              SUM(dutytaxview.SGSTINAMOUNT) as SGSTINAmount,
              SUM(dutytaxview.IGSTINAMOUNT) as IGSTINAmount,
              SUM(dutytaxview.CESSGSTINAMOUNT) as CESSGSTINAmount
           from  
             TMMHEAD head  
             LEFT OUTER JOIN TMMDetail detail on (head.DOCUMENTID=detail.DOCUMENTID) 
             LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,
                  mmhead.DOCUMENTNUMBER as DocumentNumber,
                  mmhead.ReferenceNumber as DocumentReferenceNumber,
                  mmhead.ReferenceDate as DocumentReferenceDate,
                  allocation.ObjectId as DocumentDetailId,
                  allocation1.ObjectHeaderId as ObjectHeaderId,
                  allocation1.ObjectId as ObjectId
                  from 
                  TMMHead mmhead,TAllocation allocation,TAllocation allocation1
                  where 1=1 
                  and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                  and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                  and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                  and allocation1.ObjectHeaderTypeId = -1899997952 
                  and allocation1.ObjectTypeId = -1899997854 
                  and allocation1.ALLOCATIONTYPE = 1 
                  and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = detail.DOCUMENTID and pre.OBJECTID = detail.DOCUMENTDETAILID)

                      LEFT OUTER JOIN (Select 
                      mmhead.DOCUMENTID as DocumentId, 
                      mmhead.DOCUMENTDATE as DocumentDate,
                      mmhead.DOCUMENTNUMBER as DocumentNumber,
                      mmhead.ReferenceNumber as DocumentReferenceNumber,
                      mmhead.ReferenceDate as DocumentReferenceDate,
                      allocation.ObjectId as DocumentDetailId,
                      allocation1.ObjectHeaderId as ObjectHeaderId,
                      allocation1.ObjectId as ObjectId
                   from TMMHead mmhead,TAllocation allocation,TAllocation allocation1 
                   where 1=1 
                      and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                      and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                      and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                      and allocation1.ObjectHeaderTypeId = -1899997952 
                      and allocation1.ObjectTypeId = -1899997854 
                      and allocation1.ALLOCATIONTYPE = 1 
                      and allocation.ALLOCATIONTYPE = 0 ) prepre ON ( prepre.ObjectHeaderId = pre.DocumentId and prepre.OBJECTID = pre.DocumentDetailId),
           MITEM item,MADDRESS address,MDUTYTARIFF dutytariff,MPORT port, 
           MPARTYBRANCH branch,MGCM gcm,muom uom,MCURRENCY currency, 
           VDUTYTAXALL dutytaxview,MPARTY party,MTRANSACTIONTYPE transactiontype, 
           MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class,mdutytariff solvofen,mstate st 

           where 1=1 
             and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
             and head.DocumentId=detail.DocumentId
             and biztype.BIZTRANSACTIONCLASSID =class.BIZTRANSACTIONCLASSID
             and head.DOCUMENTID=dutytaxview.DOCUMENTID
            --changed to take from documentlevel charges also 
             and (detail.DOCUMENTDETAILID =dutytaxview.DOCUMENTDETAILID or dutytaxview.DOCUMENTDETAILID=-1) 
             and head.PARTYID=party.PARTYID
             and head.PARTYBRANCHID=branch.PARTYBRANCHID
             and head.currencyid=currency.currencyid
             and branch.DEFAULTADDRESSID=address.ADDRESSID
             and address.stateid=st.stateid
             and item.VATCOMMODITYID =gcm .gcmid
             and head.DOCUMENTID=detail.DOCUMENTID

             and head.voucherid<>-1
             and head.TOPORTID =port.PORTID 
             and detail.ITEMID=item.ITEMID 
             and item.GSTTARIFFID=solvofen.dutyTARIFFID 
             and item.STOCKUOMID=uom.uomid 
             and item.DUTYTARIFFID=dutytariff.DUTYTARIFFID
";

                    // The totals query repeats the row query's joins but leaves out the solvofen and
                    // state tables. Items or addresses lacking those links can therefore count in
                    // the totals without appearing as rows. It is grouped per detail line, so a
                    // line's bill value counts once, and the document's bill and basic values only
                    // on its first line; the select added below folds the lines into one row.
                    TotalQuery = @"Select 
           case when row_number() over (partition by head.DOCUMENTID order by detail.DOCUMENTDETAILID) = 1 then max(head.billvalue) else 0 end as TotalDocumentValue,
            max(detail.billvaluedetail) as TotalNetValue,
            case when row_number() over (partition by head.DOCUMENTID order by detail.DOCUMENTDETAILID) = 1 then max(head.TotalItemBasicValue) else 0 end as TotalItemBasicValue,
              MAX(dutytaxview.PreDutyInput) as PreDutyInput,
              MAX(dutytaxview.DutyBEDInput) as DutyBEDInput,
              MAX(dutytaxview.DutyAEDInput) as DutyAEDInput,
              MAX(dutytaxview.DutySEDInput) as DutySEDInput,
              MAX(dutytaxview.DutyCESSInput) as DutyCESSInput,
              MAX(dutytaxview.DutyHEDInput) as DutyHEDInput,
              MAX(dutytaxview.DutySERTaxInput) as DutySERTaxInput,
              MAX(dutytaxview.TaxSTInput) as TaxSTInput,
              MAX(dutytaxview.TaxSCInput) as TaxSCInput,
              MAX(dutytaxview.TaxASCInput) as TaxASCInput,
              SUM(dutytaxview.PreDutyAmount) as PreDutyAmount,
              SUM(dutytaxview.DutyCalculatedOn) as DutyCalculatedOn,
              SUM(dutytaxview.DutyBEDAmount) as DutyBEDAmount,
              SUM(dutytaxview.DutyAEDAmount) as DutyAEDAmount,
              SUM(dutytaxview.DutySEDAmount) as DutySEDAmount,
              SUM(dutytaxview.DutyCESSAmount) as DutyCESSAmount,
              SUM(dutytaxview.DutyHEDAmount) as DutyHEDAmount,
              SUM(dutytaxview.DutySERTaxAmount) as DutySERTaxAmount,
              SUM(dutytaxview.PreTaxAmount) as PreTaxAmount,
              SUM(dutytaxview.TaxCalculatedOn) as TaxCalculatedOn,
              SUM(dutytaxview.TaxSTAmount) as TaxSTAmount,
              SUM(dutytaxview.TaxSCAmount) as TaxSCAmount,
              SUM(dutytaxview.TaxASCAmount) as TaxASCAmount,
              SUM(dutytaxview.OthersAmount) as OthersAmount,
            --GST NATURE
               MAX(dutytaxview.CGSTINPUT) as CGSTInput,
               MAX(dutytaxview.SGSTINPUT) as SGSTInput,
               MAX(dutytaxview.IGSTINPUT) as IGSTInput,
               MAX(dutytaxview.CESSGSTINPUT) as CESSGSTInput,
               MAX(dutytaxview.CGSTININPUT) as CGSTINInput,
               MAX(dutytaxview.SGSTININPUT) as SGSTINInput,
               MAX(dutytaxview.IGSTININPUT) as IGSTINInput,
               MAX(dutytaxview.CESSGSTININPUT) as CESSGSTINInput,

                SUM(dutytaxview.TAXABLEVALUE) as TaxableValue,
               SUM(dutytaxview.CGSTAMOUNT) as CGSTAmount,
               SUM(dutytaxview.SGSTAMOUNT) as SGSTAmount,
               SUM(dutytaxview.IGSTAMOUNT) as IGSTAmount,
               SUM(dutytaxview.CESSGSTAMOUNT) as CESSGSTAmount,
               SUM(dutytaxview.CGSTINAMOUNT) as CGSTINAmount,
               SUM(dutytaxview.SGSTINAMOUNT) as SGSTINAmount,
               SUM(dutytaxview.IGSTINAMOUNT) as IGSTINAmount,
               SUM(dutytaxview.CESSGSTINAMOUNT) as CESSGSTINAmount
	        from  
             TMMHEAD head  
             LEFT OUTER JOIN TMMDetail detail on (head.DOCUMENTID=detail.DOCUMENTID) 
             LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,
                  mmhead.DOCUMENTNUMBER as DocumentNumber,
                  mmhead.ReferenceNumber as DocumentReferenceNumber,
                  mmhead.ReferenceDate as DocumentReferenceDate,
                  allocation.ObjectId as DocumentDetailId,
                  allocation1.ObjectHeaderId as ObjectHeaderId,
                  allocation1.ObjectId as ObjectId
                  from 
                  TMMHead mmhead,TAllocation allocation,TAllocation allocation1
                  where 1=1 
                  and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                  and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                  and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                  and allocation1.ObjectHeaderTypeId = -1899997952 
                  and allocation1.ObjectTypeId = -1899997854 
                  and allocation1.ALLOCATIONTYPE = 1 
                  and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = detail.DOCUMENTID and pre.OBJECTID = detail.DOCUMENTDETAILID)

                      LEFT OUTER JOIN (Select 
                      mmhead.DOCUMENTID as DocumentId, 
                      mmhead.DOCUMENTDATE as DocumentDate,
                      mmhead.DOCUMENTNUMBER as DocumentNumber,
                      mmhead.ReferenceNumber as DocumentReferenceNumber,
                      mmhead.ReferenceDate as DocumentReferenceDate,
                      allocation.ObjectId as DocumentDetailId,
                      allocation1.ObjectHeaderId as ObjectHeaderId,
                      allocation1.ObjectId as ObjectId
                   from TMMHead mmhead,TAllocation allocation,TAllocation allocation1 
                   where 1=1 
                      and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                      and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                      and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                      and allocation1.ObjectHeaderTypeId = -1899997952 
                      and allocation1.ObjectTypeId = -1899997854 
                      and allocation1.ALLOCATIONTYPE = 1 
                      and allocation.ALLOCATIONTYPE = 0 ) prepre ON ( prepre.ObjectHeaderId = pre.DocumentId and prepre.OBJECTID = pre.DocumentDetailId),
	           MITEM item,MADDRESS address,MDUTYTARIFF dutytariff,MPORT port, 
	           MPARTYBRANCH branch,MGCM gcm,muom uom,MCURRENCY currency, 
	           VDUTYTAXALL dutytaxview,MPARTY party,MTRANSACTIONTYPE transactiontype, 
	           MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class 

	         where 1=1 
             and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
             and head.DocumentId=detail.DocumentId
             and biztype.BIZTRANSACTIONCLASSID =class.BIZTRANSACTIONCLASSID
             and head.DOCUMENTID=dutytaxview.DOCUMENTID
             --changed to take from documentlevel charges also 
             and (detail.DOCUMENTDETAILID =dutytaxview.DOCUMENTDETAILID or dutytaxview.DOCUMENTDETAILID=-1) 
             and head.PARTYID=party.PARTYID
             and head.PARTYBRANCHID=branch.PARTYBRANCHID
             and head.currencyid=currency.currencyid
             and branch.DEFAULTADDRESSID=address.ADDRESSID
             and item.VATCOMMODITYID =gcm .gcmid
             and head.DOCUMENTID=detail.DOCUMENTID

             and head.voucherid<>-1
             and head.TOPORTID =port.PORTID 
             and detail.ITEMID=item.ITEMID 
             and item.STOCKUOMID=uom.uomid 
             and item.DUTYTARIFFID=dutytariff.DUTYTARIFFID
";
                }
                else
                {
                    // Besides its select list, the count template differs from the row template in
                    // its match on the view: it has no -1 alternative. A detail line without a
                    // view row of its own is therefore not counted, although the row query can
                    // still return it through document-level charges alone.
                    Query = @"Select 
          Count(*)
        from  
             TMMHEAD head,VDUTYTAXALL dutytaxview,MPARTY party,MTRANSACTIONTYPE transactiontype,
             MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class,
             TMMDetail detail 
                 LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,
                  mmhead.DOCUMENTNUMBER as DocumentNumber,
                  mmhead.ReferenceNumber as DocumentReferenceNumber,
                  mmhead.ReferenceDate as DocumentReferenceDate,
                  allocation.ObjectId as DocumentDetailId,
                  allocation1.ObjectHeaderId as ObjectHeaderId,
                  allocation1.ObjectId as ObjectId
                  from 
                  TMMHead mmhead,TAllocation allocation,TAllocation allocation1
                  where 1=1 
                  and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                  and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                  and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                  and allocation1.ObjectHeaderTypeId = -1899997952 
                  and allocation1.ObjectTypeId = -1899997854 
                  and allocation1.ALLOCATIONTYPE = 1 
                  and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = detail.DOCUMENTID and pre.OBJECTID = detail.DOCUMENTDETAILID)

                      LEFT OUTER JOIN (Select 
                      mmhead.DOCUMENTID as DocumentId, 
                      mmhead.DOCUMENTDATE as DocumentDate,
                      mmhead.DOCUMENTNUMBER as DocumentNumber,
                      mmhead.ReferenceNumber as DocumentReferenceNumber,
                      mmhead.ReferenceDate as DocumentReferenceDate,
                      allocation.ObjectId as DocumentDetailId,
                      allocation1.ObjectHeaderId as ObjectHeaderId,
                      allocation1.ObjectId as ObjectId
                   from TMMHead mmhead,TAllocation allocation,TAllocation allocation1 
                   where 1=1 
                      and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                      and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                      and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                      and allocation1.ObjectHeaderTypeId = -1899997952 
                      and allocation1.ObjectTypeId = -1899997854 
                      and allocation1.ALLOCATIONTYPE = 1 
                      and allocation.ALLOCATIONTYPE = 0 ) prepre ON ( prepre.ObjectHeaderId = pre.DocumentId and prepre.OBJECTID = pre.DocumentDetailId),
               MITEM item,MADDRESS address,MDUTYTARIFF dutytariff,MPORT port,
               MPARTYBRANCH branch,MGCM gcm,muom uom,MCURRENCY currency,mdutytariff solvofen,mstate st 
            where 1=1
                 and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
                 and head.DocumentId=detail.DocumentId
                 and biztype.BIZTRANSACTIONCLASSID =class.BIZTRANSACTIONCLASSID
                 and head.DOCUMENTID=dutytaxview.DOCUMENTID
                 and detail.DOCUMENTDETAILID =dutytaxview.DOCUMENTDETAILID 
                 and head.PARTYID=party.PARTYID
                 and head.PARTYBRANCHID=branch.PARTYBRANCHID
                 and head.currencyid=currency.currencyid
                 and branch.DEFAULTADDRESSID=address.ADDRESSID
                   and address.stateid=st.stateid
                 and item.VATCOMMODITYID =gcm .gcmid
                 and head.DOCUMENTID=detail.DOCUMENTID

                 and head.voucherid<>-1
                 and head.TOPORTID =port.PORTID 
                 and detail.ITEMID=item.ITEMID 
                 and item.STOCKUOMID=uom.uomid 
                 and item.GSTTARIFFID=solvofen.dutyTARIFFID 
                 and item.DUTYTARIFFID=dutytariff.DUTYTARIFFID
";

                    //For Count Query

                    TotalQuery = @"Select 
          Count(*)
        from  
             TMMHEAD head,VDUTYTAXALL dutytaxview,MPARTY party,MTRANSACTIONTYPE transactiontype,
             MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class,
             TMMDetail detail 
                 LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,
                  mmhead.DOCUMENTNUMBER as DocumentNumber,
                  mmhead.ReferenceNumber as DocumentReferenceNumber,
                  mmhead.ReferenceDate as DocumentReferenceDate,
                  allocation.ObjectId as DocumentDetailId,
                  allocation1.ObjectHeaderId as ObjectHeaderId,
                  allocation1.ObjectId as ObjectId
                  from 
                  TMMHead mmhead,TAllocation allocation,TAllocation allocation1
                  where 1=1 
                  and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                  and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                  and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                  and allocation1.ObjectHeaderTypeId = -1899997952 
                  and allocation1.ObjectTypeId = -1899997854 
                  and allocation1.ALLOCATIONTYPE = 1 
                  and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = detail.DOCUMENTID and pre.OBJECTID = detail.DOCUMENTDETAILID)

                      LEFT OUTER JOIN (Select 
                      mmhead.DOCUMENTID as DocumentId, 
                      mmhead.DOCUMENTDATE as DocumentDate,
                      mmhead.DOCUMENTNUMBER as DocumentNumber,
                      mmhead.ReferenceNumber as DocumentReferenceNumber,
                      mmhead.ReferenceDate as DocumentReferenceDate,
                      allocation.ObjectId as DocumentDetailId,
                      allocation1.ObjectHeaderId as ObjectHeaderId,
                      allocation1.ObjectId as ObjectId
                   from TMMHead mmhead,TAllocation allocation,TAllocation allocation1 
                   where 1=1 
                      and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId
                      and mmhead.DOCUMENTID = allocation.ObjectHeaderId 
                      and allocation.ALLOCATIONID = allocation1.AllotedAllocationId 
                      and allocation1.ObjectHeaderTypeId = -1899997952 
                      and allocation1.ObjectTypeId = -1899997854 
                      and allocation1.ALLOCATIONTYPE = 1 
                      and allocation.ALLOCATIONTYPE = 0 ) prepre ON ( prepre.ObjectHeaderId = pre.DocumentId and prepre.OBJECTID = pre.DocumentDetailId),
               MITEM item,MADDRESS address,MDUTYTARIFF dutytariff,MPORT port,
               MPARTYBRANCH branch,MGCM gcm,muom uom,MCURRENCY currency,mdutytariff solvofen,mstate st 
            where 1=1
                 and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID
                 and head.DocumentId=detail.DocumentId
                 and biztype.BIZTRANSACTIONCLASSID =class.BIZTRANSACTIONCLASSID
                 and head.DOCUMENTID=dutytaxview.DOCUMENTID
                 and detail.DOCUMENTDETAILID =dutytaxview.DOCUMENTDETAILID 
                 and head.PARTYID=party.PARTYID
                 and head.PARTYBRANCHID=branch.PARTYBRANCHID
                 and head.currencyid=currency.currencyid
                 and branch.DEFAULTADDRESSID=address.ADDRESSID
                   and address.stateid=st.stateid
                 and item.VATCOMMODITYID =gcm .gcmid
                 and head.DOCUMENTID=detail.DOCUMENTID

                 and head.voucherid<>-1
                 and head.TOPORTID =port.PORTID 
                 and detail.ITEMID=item.ITEMID 
                 and item.STOCKUOMID=uom.uomid 
                 and item.GSTTARIFFID=solvofen.dutyTARIFFID 
                 and item.DUTYTARIFFID=dutytariff.DUTYTARIFFID
";
                }

                // The query is narrowed twice, first by the request criteria and then by the
                // user's own criteria from LoginDTO. Both calls must come before the
                // transaction-type conditions below, because those conditions and the GROUP BY are
                // appended to the end of the WHERE text.
                Query = ApplyCenvatRegister(Query, CriteriaDTO, LoginDTO);
                // LoginDTO is dereferenced here, so a null LoginDTO throws at this point. The
                // second call works on the text returned by the first.
                Query = ApplyCenvatRegister(Query, LoginDTO.UserCriteriaDTO, LoginDTO);

                // TotalQuery receives the same two calls with the same criteria, so the grand
                // totals are drawn from the same filtered set as the page rows, apart from the
                // join differences between the two templates.
                TotalQuery = ApplyCenvatRegister(TotalQuery, CriteriaDTO, LoginDTO);
                TotalQuery = ApplyCenvatRegister(TotalQuery, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The transaction-type join is added here rather than in the base SQL, because the
                // column used depends on Type. Without it, transactiontype stays an unjoined table
                // in the FROM list and every row is multiplied by the number of transaction types.
                if (Type == 0)
                {
                    // Each fragment starts with spaces and, being a verbatim string that spans two
                    // lines, ends with a line break, so consecutive appends never run two SQL
                    // tokens together.
                    Query += @"   and head.DutyTransactionTypeId= transactiontype.transactiontypeId 
";
                    // With Count2 at 1, documents whose duty transaction type id is -1 can appear,
                    // but only if transactiontype holds a row with id -1 to satisfy the join just
                    // appended.
                    if (Count2 == 0)
                    {
                        Query += @"   and head.DutyTransactionTypeId <> -1
";
                    }

                    // The totals string gets the identical join and guard, so totals and rows
                    // agree on which transaction types count.
                    TotalQuery += @"   and head.DutyTransactionTypeId= transactiontype.transactiontypeId 
";
                    if (Count2 == 0)
                    {
                        TotalQuery += @"   and head.DutyTransactionTypeId <> -1
";
                    }
                }

                // For Type 1 both Query and TotalQuery get the tax transaction-type join and guard.
                if (Type == 1)
                {
                    // Type 1 joins on the tax transaction type id instead, so the transaction type
                    // code, name, VAT category and VAT section in each row come from the tax type.
                    Query += @"   and head.TaxTransactionTypeId = transactiontype.transactiontypeId 
";
                    if (Count2 == 0)
                    {
                        Query += @"   and head.TaxTransactionTypeId <> -1
";
                    }

                    // The totals string is joined on the tax type as well; mixing the two id
                    // columns between Query and TotalQuery would make totals cover other documents
                    // than the rows.
                    TotalQuery += @"   and head.TaxTransactionTypeId = transactiontype.transactiontypeId 
";
                    if (Count2 == 0)
                    {
                        TotalQuery += @"   and head.TaxTransactionTypeId <> -1
";
                    }
                }

                // Type 2 appends the same duty join and guard as Type 0; only its HAVING test
                // differs. A Type outside 0 to 2 matches none of the three blocks and gets no
                // join, no guard and no HAVING.
                if (Type == 2)
                {
                    Query += @"   and head.DutyTransactionTypeId= transactiontype.transactiontypeId 
";
                    if (Count2 == 0)
                    {
                        Query += @"   and head.DutyTransactionTypeId <> -1
";
                    }

                    // As for Type 0, the totals string mirrors the row string exactly.
                    TotalQuery += @"   and head.DutyTransactionTypeId= transactiontype.transactiontypeId 
";
                    if (Count2 == 0)
                    {
                        TotalQuery += @"   and head.DutyTransactionTypeId <> -1
";
                    }
                }

                // The GROUP BY must list every non-aggregated column in the SELECT. If a column is
                // added to the select list, it must be added here as well, or the database rejects
                // the query. head.TotalNetValue and
                // head.DutyTransactionTypeId/TaxTransactionTypeId are grouped so that the CASE on
                // :type and the grouping stay valid.
                Query += @" group by 
";
                // Grouping by document and item collapses the several view rows of one detail line
                // into a single report row. Input rates use MAX and amounts use SUM.
                Query += @"  head.DOCUMENTID,head.DocumentDate,head.DocumentNumber,head.PARTYREFERENCEDATE,head.PARTYREFERENCENUMBER,head.DutyTransactionTypeId,
";
                Query += @"  head.TaxTransactionTypeId,transactiontype.TransactionTypeCode,transactiontype.TransactionTypeName,
";
                Query += @"  head.PartyId,party.PartyCode,party.PartyName,head.TotalNetValue,head.TotalItemBasicValue,head.TotalQuantity,head.billvalue,
";
                // detail.DOCUMENTDETAILID is not a grouping column, so two lines of the same
                // document and item merge into one row when their quantity, line bill value,
                // delivery date and source documents also match. For example, two lines of one
                // item, each 5 units with a bill value of 100, give one row whose amounts are the
                // sum of both lines.
                Query += @"  item.itemid,item.ItemName,item.ItemCode,address.EXCISEREGISTERNUMBER,dutytariff.DutyTariffCode,uom.uomcode,transactiontype.VATCATEGORY,detail.REQUIREDDELIVERYDATE,transactiontype.VATSECTION,
";
                Query += @"  branch .PARTYBRANCHCODE , item.VATCOMMODITYID ,gcm.GCMCODE ,branch .PARTYBRANCHNAME ,address.VATTINNUMBER ,address.VATCSTNUMBER, 
";
                // The pre columns are grouping columns, so a line allocated from two different
                // earlier documents yields two rows, one per source document, each carrying the
                // line's full amounts.
                Query += @"  pre.DocumentId,pre.DocumentDate,head.DocumentId,pre.DocumentNumber,class.BIZTRANSACTIONCLASSCODE,biztype.BIZTRANSACTIONCLASSID, 
";
                // The prepre number and date split a row further in the same way when a source
                // line itself came from several documents.
                Query += @"  prepre.DocumentNumber,prepre.DocumentDate,address.ADDRESSLINE1,address.ADDRESSLINE2,address.ADDRESSLINE3,port.PORTCODE, head.LRNUMBER,detail.TRANSACTIONACTUALQUANTITY,detail.billvaluedetail,
";
                // This is the last grouping line, so it carries no trailing comma; the HAVING or
                // ORDER BY text appended next must follow it directly.
                Query += @"  address.gstin,solvofen.DutyTariffCode,head.ReferenceNumber,head.ReferenceDate,currency.CurrencyCode,head.DutyPaidBillNumber,head.DutyPaidBillDate,st.statecode,st.GSTSTATECODE
";
                TotalQuery += @" group by head.DOCUMENTID,detail.DOCUMENTDETAILID
";

                // Like the GROUP BY above, these HAVING clauses are appended in both modes, so in
                // count mode Query is a grouped COUNT(*) as well.
                if (Type == 0)
                {
                    // A "havingcondition" criterion with any non-zero value turns off the non-zero
                    // amount filter. The report then also lists rows whose duty, tax and GST sums
                    // are all zero. When the criterion is absent or holds 0, those rows are
                    // dropped.
                    if (Count6 == 0)
                    {
                        Query += @" having 
";
                        // Type 0 keeps a group only if the sum of all excise parts and all GST
                        // parts, both the regular and the "IN" columns, is non-zero. For example,
                        // BED 100 and CGST -100 add up to 0 and the row is removed. A positive and
                        // a negative amount can therefore cancel a row out.
                        Query += @"    (SUM(dutytaxview.DutyBEDAmount)+SUM(dutytaxview.DutyAEDAmount)+SUM(dutytaxview.DutySEDAmount)+SUM(dutytaxview.DutyCESSAmount)+SUM(dutytaxview.DutyHEDAmount)+SUM(dutytaxview.DutySERTaxAmount)
";
                        // All these SUMs form one expression. If any SUM finds only NULL values,
                        // the whole expression is NULL, NULL <> 0 is not true, and the group is
                        // dropped.
                        Query += @" +SUM(dutytaxview.CGSTAMOUNT)+SUM(dutytaxview.SGSTAMOUNT) +SUM(dutytaxview.IGSTAMOUNT)
";
                        Query += @"+SUM(dutytaxview.CESSGSTAMOUNT)+SUM(dutytaxview.CGSTINAMOUNT)+SUM(dutytaxview.SGSTINAMOUNT)
";
                        Query += @"+SUM(dutytaxview.IGSTINAMOUNT)+SUM(dutytaxview.CESSGSTINAMOUNT)) <> 0 
";

                        // TotalQuery receives the same test per detail line, so a line whose own
                        // amounts cancel to zero is left out of the totals too.
                        TotalQuery += @" having 
";
                        TotalQuery += @"  (SUM(dutytaxview.DutyBEDAmount)+SUM(dutytaxview.DutyAEDAmount)+SUM(dutytaxview.DutySEDAmount)+SUM(dutytaxview.DutyCESSAmount)+SUM(dutytaxview.DutyHEDAmount)+SUM(dutytaxview.DutySERTaxAmount)
";
                        TotalQuery += @"+SUM(dutytaxview.CGSTAMOUNT)+SUM(dutytaxview.SGSTAMOUNT) +SUM(dutytaxview.IGSTAMOUNT)
";
                        TotalQuery += @"+SUM(dutytaxview.CESSGSTAMOUNT)+SUM(dutytaxview.CGSTINAMOUNT)+SUM(dutytaxview.SGSTINAMOUNT)
";
                        TotalQuery += @"+SUM(dutytaxview.IGSTINAMOUNT)+SUM(dutytaxview.CESSGSTINAMOUNT)) <> 0 
";
                    }
                }

                if (Type == 1)
                {
                    // Count6 switches off this filter for every Type in the same way.
                    if (Count6 == 0)
                    {
                        Query += @" having 
";
                        // Type 1 tests only the service-tax amounts ST, SC and ASC, so a document
                        // carrying only excise or GST amounts is left out.
                        Query += @"    (SUM(dutytaxview.TaxSTAmount)+SUM(dutytaxview.TaxSCAmount)+SUM(dutytaxview.TaxASCAmount)) <> 0 
";

                        // The per-line totals are filtered by the same service-tax sum, so totals
                        // and rows drop the same zero lines.
                        TotalQuery += @" having 
";
                        TotalQuery += @"    (SUM(dutytaxview.TaxSTAmount)+SUM(dutytaxview.TaxSCAmount)+SUM(dutytaxview.TaxASCAmount)) <> 0 
";
                    }
                }

                if (Type == 2)
                {
                    // The filter is skipped here too when a non-zero havingcondition was given.
                    if (Count6 == 0)
                    {
                        Query += @" having 
";
                        // Type 2 tests only the service-tax-on-duty amount. Otherwise its filters
                        // match type 0, joining on DutyTransactionTypeId.
                        Query += @"    (SUM(dutytaxview.DutySERTaxAmount)) <> 0 
";

                        // The totals string gets the same single-column test per line.
                        TotalQuery += @" having 
";
                        TotalQuery += @"    (SUM(dutytaxview.DutySERTaxAmount)) <> 0 
";
                    }
                }

                // Rows are sorted by document date and then number, so paging through FirstNumber
                // and MaxResult gives a stable order only as far as that pair is unique.
                Query += @" order by 
";
                // Only Query is ordered. TotalQuery is later used as a derived table and only
                // aggregated, so an order there would not change its result.
                Query += @" head.Documentdate,head.Documentnumber 
";

                // ParameterName and ParameterValue are parallel arrays; the value at each index
                // belongs to the name at the same index.
                string[] ParameterName;
                object[] ParameterValue;

                // The only named parameter is :type, which the CASE in the select list uses to
                // pick the duty or tax transaction type id. Type 0 and 2 give no match for 1, and
                // any value other than 0 or 1 makes TransactionTypeId null.
                ParameterName = new string[] { "type" };
                // Type is boxed as an int here. In count mode neither template refers to :type.
                ParameterValue = new object[] { Type };

                // The named parameter is substituted into the SQL text before execution, so both
                // Query and TotalQuery must go through this step. A leftover ":type" would
                // otherwise reach the database unresolved.
                Query = objCommonFunctionDAL.ChangedByNamedParam(Query, ParameterName, ParameterValue);

                // TotalQuery is still the per-line query at this point; the wrapping select built
                // after the page query embeds this substituted text.
                TotalQuery = objCommonFunctionDAL.ChangedByNamedParam(TotalQuery, ParameterName, ParameterValue);


                List<DutyDocumentItemLevelReportDTO> objDutyDocumentItemLevelReportDTOList;

                // The same Count flag that chose the templates picks the execution path, so the
                // strings built above always match the path that runs them.
                if (!Count)
                {
                    // FirstNumber and MaxResult are passed straight to the framework to page the
                    // ordered rows. The page and the totals are two separate executions, with no
                    // transaction opened in this method.
                    objDutyDocumentItemLevelReportDTOList = objGenericNhibernateFrameDAL.ExceuteSelectQuery<DutyDocumentItemLevelReportDTO>(Query, LoginDTO, FirstNumber, MaxResult);
                    // The line totals are folded into one row of aggregates over every matching
                    // line, run unpaged (-1, -1), not only the page in rows 652. Its first row is
                    // copied onto each row of the page, so every row carries the same grand totals
                    // whichever page is requested.
                    TotalQuery = @"Select sum(totals.TotalDocumentValue) as TotalDocumentValue,sum(totals.TotalNetValue) as TotalNetValue,sum(totals.TotalItemBasicValue) as TotalItemBasicValue,
              MAX(totals.PreDutyInput) as PreDutyInput,MAX(totals.DutyBEDInput) as DutyBEDInput,MAX(totals.DutyAEDInput) as DutyAEDInput,MAX(totals.DutySEDInput) as DutySEDInput,
              MAX(totals.DutyCESSInput) as DutyCESSInput,MAX(totals.DutyHEDInput) as DutyHEDInput,MAX(totals.DutySERTaxInput) as DutySERTaxInput,
              MAX(totals.TaxSTInput) as TaxSTInput,MAX(totals.TaxSCInput) as TaxSCInput,MAX(totals.TaxASCInput) as TaxASCInput,
              SUM(totals.PreDutyAmount) as PreDutyAmount,SUM(totals.DutyCalculatedOn) as DutyCalculatedOn,SUM(totals.DutyBEDAmount) as DutyBEDAmount,
              SUM(totals.DutyAEDAmount) as DutyAEDAmount,SUM(totals.DutySEDAmount) as DutySEDAmount,SUM(totals.DutyCESSAmount) as DutyCESSAmount,
              SUM(totals.DutyHEDAmount) as DutyHEDAmount,SUM(totals.DutySERTaxAmount) as DutySERTaxAmount,SUM(totals.PreTaxAmount) as PreTaxAmount,
              SUM(totals.TaxCalculatedOn) as TaxCalculatedOn,SUM(totals.TaxSTAmount) as TaxSTAmount,SUM(totals.TaxSCAmount) as TaxSCAmount,
              SUM(totals.TaxASCAmount) as TaxASCAmount,SUM(totals.OthersAmount) as OthersAmount,
              MAX(totals.CGSTInput) as CGSTInput,MAX(totals.SGSTInput) as SGSTInput,MAX(totals.IGSTInput) as IGSTInput,MAX(totals.CESSGSTInput) as CESSGSTInput,
              MAX(totals.CGSTINInput) as CGSTINInput,MAX(totals.SGSTINInput) as SGSTINInput,MAX(totals.IGSTINInput) as IGSTINInput,MAX(totals.CESSGSTINInput) as CESSGSTINInput,
              SUM(totals.TaxableValue) as TaxableValue,SUM(totals.CGSTAmount) as CGSTAmount,SUM(totals.SGSTAmount) as SGSTAmount,SUM(totals.IGSTAmount) as IGSTAmount,
              SUM(totals.CESSGSTAmount) as CESSGSTAmount,SUM(totals.CGSTINAmount) as CGSTINAmount,SUM(totals.SGSTINAmount) as SGSTINAmount,
              SUM(totals.IGSTINAmount) as IGSTINAmount,SUM(totals.CESSGSTINAmount) as CESSGSTINAmount
           from (" + TotalQuery + @") totals
";
                    // The totals row is read into the same DTO type as the page rows, so its sums
                    // land in ordinary fields such as DutyBEDAmount, not in the Total fields; the
                    // loop below copies them across. Its Input columns hold the highest rate found
                    // on any line.
                    List<DutyDocumentItemLevelReportDTO> objDutyDocumentItemLevelReportDTOList1 = objGenericNhibernateFrameDAL.ExceuteSelectQuery<DutyDocumentItemLevelReportDTO>(TotalQuery, LoginDTO, -1, -1);
                    // The loop runs once per page row and reads index 0 of the totals list each
                    // time, so every row receives identical values.
                    for (int i = 0; i < objDutyDocumentItemLevelReportDTOList.Count; i++)
                    {
                        // An empty totals result leaves the Total* fields on every row at their
                        // defaults. The loop still runs, so an empty page and an empty totals
                        // result are both handled without an index error.
                        if (objDutyDocumentItemLevelReportDTOList1.Count > 0)
                        {
                            // The excise fields up to TotalDutySERTaxAmount take the grand sums,
                            // not the row's own amounts, so a row's DutyBEDAmount and
                            // TotalDutyBEDAmount differ whenever the totals cover more than that
                            // row.
                            objDutyDocumentItemLevelReportDTOList[i].TotalPreDutyAmount = objDutyDocumentItemLevelReportDTOList1[0].PreDutyAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalDutyBEDAmount = objDutyDocumentItemLevelReportDTOList1[0].DutyBEDAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalDutyAEDAmount = objDutyDocumentItemLevelReportDTOList1[0].DutyAEDAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalDutySEDAmount = objDutyDocumentItemLevelReportDTOList1[0].DutySEDAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalDutyCESSAmount = objDutyDocumentItemLevelReportDTOList1[0].DutyCESSAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalDutyHEDAmount = objDutyDocumentItemLevelReportDTOList1[0].DutyHEDAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalDutySERTaxAmount = objDutyDocumentItemLevelReportDTOList1[0].DutySERTaxAmount;
                            // The service-tax totals follow. PreTaxAmount and TaxCalculatedOn were
                            // summed per line in the inner query and summed again across lines in
                            // the wrapper.
                            objDutyDocumentItemLevelReportDTOList[i].TotalPreTaxAmount = objDutyDocumentItemLevelReportDTOList1[0].PreTaxAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalTaxSTAmount = objDutyDocumentItemLevelReportDTOList1[0].TaxSTAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalTaxSCAmount = objDutyDocumentItemLevelReportDTOList1[0].TaxSCAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalTaxASCAmount = objDutyDocumentItemLevelReportDTOList1[0].TaxASCAmount;
                            // OthersAmount is carried into the totals but takes no part in any
                            // HAVING test, so lines holding only other amounts appear only when
                            // the filter is switched off.
                            objDutyDocumentItemLevelReportDTOList[i].TotalOthersAmount = objDutyDocumentItemLevelReportDTOList1[0].OthersAmount;
                            // The two calculated-on bases are sums across lines. Document-level
                            // rows count once per line, so a document-level base of 200 on a
                            // two-line document contributes 400.
                            objDutyDocumentItemLevelReportDTOList[i].TotalDutyCalculatedOn = objDutyDocumentItemLevelReportDTOList1[0].DutyCalculatedOn;
                            objDutyDocumentItemLevelReportDTOList[i].TotalTaxCalculatedOn = objDutyDocumentItemLevelReportDTOList1[0].TaxCalculatedOn;
                            // TotalItemValue takes TotalNetValue from the totals row, the sum of
                            // the detail bill values, while TotalDocumentValue carries
                            // sum(head.billvalue).
                            objDutyDocumentItemLevelReportDTOList[i].TotalItemValue = objDutyDocumentItemLevelReportDTOList1[0].TotalNetValue;
                            // This is head.TotalItemBasicValue taken once per document through the
                            // row_number test; documents with 500 and 300 give 800.
                            objDutyDocumentItemLevelReportDTOList[i].TotalTotalItemBasicValue = objDutyDocumentItemLevelReportDTOList1[0].TotalItemBasicValue;
                            // For example, documents with bill values 1000 and 400, each with
                            // three surviving lines, give inner rows 1000, 0, 0 and 400, 0, 0, so
                            // the total is 1400.
                            objDutyDocumentItemLevelReportDTOList[i].TotalDocumentValue = objDutyDocumentItemLevelReportDTOList1[0].TotalDocumentValue;
                            // Each line group includes the document-level view rows. With two
                            // lines of CGST 10 each and a document-level CGST of 50, the line
                            // groups hold 60 and 60, and TotalCGSTAmount is 120.
                            objDutyDocumentItemLevelReportDTOList[i].TotalCGSTAmount = objDutyDocumentItemLevelReportDTOList1[0].CGSTAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalSGSTAmount = objDutyDocumentItemLevelReportDTOList1[0].SGSTAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalIGSTAmount = objDutyDocumentItemLevelReportDTOList1[0].IGSTAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalCESSGSTAmount = objDutyDocumentItemLevelReportDTOList1[0].CESSGSTAmount;
                            // The IN variants are copied in the same way as the regular GST
                            // columns.
                            objDutyDocumentItemLevelReportDTOList[i].TotalCGSTINAmount = objDutyDocumentItemLevelReportDTOList1[0].CGSTINAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalSGSTINAmount = objDutyDocumentItemLevelReportDTOList1[0].SGSTINAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalIGSTINAmount = objDutyDocumentItemLevelReportDTOList1[0].IGSTINAmount;
                            objDutyDocumentItemLevelReportDTOList[i].TotalCESSGSTINAmount = objDutyDocumentItemLevelReportDTOList1[0].CESSGSTINAmount;
                            // This is the last field copied. The Input rates of the totals row are
                            // not copied to any Total field.
                            objDutyDocumentItemLevelReportDTOList[i].TotalTaxableValue = objDutyDocumentItemLevelReportDTOList1[0].TaxableValue;
                        }
                    }
                    // If the page is empty, the totals query has still run and its result is
                    // discarded.
                    return objDutyDocumentItemLevelReportDTOList;
                }

                else
                {
                    // The list is built with a single placeholder DTO, so count mode always
                    // returns exactly one element.
                    List<DutyDocumentItemLevelReportDTO> DutyDocumentItemReportList = new List<DutyDocumentItemLevelReportDTO>();
                    DutyDocumentItemLevelReportDTO DutyDocumentItemReportDTO = new DutyDocumentItemLevelReportDTO();

                    
                    // In count mode only Query is passed to TotalCountSql. TotalQuery is built and
                    // filtered alongside it but its result is not read here. The single returned
                    // DTO carries only NumberOfRecords, so callers must read the count from
                    // element 0.
                    int TotalCount = objGenericNhibernateFrameDAL.TotalCountSql(Query, LoginDTO, true);

                    // NumberOfRecords is the only field set; all other properties of the DTO keep
                    // their defaults.
                    DutyDocumentItemReportDTO.NumberOfRecords = TotalCount;
                    DutyDocumentItemReportList.Add(DutyDocumentItemReportDTO);
                    return DutyDocumentItemReportList;
                }
            }
            catch (Exception e)
            {
                // Rethrowing with throw e passes the same exception object on to the caller, and
                // its stack trace then starts at this line.
                throw e;
            }
            finally
            {
                // This runs after either return and after the rethrow. The two helper references
                // are only dropped; nothing is disposed or closed here.
                objGenericNhibernateFrameDAL = null;
                objCommonFunctionDAL = null;
            }
        }

    }
}

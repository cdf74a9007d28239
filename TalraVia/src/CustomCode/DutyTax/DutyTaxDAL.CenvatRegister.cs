/*
 * Builds and runs the SQL for a cenvat register, returning either a page of document rows or only
 * a record count, depending on Count. Each page row carries header, party, branch address,
 * first-item and transaction-type fields, with duty, tax and GST amounts summed from
 * VDUTYTAXDOCUMENT. Control fields in the criteria change the query: business-transaction filters
 * drop the "<> -1" exclusion, havingcondition turns off the non-zero-amount HAVING, and
 * sectiontype is bound as a parameter and stamped on the results. Request and user criteria are
 * merged in through ApplyCenvatRegister. The Type join, group by, having and order by are then
 * appended in that fixed order. A second statement folds the same filtered documents into one
 * grand-totals row, which is copied onto every detail row.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.CustomCode.DutyTax;
using TalraVia.DTO.DutyTariff;




namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL:IDutyTaxDAL
    {
        /// <summary>
        /// Type chooses which transaction type on the header drives the register: 0 joins and
        /// reports DutyTransactionTypeId, 1 uses TaxTransactionTypeId. With Count false,
        /// FirstNumber and MaxResult are handed to ExceuteSelectQuery as the page window, and each
        /// returned row also carries the grand totals. With Count true, the result is a single DTO
        /// whose NumberOfRecords holds the count. Only SectionCriteriaList[0] is scanned for the
        /// control fields, so CriteriaDTO must contain at least one section.
        /// </summary>
        public List<CenvatRegisterDTO> GetCenvatRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Both helpers are created fresh on every call and dropped in the finally block, so
            // nothing is shared between calls.
            IGenericFrameDAL GenericFrameDAL = new GenericNhibernateFrameDAL();
            // CommonFunctionFrameDAL is used here only for the named-parameter step after both
            // statements are complete.
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // biztood becomes 1 when any business-transaction filter is present. It then
                // suppresses the "<> -1" exclusion for the chosen Type, so a caller filtering by
                // business transaction also sees headers whose duty or tax transaction type id is
                // -1.
                int biztood = 0;
                // The default of 0 adds a HAVING that drops documents whose Type-relevant amounts
                // sum to zero. Any other value keeps those documents.
                int havingcondition = 0;
                // Stays 1 when the criteria carry no sectiontype field. The value is bound to
                // :sectiontype and copied onto every returned row.
                int sectiontype = 1;


                // Field names are compared after ToLower, so "BizTransactionId" and
                // "BIZTRANSACTIONID" both match. ToLower is called on every FieldName, so each
                // entry must have one. Example: criteria [PartyId, BizTransactionClassId] leaves
                // biztood at 0 after the first entry and sets it to 1 on the second.
                for (int i1 = 0; i1 < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i1++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i1].FieldName.ToLower() == "biztransactionid")
                    {
                        // Any one of the four names is enough. Later matches leave the flag at 1,
                        // and nothing in the loop resets it.
                        biztood = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i1].FieldName.ToLower() == "biztransactiontypeid")
                    {
                        biztood = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i1].FieldName.ToLower() == "biztransactionclassid")
                    {
                        biztood = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i1].FieldName.ToLower() == "biztransactionsubclassid")
                    {
                        biztood = 1;
                    }
                }
                // A second pass reads the two numeric control fields. If a name appears more than
                // once, the last entry wins, because each match overwrites the variable.
                // Convert.ToInt32 turns a null value into 0, which for havingcondition keeps the
                // HAVING on. Text that is not a number throws FormatException.
                for (int i1 = 0; i1 < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i1++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i1].FieldName.ToLower() == "havingcondition")
                    {
                        // Example: FieldValue "1" gives havingcondition 1. The zero-amount HAVING
                        // below is then skipped, and documents with no duty or tax still appear.
                        havingcondition = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i1].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i1].FieldName.ToLower() == "sectiontype")
                    {
                        // Example: sectiontype "3" binds 3 to :sectiontype and makes every
                        // returned row carry SectionType 3.
                        sectiontype = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i1].FieldValue);
                    }
                }
                string StrSql = " ";
                // StrSql1 holds the totals statement. It is later wrapped as a derived table named
                // totals and read back as a single row.
                string StrSql1 = "";

                // Listing mode builds two statements that share the same FROM and WHERE text: the
                // detail query and the totals query. That text is written out in full in each
                // statement, including the count branch. The joins and base filters stay equal
                // across them only if every copy is changed together.
                if (!Count)
                {
                    // Tables are joined by commas plus WHERE conditions. transactiontype is listed
                    // here, but its join to head is added later by the Type branch, so that
                    // condition must stay there. detail.SLNO=1 limits each document to its first
                    // detail line, which supplies item, unit, tariff and product description. pre
                    // links that line through two TAllocation rows to an earlier document, and
                    // prepre steps one link further back from pre. Because these are LEFT OUTER
                    // JOINs, documents without such links keep their row with null Pre columns.
                    // The CASE on :type picks which transaction type id is reported.
                    StrSql = "Select \r\n" +
                    "    head.DocumentDate as DocumentDate,\r\n" +
                    "    head.DocumentNumber as DocumentNumber,\r\n" +
                    "    head.REFERENCEDATE as ReferenceDate,\r\n" +
                    "    head.REFERENCENUMBER as ReferenceNumber,\r\n" +
                    "    head.PARTYREFERENCEDATE as PartyReferenceDate,\r\n" +
                    "    head.PARTYREFERENCENUMBER as PartyReferenceNumber,\r\n" +
                    "    head.LRNUMBER as LRNumber,\r\n" +
                    "    head.formsreceivedstatus as FormsReceivedStatus,\r\n" +
                    "    head.formsreceivedtype    as FormsReceivedType,\r\n" +
                    "    head.formsreceivedvalue as FormsReceivedValue,\r\n" +
                    "    head.formsreceivednumber as FormsReceivedNumber,\r\n" +
                    "    head.formsissuedstatus as FormsIssuedStatus,\r\n" +
                    "    head.formsissuedtype as FormsIssuedType,\r\n" +
                    "    head.formsissuedvalue as FormsIssuedValue,\r\n" +
                    "    head.formsissuednumber as FormsIssuedNumber,\r\n" +
                    "    case :type\r\n" +
                    "          when 0 then head.DutyTransactionTypeId\r\n" +
                    "          when 1 then head.TaxTransactionTypeId\r\n" +
                    "    end as TransactionTypeId,\r\n" +
                    "    transactiontype.TransactionTypeCode as TransactionTypeCode,\r\n" +
                    "    transactiontype.TransactionTypeName as TransactionTypeName,\r\n" +
                    "    transactiontype.VATCATEGORY as VATCategory,\r\n" +
                    "    transactiontype.VATSECTION as VATSection,\r\n" +
                    "    head.PartyId as PartyId,\r\n" +
                    "    party.PartyCode as PartyCode,\r\n" +
                    "    party.PartyName as PartyName,\r\n" +
                    "    item.VATCOMMODITYID as VATCommodityId,\r\n" +
                    "    uom.uomcode as UOMCode,\r\n" +
                    "    port.PORTCODE as PortCode,\r\n" +
                    "    gcm.GCMCODE as VATCommodityCode,\r\n" +
                    "    branch .PARTYBRANCHCODE as PartyBranchCode,\r\n" +
                    "    branch .PARTYBRANCHNAME as PartyBranchName,\r\n" +
                    "    address.VATTINNUMBER as VATTINNumber,\r\n" +
                    "    address.VATCSTNUMBER as VATCSTNumber,\r\n" +
                    "    head.TotalNetValue as TotalNetValue,\r\n" +
                    "   biztype.BIZTRANSACTIONCLASSID as BIZTransactionClassId,\r\n" +
                    "    class.BIZTRANSACTIONCLASSCODE as BIZTransactionClassCode,\r\n" +
                    "    head.TotalItemBasicValue as TotalItemBasicValue,\r\n" +
                    "    head.TotalQuantity as TotalQuantity,\r\n" +
                    "    detail.ProductDescription as ItemName,\r\n" +
                    "    detail.REQUIREDDELIVERYDATE as RequiredDeliveryDate,\r\n" +
                    "    detail.TRANSACTIONACTUALQUANTITY as TransactionActualQuantity,\r\n" +
                    "    address.EXCISEREGISTERNUMBER as ExciseRegisterNumber,\r\n" +
                    "    address.addressline1 as Address1,\r\n" +
                    "    address.addressline2 as Address2,\r\n" +
                    "    address.addressline3 as Address3,\r\n" +
                    "    address.ADDRESSLINE1 +''+ address.ADDRESSLINE2  +' '+address.ADDRESSLINE3  as Address,\r\n" +
                    "      address.CITYID as CityId,\r\n" +
                    "     city.CITYCODE as CityCode,\r\n" +
                    "      city.cityname as CityName,\r\n" +
                    "    dutytariff.DutyTariffCode as DutyTariffCode,\r\n" +
                    "    pre.DocumentId as PreDocumentId,\r\n" +
                    "    pre.DocumentNumber as PreDocumentNumber,\r\n" +
                    "    pre.DocumentDate as PreDocumentDate,\r\n" +
                    "    prepre.DocumentNumber as PrePreDocumentNumber,\r\n" +
                    "    prepre.DocumentDate as PrePreDocumentDate,\r\n" +
                    "      MAX(dutytaxview.PreDutyInput) as PreDutyInput,\r\n" +
                    "      MAX(dutytaxview.DutyBEDInput) as DutyBEDInput,\r\n" +
                    "      MAX(dutytaxview.DutyAEDInput) as DutyAEDInput,\r\n" +
                    "      MAX(dutytaxview.DutySEDInput) as DutySEDInput,\r\n" +
                    "      MAX(dutytaxview.DutyCESSInput) as DutyCESSInput,\r\n" +
                    "      MAX(dutytaxview.DutyHEDInput) as DutyHEDInput,\r\n" +
                    "      MAX(dutytaxview.DutySERTaxInput) as DutySERTaxInput,\r\n" +
                    "      MAX(dutytaxview.TaxSTInput) as TaxSTInput,\r\n" +
                    "      MAX(dutytaxview.TaxSCInput) as TaxSCInput,\r\n" +
                    "      MAX(dutytaxview.TaxASCInput) as TaxASCInput,\r\n" +
                    "      SUM(dutytaxview.PreDutyAmount) as PreDutyAmount,\r\n" +
                    "      SUM(dutytaxview.DutyCalculatedOn) as DutyCalculatedOn,\r\n" +
                    "      SUM(dutytaxview.DutyBEDAmount) as DutyBEDAmount,\r\n" +
                    "      SUM(dutytaxview.DutyAEDAmount) as DutyAEDAmount,\r\n" +
                    "      SUM(dutytaxview.DutySEDAmount) as DutySEDAmount,\r\n" +
                    "      SUM(dutytaxview.DutyCESSAmount) as DutyCESSAmount,\r\n" +
                    "      SUM(dutytaxview.DutyHEDAmount) as DutyHEDAmount,\r\n" +
                    "      SUM(dutytaxview.DutySERTaxAmount) as DutySERTaxAmount,\r\n" +
                    "      SUM(dutytaxview.PreTaxAmount) as PreTaxAmount,\r\n" +
                    "      SUM(dutytaxview.TaxCalculatedOn) as TaxCalculatedOn,\r\n" +
                    "      SUM(dutytaxview.TaxSTAmount) as TaxSTAmount,\r\n" +
                    "      SUM(dutytaxview.TaxSCAmount) as TaxSCAmount,\r\n" +
                    "      SUM(dutytaxview.TaxASCAmount) as TaxASCAmount,\r\n" +
                    "      SUM(dutytaxview.OthersAmount) as OthersAmount,\r\n" +
                    "    --GST NATURE,\r\n" +
                    "      MAX(dutytaxview.CGSTINPUT) as CGSTInput,\r\n" +
                    "      MAX(dutytaxview.SGSTINPUT) as SGSTInput,\r\n" +
                    "      MAX(dutytaxview.IGSTINPUT) as IGSTInput,\r\n" +
                    "      MAX(dutytaxview.CESSGSTINPUT) as CESSGSTInput,\r\n" +
                    "      MAX(dutytaxview.CGSTININPUT) as CGSTINInput,\r\n" +
                    "      MAX(dutytaxview.SGSTININPUT) as SGSTINInput,\r\n" +
                    "      MAX(dutytaxview.IGSTININPUT) as IGSTINInput,\r\n" +
                    "      MAX(dutytaxview.CESSGSTININPUT) as CESSGSTINInput,\r\n" +
                    "\r\n" +
                    "       SUM(dutytaxview.TAXABLEVALUE) as TaxableValue,\r\n" +
                    "      SUM(dutytaxview.CGSTAMOUNT) as CGSTAmount,\r\n" +
                    "      SUM(dutytaxview.SGSTAMOUNT) as SGSTAmount,\r\n" +
                    "      SUM(dutytaxview.IGSTAMOUNT) as IGSTAmount,\r\n" +
                    "      SUM(dutytaxview.CESSGSTAMOUNT) as CESSGSTAmount,\r\n" +
                    "      SUM(dutytaxview.CGSTINAMOUNT) as CGSTINAmount,\r\n" +
                    "      SUM(dutytaxview.SGSTINAMOUNT) as SGSTINAmount,\r\n" +
                    "      SUM(dutytaxview.IGSTINAMOUNT) as IGSTINAmount,\r\n" +
                    "      SUM(dutytaxview.CESSGSTINAMOUNT) as CESSGSTINAmount\r\n" +
                    " from  \r\n" +
                    "     TMMHEAD head,VDUTYTAXDOCUMENT dutytaxview,MPARTY party,MTRANSACTIONTYPE transactiontype,\r\n" +
                    "     MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class,\r\n" +
                    "     TMMDetail detail \r\n" +
                    "         LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
                    "          mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
                    "          mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n" +
                    "          mmhead.ReferenceDate as DocumentReferenceDate,\r\n" +
                    "          allocation.ObjectId as DocumentDetailId,\r\n" +
                    "          allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
                    "          allocation1.ObjectId as ObjectId\r\n" +
                    "          from \r\n" +
                    "          TMMHead mmhead,TAllocation allocation,TAllocation allocation1\r\n" +
                    "          where 1=1 \r\n" +
                    "          and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
                    "          and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                    "          and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                    "          and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                    "          and allocation1.ObjectTypeId = -1899997854 \r\n" +
                    "          and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                    "          and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = detail.DOCUMENTID and pre.OBJECTID = detail.DOCUMENTDETAILID)\r\n" +
                    "\r\n" +
                    "              LEFT OUTER JOIN (Select \r\n" +
                    "              mmhead.DOCUMENTID as DocumentId, \r\n" +
                    "              mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
                    "              mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
                    "              mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n" +
                    "              mmhead.ReferenceDate as DocumentReferenceDate,\r\n" +
                    "              allocation.ObjectId as DocumentDetailId,\r\n" +
                    "              allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
                    "              allocation1.ObjectId as ObjectId\r\n" +
                    "           from TMMHead mmhead,TAllocation allocation,TAllocation allocation1 \r\n" +
                    "           where 1=1 \r\n" +
                    "              and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
                    "              and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                    "              and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                    "              and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                    "              and allocation1.ObjectTypeId = -1899997854 \r\n" +
                    "              and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                    "              and allocation.ALLOCATIONTYPE = 0 ) prepre ON ( prepre.ObjectHeaderId = pre.DocumentId and prepre.OBJECTID = pre.DocumentDetailId),\r\n" +
                    "    MITEM item,MADDRESS address,MDUTYTARIFF dutytariff,\r\n" +
                    "    MPARTYBRANCH branch,MGCM gcm,muom uom,MPORT port,mcity city\r\n" +
                    " where 1=1\r\n" +
                    "     and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                    "     and biztype.BIZTRANSACTIONCLASSID =class.BIZTRANSACTIONCLASSID\r\n" +
                    "     and head.DOCUMENTID=dutytaxview.DOCUMENTID\r\n" +
                    "     and head.PARTYID=party.PARTYID\r\n" +
                    "     and head.PARTYBRANCHID=branch.PARTYBRANCHID\r\n" +
                    "     and branch.DEFAULTADDRESSID=address.ADDRESSID\r\n" +
                    "   and address.CITYID =city.CITYID \r\n" +
                    "     and  item.VATCOMMODITYID =gcm .gcmid\r\n" +
                    "     and head.DOCUMENTID=detail.DOCUMENTID\r\n" +
                    "     and detail.SLNO=1\r\n" +
                    "     and detail.ITEMID=item.ITEMID \r\n" +
                    "     and head.TOPORTID =port.PORTID \r\n" +
                    "     and item.STOCKUOMID=uom.uomid \r\n" +
                    "     and item.DUTYTARIFFID=dutytariff.DUTYTARIFFID\r\n";


                    // The totals query reuses the detail query's FROM and WHERE but has no order
                    // by. It is grouped per document and then folded into one row of grand totals
                    // over the whole filtered set.
                    StrSql1 = "Select \r\n" +
                   "    \r\n" +
                   "            max(head.formsreceivedvalue) as FormsReceivedValue,\r\n" +
                   "            max(head.formsissuedvalue) as FormsIssuedValue,\r\n" +
                   "            max(head.TotalNetValue) as TotalNetValue,\r\n" +
                   "            max(head.TotalItemBasicValue) as TotalItemBasicValue,        \r\n" +
                   "              MAX(dutytaxview.PreDutyInput) as PreDutyInput,\r\n" +
                   "              MAX(dutytaxview.DutyBEDInput) as DutyBEDInput,\r\n" +
                   "              MAX(dutytaxview.DutyAEDInput) as DutyAEDInput,\r\n" +
                   "              MAX(dutytaxview.DutySEDInput) as DutySEDInput,\r\n" +
                   "              MAX(dutytaxview.DutyCESSInput) as DutyCESSInput,\r\n" +
                   "              MAX(dutytaxview.DutyHEDInput) as DutyHEDInput,\r\n" +
                   "              MAX(dutytaxview.DutySERTaxInput) as DutySERTaxInput,\r\n" +
                   "              MAX(dutytaxview.TaxSTInput) as TaxSTInput,\r\n" +
                   "              MAX(dutytaxview.TaxSCInput) as TaxSCInput,\r\n" +
                   "              MAX(dutytaxview.TaxASCInput) as TaxASCInput,\r\n" +
                   "              SUM(dutytaxview.PreDutyAmount) as PreDutyAmount,\r\n" +
                   "              SUM(dutytaxview.DutyCalculatedOn) as DutyCalculatedOn,\r\n" +
                   "              SUM(dutytaxview.DutyBEDAmount) as DutyBEDAmount,\r\n" +
                   "              SUM(dutytaxview.DutyAEDAmount) as DutyAEDAmount,\r\n" +
                   "              SUM(dutytaxview.DutySEDAmount) as DutySEDAmount,\r\n" +
                   "              SUM(dutytaxview.DutyCESSAmount) as DutyCESSAmount,\r\n" +
                   "              SUM(dutytaxview.DutyHEDAmount) as DutyHEDAmount,\r\n" +
                   "              SUM(dutytaxview.DutySERTaxAmount) as DutySERTaxAmount,\r\n" +
                   "              SUM(dutytaxview.PreTaxAmount) as PreTaxAmount,\r\n" +
                   "              SUM(dutytaxview.TaxCalculatedOn) as TaxCalculatedOn,\r\n" +
                   "              SUM(dutytaxview.TaxSTAmount) as TaxSTAmount,\r\n" +
                   "              SUM(dutytaxview.TaxSCAmount) as TaxSCAmount,\r\n" +
                   "              SUM(dutytaxview.TaxASCAmount) as TaxASCAmount,\r\n" +
                   "              SUM(dutytaxview.OthersAmount) as OthersAmount,\r\n" +
                   "            --GST NATURE,\r\n" +
                   "               MAX(dutytaxview.CGSTINPUT) as CGSTInput,\r\n" +
                   "               MAX(dutytaxview.SGSTINPUT) as SGSTInput,\r\n" +
                   "               MAX(dutytaxview.IGSTINPUT) as IGSTInput,\r\n" +
                   "               MAX(dutytaxview.CESSGSTINPUT) as CESSGSTInput,\r\n" +
                   "               MAX(dutytaxview.CGSTININPUT) as CGSTINInput,\r\n" +
                   "               MAX(dutytaxview.SGSTININPUT) as SGSTINInput,\r\n" +
                   "               MAX(dutytaxview.IGSTININPUT) as IGSTINInput,\r\n" +
                   "               MAX(dutytaxview.CESSGSTININPUT) as CESSGSTINInput,\r\n" +
                   "\r\n" +
                   "                SUM(dutytaxview.TAXABLEVALUE) as TaxableValue,\r\n" +
                   "               SUM(dutytaxview.CGSTAMOUNT) as CGSTAmount,\r\n" +
                   "               SUM(dutytaxview.SGSTAMOUNT) as SGSTAmount,\r\n" +
                   "               SUM(dutytaxview.IGSTAMOUNT) as IGSTAmount,\r\n" +
                   "               SUM(dutytaxview.CESSGSTAMOUNT) as CESSGSTAmount,\r\n" +
                   "               SUM(dutytaxview.CGSTINAMOUNT) as CGSTINAmount,\r\n" +
                   "               SUM(dutytaxview.SGSTINAMOUNT) as SGSTINAmount,\r\n" +
                   "               SUM(dutytaxview.IGSTINAMOUNT) as IGSTINAmount,\r\n" +
                   "               SUM(dutytaxview.CESSGSTINAMOUNT) as CESSGSTINAmount\r\n" +
                   "         from  \r\n" +
                   "             TMMHEAD head,VDUTYTAXDOCUMENT dutytaxview,MPARTY party,MTRANSACTIONTYPE transactiontype,\r\n" +
                   "             MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class,\r\n" +
                   "             TMMDetail detail \r\n" +
                   "                 LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
                   "                  mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
                   "                  mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n" +
                   "                  mmhead.ReferenceDate as DocumentReferenceDate,\r\n" +
                   "                  allocation.ObjectId as DocumentDetailId,\r\n" +
                   "                  allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
                   "                  allocation1.ObjectId as ObjectId\r\n" +
                   "                  from \r\n" +
                   "                  TMMHead mmhead,TAllocation allocation,TAllocation allocation1\r\n" +
                   "                  where 1=1 \r\n" +
                   "                  and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
                   "                  and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                   "                  and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                   "                  and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                   "                  and allocation1.ObjectTypeId = -1899997854 \r\n" +
                   "                  and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                   "                  and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = detail.DOCUMENTID and pre.OBJECTID = detail.DOCUMENTDETAILID)\r\n" +
                   "\r\n" +
                   "                      LEFT OUTER JOIN (Select \r\n" +
                   "                      mmhead.DOCUMENTID as DocumentId, \r\n" +
                   "                      mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
                   "                      mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
                   "                      mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n" +
                   "                      mmhead.ReferenceDate as DocumentReferenceDate,\r\n" +
                   "                      allocation.ObjectId as DocumentDetailId,\r\n" +
                   "                      allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
                   "                      allocation1.ObjectId as ObjectId\r\n" +
                   "                   from TMMHead mmhead,TAllocation allocation,TAllocation allocation1 \r\n" +
                   "                   where 1=1 \r\n" +
                   "                      and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
                   "                      and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                   "                      and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                   "                      and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                   "                      and allocation1.ObjectTypeId = -1899997854 \r\n" +
                   "                      and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                   "                      and allocation.ALLOCATIONTYPE = 0 ) prepre ON ( prepre.ObjectHeaderId = pre.DocumentId and prepre.OBJECTID = pre.DocumentDetailId),\r\n" +
                   "            MITEM item,MADDRESS address,MDUTYTARIFF dutytariff,\r\n" +
                   "            MPARTYBRANCH branch,MGCM gcm,muom uom,MPORT port,mcity city\r\n" +
                   "         where 1=1\r\n" +
                   "             and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                   "             and biztype.BIZTRANSACTIONCLASSID =class.BIZTRANSACTIONCLASSID\r\n" +
                   "             and head.DOCUMENTID=dutytaxview.DOCUMENTID\r\n" +
                   "             and head.PARTYID=party.PARTYID\r\n" +
                   "             and head.PARTYBRANCHID=branch.PARTYBRANCHID\r\n" +
                   "             and branch.DEFAULTADDRESSID=address.ADDRESSID\r\n" +
                   "           and address.CITYID =city.CITYID \r\n" +
                   "             and  item.VATCOMMODITYID =gcm .gcmid\r\n" +
                   "             and head.DOCUMENTID=detail.DOCUMENTID\r\n" +
                   "             and detail.SLNO=1\r\n" +
                   "             and detail.ITEMID=item.ITEMID \r\n" +
                   "             and head.TOPORTID =port.PORTID \r\n" +
                   "             and item.STOCKUOMID=uom.uomid \r\n" +
                   "             and item.DUTYTARIFFID=dutytariff.DUTYTARIFFID\r\n";
                }
                else
                {
                    // The count text keeps the same FROM and WHERE as the detail query, so the
                    // criteria, Type conditions, grouping and HAVING appended below filter it the
                    // same way. The explicit LEFT OUTER JOINs bind to detail before the
                    // comma-separated tables, so their ON clauses can refer only to detail and the
                    // derived tables pre and prepre.
                    StrSql = "Select \r\n" +
                    "               Count(*)\r\n" +
                    "          from  \r\n" +
                    "                TMMHEAD head,VDUTYTAXDOCUMENT dutytaxview,MPARTY party,MTRANSACTIONTYPE transactiontype,\r\n" +
                    "                MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class,\r\n" +
                    "                TMMDetail detail \r\n" +
                    "                    LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
                    "                     mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
                    "                     mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n" +
                    "                     mmhead.ReferenceDate as DocumentReferenceDate,\r\n" +
                    "                     allocation.ObjectId as DocumentDetailId,\r\n" +
                    "                     allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
                    "                     allocation1.ObjectId as ObjectId\r\n" +
                    "                     from \r\n" +
                    "                     TMMHead mmhead,TAllocation allocation,TAllocation allocation1\r\n" +
                    "                     where 1=1 \r\n" +
                    "                     and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
                    "                     and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                    "                     and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                    "                     and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                    "                     and allocation1.ObjectTypeId = -1899997854 \r\n" +
                    "                     and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                    "                     and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = detail.DOCUMENTID and pre.OBJECTID = detail.DOCUMENTDETAILID)\r\n" +
                    "\r\n" +
                    "                         LEFT OUTER JOIN (Select \r\n" +
                    "                         mmhead.DOCUMENTID as DocumentId, \r\n" +
                    "                         mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
                    "                         mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
                    "                         mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n" +
                    "                         mmhead.ReferenceDate as DocumentReferenceDate,\r\n" +
                    "                         allocation.ObjectId as DocumentDetailId,\r\n" +
                    "                         allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
                    "                         allocation1.ObjectId as ObjectId\r\n" +
                    "                      from TMMHead mmhead,TAllocation allocation,TAllocation allocation1 \r\n" +
                    "                      where 1=1 \r\n" +
                    "                         and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
                    "                         and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                    "                         and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                    "                         and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                    "                         and allocation1.ObjectTypeId = -1899997854 \r\n" +
                    "                         and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                    "                         and allocation.ALLOCATIONTYPE = 0 ) prepre ON ( prepre.ObjectHeaderId = pre.DocumentId and prepre.OBJECTID = pre.DocumentDetailId),\r\n" +
                    "               MITEM item,MADDRESS address,MDUTYTARIFF dutytariff,\r\n" +
                    "               MPARTYBRANCH branch,MGCM gcm,muom uom,MPORT port,mcity city\r\n" +
                    "          where 1=1\r\n" +
                    "                and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                    "                and biztype.BIZTRANSACTIONCLASSID =class.BIZTRANSACTIONCLASSID\r\n" +
                    "                and head.DOCUMENTID=dutytaxview.DOCUMENTID\r\n" +
                    "                and head.PARTYID=party.PARTYID\r\n" +
                    "                and head.PARTYBRANCHID=branch.PARTYBRANCHID\r\n" +
                    "                and branch.DEFAULTADDRESSID=address.ADDRESSID\r\n" +
                    "              and address.CITYID =city.CITYID \r\n" +
                    "                and  item.VATCOMMODITYID =gcm .gcmid\r\n" +
                    "                and head.DOCUMENTID=detail.DOCUMENTID\r\n" +
                    "                and detail.SLNO=1\r\n" +
                    "                and detail.ITEMID=item.ITEMID \r\n" +
                    "                and head.TOPORTID =port.PORTID \r\n" +
                    "                and item.STOCKUOMID=uom.uomid \r\n" +
                    "                and item.DUTYTARIFFID=dutytariff.DUTYTARIFFID\r\n";


                    // Totals text is built in this mode as well, so the shared steps below can
                    // treat both strings the same way. Here the header values use sum rather than
                    // max within each document group.
                    StrSql1 = "Select \r\n" +
                   "    \r\n" +
                   "            sum(head.formsreceivedvalue) as FormsReceivedValue,\r\n" +
                   "            sum(head.formsissuedvalue) as FormsIssuedValue,\r\n" +
                   "            sum(head.TotalNetValue) as TotalNetValue,\r\n" +
                   "            sum(head.TotalItemBasicValue) as TotalItemBasicValue,        \r\n" +
                   "              MAX(dutytaxview.PreDutyInput) as PreDutyInput,\r\n" +
                   "              MAX(dutytaxview.DutyBEDInput) as DutyBEDInput,\r\n" +
                   "              MAX(dutytaxview.DutyAEDInput) as DutyAEDInput,\r\n" +
                   "              MAX(dutytaxview.DutySEDInput) as DutySEDInput,\r\n" +
                   "              MAX(dutytaxview.DutyCESSInput) as DutyCESSInput,\r\n" +
                   "              MAX(dutytaxview.DutyHEDInput) as DutyHEDInput,\r\n" +
                   "              MAX(dutytaxview.DutySERTaxInput) as DutySERTaxInput,\r\n" +
                   "              MAX(dutytaxview.TaxSTInput) as TaxSTInput,\r\n" +
                   "              MAX(dutytaxview.TaxSCInput) as TaxSCInput,\r\n" +
                   "              MAX(dutytaxview.TaxASCInput) as TaxASCInput,\r\n" +
                   "              SUM(dutytaxview.PreDutyAmount) as PreDutyAmount,\r\n" +
                   "              SUM(dutytaxview.DutyCalculatedOn) as DutyCalculatedOn,\r\n" +
                   "              SUM(dutytaxview.DutyBEDAmount) as DutyBEDAmount,\r\n" +
                   "              SUM(dutytaxview.DutyAEDAmount) as DutyAEDAmount,\r\n" +
                   "              SUM(dutytaxview.DutySEDAmount) as DutySEDAmount,\r\n" +
                   "              SUM(dutytaxview.DutyCESSAmount) as DutyCESSAmount,\r\n" +
                   "              SUM(dutytaxview.DutyHEDAmount) as DutyHEDAmount,\r\n" +
                   "              SUM(dutytaxview.DutySERTaxAmount) as DutySERTaxAmount,\r\n" +
                   "              SUM(dutytaxview.PreTaxAmount) as PreTaxAmount,\r\n" +
                   "              SUM(dutytaxview.TaxCalculatedOn) as TaxCalculatedOn,\r\n" +
                   "              SUM(dutytaxview.TaxSTAmount) as TaxSTAmount,\r\n" +
                   "              SUM(dutytaxview.TaxSCAmount) as TaxSCAmount,\r\n" +
                   "              SUM(dutytaxview.TaxASCAmount) as TaxASCAmount,\r\n" +
                   "              SUM(dutytaxview.OthersAmount) as OthersAmount,\r\n" +
                   "            --GST NATURE,\r\n" +
                   "               MAX(dutytaxview.CGSTINPUT) as CGSTInput,\r\n" +
                   "               MAX(dutytaxview.SGSTINPUT) as SGSTInput,\r\n" +
                   "               MAX(dutytaxview.IGSTINPUT) as IGSTInput,\r\n" +
                   "               MAX(dutytaxview.CESSGSTINPUT) as CESSGSTInput,\r\n" +
                   "               MAX(dutytaxview.CGSTININPUT) as CGSTINInput,\r\n" +
                   "               MAX(dutytaxview.SGSTININPUT) as SGSTINInput,\r\n" +
                   "               MAX(dutytaxview.IGSTININPUT) as IGSTINInput,\r\n" +
                   "               MAX(dutytaxview.CESSGSTININPUT) as CESSGSTINInput,\r\n" +
                   "\r\n" +
                   "                SUM(dutytaxview.TAXABLEVALUE) as TaxableValue,\r\n" +
                   "               SUM(dutytaxview.CGSTAMOUNT) as CGSTAmount,\r\n" +
                   "               SUM(dutytaxview.SGSTAMOUNT) as SGSTAmount,\r\n" +
                   "               SUM(dutytaxview.IGSTAMOUNT) as IGSTAmount,\r\n" +
                   "               SUM(dutytaxview.CESSGSTAMOUNT) as CESSGSTAmount,\r\n" +
                   "               SUM(dutytaxview.CGSTINAMOUNT) as CGSTINAmount,\r\n" +
                   "               SUM(dutytaxview.SGSTINAMOUNT) as SGSTINAmount,\r\n" +
                   "               SUM(dutytaxview.IGSTINAMOUNT) as IGSTINAmount,\r\n" +
                   "               SUM(dutytaxview.CESSGSTINAMOUNT) as CESSGSTINAmount\r\n" +
                   "         from  \r\n" +
                   "             TMMHEAD head,VDUTYTAXDOCUMENT dutytaxview,MPARTY party,MTRANSACTIONTYPE transactiontype,\r\n" +
                   "             MBIZTRANSACTIONTYPE biztype,MBIZTRANSACTIONCLASS class,\r\n" +
                   "             TMMDetail detail \r\n" +
                   "                 LEFT OUTER JOIN (Select mmhead.DOCUMENTID as DocumentId,mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
                   "                  mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
                   "                  mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n" +
                   "                  mmhead.ReferenceDate as DocumentReferenceDate,\r\n" +
                   "                  allocation.ObjectId as DocumentDetailId,\r\n" +
                   "                  allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
                   "                  allocation1.ObjectId as ObjectId\r\n" +
                   "                  from \r\n" +
                   "                  TMMHead mmhead,TAllocation allocation,TAllocation allocation1\r\n" +
                   "                  where 1=1 \r\n" +
                   "                  and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
                   "                  and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                   "                  and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                   "                  and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                   "                  and allocation1.ObjectTypeId = -1899997854 \r\n" +
                   "                  and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                   "                  and allocation.ALLOCATIONTYPE = 0 ) pre ON ( pre.ObjectHeaderId = detail.DOCUMENTID and pre.OBJECTID = detail.DOCUMENTDETAILID)\r\n" +
                   "\r\n" +
                   "                      LEFT OUTER JOIN (Select \r\n" +
                   "                      mmhead.DOCUMENTID as DocumentId, \r\n" +
                   "                      mmhead.DOCUMENTDATE as DocumentDate,\r\n" +
                   "                      mmhead.DOCUMENTNUMBER as DocumentNumber,\r\n" +
                   "                      mmhead.ReferenceNumber as DocumentReferenceNumber,\r\n" +
                   "                      mmhead.ReferenceDate as DocumentReferenceDate,\r\n" +
                   "                      allocation.ObjectId as DocumentDetailId,\r\n" +
                   "                      allocation1.ObjectHeaderId as ObjectHeaderId,\r\n" +
                   "                      allocation1.ObjectId as ObjectId\r\n" +
                   "                   from TMMHead mmhead,TAllocation allocation,TAllocation allocation1 \r\n" +
                   "                   where 1=1 \r\n" +
                   "                      and mmhead.BizTransactionTypeId = allocation.BizTransactionTypeId\r\n" +
                   "                      and mmhead.DOCUMENTID = allocation.ObjectHeaderId \r\n" +
                   "                      and allocation.ALLOCATIONID = allocation1.AllotedAllocationId \r\n" +
                   "                      and allocation1.ObjectHeaderTypeId = -1899997952 \r\n" +
                   "                      and allocation1.ObjectTypeId = -1899997854 \r\n" +
                   "                      and allocation1.ALLOCATIONTYPE = 1 \r\n" +
                   "                      and allocation.ALLOCATIONTYPE = 0 ) prepre ON ( prepre.ObjectHeaderId = pre.DocumentId and prepre.OBJECTID = pre.DocumentDetailId),\r\n" +
                   "            MITEM item,MADDRESS address,MDUTYTARIFF dutytariff,\r\n" +
                   "            MPARTYBRANCH branch,MGCM gcm,muom uom,MPORT port,mcity city\r\n" +
                   "         where 1=1\r\n" +
                   "             and head.BIZTRANSACTIONTYPEID=biztype.BIZTRANSACTIONTYPEID\r\n" +
                   "             and biztype.BIZTRANSACTIONCLASSID =class.BIZTRANSACTIONCLASSID\r\n" +
                   "             and head.DOCUMENTID=dutytaxview.DOCUMENTID\r\n" +
                   "             and head.PARTYID=party.PARTYID\r\n" +
                   "             and head.PARTYBRANCHID=branch.PARTYBRANCHID\r\n" +
                   "             and branch.DEFAULTADDRESSID=address.ADDRESSID\r\n" +
                   "           and address.CITYID =city.CITYID \r\n" +
                   "             and  item.VATCOMMODITYID =gcm .gcmid\r\n" +
                   "             and head.DOCUMENTID=detail.DOCUMENTID\r\n" +
                   "             and detail.SLNO=1\r\n" +
                   "             and detail.ITEMID=item.ITEMID \r\n" +
                   "             and head.TOPORTID =port.PORTID \r\n" +
                   "             and item.STOCKUOMID=uom.uomid \r\n" +
                   "             and item.DUTYTARIFFID=dutytariff.DUTYTARIFFID\r\n";
                }
                // ApplyCenvatRegister is applied to the request criteria and then to the logged-in
                // user's UserCriteriaDTO, on both statements, so the totals cover the same
                // documents the listing can show. Further "and" conditions are appended straight
                // after its output, so it must leave the text open inside the WHERE clause, before
                // any group by.
                StrSql = ApplyCenvatRegister(StrSql, CriteriaDTO, LoginDTO);
                StrSql = ApplyCenvatRegister(StrSql, LoginDTO.UserCriteriaDTO, LoginDTO);
                StrSql1 = ApplyCenvatRegister(StrSql1, CriteriaDTO, LoginDTO);
                StrSql1 = ApplyCenvatRegister(StrSql1, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Type 0 joins transactiontype through the duty transaction type. Without this
                // condition, transactiontype would pair with every header row and multiply every
                // summed amount by the number of transaction types. Only Type 0 and 1 add a join
                // here.
                if (Type == 0)
                {
                    // This text comes after the ApplyCenvatRegister output and is still inside the
                    // WHERE clause, which is why it begins with "and".
                    StrSql += "   and head.DutyTransactionTypeId= transactiontype.transactiontypeId \r\n";

                    // Header rows with DutyTransactionTypeId -1 are excluded unless a
                    // business-transaction filter was found. Example: criteria with only PartyId
                    // leave biztood at 0, so this line is added.
                    if (biztood == 0)
                    {
                        StrSql += "   and head.DutyTransactionTypeId <> -1\r\n";
                    }
                    // The same conditions go into the totals statement, which keeps its document
                    // set identical to the detail query's.
                    StrSql1 += "   and head.DutyTransactionTypeId= transactiontype.transactiontypeId \r\n";

                    if (biztood == 0)
                    {
                        StrSql1 += "   and head.DutyTransactionTypeId <> -1\r\n";
                    }
                }
                // Type 1 mirrors the block above using TaxTransactionTypeId instead of the duty
                // id.
                if (Type == 1)
                {
                    StrSql += "   and head.TaxTransactionTypeId = transactiontype.transactiontypeId \r\n";
                    if (biztood == 0)
                    {
                        // Example: Type 1 with no business-transaction filter excludes headers
                        // whose TaxTransactionTypeId is -1, even if their duty id is set.
                        StrSql += "   and head.TaxTransactionTypeId <> -1\r\n";
                    }
                    StrSql1 += "   and head.TaxTransactionTypeId = transactiontype.transactiontypeId \r\n";
                    if (biztood == 0)
                    {
                        StrSql1 += "   and head.TaxTransactionTypeId <> -1\r\n";
                    }
                }
                // The group by lists every non-aggregated select column, so each group yields one
                // row of summed and maxed amounts. This includes both transaction type id columns
                // read by the CASE on :type. head.DocumentId is included, which is what lets the
                // grouped query be ordered by it. A plain column added to the SELECT must be added
                // here too.
                StrSql += " group by \r\n";
                StrSql += "  head.DocumentDate,head.DocumentNumber,head.PARTYREFERENCEDATE,head.PARTYREFERENCENUMBER,head.DutyTransactionTypeId,\r\n";
                StrSql += "  head.TaxTransactionTypeId,transactiontype.TransactionTypeCode,transactiontype.TransactionTypeName,\r\n";
                StrSql += "  head.PartyId,party.PartyCode,party.PartyName,head.TotalNetValue,head.TotalItemBasicValue,head.TotalQuantity,\r\n";
                StrSql += "  detail.ProductDescription,address.EXCISEREGISTERNUMBER,dutytariff.DutyTariffCode,uom.uomcode,transactiontype.VATCATEGORY,transactiontype.VATSECTION,\r\n";
                StrSql += "  branch .PARTYBRANCHCODE , item.VATCOMMODITYID ,gcm.GCMCODE ,branch .PARTYBRANCHNAME ,address.VATTINNUMBER ,address.VATCSTNUMBER, \r\n";
                // pre and prepre columns take part in grouping. A first detail line linked to two
                // predecessor documents therefore gives two rows for the same document, each with
                // its own set of sums.
                StrSql += "  pre.DocumentId,pre.DocumentDate,head.DocumentId,pre.DocumentNumber,class.BIZTRANSACTIONCLASSCODE,biztype.BIZTRANSACTIONCLASSID, \r\n";
                StrSql += "  head.REFERENCEDATE,head.REFERENCENUMBER,address.addressline1,address.ADDRESSLINE2,address.ADDRESSLINE3, \r\n";
                StrSql += "  head.LRNUMBER,port.PORTCODE,detail.REQUIREDDELIVERYDATE,prepre.DocumentNumber,prepre.DocumentDate,detail.TRANSACTIONACTUALQUANTITY,head.formsissuedstatus,head.formsreceivedstatus, \r\n";
                // Forms status, type, value and number are grouped as plain header columns, so
                // they appear as stored rather than summed.
                StrSql += " head.formsreceivedtype,head.formsissuedtype,head.formsreceivedvalue,head.formsreceivednumber,address.CITYID,city.CITYCODE,city.cityname,head.formsissuedvalue,head.formsissuednumber\r\n";
                // Example: a document with three view rows and TotalNetValue 1000 contributes 1000
                // through the inner MAX, not 3000. Adding a second document with 500 gives a grand
                // total of 1500.
                StrSql1 += " group by head.DocumentId \r\n";

                // With havingcondition 0 and Type 0, a document is kept only when its six summed
                // duty amounts add up to something other than zero. Example: BED 100 and HED -100
                // with the rest zero sum to 0, so the document is dropped even though single
                // amounts are non-zero. If any of the sums is NULL, the whole expression is NULL
                // and the row is dropped as well.
                if (Type == 0)
                {
                    if (havingcondition == 0)
                    {
                        // HAVING must follow GROUP BY because it tests aggregates per group. For
                        // that reason it cannot be part of the WHERE text above.
                        StrSql += " having \r\n";
                        StrSql += "    (SUM(dutytaxview.DutyBEDAmount)+SUM(dutytaxview.DutyAEDAmount)+SUM(dutytaxview.DutySEDAmount)+SUM(dutytaxview.DutyCESSAmount)+SUM(dutytaxview.DutyHEDAmount)+SUM(dutytaxview.DutySERTaxAmount))  <> 0 \r\n";

                        // The totals statement gets the same HAVING, so the grand totals add up
                        // only the documents that the listing shows.
                        StrSql1 += " having \r\n";
                        StrSql1 += "    (SUM(dutytaxview.DutyBEDAmount)+SUM(dutytaxview.DutyAEDAmount)+SUM(dutytaxview.DutySEDAmount)+SUM(dutytaxview.DutyCESSAmount)+SUM(dutytaxview.DutyHEDAmount)+SUM(dutytaxview.DutySERTaxAmount))  <> 0 \r\n";
                    }
                }
                // Type 1 applies the same rule to the three tax amounts ST, SC and ASC. GST and
                // Others amounts count for neither Type.
                if (Type == 1)
                {
                    if (havingcondition == 0)
                    {
                        StrSql += " having \r\n";
                        // Example: ST 50, SC 0 and ASC 0 sum to 50, so the document stays. ST 0
                        // with the others NULL makes the expression NULL, so it is dropped.
                        StrSql += "    (SUM(dutytaxview.TaxSTAmount)+SUM(dutytaxview.TaxSCAmount)+SUM(dutytaxview.TaxASCAmount)) <> 0 \r\n";

                        StrSql1 += " having \r\n";
                        StrSql1 += "    (SUM(dutytaxview.TaxSTAmount)+SUM(dutytaxview.TaxSCAmount)+SUM(dutytaxview.TaxASCAmount)) <> 0 \r\n";
                    }
                }


                // Ordering by DocumentId gives paging a fixed sequence, so FirstNumber and
                // MaxResult select consistent pages. Only the detail query is ordered, because the
                // totals query returns a single aggregate row.
                // The totals query is grouped per document, so the outer select folds those
                // document rows into the single grand-totals row.
                StrSql1 = "Select sum(totals.FormsReceivedValue) as FormsReceivedValue,sum(totals.FormsIssuedValue) as FormsIssuedValue,\r\n" +
                "  sum(totals.TotalNetValue) as TotalNetValue,sum(totals.TotalItemBasicValue) as TotalItemBasicValue,\r\n" +
                "  MAX(totals.PreDutyInput) as PreDutyInput,MAX(totals.DutyBEDInput) as DutyBEDInput,MAX(totals.DutyAEDInput) as DutyAEDInput,\r\n" +
                "  MAX(totals.DutySEDInput) as DutySEDInput,MAX(totals.DutyCESSInput) as DutyCESSInput,MAX(totals.DutyHEDInput) as DutyHEDInput,\r\n" +
                "  MAX(totals.DutySERTaxInput) as DutySERTaxInput,MAX(totals.TaxSTInput) as TaxSTInput,MAX(totals.TaxSCInput) as TaxSCInput,MAX(totals.TaxASCInput) as TaxASCInput,\r\n" +
                "  SUM(totals.PreDutyAmount) as PreDutyAmount,SUM(totals.DutyCalculatedOn) as DutyCalculatedOn,SUM(totals.DutyBEDAmount) as DutyBEDAmount,\r\n" +
                "  SUM(totals.DutyAEDAmount) as DutyAEDAmount,SUM(totals.DutySEDAmount) as DutySEDAmount,SUM(totals.DutyCESSAmount) as DutyCESSAmount,\r\n" +
                "  SUM(totals.DutyHEDAmount) as DutyHEDAmount,SUM(totals.DutySERTaxAmount) as DutySERTaxAmount,SUM(totals.PreTaxAmount) as PreTaxAmount,\r\n" +
                "  SUM(totals.TaxCalculatedOn) as TaxCalculatedOn,SUM(totals.TaxSTAmount) as TaxSTAmount,SUM(totals.TaxSCAmount) as TaxSCAmount,\r\n" +
                "  SUM(totals.TaxASCAmount) as TaxASCAmount,SUM(totals.OthersAmount) as OthersAmount,\r\n" +
                "  MAX(totals.CGSTInput) as CGSTInput,MAX(totals.SGSTInput) as SGSTInput,MAX(totals.IGSTInput) as IGSTInput,MAX(totals.CESSGSTInput) as CESSGSTInput,\r\n" +
                "  MAX(totals.CGSTINInput) as CGSTINInput,MAX(totals.SGSTINInput) as SGSTINInput,MAX(totals.IGSTINInput) as IGSTINInput,MAX(totals.CESSGSTINInput) as CESSGSTINInput,\r\n" +
                "  SUM(totals.TaxableValue) as TaxableValue,SUM(totals.CGSTAmount) as CGSTAmount,SUM(totals.SGSTAmount) as SGSTAmount,SUM(totals.IGSTAmount) as IGSTAmount,\r\n" +
                "  SUM(totals.CESSGSTAmount) as CESSGSTAmount,SUM(totals.CGSTINAmount) as CGSTINAmount,SUM(totals.SGSTINAmount) as SGSTINAmount,\r\n" +
                "  SUM(totals.IGSTINAmount) as IGSTINAmount,SUM(totals.CESSGSTINAmount) as CESSGSTINAmount\r\n" +
                " from (\r\n" + StrSql1 + "\r\n) totals \r\n";

                // This is appended after the totals statement has been wrapped, so only StrSql
                // receives it. It also comes after group by and having, where ORDER BY has to sit.
                StrSql += " order by \r\n";
                StrSql += " head.DocumentId \r\n";

                // The two arrays are parallel: "type" goes with Type and "sectiontype" with
                // sectiontype. A new parameter has to be added to both at the same position.
                string[] strParList = { "type", "sectiontype" };
                object[] strVaList = { Type, sectiontype };

                // Named parameters are handled only once both statements are complete, so this
                // step sees every fragment appended above, including the criteria text.
                StrSql = CommonFunctionFrameDAL.ChangedByNamedParam(StrSql, strParList, strVaList);
                StrSql1 = CommonFunctionFrameDAL.ChangedByNamedParam(StrSql1, strParList, strVaList);

                // In listing mode both statements are run; in count mode only the count statement
                // is handed to the database.
                if (!Count)
                {
                    // The select aliases line up with CenvatRegisterDTO properties; for example,
                    // PreDutyAmount is read back from the totals row below. Only this query
                    // receives the caller's page window.
                    List<CenvatRegisterDTO> RecordList = GenericFrameDAL.ExceuteSelectQuery<CenvatRegisterDTO>(StrSql, LoginDTO,
                                FirstNumber, MaxResult, null);

                    // Totals are read with -1 for both paging arguments instead of the caller's
                    // window, so every page gets the same grand totals.
                    List<CenvatRegisterDTO> RecordList1 = GenericFrameDAL.ExceuteSelectQuery<CenvatRegisterDTO>(StrSql1, LoginDTO, 
                                -1, -1, null);

                    // Every row on the page is given the same grand totals from the first totals
                    // row, so overall figures can be shown next to any page. If the totals list is
                    // empty, the Total fields keep the values the DTO was built with.
                    for (int i = 0; i < RecordList.Count; i++)
                    {
                        if (RecordList1.Count > 0)
                        {
                            // Only amounts and values are copied here. The MAX Input columns of
                            // the totals row are not transferred onto the detail rows.
                            RecordList[i].TotalPreDutyAmount = RecordList1[0].PreDutyAmount;
                            RecordList[i].TotalDutyBEDAmount = RecordList1[0].DutyBEDAmount;
                            RecordList[i].TotalDutyAEDAmount = RecordList1[0].DutyAEDAmount;
                            RecordList[i].TotalDutySEDAmount = RecordList1[0].DutySEDAmount;
                            RecordList[i].TotalDutyCESSAmount = RecordList1[0].DutyCESSAmount;
                            RecordList[i].TotalDutyHEDAmount = RecordList1[0].DutyHEDAmount;
                            RecordList[i].TotalDutySERTaxAmount = RecordList1[0].DutySERTaxAmount;
                            RecordList[i].TotalPreTaxAmount = RecordList1[0].PreTaxAmount;
                            RecordList[i].TotalTaxSTAmount = RecordList1[0].TaxSTAmount;
                            RecordList[i].TotalTaxSCAmount = RecordList1[0].TaxSCAmount;
                            RecordList[i].TotalTaxASCAmount = RecordList1[0].TaxASCAmount;
                            RecordList[i].TotalOthersAmount = RecordList1[0].OthersAmount;
                            RecordList[i].TotalDutyCalculatedOn = RecordList1[0].DutyCalculatedOn;
                            RecordList[i].TotalTaxCalculatedOn = RecordList1[0].TaxCalculatedOn;
                            // TotalItemValue receives the summed TotalNetValue, and
                            // TotalTotalItemBasicValue the summed TotalItemBasicValue, so the
                            // property names differ from the source columns.
                            RecordList[i].TotalItemValue = RecordList1[0].TotalNetValue;
                            RecordList[i].TotalTotalItemBasicValue = RecordList1[0].TotalItemBasicValue;
                            RecordList[i].TotalFormsReceivedValue = RecordList1[0].FormsReceivedValue;
                            RecordList[i].TotalFormsIssuedValue = RecordList1[0].FormsIssuedValue;
                            RecordList[i].TotalCGSTAmount = RecordList1[0].CGSTAmount;
                            RecordList[i].TotalSGSTAmount = RecordList1[0].SGSTAmount;
                            RecordList[i].TotalIGSTAmount = RecordList1[0].IGSTAmount;
                            RecordList[i].TotalCESSGSTAmount = RecordList1[0].CESSGSTAmount;
                            RecordList[i].TotalCGSTINAmount = RecordList1[0].CGSTINAmount;
                            RecordList[i].TotalSGSTINAmount = RecordList1[0].SGSTINAmount;
                            RecordList[i].TotalIGSTINAmount = RecordList1[0].IGSTINAmount;
                            RecordList[i].TotalCESSGSTINAmount = RecordList1[0].CESSGSTINAmount;
                            RecordList[i].TotalTaxableValue = RecordList1[0].TaxableValue;
                        }
                    }

                    // sectiontype is stamped on each row and is 1 unless the criteria supplied
                    // another value. An empty page stays an empty list.
                    for (int i = 0; i < RecordList.Count; i++)
                    {
                        RecordList[i].SectionType = sectiontype;
                    }


                    // Rows come back in head.DocumentId order, with totals and SectionType filled
                    // in.
                    return RecordList;
                }
                else
                {
                    List<CenvatRegisterDTO> RecordList = new List<CenvatRegisterDTO>();
                    // The DTO is new, so every field except NumberOfRecords keeps its default
                    // value.
                    CenvatRegisterDTO objDTO = new CenvatRegisterDTO();
                    // The count statement carries the same criteria, Type conditions, grouping and
                    // HAVING as the listing. It is passed to TotalCountSql with true, and only the
                    // integer result is kept.
                    int rowCount = GenericFrameDAL.TotalCountSql(StrSql, LoginDTO, true);
                    objDTO.NumberOfRecords = rowCount;
                    RecordList.Add(objDTO);
                    // Callers read the count from the single element, as
                    // RecordList[0].NumberOfRecords.
                    return RecordList;
                }

            }
            catch (Exception ex)
            {
                // The caught exception goes back to the caller, and the finally block below still
                // runs before it leaves.
                throw ex;
            }
            finally
            {
                // This runs on both the return path and the throw path, and only clears the two
                // local helper references.
                GenericFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }


        
    }
}

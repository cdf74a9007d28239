/*
 * Builds and runs a duty, tax, GST and TCS report over documents, either as one page of rows with
 * grand totals or as a row count. The SQL text comes from inline templates picked by Type: 0 and 1
 * read the VDUTYTAXDOCUMENT view one row per document, while 2, 3 and 4 read TMMCHARGESPIVOT
 * grouped by party or contact (2 and 4) or by document and rate (3). The text is built in a fixed
 * order: base joins, criteria from the request and then from the login, an optional
 * organization-group filter, then GROUP BY, HAVING and ORDER BY. In count mode the query closes as
 * a derived table that is counted. Otherwise a second totals query, with no GROUP BY, is run and
 * its single row is copied onto every row of the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace TalraVia.CustomCode.DutyTax
{
    using MMHead = TalraVia.DTO.MMHead;
    public partial class DutyTaxDAL : IDutyTaxDAL
    {
        #region Get Methods
        /// <summary>
        /// Type picks the report shape; FirstNumber and MaxResult page the row query only, and
        /// Count switches to returning one DTO whose NumberOfRecords holds the row count.
        /// </summary>
        public List<MMHead.DutyDocumentLevelReportDTO> GetDutyDocumentLevel(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Used only in count mode, to run the wrapped count query through TotalCountSql.
            Evrenia.FrameworkDAL.GenericClassDAL.IGenericFrameDAL serviceInstance = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            IGenericLazyLoadingFrameDAL objGenericLazyLoadingFrameDAL = null;
            // Used near the end to put the named parameters into both query texts before they run.
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL commonFunctionFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            try
            {
                // Built inside the try with the caller's login, and used to run both the page
                // query and the totals query when Count is false.
                objGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                int IsPartyGroup = 0;
                // Stays empty unless a criteria attribute named ougroupid supplies a value, and an
                // empty string means no organization-group filter is added later.
                string strOUGroupId = "";

                // Retrive Ou Details
                for (int j = 0; j < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; j++)
                {
                    // Field names are lowered before comparison, so any casing matches. The loop
                    // needs SectionCriteriaList to hold at least one section and each FieldName to
                    // be non-null, since ToLower is called on it.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionid")
                    {
                        IsPartyGroup = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid")
                    {
                        IsPartyGroup = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionclassid")
                    {
                        IsPartyGroup = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactionsubclassid")
                    {
                        IsPartyGroup = 1;
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "ougroupid".ToLower())
                    {
                        // If several attributes are named ougroupid, the last one in the list wins
                        // because each match overwrites the earlier value.
                        strOUGroupId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);
                    }
                }
                // Keeps only digits, commas and hyphens, because this text is pasted straight into
                // an IN list later. For example "12, 15" becomes "12,15", and "abc" becomes empty,
                // which turns the filter off.
                strOUGroupId = new string(strOUGroupId.Where(ch => char.IsDigit(ch) || ch == ',' || ch == '-').ToArray());
                // tempSqlTotalSum is assigned only in the non-count branches, so in count mode it
                // stays empty and is never run.
                String tempSql = " ", tempSqlTotalSum = "";
                // Types 0 and 1 share one template. The :type parameter drives a CASE that reads
                // DutyTransactionTypeId for 0 and TaxTransactionTypeId for 1, both to show
                // TransactionTypeId and to join mTransactionType.
                if (Type == 0 || Type == 1)
                {
                    if (!Count)
                    {
                        // Column aliases must match properties of DutyDocumentLevelReportDTO.
                        // DocumentValue adds BillValue only on view rows with SlNo 1, so if a
                        // document has view rows with SlNo 1, 2 and 3 and a BillValue of 500, it
                        // adds 500 rather than 1500. The MAX columns give the highest rate seen in
                        // the group, and the SUM columns add amounts across the document's view
                        // rows.
                        tempSql = @"Select 
            mmhead.documentDate as DocumentDate,
            mmhead.documentId as DocumentId,
             mmhead.ReferenceDate as ReferenceDate,
              mmhead.documentNumber as DocumentNumber,
              mmhead.ReferenceNumber as ReferenceNumber,
              mmhead.PartyReferenceNumber as PartyReferenceNumber,
              mmhead.PartyReferenceDate as PartyReferenceDate,
               mmhead.LRNumber as LRNumber,
              mmhead.LRDate as LRDate,
              party.partyCode as PartyCode,
              party.partyName as PartyName,
              st.GSTStateCode as POS,
              st.stateCode as StateCode,

               daddress.ADDRESSLine1+' '+daddress.ADDRESSLine2+' '+daddress.ADDRESSLine3+' '+daddress.ADDRESSLine4+' '+daddress.ADDRESSLine5 as Address,
             daddress.VATCSTNumber as VATCSTNumber,
             daddress.VATTINNumber as VATTINNumber,

             daddress.GSTIn as GSTINNumber,
             case :type 
                 when 0 then mmhead.DutyTransactionTypeId
                 when 1 then mmhead.TaxTransactionTypeId
             end as TransactionTypeId,
             transactiontype.transactiontypeCode as TransactionTypeCode,
             transactiontype.transactiontypeName as TransactionTypeName,
             biztransactiontype.BIZTransactionClassId as BIZTransactionClassId,
             Sum(case when dutytaxview.SlNo=1 then mmhead.BillValue else 0 end ) as DocumentValue,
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
             MAX(dutytaxview.SGSTTCSINPUT) as SGSTTCSINPUT,
             MAX(dutytaxview.CGSTTCSINPUT) as CGSTTCSINPUT,
             MAX(dutytaxview.IGSTTCSININPUT) as IGSTTCSININPUT,

             SUM(dutytaxview.CGSTAMOUNT) as CGSTAmount,
             SUM(dutytaxview.SGSTAMOUNT) as SGSTAmount,
             SUM(dutytaxview.IGSTAMOUNT) as IGSTAmount,
             SUM(dutytaxview.CESSGSTAMOUNT) as CESSGSTAmount,
             SUM(dutytaxview.CGSTINAMOUNT) as CGSTINAmount,
             SUM(dutytaxview.SGSTINAMOUNT) as SGSTINAmount,
             SUM(dutytaxview.IGSTINAMOUNT) as IGSTINAmount,
             SUM(dutytaxview.CESSGSTINAMOUNT) as CESSGSTINAmount,
             SUM(dutytaxview.CGSTTCSAMOUNT) as CGSTTCSAMOUNT,
             SUM(dutytaxview.SGSTTCSAMOUNT) as SGSTTCSAMOUNT,
             SUM(dutytaxview.IGSTTCSAMOUNT) as IGSTTCSAMOUNT,
              SUM(dutytaxview.TAXABLEVALUE) as TaxableValue
           from 
             tmmHead mmhead,VDUTYTAXDOCUMENT dutytaxview,mParty party,mTransactionType transactiontype,mBIZTransactionType biztransactiontype,maddress daddress,mState st
           where 1=1
             and mmhead.DocumentId = dutytaxview.DocumentId
             and mmhead.PartyId = party.PartyId
             and mmhead.BizTransactionTypeId = biztransactiontype.biztransactiontypeId 
          and party.defaultaddressid=daddress.addressid
            and daddress.stateid=st.stateid
            and transactiontype.TRANSACTIONTYPEID = case :type
                 when 0 then mmhead.DutyTransactionTypeId
                 when 1 then mmhead.TaxTransactionTypeId
             end
";
                        // Same aggregates as the row query, plus BasicValue, but without the
                        // address and state joins and with no GROUP BY appended later. The whole
                        // filtered set therefore forms one group and yields at most one totals
                        // row.
                        tempSqlTotalSum = @"Select 
            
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
               MAX(dutytaxview.SGSTTCSINPUT) as SGSTTCSINPUT,
               MAX(dutytaxview.CGSTTCSINPUT) as CGSTTCSINPUT,
               MAX(dutytaxview.IGSTTCSININPUT) as IGSTTCSININPUT,
              
               SUM(dutytaxview.CGSTAMOUNT) as CGSTAmount,
               SUM(dutytaxview.SGSTAMOUNT) as SGSTAmount,
               SUM(dutytaxview.IGSTAMOUNT) as IGSTAmount,
               SUM(dutytaxview.CESSGSTAMOUNT) as CESSGSTAmount,
               SUM(dutytaxview.CGSTINAMOUNT) as CGSTINAmount,
               SUM(dutytaxview.SGSTINAMOUNT) as SGSTINAmount,
               SUM(dutytaxview.IGSTINAMOUNT) as IGSTINAmount,
               SUM(dutytaxview.CESSGSTINAMOUNT) as CESSGSTINAmount,
               SUM(dutytaxview.CGSTTCSAMOUNT) as CGSTTCSAMOUNT,
               SUM(dutytaxview.SGSTTCSAMOUNT) as SGSTTCSAMOUNT,
               SUM(dutytaxview.IGSTTCSAMOUNT) as IGSTTCSAMOUNT,
                SUM(dutytaxview.TAXABLEVALUE) as TaxableValue,

             Sum(case when dutytaxview.SlNo=1 then mmhead.BillValue else 0 end ) as DocumentValue,
             Sum(case when dutytaxview.SlNo=1 then mmhead.TotalItemBasicValue else 0 end ) as BasicValue


              from 
               tmmHead mmhead,VDUTYTAXDOCUMENT dutytaxview,mParty party,mTransactionType transactiontype,mBIZTransactionType biztransactiontype
             where 1=1
               and mmhead.DocumentId = dutytaxview.DocumentId
               and mmhead.PartyId = party.PartyId
               and mmhead.BizTransactionTypeId = biztransactiontype.biztransactiontypeId 
           and transactiontype.TRANSACTIONTYPEID = case :type 
                   when 0 then mmhead.DutyTransactionTypeId 
                   when 1 then mmhead.TaxTransactionTypeId 
               end
";
                    }
                    else
                    {
                        // The inner select is left open: GROUP BY, any HAVING, and the closing ")
                        // a" are appended further down. The outer count(a.documentId) then counts
                        // the grouped rows, which is one per listed document.
                        tempSql = @"Select 
              count(a.documentId) as DocumentId
            from 
            (
             Select 
             mmhead.documentDate as DocumentDate,
             mmhead.documentId as DocumentId,
           
              sum(mmhead.BillValue) as DocumentValue,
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
              MAX(dutytaxview.IGSTTCSININPUT) as IGSTTCSININPUT,

              SUM(dutytaxview.CGSTAMOUNT) as CGSTAmount,
              SUM(dutytaxview.SGSTAMOUNT) as SGSTAmount,
              SUM(dutytaxview.IGSTAMOUNT) as IGSTAmount,
              SUM(dutytaxview.CESSGSTAMOUNT) as CESSGSTAmount,
              SUM(dutytaxview.CGSTINAMOUNT) as CGSTINAmount,
              SUM(dutytaxview.SGSTINAMOUNT) as SGSTINAmount,
              SUM(dutytaxview.IGSTINAMOUNT) as IGSTINAmount,
              SUM(dutytaxview.CESSGSTINAMOUNT) as CESSGSTINAmount,
              SUM(dutytaxview.CGSTTCSAMOUNT) as CGSTTCSAMOUNT,
              SUM(dutytaxview.SGSTTCSAMOUNT) as SGSTTCSAMOUNT,
              SUM(dutytaxview.IGSTTCSAMOUNT) as IGSTTCSAMOUNT,
               SUM(dutytaxview.TAXABLEVALUE) as TaxableValue
            from 
              tmmHead mmhead,VDUTYTAXDOCUMENT dutytaxview,mParty party,mTransactionType transactiontype,mBIZTransactionType biztransactiontype,maddress daddress,mState st
            where 1=1
              and mmhead.DocumentId = dutytaxview.DocumentId
              and mmhead.PartyId = party.PartyId
              and mmhead.BizTransactionTypeId = biztransactiontype.biztransactiontypeId 
           and party.defaultaddressid=daddress.addressid
            and daddress.stateid=st.stateid
                and transactiontype.TRANSACTIONTYPEID = case :type 
                  when 0 then mmhead.DutyTransactionTypeId 
                  when 1 then mmhead.TaxTransactionTypeId 
              end
";
                    }
                }
                // A separate if rather than else-if, so a Type of 0 or 1 passes over this block
                // and Type 3 still enters it.
                if (Type == 2 || Type == 4 || Type == 3)
                {
                    if (!Count)
                    {
                        // Types 2 and 4 share a template that yields one row per party or contact
                        // after grouping. When CONTACTID is -1 the party is used, with OPENNAME as
                        // the name when it is non-empty. For example, CONTACTID -1 with OPENNAME
                        // 'X' gives PartyCode '' and PartyName 'X'. Any other CONTACTID takes the
                        // contact's name fields.
                        if (Type == 2 || Type == 4)
                        {
                            tempSql = @"select
             case when a.CONTACTID = -1 then a.partyid else a.CONTACTID end as PartyId,
            case when a.CONTACTID = -1 then  case when  a.OPENNAME='' then party.partycode else '' end else contact.name end   PartyCode,
            case when a.CONTACTID = -1 then  case when  a.OPENNAME='' then party.partyname else a.OPENNAME end else 
            contact.salutation +' ' + contact.firstname end   PartyName,
            addr.ADDRESSLINE1+' '+addr.ADDRESSLINE2+' '+addr.ADDRESSLINE3+' '+addr.ADDRESSLINE4+' '+addr.ADDRESSLINE5 as Address,
            addr.GSTIN as GSTINNumber, 
            st.StateCode as StateCode, 
            d.BIZTransactionClassId as BIZTransactionClassId,
            sum(c.AVAL )  TaxableValue,

            sum(c.CGSTVALUE )  CGSTAmount,

            sum(c.SGSTVALUE)  SGSTAmount,

            sum(c.IGSTVALUE )  IGSTAmount,

            sum(c.CGSTINVALUE )  CGSTINAmount,

            sum(c.SGSTINVALUE)  SGSTINAmount,

            sum(c.IGSTINVALUE )  IGSTINAmount,

            sum(c.CESSGSTINValue )  CESSGSTINAmount,

            sum(c.CESSGSTValue )  CESSGSTAmount,

             sum(a.billvalue) as DocumentValue
             ,addr.PAN as PartyPANNo,

             sum(c.TCSCALCULATEDVALUE )  TCSCalculatedValue,
             sum(c.TCSCALCULATEDON )  TCSCalculatedOn,

             sum(c.TCSINCALCULATEDVALUE )  TCSInCalculatedValue,
             sum(c.TCSINCALCULATEDON )  TCSInCalculatedOn
            from
            tmmhead a,

            TMMCHARGESPIVOT c,
            MBIZTRANSACTIONTYPE d,
            mparty party,
            mcontact contact,
            maddress addr,mstate st
            where 1=1

            and a.documentid=c.documentid
           --  and c.DOCUMENTDETAILID=-1

            and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
            and a.partyid = party.partyid
            and party.defaultaddressid=addr.addressid
            and addr.stateid=st.stateid
            and a.contactid = contact.contactid
";
                            // Party-level totals over the same filtered rows. No address or state
                            // tables are joined here, so this query does not depend on
                            // party.defaultaddressid matching an address row.
                            tempSqlTotalSum = @"select
            sum(c.AVAL )  TaxableValue,
            sum(c.CGSTVALUE )  CGSTAmount,
            sum(c.SGSTVALUE)  SGSTAmount,
            sum(c.IGSTVALUE )  IGSTAmount,
            sum(c.CGSTINVALUE )  CGSTINAmount,
            sum(c.SGSTINVALUE)  SGSTINAmount,
            sum(c.IGSTINVALUE )  IGSTINAmount,
            sum(c.CESSGSTINValue )  CESSGSTINAmount,
            sum(c.CESSGSTValue )  CESSGSTAmount,

           sum(a.billvalue) as DocumentValue,
          sum(c.TCSCALCULATEDVALUE )  TCSCalculatedValue,
            sum(c.TCSCALCULATEDON )  TCSCalculatedOn,

            sum(c.TCSINCALCULATEDVALUE )  TCSInCalculatedValue,
            sum(c.TCSINCALCULATEDON )  TCSInCalculatedOn
          from
            tmmhead a,

            TMMCHARGESPIVOT c,
            MBIZTRANSACTIONTYPE d,
            mparty party,
            mcontact contact

          where 1=1

            and a.documentid=c.documentid
           -- and c.DOCUMENTDETAILID=-1

            and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
            and a.partyid = party.partyid
            and a.contactid = contact.contactid
";
                        }
                        if (Type == 3)
                        {
                            // One row per document and per rate combination, because the rate
                            // columns are grouped rather than aggregated. TaxPercent and
                            // SaleTaxPercent add the four outward rates, so CGST 9, SGST 9, IGST 0
                            // and cess 0 give 18. PurchaseTaxPercent adds the four inward rates.
                            tempSql = @"select
             a.documentid as DocumentId,a.documentdate as DocumentDate,a.documentnumber as DocumentNumber,a.referencenumber as ReferenceNumber,a.referencedate as ReferenceDate,a.partyreferencenumber as PartyReferenceNumber,a.partyreferencedate as PartyReferenceDate,
            case when a.CONTACTID = -1 then  case when  a.OPENNAME='' then party.partycode else '' end else contact.name end   PartyCode,
            case when a.CONTACTID = -1 then  case when  a.OPENNAME='' then party.partyname else a.OPENNAME end else 
            contact.salutation +' ' + contact.firstname end   PartyName,
            case when a.CONTACTID = -1 then a.partyid else a.CONTACTID end as PartyId,
            addr.ADDRESSLINE1+' '+addr.ADDRESSLINE2+' '+addr.ADDRESSLINE3+' '+addr.ADDRESSLINE4+' '+addr.ADDRESSLINE5 as Address,
            addr.GSTIN as GSTINNumber, 
            st.StateCode as StateCode, 
            d.BIZTransactionClassId as BIZTransactionClassId,
            sum(c.AVAL )  TaxableValue,
            c.CGSTINPUT CGSTInput,
            sum(c.CGSTVALUE )  CGSTAmount,
            c.sgstinput SGSTInput,
            sum(c.SGSTVALUE)  SGSTAmount,
            c.CGSTINPUT +c.sgstinput+c.IGSTINPUT+c.CESSGSTINPUT  as TaxPercent,
            c.CGSTINPUT +c.sgstinput+c.IGSTINPUT+c.CESSGSTINPUT  as SaleTaxPercent,
            c.CGSTININPUT +c.sgstininput+c.IGSTININPUT+c.CESSGSTININPUT  as PurchaseTaxPercent,
            c.IGSTINPUT IGSTInput,
            sum(c.IGSTVALUE )  IGSTAmount,
            c.CGSTININPUT CGSTINInput,
            sum(c.CGSTINVALUE )  CGSTINAmount,
            c.sgstINinput SGSTINInput,
            sum(c.SGSTINVALUE)  SGSTINAmount,
            c.IGSTININPUT IGSTINInput,
            sum(c.IGSTINVALUE )  IGSTINAmount,
            c.CESSGSTININPUT CESSGSTINInput,
            sum(c.CESSGSTINValue )  CESSGSTINAmount,
            c.CESSGSTINPUT CESSGSTInput,
            sum(c.CESSGSTValue )  CESSGSTAmount,

             sum(a.billvalue) as DocumentValue,
            c.TCSINPUTVALUE TCSInputValue,
            sum(c.TCSCALCULATEDVALUE )  TCSCalculatedValue,
            sum(c.TCSCALCULATEDON )  TCSCalculatedOn,
             c.TCSININPUTVALUE TCSInInputValue,
            sum(c.TCSINCALCULATEDVALUE )  TCSInCalculatedValue,
            sum(c.TCSINCALCULATEDON )  TCSInCalculatedOn,
            addr.PAN as PartyPANNo
            from
            tmmhead a,

            TMMCHARGESPIVOT c,
            MBIZTRANSACTIONTYPE d,
            mparty party,
            mcontact contact,
            maddress addr,mstate st
            where 1=1
 
             and a.documentid=c.documentid
             -- and c.DOCUMENTDETAILID=-1

            and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
            and a.partyid = party.partyid
            and party.defaultaddressid=addr.addressid
            and addr.stateid=st.stateid
            and a.contactid = contact.contactid
";
                            // Totals for Type 3 use the same aggregate list as Types 2 and 4,
                            // since the totals DTO fields are shared.
                            tempSqlTotalSum = @"select
            sum(c.AVAL )  TaxableValue,
            sum(c.CGSTVALUE )  CGSTAmount,
            sum(c.SGSTVALUE)  SGSTAmount,
            sum(c.IGSTVALUE )  IGSTAmount,
            sum(c.CGSTINVALUE )  CGSTINAmount,
            sum(c.SGSTINVALUE)  SGSTINAmount,
            sum(c.IGSTINVALUE )  IGSTINAmount,
            sum(c.CESSGSTINValue )  CESSGSTINAmount,
            sum(c.CESSGSTValue )  CESSGSTAmount,

           sum(a.billvalue) as DocumentValue,
          sum(c.TCSCALCULATEDVALUE )  TCSCalculatedValue,
            sum(c.TCSCALCULATEDON )  TCSCalculatedOn,

            sum(c.TCSINCALCULATEDVALUE )  TCSInCalculatedValue,
            sum(c.TCSINCALCULATEDON )  TCSInCalculatedOn
          from
            tmmhead a,

            TMMCHARGESPIVOT c,
            MBIZTRANSACTIONTYPE d,
            mparty party,
            mcontact contact

          where 1=1

            and a.documentid=c.documentid
           -- and c.DOCUMENTDETAILID=-1

            and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
            and a.partyid = party.partyid
            and a.contactid = contact.contactid
";
                        }
                    }
                    else
                    {
                        #region Count,Till Data SQL

                        // Count form for Types 2 and 4. The inner select is grouped later, so
                        // count(PartyCode) counts the party or contact groups. The derived table
                        // is closed with ") a" at the end of the block.
                        if (Type == 2 || Type == 4)
                        {
                            tempSql = @"select
                count(PartyCode) as PartyCode
                from
                (
                 select
                case when a.CONTACTID = -1 then  case when  a.OPENNAME='' then party.partycode else '' end else contact.name end   PartyCode,
                case when a.CONTACTID = -1 then  case when  a.OPENNAME='' then party.partyname else a.OPENNAME end else 
                contact.salutation +' ' + contact.firstname end   PartyName,
                addr.ADDRESSLINE1+' '+addr.ADDRESSLINE2+' '+addr.ADDRESSLINE3+' '+addr.ADDRESSLINE4+' '+addr.ADDRESSLINE5 as Address,
                addr.GSTIN as GSTINNumber, 
                sum(c.AVAL )  TaxableValue,

                sum(c.CGSTVALUE )  CGSTAmount,

                sum(c.SGSTVALUE)  SGSTAmount,

                sum(c.IGSTVALUE )  IGSTAmount,

                sum(c.CGSTINVALUE )  CGSTINAmount,

                sum(c.SGSTINVALUE)  SGSTINAmount,

                sum(c.IGSTINVALUE )  IGSTINAmount,

                sum(c.CESSGSTINValue )  CESSGSTINAmount,

                sum(c.CESSGSTValue )  CESSGSTAmount,

                 sum(a.billvalue) as DocumentValue
                from
                tmmhead a,

                TMMCHARGESPIVOT c,
                MBIZTRANSACTIONTYPE d,
                mparty party,
                mcontact contact,
                maddress addr,mstate st
                where 1=1
                
                 and a.documentid=c.documentid
                 -- and c.DOCUMENTDETAILID=-1
 
                and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
                and a.partyid = party.partyid
                 and addr.stateid=st.stateid
                and party.defaultaddressid=addr.addressid
                and a.contactid = contact.contactid
";
                        }
                        if (Type == 3)
                        {
                            // Count form for Type 3. It counts the grouped document-and-rate rows,
                            // so a document carrying two rate combinations counts twice, matching
                            // the rows the page query lists.
                            tempSql = @"select
            count(DocumentId) as DocumentId
            from
            (
             select
             a.documentid as DocumentId,
            case when a.CONTACTID = -1 then  case when  a.OPENNAME='' then party.partycode else '' end else contact.name end   PartyCode,
            case when a.CONTACTID = -1 then  case when  a.OPENNAME='' then party.partyname else a.OPENNAME end else 
            contact.salutation +' ' + contact.firstname end   PartyName,
            addr.ADDRESSLINE1+' '+addr.ADDRESSLINE2+' '+addr.ADDRESSLINE3+' '+addr.ADDRESSLINE4+' '+addr.ADDRESSLINE5 as Address,
            addr.GSTIN as GSTINNumber, 
            sum(c.AVAL )  TaxableValue,
            c.CGSTINPUT CGSTPercent,
            sum(c.CGSTVALUE )  CGSTAmount,
            c.sgstinput SGSTPercent,
            sum(c.SGSTVALUE)  SGSTAmount,
            c.CGSTINPUT +c.sgstinput+c.IGSTINPUT+c.CESSGSTINPUT  as TaxPercent,
            c.CGSTINPUT +c.sgstinput+c.IGSTINPUT+c.CESSGSTINPUT  as SaleTaxPercent,
            c.CGSTININPUT +c.sgstininput+c.IGSTININPUT+c.CESSGSTININPUT  as PurchaseTaxPercent,
            c.IGSTINPUT IGSTPercent,
            sum(c.IGSTVALUE )  IGSTAmount,
            c.CGSTININPUT CGSTINPercent,
            sum(c.CGSTINVALUE )  CGSTINAmount,
            c.sgstINinput SGSTINPercent,
            sum(c.SGSTINVALUE)  SGSTINAmount,
            c.IGSTININPUT IGSTINPercent,
            sum(c.IGSTINVALUE )  IGSTINAmount,
            c.CESSGSTININPUT CESSGSTINPercent,
            sum(c.CESSGSTINValue )  CESSGSTINAmount,
            c.CESSGSTINPUT CESSGSTPercent,
            sum(c.CESSGSTValue )  CESSGSTAmount,

             sum(a.billvalue) as DocumentValue
            from
            tmmhead a,

            TMMCHARGESPIVOT c,
            MBIZTRANSACTIONTYPE d,
            mparty party,
            mcontact contact,
            maddress addr,mstate st
            where 1=1

             and a.documentid=c.documentid
           --   and c.DOCUMENTDETAILID=-1

            and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
            and a.partyid = party.partyid
             and addr.stateid=st.stateid
            and party.defaultaddressid=addr.addressid
            and a.contactid = contact.contactid
";
                        }

                        #endregion
                    }
                }
                // Types 2, 3 and 4 use the alias a for tmmhead. Every other Type goes to the else
                // branch, which uses the alias mmhead.
                if (Type == 2 || Type == 3 || Type == 4)
                {
                    // The request criteria and then the login's UserCriteriaDTO each pass through
                    // ApplyGSTDocumentLevel, with the result replacing the text. Both calls run
                    // while the text still ends in its WHERE part, before GROUP BY is added, so
                    // anything they append lands in the filter.
                    tempSql = ApplyGSTDocumentLevel(tempSql, CriteriaDTO, LoginDTO);
                    tempSql = ApplyGSTDocumentLevel(tempSql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    tempSqlTotalSum = ApplyGSTDocumentLevel(tempSqlTotalSum, CriteriaDTO, LoginDTO);
                    tempSqlTotalSum = ApplyGSTDocumentLevel(tempSqlTotalSum, LoginDTO.UserCriteriaDTO, LoginDTO);
                    if (strOUGroupId != "")
                    {
                        // Inside the subquery the alias a means VORGANIZATIONGROUP, while the
                        // outer a.OUId is tmmhead. The filter keeps documents whose OU belongs to
                        // the listed groups and has a museraccessrights row of type 0 for the
                        // login user. With strOUGroupId "3,7" the list reads "in (3,7)". The
                        // newline after the "--" comment keeps the closing parenthesis out of that
                        // SQL comment.
                        tempSql = tempSql + " and a.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + strOUGroupId + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                        // The same OU filter is applied to the totals query, so the grand totals
                        // cover exactly the documents the page can list.
                        tempSqlTotalSum = tempSqlTotalSum + " and a.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + strOUGroupId + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                    }
                    if (Type == 2 || Type == 4)
                    {
                        // Every non-aggregated select expression, including both CASE expressions
                        // and the concatenated address, must appear here verbatim. Any change to
                        // those select columns must be mirrored in this list. Two documents for
                        // the same party with no contact and no open name collapse into one row
                        // with summed amounts.
                        tempSql += @"group by case when a.CONTACTID = -1 then a.partyid else a.CONTACTID end ,case when a.CONTACTID = -1 then  case when  a.OPENNAME='' then party.partycode else '' end else contact.name end  ,
 case when a.CONTACTID = -1 then  case when  a.OPENNAME='' then party.partyname else a.OPENNAME end else 
contact.salutation +' ' + contact.firstname end 
 ,a.CONTACTID,a.OPENNAME,contact.name,contact.firstname,contact.salutation,
addr.ADDRESSLINE1+' '+addr.ADDRESSLINE2+' '+addr.ADDRESSLINE3+' '+addr.ADDRESSLINE4+' '+addr.ADDRESSLINE5, addr.GSTIN,addr.PAN,
st.statecode,d.BIZTransactionClassId ,a.contactid
";
                    }
                    if (Type == 3)
                    {
                        // Grouping includes the document's own columns and its rate columns, such
                        // as cgstinput and tcsinputvalue. This is why Type 3 splits a document
                        // into one row per distinct rate set.
                        tempSql += @"group by a.documentnumber,a.documentid,a.documentdate,a.referencenumber,a.referencedate,a.partyreferencenumber,a.partyreferencedate,c.tcsinputvalue,c.tcsininputvalue,party.partyname ,c.cgstinput,c.sgstinput,party.partycode,a.CONTACTID,a.OPENNAME,contact.name,contact.firstname,contact.salutation,
addr.ADDRESSLINE1+' '+addr.ADDRESSLINE2+' '+addr.ADDRESSLINE3+' '+addr.ADDRESSLINE4+' '+addr.ADDRESSLINE5,addr.PAN, addr.GSTIN,c.IGSTINPUT,
c.sgstINinput,CGSTININPUT,c.IGSTININPUT,c.CESSGSTININPUT,c.CESSGSTINPUT,st.statecode,d.BIZTransactionClassId,a.partyid,a.contactid 
";
                    }

                    // HAVING must follow GROUP BY and precede ORDER BY, and this step runs between
                    // the two appends for that reason.
                    if (!Count)
                    {
                        if (Type == 4)
                        {
                            // Type 4 keeps only parties whose outward plus inward TCS adds up to
                            // non-zero, while Type 2 has no such filter. On the totals query,
                            // which has no GROUP BY, the condition tests the grand total, so a
                            // zero total returns no totals row.
                            tempSql += " having \r\n";
                            tempSql += "    (SUM(c.TCSCALCULATEDVALUE)+SUM(c.TCSINCALCULATEDVALUE)) <> 0 \r\n";

                            tempSqlTotalSum += " having \r\n";
                            tempSqlTotalSum += "    (SUM(c.TCSCALCULATEDVALUE)+SUM(c.TCSINCALCULATEDVALUE)) <> 0 \r\n";
                        }
                    }
                    if (Type == 2 || Type == 4)
                    {
                        if (!Count)
                        {
                            // Types 2 and 4 sort by the same PartyCode expression as the select.
                            // The sort is added only for the page query, because count mode wraps
                            // the text in a derived table.
                            tempSql += @"order  by case when a.CONTACTID = -1 then  case when  a.OPENNAME='' then party.partycode else '' end else contact.name end   
";
                        }
                    }
                    if (Type == 3)
                    {
                        if (!Count)
                        {

                            // Type 3 keeps document-and-rate rows with non-zero TCS, and applies
                            // the same test to the grand totals.
                            tempSql += " having \r\n";
                            tempSql += "    (SUM(c.TCSCALCULATEDVALUE)+SUM(c.TCSINCALCULATEDVALUE)) <> 0 \r\n";

                            tempSqlTotalSum += " having \r\n";
                            tempSqlTotalSum += "   (SUM(c.TCSCALCULATEDVALUE)+SUM(c.TCSINCALCULATEDVALUE)) <> 0 \r\n";

                            // Sorting by the TCS rates after document, number and party keeps each
                            // document's rate rows together in a stable order.
                            tempSql += @"order  by a.documentdate,a.documentnumber,party.partycode ,c.TCSINPUTVALUE,c.TCSININPUTVALUE
";
                        }
                    }
                    // In count mode Types 3 and 4 get the same HAVING as their page queries, so
                    // the count matches the rows listed. Type 2 has none in either mode.
                    if (Count)
                    {
                        if (Type == 3 || Type == 4)
                        {
                            tempSql += " having \r\n";
                            tempSql += "    (SUM(c.TCSCALCULATEDVALUE)+SUM(c.TCSINCALCULATEDVALUE)) <> 0 \r\n";
                        }

                        // Closes the derived table opened by the count template's "from (" after
                        // all grouping and HAVING text is in place.
                        tempSql += @") a
";
                    }
                }
                else
                {
                    // Same order as the GST path: the request criteria and then the login's
                    // criteria go through ApplyDutyDocumentLevel while the text is still in its
                    // WHERE part.
                    tempSql = ApplyDutyDocumentLevel(tempSql, CriteriaDTO, LoginDTO);
                    tempSql = ApplyDutyDocumentLevel(tempSql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    tempSqlTotalSum = ApplyDutyDocumentLevel(tempSqlTotalSum, CriteriaDTO, LoginDTO);
                    tempSqlTotalSum = ApplyDutyDocumentLevel(tempSqlTotalSum, LoginDTO.UserCriteriaDTO, LoginDTO);
                    if (strOUGroupId != "")
                    {
                        // Same organization-group filter as the GST path, but on mmhead.OUId,
                        // since tmmhead carries the alias mmhead in these templates.
                        tempSql = tempSql + " and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + strOUGroupId + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                        tempSqlTotalSum = tempSqlTotalSum + " and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + strOUGroupId + @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                    }
                    // Lists every non-aggregated column of the Type 0 and 1 select, including the
                    // CASE on :type, so it groups one row per document. It is also appended in
                    // count mode, where it groups the inner query.
                    tempSql = tempSql + @"group by mmhead.documentDate ,mmhead.documentId,st.statecode,biztransactiontype.BIZTransactionClassId, 
mmhead.ReferenceDate,mmhead.documentNumber,mmhead.ReferenceNumber, mmhead.PartyReferenceNumber,mmhead.PartyReferenceDate,mmhead.LRNumber,mmhead.LRDate,
party.partyCode,party.partyName,st.GSTStateCode,st.stateCode,daddress.ADDRESSLine1+' '+daddress.ADDRESSLine2+' '+daddress.ADDRESSLine3+' '+daddress.ADDRESSLine4+' '+daddress.ADDRESSLine5,daddress.VATCSTNumber,
daddress.VATTINNumber,daddress.GSTIn,transactiontype.transactiontypeCode,transactiontype.transactiontypeName,
 case :type
 when 0 then mmhead.DutyTransactionTypeId
        when 1 then mmhead.TaxTransactionTypeId
end 
";
                    // Type 0 keeps documents where any duty, GST or TCS amount adds up to
                    // non-zero. The totals HAVING clause below checks the same amounts.
                    if (Type == 0)
                    {
                        tempSql += " having \r\n";
                        tempSql += "    (SUM(dutytaxview.DutyBEDAmount)+SUM(dutytaxview.DutyAEDAmount)+SUM(dutytaxview.DutySEDAmount)+SUM(dutytaxview.DutyCESSAmount)+SUM(dutytaxview.DutyHEDAmount)+SUM(dutytaxview.DutySERTaxAmount) \r\n";
                        tempSql += "+SUM(dutytaxview.CGSTAMOUNT)+SUM(dutytaxview.SGSTAMOUNT) +SUM(dutytaxview.IGSTAMOUNT)\r\n";
                        tempSql += "+SUM(dutytaxview.CESSGSTAMOUNT)+SUM(dutytaxview.CGSTINAMOUNT)+SUM(dutytaxview.SGSTINAMOUNT)\r\n";
                        tempSql += "+SUM(dutytaxview.IGSTINAMOUNT)+SUM(dutytaxview.CESSGSTINAMOUNT)+SUM(dutytaxview.CGSTTCSAMOUNT)+SUM(dutytaxview.SGSTTCSAMOUNT)+SUM(dutytaxview.IGSTTCSAMOUNT)) <> 0 \r\n";

                        tempSqlTotalSum += " having \r\n";
                        tempSqlTotalSum += "    (SUM(dutytaxview.DutyBEDAmount)+SUM(dutytaxview.DutyAEDAmount)+SUM(dutytaxview.DutySEDAmount)+SUM(dutytaxview.DutyCESSAmount)+SUM(dutytaxview.DutyHEDAmount)+SUM(dutytaxview.DutySERTaxAmount) \r\n";
                        tempSqlTotalSum += "+SUM(dutytaxview.CGSTAMOUNT)+SUM(dutytaxview.SGSTAMOUNT) +SUM(dutytaxview.IGSTAMOUNT)\r\n";
                        tempSqlTotalSum += "+SUM(dutytaxview.CESSGSTAMOUNT)+SUM(dutytaxview.CGSTINAMOUNT)+SUM(dutytaxview.SGSTINAMOUNT)\r\n";
                        tempSqlTotalSum += "+SUM(dutytaxview.IGSTINAMOUNT)+SUM(dutytaxview.CESSGSTINAMOUNT)+SUM(dutytaxview.CGSTTCSAMOUNT)+SUM(dutytaxview.SGSTTCSAMOUNT)+SUM(dutytaxview.IGSTTCSAMOUNT)) <> 0 \r\n";
                    }
                    // Type 1 keeps only documents whose sales tax, surcharge and additional
                    // surcharge add up to non-zero, and tests the grand totals the same way.
                    if (Type == 1)
                    {
                        tempSql += " having \r\n";
                        tempSql += "    (SUM(dutytaxview.TaxSTAmount)+SUM(dutytaxview.TaxSCAmount)+SUM(dutytaxview.TaxASCAmount)) <> 0 \r\n";

                        tempSqlTotalSum += " having \r\n";
                        tempSqlTotalSum += "    (SUM(dutytaxview.TaxSTAmount)+SUM(dutytaxview.TaxSCAmount)+SUM(dutytaxview.TaxASCAmount)) <> 0 \r\n";
                    }
                    if (!Count)
                    {
                        // Sorting is added only for the page query. Count mode ends the text with
                        // ") a" instead.
                        tempSql += @"order  by party.partycode, mmhead.documentDate,documentNumber
";
                    }
                    if (Count)
                    {
                        tempSql += @") a
";
                    }
                }
                // The same name and value arrays are applied to both texts. In the Type 0 and 1
                // templates :type is what selects the duty or tax transaction type.
                string[] theParaName = new string[] { "type", "ougroupid" };
                object[] theParaValue = new object[] { Type, strOUGroupId };
                tempSql = commonFunctionFrameDAL
                .ChangedByNamedParam(tempSql, theParaName, theParaValue);
                tempSqlTotalSum = commonFunctionFrameDAL
                .ChangedByNamedParam(tempSqlTotalSum, theParaName, theParaValue);

                if (!Count)
                {
                    // Only the page query receives FirstNumber and MaxResult. The totals query is
                    // passed -1 for both and groups everything into at most one row.
                    var ledgerMainViewDTOList = objGenericLazyLoadingFrameDAL
                    .ExceuteSelectQuery<MMHead.DutyDocumentLevelReportDTO>(tempSql, LoginDTO, FirstNumber, MaxResult, null);

                    var Total = objGenericLazyLoadingFrameDAL
                    .ExceuteSelectQuery<MMHead.DutyDocumentLevelReportDTO>(tempSqlTotalSum, LoginDTO, -1, -1, null);

                    // Each row on the page gets the same grand totals from the first totals row.
                    // If HAVING removed that row, Total is empty and the Total fields keep
                    // whatever values the DTO already holds.
                    for (int i = 0; i < ledgerMainViewDTOList.Count; i++)
                    {
                        if (Total.Count > 0)
                        {
                            ledgerMainViewDTOList[i].TotalDocumentValue = Total[0].DocumentValue;
                            ledgerMainViewDTOList[i].TotalBasicValue = Total[0].BasicValue;
                            ledgerMainViewDTOList[i].TotalItemRealisationValue = Total[0].RealisationValue;

                            ledgerMainViewDTOList[i].TotalCGSTAmount = Total[0].CGSTAmount;
                            ledgerMainViewDTOList[i].TotalSGSTAmount = Total[0].SGSTAmount;
                            ledgerMainViewDTOList[i].TotalIGSTAmount = Total[0].IGSTAmount;
                            ledgerMainViewDTOList[i].TotalCESSGSTAmount = Total[0].CESSGSTAmount;
                            ledgerMainViewDTOList[i].TotalCGSTINAmount = Total[0].CGSTINAmount;
                            ledgerMainViewDTOList[i].TotalSGSTINAmount = Total[0].SGSTINAmount;
                            ledgerMainViewDTOList[i].TotalIGSTINAmount = Total[0].IGSTINAmount;
                            ledgerMainViewDTOList[i].TotalCESSGSTINAmount = Total[0].CESSGSTINAmount;
                            ledgerMainViewDTOList[i].TotalTaxableValue = Total[0].TaxableValue;
                            ledgerMainViewDTOList[i].TotalTaxableValue = Total[0].TaxableValue;
                            ledgerMainViewDTOList[i].TotalTaxableValue = Total[0].TaxableValue;
                        }
                    }
                    return ledgerMainViewDTOList;
                }
                else
                {
                    // Count mode returns a one-element list whose only meaningful field is
                    // NumberOfRecords, taken from TotalCountSql on the wrapped count query.
                    List<MMHead.DutyDocumentLevelReportDTO> ledgerAccountChartDTOList = new List<MMHead.DutyDocumentLevelReportDTO>();
                    MMHead.DutyDocumentLevelReportDTO objLedgerAccountChartDTO = new MMHead.DutyDocumentLevelReportDTO();
                    var value = serviceInstance.TotalCountSql(tempSql, LoginDTO, true);
                    objLedgerAccountChartDTO.NumberOfRecords = value;
                    ledgerAccountChartDTOList.Add(objLedgerAccountChartDTO);
                    return ledgerAccountChartDTOList;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs after either return and when an exception is rethrown, dropping these local
                // references.
                serviceInstance = null;
                commonFunctionFrameDAL = null;
            }
        }
        #endregion
    }
}

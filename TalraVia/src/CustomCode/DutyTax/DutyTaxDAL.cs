/*
 * Builds and runs the SQL behind a duty and tax abstract report. One call returns either a page of
 * rows grouped by transaction type, each stamped with report-wide totals, or a single row holding
 * the number of groups. GetDutyAbstract assembles two query strings side by side: a grouped query,
 * and a totals query over the same tables and joins with no GROUP BY. It extends both in a fixed
 * order: criteria passes, organisation-group filter, grouping, HAVING, then closing or ordering.
 * Type 2 reads charge rows from TMMCHARGESPIVOT, while Types 0 and 1 read VDUTYTAXDOCUMENT and use
 * :type to choose between each document's duty and tax transaction type. SanitizeIdList reduces
 * the organisation group criterion to numeric ids before it is pasted into the SQL text.
 */
using System.Collections.Generic;
using System.Globalization;
using NHibernate;
using System;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO;

using TalraVia.DTO.MMHead;
using TalraVia.CustomCode.Indent;


namespace TalraVia.CustomCode.DutyTax
{
    public partial class DutyTaxDAL: IDutyTaxDAL
    {
        /// <summary>
        /// Type selects the report. 0 groups documents by their duty transaction type, 1 by their
        /// tax transaction type, and 2 builds the GST abstract from the charges pivot. FirstNumber
        /// and MaxResult page only the grouped query; the totals query always runs with -1 for
        /// both. With Count true, the result is a one-element list whose NumberOfReocrds holds the
        /// number of groups. CriteriaDTO must have at least one section, because the first
        /// section's attribute list is indexed directly with no check.
        /// </summary>
        public List<DutyAbstractReportDTO> GetDutyAbstract(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO,bool Count=false)
        {
            IGenericFrameDAL iGenericFrameDAL = new GenericNhibernateFrameDAL();
            IGenericLazyLoadingFrameDAL iGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // This instance executes both report queries and the count query below, and each
                // of those calls is also given LoginDTO.
                iGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                int Transaction = 0;
                // Stays empty when no ougroupid attribute exists or its value is null or empty.
                // Only a non-empty value adds the organisation filter further down.
                string OUGroupID="";

                // Only the first criteria section is scanned, and field names are compared in
                // lower case, so OUGroupId and ougroupid match alike. If ougroupid appears more
                // than once, the last occurrence wins, because each match overwrites OUGroupID.
                for (int Index = 0; Index < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; Index++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[Index].FieldName.ToLower() == "biztransactionid")
                    {
                        Transaction = 1;
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[Index].FieldName.ToLower() == "biztransactiontypeid")
                    {
                        Transaction = 1;
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[Index].FieldName.ToLower() == "biztransactionclassid")
                    {
                        Transaction = 1;
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[Index].FieldName.ToLower()==
                        "ougroupid".ToLower())
                    {
                        // Convert.ToString turns a null FieldValue into an empty string, which
                        // SanitizeIdList returns unchanged, so no filter is added. Example: a
                        // value of "3, 8,x" becomes "3,8".
                        OUGroupID = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[Index].FieldValue));
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[Index].FieldName.ToLower() == "biztransactionsubclassid")
                    {
                        Transaction = 1;
                    }
                }

                // Holds the grouped query when Count is false. When Count is true, it holds a
                // count over that grouped query written as a derived table.
                string QryString = " ";

                // Holds the totals query. It has the same tables and joins as the grouped query
                // but aggregates over every matching row, so it yields at most one row of grand
                // totals.
                string QryStringToAddWhereClause = "";
                // Count chooses between the paged grouped query and a query that only counts its
                // groups. The totals string is still built in both modes, though only the
                // non-count path executes it.
                if (!Count)
                {
                    // Type 2 joins each document to its TMMCHARGESPIVOT rows on documentid and
                    // takes its transaction type from DUTYTRANSACTIONTYPEID. It aggregates per
                    // transaction type and business transaction class.
                    if (Type==2)
                    {
                        // Rates use MAX and amounts use SUM. A group with two charge rows at CGST
                        // input 9, carrying 90 and 45, reports CGSTInput 9 and CGSTAmount 135.
                        // TaxPercent adds the four outward rates before taking MAX, so 9+9+0+0
                        // gives 18. SaleTaxPercent repeats that expression, and PurchaseTaxPercent
                        // does the same with the IN columns. Starting the WHERE with 1=1 lets
                        // every later condition begin with "and".
                        QryString = @"select
            m.TransactionTypeId as TransactionTypeId,
            m.TRANSACTIONTYPECODE as TransactionTypeCode,
            m.transactiontypeName as TransactionTypeName,
            d.BIZTransactionClassId as BIZTransactionClassId,
            sum(c.AVAL )  TaxableValue,
            max(c.CGSTINPUT) CGSTInput,
            sum(c.CGSTVALUE )  CGSTAmount,
            max(c.sgstinput) SGSTInput,
            sum(c.SGSTVALUE)  SGSTAmount,
            max(c.CGSTINPUT +c.sgstinput+c.IGSTINPUT+c.CESSGSTINPUT)  as TaxPercent,
            max(c.CGSTINPUT +c.sgstinput+c.IGSTINPUT+c.CESSGSTINPUT)  as SaleTaxPercent,
            max(c.CGSTININPUT +c.sgstininput+c.IGSTININPUT+c.CESSGSTININPUT)  as PurchaseTaxPercent,
            max(c.IGSTINPUT) IGSTInput,
            sum(c.IGSTVALUE )  IGSTAmount,
            max(c.CGSTININPUT) CGSTINInput,
            sum(c.CGSTINVALUE )  CGSTINAmount,
            max(c.sgstINinput) SGSTINInput,
            sum(c.SGSTINVALUE)  SGSTINAmount,
            max(c.IGSTININPUT) IGSTINInput,
            sum(c.IGSTINVALUE )  IGSTINAmount,
            max(c.CESSGSTININPUT) CESSGSTINInput,
            sum(c.CESSGSTINValue )  CESSGSTINAmount,
            max(c.CESSGSTINPUT) CESSGSTInput,
            sum(c.CESSGSTValue )  CESSGSTAmount,

            sum(a.billvalue) as DocumentValue
            from
            tmmhead a,

            TMMCHARGESPIVOT c,
            MBIZTRANSACTIONTYPE d,
            MTRANSACTIONTYPE m
            where 1=1

                and a.documentid=c.documentid
              --  and c.DOCUMENTDETAILID=-1

            and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
            and a.DUTYTRANSACTIONTYPEID  = m.TRANSACTIONTYPEID
";
                    }
                    else
                    {
                        // Outside Count mode, Types 0 and 1 and any Type other than 2 share this
                        // text. The CASE on :type picks DutyTransactionTypeId for 0 and
                        // TaxTransactionTypeId for 1, both in the select list and in the join to
                        // mTransactionType, so each document is grouped under the matching
                        // transaction type. The inner join to mParty also drops documents whose
                        // PartyId has no mParty row, although no party column is selected.
                        QryString = @"Select 
    case :type 
        when 0 then mmhead.DutyTransactionTypeId
        when 1 then mmhead.TaxTransactionTypeId
    end as TransactionTypeId,
    transactiontype.transactiontypeCode as TransactionTypeCode,
    transactiontype.transactiontypeName as TransactionTypeName,
    biztransactiontype.BIZTransactionClassId as BIZTransactionClassId,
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
                }
                else
                {
                    // The count text opens a derived table with "from (". That table is closed
                    // with " ) a" only after GROUP BY and HAVING have been appended. The result is
                    // therefore the number of groups that survive HAVING, not the number of
                    // documents.
                    if (Type == 0)
                    {
                        // The inner select repeats the non-count Type 0/1 text, so grouping and
                        // HAVING behave the same and the count matches the rows the paged query
                        // can return.
                        QryString = @"select count(TransactionTypeId) as TransactionTypeId 
     from
     (
    Select 
       case :type 
           when 0 then mmhead.DutyTransactionTypeId
           when 1 then mmhead.TaxTransactionTypeId
       end as TransactionTypeId,
       transactiontype.transactiontypeCode as TransactionTypeCode,
       transactiontype.transactiontypeName as TransactionTypeName,
       biztransactiontype.BIZTransactionClassId as BIZTransactionClassId,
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

                    // Identical to the Type 0 count text. Only the :type value and the HAVING test
                    // appended later make the two counts differ.
                    if (Type == 1)
                    {
                        QryString = @"select count(TransactionTypeId) as TransactionTypeId 
     from
     (
    Select 
       case :type 
           when 0 then mmhead.DutyTransactionTypeId
           when 1 then mmhead.TaxTransactionTypeId
       end as TransactionTypeId,
       transactiontype.transactiontypeCode as TransactionTypeCode,
       transactiontype.transactiontypeName as TransactionTypeName,
       biztransactiontype.BIZTransactionClassId as BIZTransactionClassId,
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

                    // The inner select leaves BIZTransactionClassId out of its columns, but the
                    // GROUP BY appended later still includes it. The count is therefore one per
                    // transaction type and class pair, matching the Type 2 paged rows.
                    if (Type == 2)
                    {
                        QryString = @"select
            count(TransactionTypeId) as TransactionTypeId
            from(
              select
             m.TransactionTypeId as TransactionTypeId,
            m.TRANSACTIONTYPECODE as TransactionTypeCode,
            m.transactiontypeName as TransactionTypeName,
             sum(c.AVAL )  TaxableValue,
             max(c.CGSTINPUT) CGSTInput,
             sum(c.CGSTVALUE )  CGSTAmount,
             max(c.sgstinput) SGSTInput,
             sum(c.SGSTVALUE)  SGSTAmount,
             max(c.CGSTINPUT +c.sgstinput+c.IGSTINPUT+c.CESSGSTINPUT)  as TaxPercent,
             max(c.CGSTINPUT +c.sgstinput+c.IGSTINPUT+c.CESSGSTINPUT ) as SaleTaxPercent,
             max(c.CGSTININPUT +c.sgstininput+c.IGSTININPUT+c.CESSGSTININPUT)  as PurchaseTaxPercent,
             max(c.IGSTINPUT) IGSTInput,
             sum(c.IGSTVALUE )  IGSTAmount,
             max(c.CGSTININPUT) CGSTINInput,
             sum(c.CGSTINVALUE )  CGSTINAmount,
             max(c.sgstINinput) SGSTINInput,
             sum(c.SGSTINVALUE)  SGSTINAmount,
             max(c.IGSTININPUT) IGSTINInput,
             sum(c.IGSTINVALUE )  IGSTINAmount,
             max(c.CESSGSTININPUT) CESSGSTINInput,
             sum(c.CESSGSTINValue )  CESSGSTINAmount,
             max(c.CESSGSTINPUT) CESSGSTInput,
             sum(c.CESSGSTValue )  CESSGSTAmount,
             
              sum(a.billvalue) as DocumentValue
             from
             tmmhead a,

             TMMCHARGESPIVOT c,
             MBIZTRANSACTIONTYPE d,
             MTRANSACTIONTYPE m
             where 1=1
              
              and a.documentid=c.documentid
             --  and c.DOCUMENTDETAILID=-1

             and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
             and a.DUTYTRANSACTIONTYPEID  = m.TRANSACTIONTYPEID
";
                    }
                }

                // Each filter helper runs twice, first with the request criteria and then with
                // LoginDTO.UserCriteriaDTO. Both calls happen before the OU filter, GROUP BY and
                // HAVING are appended, so anything they add follows the base WHERE conditions.
                if (Type==2)
                {
                    QryString = ApplyGSTAbstract(QryString, CriteriaDTO, LoginDTO);
                    QryString = ApplyGSTAbstract(QryString, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                else
                {
                    QryString = ApplyDutyAbstract(QryString, CriteriaDTO, LoginDTO);
                    QryString = ApplyDutyAbstract(QryString, LoginDTO.UserCriteriaDTO, LoginDTO);
                }

                if (!(Type == 2))
                {
                    // For Types other than 2, the totals query has no GROUP BY and no transaction
                    // type columns. DocumentValue and BasicValue add mmhead values only on view
                    // rows whose SlNo is 1. The grouped query, by contrast, sums BillValue on
                    // every joined view row.
                    QryStringToAddWhereClause = @"Select 
            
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
                    // The Type 2 totals query selects only taxable value, the GST amounts and
                    // document value. Rate columns and the duty and tax amounts are not among its
                    // columns.
                    QryStringToAddWhereClause = @"select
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
                   MTRANSACTIONTYPE m
            

              where 1=1
                   --and c.DOCUMENTDETAILID=-1
                   and a.documentid=c.documentid
                   and a.BIZTRANSACTIONTYPEID = d.BIZTRANSACTIONTYPEID
                   and a.DUTYTRANSACTIONTYPEID  = m.TRANSACTIONTYPEID
";
                }

                // The totals query goes through the same two criteria passes as the grouped query,
                // so its totals are computed over the same filtered documents.
                if (Type == 2)
                {
                    QryStringToAddWhereClause = ApplyGSTAbstract(QryStringToAddWhereClause, CriteriaDTO, LoginDTO);
                    QryStringToAddWhereClause = ApplyGSTAbstract(QryStringToAddWhereClause, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                else
                {
                    QryStringToAddWhereClause = ApplyDutyAbstract(QryStringToAddWhereClause, CriteriaDTO, LoginDTO);
                    QryStringToAddWhereClause = ApplyDutyAbstract(QryStringToAddWhereClause, LoginDTO.UserCriteriaDTO, LoginDTO);
                }


                // The OU filter is added only when OUGroupID is non-empty. It keeps documents
                // whose OUId belongs to one of the listed organisation groups and is listed in
                // museraccessrights for the logged-in UserId with type 0.
                if (Type == 2)
                {
                    if (OUGroupID != "")
                    {
                        // Type 2 aliases tmmhead as a, so the outer a.OUId is the document's OU.
                        // Inside the subquery, a is rebound to VORGANIZATIONGROUP. A sanitized
                        // value of "null" still reaches this point and produces IN (null), which
                        // matches no rows.
                        QryString =
                            QryString + @" and a.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" +
                            OUGroupID +
                            @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                        QryStringToAddWhereClause =
                            QryStringToAddWhereClause + @" and a.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" +
                            OUGroupID +
                            @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                    }
                }
                else
                {
                    if (OUGroupID != "")
                    {
                        // Types 0 and 1 alias the document table as mmhead, so the outer column
                        // here is mmhead.OUId.
                        QryString =
                            QryString + @" and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" +
                            OUGroupID +
                            @")
and a.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                        QryStringToAddWhereClause =
                            QryStringToAddWhereClause + @" and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" +
                            OUGroupID +
                            @")
and mmhead.ouid = b.ouid
and b.userid  in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                    }
                }


                // GROUP BY is appended only after every WHERE addition, because SQL requires row
                // conditions to come before it.
                if (Type == 2)
                {
                    // BIZTransactionClassId is grouped too. One transaction type used under two
                    // business transaction classes therefore yields two rows that share a code.
                    QryString +=
                    @" group by 
     m.TRANSACTIONTYPECODE ,m.TransactionTypeId,m.TransactionTypeName ,d.BIZTransactionClassId  
";
                }
                else
                {
                    // The CASE on :type is repeated from the select list because a non-aggregated
                    // select expression must appear in GROUP BY. transactiontypeName is listed
                    // twice, which does not change the grouping.
                    QryString +=
                    @" group by 
 case :type
 when 0 then mmhead.DutyTransactionTypeId
 when 1 then mmhead.TaxTransactionTypeId
end,transactiontype.transactiontypeCode,transactiontype.transactiontypeName,transactiontype.transactiontypeName,biztransactiontype.BIZTransactionClassId
";
                }

                // Type 0 drops groups whose duty and GST amounts sum to zero. The totals query
                // applies the same test. Because it has no GROUP BY, its HAVING applies to
                // the whole result, and when the test fails no totals row comes back.
                if (Type == 0)
                {
                    QryString += @" having 
";
                    // Example: a group with BED 100, CGST 50 and CGSTIN -150 sums to 0 and is
                    // dropped, even though each of those amounts is non-zero.
                    QryString += "    (SUM(dutytaxview.DutyBEDAmount)+SUM(dutytaxview.DutyAEDAmount)+SUM(dutytaxview.DutySEDAmount)+SUM(dutytaxview.DutyCESSAmount)+SUM(dutytaxview.DutyHEDAmount)+SUM(dutytaxview.DutySERTaxAmount)\r\n";
                    QryString += "+SUM(dutytaxview.CGSTAMOUNT)+SUM(dutytaxview.SGSTAMOUNT) +SUM(dutytaxview.IGSTAMOUNT)\r\n";
                    QryString += "+SUM(dutytaxview.CESSGSTAMOUNT)+SUM(dutytaxview.CGSTINAMOUNT)+SUM(dutytaxview.SGSTINAMOUNT)\r\n";
                    QryString += "+SUM(dutytaxview.IGSTINAMOUNT)+SUM(dutytaxview.CESSGSTINAMOUNT)) <> 0 \r\n";

                    QryStringToAddWhereClause += @" having 
";
                    QryStringToAddWhereClause +=
                        "    (SUM(dutytaxview.DutyBEDAmount)+SUM(dutytaxview.DutyAEDAmount)+SUM(dutytaxview.DutySEDAmount)+SUM(dutytaxview.DutyCESSAmount)+SUM(dutytaxview.DutyHEDAmount)+SUM(dutytaxview.DutySERTaxAmount)\r\n";
                    QryStringToAddWhereClause += "+SUM(dutytaxview.CGSTAMOUNT)+SUM(dutytaxview.SGSTAMOUNT) +SUM(dutytaxview.IGSTAMOUNT)\r\n";
                    QryStringToAddWhereClause += "+SUM(dutytaxview.CESSGSTAMOUNT)+SUM(dutytaxview.CGSTINAMOUNT)+SUM(dutytaxview.SGSTINAMOUNT)\r\n";
                    QryStringToAddWhereClause += "+SUM(dutytaxview.IGSTINAMOUNT)+SUM(dutytaxview.CESSGSTINAMOUNT)) <> 0 \r\n";

                    // Closes the derived table opened by the count text, after HAVING, so HAVING
                    // filters the inner groups before they are counted.
                    if (Count)
                    {
                        QryString += " ) a \r\n";
                    }

                }
                // Type 1 keeps groups whose ST, SC and ASC tax amounts do not sum to zero; duty
                // and GST amounts play no part. The totals query gets the same test, and because
                // it has no GROUP BY it returns no row when the overall sum is zero.
                if (Type == 1)
                {
                    QryString += @" having 
";
                    QryString += "    (SUM(dutytaxview.TaxSTAmount)+SUM(dutytaxview.TaxSCAmount)+SUM(dutytaxview.TaxASCAmount)) <> 0 \r\n";
                    
                    QryStringToAddWhereClause += @" having 
";
                    QryStringToAddWhereClause +=
                        "    (SUM(dutytaxview.TaxSTAmount)+SUM(dutytaxview.TaxSCAmount)+SUM(dutytaxview.TaxASCAmount)) <> 0 \r\n";
                    if (Count)
                    {
                        QryString += " ) a \r\n";
                    }
                }


                // Type 2 adds no HAVING, so groups whose amounts are all zero are kept. It only
                // closes the count subquery or orders the page.
                if (Type==2)
                {
                    if (Count)
                    {
                        QryString += " ) a \r\n";
                    }
                    if (!Count)
                    {
                        QryString += @" order by 
";
                        QryString += "m.TRANSACTIONTYPECODE  \r\n";
                    }
                }
                else
                {
                    // Only the paged query is ordered by transaction type code, so pages follow
                    // that code. Rows that share a code, such as Type 2 rows for different
                    // classes, have no defined order among themselves.
                    if (!Count)
                    {
                        QryString += " order by transactiontype.transactiontypeCode\r\n";
                    }
                }
                

                // Both strings are passed with the same names and values: Type for type and
                // OUGroupID for ougroupid. :type appears in the CASE expressions of the Type 0 and
                // 1 texts.
                string[] array_Variable = { "type", "ougroupid" };
                object[] array_Value = { Type, OUGroupID };
                QryString = iCommonFunctionFrameDAL.ChangedByNamedParam(QryString, array_Variable, array_Value);
                QryStringToAddWhereClause = iCommonFunctionFrameDAL.ChangedByNamedParam(QryStringToAddWhereClause, array_Variable, array_Value);


                if (!Count)
                {
                    // The grouped query is paged by FirstNumber and MaxResult, while the totals
                    // query is run with -1 for both.
                    List<DutyAbstractReportDTO> lstDutyAbstract = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<DutyAbstractReportDTO>(QryString, LoginDTO, FirstNumber, MaxResult, null);

                    List<DutyAbstractReportDTO> lstDutyAbstract1 = iGenericLazyLoadingFrameDAL.ExceuteSelectQuery<DutyAbstractReportDTO>(QryStringToAddWhereClause, LoginDTO, -1, -1, null);

                    // Every row on the page receives the same grand totals, taken from the whole
                    // filtered set rather than from the page alone.
                    for (int Index = 0; Index < lstDutyAbstract.Count; Index++)
                    {

                        // When the totals query returns no row, for instance when a Type 0 or Type
                        // 1 HAVING test fails over the whole set, the Total fields keep whatever
                        // the DTO already held.
                        if (lstDutyAbstract1.Count>0)
                        {
                            lstDutyAbstract[Index].TotalPreDutyAmount = lstDutyAbstract1[0].PreDutyAmount;
                            lstDutyAbstract[Index].TotalDutyBEDAmount = lstDutyAbstract1[0].DutyBEDAmount;
                            lstDutyAbstract[Index].TotalDutyAEDAmount = lstDutyAbstract1[0].DutyAEDAmount;
                            lstDutyAbstract[Index].TotalDutySEDAmount = lstDutyAbstract1[0].DutySEDAmount;
                            lstDutyAbstract[Index].TotalDutyCESSAmount = lstDutyAbstract1[0].DutyCESSAmount;
                            lstDutyAbstract[Index].TotalDutyHEDAmount = lstDutyAbstract1[0].DutyHEDAmount;
                            lstDutyAbstract[Index].TotalDutySERTaxAmount = lstDutyAbstract1[0].DutySERTaxAmount;
                            lstDutyAbstract[Index].TotalPreTaxAmount = lstDutyAbstract1[0].PreTaxAmount;
                            lstDutyAbstract[Index].TotalTaxSTAmount = lstDutyAbstract1[0].TaxSTAmount;
                            lstDutyAbstract[Index].TotalTaxSCAmount = lstDutyAbstract1[0].TaxSCAmount;
                            lstDutyAbstract[Index].TotalTaxASCAmount = lstDutyAbstract1[0].TaxASCAmount;

                            lstDutyAbstract[Index].TotalOthersAmount = lstDutyAbstract1[0].OthersAmount;
                            lstDutyAbstract[Index].TotalDutyCalculatedOn = lstDutyAbstract1[0].DutyCalculatedOn;
                            lstDutyAbstract[Index].TotalTaxCalculatedOn = lstDutyAbstract1[0].TaxCalculatedOn;
                            // For Types 0 and 1, this total counts BillValue only on SlNo 1 rows.
                            // It can therefore differ from the sum of the page rows'
                            // DocumentValue.
                            lstDutyAbstract[Index].TotalDocumentValue = lstDutyAbstract1[0].DocumentValue;


                            // For Type 2, these GST amounts, together with DocumentValue and
                            // TaxableValue, are the only totals columns the query selects.
                            lstDutyAbstract[Index].TotalCGSTAmount = lstDutyAbstract1[0].CGSTAmount;
                            lstDutyAbstract[Index].TotalSGSTAmount = lstDutyAbstract1[0].SGSTAmount;
                            lstDutyAbstract[Index].TotalIGSTAmount = lstDutyAbstract1[0].IGSTAmount;
                            lstDutyAbstract[Index].TotalCESSGSTAmount = lstDutyAbstract1[0].CESSGSTAmount;
                            lstDutyAbstract[Index].TotalCGSTINAmount = lstDutyAbstract1[0].CGSTINAmount;
                            lstDutyAbstract[Index].TotalSGSTINAmount = lstDutyAbstract1[0].SGSTINAmount;
                            lstDutyAbstract[Index].TotalIGSTINAmount = lstDutyAbstract1[0].IGSTINAmount;
                            lstDutyAbstract[Index].TotalCESSGSTINAmount = lstDutyAbstract1[0].CESSGSTINAmount;

                            lstDutyAbstract[Index].TotalTaxableValue = lstDutyAbstract1[0].TaxableValue;
                        }                                               
                    }

                    return lstDutyAbstract;
                }
                else
                {
                    // Count mode returns one otherwise empty DTO carrying only the count, so
                    // callers read element 0.
                    List<DutyAbstractReportDTO> lstDutyAbstract = new List<DutyAbstractReportDTO>();
                    DutyAbstractReportDTO abstractReportDTO = new DutyAbstractReportDTO();
                    // The query handed over selects count(TransactionTypeId) from the derived
                    // table of surviving groups, so the value stored is a group count.
                    int count = iGenericLazyLoadingFrameDAL.TotalCountSql(QryString, LoginDTO, true);
                    abstractReportDTO.NumberOfReocrds = count;
                    lstDutyAbstract.Add(abstractReportDTO);
                    return lstDutyAbstract;
                }



                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clearing these locals only drops references; nothing is closed or disposed here.
                iGenericFrameDAL = null;
                iCommonFunctionFrameDAL = null;
            }
        }

        // Keeps only numeric ids of a comma separated list so it can be placed in an IN clause.
        private static string SanitizeIdList(string value)
        {
            // Null or empty input comes back unchanged, which the caller treats as no organisation
            // filter.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            List<string> ids = new List<string>();
            // Each token is trimmed and parsed with the invariant culture and
            // NumberStyles.Integer, which allows a leading sign. "-4" is kept, while "1.5", "1e3",
            // "abc" and values beyond the long range are dropped.
            foreach (string token in value.Split(','))
            {
                long id;
                if (long.TryParse(token.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                {
                    // The parsed number is written back rather than the token itself, which
                    // normalises it: " 007" becomes "7".
                    ids.Add(id.ToString(CultureInfo.InvariantCulture));
                }
            }

            // With no valid id, the text null is returned instead of an empty string. The caller
            // then still adds its OU filter, and IN (null) matches nothing rather than the filter
            // vanishing. Example: "a,b" gives "null", while "5,,6" gives "5,6".
            return ids.Count > 0 ? string.Join(",", ids) : "null";
        }
    }
}

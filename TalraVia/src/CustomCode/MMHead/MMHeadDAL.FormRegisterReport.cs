/*
 * Builds and runs the form register report over memo heads, joining each head to its business
 * transaction type, party, in-charge employee and document charges, and totals the duty and CST
 * charge values per document. GetFormRegisterReport picks fields out of the request criteria,
 * writes the SQL text, and passes it twice through GetApplyFormRegisterReport: once for the
 * request criteria and once for the user's criteria from LoginDTO. It then appends its own
 * form-type filters, grouping and ordering, and runs the query. Called with Count set, it returns
 * only the number of matching documents. GetMMCharges is separate: it loads the charge rows of one
 * document detail, either in its own transaction or in one supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.Poco;

namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        /// <summary>
        /// With Count false, returns one page of report rows. Every row also carries the grand
        /// totals over all matching documents, taken from a second aggregate query. With Count
        /// true, returns a single DTO whose NumberOfRecords holds the count of distinct matching
        /// documents. On any exception the data-access object is rolled back and the exception
        /// rethrown.
        /// </summary>
        public List<FormRegisterReportDTO> GetFormRegisterReport(int FirstNumber, int MaxResult, 
            CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Starts as null so the catch block can tell whether the data-access object was
            // created before a failure.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                string Periodfromdate="";
                string PeriodToDate="";
                string IssuedType="";
                string RecievedType="";
                // Issued and received types share this one operation type, and the last matching
                // criterion in the list sets it. For example, formissuedtype EqualTo followed by
                // formreceivedtype NotEqualTo makes both appended filters use "not in". It stays
                // EqualTo when neither criterion is present.
                CriteriaDTO.OperationType FormTypeOT = CriteriaDTO.OperationType.EqualTo;
                if (CriteriaDTO != null)
                {
                    // Only the first section of the criteria is scanned, and field names are
                    // matched case-insensitively through ToLower.
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                        {
                            Periodfromdate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                        {
                            PeriodToDate = CommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "formreceivedtype")
                        {
                            // Each single quote is doubled so the value can sit inside the quoted
                            // SQL literal built later; ab'c becomes ab''c.
                            RecievedType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).Replace("'", "''");
                            FormTypeOT = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "formissuedtype")
                        {
                            IssuedType = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue).Replace("'", "''");
                            FormTypeOT = CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].OperationType;
                        }
                    }

                }

                string Hql = "";
                string Hql1 = "";
                // Hql is the row query, and Hql1 is a totals query with the same joins and
                // filters; both are built only when rows are wanted. In count mode Hql1 stays
                // empty.
                if (Count == false)
                {
                    // The charges view is left-joined per charge row, and the head columns are
                    // grouped later, so DutyValue and CSTValue sum that document's charges. A head
                    // with no charges still appears, with both sums at 0. When the received type
                    // is null or empty, the CASE columns show the issued form fields in the
                    // received slots. The "where 1 = 1" lets every later filter start with "and".
                    Hql = @"select
                  mmhead.DOCUMENTID                 AS DocumentId,
                  mmhead.BIZTRANSACTIONTYPEID       AS BizTransactionTypeId,
                  biztype.BIZTRANSACTIONTYPECODE AS BizTransactionTypeCode,
                  biztype.BIZTRANSACTIONTYPENAME AS BizTransactionTypeName,               
                  mmhead.DOCUMENTDATE               AS DocumentDate,
                  mmhead.DOCUMENTNUMBER             AS DocumentNumber,
                  mmhead.REFERENCEDATE              AS ReferenceDate,
                  mmhead.REFERENCENUMBER            AS ReferenceNumber,
                  mmhead.PARTYID                    AS PartyId,
                  party.PARTYCODE                   AS PartyCode,
                  party.PARTYNAME                   AS PartyName,
                  mmhead.PARTYBRANCHID as PartyBranchId,
                  mmhead.PARTYREFERENCEDATE         AS PartyReferenceDate,
                  mmhead.PARTYREFERENCENUMBER       AS PartyReferenceNumber,
                  mmhead.TOTALNETVALUE              AS TotalNetValue,
                  mmhead.TOTALITEMBASICVALUE        as TotalItemBasicValue,               
                  case when mmhead.FORMSRECEIVEDTYPE='' or mmhead.FORMSRECEIVEDTYPE is null then mmhead.FORMSISSUEDTYPE else mmhead.FORMSRECEIVEDTYPE end as  FormsReceivedType,
                  case when mmhead.FORMSRECEIVEDTYPE='' or mmhead.FORMSRECEIVEDTYPE is null then mmhead.FORMSISSUEDNUMBER    else mmhead.FORMSRECEIVEDNUMBER end as  FormsReceivedNumber,
                  case when mmhead.FORMSRECEIVEDTYPE='' or mmhead.FORMSRECEIVEDTYPE is null then mmhead.FORMSISSUEDDATE    else mmhead.FORMSRECEIVEDDATE end as  FormsReceivedDate,
                  case when mmhead.FORMSRECEIVEDTYPE='' or mmhead.FORMSRECEIVEDTYPE is null then mmhead.FORMSISSUEDSTATUS    else mmhead.FORMSRECEIVEDSTATUS end as  FormsReceivedStatus,
                  case when mmhead.FORMSRECEIVEDTYPE='' or mmhead.FORMSRECEIVEDTYPE is null then mmhead.FORMSISSUEDVALUE    else mmhead.FORMSRECEIVEDVALUE end as  FormsReceivedValue,                
                  mmhead.INCHARGEID as InChargeId,
                  incharge.employeecode as EmployeeCode,
                  incharge.EMPLOYEENAME as EmployeeName,
                  sum (case when vdccharge.chargenature in('DUTYBED','CAD') then vdccharge.CalculatedValue else 0 End) as DutyValue,
                  SUM(CASE WHEN vdccharge.CHARGENATURE IN ('TAXST') THEN  vdccharge.CalculatedValue  ELSE 0 END) as CSTValue  
             from
              TMMHEAD mmhead
              left outer join VDocumentWISECHARGES vdccharge on(mmhead.DOCUMENTID =vdccharge.DocumentId ),
              MBIZTRANSACTIONTYPE biztype,
              MPARTY party,
              memployee incharge 
             where 1 = 1
              AND mmhead.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
              AND mmhead.PARTYID = party.PARTYID
              and mmhead.inchargeid=incharge.employeeid  
";
                    // Charges are summed per DocumentId in a subquery before the join, so each
                    // head matches at most one charge row. This keeps TOTALNETVALUE and the other
                    // head values from being added once per charge line when they are summed
                    // across documents.
                    Hql1 = @"select
                 
                  sum(mmhead.TOTALNETVALUE)              AS FinalTotalNetValue,
                  sum(mmhead.TOTALITEMBASICVALUE)        as FinalTotalItemBasicValue,         
                 sum(case when mmhead.FORMSRECEIVEDTYPE='' or mmhead.FORMSRECEIVEDTYPE is null then mmhead.FORMSISSUEDVALUE    else mmhead.FORMSRECEIVEDVALUE end) as  FinalFormsReceivedValue,         
                  sum (coalesce(vdccharge.DutyValue,0)) as FinalDutyValue,
                  SUM(coalesce(vdccharge.CSTValue,0)) as FinalCSTValue  
             from
             TMMHEAD mmhead
             left outer join (select DocumentId,
                 sum (case when chargenature in('DUTYBED','CAD') then CalculatedValue else 0 End) as DutyValue,
                 SUM(CASE WHEN CHARGENATURE IN ('TAXST') THEN  CalculatedValue  ELSE 0 END) as CSTValue
                 from VDocumentWISECHARGES group by DocumentId) vdccharge on(mmhead.DOCUMENTID =vdccharge.DocumentId ),
             MBIZTRANSACTIONTYPE biztype,
             MPARTY party,
             memployee incharge 
             where 1 = 1
              AND mmhead.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
              AND mmhead.PARTYID = party.PARTYID
              and mmhead.inchargeid=incharge.employeeid  
";
                }
                else
                {
                    // Counts distinct document ids because the left join can return several rows
                    // for one document.
                    Hql = @"select
             count(distinct mmhead.DOCUMENTID)
               from
             TMMHEAD mmhead
             left outer join VDocumentWISECHARGES vdccharge on(mmhead.DOCUMENTID =vdccharge.DocumentId ),
             MBIZTRANSACTIONTYPE biztype,
             MPARTY party,
             memployee incharge 
             where 1 = 1
             
              AND mmhead.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
              AND mmhead.PARTYID = party.PARTYID
              and mmhead.inchargeid=incharge.employeeid 
";
                }

                // Request criteria go first and the user's own criteria second. Both must be
                // appended before the group by and order by clauses added below, since those have
                // to end the statement.
                Hql = GetApplyFormRegisterReport(Hql, CriteriaDTO, LoginDTO);
                Hql = GetApplyFormRegisterReport(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                Hql1 = GetApplyFormRegisterReport(Hql1, CriteriaDTO, LoginDTO);
                Hql1 = GetApplyFormRegisterReport(Hql1, LoginDTO.UserCriteriaDTO, LoginDTO);

                // An empty issued type adds no filter. So does any operation type other than
                // EqualTo or NotEqualTo.
                if (IssuedType != "")
                {
                    if (FormTypeOT == CriteriaDTO.OperationType.EqualTo)
                    {                        
                       Hql= Hql + "  and mmhead.FormsIssuedType in ('" + IssuedType + "')\r\n";
                    Hql1 = Hql1 + "  and mmhead.FormsIssuedType in ('" + IssuedType + "')\r\n";
                        
                    }

                    if (FormTypeOT == CriteriaDTO.OperationType.NotEqualTo)
                    {
                        Hql = Hql + "  and mmhead.FormsIssuedType not in  ('" + IssuedType + "')\r\n";
                        Hql1 = Hql1 + "  and mmhead.FormsIssuedType not in  ('" + IssuedType + "')\r\n";
                    }
                }
                // The received-type filter tests FormsReceivedType directly, not the CASE column
                // that falls back to the issued type.
                if (RecievedType != "")
                {
                    if (FormTypeOT == CriteriaDTO.OperationType.EqualTo)
                    {
                        Hql = Hql + "  and mmhead.FormsReceivedType in ('" + RecievedType + "')\r\n";
                        Hql1 = Hql1 + "  and mmhead.FormsReceivedType in ('" + RecievedType + "')\r\n";
                    }

                    if (FormTypeOT == CriteriaDTO.OperationType.NotEqualTo)
                    {
                        Hql = Hql + "  and mmhead.FormsReceivedType not in  ('" + RecievedType + "')\r\n";
                        Hql1 = Hql1 + "  and mmhead.FormsReceivedType not in  ('" + RecievedType + "')\r\n";
                    }
                }



              
                if (Count == false)
                {

                    // Lists every selected non-aggregate column, including the CASE expressions
                    // written exactly as in the select list, so each document forms one group.
                    Hql += "group by \r\n";
                    Hql += @"mmhead.DOCUMENTID ,
mmhead.BIZTRANSACTIONTYPEID ,
biztype.BIZTRANSACTIONTYPECODE,
biztype.BIZTRANSACTIONTYPENAME ,
mmhead.DOCUMENTDATE              ,
mmhead.DOCUMENTNUMBER             ,
mmhead.REFERENCEDATE              ,
mmhead.REFERENCENUMBER           ,
mmhead.PARTYID                  ,
party.PARTYCODE                  ,
party.PARTYNAME                  ,
mmhead.PARTYBRANCHID ,
mmhead.PARTYREFERENCEDATE         ,
mmhead.PARTYREFERENCENUMBER      ,
mmhead.TOTALNETVALUE              ,
mmhead.TOTALITEMBASICVALUE        ,
case when mmhead.FORMSRECEIVEDTYPE='' or mmhead.FORMSRECEIVEDTYPE is null then mmhead.FORMSISSUEDTYPE     else mmhead.FORMSRECEIVEDTYPE end ,
case when mmhead.FORMSRECEIVEDTYPE='' or mmhead.FORMSRECEIVEDTYPE is null then mmhead.FORMSISSUEDNUMBER   else mmhead.FORMSRECEIVEDNUMBER end ,
case when mmhead.FORMSRECEIVEDTYPE='' or mmhead.FORMSRECEIVEDTYPE is null then mmhead.FORMSISSUEDDATE     else mmhead.FORMSRECEIVEDDATE end ,
case when mmhead.FORMSRECEIVEDTYPE='' or mmhead.FORMSRECEIVEDTYPE is null then mmhead.FORMSISSUEDSTATUS   else mmhead.FORMSRECEIVEDSTATUS end ,
case when mmhead.FORMSRECEIVEDTYPE='' or mmhead.FORMSRECEIVEDTYPE is null then mmhead.FORMSISSUEDVALUE    else mmhead.FORMSRECEIVEDVALUE end ,
mmhead.INCHARGEID, 
incharge.employeecode ,
incharge.EMPLOYEENAME 
";
                }

                if (Count == false)
                {
                    // Sorts by the effective form type (received, or issued when received is
                    // empty), then by document date and transaction type code.
                    Hql += "order by case when mmhead.FORMSRECEIVEDTYPE='' or mmhead.FORMSRECEIVEDTYPE is null then mmhead.FORMSISSUEDTYPE  else mmhead.FORMSRECEIVEDTYPE end,mmhead.DOCUMENTDATE,biztype.BIZTRANSACTIONTYPECODE\r\n";
                }
                if(Count ==false)
                {
                    // Only this row query is paged with FirstNumber and MaxResult; the totals
                    // query below is run with -1 for both.
                    List<FormRegisterReportDTO> FormRegisterReportDTOList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<FormRegisterReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                    List<FormRegisterReportDTO> FormRegisterReportDTOList1 = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<FormRegisterReportDTO>(Hql1, LoginDTO, -1,-1);
                    // Copies the single totals row onto every row of the page, so any row can show
                    // the grand totals. If the totals query returns nothing, the Final fields keep
                    // their defaults.
                    for (int i = 0; i < FormRegisterReportDTOList.Count; i++)
                    {
                        if (FormRegisterReportDTOList1.Count > 0)
                        {
                            FormRegisterReportDTOList[i].FinalCSTValue = FormRegisterReportDTOList1[0].FinalCSTValue;
                            FormRegisterReportDTOList[i].FinalDutyValue = FormRegisterReportDTOList1[0].FinalDutyValue;
                            FormRegisterReportDTOList[i].FinalFormsReceivedValue = FormRegisterReportDTOList1[0].FinalFormsReceivedValue;
                            FormRegisterReportDTOList[i].FinalTotalItemBasicValue = FormRegisterReportDTOList1[0].FinalTotalItemBasicValue;
                            FormRegisterReportDTOList[i].FinalTotalNetValue = FormRegisterReportDTOList1[0].FinalTotalNetValue;
                        }
                    }

                    // Commits only after both queries have run and the totals are copied.
                    GenericLazyLoadingFrameDAL.Commit();
                    return FormRegisterReportDTOList;
                }
                else
                {
                    // Count mode returns a one-element list whose only meaningful field is
                    // NumberOfRecords.
                    List<FormRegisterReportDTO> FormRegisterReportDTOList = new List<FormRegisterReportDTO>();
                    FormRegisterReportDTO FormRegisterReportDTO = new FormRegisterReportDTO();
                    int Count1 = GenericLazyLoadingFrameDAL.TotalCountSql(Hql, LoginDTO, true);
                    FormRegisterReportDTO.NumberOfRecords = Count1;
                    FormRegisterReportDTOList.Add(FormRegisterReportDTO);
                    GenericLazyLoadingFrameDAL.Commit();
                    return FormRegisterReportDTOList;
                }

            }
            catch (Exception ex)
            {
                // The object is null only if its constructor failed, and then there is nothing to
                // roll back.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Clears the local references whether the method returned or threw.
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Returns Hql unchanged when CriteriaDTO is null. Otherwise it hands the query to
        /// ApplyCriteria with a table that pairs each criteria field name with the column
        /// expression it refers to. The mappings use the aliases mmhead and biztype, so the query
        /// text passed in must define both.
        /// </summary>
        public string GetApplyFormRegisterReport(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldCondition = new string[,] 
                    {
                        { "PartyId", "mmhead.PARTYID" },
                        { "OUId", "mmhead.OUId" },
                        { "TaxTransactionTypeId", "mmhead.TAXTRANSACTIONTYPEID" },
                        { "DutyTransactionTypeId", "mmhead.DUTYTRANSACTIONTYPEID" },
                        { "FormFollowupIssued", "mmhead.FormsIssuedStatus" },
                        { "FormFollowupReceived", "mmhead.FormsReceivedStatus" },
                        { "PeriodFromDate", "mmhead.DocumentDate" },
                        { "PeriodToDate", "mmhead.DocumentDate" },
                        { "FromDocumentId", "mmhead.DocumentId" },
                        { "ToDocumentId", "mmhead.DocumentId" },
                        { "BIZTransactionTypeId", "mmhead.BizTransactionTypeId" },
                        { "BIZTransactionClassId", "biztype.BIZTransactionClassId" },
                        { "BIZTransactionSubClassId", "biztype.BIZTransactionSubClassId" },
                        { "BIZTransactionId", "biztype.BIZTransactionId" }
                    };
                    Hql = CommonFunctionFrameDAL.ApplyCriteria(Hql, FieldCondition, CriteriaDTO, LoginDTO);
                }

                return Hql;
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
        /// Returns the charges of one document detail as DTOs, or an empty list if it has none.
        /// When SameTransaction is given, that object is used and the caller stays responsible for
        /// committing it. On failure, the object in use is rolled back even when the caller
        /// supplied it.
        /// </summary>
        public List<MMChargesDTO> GetMMCharges(int DocumentDetailId, LoginDTO LoginDTO,IGenericLazyLoadingFrameDAL SameTransaction=null)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
               string Hql = "";
               List<MMChargesDTO> MmChargesList = new List<MMChargesDTO>();
                if (SameTransaction == null)
                {
                    GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                }
                else
                {
                    GenericLazyLoadingFrameDAL = SameTransaction;
                }
               
               
               
               // The object query selects MMCharges entities by their DocumentDetail's Id, using a
               // named parameter instead of an inlined value.
               Hql = @"Select 
                 mmcharges 
                 from 
                 MMCharges mmcharges 
                 where 
                 mmcharges.DocumentDetail.Id = :documentdetailid
";

               string[] ParameterNames = new string[1] { "documentdetailid" };
               object[] ParameterValues = new object[1] { DocumentDetailId };
               // Names and values are matched by position, so the two arrays must stay the same
               // length and in the same order.
               Hql = CommonFunctionFrameDAL.ChangedByNamedParam(Hql, ParameterNames, ParameterValues);

               IList<MMCharges> MMChargesPocoList= GenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<MMCharges>(Hql, LoginDTO);

               for (int i = 0; i < MMChargesPocoList.Count; i++)
               {
                   // Each entity is converted to its DTO one by one, keeping the order the query
                   // returned.
                   MMChargesDTO MMChargesDTO = CommonFunctionFrameDAL.GenericConversionPocoToDTo<MMChargesDTO>(MMChargesPocoList[i]);
                   MmChargesList.Add(MMChargesDTO);
               }

               // Commits only a transaction this method opened itself, leaving a shared one open
               // for the caller's further work.
               if (SameTransaction == null)
               {
                   GenericLazyLoadingFrameDAL.Commit();
               }
                return MmChargesList;
            }
            catch (Exception ex)
            {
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
    }
}

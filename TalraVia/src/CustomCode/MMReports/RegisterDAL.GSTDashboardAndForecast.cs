/*
 * Builds organization-unit GST report data and a forecast-tracking list by assembling raw SQL
 * text, filling in named placeholders and running it through a lazy-loading NHibernate DAL that
 * maps columns to DTOs by alias. GetOUWiseMonthlyGSTDashboard calls the detail, summary and
 * online-sales reads in that order and gathers their results into one report object. Each of those
 * reads takes its period and OU values from the first criteria section, appends filters through
 * ApplyOUWiseGSTReport for the request criteria and then the user's own criteria, and only then
 * adds GROUP BY and ORDER BY. The forecast read runs three statements in turn: it drops the #temp
 * table, refills it and then selects from it.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Text;

using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia.DTO.MMReports;

using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

using TalraVia;
#endregion

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        public OUWiseGSTReportDTO GetOUWiseMonthlyGSTDashboard(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL iGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {

                List<OUWiseGSTDetailDTO> oUWiseGSTDetailDTOs = new List<OUWiseGSTDetailDTO>();
                List<OUWiseGSTSummaryDTO> oUWiseGSTSummaryDTOs = new List<OUWiseGSTSummaryDTO>();
                List<OUWiseGSTOnlineSalesDTO> oUWiseGSTOnlineSalesDTOs = new List<OUWiseGSTOnlineSalesDTO>();
                OUWiseGSTReportDTO oUWiseGSTReport = new OUWiseGSTReportDTO();
                // Each of the three reads opens its own DAL session, so the sections are not read
                // inside one shared transaction, and a failure in any of them ends the whole
                // dashboard call.
                oUWiseGSTDetailDTOs = GetOUWiseGSTDetailReport(CriteriaDTO, LoginDTO);
                // A section whose list comes back empty is not assigned, so that property keeps
                // whatever default OUWiseGSTReportDTO gives it.
                if (oUWiseGSTDetailDTOs.Count!=0)
                {
                    oUWiseGSTReport.OUWiseGSTDetailDTOs= oUWiseGSTDetailDTOs;
                }

                oUWiseGSTSummaryDTOs = GetOUWiseGSTSummaryReport(CriteriaDTO, LoginDTO);
                if (oUWiseGSTSummaryDTOs.Count != 0)
                {
                    oUWiseGSTReport.OUWiseGSTSummaryDTOs = oUWiseGSTSummaryDTOs;
                }
                oUWiseGSTOnlineSalesDTOs = GetOUWiseGSTOnlineSalesReport(CriteriaDTO, LoginDTO);
                if (oUWiseGSTOnlineSalesDTOs.Count != 0)
                {
                    oUWiseGSTReport.OUWiseGSTOnlineSalesDTOs = oUWiseGSTOnlineSalesDTOs;
                }


                return oUWiseGSTReport;

               
            }
            catch (Exception exception)
            {
                // Any failure from the three reads is rethrown, so the caller never gets a partly
                // filled report.
                throw exception;
            }
            finally
            {

                iGenericFrameDAL = null;
                iCommonFunctionFrameDAL = null;
            }




        }
        /// <summary>
        /// Returns one row per document per distinct set of tax rates. A document whose lines carry
        /// two different CGST rates gives two rows, and each row's amounts are summed over the
        /// lines at that rate.
        /// </summary>
        public List<OUWiseGSTDetailDTO> GetOUWiseGSTDetailReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL igenericnhibernatelazyloadingframedal = null;

            try
            {

                string Query = " ";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                // "-1" is what gets substituted for :ouid when the criteria carry no Ouid field.
                string Ouid = "-1";
                if (CriteriaDTO == null)
                {
                    // The criteria must not be null, and the loop below also needs
                    // SectionCriteriaList to hold at least one section, because it reads index 0
                    // with no check.
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only the first section is scanned. Field names are matched case-insensitively by
                // lower-casing both sides, and if a name appears twice the later value overwrites
                // the earlier one.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodFromDate".ToLower())
                    {
                        // FieldValue must convert to a 64-bit epoch number. FromEpoch turns it
                        // into a DateTime, which is formatted as two-digit day, abbreviated month
                        // name and four-digit year for text substitution.
                        PeriodFromDate = iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodToDate".ToLower())
                    {
                        PeriodToDate = iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "Ouid".ToLower())
                    {
                        Ouid = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }
                }
                // The DAL is created only after the criteria are parsed, so a bad criteria value
                // fails before any session exists. The catch block checks for this case.
                igenericnhibernatelazyloadingframedal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // With no end date supplied, a far-future bound is used, formatted year/month/day
                // rather than in the day/month-name/year form used for parsed dates.
                if (PeriodToDate == "")
                {
                    PeriodToDate = Convert.ToDateTime("9999-12-31").ToString("yyyy/MM/dd");
                }


                // The WHERE clause holds only join conditions and no date or OU filter, so
                // anything appended before GROUP BY must be a condition that starts with "and".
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
                // The request criteria are applied first and the user's criteria second. Both
                // calls must come before the GROUP BY text, or their conditions would land after
                // it.
                Query = ApplyOUWiseGSTReport(Query, CriteriaDTO, LoginDTO);
                Query = ApplyOUWiseGSTReport(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Every non-aggregated column in the SELECT is listed here. If a column is added
                // to the SELECT, it must be added here too, or the database rejects the query.
                Query += @"group by e.ORGANIZATIONUNITNAME,a.documentdate,a.DOCUMENTNUMBER ,c.CGSTINPUT,c.SGSTINPUT,a.ouid, a.documentid,f.PARTYCODE,f.PARTYNAME ,d.BIZTRANSACTIONCLASSID,c.IGSTININPUT,c.CESSGSTININPUT,c.CGSTININPUT,c.sgstINinput,c.CESSGSTINPUT,c.IGSTINPUT
";
                Query += @"order by e.ORGANIZATIONUNITNAME,a.documentdate,a.DOCUMENTNUMBER 
";
                // The base text holds no :name placeholders, so this substitution only changes
                // text that ApplyOUWiseGSTReport added. Each name is paired by position with the
                // value in the array on the next line.
                string[] strNamedParam = new string[3] { "periodfromdate", "periodtodate", "ouid" };
                object[] objFieldValues = new object[3] { PeriodFromDate, PeriodToDate, Ouid };
                Query = iCommonFunctionFrameDAL.ChangedByNamedParam(Query, strNamedParam, objFieldValues);
                // Rows are mapped onto OUWiseGSTDetailDTO through the column aliases in the
                // SELECT, so each alias must match a DTO property.
                List<OUWiseGSTDetailDTO> Gridlist = igenericnhibernatelazyloadingframedal.ExceuteSelectQuery<OUWiseGSTDetailDTO>(Query, LoginDTO, -1, -1, null);
                // Only this detail read commits after selecting. The summary and online-sales
                // reads return without a commit call.
                igenericnhibernatelazyloadingframedal.Commit();
                return Gridlist;
            }
            catch (Exception ex)
            {
                // The check is needed because parsing failures happen before the DAL is
                // constructed, and at that point there is nothing to roll back.
                if (igenericnhibernatelazyloadingframedal != null)
                {
                    igenericnhibernatelazyloadingframedal.Rollback();
                }
                throw ex;
            }
            finally
            {
                igenericnhibernatelazyloadingframedal = null;
                iCommonFunctionFrameDAL = null;
            }

        }
        /// <summary>
        /// Returns one row per OU and transaction class, because d.BIZTRANSACTIONCLASSID is part of
        /// the GROUP BY. Each row therefore carries a single class, and the CASE columns reflect
        /// only that class.
        /// </summary>
        public List<OUWiseGSTSummaryDTO> GetOUWiseGSTSummaryReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL igenericnhibernatelazyloadingframedal = null;
            try
            {

                string Query = " ";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                // "-1" is the :ouid value used when no Ouid criterion is supplied, the same as in
                // the detail read.
                string Ouid = "-1";

                if (CriteriaDTO == null)
                {
                    // Both conditions hold here as well: criteria must be non-null, and section 0
                    // must exist before the loop reads it.
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Same case-insensitive scan of section 0 as the detail read, with a later
                // duplicate field overriding an earlier one.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodFromDate".ToLower())
                    {
                        PeriodFromDate = iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodToDate".ToLower())
                    {
                        PeriodToDate = iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "Ouid".ToLower())
                    {
                        Ouid = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }
                }
                // As in the detail read, the DAL is opened only after parsing succeeds.
                igenericnhibernatelazyloadingframedal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                // A missing end date becomes the same far-future year/month/day bound used by the
                // detail read.
                if (PeriodToDate == "")
                {
                    PeriodToDate = Convert.ToDateTime("9999-12-31").ToString("yyyy/MM/dd");
                }
                // The Sales columns add class -1799999904 amounts and subtract class -1799999903
                // amounts. A class -1799999903 row with BillValueDetail 200 therefore shows
                // SalesNetValue -200, and rows of any other class show 0. SalesTaxableValue and
                // SalesReturnTaxableValue each take AVAL from only one of the two classes and stay
                // positive.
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
                // Criteria conditions are appended after the join conditions and before GROUP BY,
                // in the same order as in the detail read.
                Query = ApplyOUWiseGSTReport(Query, CriteriaDTO, LoginDTO);
                Query = ApplyOUWiseGSTReport(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                // The grouping is coarser than in the detail read: rate columns and document
                // columns are left out, so all documents of one OU and class fold into one row.
                Query += @"group by a.ouid,e.ORGANIZATIONUNITNAME,d.BIZTRANSACTIONCLASSID 
";
                Query += @"order by e.ORGANIZATIONUNITNAME 
";
                // As in the detail read, only placeholders that ApplyOUWiseGSTReport inserted are
                // filled in here.
                string[] strNamedParam = new string[3] { "periodfromdate", "periodtodate", "ouid" };
                object[] objFieldValues = new object[3] { PeriodFromDate, PeriodToDate, Ouid };
                Query = iCommonFunctionFrameDAL.ChangedByNamedParam(Query, strNamedParam, objFieldValues);
                // The list is returned straight from the select, with no commit call.
                return igenericnhibernatelazyloadingframedal.ExceuteSelectQuery<OUWiseGSTSummaryDTO>(Query, LoginDTO, -1, -1, null);

            }
            catch (Exception ex)
            {
                // Rollback runs only when the DAL was created, because parsing errors occur before
                // construction.
                if (igenericnhibernatelazyloadingframedal != null)
                {
                    igenericnhibernatelazyloadingframedal.Rollback();
                }
                throw ex;
            }
            finally
            {
                igenericnhibernatelazyloadingframedal = null;
                iCommonFunctionFrameDAL = null;
            }

        }
        /// <summary>
        /// Lists document-level taxable, CGST and SGST totals per OU, filtered by the transaction
        /// type's ISIORATIO flag.
        /// </summary>
        public List<OUWiseGSTOnlineSalesDTO> GetOUWiseGSTOnlineSalesReport(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL igenericnhibernatelazyloadingframedal = null;

            try
            {

                string Query = " ";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                string Ouid = "-1";
                // "0" is the default, so without an IsIoRatio criterion only types with
                // ISIORATIO=0 are returned.
                string IsIoRatio = "0";
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // The scan covers section 0 only, with case-insensitive names, and a repeated
                // field overrides an earlier one.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodFromDate".ToLower())
                    {
                        PeriodFromDate = iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodToDate".ToLower())
                    {
                        PeriodToDate = iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "Ouid".ToLower())
                    {
                        Ouid = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "IsIoRatio".ToLower())
                    {
                        // IsIoRatio goes through the same SanitizeIdList call as the OU list, and
                        // the comparisons below test the resulting string.
                        IsIoRatio = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                    }
                }
                // The DAL is opened after parsing, as in the other GST reads.
                igenericnhibernatelazyloadingframedal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                if (PeriodToDate == "")
                {
                    // A missing end date becomes the same far-future bound used by the other
                    // reads.
                    PeriodToDate = Convert.ToDateTime("9999-12-31").ToString("yyyy/MM/dd");
                }
                // The WHERE clause ends with a join condition, so the ISIORATIO filter and
                // criteria conditions below can be appended as "and" clauses.
                Query = @"select
                e.ORGANIZATIONUNITNAME as OUName,
                a.documentnumber as DocumentNumber,
                a.documentdate as DocumentDate,
            sum(c.AVAL )  TaxableValue,
                  c.CGSTINPUT as CGSTPercent,
               sum(c.CGSTVALUE )  CGSTValue,
               c.sgstinput as SGSTPercent,
            sum(c.SGSTVALUE)  SGSTValue,
          sum(b.BILLVALUEDETAIL ) BillValueDetail,
                d.isioratio  as IsIoRatio 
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
                // A value of "0" or "1" adds an exact ISIORATIO filter, and any other value adds
                // none, so both kinds of type are returned. In that case d.isioratio in the GROUP
                // BY keeps their amounts in separate rows.
                if (IsIoRatio == "0")
                {
                    Query = Query + @"  and D.ISIORATIO=0  
";
                }
                else if (IsIoRatio == "1")
                {
                    Query = Query + @" and D.ISIORATIO=1  
";
                }
                // The ISIORATIO condition goes in before the criteria conditions, and all of them
                // come before GROUP BY.
                Query = ApplyOUWiseGSTReport(Query, CriteriaDTO, LoginDTO);
                Query = ApplyOUWiseGSTReport(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                // This must list every non-aggregated SELECT column, including d.isioratio.
                Query += @"group by e.ORGANIZATIONUNITNAME,a.documentdate,a.DOCUMENTNUMBER ,c.CGSTINPUT,c.SGSTINPUT,d.isioratio
";
                Query += @"order by e.ORGANIZATIONUNITNAME,a.documentdate,a.DOCUMENTNUMBER 
";
                // isioratio is substituted along with the other three values, for any :isioratio
                // placeholder that the appended criteria text may contain.
                string[] strNamedParam = new string[4] { "periodfromdate", "periodtodate", "ouid", "isioratio" };
                object[] objFieldValues = new object[4] { PeriodFromDate, PeriodToDate, Ouid, IsIoRatio };
                Query = iCommonFunctionFrameDAL.ChangedByNamedParam(Query, strNamedParam, objFieldValues);
                // The result is returned without a commit call, like the summary read.
                return igenericnhibernatelazyloadingframedal.ExceuteSelectQuery<OUWiseGSTOnlineSalesDTO>(Query, LoginDTO, -1, -1, null);
            }
            catch (Exception ex)
            {
                // Rollback runs only when the DAL was created, because parsing errors occur before
                // construction.
                if (igenericnhibernatelazyloadingframedal != null)
                {
                    igenericnhibernatelazyloadingframedal.Rollback();
                }
                throw ex;
            }
            finally
            {
                igenericnhibernatelazyloadingframedal = null;
                iCommonFunctionFrameDAL = null;
            }

        }

        /// <summary>
        /// FirstNumber and MaxResult are passed to the final select when Count is false. The three
        /// SQL statements below run in sequence on one DAL instance.
        /// </summary>
        public List<TrackingSystemForeCastDTO> GetTrackingSystemForeCast(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL igenericnhibernatelazyloadingframedal = null;
            try
            {

                string Query = "";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                // The OU and employee values start empty here, not "-1", so a missing criterion
                // means no filter at all rather than a match on -1.
                string Ouid = "";
                string EmployeeId = "";
                string ReplaceFilterOUId = "";
                string ReplaceEmployeeIdFilter = "";
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Only section 0 is read, with names compared case-insensitively.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodFromDate".ToLower())
                    {
                        PeriodFromDate = iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "PeriodToDate".ToLower())
                    {
                        PeriodToDate = iCommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "Ouid".ToLower())
                    {
                        Ouid = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        // The OU fragment is built only for a non-empty list. Because it is
                        // concatenated, a repeated Ouid field appends a second "in" condition, and
                        // both must match.
                        if (!string.IsNullOrEmpty(Ouid))
                        {
                            // The fragment refers to alias a, which is TFORECASTDATA in both the
                            // #temp query and the final select, so the same text works in either
                            // one.
                            ReplaceFilterOUId = ReplaceFilterOUId + @" and   a.OUId in(" + Ouid + ")";
                        }
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "EmployeeId".ToLower())
                    {
                        EmployeeId = SanitizeIdList(Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue));
                        if (!string.IsNullOrEmpty(EmployeeId))
                        {
                            // Alias d is MFORECAST only in the final select. This fragment is
                            // substituted there and never into the #temp query.
                            ReplaceEmployeeIdFilter = ReplaceEmployeeIdFilter + @" and   d.INCHARGEID in(" + EmployeeId + ")";
                        }
                    }
                }
                igenericnhibernatelazyloadingframedal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (PeriodToDate == "")
                {
                    // A missing end date becomes the far-future bound, which compares against
                    // FORECASTTODATE in the #temp query.
                    PeriodToDate = Convert.ToDateTime("9999-12-31").ToString("yyyy/MM/dd");
                }
                // #temp is a SQL Server session-local temporary table. It is dropped first because
                // SELECT INTO fails when the target table already exists on the connection.
                Query = @" IF Object_id('tempdb.dbo.#temp', 'U') IS NOT NULL 
            DROP TABLE #temp; 
";
                // ExceuteQuery runs the drop without returning rows. The fill and the final select
                // must use the same session to see the table.
                igenericnhibernatelazyloadingframedal.ExceuteQuery(Query, LoginDTO, null);
                // #temp keeps, for each forecast and OU, the largest from-date and largest to-date
                // among rows whose window lies inside the period. These are separate maxima, so
                // the two dates may come from different rows. The date placeholders sit inside
                // quotes, so substitution puts raw date text into string literals.
                Query = @"SELECT a.FORECASTID, 
                a.OUID, 
                Max(FORECASTFROMDATE) FORECASTFROMDATE, 
                Max(FORECASTTODATE)   FORECASTTODATE 
            INTO   #temp 
            FROM   TFORECASTDATA a, 
                MFORECAST b 
            WHERE  1 = 1 
                AND a.FORECASTID = b.FORECASTID 
                AND a.FORECASTFROMDATE >= ':periodfromdate' 
                AND a.FORECASTTODATE <= ':periodtodate' 
           :replacefilterou 
            GROUP  BY a.FORECASTID, 
                    a.OUID 
";
                string[] strNamedParam = new string[4] {
                   "periodfromdate", "periodtodate", "replacefilterou",
                    "ouid"
                };
                object[] objFieldValues = new object[4] {     PeriodFromDate, PeriodToDate,
                    ReplaceFilterOUId,
                    Ouid
                };
                // Empty fragments substitute as empty text, so the OU condition disappears when no
                // OU was given.
                Query = iCommonFunctionFrameDAL.ChangedByNamedParam(Query, strNamedParam, objFieldValues);
                igenericnhibernatelazyloadingframedal.ExceuteQuery(Query, LoginDTO, null);
                // CROSS APPLY keeps only forecast rows whose forecast id is in #temp, while the
                // OUTER APPLY blocks keep rows that have no BOM, production or sales match and
                // default those values through ISNULL. For example, production 100 with sales 30
                // gives BalanceToSalesQty 70, and production 100 with sales 120 gives 0. A lead
                // time of 5 plus a SalesAge of 12 gives an RMAge of 17. SalesAge is 0 whenever no
                // production is found.
                Query = @"SELECT  
                c.EMPLOYEECODE AS EmployeeCode, 
                c.EMPLOYEENAME as EmployeeName,
                b.ITEMCODE as ItemCode,
                b.ITEMNAME as ItemName,
                QUANTITY as Quantity,
                e.FORECASTTODATE as ForecastToDate,
                Isnull(prod.goodquantity, 0)               AS ProductionGoodQuantity,
                Isnull(prod.PRODUCTIONDATE, '01-Jan-1899') AS ProductionDate,
                Isnull(bom.leadtime, 0)                    AS LeadTime,
                Isnull(sales.Salesgoodquantity, 0)         AS SalesGoodQuantity,
                Isnull(sales.DOCUMENTDATE, '01-Jan-1899')  AS SalesDate,
                CASE
                    WHEN prod.goodquantity IS NULL THEN 0
                    ELSE Datediff(day, Isnull(prod.PRODUCTIONDATE, '01-Jan-1899'), Isnull(sales.DOCUMENTDATE, '01-Jan-1899'))
                END                                        SalesAge,
                 CASE
                    WHEN ( Isnull(prod.goodquantity, 0) - Isnull(sales.Salesgoodquantity, 0) ) <= 0 THEN 0
                    ELSE Isnull(prod.goodquantity, 0) - Isnull(sales.Salesgoodquantity, 0)
                END                                        AS BalanceToSalesQty,
                Isnull(bom.leadtime, 0) + CASE
                                            WHEN prod.goodquantity IS NULL THEN 0
                                            ELSE ( Datediff(day, Isnull(prod.PRODUCTIONDATE, '01-Jan-1899'), Isnull(sales.DOCUMENTDATE, '01-Jan-1899')) )
                                            END              RMAge
                FROM   TFORECASTDATA a
                CROSS apply (SELECT *
                            FROM   #temp e
                            WHERE  1 = 1
                                    AND a.FORECASTID = e.FORECASTID)e
                OUTER apply(SELECT Max (item.LEADTIME)LEADTIME
                            FROM   MBOM bom,
                                    MBOMDETAIL bomdtl,
                                    MITEM item
                            WHERE  bom.BOMID = bomdtl.BOMID
                                    AND bomdtl.ITEMID = item.ITEMID
                                    AND bomdtl.BOMLEVEL = 0
                                    AND bom.PRODUCTIONITEMID = a.ITEMID
                                    AND bom.FROMDATE <= e.FORECASTTODATE
                                    AND bom.TODATE >= e.FORECASTTODATE)bom
                OUTER apply(SELECT Sum(goodquantity)   goodquantity,
                                    Max(PRODUCTIONDATE) PRODUCTIONDATE
                             FROM   TPRODUCTIONDETAIL proddtl,
                                    TPRODUCTION prod
                            WHERE  proddtl.PRODUCTIONID = prod.PRODUCTIONID
                                    AND prod.OUID = e.ouid
                                    AND proddtl.ITEMID = a.ITEMID
                                    AND proddtl.SKUID = a.SKUID
                                    AND prod.PRODUCTIONDATE >= e.FORECASTFROMDATE
                                    AND prod.PRODUCTIONDATE <= e.ForecastTodate) prod
                OUTER apply(SELECT Sum(goodquantity)        Salesgoodquantity,
                                    Max(mmhead.DOCUMENTDATE) DOCUMENTDATE
                            FROM   TMMDETAIL mmdtl,
                                    TMMHEAD mmhead,
                                    MBIZTRANSACTIONTYPE biztype
                            WHERE  mmdtl.DOCUMENTID = mmhead.DOCUMENTID
                                    AND mmhead.OUID = e.ouid
                                    AND mmhead.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
                                    AND biztype.BIZTRANSACTIONCLASSID = -1799999904
                                    AND mmdtl.ITEMID = a.ITEMID
                                    AND mmdtl.SKUID = a.SKUID
                                    AND MMHEAD.DOCUMENTDATE >= E.FORECASTFROMDATE
                                    AND MMHEAD.DOCUMENTDATE <= E.FORECASTTODATE) sales,
                MITEM b,
                MEMPLOYEE c,
                MFORECAST d
                WHERE  a.FCSTATUS = 0
                AND a.ITEMID = b.ITEMID
                AND a.FORECASTID = d.FORECASTID
                AND d.INCHARGEID = c.EMPLOYEEID
            :replacefilterou 
            :replaceemployeefilter 
                AND a.FORECASTDATAID <> -1  
";
                // Both filter fragments are inserted word for word through :replacefilterou and
                // :replaceemployeefilter, and they sit between the fixed WHERE conditions.
                string[] strNamedParam1 = new string[6] { "periodfromdate", "periodtodate", "ouid", "employeeid", "replacefilterou", "replaceemployeefilter" };
                object[] objFieldValues1 = new object[6] { PeriodFromDate, PeriodToDate, Ouid, EmployeeId, ReplaceFilterOUId, ReplaceEmployeeIdFilter };
                Query = iCommonFunctionFrameDAL.ChangedByNamedParam(Query, strNamedParam1, objFieldValues1);
                if (!Count)
                {
                    // The final select runs through the same-session call, so it can read the
                    // #temp table filled above on that session, and it applies the FirstNumber and
                    // MaxResult window.
                    return igenericnhibernatelazyloadingframedal.ExceuteSelectQuerySameSession<TrackingSystemForeCastDTO>(Query, LoginDTO, FirstNumber, MaxResult, null);
                }
                else
                {
                    List<TrackingSystemForeCastDTO> lstTrackingSystemForeCastCount = new List<TrackingSystemForeCastDTO>();
                    TrackingSystemForeCastDTO oTrackingSystemForeCast = new TrackingSystemForeCastDTO();
                    long numberOfRecords = 0;
                    oTrackingSystemForeCast.NumberOfRecords = numberOfRecords;
                    lstTrackingSystemForeCastCount.Add(oTrackingSystemForeCast);

                    return lstTrackingSystemForeCastCount;
                }
            }
            catch (Exception ex)
            {
                // Unlike the GST reads, this method rethrows without any rollback call.
                throw ex;
            }
            finally
            {
                igenericnhibernatelazyloadingframedal = null;
                iCommonFunctionFrameDAL = null;
            }

        }

    }
}

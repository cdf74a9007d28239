/*
 * Builds a per-party report that joins movement heads to stock ledger entries, parties and
 * transaction type and class tables, then sums good quantity posted with stock post type 1 (the DC
 * side) against type 0 (the MIN side). GetPartyWiseTrackingReport reads the period and OU values
 * from the criteria and builds two queries over the same tables: a detail query grouped by party
 * and an ungrouped totals query. Each query passes through ApplyPartyWiseTrackingReport twice,
 * first with the request criteria and then with the login's user criteria, and then has its named
 * parameters filled in. Depending on Count, the caller gets either a page of detail rows carrying
 * the grand totals, or one DTO holding a record count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;

namespace TalraVia.CustomCode.MMReports {
    public partial class RegisterDAL : IRegisterDAL {       

        /// <summary>
        /// FirstNumber and MaxResult page only the detail query. A null CriteriaDTO throws
        /// NotFoundException, and LoginDTO is dereferenced without a check when its UserCriteriaDTO
        /// is read.
        /// </summary>
        public List<PartyWiseTrackingReportDTO> GetPartyWiseTrackingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false) {
            IGenericFrameDAL GenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try {
                string PartyWiseTrackingReport = " ";
                string PeriodFromDate = "";
                string PeriodToDate = "";
                string Ouid = "";
                string PartyWiseTrackingReportCount = " ";

                // This check has to run before the loop below, which dereferences
                // SectionCriteriaList.
                if (CriteriaDTO == null) {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                // Every attribute in every section is scanned, and names are compared after
                // ToLower, so "PeriodFromDate" matches. A later match overwrites an earlier one,
                // and an absent name leaves its value as an empty string. Date values are epoch
                // numbers formatted as yyyy/MM/dd, and a non-numeric value makes Convert.ToInt64
                // throw.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++) {                    
                    for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++) {
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate") {
                            PeriodFromDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate") {
                            PeriodToDate = ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue)).ToString("yyyy/MM/dd");
                        }
                        if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid") {
                            Ouid = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                        }
                    }
                }

                // Percentage is MIN over DC times 100, rounded to 2 places; when the DC sum is 0
                // the divisor becomes 1 to avoid dividing by zero. For example, DC 200 and MIN 150
                // give 75.00, while DC 0 and MIN 30 give 3000.00. Difference is DC minus MIN, so
                // 200 and 150 give 50.
                PartyWiseTrackingReport = @"select 
                a.partyid as PartyId, 
                d.partycode as PartyCode, 
                d.partyname as PartyName, 
                sum(case when b.stockposttype =1 then b.goodquantity else 0 end) DCQuantity, 
                sum(case when b.stockposttype =0 then b.goodquantity else 0 end) MINQuantity, 
                sum(case when b.stockposttype =1 then b.goodquantity when b.stockposttype =0 then b.goodquantity*-1 else 0 end) Difference, 
                round(sum(case when b.stockposttype =0 then b.goodquantity else 0 end) / 
                case when 
                sum(case when b.stockposttype =1 then b.goodquantity else 0 end) = 0 then 1 else 
                sum(case when b.stockposttype =1 then b.goodquantity else 0 end) end *100,2) Percentage 

                from 
                tmmhead a, 
                tstockledger b, 
                mbiztransactiontype c, 
                mparty d, 
                mbiztransactionclass e 
                
                where 
                a.documentid=b.objectid 
                and a.biztransactiontypeid=b.biztransactiontypeid 
                and b.stockposttype in (0,1) 
                and a.biztransactiontypeid=c.biztransactiontypeid 
                and a.partyid=d.partyid 
                and c.biztransactionclassid = e.biztransactionclassid 
";

                // The second pass applies the login's user criteria on top of the request
                // criteria; when either CriteriaDTO is null, that pass returns the SQL unchanged.
                PartyWiseTrackingReport = ApplyPartyWiseTrackingReport(PartyWiseTrackingReport, CriteriaDTO, LoginDTO);
                PartyWiseTrackingReport = ApplyPartyWiseTrackingReport(PartyWiseTrackingReport, LoginDTO.UserCriteriaDTO, LoginDTO);

                // The group by is appended only after both criteria passes, so anything they add
                // stays ahead of it in the where part.
                PartyWiseTrackingReport += "group by \r\n";
                PartyWiseTrackingReport += "a.partyid,d.partycode,d.partyname  \r\n";

                string[] ParameterNameList = { "periodfromdate", "periodtodate", "ouid" };
                object[] ValueList = { PeriodFromDate, PeriodToDate, Ouid };
                // Criteria values that were not supplied are substituted as empty strings.
                PartyWiseTrackingReport = ICommonFunctionFrameDAL.ChangedByNamedParam(PartyWiseTrackingReport, ParameterNameList, ValueList);


                // This query repeats the detail query's tables and join conditions but has no
                // party columns and no group by, so it yields a single row of grand totals over
                // the same filtered rows.
                PartyWiseTrackingReportCount = @"select
                sum(case when b.stockposttype =1 then b.goodquantity else 0 end) TotalDCQuantity, 
                sum(case when b.stockposttype =0 then b.goodquantity else 0 end) TotalMINQuantity, 
                sum(case when b.stockposttype =1 then b.goodquantity when b.stockposttype =0 then b.goodquantity*-1 else 0 end) TotalDifference 
                from 
                tmmhead a, 
                tstockledger b, 
                mbiztransactiontype c, 
                mparty d, 
                mbiztransactionclass e 

                where 
                " +
                        @"a.documentid=b.objectid 
                and a.biztransactiontypeid=b.biztransactiontypeid 
                and b.stockposttype in (0,1) 
                and a.biztransactiontypeid=c.biztransactiontypeid 
                and a.partyid=d.partyid 
                and c.biztransactionclassid = e.biztransactionclassid 
";

                // It must go through the same two criteria passes and the same parameter values as
                // the detail query, or its totals would cover a different set of rows than the
                // rows shown.
                PartyWiseTrackingReportCount = ApplyPartyWiseTrackingReport(PartyWiseTrackingReportCount, CriteriaDTO, LoginDTO);
                PartyWiseTrackingReportCount = ApplyPartyWiseTrackingReport(PartyWiseTrackingReportCount, LoginDTO.UserCriteriaDTO, LoginDTO);               

                string[] ParameterNameListCount = { "periodfromdate", "periodtodate", "ouid" };
                object[] ValueListCount = { PeriodFromDate, PeriodToDate, Ouid };
                PartyWiseTrackingReportCount = ICommonFunctionFrameDAL.ChangedByNamedParam(PartyWiseTrackingReportCount, ParameterNameListCount, ValueListCount);



                if (!Count) {
                    List<PartyWiseTrackingReportDTO> PartyWiseTrackingReportDTOList = GenericNhibernateFrameDAL.ExceuteSelectQuery<PartyWiseTrackingReportDTO>(PartyWiseTrackingReport, LoginDTO, FirstNumber, MaxResult);
                    // The totals query is run with -1 for both paging arguments rather than with
                    // the caller's page values.
                    IList<PartyWiseTrackingReportDTO> PartyWiseTrackingReportListDTO = GenericNhibernateFrameDAL.ExceuteSelectQuery<PartyWiseTrackingReportDTO>(PartyWiseTrackingReportCount, LoginDTO, -1, -1);
                    // The first totals row is copied onto every detail row of the page. If the
                    // totals query returns no rows, the totals keep their default values.
                    for (int i = 0; i < PartyWiseTrackingReportDTOList.Count; i++) {
                        if (PartyWiseTrackingReportListDTO.Count > 0) {                            
                            PartyWiseTrackingReportDTOList[i].TotalDCQuantity = PartyWiseTrackingReportListDTO[0].TotalDCQuantity;
                            PartyWiseTrackingReportDTOList[i].TotalMINQuantity = PartyWiseTrackingReportListDTO[0].TotalMINQuantity;
                            PartyWiseTrackingReportDTOList[i].TotalDifference = PartyWiseTrackingReportListDTO[0].TotalDifference;

                        }
                    }                    
                    return PartyWiseTrackingReportDTOList;
                } else {
                    List<PartyWiseTrackingReportDTO> PartyWiseTrackingReportDTOList1 = new List<PartyWiseTrackingReportDTO>();
                    PartyWiseTrackingReportDTO PartyWiseTrackingReportDTO = new PartyWiseTrackingReportDTO();
                    // The count is taken from the grouped detail query, which has one row per
                    // party id. The result is a single DTO whose only field set here is
                    // NumberOfRecords.
                    int TotalNoofRecord = GenericNhibernateFrameDAL.TotalCountSql(PartyWiseTrackingReport, LoginDTO, false);
                    PartyWiseTrackingReportDTO.NumberOfRecords = TotalNoofRecord;
                    PartyWiseTrackingReportDTOList1.Add(PartyWiseTrackingReportDTO);
                    return PartyWiseTrackingReportDTOList1;
                }


            } catch (Exception ErrorInfo) {
                throw ErrorInfo;
            } finally {
                GenericNhibernateFrameDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }


        /// <summary>
        /// Maps criteria field names to column expressions and hands them to ApplyCriteria. The
        /// aliases a, c and e must match the aliases in the from clause of both queries, which are
        /// tmmhead a, mbiztransactiontype c and mbiztransactionclass e. A null CriteriaDTO returns
        /// the SQL unchanged.
        /// </summary>
        public string ApplyPartyWiseTrackingReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO) {

            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try {
                if (CriteriaDTO != null) {
                    // Both PeriodFromDate and PeriodToDate map to a.DocumentDate, so either bound
                    // of the period is applied to the document date.
                    string[,] CriteriaArray =  {
                {"BizTransactionId","c.BIZTransactionId" },
                {"BIZTransactionTypeId","c.BIZTransactionTypeId" },
                {"BIZTransactionClassId","e.BIZTransactionClassId" },
                {"BIZTransactionSubClassId","c.BIZTransactionSubClassId" },
                {"OUId","a.OUId" },
                {"PartyId","a.PartyId" },
                {"PeriodFromDate","a.DocumentDate" },
                {"PeriodToDate","a.DocumentDate" }
                };
                    sql = ICommonFunctionFrameDAL.ApplyCriteria(sql, CriteriaArray, CriteriaDTO, LoginDTO);
                }
                return sql;
            } catch (Exception ErrorInfo) {
                throw ErrorInfo;
            } finally {
                ICommonFunctionFrameDAL = null;
            }
        }
    }
}

/*
 * Builds and runs SQL for two report families: a service rule report, and three reservation
 * reports chosen by an integer type. Each Get method first reads the period dates from the first
 * criteria section and then opens a lazy-loading NHibernate data access object. It assembles a
 * hand-written SELECT that ends inside an open where clause, and one of the Apply helpers adds
 * filters to it twice: once for the request criteria and once for the user's own criteria. The
 * period placeholders are then replaced with formatted dates, and the statement is run either for
 * a page of DTOs or for a row count. Work is committed on success and rolled back if anything
 * throws after the data access object exists.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.MMHead;

#endregion

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        #region Service Rule Report

        /// <summary>
        /// Get Service Rule Report
        /// </summary>
        /// <param name="FirstNumber"> First Number INT</param>
        /// <param name="MaxResult"> Max Result INT</param>
        /// <param name="CriteriaDTO"> Criteria DTO CriteriaDTO</param>
        /// <param name="LoginDTO"> Login DTO LoginDTO</param>
        /// <param name="Iscount"> Iscount Bool</param>
        /// <returns>ServiceRuleReportDTO</returns>
        public List<ServiceRuleReportDTO> GetServiceRuleReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false)
        {
            // The helper is created first because the date conversion loop below needs it before
            // any database object is opened.
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Left null until the criteria are checked, so the catch block can tell whether there
            // is a session to roll back. A null CriteriaDTO throws while this is still null, so no
            // Rollback is attempted.
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;

            try
            {
                string sql = " ";
                // Both dates stay empty strings when the matching criteria fields are absent, and
                // they are still passed to the named-parameter replacement later.
                string sFromDate = "";
                string sToDate = "";
                // A null CriteriaDTO is rejected with a NotFoundException. LoginDTO is not checked
                // here; a null LoginDTO fails later, when its UserCriteriaDTO is read.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Only the first section's attributes are scanned, so SectionCriteriaList must
                // hold at least one section. Field names are compared after lowercasing, so
                // PeriodFromDate and periodfromdate both match. If the same name appears twice,
                // the later attribute overwrites the value taken from the earlier one.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        // FieldValue is converted to Int64, turned into a date through FromEpoch,
                        // and formatted as a two-digit day, an abbreviated month name and a
                        // four-digit year. In a .NET custom format string the slash becomes the
                        // current culture's date separator, and the month name follows the current
                        // culture too. A value that Convert.ToInt64 cannot convert throws and ends
                        // in the catch block.
                        sFromDate = _ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        // Uses the same conversion as the from-date. The two fields are read
                        // independently, so either may be present without the other.
                        sToDate = _ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                }

                // Created only after the criteria pass validation. From here on, any exception
                // leads to Rollback on this object.
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                // The list and count statements share the same FROM and WHERE text, so the total
                // returned in count mode matches the number of rows the list query can page
                // through.
                if (Iscount == false)
                {

                    // Each rule row is repeated once per employee returned by the OUTER APPLY over
                    // DBO.comma2row of EMPLOYEEIDS, or kept once with empty employee columns when
                    // none match. Documents, posting positions and allocations are left joined, so
                    // rules without them still appear. A NULL from an unmatched join equals no
                    // WHEN arm, so PostingStatus falls through to Drop and DRCRStatus to an empty
                    // string. OTAPPLICABLE 0 reads Yes and any other value No; rateuom 2, for
                    // example, reads MONTH. The where clause starts with 1=1, so each later filter
                    // can begin with and.
                    sql = "select\r\n" +
                         "             a.SERVICERULECODE as ServiceRuleCode,\r\n" +
                         "             a.SERVICERULENAME as ServiceRuleName,\r\n" +
                         "             a.REMARKS as Remarks,\r\n" +
                         "             p.partycode as PartyCode,\r\n" +
                         "             p.Partyname as PartyName,\r\n" +
                         "             pb.partybranchcode as PartyBranchCode,\r\n" +
                         "             pb.partybranchname as PartyBranchName,\r\n" +
                         "             sv.SERVICERULEVERSION as Version,\r\n" +
                         "             sv.BILLRATE as Rate,\r\n" +
                         "             sv.EFFECTIVEFROM as EffectiveFrom,\r\n" +
                         "             sv.EFFECTIVETO as EffectiveTo,\r\n" +
                         "             sv.DUTYHOURS as DutyHours,\r\n" +
                         "             case when sv.rateuom=0 then 'HOUR'\r\n" +
                         "                  when sv.rateuom=1 then 'DAYS'\r\n" +
                         "                  when sv.rateuom=2 then 'MONTH'\r\n" +
                         "                  when sv.rateuom=3 then 'DUTY'\r\n" +
                         "           else '' end as RateUOM,\r\n" +
                         "             sv.NOOFPERIODS as NoofPeriods,\r\n" +
                         "             wt.GCMCODE as WorkTypeCode,\r\n" +
                         "             wt.GCMNAME as WorkTypeName,\r\n" +
                         "             ws.GCMCODE as SubTypeCode,\r\n" +
                         "             ws.GCMNAME as SubTypeName,\r\n" +
                         "             cr.CURRENCYCODE as CurrencyCode,\r\n" +
                         "             cr.CURRENCYNAME as CurrencyName\r\n" +
                         "             ,tmh.DOCUMENTNUMBER as DocumentNumber,\r\n" +
                         "             tmh.DOCUMENTDATE as DocumentDate,\r\n" +
                         "            tmh.referencenumber as ReferenceNumber,\r\n" +
                         "             tmh.referencedate as ReferenceDate,\r\n" +
                         "          e.EMPLOYEECODE as EmployeeCode,\r\n" +
                         "           e.EMPLOYEENAME as EmployeeName,\r\n" +
                         "          \r\n" +
                         "              case when tp.POSTINGSTATUS=0 then 'planned'\r\n" +
                         "                     when tp.POSTINGSTATUS=1 then 'Approved'  \r\n" +
                         "                     when tp.POSTINGSTATUS=2 then 'InProgress'  \r\n" +
                         "                     when tp.POSTINGSTATUS=3 then 'Closed' \r\n" +
                         "                     when tp.POSTINGSTATUS=4 then 'Hold' \r\n" +
                         "                     else 'Drop' end PostingStatus,\r\n" +
                         "            case when sv.STATUS =0 then 'Pending'\r\n" +
                         "              when sv.STATUS =1 then 'Active'\r\n" +
                         "              when sv.STATUS =2 then 'Deleted'\r\n" +
                         "              when sv.STATUS =3 then 'Amended'\r\n" +
                         "              when sv.STATUS =4 then 'InActive'\r\n" +
                         "              else 'Archived' end as ServiceRuleStatus,\r\n" +
                         "           tmh.ORGANIZATIONUNITCODE as ClientCode,\r\n" +
                         "           tmh.ORGANIZATIONUNITNAME as ClientName,\r\n" +
                         "           ma.ALLOCATIONNAME  as AllocationName,\r\n" +
                         "         country.COUNTRYNAME as CountryName,\r\n" +
                         "         case when tmh.DRCRSTATUS =0 then 'NONE' \r\n" +
                         "              when tmh.DRCRSTATUS =1 then 'PROPOSED'\r\n" +
                         "              when  tmh.DRCRSTATUS =2 then 'BILLING'\r\n" +
                         "           else '' end as DRCRStatus\r\n" +
                         "         ,case when sv.OTAPPLICABLE =0 then 'Yes' else 'No' end as OTApplicable\r\n" +
                         "         ,parent.SERVICERULECODE as ParentServiceRuleCode,\r\n" +
                         "         parent.SERVICERULENAME as ParentServiceRuleName,\r\n" +
                         "            a.SERVICERULETYPEID as ServiceRuleTypeId,\r\n" +
                         "        st.GCMCODE as ServiceRuleTypeCode,\r\n" +
                         "        st.GCMNAME as ServiceRuleTypeName\r\n\r\n\r\n" +
                         "          from \r\n" +
                         "             mservicerule a\r\n" +
                         "          outer apply (select * from MEMPLOYEE  where EMPLOYEEID  in (select * from DBO.comma2row(CAST(a.EMPLOYEEIDS  as varchar(200))))) e\r\n" +
                         "           left outer join (\r\n" +
                         "   select \r\n" +
                         "        tmh.DocumentId ,tmd.DOCUMENTDETAILID,tmd.SERVICERULEID  ,tmd.ALLOCATIONID, tmd.DRCRSTATUS,\r\n" +
                         "       ou.ORGANIZATIONUNITCODE  ,\r\n" +
                         "       ou.ORGANIZATIONUNITNAME ,\r\n" +
                         "       tmh.DOCUMENTDATE,\r\n" +
                         "       tmh.DOCUMENTNUMBER,\r\n" +
                         "       tmh.referencenumber,\r\n" +
                         "       tmh.referencedate\r\n" +
                         "    from \r\n" +
                         "    tmmhead tmh ,tmmdetail tmd,\r\n" +
                         "    MBIZTRANSACTIONTYPE  biz,\r\n" +
                         "    MORGANIZATIONUNIT ou\r\n\r\n\r\n" +
                         "    where 1=1\r\n" +
                         "    --and tmh.DOCUMENTID=tmd.DOCUMENTID\r\n" +
                         "    and biz.BIZTRANSACTIONTYPEID =tmh.BIZTRANSACTIONTYPEID \r\n" +
                         "    and ou.ouid=tmh.ouid\r\n" +
                         "    and tmh.DOCUMENTID =tmd.DOCUMENTID\r\n" +
                         "    and biz.BIZTRANSACTIONCLASSID =-1799999905\r\n" +
                         "    ) tmh on (a.SERVICERULEID =tmh.SERVICERULEID )\r\n" +
                         "    left outer join TPOSTINGPOSITION tp on (tmh.DOCUMENTDETAILID =tp.MMDETAILID and tp.EMPLOYEEID=e.EMPLOYEEID )\r\n" +
                         "LEFT outer join MALLOCATION ma on (tmh.allocationid=ma.allocationid),\r\n" +
                         "         \r\n" +
                         "             MPARTY p,MPARTYBRANCH pb\r\n" +
                         "             left outer join MADDRESS aaddress on(aaddress.objectid=pb.partybranchid and OBJECTTYPEID =-1899999839)\r\n" +
                         "             left outer join MCOUNTRY  country on(aaddress.COUNTRYID =country.COUNTRYID )\r\n" +
                         "             ,MSERVICERULEVERSION sv,MGCM ws,MGCM wt,\r\n" +
                         "             MCURRENCY cr,MSERVICERULE parent,MGCM st\r\n" +
                         "         where 1=1\r\n" +
                         "             and a.PARTYID =p.PARTYID \r\n" +
                         "             and a.PARTYBRANCHID = pb.PARTYBRANCHID\r\n" +
                         "             and a.SERVICERULEID =sv.SERVICERULEID \r\n" +
                         "             and sv.WORKSUBTYPEID =ws.GCMID \r\n" +
                         "             and a.WORKTYPEID =wt.GCMID \r\n" +
                         "             and cr.CURRENCYID =sv.CURRENCYID \r\n" +
                         "             and a.PARENTSERVICERULEID = parent.serviceruleid \r\n" +
                         "            and a.SERVICERULETYPEID=st.gcmid\r\n" +
                         "            and a.serviceruleid<>-1 \r\n";

                }
                else
                {
                    // COUNT(a.serviceruleid) counts joined rows, not distinct rules. A rule listed
                    // against three employees therefore counts three times, matching the three
                    // rows the list query returns for it. The inner conditions, including the
                    // parent rule join and serviceruleid<>-1, remove the same rows here as in the
                    // list statement. The document subquery keeps only headers whose transaction
                    // type carries the class id shown.
                    sql = "select\r\n" +
                            "          count (a.serviceruleid) as ServiceRuleId\r\n" +
                            "            from \r\n" +
                            "             mservicerule a\r\n" +
                            "          outer apply (select * from MEMPLOYEE  where EMPLOYEEID  in (select * from DBO.comma2row(CAST(a.EMPLOYEEIDS  as varchar(200))))) e\r\n" +
                            "           left outer join (\r\n" +
                            "   select \r\n" +
                            "        tmh.DocumentId ,tmd.DOCUMENTDETAILID,tmd.SERVICERULEID  ,tmd.ALLOCATIONID, tmd.DRCRSTATUS,\r\n" +
                            "       ou.ORGANIZATIONUNITCODE  ,\r\n" +
                            "       ou.ORGANIZATIONUNITNAME ,\r\n" +
                            "       tmh.DOCUMENTDATE,\r\n" +
                            "       tmh.DOCUMENTNUMBER,\r\n" +
                            "       tmh.referencenumber,\r\n" +
                            "       tmh.referencedate\r\n" +
                            "           from \r\n" +
                            "    tmmhead tmh ,tmmdetail tmd,\r\n" +
                            "    MBIZTRANSACTIONTYPE  biz,\r\n" +
                            "    MORGANIZATIONUNIT ou\r\n\r\n\r\n" +
                            "    where 1=1\r\n" +
                            "    \r\n" +
                            "    and biz.BIZTRANSACTIONTYPEID =tmh.BIZTRANSACTIONTYPEID \r\n" +
                            "    and ou.ouid=tmh.ouid\r\n" +
                            "    and tmh.DOCUMENTID =tmd.DOCUMENTID\r\n" +
                            "    and biz.BIZTRANSACTIONCLASSID =-1799999905\r\n" +
                            "    ) tmh on (a.SERVICERULEID =tmh.SERVICERULEID )\r\n" +
                            "    left outer join TPOSTINGPOSITION tp on (tmh.DOCUMENTDETAILID =tp.MMDETAILID and tp.EMPLOYEEID=e.EMPLOYEEID )\r\n" +
                            "LEFT outer join MALLOCATION ma on (tmh.allocationid=ma.allocationid),\r\n" +
                            "            \r\n" +
                            "             MPARTY p,MPARTYBRANCH pb\r\n" +
                            "             left outer join MADDRESS aaddress on(aaddress.objectid=pb.partybranchid and OBJECTTYPEID =-1899999839)\r\n" +
                            "             left outer join MCOUNTRY  country on(aaddress.COUNTRYID =country.COUNTRYID )\r\n" +
                            "             ,MSERVICERULEVERSION sv,MGCM ws,MGCM wt,MGCM st,\r\n" +
                            "             MCURRENCY cr,MSERVICERULE parent\r\n" +
                            "         where 1=1\r\n" +
                            "             and a.PARTYID =p.PARTYID \r\n" +
                            "             and a.PARTYBRANCHID = pb.PARTYBRANCHID\r\n" +
                            "             and a.SERVICERULEID =sv.SERVICERULEID \r\n" +
                            "             and sv.WORKSUBTYPEID =ws.GCMID \r\n" +
                            "             and a.WORKTYPEID =wt.GCMID \r\n" +
                            "             and cr.CURRENCYID =sv.CURRENCYID \r\n" +
                            "             and a.PARENTSERVICERULEID = parent.serviceruleid \r\n" +
                            "             and a.SERVICERULETYPEID=st.gcmid\r\n" +
                            "            and a.serviceruleid<>-1\r\n";
                }
                //Criteria
                sql = ApplyServiceRule(sql, CriteriaDTO, LoginDTO);

                //Employee Filter
                sql = ApplyServiceRule(sql, LoginDTO.UserCriteriaDTO, LoginDTO);

                //order by
                if (Iscount == false)
                {
                    // Ordering is added only in list mode and only after both criteria passes, so
                    // any text those passes add stays ahead of it. List pages come back ordered by
                    // party code, document date, document number, rule code and work type code.
                    sql = sql + "order by p.partycode,tmh.DOCUMENTDATE,tmh.DOCUMENTNUMBER,a.SERVICERULECODE ,wt.GCMCODE\r\n";
                }
                //Change the named parameter 
                string[] sParams = { "periodfromdate", "periodtodate" };
                // Values line up by position with sParams: periodfromdate receives sFromDate and
                // periodtodate receives sToDate. Reordering only one of the two arrays would swap
                // the dates.
                object[] pparams = { sFromDate, sToDate };
                // Runs after both criteria passes, so it sees the complete statement text
                // including anything they added.
                sql = _ICommonFunctionFrameDAL.ChangedByNamedParam(sql, sParams, pparams);

                List<ServiceRuleReportDTO> resulteSet;
                if (Iscount == false)
                {
                    // Fetches one page of DTOs bounded by FirstNumber and MaxResult, then commits
                    // before returning the list.
                    resulteSet = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<ServiceRuleReportDTO>(sql, LoginDTO, FirstNumber, MaxResult, null);
                    _IGenericLazyLoadingFrameDAL.Commit();
                    return resulteSet;
                }
                else
                {
                    // Count mode returns a one-element list. Its single DTO carries the total in
                    // NumberOfRecords and leaves every other field at its default.
                    List<ServiceRuleReportDTO> resulteSet_count = new List<ServiceRuleReportDTO>();
                    ServiceRuleReportDTO TD_count = new ServiceRuleReportDTO();
                    // TotalCountSql receives the COUNT statement built in the else branch above,
                    // not the list query.
                    int totPoList1 = _IGenericLazyLoadingFrameDAL.TotalCountSql(sql, LoginDTO, true);

                    TD_count.NumberOfRecords = totPoList1;
                    resulteSet_count.Add(TD_count);

                    _IGenericLazyLoadingFrameDAL.Commit();
                    return resulteSet_count;
                }

            }
            catch (Exception Ex)
            {
                // Rollback is attempted only when a session exists. The caught exception object is
                // then thrown again to the caller.
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }

                throw Ex;
            }
            finally
            {
                // The finally block runs on both return paths and after the rethrow, so the locals
                // are cleared whichever way the method exits.
                _ICommonFunctionFrameDAL = null;
                _IGenericLazyLoadingFrameDAL = null;
            }
        }

        #endregion

        #region Reservation Register Report

        /// <summary>
        /// Get Reservation Register Report
        /// </summary>
        /// <param name="Type"> Report Type INT</param>
        /// <param name="FirstNumber"> First Number INT</param>
        /// <param name="MaxResult"> Max Result INT</param>
        /// <param name="CriteriaDTO"> Criteria DTO CriteriaDTO</param>
        /// <param name="LoginDTO"> Login DTO LoginDTO</param>
        /// <param name="Iscount"> Iscount Bool</param>
        /// <returns>ReservationReportDTO</returns>
        public List<ReservationReportDTO> GetReservationReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Iscount = false)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;

            try
            {
                string sql = " ";
                string sFromDate = "";
                string sToDate = "";
                // Same validation as the service rule report: a null CriteriaDTO throws before any
                // session is opened.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }

                // Period dates are read exactly as in GetServiceRuleReport: first section only,
                // lowercased names, and the last occurrence of a name wins.
                for (int i = 0; i < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; i++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodfromdate")
                    {
                        sFromDate = _ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }

                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldName.ToLower() == "periodtodate")
                    {
                        sToDate = _ICommonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[i].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                }

                // Opened before the Type branches, so all report types share one session and the
                // same commit and rollback handling.
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);

                #region Reservation Register Report

                // Type 0 lists reservations. Each TRESERVATION row is joined twice to
                // TPendingALLOCATION, once through its for-allocation id and once through its
                // from-allocation id. Each side is then followed to its own party branch and
                // party.
                if (Type == 0)
                {
                    // All joins here are inner, so a reservation is listed only when its item,
                    // SKU, store, both allocations and both parties exist. RESERVEDFROMTYPE 0
                    // reads Stock, and any other value, NULL included, reads Document. The aliases
                    // i, s, r, ForDet and fromdet are the ones ApplyReservatonRegisterReport maps
                    // its filters onto.
                    sql = "select " + "\r\n" +
                        "              i.itemcode as ItemCode," + "\r\n" +
                        "              i.itemname as ItemName," + "\r\n" +
                        "              s.skucode as SKUCode," + "\r\n" +
                        "              s.SKUNAME as SKUName," + "\r\n" +
                        "              case when r.RESERVEDFROMTYPE = 0 then 'Stock' else 'Document' end ReservationFromType," + "\r\n" +

                        "              fordet.DOCUMENTNUMBER    ForDocumentNumber," + "\r\n" +
                        "              fordet.DOCUMENTDATE      ForDocumentDate, " + "\r\n" +
                        "              fordet.referencenumber\t   ForReferenceNumber," + "\r\n" +
                        "              fordet.referenceDate\t   ForReferenceDate," + "\r\n" +

                        "              fop.partycode ForPartyCode, " + "\r\n" +
                        "              fop.partyname ForPartyName, " + "\r\n" +

                        "              Fromdet.DOCUMENTNUMBER   FromDocumentNumber," + "\r\n" +
                        "              fromdet.DOCUMENTDATE     FromDocumentDate," + "\r\n" +
                        "              fromdet.referencenumber   FromReferenceNumber," + "\r\n" +
                        "              fromdet.referenceDate\t   FromReferenceDate, " + "\r\n" +

                        "              frp.partycode FromPartyCode, " + "\r\n" +
                        "              frp.partyname FromPartyName," + "\r\n" +
                        "              st.STORECODE as StoreCode ," + "\r\n" +
                        "              r.BALANCEQUANTITY  as BalanceQuantity" + "\r\n" +
                        "            from " + "\r\n" +
                        "             TRESERVATION r," + "\r\n" +
                        "             mitem i," + "\r\n" +
                        "             msku s," + "\r\n" +
                        "             TPendingALLOCATION Fromdet," + "\r\n" +
                        "             TpendingALLOCATION ForDet ," + "\r\n" +
                        "             MSTORE st," + "\r\n" +
                        "             mpartybranch  frpb," + "\r\n" +
                        "             mpartybranch  fopb," + "\r\n" +
                        "             mparty   frp," + "\r\n" +
                        "             mparty   fop " + "\r\n" +
                        "            where " + "\r\n" +
                        "                i.itemid = r.itemid" + "\r\n" +
                        "            and s.skuid  = r.skuid" + "\r\n" +
                        "            and r.FORALLOTEDALLOCATIONID = fordet.ALLOTEDALLOCATIONID  " + "\r\n" +
                        "            and r.FROMALLOTEDALLOCATIONID =  fromdet.ALLOTEDALLOCATIONID " + "\r\n" +
                        "            and r.STOREID   =  st.STOREID" + "\r\n" +
                        "            and fromdet.partybranchid  = frpb.partybranchid" + "\r\n" +
                        "            and frpb.partyid           = frp.partyid" + "\r\n" +
                        "            and fordet.partybranchid   = fopb.partybranchid" + "\r\n" +
                        "            and fopb.partyid           = fop.partyid" + "\r\n";

                    //Criteria
                    sql = ApplyReservatonRegisterReport(sql, CriteriaDTO, LoginDTO);

                    //Employee Filter
                    sql = ApplyReservatonRegisterReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }

                #endregion

                #region Reservation Status Report

                // Type 1 reports pending allocation rows, with pending, reserved-for,
                // reserved-for-stock, reserved-for-document and reserved-from quantities. Each row
                // is shown per item, SKU, party, work center and business transaction type.
                if (Type == 1)
                {
                    // DEMANDSUPPLYTYPE 0 to 6 and RESERVATIONTYPE 0 to 2 become labels through
                    // CASE expressions with no ELSE, so any other value, or NULL, yields NULL;
                    // DEMANDSUPPLYTYPE 4, for example, gives PRE SUPPLY. Every join is inner, so a
                    // row whose work center, party branch or transaction type has no match is left
                    // out.
                    sql = "select  " + "\r\n" +
                    "              bt.BIZTRANSACTIONTYPECODE as BIZTransactionTypeCode ," + "\r\n" +
                    "              bt.BIZTRANSACTIONTYPENAME as BIZTransactionTypeName," + "\r\n" +
                    "              P.DOCUMENTDATE as DocumentDate," + "\r\n" +
                    "              P.DOCUMENTNUMBER as DocumentNumber, " + "\r\n" +
                    "              pt.PARTYCODE as PartyCode, pt.PARTYNAME as PartyName ," + "\r\n" +
                    "              w.WORKCENTERCODE as WorkCenterCode ,w.WORKCENTERNAME as WorkCenterName," + "\r\n" +
                    "              i.itemcode as ItemCode,i.itemname as ItemName ," + "\r\n" +
                    "              s.skucode as SKUCode,s.SKUNAME as SKUName," + "\r\n" +
                    "              p.PENDINGQUANTITY as PendingQuantity ," + "\r\n" +
                    "              P.RESERVEDFORQUANTITY as ReservedQuantity," + "\r\n" +
                    "              P.RESERVEDFORSTOCK as ReservedForStock ," + "\r\n" +
                    "              p.RESERVEDFORDOC as ReservedForDocument ," + "\r\n" +
                    "              p.RESERVEDFROMQUANTITY as ReservedFromQuantity ," + "\r\n" +
                    "              case p.DEMANDSUPPLYTYPE " + "\r\n" +
                    "              when 0 then  'None'" + "\r\n" +
                    "              when 1 then  'PRE DEMAND'" + "\r\n" +
                    "              when 2 then  'DEMAND'" + "\r\n" +
                    "              when 3 then  'POST DEMAND'" + "\r\n" +
                    "              when 4 then  'PRE SUPPLY'" + "\r\n" +
                    "              when 5 then  'SUPPLY'" + "\r\n" +
                     "              when 6 then  'POST SUPPLY' end DSTextType, " + "\r\n" +
                     "              case bt.RESERVATIONTYPE when 0 then 'N/A' when 1 then 'Auto' when 2 then 'Manual' end ReservationType" + "\r\n" +

                    "            from " + "\r\n" +
                    "             TPendingAllocation P, " + "\r\n" +
                    "             mitem i," + "\r\n" +
                    "             msku s," + "\r\n" +
                    "             MPARTYBRANCH Pb," + "\r\n" +
                    "             mparty pt," + "\r\n" +
                    "             MWORKCENTER w," + "\r\n" +
                    "             MBIZTRANSACTIONTYPE bt" + "\r\n" +
                    "            where " + "\r\n" +
                    "                i.itemid\t\t\t\t= P.itemid" + "\r\n" +
                    "            and s.skuid\t\t\t\t\t= P.skuid " + "\r\n" +
                    "            and p.PARTYBRANCHID\t\t\t= pb.PARTYBRANCHID " + "\r\n" +
                    "            and pt.PARTYID\t\t\t\t= pb.PARTYID " + "\r\n" +
                    "            and p.workcenterid\t\t\t= w.workcenterid " + "\r\n" +
                    "            and p.BIZTRANSACTIONTYPEID  = bt.BIZTRANSACTIONTYPEID " + "\r\n";

                    //Criteria
                    sql = ApplyReservatonStatusReport(sql, CriteriaDTO, LoginDTO);

                    //Employee Filter
                    sql = ApplyReservatonStatusReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }

                #endregion

                #region Reservation Summary

                // Type 2 summarises demand and supply per organisation unit, item and SKU from
                // VPENDINGPOSITION, with the item's category joined in for display and filtering.
                if (Type == 2)
                {
                    // The category is reached through i.CATEGORYID, so items without a matching
                    // category row are dropped. The p, i and s aliases are the ones
                    // ApplyReservatonSummaryReport maps its filters to.
                    sql = "select" + "\r\n" +
                        "                o.ORGANIZATIONUNITCODE as OUCode, o.ORGANIZATIONUNITNAME as OUName," + "\r\n" +
                        "                ic.ITEMCATEGORYCODE as ItemCategoryCode,ic.ITEMCATEGORYNAME as ItemCategoryName," + "\r\n" +
                        "                i.itemcode as ItemCode,i.itemname as ItemName," + "\r\n" +
                        "                s.skucode as SKUCode,s.skuname as SKUName," + "\r\n" +
                        "                p.DEMANDPENDING as DemandPending," + "\r\n" +
                        "                p.RESERVEDFORQUANTITY as ReservedForQuantity ," + "\r\n" +
                        "                p.DEMANDOPENQUANTITY as DemandOpenQuantity," + "\r\n" +
                        "                p.SUPPLYPENDING as SupplyPending," + "\r\n" +
                        "                p.RESERVEDFROMQUANTITY as ReservedFromQuantity ," + "\r\n" +
                        "                p.SUPPLYOPENQUANTITY as SupplyOpenQuantity," + "\r\n" +
                        "                p.NETSUPPLYDEMAND as NetSupplyDemand" + "\r\n" +
                        "            from " + "\r\n" +
                        "                 VPENDINGPOSITION P," + "\r\n" +
                        "                 MORGANIZATIONUNIT o," + "\r\n" +
                        "                 mitem i," + "\r\n" +
                        "                 msku s," + "\r\n" +
                        "                 MITEMCATEGORY ic" + "\r\n" +
                        "           where " + "\r\n" +
                        "                 p.ouid    = o.ouid" + "\r\n" +
                        "            and  p.itemid  = i.itemid" + "\r\n" +
                        "            and  p.skuid   = s.skuid" + "\r\n" +
                        "            and  i.CATEGORYID = ic.ITEMCATEGORYID  " + "\r\n";


                    //Criteria
                    sql = ApplyReservatonSummaryReport(sql, CriteriaDTO, LoginDTO);

                    //Employee Filter
                    sql = ApplyReservatonSummaryReport(sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                }
                #endregion

                //Change the named parameter 
                string[] sParams = { "periodfromdate", "periodtodate" };
                // Placeholders are replaced after whichever type branch ran, so all three
                // reservation queries share this one replacement step.
                object[] pparams = { sFromDate, sToDate };
                sql = _ICommonFunctionFrameDAL.ChangedByNamedParam(sql, sParams, pparams);

                List<ReservationReportDTO> resulteSet;
                // In list mode, the statement built for the chosen Type is run with FirstNumber
                // and MaxResult and committed before the DTOs are returned.
                if (Iscount == false)
                {
                    resulteSet = _IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<ReservationReportDTO>(sql, LoginDTO, FirstNumber, MaxResult, null);
                    _IGenericLazyLoadingFrameDAL.Commit();
                    return resulteSet;
                }
                else
                {
                    List<ReservationReportDTO> resulteSet_count = new List<ReservationReportDTO>();
                    ReservationReportDTO TD_count = new ReservationReportDTO();
                    int totPoList1 = 0;

                    TD_count.NumberOfRecords = totPoList1;
                    resulteSet_count.Add(TD_count);

                    _IGenericLazyLoadingFrameDAL.Commit();
                    return resulteSet_count;
                }
            }
            catch (Exception Ex)
            {
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }

                throw Ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
                _IGenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Apply Reservaton Register Report
        /// </summary>
        /// <param name="sql"> sql string</param>
        /// <param name="CriteriaDTO"> Criteria DTO CriteriaDTO</param>
        /// <param name="LoginDTO"> Login DTO LoginDTO</param>
        /// <returns> Sql string</returns>
        public string ApplyReservatonRegisterReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Creates its own CommonFunctionFrameDAL and hands ApplyCriteria a table that pairs
            // each criteria name with a column expression of the Type 0 query. ApplyCriteria
            // returns the extended SQL.
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // A null CriteriaDTO returns sql unchanged, which lets callers pass
                // LoginDTO.UserCriteriaDTO without checking it first.
                if (CriteriaDTO != null)
                {
                    //Param name, Column Name
                    string[,] sConditionParamArray = {

                        {"PeriodFromDate","sv.EFFECTIVEto"},
                        {"PeriodToDate","sv.EFFECTIVEto"},
                        {"ItemId","i.itemid"},
                        {"SKUId","s.skuid"},
                        {"CategoryId","i.CategoryId"},
                        {"SubCategoryId","i.SubCategoryId"},
                        {"ForBIZTransactionTypeId","ForDet.BIZTRANSACTIONTYPEID"},
                        {"FromBIZTransactionTypeId","fromdet.BIZTRANSACTIONTYPEID"},
                        {"ReservedFromType","r.RESERVEDFROMTYPE"}
                    };

                    //Apply the criteria
                    sql = _ICommonFunctionFrameDAL.ApplyCriteria(sql, sConditionParamArray, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {
                // Any failure inside ApplyCriteria goes back to the Get method, whose catch rolls
                // back its session.
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Apply Reservaton Status Report
        /// </summary>
        /// <param name="sql"> sql string</param>
        /// <param name="CriteriaDTO"> Criteria DTO CriteriaDTO</param>
        /// <param name="LoginDTO"> Login DTO LoginDTO</param>
        /// <returns> Sql string</returns>
        public string ApplyReservatonStatusReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Used only for Type 1. Its column expressions refer to the aliases p, i, s and pt of
            // the pending allocation query, so any filter added here must use a column that query
            // defines.
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Null criteria leave sql as it was; otherwise the seven name-to-column pairs
                // below are handed to ApplyCriteria.
                if (CriteriaDTO != null)
                {
                    //Param name, Column Name
                    string[,] sConditionParamArray = {

                        {"ItemId","i.itemid"},
                        {"SKUId","s.skuid"},
                        {"CategoryId","i.CategoryId"},
                        {"SubCategoryId","i.SubCategoryId"},
                        {"BIZTransactionTypeId","p.BIZTRANSACTIONTYPEID"},
                        {"PartyId","pt.partyid"},
                        {"WorkCenterId","p.workcenterid"}
                    };

                    //Apply the criteria
                    sql = _ICommonFunctionFrameDAL.ApplyCriteria(sql, sConditionParamArray, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {
                // Rethrown so the calling report method can roll back its session.
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Builds the filters for the Type 2 summary query. It returns sql unchanged for null
        /// criteria; otherwise it passes organisation unit, item, SKU, category and sub-category
        /// mappings to ApplyCriteria, each aimed at the p or i or s alias of that query.
        /// </summary>
        public string ApplyReservatonSummaryReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    //Param name, Column Name
                    string[,] sConditionParamArray = {

                        {"OUId","p.ouid"},
                        {"ItemId","i.itemid"},
                        {"SKUId","s.skuid"},
                        {"CategoryId","i.CategoryId"},
                        {"SubCategoryId","i.SubCategoryId"}
                    };

                    //Apply the criteria
                    sql = _ICommonFunctionFrameDAL.ApplyCriteria(sql, sConditionParamArray, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {
                // Rethrown to GetReservationReport, whose catch handles rollback.
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }
        #endregion
        /// <summary>
        /// Apply Service Rule
        /// </summary>
        /// <param name="sql"> sql string</param>
        /// <param name="CriteriaDTO"> Criteria DTO CriteriaDTO</param>
        /// <param name="LoginDTO"> Login DTO LoginDTO</param>
        /// <returns> Sql string</returns>
        public string ApplyServiceRule(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Shared by the service rule list and count statements, so its column expressions use
            // only aliases that both statements define, mainly a and sv.
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Each row pairs a criteria field name with the SQL column it restricts. For
                // example, a criterion named WorkTypeId filters on a.WorkTypeId and one named
                // SubTypeId on sv.WORKSUBTYPEID.
                if (CriteriaDTO != null)
                {
                    //Param name, Column Name
                    string[,] sConditionParamArray = {

                         {"PeriodFromDate","sv.EFFECTIVEto"},
                         {"PeriodToDate","sv.EFFECTIVEto"},
                         {"PartyId","a.PartyId"},
                         {"PartyBranchId","a.PARTYBRANCHID"},
                         {"WorkTypeId","a.WorkTypeId"},
                         {"SubTypeId","sv.WORKSUBTYPEID"},
                         {"ServiceRuleStatus","a.status"},
                       {"ServiceRuleTypeId","a.ServiceRuleTypeId"}
                    };

                    //Apply the criteria
                    sql = _ICommonFunctionFrameDAL.ApplyCriteria(sql, sConditionParamArray, CriteriaDTO, LoginDTO);
                }

                return sql;
            }
            catch (Exception ex)
            {
                // Rethrown so GetServiceRuleReport can roll back its session before passing the
                // error on.
                throw ex;
            }
            finally
            {
                _ICommonFunctionFrameDAL = null;
            }
        }
    }
}

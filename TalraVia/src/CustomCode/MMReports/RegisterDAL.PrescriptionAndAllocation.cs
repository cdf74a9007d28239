/*
 * Builds raw SQL text for two register-style reports and a location picklist, runs it through the
 * lazy-loading NHibernate DAL, and commits or rolls back that DAL's work.
 * GetPrescriptionWithRegister picks a query shape by Type and Count and leaves the inner mmhead
 * subquery's where clause open, so ApplyPrescriptionRegisterWithContact can append document
 * criteria. It then closes the subquery and lets ApplyPrescriptionRegisterFilter append
 * prescription-side criteria. GetPendingAllocationEntityBasedReport follows the same pattern with
 * ApplyPendingAllocationEntityBasedReport, choosing indent or MM document tables by an entity id.
 * Wherever a criteria helper is called, it runs twice: first with the request criteria, then with
 * the login user's own criteria.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using TalraVia.DTO.MMReports;

namespace TalraVia.CustomCode.MMReports
{
    public partial class RegisterDAL : IRegisterDAL
    {
        /// <summary>
        /// Returns a JSON list of PrescriptionWithRegisterReportDTO rows when Count is false, or
        /// the row total as a string when Count is true. Type 1 groups prescriptions by
        /// organization unit, Type 2 yields one totals row, and any other Type lists each
        /// prescription with its matched document. FirstNumber and MaxResult are passed to the
        /// select for paging and play no part in count mode.
        /// </summary>
        public string GetPrescriptionWithRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Supplies epoch conversion, criteria application, named-parameter substitution and
            // JSON serialization for the whole method.
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            // Stays null until the criteria are parsed, so a failure while reading criteria
            // reaches the catch without a rollback.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string Query = "";

                // Period bounds held as text; they later replace the quoted :periodfromdate and
                // :periodtodate markers. They stay empty when the criterion is absent.
                string FromDate = "";
                string ToDate = "";
                string OUID = "";
                string OUGroupId = "";

                if (CriteriaDTO == null) { throw new NotFoundException(ExceptionMessages.UNID0077); /*criteria set is mandatory*/ }
                // Only the first section is scanned, so an empty SectionCriteriaList throws before
                // any query is built. Names are compared in lower case, and if a name repeats, the
                // last value wins.
                for (int j = 0; j < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; j++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                    {
                        // FieldValue must convert to Int64; FromEpoch turns it into a date,
                        // formatted as a two-digit day, abbreviated month name and four-digit
                        // year.
                        FromDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                    {
                        ToDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "ouid".ToLower())
                    {
                        OUID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "ougroupid".ToLower())
                    {
                        // Kept as raw text here; it is reduced to digits, commas and hyphens
                        // before it is placed in SQL.
                        OUGroupId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);
                    }
                }
                // Created only after criteria parsing succeeds; from here on, any exception
                // triggers Rollback in the catch.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (!Count)
                {
                    // Each query string below ends inside the mmhead subquery's where clause,
                    // after its join conditions. The closing text is added later so that criteria
                    // can still be appended to the subquery.
                    if (Type == 1)
                    {
                        // Per-OU summary that counts prescriptions and matched documents and sums
                        // bill values. Prescriptions with no matched document fall into a row
                        // whose OUName is NONE, because the outer join leaves the mmhead columns
                        // null and count(mmhead.documentid) skips them.
                        Query = @"select 
        isnull(mmhead.OUName,'NONE') as OUName,
            count(a.MPGP_MRD_NUMBER) as MRDId, 
            count (mmhead.documentid) as DocumentId, 
            sum(mmhead.billvalue) as BillValue, 
            mmhead.OUId as OUId
        from  
            erpglassprescription a,mcontact headcontact 
            left outer join( 
            select 
            mmhead.documentid as DocumentId, 
            mmhead.ouid as OUId, 
        ou.organizationunitname as OUName, 
            mmhead.contactid, 
            mmhead.billvalue as BillValue 
            from 
             tmmhead mmhead,mbiztransactiontype biztype,mallocation project,morganizationunit ou 
        where 1=1 
             and mmhead.biztransactiontypeid=biztype.biztransactiontypeid  
             and biztype.biztransactionclassid=-1799999905 
             and mmhead.allocationid=project.allocationid 
             and ou.ouid=mmhead.ouid 
";

                    }
                    else if (Type == 2)
                    {
                        // Single totals row with no grouping; OUId is not selected, so there is no
                        // per-OU split.
                        Query = @"select
            count(a.MPGP_MRD_NUMBER) as MRDId,
            count (mmhead.documentid) as DocumentId,
            sum(mmhead.billvalue) as BillValue
       from 
            erpglassprescription a,mcontact headcontact
            left outer join(
            select
            mmhead.documentid as DocumentId,
            mmhead.ouid as OUId,
            mmhead.contactid,
            mmhead.billvalue as BillValue
            from
             tmmhead mmhead,mbiztransactiontype biztype,mallocation project,morganizationunit ou
             where 1=1
             and mmhead.biztransactiontypeid=biztype.biztransactiontypeid 
             and biztype.biztransactionclassid=-1799999905
             and mmhead.allocationid=project.allocationid
          and ou.ouid=mmhead.ouid  
";
                    }
                    else
                    {
                        // Detail row per prescription and matched document. The inner join with
                        // memployee drops documents whose inchargeid has no employee row, and
                        // GBAdviceStatus is always returned as an empty string.
                        Query = @"select  
          a.RVD_LOCATION_CD as Location, 
        a.HUM_USER_NAME as UserName,
a.MGPR_LAST_UPD_DT as RDate,
a.OD_GLASSTYPE as ODGlassType,
a.OS_GLASSTYPE as OSGlassType,
a.OD_PREFERENCE as ODGlassPreference,
a.OS_PREFERENCE as OSGlassPreference,
            a.MPGP_MRD_NUMBER as MRDNumber, 
            a.MGPR_LAST_UPD_DT as Date, 
            headcontact.firstname as ContactFirstName, 
            mmhead.OUName as OUName, 
            mmhead.allocationname as AllocationName, 
            mmhead.documentnumber as DocumentNumber, 
            mmhead.BillValue as BillValue, 
            mmhead.documentdate as DocumentDate, 
             mmhead.documentid as DocumentId, 
            '' as GBAdviceStatus, 
        mmhead.Incharge as Incharge
            from  
            erpglassprescription a,mcontact headcontact 
            left outer join( 
            select 
            mmhead.documentid as DocumentId, 
            mmhead.documentnumber as DocumentNumber, 
            mmhead.contactid as ContactId, 
            ou.organizationunitname as OUName, 
            project.allocationname as AllocationName, 
            mmhead.billvalue as BillValue, 
            mmhead.documentdate as DocumentDate, 
        emp.employeename as Incharge 
            from 
             tmmhead mmhead,mbiztransactiontype biztype,mallocation project,morganizationunit ou,memployee emp 
             where 1=1 
             and mmhead.biztransactiontypeid=biztype.biztransactiontypeid  
             and biztype.biztransactionclassid=-1799999905 
             and mmhead.allocationid=project.allocationid 
        and emp.employeeid=mmhead.inchargeid
             and ou.ouid=mmhead.ouid 
";
                    }

                }
                else
                {
                    if (Type == 2)
                    {
                        Query = @" 
";
                    }
                    else if (Type == 1)
                    {
                        // Counts OU groups. The inner query mirrors the Type 1 list grouped by
                        // OUName, and the outer count gives the number of such rows. For example,
                        // prescriptions spread over three OUs plus some unmatched ones give four
                        // groups, one of them NONE, so the count is 4.
                        Query = @"select
            count(a.ouname) as MRDId
            from
            (
             select 
        isnull(mmhead.OUName,'NONE') as OUName,
            count(a.MPGP_MRD_NUMBER) as MRDNumber, 
            count (mmhead.documentid) as DocumentId, 
            sum(mmhead.billvalue) as BillValue 
        from  
            erpglassprescription a,mcontact headcontact 
            left outer join( 
            select 
            mmhead.documentid as DocumentId, 
            mmhead.ouid as OUId, 
        ou.organizationunitname as OUName, 
            mmhead.contactid, 
            mmhead.billvalue as BillValue 
            from 
             tmmhead mmhead,mbiztransactiontype biztype,mallocation project,morganizationunit ou 
        where 1=1 
             and mmhead.biztransactiontypeid=biztype.biztransactiontypeid  
             and biztype.biztransactionclassid=-1799999905 
             and mmhead.allocationid=project.allocationid 
             and ou.ouid=mmhead.ouid  
";
                    }
                    else
                    {
                        // Count for the detail variant. It selects only the prescription count, so
                        // the employee join is not included.
                        Query = @"select 
            count(a.MPGP_MRD_NUMBER) as MRDId
       
            from 
            erpglassprescription a,mcontact headcontact
            left outer join(
            select
            mmhead.documentid as DocumentId,
            mmhead.documentnumber as DocumentNumber,
            mmhead.contactid as ContactId,
            ou.organizationunitname as OUName,
            project.allocationname as AllocationName,
            mmhead.billvalue as BillValue,
            mmhead.documentdate as DocumentDate
            from
             tmmhead mmhead,mbiztransactiontype biztype,mallocation project,morganizationunit ou
             where 1=1
             and mmhead.biztransactiontypeid=biztype.biztransactiontypeid 
             and biztype.biztransactionclassid=-1799999905
             and mmhead.allocationid=project.allocationid
     and ou.ouid=mmhead.ouid 
";
                    }
                }
                // Document criteria and the OU-group filter reference mmhead and biztype, aliases
                // that exist only inside the subquery. They must therefore be appended while the
                // subquery is still open; Type 2 skips them.
                if (Type != 2)
                {
                    // Request criteria are applied first, then the login user's stored criteria,
                    // one after the other to the same query text.
                    Query = ApplyPrescriptionRegisterWithContact(Query, CriteriaDTO, LoginDTO);
                    Query = ApplyPrescriptionRegisterWithContact(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                    if (OUGroupId != "")
                    {
                        // Keeps only digits, commas and hyphens, so an input such as "12, -5"
                        // becomes "12,-5" and every other character is dropped.
                        string SafeOUGroupId = new string(OUGroupId.Where(c => char.IsDigit(c) || c == ',' || c == '-').ToArray());
                        // Limits documents to OUs in the requested groups that the login user has
                        // access rights to with b.type 0. The user id is inserted as text via
                        // ToString.
                        Query = Query + " and mmhead.OUId in(select a.ouid from VORGANIZATIONGROUP a ,museraccessrights b where a.ORGANIZATIONGROUPid in (" + SafeOUGroupId + @")
and a.ouid = b.ouid
and b.userid in (" + LoginDTO.UserId.ToString() + @")    -- login userid
and b.type=0
)
";
                    }
                }
                // Closes the subquery, joins it to each contact by contactid, and matches
                // prescriptions to contacts by MRD number against contact name. The period markers
                // are quoted here, so substitution yields string literals that are compared with
                // MGPR_LAST_UPD_DT.
                if (!Count)
                {
                    Query += @")mmhead 
     on (mmhead.contactid=headcontact.contactid 
    ) 
  where 1=1 
  and a.MPGP_MRD_NUMBER=headcontact.name 
and a.MGPR_LAST_UPD_DT>=':periodfromdate' 
and a.MGPR_LAST_UPD_DT<=':periodtodate' 
";
                    // Location criteria map to the outer alias a, so this runs only after the
                    // subquery is closed.
                    Query = ApplyPrescriptionRegisterFilter(Query, CriteriaDTO, LoginDTO);
                    Query = ApplyPrescriptionRegisterFilter(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                    if (Type == 1)
                    {
                        // Groups by both OUName and OUId, the two non-aggregated Type 1 columns;
                        // OUId is null for the unmatched group.
                        Query += @"group by mmhead.OUName,mmhead.OUId 
";
                    }
                }
                else
                {
                    // In count mode the closing text differs by type. Type 1 also ends the wrapped
                    // inner query with its group by and the outer alias a.
                    if (Type == 1)
                    {
                        Query += @")mmhead 
     on (mmhead.contactid=headcontact.contactid 
    ) 
  where 1=1 
  and a.MPGP_MRD_NUMBER=headcontact.name 
and a.MGPR_LAST_UPD_DT>=':periodfromdate' 
and a.MGPR_LAST_UPD_DT<=':periodtodate' 
group by mmhead.OUName 
) a
";
                    }
                    else if (Type == 2)
                    {
                        Query += @"     
";
                    }
                    else
                    {
                        // The detail count gets the same closing text and Location criteria as the
                        // detail list, so both run over the same rows.
                        Query += @")mmhead 
     on (mmhead.contactid=headcontact.contactid 
    ) 
  where 1=1 
  and a.MPGP_MRD_NUMBER=headcontact.name 
and a.MGPR_LAST_UPD_DT>=':periodfromdate' 
and a.MGPR_LAST_UPD_DT<=':periodtodate' 
";
                        Query = ApplyPrescriptionRegisterFilter(Query, CriteriaDTO, LoginDTO);
                        Query = ApplyPrescriptionRegisterFilter(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                    }
                }
                // Replaces the named markers with the parsed values. Empty strings are passed for
                // period criteria that were not supplied.
                String[] FieldName = { "periodfromdate", "periodtodate", "ougroupid" };
                Object[] FieldValue = { FromDate, ToDate, OUGroupId };
                Query = CommonFunctionDAL.ChangedByNamedParam(Query, FieldName, FieldValue);
                string result = "";
                if (!Count)
                {
                    // FirstNumber and MaxResult are handed to the select for paging, and the
                    // resulting rows are serialized to a JSON string.
                    List<PrescriptionWithRegisterReportDTO> PrescriptionWithRegisterReport = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<PrescriptionWithRegisterReportDTO>(Query, LoginDTO, FirstNumber, MaxResult, null);
                    result = CommonFunctionDAL.SerializeJson(PrescriptionWithRegisterReport);
                    GenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    List<PrescriptionWithRegisterReportDTO> list = new List<PrescriptionWithRegisterReportDTO>();
                    PrescriptionWithRegisterReportDTO ds = new PrescriptionWithRegisterReportDTO();
                    // The total from TotalCountSql is returned as its decimal string; for example,
                    // 42 becomes "42".
                    int TotalCount = GenericLazyLoadingFrameDAL.TotalCountSql(Query, LoginDTO, true);
                    result = Convert.ToString(TotalCount);
                    GenericLazyLoadingFrameDAL.Commit();

                }
                GenericLazyLoadingFrameDAL.Commit();
                return result;
            }
            catch (Exception ex)
            {
                // Rolls back only if the DAL was created, since failures during criteria parsing
                // have nothing to roll back. The exception is then rethrown to the caller.
                if (GenericLazyLoadingFrameDAL != null)
                { GenericLazyLoadingFrameDAL.Rollback(); }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Appends document-side criteria to a query whose mmhead subquery is still open. A null
        /// criteria set leaves sql unchanged; otherwise ApplyCriteria receives the name-to-column
        /// pairs below.
        /// </summary>
        public string ApplyPrescriptionRegisterWithContact(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    String[,] CriteriaReplace = { 
                    { "OUId", "mmhead.ouid" },
                    { "PeriodFromDate", "mmhead.DOCUMENTDATE" },
                    { "PeriodToDate", "mmhead.DOCUMENTDATE" },
                    { "DocumentId", "mmhead.DOCUMENTID" },
                { "FromDocumentId", "mmhead.DOCUMENTID" },
                 { "ToDocumentId", "mmhead.DOCUMENTID" },
                 { "BIZTransactionTypeId", "mmhead.BIZTRANSACTIONTYPEID" },
            { "BIZTransactionClassId", "biztype.BIZTransactionClassId" },
            { "BIZTransactionSubClassId", "biztype.BIZTransactionSubClassId" },
            { "BIZTransactionId", "biztype.BIZTransactionId" },
            { "ContactId", "mmhead.ContactId" },
            { "PartyId", "mmhead.PartyId" },
             { "InchargeId", "mmhead.InchargeId" }
};
                    sql = CommonFunctionDAL.ApplyCriteria(sql, CriteriaReplace, CriteriaDTO, LoginDTO);

                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Appends prescription-side criteria. Its single mapping sends Location to the outer
        /// prescription alias a, so it must run after the mmhead subquery has been closed.
        /// </summary>
        public string ApplyPrescriptionRegisterFilter(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    String[,] CriteriaReplace = { { "Location", "a.RVD_LOCATION_CD" } };
                    sql = CommonFunctionDAL.ApplyCriteria(sql, CriteriaReplace, CriteriaDTO, LoginDTO);

                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Returns the distinct prescription locations for a picklist, optionally narrowed by a
        /// substring match on the location criterion. Unlike the report methods, it scans every
        /// criteria section, and a later location value replaces an earlier one.
        /// </summary>
        public List<PrescriptionLocationPicklistDTO> GetPrescriptionLocationPicklist(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                // Created before the criteria are read, so a null CriteriaDTO raises an exception
                // that still reaches Rollback.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Query = "";
                string Location = "";
                for (int f = 0; f < CriteriaDTO.SectionCriteriaList.Count; f++)
                {
                    for (int ii = 0; ii < CriteriaDTO.SectionCriteriaList[f].AttributesCriteriaList.Count; ii++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[f].AttributesCriteriaList[ii].FieldName.ToLower() == "location")
                        {
                            Location = Convert.ToString(CriteriaDTO.SectionCriteriaList[f].AttributesCriteriaList[ii].FieldValue);
                        }

                    }

                }
                Query = @"select distinct a.RVD_LOCATION_CD as Location From erpglassprescription a where 1=1 
";
                if (Location != "")
                {
                    // Matches the value anywhere in the location code. Single quotes are doubled
                    // for the SQL literal, so A'B becomes A''B.
                    Query = Query + "and a.RVD_LOCATION_CD like '%" + Location.Replace("'", "''") + "%'";
                }
                // Passes -1 for both paging arguments, whereas the report methods forward
                // FirstNumber and MaxResult.
                List<PrescriptionLocationPicklistDTO> PrescriptionLocationPicklist = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<PrescriptionLocationPicklistDTO>(Query, LoginDTO, -1, -1, null);
                GenericLazyLoadingFrameDAL.Commit();
                return PrescriptionLocationPicklist;
            }
            catch (Exception ex)
            {

                if (GenericLazyLoadingFrameDAL != null)
                { GenericLazyLoadingFrameDAL.Rollback(); }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// Lists pending allocation lines grouped per item, SKU and source document, or returns
        /// their count. The entityid criterion picks the source tables: the value -1899997569 uses
        /// the indent header and detail tables, and any other value, including the default, uses
        /// TMMHEAD and TMMDETAIL.
        /// </summary>
        public string GetPendingAllocationEntityBasedReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string Query = "";

                string FromDate = "";
                string ToDate = "";
                string OUID = "";
                string OUGroupId = "";
                // Default used when no entityid criterion is given. It equals the
                // OBJECTHEADERTYPEID required in the TMMHEAD join, so the MM branch is chosen.
                int entityid = -1899997952;

                if (CriteriaDTO == null) { throw new NotFoundException(ExceptionMessages.UNID0077); /*criteria set is mandatory*/ }
                for (int j = 0; j < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; j++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "periodfromdate")
                    {
                        FromDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "periodtodate")
                    {
                        ToDate = CommonFunctionDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue)).ToString("dd/MMM/yyyy");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "ouid".ToLower())
                    {
                        OUID = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "ougroupid".ToLower())
                    {
                        OUGroupId = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldName.ToLower() == "entityid".ToLower())
                    {
                        // Convert.ToInt32 throws if the value is not an integer in range. The DAL
                        // is not yet created at this point, so the catch has nothing to roll back.
                        entityid = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[j].FieldValue);
                    }
                }

                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                if (!Count)
                {
                    // This value matches the OBJECTHEADERTYPEID in the tindent join of the same
                    // branch, so the chosen tables and the header type filter agree.
                    if (entityid == -1899997569)
                    {
                        // Quantity is the planned quantity of the indent line, taken with max
                        // because it repeats within a group, while Pending sums the pending
                        // allocation rows. For example, two pending rows of 3 and 2 against one
                        // indent line planned at 10 give Quantity 10 and Pending 5.
                        Query = @"select
                 p.itemid as ItemId,
                i.ITEMCODE as ItemCode,
                i.ITEMNAME as ItemName ,
                p.SKUID as SKUId ,
                s.SKUCODE as SKUCode,
                s.SKUNAME as SKUName,
                biz.BIZTRANSACTIONCLASSID as BIZTransctionClassId,
        c.BIZTRANSACTIONCLASSNAME as BIZTransactionClassName,
c.ENTITYID as Entityid,
                h.indentdate as DocumentDate,
                h.indentid as DocumentId,
                h.indentnumber as DocumentNumber,
                max(d.PLANNEDQUANTITY) as Quantity,
                sum(p.QUANTITY) as Pending
            from TPENDINGALLOCATION p
          left outer join TINDENTDETAIL  d on (d.INDENTDETAILID  =p.OBJECTID and d.INDENTID  =p.OBJECTHEADERID and p.ITEMID =d.ITEMID and p.SKUID =d.SKUID and p.OBJECTTYPEID =-1899997529)
left outer join tindent h on (h.INDENTID =p.OBJECTHEADERID and d.INDENTID =h.INDENTID and p.OBJECTHEADERTYPEID =-1899997569),
MSKU s,MITEM i,MBIZTRANSACTIONTYPE biz,MBIZTRANSACTIONCLASS c
                  where 1=1
                and p.ITEMID =i.ITEMID 
                and p.SKUID =s.SKUID 
                and p.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID 
               and biz.BIZTRANSACTIONCLASSID =c.BIZTRANSACTIONCLASSID 
";
                    }
                    else
                    {
                        // MM variant, in which Quantity comes from the header's TOTALQUANTITY
                        // rather than the line, so each item group repeats the document total. The
                        // header joins only when the detail row also matched, because its
                        // condition compares d.DOCUMENTID.
                        Query = @"select
                 p.itemid as ItemId,
                i.ITEMCODE as ItemCode,
                i.ITEMNAME as ItemName ,
                p.SKUID as SKUId ,
                s.SKUCODE as SKUCode,
                s.SKUNAME as SKUName,
                biz.BIZTRANSACTIONCLASSID as BIZTransctionClassId,
        c.BIZTRANSACTIONCLASSNAME as BIZTransactionClassName,
c.ENTITYID as Entityid,
                h.DOCUMENTDATE as DocumentDate,
                h.DOCUMENTID as DocumentId,
                h.DOCUMENTNUMBER as DocumentNumber,
                max(h.TOTALQUANTITY) as Quantity,
                sum(p.QUANTITY) as Pending
            from TPENDINGALLOCATION p
                left outer join TMMDETAIL d on (d.DOCUMENTDETAILID =p.OBJECTID and d.DOCUMENTID =p.OBJECTHEADERID and p.ITEMID =d.ITEMID and p.SKUID =d.SKUID and p.OBJECTTYPEID =-1899997854)
                left outer join TMMHEAD h on (h.DOCUMENTID =p.OBJECTHEADERID and d.DOCUMENTID =h.DOCUMENTID and p.OBJECTHEADERTYPEID =-1899997952),
                MSKU s,MITEM i,MBIZTRANSACTIONTYPE biz,MBIZTRANSACTIONCLASS c
          where 1=1
                and p.ITEMID =i.ITEMID 
                and p.SKUID =s.SKUID 
                and p.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID 
               and biz.BIZTRANSACTIONCLASSID =c.BIZTRANSACTIONCLASSID 
";
                    }


                }
                else
                {
                    // Count variants return one aggregate row; count(h.indentid) counts only the
                    // pending rows whose indent header matched.
                    if (entityid == -1899997569)
                    {
                        Query = @"select
        
                count(h.indentid) as DocumentId,
         max(c.ENTITYID) as Entityid
            from TPENDINGALLOCATION p
          left outer join TINDENTDETAIL  d on (d.INDENTDETAILID  =p.OBJECTID and d.INDENTID  =p.OBJECTHEADERID and p.ITEMID =d.ITEMID and p.SKUID =d.SKUID and p.OBJECTTYPEID =-1899997529)
left outer join tindent h on (h.INDENTID =p.OBJECTHEADERID and d.INDENTID =h.INDENTID and p.OBJECTHEADERTYPEID =-1899997569),
MSKU s,MITEM i,MBIZTRANSACTIONTYPE biz,MBIZTRANSACTIONCLASS c
                  where 1=1
                and p.ITEMID =i.ITEMID 
                and p.SKUID =s.SKUID 
                and p.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID 
               and biz.BIZTRANSACTIONCLASSID =c.BIZTRANSACTIONCLASSID  
";
                    }
                    else
                    {
                        // Same single-row count shape as the indent branch, counting the pending
                        // rows whose TMMHEAD header matched.
                        Query = @"select
        
              count( h.DOCUMENTID) as DocumentId,
        max(c.ENTITYID) as Entityid
           from TPENDINGALLOCATION p
               left outer join TMMDETAIL d on (d.DOCUMENTDETAILID =p.OBJECTID and d.DOCUMENTID =p.OBJECTHEADERID and p.ITEMID =d.ITEMID and p.SKUID =d.SKUID and p.OBJECTTYPEID =-1899997854)
               left outer join TMMHEAD h on (h.DOCUMENTID =p.OBJECTHEADERID and d.DOCUMENTID =h.DOCUMENTID and p.OBJECTHEADERTYPEID =-1899997952),
               MSKU s,MITEM i,MBIZTRANSACTIONTYPE biz,MBIZTRANSACTIONCLASS c
         where 1=1
               and p.ITEMID =i.ITEMID 
               and p.SKUID =s.SKUID 
               and p.BIZTRANSACTIONTYPEID =biz.BIZTRANSACTIONTYPEID 
              and biz.BIZTRANSACTIONCLASSID =c.BIZTRANSACTIONCLASSID   
";
                    }


                }
                // Criteria go into the where clause before group by and order by are appended,
                // because those clauses must follow it.
                Query = ApplyPendingAllocationEntityBasedReport(Query, CriteriaDTO, LoginDTO);
                Query = ApplyPendingAllocationEntityBasedReport(Query, LoginDTO.UserCriteriaDTO, LoginDTO);
                if (!Count)
                {
                    if (entityid == -1899997569)
                    {
                        // The grouping keys cover every non-aggregated select column, and rows are
                        // ordered by indent date, then indent number.
                        Query += @"group by p.itemid,i.ITEMNAME  ,p.SKUID  ,s.SKUCODE ,s.SKUNAME ,h.INDENTDATE ,h.INDENTID ,i.ITEMCODE,i.ITEMNAME,h.INDENTNUMBER,biz.BIZTRANSACTIONCLASSID,c.BIZTRANSACTIONCLASSNAME,c.ENTITYID 
";
                        Query += @"order by h.INDENTDATE,h.INDENTNUMBER
";

                    }
                    else
                    {
                        // Same grouping as the indent branch, keyed on the TMMHEAD document
                        // columns, with rows ordered by document date, then document number.
                        Query += @"group by p.itemid,i.ITEMNAME  ,p.SKUID  ,s.SKUCODE ,s.SKUNAME ,h.DOCUMENTDATE ,h.DOCUMENTID ,i.ITEMCODE,i.ITEMNAME,h.DOCUMENTNUMBER,biz.BIZTRANSACTIONCLASSID,c.BIZTRANSACTIONCLASSNAME,c.ENTITYID
";
                        Query += @"order by h.DOCUMENTDATE,h.DOCUMENTNUMBER
";
                    }
                }
                // Runs the same named-parameter substitution as the prescription report; here the
                // period criteria reach h.DOCUMENTDATE through the criteria helper.
                String[] FieldName = { "periodfromdate", "periodtodate", "ougroupid" };
                Object[] FieldValue = { FromDate, ToDate, OUGroupId };
                Query = CommonFunctionDAL.ChangedByNamedParam(Query, FieldName, FieldValue);
                string result = "";
                if (!Count)
                {
                    // FirstNumber and MaxResult page the select, and the rows are serialized to
                    // JSON for the caller.
                    List<PendingAllocationEntityBasedDTO> list = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<PendingAllocationEntityBasedDTO>(Query, LoginDTO, FirstNumber, MaxResult, null);
                    result = CommonFunctionDAL.SerializeJosn(list);
                    GenericLazyLoadingFrameDAL.Commit();
                }
                else
                {
                    List<PendingAllocationEntityBasedDTO> list = new List<PendingAllocationEntityBasedDTO>();
                    PendingAllocationEntityBasedDTO dts = new PendingAllocationEntityBasedDTO();
                    list.Add(dts);
                    int TotalCount = GenericLazyLoadingFrameDAL.TotalCountSql(Query, LoginDTO, true);
                    dts.NumberOfRecords = TotalCount;
                    result = Convert.ToString(TotalCount);
                    GenericLazyLoadingFrameDAL.Commit();

                }
                return result;
            }
            catch (Exception ex)
            {
                // Rolls back only when the DAL exists, then rethrows, in the same way as the
                // prescription report.
                if (GenericLazyLoadingFrameDAL != null)
                { GenericLazyLoadingFrameDAL.Rollback(); }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionDAL = null;
            }
        }
          /// <summary>
          /// Maps criteria names to the pending-allocation aliases. DocumentId filters on
          /// p.OBJECTHEADERID, and PartyId and WorkCenterId both map to p.PartyId. OU and date
          /// criteria refer to header h, which is null for rows without a matching header. A null
          /// criteria set returns the SQL unchanged.
          /// </summary>
          public string ApplyPendingAllocationEntityBasedReport(string sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The pairs use only the aliases p, biz and h, which both source-table
                    // variants declare, so one map serves the indent and MM queries alike.
                    String[,] CriteriaReplace = { 
                    { "OUId", "h.ouid" },
                    { "PeriodFromDate", "h.DOCUMENTDATE" },
                    { "PeriodToDate", "h.DOCUMENTDATE" },
                    { "DocumentId", "p.OBJECTHEADERID" },
                 { "BIZTransactionTypeId", "p.BIZTRANSACTIONTYPEID" },
            { "BIZTransactionClassId", "biz.BIZTransactionClassId" },
            { "BIZTransactionSubClassId", "biz.BIZTransactionSubClassId" },
            { "BIZTransactionId", "biz.BIZTransactionId" },
                    { "ItemId", "p.ItemId" },
                    { "PartyId", "p.PartyId" },
                    { "WorkCenterId", "p.PartyId" }
};
                    sql = CommonFunctionDAL.ApplyCriteria(sql, CriteriaReplace, CriteriaDTO, LoginDTO);

                }
                return sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

    }
}

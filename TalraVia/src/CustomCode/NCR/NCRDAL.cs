/*
 * Builds SQL-style query text for non-conformance records and runs it through the framework
 * data-access objects to fill DTO lists for a document picklist, an NCR picklist and a paged NCR
 * report. Each query starts from a base select whose where clause opens with "1=1", so filter
 * helpers can append more "and" conditions. Each helper pairs criteria field names with column
 * expressions that must use the aliases declared in the base query, and passes that map to
 * ApplyCriteria, first with the caller's criteria and then with the login's user criteria. The
 * report method either runs a paged row query and then attaches root-cause analysis rows to each
 * result by material id, or runs a count query whose single DTO carries the total. The picklist
 * methods open a lazy-loading DAL per call, commit after the select and roll back when anything
 * fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.NCR;

namespace TalraVia.CustomCode.NCR
{
    /// <summary>
    /// NCRDAL class
    ///</summary>
    ///  <remarks>
    /// Description: 
    /// This component is implementation of INCRDAL interface
    /// </remarks>
    public class NCRDAL : INCRDAL
    {
        /// <summary>
        /// Executes nothing: it only returns the delete text for the action rows and the material
        /// rows of one NCR, and the caller must run it. The id is formatted with ToString and
        /// wrapped in quotes, so 42 yields "...where 1=1 and NCRID='42'" in both statements.
        /// </summary>
        public string DeleteNCRDetail(int NCRId)
        {

            try
            {
                string Hql = "Delete From TNCRACTION where 1=1 and NCRID='"+NCRId.ToString()+"'";
                Hql = Hql + "Delete From TNCRMATERIAL where 1=1 and NCRID='" + NCRId.ToString() + "'";
                return Hql;
            }
            catch (Exception exec)
            {
                
                throw exec;
            }
        }

        /// <summary>
        /// Returns distinct document number and id pairs from the head table, limited to documents
        /// with at least one detail row whose rejected quantity is non-zero. The result is unpaged
        /// and filtered by both the caller's criteria and the login's user criteria.
        /// </summary>
        public IList<DoumentPicklistDTO> GetDocumentId(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;

            try
            {
                // A new lazy-loading DAL is opened for each call, so the Commit and Rollback below
                // act only on this call's work.
                genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                string Hql = @"Select distinct
                b.DOCUMENTNUMBER as Name,
                b.DOCUMENTID as Id
             from 
                TMMDETAIL a,TMMHEAD b
             where 1=1 
               and b.DOCUMENTID=a.DOCUMENTID and a.REJECTEDQUANTITY<>0
";
                // Both passes use the same field map and append to the same text, so the caller's
                // filters come first and the user's filters follow them.
                Hql = GetDocumentIdPickList(Hql, CriteriaDTO, LoginDTO);
                Hql = GetDocumentIdPickList(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                // Passes -1 in the first-row and max-result positions that the paged calls in this
                // class fill with FirstNumber and MaxResult.
                IList<DoumentPicklistDTO> DTOList = genericLazyLoadingFrameDAL.ExceuteSelectQuery<DoumentPicklistDTO>(Hql, LoginDTO, -1, -1);
                genericLazyLoadingFrameDAL.Commit();
                return DTOList;
            }

            catch (Exception exec)
            {
                // The DAL is still null when its constructor throws, so Rollback runs only once a
                // DAL exists.
                if (genericLazyLoadingFrameDAL != null)
                    genericLazyLoadingFrameDAL.Rollback();
                throw exec;
            }
            finally
            {
                genericLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// GetDocumentIdPickList
        /// </summary>
        /// <param name="Hql">Hql</param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>string</returns>

        public string GetDocumentIdPickList(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with a column on the head table, alias
                    // b, which the base select above declares; a new row here must use that alias.
                    string[,] FieldNames = new string[,] {
                                                    { "BizTransactionType.Id", "b.BIZTRANSACTIONTYPEID"},
                                                    { "OrderNoIndent", "b.DOCUMENTNUMBER"}
                                                };

                    Hql = commonFunctionFrameDAL.ApplyCriteria(Hql, FieldNames, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }

            catch (Exception exec)
            {
                throw exec;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Count chooses between two queries over the same joins and where clause: false returns
        /// one page of report rows, each carrying its root-cause analysis rows; true returns a
        /// single DTO whose NumberOfRecords holds the total row count.
        /// </summary>
        public List<NCRReportDTO> GetNCRReportDetails(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            try
            {
               
                string fromDate = "";
                string toDate = "";
                string Criteria = "";
                string replacefield = "";
                int shortageitem = 1;                

                string Param = "";
                string FromDocumentNumber = "";
                string ToDocumentNumber = "";
                // Null criteria or an empty section list both raise NotFoundException, each with
                // its own message, before any query is built.
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0077);
                }
                if (CriteriaDTO.SectionCriteriaList.Count == 0)
                {
                    throw new NotFoundException(ExceptionMessages.UNID0078);
                }
                // Only the first section's attributes are read here, and field names are compared
                // in lower case. When a name appears twice, the later value overwrites the earlier
                // one.
                for (int iTemp = 0; iTemp < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; iTemp++)
                {
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iTemp].FieldName.ToLower() == "periodfromdate")
                    {
                        // The field value is read as an epoch number, turned into a date by
                        // FromEpoch and formatted as yyyy/MM/dd.
                        fromDate = commonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iTemp].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iTemp].FieldName.ToLower() == "periodtodate")
                    {
                        toDate = commonFunctionFrameDAL.FromEpoch(Convert.ToInt64(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iTemp].FieldValue)).ToString("yyyy/MM/dd");
                    }
                    // The NoofDays value is kept as text here; it is parsed and turned into a
                    // day-difference condition only after the criteria are applied.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iTemp].FieldName.ToLower() == "NoofDays".ToLower())
                    {
                        Param = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iTemp].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iTemp].FieldName.ToLower() == "NoofDays".ToLower())
                    {
                        Param = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iTemp].FieldValue);
                    }
                 
                    // The document id bounds are kept as text and passed by name, together with
                    // the other named values, to ChangedByNamedParam.
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iTemp].FieldName.ToLower() == "fromdocumentid".ToLower())
                    {
                        FromDocumentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iTemp].FieldValue);
                    }
                    if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iTemp].FieldName.ToLower() == "todocumentid".ToLower())
                    {
                        ToDocumentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[iTemp].FieldValue);
                    }
                    
                }
                string Hql = "";
                if (!Count)
                {
                    // The material and action tables are left-joined, so the result has one row
                    // per material and action pair, and an NCR without materials still appears
                    // once with null material columns. The master tables listed after the comma
                    // are matched by equality in the where clause, so an NCR with no matching row
                    // in any of them is left out. Party branch, party and item-party are
                    // left-joined, so an NCR without a party branch is still returned.
                    Hql = @"select ncr.NCRID                      AS NCRId,
               ncr.BIZTRANSACTIONTYPEID       AS BIZTransactionTypeId,
               biztype.BIZTRANSACTIONTYPECODE AS BIZTransactionTypeCode,
               biztype.BIZTRANSACTIONTYPENAME AS BIZTransactionTypeName,
               ncr.NCRNUMBER                  AS NCRNumber,
               ncr.NCRDATE                    AS NCRDate,
               ncr.REFERENCENUMBER            AS NCRReferenceNumber,
               ncr.REFERENCEDATE              AS NCRReferenceDate,
               supcat.GCMCODE                 AS SupplierCategoryCode,
               supcat.GCMNAME                 AS SupplierCategoryName,
               ncr.ISMATERIALRELATED          AS NCRIsMaterialRelated,
               pb.PARTYBRANCHCODE             AS PartyBranchCode,
               party.PARTYCODE                AS PartyBranchPartyCode,
               party.PARTYNAME                AS PartyBranchPartyName,
               pb.PARTYBRANCHNAME             AS PartyBranchName,
               ncr.NCRSENTON                  AS NCRSenton,
               wc.WORKCENTERCODE              AS WorkCenterCode,
               wc.WORKCENTERNAME              AS WorkCenterName,
               pr.PROCESSCODE                 AS ProcessCode,
               pr.PROCESSNAME                 AS ProcessName,
               emp.EMPLOYEECODE               AS EmployeeCode,
               emp.EMPLOYEENAME               AS EmployeeName,
               obemp.EMPLOYEECODE             AS ObservedByCode,
               obemp.EMPLOYEENAME             AS ObservedByName,
               ncr.OBSERVEDON                 AS NCRObservedOn,
               ncr.TOTALNCRVALUE              AS NCRTotalNCRValue,
               ncr.TOTALREJECTIONVALUE        AS NCRTotalRejectionValue,
               ncr.TOTALREWORKVALUE           AS NCRTotalReworkValue,
               ncr.TOTALOTHERVALUE            AS NCRTotalOtherValue,
               ncr.NCRSTATUS                  AS NCRNCRStatus,
               rsemp.EMPLOYEECODE             AS RaisedByCode,
               rsemp.EMPLOYEENAME             AS RaisedByName,
               ncapp.EMPLOYEECODE             AS ApprovedByCode,
               ncapp.EMPLOYEENAME             AS ApprovedByName,
               clemp.EMPLOYEECODE             AS ClosedByCode,
               clemp.EMPLOYEENAME             AS ClosedByName,
               ncr.CLOSEDON                   AS NCRClosedOn,
               ncr.VOUCHERREMARKS             AS NCRVoucherRemarks,
               ncr.PROBLEMDESCRIPTION         AS NCRProblemDescription,
               ncr.CORRECTIVEACTIONTAKENON    AS NCRCorrectiveActionTakenOn,
               ncr.CORRECTIVEACTION           AS NCRCorrectiveAction,
               rootcs.REASONCODE              AS RootCauseCode,
               rootcs.REASONNAME              AS RootCauseName,
               ncr.ROOTCAUSEDESCRIPTION       AS NCRRootCauseDescription,
               ncr.ISDOCUMENTLINKED           AS NCRIsDocumentLinked,
               ncr.DOCUMENTNUMBER             AS NCRDocumentNumber,
               ncr.RECOMMENDEDACTION          AS NCRRecommendedAction,
               ncr.STANDARDREQUIREMENT        AS NCRStandardRequirement,
               ncr.QACOMMENTS                 AS NCRQAComments,
               ncr.DOCUMENTDATE               AS NCRDocumentDate,
               defect.DEFECTCODE              AS DefectCode,
               defect.DEFECTNAME              AS DefectName,
               obemp.EMPLOYEENAME             AS ObservedByName,
               ncr.CAPFREFERENCENUMBER        AS NCRCAPFReferenceNumber,
               ncr.ISCORRECTIVEACTIONREQUIRED AS NCRIsCorrectiveActionRequired,
               item.ITEMCODE                  AS ItemCode,
               item.ITEMNAME                  AS ItemName,
               item.DRAWINGNUMBER             AS ItemDrawingNumber,
               sku.SKUCODE                    AS SKUCode,
               sku.SKUNAME                    AS SKUName,
material.NCRMaterialId as NCRMaterialId,
               material.NCQUANTITY            AS NCRMaterialNCRQuantity,
               material.REJECTEDQUANTITY      AS NCRMaterialRejectedQuantity,
               material.REWORKQUANTITY        AS NCRMaterialReworkQuantity,
               material.OTHERQUANTITY         AS NCRMaterialOtherQuantity,
               material.RATE                  AS NCRMaterialRate,
               material.NCRVALUE              AS NCRMaterialNCRValue,
               material.NCRSTAGE              AS NCRMaterialNCRStage,
               material.NCRDETAILS            AS NCRMaterialNCRDetails,
               mtreason.REASONCODE            AS ReasonCode,
               mtreason.REASONNAME            AS ReasonName,
               material.REMARKS               AS NCRMaterialRemarks,
               ncraction.NATURE               AS NCRActionNature,
               ncraction.ACTIONTYPE           AS NCRActionActionType,
               ncraction.PARTICULARS          AS NCRActionParticulars,
               ncraction.REFERENCENUMBER      AS NCRActionReferenceNumber,
               ncraction.REFERENCEDATE        AS NCRActionReferenceDate,
               ncraction.QUANTITY             AS NCRActionQuantity,
               ncraction.RATE                 AS NCRActionRate,
               ncraction.VALUE                AS NCRActionValue,
               ncraction.SCRAPVALUE           AS NCRActionScrapValue,
               wcaction.WORKCENTERNAME        AS WorkCenterNames,
               actionpbp.PARTYBRANCHNAME      AS PartyBranchNames,
               empaction.EMPLOYEENAME         AS AssignToEmployeeName,
               ncraction.PLANDATE             AS NCRActionPlanDate,
               ncraction.ACTIONDUEDATE        AS NCRActionActionDueDate,
               ncraction.ACTIONSTATUS         AS NCRActionActionStatus,
               ncraction.REMARKS              AS NCRActionRemarks,
               ncraction.ASSIGNEDTOTYPE       AS NCRActionAssignToType,
ip.itempartycode as ItemPartyCode,
ip.itempartyname as ItemPartyName
        from   TNCR ncr
               LEFT OUTER JOIN TNCRmaterial material
                 ON( material.ncrid = ncr.ncrid )
               LEFT OUTER JOIN TNCRaction ncraction
                 ON( ncr.ncrid = ncraction.ncrid
                     AND material.ncrmaterialid = ncraction.ncrmaterialid )
               LEFT OUTER JOIN mitem item
                 ON ( material.itemid = item.itemid )
               LEFT OUTER JOIN msku sku
                 ON ( material.skuid = sku.skuid )
left outer join mpartybranch pb on (ncr.PARTYBRANCHID = pb.PARTYBRANCHID)
left outer join mparty party on (party.partyid=pb.partyid)
left outer join mitemparty ip on (ip.itemid=item.itemid and ip.partyid=party.partyid)
               LEFT OUTER JOIN mreason mtreason
                 ON ( mtreason.reasonid = material.REASONID )
               LEFT OUTER JOIN mworkcenter wcaction
                 ON ( wcaction.workcenterid = ncraction.workcenterid )
               LEFT OUTER JOIN mpartybranch actionpbp
                 ON ( actionpbp.partybranchid = ncraction.workcenterid )
               LEFT OUTER JOIN memployee empaction
                 ON ( empaction.employeeid = ncraction.ASSIGNEDTOEMPLOYEEID ),
               MBIZTRANSACTIONTYPE biztype,
               MGCM supcat,
              -- MPARTYBRANCH pb,
              -- MPARTY party,
               MWORKCENTER wc,
               MPROCESS pr,
               MEMPLOYEE emp,
               MEMPLOYEE obemp,
               MEMPLOYEE rsemp,
               MEMPLOYEE ncapp,
               MEMPLOYEE clemp,
               MREASON rootcs,
               MDEFECT defect
        where  1=1
               and ncr.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
               AND ncr.NCRSUPPLIERCATEGORYID = supcat.GCMID
              -- AND ncr.PARTYBRANCHID = pb.PARTYBRANCHID
             --  AND pb.PARTYID = party.PARTYID
               AND ncr.WORKCENTERID = wc.WORKCENTERID
               AND ncr.NCRPROCESSID = pr.PROCESSID
               AND ncr.EMPLOYEEID = emp.EMPLOYEEID
               AND ncr.OBSERVEDBYID = obemp.EMPLOYEEID
               AND ncr.NCRAISEDBYID = rsemp.EMPLOYEEID
               AND ncr.NCAPPROVEDBYID = ncapp.EMPLOYEEID
               AND ncr.CLOSEDBYID = clemp.EMPLOYEEID
               AND ncr.ROOTCAUSEID = rootcs.REASONID
               AND ncr.DEFECTID = defect.DEFECTID
";
                }
                else
                {
                    // Uses exactly the from and where text of the row query, so the count equals
                    // the number of rows that query would return under the same filters.
                    Hql = @"select
            count(*)
            from   TNCR ncr
               LEFT OUTER JOIN TNCRmaterial material
                 ON( material.ncrid = ncr.ncrid )
               LEFT OUTER JOIN TNCRaction ncraction
                 ON( ncr.ncrid = ncraction.ncrid
                     AND material.ncrmaterialid = ncraction.ncrmaterialid )
               LEFT OUTER JOIN mitem item
                 ON ( material.itemid = item.itemid )
               LEFT OUTER JOIN msku sku
                 ON ( material.skuid = sku.skuid )
left outer join mpartybranch pb on (ncr.PARTYBRANCHID = pb.PARTYBRANCHID)
left outer join mparty party on (party.partyid=pb.partyid)
left outer join mitemparty ip on (ip.itemid=item.itemid and ip.partyid=party.partyid)
               LEFT OUTER JOIN mreason mtreason
                 ON ( mtreason.reasonid = material.REASONID )
               LEFT OUTER JOIN mworkcenter wcaction
                 ON ( wcaction.workcenterid = ncraction.workcenterid )
               LEFT OUTER JOIN mpartybranch actionpbp
                 ON ( actionpbp.partybranchid = ncraction.workcenterid )
               LEFT OUTER JOIN memployee empaction
                 ON ( empaction.employeeid = ncraction.ASSIGNEDTOEMPLOYEEID ),
               MBIZTRANSACTIONTYPE biztype,
               MGCM supcat,
              -- MPARTYBRANCH pb,
              -- MPARTY party,
               MWORKCENTER wc,
               MPROCESS pr,
               MEMPLOYEE emp,
               MEMPLOYEE obemp,
               MEMPLOYEE rsemp,
               MEMPLOYEE ncapp,
               MEMPLOYEE clemp,
               MREASON rootcs,
               MDEFECT defect
        where  1=1
               and ncr.BIZTRANSACTIONTYPEID = biztype.BIZTRANSACTIONTYPEID
               AND ncr.NCRSUPPLIERCATEGORYID = supcat.GCMID
              -- AND ncr.PARTYBRANCHID = pb.PARTYBRANCHID
             --  AND pb.PARTYID = party.PARTYID
               AND ncr.WORKCENTERID = wc.WORKCENTERID
               AND ncr.NCRPROCESSID = pr.PROCESSID
               AND ncr.EMPLOYEEID = emp.EMPLOYEEID
               AND ncr.OBSERVEDBYID = obemp.EMPLOYEEID
               AND ncr.NCRAISEDBYID = rsemp.EMPLOYEEID
               AND ncr.NCAPPROVEDBYID = ncapp.EMPLOYEEID
               AND ncr.CLOSEDBYID = clemp.EMPLOYEEID
               AND ncr.ROOTCAUSEID = rootcs.REASONID
               AND ncr.DEFECTID = defect.DEFECTID
";
                }


                // Criteria are appended after the fixed where conditions; the caller's criteria go
                // first, then the login's user criteria.
                Hql = GetNCRReportDetailss(Hql, CriteriaDTO, LoginDTO);
                Hql = GetNCRReportDetailss(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);


                // An integer NoofDays adds a minimum gap in days from NCR date to document date;
                // for example "7" appends "and datediff(d,ncr.NCRDATE, ncr.DOCUMENTDATE) >=7".
                // Text that does not parse as an integer adds nothing.
                if (Param != "")
                {
                    int days;
                    if (int.TryParse(Param, out days))
                    {
                        Hql = Hql + " and datediff(d,ncr.NCRDATE, ncr.DOCUMENTDATE) >=" + days.ToString();
                    }
                }

                // Names and values are matched by position, so the two arrays must stay the same
                // length and in the same order; shortageitem is always passed as 1.
                string[] ParamName = { "replacefield", "replacefilter", "shortageitem", "todocumentid", "fromdocumentid" };
                object[] ValueObj = { replacefield, Criteria, shortageitem, ToDocumentNumber, FromDocumentNumber };

                // ChangedByNamedParam receives the whole query text with the name and value arrays
                // and returns the text that is executed below.
                Hql = commonFunctionFrameDAL.ChangedByNamedParam(Hql, ParamName, ValueObj);
                if (!Count)
                {
                    // Only this query is paged by FirstNumber and MaxResult; the root-cause query
                    // below is not.
                    List<NCRReportDTO> NCRReportDTOs = GenericDAL.ExceuteSelectQuery<NCRReportDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                    // The root-cause query runs only when the page has rows, so an empty page
                    // costs one query.
                    if (NCRReportDTOs.Count > 0)
                    {
                        // Root-cause rows are inner-joined to their NCR, their material row and
                        // the verifying employee, so a row whose verifier id matches no employee
                        // is not returned. No criteria are appended, so the result covers every
                        // NCR, not just the ones on the current page.
                        Hql = @" select
        c.NCRRCAId as NCRRCAId,
        a.NCRID as NCRId,
        c.NCRMaterialId as NCRMaterialId,
        c.RCAMethodSlno as RCAMethodSlno,
        c.RCAMethodid as RCAMethodId,
        c.RCslno as RCslno,
        c.Rootcause as RootCause,
        c.RCReference as RCReference,
        c.RCValidation as RCValidation,
        c.RCContribution as RCContribution,
        c.RChow as RCHow,
        c.RCwho ,
        c.RCwhen ,
        c.RCevidence ,
        c.RCverifiedbyid  ,
        c.RCverifiedon ,
        c.Why1 ,
        c.Why2 ,
        c.Why3 ,
        c.Why4 ,
        c.Why5,
        d.employeecode as EmployeeCode,
        d.employeename as EmployeeName
        from TNCR a, tncrmaterial b, TNCRRCA c, memployee d
        where 1=1
and a.ncrid= b.ncrid
        and a.ncrid= c.ncrid
        and b.ncrmaterialid= c.ncrmaterialid
        and c.RCverifiedbyid= d.employeeid
";
                        Hql = Hql.Replace(":fromdocumentid", FromDocumentNumber.ToString());
                        Hql = Hql.Replace(":todocumentid", ToDocumentNumber.ToString());
                        // Runs unpaged, passing -1 for both the first-row and the max-result
                        // values.
                        List<NCRRCADTO> NCRReportAssessmentDTOs = GenericDAL.ExceuteSelectQuery<NCRRCADTO>(Hql, LoginDTO, -1, -1);

                        // Each report row gets the root-cause rows whose NCRMaterialId equals its
                        // own. Rows that share a material, such as several actions on one
                        // material, get lists with the same entries, and a row with no match gets
                        // an empty list.
                        for (int i = 0; i < NCRReportDTOs.Count; i++)
                        {
                            // FindAll calls the delegate at once, inside this pass of the loop, so
                            // the captured i is the current index.
                            NCRReportDTOs[i].NCRRCADTOs = NCRReportAssessmentDTOs.FindAll(delegate (NCRRCADTO DTO) { return DTO.NCRMaterialId == NCRReportDTOs[i].NCRMaterialId; });
                        }
                    }
                    return NCRReportDTOs;
                }
                else
                {
                    // The count result is returned in the same list type as the row result, as one
                    // otherwise empty DTO that carries only NumberOfRecords.
                    List<NCRReportDTO> NCRReportDTOs = new List<NCRReportDTO>();
                    NCRReportDTO NCRReportDTO = new NCRReportDTO();
                    int TotalCount = GenericDAL.TotalCountSql(Hql, LoginDTO, true);
                    NCRReportDTO.NumberOfRecords = TotalCount;
                    NCRReportDTOs.Add(NCRReportDTO);
                    return NCRReportDTOs;
                }
            }
            catch (Exception exec)
            {
                throw exec;
            }
            finally
            {
                commonFunctionFrameDAL = null;
                GenericDAL = null;
            }

        }


        /// <summary>
        /// Supplies the report's field map. Every column must use an alias that both the row query
        /// and the count query declare: ncr, biztype, pb, item, sku or wc.
        /// </summary>
        public string GetNCRReportDetailss(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each From and To pair names the same column: document numbers use
                    // ncr.ncrNumber, document ids use ncr.ncrid and period dates use ncr.ncrDate.
                    // PartyId, ItemId and SKUId point at left-joined tables, so their columns are
                    // null on rows without a party branch or material.
                    string[,] FieldNames = new string[,] {
                         {"FromDocumentNumber","ncr.ncrNumber"},
                  {"ToDocumentNumber","ncr.ncrNumber"},
                  {"FromDocumentId","ncr.ncrid"},
                  {"ToDocumentId","ncr.ncrid"},
                  {"PeriodFromDate","ncr.ncrDate"},
                  {"PeriodToDate","ncr.ncrDate"},
                  {"OUId","ncr.OUId"},
                  {"BIZTransactionTypeId","biztype.BIZTRANSACTIONTYPEID"},
               {"BIZTransactionClassId","biztype.BIZTransactionClassId"},
              { "BIZTransactionSubClassId","biztype.BIZTransactionSubClassId"},
              { "BIZTransactionId","biztype.BIZTransactionId"},
              { "PartyId","pb.PARTYID"},
              { "ItemId","item.ItemId"},
              { "SKUId","sku.skuid"},
              { "WorkCenterId","wc.WORKCENTERID"},
              { "ProcessId","ncr.NCRPROCESSID"},
              { "EmployeeId","ncr.employeeid"},
              { "RaisedbyId","ncr.NCRAISEDBYID"},
              { "NCApprovedbyId","ncr.NCApprovedbyId"},
              { "ClosedbyId","ncr.ClosedbyId"},
              { "RootCauseId","ncr.RootCauseId"},
                  { "DefectId","ncr.DEFECTID"}

                };

                    Hql = commonFunctionFrameDAL.ApplyCriteria(Hql, FieldNames, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }

            catch (Exception exec)
            {
                throw exec;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }









        /// <summary>
        /// Returns one page of NCR picklist rows. The mmloadncr criterion chooses the query: 0
        /// lists NCRs that have a material action of type 3, and any other value, including the
        /// default of 1 when it is absent, lists NCRs with their status text and item.
        /// </summary>
        public List<NCRPicklistDTO> NcrPicklist(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            try
            {
               
               
                string Number = "";               
                string DocumentNumber = "";
                int mmLoadNCR = 1;

                if (CriteriaDTO != null)
                {
                    // Unlike the report, this loop scans every section. Each match moves on to the
                    // next attribute, and a later match overwrites an earlier one.
                    for (int iTemp = 0; iTemp < CriteriaDTO.SectionCriteriaList.Count; iTemp++)
                    {
                        for (int jTemp = 0; jTemp < CriteriaDTO.SectionCriteriaList[iTemp].AttributesCriteriaList.Count; jTemp++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[iTemp].AttributesCriteriaList[jTemp].FieldName.ToLower() == "number")
                            {
                                Number = Convert.ToString(CriteriaDTO.SectionCriteriaList[iTemp].AttributesCriteriaList[jTemp].FieldValue);
                                continue;
                            }

                            if (CriteriaDTO.SectionCriteriaList[iTemp].AttributesCriteriaList[jTemp].FieldName.ToLower() == "mmloadncr")
                            {
                                // A non-numeric mmloadncr value makes Convert.ToInt32 throw before
                                // any DAL is opened, so the catch block finds a null DAL and only
                                // rethrows.
                                mmLoadNCR = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[iTemp].AttributesCriteriaList[jTemp].FieldValue);
                                continue;
                            }


                            if (CriteriaDTO.SectionCriteriaList[iTemp].AttributesCriteriaList[jTemp].FieldName.ToLower() == "documentnumber")
                            {
                                DocumentNumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[iTemp].AttributesCriteriaList[jTemp].FieldValue);
                                continue;
                            }


                        }
                    }
                }
                // Doubles each apostrophe so the search text stays inside the quoted like literals
                // built below; for example O'Neil becomes O''Neil.
                string SafeNumber = Number == null ? "" : Number.Replace("'", "''");
                if (mmLoadNCR == 0)
                {
                    genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // Every table is inner-joined, so an NCR appears only when it has a material
                    // row with an action of type 3. An NCR with several such actions appears once
                    // per action, because the select has no distinct.
                    string hql = @"select 
            ncr.NCRID as Id,
            ncr.NCRNUMBER as Number,
            ncr.NCRDATE as NCDate
            from 
            TNCR ncr,TNCRMATERIAL ncrmat,TNCRACTION ncaction,MBIZTRANSACTIONTYPE bizt
            where
            1=1
            and ncr.NCRID=ncrmat.NCRID
            and bizt.BIZTRANSACTIONTYPEID=ncr.BIZTRANSACTIONTYPEID
            and ncaction.NCRID=ncr.NCRID
            and ncaction.NCRMATERIALID=ncrmat.NCRMATERIALID
            and ncaction.ACTIONTYPE=3 
";
                    // Uses ApplyNCRCriterias, whose map names the ncr and bizt aliases of this
                    // query, not the nc alias of the other branch.
                    hql = ApplyNCRCriterias(hql, CriteriaDTO, LoginDTO);
                    if (Number != "")
                    {
                        // In this branch the search text is matched as a substring of the NCR
                        // number only.
                        hql = hql + " AND (ncr.NCRNUMBER like '%" + SafeNumber + "%' ) ";
                    }                   
                    List<NCRPicklistDTO> lstDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<NCRPicklistDTO>(hql, LoginDTO, FirstNumber, MaxResult);
                    genericLazyLoadingFrameDAL.Commit();
                    return lstDTO;
                }
                else
                {
                    genericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // Status 0 shows as Pending, 1 as Open and any other value as Closed. isnull
                    // turns a missing item code or name into empty text. Because the material
                    // table is left-joined, an NCR with several materials appears once per
                    // material.
                    string hql = @"select 
            nc.NCRID as Id,
            nc.NCRNUMBER as Number,
            nc.DOCUMENTNUMBER as DocumentNumber,
            case when nc.NCRSTATUS=0 then 'Pending' when nc.NCRSTATUS=1 then 'Open' else 'Closed' end as NCRStatusName ,
            isnull(itm.ITEMCODE,'') as ItemCode,
            isnull(itm.ITEMNAME,'') as ItemName
            from TNCR nc left outer join TNCRMATERIAL ncm on (ncm.NCRID=nc.NCRID) left outer join MITEM itm on (itm.ITEMID=ncm.ITEMID)
            where
            1=1 
";
                    // The nc-alias field map applies to this query only; the other branch uses
                    // ApplyNCRCriterias.
                    hql = GetNcrPicklist(hql, CriteriaDTO, LoginDTO);
                    if (Number != "")
                    {
                        // One search text is matched as a substring against NCR number, item code,
                        // item name and document number, joined with or inside brackets so it
                        // forms a single and condition.
                        hql = hql + " AND (nc.NCRNUMBER like '%" + SafeNumber + "%' or itm.ITEMCODE like '%" + SafeNumber + "%' or itm.ITEMNAME like '%" + SafeNumber + "%' or nc.DOCUMENTNUMBER like '%" + SafeNumber + "%') ";
                    }

                    // The order by must follow every where condition, so it is appended only after
                    // the criteria and the search filter.
                    hql = hql + @"
 order by  nc.DOCUMENTNUMBER asc";
                    List<NCRPicklistDTO> lstDTO = genericLazyLoadingFrameDAL.ExceuteSelectQuery<NCRPicklistDTO>(hql, LoginDTO, FirstNumber, MaxResult);
                    genericLazyLoadingFrameDAL.Commit();
                    return lstDTO;
                }
            }

            catch (Exception exec)
            {
                // Rolls back only when a DAL was created; a failure while reading the criteria
                // leaves it null.
                if (genericLazyLoadingFrameDAL != null)
                    genericLazyLoadingFrameDAL.Rollback();
                throw exec;
            }
            finally
            {
                genericLazyLoadingFrameDAL = null;
            }
        }
        /// <summary>
        /// Field map for the general picklist query; each column uses that query's nc alias. Status
        /// and NCRStatus map to two different columns.
        /// </summary>
        private string GetNcrPicklist(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldNames = new string[,] {
                                                    { "BIZTransactionType.Id", "nc.BIZTRANSACTIONTYPEID"},
                                                    { "OU.Id", "nc.OUID"},
                                                    { "Status", "nc.STATUS"},
                                                    { "NCRStatus", "nc.NCRSTATUS"},
                                                };

                    Hql = commonFunctionFrameDAL.ApplyCriteria(Hql, FieldNames, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }

            catch (Exception exec)
            {
                throw exec;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Field map for the action-type-3 picklist query, naming its ncr and bizt aliases. The
        /// class id and period id are read from the business transaction type table, not from the
        /// NCR table.
        /// </summary>
        private string ApplyNCRCriterias(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    string[,] FieldNames = new string[,] {
                                                    { "BIZTransactionTypeId", "ncr.BIZTRANSACTIONTYPEID"},
                                                    { "BIZTransactionTypeClassId", "bizt.BIZTRANSACTIONCLASSID"},
                                                    { "OUId", "ncr.OUID" },
                                                    { "PeriodId", "bizt.PeriodId"}
                                                };

                    Hql = commonFunctionFrameDAL.ApplyCriteria(Hql, FieldNames, CriteriaDTO, LoginDTO);
                }

                return Hql;
            }

            catch (Exception exec)
            {
                throw exec;
            }
            finally
            {
                commonFunctionFrameDAL = null;
            }
        }
    }
}

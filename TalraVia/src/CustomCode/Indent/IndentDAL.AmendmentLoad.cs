/*
 * Loads indents for amendment as a nested tree of indent heads, their detail lines and each line's
 * materials. WorkOrderAmendementLoad runs three flat SQL selects through one NHibernate
 * lazy-loading DAL session. Each select is filtered by the same CriteriaDTO through
 * ApplyAmendementHead, ApplyAmendementDetail or ApplyAmendementMaterial, so all three result sets
 * cover the same indents. It then commits and stitches the rows together in memory, matching on
 * INDENTID and INDENTDETAILID. The two apply methods shown differ only in which SQL alias the
 * criteria fields are bound to: A in the head query, head in the detail query. Only Type 0 is
 * handled, and any other value ends in a rollback and a rethrown exception.
 */
using System;
using System.Collections.Generic;


using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

using TalraVia.DTO.Indent;

namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : IIndentDAL
    {

        #region GetAmendmentIndentDetail

        /// <summary>
        /// Returns one IndentDTO per head row for Type 0, each carrying its detail lines and their
        /// materials. The three selects use one CriteriaDTO so that the detail and material sets
        /// belong to the same indents as the heads. Detail or material rows whose parent was not
        /// loaded are never attached to anything. Any failure rolls back the session if it was
        /// created and then rethrows, including an unsupported Type or a conversion overflow while
        /// mapping.
        /// </summary>
        public List<IndentDTO> WorkOrderAmendementLoad(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            // Its only use in this method is the serialization call near the end.
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Stays null until the session is built, so the catch block can tell whether there is
            // anything to roll back.
            IGenericLazyLoadingFrameDAL m_GenericLazyLoadingFrameDAL = null;

            // Grows by one IndentDTO per head row and is what the method returns.
            List<IndentDTO> m_IndentDTOs = new List<IndentDTO>();
            string Query = "";

            try
            {

                // Opens the single session that all three selects run on. The two false flags are
                // passed exactly as they stand.
                m_GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                if (Type == 0)
                {

                    // Holder whose IndentForAmendmentDTOs list keeps the head rows that drive the
                    // outer mapping loop.
                    PostedIndentCombieAmendmentHead m_PostedIndentCombieAmendmentHead = new PostedIndentCombieAmendmentHead();

                    // Head query. Tables are joined with comma syntax and WHERE equalities, which
                    // act as inner joins, so an indent lacking any referenced row is left out, for
                    // example one with a null CHANGEREASONID or RECEIVEDBYID. The join to
                    // TPOSTEDINDENTDETAIL gives one row per posted line of the indent, so an
                    // indent with three posted lines yields three head rows. PENDING is PLANNED
                    // minus PRODUCED minus MMRECEIVED for that posted line, for example 100 - 60 -
                    // 15 = 25.
                    Query = "SELECT A.INDENTID AS INDENTID,\r\n            A.INDENTNUMBER AS INDENTNUMBER,\r\n            A.INDENTDATE AS INDENTDATE,\r\n            A.REFERENCENUMBER AS REFERENCENUMBER,\r\n            A.REFERENCEDATE AS REFERENCEDATE,\r\n            A.PERIODID AS PERIODID,\r\n\r\n            period.PERIODNAME AS PERIODNAME,\r\n            period.FROMDATE AS PERIODFROMDATE,\r\n            period.TODATE AS PERIODTODATE,\r\n\r\n\r\n\r\n            C.OUID  AS OUID,\r\n            C.ORGANIZATIONUNITNAME  AS OUNAME,\r\n            A.BIZTRANSACTIONTYPEID AS BIZTRANSACTIONTYPEID,\r\n            B.BIZTRANSACTIONTYPENAME  AS BIZTRANSACTIONTYPENAME,\r\n            B.BIZTRANSACTIONCLASSID   as BIZTRANSACTIONCLASSID,\r\n            A.NATURE AS NATURE,\r\n            A.PROCESSID AS PROCESSID,\r\n            D.PROCESSNAME AS PROCESSNAME,\r\n            A.PARTYBRANCHID AS PARTYBRANCHID,\r\n            E.PARTYBRANCHNAME  AS PARTYBRANCHNAME,\r\n            A.WORKCENTERID AS WORKCENTERID,\r\n            F.WORKCENTERNAME AS WORKCENTERNAME,\r\n            A.PLANNEDNUMBEROFMACHINES AS PLANNEDNUMBEROFMACHINES,\r\n            A.ISBATCHREQUIRED AS ISBATCHREQUIRED,\r\n            A.EXPECTEDFIRSTDELIVERYDATE AS EXPECTEDFIRSTDELIVERYDATE,\r\n            A.EXPECTEDCOMPLETIONDATE  as EXPECTEDCOMPLETIONDATE,\r\n            A.RECEIVEDBYID as RECEIVEDBYID,\r\n            emp.EMPLOYEENAME as RECEIVEDBYNAME,\r\n            A.RECEIVEDON as RECEIVEDON,\r\n            A.REMARKS as REMARKS,\r\n            a.CHANGEREASONID  as CHANGEREASONID,\r\n            G.GCMNAME AS CHANGEDREASONNAME,\r\n\r\n\r\n            A.CHANGEREMARKS as CHANGEREMARKS,\r\n            A.INDENTTYPE as INDENTTYPE,\r\n\r\n\r\n            A.STATUS AS STATUS,\r\n            A.VERSION AS VERSION,\r\n            A.CREATEDBYID AS CREATEDBYID,\r\n            A.CREATEDON  AS CREATEDON,\r\n            A.MODIFIEDBYID AS MODIFIEDBYID,\r\n            A.MODIFIEDON  AS MODIFIEDON,\r\n            A.COMBINEINDENTID AS COMBINEINDENTID,\r\n            A.AMENDMENTSLNO AS AMENDMENTSLNO,\r\n            A.INDENTNATURE AS INDENTNATURE, \r\n            postind.PLANNED-postind.PRODUCED-postind.MMRECEIVED as PENDING\r\n            FROM\r\n            TINDENT A, MBIZTRANSACTIONTYPE B,MORGANIZATIONUNIT C, MPROCESS D,MPARTYBRANCH E,MWORKCENTER F,MGCM G,Mperiod period,TPOSTEDINDENTDETAIL postind,MEMPLOYEE emp \r\n            WHERE A.BIZTRANSACTIONTYPEID=B.BIZTRANSACTIONTYPEID\r\n            AND A.OUID=C.OUID\r\n            AND A.PROCESSID=D.PROCESSID\r\n            AND A.PARTYBRANCHID=E.PARTYBRANCHID\r\n            AND A.WORKCENTERID=F.WORKCENTERID\r\n            AND A.CHANGEREASONID=G.GCMID\r\n            AND A.PERIODID=period.periodid\r\n            AND A.INDENTID=postind.INDENTID\r\n            AND A.RECEIVEDBYID=emp.EMPLOYEEID \r\n";
                    // The criteria step runs while the statement still ends in its WHERE
                    // conditions. ORDER BY is appended only afterwards, so any condition the step
                    // adds stays ahead of the ordering clause.
                    Query = ApplyAmendementHead(Query, CriteriaDTO, LoginDTO);
                    // Rows are ordered by the posted line's routing detail serial number first and
                    // only then by indent. Because of this, the repeated rows of one indent need
                    // not be adjacent in the result.
                    Query += "\r\n ORDER By postind.ROUTINGDETAILSLNO,postind.INDENTID\r\n";

                    // The head rows come back as a list that becomes the outer loop of the mapping
                    // below.
                    m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs = m_GenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentForAmendmentDTO>(Query, LoginDTO);

                    // Detail query, joined to TINDENT under the alias head so the criteria can
                    // filter on indent columns. The OUTER APPLY sums unlinked WIP good and rework
                    // stock in TSTOCKPOSITION for the line's item and SKU within the indent's
                    // organization unit. When no stock row matches, SUM gives NULL and ISNULL
                    // turns it into 0. WIPREWORKQUANTITY is always the constant 0.
                    // PENDINGORDERQUANTITY uses the same planned minus produced minus received
                    // formula as the head query, taken from the posted row of this detail line.
                    Query = "SELECT A.INDENTDETAILID AS INDENTDETAILID,\r\n            A.INDENTID AS INDENTID,\r\n            A.SLNO AS SLNO,\r\n            A.LINKTYPEID AS LINKTYPEID,\r\n            A.MMDETAILDOCUMENTDETAILID AS MMDETAILDOCUMENTDETAILID,\r\n            A.INDENTDETAILDOCUMENTID AS INDENTDETAILDOCUMENTID,\r\n            A. PROCESSGROUPID AS PROCESSGROUPID,\r\n            A.WORKPLANDETAILID AS WORKPLANDETAILID,\r\n            A.SKUID AS SKUID,\r\n            C.SKUNAME AS SKUNAME,\r\n            A.ROUTINGID AS ROUTINGID,\r\n            G.ROUTINGNAME  AS ROUTINGNAME ,\r\n            A.PLANNEDQUANTITY AS PLANNEDQUANTITY,\r\n            A.RATE AS RATE,\r\n            A.PRIORITY AS PRIORITY,\r\n            A.REMARKS AS REMARKS,\r\n            A.INDENTBEAMTYPE AS INDENTBEAMTYPE,\r\n            A.REVISEDWIDTH AS REVISEDWIDTH,\r\n            A.MACHINETYPEID AS MACHINETYPEID,\r\n            A.MACHINEID AS MACHINEID,\r\n            A.BEAMLOTID AS BEAMLOTID,\r\n            A.METERSPERPIECE AS METERSPERPIECE,\r\n            A.WEAVEPICK AS WEAVEPICK,\r\n            A.WEAVEWIDTH AS WEAVEWIDTH,\r\n            A.ITEMID AS ITEMID,\r\n            B.ITEMNAME AS ITEMNAME,\r\n            A.RELEASEDATE AS RELEASEDATE,\r\n            A.RELEASESTATUS AS RELEASESTATUS,\r\n            A.NESTINGPLANID AS NESTINGPLANID,\r\n            H.NESTINGPLANCODE AS NESTINGPLANCODE,\r\n            A.ALLOCATIONID  AS ALLOCATIONID,\r\n            A.CALLID  AS CALLID,\r\n            E.CALLNUMBER AS CALLNUMBER,\r\n            A.TASKID  AS TASKID,\r\n            D.TASKNUMBER  AS TASKNUMBER,\r\n            A.GENERATEALLOCATIONID  AS GENERATEALLOCATIONID,\r\n            A.ROUTINGDETAILID  AS ROUTINGDETAILID,\r\n            A.BOMID  AS BOMID,\r\n            F.BOMNAME AS BOMNAME,\r\n            A.INDENTDETAILQUANTITY  AS INDENTDETAILQUANTITY,\r\n            A.ALLOTEDGOODQUANTITY  AS ALLOTEDGOODQUANTITY,\r\n            A.ALLOTEDREWORKQUANTITY  AS ALLOTEDREWORKQUANTITY,\r\n            A.NEXTLEVELQUANTITY  AS NEXTLEVELQUANTITY,\r\n            A.PERQUANTITY  AS PERQUANTITY,\r\n            posteddtl.AVAILABLETOWORK as WIPGOODQUANTITY,\r\n            Cast(0 as Numeric(18,4)) as WIPREWORKQUANTITY,\r\n            posteddtl.PLANNED-posteddtl.PRODUCED-posteddtl.MMRECEIVED as PENDINGORDERQUANTITY,\r\n            ISNULL(vv.UNLINKEDWIPGOODQUANTITY,0) as UNLINKEDWIPGOODQUANTITY,\r\n            ISNULL(vv.UNLINKEDWIPREWORKQUANTITY,0) as UNLINKEDWIPREWORKQUANTITY,\r\n            ISNULL(posteddtl.REJECTEDQUANTITY,0) as POSTEDREJECTEDQUANTITY\r\n\r\n            FROM\r\n\r\n            TINDENTDETAIL A, MITEM B , MSKU C ,TTASK D, TCALL E, MBOM F,MROUTING G,TNESTINGPLAN H,TINDENT head,TPOSTEDINDENTDETAIL posteddtl\r\n            outer apply (Select Sum(UNLINKEDWIPGOODQUANTITY) UNLINKEDWIPGOODQUANTITY ,sum(UNLINKEDWIPREWORKQUANTITY) as UNLINKEDWIPREWORKQUANTITY  from TSTOCKPOSITION STOCKPOSITION, TINDENT indent where STOCKPOSITION.Itemid=posteddtl.ItemId and STOCKPOSITION.SkuId=posteddtl.skuid and indent.INDENTID=posteddtl.INDENTID and STOCKPOSITION.OUID=indent.OUID)vv\r\n            WHERE A.INDENTID=head.INDENTID\r\n            AND A.ITEMID=B.ITEMID\r\n            AND A.SKUID=C.SKUID\r\n            AND A.TASKID=D.TASKID\r\n            AND A.CALLID=E.CALLID\r\n            AND A.BOMID=F.BOMID\r\n            AND A.ROUTINGID=G.ROUTINGID\r\n            AND A.NESTINGPLANID=H.NESTINGPLANID\r\n            AND a.INDENTDETAILID=posteddtl.INDENTDETAILID \r\n";
                    // Binds criteria fields to head columns, because in this query A is
                    // TINDENTDETAIL rather than TINDENT.
                    Query = ApplyAmendementDetail(Query, CriteriaDTO, LoginDTO);
                    // The detail rows for all loaded indents are read at once and are split per
                    // indent later in memory.
                    List<IndentForAmendmentDetailDTO> m_IndentForAmendmentDetailDTOs = m_GenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentForAmendmentDetailDTO>(Query, LoginDTO);

                    // Material query, which reaches the indent head through TINDENTDETAIL so
                    // criteria on indent columns still apply. Only rows with TYPEOFDATA = 0 are
                    // loaded, and inner joins drop any material lacking its process, UOM, item or
                    // SKU row.
                    Query = "SELECT A.INDENTMATERIALID AS INDENTMATERIALID,\r\n            A.INDENTDETAILID AS INDENTDETAILID,\r\n            A.SLNO AS SLNO,\r\n            A.PROCESSID AS PROCESSID,\r\n             d.PROCESSNAME AS PROCESSNAME,\r\n            A.LEVEL AS LEVEL,\r\n            A.PROCESSFORITEMID AS PROCESSFORITEMID,\r\n            A. PROCESSFORQTY AS PROCESSFORQTY,\r\n           A.MATERIALSLNO AS MATERIALSLNO,\r\n           A.ITEMID AS ITEMID,\r\n           B.ITEMNAME AS ITEMNAME,\r\n           A.TYPE AS TYPE,\r\n           A.SKUID AS SKUID,\r\n           C.SKUNAME AS SKUNAME,\r\n\r\n           A.REQUIREDQUANTITY AS REQUIREDQUANTITY,\r\n           A.MATERIALREQUIREDPER AS MATERIALREQUIREDPER,\r\n           A.TOTALQUANTITY AS TOTALQUANTITY,\r\n           A.WASTEPERCENTAGE AS WASTEPERCENTAGE,\r\n           A.NETQUANTITY AS NETQUANTITY,\r\n           A.UOMID AS UOMID,\r\n           E.UOMNAME  as UOMNAME,\r\n           A.REMARKS AS REMARKS,\r\n           A.ADJUSTQUANTITY AS ADJUSTQUANTITY,\r\n           A.FINALQUANTITY AS FINALQUANTITY,\r\n           A.TYPEOFDATA AS TYPEOFDATA,\r\n           A.ENDS AS ENDS\r\n\r\n\r\n           FROM\r\n\r\n            TINDENTMATERIAL A, MITEM B , MSKU C , MPROCESS d , MUOM e,TINDENT head,TINDENTDETAIL dtl\r\n            WHERE A.INDENTDETAILID=dtl.INDENTDETAILID\r\n            AND dtl.INDENTID=head.INDENTID\r\n            AND A.ITEMID=B.ITEMID\r\n            AND A.SKUID=C.SKUID\r\n            and A.PROCESSID=d.PROCESSID\r\n            and A.UOMID=e.UOMID\r\n            and A.TYPEOFDATA=0\r\n";
                    // Runs the same criteria through the material helper so this set lines up with
                    // the head and detail sets.
                    Query = ApplyAmendementMaterial(Query, CriteriaDTO, LoginDTO);
                    List<IndentForAmendmentMaterialDTO> m_PostedIndentMaterials = m_GenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentForAmendmentMaterialDTO>(Query, LoginDTO);

                    // Commits once all three reads are done. The mapping below works only on the
                    // in-memory lists and does not touch the session again.
                    m_GenericLazyLoadingFrameDAL.Commit();


                    // Builds one IndentDTO per head row in head query order. Repeated head rows of
                    // one indent each get their own IndentDTO, and each of them carries the full
                    // detail list of that indent.
                    for (int i = 0; i < m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs.Count; i++)
                    {
                        IndentDTO m_IndentDTO = new IndentDTO();

                        // Head fields are copied one to one. Only the Convert calls can fail here.
                        m_IndentDTO.IndentId = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].INDENTID;
                        m_IndentDTO.IndentIndentNumber = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].INDENTNUMBER;
                        m_IndentDTO.IndentIndentDate = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].INDENTDATE;
                        m_IndentDTO.IndentReferenceNumber = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].REFERENCENUMBER;
                        m_IndentDTO.IndentReferenceDate = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].REFERENCEDATE;
                        m_IndentDTO.PeriodId = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].PERIODID;
                        m_IndentDTO.PeriodName = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].PERIODNAME;
                        m_IndentDTO.PeriodFromDate = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].PERIODFROMDATE;
                        m_IndentDTO.PeriodToDate = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].PERIODTODATE;
                        m_IndentDTO.OUId = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].OUID;
                        m_IndentDTO.OUName = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].OUNAME;
                        m_IndentDTO.BizTransactionTypeId = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].BIZTRANSACTIONTYPEID;
                        m_IndentDTO.BizTransactionTypeBIZTransactionTypeClassId = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].BIZTRANSACTIONCLASSID;
                        // Convert.ToByte throws OverflowException for values outside 0 to 255.
                        // That exception reaches the catch block like any other failure.
                        m_IndentDTO.IndentNature = Convert.ToByte(m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].NATURE);
                        m_IndentDTO.ProcessId = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].PROCESSID;
                        m_IndentDTO.ProcessName = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].PROCESSNAME;
                        m_IndentDTO.PartyBranchId = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].PARTYBRANCHID;
                        m_IndentDTO.PartyBranchName = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].PARTYBRANCHNAME;
                        m_IndentDTO.WorkCenterId = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].WORKCENTERID;
                        m_IndentDTO.WorkCenterName = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].WORKCENTERNAME;
                        // Convert.ToInt16 throws when the value is outside -32768 to 32767.
                        m_IndentDTO.IndentPlannedNumberOfMachine = Convert.ToInt16(m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].PLANNEDNUMBEROFMACHINES);
                        m_IndentDTO.IndentIsBatchRequired = Convert.ToByte(m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].ISBATCHREQUIRED);
                        m_IndentDTO.IndentExpectedFirstDeliveryDate = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].EXPECTEDFIRSTDELIVERYDATE;
                        m_IndentDTO.IndentExpectedCompletionDate = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].EXPECTEDCOMPLETIONDATE;
                        m_IndentDTO.ReceivedbyId = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].RECEIVEDBYID;
                        m_IndentDTO.ReceivedbyName = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].RECEIVEDBYNAME;
                        m_IndentDTO.IndentReceivedOn = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].RECEIVEDON;
                        m_IndentDTO.IndentRemarks = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].REMARKS;
                        m_IndentDTO.ChangeReasonId = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].CHANGEREASONID;
                        m_IndentDTO.ChangeReasonName = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].CHANGEDREASONNAME;
                        m_IndentDTO.IndentChangeRemarks = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].CHANGEREMARKS;
                        m_IndentDTO.IndentIndentType = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].INDENTTYPE;
                        m_IndentDTO.IndentStatus = Convert.ToByte(m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].STATUS);
                        m_IndentDTO.IndentVersion = Convert.ToByte(m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].VERSION);
                        m_IndentDTO.IndentCreatedById = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].CREATEDBYID;
                        m_IndentDTO.IndentCreatedOn = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].CREATEDON;
                        m_IndentDTO.IndentModifiedById = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].MODIFIEDBYID;
                        m_IndentDTO.IndentModifiedOn = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].MODIFIEDON;
                        m_IndentDTO.CombineIndentId = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].COMBINEINDENTID;
                        // The amendment serial number must fit a short, or the whole load fails.
                        m_IndentDTO.IndentAmendmentSlNo = Convert.ToInt16(m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].AMENDMENTSLNO);
                        m_IndentDTO.IndentIndentNatureType = Convert.ToByte(m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].INDENTNATURE);
                        // PENDING belongs to the one posted line joined into this head row and is
                        // not a total over the whole indent.
                        m_IndentDTO.Pending = m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].PENDING;

                        // Picks every detail row with the same INDENTID, so head 7 gets all detail
                        // rows of indent 7. FindAll scans the whole list for each head, so the
                        // work grows with heads times detail rows. No match leaves an empty list,
                        // not null.
                        var TempList = m_IndentForAmendmentDetailDTOs.FindAll(x => x.INDENTID == m_PostedIndentCombieAmendmentHead.IndentForAmendmentDTOs[i].INDENTID);
                        List<IndentDetailDTO> m_IndentDetailDTO = new List<IndentDetailDTO>();

                        // Each detail row becomes one IndentDetailDTO, keeping the order of the
                        // detail query.
                        for (int j = 0; j < TempList.Count; j++)
                        {
                            IndentDetailDTO m_IndentDetail = new IndentDetailDTO();

                            m_IndentDetail.IndentDetailId = TempList[j].INDENTDETAILID;
                            m_IndentDetail.IndentId = TempList[j].INDENTID;
                            // SLNO must fit a short, or Convert.ToInt16 throws.
                            m_IndentDetail.IndentDetailSlNo = Convert.ToInt16(TempList[j].SLNO);
                            m_IndentDetail.LinkTypeId = TempList[j].LINKTYPEID;
                            m_IndentDetail.MMDetailId = TempList[j].MMDETAILDOCUMENTDETAILID;
                            m_IndentDetail.IndentDetailDocumentId = TempList[j].INDENTDETAILDOCUMENTID;
                            m_IndentDetail.ProcessGroupId = TempList[j].PROCESSGROUPID;
                            m_IndentDetail.WorkPlanDetailId = TempList[j].WORKPLANDETAILID;
                            m_IndentDetail.SKUId = TempList[j].SKUID;
                            m_IndentDetail.SKUName = TempList[j].SKUNAME;
                            m_IndentDetail.RoutingId = TempList[j].ROUTINGID;
                            m_IndentDetail.RoutingName = TempList[j].ROUTINGNAME;
                            // SQL numeric values are widened to double for the DTO.
                            m_IndentDetail.IndentDetailDocumentPlannedQuantity = Convert.ToDouble(TempList[j].PLANNEDQUANTITY);
                            m_IndentDetail.IndentDetailRate = Convert.ToDouble(TempList[j].RATE);
                            // Priority, beam type and release status must each fit a byte.
                            m_IndentDetail.IndentDetailPriority = Convert.ToByte(TempList[j].PRIORITY);
                            m_IndentDetail.IndentDetailRemarks = TempList[j].REMARKS;
                            m_IndentDetail.IndentDetailIndentBeamType = Convert.ToByte(TempList[j].INDENTBEAMTYPE);
                            m_IndentDetail.IndentDetailRevisedWidth = Convert.ToDouble(TempList[j].REVISEDWIDTH);
                            m_IndentDetail.MachineTypeId = TempList[j].MACHINETYPEID;
                            m_IndentDetail.MachineId = TempList[j].MACHINEID;
                            m_IndentDetail.BeamLotId = TempList[j].BEAMLOTID;
                            m_IndentDetail.IndentDetailMetersPerPiece = Convert.ToDouble(TempList[j].METERSPERPIECE);
                            m_IndentDetail.IndentDetailWeavePick = Convert.ToDouble(TempList[j].WEAVEPICK);
                            m_IndentDetail.IndentDetailWeaveWidth = Convert.ToDouble(TempList[j].WEAVEWIDTH);
                            m_IndentDetail.ItemId = TempList[j].ITEMID;
                            m_IndentDetail.ItemName = TempList[j].ITEMNAME;
                            m_IndentDetail.IndentDetailReleaseDate = TempList[j].RELEASEDATE;
                            m_IndentDetail.IndentDetailReleaseStatus = Convert.ToByte(TempList[j].RELEASESTATUS);
                            m_IndentDetail.NestingPlanId = TempList[j].NESTINGPLANID;
                            m_IndentDetail.NestingPlanCode = TempList[j].NESTINGPLANCODE;
                            m_IndentDetail.AllocationId = TempList[j].ALLOCATIONID;
                            m_IndentDetail.CallId = TempList[j].CALLID;
                            m_IndentDetail.CallNumber = TempList[j].CALLNUMBER;
                            m_IndentDetail.TaskId = TempList[j].TASKID;
                            m_IndentDetail.TaskNumber = TempList[j].TASKNUMBER;
                            m_IndentDetail.GenerateAllocationId = TempList[j].GENERATEALLOCATIONID;
                            m_IndentDetail.RoutingDetailId = TempList[j].ROUTINGDETAILID;
                            m_IndentDetail.BomId = TempList[j].BOMID;
                            m_IndentDetail.BomName = TempList[j].BOMNAME;
                            m_IndentDetail.IndentDetailIndentDetailQuantity = Convert.ToDouble(TempList[j].INDENTDETAILQUANTITY);
                            m_IndentDetail.IndentDetailAllotedGoodQuantity = Convert.ToDouble(TempList[j].ALLOTEDGOODQUANTITY);
                            m_IndentDetail.IndentDetailAllotedReworkQuantity = Convert.ToDouble(TempList[j].ALLOTEDREWORKQUANTITY);
                            m_IndentDetail.IndentDetailNextLevelQuantity = Convert.ToDouble(TempList[j].NEXTLEVELQUANTITY);
                            m_IndentDetail.IndentDetailPerQuantity = Convert.ToDouble(TempList[j].PERQUANTITY);
                            // WIP good quantity is the posted line's AVAILABLETOWORK value.
                            m_IndentDetail.WIPGoodQuantity = Convert.ToDouble(TempList[j].WIPGOODQUANTITY);
                            // Always 0, because the detail query selects a constant for this
                            // column.
                            m_IndentDetail.WIPReWorkQuantity = Convert.ToDouble(TempList[j].WIPREWORKQUANTITY);
                            m_IndentDetail.PendingOrderQuantity = Convert.ToDouble(TempList[j].PENDINGORDERQUANTITY);
                            // Both unlinked values are 0 when no matching stock row exists, thanks
                            // to ISNULL in the query.
                            m_IndentDetail.UnlinkWIPGoodQuantity = Convert.ToDouble(TempList[j].UNLINKEDWIPGOODQUANTITY);
                            m_IndentDetail.UnlinkWIPReworkQuantity = Convert.ToDouble(TempList[j].UNLINKEDWIPREWORKQUANTITY);
                            m_IndentDetail.PostedRejectedQuantity = Convert.ToDouble(TempList[j].POSTEDREJECTEDQUANTITY);



                            // Materials are matched on the detail id, so each line receives only
                            // its own materials. No match gives an empty list.
                            var IndentMaterials = m_PostedIndentMaterials.FindAll(x => x.INDENTDETAILID == m_IndentDetail.IndentDetailId);

                            List<IndentMaterialDTO> m_IndentMaterialDTOs = new List<IndentMaterialDTO>();

                            // Each material row becomes one IndentMaterialDTO in material query
                            // order.
                            for (int m = 0; m < IndentMaterials.Count; m++)
                            {
                                IndentMaterialDTO m_IndentMaterial = new IndentMaterialDTO();

                                m_IndentMaterial.IndentMaterialId = IndentMaterials[m].INDENTMATERIALID;
                                m_IndentMaterial.IndentDetailId = IndentMaterials[m].INDENTDETAILID;
                                m_IndentMaterial.IndentMaterialMaterialSlNo = Convert.ToInt16(IndentMaterials[m].SLNO);
                                m_IndentMaterial.ProcessId = IndentMaterials[m].PROCESSID;
                                m_IndentMaterial.ProcessName = IndentMaterials[m].PROCESSNAME;
                                // LEVEL and TYPE must fit a byte.
                                m_IndentMaterial.IndentMaterialLevel = Convert.ToByte(IndentMaterials[m].LEVEL);
                                m_IndentMaterial.IndentMaterialProcessForQty = Convert.ToDouble(IndentMaterials[m].PROCESSFORQTY);
                                m_IndentMaterial.IndentMaterialMaterialSlNo = Convert.ToInt16(IndentMaterials[m].MATERIALSLNO);
                                m_IndentMaterial.ItemId = IndentMaterials[m].ITEMID;
                                m_IndentMaterial.ItemName = IndentMaterials[m].ITEMNAME;
                                m_IndentMaterial.IndentMaterialType = Convert.ToByte(IndentMaterials[m].TYPE);
                                m_IndentMaterial.SKUId = IndentMaterials[m].SKUID;
                                m_IndentMaterial.SKUName = IndentMaterials[m].SKUNAME;
                                m_IndentMaterial.IndentMaterialRequiredQuantity = Convert.ToDouble(IndentMaterials[m].REQUIREDQUANTITY);
                                m_IndentMaterial.IndentMaterialMaterialRequiredPer = Convert.ToDouble(IndentMaterials[m].MATERIALREQUIREDPER);
                                m_IndentMaterial.IndentMaterialTotalQuantity = Convert.ToDouble(IndentMaterials[m].TOTALQUANTITY);
                                m_IndentMaterial.IndentMaterialWastePercentage = Convert.ToDouble(IndentMaterials[m].WASTEPERCENTAGE);
                                m_IndentMaterial.IndentMaterialNetQuantity = Convert.ToDouble(IndentMaterials[m].NETQUANTITY);
                                m_IndentMaterial.UOMId = IndentMaterials[m].UOMID;
                                m_IndentMaterial.UOMName = IndentMaterials[m].UOMNAME;
                                m_IndentMaterial.IndentMaterialRemarks = IndentMaterials[m].REMARKS;
                                m_IndentMaterial.IndentMaterialAdjustQuantity = Convert.ToDouble(IndentMaterials[m].ADJUSTQUANTITY);
                                m_IndentMaterial.IndentMaterialFinalQuantity = Convert.ToDouble(IndentMaterials[m].FINALQUANTITY);
                                // Always 0, because the material query keeps only rows with
                                // TYPEOFDATA = 0.
                                m_IndentMaterial.IndentMaterialTypeOfData = Convert.ToByte(IndentMaterials[m].TYPEOFDATA);
                                m_IndentMaterial.IndentMaterialEnds = Convert.ToDouble(IndentMaterials[m].ENDS);

                                m_IndentMaterialDTOs.Add(m_IndentMaterial);
                            }

                            // The material list is attached even when it is empty.
                            m_IndentDetail.IndentMaterialArray = m_IndentMaterialDTOs;

                            m_IndentDetailDTO.Add(m_IndentDetail);
                        }

                        // Detail lines are attached after all their materials are built.
                        m_IndentDTO.IndentDetailArray = m_IndentDetailDTO;



                        m_IndentDTOs.Add(m_IndentDTO);
                    }

                }
                else
                {
                    // Any Type other than 0 is rejected. The throw is caught below, which rolls
                    // back the session before rethrowing.
                    throw new MethodNotAllowedException("Type not supported..");
                }


                var Json = commonFunctionFrameDAL.SerializeJosn(m_IndentDTOs);

                // The returned reference is taken before the finally block runs, so nulling the
                // local there does not affect what the caller receives.
                return m_IndentDTOs;
            }
            catch (Exception Ex)
            {
                // The null check covers a failure before or inside the session constructor, when
                // there is no session to roll back.
                if (m_GenericLazyLoadingFrameDAL != null)
                {
                    // Rollback runs for failures after Commit too, such as a conversion overflow
                    // during mapping.
                    m_GenericLazyLoadingFrameDAL.Rollback();
                }
                // The caller receives the same exception object after the rollback.
                throw Ex;
            }
            finally
            {
                // These assignments only drop local references and leave the returned list intact.
                commonFunctionFrameDAL = null;
                m_GenericLazyLoadingFrameDAL = null;
                m_IndentDTOs = null;
                Query = null;
            }
        }


        #endregion


        #region ApplyCriteria

        #region ApplyAmendementHead

        /// <summary>
        /// Adds the caller's criteria to the head query. With a null CriteriaDTO the text comes
        /// back unchanged, so every indent that survives the joins is loaded. Otherwise the query,
        /// the alias table and the login go to ApplyCriteria, and its returned text replaces the
        /// query.
        /// </summary>
        public string ApplyAmendementHead(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL m_ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {

                if (CriteriaDTO != null)
                {
                    // Each pair names a criteria field and the column it binds to. The alias a
                    // matches TINDENT A in the head query.
                    string[,] Alias = new string[,] { { "CombineIndentId", "a.CombineIndentId" }, { "IndentId", "a.IndentId" } };
                    Hql = m_ICommonFunctionFrameDAL.ApplyCriteria(Hql, Alias, CriteriaDTO, LoginDTO);
                }


                return Hql;
            }
            catch (Exception Ex)
            {
                // Rethrows so the caller's catch can roll back its session.
                throw Ex;
            }
            finally
            {
                m_ICommonFunctionFrameDAL = null;
            }
        }

        #endregion

        #region ApplyAmendementDetail

        /// <summary>
        /// Works like ApplyAmendementHead but binds fields to the head alias. In the detail query
        /// that alias names TINDENT, while a stands for TINDENTDETAIL. A null CriteriaDTO returns
        /// the query unchanged.
        /// </summary>
        public string ApplyAmendementDetail(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL m_ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {

                if (CriteriaDTO != null)
                {
                    // Same field names as the head mapping, so one CriteriaDTO filters both
                    // queries on the same indent columns.
                    string[,] Alias = new string[,] { { "CombineIndentId", "head.CombineIndentId" }, { "IndentId", "head.IndentId" } };
                    Hql = m_ICommonFunctionFrameDAL.ApplyCriteria(Hql, Alias, CriteriaDTO, LoginDTO);
                }


                return Hql;
            }
            catch (Exception Ex)
            {
                // Rethrows so the caller's catch can roll back its session.
                throw Ex;
            }
            finally
            {
                m_ICommonFunctionFrameDAL = null;
            }
        }


        #endregion

        #endregion

    }
}

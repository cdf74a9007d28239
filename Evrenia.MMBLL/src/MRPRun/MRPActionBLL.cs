/*
 * Turns planned MRP actions into make orders and work orders, then links each action's pegging
 * rows to the document raised for it. SaveMRPAction saves posted actions and raises documents for
 * those at plan status 2, all in one session with a single commit or rollback.
 * ExecuteSelectionWorkBench starts SavePRPOWO in the background. SavePRPOWO loads the chosen
 * actions, splits them by pegged demand, groups them, and raises each document in its own session,
 * collecting numbers and failure lines into the mailed text. Its work orders can pass through
 * ReAssignQuantityBasedOnWip, IndentResourceAssignment and AssignResourceDate, in that order,
 * before saving. Each save is flushed before a text-built UPDATE finds the new document by its
 * number.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AdminDAL.CustomeCode.BizTransactionType;
using Evrenia.AdminDAL.Poco;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.AdminDAL.DTO.Period;
using Evrenia.DevadminDAL.Poco;
using TalraVia.Poco;
using TalraVia.DTO.Indent;
using TalraVia.DTO.Item;
using TalraVia.DTO.ItemOU;
using TalraVia.DTO.Routing;
using TalraVia.DTO.Stock;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.MRPRun;
using Evrenia.MMBLL.MMHead;
using Evrenia.MMBLL.Indent;
using Evrenia.MMBLL.Item;
using TalraVia.CustomCode.MRPRun;
using Evrenia.LogisticsDAL.Poco;
using TalraVia.Poco;
using Newtonsoft.Json;
using System.Linq;
using TalraVia.CustomCode;
using TalraVia.CustomCode.Indent;
using Evrenia.MMBLL.Indent;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.MMBLL.MMHead;
using AsyncFunc;

namespace Evrenia.MMBLL.MRPRun
{
    using MRP = TalraVia.Poco.MRP;
    using NestingPlan = TalraVia.Poco.NestingPlan;
    using BillOfResource = TalraVia.Poco.BillOfResource;

    /// <summary>
    /// CLass defines all the MRP's  Business Logic Methods
    /// </summary>
    public class MRPActionBLL : IMRPActionBLL
    {
        #region [Member Functions]

        #region SaveMRPAction

        /// <summary>
        /// Method to  Save MRPAction
        /// </summary>
        /// <param name="MRPActionDTOs">MRPAction's DTO as Input</param>
        /// <param name="LoginDTO">Login DTO</param>
        ///  <returns>Returns String as Number</returns>
        public string SaveMRPAction(List<MRPActionDTO> MRPActionDTOs, LoginDTO LoginDTO)
        {
            // Declared null before the try so the catch can tell whether the session was ever
            // created. If the constructor throws, there is nothing to roll back.
            IGenericLazyLoadingFrameDAL GenericMRPActionDAL = null;
            // CFF converts each DTO to its persisted form and turns the nesting routing JSON back
            // into work-order DTOs.
            ICommonFunctionFrameDAL CFF = new CommonFunctionFrameDAL();
            // IMMHeadLib forms the make order from the action list and IMMHeadBLL saves it. Both
            // are handed this method's session object.
            IMMHeadBLL IMMHeadBLL = new MMHeadBLL();
            IMMHeadLib IMMHeadLib = new MMHeadLib();
            // Used only for nesting work-order releases, where it saves the work orders through
            // the same session object as the actions.
            IIndentBLL IndentBLL = new IndentBLL();

            try
            {
                // Every save, query, flush and UPDATE below runs through this one object, and the
                // method ends with exactly one Commit or Rollback on it.
                GenericMRPActionDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // All new ids are taken from one range sized to the whole list. Item i takes
                // StartNumber + i, so a list that mixes new and existing actions leaves gaps in
                // the numbers.
                Int32 COUNT = MRPActionDTOs.Count;
                // An empty list stops the method with a validation error before any action is
                // saved. The catch still rolls back the session opened above.
                if (COUNT == 0)
                    throw new ValidationFaliedException(ExceptionMessages.UNIB0105);

                // Each raised document number is appended after a single space. A result with
                // documents therefore starts with a space, and a call that raises nothing returns
                // an empty string.
                String ReturnString = "";
                // j starts at 0 and is set to 1 inside the first make release. It is never reset,
                // so it acts as a once-per-call flag for the make-order branch.
                Int64 j = 0;
                // Index access is used because the DTO at position i is changed in place, and the
                // same list is later handed whole to FormMMHead.
                for (int i = 0; i < MRPActionDTOs.Count; i++)
                {
                    
                    // An id of 0 marks a new action. Any other id is kept as posted and goes
                    // through the same SaveOrUpdateGeneric call.
                    if (MRPActionDTOs[i].MRPActionId == 0)
                    {
                        // A number range is requested for each new action, each sized to the full
                        // count. Only the offset for that position is used.
                        AutoNumberDTO AutoNumberDTO = GenericMRPActionDAL.GetNumber(COUNT, "MRPACTION", LoginDTO);
                        // For a list of three where only the second action is new and the range
                        // starts at 500, that action gets 500 + 1 = 501.
                        MRPActionDTOs[i].MRPActionId = AutoNumberDTO.StartNumber + i;
                    }

                    // Conversion happens after the id is set, so the persisted object carries it.
                    // PlanStatus, ReleaseType and Id are read from this object below, not from the
                    // DTO.
                    MRPAction MRPAction = CFF.GenericConversionDToToPoco<MRPAction>(MRPActionDTOs[i]);

                    // The action is saved before any document is raised from it. The later UPDATE
                    // on TPEGGING matches on this action's id.
                    GenericMRPActionDAL.SaveOrUpdateGeneric(MRPAction, LoginDTO, null);

                    // Only actions saved with plan status 2 raise documents. Make releases raise
                    // one make order for the whole list, and only on the first make action,
                    // because j guards it.
                    if (MRPAction.PlanStatus == 2)
                    {
                        // Only the make-internal, make-external and make-subcontract release types
                        // reach the make-order branch. A nesting work-order release goes to the
                        // else branch, and any other release type raises nothing.
                        if (MRPAction.ReleaseType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.ReleaseTypeMMEnum.MakeInternal) || MRPAction.ReleaseType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.ReleaseTypeMMEnum.MakeExternal) || MRPAction.ReleaseType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.ReleaseTypeMMEnum.MakeSubcontract))
                        {
                            // When j is already 1 the whole block is skipped. A second make action
                            // in the same list is therefore saved but raises no further make order
                            // and adds nothing to the result.
                            if (j == 0)
                            {
                                if (MRPAction.ReleaseType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.ReleaseTypeMMEnum.MakeInternal) || MRPAction.ReleaseType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.ReleaseTypeMMEnum.MakeExternal) || MRPAction.ReleaseType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.ReleaseTypeMMEnum.MakeSubcontract))
                                {
                                    // A release type id of -1 is replaced by the first transaction
                                    // type of the make-order class for the working OU and period.
                                    // If none exists, the save fails.
                                    if (MRPAction.ReleaseBizTransactionType.Id == -1)
                                    {
                                        // Subclasses of the make-order transaction class are read
                                        // in this session. Only the first one found is used in the
                                        // type lookup below.
                                        var BizTransactionSubClass = GenericMRPActionDAL.GetCondition<BIZTransactionSubClass>("BIZTransactionClass.Id", Convert.ToInt32(FrameworkEnumDTO.AdminEnums.BIZTransactionClassAdminEnum.MakeOrder), OperationType.Equal, LoginDTO);
                                        if (BizTransactionSubClass.Count == 0)
                                            throw new MethodNotAllowedException(ExceptionMessages.UNIB0106);

                                        // The type lookup goes through a separate DAL object that
                                        // takes a criteria tree instead of a field name.
                                        IBizTransactionTypeDAL BizTransactionTypeDAL = new BizTransactionTypeDAL();
                                        List<AttributesCriteriaDTO> AttributesCriteriaDTOList = new List<AttributesCriteriaDTO>();
                                        List<SectionCriteriaDTO> SectionCriteriaDTOList = new List<SectionCriteriaDTO>();
                                        CriteriaDTO CriteriaDTO = new CriteriaDTO();
                                        AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();

                                        List<SKUDTO> SKUDTO = new List<SKUDTO>();

                                        // Three filters joined with AND narrow the types: the
                                        // subclass found above, the working OU and the working
                                        // period from LoginDTO.
                                        AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                        AttributesCriteriaDTO.FieldName = "BIZTransactionSubClassId";
                                        AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                                        AttributesCriteriaDTO.FieldValue = BizTransactionSubClass[0].Id;
                                        AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                        AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);

                                        AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                        AttributesCriteriaDTO.FieldName = "OUId";
                                        AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                                        AttributesCriteriaDTO.FieldValue = LoginDTO.WorkOUId;
                                        AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                        AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);

                                        AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                        AttributesCriteriaDTO.FieldName = "PeriodId";
                                        AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                                        AttributesCriteriaDTO.FieldValue = LoginDTO.WorkPeriodId;
                                        AttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                                        AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);


                                        // The three filters sit in one AND section, and the
                                        // CriteriaDTO holds the list of sections.
                                        SectionCriteriaDTO SectionCriteriaDTO = new SectionCriteriaDTO();
                                        SectionCriteriaDTO.AttributesCriteriaList = AttributesCriteriaDTOList;
                                        SectionCriteriaDTO.OperationType = CriteriaDTO.SectionOperationType.AND;
                                        SectionCriteriaDTOList.Add(SectionCriteriaDTO);
                                        CriteriaDTO.SectionCriteriaList = SectionCriteriaDTOList;

                                        var BIZTransactionTypes = BizTransactionTypeDAL.GetBizTransactionTypeBasedOnCriteria(CriteriaDTO, LoginDTO);
                                        // A missing subclass and a missing transaction type fail
                                        // with different message codes, UNIB0106 and UNIB0107.
                                        if (BIZTransactionTypes.Count == 0)
                                            throw new MethodNotAllowedException(ExceptionMessages.UNIB0107);

                                        // The resolved id is written to the DTO at position i,
                                        // which FormMMHead reads below. The object already saved
                                        // above is not changed by this line.
                                        MRPActionDTOs[i].ReleaseBizTransactionTypeId = BIZTransactionTypes[0].Id;
                                    }
                                    // The flag is set inside the inner block, so it flips once the
                                    // first make action has been handled, whether or not its type
                                    // id needed resolving.
                                    j = 1;
                                }

                                // The make order is formed from the whole input list, not just
                                // this action, and shares this method's session. It is therefore
                                // committed or rolled back together with the actions.
                                MMHeadDTO MMHeadDTO = IMMHeadLib.FormMMHead(MRPActionDTOs, LoginDTO, GenericMRPActionDAL);
                                // Save returns the new make order's number as text. That number is
                                // appended to the result and is also used to find the saved row in
                                // the UPDATE below.
                                var result = IMMHeadBLL.Save(MMHeadDTO, LoginDTO, GenericMRPActionDAL);

                                ReturnString = ReturnString + " " + result;

                                // The flush makes the new make order visible before the pegging
                                // rows are linked to it by document number.
                                GenericMRPActionDAL.SessionFlush();
                                // The UPDATE sets a fixed value in GENERATEDOBJECTHEADERTYPEID and
                                // the TMMHEAD DOCUMENTID in GENERATEDOBJECTHEADERID. If no TMMHEAD
                                // row matches, the derived table is empty and no pegging row
                                // changes.
                                String Query = @" UPDATE TPEGGING
SET    GENERATEDOBJECTHEADERTYPEID = -1899997952,
       GENERATEDOBJECTHEADERID = VV.DOCUMENTID
FROM  (SELECT DOCUMENTID
       FROM   TMMHEAD
       WHERE  1 = 1
              AND BIZTRANSACTIONTYPEID = :biztransactiontypeid
              AND OUID = :ouid
             AND PERIODID = :periodid
             AND DOCUMENTNUMBER = ':documentnumber')VV
WHERE  TPEGGING.MRPACTIONID = :mrpactionid 
";
                                // String Replace swaps every occurrence of each placeholder. No
                                // placeholder name is the start of another, so the order of these
                                // calls does not change the text.
                                Query = Query.Replace(":mrpactionid", MRPAction.Id.ToString());
                                // The transaction type comes from the formed make order, not from
                                // the action, so it matches the row that Save just wrote.
                                Query = Query.Replace(":biztransactiontypeid", MMHeadDTO.BizTransactionTypeId.ToString());
                                Query = Query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                Query = Query.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                                // The placeholder already sits between quotes in the text, so only
                                // single quotes inside the number need doubling.
                                Query = Query.Replace(":documentnumber", result.Replace("'", "''"));
                                // The UPDATE runs through the same session object, so it is
                                // committed or rolled back with the make order and the actions.
                                GenericMRPActionDAL.ExceuteQuery(Query, LoginDTO, null);
                            }
                        }
                        else if(MRPAction.ReleaseType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.ReleaseTypeMMEnum.NestingWorkOrder))
                        {
                            // A nesting work-order release builds its work orders from the BOM of
                            // the plan item for the planned quantity.
                            IItemBLL IItemBLL = new ItemBLL();
                            // A single request line is built for the plan item and SKU at the
                            // planned quantity, with From set to BOM.
                            var ListItemDTOs = new List<ListItemDTO>();
                            var Tempitem = new ListItemDTO();
                            Tempitem.ItemId = MRPAction.PlanItem.Id;
                            Tempitem.SKUId = MRPAction.PlanSKU.Id;
                            Tempitem.Quantity = MRPAction.PlannedQuantity;
                            Tempitem.From = Convert.ToInt16(FrameworkEnumDTO.FrameworkEnum.BomOrRouting.BOM);
                            ListItemDTOs.Add(Tempitem);

                            // The routing call returns JSON text, which is read back into a list
                            // of work-order DTOs below.
                            var Result = IItemBLL.GetNestingItemRouting(ListItemDTOs, LoginDTO);

                            // If the JSON holds an empty list, the date loop and the pegging
                            // UPDATE are skipped, but the WIP step and SaveWorkOrder are still
                            // called with the empty list.
                            List<IndentDTO> IndentDTOs = CFF.JsonDeserializerString<List<IndentDTO>>(Result);
                            if (IndentDTOs.Count > 0)
                            {
                                // i1 walks the work orders while i still points at the posted
                                // action. That action's planned order date and reference number
                                // are copied onto each work order.
                                for (var i1 = 0; i1 < IndentDTOs.Count; i1++)
                                {
                                    // Each date is formatted as yyyy/MM/dd and parsed back, which
                                    // keeps the day and drops the time of day.
                                    String GenerateDate = IndentDTOs[i1].IndentIndentDate.ToString("yyyy/MM/dd");
                                    DateTime UTCFiscalDate = Convert.ToDateTime(GenerateDate);

                                    String ReceivedDate = IndentDTOs[i1].IndentReferenceDate.ToString("yyyy/MM/dd");
                                    DateTime UTCReceivedDate = Convert.ToDateTime(ReceivedDate);

                                    String GenerateFirstDate = IndentDTOs[i1].IndentExpectedFirstDeliveryDate.ToString("yyyy/MM/dd");
                                    DateTime UTCFISTDate = Convert.ToDateTime(GenerateFirstDate);

                                    String GenerateFiDate = IndentDTOs[i1].IndentExpectedCompletionDate.ToString("yyyy/MM/dd");
                                    DateTime UTCFIDate = Convert.ToDateTime(GenerateFiDate);

                                    String ReceiverDate = IndentDTOs[i1].IndentReceivedOn.ToString("yyyy/MM/dd");
                                    DateTime UTCReceiverDate = Convert.ToDateTime(ReceiverDate);

                                    // Reading IndentDetailArray[0] needs at least one detail on
                                    // every work order. An order without one throws, and the outer
                                    // catch rolls back the whole save.
                                    String GenerateD = IndentDTOs[i1].IndentDetailArray[0].IndentDetailReleaseDate.ToString("yyyy/MM/dd");
                                    DateTime UTCD = Convert.ToDateTime(GenerateD);

                                    // All header dates and the first detail's release date are set
                                    // to the planned order date, with the time removed by
                                    // formatting it as a day.
                                    IndentDTOs[i1].IndentIndentDate = Convert.ToDateTime(MRPActionDTOs[i].MRPActionPlannedOrderDate.ToString("dd-MMM-yyyy"));
                                    // Convert.ToDateTime parses the dd-MMM-yyyy text under the
                                    // current culture, which must read back the month abbreviation
                                    // that ToString wrote.
                                    IndentDTOs[i1].IndentReferenceDate = Convert.ToDateTime(MRPActionDTOs[i].MRPActionPlannedOrderDate.ToString("dd-MMM-yyyy"));
                                    IndentDTOs[i1].IndentExpectedFirstDeliveryDate = Convert.ToDateTime(MRPActionDTOs[i].MRPActionPlannedOrderDate.ToString("dd-MMM-yyyy"));
                                    IndentDTOs[i1].IndentExpectedCompletionDate = Convert.ToDateTime(MRPActionDTOs[i].MRPActionPlannedOrderDate.ToString("dd-MMM-yyyy"));
                                    IndentDTOs[i1].IndentReceivedOn = Convert.ToDateTime(MRPActionDTOs[i].MRPActionPlannedOrderDate.ToString("dd-MMM-yyyy"));
                                    IndentDTOs[i1].IndentDetailArray[0].IndentDetailReleaseDate = Convert.ToDateTime(MRPActionDTOs[i].MRPActionPlannedOrderDate.ToString("dd-MMM-yyyy"));
                                    // Every work order raised here gets IndentStatus 1, whatever
                                    // the routing call returned.
                                    IndentDTOs[i1].IndentStatus = 1;
                                    // The reference number comes from the posted DTO, since the
                                    // persisted object is not read for it.
                                    IndentDTOs[i1].IndentReferenceNumber = MRPActionDTOs[i].ReferenceNumber;
                                    // MrpActionDate is kept as text in dd-MMM-yyyy form rather
                                    // than as a DateTime.
                                    IndentDTOs[i1].MrpActionDate = MRPActionDTOs[i].MRPActionPlannedOrderDate.ToString("dd-MMM-yyyy");
                                }
                            }

                            // WIP is subtracted before saving, and the WIP lookup runs in its own
                            // session.
                            IndentDTOs = ReAssignQuantityBasedOnWip(IndentDTOs, LoginDTO);
                            // The fourth argument is false here, while SavePRPOWO passes true. The
                            // split below reads the returned text as space-separated words.
                            var result = IndentBLL.SaveWorkOrder(IndentDTOs, LoginDTO, GenericMRPActionDAL, false);

                            // The whole result text is appended, so several work-order numbers can
                            // appear for one action.
                            ReturnString = ReturnString + " " + result;

                            // The first non-empty word of the save result is taken as the
                            // work-order number to link.
                            String[] MRPRelease = result.Split(' ');
                            // For the text ' 1001 1002', the split gives an empty word, 1001 and
                            // 1002, so MRPID becomes 1001. If the text has no non-empty word,
                            // MRPID stays empty.
                            String MRPID = "";
                            for (int MRPIndex = 0; MRPIndex < MRPRelease.Length; MRPIndex++)
                            {
                                if (Convert.ToString(MRPRelease[MRPIndex]) != "")
                                {
                                    MRPID = Convert.ToString(MRPRelease[MRPIndex]);
                                    break;
                                }
                            }

                            // Pegging is linked only when at least one work order was formed. When
                            // several were formed, only the first number and the first order's
                            // transaction type are used.
                            if (IndentDTOs.Count > 0)
                            {
                                // The flush writes the saved work orders so the UPDATE can find
                                // them in TINDENT by number.
                                GenericMRPActionDAL.SessionFlush();
                                // This has the same shape as the make-order UPDATE, but it reads
                                // INDENTID from TINDENT and sets a different fixed header type
                                // value.
                                String Query1 = @" UPDATE TPEGGING
SET    GENERATEDOBJECTHEADERTYPEID = -1899997569,
       GENERATEDOBJECTHEADERID = VV.INDENTID
FROM  (SELECT INDENTID
       FROM   TINDENT
       WHERE  1 = 1
              AND BIZTRANSACTIONTYPEID = :biztransactiontypeid
              AND OUID = :ouid
             AND PERIODID = :periodid
             AND INDENTNUMBER = ':indentnumber')VV
WHERE  TPEGGING.MRPACTIONID = :mrpactionid 
";
                                Query1 = Query1.Replace(":mrpactionid", MRPAction.Id.ToString());
                                Query1 = Query1.Replace(":biztransactiontypeid", IndentDTOs[0].BizTransactionTypeId.ToString());
                                Query1 = Query1.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                Query1 = Query1.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                                // Spaces are removed and single quotes doubled because the number
                                // is placed inside a quoted literal.
                                Query1 = Query1.Replace(":indentnumber", MRPID.Replace(" ", "").Replace("'", "''"));
                                GenericMRPActionDAL.ExceuteQuery(Query1, LoginDTO, null);
                            }
                        }
                    }
                }

                // The actions, make orders and work orders in this method are committed together.
                // Any failure rolls all of them back.
                GenericMRPActionDAL.Commit();
                // This is reached only after the commit, so the returned numbers belong to
                // documents that were saved.
                return ReturnString;
            }
            catch (System.Exception SystemException)
            {
                // The null check covers a failure in the DAL constructor. Any later failure rolls
                // back actions, make orders, work orders and pegging updates together.
                if (GenericMRPActionDAL != null)
                    GenericMRPActionDAL.Rollback();
                // The same exception object is rethrown after the rollback.
                throw SystemException;
            }
            finally
            {
                // The finally only drops local references. The session's work has already ended
                // with the Commit or Rollback above.
                GenericMRPActionDAL = null;
                CFF = null;
                IMMHeadBLL = null;
                IMMHeadLib = null;
                IndentBLL = null;
            }
        }

        #endregion

        #region GetMRPActionDetails
        /// <summary>
        /// Method to Get MRPActionDetails
        /// </summary>
        /// <param name="FirstNumber">First Number</param>
        /// <param name="MaxResult">Max Result</param>
        /// <param name="LoginDTO">Login DTO</param>
        /// <param name="CriteriaDTO">Criteria DTO</param>
        /// <param name="Count">Count</param>
        /// <returns>Returns List of MRPActionDetailReportDTOs in Json Format</returns>
        public string GetMRPActionDetails(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            // This method calls no Commit or Rollback. The DAL call below is its only data access.
            IMRPActionDAL IMRPActionDAL = new MRPActionDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                String Result = "";
                // One DAL call serves both modes. It returns either a page selected by FirstNumber
                // and MaxResult, serialized as JSON, or a single count returned as plain text.
                if (!Count)
                {
                    List<MRPActionDetailReportDTO> MRPActionDetailReportDTOs = IMRPActionDAL.GetMRPActionDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = ICommonFunctionFrameDAL.SerializeJson<List<MRPActionDetailReportDTO>>(MRPActionDetailReportDTOs);
                }
                else
                {
                    // Count mode needs at least one row back. An empty list throws on the index,
                    // and the exception reaches the caller.
                    var MRPActionDetailReportDTOs = IMRPActionDAL.GetMRPActionDetails(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // In count mode, the total comes from NumberOfRecords on the first row.
                    Result = MRPActionDetailReportDTOs[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (System.Exception SystemException)
            {
                // Errors are passed on unchanged, since nothing here needs rolling back.
                throw SystemException;
            }
            finally
            {
                IMRPActionDAL = null;
                ICommonFunctionFrameDAL = null;
            }
        }

        #endregion
        #region GetMRPRUNWITHAction
        /// <summary>
        /// Method to Get MRPRUNWITHAction
        /// </summary>
        /// <param name="FirstNumber">First Number</param>
        /// <param name="MaxResult">Max Result</param>
        /// <param name="LoginDTO">Login DTO</param>
        /// <param name="CriteriaDTO">Criteria DTO</param>
        /// <param name="Count">Count</param>
        /// <returns>Returns List of MRPRUNWITHAction in Json Format</returns>
        public string GetMRPRUNWITHAction(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, Boolean Count = false)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IMRPActionDAL IMRPActionDAL = new MRPActionDAL();
            try
            {

                String Result = "";
                // This follows the same two-mode pattern as GetMRPActionDetails, but through
                // GETMRPRunWithActionNew and the run-with-action report rows.
                if (!Count)
                {
                    List<MRPRunWithActionReportDTO> MRPRunWithActionReportDTOs = IMRPActionDAL.GETMRPRunWithActionNew(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = ICommonFunctionFrameDAL.SerializeJson<List<MRPRunWithActionReportDTO>>(MRPRunWithActionReportDTOs);

                }
                else
                {
                    // As in the detail report, an empty list in count mode throws on the index.
                    var MRPActionDetailReportDTOs = IMRPActionDAL.GETMRPRunWithActionNew(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // In count mode, the total comes from NumberOfRecords on the first row.
                    Result = MRPActionDetailReportDTOs[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (System.Exception SystemException)
            {
                throw SystemException;
            }
            finally
            {
                ICommonFunctionFrameDAL = null;
                IMRPActionDAL = null;
            }
        }

        #endregion

        #region ExcecuteAlocation

        /// <summary>
        /// Method to Excecute Alocation
        /// </summary>
        /// <param name="MrpId">MrpId</param>
        /// <param name="LoginDTO">Login DTO</param>
        /// <returns>Returns true or Failure</returns>
        public bool ExecuteSelectionWorkBench(Int32 Type, Int32 MrpId, Int32 PlanType, Int32 IsAlloctionBasedRelease, List<MRPActionDTO> MRPActionDTOs, LoginDTO LoginDTO)
        {
            // The log entry object is created here and dropped in the finally. It only records the
            // start of the background call.
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // Type 3 means: expand the selection with child actions, then carry on as a type 2
                // (explicit list) release.
                if(Type==3)
                {
                    // The child expansion runs on this thread with its own session. A failure
                    // there reaches the caller as an exception before any background work starts.
                    MRPActionDTOs = AddChildItemsForRelease(MRPActionDTOs, LoginDTO);
                    // With Type 2, SavePRPOWO looks up each posted id instead of selecting by plan
                    // status, so the added child actions are released too.
                    Type = 2;
                }

                // This is set on the shared LoginDTO, which is handed to the background run below.
                // The background work therefore runs with validation switched on.
                LoginDTO.IsValidationRequired = 1;

                // AsyncFunc takes a single argument, so all inputs are packed into one DTO. The
                // action list and LoginDTO are stored as references.
                MRPExecuteWorkBenchDTO MRPExecuteWorkBenchDTO = new MRPExecuteWorkBenchDTO();
                MRPExecuteWorkBenchDTO.Type = Type;
                MRPExecuteWorkBenchDTO.MrpId = MrpId;
                MRPExecuteWorkBenchDTO.PlanType = PlanType;
                MRPExecuteWorkBenchDTO.MRPActionDTOs = MRPActionDTOs;
                MRPExecuteWorkBenchDTO.LoginDTO = LoginDTO;
                MRPExecuteWorkBenchDTO.IsAlloctionBasedRelease = IsAlloctionBasedRelease;

                // The release runs in the background. True only means it was started. The outcome
                // is sent by mail from AsynchExecuteSelectionWorkBench and logged by
                // getresultImportExport_Completed.
                AsyncFunc<MRPExecuteWorkBenchDTO, bool> ImportProenquirycallback = new AsyncFunc<MRPExecuteWorkBenchDTO, bool>(AsynchExecuteSelectionWorkBench);
                // The completion handler is attached before the call is started.
                ImportProenquirycallback.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultImportExport_Completed);
                LoggingDTO.Write("Calling ExcecuteWorkBench Event Asynchronously", FrameworkEnumDTO.LogLevel.Informational);
                // The two log lines around this call mark only the start of the background call,
                // not its end.
                ImportProenquirycallback.InvokeAsync(MRPExecuteWorkBenchDTO);
                LoggingDTO.Write("Called ExcecuteWorkBench Event Asynchronously", FrameworkEnumDTO.LogLevel.Informational);
                return true;
            }
            catch (System.Exception SystemException)
            {
                // Only errors raised before the background call starts, such as in the child
                // expansion, reach the caller here.
                throw SystemException;
            }
            finally
            {
                LoggingDTO = null;
            }
        }

        /// <summary>
        /// Returns the posted actions, each followed by the actions of the same MRP run whose plan
        /// items appear in its exploded BOM, so a type 3 release includes those actions as well.
        /// </summary>
        private List<MRPActionDTO> AddChildItemsForRelease(List<MRPActionDTO> MRPActionDTOs, LoginDTO LoginDTO)
        {
            // The result list is in output order: a parent, then its matches, then the next
            // parent.
            List<MRPActionDTO> DistinctMRPActionDTOs = new List<MRPActionDTO>();
            IGenericLazyLoadingFrameDAL GenericMRPActionDAL = null;
            string Query = "";

            try
            {
                // A separate session is opened just for the BOM queries and committed before the
                // list is returned.
                GenericMRPActionDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Duplicate action ids are removed first, so each action is expanded only once.
                // The child rows added below may still repeat ids.
                MRPActionDTOs = MRPActionDTOs.GroupBy(party => party.MRPActionId).Select(g => g.First()).ToList();

                // The loop runs over the deduplicated list, which has replaced the parameter.
                for (var i = 0; i < MRPActionDTOs.Count; i++)
                {
                    // The parent is added before its matches, so it keeps its place even if it has
                    // none.
                    DistinctMRPActionDTOs.Add(MRPActionDTOs[i]);
                    // Finds actions in the same MRP run whose plan item is a component in the
                    // exploded BOM of this action's item. Only BOMs valid today are used, and
                    // FNBOMOWO is passed a far-future date and the working OU.
                    Query = @"SELECT
        D.MRPACTIONID as MRPActionId --, D.*
        FROM
        TMRPACTION A, MBOM B
        CROSS APPLY(SELECT* FROM FNBOMOWO(B.BOMID,'31-DEC-9999',:ouid))C ,
        TMRPACTION D
        WHERE A.MRPACTIONID=:mrpactionid
        AND A.PLANITEMID= B.PRODUCTIONITEMID
        AND B.FROMDATE<=GETDATE()
        AND  B.TODATE>=GETDATE()
        AND C.ITEMID= D.PLANITEMID
        and a.MRPRUNID=d.MRPRUNID";
                    // The action id and working OU are written into the text. The BOM dates are
                    // compared with the database's current date inside the query.
                    Query = Query.Replace(":mrpactionid", MRPActionDTOs[i].MRPActionId.ToString());
                    Query = Query.Replace(":ouid", LoginDTO.WorkOUId.ToString());

                    // Only MRPActionId is aliased in the query, so only the id is filled from it.
                    // SavePRPOWO reloads every action by id, which is all it needs.
                    var MRPActionTempDTOs = GenericMRPActionDAL.ExceuteSelectQuery<MRPActionDTO>(Query, LoginDTO);

                    // Matches are appended as they come, so an action that matches several parents
                    // appears once for each. SavePRPOWO's GroupBy later keeps one copy per id.
                    for (var j = 0; j < MRPActionTempDTOs.Count; j++)
                    {
                        DistinctMRPActionDTOs.Add(MRPActionTempDTOs[j]);
                    }
                }

                // Nothing was written through this session, since it ran only SELECT queries.
                GenericMRPActionDAL.Commit();
                return DistinctMRPActionDTOs;
            }
             catch (System.Exception SystemException)
            {
                if (GenericMRPActionDAL != null)
                    GenericMRPActionDAL.Rollback();
                throw SystemException;
            }
            finally
            {
                // The return value was taken before the finally runs, so setting the local to null
                // does not empty the list the caller receives.
                DistinctMRPActionDTOs = null;
                GenericMRPActionDAL = null;
                Query = "";
             }
        }

        /// <summary>
        /// This runs on the background thread. Success and failure are both reported by mail.
        /// Failure is then rethrown so the completion handler sees e.Error.
        /// </summary>
        bool AsynchExecuteSelectionWorkBench(MRPExecuteWorkBenchDTO MRPExecuteWorkBenchDTO)
        {
            // Runs in the background call with the LoginDTO packed by ExecuteSelectionWorkBench,
            // which already has IsValidationRequired set to 1.
            ICommonFunctionFrameDAL CFF = new CommonFunctionFrameDAL();
            try
            {
                // SavePRPOWO records a failed party, allocation or action as a line in Result
                // instead of throwing. Only failures outside those loops reach the catch.
                var Result = SavePRPOWO(MRPExecuteWorkBenchDTO.Type, MRPExecuteWorkBenchDTO.MrpId, MRPExecuteWorkBenchDTO.PlanType, MRPExecuteWorkBenchDTO.IsAlloctionBasedRelease, MRPExecuteWorkBenchDTO.MRPActionDTOs, MRPExecuteWorkBenchDTO.LoginDTO);

                // Result holds the document numbers and the "Not done for" lines collected by
                // SavePRPOWO.
                CFF.GenerateMail(MRPExecuteWorkBenchDTO.LoginDTO, "Execute workbench done at " + CFF.AddDataBaseOffSetActualDate(DateTime.UtcNow, MRPExecuteWorkBenchDTO.LoginDTO).ToString(), Convert.ToInt64(FrameworkEnumDTO.FU7DEnum.Download_Completed), null, "Number are " + Result, "", "");
                // The completion handler reads true as a finished run.
                return true;
            }
            catch (System.Exception SystemException)
            {
                // Both mails use the same FU7D code. The failure mail passes the exception and
                // empty text in place of the numbers.
                CFF.GenerateMail(MRPExecuteWorkBenchDTO.LoginDTO, "Failed to Execute workbench at " + CFF.AddDataBaseOffSetActualDate(DateTime.UtcNow, MRPExecuteWorkBenchDTO.LoginDTO).ToString(), Convert.ToInt64(FrameworkEnumDTO.FU7DEnum.Download_Completed), SystemException, "", "", "");
                // Rethrowing after the mail makes the completion handler log the message as an
                // error.
                throw SystemException;
            }
            finally
            {
                CFF = null;
            }
        }

        /// <summary>
        /// Method to Excecute SavePRPOWO
        /// </summary>
        /// <param name="MrpId">MrpId</param>
        /// <param name="LoginDTO">Login DTO</param>
        /// <returns>Returns true or Failure</returns>
        public String SavePRPOWO(Int32 Type, Int32 MrpId, Int32 PlanType, Int32 IsAllocationBasedRelease, List<MRPActionDTO> PostMRPActionDTOs, LoginDTO LoginDTO)
        {
            // Three session variables are used: this one for the reads and the final commit,
            // GenericIndentDAL for each work order, and GenericParty for each make order.
            IGenericLazyLoadingFrameDAL GenericMRPActionDAL = null;
            IGenericLazyLoadingFrameDAL GenericIndentDAL = null;
            IMMHeadLib IMMHeadLib = new MMHeadLib();
            ICommonFunctionFrameDAL CFF = new CommonFunctionFrameDAL();
            // GenericParty is reassigned for every make-order group. The catch rolls back
            // whichever party session was assigned last.
            IGenericLazyLoadingFrameDAL GenericParty = null;
            IMMHeadBLL IMMHeadBLL = new MMHeadBLL();
            IIndentBLL IIndentBLL = new IndentBLL();

            // IsAutoRelease defaults to 1 until the MRP row is read. If reading fails, the method
            // stops before the value is used.
            Int32 IsAutoRelease = 1;
            try
            {
                // The MRP's auto-release flag is read in its own short session, which is committed
                // before the main session is opened.
                GenericMRPActionDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                MRP MRP = GenericMRPActionDAL.Get<MRP>(MrpId, LoginDTO);
                // An IsAutoRelease of 0 later marks each work order's first detail as not
                // released.
                IsAutoRelease = MRP.IsAutoRelease;
                GenericMRPActionDAL.Commit();

                // A new object replaces the committed one. From here on it carries the reads for
                // the rest of the method and is committed at the end.
                GenericMRPActionDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                IList<MRPAction> MRPActions = null;
                // This list starts empty and is refilled for each action only when
                // IsAllocationBasedRelease is 0.
                List<MrpRunwithPeggingDTO> MrpRunwithPeggingDTOs = new List<MrpRunwithPeggingDTO>();

                // Type 0 picks the actions of the MRP with plan status 0. Type 1 picks status 1.
                // Any other type uses the posted list, deduplicated by action id.
                if (Type == 0)
                {
                    // This HQL query runs over the MRPAction entity. It goes from MRPRun to MRP by
                    // id, keeps run types in the plan-type list, and takes actions at plan status
                    // 0.
                    String Query = @"Select 
   mrpaction as MRPAction
 from 
   MRPAction mrpaction
 where 1=1 and  mrpaction.MRPRun.MRP.Id=:mrpid and  mrpaction.MRPRun.Type in(:plantype) and mrpaction.PlanStatus=0  
";
                    // The id goes into the text by Replace. The plan-type placeholder is then
                    // filled with comma-separated enum values, giving four values for make plans
                    // or two for order plans.
                    Query = Query.Replace(":mrpid", MrpId.ToString());
                    // PlanType 1 selects the make plan types (shop floor, engineering, tools and
                    // packing unit). Any other value selects the order plan types (daily
                    // consumption and work packages).
                    if(PlanType==1)
                        Query = Query.Replace(":plantype", Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.ShopFloor)+ "," + Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.Engineering)+ "," + Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.Tools) + "," + Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.PackingUnit));
                    else
                        Query = Query.Replace(":plantype", Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.DailyConsumption)+ "," + Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.WorkPackages));
                    // The query returns entities, so the related objects read in the copy loop
                    // below come from these results.
                    MRPActions = GenericMRPActionDAL.GetDistinctFieldsFromEachTableFutureLoadQuery<MRPAction>(Query, LoginDTO);
                }
                else if(Type == 1)
                {
                    // This is the same as the type 0 query except that it selects plan status 1.
                    String Query = @"Select 
   mrpaction as MRPAction
 from 
   MRPAction mrpaction
 where 1=1 and  mrpaction.MRPRun.MRP.Id=:mrpid and  mrpaction.MRPRun.Type in(:plantype) and mrpaction.PlanStatus=1  
";
                    Query = Query.Replace(":mrpid", MrpId.ToString());
                    if (PlanType == 1)
                        Query = Query.Replace(":plantype", Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.ShopFloor) + "," + Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.Engineering) + "," + Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.Tools) + "," + Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.PackingUnit));
                    else
                        Query = Query.Replace(":plantype", Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.DailyConsumption) + "," + Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.WorkPackages));
                    MRPActions = GenericMRPActionDAL.GetDistinctFieldsFromEachTableFutureLoadQuery<MRPAction>(Query, LoginDTO);
                }
                    else
                {
                    // Any other type, including 2 and a type 3 already turned into 2, looks up the
                    // posted ids one by one.
                    MRPActions = new List<MRPAction>();
                    PostMRPActionDTOs = PostMRPActionDTOs.GroupBy(party => party.MRPActionId).Select(g => g.First()).ToList();
                    for (var i = 0; i < PostMRPActionDTOs.Count; i++)
                    {
                        // The lookup is by Id through GetCondition and returns a list, which is
                        // then checked for exactly one row.
                        var TempMRPActions = GenericMRPActionDAL.GetCondition<MRPAction>("Id", PostMRPActionDTOs[i].MRPActionId, OperationType.Equal, LoginDTO);
                        // A posted id that does not match exactly one action is skipped without an
                        // error.
                        if (TempMRPActions.Count == 1)
                            MRPActions.Add(TempMRPActions[0]);
                    }
                }
                    
                // COUNT holds the number of actions fetched, before any pegging split or status
                // filter.
                Int32 COUNT = MRPActions.Count;
                // An empty selection, for example when every posted id is unknown, stops the whole
                // release with a validation error.
                if (COUNT == 0)
                    throw new ValidationFaliedException(ExceptionMessages.UNIB0105);

                String ReturnString = "";
                // Built from the entities below. One action can turn into several DTOs when it has
                // pegging rows.
                var MRPActionDTOs = new List<MRPActionDTO>();

                for (int j = 0; j < MRPActions.Count; j++)
                {
                    // Every field is copied from the entity, with related objects read through
                    // their Id or Name properties.
                    var TempMRPActionDTO = new MRPActionDTO();
                     
                    TempMRPActionDTO.MRPActionId = MRPActions[j].Id;
                    TempMRPActionDTO.MRPRunId = MRPActions[j].MRPRun.Id;
                    TempMRPActionDTO.MRPActionSlNo = MRPActions[j].SlNo;
                    TempMRPActionDTO.PlanItemId = MRPActions[j].PlanItem.Id;
                    TempMRPActionDTO.PlanItemName = MRPActions[j].PlanItem.Name;
                    TempMRPActionDTO.DefaultBOMId = MRPActions[j].PlanItem.DefaultBOM.Id;
                    TempMRPActionDTO.PlanSKUId = MRPActions[j].PlanSKU.Id;
                    TempMRPActionDTO.MRPActionPlanType = MRPActions[j].PlanType;
                    TempMRPActionDTO.MRPActionObjectId = MRPActions[j].ObjectId;
                    TempMRPActionDTO.MRPActionPlannedStartDate = MRPActions[j].PlannedStartDate;
                    // Both planned dates are copied. The work-order steps below use the order date
                    // for header dates and the start date for resource scheduling.
                    TempMRPActionDTO.MRPActionPlannedOrderDate = MRPActions[j].PlannedOrderDate;
                    TempMRPActionDTO.MRPActionPlannedDueDate = MRPActions[j].PlannedDueDate;
                    TempMRPActionDTO.MRPActionPlannedQuantity = MRPActions[j].PlannedQuantity;
                    TempMRPActionDTO.MRPActionCompressionDays = MRPActions[j].CompressionDays;
                    TempMRPActionDTO.MRPActionIsFirmPlan = MRPActions[j].IsFirmPlan;
                    TempMRPActionDTO.MRPActionFirmDate = MRPActions[j].FirmDate;
                    TempMRPActionDTO.MRPActionFirmQuantity = MRPActions[j].FirmQuantity;
                    TempMRPActionDTO.MRPActionInProcessQuantity = MRPActions[j].InProcessQuantity;
                    TempMRPActionDTO.MRPActionImplementedQuantity = MRPActions[j].ImplementedQuantity;
                    TempMRPActionDTO.MRPActionPlannedAction = MRPActions[j].PlannedAction;
                    TempMRPActionDTO.MRPActionRemarks = MRPActions[j].Remarks;
                    TempMRPActionDTO.MRPActionPlanStatus = MRPActions[j].PlanStatus;
                    TempMRPActionDTO.StoreId = MRPActions[j].Store.Id;
                    TempMRPActionDTO.AllocationId = MRPActions[j].Allocation.Id;
                    TempMRPActionDTO.MRPActionTaskId = MRPActions[j].TaskId;
                    TempMRPActionDTO.MRPActionReleaseType = MRPActions[j].ReleaseType;
                    // The release transaction type is carried so the make-order pegging UPDATE can
                    // find the saved make order by type.
                    TempMRPActionDTO.ReleaseBizTransactionTypeId = MRPActions[j].ReleaseBizTransactionType.Id;
                    TempMRPActionDTO.MRPActionReleaseId = MRPActions[j].ReleaseId;
                    TempMRPActionDTO.PartyId = MRPActions[j].Party.Id;
                    TempMRPActionDTO.PartyName = MRPActions[j].Party.Name;
                    TempMRPActionDTO.PartyBranchId = MRPActions[j].PartyBranch.Id;
                    TempMRPActionDTO.AlternateBOMId = MRPActions[j].AlternateBOM.Id;
                    TempMRPActionDTO.AlternateRoutingId = MRPActions[j].AlternateRouting.Id;
                    TempMRPActionDTO.MRPRunDetailId = MRPActions[j].MRPRunDetail.Id;
                    // When a nesting plan is set, its code replaces both the plan item code and
                    // name. The failure lines later name such an action by that code.
                    TempMRPActionDTO.MRPActionNestingPlanId = MRPActions[j].NestingPlanId;
                    if(TempMRPActionDTO.MRPActionNestingPlanId!=-1)
                    {
                        var NestingPlan= GenericMRPActionDAL.Get<NestingPlan>(TempMRPActionDTO.MRPActionNestingPlanId,LoginDTO);
                        TempMRPActionDTO.PlanItemCode = NestingPlan.Code;
                        TempMRPActionDTO.PlanItemName = NestingPlan.Code;
                    }
                    // The lot size is read into the ItemId column of ItemOUDTO because of the
                    // alias in this query.
                    String Query = "Select cast( lotsize  as INT) as ItemId from mitemou where itemid=:itemid and ouid=:ouid";
                    // The plan item and working OU are placed into the text, and only the first
                    // returned row is used.
                    Query = Query.Replace(":itemid", TempMRPActionDTO.PlanItemId.ToString());
                    Query = Query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                    var ItemOUs = GenericMRPActionDAL.ExceuteSelectQuery<ItemOUDTO>(Query, LoginDTO);
                    if (ItemOUs.Count > 0)
                    {
                        TempMRPActionDTO.LotSize = Convert.ToInt32(ItemOUs[0].ItemOULotSize);
                    }
                    else
                    {
                        // A missing item-OU row for this OU gives lot size 0.
                        TempMRPActionDTO.LotSize = 0;
                    }

                    // An implemented quantity of zero falls back to the planned quantity.
                    if (TempMRPActionDTO.MRPActionImplementedQuantity == 0)
                    {
                        TempMRPActionDTO.MRPActionImplementedQuantity = TempMRPActionDTO.MRPActionPlannedQuantity;
                    }

                    // MrpRunwithPeggingDTOs is set only when IsAllocationBasedRelease is 0. Under
                    // any other value it keeps its initial empty list, so every action is kept as
                    // a single row.
                    if (IsAllocationBasedRelease == 0)
                    {
                        // The pegging query joins each pegged demand to its master schedule
                        // detail, for the allocation, and to MITEM, for the name and default BOM.
                        Query = @"
Select 
a.ItemId as ItemId,C.ItemName as ItemName,a.Skuid as SKUId,b.ALLOCATIONID as AllocationId,PEGGGEDQUANTITY as PeggingQuantity,C.DEFAULTBOMID as DefaultBomId 
from 
TPEGGING a, MMASTERSCHEDULEDETAIL b,MITEM c 
where MRPACTIONID=:mrpactionid
and a.TOPMASTERSCHEDULEDETAILID=b.MASTERSCHEDULEDETAILID
and a.ITEMID=c.ITEMID
";

                        // The action id is taken from the entity, the same value as the DTO's
                        // MRPActionId.
                        Query = Query.Replace(":mrpactionid", MRPActions[j].Id.ToString());

                        MrpRunwithPeggingDTOs = GenericMRPActionDAL.ExceuteSelectQuery<MrpRunwithPeggingDTO>(Query, LoginDTO);
                    }

                    // Without pegging rows the action is used as it is. With pegging rows it is
                    // split into one copy for each pegged demand, using that demand's item, SKU,
                    // allocation and quantity.
                    if (MrpRunwithPeggingDTOs.Count == 0)
                    {
                        // An action with no pegging rows, and every action when pegging is not
                        // read, is passed on as one DTO with the fields copied above.
                        MRPActionDTOs.Add(TempMRPActionDTO);
                    }
                    else
                    {
                        // For an action of 20 pegged as 12 and 8, two DTOs are produced, with
                        // planned and implemented quantities of 12 and 8. Both keep the same
                        // MRPActionId.
                        for(var p = 0;p< MrpRunwithPeggingDTOs.Count;p++)
                        {
                            var MRPActionSelectedDTO = new MRPActionDTO();

                            MRPActionSelectedDTO.MRPActionId = TempMRPActionDTO.MRPActionId;
                            MRPActionSelectedDTO.MRPRunId = TempMRPActionDTO.MRPRunId;
                            MRPActionSelectedDTO.MRPActionSlNo = TempMRPActionDTO.MRPActionSlNo;
                            MRPActionSelectedDTO.PlanItemId = TempMRPActionDTO.PlanItemId;
                            MRPActionSelectedDTO.PlanItemName = TempMRPActionDTO.PlanItemName;
                            MRPActionSelectedDTO.DefaultBOMId = TempMRPActionDTO.DefaultBOMId;
                            MRPActionSelectedDTO.PlanSKUId = TempMRPActionDTO.PlanSKUId;
                            MRPActionSelectedDTO.MRPActionPlanType = TempMRPActionDTO.MRPActionPlanType;
                            MRPActionSelectedDTO.MRPActionObjectId = TempMRPActionDTO.MRPActionObjectId;
                            MRPActionSelectedDTO.MRPActionPlannedStartDate = TempMRPActionDTO.MRPActionPlannedStartDate;
                            MRPActionSelectedDTO.MRPActionPlannedOrderDate = TempMRPActionDTO.MRPActionPlannedOrderDate;
                            MRPActionSelectedDTO.MRPActionPlannedDueDate = TempMRPActionDTO.MRPActionPlannedDueDate;
                            MRPActionSelectedDTO.MRPActionPlannedQuantity = TempMRPActionDTO.MRPActionPlannedQuantity;
                            MRPActionSelectedDTO.MRPActionCompressionDays = TempMRPActionDTO.MRPActionCompressionDays;
                            MRPActionSelectedDTO.MRPActionIsFirmPlan = TempMRPActionDTO.MRPActionIsFirmPlan;
                            MRPActionSelectedDTO.MRPActionFirmDate = TempMRPActionDTO.MRPActionFirmDate;
                            MRPActionSelectedDTO.MRPActionFirmQuantity = TempMRPActionDTO.MRPActionFirmQuantity;
                            MRPActionSelectedDTO.MRPActionInProcessQuantity = TempMRPActionDTO.MRPActionInProcessQuantity;
                            MRPActionSelectedDTO.MRPActionImplementedQuantity = TempMRPActionDTO.MRPActionImplementedQuantity;
                            MRPActionSelectedDTO.MRPActionPlannedAction = TempMRPActionDTO.MRPActionPlannedAction;
                            MRPActionSelectedDTO.MRPActionRemarks = TempMRPActionDTO.MRPActionRemarks;
                            MRPActionSelectedDTO.MRPActionPlanStatus = TempMRPActionDTO.MRPActionPlanStatus;
                            MRPActionSelectedDTO.StoreId = TempMRPActionDTO.StoreId;
                            MRPActionSelectedDTO.AllocationId = TempMRPActionDTO.AllocationId;
                            MRPActionSelectedDTO.MRPActionTaskId = TempMRPActionDTO.MRPActionTaskId;
                            MRPActionSelectedDTO.MRPActionReleaseType = TempMRPActionDTO.MRPActionReleaseType;
                            MRPActionSelectedDTO.ReleaseBizTransactionTypeId = TempMRPActionDTO.ReleaseBizTransactionTypeId;
                            MRPActionSelectedDTO.MRPActionReleaseId = TempMRPActionDTO.MRPActionReleaseId;
                            MRPActionSelectedDTO.PartyId = TempMRPActionDTO.PartyId;
                            MRPActionSelectedDTO.PartyName = TempMRPActionDTO.PartyName;
                            MRPActionSelectedDTO.PartyBranchId = TempMRPActionDTO.PartyBranchId;
                            MRPActionSelectedDTO.AlternateBOMId = TempMRPActionDTO.AlternateBOMId;
                            MRPActionSelectedDTO.AlternateRoutingId = TempMRPActionDTO.AlternateRoutingId;
                            MRPActionSelectedDTO.MRPRunDetailId = TempMRPActionDTO.MRPRunDetailId;
                            // The nesting plan id is copied so the nesting branch below still
                            // finds the plan.
                            MRPActionSelectedDTO.MRPActionNestingPlanId = TempMRPActionDTO.MRPActionNestingPlanId;
                            if (MRPActionSelectedDTO.MRPActionNestingPlanId != -1)
                            {
                                MRPActionSelectedDTO.PlanItemCode = TempMRPActionDTO.PlanItemCode;
                                MRPActionSelectedDTO.PlanItemName = TempMRPActionDTO.PlanItemName;
                            }
                            // This takes the lot size from the ItemId alias of the first lot-size
                            // row.
                            MRPActionSelectedDTO.LotSize = ItemOUs[0].ItemId;

                            // The pegged demand's item, name, default BOM, SKU and allocation
                            // replace the action's own values on each copy.
                            MRPActionSelectedDTO.PlanItemId = MrpRunwithPeggingDTOs[p].ItemId;
                            MRPActionSelectedDTO.PlanItemName = MrpRunwithPeggingDTOs[p].ItemName;
                            MRPActionSelectedDTO.DefaultBOMId = MrpRunwithPeggingDTOs[p].DefaultBomId;
                            MRPActionSelectedDTO.PlanSKUId = MrpRunwithPeggingDTOs[p].SKUId;
                            MRPActionSelectedDTO.AllocationId = MrpRunwithPeggingDTOs[p].AllocationId;

                            // Each split copy carries only its pegged quantity as both the
                            // implemented and the planned quantity.
                            MRPActionSelectedDTO.MRPActionImplementedQuantity = Convert.ToDouble(MrpRunwithPeggingDTOs[p].PeggingQuantity);
                            MRPActionSelectedDTO.MRPActionPlannedQuantity = Convert.ToDouble(MrpRunwithPeggingDTOs[p].PeggingQuantity);

                            // Copies share the action id, so the status and pegging UPDATEs later
                            // run once per copy for the same action.
                            MRPActionDTOs.Add(MRPActionSelectedDTO);
                        }
                    }

                }

                // Only actions with status NotPlanned or Move go on to be released. Other rows
                // fetched above are dropped here.
                MRPActionDTOs = MRPActionDTOs.FindAll(DTO => DTO.MRPActionPlanStatus == Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPActionStatus.NotPlanned)|| DTO.MRPActionPlanStatus == Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPActionStatus.Move));

                // Make plan types go to make orders. These are the same four types as the PlanType
                // 1 filter above.
                var MRPMakeMRPActionDTOs = MRPActionDTOs.FindAll(DTO => DTO.MRPActionPlanType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.ShopFloor) || DTO.MRPActionPlanType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.Engineering) || DTO.MRPActionPlanType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.Tools) || DTO.MRPActionPlanType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.PackingUnit));
                // Order plan types go to work orders. Actions of any other plan type are in
                // neither list and raise nothing.
                var MRPOrderMRPActionDTOs = MRPActionDTOs.FindAll(DTO => DTO.MRPActionPlanType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.DailyConsumption) || DTO.MRPActionPlanType == Convert.ToInt32(FrameworkEnumDTO.MMEnums.MRPType.WorkPackages));

                //MakeMRPAction If Condition 1
                if (MRPMakeMRPActionDTOs.Count > 0)
                {
                    // A value of 1 groups make actions by party only. Any other value groups them
                    // by party and allocation.
                    if(IsAllocationBasedRelease==1)
                    {
                        // Make orders are grouped by party, so each party gets one make order in
                        // its own session. A failure is recorded in the result text and does not
                        // stop the other parties.
                        List<MRPActionDTO> DistinctParty = MRPMakeMRPActionDTOs.GroupBy(party => party.PartyId).Select(g => g.First()).ToList();
                        // Holds the current group. The catch reads its first element for the party
                        // name.
                        var MRPMakeMRPActionTempDTOs = new List<MRPActionDTO>();
                        for (int i = 0;i< DistinctParty.Count;i++)
                        {
                            try
                            {
                                // FindAll runs the lambda at once, so each pass gets the actions
                                // of that pass's party.
                                MRPMakeMRPActionTempDTOs = MRPMakeMRPActionDTOs.FindAll(DTO => DTO.PartyId== DistinctParty[i].PartyId);
                                // The make order is formed in one session and committed, then
                                // saved in a fresh session. A save failure therefore leaves the
                                // forming step committed.
                                GenericParty = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                                // FormMMHead gets the group of actions and a session of its own,
                                // which is committed right after.
                                MMHeadDTO MMHeadDTO= IMMHeadLib.FormMMHead(MRPMakeMRPActionTempDTOs,LoginDTO, GenericParty);
                                GenericParty.Commit();

                                // A fresh session is opened for the save and the action updates,
                                // so a failure from here on rolls back only these.
                                GenericParty = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                                // BulkImport is set on every make order raised by this release.
                                MMHeadDTO.BulkImport = true;

                                    // Save is given the new session. The status and pegging
                                    // UPDATEs below run in it before its commit.
                                    var result = IMMHeadBLL.Save(MMHeadDTO,
                                      LoginDTO, GenericParty);

                                    // Each make order number is written on its own line with a
                                    // leading space.
                                    ReturnString = ReturnString + " " + result + "\r\n";

                                    string Query = "";
                                    // Every action of the group, including split copies of the
                                    // same action, is updated one at a time.
                                    for (int k = 0; k < MRPMakeMRPActionTempDTOs.Count; k++)
                                    {
                                        // Each grouped action is marked as planned (status 2). Its
                                        // pegging rows are then pointed at the new document, which
                                        // is found by its type, OU, period and number.
                                        Query = "update TMRPACTION set PLANSTATUS=2 where MRPACTIONID=:mrpactionid";
                                        Query = Query.Replace(":mrpactionid", MRPMakeMRPActionTempDTOs[k].MRPActionId.ToString());
                                        // Status 2 keeps the action out of later type 0 and type 1
                                        // selections, which take status 0 or 1.
                                        GenericParty.ExceuteQuery(Query, LoginDTO, null);

                                        // The flush pushes the saved make order to the database so
                                        // the UPDATE that follows can find it by document number.
                                        GenericParty.SessionFlush();
                                        // This is the same make-order linking UPDATE as in
                                        // SaveMRPAction, run once for each action in the group
                                        // against one document number.
                                        Query = @" UPDATE TPEGGING
SET    GENERATEDOBJECTHEADERTYPEID = -1899997952,
       GENERATEDOBJECTHEADERID = VV.DOCUMENTID
FROM  (SELECT DOCUMENTID
       FROM   TMMHEAD
       WHERE  1 = 1
              AND BIZTRANSACTIONTYPEID = :biztransactiontypeid
              AND OUID = :ouid
             AND PERIODID = :periodid
             AND DOCUMENTNUMBER = ':documentnumber')VV
WHERE  TPEGGING.MRPACTIONID = :mrpactionid 
";

                                        Query = Query.Replace(":mrpactionid", MRPMakeMRPActionTempDTOs[k].MRPActionId.ToString());
                                        // The type id here is the action's own release type id.
                                        // Pegging rows are linked only when the saved make order
                                        // carries that same type.
                                        Query = Query.Replace(":biztransactiontypeid", MRPMakeMRPActionTempDTOs[k].ReleaseBizTransactionTypeId.ToString());
                                        Query = Query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                        Query = Query.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                                        // Single quotes are doubled because the document number is
                                        // placed inside a quoted SQL literal.
                                        Query = Query.Replace(":documentnumber", result.Replace("'", "''"));
                                        GenericParty.ExceuteQuery(Query, LoginDTO, null);
                                    }

                                    // One commit for each party covers the make order, the status
                                    // changes and the pegging links.
                                    GenericParty.Commit();
                                }
                            catch (Exception SystemException)
                            {
                                    // The message names the party of the group's first action and
                                    // uses the inner exception's message when there is one.
                                    if (SystemException.InnerException != null)
                                        ReturnString= ReturnString+ "\r\nNot done for " + MRPMakeMRPActionTempDTOs[0].PartyName + " because " + SystemException.InnerException.Message.ToString() + "\r\n";
                                    else
                                        ReturnString = ReturnString + "\r\nNot done for " + MRPMakeMRPActionTempDTOs[0].PartyName + " because " + SystemException.Message.ToString() + "\r\n";
                                    // After a failure while forming, this rolls back the forming
                                    // session. After a later failure it rolls back the save
                                    // session, because the forming one was already committed.
                                    GenericParty.Rollback();
                                }
                        }
                    }
                    else
                    { 
                        // Without allocation-based release, make orders are grouped by both party
                        // and allocation, and the pegging update is limited to demands of that
                        // allocation.
                        List<MRPActionDTO> DistinctPartyAllocation = MRPMakeMRPActionDTOs.GroupBy(Allocation => new { Allocation.PartyId, Allocation.AllocationId }).Select(g => g.First()).ToList();
                        // Holds the current party and allocation group. The catch reads its first
                        // element for the party name.
                        var MRPMakeMRPActionTempDTOs = new List<MRPActionDTO>();
                        for (int i = 0; i < DistinctPartyAllocation.Count; i++)
                        {
                            try
                            {
                                // Group members must match both the party and the allocation of
                                // the group's first action.
                                MRPMakeMRPActionTempDTOs = MRPMakeMRPActionDTOs.FindAll(DTO => DTO.PartyId == DistinctPartyAllocation[i].PartyId&& DTO.AllocationId==DistinctPartyAllocation[i].AllocationId);
                                GenericParty = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                                MMHeadDTO MMHeadDTO = IMMHeadLib.FormMMHead(MRPMakeMRPActionTempDTOs, LoginDTO, GenericParty);
                                // The forming session is committed before the save, as in the
                                // party-only branch.
                                GenericParty.Commit();

                                GenericParty = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                                // BulkImport is set here too, as in the party-only branch.
                                MMHeadDTO.BulkImport = true;

                                var result = IMMHeadBLL.Save(MMHeadDTO,
                                  LoginDTO, GenericParty);

                                // Each make order number is again written on its own line.
                                ReturnString = ReturnString + " " + result + "\r\n";

                                string Query = "";
                                for (int k = 0; k < MRPMakeMRPActionTempDTOs.Count; k++)
                                {
                                    Query = "update TMRPACTION set PLANSTATUS=2 where MRPACTIONID=:mrpactionid";
                                    Query = Query.Replace(":mrpactionid", MRPMakeMRPActionTempDTOs[k].MRPActionId.ToString());
                                    GenericParty.ExceuteQuery(Query, LoginDTO, null);

                                    GenericParty.SessionFlush();
                                    // Unlike the party-only UPDATE, this one joins
                                    // MMASTERSCHEDULEDETAIL and keeps only pegging rows whose top
                                    // demand belongs to the group's allocation.
                                    Query = @"UPDATE TPEGGING
SET    GENERATEDOBJECTHEADERTYPEID = -1899997952,
       GENERATEDOBJECTHEADERID = VV.DOCUMENTID
FROM  (SELECT DOCUMENTID
       FROM   TMMHEAD
       WHERE  1 = 1
              AND BIZTRANSACTIONTYPEID = :biztransactiontypeid
              AND OUID = :ouid
              AND PERIODID = :periodid
              AND DOCUMENTNUMBER = ':documentnumber')VV, MMASTERSCHEDULEDETAIL b
WHERE  TPEGGING.MRPACTIONID = :mrpactionid 
AND TPEGGING.TOPMASTERSCHEDULEDETAILID=b.MASTERSCHEDULEDETAILID
and b.ALLOCATIONID=:allocationid
";

                                    Query = Query.Replace(":mrpactionid", MRPMakeMRPActionTempDTOs[k].MRPActionId.ToString());
                                    Query = Query.Replace(":biztransactiontypeid", MRPMakeMRPActionTempDTOs[k].ReleaseBizTransactionTypeId.ToString());
                                    Query = Query.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                    Query = Query.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                                    Query = Query.Replace(":documentnumber", result.Replace("'", "''"));
                                    // The allocation comes from each action. All actions of one
                                    // group share the same allocation.
                                    Query = Query.Replace(":allocationid", MRPMakeMRPActionTempDTOs[k].AllocationId.ToString());
                                    GenericParty.ExceuteQuery(Query, LoginDTO, null);
                                }

                                // One commit covers the make order, status changes and links for
                                // this party and allocation.
                                GenericParty.Commit();
                            }
                            catch (Exception SystemException)
                            {
                                    if (SystemException.InnerException != null)
                                    ReturnString = ReturnString + "\r\nNot done for " + MRPMakeMRPActionTempDTOs[0].PartyName + " because " + SystemException.InnerException.Message.ToString() + "\r\n";
                                else
                                    ReturnString = ReturnString + "\r\nNot done for " + MRPMakeMRPActionTempDTOs[0].PartyName + " because " + SystemException.Message.ToString() + "\r\n";
                                // Only this group's session is rolled back, and the loop moves on
                                // to the next group.
                                GenericParty.Rollback();
                            }
                        }
                    }
                }

                // Order actions raise work orders. With IsAllocationBasedRelease 1 they are
                // handled one action at a time. Any other value goes to the grouped branch.
                if(MRPOrderMRPActionDTOs.Count>0)
                {
                    if (IsAllocationBasedRelease == 1)
                    {
                        // ItemBLL turns item routing into work-order DTOs, given the two
                        // transaction types found below.
                        IItemBLL IItemBLL = new ItemBLL();
                        // -1 stays in place when the OU-level setting query returns no row.
                        int BizTransactionTypeId = -1;
                        int OutBizTransactionTypeId = -1;
                        // The work-order and subcontract transaction types come from the OU-level
                        // settings for the working OU and period. If none is found, -1 is used.
                        String Query1 = "select BIZTRANSACTIONTYPEID as BIZTransactionTypeId from MBIZTRANSACTIONTYPE  a ,MOULEVELSETTING b  where a.PERIODID=:periodid and a.OUID=:ouid and a.BIZTRANSACTIONID=b.WORKORDERBIZTRANSACTIONID and a.OUID=b.OUID\r\n";
                        // ChangedByNamedParam fills periodid and ouid from the two arrays, matched
                        // by position.
                        string[] ParamList1 = { "periodid", "ouid" };
                        object[] ValueList1 = { LoginDTO.WorkPeriodId, LoginDTO.WorkOUId };
                        Query1 = CFF.ChangedByNamedParam(Query1, ParamList1, ValueList1);
                        // The lookup runs in the main read session, not in the per-action session.
                        var BIZTransactionTypeDTOs1 = GenericMRPActionDAL.ExceuteSelectQuery<BIZTransactionTypeDTO>(Query1, LoginDTO);
                        if (BIZTransactionTypeDTOs1.Count > 0)
                        {
                            BizTransactionTypeId = BIZTransactionTypeDTOs1[0].BIZTransactionTypeId;
                        }

                        // The same lookup with the subcontract transaction id gives the second
                        // type passed to the routing call.
                        Query1 = "select BIZTRANSACTIONTYPEID as BIZTransactionTypeId from MBIZTRANSACTIONTYPE  a ,MOULEVELSETTING b  where a.PERIODID=:periodid and a.OUID=:ouid and a.BIZTRANSACTIONID=b.SUBCONTRACTBIZTRANSACTIONID and a.OUID=b.OUID\r\n";
                        Query1 = CFF.ChangedByNamedParam(Query1, ParamList1, ValueList1);
                        var BIZTransactionTypeDTOs2 = GenericMRPActionDAL.ExceuteSelectQuery<BIZTransactionTypeDTO>(Query1, LoginDTO);
                        if (BIZTransactionTypeDTOs2.Count > 0)
                        {
                            OutBizTransactionTypeId = BIZTransactionTypeDTOs2[0].BIZTransactionTypeId;
                        }



                        // Each action is handled in its own try, so a failure is recorded and the
                        // loop moves on.
                        for (int j = 0; j < MRPOrderMRPActionDTOs.Count; j++)
                        {
                            try
                            {
                                // Every branch below leaves ItemLoopCount at 1, so the k loop runs
                                // once. For lot size 10 and planned 35, temp is 3.5 and rounds to
                                // 4, then 1 is assigned.
                                int LoopVariable = 0;
                                int ItemLoopCount = 1;
                                if (MRPOrderMRPActionDTOs[j].LotSize >= MRPOrderMRPActionDTOs[j].MRPActionPlannedQuantity)
                                {
                                    ItemLoopCount = 1;
                                }
                                else
                                {
                                    if (MRPOrderMRPActionDTOs[j].LotSize != 0)
                                    {
                                        double temp = MRPOrderMRPActionDTOs[j].MRPActionPlannedQuantity / Convert.ToDouble(MRPOrderMRPActionDTOs[j].LotSize);
                                        ItemLoopCount = Convert.ToInt32(Math.Round(temp, 0));
                                        ItemLoopCount = 1;
                                    }
                                    else
                                    {
                                        ItemLoopCount = 1;
                                    }
                                }

                                // Both lists are replaced again at the start of each pass.
                                var ListIndentDTOs = new List<IndentDTO>();
                                var ListOutIndentDTOs = new List<IndentDTO>();

                                // Each action is saved in its own session and committed on its
                                // own. A failure rolls back only that action and is added to the
                                // result text.
                                for (int k = LoopVariable; k < ItemLoopCount; k++)//On 05 July For Reduce No Of WO based operate on Item Level Not Operation Level
                                {
                                    // The method-level variable is reused, so the catch rolls back
                                    // whichever per-action session was opened last.
                                    GenericIndentDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                                    var ListItemDTOs = new List<ListItemDTO>();
                                    ListIndentDTOs = new List<IndentDTO>();
                                    ListOutIndentDTOs = new List<IndentDTO>();
                                    

                                    // Plan item -1 marks a nesting action. Its work order is built
                                    // from the nesting plan's detail items, each scaled by the
                                    // planned quantity.
                                    if (MRPOrderMRPActionDTOs[j].PlanItemId != -1)
                                    {
                                        var ListItemDTO = new ListItemDTO();
                                        ListItemDTO.ItemId = MRPOrderMRPActionDTOs[j].PlanItemId;
                                        ListItemDTO.SKUId = MRPOrderMRPActionDTOs[j].PlanSKUId;

                                        // Both branches use the planned quantity unchanged, so the
                                        // lot size does not affect the request.
                                        if (MRPOrderMRPActionDTOs[j].LotSize != 0)
                                        {
                                            ListItemDTO.Quantity = (MRPOrderMRPActionDTOs[j].MRPActionPlannedQuantity);
                                        }
                                        else
                                        {
                                            ListItemDTO.Quantity = MRPOrderMRPActionDTOs[j].MRPActionPlannedQuantity;
                                        }
                                        // From is Routing here, while SaveMRPAction asks for BOM.
                                        ListItemDTO.From = Convert.ToInt16(FrameworkEnumDTO.FrameworkEnum.BomOrRouting.Routing);
                                        // The request carries the default BOM from the item, or
                                        // from the pegged demand for split copies.
                                        ListItemDTO.DefaultBOMId = MRPOrderMRPActionDTOs[j].DefaultBOMId;
                                        ListItemDTOs.Add(ListItemDTO);

                                        // The returned list becomes this action's work orders
                                        // directly.
                                        ListIndentDTOs = IItemBLL.GetNestingItemRoutingForMRP(ListItemDTOs, BizTransactionTypeId, OutBizTransactionTypeId, LoginDTO);
                                    }
                                    else
                                    {
                                        // The nesting plan is loaded in the per-action session,
                                        // and its detail items become the request lines.
                                        var NestingPlan = GenericIndentDAL.Get<NestingPlan>(MRPOrderMRPActionDTOs[j].MRPActionNestingPlanId, LoginDTO);
                                        for (int p = 0; p < NestingPlan.NestingPlanDetailArray.Count; p++)
                                        {
                                            var ListItemDTO = new ListItemDTO();
                                            ListItemDTO.ItemId = NestingPlan.NestingPlanDetailArray[p].Item.Id;
                                            ListItemDTO.SKUId = NestingPlan.NestingPlanDetailArray[p].SKU.Id;
                                            if (MRPOrderMRPActionDTOs[j].LotSize != 0)
                                            {
                                                // For example, planned 3 of a nesting plan with a
                                                // detail quantity of 4 gives 12 for that item.
                                                ListItemDTO.Quantity = MRPOrderMRPActionDTOs[j].MRPActionPlannedQuantity * NestingPlan.NestingPlanDetailArray[p].Quantity;
                                            }
                                            else
                                            {
                                                ListItemDTO.Quantity = MRPOrderMRPActionDTOs[j].MRPActionPlannedQuantity * NestingPlan.NestingPlanDetailArray[p].Quantity;
                                            }
                                            ListItemDTO.From = Convert.ToInt16(FrameworkEnumDTO.FrameworkEnum.BomOrRouting.Routing);
                                            ListItemDTOs.Add(ListItemDTO);
                                        }

                                        // The nesting request returns routed work orders,
                                        // collected into a separate list first.
                                        ListOutIndentDTOs = IItemBLL.GetNestingItemRoutingForMRP(ListItemDTOs, BizTransactionTypeId, OutBizTransactionTypeId, LoginDTO);
                                        // If no work order comes back from routing, one is formed
                                        // directly from the nesting plan's sheet.
                                        if (ListOutIndentDTOs.Count == 0)//Work Instruction Not Done Only list Done By Indent
                                        {
                                            // The fallback work order is sized by the action's
                                            // planned quantity.
                                            ListOutIndentDTOs = IndetFormingInCaseOfNesting(BizTransactionTypeId, MRPOrderMRPActionDTOs[j].MRPActionNestingPlanId, MRPOrderMRPActionDTOs[j].MRPActionPlannedQuantity, GenericIndentDAL, LoginDTO);
                                        }
                                        // The routed or fallback work orders are moved into the
                                        // list that is dated and saved.
                                        for (int i = 0; i < ListOutIndentDTOs.Count; i++)
                                        {
                                            ListIndentDTOs.Add(ListOutIndentDTOs[i]);
                                        }

                                        // The inner loop writes detail 0 on every pass, so only
                                        // the first detail of each work order gets the nesting
                                        // plan id.
                                        for (int i = 0; i < ListIndentDTOs.Count; i++)
                                        {
                                            for (int l = 0; l < ListIndentDTOs[i].IndentDetailArray.Count; l++)
                                            {
                                                ListIndentDTOs[i].IndentDetailArray[0].NestingPlanId = MRPOrderMRPActionDTOs[j].MRPActionNestingPlanId;
                                                // This branch runs only when
                                                // IsAllocationBasedRelease is 1, so the allocation
                                                // assignment is not reached here.
                                                if(IsAllocationBasedRelease==0)
                                                {
                                                    ListIndentDTOs[i].IndentDetailArray[0].AllocationId = MRPOrderMRPActionDTOs[j].AllocationId;
                                                }
                                            }
                                            
                                        }
                                    }

                                    if (ListIndentDTOs.Count > 0)
                                    {
                                        for (int i1 = 0; i1 < ListIndentDTOs.Count; i1++)
                                        {
                                            // The yyyy/MM/dd round trip keeps only the day of the
                                            // planned order date.
                                            ListIndentDTOs[i1].IndentIndentDate = Convert.ToDateTime(MRPOrderMRPActionDTOs[j].MRPActionPlannedOrderDate.ToString("yyyy/MM/dd"));
                                            ListIndentDTOs[i1].IndentReferenceDate = Convert.ToDateTime(MRPOrderMRPActionDTOs[j].MRPActionPlannedOrderDate.ToString("yyyy/MM/dd"));
                                            ListIndentDTOs[i1].IndentExpectedFirstDeliveryDate = Convert.ToDateTime(MRPOrderMRPActionDTOs[j].MRPActionPlannedOrderDate.ToString("yyyy/MM/dd"));
                                            ListIndentDTOs[i1].IndentExpectedCompletionDate = Convert.ToDateTime(MRPOrderMRPActionDTOs[j].MRPActionPlannedOrderDate.ToString("yyyy/MM/dd"));
                                            // The received-on date is always today's local date.
                                            // The other header dates come from the planned order
                                            // date.
                                            ListIndentDTOs[i1].IndentReceivedOn = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd"));
                                            // The first detail's release date comes from the
                                            // planned start date, not the order date.
                                            ListIndentDTOs[i1].IndentDetailArray[0].IndentDetailReleaseDate = Convert.ToDateTime(MRPOrderMRPActionDTOs[j].MRPActionPlannedStartDate.ToString("yyyy/MM/dd"));
                                            // When the MRP is not set to auto release, the first
                                            // detail is left not released. Resource assignment can
                                            // overwrite this later.
                                            if (IsAutoRelease == 0)
                                            {
                                                ListIndentDTOs[i1].IndentDetailArray[0].IndentDetailReleaseStatus = Convert.ToByte(FrameworkEnumDTO.MMEnums.IndentRelease.NotReleased);
                                            }
                                            // IndentStatus 1 is set on every work order, as in
                                            // SaveMRPAction.
                                            ListIndentDTOs[i1].IndentStatus = 1;
                                            // The reference number set here is cleared again
                                            // before the save.
                                            ListIndentDTOs[i1].IndentReferenceNumber = MRPOrderMRPActionDTOs[j].ReferenceNumber;
                                            // MrpActionDate keeps the planned order date as
                                            // dd-MMM-yyyy text.
                                            ListIndentDTOs[i1].MrpActionDate = MRPOrderMRPActionDTOs[j].MRPActionPlannedOrderDate.ToString("dd-MMM-yyyy");
                                        }
                                    }

                                    // Items[0].RoutingId can be -1, and AssignResourceDate then
                                    // leaves the dates as they are.
                                    String Query = @"select ROUTINGID as RoutingId from MITEM where ITEMID="+ MRPOrderMRPActionDTOs[j].PlanItemId.ToString()+"";

                                    // Runs in the per-action session, and only the first row's
                                    // RoutingId is used.
                                    var Items = GenericIndentDAL.ExceuteSelectQuery<ItemDTO>(Query, LoginDTO);
                                    // With no MITEM row for the plan item id, the WIP, resource
                                    // and date steps are all skipped, and the work orders are
                                    // saved as formed.
                                    if(Items.Count>0)
                                    {
                                        // The order matters. The WIP reduction sets the quantities
                                        // that resource lead times are based on, and the dates are
                                        // assigned last.
                                        ListIndentDTOs = ReAssignQuantityBasedOnWip(ListIndentDTOs, LoginDTO);
                                        // The MRP id is passed so the resource step reads the same
                                        // auto-release flag that was checked above.
                                        ListIndentDTOs = IndentResourceAssignment(ListIndentDTOs, LoginDTO, GenericIndentDAL,MrpId);
                                        // Scheduling uses the item's routing and ends at the
                                        // action's planned start date.
                                        ListIndentDTOs = AssignResourceDate(ListIndentDTOs,Items[0].RoutingId, MRPOrderMRPActionDTOs[j].MRPActionPlannedStartDate, LoginDTO);
                                    }

                                    // The reference number set earlier is cleared before saving.
                                    for (int i1= 0;i1<ListIndentDTOs.Count;i1++)
                                    {
                                        ListIndentDTOs[i1].IndentReferenceNumber = "";
                                    }

                                    // The fourth argument is true here, unlike in SaveMRPAction,
                                    // and the save runs in the per-action session.
                                    var result = IIndentBLL.SaveWorkOrder(ListIndentDTOs, LoginDTO, GenericIndentDAL, true);
                                    // Each action's numbers go on their own line.
                                    ReturnString = ReturnString + " " + result + "\r\n";

                                    Query1 = "";
                                    // The action is marked planned in the same session as its work
                                    // order, so both commit or roll back together.
                                    Query1 = "update TMRPACTION set PLANSTATUS=2 where MRPACTIONID=:mrpactionid";
                                    Query1 = Query1.Replace(":mrpactionid", MRPOrderMRPActionDTOs[j].MRPActionId.ToString());
                                    GenericIndentDAL.ExceuteQuery(Query1, LoginDTO, null);

                                    // The work-order number is taken as the first non-empty word
                                    // of the save result and is used to link the pegging rows.
                                    string[] MRPRelease = result.Split(' ');
                                    String MRPID = "";
                                    for (int MRPIndex = 0; MRPIndex < MRPRelease.Length; MRPIndex++)
                                    {
                                        if (Convert.ToString(MRPRelease[MRPIndex]) != "")
                                        {
                                            MRPID = Convert.ToString(MRPRelease[MRPIndex]);
                                            break;
                                        }
                                    }

                                    // The flush writes the work order so the UPDATE below can find
                                    // it in TINDENT.
                                    GenericIndentDAL.SessionFlush();
                                    // Links this action's pegging rows to the first work-order
                                    // number. If the saved work order has a type other than
                                    // BizTransactionTypeId, no row is found and nothing is linked.
                                    Query1 = @" UPDATE TPEGGING
SET    GENERATEDOBJECTHEADERTYPEID = -1899997569,
       GENERATEDOBJECTHEADERID = VV.INDENTID
FROM  (SELECT INDENTID
       FROM   TINDENT
       WHERE  1 = 1
              AND BIZTRANSACTIONTYPEID = :biztransactiontypeid
              AND OUID = :ouid
             AND PERIODID = :periodid
             AND INDENTNUMBER = ':indentnumber')VV
WHERE  TPEGGING.MRPACTIONID = :mrpactionid 
";

                                    Query1 = Query1.Replace(":mrpactionid", MRPOrderMRPActionDTOs[j].MRPActionId.ToString());
                                    // The type is the OU-level work-order type found before the
                                    // loop.
                                    Query1 = Query1.Replace(":biztransactiontypeid", BizTransactionTypeId.ToString());
                                    Query1 = Query1.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                    Query1 = Query1.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                                    Query1 = Query1.Replace(":indentnumber", MRPID.Replace(" ", "").Replace("'", "''"));
                                    GenericIndentDAL.ExceuteQuery(Query1, LoginDTO, null);

                                    // One commit covers the work order, the status change and the
                                    // pegging link for this action.
                                    GenericIndentDAL.Commit();
                                }
                            }
                            catch (Exception SystemException)
                            {
                                // The failure line names the plan item. For a nesting action this
                                // is the nesting plan code set earlier.
                                if (SystemException.InnerException != null)
                                    ReturnString = ReturnString + "\r\nNot done for " + MRPOrderMRPActionDTOs[j].PlanItemName + " because " + SystemException.InnerException.Message.ToString() + "\r\n";
                                else
                                    ReturnString = ReturnString + "\r\nNot done for " + MRPOrderMRPActionDTOs[j].PlanItemName + " because " + SystemException.Message.ToString() + "\r\n";
                                // Rolls back the session held in GenericIndentDAL, which is the
                                // one opened in the k loop when the failure came from there.
                                GenericIndentDAL.Rollback();
                            }
                        }
                    }
                    else
                    {
                        // The grouped branch looks up the same two transaction types as the
                        // per-action branch.
                        IItemBLL IItemBLL = new ItemBLL();
                        int BizTransactionTypeId = -1;
                        int OutBizTransactionTypeId = -1;
                        String Query1 = "select BIZTRANSACTIONTYPEID as BIZTransactionTypeId from MBIZTRANSACTIONTYPE  a ,MOULEVELSETTING b  where a.PERIODID=:periodid and a.OUID=:ouid and a.BIZTRANSACTIONID=b.WORKORDERBIZTRANSACTIONID and a.OUID=b.OUID\r\n";
                        string[] ParamList1 = { "periodid", "ouid" };
                        object[] ValueList1 = { LoginDTO.WorkPeriodId, LoginDTO.WorkOUId };
                        Query1 = CFF.ChangedByNamedParam(Query1, ParamList1, ValueList1);
                        var BIZTransactionTypeDTOs1 = GenericMRPActionDAL.ExceuteSelectQuery<BIZTransactionTypeDTO>(Query1, LoginDTO);
                        if (BIZTransactionTypeDTOs1.Count > 0)
                        {
                            BizTransactionTypeId = BIZTransactionTypeDTOs1[0].BIZTransactionTypeId;
                        }

                        Query1 = "select BIZTRANSACTIONTYPEID as BIZTransactionTypeId from MBIZTRANSACTIONTYPE  a ,MOULEVELSETTING b  where a.PERIODID=:periodid and a.OUID=:ouid and a.BIZTRANSACTIONID=b.SUBCONTRACTBIZTRANSACTIONID and a.OUID=b.OUID\r\n";
                        Query1 = CFF.ChangedByNamedParam(Query1, ParamList1, ValueList1);
                        var BIZTransactionTypeDTOs2 = GenericMRPActionDAL.ExceuteSelectQuery<BIZTransactionTypeDTO>(Query1, LoginDTO);
                        if (BIZTransactionTypeDTOs2.Count > 0)
                        {
                            OutBizTransactionTypeId = BIZTransactionTypeDTOs2[0].BIZTransactionTypeId;
                        }

                        // This list stays empty unless IsAllocationBasedRelease is 0.
                        List<MRPActionDTO> TempUniqueMakeMRPActionDTOs = new List<MRPActionDTO>();
                        if(IsAllocationBasedRelease==0)
                        { 
                            // Order actions are grouped by allocation, plan item, SKU and nesting
                            // plan. Under any other IsAllocationBasedRelease value, this list
                            // stays empty and the loop below does nothing.
                            TempUniqueMakeMRPActionDTOs = MRPOrderMRPActionDTOs.GroupBy(Allocation => new { Allocation.AllocationId, Allocation.PlanItemId, Allocation.PlanSKUId, Allocation.MRPActionNestingPlanId }).Select(g => g.First()).ToList();
                        }

                        // Each group yields one work order that covers all of its actions.
                        for (int s=0;s< TempUniqueMakeMRPActionDTOs.Count;s++)
                        {
                            // All actions of the group (same allocation, plan item, SKU and nesting
                            // plan) are collected, and their planned quantities are added up into
                            // one work order. For example, 5 + 7 + 3 gives a single order for 15.
                            var ActionDTOs = MRPOrderMRPActionDTOs.FindAll(DTO => DTO.AllocationId == TempUniqueMakeMRPActionDTOs[s].AllocationId && DTO.PlanItemId == TempUniqueMakeMRPActionDTOs[s].PlanItemId && DTO.PlanSKUId == TempUniqueMakeMRPActionDTOs[s].PlanSKUId && DTO.MRPActionNestingPlanId == TempUniqueMakeMRPActionDTOs[s].MRPActionNestingPlanId);
                            // Holds only the last action of the group, carrying the summed
                            // quantity.
                            var ActionUniqueDTOs = new List<MRPActionDTO>();
                            // TempQty restarts at 0 for every group.
                            Double TempQty=0;
                            for (int p = 0; p < ActionDTOs.Count; p++)
                            {
                                var ActionUniqueDTO = new MRPActionDTO();
                                TempQty = TempQty + ActionDTOs[p].MRPActionPlannedQuantity;
                                if(p==ActionDTOs.Count-1)
                                {
                                    // The last action of the allocation group carries the summed
                                    // quantity. It is the same object as in the group list, so its
                                    // planned quantity is changed there too.
                                    ActionUniqueDTO = ActionDTOs[p];
                                    ActionUniqueDTO.MRPActionPlannedQuantity = TempQty;
                                    ActionUniqueDTOs.Add(ActionUniqueDTO);
                                }
                            }

                            // ActionUniqueDTOs has one entry per group, so this loop runs once.
                            for (int j = 0; j < ActionUniqueDTOs.Count; j++)
                            {
                                try
                                {
                                    // The lot-size block leaves ItemLoopCount at 1 here as well.
                                    int LoopVariable = 0;
                                    int ItemLoopCount = 1;
                                    if (ActionUniqueDTOs[j].LotSize >= ActionUniqueDTOs[j].MRPActionPlannedQuantity)
                                    {
                                        ItemLoopCount = 1;
                                    }
                                    else
                                    {
                                        if (ActionUniqueDTOs[j].LotSize != 0)
                                        {
                                            double temp = ActionUniqueDTOs[j].MRPActionPlannedQuantity / Convert.ToDouble(ActionUniqueDTOs[j].LotSize);
                                            ItemLoopCount = Convert.ToInt32(Math.Round(temp, 0));
                                            ItemLoopCount = 1;
                                        }
                                        else
                                        {
                                            ItemLoopCount = 1;
                                        }
                                    }

                                    var ListIndentDTOs = new List<IndentDTO>();
                                    var ListOutIndentDTOs = new List<IndentDTO>();

                                    for (int k = LoopVariable; k < ItemLoopCount; k++)//On 05 July For Reduce No Of WO based operate on Item Level Not Operation Level
                                    {
                                        // A new session for each group holds the work order and
                                        // every action's status and pegging updates.
                                        GenericIndentDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                                        var ListItemDTOs = new List<ListItemDTO>();
                                        ListIndentDTOs = new List<IndentDTO>();
                                        ListOutIndentDTOs = new List<IndentDTO>();


                                        // A plan item of -1 takes the nesting path below, as in
                                        // the per-action branch.
                                        if (ActionUniqueDTOs[j].PlanItemId != -1)
                                        {
                                            var ListItemDTO = new ListItemDTO();
                                            ListItemDTO.ItemId = ActionUniqueDTOs[j].PlanItemId;
                                            ListItemDTO.SKUId = ActionUniqueDTOs[j].PlanSKUId;

                                            // Both branches again use the planned quantity, here
                                            // the group's sum.
                                            if (ActionUniqueDTOs[j].LotSize != 0)
                                            {
                                                ListItemDTO.Quantity = (ActionUniqueDTOs[j].MRPActionPlannedQuantity);
                                            }
                                            else
                                            {
                                                ListItemDTO.Quantity = ActionUniqueDTOs[j].MRPActionPlannedQuantity;
                                            }
                                            ListItemDTO.From = Convert.ToInt16(FrameworkEnumDTO.FrameworkEnum.BomOrRouting.Routing);
                                            ListItemDTO.DefaultBOMId = ActionUniqueDTOs[j].DefaultBOMId;
                                            ListItemDTOs.Add(ListItemDTO);

                                            // The routed work orders come straight back from
                                            // ItemBLL for the summed quantity.
                                            ListIndentDTOs = IItemBLL.GetNestingItemRoutingForMRP(ListItemDTOs, BizTransactionTypeId, OutBizTransactionTypeId, LoginDTO);

                                            // Only detail 0 of each work order gets the group's
                                            // allocation, however many details it has.
                                            for (int i = 0; i < ListIndentDTOs.Count; i++)
                                            {
                                                for (int l = 0; l < ListIndentDTOs[i].IndentDetailArray.Count; l++)
                                                {
                                                    if (IsAllocationBasedRelease == 0)
                                                    {
                                                        ListIndentDTOs[i].IndentDetailArray[0].AllocationId = ActionUniqueDTOs[j].AllocationId;
                                                    }
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // The nesting plan's detail quantities are scaled by
                                            // the group's summed planned quantity.
                                            var NestingPlan = GenericIndentDAL.Get<NestingPlan>(ActionUniqueDTOs[j].MRPActionNestingPlanId, LoginDTO);
                                            for (int p = 0; p < NestingPlan.NestingPlanDetailArray.Count; p++)
                                            {
                                                var ListItemDTO = new ListItemDTO();
                                                ListItemDTO.ItemId = NestingPlan.NestingPlanDetailArray[p].Item.Id;
                                                ListItemDTO.SKUId = NestingPlan.NestingPlanDetailArray[p].SKU.Id;
                                                if (ActionUniqueDTOs[j].LotSize != 0)
                                                {
                                                    ListItemDTO.Quantity = ActionUniqueDTOs[j].MRPActionPlannedQuantity * NestingPlan.NestingPlanDetailArray[p].Quantity;
                                                }
                                                else
                                                {
                                                    ListItemDTO.Quantity = ActionUniqueDTOs[j].MRPActionPlannedQuantity * NestingPlan.NestingPlanDetailArray[p].Quantity;
                                                }
                                                ListItemDTO.From = Convert.ToInt16(FrameworkEnumDTO.FrameworkEnum.BomOrRouting.Routing);
                                                ListItemDTOs.Add(ListItemDTO);
                                            }

                                            ListOutIndentDTOs = IItemBLL.GetNestingItemRoutingForMRP(ListItemDTOs, BizTransactionTypeId, OutBizTransactionTypeId, LoginDTO);
                                            if (ListOutIndentDTOs.Count == 0)//Work Instruction Not Done Only list Done By Indent
                                            {
                                                // The fallback work order is also sized by the
                                                // summed quantity.
                                                ListOutIndentDTOs = IndetFormingInCaseOfNesting(BizTransactionTypeId, ActionUniqueDTOs[j].MRPActionNestingPlanId, ActionUniqueDTOs[j].MRPActionPlannedQuantity, GenericIndentDAL, LoginDTO);
                                            }
                                            for (int i = 0; i < ListOutIndentDTOs.Count; i++)
                                            {
                                                ListIndentDTOs.Add(ListOutIndentDTOs[i]);
                                            }

                                            for (int i = 0; i < ListIndentDTOs.Count; i++)
                                            {
                                                for (int l = 0; l < ListIndentDTOs[i].IndentDetailArray.Count; l++)
                                                {
                                                    // Detail 0 gets the nesting plan id and the group's
                                                    // allocation.
                                                    ListIndentDTOs[i].IndentDetailArray[0].NestingPlanId = ActionUniqueDTOs[j].MRPActionNestingPlanId;
                                                    if (IsAllocationBasedRelease == 0)
                                                    {
                                                        ListIndentDTOs[i].IndentDetailArray[0].AllocationId = ActionUniqueDTOs[j].AllocationId;
                                                    }
                                                }

                                            }
                                        }

                                        if (ListIndentDTOs.Count > 0)
                                        {
                                            for (int i1 = 0; i1 < ListIndentDTOs.Count; i1++)
                                            {
                                                // The header dates come from the planned order date
                                                // of the group's last action.
                                                ListIndentDTOs[i1].IndentIndentDate = Convert.ToDateTime(ActionUniqueDTOs[j].MRPActionPlannedOrderDate.ToString("yyyy/MM/dd"));
                                                ListIndentDTOs[i1].IndentReferenceDate = Convert.ToDateTime(ActionUniqueDTOs[j].MRPActionPlannedOrderDate.ToString("yyyy/MM/dd"));
                                                ListIndentDTOs[i1].IndentExpectedFirstDeliveryDate = Convert.ToDateTime(ActionUniqueDTOs[j].MRPActionPlannedOrderDate.ToString("yyyy/MM/dd"));
                                                ListIndentDTOs[i1].IndentExpectedCompletionDate = Convert.ToDateTime(ActionUniqueDTOs[j].MRPActionPlannedOrderDate.ToString("yyyy/MM/dd"));
                                                // Received-on is today's local date here too.
                                                ListIndentDTOs[i1].IndentReceivedOn = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd"));
                                                // Unlike the per-action branch, the release date
                                                // here is the planned order date.
                                                ListIndentDTOs[i1].IndentDetailArray[0].IndentDetailReleaseDate = Convert.ToDateTime(ActionUniqueDTOs[j].MRPActionPlannedOrderDate.ToString("yyyy/MM/dd"));
                                                // With auto release off, the first detail starts as
                                                // not released.
                                                if (IsAutoRelease == 0)
                                                {
                                                    ListIndentDTOs[i1].IndentDetailArray[0].IndentDetailReleaseStatus = Convert.ToByte(FrameworkEnumDTO.MMEnums.IndentRelease.NotReleased);
                                                }
                                                ListIndentDTOs[i1].IndentStatus = 1;
                                                // This reference number is also cleared again before
                                                // the save.
                                                ListIndentDTOs[i1].IndentReferenceNumber = ActionUniqueDTOs[j].ReferenceNumber;
                                            }
                                        }

                                        // The routing lookup uses the last action's plan item,
                                        // which all members of the group share.
                                        String Query = @"select ROUTINGID as RoutingId from MITEM where ITEMID=" + ActionUniqueDTOs[j].PlanItemId.ToString() + "";

                                        var Items = GenericIndentDAL.ExceuteSelectQuery<ItemDTO>(Query, LoginDTO);
                                        if (Items.Count > 0)
                                        {
                                            // The order is the same as in the per-action branch:
                                            // WIP reduction, resource assignment, then dates.
                                            ListIndentDTOs = ReAssignQuantityBasedOnWip(ListIndentDTOs, LoginDTO);
                                            ListIndentDTOs = IndentResourceAssignment(ListIndentDTOs, LoginDTO, GenericIndentDAL, MrpId);
                                            ListIndentDTOs = AssignResourceDate(ListIndentDTOs, Items[0].RoutingId, ActionUniqueDTOs[j].MRPActionPlannedStartDate, LoginDTO);
                                        }

                                        for (int i1 = 0; i1 < ListIndentDTOs.Count; i1++)
                                        {
                                            ListIndentDTOs[i1].IndentReferenceNumber = "";
                                        }

                                        // One save covers the whole group.
                                        var result = IIndentBLL.SaveWorkOrder(ListIndentDTOs, LoginDTO, GenericIndentDAL, true);
                                        ReturnString = ReturnString + " " + result + "\r\n";

                                        // Every action in the allocation group is marked as
                                        // planned and linked to the same work-order number. The
                                        // links are limited to demands of that action's
                                        // allocation.
                                        for(int b=0;b< ActionDTOs.Count;b++)
                                        { 
                                        Query1 = "";
                                        Query1 = "update TMRPACTION set PLANSTATUS=2 where MRPACTIONID=:mrpactionid";
                                        Query1 = Query1.Replace(":mrpactionid", ActionDTOs[b].MRPActionId.ToString());
                                        // Every action in the group is marked planned in the
                                        // group's session.
                                        GenericIndentDAL.ExceuteQuery(Query1, LoginDTO, null);

                                        // The first non-empty word is taken the same way for each
                                        // action, giving the same number every time.
                                        string[] MRPRelease = result.Split(' ');
                                            String MRPID = "";
                                            for (int MRPIndex = 0; MRPIndex < MRPRelease.Length; MRPIndex++)
                                            {
                                                if (Convert.ToString(MRPRelease[MRPIndex]) != "")
                                                {
                                                    MRPID = Convert.ToString(MRPRelease[MRPIndex]);
                                                    break;
                                                }
                                            }

                                            // Flushed before each action's UPDATE so the work
                                            // order can be found in TINDENT.
                                            GenericIndentDAL.SessionFlush();
                                            Query1 = @" UPDATE TPEGGING
SET    GENERATEDOBJECTHEADERTYPEID = -1899997569,
       GENERATEDOBJECTHEADERID = VV.INDENTID
FROM  (SELECT INDENTID
       FROM   TINDENT
       WHERE  1 = 1
              AND BIZTRANSACTIONTYPEID = :biztransactiontypeid
              AND OUID = :ouid
             AND PERIODID = :periodid
             AND INDENTNUMBER = ':indentnumber')VV, MMASTERSCHEDULEDETAIL b
WHERE  TPEGGING.MRPACTIONID = :mrpactionid 
AND TPEGGING.TOPMASTERSCHEDULEDETAILID=b.MASTERSCHEDULEDETAILID
and b.ALLOCATIONID=:allocationid
";

                                        Query1 = Query1.Replace(":mrpactionid", ActionDTOs[b].MRPActionId.ToString());
                                        Query1 = Query1.Replace(":biztransactiontypeid", BizTransactionTypeId.ToString());
                                        Query1 = Query1.Replace(":ouid", LoginDTO.WorkOUId.ToString());
                                        Query1 = Query1.Replace(":periodid", LoginDTO.WorkPeriodId.ToString());
                                        Query1 = Query1.Replace(":indentnumber", MRPID.Replace(" ", "").Replace("'", "''"));
                                        // Each action's own allocation limits which pegging rows
                                        // are linked.
                                        Query1 = Query1.Replace(":allocationid", ActionDTOs[b].AllocationId.ToString());
                                        GenericIndentDAL.ExceuteQuery(Query1, LoginDTO, null);
                                        }

                                        // One commit covers the group's work order, status changes
                                        // and pegging links.
                                        GenericIndentDAL.Commit();
                                    }
                                }
                                catch (Exception SystemException)
                                {
                                    // The failure line names the plan item of the group's last
                                    // action.
                                    if (SystemException.InnerException != null)
                                        ReturnString = ReturnString + "\r\nNot done for " + ActionUniqueDTOs[j].PlanItemName + " because " + SystemException.InnerException.Message.ToString() + "\r\n";
                                    else
                                        ReturnString = ReturnString + "\r\nNot done for " + ActionUniqueDTOs[j].PlanItemName + " because " + SystemException.Message.ToString() + "\r\n";
                                    // Only this group's session is rolled back, and the loop moves
                                    // on.
                                    GenericIndentDAL.Rollback();
                                }
                            }
                        }
                    }
                }

                // The main session holds only the reads. The documents are committed in the
                // sessions for each party, allocation or action above.
                GenericMRPActionDAL.Commit();
                // The text holds one line per raised document and one Not done for line per failed
                // group or action.
                return ReturnString;
            }
            catch (System.Exception SystemException)
            {
                // Only failures outside the per-group try blocks reach here. Documents already
                // committed in their own sessions are not undone.
                if (GenericMRPActionDAL != null)
                    GenericMRPActionDAL.Rollback();
                throw SystemException;
            }
            finally
            {
                // The finally only drops references. Each session was already committed or rolled
                // back above.
                GenericMRPActionDAL = null;
                GenericIndentDAL = null;
                IMMHeadLib = null;
                CFF = null;
                GenericParty = null;
                IMMHeadBLL = null;
                IIndentBLL = null;
            }
        }

        /// <summary>
        /// Completion handler for the background release. It only logs, since the worker has
        /// already sent the mail.
        /// </summary>
        void getresultImportExport_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // An error takes precedence over cancellation, and success is logged only when
                // neither is set.
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Informational);
                }
                else
                {
                    LoggingDTO.Write("Exceute Post Finsihed>>"  , FrameworkEnumDTO.LogLevel.Informational);
                }

            }
            catch (Exception SystemException)
            {
                // A failure while logging is logged at Informational level and then rethrown from
                // the handler.
                LoggingDTO.Write(SystemException.Message, FrameworkEnumDTO.LogLevel.Informational);
                throw SystemException;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
#endregion

        #region AssignResourceDate
        /// <summary>
        /// Asks the indent DAL for scheduled start and end times on the given routing, worked back
        /// from EndDateTime. The times are copied onto every resource line of the matching indent.
        /// </summary>
        public List<IndentDTO> AssignResourceDate(List<IndentDTO> TempDTO, int RoutingId, DateTime EndDateTime, LoginDTO LoginDTO)
        {
            // IndentDAL is created directly, and no session is opened or committed here.
            IndentDAL IndentDAL = new IndentDAL();
            try
            {
                // A routing id of -1 means the item has no routing, so there is nothing to
                // schedule and the list is returned as it was.
                if (RoutingId == -1)
                {
                    return TempDTO;
                }

                // The criteria tree has one section with three or four attribute filters.
                CriteriaDTO CriteriaDTO = new CriteriaDTO();
                List<SectionCriteriaDTO> SectionCriteriaDTOList = new List<SectionCriteriaDTO>();
                SectionCriteriaDTO SectionCriteriaDTO = new SectionCriteriaDTO();
                List<AttributesCriteriaDTO> AttributesCriteriaDTOList = new List<AttributesCriteriaDTO>();
                AttributesCriteriaDTO AttributesCriteriaDTO = new AttributesCriteriaDTO();


                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "RoutingId";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                // RoutingId is the item's routing id passed by the caller.
                AttributesCriteriaDTO.FieldValue = RoutingId;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);

                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                AttributesCriteriaDTO.FieldName = "EndDate";
                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                // EndDateTime is passed as given, including any time of day.
                AttributesCriteriaDTO.FieldValue = EndDateTime;
                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);

                {
                    AttributesCriteriaDTO = new AttributesCriteriaDTO();
                    AttributesCriteriaDTO.FieldName = "FixedType";
                    AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                    // The scheduling request always asks for backward scheduling from EndDateTime.
                    // The caller passes the planned start date as that end.
                    AttributesCriteriaDTO.FieldValue = Convert.ToInt32(FrameworkEnumDTO.MMEnums.BackWard);
                    AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);
                }

                // The required quantity is taken only from the first detail of the first indent,
                // and only when it is positive. Otherwise the criterion is left out.
                if (TempDTO.Count > 0)
                {
                    // Each level is checked so that a list without indents or details skips the
                    // quantity filter instead of failing.
                    if (TempDTO[0].IndentDetailArray != null)
                    {
                        if (TempDTO[0].IndentDetailArray.Count > 0)
                        {
                            if (TempDTO[0].IndentDetailArray[0].IndentDetailPlannedQuantity > 0)
                            {
                                AttributesCriteriaDTO = new AttributesCriteriaDTO();
                                AttributesCriteriaDTO.FieldName = "ReqQty";
                                AttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EqualTo;
                                // Only the first detail's quantity is sent, even when the list
                                // holds several indents.
                                AttributesCriteriaDTO.FieldValue = TempDTO[0].IndentDetailArray[0].IndentDetailPlannedQuantity;
                                AttributesCriteriaDTOList.Add(AttributesCriteriaDTO);
                            }

                        }
                    }
                }

                SectionCriteriaDTO.AttributesCriteriaList = AttributesCriteriaDTOList;
                SectionCriteriaDTOList.Add(SectionCriteriaDTO);
                CriteriaDTO.SectionCriteriaList = SectionCriteriaDTOList;



                // The returned rows are matched to the indents by position.
                var AutoRoutingDTOs = IndentDAL.GetAutoRoutingDateTime(CriteriaDTO, LoginDTO);
                // Dates are copied only when the scheduler returns exactly one row per indent,
                // matched by position. If the counts differ, the indents come back without any
                // date changes.
                if (AutoRoutingDTOs.Count == TempDTO.Count)
                {
                    for (int i = 0; i < AutoRoutingDTOs.Count; i++)
                    {
                        // Every detail and every resource of indent i gets the same start and end
                        // from row i.
                        for (int j = 0; j < TempDTO[i].IndentDetailArray.Count; j++)
                        {
                            for (int k = 0; k < TempDTO[i].IndentDetailArray[j].IndentResourceArray.Count; k++)
                            {
                                // The start date keeps only the day, through a dd-MMM-yyyy round
                                // trip.
                                TempDTO[i].IndentDetailArray[j].IndentResourceArray[k].IndentResourcePlanStartDate = Convert.ToDateTime(AutoRoutingDTOs[i].StartTime.ToString("dd-MMM-yyyy"));
                                // Start and end times are stored as minutes past midnight. For
                                // example, 14:35 becomes 14 * 60 + 35 = 875, which fits in Int16
                                // because the largest value is 1439.
                                TempDTO[i].IndentDetailArray[j].IndentResourceArray[k].IndentResourcePlanStartTime = Convert.ToInt16((AutoRoutingDTOs[i].StartTime.Hour * 60 + AutoRoutingDTOs[i].StartTime.Minute));
                                TempDTO[i].IndentDetailArray[j].IndentResourceArray[k].IndentResourcePlanEndDate = Convert.ToDateTime(AutoRoutingDTOs[i].EndTime.ToString("dd-MMM-yyyy"));
                                // The end time uses the same minutes-past-midnight form, so 23:59
                                // gives 1439.
                                TempDTO[i].IndentDetailArray[j].IndentResourceArray[k].IndentResourcePlanEndTime = Convert.ToInt16(AutoRoutingDTOs[i].EndTime.Hour * 60 + AutoRoutingDTOs[i].EndTime.Minute);
                            }
                        }
                    }
                }

                // The same list object is returned, changed in place.
                return TempDTO;
            }
            catch (System.Exception SystemException)
            {
                throw SystemException;
            }
            finally
            {
                IndentDAL = null;
            }
        }
        #endregion

        #region IndetFormingInCaseOfNesting
        /// <summary>
        /// Method to Form Indent In Case Of Nesting
        /// </summary>
        /// <param name="BiztransactionTypeId">BiztransactionTypeId</param>
        /// <param name="NestingPlanId">Nesting Plan Id</param>
        /// <param name="Quantity">Quantity</param>
        /// <param name="LoginDTO">Login DTO</param>
        /// <returns></returns>
        private List<IndentDTO> IndetFormingInCaseOfNesting(Int32 BiztransactionTypeId, Int32 NestingPlanId, Double Quantity, IGenericLazyLoadingFrameDAL GenericIndent, LoginDTO LoginDTO)
        {
            // Builds a single work order with one detail and one material line, both for the
            // nesting plan's sheet item. It is called when routing returns no work order for a
            // nesting plan.
            try
            {
                List<IndentDTO> IndentDTOs = new List<IndentDTO>();
                // The plan is read through the caller's session, the same one that later saves the
                // work order.
                var NestingPlan = GenericIndent.Get<NestingPlan>(NestingPlanId, LoginDTO);
                IndentDTO IndentDTO = new IndentDTO();
                // The process and work centre come from the first operation (SLNO 1) of the
                // routing version that is valid today, across the items of the nesting plan. MAX
                // reduces this to a single row.
                String Query = @"select
MAX(e.PROCESSID) as ProcessId,MAX(e.workcenterid) as WorkCenterId
from
TNESTINGPLANDETAIL a,mitem b ,MROUTING c,MROUTINGVERSION d, MROUTINGVERSIONDETAIL e
where a.NESTINGPLANID=:nestingplanid
and a.ITEMID=b.ITEMID
and b.ROUTINGID=c.ROUTINGID
and c.ROUTINGID=d.ROUTINGID
and d.ROUTINGVERSIONID=e.ROUTINGVERSIONID
and d.FROMDATE<=getdate() and d.TODATE>=getdate()
and e.SLNO=1
";
                Query = Query.Replace(":nestingplanid", NestingPlanId.ToString());
                // The routing row supplies the header's process and work centre.
                var RoutingDetailDTOs = GenericIndent.ExceuteSelectQuery<RoutingVersionDetailDTO>(Query, LoginDTO);
                IndentDTO.BizTransactionTypeId = BiztransactionTypeId;
                // The header is a work order with Manual indent type, in the active version.
                IndentDTO.IndentNature = Convert.ToByte(FrameworkEnumDTO.MMEnums.IndentNature.WorkOrder);
                IndentDTO.OUId = LoginDTO.WorkOUId;
                // Change reason, party branch and receiver are set to -1.
                IndentDTO.ChangeReasonId = -1;
                // All header dates default to the current UTC time. The callers then overwrite
                // them with the planned order date.
                IndentDTO.IndentExpectedCompletionDate = DateTime.UtcNow;
                IndentDTO.IndentExpectedFirstDeliveryDate = DateTime.UtcNow;
                IndentDTO.IndentIndentDate = DateTime.UtcNow;
                IndentDTO.IndentIndentType = Convert.ToByte(FrameworkEnumDTO.FrameworkEnum.GENERATIONMECHANISM.Manual);
                IndentDTO.IndentReferenceDate = DateTime.UtcNow;
                IndentDTO.IndentReferenceNumber = "";
                IndentDTO.IndentVersion = Convert.ToInt16(FrameworkEnumDTO.FrameworkEnum.DataState.ActiveVersion);
                IndentDTO.PartyBranchId = -1;
                // Period and OU come from the login's working values.
                IndentDTO.PeriodId = LoginDTO.WorkPeriodId;
                // If no routing row is found, the process and work centre are set to -1 instead of
                // failing.
                if (RoutingDetailDTOs.Count > 0)
                {
                    IndentDTO.ProcessId = RoutingDetailDTOs[0].ProcessId;
                    IndentDTO.WorkCenterId = RoutingDetailDTOs[0].WorkCenterId;
                }
                else
                {
                    IndentDTO.ProcessId = -1;
                    IndentDTO.WorkCenterId = -1;
                }
                IndentDTO.ReceivedbyId = -1;//Creator Id

                IndentDetailDTO IndentDetailDTO = new IndentDetailDTO();
                // The only detail has serial number 1 and is not linked to another object.
                IndentDetailDTO.IndentDetailSlNo = Convert.ToInt16(1);
                IndentDetailDTO.MMDetailId = -1;
                IndentDetailDTO.LinkTypeId = Convert.ToInt32(FrameworkEnumDTO.FrameworkEnum.ObjectLinkType.NotLinked);
                IndentDetailDTO.ItemId = NestingPlan.SheetItem.Id;
                IndentDetailDTO.SKUId = NestingPlan.SheetSKU.Id;
                // RoutingId and RoutingDetailId are -1, so IndentResourceAssignment skips this
                // detail and gives it no resources.
                IndentDetailDTO.RoutingId = -1;
                // The work order is raised against the sheet item of the nesting plan, not against
                // the parts that are nested on it.
                IndentDetailDTO.IndentDetailPlannedQuantity = Quantity;
                // The detail rate is fixed at 1.
                IndentDetailDTO.IndentDetailRate = 1;
                IndentDetailDTO.RoutingDetailId = -1;
                // The nesting plan id is also stored on the detail.
                IndentDetailDTO.NestingPlanId = NestingPlanId;

                // The allotment fields tie the detail to stock allocation under the work order's
                // own transaction type.
                IndentDetailDTO.AllotedBizTransactionClassId = Convert.ToInt32(FrameworkEnumDTO.AdminEnums.BIZTransactionClassAdminEnum.AllocateStock);
                IndentDetailDTO.AllotedBizTransactionTypeId = IndentDTO.BizTransactionTypeId;
                IndentDetailDTO.AllotedHeaderObjectId = Convert.ToInt32(FrameworkEnumDTO.MMEnums.MMHeadObjects.Indent);
                IndentDetailDTO.AllotedObjectId = Convert.ToInt32(FrameworkEnumDTO.MMEnums.MMEnum.WorkOrderNo);

                IndentMaterialDTO IndentMaterialDTO = new IndentMaterialDTO();
                IndentMaterialDTO.IndentMaterialSlNo = Convert.ToInt16(1);
                IndentMaterialDTO.IndentMaterialAdjustQuantity = 0;
                // Material quantities are the nested quantity times the sheet weight. For example,
                // 4 sheets at 12.5 gives 50 for the final, net, process-for and total quantities.
                IndentMaterialDTO.IndentMaterialFinalQuantity = Quantity * NestingPlan.SheetWeight;
                IndentMaterialDTO.IndentMaterialLevel = 0;
                // RequiredPer is 1. When ReAssignQuantityBasedOnWip recomputes the materials, each
                // quantity becomes the planned quantity times 1 in place of the sheet-weight
                // product.
                IndentMaterialDTO.IndentMaterialMaterialRequiredPer = 1;
                IndentMaterialDTO.IndentMaterialMaterialSlNo = 1;
                IndentMaterialDTO.IndentMaterialNetQuantity = Quantity * NestingPlan.SheetWeight;
                IndentMaterialDTO.IndentMaterialProcessForQty = Quantity * NestingPlan.SheetWeight;
                IndentMaterialDTO.IndentMaterialTotalQuantity = Quantity * NestingPlan.SheetWeight;
                // The material is of type ACT, at level 0, with no waste and no adjustment.
                IndentMaterialDTO.IndentMaterialType = Convert.ToByte(FrameworkEnumDTO.MMEnums.MaterialType.ACT);
                IndentMaterialDTO.IndentMaterialWastePercentage = 0;
                IndentMaterialDTO.ItemId = NestingPlan.SheetItem.Id;
                IndentMaterialDTO.ProcessForItemId = NestingPlan.SheetItem.Id;
                // Process and UOM are -1 on the material line.
                IndentMaterialDTO.ProcessId = -1;
                IndentMaterialDTO.SKUId = NestingPlan.SheetSKU.Id;
                IndentMaterialDTO.UOMId = -1;

                IndentMaterialDTO.AllotedBizTransactionClassId = Convert.ToInt32(FrameworkEnumDTO.AdminEnums.BIZTransactionClassAdminEnum.AllocateStock);
                IndentMaterialDTO.AllotedBizTransactionTypeId = IndentDTO.BizTransactionTypeId;
                IndentMaterialDTO.AllotedHeaderObjectId = Convert.ToInt32(FrameworkEnumDTO.MMEnums.MMHeadObjects.Indent);
                IndentMaterialDTO.AllotedObjectId = Convert.ToInt32(FrameworkEnumDTO.MMEnums.MMEnum.WorkOrderDetailNo);
                // The detail and material lists are added to here, so they must already exist on
                // newly created DTOs.
                IndentDetailDTO.IndentMaterialArray.Add(IndentMaterialDTO);

                IndentDTO.IndentDetailArray.Add(IndentDetailDTO);
                IndentDTOs.Add(IndentDTO);
                
                // The list always holds exactly one work order.
                return IndentDTOs;
            }
            catch (System.Exception SystemException)
            {
                throw SystemException;
            }
        }
        #endregion

        #region IndentResourceAssignment

        /// <summary>
        /// Method to Assign Resources To Indents
        /// </summary>
        /// <param name="IndentDTO">Indent DTO as Input</param>
        /// <param name="LoginDTO">Login DTO</param>
        ///  <returns>Returns indent dto</returns>
        private List<IndentDTO> IndentResourceAssignment(List<IndentDTO> IndentDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericIndent,Int32 MRPId)
        {
            // IndentLib is used only for CalcDate.
            IndentLib IIndentLib = new IndentLib();
            // Replaced by each bill-of-resource lookup below.
            IList<BillOfResource> BOMVIARDTOList = new List<BillOfResource>();

            try
            {                
                for (int i = 0; i < IndentDTOs.Count; i++)
                {
                    // Changes go to the same object held in the list, so the returned list is the
                    // input list.
                    IndentDTO IndentDTO = IndentDTOs[i];
                    for (int j = 0; j < IndentDTO.IndentDetailArray.Count; j++)
                    {
                        // Details with RoutingDetailId -1 keep their existing resources and
                        // release status.
                        if(IndentDTO.IndentDetailArray[j].RoutingDetailId!=-1)
                        {
                            // The routing detail gives the work centre, the lead time and its
                            // unit.
                            var RoutingDetail = GenericIndent.Get<RoutingVersionDetail>(IndentDTO.IndentDetailArray[j].RoutingDetailId, LoginDTO);
                            // A routing detail without a work centre is skipped too.
                            if(RoutingDetail.WorkCenter.Id != -1)
                            {
                                // Bills of resource are looked up first by work centre. Only if
                                // none are found does the lookup fall back to those tied to the
                                // routing detail.
                                BOMVIARDTOList = GenericIndent.GetCondition<BillOfResource>("WorkCenter.Id", RoutingDetail.WorkCenter.Id, OperationType.Equal, LoginDTO);
                                if(BOMVIARDTOList.Count == 0)
                                {
                                    BOMVIARDTOList = GenericIndent.GetCondition<BillOfResource>("RoutingDetail.Id", RoutingDetail.Id, OperationType.Equal, LoginDTO);
                                }

                                List<IndentResourceDTO> ListIndentResourceDTO = new List<IndentResourceDTO>();
                                // One resource line is made for each bill of resource, numbered
                                // from 1.
                                for (int k = 0; k < BOMVIARDTOList.Count; k++)
                                {
                                    IndentResourceDTO IndentResourceDTO = new IndentResourceDTO();
                                    // Convert.ToByte throws OverflowException past 255, so more
                                    // than 255 bills for one detail fail the whole assignment.
                                    IndentResourceDTO.IndentResourceSlNo = Convert.ToByte(k + 1);
                                    IndentResourceDTO.BillofResourceId = BOMVIARDTOList[k].Id;
                                    IndentResourceDTO.ResourceTypeId = BOMVIARDTOList[k].ResourceType.Id;
                                    // Employee, machine, resource and calendar detail are all set
                                    // to -1.
                                    IndentResourceDTO.EmployeeId = -1;
                                    IndentResourceDTO.MachineId = -1;

                                    // ManLeadTime is in minutes for the whole planned quantity,
                                    // rounded to two decimals.
                                    Double ManLeadTime = 0;
                                    // The lead time is converted into minutes for the planned
                                    // quantity. For example, quantity 5 at 2 hours each is 5 * 2 *
                                    // 60 under the Hours branch. For Minutes, 5 * 2 = 10. For
                                    // Days, it is multiplied by 24 * 60. If the unit matches none
                                    // of these branches, the lead time stays 0.
                                    if (RoutingDetail.LeadTimeUOM == Convert.ToInt32(FrameworkEnumDTO.FrameworkEnum.TimeUOM.Hours))
                                    {
                                        ManLeadTime = Math.Round(IndentDTO.IndentDetailArray[j].IndentDetailPlannedQuantity * RoutingDetail.ManufacturingLeadTime * 60, 2);
                                    }
                                    else if (RoutingDetail.LeadTimeUOM == Convert.ToInt32(FrameworkEnumDTO.FrameworkEnum.TimeUOM.Minutes))
                                    {
                                        ManLeadTime = Math.Round(IndentDTO.IndentDetailArray[j].IndentDetailPlannedQuantity * RoutingDetail.ManufacturingLeadTime, 2);
                                    }
                                    else if (RoutingDetail.LeadTimeUOM == Convert.ToInt32(FrameworkEnumDTO.FrameworkEnum.TimeUOM.Seconds))
                                    {
                                        // Seconds are divided by 60, so quantity 5 at 30 seconds
                                        // gives 2.5 minutes.
                                        ManLeadTime = Math.Round(IndentDTO.IndentDetailArray[j].IndentDetailPlannedQuantity * RoutingDetail.ManufacturingLeadTime / 60, 2);
                                    }
                                    else if (RoutingDetail.LeadTimeUOM == Convert.ToInt32(FrameworkEnumDTO.FrameworkEnum.TimeUOM.Days))
                                    {
                                        ManLeadTime = Math.Round(IndentDTO.IndentDetailArray[j].IndentDetailPlannedQuantity * RoutingDetail.ManufacturingLeadTime * 24 * 60, 2);
                                    }
                                    else if (RoutingDetail.LeadTimeUOM == Convert.ToInt32(FrameworkEnumDTO.FrameworkEnum.TimeUOM.Weeks))
                                    {
                                        // Weeks use 7 * 24 * 60 = 10080 minutes each, so quantity
                                        // 2 at 1 week gives 20160.
                                        ManLeadTime = Math.Round(IndentDTO.IndentDetailArray[j].IndentDetailPlannedQuantity * RoutingDetail.ManufacturingLeadTime * 7 * 24 * 60, 2);
                                    }

                                    // The end time is found on the work centre's calendar,
                                    // starting from the indent date, and is then moved by the
                                    // database offset in minutes before being split into a date
                                    // and a minutes-past-midnight time.
                                    DateTime ResourceReleaseTime = IIndentLib.CalcDate(RoutingDetail.WorkCenter.Id, IndentDTO.IndentIndentDate, 0, Convert.ToInt32(ManLeadTime), LoginDTO);
                                    // DatabaseOffset is added as minutes, so a negative offset
                                    // moves the time earlier.
                                    ResourceReleaseTime = ResourceReleaseTime.AddMinutes(LoginDTO.DatabaseOffset);
                                    // Convert.ToInt32 rounds the fractional minutes to the nearest
                                    // whole number, with halves going to the even number.
                                    IndentResourceDTO.IndentResourcePlanDuration =Convert.ToInt32(ManLeadTime);
                                    // The start is the indent date at time 0, which is midnight.
                                    IndentResourceDTO.IndentResourcePlanStartDate = IndentDTO.IndentIndentDate;
                                    IndentResourceDTO.IndentResourcePlanStartTime = Convert.ToInt16(0);
                                    // The TimeSpan keeps seconds, so 08:30:45 gives 510.75
                                    // minutes, which Convert.ToInt16 rounds to 511.
                                    TimeSpan ts = new TimeSpan(ResourceReleaseTime.Hour, ResourceReleaseTime.Minute, ResourceReleaseTime.Second);
                                    // The end date keeps only the day, through a yyyy-MM-dd round
                                    // trip.
                                    IndentResourceDTO.IndentResourcePlanEndDate = Convert.ToDateTime(ResourceReleaseTime.ToString("yyyy-MM-dd"));
                                    IndentResourceDTO.IndentResourcePlanEndTime = Convert.ToInt16(ts.TotalMinutes);
                                    IndentResourceDTO.ResourceId = -1;
                                    IndentResourceDTO.CalendarDetailId = -1;

                                    ListIndentResourceDTO.Add(IndentResourceDTO);
                                }

                                // Any resource list the detail already had is replaced.
                                IndentDTO.IndentDetailArray[j].IndentResourceArray = ListIndentResourceDTO;
                                // The release status is set only when at least one resource was
                                // assigned. A detail with no resources keeps the status it already
                                // had.
                                if(ListIndentResourceDTO.Count>0)
                                {
                                    // An MRP id of -1 is passed in when resources are assigned
                                    // during an ordinary save, and it always marks the detail as
                                    // not released. Otherwise the MRP's auto-release flag decides
                                    // between not released and ready for release.
                                    if(MRPId==-1)
                                    {
                                        IndentDTO.IndentDetailArray[j].IndentDetailReleaseStatus = Convert.ToByte(FrameworkEnumDTO.MMEnums.IndentRelease.NotReleased);
                                    }
                                    else
                                    {
                                        // The MRP row is read for each detail that gets resources.
                                        var MRP = GenericIndent.Get<MRP>(MRPId, LoginDTO);
                                        if(MRP.IsAutoRelease==0)
                                        {
                                            IndentDTO.IndentDetailArray[j].IndentDetailReleaseStatus = Convert.ToByte(FrameworkEnumDTO.MMEnums.IndentRelease.NotReleased);
                                        }
                                        else
                                        {
                                            IndentDTO.IndentDetailArray[j].IndentDetailReleaseStatus = Convert.ToByte(FrameworkEnumDTO.MMEnums.IndentRelease.ReadyForRelease);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Returns the list it was given.
                return IndentDTOs;
            }
            catch (System.Exception SystemException)
            {
                throw SystemException;
            }
        }

        /// <summary>
        /// FUnction To Assign Resoucre During Save
        /// </summary>
        /// <param name="IndentDTO">The Final Indent DTO To be Saved</param>
        /// <param name="LoginDTO">The Login DTO</param>
        /// <param name="GenericIndent">The Generic Indent DAl For Operation Done</param>
        /// <returns></returns>
        public IndentDTO AssignIndentResoucreDuringSave(IndentDTO IndentDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericIndent)
        {
            List<IndentDTO> IndentDTOs = new List<IndentDTO>();
            try
            {
                // The single indent is wrapped in a list so the list-based assignment can be
                // reused.
                IndentDTOs.Add(IndentDTO);
                // The resource assignment is reused with MRP id -1, so resources assigned during a
                // save always leave the detail not released.
                IndentDTOs = IndentResourceAssignment(IndentDTOs, LoginDTO, GenericIndent, -1);
                // The returned object is the same indent that was passed in, changed in place.
                return IndentDTOs[0];
            }
            catch (System.Exception SystemException)
            {
                throw SystemException;
            }
            finally
            {
                IndentDTOs = null;
            }
        }
#endregion

        #region ReAssignQuantityBasedOnWip

        /// <summary>
        /// Method to ReAssign Quantity Based On WIP
        /// </summary>
        /// <param name="IndentDTO">Indent DTO as Input</param>
        /// <param name="LoginDTO">Login DTO</param>
        ///  <returns>Returns indent dto</returns>
        public List<IndentDTO> ReAssignQuantityBasedOnWip(List<IndentDTO> IndentDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericMRPActionDAL = null;
            try
            {
                // This method opens and commits its own session, separate from the session the
                // caller uses to save the work order.
                GenericMRPActionDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // This first pass only reads WIP onto each detail. The planned quantities change
                // in the second pass.
                for (int i = 0; i < IndentDTOs.Count; i++)
                {
                    for (int j = 0; j < IndentDTOs[i].IndentDetailArray.Count; j++)
                    {
                        if (IndentDTOs[i].IndentDetailArray[j].SKUId != -1)
                        {
                            // Unlinked good and rework WIP are summed per item and SKU for the
                            // working OU. Lines with SKU -1 are skipped and keep whatever WIP
                            // values they already carried.
                            String Query = @"Select 
              a.itemid as ItemId,
              a.skuid as SKUId,
              CAST(sum(a.UNLINKEDWIPGOODQUANTITY) AS DOUBLE PRECISION) as  StockPositionUnLinkedWIPGoodQuantity,
              CAST(sum(a.UNLINKEDWIPREWORKQUANTITY) AS DOUBLE PRECISION) as StockPositionUnLinkedWIPReworkQuantity
            from 
              tstockposition a
            where
            1=1 
";
                            // Item, SKU and OU ids are appended as numbers to the query text.
                            Query = Query + " AND a.ITEMID=" + IndentDTOs[i].IndentDetailArray[j].ItemId.ToString();
                            Query = Query + " AND a.SKUID=" + IndentDTOs[i].IndentDetailArray[j].SKUId.ToString();
                            Query = Query + " AND a.OUID=" + LoginDTO.WorkOUId.ToString();
                            Query += " GROUP BY   a.ITEMID,  a.SKUID ";

                            var MRPActionWIPDTOs = GenericMRPActionDAL.ExceuteSelectQuery<StockPositionDTO>(Query, LoginDTO);
                            // With no stock position row, the detail keeps the WIP values it
                            // already had.
                            if (MRPActionWIPDTOs.Count > 0)
                            {
                                IndentDTOs[i].IndentDetailArray[j].StockPositionUnLinkedWIPGoodQuantity = MRPActionWIPDTOs[0].StockPositionUnLinkedWIPGoodQuantity;
                                IndentDTOs[i].IndentDetailArray[j].StockPositionUnLinkedWIPReworkQuantity = MRPActionWIPDTOs[0].StockPositionUnLinkedWIPReworkQuantity;
                            }
                        }
                    }
                }

                int Count = IndentDTOs.Count;
                // The running total is never reset, so it also builds up across details inside one
                // indent. Detail 1 is reduced by detail 0's WIP as well as its own.
                double StockPositionUnLinkedWIPGoodQuantity = 0;

                // The loop runs from the last indent back to the first and keeps a running total
                // of unlinked good WIP, so WIP found on later indents is also subtracted from
                // earlier ones. For example, if the last indent has planned 10 with WIP 4 and the
                // one before has planned 6 with WIP 3, the last becomes 6 and the earlier one gets
                // 6 - 7, which is not above zero, so it becomes 0.
                for (int i = Count - 1; i > -1; i--)
                {
                    for (int j = 0; j < IndentDTOs[i].IndentDetailArray.Count; j++)
                    {
                        StockPositionUnLinkedWIPGoodQuantity = StockPositionUnLinkedWIPGoodQuantity + IndentDTOs[i].IndentDetailArray[j].StockPositionUnLinkedWIPGoodQuantity;
                        // Only a positive remainder is kept. Otherwise the planned quantity is set
                        // to zero rather than allowed to go negative, and the allotted good
                        // quantity is left unchanged.
                        if ((IndentDTOs[i].IndentDetailArray[j].IndentDetailPlannedQuantity - StockPositionUnLinkedWIPGoodQuantity) > 0)
                        {
                            IndentDTOs[i].IndentDetailArray[j].IndentDetailPlannedQuantity = IndentDTOs[i].IndentDetailArray[j].IndentDetailPlannedQuantity - StockPositionUnLinkedWIPGoodQuantity;
                            // The allotted good quantity is this detail's own WIP, not the running
                            // total. Planned 10 with WIP 4 becomes planned 6 with 4 allotted.
                            IndentDTOs[i].IndentDetailArray[j].IndentDetailAllotedGoodQuantity = IndentDTOs[i].IndentDetailArray[j].StockPositionUnLinkedWIPGoodQuantity;
                        }
                        else
                        {
                            // A detail brought to 0 keeps a planned quantity of 0, and its
                            // materials become 0 in the next pass.
                            IndentDTOs[i].IndentDetailArray[j].IndentDetailPlannedQuantity = 0;
                        }
                    }
                }

                for (int i = 0; i < IndentDTOs.Count; i++)
                {
                    for (int j = 0; j < IndentDTOs[i].IndentDetailArray.Count; j++)
                    {
                        for (int k = 0; k < IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray.Count; k++)
                        {
                            // Material quantities are worked out again from the reduced planned
                            // quantity, so they must run after the WIP reduction above. For
                            // example, planned 6 with required-per 2.5 gives 15 for the required,
                            // total, net and final quantities.
                            IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentMaterialRequiredQuantity = IndentDTOs[i].IndentDetailArray[j].IndentDetailPlannedQuantity * IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentMaterialMaterialRequiredPer;
                            IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentMaterialTotalQuantity = IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentMaterialRequiredQuantity;
                            IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentMaterialNetQuantity = IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentMaterialRequiredQuantity;
                            IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentMaterialFinalQuantity = IndentDTOs[i].IndentDetailArray[j].IndentMaterialArray[k].IndentMaterialRequiredQuantity;
                        }
                    }
                }

                // The session only read stock positions, so nothing is written by this commit.
                GenericMRPActionDAL.Commit();
                return IndentDTOs;
            }
            catch (System.Exception SystemException)
            {
                // Rollback runs only if the session was created. The caller's own session is not
                // affected.
                if (GenericMRPActionDAL != null)
                    GenericMRPActionDAL.Rollback();
                throw SystemException;
            }
        }
        #endregion

        #region [Member Functions - onSave]

        #endregion

        #endregion [Member Functions]

    }
}

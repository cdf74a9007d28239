/*
 * Saves, reads, deletes and lists posting-position records through a generic data-access session,
 * and keeps workflow variable tables in step with newly numbered records. Save checks a DTO
 * against the login's unit and period and the period's date range, converts it to a persistent
 * object, fills display names for the event log, numbers and stores it, and then sets its
 * reference to its own key. PostMultiSave runs Save for many DTOs inside one shared session and
 * commits once. A session supplied by the caller makes Save skip its own commit and its workflow
 * update, leaving both to the caller. Get, Delete and GetSelectList each open, commit or roll back
 * their own session and return JSON or a message, while UpdateIdentityNumberinActivitiTable writes
 * a new key into matching workflow variables after success or deletes those workflow rows after a
 * failed insert.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

using Evrenia.FrameworkDAL.Poco.Gcm;

using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;

using TalraVia.DTO.PostingPosition;

using Evrenia.AdminDAL.Poco;
using Evrenia.AdminDAL.DTO.BIZTransactionType;

using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.AdminDAL.CustomeCode.BizTransactionType;
using Evrenia.FrameworkDAL.DTO.Event;

using Evrenia.PayrollDAL.Poco;
using Evrenia.AccountsDAL.Poco;

#endregion


namespace Evrenia.MMBLL.PostingPosition
{

    /// <summary>
    /// Holds no fields, so each call builds its own helpers and its own session, unless a session
    /// is handed to Save.
    /// </summary>
    public class PostingPositionBLL : IPostingPositionBLL
    {

        #region Save method
        /// <summary>
        /// This method is used to save PostingPosition
        /// </summary>
        /// <param name="PostingPositionDTO"> PostingPositionDTO as input</param>
        /// <param name="LoginDTO"> LoginDTO as input</param>
        /// <param name="ParamsGenericLazy"> Shared session as input (optional)</param>
        /// <returns>Id as int </returns>
        /// <exception cref="MethodNotAllowedException">Thrown when specified method cannot be called</exception>
        public int Save(PostingPositionDTO PostingPositionDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL ParamsGenericLazy = null)
        {
            // Stays null until the unit and period checks pass, so a failure before that point
            // reaches the catch block with nothing to roll back.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;
            ICommonFunctionFrameDAL CommonFunctionObj = new CommonFunctionFrameDAL();
            TalraVia.Poco.PostingPosition PostingPositionObj = null;
            IList<Period> PeriodPocoList = null;
            BIZTransactionTypeDTO BIZTransactionTypeDTOObj = null;
            IBizTransactionTypeDAL BizTransactionTypeDALObj = new BizTransactionTypeDAL();
            IVnoGenerationDLL VnoGenerationDLLObj = new VnoGenerationDLL();

            IList<PostingPositionDTO> SelectList = null;
            string SqlQuery = "";
            // Set only on the insert path and passed to the workflow update; on the update path it
            // stays 0, but the workflow call is made only for inserts.
            int Id = 0;
            AutoNumberDTO AutoNumberDTOObj = new AutoNumberDTO();

            IFillFrameDLLEventLogDTO FillEventLogObj = new FillFrameDLLEventLogDTO();
            // The returned key: read back from the database after an insert, or taken from the
            // converted object's Id on an update.
            int PostingPositionid = 0;
            try
            {
                #region PostingPosition Creation Processes
                // The two PostingTypeId constants mark the types that must have no predecessor, so
                // PreviousPostingPositionId must be -1 for them, and every other type must name
                // one. For example, one of these types with PreviousPostingPositionId 42 is
                // rejected, and any other type with -1 is rejected.
                if (PostingPositionDTO.PostingTypeId == -1199999698 || PostingPositionDTO.PostingTypeId == -1199999694)
                {
                    if (!(PostingPositionDTO.PreviousPostingPositionId == -1))
                    {
                        throw new MethodNotAllowedException("Previous Posting can not be selected in case of New or Temporary posting..");
                    }
                }
                else
                {
                    if (PostingPositionDTO.PreviousPostingPositionId == -1)
                    {
                        throw new MethodNotAllowedException("Posting position other than new and temporary Posting must have previous posting..");
                    }
                }


                //Must for OU ID
                if (!(PostingPositionDTO.OUId == LoginDTO.WorkOUId))
                {
                    // The DTO must target the organisation unit the user is currently working in.
                    throw new MethodNotAllowedException("Login Ou and Request Ou does not match..");
                }
                // The period must also be the login's working period, which is the period whose
                // dates are checked below.
                if (!(PostingPositionDTO.PeriodId == LoginDTO.WorkPeriodId))
                {
                    throw new MethodNotAllowedException("Login Period and Request Period does not match..");
                }
                //Must have for lazy get period and get bizTrasnatction Type
                if (ParamsGenericLazy == null)
                    GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                else
                    GenericLazyLoadingFrameDALObj = ParamsGenericLazy;


                // Only the first returned period is used. Its FromDate and ToDate bound the
                // posting date inclusively, so a posting date equal to either end is accepted.
                PeriodPocoList = GenericLazyLoadingFrameDALObj.GetCondition<Period>("Id", PostingPositionDTO.PeriodId, OperationType.EqualTo, LoginDTO, 0, 0);

                //Financial Date Range Checking
                if (PostingPositionDTO.PostingPositionPostingDate >= PeriodPocoList[0].FromDate && PostingPositionDTO.PostingPositionPostingDate <= PeriodPocoList[0].ToDate)
                {

                }else
                    throw new MethodNotAllowedException("Posting Date is Not in financial Range");



                // Read before the insert path, where BIZTransactionTypeNOGenerationType decides
                // whether a posting number is generated.
                BIZTransactionTypeDTOObj = BizTransactionTypeDALObj.GetBIZTransactionTypeDTONew(PostingPositionDTO.BIZTransactionTypeId, LoginDTO);

                //DTO to POCo
                PostingPositionObj = CommonFunctionObj.GenericConversionDToToPoco<TalraVia.Poco.PostingPosition>(PostingPositionDTO);


                // On both inserts and updates, the created and modified fields are set to the
                // current user and local time, so an update sent through SaveOrUpdate also carries
                // a new CreatedOn.
                PostingPositionObj.CreatedById = LoginDTO.UserId;
                PostingPositionObj.CreatedOn = DateTime.Now;
                PostingPositionObj.ModifiedById = LoginDTO.UserId;
                PostingPositionObj.ModifiedOn = DateTime.Now;

                // Status 1 is written on every save, whether insert or update.
                PostingPositionObj.Status = 1;//Must for Status


                #endregion Finished
                #region getnames for event
                // These lookups load the posting type, employee, party, branch and work type by
                // the ids on the converted object. Their names feed the event description and are
                // copied back onto the DTO, so the JSON serialized into the event log and passed
                // to PostEventTrigger carries them.
                var PostingType = GenericLazyLoadingFrameDALObj.Get<Gcm>(PostingPositionObj.PostingType.Id, LoginDTO);

                var Employee = GenericLazyLoadingFrameDALObj.Get<Employee>(PostingPositionObj.Employee.Id, LoginDTO);
                var Party = GenericLazyLoadingFrameDALObj.Get<Party>(PostingPositionObj.Party.Id, LoginDTO);
                var PartyBranch = GenericLazyLoadingFrameDALObj.Get<PartyBranch>(PostingPositionObj.PartyBranch.Id, LoginDTO);


                // WorkName For Role in Event Log

                var WorkType = GenericLazyLoadingFrameDALObj.Get<Gcm>(PostingPositionObj.WorkType.Id, LoginDTO);



                // The department is taken from the employee's current department, not from the
                // DTO.
                PostingPositionObj.DepartmentId = Employee.Department.Id;

                string PostingTypeName = PostingType.Name;

                string EmployeeCode = Employee.Code;
                string EmployeeName = Employee.Name;
                string PartyName = Party.Name;
                string PartyBranchName = PartyBranch.Name;

                string WorkName = WorkType.Name;


                PostingPositionDTO.PostingTypeName = PostingTypeName;
                PostingPositionDTO.EmployeeCode = EmployeeCode;
                PostingPositionDTO.EmployeeName = EmployeeName;
                PostingPositionDTO.PartyName = PartyName;
                PostingPositionDTO.PartyBranchName = PartyBranchName;

                PostingPositionDTO.WorkTypeName = WorkName;
                #endregion

                // A reference number is drawn from the "PostingPosition" auto-number series only
                // for a new record whose ReferenceId is -1. The insert path later overwrites
                // REFERENCEID with the row's own key through SQL.
                if (PostingPositionObj.ReferenceId == -1 && PostingPositionDTO.PostingPositionId == 0)
                {
                    AutoNumberDTOObj = GenericLazyLoadingFrameDALObj.GetNumber(1, "PostingPosition", LoginDTO);
                    PostingPositionObj.ReferenceId = AutoNumberDTOObj.StartNumber;
                }

                #region Save or Update decision
                // PostingPositionId 0 on the DTO selects the insert path. Any other value is
                // treated as an update of that record.
                if (PostingPositionDTO.PostingPositionId == 0)
                {           //New
                    // A number is generated only when the transaction type's NOGenerationType is
                    // 0, and it is generated within the current session so it shares this
                    // transaction. Otherwise the posting number supplied in the DTO is kept.
                    if (BIZTransactionTypeDTOObj.BIZTransactionTypeNOGenerationType == 0)
                    {

                        #region Vno Generation
                        PostingPositionDTO.PostingPositionPostingNumber = VnoGenerationDLLObj.GetNextVnoWithSameSession(PostingPositionDTO.BIZTransactionTypeId, PostingPositionDTO.PostingPositionPostingDate, LoginDTO, GenericLazyLoadingFrameDALObj);
                        // The generated number is written to both the DTO and the persistent
                        // object, because the read-back query, the description and the workflow
                        // calls all use the DTO's value.
                        PostingPositionObj.PostingNumber = PostingPositionDTO.PostingPositionPostingNumber;


                        #endregion Finished
                    }

                    // Joins posting type, posting number, PreviousPostingPositionPostingDate,
                    // employee code and name, the from and to dates, party, branch and work type.
                    // Dates are written as day, abbreviated month name and four-digit year.
                    string Description = PostingTypeName + "Request /Posting No: " + PostingPositionDTO.PostingPositionPostingNumber + " /Date:" + PostingPositionDTO.PreviousPostingPositionPostingDate.ToString("dd-MMM-yyyy") + " /" + EmployeeCode + "/" + EmployeeName + "/ PostingFrom:" + PostingPositionDTO.PostingPositionFromDate.ToString("dd-MMM-yyyy") + "/" + PostingPositionDTO.PostingPositionToDate.ToString("dd-MMM-yyyy") + "/ Party: " + PartyName + " / Locationname:" + PartyBranchName + " / Role " + WorkName;


                    //Save
                    EventLogDTO EventLogDTOObj = FillEventLogObj.FillEventLog(Description, "", -1, LoginDTO.UserId, "",
                                                                    "", CommonFunctionObj.SerializeJosn(PostingPositionDTO), LoginDTO.MachineIP,
                                                                    -1399999354, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                    // SessionFlush pushes the insert to the database, so the SELECT below, run in
                    // the same session, can see the new row and its generated key.
                    GenericLazyLoadingFrameDALObj.Save<TalraVia.Poco.PostingPosition>(PostingPositionObj, LoginDTO, EventLogDTOObj);
                    GenericLazyLoadingFrameDALObj.SessionFlush();

                    #region  Getting PostingPosition details
                    // The new key is found by the combination of transaction type, organisation
                    // unit, period and posting number. Exactly one match is required; zero or
                    // several matches raise an exception, which rolls the insert back through the
                    // catch block.
                    SqlQuery = @"SELECT POSTINGPOSITIONID as PostingPositionId FROM TPOSTINGPOSITION WHERE BIZTRANSACTIONTYPEID=:biztransactiontypeid and OUID=:ouid and PERIODID=:periodid and POSTINGNUMBER=':postingnumber'";

                    string[] Parameter = new string[] { "ouid", "periodid", "biztransactiontypeid", "postingnumber" };

                    // Quotes in the posting number are doubled before substitution, so AB'1
                    // becomes AB''1. The parameter names and values are paired by position in
                    // these two arrays.
                    object[] Values = new object[] { PostingPositionDTO.OUId, PostingPositionDTO.PeriodId, PostingPositionDTO.BIZTransactionTypeId, PostingPositionDTO.PostingPositionPostingNumber?.Replace("'", "''") };

                    SqlQuery = CommonFunctionObj.ChangedByNamedParam(SqlQuery, Parameter, Values);
                    SelectList = GenericLazyLoadingFrameDALObj.ExceuteSelectQuerySameSession<PostingPositionDTO>(SqlQuery, LoginDTO, -1, -1);
                    if (SelectList.Count == 0)
                    {
                        throw new MethodNotAllowedException("There is no record found for given input");
                    }
                    else if (SelectList.Count > 1)
                    {
                        throw new MethodNotAllowedException("More than one record found for given input");
                    }

                    // Sets REFERENCEID to the row's own POSTINGPOSITIONID, so a freshly inserted
                    // posting references itself. The key is inserted by plain text replacement.
                    SqlQuery = @"UPDATE  TPOSTINGPOSITION SET REFERENCEID=POSTINGPOSITIONID where  POSTINGPOSITIONID=:postingpositionid";

                    SqlQuery = SqlQuery.Replace(":postingpositionid", SelectList[0].PostingPositionId.ToString());
                    GenericLazyLoadingFrameDALObj.ExceuteQuery(SqlQuery, LoginDTO, EventLogDTOObj);
                    // The returned value and Id both take the read-back key, and Id is later
                    // handed to the workflow update.
                    PostingPositionid = SelectList[0].PostingPositionId;
                    Id = PostingPositionid;

                    #endregion
                }

                else
                {



                    //Update
                    string Description = PostingTypeName + "Request /Posting No: " + PostingPositionDTO.PostingPositionPostingNumber + " /Date:" + PostingPositionDTO.PreviousPostingPositionPostingDate.ToString("dd-MMM-yyyy") + " /" + EmployeeCode + "/" + EmployeeName + "/ PostingFrom:" + PostingPositionDTO.PostingPositionFromDate.ToString("dd-MMM-yyyy") + "/" + PostingPositionDTO.PostingPositionToDate.ToString("dd-MMM-yyyy") + "/ Party: " + PartyName + " / Locationname:" + PartyBranchName + " / Role " + WorkName;


                    // Built the same way as on the insert path. The event constant also appears in
                    // PostEventTrigger below.
                    EventLogDTO EventLogDTOObj = FillEventLogObj.FillEventLog(Description, "", -1, LoginDTO.UserId, "",
                                                                    "", CommonFunctionObj.SerializeJosn(PostingPositionDTO), LoginDTO.MachineIP,
                                                                    -1399999354, -1, -1, -1, -1, LoginDTO.WorkOUId, LoginDTO);
                    // No read-back query runs on updates, and the auto-number and posting-number
                    // steps above are skipped, so ReferenceId and the posting number stay as the
                    // DTO supplied them.
                    PostingPositionid = PostingPositionObj.Id;

                    GenericLazyLoadingFrameDALObj.SaveOrUpdate<TalraVia.Poco.PostingPosition>(PostingPositionObj, LoginDTO, EventLogDTOObj);
                }
                #endregion Finished

                // Commits only a session that Save created itself. With a caller's session,
                // committing is left to the caller; PostMultiSave commits after all items are
                // saved.
                if (ParamsGenericLazy == null)
                    GenericLazyLoadingFrameDALObj.Commit();

                // Receives the DTO with names filled in. Under a shared session, it runs before
                // the caller's commit.
                CommonFunctionObj.PostEventTrigger(PostingPositionDTO, -1399999354, LoginDTO, -1, -1, -1);
                // The workflow variables get the new key only for inserts on Save's own session.
                // PostMultiSave makes the same call itself after its commit, pairing DTOs and keys
                // by list index.
                if (PostingPositionDTO.PostingPositionId == 0 && ParamsGenericLazy == null)
                {
                    UpdateIdentityNumberinActivitiTable(0, Id, PostingPositionDTO.BIZTransactionTypeId, PostingPositionDTO.PostingPositionPostingNumber, LoginDTO);
                }

                return PostingPositionid;
            }
            catch (Exception exception)
            {
                //INSERT CASE
                if (GenericLazyLoadingFrameDALObj != null)
                    GenericLazyLoadingFrameDALObj.Rollback();

                // A failed insert that already had a posting number, generated or supplied, has
                // its matching workflow rows with OBJECTID 0 deleted. This runs even when the
                // session came from the caller, and the rollback above is likewise applied to that
                // shared session.
                if (PostingPositionDTO.PostingPositionId == 0 && PostingPositionDTO.PostingPositionPostingNumber != null)
                {
                    UpdateIdentityNumberinActivitiTable(1, Id, PostingPositionDTO.BIZTransactionTypeId, PostingPositionDTO.PostingPositionPostingNumber, LoginDTO);
                }
                throw exception;
            }
            finally
            {
                // Clears local references on every exit. The session is not closed here; it was
                // committed or rolled back above.
                GenericLazyLoadingFrameDALObj = null;
                CommonFunctionObj = null;
                PostingPositionObj = null;
                PeriodPocoList = null;
                BIZTransactionTypeDTOObj = null;
                BizTransactionTypeDALObj = null;
                VnoGenerationDLLObj = null;
                SelectList = null;
            }
        }
        #endregion

        #region Get method
        /// <summary>
        /// This method is used to get PostingPositionDTO
        /// </summary>
        /// <param name="PostingPositionId"> PostingPositionId as input</param>
        /// <param name="LoginDTO"> LoginDTO as input</param>
        /// <returns>Json Out put Format Of PostingPositionDTO</returns>
        public string Get(int PostingPositionId, LoginDTO LoginDTO)
        {
            // Reads one posting by key on its own session and converts it to a DTO. It adds the
            // previous posting's number and date when one is named, and returns JSON. The
            // read-only session is still committed on success and rolled back on any failure.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;
            TalraVia.Poco.PostingPosition PostingPositionObj = null;
            ICommonFunctionFrameDAL CommonFunctionObj = new CommonFunctionFrameDAL();
            PostingPositionDTO PostingPositionDTOObj = null;
            
            string JsonOutputData = "";

            try
            {
                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                PostingPositionObj = GenericLazyLoadingFrameDALObj.Get<TalraVia.Poco.PostingPosition>(PostingPositionId, LoginDTO);
                PostingPositionDTOObj = CommonFunctionObj.GenericConversionPocoToDTo<PostingPositionDTO>(PostingPositionObj);

                // Both -1 and 0 mean there is no predecessor. For example,
                // PreviousPostingPositionId 15 loads posting 15 and copies its PostingNumber and
                // PostingDate onto the DTO.
                if (PostingPositionDTOObj.PreviousPostingPositionId != -1 && PostingPositionDTOObj.PreviousPostingPositionId!=0)
                {
                    var objpreviuson = GenericLazyLoadingFrameDALObj.Get<TalraVia.Poco.PostingPosition>(PostingPositionDTOObj.PreviousPostingPositionId, LoginDTO);
                    PostingPositionDTOObj.PreviousPostingPositionPostingNumber = objpreviuson.PostingNumber;
                    PostingPositionDTOObj.PreviousPostingPositionPostingDate = objpreviuson.PostingDate;
                }


                // Serialized before Commit, so any related data is read while the session is still
                // open.
                JsonOutputData = CommonFunctionObj.SerializeJosn(PostingPositionDTOObj);
                GenericLazyLoadingFrameDALObj.Commit();
                
                return JsonOutputData;
                }
            catch (Exception exception)
            {
                if (GenericLazyLoadingFrameDALObj != null)
                    GenericLazyLoadingFrameDALObj.Rollback();
                throw exception;
            }
            finally
            {
                GenericLazyLoadingFrameDALObj = null;
                PostingPositionObj = null;
                CommonFunctionObj = null;
                PostingPositionDTOObj = null;

                JsonOutputData = null;
            }
        }
        #endregion

        #region Delete method
        /// <summary>
        /// This method is used to Delete PostingPosition
        /// </summary>
        /// <param name="PostingPositionId">  as input</param>
        /// <param name="LoginDTO"> LoginDTO as input</param>
        /// <returns>Message as string </returns>
        public string Delete(int PostingPositionId, LoginDTO LoginDTO)
        {
            // Deletes one posting by key on its own session. Unlike Save, it passes no event log
            // to the data layer.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;
            try
            {

                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The delete and the commit below form one unit; a failure in either rolls back
                // and propagates.
                GenericLazyLoadingFrameDALObj.Delete<TalraVia.Poco.PostingPosition>(PostingPositionId, LoginDTO);

                GenericLazyLoadingFrameDALObj.Commit();
                // The fixed message is returned only after Commit succeeds.
                return "Records Deleted..";
            }

            catch (Exception exception)
            {
                if (GenericLazyLoadingFrameDALObj != null)
                    GenericLazyLoadingFrameDALObj.Rollback();
                throw exception;
            }
            finally
            {
                GenericLazyLoadingFrameDALObj = null;

            }
        }
        #endregion

        #region Selectlist method
        /// <summary>
        /// This method is used to Get SelectList PostingPosition
        /// </summary>
        /// <param name="CriteriaDTO"> CriteriaDTO as input</param>
        /// <param name="LoginDTO"> LoginDTO as input</param>
        /// <returns>Json Out put Format Of PostingPositionSelectlistDTO</returns>
        public string GetSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
    
            // Builds a list query that joins posting, employee, document detail and head, party,
            // branch and posting type. It narrows the query by criteria and a free-text search,
            // and returns the rows as JSON with the highest key first.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;
            ICommonFunctionFrameDAL CommonFunctionObj = new CommonFunctionFrameDAL();
            

            string SqlQuery = "";
            string SearchString = "";

            IEnumerable<PostingPositionSelectlistDTO> SelectList = null;
            string JsonOutPutData = "";

            // -1 means no posting type or employee was given. PreviousPosting 1 means a normal
            // paged list, and only an explicit 0 switches to previous-posting mode.
            int PostingTypeId = -1;
            int EmployeeId = -1;
            int PreviousPosting = 1;

            try
            {

                #region Set Filter Variable
                //Set Filter Variable
                if (CriteriaDTO == null)
                {
                }
                else
                {

                    // Only the first section's attributes are read. Field names are compared
                    // case-insensitively, and a repeated name keeps its last value; for example,
                    // FieldName "IsPreviousPosting" with value "0" sets PreviousPosting to 0.
                    // Convert.ToInt32 throws on non-numeric text, which ends in the catch block.
                    for (int k = 0; k < CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList.Count; k++)
                    {
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "postingpositionnumber".ToLower())
                        {
                            SearchString = Convert.ToString(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "postingtypeid".ToLower())
                        {
                            PostingTypeId= Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                        }
                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "employeeid".ToLower())
                        {
                            EmployeeId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                        }
                  

                        if (CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldName.ToLower() == "ispreviousposting".ToLower())
                        {
                            PreviousPosting = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[0].AttributesCriteriaList[k].FieldValue);
                        }

                    }
                }
                #endregion end


                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Inner joins require a matching TMMDETAIL and TMMHEAD row for each posting, so
                // postings without them are not listed. Party, branch and reference number are
                // taken from the document head, not from the posting.
                SqlQuery =  @"SELECT post.POSTINGPOSITIONID      AS PostingId,
          post.PostingNumber          AS PostingNumber,
          post.PostingDate            AS PostingDate,
          post.EMPLOYEEID             AS EmployeeId,
          emp.employeecode            AS EmployeeCode,
          emp.employeeName            AS EmployeeName,
          head.PARTYID                AS PartyId,
          Party.PARTYNAME             AS PartyName,
          head.PARTYBRANCHID          AS PartyBranchId,
          partybranch.PARTYBRANCHNAME AS PartyBranchName,
          head.REFERENCENUMBER        AS ReferenceNumber,
          post.FROMDATE               AS FromDate,
          post.TODATE                 AS ToDate,
          postingtype.GCMNAME         As PostingTypeName
    FROM   TPOSTINGPOSITION post,
           MEMPLOYEE emp,
           TMMDETAIL detail,
           TMMHEAD head,
           MPARTY Party,
           MPARTYBRANCH partybranch,
           MGCM postingtype

    WHERE 1=1
           AND post.EMPLOYEEID = emp.EMPLOYEEID
           AND post.MMDETAILID = detail.DOCUMENTDETAILID
           AND detail.DOCUMENTID = head.DOCUMENTID
           AND head.PARTYID = Party.PARTYID
           AND head.PARTYBRANCHID = partybranch.PARTYBRANCHID 
           AND post.POSTINGTYPEID = postingtype.GCMID 
";
 
                #region apply Filter
                // Criteria become SQL conditions here, before the search clause and ORDER BY are
                // appended as text after them.
                SqlQuery = ApplyPostingPositionFilter(SqlQuery, CriteriaDTO, LoginDTO);
                #endregion

                #region Search Filter

                // The search text is matched as a substring against posting number, employee code
                // and name, party, branch and head reference number. Every :var occurrence gets
                // the same text with quotes doubled, so ab'c becomes ab''c inside '%...%'.
                if (SearchString != "")
                {
                    SqlQuery = SqlQuery + @"and (post.PostingNumber like '%:var%'  or emp.EMPLOYEECODE like '%:var%'  or emp.employeeName like '%:var%'  or Party.PARTYNAME like '%:var%'  or partybranch.PARTYBRANCHNAME like '%:var%' or  head.REFERENCENUMBER like '%:var%' )";
                    SqlQuery = SqlQuery.Replace(":var", SearchString.Replace("'", "''"));
                }
                #endregion


                // ORDER BY is appended last, so any further condition must be added before this
                // line.
                SqlQuery = SqlQuery + @"
 order by  post.POSTINGPOSITIONID DESC";
                // Previous-posting mode requires both an employee and a posting type in the
                // criteria. The actual filtering on them comes from the column map in
                // ApplyPostingPositionFilter, and the query runs with 1 and 1 in place of the
                // caller's FirstNumber and MaxResult.
                if (PreviousPosting == 0)
                {
                    if (EmployeeId == -1)
                    {
                        throw new MethodNotAllowedException("Employee To be Selected for PreviousPostion selectlist..");
                    }
                    if (PostingTypeId == -1)
                    {
                        throw new MethodNotAllowedException("PostingtypeId is not selected..");
                    }

                    SelectList = GenericLazyLoadingFrameDALObj.ExceuteSelectQueryEnum<PostingPositionSelectlistDTO>(SqlQuery, LoginDTO, 1, 1);
                }
                else
                {
                    SelectList = GenericLazyLoadingFrameDALObj.ExceuteSelectQueryEnum<PostingPositionSelectlistDTO>(SqlQuery, LoginDTO, FirstNumber, MaxResult);
                }

                // Serialized before Commit, so the results are read while the session is still
                // open.
                JsonOutPutData = CommonFunctionObj.SerializeJosn(SelectList);

                GenericLazyLoadingFrameDALObj.Commit();
                return JsonOutPutData;
            }
            catch (Exception exception)
            {
                if (GenericLazyLoadingFrameDALObj != null)
                    GenericLazyLoadingFrameDALObj.Rollback();
                throw exception;
            }
            finally
            {
                GenericLazyLoadingFrameDALObj = null;
                CommonFunctionObj = null;
                SqlQuery = null;
                SearchString = null;

                SelectList = null;
            }
        }
        #endregion

        #region ApplyPostingPositionFilter
        /// <summary>
        /// This method is used to Apply Filter to PostingPosition SelectList
        /// </summary>
        /// <param name="Sql"> Sql as input</param>
        /// <param name="CriteriaDTO"> CriteriaDTO as input</param>
        /// <param name="LoginDTO"> LoginDTO as input</param>
        /// <returns>string as SqlQuery</returns>
        public string ApplyPostingPositionFilter(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Maps criteria field names to SQL column expressions and lets ApplyCriteria add the
            // matching conditions; null criteria return the SQL unchanged. PartyId and
            // PartyBranchId filter on the posting's own columns, while GetSelectList shows party
            // and branch from the document head.
            ICommonFunctionFrameDAL CommonFunctionObj = new CommonFunctionFrameDAL();
            try
            {
                //Apply Filter
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the column it filters. A new pair
                    // must use a table alias that exists in the calling query, such as post or
                    // detail.
                    string[,] ValueList = new string[,] {       {"EmployeeId","post.EmployeeId"},
                                                                    {"PartyId","post.PartyId"},
                                                                    {"PartyBranchId","post.PartyBranchId"},
                                                                    {"DocumentId","detail.DocumentId"},
                                                                    {"WorkTypeId","post.WorkTypeId"},
                                                                    {"BizTransactionTypeId","post.BizTransactionTypeId"},
                                                                    {"PostingTypeId","post.POSTINGTYPEID"}   };

                    Sql = CommonFunctionObj.ApplyCriteria(Sql, ValueList, CriteriaDTO, LoginDTO);
                }

                return Sql;
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                CommonFunctionObj = null;
            }
        }
        #endregion

        #region PostMultiSave method
        /// <summary>
        /// This method is used to save PostingPosition List
        /// </summary>
        /// <param name="PostingPositionDTOs"> PostingPositionDTO list as input</param>
        /// <param name="LoginDTO"> LoginDTO as input</param>
        /// <returns>Message as string </returns>
        public string PostMultiSave(List<PostingPositionDTO> PostingPositionDTOs, LoginDTO LoginDTO)
        {
              
            // Saves every DTO through Save on one shared session, so nothing is committed unless
            // all of them succeed. An empty list just commits and returns the message.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;
            try
            {
                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Collects the returned keys in DTO order; the second loop relies on this order to
                // pair each new DTO with its key.
                List<int> Ids = new List<int>();
                for (int i = 0; i < PostingPositionDTOs.Count; i++)
                {
                    // Passing the session makes Save skip its own commit and its workflow update.
                    // If one Save throws, it has already rolled back the shared session and
                    // cleaned up its workflow rows, and the rollback below runs on that same
                    // session again.
                    Ids.Add(Save(PostingPositionDTOs[i], LoginDTO, GenericLazyLoadingFrameDALObj));
                }

                GenericLazyLoadingFrameDALObj.Commit();
                // Runs only after the commit, and only for DTOs whose PostingPositionId is 0. Save
                // does not change that field on the DTO, so it still marks inserts. Each call
                // opens its own session, so a failure here comes after the postings are committed.
                for (int i = 0; i < PostingPositionDTOs.Count; i++)
                {
                    if (PostingPositionDTOs[i].PostingPositionId == 0)
                        UpdateIdentityNumberinActivitiTable(0, Ids[i], PostingPositionDTOs[i].BIZTransactionTypeId, PostingPositionDTOs[i].PostingPositionPostingNumber, LoginDTO);
                }
                return "Posting Position Saved.";
            }
            catch (Exception exception)
            {
                if (GenericLazyLoadingFrameDALObj != null)
                    GenericLazyLoadingFrameDALObj.Rollback();
                throw exception;
            }
            finally
            {
                GenericLazyLoadingFrameDALObj = null;
            }
        }
        #endregion

        #region UpdateIdentityNumberinActivitiTable

        /// <summary>
        /// Updates or deletes workflow variable rows for one posting on a separate session that it
        /// commits itself. Type 0 writes the new key into OBJECTID, Type 1 removes the rows of a
        /// failed insert, and any other Type runs no SQL and just commits. Both cases match process
        /// instances whose TYPE variable is POSTINGPOSITION, whose DOCUMENTNUMBER,
        /// BIZTRANSACTIONTYPEID and DATABASENAME equal the given values, and whose OBJECTID is
        /// still 0.
        /// </summary>
        private void UpdateIdentityNumberinActivitiTable(int Type, int PostingPositionId, int BiztransactionTypeId, string PostingPositionNumber, LoginDTO LoginDTO)
        {

            string SqlQuery = "";
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObj = null;
            try
            {
                GenericLazyLoadingFrameDALObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The subquery pivots the name/value rows of each PROC_INST_ID_ with MAX(CASE ...)
                // so the four variables can be compared together in HAVING. For example, an
                // instance with DOCUMENTNUMBER 'PP1', BIZTRANSACTIONTYPEID '12', the login's
                // DATABASENAME and OBJECTID '0' is selected, and the outer UPDATE sets its
                // OBJECTID row's TEXT_ to the key, such as '57'.
                if (Type == 0)
                {
                    //HI_VARINST Table
                    SqlQuery = @"UPDATE ACT_HI_VARINST
                                SET    TEXT_ = ':id'
                                FROM   (SELECT a.PROC_INST_ID_,
                                               Max(CASE
                                                     WHEN a.NAME_ = 'DOCUMENTNUMBER' THEN TEXT_
                                                   END) AS DOCUMENTNUMBER,
                                               Max(CASE
                                                     WHEN a.NAME_ = 'BIZTRANSACTIONTYPEID' THEN TEXT_
                                                   END) AS BIZTRANSACTIONTYPEID,
                                               Max(CASE
                                                     WHEN a.NAME_ = 'OBJECTID' THEN TEXT_
                                                   END) AS OBJECTID,
                                               Max(CASE
                                                     WHEN a.NAME_ = 'DATABASENAME' THEN TEXT_
                                                   END) AS DATABASENAME
                                        FROM   ACT_HI_VARINST a
                                        WHERE  a.PROC_INST_ID_ IN(SELECT PROC_INST_ID_
                                                                  FROM   ACT_HI_VARINST
                                                                  WHERE  NAME_ = 'TYPE'
                                                                         AND TEXT_ = 'POSTINGPOSITION')
                                               AND NAME_ IN ( 'DOCUMENTNUMBER', 'BIZTRANSACTIONTYPEID', 'OBJECTID','DATABASENAME' )
                                        GROUP  BY a.PROC_INST_ID_
                                        HAVING Max(CASE
                                                     WHEN a.NAME_ = 'DOCUMENTNUMBER' THEN TEXT_
                                                   END) = ':postingpositionnumber'
                                               AND Max(CASE
                                                         WHEN a.NAME_ = 'BIZTRANSACTIONTYPEID' THEN TEXT_
                                                       END) =:biztypeid
                                               AND Max(CASE
                                                         WHEN a.NAME_ = 'DATABASENAME' THEN TEXT_
                                                       END) =':databasename'
                                               AND Max(CASE
                                                         WHEN a.NAME_ = 'OBJECTID' THEN TEXT_
                                                       END) = 0)sub
                                WHERE  1 = 1
                                       AND ACT_HI_VARINST.PROC_INST_ID_ = sub.PROC_INST_ID_
                                       AND ACT_HI_VARINST.NAME_ = 'OBJECTID' ";

                    // Values are spliced in as text: the key and the type id as digits, and the
                    // number and database name with quotes doubled. PostingPositionNumber must not
                    // be null, because ToString is called on it.
                    SqlQuery = SqlQuery.Replace(":id", PostingPositionId.ToString());
                    SqlQuery = SqlQuery.Replace(":postingpositionnumber", PostingPositionNumber.ToString().Replace("'", "''"));
                    SqlQuery = SqlQuery.Replace(":biztypeid", BiztransactionTypeId.ToString());
                    SqlQuery = SqlQuery.Replace(":databasename", LoginDTO.DatabaseName.ToString().Replace("'", "''"));

                    GenericLazyLoadingFrameDALObj.ExceuteQueryForActiviti(SqlQuery, LoginDTO);



                    //VARIABLE Table
                    SqlQuery = @"UPDATE ACT_RU_VARIABLE
                               SET    TEXT_ = ':id'
                               FROM   (SELECT a.PROC_INST_ID_,
                                              Max(CASE
                                                    WHEN a.NAME_ = 'DOCUMENTNUMBER' THEN TEXT_
                                                  END) AS DOCUMENTNUMBER,
                                              Max(CASE
                                                    WHEN a.NAME_ = 'BIZTRANSACTIONTYPEID' THEN TEXT_
                                                  END) AS BIZTRANSACTIONTYPEID,
                                              Max(CASE
                                                    WHEN a.NAME_ = 'OBJECTID' THEN TEXT_
                                                  END) AS OBJECTID,
                                              Max(CASE
                                                    WHEN a.NAME_ = 'DATABASENAME' THEN TEXT_
                                                  END) AS DATABASENAME
                                       FROM   ACT_RU_VARIABLE a
                                       WHERE  a.PROC_INST_ID_ IN(SELECT PROC_INST_ID_
                                                                 FROM   ACT_RU_VARIABLE
                                                                 WHERE  NAME_ = 'TYPE'
                                                                        AND TEXT_ = 'POSTINGPOSITION')
                                              AND NAME_ IN ( 'DOCUMENTNUMBER', 'BIZTRANSACTIONTYPEID', 'OBJECTID','DATABASENAME' )
                                       GROUP  BY a.PROC_INST_ID_
                                       HAVING Max(CASE
                                                    WHEN a.NAME_ = 'DOCUMENTNUMBER' THEN TEXT_
                                                  END) = ':postingpositionnumber'
                                              AND Max(CASE
                                                        WHEN a.NAME_ = 'BIZTRANSACTIONTYPEID' THEN TEXT_
                                                      END) =:biztypeid
                                              AND Max(CASE
                                                        WHEN a.NAME_ = 'DATABASENAME' THEN TEXT_
                                                      END) =':databasename'
                                              AND Max(CASE
                                                        WHEN a.NAME_ = 'OBJECTID' THEN TEXT_
                                                      END) = 0)sub
                               WHERE  1 = 1
                                      AND ACT_RU_VARIABLE.PROC_INST_ID_ = sub.PROC_INST_ID_
                                      AND ACT_RU_VARIABLE.NAME_ = 'OBJECTID' ";

                    SqlQuery = SqlQuery.Replace(":id", PostingPositionId.ToString());
                    SqlQuery = SqlQuery.Replace(":postingpositionnumber", PostingPositionNumber.ToString().Replace("'", "''"));
                    SqlQuery = SqlQuery.Replace(":biztypeid", BiztransactionTypeId.ToString());
                    SqlQuery = SqlQuery.Replace(":databasename", LoginDTO.DatabaseName.ToString().Replace("'", "''"));

                    GenericLazyLoadingFrameDALObj.ExceuteQueryForActiviti(SqlQuery, LoginDTO);
                }
                else if (Type == 1)
                {
                    // Cleanup after a failed insert: instances are matched through ACT_HI_VARINST,
                    // which neither statement deletes from, so both statements select the same
                    // instances. Their ACT_RU_VARIABLE rows are removed here and their
                    // ACT_HI_TASKINST rows below.
                    SqlQuery = @"Delete from  ACT_RU_VARIABLE where  PROC_INST_ID_ in (
                                              SELECT a.PROC_INST_ID_
                               FROM   ACT_HI_VARINST a
                               WHERE  a.PROC_INST_ID_ IN(SELECT PROC_INST_ID_
                                                         FROM   ACT_HI_VARINST
                                                         WHERE  NAME_ = 'TYPE'
                                                                AND TEXT_ = 'POSTINGPOSITION')
                                      AND NAME_ IN ( 'DOCUMENTNUMBER', 'BIZTRANSACTIONTYPEID', 'OBJECTID','DATABASENAME' )
                               GROUP  BY a.PROC_INST_ID_
                               HAVING Max(CASE
                                            WHEN a.NAME_ = 'OBJECTID' THEN TEXT_
                                          END) = 0
                                      AND Max(CASE
                                            WHEN a.NAME_ = 'DOCUMENTNUMBER' THEN TEXT_
                                          END) = ':postingpositionnumber'
                                      AND Max(CASE
                                                WHEN a.NAME_ = 'BIZTRANSACTIONTYPEID' THEN TEXT_
                                              END) =:biztypeid
                                      AND Max(CASE
                                                WHEN a.NAME_ = 'DATABASENAME' THEN TEXT_
                                              END) =':databasename'       
                                                                            ) ";

                    // Substitution follows the Type 0 branch, with the number and database name
                    // quote-doubled.
                    SqlQuery = SqlQuery.Replace(":id", PostingPositionId.ToString());
                    SqlQuery = SqlQuery.Replace(":postingpositionnumber", PostingPositionNumber.ToString().Replace("'", "''"));
                    SqlQuery = SqlQuery.Replace(":biztypeid", BiztransactionTypeId.ToString());
                    SqlQuery = SqlQuery.Replace(":databasename", LoginDTO.DatabaseName.ToString().Replace("'", "''"));

                    GenericLazyLoadingFrameDALObj.ExceuteQueryForActiviti(SqlQuery, LoginDTO);
                    // Uses the same instance match as the previous statement, applied to
                    // ACT_HI_TASKINST.
                    SqlQuery = @"Delete from  ACT_HI_TASKINST where  PROC_INST_ID_ in (
                               SELECT a.PROC_INST_ID_
                               FROM   ACT_HI_VARINST a
                               WHERE  a.PROC_INST_ID_ IN(SELECT PROC_INST_ID_
                                                         FROM   ACT_HI_VARINST
                                                         WHERE  NAME_ = 'TYPE'
                                                                AND TEXT_ = 'POSTINGPOSITION')
                                      AND NAME_ IN ( 'DOCUMENTNUMBER', 'BIZTRANSACTIONTYPEID', 'OBJECTID','DATABASENAME' )
                               GROUP  BY a.PROC_INST_ID_
                               HAVING Max(CASE
                                            WHEN a.NAME_ = 'OBJECTID' THEN TEXT_
                                          END) = 0
                                      AND Max(CASE
                                            WHEN a.NAME_ = 'DOCUMENTNUMBER' THEN TEXT_
                                          END) = ':postingpositionnumber'
                                      AND Max(CASE
                                                WHEN a.NAME_ = 'BIZTRANSACTIONTYPEID' THEN TEXT_
                                              END) =:biztypeid
                                      AND Max(CASE
                                                WHEN a.NAME_ = 'DATABASENAME' THEN TEXT_
                                              END) =':databasename'       
                                                                            ) ";

                    SqlQuery = SqlQuery.Replace(":id", PostingPositionId.ToString());
                    SqlQuery = SqlQuery.Replace(":postingpositionnumber", PostingPositionNumber.ToString().Replace("'", "''"));
                    SqlQuery = SqlQuery.Replace(":biztypeid", BiztransactionTypeId.ToString());
                    SqlQuery = SqlQuery.Replace(":databasename", LoginDTO.DatabaseName.ToString().Replace("'", "''"));
                    GenericLazyLoadingFrameDALObj.ExceuteQueryForActiviti(SqlQuery, LoginDTO);
                }
                // One commit covers the statements of the chosen branch. A failure in any of them
                // rolls them all back and is rethrown to Save or PostMultiSave.
                GenericLazyLoadingFrameDALObj.Commit();

            }
            catch (Exception exception)
            {
                if (GenericLazyLoadingFrameDALObj != null)
                    GenericLazyLoadingFrameDALObj.Rollback();
                throw exception;
            }
        }

        #endregion
    }
}

/*
 * Reads and writes material-movement head and detail rows: delivery-plan updates with an audit
 * comment, delivery-type updates, allotment and item-wise detail lookups, print-copy counters and
 * form follow-up lists. Each public method builds query text, passes its key and value arrays to
 * ChangedByNamedParam or appends filters through an Apply/Analysis helper that calls ApplyCriteria
 * with a field-to-column map, then runs the text through a generic NHibernate DAL. The DAL-owning
 * methods here, except GetMMHeadFormFollowupDetails, call Commit on success and Rollback then
 * rethrow on failure. GetMMHeadFormFollowupDetails uses a different DAL type and only rethrows.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.Poco.Comment;
using Evrenia.FrameworkDAL.DTO.Comment;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO;
namespace TalraVia.CustomCode.MMHead
{
    public partial class MMHeadDAL : IMMHeadDAL
    {
        /// <summary>
        /// For every delivery-plan row, updates the detail line, then the head, then the linked
        /// booking when there is one, and saves a comment describing the change. All rows share one
        /// DAL instance and one Commit at the end, so the whole list succeeds or is rolled back
        /// together. It returns true on success and throws otherwise. An empty list commits nothing
        /// and still returns true.
        /// </summary>
        public bool Mmupdatefromdeliveryplan(List<MMDTOforDeliveryPlan> MMDTOforDeliveryPlans, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _IGenericDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionDAL = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionDAL1 = new CommonFunctionFrameDAL();
            try
            {
                // Created inside the try, before the loop, so a failure on any row reaches the
                // Rollback in the catch block.
                _IGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                for (int i = 0; i < MMDTOforDeliveryPlans.Count; i++)
                {

                    // The placeholders written inside quotes receive text values. The unquoted
                    // ones receive numbers or the preformatted date expression built below.
                    string _Hql = @"UPDATE TMMDETAIL SET PLANDELIVERYDATE=:plandeliverydatetime,
            DELIVERYTIME=':deliverytime',
            DELIVERYOUID=:deliveryouid,
            DELIVERYSTOREID=':deliverystoreid'
            where DOCUMENTDETAILID=:documentdetailid  
";


                    // The date is turned into database-specific literal text because it is pasted
                    // into the statement rather than bound. For any other database type it stays
                    // empty.
                    string actualdate = "";
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                    {
                        // Produces day, abbreviated month, four-digit year and 24-hour time,
                        // wrapped in single quotes, so SQL Server receives a quoted date-time
                        // literal. The month abbreviation follows the current culture.
                        actualdate = MMDTOforDeliveryPlans[i].PlanDeliverydatetime.ToString("dd-MMM-yyyy HH:mm:ss");
                        actualdate = "'" + actualdate + "'";
                    }
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        // Only day, month and year are formatted here, so the time of day is not
                        // part of the Oracle TO_DATE expression.
                        var aDate = MMDTOforDeliveryPlans[i].PlanDeliverydatetime.ToString("dd-MMM-yyyy");
                        actualdate = "TO_DATE('" + aDate + "')";
                    }

                    // Keys and values are paired by position, so an entry added to one array must
                    // be added at the same index in the other. The same pair of arrays serves all
                    // three update statements, and each statement uses only the names it contains.
                    string[] _Key = new string[] { "deliveryouid", "deliverystoreid", "plandeliverydatetime", "deliverytime", "documentdetailid", "documentid", "deliveryinstructions" ,
                    "modifiedbyid","modifiedon","reasonid","bookingidforupdation"
                    };
                    // Single quotes in the delivery time and instructions are doubled because
                    // those values land inside quoted literals in the statement text. A lone quote
                    // would otherwise end the literal early.
                    Object[] _Value = new Object[] {  MMDTOforDeliveryPlans[i].DeliveryOUId, MMDTOforDeliveryPlans[i].DeliveryStoreId, actualdate,Convert.ToString(MMDTOforDeliveryPlans[i].DeliveryTime)?.Replace("'", "''"),
                    MMDTOforDeliveryPlans[i].DocumentDetailId,MMDTOforDeliveryPlans[i].DocumentId,MMDTOforDeliveryPlans[i].DeliveryInstructions?.Replace("'", "''"),
                        LoginDTO.UserId,DateTime.Now,MMDTOforDeliveryPlans[i].ReasonId,MMDTOforDeliveryPlans[i].BookingIdForUpdation
                    };
                    // The returned text has the placeholders in _Key replaced by the matching
                    // entries of _Value, and it is executed as is.
                    _Hql = _ICommonFunctionDAL.ChangedByNamedParam(_Hql, _Key, _Value);
                    _IGenericDAL.ExceuteUpdateQuery(_Hql, LoginDTO);

                    // :todaydate is not among the keys, so it must be swapped for the database
                    // clock function below before named-parameter substitution runs. The
                    // modification time therefore comes from the database server.
                    _Hql = @"UPDATE TMMHEAD SET DELIVERYINSTRUCTIONS=':deliveryinstructions',
            MODIFIEDBYID=':modifiedbyid',
            MODIFIEDON=:todaydate,
            REASONID=':reasonid'
            where DOCUMENTID=:documentid 
";
                    // GETDATE() for SQL Server and sysdate for Oracle. Any other database type
                    // leaves :todaydate in the text.
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                    {
                        _Hql = _Hql.Replace(":todaydate", "GETDATE()");
                    }
                    if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        _Hql = _Hql.Replace(":todaydate", "sysdate");
                    }
                    // The same key and value arrays are reused, which fills :deliveryinstructions,
                    // :modifiedbyid, :reasonid and :documentid for the head row.
                    _Hql = _ICommonFunctionDAL.ChangedByNamedParam(_Hql, _Key, _Value);
                    _IGenericDAL.ExceuteUpdateQuery(_Hql, LoginDTO);
                    // A BookingIdForUpdation of -1 means the row has no booking to update, so
                    // TBOOKING is touched only for other ids.
                    if (MMDTOforDeliveryPlans[i].BookingIdForUpdation != -1)
                    {

                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                        {
                            _Hql = @"UPDATE TBOOKING SET DELIVERYDATE=:plandeliverydatetime,
            DELIVERYTIME=':deliverytime'
            where BOOKINGID =:bookingidforupdation  
";
                        }
                        if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                        {
                            _Hql = @"UPDATE TBOOKING SET DELIVERYDATE=:plandeliverydatetime,
                DELIVERYTIME=':deliverytime'
                where BOOKINGID=:bookingidforupdation  
";
                        }
                        _Hql = _ICommonFunctionDAL.ChangedByNamedParam(_Hql, _Key, _Value);
                        _IGenericDAL.ExceuteUpdateQuery(_Hql, LoginDTO);
                    }
                    // The audit text reuses actualdate, so it shows the same quoted or TO_DATE
                    // form that went into the update rather than a plain date.
                    string transCommentText = "";
                    transCommentText = "DocumentNumber:" + MMDTOforDeliveryPlans[i].DocumentNumber
                    + " PlannedDeliveryDate:" + actualdate
                    + " PlannedDeliveryTime:" + MMDTOforDeliveryPlans[i].DeliveryTimeHrsMins
                    + " Reason:" + MMDTOforDeliveryPlans[i].ReasonName
                    + " DeliveryOUName:" + MMDTOforDeliveryPlans[i].DeliveryOUName
                    + " DeliveryStoreName:" + MMDTOforDeliveryPlans[i].DeliveryStoreName
                    + " DeliveryInstructions:" + MMDTOforDeliveryPlans[i].DeliveryInstructions;
                    CommentDTO _CommentDTO = new CommentDTO();
                    // One number is requested from the COMMENT series, and its StartNumber becomes
                    // the new comment's id.
                    AutoNumberDTO _Number = _IGenericDAL.GetNumber(1, "COMMENT", LoginDTO);
                    _CommentDTO.CommentId = _Number.StartNumber;
                    _CommentDTO.UserId = LoginDTO.UserId;
                    _CommentDTO.CommentTimeStamp = DateTime.Now;
                    _CommentDTO.CommentCommentStatuss = 0;
                    _CommentDTO.CommentAccessType = 0;
                    _CommentDTO.PrivateUserGroupId = -1;
                    _CommentDTO.CommentObjectTypeId = -1899997952;
                    _CommentDTO.CommentObjectId = MMDTOforDeliveryPlans[i].DocumentId;
                    _CommentDTO.CommentCommentText = transCommentText;
                    _CommentDTO.CommentSecurityLevel = 0;
                    // ParentCommentId comes from the incoming row, which lets the caller attach
                    // this entry under an existing comment.
                    _CommentDTO.ParentCommentId = MMDTOforDeliveryPlans[i].ParentCommentId;
                    _CommentDTO.CommentVersion = 1;
                    _CommentDTO.CommentCreatedById = LoginDTO.UserId;
                    _CommentDTO.CommentModifiedById = LoginDTO.UserId;
                    // The DTO is converted to the Comment entity before saving, because Save
                    // receives the converted entity, not the DTO.
                    Comment _CommentPoco = _ICommonFunctionDAL1.GenericConversionDToToPoco<Comment>(_CommentDTO);
                    _IGenericDAL.Save(_CommentPoco, LoginDTO);
                }
                // Reached only after every row has been updated and commented, so partial lists
                // are never committed by this method.
                _IGenericDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The DAL can still be null if its constructor threw. Rollback is then skipped and
                // the exception is still rethrown.
                if (_IGenericDAL != null)
                {
                    _IGenericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Clearing the locals has no effect on the returned value; the DAL object itself
                // is not closed here.
                _IGenericDAL = null;
                _ICommonFunctionDAL = null;
                _ICommonFunctionDAL1 = null;
            }
        }

        /// <summary>
        /// Sets DELIVERYTYPE on each listed detail row by DocumentDetailId, all in one unit that is
        /// committed once or rolled back on the first failure. An empty list commits and returns
        /// true.
        /// </summary>
        public bool UpdateMMDetailDeliveryType(List<MMDTOforDeliveryPlan> MMDTOforDeliveryPlans, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _IGenericDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionDAL = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL _ICommonFunctionDAL1 = new CommonFunctionFrameDAL();
            try
            {
                _IGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                for (int i = 0; i < MMDTOforDeliveryPlans.Count; i++)
                {

                    // Both placeholders are unquoted, so the delivery type and detail id are
                    // inserted as bare values.
                    string _Hql = @"UPDATE TMMDETAIL SET DELIVERYTYPE=:deliverytype
 where DOCUMENTDETAILID=:documentdetailid 
";

                    string[] _Key = new string[] { "deliverytype", "documentdetailid"};
                    Object[] _Value = new Object[] { MMDTOforDeliveryPlans[i].DeliveryType,MMDTOforDeliveryPlans[i].DocumentDetailId                  
                    };
                    _Hql = _ICommonFunctionDAL.ChangedByNamedParam(_Hql, _Key, _Value);
                    _IGenericDAL.ExceuteUpdateQuery(_Hql, LoginDTO);
                }
                // One Commit covers every row in the list.
                _IGenericDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (_IGenericDAL != null)
                {
                    _IGenericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _IGenericDAL = null;
                _ICommonFunctionDAL = null;
                _ICommonFunctionDAL1 = null;
            }
        }
        /// <summary>
        /// Returns detail rows from documents whose transaction type has TRACKINGTYPE 1 or 2,
        /// together with the document number of the linked pending allocation and the summed
        /// balance of the detail rows allotted against each row. The select is committed like a
        /// write, and failures roll back and rethrow.
        /// </summary>
        public List<MMDetailDTO> GetMMDetailForAsSuch(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunction = new CommonFunctionFrameDAL();
            // Created outside the try, so an exception from this constructor is not caught by the
            // Rollback block below.
            IGenericLazyLoadingFrameDAL _IGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            List<MMDetailDTO> MMDetailDTOs = null;
            try
            {
                // Plain SQL against table names, not entity names. The OUTER APPLY sums
                // balancequantity of every detail row whose ALLOTEDDOCUMENTDETAILId points at the
                // current row. The final filter keeps only rows where that sum is above zero, so a
                // detail with nothing allotted is left out.
                String Hql = @"SELECT
             MMH.DOCUMENTNUMBER AS DocumentNumber,
             pal.DOCUMENTNUMBER AS PreviousDocumentNumber,
             MMH.DOCUMENTDATE   AS DocumentDutyPaidBillDate,
             MMH.PARTYREFERENCENUMBER AS DocumentPartyReferenceNumber,
             MMH.PARTYMATERIALNUMBER AS DocumentPartyMaterialNumber,
             MMD.DOCUMENTDETAILID AS MMDetailId,  
             CAST(COALESCE(mmdalloc.UsedQuantity,0) AS DOUBLE PRECISION)   AS MMDetailBalanceQuantity
           from
             TMMDETAIL MMD
             outer apply (select sum(balancequantity) usedquantity from tmmdetail  mmdalloc
             where  mmdalloc.ALLOTEDDOCUMENTDETAILId = mmd.documentdetailid ) mmdalloc,
             TMMHEAD   MMH,
             MTRANSACTIONTYPE TP,TPENDINGALLOCATION pal
           WHERE
                MMH.DOCUMENTID = MMD.DOCUMENTID
           AND TP.TRANSACTIONTYPEID = MMH.DUTYTRANSACTIONTYPEID
           AND pal.ALLOTEDALLOCATIONID = MMD.LOADFROMALLOCATIONID
           AND TP.TRACKINGTYPE IN (1,2)
           and  mmdalloc.UsedQuantity >0
";
                // Request filters are appended after the fixed WHERE conditions, mapped to the MMD
                // and MMH aliases used in the query above.
                Hql = ApplyMMDetailForAsSuch(Hql, CriteriaDTO, LoginDTO);
                // The select result is cast through dynamic to a typed list of MMDetailDTO.
                MMDetailDTOs = (List<MMDetailDTO>)(dynamic)_IGenericDAL.ExceuteSelectQuery<MMDetailDTO>(Hql, LoginDTO);
                _IGenericDAL.Commit();
                return MMDetailDTOs;
            }
            catch (Exception ex)
            {
                if (_IGenericDAL != null)
                {
                    _IGenericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _ICommonFunction = null;
                _IGenericDAL = null;
                MMDetailDTOs = null;
            }
        }

        /// <summary>
        /// Appends filters from CriteriaDTO for item, SKU and OU to the given query text and
        /// returns it. A null CriteriaDTO returns the text unchanged.
        /// </summary>
        public string ApplyMMDetailForAsSuch(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Each row pairs a criteria field name with the aliased column it filters. The
                    // aliases must match the query this text is applied to.
                    string[,] _CriteraValues = {
                                        { "ItemId", "MMD.ITEMID" },
                                        { "SKUId", "MMD.SKUID" },
                                        { "OUId", "MMH.OUID" }
                                        };
                    Hql = _ICommonFunction.ApplyCriteria(Hql, _CriteraValues, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _ICommonFunction = null;
            }
        }

        /// <summary>
        /// Increments print counters on a range of heads. The document-id range is used when both
        /// ids are supplied; otherwise the document-number range is used. Only Oracle logins update
        /// anything, and every other database type returns true without touching the database.
        /// </summary>
        public Boolean UpdateMMHeadForPrint(string FromNumber, string ToNumber, int OriginalCopy, LoginDTO LoginDTO, int FromDocumentId = -1, int ToDocumentId = -1)
        {
            IGenericLazyLoadingFrameDAL _IGenericDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // The extra true argument is passed to the lazy-loading DAL constructor; its
                    // meaning is defined there.
                    _IGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true);
                    // If either id is left at its default of -1, the method falls back to the
                    // number range even when the other id was supplied.
                    if (FromDocumentId != -1 && ToDocumentId != -1)
                    {
                        string ReplaceQry = " ";
                        // For OriginalCopy 0 the SET list also increments NOOFORIGINALCOPY. For
                        // any other value :replaceqry becomes a single space, and only
                        // NOOFCOPYTAKEN is incremented.
                        if (OriginalCopy == 0)
                        {
                            ReplaceQry = ",NOOFORIGINALCOPY=NOOFORIGINALCOPY+1 ";
                        }

                        // Both bounds are inclusive. For example, ids 100 and 105 with
                        // OriginalCopy 0 add one to both counters on every head whose id lies
                        // between 100 and 105.
                        string Hql = @"UPDATE TMMHEAD SET NOOFCOPYTAKEN=NOOFCOPYTAKEN+1 :replaceqry WHERE DOCUMENTID>=':fromdocumentid' AND DOCUMENTID<=':todocumentid' ";
                        string[] _Key = new string[] { "fromdocumentid", "todocumentid", "replaceqry" };
                        Object[] _Value = new Object[] { FromDocumentId, ToDocumentId, ReplaceQry };
                        Hql = _ICommonFunctionDAL.ChangedByNamedParam(Hql, _Key, _Value);
                        _IGenericDAL.ExceuteUpdateQuery(Hql, LoginDTO);
                    }
                    else
                    {
                        string ReplaceQry = " ";
                        if (OriginalCopy == 0)
                        {
                            ReplaceQry = ",NOOFORIGINALCOPY=NOOFORIGINALCOPY+1 ";
                        }
                        // The number bounds are compared as quoted literals, so the range follows
                        // the database's ordering of DOCUMENTNUMBER values.
                        string Hql = @"UPDATE TMMHEAD SET NOOFCOPYTAKEN=NOOFCOPYTAKEN+1 :replaceqry WHERE DOCUMENTNUMBER>=':fromnumber' AND DOCUMENTNUMBER<=':tonumber'  ";
                        string[] _Key = new string[] { "fromnumber", "tonumber", "replaceqry" };
                        // Quotes in the document numbers are doubled because the values sit inside
                        // quoted literals in the statement.
                        Object[] _Value = new Object[] { FromNumber?.Replace("'", "''"), ToNumber?.Replace("'", "''"), ReplaceQry };
                        Hql = _ICommonFunctionDAL.ChangedByNamedParam(Hql, _Key, _Value);
                        _IGenericDAL.ExceuteUpdateQuery(Hql, LoginDTO);
                    }
                    _IGenericDAL.Commit();
                    return true;
                }
                else
                {
                    // No DAL is created on this path, so there is nothing to commit or roll back.
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (_IGenericDAL != null)
                {
                    _IGenericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _IGenericDAL = null;
                _ICommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Reads the projectplan, itemwisedoc and documentid values from the criteria, then either
        /// lists one document's detail lines with plain SQL or runs an entity query filtered by
        /// request and user criteria. Any failure rolls back if the DAL exists and rethrows.
        /// </summary>
        public List<MMDetailItemWiseDTO> GetMMDetailForItemWise(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _IGenericDAL = null;
            try
            {
                // Defaults apply when a field is absent: no project-plan filter, the entity-query
                // branch, and document id -1.
                int _ProjectPlan = -1;
                int _ItemwiseDoc = 1;
                int _DocumentId = -1;
                if (CriteriaDTO != null)
                {
                    // Field names are matched case-insensitively. If a field appears more than
                    // once, the last occurrence wins. A value that is not an integer makes
                    // Convert.ToInt32 throw before the DAL exists, so nothing is rolled back.
                    for (int Inti = 0; Inti < CriteriaDTO.SectionCriteriaList.Count; Inti++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[Inti].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[Inti].AttributesCriteriaList[j].FieldName.ToLower() == "projectplan")
                            {
                                _ProjectPlan = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Inti].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Inti].AttributesCriteriaList[j].FieldName.ToLower() == "itemwisedoc")
                            {
                                _ItemwiseDoc = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Inti].AttributesCriteriaList[j].FieldValue);
                            }
                            else if (CriteriaDTO.SectionCriteriaList[Inti].AttributesCriteriaList[j].FieldName.ToLower() == "documentid")
                            {
                                _DocumentId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Inti].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }
                String Hql = " ";
                // Created only after the criteria are parsed, so parsing errors never reach
                // Rollback.
                _IGenericDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Only an explicit itemwisedoc of 0 takes this plain-SQL branch, which ignores
                // every other criterion.
                if (_ItemwiseDoc == 0)
                {
                    Hql = @"select 
            mmd.ITEMID as ItemId,
            it.ITEMCODE as ItemCode,
            mmd.PRODUCTDESCRIPTION as ItemName,
            mmd.SKUID as SKUId,
            sk.SKUCODE as SKUCode,
            sk.SKUNAME as SKUName,
            cast(mmd.TRANSACTIONACTUALQUANTITY as DOUBLE PRECISION) as OriginalQuantity
            from TMMDETAIL mmd,mitem it,MSKU sk
            where
            1=1
            and mmd.ITEMID=it.ITEMID
            and mmd.SKUID=sk.SKUID 
";
                    // The document id is appended as a bare integer. Without a documentid
                    // criterion the filter is DOCUMENTID=-1.
                    Hql = Hql + " and mmd.DOCUMENTID=" + _DocumentId.ToString();
                    List<MMDetailItemWiseDTO> _MMDetailItemWiseDTOs = (List<MMDetailItemWiseDTO>)(dynamic)_IGenericDAL.ExceuteSelectQuery<MMDetailItemWiseDTO>(Hql, LoginDTO);
                    _IGenericDAL.Commit();
                    return _MMDetailItemWiseDTOs;
                }
                else
                {
                    // Entity query over MMDetail and MMHead joined through the detail's Document,
                    // with DISTINCT across the selected item, SKU and quantity columns.
                    Hql = @"Select distinct 
                      mmdetail.Item.Id as ItemId,  
                      mmdetail.Item.Code as ItemCode,  
                      mmdetail.Item.Name as ItemName,
			          mmdetail.GoodQuantity as GoodQuantity,
			          mmdetail.Id as DocumentDetailId,
			          mmdetail.TransactionQuantity as OriginalQuantity,
			          mmdetail.SKU.Id as SKUId,
			          mmdetail.SKU.Code as SKUCode,
			          mmdetail.SKU.Name as SKUName,
			          mmdetail.Item.QualityParameterSet.Id as QualityParameterSetId,
			          mmdetail.Id as MMDetailId  
                   from
                          MMDetail mmdetail,MMHead mmhead 
                   where 1=1  and mmhead.Id=mmdetail.Document.Id  
";
                    // Request filters are applied first.
                    Hql = ApplyMMDetailForItemWise(Hql, CriteriaDTO, LoginDTO);
                    // The logged-in user's own criteria are then applied to the same text, so both
                    // sets of filters narrow the result.
                    Hql = ApplyMMDetailForItemWise(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // With projectplan 0, only lines with GoodQuantity above BalanceQuantity are
                    // kept. For example, good 10 and balance 4 gives 6 and is kept, while good 4
                    // and balance 4 gives 0 and is dropped.
                    if (_ProjectPlan == 0)
                    {
                        Hql = Hql + " and mmdetail.GoodQuantity-mmdetail.BalanceQuantity>0 ";
                    }

                    // The two zero arguments are passed through to
                    // GetDistinctFieldsFromEachTableQuery; their meaning is defined there.
                    List<MMDetailItemWiseDTO> _MMDetailItemWiseDTOs = (List<MMDetailItemWiseDTO>)(dynamic)_IGenericDAL.GetDistinctFieldsFromEachTableQuery<MMDetailItemWiseDTO>(Hql, LoginDTO, 0, 0);
                    _IGenericDAL.Commit();
                    return _MMDetailItemWiseDTOs;
                }

            }
            catch (Exception ex)
            {
                if (_IGenericDAL != null)
                {
                    _IGenericDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _IGenericDAL = null;
            }
        }

        /// <summary>
        /// Appends item, SKU, OU, document, party and inspection filters to entity-path query text.
        /// A null CriteriaDTO returns the text unchanged. It is called once with the request
        /// criteria and once with the user criteria.
        /// </summary>
        public string ApplyMMDetailForItemWise(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Paths such as mmdetail.Document.OU.Id assume the query names the detail
                    // entity mmdetail.
                    string[,] _CriteraValues = {
                                        { "ItemId", "mmdetail.Item.Id" },
                                        { "ItemCode", "mmdetail.Item.Code" },
                                        { "ItemName", "mmdetail.Item.Name" },
                                        { "SKUId", "mmdetail.SKU.Id" },
                                        { "OUId","mmdetail.Document.OU.Id"},
                                        { "DocumentId","mmdetail.Document.Id"},
                                        { "PartyId","mmdetail.Document.Party.Id"},
                                        { "InspectionNumberId","mmdetail.InspectionNumber.Id"}
                                        };
                    Hql = _ICommonFunction.ApplyCriteria(Hql, _CriteraValues, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _ICommonFunction = null;
            }
        }

        /// <summary>
        /// Lists heads with their form follow-up data. The issued-form columns are selected when
        /// formnature is 0, and the received-form columns when it is 1. Any other or missing
        /// formnature returns an empty list without running a query.
        /// </summary>
        public List<MMHeadFormFollowUpDTO> GetMMHeadFormFollowupDetails(int FirstNumber,int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Uses the non-lazy generic DAL with no login argument, and this method never calls
            // Commit or Rollback.
            IGenericFrameDAL _IGenericDAL = new GenericNhibernateFrameDAL();
            try
            {
                // Defaults to -1 so that a missing formnature selects neither branch. Field names
                // are matched case-insensitively, and the last match wins.
                int _FormNature = -1;
                if (CriteriaDTO != null)
                {
                    for (int Inti = 0; Inti < CriteriaDTO.SectionCriteriaList.Count; Inti++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[Inti].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[Inti].AttributesCriteriaList[j].FieldName.ToLower() == "formnature")
                            {
                                _FormNature = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[Inti].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }
                }

                List<MMHeadFormFollowUpDTO> _MMHeadFormFollowUpDTOs = new List<MMHeadFormFollowUpDTO>();
                // The two branches differ only in which form type, number, status and date columns
                // are selected and which form type is sorted on.
                if (_FormNature == 0)
                {
                    string Hql = "";
                    Hql = @"Select 
                 mmhead.Id as DocumentId, 
                 mmhead.BizTransactionType.Id as BizTransactionTypeId, 
                 biztransactiontype.Code as BizTransactionTypeCode, 
                 biztransactiontype.Name as BizTransactionTypeName, 
                 mmhead.OU.Id as OUId, 
                 organizationunit.Code as OUCode, 
                 organizationunit.Name as OUName, 
                 mmhead.Date as DocumentDate, 
                 mmhead.Number as DocumentNumber, 
                 mmhead.Party.Id as PartyId, 
                 party.Code as PartyCode, 
                 party.Name as PartyName, 
                 mmhead.PartyReferenceDate as PartyReferenceDate, 
                 mmhead.PartyReferenceNumber as PartyReferenceNumber, 
                 mmhead.TotalNetValue as TotalNetValue, 
                 mmhead.FormsIssuedType as FormType, 
                 mmhead.FormsIssuedNumber as FormNumber, 
                 mmhead.FormsIssuedStatus as FormStatus, 
                 mmhead.FormsIssuedDate as FormsDate 
                 FROM 
                    MMHead mmhead,OrganizationUnit organizationunit,BIZTransactionType biztransactiontype,Party party
                WHERE 1=1 
                    AND organizationunit.Id=mmhead.OU.Id 
                    AND mmhead.BizTransactionType.Id=biztransactiontype.Id 
                    AND mmhead.Party.Id=party.Id  
";
                    // Request criteria are applied first, then the user's criteria, both before
                    // ORDER BY is appended so the filters stay in the WHERE part.
                    Hql = GetMMHeadFormFollowUpAnalysis(Hql, CriteriaDTO, LoginDTO);
                    Hql = GetMMHeadFormFollowUpAnalysis(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    // Rows are sorted by party, then document date, then issued form type.
                    Hql = Hql + " ORDER BY \r\n";
                    Hql = Hql + "mmhead.Party.Id,mmhead.Date,mmhead.FormsIssuedType\r\n";
                    // FirstNumber and MaxResult are passed straight through to
                    // GetDistinctFieldsFromEachTableQuery.
                    _MMHeadFormFollowUpDTOs = _IGenericDAL.GetDistinctFieldsFromEachTableQuery<MMHeadFormFollowUpDTO>(Hql, LoginDTO, FirstNumber, MaxResult);
                }
                // Same query shape as above, with the received-form columns in place of the issued
                // ones.
                if (_FormNature == 1)
                {
                    string Hql = "";
                    Hql = @"Select 
              mmhead.Id as DocumentId, 
              mmhead.BizTransactionType.Id as BizTransactionTypeId, 
              biztransactiontype.Code as BizTransactionTypeCode, 
              biztransactiontype.Name as BizTransactionTypeName, 
              mmhead.OU.Id as OUId, 
              organizationunit.Code as OUCode, 
              organizationunit.Name as OUName, 
              mmhead.Date as DocumentDate, 
              mmhead.Number as DocumentNumber, 
              mmhead.Party.Id as PartyId, 
              party.Code as PartyCode, 
              party.Name as PartyName, 
              mmhead.PartyReferenceDate as PartyReferenceDate, 
              mmhead.PartyReferenceNumber as PartyReferenceNumber, 
              mmhead.TotalNetValue as TotalNetValue, 
              mmhead.FormsReceivedType as FormType, 
              mmhead.FormsReceivedNumber as FormNumber, 
              mmhead.FormsReceivedStatus as FormStatus, 
              mmhead.FormsReceivedDate as FormsDate 
              FROM 
                 MMHead mmhead,
			     OrganizationUnit organizationunit,
			     BIZTransactionType biztransactiontype,
			     Party party
             WHERE 1=1 
                 AND organizationunit.Id=mmhead.OU.Id 
                 AND mmhead.BizTransactionType.Id=biztransactiontype.Id 
                 AND mmhead.Party.Id=party.Id  
";
                    Hql = GetMMHeadFormFollowUpAnalysis(Hql, CriteriaDTO, LoginDTO);
                    Hql = GetMMHeadFormFollowUpAnalysis(Hql, LoginDTO.UserCriteriaDTO, LoginDTO);
                    Hql = Hql + " ORDER BY \r\n";
                    Hql = Hql + "mmhead.Party.Id,mmhead.Date,mmhead.FormsReceivedType\r\n";
                    _MMHeadFormFollowUpDTOs = _IGenericDAL.GetDistinctFieldsFromEachTableQuery<MMHeadFormFollowUpDTO>(Hql, LoginDTO,FirstNumber,MaxResult);
                }
                // Still the empty list created above when formnature was neither 0 nor 1.
                return _MMHeadFormFollowUpDTOs;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _IGenericDAL = null;
            }
        }

        /// <summary>
        /// Appends party, OU, form type, form status and period filters to follow-up query text and
        /// returns it. A null CriteriaDTO returns the text unchanged.
        /// </summary>
        public string GetMMHeadFormFollowUpAnalysis(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ICommonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // PeriodFromDate and PeriodToDate both map to mmhead.Date. How each becomes a
                    // bound on that column is decided inside ApplyCriteria.
                    string[,] _CriteraValues = {
                                        { "PartyId", "mmhead.Party.Id" },
                                        { "OUId", "mmhead.OU.Id" },
                                        { "FormIssuedType", "mmhead.FormsIssuedType" },
                                        { "FormReceivedType", "mmhead.FormsReceivedType" },
                                        { "FormFollowupIssued", "mmhead.FormsIssuedStatus" },
                                        { "FormFollowupReceived", "mmhead.FormsReceivedStatus" },
                                        { "PeriodFromDate", "mmhead.Date" },
                                        { "PeriodToDate", "mmhead.Date" }
                                        };
                    Hql = _ICommonFunction.ApplyCriteria(Hql, _CriteraValues, CriteriaDTO, LoginDTO);
                }
                return Hql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                _ICommonFunction = null;
            }
        }
    }
}

/*
 * Deletes or cancels one material-movement document, identified by DocumentId, inside a single
 * lazy-loading DAL session opened for the caller's login. Guard queries run first: the
 * e-invoice/e-way marker, a pending approval, the period lock, user rights, the backdate settings
 * and allotted allocations. The head is then loaded as a DTO. The method detaches rows in other
 * tables that point at the document and reverses its allocation, stock, lot, pack, cost-center,
 * BOM and stock-to-account effects. Depending on CancelApplicable it then deletes the head and
 * detail rows or cancels the document, removes the voucher and workflow, and reposts indents and
 * the bin ledger on MSSQL. Work ends with Commit, and any exception triggers Rollback before being
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Evrenia.AdminDAL.CustomeCode.Lock;
using Evrenia.GenericBusinessLayer;
using TalraVia.CustomCode.MMHead;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia;
using Evrenia.FrameworkBLL.Authorization;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.Item;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL;
using TalraVia.Constant;
using TalraVia.CustomCode.Lot;
using TalraVia.DTO.Lot;
using Evrenia.AdminBLL.BIZTransactionType;
using TalraVia.CustomCode.PackNumber;
using TalraVia.CustomCode.PackDetail;
using Evrenia.MMBLL.Stock;
using TalraVia.DTO.Stock;
using TalraVia.CustomCode.Allocation;
using TalraVia.DTO.Allocation;
using TalraVia.DTO.ItemGroup;
using Evrenia.AdminDAL.DTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.AccountsBLL.Voucher;
using Evrenia.PayrollDAL.DTO.MonthlyAttendance;
using Evrenia.MMBLL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.CustomCode.BOM;
using Evrenia;

using Oracle.DataAccess;
using TalraVia.CustomCode.CostCenterAllocation;
using TalraVia.Poco;
using Evrenia.AdminDAL.DTO;
using Evrenia.AdminDAL.Poco;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {
        /// <summary>
        /// Returns true only after Commit and throws on every failure. CancelApplicable 0 removes
        /// the document rows, and any other value takes the cancel path instead. Many steps branch
        /// on LoginDTO.DatabaseType, so MSSQL, Oracle and other logins do not run identical
        /// statement sets.
        /// </summary>
        public bool Delete(Int32 DocumentId, LoginDTO LoginDTO, Int32 CancelApplicable = 0)
        {
            // The collaborators are created fresh on every call, so no state is shared between
            // calls; the finally block drops these references on every exit path.
            IGenericBusinessBLL GenericBusinessBLL = new GenericBusinessBLL();
            // Stays null until it is created inside the try, so the catch can tell whether there
            // is a session to roll back.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IAuthorizationFrameBLL AuthorizationFrameBLL = new AuthorizationFrameBLL();
            IBIZTransactionTypeBLL BIZTransactionTypeBLL = new BIZTransactionTypeBLL();
            IStockLedgerBLL StockLedgerBLL = new StockLedgerBLL();
            IPackDetailDAL PackDetailDAL = new PackDetailDAL();
            IFillFrameDLLEventLogDTO FillEventLog = new FillFrameDLLEventLogDTO();
            ILockChecking LockChecking = new LockChecking();
           
            
            IMMHeadDAL MMHeadDAL = new MMHeadDAL();
            string Sql = "";
            // Filled early because the indent lookup joins TMMDETAIL rows that are deleted later.
            // The list is consumed only in the MSSQL repost loop near the end.
            IList<TalraVia.DTO.Indent.IndentDTO> IndentDTO = null;
            MMHeadTunedBLL TunedBLL = new MMHeadTunedBLL();
            try
            {
                // This check runs only for MSSQL logins. An exception here fires before the DAL
                // exists, so the catch skips Rollback.
                if( LoginDTO.DatabaseType==(int)Evrenia.FrameworkDAL.DataBaseType.MSSQL )
                {
                    LogicCheckBeforeDeletingProductionIssue( DocumentId, LoginDTO );
                }
                // This one session is passed to StockDelete, the tuned allocation rebuild, BOM
                // revert, DeleteStockToAccount and DeleteVoucher, so their statements run through
                // the same DAL that is committed or rolled back here.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL( LoginDTO, false, false );

                // Counts head rows of this document whose IRN or EBNUMBER is non-empty, and any
                // such row blocks deletion. In SQL comparisons a NULL is never unequal to '', so a
                // head with both columns NULL gives 0.
                Int32 IRNCount = GenericLazyLoadingFrameDAL.TotalCountSql( " select count(*) from TMMHEAD where (IRN<>'' or  EBNUMBER<>'') and DOCUMENTID="+DocumentId.ToString() , LoginDTO);
                if( IRNCount>0 )
                {
                    throw new MethodNotAllowedException( "Already EInvoice/Eway is preparared for this document unable to delete.. " );
                }

                // Collects the distinct CombineIndentId values of indents linked to this
                // document's detail rows through the generated allocation id. Only indents with
                // status 0, 1 or 4 count, and only when the head's transaction class is in the
                // listed set. Details whose allocation id is -1 are skipped.
                Sql = @"SELECT DISTINCT 
                            IND.COMBINEINDENTID as CombineIndentId
            FROM   TMMDETAIL a
                   CROSS APPLY (SELECT *
                                FROM   TINDENTDETAIL INDDTL
                                WHERE  A.GENERATEDALLOCATIONID = INDDTL.GENERATEALLOCATIONID) INDDTL
                    CROSS APPLY (SELECT *
                                FROM   TINDENT IND
                                WHERE  IND.INDENTID = INDDTL.INDENTID
                                       AND IND.STATUS IN( 0, 1, 4 )) IND,
                   TMMHEAD b,
                   MBIZTRANSACTIONTYPE BT
            WHERE  a.DOCUMENTID = :documentid
                   AND b.BIZTRANSACTIONTYPEID = BT.BIZTRANSACTIONTYPEID
                   AND a.DOCUMENTID = b.DOCUMENTID
                   AND BT.BIZTRANSACTIONCLASSID IN ( -1399999944, -1399999943, -1399999942, -1399999941,
                                                     -1399999940, -1399999939, -1399999938, -1799999908,
                                                     -1499999999, -1499999990, -1499999986, -1499999982,
                                                     -1499999981, -1499999977, -1399999958, -1399999911, -1399999905 )
                   AND A.GENERATEDALLOCATIONID<>-1  
";
                // The placeholder is replaced as plain text with the integer, so the id appears
                // unquoted in the SQL.
                Sql = Sql.Replace( ":documentid", DocumentId.ToString() );
                IndentDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.Indent.IndentDTO>( Sql, LoginDTO);
                // Logins other than Oracle also check for a pending approval. Any approval level
                // still PENDING for this MMHEADDTO object aborts with a validation error.
                if ( LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    string SqlApproval = @"select COUNT(PROC_INST_ID_) 
            FROM FNPENDINGAPPROVAL('NONE', ':dbname','MMHEADDTO',:objectid)   
            where LEVELWISESTATUS='PENDING'  
";
                    // The database name goes inside a quoted literal, so single quotes are doubled
                    // first. For example, ab'c becomes 'ab''c'. The object id is inserted
                    // unquoted.
                    SqlApproval = SqlApproval.Replace(":dbname", LoginDTO.DatabaseName.ToString().Replace("'", "''"));
                    SqlApproval = SqlApproval.Replace(":objectid", DocumentId.ToString());
                    Int32 Count = GenericLazyLoadingFrameDAL.TotalCountForActiviti(SqlApproval, LoginDTO);

                    if (Count > 0)
                    {
                        throw new ValidationFaliedException("This Document is waiting in Approval,So cannot delete this document.");
                    }
                }
                // The head, including MMDetailArray, comes back as JSON text and is deserialized.
                // Later loops and ids such as MMHeadId, VoucherId, OUId and ReferenceDocumentId
                // all come from this DTO.
                string mmHeadString = GenericBusinessBLL.GetGenericId("MMHEAD", DocumentId, LoginDTO);
                MMHeadDTO mmHeadDTO = new MMHeadDTO();
                mmHeadDTO = CommonFunctionFrameDAL.JsonDeserializerString<MMHeadDTO>(mmHeadString);

                // Copies the class id from the transaction type row onto the DTO. The rights
                // check, the opening-stock backdate skip and the -1399999875 branch below all
                // compare against this field.
                Evrenia.AdminDAL.Poco.BIZTransactionType PBIZTransactionType = GenericLazyLoadingFrameDAL.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(mmHeadDTO.BizTransactionTypeId, LoginDTO);
                mmHeadDTO.BizTransactionTypeBIZTransactionTypeClassId = PBIZTransactionType.BIZTransactionTypeClassId;

                // To make Claim null
                String ClaimUpdate = "UPDATE TCLAIM SET BILLDOCUMENTID=-1 WHERE BILLDOCUMENTID=" + DocumentId.ToString() + "";
                // Here and in the next three updates, -1 is the empty-reference value, matching
                // the != -1 tests later in the method. These updates run before the lock and
                // rights checks, so a later failure leaves them to be undone by Rollback.
                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(ClaimUpdate, LoginDTO);

                //To Make Original Document Null

                String OriginalDocumentUpdate = "UPDATE TMMHEAD SET ORIGINALDOCUMENTID=-1 WHERE ORIGINALDOCUMENTID=" + DocumentId.ToString() + "";
                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(OriginalDocumentUpdate, LoginDTO);

                //To Make Primary Document Null

                String PrimaryDocumentIdUpdate = "UPDATE TMMHEAD SET PRIMARYDOCUMENTID=-1 WHERE PRIMARYDOCUMENTID=" + DocumentId.ToString() + "";
                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(PrimaryDocumentIdUpdate, LoginDTO);

                //To Make Used Document Null

                String UsedDocumentIdUpdate = "UPDATE TMMDETAIL set USEDDOCUMENTID=-1 WHERE USEDDOCUMENTID=" + DocumentId.ToString() + "";
                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(UsedDocumentIdUpdate, LoginDTO);


                // Check for locking before deleting the document.
                LockChecking.LockCheckingValidation(mmHeadDTO.BizTransactionTypeId, mmHeadDTO.MMHeadDate.AddMinutes(LoginDTO.DatabaseOffset), LoginDTO);

                // Make BillDocumentId as -1 in Monthly Attendance

                string PayRollStr = "SELECT MONTHLYATTENDANCEID AS Id FROM TMONTHLYATTENDANCE WHERE BILLDOCUMENTID=" + DocumentId.ToString() + "";
                // Reads the ids of the attendance rows billed to this document. If the list is
                // empty, the loop below issues no updates.
                List<Evrenia.PayrollDAL.DTO.MonthlyAttendance.MonthlyAttendancePicklistDTO> monthlyAttendList = GenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<Evrenia.PayrollDAL.DTO.MonthlyAttendance.MonthlyAttendancePicklistDTO>(PayRollStr, LoginDTO, -1, -1, true);
                if (monthlyAttendList.Count > 0)
                {
                    // Issues one UPDATE per selected id, so N matching rows cost N round trips
                    // through the shared session.
                    for (int j = 0; j < monthlyAttendList.Count; j++)
                    {
                        String UpdatePR = " UPDATE TMONTHLYATTENDANCE SET BILLDOCUMENTID=-1 WHERE MONTHLYATTENDANCEID=" + monthlyAttendList[j].Id.ToString() + "";
                        GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(UpdatePR, LoginDTO);
                    }
                }
                //End

                // Check for backdate
                TimeSpan userUTCtoServerOffset = new TimeSpan(0, LoginDTO.DatabaseOffset, 0);

                // The rights check receives the unshifted MMHeadDate, while the backdate check
                // receives the date with the offset added.
                AuthorizationFrameBLL.CheckUserRights(WebServiceConstant.MMS_MMHEAD_DELETE, mmHeadDTO.BizTransactionTypeBIZTransactionTypeClassId, mmHeadDTO.MMHeadDate, FrameworkEnumDTO.OperationType.OperationDelete, LoginDTO);
                //den't check backdated entry setting, for opening stock
                if (mmHeadDTO.BizTransactionTypeBIZTransactionTypeClassId != BizTransactionClassConstant.OpeningStock)
                {
                    BIZTransactionTypeBLL.CheckBackDateSettings(mmHeadDTO.MMHeadDate.Add(userUTCtoServerOffset), mmHeadDTO.BizTransactionTypeId, FrameworkEnumDTO.OperationType.OperationDelete, LoginDTO);
                }

                //To check in allocated if the document id is present

                if (mmHeadDTO != null)
                {
                    string allocationsql = "";
                    // This is an ORM query over entity names, not table names. It finds
                    // allocations whose AllotedAllocation points at a Type 1 allocation owned by
                    // this document, its transaction type and its header type. Any hit blocks
                    // deletion with the UNIB0104 message.
                    allocationsql = @" Select  
            allocation  
            from   
                Allocation allocation
            where  
            1=1  
            and allocation.AllotedAllocation.Id in  
            (  
            Select  
                allocation.Id  
            from   
                Allocation allocation
            where  
                1=1  
                and allocation.Type = 1 
                    and allocation.BizTransactionType.Id=:biztransactiontypeid 
                    and allocation.ObjectHeaderType.Id=:objectheadertypeid  
                    and allocation.ObjectHeaderId=:objectheaderid  
             )  
";
                    string[] paramList = { "biztransactiontypeid", "objectheadertypeid", "objectheaderid" };
                    // Values pair with paramList by position. The header-type value is the same
                    // one used below for this document's allocation, stock, dimension and
                    // bin-ledger rows.
                    object[] objparamList = { mmHeadDTO.BizTransactionTypeId, -1899997952, DocumentId };
                    allocationsql = CommonFunctionFrameDAL.ChangedByNamedParam(allocationsql, paramList, objparamList);

                    IList<TalraVia.Poco.Allocation> allocationPocoCheck = GenericLazyLoadingFrameDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.Allocation>(allocationsql, LoginDTO);
                    if (allocationPocoCheck.Count > 0)
                    {
                        throw new Exception(Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers.ExceptionMessages.UNIB0104);

                    }
                }

				// This branch runs before the blanket TALLOCATION delete below, so it still sees
				// this document's allocation rows.
				if(mmHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999875)
                {
                    TunedBLL.DeleteAndCreateAllocationInCaseOfMaterialReturnWithoutProcess(1, mmHeadDTO, LoginDTO, GenericLazyLoadingFrameDAL);
                }
                
                //Delete from Allocation based on  Min
                {
                    // Removes every allocation row owned by this document, of any type. The
                    // allotted-allocation check above must pass before this point.
                    string allocationSql = @" DELETE FROM TALLOCATION where OBJECTHEADERTYPEID=-1899997952 and OBJECTHEADERID=" + DocumentId.ToString() + " ";

                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(allocationSql, LoginDTO);

                }

                // Reverses the document's stock ledger postings through the shared session.
                StockLedgerBLL.StockDelete(mmHeadDTO.BizTransactionTypeId, -1899997952, DocumentId, LoginDTO, GenericLazyLoadingFrameDAL);


                ILotDAL LotDAL = new LotDAL();
                // Delete in MLOT and MLotDetail based on ObjectHeaderTypeId
                string lotSql = LotDAL.DeleteLotDetailBasedOnObjectDatas(mmHeadDTO.BizTransactionTypeId, EntityConstant.ObjectMMHead, mmHeadDTO.MMHeadId, EntityConstant.ObjectMMDetail);

                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(lotSql, LoginDTO);

                // FromPackStatus is the status that pack numbers return to once this document no
                // longer uses them.
                Evrenia.AdminDAL.Poco.BIZTransactionType bizTransactionTypePoco = GenericLazyLoadingFrameDAL.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(mmHeadDTO.BizTransactionTypeId, LoginDTO);
                string fromPackStatus = bizTransactionTypePoco.FromPackStatus;

                //To Update Status In TPackNumber to 
                string packNumberUpdateSql = @"update TPACKNUMBER set STATUS = ':frompackstatus' where PACKNUMBERID in(
Select PACKNUMBERID FROM TPACKDETAIL WHERE BIZTRANSACTIONTYPEID = " + mmHeadDTO.BizTransactionTypeId.ToString() + " AND OBJECTHEADERTYPEID = " + EntityConstant.ObjectMMHead.ToString() + " AND OBJECTHEADERID = " + mmHeadDTO.MMHeadId.ToString() + " AND OBJECTTYPEID = " + EntityConstant.ObjectMMDetail.ToString() + ")\r\n";

                packNumberUpdateSql = packNumberUpdateSql.Replace(":frompackstatus", (fromPackStatus ?? "").Replace("'", "''"));

                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(packNumberUpdateSql, LoginDTO);

                //To Update Status In TPackish to 
                string packishNumberUpdateSql = @"UPDATE TPACKING SET STATUS=1 WHERE PACKINGID IN ( SELECT OBJECTHEADERID FROM TPACKDETAIL WHERE PACKNUMBERID IN(
Select PACKNUMBERID FROM TPACKDETAIL WHERE BIZTRANSACTIONTYPEID = " + mmHeadDTO.BizTransactionTypeId.ToString() + " AND OBJECTHEADERTYPEID = " + EntityConstant.ObjectMMHead.ToString() + " AND OBJECTHEADERID = " + mmHeadDTO.MMHeadId.ToString() + " AND OBJECTTYPEID = " + EntityConstant.ObjectMMDetail.ToString() + ") and  OBJECTHEADERTYPEID=-1399999916)\r\n";
                // this SQL can't convert to oracle.

                GenericLazyLoadingFrameDAL.ExceuteQueryWithoutReplace(packishNumberUpdateSql, LoginDTO);
                // For logins other than Oracle, pack numbers of class -1399999870 details are
                // copied into the session temp table #temppack. The copy must happen before the
                // pack-detail delete so that the quantity recompute further down still knows which
                // pack numbers were touched. The recompute must also run on the same connection.
                if( LoginDTO.DatabaseType!=(int)Evrenia.FrameworkDAL.DataBaseType.ORACLE )
                {
                    packishNumberUpdateSql = @"SELECT packnumberid
                INTO   #temppack
                FROM tpackdetail a,
                       mbiztransactiontype b
                WHERE objectheadertypeid = -1899997952
                       AND objectheaderid = :documentid
                AND a.biztransactiontypeid = b.biztransactiontypeid
                 AND b.biztransactionclassid = -1399999870  
";
                    packishNumberUpdateSql = packishNumberUpdateSql.Replace(":documentid", DocumentId.ToString());
                    GenericLazyLoadingFrameDAL.ExceuteQuery(packishNumberUpdateSql, LoginDTO);
                }

                //Delete TPackDetail

                string packSql = PackDetailDAL.DeletePackDetail(mmHeadDTO.BizTransactionTypeId, EntityConstant.ObjectMMHead, mmHeadDTO.MMHeadId, EntityConstant.ObjectMMDetail);

                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(packSql, LoginDTO);


                //To Reverse Sl.No

                string lvlNoSql = PackDetailDAL.OuLevelSettingReverseSlNo(LoginDTO.WorkOUId, LoginDTO);

                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(lvlNoSql, LoginDTO);

                //To Update In Packnumber

                if( LoginDTO.DatabaseType!=(int)Evrenia.FrameworkDAL.DataBaseType.ORACLE )
                {
                    // Recomputes the quantities of the pack numbers in #temppack from their
                    // remaining details. Post type 0 adds and type 1 subtracts, so goods of 10
                    // posted under type 0 and 4 under type 1 give GOODQUANTITY 6. A pack number
                    // with no remaining type 0 or 1 detail has no SUB row and keeps its old
                    // values.
                    string packNumberSql = @"UPDATE TPACKNUMBER
               SET    GOODQUANTITY = SUB.GOODQUANTITY,
                      REJECTEDQUANTITY = SUB.REJECTEDQUANTITY,
                      REWORKQUANTITY = SUB.REWORKQUANTITY,
                      OTHERQUANTITY = SUB.OTHERQUANTITY
               FROM(SELECT PACKNUMBERID,
                              SUM(CASE
                                    WHEN STOCKPOSTTYPE = 0 THEN GOODQUANTITY
                                    ELSE -1 * GOODQUANTITY
                                  END) GOODQUANTITY,
                              SUM(CASE
                                    WHEN STOCKPOSTTYPE = 0 THEN REJECTEDQUANTITY
                                    ELSE -1 * REJECTEDQUANTITY
                                  END) REJECTEDQUANTITY,
                              SUM(CASE
                                    WHEN STOCKPOSTTYPE = 0 THEN REWORKQUANTITY
                                    ELSE -1 * REWORKQUANTITY
                                  END) REWORKQUANTITY,
                              SUM(CASE
                                    WHEN STOCKPOSTTYPE = 0 THEN OTHERQUANTITY
                                    ELSE -1 * OTHERQUANTITY
                                  END) OTHERQUANTITY
                       FROM TPACKDETAIL
                       WHERE  PACKNUMBERID IN( select PACKNUMBERID from #temppack )
                              AND STOCKPOSTTYPE IN( 0, 1 )
                       GROUP BY PACKNUMBERID) SUB
               WHERE  1 = 1
                      AND TPACKNUMBER.PACKNUMBERID = SUB.PACKNUMBERID 
"; // It can't convert to oracle, because update and two mabe not oracle or update and sub query+group by.
                    GenericLazyLoadingFrameDAL.ExceuteQuery(packNumberSql, LoginDTO);
                }
                //To Delete In CostCenterAllocation
                ICostCenterAllocationLibDAL CostCenterAllocationLibDAL = new CostCenterAllocationLibDAL();
                // Issues one delete per detail row, keyed by head and detail ids. An empty
                // MMDetailArray issues nothing.
                string costCenterSql = "";
                for (int p = 0; p < mmHeadDTO.MMDetailArray.Count; p++)
                {
                    costCenterSql = CostCenterAllocationLibDAL.DeleteCostCenterAllocation(EntityConstant.ObjectMMHead, mmHeadDTO.MMHeadId, EntityConstant.ObjectMMDetail, mmHeadDTO.MMDetailArray[p].MMDetailId);

                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(costCenterSql, LoginDTO);

                }

                // Delete BOM 
                IBOMDAL bomDAL = new BOMDAL();
                // Only details with a loading slip id other than -1 have their BOM reverted, using
                // the shared session.
                for (int j = 0; j < mmHeadDTO.MMDetailArray.Count; j++)
                {
                    if (mmHeadDTO.MMDetailArray[j].MMDetailLoadingSlipId != -1)
                    {
                        bool returnBOM = bomDAL.RevertBOMWithDetails(mmHeadDTO.MMDetailArray[j].MMDetailLoadingSlipId, LoginDTO, GenericLazyLoadingFrameDAL);
                    }
                }

                // Check itempartyDetail
                string itemPartyString = "select DOCUMENTDETAILID from MITEMPARTYDETAIL where DOCUMENTDETAILID in (select DOCUMENTDETAILID from TMMDETAIL where DOCUMENTID=" + DocumentId.ToString() +")";
                Int32 TotItemPartyCount = GenericLazyLoadingFrameDAL.TotalCountSql(itemPartyString, LoginDTO);
                if( TotItemPartyCount>0)
                {
                    throw new ValidationFaliedException("This Document is used in ItemParty.Please delete the version from itemparty and proceed.");

                }
                // Sets DOCUMENTSTATUS back to 0 on the referenced document. When
                // ReferenceDocumentId is -1 there is no reference and nothing is updated.
                if (mmHeadDTO.ReferenceDocumentId != -1)
                {
                    String ReferenceDocUpdate = "UPDATE TMMHEAD SET DOCUMENTSTATUS=0 WHERE DOCUMENTID=" + mmHeadDTO.ReferenceDocumentId.ToString();
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(ReferenceDocUpdate, LoginDTO);
                }
                #region  Delete Stock To Account

                // Clears this document's dimension rows for detail object type -1899997854, then
                // calls DeleteStockToAccount with the shared session.
                string StockAccountDeleteSql = "DELETE FROM TBIZDIMENSION WHERE OBJECTHEADERTYPEID =-1899997952 and OBJECTTYPEID =-1899997854  and  OBJECTHEADERID= " + DocumentId.ToString() + "";
                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(StockAccountDeleteSql, LoginDTO);
                DeleteStockToAccount(DocumentId, LoginDTO, CommonFunctionFrameDAL, GenericLazyLoadingFrameDAL);

                #endregion

// CancelApplicable 0 takes the delete branch. Both branches build an event log that differs only
// in its Delete or Cancel text.
if(CancelApplicable==0)
{
                EventLogDTO eventLog;
                // On the delete path, this log object is passed to every delete statement below.
                eventLog = FillEventLog.FillEventLog("Delete MMHead >> DocumentId " + DocumentId.ToString(), " and Document Number>>>" + mmHeadDTO.MMHeadNumber, -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999276, -1, -1, DocumentId, -1, -1, LoginDTO);

                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    // The DAL returns the child-table deletes, and the head delete is appended
                    // last so the detail-side rows go first. For logins other than Oracle, all of
                    // it runs as one batch.
                    string HeadDetailSql = MMHeadDAL.DeleteMMHeadDetails(DocumentId);
                    HeadDetailSql = HeadDetailSql + "DELETE FROM TMMHEAD WHERE DOCUMENTID=" + DocumentId.ToString();
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(HeadDetailSql, LoginDTO, eventLog);
                }

                else
                {
                    // The Oracle delete path issues separate statements. Detail-level children are
                    // removed through subqueries on TMMDETAIL, so they must run before TMMDETAIL
                    // is deleted, and TMMHEAD is deleted last.
                    string DeletePivotSql = "DELETE FROM TMMCHARGESPIVOT WHERE  DOCUMENTID='" + DocumentId.ToString() + "'";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DeletePivotSql, LoginDTO, eventLog);


                    string DetCharge = "DELETE FROM TMMPARAMETER WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DetCharge, LoginDTO, eventLog);

                    string DetProcess = "DELETE FROM TMMDETAILPROCESS WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DetProcess, LoginDTO, eventLog);

                    string Dcharge = "DELETE FROM TMMCHARGES WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Dcharge, LoginDTO, eventLog);

                    string Dmmaddon = "DELETE FROM TMMADDON WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Dmmaddon, LoginDTO, eventLog);

                    string DMMScheduleSql = "DELETE FROM TMMSCHEDULE WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DMMScheduleSql, LoginDTO, eventLog);

                    string MMScheduleSql = "DELETE FROM TMMSCHEDULE WHERE DOCUMENTID='" + DocumentId.ToString() + "' ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(MMScheduleSql, LoginDTO, eventLog);

                    string Mmcharge = "DELETE FROM TMMCHARGES WHERE DOCUMENTID='" + DocumentId.ToString() + "' ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Mmcharge, LoginDTO, eventLog);

                    string mmaddon = "DELETE FROM TMMADDON WHERE DOCUMENTID='" + DocumentId.ToString() + "' ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(mmaddon, LoginDTO, eventLog);

                    // This string is only built here. It is executed after the MPARTYPRODUCT
                    // delete.
                    string WarrantySql = "DELETE FROM TWARRANTY WHERE DOCUMENTID='" + DocumentId.ToString() + "' ";

                    String productsql = "DELETE FROM MPARTYPRODUCT WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(productsql, LoginDTO, eventLog);

                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(WarrantySql, LoginDTO, eventLog);

                    string MMDeatilSql = "DELETE FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "' ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(MMDeatilSql, LoginDTO,eventLog);
                    string Sql1 = "DELETE FROM TMMHEAD WHERE DOCUMENTID='" + DocumentId.ToString() + "' ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Sql1, LoginDTO, eventLog);
                }
            }
else
{
                // On the cancel path the head row is kept. For logins other than Oracle, MMHeadDAL
                // builds the cancel SQL, and that SQL is executed without the event log.
                EventLogDTO eventLog;
                eventLog = FillEventLog.FillEventLog("Cancel MMHead >> DocumentId " + DocumentId.ToString(), " and Document Number>>>" + mmHeadDTO.MMHeadNumber, -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999276, -1, -1, DocumentId, -1, -1, LoginDTO);

                if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                {
                    string HeadDetailSql = MMHeadDAL.CancelMMHead(DocumentId,LoginDTO);
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(HeadDetailSql, LoginDTO);
                }

                else
                {
                    string DeletePivotSql = "DELETE FROM TMMCHARGESPIVOT WHERE  DOCUMENTID='" + DocumentId.ToString() + "'";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DeletePivotSql, LoginDTO, eventLog);


                    // Oracle cancel keeps the head with STATUS=2, stamps MODIFIEDON and
                    // MODIFIEDBYID, and clears VOUCHERID. It then deletes the detail-level
                    // children and TMMDETAIL. Only the pivot delete carries the event log.
                    String Sql2 = "UPDATE TMMHEAD SET STATUS=2,MODIFIEDON=sysdate,MODIFIEDBYID=" + LoginDTO.UserId.ToString() + ",VOUCHERID=-1 WHERE DOCUMENTID=" + DocumentId.ToString();
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Sql2, LoginDTO);

                    string DetCharge = "DELETE FROM TMMPARAMETER WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DetCharge, LoginDTO);

                    string DetProcess = "DELETE FROM TMMDETAILPROCESS WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DetProcess, LoginDTO);

                    string Dcharge = "DELETE FROM TMMCHARGES WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Dcharge, LoginDTO);

                    string Dmmaddon = "DELETE FROM TMMADDON WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Dmmaddon, LoginDTO);

                    string DMMScheduleSql = "DELETE FROM TMMSCHEDULE WHERE DOCUMENTDETAILID IN(SELECT DISTINCT DOCUMENTDETAILID FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "') ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(DMMScheduleSql, LoginDTO);

                    string MMScheduleSql = "DELETE FROM TMMSCHEDULE WHERE DOCUMENTID='" + DocumentId.ToString() + "' ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(MMScheduleSql, LoginDTO);

                    string Mmcharge = "DELETE FROM TMMCHARGES WHERE DOCUMENTID='" + DocumentId.ToString() + "' ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Mmcharge, LoginDTO);

                    string mmaddon = "DELETE FROM TMMADDON WHERE DOCUMENTID='" + DocumentId.ToString() + "' ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(mmaddon, LoginDTO);

                    string WarrantySql = "DELETE FROM TWARRANTY WHERE DOCUMENTID='" + DocumentId.ToString() + "' ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(WarrantySql, LoginDTO);

                    string MMDeatilSql = "DELETE FROM TMMDETAIL WHERE DOCUMENTID='" + DocumentId.ToString() + "' ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(MMDeatilSql, LoginDTO);
                }
}
                
                //To Delete In Voucher
                if (mmHeadDTO.VoucherId != -1)
                {
                    IVoucherBLL VoucherBLL = new VoucherBLL();
                    bool voucherReturn = VoucherBLL.DeleteVoucher(mmHeadDTO.VoucherId, LoginDTO, GenericLazyLoadingFrameDAL);
                }

                // Delete Work Flow Status
                GenericLazyLoadingFrameDAL.RemoveWorkFlow(DocumentId, typeof(TalraVia.Poco.MMHead), LoginDTO);

                // For MSSQL, each combined indent collected at the start is reposted through
                // Indentdetailpost. Only the indent id changes between calls, and an empty list
                // issues no call.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.MSSQL)
                {
                    for (int i = 0; i < IndentDTO.Count; i++)
                    {
                        Sql = @" EXEC Indentdetailpost 
-1, 
 -1, 
 :combineindentid, 
 -1, 
 -1, 
 1, 
 0, 
 0, 
 1, 
-2100000000,
 2100000000
";
                        Sql = Sql.Replace( ":combineindentid", IndentDTO[i].CombineIndentId.ToString() );
                        GenericLazyLoadingFrameDAL.ExceuteQuery( Sql, LoginDTO );
                    }
                }


                // Batch Fix Insert To Ledger
                if( LoginDTO.DatabaseType==(int)Evrenia.FrameworkDAL.DataBaseType.MSSQL )
                {
                    // The bin-ledger procedure is given the head's OUId, the document header type
                    // and MMHeadId, with leading argument 2. It runs for MSSQL only.
                    GenericLazyLoadingFrameDAL.ExceuteQuery( "exec PROC_INSERT_DELETE_INTO_BINLEDGER  2," + mmHeadDTO.OUId.ToString() + ",-1899997952," + mmHeadDTO.MMHeadId.ToString() + ",-1,-1", LoginDTO );
                }
                // This is the only commit. Nothing in the method is made permanent before this
                // line succeeds.
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The session is null only when failure happened before it was created, for
                // example in the MSSQL pre-check. The exception is then rethrown to the caller.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw ex;
            }
            finally
            {
                // Clears the local references on success and failure alike. Nothing is closed
                // here.
                GenericBusinessBLL = null;
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
                AuthorizationFrameBLL = null;
                BIZTransactionTypeBLL = null;
                StockLedgerBLL = null;
                PackDetailDAL = null;
                FillEventLog = null;

                MMHeadDAL = null;
                IndentDTO = null;
            }
        }
    }
}

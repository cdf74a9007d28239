/*
 * Supports MRP runs by clearing earlier run results, building master schedule detail and MRP run
 * DTOs, and saving or deleting runs with auto-numbered ids. DeleteMDSRelatedTableIfSetttingFound
 * decides from counts of master schedule rows and runs whether the latest run of an MRP must be
 * undone, and may first call ClearingOldSchedule for the whole OU. Each method that writes opens
 * its own GenericNhibernateLazyLoadingFrameDAL, commits once at the end, and on failure rolls back
 * and rethrows. SaveMRPRun alone can join a caller's DAL instead, leaving the commit to that
 * caller. The remark texts written by FormMasterScheduleDetailDTO are what the cleanup's LIKE
 * filters later look for.
 */
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;

namespace Evrenia.MMBLL.MRPRun
{
	public partial class MRPRunBLL : IMRPRunBLL
	{
		#region Private Methods
        
        /// <summary>
        /// Undoes the latest run of an MRP when the rules below call for it. It first looks at the
        /// MRP's OverWriteType, then sets Bool from count queries, and when Bool is true deletes
        /// that run with its details, actions and pegging, and resets the master schedule rows
        /// linked to it. With TypeOfRun 0 it can instead throw MethodNotAllowedException.
        /// Everything after the optional ClearingOldSchedule call goes through one DAL instance and
        /// one commit.
        /// </summary>
        private void DeleteMDSRelatedTableIfSetttingFound(int MRPId, int TypeOfRun, FrameworkDAL.DTO.Login.LoginDTO LoginDTO) {
            CommonFunctionFrameDAL CommonFDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL IGenLoadFrameDAL = null;
            try {
                IGenLoadFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                var _MRP = IGenLoadFrameDAL.Get<TalraVia.Poco.MRP>(MRPId, LoginDTO);
                var _OverWriteType = _MRP.OverWriteType;
                // Only OverWriteType 2 does anything here; 0, 1 and any other value go straight on
                // to the count checks below.
                switch (_OverWriteType) {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        //Retain MDS 
                        //Remove  THE PEGGING OF LAstMDS 
                        //Remove  THE MRPRUN OF LAstMDS 
                        //Remove  THE MRPACTION OF LAstMDS 
                        //Remove  THE MRPRUNDETAILS OF LAstMDS  
                        if (TypeOfRun == 1) {                       // Retain the MPS Entries While Running MPS Again ..
                            // MRPId is passed as 0 rather than this MRP, so ClearingOldSchedule
                            // clears the runs of every MRP in the login OU. It uses and commits
                            // its own DAL instance, so its changes are committed before any
                            // statement below runs.
                            ClearingOldSchedule(MRPId: 0, LoginDTO: LoginDTO);
                        } 
                        break;
                }
                // Names and values pair up by position. The "ouid" value is read only by the
                // TypeOfRun 0 count, while "typeofrun" is read only by the cleanup statements
                // under Bool.
                string[] ParamNames = new string[3] { "mrpid", "typeofrun", "ouid" };
                object[] ParamValues = new object[3] { MRPId, TypeOfRun, LoginDTO.WorkOUId };
                // Decides whether the cleanup block runs; it stays false unless one of the
                // branches below sets it.
                bool Bool = false;
                string StrSQL = "";
                if (TypeOfRun == 0) {
                    // Check If User Is Running MPS..
                    // There should not be any Entry in TSchedulePlan For This MRP 
                    // Raw Material..
                    StrSQL = " select COUNT(*) from MMASTERSCHEDULEDETAIL a,Mitemou b  where MASTERSCHEDULEDETAILID<>-1 " +
                             "and MRPRUNID=-1 and a.ItemId=b.itemid and b.MRPPLANMETHOD=0 and b.ouid=:ouid";
                    StrSQL = CommonFDAL.ChangedByNamedParam(StrSQL, ParamNames, ParamValues);
                    // Counts master schedule rows of this OU, excluding id -1, that are not yet
                    // tied to any run (MRPRUNID -1) and whose item has MRPPLANMETHOD 0 in Mitemou.
                    int intCount = IGenLoadFrameDAL.TotalCountSql(StrSQL,LoginDTO);
                    if (intCount == 0) {
                        // MPS Has not Been Run As of Now For Raw Materials..
                        Bool = true; // Enabling Bit For MPS .But.We do Not Know Whether MRP is Run For this MRPId
                        // The inner query takes the latest createdon among this MRP's Type 0 runs,
                        // then the highest MRPRUNID at that moment. It falls back to -1900000000
                        // when there is none, so every Type 1 run counts. The outer query counts
                        // this MRP's Type 1 runs with a higher id. Example: latest Type 0 run 50
                        // and Type 1 runs 48 and 53 gives a count of 1.
                        StrSQL = "SElect COUNT(*) from TMRPRUN a, \r\n                           (SELECT isnull(Max(MRPRUNID),-1900000000) MRPRUNID\r\n                                                           FROM   TMRPRUN,\r\n                                                                  (SELECT Max(createdon) createdon\r\n                                                                   FROM   TMRPRUN\r\n                                                                   WHERE  1 = 1\r\n                                                                          AND MRPID =:mrpid\r\n                                                                          AND Type = 0)sub\r\n                                                           WHERE  sub.createdon = TMRPRUN.createdon)sub \r\n                                                            where a.Type=1 and a.MRPRUNID<>-1 \r\n                                                            and  a.MRPID=:mrpid\r\n                                                            and a.MRPRUNID>sub.MRPRUNID\r\n";
                        StrSQL = CommonFDAL.ChangedByNamedParam(StrSQL, ParamNames, ParamValues);
                        int intMRPCount = IGenLoadFrameDAL.TotalCountSql(StrSQL,LoginDTO);
                        // The throw is caught by this method's own catch, so the transaction is
                        // rolled back before the message reaches the caller.
                        if (intMRPCount > 0) {
                            // MRP is Run for this MRPID ... Ergo User is trying to Run MPS Again 
                            throw new MethodNotAllowedException("You can not run MPS again since MRP is already there for the same ..Please create new masterschedule detail and perform this..");
                        }
                    } else {
                        // Unlinked rows exist, so nothing is cleaned and the method only commits.
                        Bool = false;
                    }
                } else {
                    // Same query as the TypeOfRun 0 branch: for any other TypeOfRun, cleanup
                    // happens only when a Type 1 run newer than the latest Type 0 run exists.
                    StrSQL = "SElect COUNT(*) from TMRPRUN a, \r\n                           (SELECT isnull(Max(MRPRUNID),-1900000000) MRPRUNID\r\n                                                           FROM   TMRPRUN,\r\n                                                                  (SELECT Max(createdon) createdon\r\n                                                                   FROM   TMRPRUN\r\n                                                                   WHERE  1 = 1\r\n                                                                          AND MRPID =:mrpid\r\n                                                                          AND Type = 0)sub\r\n                                                           WHERE  sub.createdon = TMRPRUN.createdon)sub \r\n                                                            where a.Type=1 and a.MRPRUNID<>-1 \r\n                                                            and  a.MRPID=:mrpid\r\n                                                            and a.MRPRUNID>sub.MRPRUNID\r\n";
                    StrSQL = CommonFDAL.ChangedByNamedParam(StrSQL, ParamNames, ParamValues);
                    int intMRPCount = IGenLoadFrameDAL.TotalCountSql(StrSQL,LoginDTO);
                    if (intMRPCount == 0) {
                        // MRP is not Run for this MRPID ... Ergo User Is not running This MRP Again 
                        Bool = false;
                    } else {
                        Bool = true;
                    }
                }
                // Every statement here finds its target again through the same subquery: the
                // highest MRPRUNID among this MRP's runs of type :typeofrun that share the latest
                // createdon. The order follows the link chain from pegging to action to run detail
                // to run. Deleting a table higher in that chain earlier would leave the rows below
                // it unreachable, and deleting TMRPRUN before the end would make later statements
                // target the previous run.
                if (Bool) {
                    // Pegging rows of the run's actions get PREVIOUSPEGGINGID -1 before they are
                    // deleted, so their links to previous pegging are cleared first.
                    string StrPeggingUpdate = "UPDATE  TPEGGING SET PREVIOUSPEGGINGID=-1 WHERE MRPACTIONID IN (\r\nSELECT MRPACTIONID\r\nFROM   TMRPACTION\r\nWHERE  MRPACTIONID <> -1\r\n       AND MRPRUNDETAILID IN(SELECT MRPRUNDETAILID\r\n                             FROM   Tmrprundetails\r\n                             WHERE  mrprunid IN(SELECT Max(MRPRUNID) MRPRUNID\r\n                                                FROM   TMRPRUN,\r\n                                                       (SELECT Max(createdon) createdon\r\n                                                        FROM   TMRPRUN\r\n                                                        WHERE  1 = 1\r\n                                                               AND MRPID = :mrpid\r\n                                                               AND Type = :typeofrun)sub\r\n                                                WHERE  sub.createdon = TMRPRUN.createdon))) \r\n";
                    StrPeggingUpdate = CommonFDAL.ChangedByNamedParam(StrPeggingUpdate, ParamNames, ParamValues);
                    IGenLoadFrameDAL.ExceuteQuery(StrPeggingUpdate,LoginDTO);
                    // This must come before the TMRPACTION delete, since these pegging rows are
                    // found through their actions.
                    string StrPeggingDelete = "DELETE FROM TPEGGING WHERE MRPACTIONID IN (\r\nSELECT MRPACTIONID\r\nFROM   TMRPACTION\r\nWHERE  MRPACTIONID <> -1\r\n       AND MRPRUNDETAILID IN(SELECT MRPRUNDETAILID\r\n                             FROM   Tmrprundetails\r\n                             WHERE  mrprunid IN(SELECT Max(MRPRUNID) MRPRUNID\r\n                                                FROM   TMRPRUN,\r\n                                                       (SELECT Max(createdon) createdon\r\n                                                        FROM   TMRPRUN\r\n                                                        WHERE  1 = 1\r\n                                                               AND MRPID = :mrpid\r\n                                                               AND Type = :typeofrun)sub\r\n                                                WHERE  sub.createdon = TMRPRUN.createdon))) \r\n";
                    StrPeggingDelete = CommonFDAL.ChangedByNamedParam(StrPeggingDelete, ParamNames, ParamValues);
                    IGenLoadFrameDAL.ExceuteQuery(StrPeggingDelete,LoginDTO);
                    // Only a TypeOfRun 0 cleanup deletes master schedule rows; any other type only
                    // resets them further down.
                    if (TypeOfRun == 0) {
                        // Masterschedule Detail Entries Are deleted In mds is Run  Only
                        string StrDeleteMDS = " DELETE from MMASTERSCHEDULEDETAIL where MASTERSCHEDULEDETAILID<>-1 and MASTERSCHEDULEDETAILID " +
                                              " in( \r\nSELECT MASTERSCHEDULEDETAILID from MMASTERSCHEDULEDETAIL where MRPRUNID IN ( \r\n " +
                                              "(SELECT Max(MRPRUNID) MRPRUNID\r\n                                                FROM   TMRPRUN,\r\n                                                       (SELECT Max(createdon) createdon\r\n                                                        FROM   TMRPRUN\r\n                                                        WHERE  1 = 1\r\n                                                               AND MRPID = :mrpid\r\n                                                               AND Type = :typeofrun)sub\r\n                                                WHERE  sub.createdon = TMRPRUN.createdon) UNION ALL SELECT -1 )  \r\n " +
                                              " and ((REMARKS like '%Raw Material For Item%' ) " +
                                              " or (REMARKS like '%Nesting Plan For Item%' )" +
                                              " or (REMARKS like '%BOM Explosion For Item%' )) )";
                        // The IN list is the run's id plus -1 through UNION ALL SELECT -1, so
                        // generated rows not yet linked to any run are removed too. Only rows
                        // whose remarks contain one of the three texts written by
                        // FormMasterScheduleDetailDTO are deleted; other rows of the run are kept.
                        StrDeleteMDS = CommonFDAL.ChangedByNamedParam(StrDeleteMDS, ParamNames, ParamValues);
                        IGenLoadFrameDAL.ExceuteQuery(StrDeleteMDS,LoginDTO);
                    }
                    // Rows still linked to the run get their balance back to the total and are
                    // unlinked. This runs after the delete above, so only the rows that were kept
                    // are reset. It also has to run before TMRPRUN is deleted, because the
                    // subquery reads TMRPRUN.
                    string StrUpdateMDS = "update  MMASTERSCHEDULEDETAIL set BALANCEQUANTITY=TOTALQUANTITY,MRPRUNID=-1 \r\n" +
                                          "from \r\n " +
                                          "(SELECT Max(MRPRUNID) MRPRUNID\r\n                                                FROM   TMRPRUN,\r\n                                                       (SELECT Max(createdon) createdon\r\n                                                        FROM   TMRPRUN\r\n                                                        WHERE  1 = 1\r\n                                                               AND MRPID = :mrpid\r\n                                                               AND Type = :typeofrun)sub\r\n                                                WHERE  sub.createdon = TMRPRUN.createdon) sub \r\n" +
                                          "  where MMASTERSCHEDULEDETAIL.MRPRUNID=sub.MRPRUNID\r\n";
                    StrUpdateMDS = CommonFDAL.ChangedByNamedParam(StrUpdateMDS, ParamNames, ParamValues);
                    IGenLoadFrameDAL.ExceuteQuery(StrUpdateMDS,LoginDTO);
                    // Actions are found through Tmrprundetails, so they are deleted before the run
                    // details and after the pegging that points at them.
                    string StrDeleteActionOld = "DELETE\r\nFROM   TMRPACTION\r\nWHERE  MRPACTIONID <> -1\r\n       AND MRPRUNDETAILID IN(SELECT MRPRUNDETAILID\r\n                             FROM   Tmrprundetails\r\n                             WHERE  mrprunid IN(SELECT Max(MRPRUNID) MRPRUNID\r\n                                                FROM   TMRPRUN,\r\n                                                       (SELECT Max(createdon) createdon\r\n                                                        FROM   TMRPRUN\r\n                                                        WHERE  1 = 1\r\n                                                               AND MRPID = :mrpid\r\n                                                               AND Type = :typeofrun)sub\r\n                                                WHERE  sub.createdon = TMRPRUN.createdon)) \r\n";
                    StrDeleteActionOld = CommonFDAL.ChangedByNamedParam(StrDeleteActionOld, ParamNames, ParamValues);
                    IGenLoadFrameDAL.ExceuteQuery(StrDeleteActionOld,LoginDTO);
                    // Run details are found through their MRPRUNID, which still resolves because
                    // the TMRPRUN row is deleted only in the next step.
                    string StrDeleteRunDetailsOld = "DELETE\r\nFROM   TMRPRUNDETAILS\r\nWHERE  MRPRUNDETAILID <> -1\r\n       AND MRPRUNDETAILID IN(SELECT MRPRUNDETAILID\r\n                             FROM   Tmrprundetails\r\n                             WHERE  mrprunid IN(SELECT Max(MRPRUNID) MRPRUNID\r\n                                                FROM   TMRPRUN,\r\n                                                       (SELECT Max(createdon) createdon\r\n                                                        FROM   TMRPRUN\r\n                                                        WHERE  1 = 1\r\n                                                               AND MRPID = :mrpid\r\n                                                               AND Type = :typeofrun)sub\r\n                                                WHERE  sub.createdon = TMRPRUN.createdon)) \r\n";
                    StrDeleteRunDetailsOld = CommonFDAL.ChangedByNamedParam(StrDeleteRunDetailsOld, ParamNames, ParamValues);
                    IGenLoadFrameDAL.ExceuteQuery(StrDeleteRunDetailsOld,LoginDTO);
                    // The run row itself goes last, once nothing else needs the subquery to
                    // resolve to it.
                    string StrDeleteRunOld = "DELETE\r\nFROM TMRPRUN  \r\nWHERE  MRPRUNID <> -1\r\n" +
                                             " and MRPRUNID IN(SELECT Max(MRPRUNID) MRPRUNID\r\n                                                FROM   TMRPRUN,\r\n                                                       (SELECT Max(createdon) createdon\r\n                                                        FROM   TMRPRUN\r\n                                                        WHERE  1 = 1\r\n                                                               AND MRPID = :mrpid\r\n                                                               AND Type = :typeofrun)sub\r\n                                                WHERE  sub.createdon = TMRPRUN.createdon) \r\n";
                    StrDeleteRunOld = CommonFDAL.ChangedByNamedParam(StrDeleteRunOld, ParamNames, ParamValues);
                    IGenLoadFrameDAL.ExceuteQuery(StrDeleteRunOld,LoginDTO);
                }
                // One commit covers whichever statements ran, including the case where only the
                // counts were executed.
                IGenLoadFrameDAL.Commit();
            } catch (Exception ex) {
                // IGenLoadFrameDAL is still null if its constructor failed, and then there is
                // nothing to roll back.
                if (IGenLoadFrameDAL != null) {
                    IGenLoadFrameDAL.Rollback();
                }
                throw ex;
            } finally {
                CommonFDAL = null;
                IGenLoadFrameDAL = null;
                IGenLoadFrameDAL = null;
            }
        }

        /// <summary>
        /// Clears the old schedule of an MRP (MRPId 0: every MRP of the login OU): the pegging,
        /// actions, run details and runs go, while the master schedule entries are kept and
        /// unlinked from those runs (balance back to total). Commits once, rolls back on failure.
        /// </summary>
        private void ClearingOldSchedule(int MRPId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO) {
            CommonFunctionFrameDAL CommonFDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL IGenLoadFrameDAL = null;
            try {
                IGenLoadFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Unlike the method above, there is no "typeofrun" here, so runs of every type are
                // cleared.
                string[] ParamNames = new string[2] { "mrpid", "ouid" };
                object[] ParamValues = new object[2] { MRPId, LoginDTO.WorkOUId };
                // Selects the runs (excluding id -1) of MRPs that belong to the login OU. When
                // :mrpid is 0 the MRPID test is dropped: MRPId 0 clears every MRP of the OU, while
                // MRPId 7 clears only MRP 7, and only if it belongs to that OU.
                string Runs = "SELECT MRPRUNID FROM TMRPRUN WHERE MRPRUNID <> -1 AND MRPID IN (SELECT MRPID FROM MMRP WHERE OUID = :ouid AND (:mrpid = 0 OR MRPID = :mrpid))";
                // Actions are reached through their run details, so this text is valid only while
                // both TMRPRUNDETAILS and TMRPRUN still hold the rows.
                string Actions = "SELECT MRPACTIONID FROM TMRPACTION WHERE MRPACTIONID <> -1 AND MRPRUNDETAILID IN (SELECT MRPRUNDETAILID FROM TMRPRUNDETAILS WHERE MRPRUNID IN (" + Runs + "))";
                // Runs and Actions are inlined into every statement and evaluated again each time.
                // Pegging is handled before actions, and the master schedule reset comes before
                // details and runs. TMRPRUN is deleted last, because every earlier statement finds
                // its rows through it.
                string[] Statements = new string[] {
                    "UPDATE TPEGGING SET PREVIOUSPEGGINGID = -1 WHERE MRPACTIONID IN (" + Actions + ")",
                    "DELETE FROM TPEGGING WHERE MRPACTIONID IN (" + Actions + ")",
                    "UPDATE MMASTERSCHEDULEDETAIL SET BALANCEQUANTITY = TOTALQUANTITY, MRPRUNID = -1 WHERE MRPRUNID IN (" + Runs + ")",
                    "DELETE FROM TMRPACTION WHERE MRPACTIONID IN (" + Actions + ")",
                    "DELETE FROM TMRPRUNDETAILS WHERE MRPRUNDETAILID <> -1 AND MRPRUNID IN (" + Runs + ")",
                    "DELETE FROM TMRPRUN WHERE MRPRUNID IN (SELECT MRPRUNID FROM (" + Runs + ") r)"
                };
                // Statements run in array order, each with its parameters substituted separately
                // through ChangedByNamedParam.
                foreach (string Statement in Statements) {
                    IGenLoadFrameDAL.ExceuteQuery(CommonFDAL.ChangedByNamedParam(Statement, ParamNames, ParamValues), LoginDTO);
                }
                // The whole clear commits as one unit; a failure in any statement rolls back all
                // of them.
                IGenLoadFrameDAL.Commit();
            } catch (Exception) {
                if (IGenLoadFrameDAL != null) {
                    IGenLoadFrameDAL.Rollback();
                }
                throw;
            } finally {
                CommonFDAL = null;
                IGenLoadFrameDAL = null;
            }
        }

		/// <summary>
		/// Builds one run detail DTO from the given values, appends it to MRPRunDetailDTOs and
		/// returns that same list, so the caller's list is changed in place. DemandType, Level and
		/// LowLevelCode go through Convert.ToByte, which throws OverflowException outside 0 to 255.
		/// The serial number is left unset.
		/// </summary>
		private List<TalraVia.DTO.MRPRun.MRPRunDetailDTO> AddAttributeToMRPRUNDetail(List<TalraVia.DTO.MRPRun.MRPRunDetailDTO> MRPRunDetailDTOs, int DemandType, int PlanItemId, int SkuId, int Level, int LowLevelCode, DateTime RequiredPeriod,
							double TotalGrossRequirement, double IndependentPlanDemand,
							double IndependentCustomerOrder, double DependentPlanDemand,
							double DependentCustomerOrder, double Allocation,
							double ScheduledReceipts, double ProjectedSOH,
							double NetRequirement, double PlannedOrderReceipts,
							double PlannedOrderReleases, double SOH, double WIP, short LeadTime) {
			try {
				TalraVia.DTO.MRPRun.MRPRunDetailDTO oMRPRunDetailDTO = new TalraVia.DTO.MRPRun.MRPRunDetailDTO();
				oMRPRunDetailDTO.MRPRunDetailDemandType =	Convert.ToByte(DemandType);	//Independent Demand - 0 Dependent Demand - 1 
				oMRPRunDetailDTO.PlanItemId = PlanItemId;
				oMRPRunDetailDTO.PlanSKUId = SkuId;
				oMRPRunDetailDTO.MRPRunDetailLevel = Convert.ToByte(Level);
				oMRPRunDetailDTO.MRPRunDetailLowLevelCode = Convert.ToByte(LowLevelCode);
				oMRPRunDetailDTO.MRPRunDetailRequiredPeriod = RequiredPeriod;
				oMRPRunDetailDTO.MRPRunDetailTotalGrossRequirement = TotalGrossRequirement;
				oMRPRunDetailDTO.MRPRunDetailIndependentPlanDemand = IndependentPlanDemand;
				oMRPRunDetailDTO.MRPRunDetailIndependentCustomerOrder = IndependentCustomerOrder;
				oMRPRunDetailDTO.MRPRunDetailDependentPlanDemand = DependentPlanDemand;
				oMRPRunDetailDTO.MRPRunDetailDependentCustomerOrder = DependentCustomerOrder;
				oMRPRunDetailDTO.MRPRunDetailAllocation = Allocation;
				oMRPRunDetailDTO.MRPRunDetailScheduledReceipts = ScheduledReceipts;
				oMRPRunDetailDTO.MRPRunDetailProjectedSOH = ProjectedSOH;
				oMRPRunDetailDTO.MRPRunDetailNetRequirement = NetRequirement;
				oMRPRunDetailDTO.MRPRunDetailPlannedOrderReceipts = PlannedOrderReceipts;
				oMRPRunDetailDTO.MRPRunDetailPlannedOrderReleases = PlannedOrderReleases;
				oMRPRunDetailDTO.MRPRunDetailSOH = SOH;
				oMRPRunDetailDTO.MRPRunDetailWIP = WIP;
				// LeadTime is already a short, so this conversion leaves the value unchanged.
				oMRPRunDetailDTO.MRPRunDetailLeadTime = Convert.ToInt16(LeadTime);
				MRPRunDetailDTOs.Add(oMRPRunDetailDTO);
				return MRPRunDetailDTOs;
			} catch (Exception ex) {
				throw ex;
			}
		}
        

		/// <summary>
		/// Saves master schedule detail DTOs as new rows with ids from the "MASTERSCHEDULEDETAIL"
		/// number series in one transaction. It returns true on success and rethrows after a
		/// rollback on failure. A null list throws before any DAL exists, so no rollback takes
		/// place.
		/// </summary>
		private bool MasterScheduelDetailSave(List<TalraVia.DTO.MasterSchedule.MasterScheduleDetailDTO> MasterScheduleDetailDTOs, FrameworkDAL.DTO.Login.LoginDTO LoginDTO) {
			CommonFunctionFrameDAL CommonFDAL =  new CommonFunctionFrameDAL();
			IGenericLazyLoadingFrameDAL IGenLoadFrameDAL = null;
			try {
				// An empty list returns true without opening a DAL or reserving numbers.
				if (MasterScheduleDetailDTOs.Count > 0) {
					IGenLoadFrameDAL = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
					// Reserves as many numbers as there are DTOs, whether or not each one ends up
					// being saved.
					FrameworkDAL.DTO.AutoNumber.AutoNumberDTO oAutoNumberDTO = IGenLoadFrameDAL.GetNumber(MasterScheduleDetailDTOs.Count, "MASTERSCHEDULEDETAIL", LoginDTO);
					List<TalraVia.Poco.MasterScheduleDetail> MasterScheduleDetails = new List<TalraVia.Poco.MasterScheduleDetail>();
					for (int SlNo = 0; SlNo < MasterScheduleDetailDTOs.Count; SlNo++)
					{
						TalraVia.Poco.MasterScheduleDetail oMasterScheduleDetail = new TalraVia.Poco.MasterScheduleDetail();
						// The converted POCO replaces the instance created on the line above.
						oMasterScheduleDetail = CommonFDAL.GenericConversionDToToPoco<TalraVia.Poco.MasterScheduleDetail>(MasterScheduleDetailDTOs[SlNo]);
						MasterScheduleDetails.Add(oMasterScheduleDetail);
					}
					for (int i = 0; i < MasterScheduleDetails.Count; i++) {
						// Only rows with Id 0 are saved, and each takes the number at its own
						// position. Example: StartNumber 500 with three rows where the second has
						// Id 42 gives 500 and 502; the second row is not saved and 501 is not
						// used.
						if (MasterScheduleDetails[i].Id == 0) {
							MasterScheduleDetails[i].Id = oAutoNumberDTO.StartNumber + i;
							IGenLoadFrameDAL.SaveWithoutEvent(MasterScheduleDetails[i],LoginDTO);
						}
					}
					// A single commit for all saved rows.
					IGenLoadFrameDAL.Commit();
				}
				return true;
			} catch (Exception ex) {
				if (IGenLoadFrameDAL != null) {
					IGenLoadFrameDAL.Rollback();
				}
				throw ex;
			} finally {
				CommonFDAL = null;
                IGenLoadFrameDAL = null;
            }
        }

		/// <summary>
		/// Builds a master schedule detail DTO for one item and date, with a BOM item as its
		/// source. The remark text comes from BomType, and IsBalanceQunatityPosted decides whether
		/// the balance starts at the quantity or at 0. No database work is done.
		/// </summary>
		private TalraVia.DTO.MasterSchedule.MasterScheduleDetailDTO FormMasterScheduleDetailDTO(int MasterScheduleId, int ItemId, DateTime Dt, string BOMItemName,
			int BOMItemId, int SlNo, double Quantity, int SkuId, int BomType, bool IsBalanceQunatityPosted = true) {
			try {
				TalraVia.DTO.MasterSchedule.MasterScheduleDetailDTO oMasterScheduleDetailDTO = new TalraVia.DTO.MasterSchedule.MasterScheduleDetailDTO();
				oMasterScheduleDetailDTO.MasterScheduleId = MasterScheduleId;
				oMasterScheduleDetailDTO.MasterScheduleDetailSlNo = SlNo;
				oMasterScheduleDetailDTO.ItemId = ItemId;
				oMasterScheduleDetailDTO.SKUId = SkuId;
				// Marks the row as coming from a bill of material, with the item object type and
				// BOMItemId as the source object.
				oMasterScheduleDetailDTO.MasterScheduleDetailSourceType = (byte)Common.MasterScheduleSourceTypes.BillOfMaterial; //Source Type ..
				oMasterScheduleDetailDTO.SourceObjectTypeId = EntityConstant.ObjectItem; //Object Type Id
				oMasterScheduleDetailDTO.MasterScheduleDetailSourceObjectId = BOMItemId; //Bill Of Material Id.
				oMasterScheduleDetailDTO.MasterScheduleDetailDateFrom = Dt;
				// The detail covers a single day: Dt is both its start and its end.
				oMasterScheduleDetailDTO.MasterScheduleDetailDateTo = Dt;
				oMasterScheduleDetailDTO.MasterScheduleDetailTotalQuantity = (double)Quantity;
				// When the balance is posted it equals the total, for example 12 and 12; otherwise
				// the total is 12 and the balance is 0.
				if (IsBalanceQunatityPosted) {
					oMasterScheduleDetailDTO.MasterScheduleDetailBalanceQuantity = (double)Quantity;
				} else {
					oMasterScheduleDetailDTO.MasterScheduleDetailBalanceQuantity = 0; //At This stage At Global It Will Be zero -at The end when it comes out of Item method itll be Zero 
				}
				// BomType 2 is handled together with ProductionOrder as a BOM explosion. The
				// cleanup LIKE filters look for "BOM Explosion For Item", which this text matches.
				if (BomType == (int)Common.BomTypes.ProductionOrder || BomType == 2) {
					oMasterScheduleDetailDTO.MasterScheduleDetailRemarks = ("BOM Explosion For Item :" + BOMItemName);
				}
				// "Raw Material For Item" is one of the LIKE patterns the TypeOfRun 0 cleanup uses
				// to delete generated rows.
				if (BomType == (int)Common.BomTypes.RawMaterial) {
					oMasterScheduleDetailDTO.MasterScheduleDetailRemarks = ("Raw Material For Item :" + BOMItemName);
				}
				// "Nesting Plan For Item" is matched the same way. A BomType that matches none of
				// these conditions leaves the remarks unset, and the cleanup's LIKE filters will
				// not delete such a row.
				if (BomType == (int)Common.BomTypes.NestingPlan) {
					oMasterScheduleDetailDTO.MasterScheduleDetailRemarks = ("Nesting Plan For Item :" + BOMItemName);
				}
				return oMasterScheduleDetailDTO;
			} catch (Exception ex) {
				throw ex;
			}
		}
		/// <summary>
		/// Builds an MRP run DTO for MRPId, stamped with the current time and type ProductionOrder,
		/// with one detail per DataTable row. No database work is done.
		/// </summary>
		private TalraVia.DTO.MRPRun.MRPRunDTO MakeMRPRunDTO(int MRPId, DataTable DT, int MRPRunId = 0, int Slno = 0) {
			try {
				TalraVia.DTO.MRPRun.MRPRunDTO oMRPRunDTO = new TalraVia.DTO.MRPRun.MRPRunDTO();
				// With MRPRunId 0 the run id is left unset, so SaveMRPRun treats the run as new
				// and numbers it. Otherwise the given id is kept and SaveMRPRun saves only the
				// details.
				if (MRPRunId == 0) {
					oMRPRunDTO.MRPId = MRPId;
					oMRPRunDTO.MRPRunMRPDate = Convert.ToDateTime(System.DateTime.Now);
					oMRPRunDTO.MRPRunType = (byte)(Common.Types.ProductionOrder ); 
				} else {
					oMRPRunDTO.MRPRunId = MRPRunId;
					oMRPRunDTO.MRPId =MRPId;
					oMRPRunDTO.MRPRunMRPDate = Convert.ToDateTime(System.DateTime.Now);
					oMRPRunDTO.MRPRunType = (byte)(Common.Types.ProductionOrder ); 
				}
				TalraVia.DTO.MRPRun.MRPRunDetailDTO oMRPRunDetailDTO = new TalraVia.DTO.MRPRun.MRPRunDetailDTO();
				
				// Each row must have the columns DemandType, ItemId, LowLevelCode, Date, GrossQty,
				// AllotedQty, ScheduleReqQty, PABQty, NetQty, PORQty, POReleaseQty, SOH and
				// LeadTime. A DBNull in any of them makes its Convert call throw
				// InvalidCastException.
				for (int i = 0; i < DT.Rows.Count; i++) {
					oMRPRunDetailDTO = new TalraVia.DTO.MRPRun.MRPRunDetailDTO();
					oMRPRunDetailDTO.MRPRunDetailDemandType = Convert.ToByte(DT.Rows[i]["DemandType"]);
					oMRPRunDetailDTO.PlanItemId = Convert.ToInt32(DT.Rows[i]["ItemId"]);
					// The SKU is fixed to -1 and the level to Level2. Independent and dependent
					// demand, and WIP, are set to 0 rather than read from the row.
					oMRPRunDetailDTO.PlanSKUId = -1;
					oMRPRunDetailDTO.MRPRunDetailLevel = (byte)(Common.MRPTypes.Level2);
					oMRPRunDetailDTO.MRPRunDetailLowLevelCode = Convert.ToByte(DT.Rows[i]["LowLevelCode"]);
					oMRPRunDetailDTO.MRPRunDetailRequiredPeriod = Convert.ToDateTime(DT.Rows[i]["Date"]);
					oMRPRunDetailDTO.MRPRunDetailTotalGrossRequirement = Convert.ToDouble(DT.Rows[i]["GrossQty"]);
					oMRPRunDetailDTO.MRPRunDetailIndependentPlanDemand = 0;
					oMRPRunDetailDTO.MRPRunDetailIndependentCustomerOrder = 0;
					oMRPRunDetailDTO.MRPRunDetailDependentPlanDemand = 0;
					oMRPRunDetailDTO.MRPRunDetailDependentCustomerOrder = 0;
					oMRPRunDetailDTO.MRPRunDetailAllocation = Convert.ToDouble(DT.Rows[i]["AllotedQty"]);
					oMRPRunDetailDTO.MRPRunDetailScheduledReceipts = Convert.ToDouble(DT.Rows[i]["ScheduleReqQty"]);
					oMRPRunDetailDTO.MRPRunDetailProjectedSOH = Convert.ToDouble(DT.Rows[i]["PABQty"]);
					oMRPRunDetailDTO.MRPRunDetailNetRequirement = Convert.ToDouble(DT.Rows[i]["NetQty"]);
					oMRPRunDetailDTO.MRPRunDetailPlannedOrderReceipts = Convert.ToDouble(DT.Rows[i]["PORQty"]);
					oMRPRunDetailDTO.MRPRunDetailPlannedOrderReleases = Convert.ToDouble(DT.Rows[i]["POReleaseQty"]);
					oMRPRunDetailDTO.MRPRunDetailSOH = Convert.ToDouble(DT.Rows[i]["SOH"]);
					oMRPRunDetailDTO.MRPRunDetailWIP = 0;
					oMRPRunDetailDTO.MRPRunDetailLeadTime = Convert.ToInt16(DT.Rows[i]["LeadTime"]);
					// Numbering continues after the Slno passed in: Slno 5 with three rows gives
					// serial numbers 6, 7 and 8.
					Slno = Slno + 1;
					oMRPRunDetailDTO.MRPRunDetailSlNo = Slno;
					oMRPRunDTO.MRPRunDetailArray.Add(oMRPRunDetailDTO);
				}
				return oMRPRunDTO;
			} catch (Exception ex) {
				throw ex;
			}
		}

		#endregion
		/// <summary>
		/// Saves a run and its details with ids from the "MRPRUN" number series and returns the run
		/// id; the assigned ids are also written back into MRPRunDTO. If GenericDal is passed in,
		/// the caller owns that DAL and its commit. On failure the DAL is rolled back whether it
		/// was created here or passed in, and the error is rethrown.
		/// </summary>
		public int SaveMRPRun(TalraVia.DTO.MRPRun.MRPRunDTO MRPRunDTO, FrameworkDAL.DTO.Login.LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null) {
			CommonFunctionFrameDAL CommonFDAL = new CommonFunctionFrameDAL();
			IFillFrameDLLEventLogDTO genFrameDLL = new FillFrameDLLEventLogDTO();
			try {
				int NumberTibeGenerated = 1;
				int Value = 0;
				int IntwithOutchecking = 0;
				// Value 1 marks a DAL created here, which this method must commit itself.
				if (GenericDal == null) {
					GenericDal = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
					Value = 1;
				}
				
				//this constant number one for the master entry and remaining
				//no of records indetail tables...
				TalraVia.Poco.MRPRun oMRPRun = CommonFDAL.GenericConversionDToToPoco<TalraVia.Poco.MRPRun>(MRPRunDTO);
				
				// A nonzero id means the run already exists, and only its details will be saved.
				if (oMRPRun.Id != 0) {
					IntwithOutchecking = 1;
				}
				// One number for the header plus one per detail, reserved even when the header
				// already has an id.
				NumberTibeGenerated = NumberTibeGenerated + oMRPRun.MRPRunDetailArray.Count;
				FrameworkDAL.DTO.AutoNumber.AutoNumberDTO oAutonumberDTO = GenericDal.GetNumber(NumberTibeGenerated, "MRPRUN", LoginDTO);
				// Example: StartNumber 1000 and three details give run 1000 and details 1001, 1002
				// and 1003.
				if (oMRPRun.Id == 0) {
					oMRPRun.Id = oAutonumberDTO.StartNumber;
					MRPRunDTO.MRPRunId = oAutonumberDTO.StartNumber;
					}
				int intCount = 0;
                
				// Details always take StartNumber + 1 onwards. For an existing run the header
				// keeps its own id, and StartNumber itself stays unused.
				for (int i = 0; i < oMRPRun.MRPRunDetailArray.Count; i++) {
					intCount = intCount + 1;
					// Sets each detail's reference back to its run, so the details point at this
					// run object.
					oMRPRun.MRPRunDetailArray[i].MRPRun = oMRPRun;
					oMRPRun.MRPRunDetailArray[i].Id = oAutonumberDTO.StartNumber + intCount;
					// The DTO details are updated too, so the caller sees the same ids that are
					// saved.
					MRPRunDTO.MRPRunDetailArray[i].MRPRunId = MRPRunDTO.MRPRunId;
					MRPRunDTO.MRPRunDetailArray[i].MRPRunDetailId = oAutonumberDTO.StartNumber + intCount;
					
				}
				
				// A new run is saved as a whole with an event log carrying the serialized POCO. An
				// existing run only has its details saved, without an event.
				if (IntwithOutchecking == 0) {
					FrameworkDAL.DTO.Event.EventLogDTO oEventLogDTO = genFrameDLL.FillEventLog("Save MRPRun", "", -1, LoginDTO.UserId, "", "", CommonFDAL.SerializeJosn(oMRPRun), LoginDTO.MachineIP, (int)Common.EnumList_EventDefaultList.SaveMRPRun, -1,
						-1, oMRPRun.Id, -1, -1, LoginDTO);
					GenericDal.Save(oMRPRun, LoginDTO,oEventLogDTO);
				} else {
					
					
					// The header row is not saved in this branch, so changes to an existing run's
					// own fields are not written.
					for (int j = 0; j < oMRPRun.MRPRunDetailArray.Count; j++) {
						
						GenericDal.SaveWithoutEvent(oMRPRun.MRPRunDetailArray[j],LoginDTO);
					}
				}
				
				
				// A DAL passed in by the caller is left uncommitted here.
				if (Value == 1) {
					GenericDal.Commit();
				}
				return oMRPRun.Id;
			} catch (Exception ex) {
				// GenericDal is never null at this point unless its own constructor threw, so even
				// a caller's DAL is rolled back here.
				if (GenericDal != null) {
					GenericDal.Rollback();
				}
				throw ex;
			} finally {
				CommonFDAL = null;
				genFrameDLL = null;
			}
		}
		/// <summary>
		/// Deletes the MRPRun with the given id through the generic DAL, with an event log, commits
		/// and returns true. Any failure rolls back and rethrows, so false is never returned.
		/// </summary>
		public bool DeleteMRPRun(int MRPRunId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO) {
			IGenericLazyLoadingFrameDAL GenericDal = null;
			IFillFrameDLLEventLogDTO genFrameDLL = new FillFrameDLLEventLogDTO();
			try {
				GenericDal = new FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
				// The event text carries the run id, and the same id is also passed as the event's
				// object id.
				FrameworkDAL.DTO.Event.EventLogDTO oEventLogDTO = genFrameDLL.FillEventLog("Delete MRPRun For MRPRunId>>" + MRPRunId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, (int)Common.EnumList_EventDefaultList.DeleteMRPRun, -1,
						-1, MRPRunId, -1, -1, LoginDTO);
				GenericDal.Delete<TalraVia.Poco.MRPRun>(MRPRunId, LoginDTO, oEventLogDTO);
				GenericDal.Commit();
				return true;
			} catch (Exception ex) {
				if (GenericDal != null) {
					GenericDal.Rollback();
				}
				throw ex;
			} finally {
				GenericDal = null;
				genFrameDLL = null;
			}
		}
	}
}

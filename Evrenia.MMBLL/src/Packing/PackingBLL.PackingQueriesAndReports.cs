/*
 * Implements the delete, single-record read, pick-list and report entry points of the packing
 * business layer, each returning a bool or a JSON string. PackingDelete removes a packing header
 * with its pack details, pack numbers, lots, lot details and stock postings through one
 * GenericDal, committed at the end and rolled back if any step throws. GetPacking builds a packing
 * with its pack numbers and can share a caller's GenericDal, which GetMaxPackNumberAttributes
 * relies on. That method and GetMaxPackNumberAndLastNo split the latest pack number into prefix,
 * digits and suffix to propose the next number, while the report methods forward paging and
 * criteria to PackingDAL.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminBLL.BIZTransactionType;
using Evrenia.FrameworkBLL.Authorization;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.MMBLL.Stock;
using TalraVia.Constant;
using TalraVia.CustomCode.PackDetail;
using TalraVia.CustomCode.Packing;
using TalraVia.DTO.Pack;
using TalraVia.DTO.Stock;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Constant;
using Evrenia.AdminDAL.Poco;

namespace Evrenia.MMBLL.Packing
{
    using PackNumber = TalraVia.Poco.PackNumber;
    public partial class PackingBLL : IPackingBLL
    {
        #region Main Functions
        #region Packing Functions

        /// <summary>
        /// Deletes a packing and everything hanging off it, returning true once the single Commit
        /// succeeds; any exception rolls back the shared GenericDal and is rethrown, so the caller
        /// never sees a partial delete reported as success.
        /// </summary>
        public bool PackingDelete(int PackingId, LoginDTO LoginDTO)
        {
            // Declared outside the try so the catch can tell whether the session was ever opened
            // before trying to roll it back.
            IGenericLazyLoadingFrameDAL GenericDal = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IAuthorizationFrameBLL Authorization = new AuthorizationFrameBLL();
            IBIZTransactionTypeBLL BIZTransactionTypeBLL = new BIZTransactionTypeBLL();
            IFillFrameDLLEventLogDTO FillEventLog = new FillFrameDLLEventLogDTO();
            IPackDetailDAL PackDetailDAL = new PackDetailDAL();
            IStockLib StockLib = new StockLib();

            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);


                // The poco is loaded first because its BizTransactionType, PackingDate and
                // PackNumberId drive the rights check, the back-date check and every later cleanup
                // step.
                TalraVia.Poco.Packing PackingPoco = GenericDal.Get<TalraVia.Poco.Packing>(PackingId, LoginDTO);

                // This snapshot is what StockLib.StockDelete receives at the end, after the
                // packing row itself has already been removed.
                PackingDTO PackingDTO = CommonFunction.GenericConversionPocoToDTo<PackingDTO>(PackingPoco);//After Delete Value Goes Null

                // Rights and back-date checks run before anything is changed; if either throws,
                // the catch rolls back a session that has not yet deleted anything.
                Authorization.CheckUserRights(
                    WebServiceConstant.MMS_PACKING_DELETE,
                    PackingPoco.BizTransactionType.BIZTransactionTypeClassId,
                    PackingPoco.PackingDate,
                    FrameworkEnumDTO.OperationType.Delete,
                    LoginDTO);

                BIZTransactionTypeBLL.CheckBackDateSettings(
                                            PackingPoco.PackingDate,
                                            PackingPoco.BizTransactionType.Id,
                                            FrameworkEnumDTO.OperationType.Delete,
                                            LoginDTO);

                // The event log entry is built here and handed to the generic delete so the audit
                // record is written as part of the same delete call.
                EventLogDTO EventLog = FillEventLog.FillEventLog(
                                            "Delete Packing with Id>>" + PackingId.ToString(),
                                            "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP,
                                            EventTypeConstant.DeletePackingEventTypeId,
                                            -1, -1, PackingId, -1, -1, LoginDTO);

                GenericDal.Delete<TalraVia.Poco.Packing>(PackingId, LoginDTO, EventLog);

                string strPackNumberId = "";


                // Pack details are read after the header delete but through the same GenericDal,
                // keyed by transaction type, the packing object type and this packing's id.
                List<PackDetailDTO> lstPackDetailDTO = PackDetailDAL.GetPackDetailList(PackingPoco.BizTransactionType.Id
                                                                                , EntityConstant.ObjectPacking
                                                                                , PackingId
                                                                                , EntityConstant.ObjectPacking, LoginDTO, GenericDal);


                // The transaction type's class decides which of the two pack-number cleanup paths
                // below applies; a class that matches neither leaves strPackNumberId empty and
                // skips pack-number deletion.
                Evrenia.AdminDAL.Poco.BIZTransactionType BIZTransactionTypePoco = GenericDal.Get<Evrenia.AdminDAL.Poco.BIZTransactionType>(PackingPoco.BizTransactionType.Id, LoginDTO);

                // With no detail rows, nothing is restored and no pack number is deleted later,
                // because strPackNumberId stays empty.
                if (lstPackDetailDTO.Count > 0)
                {
                    // Plain packing: every detail's pack number is put back to the type's
                    // FromPackStatus with its net quantity, then the header's own pack number is
                    // marked for deletion.
                    if (BIZTransactionTypePoco.BIZTransactionTypeClassId == BizTransactionClassConstant.Packing)
                    {
                        string strQuery = "";

                        for (int i = 0; i < lstPackDetailDTO.Count; i++)
                        {
                            // Each call returns a SQL fragment; the fragments are concatenated so
                            // all pack numbers are updated by one ExceuteUpdateQuery call.
                            strQuery += PackDetailDAL.UpdateQueryForPackNumber(lstPackDetailDTO[i].PackDetailPackNumberId,
                                                                               EntityConstant.ObjectPacking,
                                                                               BIZTransactionTypePoco.FromPackStatus,
                                                                               lstPackDetailDTO[i].PackDetailNetQuantity, -1);
                        }

                        GenericDal.ExceuteUpdateQuery(strQuery, LoginDTO);
                        // Only the header's PackNumberId is recorded here; it acts as a flag that
                        // makes the later branch delete that single pack number.
                        strPackNumberId = PackingPoco.PackNumberId.ToString();

                    }
                    else if (BIZTransactionTypePoco.BIZTransactionTypeClassId == BizTransactionClassConstant.PackingProduction)
                    {
                        for (int i = 0; i < lstPackDetailDTO.Count; i++)
                        {
                            // Each id is prefixed with a comma, so ids 5 and 9 give ",5,9".
                            strPackNumberId += "," + lstPackDetailDTO[i].PackDetailPackNumberId.ToString();
                        }

                        if (strPackNumberId.Length > 0)
                        {
                            // Drops the leading comma, turning ",5,9" into "5,9" for
                            // DeletePackNumber.
                            strPackNumberId = strPackNumberId.Substring(1);
                        }
                    }
                }

                string strSql = "";

                // Removes the pack detail rows whose last key is the packing object type.
                strSql = PackDetailDAL.DeletePackDetail(PackingPoco.BizTransactionType.Id, EntityConstant.ObjectPacking, PackingId, EntityConstant.ObjectPacking);

                GenericDal.ExceuteUpdateQuery(strSql, LoginDTO);

                string strSql1 = "";

                // Same delete as above with only the last argument changed, so a second set of
                // detail rows for this packing is removed as well.
                strSql1 = PackDetailDAL.DeletePackDetail(PackingPoco.BizTransactionType.Id, EntityConstant.ObjectPacking, PackingId, -1899996087);

                GenericDal.ExceuteUpdateQuery(strSql1, LoginDTO);

                // Runs only when one of the two branches above recorded ids, and repeats the same
                // class test to choose single or bulk deletion.
                if (strPackNumberId.Length > 0)
                {
                    if (BIZTransactionTypePoco.BIZTransactionTypeClassId == BizTransactionClassConstant.Packing)
                    {
                        // For plain packing the pack number is removed through the generic DAL by
                        // the header's PackNumberId.
                        GenericDal.Delete<PackNumber>(PackingPoco.PackNumberId, LoginDTO);
                    }
                    else if (BIZTransactionTypePoco.BIZTransactionTypeClassId == BizTransactionClassConstant.PackingProduction)
                    {
                        // For packing production the comma-separated list becomes one generated
                        // delete statement.
                        string strDeletePackNumber = PackDetailDAL.DeletePackNumber(strPackNumberId);

                        GenericDal.ExceuteUpdateQuery(strDeletePackNumber, LoginDTO);
                    }

                }


                // Lots go before their details: the lot delete finds this packing's lots (the
                // receipts, STOCKPOSTTYPE 0) through the TLOTDETAIL rows deleted next.
                string strDeleteLot = "DELETE FROM TLOT WHERE LOTID IN (SELECT LOTID FROM TLOTDETAIL WHERE OBJECTHEADERTYPEID=" + EntityConstant.ObjectPacking.ToString() + " AND OBJECTHEADERID=" + PackingId.ToString() + " AND STOCKPOSTTYPE=0)";

                GenericDal.ExceuteUpdateQuery(strDeleteLot, LoginDTO);

                // Unlike the lot delete, this removes every lot detail of the packing regardless
                // of STOCKPOSTTYPE.
                string strDeleteLotDetail = "DELETE FROM TLOTDETAIL WHERE OBJECTHEADERTYPEID=" + EntityConstant.ObjectPacking.ToString() + " AND OBJECTHEADERID=" + PackingId.ToString();

                GenericDal.ExceuteUpdateQuery(strDeleteLotDetail, LoginDTO);

                // Stock postings are reversed from the DTO snapshot, since the packing poco has
                // already been deleted in this session.
                StockLib.StockDelete(PackingDTO, EntityConstant.ObjectPacking, LoginDTO, GenericDal);


                // Nothing above is final until this commit; an exception anywhere before it
                // reaches the rollback below.
                GenericDal.Commit();
                return true;
            }
            catch (Exception e)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw e;
            }
            finally
            {
                // The finally block only clears the local references; it does not close or roll
                // back the session.
                GenericDal = null;
                CommonFunction = null;
                Authorization = null;
                BIZTransactionTypeBLL = null;
                FillEventLog = null;
                PackDetailDAL = null;
                StockLib = null;
            }
        }


        /// <summary>
        /// Returns the packing pick list as JSON, passing the criteria straight to PackingDAL with
        /// no rights check and no session of its own.
        /// </summary>
        public string GetSelectListPacking(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IPackingDAL PackingDAL = new PackingDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {


                List<PackingPicklistDTO> lstPacking = PackingDAL.GetSelectListPacking(CriteriaDTO, LoginDTO);

                return CommonFunction.SerializeJson<List<PackingPicklistDTO>>(lstPacking);


            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PackingDAL = null;
                CommonFunction = null;
            }
        }


        /// <summary>
        /// Returns one packing as JSON with PackNumberArray filled from its pack details; when
        /// GenericDal is supplied it runs inside the caller's session and leaves committing to the
        /// caller.
        /// </summary>
        public string GetPacking(int PackingId, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IAuthorizationFrameBLL Authorization = new AuthorizationFrameBLL();
            IPackDetailDAL PackDetailDAL = new PackDetailDAL();
            try
            {
                // 1 means this method opened the session and therefore owns the commit; 0 means a
                // caller passed its session in.
                int ToCommit = 0;

                if (GenericDal == null)
                {
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                    ToCommit = 1;
                }

                TalraVia.Poco.Packing PackingPoco = GenericDal.Get<TalraVia.Poco.Packing>(PackingId, LoginDTO);

                PackingDTO PackingDTO = CommonFunction.GenericConversionPocoToDTo<PackingDTO>(PackingPoco);

                // The get right is checked against the packing's transaction type class and date
                // before any detail data is loaded.
                Authorization.CheckUserRights(WebServiceConstant.MMS_PACKING_GET,
                                              PackingPoco.BizTransactionType.BIZTransactionTypeClassId,
                                              PackingPoco.PackingDate,
                                              FrameworkEnumDTO.OperationType.Get,
                                              LoginDTO);

                // Set to an empty list first and replaced by the filled list below.
                PackingDTO.PackNumberArray = new List<PackNumberDTO>();

                List<PackNumberDTO> lstPackNumberDTO = new List<PackNumberDTO>();

                List<PackDetailDTO> lstPackDetailDTO = PackDetailDAL.GetPackDetailList(PackingPoco.BizTransactionType.Id, EntityConstant.ObjectPacking, PackingPoco.Id, EntityConstant.ObjectPacking, LoginDTO, GenericDal);

                // One pack number is loaded per detail row, so the array follows detail order and
                // repeats a pack number if two details point to it.
                for (int i = 0; i < lstPackDetailDTO.Count; i++)
                {
                    PackNumber PackNumberPoco = GenericDal.Get<PackNumber>(lstPackDetailDTO[i].PackDetailPackNumberId, LoginDTO);

                    PackNumberDTO PackNumberDTO = CommonFunction.GenericConversionPocoToDTo<PackNumberDTO>(PackNumberPoco);

                    // The pack number's remarks are replaced by the remarks stored on the detail
                    // row that references it.
                    PackNumberDTO.Remarks = lstPackDetailDTO[i].PackDetailRemarks;
                    lstPackNumberDTO.Add(PackNumberDTO);
                }

                PackingDTO.PackNumberArray = lstPackNumberDTO;

                string strPacking = CommonFunction.SerializeJson<PackingDTO>(PackingDTO);


                // A session passed in by the caller is not committed here, so
                // GetMaxPackNumberAttributes can keep using it afterwards.
                if (ToCommit == 1)
                {
                    GenericDal.Commit();
                }






                return strPacking;
            }
            catch (Exception e)
            {
                // The rollback runs on the session even when it was supplied by the caller.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw e;
            }
            finally
            {
                CommonFunction = null;
                Authorization = null;
                PackDetailDAL = null;
            }
        }


        /// <summary>
        /// Proposes the next pack number for a transaction type, item, lot, pack and SKU by
        /// splitting the last pack number of the latest matching packing into prefix, numeric part
        /// and suffix.
        /// </summary>
        public string GetMaxPackNumberAttributes(int BizTransactionTypeId, int ItemId, int LotId, int PackId, int SKUId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IPackingDAL PackingDAL = new PackingDAL();
            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // A PackingId of 0 in the result means no matching packing, which leaves
                // strPackNumberNumber empty and yields LastNo 1, Length 0 and empty prefix and
                // suffix.
                PackingDTO PackingDTO = PackingDAL.GetMaxPackNumberAttributes(BizTransactionTypeId, ItemId, LotId, PackId, SKUId, LoginDTO, GenericDal);

                string strPackNumberNumber = "";
                string strPrefix = "";
                string strSuffix = "";
                string strNumber = "";

                if (PackingDTO.PackingId != 0)
                {
                    // The full packing is fetched through GetPacking and deserialized back,
                    // sharing this session so GetPacking does not commit it.
                    PackingDTO = CommonFunction.JsonDeserializerString<PackingDTO>(GetPacking(PackingDTO.PackingId, LoginDTO, GenericDal));

                    PackNumberDTO PackNumberDTO = new PackNumberDTO();

                    if (PackingDTO.PackNumberArray.Count > 0)
                    {
                        // The last entry of PackNumberArray, which follows pack detail order, is
                        // taken as the latest pack number.
                        PackNumberDTO = PackingDTO.PackNumberArray[PackingDTO.PackNumberArray.Count - 1];
                        strPackNumberNumber = PackNumberDTO.PackNumberNumber;
                    }
                }


                // Non-digits before the first digit form the prefix, every digit joins the number
                // and non-digits after it form the suffix; "PK0041" gives prefix "PK", number
                // "0041", while "PK12A3" gives "PK", "123" and suffix "A".
                for (int i = 0; i < strPackNumberNumber.Length; i++)
                {
                    if (Char.IsDigit(strPackNumberNumber[i]))
                    {
                        strNumber += strPackNumberNumber[i].ToString();
                    }
                    else if (strNumber == "")
                    {
                        strPrefix += strPackNumberNumber[i].ToString();
                    }
                    else if (strNumber != "")
                    {
                        strSuffix += strPackNumberNumber[i].ToString();
                    }
                }

                // A pack number with no digits still gets a numeric part of 0, so LastNo becomes
                // 1.
                if (strNumber == "")
                {
                    strNumber = "0";
                }

                PackNumberAttributeDTO PackNumberAttributeDTO = new PackNumberAttributeDTO();

                // "0041" converts to 41 and LastNo becomes 42; a digit run beyond the Int32 range
                // makes Convert.ToInt32 throw, which reaches the rollback below.
                PackNumberAttributeDTO.LastNo = Convert.ToInt32(strNumber) + 1;
                // Length is the whole pack number including prefix and suffix, 6 for "PK0041", not
                // the width of the numeric part.
                PackNumberAttributeDTO.Length = strPackNumberNumber.Length;
                PackNumberAttributeDTO.Prefix = strPrefix;
                PackNumberAttributeDTO.Suffix = strSuffix;

                string strPackNumber = CommonFunction.SerializeJson<PackNumberAttributeDTO>(PackNumberAttributeDTO);

                // The session is committed even though this method only reads.
                GenericDal.Commit();

                return strPackNumber;
            }
            catch (Exception e)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericDal = null;
                CommonFunction = null;
                PackingDAL = null;
            }
        }

        /// <summary>
        /// In list mode returns the requested page of packing production rows as JSON; with Count
        /// true returns only the total record count as a string.
        /// </summary>
        public string GetPackingProduction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IPackingDAL PackingDAL = new PackingDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();

            try
            {
                string strPackingProduction = "";

                if (!Count)
                {
                    List<PackingProductionDTO> lstPackingProduction = PackingDAL.GetPackingProduction(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    strPackingProduction = CommonFunction.SerializeJson<List<PackingProductionDTO>>(lstPackingProduction);
                }
                else
                {
                    List<PackingProductionDTO> lstPackingProduction = PackingDAL.GetPackingProduction(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode reads NumberOfRecords from the first row, so the DAL result needs
                    // at least one row or indexing it throws.
                    strPackingProduction = lstPackingProduction[0].NumberOfRecords.ToString();
                }
                return strPackingProduction;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PackingDAL = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// Like GetMaxPackNumberAttributes, but the last pack number comes straight from PackingDAL
        /// as a string instead of through a packing lookup.
        /// </summary>
        public string GetMaxPackNumberAndLastNo(int ItemId, int LotId, int PackId, int SKUId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDal = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IPackingDAL PackingDAL = new PackingDAL();
            try
            {
                GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                PackNumberAttributeDTO PackNumberAttributeDTO = PackingDAL.GetMaxPackNumberAndLastNo(ItemId, LotId, PackId, SKUId, LoginDTO, GenericDal);

                string strPackNumber = "";
                string strPrefix = "";
                string strSuffix = "";
                string strNumber = "";


                strPackNumber = PackNumberAttributeDTO.PackNumber;

                // A missing pack number becomes "0", which gives LastNo 1 and Length 1, where the
                // other method gives Length 0.
                if (strPackNumber == null)
                {
                    strPackNumber = "0";
                }

                // Same split rule as in GetMaxPackNumberAttributes: leading non-digits to prefix,
                // every digit to the number, non-digits after the first digit to suffix.
                for (int i = 0; i < strPackNumber.Length; i++)
                {
                    if (Char.IsDigit(strPackNumber[i]))
                    {
                        strNumber += strPackNumber[i].ToString();
                    }
                    else if (strNumber == "")
                    {
                        strPrefix += strPackNumber[i].ToString();
                    }
                    else if (strNumber != "")
                    {
                        strSuffix += strPackNumber[i].ToString();
                    }
                }

                if (strNumber == "")
                {
                    strNumber = "0";
                }

                // A fresh DTO replaces the DAL result, so only its PackNumber field was used.
                PackNumberAttributeDTO = new PackNumberAttributeDTO();

                PackNumberAttributeDTO.LastNo = Convert.ToInt32(strNumber) + 1;
                PackNumberAttributeDTO.Length = strPackNumber.Length;
                PackNumberAttributeDTO.Prefix = strPrefix;
                PackNumberAttributeDTO.Suffix = strSuffix;

                string strPackNumberAttributeDTO = CommonFunction.SerializeJson<PackNumberAttributeDTO>(PackNumberAttributeDTO);

                GenericDal.Commit();

                return strPackNumberAttributeDTO;
            }
            catch (Exception e)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw e;
            }
            finally
            {
                GenericDal = null;
                CommonFunction = null;
                PackingDAL = null;
            }
        }

        /// <summary>
        /// Pack-type-wise stock report: serialized page of rows, or with Count true only the record
        /// count taken from the first row.
        /// </summary>
        public string GetPackTypeWiseStock(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IPackingDAL PackingDAL = new PackingDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                string strPacking = "";
                List<PackingReportDTO> lstPackingReportDTO = new List<PackingReportDTO>();

                if (!Count)
                {
                    lstPackingReportDTO = PackingDAL.GetPackTypeWiseStock(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    strPacking = CommonFunction.SerializeJson<List<PackingReportDTO>>(lstPackingReportDTO);
                }
                else
                {
                    lstPackingReportDTO = PackingDAL.GetPackTypeWiseStock(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    strPacking = lstPackingReportDTO[0].NumberOfRecords.ToString();
                }
                return strPacking;

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PackingDAL = new PackingDAL();
                CommonFunction = new CommonFunctionFrameDAL();
            }
        }

        /// <summary>
        /// Packing production summary report, following the same page-or-count pattern, with the
        /// count read from the first returned row.
        /// </summary>
        public string GetPackingProductionSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IPackingDAL PackingDAL = new PackingDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();

            try
            {
                string strPackingProductionSummary = "";

                if (!Count)
                {
                    List<PackingProductionSummaryDTO> lstPackingProduction = PackingDAL.GetPackingProductionSummary(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    strPackingProductionSummary = CommonFunction.SerializeJson<List<PackingProductionSummaryDTO>>(lstPackingProduction);
                }
                else
                {
                    List<PackingProductionSummaryDTO> lstPackingProduction = PackingDAL.GetPackingProductionSummary(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    strPackingProductionSummary = lstPackingProduction[0].NumberOfRecords.ToString();
                }
                return strPackingProductionSummary;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PackingDAL = new PackingDAL();
                CommonFunction = new CommonFunctionFrameDAL();
            }
        }

        /// <summary>
        /// Piece split report, following the same page-or-count pattern; in count mode an empty
        /// result list would make the first-row read throw.
        /// </summary>
        public string GetPieceSplitReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IPackingDAL PackingDAL = new PackingDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();

            try
            {
                string strPieceSplitReportDTO = "";

                if (!Count)
                {
                    List<PieceSplitReportDTO> strPieceSplitReportDTO1 = PackingDAL.GetPieceSplitReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    strPieceSplitReportDTO = CommonFunction.SerializeJson<List<PieceSplitReportDTO>>(strPieceSplitReportDTO1);
                }
                else
                {
                    List<PieceSplitReportDTO> strPieceSplitReportDTO1 = PackingDAL.GetPieceSplitReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    strPieceSplitReportDTO = strPieceSplitReportDTO1[0].NumberOfRecords.ToString();
                }
                return strPieceSplitReportDTO;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PackingDAL = new PackingDAL();
                CommonFunction = new CommonFunctionFrameDAL();
            }
        }


        /// <summary>
        /// Pack-wise stock report without paging or count mode: every row the DAL returns for the
        /// criteria is serialized to JSON.
        /// </summary>
        public string GetPackWiseStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IPackingDAL PackingDAL = new PackingDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                List<PackingReportDTO> lstPackingReportDTO = new List<PackingReportDTO>();
                lstPackingReportDTO = PackingDAL.GetPackWiseStock(CriteriaDTO, LoginDTO);
                return CommonFunction.SerializeJson<List<PackingReportDTO>>(lstPackingReportDTO);

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                PackingDAL = new PackingDAL();
                CommonFunction = new CommonFunctionFrameDAL();
            }
        }
        #endregion
        #endregion

    }
}

/*
 * Serves lots to callers as JSON strings and writes lots, lot detail rows and per-lot add-on info
 * (TLOTINFO) through NHibernate-backed data access objects bound to the login. Most write and
 * query paths open a lazy-loading DAL, run ORM saves or raw SQL on its session, commit, and on any
 * exception roll back and rethrow. LotSave and the lot detail saves take an optional DAL: when one
 * is passed they do not commit, so the caller's transaction spans the work; when null they create,
 * own and commit their own. LotDetailSaveDTOBased numbers detail rows from one auto-number block
 * and then hands lot info to PostToTLotInfo on the same session. List methods return "0" instead
 * of rows when IsCount is true.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using TalraVia.CustomCode.LotDetail;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using System.Linq.Expressions;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.Poco;
using TalraVia.Poco;
using TalraVia.DTO.LotDetail;
using System.Collections;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.Constant;
using TalraVia.CustomCode.Lot;
using TalraVia.DTO.Lot;
using Evrenia.FrameworkDAL.DTO.DBObject;

namespace Evrenia.MMBLL.Lot
{
    /// <summary>
    /// Declares no fields; each method creates its own DAL helpers as locals and drops them in its
    /// finally block, so calls share no state through the instance.
    /// </summary>
    public class LotBLL : ILotBLL
    {
        /// <summary>
        /// it is used for get lot list for selectlist
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetSelectListLot(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            ICommonFunctionFrameDAL CommonFunctionDal = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericNhibernateDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateFrameDAL();
            IEnumerable<LotPicklistDTO> LotPicklistDTOs = null;
            try
            {
                string JsonError = "";


                // With IsCount true no query runs and the literal "0" is returned.
                if (IsCount == false)
                {
                    List<TalraVia.Poco.Lot> ItemPocos = new List<TalraVia.Poco.Lot>();
                    // Loads only the Id, LotNumber and LotDate columns of Lot, paged by
                    // FirstNumber and MaxResult and filtered by CriteriaDTO, then maps each POCO
                    // to a picklist DTO before serializing the list.
                    ItemPocos = GenericNhibernateDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Lot>("Id,LotNumber,LotDate", FirstNumber, MaxResult, LoginDTO, CriteriaDTO, null);
                    LotPicklistDTOs = CommonFunctionDal.GenericConversionPocoListToPicklist<LotPicklistDTO>(ItemPocos);
                    JsonError = CommonFunctionDal.SerializeJson<IEnumerable<LotPicklistDTO>>(LotPicklistDTOs);
                }
                else
                {
                    JsonError = 0.ToString();
                }


                return JsonError;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDal = null;
                GenericNhibernateDAL = null;
                LotPicklistDTOs = null;

            }
        }

        /// <summary>
        /// It is used for Save Lot...
        /// </summary>
        /// <param name="LotDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public int LotSave(LotDTO LotDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunctionDal = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO FillEventLog = new FillFrameDLLEventLogDTO();
            // A second CommonFunctionFrameDAL instance, used here only to convert the incoming DTO
            // to a Lot POCO.
            ICommonFunctionFrameDAL dalUnitConversionService = new CommonFunctionFrameDAL();

            try
            {
                int TransSlNo = 0;
                int Count = 0;

                // Count acts as an ownership flag: 1 means this method created the DAL, so it also
                // assigns standard fields and commits; 0 means the caller's DAL and transaction
                // are used as they are.
                if (GenericDal == null)
                {
                    GenericDal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Count = 1;
                }
                TalraVia.Poco.Lot LotPoco = dalUnitConversionService.GenericConversionDToToPoco<TalraVia.Poco.Lot>(LotDTO);



                // The incoming Id decides the path below: 0 means a new lot that needs a number,
                // any other value updates that lot.
                TransSlNo = LotPoco.Id;
                if (Count == 1)
                {
                    // Standard fields are filled under the "LOT" key only when this method owns
                    // the DAL; with a caller-supplied DAL the POCO is saved with whatever those
                    // fields already hold.
                    LotPoco = GenericDal.StandardFieldAssiging<TalraVia.Poco.Lot>("LOT", LotPoco, LoginDTO, true);
                }
                EventLogDTO EventLogDTO = FillEventLog.FillEventLog("Save Lot For LotNumber>>" + LotDTO.LotLotNumber, "", -1, LoginDTO.UserId, "", "", CommonFunctionDal.SerializeJosn(LotPoco), LoginDTO.MachineIP, EventTypeConstant.SaveLotEventTypeId, -1, -1, -1, -1, -1, LoginDTO);
                if (TransSlNo == 0)
                {
                    // assign for autonumber
                    AutoNumberDTO autonumberDTO = GenericDal.GetNumber(1, "LOT", LoginDTO);
                    // A new lot reserves one number from the "LOT" series, and its StartNumber
                    // becomes the Id, e.g. StartNumber 501 gives lot Id 501, which is also the
                    // return value.
                    LotPoco.Id = autonumberDTO.StartNumber;

                    GenericDal.Save<TalraVia.Poco.Lot>(LotPoco, LoginDTO, null);
                }
                else
                {
                    // Existing lots keep their Id and go through SaveOrUpdateGeneric instead of
                    // Save.
                    GenericDal.SaveOrUpdateGeneric(LotPoco, LoginDTO, null);
                }

                if (Count == 1)
                {
                    // Only an owned DAL is committed; a caller-supplied one stays open for the
                    // caller's later work.
                    GenericDal.Commit();
                }


                // Returns the lot's Id: the newly reserved number for a new lot, or the unchanged
                // incoming Id otherwise.
                return LotPoco.Id;
            }
            catch (Exception ex)
            {
                // Rollback runs on a caller-supplied DAL as well, so a failure here also discards
                // the caller's pending work in that transaction.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionDal = null;
                FillEventLog = null;
                dalUnitConversionService = null;
            }
        }



        /// <summary>
        /// Save Lot Detail
        /// </summary>
        /// <param name="LotDetailDTOs"></param>
        /// <returns></returns>
        public bool LotDetailSave(List<LotDetailDTO> LotDetailDTOs, LoginDTO LoginDTO, int LotTag = 0, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunctionDal = new CommonFunctionFrameDAL();
            ILotDetailLibDAL LotDetailDAL = new LotDetailLibDAL();

            try
            {

                // All the work, including ownership of commit, happens in LotDetailSaveDTOBased
                // with the same arguments.
                return LotDetailSaveDTOBased(LotDetailDTOs, LoginDTO, LotTag, GenericDal);
            }
            catch (Exception ex)
            {
                // When the caller passed a DAL, the inner method has already rolled it back before
                // rethrowing, so this calls Rollback a second time on the same object; when null
                // was passed this local stays null and nothing runs here.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionDal = null;
                LotDetailDAL = null;
            }
        }

        /// <summary>
        /// Save Lot Detail
        /// </summary>
        /// <param name="LotDetailDTOs"></param>
        /// <returns></returns>
        public bool LotDetailSaveDTOBased(List<LotDetailDTO> LotDetailDTOs, LoginDTO LoginDTO, int LotTag = 0, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            ICommonFunctionFrameDAL CommonFunctionDal = new CommonFunctionFrameDAL();
            ILotDetailLibDAL LotDetailDAL = new LotDetailLibDAL();
            AutoNumberDTO autonumberDTO = new AutoNumberDTO();
            List<LotInfoDTO> LotInfoDTOs = new List<LotInfoDTO>();

            try
            {
                // An empty list returns true before any DAL is created or any number reserved.
                if (LotDetailDTOs.Count == 0)
                {
                    return true;
                }

                int Count = 0;

                if (GenericDal == null)
                {
                    GenericDal = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    Count = 1;
                }

                for (int i = 0; i < LotDetailDTOs.Count; i++)
                {
                    // LotTag 1 clears earlier detail rows before the new ones are saved; for each
                    // incoming row it deletes TLOTDETAIL rows matching the same transaction type,
                    // header type, header id, object type and lot, so resaving a document replaces
                    // its rows instead of adding to them.
                    if (LotTag == 1)
                    {
                        // The ids are written into the SQL text as numbers, and the statement runs
                        // on the same DAL session as the saves that follow.
                        string query = " DELETE FROM TLOTDETAIL where 1=1 AND BIZTRANSACTIONTYPEID =" + LotDetailDTOs[i].BizTransactionTypeId + " AND OBJECTHEADERTYPEID=" + LotDetailDTOs[i].ObjectHeaderTypeId + "  AND OBJECTHEADERID=" + LotDetailDTOs[i].LotDetailObjectHeaderId + " AND OBJECTTYPEID=" + LotDetailDTOs[i].ObjectTypeId + " AND LOTID=" + LotDetailDTOs[i].LotId;
                        GenericDal.ExceuteUpdateQuery(query, LoginDTO, null);
                        string query1 = "SELECT count(LOTID) FROM TLOT WHERE LOTID=" + LotDetailDTOs[i].LotId;
                        int TotalCount = GenericDal.TotalCountSql(query1, LoginDTO, true);
                        if (TotalCount == 0)
                        {
                            string query2 = "DELETE FROM TLOT WHERE LOTID=" + LotDetailDTOs[i].LotId;
                            GenericDal.ExceuteUpdateQuery(query2, LoginDTO, null);
                        }

                    }
                }


                // assign for autonumber
                autonumberDTO = GenericDal.GetNumber(LotDetailDTOs.Count, "LOTDETAIL", LoginDTO);

                // Before this loop one block of LotDetailDTOs.Count numbers is reserved from the
                // "LOTDETAIL" series; row i gets StartNumber + i, e.g. StartNumber 1000 with three
                // rows gives ids 1000, 1001 and 1002. The ids are written into the caller's DTOs,
                // so the caller sees them after the call.
                for (int i = 0; i < LotDetailDTOs.Count; i++)
                {
                    LotDetailDTOs[i].LotDetailId = autonumberDTO.StartNumber + i;
                    // A flag value of 1 copies the row's quantity into the planned quantity; any
                    // other value sets the planned quantity to 0.
                    if (LotDetailDTOs[i].IsPlannedQuantityToBeZeroInLotDetail == 1)
                    {
                        LotDetailDTOs[i].LotDetailPlannedQuantity = LotDetailDTOs[i].LotDetailQuantity;
                    }
                    else
                    {
                        LotDetailDTOs[i].LotDetailPlannedQuantity = 0;
                    }
                    // The DTO itself is saved through the generic Save, with no conversion to a
                    // POCO as in LotSave.
                    GenericDal.Save<LotDetailDTO>(LotDetailDTOs[i], LoginDTO, null);
                    LotInfoDTO lotInfoDTO = new LotInfoDTO();
                    lotInfoDTO.LotId = LotDetailDTOs[i].LotId;
                    // Null lot info strings become "", so the check below treats null and empty
                    // the same way.
                    lotInfoDTO.KRM = LotDetailDTOs[i].LotInfoKRM ?? "";
                    lotInfoDTO.ProductCode = LotDetailDTOs[i].LotInfoProductCode ?? "";
                    lotInfoDTO.DGSetSlNo = LotDetailDTOs[i].LotInfoDgSetSlNo ?? "";

                    // A lot info entry is queued only when at least one of KRM, product code or
                    // set serial number is non-empty; rows with all three blank leave TLOTINFO
                    // untouched.
                    if (lotInfoDTO.KRM != "" || lotInfoDTO.ProductCode != "" || lotInfoDTO.DGSetSlNo != "")
                    {
                        LotInfoDTOs.Add(lotInfoDTO);
                    }
                }

                if (LotInfoDTOs.Count > 0)
                {
                    // Lot info is written after every detail row has been saved, on the same DAL,
                    // so it commits or rolls back together with the details.
                    PostToTLotInfo(LotInfoDTOs, LoginDTO, GenericDal);
                }

                // Commit only when this method created the DAL; otherwise the caller commits.
                if (Count == 1)
                {
                    GenericDal.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                throw ex;
            }
            finally
            {
                CommonFunctionDal = null;
                LotDetailDAL = null;
                autonumberDTO = null;
            }
        }

        public bool Delete(int LotId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            ILotDAL dalLot = new LotDAL();

            try
            {
                Generic = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // LotDAL supplies the statement text for this lot id, which runs and commits in a
                // transaction of its own.
                string SQlHqp = dalLot.DeleteLot(LotId);


                Generic.ExceuteUpdateQuery(SQlHqp, LoginDTO, null);

                Generic.Commit();

                return true;

            }
            catch (Exception ex)
            {
                if (Generic != null)
                {
                    Generic.Rollback();
                }

                throw ex;
            }
            finally
            {
                Generic = null;
                dalLot = null;
            }



        }

        /// <summary>
        /// it is used for get lot list for selectlist
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetLotSelectListForQuantity(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            ICommonFunctionFrameDAL CommonFunctionDal = new CommonFunctionFrameDAL();
            try
            {
                string JsonError = "";


                // With IsCount true no query runs and "0" is returned.
                if (IsCount == false)
                {
                    ILotDAL dalLot = new LotDAL();
                    // Paging and filtering are handled by LotDAL, and its pending-quantity
                    // picklist rows are serialized as returned.
                    List<LotDetailPendingPicklistDTO> MRNPendingPocos = dalLot.GetLotSelectListForQuantity(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);

                    JsonError = CommonFunctionDal.SerializeJson<List<LotDetailPendingPicklistDTO>>(MRNPendingPocos);
                }
                else
                {
                    JsonError = 0.ToString();
                }
                return JsonError;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDal = null;
            }
        }

        public string GetLotDetailForOpeningStock(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDal = new CommonFunctionFrameDAL();

            try
            {
                ILotDAL dalLot = new LotDAL();
                IList<LotDetail> LotPoco = dalLot.GetLotDetailForOpeningStock(CriteriaDTO, LoginDTO);
                List<LotDetailDTO> lotdetailDTO = new List<LotDetailDTO>();

                // Each LotDetail POCO is converted to a LotDetailDTO one at a time, keeping the
                // query's order in the serialized list.
                for (int i = 0; i < LotPoco.Count; i++)
                {
                    LotDetailDTO DTO = new LotDetailDTO();
                    DTO = CommonFunctionDal.GenericConversionPocoToDTo<LotDetailDTO>(LotPoco[i]);
                    lotdetailDTO.Add(DTO);
                }

                return CommonFunctionDal.SerializeJson<List<LotDetailDTO>>(lotdetailDTO);



            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDal = null;
            }
        }

        /// <summary>
        /// Type is not read; the result is always the serialized form of a LotDTO holding a fixed
        /// lot number containing "&amp;" and an item code containing a degree sign, written by
        /// SerializeJosn.
        /// </summary>
        public string SpecailCharacter(int Type)
        {
            ICommonFunctionFrameDAL dalCommonFunction = new CommonFunctionFrameDAL();
            try
            {
                LotDTO DTO = new LotDTO();
                DTO.LotLotNumber = "A & B";
                DTO.ItemCode = " 180°";

                return dalCommonFunction.SerializeJosn(DTO);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dalCommonFunction = null;
            }
        }

        public string GetMaxLotNumberAttributes(int ItemId, int SKUId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL dalCommonFunction = new CommonFunctionFrameDAL();
            ILotDAL dalLot = new LotDAL();
            try
            {

                // LotDAL returns the highest existing lot number for the item and SKU; the loop
                // below splits it into prefix, numeric part and suffix.
                LotNumberAttributeDTO LotNumberAttributeDTO = dalLot.GetMaxLotNumberAttributes(ItemId, SKUId, LoginDTO);

                string LotMaxNumber = "";
                string Prefix = "";
                string Suffix = "";
                string Result = "";




                LotMaxNumber = LotNumberAttributeDTO.LotNumber;
                if (LotMaxNumber == null)
                {
                    // No existing lot number is treated as "0", so the next number becomes 1, with
                    // empty prefix and suffix and a length of 1.
                    LotMaxNumber = "0";
                }
                // Every digit goes to Result; non-digits before the first digit form Prefix and
                // non-digits after it form Suffix. For "LT045A" this gives Prefix "LT", Result
                // "045", Suffix "A". Digits after a suffix character are still joined to Result:
                // "A1B2" gives Prefix "A", Result "12", Suffix "B".
                for (int i = 0; i < LotMaxNumber.Length; i++)
                {
                    if (Char.IsDigit(LotMaxNumber[i]))
                    {
                        Result = Result + LotMaxNumber[i];
                    }
                    else
                    {
                        if (Result == "")
                        {
                            Prefix = Prefix + LotMaxNumber[i];
                        }
                        else
                        {
                            Suffix = Suffix + LotMaxNumber[i];
                        }
                    }
                }

                // A lot number with no digits at all counts as 0, so LastNo becomes 1.
                if (Result == "")
                {
                    Result = "0";
                }

                var ReturnDTO = new LotNumberAttributeDTO();

                // The next number is the numeric part plus one, e.g. "045" gives 46; a digit run
                // above Int32.MaxValue makes Convert.ToInt32 throw OverflowException.
                ReturnDTO.LastNo = Convert.ToInt32(Result) + 1;

                // Length is the full lot number length including prefix and suffix, e.g. 6 for
                // "LT045A", not just the width of the numeric part.
                ReturnDTO.Length = LotMaxNumber.Length;
                ReturnDTO.Prefix = Prefix;
                ReturnDTO.Suffix = Suffix;

                return dalCommonFunction.SerializeJson<LotNumberAttributeDTO>(ReturnDTO);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dalCommonFunction = null;
                dalLot = null;
            }
        }

        public string GetFromNoFromLotFunction(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL dalCommonFunction = new CommonFunctionFrameDAL();
            ILotDAL dalLot = new LotDAL();
            try
            {
                string Json = "";


                // LotDAL produces the rows from CriteriaDTO; this method only serializes them.
                List<LotMaxNoDTO> lotMaxNoDTO = dalLot.GetFromNoFromLotFunction(CriteriaDTO, LoginDTO);

                Json = dalCommonFunction.SerializeJson<List<LotMaxNoDTO>>(lotMaxNoDTO);

                return Json;

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dalCommonFunction = null;
                dalLot = null;
            }
        }

        public string GetLotDocumentNoFromMarked(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            ICommonFunctionFrameDAL dalCommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;

            try
            {
                // Defaults: lot id -1 and the login's working OU; "lotid" and "ouid" criteria,
                // matched case-insensitively, override them, and when one appears more than once
                // the last value wins.
                int LotId = -1;
                int OUId = LoginDTO.WorkOUId;

                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "lotid")
                            {
                                LotId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "ouid")
                            {
                                OUId = Convert.ToInt32(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }

                }


                IGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // Step 1 drops any #temp and #temp2 left on this session, then copies the lot's
                // detail rows for the OU into #temp, numbering them as SLNO within each lot, item,
                // SKU, pack and lot number group in lot detail id order.
                string Query = @"IF OBJECT_ID('TEMPDB.DBO.#temp', 'U') IS NOT NULL DROP TABLE #temp ;
            IF OBJECT_ID('TEMPDB.DBO.#temp2', 'U') IS NOT NULL DROP TABLE #temp2 ;
            SELECT
                row_number() over(partition by  a.LOTID, a.itemid, a.skuid, packid, a.LOTNUMBER order by a.LOTID, itemid, skuid, packid, a.LOTNUMBER, b.LotdetailId) SLNO,
                    a.LOTID AS LotPicklistId,
                    a.LOTNUMBER AS LotPicklistNumber,
                    b.packid AS LotPicklistPackId,
                    a.skuid AS SkuId,
                    a.ITEMID AS ItemId,
                    b.Lotdetailid                                                  as LotDetailId,    
                    b.OBJECTHEADERTYPEID,
                    b.OBJECTHEADERID,
                    (Isnull(b.MARKEDGOODQUANTITY, 0))                              AS MarkedGoodQuantity
                    into #temp      
            FROM   TLOT a,
                    TLOTDETAIL b
            WHERE  a.lotid = b.lotid
                    AND b.OUID = :ouid
                    and a.lotid=:lotid
                    order by a.LOTID, itemid, skuid, packid, a.LOTNUMBER, b.LotdetailId 
";

                string[] paramNameQuery = { "ouid", "lotid" };
                object[] paramValueQuery = { OUId, LotId };
                // The :ouid and :lotid markers are replaced with the resolved values before the
                // batch runs.
                Query = dalCommonFunction.ChangedByNamedParam(Query, paramNameQuery, paramValueQuery);

                // SQL Server temp tables live only for the session that created them, so all three
                // steps run through this one DAL, and the final read uses the SameSession select.
                IGenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO, null);

                // Step 2 adds a running total of marked quantity up to each row's SLNO in its pack
                // and keeps rows whose running total is above zero. Example: marked quantities 0,
                // 5, 0 give totals 0, 5, 5, so rows 2 and 3 are kept.
                string query2 = @"select 
            a.*,vv.CumMARKEDGOODQUANTITY
            into #temp2  
            from
            #temp a
            outer apply (select sum(MARKEDGOODQUANTITY) as CumMARKEDGOODQUANTITY from  #temp b 
            where a.itemid=b.itemid and a.skuid=b.skuid and a.LOTPICKLISTID=b.LOTPICKLISTID and a.LotPicklistNumber=b.LotPicklistNumber and a.LotPicklistPackId=b.LotPicklistPackId   and b.slno<=a.slno)vv
            where 1=1
            and  vv.CumMARKEDGOODQUANTITY>0 
            order by a.LOTPICKLISTID,a.itemid,a.skuid,a.LotPicklistNumber,a.lotdetailid 
";

                // Creates #temp2 from #temp as described in the step 2 comment above.
                IGenericLazyLoadingFrameDAL.ExceuteQuery(query2, LoginDTO, null);



                string JSon = "";
                List<LotDocNoDTO> DTO = new List<LotDocNoDTO>();


                // Step 3 keeps, for each lot, item, SKU, pack and lot number group, the #temp2 row
                // with the highest SLNO and joins TMMHead on OBJECTHEADERID = DOCUMENTID to get
                // its document number. In the step 2 example rows 2 and 3 survive, so row 3's
                // header supplies the document.
                string query3 = @"select 
            a.OBJECTHEADERID as ObjectHeaderId,a.OBJECTHEADERTYPEID as ObjectHeaderTypeId,mmh.DocumentNumber as DocumentNumber
            from
            #temp2 a,TMMHead mmh,
            (select max(slno) slno,LotPicklistId,LotPicklistNumber,LotPicklistPackId,SkuId,ItemId from #temp2 group by LotPicklistId,LotPicklistNumber,LotPicklistPackId,SkuId,ItemId)sub
            where 1=1
            and a.slno=sub.slno
            and a.LotPicklistId=sub.LotPicklistId
            and a.LotPicklistNumber=sub.LotPicklistNumber
            and a.LotPicklistPackId=sub.LotPicklistPackId
            and a.SkuId=sub.SkuId
            and a.ItemId=sub.ItemId
            and a.OBJECTHEADERID=mmh.DOCUMENTID 
";

                DTO = IGenericLazyLoadingFrameDAL.ExceuteSelectQuerySameSession<LotDocNoDTO>(query3, LoginDTO, -1, -1, null);

                JSon = dalCommonFunction.SerializeJson(DTO);


                // Commit ends the transaction opened for the temp-table work once the result has
                // been serialized.
                IGenericLazyLoadingFrameDAL.Commit();


                return JSon;
            }
            catch (Exception ex)
            {
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();

                }
                throw ex;
            }
            finally
            {
                dalCommonFunction = null;
                IGenericLazyLoadingFrameDAL = null;

            }
        }

        public bool UpdateMrpFromLot(LotDTO LotDTO, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;

            try
            {

                IGenericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // Writes the MRP rate for one lot id and commits on its own DAL; an exception
                // rolls back and is rethrown, otherwise true is returned.
                string query = "UPDATE TLOT SET MRPRATE=" + LotDTO.LotMRPRate + " where lotid=" + LotDTO.LotId;
                IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(query, LoginDTO, null);
                IGenericLazyLoadingFrameDAL.Commit();

                return true;
            }
            catch (Exception ex)
            {
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();

                }
                throw ex;
            }
            finally
            {
                IGenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Inserts or updates one TLOTINFO row per entry on the caller's DAL; it neither commits
        /// nor rolls back, leaving the transaction to the caller.
        /// </summary>
        private void PostToTLotInfo(List<LotInfoDTO> LotInfoDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL Generic)
        {
            string Query = "";
            try
            {
                // Flushing sends ORM saves already queued on this session, such as the detail rows
                // just saved, to the database before the raw SQL below runs.
                Generic.SessionFlush();
                for (int i = 0; i < LotInfoDTOs.Count; i++)
                {
                    // A zero count means no TLOTINFO row exists for the lot and one is inserted;
                    // otherwise the existing row is updated. Two entries for the same lot give an
                    // insert and then an update, so the later values win.
                    Query = "Select Count(*) from  TLOTINFO where LOTID=:lotid";
                    Query = Query.Replace(":lotid", LotInfoDTOs[i].LotId.ToString());
                    int CountRecord = Generic.TotalCountSqlSameSession(Query, LoginDTO, true);
                    if (CountRecord == 0)
                    {
                        // New rows get -1 for ITEMID, SKUID and STOREID; the three text values go
                        // inside single quotes with any embedded quote doubled, e.g. ab'c is
                        // written as ab''c.
                        Query = "insert into TLOTINFO (LOTID,KRM,PRODUCTCODE,DGSETSLNO,ITEMID,SKUID,STOREID) Values(:lotid,':krm',':productcode',':dgsetslno',-1,-1,-1)";
                        Query = Query.Replace(":lotid", LotInfoDTOs[i].LotId.ToString());
                        Query = Query.Replace(":krm", LotInfoDTOs[i].KRM.ToString().Replace("'", "''"));
                        Query = Query.Replace(":productcode", LotInfoDTOs[i].ProductCode.ToString().Replace("'", "''"));
                        Query = Query.Replace(":dgsetslno", LotInfoDTOs[i].DGSetSlNo.ToString().Replace("'", "''"));
                        Generic.ExceuteQuery(Query, LoginDTO, null);
                    }
                    else
                    {
                        // The update changes only KRM, PRODUCTCODE and DGSETSLNO and leaves the
                        // other TLOTINFO columns as they are.
                        Query = "update TLOTINFO set KRM=':krm',PRODUCTCODE=':productcode',DGSETSLNO=':dgsetslno' where LOTID=:lotid";
                        Query = Query.Replace(":lotid", LotInfoDTOs[i].LotId.ToString());
                        Query = Query.Replace(":krm", LotInfoDTOs[i].KRM.ToString().Replace("'", "''"));
                        Query = Query.Replace(":productcode", LotInfoDTOs[i].ProductCode.ToString().Replace("'", "''"));
                        Query = Query.Replace(":dgsetslno", LotInfoDTOs[i].DGSetSlNo.ToString().Replace("'", "''"));
                        Generic.ExceuteQuery(Query, LoginDTO, null);
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string PostToTLotInfoFromFE(LotSimplifieddDTO LotSimplifieddDTO, LoginDTO LoginDTO)
        {
            string Query = "";
            IGenericLazyLoadingFrameDAL Generic = null;
            try
            {
                // An empty array throws before any DAL is opened, so the catch block finds Generic
                // null and skips rollback.
                if (LotSimplifieddDTO.LotInfoArrayDTOs.Count == 0)
                {
                    throw new MethodAccessException("Lot Info Array is Empty, Please Provide Lot Info Array");
                }
                Generic = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The allowed add-on field names are read for a fixed entity id and kept in a
                // case-insensitive set, so "engine" and "ENGINE" both match.
                IList<DBObjectFieldsDTO> AddonFieldsDTOs = Generic.ExceuteSelectQuery<DBObjectFieldsDTO>(" SELECT FieldName as DBObjectFieldsName FROM  MADDONFIELDS where Entityid=-1389443585", LoginDTO, -1, -1, null);
                HashSet<string> AddonFieldNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                for (int k = 0; k < AddonFieldsDTOs.Count; k++)
                {
                    AddonFieldNames.Add(AddonFieldsDTOs[k].DBObjectFieldsName);
                }

                Query = "Select Count(*) from  TLOTINFO where LOTID=:lotid";
                Query = Query.Replace(":lotid", LotSimplifieddDTO.LotId.ToString());

                string PreElements = "";
                string FieldsAndValue = "";
                string FieldValueUpdateFormat = "";
                for (int i = 0; i < LotSimplifieddDTO.LotInfoArrayDTOs.Count; i++)
                {
                    string SafeFieldValue = Convert.ToString(LotSimplifieddDTO.LotInfoArrayDTOs[i].FieldValue).Replace("'", "''");
                    string FieldCode = Convert.ToString(LotSimplifieddDTO.LotInfoArrayDTOs[i].FieldCode);
                    // Field codes are written into the SQL as bare column names, so each must be
                    // one of the names loaded above; an unknown code throws ArgumentException and
                    // the transaction is rolled back before anything is written.
                    if (!AddonFieldNames.Contains(FieldCode))
                    {
                        throw new ArgumentException("Unknown lot info field: " + FieldCode);
                    }
                    // Three strings grow in step: the column list, the quoted value list, and
                    // col='value' pairs for the update, with no comma after the last entry. For
                    // ENGINE=E1 and CPNL=C2 they become "ENGINE,CPNL", "'E1','C2'" and
                    // ENGINE='E1', then CPNL='C2' on the next line.
                    if (i == LotSimplifieddDTO.LotInfoArrayDTOs.Count - 1)
                    {
                        PreElements = PreElements + FieldCode;
                        FieldsAndValue = FieldsAndValue + "'" + SafeFieldValue + "'";
                        FieldValueUpdateFormat = FieldValueUpdateFormat + FieldCode + "='" + SafeFieldValue + "'" + "\r\n";
                    }
                    else
                    {
                        PreElements = PreElements + FieldCode + ",";
                        FieldsAndValue = FieldsAndValue + "'" + SafeFieldValue + "'" + ",";
                        FieldValueUpdateFormat = FieldValueUpdateFormat + FieldCode + "='" + SafeFieldValue + "'" + ",\r\n";
                    }
                }
                // The existence check built earlier runs only after every field code has passed
                // validation.
                int CountRecord = Generic.TotalCountSqlSameSession(Query, LoginDTO, true);
                if (CountRecord == 0)
                {
                    // A new row gets -1 for ITEMID, SKUID and STOREID plus only the supplied
                    // fields.
                    Query = "insert into TLOTINFO (LOTID,ITEMID,SKUID,STOREID,:fields) Values(:lotid,-1,-1,-1,:values)";
                    Query = Query.Replace(":lotid", LotSimplifieddDTO.LotId.ToString());
                    Query = Query.Replace(":fields", PreElements);
                    Query = Query.Replace(":values", FieldsAndValue);
                }
                else
                {
                    // An update sets only the supplied fields; other add-on columns keep their
                    // stored values.
                    Query = "update TLOTINFO set :updatefieldsandvalue where LOTID=:lotid";
                    Query = Query.Replace(":lotid", LotSimplifieddDTO.LotId.ToString());
                    Query = Query.Replace(":updatefieldsandvalue", FieldValueUpdateFormat);
                }

                Generic.ExceuteQuery(Query, LoginDTO, null);

                Generic.Commit();
                return "Record Saved Successfully";
            }
            catch (Exception ex)
            {

                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw ex;
            }
            finally
            {
                Query = "";
                Generic = null;

            }
        }

        public string GetTLotInfoFromFE(int LotId, LoginDTO LoginDTO)
        {
            string Query = "";
            IGenericLazyLoadingFrameDAL Generic = null;
            string fields = "";
            ArrayList columnName = new ArrayList();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            List<LotSimplifieddDTO> LotSimplifieddDTOs = new List<LotSimplifieddDTO>();
            string JSon = "";
            try
            {
                LotSimplifieddDTO LotSimplifieddDTO = new LotSimplifieddDTO();

                Generic = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The add-on field list drives both the selected columns and the output order;
                // each name becomes "b.NAME" in a comma list and is also kept in columnName at the
                // same position.
                Query = " SELECT FieldName as DBObjectFieldsName FROM  MADDONFIELDS where Entityid=-1389443585";
                IList<DBObjectFieldsDTO> DBObjectFieldsDTOs = Generic.ExceuteSelectQuery<DBObjectFieldsDTO>(Query, LoginDTO, -1, -1, null);
                for (int j = 0; j < DBObjectFieldsDTOs.Count; j++)
                {
                    if (j == DBObjectFieldsDTOs.Count - 1)
                    {
                        fields = fields + "b." + DBObjectFieldsDTOs[j].DBObjectFieldsName;
                    }
                    else
                    {
                        fields = fields + "b." + DBObjectFieldsDTOs[j].DBObjectFieldsName + ",";
                    }
                    columnName.Add(DBObjectFieldsDTOs[j].DBObjectFieldsName);
                }
                // With no add-on fields the column text stays empty and the query selects only
                // LOTID.
                if (fields != "")
                {
                    fields = "," + fields;
                }


                Query = @"Select   a.LOTID :fields 
                     from 
                    TLOT a,TLOTINFO b where 1=1  and a.LOTID=b.LOTID and a.LotId=:lotid";

                string[] paramNameQuery1 = { "fields", "lotid" };
                object[] paramValueQuery1 = { fields, LotId };
                // ChangedByNamedParam puts the column list text and the lot id into the query in
                // place of :fields and :lotid.
                Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, paramNameQuery1, paramValueQuery1);


                // The inner join returns no row for a lot without a TLOTINFO row; the single
                // LotSimplifieddDTO is then added to the result still as newly constructed.
                var data3 = Generic.ExceuteSelectQuerySameSession(Query, LoginDTO, -1, -1, null);
                for (int i = 0; i < data3.Count; i++)
                {
                    object LotInfoobj = data3[i];
                    // Each row is serialized as a JSON array of values, its brackets removed, and
                    // the text split on commas outside quotes. Element 0 is LOTID and element j+1
                    // pairs with columnName[j], e.g. [7,"E1","C,2"] gives 7, E1 and C,2. Brackets
                    // and double quotes inside values are stripped as well.
                    string LotInfoobjectJson = CommonFunctionFrameDAL.SerializeJson(LotInfoobj);

                    LotInfoobjectJson = LotInfoobjectJson.Replace("[", "");
                    LotInfoobjectJson = LotInfoobjectJson.Replace("]", "");
                    string[] lotartycobject = SplitOutsideQuotes(LotInfoobjectJson);

                    string id = lotartycobject[0].ToString();
                    List<LotInfoArrayDTO> LotInfoArrayDTOs = new List<LotInfoArrayDTO>();
                    for (int j = 0; j < columnName.Count; j++)
                    {
                        object value = lotartycobject[j + 1];
                        value = value.ToString().Replace("\"", "");

                        LotInfoArrayDTO LotInfoArrayDTO = new LotInfoArrayDTO();
                        LotInfoArrayDTO.FieldCode = Convert.ToString(columnName[j]);
                        LotInfoArrayDTO.FieldValue = Convert.ToString(value);

                        LotInfoArrayDTOs.Add(LotInfoArrayDTO);
                    }
                    // Every row writes into the same DTO, so with more than one matching row only
                    // the last row's values remain.
                    LotSimplifieddDTO.LotId = LotId;
                    LotSimplifieddDTO.LotInfoArrayDTOs = LotInfoArrayDTOs;
                }

                LotSimplifieddDTOs.Add(LotSimplifieddDTO);
                JSon = CommonFunctionFrameDAL.SerializeJosn(LotSimplifieddDTOs);

                // Commit closes the read-only transaction opened for the two queries.
                Generic.Commit();
                return JSon;
            }
            catch (Exception ex)
            {

                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw ex;
            }
            finally
            {
                Query = "";
                Generic = null;
                fields = "";
                columnName = null;
                CommonFunctionFrameDAL = null;
                LotSimplifieddDTOs = null;
                JSon = "";
            }
        }

        /// <summary>
        /// Splits serialized row text on commas that are not inside a quoted string.
        /// </summary>
        private static string[] SplitOutsideQuotes(string Text)
        {
            // InQuotes flips at each double quote, and a comma splits the text only while outside
            // quotes. Inside quotes a backslash skips the next character, so an escaped quote does
            // not end the string. Example: a,"b,c",d gives a, "b,c" and d. Empty text gives one
            // empty element, and a trailing comma adds a final empty element.
            List<string> Parts = new List<string>();
            bool InQuotes = false;
            int Start = 0;
            for (int i = 0; i < Text.Length; i++)
            {
                if (InQuotes && Text[i] == '\\')
                {
                    i++;
                    continue;
                }
                if (Text[i] == '"')
                {
                    InQuotes = !InQuotes;
                }
                else if (Text[i] == ',' && !InQuotes)
                {
                    Parts.Add(Text.Substring(Start, i - Start));
                    Start = i + 1;
                }
            }
            Parts.Add(Text.Substring(Start));
            return Parts.ToArray();
        }

        #region DeleteTLotInfoFromFE

        public string DeleteTLotInfoFromFE(int LotId, LoginDTO LoginDTO)
        {
            string Query = "";
            IGenericLazyLoadingFrameDAL Generic = null;
            try
            {

                Generic = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Deletes the lot's TLOTINFO rows and commits; the same success message is
                // returned even when no row matched.
                Query = "DELETE  FROM TLOTINFO  where LOTID=:lotid";
                Query = Query.Replace(":lotid", LotId.ToString());

                Generic.ExceuteQuery(Query, LoginDTO, null);

                Generic.Commit();
                return "Record deleted successfuly..";
            }
            catch (Exception ex)
            {

                if (Generic != null)
                {
                    Generic.Rollback();
                }
                throw ex;
            }
            finally
            {
                Query = "";
                Generic = null;

            }
        }
        #endregion



        /// <summary>
        /// it is used for get lot list with add-on info for selectlist
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string GetSelectListLotWithAddon(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            ICommonFunctionFrameDAL CommonFunctionDal = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericNhibernateDAL = null;
            IList<LotPicklistWithInfoDTO> LotPicklistWithInfoDTOs = null;
            string Query = "";
            string SearchText = "";
            try
            {
                // The search text is the value of the last criterion named "number", compared
                // case-insensitively; other criteria are applied later through
                // ApplyGetSelectListLotWithAddon.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "number")
                            {
                                SearchText = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                        }
                    }

                }

                GenericNhibernateDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // The left join keeps lots that have no TLOTINFO row; isnull turns their four info
                // columns into empty strings.
                Query = @"
            select 
            A.LotId as Id,
            A.LotNumber as LotNumber,
            A.LotDate as LotDate,
            isnull(b.DGSETSLNO,'') as DGSETSLNO,
            isnull(b.ENGINE,'') as Engine,
            isnull(b.ALTERNATER,'') as Alternater,
            isnull(b.CPNL,'') as CPNL
            from 
            TLot a
            left outer join  TLOTINFO b on (a.LotId=b.LotId)
            where 1=1
";
                // One search term is matched with LIKE '%term%' against the lot number and the
                // four info columns, with quotes doubled; % and _ typed by the user still act as
                // LIKE wildcards.
                if (SearchText != "")
                {
                    SearchText = SearchText.Replace("'", "''");
                    Query = Query + " and (a.LotNumber like'%" + SearchText + "%' or b.DGSETSLNO like '%" + SearchText + "%' or b.ENGINE like '%" + SearchText + "%' or b.ALTERNATER like '%" + SearchText + "%' or b.CPNL like '%" + SearchText + "%')\r\n";
                }
                Query = ApplyGetSelectListLotWithAddon(Query, CriteriaDTO, LoginDTO);


                string JsonError = "";
                // With IsCount true the query is built and the DAL opened and committed, but
                // nothing runs and "0" is returned.
                if (IsCount == false)
                {
                    // FirstNumber and MaxResult page the raw SQL result the same way as the other
                    // picklists.
                    LotPicklistWithInfoDTOs = GenericNhibernateDAL.ExceuteSelectQuery<LotPicklistWithInfoDTO>(Query, LoginDTO, FirstNumber, MaxResult, null);


                    JsonError = CommonFunctionDal.SerializeJson<IList<LotPicklistWithInfoDTO>>(LotPicklistWithInfoDTOs);
                }
                else
                {
                    JsonError = 0.ToString();
                }
                GenericNhibernateDAL.Commit();
                return JsonError;
            }
            catch (Exception ex)
            {
                if (GenericNhibernateDAL != null)
                {
                    GenericNhibernateDAL.Rollback();

                }
                throw ex;
            }
            finally
            {
                CommonFunctionDal = null;
                GenericNhibernateDAL = null;
                LotPicklistWithInfoDTOs = null;
                Query = null;
            }
        }
        public string ApplyGetSelectListLotWithAddon(string Hql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDal = new CommonFunctionFrameDAL();



            try
            {
                if (CriteriaDTO != null)
                {
                    // Only the criteria fields LotId and LotNumber are mapped to columns of the
                    // TLot alias "a" for ApplyCriteria; null criteria return the query text
                    // unchanged.
                    string[,] CriteriaMapTable = new string[,] 
                    {

                        {"LotId","a.LotId"},
                        {"LotNumber","a.LotNumber"}
                       
                    };

                    Hql = CommonFunctionDal.ApplyCriteria(Hql, CriteriaMapTable, CriteriaDTO,LoginDTO);
                }



                return Hql;
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                CommonFunctionDal = null;
            }
        }

    }
}

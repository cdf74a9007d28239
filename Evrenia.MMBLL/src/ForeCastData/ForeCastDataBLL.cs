/*
 * Saves, reads, deletes and reports forecast data lines. A batch made only of new lines is saved
 * as a new version: the forecast's existing lines are marked with status 1, the next version
 * number is taken, ids come from an auto-number block, and the lines are inserted. All of this
 * runs in one lazy-loading unit of work, and an event is posted after the commit. Reading for one
 * forecast, item and SKU returns the active lines (status 0). When there are none, it returns one
 * suggested line built from the item's lot size and lead time. The list, delete and report calls
 * pass through to the forecast data DAL and serialize its results to JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;


using TalraVia.DTO.ForeCastData;
using TalraVia.Poco;
using TalraVia.CustomCode.ForeCastData;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.ForeCastData
{
    /// <summary>
    /// To Manipulate the ForeCastData
    /// </summary>
    public class ForeCastDataBLL : IForeCastDataBLL
    {

        /// <summary>
        /// To save ForeCastData
        /// </summary>
        /// <param name="ForeCastDataDTOs">ForeCastDataDTOs</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>Boolean</returns>
        
        public Boolean SaveForeCastData(List<ForeCastDataDTO> ForeCastDataDTOs, LoginDTO LoginDTO)
        {
            // Stays null until the batch passes the empty check, so an empty upload throws without
            // opening a unit of work, and the catch skips Rollback.
            IGenericLazyLoadingFrameDAL GeneFrameDAL = null;

            try
            {
                if (ForeCastDataDTOs.Count == 0)
                {
                    throw new MethodNotAllowedException("There is not data found for upload");
                }
                else
                {
                    GeneFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                    // True only when every line has ForeCastDataId 0. If any line carries an id,
                    // no lines are retired and NewForeCastVersion stays 0, which is the version
                    // the new lines in that batch then receive.
                    Boolean boolSuccess = true;
                    for (int i = 0; i < ForeCastDataDTOs.Count; i++)
                    {
                        if (ForeCastDataDTOs[i].ForeCastDataId != 0)
                        {
                            boolSuccess = false;
                            break;
                        }
                    }

                    int NewForeCastVersion = 0;
                    if (boolSuccess==true)
                    {
                        // Retires all current lines of the forecast by setting FCSTATUS to 1;
                        // GetForeCastDatas reads only status 0, so these lines drop out of that
                        // view. The forecast id comes from the first line, so the whole batch is
                        // treated as belonging to that forecast.
                        GeneFrameDAL.ExceuteQuery("Update TFORECASTDATA set FCSTATUS=1 where forecastId=" + ForeCastDataDTOs[0].ForeCastId.ToString() + "", LoginDTO, null);

                        // The next version is the highest stored version plus one; stored versions
                        // 1 and 2 give 3. This runs after the retirement update, which changes
                        // only the status, so the maximum is unaffected.
                        NewForeCastVersion = GeneFrameDAL.TotalCountSql("select max " + "(FCVERSION)+1" + " from " + " TFORECASTDATA where FORECASTID=" + ForeCastDataDTOs[0].ForeCastId.ToString() + "", LoginDTO, true);

                    }

                    // Every new line in the batch is stamped with the same version, so the set
                    // stays together as one version. Lines that already have an id keep theirs.
                    for (int i = 0; i < ForeCastDataDTOs.Count; i++)
                    {
                        if (ForeCastDataDTOs[i].ForeCastDataId == 0)
                        {
                            ForeCastDataDTOs[i].ForeCastDataFcVersion = NewForeCastVersion;
                        }
                    }

                    // The retirement, version lookup and inserts share one unit of work. A later
                    // failure rolls back the retirement as well, and the older lines stay active.
                    ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();

                    // Each DTO is converted in the same order, so index i in both lists refers to
                    // the same line.
                    List<TalraVia.Poco.ForeCastData> ForeCastDataPoco = new List<TalraVia.Poco.ForeCastData>();
                    for (int i = 0; i < ForeCastDataDTOs.Count; i++)
                    {
                        TalraVia.Poco.ForeCastData ForeCastDataPOCO = new TalraVia.Poco.ForeCastData();
                        ForeCastDataPOCO = commonFunctionFrameDAL.GenericConversionDToToPoco<TalraVia.Poco.ForeCastData>(ForeCastDataDTOs[i]);
                        ForeCastDataPoco.Add(ForeCastDataPOCO);
                    }

                    int intMaxId = 1;
                    for (int i = 0; i < ForeCastDataPoco.Count; i++)
                    {
                        if (ForeCastDataPoco[i].Id == 0)
                        {
                            intMaxId = intMaxId + i;
                        }
                    }

                    // Reserves numbers from the FORECASTDATA auto-number; StartNumber is the first
                    // id handed out below.
                    AutoNumberDTO AutoNumberDTO = GeneFrameDAL.GetNumber(intMaxId, "FORECASTDATA", LoginDTO);
                    int intNum = 0;

                    // New lines get consecutive ids in list order. For example, StartNumber 500
                    // with new lines at positions 0, 2 and 3 gives ids 500, 501 and 502. Lines
                    // that already have an id go through SaveOrUpdateGeneric.
                    for (int i = 0; i < ForeCastDataPoco.Count; i++)
                    {
                        if (ForeCastDataPoco[i].Id == 0)
                        {
                            ForeCastDataPoco[i].Id = AutoNumberDTO.StartNumber + intNum;
                            GeneFrameDAL.Save<TalraVia.Poco.ForeCastData>(ForeCastDataPoco[i], LoginDTO, null);
                            intNum++;
                        }
                        else
                        {
                            GeneFrameDAL.SaveOrUpdateGeneric(ForeCastDataPoco[i], LoginDTO, null);
                        }
                    }

                    // The event is posted only after the commit, with the first line as its
                    // payload; the numeric argument is passed through as written.
                    GeneFrameDAL.Commit();
                    if (ForeCastDataDTOs.Count > 0)
                    {
                        commonFunctionFrameDAL.PostEventTrigger(ForeCastDataDTOs[0], -1399999458, LoginDTO,-1,-1,-1);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                if (GeneFrameDAL != null)
                {
                    GeneFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GeneFrameDAL = null;
            }

        }

        /// <summary>
        /// To get ForeCastData List
        /// </summary>
        /// <param name="ForeCastId">int</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>String</returns>
        public String GetForeCastDataList(int ForeCastId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();

            IForeCastDataDAL ForeCastDataDAL = new ForeCastDataDAL();

            try
            {
                // Loading and shaping the lines is done in the DAL; this layer only serializes the
                // list to JSON.
                List<ForeCastDataDTO> ForeCastDataDTO = ForeCastDataDAL.ForeCastDataGet(ForeCastId, LoginDTO);
                return commonFunctionFrameDAL.SerializeJson<List<ForeCastDataDTO>>(ForeCastDataDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
                ForeCastDataDAL = null;
            }
        }

        /// <summary>
        /// To delete ForeCastDatas
        /// </summary>
        /// <param name="ForeCastId">int</param>
        /// <param name="ItemId">int</param>
        /// <param name="SKUId">int</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>Boolean</returns>
        public Boolean DeleteForeCastDatas(int ForeCastId, int ItemId, int SKUId, LoginDTO LoginDTO)
        {

            try
            {
                IForeCastDataDAL ForeCastDataDAL = new ForeCastDataDAL();
                // Returns true whenever the DAL call completes without throwing; a failure is
                // rethrown, never reported as false.
                ForeCastDataDAL.DeleteForeCastDatas(ForeCastId, ItemId, SKUId, LoginDTO);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// To get ForeCast Report
        /// </summary>
        /// <param name="FirstNumber">FirstNumber</param>
        /// <param name="MaxResult">MaxResult</param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <param name="Count">Count</param>
        /// <returns>String</returns>
        public String GetForeCastReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                String strAccount = "";
                IForeCastDataDAL ForeCastDataDAL = new ForeCastDataDAL();
                // Count selects the mode. With false, the page described by FirstNumber and
                // MaxResult is returned as JSON. With true, only the total is returned, read from
                // NumberOfRecords on the first row.
                if (Count == false)
                {
                    List<ForeCastDataReportDTO> ForeCastReportDTOs = ForeCastDataDAL.GetForeCastReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    strAccount = commonFunctionFrameDAL.SerializeJson<List<ForeCastDataReportDTO>>(ForeCastReportDTOs);
                }
                else
                {
                    List<ForeCastDataReportDTO> ForeCastReportDTOs = ForeCastDataDAL.GetForeCastReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, true);
                    // The count query must yield at least one row; on an empty list this index
                    // throws.
                    strAccount = ForeCastReportDTOs[0].NumberOfRecords.ToString();

                }
                return strAccount;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;

            }
        }

        /// <summary>
        /// To get ForeCastPeriodicSummary Report
        /// </summary>
        /// <param name="FirstNumber">FirstNumber</param>
        /// <param name="MaxResult">MaxResult</param>
        /// <param name="CriteriaDTO">CriteriaDTO</param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <param name="Count">Count</param>
        /// <returns>String</returns>
        public String GetForeCastPeriodicSummaryReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                String strAccount = "";
                IForeCastDataDAL ForeCastDataDAL = new ForeCastDataDAL();
                // Same two modes as GetForeCastReport, backed by the DAL's periodic summary query.
                if (Count == false)
                {
                    List<ForeCastDataReportDTO> ForeCastDataReportDTOs = ForeCastDataDAL.GetForeCastPeriodicSummaryReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    strAccount = commonFunctionFrameDAL.SerializeJson<List<ForeCastDataReportDTO>>(ForeCastDataReportDTOs);
                }
                else
                {
                    List<ForeCastDataReportDTO> ForeCastDataReportDTOs = ForeCastDataDAL.GetForeCastPeriodicSummaryReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, true);
                    // As in GetForeCastReport, the total is read from the first row, so an empty
                    // result throws here.
                    strAccount = ForeCastDataReportDTOs[0].NumberOfRecords.ToString();

                }
                return strAccount;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;

            }
        }

        /// <summary>
        /// Returns the active forecast lines for one forecast, item and SKU in the user's work OU
        /// as JSON, or a suggested default line when there are none.
        /// </summary>
        public String GetForeCastDatas(int ForeCastId, int ItemId, int SKUId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();

            IGenericLazyLoadingFrameDAL GeneFrameDAL = null;

            try
            {
                List<ForeCastDataDTO> ForeCastDataDTO = new List<ForeCastDataDTO>();

                // Set on the caller's LoginDTO before the DAL is built, so the object passed in
                // stays changed after this call.
                LoginDTO.IsTransactionBeginRequired = 1;

                GeneFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);


                // HQL over the mapped entities. FcStatus 0 keeps only the lines that
                // SaveForeCastData has not retired, and the OU comes from LoginDTO.WorkOUId.
                String strAccount = @"select  
                forecastdata 
            from 
                ForeCastData forecastdata 
            where 1=1 
                and forecastdata.ForeCast.Id= :forecastid  
                and forecastdata.Item.Id= :itemid  
                and forecastdata.SKU.Id= :skuid  
                and forecastdata.OU.Id= :ouid  and forecastdata.FcStatus=0
";

                String[] strParam = { "forecastid", "itemid", "skuid", "ouid" };
                Object[] objValue = { ForeCastId, ItemId, SKUId, LoginDTO.WorkOUId };
                strAccount = commonFunctionFrameDAL.ChangedByNamedParam(strAccount, strParam, objValue);
                IList<TalraVia.Poco.ForeCastData> ForeCastDatas = GeneFrameDAL.GetGenericCriteriaLoadQuery<TalraVia.Poco.ForeCastData>(strAccount, LoginDTO, -1, -1, null);
                string Data = "";
                if (ForeCastDatas.Count > 0)
                {
                    // Found lines are converted and returned as stored; no default line is added
                    // in this case.
                    ForeCastDataDTO = commonFunctionFrameDAL.GenericConversionPocoListToDToList<ForeCastDataDTO>(ForeCastDatas);
                    Data = commonFunctionFrameDAL.SerializeJosn(ForeCastDataDTO);
                }
                else
                {
                    String strItemOU = @"select  
                itemou.LotSize as LotSize, itemou.LeadTime as LeadTime   
            from 
                ItemOU itemou 
            where 1=1 
                and itemou.Item.Id= :itemid  
                and itemou.OU.Id= :ouid 
";

                    // Reuses the four-name parameter arrays, although only itemid and ouid occur
                    // in this query.
                    strItemOU = commonFunctionFrameDAL.ChangedByNamedParam(strItemOU, strParam, objValue);
                    IList<ItemOU> ItemOUs = GeneFrameDAL.GetDistinctFieldsFromEachTableQuery<ItemOU>(strItemOU, 1, LoginDTO, null);
                    // With no item-OU settings, the still-empty DTO list is serialized, giving an
                    // empty JSON array.
                    if (ItemOUs.Count == 0)
                    {
                        Data = commonFunctionFrameDAL.SerializeJosn(ForeCastDataDTO);
                    }
                    else
                    {
                        // The suggested line's quantity is the lot size. Its period runs from the
                        // service date to that date plus the lead time in days, so a lead time of
                        // 7 gives a 7-day window. It carries no ids, and PartyId and AllocationId
                        // are set to -1.
                        ForeCastDataDTO forecastdata = new ForeCastDataDTO();
                        forecastdata.ForeCastDataQuantity = ItemOUs[0].LotSize;
                        forecastdata.ForeCastDataFromDate = commonFunctionFrameDAL.ServiceDate(LoginDTO);
                        forecastdata.ForeCastDataToDate = commonFunctionFrameDAL.ServiceDate(LoginDTO).AddDays(ItemOUs[0].LeadTime);
                        forecastdata.ForeCastDataPeriodType = 2;
                        forecastdata.ForeCastDataRemarks = "";
                    
                        forecastdata.PartyId = -1;

                        forecastdata.AllocationId = -1;

                        ForeCastDataDTO.Add(forecastdata);
                        Data = commonFunctionFrameDAL.SerializeJosn(ForeCastDataDTO);
                    }


                }
                // Commit runs for all three outcomes, after serialization, so every read finishes
                // inside the open unit of work.
                GeneFrameDAL.Commit();
                return Data;

            }
            catch (Exception ex)
            {
                if (GeneFrameDAL != null)
                {
                    GeneFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                commonFunctionFrameDAL = null;
                GeneFrameDAL = null;
            }

        }

    }
}

/*
 * Turns consumption report queries into strings for callers: JSON text of detail or summary rows,
 * or a record count. Both methods follow one path, creating a fresh ConsumptionDAL and
 * CommonFunctionFrameDAL on each call, passing the paging values, criteria and login straight to
 * the data layer, then either serializing the returned list or reading a count from it. No state
 * is kept between calls.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode.MMReports;
using Evrenia.DevadminDAL.DTO.Base;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.MMBLL.MMReports
{
    public class ConsumptionBLL : IConsumptionBLL
    {
        /// <summary>
        /// Count selects the output: when false, the rows the DAL returns for these paging values
        /// are serialized to JSON; when true, the flag is passed on to the DAL and a count string
        /// is returned instead.
        /// </summary>
        public string GetConsumptionDetail(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CF = new CommonFunctionFrameDAL();
            IConsumptionDAL ConsumptionDAL = new ConsumptionDAL();

            try
            {
                string Result = "";

                if (Count == false)
                {
                    List<ConsumptionDetailDTO> ConsumptionDetailDTOList = ConsumptionDAL.GetConsumptionDetail(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CF.SerializeJson(ConsumptionDetailDTOList);
                }
                else
                {
                    List<ConsumptionDetailDTO> ConsumptionDetailDTOList = ConsumptionDAL.GetConsumptionDetail(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, true);
                    // The count is read from the first row's NumberOfRecords, so the DAL must
                    // return at least one row here; with an empty list, the index throws.
                    Result = ConsumptionDetailDTOList[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                CF = null;
                ConsumptionDAL = null;
            }
        }

        /// <summary>
        /// Summary counterpart of GetConsumptionDetail, with the same Count switch, working over
        /// ConsumptionSummaryDTO rows.
        /// </summary>
        public string GetConsumptionSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CF = new CommonFunctionFrameDAL();
            IConsumptionDAL ConsumptionDAL = new ConsumptionDAL();

            try
            {
                string Result = "";

                if (Count == false)
                {
                    List<ConsumptionSummaryDTO> consDetailDTOList = ConsumptionDAL.GetConsumptionSummary(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    Result = CF.SerializeJson(consDetailDTOList);
                }
                else
                {
                    List<ConsumptionSummaryDTO> storeReceiptDetailDTOList = ConsumptionDAL.GetConsumptionSummary(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, true);
                    // The same rule as the detail count applies: at least one row must come back.
                    Result = storeReceiptDetailDTOList[0].NumberOfRecords.ToString();
                }

                return Result;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
                CF = null;
                ConsumptionDAL = null;
            }
        }
    }
}

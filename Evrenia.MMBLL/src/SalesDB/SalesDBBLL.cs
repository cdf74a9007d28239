/*
 * Returns a sales summary dashboard as a JSON string. A sales data-access object fetches the
 * dashboard data for the given criteria and login, then a common helper serializes it as
 * SalesSummaryDTO.
 */
using System;

using TalraVia.DTO.SalesDB;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.SalesDB;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;


namespace Evrenia.MMBLL.SalesDB
{
    public class SalesDBBLL : ISalesDBBLL
    {
        public string GetSalesSummaryDashboard(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ISalesDBDAL iSalesDBDAL = new SalesDBDAL();
            ICommonFunctionFrameDAL iCommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            try
            {
                string result = "";                
                // Criteria and login are passed to the data layer unchanged.
                var dataDTO = iSalesDBDAL.GetSalesDashboardDTO(CriteriaDTO, LoginDTO);
                result = iCommonFunctionFrameDAL.SerializeJson<SalesSummaryDTO>(dataDTO);
                return result;
            }
            catch (Exception ex)
            {
                // Failures from either the fetch or the serialization reach the caller.
                throw ex;
            }
            finally
            {
                iSalesDBDAL = null;
                iCommonFunctionFrameDAL = null;
            }
        }
    }
}

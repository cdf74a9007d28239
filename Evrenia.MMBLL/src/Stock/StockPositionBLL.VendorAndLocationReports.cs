/*
 * Three stock reports are produced here, each returned as a string: a vendor report, an overall
 * stock view and a location and non-location stock report. Each call creates its own
 * stock-position DAL and common-function helper. In list mode the DAL returns one page of rows,
 * which the helper serializes to JSON. In count mode the same DAL method is called with the Count
 * flag set, and the record count read from its first row is returned as text.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using TalraVia.CustomCode;
using TalraVia.CustomCode.Stock;
using TalraVia.DTO.Stock;

namespace Evrenia.MMBLL.Stock
{
    public partial class StockPositionBLL : IStockPositionBLL
    {

        /// <summary>
        /// Get Stock Vendor Report
        /// </summary>
        public string GetStockVendorReport(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false)
        {
            // Paging values come after Type and the criteria here, while the other two methods
            // take FirstNumber and MaxResult first, so callers must match each signature.
            IStockPositionDAL stockPositionDal = new StockPositionDAL();
            ICommonFunctionFrameDAL functionDAL = new CommonFunctionFrameDAL();
            try
            {
               // Both branches assign this, so the initial empty string is not what a caller
               // receives.
               string _stockvendoroverall = "";
               if (!Count)
               {
                   // Passing false asks the DAL for rows, starting at FirstNumber and limited by
                   // MaxResult, with the criteria and login applied by the DAL.
                   List<StockPositionVendorReportDTO> stockvendorreport = stockPositionDal.GetStockVendorReport(Type, CriteriaDTO, LoginDTO, FirstNumber, MaxResult, false);
                   _stockvendoroverall = functionDAL.SerializeJson(stockvendorreport);
               }
               else
               {
                   //count
                   List<StockPositionVendorReportDTO> stockvendorreport = stockPositionDal.GetStockVendorReport(Type, CriteriaDTO, LoginDTO, FirstNumber, MaxResult, Count);
                   // Only the first row is read in count mode; if the DAL returned an empty list,
                   // indexing it would throw and the exception would reach the caller through the
                   // catch below.
                   _stockvendoroverall = stockvendorreport[0].NumberOfReocrds.ToString();

               }
                return _stockvendoroverall;
            }
            catch (Exception exception)
            {
                // Failures from the DAL or the serializer are passed on; no fallback value is
                // returned.
                throw (exception);
            }
            finally
            {
                // Runs whether the method returned or threw, dropping this call's references to
                // the helpers.
                stockPositionDal = null;
                functionDAL = null;
            }
        }

        /// <summary>
        /// Get Overall Stock View Report
        /// </summary>
         public string GetOverallStockView(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
         {
             IStockPositionDAL stockPositionDal = new StockPositionDAL();
             ICommonFunctionFrameDAL functionDAL = new CommonFunctionFrameDAL();
             try
             {
                 string _overallstockview = "";
                 if (!Count)
                 {
                     // Rows for one page of the overall stock view, filtered by the criteria and
                     // login.
                     List<OverallStockItemViewReportDTO> overallreport = stockPositionDal.GetOverallStockViewReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                     _overallstockview = functionDAL.SerializeJson(overallreport);
                 }
                 else
                 {
                     //count
                     List<OverallStockItemViewReportDTO> overallreport = stockPositionDal.GetOverallStockViewReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                     // The count comes from the first row's NumberOfRecords; an empty list throws
                     // here as in the vendor report.
                     _overallstockview =(overallreport[0]).NumberOfRecords.ToString();

                 }
                 return _overallstockview;
             }
             catch (Exception exception)
             {
                 throw (exception);
             }
             finally
             {
                 stockPositionDal = null;
                 functionDAL = null;
             }
         }

         /// <summary>
         /// Same list-or-count pattern as the overall stock view, with the same parameter order,
         /// over location and non-location stock rows.
         /// </summary>
         public string GetLocationandNONLocationStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
         {
             IStockPositionDAL stockPositionDal = new StockPositionDAL();
             ICommonFunctionFrameDAL functionDAL = new CommonFunctionFrameDAL();
             try
             {
                 string _locationandnonlocationstock = "";
                 if (!Count)
                 {
                     List<LocationandNonLocationStockDTO> overallreport = stockPositionDal.GetLocationandNONLocationStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                     _locationandnonlocationstock = functionDAL.SerializeJson(overallreport);
                 }
                 else
                 {
                     //count
                     List<LocationandNonLocationStockDTO> overallreport = stockPositionDal.GetLocationandNONLocationStockReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                     // An empty list would throw here, as in the two methods above.
                     _locationandnonlocationstock = (overallreport[0]).NumberOfRecords.ToString();

                 }
                 return _locationandnonlocationstock;
             }
             catch (Exception exception)
             {
                 throw (exception);
             }
             finally
             {
                 stockPositionDal = null;
                 functionDAL = null;
             }
         }


    }
}

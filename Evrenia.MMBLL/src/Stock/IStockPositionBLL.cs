/*
 * Declares the stock position contract: one save that returns bool and a set of report queries
 * that return strings. The save accepts StockTag and GenericDal as optional trailing arguments,
 * defaulting to 0 and null. The reports mostly follow the ledger contract's shape of optional
 * Type, FirstNumber, MaxResult, criteria, login and a Count flag defaulting to false, with
 * exceptions noted on their members.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using System.ServiceModel;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.Stock
{
    public interface IStockPositionBLL
    {
        /// <summary>
        /// Save StockPositionDTO
        /// </summary>
        /// <param name="StockPositionDTOs">IList<StockPositionDTO></param>
        /// <param name="LoginDTO">LoginDTO</param>
        /// <returns>bool</returns>
        [OperationContract]
        bool StockPositionSave(List<StockPositionDTO> StockPositionDTOs, LoginDTO LoginDTO, int StockTag = 0, IGenericLazyLoadingFrameDAL GenericDal = null);

        /// <summary>
        /// Not paged: all input comes through the criteria and the login.
        /// </summary>
        [OperationContract]
        string GetItemPositionForQuantity(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);

        [OperationContract]
        string StockAgeingDetailReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string StockAgeingSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Looks up by a single ItemId, with no criteria or paging.
        /// </summary>
        [OperationContract]
        string GetStockPositionItemWhereUsed(int ItemId, LoginDTO LoginDTO);

        [OperationContract]
        string GetNonMovingReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetLotWiseStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Takes a leading Type, like the two ageing reports and the non-moving report.
        /// </summary>
        [OperationContract]
        string GetDaySalesInventoryPosition(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetMonthWiseStockLedgerReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetBatchWiseRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        [OperationContract]
        string GetLineWiseLotStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);

        /// <summary>
        /// Orders its arguments differently from every other report here: Type, CriteriaDTO and
        /// LoginDTO come before FirstNumber and MaxResult. Positional callers must follow this
        /// order or the values land in the wrong parameters.
        /// </summary>
        [OperationContract]
        string GetStockVendorReport(int Type, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, int FirstNumber, int MaxResult, bool Count = false);

        [OperationContract]
        string GetOverallStockView(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        [OperationContract]
        string GetLocationandNONLocationStockReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}

/*
 * Declares two bin queries, empty storage bins and a stock ledger bin report, that take
 * FirstNumber and MaxResult with criteria and a login.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.BinMaster;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace TalraVia.CustomCode.Bin
{
    public interface IBinDAL
    {
        /// <summary>
        /// Count defaults to false, so callers that leave it off pass false.
        /// </summary>
        List<StorageBinDTO> GetEmptyStorageBin(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
        List<StockLedgerBINReportDTO> GetStockLedgerBINReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false);
    }
}

/*
 * Returns the gate entry register report as JSON, or only its total record count when Count is
 * true. Both paths pass the same type, paging and criteria arguments to
 * GateEntryRegisterReportDAL. They run after a lazy-loading NHibernate unit of work is opened from
 * the login. That unit of work is committed once the result string is built, and it is rolled back
 * on any exception before the exception is rethrown.
 */
using System;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.GateEntry;
using System.Collections.Generic;
using TalraVia.CustomCode.GateEntryRegister;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

namespace Evrenia.MMBLL.GateEntryRegister
{
    public class GateEntryRegisterReportBLL : IGateEntryRegisterReportBLL
    {
        public string GetGateEntryRegister(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL TransactionScope = null;
            ICommonFunctionFrameDAL commonFunctionFrameDal = new CommonFunctionFrameDAL();
            IGateEntryRegisterReportDAL GateEntryRegisterReportDAL = new GateEntryRegisterReportDAL();
            try
            {
                string jsonResults = "";
                TransactionScope = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                if (Count == false)
                {
                    // The call without the Count argument returns the rows of the requested page,
                    // which are serialized as a JSON array.
                    List<GateEntryRegisterDTO> list = GateEntryRegisterReportDAL.GetGateEntryRegister(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    jsonResults = commonFunctionFrameDal.SerializeJson<List<GateEntryRegisterDTO>>(list);
                }
                else
                {
                    List<GateEntryRegisterDTO> list = GateEntryRegisterReportDAL.GetGateEntryRegister(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // In count mode the total is read from NumberOfRecords on the first returned
                    // row, and only that number is returned as a string. An empty list makes
                    // list[0] throw, which leads to the rollback in the catch block.
                    jsonResults = list[0].NumberOfRecords.ToString();
                }
                TransactionScope.Commit();
                return jsonResults;
            }
            catch (Exception ExceptionType)
            {
                // TransactionScope is still null if opening the unit of work itself failed, so
                // there is nothing to roll back then.
                if (TransactionScope != null)
                {
                    TransactionScope.Rollback();
                }
                throw ExceptionType;
            }
            finally
            {
                TransactionScope = null;
                commonFunctionFrameDal = null;
                GateEntryRegisterReportDAL = null;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using Evrenia.CRMDAL.DTO.Action;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.CRMDAL.CustomeCode.Action
{
    /// <summary>
    /// Reads of the activity entries (TACTION).
    /// </summary>
    public class ActionDAL : IActionDAL
    {
        public List<ActivityRegisterDTO> GetActivityRegisterReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL Generic = null;
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // A PeriodFrom* criterion is a lower bound and PeriodTo* an upper one, so the day
                // asked for is compared with the other end of the entry's period: the entry covers
                // the day when it ends on or after it and starts on or before it.
                string Sql = CommonFunction.ApplyCriteria(@"SELECT a.TACTIONID AS ActionId, a.PERSONID AS PersonId, a.VERSION AS TActionVersion,
                    a.TRANSACTIONNUMBER AS TActionTransactionNumber, a.PERIODFROM AS TActionPeriodFrom, a.PERIODTO AS TActionPeriodTo
                    FROM TACTION a WHERE 1 = 1",
                    new string[,] { { "OUId", "a.ORGANIZATIONUNITID" }, { "PersonId", "a.PERSONID" }, { "Status", "a.STATUS" },
                        { "PeriodFromDate", "a.PERIODTO" }, { "PeriodToDate", "a.PERIODFROM" } }, CriteriaDTO, LoginDTO);
                Generic = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                return Generic.ExceuteSelectQuery<ActivityRegisterDTO>(Sql + " ORDER BY a.TACTIONID", LoginDTO, FirstNumber, MaxResult);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (Generic != null)
                {
                    Generic.CloseConnection();
                }
            }
        }
    }
}

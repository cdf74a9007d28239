/*
 * Produces the margin summary report by passing every argument unchanged to MarginSummaryReportNew
 * and returning its string, rethrowing any exception it raises.
 */
using System;

using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.Register
{
    public partial class RegisterBLL : IRegisterBLL
    {
        public string MarginSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonBLL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                // FirstNumber, MaxResult and the Count flag are forwarded without checks, so their
                // ranges are handled inside MarginSummaryReportNew.
                return MarginSummaryReportNew(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
            }
            catch (Exception ex)
            {
                // Rollback is attempted only when a data-access object is held here.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw (ex);
            }
            finally
            {
                // The finally block runs on both the return and the rethrow path.
                CommonBLL = null;
                GenericLazyLoadingFrameDAL = null;
            }
        }
    }
}

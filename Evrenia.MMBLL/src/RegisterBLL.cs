using System ;
using System . Collections . Generic ;
using System . Data ;
using System . Globalization ;
using System . Linq ;
using System . ServiceModel ;
using System . Text ;
using Evrenia . FrameworkDAL ;
using Evrenia . FrameworkDAL . CustomCode ;
using Evrenia . FrameworkDAL . CustomCode . GenericClass ;
using Evrenia . FrameworkDAL . CustomCode . GenericClass . CommonFunction ;
using Evrenia . FrameworkDAL . DTO ;
using Evrenia . FrameworkDAL . DTO . Criteria ;
using Evrenia . FrameworkDAL . DTO . Login ;
namespace Evrenia . MMBLL . Register
{
    /// <summary>
    /// This class implements all the business logic defined in the IRegisterBLL interface.
    /// </summary>
    public partial class RegisterBLL : IRegisterBLL
    {
        #region Public Methods 


        /// <summary>
        /// This procedure is used to get margin detail report.
        /// </summary>
        /// <param name="Type">The report type.</param>
        /// <param name="FirstNumber">First number</param>
        /// <param name="MaxResult">Maximum Result</param>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <param name="Count">if set to <c>true</c> [count].</param>
        /// <returns></returns>
        public string MarginDetailReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL ObjCommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL ObjSession = default;

            try
            {
                // All report work is passed to MarginDetailReportNew with every argument
                // unchanged, so the paging values, the criteria and the Count flag keep the
                // meaning that routine gives them, and its result is returned as is.
                return MarginDetailReportNew(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);

            }
            catch (Exception ExceptionalError)
            {
                // Rollback is attempted only when a session object exists, so a failure before any
                // session is opened rethrows without touching the data layer.
                if (ObjSession != null)
                {
                    ObjSession.Rollback();
                }

                // The caught exception is always rethrown after any rollback, so callers never
                // receive a partial report.
                throw ExceptionalError;
            }
            finally
            {
                // The finally block runs on both the success and failure paths, so both local
                // references are cleared either way.
                ObjCommonFunctionFrameDAL = null;
                ObjSession = null;
            }
        }

        #endregion
    }
}

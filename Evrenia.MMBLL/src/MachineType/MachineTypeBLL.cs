/*
 * Returns the machine details used in production planning as a JSON string. The method passes the
 * process id, work center id and login straight to the machine-type DAL, which runs the query. The
 * method then serializes the resulting list with the common function helper, so any filtering on
 * the two ids happens inside the DAL.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.MachineType;
using TalraVia.DTO.Machine;
using TalraVia.Poco;
#endregion
namespace Evrenia.MMBLL.MachineType
{
    public class MachineTypeBLL : IMachineTypeBLL
    {
        /// <summary>
        /// Gets the machine details for production plan.
        /// </summary>
        /// <param name="ProcessId">The process id.</param>
        /// <param name="WorkCenterId">The work center id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns>System.String.</returns>
        public string GetMachineDetailsForProductionPlan(int ProcessId, int WorkCenterId, LoginDTO LoginDTO)
        {
            //declarations
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IMachineTypeDAL MachineDAL = new TalraVia.CustomCode.MachineType.MachineTypeDAL();
            try
            {
                // Both ids are forwarded without checks, so zero or unknown ids are handled
                // however the DAL handles them.
                List<MachineDetailDTO> MachineDetails = MachineDAL.GetMachineDetailsForProductionPlan(ProcessId, WorkCenterId, LoginDTO);
                // The serialization runs inside the return expression, before the finally block
                // clears the helpers.
                return CommonFunctionDAL.SerializeJson<List<MachineDetailDTO>>(MachineDetails);
            }
            catch (Exception)
            {
                // Exceptions are passed on unchanged with their stack trace.
                throw;
            }
            finally
            {
                CommonFunctionDAL = null;
                MachineDAL = null;
            }
        }
    }
}

/*
 * Loads the process operations that match the caller's criteria, converts the rows into pick-list
 * DTOs and returns them as JSON. Both helpers are created fresh on each call and cleared in the
 * finally block.
 */
using System;
using System.Collections.Generic;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.ProcessOperation;
using TalraVia.Poco;

namespace Evrenia.MMBLL.ProcessOperation
{
    /// <summary>
    /// Business-layer service that lists process operations for selection controls.
    /// </summary>
    public class ProcessOperationBLL : IProcessOperationBLL
    {
        /// <summary>
        /// Returns the operations matching the criteria as JSON, loading only Id, Code and Name,
        /// with no paging (-1, -1) and no sort applied here.
        /// </summary>
        public string GetSelectListProcessOperation(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();

            IEnumerable<ProcessOperationPicklistDTO> ResultDTO = null;
            try
            {
                List<TalraVia.Poco.ProcessOperation> ProcessOperationArray = new List<TalraVia.Poco.ProcessOperation>();
                // The empty list created above is replaced by this result, so it only ever holds
                // the loaded rows.
                ProcessOperationArray = IGenericFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.ProcessOperation>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);
                // The conversion sees only the three fields loaded above, so a new pick-list field
                // must also be added to that field string.
                ResultDTO = ICommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ProcessOperationPicklistDTO>(ProcessOperationArray);
                return ICommonFunctionFrameDAL.SerializeJson(ResultDTO);
            }
            catch (Exception exec)
            {
                // throw exec resets the stack trace to this method. Unlike the save and delete
                // paths, there is no session to roll back here.
                throw exec;
            }
            finally
            {
                // These assignments run after the return value has been computed, so clearing
                // ResultDTO does not affect the JSON already returned.
                ICommonFunctionFrameDAL = null;
                IGenericFrameDAL = null;
                ResultDTO = null;
            }
        }
    }
}

/*
 * Serves two reads of the process master: a picklist of processes returned as JSON, and the code
 * of the most recently created process. The picklist path loads a fixed set of fields through the
 * generic criteria DAL, maps the entities to picklist DTOs, sorts them by name and serializes
 * them. The latest-code path runs a raw SQL query in a lazy-loading DAL, commits on success and
 * rolls back before rethrowing on failure. Neither method keeps state between calls, and each
 * builds its own DAL objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.CustomCode.Process;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Process;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using NHibernate.Transform;
using NHibernate.Criterion;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
namespace Evrenia.MMBLL.Process
{
    public class ProcessBLL : IProcessBLL
    {
        public string GetSelectListProcess(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IEnumerable<ProcessPicklistDTO> ResultDTO = null;
            try
            {
                List<TalraVia.Poco.Process> ProcessArray = new List<TalraVia.Poco.Process>();
                // Only the listed fields are loaded, filtered by the caller's criteria and login.
                ProcessArray = IGenericFrameDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Process>("Id,Code,Name,RateType,Charges,RatePer", -1, -1, LoginDTO, CriteriaDTO, null);
                ResultDTO = ICommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ProcessPicklistDTO>(ProcessArray);
                // Sorting happens in memory after conversion, using the default string comparer,
                // so null names come first.
                ResultDTO = ResultDTO.OrderBy(o => o.Name).ToList();
                return ICommonFunctionFrameDAL.SerializeJson(ResultDTO);
            }
            catch (Exception exec)
            {
                throw exec;
            }
            finally
            {
                IGenericFrameDAL = null;
                ICommonFunctionFrameDAL = null;
                ResultDTO = null;
            }
        }
        public string LastProcessFromProcessMaster(LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            string Query = "";
            string Result = "";
            try
            {
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false,false);
                // The subquery finds the latest creation time among rows whose processid is not
                // -1. The outer query takes the largest process code among rows created at exactly
                // that time, so if two processes share the latest createdon, the higher code wins.
                Query = @"SELECT Max(processcode)
            FROM mprocess a,
                   (SELECT Max(createdon) CREATEDON
                    FROM mprocess
                    WHERE processid<>- 1) sub
            WHERE  1 = 1
                   AND a.createdon = sub.createdon
                   AND a.processid<>- 1  ";

                IList List = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery(Query, LoginDTO, -1, -1, null);
                // With no rows, the aggregate can still come back as one null row; that row is
                // skipped along with an empty list.
                if (List.Count > 0 && List[0] != null)
                {
                    Result = List[0].ToString();
                }

                // Commit runs even though the query only reads. Result stays empty when no row
                // qualifies.
                IGenericLazyLoadingFrameDAL.Commit();
                return Result;
            }
            catch (Exception exec)
            {
               

                if (IGenericLazyLoadingFrameDAL != null)
                {
                    // Rollback runs only if the DAL was constructed. If the constructor itself
                    // threw, the variable is still null and the exception is simply rethrown.
                    IGenericLazyLoadingFrameDAL.Rollback();
                }

                throw exec;
            }
            finally
            {
                IGenericLazyLoadingFrameDAL = null;
                Query = "";
                Result = "";
            }

        }
    }
}

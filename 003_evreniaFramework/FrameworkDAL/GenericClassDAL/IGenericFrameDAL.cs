using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.GenericClassDAL
{
    /// <summary>
    /// Generic data access on mapped Pocos, each call in a session of its own.
    /// </summary>
    public interface IGenericFrameDAL
    {
        /// <summary>
        /// Loads only the named fields (comma separated Poco properties) of the Pocos that match
        /// the criteria, skipping FirstNumber rows and taking MaxResult rows; -1 takes all.
        /// </summary>
        List<T> GetGenericCriteriaLoadFields<T>(string Fields, int FirstNumber, int MaxResult, LoginDTO LoginDTO, CriteriaDTO CriteriaDTO, EventLogDTO EventLogDTO = null);
    }
}

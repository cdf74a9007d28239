using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.GenericBusinessLayer
{
    /// <summary>
    /// Records of any mapped entity, named by its class name in any letter case (INDENT,
    /// JOBCARD, CODEDEFINE), given as the JSON of the entity's DTO (its name with "DTO").
    /// </summary>
    public interface IGenericBusinessBLL
    {
        /// <summary>The record of the id as JSON; NotFoundException where there is none.</summary>
        string GetGenericId(string EntityName, int Id, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>The records whose field matches the value, as a JSON list.</summary>
        string GetGenericCondition(string EntityName, string FieldName, object FieldValue, OperationType OperationType, LoginDTO LoginDTO);
    }
}

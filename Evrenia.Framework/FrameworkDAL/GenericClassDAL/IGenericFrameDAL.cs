using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.GenericClassDAL
{
    /// <summary>
    /// Generic data access on mapped Pocos, each call in a session of its own, committed at its
    /// end. The members work as those of the same name on IGenericLazyLoadingFrameDAL.
    /// </summary>
    public interface IGenericFrameDAL
    {
        /// <summary>
        /// Loads only the named fields (comma separated Poco properties) of the Pocos that match
        /// the criteria, skipping FirstNumber rows and taking MaxResult rows; -1 takes all.
        /// </summary>
        List<T> GetGenericCriteriaLoadFields<T>(string Fields, int FirstNumber, int MaxResult, LoginDTO LoginDTO, CriteriaDTO CriteriaDTO, EventLogDTO EventLogDTO = null);
        /// <summary>As GetGenericCriteriaLoadFields, ordered by OrderBy ("Field" or "Field_desc").</summary>
        List<T> GetGenericCriteriaLoadFieldsOrderBy<T>(string Fields, string OrderBy, int FirstNumber, int MaxResult, LoginDTO LoginDTO, CriteriaDTO CriteriaDTO, EventLogDTO EventLogDTO = null);
        /// <summary>The number of distinct values of the field among the Pocos that match the criteria.</summary>
        int GetGenericCriteriaLoadRecordsCount<T>(string Field, LoginDTO LoginDTO, CriteriaDTO CriteriaDTO);
        /// <summary>The whole Pocos that match the criteria.</summary>
        List<T> GetGenricCriteria<T>(CriteriaDTO CriteriaDTO, int FirstNumber, int MaxResult, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>The Poco of the id, or null.</summary>
        T Get<T>(object Id, LoginDTO LoginDTO = null, EventLogDTO EventLogDTO = null);

        /// <summary>Runs SQL that changes data; returns the rows affected.</summary>
        int ExceuteQuery(string Sql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>As ExceuteQuery.</summary>
        int ExceuteUpdateQuery(string Sql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>Runs a SQL select; each row becomes a T by column alias.</summary>
        List<T> ExceuteSelectQuery<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>As ExceuteSelectQuery, the page size named MaximumResult.</summary>
        List<T> ExceuteSelectQuery<T>(string Sql, LoginDTO LoginDTO, long MaximumResult, int FirstNumber = -1);
        /// <summary>Runs a SQL select; a row is its one value, or an object[] where it has several columns.</summary>
        IList ExceuteSelectQuery(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>As ExceuteSelectQuery.</summary>
        List<T> GetDistinctFieldsFromEachTableQuerySelectList<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>The value of a one-aggregate SQL select, else the number of rows it returns.</summary>
        int TotalCountSql(string Sql, LoginDTO LoginDTO, bool IsSql = true);

        /// <summary>Runs an HQL select of Pocos.</summary>
        IList<T> GetGenericCriteriaLoadQuery<T>(string Hql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>Runs an HQL select; aliased fields fill T's properties of the same name.</summary>
        List<T> GetDistinctFieldsFromEachTableQuery<T>(string Hql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>As GetDistinctFieldsFromEachTableQuery, taking the first MaxResult rows.</summary>
        List<T> GetDistinctFieldsFromEachTableQuery<T>(string Hql, int MaxResult, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>Runs an HQL update or delete; returns the rows affected.</summary>
        int ExceuteUpdateHqlQuery(string Hql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>As TotalCountSql, for HQL.</summary>
        int TotalCount(string Hql, LoginDTO LoginDTO, bool IsSql = false);
    }
}

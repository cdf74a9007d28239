using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass
{
    /// <summary>
    /// Data access that keeps one session and one transaction across calls, from the first call
    /// until Commit, Rollback or CloseConnection; a call after that starts a new unit of work.
    /// SQL members take the given SQL; the Hql members take HQL on the mapped Pocos. Paging:
    /// FirstNumber rows are skipped and MaxResult rows taken; -1 (or 0) takes all.
    /// </summary>
    public interface IGenericLazyLoadingFrameDAL
    {
        /// <summary>Commits the unit of work and closes the session.</summary>
        void Commit();
        /// <summary>Rolls the unit of work back and closes the session.</summary>
        void Rollback();
        /// <summary>Closes the session; work not committed is rolled back.</summary>
        void CloseConnection();
        /// <summary>Writes the pending changes of the session to the database, inside the transaction.</summary>
        void SessionFlush();

        /// <summary>Runs SQL that changes data; returns the rows affected.</summary>
        int ExceuteQuery(string Sql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>As ExceuteQuery.</summary>
        int ExceuteQueryWithoutReplace(string Sql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>As ExceuteQuery, for the workflow tables.</summary>
        int ExceuteQueryForActiviti(string Sql, LoginDTO LoginDTO);
        /// <summary>As ExceuteQuery.</summary>
        int ExceuteUpdateQuery(string Sql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);

        /// <summary>Runs a SQL select; each row becomes a T whose properties take the columns of the same alias.</summary>
        List<T> ExceuteSelectQuery<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>Runs a SQL select; a row is its one value, or an object[] where it has several columns.</summary>
        IList ExceuteSelectQuery(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>As ExceuteSelectQuery.</summary>
        List<T> ExceuteSelectQuerySameSession<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>As ExceuteSelectQuery.</summary>
        IList ExceuteSelectQuerySameSession(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>As ExceuteSelectQuery; LogMode writes the SQL to the trace.</summary>
        List<T> ExceuteSelectQueryNew<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, bool LogMode = false);
        /// <summary>As ExceuteSelectQuery.</summary>
        IEnumerable<T> ExceuteSelectQueryEnum<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>
        /// As ExceuteSelectQuery, binding the named parameters of the SQL from rows of
        /// { name, type, value }.
        /// </summary>
        List<T> ExceuteSelectQueryParameter<T>(string Sql, string[,] Parameters, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>
        /// As ExceuteSelectQuery, after adding the criteria to the SQL as "and column ..." with
        /// bound values; ColumnMap rows are { field, type, column }. GroupBy, Having and OrderBy
        /// follow the conditions where given.
        /// </summary>
        List<T> ExceuteSelectQueryParameter<T>(string Sql, CriteriaDTO CriteriaDTO, string[,] ColumnMap, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null, string OrderBy = "", string GroupBy = "", string Having = "");

        /// <summary>
        /// The value of a SQL select whose one column is an aggregate (count, sum, max, ...),
        /// else the number of rows the select returns.
        /// </summary>
        int TotalCountSql(string Sql, LoginDTO LoginDTO, bool IsSql = true);
        /// <summary>As TotalCountSql.</summary>
        int TotalCountSqlSameSession(string Sql, LoginDTO LoginDTO, bool IsSql = true);
        /// <summary>As TotalCountSql; LogMode writes the SQL to the trace.</summary>
        int TotalCountSqlNew(string Sql, LoginDTO LoginDTO, bool IsSql = true, bool LogMode = false);
        /// <summary>As TotalCountSql, for the workflow tables.</summary>
        int TotalCountForActiviti(string Sql, LoginDTO LoginDTO);
        /// <summary>The first column of the first row of a SQL select as a number; 0 where there is none.</summary>
        int FindSingleFieldValueFromSqlQuery(string Sql, LoginDTO LoginDTO);
        /// <summary>As TotalCountSql, for HQL.</summary>
        int TotalCount(string Hql, LoginDTO LoginDTO, bool IsSql = false);

        /// <summary>Runs an HQL select of Pocos.</summary>
        IList<T> GetGenericCriteriaLoadQuery<T>(string Hql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>Runs an HQL select; aliased fields fill T's properties of the same name, else the rows are Pocos.</summary>
        List<T> GetDistinctFieldsFromEachTableQuery<T>(string Hql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>As GetDistinctFieldsFromEachTableQuery, taking the first MaxResult rows.</summary>
        List<T> GetDistinctFieldsFromEachTableQuery<T>(string Hql, int MaxResult, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>As GetDistinctFieldsFromEachTableQuery.</summary>
        List<T> GetDistinctFieldsFromEachTableQuerySameSession<T>(string Hql, LoginDTO LoginDTO);
        /// <summary>As GetDistinctFieldsFromEachTableQuery.</summary>
        IList<T> GetDistinctFieldsFromEachTableFutureLoadQuery<T>(string Hql, LoginDTO LoginDTO);
        /// <summary>As GetDistinctFieldsFromEachTableQuery.</summary>
        List<T> GetDistinctFieldsFromEachTableFutureLoadQuery<T>(string Hql, LoginDTO LoginDTO, int FirstNumber, int MaxResult, EventLogDTO EventLogDTO = null);
        /// <summary>Runs an HQL update or delete; returns the rows affected.</summary>
        int ExceuteHqlQuery(string Hql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>As ExceuteHqlQuery.</summary>
        int ExceuteUpdateHqlQuery(string Hql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);

        /// <summary>The Poco of the id, or null.</summary>
        T Get<T>(object Id, LoginDTO LoginDTO = null, EventLogDTO EventLogDTO = null);
        /// <summary>As Get.</summary>
        T GetSamSession<T>(object Id, LoginDTO LoginDTO);
        /// <summary>The Pocos whose field (a dotted path for a reference) matches the value.</summary>
        IList<T> GetCondition<T>(string FieldName, object FieldValue, OperationType OperationType, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null);
        /// <summary>Every Poco of the type.</summary>
        List<T> LoadAllRecordsFromTable<T>(LoginDTO LoginDTO);
        /// <summary>As IGenericFrameDAL.GetGenericCriteriaLoadFields, in this session.</summary>
        List<T> GetGenericCriteriaLoadFields<T>(string Fields, int FirstNumber, int MaxResult, LoginDTO LoginDTO, CriteriaDTO CriteriaDTO, EventLogDTO EventLogDTO = null);

        /// <summary>Inserts the Poco.</summary>
        void Save<T>(T Poco, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>As Save.</summary>
        void SaveWithoutEvent<T>(T Poco, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>As Save.</summary>
        void SaveWithoutWorkFlow<T>(T Poco, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>Inserts the Poco, or updates the row of its id where there is one.</summary>
        void SaveOrUpdate<T>(T Poco, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>As SaveOrUpdate.</summary>
        void SaveOrUpdateGeneric<T>(T Poco, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>As SaveOrUpdate.</summary>
        void SaveOrUpdateWithoutWorkFlow<T>(T Poco, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);
        /// <summary>Deletes the Poco of the id; NotFoundException where there is none.</summary>
        void Delete<T>(object Id, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null);

        /// <summary>Reserves Count consecutive numbers of the key (at least one).</summary>
        AutoNumberDTO GetNumber(int Count, string Key, LoginDTO LoginDTO);
        /// <summary>
        /// Fills the standard fields of the Poco from the login: CreatedBy and CreatedOn where
        /// empty, ModifiedBy and ModifiedOn always; with AssignUnit also OU and Period where empty.
        /// </summary>
        T StandardFieldAssiging<T>(string Key, T Poco, LoginDTO LoginDTO, bool AssignUnit = false);
        /// <summary>As StandardFieldAssiging.</summary>
        T StandardFieldAssiging<T>(string Key, string EntityName, T Poco, LoginDTO LoginDTO, bool AssignUnit = false);

        /// <summary>Gives the Poco the next code of the key, led by its code category's CategoryCode.</summary>
        T AssignCode<T>(string Key, T Poco, LoginDTO LoginDTO);
        /// <summary>Refuses (FoundException) the same request of the same user sent again within minutes.</summary>
        void CheckIdempotent(object Poco, System.Type Type, LoginDTO LoginDTO);
        /// <summary>Deletes the workflow status rows of the document of the type; returns the rows deleted.</summary>
        int RemoveWorkFlow(int DocumentId, System.Type Type, LoginDTO LoginDTO);
        /// <summary>The Pocos of a type known at run time that match the criteria.</summary>
        IList GetGenricCriteria(CriteriaDTO CriteriaDTO, int FirstNumber, int MaxResult, System.Type Type, LoginDTO LoginDTO);
    }
}

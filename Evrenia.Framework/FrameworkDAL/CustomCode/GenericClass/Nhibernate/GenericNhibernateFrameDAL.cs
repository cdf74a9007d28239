/*
 * Gives one-shot versions of the lazy-loading data access. Each public member runs a single call
 * on a new GenericNhibernateLazyLoadingFrameDAL through Run, which commits when the call returns
 * and rolls back and rethrows when it throws. No session or transaction outlives a call, so
 * returned Pocos are detached once the member returns. The EventLogDTO parameters are accepted but
 * are not passed to the inner calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate
{
    /// <summary>
    /// Generic data access on mapped Pocos through NHibernate; every call opens its own session
    /// and transaction, commits at its end (rolls back where it fails) and closes them.
    /// </summary>
    public class GenericNhibernateFrameDAL : IGenericFrameDAL
    {
        /// <summary>
        /// Runs the work in a unit of work of its own.
        /// </summary>
        static R Run<R>(LoginDTO LoginDTO, Func<GenericNhibernateLazyLoadingFrameDAL, R> Work)
        {
            // A fresh instance for each call. Its session opens lazily on the first data access
            // inside Work, so a Work that touches nothing opens no connection.
            GenericNhibernateLazyLoadingFrameDAL dal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
            try
            {
                // The result must be fully read before Commit closes the session; the inner
                // members return lists that are already materialised.
                R result = Work(dal);
                // Commit also closes the session and transaction in its finally block, so nothing
                // is left open after a successful call.
                dal.Commit();
                return result;
            }
            catch (Exception)
            {
                // Rollback also closes the session. The bare throw then rethrows Work's exception
                // with its stack, but an exception thrown by Rollback itself would propagate
                // instead.
                dal.Rollback();
                throw;
            }
        }

        public List<T> GetGenericCriteriaLoadFields<T>(string Fields, int FirstNumber, int MaxResult, LoginDTO LoginDTO, CriteriaDTO CriteriaDTO, EventLogDTO EventLogDTO = null)
        {
            // A null order makes LoadFields add no ORDER BY, so the database decides the row
            // order.
            return Run(LoginDTO, dal => dal.LoadFields<T>(Fields, null, FirstNumber, MaxResult, CriteriaDTO));
        }

        public List<T> GetGenericCriteriaLoadFieldsOrderBy<T>(string Fields, string OrderBy, int FirstNumber, int MaxResult, LoginDTO LoginDTO, CriteriaDTO CriteriaDTO, EventLogDTO EventLogDTO = null)
        {
            return Run(LoginDTO, dal => dal.LoadFields<T>(Fields, OrderBy, FirstNumber, MaxResult, CriteriaDTO));
        }

        public int GetGenericCriteriaLoadRecordsCount<T>(string Field, LoginDTO LoginDTO, CriteriaDTO CriteriaDTO)
        {
            // Counts the distinct values of Field among the matching Pocos, not the rows.
            return Run(LoginDTO, dal => dal.CountFields<T>(Field, CriteriaDTO));
        }

        public List<T> GetGenricCriteria<T>(CriteriaDTO CriteriaDTO, int FirstNumber, int MaxResult, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            return Run(LoginDTO, dal => dal.Criteria<T>(CriteriaDTO, FirstNumber, MaxResult));
        }

        public T Get<T>(object Id, LoginDTO LoginDTO = null, EventLogDTO EventLogDTO = null)
        {
            // The login may be null here; it is passed as is to the constructor, which opens the
            // session with it.
            return Run(LoginDTO, dal => dal.Get<T>(Id, LoginDTO));
        }

        public int ExceuteQuery(string Sql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            return Run(LoginDTO, dal => dal.ExceuteQuery(Sql, LoginDTO));
        }

        public int ExceuteUpdateQuery(string Sql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            // Makes the same inner call as ExceuteQuery, so updates and any other statements run
            // the same way.
            return Run(LoginDTO, dal => dal.ExceuteQuery(Sql, LoginDTO));
        }

        public List<T> ExceuteSelectQuery<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            return Run(LoginDTO, dal => dal.ExceuteSelectQuery<T>(Sql, LoginDTO, FirstNumber, MaxResult));
        }

        public List<T> ExceuteSelectQuery<T>(string Sql, LoginDTO LoginDTO, long MaximumResult, int FirstNumber = -1)
        {
            // Reorders the arguments for the int overload. A MaximumResult of 0 or less returns
            // every row after FirstNumber.
            return ExceuteSelectQuery<T>(Sql, LoginDTO, FirstNumber, (int)MaximumResult);
        }

        public IList ExceuteSelectQuery(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            return Run(LoginDTO, dal => dal.ExceuteSelectQuery(Sql, LoginDTO, FirstNumber, MaxResult));
        }

        public List<T> GetDistinctFieldsFromEachTableQuerySelectList<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            // Runs SQL, not HQL, by way of ExceuteSelectQuery<T>.
            return ExceuteSelectQuery<T>(Sql, LoginDTO, FirstNumber, MaxResult);
        }

        public int TotalCountSql(string Sql, LoginDTO LoginDTO, bool IsSql = true)
        {
            // IsSql is not passed on. TotalCountSql wraps the query in a count unless its one
            // column is already an aggregate.
            return Run(LoginDTO, dal => dal.TotalCountSql(Sql, LoginDTO));
        }

        public IList<T> GetGenericCriteriaLoadQuery<T>(string Hql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            return Run(LoginDTO, dal => dal.GetGenericCriteriaLoadQuery<T>(Hql, LoginDTO, FirstNumber, MaxResult));
        }

        public List<T> GetDistinctFieldsFromEachTableQuery<T>(string Hql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            return Run(LoginDTO, dal => dal.GetDistinctFieldsFromEachTableQuery<T>(Hql, LoginDTO, FirstNumber, MaxResult));
        }

        public List<T> GetDistinctFieldsFromEachTableQuery<T>(string Hql, int MaxResult, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            // A FirstNumber of -1 skips no rows.
            return GetDistinctFieldsFromEachTableQuery<T>(Hql, LoginDTO, -1, MaxResult, EventLogDTO);
        }

        public int ExceuteUpdateHqlQuery(string Hql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            // ExceuteHqlQuery flushes first, but the session is new, so there is nothing pending
            // to flush.
            return Run(LoginDTO, dal => dal.ExceuteHqlQuery(Hql, LoginDTO));
        }

        public int TotalCount(string Hql, LoginDTO LoginDTO, bool IsSql = false)
        {
            // IsSql is not passed on; the text is always run as HQL.
            return Run(LoginDTO, dal => dal.TotalCount(Hql, LoginDTO));
        }
    }
}

/*
 * Runs SQL, HQL and criteria queries, and saves and deletes Pocos, on one NHibernate session and
 * transaction. Session() opens them on the first call, and Commit, Rollback or CloseConnection
 * close them. SQL members build a DbCommand through Command, which flushes pending Poco changes
 * first and enlists the command in the same transaction; Read and Fill then turn the rows into Ts
 * by column name. HQL members go through HqlQuery, and criteria members go through
 * HqlCriteriaBuilder. After a close, the next call opens a new session; GetNumber alone works in a
 * session of its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Engine;
using NHibernate.Metadata;
using NHibernate.Transform;

namespace Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate
{
    /// <summary>
    /// Data access through NHibernate that keeps one session and one transaction, opened by the
    /// first call, until Commit, Rollback or CloseConnection. SQL runs on the session's connection
    /// inside its transaction, after the session's pending changes are flushed.
    /// </summary>
    public partial class GenericNhibernateLazyLoadingFrameDAL : IGenericLazyLoadingFrameDAL, UnitOfWork.IUnitOfWork
    {
        /// <summary>
        /// Opens every session of this instance. It is also the fallback login for
        /// StandardFieldAssiging, GetNumber and CheckIdempotent when they are given a null login.
        /// </summary>
        readonly LoginDTO loginDTO;
        readonly bool showQueries;
        /// <summary>
        /// Null between units of work. Only Session() sets these two fields, and only Close clears
        /// them, always together, so a non-null transaction belongs to the current session.
        /// </summary>
        ISession session;
        ITransaction transaction;

        /// <summary>
        /// Work for the login's database. bShowHQLQueries writes each query to the trace;
        /// Reportable marks work that only reads.
        /// </summary>
        public GenericNhibernateLazyLoadingFrameDAL(LoginDTO LoginDTO, bool bShowHQLQueries = false, bool Reportable = false)
        {
            loginDTO = LoginDTO;
            showQueries = bShowHQLQueries;
            this.Reportable = Reportable;
        }

        /// <summary>
        /// As the constructor above; the export flag makes no difference to the data access.
        /// </summary>
        public GenericNhibernateLazyLoadingFrameDAL(LoginDTO LoginDTO, bool? Exportable, bool Reportable) : this(LoginDTO, false, Reportable)
        {
        }

        public bool Reportable { get; private set; }

        #region Unit of work
        /// <summary>
        /// The open session, opening it and beginning its transaction where none is open.
        /// </summary>
        ISession Session()
        {
            // The first data call of a unit of work opens the session for loginDTO and begins its
            // transaction. Later calls reuse both until Close clears them.
            if (session == null)
            {
                session = NHibernateSessionFactory.OpenSession(loginDTO);
                transaction = session.BeginTransaction();
            }
            return session;
        }

        public void Commit()
        {
            try
            {
                // With no session open, this only runs Close. A transaction that is no longer
                // active is not committed again.
                if (transaction != null && transaction.IsActive)
                {
                    transaction.Commit();
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The finally block closes the session and transaction even when the commit
                // throws, so the next call starts a new unit of work.
                Close();
            }
        }

        public void Rollback()
        {
            try
            {
                if (transaction != null && transaction.IsActive)
                {
                    transaction.Rollback();
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Close();
            }
        }

        public void CloseConnection()
        {
            // Goes through Rollback, so closing discards whatever has not been committed.
            Rollback();
        }

        public void SessionFlush()
        {
            // Opens a session first when none is open, so a flush can start a unit of work.
            Session().Flush();
        }

        void Close()
        {
            // The transaction is disposed before the session that owns it.
            if (transaction != null)
            {
                transaction.Dispose();
                transaction = null;
            }
            if (session != null)
            {
                session.Dispose();
                session = null;
            }
        }
        #endregion

        #region SQL
        /// <summary>
        /// A command on the session's connection, enlisted in its transaction, after the pending
        /// changes are flushed.
        /// </summary>
        DbCommand Command(string Sql, bool LogMode = false)
        {
            ISession current = Session();
            // The flush lets SQL on the raw connection see Pocos saved or changed earlier in this
            // session; without it, a select would miss rows NHibernate still holds in memory.
            current.Flush();
            DbCommand command = current.Connection.CreateCommand();
            // Enlisting gives the command the session's transaction, so its changes commit or roll
            // back together with the Pocos.
            transaction.Enlist(command);
            command.CommandText = Sql;
            // Traces when the instance was built with bShowHQLQueries or when the caller passes
            // LogMode.
            if (showQueries || LogMode)
            {
                System.Diagnostics.Trace.WriteLine(Sql);
            }
            return command;
        }

        static void AddParameter(DbCommand Command, string Name, object Value)
        {
            DbParameter parameter = Command.CreateParameter();
            parameter.ParameterName = Name;
            // A null value is sent as DBNull.Value, which ADO.NET uses for SQL NULL.
            parameter.Value = Value ?? DBNull.Value;
            Command.Parameters.Add(parameter);
        }

        public int ExceuteQuery(string Sql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            try
            {
                using (DbCommand command = Command(Sql))
                {
                    return command.ExecuteNonQuery();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int ExceuteQueryWithoutReplace(string Sql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            return ExceuteQuery(Sql, LoginDTO, EventLogDTO);
        }

        public int ExceuteQueryForActiviti(string Sql, LoginDTO LoginDTO)
        {
            return ExceuteQuery(Sql, LoginDTO);
        }

        public int ExceuteUpdateQuery(string Sql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            return ExceuteQuery(Sql, LoginDTO, EventLogDTO);
        }

        /// <summary>
        /// Reads the rows of the command, skipping FirstNumber and taking MaxResult (all for -1 or
        /// 0), each made by Row from the values and the lower-case column names.
        /// </summary>
        static List<R> Read<R>(DbCommand Command, int FirstNumber, int MaxResult, Func<object[], string[], R> Row)
        {
            List<R> rows = new List<R>();
            using (DbDataReader reader = Command.ExecuteReader())
            {
                // Names are lower-cased once per reader; Fill matches them against members without
                // regard to case.
                string[] names = Enumerable.Range(0, reader.FieldCount).Select(i => reader.GetName(i).ToLowerInvariant()).ToArray();
                // Skipping happens on the client: the skipped rows are still fetched from the
                // server. A FirstNumber of -1 or 0 skips none, and the loop stops early if the
                // rows run out.
                for (int skipped = 0; skipped < FirstNumber && reader.Read(); skipped++)
                {
                }
                // A MaxResult of 0 or less takes every row. For example, FirstNumber 20 and
                // MaxResult 10 read rows 21 to 30 and stop without reading the rest.
                while ((MaxResult <= 0 || rows.Count < MaxResult) && reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    // DBNull becomes null, so Fill and ToType deal with a single kind of empty
                    // value.
                    rows.Add(Row(values.Select(v => v is DBNull ? null : v).ToArray(), names));
                }
            }
            return rows;
        }

        /// <summary>
        /// Bind adds parameters after Command has flushed and before the reader executes.
        /// </summary>
        List<T> Select<T>(string Sql, int FirstNumber, int MaxResult, bool LogMode = false, Action<DbCommand> Bind = null)
        {
            try
            {
                using (DbCommand command = Command(Sql, LogMode))
                {
                    if (Bind != null)
                    {
                        Bind(command);
                    }
                    // Each row goes through Fill, so T can be a scalar that takes the first
                    // column, or a type filled by column name.
                    return Read(command, FirstNumber, MaxResult, (values, names) => (T)Fill(typeof(T), values, names));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public List<T> ExceuteSelectQuery<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            return Select<T>(Sql, FirstNumber, MaxResult);
        }

        public IList ExceuteSelectQuery(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            try
            {
                using (DbCommand command = Command(Sql))
                {
                    // A one-column select yields the bare value of each row; a wider one yields
                    // object[] rows. For example, select id gives [1, 2], and select id, name
                    // gives [[1, "a"], [2, "b"]].
                    return Read(command, FirstNumber, MaxResult, (values, names) => values.Length == 1 ? values[0] : values);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public List<T> ExceuteSelectQuerySameSession<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            return Select<T>(Sql, FirstNumber, MaxResult);
        }

        public IList ExceuteSelectQuerySameSession(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            return ExceuteSelectQuery(Sql, LoginDTO, FirstNumber, MaxResult, EventLogDTO);
        }

        public List<T> ExceuteSelectQueryNew<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, bool LogMode = false)
        {
            return Select<T>(Sql, FirstNumber, MaxResult, LogMode);
        }

        public IEnumerable<T> ExceuteSelectQueryEnum<T>(string Sql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            // Returns the list that has already been read, not a lazy sequence; the command has
            // finished before the caller enumerates.
            return Select<T>(Sql, FirstNumber, MaxResult);
        }

        public List<T> ExceuteSelectQueryParameter<T>(string Sql, string[,] Parameters, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            return Select<T>(Sql, FirstNumber, MaxResult, false, command =>
            {
                // Rows are { name, type, value }, and a null Parameters binds nothing. Names reach
                // the provider as given, so they have to match the SQL's placeholders.
                for (int i = 0; Parameters != null && i < Parameters.GetLength(0); i++)
                {
                    // ParameterValue parses the text by its type name; for example, { "qty",
                    // "int", "5" } binds qty as the int 5.
                    AddParameter(command, Parameters[i, 0], ParameterValue(Parameters[i, 1], Parameters[i, 2]));
                }
            });
        }

        public List<T> ExceuteSelectQueryParameter<T>(string Sql, CriteriaDTO CriteriaDTO, string[,] ColumnMap, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null, string OrderBy = "", string GroupBy = "", string Having = "")
        {
            // Criteria values in order: the i-th is written as @p{i} in the SQL and bound below as
            // p{i}.
            List<object> values = new List<object>();
            StringBuilder sql = new StringBuilder(Sql);
            // A null CriteriaDTO adds no conditions. The attributes of all sections are flattened
            // and joined with and.
            foreach (AttributesCriteriaDTO attribute in (CriteriaDTO == null ? new List<SectionCriteriaDTO>() : CriteriaDTO.SectionCriteriaList).SelectMany(s => s.AttributesCriteriaList))
            {
                // An attribute whose FieldName matches no ColumnMap row (compared without case)
                // adds nothing; one that matches several rows adds one condition per row.
                for (int i = 0; ColumnMap != null && i < ColumnMap.GetLength(0); i++)
                {
                    if (string.Equals(ColumnMap[i, 0], attribute.FieldName, StringComparison.OrdinalIgnoreCase))
                    {
                        // The column comes from the third entry when ColumnMap has three, else
                        // from the second. The given Sql must already end inside a where clause
                        // for the appended and to be valid.
                        sql.Append(" and ").Append(SqlCondition(ColumnMap[i, ColumnMap.GetLength(1) > 2 ? 2 : 1], attribute, values));
                    }
                }
            }
            // The clauses are added in SQL order: group by, then having, then order by.
            foreach (string[] clause in new[] { new[] { " group by ", GroupBy }, new[] { " having ", Having }, new[] { " order by ", OrderBy } })
            {
                if (!string.IsNullOrWhiteSpace(clause[1]))
                {
                    // A clause that already starts with group, having or order gets only a leading
                    // space. For example, OrderBy "name desc" becomes " order by name desc", while
                    // "order by name" is added as is.
                    sql.Append(Regex.IsMatch(clause[1], @"^\s*(group|having|order)\b", RegexOptions.IgnoreCase) ? " " : clause[0]).Append(clause[1]);
                }
            }
            return Select<T>(sql.ToString(), FirstNumber, MaxResult, false, command =>
            {
                for (int i = 0; i < values.Count; i++)
                {
                    AddParameter(command, "p" + i, values[i]);
                }
            });
        }

        /// <summary>
        /// The SQL condition of one criterion on a column; its values join Values, named @p and
        /// their position.
        /// </summary>
        static string SqlCondition(string Column, AttributesCriteriaDTO Attribute, List<object> Values)
        {
            // Each call adds a value and returns its placeholder, numbered by the list size; with
            // two values already added, the next one is @p2.
            Func<object, string> next = value => { Values.Add(value); return "@p" + (Values.Count - 1); };
            // The text form of the value, used by the text comparisons; a null FieldValue gives an
            // empty string.
            string value = Convert.ToString(Attribute.FieldValue, CultureInfo.InvariantCulture);
            // The comma-separated items for the list operations, trimmed and with empty items
            // dropped; for example, "1, 2,,3" gives 1, 2 and 3.
            string[] list = value.Split(',').Select(v => v.Trim()).Where(v => v.Length > 0).ToArray();
            switch (Attribute.OperationType)
            {
                case CriteriaDTO.OperationType.NotEqualTo:
                    // The column is cast to VARCHAR so the text value can be compared with a
                    // column of any type.
                    return "CAST(" + Column + " AS VARCHAR) <> " + next(value);
                case CriteriaDTO.OperationType.Like:
                    // A contains-match without regard to case through ILIKE; for example, "ab"
                    // binds %ab%.
                    return "CAST(" + Column + " AS VARCHAR) ILIKE " + next("%" + value + "%");
                case CriteriaDTO.OperationType.In:
                case CriteriaDTO.OperationType.EqualToAndSupAll:
                    // Each item gets its own placeholder; for a first criterion, "3,5" gives IN
                    // (@p0,@p1).
                    return "CAST(" + Column + " AS VARCHAR) IN (" + string.Join(",", list.Select(next)) + ")";
                case CriteriaDTO.OperationType.NotIn:
                case CriteriaDTO.OperationType.EqualToAndInf:
                    return "CAST(" + Column + " AS VARCHAR) NOT IN (" + string.Join(",", list.Select(next)) + ")";
                case CriteriaDTO.OperationType.GreaterThan:
                    // Range comparisons bind the raw FieldValue and leave the column uncast, so
                    // the comparison uses the column's own type.
                    return Column + " > " + next(Attribute.FieldValue);
                case CriteriaDTO.OperationType.GreaterThanOrEqual:
                case CriteriaDTO.OperationType.ToNumberGreaterThanEqualTo:
                    return Column + " >= " + next(Attribute.FieldValue);
                case CriteriaDTO.OperationType.LessThan:
                    return Column + " < " + next(Attribute.FieldValue);
                case CriteriaDTO.OperationType.LessThanOrEqual:
                case CriteriaDTO.OperationType.FromNumberLessThanEqualTo:
                    return Column + " <= " + next(Attribute.FieldValue);
                default:
                    // EqualTo, and every type without a case of its own, compares as text.
                    return "CAST(" + Column + " AS VARCHAR) = " + next(value);
            }
        }

        /// <summary>
        /// The value of a parameter given as text, typed by its SQL type name (int, bigint,
        /// decimal, date, datetime, bit); other types stay text.
        /// </summary>
        static object ParameterValue(string Type, string Value)
        {
            // Type names are compared without regard to case, and a null type is treated as text.
            string type = (Type ?? "").ToLowerInvariant();
            if (Value == null)
            {
                return null;
            }
            // Matches int, integer and smallint. Numbers parse with the invariant culture, so a
            // decimal is written "1.5", not "1,5".
            if (type.StartsWith("int") || type == "smallint")
            {
                return int.Parse(Value, CultureInfo.InvariantCulture);
            }
            if (type == "bigint")
            {
                return long.Parse(Value, CultureInfo.InvariantCulture);
            }
            // float also parses to decimal.
            if (type.StartsWith("decimal") || type.StartsWith("numeric") || type == "money" || type == "float")
            {
                return decimal.Parse(Value, CultureInfo.InvariantCulture);
            }
            // Every type name starting with date, such as datetime or datetime2, parses to
            // DateTime.
            if (type.StartsWith("date"))
            {
                return DateTime.Parse(Value, CultureInfo.InvariantCulture);
            }
            if (type == "bit")
            {
                // Only "1" and "true" (in any case) are true; any other text is false.
                return Value == "1" || Value.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            return Value;
        }

        /// <summary>
        /// True where the outer select list of the query is one column that holds an aggregate
        /// (count, sum, max, min, avg), so the query's own value is the total.
        /// </summary>
        static bool IsAggregate(string Query)
        {
            // Text that does not start with select is never treated as an aggregate.
            Match start = Regex.Match(Query, @"^\s*select\s", RegexOptions.IgnoreCase);
            if (!start.Success)
            {
                return false;
            }
            int depth = 0;
            bool quoted = false;
            // Scans the outer select list, tracking parentheses and quotes, up to the first
            // top-level from.
            for (int i = start.Length; i < Query.Length; i++)
            {
                char c = Query[i];
                if (c == '\'')
                {
                    // A doubled quote toggles twice, so '' inside a literal leaves the state
                    // right.
                    quoted = !quoted;
                }
                else if (quoted)
                {
                    continue;
                }
                else if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    depth--;
                }
                else if (depth == 0 && c == ',')
                {
                    // A top-level comma means more than one column, which cannot be a single
                    // total.
                    return false;
                }
                else if (depth == 0 && Regex.IsMatch(Query.Substring(i), @"^\bfrom\b", RegexOptions.IgnoreCase) && (i == 0 || !char.IsLetterOrDigit(Query[i - 1]) && Query[i - 1] != '_'))
                {
                    // The outer from has been found. select count(*) from t is an aggregate and
                    // select id from t is not; select (select max(x) from u) from t also counts,
                    // because its list holds max(.
                    return Regex.IsMatch(Query.Substring(start.Length, i - start.Length), @"\b(count|sum|max|min|avg)\s*\(", RegexOptions.IgnoreCase);
                }
            }
            // No outer from was found, so the query is not treated as an aggregate.
            return false;
        }

        static int ToCount(object Value)
        {
            // The fraction is cut, not rounded; 7.9 gives 7, and null gives 0.
            return Value == null ? 0 : Convert.ToInt32(Math.Truncate(Convert.ToDecimal(Value, CultureInfo.InvariantCulture)));
        }

        int CountSql(string Sql, bool LogMode = false)
        {
            try
            {
                // A non-aggregate query is wrapped as a derived table with its trailing semicolons
                // removed. The newline stops a trailing -- comment from swallowing the closing
                // parenthesis; select id from t; becomes SELECT COUNT(*) FROM (select id from t\n)
                // countquery.
                string sql = IsAggregate(Sql) ? Sql : "SELECT COUNT(*) FROM (" + Sql.Trim().TrimEnd(';') + "\n) countquery";
                using (DbCommand command = Command(sql, LogMode))
                {
                    // Reads at most one row; no row gives 0 through ToCount.
                    return ToCount(Read(command, 0, 1, (values, names) => values[0]).FirstOrDefault());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int TotalCountSql(string Sql, LoginDTO LoginDTO, bool IsSql = true)
        {
            // IsSql is not used; every variant here counts the same way.
            return CountSql(Sql);
        }

        public int TotalCountSqlSameSession(string Sql, LoginDTO LoginDTO, bool IsSql = true)
        {
            return CountSql(Sql);
        }

        public int TotalCountSqlNew(string Sql, LoginDTO LoginDTO, bool IsSql = true, bool LogMode = false)
        {
            return CountSql(Sql, LogMode);
        }

        public int TotalCountForActiviti(string Sql, LoginDTO LoginDTO)
        {
            return CountSql(Sql);
        }

        public int FindSingleFieldValueFromSqlQuery(string Sql, LoginDTO LoginDTO)
        {
            try
            {
                using (DbCommand command = Command(Sql))
                {
                    // The first value goes through Convert.ToDecimal, so a text column must hold a
                    // number.
                    return ToCount(Read(command, 0, 1, (values, names) => values[0]).FirstOrDefault());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region HQL
        /// <summary>
        /// The HQL without its "--" line comments (the given queries carry them; the HQL parser
        /// takes none); quoted literals stay as they are.
        /// </summary>
        static string WithoutLineComments(string Hql)
        {
            // Literals are matched first, so a -- inside quotes survives; where a = 'x--y' -- note
            // keeps 'x--y' and drops -- note.
            return Regex.Replace(Hql, @"'(?:[^']|'')*'|--[^\r\n]*", m => m.Value.StartsWith("--") ? "" : m.Value);
        }

        IQuery HqlQuery(string Hql, int FirstNumber, int MaxResult)
        {
            if (showQueries)
            {
                System.Diagnostics.Trace.WriteLine(Hql);
            }
            IQuery query = Session().CreateQuery(WithoutLineComments(Hql));
            // A value of -1 or 0 leaves paging unset.
            if (FirstNumber > 0)
            {
                query.SetFirstResult(FirstNumber);
            }
            if (MaxResult > 0)
            {
                query.SetMaxResults(MaxResult);
            }
            return query;
        }

        List<T> HqlList<T>(string Hql, int FirstNumber, int MaxResult)
        {
            try
            {
                IQuery query = HqlQuery(Hql, FirstNumber, MaxResult);
                string[] aliases = query.ReturnAliases;
                // A field without an alias (its alias is its position) is left out; the named ones fill T.
                if (aliases != null && aliases.Length > 0 && aliases.Any(a => !string.IsNullOrEmpty(a) && !char.IsDigit(a[0])))
                {
                    // With at least one named alias, each row becomes a new T by alias through
                    // ByNameTransformer. Otherwise rows come back as NHibernate returns them,
                    // whether Pocos or scalars, cast to T.
                    query.SetResultTransformer(new ByNameTransformer(typeof(T)));
                }
                return query.List<T>().ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int TotalCount(string Hql, LoginDTO LoginDTO, bool IsSql = false)
        {
            try
            {
                // An aggregate query is run for its one value; select count(p) from Product p
                // gives that count.
                if (IsAggregate(Hql))
                {
                    return ToCount(HqlQuery(Hql, -1, 1).List().Cast<object>().FirstOrDefault());
                }
                // Otherwise every row is loaded and the rows are counted in memory.
                return HqlQuery(Hql, -1, -1).List().Count;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public IList<T> GetGenericCriteriaLoadQuery<T>(string Hql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            return HqlList<T>(Hql, FirstNumber, MaxResult);
        }

        public List<T> GetDistinctFieldsFromEachTableQuery<T>(string Hql, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            return HqlList<T>(Hql, FirstNumber, MaxResult);
        }

        public List<T> GetDistinctFieldsFromEachTableQuery<T>(string Hql, int MaxResult, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            return HqlList<T>(Hql, -1, MaxResult);
        }

        public List<T> GetDistinctFieldsFromEachTableQuerySameSession<T>(string Hql, LoginDTO LoginDTO)
        {
            return HqlList<T>(Hql, -1, -1);
        }

        public IList<T> GetDistinctFieldsFromEachTableFutureLoadQuery<T>(string Hql, LoginDTO LoginDTO)
        {
            return HqlList<T>(Hql, -1, -1);
        }

        public List<T> GetDistinctFieldsFromEachTableFutureLoadQuery<T>(string Hql, LoginDTO LoginDTO, int FirstNumber, int MaxResult, EventLogDTO EventLogDTO = null)
        {
            return HqlList<T>(Hql, FirstNumber, MaxResult);
        }

        public int ExceuteHqlQuery(string Hql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            try
            {
                // The flush lets the bulk statement see pending changes. It runs in the database
                // and does not update Pocos already loaded in the session.
                Session().Flush();
                return HqlQuery(Hql, -1, -1).ExecuteUpdate();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int ExceuteUpdateHqlQuery(string Hql, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            return ExceuteHqlQuery(Hql, LoginDTO, EventLogDTO);
        }
        #endregion

        #region Pocos
        public T Get<T>(object Id, LoginDTO LoginDTO = null, EventLogDTO EventLogDTO = null)
        {
            try
            {
                IClassMetadata metadata = Session().SessionFactory.GetClassMetadata(typeof(T));
                // Converts Id to the mapped identifier type, so a string "42" or a long can load
                // an int-keyed Poco. An unmapped T passes Id unchanged.
                object id = metadata == null ? Id : ToType(Id, metadata.IdentifierType.ReturnedClass);
                // Null when no row has the id.
                return Session().Get<T>(id);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public T GetSamSession<T>(object Id, LoginDTO LoginDTO)
        {
            return Get<T>(Id, LoginDTO);
        }

        public IList<T> GetCondition<T>(string FieldName, object FieldValue, OperationType OperationType, LoginDTO LoginDTO, int FirstNumber = -1, int MaxResult = -1, EventLogDTO EventLogDTO = null)
        {
            CriteriaDTO criteriaDTO = new CriteriaDTO();
            SectionCriteriaDTO section = new SectionCriteriaDTO();
            // Only Like stays Like; every other OperationType becomes EqualTo.
            section.AttributesCriteriaList.Add(new AttributesCriteriaDTO
            {
                FieldName = FieldName,
                FieldValue = FieldValue,
                OperationType = OperationType == OperationType.Like ? CriteriaDTO.OperationType.Like : CriteriaDTO.OperationType.EqualTo
            });
            criteriaDTO.SectionCriteriaList.Add(section);
            return Criteria<T>(criteriaDTO, FirstNumber, MaxResult);
        }

        public List<T> LoadAllRecordsFromTable<T>(LoginDTO LoginDTO)
        {
            // A null CriteriaDTO adds no restrictions and -1 sets no paging, so every row of the
            // type loads.
            return Criteria<T>(null, -1, -1);
        }

        /// <summary>
        /// The Pocos that match the criteria, skipping FirstNumber and taking MaxResult.
        /// </summary>
        public List<T> Criteria<T>(CriteriaDTO CriteriaDTO, int FirstNumber, int MaxResult)
        {
            try
            {
                ICriteria criteria = Session().CreateCriteria(typeof(T));
                new HqlCriteriaBuilder(criteria, typeof(T)).Apply(CriteriaDTO);
                // Paging is applied after the restrictions; -1 or 0 leaves it unset.
                Page(criteria, FirstNumber, MaxResult);
                return criteria.List<T>().ToList();
            }
            catch (Exception)
            {
                throw;
            }
        }

        static void Page(ICriteria Criteria, int FirstNumber, int MaxResult)
        {
            if (FirstNumber > 0)
            {
                Criteria.SetFirstResult(FirstNumber);
            }
            if (MaxResult > 0)
            {
                Criteria.SetMaxResults(MaxResult);
            }
        }

        public List<T> GetGenericCriteriaLoadFields<T>(string Fields, int FirstNumber, int MaxResult, LoginDTO LoginDTO, CriteriaDTO CriteriaDTO, EventLogDTO EventLogDTO = null)
        {
            return LoadFields<T>(Fields, null, FirstNumber, MaxResult, CriteriaDTO);
        }

        /// <summary>
        /// Only the named fields (comma separated Poco properties) of the Pocos that match the
        /// criteria, ordered by OrderBy ("Field" or "Field_desc") where given.
        /// </summary>
        public List<T> LoadFields<T>(string Fields, string OrderBy, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO)
        {
            try
            {
                ICriteria criteria = Session().CreateCriteria(typeof(T));
                HqlCriteriaBuilder builder = new HqlCriteriaBuilder(criteria, typeof(T));
                builder.Apply(CriteriaDTO);
                ProjectionList projections = Projections.ProjectionList();
                // Each field is projected under an alias equal to the field as written, and
                // AliasToBean matches that alias to a T property. builder.PropertyPath resolves
                // the property it reads.
                foreach (string field in Fields.Split(',').Select(f => f.Trim()).Where(f => f.Length > 0))
                {
                    projections.Add(Projections.Property(builder.PropertyPath(field)), field);
                }
                criteria.SetProjection(projections).SetResultTransformer(Transformers.AliasToBean(typeof(T)));
                if (!string.IsNullOrWhiteSpace(OrderBy))
                {
                    // "Name_desc" orders by Name descending; any other value orders ascending.
                    bool descending = OrderBy.EndsWith("_desc", StringComparison.OrdinalIgnoreCase);
                    string property = builder.PropertyPath(descending ? OrderBy.Substring(0, OrderBy.Length - 5) : OrderBy.Trim());
                    criteria.AddOrder(descending ? Order.Desc(property) : Order.Asc(property));
                }
                Page(criteria, FirstNumber, MaxResult);
                List<T> list = criteria.List<T>().ToList();
                // A reference among the fields comes back as a proxy: load it while the session is open,
                // so that the caller can read it after the session closes (one whose row is missing is left
                // as it is).
                foreach (PropertyInfo property in Fields.Split(',').Select(f => typeof(T).GetProperty(f.Trim())).Where(p => p != null).Distinct())
                {
                    foreach (T row in list)
                    {
                        // Only fields that name a property of T directly are checked, and Distinct
                        // keeps a field listed twice from being checked twice.
                        NHibernate.Proxy.INHibernateProxy proxy = property.GetValue(row, null) as NHibernate.Proxy.INHibernateProxy;
                        if (proxy != null && !NHibernateUtil.IsInitialized(proxy))
                        {
                            NHibernate.Proxy.ILazyInitializer initializer = proxy.HibernateLazyInitializer;
                            // An id-only query first checks that the row exists, because
                            // initialising a proxy whose row is missing throws.
                            if (Session().CreateCriteria(initializer.EntityName).Add(Restrictions.IdEq(initializer.Identifier)).SetProjection(Projections.Id()).UniqueResult() != null)
                            {
                                NHibernateUtil.Initialize(proxy);
                            }
                        }
                    }
                }
                return list;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The number of distinct values of the field among the Pocos that match the criteria.
        /// </summary>
        public int CountFields<T>(string Field, CriteriaDTO CriteriaDTO)
        {
            try
            {
                ICriteria criteria = Session().CreateCriteria(typeof(T));
                HqlCriteriaBuilder builder = new HqlCriteriaBuilder(criteria, typeof(T));
                builder.Apply(CriteriaDTO);
                // Rows that share a value count once.
                criteria.SetProjection(Projections.CountDistinct(builder.PropertyPath(Field)));
                return ToCount(criteria.UniqueResult());
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Save<T>(T Poco, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            try
            {
                // Depending on the id generator, the insert can wait until the next flush or
                // commit.
                Session().Save(Poco);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SaveWithoutEvent<T>(T Poco, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            Save(Poco, LoginDTO, EventLogDTO);
        }

        public void SaveWithoutWorkFlow<T>(T Poco, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            Save(Poco, LoginDTO, EventLogDTO);
        }

        public void SaveOrUpdate<T>(T Poco, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            try
            {
                // A Poco whose id the session already holds in another instance is merged into it.
                ISessionImplementor implementor = Session().GetSessionImplementation();
                // NHibernateUtil.GetClass resolves a proxy to its entity class. The session field
                // is safe to use here because Session() has just opened it.
                IClassMetadata metadata = session.SessionFactory.GetClassMetadata(NHibernateUtil.GetClass(Poco));
                object id = metadata == null ? null : metadata.GetIdentifier(Poco);
                // Looks in the session's first-level cache for an entity with the same key.
                object held = id == null ? null : implementor.PersistenceContext.GetEntity(implementor.GenerateEntityKey(id, implementor.Factory.GetEntityPersister(metadata.EntityName)));
                if (held != null && !ReferenceEquals(held, Poco))
                {
                    // SaveOrUpdate would refuse a second instance with the same id. Merge copies
                    // this Poco's state onto the held instance instead, and the Poco that was
                    // passed in stays outside the session.
                    session.Merge(Poco);
                }
                else
                {
                    session.SaveOrUpdate(Poco);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void SaveOrUpdateGeneric<T>(T Poco, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            SaveOrUpdate(Poco, LoginDTO, EventLogDTO);
        }

        public void SaveOrUpdateWithoutWorkFlow<T>(T Poco, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            SaveOrUpdate(Poco, LoginDTO, EventLogDTO);
        }

        public void Delete<T>(object Id, LoginDTO LoginDTO, EventLogDTO EventLogDTO = null)
        {
            try
            {
                // Loads the Poco first, so a missing id raises NotFoundException and the session
                // has an instance to delete.
                T poco = Get<T>(Id, LoginDTO);
                if (poco == null)
                {
                    throw new NotFoundException(typeof(T).Name + " " + Id + " not found.");
                }
                // The session field is open here because Get has just called Session().
                session.Delete(poco);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Numbers and standard fields
        /// <summary>
        /// Takes the block from the MAUTONUMBER row of the key in a transaction of its own, so the
        /// numbers stay taken whatever becomes of this unit of work.
        /// </summary>
        public AutoNumberDTO GetNumber(int Count, string Key, LoginDTO LoginDTO)
        {
            // A Count of 0 or less reserves one number.
            int count = Math.Max(Count, 1);
            try
            {
                // Uses its own session and transaction and commits at once, so the numbers stay
                // taken even if this unit of work rolls back.
                using (ISession own = NHibernateSessionFactory.OpenSession(LoginDTO ?? loginDTO))
                using (ITransaction ownTransaction = own.BeginTransaction())
                using (DbCommand command = own.Connection.CreateCommand())
                {
                    ownTransaction.Enlist(command);
                    // A single upsert. A new key starts with LASTNUMBER equal to count, an
                    // existing key adds count, and RETURNING gives the new last number.
                    command.CommandText = "INSERT INTO MAUTONUMBER (KEYNAME, LASTNUMBER) VALUES (@key, @count) "
                        + "ON CONFLICT (KEYNAME) DO UPDATE SET LASTNUMBER = MAUTONUMBER.LASTNUMBER + EXCLUDED.LASTNUMBER RETURNING LASTNUMBER";
                    // Keys are trimmed and upper-cased, so "inv " and "INV" share one counter.
                    AddParameter(command, "key", Key.Trim().ToUpperInvariant());
                    AddParameter(command, "count", count);
                    int last = Convert.ToInt32(command.ExecuteScalar());
                    ownTransaction.Commit();
                    // With LASTNUMBER 10 before the call and count 5, the row becomes 15 and
                    // StartNumber is 11, so the block is 11 to 15.
                    return new AutoNumberDTO { StartNumber = last - count + 1 };
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public T StandardFieldAssiging<T>(string Key, T Poco, LoginDTO LoginDTO, bool AssignUnit = false)
        {
            try
            {
                LoginDTO login = LoginDTO ?? loginDTO;
                // One timestamp serves both fields, so a new Poco gets equal CreatedOn and
                // ModifiedOn.
                DateTime now = DateTime.Now;
                SetField(Poco, "CreatedOn", now, false);
                SetField(Poco, "ModifiedOn", now, true);
                // Both the id names and the reference names are tried; only those the Poco has are
                // set.
                SetField(Poco, "CreatedBy", login.UserId, false);
                SetField(Poco, "CreatedById", login.UserId, false);
                SetField(Poco, "ModifiedBy", login.UserId, true);
                SetField(Poco, "ModifiedById", login.UserId, true);
                if (AssignUnit)
                {
                    // Each of these names that the Poco has is set where it is empty.
                    foreach (string name in new[] { "OU", "OUId", "OrganizationUnit" })
                    {
                        SetField(Poco, name, login.WorkOUId, false);
                    }
                    SetField(Poco, "Period", login.WorkPeriodId, false);
                    SetField(Poco, "PeriodId", login.WorkPeriodId, false);
                }
                return Poco;
            }
            catch (Exception)
            {
                throw;
            }
        }

        public T StandardFieldAssiging<T>(string Key, string EntityName, T Poco, LoginDTO LoginDTO, bool AssignUnit = false)
        {
            return StandardFieldAssiging(Key, Poco, LoginDTO, AssignUnit);
        }

        /// <summary>
        /// Sets the Poco's property of the name, where it has one, to the value, or to the mapped
        /// Poco of that id for a reference; unless Always, only where it is empty.
        /// </summary>
        void SetField(object Poco, string Name, object Value, bool Always)
        {
            PropertyInfo property = Poco.GetType().GetProperty(Name, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || !property.CanWrite)
            {
                return;
            }
            object current = property.GetValue(Poco);
            Type type = property.PropertyType;
            // Empty means null or a value type's default, such as 0 or DateTime.MinValue.
            bool empty = current == null || type.IsValueType && current.Equals(Activator.CreateInstance(type));
            if (!empty && !type.IsValueType && type != typeof(string))
            {
                IClassMetadata held = Session().SessionFactory.GetClassMetadata(NHibernateUtil.GetClass(current));
                // A mapped reference whose id is 0 also counts as empty.
                empty = held != null && ToCount(held.GetIdentifier(current)) == 0;
            }
            if (!Always && !empty)
            {
                return;
            }
            if (type.IsValueType || type == typeof(string))
            {
                property.SetValue(Poco, ToType(Value, type));
                return;
            }
            IClassMetadata metadata = Session().SessionFactory.GetClassMetadata(type);
            if (metadata != null)
            {
                // Load returns a proxy for the id without reading the row, so setting the
                // reference costs no query.
                property.SetValue(Poco, session.Load(type, ToType(Value, metadata.IdentifierType.ReturnedClass)));
            }
        }
        #endregion

        #region Mapping by name
        /// <summary>
        /// A new T (class or struct) whose properties (or public fields, where no property has the
        /// name) take the values of the same name, whatever their case, or of the name less the DTO's
        /// own name (ProductionPlanPicklistId for Id), or with it (TotalQuantity for
        /// MMHeadTotalQuantity), or with it for a leading "Document" (DocumentId for MMHeadId); a
        /// scalar T (number, string, date, enum, or nullable of one) takes the first value.
        /// </summary>
        internal static object Fill(Type Type, object[] Values, string[] Names)
        {
            // A scalar T takes only the first column; ExceuteSelectQuery<int> on select count(*)
            // gives that count.
            if (typeof(IConvertible).IsAssignableFrom(Nullable.GetUnderlyingType(Type) ?? Type))
            {
                return ToType(Values.FirstOrDefault(), Type);
            }
            // T needs a public parameterless constructor, or must be a struct.
            object target = Activator.CreateInstance(Type);
            for (int i = 0; i < Values.Length; i++)
            {
                PropertyInfo property = Type.GetProperty(Names[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                // For type MMHeadDTO, owner is MMHead.
                string owner = Regex.Replace(Type.Name, "DTO$", "", RegexOptions.IgnoreCase);
                // Example: column mmheadid on MMHeadDTO matches no property, so the MMHead prefix
                // is cut and Id is tried.
                if (property == null && Names[i].Length > owner.Length && Names[i].StartsWith(owner, StringComparison.OrdinalIgnoreCase))
                {
                    property = Type.GetProperty(Names[i].Substring(owner.Length), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                }
                if (property == null)
                {
                    // Next, owner plus the name is tried (totalquantity to MMHeadTotalQuantity),
                    // then Document replaced by owner (documentid to MMHeadId).
                    property = Type.GetProperty(owner + Names[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) ?? Type.GetProperty(Regex.Replace(Names[i], "^Document", owner, RegexOptions.IgnoreCase), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                }
                // Null values leave T's defaults in place, and a name that matches nothing is
                // dropped.
                if (property != null && property.CanWrite && Values[i] != null)
                {
                    property.SetValue(target, ToType(Values[i], property.PropertyType));
                }
                // Public fields are tried only when no property matched at all.
                FieldInfo field = property == null ? Type.GetField(Names[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) : null;
                if (field != null && Values[i] != null)
                {
                    field.SetValue(target, ToType(Values[i], field.FieldType));
                }
            }
            return target;
        }

        internal static object ToType(object Value, Type Type)
        {
            Type target = Nullable.GetUnderlyingType(Type) ?? Type;
            if (Value == null || Value is DBNull)
            {
                // Null gives the default of a non-nullable value type, and null for anything else.
                return Type.IsValueType && Nullable.GetUnderlyingType(Type) == null ? Activator.CreateInstance(Type) : null;
            }
            if (target.IsInstanceOfType(Value))
            {
                return Value;
            }
            if (target.IsEnum)
            {
                // An enum is built from its number; 2 becomes the member whose value is 2.
                return Enum.ToObject(target, Convert.ChangeType(Value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
            }
            if (target == typeof(bool) && !(Value is string))
            {
                // A non-string value is true when its number is not zero. A string goes to
                // ChangeType below, which accepts "True" and "False".
                return Convert.ToDecimal(Value, CultureInfo.InvariantCulture) != 0;
            }
            if (target == typeof(string))
            {
                return Convert.ToString(Value, CultureInfo.InvariantCulture);
            }
            // The remaining conversions, such as a long to int, use the invariant culture.
            return Convert.ChangeType(Value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Makes each HQL row a new T by the aliases of its fields, whatever their case.
        /// </summary>
        [Serializable]
        class ByNameTransformer : IResultTransformer
        {
            readonly Type type;

            public ByNameTransformer(Type Type)
            {
                type = Type;
            }

            public object TransformTuple(object[] tuple, string[] aliases)
            {
                // Uses the same name matching as SQL rows, here on the HQL aliases.
                return Fill(type, tuple, aliases);
            }

            public IList TransformList(IList collection)
            {
                // Rows stay in the order they were transformed.
                return collection;
            }
        }
        #endregion
    }
}

/*
 * Checks that a master row is unused before it is deleted. It reads the Poco's NHibernate mapping
 * for its table and key column, asks information_schema for the other tables of the current schema
 * that have a column of that name, and counts the rows holding the id in each. The first table
 * with a match ends the check with MethodNotAllowedException; if no table matches, the method
 * returns quietly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.Connection;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.Login;
using NHibernate;
using NHibernate.Persister.Entity;

namespace Evrenia.FrameworkDAL.GenericClassDAL
{
    /// <summary>
    /// Finds the rows that refer to a master row: every table of the schema with a column named
    /// as the master's key column (the ERP names reference columns after the key they hold).
    /// </summary>
    public class WhereUsedDAL : IWhereUsedDAL
    {
        public void WhereUsed(int Id, Type PocoType, LoginDTO LoginDTO, string ExcludedTables = "")
        {
            try
            {
                using (ISession session = NHibernateSessionFactory.OpenSession(LoginDTO))
                {
                    AbstractEntityPersister persister = session.SessionFactory.GetClassMetadata(PocoType) as AbstractEntityPersister;
                    if (persister == null)
                        throw new NotFoundException(PocoType.Name + " is not mapped.");
                    // Only the first key column name is checked, lower-cased to match the lower()
                    // comparisons below.
                    string keyColumn = persister.IdentifierColumnNames[0].ToLowerInvariant();
                    // Example: "'tlot', tmmhead" gives tlot and tmmhead. Blank entries are
                    // dropped, so "" or null gives an empty list.
                    List<string> skipped = (ExcludedTables ?? "").Split(',').Select(t => t.Trim().Trim('\'').ToLowerInvariant())
                        .Where(t => t.Length > 0).ToList();
                    // Adding the Poco's own table keeps the row from counting against itself. It
                    // also means the not-in list is never empty.
                    skipped.Add(persister.TableName.ToLowerInvariant());
                    IList<string> tables = session.CreateSQLQuery(
                        "select lower(table_name) from information_schema.columns where table_schema = current_schema() and lower(column_name) = :keycolumn and lower(table_name) not in (:skipped)")
                        .SetParameter("keycolumn", keyColumn).SetParameterList("skipped", skipped).List<string>();
                    foreach (string table in tables)
                    {
                        long count = Convert.ToInt64(session.CreateSQLQuery("select count(*) from " + table + " where " + keyColumn + " = :id")
                            .SetParameter("id", Id).UniqueResult());
                        // One match is enough; the remaining tables are not counted.
                        if (count > 0)
                            throw new MethodNotAllowedException("The record is used in " + table.ToUpperInvariant() + " and cannot be deleted.");
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}

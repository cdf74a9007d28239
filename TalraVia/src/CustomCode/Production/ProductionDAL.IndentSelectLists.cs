/*
 * Builds paged pick lists of indents for the production module by assembling raw SQL over the
 * tindent table and running it through the framework's NHibernate-backed data access classes. Both
 * methods follow the same flow. They scan the criteria sections for known field names, then append
 * a substring LIKE filter for each non-empty value. Finally they either fetch one page of rows or
 * return a single row whose NumberOfRecords holds the total. Each call creates its own
 * lazy-loading data access object, commits on it after success and rolls it back before rethrowing
 * any exception. The report variant also limits rows to the caller's work period through a named
 * parameter substituted into the SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;

using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;





using System.Collections.Concurrent;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Indent;

namespace TalraVia.CustomCode.Production
{
    public partial class ProductionDAL : IProductionDAL
    {
        /// <summary>
        /// Returns combined indents, where each row pairs a combine indent id with the indent
        /// number and amendment serial number of the indent it points to. With Count false it
        /// returns the page starting at FirstNumber with up to MaxResult rows. With Count true it
        /// returns one DTO carrying only the row count.
        /// </summary>
        public List<IndentAndCombineIndentSelectListDTO> GetCombineIndentSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Left null until inside the try, so the catch block can tell whether a lazy-loading
            // object exists to roll back.
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            // Only the count branch uses this separate data access object, for TotalCountSql.
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {

                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                string StrSql = "";
                string biztransactiontypeid = "";
                string combineindentid = "";
                string indentnumber = "";
                string processid = "";
                string workcenterid = "";

                // A null CriteriaDTO means no filters. Field names are lowercased before
                // comparing, so matching ignores case. If the same field appears more than once,
                // within a section or across sections, the last value read wins.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid")
                            {
                                biztransactiontypeid = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "combineindentid")
                            {
                                combineindentid = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "indentnumber")
                            {
                                indentnumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "processid")
                            {
                                processid = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "workcenterid")
                            {
                                workcenterid = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }

                        }
                    }
                }



                // Self-join where row a is an indent that names a combine indent and row b is that
                // combine indent itself, so number and serial come from b while every filter below
                // tests a. Distinct collapses several indents that share one combine indent into a
                // single row.
                StrSql = @"select distinct
a.combineindentid as CombineIndentId,
b.indentnumber as IndentNumber,
b.amendmentslno as SlNo
from
Tindent a ,Tindent b 
where a.combineindentid=b.indentid
";

                // Each non-empty value adds a contains-style match. For example, indentnumber "12"
                // adds and a.IndentNumber like '%12%', so IND-120 matches as well. Single quotes
                // in the value are doubled so it stays inside the SQL literal.
                if (biztransactiontypeid != "")
                {
                    StrSql = StrSql + "and a.BIZTransactionTypeId like '%" + biztransactiontypeid.Replace("'", "''") + "%'";
                }
                if (combineindentid != "")
                {
                    StrSql = StrSql + "and a.CombineIndentId like '%" + combineindentid.Replace("'", "''") + "%'";
                }
                if (indentnumber != "")
                {
                    StrSql = StrSql + "and a.IndentNumber like '%" + indentnumber.Replace("'", "''") + "%'";
                }
                if (processid != "")
                {
                    StrSql = StrSql + "and a.ProcessId like '%" + processid.Replace("'", "''") + "%'";
                }
                if (workcenterid != "")
                {
                    StrSql = StrSql + "and a.WorkCenterId like '%" + workcenterid.Replace("'", "''") + "%'";
                }

                // The SQL carries no limit clause; paging is left to ExceuteSelectQuery through
                // FirstNumber and MaxResult.
                if (Count == false)
                {
                    // Commit runs only after the select returns, and the list is handed back after
                    // committing.
                    var List = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentAndCombineIndentSelectListDTO>(StrSql, LoginDTO, FirstNumber, MaxResult, null);
                    IGenericLazyLoadingFrameDAL.Commit();
                    return List;
                }
                else
                {
                    List<IndentAndCombineIndentSelectListDTO> obj = new List<IndentAndCombineIndentSelectListDTO>();
                    IndentAndCombineIndentSelectListDTO objAccountsLedgerSelectListDTO = new IndentAndCombineIndentSelectListDTO();
                    // The count runs over the same filtered SQL text, so it covers exactly the
                    // rows the paged call would page through.
                    int iCount = IGenericFrameDAL.TotalCountSql(StrSql, LoginDTO, true);
                    // A zero count is reported as 1, so NumberOfRecords is never below 1 even when
                    // no indent matches.
                    if (iCount == 0)
                    {
                        iCount = 1;
                    }
                    objAccountsLedgerSelectListDTO.NumberOfRecords = iCount;
                    obj.Add(objAccountsLedgerSelectListDTO);

                    IGenericLazyLoadingFrameDAL.Commit();

                    return obj;
                }


            }
            catch (Exception ex)
            {
                // If the lazy-loading constructor threw, the variable is still null and nothing is
                // rolled back. Otherwise pending work is rolled back before the exception is
                // rethrown.
                if (IGenericLazyLoadingFrameDAL != null)
                    IGenericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                // Only the local references are cleared here; nothing is closed or disposed in
                // this method.
                IGenericLazyLoadingFrameDAL = null;
                ICommonFunctionFrameDAL = null;
                IGenericFrameDAL = null;

            }



        }

        /// <summary>
        /// Lists indents of the caller's current work period, each with its own id, combine indent
        /// id, number and amendment serial. Paging, count mode, commit and rollback work as in
        /// GetCombineIndentSelectList.
        /// </summary>
        public List<IndentAndCombineIndentSelectListDTO> GetIndentReportSelectList(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {

                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                string StrSql = "";
                string biztransactiontypeid = "";
                string combineindentid = "";
                string indentnumber = "";
                string processid = "";
                string workcenterid = "";
                string periodid = "";



                // Same case-insensitive scan as in GetCombineIndentSelectList, with periodid added
                // to the recognised names. The period applied in the SQL below is taken from
                // LoginDTO.WorkPeriodId.
                if (CriteriaDTO != null)
                {
                    for (int i = 0; i < CriteriaDTO.SectionCriteriaList.Count; i++)
                    {
                        for (int j = 0; j < CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList.Count; j++)
                        {
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "biztransactiontypeid")
                            {
                                biztransactiontypeid = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "combineindentid")
                            {
                                combineindentid = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "indentnumber")
                            {
                                indentnumber = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "processid")
                            {
                                processid = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "workcenterid")
                            {
                                workcenterid = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                            if (CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldName.ToLower() == "periodid")
                            {
                                periodid = Convert.ToString(CriteriaDTO.SectionCriteriaList[i].AttributesCriteriaList[j].FieldValue);
                            }
                          
                        }
                    }
                }

                // 1=1 gives a fixed first condition, so every later clause can begin with and. The
                // :periodid placeholder is filled in by ChangedByNamedParam before the query runs.
                StrSql = @"  select
 a.indentid as IndentId,
 a.COMBINEINDENTID as CombineIndentId,
 a.IndentNumber as IndentNumber,
  a.AMENDMENTSLNO as SlNo
 from tindent a
 where
 1=1
and a.periodid=:periodid
";

                // Filters test a single tindent row here, with the same contains match and quote
                // doubling as the combined list.
                if (biztransactiontypeid != "")
                {
                    StrSql = StrSql + "and a.BIZTransactionTypeId like '%" + biztransactiontypeid.Replace("'", "''") + "%'";
                }
                if (combineindentid != "")
                {
                    StrSql = StrSql + "and a.CombineIndentId like '%" + combineindentid.Replace("'", "''") + "%'";
                }
                if (indentnumber != "")
                {
                    StrSql = StrSql + "and a.IndentNumber like '%" + indentnumber.Replace("'", "''") + "%'";
                }
                if (processid != "")
                {
                    StrSql = StrSql + "and a.ProcessId like '%" + processid.Replace("'", "''") + "%'";
                }
                if (workcenterid != "")
                {
                    StrSql = StrSql + "and a.WorkCenterId like '%" + workcenterid.Replace("'", "''") + "%'";
                }

                // Names and values pair up by position, so periodid takes LoginDTO.WorkPeriodId.
                string[] NamedParam = { "periodid"};

                object[] Names = { LoginDTO.WorkPeriodId};

                // Substitution happens after all filters are appended, so both the select and the
                // count receive the period-limited text without the placeholder.
                StrSql = ICommonFunctionFrameDAL.ChangedByNamedParam(StrSql, NamedParam, Names);

                // Select branch: returns the requested page and commits, as in the combined list.
                if (Count == false)
                {
                    var List = IGenericLazyLoadingFrameDAL.ExceuteSelectQuery<IndentAndCombineIndentSelectListDTO>(StrSql, LoginDTO, FirstNumber, MaxResult, null);
                    IGenericLazyLoadingFrameDAL.Commit();
                    return List;
                }
                else
                {
                    List<IndentAndCombineIndentSelectListDTO> obj = new List<IndentAndCombineIndentSelectListDTO>();
                    IndentAndCombineIndentSelectListDTO objAccountsLedgerSelectListDTO = new IndentAndCombineIndentSelectListDTO();
                    // Counted over the same substituted SQL as the select branch.
                    int iCount = IGenericFrameDAL.TotalCountSql(StrSql, LoginDTO, true);
                    // Zero is raised to 1 here too, so an empty period still reports one record.
                    if (iCount == 0)
                    {
                        iCount = 1;
                    }
                    objAccountsLedgerSelectListDTO.NumberOfRecords = iCount;
                    obj.Add(objAccountsLedgerSelectListDTO);

                    IGenericLazyLoadingFrameDAL.Commit();

                    return obj;
                }


            }
            catch (Exception ex)
            {
                // Rolls back only when the lazy-loading object was created, then rethrows.
                if (IGenericLazyLoadingFrameDAL != null)
                    IGenericLazyLoadingFrameDAL.Rollback();
                throw ex;
            }
            finally
            {
                IGenericLazyLoadingFrameDAL = null;
                ICommonFunctionFrameDAL = null;
                IGenericFrameDAL = null;

            }



        }
    }
}

/*
 * Reads and updates excise register data, mostly limited to the login's working OU and period.
 * GetExciseDetails and the picklist open their own lazy-loading DAL sessions. The delete method
 * only returns SQL text for a caller to run. The two update methods and GetMaxOfEntryNo take an
 * optional shared DAL. When one is passed they run inside the caller's transaction and leave
 * commit and rollback to the caller; otherwise they open a session and commit or roll it back
 * themselves. Named parameters go through ChangedByNamedParam, and picklist filters go through
 * ApplyExciseRegisterNew, before a query runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using NHibernate.Mapping;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.Excise;
using Evrenia.FrameworkDAL.DTO.Event;



namespace TalraVia.CustomCode.ExciseRegister
{
    public class ExciseRegisterDAL : IExciseRegisterDAL
    {
        /// <summary>
        /// Queries the ExciseDetail entity by its ExciseRegister, OU and Period references rather
        /// than by table columns, and returns the loaded entities.
        /// </summary>
        public IList<ExciseDetail> GetExciseDetails(int ExciseRegisterId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();

            try
            {
                string Sql = "";
                // This session is neither committed nor rolled back here; the finally block only
                // clears the reference.
                GenericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                Sql = @" select
                excisedetail 
                from 
                ExciseDetail excisedetail 
                where 1=1  and excisedetail.ExciseRegister.Id=:exciseregisterid and excisedetail.OU.Id=:ouid and excisedetail.Period.Id=:periodid 
";

                // Each key pairs with the value at the same index: exciseregisterid with
                // ExciseRegisterId, ouid with WorkOUId, periodid with WorkPeriodId.
                string[] Key = { "exciseregisterid", "ouid", "periodid" };
                object[] Value ={ ExciseRegisterId, LoginDTO.WorkOUId,LoginDTO.WorkPeriodId };
                // The query that runs is the text returned by ChangedByNamedParam, not the
                // original.
                Sql = CommonFunctionDAL.ChangedByNamedParam(Sql, Key, Value);
                return GenericDAL.GetGenericCriteriaLoadQuery<ExciseDetail>(Sql, LoginDTO, -1, -1, null);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericDAL = null;
                CommonFunctionDAL = null;
            }
        }

        #region DeleteExciseRegisterDetails
        public string DeleteExciseRegisterDetails(int ExciseRegisterId)
        {
            try
            {
                // Unlike the update methods, this matches every detail row of the register in any
                // OU or period; e.g. 7 gives EXCISEREGISTERID= '7'.
                return " DELETE FROM MEXCISEREGISTERDETAIL WHERE EXCISEREGISTERID= '" + ExciseRegisterId.ToString() + "'";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Runs the update within SameTransaction when the caller passes it; otherwise in a session
        /// of its own, which it commits.
        /// </summary>
        public bool UpdateExciseRegisterLastNo(int ExciseRegisterId, int ExciseRegisterLastNo, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                GenericDAL = SameTransaction ?? new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Only the row for the working OU and period changes; e.g. register 3, last number
                // 120, OU 5, period 2 gives SET LASTNUMBER='120' where EXCISEREGISTERID=3 AND
                // OUID=5 AND PERIODID= 2.
                string Sql = "UPDATE MEXCISEREGISTERDETAIL SET LASTNUMBER='" + ExciseRegisterLastNo.ToString() + "' where EXCISEREGISTERID=" + (ExciseRegisterId).ToString() + " AND OUID=" + LoginDTO.WorkOUId.ToString() + " AND PERIODID= " + LoginDTO.WorkPeriodId.ToString();
                GenericDAL.ExceuteUpdateQuery(Sql, LoginDTO, null);
                // A shared DAL is not committed here, so this update is kept or lost together with
                // the caller's other writes.
                if (SameTransaction == null)
                    GenericDAL.Commit();
                // Every path that does not throw returns true, so a failure shows only as the
                // rethrown exception.
                return true;
            }
            catch (Exception ex)
            {
                // The null check covers a failure while the owned session is being created; a
                // shared transaction is left for its owner to roll back.
                if (SameTransaction == null && GenericDAL != null)
                    GenericDAL.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Despite the name, only PAGENO is set; LASTNUMBER is left unchanged. SameTransaction is
        /// taken as in UpdateExciseRegisterLastNo.
        /// </summary>
        public bool UpdateExciseRegisterLastNoAndPage(int ExciseRegisterId, int ExciseRegisterPageNo, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                GenericDAL = SameTransaction ?? new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Same row filter as UpdateExciseRegisterLastNo; e.g. page 4 gives SET PAGENO='4'.
                string Sql = "UPDATE MEXCISEREGISTERDETAIL SET PAGENO='" + ExciseRegisterPageNo.ToString() + "' where EXCISEREGISTERID=" + (ExciseRegisterId).ToString() + " AND OUID=" + LoginDTO.WorkOUId.ToString() + " AND PERIODID= " + LoginDTO.WorkPeriodId.ToString();
                GenericDAL.ExceuteUpdateQuery(Sql, LoginDTO, null);
                if (SameTransaction == null)
                    GenericDAL.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (SameTransaction == null && GenericDAL != null)
                    GenericDAL.Rollback();
                throw ex;
            }
        }

        #region Entry No
        /// <summary>
        /// Runs on the caller's transaction, when passed, so it sees entries not yet committed;
        /// otherwise on a session of its own. The filter is on period and page only, not OU or
        /// register.
        /// </summary>
        public List<MMMaxDTO> GetMaxOfEntryNo(int PageNo, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL SameTransaction = null)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                GenericDAL = SameTransaction ?? new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Joins detail rows to their heads by DOCUMENTID to reach the period; if no rows
                // match, MAX with no GROUP BY still yields one row, whose EntryNo is null.
                string Sql = @"SELECT MAX(MMDETAIL.EXCISEREGISTERLASTNO) AS EntryNo FROM TMMDETAIL MMDETAIL,TMMHEAD MMHEAD 
            WHERE MMHEAD.DOCUMENTID=MMDETAIL.DOCUMENTID 
            and MMHEAD.PERIODID=:periodid
            AND MMDETAIL.EXCISEREGISTERPAGENO=:pageno
";
                // Each key pairs with the value at the same index: pageno with PageNo, periodid
                // with WorkPeriodId.
                string[] Key = { "pageno", "periodid" };
                object[] Value = { PageNo, LoginDTO.WorkPeriodId};
                Sql = CommonFunctionDAL.ChangedByNamedParam(Sql, Key, Value);
                List<MMMaxDTO> MaxList = GenericDAL.ExceuteSelectQuery<MMMaxDTO>(Sql, LoginDTO, -1, -1, null);
                // An owned session is committed even for this read, which ends the transaction it
                // opened.
                if (SameTransaction == null)
                    GenericDAL.Commit();
                return MaxList;

            }
            catch (Exception ex)
            {
                if (SameTransaction == null && GenericDAL != null)
                    GenericDAL.Rollback();
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
                GenericDAL = null;
            }
        }

        #endregion
        #region picklist
        /// <summary>
        /// Returns Id and Name of registers joined to their detail rows; with no DISTINCT, a
        /// register is listed once for each detail row that passes the filters.
        /// </summary>
        public IList<ExcisePicklistDTO> GetSelectListExciseRegisterNew(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericDAL = null;
            try
            {
                string Sql = " ";
                Sql = @"select
            exc.EXCISEREGISTERID as  Id,
            exc.EXCISEREGISTERNAME as  Name 
            from
            MEXCISEREGISTER exc,
            MEXCISEREGISTERDETAIL excdet
            where
            exc.EXCISEREGISTERID=excdet.EXCISEREGISTERID 
";
                // The caller's criteria go through ApplyCriteria first, then the login's
                // UserCriteriaDTO, so the query reflects both; a null set is skipped.
                Sql = ApplyExciseRegisterNew(Sql, CriteriaDTO, LoginDTO);
                Sql = ApplyExciseRegisterNew(Sql, LoginDTO.UserCriteriaDTO, LoginDTO);
                
                // OU and period filters come after whatever the criteria added; each begins with
                // "and" because the base query already has a WHERE join.
                Sql = Sql + " and excdet.OUID= " + LoginDTO.WorkOUId.ToString();
                Sql = Sql + " and excdet.PERIODID= " + LoginDTO.WorkPeriodId.ToString();
                // The session is created only after the SQL is complete and is never committed
                // here.
                GenericDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                return GenericDAL.ExceuteSelectQuery<ExcisePicklistDTO>(Sql, LoginDTO, -1, -1, null);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericDAL = null;
            }
        }

        /// <summary>
        /// When CriteriaDTO is null the SQL is returned unchanged; otherwise ApplyCriteria rewrites
        /// it using the field-to-column map below.
        /// </summary>
        public string ApplyExciseRegisterNew(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // The column names the exc alias, so this map fits only queries that alias
                    // MEXCISEREGISTER as exc.
                    string[,] Data ={

           {"Name" , "exc.EXCISEREGISTERNAME"}

};

                    Sql = CommonFunctionDAL.ApplyCriteria(Sql, Data, CriteriaDTO, LoginDTO);
                }
                return Sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }
        #endregion
    }
}

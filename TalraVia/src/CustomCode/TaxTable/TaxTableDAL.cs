/*
 * Deletes the data under a tax table: addon rows, periods and detail rows. DeleteTaxTableAddon
 * also deletes the MTAXTABLE header row itself. On Oracle and PostgreSQL each statement runs at
 * once through the DAL and an empty string is returned. On other database types nothing runs here,
 * and the statements are returned as one concatenated string for the caller to execute. Either
 * method can use a DAL passed in by the caller, and in that case a failure rolls back that DAL.
 */
using System;
using TalraVia.DTO.TaxTable;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace TalraVia.CustomCode.TaxTable
{
    /// <summary>
    /// Holds no state, so each call decides for itself which DAL it uses.
    /// </summary>
    public class TaxTableDAL : ITaxTableDAL
    {
        /// <summary>
        /// Deletes the child rows of the tax table but keeps its MTAXTABLE row, so the table can be
        /// refilled under the same id.
        /// </summary>
        public string DeleteTaxTable(
                                            int TaxTableId,
                                            LoginDTO LoginDTO,
                                            IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            // A DAL passed in by the caller lets these deletes join the caller's work on that DAL,
            // while a null argument gives this call its own new instance.
            if (GenericDal != null)
            {
                GenericLazyLoadingFrameDAL = GenericDal;
            }
            else
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            }
            try
            {
                string Hql = "";
                // The branch depends only on LoginDTO.DatabaseType, and a null LoginDTO throws
                // here before the try's catch can roll back.
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE || LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                {
                    // Addons go first because their subquery finds detail ids through
                    // MTAXTABLEDETAIL. If the detail rows were deleted first, the subquery would
                    // match nothing and the addon rows would remain.
                    string MsSql = "DELETE  FROM MTAXTABLEDETAILADDON WHERE TAXTABLEDETAILID IN (SELECT TAXTABLEDETAILID FROM MTAXTABLEDETAIL WHERE TAXTABLEID='" + TaxTableId.ToString() + "')";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(MsSql, LoginDTO);

                    MsSql = "DELETE FROM MTAXTABLEPERIOD WHERE 1=1 AND TAXTABLEID='" + TaxTableId.ToString() + "' ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(MsSql, LoginDTO);

                    // The detail rows are deleted last among the children, once no addon row still
                    // depends on them.
                    MsSql = "DELETE FROM MTAXTABLEDETAIL WHERE 1=1 AND TAXTABLEID='" + TaxTableId.ToString() + "'";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(MsSql, LoginDTO);
                }
                else
                {
                    // Nothing is executed in this branch. The three statements are built in the
                    // same order as above and returned.
                    Hql = "DELETE  FROM MTAXTABLEDETAILADDON WHERE TAXTABLEDETAILID IN(SELECT DISTINCT TAXTABLEDETAILID FROM MTAXTABLEDETAIL WHERE TAXTABLEID='" + TaxTableId.ToString() + "')";
                    Hql += "DELETE FROM MTAXTABLEPERIOD WHERE 1=1 AND TAXTABLEID='" + TaxTableId.ToString() + "' ";
                    Hql += "DELETE FROM MTAXTABLEDETAIL WHERE 1=1 AND TAXTABLEID='" + TaxTableId.ToString() + "'";
                }
                // The returned string is empty when the statements were already run on Oracle or
                // PostgreSQL.
                return Hql;
            }
            catch (Exception Ex)
            {
                // Only a DAL passed in by the caller is rolled back. An instance created here is
                // left as it is, and the exception is rethrown.
                if (GenericDal != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// Does the same deletes as DeleteTaxTable and then deletes the tax table's own MTAXTABLE
        /// row, removing the table completely.
        /// </summary>
        public string DeleteTaxTableAddon(
                                            int TaxTableId,
                                            LoginDTO LoginDTO,
                                            IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            if (GenericDal != null)
            {
                GenericLazyLoadingFrameDAL = GenericDal;
            }
            else
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
            }
            try
            {
                string Hql = "";
                if (LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE || LoginDTO.DatabaseType == (int)Evrenia.FrameworkDAL.DataBaseType.PostgreSQL)
                {
                    string MsSql = "DELETE  FROM MTAXTABLEDETAILADDON WHERE TAXTABLEDETAILID IN (SELECT TAXTABLEDETAILID FROM MTAXTABLEDETAIL WHERE TAXTABLEID='" + TaxTableId.ToString() + "')";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(MsSql, LoginDTO);

                    MsSql = "DELETE FROM MTAXTABLEPERIOD WHERE 1=1 AND TAXTABLEID='" + TaxTableId.ToString() + "' ";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(MsSql, LoginDTO);

                    MsSql = "DELETE FROM MTAXTABLEDETAIL WHERE 1=1 AND TAXTABLEID='" + TaxTableId.ToString() + "'";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(MsSql, LoginDTO);

                    // The header row is deleted after all its child rows, so no detail, period or
                    // addon row is left pointing at a deleted tax table.
                    MsSql = "DELETE FROM MTAXTABLE WHERE 1=1 AND TAXTABLEID='" + TaxTableId.ToString() + "'";
                    GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(MsSql, LoginDTO);
                }
                else
                {
                    // As in DeleteTaxTable, the statements are only returned here. MTAXTABLE comes
                    // last in the text, so the rows under it are removed before it.
                    Hql = "DELETE  FROM MTAXTABLEDETAILADDON WHERE TAXTABLEDETAILID IN(SELECT DISTINCT TAXTABLEDETAILID FROM MTAXTABLEDETAIL WHERE TAXTABLEID='" + TaxTableId.ToString() + "')";
                    Hql += "DELETE FROM MTAXTABLEPERIOD WHERE 1=1 AND TAXTABLEID='" + TaxTableId.ToString() + "' ";
                    Hql += "DELETE FROM MTAXTABLEDETAIL WHERE 1=1 AND TAXTABLEID='" + TaxTableId.ToString() + "'";
                    Hql += "DELETE FROM MTAXTABLE WHERE 1=1 AND TAXTABLEID='" + TaxTableId.ToString() + "'";
                }
                return Hql;
            }
            catch (Exception Ex)
            {
                // Rollback happens only with a DAL passed in by the caller, after which the
                // exception is rethrown.
                if (GenericDal != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }
    }
}

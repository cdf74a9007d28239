/*
 * Returns, for one indent, the latest production end date and end time of each detail line. It
 * reads the lines of that indent's previous indent when one is set. The method builds a SQL query
 * and binds the indent id and the login's work unit id into it. It runs the query through an
 * NHibernate lazy-loading data layer and commits on success. On any exception it rolls back and
 * rethrows.
 */
using System;
using System.Collections.Generic;

namespace TalraVia.CustomCode.Indent
{
    public partial class IndentDAL : IIndentDAL
    {
        /// <summary>
        /// Calculate Prev Process Time
        /// </summary>
        public List<DTO.Production.ProductionDetailDTO> CalculatePrevProcessTime(int IndentId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.ICommonFunctionFrameDAL commonFunction = new Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction.CommonFunctionFrameDAL();
            Evrenia.FrameworkDAL.CustomCode.GenericClass.IGenericLazyLoadingFrameDAL genericLazyLoadingFrameDAL = null;
            try
            {
                // Created inside the try so that a failed construction still reaches the catch,
                // where the null check skips the rollback.
                genericLazyLoadingFrameDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                string selectQry = "";
                // OUTER APPLY with MAX yields one row per detail even without production
                // resources, so Isnull turns those NULLs into end time 0 and date 01-Jan-1899. The
                // CASE uses the indent itself when PREVIOUSINDENTID is NULL or -1. Example: indent
                // 10 with previous indent 7 reads the detail lines of indent 7.
                selectQry = @"SELECT Isnull(cc.ENDTIME, 0)             AS ProductionDetailEndTime, 
                Isnull(cc.ENDDATE, '01-Jan-1899') AS ProductionDate 
            FROM   Fnindentwip(:ouid, '9999-12-31')a,
            TINDENTDETAIL b
            OUTER apply(SELECT Max(res.ENDDATE) ENDDATE,
                        Max(res.ENDTIME) ENDTIME
                FROM   TPRODUCTIONDETAIL dtl,
                        TPRODUCTIONRESOURCE res
                WHERE  1 = 1
                        AND dtl.PRODUCTIONDETAILID = res.PRODUCTIONDETAILID
                        AND dtl.INDENTDETAILID = b.INDENTDETAILID)cc
            WHERE  a.INDENTID = :indentid
                AND CASE
                    WHEN Isnull(a.PREVIOUSINDENTID, -1) = -1 THEN a.INDENTID
                    ELSE a.PREVIOUSINDENTID
                    END = b.INDENTID
";
                // Names and values are paired by position, so both arrays must keep the same
                // order.
                var param = new string[] { "indentid", "ouid" };
                var value = new object[] { IndentId, LoginDTO.WorkOUId };
                selectQry = commonFunction.ChangedByNamedParam(selectQry, param, value);

                var productionDetailList = genericLazyLoadingFrameDAL.ExceuteSelectQuery<TalraVia.DTO.Production.ProductionDetailDTO>(selectQry, LoginDTO);
                genericLazyLoadingFrameDAL.Commit();
                return productionDetailList;

            }
            catch (Exception ex)
            {
                if (genericLazyLoadingFrameDAL != null)
                {
                    genericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                commonFunction = null;
                genericLazyLoadingFrameDAL = null;
            }
        }

    }
}

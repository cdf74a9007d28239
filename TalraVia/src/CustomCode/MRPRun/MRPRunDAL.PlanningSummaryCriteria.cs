/*
 * Three methods each take a SQL string and, only when a CriteriaDTO is supplied, hand it to the
 * shared ApplyCriteria helper together with a table of criteria field names and column references,
 * then return the string the helper produces. Each method has its own table, tied to the aliases
 * of one particular query; they share no state.
 */
using System;
using System.Data.SqlClient;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using InjectModel = Evrenia.FrameworkDAL.DTO;



namespace TalraVia.CustomCode.MRPRun
{
    public partial class MRPRunDAL : IMRPRunDAL
    {
        public object PlanningDetailSummaryReportDTOs { get; set; }
        /// <summary>
        /// With a null CriteriaDTO the SQL comes back unchanged.
        /// </summary>
        public string ApplyPlanningInsertDetail1(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // Left entries are criteria field names and right entries are alias-qualified
                    // columns, so this mapping only fits SQL whose table is aliased a.
                    string[,] obj = { { "ItemId", "a.ItemId" }, { "OuId", "a.ouid" }, { "SkuId", "a.skuid" } };

                    Sql = CommonFunction.ApplyCriteria(Sql, obj, CriteriaDTO, LoginDTO);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clearing the local variable only drops this method's reference to the helper.
                CommonFunction = null;
            }

            return Sql;
        }
           public string ApplyPlanningDetailSummary2(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // These columns are qualified with itemou, so the SQL passed in must use that
                    // alias.
                    string[,] obj = { {"OuId","itemou.ouid"},{"ItemId","itemou.ItemId"},{"IsMakeOrBuy","itemou.IsMakeorBuy"} };

                    Sql = CommonFunction.ApplyCriteria(Sql, obj, CriteriaDTO, LoginDTO);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunction = null;
            }

            return Sql;
        }

        public string ApplyPlanningDetailSummary3(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                if (CriteriaDTO != null)
                {
                    // This is the only mapping that allows filtering on PartyId and EmployeeId,
                    // and its columns come from four aliases: b, io, p and e.
                    string[,] obj = { {"OuId","b.ouid"},{"ItemId", "b.ItemId"}, {"IsMakeOrBuy", "io.IsMakeorBuy"},{"PartyId","p.PartyId"},{"EmployeeId","e.EmployeeId"} ,{"SkuId","b.skuid"} };

                    Sql = CommonFunction.ApplyCriteria(Sql, obj, CriteriaDTO, LoginDTO);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunction = null;
            }

            return Sql;
        }
    }
}

/*
 * Builds the production and PPM report strings for this part of ProductionBLL. Most report methods
 * share one shape. Each opens a lazy-loading NHibernate frame for the login and asks ProductionDAL
 * for rows. It then returns either those rows as JSON or, when Count is true, a record count as
 * text, and commits the frame. On any exception the frame is rolled back if it was created, and
 * the exception is rethrown. The summary, status and list reports answer a count request with a
 * fixed "0" and make no query. Two other methods work differently: one gathers full indent records
 * for a picklist through IndentBLL, and one runs a direct update on a posted indent detail row.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.DTO.Production;
using TalraVia.CustomCode.Production;
using TalraVia.DTO.Indent;
using Evrenia.MMBLL.Indent;

namespace Evrenia.MMBLL.Production
{
    public partial class ProductionBLL : IProductionBLL
    {
        /// <summary>
        /// Returns one of two string shapes, chosen by Count. When Count is false, the result is a
        /// JSON array of WOClosingReportDTO rows. When Count is true, it is the NumberOfRecords of
        /// the first returned row as decimal text; for example, a first row holding 42 gives "42".
        /// FirstNumber, MaxResult and CriteriaDTO are passed to the DAL unchanged in both modes.
        /// </summary>
        public string GetWOClosingReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL commonMethodDAL = new CommonFunctionFrameDAL();
            // Declared as null outside the try so the catch block can tell whether the frame was
            // ever built before it attempts a rollback.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string strOutput = "";
                // The frame is opened for this login before the DAL call and committed only after
                // the result string is built. A failure in the query or in serialization therefore
                // reaches the catch before any commit.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL oProdutionDAL = new ProductionDAL();
                if (!Count)
                {
                    // The literal false matches Count, which is always false in this branch, so
                    // the DAL is asked for row data rather than a count row.
                    IList<WOClosingReportDTO> oWOClosingReportDTO = oProdutionDAL.GetWOClosingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    strOutput = commonMethodDAL.SerializeJson<IList<WOClosingReportDTO>>(oWOClosingReportDTO);
                }
                else
                {
                    IList<WOClosingReportDTO> oWOClosingReportDTOS = oProdutionDAL.GetWOClosingReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode relies on the DAL returning at least one row whose
                    // NumberOfRecords carries the total. Only index 0 is read, and any further
                    // rows are ignored.
                    strOutput = (oWOClosingReportDTOS[0].NumberOfRecords.ToString());
                }

                // Commit runs only once strOutput is complete, so a serialization error leads to a
                // rollback instead of a commit.
                GenericLazyLoadingFrameDAL.Commit();

                return strOutput;
            }
            catch (Exception actualException)
            {
                // If the frame constructor itself threw, the reference is still null and there is
                // nothing to roll back.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                // The exception is rethrown after the rollback, so callers see the failure rather
                // than an empty string.
                throw actualException;
            }
            finally
            {
                // The finally block runs on both the return path and the rethrow path. Clearing
                // these locals does not change a value that has already been returned.
                GenericLazyLoadingFrameDAL = null;
                commonMethodDAL = null;

            }
        }

        /// <summary>
        /// Follows the same Count contract as the work-order closing report, but its rows are
        /// WOIssuedStatusReportDTD records from GetWOIssuedStatusReport.
        /// </summary>
        public string GetWOIssuedStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL commonMethodDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string strOutput = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL oProdutionDAL = new ProductionDAL();
                if (!Count)
                {
                    // Passing false explicitly here is the same as passing Count, because this
                    // branch only runs when Count is false.
                    IList<WOIssuedStatusReportDTD> oWOIssuedStatusReportDTD = oProdutionDAL.GetWOIssuedStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    strOutput = commonMethodDAL.SerializeJson<IList<WOIssuedStatusReportDTD>>(oWOIssuedStatusReportDTD);
                }
                else
                {
                    IList<WOIssuedStatusReportDTD> oWOIssuedStatusReportDTDS = oProdutionDAL.GetWOIssuedStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The total is taken from the first row. An empty list in count mode makes
                    // this index access throw, and that exception goes through the
                    // rollback-and-rethrow path below.
                    strOutput = (oWOIssuedStatusReportDTDS[0].NumberOfRecords.ToString());
                }

                // The commit follows both branches, so count requests are committed in the same
                // way as data requests.
                GenericLazyLoadingFrameDAL.Commit();

                return strOutput;
            }
            catch (Exception actualException)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw actualException;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonMethodDAL = null;

            }
        }

        /// <summary>
        /// Type is passed to the DAL as its first argument, ahead of the paging values. This method
        /// never inspects Type itself.
        /// </summary>
        public string GetProductionSummaryReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonMethodDAL = new CommonFunctionFrameDAL();
            // Here the DAL is held through IProductionDAL and created before the try, so the
            // finally block clears it together with the other locals.
            IProductionDAL reportDAL = new ProductionDAL();
            try
            {
                string strOutput = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (!Count)
                {

                    // The DAL returns an IEnumerable, which SerializeJson enumerates while
                    // building the JSON text. All of that happens before Commit.
                    IEnumerable<ProductionSummaryReportDTO> productionSummaryReportDTO = reportDAL.GetProductionSummaryReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);

                    strOutput = commonMethodDAL.SerializeJson<IEnumerable<ProductionSummaryReportDTO>>(productionSummaryReportDTO);

                }
                else
                {
                    // Count mode makes no DAL call and always answers "0", whatever CriteriaDTO
                    // would match.
                    strOutput = "0";
                }

                // Commit still runs in count mode, even though nothing was queried through the
                // DAL.
                GenericLazyLoadingFrameDAL.Commit();

                return strOutput;
            }
            catch (Exception actualException)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw actualException;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonMethodDAL = null;
                reportDAL = null;

            }
        }

        /// <summary>
        /// Built like the production summary report but without the Type argument. Rows are
        /// serialized to JSON, and a count request returns "0" without a query.
        /// </summary>
        public string GetProductionStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonMethodDAL = new CommonFunctionFrameDAL();
            IProductionDAL reportDAL = new ProductionDAL();
            try
            {
                string strOutput = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (!Count)
                {

                    // Only FirstNumber, MaxResult, CriteriaDTO and LoginDTO reach the DAL, and
                    // false is passed as the count flag.
                    IEnumerable<ProductionStatusReportDTO> productionStatusReportDTO = reportDAL.GetProductionStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);

                    strOutput = commonMethodDAL.SerializeJson<IEnumerable<ProductionStatusReportDTO>>(productionStatusReportDTO);

                }
                else
                {
                    // The same fixed "0" as the summary report. A caller that uses this value for
                    // paging will see no records.
                    strOutput = "0";
                }

                GenericLazyLoadingFrameDAL.Commit();

                return strOutput;
            }
            catch (Exception actualException)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw actualException;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonMethodDAL = null;
                reportDAL = null;

            }
        }

        /// <summary>
        /// Follows the same pattern for ProductionListReportDTO rows. The returned string is either
        /// a JSON array or the constant "0".
        /// </summary>
        public string GetProductionListReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonMethodDAL = new CommonFunctionFrameDAL();
            IProductionDAL reportDAL = new ProductionDAL();
            try
            {
                string strOutput = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                if (!Count)
                {

                    IEnumerable<ProductionListReportDTO> productionListReportDTO = reportDAL.GetProductionListReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);

                    strOutput = commonMethodDAL.SerializeJson<IEnumerable<ProductionListReportDTO>>(productionListReportDTO);

                }
                else
                {
                    // Count requests get "0" here too, with no DAL call.
                    strOutput = "0";
                }

                GenericLazyLoadingFrameDAL.Commit();

                return strOutput;
            }
            catch (Exception actualException)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw actualException;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonMethodDAL = null;
                reportDAL = null;

            }
        }

        /// <summary>
        /// Both branches pass Count straight to the DAL. The data branch therefore sends false and
        /// the count branch sends true, the same values the closing and issued-status reports pass
        /// as literals.
        /// </summary>
        public string GetWOPlanStockTransferReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL commonMethodDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string strOutput = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL oProdutionDAL = new ProductionDAL();
                if (!Count)
                {
                    IList<WOPlanStockTransferReportDTO> oWOPlanStockTransferReportDTO = oProdutionDAL.GetWOPlanStockTransferReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    strOutput = commonMethodDAL.SerializeJson<IList<WOPlanStockTransferReportDTO>>(oWOPlanStockTransferReportDTO);
                }
                else
                {
                    IList<WOPlanStockTransferReportDTO>  oWOPlanStockTransferReportDTOS= oProdutionDAL.GetWOPlanStockTransferReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The first row's NumberOfRecords becomes the returned text. The other fields
                    // of that row are not used in this mode.
                    strOutput = (oWOPlanStockTransferReportDTOS[0].NumberOfRecords.ToString());
                }

                GenericLazyLoadingFrameDAL.Commit();

                return strOutput;
            }
            catch (Exception actualException)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw actualException;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonMethodDAL = null;

            }
        }
        /// <summary>
        /// Data rows are ProductionPlanningReportDTO records, fetched through
        /// GetProductionStockPlanningReport with Count forwarded as is.
        /// </summary>
        public string GetProductionStockPlanningReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL commonMethodDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string strOutput = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL oProdutionDAL = new ProductionDAL();
                if (!Count)
                {
                    IList<ProductionPlanningReportDTO> oProductionPlanningReportDTO = oProdutionDAL.GetProductionStockPlanningReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    strOutput = commonMethodDAL.SerializeJson<IList<ProductionPlanningReportDTO>>(oProductionPlanningReportDTO);
                }
                else
                {
                    IList<ProductionPlanningReportDTO> oProductionAbstractForWorkOrderReportDTO = oProdutionDAL.GetProductionStockPlanningReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As in the stock transfer report, the count comes from the first row, so the
                    // DAL must return at least one row in count mode.
                    strOutput = (oProductionAbstractForWorkOrderReportDTO[0].NumberOfRecords.ToString());
                }

                GenericLazyLoadingFrameDAL.Commit();

                return strOutput;
            }
            catch (Exception actualException)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw actualException;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonMethodDAL = null;

            }
        }

        /// <summary>
        /// Opens no lazy-loading frame and commits nothing. It reads a picklist from ProductionDAL,
        /// fetches each full indent through IndentBLL, and returns them all as one JSON array. For
        /// a picklist of three entries it makes three Get calls and returns three IndentDTO objects
        /// in picklist order.
        /// </summary>
        public string GetWorkOrderForProcessBasedSave(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDAL = new CommonFunctionFrameDAL();
            List<IndentPicklistDTO> oIndentPicklistDTO = new List<IndentPicklistDTO>();
            IProductionDAL productionDAL = new ProductionDAL();
            IIndentBLL indentBLL = new IndentBLL();
            List<IndentDTO> oIndentDTOList = new List<IndentDTO>();
            try
            {
                string strOutput = "";
                // The picklist filtered by CriteriaDTO supplies only the Id values used for the
                // per-indent lookups below.
                oIndentPicklistDTO = productionDAL.IndentPicklist(CriteriaDTO, LoginDTO);
                // An empty picklist is treated as a validation failure rather than an empty
                // result, so callers receive this message instead of an empty JSON array.
                if (oIndentPicklistDTO.Count == 0)
                {
                    throw new ValidationFaliedException("No Data Found for this filter.");
                }
                for (int i = 0; i < oIndentPicklistDTO.Count; i++)
                {
                    IndentDTO oIndentDTO = new IndentDTO();
                    // IndentBLL.Get returns JSON, so each indent is serialized there and
                    // deserialized here before it is added. A failure in any one lookup aborts the
                    // whole call, and no partial list is returned.
                    string indentJson = indentBLL.Get(oIndentPicklistDTO[i].Id, LoginDTO);
                    oIndentDTO = commonFunctionFrameDAL.JsonDeserializerString<IndentDTO>(indentJson);
                    oIndentDTOList.Add(oIndentDTO);
                }
                // The output list keeps the same order as the picklist, because entries are
                // appended in loop order.
                strOutput = commonFunctionFrameDAL.SerializeJson<List<IndentDTO>>(oIndentDTOList);
                return strOutput;
            }
            catch (Exception actNCMListCountException)
            {
                // No rollback is needed because this method opens no frame. Every exception,
                // including the validation one above, is rethrown.
                throw actNCMListCountException;
            }
            finally
            {
                commonFunctionFrameDAL = null;
                oIndentPicklistDTO = null;
                productionDAL = null;
                indentBLL = null;

            }
        }

        /// <summary>
        /// SupplierRejectionStatusReportDTD rows follow the same two-mode contract: JSON rows, or
        /// the first row's NumberOfRecords as text.
        /// </summary>
        public string GetSupplierRejectionStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL commonMethodDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string strOutput = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL oProdutionDAL = new ProductionDAL();
                if (!Count)
                {
                    IList<SupplierRejectionStatusReportDTD> oSupplierRejectionStatusReportDTD = oProdutionDAL.GetSupplierRejectionStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    strOutput = commonMethodDAL.SerializeJson<IList<SupplierRejectionStatusReportDTD>>(oSupplierRejectionStatusReportDTD);
                }
                else
                {
                    IList<SupplierRejectionStatusReportDTD> oSupplierRejectionStatusReportDTD = oProdutionDAL.GetSupplierRejectionStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Reads the total from index 0 of the count-mode result, which the DAL must
                    // supply as at least one row.
                    strOutput = (oSupplierRejectionStatusReportDTD[0].NumberOfRecords.ToString());
                }

                // The frame is committed only after either branch has produced its string.
                GenericLazyLoadingFrameDAL.Commit();

                return strOutput;
            }
            catch (Exception actualException)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw actualException;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonMethodDAL = null;

            }
        }

        /// <summary>
        /// Uses the same two-mode contract with InhouseWithAssemblyPPMReportDTD rows, passing Count
        /// through to the DAL unchanged.
        /// </summary>
        public string GetInhouseWithAssemblyPPMReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL commonMethodDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string strOutput = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL oProdutionDAL = new ProductionDAL();
                if (!Count)
                {
                    IList<InhouseWithAssemblyPPMReportDTD> oInhouseWithAssemblyPPMReportDTD = oProdutionDAL.GetInhouseWithAssemblyPPMReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    strOutput = commonMethodDAL.SerializeJson<IList<InhouseWithAssemblyPPMReportDTD>>(oInhouseWithAssemblyPPMReportDTD);
                }
                else
                {
                    IList<InhouseWithAssemblyPPMReportDTD> oInhouseWithAssemblyPPMReportDTD = oProdutionDAL.GetInhouseWithAssemblyPPMReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // In count mode only NumberOfRecords of the first row is read; the remaining
                    // fields and rows are not used.
                    strOutput = (oInhouseWithAssemblyPPMReportDTD[0].NumberOfRecords.ToString());
                }

                GenericLazyLoadingFrameDAL.Commit();

                return strOutput;
            }
            catch (Exception actualException)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw actualException;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonMethodDAL = null;

            }
        }

        /// <summary>
        /// Uses the same two-mode contract with ItemWiseWOStatusReportDTO rows from
        /// GetItemWiseWOStatusReport.
        /// </summary>
        public string GetItemWiseWOStatusReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL commonMethodDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string strOutput = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL oProdutionDAL = new ProductionDAL();
                if (!Count)
                {
                    IList<ItemWiseWOStatusReportDTO> oItemWiseWOStatusReportDTO = oProdutionDAL.GetItemWiseWOStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    strOutput = commonMethodDAL.SerializeJson<IList<ItemWiseWOStatusReportDTO>>(oItemWiseWOStatusReportDTO);
                }
                else
                {
                    IList<ItemWiseWOStatusReportDTO> oItemWiseWOStatusReportDTO = oProdutionDAL.GetItemWiseWOStatusReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The first row's NumberOfRecords becomes the count string, for example 7
                    // becomes "7".
                    strOutput = (oItemWiseWOStatusReportDTO[0].NumberOfRecords.ToString());
                }

                GenericLazyLoadingFrameDAL.Commit();

                return strOutput;
            }
            catch (Exception actualException)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw actualException;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonMethodDAL = null;

            }
        }

        /// <summary>
        /// Takes Type like the production summary report, but its count mode does query the DAL. It
        /// reads NumberOfRecords from the first PPMReportSummaryDTO row instead of returning a
        /// fixed "0".
        /// </summary>
        public string GetPPMReportSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {

            ICommonFunctionFrameDAL commonMethodDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                string strOutput = "";
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ProductionDAL oProdutionDAL = new ProductionDAL();
                if (!Count)
                {
                    // Type comes first in the argument list here, followed by the paging values
                    // and Count.
                    IList<PPMReportSummaryDTO> oPPMReportSummaryDTO = oProdutionDAL.GetPPMReportSummary(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    strOutput = commonMethodDAL.SerializeJson<IList<PPMReportSummaryDTO>>(oPPMReportSummaryDTO);
                }
                else
                {
                    IList<PPMReportSummaryDTO> oPPMReportSummaryDTO = oProdutionDAL.GetPPMReportSummary(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Depends on at least one row being returned when Count is true, as in the
                    // other counted reports.
                    strOutput = (oPPMReportSummaryDTO[0].NumberOfRecords.ToString());
                }

                GenericLazyLoadingFrameDAL.Commit();

                return strOutput;
            }
            catch (Exception actualException)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw actualException;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonMethodDAL = null;

            }
        }

        /// <summary>
        /// Sets the routing detail serial number on one posted indent detail row and returns true
        /// once the update is committed. Failures are rethrown after a rollback, so the method
        /// never returns false.
        /// </summary>
        public bool UpdateTpostedIndentDetailSlno(int IndentDetailId, int SlNo, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL commonFunction = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Both ints are joined into the statement as decimal text. For example,
                // IndentDetailId 15 and SlNo 3 give: update TPOSTEDINDENTDETAIL set
                // ROUTINGDETAILSLNO=3 where INDENTDETAILID=15.
                string body = "update TPOSTEDINDENTDETAIL set ROUTINGDETAILSLNO=" + SlNo + " where INDENTDETAILID=" + IndentDetailId;
                // The update runs through the same frame that is committed on the next line, so
                // the change and its commit happen within this one frame.
                GenericLazyLoadingFrameDAL.ExceuteUpdateQuery(body, LoginDTO);
                // The commit must come before the return. Without it the change would stay inside
                // an uncommitted frame.
                GenericLazyLoadingFrameDAL.Commit();
                return true;
            }
            catch (Exception actualException)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    // The rollback happens only if the frame was built, covering a failure in
                    // either the update or the commit.
                    GenericLazyLoadingFrameDAL.Rollback();
                }

                throw actualException;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                commonFunction = null;
            }
        }
    }
}

/*
 * Serves the production material usage and product cost register reports, product cost entry
 * (list, save, delete, load), and asynchronous cost posting. The report and load methods share one
 * pattern: with Count false the DAL rows are serialized to JSON, and with Count true the DAL is
 * called in count mode and the first row's NumberOfRecords is returned as text, so a paged grid
 * makes one call for a page and one for its total. Save and delete open an NHibernate-backed unit
 * of work, commit once at the end, and roll back before rethrowing on any exception. Cost posting
 * packs its arguments into a ProductCostPostDTO and hands it to ProcessCostPostingAsync through
 * AsyncFunc. That method runs the CostPosting procedure while holding _sessionMutex and then
 * raises an event carrying the cost analysis and organization unit names.
 * getresultCostPosting_Completed only logs how the background run ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.Poco;
using TalraVia.DTO.ProductCost;
using TalraVia.DTO.Production;
using TalraVia.CustomCode.Production;
using TalraVia.CustomCode.ProductCostDAL;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using TalraVia.DTO.Costing;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.Connection;
using AsyncFunc;

namespace Evrenia.MMBLL.ProductCost
{
    using Item = TalraVia.Poco.Item;
    using SKU = TalraVia.Poco.SKU;
    using ProductCost = TalraVia.Poco.ProductCost;

    public partial class ProductCostBLL : IProductCostBLL
    {        

        #region Production Material Usage Register
        /// <summary>
        /// to Get Production Material Usage Cost Report based on criteria to fetch the Data
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetProductionMaterialUsageCostReport(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            // Holds either the JSON page or the record count as text, depending on Count.
            string CustomDTOs = "";
            IProductionDAL ProductionDAL = new ProductionDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // In count mode the DAL is expected to return at least one row; an empty list
                // makes the [0] indexer throw ArgumentOutOfRangeException, which reaches the
                // caller through the rethrow below.
                if (Count == false)
                {
                    IList<ProductionMaterialUsageCost> ProductionMaterialUsageCostDTOs = ProductionDAL.GetProductionMaterialUsageCostReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    CustomDTOs = CommonFunctionFrameDAL.SerializeJson(ProductionMaterialUsageCostDTOs);
                }
                else
                {
                    IList<ProductionMaterialUsageCost> ProductionMaterialUsageCostDTOs = ProductionDAL.GetProductionMaterialUsageCostReport(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The total row count is read from the first row only; other rows, if any, are
                    // ignored.
                    CustomDTOs = ProductionMaterialUsageCostDTOs[0].NumberOfRecords.ToString();
                }
                return CustomDTOs;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                ProductionDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region Product Cost Register
        /// <summary>
        /// to Get Product Cost Register Report based on criteria to fetch the Data
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetProductCostRegisterReport(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            IProductCostDAL ProductCostDAL = new ProductCostDAL();
            IGenericLazyLoadingFrameDAL genFactory = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                string CustomDTOs = "";
                // The unit of work is opened before the query, so the DAL read runs while it is
                // active; it is committed on success and rolled back in the catch.
                genFactory = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, true, false);
                if (Count == false)
                {
                    // Type is passed through unchanged to the DAL together with the paging values
                    // and criteria.
                    List<ProductCostRegisterReportDTO> ProductCostRegisterReportDTOs = ProductCostDAL.GetProductCostRegisterReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    CustomDTOs = CommonFunctionFrameDAL.SerializeJson(ProductCostRegisterReportDTOs);
                }
                else
                {
                    List<ProductCostRegisterReportDTO> ProductCostRegisterReportDTOs = ProductCostDAL.GetProductCostRegisterReport(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As in the other count branches, the total travels on the first returned row,
                    // so an empty result throws here.
                    CustomDTOs = ProductCostRegisterReportDTOs[0].NumberOfRecords.ToString();
                }
                // Commit comes after serialization, so a failure while reading or serializing
                // still goes to the rollback in the catch.
                genFactory.Commit();
                return CustomDTOs;
            }
            catch (Exception ex)
            {
                // The null check covers a failure inside the GenericNhibernateLazyLoadingFrameDAL
                // constructor, when there is nothing to roll back.
                if (genFactory != null)
                    genFactory.Rollback();
                throw ex;
            }
            finally
            {
                ProductCostDAL = null;
                genFactory = null;
                CommonFunctionFrameDAL = null;
            }
        }
        #endregion

        #region Product Costing
        /// <summary>
        /// GetProductCost
        /// </summary>
        /// <param name="CostAnalysisId"></param>
        /// <param name="FromNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string GetProductCost(int CostAnalysisId, int FromNumber, int MaxResult, LoginDTO LoginDTO, bool Count = false)
        {
            IProductCostDAL ProductCostDAL = new ProductCostDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genFactory = null;
            try
            {
                string CustomDTOs = "";
                // Rows are scoped by CostAnalysisId; FromNumber and MaxResult page them the same
                // way FirstNumber and MaxResult do in the reports.
                if (Count == false)
                {
                    List<ProductCostDTO> ProductCostsDTO = ProductCostDAL.GetProductCost(CostAnalysisId, FromNumber, MaxResult, LoginDTO, false);
                    CustomDTOs = CommonFunctionFrameDAL.SerializeJson(ProductCostsDTO);
                }
                else
                {
                    List<ProductCostDTO> ProductCostsDTO = ProductCostDAL.GetProductCost(CostAnalysisId, FromNumber, MaxResult, LoginDTO, Count);
                    // Count mode returns only the total carried on the first row.
                    CustomDTOs = ProductCostsDTO[0].NumberOfRecords.ToString();
                }
                return CustomDTOs;
            }
            catch (Exception ex)
            {
                if (genFactory != null)
                    genFactory.CloseConnection();
                throw ex;
            }
            finally
            {
                ProductCostDAL = null;
                CommonFunctionFrameDAL = null;
                genFactory = null;
            }
        }

        /// <summary>
        /// SaveProductCost
        /// </summary>
        /// <param name="ProductCostDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool SaveProductCost(List<ProductCostDTO> ProductCostDTOs, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genFactory = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                #region Validations On Backend

                // An empty list is rejected before any session is opened or numbers are reserved;
                // a null list instead throws NullReferenceException here, with genFactory still
                // null, so there is no rollback.
                if (ProductCostDTOs.Count == 0)
                    throw new MethodNotAllowedException("There is no data to save..");

                #endregion

                genFactory = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Reserves a block of Count + 100 numbers under the PRODUCTCOST key in one call;
                // new rows take StartNumber + Index + 1. Example: StartNumber 500 with three DTOs
                // where only the first and third are new gives Ids 501 and 503, and 502 stays
                // unused.
                AutoNumberDTO AutoNumber = genFactory.GetNumber((ProductCostDTOs.Count + 100), "PRODUCTCOST", LoginDTO);

                for (int Index = 0; Index < ProductCostDTOs.Count; Index++)
                {
                    #region Production Material  Cost Mapping
                    // Each DTO becomes a fresh ProductCost whose related entities (OU, Item, SKU,
                    // UOM, Currency, BuyUOM, CostAnalysis) are stubs carrying only an Id, which is
                    // enough for the save to write their foreign keys.
                    ProductCost ProductCost = new ProductCost();
                    ProductCost.Id = ProductCostDTOs[Index].ProductCostId;
                    ProductCost.OU = new OrganizationUnit();
                    ProductCost.OU.Id = ProductCostDTOs[Index].OUId;
                    // Convert.ToByte throws if the value does not fit a byte (0 to 255); that
                    // exception rolls back the whole batch, not just this row.
                    ProductCost.Type = Convert.ToByte(ProductCostDTOs[Index].ProductCostType);
                    ProductCost.Item = new Item();
                    ProductCost.Item.Id = ProductCostDTOs[Index].ItemId;
                    ProductCost.SKU = new SKU();
                    ProductCost.SKU.Id = ProductCostDTOs[Index].SKUId;
                    ProductCost.Quantity = Convert.ToDouble(ProductCostDTOs[Index].ProductCostQuantity);
                    ProductCost.UOM = new UOM();
                    ProductCost.UOM.Id = ProductCostDTOs[Index].UOMId;
                    ProductCost.FromDate = ProductCostDTOs[Index].ProductCostFromDate;
                    // Only the dates come from the DTO; both times are fixed at "00:00".
                    ProductCost.FromTime = "00:00";
                    ProductCost.ToDate = ProductCostDTOs[Index].ProductCostToDate;
                    ProductCost.ToTime = "00:00";
                    ProductCost.MaterialCost = Convert.ToDouble(ProductCostDTOs[Index].ProductCostMaterialCost);
                    ProductCost.MaterialProcessCost = Convert.ToDouble(ProductCostDTOs[Index].ProductCostMaterialProcessCost);
                    ProductCost.MaterialChargesCost = Convert.ToDouble(ProductCostDTOs[Index].ProductCostMaterialChargesCost);
                    ProductCost.MaterialVenue = Convert.ToDouble(ProductCostDTOs[Index].ProductCostMaterialVenue);
                    ProductCost.MaterialTotalCost = Convert.ToDouble(ProductCostDTOs[Index].ProductCostMaterialTotalCost);
                    ProductCost.BaseRate = Convert.ToDouble(ProductCostDTOs[Index].ProductCostBaseRate);
                    ProductCost.BaseRateInclusive = Convert.ToDouble(ProductCostDTOs[Index].ProductCostBaseRateInclusive);
                    ProductCost.Currency = new Currency();
                    ProductCost.Currency.Id = ProductCostDTOs[Index].CurrencyId;
                    ProductCost.CurrencyConversion = Convert.ToDouble(ProductCostDTOs[Index].ProductCostCurrencyConversion);
                    ProductCost.BuyUOM = new UOM();
                    ProductCost.BuyUOM.Id = ProductCostDTOs[Index].BuyUOMId;
                    ProductCost.UOMConversion = Convert.ToDouble(ProductCostDTOs[Index].ProductCostUOMConversion);
                    // ProcessCost is filled from the same DTO field as MaterialProcessCost, and
                    // TotalCost below from ProductCostMaterialTotalCost, so each pair is stored
                    // with equal values.
                    ProductCost.ProcessCost = Convert.ToDouble(ProductCostDTOs[Index].ProductCostMaterialProcessCost);
                    ProductCost.ChargesCost = Convert.ToDouble(ProductCostDTOs[Index].ProductCostChargesCost);
                    ProductCost.Revenue = Convert.ToDouble(ProductCostDTOs[Index].ProductCostRevenue);
                    ProductCost.TotalCost = Convert.ToDouble(ProductCostDTOs[Index].ProductCostMaterialTotalCost);
                    ProductCost.BuyChargeId = ProductCostDTOs[Index].ProductCostBuyChargeId;
                    ProductCost.SellChargeId = ProductCostDTOs[Index].ProductCostSellChargeId;
                    ProductCost.TotalSaleRate = Convert.ToDouble(ProductCostDTOs[Index].ProductCostTotalSaleRate);
                    ProductCost.MRP = Convert.ToDouble(ProductCostDTOs[Index].ProductCostMRP);
                    ProductCost.Realisation = Convert.ToDouble(ProductCostDTOs[Index].ProductCostRealisation);
                    ProductCost.CostAnalysis = new CostAnalysis();
                    ProductCost.CostAnalysis.Id = ProductCostDTOs[Index].CostAnalysisId;

                    #region Save or Update
                    // A ProductCostId of 0 marks a new row, which is inserted with an Id from the
                    // reserved block. Any other Id is treated as an existing row.
                    if (ProductCostDTOs[Index].ProductCostId == 0)
                    {
                        ProductCost.Id = AutoNumber.StartNumber + Index + 1;
                        genFactory.SaveWithoutEvent<ProductCost>(ProductCost, LoginDTO);
                    }
                    else
                    {
                        // For an existing row only the rate is written: MATERIALCOST,
                        // MATERIALTOTALCOST and TOTALCOST all receive ProductCost.MaterialCost.
                        // For example, a MaterialCost of 12.5 sets all three columns to 12.5, and
                        // every other mapped field is left as it is in the table.
                        string updateSql = "update Mproductcost set MATERIALCOST=:rate,MATERIALTOTALCOST=:rate,TOTALCOST=:rate where productcostid=:productcostid";
                        // The names array and the values array pair up by position: productcostid
                        // takes ProductCost.Id and rate takes ProductCost.MaterialCost.
                        updateSql = CommonFunctionFrameDAL.ChangedByNamedParam(updateSql, new string[] { "productcostid", "rate" }, new object[] { ProductCost.Id, ProductCost.MaterialCost });
                        genFactory.ExceuteQuery(updateSql, LoginDTO);
                    }
                    #endregion   
                    #endregion
                }
                // A single commit after the loop makes the batch all or nothing within this unit
                // of work; a failure on any row rolls back the earlier inserts and updates too.
                genFactory.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (genFactory != null)
                    genFactory.Rollback();
                throw ex;
            }
            finally
            {
                genFactory = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// DeleteProductCost
        /// </summary>
        /// <param name="ProductCostId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string DeleteProductCost(int ProductCostId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genFactory = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                genFactory = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // The row is removed by its key through raw SQL rather than by loading the entity
                // first.
                string DeleteSql = "delete from Mproductcost where productcostid=:productcostid";
                DeleteSql = CommonFunctionFrameDAL.ChangedByNamedParam(DeleteSql, new string[] { "productcostid" }, new object[] { ProductCostId });
                genFactory.ExceuteQuery(DeleteSql, LoginDTO);                
                // Commit happens before the confirmation text is returned, so the text is only
                // returned once the delete is committed.
                genFactory.Commit();
                return "Record deleted..";
            }
            catch (Exception ex)
            {
                if (genFactory != null)
                    genFactory.Rollback();
                throw ex;
            }
            finally
            {
                genFactory = null;
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// LoadDataForProductCost
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="FromNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="Count"></param>
        /// <returns></returns>
        public string LoadDataForProductCost(CriteriaDTO CriteriaDTO, int FromNumber, int MaxResult, LoginDTO LoginDTO, bool Count = false)
        {
            IProductCostDAL ProductCostDAL = new ProductCostDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL genFactory = null;
            try
            {
                string CustomDTOs = "";
                // CriteriaDTO carries the filters; paging and Count behave as in the other list
                // methods.
                if (Count == false)
                {
                    List<ProductCostDTO> ProductCostsDTO = ProductCostDAL.LoadDataForProductCost(CriteriaDTO, FromNumber, MaxResult, LoginDTO, false);
                    CustomDTOs = CommonFunctionFrameDAL.SerializeJson(ProductCostsDTO);
                }
                else
                {
                    List<ProductCostDTO> ProductCostsDTO = ProductCostDAL.LoadDataForProductCost(CriteriaDTO, FromNumber, MaxResult, LoginDTO, Count);
                    // Count mode again reads the total from the first returned row.
                    CustomDTOs = ProductCostsDTO[0].NumberOfRecords.ToString();
                }
                return CustomDTOs;
            }
            catch (Exception ex)
            {
                if (genFactory != null)
                    genFactory.CloseConnection();
                throw ex;
            }
            finally
            {
                ProductCostDAL = null;
                CommonFunctionFrameDAL = null;
                genFactory = null;
            }
        }
        #endregion

        #region Common Function
        /// <summary>
        /// Adds filter conditions to Sql for the keys set in CriteriaDTO, using columns on aliases
        /// a and b, so the incoming SQL must define those aliases. A null CriteriaDTO returns Sql
        /// unchanged.
        /// </summary>
        public string ApplyCriteriaForLoadItem(string Sql, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            if (CriteriaDTO != null)
            {
                // Each row pairs a criteria key (left) with the column it filters (right).
                // FromItem and ToItem both target the item id column, and CostAnalysisId is the
                // only key that filters on alias a.
                string[,] CriteriaCollection = new string[,]
                { 
                    {"CategoryId","b.CATEGORYID"},
                    {"SubCategoryId","b.SUBCATEGORYID"},
                    {"GroupId","b.ITEMGROUPID"},
                    {"BrandId","b.ITEMBRANDID"},
                    {"ModelId","b.MODELID"},
                    {"FromItem","b.ItemId"},
                    {"ToItem","b.Itemid"},
                    {"MakrOrBuy","b.IsMakeorBuy"},
                    {"CostAnalysisId","a.CostAnalysisId"}
                };
                Sql = CommonFunctionFrameDAL.ApplyCriteria(Sql, CriteriaCollection, CriteriaDTO, LoginDTO);
            }
            return Sql;
        }
        #endregion
        #region Cost Psoting

        #region Cost Post
        /// <summary>
        /// CostPostingAsyncCalling
        /// </summary>
        /// <param name="CostAnalysisId"></param>
        /// <param name="OUId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool CostPostingAsyncCalling(int CostAnalysisId, int OUId, LoginDTO LoginDTO)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // The arguments are packed into one DTO because AsyncFunc<ProductCostPostDTO,
                // bool> passes a single argument to the worker method.
                ProductCostPostDTO ProductCostPostDTO = new ProductCostPostDTO();
                ProductCostPostDTO.LoginDTO = LoginDTO;
                ProductCostPostDTO.CostAnalysisId = CostAnalysisId;
                ProductCostPostDTO.OUId = OUId;
                AsyncFunc<ProductCostPostDTO, bool> asyncFunCostProcessPosting = new AsyncFunc<ProductCostPostDTO, bool>(ProcessCostPostingAsync);
                // The Completed handler is attached before InvokeAsync, so it is in place before
                // the background work can finish.
                asyncFunCostProcessPosting.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultCostPosting_Completed);
                LoggingDTO.Write("Calling Product Cost Posting Fresh Posting Event Asynchronously");
                asyncFunCostProcessPosting.InvokeAsync(ProductCostPostDTO);
                LoggingDTO.Write("Called Product Cost Posting Fresh PostingEvent Asynchronously");
                // Returns true as soon as the work has been started, not when posting ends; the
                // outcome is only visible in the log written by getresultCostPosting_Completed.
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                LoggingDTO = null;
            }

        }
        #endregion

        #region ProcessCostPostingAsync

        /// <summary>
        /// ProcessCostPostingAsync
        /// </summary>
        /// <param name="ProductCostPostDTO"></param>
        /// <returns></returns>
        public bool ProcessCostPostingAsync(ProductCostPostDTO ProductCostPostDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            ApplicationConnection ApplicationConnection = new ApplicationConnection();
            IGenericLazyLoadingFrameDAL genFactory = null;
            // StartDate is taken before waiting on the mutex, so the reported start includes any
            // time spent queued behind another posting.
            DateTime StartDate = DateTime.Now;
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            LoggingDTO LoggingDTO = new LoggingDTO();
            // _sessionMutex lets only one posting run at a time; a second call blocks here until
            // the first releases it in its finally block, on the same thread that acquired it.
            _sessionMutex.WaitOne();
            try
            {
                // The placeholders are replaced with the integers' text. For example,
                // CostAnalysisId 12 and OUId 3 give "exec  CostPosting 12,3". Replacing
                // @COSTANALYSISID first is safe because @OUID is not part of that name.
                string StoredProcSql = "exec  CostPosting @COSTANALYSISID,@OUID";
                StoredProcSql = StoredProcSql.Replace("@COSTANALYSISID", ProductCostPostDTO.CostAnalysisId.ToString());
                StoredProcSql = StoredProcSql.Replace("@OUID", ProductCostPostDTO.OUId.ToString());
                // The procedure runs through ApplicationConnection before the NHibernate session
                // below is created.
                ApplicationConnection.Executequery(StoredProcSql, ProductCostPostDTO.LoginDTO);

                // This session is used only to look up names for the event payload, and it is
                // committed before the event fires.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(ProductCostPostDTO.LoginDTO);
                CostAnalysis objProductCost = GenericLazyLoadingFrameDAL.Get<CostAnalysis>(ProductCostPostDTO.CostAnalysisId, ProductCostPostDTO.LoginDTO);
                // The organization unit name comes from LoginDTO.WorkOUId, not from the OUId
                // passed to the procedure, so the two can differ.
                OrganizationUnit objouid = GenericLazyLoadingFrameDAL.Get<OrganizationUnit>(ProductCostPostDTO.LoginDTO.WorkOUId, ProductCostPostDTO.LoginDTO);
                ProcessCostPostingDTO ProcessCostPostingDTO = new ProcessCostPostingDTO();
                // Both values use the date-only format dd-MMM-yyyy, so a run that starts and ends
                // on the same day gives identical StartTime and EndTime strings.
                ProcessCostPostingDTO.StartTime = StartDate.ToString("dd-MMM-yyyy");
                ProcessCostPostingDTO.EndTime = DateTime.Now.ToString("dd-MMM-yyyy");
                ProcessCostPostingDTO.CostAnalysisName = objProductCost.Name;
                ProcessCostPostingDTO.OrganizationUnitName = objouid.Name;
                // Committing before PostEventTrigger means the event is raised only after the
                // procedure and both lookups have succeeded.
                GenericLazyLoadingFrameDAL.Commit();
                // The posting details DTO is sent as the event payload, with the fixed event code
                // and -1 for the remaining three arguments.
                CommonFunctionFrameDAL.PostEventTrigger(ProcessCostPostingDTO, -1399999484, ProductCostPostDTO.LoginDTO, -1, -1, -1);
                return true;
            }
            catch (Exception ex)
            {
                // The outer message and, when present, the inner one are logged before the
                // rollback and rethrow, because the caller that started the work has already
                // returned.
                LoggingDTO.Write(ex.Message);
                if (ex.InnerException != null)
                {
                    LoggingDTO.Write(ex.InnerException.Message);
                }
                // The session may be null if the failure happened in the procedure call, before
                // the session was created.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                // The mutex is acquired on entry by this thread and released on every path,
                // success or failure.
                _sessionMutex.ReleaseMutex();
                LoggingDTO = null;
                CommonFunctionFrameDAL = null;
            }
        }

        #endregion

        #region getresult
        /// <summary>
        /// getresultCostPosting_Completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void getresultCostPosting_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // The three outcomes are checked in turn: an error is logged at ERROR level, while
                // a cancellation and a normal finish are logged with the default level.
                if (e.Error != null)
                {
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.ERROR);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Process Cancelled");
                }
                else
                {
                    LoggingDTO.Write("Cost Posting  Finsihed>>");
                }
            }
            catch (Exception ex)
            {
                LoggingDTO.Write(ex.Message);
                throw ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }
        #endregion
        #endregion
    }
}

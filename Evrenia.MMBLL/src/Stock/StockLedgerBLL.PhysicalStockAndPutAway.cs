/*
 * Serves three paged stock reports and a bulk physical-stock write. Each report method builds a
 * fresh CommonFunctionFrameDAL and StockLedgerDAL and asks the DAL once. In normal mode it returns
 * the rows serialized to JSON, and in count mode it returns only the NumberOfRecords of the first
 * row as a string. PhysicalStockUpdate takes one DTO per stock line. For each it turns the bin
 * number into a bin id, finds any TPHYSICALSTOCK row with the same item, SKU, store, lot and pack,
 * and inserts or updates that row. SQL is built by text substitution, and Commit runs once after
 * the whole list.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.CustomCode.Stock;
using TalraVia.DTO.Stock;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;

namespace Evrenia.MMBLL.Stock
{
    public partial class StockLedgerBLL : IStockLedgerBLL
    {
        public string GetPhysicalStockWithLotPack(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();
            try
            {
                string ReturnStr = "";
                // The same DAL method serves both modes; the Count flag is passed through only in
                // the count branch.
                if (!Count)
                {
                    List<PhysicalStockWithLotAndPackDTO> TempPisicalStockDTOs = StockLedgerDAL.GetPhysicalStockWithLotPack(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    ReturnStr = CommonFunctionFrameDAL.SerializeJson(TempPisicalStockDTOs);
                    return ReturnStr;
                }
                else
                {
                    List<PhysicalStockWithLotAndPackDTO> TempPisicalStockDTOs = StockLedgerDAL.GetPhysicalStockWithLotPack(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // Count mode relies on the DAL returning at least one row that carries the
                    // total; an empty list would throw here when indexed.
                    ReturnStr = TempPisicalStockDTOs[0].NumberOfRecords.ToString();
                    return ReturnStr;
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the exception with its original stack trace.
                throw;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                StockLedgerDAL = null;
            }
        }
        /// <summary>
        /// Follows the same list-or-count pattern as GetPhysicalStockWithLotPack, for put-away and
        /// pending put-away rows.
        /// </summary>
        public string GetPutAwayAndPendingPutAway(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();
            try
            {
                string ReturnStr = "";
                if (!Count)
                {
                    List<PutAwayPendingPutAwayDTO> TempPutAwayDTOs = StockLedgerDAL.GetPutAwayAndPendingPutAway(FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    ReturnStr = CommonFunctionFrameDAL.SerializeJson(TempPutAwayDTOs);
                    return ReturnStr;
                }
                else
                {
                    List<PutAwayPendingPutAwayDTO> TempPutAwayDTOs = StockLedgerDAL.GetPutAwayAndPendingPutAway(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // As in the other count branches, this needs a non-empty list from the DAL.
                    ReturnStr = TempPutAwayDTOs[0].NumberOfRecords.ToString();
                    return ReturnStr;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                StockLedgerDAL = null;
            }
        }
        /// <summary>
        /// Type is passed unchanged to the DAL in both modes, alongside the paging and criteria
        /// values.
        /// </summary>
        public string GetDimensionWiseStockSummary(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IStockLedgerDAL StockLedgerDAL = new StockLedgerDAL();
            try
            {
                string ReturnStr = "";
                if (!Count)
                {
                    List<DimensionWiseStockSummaryDTO> TempStockDTOs = StockLedgerDAL.GetDimensionWiseStockSummary(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO);
                    ReturnStr = CommonFunctionFrameDAL.SerializeJson(TempStockDTOs);
                    return ReturnStr;
                }
                else
                {
                    List<DimensionWiseStockSummaryDTO> TempStockDTOs = StockLedgerDAL.GetDimensionWiseStockSummary(Type, FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    ReturnStr = TempStockDTOs[0].NumberOfRecords.ToString();
                    return ReturnStr;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                StockLedgerDAL = null;
            }
        }
        /// <summary>
        /// Returns the fixed text "Record updated.." on success. An empty list skips the loop but
        /// still reaches Commit.
        /// </summary>
        public string PhysicalStockUpdate(List<PhysicalStockUpdateDTO> PhysicalStockUpdateDTOs, LoginDTO LoginDTO)
        {
            // Starts as null so the catch can tell whether the constructor on the next try line
            // ran before a failure.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();

            string Query = "";
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                for (int i = 0; i < PhysicalStockUpdateDTOs.Count; i++)
                {
                    int BinId = -1;
                    // The placeholder sits inside quotes, so the bin number is spliced in as an
                    // SQL string literal.
                    Query = "SELECT BINID FROM  MBIN WHERE BINNUMBER=':binnumber'";
                    // Doubling each single quote keeps a quote inside the bin number from ending
                    // the literal early.
                    string SafeBinNumber = PhysicalStockUpdateDTOs[i].BinNumber == null ? null : PhysicalStockUpdateDTOs[i].BinNumber.Replace("'", "''");
                    Query = Query.Replace(":binnumber", SafeBinNumber);
                    System.Collections.IList TempBinIdList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery(Query, LoginDTO);
                    // A bin id is used only if exactly one MBIN row matches: no match throws, and
                    // more than one match also throws.
                    if (TempBinIdList.Count == 0)
                    {
                        throw new MethodNotAllowedException("Bin Number Not Found: " + PhysicalStockUpdateDTOs[i].BinNumber);
                    }
                    if (TempBinIdList.Count == 1)
                    {
                        BinId = Convert.ToInt32(TempBinIdList[0]);
                    }
                    else
                    {
                        throw new MethodNotAllowedException("More than one Bin Number Not Found: " + PhysicalStockUpdateDTOs[i].BinNumber);
                    }

                    // The "/" in this custom format is .NET's date-separator placeholder, so the
                    // current culture sets the separator; the month and day are unpadded and the
                    // hour uses the 24-hour clock.
                    string Stockon = String.Format("{0:yyyy/M/d HH:mm:ss}", DateTime.Now);
                    string SafeRemarks = PhysicalStockUpdateDTOs[i].Remarks == null ? null : PhysicalStockUpdateDTOs[i].Remarks.Replace("'", "''");

                    // ParamArr and ValueArr are matched by position, so "binid" pairs with BinId
                    // and "remarks" with SafeRemarks; the same pair of arrays fills the select,
                    // insert and update templates.
                    string[] ParamArr = { "itemid", "skuid", "storeid", "lotid", "packid", "quantity", "uomid", "remarks", "stockon", "binid" };
                    object[] ValueArr = { PhysicalStockUpdateDTOs[i].ItemId, PhysicalStockUpdateDTOs[i].SkuId, PhysicalStockUpdateDTOs[i].StoreId, PhysicalStockUpdateDTOs[i].LotId, PhysicalStockUpdateDTOs[i].PackId, PhysicalStockUpdateDTOs[i].Quantity, PhysicalStockUpdateDTOs[i].UomId, SafeRemarks, Stockon, BinId };
                    // Item, SKU, store, lot and pack together identify one physical stock row; the
                    // remaining values are data for that row.
                    Query = @"  select
                            PHYSICALSTOCKID
                              from
                            TPHYSICALSTOCK where ITEMID = :itemid and SKUID = :skuid and STOREID = :storeid and LOTID = :lotid and PACKID = :packid";
                    Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParamArr, ValueArr);
                    System.Collections.IList TempPhysicalStockIdList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery(Query, LoginDTO);
                    if (TempPhysicalStockIdList.Count == 0)
                    {
                        // REMARKS and STOCKON are text columns, so their placeholders are wrapped
                        // in quotes, unlike the numeric ones.
                        Query = @"INSERT INTO TPHYSICALSTOCK(ITEMID, SKUID, STOREID, LOTID, PACKID, QUANTITY, UOMID, REMARKS, STOCKON,BINID)
                             values(:itemid,:skuid,:storeid,:lotid,:packid,:quantity,:uomid,':remarks',':stockon',:binid)";
                        Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParamArr, ValueArr);
                        GenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);
                    }
                    else
                    {
                        // Two or more rows for the same five keys stop the whole call instead of
                        // choosing one to update.
                        if (TempPhysicalStockIdList.Count > 1)
                        {
                            throw new MethodNotAllowedException("Multiple Record Found");
                        }
                        // Only quantity, remarks, stock time and bin are changed; the key columns
                        // and UOMID keep their stored values.
                        Query = @" UPDATE  TPHYSICALSTOCK  SET  QUANTITY=:quantity,REMARKS=':remarks',STOCKON=':stockon',BINID=:binid WHERE  PHYSICALSTOCKID=:physicalstockid";
                        Query = CommonFunctionFrameDAL.ChangedByNamedParam(Query, ParamArr, ValueArr);
                        // physicalstockid is not in ParamArr, so it is filled here after the
                        // named-parameter pass, using the single id found by the select.
                        Query = Query.Replace(":physicalstockid", Convert.ToString(TempPhysicalStockIdList[0]));
                        GenericLazyLoadingFrameDAL.ExceuteQuery(Query, LoginDTO);
                    }
                }
                // Commit is reached only after every DTO is processed, so a throw in any iteration
                // goes to the catch and calls Rollback instead.
                GenericLazyLoadingFrameDAL.Commit();
                return "Record updated..";
            }
            catch (Exception exception)
            {
                // The null check covers a failure in the GenericNhibernateLazyLoadingFrameDAL
                // constructor, when there is nothing to roll back.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw exception;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunctionFrameDAL = null;
            }
        }
    }
}

/*
 * Loads MM header records with their detail lines and charges, adjusts them in memory and returns
 * them as a JSON string. Each method picks one MMHeadDAL loader from the mix of document number,
 * item id and quantity it receives. It then sorts charges by MMChargesSlNo and fills
 * BalanceAdvanceAmount from a separate query when an advance document is linked. It closes the
 * lazy-loading connection before serializing. A comma in DocumentId switches to a loop that loads
 * each id and keeps the first header from each. GetLoadMMHead holds _sessionMutexForMMHeadGet for
 * the whole call and backfills zero quantities, while GetLoadMMHeadAdvanceFilter passes a
 * CriteriaDTO to its single-id loaders.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.CustomCode;
using TalraVia.CustomCode.MMHead;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {
        /// <summary>
        /// Loader choice per document number: id set with no item and zero Qty goes to
        /// GetLoadSelectedMMHead. Id set with an item and zero Qty goes to
        /// GetLoadSelectedMMHeadWithSelectedItem. Id -1 with an item and nonzero Qty goes to
        /// GetLoadSelectedItemAndQty. Id -1 with an item and zero Qty goes to
        /// GetLoadSelectedMMHeadWithSelectedItem with -1. Any other mix calls no loader and leaves
        /// the list empty.
        /// </summary>
        public string GetLoadMMHead(string DocumentId, int BizTransactionTypeId, int Nature, int StoreId, LoginDTO LoginDTO, string ItemId = "", int PartyId = 0, double Qty = 0)
        {
            // Starts as null so the catch block can tell whether the connection was ever created
            // before trying to close it.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IMMHeadDAL MasterMMHead = new MMHeadDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Blocks until the mutex is free and keeps it until the finally block releases it
                // on the same thread, so calls sharing this mutex run one at a time.
                _sessionMutexForMMHeadGet.WaitOne();
                // Every balance-advance query below runs through this object, and it is closed
                // once all queries for the call are done.
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                List<MMHeadDTO> MMHeadDetail = new List<MMHeadDTO>();
                string json = "";
                // Set from the first loaded header's BizTransactionTypeIsPackingQuantity only when
                // loading by document number alone; otherwise it stays -1.
                int IsPackingQuantity = -1;

                // "1205" takes this path and "1205,1206" takes the loop below. A non-numeric or
                // empty DocumentId makes Convert.ToInt32 throw, which lands in the catch.
                if (DocumentId.IndexOf(",") == -1) // check multiple document id provided or not
                {
                    // Existing Code for single document id starts here....

                    int DocumentNo = Convert.ToInt32(DocumentId);
                    // Loading by document number alone needs ItemId to be exactly "" and Qty
                    // exactly 0.
                    if (DocumentNo != -1 && ItemId == "" && Qty == 0)
                    {
                        MMHeadDetail = MasterMMHead.GetLoadSelectedMMHead(DocumentNo, BizTransactionTypeId, StoreId, ItemId, PartyId, LoginDTO);
                        if (MMHeadDetail.Count > 0) { IsPackingQuantity = MMHeadDetail[0].BizTransactionTypeIsPackingQuantity; }
                    }
                    else
                    {
                        // Exactly one of this test, the else-if and the test below can match,
                        // because each differs from the others in DocumentNo or Qty.
                        if (DocumentNo != -1 && ItemId != "" && Qty == 0) //added for select without quantity (multiselect against po)
                        {
                            MMHeadDetail = MasterMMHead.GetLoadSelectedMMHeadWithSelectedItem(DocumentNo, BizTransactionTypeId, StoreId, ItemId, PartyId, LoginDTO);
                        }
                        else if (DocumentNo == -1 && ItemId != "" && Qty != 0) //added for qty against after scan item done 
                        {
                            MMHeadDetail = MasterMMHead.GetLoadSelectedItemAndQty(BizTransactionTypeId, StoreId, ItemId, PartyId, Qty, LoginDTO);
                        }

                        // Same loader as the branch above, but called with DocumentNo -1 so it
                        // searches by the scanned item without a document.
                        if (DocumentNo == -1 && ItemId != "" && Qty == 0) //added for select without quantity after scan item done
                        {
                            MMHeadDetail = MasterMMHead.GetLoadSelectedMMHeadWithSelectedItem(DocumentNo, BizTransactionTypeId, StoreId, ItemId, PartyId, LoginDTO);
                        }
                    }

                    // Only the first header is walked here. Rates are converted per line, and each
                    // line's charges are ordered by MMChargesSlNo. An empty MMHeadDetail skips
                    // this work and is serialized as an empty array.
                    for (int IloopCounter = 0; MMHeadDetail.Count > 0 && IloopCounter <= MMHeadDetail[0].MMDetailArray.Count - 1; IloopCounter++)
                    {
                        // Sorts each line's charges by MMChargesSlNo, so the JSON lists them in
                        // serial-number order whatever order the loader returned.
                        MMHeadDetail[0].MMDetailArray[IloopCounter].MMChargesArray = MMHeadDetail[0].MMDetailArray[IloopCounter].MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();

                        // When source and destination UOM types match, the rate is already in the
                        // right unit and is left as loaded.
                        if (MMHeadDetail[0].MMDetailArray[IloopCounter].SourceBIZClassUOMType == MMHeadDetail[0].MMDetailArray[IloopCounter].DestBIZClassUOMType) { }
                        else
                        {
                            // Source type 1 to destination type 0 divides the rate by ItConvFactor
                            // and rounds to the transaction currency's decimals; for example, rate
                            // 120, factor 12 and 2 decimals give 10.00.
                            if (MMHeadDetail[0].MMDetailArray[IloopCounter].SourceBIZClassUOMType == 1 && MMHeadDetail[0].MMDetailArray[IloopCounter].DestBIZClassUOMType == 0)
                            {
                                MMHeadDetail[0].MMDetailArray[IloopCounter].MMDetailRateFC = Math.Round(
                                                                                                Convert.ToDouble(MMHeadDetail[0].MMDetailArray[IloopCounter].MMDetailRateFC) /
                                                                                                Convert.ToDouble(MMHeadDetail[0].MMDetailArray[IloopCounter].ItConvFactor), Convert.ToInt32(MMHeadDetail[0].MMDetailArray[IloopCounter].TransactionCurrencyCurrencyDecimal));
                            }
                            // Source type 0 to destination type 1 multiplies instead: rate 10,
                            // factor 12 and 2 decimals give 120.00. Any other pair of differing
                            // types keeps the loaded rate.
                            if (MMHeadDetail[0].MMDetailArray[IloopCounter].SourceBIZClassUOMType == 0 && MMHeadDetail[0].MMDetailArray[IloopCounter].DestBIZClassUOMType == 1)
                            {
                                MMHeadDetail[0].MMDetailArray[IloopCounter].MMDetailRateFC = Math.Round(
                                                                                                Convert.ToDouble(MMHeadDetail[0].MMDetailArray[IloopCounter].MMDetailRateFC) *
                                                                                                Convert.ToDouble(MMHeadDetail[0].MMDetailArray[IloopCounter].ItConvFactor), Convert.ToInt32(MMHeadDetail[0].MMDetailArray[IloopCounter].TransactionCurrencyCurrencyDecimal));
                            }
                        }
                    }
                    // Header-level charges get the same MMChargesSlNo ordering as the line
                    // charges.
                    if (MMHeadDetail.Count > 0) { MMHeadDetail[0].MMChargesArray = MMHeadDetail[0].MMChargesArray.OrderBy(d => d.MMChargesSlNo).ToList(); }
                    // AdvanceDocumentId of -1 means no advance document is linked, so no balance
                    // query is run.
                    if (MMHeadDetail.Count > 0 && MMHeadDetail[0].AdvanceDocumentId != -1)
                    {
                        // GetBalanceAdvanceAmount only builds the query text; it is executed on
                        // the lazy-loading connection, with -1 for both paging arguments.
                        string BalanceAmtQuery = MasterMMHead.GetBalanceAdvanceAmount(MMHeadDetail[0].AdvanceDocumentId);
                        List<MMHeadPicklistDTO> BalanceAmountList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMHeadPicklistDTO>(BalanceAmtQuery, LoginDTO, -1, -1);
                        if (BalanceAmountList.Count > 0)
                        {
                            // Only the first row's TotalBillValue is used; when the query returns
                            // no rows, BalanceAdvanceAmount keeps whatever the loader set.
                            MMHeadDetail[0].BalanceAdvanceAmount = BalanceAmountList[0].TotalBillValue;
                        }
                    }
                    // All database work is finished at this point, and the remaining steps only
                    // change objects in memory and serialize them.
                    GenericLazyLoadingFrameDAL.CloseConnection();
                    // Unlike the rate loop, this walks every header in the list, not just the
                    // first.
                    for (int Count = 0; Count < MMHeadDetail.Count; Count++)
                    {
                        for (int Count1 = 0; Count1 < MMHeadDetail[Count].MMDetailArray.Count; Count1++)
                        {
                            // Each of the three quantities is replaced by MMDetailReworkQuantity
                            // only while it is zero. For example, Actual 0, TransactionActual 5
                            // and Rework 3 give Actual 3, while TransactionActual stays 5.
                            if (MMHeadDetail[Count].MMDetailArray[Count1].DBizClassId == -1399999940) /*Rework Adjustment*/
                            {
                                if (MMHeadDetail[Count].MMDetailArray[Count1].MMDetailActualQuantity == 0)
                                    MMHeadDetail[Count].MMDetailArray[Count1].MMDetailActualQuantity = MMHeadDetail[Count].MMDetailArray[Count1].MMDetailReworkQuantity;
                                if (MMHeadDetail[Count].MMDetailArray[Count1].MMDetailTransactionActualQuantity == 0)
                                    MMHeadDetail[Count].MMDetailArray[Count1].MMDetailTransactionActualQuantity = MMHeadDetail[Count].MMDetailArray[Count1].MMDetailReworkQuantity;
                                if (MMHeadDetail[Count].MMDetailArray[Count1].MMDetailTransactionQuantity == 0)
                                    MMHeadDetail[Count].MMDetailArray[Count1].MMDetailTransactionQuantity = MMHeadDetail[Count].MMDetailArray[Count1].MMDetailReworkQuantity;
                            }
                            // Same zero-only backfill for this DBizClassId, taking the value from
                            // MMDetailRejectedQuantity instead.
                            if (MMHeadDetail[Count].MMDetailArray[Count1].DBizClassId == -1399999938)
                            {
                                if (MMHeadDetail[Count].MMDetailArray[Count1].MMDetailActualQuantity == 0)
                                    MMHeadDetail[Count].MMDetailArray[Count1].MMDetailActualQuantity = MMHeadDetail[Count].MMDetailArray[Count1].MMDetailRejectedQuantity;
                                if (MMHeadDetail[Count].MMDetailArray[Count1].MMDetailTransactionActualQuantity == 0)
                                    MMHeadDetail[Count].MMDetailArray[Count1].MMDetailTransactionActualQuantity = MMHeadDetail[Count].MMDetailArray[Count1].MMDetailRejectedQuantity;
                                if (MMHeadDetail[Count].MMDetailArray[Count1].MMDetailTransactionQuantity == 0)
                                    MMHeadDetail[Count].MMDetailArray[Count1].MMDetailTransactionQuantity = MMHeadDetail[Count].MMDetailArray[Count1].MMDetailRejectedQuantity;
                            }
                        }
                    }
                    // An empty list is still serialized and returned rather than treated as an
                    // error.
                    json = CommonFunctionFrameDAL.SerializeJosn(MMHeadDetail);
                    // Existing Code for single document id Ends here....
                }
                else
                {
                    // New Added Code for multiple document id Starts here....

                    string[] DocArray = DocumentId.Split(',');
                    // Collects the first header loaded for each id, in the order the ids appear in
                    // DocumentId.
                    List<MMHeadDTO> MMHeadDetail1 = new List<MMHeadDTO>();
                    for (int DocNo = 0; DocNo < DocArray.Length; DocNo++)
                    {
                        // Surrounding spaces in a piece are accepted by Convert.ToInt32, but an
                        // empty piece such as the tail of "12," throws FormatException.
                        int DocumentNo = Convert.ToInt32(DocArray[DocNo]);

                        // ItemId and Qty are shared by every id in the list, so all ids go through
                        // the same loader-choice rules as the single-id path.
                        if (DocumentNo != -1 && ItemId == "" && Qty == 0)
                        {
                            MMHeadDetail = MasterMMHead.GetLoadSelectedMMHead(DocumentNo, BizTransactionTypeId, StoreId, ItemId, PartyId, LoginDTO);
                            if (MMHeadDetail.Count > 0) { IsPackingQuantity = MMHeadDetail[0].BizTransactionTypeIsPackingQuantity; }
                        }
                        else
                        {
                            if (DocumentNo != -1 && ItemId != "" && Qty == 0) //added for select without quantity (multiselect against po)
                            {
                                MMHeadDetail = MasterMMHead.GetLoadSelectedMMHeadWithSelectedItem(DocumentNo, BizTransactionTypeId, StoreId, ItemId, PartyId, LoginDTO);
                            }
                            else if (DocumentNo == -1 && ItemId != "" && Qty != 0) //added for qty against after scan item done 
                            {
                                MMHeadDetail = MasterMMHead.GetLoadSelectedItemAndQty(BizTransactionTypeId, StoreId, ItemId, PartyId, Qty, LoginDTO);
                            }
                            if (DocumentNo == -1 && ItemId != "" && Qty == 0) //added for select without quantity after scan item done
                            {
                                MMHeadDetail = MasterMMHead.GetLoadSelectedMMHeadWithSelectedItem(DocumentNo, BizTransactionTypeId, StoreId, ItemId, PartyId, LoginDTO);
                            }
                        }
                        // Only the first header a loader returns for an id is kept; any further
                        // headers in that result are dropped.
                        if (MMHeadDetail.Count > 0) { MMHeadDetail1.Add(MMHeadDetail[0]); }
                    }
                    // Sorts the charges on every collected header and its lines. Unlike the
                    // single-id path, no UOM rate conversion is done here.
                    for (int Count = 0; Count < MMHeadDetail1.Count; Count++)
                    {
                        for (int Count1 = 0; Count1 < MMHeadDetail1[Count].MMDetailArray.Count; Count1++)
                        {
                            MMHeadDetail1[Count].MMDetailArray[Count1].MMChargesArray = MMHeadDetail1[Count].MMDetailArray[Count1].MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();
                        }
                        MMHeadDetail1[Count].MMChargesArray = MMHeadDetail1[Count].MMChargesArray.OrderBy(d => d.MMChargesSlNo).ToList();
                        // Each header with a linked advance document gets its own balance query on
                        // the still-open connection.
                        if (MMHeadDetail1[Count].AdvanceDocumentId != -1)
                        {
                            string BalanceAmtQuery = MasterMMHead.GetBalanceAdvanceAmount(MMHeadDetail1[Count].AdvanceDocumentId);
                            List<MMHeadPicklistDTO> BalanceAmountList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMHeadPicklistDTO>(BalanceAmtQuery, LoginDTO, -1, -1);
                            if (BalanceAmountList.Count > 0)
                            {
                                MMHeadDetail1[Count].BalanceAdvanceAmount = BalanceAmountList[0].TotalBillValue;
                            }
                        }
                    }
                    // Closed only after the loop, because every header may still need a balance
                    // query up to this point.
                    GenericLazyLoadingFrameDAL.CloseConnection();
                    // Applies the same zero-only rework and rejected quantity backfill as the
                    // single-id path to every collected header.
                    for (int Count = 0; Count < MMHeadDetail1.Count; Count++)
                    {
                        for (int Count1 = 0; Count1 < MMHeadDetail1[Count].MMDetailArray.Count; Count1++)
                        {
                            if (MMHeadDetail1[Count].MMDetailArray[Count1].DBizClassId == -1399999940) /*Rework Adjustment*/
                            {
                                if (MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailActualQuantity == 0)
                                    MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailActualQuantity = MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailReworkQuantity;
                                if (MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailTransactionActualQuantity == 0)
                                    MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailTransactionActualQuantity = MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailReworkQuantity;
                                if (MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailTransactionQuantity == 0)
                                    MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailTransactionQuantity = MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailReworkQuantity;
                            }
                            if (MMHeadDetail1[Count].MMDetailArray[Count1].DBizClassId == -1399999938)
                            {
                                if (MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailActualQuantity == 0)
                                    MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailActualQuantity = MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailRejectedQuantity;
                                if (MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailTransactionActualQuantity == 0)
                                    MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailTransactionActualQuantity = MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailRejectedQuantity;
                                if (MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailTransactionQuantity == 0)
                                    MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailTransactionQuantity = MMHeadDetail1[Count].MMDetailArray[Count1].MMDetailRejectedQuantity;
                            }
                        }
                    }
                    // Returns the collected headers as one JSON array.
                    json = CommonFunctionFrameDAL.SerializeJosn(MMHeadDetail1);
                    // New Added Code for multiple document id Ends here....
                }

                // Returned before the finally block runs, so the mutex is released after the JSON
                // has been built.
                return json;
            }
            catch (Exception Ex)
            {
                // Closes the connection only if it was created, then rethrows so the caller still
                // sees the failure.
                if (GenericLazyLoadingFrameDAL != null) { GenericLazyLoadingFrameDAL.CloseConnection(); }
                throw Ex;
            }
            finally
            {
                // Runs on success and on failure, so an exception never leaves the mutex held.
                _sessionMutexForMMHeadGet.ReleaseMutex();
                // Drops the local references once the call ends, whichever way it ends.
                GenericLazyLoadingFrameDAL = null;
                MasterMMHead = null;
                CommonFunctionFrameDAL = null;

            }
        }

        /// <summary>
        /// Takes the same arguments as GetLoadMMHead plus a CriteriaDTO, but ItemId, PartyId and
        /// Qty are required. It takes no mutex and does no rework or rejected quantity backfill.
        /// The criteria reach only the single-id loaders; the multi-id loop uses the plain loaders.
        /// </summary>
        public string GetLoadMMHeadAdvanceFilter(string DocumentId, int BizTransactionTypeId, int Nature, int StoreId, string ItemId, int PartyId, double Qty, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            IMMHeadDAL MasterMMHead = new MMHeadDAL();
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // "-1" is turned into "" so the later ItemId == "" tests treat it as no item. A
                // null ItemId throws here and goes to the catch.
                if (ItemId.ToString() == "-1")
                {
                    ItemId = "";
                }
              

                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                List<MMHeadDTO> MMHeadDetail = new List<MMHeadDTO>();
                string json = "";
                int IsPackingQuantity = -1;

                if (DocumentId.IndexOf(",") == -1) // check multiple document id provided or not
                {
                    // Existing Code for single document id starts here....

                    int DocumentNo = Convert.ToInt32(DocumentId);
                    // Only the scanned-item-with-quantity case goes to the quantity loader. Every
                    // other mix, including a missing item or DocumentNo -1 with zero Qty, goes to
                    // the advance-filter loader with DocumentNo unchanged.
                    if (DocumentNo == -1 && ItemId != "" && Qty != 0) //added for qty against after scan item done 
                    {
                        MMHeadDetail = MasterMMHead.GetLoadSelectedItemAndQtyAdvanceFilter(BizTransactionTypeId, StoreId, ItemId, PartyId, Qty, CriteriaDTO, LoginDTO);
                    }
                    else
                    {
                        MMHeadDetail = MasterMMHead.GetLoadSelectedMMHeadWithAdvanceFilter(DocumentNo, BizTransactionTypeId, StoreId, ItemId, PartyId, CriteriaDTO, LoginDTO);                        
                    }

                    // As above, an empty MMHeadDetail is skipped. Rates are converted only on the
                    // first header's lines.
                    for (int IloopCounter = 0; MMHeadDetail.Count > 0 && IloopCounter <= MMHeadDetail[0].MMDetailArray.Count - 1; IloopCounter++)
                    {
                        // Line charges are ordered by MMChargesSlNo, as in GetLoadMMHead.
                        MMHeadDetail[0].MMDetailArray[IloopCounter].MMChargesArray = MMHeadDetail[0].MMDetailArray[IloopCounter].MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();

                        // Matching UOM types keep the loaded rate.
                        if (MMHeadDetail[0].MMDetailArray[IloopCounter].SourceBIZClassUOMType == MMHeadDetail[0].MMDetailArray[IloopCounter].DestBIZClassUOMType) { }
                        else
                        {
                            // Source type 1 to destination type 0 divides by ItConvFactor; for
                            // example, 50 / 5 rounded to 2 decimals gives 10.00.
                            if (MMHeadDetail[0].MMDetailArray[IloopCounter].SourceBIZClassUOMType == 1 && MMHeadDetail[0].MMDetailArray[IloopCounter].DestBIZClassUOMType == 0)
                            {
                                MMHeadDetail[0].MMDetailArray[IloopCounter].MMDetailRateFC = Math.Round(
                                                                                                Convert.ToDouble(MMHeadDetail[0].MMDetailArray[IloopCounter].MMDetailRateFC) /
                                                                                                Convert.ToDouble(MMHeadDetail[0].MMDetailArray[IloopCounter].ItConvFactor), Convert.ToInt32(MMHeadDetail[0].MMDetailArray[IloopCounter].TransactionCurrencyCurrencyDecimal));
                            }
                            // Source type 0 to destination type 1 multiplies by ItConvFactor; for
                            // example, 10 × 5 gives 50.00.
                            if (MMHeadDetail[0].MMDetailArray[IloopCounter].SourceBIZClassUOMType == 0 && MMHeadDetail[0].MMDetailArray[IloopCounter].DestBIZClassUOMType == 1)
                            {
                                MMHeadDetail[0].MMDetailArray[IloopCounter].MMDetailRateFC = Math.Round(
                                                                                                Convert.ToDouble(MMHeadDetail[0].MMDetailArray[IloopCounter].MMDetailRateFC) *
                                                                                                Convert.ToDouble(MMHeadDetail[0].MMDetailArray[IloopCounter].ItConvFactor), Convert.ToInt32(MMHeadDetail[0].MMDetailArray[IloopCounter].TransactionCurrencyCurrencyDecimal));
                            }
                        }
                    }
                    // Header charges are sorted only when at least one header was loaded.
                    if (MMHeadDetail.Count > 0) { MMHeadDetail[0].MMChargesArray = MMHeadDetail[0].MMChargesArray.OrderBy(d => d.MMChargesSlNo).ToList(); }
                    // The balance query runs only for the first header and only when it links an
                    // advance document.
                    if (MMHeadDetail.Count > 0 && MMHeadDetail[0].AdvanceDocumentId != -1)
                    {
                        string BalanceAmtQuery = MasterMMHead.GetBalanceAdvanceAmount(MMHeadDetail[0].AdvanceDocumentId);
                        List<MMHeadPicklistDTO> BalanceAmountList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMHeadPicklistDTO>(BalanceAmtQuery, LoginDTO, -1, -1);
                        if (BalanceAmountList.Count > 0)
                        {
                            // The first row's TotalBillValue is used; no rows leaves the loaded
                            // value in place.
                            MMHeadDetail[0].BalanceAdvanceAmount = BalanceAmountList[0].TotalBillValue;
                        }
                    }
                    // The connection is closed before serializing, since no further queries run on
                    // this path.
                    GenericLazyLoadingFrameDAL.CloseConnection();
                    // Unlike GetLoadMMHead, the loaded quantities are serialized exactly as the
                    // loader returned them.
                    json = CommonFunctionFrameDAL.SerializeJosn(MMHeadDetail);
                    // Existing Code for single document id Ends here....
                }
                else
                {
                    // New Added Code for multiple document id Starts here....

                    string[] DocArray = DocumentId.Split(',');
                    List<MMHeadDTO> MMHeadDetail1 = new List<MMHeadDTO>();
                    for (int DocNo = 0; DocNo < DocArray.Length; DocNo++)
                    {
                        int DocumentNo = Convert.ToInt32(DocArray[DocNo]);

                        // The multi-id path ignores CriteriaDTO and uses the same loader choice as
                        // GetLoadMMHead, with ItemId already changed from "-1" to "".
                        if (DocumentNo != -1 && ItemId == "" && Qty == 0)
                        {
                            MMHeadDetail = MasterMMHead.GetLoadSelectedMMHead(DocumentNo, BizTransactionTypeId, StoreId, ItemId, PartyId, LoginDTO);
                            if (MMHeadDetail.Count > 0) { IsPackingQuantity = MMHeadDetail[0].BizTransactionTypeIsPackingQuantity; }
                        }
                        else
                        {
                            if (DocumentNo != -1 && ItemId != "" && Qty == 0) //added for select without quantity (multiselect against po)
                            {
                                MMHeadDetail = MasterMMHead.GetLoadSelectedMMHeadWithSelectedItem(DocumentNo, BizTransactionTypeId, StoreId, ItemId, PartyId, LoginDTO);
                            }
                            else if (DocumentNo == -1 && ItemId != "" && Qty != 0) //added for qty against after scan item done 
                            {
                                MMHeadDetail = MasterMMHead.GetLoadSelectedItemAndQty(BizTransactionTypeId, StoreId, ItemId, PartyId, Qty, LoginDTO);
                            }
                            if (DocumentNo == -1 && ItemId != "" && Qty == 0) //added for select without quantity after scan item done
                            {
                                MMHeadDetail = MasterMMHead.GetLoadSelectedMMHeadWithSelectedItem(DocumentNo, BizTransactionTypeId, StoreId, ItemId, PartyId, LoginDTO);
                            }
                        }
                        // As in GetLoadMMHead, only the first header returned per id is kept, in
                        // id order.
                        if (MMHeadDetail.Count > 0) { MMHeadDetail1.Add(MMHeadDetail[0]); }
                    }
                    // Charges are sorted and advance balances filled for every collected header;
                    // no rates are converted here.
                    for (int Count = 0; Count < MMHeadDetail1.Count; Count++)
                    {
                        for (int Count1 = 0; Count1 < MMHeadDetail1[Count].MMDetailArray.Count; Count1++)
                        {
                            MMHeadDetail1[Count].MMDetailArray[Count1].MMChargesArray = MMHeadDetail1[Count].MMDetailArray[Count1].MMChargesArray.OrderBy(o => o.MMChargesSlNo).ToList();
                        }
                        MMHeadDetail1[Count].MMChargesArray = MMHeadDetail1[Count].MMChargesArray.OrderBy(d => d.MMChargesSlNo).ToList();
                        if (MMHeadDetail1[Count].AdvanceDocumentId != -1)
                        {
                            string BalanceAmtQuery = MasterMMHead.GetBalanceAdvanceAmount(MMHeadDetail1[Count].AdvanceDocumentId);
                            List<MMHeadPicklistDTO> BalanceAmountList = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<MMHeadPicklistDTO>(BalanceAmtQuery, LoginDTO, -1, -1);
                            if (BalanceAmountList.Count > 0)
                            {
                                MMHeadDetail1[Count].BalanceAdvanceAmount = BalanceAmountList[0].TotalBillValue;
                            }
                        }
                    }
                    // Closed after every balance query for the collected headers has run.
                    GenericLazyLoadingFrameDAL.CloseConnection();
                    // The collected headers are serialized with no quantity backfill.
                    json = CommonFunctionFrameDAL.SerializeJosn(MMHeadDetail1);
                    // New Added Code for multiple document id Ends here....
                }
                return json;
            }
            catch (Exception Ex)
            {
                // Same cleanup as GetLoadMMHead: close the connection if it was created, then
                // rethrow.
                if (GenericLazyLoadingFrameDAL != null) { GenericLazyLoadingFrameDAL.CloseConnection(); }
                throw Ex;
            }
            finally
            {
                // No mutex is held by this method, so the finally block only drops the local
                // references.
                GenericLazyLoadingFrameDAL = null;
                MasterMMHead = null;
                CommonFunctionFrameDAL = null;

            }
        }
    }
}

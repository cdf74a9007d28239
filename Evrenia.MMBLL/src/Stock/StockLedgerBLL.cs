/*
 * Saves a batch of stock ledger lines in one data-access session, and can first rebuild them for a
 * non-WIP issue. When WipPosting is 0 and IssueType is not 2, lines of item type 2 are rebuilt.
 * With StockPostType 1 each becomes one copy posted as type 2. With StockPostType 0 each becomes
 * an issue entry of post type 3 plus a second entry of post type 0, both costed from a per-unit
 * total over the item type 1 lines. The rebuilt entries are merged back against the incoming
 * lines, or, after a phantom split, replace them outright. Each resulting entry is converted to a
 * StockLedger object, given an id from one numbered block and saved through the session, which is
 * committed here only when this method opened it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.Constant;
using TalraVia.Poco;
using TalraVia.DTO.Stock;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Oracle.DataAccess.Client;
using Newtonsoft.Json;
using System.Runtime.Serialization.Json;
using System.Linq.Expressions;
using Omu.ValueInjecter;

namespace Evrenia.MMBLL.Stock
{
   public partial class StockLedgerBLL : IStockLedgerBLL
    {
        /// <summary>
        /// Returns true once every entry is saved; a failure rolls back the session and rethrows,
        /// so callers never receive false. Pass GenericDal to join a session the caller already
        /// holds; the caller must then commit it, but a failure inside this method still rolls that
        /// shared session back.
        /// </summary>
        public bool StockLedgerSave(List<StockLedgerDTO> StockLedgerDTOs, LoginDTO LoginDTO, int StockTag = 0, int StockPostType = 2, int WipPosting = 1, int IssueType = 2, IGenericLazyLoadingFrameDAL GenericDal = null)
        {
            // objcommon supplies the JSON serialization and the DTO-to-POCO conversion used below,
            // and it is released in the finally block.
            ICommonFunctionFrameDAL objcommon = new CommonFunctionFrameDAL();
            try
            {
                // committag records ownership of the session: 1 means it was opened here and must
                // be committed here, 0 means the caller owns it.
                int committag = 0;
                // IsNormalposting drops to 0 as soon as any line takes the phantom branch, and
                // that switches which list is saved after the loop.
                int IsNormalposting = 1;
                if (GenericDal == null)
                {
                    // A fresh session for the logged-in user is opened only when the caller
                    // supplies none.
                    GenericDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    committag = 1;
                }
                // StockLedgerDTOsnew collects only the entries rebuilt by the two branches below;
                // lines that match neither branch add nothing to it.
                List<StockLedgerDTO> StockLedgerDTOsnew = new List<StockLedgerDTO>();
                AutoNumberDTO AutoNumberDTO;
                // Rewriting happens only for non-WIP posting with an IssueType other than 2. The
                // defaults (WipPosting 1, IssueType 2) skip this block, so the incoming lines are
                // saved unchanged.
                if (WipPosting == 0 && IssueType != 2)
                {
                    // Quantity sums the per-unit posted cost of every item type 1 line. For
                    // example, lines with PostedCost 120 over GoodQuantity 10 and PostedCost 30
                    // over GoodQuantity 5 give 12 + 6 = 18.
                    Double Quantity = 0;
                    for (int j = 0; j < StockLedgerDTOs.Count; j++)
                    {
                        if (StockLedgerDTOs[j].StockLedgerItemType == 1)
                        {
                            // Lines of any other item type add nothing, so with no type 1 lines
                            // Quantity stays 0, and the phantom entries below then cost 0 and Rate
                            // alone.
                            Quantity += StockLedgerDTOs[j].StockLedgerPostedCost / StockLedgerDTOs[j].StockLedgerGoodQuantity;
                        }
                    }

                    for (int x = 0; x < StockLedgerDTOs.Count; x++)
                    {
                        // The base copy keeps most fields of the incoming line but fixes others:
                        // object type ObjectMMHead, location type 0, work center -1, conversion
                        // factor 1 and weight 0. It is kept only by the StockPostType 1 branch;
                        // for any other line it is dropped.
                        StockLedgerDTO issueStockLedgerDTO = new StockLedgerDTO();
                        issueStockLedgerDTO.StockLedgerStockLedgerNumber = StockLedgerDTOs[x].StockLedgerStockLedgerNumber;
                        issueStockLedgerDTO.StockLedgerStockLedgerDate = StockLedgerDTOs[x].StockLedgerStockLedgerDate;
                        issueStockLedgerDTO.StockLedgerReferenceNumber = StockLedgerDTOs[x].StockLedgerReferenceNumber;
                        issueStockLedgerDTO.StockLedgerReferenceDate = StockLedgerDTOs[x].StockLedgerReferenceDate;
                        issueStockLedgerDTO.OUId = StockLedgerDTOs[x].OUId;
                        issueStockLedgerDTO.BizTransactionTypeId = StockLedgerDTOs[x].BizTransactionTypeId;
                        issueStockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                        issueStockLedgerDTO.StockLedgerObjectId = StockLedgerDTOs[x].StockLedgerObjectId;
                        issueStockLedgerDTO.AllocationId = StockLedgerDTOs[x].AllocationId;
                        issueStockLedgerDTO.StockLedgerLocationType = 0;
                        issueStockLedgerDTO.StoreId = StockLedgerDTOs[x].StoreId;
                        issueStockLedgerDTO.WorkCenterId = -1;
                        issueStockLedgerDTO.PartyBranchId = StockLedgerDTOs[x].PartyBranchId;
                        issueStockLedgerDTO.ItemId = StockLedgerDTOs[x].ItemId;
                        issueStockLedgerDTO.SKUId = StockLedgerDTOs[x].SKUId;
                        issueStockLedgerDTO.StockLedgerStockPostType = StockLedgerDTOs[x].StockLedgerStockPostType;
                        issueStockLedgerDTO.StockLedgerTransactionQuantity = StockLedgerDTOs[x].StockLedgerTransactionQuantity;
                        issueStockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTOs[x].StockLedgerActualQuantity;
                        issueStockLedgerDTO.StockLedgerTransactionActualQuantity = StockLedgerDTOs[x].StockLedgerTransactionActualQuantity;
                        issueStockLedgerDTO.StockLedgerGoodQuantity = StockLedgerDTOs[x].StockLedgerGoodQuantity;
                        issueStockLedgerDTO.StockLedgerRejectedQuantity = StockLedgerDTOs[x].StockLedgerRejectedQuantity;
                        issueStockLedgerDTO.StockLedgerReworkQuantity = StockLedgerDTOs[x].StockLedgerReworkQuantity;
                        issueStockLedgerDTO.StockLedgerOtherQuantity = StockLedgerDTOs[x].StockLedgerOtherQuantity;
                        issueStockLedgerDTO.UOMId = StockLedgerDTOs[x].UOMId;
                        issueStockLedgerDTO.TransactionUOMId = StockLedgerDTOs[x].TransactionUOMId;
                        issueStockLedgerDTO.StockLedgerConversionFactor = 1;
                        issueStockLedgerDTO.StockLedgerQuantity = StockLedgerDTOs[x].StockLedgerQuantity;
                        issueStockLedgerDTO.StockLedgerWeight = 0;
                        issueStockLedgerDTO.StockLedgerRate = StockLedgerDTOs[x].StockLedgerRate;
                        issueStockLedgerDTO.CurrencyId = StockLedgerDTOs[x].CurrencyId;
                        issueStockLedgerDTO.RatePerUOMId = StockLedgerDTOs[x].RatePerUOMId;
                        issueStockLedgerDTO.StockLedgerRateConversionFactor = StockLedgerDTOs[x].StockLedgerRateConversionFactor;
                        issueStockLedgerDTO.StockLedgerPostedCost = StockLedgerDTOs[x].StockLedgerPostedCost;
                        issueStockLedgerDTO.StockLedgerCost = StockLedgerDTOs[x].StockLedgerCost;
                        issueStockLedgerDTO.PackId = StockLedgerDTOs[x].PackId;
                        issueStockLedgerDTO.StockLedgerItemType = StockLedgerDTOs[x].StockLedgerItemType;
                        // Posted value is good quantity times posted cost, for example 4 × 7 = 28.
                        issueStockLedgerDTO.StockLedgerPostedValue = StockLedgerDTOs[x].StockLedgerGoodQuantity * StockLedgerDTOs[x].StockLedgerPostedCost;

                        // For StockPostType 1, each item type 2 line yields exactly one entry
                        // whose post type 2 overrides the value copied from the incoming line.
                        if (WipPosting == 0 && StockPostType == 1 && StockLedgerDTOs[x].StockLedgerItemType == 2) // for Normal Component
                        {
                            issueStockLedgerDTO.StockLedgerStockPostType = 2;
                            StockLedgerDTOsnew.Add(issueStockLedgerDTO);
                        }
                        else if (WipPosting == 0 && StockPostType == 0 && StockLedgerDTOs[x].StockLedgerItemType == 2)  // for Phanton Component
                        {
                            // For StockPostType 0, the base copy is thrown away, and each item
                            // type 2 line yields two entries: an issue entry and a second entry
                            // that differs only in cost and post type.
                            issueStockLedgerDTO = new StockLedgerDTO();
                            issueStockLedgerDTO.StockLedgerStockLedgerNumber = StockLedgerDTOs[x].StockLedgerStockLedgerNumber;
                            issueStockLedgerDTO.StockLedgerStockLedgerDate = StockLedgerDTOs[x].StockLedgerStockLedgerDate;
                            issueStockLedgerDTO.StockLedgerReferenceNumber = StockLedgerDTOs[x].StockLedgerReferenceNumber;
                            issueStockLedgerDTO.StockLedgerReferenceDate = StockLedgerDTOs[x].StockLedgerReferenceDate;
                            issueStockLedgerDTO.OUId = StockLedgerDTOs[x].OUId;
                            issueStockLedgerDTO.BizTransactionTypeId = StockLedgerDTOs[x].BizTransactionTypeId;
                            issueStockLedgerDTO.ObjectTypeId = EntityConstant.ObjectMMHead;
                            issueStockLedgerDTO.StockLedgerObjectId = StockLedgerDTOs[x].StockLedgerObjectId;
                            issueStockLedgerDTO.AllocationId = StockLedgerDTOs[x].AllocationId;
                            issueStockLedgerDTO.StockLedgerLocationType = 0;
                            issueStockLedgerDTO.StoreId = StockLedgerDTOs[x].StoreId;
                            issueStockLedgerDTO.WorkCenterId = -1;
                            issueStockLedgerDTO.PartyBranchId = StockLedgerDTOs[x].PartyBranchId;
                            issueStockLedgerDTO.ItemId = StockLedgerDTOs[x].ItemId;
                            issueStockLedgerDTO.SKUId = StockLedgerDTOs[x].SKUId;
                            issueStockLedgerDTO.StockLedgerStockPostType = StockLedgerDTOs[x].StockLedgerStockPostType;
                            issueStockLedgerDTO.StockLedgerTransactionQuantity = StockLedgerDTOs[x].StockLedgerTransactionQuantity;
                            issueStockLedgerDTO.StockLedgerActualQuantity = StockLedgerDTOs[x].StockLedgerActualQuantity;
                            issueStockLedgerDTO.StockLedgerTransactionActualQuantity = StockLedgerDTOs[x].StockLedgerTransactionActualQuantity;
                            issueStockLedgerDTO.StockLedgerGoodQuantity = StockLedgerDTOs[x].StockLedgerGoodQuantity;
                            issueStockLedgerDTO.StockLedgerRejectedQuantity = StockLedgerDTOs[x].StockLedgerRejectedQuantity;
                            issueStockLedgerDTO.StockLedgerReworkQuantity = StockLedgerDTOs[x].StockLedgerReworkQuantity;
                            issueStockLedgerDTO.StockLedgerOtherQuantity = StockLedgerDTOs[x].StockLedgerOtherQuantity;
                            issueStockLedgerDTO.UOMId = StockLedgerDTOs[x].UOMId;
                            issueStockLedgerDTO.TransactionUOMId = StockLedgerDTOs[x].TransactionUOMId;
                            issueStockLedgerDTO.StockLedgerConversionFactor = 1;
                            issueStockLedgerDTO.StockLedgerQuantity = StockLedgerDTOs[x].StockLedgerQuantity;
                            issueStockLedgerDTO.StockLedgerWeight = 0;
                            issueStockLedgerDTO.StockLedgerRate = StockLedgerDTOs[x].StockLedgerRate;
                            issueStockLedgerDTO.CurrencyId = StockLedgerDTOs[x].CurrencyId;
                            issueStockLedgerDTO.RatePerUOMId = StockLedgerDTOs[x].RatePerUOMId;
                            issueStockLedgerDTO.StockLedgerRateConversionFactor = StockLedgerDTOs[x].StockLedgerRateConversionFactor;
                            // The issue cost is the type 1 per-unit total times this line's good
                            // quantity; with Quantity 18 and GoodQuantity 4 that is 72.
                            issueStockLedgerDTO.StockLedgerPostedCost = Quantity * StockLedgerDTOs[x].StockLedgerGoodQuantity;
                            issueStockLedgerDTO.StockLedgerCost = StockLedgerDTOs[x].StockLedgerCost;
                            issueStockLedgerDTO.PackId = StockLedgerDTOs[x].PackId;
                            // Posted value still uses the incoming posted cost, not the recomputed
                            // one, so the example line with PostedCost 7 keeps 4 × 7 = 28.
                            issueStockLedgerDTO.StockLedgerPostedValue = StockLedgerDTOs[x].StockLedgerGoodQuantity * StockLedgerDTOs[x].StockLedgerPostedCost;
                            // Post type 3 replaces the value copied a few lines above, which marks
                            // this entry as the issue half of the pair.
                            issueStockLedgerDTO.StockLedgerStockPostType = 3;
                            issueStockLedgerDTO.StockLedgerItemType = StockLedgerDTOs[x].StockLedgerItemType;
                            StockLedgerDTOsnew.Add(issueStockLedgerDTO);


                            // The second entry of the pair repeats every copied field of the issue
                            // entry.
                            StockLedgerDTO stockledgerDTO1 = new StockLedgerDTO();
                            stockledgerDTO1.StockLedgerStockLedgerNumber = StockLedgerDTOs[x].StockLedgerStockLedgerNumber;
                            stockledgerDTO1.StockLedgerStockLedgerDate = StockLedgerDTOs[x].StockLedgerStockLedgerDate;
                            stockledgerDTO1.StockLedgerReferenceNumber = StockLedgerDTOs[x].StockLedgerReferenceNumber;
                            stockledgerDTO1.StockLedgerReferenceDate = StockLedgerDTOs[x].StockLedgerReferenceDate;
                            stockledgerDTO1.OUId = StockLedgerDTOs[x].OUId;
                            stockledgerDTO1.BizTransactionTypeId = StockLedgerDTOs[x].BizTransactionTypeId;
                            stockledgerDTO1.ObjectTypeId = EntityConstant.ObjectMMHead;
                            stockledgerDTO1.StockLedgerObjectId = StockLedgerDTOs[x].StockLedgerObjectId;
                            stockledgerDTO1.AllocationId = StockLedgerDTOs[x].AllocationId;
                            stockledgerDTO1.StockLedgerLocationType = 0;
                            stockledgerDTO1.StoreId = StockLedgerDTOs[x].StoreId;
                            stockledgerDTO1.WorkCenterId = -1;
                            stockledgerDTO1.PartyBranchId = StockLedgerDTOs[x].PartyBranchId;
                            stockledgerDTO1.ItemId = StockLedgerDTOs[x].ItemId;
                            stockledgerDTO1.SKUId = StockLedgerDTOs[x].SKUId;
                            stockledgerDTO1.StockLedgerStockPostType = StockLedgerDTOs[x].StockLedgerStockPostType;
                            stockledgerDTO1.StockLedgerTransactionQuantity = StockLedgerDTOs[x].StockLedgerTransactionQuantity;
                            stockledgerDTO1.StockLedgerActualQuantity = StockLedgerDTOs[x].StockLedgerActualQuantity;
                            stockledgerDTO1.StockLedgerTransactionActualQuantity = StockLedgerDTOs[x].StockLedgerTransactionActualQuantity;
                            stockledgerDTO1.StockLedgerGoodQuantity = StockLedgerDTOs[x].StockLedgerGoodQuantity;
                            stockledgerDTO1.StockLedgerRejectedQuantity = StockLedgerDTOs[x].StockLedgerRejectedQuantity;
                            stockledgerDTO1.StockLedgerReworkQuantity = StockLedgerDTOs[x].StockLedgerReworkQuantity;
                            stockledgerDTO1.StockLedgerOtherQuantity = StockLedgerDTOs[x].StockLedgerOtherQuantity;
                            stockledgerDTO1.UOMId = StockLedgerDTOs[x].UOMId;
                            stockledgerDTO1.TransactionUOMId = StockLedgerDTOs[x].TransactionUOMId;
                            stockledgerDTO1.StockLedgerConversionFactor = 1;
                            stockledgerDTO1.StockLedgerQuantity = StockLedgerDTOs[x].StockLedgerQuantity;
                            stockledgerDTO1.StockLedgerWeight = 0;
                            stockledgerDTO1.StockLedgerRate = StockLedgerDTOs[x].StockLedgerRate;
                            stockledgerDTO1.CurrencyId = StockLedgerDTOs[x].CurrencyId;
                            stockledgerDTO1.RatePerUOMId = StockLedgerDTOs[x].RatePerUOMId;
                            stockledgerDTO1.StockLedgerRateConversionFactor = StockLedgerDTOs[x].StockLedgerRateConversionFactor;
                            // Its cost adds the incoming rate to the issue cost; with the numbers
                            // above and Rate 2 this is 72 + 2 = 74.
                            stockledgerDTO1.StockLedgerPostedCost = Quantity * StockLedgerDTOs[x].StockLedgerGoodQuantity + StockLedgerDTOs[x].StockLedgerRate;
                            stockledgerDTO1.StockLedgerCost = StockLedgerDTOs[x].StockLedgerCost;
                            stockledgerDTO1.PackId = StockLedgerDTOs[x].PackId;
                            stockledgerDTO1.StockLedgerPostedValue = StockLedgerDTOs[x].StockLedgerGoodQuantity * StockLedgerDTOs[x].StockLedgerPostedCost;
                            stockledgerDTO1.StockLedgerItemType = StockLedgerDTOs[x].StockLedgerItemType;
                            // Post type 0 overrides the copied value and sets this entry apart
                            // from the type 3 issue entry.
                            stockledgerDTO1.StockLedgerStockPostType = 0;


                            StockLedgerDTOsnew.Add(stockledgerDTO1);
                            // Once this flag drops, the merge result is discarded and
                            // StockLedgerDTOsnew itself is saved.
                            IsNormalposting = 0;
                        }
                    }
                    List<StockLedgerDTO> StockLedgerDTONew = new List<StockLedgerDTO>();
                    // Each incoming line takes the next unused new entry of the same item type;
                    // otherwise the incoming line is kept. The result has one entry a line.
                    List<StockLedgerDTO> UnusedStockLedgerDTOs = new List<StockLedgerDTO>(StockLedgerDTOsnew);
                    for (int srdto = 0; srdto < StockLedgerDTOs.Count; srdto++)
                    {
                        // FindIndex returns the first unused entry of the same item type, or -1.
                        // Removing the match after use means two item type 2 lines pair with two
                        // rebuilt entries in order, and neither is used twice.
                        int itemtypeid = UnusedStockLedgerDTOs.FindIndex(delegate (StockLedgerDTO st) { return st.StockLedgerItemType == StockLedgerDTOs[srdto].StockLedgerItemType; });
                        if (itemtypeid >= 0)
                        {
                            StockLedgerDTONew.Add(UnusedStockLedgerDTOs[itemtypeid]);
                            UnusedStockLedgerDTOs.RemoveAt(itemtypeid);
                        }
                        else
                        {
                            // With StockPostType 1, incoming lines [type 1, type 2] and rebuilt
                            // entries [copy of the type 2 line] merge to [incoming type 1 line,
                            // copy], which keeps the batch length.
                            StockLedgerDTONew.Add(StockLedgerDTOs[srdto]);
                        }
                    }

                    String SqiStockLedgerDTO = objcommon.SerializeJson<List<StockLedgerDTO>>(StockLedgerDTONew);
                     // Without a phantom split, the merged list is what gets saved. If no new
                     // entries were built, the incoming lines are saved as they are.
                     StockLedgerDTOs = StockLedgerDTONew;
                    // After a phantom split, the saved list holds two entries for each phantom
                    // line and none of the incoming lines. A batch of [type 1, type 2] is
                    // therefore saved as the type 3 and type 0 entries only.
                    if (IsNormalposting == 0) // Check : Is Normal Posting or not for Phanton Component
                    {
                        StockLedgerDTOs = StockLedgerDTOsnew;
                    }
                }
              

                AutoNumberDTO = new AutoNumberDTO();
                // The number block is requested for the count after any rewriting, so a phantom
                // split enlarges it. Ids are StartNumber plus the index; a StartNumber of 500 for
                // three entries gives 500, 501 and 502.
                AutoNumberDTO = GenericDal.GetNumber(StockLedgerDTOs.Count, "STOCKLEDGER", LoginDTO);
                for (int j = 0; j < StockLedgerDTOs.Count; j++)
                {

                    StockLedger stockLedgerPOCO = new StockLedger();
                    // The DTO fields are copied onto a new StockLedger object. The Id is set after
                    // the conversion, so the numbered id overrides any Id the conversion carried
                    // over.
                    stockLedgerPOCO = objcommon.GenericConversionDToToPoco<StockLedger>(StockLedgerDTOs[j]);
                    stockLedgerPOCO.Id = AutoNumberDTO.StartNumber + j;
                    // Every entry is saved on the same GenericDal, so the Commit or Rollback below
                    // applies to it along with the rest of the batch.
                    GenericDal.SaveWithoutEvent<StockLedger>(stockLedgerPOCO, LoginDTO);

                }
                // A caller-supplied session is left open here, and committing it remains the
                // caller's job.
                if (committag == 1)
                {
                    GenericDal.Commit();
                }


                // Reached only when every entry has been saved and any owned session has been
                // committed.
                return true;
            }
            catch (Exception exception)
            {
                // Rollback runs on whichever session is in use, including one the caller passed
                // in. The null check covers a failure while the session was still being created.
                if (GenericDal != null)
                {
                    GenericDal.Rollback();
                }
                // The exception is passed on to the caller rather than turned into a false result.
                throw exception;
            }
            finally
            {
                // Drops the reference to the helper on both the success path and the failure path.
                objcommon = null;
            }
        }
       
    }
}

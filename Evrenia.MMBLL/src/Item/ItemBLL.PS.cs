/*
 * Item business operations here return item data as strings or delete an item with its dependent
 * rows. The pick-list read loads four item fields through a generic data-access object, converts
 * them to pick-list DTOs, serializes them to JSON and GZip-compresses the text, or returns only a
 * record count. The stock read passes its arguments to the item DAL and serializes the result to
 * JSON. Both deletes send a fixed sequence of DELETE statements through one lazy-loading
 * data-access object, call Commit after the last statement and call Rollback on any exception.
 * DeleteItemWhereUsed first counts transaction rows and refuses the delete if any exist.
 */
namespace Evrenia.MMBLL.Item
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
    using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Enum;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.GenericClassDAL;
    using TalraVia.Constant;
    using TalraVia.CustomCode.Item;
    using TalraVia.DTO.Item;
    using TalraVia.Poco;

    public partial class ItemBLL : IItemBLL
    {
        /// <summary>
        /// Gets the select list decompress.
        /// </summary>
        /// <param name="FirstNumber">The first number.</param>
        /// <param name="MaxResult">The maximum result.</param>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <param name="IsCount">if set to <c>true</c> [is count].</param>
        /// <returns></returns>
        public string GetSelectListDecompress(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, FrameworkDAL.DTO.Login.LoginDTO LoginDTO, bool IsCount = false)
        {
            // Helper used for the DTO conversion, JSON serialization and compression; the finally
            // block disposes it whether the method returns or throws.
            var pooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            var LoggingDTO = new FrameworkDAL.DTO.Logging.LoggingDTO();
            IGenericFrameDAL IGenericNHFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                string SerializedData = "";
                // When IsCount is true, the same criteria yield only a row count as a decimal
                // string. Callers therefore get compressed JSON or a plain number from one method;
                // for example, 250 matching items return "250".
                if (!IsCount)
                {
                    List<ItemPickListDTONew> ItemPickListDTOList = new List<ItemPickListDTONew>();
                    IList<Item> itemList = new List<Item>();

                    Stopwatch stopWatch = new Stopwatch();
                    stopWatch.Start();
                    // Only Id, Code, Name and ShortName are loaded. FirstNumber and MaxResult are
                    // passed on with the criteria and login.
                    itemList = IGenericNHFrameDAL.GetGenericCriteriaLoadFields<Item>("Id,Code,Name,ShortName", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);
                    stopWatch.Stop();
                    LoggingDTO.Write("GetSelectListDecompress>>Time Spent in getting records from DB>> " + itemList.Count.ToString() + " records is >>" + stopWatch.ElapsedMilliseconds.ToString());
                    // A fresh Stopwatch is used for each stage because restarting a stopped one
                    // would add to its previous elapsed time. Each logged figure then covers one
                    // stage only.
                    stopWatch = new Stopwatch();
                    stopWatch.Start();
                    ItemPickListDTOList = pooledCommonFunctionFrameDAL.GenericConversionPocoListToPicklist<ItemPickListDTONew>(itemList);
                    stopWatch.Stop();

                    LoggingDTO.Write("GetSelectListDecompress>>Time Spent in Poco To DTO converison>> " + ItemPickListDTOList.Count.ToString() + " records is >>" + stopWatch.ElapsedMilliseconds.ToString());
                    stopWatch = new Stopwatch();
                    stopWatch.Start();
                    SerializedData = pooledCommonFunctionFrameDAL.SerializeJson(ItemPickListDTOList);
                    // The returned string is the compressed form, so a caller must reverse the
                    // compression before parsing the JSON.
                    SerializedData = pooledCommonFunctionFrameDAL.GZipCompress(SerializedData);

                    stopWatch.Stop();
                    // This timing covers both serialization and compression.
                    LoggingDTO.Write("GetSelectListDecompress>>Time Spent in Serailize>> " + ItemPickListDTOList.Count.ToString() + " records is >>" + stopWatch.ElapsedMilliseconds.ToString());
                }
                else
                {
                    // The count is taken on Id under the same criteria and login as the list
                    // query.
                    SerializedData = IGenericNHFrameDAL.GetGenericCriteriaLoadRecordsCount<Item>("Id", LoginDTO, CriteriaDTO).ToString();
                }
                return SerializedData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs before an exception leaves the method, so the helper is disposed on both
                // paths.
                pooledCommonFunctionFrameDAL.Dispose();
                LoggingDTO = null;
                IGenericNHFrameDAL = null;
            }
        }

        /// <summary>
        /// Gets the item stock for store.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="FromNumber">From number.</param>
        /// <param name="ToNumber">To number.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns></returns>
        public string GetItemStockForStore(CriteriaDTO CriteriaDTO, int FromNumber, int ToNumber, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            var pooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IItemDAL IItemDAL = new ItemDAL();
            try
            {
                string SerializedData = "";
                // The criteria and FromNumber/ToNumber reach the DAL unchanged. Unlike the pick
                // list, the result is returned as uncompressed JSON.
                List<ItemStockStoreDTO> List = IItemDAL.GetItemStockBasedOnSKUSTORE(CriteriaDTO, FromNumber, ToNumber, LoginDTO);
                SerializedData = pooledCommonFunctionFrameDAL.SerializeJson(List);

                return SerializedData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                pooledCommonFunctionFrameDAL.Dispose();
            }
        }

        /// <summary>
        /// Deletes the item feature on item.
        /// </summary>
        /// <param name="ItemId">The item identifier.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns></returns>
        public bool DeleteItemFeatureOnItem(int ItemId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            try
            {
                IItemDAL iItemDAL = new ItemDAL();
                // The method returns true whenever this call returns. Any DAL exception is
                // rethrown, so false is never returned.
                iItemDAL.DeleteItemFeatureOnItem(ItemId, LoginDTO);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the item.
        /// </summary>
        /// <param name="ItemId">The item identifier.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns></returns>
        public bool DeleteItem(int ItemId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                // The event log entry is built before any delete runs. It carries the item id,
                // user id, machine IP and the delete-item event type, with -1 or empty strings in
                // the remaining arguments.
                EventLogDTO EventLogDTO = IFillFrameDLLEventLogDTO.FillEventLog("Delete Item For>>" + ItemId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.DeleteItemEventTypeId, -1, -1, ItemId, -1, -1, LoginDTO);
                // Every statement below goes through this one object, whose Commit and Rollback
                // end the work as a whole.
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Rows are removed in this order: detail, OU, add-on, alias and stock, with MITEM
                // last. Rows keyed by ITEMID therefore go before the item row itself.
                string Item = "DELETE FROM MITEMDETAIL WHERE ITEMID=" + ItemId.ToString();
                IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO);
                Item = "";
                Item = "DELETE FROM MITEMOU WHERE ITEMID=" + ItemId.ToString();
                IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO);
                Item = "";
                Item = "DELETE FROM MITEMADDON WHERE ITEMID=" + ItemId.ToString();
                // The event log DTO is passed from this statement on; the first two deletes are
                // sent without it.
                IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO, EventLogDTO);
                Item = "";
                Item = "DELETE FROM MITEMALIAS WHERE ITEMID=" + ItemId.ToString();
                IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO, EventLogDTO);
                Item = "";
                Item = "DELETE FROM MITEMSTOCK WHERE ITEMID=" + ItemId.ToString();
                IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO, EventLogDTO);
                Item = "";
                Item = "DELETE FROM MITEM WHERE ITEMID=" + ItemId.ToString();
                IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO, EventLogDTO);
                // Commit is called only after all six deletes succeed. An exception in any of them
                // goes to the catch, which calls Rollback.
                IGenericLazyLoadingFrameDAL.Commit();

                return true;
            }
            catch (Exception ex)
            {
                // The object is still null if building the event log or constructing the DAL
                // threw, and then no rollback is attempted.
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                IGenericLazyLoadingFrameDAL = null;
                IFillFrameDLLEventLogDTO = null;
            }
        }

        /// <summary>
        /// Deletes the item where used.
        /// </summary>
        /// <param name="ItemId">The item identifier.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns></returns>
        public bool DeleteItemWhereUsed(int ItemId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                // Uses the same delete-item event type as DeleteItem; only the description text
                // differs.
                EventLogDTO EventLogDTO = IFillFrameDLLEventLogDTO.FillEventLog("Delete Item where used For>>" + ItemId.ToString(), "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, EventTypeConstant.DeleteItemEventTypeId, -1, -1, ItemId, -1, -1, LoginDTO);
                IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                string Item;
                string ItemStockLedger = "SELECT count(ITEMID) FROM TSTOCKLEDGER WHERE ITEMID=" + ItemId.ToString();
                // The item counts as used if it appears in the stock ledger, MM detail or stock
                // position tables. All three counts must be zero before any delete runs.
                int ItemStockLedgerCount = IGenericLazyLoadingFrameDAL.TotalCountSql(ItemStockLedger, LoginDTO, true);

                string ItemMMDetail = "SELECT count(ITEMID) FROM TMMDETAIL WHERE ITEMID=" + ItemId.ToString();
                int ItemMMDetailCount = IGenericLazyLoadingFrameDAL.TotalCountSql(ItemMMDetail, LoginDTO, true);

                string ItemStockPosition = "SELECT count(ITEMID) FROM TSTOCKPOSITION WHERE ITEMID=" + ItemId.ToString();
                int ItemStockPositionCount = IGenericLazyLoadingFrameDAL.TotalCountSql(ItemStockPosition, LoginDTO, true);

                // Example: a ledger count of 3 with the other two at 0 fails this test. Control
                // goes to the else branch, the validation exception is caught below, Rollback is
                // called with no delete sent, and the exception is rethrown.
                if (ItemStockLedgerCount == 0 && ItemMMDetailCount == 0 && ItemStockPositionCount == 0)
                {
                    Item = "DELETE FROM MITEMADDON WHERE ITEMID=" + ItemId.ToString();
                    IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO);
                    Item = "";
                    Item = "DELETE FROM MITEMOU WHERE ITEMID=" + ItemId.ToString();
                    IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO);
                    Item = "";
                    Item = "DELETE FROM MITEMSTOCK WHERE ITEMID=" + ItemId.ToString();
                    IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO);
                    Item = "";
                    // Party detail rows are found through MITEMPARTY rows for this item. This
                    // statement must run before MITEMPARTY is cleared at the next step, or the
                    // subquery would find no rows.
                    Item = "DELETE FROM MITEMPARTYDETAIL WHERE ITEMPARTYDETAILID IN (SELECT ITEMPARTYDETAILID FROM MITEMPARTYDETAIL WHERE ITEMPARTYID IN (SELECT ITEMPARTYID FROM MITEMPARTY WHERE ITEMID=" + ItemId.ToString() + "))";
                    IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO);
                    Item = "";
                    Item = "DELETE FROM MITEMPARTY WHERE ITEMID=" + ItemId.ToString();
                    IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO);
                    Item = "";
                    Item = "DELETE FROM MPRODUCTCOST WHERE ITEMID=" + ItemId.ToString();
                    IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO);
                    Item = "";
                    Item = "DELETE FROM MITEMDETAIL WHERE ITEMID=" + ItemId.ToString();
                    IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO);
                    Item = "";
                    Item = "DELETE FROM MITEMALIAS WHERE ITEMID=" + ItemId.ToString();
                    IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO);
                    Item = "";
                    // MITEM is deleted last, after the nine child-table deletes above.
                    Item = "DELETE FROM MITEM WHERE ITEMID=" + ItemId.ToString();
                    IGenericLazyLoadingFrameDAL.ExceuteUpdateQuery(Item, LoginDTO);
                }
                else
                {
                    // Thrown inside the try, so the catch below still calls Rollback before the
                    // exception reaches the caller.
                    throw new ValidationFaliedException("Item is used in Transaction...");
                }
                // Reached only when all three counts were zero and every delete succeeded.
                IGenericLazyLoadingFrameDAL.Commit();

                return true;
            }
            catch (Exception ex)
            {
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                IGenericLazyLoadingFrameDAL = null;
                IFillFrameDLLEventLogDTO = null;
            }
        }

        #region ItemOptimized

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <param name="ItemId">The item identifier.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns></returns>
        public string GetItem(int ItemId, FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            var pooledCommonFunctionFrameDAL = new PooledCommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL IGenericLazyLoadingFrameDAL = null;
            try
            {
                // The result comes entirely from GetItemTuned; the finally block still disposes
                // the helper on both paths.
                return GetItemTuned(ItemId, LoginDTO);
            }
            catch (Exception ex)
            {
                if (IGenericLazyLoadingFrameDAL != null)
                {
                    IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                pooledCommonFunctionFrameDAL.Dispose();
                IGenericLazyLoadingFrameDAL = null;
            }
        }

        #endregion
    }
}

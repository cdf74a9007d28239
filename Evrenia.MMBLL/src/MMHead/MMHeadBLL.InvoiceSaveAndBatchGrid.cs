/*
 * Runs lists of MM head saves in the background and logs how each run ends, builds notification
 * mail bodies, checks that detail items have stock rows, and fills empty lot-detail arrays on MM
 * detail lines. MMHeadAsyncSaveForGenerateInvoice bundles the heads and the login into one DTO and
 * hands them to an AsyncFunc that calls Save for each head, then returns before any save runs,
 * while the attached completed handler logs the error, the cancellation or the finish. The two
 * validation checks query the database once or twice per detail line and throw
 * ValidationFaliedException rather than returning false. AssignBatchGrid and AssignBatchGridFast
 * build the same kind of LotDetailDTO lines, the first by loading the transaction type, class,
 * lots and item flags through the DAL, the second from DTOs the caller has already loaded. Each
 * DAL these methods open is closed before they return or rethrow.
 */
using System;
using AsyncFunc;
using TalraVia.Constant.Stock;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AccountsDAL.DTO.Voucher;
using Evrenia.AccountsDAL.DTO.Party;
using Evrenia.AccountsDAL.DTO.Account;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.AdminDAL.DTO.BIZTransactionType;
using Evrenia.FrameworkBLL;
using TalraVia.Poco;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.Lot;
using TalraVia.DTO.Delivery;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.AdminDAL.Poco;
using TalraVia.DTO.Item;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using Evrenia.FAMDAL.Poco;
using TalraVia.DTO.MRP;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Newtonsoft.Json;
using System.Data.SqlClient;
using Evrenia.AccountsBLL.Voucher;
using Evrenia.MMBLL.Delivery;
using TalraVia.DTO.Store;
using Evrenia.MMBLL.PackDetail;
using System.Collections.Concurrent;
using Evrenia.MaintenanceDAL.Poco;
using Omu.ValueInjecter;
using Oracle.DataAccess.Client;
using LumenWorks.Framework.IO.Csv;


namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {
        /// <summary>
        /// This logs how a background run ended: an error, a cancellation, or normal completion.
        /// </summary>
        private void getresultGenerateInvoice_Completed(object sender,AsyncFuncCompletedEventArgs<bool> e)
        {
            // A new LoggingDTO is made for each completion, so nothing logged here is shared with
            // other runs or with the method that started the work.
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                // Exactly one message is written per completion: error text takes precedence over
                // cancellation, and the finish line is written only when neither is set.
                if (e.Error!=null)
                {
                    // Only the error's Message is logged, so the stack trace and any inner
                    // exception of the failed run are not kept in this log entry.
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    LoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Information);
                }
                else
                {
                    // This line is logged after every step of the run completed without an
                    // exception and without cancellation.
                    LoggingDTO.Write("Multi MMhead  Finsihed>>", FrameworkEnumDTO.LogLevel.Information);                    
                }
            }
            catch (Exception Ex)
            {
                // A failure inside the logging itself is written at Information level and then
                // rethrown, so it leaves this handler and reaches whatever raised the Completed
                // event.
                LoggingDTO.Write(Ex.Message, FrameworkEnumDTO.LogLevel.Information);
                throw Ex;
            }
            finally
            {
                // Setting the variable to null only clears the local reference on both the normal
                // and the failing path; no other cleanup is done here.
                LoggingDTO = null;
            }
        }  

        /// <summary>
        /// This starts the saves on a background AsyncFunc and returns true at once, before any
        /// save has run. The outcome is seen only in the log written by the completed handler, not
        /// by the caller.
        /// </summary>
        private bool MMHeadAsyncSaveForGenerateInvoice(List<MMHeadDTO> MMHeadDTOs, LoginDTO LoginDTO)
        {
            // This LoggingDTO is used only for the message written just before the run starts.
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {                            
                // AsyncFunc takes a single argument, so the heads and the login are packed into
                // one MMHeadAsyncDTO that the background function unpacks.
                MMHeadAsyncDTO MMHeadAsyncDTO = new MMHeadAsyncDTO();
                MMHeadAsyncDTO.MMHeadDTOs = MMHeadDTOs;
                MMHeadAsyncDTO.LoginDTO = LoginDTO;                
                // The wrapped function is MMheadAsynchProcessForGenerateInvoice, whose bool result
                // and any exception are passed to the completed handler rather than back here.
                AsyncFunc<MMHeadAsyncDTO, bool> AsynDTO = new AsyncFunc<MMHeadAsyncDTO, bool>(MMheadAsynchProcessForGenerateInvoice);
                // The completed handler is attached before InvokeAsync, so completion cannot be
                // missed.
                AsynDTO.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultMMheadAsyncSaveForGenerateInvoice_Completed);
                // This message is written before InvokeAsync, so it appears in the log even if
                // starting the run fails.
                LoggingDTO.Write("Calling List MMHead Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.Information);
                // InvokeAsync does not wait for the saves, which is why the true below only means
                // that the run was started.
                AsynDTO.InvokeAsync(MMHeadAsyncDTO);
                // Callers get true whether the later saves succeed or fail, so they must read the
                // log to learn the outcome.
                return true;
            }
            catch (Exception ex)
            {
                // Only failures in building or starting the run are rethrown here; failures inside
                // Save happen later on the background run.
                throw ex;
            }
            finally
            {
                // The local reference is dropped on every exit; the background run does not use
                // this LoggingDTO.
                LoggingDTO = null;
            }
        }

        /// <summary>
        /// The heads are saved one after another, in list order. The first Save that throws stops
        /// the loop, so later heads are not saved. That error reaches the completed handler through
        /// e.Error.
        /// </summary>
        private bool  MMheadAsynchProcessForGenerateInvoice(MMHeadAsyncDTO MMHeadAsyncDTO)
        {
            // The whole loop sits in one try, so the first failing Save ends the run and leaves
            // the heads already saved as they are.
            try
            {
                // An empty list runs the loop zero times and returns true, so the handler logs the
                // finish line with nothing saved.
                for (int i = 0; i < MMHeadAsyncDTO.MMHeadDTOs.Count; i++)
                {
                    // Every head is saved with the same LoginDTO that was passed when the run was
                    // started.
                    Save(MMHeadAsyncDTO.MMHeadDTOs[i],MMHeadAsyncDTO.LoginDTO);
                }                
                // True is returned only after every head in the list has been saved without an
                // exception.
                return true;
            }
            catch (Exception Ex)
            {
                // The exception is rethrown so the completed handler can see it in e.Error and log
                // its message.
                throw Ex;
            }
        }

        /// <summary>
        /// Error is checked before Cancelled, so a failed run is logged as an error even if it was
        /// also cancelled.
        /// </summary>
        private void getresultMMheadAsyncSaveForGenerateInvoice_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            // As in the other completed handler, a fresh LoggingDTO is used for this one
            // completion and cleared in finally.
            LoggingDTO LoggingDTO = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {
                    // The message of the first failing Save is logged here; the index of that head
                    // is not part of the log entry.
                    LoggingDTO.Write(e.Error.Message, FrameworkEnumDTO.LogLevel.Error);
                }
                else if (e.Cancelled)
                {
                    // A cancelled run that did not fail logs only this fixed text.
                    LoggingDTO.Write("Process Cancelled", FrameworkEnumDTO.LogLevel.Information);
                }
                else
                {
                    // This finish line differs from the one in getresultGenerateInvoice_Completed,
                    // so the two handlers can be told apart in the log.
                    LoggingDTO.Write("List MMHead Post Finsihed>>", FrameworkEnumDTO.LogLevel.Information);                                        
                }
            }
            catch (Exception Ex)
            {
                // A failure while logging is itself logged at Information level before it is
                // rethrown out of the handler.
                LoggingDTO.Write(Ex.Message, FrameworkEnumDTO.LogLevel.Information);
                throw Ex;
            }
            finally
            {
                LoggingDTO = null;
            }
        }


        #region Mail and Process

        /// <summary>
        /// The mail body says the process completed when no error is passed. Otherwise it carries
        /// the error message, plus the full inner exception text when there is one.
        /// </summary>
        private void GenerateMail(LoginDTO LoginDTO, string Subject, int EventTypeId, Exception Error = null)
        {
            // A new CommonFunctionFrameDAL is made for each mail and released in finally; the DAL
            // itself sends the mail.
            ICommonFunctionFrameDAL FunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // The body starts empty and is always replaced by one of the two branches below
                // before it is passed on.
                string body = "";
                if (Error == null)
                {
                    // With no error, Subject "Invoice run" gives "Hi", a new line, then "Invoice
                    // run Completed Sucessfully".
                    body = "Hi" + Environment.NewLine + Subject + " Completed Sucessfully";
                }
                else
                {
                    // On error the body holds the greeting, the subject with " error occured", a
                    // blank line, and the error message followed by another blank line.
                    body = "Hi" + Environment.NewLine + Subject + " error occured" + System.Environment.NewLine + System.Environment.NewLine + "Error Message: " + Error.Message + System.Environment.NewLine + System.Environment.NewLine;
                    // The inner exception is added only when it exists, so a plain exception gives
                    // a body without the inner exception section.
                    if (Error.InnerException != null)
                    {
                        // ToString on the inner exception gives its type, message and stack trace,
                        // so this part of the body is far longer than the message line above.
                        body = body + "Inner Exception: " + Error.InnerException.ToString() + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine;
                    }
                }
                // The empty strings and null are passed as they stand to the DAL mail call.
                FunctionFrameDAL.GenerateMail(LoginDTO, Subject,EventTypeId,null,body,"","");
            }
            catch (Exception Ex)
            {
                // Any failure in building the body or in the DAL call is rethrown to the caller of
                // GenerateMail.
                throw Ex;
            }
            finally
            {
                // The DAL reference is dropped on every exit, including the rethrow path.
                FunctionFrameDAL = null;
            }
        }
        /// <summary>
        /// This checks each detail's item against MITEMSTOCK across all stores, not per store. The
        /// codes of all missing items are gathered into one ValidationFaliedException. The store
        /// name in the message is the store of the last missing item found. An empty detail array
        /// passes.
        /// </summary>
        private bool ValidationCheckForStoreItems(MMHeadDTO MMHeadDTO, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {
                // An empty detail array skips the loop and returns true without running any query.
                if (MMHeadDTO.MMDetailArray.Count != 0)
                {
                    // StoreCodeNames holds one name only and is replaced on each missing item,
                    // while itemCodeNames grows with every missing code.
                    string StoreCodeNames = "";
                    string itemCodeNames = "";
                    //Checking For StoreItems
                    for (int ij = 0; ij < MMHeadDTO.MMDetailArray.Count; ij++)
                    {
                        // The query returns the item code only when the item has no MITEMSTOCK row
                        // at all. A row in any store counts as present.
                        string query = "select IT.ITEMCODE AS Code from MITEM IT where ITEMID not in (select ITEMID from MITEMSTOCK where ITEMID IN (" + MMHeadDTO.MMDetailArray[ij].ItemId.ToString() + ")) and IT.ITEMID=" + MMHeadDTO.MMDetailArray[ij].ItemId.ToString() + "";
                        // One query is run per detail line, so a head with 20 details runs at
                        // least 20 selects here.
                        List<ItemPickListDTONew> ItemPickListDTOnewcodechk = GenericDal.ExceuteSelectQuery<ItemPickListDTONew>(query, LoginDTO, -1, -1, null);
                        // A non-empty result means the item has no stock row anywhere; an item
                        // that exists in MITEMSTOCK returns no row and is passed over.
                        if(ItemPickListDTOnewcodechk.Count!=0)
                        {
                            // The store lookup runs only for items found missing, using the store
                            // id of that detail line.
                            string query1 = "SELECT STORENAME as Name FROM MSTORE WHERE STOREID=" + MMHeadDTO.MMDetailArray[ij].StoreId.ToString();
                            List<ItemPickListDTONew> ItemPickListDTOnewstorechk = GenericDal.ExceuteSelectQuery<ItemPickListDTONew>(query1, LoginDTO, -1, -1, null);
                            if (ItemPickListDTOnewstorechk.Count != 0)
                            {
                                // If the store id has no MSTORE row, the name from an earlier
                                // missing item is kept, or the text stays empty.
                                StoreCodeNames = ItemPickListDTOnewstorechk[0].Name;
                            }
                            // The first code is stored without a comma and each later one is
                            // appended after one: missing items A then B give "A,B".
                            if (itemCodeNames == "")
                            {
                                itemCodeNames = ItemPickListDTOnewcodechk[0].Code;
                            }
                            else
                            {
                                // The same code can appear more than once when two detail lines
                                // carry the same missing item.
                                itemCodeNames = itemCodeNames + "," + ItemPickListDTOnewcodechk[0].Code;
                            }
                        }
                    }
                    if (itemCodeNames != "")
                    {
                        // The exception is thrown only after every detail is checked, so one
                        // message lists all missing codes.
                        throw new ValidationFaliedException("For the Store: " + StoreCodeNames + " this items :" + itemCodeNames + " is not available in ItemStock..");
                    }
                }
                // True is returned only when no code was gathered; this method never returns
                // false, since any failure comes back as an exception.
                return true;
            }
            catch (Exception Ex)
            {
                // The validation exception and any DAL failure are rethrown to the caller
                // unchanged in type.
                throw Ex;
            }
        }

        /// <summary>
        /// This checks each detail's item and store pair in MITEMSTOCK and throws on the first pair
        /// with no row. If the item or store itself is missing, the name lookup returns nothing and
        /// that detail passes without an error.
        /// </summary>
        private bool ValidationCheckForStoreItemsNew(MMHeadDTO MMHeadDTO, IGenericLazyLoadingFrameDAL GenericDal, LoginDTO LoginDTO)
        {
            try
            {
                // An empty detail array passes with no query run.
                if (MMHeadDTO.MMDetailArray.Count != 0)
                {
                    //Checking For StoreItems
                    for (int ij = 0; ij < MMHeadDTO.MMDetailArray.Count; ij++)
                    {
                        // The count is taken for the exact item and store of this detail line, so
                        // stock for the item in another store does not count.
                        string sql = "select count(stk.ITEMID) from MITEMSTOCK stk  where stk.ITEMID=" + MMHeadDTO.MMDetailArray[ij].ItemId.ToString() + " and stk.storeid=" + MMHeadDTO.MMDetailArray[ij].StoreId.ToString() + "";
                        // TotalCountSql returns the count as an int; any nonzero value means the
                        // pair has at least one stock row.
                        int count = GenericDal.TotalCountSql(sql, LoginDTO, true);
                        // Only a pair with no stock row goes on to the name lookup.
                        if (count == 0)
                        {
                            // The item and store are joined without a condition between them, so
                            // the result is one row when both ids exist.
                            string sql1 = "select ITEMCODE as Code,STORENAME as Name from MITEM ,MSTORE where MITEM.itemid=" + MMHeadDTO.MMDetailArray[ij].ItemId.ToString() + "  and MSTORE.storeid=" + MMHeadDTO.MMDetailArray[ij].StoreId.ToString() + "";
                            // The name lookup reads both the item code and the store name in one
                            // query for the message.
                            IList<ItemPickListDTONew> ItemPickListDTOnew = GenericDal.ExceuteSelectQuery<ItemPickListDTONew>(sql1, LoginDTO, -1, -1, null);
                            // An empty result means one of the ids has no row, and that detail is
                            // passed without raising an error.
                            if (ItemPickListDTOnew.Count != 0)
                            {
                                // The throw stops the loop, so only the first missing pair is
                                // reported and later lines are not checked.
                                throw new ValidationFaliedException("For the Store: " + ItemPickListDTOnew[0].Name + " this items :" + ItemPickListDTOnew[0].Code + " is not available in ItemStock..");
                            }
                        }
                    }
                }
                // Reaching this line means every detail line either has a stock row or has no
                // matching item and store rows.
                return true;
            }
            catch (Exception Ex)
            {
                // The validation exception is rethrown unchanged in type, so callers can catch
                // ValidationFaliedException by type.
                throw Ex;
            }
        }
        #endregion Mail and Process

        /***********************
           * 
           * Batch Creation Grid
           *  
           * */
        public MMHeadDTO AssignBatchGrid(MMHeadDTO MMHeadDTO, int BIZTransactionTypeId, LoginDTO LoginDTO)
        {
            // The DAL starts as null so the catch block can tell whether it was created before the
            // failure.
            IGenericLazyLoadingFrameDAL GenericFrameDAL = null;
            try
            {
                // One DAL instance serves every lookup in this method, and it has to be closed on
                // each exit path.
                GenericFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                // The transaction type is loaded by id; its batch flags and stock post settings
                // drive every later decision here.
                BIZTransactionType BIZTransactionType = GenericFrameDAL.Get<BIZTransactionType>(BIZTransactionTypeId, LoginDTO);
                // The class is loaded because its input, output and stock post types decide
                // LotDetailStockPostType further down.
                BIZTransactionClass BIZTransactionClass = GenericFrameDAL.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);
                // When the type says batch details are entered, the head is returned untouched,
                // after the connection is closed.
                if (BIZTransactionType.IsBatchDetails == 1)
                {
                    GenericFrameDAL.CloseConnection();
                    return MMHeadDTO;
                }
                else
                {
                    // Each detail line is handled on its own, and lines that already hold lot
                    // details are left as they are.
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        // A fresh list is made for each detail line, so lines never share lot
                        // detail lists.
                        List<LotDetailDTO> List = new List<LotDetailDTO>();
                        //only generate when lotdetailarray is empty
                        if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Count == 0)
                        {
                            // LotId stays 0 unless batch creation is possible and a lot with the
                            // chosen number is found.
                            int LotId = 0;
                            if (BIZTransactionType.IsBatchCreationPossible == 1)
                            {
                                // An empty batch number is looked up as the lot number "NONE".
                                string TempLotNumber = "NONE";
                                if (MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber != "")
                                {
                                    TempLotNumber = MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber;
                                }
                                // The lots are fetched by exact lot number through the DAL; the
                                // list may hold more than one lot with that number.
                                List<TalraVia.Poco.Lot> LotDTOsTemp = (List<TalraVia.Poco.Lot>)GenericFrameDAL.GetCondition<TalraVia.Poco.Lot>("LotNumber", TempLotNumber, OperationType.Equal, LoginDTO, 0, 0);

                                if (LotDTOsTemp.Count != 0)
                                {
                                    if (LotDTOsTemp.Count > 0)
                                    {
                                        // Only the first matching lot's Id is used for every line
                                        // built for this detail.
                                        LotId = LotDTOsTemp[0].Id;
                                    }
                                }
                            }

                            // The item's batch flags are read with one query per detail line. The
                            // item id is numeric, so it is placed straight into the SQL text.
                            string IsSQLQueryItem = "Select ISBATCHSTOCK as TempIsBatchStock,ISUNIQUEBATCH as TempIsUniqueBatch from mitem where itemid=" + MMHeadDTO.MMDetailArray[i].ItemId.ToString();
                            // This reads the batch flags for one item; the query runs for each
                            // detail line whose lot array is empty.
                            IList<ItemDTO> ItemDTO = GenericFrameDAL.ExceuteSelectQuery<ItemDTO>(IsSQLQueryItem, LoginDTO, -1, -1);
                            // An item id with no MITEM row gives an empty list, and that detail
                            // keeps its empty lot array.
                            if (ItemDTO.Count > 0)
                            {
                                // Only items with ISBATCHSTOCK equal to 0 get generated lot lines.
                                // Other items keep their empty array.
                                if (ItemDTO[0].TempIsBatchStock == 0)
                                {
                                    // Quantity stays 1 for unique-batch items, so the loop below
                                    // then builds exactly one line.
                                    double Quantity = 1;
                                    if (ItemDTO[0].TempIsUniqueBatch == 0)
                                    {
                                        // Math.Abs lets a negative quantity still drive the loop:
                                        // -4 builds four lines, like 4.
                                        Quantity = Math.Abs(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity);

                                        // The serial number is made with Convert.ToInt16(ik + 1),
                                        // which throws OverflowException above 32767. These limits
                                        // stop the quantity before any lot line is built.
                                        if (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity > 32767)
                                        {
                                            // The message is the same for the upper and lower
                                            // limit and names the quantity and the item.
                                            throw new MethodNotAllowedException("Supplied quantity is >> " + MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity.ToString() + " that is more to form lot for item Name>>" + MMHeadDTO.MMDetailArray[i].ItemName);
                                        }
                                        if (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity < -32768)
                                        {
                                            throw new MethodNotAllowedException("Supplied quantity is >> " + MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity.ToString() + " that is more to form lot for item Name>>" + MMHeadDTO.MMDetailArray[i].ItemName);
                                        }
                                    }

                                    // For items without unique batches, one lot line is built per
                                    // unit of good quantity: 3 gives three lines with serial
                                    // numbers 1, 2 and 3. A fractional quantity such as 2.5 also
                                    // runs three times, because the loop goes while ik is below
                                    // 2.5. A zero quantity builds no lines and leaves
                                    // MMLotDetailArray empty.
                                    for (double ik = 0; ik < Quantity; ik++)
                                    {
                                        // A new LotDetailDTO is made on each pass, so every serial
                                        // number gets its own object in the list.
                                        LotDetailDTO LotDetailDTO = new LotDetailDTO();

                                        // A new line starts with LotDetailId 0; the empty-batch
                                        // branch below changes it to -1.
                                        LotDetailDTO.LotDetailId = 0;

                                        LotDetailDTO.BizTransactionTypeId = BIZTransactionTypeId;
                                        // These two type ids are the same fixed values in
                                        // AssignBatchGrid and AssignBatchGridFast, so lines from
                                        // both paths carry identical ids.
                                        LotDetailDTO.ObjectHeaderTypeId = -1899997952;
                                        LotDetailDTO.ObjectTypeId = -1899997854;
                                        // Serial numbers start at 1: the pass with ik equal to 0
                                        // gets 1, the next gets 2.
                                        LotDetailDTO.LotDetailSlNo = Convert.ToInt16(ik + 1);

                                        // The line's lot number is the detail's batch number, or
                                        // "NONE" when the detail has none.
                                        if (MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber != "")
                                        {
                                            LotDetailDTO.LotLotNumber = MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber;
                                        }
                                        else
                                        {
                                            LotDetailDTO.LotLotNumber = "NONE";
                                            LotDetailDTO.LotDetailId = -1;
                                            LotDetailDTO.LotId = -1;
                                        }



                                        // This test matches the one that set Quantity, so per-unit
                                        // lines here always come from the loop over the whole
                                        // quantity.
                                        if (ItemDTO[0].TempIsUniqueBatch == 0)
                                        {
                                            // Each per-unit line carries plus or minus one, taking
                                            // the sign of the good quantity: -3 gives three lines
                                            // of -1. The division cannot hit zero here, because a
                                            // zero quantity never enters the loop.
                                            LotDetailDTO.LotDetailQuantity = 1 * (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / Math.Abs(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity));
                                            LotDetailDTO.LotDetailGoodQuantity = LotDetailDTO.LotDetailQuantity;
                                            LotDetailDTO.LotDetailRejectedQuantity = 0;
                                            LotDetailDTO.LotDetailReworkQuantity = 0;
                                            LotDetailDTO.LotDetailOtherQuantity = 0;
                                            LotDetailDTO.LotDetailPackQuantity = 0;
                                        }
                                        else
                                        {
                                            // A unique-batch item gets one line that holds the
                                            // whole detail quantities, with the free quantity
                                            // added to the good quantity.
                                            LotDetailDTO.LotDetailQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity);
                                            LotDetailDTO.LotDetailGoodQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity + MMHeadDTO.MMDetailArray[i].MMDetailFreeQuantity);
                                            LotDetailDTO.LotDetailRejectedQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity);
                                            LotDetailDTO.LotDetailReworkQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity);
                                            LotDetailDTO.LotDetailOtherQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity);
                                            LotDetailDTO.LotDetailPackQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity);
                                        }
                                        // The organisation unit, store, ledger number, reference
                                        // number and both dates are taken from the head, so all
                                        // lines of all details share them.
                                        LotDetailDTO.OUId = MMHeadDTO.OUId;
                                        // The lot lines use the head's store id, not the StoreId
                                        // of the detail line.
                                        LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                        // PartyBranchId is filled with the head's store id as
                                        // well.
                                        LotDetailDTO.PartyBranchId = MMHeadDTO.StoreId;
                                        LotDetailDTO.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                        LotDetailDTO.LotDetailReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                                        LotDetailDTO.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                                        LotDetailDTO.LotDetailReferenceDate = MMHeadDTO.MMHeadPartyReferenceDate;

                                        // Every generated line gets the regular stock location
                                        // type.
                                        LotDetailDTO.LotDetailLocationType = LocationTypeConstants.StockRegular; //by default it willl be  Regular;

                                        // The stock post type is set from the transaction type
                                        // only when that type says it is chosen directly from the
                                        // combo. In that case the movement-type setting decides
                                        // the source. With a combo movement type, the detail's
                                        // input or output flag chooses between the class's input
                                        // and output post types. Otherwise the class's own stock
                                        // post type is used. Any value that is not one of the two
                                        // check-box constants falls back to FromBizDetail.
                                        if (BIZTransactionType.StockPostType == (byte)StockPostTypeConstants.DirectSelectFromComboStockPostType)
                                        {
                                            if (BIZTransactionType.IsMovementType == (byte)MovementTypeConstants.DirectSelectFromComboMovementType)
                                            {
                                                if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (byte)BizTransactionDetailStockPostTypeConstants.Input)
                                                {
                                                    if (BIZTransactionClass.InputPostType == (byte)StockPostTypeConstants.DirectSelectCheckBoxTrueFromClassStockPostType)
                                                    {
                                                        LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.DirectSelectCheckBoxTrueFromClassStockPostType;
                                                    }
                                                    else if (BIZTransactionClass.InputPostType == (byte)StockPostTypeConstants.DirectSelectCheckBoxFalseFromClassStockPostType)
                                                    {
                                                        LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.DirectSelectCheckBoxFalseFromClassStockPostType;
                                                    }
                                                    else
                                                    {
                                                        LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.FromBizDetail;
                                                    }
                                                }
                                                else if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (byte)BizTransactionDetailStockPostTypeConstants.Output)
                                                {
                                                    if (BIZTransactionClass.OutputPosttype == (byte)StockPostTypeConstants.DirectSelectCheckBoxTrueFromClassStockPostType)
                                                    {
                                                        LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.DirectSelectCheckBoxTrueFromClassStockPostType;
                                                    }
                                                    else if (BIZTransactionClass.OutputPosttype == (byte)StockPostTypeConstants.DirectSelectCheckBoxFalseFromClassStockPostType)
                                                    {
                                                        LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.DirectSelectCheckBoxFalseFromClassStockPostType;
                                                    }
                                                    else
                                                    {
                                                        LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.FromBizDetail;
                                                    }
                                                }
                                                else
                                                {
                                                    LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.FromBizDetail;
                                                }
                                            }
                                            else
                                            {
                                                if (BIZTransactionClass.StockPostType == (byte)StockPostTypeConstants.DirectSelectCheckBoxTrueFromClassStockPostType)
                                                {
                                                    LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.DirectSelectCheckBoxTrueFromClassStockPostType;
                                                }
                                                else if (BIZTransactionClass.StockPostType == (byte)StockPostTypeConstants.DirectSelectCheckBoxFalseFromClassStockPostType)
                                                {
                                                    LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.DirectSelectCheckBoxFalseFromClassStockPostType;
                                                }
                                                else
                                                {
                                                    LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.FromBizDetail;
                                                }

                                            }

                                        }
                                        else
                                        {
                                            // When the transaction type's own stock post type is
                                            // not the combo value, the line always uses
                                            // FromBizDetail.
                                            LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.FromBizDetail;
                                        }
                                        //Material Ownership
                                        LotDetailDTO.LotDetailMaterialOwnerShipType = (byte)MaterialOwnerShipTypeConstants.Own;

                                        LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                        // PackId -1 is set on every generated line, so no line is
                                        // tied to a pack here.
                                        LotDetailDTO.PackId = -1;
                                        // The LotId found by the lot lookup, or its default 0, is
                                        // written last and is what the line carries.
                                        LotDetailDTO.LotId = LotId;
                                        List.Add(LotDetailDTO);
                                        // The same list instance is assigned on every pass, so the
                                        // detail ends up holding all the lines built for it. When
                                        // the loop runs zero times, the existing empty array is
                                        // left as it was.
                                        MMHeadDTO.MMDetailArray[i].MMLotDetailArray = List;
                                    }
                                }
                            }
                        }
                    }
                }

                // The connection is closed on both the success path and the error path. The
                // finally block only drops the reference.
                GenericFrameDAL.CloseConnection();
                return MMHeadDTO;
            }
            catch (Exception Ex)
            {
                // The DAL can be null here when its constructor or an earlier step failed, so it
                // is closed only if it was created.
                if (GenericFrameDAL != null)
                {
                    GenericFrameDAL.CloseConnection();
                }
                // Every failure, including the quantity limit and overflow exceptions, is rethrown
                // after the connection is closed.
                throw Ex;
            }
            finally
            {
                GenericFrameDAL = null;
            }
        }

        // BatchGrid

        //Fast Batch Grid
        public MMHeadDTO AssignBatchGridFast(MMHeadDTO MMHeadDTO,BIZTransactionTypeDTO BIZTransactionTypeDTO,List<ItemDTO> FullItemDTOs,List<LotDTO> LotDTOs, LoginDTO LoginDTO)
        {
            // As in AssignBatchGrid, starting from null lets the catch block close only a DAL that
            // was created.
            IGenericLazyLoadingFrameDAL GenericFrameDAL = null;
            try
            {
                // The early return happens before the DAL is created, so there is no connection to
                // close on this path.
                if (BIZTransactionTypeDTO.BIZTransactionTypeIsBatchDetails == 1)
                {
                    return MMHeadDTO;
                }
                else
                {
                    // The DAL is created only on this branch and is closed below on both the
                    // success and the error path.
                    GenericFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, true);
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        // Detail lines with an empty batch number are passed over here, so they
                        // keep their lot array unchanged; AssignBatchGrid still builds lines for
                        // them.
                        if (MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber != "")
                        {
                            List<LotDetailDTO> List = new List<LotDetailDTO>();
                            //only generate when lotdetailarray is empty
                            if (MMHeadDTO.MMDetailArray[i].MMLotDetailArray.Count == 0)
                            {
                                // LotId stays 0 when the transaction type does not allow batch
                                // creation.
                                int LotId = 0;
                                if (BIZTransactionTypeDTO.TempIsBatchCreationPossible == 1)
                                {
                                    string TempLotNumber = "NONE";
                                    if (MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber != "")
                                    {
                                        TempLotNumber = MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber;
                                    }
                                    // The lot is found in the preloaded LotDTOs by exact lot
                                    // number, and the first match wins. When nothing matches,
                                    // LotId becomes -1, where the slower path leaves it at 0.
                                    List<LotDTO> LotDTOsTemp = LotDTOs.FindAll(delegate (LotDTO DTO1) { return DTO1.LotLotNumber == TempLotNumber; });

                                    if (LotDTOsTemp.Count != 0)
                                    {
                                        // The preloaded LotDTO exposes the id as LotId, where the
                                        // lot entity in AssignBatchGrid uses Id.
                                        LotId = LotDTOsTemp[0].LotId;
                                    }
                                    else
                                    {
                                        // With no match, every line for this detail carries LotId
                                        // -1.
                                        LotId = -1;
                                    }
                                }

                                // The item's batch flags come from the preloaded FullItemDTOs
                                // instead of a query per line. A detail whose item is not in that
                                // list gets no lot lines.
                                List<ItemDTO> ItemDTO = FullItemDTOs.FindAll(delegate (ItemDTO DTO8) { return DTO8.ItemId == MMHeadDTO.MMDetailArray[i].ItemId; });
                                if (ItemDTO.Count > 0)
                                {
                                    // Only items whose preloaded flag is 0 get lines, the same
                                    // rule as in AssignBatchGrid.
                                    if (ItemDTO[0].TempIsBatchStock == 0)
                                    {
                                        // Quantity 1 is kept for unique-batch items, giving one
                                        // line.
                                        double Quantity = 1;
                                        if (ItemDTO[0].TempIsUniqueBatch == 0)
                                        {
                                            // Math.Abs lets a negative good quantity such as -3
                                            // still build three lines.
                                            Quantity = Math.Abs(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity);

                                            if (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity > 32767)
                                            {
                                                // The limits match AssignBatchGrid and are checked
                                                // before the first line is built, so an oversized
                                                // detail adds no lines.
                                                throw new MethodNotAllowedException("Supplied quantity is >> " + MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity.ToString() + " that is more to form lot for item Name>>" + MMHeadDTO.MMDetailArray[i].ItemName);
                                            }
                                            if (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity < -32768)
                                            {
                                                throw new MethodNotAllowedException("Supplied quantity is >> " + MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity.ToString() + " that is more to form lot for item Name>>" + MMHeadDTO.MMDetailArray[i].ItemName);
                                            }
                                        }

                                        for (double ik = 0; ik < Quantity; ik++)
                                        {
                                            // One new object per pass keeps each serial number on
                                            // its own line.
                                            LotDetailDTO LotDetailDTO = new LotDetailDTO();

                                            LotDetailDTO.LotDetailId = 0;

                                            // The transaction type id comes from the preloaded DTO
                                            // rather than from a method argument.
                                            LotDetailDTO.BizTransactionTypeId = BIZTransactionTypeDTO.BIZTransactionTypeId;
                                            LotDetailDTO.ObjectHeaderTypeId = -1899997952;
                                            LotDetailDTO.ObjectTypeId = -1899997854;
                                            // As in AssignBatchGrid, serial numbers run 1, 2, 3
                                            // for a good quantity of 3.
                                            LotDetailDTO.LotDetailSlNo = Convert.ToInt16(ik + 1);

                                            if (MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber != "")
                                            {
                                                LotDetailDTO.LotLotNumber = MMHeadDTO.MMDetailArray[i].MMDetailBatchNumber;
                                                // A batch number written as "none", in any case, is
                                                // stored as an empty lot number rather than being
                                                // kept as text.
                                                if (LotDetailDTO.LotLotNumber.ToLower() == "none")
                                                {
                                                    LotDetailDTO.LotLotNumber = "";
                                                }
                                            }
                                            else
                                            {
                                                LotDetailDTO.LotLotNumber = "NONE";
                                                LotDetailDTO.LotDetailId = -1;
                                                LotDetailDTO.LotId = -1;
                                            }

                                            if (ItemDTO[0].TempIsUniqueBatch == 0)
                                            {
                                                // The sign of the good quantity is kept on each unit
                                                // line: 3 gives three lines of 1, and -2 gives two
                                                // lines of -1.
                                                LotDetailDTO.LotDetailQuantity = 1 * (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity / Math.Abs(MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity));
                                                LotDetailDTO.LotDetailGoodQuantity = LotDetailDTO.LotDetailQuantity;
                                                LotDetailDTO.LotDetailRejectedQuantity = 0;
                                                LotDetailDTO.LotDetailReworkQuantity = 0;
                                                LotDetailDTO.LotDetailOtherQuantity = 0;
                                                LotDetailDTO.LotDetailPackQuantity = 0;
                                            }
                                            else
                                            {
                                                // A unique-batch item gets one line that holds the
                                                // whole detail quantities. Here the good quantity is
                                                // taken without adding the free quantity, unlike
                                                // AssignBatchGrid.
                                                LotDetailDTO.LotDetailQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity);
                                                LotDetailDTO.LotDetailGoodQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity);
                                                LotDetailDTO.LotDetailRejectedQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity);
                                                LotDetailDTO.LotDetailReworkQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity);
                                                LotDetailDTO.LotDetailOtherQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity);
                                                // The pack quantity is the good quantity alone, the
                                                // same as in AssignBatchGrid.
                                                LotDetailDTO.LotDetailPackQuantity = (MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity);
                                            }
                                            // Header fields are copied from the head exactly as in
                                            // AssignBatchGrid.
                                            LotDetailDTO.OUId = MMHeadDTO.OUId;
                                            LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                            LotDetailDTO.PartyBranchId = MMHeadDTO.StoreId;
                                            LotDetailDTO.LotDetailStockLedgerNumber = MMHeadDTO.MMHeadNumber;
                                            LotDetailDTO.LotDetailReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                                            LotDetailDTO.LotDetailStockLedgerDate = MMHeadDTO.MMHeadDate;
                                            LotDetailDTO.LotDetailReferenceDate = MMHeadDTO.MMHeadPartyReferenceDate;

                                            // Every generated line gets the regular stock location
                                            // type.
                                            LotDetailDTO.LotDetailLocationType = LocationTypeConstants.StockRegular; //by default it willl be  Regular;

                                            // The stock post type is resolved as in
                                            // AssignBatchGrid, using the class post types copied
                                            // onto the transaction type DTO. This saves loading
                                            // the class again.
                                            if (BIZTransactionTypeDTO.TempStockPostType == (byte)StockPostTypeConstants.DirectSelectFromComboStockPostType)
                                            {
                                                if (BIZTransactionTypeDTO.TempIsMovementType == (byte)MovementTypeConstants.DirectSelectFromComboMovementType)
                                                {
                                                    if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (byte)BizTransactionDetailStockPostTypeConstants.Input)
                                                    {
                                                        if (BIZTransactionTypeDTO.TempClassInputPostType == (byte)StockPostTypeConstants.DirectSelectCheckBoxTrueFromClassStockPostType)
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.DirectSelectCheckBoxTrueFromClassStockPostType;
                                                        }
                                                        else if (BIZTransactionTypeDTO.TempClassInputPostType == (byte)StockPostTypeConstants.DirectSelectCheckBoxFalseFromClassStockPostType)
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.DirectSelectCheckBoxFalseFromClassStockPostType;
                                                        }
                                                        else
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.FromBizDetail;
                                                        }
                                                    }
                                                    else if (MMHeadDTO.MMDetailArray[i].MMDetailStockPostType == (byte)BizTransactionDetailStockPostTypeConstants.Output)
                                                    {
                                                        if (BIZTransactionTypeDTO.TempClassOutputPostType == (byte)StockPostTypeConstants.DirectSelectCheckBoxTrueFromClassStockPostType)
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.DirectSelectCheckBoxTrueFromClassStockPostType;
                                                        }
                                                        else if (BIZTransactionTypeDTO.TempClassOutputPostType == (byte)StockPostTypeConstants.DirectSelectCheckBoxFalseFromClassStockPostType)
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.DirectSelectCheckBoxFalseFromClassStockPostType;
                                                        }
                                                        else
                                                        {
                                                            LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.FromBizDetail;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.FromBizDetail;
                                                    }
                                                }
                                                else
                                                {
                                                    if (BIZTransactionTypeDTO.TempClassStockPostType == (byte)StockPostTypeConstants.DirectSelectCheckBoxTrueFromClassStockPostType)
                                                    {
                                                        LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.DirectSelectCheckBoxTrueFromClassStockPostType;
                                                    }
                                                    else if (BIZTransactionTypeDTO.TempClassStockPostType == (byte)StockPostTypeConstants.DirectSelectCheckBoxFalseFromClassStockPostType)
                                                    {
                                                        LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.DirectSelectCheckBoxFalseFromClassStockPostType;
                                                    }
                                                    else
                                                    {
                                                        LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.FromBizDetail;
                                                    }

                                                }

                                            }
                                            else
                                            {
                                                // Any transaction type whose stock post setting is
                                                // not the combo value gets FromBizDetail on every
                                                // line.
                                                LotDetailDTO.LotDetailStockPostType = (byte)StockPostTypeConstants.FromBizDetail;
                                            }
                                            //Material Ownership
                                            LotDetailDTO.LotDetailMaterialOwnerShipType = (byte)MaterialOwnerShipTypeConstants.Own;

                                            LotDetailDTO.StoreId = MMHeadDTO.StoreId;
                                            // PackId -1 is set on every generated line.
                                            LotDetailDTO.PackId = -1;
                                            // The LotId from the preloaded lot match, 0 or -1 is
                                            // written last and is what the line carries.
                                            LotDetailDTO.LotId = LotId;

                                            List.Add(LotDetailDTO);
                                            // The same list instance is assigned on every pass, so
                                            // the detail ends up holding all the lines built for
                                            // it. When the loop runs zero times, the existing
                                            // empty array is left as it was.
                                            MMHeadDTO.MMDetailArray[i].MMLotDetailArray = List;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The connection is closed on success; this line is reached only through the
                // branch that created the DAL.
                GenericFrameDAL.CloseConnection();
                return MMHeadDTO;
            }
            catch (Exception Ex)
            {
                // A null DAL here means the failure came before it was created, such as on the
                // early-return branch check, so there is nothing to close.
                if (GenericFrameDAL != null)
                {
                    GenericFrameDAL.CloseConnection();
                }
                throw Ex;
            }
            finally
            {
                // The local DAL reference is cleared on every exit path.
                GenericFrameDAL = null;
            }
        }
        //Fast Batch Grid
    }
}

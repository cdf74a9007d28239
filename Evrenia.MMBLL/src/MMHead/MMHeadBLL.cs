/*
 * Holds the business logic for a material-movement head document. Save passes the whole document
 * to a tuned implementation. ItemPartyPosting turns each non-stock-posting detail line into
 * item-party price records, keyed by party, item, SKU, item-party type and effective date. The
 * SpecialCaseCheck methods adjust posted cost and stock ledger rows for particular transaction
 * class ids. NCRSAVE starts NCR saving on a background AsyncFunc, whose completion handler only
 * writes the outcome to the log.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using TalraVia.Poco;
using TalraVia.DTO.MMHead;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.Criteria;
using Evrenia.AccountsDAL.DTO.Account;
using TalraVia.DTO.Stock;
using TalraVia;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.DTO.ItemParty;
using TalraVia.CustomCode.ItemParty;
using Evrenia.MMBLL.ItemParty;
using Evrenia.MMBLL.NCR;
using Evrenia.AccountsDAL.DTO.Account;
using TalraVia.DTO.NCR;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using AsyncFunc;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using LogLevel = Evrenia.FrameworkDAL.DTO.Enum.FrameworkEnumDTO.LogLevel;

namespace Evrenia.MMBLL.MMHead
{
    /// <summary>
    /// Summary Desription of MMHead
    /// This the internal helper class file.
    /// This class will provide all base funciotns related to Save Update Custom Functions.
    /// This is the business logic main file for Head ,Which will dictate the major process.
    /// The  implementation of the save update will happen here based on the transaction type
    /// requested.
    /// </summary>
    public partial class MMHeadBLL : IMMHeadBLL
    {
        /// <summary>
        /// Passes every argument unchanged to MMHeadTunedBLL.Save, a new instance per call, and
        /// returns its string. Failures from that call are rethrown to the caller.
        /// </summary>
        public string Save(MMHeadDTO MMHeadDTO,LoginDTO LoginDTO,IGenericLazyLoadingFrameDAL GenericDal=null,bool MultiVnoRequired=false,int NumberOfVno=-1,int HeadCount=0)
        {
            IMMHeadTunedBLL MMHeadTuned = null;
            try
            {
                MMHeadTuned = new MMHeadTunedBLL();
                return MMHeadTuned.Save(MMHeadDTO, LoginDTO, GenericDal, MultiVnoRequired, NumberOfVno, HeadCount);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                MMHeadTuned = null;
            }
        }

        /// <summary>
        /// Runs a price check, update or insert per detail line. Lookups, id numbering and the
        /// per-line commit go through a fresh lazy-loading DAL. Counts, updates and saves go
        /// through the caller's GenericParty. A saveupdate of 1 adds a check that blocks changes
        /// once later documents use the same party, item and SKU.
        /// </summary>
        public  void ItemPartyPosting(MMHeadDTO MMHeadDTO,int saveupdate, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericParty)
        {
            ICommonFunctionFrameDAL GenericConversion = null;
            try
            {

                GenericConversion = new CommonFunctionFrameDAL();
              
                IItemPartyDAL ItemParty = new ItemPartyDAL();
                String UpdateItemPartyDetail = "";

                // When UpdateItemParty is 4, no line is processed and the method returns without
                // touching item-party data. Any other value is also used below as the
                // ItemPartyType filter for existing records.
                if (MMHeadDTO.UpdateItemParty != 4)
                {
                    ItemPartyDTO ItemPartyDTO = new ItemPartyDTO();
                    List<ItemPartyDetailDTO> ItemPartyDetailDTO = new List<ItemPartyDetailDTO>();
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {


                        // Only lines with ItemIsStockPosting equal to 0 produce item-party
                        // records. Other lines are skipped without any check.
                        if (MMHeadDTO.MMDetailArray[i].ItemIsStockPosting == 0)
                        {

                            string Veriavle = "";
                            int count = -1;


                            // A separate DAL is built for every qualifying line, so its reads and
                            // number reservation are committed per line, apart from the work done
                            // through GenericParty.
                            IGenericLazyLoadingFrameDAL GenericFrameDal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                            if (saveupdate == 1)
                            {

                                // Finds non-charges documents (ISCHARGES=0) for the same party,
                                // item and SKU dated on or after this head's date, excluding the
                                // head itself. If another head for that item is dated two days
                                // later, the count is non-zero and the update is refused.
                                Veriavle = "SELECT MMH.DOCUMENTID FROM TMMHEAD MMH,TMMDETAIL MMD,MBIZTRANSACTIONTYPE bizt,MBIZTRANSACTIONCLASS bizc WHERE MMH.biztransactiontypeid=bizt.biztransactiontypeid and MMD.DOCUMENTID=MMH.DOCUMENTID and bizt.biztransactionclassid=bizc.biztransactionclassid and bizc.ISCHARGES=0 AND MMH.PARTYID=" + MMHeadDTO.PartyId + " AND MMD.ITEMID=" + MMHeadDTO.MMDetailArray[i].ItemId + " AND MMD.SKUID=" + MMHeadDTO.MMDetailArray[i].SKUId + " AND MMH.DOCUMENTDATE>='" + MMHeadDTO.MMHeadDate.ToString("yyyy-MM-dd") + "' AND MMH.DOCUMENTID<>" + MMHeadDTO.MMHeadId;

                                count = GenericFrameDal.TotalCountSql(Veriavle, LoginDTO, true);

                                if (count != 0)
                                {
                                    throw new ValidationFaliedException("Document is used for current quotation.You cant update.Create new quotation..");
                                }
                            }
                            // Starts at 0 and becomes 1 only for the two class ids in the second
                            // test. The first test reassigns 0, so any class id not listed also
                            // gives type 0.
                            int itemPartyType = 0;
                            if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999925 || MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999946)
                            {
                                itemPartyType = 0;
                            }
                            if (MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1399999933 || MMHeadDTO.BizTransactionTypeBIZTransactionTypeClassId == -1799999906)
                            {
                                itemPartyType = 1;
                            }

                            // Rejects a line when a detail for the same party, item, SKU and
                            // computed type already has EFFECTIVEFROM equal to the party reference
                            // date, formatted as dd-MMM-yyyy. The count runs on GenericParty, not
                            // the per-line DAL.
                            Veriavle = "SELECT COUNT(IP.ITEMPARTYID) FROM MITEMPARTY IP,MITEMPARTYDETAIL IPD WHERE 1=1 AND IP.ITEMPARTYID=IPD.ITEMPARTYID AND IP.PARTYID=" + MMHeadDTO.PartyId + " AND IP.ITEMID=" + MMHeadDTO.MMDetailArray[i].ItemId + " AND IP.SKUID=" + MMHeadDTO.MMDetailArray[i].SKUId + " AND IP.ITEMPARTYTYPE=" + itemPartyType + " AND IPD.EFFECTIVEFROM='" + MMHeadDTO.MMHeadPartyReferenceDate.ToString("dd-MMM-yyyy") + "'";

                            count = 0;
                            count = GenericParty.TotalCountSql(Veriavle, LoginDTO, true);
                            if (count > 0)
                            {
                                throw new MethodNotAllowedException("Already a Quotation is available for selected Party,Item And Date.Please check the Date.");
                            }



                            // Loads every item-party row for the item. The narrowing to SKU, party
                            // and type is done in memory below.
                            List<TalraVia.Poco.ItemParty> ItemParty1 = (List<TalraVia.Poco.ItemParty>)GenericFrameDal.GetCondition<TalraVia.Poco.ItemParty>("Item.Id", MMHeadDTO.MMDetailArray[i].ItemId, CommonCriteria.OperationType.EqualTo, LoginDTO);
                            // The reserved StartNumber becomes the new detail id, and charge j
                            // gets StartNumber + j + 1. With StartNumber 1000 and two charges, the
                            // detail is 1000 and the charges are 1001 and 1002.
                            AutoNumberDTO AutoNumber = GenericFrameDal.GetNumber(500, "ITEMPARTY", LoginDTO);

                            List<ItemPartyDTO> ItemPartyDTO1 = GenericConversion.GenericConversionPocoListToDToList<ItemPartyDTO>(ItemParty1);
                            GenericFrameDal.Commit();

                            // This filter compares ItemPartyType with MMHeadDTO.UpdateItemParty,
                            // not with the itemPartyType computed above for the duplicate check.
                            ItemPartyDTO1 = ItemPartyDTO1.FindAll(pocoItemparty => pocoItemparty.SkuId == MMHeadDTO.MMDetailArray[i].SKUId && pocoItemparty.PartyId == MMHeadDTO.PartyId && pocoItemparty.ItemPartyType == MMHeadDTO.UpdateItemParty);

                            // When the line has processes and the first one's ProcessId is not -1,
                            // only records for that process remain. Later processes on the line
                            // are not considered.
                            if (MMHeadDTO.MMDetailArray[i].MMDetailProcessArray.Count != 0)
                            {
                                if (MMHeadDTO.MMDetailArray[i].MMDetailProcessArray[0].ProcessId != -1)
                                    ItemPartyDTO1 = ItemPartyDTO1.FindAll(pocoItemparty => pocoItemparty.ProcessId == MMHeadDTO.MMDetailArray[i].MMDetailProcessArray[0].ProcessId);

                            }


                            // Exactly one match means the existing record is extended or repriced.
                            // Zero matches create new records, and more than one throws.
                            if (ItemPartyDTO1.Count == 1)
                            {
                                ItemPartyDTO = GenericConversion.GenericConversionPocoToDToFast<ItemPartyDTO>(ItemPartyDTO1[0]);
                                // Ordering by EFFECTIVETO descending puts the detail with the
                                // latest end date at index 0. That detail is either closed off or
                                // overwritten below.
                                IList<ItemPartyDetailDTO> ItemPartyDetailList = GenericParty.ExceuteSelectQuery<ItemPartyDetailDTO>("select ITEMPARTYDETAILID  as ItemPartyDetailId,EFFECTIVEFROM as ItemPartyDetailEffectiveFrom from mitempartydetail where ITEMPARTYID=" + ItemPartyDTO.ItemPartyId + " order by EFFECTIVETO desc", LoginDTO, 1, 1);
                                if (ItemPartyDetailList.Count != 0)
                                {
                                    // The closing date is the head date minus one day, shifted by
                                    // the database offset and formatted yyyy/M/d. A head dated the
                                    // 10th ends the previous period on the 9th, before the offset
                                    // is applied.
                                    String datetime = String.Format("{0:yyyy/M/d}", GenericConversion.AddDataBaseOffSetActualDate(MMHeadDTO.MMHeadDate.AddDays(-1), LoginDTO));
                                    UpdateItemPartyDetail = "UPDATE MITEMPARTYDETAIL SET EFFECTIVETO='" + datetime + "' where itempartydetailId=" + ItemPartyDetailList[0].ItemPartyDetailId;
                                    // A different effective-from date closes the latest detail and
                                    // appends a new one. The same date instead overwrites the
                                    // latest detail's rate and costs in place.
                                    if (ItemPartyDetailList[0].ItemPartyDetailEffectiveFrom != MMHeadDTO.MMHeadPartyReferenceDate)
                                    {
                                        GenericParty.ExceuteQuery(UpdateItemPartyDetail, LoginDTO);
                                        // Only the first detail of the first DTO built here is
                                        // used. It is renumbered from the reserved block and
                                        // linked to the existing ItemPartyId before saving.
                                        IList<ItemPartyDTO> ItemPartyDTO2 = this.FormingItemPartyDtos(MMHeadDTO, MMHeadDTO.MMDetailArray[i], LoginDTO,-1);
                                        ItemPartyDetailDTO itemPartyDetail = ItemPartyDTO2[0].ItemPartyDetailArray[0];
                                        itemPartyDetail.ItemPartyDetailId = AutoNumber.StartNumber;
                                        itemPartyDetail.ItemPartyId = ItemPartyDTO.ItemPartyId;
                                        for (int j = 0; j < itemPartyDetail.ItemPartyChargesArray.Count; j++)
                                        {
                                            itemPartyDetail.ItemPartyChargesArray[j].ItemPartyChargesId = AutoNumber.StartNumber + j + 1;
                                            itemPartyDetail.ItemPartyChargesArray[j].ItemPartyDetailId = AutoNumber.StartNumber;
                                        }
                                        // The existing record, converted from its poco, gains the
                                        // new detail. It is then saved as a whole through
                                        // SaveItemPartyFromMMHead on GenericParty.
                                        ItemPartyDTO.ItemPartyDetailArray.Add(itemPartyDetail);
                                        IItemPartyBLL itemPartyBll = new ItemPartyBLL();
                                        itemPartyBll.SaveItemPartyFromMMHead(ItemPartyDTO, LoginDTO, GenericParty);
                                    }
                                    else
                                    {


                                        double itemCost = MMHeadDTO.MMDetailArray[i].MMDetailRateFC;
                                        // Invariant culture keeps the decimal separator a dot in
                                        // the SQL text whatever the server locale. RATE, COST and
                                        // NETCOST all get the line's MMDetailRateFC.
                                        String itemCostText = itemCost.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                        String updateitempartydetail ="UPDATE MITEMPARTYDETAIL SET RATE="+itemCostText+",COST="+itemCostText+",NETCOST="+itemCostText+" WHERE ITEMPARTYDETAILID=" + ItemPartyDetailList[0].ItemPartyDetailId;
                                        GenericParty.ExceuteQuery(updateitempartydetail, LoginDTO);

                                    }

                                }
                            }

                            // With no matching record, the DTOs built from this line are saved one
                            // by one. They are built with the caller's saveupdate, unlike the -1
                            // passed when extending.
                            if (ItemPartyDTO1.Count == 0)
                            {
                                IList<ItemPartyDTO> ItemPartyDTO2 = this.FormingItemPartyDtos(MMHeadDTO, MMHeadDTO.MMDetailArray[i], LoginDTO, saveupdate);

                                for (int k = 0; k < ItemPartyDTO2.Count; k++)
                                {
                                    IItemPartyBLL itemPartyBll = new ItemPartyBLL();
                                    itemPartyBll.SaveItemPartyFromMMHead(ItemPartyDTO2[k], LoginDTO, GenericParty);
                                }
                            }

                            // More than one matching record stops processing with a
                            // MethodNotAllowedException whose message is empty.
                            if (ItemPartyDTO1.Count > 1)
                                throw new MethodNotAllowedException("");


                        }
                        
                    }
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericConversion = null;
            }
        }


        //Poco Layer
        internal TalraVia.Poco.MMHead SpecialCaseCheck(TalraVia.Poco.MMHead MMHead, Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass)
        {
            // For class id -1799999914, sets ItemPostedCost to 0 on every detail. It changes the
            // given poco in place and returns the same instance, and other class ids leave it
            // unchanged.
            try
            {

                if (BIZTransactionClass.Id == -1799999914)
                {
                    for (int i = 0; i < MMHead.MMDetailArray.Count; i++)
                    {
                        MMHead.MMDetailArray[i].ItemPostedCost = 0;
                    }
                }

                return MMHead;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// The DTO counterpart of the poco overload, with the same class id rule applied to
        /// MMDetailItemPostedCost. It mutates and returns the same object.
        /// </summary>
        public MMHeadDTO SpecialCaseCheck(MMHeadDTO MMHeadDTO, Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass)
        {


            try
            {
                if (BIZTransactionClass.Id == -1799999914)
                {
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        MMHeadDTO.MMDetailArray[i].MMDetailItemPostedCost = 0;
                    }
                }
                return MMHeadDTO;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Rows are changed only when the class StockPostType is 0 or 1. For the two listed class
        /// ids each row is normalised and its StockLedgerStockPostType set. Any other class with a
        /// negative good quantity throws. Other post types return the list untouched.
        /// </summary>
        public List<StockLedgerDTO> SpecialCaseCheckForStockLedger(List<StockLedgerDTO> StockLedgerDTO, Evrenia.FrameworkDAL.Poco.BIZTransactionClass.BIZTransactionClass BIZTransactionClass)
        {
            try
            {
                for (int i = 0; i < StockLedgerDTO.Count; i++)
                {
                    //Second if block for delink delivery note
                    if (BIZTransactionClass.StockPostType == 0 || BIZTransactionClass.StockPostType == 1)
                    {
                        //Invoice id and delivery note id
                        if (BIZTransactionClass.Id == -1799999914 || BIZTransactionClass.Id == -1799999909)
                        {
                            // A negative good quantity flips the sign of all eight quantity fields
                            // and marks the row post type 1. A good quantity of -5 with rejected 0
                            // becomes 5 and 0. A zero or positive quantity keeps its values and
                            // gets post type 0.
                            if (BIZTransactionClass.Id == -1799999914)
                            {
                                if (StockLedgerDTO[i].StockLedgerGoodQuantity < 0)
                                {

                                    StockLedgerDTO[i].StockLedgerGoodQuantity = -1 * StockLedgerDTO[i].StockLedgerGoodQuantity;
                                    StockLedgerDTO[i].StockLedgerRejectedQuantity = -1 * StockLedgerDTO[i].StockLedgerRejectedQuantity;
                                    StockLedgerDTO[i].StockLedgerReworkQuantity = -1 * StockLedgerDTO[i].StockLedgerReworkQuantity;
                                    StockLedgerDTO[i].StockLedgerOtherQuantity = -1 * StockLedgerDTO[i].StockLedgerOtherQuantity;
                                    StockLedgerDTO[i].StockLedgerTransactionActualQuantity = -1 * StockLedgerDTO[i].StockLedgerTransactionActualQuantity;
                                    StockLedgerDTO[i].StockLedgerActualQuantity = -1 * StockLedgerDTO[i].StockLedgerActualQuantity;
                                    StockLedgerDTO[i].StockLedgerQuantity = -1 * StockLedgerDTO[i].StockLedgerQuantity;
                                    StockLedgerDTO[i].StockLedgerTransactionQuantity = -1 * StockLedgerDTO[i].StockLedgerTransactionQuantity;
                                    StockLedgerDTO[i].StockLedgerStockPostType = 1;
                                }
                                else
                                {
                                    StockLedgerDTO[i].StockLedgerStockPostType = 0;
                                }

                            }
                            else
                            {
                                // For class -1799999909 all eight quantities become zero whatever
                                // their sign, so the row carries only a value movement.
                                StockLedgerDTO[i].StockLedgerGoodQuantity = 0 * StockLedgerDTO[i].StockLedgerGoodQuantity;
                                StockLedgerDTO[i].StockLedgerRejectedQuantity = 0 * StockLedgerDTO[i].StockLedgerRejectedQuantity;
                                StockLedgerDTO[i].StockLedgerReworkQuantity = 0 * StockLedgerDTO[i].StockLedgerReworkQuantity;
                                StockLedgerDTO[i].StockLedgerOtherQuantity = 0 * StockLedgerDTO[i].StockLedgerOtherQuantity;
                                StockLedgerDTO[i].StockLedgerTransactionActualQuantity = 0 * StockLedgerDTO[i].StockLedgerTransactionActualQuantity;
                                StockLedgerDTO[i].StockLedgerActualQuantity = 0 * StockLedgerDTO[i].StockLedgerActualQuantity;
                                StockLedgerDTO[i].StockLedgerQuantity = 0 * StockLedgerDTO[i].StockLedgerQuantity;
                                StockLedgerDTO[i].StockLedgerTransactionQuantity = 0 * StockLedgerDTO[i].StockLedgerTransactionQuantity;
                                // A negative rate is made positive, and posted cost and posted
                                // value are negated with it. A rate of -12 becomes 12 with post
                                // type 1, while a zero or positive rate gets post type 0.
                                if (StockLedgerDTO[i].StockLedgerRate < 0)
                                {
                                    StockLedgerDTO[i].StockLedgerStockPostType = 1;
                                    StockLedgerDTO[i].StockLedgerPostedCost = -1 * StockLedgerDTO[i].StockLedgerPostedCost;
                                    StockLedgerDTO[i].StockLedgerPostedValue = -1 * StockLedgerDTO[i].StockLedgerPostedValue;
                                    StockLedgerDTO[i].StockLedgerRate = -1 * StockLedgerDTO[i].StockLedgerRate;
                                }
                                else
                                {
                                    StockLedgerDTO[i].StockLedgerStockPostType = 0;
                                }
                            }

                        }
                        else
                        {
                            // Only the good quantity is checked here. Negative rejected, rework or
                            // other quantities pass through.
                            if (StockLedgerDTO[i].StockLedgerGoodQuantity < 0)
                            {
                                throw new MethodNotAllowedException(ExceptionMessages.UNIB0080);
                            }
                        }
                    }
                }

                return StockLedgerDTO;

            }
            catch (Exception Ex)
            {
                throw Ex;
            }



        }




        /// <summary>
        /// Packs the NCR list and login into one NCRAsynchDTO and starts NcrAsynchProcess on an
        /// AsyncFunc. The true it returns only means the call was started, not that any NCR was
        /// saved.
        /// </summary>
        private bool NCRSAVE(List<NCRDTO> NCRDTOs ,LoginDTO LoginDTO)
        {
            LoggingDTO Log = new LoggingDTO();
            try
            {
                
                NCRAsynchDTO NCRAsynchDTO = new NCRAsynchDTO();
                NCRAsynchDTO.NCRDTO = NCRDTOs;
                NCRAsynchDTO.LoginDTO = LoginDTO;
                AsyncFunc<NCRAsynchDTO, bool> func = new AsyncFunc<NCRAsynchDTO, bool>(NcrAsynchProcess);
                // The completion handler is attached before InvokeAsync, so the result is logged
                // by getresultNcrSave_Completed rather than returned here.
                func.Completed += new AsyncFuncCompletedEventHandler<bool>(getresultNcrSave_Completed);
                Log.Write("Calling NCR Posting Event Asynchronously", LogLevel.OperationalMessage);
                func.InvokeAsync(NCRAsynchDTO);

                return true;


            }
            catch (Exception Ex)
            {

                throw Ex;

            }
            finally
            {
                Log = null;
                
             

            }
        }
        /// <summary>
        /// Saves the NCRs in list order with the same login, each through one shared NCRBLL. The
        /// first failure stops the loop, leaving later entries unsaved, and the exception is
        /// rethrown. It returns true only after all entries are saved.
        /// </summary>
        private bool NcrAsynchProcess(NCRAsynchDTO NCRAsynchDTO)
        {
            
            INCRBLL NCRBLL = new NCRBLL();
            try
            {

                for (int i = 0; i < NCRAsynchDTO.NCRDTO.Count; i++)
                {
                    NCRBLL.Save(NCRAsynchDTO.NCRDTO[i], NCRAsynchDTO.LoginDTO);
                }

                return true;
            }
            catch (Exception Ex)
            {
              
                throw Ex;
            }
            finally
            {
                NCRBLL = null;
            }


        }
        /// <summary>
        /// Writes the outcome of the background NCR save to the log. An error is logged at
        /// Emergency level with its message, and a cancellation is logged as operational. Only a
        /// run with neither logs the finished message.
        /// </summary>
        private void getresultNcrSave_Completed(object sender, AsyncFuncCompletedEventArgs<bool> e)
        {
            LoggingDTO Log = new LoggingDTO();
            try
            {
                if (e.Error != null)
                {

                    Log.Write(e.Error.Message, LogLevel.Emergency);
                    return;
                }
                if (e.Cancelled)
                {
                    Log.Write("Process Cancelled", LogLevel.OperationalMessage);
                    return;
                }
                else
                {
                    Log.Write("NCR Post Finsihed>>", LogLevel.OperationalMessage);
                }


            }
            catch (Exception Ex)
            {
                // A failure while logging is written again at operational level and then rethrown
                // from the completion handler.
                Log.Write(Ex.Message, LogLevel.OperationalMessage);
                throw Ex;
            }
            finally
            {
                Log = null;
            }
        }

    }
}

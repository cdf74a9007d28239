/*
 * Serves bill-of-materials lookups and starts BOM explosion. The paged lookups check that a
 * criteria object is present and call the BOM data layer. They return either a JSON list or, when
 * Count is true, the record total read from the first returned row as a string. The two expansion
 * entry points refuse to start while the locked-table list for MBOMDETAIL has any entry. Otherwise
 * they pack BOM id, quantity and login into one DTO and hand it to a background delegate,
 * returning before the work ends. AsynchBomIdPost, the background work for GetBOMExplosionDetails,
 * replaces the BOM's expanded detail rows, then records an event and sends a mail on success, or
 * mails on failure.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Enum;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Logging;
using Evrenia.FrameworkDAL.DTO.TableLock;
using Evrenia.FrameworkDAL.Poco.Event;
using Evrenia.FrameworkBLL.TableLock;

using TalraVia.CustomCode.BOM;
using TalraVia.DTO.BOM;
using TalraVia.Poco;
using Evrenia.LogisticsDAL.Poco;
using AsyncFunc;





#endregion



namespace Evrenia.MMBLL.BOM
{
    public partial class BOMBLL : IBOMBLL
    {
        #region BOM Summary Start
        /// <summary>
        /// Returns one page of the explosion summary as JSON, or, with Count true, only the total
        /// row count for the same criteria. FirstNumber and MaxResult are passed straight to the
        /// data layer for paging.
        /// </summary>
        public String GetBOMExplosionSummary(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IBOMDAL BomDAL = new BOMDAL();
            try
            {
                string Result = "";
                // A null criteria is rejected before any data access, so the data layer never
                // receives it.
                if (CriteriaDTO == null)
                    throw new NotFoundException("Criteria has to supply for getting this report");

                if (!Count)
                {
                    // The list call passes a literal false so the data layer returns rows rather
                    // than a count row.
                    List<BOMItemDetailDTO> BomItemDetail = BomDAL.GetBOMExplosionSummary(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonDAL.SerializeJson(BomItemDetail);
                }
                else
                {
                    List<BOMItemDetailDTO> BomItemDetail = BomDAL.GetBOMExplosionSummary(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // In count mode the total is carried on the first row's NumberOfReocrds field.
                    // If the data layer returns an empty list, indexing [0] throws
                    // ArgumentOutOfRangeException, which propagates to the caller.
                    Result = BomItemDetail[0].NumberOfReocrds.ToString();
                }


                return Result;
            }
            catch (Exception)
            {
                // Rethrows unchanged; the finally block still releases the local DAL references.
                throw;
            }
            finally
            {
                CommonDAL = null;
                BomDAL = null;
            }
        }
        #endregion


        #region GetBOM
        /// <summary>
        /// Loads a single BOM by id and returns it as JSON. The lazy-loading session opened here is
        /// committed on success and rolled back on any failure.
        /// </summary>
        public string GetBOM(int BOMId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL Nhibernate = null;
            IBOMDAL BomDAL = new BOMDAL();
            try
            {
                Nhibernate = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // The query is made through the BOM data layer with the login, not through the
                // session object created just above.
                IList<TalraVia.Poco.BOM> BOMPoco = BomDAL.GetBOMDetailQuery(BOMId, LoginDTO);
                // Only the first match is converted. If no BOM has this id the list is empty, [0]
                // throws, and the catch block rolls back the session and rethrows.
                BOMDTO BomDTo = CommonDAL.GenericConversionPocoToDTo<BOMDTO>(BOMPoco[0]);
                string BomDto = CommonDAL.SerializeJson(BomDTo);

                Nhibernate.Commit();
                return BomDto;
            }
            catch (Exception)
            {

                // The session may still be null if its constructor itself threw, so rollback is
                // guarded.
                if (Nhibernate != null)
                {
                    Nhibernate.Rollback();
                }
                throw;
            }
            finally
            {
                CommonDAL = null;
                Nhibernate = null;
                BomDAL = null;
            }


        }
        #endregion


        #region GetBOMDetailsForTransaction
        /// <summary>
        /// Same shape as GetBOMExplosionSummary, but over BOM detail rows for transactions: a JSON
        /// page, or with Count true the total as a string.
        /// </summary>
        public String GetBOMDetailsForTransaction(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool Count = false)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IBOMDAL BomDAL = new BOMDAL();
            try
            {
                if (CriteriaDTO == null)
                {
                    throw new NotFoundException("Criteria Not Found.Please Pass Criteria");
                }

                string Result = "";

                if (!Count)
                {
                    List<BOMDetailDTO> BomDetail = BomDAL.GetBOMDetailsForTransaction(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, false);
                    Result = CommonDAL.SerializeJson(BomDetail);
                }
                else
                {
                    List<BOMDetailDTO> BomDetail = BomDAL.GetBOMDetailsForTransaction(FirstNumber, MaxResult, CriteriaDTO, LoginDTO, Count);
                    // The total comes from NumberOfRecords on the first row; an empty result makes
                    // [0] throw.
                    Result = BomDetail[0].NumberOfRecords.ToString();
                }


                return Result;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                CommonDAL = null;
                BomDAL = null;
            }
        }
        #endregion



        #region BOMExpansion
        /// <summary>
        /// Starts a background explosion of BomId for the given quantity and returns at once. The
        /// list it returns is always empty; the exploded rows are written to the database by
        /// AsynchBomIdPost, not returned here.
        /// </summary>
        public List<BOMDetailDTO> GetBOMExplosionDetails(int BomId, double Qunatity, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            LoggingDTO Logging = new LoggingDTO();
            ITableLockFrameBLL TableLockBLL = new TableLockFrameBLL();
            try
            {
                List<BOMDetailDTO> Result = new List<BOMDetailDTO>();
                BOMAysncExpadeDTO BOMAysncExpadeDTO = new BOMAysncExpadeDTO();
                // Fetches, as JSON, the lock entries for the MBOMDETAIL table and deserializes
                // them. Any entry at all, count above zero, blocks a new expansion.
                String TableLockData = TableLockBLL.GetListOfLockedTable(LoginDTO, "MBOMDETAIL");
                IList<TableLockDTO> TableLockDTO = CommonDAL.JsonDeserializerString<IList<TableLockDTO>>(TableLockData);
                if (TableLockDTO.Count > 0)
                {
                    throw new MethodNotAllowedException("Already BOM Expansion is going on.."
                      + "After completing previous posting new expansion will be allowed..");
                }
                // All inputs the background call needs travel in this one DTO, since the delegate
                // takes a single argument.
                BOMAysncExpadeDTO.BOMId = BomId;
                BOMAysncExpadeDTO.Quantity = Qunatity;
                BOMAysncExpadeDTO.LoginDTO = LoginDTO;
                // The delegate wraps AsynchBomIdPost. The Completed handler is attached before
                // InvokeAsync is called, so it is in place when the background call ends.
                AsyncFunc<BOMAysncExpadeDTO, bool> TotaAmountAsync = new AsyncFunc<BOMAysncExpadeDTO, bool>(AsynchBomIdPost);
                TotaAmountAsync.Completed += getresultBomExpansionIdPosting_Completed;
                Logging.Write("Calling BomExpansion Id  Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.INFO, null);
                // Control returns to the caller after this call without waiting. Errors raised
                // inside AsynchBomIdPost do not reach this method's catch block.
                TotaAmountAsync.InvokeAsync(BOMAysncExpadeDTO);
                Logging.Write("Called BomExpansion Id  PostingEvent Asynchronously", FrameworkEnumDTO.LogLevel.INFO, null);
                return Result;

            }
            catch (Exception Ex)
            {
                // Failures here, such as the lock check, are logged at INFO level and rethrown.
                Logging.Write(Ex.Message, FrameworkEnumDTO.LogLevel.INFO,null);
                throw Ex;
            }
            finally
            {
                CommonDAL = null;
                Logging = null;
                TableLockBLL = null;
            }
        }

        /// <summary>
        /// Same lock check and hand-off as GetBOMExplosionDetails, but the delegate wraps
        /// AsynchBomIdPostNew and a different Completed handler. Returns an empty string as soon as
        /// the work has been started.
        /// </summary>
        public string BomExpansionBasedOnId(int BomId, double Qunatity, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            LoggingDTO Logging = new LoggingDTO();
            ITableLockFrameBLL TableLockBLL = new TableLockFrameBLL();
            try
            {
                List<BOMDetailDTO> Result = new List<BOMDetailDTO>();
                BOMAysncExpadeDTO BOMAysncExpadeDTO = new BOMAysncExpadeDTO();
                String TableLockData = TableLockBLL.GetListOfLockedTable(LoginDTO, "MBOMDETAIL");
                IList<TableLockDTO> TableLockDTO = CommonDAL.JsonDeserializerString<IList<TableLockDTO>>(TableLockData);
                if (TableLockDTO.Count > 0)
                {
                    throw new MethodNotAllowedException("Already BOM Expansion is going on.."
                      + "After completing previous posting new expansion will be allowed..");
                }
                BOMAysncExpadeDTO.BOMId = BomId;
                BOMAysncExpadeDTO.Quantity = Qunatity;
                BOMAysncExpadeDTO.LoginDTO = LoginDTO;
                AsyncFunc<BOMAysncExpadeDTO, bool> TotalAmountAsync = new AsyncFunc<BOMAysncExpadeDTO, bool>(AsynchBomIdPostNew);
                TotalAmountAsync.Completed += getresultBomExpansionIdNewPosting_Completed;
                Logging.Write("Calling BomExpansion Id  Posting Event Asynchronously", FrameworkEnumDTO.LogLevel.INFO, null);
                TotalAmountAsync.InvokeAsync(BOMAysncExpadeDTO);
                Logging.Write("Called BomExpansion Id  PostingEvent Asynchronously", FrameworkEnumDTO.LogLevel.INFO, null);
                return "";

            }
            catch (Exception Ex)
            {
                Logging.Write(Ex.Message, FrameworkEnumDTO.LogLevel.INFO, null);
                throw Ex;
            }
            finally
            {
                CommonDAL = null;
                Logging = null;
                TableLockBLL = null;
            }
        }
        /// <summary>
        /// Background body of the expansion. It deletes the old expanded rows, loads the BOM, seeds
        /// a root line, expands child lines, applies formula quantities, reserves line numbers and
        /// saves every row. A single commit covers the delete and the inserts, so a failure before
        /// it leaves the earlier rows in place after rollback.
        /// </summary>
        public bool AsynchBomIdPost(BOMAysncExpadeDTO BOMAysncExpadeDTO)
        {
            ICommonFunctionFrameDAL CommonDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL Nhibernate = null;
            IFillFrameDLLEventLogDTO FillEventLog = new FillFrameDLLEventLogDTO();

            IBOMDAL BomDAl = new BOMDAL();

            string sItemCode = "";
            string sItemName = "";
            AutoNumberDTO AutoNumberDTO = new AutoNumberDTO();

            try
            {
                
                List<BOMDetailDTO> mRecordData = new List<BOMDetailDTO>();

                // The first session carries the delete and every insert until the commit.
                Nhibernate = new GenericNhibernateLazyLoadingFrameDAL(BOMAysncExpadeDTO.LoginDTO, false, false);

                // The data layer builds the HQL that removes this BOM's previously expanded detail
                // rows; it runs before the rebuild so old and new lines never coexist.
                String DeleteBomDetailBomDetail = BomDAl.DeleteBOMDetailsForExpandedHql(BOMAysncExpadeDTO.BOMId);
                Nhibernate.ExceuteUpdateHqlQuery(DeleteBomDetailBomDetail, BOMAysncExpadeDTO.LoginDTO);

                // The production item's code and name are kept in locals so the success and
                // failure messages can name the item.
                TalraVia.Poco.BOM BomPoco = Nhibernate.Get<TalraVia.Poco.BOM>(BOMAysncExpadeDTO.BOMId, BOMAysncExpadeDTO.LoginDTO);

                sItemCode = BomPoco.BOMProductionItem.Code;
                sItemName = BomPoco.BOMProductionItem.Name;


                // Root line of the tree: level 1, level code "001", no parent (-1), and
                // per-production quantity 1. Most reference fields use -1 for none.
                BOMDetailDTO FirstRecord = new BOMDetailDTO();
                FirstRecord.BOMDetailLineId = 0;
                FirstRecord.BOMDetailBOMId = BOMAysncExpadeDTO.BOMId;
                FirstRecord.BOMDetailSlNo = 1;
                FirstRecord.BOMDetailProductionStage = "";
                FirstRecord.BOMDetailProductionProcessId = -1;
                FirstRecord.BOMDetailMaterialType = 0;
                FirstRecord.BOMDetailIncludeExcludeType = 0;
                FirstRecord.BOMDetailItemId = BomPoco.BOMProductionItem.Id;
                FirstRecord.SubItemId = -1;
                FirstRecord.BOMDetailProcessId = -1;
                FirstRecord.BOMDetailQuantity = 1.0;
                FirstRecord.BOMDetailPercentage = 0;
                FirstRecord.BOMDetailUOMId = BomPoco.UOM.Id;
                FirstRecord.BOMDetailIschangeable = 0;
                FirstRecord.ParentBOMLineLineId = -1;
                FirstRecord.BOMDetailLevel = 1;
                FirstRecord.BOMDetailProductionStep = "";
                FirstRecord.BOMDetailIOType = 0;
                FirstRecord.BOMDetailMakeOrBuy = 0;
                FirstRecord.SKUId = -1;
                FirstRecord.BOMDetailCalculationType = 0;
                FirstRecord.BOMDetailUnitQuantityFormulaId = -1;
                FirstRecord.BOMDetailPerProductionQuantityFormulaId = -1;
                FirstRecord.BOMDetailPerProductionQuantity = 1;
                FirstRecord.ProductionUOMId = -1;
                // The root's required, calculated, net and final quantities all equal the
                // requested quantity, with zero waste and adjustment. For Quantity 250 each of the
                // four is 250.
                FirstRecord.BOMDetailRequiredProductionQuantity = BOMAysncExpadeDTO.Quantity * 1.0;
                FirstRecord.BOMDetailCalculatedQuantity = FirstRecord.BOMDetailRequiredProductionQuantity;
                FirstRecord.BOMDetailWastePercentage = 0;
                FirstRecord.BOMDetailNetQuantity = FirstRecord.BOMDetailRequiredProductionQuantity;
                FirstRecord.BOMDetailAdjustQuantity = 0;
                FirstRecord.BOMDetailFinalQuantity = FirstRecord.BOMDetailRequiredProductionQuantity;
                FirstRecord.ParameterSetId = -1;
                FirstRecord.CategoryId = -1;
                FirstRecord.SubCategoryId = -1;
                FirstRecord.ItemGroupId = -1;

                FirstRecord.BOMDetailIssuedQuantity = 0;
                FirstRecord.BOMDetailLevelCode = "001";
                mRecordData.Add(FirstRecord);
                // TaildetailsFinal receives the list holding the root, the requested quantity, the
                // BOM's detail array, the session, level 1 and the root's level code. It returns
                // the list that is used from here on.
                mRecordData = TaildetailsFinal(mRecordData, BOMAysncExpadeDTO.BOMId,
                    BOMAysncExpadeDTO.Quantity, BomPoco.BOMDetailArray, Nhibernate, BOMAysncExpadeDTO.LoginDTO, 1, 1, FirstRecord.BOMDetailLevelCode, Nhibernate);

                // Formula-based quantities are applied to the whole expanded list before
                // numbering, so the saved rows carry the computed values.
                mRecordData = FormulaBasedQunatityCalculation(mRecordData, Nhibernate,
                           BOMAysncExpadeDTO.LoginDTO);


               
                // Reserves one block of numbers, one per row, under the "BOM" series.
                AutoNumberDTO = Nhibernate.GetNumber(mRecordData.Count, "BOM", BOMAysncExpadeDTO.LoginDTO);

                for (int i = 0; i < mRecordData.Count; i++)
                {
                    // Line ids run consecutively from the block start and serial numbers from 1.
                    // With StartNumber 500 and three rows: ids 500, 501, 502 and SlNo 1, 2, 3.
                    // Convert.ToInt16 throws OverflowException once i + 1 passes 32767, which
                    // lands in the OverflowException catch.
                    mRecordData[i].BOMDetailLineId = (AutoNumberDTO.StartNumber + i);
                    mRecordData[i].BOMDetailSlNo = Convert.ToInt16(i + 1);
                    BOMDetail DetailPoco = CommonDAL.GenericConversionDToToPoco<BOMDetail>(mRecordData[i]);
                    Nhibernate.SaveWithoutEvent(DetailPoco, BOMAysncExpadeDTO.LoginDTO);
                }
                // A single commit makes the delete and all inserted detail rows durable together.
                Nhibernate.Commit();

                LoginDTO lLogindch = BOMAysncExpadeDTO.LoginDTO;

                // A fresh session is opened for the success event, after the detail rows are
                // already committed.
                Nhibernate = new GenericNhibernateLazyLoadingFrameDAL(lLogindch, false, false);
                // The same numeric constant is passed to the event log here and to every mail in
                // this method. The BOM id is included both in the text and as an argument.
                EventLogDTO lEventLoch = FillEventLog.FillEventLog("BOM Post Done For Code " + sItemCode + " Name  " + sItemName, "", -1, lLogindch.UserId, "",
                                                                               "", "Bom Post Completed for BomId>>" + BOMAysncExpadeDTO.BOMId, lLogindch.MachineIP,
                                                                                 -1399999823, -1, -1, BOMAysncExpadeDTO.BOMId, -1,
                                                                                                     lLogindch.WorkOUId, lLogindch);
                EventLog Poco = CommonDAL.GenericConversionDToToPoco<EventLog>(lEventLoch);
                Nhibernate.SaveWithoutEvent(Poco, lLogindch);
                Nhibernate.Commit();
                // Mail is sent only after the event-log commit.
                CommonDAL.GenerateMail(BOMAysncExpadeDTO.LoginDTO, "Bom expansion completed. Code " + sItemCode + " Name  " + sItemName + " ", -1399999823, null, "", "", "");
                return true;
            }
            catch (OverflowException OEx)
            {
                // On overflow the work is rolled back and a failure mail is sent, but no event-log
                // row is written, unlike the general catch below.
                if (Nhibernate != null)
                {
                    Nhibernate.Rollback();
                }
                CommonDAL.GenerateMail(BOMAysncExpadeDTO.LoginDTO, "Bom expansion NOT completed due to errors. Code " + sItemCode + " Name  " + sItemName + " ", -1399999823, null, "", "", "");
                throw OEx;
            }
            catch (Exception Ex)
            {
                if (Nhibernate != null)
                {
                    Nhibernate.Rollback();
                }
                LoginDTO lLoginDto = BOMAysncExpadeDTO.LoginDTO;
                // The failed session has been rolled back, so a new session is opened to commit
                // the failure event on its own.
                Nhibernate = new GenericNhibernateLazyLoadingFrameDAL(lLoginDto, false, false);
                EventLogDTO lEventLogDTO = new EventLogDTO();

                // The event text uses the inner exception's message when there is one, otherwise
                // the outer one, in the same prefix and item wording.
                if (Ex.InnerException != null)
                {
                    lEventLogDTO = FillEventLog.FillEventLog("Bom expansion NOT completed completed due to errors." + "Code " + sItemCode + " Name  " + sItemName + "  due to " + Ex.InnerException.Message, "", -1, lLoginDto.UserId, "",
                                                                                           "", "", lLoginDto.MachineIP,
                                                                                             -1399999823, -1, -1, -1, -1,
                                                                                                                 -1, lLoginDto);
                }
                else
                {
                    lEventLogDTO = FillEventLog.FillEventLog("Bom expansion NOT completed completed due to errors." + "Code " + sItemCode + " Name  " + sItemName + "  due to " + Ex.Message, "", -1, lLoginDto.UserId, "",
                                                                                         "", "", lLoginDto.MachineIP,
                                                                                           -1399999823, -1, -1, -1, -1,
                                                                                                               -1, lLoginDto);
                }
                EventLog Poco = CommonDAL.GenericConversionDToToPoco<EventLog>(lEventLogDTO);
                Nhibernate.SaveWithoutEvent(Poco, lLoginDto);
                Nhibernate.Commit();
                // Unlike the overflow path, this mail is given the exception object as well.
                CommonDAL.GenerateMail(BOMAysncExpadeDTO.LoginDTO, "Bom expansion NOT completed completed due to errors."+"Code " + sItemCode + " Name  " + sItemName + " ", -1399999823, Ex, "", "", "");
                throw Ex;
            }
            finally
            {
                // Resets every local, including the item code and name, whether the method
                // returned or threw.
                CommonDAL = null;
                Nhibernate = null;
                FillEventLog = null;
                BomDAl = null;
                sItemCode = "";
                sItemName = "";
                AutoNumberDTO = null;
            }
        }
        #endregion


    }
}

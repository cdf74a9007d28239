/*
 * Business-layer entry points for batch number mapping. The load and picklist calls pass
 * CriteriaDTO and LoginDTO to BatchNumberMappingDAL, or to a generic frame DAL for counts, and
 * return the result as a JSON string. The two save methods write lot data instead.
 * SaveSeparateBatchNumber runs its reads and writes through one
 * GenericNhibernateLazyLoadingFrameDAL and hands that same instance to LotLib and LotBLL. It ends
 * with a single Commit, or with Rollback when anything throws. User text placed inside quoted SQL
 * literals goes through EscapeSqlLiteral first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalraVia.DTO.BatchNumberMapping;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.CustomCode.BatchNumberMapping;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using TalraVia.DTO.Lot;
using TalraVia.CustomCode.Lot;
using Evrenia.MMBLL.Lot;
using TalraVia.DTO.LotDetail;
using TalraVia.DTO.Item;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.BIZTransactionClass;
using Evrenia.LogisticsDAL.CustomCode.Booking;
using Evrenia.LogisticsDAL.DTO.Booking;
using TalraVia.Poco;

namespace Evrenia.MMBLL.BatchNumberMapping
{
    using Store = TalraVia.Poco.Store;
    /// <summary>
    /// Holds no fields: each method builds its own DAL and helper objects, so calls share no state
    /// between them and can run in any order.
    /// </summary>
    public class BatchNumberMappingBLL : IBatchNumberMappingBLL
    {
        /// <summary>
        /// To Load Batch Number Mapping
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string LoadBatchNumberMapping(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // The DAL does all filtering from CriteriaDTO and LoginDTO; this method only turns the
            // returned list into JSON. Exceptions from the DAL or the serializer are rethrown to
            // the caller.
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                BatchNumberMappingDAL BatchNumberMappingDAL = new BatchNumberMappingDAL();
                List<BatchNumberMappingDTO> BatchNumberMappingDTOs
                    = BatchNumberMappingDAL.LoadBatchNumberMapping(CriteriaDTO, LoginDTO);
                return CommonFunction.SerializeJson(BatchNumberMappingDTOs);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunction = null;
            }
        }

        /// <summary>
        /// To Load Separate Batch Number Entry
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string LoadSeparateBatchNumberEntry(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Same shape as LoadBatchNumberMapping, but it returns SeparateBatchNumberEntryDTO
            // rows, the row type that SaveSeparateBatchNumber takes back.
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                BatchNumberMappingDAL BatchNumberMappingDAL = new BatchNumberMappingDAL();
                List<SeparateBatchNumberEntryDTO> SeparateBatchNumberEntryDTOs
                    = BatchNumberMappingDAL.LoadSeparateBatchNumberEntry(CriteriaDTO, LoginDTO);
                return CommonFunction.SerializeJson(SeparateBatchNumberEntryDTOs);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunction = null;
            }
        }

        /// <summary>
        /// To Save Batch Number Mapping
        /// </summary>
        /// <param name="BatchNumberMappingDetailDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public bool SaveBatchNumberMapping(List<BatchNumberMappingDetailDTO> BatchNumberMappingDetailDTOs
            , LoginDTO LoginDTO)
        {
            // Declared outside the try so the catch can tell whether construction got far enough
            // to need a Rollback; it stays null if the constructor throws.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                BatchNumberMappingDAL BatchNumberMappingDAL = new BatchNumberMappingDAL();
                // The method reports true whenever this call returns; otherwise the catch rolls
                // back the frame DAL and rethrows.
                string result = BatchNumberMappingDAL.SaveBatchNumberMapping(BatchNumberMappingDetailDTOs, LoginDTO);
                return true;
            }
            catch (Exception Ex)
            {
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
            }
        }

        /// <summary>
        /// To Save Separate Batch Number
        /// </summary>
        /// <param name="SeparateBatchNumberEntryDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string SaveSeparateBatchNumber(List<SeparateBatchNumberEntryDTO> SeparateBatchNumberEntryDTOs
            , LoginDTO LoginDTO)
        {
            // Shared by every query, update and lot call below, so the final Commit, or the
            // Rollback in the catch, covers all work done through it.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDAL = null;
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                GenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // An empty list is rejected with a ValidationFaliedException, which the catch
                // rolls back and rethrows.
                if (SeparateBatchNumberEntryDTOs.Count != 0)
                {
                    // The mode is read from the first entry only and applies to the whole list.
                    // With 1, entries are matched to existing lot details by document and detail
                    // ids. With 0, the delivery run number is resolved first and entries are
                    // matched by lot number. Any other value skips both blocks, yet the method
                    // still commits and returns "done".
                    if (SeparateBatchNumberEntryDTOs[0].LoadFromDeliveryRunNumber == 1)
                    {

                        List<LotDetailDTO> LotDetailList = new List<LotDetailDTO>();
                        LotDetailDTO LotDetailDTO = new LotDetailDTO();
                        // Stores of the login's working organization unit. Only the first one is
                        // used as StoreId, and indexing it throws when the lookup returns none,
                        // which ends in Rollback.
                        IList<Store> Store
                            = GenericLazyLoadingFrameDAL.GetCondition<Store>("OrganizationUnit.Id", LoginDTO.WorkOUId, OperationType.Equal, LoginDTO);

                        // The transaction type and its class come from the first entry's
                        // BizTransactionTypeId. They decide the stock post type and the lot type
                        // for every new lot detail in this call.
                        BIZTransactionType BIZTransactionType
                            = GenericLazyLoadingFrameDAL.Get<BIZTransactionType>(SeparateBatchNumberEntryDTOs[0].BizTransactionTypeId, LoginDTO);

                        BIZTransactionClass BIZTransactionClass
                            = GenericLazyLoadingFrameDAL.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);

                        IList<SeparateBatchNumberEntryDTO> SeparateBatchNumberEntryDTO = new List<SeparateBatchNumberEntryDTO>();

                        for (int i = 0; i < SeparateBatchNumberEntryDTOs.Count; i++)
                        {
                            // Reset for each entry, so a match found for one entry is not reused
                            // for the next. An entry that meets none of the branches keeps the
                            // empty list and goes down the create path.
                            SeparateBatchNumberEntryDTO = new List<SeparateBatchNumberEntryDTO>();
                            // Each branch needs a non-empty LotNumber and a non-zero LotId. Each
                            // one looks up TLOTDETAIL by DocumentId and DocumentDetailId, with a
                            // header type and object type pair fixed per branch. The entry's
                            // ObjectHeaderTypeId picks the branch. An entry with LotNumber "B1",
                            // LotId 5 and a header type outside these three gets no lookup and is
                            // created as new.
                            if (SeparateBatchNumberEntryDTOs[i].LotNumber != "" && SeparateBatchNumberEntryDTOs[i].LotId != 0
                                && SeparateBatchNumberEntryDTOs[i].ObjectHeaderTypeId == -1899997952)
                            {
                                SeparateBatchNumberEntryDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<SeparateBatchNumberEntryDTO>("select LotDetailId as LotDetailId from TLOTDETAIL where OBJECTHEADERID='" + SeparateBatchNumberEntryDTOs[i].DocumentId.ToString() + "' and OBJECTID='" + SeparateBatchNumberEntryDTOs[i].DocumentDetailId.ToString() + "' and OBJECTHEADERTYPEID=-1899997952 and OBJECTTYPEID=-1899997854", LoginDTO, -1, -1, true);
                            }
                            else if (SeparateBatchNumberEntryDTOs[i].LotNumber != "" && SeparateBatchNumberEntryDTOs[i].LotId != 0
                                && SeparateBatchNumberEntryDTOs[i].ObjectHeaderTypeId == -1399999705)
                            {
                                SeparateBatchNumberEntryDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<SeparateBatchNumberEntryDTO>("select LotDetailId as LotDetailId from TLOTDETAIL where OBJECTHEADERID='" + SeparateBatchNumberEntryDTOs[i].DocumentId.ToString() + "' and OBJECTID='" + SeparateBatchNumberEntryDTOs[i].DocumentDetailId.ToString() + "' and OBJECTHEADERTYPEID=-1399999705 and OBJECTTYPEID=-1399999703", LoginDTO, -1, -1, true);
                            }
                            else if (SeparateBatchNumberEntryDTOs[i].LotNumber != "" && SeparateBatchNumberEntryDTOs[i].LotId != 0
                                && SeparateBatchNumberEntryDTOs[i].ObjectHeaderTypeId == -1899997569)
                            {
                                SeparateBatchNumberEntryDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQueryNew<SeparateBatchNumberEntryDTO>("select LotDetailId as LotDetailId from TLOTDETAIL where OBJECTHEADERID='" + SeparateBatchNumberEntryDTOs[i].DocumentId.ToString() + "' and OBJECTID='" + SeparateBatchNumberEntryDTOs[i].DocumentDetailId.ToString() + "' and OBJECTHEADERTYPEID=-1899997569 and OBJECTTYPEID=-1899997529", LoginDTO, -1, -1, true);
                            }

                            // No existing lot detail row was found, so a new one is built from the
                            // entry. Its ledger and reference values come from the production
                            // number, production date and production reference number. Its good
                            // and total quantities both come from Quantity converted to double.
                            if (SeparateBatchNumberEntryDTO.Count == 0)
                            {
                                LotDetailDTO = new LotDetailDTO();
                                LotDetailDTO.ObjectHeaderTypeId = SeparateBatchNumberEntryDTOs[i].ObjectHeaderTypeId;
                                LotDetailDTO.BizTransactionTypeId = SeparateBatchNumberEntryDTOs[i].BizTransactionTypeId;
                                LotDetailDTO.LotDetailObjectHeaderId = SeparateBatchNumberEntryDTOs[i].DocumentId;
                                LotDetailDTO.ObjectTypeId = SeparateBatchNumberEntryDTOs[i].ObjectTypeId;
                                LotDetailDTO.LotDetailObjectId = SeparateBatchNumberEntryDTOs[i].DocumentDetailId;
                                LotDetailDTO.OUId = LoginDTO.WorkOUId;
                                LotDetailDTO.StoreId = Store[0].Id;
                                LotDetailDTO.LotDetailStockLedgerNumber = SeparateBatchNumberEntryDTOs[i].ProductionNumber;
                                LotDetailDTO.LotDetailStockLedgerDate = SeparateBatchNumberEntryDTOs[i].ProductionDate;
                                LotDetailDTO.LotDetailReferenceNumber = SeparateBatchNumberEntryDTOs[i].ProductionReferenceNumber;
                                LotDetailDTO.LotDetailReferenceDate = SeparateBatchNumberEntryDTOs[i].ProductionDate;
                                LotDetailDTO.PartyBranchId = SeparateBatchNumberEntryDTOs[i].PartyBranchId;
                                LotDetailDTO.PackId = -1;
                                LotDetailDTO.LotDetailGoodQuantity = Convert.ToDouble(SeparateBatchNumberEntryDTOs[i].Quantity);
                                LotDetailDTO.LotDetailQuantity = Convert.ToDouble(SeparateBatchNumberEntryDTOs[i].Quantity);

                                if (BIZTransactionClass.StockPostType == 1)
                                {
                                    LotDetailDTO.LotDetailGoodQuantity = LotDetailDTO.LotDetailGoodQuantity;
                                    LotDetailDTO.LotDetailQuantity = LotDetailDTO.LotDetailQuantity;
                                }
                                // Stock post type rules. When the transaction type's value is 0,
                                // the class value is copied if it is 0 or 1. Any other class value
                                // leaves the field as new LotDetailDTO set it. Any non-zero type
                                // value gives 4. For example, type 0 with class 1 gives 1, and
                                // type 2 gives 4 whatever the class holds.
                                if (BIZTransactionType.StockPostType == 0)
                                {
                                    if (BIZTransactionClass.StockPostType == 0)
                                    {
                                        LotDetailDTO.LotDetailStockPostType = 0;
                                    }

                                    if (BIZTransactionClass.StockPostType == 1)
                                    {
                                        LotDetailDTO.LotDetailStockPostType = 1;
                                    }
                                }
                                else
                                {
                                    LotDetailDTO.LotDetailStockPostType = 4;
                                }

                                // The lot type is taken from the transaction type loaded for the
                                // first entry, so every new lot in this call gets the same type.
                                Int32 LotTypeId = BIZTransactionType.LotType.Id;

                                // Lot header for the new detail. Its lot, created and modified
                                // dates all use ProductionDate rather than the current time, and
                                // it starts with status 0 and version 1.
                                LotDTO LotDTO = new LotDTO();
                                LotDTO.LotLotNumber = SeparateBatchNumberEntryDTOs[i].LotNumber;
                                LotDTO.ItemId = SeparateBatchNumberEntryDTOs[i].ItemId;
                                LotDTO.SKUId = SeparateBatchNumberEntryDTOs[i].SkuId;
                                LotDTO.ProcessId = -1;
                                LotDTO.LotTypeId = LotTypeId;
                                LotDTO.LotLotDate = SeparateBatchNumberEntryDTOs[i].ProductionDate;
                                LotDTO.LotCreatedById = LoginDTO.UserId;
                                LotDTO.LotCreatedOn = SeparateBatchNumberEntryDTOs[i].ProductionDate;
                                LotDTO.LotModifiedById = LoginDTO.UserId;
                                LotDTO.LotModifiedOn = SeparateBatchNumberEntryDTOs[i].ProductionDate;
                                LotDTO.LotStatus = 0;
                                LotDTO.LotVersion = 1;

                                // GetLotId gets the shared frame DAL, so whatever it reads or
                                // writes through that DAL falls under the same Commit or Rollback.
                                // The id it returns links the new detail to its lot.
                                ILotLib LotLibrary = new LotLib();
                                LotDetailDTO.LotId = LotLibrary.GetLotId(LotDTO, LoginDTO, GenericLazyLoadingFrameDAL);
                                // New details are collected here and saved together in one
                                // LotDetailSave call after the loop.
                                LotDetailList.Add(LotDetailDTO);
                            }
                            else
                            {
                                // An existing row was found, so the detail is relinked to the
                                // entry's LotId. The update uses the LotDetailId carried on the
                                // entry; the lookup result only decides that this path is taken.
                                string query = @"UPDATE TLOTDETAIL SET LOTID=:lotid 
            where LOTDETAILID=:lotdetailid
";
                                string[] queryParams = new String[] { "lotid", "lotdetailid" };
                                Object[] objParams = new Object[] { SeparateBatchNumberEntryDTOs[i].LotId, SeparateBatchNumberEntryDTOs[i].LotDetailId };

                                // Each name in queryParams pairs with the value at the same index
                                // in objParams, so the two arrays must stay aligned when either
                                // one is edited.
                                query = CommonFunction.ChangedByNamedParam(query, queryParams, objParams);
                                GenericLazyLoadingFrameDAL.ExceuteQueryWithoutReplace(query, LoginDTO);

                                // The lot number placeholder sits inside single quotes in this
                                // statement, so its value is escaped first. A number "O'B" makes
                                // the statement read LOTNUMBER='O''B'.
                                query = @"UPDATE TLOT SET LOTNUMBER=':lotnumber'
            where LOTID=:lotid
";
                                queryParams = new String[] { "lotid", "lotnumber" };
                                objParams = new Object[] { SeparateBatchNumberEntryDTOs[i].LotId, EscapeSqlLiteral(SeparateBatchNumberEntryDTOs[i].LotNumber) };

                                query = CommonFunction.ChangedByNamedParam(query, queryParams, objParams);
                                GenericLazyLoadingFrameDAL.ExceuteQueryWithoutReplace(query, LoginDTO);
                            }
                        }

                        // LotDetailSave runs only when at least one new detail was built. It gets
                        // the shared DAL, so the saves fall under the final Commit.
                        if (LotDetailList.Count > 0)
                        {
                            ILotBLL LotBLL = new LotBLL();
                            LotBLL.LotDetailSave(LotDetailList, LoginDTO, 0, GenericLazyLoadingFrameDAL);
                        }
                    }                    

                    // This is checked separately from the block above. The first entry's value
                    // cannot be both 1 and 0, and neither block changes it, so at most one block
                    // runs.
                    if (SeparateBatchNumberEntryDTOs[0].LoadFromDeliveryRunNumber == 0)
                    {
                        List<LotDetailDTO> LotDetailList = new List<LotDetailDTO>();
                        LotDetailDTO LotDetailDTO = new LotDetailDTO();
                        IList<Store> Store
                            = GenericLazyLoadingFrameDAL.GetCondition<Store>("OrganizationUnit.Id", LoginDTO.WorkOUId, OperationType.Equal, LoginDTO);

                        CriteriaDTO CriteriaDTO1 = new CriteriaDTO();
                        List<SectionCriteriaDTO> SectionCriteriaDTO1 = new List<SectionCriteriaDTO>();
                        List<AttributesCriteriaDTO> AttributesCriteriaDTO = new List<AttributesCriteriaDTO>();
                        SectionCriteriaDTO SectionCriteriaDTO = new SectionCriteriaDTO();

                        // The criterion value is the first entry's delivery run number, escaped
                        // and wrapped in quotes. For example, DR'7 becomes 'DR''7'.
                        String DSRNumber = "";
                        if (SeparateBatchNumberEntryDTOs[0].DeliveryRunNumber != "")
                        {
                            DSRNumber = "'" + EscapeSqlLiteral(SeparateBatchNumberEntryDTOs[0].DeliveryRunNumber) + "'";
                        }


                        // A single section holding a single equality criterion on DSRNumber is
                        // what BookingPicklist receives.
                        AttributesCriteriaDTO AttributesCriteriaDTO1 = new AttributesCriteriaDTO();
                        AttributesCriteriaDTO1.FieldName = "DSRNumber";
                        AttributesCriteriaDTO1.FieldValue = DSRNumber;
                        AttributesCriteriaDTO1.OperationType = CriteriaDTO.OperationType.Equal;
                        AttributesCriteriaDTO.Add(AttributesCriteriaDTO1);
                        SectionCriteriaDTO.AttributesCriteriaList = AttributesCriteriaDTO;
                        SectionCriteriaDTO1.Add(SectionCriteriaDTO);
                        CriteriaDTO1.SectionCriteriaList = SectionCriteriaDTO1;

                        IBookingDAL BookingDAL = new BookingDAL();
                        List<DRSDTO> DRSDTOs = BookingDAL.BookingPicklist(CriteriaDTO1, LoginDTO);

                        // The first returned row supplies BizTransactionTypeId, which is written
                        // back onto the first entry only. Later entries keep their own ids for
                        // LotDetailDTO.BizTransactionTypeId, while the type and class loaded below
                        // come from this value. No rows means the delivery number is rejected
                        // before any lot work is done.
                        Int32 BizTransactionTypeId = -1;
                        if (DRSDTOs.Count != 0)
                        {
                            BizTransactionTypeId = DRSDTOs[0].BizTransactionTypeId;
                            SeparateBatchNumberEntryDTOs[0].BizTransactionTypeId = BizTransactionTypeId;
                        }
                        else
                        {
                            throw new ValidationFaliedException("No details found for the Delivery Number. Please check the delivery number.");
                        }

                        BIZTransactionType BIZTransactionType
                            = GenericLazyLoadingFrameDAL.Get<BIZTransactionType>(SeparateBatchNumberEntryDTOs[0].BizTransactionTypeId, LoginDTO);

                        BIZTransactionClass BIZTransactionClass
                            = GenericLazyLoadingFrameDAL.Get<BIZTransactionClass>(BIZTransactionType.BIZTransactionTypeClassId, LoginDTO);

                        IList<SeparateBatchNumberEntryDTO> SeparateBatchNumberEntryDTO = new List<SeparateBatchNumberEntryDTO>();

                        for (int i = 0; i < SeparateBatchNumberEntryDTOs.Count; i++)
                        {

                            // Reset for each entry. When the condition below fails, the empty list
                            // sends the entry to the create path.
                            SeparateBatchNumberEntryDTO = new List<SeparateBatchNumberEntryDTO>();
                            // The TLOT lookup by lot number runs only when LotNumber is non-empty
                            // and both LotDetailId and LotId are non-zero. A number already
                            // present in TLOT sends the entry to the relink path. An entry with
                            // LotDetailId 0 is therefore always created as new.
                            if (SeparateBatchNumberEntryDTOs[i].LotNumber != "" && SeparateBatchNumberEntryDTOs[i].LotDetailId != 0 && SeparateBatchNumberEntryDTOs[i].LotId != 0)
                            {
                                SeparateBatchNumberEntryDTO = GenericLazyLoadingFrameDAL.ExceuteSelectQuery<SeparateBatchNumberEntryDTO>("select LotNumber as LotNumber from TLOT where LOTNUMBER='" + EscapeSqlLiteral(SeparateBatchNumberEntryDTOs[i].LotNumber) + "'", LoginDTO, -1, -1);
                            }

                            if (SeparateBatchNumberEntryDTO.Count == 0)
                            {
                                // Unlike mode 1, this detail takes ObjectHeaderId and ObjectId,
                                // and uses the document number, document date and reference number
                                // in place of the production fields.
                                LotDetailDTO = new LotDetailDTO();
                                LotDetailDTO.ObjectHeaderTypeId = SeparateBatchNumberEntryDTOs[i].ObjectHeaderTypeId;
                                LotDetailDTO.BizTransactionTypeId = SeparateBatchNumberEntryDTOs[i].BizTransactionTypeId;
                                LotDetailDTO.LotDetailObjectHeaderId = SeparateBatchNumberEntryDTOs[i].ObjectHeaderId;
                                LotDetailDTO.ObjectTypeId = SeparateBatchNumberEntryDTOs[i].ObjectTypeId;
                                LotDetailDTO.LotDetailObjectId = SeparateBatchNumberEntryDTOs[i].ObjectId;
                                LotDetailDTO.OUId = LoginDTO.WorkOUId;
                                LotDetailDTO.StoreId = Store[0].Id;
                                LotDetailDTO.LotDetailStockLedgerNumber = SeparateBatchNumberEntryDTOs[i].DocumentNumber;
                                LotDetailDTO.LotDetailStockLedgerDate = SeparateBatchNumberEntryDTOs[i].DocumentDate;
                                LotDetailDTO.LotDetailReferenceNumber = SeparateBatchNumberEntryDTOs[i].ReferenceNumber;
                                LotDetailDTO.LotDetailReferenceDate = SeparateBatchNumberEntryDTOs[i].DocumentDate;
                                LotDetailDTO.PartyBranchId = SeparateBatchNumberEntryDTOs[i].PartyBranchId;
                                LotDetailDTO.PackId = -1;
                                LotDetailDTO.LotDetailGoodQuantity = Convert.ToDouble(SeparateBatchNumberEntryDTOs[i].Quantity);
                                LotDetailDTO.LotDetailQuantity = Convert.ToDouble(SeparateBatchNumberEntryDTOs[i].Quantity);

                                if (BIZTransactionClass.StockPostType == 1)
                                {
                                    LotDetailDTO.LotDetailGoodQuantity = LotDetailDTO.LotDetailGoodQuantity;
                                    LotDetailDTO.LotDetailQuantity = LotDetailDTO.LotDetailQuantity;
                                }
                                if (BIZTransactionType.StockPostType == 0)
                                {
                                    if (BIZTransactionClass.StockPostType == 0)
                                    {
                                        LotDetailDTO.LotDetailStockPostType = 0;
                                    }

                                    if (BIZTransactionClass.StockPostType == 1)
                                    {
                                        LotDetailDTO.LotDetailStockPostType = 1;
                                    }
                                }
                                else
                                {
                                    LotDetailDTO.LotDetailStockPostType = 4;
                                }

                                Int32 LotTypeId = BIZTransactionType.LotType.Id;

                                LotDTO LotDTO = new LotDTO();
                                LotDTO.LotLotNumber = SeparateBatchNumberEntryDTOs[i].LotNumber;
                                LotDTO.ItemId = SeparateBatchNumberEntryDTOs[i].ItemId;
                                LotDTO.SKUId = SeparateBatchNumberEntryDTOs[i].SkuId;
                                LotDTO.ProcessId = -1;
                                LotDTO.LotTypeId = LotTypeId;
                                LotDTO.LotLotDate = SeparateBatchNumberEntryDTOs[i].DocumentDate;
                                LotDTO.LotCreatedById = LoginDTO.UserId;
                                LotDTO.LotCreatedOn = SeparateBatchNumberEntryDTOs[i].DocumentDate;
                                LotDTO.LotModifiedById = LoginDTO.UserId;
                                LotDTO.LotModifiedOn = SeparateBatchNumberEntryDTOs[i].DocumentDate;
                                LotDTO.LotStatus = 0;
                                LotDTO.LotVersion = 1;

                                ILotLib LotLibrary = new LotLib();
                                LotDetailDTO.LotId = LotLibrary.GetLotId(LotDTO, LoginDTO, GenericLazyLoadingFrameDAL);
                                LotDetailList.Add(LotDetailDTO);
                            }
                            else
                            {
                                // In this mode only the detail's LotId link is updated; the lot's
                                // number in TLOT is not rewritten.
                                string query = @"UPDATE TLOTDETAIL SET LOTID=:lotid 
            where LOTDETAILID=:lotdetailid
";
                                string[] queryParams = new String[] { "lotid", "lotdetailid" };
                                Object[] objParams = new Object[] { SeparateBatchNumberEntryDTOs[i].LotId, SeparateBatchNumberEntryDTOs[i].LotDetailId };

                                query = CommonFunction.ChangedByNamedParam(query, queryParams, objParams);
                                GenericLazyLoadingFrameDAL.ExceuteQueryWithoutReplace(query, LoginDTO);
                            }
                        }

                        if (LotDetailList.Count > 0)
                        {
                            ILotBLL LotBLL = new LotBLL();
                            LotBLL.LotDetailSave(LotDetailList, LoginDTO, 0, GenericLazyLoadingFrameDAL);
                        }
                    }

                }                
                else
                {
                    throw new ValidationFaliedException("No details found in grid. Please check.");
                }

                // Reached only when no step threw. One Commit covers the queries, updates and lot
                // saves of whichever mode ran.
                GenericLazyLoadingFrameDAL.Commit();
                return "done";
            }
            catch (Exception Ex)
            {
                // Rollback is skipped when the frame DAL was never constructed, because then
                // nothing ran through it.
                if (GenericLazyLoadingFrameDAL != null)
                {
                    GenericLazyLoadingFrameDAL.Rollback();
                }
                throw Ex;
            }
            finally
            {
                GenericLazyLoadingFrameDAL = null;
                CommonFunction = null;
            }
        }

        /// <summary>
        /// To escape single quotes of a value placed inside an SQL string literal
        /// </summary>
        /// <param name="Value"></param>
        /// <returns></returns>
        private static string EscapeSqlLiteral(string Value)
        {
            // Doubles every single quote, which is how SQL writes a quote inside a '...' literal;
            // null passes through as null. For example, A'B becomes A''B.
            return Value == null ? null : Value.Replace("'", "''");
        }

        /// <summary>
        /// To Get Lot SelectList for Batch Number Mapping
        /// </summary>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="IsCount"></param>
        /// <returns></returns>
        public string LotSelectListforBatchNumberMapping(Int32 FirstNumber, Int32 MaxResult, CriteriaDTO CriteriaDTO
            , LoginDTO LoginDTO, Boolean IsCount = false)
        {
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IGenericFrameDAL IGenericFrameDAL = new GenericNhibernateFrameDAL();
            try
            {
                String SelectList = "";
                // With IsCount false, FirstNumber and MaxResult go to the DAL for one page, and
                // that page is returned as JSON. With IsCount true, paging is ignored and the
                // method returns the count of matching LotPicklistinBatchNumberMappingDTO records,
                // counted on "Id", as a plain number string. Callers can thus fetch a page and the
                // total with the same CriteriaDTO.
                if (!IsCount)
                {
                    IBatchNumberMappingDAL BatchNumberMappingDAL = new BatchNumberMappingDAL();
                    List<LotPicklistinBatchNumberMappingDTO> LotPicklistinBatchNumberMappingDTOs
                        = BatchNumberMappingDAL.GetLotSelectListForBatchNumber(CriteriaDTO, FirstNumber, MaxResult, LoginDTO);
                    SelectList = CommonFunction.SerializeJson(LotPicklistinBatchNumberMappingDTOs);
                }
                else
                {
                    SelectList = IGenericFrameDAL.GetGenericCriteriaLoadRecordsCount<LotPicklistinBatchNumberMappingDTO>("Id", LoginDTO, CriteriaDTO).ToString();
                }

                return SelectList;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunction = null;
                IGenericFrameDAL = null;
            }
        }

        /// <summary>
        /// To get the Output Item for Batch Number Mapping
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string OutputItemSelectListinBatchMapping(CriteriaDTO CriteriaDTO
            , LoginDTO LoginDTO)
        {
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // Output items matching the criteria come back as ListItemDTO entries and are
                // returned as a JSON array.
                IBatchNumberMappingDAL BatchNumberMappingDAL = new BatchNumberMappingDAL();
                List<ListItemDTO> ListItemDTO
                        = BatchNumberMappingDAL.OutputItemSelectListinBatchMapping(CriteriaDTO, LoginDTO);
                return CommonFunction.SerializeJson(ListItemDTO);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunction = null;
            }
        }

        /// <summary>
        /// To get the Input Item for Batch Number Mapping
        /// </summary>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        public string InputItemSelectListinBatchMapping(CriteriaDTO CriteriaDTO
            , LoginDTO LoginDTO)
        {
            CommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            try
            {
                // Input-side counterpart of OutputItemSelectListinBatchMapping, with the same
                // criteria handling and JSON result shape.
                IBatchNumberMappingDAL BatchNumberMappingDAL = new BatchNumberMappingDAL();
                List<ListItemDTO> ListItemDTO
                        = BatchNumberMappingDAL.InputItemSelectListinBatchMapping(CriteriaDTO, LoginDTO);
                return CommonFunction.SerializeJson(ListItemDTO);

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            finally
            {
                CommonFunction = null;
            }
        }
    }
}

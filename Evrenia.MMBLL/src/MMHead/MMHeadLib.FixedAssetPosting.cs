/*
 * Turns a material-movement document (an MMHeadDTO with its detail lines) into fixed-asset posting
 * records, item-party rate records, and new asset or vehicle master rows. FAMPosting is the entry
 * point for asset posting. It walks each detail line and loads the item. From the item's link
 * settings and the first transaction type's AssetPostType, it decides whether to skip the line,
 * create an asset, or create one asset per lot, and collects TFamDTO records from FAMForming or
 * FAMFormingForBulkAsset. New assets come from AssetFormingAndSave, which draws an id from the
 * "ASSET" number series and saves through the caller's DAL. The collected postings are saved in
 * one SaveTFam call after all lines are processed.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using TalraVia.Poco;
using Evrenia.FAMDAL.DTO.TFam;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FMDAL.DTO.Asset;
using Evrenia.FAMBLL.TFam;
using Evrenia.LogisticsDAL.DTO.Vehicle;
using TalraVia.DTO.MMHead;
using TalraVia.DTO.ItemParty;
namespace Evrenia.MMBLL.MMHead
{
    using Item = TalraVia.Poco.Item;
    public partial class MMHeadLib : IMMHeadLib
    {
        /// <summary>
        /// Functio is added to form MmHead DTO and Detail DTO to ItemPartyDTO
        /// </summary>
        /// <param name="MMHeadDTO"></param>
        /// <param name="MMDetailDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        private IList<ItemPartyDTO> FormingItemPartyDtos(MMHeadDTO MMHeadDTO, MMDetailDTO MMDetailDTO, LoginDTO LoginDTO)
        {
            try
            {
                // Always returns a list holding exactly one ItemPartyDTO, built from the head and
                // the single detail line passed in.
                List<ItemPartyDTO> ItemPartyDtoList = new List<ItemPartyDTO>();
                ItemPartyDTO obj = new ItemPartyDTO();
               
                obj.PartyId = MMHeadDTO.PartyId;
                // The record is built with id 0, process id -1 and version 1 regardless of input;
                // only party, item, SKU and type values come from the document.
                obj.ItemPartyId = 0;
                obj.ItemPartyCode = MMHeadDTO.PartyCode;
                obj.ItemPartyName = MMHeadDTO.PartyName;
                obj.ItemId = MMDetailDTO.ItemId;
                obj.SkuId = MMDetailDTO.SKUId;
                // The item-party type is taken from the head's UpdateItemParty value, not from the
                // detail line.
                obj.ItemPartyType = MMHeadDTO.UpdateItemParty;
                obj.ProcessId = -1;
                obj.ItemPartyVersion = 1;

                List<ItemPartyDetailDTO> ItemPartyDetailDtoList = new List<ItemPartyDetailDTO>();
                // A single detail row carries the line's foreign-currency rate, transaction
                // currency, rate UOM, charge id and the plus, minus, basic and net cost figures.
                ItemPartyDetailDTO objItemPartyDetailDTO = new ItemPartyDetailDTO();
                objItemPartyDetailDTO.ItemPartyDetailRate = MMDetailDTO.MMDetailRateFC;
                objItemPartyDetailDTO.CurrencyId = MMDetailDTO.TransactionCurrencyId;
                // The rate is effective from the document date, and the end date is the fixed
                // far-future value 9999-12-31, parsed from an ISO-style string.
                objItemPartyDetailDTO.ItemPartyDetailEffectiveFrom = MMHeadDTO.MMHeadDate;
                objItemPartyDetailDTO.ItemPartyDetailEffectiveTo = Convert.ToDateTime("9999-12-31 00:00:00.000");
                objItemPartyDetailDTO.RatePerUOMId = MMDetailDTO.TransactionRateUOMId;
                objItemPartyDetailDTO.ChargeId = MMDetailDTO.MMDetailDetailChargesId;
                objItemPartyDetailDTO.ItemPartyDetailAmountPlus = MMDetailDTO.MMDetailItemPlus;
                objItemPartyDetailDTO.ItemPartyDetailAmountMinus = MMDetailDTO.MMDetailItemMinus;
                objItemPartyDetailDTO.ItemPartyDetailCost = MMDetailDTO.MMDetailItemBasicCost;
                objItemPartyDetailDTO.ItemPartyDetailNetCost =MMDetailDTO.MMDetailItemNetCost;
                // DocumentDetailId ties the rate row back to the source detail line through its
                // MMDetailId.
                objItemPartyDetailDTO.DocumentDetailId = MMDetailDTO.MMDetailId;

                List<ItemPartyChargesDTO> ItemPartyChargesDtoList = new List<ItemPartyChargesDTO>();
                // Copies each charge of the detail line in order, one ItemPartyChargesDTO per
                // entry; an empty MMChargesArray yields an empty charges list rather than null.
                for (int Count = 0; Count < MMDetailDTO.MMChargesArray.Count; Count++)
                {
                    ItemPartyChargesDTO objItemPartyChargesDTO = new ItemPartyChargesDTO();
                    // Serial number, operation type, formula, input and calculated values and the
                    // plus and minus amounts are copied field for field; nothing is recomputed.
                    objItemPartyChargesDTO.ItemPartyChargesSlNo = MMDetailDTO.MMChargesArray[Count].MMChargesSlNo;
                    objItemPartyChargesDTO.ChargeDetailOperationType = MMDetailDTO.MMChargesArray[Count].ChargeDetailOperationType;
                    objItemPartyChargesDTO.FormulaId = MMDetailDTO.MMChargesArray[Count].ChargeDetailFormulaId;
                    objItemPartyChargesDTO.ItemPartyChargesInputValue = MMDetailDTO.MMChargesArray[Count].MMChargesInputValue;
                    objItemPartyChargesDTO.ItemPartyChargesCalculatedValue = MMDetailDTO.MMChargesArray[Count].MMChargesCalculatedValue;
                    objItemPartyChargesDTO.ItemPartyChargesAmountPlus = MMDetailDTO.MMChargesArray[Count].MMChargesAmountPlus;
                    objItemPartyChargesDTO.ItemPartyChargesAmountMinus = MMDetailDTO.MMChargesArray[Count].MMChargesAmountMinus;
                    ItemPartyChargesDtoList.Add(objItemPartyChargesDTO);
                }
                objItemPartyDetailDTO.ItemPartyChargesArray = ItemPartyChargesDtoList;
               
                ItemPartyDetailDtoList.Add(objItemPartyDetailDTO);
                obj.ItemPartyDetailArray = ItemPartyDetailDtoList;
               
                ItemPartyDtoList.Add(obj);
                return ItemPartyDtoList;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown to the caller, so no partial list is ever returned.
                throw (ex);
            }
        }
        /// <summary>
        /// DAL function called to Post the Asset details and save for FAM by passing below Parameters.
        /// </summary>
        /// <param name="MMHeadDTO"></param>
        /// <param name="documentnumber"></param>
        /// <param name="BIZTransactionType"></param>
        /// <param name="LoginDTO"></param>
        /// <param name="GenericDal2"></param>
        /// <returns></returns>
        public bool FAMPosting(MMHeadDTO MMHeadDTO, string documentnumber, IList<BIZTransactionType> BIZTransactionType, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal2 = null)
        {
            try
            {
                // Both values are reassigned from the loaded item on every detail line, so nothing
                // carries over between lines except through the item record itself.
                int _assettypeid = 0;
                // Postings from all lines accumulate here and are saved together after the loop.
                List<TFamDTO> FAMDtoList = new List<TFamDTO>();
                int _assetrow = 0;




                // GenericDal2 is dereferenced on every line, so callers must pass it even though
                // it defaults to null. An empty MMDetailArray goes straight to the save check and
                // returns true with nothing posted.
                for (int Counter = 0; Counter < MMHeadDTO.MMDetailArray.Count; Counter++)
                {
                    // The item is loaded fresh for each line. Its Asset and AssetType references
                    // must be set, because their Ids are read before any condition is checked.
                    Item itemobj = GenericDal2.Get<Item>(MMHeadDTO.MMDetailArray[Counter].ItemId, LoginDTO);
                    _assetrow = itemobj.Asset.Id;
                    // Only BIZTransactionType[0] is consulted, so the list must hold at least one
                    // entry. Lines whose item has an IsAsset value other than 0, or whose post
                    // type is 0, are passed over without any posting.
                    _assettypeid = itemobj.AssetType.Id;
                    //if asset check is NO and user has selected the axxet post type
                    if (itemobj.IsAsset == 0 && BIZTransactionType[0].AssetPostType != 0)
                    {
                        //if asset post type is on recepit
                        if (BIZTransactionType[0].AssetPostType == 1)
                        {
                            //if item property for asset batch is no
                            if (itemobj.AssetBatchLinkType == 0)
                            {
                                //if the item property for  asset is none
                                if (itemobj.AssetLinkType == 0)
                                {
                                    //dont perform postings
                                    continue;
                                }
                                else if (itemobj.AssetLinkType == 1)
                                {
                                    //if asset is to be added later
                                    if (_assetrow == -1)
                                    {
                                        //generate and save new asset
                                        int result = AssetFormingAndSave(MMHeadDTO, documentnumber, MMHeadDTO.MMDetailArray[Counter], _assettypeid, itemobj, LoginDTO, GenericDal2);
                                        //update assetrow with the newly added assetid
                                        _assetrow = result;
                                    }
                                }
                                else if (itemobj.AssetLinkType == 2)
                                {
                                    //use non bulk method to generate and add asset
                                    int result = AssetFormingAndSave(MMHeadDTO, documentnumber, MMHeadDTO.MMDetailArray[Counter], _assettypeid, itemobj, LoginDTO, GenericDal2);
                                    // For AssetLinkType 2 a new asset is created on every posting,
                                    // even if the item already points to one, and
                                    // AssetFormingAndSave repoints the item's ASSETID to it.
                                    // Example: an item linked to asset 55 gets a fresh asset, say
                                    // 901, which is posted, and the item then refers to 901.
                                    _assetrow = result;
                                }
                                // Reached for AssetLinkType 1 and 2, and also for any other
                                // non-zero link type, which posts against the item's existing
                                // asset id unchanged. AssetBatchLinkType is 0 here, so FAMForming
                                // keeps the code-and-name batch.
                                FAMDtoList.Add(FAMForming(MMHeadDTO, MMHeadDTO.MMDetailArray[Counter], BIZTransactionType, _assetrow, itemobj.AssetBatchLinkType, LoginDTO)); //nonbulk asset
                            }
                            else
                            {
                                // Bulk items post one record per lot, each with its own new asset,
                                // so this call may add several records, or throw if the detail
                                // line has no lots.
                                FAMDtoList.AddRange(FAMFormingForBulkAsset(MMHeadDTO, documentnumber, MMHeadDTO.MMDetailArray[Counter], BIZTransactionType, itemobj, GenericDal2, LoginDTO)); //bulk asset
                            }
                        }
                        // This test is separate from the post type 1 branch, so no asset is
                        // created for post types 2 and 3; the posting uses the asset id currently
                        // stored on the item, whatever its link type.
                        if (BIZTransactionType[0].AssetPostType == 2 || BIZTransactionType[0].AssetPostType == 3) //retirement and transfer
                        {
                            // The item's own AssetBatchLinkType is passed here, so a batch-linked
                            // item gets the head's LotLotNumber as its batch when one is set.
                            FAMDtoList.Add(FAMForming(MMHeadDTO, MMHeadDTO.MMDetailArray[Counter], BIZTransactionType, _assetrow, itemobj.AssetBatchLinkType, LoginDTO)); //bulk asset not required in retirmnet
                        }
                    }
                }

                TFamBLL _TFAMBLL = new TFamBLL();

                // SaveTFam runs only when at least one record was formed, so a document with no
                // postable lines saves nothing yet still returns true.
                if (FAMDtoList.Count != 0)
                {
                    _TFAMBLL.SaveTFam(FAMDtoList, LoginDTO, GenericDal2);
                }

                // The method never returns false; every failure surfaces as a rethrown exception.
                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Function is used to form and return FAMDTO from MMDTO
        /// </summary>
        /// <param name="MMHeadDTO"></param>
        /// <param name="MMDetailDTO"></param>
        /// <param name="BIZTransactionType"></param>
        /// <param name="AssetId"></param>
        /// <param name="AssetBatchLinkType"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        private TFamDTO FAMForming(MMHeadDTO MMHeadDTO, MMDetailDTO MMDetailDTO, IList<BIZTransactionType> BIZTransactionType, int AssetId, int AssetBatchLinkType, LoginDTO LoginDTO)
        {

            // This method opens its own NHibernate DAL for the transaction type lookup instead of
            // using the caller's GenericDal2, and clears the reference in the finally block.
            IGenericLazyLoadingFrameDAL GenericLazy = null;

            try
            {
                TFamDTO objTFamDTO = new TFamDTO();
                int ObjectiveHeaderId = new int();
                ObjectiveHeaderId = -1;

                List<BIZTransactionType> BIZTransactionTypeList = new List<BIZTransactionType>();

                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // The lookup depends on the AssetPostType of the first entry: 1, 2 and 3 each
                // query transaction types by a different fixed class id. Any other value, or an
                // empty argument list, leaves BIZTransactionTypeList empty.
                if (BIZTransactionType.Count != 0)
                {

                    if (BIZTransactionType[0].AssetPostType == 1)
                    {
                        // If no transaction types exist for that class id, the call fails with a
                        // ValidationFaliedException whose message names the missing type.
                        BIZTransactionTypeList = (List<BIZTransactionType>)GenericLazy.GetCondition<BIZTransactionType>("BIZTransactionTypeClassId", -1399999835, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.EqualTo, LoginDTO);
                        if (BIZTransactionTypeList.Count == 0)
                        {
                            throw new ValidationFaliedException("Biztransaction Type is not created for Asset Acquisition.");
                        }
                        // Narrows the result to the user's working period and organization unit
                        // from LoginDTO. At least one match must remain, because the first match's
                        // Id is used below.
                        BIZTransactionTypeList = BIZTransactionTypeList.FindAll(Poco => Poco.Period.Id == LoginDTO.WorkPeriodId && Poco.OrganizationUnit.Id == LoginDTO.WorkOUId);
                    }
                    if (BIZTransactionType[0].AssetPostType == 2)
                    {
                        BIZTransactionTypeList = (List<BIZTransactionType>)GenericLazy.GetCondition<BIZTransactionType>("BIZTransactionTypeClassId", -1399999832, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.EqualTo, LoginDTO);
                        if (BIZTransactionTypeList.Count == 0)
                        {
                            throw new ValidationFaliedException("Biztransaction Type is not created for Asset Retirement.");
                        }
                        BIZTransactionTypeList = BIZTransactionTypeList.FindAll(Poco => Poco.Period.Id == LoginDTO.WorkPeriodId && Poco.OrganizationUnit.Id == LoginDTO.WorkOUId);
                    }
                    if (BIZTransactionType[0].AssetPostType == 3)
                    {
                        BIZTransactionTypeList = (List<BIZTransactionType>)GenericLazy.GetCondition<BIZTransactionType>("BIZTransactionTypeClassId", -1399999831, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.EqualTo, LoginDTO);
                        if (BIZTransactionTypeList.Count == 0)
                        {
                            throw new ValidationFaliedException("Biztransaction Type is not created for Asset Transfer.");
                        }
                        BIZTransactionTypeList = BIZTransactionTypeList.FindAll(Poco => Poco.Period.Id == LoginDTO.WorkPeriodId && Poco.OrganizationUnit.Id == LoginDTO.WorkOUId);
                    }
                }

                // AssetId is whatever the caller resolved: either the item's current asset or a
                // newly saved one.
                objTFamDTO.AssetId = AssetId;
                objTFamDTO.OUId = MMHeadDTO.OUId;
                objTFamDTO.PeriodId = MMHeadDTO.MMHeadPeriodId;
                objTFamDTO.AssetCode = MMDetailDTO.ItemCode;
                objTFamDTO.AssetName = MMDetailDTO.ItemName;

                // The batch is the code and name joined by a hyphen and cut to its last 40
                // characters. Example: code "A1" and a 45-character name give 48 characters, and
                // Substring(8) keeps the final 40, dropping the code and the start of the name.
                string batch = MMDetailDTO.ItemCode + "-" + MMDetailDTO.ItemName;
                if (batch.Length > 40)
                {
                    batch = batch.Substring(batch.Length - 40);
                }
                objTFamDTO.TFamAssetBatch = batch;
                objTFamDTO.TFamDisposeRemarks = "";
                // The id is taken from the filtered lookup list, not from the BIZTransactionType
                // argument passed in.
                objTFamDTO.BizTransactionTypeId = BIZTransactionTypeList[0].Id;
                objTFamDTO.TFamVoucherNumber = "";
                objTFamDTO.ObjectHeaderTypeId = -1899997952;
                objTFamDTO.ObjectTypeId = -1899997854;
                // ObjectHeaderId and ObjectId point the posting back to the document head and the
                // specific detail line.
                objTFamDTO.ObjectHeaderId = MMHeadDTO.MMHeadId;
                objTFamDTO.ObjectId = MMDetailDTO.MMDetailId;
                objTFamDTO.TFamFamNumber = MMHeadDTO.MMHeadNumber;
                objTFamDTO.TFamFamDate = MMHeadDTO.MMHeadDate;
                objTFamDTO.TFamReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                objTFamDTO.TFamReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                objTFamDTO.TFamPartyReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                objTFamDTO.TFamPartyReferenceDate = MMHeadDTO.MMHeadPartyReferenceDate;
                objTFamDTO.PartyId = MMHeadDTO.PartyId;
                objTFamDTO.PartyBranchId = MMHeadDTO.PartyBranchId;
                objTFamDTO.StoreId = MMHeadDTO.StoreId;
                objTFamDTO.InchargeId = MMHeadDTO.InchargeId;
                objTFamDTO.TFamSLNo = MMDetailDTO.MMDetailSlNo;
                objTFamDTO.ItemId = MMDetailDTO.ItemId;
                objTFamDTO.SKUId = MMDetailDTO.SKUId;
                // Rate, quantity, gross and net values are the detail line's foreign-currency
                // figures, and the quantity is the good quantity only.
                objTFamDTO.TFamAssetRate = MMDetailDTO.MMDetailRateFC;
                objTFamDTO.TFamAssetQuantity = MMDetailDTO.MMDetailGoodQuantity;
                objTFamDTO.TFamAssetGrossValue = MMDetailDTO.MMDetailItemGrossValueFC;
                objTFamDTO.TFamAssetNetValue = MMDetailDTO.MMDetailItemNetValueFC;
                objTFamDTO.DepartmentId = -1;
                objTFamDTO.TFamIsCapitalized = 1;
                objTFamDTO.FamSave = 0;
                // TFamCOA receives the line's posted cost.
                objTFamDTO.TFamCOA = MMDetailDTO.MMDetailItemPostedCost;


                // For batch-linked items the head's lot number replaces the code-and-name batch;
                // if LotLotNumber is null, the truncated batch stays.
                if (AssetBatchLinkType != 0)
                {
                    if (MMHeadDTO.LotLotNumber != null)
                    {
                        objTFamDTO.TFamAssetBatch = MMHeadDTO.LotLotNumber;   //update lot number as assetbatch for bulked assets
                    }
                }

                return objTFamDTO;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                GenericLazy = null;
            }
        }
        /// <summary>
        /// Function formes FAMDTOList from MMDTO
        /// </summary>
        /// <param name="MMHeadDTO"></param>
        /// <param name="documentnumber"></param>
        /// <param name="MMDetailDTO"></param>
        /// <param name="BIZTransactionType"></param>
        /// <param name="Item"></param>
        /// <param name="GenericDal2"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        private List<TFamDTO> FAMFormingForBulkAsset(MMHeadDTO MMHeadDTO, string documentnumber, MMDetailDTO MMDetailDTO, IList<BIZTransactionType> BIZTransactionType, Item Item, IGenericLazyLoadingFrameDAL GenericDal2, LoginDTO LoginDTO)
        {
            // Like FAMForming, this opens a separate DAL for the transaction type lookup, while
            // assets are saved through the caller's GenericDal2.
            IGenericLazyLoadingFrameDAL GenericLazy = null;
            try
            {
                List<TFamDTO> FamdtoList = new List<TFamDTO>();

                int ObjectiveHeaderId = new int();
                ObjectiveHeaderId = -1;

                List<BIZTransactionType> BIZTransactionTypeList = new List<BIZTransactionType>();

                GenericLazy = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);


                // This is the same selection as in FAMForming: the first entry's AssetPostType
                // picks the class id, an empty result throws, and the list is narrowed to the
                // login period and unit.
                if (BIZTransactionType.Count != 0)
                {

                    if (BIZTransactionType[0].AssetPostType == 1)
                    {
                        BIZTransactionTypeList = (List<BIZTransactionType>)GenericLazy.GetCondition<BIZTransactionType>("BIZTransactionTypeClassId", -1399999835, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.EqualTo, LoginDTO);
                        if (BIZTransactionTypeList.Count == 0)
                        {
                            throw new ValidationFaliedException("Biztransaction Type is not created for Asset Acquisition.");
                        }
                        BIZTransactionTypeList = BIZTransactionTypeList.FindAll(Poco => Poco.Period.Id == LoginDTO.WorkPeriodId && Poco.OrganizationUnit.Id == LoginDTO.WorkOUId);
                    }
                    if (BIZTransactionType[0].AssetPostType == 2)
                    {
                        BIZTransactionTypeList = (List<BIZTransactionType>)GenericLazy.GetCondition<BIZTransactionType>("BIZTransactionTypeClassId", -1399999832, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.EqualTo, LoginDTO);
                        if (BIZTransactionTypeList.Count == 0)
                        {
                            throw new ValidationFaliedException("Biztransaction Type is not created for Asset Retirement.");
                        }
                        BIZTransactionTypeList = BIZTransactionTypeList.FindAll(Poco => Poco.Period.Id == LoginDTO.WorkPeriodId && Poco.OrganizationUnit.Id == LoginDTO.WorkOUId);
                    }
                    if (BIZTransactionType[0].AssetPostType == 3)
                    {
                        BIZTransactionTypeList = (List<BIZTransactionType>)GenericLazy.GetCondition<BIZTransactionType>("BIZTransactionTypeClassId", -1399999831, Evrenia.FrameworkDAL.Criteria.CommonCriteria.OperationType.EqualTo, LoginDTO);
                        if (BIZTransactionTypeList.Count == 0)
                        {
                            throw new ValidationFaliedException("Biztransaction Type is not created for Asset Transfer.");
                        }
                        BIZTransactionTypeList = BIZTransactionTypeList.FindAll(Poco => Poco.Period.Id == LoginDTO.WorkPeriodId && Poco.OrganizationUnit.Id == LoginDTO.WorkOUId);
                    }
                }

                // A bulk line must carry lot details; with none, a ValidationFaliedException is
                // thrown before any asset is created.
                if (MMDetailDTO.MMLotDetailArray.Count != 0)
                {
                    // Each lot becomes its own asset and its own posting record, in lot order.
                    for (int Countlot = 0; Countlot < MMDetailDTO.MMLotDetailArray.Count; Countlot++)
                    {
                        TFamDTO objTFamDTO = new TFamDTO();

                        // Passing bulkornot 0 makes AssetFormingAndSave use the lot number as the
                        // asset batch and skip the ASSETID update, so the item keeps its prior
                        // asset link.
                        objTFamDTO.AssetId = AssetFormingAndSave(MMHeadDTO, documentnumber, MMDetailDTO, Item.AssetType.Id, Item, LoginDTO, GenericDal2, MMDetailDTO.MMLotDetailArray[Countlot].LotLotNumber, 0);
                        objTFamDTO.OUId = MMHeadDTO.OUId;
                        objTFamDTO.PeriodId = MMHeadDTO.MMHeadPeriodId;
                        objTFamDTO.AssetCode = MMDetailDTO.ItemCode;
                        objTFamDTO.AssetName = MMDetailDTO.ItemName;

                        // This code-and-name batch is overwritten by the lot number further down,
                        // so the lot number is what is stored.
                        string batch = MMDetailDTO.ItemCode + "-" + MMDetailDTO.ItemName;
                        if (batch.Length > 40)
                        {
                            batch = batch.Substring(batch.Length - 40);
                        }
                        objTFamDTO.TFamAssetBatch = batch;
                        objTFamDTO.TFamDisposeRemarks = "";
                        objTFamDTO.BizTransactionTypeId = BIZTransactionTypeList[0].Id;
                        objTFamDTO.TFamVoucherNumber = "";
                        objTFamDTO.ObjectHeaderTypeId = -1899997952;
                        objTFamDTO.ObjectTypeId = -1899997854;
                        objTFamDTO.ObjectHeaderId = MMHeadDTO.MMHeadId;
                        objTFamDTO.ObjectId = MMDetailDTO.MMDetailId;
                        objTFamDTO.TFamFamNumber = MMHeadDTO.MMHeadNumber;
                        objTFamDTO.TFamFamDate = MMHeadDTO.MMHeadDate;
                        objTFamDTO.TFamReferenceNumber = MMHeadDTO.MMHeadReferenceNumber;
                        objTFamDTO.TFamReferenceDate = MMHeadDTO.MMHeadReferenceDate;
                        objTFamDTO.TFamPartyReferenceNumber = MMHeadDTO.MMHeadPartyReferenceNumber;
                        objTFamDTO.TFamPartyReferenceDate = MMHeadDTO.MMHeadPartyReferenceDate;
                        objTFamDTO.PartyId = MMHeadDTO.PartyId;
                        objTFamDTO.PartyBranchId = MMHeadDTO.PartyBranchId;
                        objTFamDTO.StoreId = MMHeadDTO.StoreId;
                        objTFamDTO.InchargeId = MMHeadDTO.InchargeId;
                        objTFamDTO.TFamSLNo = MMDetailDTO.MMDetailSlNo;
                        objTFamDTO.ItemId = MMDetailDTO.ItemId;
                        objTFamDTO.SKUId = MMDetailDTO.SKUId;
                        objTFamDTO.TFamAssetRate = MMDetailDTO.MMDetailRateFC;
                        // Quantity comes from the lot rather than from the detail line.
                        objTFamDTO.TFamAssetQuantity = MMDetailDTO.MMLotDetailArray[Countlot].LotDetailGoodQuantity;
                        // Gross value is the lot quantity times the line rate, multiplied in
                        // decimal and converted back to double. Example: 4 units at rate 1250.25
                        // give 5001.0. Net is set equal to gross, so no line charges are applied
                        // here.
                        objTFamDTO.TFamAssetGrossValue = Convert.ToDouble(Convert.ToDecimal(MMDetailDTO.MMLotDetailArray[Countlot].LotDetailGoodQuantity) * Convert.ToDecimal(objTFamDTO.TFamAssetRate));
                        objTFamDTO.TFamAssetNetValue = objTFamDTO.TFamAssetGrossValue;
                        objTFamDTO.DepartmentId = -1;
                        objTFamDTO.TFamIsCapitalized = 1;
                        objTFamDTO.FamSave = 0;
                        objTFamDTO.TFamCOA = MMDetailDTO.MMDetailItemPostedCost;

                        objTFamDTO.TFamAssetBatch = MMDetailDTO.MMLotDetailArray[Countlot].LotLotNumber;

                        FamdtoList.Add(objTFamDTO);
                    }

                }
                else
                {
                    throw (new ValidationFaliedException("Lot Details is not passing for current document to post for FAM.."));
                }

                return FamdtoList;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                GenericLazy = null;
            }
        }

        /// <summary>
        /// Creates and saves one asset master row from a detail line and returns its new id. The
        /// batchname and bulkornot defaults select the single-asset case. GenericLazy is optional
        /// in the signature but is used for numbering, saving and the item update, so it must be
        /// supplied.
        /// </summary>
        private int AssetFormingAndSave(MMHeadDTO MMHeadDTO, string documentnumber, MMDetailDTO MMDetailDTO, int AssetTypeId, Item Item, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null, string batchname = "", int bulkornot = 1)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {
                // Requests one number from the "ASSET" series; its StartNumber becomes both the
                // asset's id and the return value.
                AutoNumberDTO ObjnumberDTO = GenericLazy.GetNumber(1, "ASSET", LoginDTO);

                AssetDTO ObjAssetDTO = new AssetDTO(); //Asset Create New Record
                ObjAssetDTO.AssetId = ObjnumberDTO.StartNumber;
                ObjAssetDTO.ItemId = MMDetailDTO.ItemId;
                ObjAssetDTO.UOMId = MMDetailDTO.TransactionUOMId;
                ObjAssetDTO.ItemId = MMDetailDTO.ItemId;
                ObjAssetDTO.AssetTypeId = AssetTypeId;
                ObjAssetDTO.AssetCode = MMDetailDTO.ItemCode;
                ObjAssetDTO.AssetName = MMDetailDTO.ItemName;
                // With bulkornot 1 the batch is code, hyphen and name cut to the last 40
                // characters, as in FAMForming. Otherwise the given batchname, such as a lot
                // number, is used as is and may be empty.
                if (bulkornot == 1)
                {
                    string batch = ObjAssetDTO.AssetCode + "-" + ObjAssetDTO.AssetName;
                    if (batch.Length > 40)
                    {
                        batch = batch.Substring(batch.Length - 40);
                    }
                    ObjAssetDTO.AssetBatch = batch;
                }
                else
                {
                    ObjAssetDTO.AssetBatch = batchname;
                }
                ObjAssetDTO.LocationId = -1;
                // Brand, model, category and subcategory come from the item and must be non-null
                // references; location, department, supplier and the other links are set to -1.
                ObjAssetDTO.BrandId = Item.ItemBrand.Id;
                ObjAssetDTO.ModelId = Item.Model.Id;
                ObjAssetDTO.CategoryId = Item.Category.Id;
                ObjAssetDTO.DepartmentId = -1;
                ObjAssetDTO.InchargeId = MMHeadDTO.InchargeId;
                ObjAssetDTO.MeterId = -1;
                ObjAssetDTO.MeterShareId = -1;
                ObjAssetDTO.ParameterMapId = -1;
                ObjAssetDTO.PartyBranchId = -1;
                ObjAssetDTO.SubCategoryId = Item.SubCategory.Id;
                ObjAssetDTO.SupplierId = -1;
                ObjAssetDTO.UOMId = MMDetailDTO.TransactionUOMId;
                ObjAssetDTO.ServiceProviderId = -1;
                // The document number is stored as the bill number, and the document date serves
                // as both the bill date and the purchase date.
                ObjAssetDTO.AssetBillNumber = documentnumber;
                ObjAssetDTO.AssetBillDate = MMHeadDTO.MMHeadDate;
                ObjAssetDTO.AssetPurchaseDate = MMHeadDTO.MMHeadDate;
                // The DTO is mapped to the Asset POCO, and the audit fields are then set on the
                // POCO: status 1, version 1, the login user and the current local time.
                var AssetPoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<Evrenia.FMDAL.Poco.Asset>(ObjAssetDTO);

                AssetPoco.SourceType = LoginDTO.SourceType;
                AssetPoco.Status = 1;
                AssetPoco.Version = 1;
                AssetPoco.CreatedById = LoginDTO.UserId;
                AssetPoco.CreatedOn = DateTime.Now;
                AssetPoco.ModifiedById = LoginDTO.UserId;
                AssetPoco.ModifiedOn = DateTime.Now;
                // The asset is saved through the caller's DAL; for bulk assets nothing further
                // happens before the id is returned.
                GenericLazy.Save<Evrenia.FMDAL.Poco.Asset>(AssetPoco, LoginDTO);


                if (bulkornot == 1)
                {
                    // Flushing first sends the pending asset insert to the database, so the raw
                    // SQL update that follows, which bypasses the session, runs after the asset
                    // row exists.
                    GenericLazy.SessionFlush();
                    
                    // Points the item's ASSETID at the new asset. Both values are integers, so the
                    // statement is built by plain concatenation. Later postings of this item read
                    // this id as its current asset.
                    string UpdateItemQuery = "UPDATE MITEM SET ASSETID=" + ObjnumberDTO.StartNumber.ToString() + " WHERE ITEMID=" + Item.Id.ToString();
                    GenericLazy.ExceuteUpdateQuery(UpdateItemQuery, LoginDTO);
                }

                return ObjnumberDTO.StartNumber;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

        /// <summary>
        /// Creates one vehicle record for the given vehicle number and returns its id; GenericLazy
        /// must be supplied despite its null default.
        /// </summary>
        public int VehicleFormAndSave(string VehicleNumber, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericLazy = null)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            try
            {

                // One number from the "VEHICLE" series supplies the id, the same way asset
                // creation uses the "ASSET" series.
                AutoNumberDTO ObjnumberDTO = GenericLazy.GetNumber(1, "VEHICLE", LoginDTO);

                VehicleDTO ObjvehicleDTO = new VehicleDTO(); //Vehicle Create New Record
                ObjvehicleDTO.VehicleId = ObjnumberDTO.StartNumber;
                ObjvehicleDTO.VehicleNumber = VehicleNumber;
                // Type, driver, transporter and asset links are all -1, so only the number
                // identifies the vehicle.
                ObjvehicleDTO.VehicleTypeId = -1;
                ObjvehicleDTO.DriverId = -1;
                ObjvehicleDTO.TransporterId = -1;
                ObjvehicleDTO.AssetId = -1;
                var vehiclepoco = CommonFunctionFrameDAL.GenericConversionDToToPoco<Evrenia.LogisticsDAL.Poco.Vehicle>(ObjvehicleDTO);

                // Unlike assets, the source type is fixed at 5 rather than taken from LoginDTO,
                // and no status is set.
                vehiclepoco.SourceType = 5;
                vehiclepoco.Version = 1;
                vehiclepoco.CreatedById = LoginDTO.UserId;
                vehiclepoco.ModifiedById = LoginDTO.UserId;
                vehiclepoco.CreatedOn = DateTime.Now;
                vehiclepoco.ModifiedOn = DateTime.Now;
                // Unlike the single-asset path, no SessionFlush is issued after this save.
                GenericLazy.Save<Evrenia.LogisticsDAL.Poco.Vehicle>(vehiclepoco, LoginDTO);
                return ObjnumberDTO.StartNumber;
            }
            catch (Exception ex)
            {

                throw (ex);
            }
            finally
            {
                CommonFunctionFrameDAL = null;
            }
        }

    }
}

/*
 * Business logic for labels: listing, loading, saving and deleting them, with read results
 * returned to callers as JSON strings. Saving is the heavy path. A label is mirrored as an item
 * record with an item-party link, and its needle, party and item-link detail rows get ids from an
 * auto-number block. Missing SKUs for each size and a stock row for the work store are then
 * created. Each write method opens one lazy-loading DAL from the login, sends all its saves and
 * queries through that instance, commits once at the end and rolls back in its catch before
 * rethrowing.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Label;
using TalraVia.Poco;
using TalraVia.CustomCode.Label;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.DBLevelSetting;
using Evrenia.GenericBusinessLayer;
using Evrenia.FrameworkDAL.DTO.Code;
using TalraVia.DTO.Item;
using TalraVia.CustomCode.Item;
using Evrenia.MMBLL.Item;
using Evrenia.FrameworkDAL.DTO.DBLevelSetting;
using Evrenia.AdminDAL.Poco;
using TalraVia.DTO.ItemParty;
using Evrenia.MMBLL.ItemParty;
using Evrenia.AccountsDAL.Poco;
using TalraVia.CustomCode.SKU;
using TalraVia.CustomCode.ItemStock;
using TalraVia.DTO.ItemStock;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.Criteria;
using CommonCriteria = Evrenia.FrameworkDAL.Criteria.CommonCriteria;

namespace Evrenia.MMBLL.Label
{
    using Color = TalraVia.Poco.Color;
    using DutyTable = TalraVia.Poco.DutyTable;
    using DutyTariff = TalraVia.Poco.DutyTariff;
    using ItemBrand = TalraVia.Poco.ItemBrand;
    using ItemCategory = TalraVia.Poco.ItemCategory;
    using ItemGroup = TalraVia.Poco.ItemGroup;
    using ItemStock = TalraVia.Poco.ItemStock;
    using ItemSubCategory = TalraVia.Poco.ItemSubCategory;
    using MProcessGroup = TalraVia.Poco.MProcessGroup;
    using MaterialAccount = TalraVia.Poco.MaterialAccount;
    using MaterialGroup = TalraVia.Poco.MaterialGroup;
    using Model = TalraVia.Poco.Model;
    using NestingPlan = TalraVia.Poco.NestingPlan;
    using Pack = TalraVia.Poco.Pack;
    using PriceCategory = TalraVia.Poco.PriceCategory;
    using Process = TalraVia.Poco.Process;
    using Routing = TalraVia.Poco.Routing;
    using SKU = TalraVia.Poco.SKU;
    using TaxTable = TalraVia.Poco.TaxTable;
    /// <summary>
    /// The only field is the event-log filler; every method builds its own DAL objects, so no
    /// per-call data is held on the instance between calls.
    /// </summary>
    public class LabelBLL : ILabelBLL
    {
        /// <summary>
        /// Builds the EventLogDTO passed with the label save or update in SaveLabel. The create and
        /// update paths pass the same numeric arguments and differ only in the message prefix.
        /// </summary>
        private IFillFrameDLLEventLogDTO Fill = new FillFrameDLLEventLogDTO();  

        /// <summary>
        /// Gets the select list label.
        /// </summary>
        /// <param name="CriteriaDTO">The criteria dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns></returns>
        public string GetSelectListLabel(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            // Uses the plain generic DAL rather than the lazy-loading one, so this method has no
            // Commit or Rollback.
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IEnumerable<LabelPicklistDTO> LabelPicklistDTOEnum = null;

            try
            {
                List<TalraVia.Poco.Label> Label = new List<TalraVia.Poco.Label>();
                // Loads labels matching the caller's criteria, fetching just the Id, Code and Name
                // fields that the picklist DTOs are built from.
                Label = GenericDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Label>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);
                LabelPicklistDTOEnum = CommonFunctionDAL.GenericConversionPocoListToPicklist<LabelPicklistDTO>(Label);
                // The picklist sequence is serialized to a JSON string for the caller; any
                // exception from loading, conversion or serialization goes through the catch and
                // is rethrown.
                return CommonFunctionDAL.SerializeJson<IEnumerable<LabelPicklistDTO>>(LabelPicklistDTOEnum);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                GenericDAL = null;
                CommonFunctionDAL = null;
                LabelPicklistDTOEnum = null;
            }

        }

        /// <summary>
        /// Saves the label.
        /// </summary>
        /// <param name="LabelDTO">The label dto.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns></returns>
        public int SaveLabel(LabelDTO LabelDTO, LoginDTO LoginDTO)
        {
            // Main transaction for the whole save. The item, item party, label with details, SKUs
            // and stock row all go through this instance and become durable together at the final
            // Commit.
            IGenericLazyLoadingFrameDAL GenericLazzyLoadingDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            IDBLevelSettingDAL RefCountryDAL = new DBLevelSettingDAL();
            IGenericBusinessBLL GenericBusinessBLL = new GenericBusinessBLL();
            ICommonFunctionFrameDAL ICommonFunctionDAL = new CommonFunctionFrameDAL();
            // Second DAL, created only on the update path to read the label's stored party before
            // it is overwritten. It is committed right after that read, separately from the main
            // transaction.
            IGenericLazyLoadingFrameDAL GenericNhibernateDAL = null;
            try
            {
                // Auto-number count is one slot for the label header plus one per detail row.
                // Example: 3 needles, 2 parties and 1 item link give 1 + 2 + 3 + 1 = 7.
                int count = 1;
                GenericLazzyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                TalraVia.Poco.Label _Label = CommonFunctionDAL.GenericConversionDToToPoco<TalraVia.Poco.Label>(LabelDTO);
                // The POCO's detail lists are reset to empty here and refilled from the DTO arrays
                // below, after each row has been given its ids.
                _Label.LabelNeedleDetailArray = new List<LabelNeedle>();
                _Label.LabelPartyDetailArray = new List<LabelParty>();
                _Label.ItemLinkDetailArray = new List<TalraVia.Poco.ItemLink>();

                // The incoming id is kept because _Label.Id is overwritten later. An id of 0 marks
                // a new label and selects the create paths further down.
                int id = _Label.Id;
                // These Count reads require all three DTO detail arrays to be non-null, even when
                // they are empty.
                count = count + LabelDTO.LabelPartyDetailArray.Count;
                count = count + LabelDTO.LabelNeedleDetailArray.Count;
                count = count + LabelDTO.ItemLinkDetailArray.Count;

                // First number block for "LABEL". Its StartNumber becomes the header id for a new
                // label; the detail ids come from a second block requested after the item is
                // saved.
                AutoNumberDTO AutoNumberDTOLabelDetail = GenericLazzyLoadingDAL.GetNumber(count, "LABEL", LoginDTO);

                if (_Label.Id == 0)
                {
                    // An existing label keeps the id from the DTO. For a new label this
                    // provisional id is later replaced by the id returned when the mirror item is
                    // saved, so new labels end up sharing their id with that item.
                    _Label.Id = AutoNumberDTOLabelDetail.StartNumber;
                }

                // Standard LABEL fields are applied after DTO conversion and id assignment. Code
                // is then forced to DesignNo, and that value feeds the item's Code, ShortName and
                // the duplicate check.
                _Label = GenericLazzyLoadingDAL.StandardFieldAssiging<TalraVia.Poco.Label>("LABEL", _Label, LoginDTO, true);
                _Label.Code = _Label.DesignNo;

                #region New mm item

                // Item record that represents this label. It is saved only for a new label, but
                // the item-party built alongside it is also reused when an existing label's party
                // changes.
                TalraVia.Poco.Item objItemDTO = new TalraVia.Poco.Item();

                List<DBLevelSettingDTO> lstyarncalltype = RefCountryDAL.GetYarnCalculationType(LoginDTO);
                // Exactly one yarn-calculation setting row must exist. Zero or several rows abort
                // the save with NotAcceptableException before anything is written.
                if (lstyarncalltype.Count != 1)
                {
                    throw new NotAcceptableException(ExceptionMessages.UNIB0068);
                }
                // This CodeCategoryId is overwritten further down by the CodeDefineId read from
                // the cached code-define JSON, so that later value is the one saved.
                objItemDTO.CodeCategoryId = lstyarncalltype[0].LabelCodeDefineId;
                // GetGenericId returns the code-define record as a JSON string, which is
                // deserialized into a CodeDefineDTO on the next lines.
                string strCodeDefineCacheId = GenericBusinessBLL.GetGenericId("CODEDEFINE", lstyarncalltype[0].LabelCodeDefineId, LoginDTO);
                CodeDefineDTO objCodeDefineDTO = new CodeDefineDTO();
                objCodeDefineDTO = ICommonFunctionDAL.JsonDeserializerString<CodeDefineDTO>(strCodeDefineCacheId);
                // Standard fields are assigned before the explicit values below, so any field set
                // again below ends up with the value set below.
                objItemDTO = GenericLazzyLoadingDAL.StandardFieldAssiging<TalraVia.Poco.Item>("ITEM", objItemDTO, LoginDTO, true);
                objItemDTO.Status = 1;
                // The item's identity mirrors the label: Code and ShortName take the label code
                // (its DesignNo), and Name and Description take the label name.
                objItemDTO.Code = _Label.Code;
                objItemDTO.Name = _Label.Name;
                objItemDTO.ShortName = _Label.Code;
                objItemDTO.Id = 0;
                objItemDTO.Description = _Label.Name;
                objItemDTO.DrawingNumber = "1";
                objItemDTO.CatalogueNumber = "1";
                objItemDTO.PricingReferenceNumber = "1";
                objItemDTO.Version = _Label.Version;
                // The reference fields below are each loaded by id through the main DAL. ItemType,
                // PurchaseUOM, StockUOM, DefaultPack and MaterialAccount are assigned more than
                // once in this block, and the last assignment is the one saved.
                objItemDTO.SourceType = 5;
                objItemDTO.VatCommodity = GenericLazzyLoadingDAL.Get<Evrenia.FrameworkDAL.Poco.Gcm.Gcm>(-1, LoginDTO);
                objItemDTO.CodeCategoryId = objCodeDefineDTO.CodeDefineId;

                objItemDTO.Category = GenericLazzyLoadingDAL.Get<ItemCategory>(-1, LoginDTO);
                objItemDTO.SubCategory = GenericLazzyLoadingDAL.Get<ItemSubCategory>(-1, LoginDTO); ;
                objItemDTO.MaterialAccount = GenericLazzyLoadingDAL.Get<MaterialAccount>(-1, LoginDTO);
                // This ItemType value does not survive, because ItemType is assigned again later
                // in the block.
                objItemDTO.ItemType = GenericLazzyLoadingDAL.Get<Evrenia.FrameworkDAL.Poco.Gcm.Gcm>(-1799999989, LoginDTO);
                objItemDTO.PurchaseUOM = GenericLazzyLoadingDAL.Get<Evrenia.FrameworkDAL.Poco.UOM.UOM>(-1, LoginDTO);
                objItemDTO.StockUOM = GenericLazzyLoadingDAL.Get<Evrenia.FrameworkDAL.Poco.UOM.UOM>(-1, LoginDTO);
                objItemDTO.DefaultPack = GenericLazzyLoadingDAL.Get<Pack>(-1, LoginDTO);
                objItemDTO.IsProcessApplicable = 1;
                objItemDTO.IsStyleApplicable = 1;
                objItemDTO.IsColorApplicable = 0;
                objItemDTO.IsSizeApplicable = 0;
                objItemDTO.IsMakeApplicable = 1;
                objItemDTO.IsPricePointApplicable = 1;
                objItemDTO.IsGradeApplicable = 1;
                objItemDTO.IsSeasonApplicable = 1;
                objItemDTO.LastPurchaseRate = 1;
                objItemDTO.PurchaseCurrency = GenericLazzyLoadingDAL.Get<Currency>(-1, LoginDTO);
                objItemDTO.LastPurchaseCurrency = GenericLazzyLoadingDAL.Get<Currency>(-1, LoginDTO);
                objItemDTO.ItemType = GenericLazzyLoadingDAL.Get<Evrenia.FrameworkDAL.Poco.Gcm.Gcm>(-1, LoginDTO);
                objItemDTO.DutyFormType = GenericLazzyLoadingDAL.Get<Evrenia.FrameworkDAL.Poco.Gcm.Gcm>(-1, LoginDTO);
                objItemDTO.PlanningGroup = GenericLazzyLoadingDAL.Get<Evrenia.FrameworkDAL.Poco.Gcm.Gcm>(-1, LoginDTO);
                objItemDTO.ItemGroup = GenericLazzyLoadingDAL.Get<ItemGroup>(-1, LoginDTO);
                objItemDTO.ItemBrand = GenericLazzyLoadingDAL.Get<ItemBrand>(-1, LoginDTO);
                objItemDTO.Model = GenericLazzyLoadingDAL.Get<Model>(-1, LoginDTO);
                objItemDTO.PriceCategory = GenericLazzyLoadingDAL.Get<PriceCategory>(-1, LoginDTO);
                objItemDTO.MaterialGroup = GenericLazzyLoadingDAL.Get<MaterialGroup>(-1, LoginDTO);
                objItemDTO.ProcessGroup = GenericLazzyLoadingDAL.Get<MProcessGroup>(-1, LoginDTO);
                objItemDTO.ParameterSet = GenericLazzyLoadingDAL.Get<Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet>(-1, LoginDTO);
                objItemDTO.DefaultSKU = GenericLazzyLoadingDAL.Get<SKU>(-1, LoginDTO);

                objItemDTO.PurchaseUOM = GenericLazzyLoadingDAL.Get<Evrenia.FrameworkDAL.Poco.UOM.UOM>(-1, LoginDTO);
                objItemDTO.StockUOM = GenericLazzyLoadingDAL.Get<Evrenia.FrameworkDAL.Poco.UOM.UOM>(-1, LoginDTO);
                objItemDTO.UOMSet = GenericLazzyLoadingDAL.Get<Evrenia.FrameworkDAL.Poco.UOM.UOMSet>(-1, LoginDTO);

                objItemDTO.PackSet = GenericLazzyLoadingDAL.Get<PackSet>(-1, LoginDTO);
                objItemDTO.DefaultPack = GenericLazzyLoadingDAL.Get<Pack>(-1, LoginDTO);
                objItemDTO.QualityParameterSet = GenericLazzyLoadingDAL.Get<Evrenia.FrameworkDAL.Poco.Parameter.ParameterSet>(-1, LoginDTO);
                objItemDTO.LinkItem = GenericLazzyLoadingDAL.Get<TalraVia.Poco.Item>(-1, LoginDTO);
                objItemDTO.TaxTable = GenericLazzyLoadingDAL.Get<TaxTable>(-1, LoginDTO);
                objItemDTO.Planner = GenericLazzyLoadingDAL.Get<Evrenia.PayrollDAL.Poco.Employee>(-1, LoginDTO);
                objItemDTO.ProcurmentIncharge = GenericLazzyLoadingDAL.Get<Evrenia.PayrollDAL.Poco.Employee>(-1, LoginDTO);
                objItemDTO.Routing = GenericLazzyLoadingDAL.Get<Routing>(-1, LoginDTO);
                objItemDTO.DutyTariff = GenericLazzyLoadingDAL.Get<DutyTariff>(-1, LoginDTO);
                objItemDTO.DutyTable = GenericLazzyLoadingDAL.Get<DutyTable>(-1, LoginDTO);
                objItemDTO.RawMaterialItem = GenericLazzyLoadingDAL.Get<TalraVia.Poco.Item>(-1, LoginDTO);
                SKU objRawMaterialSku = GenericLazzyLoadingDAL.Get<SKU>(-1, LoginDTO);
                objItemDTO.RawMaterialSKU = objRawMaterialSku;
                objItemDTO.NestingPlan = GenericLazzyLoadingDAL.Get<NestingPlan>(-1, LoginDTO);
                objItemDTO.ConversionFactor = 1;
                objItemDTO.SizeSetDetail = GenericLazzyLoadingDAL.Get<SizeSetDetail>(-1, LoginDTO);
                objItemDTO.Color = GenericLazzyLoadingDAL.Get<Color>(-1, LoginDTO);
                objItemDTO.BOMTolleranceValue = 0;
                objItemDTO.CallSet = GenericLazzyLoadingDAL.Get<Evrenia.CRMDAL.Poco.CallSet>(-1, LoginDTO);

                objItemDTO.SamplesPercentage = 0;
                objItemDTO.QualityPlanReferenceNo = "0";

                // Picks a GST tariff from MDUTYTARIFF, excluding id -1. If at least one row
                // exists, the first returned row is used; the query has no ORDER BY, so the
                // database decides which row comes first. Otherwise the -1 record is loaded.
                string strSelectQueryDutytariff = "select a.DUTYTARIFFID as DutyTariffId from MDUTYTARIFF a where  1=1 and a.DUTYTARIFFID<>-1";
                List<TalraVia.DTO.DutyTariff.DutyTariffDTO> lstdutytariffid = GenericLazzyLoadingDAL.ExceuteSelectQuery<TalraVia.DTO.DutyTariff.DutyTariffDTO>(strSelectQueryDutytariff, LoginDTO);
                if (lstdutytariffid.Count > 0)
                {
                    objItemDTO.GSTTariff = GenericLazzyLoadingDAL.Get<DutyTariff>(lstdutytariffid[0].DutyTariffId, LoginDTO);
                }
                else
                {
                    objItemDTO.GSTTariff = GenericLazzyLoadingDAL.Get<DutyTariff>(-1, LoginDTO);

                }
                // Same selection rule for the GST table from MDUTYTABLE: the first row other than
                // -1 if any exist, else the -1 record.
                string strSelectQueryDutytabale = "select a.DUTYTABLEID as DutyTableId from MDUTYTABLE a where  1=1 and a.DUTYTABLEID<>-1";
                List<TalraVia.DTO.DutyTable.DutyTableDTO> lstdutytableid = GenericLazzyLoadingDAL.ExceuteSelectQuery<TalraVia.DTO.DutyTable.DutyTableDTO>(strSelectQueryDutytabale, LoginDTO);
                if (lstdutytableid.Count > 0)
                {
                    objItemDTO.GSTTable = GenericLazzyLoadingDAL.Get<DutyTable>(lstdutytableid[0].DutyTableId, LoginDTO);
                }
                else
                {
                    objItemDTO.GSTTable = GenericLazzyLoadingDAL.Get<DutyTable>(-1, LoginDTO);

                }


                // Same rule for the material account. The result replaces the MaterialAccount
                // assigned near the top of the block.
                string strSelectQueryMaterialAccount = "select a.MATERIALACCOUNTID as MaterialAccountId from MMATERIALACCOUNT a where 1=1 and a.MATERIALACCOUNTID<>-1";
                List<TalraVia.DTO.MaterialAccount.MaterialAccountDTO> lstMaterialAccountid = GenericLazzyLoadingDAL.ExceuteSelectQuery<TalraVia.DTO.MaterialAccount.MaterialAccountDTO>(strSelectQueryMaterialAccount, LoginDTO);
                if (lstMaterialAccountid.Count > 0)
                {
                    objItemDTO.MaterialAccount = GenericLazzyLoadingDAL.Get<MaterialAccount>(lstMaterialAccountid[0].MaterialAccountId, LoginDTO);
                }
                else
                {
                    objItemDTO.MaterialAccount = GenericLazzyLoadingDAL.Get<MaterialAccount>(-1, LoginDTO);
                }

                // The label must carry a Party; a null Party throws here, and the catch rolls
                // back. The loaded party's Code and Name become the item-party's Code and Name.
                Party objpartytyepe = GenericLazzyLoadingDAL.Get<Party>(_Label.Party.Id, LoginDTO);
                TalraVia.Poco.ItemParty objitempartydto = new TalraVia.Poco.ItemParty();
                objitempartydto.Id = 0;
                objitempartydto.Code = objpartytyepe.Code;
                objitempartydto.Name = objpartytyepe.Name;
                objitempartydto.Party = _Label.Party;
                objitempartydto.LeadDays = 0;
                objitempartydto.LotSize = 0;
                // The item-party row points at the same raw-material SKU object that was put on
                // the item.
                objitempartydto.Sku = objRawMaterialSku;
                objitempartydto.Process = GenericLazzyLoadingDAL.Get<Process>(-1, LoginDTO);
                objitempartydto.MOQ = 0;
                objitempartydto.PartyStatus = 0;
                objitempartydto.QualityRank = 0;
                objitempartydto.DeliveryRank = 0;
                objitempartydto.RateRank = 0;
                objitempartydto.OverAllRank = 0;
                objitempartydto.SharePercentage = 0;
                objitempartydto.Type = 0;

                #endregion

                // Create path only: reject duplicates, then save the mirror item and its
                // item-party row, with the main DAL instance passed into both saves.
                if (id == 0)
                {

                    IItemDAL itemDAL = new ItemDAL();
                    List<ItemPickListDTONew> objitempikdto = new List<ItemPickListDTONew>();
                    List<AttributesCriteriaDTO> lstAttributesCriteria = new List<AttributesCriteriaDTO>();
                    List<SectionCriteriaDTO> lstSectionCriteriaDTO = new List<SectionCriteriaDTO>();
                    CriteriaDTO objcrit = new CriteriaDTO();
                    AttributesCriteriaDTO objAttributesCriteriaDTO = new AttributesCriteriaDTO();
                    objAttributesCriteriaDTO = new AttributesCriteriaDTO();
                    // Duplicate test: item picklist rows whose Name is LIKE the label name AND
                    // whose ShortName is LIKE the label code. Both attributes sit in one AND
                    // section.
                    objAttributesCriteriaDTO.FieldName = "Name";
                    objAttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.LIKE;
                    objAttributesCriteriaDTO.FieldValue = _Label.Name;
                    objAttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    lstAttributesCriteria.Add(objAttributesCriteriaDTO);
                    objAttributesCriteriaDTO = new AttributesCriteriaDTO();
                    objAttributesCriteriaDTO.FieldName = "ShortName";
                    objAttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.LIKE;
                    objAttributesCriteriaDTO.FieldValue = _Label.Code;
                    objAttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                    lstAttributesCriteria.Add(objAttributesCriteriaDTO);
                    SectionCriteriaDTO objSectionCriteriaDTO = new SectionCriteriaDTO();
                    objSectionCriteriaDTO.AttributesCriteriaList = lstAttributesCriteria;
                    objSectionCriteriaDTO.OperationType = CriteriaDTO.SectionOperationType.AND;
                    lstSectionCriteriaDTO.Add(objSectionCriteriaDTO);
                    objcrit.SectionCriteriaList = lstSectionCriteriaDTO;
                    objitempikdto = itemDAL.GetItemPicklist(objcrit, LoginDTO);
                    // Any match aborts with NotFoundException carrying UNIB0075, before the item
                    // or the label is written.
                    if (objitempikdto.Count > 0)
                    {
                        throw new NotFoundException(ExceptionMessages.UNIB0075);
                    }
                    IItemBLL itemBLL = new ItemBLL();
                    ItemDTO objitemdto = CommonFunctionDAL.GenericConversionPocoToDTo<ItemDTO>(objItemDTO);
                    // The label takes the id returned by saving the item, replacing the number
                    // from the first LABEL block.
                    _Label.Id = itemBLL.Save(objitemdto, LoginDTO, GenericLazzyLoadingDAL);
                    IItemPartyBLL itempartyBLL = new ItemPartyBLL();
                    ItemPartyDTO objpartydto = CommonFunctionDAL.GenericConversionPocoToDTo<ItemPartyDTO>(objitempartydto);
                    // The new item id and an ItemPartyId of 0 tie the party row to the item just
                    // saved.
                    objpartydto.ItemId = _Label.Id;
                    objpartydto.ItemPartyId = 0;
                    itempartyBLL.SaveItemParty(objpartydto, LoginDTO, GenericLazzyLoadingDAL);

                }
                // A second LABEL block of the same count is requested. Every detail id below comes
                // from this block's StartNumber, not from the block used for the header.
                AutoNumberDTOLabelDetail = GenericLazzyLoadingDAL.GetNumber(count, "LABEL", LoginDTO);
                // k is the running offset past rows already numbered. j records how many rows the
                // previous loop handled: i + 1 after its last pass, or 0 if its list was empty.
                int k = 0, j = 0;

                #region Neddle Detail

                for (int i = 0; i < LabelDTO.LabelNeedleDetailArray.Count; i++)
                {
                    // The DTO row itself is updated, so the JSON logged later also carries the
                    // label id and the assigned ids.
                    LabelDTO.LabelNeedleDetailArray[i].LabelId = _Label.Id;
                    // Ids start at StartNumber + 1, so the block's first number is skipped.
                    // Example with StartNumber 500 and 3 needles: ids 501, 502 and 503, after
                    // which k becomes 3.
                    LabelDTO.LabelNeedleDetailArray[i].LabelNeedleId = AutoNumberDTOLabelDetail.StartNumber + k + i + 1;
                    // Combo and pantone are blanked on every needle row before conversion,
                    // discarding whatever the caller sent.
                    LabelDTO.LabelNeedleDetailArray[i].LabelNeedleCombo = "";
                    LabelDTO.LabelNeedleDetailArray[i].LabelNeedlePantone = "";
                    LabelNeedle objLabelDetail = CommonFunctionDAL.GenericConversionDToToPoco<LabelNeedle>(LabelDTO.LabelNeedleDetailArray[i]);
                    _Label.LabelNeedleDetailArray.Add(objLabelDetail);

                    j = i + 1;
                }

                k = k + j;

                #endregion

                #region ScalOut Detail

                j = 0;
                for (int i = 0; i < LabelDTO.LabelPartyDetailArray.Count; i++)
                {
                    LabelDTO.LabelPartyDetailArray[i].LabelId = _Label.Id;
                    // Party rows continue after the needles. Continuing the example with 2 parties
                    // and k = 3: ids 504 and 505, after which k becomes 5.
                    LabelDTO.LabelPartyDetailArray[i].LabelPartyId = AutoNumberDTOLabelDetail.StartNumber + k + i + 1;
                    LabelParty objScaleout = CommonFunctionDAL.GenericConversionDToToPoco<LabelParty>(LabelDTO.LabelPartyDetailArray[i]);
                    _Label.LabelPartyDetailArray.Add(objScaleout);
                    j = i + 1;
                }

                k = k + j;

                #endregion

                #region ItemLink Detail

                j = 0;
                for (int i = 0; i < LabelDTO.ItemLinkDetailArray.Count; i++)
                {
                    // Item-link rows use the label id as ItemId and continue the sequence, so with
                    // k = 5 a single link gets 506. No offset update follows because this is the
                    // last detail list.
                    LabelDTO.ItemLinkDetailArray[i].ItemId = _Label.Id;
                    LabelDTO.ItemLinkDetailArray[i].ItemLinkId = AutoNumberDTOLabelDetail.StartNumber + k + i + 1;
                    TalraVia.Poco.ItemLink objItemLink = CommonFunctionDAL.GenericConversionDToToPoco<TalraVia.Poco.ItemLink>(LabelDTO.ItemLinkDetailArray[i]);
                    _Label.ItemLinkDetailArray.Add(objItemLink);
                }

                #endregion


                // Serialized after the loops, so the logged JSON includes the ids just written
                // into the DTO rows.
                string strDynamicData = CommonFunctionDAL.SerializeJson<LabelDTO>(LabelDTO);

                // New labels are inserted with Save. Existing labels have their old detail rows
                // removed first and are then written with SaveOrUpdateGeneric.
                if (id == 0)
                {
                    EventLogDTO objLogDTO = Fill.FillEventLog("Save Lable with Name>>" + LabelDTO.LabelName, "", -1, LoginDTO.UserId, "", "", strDynamicData, LoginDTO.MachineIP, -1399999806, -1, -1, -1, -1, -1, LoginDTO);
                    GenericLazzyLoadingDAL.Save<TalraVia.Poco.Label>(_Label, LoginDTO, objLogDTO);
                }
                else
                {
                    ILabelDAL objLabelsDAL = new LabelDAL();
                    // LabelDAL returns delete query text for the label's detail rows. It runs in
                    // the main transaction before the rebuilt detail lists are written.
                    string strDeleteDetailQuery = objLabelsDAL.DeleteLabelDetail(_Label.Id, LoginDTO);

                    // The delete text is executed only when the login's database type is not
                    // Oracle; on Oracle this step is skipped here.
                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.ORACLE)
                    {
                        GenericLazzyLoadingDAL.ExceuteUpdateQuery(strDeleteDetailQuery, LoginDTO);
                    }
                    GenericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    // Reads the stored label through the separate DAL to get the party it had
                    // before this update. Party must be non-null on the stored record.
                    TalraVia.Poco.Label objOldLabel = GenericNhibernateDAL.Get<TalraVia.Poco.Label>(_Label.Id, LoginDTO);
                    int intOldPartyId = objOldLabel.Party.Id;
                    GenericNhibernateDAL.Commit();

                    // If the party is unchanged, only the label is updated. If it changed, an
                    // item-party row for the new party is first saved against the label id, and
                    // then the label is updated with the same log text.
                    if (_Label.Party.Id == intOldPartyId)
                    {
                        EventLogDTO objLogDTO = Fill.FillEventLog("Update Lable with Name>>" + LabelDTO.LabelName, "", -1, LoginDTO.UserId, "", "", strDynamicData, LoginDTO.MachineIP, -1399999806, -1, -1, -1, -1, -1, LoginDTO);
                        GenericLazzyLoadingDAL.SaveOrUpdateGeneric(_Label, LoginDTO, objLogDTO);
                    }
                    else
                    {
                        IItemPartyBLL itempartyBLL = new ItemPartyBLL();
                        // Reuses the item-party built above, whose Code, Name and Party come from
                        // the label's new party.
                        ItemPartyDTO objpartydto = CommonFunctionDAL.GenericConversionPocoToDTo<ItemPartyDTO>(objitempartydto);
                        objpartydto.ItemId = _Label.Id;
                        objpartydto.ItemPartyId = 0;
                        itempartyBLL.SaveItemParty(objpartydto, LoginDTO, GenericLazzyLoadingDAL);

                        EventLogDTO objLogDTO = Fill.FillEventLog("Update Lable with Name>>" + LabelDTO.LabelName, "", -1, LoginDTO.UserId, "", "", strDynamicData, LoginDTO.MachineIP, -1399999806, -1, -1, -1, -1, -1, LoginDTO);
                        GenericLazzyLoadingDAL.SaveOrUpdateGeneric(_Label, LoginDTO, objLogDTO);
                    }


                }

                // A SizeSetId of -1 skips SKU generation. Otherwise each detail of that size set
                // gets a SKU for this item unless one already exists.
                if (LabelDTO.SizeSetId != -1)
                {
                    IList<SizeSetDetail> objdet = GenericLazzyLoadingDAL.GetCondition<SizeSetDetail>("SizeSet.Id", LabelDTO.SizeSetId, CommonCriteria.OperationType.EQ, LoginDTO, 0, 0);
                    ISKUDAL iskudal = new SKUDAL();
                    if (objdet.Count > 0)
                    {
                        for (int i = 0; i < objdet.Count; i++)
                        {
                            List<AttributesCriteriaDTO> lstAttributesCriteria = new List<AttributesCriteriaDTO>();
                            List<SectionCriteriaDTO> lstSectionCriteriaDTO = new List<SectionCriteriaDTO>();
                            CriteriaDTO objcrit = new CriteriaDTO();
                            AttributesCriteriaDTO objAttributesCriteriaDTO = new AttributesCriteriaDTO();
                            List<SKUDTO> lstskudto = new List<SKUDTO>();
                            objAttributesCriteriaDTO = new AttributesCriteriaDTO();
                            // Per-size existence check: SKUs with this ItemId and a SizeId equal
                            // to the size-set detail's Id.
                            objAttributesCriteriaDTO.FieldName = "ItemId";
                            objAttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EQ;
                            objAttributesCriteriaDTO.FieldValue = _Label.Id;
                            objAttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                            lstAttributesCriteria.Add(objAttributesCriteriaDTO);
                            objAttributesCriteriaDTO = new AttributesCriteriaDTO();
                            objAttributesCriteriaDTO.FieldName = "SizeId";
                            objAttributesCriteriaDTO.OperationType = CriteriaDTO.OperationType.EQ;
                            objAttributesCriteriaDTO.FieldValue = objdet[i].Id;
                            objAttributesCriteriaDTO.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                            lstAttributesCriteria.Add(objAttributesCriteriaDTO);
                            SectionCriteriaDTO objSectionCriteriaDTO = new SectionCriteriaDTO();
                            objSectionCriteriaDTO.AttributesCriteriaList = lstAttributesCriteria;
                            objSectionCriteriaDTO.OperationType = CriteriaDTO.SectionOperationType.AND;
                            lstSectionCriteriaDTO.Add(objSectionCriteriaDTO);
                            objcrit.SectionCriteriaList = lstSectionCriteriaDTO;
                            lstskudto = iskudal.GetSKUList(objcrit, LoginDTO);
                            if (lstskudto.Count == 0)
                            {
                                // Each missing SKU takes its own single number from the SKU
                                // sequence, so a size set with 4 missing sizes draws 4 numbers.
                                AutoNumberDTO SKUAutoNumber = GenericLazzyLoadingDAL.GetNumber(1, "SKU", LoginDTO);
                                SKUDTO objsku = new SKUDTO();
                                objsku.SKUId = SKUAutoNumber.StartNumber;
                                objsku.ItemId = _Label.Id;
                                objsku.ProcessId = -1;
                                // Code and name are DesignNo + "/" + Size, cut to 15 and 50
                                // characters. Example: DesignNo "AB-1234567890" (13 chars) and
                                // Size "XL" give "AB-1234567890/XL" (16 chars), so the code
                                // becomes "AB-1234567890/X" while the name keeps all 16.
                                string no = _Label.DesignNo + "/" + objdet[i].Size;
                                string name = _Label.DesignNo + "/" + objdet[i].Size;
                                objsku.SKUCode = (no.Length > 15) ? no.Substring(0, 15) : no;
                                objsku.SKUName = (name.Length > 50) ? name.Substring(0, 50) : name;
                                objsku.CountId = -1;
                                objsku.ColorId = -1;
                                objsku.BrandId = -1;
                                objsku.SKUEnds = 0;
                                objsku.SKUHeight = 0;
                                objsku.SKUPick = 0;
                                objsku.SKUPricePoint = "NONE";
                                objsku.SKUReed = 0;
                                objsku.SKUSeason = "NONE";
                                objsku.SKUSizeId = objdet[i].Id;
                                objsku.SKUSKULength = 0;
                                objsku.SKUSKUWeight = 0;
                                objsku.SKUSpecs = "NONE";
                                objsku.SKUStyleId = -1;
                                objsku.SKUThickness = 0;
                                objsku.SKUWidth = 0;
                                SKU objsku1 = ICommonFunctionDAL.GenericConversionDToToPoco<SKU>(objsku);
                                // Standard fields are filled after conversion from the DTO and
                                // before the save, the same order used for the label header.
                                objsku1 = GenericLazzyLoadingDAL.StandardFieldAssiging<SKU>("SKU", objsku1, LoginDTO, true);
                                GenericLazzyLoadingDAL.Save<SKU>(objsku1, LoginDTO);
                            }
                        }
                    }
                }
                ///itemstock
                IItemStockDAL itemstockDAL = new ItemStockDAL();
                // Stock check for a row for this item in the login's work store and work OU. The
                // three EQ conditions are joined with AND in one section.
                List<AttributesCriteriaDTO> lstAttributesCriteriaitemstock = new List<AttributesCriteriaDTO>();
                List<SectionCriteriaDTO> lstSectionCriteriaDTOitemstock = new List<SectionCriteriaDTO>();
                CriteriaDTO objcrititemstock = new CriteriaDTO();
                AttributesCriteriaDTO objAttributesCriteriaDTOitemstock = new AttributesCriteriaDTO();
                List<ItemStockReportDTO> lstitemstock = new List<ItemStockReportDTO>();
                objAttributesCriteriaDTOitemstock = new AttributesCriteriaDTO();
                objAttributesCriteriaDTOitemstock.FieldName = "ItemId";
                objAttributesCriteriaDTOitemstock.OperationType = CriteriaDTO.OperationType.EQ;
                objAttributesCriteriaDTOitemstock.FieldValue = _Label.Id;
                objAttributesCriteriaDTOitemstock.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                lstAttributesCriteriaitemstock.Add(objAttributesCriteriaDTOitemstock);
                objAttributesCriteriaDTOitemstock = new AttributesCriteriaDTO();
                objAttributesCriteriaDTOitemstock.FieldName = "StoreId";
                objAttributesCriteriaDTOitemstock.OperationType = CriteriaDTO.OperationType.EQ;
                objAttributesCriteriaDTOitemstock.FieldValue = LoginDTO.WorkStoreId;
                objAttributesCriteriaDTOitemstock.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                lstAttributesCriteriaitemstock.Add(objAttributesCriteriaDTOitemstock);
                objAttributesCriteriaDTOitemstock = new AttributesCriteriaDTO();
                objAttributesCriteriaDTOitemstock.FieldName = "OUId";
                objAttributesCriteriaDTOitemstock.OperationType = CriteriaDTO.OperationType.EQ;
                objAttributesCriteriaDTOitemstock.FieldValue = LoginDTO.WorkOUId;
                objAttributesCriteriaDTOitemstock.JoinType = CriteriaDTO.AttributeJoinOperationType.AND;
                lstAttributesCriteriaitemstock.Add(objAttributesCriteriaDTOitemstock);
                SectionCriteriaDTO objSectionCriteriaDTOitemstock = new SectionCriteriaDTO();
                objSectionCriteriaDTOitemstock.AttributesCriteriaList = lstAttributesCriteriaitemstock;
                objSectionCriteriaDTOitemstock.OperationType = CriteriaDTO.SectionOperationType.AND;
                lstSectionCriteriaDTOitemstock.Add(objSectionCriteriaDTOitemstock);
                objcrititemstock.SectionCriteriaList = lstSectionCriteriaDTOitemstock;
                lstitemstock = itemstockDAL.GetItemStockReport(-1, -1, objcrititemstock, LoginDTO);
                if (lstitemstock.Count == 0)
                {
                    // A stock row is created only when none matches. It is numbered from the
                    // ITEMSTOCK sequence, placed in the work store, marked critical, and given
                    // zero ItemStockRol and zero on-hand.
                    AutoNumberDTO SKUAutoNumberitemstock = GenericLazzyLoadingDAL.GetNumber(1, "ITEMSTOCK", LoginDTO);
                    ItemStockDTO objitemstockdto = new ItemStockDTO();
                    objitemstockdto.ItemStockId = SKUAutoNumberitemstock.StartNumber;
                    objitemstockdto.ItemId = _Label.Id;
                    objitemstockdto.ItemStockBinNumber = "";
                    objitemstockdto.ItemStockIsCritical = 1;
                    objitemstockdto.ItemStockRol = 0;
                    objitemstockdto.ItemStockStockOnHand = 0;
                    objitemstockdto.SKUId = -1;
                    objitemstockdto.Status = 1;
                    objitemstockdto.StoreId = LoginDTO.WorkStoreId;
                    objitemstockdto.UOMId = -1;
                    ItemStock objitemstockpoco = ICommonFunctionDAL.GenericConversionDToToPoco<ItemStock>(objitemstockdto);
                    GenericLazzyLoadingDAL.Save<ItemStock>(objitemstockpoco, LoginDTO);
                }
                // Single commit for everything written above; any exception before this point
                // reaches the catch, which rolls it all back.
                GenericLazzyLoadingDAL.Commit();
                // For a new label this is the id of the mirror item saved above. For an existing
                // label it is the id the caller sent.
                return _Label.Id;
            }
            catch (Exception ex)
            {
                // The null check covers a failure inside the DAL constructor, when there is no
                // instance to roll back.
                if (GenericLazzyLoadingDAL != null) { GenericLazzyLoadingDAL.Rollback(); }
                throw ex;
            }
            finally
            {
                GenericLazzyLoadingDAL = null;
                CommonFunctionDAL = null;
                RefCountryDAL = null;
                GenericBusinessBLL = null;
                ICommonFunctionDAL = null;
                GenericNhibernateDAL = null;
            }
        }
        /// <summary>
        /// Deletes the label.
        /// </summary>
        /// <param name="LabelId">The label id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns></returns>
        public bool DeleteLabel(int LabelId, LoginDTO LoginDTO)
        {

            IGenericLazyLoadingFrameDAL GenericLazzyLoadingDAL = null;
            try
            {
                GenericLazzyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                ILabelDAL objLabelsDAL = new LabelDAL();

                // DeleteFullLabelDetail returns the full delete text for the label, which is
                // executed as one update query and committed, with no database-type check.
                string strDeleteDetailQueryTemp = objLabelsDAL.DeleteFullLabelDetail(LabelId, LoginDTO);

                GenericLazzyLoadingDAL.ExceuteUpdateQuery(strDeleteDetailQueryTemp, LoginDTO);

                GenericLazzyLoadingDAL.Commit();
                // Returns true on success. A failure rolls back and rethrows, so false is never
                // returned.
                return true;
            }
            catch (Exception ex)
            {
                if (GenericLazzyLoadingDAL != null) { GenericLazzyLoadingDAL.Rollback(); }
                throw ex;
            }
            finally
            {
                GenericLazzyLoadingDAL = null;
            }

        }

        /// <summary>
        /// Gets the label details.
        /// </summary>
        /// <param name="LabelId">The label id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns></returns>
        public string GetLabelDetails(int LabelId, LoginDTO LoginDTO)
        {
            try
            {
                ILabelDAL objLabelsDAL = new LabelDAL();
                // Returns the string LabelDAL produces, without opening a transaction or running
                // any query in this method.
                string strSelectQuery = objLabelsDAL.GetLabelDetails(LabelId, LoginDTO);
                return strSelectQuery;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gets the label.
        /// </summary>
        /// <param name="LabelId">The label id.</param>
        /// <param name="LoginDTO">The login dto.</param>
        /// <returns></returns>
        public string GetLabel(int LabelId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazzyLoadingDAL = null;
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL ICommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                GenericLazzyLoadingDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Loads the label through the lazy-loading DAL and converts it to a DTO.
                // NeedleNumber is then set from a separate aggregate query.
                TalraVia.Poco.Label objlabel = GenericLazzyLoadingDAL.Get<TalraVia.Poco.Label>(LabelId, LoginDTO);
                LabelDTO objlabeldto = CommonFunctionDAL.GenericConversionPocoToDTo<LabelDTO>(objlabel);
                String StrQuery = " ";
                // Highest NEEDLENUMBER among the label's needle rows, joined to MLABEL for code
                // and name and grouped to one row per label.
                StrQuery = @"select max(a.NEEDLENUMBER)as NeedleNumber,
                a.LABELID as Id,
                b.LABELCODE as Code,
                b.LABELNAME  as Name  
            from MLABELNEEDLE a ,MLABEL b 
            where a.labelid=b.labelid and a.LABELID =:labelid 
                group by a.LABELID ,b.LABELCODE ,b.LABELNAME 
";

                string[] parmNames = new string[1] { "labelid" };
                object[] parmValues = new object[1] { LabelId };

                // ChangedByNamedParam replaces the :labelid placeholder with LabelId before the
                // text is executed.
                StrQuery = CommonFunctionDAL.ChangedByNamedParam(StrQuery, parmNames, parmValues);

                List<LabelPicklistDTO> LabelNeedle = GenericLazzyLoadingDAL.ExceuteSelectQuery<LabelPicklistDTO>(StrQuery, LoginDTO);
                // A label with no needle rows yields no group, so NeedleNumber keeps the value
                // from the DTO conversion.
                if (LabelNeedle.Count > 0)
                {
                    objlabeldto.NeedleNumber = LabelNeedle[0].NeedleNumber;
                }
                // Serialized with SerializeJosn, a different method from the SerializeJson used
                // elsewhere in this class.
                string strSelectQuery = ICommonFunctionDAL.SerializeJosn(objlabeldto);
                // Commit ends the transaction opened for these reads; errors roll back in the
                // catch.
                GenericLazzyLoadingDAL.Commit();
                return strSelectQuery;
            }
            catch (Exception ex)
            {
                if (GenericLazzyLoadingDAL != null) { GenericLazzyLoadingDAL.Rollback(); }
                throw ex;
            }
            finally
            {
                GenericLazzyLoadingDAL = null;
                CommonFunctionDAL = null;
                ICommonFunctionDAL = null;
            }
        }
        /// <summary>
        /// Gets the code no based on party.
        /// </summary>
        /// <param name="PartyId">The party id.</param>
        /// <returns></returns>
        public string GetCodeNoBasedOnParty(int PartyId, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionDAL = new CommonFunctionFrameDAL();
            try
            {
                ILabelDAL Label = new LabelDAL();
                // Delegates the lookup by party to LabelDAL and returns the resulting LabelDTO
                // list as a JSON string.
                List<LabelDTO> _label = Label.GetCodeNoBasedOnParty(PartyId, LoginDTO);
                return CommonFunctionDAL.SerializeJson<List<LabelDTO>>(_label);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionDAL = null;
            }
        }

    }
}

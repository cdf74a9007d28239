/*
 * Manages count records, each kept paired with an item row under the same Id. GetSelectListCount
 * reads only Id, Code and Name for the given criteria and returns them as JSON picklist entries.
 * Save checks the count and builds a matching item with fixed flags and reference defaults. It
 * writes both rows plus an event log in one unit of work, committed or rolled back on any
 * exception, and a post-event trigger runs only after the commit. Delete removes the count and the
 * item that carry the same Id in one commit, so it depends on Save having given both rows that Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.DTO.Login;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.Count;
using Evrenia.FrameworkDAL.CustomCode;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.Enumeration;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.GenericBusinessLayer;
using Evrenia.FrameworkDAL.DTO.Code;
using Evrenia.FrameworkDAL.DTO.DBLevelSetting;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.DBLevelSetting;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionHandlers;

namespace Evrenia.MMBLL.Count
{
    public class CountBLL:ICountBLL
    {
        #region GetSelectListCount

        /// <summary>
        /// Loads the Id, Code and Name fields of MCount rows that match CriteriaDTO, maps them to
        /// MCountPicklistDTO and returns the list serialized as JSON; the two -1 arguments are
        /// passed to the DAL as given.
        /// </summary>
        public string GetSelectListCount(Evrenia.FrameworkDAL.DTO.Criteria.CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();

            IGenericFrameDAL _GenericNhibernateLazyLoadingDAL = new GenericNhibernateFrameDAL();
            IEnumerable<MCountPicklistDTO> DTOList = null;

            try
            {
                List<TalraVia.Poco.MCount> PocoList = new List<TalraVia.Poco.MCount>();
                PocoList = _GenericNhibernateLazyLoadingDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.MCount>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);

                DTOList = _CommonFunctionDAL.GenericConversionPocoListToPicklist<MCountPicklistDTO>(PocoList);

                return _CommonFunctionDAL.SerializeJson<IEnumerable<MCountPicklistDTO>>(DTOList);









            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Clearing the locals here runs on both the return path and the rethrow path.
                _CommonFunctionDAL = null;
                _GenericNhibernateLazyLoadingDAL = null;
                DTOList = null;

            }

        }

        #endregion

        #region Save

        /// <summary>
        /// Returns the Id of the saved count: for a new count (Id 0) the number drawn from the ITEM
        /// sequence, otherwise the Id it arrived with.
        /// </summary>
        public int Save(MCountDTO CountDTO, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _GenericNhibernateLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _CommonFunctionDAL = new CommonFunctionFrameDAL();
            IGenericBusinessBLL GenericBusinessLayerBLL = new GenericBusinessBLL();

            IDBLevelSettingDAL _DBLevelSettingDAL = new DBLevelSettingDAL();
            IFillFrameDLLEventLogDTO _IFillEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                // A second DAL instance, used only on the update path to read the stored item's
                // current Version apart from the instance that writes.
                IGenericLazyLoadingFrameDAL _GenericNhibernateLazyLoadingFrameDAL1 = null;
                _GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);





                // Conversion comes first, so the length checks below read the DTO while every
                // later step works on CountPoco.
                TalraVia.Poco.MCount CountPoco = _CommonFunctionDAL.GenericConversionDToToPoco<TalraVia.Poco.MCount>(CountDTO);

                // Codes longer than 10 characters and names longer than 35 are rejected with
                // MethodNotAllowedException before any number is drawn or row is written; a code
                // of exactly 10 characters passes.
                if (Convert.ToInt32(CountDTO.MCountCode.Length) > 10)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("CountCode can not be more than 10");
                }
                if (Convert.ToInt32(CountDTO.MCountName.Length) > 35)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.MethodNotAllowedException("CountName can not be more than 35");
                }
                // One number is drawn from the ITEM sequence on every call, updates included,
                // where it goes unused; it serves as the Id for both the count and its item.
                FrameworkDAL.DTO.AutoNumber.AutoNumberDTO AutoNumberObj = _GenericNhibernateLazyLoadingFrameDAL.GetNumber(1, "ITEM", LoginDTO);
                // Status keeps the incoming Id, so the insert-or-update choice below still sees 0
                // after CountPoco.Id is overwritten; e.g. incoming 0 with StartNumber 1200 gives
                // CountPoco.Id 1200 but Status 0, so the insert branch runs.
                int Status = CountPoco.Id;
                if (CountPoco.Id == 0)
                {
                    CountPoco.Id = AutoNumberObj.StartNumber;
                }
              
                // Standard fields are assigned to the count before its Code, Name, Version,
                // Category and SubCategory are copied into the item.
                CountPoco = _GenericNhibernateLazyLoadingFrameDAL.StandardFieldAssiging("MCOUNT", CountPoco, LoginDTO, true);

                //---- ------Count Based Item Save----------
                TalraVia.DTO.Item.ItemDTO ItemDTO = new TalraVia.DTO.Item.ItemDTO();

                // The item mirrors the count: the count code becomes the item code and short name,
                // the count name becomes its name and description, and the item is created Active.
                ItemDTO.ItemCode = CountPoco.Code;
                ItemDTO.ItemName = CountPoco.Name;
                ItemDTO.ItemShortName = CountPoco.Code;
                ItemDTO.ItemDescription = CountPoco.Name;
                ItemDTO.VatCommodityId = -1;
                ItemDTO.ItemStatus = (byte)Evrenia.FrameworkDAL.Enumeration.StatusType.Active;

                TalraVia.Poco.Item ItemPoco = _CommonFunctionDAL.GenericConversionDToToPoco<TalraVia.Poco.Item>(ItemDTO);
                // Exactly one yarn calculation setting must exist for this login; zero or several
                // raise NotAcceptableException, and the single setting's YarnCodeDefineId becomes
                // the item's code category.
                List<DBLevelSettingDTO> DTO = _DBLevelSettingDAL.GetYarnCalculationType(LoginDTO);

               

                if (DTO.Count != 1)
                {
                    throw new Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes.NotAcceptableException(ExceptionMessages.UNIB0068);

                }
                ItemPoco.CodeCategoryId = DTO[0].YarnCodeDefineId;
                string CodeDefineResult = GenericBusinessLayerBLL.GetGenericId("CODEDEFINE", DTO[0].YarnCodeDefineId, LoginDTO);
                CodeDefineDTO CodeDefineDTOObj = new CodeDefineDTO();
                CodeDefineDTOObj = _CommonFunctionDAL.JsonDeserializerString<CodeDefineDTO>(CodeDefineResult);
                ItemPoco = _GenericNhibernateLazyLoadingFrameDAL.StandardFieldAssiging("ITEM", ItemPoco, LoginDTO, true);
                ItemPoco.ShortName = ItemPoco.Code;
                // Giving the item the count's Id and Version ties the two rows together; Delete
                // later removes both by that one Id.
                ItemPoco.Id = CountPoco.Id;
                ItemPoco.Version = CountPoco.Version;
                // Related entities are filled by setting their Id: -1 for VAT commodity, material
                // account, UOMs, default pack and call set, and the count's own ids for Category
                // and SubCategory.
                ItemPoco.VatCommodity.Id = -1;
                ItemPoco.Category.Id = CountPoco.Category.Id;
                ItemPoco.SubCategory.Id = CountPoco.SubCategory.Id;
                ItemPoco.MaterialAccount.Id = -1;
                ItemPoco.ItemType = _GenericNhibernateLazyLoadingFrameDAL.Get<FrameworkDAL.Poco.Gcm.Gcm>(-1799999989, LoginDTO); ;
                ItemPoco.PurchaseUOM.Id = -1;
                ItemPoco.StockUOM.Id = -1;
                ItemPoco.DefaultPack.Id = -1;
                // Every count-based item gets the same flags: style, size, make, price point,
                // grade and season on, process and colour off, with conversion factor 1 and status
                // 1.
                ItemPoco.IsProcessApplicable =0;
                ItemPoco.IsStyleApplicable =1;
                ItemPoco.IsColorApplicable =0;
                ItemPoco.IsSizeApplicable =1;
                ItemPoco.IsMakeApplicable = 1;
                ItemPoco.IsPricePointApplicable = 1;
                ItemPoco.IsGradeApplicable = 1;
                ItemPoco.IsSeasonApplicable = 1;
                ItemPoco.ConversionFactor = 1;
                ItemPoco.Status = 1;
                ItemPoco.CallSet.Id = -1;
                //Event Save
                string Json = _CommonFunctionDAL.SerializeJson<MCountDTO>(CountDTO);
              
                //Save
                if (Status == 0)
                {
                    // A new count inserts the item first and then the count, and the event log is
                    // attached only to the count save.
                    _GenericNhibernateLazyLoadingFrameDAL.Save(ItemPoco, LoginDTO);
                  
                    EventLogDTO _EventLogDTO = _IFillEventLogDTO.FillEventLog("Save Count  with Name>>" + CountDTO.MCountName, "", -1, LoginDTO.UserId, "", "", Json, LoginDTO.MachineIP, -1399999552, -1, -1, CountPoco.Id, -1,-1,LoginDTO);
                    _GenericNhibernateLazyLoadingFrameDAL.Save(CountPoco, LoginDTO, _EventLogDTO);
                }
                else
                {
                    // On update the item's Version is replaced by the one stored now, read through
                    // the second DAL instance, so the item update runs against its current version
                    // while the count is written with CountPoco.Version.
                    _GenericNhibernateLazyLoadingFrameDAL1 = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                    TalraVia.Poco.Item _itemPoco = _GenericNhibernateLazyLoadingFrameDAL1.Get<TalraVia.Poco.Item>(ItemPoco.Id, LoginDTO);
                    ItemPoco.Version = _itemPoco.Version;
                    _GenericNhibernateLazyLoadingFrameDAL.SaveOrUpdateGeneric(ItemPoco, LoginDTO);
                    EventLogDTO _EventLogDTO = _IFillEventLogDTO.FillEventLog("Update Count  with Name>>" + CountDTO.MCountName, "", -1, LoginDTO.UserId, "", "", Json, LoginDTO.MachineIP, -1399999552, -1, -1, CountPoco.Id, -1,-1,LoginDTO);
                    _GenericNhibernateLazyLoadingFrameDAL.SaveOrUpdateGeneric(CountPoco, LoginDTO, _EventLogDTO);
                    
                    
                }
                // The item, the count and the event log are committed together; PostEventTrigger
                // runs only after the commit returns, so a save that throws never reaches it.
                _GenericNhibernateLazyLoadingFrameDAL.Commit();
                _CommonFunctionDAL.PostEventTrigger(CountDTO, -1399999552, LoginDTO);
                return CountPoco.Id;
            }
            catch (Exception ex)
            {
                // The null check covers a failure before the DAL was constructed, when there is
                // nothing to roll back.
                if (_GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    _GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                _GenericNhibernateLazyLoadingFrameDAL = null;
                _CommonFunctionDAL = null;
                GenericBusinessLayerBLL = null;
                _DBLevelSettingDAL = null;
            }

        }

        #endregion

        /// <summary>
        /// Deletes the MCount row and the Item row that both carry CountId, each with its own event
        /// log entry, in a single commit; any exception rolls both back and is rethrown.
        /// </summary>
        public bool Delete(int CountId, Evrenia.FrameworkDAL.DTO.Login.LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _GenericNhibernateLazyLoadingFrameDAL = null;
            IFillFrameDLLEventLogDTO _IFillFrameDLLEventLogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                _GenericNhibernateLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                EventLogDTO _EventLogDTO = _IFillFrameDLLEventLogDTO.FillEventLog("Delete Fabric", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999549, -1, -1, CountId, -1, -1, LoginDTO);
                EventLogDTO _EventLogDTOItem = _IFillFrameDLLEventLogDTO.FillEventLog("Delete Item", "", -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1799999549, -1, -1, CountId, -1, -1, LoginDTO);

                // The count goes first and then the item; nothing is committed until both calls
                // return, so a failure on the item leaves the count in place after rollback.
                _GenericNhibernateLazyLoadingFrameDAL.Delete<TalraVia.Poco.MCount>(CountId, LoginDTO, _EventLogDTO);
                _GenericNhibernateLazyLoadingFrameDAL.Delete<TalraVia.Poco.Item>(CountId, LoginDTO, _EventLogDTOItem);
             
                _GenericNhibernateLazyLoadingFrameDAL.Commit();




                return true;
            }
            catch (Exception ex)
            {
                if (_GenericNhibernateLazyLoadingFrameDAL != null)
                {
                    _GenericNhibernateLazyLoadingFrameDAL.Rollback();
                }
                throw ex;
            }

            finally
            {
                _GenericNhibernateLazyLoadingFrameDAL = null;
                _IFillFrameDLLEventLogDTO = null;

            }
        }
    }
}

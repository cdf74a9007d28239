/*
 * Saves, deletes and lists material accounts through the generic NHibernate data layer. Save
 * converts the incoming DTO to an entity and draws a block of numbers for the header and its
 * detail lines. It then either inserts the account or, for an account that already has an Id, runs
 * a detail query and saves the header with a rebuilt detail list. Both paths write an event log
 * entry and commit. Delete removes an account by Id in its own unit of work, and the picklist
 * method returns the Id, Code and Name of matching accounts as JSON.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.Poco.Base;
using TalraVia.DTO.MaterialAccount;
using TalraVia.DTO.MaterialGroup;
using TalraVia.Poco;
using TalraVia.CustomCode.MaterialAccount;

namespace Evrenia.MMBLL.MaterialAccount
{
    public class MaterialAccountBLL : IMaterialAccountBLL
    {


        public int Save(MaterialAccountDTO MaterialAccountDTO, LoginDTO LoginDTO)
        {
            // Declared null outside the try so the catch can tell whether the data layer was
            // created before it tries to roll back.
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObject = null;
            AutoNumberDTO autoNumber = new AutoNumberDTO();
            ICommonFunctionFrameDAL commonFunctionFrameDALObject = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO fillFunctions = new FillFrameDLLEventLogDTO();
          
            try
            {
                // iSno counts the numbers to request: one for the header plus one per detail line,
                // so three details make iSno 4.
                int iSno = 1;
                GenericLazyLoadingFrameDALObject = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                TalraVia.Poco.MaterialAccount MaterialAccountPocoObject = commonFunctionFrameDALObject.GenericConversionDToToPoco<TalraVia.Poco.MaterialAccount>(MaterialAccountDTO);
                // The detail list is reset so that it holds only the entities converted from the
                // DTO's detail lines in the loop below.
                MaterialAccountPocoObject.MaterialAccountDetailArray = new List<MaterialAccountDetail>();

                // The Id as received is kept before it may be replaced from the number block,
                // because a zero here is what later selects the insert path over the update path.
                int LastSaveAccountID = MaterialAccountPocoObject.Id;
                for (int i = 0; i < MaterialAccountDTO.MaterialAccountDetailArray.Count; i++)
                {
                    iSno++;
                }
                // Numbers are drawn even for an existing account, because its detail lines still
                // take fresh Ids from this block.
                autoNumber = GenericLazyLoadingFrameDALObject.GetNumber(iSno, "MATERIALACCOUNT", LoginDTO);
                // Only a new account takes StartNumber as its Id; an existing account keeps its
                // Id, and StartNumber is then given to no row.
                if (MaterialAccountPocoObject.Id == 0)
                    MaterialAccountPocoObject.Id = autoNumber.StartNumber;
                MaterialAccountPocoObject = GenericLazyLoadingFrameDALObject.StandardFieldAssiging<TalraVia.Poco.MaterialAccount>("MATERIALACCOUNT", MaterialAccountPocoObject, LoginDTO, true);
                int addSno = 0;
                // Each detail is numbered after StartNumber. With StartNumber 500 and three
                // details, a new header gets 500 and the details get 501, 502 and 503, which fills
                // the block of four. addSno stays 0, so it adds nothing to the sum.
                for (int i = 0; i < MaterialAccountDTO.MaterialAccountDetailArray.Count; i++)
                {
                    // Detail DTOs are updated before conversion, so each converted entity already
                    // carries the header Id and its own Id.
                    MaterialAccountDTO.MaterialAccountDetailArray[i].MaterialAccountId = MaterialAccountPocoObject.Id;
                    MaterialAccountDTO.MaterialAccountDetailArray[i].MaterialAccountDetailId = autoNumber.StartNumber + addSno + i + 1;
                    MaterialAccountDetail materialAccountDetailPOCOObject = commonFunctionFrameDALObject.GenericConversionDToToPoco<MaterialAccountDetail>(MaterialAccountDTO.MaterialAccountDetailArray[i]);
                    MaterialAccountPocoObject.MaterialAccountDetailArray.Add(materialAccountDetailPOCOObject);
                }
                // Serialized after the detail loop, so the logged JSON includes the detail Ids
                // assigned above.
                string returnResultJson = commonFunctionFrameDALObject.SerializeJson<MaterialAccountDTO>(MaterialAccountDTO);
                if (LastSaveAccountID == 0)
                {
                    EventLogDTO EventLogSaveDTO = fillFunctions.FillEventLog("Save MaterialAccount with Name>>" + MaterialAccountDTO.MaterialAccountName,
                                      "", -1, LoginDTO.UserId, "", "",
                                      returnResultJson, LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveMaterialAccoutEventTypeId,
                                      -1, -1, MaterialAccountPocoObject.Id,
                                      -1, -1, LoginDTO);
                    GenericLazyLoadingFrameDALObject.Save<TalraVia.Poco.MaterialAccount>(MaterialAccountPocoObject, LoginDTO, EventLogSaveDTO);
                }
                else
                {
                    // The query built for this account Id runs through the same data-layer object
                    // before SaveOrUpdateGeneric stores the header with the detail list rebuilt
                    // above.
                    IMaterialAccountDAL materialAccountDALObject = new TalraVia.CustomCode.MaterialAccount.MaterialAccountDAL();
                    string deleteAccountDetailQuery = materialAccountDALObject.DeleteMaterialAccountDetail(MaterialAccountPocoObject.Id);
                    GenericLazyLoadingFrameDALObject.ExceuteUpdateQuery(deleteAccountDetailQuery, LoginDTO, null);
                    EventLogDTO EventLogUpdateDTO = fillFunctions.FillEventLog("Update MaterialAccount with Name>>" + MaterialAccountDTO.MaterialAccountName,
                                    "", -1, LoginDTO.UserId, "", "",
                                    returnResultJson, LoginDTO.MachineIP, TalraVia.Constant.EventTypeConstant.SaveMaterialAccoutEventTypeId,
                                    -1, -1, MaterialAccountPocoObject.Id,
                                    -1, -1, LoginDTO);
                    GenericLazyLoadingFrameDALObject.SaveOrUpdateGeneric(MaterialAccountPocoObject, LoginDTO, EventLogUpdateDTO);
                }
                // The event trigger below fires only after this commit succeeds.
                GenericLazyLoadingFrameDALObject.Commit();
                commonFunctionFrameDALObject.PostEventTrigger(MaterialAccountDTO, -1799999688, LoginDTO,
                -1, -1, -1);
                // For a new account the returned Id is the StartNumber drawn above.
                return MaterialAccountPocoObject.Id;
            }
            catch (Exception saveMaterialAccountExceptionObject)
            {
                // The data layer is still null only if its constructor threw, in which case there
                // is nothing to roll back.
                if (GenericLazyLoadingFrameDALObject != null)
                    GenericLazyLoadingFrameDALObject.Rollback();
                throw saveMaterialAccountExceptionObject;
            }
            finally
            {
                GenericLazyLoadingFrameDALObject = null;
                autoNumber = null;
                commonFunctionFrameDALObject = null;
                fillFunctions = null;
            }
        }


        /// <summary>
        /// Returns true or throws; it never returns false, because every failure is rolled back and
        /// rethrown.
        /// </summary>
        public bool Delete(int MaterialAccountId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL GenericLazyLoadingFrameDALObject = null;
            IFillFrameDLLEventLogDTO fillFunctions = new FillFrameDLLEventLogDTO();
            try
            {
                GenericLazyLoadingFrameDALObject = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);

                // Unlike Save, no JSON is logged, and -1 is passed where Save passes the event
                // type and the account Id.
                EventLogDTO EventLogSaveDTO = fillFunctions.FillEventLog("Delete MaterialAccount",
                                 "", -1, LoginDTO.UserId, "", "",
                                 "", LoginDTO.MachineIP, -1,
                                 -1, -1, -1,
                                 -1, -1, LoginDTO);
                GenericLazyLoadingFrameDALObject.Delete<TalraVia.Poco.MaterialAccount>(MaterialAccountId, LoginDTO, EventLogSaveDTO);

                GenericLazyLoadingFrameDALObject.Commit();
                return true;
            }
            catch (Exception deleteMaterialAccountExceptionObject)
            {
                if (GenericLazyLoadingFrameDALObject != null)
                    GenericLazyLoadingFrameDALObject.Rollback();
                throw deleteMaterialAccountExceptionObject;
            }
            finally
            {

                GenericLazyLoadingFrameDALObject = null;
                fillFunctions = null;
            }

        }

        /// <summary>
        /// Loads only the Id, Code and Name fields of accounts that match CriteriaDTO. It uses the
        /// non-lazy data layer, calls no Commit or Rollback, and passes -1 for the two numeric
        /// arguments that MaterialGradeBLL fills from the caller's FirstNumber and MaxResult.
        /// </summary>
        public string GetSelectListMaterialAccount(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL commonFunctionFrameDALObject = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenericDALObject = new GenericNhibernateFrameDAL();
            IEnumerable<MaterialAccountPicklistDTO> materialAccountPicklist = null;
            try
            {
                List<TalraVia.Poco.MaterialAccount> materialAccountPocoList = new List<TalraVia.Poco.MaterialAccount>();
                materialAccountPocoList = GenericDALObject.GetGenericCriteriaLoadFields<TalraVia.Poco.MaterialAccount>("Id,Code,Name", -1, -1,
                                                                                LoginDTO, CriteriaDTO, null);
                materialAccountPicklist = commonFunctionFrameDALObject.GenericConversionPocoListToPicklist<MaterialAccountPicklistDTO>(materialAccountPocoList);
                return commonFunctionFrameDALObject.SerializeJson<IEnumerable<MaterialAccountPicklistDTO>>(materialAccountPicklist);
            }
            catch (Exception SelectListMaterialClassExceptionObject)
            {
                throw SelectListMaterialClassExceptionObject;
            }
            finally
            {
                commonFunctionFrameDALObject = null;
                GenericDALObject = null;
                materialAccountPicklist = null;
            }

        }
    }
}

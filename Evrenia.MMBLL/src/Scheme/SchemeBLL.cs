/*
 * Handles scheme records for the business layer: a Code/Name picklist, loading one scheme for
 * editing, saving a scheme with its OU, item and free child rows, deleting it, and two inventory
 * lookups that hand off to SchemeDAL. Each public method builds its own data-access objects per
 * call, and all but save and delete return a JSON string. Methods that open a lazy-loading unit of
 * work commit it on success and roll it back before rethrowing on any exception. Saving draws a
 * block of ids from the "SCHEME" auto-number, numbers the header and every child row from it, and
 * on update deletes the stored child rows before writing the new ones.
 */
namespace Evrenia.MMBLL.Scheme
{
    #region SPECIFIED NAMESPACE
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Evrenia.FrameworkDAL;
    using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.DTO.AutoNumber;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.GenericClassDAL;
    using TalraVia.Poco;
    using TalraVia.CustomCode.Scheme;
    using TalraVia.DTO.Scheme;
    
    #endregion

    #region CLASS CONTRACTER
    /// <summary>
    /// Holds no fields, so each call is independent and no state is shared between calls.
    /// </summary>
    public class SchemeBLL : ISchemeBLL
    {

        /// <summary>
        /// Method is used Get Scheme picklist from Login DTO
        /// </summary>
        /// <param name="CriteriaDTO">Criteria DTO</param>
        /// <returns>Scheme picklist</returns>
        public string GetSelectListScheme(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            //Declaration
            ICommonFunctionFrameDAL CommonInterfaceObj = null;
            IGenericFrameDAL GetGenericIngterfaceObj = new GenericNhibernateFrameDAL();
            IEnumerable<SchemePicklistDTO> SchemepicklistDTO = null;
            try
            {
                
                //Instantiation
                CommonInterfaceObj = new CommonFunctionFrameDAL();
                List<TalraVia.Poco.Scheme> Scheme_poco_List = new List<TalraVia.Poco.Scheme>();
                // Loads only the Id, Code and Name fields of schemes matching the criteria; the
                // result is cast through object, so anything other than a List of Scheme at run
                // time throws InvalidCastException.
                Scheme_poco_List = (List<TalraVia.Poco.Scheme>)(object)GetGenericIngterfaceObj.GetGenericCriteriaLoadFields<TalraVia.Poco.Scheme>("Id,Code,Name",-1,-1,
                                        LoginDTO, CriteriaDTO);
                // Maps the partly loaded schemes to picklist DTOs before serializing; no Commit or
                // Rollback is made here, unlike the lazy-loading methods below.
                SchemepicklistDTO = CommonInterfaceObj.GenericConversionPocoListToPicklist<SchemePicklistDTO>
                                                                   (Scheme_poco_List);
                return CommonInterfaceObj.SerializeJson<IEnumerable<SchemePicklistDTO>>(SchemepicklistDTO);
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // Clearing the locals runs on both the success and the failure path; no object
                // here is disposed or closed.
                CommonInterfaceObj = null;
                GetGenericIngterfaceObj = null;
                SchemepicklistDTO = null;
            }
        } 

        /// <summary>
        /// Method is used Get Scheme Data for edit from Scheme Id
        /// </summary>
        /// <param name="SchemeId">Scheme Id</param>
        /// <returns>Scheme DTO</returns>
        public string GetScheme(Int32 SchemeId,LoginDTO LoginDTO)
        {
            //Declaration
            IGenericLazyLoadingFrameDAL Lazy_Query = null;
            ICommonFunctionFrameDAL CommonInterfaceObj = new CommonFunctionFrameDAL();
            try
            {
                //Instantiation
                Lazy_Query = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                // Reads the scheme by primary key inside the unit of work opened with the caller's
                // login.
                TalraVia.Poco.Scheme poco = Lazy_Query.Get<TalraVia.Poco.Scheme>(SchemeId, LoginDTO);
                SchemeDTO DTO = new SchemeDTO();
                DTO = CommonInterfaceObj.GenericConversionPocoToDTo<SchemeDTO>(poco);
                // Conversion and serialization both happen before Commit, so they run while the
                // unit of work is still open.
                string result = CommonInterfaceObj.SerializeJson<SchemeDTO>(DTO);
                Lazy_Query.Commit();
                return result;
            }
            catch (Exception err)
            {
                // Lazy_Query is null only when its constructor threw, so the check keeps Rollback
                // from being called on nothing and the original exception is still rethrown.
                if (Lazy_Query != null)
                    Lazy_Query.Rollback();
                throw err;
            }
            finally
            {
                Lazy_Query = null;
                CommonInterfaceObj = null;
            }
        }

        /// <summary>
        /// Method is used Save or update Scheme data
        /// </summary>
        /// <param name="LoginDTO">Login DTO</param>
        /// <returns>Result</returns>
        public Int32 SaveScheme(SchemeDTO SchemeDTO, LoginDTO LoginDTO)
        {
            //Declaration
            IGenericLazyLoadingFrameDAL Lazy_Query = null;
            ICommonFunctionFrameDAL CommonInterfaceObj = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO LogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                //Instantiation
                int ObjCount = 1;
                Lazy_Query = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                Int32 schemeId = 0;
                int SequenceId = 0, SchemeExclude = 0;
                // The poco built from the DTO is what gets numbered and saved; its Id decides the
                // path, where 0 means a new scheme and anything else an update.
                TalraVia.Poco.Scheme poco = CommonInterfaceObj.GenericConversionDToToPoco<TalraVia.Poco.Scheme>(SchemeDTO);
                SchemeOU scheme_ou_poco = new SchemeOU();
                SchemeFree scheme_free_poco = new SchemeFree();
                SchemeItem scheme_item_poco = new SchemeItem();
                schemeId = poco.Id;
                List<SchemeOUDTO> ScheemeScm_List = new List<SchemeOUDTO>();
                List<SchemeItemDTO> ScheemeScmD_List = new List<SchemeItemDTO>();
                List<SchemeFreeDTO> ScheemeFree_List = new List<SchemeFreeDTO>();

                //Count detail rows
                for (int i = 0; i < SchemeDTO.SchemeOUDetailArray.Count; i++)
                { ObjCount++; }

                // ObjCount starts at 1 for the header and adds one per OU row, one per item row
                // and one per free row of each item, all counted from the DTO; for example 2 OU
                // rows and 3 items with one free row each reserve 1+2+3+3 = 9 numbers.
                for (int i = 0; i < SchemeDTO.SchemeItemDetailArray.Count; i++)
                { ObjCount++;

                    for (int j = 0; j < SchemeDTO.SchemeItemDetailArray[i].SchemeFreeDetailArray.Count; j++)
                    { ObjCount++; }
                }

                SequenceId = 0;
                SchemeExclude = 0;

                // Reserves ObjCount consecutive numbers under "SCHEME"; StartNumber is the first
                // of the block and every id assigned below is StartNumber plus an offset.
                AutoNumberDTO autoNumberDTO = Lazy_Query.GetNumber(ObjCount, "SCHEME",LoginDTO);
                // A new scheme takes StartNumber itself and its children begin at offset 1; on
                // update the header keeps its Id, SequenceId stays 0 and the first child takes
                // StartNumber.
                if (schemeId == 0)
                {
                    poco.Id = autoNumberDTO.StartNumber;
                    SequenceId = 1;
                }

                //Standard Field Assiging
                poco = Lazy_Query.StandardFieldAssiging<TalraVia.Poco.Scheme>("SCHEME", poco, LoginDTO, true);

                // OU rows are numbered first, in list order, and each is pointed back at the
                // header so the save writes the parent link.
                for (int i = 0; i < poco.SchemeOUDetailArray.Count; i++)
                {

                    poco.SchemeOUDetailArray[i].Id =
                     autoNumberDTO.StartNumber + SequenceId;
                    poco.SchemeOUDetailArray[i].Scheme = poco;
                    SequenceId++;
                }

                // Items and their free rows share one running sequence: each item takes the next
                // number, then its free rows follow it. With StartNumber 500 on a new scheme, 2 OU
                // rows and items A (one free row) and B, ids run header 500, OU 501 and 502, A
                // 503, its free row 504, B 505.
                for (int i = 0; i < poco.SchemeItemDetailArray.Count; i++)
                {
                    poco.SchemeItemDetailArray[i].Id =
                        autoNumberDTO.StartNumber + SequenceId;
                    poco.SchemeItemDetailArray[i].Scheme = poco;
                    // SlNo is the 1-based position of the item in the scheme; Convert.ToInt16
                    // throws OverflowException past 32767 rows.
                    poco.SchemeItemDetailArray[i].SlNo = Convert.ToInt16(i + 1);
                    SequenceId++;
                    SchemeExclude = i + 1;
                    for (int j = 0; j < poco.SchemeItemDetailArray[i].SchemeFreeDetailArray.Count; j++)
                    {
                        poco.SchemeItemDetailArray[i].SchemeFreeDetailArray[j].Id =
                         autoNumberDTO.StartNumber + SequenceId;

                        // Each free row links to both its item and the header, and its SlNo
                        // restarts at 1 for every item.
                        poco.SchemeItemDetailArray[i].SchemeFreeDetailArray[j].SchemeItem =
                                    poco.SchemeItemDetailArray[i];

                        poco.SchemeItemDetailArray[i].SchemeFreeDetailArray[j].Scheme = poco;
                        poco.SchemeItemDetailArray[i].SchemeFreeDetailArray[j].SlNo = Convert.ToInt16(j + 1);
                        SequenceId++;
                        SchemeExclude = i + j + 1;
                    }

                }
                 SequenceId = SequenceId + SchemeExclude;
                 SchemeExclude = 0;
                //Assiging End

                if (schemeId == 0)
                {
                    // The same event code is passed here, in the update branch and to
                    // PostEventTrigger, with the header Id as the record reference.
                    EventLogDTO EventDTO = LogDTO.FillEventLog("Scheme Saved With Name>>" + SchemeDTO.SchemeName, "",
                                  -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999640, -1, -1, poco.Id, -1, -1, LoginDTO);
                    Lazy_Query.Save<TalraVia.Poco.Scheme>(poco, LoginDTO, EventDTO);
                }
                else
                {
                    EventLogDTO EventDTO = LogDTO.FillEventLog("Scheme Updated With Name>>" + SchemeDTO.SchemeName, "",
                                  -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999640, -1, -1, poco.Id, -1, -1, LoginDTO);
                    // Because children get fresh ids on every save, the stored rows for this
                    // scheme are deleted first: free rows, then item rows, then OU rows, so rows
                    // that refer to an item go before the item. The three statements are sent as
                    // one batch separated by spaces.
                    string QryStr = "DELETE FROM MSCHEMEFREE WHERE SCHEMEID =" + poco.Id.ToString() + " ";
                    QryStr = QryStr + "DELETE FROM MSCHEMEITEM WHERE SCHEMEID =" + poco.Id.ToString() + " ";
                    QryStr = QryStr + "DELETE FROM MSCHEMEOU WHERE SCHEMEID =" + poco.Id.ToString() + " ";
                    Lazy_Query.ExceuteUpdateQuery(QryStr, LoginDTO);
                    // Writes the header and the renumbered child rows after the old children are
                    // gone; a failure in either the delete or this save reaches the catch, which
                    // calls Rollback.
                    Lazy_Query.SaveOrUpdateGeneric(poco, LoginDTO, EventDTO);
                }
                Lazy_Query.Commit();
                // Runs only after Commit succeeds, and receives the original DTO rather than the
                // numbered poco.
                CommonInterfaceObj.PostEventTrigger(SchemeDTO, -1399999640, LoginDTO, -1, -1, -1);
                // Returns the header Id, the newly drawn number for a created scheme or the
                // unchanged one for an update.
                return poco.Id;
            }
            catch (Exception err)
            {
                if (Lazy_Query != null)
                    Lazy_Query.Rollback();
                throw err;
            }
            finally
            {
                Lazy_Query = null;
                CommonInterfaceObj = null;
                LogDTO = null;
            }
        }

        /// <summary>
        /// Method is used to Delete Scheme Data
        /// </summary>
        /// <param name="SchemeId">Scheme Id</param>
        /// <returns>Status</returns>
        public Boolean DeleteScheme(Int32 SchemeId, LoginDTO LoginDTO)
        {
            //Declaration
            IGenericLazyLoadingFrameDAL LazyObj = null;
            IFillFrameDLLEventLogDTO LogDTO = new FillFrameDLLEventLogDTO();
            try
            {
                LazyObj = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                EventLogDTO EventDTO = LogDTO.FillEventLog("Delete Scheme With Id >>" + SchemeId.ToString(), "",
                -1, LoginDTO.UserId, "", "", "", LoginDTO.MachineIP, -1399999639, -1, -1, SchemeId, -1, -1, LoginDTO);
                // Deletes by primary key with an event entry carrying its own event code and the
                // scheme Id.
                LazyObj.Delete<TalraVia.Poco.Scheme>(SchemeId, LoginDTO, EventDTO);
                LazyObj.Commit();
                // Any failure rethrows, so this method either returns true or throws and never
                // returns false.
                return true;
            }
            catch (Exception err)
            {
                if (LazyObj != null)
                    LazyObj.Rollback();
                throw err;
            }
            finally
            {
                LazyObj = null;
                LogDTO = null;
            }
        }

        /// <summary>
        /// Method is used to Get Scheme details for Inventory
        /// </summary>
        /// <param name="LoginDTO">Login Dto</param>
        /// <returns>Status</returns>
        public string GetSchemeDetailsForInventory(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            //Declaration
            ICommonFunctionFrameDAL FunctionInterfaceObj = new CommonFunctionFrameDAL();
            ISchemeDAL FunctionInterface = new SchemeDAL();
            try
            {
                //Instantiation
                List<SchemeForInvDTO> SchemeForInvDTOList = new List<SchemeForInvDTO>();
                // Criteria filtering and the row shape come from SchemeDAL; this layer only
                // serializes the list it returns, which replaces the empty list built above.
                SchemeForInvDTOList = FunctionInterface.GetSchemeDetailsForInventory(CriteriaDTO, LoginDTO);
                return FunctionInterfaceObj.SerializeJson<List<SchemeForInvDTO>>
                                                                   (SchemeForInvDTOList);
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                FunctionInterfaceObj = null;
                FunctionInterface = null;
            }
        }
        /// <summary>
        /// Method is used to Get Lens Frame Item Picklist
        /// </summary>
        /// <param name="LoginDTO">Login Dto</param>
        /// <returns>Status</returns>
        public string GetLensFrameItemPicklist(CriteriaDTO CriteriaDTO,LoginDTO LoginDTO)
        {
            //Declaration
            ICommonFunctionFrameDAL FunctionInterfaceObj = new CommonFunctionFrameDAL();
            ISchemeDAL FunctionInterface = new SchemeDAL();
            try
            {
                //Instantiation
                List<SchemeLensFrameDTO> SchemeForInvDTOList = new List<SchemeLensFrameDTO>();
                // Same pattern as the inventory lookup: SchemeDAL builds the lens and frame item
                // rows and they are returned as JSON, with no unit of work to commit.
                SchemeForInvDTOList = FunctionInterface.GetLensFrameItemPicklist(CriteriaDTO, LoginDTO);
                return FunctionInterfaceObj.SerializeJson<List<SchemeLensFrameDTO>>
                                                                   (SchemeForInvDTOList);
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                FunctionInterfaceObj = null;
                FunctionInterface = null;
            }
        }
    }
    #endregion
}

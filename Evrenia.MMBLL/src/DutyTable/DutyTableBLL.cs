/*
 * Lists, saves, deletes and reads duty tables together with their detail rows and each detail's
 * add-ons, and returns results as JSON strings or ids. Each write opens its own lazy-loading
 * data-access object, commits on success and rolls back in the catch before rethrowing. A save
 * checks field lengths and then reserves one block of numbers from the "DUTYTABLE" sequence, sized
 * to the header plus every detail row. It gives the ids out of that block and then either inserts
 * the tree or deletes the old details before updating. The post-event trigger runs only after the
 * commit.
 */
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using System;
using System.Collections.Generic;
using TalraVia.DTO.DutyTable;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.ErrorHandling.ExceptionTypes;
using TalraVia.CustomCode.DutyTable;
using TalraVia.Poco;
using Poco = TalraVia.Poco;

namespace Evrenia.MMBLL.DutyTable
{
    public class DutyTableBLL : IDutyTableBLL
    {
        #region GetSelectListDutyTable

        /// <summary>
        /// Loads only the Id, Code and Name fields of duty tables matching the criteria, maps them
        /// to picklist DTOs and serialises the list to JSON. The finally block only clears the
        /// locals.
        /// </summary>
        public string GetSelectListDutyTable(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL genericdal = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonfunctiondal = new CommonFunctionFrameDAL();
            IEnumerable<DutyTablePicklistDTO> GetDatas = null;
            try
            {
                List<Poco.DutyTable> listDutyPoco = new List<Poco.DutyTable>();
                listDutyPoco = genericdal.GetGenericCriteriaLoadFields<Poco.DutyTable>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);
                GetDatas = commonfunctiondal.GenericConversionPocoListToPicklist<DutyTablePicklistDTO>(listDutyPoco);
                return commonfunctiondal.SerializeJson<IEnumerable<DutyTablePicklistDTO>>(GetDatas);
            }
            catch (Exception ex)
            { throw ex; }
            finally
            {
                genericdal = null;
                commonfunctiondal = null;
                GetDatas = null;
            }
        }
        #endregion

        #region SaveDutyTable

        /// <summary>
        /// Returns the header id: the one in the DTO for an update, or the first number of the
        /// reserved block for a new table.
        /// </summary>
        public int SaveDutyTable(DutyTableDTO DutyTableDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericlazydal = null;
            ICommonFunctionFrameDAL commonfunctiondal = new CommonFunctionFrameDAL();
            IFillFrameDLLEventLogDTO filleventlog = new FillFrameDLLEventLogDTO();
            try
            {
                // Starts at 1 for the header, and the loop below adds one per detail row. For
                // example, 3 details give numberpos 4, so numbers StartNumber to StartNumber+3 are
                // reserved.
                int numberpos = 1;
                genericlazydal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                //Code Max Length Validation

                int DutyTableId;
                // The length checks below run after the conversion. A null code or name throws at
                // .Length, and the catch rolls back and rethrows.
                Poco.DutyTable DutyTable = commonfunctiondal.GenericConversionDToToPoco<Poco.DutyTable>(DutyTableDTO);


                // A code of 21 or more characters is rejected before any number is reserved or any
                // row is written.
                if (Convert.ToInt32(DutyTableDTO.DutyTableCode.Length) > 20)
                {
                    throw new MethodNotAllowedException("DutyTable Code can not be more than 20");
                }
                if (Convert.ToInt32(DutyTableDTO.DutyTableName.Length) > 50)
                {
                    throw new MethodNotAllowedException("DutyTable Name can not be more than 50");
                }
                // Keeps the incoming id before it can be replaced, so a later value of 0 still
                // means this is a new table.
                DutyTableId = DutyTable.Id;

                for (int i = 0; i < DutyTableDTO.DutyTableDetailArray.Count; i++)
                {
                    numberpos++;
                }
                // Numbers are reserved for both new and existing tables.
                AutoNumberDTO dutyTableNumbersybDTO = genericlazydal.GetNumber(numberpos, "DUTYTABLE", LoginDTO);
                // With StartNumber 100 and two details, a new header gets 100 and the details get
                // 101 and 102. An existing header keeps its id, but its details still take new
                // numbers from the block.
                if (DutyTable.Id == 0) { DutyTable.Id = dutyTableNumbersybDTO.StartNumber; }
                // The returned object replaces the local, so the id and child assignments below
                // apply to it.
                DutyTable = genericlazydal.StandardFieldAssiging<Poco.DutyTable>("DUTYTABLE", DutyTable, LoginDTO);
                int j = 0;
                for (int i = 0; i < DutyTable.DutyTableDetailArray.Count; i++)
                {
                    DutyTable.DutyTableDetailArray[i].Id = dutyTableNumbersybDTO.StartNumber + i + 1;
                    // Add-ons are copied from the DTO by the same index, so the poco and DTO
                    // detail arrays must have the same count and order.
                    DutyTable.DutyTableDetailArray[i].DutyTable = DutyTable;
                    DutyTable.DutyTableDetailArray[i].DutyTableDetailAddOn = DutyTableDTO.DutyTableDetailArray[i].DutyTableDetailAddOn;
                    for (int z = 0; z < DutyTable.DutyTableDetailArray[i].DutyTableDetailAddOn.Count; z++)
                    {
                        // Every add-on takes its parent detail's id. With StartNumber 100, all
                        // add-ons of the first detail get 101.
                        DutyTable.DutyTableDetailArray[i].DutyTableDetailAddOn[z].Id = dutyTableNumbersybDTO.StartNumber + i + 1;
                    }
                }
                // The incoming DTO, not the poco, is what the event log records as JSON.
                string jsonResult = commonfunctiondal.SerializeJson<DutyTableDTO>(DutyTableDTO);
                if (DutyTableId == 0)
                {
                    EventLogDTO eventDTO = filleventlog.FillEventLog("Save Duty Table with Name>>" + DutyTableDTO.DutyTableName + "", "", -1, LoginDTO.UserId, "", "", jsonResult, LoginDTO.MachineIP, (int)Modules.DutyTable, -1, -1, DutyTable.Id);
                    genericlazydal.Save<Poco.DutyTable>(DutyTable, LoginDTO, eventDTO);
                }
                else
                {

                    IDutyTableDAL dutytabdetdal = new DutyTableDAL();
                    // On update, the existing detail rows are removed first, so the save recreates
                    // the detail set. On MySql the command is built but not run here.
                    string SqlCommand = dutytabdetdal.DeleteDutyTableDetail(DutyTable.Id, LoginDTO);
                    if (LoginDTO.DatabaseType != (int)Evrenia.FrameworkDAL.DataBaseType.MySql)
                    {
                        genericlazydal.ExceuteUpdateQuery(SqlCommand, LoginDTO);
                    }
                    EventLogDTO eventDTO = filleventlog.FillEventLog("Update Duty Table with Name>>" + DutyTableDTO.DutyTableName + "", "", -1, LoginDTO.UserId, "", "", jsonResult, LoginDTO.MachineIP, (int)Modules.DutyTable, -1, -1, DutyTable.Id);
                    genericlazydal.SaveOrUpdateGeneric(DutyTable, LoginDTO, eventDTO);
                }

                // The commit comes before the trigger, so the trigger fires only for data that has
                // been committed.
                genericlazydal.Commit();
                commonfunctiondal.PostEventTrigger(DutyTableDTO, (int)Modules.DutyTable, LoginDTO);
                return DutyTable.Id;
            }
            catch (Exception ex)
            {
                if (genericlazydal != null) { genericlazydal.Rollback(); }
                throw ex;
            }
            finally
            {
                genericlazydal = null;
                commonfunctiondal = null;
            }
        }
        #endregion

        #region DeleteDutyTable
        /// <summary>
        /// Deletes the add-on rows of every detail with raw SQL and then deletes the header, all in
        /// one transaction. Returns true, or rolls back and rethrows.
        /// </summary>
        public bool DeleteDutyTable(int DutyTableId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericlazydal = null;
            try
            {

                string SqlCommand = "";

                genericlazydal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);

                // Loads the details whose parent id equals DutyTableId, so their ids can drive the
                // add-on deletes.
                IList<DutyTableDetail> dttList = genericlazydal.GetCondition<DutyTableDetail>("DutyTable.Id", DutyTableId, FrameworkDAL.Criteria.CommonCriteria.OperationType.Equal, LoginDTO, 0, 0);
                if (dttList.Count != 0)
                {
                    for (int i = 0; i < dttList.Count; i++)
                    {
                        SqlCommand = "Delete From MDUTYTABLEDETAILADDON" +
                        " where 1=1 and DUTYTABLEDETAILID='" + dttList[i].Id + "' ";

                        genericlazydal.ExceuteUpdateQuery(SqlCommand, LoginDTO);
                    }
                }
                // The header is deleted only after the add-ons of all its details are gone.
                genericlazydal.Delete<Poco.DutyTable>(DutyTableId, LoginDTO);

                genericlazydal.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (genericlazydal != null) { genericlazydal.Rollback(); }
                throw ex;
            }
            finally
            {
                genericlazydal = null;
            }
        }
        #endregion

        #region GetDutyTable

        /// <summary>
        /// Loads a duty table and converts it to a DTO. It then copies each add-on's GetAddon value
        /// from the poco into FeAddon on the DTO, matching by index. This relies on the conversion
        /// keeping the count and order of details and add-ons. Commits even though it only reads,
        /// and returns the JSON.
        /// </summary>
        public string GetDutyTable(int DutyTableId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericlazydal = null;
            ICommonFunctionFrameDAL commonfunctiondal = new CommonFunctionFrameDAL();
            ICommonFunctionFrameDAL commontrigger = new CommonFunctionFrameDAL();
            try
            {
                genericlazydal = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);
                Poco.DutyTable DutyTable = genericlazydal.Get<Poco.DutyTable>(DutyTableId, LoginDTO);
                DutyTableDTO DutyTableDTO = commonfunctiondal.GenericConversionPocoToDTo<DutyTableDTO>(DutyTable);

                for (int i = 0; i < DutyTableDTO.DutyTableDetailArray.Count; i++)
                {
                    for (int j = 0; j < DutyTableDTO.DutyTableDetailArray[i].DutyTableDetailAddOn.Count; j++)
                    {
                        DutyTableDTO.DutyTableDetailArray[i].DutyTableDetailAddOn[j].FeAddon = DutyTable.DutyTableDetailArray[i].DutyTableDetailAddOn[j].GetAddon;
                    }
                }
                string jsonResult = commontrigger.SerializeJosn(DutyTableDTO);
                genericlazydal.Commit();
                return jsonResult;
            }
            catch (Exception ex)
            {
                if (genericlazydal != null) { genericlazydal.Rollback(); }
                throw ex;
            }
            finally
            {
                genericlazydal = null;
                commonfunctiondal = null;
                commontrigger = null;
            }
        }
        #endregion
    }
}

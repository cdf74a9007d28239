/*
 * Reads supply groups as paged picklist JSON or as a record count, and saves a supply group header
 * with its detail rows in one lazy-loading DAL unit of work. The save converts the DTO to a Poco
 * and reserves a block of numbers from the "SUPPLYGROUP" series sized for the header plus every
 * detail. It then stamps standard fields, links each detail to its header, and either inserts the
 * group or replaces its details before committing. Any failure during the save rolls the DAL back
 * and rethrows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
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
using TalraVia;
using TalraVia.Constant;
using TalraVia.Poco;
using TalraVia.DTO.SupplyGroup;
using System.Collections.Generic;
using Evrenia.MMBLL;

namespace Evrenia.MMBLL.SupplyGroup
{
    /// <summary>
    /// Summary description class 'SupplyGroup'.
    /// Business Logic Layer.
    /// </summary>
    public class SupplyGroupBLL : ISupplyGroupBLL

    {

        /// <summary>
        /// Loads only Id, Code and Name for the page and returns them as picklist JSON. With IsCount
        /// it returns the number of groups the criteria select instead.
        /// </summary>
        public string GetSelectListSupplyGroup(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            ICommonFunctionFrameDAL commonFunctions = new CommonFunctionFrameDAL();
            IGenericFrameDAL genericNhibernateDAL = new GenericNhibernateFrameDAL();

            IEnumerable<SupplyGroupPickListDTO> picklistInformation = null;
            try
            {
                if (IsCount)
                {
                    // Count mode is not given FirstNumber or MaxResult, so paging has no effect on
                    // it, and it returns the count as a string instead of JSON.
                    return genericNhibernateDAL.GetGenericCriteriaLoadRecordsCount<TalraVia.Poco.SupplyGroup>("Id", LoginDTO, CriteriaDTO).ToString();
                }
                List<TalraVia.Poco.SupplyGroup> SupplyGroupList = new List<TalraVia.Poco.SupplyGroup>();

                // Only the three named fields are loaded. The picklist conversion then maps them
                // onto SupplyGroupPickListDTO before serialization.
                SupplyGroupList = genericNhibernateDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.SupplyGroup>("Id,Code,Name", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);
                picklistInformation = commonFunctions.GenericConversionPocoListToPicklist<SupplyGroupPickListDTO>(SupplyGroupList);
                return commonFunctions.SerializeJson(picklistInformation);
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                commonFunctions = null;
                genericNhibernateDAL = null;
                picklistInformation = null;
            }
        }



        public string SaveSupplyGroup(SupplyGroupDTO SupplyGroupDTO, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL genericNhibernateDAL = null;
            ICommonFunctionFrameDAL commonFunctions = new CommonFunctionFrameDAL();
            try
            {
                int Count = 1;
                genericNhibernateDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO);


                //Conversion for DTO to Poco

                TalraVia.Poco.SupplyGroup SupplyGroup = commonFunctions.GenericConversionDToToPoco<TalraVia.Poco.SupplyGroup>(SupplyGroupDTO);
                // The Id is captured before any numbering because it picks the path later: zero
                // means insert, and anything else means replace the details of an existing group.
                int mode = SupplyGroup.Id;
                // One number covers the header and one covers each detail row, so three details
                // reserve a block of four numbers.
                Count = Count + SupplyGroup.SupplyGroupDetailArray.Count;

                AutoNumberDTO autoNumber = genericNhibernateDAL.GetNumber(Count, "SUPPLYGROUP", LoginDTO);

                if (SupplyGroup.Id == 0)
                {
                    // An existing group keeps its own Id. Only a new group takes the first number
                    // of the block.
                    SupplyGroup.Id = autoNumber.StartNumber;
                }

                SupplyGroup = genericNhibernateDAL.StandardFieldAssiging<TalraVia.Poco.SupplyGroup>("SUPPLYGROUP", SupplyGroup, LoginDTO, true);

                int i = 1;
                for (int x = 0; x < SupplyGroup.SupplyGroupDetailArray.Count; x++)
                {
                    

                    // Sets the back-reference so each detail points at this converted header
                    // rather than at whatever the DTO conversion produced.
                    SupplyGroup.SupplyGroupDetailArray[x].SupplyGroup = SupplyGroup;
                    // Every detail gets a fresh number, even on update and even if it already had
                    // an Id. With StartNumber 500 and three details, they become 501, 502 and 503.
                    // On update, slot 500 of the block is reserved but not used.
                    SupplyGroup.SupplyGroupDetailArray[x].Id = autoNumber.StartNumber + i;
                    i++;
                    
                }


                string JsonString = commonFunctions.SerializeJosn(SupplyGroupDTO);

                if (mode == 0)
                {
                    genericNhibernateDAL.Save(SupplyGroup, LoginDTO, null);

                }
                else
                {
                    //SUPPLY ISSUE EXPIRING THE RECORD HENCE THE SUPPLYGROUP BILLOF MATERIAL WORK ORDER POSTIVE CURRENT STOCKS KEPT ON
                    //DECREASING.
                    string Hql = "DELETE FROM MSUPPLYGROUPDETAIL WHERE SUPPLYGROUPID =" + SupplyGroup.Id.ToString() + " ";
                    // The existing detail rows are removed by header id before the save, so the
                    // freshly numbered details replace them instead of sitting beside them.
                    genericNhibernateDAL.ExceuteUpdateQuery(Hql, LoginDTO, null);

                    genericNhibernateDAL.SaveOrUpdateGeneric(SupplyGroup, LoginDTO, null);

                }


                // The commit happens only after the insert, or the delete plus save, has
                // succeeded. Otherwise the catch rolls everything back.
                genericNhibernateDAL.Commit();

                // The group's Name is returned, not its Id.
                return SupplyGroup.Name;
            }
            catch (Exception ex)
            {
                if (genericNhibernateDAL != null)
                {
                    genericNhibernateDAL.Rollback();
                }
                throw ex;
            }
            finally
            {
                genericNhibernateDAL = null;
                commonFunctions = null;
            }
        }

    }


}

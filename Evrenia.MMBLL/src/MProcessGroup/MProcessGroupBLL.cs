/*
 * Builds a paged JSON pick list of process groups that match the caller's criteria and login. The
 * one method asks the generic NHibernate data layer for the listed fields only, converts the
 * entities to pick-list DTOs with the common-function helper, and serializes the result. A count
 * request skips all of this. Both helpers are created on each call, so calls share no state.
 */
#region Directives
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;
using TalraVia.DTO.MRPRun;
using TalraVia.DTO.MprocessGroup;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.Poco;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
#endregion
namespace Evrenia.MMBLL.MProcessGroup
{
    using MProcessGroup = TalraVia.Poco.MProcessGroup;

    //Implements the MProcessGroupBLL
    public class MProcessGroupBLL : IMProcessGroupBLL
    {
        #region GetSelectListMprocessGroup
        /// <summary>
        /// GetSelectListMprocessGroup
        /// </summary>
        public string GetSelectListMprocessGroup(int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO, bool IsCount = false)
        {
            ICommonFunctionFrameDAL CFDaL = new CommonFunctionFrameDAL();
            IGenericFrameDAL GenDAL = new GenericNhibernateFrameDAL();
         
            // Declared before the try so the finally block can clear it on every exit path,
            // whether the method returns or throws.
            IEnumerable<MProcessGroupPickListDTO> MprocessGroupListDTO = null;
            try
            {
                
                string OutputStr = "";
                // In count mode no query runs, and the method always returns the text "0".
                if (!IsCount)
                {
                    List<MProcessGroup> MprocessGroupListPOCO = new List<MProcessGroup>();
                    // FirstNumber and MaxResult page the pick list; the select list loads only Id,
                    // Code and Name.
                    MprocessGroupListPOCO = GenDAL.GetGenericCriteriaLoadFields<MProcessGroup>("Id,Code,Name", FirstNumber, MaxResult, LoginDTO, CriteriaDTO);
                    // The DTO list, not the entities, is what gets serialized, so only fields the
                    // pick-list DTO carries reach the JSON.
                    MprocessGroupListDTO = CFDaL.GenericConversionPocoListToPicklist<MProcessGroupPickListDTO>(MprocessGroupListPOCO);
                    OutputStr = CFDaL.SerializeJson<IEnumerable<MProcessGroupPickListDTO>>(MprocessGroupListDTO);
 
                }
                else
                {
                    OutputStr = "0";
                }
                return OutputStr;
            }
            catch (Exception Ex)
            {
                // No transaction is opened here, so a failure from the query, the conversion or
                // the serialization simply goes back to the caller.
                throw Ex;
            }
            finally
            {
                CFDaL = null;
                GenDAL = null;

                MprocessGroupListDTO = null;
            }
        }

        #endregion
    }


}

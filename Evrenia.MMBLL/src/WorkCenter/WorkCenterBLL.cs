/*
 * Builds the work center pick list as JSON. It opens a lazy-loading data session for the caller's
 * login, loads work centers matching the criteria, converts them to picklist entries and
 * serializes them. The session is committed before the JSON is returned, and any error is rethrown
 * to the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Evrenia.FrameworkDAL.CustomCode.FillEventLogDTO;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.WorkCenter;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.AdminDAL.CustomeCode.VnoGeneration;
using Evrenia.FrameworkDAL.CustomCode.Authentication;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.FrameworkDAL.Criteria.CommonCriteria;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.WorkCenter
{
    public class WorkCenterBLL : IWorkCenterBLL
    {
        public string GetSelectListWorkCenter(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL CommonFunctionFrameDAL = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL GLFDAL = null;
            IEnumerable<WorkCenterPicklistDTO> WorkCenterPicklistDTO = null;
            try
            {
                GLFDAL = new Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate.GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                List<TalraVia.Poco.WorkCenter> WorkCenterArray = new List<TalraVia.Poco.WorkCenter>();

                // The fields are named in one comma-separated string, so only those three are
                // filled on each returned work center.
                WorkCenterArray = GLFDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.WorkCenter>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO);

                WorkCenterPicklistDTO = CommonFunctionFrameDAL.GenericConversionPocoListToPicklist<WorkCenterPicklistDTO>(WorkCenterArray);
                // The commit runs only when loading and conversion succeed, because an exception
                // jumps straight to the catch.
                GLFDAL.Commit();
                return CommonFunctionFrameDAL.SerializeJson<IEnumerable<WorkCenterPicklistDTO>>(WorkCenterPicklistDTO);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                CommonFunctionFrameDAL = null;
                GLFDAL = null;
                WorkCenterPicklistDTO = null;
            }
        }
    }
}

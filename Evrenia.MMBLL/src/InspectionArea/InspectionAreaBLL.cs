/*
 * Builds a JSON picklist of inspection areas. It loads only the Id and Area fields of
 * InspectionArea records through the Nhibernate-backed generic DAL, filtered by the caller's
 * criteria and login, then converts them to picklist DTOs and serializes them. Each call creates
 * its own two DAL helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using TalraVia.DTO.InspectionArea;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.GenericClassDAL;
namespace Evrenia.MMBLL.InspectionArea
{
    public class InspectionAreaBLL : IInspectionAreaBLL
    {
        public string GetSelectListInspectionArea(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL storedProc = new CommonFunctionFrameDAL();
            IGenericFrameDAL CommonFunctionNhibernate = new GenericNhibernateFrameDAL();

            IEnumerable<InspectionAreaPicklistDTO> picklistDTO = null;
            try
            {

                List<TalraVia.Poco.InspectionArea> InspectionArea = new List<TalraVia.Poco.InspectionArea>();
                // Comma-separated names of the only fields requested from the load, which feed the
                // picklist conversion.
                String selectFields = "Id,Area";
                InspectionArea = CommonFunctionNhibernate.GetGenericCriteriaLoadFields<TalraVia.Poco.InspectionArea>(selectFields, -1, -1, LoginDTO, CriteriaDTO, null);

                picklistDTO = storedProc.GenericConversionPocoListToPicklist<InspectionAreaPicklistDTO>(InspectionArea);

                // The finally block runs after this string is computed, so clearing the locals
                // there does not change the returned value.
                return storedProc.SerializeJson<IEnumerable<InspectionAreaPicklistDTO>>(picklistDTO);

            }
            catch (Exception Ex)
            { 
            throw Ex;
            }
            finally
            {
                storedProc = null;
                CommonFunctionNhibernate = null;
                picklistDTO = null;
            }
        }
    }
}

/*
 * Builds a JSON picklist of targets for a selection list. It loads only the Id, Code and Name
 * fields of the Target records that match the caller's criteria, converts them into picklist DTOs
 * and serializes the list. Exceptions go back to the caller, and the finally block clears the
 * local references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.Target;
using TalraVia.Poco;

namespace Evrenia.MMBLL.Target
{
    public class TargetBLL : ITargetBLL
    {
        public string GetSelectListTarget(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericDAL = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL CommonFunction = new CommonFunctionFrameDAL();
            IEnumerable<TargetPicklistDTO> Picklist = null;
            try
            {
                List<TalraVia.Poco.Target> ListTarget = new List<TalraVia.Poco.Target>();
                // Only the named fields are requested. The result comes back untyped and is cast
                // element by element to Target, so any element of another type would throw
                // InvalidCastException here.
                ListTarget = GenericDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.Target>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO).Cast<TalraVia.Poco.Target>().ToList();
                Picklist = CommonFunction.GenericConversionPocoListToPicklist<TargetPicklistDTO>(ListTarget);
                return CommonFunction.SerializeJson(Picklist);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                GenericDAL = null;
                CommonFunction = null;
                Picklist = null;
            }
        }
    }
}

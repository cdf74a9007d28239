/*
 * Returns material groups matching a criteria object as a JSON picklist that holds only their Id,
 * Code and Name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.AutoNumber;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.MaterialGroup;
using TalraVia.Poco;

namespace Evrenia.MMBLL.MaterialGroup
{
    public class MaterialGroupBLL : IMaterialGroupBLL
    {
        public string GetSelectListMaterialGroup(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            IGenericFrameDAL GenericDALObject = new GenericNhibernateFrameDAL();
            ICommonFunctionFrameDAL commonFunctionFrameDALObject = new CommonFunctionFrameDAL();
            IEnumerable<MaterialGroupPicklistDTO> materialGroupPicklist = null;

            try
            {
                // The empty list created here is replaced by the query result on the next line.
                List<TalraVia.Poco.MaterialGroup> materialGroupPocoList = new List<TalraVia.Poco.MaterialGroup>();
                // Passes -1 for both numeric arguments, as the account picklist does, instead of
                // caller paging values. The non-lazy data layer is used, so no Commit or Rollback
                // is called, and errors are rethrown as they arrive.
                materialGroupPocoList = GenericDALObject.GetGenericCriteriaLoadFields<TalraVia.Poco.MaterialGroup>("Id,Code,Name", -1, -1,
                                                                                LoginDTO, CriteriaDTO, null);

                materialGroupPicklist = commonFunctionFrameDALObject.GenericConversionPocoListToPicklist<MaterialGroupPicklistDTO>(materialGroupPocoList);

                return commonFunctionFrameDALObject.SerializeJson<IEnumerable<MaterialGroupPicklistDTO>>(materialGroupPicklist);
            }
            catch (Exception SelectListMaterialGroupExceptionObject)
            {
                throw SelectListMaterialGroupExceptionObject;
            }
            finally
            {
                GenericDALObject = null;
                commonFunctionFrameDALObject = null;
                materialGroupPicklist = null;
            }
        }
    }
}

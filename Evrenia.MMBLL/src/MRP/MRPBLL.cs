/*
 * Returns MRP records as a JSON picklist. The method loads MRP entities matching the caller's
 * criteria through a lazy-loading NHibernate data layer, then converts them to MRPPicklistDTO
 * items and serializes that list. The finally block commits the data layer after the work finishes
 * or throws.
 */
namespace Evrenia.MMBLL.MRP
{
    using System;
    using System.Collections.Generic;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
    using Evrenia.FrameworkDAL.CustomCode.GenericClass;
    using Evrenia.FrameworkDAL.DTO.Event;
    using Evrenia.FrameworkDAL.DTO.Login;
    using Evrenia.FrameworkDAL.DTO.Criteria;
    using TalraVia.Poco;
    using TalraVia.DTO.MRP;

    public class MRPBLL : IMRPBLL
    {
        public string GetSelectListMRP(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL lCommonFunction = new CommonFunctionFrameDAL();
            IGenericLazyLoadingFrameDAL lGenericLazyLoading = null;
            IEnumerable<MRPPicklistDTO> lListMRPPicklistDTO = null;

            List<MRP> lMRPList = new List<MRP>();
            try
            {
                // The data layer is created per call with the caller's login, so each request gets
                // its own session, which the finally block commits.
                lGenericLazyLoading = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                // Only the Id, Code and Name fields are requested, which is all the picklist DTOs
                // need.
                lMRPList = lGenericLazyLoading.GetGenericCriteriaLoadFields<MRP>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);
                lListMRPPicklistDTO = lCommonFunction.GenericConversionPocoListToPicklist<MRPPicklistDTO>(lMRPList);

                return lCommonFunction.SerializeJson(lListMRPPicklistDTO);
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                // Commit runs on both the success and the exception path.
                lGenericLazyLoading.Commit();
                lCommonFunction = null;
                lGenericLazyLoading = null;
                lListMRPPicklistDTO = null;
                lMRPList = null;
            }
        }
    }
}

/*
 * Builds the lot type picklist as JSON text. Lot type records matching the caller's criteria are
 * loaded with only their Id and Name fields, converted to picklist DTOs and serialized, all within
 * the one method.
 */
using System;
using System.Collections.Generic;
using Evrenia.MMBLL.LotType;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.GenericClassDAL;
using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Event;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.Poco;
using TalraVia.DTO.LotType;

namespace Evrenia.MMBLL.LotType
{
    /// <summary>
    /// Holds no fields, so calls share no state; each call creates its own helper and data-access
    /// objects.
    /// </summary>
    public class LotTypeBLL : ILotTypeBLL
    {
        #region Lot Type Picklist
        public string GetSelectListLotType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL objCommonBLL = new CommonFunctionFrameDAL();
            IGenericFrameDAL objGenericDAL = new GenericNhibernateFrameDAL();
            IEnumerable<LotTypePicklistDTO> ObjPicklist = null;
            try
            {
                List<TalraVia.Poco.LotType> objLotTypelist = new List<TalraVia.Poco.LotType>();
                // Only Id and Name are requested, which keeps the query narrow to what the
                // picklist needs.
                objLotTypelist = objGenericDAL.GetGenericCriteriaLoadFields<TalraVia.Poco.LotType>("Id,Name", -1, -1, LoginDTO, CriteriaDTO, null);
                ObjPicklist = objCommonBLL.GenericConversionPocoListToPicklist<LotTypePicklistDTO>(objLotTypelist);
                // Callers receive serialized text rather than objects, so they must parse the JSON
                // themselves.
                return objCommonBLL.SerializeJson<IEnumerable<LotTypePicklistDTO>>(ObjPicklist);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                objCommonBLL = null;
                objGenericDAL = null;
                ObjPicklist = null;

            }
        }
        #endregion Lot Type Picklist
    }
}

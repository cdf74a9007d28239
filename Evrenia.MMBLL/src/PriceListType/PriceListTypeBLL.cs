/*
 * Returns price list types as a JSON picklist. The single method creates its data-access and
 * common-function helpers on each call and passes the caller's criteria and login to the loader.
 * It then converts the loaded records to picklist DTOs and serializes them, so no state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using Evrenia.FrameworkDAL.DTO.Criteria;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.GenericClassDAL;
using TalraVia.DTO.PriceListType;

namespace Evrenia.MMBLL.PriceListType
{
    using TalraVia.Poco;

    public class PriceListTypeBLL : IPriceListTypeBLL
    {
        public string GetSelectListPriceListType(CriteriaDTO CriteriaDTO, LoginDTO LoginDTO)
        {
            ICommonFunctionFrameDAL _ObjCommonFunction = new CommonFunctionFrameDAL();
            IGenericFrameDAL _ObjGenericNhibernateFrameDAL = new GenericNhibernateFrameDAL();
            IEnumerable<PriceListTypePicklistDTO> _LstPriceListType = null;
            try
            {
                List<PriceListType> _LstPriceListTypePoco = new List<PriceListType>();
                // The empty list created above is replaced by this result. Only the Id, Code and
                // Name fields are named for loading.
                _LstPriceListTypePoco = _ObjGenericNhibernateFrameDAL.GetGenericCriteriaLoadFields<PriceListType>("Id,Code,Name", -1, -1, LoginDTO, CriteriaDTO, null);
                _LstPriceListType = _ObjCommonFunction.GenericConversionPocoListToPicklist<PriceListTypePicklistDTO>(_LstPriceListTypePoco);
                return _ObjCommonFunction.SerializeJson(_LstPriceListType);
            }
            catch (Exception ex)
            {
                // Any failure from loading, conversion or serialization propagates to the caller,
                // and nothing is returned.
                throw ex;
            }
            finally
            {
                // These resets run on both the success path and the exception path.
                _ObjCommonFunction = null;
                _ObjGenericNhibernateFrameDAL = null;
                _LstPriceListType = null;
            }
        }
    }
}

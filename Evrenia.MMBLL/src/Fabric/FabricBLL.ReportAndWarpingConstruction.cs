/*
 * Builds string results for fabric reads. GetFabricReport loads one fabric record through a
 * lazy-loading NHibernate data layer, converts it to a FabricDTO and returns it serialized as
 * JSON, committing on success and rolling back on failure. GetFabricConstructionForWarping fetches
 * the fabric's construction rows and hands them with the order quantity to the warping
 * calculation, or returns a fixed message when there are none. Both rethrow every exception.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.CommonFunction;
using Evrenia.FrameworkDAL.CustomCode.GenericClass.Nhibernate;
using TalraVia.Poco;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Event;
using TalraVia.DTO.Fabric;
using TalraVia.CustomCode.Fabric;


namespace Evrenia.MMBLL.Fabric
{
    public partial class FabricBLL : IFabricBLL
    {
        public string GetFabricReport(int FabricId, LoginDTO LoginDTO)
        {
            IGenericLazyLoadingFrameDAL _IGenericLazyLoadingFrameDAL = null;
            ICommonFunctionFrameDAL _ICommonFunctionFrameDAL = new CommonFunctionFrameDAL();


            try
            {
                // Created inside the try, so if the constructor throws, the variable stays null
                // and the catch skips Rollback.
                _IGenericLazyLoadingFrameDAL = new GenericNhibernateLazyLoadingFrameDAL(LoginDTO, false, false);
                TalraVia.Poco.Fabric FabPoco = _IGenericLazyLoadingFrameDAL.Get<TalraVia.Poco.Fabric>(FabricId, LoginDTO, null);
                FabricDTO fabDTO = _ICommonFunctionFrameDAL.GenericConversionPocoToDTo<FabricDTO>(FabPoco);
                List<FabricDTO> fabricDTOList = new List<FabricDTO>();
                // Wrapping the single DTO in a list makes the JSON an array with one element
                // rather than a bare object.
                fabricDTOList.Add(fabDTO);
                string jsonString = _ICommonFunctionFrameDAL.SerializeJosn(fabricDTOList);
                // Commit comes after serialization, so a failure in loading, conversion or
                // serialization ends in Rollback instead.
                _IGenericLazyLoadingFrameDAL.Commit();

                return jsonString;
            }
            catch (Exception _Ex)
            {
                if (_IGenericLazyLoadingFrameDAL != null)
                {
                    _IGenericLazyLoadingFrameDAL.Rollback();
                }
                throw _Ex;
            }
            finally
            {
                _IGenericLazyLoadingFrameDAL = null;
                _ICommonFunctionFrameDAL = null;
            }
        }


        public string GetFabricConstructionForWarping(int OrderQty, int FabricId, LoginDTO LoginDTO)
        {
            IFabricDAL _IFabricDAL =  new FabricDAL();
            try
            {
                _IFabricDAL = new FabricDAL();
                List<FabricConstructionCalculationDTO> FabConstructionDTOList = _IFabricDAL.GetFabricConstruction(FabricId, LoginDTO);

                // An empty list yields the literal message text in place of a calculation result,
                // so callers must tell the two apart by content.
                if (FabConstructionDTOList.Count > 0)
                {
                    return GetFabricConstructionCalulationForWarping(OrderQty, FabConstructionDTOList, LoginDTO);
                }
                else
                {
                    return "Construction Fields Not Found";
                }
            }
            catch (Exception _Ex)
            {
                throw _Ex; 
            }
            finally
            {
                _IFabricDAL = null;
            }
        }
    }
}

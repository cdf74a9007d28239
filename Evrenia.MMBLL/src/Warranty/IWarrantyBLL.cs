using System.Collections.Generic;
using TalraVia.DTO.Warranty;
using Evrenia.FrameworkDAL.DTO.Login;
using System.ServiceModel;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;

namespace Evrenia.MMBLL.Warranty
{
    /// <summary>
    /// Warranty service contract.
    /// </summary>
    public interface IWarrantyBLL
    {
        /// <summary>
        /// The GenericDal default of null applies only to in-process callers.
        /// </summary>
        [OperationContract]
        bool WarrantySave(List<WarrantyDTO> WarrantyDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal = null);

        /// <summary>
        /// updated warranty status
        /// </summary>
        /// <param name="WarrantyId"></param>
        /// <param name="IsEWAccepted"></param>
        /// <param name="ValidTo"></param>
        /// <param name="ObjectTypeId"></param>
        /// <param name="ConnectionName"></param>
        /// <returns></returns>
        [OperationContract]
        string WarrantyStatusUpdate(string WarrantyId, int IsEWAccepted, string ValidTo, string ObjectTypeId, string ConnectionName);

        /// <summary>
        /// To generate the warranty mail
        /// </summary>
        /// <param name="BaseUri"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string WarrantyMailGenerate(string BaseUri, LoginDTO LoginDTO);

        /// <summary>
        /// WarrantyDataBasedonId
        /// </summary>
        /// <param name="WarrantyId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string WarrantyDataBasedonId(int WarrantyId, LoginDTO LoginDTO);
    }
}

/*
 * Declares the pack-number and lot steps that work through an IGenericLazyLoadingFrameDAL. Every
 * method here requires that parameter, whereas IPackDetailBLL makes it optional.
 */
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.CustomCode.GenericClass;
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Lot;
using TalraVia.DTO.Pack;


namespace Evrenia.MMBLL.PackDetail
{
    public interface IPackDetailLib
    {
        bool FormLotAndSave(List<PackNumberDTO> PackNumberDTOs, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        bool PackNumberUpdate(object DTO, object POCO, int EntityId, int PackNumberTag, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        /// <summary>
        /// This generic overload of PackNumberUpdate has five parameters and no POCO. A
        /// six-argument call binds to the object-based overload above, and a five-argument call
        /// binds here, with T inferred from DTO.
        /// </summary>
        bool PackNumberUpdate<T>(T DTO, int EntityId, int PackNumberTag, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        String PackNumberSave(object DTO, object POCO, int EntityId, int PackNumberTag, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        String PackNumberSaveNew(object DTO, object POCO, int EntityId, int PackNumberTag, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        int SaveAndGetLotId(LotDTO LotDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
        int GetPackNumber(PackNumberDTO PackNumberDTO, LoginDTO LoginDTO, IGenericLazyLoadingFrameDAL GenericDal);
    }
}

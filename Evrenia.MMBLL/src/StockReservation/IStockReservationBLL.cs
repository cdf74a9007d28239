using System;
using System.Collections.Generic;
using System.ServiceModel;
using TalraVia.DTO.StockReservation;
using Evrenia.FrameworkDAL.DTO.Login;
using Evrenia.FrameworkDAL.DTO.Criteria;

namespace Evrenia.MMBLL.StockReservation
{
    /// <summary>
    /// Reservation service contract. Save, get and delete all return strings, not bools or ids.
    /// </summary>
    public interface IStockReservationBLL
    {
        /// <summary>
        ///  save StockReservation
        /// </summary>
        /// <param name="StockReservationDTOs"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string SaveStockReservation(List<StockReservationDTO> StockReservationDTOs, LoginDTO LoginDTO);
        /// <summary>
        /// GetStockReservation method
        /// </summary>
        /// <param name="StockReservationId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetStockReservation(int StockReservationId, LoginDTO LoginDTO);
        /// <summary>
        /// To Delete Stock Reservation
        /// </summary>
        /// <param name="StockReservationId"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string DeleteStockReservation(int StockReservationId, LoginDTO LoginDTO);
        /// <summary>
        ///  GetSelectListReservationFor
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetSelectListReservationFor(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// GetSelectListReservationFrom
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="FirstNumber"></param>
        /// <param name="MaxResult"></param>
        /// <param name="CriteriaDTO"></param>
        /// <param name="LoginDTO"></param>
        /// <returns></returns>
        [OperationContract]
        string GetSelectListReservationFrom(int Type, int FirstNumber, int MaxResult, CriteriaDTO CriteriaDTO, LoginDTO LoginDTO);
        /// <summary>
        /// The reservation is addressed by the object header type and header id.
        /// </summary>
        [OperationContract]
        string GetStockReservationTypeBased(int Type, int ObjectHeaderTypeId, int ObjectHeaderId, LoginDTO LoginDTO);
        /// <summary>
        /// Moves stock into a reservation for a given store and operating unit.
        /// </summary>
        [OperationContract]
        string StockToReservation(int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId, int StoreId, int OuId, LoginDTO LoginDTO);
        /// <summary>
        /// Releases a reservation. Unlike StockToReservation, it takes no StoreId.
        /// </summary>
        [OperationContract]
        string DeReservation(int ObjectHeaderTypeId, int ObjectHeaderId, int ObjectTypeId, int ObjectId, int OuId, LoginDTO LoginDTO);
    }
}

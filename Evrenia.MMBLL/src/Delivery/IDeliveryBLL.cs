/*
 * Saves a list of deliveries or deletes one by id, each call giving a bool result.
 */
using Evrenia.FrameworkDAL.DTO.Login;
using TalraVia.DTO.Delivery;
using System.Collections.Generic;

namespace Evrenia.MMBLL.Delivery
{
    public interface IDeliveryBLL
    {
        bool SaveDelivery(List<DeliveryDTO> DeliveryDTOs, LoginDTO LoginDTO);
        bool Delete(int DeliveryId, LoginDTO LoginDTO);
    }
}

/*
 * Fills in default delivery schedules on a head DTO when delivery tracking is off (value 0). Each
 * detail line whose schedule list is empty gets a single schedule built from the head's party and
 * branch and the detail's required date and quantities. Details that already have schedules are
 * left alone, and the same DTO is changed in place and returned.
 */
using System;
using System.Collections.Generic;
using TalraVia.DTO.MMHead;

namespace Evrenia.MMBLL.MMHead
{
    public partial class MMHeadBLL : IMMHeadBLL
    {
        public MMHeadDTO FormingScheduleArray(MMHeadDTO MMHeadDTO, byte DeliveryTracking)
        {
            try
            {
                // Any non-zero tracking value skips all changes and returns the DTO as received.
                if (DeliveryTracking == 0)
                {
                    for (int i = 0; i < MMHeadDTO.MMDetailArray.Count; i++)
                    {
                        // Only empty lists are filled, so a repeat call finds one schedule and
                        // adds nothing.
                        if (MMHeadDTO.MMDetailArray[i].MMScheduleArray.Count == 0)
                        {
                            MMScheduleDTO MMScheduleDTO = new MMScheduleDTO();
                            List<MMScheduleDTO> MMScheduleArray = new List<MMScheduleDTO>();
                            MMScheduleDTO.MMScheduleSlNo = 1;
                            MMScheduleDTO.PartyId = MMHeadDTO.PartyId;
                            MMScheduleDTO.PartyBranchId = MMHeadDTO.PartyBranchId;
                            MMScheduleDTO.MMScheduleScheduleDate = MMHeadDTO.MMDetailArray[i].MMDetailRequiredDeliveryDate;
                            // Scheduled and good quantity both take the detail's good quantity: a
                            // detail with 50 good gives 50 and 50.
                            MMScheduleDTO.MMScheduleScheduleQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                            MMScheduleDTO.MMScheduleGoodQuantity = MMHeadDTO.MMDetailArray[i].MMDetailGoodQuantity;
                            MMScheduleDTO.MMScheduleRejectedQuantity = MMHeadDTO.MMDetailArray[i].MMDetailRejectedQuantity;
                            MMScheduleDTO.MMScheduleReworkQuantity = MMHeadDTO.MMDetailArray[i].MMDetailReworkQuantity;
                            MMScheduleDTO.MMScheduleOtherQuantity = MMHeadDTO.MMDetailArray[i].MMDetailOtherQuantity;
                            MMScheduleDTO.MMScheduleRemarks = "NONE";
                            MMScheduleArray.Add(MMScheduleDTO);
                            // Swaps the empty list for a new one holding only this schedule.
                            MMHeadDTO.MMDetailArray[i].MMScheduleArray = MMScheduleArray;
                        }
                    }
                }
                return MMHeadDTO;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }
}

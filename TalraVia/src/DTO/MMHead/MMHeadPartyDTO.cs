/*
 * Holds only a party id, exposed through a get/set property that reads 0 until set.
 */
#region Using Directives


using Evrenia.FrameworkDAL;
using Evrenia.FrameworkDAL.DTO;

#endregion

namespace TalraVia.DTO.MMHead
{ 
    public class MMHeadPartyDTO
    {
        int partyid;

        public int PartyId { get => partyid; set => partyid = value; }
    }
}

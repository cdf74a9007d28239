#region Using Directives


using Brasavik.FrameworkDAL;
using Brasavik.FrameworkDAL.DTO;
using Brasavik.FrameworkDAL.BaseClasses;

#endregion

namespace TalraVia.DTO.MMHead
{ 
    /// <summary>
    /// Holds only a party id.
    /// </summary>
    public class MMHeadPartyDTO
    {
        int partyid;

        public int PartyId { get => partyid; set => partyid = value; }
    }
}

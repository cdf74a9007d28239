using Evrenia.AccountsDAL.DTO.Party;
using Evrenia.FrameworkDAL.DTO.Login;

namespace Evrenia.AccountsBLL.Party
{
    /// <summary>
    /// Parties (MPARTY) with their branches (MPARTYBRANCH) and addresses (MADDRESS).
    /// </summary>
    public interface IPartyBLL
    {
        /// <summary>Saves a new party with one branch and its address; returns the SuccessDTO as JSON.</summary>
        string SavePartyCustomized(CustomizedSimplePartyDTO CustomizedSimplePartyDTO, LoginDTO LoginDTO);
    }
}

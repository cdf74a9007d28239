/*
 * Holds a party's id, code and name as plain get/set pairs over private fields; nothing is
 * validated, and an unset object reads id 0 with null code and name.
 */
namespace Evrenia.AccountsDAL.DTO.Party
{
    /// <summary>
    /// A party as a list row.
    /// </summary>
    public class PartyDTO
    {
        int partyid;
        public int PartyId
        {
            get { return partyid; }
            set { partyid = value; }
        }

        string partycode;
        public string PartyCode
        {
            get { return partycode; }
            set { partycode = value; }
        }

        string partyname;
        public string PartyName
        {
            get { return partyname; }
            set { partyname = value; }
        }
    }
}

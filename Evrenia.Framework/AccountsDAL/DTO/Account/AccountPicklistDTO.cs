namespace Evrenia.AccountsDAL.DTO.Account
{
    /// <summary>
    /// An account as a pick-list row: its id, code and name.
    /// </summary>
    public class AccountPicklistDTO
    {
        int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        string code;
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}

namespace Evrenia.CostingDAL.DTO.ResourceType
{
    /// <summary>
    /// A resource in a pick list: id, code and name.
    /// </summary>
    public class ResourcePicklistDTO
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

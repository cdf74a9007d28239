namespace TalraVia.DTO.ItemGroup
{
    /// <summary>
    /// The attr block of an item group tree node: the group's id and code, carried beside the
    /// node's display text.
    /// </summary>
    public class ItemGroupTreeAttributeDTO
    {
        private int id;
        private string code;

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }
    }
}

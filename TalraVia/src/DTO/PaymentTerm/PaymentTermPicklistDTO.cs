/*
 * Holds a payment term's id, code and name as a struct, so every assignment copies it, and an
 * unset instance has id 0 and null strings.
 */
namespace TalraVia.DTO.PaymentTerm
{
    public struct PaymentTermPicklistDTO
    {
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        private string code;

        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}

/*
 * Minimal id, code and name triple for duty tariff pick lists, where each property just stores and
 * returns its field.
 */
namespace TalraVia.DTO.DutyTariff
{
    public class DutyTariffPicklistDTO
    {
        private int id;
        private string code;
        private string name;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Code
        {
            get { return code; }
            set { code = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}

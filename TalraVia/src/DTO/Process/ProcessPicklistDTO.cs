/*
 * A value-type summary of a process. Assigning or passing it copies all six fields, so changing a
 * copy leaves the original as it was.
 */
namespace TalraVia.DTO.Process
{
    public struct ProcessPicklistDTO
    {
        private int id;
        private string code;
        private string name;
        private byte ratetype;
        private double charges;
        /// <summary>
        /// A struct field has no initializer here, so default(ProcessPicklistDTO) gives RatePer 0,
        /// not the 1 that ProcessDTO starts with.
        /// </summary>
        private double rateper;

        public int Id { get { return id; } set { id = value; } }
        public string Code { get { return code; } set { code = value; } }
        public string Name { get { return name; } set { name = value; } }
        public byte RateType { get { return ratetype; } set { ratetype = value; } }
        public double Charges { get { return charges; } set { charges = value; } }
        public double RatePer { get { return rateper; } set { rateper = value; } }
    }
}

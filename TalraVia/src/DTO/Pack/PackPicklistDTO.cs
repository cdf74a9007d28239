/*
 * Holds an id, code, name and conversion factor as a struct, so every assignment copies all four
 * values. A default instance has Id 0, null Code and Name, and ConversionFactor 0.
 */
namespace TalraVia.DTO.Pack
{
    public struct PackPicklistDTO
    {
        private int id;
        private string code;
        private string name;
        private double conversionfactor;

        public int Id
        {
            set { id = value; }
            get { return id; }
        }

        public string Code
        {
            set { code = value; }
            get { return code; }
        }

        public string Name
        {
            set { name = value; }
            get { return name; }
        }

        public double ConversionFactor
        {
            set { conversionfactor = value; }
            get { return conversionfactor; }
        }
    }
}

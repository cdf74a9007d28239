/*
 * Carries the id, code and name of one material grade for a pick list, as a class, so copies share
 * one object.
 */
namespace TalraVia.DTO.MaterialGrade
{
    public class MaterialGradePickListDTO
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

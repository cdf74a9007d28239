/*
 * Carries only an id, a code and a name, each stored and returned as given. A new instance has Id
 * 0 and null Code and Name, and nothing ties these values to any StandardDTO.
 */
using Evrenia.FrameworkDAL.Poco.Base;

namespace TalraVia.DTO.Standard
{
    public class StandardPickListDTO
    {
        private int id;
        private string code;
        private string name;
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
    }
}

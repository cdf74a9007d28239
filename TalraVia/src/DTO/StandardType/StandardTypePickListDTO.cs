/*
 * Carries a standard type as only an id, a code and a name, each property storing and returning
 * its field unchanged. A new instance holds Id 0 with null Code and Name.
 */
using Evrenia.FrameworkDAL.Poco.Base;

namespace TalraVia.DTO.StandardType
{
    public class StandardTypePickListDTO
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

/*
 * Carries an id, code and name as settable properties. Being a class, it is passed by reference,
 * and a new instance has Id 0 and null Code and Name.
 */
namespace TalraVia.DTO.MRP
{
    public class MRPPicklistDTO
    {
        #region Properties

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

        #endregion

        #region Constructor

        public MRPPicklistDTO()
        {
        }

        #endregion
    }
}

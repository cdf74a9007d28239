/*
 * Carries one pick-list entry for a label: an id, a name, a code and a needle number.
 */
namespace TalraVia.DTO.Label
{
    /// <summary>
    /// This is a struct, so assigning it or reading it from a List makes a copy. Writing
    /// list[i].Name = x does not compile; the entry must be copied out, changed and stored back.
    /// </summary>
    public struct LabelPicklistDTO
    {
        private int id;
        private string name;
        private string code;
        private byte needlenumber;
        #region Property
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


        public byte NeedleNumber
        {
            get
            {
                return needlenumber;
            }

            set
            {
                needlenumber = value;
            }
        }
        #endregion
    }
}

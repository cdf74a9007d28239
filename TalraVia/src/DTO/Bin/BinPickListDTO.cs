/*
 * A value-type pair of an id and a number. Each assignment copies both fields, so changing a copy
 * leaves the original unchanged.
 */
namespace TalraVia.DTO.Bin
{
    public struct BinPickListDTO
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// A default-constructed value has Id 0 and a null Number.
        /// </summary>
        private string number;

        public string Number
        {
            get { return number; }
            set { number = value; }
        }

    }
}

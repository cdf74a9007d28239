/*
 * Pairs a collection id with its number in a small value-type struct, so copies are independent
 * and a default instance has Id 0 and a null Number.
 */
namespace TalraVia.DTO.Collection
{
    public struct CollectionPicklistDTO
    {
        #region class fields
        private int id;
        private string number;
        #endregion
        #region class properties
        public int Id { get => id; set => id = value; }
        public string Number { get => number; set => number = value; }
        #endregion

    }
}

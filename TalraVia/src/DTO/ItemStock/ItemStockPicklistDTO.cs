/*
 * Pairs an item-stock id with its bin number for pick lists; as a struct it copies by value, and
 * BinNumber is null in a default instance.
 */
namespace TalraVia.DTO.ItemStock
{
    public struct ItemStockPicklistDTO
    {
        int id;
        string binnumber;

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
        public string BinNumber
        {
            get
            {
                return binnumber;
            }
            set
            {
                binnumber = value;
            }
        }
    }
}

/*
 * Groups an item id with a lead time and a decimal final quantity as plain read/write properties.
 * All three start at 0 because none has an initializer.
 */
namespace TalraVia.DTO.BOM
{
    public class  BOMDetailForMRPDTO
    {
        int leadtime;
        public int LeadTime
        {
            get { return leadtime; }
            set { leadtime = value; }
        }

        decimal finalqunatity;
        public decimal FinalQuantity
        {
            get { return finalqunatity; }
            set { finalqunatity = value; }
        }

        int itemid;
        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
    }
}

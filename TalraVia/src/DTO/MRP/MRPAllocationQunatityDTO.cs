/*
 * Carries a single decimal allocation quantity in a settable property. A new instance holds 0
 * until the setter assigns a value.
 */
namespace TalraVia.DTO.MRP
{
    public class MRPAllocationQunatityDTO
    {
        #region Properties

        private decimal allocationqunatity;
        public decimal AllocationQuantity
        {
            get { return allocationqunatity; }
            set { allocationqunatity = value; }
        }


        #endregion

        #region Constructor

        public MRPAllocationQunatityDTO()
        {
        }

        #endregion
    }
}

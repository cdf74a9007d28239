/*
 * Holds an id with a forecast consumed quantity and a good quantity, both decimal so that sums
 * stay exact in base ten. GoodQuantity is backed by the field goodqunatity, and nothing relates
 * the two quantities to each other.
 */
using System.Data.SqlClient;
using Omu.ValueInjecter;

namespace TalraVia.DTO.MMHead
{
    public class MMDetailConsumedQuantityDTO
    {
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        
        private decimal forecastconsumedquantity;

        public decimal ForecastConsumedQuantity
        {
            get { return forecastconsumedquantity; }
            set { forecastconsumedquantity = value; }
        }
        
        private decimal goodqunatity;

        public decimal GoodQuantity
        {
            get { return goodqunatity; }
            set { goodqunatity = value; }
        }
    }
}

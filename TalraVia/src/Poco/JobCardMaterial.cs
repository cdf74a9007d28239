/*
 * Holds one material row under a JobCardDetail. It records a quantity and a weight, both doubles,
 * with the Store and Lot involved, and SlNo gives its order within the detail. The class is
 * [Serializable] and only stores values through virtual properties.
 */
using Evrenia.FrameworkDAL.Poco.Entity;
using System;

namespace TalraVia.Poco
{
    [Serializable]
    public class JobCardMaterial
    {
        #region -Private Declarations-
            private int id; private JobCardDetail jobcarddetail; private short slno; private double quantity; private double weight; private Store store; private Lot lot;
        #endregion
        #region -Public properties Delarations-
			public virtual int Id 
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
			/// <summary>
			/// Only this row's reference is set; the setter does nothing to the JobCardDetail
			/// object itself.
			/// </summary>
			public virtual JobCardDetail JobCardDetail
			{
				get 
                { 
                return jobcarddetail;
                }

				set 
                { 
                jobcarddetail = value; 
                }
            }
			public virtual short SlNo
			{
				get 
                { 
                return slno;
                }

				set 
                { 
                slno = value; 
                }
            }
			/// <summary>
			/// Quantity and Weight are independent. Nothing here derives one from the other or
			/// rejects zero or negative values.
			/// </summary>
			public virtual double Quantity
			{
				get 
                { 
                return quantity;
                }

				set 
                { 
                quantity = value; 
                }
            }
			public virtual double Weight
			{
				get 
                { 
                return weight;
                }

				set 
                { 
                weight = value; 
                }
            }
			/// <summary>
			/// Store and Lot are null on a new row; no value is taken from the job card's own Store
			/// or Lot.
			/// </summary>
			public virtual Store Store
			{
				get 
                { 
                return store;
                }

				set 
                { 
                store = value; 
                }
            }
			public virtual Lot Lot
			{
				get 
                { 
                return lot;
                }

				set 
                { 
                lot = value; 
                }
            }
        #endregion
    }
}

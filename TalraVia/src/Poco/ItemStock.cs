/*
 * Holds the stock position of an item and SKU in a store. It records the on-hand quantity with its
 * UOM, a Rol figure, a byte IsCritical flag, a CycleClass and a ModifiedOn timestamp. The bin is
 * kept both as a Bin reference and as a BinNumber string. Every property is a virtual get/set over
 * a private field: nothing here adjusts StockOnHand, compares it with Rol or updates ModifiedOn,
 * so callers set each value themselves.
 */
using System;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.User;
using Evrenia.FrameworkDAL.Poco.UOM;

namespace TalraVia.Poco
{
    public class ItemStock 
    {
        #region -Private Declarations-
			/// <summary>
			/// A new instance has StockOnHand, Rol and IsCritical at 0, ModifiedOn at
			/// DateTime.MinValue, and null Store, Item, SKU, UOM, Bin, CycleClass and BinNumber.
			/// </summary>
			private int id; private Store store; private Item item; private SKU sku; private byte iscritical; private double stockonhand; private double rol; private UOM uom; private string binnumber; private DateTime modifiedon; private Bin bin; private CycleClass cycleclass;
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
			public virtual Item Item
			{
				get 
                { 
                return item;
                }

				set 
                { 
                item = value; 
                }
            }
			public virtual SKU SKU
			{
				get 
                { 
                return sku;
                }

				set 
                { 
                sku = value; 
                }
            }
			/// <summary>
			/// Stored as a byte, not a bool, so any value from 0 to 255 is accepted. Nothing here
			/// sets it from StockOnHand or Rol.
			/// </summary>
			public virtual byte IsCritical
			{
				get 
                { 
                return iscritical;
                }

				set 
                { 
                iscritical = value; 
                }
            }
			/// <summary>
			/// StockOnHand is a double and is not kept non-negative; any value assigned, including
			/// a negative one, is stored.
			/// </summary>
			public virtual double StockOnHand
			{
				get 
                { 
                return stockonhand;
                }

				set 
                { 
                stockonhand = value; 
                }
            }
			public virtual double Rol
			{
				get 
                { 
                return rol;
                }

				set 
                { 
                rol = value; 
                }
            }
			public virtual UOM UOM
			{
				get 
                { 
                return uom;
                }

				set 
                { 
                uom = value; 
                }
            }
			/// <summary>
			/// BinNumber and Bin are separate fields, and setting one does not change the other, so
			/// they can disagree unless callers set both.
			/// </summary>
			public virtual string BinNumber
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
			/// <summary>
			/// Not stamped automatically by any setter, including StockOnHand's. A caller changing
			/// stock must set this too if it should reflect the change.
			/// </summary>
			public virtual DateTime ModifiedOn
			{
				get 
                { 
                return modifiedon;
                }

				set 
                { 
                modifiedon = value; 
                }
            }
			public virtual CycleClass CycleClass
			{
				get 
                { 
                return cycleclass;
                }

				set 
                { 
                cycleclass = value; 
                }
            }
			public virtual Bin Bin
			{
				get 
                { 
                return bin;
                }

				set 
                { 
                bin = value; 
                }
            }
        #endregion
    }
}

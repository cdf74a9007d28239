/*
 * Holds one dated rate line of an ItemParty. It carries the rate over an effective period, the UOM
 * it is quoted per, a currency with its conversion factor, a cost, a Charge reference, plus and
 * minus amounts, a net cost, an MRPRate, a plain int DocumentDetailId and a list of
 * ItemPartyCharges rows that point back to it. Every property is a virtual get/set over a private
 * field with no logic. Cost, NetCost and the amounts are never derived from Rate,
 * CurrencyConversion or the charge rows inside this class, so callers must set each one.
 */
using Evrenia.DevadminDAL.Poco;
using System;
using System.Collections.Generic;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.User;
using Evrenia.FrameworkDAL.Poco.UOM;
using Evrenia.AdminDAL.Poco;

namespace TalraVia.Poco
{
    public class ItemPartyDetail 
    {
        #region -Private Declarations-
			/// <summary>
			/// On a new instance EffectiveFrom and EffectiveTo are DateTime.MinValue and every
			/// number is 0. ItemPartyChargesArray is null rather than an empty list until a caller
			/// assigns one.
			/// </summary>
			private int id; private ItemParty itemparty; private short slno; private DateTime effectivefrom; private DateTime effectiveto; private double rate; private UOM rateperuom; private Currency currency; private double currencyconversion; private double cost; private Charge charge; private double amountplus; private double amountminus; private double netcost; private int documentdetailid;private IList<ItemPartyCharges> itempartychargesarray //Referencing
            ;private double mrprate; 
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
			public virtual ItemParty ItemParty
			{
				get 
                { 
                return itemparty;
                }

				set 
                { 
                itemparty = value; 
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
			/// Nothing here checks that EffectiveFrom is on or before EffectiveTo; both dates are
			/// stored exactly as given.
			/// </summary>
			public virtual DateTime EffectiveFrom
			{
				get 
                { 
                return effectivefrom;
                }

				set 
                { 
                effectivefrom = value; 
                }
            }
			public virtual DateTime EffectiveTo
			{
				get 
                { 
                return effectiveto;
                }

				set 
                { 
                effectiveto = value; 
                }
            }
			public virtual double Rate
			{
				get 
                { 
                return rate;
                }

				set 
                { 
                rate = value; 
                }
            }
			public virtual UOM RatePerUOM
			{
				get 
                { 
                return rateperuom;
                }

				set 
                { 
                rateperuom = value; 
                }
            }
			public virtual Currency Currency
			{
				get 
                { 
                return currency;
                }

				set 
                { 
                currency = value; 
                }
            }
			/// <summary>
			/// This is a stored factor only. The class never multiplies Rate or Cost by it, so a
			/// converted figure exists only if a caller computed it before setting Cost or NetCost.
			/// </summary>
			public virtual double CurrencyConversion
			{
				get 
                { 
                return currencyconversion;
                }

				set 
                { 
                currencyconversion = value; 
                }
            }
			public virtual double Cost
			{
				get 
                { 
                return cost;
                }

				set 
                { 
                cost = value; 
                }
            }
			public virtual Charge Charge
			{
				get 
                { 
                return charge;
                }

				set 
                { 
                charge = value; 
                }
            }
			public virtual double AmountPlus
			{
				get 
                { 
                return amountplus;
                }

				set 
                { 
                amountplus = value; 
                }
            }
			public virtual double AmountMinus
			{
				get 
                { 
                return amountminus;
                }

				set 
                { 
                amountminus = value; 
                }
            }
			/// <summary>
			/// NetCost is independent storage, not a computed property. For example, setting Cost
			/// to 100 and AmountPlus to 5 leaves NetCost at whatever it held before, which is 0 on
			/// a new object.
			/// </summary>
			public virtual double NetCost
			{
				get 
                { 
                return netcost;
                }

				set 
                { 
                netcost = value; 
                }
            }
			/// <summary>
			/// A plain int with no object reference, so no link to a document detail is resolved or
			/// checked here; it is 0 by default.
			/// </summary>
			public virtual int DocumentDetailId
			{
				get 
                { 
                return documentdetailid;
                }

				set 
                { 
                documentdetailid = value; 
                }
            }
			/// <summary>
			/// Returns the list object itself, not a copy, so adding to it changes this detail's
			/// charges. Charges added this way still need their ItemPartyDetail set to this
			/// instance, since neither side updates the other.
			/// </summary>
			public virtual IList<ItemPartyCharges> ItemPartyChargesArray
			{
				get 
                { 
                return itempartychargesarray;
                }

				set 
                { 
                itempartychargesarray = value; 
                }
            }
			public virtual double MRPRate
			{
				get 
                { 
                return mrprate;
                }

				set 
                { 
                mrprate = value; 
                }
            }
        #endregion
    }
}

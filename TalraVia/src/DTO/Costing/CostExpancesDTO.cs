/*
 * Holds one expense row for costing as seven private fields behind plain get/set properties, with
 * no checks or calculations. CostingDTO keeps a list of these objects next to its purchase and
 * process lists.
 */
using System;

namespace TalraVia.DTO.Costing
{
    /// <summary>
    /// [Serializable] lets runtime serialization write every private field, so with field-based
    /// formatters, renaming or retyping a field changes the stored shape of this object.
    /// </summary>
    [Serializable()]
    public class CostExpancesDTO
    {
        #region Variables

        private string particulars;
        /// <summary>
        /// Number, Rate and CurrencyConversion are doubles, so a decimal fraction such as 0.1 is
        /// held as a binary approximation; CostingForNestingItemDTO keeps its amounts in decimal
        /// instead.
        /// </summary>
        private double number;
        private double rate;
        private int currencyid;
        private double currencyconversion;
        /// <summary>
        /// Cost is stored in its own field: setting Number, Rate or CurrencyConversion never
        /// updates it, so it holds exactly what the caller wrote, even if that differs from any
        /// product of the other fields.
        /// </summary>
        private double cost;
        private int costheadid;

        #endregion

        #region Constructor

        public CostExpancesDTO()
        {
        }

        #endregion

        #region Properties

        public string Particulars
        {
            get
            {
                return particulars;
            }
            set
            {
                particulars = value;
            }
        }

        public double Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }

        public double Rate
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

        public int CurrencyId
        {
            get
            {
                return currencyid;
            }
            set
            {
                currencyid = value;
            }
        }


        public double CurrencyConversion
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

        public double Cost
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

        public int CostHeadId
        {
            get
            {
                return costheadid;
            }
            set
            {
                costheadid = value;
            }
        }
        #endregion

    }
}

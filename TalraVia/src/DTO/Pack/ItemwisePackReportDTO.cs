/*
 * Carries one row of an item-wise pack report: a lot, the pack used for it, how many packs and the
 * good quantity. Each value is a plain get/set property over a private field, with no logic of its
 * own.
 */
namespace TalraVia.DTO.Pack
{
    public class ItemwisePackReportDTO
    {
        /// <summary>
        /// The parameterless constructor leaves every field at its CLR default: ids 0, strings null
        /// and both doubles 0.0. A caller that reads a row it never filled therefore sees 0 or null
        /// rather than an error.
        /// </summary>
        public ItemwisePackReportDTO() { }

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

        public int LotId
        {
            get
            {
                return lotid;
            }
            set
            {
                lotid = value;
            }
        }

        public string LotNumber
        {
            get
            {
                return lotnumber;
            }
            set
            {
                lotnumber = value;
            }
        }

        public int PackId
        {
            get
            {
                return packid;
            }
            set
            {
                packid = value;
            }
        }

        public string PackCode
        {
            get
            {
                return packcode;
            }
            set
            {
                packcode = value;
            }
        }

        public string PackName
        {
            get
            {
                return packname;
            }
            set
            {
                packname = value;
            }
        }

        /// <summary>
        /// Held as a double, so fractional pack counts such as 2.5 are kept exactly as given.
        /// Nothing in this class ties this value to GoodQuantity or checks one against the other.
        /// </summary>
        public double NumberOfPacks
        {
            get
            {
                return numberofpacks;
            }
            set
            {
                numberofpacks = value;
            }
        }

        public double GoodQuantity
        {
            get
            {
                return goodquantity;
            }
            set
            {
                goodquantity = value;
            }
        }

        #region Private Data Members
        private int id;
        private int lotid;
        private string lotnumber;
        private int packid;
        private string packcode;
        private string packname;
        private double numberofpacks;
        private double goodquantity;
        #endregion
    }
}

/*
 * Describes one input item needed for an indent: item, SKU, process and unit-of-measure ids with
 * their codes and names, a required per-unit quantity, a final quantity, a location string and a
 * make-or-buy value. Each property uses a full get/set block but only returns or assigns its
 * backing field, with no validation or derivation.
 */
namespace TalraVia.DTO.Indent
{
    /// <summary>
    /// There is no constructor, so a new instance has ints and decimals at 0 and strings at null.
    /// </summary>
    public class InputItemDTO
    {
        private int inputitemid;
        private string inputitemcode;
        private string inputitemname;
        private int inputskuid;
        private string inputskucode;
        private string inputskuname;
        private int inputprocessid;
        private string inputprocesscode;
        private string inputprocessname;
        /// <summary>
        /// finalquantity and requiredperquantity are both stored as given; nothing here multiplies
        /// the per-unit figure to produce the final one.
        /// </summary>
        private decimal finalquantity;
        private int inputuomid;
        private string inputuomcode;
        private string inputuomname;
        private decimal requiredperquantity;
        /// <summary>
        /// location is a free string with no format imposed by this class.
        /// </summary>
        private string location;
        /// <summary>
        /// makeorbuy is an int that starts at 0. No set of allowed values is defined or checked
        /// here.
        /// </summary>
        private int makeorbuy;

        /// <summary>
        /// Location is exposed first even though its field is declared near the end; order has no
        /// effect.
        /// </summary>
        public string Location
        {
            get
            {
                return location;
            }

            set
            {
                location = value;
            }
        }

        public int InputItemId
        {
            get
            {
                return inputitemid;
            }

            set
            {
                inputitemid = value;
            }
        }

        public string InputItemCode
        {
            get
            {
                return inputitemcode;
            }

            set
            {
                inputitemcode = value;
            }
        }

        public string InputItemName
        {
            get
            {
                return inputitemname;
            }

            set
            {
                inputitemname = value;
            }
        }

        public int InputSKUId
        {
            get
            {
                return inputskuid;
            }

            set
            {
                inputskuid = value;
            }
        }

        public string InputSKUCode
        {
            get
            {
                return inputskucode;
            }

            set
            {
                inputskucode = value;
            }
        }

        public string InputSKUName
        {
            get
            {
                return inputskuname;
            }

            set
            {
                inputskuname = value;
            }
        }

        public int InputProcessId
        {
            get
            {
                return inputprocessid;
            }

            set
            {
                inputprocessid = value;
            }
        }

        public string InputProcessCode
        {
            get
            {
                return inputprocesscode;
            }

            set
            {
                inputprocesscode = value;
            }
        }

        public string InputProcessName
        {
            get
            {
                return inputprocessname;
            }

            set
            {
                inputprocessname = value;
            }
        }

        /// <summary>
        /// Decimal keeps a per-unit figure such as 0.25 exact, with no binary rounding.
        /// </summary>
        public decimal RequiredPerQuantity
        {
            get
            {
                return requiredperquantity;
            }

            set
            {
                requiredperquantity = value;
            }
        }

        public int InputUOMId
        {
            get
            {
                return inputuomid;
            }

            set
            {
                inputuomid = value;
            }
        }

        public string InputUOMCode
        {
            get
            {
                return inputuomcode;
            }

            set
            {
                inputuomcode = value;
            }
        }

        public string InputUOMName
        {
            get
            {
                return inputuomname;
            }

            set
            {
                inputuomname = value;
            }
        }

        public decimal FinalQuantity
        {
            get
            {
                return finalquantity;
            }

            set
            {
                finalquantity = value;
            }
        }

        /// <summary>
        /// Any int is accepted, including negative values.
        /// </summary>
        public int MakeorBuy
        {
            get
            {
                return makeorbuy;
            }

            set
            {
                makeorbuy = value;
            }
        }
    }
}

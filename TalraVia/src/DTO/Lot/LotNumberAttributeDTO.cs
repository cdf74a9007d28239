/*
 * Holds LastNo, Length, Suffix, Prefix and LotNumber as plain get/set properties; the class itself
 * builds nothing from them, so LotNumber is only what a caller stored.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace TalraVia.DTO.Lot
{
    public class LotNumberAttributeDTO
    {
        /// <summary>
        /// A new instance reads LastNo 1 and Length 8, not 0; no setter checks ranges, so zero or
        /// negative values are kept exactly as given.
        /// </summary>
        private int lastno = 1;
        private int length = 8;
        /// <summary>
        /// The three strings start empty, not null, so calls such as Length or Trim on a fresh
        /// instance do not throw; a caller may still assign null.
        /// </summary>
        private string suffix = "";
        private string prefix = "";
        private string lotnumber = "";

        public int LastNo
        {
            get
            {
                return lastno;
            }
            set
            {
                lastno = value;
            }
        }

        public int Length
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
            }
        }

        public string Suffix
        {
            get
            {
                return suffix;
            }
            set
            {
                suffix = value;
            }
        }

        public string Prefix
        {
            get
            {
                return prefix;
            }
            set
            {
                prefix = value;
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
    }
}

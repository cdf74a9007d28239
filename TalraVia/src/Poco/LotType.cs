/*
 * Holds the settings of one lot type. These are an organization unit, an optional process, item
 * and SKU, a type string and a byte numbering code. The rest are a number size, user and system
 * prefixes and suffixes, a start number and remarks. All of them are virtual pass-through
 * properties with no logic. Nothing in this class assembles a lot number from these parts, and
 * Lot.LotNumber is stored on its own. A Lot refers to its LotType through a reference, while
 * LotType keeps no list of lots.
 */
using System;
using Omu.ValueInjecter;
using Evrenia.DevadminDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;

namespace TalraVia.Poco
{
    public class LotType : GB4Master
    {
        int id;
        string name;
        OrganizationUnit ou;
        /// <summary>
        /// Type is a free string and LotNumberingType is a byte code. The two are stored side by
        /// side and never cross-checked.
        /// </summary>
        string type;
        byte lotnumberingtype;
        Process process;
        Item item;
        SKU sku;
        /// <summary>
        /// LotNumberSize is a double, so a fractional value such as 6.5 is accepted as-is. Nothing
        /// here rounds it or limits it to a positive whole count.
        /// </summary>
        double lotnumbersize;
        /// <summary>
        /// Prefix, Suffix, SystemPrefix and SystemSuffix are four separate strings. None of them
        /// falls back to another when it is null or empty.
        /// </summary>
        string prefix;
        string suffix;
        /// <summary>
        /// FromNumber is a string, not a number, so leading zeros such as "0001" are kept as
        /// written. Nothing here parses or increments it.
        /// </summary>
        string fromnumber;
        string remarks;
        string systemprefix;
        string systemsuffix;

        public virtual int Id
        {
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }
        public virtual string Name
        {
            set
            {
                name = value;
            }
            get
            {
                return name;
            }
        }
        public virtual OrganizationUnit OU
        {
            set
            {
                ou = value;
            }
            get
            {
                return ou;
            }
        }
        public virtual string Type
        {
            set
            {
                type = value;
            }
            get
            {
                return type;
            }
        }
        public virtual byte LotNumberingType
        {
            set
            {
                lotnumberingtype = value;
            }
            get
            {
                return lotnumberingtype;
            }
        }
        public virtual Process Process
        {
            set
            {
                process = value;
            }
            get
            {
                return process;
            }
        }
        public virtual Item Item
        {
            set
            {
                item = value;
            }
            get
            {
                return item;
            }
        }
        public virtual SKU SKU
        {
            set
            {
                sku = value;
            }
            get
            {
                return sku;
            }
        }
        public virtual double LotNumberSize
        {
            set
            {
                lotnumbersize = value;
            }
            get
            {
                return lotnumbersize;
            }
        }
        public virtual string Prefix
        {
            set
            {
                prefix = value;
            }
            get
            {
                return prefix;
            }
        }
        public virtual string Suffix
        {
            set
            {
                suffix = value;
            }
            get
            {
                return suffix;
            }
        }
        public virtual string FromNumber
        {
            set
            {
                fromnumber = value;
            }
            get
            {
                return fromnumber;
            }
        }
        public virtual string Remarks
        {
            set
            {
                remarks = value;
            }
            get
            {
                return remarks;
            }
        }

        public virtual string SystemPrefix
        {
            set
            {
                systemprefix = value;
            }
            get
            {
                return systemprefix;
            }
        }
        public virtual string SystemSuffix
        {
            set
            {
                systemsuffix = value;
            }
            get
            {
                return systemsuffix;
            }
        }
    }
}

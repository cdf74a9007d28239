/*
 * Holds one pack row tied to a document detail line: the item, the pack set it belongs to, a
 * serial number within that set, and a pack with its conversion values. All of these are exposed
 * through plain get/set properties that store and return values unchanged.
 */
using System;
using System.Data.SqlClient;

namespace TalraVia.DTO.MMHead
{
    public class MMDocumentDetailPackSetDetailDTO
    {


        /// <summary>
        /// Fields keep their defaults until assigned, so on a fresh instance the ids read as 0 and
        /// the code and name strings read as null.
        /// </summary>
        int documentid;
        int documentdetailid;
        int itemid;
        string itemcode;
        string itemname;

        /// <summary>
        /// The pack set id, code and name are separate values, and nothing here keeps them
        /// consistent with each other.
        /// </summary>
        int packsetid;
        string packsetcode;
        string packsetname;
        /// <summary>
        /// Int16 caps the serial number at 32767, so a caller converting a larger value to short
        /// must handle overflow before assigning.
        /// </summary>
        Int16 slno;

        int packid;
        string packcode;
        string packname;
        /// <summary>
        /// Stored as a byte, so only values 0 to 255 fit; what each value means is not defined
        /// here.
        /// </summary>
        byte conversiontype;
        /// <summary>
        /// Decimal keeps the factor exact in base ten, so 0.1 stays 0.1 rather than a binary
        /// approximation.
        /// </summary>
        decimal conversionfactor;

        /// <summary>
        /// Every setter in this class assigns the incoming value with no validation, so negative
        /// ids, null names or a zero factor pass through as given.
        /// </summary>
        public int DocumentId
        {
            get
            {
                return documentid;
            }
            set
            {
                documentid = value;
            }
        }

        public int DocumentDetailId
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

        public int ItemId
        {
            get
            {
                return itemid;
            }
            set
            {
                itemid = value;
            }
        }

        public string ItemCode
        {
            get
            {
                return itemcode;
            }
            set
            {
                itemcode = value;
            }
        }

        public string ItemName
        {
            get
            {
                return itemname;
            }
            set
            {
                itemname = value;
            }
        }

       

        public int PackSetId
        {
            get
            {
                return packsetid;
            }
            set
            {
                packsetid = value;
            }
        }

        public string PackSetCode
        {
            get
            {
                return packsetcode;
            }
            set
            {
                packsetcode = value;
            }
        }

        public string PackSetName
        {
            get
            {
                return packsetname;
            }
            set
            {
                packsetname = value;
            }
        }

        public Int16 SlNo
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

        public byte ConversionType
        {
            get
            {
                return conversiontype;
            }
            set
            {
                conversiontype = value;
            }
        }

        /// <summary>
        /// A zero factor is accepted here, so code that divides by this value must guard against
        /// zero itself.
        /// </summary>
        public decimal ConversionFactor
        {
            get
            {
                return conversionfactor;
            }
            set
            {
                conversionfactor = value;
            }
        }
    }

}

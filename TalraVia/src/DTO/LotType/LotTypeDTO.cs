/*
 * Carries one lot type record as mutable properties over private fields: its name, type text and
 * numbering settings, id/code/name triples for an OU, a process, an item and an SKU, and sort,
 * status, version and audit values. Getters return their field and setters overwrite it with no
 * validation, so nothing keeps an id in step with its code and name. OUId, ProcessId, ItemId and
 * SKUId start at -1 rather than 0, so a new instance reports -1 for them until they are assigned.
 */
using System;

namespace TalraVia.DTO.LotType
{
    public class LotTypeDTO
    {
        /// <summary>
        /// Starts at 0, the int default, unlike the four reference ids that are initialised to -1
        /// below.
        /// </summary>
        int lottypeid;
        string lottypename;
        /// <summary>
        /// Initialised to -1; removing this initializer would make a new instance report 0 here
        /// instead.
        /// </summary>
        int ouid = -1;
        /// <summary>
        /// OUCode and OUName are set independently of OUId; assigning a new OUId leaves them
        /// holding their earlier text.
        /// </summary>
        string oucode;
        string ouname;
        /// <summary>
        /// LotTypeType is free text, while the numbering type below is a byte; the two are stored
        /// separately and never compared here.
        /// </summary>
        string lottypetype;
        /// <summary>
        /// byte, so it accepts 0 to 255; which of those values are meaningful is not defined in
        /// this class.
        /// </summary>
        byte lottypelotnumberingtype;
        /// <summary>
        /// Same -1 start as ouid, itemid and skuid.
        /// </summary>
        int processid = -1;
        string processcode;
        string processname;
        int itemid = -1;
        string itemcode;
        string itemname;
        /// <summary>
        /// SKU id starts at -1 too, while its code and name start at null.
        /// </summary>
        int skuid = -1;
        string skuname;
        string skucode;
        /// <summary>
        /// double, so fractional sizes such as 2.5 are stored as given; nothing here rounds or
        /// bounds the value.
        /// </summary>
        double lottypelotnumbersize;
        /// <summary>
        /// Prefix and suffix are plain strings; this class does not join them with any number to
        /// build a lot number.
        /// </summary>
        string lottypeprefix;
        string lottypesuffix;
        /// <summary>
        /// Held as a string, not a number, so a value like "0001" keeps its leading zeros; no
        /// parsing happens here.
        /// </summary>
        string lottypefromnumber;
        string lottyperemarks;
        /// <summary>
        /// System prefix and suffix are stored alongside LotTypePrefix and LotTypeSuffix; nothing
        /// here chooses between or combines the two pairs.
        /// </summary>
        string lottypesystemprefix;
        string lottypesystemsuffix;
        /// <summary>
        /// Sort order and version are shorts, holding -32768 to 32767; status is a byte holding 0
        /// to 255.
        /// </summary>
        short lottypesortorder;
        byte lottypestatus;
        short lottypeversion;
        int lottypecreatedbyid;
        /// <summary>
        /// DateTime cannot be null, so the created and modified dates read DateTime.MinValue until
        /// assigned.
        /// </summary>
        DateTime lottypecreatedon;
        /// <summary>
        /// Creator and modifier names are stored beside their ids and are not looked up or kept in
        /// step by this class.
        /// </summary>
        string lottypecreatedbyname;
        int lottypemodifiedbyid;
        DateTime lottypemodifiedon;
        string lottypemodifiedbyname;

        #region properties

        public int LotTypeId
        {
            get
            {
                return lottypeid;
            }
            set
            {
                lottypeid = value;
            }
        }

        public string LotTypeName
        {
            get
            {
                return lottypename;
            }
            set
            {
                lottypename = value;
            }
        }

        /// <summary>
        /// Returns -1 on a fresh instance because of the ouid initializer.
        /// </summary>
        public int OUId
        {
            get
            {
                return ouid;
            }
            set
            {
                ouid = value;
            }
        }

        public string OUCode
        {
            get
            {
                return oucode;
            }
            set
            {
                oucode = value;
            }
        }

        public string OUName
        {
            get
            {
                return ouname;
            }
            set
            {
                ouname = value;
            }
        }

        public string LotTypeType
        {
            get
            {
                return lottypetype;
            }
            set
            {
                lottypetype = value;
            }
        }

        public byte LotTypeLotNumberingType
        {
            get
            {
                return lottypelotnumberingtype;
            }
            set
            {
                lottypelotnumberingtype = value;
            }
        }

        public int ProcessId
        {
            get
            {
                return processid;
            }
            set
            {
                processid = value;
            }
        }

        public string ProcessCode
        {
            get
            {
                return processcode;
            }
            set
            {
                processcode = value;
            }
        }

        public string ProcessName
        {
            get
            {
                return processname;
            }
            set
            {
                processname = value;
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

        public int SKUId
        {
            get
            {
                return skuid;
            }
            set
            {
                skuid = value;
            }
        }

        public string SKUName
        {
            get
            {
                return skuname;
            }
            set
            {
                skuname = value;
            }
        }

        public string SKUCode
        {
            get
            {
                return skucode;
            }
            set
            {
                skucode = value;
            }
        }

        /// <summary>
        /// Assigning an int such as 50 converts implicitly to 50.0; no rounding or check is
        /// applied.
        /// </summary>
        public double LotTypeLotNumberSize
        {
            get
            {
                return lottypelotnumbersize;
            }
            set
            {
                lottypelotnumbersize = value;
            }
        }

        public string LotTypePrefix
        {
            get
            {
                return lottypeprefix;
            }
            set
            {
                lottypeprefix = value;
            }
        }

        public string LotTypeSuffix
        {
            get
            {
                return lottypesuffix;
            }
            set
            {
                lottypesuffix = value;
            }
        }

        /// <summary>
        /// Returns the string exactly as stored, null included.
        /// </summary>
        public string LotTypeFromNumber
        {
            get
            {
                return lottypefromnumber;
            }
            set
            {
                lottypefromnumber = value;
            }
        }

        public string LotTypeRemarks
        {
            get
            {
                return lottyperemarks;
            }
            set
            {
                lottyperemarks = value;
            }
        }

        public string LotTypeSystemPrefix
        {
            get
            {
                return lottypesystemprefix;
            }
            set
            {
                lottypesystemprefix = value;
            }
        }

        public string LotTypeSystemSuffix
        {
            get
            {
                return lottypesystemsuffix;
            }
            set
            {
                lottypesystemsuffix = value;
            }
        }

        public short LotTypeSortOrder
        {
            get
            {
                return lottypesortorder;
            }
            set
            {
                lottypesortorder = value;
            }
        }

        public byte LotTypeStatus
        {
            get
            {
                return lottypestatus;
            }
            set
            {
                lottypestatus = value;
            }
        }

        public short LotTypeVersion
        {
            get
            {
                return lottypeversion;
            }
            set
            {
                lottypeversion = value;
            }
        }

        public int LotTypeCreatedById
        {
            get
            {
                return lottypecreatedbyid;
            }
            set
            {
                lottypecreatedbyid = value;
            }
        }

        public DateTime LotTypeCreatedOn
        {
            get
            {
                return lottypecreatedon;
            }
            set
            {
                lottypecreatedon = value;
            }
        }

        public string LotTypeCreatedByName
        {
            get
            {
                return lottypecreatedbyname;
            }
            set
            {
                lottypecreatedbyname = value;
            }
        }

        public int LotTypeModifiedById
        {
            get
            {
                return lottypemodifiedbyid;
            }
            set
            {
                lottypemodifiedbyid = value;
            }
        }

        public string LotTypeModifiedByName
        {
            get
            {
                return lottypemodifiedbyname;
            }
            set
            {
                lottypemodifiedbyname = value;
            }
        }

        /// <summary>
        /// Declared after LotTypeModifiedByName while its field comes before it; this order has no
        /// effect on behaviour.
        /// </summary>
        public DateTime LotTypeModifiedOn
        {
            get
            {
                return lottypemodifiedon;
            }
            set
            {
                lottypemodifiedon = value;
            }
        }

        #endregion

    }
}

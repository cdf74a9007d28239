/*
 * Holds a bin type record: id, code, name, maximum weight, total capacity, remarks, sort order,
 * status, version, and audit ids, names and times for creation and modification. Every member is a
 * plain property over a private field with no checks. Unset numbers read 0, unset text null, and
 * unset times DateTime.MinValue.
 */
namespace TalraVia.DTO.BinType
{
    public class BinTypeDTO
    {
        private int bintypeid;

        public int BinTypeId
        {
            get { return bintypeid; }
            set { bintypeid = value; }
        }
        private string bintypecode;

        public string BinTypeCode
        {
            get { return bintypecode; }
            set { bintypecode = value; }
        }
        private string bintypename;

        public string BinTypeName
        {
            get { return bintypename; }
            set { bintypename = value; }
        }

        /// <summary>
        /// Maximum weight and total capacity are decimals with no bounds enforced. Nothing here
        /// compares a bin's contents against them.
        /// </summary>
        private decimal bintypemaxweight;

        public decimal BinTypeMaxWeight
        {
            get { return bintypemaxweight; }
            set { bintypemaxweight = value; }
        }
        private decimal bintypetotalcapacity;

        public decimal BinTypeTotalCapacity
        {
            get { return bintypetotalcapacity; }
            set { bintypetotalcapacity = value; }
        }
        private string bintyperemarks;

        public string BinTypeRemarks
        {
            get { return bintyperemarks; }
            set { bintyperemarks = value; }
        }

        /// <summary>
        /// Sort order and version are shorts with a maximum of 32767, and status is a byte from 0
        /// to 255. The same widths are used in BinDTO, so values copy between the two without
        /// casts.
        /// </summary>
        private short bintypesortorder;

        public short BinTypeSortOrder
        {
            get { return bintypesortorder; }
            set { bintypesortorder = value; }
        }

        private byte bintypestatus;

        public byte BinTypeStatus
        {
            get { return bintypestatus; }
            set { bintypestatus = value; }
        }

        private short bintypeversion;

        public short BinTypeVersion
        {
            get { return bintypeversion; }
            set { bintypeversion = value; }
        }

        private int bintypecreatedbyid;

        public int BinTypeCreatedById
        {
            get { return bintypecreatedbyid; }
            set { bintypecreatedbyid = value; }
        }

        /// <summary>
        /// Creation and modification times default to DateTime.MinValue when unset.
        /// </summary>
        private System.DateTime bintypecreatedon;

        public System.DateTime BinTypeCreatedOn
        {
            get { return bintypecreatedon; }
            set { bintypecreatedon = value; }
        }

        private string bintypecreatedbyname;

        public string BinTypeCreatedByName
        {
            get { return bintypecreatedbyname; }
            set { bintypecreatedbyname = value; }
        }

        private int bintypemodifiedbyid;

        public int BinTypeModifiedById
        {
            get { return bintypemodifiedbyid; }
            set { bintypemodifiedbyid = value; }
        }

        private string bintypemodifiedbyname;

        public string BinTypeModifiedByName
        {
            get { return bintypemodifiedbyname; }
            set { bintypemodifiedbyname = value; }
        }

        private System.DateTime bintypemodifiedon;

        public System.DateTime BinTypeModifiedOn
        {
            get { return bintypemodifiedon; }
            set { bintypemodifiedon = value; }
        }



    }
}

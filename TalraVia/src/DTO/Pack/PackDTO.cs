/*
 * Describes a pack master record: its code and name, a conversion type and factor, creation and
 * modification audit fields, a sort order, a status and a version. Each property reads and writes
 * one private field directly. There is no validation and no computed value, so whatever a caller
 * assigns is exactly what later readers get back.
 */
namespace TalraVia.DTO.Pack
{
	public class PackDTO
	{
		/// <summary>
		/// Fields start at their CLR defaults: PackId 0, strings null and the DateTime audit fields
		/// DateTime.MinValue. An unset created or modified time therefore cannot be told apart from
		/// one explicitly set to that minimum.
		/// </summary>
		public PackDTO() { }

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
        /// A byte code with a range of 0 to 255. An int cast into it wraps silently in unchecked
        /// code, for example (byte)300 becomes 44.
        /// </summary>
        public byte PackConversionType
        {
            get
            {
                return packconversiontype;
            }
            set
            {
                packconversiontype = value;
            }
        }

        /// <summary>
        /// Stored on its own; nothing in this class applies the factor to a quantity or checks it
        /// against PackConversionType. Zero and negative values are accepted unchanged.
        /// </summary>
        public double PackConversionFactor
        {
            get
            {
                return packconversionfactor;
            }
            set
            {
                packconversionfactor = value;
            }
        }

        public int PackCreatedById
        {
            get
            {
                return packcreatedbyid;
            }
            set
            {
                packcreatedbyid = value;
            }
        }

        public System.DateTime PackCreatedOn
        {
            get
            {
                return packcreatedon;
            }
            set
            {
                packcreatedon = value;
            }
        }

        public string PackCreatedByName
        {
            get
            {
                return packcreatedbyname;
            }
            set
            {
                packcreatedbyname = value;
            }
        }

        public int PackModifiedById
        {
            get
            {
                return packmodifiedbyid;
            }
            set
            {
                packmodifiedbyid = value;
            }
        }

        public System.DateTime PackModifiedOn
        {
            get
            {
                return packmodifiedon;
            }
            set
            {
                packmodifiedon = value;
            }
        }

        public string PackModifiedByName
        {
            get
            {
                return packmodifiedbyname;
            }
            set
            {
                packmodifiedbyname = value;
            }
        }

        public short PackSortOrder
        {
            get
            {
                return packsortorder;
            }
            set
            {
                packsortorder = value;
            }
        }

        public byte PackStatus
		{
			get
			{
				return packstatus;
			}
			set
			{
				packstatus = value;
			}
		}

		/// <summary>
		/// A short with a range of -32768 to 32767. A wider value cast into it wraps, for example
		/// (short)40000 gives -25536.
		/// </summary>
		public short PackVersion
		{
			get
			{
				return packversion;
			}
			set
			{
				packversion = value;
			}
		}
		#region Private Data Members
		private int packid;
		private string packcode;
		private string packname;
		private byte packconversiontype;
		private double packconversionfactor;
		private int packcreatedbyid;
		private System.DateTime packcreatedon;
		private string packcreatedbyname;
		private int packmodifiedbyid;
		private System.DateTime packmodifiedon;
		private string packmodifiedbyname;
		private short packsortorder;
		private byte packstatus;
		private short packversion;
		#endregion
	}
}

/*
 * Holds one line of a pack set: the set's id, code and name repeated on the line, a serial number,
 * the pack it refers to, and a conversion type with a factor. All properties are virtual and store
 * values without checks.
 */
namespace TalraVia.DTO.Pack
{
    public class PackSetDetailDTO
    {
        private int packsetdetailid;
        public virtual int PackSetDetailId
        {
            set { packsetdetailid = value; }
            get { return packsetdetailid; }
        }

        private int packsetid;
        public virtual int PackSetId
        {
            set { packsetid = value; }
            get { return packsetid; }
        }

        private string packsetcode;
        public virtual string PackSetCode
        {
            set { packsetcode = value; }
            get { return packsetcode; }
        }

        private string packsetname;
        public virtual string PackSetName
        {
            set { packsetname = value; }
            get { return packsetname; }
        }

        /// <summary>
        /// A short, so it goes up to 32767. The class does not keep it unique across the lines of a
        /// set.
        /// </summary>
        private short packsetdetailslno;
        public virtual short PackSetDetailSlNo
        {
            set { packsetdetailslno = value; }
            get { return packsetdetailslno; }
        }

        private int packid;
        public virtual int PackId
        {
            set { packid = value; }
            get { return packid; }
        }

        private string packcode;
        public virtual string PackCode
        {
            set { packcode = value; }
            get { return packcode; }
        }

        private string packname;
        public virtual string PackName
        {
            set { packname = value; }
            get { return packname; }
        }

        /// <summary>
        /// The conversion type and factor are stored as given. Nothing here applies the factor or
        /// reads the type, and a new line has a factor of 0.
        /// </summary>
        private byte packsetdetailconversiontype;
        public virtual byte PackSetDetailConversionType
        {
            set { packsetdetailconversiontype = value; }
            get { return packsetdetailconversiontype; }
        }

        private double packsetdetailconversionfactor;
        public virtual double PackSetDetailConversionFactor
        {
            set { packsetdetailconversionfactor = value; }
            get { return packsetdetailconversionfactor; }
        }
    }
}

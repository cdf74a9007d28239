/*
 * Holds one flattened row that pairs a parameter set (id, code, name, remarks) with one of its
 * parameters: serial number, section, parameter id, code and name, unit, rejection type, data
 * type, type of info and LOVTYPEName. Each object holds a single ParameterId, so a set with many
 * parameters needs one object per parameter, each repeating the set's fields. Properties store and
 * return their fields with no checks, and nothing here groups rows by set.
 */
namespace TalraVia.DTO.Item
{
    public class ParameterSetListDTO
    {
        private int parametersetid;
        private string parametersetcode;
        private string parametersetname;
        private string remarks;
        /// <summary>
        /// SlNo is a short, so it holds -32768 to 32767; an int above that must be cast, and an
        /// unchecked cast wraps, for example 40000 becomes -25536.
        /// </summary>
        private short slno;
        private string section;
        private int parameterid;
        private string parametercode;
        /// <summary>
        /// The field and property keep the spelling ParametrName, so any code that binds by member
        /// name must use that exact spelling.
        /// </summary>
        private string parametrname;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// Rejection type, data type and type of info are plain strings, so no set of allowed
        /// values is enforced here.
        /// </summary>
        private string txtrejectiontype;
        private string datatype;
        private string txttypeofinfo;
        private string lovtypename;

        public int ParameterSetId
        {
            get { return parametersetid; }
            set { parametersetid = value; }
        }

        public string ParameterSetCode
        {
            get { return parametersetcode; }
            set { parametersetcode = value; }
        }

        public string ParameterSetName
        {
            get { return parametersetname; }
            set { parametersetname = value; }
        }

        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        public short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        public string Section
        {
            get { return section; }
            set { section = value; }
        }

        public int ParameterId
        {
            get { return parameterid; }
            set { parameterid = value; }
        }

        public string ParameterCode
        {
            get { return parametercode; }
            set { parametercode = value; }
        }

        public string ParametrName
        {
            get { return parametrname; }
            set { parametrname = value; }
        }

        public string UOMCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }

        public string UOMName
        {
            get { return uomname; }
            set { uomname = value; }
        }

        public string TxtRejectionType
        {
            get { return txtrejectiontype; }
            set { txtrejectiontype = value; }
        }

        public string DataType
        {
            get { return datatype; }
            set { datatype = value; }
        }

        public string TxtTypeofInfo
        {
            get { return txttypeofinfo; }
            set { txttypeofinfo = value; }
        }

        public string LOVTYPEName
        {
            get { return lovtypename; }
            set { lovtypename = value; }
        }
    }
}

/*
 * Holds one parameter line for an indent resource. The line carries the resource and indent detail
 * ids, the machine type, the parameter with its UOM, a min/max pair and a separate field min/max
 * pair, LOV type details, remarks and two short codes. Every property is a plain get/set over a
 * private field, with no range or consistency check.
 */
namespace TalraVia.DTO.Indent
{
    public class DocumentIndentResourceParameterDTO
    {
        private int indentresourceid;
        private int indentdetailid;
        private int machinetypeid;
        private string machinetypecode;
        private string machinetypename;
        private int parameterid;
        private string parametercode;
        private string parametername;
        private int uomid;
        private string uomcode;
        /// <summary>
        /// Neither bound is checked, so MinValue may exceed MaxValue; an unset bound reads as 0,
        /// which cannot be told apart from a real bound of 0.
        /// </summary>
        private decimal minvalue;
        private decimal maxvalue;
        private int lovtypeid;
        private string lovtypecode;
        private string lovtypename;
        private string remarks;
        /// <summary>
        /// FieldMin and FieldMax are stored apart from MinValue and MaxValue, and the class never
        /// copies between the two pairs or orders them.
        /// </summary>
        private decimal fieldmin;
        private decimal fieldmax;
        /// <summary>
        /// Both codes are short, which holds -32768 to 32767, and the class attaches no meaning to
        /// any value.
        /// </summary>
        private short consolidationtype;
        private short typeofinfo;

        public int IndentResourceId
        {
            get => indentresourceid;
            set => indentresourceid = value;
        }

        public int IndentDetailId
        {
            get => indentdetailid;
            set => indentdetailid = value;
        }

        public int MachineTypeId
        {
            get => machinetypeid;
            set => machinetypeid = value;
        }

        public string MachineTypeCode
        {
            get => machinetypecode;
            set => machinetypecode = value;
        }

        public string MachineTypeName
        {
            get => machinetypename;
            set => machinetypename = value;
        }

        public int ParameterId
        {
            get => parameterid;
            set => parameterid = value;
        }

        public string ParameterCode
        {
            get => parametercode;
            set => parametercode = value;
        }

        public string ParameterName
        {
            get => parametername;
            set => parametername = value;
        }

        public int UOMId
        {
            get => uomid;
            set => uomid = value;
        }

        public string UOMCode
        {
            get => uomcode;
            set => uomcode = value;
        }

        public decimal MinValue
        {
            get => minvalue;
            set => minvalue = value;
        }

        public decimal MaxValue
        {
            get => maxvalue;
            set => maxvalue = value;
        }

        public int LOVTypeId
        {
            get => lovtypeid;
            set => lovtypeid = value;
        }

        public string LOVTypeCode
        {
            get => lovtypecode;
            set => lovtypecode = value;
        }

        public string LOVTypeName
        {
            get => lovtypename;
            set => lovtypename = value;
        }

        public string Remarks
        {
            get => remarks;
            set => remarks = value;
        }

        public decimal FieldMin
        {
            get => fieldmin;
            set => fieldmin = value;
        }

        public decimal FieldMax
        {
            get => fieldmax;
            set => fieldmax = value;
        }

        public short ConsolidationType
        {
            get => consolidationtype;
            set => consolidationtype = value;
        }

        public short TypeOfInfo
        {
            get => typeofinfo;
            set => typeofinfo = value;
        }
    }
}

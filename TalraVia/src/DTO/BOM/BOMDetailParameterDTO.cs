/*
 * Describes one parameter entry of the kind BOMDetailDTO keeps in its BOMDetailParameterArray
 * list. Each property reads and writes its own backing field with no checks. Every field starts at
 * its type default, so ids are 0 and strings null until set.
 */
namespace TalraVia.DTO.BOM
{
    public class BOMDetailParameterDTO
    {
        // BOMDetailParameterDTO
        int bomdetailparameterid;
        public int BOMDetailParameterId
        {
            get { return bomdetailparameterid; }
            set { bomdetailparameterid = value; }
        }

        int  bomdetailparameterbomlineid;
        /// <summary>
        /// Adding this object to a BOMDetailDTO list does not fill this id; it keeps whatever was
        /// assigned, which is 0 by default.
        /// </summary>
        public int BOMDetailParameterBOMLineId
        {
            get { return bomdetailparameterbomlineid; }
            set { bomdetailparameterbomlineid = value; }
        }

        short bomdetailparameterslno;
        public short BOMDetailParameterSlNo
        {
            get { return bomdetailparameterslno; }
            set { bomdetailparameterslno = value; }
        }

        int parameterid;
        public int ParameterId
        {
            get { return parameterid; }
            set { parameterid = value; }
        }

        string parametercode;
        public string ParameterCode
        {
            get { return parametercode; }
            set { parametercode = value; }
        }

        string parametername;
        public string ParameterName
        {
            get { return parametername; }
            set { parametername = value; }
        }

        /// <summary>
        /// Both type codes are bytes, so any value from 0 to 255 is accepted unchecked.
        /// </summary>
        byte bomdetailparametertype;
        public byte  BOMDetailParaMeterType
        {
            get { return bomdetailparametertype; }
            set { bomdetailparametertype = value; }
        }

        byte bomdetailparameterinputtype;
        public byte BOMDetailParaMeterInPutType
        {
            get { return bomdetailparameterinputtype; }
            set { bomdetailparameterinputtype = value; }
        }

        double bomdetailparametervalue;
        public double BOMDetailParameterValue
        {
            get { return bomdetailparametervalue; }
            set { bomdetailparametervalue = value; }
        }

        /// <summary>
        /// The value and the final value are separate stored doubles; nothing here derives the
        /// final value from the raw one.
        /// </summary>
        double bomdetailparameterfinalvalue;
        public double BOMDetailParameterFinalValue
        {
            get { return bomdetailparameterfinalvalue; }
            set { bomdetailparameterfinalvalue = value; }
        }
    }
}

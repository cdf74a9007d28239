/*
 * Records one measured parameter reading for an inspection detail line. It identifies the detail,
 * the sample and the parameter the reading belongs to, and the unit of measure. The reading is
 * held in three forms (number, text and date) plus a final numeric value. All members are
 * pass-through properties with no checks, so which input field matters for a given parameter is
 * decided by the code that fills it.
 */
using System;

namespace TalraVia.DTO.Inspection
{
    public class InspectionParameterDTO
    {
        private int inspectionparameterid;
        private int inspectiondetailid;
        /// <summary>
        /// Three ordering numbers: the row's own serial number (a short), the sample number (a byte
        /// from 0 to 255, matching the byte sample count on InspectionDetailDTO) and the
        /// parameter's serial number (a short).
        /// </summary>
        private short inspectionparameterslno;
        private byte inspectionparametersamplenumber;
        private short inspectionparameterparameterslno;
        private int parameterid;
        private string parametercode;
        private string parametername;
        /// <summary>
        /// The unit is kept as id, code and name copies that are not synced with each other.
        /// </summary>
        private int uomid;
        private string uomcode;
        private string uomname;
        /// <summary>
        /// Numeric, text and date inputs sit side by side. Unset ones remain 0, null and
        /// DateTime.MinValue, so an entered 0 cannot be told apart from an unset numeric input.
        /// </summary>
        private double inspectionparameterinputvalue;
        private string inspectionparameterinputtext;
        private DateTime inspectionparameterinputdate;
        /// <summary>
        /// The final value is stored separately from the input value; no conversion between the two
        /// happens here.
        /// </summary>
        private double inspectionparameterfinalvalue;

        public int InspectionParameterId
        {
            get { return inspectionparameterid; }
            set { inspectionparameterid = value; }
        }
        
        public int InspectionDetailId
        {
            get { return inspectiondetailid; }
            set { inspectiondetailid = value; }
        }
        
        public short InspectionParameterSlNo
        {
            get { return inspectionparameterslno; }
            set { inspectionparameterslno = value; }
        }
        
        public byte InspectionParameterSampleNumber
        {
            get { return inspectionparametersamplenumber; }
            set { inspectionparametersamplenumber = value; }
        }
        
        public short InspectionParameterParameterSlNo
        {
            get { return inspectionparameterparameterslno; }
            set { inspectionparameterparameterslno = value; }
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
        
        public string ParameterName
        {
            get { return parametername; }
            set { parametername = value; }
        }
        
        public int UomId
        {
            get { return uomid; }
            set { uomid = value; }
        }
        
        public string UomCode
        {
            get { return uomcode; }
            set { uomcode = value; }
        }
        
        public string UomName
        {
            get { return uomname; }
            set { uomname = value; }
        }
        
        public double InspectionParameterInputValue
        {
            get { return inspectionparameterinputvalue; }
            set { inspectionparameterinputvalue = value; }
        }
        
        public string InspectionParameterInputText
        {
            get { return inspectionparameterinputtext; }
            set { inspectionparameterinputtext = value; }
        }
        
        public DateTime InspectionParameterInputDate
        {
            get { return inspectionparameterinputdate; }
            set { inspectionparameterinputdate = value; }
        }
        
        public double InspectionParameterFinalValue
        {
            get { return inspectionparameterfinalvalue; }
            set { inspectionparameterfinalvalue = value; }
        }
    }
}

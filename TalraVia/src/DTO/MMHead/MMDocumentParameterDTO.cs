/*
 * Holds one parameter reading for an item on a document detail, keyed further by SampleNumber and
 * SlNo. Alongside it sit the limits, an input, free text and the supplier and analysis report
 * references. Every member is a backing field behind a pass-through property, so nothing here
 * relates Actual to Minimum, Maximum or Standard, or keeps the text forms in step with the
 * numbers. Value types default to 0 and strings to null.
 */
using System;

namespace TalraVia.DTO.MMHead
{
    public class MMDocumentParameterDTO
    {
        /// <summary>
        /// ItemId, ItemCode and ItemName are separate, and setting ItemId neither looks up nor
        /// clears the code and name.
        /// </summary>
        private int itemid;
        public int ItemId {
            get { return itemid; }
            set { itemid = value; }
        }

        private string itemcode;
        public string ItemCode {
            get { return itemcode; }
            set { itemcode = value; }
        }

        private string itemname;
        public string ItemName {
            get { return itemname; }
            set { itemname = value; }
        }

        private int documentid;
        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }

        private int documentdetailid;
        public int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }

        /// <summary>
        /// SampleNumber and SlNo are Int16 and cover -32768 to 32767, so an unchecked cast such as
        /// (short)33000 gives -32536.
        /// </summary>
        private Int16 samplenumber;
        public Int16 SampleNumber
        {
            get { return samplenumber; }
            set { samplenumber = value; }
        }

        private Int16 slno;
        public Int16 SlNo
        {
            get { return slno; }
            set { slno = value; }
        }

        private int parameterid;
        public int ParameterId
        {
            get { return parameterid; }
            set { parameterid = value; }
        }

        private string parametercode;
        public string ParameterCode
        {
            get { return parametercode; }
            set { parametercode = value; }
        }

        private string parametername;
        public string ParameterName
        {
            get { return parametername; }
            set { parametername = value; }
        }

        /// <summary>
        /// Actual is decimal, so a reading like 12.35 is kept exactly, but an Actual that was never
        /// set reads 0 and cannot be told from a measured 0.
        /// </summary>
        private decimal actual;
        public decimal Actual
        {
            get { return actual; }
            set { actual = value; }
        }

        private int inputid;
        public int InputId
        {
            get { return inputid; }
            set { inputid = value; }
        }

        private string inputcode;
        public string InputCode
        {
            get { return inputcode; }
            set { inputcode = value; }
        }

        private string inputname;
        public string InputName
        {
            get { return inputname; }
            set { inputname = value; }
        }

        private decimal standard;
        public decimal Standard
        {
            get { return standard; }
            set { standard = value; }
        }

        private decimal minimum;
        public decimal Minimum
        {
            get { return minimum; }
            set { minimum = value; }
        }

        private decimal maximum;
        public decimal Maximum
        {
            get { return maximum; }
            set { maximum = value; }
        }

        private string remarks;
        public string Remarks
        {
            get { return remarks; }
            set { remarks = value; }
        }

        /// <summary>
        /// ParameterValue, ActualText and StandardText are three separate strings and none is
        /// parsed into Actual or Standard, so a caller that stores 12.5 as text must also set the
        /// decimal if it later reads Actual.
        /// </summary>
        private string parametervalue;
        public string ParameterValue
        {
            get { return parametervalue; }
            set { parametervalue = value; }
        }

        /// <summary>
        /// The three report references are free strings with no format check; null and the empty
        /// string are both accepted and stay distinct.
        /// </summary>
        private string supplierinspectionreport;
        public string SupplierInspectionReport
        {
            get { return supplierinspectionreport; }
            set { supplierinspectionreport = value; }
        }

        private string suppliertestcertificateno;
        public string SupplierTestCertificateNo
        {
            get { return suppliertestcertificateno; }
            set { suppliertestcertificateno = value; }
        }

        private string chemicalanalysisreportno;
        public string ChemicalAnalysisReportNo
        {
            get { return chemicalanalysisreportno; }
            set { chemicalanalysisreportno = value; }
        }

        private string standardtext;
        public string StandardText
        {
            get { return standardtext; }
            set { standardtext = value; }
        }

        private string actualtext;
        public string ActualText
        {
            get { return actualtext; }
            set { actualtext = value; }
        }

        /// <summary>
        /// The tolerance percentages sit beside Minimum and Maximum with no link in either
        /// direction, so changing one never recomputes the other.
        /// </summary>
        private decimal tollerancepluspercent;
        public decimal TollerancePlusPercent
        {
            get { return tollerancepluspercent; }
            set { tollerancepluspercent = value; }
        }

        private decimal tolleranceminuspercent;
        public decimal TolleranceMinusPercent
        {
            get { return tolleranceminuspercent; }
            set { tolleranceminuspercent = value; }
        }
    }
}

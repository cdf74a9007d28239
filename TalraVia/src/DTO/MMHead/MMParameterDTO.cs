/*
 * Holds one measured parameter reading for a document line: identifiers for the document, lot,
 * pack, parameter, unit, input, object and transaction type, plus numeric and text readings,
 * limits, tolerances, report numbers and a score. Every property is virtual and maps straight to
 * one backing field with no checks or computation, so values are stored exactly as set. Field
 * initializers define the unset state: nine id fields start at -1, four text fields start empty,
 * and the rest take the language defaults of 0 or null.
 */
using System;
namespace TalraVia.DTO.MMHead
{
    /// <summary>
    /// Object: Table [MM_Parameter] (DTO Class Database Access Layer)
    /// </summary>
    public class MMParameterDTO
    {
        /// <summary>
        /// The body is empty, so all starting values come from the field initializers below and a
        /// new instance is already in its unset state.
        /// </summary>
        public MMParameterDTO()
        { }

        #region DTO Members
        /// <summary>
        /// These key ids have no initializer and start at 0, so unlike the -1 ids below, an unset
        /// value here cannot be told apart from a stored 0.
        /// </summary>
        private int mmparameterid;
        private int documentid;
        private int documentdetailid;
        /// <summary>
        /// Starts at -1 rather than 0, so a fresh instance reports -1 until a lot id is set; the
        /// same applies to every other id field given a -1 initializer below.
        /// </summary>
        private int lotid=-1;
        /// <summary>
        /// No initializer, so this is null until set, while the lot id beside it reads -1.
        /// </summary>
        private string lotlotnumber;
        private int packnumberid=-1;
        /// <summary>
        /// Sample and serial numbers are 16-bit shorts, so values outside -32768 to 32767 cannot be
        /// held.
        /// </summary>
        private short mmparametersamplenumber;
        private short mmparameterslno;
        private int parameterid;
        private string parametercode;
        private string parametername;
        /// <summary>
        /// The numeric readings are independent doubles; nothing here checks that the actual value
        /// lies between the minimum and the maximum.
        /// </summary>
        private double mmparameterstandard;
        private double mmparameteractual;
        private double mmparameterminimum;
        private double mmparametermaximum;
        /// <summary>
        /// Tolerance percentages are stored as given and nothing here derives limits from them:
        /// with a standard of 10 and plus 5 percent, the maximum stays whatever was set, not 10.5.
        /// </summary>
        private double mmparametertollerancepluspercent;
        private double mmparametertolleranceminuspercent;
        /// <summary>
        /// Standard text starts as an empty string while the actual text and remarks start null, so
        /// a fresh instance returns "" for the first but null for the other two.
        /// </summary>
        private string mmparameterstandardtext="";
        private string mmparameteractualtext;
        private string mmparameterremarks;
        /// <summary>
        /// Status is a byte, so it holds 0 to 255 and starts at 0.
        /// </summary>
        private byte mmparameterparameterstatus;
        private int mmparameterparameteruomid;
        private string mmparameterparameteruomcode;
        private string mmparameterparameteruomname;
        private int inputid=-1;
        private string inputcode;
        private string inputname;
        private int parameterlovtypeid=-1;
        private int objectheadertypeid=-1;
        private string objectheadertypecode;
        private string objectheadertypename;
        private int objectheaderid=-1;
        private int objecttypeid=-1;
        private string objecttypecode;
        private string objecttypename;
        private int objectid=-1;
        private int biztransactiontypeid=-1;
        private string biztransactiontypecode;
        private string biztransactiontypename;
        /// <summary>
        /// The three supplier and analysis report numbers start as empty strings, so a fresh
        /// instance returns "" for them unless null is assigned later.
        /// </summary>
        private string supplierinspectionreport="";
        private string suppliertestcertificateno="";
        private string chemicalanalysisreportno="";
        /// <summary>
        /// The decimal score starts at 0; nothing here limits its range.
        /// </summary>
        private decimal score;
        #endregion
        #region DTO Properties
        public virtual int MMParameterId
        {
            get { return mmparameterid; }
            set { mmparameterid = value; }
        }
        public virtual int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        public virtual int DocumentDetailId
        {
            get { return documentdetailid; }
            set { documentdetailid = value; }
        }
        public virtual int LotId
        {
            get { return lotid; }
            set { lotid = value; }
        }
        public virtual string LotLotNumber
        {
            get { return lotlotnumber; }
            set { lotlotnumber = value; }
        }
        public virtual int PackNumberId
        {
            get { return packnumberid; }
            set { packnumberid = value; }
        }
        public virtual short MMParameterSampleNumber
        {
            get { return mmparametersamplenumber; }
            set { mmparametersamplenumber = value; }
        }
        public virtual short MMParameterSlNo
        {
            get { return mmparameterslno; }
            set { mmparameterslno = value; }
        }
        public virtual int ParameterId
        {
            get { return parameterid; }
            set { parameterid = value; }
        }
        public virtual string ParameterCode
        {
            get { return parametercode; }
            set { parametercode = value; }
        }
        public virtual string ParameterName
        {
            get { return parametername; }
            set { parametername = value; }
        }
        /// <summary>
        /// Standard, actual, minimum and maximum have no initializer and start at 0.0, so an unset
        /// limit reads as zero.
        /// </summary>
        public virtual double MMParameterStandard
        {
            get { return mmparameterstandard; }
            set { mmparameterstandard = value; }
        }
        public virtual double MMParameterActual
        {
            get { return mmparameteractual; }
            set { mmparameteractual = value; }
        }
        public virtual double MMParameterMinimum
        {
            get { return mmparameterminimum; }
            set { mmparameterminimum = value; }
        }
        public virtual double MMParameterMaximum
        {
            get { return mmparametermaximum; }
            set { mmparametermaximum = value; }
        }
        public virtual double MMParameterTollerancePlusPercent
        {
            get { return mmparametertollerancepluspercent; }
            set { mmparametertollerancepluspercent = value; }
        }
        public virtual double MMParameterTolleranceMinusPercent
        {
            get { return mmparametertolleranceminuspercent; }
            set { mmparametertolleranceminuspercent = value; }
        }
        public virtual string MMParameterStandardText
        {
            get { return mmparameterstandardtext; }
            set { mmparameterstandardtext = value; }
        }
        public virtual string MMParameterActualText
        {
            get { return mmparameteractualtext; }
            set { mmparameteractualtext = value; }
        }
        public virtual string MMParameterRemarks
        {
            get { return mmparameterremarks; }
            set { mmparameterremarks = value; }
        }
        /// <summary>
        /// Any byte is accepted; no set of allowed status values is enforced here.
        /// </summary>
        public virtual byte MMParameterParameterStatus
        {
            get { return mmparameterparameterstatus; }
            set { mmparameterparameterstatus = value; }
        }
        /// <summary>
        /// The unit of measure id starts at 0, while its code and name start null.
        /// </summary>
        public virtual int MMParameterParameterUOMId
        {
            get { return mmparameterparameteruomid; }
            set { mmparameterparameteruomid = value; }
        }
        public virtual string MMParameterParameterUOMCode
        {
            get { return mmparameterparameteruomcode; }
            set { mmparameterparameteruomcode = value; }
        }
        public virtual string MMParameterParameterUOMName
        {
            get { return mmparameterparameteruomname; }
            set { mmparameterparameteruomname = value; }
        }
        /// <summary>
        /// Input id, code and name are set independently; setting the id does not fill in the code
        /// or the name.
        /// </summary>
        public virtual int InputId
        {
            get { return inputid; }
            set { inputid = value; }
        }
        public virtual string InputCode
        {
            get { return inputcode; }
            set { inputcode = value; }
        }
        public virtual string InputName
        {
            get { return inputname; }
            set { inputname = value; }
        }
        /// <summary>
        /// Reads a field that starts at -1, so a fresh instance returns -1 here.
        /// </summary>
        public virtual int ParameterLovTypeId
        {
            get { return parameterlovtypeid; }
            set { parameterlovtypeid = value; }
        }
        public virtual int ObjectHeaderTypeId
        {
            get { return objectheadertypeid; }
            set { objectheadertypeid = value; }
        }
        public virtual string ObjectHeaderTypeCode
        {
            get { return objectheadertypecode; }
            set { objectheadertypecode = value; }
        }
        public virtual string ObjectHeaderTypeName
        {
            get { return objectheadertypename; }
            set { objectheadertypename = value; }
        }
        public virtual int ObjectHeaderId
        {
            get { return objectheaderid; }
            set { objectheaderid = value; }
        }
        public virtual int ObjectTypeId
        {
            get { return objecttypeid; }
            set { objecttypeid = value; }
        }
        public virtual string ObjectTypeCode
        {
            get { return objecttypecode; }
            set { objecttypecode = value; }
        }
        public virtual string ObjectTypeName
        {
            get { return objecttypename; }
            set { objecttypename = value; }
        }
        public virtual int ObjectId
        {
            get { return objectid; }
            set { objectid = value; }
        }
        /// <summary>
        /// Backs onto the transaction type id that starts at -1, so it reads -1 until set, while
        /// the matching code and name start null.
        /// </summary>
        public virtual int BIZTransactionTypeId
        {
            get { return biztransactiontypeid; }
            set { biztransactiontypeid = value; }
        }
        public virtual string BIZTransactionTypeCode
        {
            get { return biztransactiontypecode; }
            set { biztransactiontypecode = value; }
        }
        public virtual string BIZTransactionTypeName
        {
            get { return biztransactiontypename; }
            set { biztransactiontypename = value; }
        }
        public virtual string SupplierInspectionReport
        {
            get { return supplierinspectionreport; }
            set { supplierinspectionreport = value; }
        }
        public virtual string SupplierTestCertificateNo
        {
            get { return suppliertestcertificateno; }
            set { suppliertestcertificateno = value; }
        }
        public virtual string ChemicalAnalysisReportNo
        {
            get { return chemicalanalysisreportno; }
            set { chemicalanalysisreportno = value; }
        }

        /// <summary>
        /// The score is decimal while the measured readings are double, so moving a reading into
        /// the score needs an explicit conversion.
        /// </summary>
        public virtual decimal Score
        {
            get { return score; }
            set { score = value; }
        }

        #endregion
    }
}

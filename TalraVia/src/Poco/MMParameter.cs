/*
 * Holds one parameter reading for an MMHead document and, where set, one of its MMDetail lines,
 * lot, pack number and sample, using plain get/set properties with no logic. Numeric values
 * (Standard, Actual, Minimum, Maximum and two tolerance percentages) sit beside text versions, so
 * a row can carry a number, a string or both. Nothing here chooses which form counts or keeps the
 * two in step. ObjectHeaderType/ObjectHeaderId and ObjectType/ObjectId each pair an Entity with a
 * bare integer id, so the code that reads the row resolves those references. Every member is
 * virtual, so a subclass can override any accessor.
 */
using System;
using Evrenia.AccountsDAL.Poco;
using Evrenia.AdminDAL.Poco;
using Evrenia.CostingDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Entity;
using Evrenia.FrameworkDAL.Poco.Lov;
using Evrenia.FrameworkDAL.Poco.Parameter;
using Evrenia.LogisticsDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// Marked [Serializable], so field-based serialization copies every private field below. Each
    /// referenced object, such as MMHead, Lot or Entity, must itself be serializable or that
    /// serialization fails.
    /// </summary>
    [Serializable]
    public class MMParameter
    {
        private int id;
        public virtual int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        private MMHead document;
        public virtual MMHead Document
        {
            get { return this.document; }
            set { this.document = value; }
        }
        private MMDetail documentdetail;
        public virtual MMDetail DocumentDetail
        {
            get { return this.documentdetail; }
            set { this.documentdetail = value; }
        }
        private Lot lot;
        public virtual Lot Lot
        {
            get { return this.lot; }
            set { this.lot = value; }
        }
        private PackNumber packnumber;
        public virtual PackNumber PackNumber
        {
            get { return this.packnumber; }
            set { this.packnumber = value; }
        }
        /// <summary>
        /// Int16, so sample numbers range from -32768 to 32767. Zero and negative values are
        /// accepted without checks.
        /// </summary>
        private Int16 samplenumber;
        public virtual Int16 SampleNumber
        {
            get { return this.samplenumber; }
            set { this.samplenumber = value; }
        }
        /// <summary>
        /// Position within its document. Duplicate numbers are not rejected here, so any uniqueness
        /// has to come from the caller or from storage.
        /// </summary>
        private Int16 slno;
        public virtual Int16 SlNo
        {
            get { return this.slno; }
            set { this.slno = value; }
        }
        private Parameter parameter;
        public virtual Parameter Parameter
        {
            get { return this.parameter; }
            set { this.parameter = value; }
        }
        private Double standard; //Standard Value
        public virtual Double Standard
        {
            get { return this.standard; }
            set { this.standard = value; }
        }
        private Double actual; //Actual Value
        public virtual Double Actual
        {
            get { return this.actual; }
            set { this.actual = value; }
        }
        /// <summary>
        /// Minimum and Maximum are stored as given. Nothing checks that Minimum &lt;= Maximum or
        /// derives either from Standard and the tolerance percentages, so the caller must set all
        /// four consistently.
        /// </summary>
        private Double minimum;
        public virtual Double Minimum
        {
            get { return this.minimum; }
            set { this.minimum = value; }
        }
        private Double maximum;
        public virtual Double Maximum
        {
            get { return this.maximum; }
            set { this.maximum = value; }
        }
        private Double tollerancepluspercent;
        public virtual Double TollerancePlusPercent
        {
            get { return this.tollerancepluspercent; }
            set { this.tollerancepluspercent = value; }
        }
        private Double tolleranceminuspercent;
        public virtual Double TolleranceMinusPercent
        {
            get { return this.tolleranceminuspercent; }
            set { this.tolleranceminuspercent = value; }
        }
        private String standardtext; // Standard Text
        public virtual String StandardText
        {
            get { return this.standardtext; }
            set { this.standardtext = value; }
        }
        private String actualtext; //Actual Text
        public virtual String ActualText
        {
            get { return this.actualtext; }
            set { this.actualtext = value; }
        }
        private String remarks;
        public virtual String Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }
        /// <summary>
        /// Status is kept as a raw Byte from 0 to 255. This class defines no allowed values and
        /// validates none.
        /// </summary>
        private Byte parameterstatus;
        public virtual Byte ParameterStatus
        {
            get { return this.parameterstatus; }
            set { this.parameterstatus = value; }
        }
        private Lov input;
        public virtual Lov Input
        {
            get { return this.input; }
            set { this.input = value; }
        }
        /// <summary>
        /// ObjectHeaderType names an Entity while ObjectHeaderId holds a plain integer key. The
        /// pair identifies a record only when both are set, and a new instance has null and 0.
        /// </summary>
        private Entity objectheadertype;
        public virtual Entity ObjectHeaderType
        {
            get { return this.objectheadertype; }
            set { this.objectheadertype = value; }
        }
        private Int32 objectheaderid;
        public virtual Int32 ObjectHeaderId
        {
            get { return this.objectheaderid; }
            set { this.objectheaderid = value; }
        }
        /// <summary>
        /// Same pattern as the header pair above, but for the object itself. Its type and id are
        /// stored independently and are not checked against each other.
        /// </summary>
        private Entity objecttype;
        public virtual Entity ObjectType
        {
            get { return this.objecttype; }
            set { this.objecttype = value; }
        }
        private Int32 objectid;
        public virtual Int32 ObjectId
        {
            get { return this.objectid; }
            set { this.objectid = value; }
        }
        private BIZTransactionType biztransactiontype;
        public virtual BIZTransactionType BIZTransactionType
        {
            get { return this.biztransactiontype; }
            set { this.biztransactiontype = value; }
        }
        /// <summary>
        /// Three free-text report and certificate references with no format checks. Each is null
        /// until assigned.
        /// </summary>
        private String supplierinspectionreport;
        public virtual String SupplierInspectionReport
        {
            get { return this.supplierinspectionreport; }
            set { this.supplierinspectionreport = value; }
        }
        private String suppliertestcertificateno;
        public virtual String SupplierTestCertificateNo
        {
            get { return this.suppliertestcertificateno; }
            set { this.suppliertestcertificateno = value; }
        }
        private String chemicalanalysisreportno;
        public virtual String ChemicalAnalysisReportNo
        {
            get { return this.chemicalanalysisreportno; }
            set { this.chemicalanalysisreportno = value; }
        }
    }
}

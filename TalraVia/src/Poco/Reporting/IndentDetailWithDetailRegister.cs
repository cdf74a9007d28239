/*
 * Holds one detail line for an indent register listing. It has the same identifiers, quantities,
 * machine and weaving values as IndentDetailReport plus an MMDetail reference, but no child
 * collections. Each property stores and returns its field unchanged, and Priority and
 * IndentBeamType keep only the raw byte with no derived name text, so a report must map those
 * bytes itself. Unlike IndentDetailReport, the class is not marked [Serializable], and no field is
 * initialised, so references start null and numbers at zero.
 */
namespace TalraVia.Poco.Reporting
{
    using System;
    #region Using Alias Directives
    using Evrenia.DevadminDAL.DTO.Enum;
    #endregion

    /// <summary>
    /// IndentDetailWithDetailRegister
    /// </summary>
    public class IndentDetailWithDetailRegister
    {
        #region Private And Protected Variables

        /// <summary>
        /// id
        /// </summary>
        private int id;
        /// <summary>
        /// indentid
        /// </summary>
        private int indentid;
        /// <summary>
        /// slno
        /// </summary>
        private short slno;
        /// <summary>
        /// mmdetail
        /// </summary>
        private MMDetailSimpleReport mmdetail;
        /// <summary>
        /// indentdetaildocument
        /// </summary>
        private IndentDetailSimpleReport indentdetaildocument;
        /// <summary>
        /// processgroup
        /// </summary>
        private ProcessGroupReport processgroup;
        /// <summary>
        /// The SKU reference, exposed here as SKU rather than Sku as in IndentDetailReport. Code
        /// that copies between the two by property name must allow for the different casing.
        /// </summary>
        private SKUReport sku;
        /// <summary>
        /// routing
        /// </summary>
        private RoutingReport routing;
        /// <summary>
        /// plannedquantity
        /// </summary>
        private double plannedquantity;
        /// <summary>
        /// rate
        /// </summary>
        private double rate;
        /// <summary>
        /// priority
        /// </summary>
        private byte priority;
        /// <summary>
        /// indentbeamtype
        /// </summary>
        private byte indentbeamtype;
        /// <summary>
        /// Like the other numbers here, revisedwidth stays zero until set, so zero cannot be told
        /// apart from an unset width.
        /// </summary>
        private double revisedwidth;
        private MachineTypeReport machinetype;
        private MachineReport machine;
        /// <summary>
        /// These fields use the double keyword where IndentDetailReport writes Double. Both name
        /// System.Double, so values copy across unchanged.
        /// </summary>
        private double metersperpiece;
        private double weavepick;
        private double weavewidth;
        private ItemReport item;
        #endregion

        #region Public Proprties

        /// <summary>
        /// Id
        /// </summary>
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Indent Id
        /// </summary>
        public virtual int IndentId
        {
            get { return indentid; }
            set { indentid = value; }
        }
        /// <summary>
        /// SlNo
        /// </summary>
        public virtual short SlNo
        {
            get { return slno; }
            set { slno = value; }
        }
        /// <summary>
        /// MMDetail
        /// </summary>
        public virtual MMDetailSimpleReport MMDetail
        {
            // MMDetail is held directly here, whereas IndentDetailReport reaches a material detail
            // only through IndentDetailDocument.MMDetail.
            get { return mmdetail; }
            set { mmdetail = value; }
        }
        /// <summary>
        /// Indent Detail Document
        /// </summary>
        public virtual IndentDetailSimpleReport IndentDetailDocument
        {
            get { return indentdetaildocument; }
            set { indentdetaildocument = value; }
        }
        /// <summary>
        /// Process Group
        /// </summary>
        public virtual ProcessGroupReport ProcessGroup
        {
            get { return processgroup; }
            set { processgroup = value; }
        }
        /// <summary>
        /// SKU
        /// </summary>
        public virtual SKUReport SKU
        {
            get { return sku; }
            set { sku = value; }
        }
        /// <summary>
        /// Routing
        /// </summary>
        public virtual RoutingReport Routing
        {
            get { return routing; }
            set { routing = value; }
        }
        /// <summary>
        /// PlannedQuantity
        /// </summary>
        public virtual double PlannedQuantity
        {
            get { return plannedquantity; }
            set { plannedquantity = value; }
        }
        /// <summary>
        /// Rate
        /// </summary>
        public virtual double Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        /// <summary>
        /// Priority
        /// </summary>
        public virtual byte Priority
        {
            get { return priority; }
            // Only the byte is stored; no Gb4EnumDTO name is derived, so a consumer wanting the
            // text must cast the value itself.
            set { priority = value; }
        }
        /// <summary>
        /// Indent Beam Type
        /// </summary>
        public virtual byte IndentBeamType
        {
            get { return indentbeamtype; }
            // As with Priority, the beam type stays a raw byte with no name derivation.
            set { indentbeamtype = value; }
        }

        public virtual double RevisedWidth
        {
            get { return revisedwidth; }
            set { revisedwidth = value; }
        }

        public virtual MachineTypeReport MachineType
        {
            get { return machinetype; }
            set { machinetype = value; }
        }

        public virtual MachineReport Machine
        {
            get { return machine; }
            set { machine = value; }
        }

        public virtual double MetersPerPiece
        {
            get { return metersperpiece; }
            set { metersperpiece = value; }
        }

        public virtual double WeavePick
        {
            get { return weavepick; }
            set { weavepick = value; }
        }

        public virtual double WeaveWidth
        {
            get { return weavewidth; }
            set { weavewidth = value; }
        }

        public virtual ItemReport Item
        {
            get { return item; }
            set { item = value; }
        }
        #endregion
    }
}

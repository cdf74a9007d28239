/*
 * Holds one engineering change request and its change notice as plain state on a GB4Transaction
 * subclass. Every property is a virtual get/set pair that only reads or writes its own backing
 * field, with no validation, defaulting or cross-field checks. Links to people, items, the BOM,
 * the organization unit, the period and the work type are entity references, while type, status
 * and level stay raw bytes. Four child lists hold the ECRDetail, ECRItem, ECRImpact and ECRStock
 * rows of the request.
 */
using System;
using System.Collections.Generic;
using Evrenia.AdminDAL.Poco;
using Evrenia.DevadminDAL.Poco;
using Evrenia.PayrollDAL.Poco;

namespace TalraVia.Poco
{
    /// <summary>
    /// An engineering change request. The same record also carries the resulting change notice,
    /// with its own transaction type, number and date, kept alongside the request fields.
    /// </summary>
    public class ECR : GB4Transaction
    {
        /// <summary>
        /// Id is zero on a new instance until it is assigned.
        /// </summary>
        private System.Int32 id;
        /// <summary>
        /// The request's transaction type is kept apart from ECNBIZTransactionType, so the two may
        /// hold different types.
        /// </summary>
        private BIZTransactionType ecrbiztransactiontype;
        private System.String ecrnumber;
        /// <summary>
        /// ECRDate and ECRReferenceDate are non-nullable as well, so a request with no reference
        /// date still reports DateTime.MinValue there, never an empty value.
        /// </summary>
        private System.DateTime ecrdate;
        private System.String ecrreferencenumber;
        private System.DateTime ecrreferencedate;
        /// <summary>
        /// ECRType, ECRStatus and Level are raw bytes, and their meanings are not defined in this
        /// class.
        /// </summary>
        private System.Byte ecrtype;
        private Department department;
        /// <summary>
        /// RequestedBy and ApprovedBy are independent Employee references; this class neither
        /// requires an approver nor stops both naming the same employee.
        /// </summary>
        private Employee requestedby;
        private Employee approvedby;
        /// <summary>
        /// Item is the item being changed. ToItem, together with the plain ToItemCode text, names
        /// the item it is changed to. The code is stored separately from the entity, so the two can
        /// disagree.
        /// </summary>
        private Item item;
        /// <summary>
        /// BOM and ProductionItem are stored independently of Item, so nothing here ties the bill
        /// of materials to the item being changed.
        /// </summary>
        private BOM bom;
        private Item productionitem;
        /// <summary>
        /// ChangeDetails, Remarks and Discussion are free text with no length or content rule in
        /// this class.
        /// </summary>
        private System.String changedetails;
        private Reason reason;
        private System.String remarks;
        private System.String discussion;
        private System.Byte ecrstatus;
        /// <summary>
        /// The notice type and number are null on a new record and stay so until a caller assigns
        /// them.
        /// </summary>
        private BIZTransactionType ecnbiztransactiontype;
        private System.String ecnnumber;
        /// <summary>
        /// The change notice date is non-nullable, so it reads DateTime.MinValue until it is set.
        /// </summary>
        private DateTime ecndate;
        private OrganizationUnit ou;
        private Period period;
        private Item toitem;
        private System.Byte level;
        private System.String toitemcode;
        /// <summary>
        /// WorkType is referenced by its fully qualified type name from the CRM data layer.
        /// </summary>
        private Evrenia.CRMDAL.Poco.WorkType worktype;
        /// <summary>
        /// Changes take effect from this date. It is non-nullable and defaults to
        /// DateTime.MinValue.
        /// </summary>
        private System.DateTime effectivefromdate;
        // aggregation
        private IList<ECRDetail> ecrdetailarray;
        /// <summary>
        /// Each child list setter stores the caller's list reference as given, so later changes to
        /// that list show through the property.
        /// </summary>
        private IList<ECRItem> ecritemarray;
        private IList<ECRImpact> ecrimpactarray;
        private IList<ECRStock> ecrstockarray;

        public virtual System.Int32 Id
        {
            get { return this.id; }
            set { this.id = value; }

        }
        public virtual BIZTransactionType ECRBIZTransactionType
        {
            get { return this.ecrbiztransactiontype; }
            set { this.ecrbiztransactiontype = value; }
        }
        public virtual System.String ECRNumber
        {
            get { return this.ecrnumber; }
            set { this.ecrnumber = value; }
        }
        public virtual System.DateTime ECRDate
        {
            get { return this.ecrdate; }
            set { this.ecrdate = value; }
        }
        public virtual System.String ECRReferenceNumber
        {
            get { return this.ecrreferencenumber; }
            set { this.ecrreferencenumber = value; }
        }
        public virtual System.DateTime ECRReferenceDate
        {
            get { return this.ecrreferencedate; }
            set { this.ecrreferencedate = value; }
        }
        public virtual System.Byte ECRType
        {
            get { return this.ecrtype; }
            set { this.ecrtype = value; }
        }

        public virtual Department Department
        {
            get { return this.department; }
            set { this.department = value; }
        }
        public virtual Employee RequestedBy
        {
            get { return this.requestedby; }
            set { this.requestedby = value; }
        }
        public virtual Employee ApprovedBy
        {
            get { return this.approvedby; }
            set { this.approvedby = value; }
        }
        public virtual Item Item
        {
            get { return this.item; }
            set { this.item = value; }
        }
        public virtual BOM BOM
        {
            get { return this.bom; }
            set { this.bom = value; }
        }
        public virtual Item ProductionItem
        {
            get { return this.productionitem; }
            set { this.productionitem = value; }
        }
        public virtual System.String ChangeDetails
        {
            get { return this.changedetails; }
            set { this.changedetails = value; }
        }
        public virtual Reason Reason
        {
            get { return this.reason; }
            set { this.reason = value; }
        }
        public virtual System.String Remarks
        {
            get { return this.remarks; }
            set { this.remarks = value; }
        }
        public virtual System.String Discussion
        {
            get { return this.discussion; }
            set { this.discussion = value; }
        }
        public virtual System.Byte ECRStatus
        {
            get { return this.ecrstatus; }
            set { this.ecrstatus = value; }
        }
        public virtual BIZTransactionType ECNBIZTransactionType
        {
            get { return this.ecnbiztransactiontype; }
            set { this.ecnbiztransactiontype = value; }
        }
        public virtual System.String ECNNumber
        {
            get { return this.ecnnumber; }
            set { this.ecnnumber = value; }
        }
        public virtual System.DateTime ECNDate
        {
            get { return this.ecndate; }
            set { this.ecndate = value; }
        }
        /// <summary>
        /// ECRDetail rows point back to their ECR through their own ECR property; adding a row to
        /// this list does not set that back-reference.
        /// </summary>
        public virtual IList<ECRDetail> ECRDetailArray
        {
            get { return this.ecrdetailarray; }
            set { this.ecrdetailarray = value; }
        }
        public virtual IList<ECRItem> ECRItemArray
        {
            get { return this.ecritemarray; }
            set { this.ecritemarray = value; }
        }
        public virtual IList<ECRImpact> ECRImpactArray
        {
            get { return this.ecrimpactarray; }
            set { this.ecrimpactarray = value; }
        }
        public virtual IList<ECRStock> ECRStockArray
        {
            get { return this.ecrstockarray; }
            set { this.ecrstockarray = value; }
        }
        public virtual OrganizationUnit OU
        {
            get { return this.ou; }
            set { this.ou = value; }
        }

        public virtual Period Period
        {
            get { return this.period; }
            set { this.period = value; }
        }

        public virtual Item ToItem
        {
            get { return this.toitem; }
            set { this.toitem = value; }
        }

        /// <summary>
        /// Setting ToItem does not change ToItemCode, nor the reverse, so code that changes one has
        /// to update the other.
        /// </summary>
        public virtual System.String ToItemCode
        {
            get { return this.toitemcode; }
            set { this.toitemcode = value; }
        }

        public virtual System.Byte Level
        {
            get { return this.level; }
            set { this.level = value; }
        }

        public virtual Evrenia.CRMDAL.Poco.WorkType WorkType
        {
            get { return this.worktype; }
            set { this.worktype = value; }
        }

        /// <summary>
        /// EffectiveFromDate is set independently of ECRDate and ECNDate; no ordering between these
        /// dates is checked here.
        /// </summary>
        public virtual System.DateTime EffectiveFromDate
        {
            get { return this.effectivefromdate; }
            set { this.effectivefromdate = value; }
        }
        /// <summary>
        /// The constructor only calls the base constructor, so references and all four lists start
        /// null, numeric and byte fields zero, and dates DateTime.MinValue.
        /// </summary>
        public ECR()
            : base()
        {

        }
    }

}

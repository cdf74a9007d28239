/*
 * Carries the values for a status update on a document detail line: a new status byte, remarks, a
 * reason id, service-rule and recovery settings, and two reference ids. It is a plain holder of
 * private fields behind get/set properties, with no logic or validation, so whatever combination a
 * caller sets is passed on unchanged.
 */
namespace TalraVia.DTO.MMHead
{
    public class StatusUpdateMMHeadDTO
    {
        private byte documentstatus;
        private string remarks;
        private int documentdetailid;
        private int reasonid;
        /// <summary>
        /// Starts at 1, as RecoveryUpdate and RecoveryType also do, so these three read 1 unless a
        /// caller overwrites them.
        /// </summary>
        private int serviceruleupdate = 1;
        private int serviceruleid;
        private byte recoveryupdate = 1;
        private byte recoverytype = 1;
        private double recoverypercentage;
        private double recoveryvalue;
        /// <summary>
        /// Both reference ids start at -1 instead of the int default of 0, so an object whose
        /// references were never assigned carries -1.
        /// </summary>
        private int referenceemployeeid =-1;
        private int referencedocumentdetailid =-1;

        public byte DocumentStatus { get => documentstatus; set => documentstatus = value; }
        public string Remarks { get => remarks; set => remarks = value; }
        public int DocumentDetailId { get => documentdetailid; set => documentdetailid = value; }
        public int ReasonId { get => reasonid; set => reasonid = value; }
        public int ServiceRuleUpdate { get => serviceruleupdate; set => serviceruleupdate = value; }
        public int ServiceRuleId { get => serviceruleid; set => serviceruleid = value; }
        public byte RecoveryUpdate { get => recoveryupdate; set => recoveryupdate = value; }
        public byte RecoveryType { get => recoverytype; set => recoverytype = value; }
        public double RecoveryPercentage { get => recoverypercentage; set => recoverypercentage = value; }
        public double RecoveryValue { get => recoveryvalue; set => recoveryvalue = value; }
        public int ReferenceEmployeeId { get => referenceemployeeid; set => referenceemployeeid = value; }
        public int ReferenceDocumentDetailId { get => referencedocumentdetailid; set => referencedocumentdetailid = value; }
    }
}

/*
 * Describes a transaction type, which TaxTableDetail rows reference. It holds a code and name,
 * several integer and byte type codes, the names of forms received and issued with a byte flag for
 * each, a VAT category and section, an RG1Category number, a GST category held as a Gcm reference
 * and a registration byte. This class attaches no meaning to any of the numeric codes and is
 * marked [Serializable].
 */
using System;
using Evrenia.DevadminDAL.Poco;
using Evrenia.FrameworkDAL.Poco.Gcm;

namespace TalraVia.Poco
{
    [Serializable]
    public class TransactionType : GB4Master 
    {
        #region "Class Variables"

        private int id;
        private string code;
        private string name;
        private int type;
        private byte locationtype;
        private string formreceived;
        private string formissued;
        /// <summary>
        /// The form names and their flags are stored independently. A form name may be present
        /// while its flag is 0, and the reverse, so callers decide which one governs.
        /// </summary>
        private byte isformreceived;
        private byte isformissued;
        private string vatcategory;
        /// <summary>
        /// TranscType is a separate int from Type, and nothing here relates the two.
        /// </summary>
        private int transctype;
        private int credittype;
        private int trackingtype;
        private string vatsection;
        private int rg1category;
        /// <summary>
        /// Declared with its full namespace, whose last segment has the same name as the class.
        /// </summary>
        private Evrenia.FrameworkDAL.Poco.Gcm.Gcm gstcategory;
        private byte registration;

        #endregion

        #region "BeforeLoad with Parameters"

        #endregion

        #region "Properties"

        public virtual int Id { get { return id; } set { this.id = value; } }
        public virtual string Code { get { return code; } set { this.code = value; } }
        public virtual string Name { get { return name; } set { this.name = value; } }
        public virtual int Type { get { return type; } set { this.type = value; } }
        public virtual byte LocationType { get { return locationtype; } set { this.locationtype = value; } }
        public virtual string FormReceived { get { return formreceived; } set { this.formreceived = value; } }
        public virtual string FormIssued { get { return formissued; } set { this.formissued = value; } }
        public virtual byte IsFormReceived { get { return isformreceived; } set { this.isformreceived = value; } }
        public virtual byte IsFormIssued { get { return isformissued; } set { this.isformissued = value; } }
        public virtual string VatCategory { get { return vatcategory; } set { this.vatcategory = value; } }
        public virtual int TranscType { get { return transctype; } set { this.transctype = value; } }
        public virtual int CreditType { get { return credittype; } set { this.credittype = value; } }
        public virtual int TrackingType { get { return trackingtype; } set { this.trackingtype = value; } }
        public virtual string VatSection { get { return vatsection; } set { this.vatsection = value; } }
        public virtual int RG1Category { get { return rg1category; } set { this.rg1category = value; } }
        public virtual Evrenia.FrameworkDAL.Poco.Gcm.Gcm GSTCategory { get { return gstcategory; } set { this.gstcategory = value; } }
        public virtual byte Registration { get { return registration; } set { this.registration = value; } }

        #endregion      
    }
}

/*
 * Describes a business transaction class by code and name, the Module it belongs to, and byte
 * settings that say how the lines of its transactions post stock and which options apply to it.
 * The class only holds values; nothing ties the settings to each other, such as WipPostType to
 * IsWipPosting.
 */
using System;

namespace Evrenia.FrameworkDAL.Poco.BIZTransactionClass
{
    /// <summary>
    /// A business transaction class: the kind of document a transaction type belongs to, and
    /// how its lines post stock: StockPostType (0 in, 1 out, 2 both), the post types of its
    /// input, output, waste and work-in-process lines, whether it posts work in process.
    /// </summary>
    [Serializable]
    public class BIZTransactionClass
    {
        #region Fields
        private int id;
        private string code;
        private string name;
        private Module.Module module;
        /// <summary>
        /// Each setting is a byte, so any value from 0 to 255 can be stored; nothing here limits
        /// StockPostType to its three codes or the Is… flags to two values.
        /// </summary>
        private byte stockPostType;
        private byte inputPostType;
        private byte outputPosttype;
        private byte wastePosttype;
        private byte wipPostType;
        private byte isWipPosting;
        private byte isConsumption;
        private byte stockValueAffecting;
        private byte fromAddress;
        private byte isCharges;
        private byte isPartyApplicable;
        #endregion

        #region Properties
        public virtual int Id { get { return id; } set { id = value; } }
        public virtual string Code { get { return code; } set { code = value; } }
        public virtual string Name { get { return name; } set { name = value; } }
        /// <summary>
        /// Held as a whole Module object, not an id.
        /// </summary>
        public virtual Module.Module Module { get { return module; } set { module = value; } }
        public virtual byte StockPostType { get { return stockPostType; } set { stockPostType = value; } }
        public virtual byte InputPostType { get { return inputPostType; } set { inputPostType = value; } }
        public virtual byte OutputPosttype { get { return outputPosttype; } set { outputPosttype = value; } }
        public virtual byte WastePosttype { get { return wastePosttype; } set { wastePosttype = value; } }
        public virtual byte WipPostType { get { return wipPostType; } set { wipPostType = value; } }
        public virtual byte IsWipPosting { get { return isWipPosting; } set { isWipPosting = value; } }
        public virtual byte IsConsumption { get { return isConsumption; } set { isConsumption = value; } }
        public virtual byte StockValueAffecting { get { return stockValueAffecting; } set { stockValueAffecting = value; } }
        public virtual byte FromAddress { get { return fromAddress; } set { fromAddress = value; } }
        public virtual byte IsCharges { get { return isCharges; } set { isCharges = value; } }
        public virtual byte IsPartyApplicable { get { return isPartyApplicable; } set { isPartyApplicable = value; } }
        #endregion
    }
}

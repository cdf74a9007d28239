/*
 * Holds one row of a pending allocation listing for an entity: the entity and business transaction
 * class, the SKU and item identities, the document the row comes from, and its Quantity and
 * Pending figures. It derives from ReportPaginationDTO and so carries that base class's members as
 * well. Each property only reads or writes its private field, with no checks.
 */
using System;
using Evrenia.DevadminDAL.DTO.Base;

namespace TalraVia.DTO.MMReports
{
    public class PendingAllocationEntityBasedDTO : ReportPaginationDTO
    {
        /// <summary>
        /// itemid backs ItemId, which is declared further down; the distance between field and
        /// property has no effect on behaviour.
        /// </summary>
        private int itemid;

        public int Entityid
        {
            get { return entityid; }
            set { entityid = value; }
        }

        private int entityid;

        /// <summary>
        /// The id property is spelled BIZTransctionClassId, while the name property is
        /// BIZTransactionClassName, so each must be referenced with its own spelling.
        /// </summary>
        public int BIZTransctionClassId
        {
            get { return biztransctionclassid; }
            set { biztransctionclassid = value; }
        }

        private int biztransctionclassid;

        public string BIZTransactionClassName
        {
            get { return biztransactionclassname; }
            set { biztransactionclassname = value; }
        }

        private string biztransactionclassname;

        /// <summary>
        /// SKUId, SKUCode and SKUName are separate values. Setting the id does not look up or fill
        /// the code or name.
        /// </summary>
        public int SKUId
        {
            get { return skuid; }
            set { skuid = value; }
        }

        private int skuid;

        public string SKUCode
        {
            get { return skucode; }
            set { skucode = value; }
        }

        private string skucode;

        public string SKUName
        {
            get { return skuname; }
            set { skuname = value; }
        }

        private string skuname;

        public int ItemId
        {
            get { return itemid; }
            set { itemid = value; }
        }
        private string itemcode;

        public string ItemCode
        {
            get { return itemcode; }
            set { itemcode = value; }
        }
        private string itemname;

        public string ItemName
        {
            get { return itemname; }
            set { itemname = value; }
        }
     

     
        private decimal quantity;

        /// <summary>
        /// Quantity and Pending are independent decimals. A row with Quantity 10 keeps whatever
        /// Pending was assigned, or zero if none was, since Pending is not computed from Quantity
        /// here.
        /// </summary>
        public decimal Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }
        private decimal pending;

        public decimal Pending
        {
            get { return pending; }
            set { pending = value; }
        }
        private int documentid;

        public int DocumentId
        {
            get { return documentid; }
            set { documentid = value; }
        }
        private string documentnumber;

        public string DocumentNumber
        {
            get { return documentnumber; }
            set { documentnumber = value; }
        }
        private DateTime documentdate;

        /// <summary>
        /// Non-nullable, so an unset document date reads DateTime.MinValue.
        /// </summary>
        public DateTime DocumentDate
        {
            get { return documentdate; }
            set { documentdate = value; }
        }

    }
}

/*
 * Holds one detail line of a tax table: its serial number, the transaction type it applies to as
 * an id, code and name, a copy of the parent table's id, code and name, and a list of add-on
 * records from the Poco namespace.
 */
using System.Collections.Generic;

namespace TalraVia.DTO.TaxTable
{
    public class TaxTableDetailDTO
    {
        private int taxtabledetailid;
        public int TaxTableDetailId
        {
            get { return taxtabledetailid; }
            set { taxtabledetailid = value; }
        }

        private int taxtableid;
        public int TaxTableId
        {
            get { return taxtableid; }
            set { taxtableid = value; }
        }

        private string taxtablecode;
        public string TaxTableCode
        {
            get { return taxtablecode; }
            set { taxtablecode = value; }
        }

        private string taxtablename;
        public string TaxTableName
        {
            get { return taxtablename; }
            set { taxtablename = value; }
        }

        private short taxtabledetailslno;
        public short TaxTableDetailSlNo
        {
            get { return taxtabledetailslno; }
            set { taxtabledetailslno = value; }
        }

        /// <summary>
        /// The transaction type triple is set independently. Changing the id does not refresh its
        /// code or name.
        /// </summary>
        private int transactiontypeid;
        public int TransactionTypeId
        {
            get { return transactiontypeid; }
            set { transactiontypeid = value; }
        }

        private string transactiontypecode;
        public string TransactionTypeCode
        {
            get { return transactiontypecode; }
            set { transactiontypecode = value; }
        }

        private string transactiontypename;
        public string TransactionTypeName
        {
            get { return transactiontypename; }
            set { transactiontypename = value; }
        }


        /// <summary>
        /// Unlike the list fields in TaxTableDTO, this one has no initializer, so it is null on a
        /// new instance. Code that adds add-ons must assign a list first.
        /// </summary>
        private IList<TalraVia.Poco.TaxTableDetailAddon> taxtabledetailaddon;

        public IList<TalraVia.Poco.TaxTableDetailAddon> TaxTableDetailAddon
        {
            get { return taxtabledetailaddon; }
            set { taxtabledetailaddon = value; }
        }
    }
}
